using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetTests
{
	static string s_Root;

	static bool RunUntil(Func<bool> done, double seconds = 10)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done())
		{
			if (sw.Elapsed.TotalSeconds > seconds) return false;
			Application.RunFrames(1);
		}
		return true;
	}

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
		Resources.RegisterPrefab("T1/" + name, () => Obj(name, fill));
		return (GameObject)Resources.Load("T1/" + name);
	}

	static void FontPrefab(GameObject go)
	{
		Font font = new Font { name = go.name, material = new Material(Shader.Find("GUI/Text Shader")) };
		GUIText text = go.AddComponent<GUIText>();
		text.font = font;
		text.material = font.material;
		go.AddComponent<FontObject>().m_FontA = font;
	}

	// The boot objects of the StartUp scene (as player/Scenes.cs makes them) that the network layer leans on, and the shipped keys (as StartUpScene loads them).
	static void Engine()
	{
		if (s_Root == null)
		{
			s_Root = Path.Combine(Path.GetTempPath(), "t1net" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(s_Root);
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
				Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(s_Root, "p/a/b/c"));
		}
		NetSystem.InitAll("Net/public", "Net/private");
		if (SystemManager.Instance == null)
		{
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
				typeof(SystemManager).GetField("m_FontPrefab_Impl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sm, Prefab("FontPrefab", FontPrefab));
				typeof(SystemManager).GetField("m_ShadowFontPrefab_Impl", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sm, Prefab("ShadowFontPrefab", FontPrefab));
				sm.m_CriErrorHandler = Prefab("CriWareErrorHandler", p => { });
				sm.m_CriInitializer = Prefab("CriWareInitializer", p => { });
			});
		}
		if (ComUpdate.Instance == null)
			Obj("ObjComUpdate", go => go.AddComponent<ComUpdate>().m_ComDispIcon = Prefab("ComDispIcon", p =>
			{
				ComDispIcon icon = p.AddComponent<ComDispIcon>();
				icon.m_LoadingIcon = new GameObject("LoadingIcon");
				icon.m_LoadingIcon.transform.parent = p.transform;
				icon.m_ConnectIcon = new GameObject("ConnectIcon");
				icon.m_ConnectIcon.transform.parent = p.transform;
			}));
		Application.RunFrames(1);
		HttpAdrData.SelectAccessType = false;
		Static("ComVersion", "VersionList", null);
		Static("ComVersion", "DataVerNo", 99999999);
		Static("ComUser", "SessionId", null);
		URLRequestManager.SeqNo = -1;
	}

	// Lets a pending error-page request reach SceneGame (ComUpdate does that each frame), then drops it as the error page does.
	static void ClearErrorPage()
	{
		Assert.True(RunUntil(() => { SceneGame.ErrorType = eErrorType.NONE; return !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest(); }));
		typeof(SceneGame).GetField("m_ErrorReq", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}

	// ComUser and ComVersion are internal to the game assembly.
	static object Static(string type, string name)
	{
		return typeof(NetBase).Assembly.GetType(type).GetProperty(name).GetValue(null);
	}
	static void Static(string type, string name, object value)
	{
		typeof(NetBase).Assembly.GetType(type).GetProperty(name).SetValue(null, value);
	}
	static object Call(string type, string name, params object[] args)
	{
		return typeof(NetBase).Assembly.GetType(type).GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
	}

	// A finished response, as URLRequest hands it to NetBase.DidSuccess.
	static UnityTool.WWWEx Reply(string body)
	{
		string file = Path.Combine(s_Root, Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(file, body);
		UnityTool.WWWEx www = new UnityTool.WWWEx(new Uri(file).AbsoluteUri);
		Assert.True(RunUntil(www.IsDone));
		return www;
	}

	// The server's side of URLRequest.CreateWWWForm: the form fields, and param decoded back to its JSON.
	static Dictionary<string, string> Form(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&'))
		{
			int e = pair.IndexOf('=');
			form[Uri.UnescapeDataString(pair.Substring(0, e).Replace('+', ' '))] = Uri.UnescapeDataString(pair.Substring(e + 1).Replace('+', ' '));
		}
		return form;
	}
	static string DecodeParam(string param)
	{
		string inner = NetSystem.ConvDecompress(Convert.FromBase64String(param.Replace('-', '+').Replace('_', '/')));
		return Encoding.UTF8.GetString(Convert.FromBase64String(inner));
	}

	// An HTTP proxy on the loopback address: the game's hosts are reached through it, as the player reaches the server
	// stand-in through http_proxy. It answers each request with the next reply and keeps "METHOD URL" and the body.
	sealed class Proxy : IDisposable
	{
		readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
		readonly IWebProxy m_Old = WebRequest.DefaultWebProxy;
		public readonly List<string[]> Requests = new List<string[]>();

		public Proxy(params string[] replies)
		{
			m_Listener.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)m_Listener.LocalEndpoint).Port);
			Thread t = new Thread(() =>
			{
				try { foreach (string reply in replies) Serve(reply); }
				catch (Exception) { }
			});
			t.IsBackground = true;
			t.Start();
		}

		void Serve(string reply)
		{
			using (TcpClient client = m_Listener.AcceptTcpClient())
			using (NetworkStream ns = client.GetStream())
			{
				List<string> head = new List<string>();
				StringBuilder line = new StringBuilder();
				while (head.Count == 0 || head[head.Count - 1].Length > 0)
				{
					int b = ns.ReadByte();
					if (b < 0) return;
					if (b == '\n') { head.Add(line.ToString().TrimEnd('\r')); line.Length = 0; }
					else line.Append((char)b);
				}
				int length = 0;
				foreach (string h in head)
				{
					if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
					if (h.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase)) Write(ns, "HTTP/1.1 100 Continue\r\n\r\n");
				}
				byte[] body = new byte[length];
				for (int n = 0, r; n < length; n += r) if ((r = ns.Read(body, n, length - n)) <= 0) return;
				string[] request = head[0].Split(' ');
				lock (Requests) Requests.Add(new[] { request[0] + " " + request[1], Encoding.UTF8.GetString(body) });
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				Write(ns, "HTTP/1.1 200 OK\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
				ns.Write(bytes, 0, bytes.Length);
			}
		}

		static void Write(NetworkStream ns, string text)
		{
			byte[] b = Encoding.ASCII.GetBytes(text);
			ns.Write(b, 0, b.Length);
		}

		public void Dispose()
		{
			WebRequest.DefaultWebProxy = m_Old;
			m_Listener.Stop();
		}
	}

	// Job 44 (through job 21's sell): NetBase.Request → URLRequestManager → URLRequest.CreateWWWForm → WWW, and the reply back.
	[Fact]
	public void Request_SendsParamAndKeyAsTheServerDecodesThemAndTakesTheReply()
	{
		Engine();
		Static("ComUser", "SessionId", "s1");
		URLRequestManager.SeqNo = 41;
		CallBackResultData result = new CallBackResultData();
		SelListNetSell net = new SelListNetSell();
		net.SetArgument(result, null, new long[] { 5, -1, 7 });
		using (Proxy proxy = new Proxy("{\"param\":{\"sc\":\"0\",\"seq\":\"41\",\"st\":\"2014-07-01 12:00:00\"}}"))
		{
			net.RequestWithArgument();
			Static("ComUser", "SessionId", null);
			Assert.True(RunUntil(() => !net.IsExecuting()));

			Assert.Equal("POST " + HttpAdrData.COMMON_URL_DORBETOR_STAGE + "weapon/saleWeapon", proxy.Requests[0][0]);
			Dictionary<string, string> form = Form(proxy.Requests[0][1]);
			Assert.Equal("1", form["secure"]);
			Assert.DoesNotMatch("[+/]", form["param"] + form["key"]);
			Assert.Equal("{\"weaponId\":[\"5\",\"7\"],\"sid\":\"s1\",\"seq\":\"41\"}", DecodeParam(form["param"]));
			string key = form["key"].Replace('-', '+').Replace('_', '/');
			StringBuilder hex = new StringBuilder();
			using (SHA256 sha = SHA256.Create())
				foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(form["param"]))) hex.Append(b.ToString("x2"));
			Assert.Equal(hex.ToString(), Encoding.UTF8.GetString(NetSystem.ConvDecryptFromBase64(ref key)));
		}
		Assert.True(net.IsSuccess());
		Assert.True(result.issuccess);
		Assert.Equal(42, URLRequestManager.SeqNo);
	}

	// Job 44: a reply's error code and message reach the screen's result; maintenance text wins over em, and -19005 is not
	// sent to the data download even when its fv is newer; an HTML page (a proxy's or server's error page) is result -1.
	[Fact]
	public void DidSuccess_ErrorsReachTheCallerWithTheirCodeAndMessage()
	{
		Engine();
		ClearErrorPage();
		Static("ComVersion", "DataVerNo", 1);
		string[] replies =
		{
			"{\"param\":{\"sc\":\"-20001\",\"em\":\"売却できない武器です\"}}",
			"{\"param\":{\"sc\":\"-19005\",\"em\":\"error\",\"maintenanceText\":\"メンテナンス中です\",\"fv\":\"2\"}}",
			"<html><body>502 Bad Gateway</body></html>",
		};
		int[] codes = { -20001, -19005, -1 };
		string[] messages = { "売却できない武器です", "メンテナンス中です", "" };
		try
		{
			for (int i = 0; i < replies.Length; i++)
			{
				CallBackResultData result = new CallBackResultData();
				SelListNetSell net = new SelListNetSell();
				net.SetArgument(result, null, new long[] { 5 });
				net.DidSuccess(Reply(replies[i]), false);
				Assert.True(net.ChkError(), replies[i]);
				Assert.False(result.issuccess);
				Assert.Equal(codes[i], result.result_netresultcode);
				Assert.Equal(messages[i], result.result_netresultmessage);
			}
			Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		}
		finally
		{
			Static("ComVersion", "DataVerNo", 99999999);
		}
	}

	// Job 44 / job 41: a reply whose fv is newer than the local data goes to the NEW_DATA error page instead of the screen;
	// the same fv is a plain success.
	[Fact]
	public void DidSuccess_NewerDataVersionSendsToTheErrorPage()
	{
		Engine();
		ClearErrorPage();
		Static("ComVersion", "DataVerNo", 1);
		try
		{
			CallBackResultData result = new CallBackResultData();
			SelListNetSell net = new SelListNetSell();
			net.SetArgument(result, null, new long[] { 5 });
			net.DidSuccess(Reply("{\"param\":{\"sc\":\"0\",\"fv\":\"1\",\"st\":\"2014-07-01 12:00:00\"}}"), false);
			Assert.True(net.IsSuccess());
			Assert.True(result.issuccess);

			result = new CallBackResultData();
			net = new SelListNetSell();
			net.SetArgument(result, null, new long[] { 5 });
			net.DidSuccess(Reply("{\"param\":{\"sc\":\"0\",\"fv\":\"2\",\"st\":\"2014-07-01 12:00:00\"}}"), false);
			Assert.True(net.IsFailed());
			Assert.False(result.issuccess);
			Assert.True(RunUntil(() => SceneGame.ErrorType != eErrorType.NONE));
			Assert.Equal(eErrorType.NEW_DATA, SceneGame.ErrorType);
		}
		finally
		{
			ClearErrorPage();
			Static("ComVersion", "DataVerNo", 99999999);
		}
	}

	// Job 11 (the hub's sortie timer): the reply's server clock "st" and the refill times become the rest time the hub
	// prints, counted across a month's end and past a day; "0…" means no refill time.
	[Fact]
	public void DidSuccess_SortieReplySetsTheServerClockAndTheRestTimeTheHubShows()
	{
		Engine();
		Static("ComUser", "SortieQuestPointMax", 300);
		Static("ComUser", "SortieRaidPointMax", 300);
		ComNetGetSortiePoint net = new ComNetGetSortiePoint();
		net.DidSuccess(Reply("{\"param\":{\"sc\":\"0\",\"st\":\"2014-06-30 23:59:50\",\"sallyQuestPoint\":\"10\",\"sallyFindPoint\":\"20\",\"sallyArenaPoint\":\"3\"," +
			"\"sallyQuestPointUpdDt\":\"2014-07-01 00:04:20\",\"sallyFindPointUpdDt\":\"2014-07-02 01:00:00\",\"sallyArenaPointUpdDt\":\"0000-00-00 00:00:00\"}}"), false);
		Assert.True(net.IsSuccess());
		Assert.Equal("2014-06-30 23:59:50", ComUpdate.Instance.GetServerClockStringYYYYMMDDHHMMSS());
		Assert.Equal(10, Static("ComUser", "SortieQuestPointRest"));
		Assert.Equal("04:30", UtilClock.ConvDateTimeString5((long)Call("ComUser", "GetSortieQuestPointAddRestTime")));
		Assert.Equal("1500:10", UtilClock.ConvDateTimeString5((long)Call("ComUser", "GetSortieRaidPointAddRestTime")));
		Assert.Equal(-1L, Static("ComUser", "SortieArenaAddTime"));
	}

	// Job 25: the arena ranking shows when it was updated and, 15 minutes on, when it will be next.
	[Fact]
	public void DidSuccess_ArenaRankingShowsTheUpdateTimeAndTheNextOne()
	{
		Engine();
		VillageArenaNetGetRanking net = new VillageArenaNetGetRanking(VillageArenaNetGetRanking.eReqGetRank.NEAR);
		net.DidSuccess(Reply("{\"param\":{\"sc\":\"0\",\"st\":\"2014-08-01 00:00:00\",\"updateDt\":\"2014-07-31 23:50:00\"}}"), false);
		Assert.True(net.IsSuccess());
		Assert.Equal("2014/07/31 23:50", net.UpdateBeforeTime);
		Assert.Equal("2014/08/01 00:05", net.UpdateAfterTime);
	}

	// Job 2: the file version, then the version list; the row of this client's protocol gives the access type, the API
	// and asset URLs and the app version that ChkApriVersion compares with this build.
	[Fact]
	public void VersionCheck_PicksTheRowOfThisProtocolAndItsServer()
	{
		Engine();
		AppEnv.SetProtocolVerNo(110800);
		StringBuilder list = new StringBuilder("3\n3\n");
		string[,] rows = { { "1.8.0", "4" }, { "11.8.0", "5" }, { "21.8.0", "2" } };
		for (int i = 0; i < 3; i++)
			foreach (string item in new[] { rows[i, 0], "01.08.00", "02.00.00", "02.00.00", "3", rows[i, 1], "http://row" + i + ".example/", "http://row" + i + ".example/asset/", "0" })
				list.Append(item).Append('\n');
		try
		{
			using (Proxy proxy = new Proxy("{\"param\":{\"sc\":\"0\",\"fv\":\"3\"}}", list.ToString()))
			{
				TitleNetVerChk chk = new TitleNetVerChk();
				chk.Request();
				Assert.True(RunUntil(() => !chk.IsExecuting()));
				Assert.True(chk.IsSuccess());
				Assert.Equal(3, HttpAdrData.DataVerNo);
				Assert.Equal(3, Static("ComVersion", "DataVerNo"));
				TitleCheckVersion step2 = new TitleCheckVersion();
				Assert.True(RunUntil(step2.ContMain));

				Assert.Equal("POST http://api.title.example/system/getFileVersion", proxy.Requests[0][0]);
				Assert.Equal("{\"ver\":\"11.8.0\",\"platform\":\"1\"}", DecodeParam(Form(proxy.Requests[0][1])["param"]));
				Assert.Equal("POST http://dl.title.example/asset/SystemParam/system_param_3.bytes", proxy.Requests[1][0]);
			}
			Assert.Equal(1, Static("ComVersion", "AccessNo"));
			Assert.Equal(HttpAdrData.eAccessType.PREMASTER, Static("ComVersion", "AccessType"));
			Assert.Equal("http://row1.example/", HttpAdrData.GetCommonUrl());
			Assert.Equal("http://row1.example/asset/3/Com/", HttpAdrData.GetAssetBundleUrl(-1));
			Assert.False((bool)Call("ComVersion", "ChkApriVersion"));
			Call("ComVersion", "SetVersionList", 1, 1, "01.08.01");	// row 1, WEB_PLAYER
			Assert.True((bool)Call("ComVersion", "ChkApriVersion"));
		}
		finally
		{
			AppEnv.SetProtocolVerNo(10800);
			Static("ComVersion", "VersionList", null);
			Static("ComVersion", "DataVerNo", 99999999);
			HttpAdrData.DataVerNo = 0;
			typeof(NetBase).Assembly.GetType("ComVersion").GetField("m_AccessNo", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
		}
	}

	// Job 45 / job 1: the settings saved through PlayerPrefs come back at the next start; a login id given on the
	// command line wins over the saved one; the very first start marks a new save.
	[Fact]
	public void ComOption_SettingsComeBackAtTheNextStart()
	{
		Engine();
		LocalSave.SetDeleteAll();
		ComOption.ContLoad();
		Assert.True(ComOption.NewSaveMakeFg);

		int sortRow = (int)ComOption.eWeaponSortType.HELPER;
		ComOption.VolBgm = 35;
		ComOption.VolVoice = 0;
		ComOption.PushNorticeInitFg = true;
		ComOption.LinkageFailedNum = 3;
		ComOption.LinkageFailedClock = "20140701120000";
		ComOption.WeaponSort[0, 0] = 5;
		ComOption.WeaponSort[sortRow, 1] = 2;
		ComOption.LoginId = "saved-id";
		ComOption.SetBuildFaciNewBitFg(eBuildType.STONE);

		ComOption.VolBgm = 80;
		ComOption.VolVoice = -1;
		ComOption.PushNorticeInitFg = false;
		ComOption.LinkageFailedNum = 0;
		ComOption.LinkageFailedClock = string.Empty;
		ComOption.WeaponSort = new int[ComOption.WeaponSort.GetLength(0), 2];
		typeof(ComOption).GetField("m_BuildFaciNewBit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0L);
		ComOption.LoginId = "arg-id";
		ComOption.ContLoad();

		Assert.False(ComOption.NewSaveMakeFg);
		Assert.Equal(35, ComOption.VolBgm);
		Assert.Equal(0, ComOption.VolVoice);
		Assert.True(ComOption.PushNorticeInitFg);
		Assert.Equal(3, ComOption.LinkageFailedNum);
		Assert.Equal("20140701120000", ComOption.LinkageFailedClock);
		Assert.Equal(5, ComOption.WeaponSort[0, 0]);
		Assert.Equal(2, ComOption.WeaponSort[sortRow, 1]);
		Assert.Equal(0, ComOption.WeaponSort[sortRow, 0]);
		Assert.True(ComOption.GetBuildFaciNewBitFg(eBuildType.STONE));
		Assert.False(ComOption.GetBuildFaciNewBitFg(eBuildType.WOOD));
		Assert.Equal("arg-id", ComOption.LoginId);
		ComOption.LoginId = string.Empty;
		ComOption.ContLoad();
		Assert.Equal("saved-id", ComOption.LoginId);
	}

	// Job 45: ComUpdate's start keeps the device id in a file, compressed and encrypted with the shipped keys, and reads it
	// back at the next start; an id kept in the older plain form is taken and rewritten encrypted.
	[Fact]
	public void DeviceId_IsReadBackFromTheEncryptedFileAtTheNextStart()
	{
		Engine();
		ComUpdate cu = ComUpdate.Instance;
		MethodInfo start = typeof(ComUpdate).GetMethod("GetAndroidUuid", BindingFlags.Instance | BindingFlags.NonPublic);
		cu.SetWriteAndroidUuid("");	// makes the folder, then no file: the first start
		cu.SetDeleteAndroidUuid();
		start.Invoke(cu, null);
		string uuid = (string)Static("ComUser", "Uuid");
		string line = cu.GetReadAndroidUuid();
		Assert.StartsWith("V01:", line);

		Static("ComUser", "Uuid", null);
		start.Invoke(cu, null);
		Assert.Equal(uuid, Static("ComUser", "Uuid"));
		Assert.Equal(line, cu.GetReadAndroidUuid());

		cu.SetDeleteAndroidUuid();
		cu.SetWriteAndroidUuid("plain-uuid-1");
		start.Invoke(cu, null);
		Assert.Equal("plain-uuid-1", Static("ComUser", "Uuid"));
		Static("ComUser", "Uuid", null);
		Assert.StartsWith("V01:", cu.GetReadAndroidUuid());
		start.Invoke(cu, null);
		Assert.Equal("plain-uuid-1", Static("ComUser", "Uuid"));
	}
}
