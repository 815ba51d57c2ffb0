using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share one player loop and the game's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the tests share of the player: the StartUp scene's objects (SystemManager with its manager prefabs and fonts,
// ComUpdate) as the start builds them from its own scene table (player/Scenes.cs), in a temp persistent-data folder, with
// the system sound effects; the scenes' other objects; and the frames and taps that drive them.
public static class GameStart
{
	// This run's temp folder. persistentDataPath lies four folders below it, as ComUpdate keeps the device id file four
	// folders above persistentDataPath.
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "tests" + Guid.NewGuid().ToString("N"));
	// The tests' build folder, with their data and the built programs (the runner's own domain has its base elsewhere).
	public static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(GameStart).Assembly.CodeBase).LocalPath);
	static bool s_Sounds;

	static GameStart()
	{
		Directory.CreateDirectory(Root);
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Root, "p/a/b/c"));
		Player.Scenes.RegisterAll();
	}

	// Loads "StartUp" unless its objects are up, one of each. The runner's command line holds no login value, so
	// StartUpScene would wait in StartUp for good, and as a scene it would take any error-page request to the ErrorPage
	// scene: it goes once it has started (its Start has loaded the save data and keys). The tests run frames as fast as
	// they come, and with the shipped keys (a test may have put others).
	public static void Ensure()
	{
		if (!SystemManager.Instance || !ComUpdate.Instance || UnityEngine.Object.FindObjectOfType(typeof(SystemManager)) != SystemManager.Instance
			|| UnityEngine.Object.FindObjectOfType(typeof(ComUpdate)) != ComUpdate.Instance)
		{
			// A test that loaded StartUp over a start leaves two sets of managers, both running (each takes the shared request
			// and retry state): what is left goes first. SysSound's channels stay on ObjComUpdate.
			foreach (Type t in new[] { typeof(SystemManager), typeof(ComUpdate), typeof(URLRequestManager), typeof(TouchManager),
				typeof(ResourceManager), typeof(AssetBundleManager), typeof(Render2DManager), typeof(Fader), typeof(Pnote), typeof(ComDispIcon) })
				for (Component c; (c = (Component)UnityEngine.Object.FindObjectOfType(t)) != null; )
					UnityEngine.Object.DestroyImmediate(c is ComUpdate ? (UnityEngine.Object)c : c.gameObject);
			Application.LoadLevel("StartUp");
			Application.RunFrames(2);
			UnityEngine.Object.Destroy(GameObject.Find("ObjSceneStartUp"));
			Application.RunFrames(1);
		}
		if (!s_Sounds)
		{
			// Resources ships no sound effects: each comes as the clip the build ships, by the names ComSound lists, and
			// SysSound loads them again (ComSound loads them once a process, when ComUpdate first wakes).
			string[] list = (string[])typeof(ComSound).GetField("m_SeList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			foreach (string name in list)
			{
				Resources.RegisterPrefab("Sound/Se/System/" + name, () => new AudioClip { name = name });
			}
			SysSound.Instance.LoadSe(list);
			s_Sounds = true;
		}
		Application.targetFrameRate = -1;
		NetSystem.InitAll("Net/public", "Net/private");
	}

	// One of a scene's objects ("Battle/Main Camera") as SystemManager's fast swap makes it from the start's prefab.
	public static GameObject SceneObject(string path)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("LoadLevel/" + path));
		go.name = Path.GetFileName(path);
		return go;
	}

	// A text asset under Resources, as the player ships it; null bytes give the shipped file back.
	public static void Bundled(string path, byte[] bytes)
	{
		// The engine stand-in makes a TextAsset only from a file.
		Resources.RegisterPrefab(path, () => bytes == null ? null
			: (TextAsset)Activator.CreateInstance(typeof(TextAsset), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { bytes }, null));
	}

	// ComLoad's data loaders, each polled until it is done, as the title's data install polls them.
	internal static void Load(params Func<ComLoad.eDownloadStat>[] loaders)
	{
		foreach (Func<ComLoad.eDownloadStat> loader in loaders)
		{
			ComLoad.eDownloadStat st;
			for (int i = 0; (st = loader()) == ComLoad.eDownloadStat.WAIT && i < 2000; i++) System.Threading.Thread.Sleep(1);
			Assert.True(st == ComLoad.eDownloadStat.COMP, loader.Method.Name + " " + st);
		}
	}

	public static bool RunUntil(Func<bool> done, double seconds = 10)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			if (sw.Elapsed.TotalSeconds > seconds) return false;
			Application.RunFrames(1);
		}
		return true;
	}

	// A tap as the player's mouse gives it: down for one frame, then up (layout coordinates, origin top left).
	public static void Tap(float x, float y)
	{
		Vector3 at = new Vector3(x, SystemManager.ScreenSize.y - y, 0f);
		Input.SetMouse(at, true);
		Application.RunFrames(1);
		Input.SetMouse(at, false);
		Application.RunFrames(1);
	}

	// The pages the browser is asked for (Application.OpenURL, which the engine stand-in logs) while act runs.
	public static string[] Browsed(Action act)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { act(); }
		finally { Console.SetOut(old); }
		return log.ToString().Split('\n').Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9).Trim()).ToArray();
	}

	// What the ErrorPage scene does with an error-page request, with no scene to go to: ComUpdate hands the request on to
	// SceneGame each frame, where it is dropped.
	public static void DropErrorPage()
	{
		Assert.True(RunUntil(() => { SceneGame.ErrorType = eErrorType.NONE; return !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest(); }));
		typeof(SceneGame).GetField("m_ErrorReq", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}
}
