using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The village's screens and their requests: each screen's controller as the village runs it, or the
// NetBase classes it makes, through URLRequestManager and WWW to a responder (Support/Replies.cs); what the request
// carries, what the reply leaves in ComUser and the screen's data, and the error the screen rests on.
public class VillageJobTests : IDisposable
{
	static bool s_Masters;
	static readonly string GameData = Path.GetFullPath(Path.Combine(GameStart.Bin, "../../../../GameData"));
	readonly Responder m_Server = new Responder();
	VillageMain m_Village;
	readonly int[,] m_BuildParam = VillageDefine.m_BuildParam == null ? null : (int[,])VillageDefine.m_BuildParam.Clone();
	readonly bool m_PopNews = PopNews.m_Pop, m_TimeBonus = ComUser.TimeLoginBonusFg;
	readonly long[] m_User = { ComUser.MyUnionId, ComUser.SendPowerValue, ComUser.PeriodEventStartTime, ComUser.PeriodEventEndTime };

	public VillageJobTests()
	{
		GameStart.Ensure();
		GameStart.DropErrorPage();
		HttpAdrData.SelectAccessType = false;
		// The client's own API address; the asset server is the shipped GameData folder, its asset list loaded as the
		// title loads it before the village.
		Responder.AssetFolder("1", GameData);
		AssetBundleData.ListAssetFileNum = -1;
		Assert.True(GameStart.RunUntil(() => AssetBundleData.ContDownloadList() != AssetBundleData.eDownloadStat.WAIT));
		ComUser.SessionId = null;
		URLRequestManager.SeqNo = -1;
		ComTutorial.ResetFlgOnly();
		LoadMasters();
	}

	public void Dispose()
	{
		m_Server.Dispose();
		ComVersion.VersionList = null;
		if (m_Village != null) UnityEngine.Object.Destroy(m_Village.MapModel.CamAnimeCont.ParentObject);
		VillageDefine.m_BuildParam = m_BuildParam;
		PopNews.m_Pop = m_PopNews;
		ComUser.TimeLoginBonusFg = m_TimeBonus;
		ComUser.MyUnionId = m_User[0];
		ComUser.SendPowerValue = m_User[1];
		ComUser.PeriodEventStartTime = m_User[2];
		ComUser.PeriodEventEndTime = m_User[3];
		ComUser.SetOwnerFacClear();
		ComUser.SetOwnerItemClear();
		ComUser.SetOwnerWeaponClear();
		GameStart.DropErrorPage();
		Application.RunFrames(1);
	}

	// The shipped master data (GameData/1/Com/Param) through ComLoad's own loaders, as the title installs it.
	static void LoadMasters()
	{
		if (s_Masters) return;
		GameStart.Load(ComLoad.ContMapDefDataLoad, ComLoad.ContFacMapDefDataLoad, ComLoad.ContLoadFacLevelData, ComLoad.ContLoadFacBuildNumData,
			ComLoad.ContLoadDevLevelParamData, ComLoad.ContLoadDevLevelEffParamData, ComLoad.ContItemParamLoad, ComLoad.ContLoadOtherSettingsData);
		// The shipped item table is empty: the items the tests use, as its rows (id, number, kind).
		int[,] items = { { 40001, (int)ParamItem.eKind.ITEM }, { 40002, (int)ParamItem.eKind.ITEM } };
		for (int i = 0; i < items.GetLength(0); i++) {
			ParamItem item = ParamCommon.GetItem2(i);
			item.SetParam(ParamItem.ITEM_ID, items[i, 0]);
			item.SetParam(ParamItem.ITEM_NO, items[i, 0]);
			item.SetParam(ParamItem.KIND, items[i, 1]);
		}
		ParamCommon.ItemNum = items.GetLength(0);
		s_Masters = true;
	}

	// The village as VillageScene starts it (model, map camera, 2D map), its town from a map reply: the symbol and,
	// when asked, an inn.
	VillageMain Village(bool inn)
	{
		if (!GameObject.Find("Main Camera")) GameStart.SceneObject("Village/Main Camera");
		GameStart.Bundled("Param/MapItemParam", MapItemParam());
		try {
			m_Village = new VillageMain(null);
		} finally {
			GameStart.Bundled("Param/MapItemParam", null);
		}
		m_Village.MapModel.InitStart();
		m_Village.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
		m_Village.MapMain.MapDisp2D.InitStart();
		string facs = Fac(1, eBuildKind.SYMBOL, 7, 7, 3) + (inn ? "," + Fac(2, eBuildKind.FAC_INN_2x2, 2, 2, 2) : "");
		Reply(new VillageMapNetLoadMap(m_Village), "{'mapNo':'1','facilityMapNo':'0','facilityList':[" + facs + "],'developmentList':[]}");
		return m_Village;
	}

	// Param/MapItemParam (the shipped one is empty), as ResLoad reads it: per eBuildKind NO, TYPE, SIZEX, SIZEY,
	// DEVELOP, GROUP_ID, GROUP_MAX; the town's symbol and the inn.
	static byte[] MapItemParam()
	{
		int[,] rows = new int[(int)eBuildKind.NUM, (int)VillageDefine.eBuildItem.NUM];
		foreach (int[] r in new[] { new[] { (int)eBuildKind.SYMBOL, (int)eBuildType.SYMBOL, 3 }, new[] { (int)eBuildKind.FAC_INN_2x2, (int)eBuildType.FAC_INN, 2 } }) {
			rows[r[0], 0] = r[0]; rows[r[0], 1] = r[1]; rows[r[0], 2] = rows[r[0], 3] = r[2]; rows[r[0], 4] = (int)eDevStat.FACILITIES;
		}
		byte[] b = new byte[rows.Length * 4];
		Buffer.BlockCopy(rows, 0, b, 0, b.Length);
		return b;
	}

	static string Fac(long id, eBuildKind kind, int x, int y, int size)
	{
		string points = "";
		for (int yy = y; yy < y + size; yy++)
			for (int xx = x; xx < x + size; xx++)
				points += (points == "" ? "" : ",") + "{'pointX':'" + xx + "','pointY':'" + yy + "'}";
		return "{'userFacilityId':'" + id + "','terrainFacilityId':'" + (int)kind + "','terrainFacilityLevel':'1','facilityPlacement':'1'," +
			"'terrainFacilityKind':'0','status':'0','noticeStatus':'0','completeDt':'2099-01-01 00:00:00','pointList':[" + points + "]}";
	}

	// A reply handed to the request as URLRequestManager hands it on (' for ").
	static void Reply(NetBase net, string param)
	{
		net.DidSuccess(Responder.Reply("{\"param\":{\"sc\":\"0\"," + param.Replace('\'', '"').Substring(1) + "}"), false);
		Assert.True(net.IsSuccess());
	}

	// The action's reply, from its param (' for "; null leaves the responder's error reply).
	void Answer(string action, string param)
	{
		if (param == null) { lock (m_Server.Replies) m_Server.Replies.Remove(action); return; }
		string body = param.Replace('\'', '"').Substring(1);
		lock (m_Server.Replies) m_Server.Replies[action] = "{\"param\":{\"sc\":\"0\",\"st\":\"2014-07-01 12:00:00\"" + (body == "}" ? "" : ",") + body + "}";
	}

	// A request through URLRequestManager to the responder, as the screen sends it; the request as the server read it.
	Responder.Request Sent(NetBase net)
	{
		Assert.True(GameStart.RunUntil(() => !net.IsExecuting()));
		return m_Server.Requests[m_Server.Requests.Length - 1];
	}

	string[] Actions()
	{
		return Array.ConvertAll(m_Server.Requests, r => r.ToString());
	}

	static void Items(params int[] idCount)
	{
		string list = "";
		for (int i = 0; i < idCount.Length; i += 2)
			list += (list == "" ? "" : ",") + "{\"itemId\":\"" + idCount[i] + "\",\"count\":\"" + idCount[i + 1] + "\"}";
		ComNetCommon.GetItem(LitJson.JsonMapper.ToObject("[" + list + "]"));
	}

	//------------------------------------------------------------------

	// The home routine asks, in order, the inn's funds (an inn stands), the login bonus, the unread mail, the
	// guild's board, the gacha and arena lists, the bar's list and the guild's applicants, then leaves. A guild error
	// does not stop it; the bar badge lights when the scout item covers the cheapest hunter; an inn with nothing earned
	// but a filled book still shows funds.
	[Fact]
	public void HomeRoutine_AsksEachBadgeInTurnAndSetsTheBadgesTheHomeShows()
	{
		VillageMain main = Village(true);
		ComUser.TimeLoginBonusFg = false;
		ComUser.MyUnionId = 7;
		ComUser.SendPowerValue = long.MaxValue;
		ComUser.PeriodEventStartTime = ComUser.PeriodEventEndTime = 0;
		PopNews.m_Pop = false;
		Items(40001, 4);
		Answer("Inn/getInnBook", "{'acquireFunds':'0','acquireBusinessFunds':'0','innBook':[{'rewardCount':'0'},{'rewardCount':'2'}]}");
		Answer("LoginBonus/loginBonusCheck", "{'loginDays':'3'}");
		Answer("Mail/getUnreadMailCount", "{'unreadMailCount':'4'}");
		Answer("Gacha/getGachaList", "{'gachaList':[{'initUseKbn':'1','initItemCount':'0','initMagicStoneCount':'25','itemId':'0'}]," +
			"'itemGachaList':[{'initUseKbn':'0','itemCount1':'3','magicStoneCount1':'0','itemId':'40002'}]}");
		Answer("Arena/getArenaEventList", "{'rankEventList':[]}");
		Answer("Bar/getCharacterList", "{'characterList':[{'mCharaId':'1','employmentItemId':'40001','employmentItemCount':'5','lotteryId':'0'}]," +
			"'characterLotteryList':[{'mCharaId':'2','employmentItemId':'40001','employmentItemCount':'3','lotteryId':'9'}]}");

		VillageHomeMain home = new VillageHomeMain(main.MapMain.MapContConst, main.MapMain);
		Func<bool> frame = () => {
			home.ContMain();
			if (VillageMain.NetDataReq) VillageMain.NetDataReq = false;	// the village's own data load
			return home.IsExit;
		};
		Assert.True(GameStart.RunUntil(frame));

		// The guild's board and applicants get the responder's error reply.
		Assert.Equal(new[] { "Inn/getInnBook ", "LoginBonus/loginBonusCheck ", "Mail/getUnreadMailCount ", "union/getUnionDetail {\"unionId\":\"7\"}",
			"Gacha/getGachaList ", "Arena/getArenaEventList ", "Bar/getCharacterList ", "union/getUnionApplyList {\"unionId\":\"7\"}" }, Actions());
		Assert.Equal(1, ComUser.InnMoneyRest);
		Assert.Equal(4, ComUser.NewMailData);
		Assert.True(ComUser.BarSolFg);
		Assert.Equal(2, ComUser.GetParamGacha().Count);
		Assert.Equal(25, ComUser.GetParamGacha()[0].m_Count_MagicStone);
		Assert.Equal(-1, ComUser.GetParamGacha()[0].m_Count_Item);
		Assert.Equal(40002, ComUser.GetParamGacha()[1].m_ItemId);
		Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());

		// The next visit runs it again; a mail error stops it on the error page.
		Answer("Mail/getUnreadMailCount", null);
		Assert.True(GameStart.RunUntil(() => { frame(); return ComDisp2DJumpSceneRequest.ErrorPage_IsRequest(); }));
		for (int i = 0; i < 30; i++) frame();
		Assert.Equal("Mail/getUnreadMailCount ", Actions()[Actions().Length - 1]);
		Assert.False(home.IsExit);
	}

	// The news pops up on the home screen (after the tutorial that lets it); the news window asks the banner
	// list and the home keeps each banner once, in the order received. The period event's list sets the event the home
	// and its menu show: its time, its entries' jump targets (no detail below 1) and whether the banner changed.
	[Fact]
	public void NewsAndPeriodEvent_BannerListFillsTheHomesBannersAndTheEventListItsEntries()
	{
		VillageMain main = Village(false);
		ComUser.TimeLoginBonusFg = false;
		ComUser.MyUnionId = -1;
		ComUser.SendPowerValue = long.MaxValue;
		ComUser.PeriodEventStartTime = ComUser.PeriodEventEndTime = 0;
		PopNews.m_Pop = true;
		foreach (string a in new[] { "LoginBonus/loginBonusCheck", "Mail/getUnreadMailCount", "Gacha/getGachaList", "Arena/getArenaEventList", "Bar/getCharacterList" })
			Answer(a, a.StartsWith("Login") ? "{'loginDays':'1'}" : a.StartsWith("Mail") ? "{'unreadMailCount':'0'}" : "{}");
		Answer("home/getBannerList", "{'bannerList':[" +
			"{'bannerId':'7','imageId':'0','outline':'Summon','content':'New','startDt':'2014-06-01 00:00:00','endDt':'2014-08-01 00:00:00','tranType':'2','link':''}," +
			"{'bannerId':'3','imageId':'0','outline':'Trade','content':'Open','startDt':'2014-06-02 00:00:00','endDt':'2014-08-01 00:00:00','tranType':'12','link':''}," +
			"{'bannerId':'7','imageId':'0','outline':'Again','content':'','startDt':'2014-06-01 00:00:00','endDt':'2014-08-01 00:00:00','tranType':'1','link':'x'}]}");
		VillageHomeMain home = new VillageHomeMain(main.MapMain.MapContConst, main.MapMain);
		Assert.True(GameStart.RunUntil(() => {
			home.ContMain();
			if (VillageMain.NetDataReq) VillageMain.NetDataReq = false;
			return home.BannerMgr.Count > 0;
		}));
		Assert.Equal("home/getBannerList ", Actions()[Actions().Length - 1]);
		Assert.Equal(new[] { 7, 3 }, new[] { home.BannerMgr.Get(0).ID, home.BannerMgr.Get(1).ID });
		Assert.Equal(VillageHomeBannerData.eAction.GACHA, home.BannerMgr.Get(0).Action);
		Assert.Equal(VillageHomeBannerData.eAction.TRADE, home.BannerMgr.Get(1).Action);
		Assert.Equal("Summon", home.BannerMgr.Get(0).Outline);
		Assert.False(PopNews.m_Pop);

		ComUser.PeriodEventImageId = 4;
		Answer("home/getEventList", "{'eventList':{'startDate':'2014-06-30 00:00:00','endDate':'2014-07-05 00:00:00','imageId':'12','dispType':'1','dispDtl':'40001'," +
			"'tranList':[{'tranType':'" + (int)ePeriodEventType.GACHA + "','tranDtl':'5'},{'tranType':'" + (int)ePeriodEventType.BAR + "','tranDtl':'0'}]}}");
		VillagePeriodEventNetGetData ev = new VillagePeriodEventNetGetData();
		ev.Request();
		Assert.Equal("home/getEventList ", Sent(ev).ToString());
		Assert.True(ev.NewUpdateFg);
		Assert.True(ComUser.IsPeriodEventDuring);
		Assert.Equal(new[] { (int)ePeriodEventType.GACHA, (int)ePeriodEventType.BAR }, ComUser.PeriodEventTypeList);
		Assert.Equal(new[] { 5, -1 }, ComUser.PeriodEventDtlList);
		Assert.Equal(new[] { 12, 1, 40001 }, new[] { ComUser.PeriodEventImageId, ComUser.PeriodEventDispType, ComUser.PeriodEventDispDtl });
		Assert.Null(ComUser.PeriodEventDramaId);
		ev.Request();
		Sent(ev);
		Assert.False(ev.NewUpdateFg);	// the same banner
	}

	// A build sends the kind and its point, and its reply's facility list puts the site on the map, with the
	// material and work points left; a level up sends the facility and takes its price; finishing at once sets the
	// stones left.
	[Fact]
	public void Facilities_BuildLevelUpAndFinishAtOnceAsTheMapAsks()
	{
		VillageMain main = Village(true);
		main.MapMain.ForceSetMapMode(VillageDefine.eMapMode.CONSTRUCT);
		string site = Fac(3, eBuildKind.FAC_INN_2x2, 10, 8, 2).Replace("'status':'0'", "'status':'1'");
		Answer("village/requestConstruction", "{'material':{'funds':'500','material':'40'},'workPoint':'2','facilityList':[" +
			Fac(1, eBuildKind.SYMBOL, 7, 7, 3) + "," + Fac(2, eBuildKind.FAC_INN_2x2, 2, 2, 2) + "," + site + "]}");
		VillageFacNetReqBuild build = new VillageFacNetReqBuild(main);
		build.Request((int)eBuildKind.FAC_INN_2x2, 10, 8);
		Assert.Equal("village/requestConstruction {\"point\":\"1008\",\"terrainFacilityId\":\"22\"}", Sent(build).ToString());
		Assert.Equal(new[] { 500, 40, 2 }, new[] { ComUser.MoneyRest, ComUser.MaterialRest, ComUser.WorkPointRest });
		Assert.Equal(eBuildKind.FAC_INN_2x2, main.MapMain.MapData.GetBuildKind(11, 9));
		Assert.Equal(3L, Assert.Single(main.MapMain.ConstWorkData).FacId);

		Answer("village/requestFacilityLevelUp", "{'material':{'funds':'300','material':'0'},'workPoint':'1','terrainFacilityLevel':'1','status':'2','completeDt':'2099-01-01 00:00:00'}");
		VillageFacNetReqLevelUp levelUp = new VillageFacNetReqLevelUp(main);
		levelUp.Request(2L);
		Assert.Equal("village/requestFacilityLevelUp {\"userFacilityId\":\"2\"}", Sent(levelUp).ToString());
		Assert.Equal(new[] { 300, 0, 1 }, new[] { ComUser.MoneyRest, ComUser.MaterialRest, ComUser.WorkPointRest });

		Answer("village/requestDirectComplete", "{'workPoint':'2','magicStone':'5'}");
		VillageFacNetReqDirectComp now = new VillageFacNetReqDirectComp(main);
		now.Request(3L);
		Assert.Equal("village/requestDirectComplete {\"userFacilityId\":\"3\"}", Sent(now).ToString());
		Assert.Equal(new[] { 5, 2 }, new[] { ComUser.MagStoneRest, ComUser.WorkPointRest });
	}

	// The village's own load: a serial code kept from the launch is sent, and an error reply other than the
	// refusals it lets pass stops the load on the error page.
	[Fact]
	public void VillageLoad_ASerialCodeErrorStopsOnTheErrorPage()
	{
		VillageMain main = Village(false);
		const System.Reflection.BindingFlags PRIVATE = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static
			| System.Reflection.BindingFlags.Instance;
		System.Reflection.MethodInfo step = typeof(VillageMain).GetMethod("ContAccessAtomSerialCode", PRIVATE);
		System.Reflection.FieldInfo code = typeof(ComOption).GetField("m_LastAtomSerialCode", PRIVATE);
		code.SetValue(null, "AT0001");	// as the launch's code, kept unsent
		try {
			Assert.True(GameStart.RunUntil(() => (bool)step.Invoke(main, null) || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest(), 3));
			Assert.True(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
			Assert.StartsWith("SpecialFavor/registSerialCode ", Actions()[Actions().Length - 1]);
		} finally {
			code.SetValue(null, string.Empty);
		}
	}

	// The build list: a skipped last row of the build table leaves a blank row past the rows listed
	// (VillageBuildMain.SetFaciList); the list sorted by the symbol level each facility needs, or by level, orders the
	// listed rows only and keeps all of them.
	[Fact]
	public void Facilities_BuildListSortsOnlyTheRowsItLists()
	{
		Func<int, int, VillageBuildDispFaciData> row = (owner, symbol) =>
			new VillageBuildDispFaciData { m_owner_no = owner, m_symbol = symbol, m_level = 1, m_type = 1 };
		VillageBuildDispFaciData[] list = { row(26, 2), row(22, 1), row(23, 1), new VillageBuildDispFaciData(), null }, sorted;
		new VillageFaciListSorter().Sort(list, out sorted, VillageBuildDispFaciList.eSortType.SYMBOL, 3);
		Assert.Equal(new[] { 22, 23, 26 }, sorted.Take(3).Select(d => d.m_owner_no));
		new VillageFaciListSorter().Sort(list, out sorted, VillageBuildDispFaciList.eSortType.LEVEL_L, 3);
		Assert.Equal(new[] { 22, 23, 26 }, sorted.Take(3).Select(d => d.m_owner_no));
	}

	// A development sends the field's point; its reply's gains join the player's and the development screen's, and
	// the field becomes plain land.
	[Fact]
	public void Development_SendsTheFieldAndItsGainsJoinThePlayers()
	{
		VillageMain main = Village(true);
		ComNetCommon.GetMaterial(LitJson.JsonMapper.ToObject("{\"funds\":\"900\",\"material\":\"10\"}"));
		Answer("village/requestDevelopment", "{'acquireMaterial':{'funds':'0','material':'30','magicStone':'0'},'rewardList':[],'developmentList':[{'pointX':'22','pointY':'6'}]}");
		VillageDevNetReqDevelop develop = new VillageDevNetReqDevelop(main, main.DevelopMain, main.RepDevMain);
		develop.Request(22, 6);
		Assert.Equal("village/requestDevelopment {\"point\":\"2206\"}", Sent(develop).ToString());
		Assert.Equal(new[] { 900, 40, 30 }, new[] { ComUser.MoneyRest, ComUser.MaterialRest, main.DevelopMain.GetMaterial });
		Assert.Equal(eBuildKind.PLAIN, main.MapMain.MapDataDevelop.GetBuildKind(22, 6));
	}

	// The village's tutorials (the solo quests' tutorial among them): the entry load's list names the tutorials still
	// to play, and only those play; a clear sends its id and ends that one.
	[Fact]
	public void TutorialList_NamesTheTutorialsStillToPlayAndAClearEndsOne()
	{
		Answer("user/getTutorialList", "{'tutorialList':[{'tutorialId':'0'},{'tutorialId':'2'}]}");
		Assert.True(GameStart.RunUntil(() => ComTutorial.ContAccessGetList(true)));
		Assert.Equal(new[] { false, true, false }, new[] { ComTutorial.ChkTutoId(0), ComTutorial.ChkTutoId(1), ComTutorial.ChkTutoId(2) });
		Answer("user/editTutorialData", "{}");
		Assert.True(GameStart.RunUntil(() => ComTutorial.ContAccessSetTutoClear(0)));
		Assert.Equal("user/editTutorialData {\"tutorialId\":\"0\"}", m_Server.Requests[m_Server.Requests.Length - 1].ToString());
		Assert.Equal(new[] { true, false }, new[] { ComTutorial.ChkTutoId(0), ComTutorial.ChkTutoId(2) });
		ComTutorial.ResetFlgOnly();
	}

	// The summoning screen's tutorial plays its story while the village's blacksmith tutorial (row 3, ContTuto220's),
	// which its story 01_01_250 clears, is open, and none once it is cleared.
	[Fact]
	public void GachaTutorial_PlaysItsStoryUntilTheBlacksmithTutorialIsCleared()
	{
		ComTutorial.SetTutoClearFg(3, 0);
		CollectorCommand.ResetDramaState();
		Assert.True(new GachaTutorial(new LayoutItemCollector()).ContMainAfter());
		Assert.Equal("GetCommand_01_01_230_A", CollectorCommand.GetDramaState());
		CollectorCommand.ResetDramaState();
		ComTutorial.SetTutoClearFg((int)TutoData.eTutoDef.STEP_BLACKSMITH, 1);
		Assert.False(new GachaTutorial(new LayoutItemCollector()).ContMainAfter());
		ComTutorial.ResetFlgOnly();
	}

	// The organisation's tutorial plays its story while the village's tutorial 4 (ContTuto260's row, which leads to it) is
	// open, and none once its own clear (STEP_ORGANIZATION) is sent.
	[Fact]
	public void OrganizeTutorial_PlaysItsStoryUntilItsOwnClear()
	{
		ComTutorial.SetTutoClearFg(4, 0);
		CollectorCommand.ResetDramaState();
		Assert.True(new OrganizeTutorial(new LayoutItemCollector()).ContMainAfter());
		Assert.Equal("GetCommand_01_01_280_A", CollectorCommand.GetDramaState());
		CollectorCommand.ResetDramaState();
		ComTutorial.SetTutoClearFg((int)TutoData.eTutoDef.STEP_ORGANIZATION, 1);
		Assert.False(new OrganizeTutorial(new LayoutItemCollector()).ContMainAfter());
		ComTutorial.ResetFlgOnly();
	}

	// The organisation as the village runs it, its first frame Aldo with his sword: the frame's equip button leaves for
	// the weapon list (SELLIST_LISTUP) with the screen's resume put once on the village's list, which the list's return
	// takes back.
	[Fact]
	public void Organize_EquipButtonLeavesForTheWeaponListWithItsResumeOnce()
	{
		VillageMain main = Village(false);
		main.VilScene = VillageMain.eVilScene.ORGANIZE_VIEW;
		main.VilSceneOld = VillageMain.eVilScene.MAP;
		GameStart.Load(ComLoad.ContMessageDataLoad, ComLoad.ContWeaponParamLoad, ComLoad.ContWeaponNameLoad, ComLoad.ContCharaParamLoad,
			ComLoad.ContCharaNameLoad, ComLoad.ContSkillParamLoad, ComLoad.ContSkillNameLoad, ComLoad.ContSpiritParamLoad,
			ComLoad.ContRankUpParamLoad, ComLoad.ContLoadWeaponSaleParam, ComLoad.ContCharaLevelUpParamLoad);
		ComTutorial.SetTutoClearFg((int)TutoData.eTutoDef.STEP_ORGANIZATION, 1);
		OwnerWeapon sword = ComUser.GetOwnerWeapon(0);
		sword.WeaponId = 11;
		sword.WeaponNo = 1;
		sword.EquipCharaId = 21;
		ComUser.AddWeaponNum();
		OwnerChara aldo = ComUser.GetOwnerChara(0);
		aldo.CharaId = 21;
		aldo.CharaNo = 1;
		aldo.EquipWeaponId = 11;
		ComUser.AddCharaNum();
		Answer("corps/getCorpsList", "{'activeNo':'0','corpsList':[{'corpsNo':'0','leaderId':'11','unitList':[{'position':'0','weaponId':'11'}]}]}");
		ComResumeVillageCurrent.ResetCurrentResumeList();
		ComResumeVillageCurrent.SetNewSceneMode(true);
		OrganizeMainView organize = new OrganizeMainView(main, VillageMain.eVilScene.ORGANIZE_VIEW);
		// The frames as VillageMain runs the screen, until the corps' reply and n frames more; the mouse goes up a frame
		// after it went down.
		int f = -1, frames = 0;
		Func<int, bool> frame = n =>
		{
			if (f >= 0 && f++ == 1) Input.SetMouse(Input.mousePosition, false);
			main.TouchMgr.TouchCheckListClear();
			organize.ContMain();
			main.TouchMgr.Update();
			return (m_Server.Requests.Length == 0 || URLRequestManager.IsBusy ? frames = 0 : ++frames) > n;
		};
		try {
			Assert.True(GameStart.RunUntil(() => frame(30)));
			Assert.Equal(new[] { "corps/getCorpsList " }, Actions());
			Input.SetMouse(new Vector3(208, SystemManager.ScreenSize.y - 445, 0f), true);	// the first frame's equip button
			f = 0;
			Assert.True(GameStart.RunUntil(() => { frame(0); return main.VilSceneReq == VillageMain.eVilScene.SELLIST_LISTUP; }));
			Assert.Equal("Go_Equip", ((OrganizeMainView.MyResume)ComResumeVillageCurrent.GetLastMyResume()).m_ReturnFrom);
			ComResumeVillageCurrent.RemoveMyResumeFromLast();
			Assert.Null(ComResumeVillageCurrent.GetLastMyResume());
		} finally {
			ComUser.SetOwnerCharaClear();
			ComTutorial.ResetFlgOnly();
			ComResumeVillageCurrent.ResetCurrentResumeList();
		}
	}

	// The bar's list puts the regular hunters before the lottery ones; hiring sends the hunter and its lottery,
	// release the user's character.
	[Fact]
	public void Bar_ListHiresAndReleasesAsTheBarAsks()
	{
		Answer("Bar/getCharacterList", "{'characterLotteryList':[{'mCharaId':'21','employmentItemId':'40001','employmentItemCount':'8','lotteryId':'4'}]," +
			"'characterList':[{'mCharaId':'11','employmentItemId':'40001','employmentItemCount':'2','lotteryId':'0'},{'mCharaId':'12','employmentItemId':'40001','employmentItemCount':'3','lotteryId':'0'}]}");
		VillageBarNetLoad list = new VillageBarNetLoad();
		list.Request();
		Assert.Equal("Bar/getCharacterList ", Sent(list).ToString());
		Assert.Equal(3, list.ListNum);
		Assert.Equal(new[] { 11, 12, 21 }, Array.ConvertAll(list.List, c => c.m_CharaMID));
		Assert.Equal(new[] { 0, 0, 4 }, Array.ConvertAll(list.List, c => c.m_LotteryId));
		Assert.Equal(8, list.List[2].m_EmploymentItemCount);

		Answer("Bar/requestCharacterEmployment", "{}");
		VillageBarNetScout scout = new VillageBarNetScout();
		scout.Request(list.List[2].m_CharaMID, list.List[2].m_LotteryId);
		Assert.Equal("Bar/requestCharacterEmployment {\"mCharaId\":\"21\",\"lotteryId\":\"4\"}", Sent(scout).ToString());
		Assert.True(scout.ChkSuccess());

		Answer("Bar/requestCharacterRelease", "{}");
		VillageBarNetDismiss dismiss = new VillageBarNetDismiss();
		dismiss.Request(9001L);
		Assert.Equal("Bar/requestCharacterRelease {\"uCharaId\":[\"9001\"]}", Sent(dismiss).ToString());

	}

	// The inn screen opens on its guest book: funds, the business funds, the limit and each visitor; collecting
	// the funds sets the player's money from the reply and empties both pools. A book error sends the screen to the
	// error page.
	[Fact]
	public void Inn_GuestBookFillsTheVisitorsAndCollectingTakesTheFunds()
	{
		VillageMain main = Village(true);
		Answer("Inn/getInnBook", "{'acquireFunds':'100','acquireFundsMax':'500','acquireBusinessFunds':'20','innBook':[" +
			"{'visitorUserId':'55','visitorName':'Bob','visitorType':'1','visitDate':'2014-06-30 10:00:00','mWeaponId':'3','mCharacterId':'4'," +
			"'weaponLevel':'5','noticeFlg':'1','rewardKind':'2','rewardValue':'40001','rewardCount':'3','weaponRank':'2'}]}");
		VillageInnMain inn = new VillageInnMain(main);
		Assert.True(GameStart.RunUntil(() => { inn.ContMain(); return inn.Step != VillageInnMain.eStep.DOWNLOAD; }));
		Assert.Equal("Inn/getInnBook ", Actions()[Actions().Length - 1]);
		Assert.Equal(new[] { 100, 500, 20 }, new[] { ComUser.InnMoneyRest, ComUser.InnMoneyMax, ComUser.InnMoneyCommerce });
		Assert.Equal(1, inn.VisitorListNum);
		VillageInnVisitorData bob = inn.VisitorList[0];
		Assert.Equal(55L, bob.m_UserId);
		Assert.Equal("Bob", bob.m_Name);
		Assert.True(bob.m_NoticeFlg);
		Assert.Equal(new[] { 3, 4, 5, 2, 3 }, new[] { bob.m_WeaponId, bob.m_CharaId, bob.m_WeaponLevel, bob.m_WeaponRank, bob.m_RewardCount });

		Answer("Inn/acquireInnFunds", "{'funds':'1620'}");
		VillageInnNetFunds funds = new VillageInnNetFunds();
		funds.Request();
		Assert.Equal("Inn/acquireInnFunds ", Sent(funds).ToString());
		Assert.Equal(new[] { 1620, 0, 0 }, new[] { ComUser.MoneyRest, ComUser.InnMoneyRest, ComUser.InnMoneyCommerce });

		Answer("Inn/getInnBook", null);
		inn = new VillageInnMain(main);
		Assert.True(GameStart.RunUntil(() => { inn.ContMain(); return ComDisp2DJumpSceneRequest.ErrorPage_IsRequest(); }));
		Assert.Equal(VillageInnMain.eStep.DOWNLOAD, inn.Step);
	}

	// The workshop's list gives the slots, each catalogue item and its products (by save id, empty slots last;
	// a product finished before the first opening goes to the auto-finish list); creating, finishing and cancelling name
	// the item or product; an error reaches the workshop's result with its code and message.
	[Fact]
	public void BombDora_ListCreateFinishAndCancelAsTheWorkshopAsks()
	{
		Answer("ItemCreate/getBombDoraList", "{'userBombDoraMax':'3','bombDoraCreateMax':'4','bombDoraList':[" +
			"{'itemId':'40001','skillLv':'2','createTime':'600','material':'50','count':'7','createInfoList':[" +
			"{'userCreateItemId':'31','endDt':'2099-01-01 00:00:00'},{'userCreateItemId':'12','endDt':'2099-01-01 00:00:00'},{'userCreateItemId':'5','endDt':'2000-01-01 00:00:00'}]}]}");
		BombDoraTool.BombDoraWorkData work = new BombDoraTool.BombDoraWorkData();
		CallBackResultData result = new CallBackResultData();
		BombDoraNetGetData list = new BombDoraNetGetData();
		list.SetArgument(result, work);
		list.RequestWithArgument();
		Assert.Equal("ItemCreate/getBombDoraList ", Sent(list).ToString());
		Assert.True(result.issuccess);
		Assert.Equal(new[] { 3L, 4L, 2L }, new[] { work.m_SlotMax, work.m_SystemSlotMax, work.m_ProductNow });
		Assert.Equal(new[] { 12L, 31L, -1L, -1L }, work.m_ProductList.ConvertAll(p => p.m_SaveId).ToArray());
		Assert.Equal(5L, Assert.Single(work.m_AutoFixList).m_SaveId);
		Assert.Equal(2L, work.m_CatalogList[0].m_ProductCount);
		Assert.False(work.m_FirstOpen);

		Answer("ItemCreate/createBombDora", "{'material':'150'}");
		BombDoraNetCreate create = new BombDoraNetCreate();
		create.SetArgument(result, work, 0);
		create.RequestWithArgument();
		Assert.Equal("ItemCreate/createBombDora {\"itemId\":\"40001\"}", Sent(create).ToString());
		Assert.Equal(150, ComUser.MaterialRest);

		Answer("ItemCreate/finishBombDora", "{'magicStone':'45'}");
		BombDoraNetFinish finish = new BombDoraNetFinish();
		finish.SetArgument(result, work, 1);
		finish.RequestWithArgument();
		Assert.Equal("ItemCreate/finishBombDora {\"userCreateItemId\":\"31\"}", Sent(finish).ToString());
		Assert.Equal(45, ComUser.MagStoneRest);
		Assert.True(work.m_ProductList[1].m_FixTime <= ComUpdate.Instance.GetServerClockLong());

		m_Server.Replies["ItemCreate/cancelBombDora"] = "{\"param\":{\"sc\":\"-20301\",\"em\":\"done already\"}}";
		BombDoraNetCancel cancel = new BombDoraNetCancel();
		cancel.SetArgument(result, work, 0);
		cancel.RequestWithArgument();
		Assert.Equal("ItemCreate/cancelBombDora {\"userCreateItemId\":\"12\"}", Sent(cancel).ToString());
		Assert.False(result.issuccess);
		Assert.Equal(-20301, result.result_netresultcode);
		Assert.Equal("done already", result.result_netresultmessage);
	}

	// The workshop's level-up window reads the shipped FacSkillParam: from level 1 to 2 a bomb's skill level
	// rises, its row in the window (with no rows DiffBombDra threw IndexOutOfRangeException).
	[Fact]
	public void BombDora_WorkshopsLevelUpFindsTheBombWhoseSkillLevelRises()
	{
		GameStart.Load(ComLoad.ContLoadFacSkillParam);
		VillageDefine.m_BuildParam = new int[(int)eBuildKind.NUM, (int)VillageDefine.eBuildItem.NUM];
		VillageDefine.m_BuildParam[(int)eBuildKind.FAC_PL_SKILL_3x3, (int)VillageDefine.eBuildItem.TYPE] = (int)eBuildType.FAC_PL_SKILL;
		VillageFaciDispParam.Status[] after = VillageFaciDispParam.GetStatus(eBuildKind.FAC_PL_SKILL_3x3, 2, true, false);
		Assert.Equal(VillageFaciDispParam.Status.eType.INT, after[1].type);
		Assert.Equal(2, after[1].i_param);
	}

	// The trade list puts picked-up trades first, then by sort number, then as received, and a trade sent twice
	// stands once; a trade sends its event and the chosen weapons per slot, and its reply sets the player's funds,
	// material and stones.
	[Fact]
	public void Trade_ListOrdersTheTradesAndATradeSendsTheChosenWeapons()
	{
		Func<int, int, int, string> trade = (id, sort, pickup) => "{'tradeEventId':'" + id + "','sortNo':'" + sort + "','pickupType':'" + pickup + "','eventType':'0'," +
			"'tradeType':'0','tradeName':'T" + id + "','tradeDesc':'','startDt':'2014-06-01 00:00:00','endDt':'2014-08-01 00:00:00','tradeNeedLevel':'1'," +
			"'tradeOriginList':[{'tradeOriginKind':'5','tradeOriginValue':'0','tradeOriginCount':'100'}],'tradeTargetKind':'0','tradeTargetValue':'40001','tradeTargetCount':'1'}";
		Answer("Trade/getTradeList", "{'tradeList':[" + trade(1, 5, 0) + "," + trade(2, 1, 0) + "," + trade(3, 9, 1) + "," + trade(4, 1, 0) + "," + trade(2, 1, 0).Replace("'T2'", "'T2b'") + "]}");
		TradeTool.TradeWorkData work = new TradeTool.TradeWorkData();
		CallBackResultData result = new CallBackResultData();
		TradeNetGetTradeList list = new TradeNetGetTradeList();
		list.SetArgument(result, work);
		list.RequestWithArgument();
		Assert.Equal("Trade/getTradeList ", Sent(list).ToString());
		Assert.True(result.issuccess);
		Assert.Equal(new[] { 3L, 4L, 2L, 1L }, work.m_TradeList.ConvertAll(t => t.tradeeventid).ToArray());	// trade 2 as last received
		Assert.Equal("T2b", work.m_TradeList[2].title);
		Assert.Equal(eItemKind.MONEY, work.m_TradeList[0].from_tradeitem_list[0].m_Reward.Get_Kind());

		Answer("Trade/excuteTrade", "{'funds':'900','material':'80','magicStone':'12','blackMagicStone':'3'}");
		TradeDialogTool.TradeDialogWorkData dialog = new TradeDialogTool.TradeDialogWorkData();
		dialog.m_DialogParam = new TradeDialogTool.DialogParam { TradeEventId = 3 };
		dialog.m_DialogParam.SelectWeaponList = new[] {
			new List<TradeDialogTool.DialogParam.SelectWeaponItem>(),
			new List<TradeDialogTool.DialogParam.SelectWeaponItem> { new TradeDialogTool.DialogParam.SelectWeaponItem(71, 1), new TradeDialogTool.DialogParam.SelectWeaponItem(72, 1) },
		};
		TradeDialogNetExecute exec = new TradeDialogNetExecute();
		exec.SetArgument(result, dialog);
		exec.RequestWithArgument();
		Assert.Equal("Trade/excuteTrade {\"userWeaponIdList2\":[\"71\",\"72\"],\"tradeEventId\":\"3\"}", Sent(exec).ToString());
		Assert.True(result.issuccess);
		Assert.Equal(new[] { 900, 80, 12, 3 }, new[] { ComUser.MoneyRest, ComUser.MaterialRest, ComUser.MagStoneRest, ComUser.BlackStoneRest });
	}

	// The gacha list gives the stones and each summon's prices, the first-time price standing in for the normal
	// one; a summon with stones sends the summon, once or ten, and the stone use, takes the first-time price off the
	// stones and keeps each weapon received; a stamp reward names its card, points and reward and marks it received.
	[Fact]
	public void Gacha_ListSummonAndStampRewardAsTheSummonScreenAsks()
	{
		Answer("Gacha/getGachaList", "{'magicStoneFree':'30','magicStoneCharge':'20','gachaList':[{'gachaId':'8','gachaName':'W','gachaDesc':'','gachaKind':'1'," +
			"'useStartDt':'2014-06-01 00:00:00','useEndDt':'2014-08-01 00:00:00','magicStoneType':'1','itemId':'0','stampFlg':'1','bannerNo':'0','bannerUrl':''," +
			"'magicStoneCount1':'5','magicStoneCount2':'45','createCount':'10','initUseKbn':'1','initMagicStoneCount':'1'}]," +
			"'itemGachaList':[{'itemGachaId':'2','gachaName':'I','gachaDesc':'','gachaKind':'2','useStartDt':'2014-06-01 00:00:00','useEndDt':'2014-08-01 00:00:00'," +
			"'itemId':'40002','bannerNo':'0','bannerUrl':'','itemCount1':'3','createCount':'0','initUseKbn':'0'}]}");
		GachaTool.GachaWorkData work = new GachaTool.GachaWorkData();
		CallBackResultData result = new CallBackResultData();
		GachaNetGetGachaList list = new GachaNetGetGachaList();
		list.SetArgument(result, work);
		list.RequestWithArgument();
		Assert.Equal("Gacha/getGachaList ", Sent(list).ToString());
		Assert.Equal(50, ComUser.MagStoneRest);
		Assert.Equal(2, work.m_GachaList.Count);
		GachaTool.GachaListItem w = work.m_GachaList[0], it = work.m_GachaList[1];
		Assert.Equal(new[] { 1, 5, 45, 10 }, new[] { w.m_Once_UseCount_MagicStone, w.m_FirstSale_Before_Once_UseCount_MagicStone, w.m_Multi_UseCount_MagicStone, w.m_Multi_CreateCount });
		Assert.True(w.m_FirstSale_Once_Flag_MagicStone);
		Assert.False(w.m_FirstSale_Multi_Flag_MagicStone);
		Assert.True(w.m_PayFlag);
		Assert.True(it.m_GachaID_Type);
		Assert.False(it.m_PayFlag);		// an item summon
		Assert.Equal(new[] { 40002L, 3L, -1L }, new long[] { it.m_ItemID, it.m_Once_UseCount_Item, it.m_Multi_CreateCount });

		Answer("Gacha/weaponGacha", "{'weaponList':[{'mWeaponId':'101','weaponId':'9001'},{'mWeaponId':'102','weaponId':'9002'}]}");
		GachaNetWeaponGacha draw = new GachaNetWeaponGacha();
		draw.SetArgument(result, work, 0, true, 2, -1);
		draw.RequestWithArgument();
		Assert.Equal("Gacha/weaponGacha {\"gachaId\":\"8\",\"gachaKbn\":\"0\",\"useType\":\"2\"}", Sent(draw).ToString());
		Assert.Equal(49, ComUser.MagStoneRest);
		Assert.Equal(new[] { 9001L, 9002L }, work.m_RecvData.m_RecvList.ConvertAll(r => r.m_WeaponSaveId).ToArray());
		Assert.False(work.m_RecvData.m_ToMailFlag);

		Answer("Gacha/itemGacha", "{}");
		draw.SetArgument(result, work, 1, false, 1, 40002);
		draw.RequestWithArgument();
		Assert.Equal("Gacha/itemGacha {\"itemGachaId\":\"2\",\"gachaKbn\":\"1\",\"useType\":\"0\"}", Sent(draw).ToString());

		Answer("Gacha/getGachaStampList", "{'gachaStampList':[{'gachaStampId':'6','gachaStampKind':'0','startDt':'2014-06-01 00:00:00','endDt':'2014-08-01 00:00:00'," +
			"'rewardDesc':'','dispRewardDiv':'1','userPoint':'70','gachaStampRewardList':[{'point':'50','rewardFlg':'0','gachaStampRewardDtlId':'62'}," +
			"{'point':'10','rewardFlg':'0','gachaStampRewardDtlId':'61'}]}]}");
		GachaNetGetGachaStampList stamps = new GachaNetGetGachaStampList();
		stamps.SetArgument(result, work);
		stamps.RequestWithArgument();
		Assert.Equal("Gacha/getGachaStampList ", Sent(stamps).ToString());
		GachaTool.GachaStampListItem card = work.m_GachaStampData_Nomal;
		Assert.Equal(6L, card.m_GachaStampId);
		Assert.Equal(50L, card.m_Point);	// no more than the last reward's points
		Assert.Equal(new[] { 61L, 62L }, card.m_RewardList.ConvertAll(r => r.m_GachaStampRewardDetailListId).ToArray());
		Assert.Equal(new[] { 1L, 10L, 11L, 50L }, new[] { card.m_RewardList[0].m_NeedPoint_Start, card.m_RewardList[0].m_NeedPoint_End,
			card.m_RewardList[1].m_NeedPoint_Start, card.m_RewardList[1].m_NeedPoint_End });

		Answer("Gacha/setGachaStampReward", "{'completFlg':'0'}");
		GachaNetRewardGachaStamp reward = new GachaNetRewardGachaStamp();
		reward.SetArgument(result, work, 6, 10, 61, 700);
		reward.RequestWithArgument();
		Assert.Equal("Gacha/setGachaStampReward {\"gachaStampId\":\"6\",\"point\":\"10\",\"baseRewardId\":\"700\"}", Sent(reward).ToString());
		Assert.True(card.m_RewardList[0].m_AlreadyGet);
		Assert.False(card.m_RewardList[1].m_AlreadyGet);
		Assert.Equal(GachaTool.GachaStampListItem.CompleteType.ExistReward, card.m_CompleteType);
	}

	// A level-up sends the weapon and each material (a weapon once, an item with its count), a skill level-up
	// each item unit and the slot; the replies give the new level, experience, funds and skills; a sale sends the weapons
	// and sets the player's funds and scales.
	[Fact]
	public void Enhance_LevelUpSkillUpAndSaleAsTheEnhanceScreenAsks()
	{
		ParamWeapon master = ParamCommon.GetWeapon(60);
		master.SetParam(ParamWeapon.WEAPON_ID, 6060);
		OwnerWeapon owned = ComUser.GetOwnerWeapon(0);	// as the weapon list gives it
		owned.WeaponId = 6060;
		owned.WeaponNo = 60;
		owned.Level = 12;
		owned.Exp = 340;
		ComSortUnitData target = new ComSortUnitData(), weapon = new ComSortUnitData(), item = new ComSortUnitData();
		target.InitOwnerWeaponId(6060);
		weapon.InitMasterWeaponId(60, 1);
		item.InitMasterItemNo(40001);
		item.UpdateInfo();
		item.SelectNum = 3;
		const string SKILLS = "'skillList':{'skillId1':'4','skillLevel1':'2','skillId2':'-1','skillLevel2':'0','skillId3':'-1','skillLevel3':'0'}";

		Answer("weapon/weaponLevelUp", "{'weaponLevel':'12','weaponExp':'340','funds':'800'," + SKILLS + "}");
		VillageEnhanceNetLevelUp up = new VillageEnhanceNetLevelUp();
		up.Request(VillageEnhanceNetLevelUp.NET_TYPE_WEP, target, new[] { weapon, null, item });
		Assert.Equal("weapon/weaponLevelUp {\"materialId\":[\"6060\",\"40001\"],\"materialType\":[\"0\",\"1\"],\"materialCount\":[\"1\",\"3\"],\"baseWeaponId\":\"6060\"}",
			Sent(up).ToString());
		Assert.Equal(new[] { 12, 340, 800, 4, 2 }, new[] { up.RecvData.m_WeaponLevel, up.RecvData.m_WeaponExp, up.RecvData.m_Funds,
			up.RecvData.m_SkillDataList[0].m_Id, up.RecvData.m_SkillDataList[0].m_Level });

		Answer("Weapon/weaponSkillLevelUp", "{" + SKILLS.Replace("'skillLevel1':'2'", "'skillLevel1':'3'") + "}");
		up.SlotPos = VillageEnhanceNetLevelUp.NET_SLOT_ORG;
		up.Request(VillageEnhanceNetLevelUp.NET_TYPE_SKILL, target, new[] { weapon, item });
		Responder.Request skill = Sent(up);
		Assert.True(up.ChkSuccess());
		Assert.EndsWith("//Weapon/weaponSkillLevelUp", skill.Line);	// HttpAdrData.WEAPON_SKILL_LEVELUP
		Assert.Equal("{\"materialId\":[\"40001\",\"40001\",\"40001\"],\"baseWeaponId\":\"6060\",\"pos\":\"1\"}", skill.Param);
		Assert.Equal(new[] { 12, 340, -1, 3 }, new[] { up.RecvData.m_WeaponLevel, up.RecvData.m_WeaponExp, up.RecvData.m_Funds, up.RecvData.m_SkillDataList[0].m_Level });

		Answer("weapon/saleWeapon", "{'funds':'1500','blackDragonScale':'6','rewardList':[{'rewardKind':'0','rewardValue':'40001','rewardCount':'2'}]}");
		VillageEnhanceNetSold sold = new VillageEnhanceNetSold();
		sold.Request(new[] { weapon, item });	// the sale list as the screen hands it
		Assert.Equal("weapon/saleWeapon {\"weaponId\":[\"6060\"]}", Sent(sold).ToString());
		Assert.Equal(new[] { 1500, 6 }, new[] { ComUser.MoneyRest, ComUser.BlackStoneRest });
		Assert.Equal(2, sold.RecvData.m_RewardList[0].m_Count);

	}

	// The select window's rows: each list (ComDisp2DSelUnitWindow's Init*ListMenu) sets its rows anew from the
	// sort and then its own conditions; a row set anew keeps none of the list before (the sale's lock of the corps'
	// weapons), so the skill add's target list after a sale takes every weapon.
	[Fact]
	public void Enhance_ARowSetAnewKeepsNoConditionOfTheListBefore()
	{
		ComSortUnitData row = new ComSortUnitData(), weapon = new ComSortUnitData();
		weapon.InitMasterWeaponId(60, 1);
		row.SetData(weapon);
		row.m_FilterOrg = row.m_FilterTravel = row.m_FilterLock = true;	// as the sale's list sets them
		row.m_FilterData = weapon;
		row.SetData(weapon);
		Assert.False(row.m_FilterOrg || row.m_FilterTravel || row.m_FilterLock);
		Assert.Null(row.m_FilterData);
		Assert.Equal(ComSortData.eDataType.WEAPON, row.DataType);	// the row is the weapon set
	}

	// The level-up's material list: an experience item whose EXP value is below the level-limit border (1000) serves
	// every level, as ComItemInfo names it, so its row takes a pick; one usable to level 10 is locked for a weapon at 12.
	[Fact]
	public void Enhance_AnExperienceItemForEveryLevelIsNotLockedInTheMaterialList()
	{
		OwnerWeapon owned = ComUser.GetOwnerWeapon(0);
		owned.WeaponId = 6060;
		owned.WeaponNo = 60;
		owned.Level = 12;
		owned.LevelLimit = 30;
		ComSortUnitData target = new ComSortUnitData(), item = new ComSortUnitData();
		target.InitOwnerWeaponId(6060);
		target.m_WepNextLv = 12;
		ParamItem exp = ParamCommon.GetItem2(ParamCommon.ItemNum++);
		exp.SetParam(ParamItem.ITEM_ID, 40003);
		exp.SetParam(ParamItem.KIND, (int)ParamItem.eKind.MATERIAL_WP);
		// The row's layouts, as the select window's data reference loads them.
		string[] layouts = { "sel_list_sub_wep_up_1_layout", "sel_list_slot_unit_layout", "sel_list_slot_item_layout" };
		foreach (string name in layouts) {
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml(((TextAsset)Resources.Load("Layout/layout/sel_list/" + name)).text);
			DataReferenceResource.AddViewTemplateItem(name, new ViewTemplateItem(doc));
		}
		ComDisp2DSelUnitPanel panel = new ComDisp2DSelUnitPanel();
		panel.InitStart("unit_panel", 0, Render2DManager.eLayer.BOTTOM, true, new Layout2TouchManager(), info => { });
		try {
			Func<int, bool> locked = value =>
			{
				exp.SetParam(ParamItem.EFF_PARAM1, value);
				item.InitMasterItemNo(40003);
				item.UpdateInfo();
				item.m_FilterData = target;
				panel.SetData(item, true, true, ComDisp2DSelUnitPanel.INFO_MODE_BASE);
				return item.SelectNowLockFg;
			};
			Assert.Equal(new[] { false, false, true }, new[] { locked(0), locked(500), locked(1010) });
		} finally {
			panel.SetFinish();
			Array.ForEach(layouts, name => DataReferenceResource.RemoveViewTemplateItem(name));
			ParamCommon.ItemNum--;
		}
	}

	// The sale's select window, its layouts loaded as the enhance screen loads them: the slots handed back (an empty one,
	// as a slot whose weapon the list no longer takes, before a chosen weapon) fill the window's selection from its first.
	[Fact]
	public void Enhance_TheSalesSlotsFillTheSelectWindowFromTheFirst()
	{
		GameStart.Load(ComLoad.ContMessageDataLoad, ComLoad.ContWeaponParamLoad, ComLoad.ContWeaponNameLoad, ComLoad.ContRankUpParamLoad, ComLoad.ContLoadWeaponSaleParam);
		ComReferenceItemUnitLayout2 refs = new ComReferenceItemUnitLayout2("tests");
		ComDisp2DSelUnitWindow.SetDataReferenceItem(refs);
		refs.AddRefItem();
		DataReferenceCounter.StartReference(refs.DataReferenceItem);
		refs.DataReferenceItem.LoadAssetBundle_Start();
		Assert.True(GameStart.RunUntil(() => refs.DataReferenceItem.LoadAssetBundle_Update()));
		OwnerWeapon sword = ComUser.GetOwnerWeapon(0);
		sword.WeaponId = 11;
		sword.WeaponNo = 1;
		ComUser.AddWeaponNum();
		ComDisp2DSelUnitWindow window = new ComDisp2DSelUnitWindow(new Layout2TouchManager(), Render2DManager.eLayer.BOTTOM);
		window.InitStart();
		try {
			window.InitWeaponSoldListMenu(ComOption.eWeaponSortType.ENH_SOLD, ComSortWindow.eSortType.WEP_RARE_UP,
				ComSortWindow.GetKindFillterType(true, true, true, true, true, true, false));
			window.SetUnitNum(0, 10);
			ComSortUnitData[] slots = { new ComSortUnitData(), new ComSortUnitData() };
			slots[1].InitOwnerWeaponId(11);
			window.SetSelectDataList(slots, true);
			Assert.Equal(new long[] { 11, 1 }, new long[] { window.SelectDataList[0].DataId, window.SelectDataNum });
		} finally {
			window.SetFinish();
			DataReferenceCounter.EndReference(refs.DataReferenceItem);
		}
	}

	// The evolution: a weapon whose master names no evolution (0) and no materials has none (locked in the base
	// list); one that names its evolution and a material shows them.
	[Fact]
	public void Enhance_EvolutionAndItsMaterialsAsTheMasterNames()
	{
		ParamCommon.GetWeapon(2041).SetParam(ParamWeapon.WEAPON_ID, 2041);
		ParamWeapon evolving = ParamCommon.GetWeapon(2042);
		evolving.SetParam(ParamWeapon.WEAPON_ID, 2042);
		evolving.SetParam(ParamWeapon.ENH1_WEAPON_NO, 2041);
		evolving.SetParam(ParamWeapon.ENH1_ITEM1_NO, 40001);
		OwnerWeapon plain = ComUser.GetOwnerWeapon(0), evo = ComUser.GetOwnerWeapon(1);
		plain.WeaponId = 7041;
		plain.WeaponNo = 2041;
		evo.WeaponId = 7042;
		evo.WeaponNo = 2042;
		ComItemInfo none = new ComItemInfo(eItemKind.WEAPON, 7041), info = new ComItemInfo(eItemKind.WEAPON, 7042);
		Assert.Equal(new[] { -1, -1, -1 }, new[] { none.GetEvoWeaponNo(), none.GetEvoItemId(0), none.GetEvoItemId(1) });
		Assert.Equal(new[] { 2041, 40001, -1 }, new[] { info.GetEvoWeaponNo(), info.GetEvoItemId(0), info.GetEvoItemId(1) });
		ComSortUnitData target = new ComSortUnitData();
		target.InitOwnerWeaponId(7041);
		Assert.Equal(0, target.GetEvoState());
	}

	// The inventory list's info on a weapon that a soldier carries: the unit status window (ComDisp2DStatUnit, as the
	// list opens it) names the soldier's class by the kind of the weapon carried (a sword: common message 22) and the
	// soldier's skill by its master row; a weapon shown by its master number, not owned, has no level.
	[Fact]
	public void UnitStatus_SoldiersClassIsTheCarriedWeaponsKindAndItsSkillTheMasters()
	{
		GameStart.Load(ComLoad.ContMessageDataLoad, ComLoad.ContWeaponParamLoad, ComLoad.ContWeaponNameLoad, ComLoad.ContCharaParamLoad,
			ComLoad.ContCharaNameLoad, ComLoad.ContSkillParamLoad, ComLoad.ContSkillNameLoad, ComLoad.ContSpiritParamLoad,
			ComLoad.ContRankUpParamLoad, ComLoad.ContLoadWeaponSaleParam, ComLoad.ContCharaLevelUpParamLoad);
		OwnerWeapon sword = ComUser.GetOwnerWeapon(0);	// the Bronze Sword (kind 1), carried by Aldo
		sword.WeaponId = 11;
		sword.WeaponNo = 1;
		sword.EquipCharaId = 21;
		OwnerChara aldo = ComUser.GetOwnerChara(0);
		aldo.CharaId = 21;
		aldo.CharaNo = 1;
		aldo.EquipWeaponId = 11;
		const System.Reflection.BindingFlags FIELD = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		object unit = typeof(ComDisp2DWindowAll).GetField("m_StatUnit", FIELD).GetValue(ComDisp2DMain.Window);
		nsComDisp2DScreen.Disp2DScreen2 view = (nsComDisp2DScreen.Disp2DScreen2)typeof(ComDisp2DStatUnit).GetField("m_InfoView", FIELD).GetValue(unit);
		Func<string, string> text = id => ((TextView2)view.GetUnit("-1", false).GetViewBase(new[] { "info_unit_sol", id })).TextData;
		try {
			ComDisp2DMain.Window.SetUnitStatusReq(Render2DManager.eLayer.CENTER, 11, true);
			Assert.True(GameStart.RunUntil(() => ((ComDisp2DStatUnit)unit).DispFg && text("tx_info_unit_sol_name") == "Aldo"));
			Assert.Equal(new[] { "Sword soldier", "Might" }, new[] { text("tx_info_unit_sol_kind"), text("tx_info_unit_sol_chara") });

			// A weapon not owned, by its master number: no level and no limit.
			ComDisp2DMain.Window.SetUnitStatusFinish();
			Assert.True(GameStart.RunUntil(() => !((ComDisp2DStatUnit)unit).DispFg));
			ComDisp2DMain.Window.SetUnitStatusReq(Render2DManager.eLayer.CENTER, -1, false, 1);
			Func<string> level = () => ((TextView2)view.GetUnit("-1", false).GetViewBase(new[] { "info_unit_wp", "tx_info_unit_wp_lv" })).TextData;
			Assert.True(GameStart.RunUntil(() => ((ComDisp2DStatUnit)unit).DispFg && level() == "0/0", 3));
		} finally {
			ComDisp2DMain.Window.SetUnitStatusFinish();
			ComUser.SetOwnerCharaClear();
		}
	}

	// The unit status window's model button on a weapon that no soldier carries, the owned Bronze Sword and then one not
	// owned, by its master number: the weapon's model alone; its back returns to the window and gives the equip camera
	// the mask it had (the equip screen's, layers 16 and 17).
	[Fact]
	public void UnitStatus_ModelOfAWeaponNoSoldierCarriesAndItsBackKeepsTheEquipCamerasMask()
	{
		GameStart.Load(ComLoad.ContMessageDataLoad, ComLoad.ContWeaponParamLoad, ComLoad.ContWeaponNameLoad, ComLoad.ContCharaParamLoad,
			ComLoad.ContCharaNameLoad, ComLoad.ContSkillParamLoad, ComLoad.ContSkillNameLoad, ComLoad.ContSpiritParamLoad,
			ComLoad.ContRankUpParamLoad, ComLoad.ContLoadWeaponSaleParam, ComLoad.ContCharaLevelUpParamLoad);
		if (!GameObject.Find("Main Camera")) GameStart.SceneObject("Village/Main Camera");
		GameObject equip = GameStart.SceneObject("Village/EquipCharaCamera");
		equip.GetComponent<Camera>().cullingMask = 196608;
		OwnerWeapon sword = ComUser.GetOwnerWeapon(0);
		sword.WeaponId = 11;
		sword.WeaponNo = 1;
		sword.EquipCharaId = -1;
		const System.Reflection.BindingFlags FIELD = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
		ComDisp2DStatUnit unit = (ComDisp2DStatUnit)typeof(ComDisp2DWindowAll).GetField("m_StatUnit", FIELD).GetValue(ComDisp2DMain.Window);
		VillageDispWeaponModel model = (VillageDispWeaponModel)typeof(ComDisp2DStatUnit).GetField("m_WeaponModel", FIELD).GetValue(unit);
		try {
			foreach (long id in new long[] { 11, -1 }) {
				ComDisp2DMain.Window.SetUnitStatusReq(Render2DManager.eLayer.CENTER, id, id >= 0, 1);
				Assert.True(GameStart.RunUntil(() => unit.DispFg));
				Application.RunFrames(30);
				GameStart.Tap(220, 190);
				Assert.True(GameStart.RunUntil(() => model.MainStep == VillageDispWeaponModel.eMainStep.WAIT));
				Assert.Equal(0, equip.GetComponent<Camera>().cullingMask);
				GameStart.Tap(40, 40);
				Assert.True(GameStart.RunUntil(() => model.ChkDispFinish() && Fader.ChkFadeIn()));
				Assert.Equal(196608, equip.GetComponent<Camera>().cullingMask);
				ComDisp2DMain.Window.SetUnitStatusFinish();
				Assert.True(GameStart.RunUntil(() => !unit.DispFg));
			}
		} finally {
			ComDisp2DMain.Window.SetUnitStatusFinish();
			UnityEngine.Object.Destroy(equip);
		}
	}

	// The friend list as the village runs it: on the tab of requests sent, the row's cancel takes the request to
	// that player back (status 2), and the tab comes again.
	[Fact]
	public void FriendList_SentTabsCancelTakesTheRequestBackAndReloadsTheTab()
	{
		VillageMain main = Village(false);
		main.VilScene = VillageMain.eVilScene.FRIEND_LIST;
		VillageInfoFriendMain friends = new VillageInfoFriendMain(main);
		GameStart.Load(ComLoad.ContWeaponParamLoad);	// the row's weapon
		Answer("Friend/getFriendList", "{'friendList':[]}");
		Answer("Friend/getSendFriendRequestList", "{'requestList':[{'userId':'88','userName':'Cid','friendCount':'0','friendMax':'30','playerLevel':'1'," +
			"'mWeaponId':'1','weaponLevel':'1','mCharacterId':'1','unionId':'0','unionName':'','lastAccessDate':'2014-07-01 12:00:00'}]}");
		Answer("Friend/friendRequest", "{}");
		// A tap at x y (none at x -1), then the frames as VillageMain runs the screen until it has sent n requests and had
		// their replies, and 30 more; the requests.
		Func<float, float, int, string[]> tap = (x, y, n) =>
		{
			int sent = m_Server.Requests.Length, f = 0, frames = 0;
			Input.SetMouse(new Vector3(x, SystemManager.ScreenSize.y - y, 0f), x >= 0);
			Assert.True(GameStart.RunUntil(() =>
			{
				if (f++ == 1) Input.SetMouse(Input.mousePosition, false);
				main.TouchMgr.TouchCheckListClear();
				friends.ContMain();
				main.TouchMgr.Update();
				return (m_Server.Requests.Length < sent + n || URLRequestManager.IsBusy ? frames = 0 : ++frames) > 30;
			}));
			return Actions().Skip(sent).ToArray();
		};
		Assert.Equal(new[] { "Friend/getFriendList " }, tap(-1, 0, 1));
		Assert.Equal(new[] { "Friend/getSendFriendRequestList " }, tap(495, 80, 1));
		Assert.Equal(new[] { "Friend/friendRequest {\"requestUserId\":\"88\",\"status\":\"2\"}", "Friend/getSendFriendRequestList " }, tap(770, 238, 2));
	}
}
