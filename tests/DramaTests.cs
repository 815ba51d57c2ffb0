using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 42 (issue 11): stories play through ComDrama → ComUpdate.DramaMgr, which fetches the drama tables and the
// script from the asset URL (here a file:// folder given as the version list's URL2) and runs it frame by frame.
public class DramaTests : IDisposable
{
	static readonly string Root = Path.Combine(Path.GetTempPath(), "t5drama");
	static readonly string Assets = Path.Combine(Root, "assets");

	// What the start builds before any scene: SystemManager with its managers, then ComUpdate.
	static GameObject Obj(string name, Action<GameObject> fill)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		fill(go);
		go.SetActive(true);
		return go;
	}

	static GameObject Prefab(string name, Action<GameObject> fill)
	{
		Resources.RegisterPrefab("DramaTests/" + name, () => Obj(name, fill));
		return (GameObject)Resources.Load("DramaTests/" + name);
	}

	static void Font(GameObject go)
	{
		Font font = new Font { name = go.name, material = new Material(Shader.Find("GUI/Text Shader")) };
		GUIText text = go.AddComponent<GUIText>();
		text.font = font;
		text.material = font.material;
		go.AddComponent<FontObject>().m_FontA = font;
	}

	static bool RunUntil(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			if (sw.Elapsed.TotalSeconds > 10) return false;
			Application.RunFrames(1);
		}
		return true;
	}

	static void Write(string path, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Assets, path)));
		File.WriteAllText(Path.Combine(Assets, path), text);
	}

	// ComVersion is internal to the game's assembly: its own setters are reached by name.
	static void SetVersionList(string[,] list)
	{
		Type ver = typeof(ComUpdate).Assembly.GetType("ComVersion");
		ver.GetProperty("VersionList").SetValue(null, list);
		if (list == null) return;
		// The row is taken once its protocol matches this client's and its CONNECT entry is set.
		string[] row = { (string)ver.GetProperty("ProtocolVerNo").GetValue(null), "", "", "", "1", "1", "", new Uri(Assets + "/").AbsoluteUri, "0" };
		for (int j = 0; j < row.Length; j++) ver.GetMethod("SetVersionList").Invoke(null, new object[] { 0, j, row[j] });
	}

	public DramaTests()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Root, "persist/a/b/c"));
		if (Directory.Exists(Assets)) Directory.Delete(Assets, true);
		Write("1/Com/Drama/DramaScriptFileList.bytes", "no,label,file\n1,t5_drama1,t5_drama1\n2,t5_drama2,t5_drama2\n3,t5_nofile,t5_nofile\n");
		Write("1/Com/Drama/DramaExecFileList.bytes", "label,exec ids\nt5_quest1,0,t5_drama1,0,\n");
		foreach (string table in new[] { "DramaLayoutFileList", "DramaSpriteFileList", "Drama2DCharaList", "DramaAnimeFileList", "DramaSoundFileList", "DramaShakeList" })
			Write("1/Com/Drama/" + table + ".bytes", "label\n");
		SetVersionList(new string[1, 9]);
		HttpAdrData.SelectAccessType = false;

		if (SystemManager.Instance == null)
		{
			NetSystem.InitAll("Net/public", "Net/private");
			Obj("SystemManager", go =>
			{
				SystemManager sm = go.AddComponent<SystemManager>();
				sm.m_URLRequestManager = Prefab("URLRequestManager", p => p.AddComponent<URLRequestManager>());
				sm.m_TouchManager = Prefab("TouchManager", p => p.AddComponent<TouchManager>());
				sm.m_ResourceManager = Prefab("ResourceManager", p => p.AddComponent<ResourceManager>());
				sm.m_AssetBundleManager = Prefab("AssetBundleManager", p => p.AddComponent<AssetBundleManager>());
				sm.m_Render2DManager = Prefab("Render2DManager", p => p.AddComponent<Render2DManager>().m_Prefab =
					Prefab("Render2D", r => { r.AddComponent<Camera>(); r.AddComponent<GUILayer>(); r.AddComponent<Render2D>(); }).GetComponent<Render2D>());
				sm.m_Fader = Prefab("Fader", p => p.AddComponent<Fader>());
			});
		}
		// The windows' text views take their labels from the start's fonts.
		if (SystemManager.Instance.FontPrefab.GetGameObject() == null)
			SystemManager.Instance.m_FontPrefab = SystemManager.Instance.m_ShadowFontPrefab = new FontObject.PrefabObject(Prefab("FontPrefab", Font));
		if (ComUpdate.Instance == null)
			Obj("ObjComUpdate", go => go.AddComponent<ComUpdate>().m_ComDispIcon = Prefab("ComDispIcon", p => p.AddComponent<ComDispIcon>()));
		// As the title's install step: the tables load, then the drama manager (made on ComUpdate's first frame) starts.
		Application.RunFrames(1);
		nsDRAMA.ComResource.Init();
		Assert.True(RunUntil(() => nsDRAMA.ComResource.GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP));
		Assert.True(RunUntil(ComDrama.IsInitEnd));
	}

	public void Dispose()
	{
		ComDrama.DramaReset();
		SetVersionList(null);
		// The bundle stand-in holds no texture for kaiwa_p1_swf_pack, so the 2D manager's start asks for the error
		// page; the request is withdrawn here so that no later test is sent there.
		typeof(ComDisp2DJumpSceneRequest).GetField("s_errorpage_request", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(SceneGame).GetField("m_ErrorReq", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		SceneGame.ErrorType = eErrorType.NONE;
	}

	[Fact]
	public void DramaStart_PlaysTheQuestsScriptThroughItsBranchesAndWaitToItsEnd()
	{
		// VAR and IF act on the variables handed in; the first IF jumps over a line, the second falls through.
		Write("1/Com/Drama/t5_drama1.bytes",
			"VER,1,\nSTART,\nVAR,COM_STR,before,\nIF,COM_INT,==,7,SKIP,\nVAR,COM_STR,not_jumped,\nTAG,SKIP,\n" +
			"IF,COM_INT,<,7,SKIP2,\nVAR,RESULT,5,\nTAG,SKIP2,\nWAIT,0.5,\nEND,\nTERM,\n");
		DramaVariable var = new DramaVariable();
		var.ComInt = 7;

		// The quest's list names no drama before the battle ("0") and t5_drama1 after a win.
		Assert.False(ComDrama.DramaStart("t5_quest1", ComDrama.eQUEST_TYPE.BATTLE_BEFORE, false, var));
		Assert.True(ComDrama.DramaStart("t5_quest1", ComDrama.eQUEST_TYPE.BATTLE_AFTER_SUCCESS, false, var));
		Assert.True(RunUntil(ComDrama.IsDramaPlayStart));
		int frames = 0;
		while (!ComDrama.IsDramaPlayEnd() && frames < 100) { Application.RunFrames(1); frames++; }

		Assert.Equal((int)(0.5f * AppEnv.GetFrameRate()), frames);
		Assert.Equal("before", ComDrama.GetDramaVariable().ComStr);
		Assert.Equal(5, ComDrama.GetDramaVariable().Result);
	}

	[Fact]
	public void DramaStart_SkipsALineTheEngineDoesNotKnowAndPlaysOn()
	{
		Write("1/Com/Drama/t5_drama2.bytes", "VER,1,\nNO_SUCH_INIT,\nSTART,\nVAR,COM_INT,1,\nNO_SUCH_COMMAND,1,2,\nVAR,COM_INT,2,\nEND,\nTERM,\n");

		Assert.True(ComDrama.DramaStart("t5_drama2", false));
		Assert.True(RunUntil(ComDrama.IsDramaPlayEnd));
		Assert.Equal(2, ComDrama.GetDramaVariable().ComInt);
	}

	[Fact]
	public void DramaStart_EndsAfterItsRetriesWhenTheScriptCannotBeFetched()
	{
		Assert.True(ComDrama.DramaStart("t5_nofile", false));
		Assert.True(RunUntil(ComDrama.IsDramaPlayEnd));
		Assert.False(ComDrama.IsDramaPlayStart());
	}
}
