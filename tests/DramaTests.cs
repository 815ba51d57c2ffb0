using System;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// Stories play through ComDrama → ComUpdate.DramaMgr, which fetches the drama tables and the
// script from the asset URL (here a file:// folder given as the version list's URL2) and runs it frame by frame.
public class DramaTests : IDisposable
{
	static readonly string Assets = Path.Combine(GameStart.Root, "drama");

	static void Write(string path, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Assets, path)));
		File.WriteAllText(Path.Combine(Assets, path), text);
	}

	public DramaTests()
	{
		GameStart.Ensure();
		if (Directory.Exists(Assets)) Directory.Delete(Assets, true);
		// The shipped data (its asset list and the drama screens' bundles), with this test's tables and scripts over it.
		string from = Path.Combine(Application.dataPath, "GameData");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Assets + f.Substring(from.Length)));
			File.Copy(f, Assets + f.Substring(from.Length));
		}
		Write("1/Com/Drama/DramaScriptFileList.bytes", "no,label,file\n1,t5_drama1,t5_drama1\n2,t5_drama2,t5_drama2\n3,t5_nofile,t5_nofile\n4,t5_drama3,t5_drama3\n");
		Write("1/Com/Drama/DramaExecFileList.bytes", "label,exec ids\nt5_quest1,0,t5_drama1,0,\n");
		foreach (string table in new[] { "DramaLayoutFileList", "DramaSpriteFileList", "Drama2DCharaList", "DramaAnimeFileList", "DramaSoundFileList", "DramaShakeList" })
			Write("1/Com/Drama/" + table + ".bytes", "label\n");
		Responder.AssetFolder("1", Assets);
		HttpAdrData.SelectAccessType = false;
		AssetBundleData.ListAssetFileNum = -1;
		Assert.True(GameStart.RunUntil(() => AssetBundleData.ContDownloadList() != AssetBundleData.eDownloadStat.WAIT));

		// As the title's install step: the tables load, then the drama manager starts (a new one, as each scene that
		// plays stories makes it with ComUpdate.ResetDramaManager).
		ComUpdate.Instance.ResetDramaManager();
		nsDRAMA.ComResource.Init();
		Assert.True(GameStart.RunUntil(() => nsDRAMA.ComResource.GetLoadState() == nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP));
		Assert.True(GameStart.RunUntil(ComDrama.IsInitEnd));
	}

	public void Dispose()
	{
		ComDrama.DramaReset();
		ComVersion.VersionList = null;
		// An error-page request a test left is withdrawn, so that no later test is sent there.
		GameStart.DropErrorPage();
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
		Assert.True(GameStart.RunUntil(ComDrama.IsDramaPlayStart));
		int frames = 0;
		while (!ComDrama.IsDramaPlayEnd() && frames < 100) { Application.RunFrames(1); frames++; }

		Assert.Equal((int)(0.5f * AppEnv.GetFrameRate()), frames);
		Assert.Equal("before", ComDrama.GetDramaVariable().ComStr);
		Assert.Equal(5, ComDrama.GetDramaVariable().Result);
	}

	[Fact]
	public void DramaStart_AWaitOfHalfASecondLastsHalfASecondOnADeviceThatWritesDecimalCommas()
	{
		// A German device writes 0,5: the script's 0.5 is still half a second there, not five.
		Write("1/Com/Drama/t5_drama2.bytes", "VER,1,\nSTART,\nWAIT,0.5,\nEND,\nTERM,\n");
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.True(ComDrama.DramaStart("t5_drama2", false));
			Assert.True(GameStart.RunUntil(ComDrama.IsDramaPlayStart));
			int frames = 0;
			while (!ComDrama.IsDramaPlayEnd() && frames < 100) { Application.RunFrames(1); frames++; }
			Assert.Equal((int)(0.5f * AppEnv.GetFrameRate()), frames);
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}

	[Fact]
	public void DramaStart_SkipsALineTheEngineDoesNotKnowAndPlaysOn()
	{
		Write("1/Com/Drama/t5_drama2.bytes", "VER,1,\nNO_SUCH_INIT,\nSTART,\nVAR,COM_INT,1,\nNO_SUCH_COMMAND,1,2,\nVAR,COM_INT,2,\nEND,\nTERM,\n");

		Assert.True(ComDrama.DramaStart("t5_drama2", false));
		Assert.True(GameStart.RunUntil(ComDrama.IsDramaPlayEnd));
		Assert.Equal(2, ComDrama.GetDramaVariable().ComInt);
	}

	[Fact]
	public void DramaStart_EndsAfterItsRetriesWhenTheScriptCannotBeFetched()
	{
		Assert.True(ComDrama.DramaStart("t5_nofile", false));
		Assert.True(GameStart.RunUntil(ComDrama.IsDramaPlayEnd));
		Assert.False(ComDrama.IsDramaPlayStart());
	}

	[Fact]
	public void DramaStart_TheTalkWindowsLogShowsTheLinesSoFarAndClosesBackToTheStory()
	{
		Write("1/Com/Drama/t5_drama3.bytes", "VER,1,\nSTART,\nTALK_OPEN,one,ch0001,LEFT,\nTALK_OPEN,two,ch0001,LEFT,\nTALK_CLOSE,\nEND,\nTERM,\n");
		DramaDisp2DManager disp = ComUpdate.Instance.DramaMgr.Disp2DMgr;

		Assert.True(ComDrama.DramaStart("t5_drama3", false));
		Assert.True(GameStart.RunUntil(disp.IsTalkWindowOpen));
		Application.RunFrames(30);
		// The talk window's log button; the log window opens with the line so far, and its close button goes back.
		GameStart.Tap(900, 460);
		Assert.True(GameStart.RunUntil(disp.IsLogWindowOpen));
		Assert.Equal(new[] { "one" }, Array.ConvertAll(disp.MessageLogList, l => l.Substring(l.IndexOf(',') + 1)));
		Application.RunFrames(30);
		GameStart.Tap(855, 65);
		Assert.True(GameStart.RunUntil(() => !disp.IsLogWindowOpen()));
		Application.RunFrames(30);
		GameStart.Tap(480, 540);
		Assert.True(GameStart.RunUntil(() => disp.MessageLogList.Length == 2));
	}
}
