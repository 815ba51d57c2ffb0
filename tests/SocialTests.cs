using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The social screens as they drive their requests: the union, board, profile and friend screens hand each
// request to their ComDisp2DDefaultCallBack and run its request step once a frame; the friend list and the SNS screen send
// their NetBase classes themselves. Their layouts and texture packs are not shipped, so the requests go from those same
// calls through URLRequestManager and WWW to a responder (Support/Replies.cs), and the tests read the work data the
// screens show.
public class SocialTests : ScreenTest
{
	readonly long m_MyUnionId = ComUser.MyUnionId;
	readonly string m_UserComment = ComUser.UserComment;

	public SocialTests() : base("j4", WeaponMasters())
	{
	}

	public override void Dispose()
	{
		base.Dispose();
		ComUser.MyUnionId = m_MyUnionId;
		ComUser.UserComment = m_UserComment;
		UnionTool.s_IsKicked = false;
	}

	// The weapon masters the player rows of these screens read, in a data folder of their own: one rank step at 100%, no
	// reward.
	static string WeaponMasters()
	{
		string param = Path.Combine(GameStart.Root, "social", "j4", "Com", "Param");
		Directory.CreateDirectory(param);
		int[] rank = Enumerable.Repeat(100, 1 + 7 + 7 * 4).ToArray();
		rank[0] = 1;
		byte[] bytes = new byte[rank.Length * 4];
		Buffer.BlockCopy(rank, 0, bytes, 0, bytes.Length);
		File.WriteAllBytes(Path.Combine(param, "WeaponRankData.bytes"), bytes);
		File.WriteAllBytes(Path.Combine(param, "WeaponSaleData.bytes"), new byte[7 * 2 * 4]);
		return Path.Combine(GameStart.Root, "social");
	}

	// The union menu asks for the player's union (a negative id is none, -1, and opens the join menu); the search
	// lists unions by name, the player applies to one, sees the application in the list of pending ones and cancels it; a
	// union made with no recruiting text sends the server's blank; a refused name comes back in a window, not the error page.
	[Fact]
	public void MakeUnion_SearchApplyCancelAndCreateSendWhatTheMenuChose()
	{
		MakeUnionTool.MakeUnionWorkData work = new MakeUnionTool.MakeUnionWorkData();
		CallBackResultData result = new CallBackResultData();
		Net("union/getMyUnionInfo", OK + ",'unionId':'-3'", () => m_CallBack.Req_MakeUnionNet_GetUnionId(result, work));
		Assert.Equal(-1L, work.m_UnionId);
		Assert.Equal(-1L, ComUser.MyUnionId);

		Assert.Equal("union/getUnionList {\"unionSearchType\":\"2\",\"unionName\":\"Red\"}", Net("union/getUnionList", OK + ",'unionList':[" +
			"{'unionId':'31','name':'Red Fox','memberNum':'3','memberMax':'20','emblem':'5','inviteText':'Tom &amp; Jerry\\r\\nwelcome','autoJoinFlg':'1'}," +
			"{'unionId':'32','name':'Red Sun','memberNum':'20','memberMax':'20','emblem':'6','inviteText':'','autoJoinFlg':'0'}]",
			() => m_CallBack.Req_MakeUnionNet_GetUnionList(result, work, "Red")));
		MakeUnionTool.UnionListItem fox = work.m_UnionList[0];
		Assert.Equal(2, work.m_UnionList.Count);
		Assert.Equal(new object[] { 31L, "Red Fox", 3L, 20L, 5L, "Tom & Jerry\nwelcome", true },
			new object[] { fox.m_UnionId, fox.m_UnionName, fox.m_MemberNum, fox.m_MemberMax, fox.m_UnionEmblemParam.GetEmblemID(), fox.m_RecruitText, fox.m_IsAutoJoin });

		Assert.Equal("union/applyUnion {\"unionId\":\"32\"}", Net("union/applyUnion", OK + ",'autoJoinFlg':'1'", () => m_CallBack.Req_MakeUnionNet_JoinRequest(result, work, 1)));
		Assert.True(work.m_UnionList[1].m_IsAutoJoin);
		Net("union/getMyApplyList", OK + ",'unionList':[{'unionId':'32','name':'Red Sun','status':'0'},{'unionId':'33','name':'Gone','status':'7'}]",
			() => m_CallBack.Req_MakeUnionNet_GetJoinRequestUnionList(result, work));
		Assert.Equal(new[] { 32L }, work.m_UnionList.Select(u => u.m_UnionId).ToArray());
		Assert.Equal("union/applyCancel {\"unionId\":\"32\"}", Net("union/applyCancel", OK, () => m_CallBack.Req_MakeUnionNet_JoinCancel(result, work, 0)));

		UnionEmblemParam emblem = new UnionEmblemParam();
		emblem.SetEmblemID(7);
		Assert.Equal("union/createUnion {\"name\":\"Blue\",\"inviteText\":\"\\u3000\",\"emblem\":\"7\",\"autoJoinFlg\":\"0\"}",
			Net("union/createUnion", OK, () => m_CallBack.Req_MakeUnionNet_Create(result, work, "Blue", "", emblem, true, false)));
		Assert.True(result.issuccess);
		Assert.False(m_Dialog);

		Net("union/createUnion", "'sc':'-20901','em':'name taken'", () => m_CallBack.Req_MakeUnionNet_Create(result, work, "Blue", "x", emblem, true, true));
		Assert.True(m_Dialog);
		Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.False(result.issuccess);
		Assert.Equal(-20901, result.result_netresultcode);
		Assert.Equal("name taken", result.result_netresultmessage);
	}

	static string Member(long id, int level, int position)
	{
		return "{'userId':'" + id + "','userName':'u" + id + "','profile':'p" + id + "','lastAccessDt':'2014-07-01 00:00:00','playerLevel':'" + level +
			"','position':'" + position + "'}";
	}

	// The union info of a leader: the members come leader first, then by level; the applicants are marked when
	// they are friends; accepting, setting a position, expelling, editing the union and its message and leaving each send
	// the union and the chosen list row; the search without a name lists all unions. A search that finds nothing, and a
	// request refused because the player was expelled meanwhile (kicked, out of the union), are quiet: the screens say so.
	[Fact]
	public void UnionInfo_LeaderSeesMembersAndApplicantsAndEachEditSendsTheUnionAndTheChosenRow()
	{
		ComUser.SetUserId(1000, false);
		ComUser.MyUnionId = 40;
		UnionTool.UnionWorkData work = new UnionTool.UnionWorkData { m_UnionId = 40 };
		CallBackResultData result = new CallBackResultData();
		Assert.Equal("union/getUnionDetail {\"unionId\":\"40\"}", Net("union/getUnionDetail", OK + ",'name':'Red Fox','memberMax':'20','inviteText':'hi'," +
			"'unionMessage':'a &lt;b&gt;','emblem':'5','autoJoinFlg':'1','newComment':'1','memberList':[" + Member(2000, 20, 1) + "," + Member(1000, 10, 0) + "," +
			Member(3000, 30, 1) + "]", () => m_CallBack.Req_UnionNet_GetViewData(result, work)));
		Assert.Equal(new[] { 1000L, 3000L, 2000L }, work.m_MemberList.Select(m => m.m_UserId).ToArray());
		Assert.True(work.m_IsLeader);
		Assert.True(work.m_IsBbsNotice);
		Assert.Equal("a <b>", work.m_OsiraseText);
		Assert.Equal("p1000", ComUser.UserComment);

		work.m_UserList_Friend.Add(new UnionTool.UserListItem { m_UserId = 77 });
		Assert.Equal("union/getUnionApplyList {\"unionId\":\"40\"}", Net("union/getUnionApplyList", OK + ",'unionList':[" +
			"{'userId':'77','userName':'Ann','lastAccessDate':'2014-07-01 00:00:00'},{'userId':'78','userName':'Bob','lastAccessDate':'2014-07-01 00:00:00'}]",
			() => m_CallBack.Req_UnionNet_GetApplyWaitList(result, work)));
		Assert.Equal(new[] { true, false }, work.m_ApplyWaitList.Select(a => a.m_IsFriend).ToArray());
		Assert.False(work.m_Need_ApplyWaitList);

		Assert.Equal("union/applyAccept {\"accept\":\"1\",\"unionId\":\"40\",\"applyUser\":\"78\"}",
			Net("union/applyAccept", OK, () => m_CallBack.Req_UnionNet_ApplyWaitAccept(result, work, 1, true)));
		Assert.True(work.m_Need_ApplyWaitList);
		Assert.Equal("union/setPosition {\"unionId\":\"40\",\"targetUser\":\"3000\",\"position\":\"0\"}",
			Net("union/setPosition", OK, () => m_CallBack.Req_UnionNet_UserPost(result, work, 1, 0)));
		Assert.Equal("union/expulsion {\"unionId\":\"40\",\"targetUser\":\"2000\"}", Net("union/expulsion", OK, () => m_CallBack.Req_UnionNet_Expulsion(result, work, 2)));
		UnionEmblemParam emblem = new UnionEmblemParam();
		emblem.SetEmblemID(9);
		Assert.Equal("union/editUnion {\"unionId\":\"40\",\"inviteText\":\"\\u3000\",\"emblem\":\"9\",\"autoJoinFlg\":\"0\"}",
			Net("union/editUnion", OK, () => m_CallBack.Req_UnionNet_Option(result, work, null, emblem, true, false)));
		Assert.Equal(9L, work.m_UnionEmblemParam.GetEmblemID());
		Assert.False(work.m_IsAutoJoin);
		Assert.Equal("union/editUnionMessage {\"unionId\":\"40\",\"unionMessage\":\"meet at 9\"}",
			Net("union/editUnionMessage", OK, () => m_CallBack.Req_UnionNet_EditOsirase(result, work, "meet at 9")));
		Assert.Equal("meet at 9", work.m_OsiraseText);
		Assert.Equal("union/getUnionList {\"unionSearchType\":\"1\"}", Net("union/getUnionList", OK + ",'unionList':[]", () => m_CallBack.Req_UnionNet_GetUnionList(result, work, null)));
		Assert.Equal("union/dropout {\"unionId\":\"40\"}", Net("union/dropout", OK, () => m_CallBack.Req_UnionNet_BreakRetire(result, work)));
		Assert.Equal(-2L, ComUser.MyUnionId);
		Assert.False(work.m_IsLeader);
		Assert.False(m_Dialog);

		Net("union/getUnionList", "'sc':'-20902','em':'none'", () => m_CallBack.Req_UnionNet_GetUnionList(result, work, "Nope"));
		Assert.Equal(-20902, result.result_netresultcode);
		Assert.False(m_Dialog || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		ComUser.MyUnionId = 40;
		work.m_Need_Info = false;
		Net("union/applyAccept", "'sc':'-20920','em':'not a member'", () => m_CallBack.Req_UnionNet_ApplyWaitAccept(result, work, 0, false));
		Assert.False(m_Dialog || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.True(UnionTool.s_IsKicked);
		Assert.Equal(-2L, ComUser.MyUnionId);
		Assert.True(work.m_Need_Info);
	}

	// The board lists the union's threads newest first, marking those of the last day; a thread's comments come
	// newest first, numbered, with the newest time as the thread's; a reply, a comment's and a thread's deletion send the
	// chosen rows; a new thread joins the list with the id the server gave. A code no board rule knows goes to the error page.
	[Fact]
	public void Board_ThreadsAndCommentsComeNewestFirstAndEachPostSendsTheChosenThread()
	{
		BbsTool.BbsWorkData work = new BbsTool.BbsWorkData { m_UnionId = 40 };
		CallBackResultData result = new CallBackResultData();
		Assert.Equal("unionBoard/getBoardThreadList {\"unionId\":\"40\"}", Net("unionBoard/getBoardThreadList", OK + ",'st':'2014-07-02 12:00:00','threadList':[" +
			"{'threadId':'5','threadName':'Old','commentCount':'2','updateDt':'2014-06-30 10:00:00'}," +
			"{'threadId':'6','threadName':'Raid &amp; more','commentCount':'1','updateDt':'2014-07-02 11:00:00'}]",
			() => m_CallBack.Req_BbsNet_GetThreadList(result, work)));
		BbsTool.BbsThreadDataListItem raid = work.m_BbsData.m_BbsThreadDataList[0];
		Assert.Equal(new[] { 6L, 5L }, work.m_BbsData.m_BbsThreadDataList.Select(t => t.m_BbsThreadId).ToArray());
		Assert.Equal(new[] { true, false }, work.m_BbsData.m_BbsThreadDataList.Select(t => t.m_NewFlag).ToArray());
		Assert.Equal("Raid & more", raid.m_BbsThreadName);
		Assert.True(work.m_BbsData.m_CanCreate);

		Assert.Equal("unionBoard/getBoardCommentList {\"threadId\":\"6\"}", Net("unionBoard/getBoardCommentList", OK + ",'threadName':'Raid','threadCanDelete':'1','commentList':[" +
			"{'threadId':'6','threadSeq':'1','comment':'first','writerName':'Ann','createDt':'2014-07-02 10:00:00','canDelete':'0'}," +
			"{'threadId':'6','threadSeq':'2','comment':'second','writerName':'Bob','createDt':'2014-07-02 11:30:00','canDelete':'1'}]",
			() => m_CallBack.Req_BbsNet_GetWriteCommentList(result, work, 0)));
		Assert.Equal(new[] { "second", "first" }, raid.m_BbsWriteCommentDataList.Select(c => c.m_WriteComment).ToArray());
		Assert.Equal(new[] { 0L, 1L }, raid.m_BbsWriteCommentDataList.Select(c => c.m_ResIndex).ToArray());
		Assert.Equal(new[] { true, false }, raid.m_BbsWriteCommentDataList.Select(c => c.m_CanDelete).ToArray());
		Assert.Equal(20140702113000L, raid.m_LastUpdateTime);
		Assert.Equal(2L, raid.m_WriteComment_Num);
		Assert.True(raid.m_CanDelete && raid.m_CanWrite);

		Assert.Equal("unionBoard/registBoardComment {\"threadId\":\"6\",\"comment\":\"on my way\"}",
			Net("unionBoard/registBoardComment", OK, () => m_CallBack.Req_BbsNet_SendWriteComment(result, work, 0, "on my way")));
		Assert.Equal("unionBoard/deleteBoardComment {\"threadId\":\"6\",\"threadSeq\":\"1\"}",
			Net("unionBoard/deleteBoardComment", OK, () => m_CallBack.Req_BbsNet_DeleteWriteComment(result, work, 0, 1)));
		Assert.Equal("unionBoard/deleteBoardThread {\"threadId\":\"5\"}", Net("unionBoard/deleteBoardThread", OK, () => m_CallBack.Req_BbsNet_DeleteThread(result, work, 1)));

		work.m_BbsData.m_CreateThread = new BbsTool.BbsThreadDataListItem { m_BbsThreadName = "Party" };
		Assert.Equal("unionBoard/registBoardThread {\"unionId\":\"40\",\"threadName\":\"Party\",\"comment\":\"who joins?\"}",
			Net("unionBoard/registBoardThread", OK + ",'threadId':'7'", () => m_CallBack.Req_BbsNet_CreateThread(result, work, -1, "who joins?")));
		BbsTool.BbsThreadDataListItem party = work.m_BbsData.m_BbsThreadDataList[2];
		Assert.Equal(7L, party.m_BbsThreadId);
		Assert.True(party.m_CanDelete && party.m_CanWrite && party.m_NewFlag);
		Assert.False(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());

		Net("unionBoard/getBoardThreadList", "'sc':'-29999','em':'board down'", () => m_CallBack.Req_BbsNet_GetThreadList(result, work));
		Assert.False(m_Dialog);
		Assert.True(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.Equal(-29999, result.result_netresultcode);
	}

	// Another player's profile: friend request state, union (a member of the player's own), resources and the
	// team by its slot; the friend buttons send that player with the button's status; the player's own profile is never a
	// friend and keeps the player's comment; the comment and name edits send the new text. A name the server refuses is
	// quiet: its code reaches the window, which shows its own message.
	[Fact]
	public void UserInfo_ProfileShowsFriendAndUnionStateAndTheButtonsSendThatPlayer()
	{
		ComUser.SetUserId(1000, false);
		ComUser.MyUnionId = 40;
		UserInfoTool.UserInfoWorkData work = new UserInfoTool.UserInfoWorkData { m_UserId = 2000 };
		CallBackResultData result = new CallBackResultData();
		const string PROFILE = ",'userName':'Ann','openId':'AB12CD','profile':'hello','supportForce':'350','unionData':{'unionId':'40','unionName':'Red Fox','emblem':'5'}," +
			"'playerExpPoint':'0','lastAccessDate':'2014-07-01 12:00:00','material':{'magicStone':'3','funds':'1200','material':'45'}," +
			"'activeUnitList':[{'corpsPosition':'2','mWeaponId':'99999','mCharacterId':'99999','weaponLevel':'7'}]";
		Assert.Equal("user/getUserData {\"targetUserId\":\"2000\"}", Net("user/getUserData", OK + ",'friendType':'1'" + PROFILE,
			() => m_CallBack.Req_UserInfoNet_GetUserData(result, work)));
		Assert.Equal(new object[] { "Ann", "AB12CD", "hello", 350L, false, true, true, true, 40L, "Red Fox", 5L, 3L, 1200L, 45L, 20140701120000L },
			new object[] { work.m_UserName, work.m_OpenUserId, work.m_UserComment, work.m_SupportPowerValue, work.m_IsFriend, work.m_IsFriendRequest, work.m_IsUnion,
				work.m_IsMyUnionMember, work.m_UnionId, work.m_UnionName, work.m_UnionEmblemId, work.m_MagicStoneCount, work.m_GoldCount, work.m_MaterialCount,
				work.m_LastUpdateTime });
		Assert.Equal(new[] { false, false, true, false, false }, work.m_Param_WAC.Select(w => w != null).ToArray());
		Assert.NotEqual("hello", ComUser.UserComment);

		Assert.Equal("Friend/friendRequest {\"requestUserId\":\"2000\",\"status\":\"1\"}", Net("Friend/friendRequest", OK, () => m_CallBack.Req_UserInfoNet_FriendRequest(result, work, true)));
		Assert.Equal("Friend/friendRequestApproval {\"approvalUserId\":\"2000\",\"status\":\"2\"}",
			Net("Friend/friendRequestApproval", OK, () => m_CallBack.Req_UserInfoNet_FriendAccept(result, work, false)));
		Assert.Equal("Friend/releaseFriend {\"releaseUserId\":[\"2000\"]}", Net("Friend/releaseFriend", OK, () => m_CallBack.Req_UserInfoNet_FriendRelease(result, work)));

		work.m_UserId = 1000;
		Net("user/getUserData", OK + ",'friendType':'2'" + PROFILE, () => m_CallBack.Req_UserInfoNet_GetUserData(result, work));
		Assert.False(work.m_IsFriend || work.m_IsFriendRequest || work.m_IsMyUnionMember);
		Assert.Equal("hello", ComUser.UserComment);
		work.m_UserComment = "back soon";
		Assert.Equal("user/editUserProfile {\"profile\":\"back soon\"}", Net("user/editUserProfile", OK, () => m_CallBack.Req_UserInfoNet_SetUserComment(result, work)));
		Assert.Equal("user/editUserName {\"userName\":\"Neo\"}", Net("user/editUserName", OK, () => m_CallBack.Req_UserInfoNet_ChangeName(result, work, "Neo")));
		Assert.True(result.issuccess);

		Net("user/editUserName", "'sc':'-20918','em':'ng word'", () => m_CallBack.Req_UserInfoNet_ChangeName(result, work, "Bad"));
		Assert.False(m_Dialog || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.False(result.issuccess);
		Assert.Equal(-20918, result.result_netresultcode);
	}

	static string Friend(long id, string name, string more)
	{
		return "{'userId':'" + id + "','userName':'" + name + "','friendCount':'4','friendMax':'30','playerLevel':'12','mWeaponId':'','weaponLevel':'5'," +
			"'mCharacterId':'8','unionId':'40','unionName':'Red Fox','lastAccessDate':'2014-07-01 12:00:00'" + more + "}";
	}

	// The friend list's three tabs (friends, received and sent requests) fill the one list from their actions,
	// the received tab taking the notice mark from the server; a refusal and a release send the chosen player as the
	// list passes them; the friend search sends the public id and shows the player found, and a player not found is
	// quiet (the search says so itself).
	[Fact]
	public void FriendList_TabsFillTheListAndTheRowButtonsAndSearchSendTheChosenPlayer()
	{
		VillageInfoNetFriendList list = new VillageInfoNetFriendList(VillageInfoFriendMainMenuDisp.PANEL_MAX);
		Assert.StartsWith("Friend/getFriendList ", Net("Friend/getFriendList", OK + ",'friendList':[" + Friend(77, "Ann", ",'favorite':'1','weaponRank':'3'") + "," +
			Friend(78, "Bob", ",'favorite':'0'") + "]", list, NetListUserData.eTYPE.FRIEND_LIST));
		NetListUserData ann = list.UserList[0];
		Assert.Equal(2, list.UserListNum);
		Assert.Equal(new object[] { NetListUserData.eTYPE.FRIEND_LIST, 77L, "Ann", 4, 30, 12, -1, 5, 3, 8, 40L, "Red Fox", 1, true },
			new object[] { ann.m_DataType, ann.m_UserId, ann.m_UserName, ann.m_FriendNum, ann.m_FriendMax, ann.m_PlayerLevels, ann.m_WeaponNo, ann.m_WeaponLevel,
				ann.m_WeaponRank, ann.m_CharaNo, ann.m_UnionId, ann.m_UnionName, ann.m_Favorite, ann.m_NoticeFlg });

		Assert.StartsWith("Friend/getReceiveFriendRequestList ", Net("Friend/getReceiveFriendRequestList", OK + ",'requestList':[" + Friend(88, "Cid", ",'noticeFlg':'0'") + "]",
			list, NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT));
		Assert.Equal(1, list.UserListNum);
		Assert.Equal(new object[] { NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT, 88L, false, -1L },
			new object[] { list.UserList[0].m_DataType, list.UserList[0].m_UserId, list.UserList[0].m_NoticeFlg, list.UserList[1].m_UserId });
		Assert.StartsWith("Friend/getSendFriendRequestList ", Net("Friend/getSendFriendRequestList", OK + ",'requestList':[]", list, NetListUserData.eTYPE.FRIEND_REQUEST_LIST));
		Assert.Equal(0, list.UserListNum);

		Assert.Equal("Friend/friendRequestApproval {\"approvalUserId\":\"88\",\"status\":\"2\"}",
			Net("Friend/friendRequestApproval", OK, new ComNetReqFriendRequestApproval(), 88L, (int)ComNetReqFriendRequestApproval.ePARAM.REFUSAL));
		Assert.Equal("Friend/releaseFriend {\"releaseUserId\":[\"77\"]}", Net("Friend/releaseFriend", OK, new ComNetReqFriendDelete(), 77L));

		FriendSearchTool.FriendSearchWorkData found = new FriendSearchTool.FriendSearchWorkData { m_OpenUserId = "AB12CD" };
		CallBackResultData result = new CallBackResultData();
		Assert.Equal("user/searchFriend {\"openId\":\"AB12CD\"}", Net("user/searchFriend", OK + ",'userId':'99','name':'Zed','level':'12'," +
			"'lastAccessDate':'2014-07-01 12:00:00','unionType':'2','friendType':'1'", () => m_CallBack.Req_FriendSearchNet_Search(result, found)));
		Assert.Equal(new object[] { 99L, "Zed", 12L, 20140701120000L, true, false, false, true },
			new object[] { found.m_UserId, found.m_UserName, found.m_UserLevel, found.m_LastUpdateTime, found.m_IsUnion, found.m_IsMyUnionMember, found.m_IsFriend,
				found.m_IsFriendRequest });

		Net("user/searchFriend", "'sc':'-21401','em':'no such player'", () => m_CallBack.Req_FriendSearchNet_Search(result, found));
		Assert.False(m_Dialog || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest());
		Assert.False(result.issuccess);
		Assert.Equal(-21401, result.result_netresultcode);
	}

	// The SNS window reads the current event (no event id: no event, the window says so); the reward after a post
	// sends the event and the service (1 Twitter, 2 Facebook) as the window passes them, and a reward already taken comes
	// back as its own code. A Facebook link here reaches nobody: the login answers failed (the link window's "could not
	// link") and nobody is logged in, which keeps the post button on the link step.
	[Fact]
	public void Sns_EventAndRewardAreSentAsTheWindowPassesThemAndAFacebookLinkReportsFailed()
	{
		VillageSnsNetGetInfo info = new VillageSnsNetGetInfo();
		Assert.StartsWith("Sns/getSns ", Net("Sns/getSns", OK + ",'snsEventId':'7','startDt':'2014-07-01 00:00:00','endDt':'2014-07-31 23:59:59','eventKind':'2'," +
			"'eventText':'Tweet it','postText':'#game','postTextFree':'Come play','twitterCount':'0','facebookCount':'1','rewardKind':'5','rewardValue':'0','rewardCount':'50'", info));
		SnsInfo sns = info.SnsInfo;
		Assert.Equal(new object[] { 7, 20140701000000L, 20140731235959L, (short)2, "#game", "Come play", (short)0, (short)1, 5, 50 },
			new object[] { sns.snsEventId, sns.startDt, sns.endDt, sns.eventKind, sns.postTextFixed, sns.postTextFree, sns.twitterCount, sns.facebookCount,
				sns.rewardKind, sns.rewardCount });

		VillageSnsNetGetReward reward = new VillageSnsNetGetReward();
		Assert.Equal("Sns/snsReward {\"snsEventId\":\"7\",\"eventKind\":\"1\"}", Net("Sns/snsReward", OK, reward, sns.snsEventId, (short)1));
		Assert.True(reward.ChkSuccess());
		Net("Sns/snsReward", "'sc':'-20951','em':'received'", reward, sns.snsEventId, (short)2);
		Assert.True(reward.ChkError());
		Assert.Equal((int)NetworkDefine.eRetCodeValue.SNS_REWARD_ALREADY, reward.ResultCode);
		Net("Sns/getSns", OK, info);
		Assert.Null(info.SnsInfo);

		RalvevanFacebook facebook = RalvevanFacebook.Instance;
		try
		{
			int login = RalvevanFacebook.LOGIN_STATUS_NONE;
			facebook.StartLogIn(r => login = r);
			Assert.True(GameStart.RunUntil(() => login != RalvevanFacebook.LOGIN_STATUS_NONE, 2));
			Assert.Equal(RalvevanFacebook.LOGIN_STATUS_FAILED, login);
			Assert.StartsWith("LoginCallback : Error Response", RalvevanFacebook.LastResponse);
			Assert.False(facebook.IsLogIn());
		}
		finally
		{
			UnityEngine.Object.Destroy(facebook.gameObject);
			RalvevanFacebook.Destroy();
			Application.RunFrames(1);
		}
	}
}
