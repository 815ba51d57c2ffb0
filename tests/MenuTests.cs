using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The village's menus. The screens of all but the hub need layouts and texture
// packs that are not shipped, so those tests send the requests the screens make, with the arguments the screens pass,
// from the same calls: the NetBase classes the screen creates, or the ComDisp2DDefaultCallBack request the screen hands
// its step to (run once a frame), through URLRequestManager and WWW to a responder (Support/Replies.cs); they read what
// the screen shows from the request's lists and ComUser/ComOption/ComBattle. The hub ships: its test taps it
// in the village itself.
public class MenuTests : ScreenTest
{
	readonly int[] m_RareUp = { ParamCommon.WeaponRareParamUpTbl[0, 0, 9], ParamCommon.WeaponRareParamUpTbl[0, 0, 11] };

	// The weapon masters: the data the build ships.
	public MenuTests() : base("1", System.IO.Path.Combine(GameStart.Bin, "../../../../GameData"))
	{
	}

	// What the tests leave goes back: the player, and (to none) the units, items, teams and expeditions the replies gave.
	public override void Dispose()
	{
		base.Dispose();
		ComUser.SetOwnerWeaponClear();
		ComUser.SetOwnerCharaClear();
		ComUser.SetOwnerItemClear();
		for (int i = 0; i < 5; i++) ComUser.GetOrgData(i).ClearAll();
		ComUser.GetExpeditionData().ClearList();
		ParamCommon.WeaponRareParamUpTbl[0, 0, 9] = m_RareUp[0];
		ParamCommon.WeaponRareParamUpTbl[0, 0, 11] = m_RareUp[1];
	}

	//------------------------------------------------------------------
	// The solo quest menu asks for a tab's chapters, the tab marks, a chapter's quests (with the chapter's type and
	// id from the first reply), marks a quest read, loads its detail (which the battle takes its drops from), the helpers,
	// and clears a quest without a battle; a first-clear reward shows once.
	[Fact]
	public void SoloQuest_ChaptersQuestsDetailAndNoBattleClearAsTheMenuAsks()
	{
		VillageSoloQuestNetGetGroupList groups = new VillageSoloQuestNetGetGroupList();
		Assert.Equal("SoloChallenge/getSoloQuestList {\"questTabId\":\"2\"}", Net("SoloChallenge/getSoloQuestList", OK + ",'questList':[" +
			"{'questId':'51','questNo':'3','questType':'4','questName':'Harvest','questEndTime':'2014-07-31 23:59:59','chapterImageId':'8'," +
			"'questStatusNew':'1','subQuestCount':'2','subQuestCountMax':'5','unionFindQuestFlag':'1','unionStatus':'0'," +
			"'needWeaponLevelType':'1','needWeaponLevel':'20','needPlayerLevel':'10'}]", groups, VillageSoloMain.eGroupType.EVENT));
		Assert.Equal(0, groups.GetGroupNoToListNo(3));
		Assert.Equal(-1, groups.GetGroupNoToListNo(4));
		VillageSoloGroupInfo chapter = groups.list[0];
		Assert.True(chapter.m_NewMarkFg);
		Assert.True(chapter.IsUnionQuestDisenable);
		Assert.Equal(VillageSoloMain.eLimitWepLvType.AND_OVER_ONE, chapter.m_LimitWepLvType);

		VillageSoloQuestNetGetNewQuestCheckList tabs = new VillageSoloQuestNetGetNewQuestCheckList();
		Assert.Equal("SoloChallenge/updateSoloQuestList ", Net("SoloChallenge/updateSoloQuestList", OK + ",'questTabList':[" +
			"{'questTabId':'1','questStatusNew':'0','questUnlock':'0'},{'questTabId':'2','questStatusNew':'1','questUnlock':'1'}]",
			tabs, VillageSoloMain.eGroupType.EVENT, -1L));
		Assert.Equal(new[] { false, true }, tabs.QuestStateNewList);
		Assert.True(tabs.IsEventUnlock);
		Assert.False(tabs.IsStoryUnlock);

		VillageSoloQuestNetGetQuestList quests = new VillageSoloQuestNetGetQuestList();
		Assert.Equal("SoloChallenge/getSoloQuestSubList {\"questType\":\"4\",\"questId\":\"51\"}", Net("SoloChallenge/getSoloQuestSubList", OK + ",'questList':[" +
			Quest(71, 1, 2, 0, "-1", "") + "," + Quest(72, 2, 0, 1, "12", ",'continueCount':'3','firstRewardKind':'6','firstRewardValue':'0','firstRewardCount':'500'") + "]",
			quests, chapter.m_QuestType, chapter.m_QuestId));
		Assert.True(quests.IsQuestClear(1));
		Assert.False(quests.IsQuestClear(2));
		Assert.True(quests.IsNewQuest);
		VillageSoloQuestInfo first = quests.list[0], second = quests.list[1];
		Assert.Equal(new object[] { "", true, 99 }, new object[] { first.m_RecommendLevel, first.m_BattleFg, first.m_ContinueCount });
		Assert.Equal(new object[] { "12", false, 3, 500 }, new object[] { second.m_RecommendLevel, second.m_BattleFg, second.m_ContinueCount, second.m_FirstRewardData.Count });
		Assert.False(first.m_FirstRewardData.IsRewardEnable());

		VillageSoloQuestNetSetReadState read = new VillageSoloQuestNetSetReadState();
		Assert.Equal("SoloChallenge/setSoloQuestReadStatus {\"questId\":\"72\"}", Net("SoloChallenge/setSoloQuestReadStatus", OK + ",'questStatusNew':'0'", read, 72L));
		Assert.False(read.TabNewFg);

		VillageQuestNetGetQuestData detail = new VillageQuestNetGetQuestData();
		Assert.Equal("SoloChallenge/getSoloQuestData {\"questId\":\"71\"}", Net("SoloChallenge/getSoloQuestData", OK + ",'questId':'71','questNo':'1','questType':'4'," +
			"'questName':'Harvest 1','questDesc':'Bring<br>wheat','difficulty':'2','rewardKind1':'0','rewardValue1':'901','dropFlg1':'1','rewardKind2':'6'," +
			"'rewardValue2':'0','dropFlg2':'0','rewardKind3':'-1','rewardValue3':'-1','dropFlg3':'0','clearRewardKind':'6','clearRewardValue':'0'," +
			"'clearRewardCount':'100','completeRewardKind':'3','completeRewardValue':'0','completeRewardCount':'5','bgmId':'4','readStatus':'1','questStatus':'2'," +
			"'bombDoraList':[{'mItemId':'31','skillId':'8','skillCount':'2','iconId':'5'}],'needWeaponLevelType':'0','needWeaponLevel':'0','needPlayerLevel':'0'," +
			"'needStartType':'1','needItemId':'902','needCount':'2','recommendLevel':'-1','bombDoraFlg':'0'", detail, 71L));
		Assert.Equal("Bring\nwheat", detail.Detail.m_QuestDesc);
		Assert.Equal(new[] { 8 }, detail.BomdoraIdList);
		Assert.False(detail.BomdoraEnable);
		Assert.Equal(99, detail.Detail.m_ContinueCount);
		Assert.True(ComBattle.SoloClearFg);
		Assert.Equal(new[] { 0, 901, 1, 6, 0, 0, -1, -1, 0 }, ComBattle.CompDropItemNo.Cast<int>().Take(9).ToArray());
		Assert.Equal(new[] { 3, 0 }, ComBattle.CompRewardItemNo);

		VillageQuestNetGetReserveList helpers = new VillageQuestNetGetReserveList();
		Assert.Equal("user/getReserveUnitList ", Net("user/getReserveUnitList", OK + ",'reserveUnitList':[{'userId':'3001','unitType':'1','playerName':'Ann'," +
			"'playerLevel':'30','wrathLevel':'2','mWeaponId':'1','weaponLevel':'10','weaponLevelMax':'50','weaponExpPoint':'','mCharaId':'','charaLevel':''," +
			"'charaExpPoint':'','pSkill1Id':'','pSkill1Level':'','pSkill2Id':'','pSkill2Level':'','pSkill3Id':'','pSkill3Level':'','rewardKind':'6','rewardValue':'0'," +
			"'rewardCount':'50','lastAccessDate':'2014-07-01 00:00:00'}]", helpers));
		Assert.Equal(1, helpers.ListNum);
		ComSortUnitData helper = helpers.List[0];
		Assert.Equal(new object[] { 3001L, "Ann", 30, 1, 0, -1, 50 },
			new object[] { helper.m_PersonUserId, helper.m_PersonUserName, helper.m_PersonUserLevell, helper.m_PersonWeaponNo, helper.m_PersonWeaponExp, helper.m_PersonCharaNo, helper.m_PersonRewardCount });

		VillageSoloQuestNetNoBattleClear clear = new VillageSoloQuestNetNoBattleClear();
		Assert.Equal("SoloChallenge/clearNoBattleQuest {\"questId\":\"72\"}", Net("SoloChallenge/clearNoBattleQuest",
			OK + ",'firstRewardKind':'6','firstRewardValue':'0','firstRewardCount':'500'", clear, 72L));
		Assert.Equal(new[] { 6, 0, 500 }, new[] { clear.m_FirstRewardKind, clear.m_FirstRewardValue, clear.m_FirstRewardCount });
		Net("SoloChallenge/clearNoBattleQuest", OK, clear, 72L);
		Assert.Equal(-1, clear.m_FirstRewardKind);
	}

	static string Quest(int id, int no, int status, int battle, string recommend, string more)
	{
		return "{'questId':'" + id + "','questNo':'" + no + "','questType':'4','questName':'q" + no + "','difficulty':'1','rewardKind1':'0','rewardValue1':'901'," +
			"'dropFlg1':'0','rewardKind2':'-1','rewardValue2':'-1','dropFlg2':'0','rewardKind3':'-1','rewardValue3':'-1','dropFlg3':'0','clearRewardKind':'6'," +
			"'clearRewardValue':'0','clearRewardCount':'100','completeRewardKind':'-1','completeRewardValue':'-1','completeRewardCount':'0','readStatus':'" +
			(status == 0 ? 0 : 1) + "','questStatus':'" + status + "','battleFlg':'" + battle + "','recommendLevel':'" + recommend + "','needWeaponLevelType':'0'," +
			"'needWeaponLevel':'0','needPlayerLevel':'0','needStartType':'0','needItemId':'-1','needCount':'10'" + more + "}";
	}

	//------------------------------------------------------------------
	// The corps menu loads the events (a union event still running while the server clock is before its end), the
	// corps found (any found corps lights the hub's corps mark, a lit one its rare mark), a corps's battle history, the
	// rewards and takes one; the ranking screen asks for the near ranks, the top ten and the reward tiers of the event.
	[Fact]
	public void CorpsMissions_EventsCorpsHistoryRewardsAndRankingAsTheMenuAsks()
	{
		ComUser.FindCorpsActivateFg = false;
		ComUser.FindRareCorpsActivateFg = false;
		VillageBtlRuinNetGetEventList events = new VillageBtlRuinNetGetEventList();
		Assert.Equal("findRaid/getFindEventList ", Net("findRaid/getFindEventList", OK + ",'st':'2014-07-10 12:00:00','eventList':[" +
			"{'eventKind':'0','eventId':'11','eventName':'Friends','startDt':'2014-07-01 00:00:00','endDt':'2014-07-05 00:00:00'}," +
			"{'eventKind':'1','eventId':'12','eventName':'Unions','startDt':'2014-07-09 00:00:00','endDt':'2014-07-20 00:00:00','combo':'3'," +
			"'comboEndDt':'2014-07-10 12:30:00','unionNeedCount':'5','unionSubdueCount':'2'}]", events));
		Assert.Equal(2, events.EventListNum);
		Assert.False(events.EventList[0].IsEventPeriod());
		Assert.True(events.IsPeriodUnionEvent());
		Assert.Same(events.EventList[1], events.GetPeriodUnionEventData());
		Assert.True(events.EventList[1].IsComboTime());

		VillageBtlRuinNetGetQuestList corps = new VillageBtlRuinNetGetQuestList();
		Assert.Equal("findRaid/getFindQuestList ", Net("findRaid/getFindQuestList", OK + ",'questList':[]", corps));
		Assert.False(ComUser.FindCorpsActivateFg);
		Net("findRaid/getFindQuestList", OK + ",'questList':[" + Corps(0) + "," + Corps(2) + "]", corps);
		Assert.Equal(2, corps.QuestListNum);
		Assert.True(ComUser.FindCorpsActivateFg);
		Assert.True(ComUser.FindRareCorpsActivateFg);
		CorpsQuestData found = corps.QuestList[1];
		Assert.Equal(new object[] { 9002L, 1, 40000, "Bo" }, new object[] { found.m_FindRaidDtlId, found.m_EventKind, found.m_RaidTotalHp, found.m_FindUserName });

		VillageBtlRuinNetGetQuestHistory history = new VillageBtlRuinNetGetQuestHistory();
		Assert.Equal("findRaid/getFindQuestHstList {\"eventKind\":\"1\",\"findRaidId\":\"802\",\"findUserId\":\"77\"}", Net("findRaid/getFindQuestHstList",
			OK + ",'questHstList':[{'userId':'77','userName':'Bo','sallyCount':'2','damage':'1200','damageDt':'2014-07-10 11:58:00'}]",
			history, found.m_EventKind, found.m_FindRaidId, found.m_FindUserId));
		Assert.Equal(1, history.HistoryListNum);
		Assert.Equal(new object[] { "Bo", 1200, "14-07-10 11:58" }, new object[] { history.HistoryList[0].m_UserName, history.HistoryList[0].m_Damage, history.HistoryList[0].m_DamageDate });

		VillageBtlRuinNetSetReward take = new VillageBtlRuinNetSetReward();
		Assert.Equal("findRaid/rcvFindReward {\"eventKind\":\"1\",\"findRaidDtlId\":\"9002\",\"rcvRewardKind\":\"2\",\"rcvPosKind\":\"3\"}",
			Net("findRaid/rcvFindReward", OK, take, 1, 9002L, 2, 3));
		Assert.Equal("findRaid/endRcvFindReward {\"eventKind\":\"1\",\"findRaidDtlId\":\"9002\"}", Net("findRaid/endRcvFindReward", OK, new VillageBtlRuinNetEndReward(), 1, 9002L));

		VillageCorpsNetGetRanking near = new VillageCorpsNetGetRanking(VillageCorpsNetGetRanking.eReqGetRank.NEAR);
		Assert.Equal("findRaid/getFindRankList {\"eventId\":\"12\"}", Net("findRaid/getFindRankList", OK + ",'rankData':{'totalPoint':'350','unionId':'40','unionName':'Red'}," +
			"'arrivalTotalPoint':'900','rankList':[{'rank':'4','totalPoint':'400','unionId':'41','unionName':'Sun'},{'rank':'5','totalPoint':'350','unionId':'40','unionName':'Red'}]",
			near, events.EventList[1].m_EventId));
		Assert.Equal(new object[] { 40L, "Red", 350, 900, 5, -1 }, new object[] { near.UnionId, near.UnionName, near.UnionTotalPoint, near.TotalPoint, near.GetRankNo(40), near.GetRankNo(42) });
		VillageCorpsNetGetRanking top = new VillageCorpsNetGetRanking(VillageCorpsNetGetRanking.eReqGetRank.TOP10);
		Assert.Equal("findRaid/getFindRankTop10List {\"eventId\":\"12\"}", Net("findRaid/getFindRankTop10List",
			OK + ",'rankData':{'totalPoint':'1','unionId':'1','unionName':'x'},'rankList':[{'rank':'1','totalPoint':'9000','unionId':'50','unionName':'Top'}]", top, 12));
		Assert.Equal(1, top.GetRankNo(50));
		Assert.Equal(0, top.UnionTotalPoint);
		VillageCorpsNetGetRankRewardList tiers = new VillageCorpsNetGetRankRewardList();
		Assert.Equal("findRaid/getFindRankRewardList {\"eventId\":\"12\"}", Net("findRaid/getFindRankRewardList", OK + ",'rankRewardList':[" +
			"{'fromRank':'1','toRank':'3','rewardList':[{'rewardKind':'6','rewardValue':'0','rewardCount':'10000'}]},{'fromRank':'4','toRank':'10'}]", tiers, 12));
		Assert.Equal(2, tiers.RankRewardListNum);
		Assert.Equal(new[] { 4, 10 }, new[] { tiers.RankRewardList[1].m_FromRankNo, tiers.RankRewardList[1].m_ToRankNo });
		Assert.Equal(10000, tiers.RankRewardList[0].m_RewardList[0].Count);
		Assert.Null(tiers.RankRewardList[1].m_RewardList);
	}

	static string Corps(int illumination)
	{
		int n = illumination == 0 ? 1 : 2;
		return "{'findRaidId':'80" + n + "','findRaidDtlId':'900" + n + "','eventKind':'1','eventId':'12','questId':'3','questNo':'1','questName':'Wyrm'," +
			"'questContent':'','questImageId':'1','bgmId':'2','bossImageId':'3','illumination':'" + illumination + "','difficulty':'2','sallyPoint':'1'," +
			"'sallyCount':'0','raidTotalHp':'40000','totalDamage':'1200','findUserId':'77','findUserName':'Bo','subduePoint':'10','findDt':'2014-07-10 10:00:00'}";
	}

	//------------------------------------------------------------------
	// The player's units as the village's lists give them (ComNetGetWeaponList, then ComNetGetCharaList, which equips each
	// character with the weapon naming it): weapon master 7001 (attack 250 at every level); weapons 601 (on character
	// 501) and 602 (on 502); character 503 has none.
	const int WEAPON = 7001;

	static void WeaponMaster()
	{
		ParamWeapon w = ParamCommon.GetWeapon(2040);
		w.SetParam(ParamWeapon.WEAPON_ID, WEAPON);
		w.SetParam(ParamWeapon.ATK_LOW, 250);
		w.SetParam(ParamWeapon.ATK_HIGH, 250);
		ParamCommon.WeaponRareParamUpTbl[0, 0, 9] = 100;
		ParamCommon.WeaponRareParamUpTbl[0, 0, 11] = 100;
	}

	static string Weapon(long id, long chara, int level, int favorite)
	{
		return "{'rank':'0','id':'" + id + "','mId':'" + WEAPON + "','uCharaId':'" + chara + "','level':'" + level + "','exp':'" + level * 10 +
			"','levelMax':'50','favorite':'" + favorite + "','skillId1':'21','skillLevel1':'2','skillId2':'-1','skillLevel2':'0','skillId3':'-1','skillLevel3':'0'}";
	}

	static string Chara(long id, int level)
	{
		return "{'id':'" + id + "','mId':'3','characterLevel':'" + level + "','expPoint':'0'}";
	}

	const string WEAPONS = ",'weaponList':[";
	static readonly string UNITS = WEAPONS + Weapon(601, 501, 10, 1) + "," + Weapon(602, 502, 1, 0) + "]";
	static readonly string CHARAS = ",'characterList':[" + Chara(501, 5) + "," + Chara(502, 1) + "," + Chara(503, 1) + "]";

	static void Owned()
	{
		WeaponMaster();
		NetBase weapons = new ComNetGetWeaponList(), charas = new ComNetGetCharaList();
		weapons.DidSuccess(Responder.Reply(Reply(OK + UNITS)), false);
		charas.DidSuccess(Responder.Reply(Reply(OK + CHARAS)), false);
		Assert.True(weapons.IsSuccess() && charas.IsSuccess());
		for (int i = 0; i < 5; i++) ComUser.GetOrgData(i).ClearAll();
		ComUser.GetExpeditionData().ClearList();
	}

	static string Conquest(long id, string more)
	{
		return "{'conquestId':'" + id + "','conquestName':'c" + id + "','conquestDesc':'','requiredTime':'90','difficultyLevel':'2','imageId':'4'" + more + "}";
	}

	//------------------------------------------------------------------
	// The expedition list comes sorted by id with its recommendations (the kinds the server no longer uses dropped)
	// and the running limit; the team the player picks is kept in the save data (ComOption's expedition data) and comes
	// back at the next start; the check sends only the members with a weapon and shows the odds (at most 100%); the
	// departure, the running list (its members then can't go again), the results and the cancel name the quest. Save data
	// that no longer reads is dropped; a departure the server refuses says so in a window.
	[Fact]
	public void Expedition_ListTeamCheckDepartureResultsAndCancel()
	{
		Owned();
		ExpeditionTool.ExpeditionWorkData work = new ExpeditionTool.ExpeditionWorkData();
		CallBackResultData result = new CallBackResultData();
		Assert.Equal("Conquest/getConquestList ", Net("Conquest/getConquestList", OK + ",'maxUnderListCount':'2','conquestList':[" +
			Conquest(3, ",'recommendList':[{'type':'1','value':'4'},{'type':'1','value':'2'},{'type':'2','value':'7'},{'type':'9','value':'1'}]," +
			"'rewardList':[{'rewardKind':'6','rewardValue':'0','rewardCount':'300'}]") + "," + Conquest(2, "") + "]",
			() => m_CallBack.Req_ExpeditionNet_GetQuestList(result, work)));
		Assert.True(result.issuccess);
		Assert.Equal(new[] { 2L, 3L }, work.m_QuestList.Select(q => q.conquestid).ToArray());
		Assert.Equal(2, ComUser.GetExpeditionData().m_MaxExecuteCount);
		ExpeditionTool.QuestListItem quest = work.m_QuestList[1];
		Assert.Equal(new[] { "1:2", "2:7" }, quest.recommend.recommend_list.Select(r => r.recommendtype + ":" + r.value).ToArray());
		Assert.Equal(300L, quest.reward_list[0].Get_Count());

		ExpeditionTool.OrganizeParamList team = new ExpeditionTool.OrganizeParamList();
		team.SetCharaSaveId(501, 0);
		team.SetCharaSaveId(503, 1);
		quest.organize_paramlist = team;
		ComOption.SetExpeditionData("{}");
		work.OrganizeParamSet_LocalSave(team);
		ComOption.ContLoad();
		ExpeditionTool.ExpeditionWorkData next = new ExpeditionTool.ExpeditionWorkData();
		next.OrganizeParamSet_LocalLoad();
		Assert.Equal(new[] { 501L, 503L, -1L }, Enumerable.Range(0, 3).Select(i => next.m_OrganizeParamList_LastSave.GetParamWAC(i).m_CharaSaveId).ToArray());
		Assert.Equal(601L, next.m_OrganizeParamList_LastSave.GetParamWAC(0).m_WeaponSaveId);

		Assert.Equal("Conquest/editConquestCorps {\"position\":[\"0\"],\"charaId\":[\"501\"],\"weaponId\":[\"601\"],\"conquestId\":\"3\"}",
			Net("Conquest/editConquestCorps", OK + ",'successRate':'120','requiredMinute':'90','requiredSeconds':'5400'", () => m_CallBack.Req_ExpeditionNet_PreExecute(result, work, 1)));
		Assert.Equal(new[] { 100L, 90L }, new[] { (long)team.GetSuccessRate(), team.GetCalcMin() });
		Assert.Equal("Conquest/sallyConquest {\"conquestId\":\"3\"}", Net("Conquest/sallyConquest", OK, () => m_CallBack.Req_ExpeditionNet_Execute(result, work, 1)));
		Assert.True(result.issuccess);

		Assert.Equal("Conquest/getConquestUnderList ", Net("Conquest/getConquestUnderList", OK + ",'conquestUnderList':[" + Conquest(3,
			",'conquestStartDt':'2014-07-10 12:00:00','conquestEndDt':'2014-07-10 13:30:00','corpsList':[{'position':'0','charaId':'501'}]") + "]",
			() => m_CallBack.Req_ExpeditionNet_GetExecuteQuestList(result, work)));
		Assert.True(ComUser.ExistCheck_Expedition(-1, 501));
		Assert.False(ComUser.ExistCheck_Expedition(-1, 502));
		Assert.Equal(501L, quest.organize_paramlist.GetParamWAC(0).m_CharaSaveId);
		Assert.Equal(0, quest.organize_paramlist.GetUnitCount());
		Assert.Equal(UtilClock.ConvDateTime("2014-07-10 13:30:00", 0), quest.execute_endtime);

		Assert.Equal("Conquest/resultConquest ", Net("Conquest/resultConquest", OK + ",'conquestRewardList':[{'conquestId':'3','conquestResult':'1'," +
			"'playerExpPoint':'40','funds':'300','material':'20','weaponExpPointList':[{'weaponId':'601','weaponExp':'15'},{'weaponId':'602','weaponExp':'0'}]}]",
			() => m_CallBack.Req_ExpeditionNet_GetResultQuestList(result, work)));
		Assert.Equal(new object[] { 1, 300L, 20L }, new object[] { quest.result_issuccess, quest.result_add_gold, quest.result_add_material });
		Assert.Equal(new[] { 601L }, quest.result_add_weaponexp_list.Keys.ToArray());
		Assert.Equal("Conquest/cancelConquest {\"conquestId\":\"3\"}", Net("Conquest/cancelConquest", OK, () => m_CallBack.Req_ExpeditionNet_Cancel(result, work, 1)));

		ComOption.SetExpeditionData("{'expedition_organize':[{'conquestid':0,'charasaveidlist':[1,2,3,4,5,6]}]}".Replace('\'', '"'));
		next.OrganizeParamSet_LocalLoad();
		Assert.Equal("{}", ComOption.GetExpeditionData());
		Assert.True(next.m_OrganizeParamList_LastSave.IsNoData());

		Net("Conquest/sallyConquest", "'sc':'-20401','em':'team busy'", () => m_CallBack.Req_ExpeditionNet_Execute(result, work, 1));
		Assert.True(m_Dialog);
		Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.Equal(new object[] { false, -20401, "team busy" }, new object[] { result.issuccess, result.result_netresultcode, result.result_netresultmessage });
	}

	static string Mail(long id, string from, long fromId, string sent, int opened, int received, string more)
	{
		return "{'receiveMailId':'" + id + "','sendUserOpenId':'o" + fromId + "','sendUserName':'" + from + "','sendUserId':'" + fromId + "','opened':'" + opened +
			"','favorite':'0','sendDt':'" + sent + "','itemReceived':'" + received + "','body':'" + more + "'}";
	}

	//------------------------------------------------------------------
	// The inbox comes newest first with its unread count, a short subject and the presents; opening the unread
	// mail, taking its present (all or nothing: a mail the server could not handle keeps it), locking, deleting and sending
	// name the mails by id; the address book puts friends in the player's union first and leaves the player out. A mail
	// the server refuses to send says so in a window.
	[Fact]
	public void Mail_InboxOpenPresentLockDeleteSendAndAddressBook()
	{
		ComUser.SetUserId(1000, false);
		MailTool.MailWorkData work = new MailTool.MailWorkData();
		CallBackResultData result = new CallBackResultData();
		Assert.Equal("Mail/getReceiveMailList ", Net("Mail/getReceiveMailList", OK + ",'mailList':[" +
			Mail(81, "Ann", 2000, "2014-07-01 10:00:00", 1, 0, "hello") + "," +
			Mail(82, "Bo", 3000, "2014-07-02 10:00:00", 0, 2, "Here is a small present for your help yesterday") .Replace("'}", "','rewardList':[{'rewardKind':'6','rewardValue':'0','rewardCount':'500'}]}") + "]",
			() => m_CallBack.Req_MailNet_GetRecvMailList(result, work)));
		Assert.Equal(new[] { 82L, 81L }, work.m_RecvMailList.Select(m => m.m_MailId).ToArray());
		Assert.Equal(new[] { 2L, 1L }, new[] { work.m_RecvMailCount, work.m_UnreadRecvMailCount });
		MailTool.MailListItem present = work.m_RecvMailList[0];
		Assert.Equal("Here is a small p...", present.m_Subject);
		Assert.Equal(new[] { "Here is a small present for your help yesterday" }, present.m_Body);
		Assert.Equal(500L, present.m_RewardItemList[0].Get_Count());

		Assert.Equal("Mail/setMailOpened {\"recvMailId\":[\"82\"]}", Net("Mail/setMailOpened", OK, () => m_CallBack.Req_MailNet_Opened(result, work, new List<int> { 0 })));
		Assert.True(present.m_IsOpened);
		Net("Mail/getMailReward", OK + ",'unExecMailList':[{'recvMailId':'82'}]", () => m_CallBack.Req_MailNet_GetReward(result, work, new List<int> { 0 }));
		Assert.False(result.issuccess);
		Assert.NotNull(present.m_RewardItemList);
		Assert.Equal("Mail/getMailReward {\"recvMailId\":[\"82\"]}", Net("Mail/getMailReward", OK + ",'unExecMailList':[]",
			() => m_CallBack.Req_MailNet_GetReward(result, work, new List<int> { 0 })));
		Assert.Equal(new object[] { true, 0L, null }, new object[] { result.issuccess, present.m_RewardState, present.m_RewardItemList });

		Assert.Equal("Mail/setMailFavorite {\"mailId\":[\"81\"],\"favorite\":\"1\",\"mode\":\"0\"}",
			Net("Mail/setMailFavorite", OK, () => m_CallBack.Req_MailNet_LockMail(result, work, true, 1, true)));
		Assert.True(work.m_RecvMailList[1].m_LocktFlag);
		Assert.Equal("Mail/setMailDeleted {\"mailId\":[\"82\",\"81\"],\"mode\":\"0\"}",
			Net("Mail/setMailDeleted", OK, () => m_CallBack.Req_MailNet_DeleteMail(result, work, true, new List<int> { 0, 1 })));
		Assert.Equal("Mail/sendMail {\"targetUserId\":\"2000\",\"body\":\"thanks\"}", Net("Mail/sendMail", OK, () => m_CallBack.Req_MailNet_SendMail(result, work, "thanks", 2000)));
		Assert.True(result.issuccess);

		work.m_UnionId = 40;
		Assert.Equal("Friend/getFriendList ", Net("Friend/getFriendList", OK + ",'friendList':[" +
			"{'userId':'2000','userName':'Ann','unionId':'-5','mWeaponId':'-1','mCharacterId':'-1','lastAccessDate':'2014-07-01 00:00:00'}," +
			"{'userId':'3000','userName':'Bo','unionId':'40','mWeaponId':'-1','mCharacterId':'-1','lastAccessDate':'2014-07-01 00:00:00'}]",
			() => m_CallBack.Req_MailNet_GetFriendUserList(result, work)));
		Assert.Equal("union/getUnionMemberList ", Net("union/getUnionMemberList", OK + ",'memberList':[" +
			"{'userId':'1000','unionId':'40','openId':'o1000','userName':'Me','mWeaponId':'-1','mCharacterId':'-1','lastAccessDate':'2014-07-01 00:00:00'}," +
			"{'userId':'3000','unionId':'40','openId':'o3000','userName':'Bo','mWeaponId':'-1','mCharacterId':'-1','lastAccessDate':'2014-07-01 00:00:00'}," +
			"{'userId':'4000','unionId':'40','openId':'o4000','userName':'Cy','mWeaponId':'-1','mCharacterId':'-1','lastAccessDate':'2014-07-01 00:00:00'}]",
			() => m_CallBack.Req_MailNet_GetUnionUserList(result, work)));
		Assert.Equal(-1L, work.m_UserList_Friend[0].m_UnionId);
		work.CreateUserListFromUnionAndFriend();
		Assert.Equal(new[] { 3000L, 2000L, 4000L }, work.m_UserList.Select(u => u.m_UserId).ToArray());

		Net("Mail/sendMail", "'sc':'-20703','em':'blocked'", () => m_CallBack.Req_MailNet_SendMail(result, work, "hi", 4000));
		Assert.True(m_Dialog);
		Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.Equal(new object[] { false, -20703 }, new object[] { result.issuccess, result.result_netresultcode });
	}

	static string Folder(int id, int total, int achieved, int rewarded)
	{
		return "{'folderId':'" + id + "','folderName':'f" + id + "','totalCount':'" + total + "','achieveCount':'" + achieved + "','rewardCount':'" + rewarded + "'}";
	}

	//------------------------------------------------------------------
	// The achievement menu's groups give each tab's folders and the rewards still to take; a folder's list marks
	// what is achieved and taken; the reward of an achievement sends its id (one with no reward has none) and the reply
	// refreshes the groups.
	[Fact]
	public void Achievements_GroupsFolderAndRewardAsTheMenuAsks()
	{
		VillageAchieveNetGetGroupList groups = new VillageAchieveNetGetGroupList();
		Assert.Equal("Achieve/getAchieveFolderList ", Net("Achieve/getAchieveFolderList", OK + ",'achieveList':[{'achieveKbn':'2','totalAchieveCount':'4'," +
			"'achieveFolderList':[" + Folder(11, 5, 3, 1) + "," + Folder(12, 4, 2, 2) + "]},{'achieveKbn':'1','totalAchieveCount':'0','achieveFolderList':[]}]", groups));
		VillageAchieveGroupData daily = groups.List[0];
		Assert.Equal(VillageAchieveGroupData.eTYPE.DAILY, daily.m_Type);
		Assert.Equal(new[] { 9, 4, 2 }, new[] { daily.GetTotalCount(), daily.GetAchieveCount(true), daily.GetAchieveCount(false) });
		Assert.Equal(1, daily.GetFindFolderData(12).m_ListNo);
		Assert.Null(daily.GetFindFolderData(13));
		Assert.Equal(0, groups.List[1].GetFolderNum());

		VillageAchieveNetGetFolderDtlList folder = new VillageAchieveNetGetFolderDtlList();
		Assert.Equal("Achieve/getAchieveFolderDtlList {\"folderId\":\"11\"}", Net("Achieve/getAchieveFolderDtlList", OK + ",'achieveFolderDtlList':[" +
			"{'userAchieveId':'701','achieveName':'Win 10','startDt':'','endDt':'2014-07-31 23:59:59','targetCount':'10','qualityCount':'10','achieveFlg':'1','rewardFlg':'0'," +
			"'rewardList':[{'rewardKind':'3','rewardValue':'0','rewardCount':'5'}]}," +
			"{'userAchieveId':'702','achieveName':'Win 5','targetCount':'5','qualityCount':'5','achieveFlg':'2','rewardFlg':'1','rewardList':[]}," +
			"{'userAchieveId':'703','achieveName':'Win 50','targetCount':'50','qualityCount':'12','achieveFlg':'0','rewardFlg':'0'}]",
			folder, daily.m_FolderList[0].m_Id));
		Assert.Equal(new[] { 2, 1 }, new[] { folder.GetAchieveCount(), folder.GetRewardCount() });
		Assert.Equal(new[] { 701L, -1L }, new[] { folder.GetAchieveUserAchieveId(0), folder.GetAchieveUserAchieveId(2) });
		Assert.Equal(5, folder.List[0].m_RewardList[0].Count);

		VillageAchieveNetGetReward reward = new VillageAchieveNetGetReward();
		Assert.Equal("Achieve/getAchieveReward {\"userAchieveId\":\"701\"}", Net("Achieve/getAchieveReward", OK +
			",'rewardList':[{'rewardKind':'3','rewardValue':'0','rewardCount':'5'}],'achieveList':[{'achieveKbn':'2','totalAchieveCount':'4','achieveFolderList':[" +
			Folder(11, 5, 3, 2) + "]}]", reward, folder.GetAchieveUserAchieveId(0)));
		Assert.Equal(1, reward.ListNum);
		Assert.Equal(5, reward.List[0].Count);
		Assert.Equal(1, reward.GroupList[0].GetFindFolderData(11).NotGetAchieveCount);
	}

	//------------------------------------------------------------------
	// The inventory list loads the weapons (their stats from the master at their level; another player's apart), the characters (each
	// equipped with the weapon naming it), the teams (a member is a weapon on a character; the first becomes leader when
	// none is named) and the items and purses; raising the weapon limit gives the new limit and stones left.
	[Fact]
	public void InventoryList_WeaponsCharactersTeamsItemsAndWeaponLimit()
	{
		WeaponMaster();
		Assert.Equal("weapon/getWeaponList ", Net("weapon/getWeaponList", OK + UNITS, new ComNetGetWeaponList()));
		Assert.Equal(2, ComUser.OwnerWeaponNum);
		OwnerWeapon sword = ComUser.GetWeaponIdToOwnerWeapon(601);
		Assert.Equal(new object[] { WEAPON, 10, 250, 50, true, 21 }, new object[] { sword.WeaponNo, sword.Level, sword.Atk, sword.LevelLimit, sword.FavoriteFg, sword.PassSkill1_1 });
		// Another player's weapons (master 54, by its slot) come in their own list; the player's own stay.
		ComNetGetWeaponList other = new ComNetGetWeaponList();
		Assert.Equal("weapon/getWeaponList {\"targetUserId\":\"1002\"}", Net("weapon/getWeaponList",
			OK + WEAPONS + Weapon(901, 801, 3, 0).Replace("'mId':'" + WEAPON + "'", "'mId':'54'") + "]", other, 1002L));
		Assert.Equal(new long[] { 901, 54 }, new long[] { other.OwnerWeapon[0].WeaponId, other.OwnerWeapon[0].WeaponNo });
		Assert.Equal(2, ComUser.OwnerWeaponNum);
		Assert.Same(sword, ComUser.GetWeaponIdToOwnerWeapon(601));

		Assert.Equal("character/getUserCharacterList ", Net("character/getUserCharacterList", OK + CHARAS, new ComNetGetCharaList()));
		Assert.Equal(3, ComUser.OwnerCharaNum);
		Assert.Equal(new[] { 601L, 602L, -1L }, new long[] { 501, 502, 503 }.Select(id => ComUser.GetCharaIdToOwnerChara(id).EquipWeaponId).ToArray());

		Assert.Equal("corps/getCorpsList ", Net("corps/getCorpsList", OK + ",'activeNo':'1','corpsList':[{'corpsNo':'1','leaderId':'-1','unitList':[" +
			"{'weaponId':'-1','position':'0'},{'weaponId':'999','position':'1'},{'weaponId':'602','position':'2'},{'weaponId':'601','position':'3'}]}]", new ComNetOrgExpLoad()));
		ParamOrganize team = ComUser.GetOrgCurrentData();
		Assert.Equal(1, ComUser.GetOrgCurrentPage());
		Assert.Equal(new[] { -1L, -1L, 502L, 501L }, Enumerable.Range(0, 4).Select(i => team.GetCharaId(i)).ToArray());
		Assert.Equal(2, team.GetLeaderPosition());

		Assert.Equal("userItem/getUserItemList ", Net("userItem/getUserItemList", OK + ",'magicStone':'30','funds':'1200','blackDragonScale':'2','sallyQuestPoint':'15'," +
			"'sallyFindPoint':'3','sallyArenaPoint':'1','userItemList':[{'itemId':'901','count':'4'}]", new ComNetGetItemList()));
		Assert.Equal(new[] { 30, 1200, 2, 15, 3, 1, 4 }, new[] { ComUser.MagStoneRest, ComUser.MoneyRest, ComUser.BlackStoneRest, ComUser.SortieQuestPointRest,
			ComUser.SortieRaidPointRest, ComUser.SortieArenaPointRest, ComUser.GetItemNum(901) });

		VillageInfoNetChargeWeaponMax limit = new VillageInfoNetChargeWeaponMax();
		Assert.Equal("Weapon/chargeWeaponMax ", Net("Weapon/chargeWeaponMax", OK + ",'magicStone':'20','maxWeaponCount':'55'", limit));
		Assert.Equal(new[] { 20, 55 }, new[] { limit.m_MagicStone, limit.m_WeaponMax });
	}

	//------------------------------------------------------------------
	// The options' notice dialog reads each notice group's setting (only "0" is off) and keeps it as both the
	// saved and the edited value; the player's edit is sent as pairs of group and flag, every group in order.
	[Fact]
	public void OptionNotices_ListThenTheEditedSettingsGoBackPerGroup()
	{
		VillageOptionDisp2DPushDialog dialog = new VillageOptionDisp2DPushDialog(new VillageOptionDisp2DMain(new VillageOptionMain(null)));
		Assert.Equal("user/getNoticeSetList ", Net("user/getNoticeSetList", OK + ",'noticeSetList':[{'groupType':'3','noticeSetFlg':'0'},{'groupType':'5','noticeSetFlg':'2'}]",
			new VillageOptionNetGetPushList(dialog)));
		Assert.Equal(new[] { 3, 5 }, dialog.PushGroup);
		Assert.Equal(new[] { false, false, true, true }, dialog.PushSetting.Cast<bool>().ToArray());

		dialog.PushSetting[0, 1] = true;
		dialog.PushSetting[1, 1] = false;
		Assert.Equal("user/editNoticeSetData {\"groupType\":[\"3\",\"5\"],\"noticeSetFlg\":[\"1\",\"0\"]}", Net("user/editNoticeSetData", OK, new VillageOptionNetSetPush2(dialog)));
	}

	// The options wait while their texture pack loads and then open, also on a later visit, when the pack is loaded;
	// a pack the asset list does not name does not hold them.
	[Fact]
	public void OptionPack_WaitsWhileLoadingAndOpensOnceLoaded()
	{
		string[,] versions = ComVersion.VersionList;
		int assets = AssetBundleData.ListAssetFileNum;
		try
		{
			Responder.AssetFolder("1", System.IO.Path.Combine(GameStart.Bin, "../../../../GameData"));
			AssetBundleData.ListAssetFileNum = -1;
			Assert.True(GameStart.RunUntil(() => AssetBundleData.ContDownloadList() != AssetBundleData.eDownloadStat.WAIT));
			Assert.True(AssetBundleData.ContLoadTexture("option_pack"));
			Assert.True(GameStart.RunUntil(() => !AssetBundleData.ContLoadTexture("option_pack")));
			Assert.NotNull(AssetBundleData.InitData("option_pack", null));
			Assert.False(AssetBundleData.ContLoadTexture("option_pack"));
			Assert.False(AssetBundleData.ContLoadTexture("no_such_pack"));
		}
		finally
		{
			AssetBundleData.SetDeleteData("option_pack", false, false);
			ComVersion.VersionList = versions;
			AssetBundleData.ListAssetFileNum = assets;
		}
	}

	//------------------------------------------------------------------
	// The code the player typed goes as it is; a code the server refuses comes back with its code (the screen picks
	// its message by it), not the error page.
	[Fact]
	public void SerialCode_SendsTheTypedCodeAndARefusalKeepsItsCode()
	{
		VillageSerialCodeNetRegist regist = new VillageSerialCodeNetRegist();
		Assert.Equal("SpecialFavor/registSerialCode {\"serialCode\":\"ABCDE12345FGHIJ\"}", Net("SpecialFavor/registSerialCode", OK, regist, "ABCDE12345FGHIJ"));
		Assert.True(regist.ChkSuccess());
		Net("SpecialFavor/registSerialCode", "'sc':'-21702','em':'used'", regist, "ABCDE12345FGHIJ");
		Assert.True(regist.ChkError());
		Assert.Equal(-21702, regist.ResultCode);
		Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
	}

	//------------------------------------------------------------------
	// The magic-stone window shows the free stones and each store's paid ones (a store the reply leaves out shows
	// none, -1) and the refund notice when there is one; a failed request goes to the error page.
	[Fact]
	public void MagicStoneDetail_FreePaidPerStoreAndRefund()
	{
		MagicStoneTool.MagicStoneWorkData work = new MagicStoneTool.MagicStoneWorkData();
		CallBackResultData result = new CallBackResultData();
		Assert.Equal("user/getMagicStoneDtl ", Net("user/getMagicStoneDtl", OK + ",'free':'120','charge_android':'30','charge_dorbetor':'5'," +
			"'refundGuide':'Refunds until 8/31','refundSiteAddress':'http://refund.example/'", () => m_CallBack.Req_MagicStoneNet_GetMagicStoneDetail(result, work)));
		Assert.True(result.issuccess);
		Assert.Equal(new[] { 120L, -1L, 30L, 5L, -1L }, new[] { work.m_Free_Count, work.m_Charge_Ios_Count, work.m_Charge_Android_Count, work.m_Charge_Dorbetor_Count, work.m_Charge_Yahoo_Count });
		Assert.Equal(new[] { "Refunds until 8/31", "http://refund.example/" }, new[] { work.m_RefundMessage, work.m_RefundAddress });

		Net("user/getMagicStoneDtl", OK + ",'free':'0'", () => m_CallBack.Req_MagicStoneNet_GetMagicStoneDetail(result, work));
		Assert.Null(work.m_RefundAddress);

		Net("user/getMagicStoneDtl", "'sc':'-20001','em':'busy'", () => m_CallBack.Req_MagicStoneNet_GetMagicStoneDetail(result, work));
		Assert.False(result.issuccess);
		Assert.True(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
	}

	//------------------------------------------------------------------
	// The village as its scene starts it (the asset list the title takes, then the data load's first step: the
	// village textures, its 2D and the hub), on the base map in construct mode. The hub's "other" menu: the web site and
	// the help ask first and open the browser only on YES (the help at the PC guide, on the Yahoo site for a Yahoo
	// player); the title asks first, and YES leaves the village for the title.
	const float OTHER_X = 65, OTHER_Y = 595, SUB_X = 170, SITE_Y = 420, HELP_Y = 460, TITLE_Y = 500, NO_X = 340, YES_X = 620, WIN_Y = 455;

	[Fact]
	public void HubOther_WebLinksOpenTheBrowserOnYesAndTitleLeavesForTheTitle()
	{
		string[,] versions = ComVersion.VersionList;
		int assets = AssetBundleData.ListAssetFileNum;
		bool yahoo = ComUser.YahooLoginFg;
		GameObject go = new GameObject("ObjSceneVillage");
		VillageScene scene = go.AddComponent<VillageScene>();
		scene.enabled = false;	// its frames are run here
		VillageMain main = null;
		try
		{
			Responder.AssetFolder("1", System.IO.Path.Combine(GameStart.Bin, "../../../../GameData"));
			AssetBundleData.ListAssetFileNum = -1;
			Assert.True(GameStart.RunUntil(() => AssetBundleData.ContDownloadList() != AssetBundleData.eDownloadStat.WAIT));
			foreach (Func<ComLoad.eDownloadStat> loader in new Func<ComLoad.eDownloadStat>[] { ComLoad.ContMapDefDataLoad, ComLoad.ContFacMapDefDataLoad,
				ComLoad.ContLoadFacLevelData, ComLoad.ContLoadFacBuildNumData, ComLoad.ContLoadDevLevelParamData, ComLoad.ContLoadDevLevelEffParamData })
				Assert.True(GameStart.RunUntil(() => loader() == ComLoad.eDownloadStat.COMP));
			if (!GameObject.Find("Main Camera")) GameStart.SceneObject("Village/Main Camera");
			main = new VillageMain(scene);
			main.MapModel.InitStart();
			main.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
			Assert.True(GameStart.RunUntil(() => { main.ContDataLoad(); return main.LoadStepReq == VillageMain.eLoadStep.CONT_MODEL_LOAD; }));
			main.LoadStepReq = VillageMain.eLoadStep.CONT_EFFECT_LOAD;	// no models: the load's way back to a menu
			Assert.True(GameStart.RunUntil(() => !main.ContDataLoad()));
			Assert.Equal(VillageMain.eLoadStep.END_ALL, main.LoadStep);
			main.MapMain.ForceSetMapMode(VillageDefine.eMapMode.CONSTRUCT);
			main.VilSceneReq = VillageMain.eVilScene.MAP;
			Fader.StartFadeIn();	// as the load's INIT_COM_TEXTURE step
			Assert.True(GameStart.RunUntil(() => { main.ContMain(); return Fader.ChkFadeIn() && HubController.Instance.IsOpenComplete(); }));
			Frames(main, 1);

			Assert.Empty(Choose(main, SITE_Y, NO_X));
			Assert.Equal(new[] { HttpAdrData.TEASER_SITE_URL_DEF }, Choose(main, SITE_Y, YES_X));
			ComUser.YahooLoginFg = true;
			Assert.Equal(new[] { HttpAdrData.TEASER_SITE_URL_YAHOO + "introduction/gameguide" }, Choose(main, HELP_Y, YES_X));
			ComUser.YahooLoginFg = yahoo;

			Assert.Empty(Choose(main, TITLE_Y, NO_X));
			Assert.Equal(VillageMain.eVilScene.MAP, main.VilScene);
			Assert.False(scene.NextSceneFg);
			Choose(main, TITLE_Y, YES_X);
			Assert.True(GameStart.RunUntil(() => { main.ContMain(); return scene.NextSceneFg; }));
			Assert.Equal(VillageMain.eVilScene.TITLE, main.VilScene);
		}
		finally
		{
			ComUser.YahooLoginFg = yahoo;
			if (main != null)
			{
				main.ContChangeScene();	// as VillageScene leaves
				UnityEngine.Object.Destroy(main.MapModel.CamAnimeCont.ParentObject);
			}
			UnityEngine.Object.Destroy(go);
			ComVersion.VersionList = versions;
			AssetBundleData.ListAssetFileNum = assets;
			Fader.StartFadeIn();
			Application.RunFrames(1);
		}
	}

	// The village's frames, as VillageScene runs them.
	static void Frames(VillageMain main, int n)
	{
		for (int i = 0; i < n; i++) { main.ContMain(); Application.RunFrames(1); }
	}

	static void Tap(VillageMain main, float x, float y)
	{
		Vector3 at = new Vector3(x, SystemManager.ScreenSize.y - y, 0f);
		Input.SetMouse(at, true);
		Frames(main, 1);
		Input.SetMouse(at, false);
		Frames(main, 20);
	}

	// The hub's "other" button, the sub-menu's row at y, then the window's button at x: the pages the browser was asked for.
	static string[] Choose(VillageMain main, float row, float button)
	{
		Tap(main, OTHER_X, OTHER_Y);
		Assert.True(HubController.Instance.IsOpenSubMenu());
		Tap(main, SUB_X, row);
		Assert.True(ComAlart.ChkWindowDisp());
		return GameStart.Browsed(() => Tap(main, button, WIN_Y));
	}
}
