using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Xunit;

public class NetTests
{
	// The start, with no version list (the client's own addresses), no session and no sequence number yet.
	public NetTests()
	{
		GameStart.Ensure();
		HttpAdrData.SelectAccessType = false;
		ComVersion.VersionList = null;
		ComVersion.DataVerNo = 99999999;
		ComUser.SessionId = null;
		URLRequestManager.SeqNo = -1;
	}

	// A request (the weapon sale's): NetBase.Request → URLRequestManager → URLRequest.CreateWWWForm → WWW, and the reply back.
	[Fact]
	public void Request_SendsParamAndKeyAsTheServerDecodesThemAndTakesTheReply()
	{
		ComUser.SessionId = "s1";
		URLRequestManager.SeqNo = 41;
		CallBackResultData result = new CallBackResultData();
		SelListNetSell net = new SelListNetSell();
		net.SetArgument(result, null, new long[] { 5, -1, 7 });
		using (Responder server = new Responder())
		{
			server.Replies["weapon/saleWeapon"] = "{\"param\":{\"sc\":\"0\",\"seq\":\"41\",\"st\":\"2014-07-01 12:00:00\"}}";
			net.RequestWithArgument();
			ComUser.SessionId = null;
			Assert.True(GameStart.RunUntil(() => !net.IsExecuting()));

			Responder.Request request = server.Requests[0];
			Assert.Equal("POST " + HttpAdrData.COMMON_URL_DORBETOR_STAGE + "weapon/saleWeapon", request.Line);
			Assert.Equal("1", request.Form["secure"]);
			Assert.DoesNotMatch("[+/]", request.Form["param"] + request.Form["key"]);
			Assert.Equal("{\"weaponId\":[\"5\",\"7\"],\"sid\":\"s1\",\"seq\":\"41\"}", request.Param);
			string key = request.Form["key"].Replace('-', '+').Replace('_', '/');
			StringBuilder hex = new StringBuilder();
			using (SHA256 sha = SHA256.Create())
				foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(request.Form["param"]))) hex.Append(b.ToString("x2"));
			Assert.Equal(hex.ToString(), Encoding.UTF8.GetString(NetSystem.ConvDecryptFromBase64(ref key)));
		}
		Assert.True(net.IsSuccess());
		Assert.True(result.issuccess);
		Assert.Equal(42, URLRequestManager.SeqNo);
	}

	// A reply's error code and message reach the screen's result; maintenance text wins over em, and -19005 is not
	// sent to the data download even when its fv is newer; an HTML page (a proxy's or server's error page) is result -1.
	[Fact]
	public void DidSuccess_ErrorsReachTheCallerWithTheirCodeAndMessage()
	{
		GameStart.DropErrorPage();
		ComVersion.DataVerNo = 1;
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
				net.DidSuccess(Responder.Reply(replies[i]), false);
				Assert.True(net.ChkError(), replies[i]);
				Assert.False(result.issuccess);
				Assert.Equal(codes[i], result.result_netresultcode);
				Assert.Equal(messages[i], result.result_netresultmessage);
			}
			Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		}
		finally
		{
			ComVersion.DataVerNo = 99999999;
		}
	}

	// A reply whose fv is newer than the local data goes to the NEW_DATA error page instead of the screen;
	// the same fv is a plain success.
	[Fact]
	public void DidSuccess_NewerDataVersionSendsToTheErrorPage()
	{
		GameStart.DropErrorPage();
		ComVersion.DataVerNo = 1;
		try
		{
			CallBackResultData result = new CallBackResultData();
			SelListNetSell net = new SelListNetSell();
			net.SetArgument(result, null, new long[] { 5 });
			net.DidSuccess(Responder.Reply("{\"param\":{\"sc\":\"0\",\"fv\":\"1\",\"st\":\"2014-07-01 12:00:00\"}}"), false);
			Assert.True(net.IsSuccess());
			Assert.True(result.issuccess);

			result = new CallBackResultData();
			net = new SelListNetSell();
			net.SetArgument(result, null, new long[] { 5 });
			net.DidSuccess(Responder.Reply("{\"param\":{\"sc\":\"0\",\"fv\":\"2\",\"st\":\"2014-07-01 12:00:00\"}}"), false);
			Assert.True(net.IsFailed());
			Assert.False(result.issuccess);
			Assert.True(GameStart.RunUntil(() => SceneGame.ErrorType != eErrorType.NONE));
			Assert.Equal(eErrorType.NEW_DATA, SceneGame.ErrorType);
		}
		finally
		{
			GameStart.DropErrorPage();
			ComVersion.DataVerNo = 99999999;
		}
	}

	// The hub's sortie timer: the reply's server clock "st" and the refill times become the rest time the hub
	// prints, counted across a month's end and past a day; "0…" means no refill time.
	[Fact]
	public void DidSuccess_SortieReplySetsTheServerClockAndTheRestTimeTheHubShows()
	{
		ComUser.SortieQuestPointMax = 300;
		ComUser.SortieRaidPointMax = 300;
		ComNetGetSortiePoint net = new ComNetGetSortiePoint();
		net.DidSuccess(Responder.Reply("{\"param\":{\"sc\":\"0\",\"st\":\"2014-06-30 23:59:50\",\"sallyQuestPoint\":\"10\",\"sallyFindPoint\":\"20\",\"sallyArenaPoint\":\"3\"," +
			"\"sallyQuestPointUpdDt\":\"2014-07-01 00:04:20\",\"sallyFindPointUpdDt\":\"2014-07-02 01:00:00\",\"sallyArenaPointUpdDt\":\"0000-00-00 00:00:00\"}}"), false);
		Assert.True(net.IsSuccess());
		Assert.Equal("2014-06-30 23:59:50", ComUpdate.Instance.GetServerClockStringYYYYMMDDHHMMSS());
		Assert.Equal(10, ComUser.SortieQuestPointRest);
		Assert.Equal("04:30", UtilClock.ConvDateTimeString5(ComUser.GetSortieQuestPointAddRestTime()));
		Assert.Equal("1500:10", UtilClock.ConvDateTimeString5(ComUser.GetSortieRaidPointAddRestTime()));
		Assert.Equal(-1L, ComUser.SortieArenaAddTime);
	}

	// The arena ranking shows when it was updated and, 15 minutes on, when it will be next.
	[Fact]
	public void DidSuccess_ArenaRankingShowsTheUpdateTimeAndTheNextOne()
	{
		VillageArenaNetGetRanking net = new VillageArenaNetGetRanking(VillageArenaNetGetRanking.eReqGetRank.NEAR);
		net.DidSuccess(Responder.Reply("{\"param\":{\"sc\":\"0\",\"st\":\"2014-08-01 00:00:00\",\"updateDt\":\"2014-07-31 23:50:00\"}}"), false);
		Assert.True(net.IsSuccess());
		Assert.Equal("2014/07/31 23:50", net.UpdateBeforeTime);
		Assert.Equal("2014/08/01 00:05", net.UpdateAfterTime);
	}

	// The free union battle's room list holds the rooms of the latest reply alone: a refresh with fewer rooms empties the rest.
	[Fact]
	public void DidSuccess_UnionRoomListHoldsOnlyTheRoomsOfTheLatestReply()
	{
		VillageBtlFreeUnionMain main = new VillageBtlFreeUnionMain(null);
		string[] lists = { "{'roomId':'5','userId':'1001','userName':'Tester'},{'roomId':'6','userId':'1002','userName':'Berta'}", "{'roomId':'6','userId':'1002','userName':'Berta'}" };
		foreach (string list in lists)
		{
			VillageBtlFreeUnionNetGetRoomList net = new VillageBtlFreeUnionNetGetRoomList(main);
			net.DidSuccess(Responder.Reply(("{'param':{'sc':'0','st':'2014-08-01 00:00:00','entryRoomId':'-1','roomList':[" + list + "]}}").Replace('\'', '"')), false);
			Assert.True(net.IsSuccess());
		}
		Assert.Equal(6L, main.GetRoomData(0).m_RoomId);
		Assert.Equal("Berta", main.GetRoomData(0).m_UserName);
		Assert.Equal(-1L, main.GetRoomData(1).m_RoomId);
		Assert.Null(main.GetRoomData(1).m_UserName);
	}

	// The file version, then the version list; the row of this client's protocol gives the access type, the API
	// and asset URLs and the app version that ChkApriVersion compares with this build.
	[Fact]
	public void VersionCheck_PicksTheRowOfThisProtocolAndItsServer()
	{
		AppEnv.SetProtocolVerNo(110800);
		StringBuilder list = new StringBuilder("3\n3\n");
		string[,] rows = { { "1.8.0", "4" }, { "11.8.0", "5" }, { "21.8.0", "2" } };
		for (int i = 0; i < 3; i++)
			foreach (string item in new[] { rows[i, 0], "01.08.00", "02.00.00", "02.00.00", "3", rows[i, 1], "http://row" + i + ".example/", "http://row" + i + ".example/asset/", "0" })
				list.Append(item).Append('\n');
		try
		{
			using (Responder server = new Responder())
			{
				server.Replies["system/getFileVersion"] = "{\"param\":{\"sc\":\"0\",\"fv\":\"3\"}}";
				server.Replies["asset/SystemParam/system_param_3.bytes"] = list.ToString();
				TitleNetVerChk chk = new TitleNetVerChk();
				chk.Request();
				Assert.True(GameStart.RunUntil(() => !chk.IsExecuting()));
				Assert.True(chk.IsSuccess());
				Assert.Equal(3, HttpAdrData.DataVerNo);
				Assert.Equal(3, ComVersion.DataVerNo);
				TitleCheckVersion step2 = new TitleCheckVersion();
				Assert.True(GameStart.RunUntil(step2.ContMain));

				Assert.Equal("POST http://api.title.example/system/getFileVersion", server.Requests[0].Line);
				Assert.Equal("{\"ver\":\"11.8.0\",\"platform\":\"1\"}", server.Requests[0].Param);
				Assert.Equal("POST http://dl.title.example/asset/SystemParam/system_param_3.bytes", server.Requests[1].Line);
			}
			Assert.Equal(1, ComVersion.AccessNo);
			Assert.Equal(HttpAdrData.eAccessType.PREMASTER, ComVersion.AccessType);
			Assert.Equal("http://row1.example/", HttpAdrData.GetCommonUrl());
			Assert.Equal("http://row1.example/asset/3/Com/", HttpAdrData.GetAssetBundleUrl(-1));
			Assert.False(ComVersion.ChkApriVersion());
			ComVersion.SetVersionList(1, (int)ComVersion.eVerListItem.WEB_PLAYER, "01.08.01");
			Assert.True(ComVersion.ChkApriVersion());
		}
		finally
		{
			AppEnv.SetProtocolVerNo(10800);
			ComVersion.VersionList = null;
			ComVersion.DataVerNo = 99999999;
			HttpAdrData.DataVerNo = 0;
		}
	}

	// The settings saved through PlayerPrefs come back at the next start; a login id given on the
	// command line wins over the saved one; the very first start marks a new save.
	[Fact]
	public void ComOption_SettingsComeBackAtTheNextStart()
	{
		LocalSave.SetDeleteAll();
		ComOption.ContLoad();
		Assert.True(ComOption.NewSaveMakeFg);
		// A sort never saved reads -1, which the inventory list takes for its first tab (VillageInfoListMain).
		Assert.Equal(-1, ComOption.WeaponSort[18, 0]);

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
		Assert.Equal(-1, ComOption.WeaponSort[sortRow, 0]);
		Assert.True(ComOption.GetBuildFaciNewBitFg(eBuildType.STONE));
		Assert.False(ComOption.GetBuildFaciNewBitFg(eBuildType.WOOD));
		Assert.Equal("arg-id", ComOption.LoginId);
		ComOption.LoginId = string.Empty;
		ComOption.ContLoad();
		Assert.Equal("saved-id", ComOption.LoginId);
	}

	// ComUpdate's start keeps the device id in a file, compressed and encrypted with the shipped keys, and reads it
	// back at the next start; an id kept in the older plain form is taken and rewritten encrypted.
	[Fact]
	public void DeviceId_IsReadBackFromTheEncryptedFileAtTheNextStart()
	{
		ComUpdate cu = ComUpdate.Instance;
		MethodInfo start = typeof(ComUpdate).GetMethod("GetAndroidUuid", BindingFlags.Instance | BindingFlags.NonPublic);
		cu.SetWriteAndroidUuid("");	// makes the folder, then no file: the first start
		cu.SetDeleteAndroidUuid();
		start.Invoke(cu, null);
		string uuid = ComUser.Uuid;
		string line = cu.GetReadAndroidUuid();
		Assert.StartsWith("V01:", line);

		ComUser.Uuid = null;
		start.Invoke(cu, null);
		Assert.Equal(uuid, ComUser.Uuid);
		Assert.Equal(line, cu.GetReadAndroidUuid());

		cu.SetDeleteAndroidUuid();
		cu.SetWriteAndroidUuid("plain-uuid-1");
		start.Invoke(cu, null);
		Assert.Equal("plain-uuid-1", ComUser.Uuid);
		ComUser.Uuid = null;
		Assert.StartsWith("V01:", cu.GetReadAndroidUuid());
		start.Invoke(cu, null);
		Assert.Equal("plain-uuid-1", ComUser.Uuid);
	}

	// The push service's client (Pnote) given an answer with no error but a body it cannot read (an error page, no
	// status, a status that is no number): the request ends as failed, where each frame read it again and threw.
	[Fact]
	public void Pnote_AnUnreadableAnswerEndsTheRequest()
	{
		FieldInfo pending = typeof(Pnote).GetField("m_WWW", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (string body in new[] { "<html><body>502 Bad Gateway</body></html>", "{}", "{\"status\":\"ng\"}" })
		{
			string file = System.IO.Path.Combine(GameStart.Root, "pnote.txt");
			System.IO.File.WriteAllText(file, body);
			UnityEngine.WWW www = new UnityEngine.WWW(new Uri(file).AbsoluteUri);
			Assert.True(GameStart.RunUntil(() => www.isDone));
			pending.SetValue(Pnote.Instance, www);
			Pnote.Instance.Update();
			Assert.Null(pending.GetValue(Pnote.Instance));
		}
	}
}
