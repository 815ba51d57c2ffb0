using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

// The title scene as the start loads it (TitleScene → TitleMain's steps and its Title*
// classes), the tutorial's name input (TutorialIntroScene → TutorialIntroMain → TutorialNameInputMain) and the error
// page (SceneGame.SetErrorPage → ErrorPageScene), with the server's answers from a Responder, the data from a copy
// of the shipped GameData, and the player's taps on the shipped layouts.
public class TitleTests
{
	// The shipped layouts' buttons: the common windows (win_alart), the terms (use_agreement) and the title.
	const float NO_X = 340, YES_X = 620, OK_X = 480, WIN_Y = 455, CLOSE_X = 755, CLOSE_Y = 185, TERMS_Y = 555;
	const float TITLE_X = 480, TITLE_Y = 320, RE_INST_X = 740, DATALINK_X = 880, TITLE_BUTTON_Y = 60;

	const string OK = "{\"param\":{\"sc\":\"0\"}}";
	const string KNOWN_LOGIN = "{\"param\":{\"sc\":\"0\",\"userId\":\"1001\",\"userName\":\"Known\",\"sid\":\"s1\",\"start\":\"1\"}}";

	static readonly string Assets = Path.Combine(GameStart.Root, "j1assets");

	// The title scene with its server: the file version 1, a version list of one row (this client's protocol, the
	// given app version, the asset folder), no maintenance, and a known player's debug login.
	sealed class TitleRun : IDisposable
	{
		public readonly Responder Server = new Responder();
		public TitleMain Main;
		readonly int m_DataVer = ComVersion.DataVerNo;
		// What the title's logins leave in ComUser, put back afterwards.
		readonly string m_Sid = ComUser.SessionId, m_UserName = ComUser.UserName, m_LoginId = ComUser.LoginId, m_LoginKey = ComUser.LoginKey;
		readonly bool m_DorbetorLogin = ComUser.DorbetorLoginFg;

		public TitleRun(string appVer = "01.08.00")
		{
			GameStart.Ensure();
			CopyAssets();
			AssetBundleData.ListAssetFileNum = -1;
			URLRequestManager.SeqNo = -1;
			ComUser.WebPlayerString[0] = string.Empty;
			ComUser.LoginId = "j1";
			ComUser.DorbetorLogoFg = false;
			StringBuilder list = new StringBuilder("1\n1\n");
			foreach (string item in new[] { ComVersion.ProtocolVerNo, appVer, appVer, appVer, "1", "4", "http://api.j1.example/", new Uri(Assets + "/").AbsoluteUri, "0" })
				list.Append(item).Append('\n');
			Reply("system/getFileVersion", "{\"param\":{\"sc\":\"0\",\"fv\":\"1\"}}");
			Reply("asset/SystemParam/system_param_1.bytes", list.ToString());
			Reply("system/getMaintenance", OK);
			Reply("Debug/login", KNOWN_LOGIN);
			Reply("login/getCustomerCd", "{\"param\":{\"sc\":\"0\",\"code\":\"AB12345678\",\"pass\":\"\"}}");
		}

		public void Reply(string action, string body)
		{
			lock (Server.Replies) Server.Replies[action] = body;
		}

		public TitleRun Start()
		{
			Application.LoadLevel("Title");
			Application.RunFrames(1);
			return Attach();
		}

		// The title scene that is up now (after another scene went back to it).
		public TitleRun Attach()
		{
			Main = (TitleMain)Field(typeof(TitleScene), "m_TitleMain").GetValue(UnityEngine.Object.FindObjectOfType(typeof(TitleScene)));
			return this;
		}

		public void RunTo(TitleMain.eMainStep step)
		{
			Assert.True(GameStart.RunUntil(() => Main.MainStep == step), "at " + Main.MainStep + ", not " + step);
			Application.RunFrames(2);
		}

		// The title screen after its data install, its loading gauge gone and the tap prompt up.
		public void RunToTitle()
		{
			RunTo(TitleMain.eMainStep.WAIT_TITLE);
			Application.RunFrames(40);
		}

		public string[] Actions()
		{
			return Server.Requests.Select(r => r.Action).ToArray();
		}

		public void Dispose()
		{
			foreach (string name in new[] { "ObjSceneTitle", "ObjSceneErrorPage", "ObjSceneTutorialIntro", "Main Camera" })
				for (GameObject go; (go = GameObject.Find(name)) != null; )
					UnityEngine.Object.DestroyImmediate(go);
			ComAlart.SetWindowClose();
			Application.RunFrames(10);
			// A request the title still has out (the login a test saw go out) ends against its server: its reply would
			// otherwise land in a later test, over what is put back below.
			Assert.True(GameStart.RunUntil(() => !URLRequestManager.IsBusy));
			Server.Dispose();
			GameStart.DropErrorPage();
			// No version list and no asset list, as before: the asset folder is gone for the tests after.
			ComVersion.VersionList = null;
			AssetBundleData.ListAssetFileNum = -1;
			ComVersion.DataVerNo = m_DataVer;
			HttpAdrData.DataVerNo = 0;
			ComUser.SessionId = m_Sid;
			ComUser.UserName = m_UserName;
			ComUser.LoginId = m_LoginId;
			ComUser.LoginKey = m_LoginKey;
			ComUser.DorbetorLoginFg = m_DorbetorLogin;
			ComUser.WebPlayerString[0] = string.Empty;
			ComBattle.TutoBattleClearFg = false;
		}
	}

	// The shipped GameData, copied once a process into the temp asset folder the version list names.
	static void CopyAssets()
	{
		if (Directory.Exists(Assets)) return;
		string from = Path.Combine(Application.dataPath, "GameData");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Assets + f.Substring(from.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
	}

	// The number of bundles the shipped asset list names (its third line).
	static int ShippedAssets()
	{
		return int.Parse(File.ReadAllLines(Path.Combine(Application.dataPath, "GameData/1/Com/AssetList.bytes"))[2]);
	}

	static FieldInfo Field(Type t, string name)
	{
		return t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
	}

	// What the common window shows: its text and its buttons.
	static string WindowText()
	{
		string[] texts = (string[])Field(typeof(ComDisp2DAlart), "m_TextData").GetValue(null);
		return texts == null ? null : texts[(int)ComDisp2DAlart.eViewText.MAIN_TEXT];
	}

	static ComDisp2DAlart.eButtonType WindowButtons()
	{
		return (ComDisp2DAlart.eButtonType)Field(typeof(ComDisp2DAlart), "m_ButtonType").GetValue(null);
	}

	// A tap, then the frames the button's delay and the window's closing take; gives the pages the browser was asked for.
	static string[] TapAndBrowse(float x, float y, int frames = 30)
	{
		TextWriter old = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			GameStart.Tap(x, y);
			Application.RunFrames(frames);
		} finally {
			Console.SetOut(old);
		}
		return log.ToString().Split('\n').Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Substring(9).Trim()).ToArray();
	}

	static void Tap(float x, float y, int frames = 30)
	{
		GameStart.Tap(x, y);
		Application.RunFrames(frames);
	}

	// Typing into a GUI text field: a tap gives it the focus, then the keys come in the next frame.
	static void Type(float x, float y, string text)
	{
		GameStart.Tap(x, y);
		Input.SetInputString(text);
		Application.RunFrames(2);
	}

	//------------------------------------------------------------------------------------------------------------
	// Maintenance, forced app update, service close
	//------------------------------------------------------------------------------------------------------------

	// CHK_MENTE1's -19005 answer: the title loads nothing and shows the maintenance text with "web page" (the news page,
	// the window stays) and "title" (the version check again, which goes on to the title once maintenance is over).
	[Fact]
	public void Maintenance_AnswerOffersTheNewsPageOrAFreshCheck()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Reply("system/getMaintenance", "{\"param\":{\"sc\":\"-19005\",\"em\":\"error\",\"maintenanceText\":\"メンテナンス中です\"}}");
			t.Start().RunTo(TitleMain.eMainStep.WAIT_NEW_APRI);

			Assert.Equal(-1, AssetBundleData.ListAssetFileNum);
			Assert.True(ComAlart.ChkWindowDisp());
			Assert.Equal("メンテナンス中です", WindowText());
			Assert.Equal(ComDisp2DAlart.eButtonType.SELECT, WindowButtons());
			Assert.Equal(new[] { HttpAdrData.TEASER_SITE_URL_DEF + "news/maintenance/" }, TapAndBrowse(YES_X, WIN_Y));
			Assert.True(ComAlart.ChkWindowDisp());
			Assert.Equal(TitleMain.eMainStep.WAIT_NEW_APRI, t.Main.MainStep);

			t.Reply("system/getMaintenance", OK);
			Tap(NO_X, WIN_Y);
			t.RunToTitle();
			Assert.Equal(new[] { "system/getFileVersion", "asset/SystemParam/system_param_1.bytes", "system/getMaintenance",
				"system/getFileVersion", "system/getMaintenance" }, t.Actions());
			Assert.Equal(ShippedAssets(), AssetBundleData.ListAssetFileNum);
		}
	}

	// Any other error of the maintenance check ends the title at the error page.
	[Fact]
	public void Maintenance_OtherErrorGoesToTheErrorPage()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Reply("system/getMaintenance", "{\"param\":{\"sc\":\"-20001\",\"em\":\"x\"}}");
			t.Start();
			Assert.True(GameStart.RunUntil(() => SceneGame.ErrorType != eErrorType.NONE));
			Assert.Equal(eErrorType.TITLE_BEFORE2, SceneGame.ErrorType);
			Assert.Equal(TitleMain.eMainStep.CHK_MENTE1, t.Main.MainStep);
			Assert.Equal(-1, AssetBundleData.ListAssetFileNum);
		}
	}

	// A newer app version in the version list: nothing is loaded and the title stops at the update notice. On this
	// standalone player it is the desktop text with no button (the store button is a phone's).
	[Fact]
	public void AppUpdate_NewerListedVersionStopsTheTitleAtTheNotice()
	{
		using (TitleRun t = new TitleRun("01.08.01"))
		{
			t.Start().RunTo(TitleMain.eMainStep.WAIT_NEW_APRI);

			Assert.Equal(-1, AssetBundleData.ListAssetFileNum);
			Assert.Equal("ゲームアプリが更新されました。\nゲームウィンドウを閉じて、再起動してください。", WindowText());
			Assert.Equal(ComDisp2DAlart.eButtonType.NONE, WindowButtons());
			string[] pages = TapAndBrowse(OK_X, WIN_Y).Concat(TapAndBrowse(YES_X, WIN_Y)).Concat(TapAndBrowse(TITLE_X, TITLE_Y)).ToArray();
			Assert.Empty(pages);
			Assert.Equal(TitleMain.eMainStep.WAIT_NEW_APRI, t.Main.MainStep);
			Assert.True(ComAlart.ChkWindowDisp());
		}
	}

	// contentEndFlag 1 (the service will close): a tap on the title logs in and fetches the refund guide and address;
	// "decide" opens the address and keeps the window, "cancel" goes back to the title. contentEndFlag 2 (closed): no
	// maintenance check and no data, the guide with no button.
	[Fact]
	public void ServiceClose_BeforeTheEndATapShowsTheRefundAndAfterItOnlyTheGuide()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Reply("system/getFileVersion", "{\"param\":{\"sc\":\"0\",\"fv\":\"1\",\"contentEndFlag\":\"1\",\"contentEndGuide\":\"終了します\"}}");
			t.Reply("user/getMagicStoneDtl", "{\"param\":{\"sc\":\"0\",\"free\":\"5\",\"refundGuide\":\"払い戻しのご案内\",\"refundSiteAddress\":\"https://refund.example/\"}}");
			t.Start().RunToTitle();
			Tap(TITLE_X, TITLE_Y, 2);
			t.RunTo(TitleMain.eMainStep.WAIT_GAME_CLOSE3);

			Assert.Equal(new[] { "Debug/login", "login/getCustomerCd", "user/getMagicStoneDtl" }, t.Actions().Skip(3));
			Assert.Equal("払い戻しのご案内", WindowText());
			Assert.Equal(new[] { "https://refund.example/" }, TapAndBrowse(YES_X, WIN_Y));
			Assert.True(ComAlart.ChkWindowDisp());
			Tap(NO_X, WIN_Y);
			t.RunTo(TitleMain.eMainStep.WAIT_TITLE);
		}
		using (TitleRun t = new TitleRun())
		{
			t.Reply("system/getFileVersion", "{\"param\":{\"sc\":\"0\",\"fv\":\"1\",\"contentEndFlag\":\"2\",\"contentEndGuide\":\"終了しました\"}}");
			t.Start().RunTo(TitleMain.eMainStep.WAIT_NEW_APRI);

			Assert.Equal(new[] { "system/getFileVersion", "asset/SystemParam/system_param_1.bytes" }, t.Actions());
			Assert.Equal(-1, AssetBundleData.ListAssetFileNum);
			Assert.Equal("終了しました", WindowText());
			Assert.Equal(ComDisp2DAlart.eButtonType.NONE, WindowButtons());
		}
	}

	//------------------------------------------------------------------------------------------------------------
	// Asset list and data install
	//------------------------------------------------------------------------------------------------------------

	// LOAD_ASSET_LIST and DATA_INSTALL: the list of the asset folder becomes the bundle table and its version is kept;
	// the master data, the drama tables and the battle motions load; the title's bundles are fetched into the cache.
	[Fact]
	public void DataInstall_TakesTheListAndLoadsTheDataBeforeTheTitle()
	{
		using (TitleRun t = new TitleRun())
		{
			ComOption.LastAssetsVer = 0;
			ComOption.TitleDownloadAssetVer = 0;
			ComBattle.MotionLoadFg = false;
			Caching.CleanCache();
			t.Start().RunTo(TitleMain.eMainStep.WAIT_TITLE);

			Assert.Equal(TitleInstall.eStep.COMP, t.Main.Install.Step);
			Assert.Equal(ShippedAssets(), AssetBundleData.ListAssetFileNum);
			Assert.Equal(0, AssetBundleData.ChkFileName("title_swf_pack", 0));
			Assert.Equal(1, ComOption.LastAssetsVer);
			Assert.Equal(1, ComOption.TitleDownloadAssetVer);
			Assert.True(ComLoad.ParamDataLoadFg);
			Assert.Equal(nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP, nsDRAMA.ComResource.GetLoadState());
			Assert.True(ComBattle.MotionLoadFg);
			foreach (string bundle in new[] { "title_swf_pack", "use_agreement_pack", "mod_anime" })
				Assert.True(Caching.IsVersionCached(HttpAdrData.GetAssetBundleUrl(AssetBundleData.ChkFileName(bundle, 0)), 1), bundle);
			// A battle's load that lets all bundles go (BattleLoad's CONT_SE_LOAD, sound off) lets the motions go too: the next
			// battle's load reads them again for its units.
			AssetBundleData.SetDeleteAll(false);
			Assert.Null(AssetBundleData.InitData("cb_01", AssetBundleDef.eKind.MOD_ANIME, 0));
			Assert.False(ComBattle.MotionLoadFg);
		}
	}

	// A master file missing from the asset folder: after its retries the install stops at WAIT_INSTALL_ERROR with the
	// "file missing" text; OK installs again and, the file back, the title comes.
	[Fact]
	public void DataInstall_AMissingFileStopsAtTheErrorAndOkTriesAgain()
	{
		string file = Path.Combine(Assets, "1/Com/Param/CharaParam1.bytes");
		using (TitleRun t = new TitleRun())
		{
			File.Move(file, file + ".away");
			try {
				t.Start().RunTo(TitleMain.eMainStep.WAIT_INSTALL_ERROR);
			} finally {
				File.Move(file + ".away", file);
			}
			Assert.Equal(TitleInstall.eStep.FAILE, t.Main.Install.Step);
			Assert.StartsWith("エラーコード:00022", WindowText());
			Assert.Equal(ComDisp2DAlart.eButtonType.OK_ONLY, WindowButtons());

			Tap(OK_X, WIN_Y);
			t.RunTo(TitleMain.eMainStep.WAIT_TITLE);
			Assert.Equal(TitleInstall.eStep.COMP, t.Main.Install.Step);
		}
	}

	//------------------------------------------------------------------------------------------------------------
	// The title screen
	//------------------------------------------------------------------------------------------------------------

	// A new player's tap: the terms while none are agreed (declining goes back to the title, terms still unagreed), then
	// the voice question while no volume is chosen; both answers are saved, and the title ends in the login.
	[Fact]
	public void TitleTap_NewPlayerAgreesTheTermsAndChoosesVoiceThenLogsIn()
	{
		int bgm = ComOption.VolBgm;
		using (TitleRun t = new TitleRun())
		{
			ComOption.TermsDate = 0;
			ComOption.VolVoice = -1;
			t.Start().RunToTitle();

			Tap(TITLE_X, TITLE_Y);
			t.RunTo(TitleMain.eMainStep.WAIT_TERMS);
			Tap(NO_X, TERMS_Y);
			Assert.Equal(ComDisp2DAlart.eButtonType.SELECT, WindowButtons());
			Tap(NO_X, WIN_Y);
			t.RunToTitle();
			Assert.Equal(0, ComOption.TermsDate);

			Tap(TITLE_X, TITLE_Y);
			t.RunTo(TitleMain.eMainStep.WAIT_TERMS);
			Tap(YES_X, TERMS_Y);
			t.RunTo(TitleMain.eMainStep.WAIT_VOICE);
			Assert.True(ComAlart.ChkWindowDisp());
			Tap(YES_X, WIN_Y);
			t.RunTo(TitleMain.eMainStep.ACCESS_LOGIN);
			Assert.True(GameStart.RunUntil(() => t.Actions().Contains("Debug/login")));

			ComOption.TermsDate = 0;
			ComOption.VolVoice = -1;
			ComOption.ContLoad();
			Assert.Equal(1, ComOption.TermsDate);
			Assert.Equal(80, ComOption.VolVoice);
		}
		ComOption.VolBgm = bgm;
	}

	// The "re_inst" button: "no" goes back to the title; "yes" marks the assets for a new download, empties the bundle
	// cache and leaves the notice up.
	[Fact]
	public void ReInstallButton_ClearsTheCacheAndMarksTheAssetsForDownload()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Start().RunToTitle();
			Assert.Equal(1, ComOption.TitleDownloadAssetVer);
			Assert.True(Caching.spaceOccupied > 0);

			Tap(RE_INST_X, TITLE_BUTTON_Y);
			Assert.Equal(TitleMain.eMainStep.WAIT_CASHE, t.Main.MainStep);
			Tap(NO_X, WIN_Y);
			t.RunToTitle();
			Assert.True(Caching.spaceOccupied > 0);

			Tap(RE_INST_X, TITLE_BUTTON_Y);
			Tap(YES_X, WIN_Y);
			Assert.Equal(0, ComOption.TitleDownloadAssetVer);
			Assert.Equal(0, Caching.spaceOccupied);
			Assert.Equal(TitleMain.eMainStep.WAIT_CASHE, t.Main.MainStep);
			Assert.True(ComAlart.ChkWindowDisp());
			Assert.Equal(ComDisp2DAlart.eButtonType.NONE, WindowButtons());
		}
	}

	//------------------------------------------------------------------------------------------------------------
	// Data link and password registration (TitleLinkage, TitleDisp2DLinkage)
	//------------------------------------------------------------------------------------------------------------

	// The shipped data-link layouts: the buttons' slots (btn_2_left/right, btn_3_left/mid/right) and the two input
	// fields are where these taps go.
	const float LEFT2_X = 340, RIGHT2_X = 620, LEFT3_X = 200, MID3_X = 480, LINK_BUTTON_Y = 555, CODE_Y = 275, PASS_Y = 355;

	// The "datalink" button: the title logs in and fetches the customer code, then the top menu opens.
	static void OpenDataLink(TitleRun t)
	{
		ComUser.CustomerCode = null;
		GameStart.Tap(DATALINK_X, TITLE_BUTTON_Y);
		t.RunTo(TitleMain.eMainStep.WAIT_LINKAGE);
		Assert.True(GameStart.RunUntil(() => ComUser.CustomerCode == "AB12345678"));
		Application.RunFrames(10);
	}

	// Password registration: with no password yet the input opens at once; the two entries must match, then
	// LOGIN_SET_CUSTOMER_PWD sends it and the client keeps it. (A count of 5 failures from an hour-old clock is cleared
	// when the title starts, so the button is there.)
	[Fact]
	public void DataLink_PasswordIsSentAndKeptOnceBothEntriesMatch()
	{
		using (TitleRun t = new TitleRun())
		{
			ComOption.LinkageFailedNum = 5;
			ComOption.LinkageFailedClock = UtilClock.AddDayTime(UtilClock.GetDateTime(), -20000).ToString();
			ComUser.CustomerPass = null;
			t.Reply("login/setCustomerPwd", OK);
			t.Start().RunToTitle();
			Assert.Equal(0, ComOption.LinkageFailedNum);

			OpenDataLink(t);
			ComUser.CustomerCode = null;
			Tap(MID3_X, LINK_BUTTON_Y);
			Assert.True(GameStart.RunUntil(() => ComUser.CustomerCode == "AB12345678"));
			Application.RunFrames(10);
			Type(MID3_X, CODE_Y, "secret123");
			Type(MID3_X, PASS_Y, "secret124");
			Tap(LEFT2_X, LINK_BUTTON_Y);
			Assert.DoesNotContain("login/setCustomerPwd", t.Actions());
			Type(MID3_X, PASS_Y, "\b3");
			Tap(LEFT2_X, LINK_BUTTON_Y);
			Assert.True(GameStart.RunUntil(() => ComUser.CustomerPass == "secret123"));
			Responder.Request set = t.Server.Requests.Last();
			Assert.Equal("login/setCustomerPwd", set.Action);
			Assert.Equal("{\"pass\":\"secret123\",\"platform\":\"1\",\"sid\":\"s1\"}", set.Param);

			Application.RunFrames(10);
			Tap(MID3_X, LINK_BUTTON_Y);
			t.RunTo(TitleMain.eMainStep.WAIT_TITLE);
		}
	}

	// LOGIN_INTERLOCK with the typed code and password: -20230 and -20229 each count as a failure within the half
	// hour; the 5th closes the screen and the title no longer shows the button.
	[Fact]
	public void DataLink_RefusedCodesCountAndTheFifthHidesTheButton()
	{
		using (TitleRun t = new TitleRun())
		{
			ComOption.LinkageFailedNum = 3;
			ComOption.LinkageFailedClock = UtilClock.GetDateTime().ToString();
			t.Start().RunToTitle();
			OpenDataLink(t);
			Tap(LEFT3_X, LINK_BUTTON_Y);

			int count = 3;
			foreach (string sc in new[] { "-20230", "-20229" })
			{
				t.Reply("login/interlock", "{\"param\":{\"sc\":\"" + sc + "\",\"em\":\"x\"}}");
				Type(MID3_X, CODE_Y, "AB98765432");
				Type(MID3_X, PASS_Y, "password1");
				Tap(LEFT2_X, LINK_BUTTON_Y);
				Tap(LEFT2_X, LINK_BUTTON_Y);
				Assert.True(GameStart.RunUntil(() => ComAlart.ChkWindowDisp()));
				Assert.Equal(++count, ComOption.LinkageFailedNum);
				Tap(OK_X, WIN_Y);
			}
			Responder.Request[] links = t.Server.Requests.Where(r => r.Action == "login/interlock").ToArray();
			Assert.Equal(2, links.Length);
			Assert.Equal("{\"platform\":\"1\",\"code\":\"AB98765432\",\"pass\":\"password1\",\"uuid\":\"" + ComUser.Uuid + "\",\"hashKey\":\"\",\"loginServer\":\"0\",\"sid\":\"s1\"}", links[0].Param);
			t.RunTo(TitleMain.eMainStep.WAIT_TITLE);

			Tap(DATALINK_X, TITLE_BUTTON_Y);
			Assert.Equal(TitleMain.eMainStep.WAIT_TITLE, t.Main.MainStep);
		}
	}

	//------------------------------------------------------------------------------------------------------------
	// The tutorial's name registration
	//------------------------------------------------------------------------------------------------------------

	const float NAME_X = 480, NAME_Y = 280, NAME_DECIDE_Y = 415, TALK_X = 480, TALK_Y = 540;

	// A new PC player back from the tutorial battle: the title's login gives the login key, TutorialIntro plays
	// its drama and opens the name input.
	static TutorialIntroMain ToNameInput(TitleRun t)
	{
		ComOption.TermsDate = 1;
		ComOption.VolVoice = 0;
		ComUser.WebPlayerString[0] = "j1hash";
		ComUser.UserName = null;
		ComUser.SessionId = null;
		t.Reply("login/loginPc", "{\"param\":{\"sc\":\"0\",\"loginKey\":\"j1key\",\"start\":\"0\"}}");
		t.Start().RunToTitle();
		ComBattle.TutoBattleClearFg = true;
		Tap(TITLE_X, TITLE_Y, 2);
		Assert.True(GameStart.RunUntil(() => Application.loadedLevelName == "TutorialIntro"));
		Application.RunFrames(1);
		TutorialIntroMain main = (TutorialIntroMain)Field(typeof(TutorialIntroScene), "m_Main").GetValue(UnityEngine.Object.FindObjectOfType(typeof(TutorialIntroScene)));
		// The story before the name (drama 01_01_060) waits at each talk line for a tap on its talk window.
		Assert.True(GameStart.RunUntil(() => { Tap(TALK_X, TALK_Y, 10); return main.MainStep == TutorialIntroMain.eMainStep.CONT_INPUT_NAME; }));
		Application.RunFrames(10);
		return main;
	}

	// A name with a space gets the close-only notice and nothing is sent; "Tester" asks, then LOGIN_REGIST_USER_NAME_PC
	// and LOGIN_CREATE_GAME_DATA go out, the name is the player's, and after the notice the intro goes on (a PC player
	// logged in by key skips the second login).
	[Fact]
	public void NameInput_RegistersTheNameThenCreatesTheGameData()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Reply("login/registUserNamePc", "{\"param\":{\"sc\":\"0\",\"userId\":\"2001\",\"userName\":\"Tester\",\"sid\":\"s2\"}}");
			t.Reply("Login/createGameData", OK);
			TutorialIntroMain main = ToNameInput(t);

			Type(NAME_X, NAME_Y, "Te ster");
			Tap(NAME_X, NAME_DECIDE_Y);
			Assert.Equal(ComDisp2DAlart.eButtonType.EXIT_ONLY, WindowButtons());
			Tap(CLOSE_X, CLOSE_Y);
			Assert.False(ComAlart.ChkWindowDisp());
			Assert.DoesNotContain("login/registUserNamePc", t.Actions());

			Type(NAME_X, NAME_Y, "\b\b\b\b\b\b\bTester");
			Tap(NAME_X, NAME_DECIDE_Y);
			Assert.Equal(ComDisp2DAlart.eButtonType.SELECT, WindowButtons());
			Tap(YES_X, WIN_Y);
			Assert.True(GameStart.RunUntil(() => ComAlart.ChkWindowDisp()));
			Assert.Equal(ComDisp2DAlart.eButtonType.OK_ONLY, WindowButtons());
			Tap(OK_X, WIN_Y);
			Assert.True(GameStart.RunUntil(() => main.MainStep == TutorialIntroMain.eMainStep.WAIT_INTRO5));

			Responder.Request[] sent = t.Server.Requests.SkipWhile(r => r.Action != "login/registUserNamePc").ToArray();
			Assert.Equal(new[] { "login/registUserNamePc", "Login/createGameData" }, sent.Select(r => r.Action));
			Assert.Equal("{\"loginKey\":\"j1key\",\"portal\":\"\",\"platform\":\"1\",\"userName\":\"Tester\",\"loginServer\":\"0\"}", sent[0].Param);
			Assert.Equal("Tester", ComUser.UserName);
			Assert.False(ComUser.CreateUserDataReq);
		}
	}

	// The server refusing the name: the error page with its code, and no game data is made.
	[Fact]
	public void NameInput_RefusedNameGoesToTheErrorPage()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Reply("login/registUserNamePc", "{\"param\":{\"sc\":\"-20105\",\"em\":\"x\"}}");
			ToNameInput(t);
			Type(NAME_X, NAME_Y, "Tester");
			Tap(NAME_X, NAME_DECIDE_Y);
			Tap(YES_X, WIN_Y);

			Assert.True(GameStart.RunUntil(() => Application.loadedLevelName == "ErrorPage"));
			Assert.Equal(eErrorType.ERROR_CODE, SceneGame.ErrorType);
			Assert.DoesNotContain("Login/createGameData", t.Actions());
		}
	}

	//------------------------------------------------------------------------------------------------------------
	// The error page
	//------------------------------------------------------------------------------------------------------------

	const string DOWNLOAD_TEXT = "データダウンロードに失敗しました。\n通信環境を確認したあと、\nＯＫを押してください。";

	static void WaitWindow(string text)
	{
		Assert.True(GameStart.RunUntil(() => Application.loadedLevelName == "ErrorPage" && ComAlart.ChkWindowDisp() && WindowText() == text),
			Application.loadedLevelName + ": " + WindowText());
	}

	// The title's version check failing: ComDisp2DJumpSceneRequest takes the title to the error page, which shows the
	// download text; OK goes back to the title, the error cleared, and the title starts over.
	[Fact]
	public void ErrorPage_TitleCheckFailureShowsItsTextAndOkReturnsToTheTitle()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Reply("system/getFileVersion", "{\"param\":{\"sc\":\"-20001\",\"em\":\"x\"}}");
			t.Start();
			WaitWindow(DOWNLOAD_TEXT);
			Assert.Equal(eErrorType.TITLE_BEFORE2, SceneGame.ErrorType);
			Assert.Equal(ComDisp2DAlart.eButtonType.OK_ONLY, WindowButtons());

			t.Reply("system/getFileVersion", "{\"param\":{\"sc\":\"0\",\"fv\":\"1\"}}");
			Tap(OK_X, WIN_Y);
			Assert.True(GameStart.RunUntil(() => Application.loadedLevelName == "Title"));
			Assert.Equal(eErrorType.NONE, SceneGame.ErrorType);
			t.Attach().RunTo(TitleMain.eMainStep.WAIT_TITLE);
		}
	}

	// -19005 from any scene: the maintenance text with "web page" (the news page, the window stays) and "title".
	[Fact]
	public void ErrorPage_MaintenanceOffersTheNewsPageOrTheTitle()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Start().RunToTitle();
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, -19005, "メンテナンス中です");
			WaitWindow("メンテナンス中です");
			Assert.Equal(ComDisp2DAlart.eButtonType.SELECT, WindowButtons());

			Assert.Equal(new[] { HttpAdrData.TEASER_SITE_URL_DEF + "news/maintenance/" }, TapAndBrowse(YES_X, WIN_Y));
			Assert.Equal("ErrorPage", Application.loadedLevelName);
			Tap(NO_X, WIN_Y);
			Assert.True(GameStart.RunUntil(() => Application.loadedLevelName == "Title"));
		}
	}

	// Each kind's window: newer data, the title's checks, a download, a cancelled retry, a server code's own text (the
	// code itself when the code list has none); a ban (-10101) has no button and no way out.
	[Fact]
	public void ErrorPage_ShowsEachKindsTextAndABanHasNoWayOut()
	{
		using (TitleRun t = new TitleRun())
		{
			t.Start().RunToTitle();
			var kinds = new[] {
				Tuple.Create(eErrorType.NEW_DATA, 0, ComMessage.GetText(4)),
				Tuple.Create(eErrorType.TITLE_BEFORE1, 0, DOWNLOAD_TEXT),
				Tuple.Create(eErrorType.DOWNLOAD_ERROR, 0, DOWNLOAD_TEXT),
				Tuple.Create(eErrorType.RETRY_CANCEL, 0, "通信に失敗しました。\nタイトル画面に戻ります。"),
				Tuple.Create(eErrorType.ERROR_CODE, -20999, "-20999"),
			};
			foreach (var kind in kinds)
			{
				SceneGame.SetErrorPage(kind.Item1, kind.Item2, "", false);

				WaitWindow(kind.Item3);
				Assert.Equal(ComDisp2DAlart.eButtonType.OK_ONLY, WindowButtons());
				Application.RunFrames(5);
			}

			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, -10101, "", false);
			Assert.True(GameStart.RunUntil(() => ComAlart.ChkWindowDisp() && WindowButtons() == ComDisp2DAlart.eButtonType.NONE));
			Tap(OK_X, WIN_Y);
			Tap(YES_X, WIN_Y);
			Tap(NO_X, WIN_Y, 60);
			Assert.Equal("ErrorPage", Application.loadedLevelName);
			Assert.True(ComAlart.ChkWindowDisp());
		}
	}
}
