/*
 * Runs the free union-battle room screen as a frame-driven step machine. ContMain is called once
 * per frame. It applies any pending StepReq and dispatches to one handler, and each network
 * handler sends its request on its first frame and then polls ChkSuccess, ChkFailed and ChkError.
 * Handlers change steps only by writing StepReq, so a change takes effect on the next ContMain
 * call. Inside CONT_ROOM_MAIN, the room info, entry and remove requests are driven by flags and
 * share m_CntAccess as their first-call counter. The exit step fades out and then asks VillageMain
 * for the battle or map scene.
 */
using UnityEngine;
/// <summary>
/// Posts a cancel for one room. Request must receive the room id as a boxed long in args[0],
/// because the explicit (long) unboxing cast requires exactly that type.
/// </summary>
public class VillageBtlFreeUnionNetReqRoomRemove : NetBase {
	private VillageBtlFreeUnionMain	m_Parent;
	public	VillageBtlFreeUnionNetReqRoomRemove( VillageBtlFreeUnionMain parent ){
		m_Parent = parent;
	}
	/// <summary>
	/// Builds the endpoint from the common base URL and sends the current user id with the room id.
	/// </summary>
	protected override void DoRequest( params object[] args ){
		SetAction( HttpAdrData.GetCommonUrl() + "roomUnionBattle/cancelRoom" );
		//ユーザーID
		AddParam("userId", ComUser.UserId.ToString() );
		AddParam("roomId", ((long)args[0]).ToString() );
	}
	/// <summary>
	/// All three result handlers are empty, so the outcome is seen only through the caller polling
	/// ChkSuccess, ChkFailed and ChkError.
	/// </summary>
	protected override void DoDidSuccess( LitJson.JsonData jdata ){
	}
	protected override void DoDidError( LitJson.JsonData jdata ){
	}
	protected override void DoDidFailure(){
	}
}
/// <summary>
/// Same request shape as the cancel class but aimed at the startSoon endpoint; it is sent from the
/// ACCESS_REQ_SOON_START step with m_SelectRoomId.
/// </summary>
public class VillageBtlFreeUnionNetReqStartSoon : NetBase {
	private VillageBtlFreeUnionMain	m_Parent;
	public	VillageBtlFreeUnionNetReqStartSoon( VillageBtlFreeUnionMain parent ){
		m_Parent = parent;
	}
	protected override void DoRequest( params object[] args ){
		SetAction( HttpAdrData.GetCommonUrl() + "roomUnionBattle/startSoon" );
		//ユーザーID
		AddParam("userId", ComUser.UserId.ToString() );
		AddParam("roomId", ((long)args[0]).ToString() );
	}
	protected override void DoDidSuccess( LitJson.JsonData jdata ){
	}
	protected override void DoDidError( LitJson.JsonData jdata ){
	}
	protected override void DoDidFailure(){
	}
}
/// <summary>
/// One room slot. A room id or user id of -1 and a null name are the unset values.
/// </summary>
public class VillageBtlFreeUnionRoomData
{
	public long m_RoomId = -1;
	public string m_UserName = null;
	public long m_UserId = -1;
}
/// <summary>
/// Four parallel arrays of 20 entries each: index i across all four arrays describes the same user
/// slot.
/// </summary>
public class VillageBtlFreeUnionUserList
{
	public string[] m_UserName	= null;
	public long[] m_UserId		= null;
	public int[] m_Rane			= null;
	public int[] m_Depth		= null;
	public VillageBtlFreeUnionUserList()
	{
		m_UserName = new string[20];
		m_UserId = new long[20];
		m_Rane = new int[20];
		m_Depth = new int[20];
		SetClear();
	}

	/// <summary>
	/// Resets all 20 slots in place to an empty name and -1 for the id and both numbers, reusing
	/// the arrays allocated in the constructor.
	/// </summary>
	public void SetClear()
	{
		for( int i = 0; i < 20; i++ )
		{
			m_UserName[i] = string.Empty;
			m_UserId[i] = -1;
			m_Rane[i] = -1;
			m_Depth[i] = -1;
		}
	}

}
public class VillageBtlFreeUnionMain
{
	/// <summary>
	/// Within this class, only START is acted on (in ContRoomMain); NONE is the reset value.
	/// </summary>
	public enum eInputType
	{
		NONE,
		START,
		NUM,
	};
	//===============================================================================
	//
	//===============================================================================
	public enum eStep
	{
		INIT_START = 0,				//初期化入口
		ACCESS_GET_ROOM,			//ルーム情報取得
		CONT_MENU_MAIN,				//メニューメイン
		ACCESS_REQ_CRE_ROOM,		//ルーム構築要求
		CONT_ROOM_MAIN,				//ルーム操作メイン
		CONT_ERROR_MAIN,			//エラーメイン
		ACCESS_REQ_SOON_START,		//スタート要求アクセス
		EXIT_ALL,

		NUM,
	};
	//===============================================================================
	//
	//===============================================================================
	public	const	int ROOM_MAX = 10;
	public	const	int PRESS_TIME = 1;

	//===============================================================================
	//
	//===============================================================================
	private	VillageMain						m_Main;
	private	VillageBtlFreeUnionNetGetRoomList		m_NetGetRoomList;
	private	VillageBtlFreeUnionNetReqCreRoom			m_NetReqCreRoom;
	private	VillageBtlFreeUnionNetGetRoomInfo			m_NetGetRoomInfo;
	private	VillageBtlFreeUnionNetReqRoomEntry			m_NetReqRoomEntry;
	private	VillageBtlFreeUnionNetReqRoomRemove			m_NetReqRoomRemove;
	private VillageBtlFreeUnionNetReqStartSoon			m_NetReqStartSoon;

	/// <summary>
	/// m_Step is the step being run. m_StepReq is the requested next step, which ContMain copies
	/// into m_Step at the start of the following frame.
	/// </summary>
	private	eStep									m_Step = eStep.INIT_START;
	private	eStep									m_StepReq = eStep.INIT_START;
	private	eInputType								m_InputType = eInputType.NONE;
	private	VillageBtlFreeUnionRoomData[]				m_RoomData = null;
	private	VillageBtlFreeUnionUserList[]				m_RoomUserList = null;
	/// <summary>
	/// -1 means no room chosen; once ContMenuMain sees a value of 0 or more, it moves to the room
	/// step.
	/// </summary>
	private	long									m_SelectRoomId = -1;
	private	string									m_ErrorMessage = null;
	/// <summary>
	/// Frame counter within the current step. It is reset to -1 on a step change and then advanced,
	/// so each handler's first frame sees 0.
	/// </summary>
	private	int										m_CntStep = -1;
	/// <summary>
	/// First-call counter for the room sub-requests. Each sub-request resets it to 0 on success so
	/// the next queued request sends on its first call.
	/// </summary>
	private	int										m_CntAccess = 0;
	private	bool									m_EndReq = false;
	private	bool									m_RoomCreReq = false;
	private	bool									m_RoomInfoReq = false;
	private	bool									m_RoomEntryReq = false;
	private	bool									m_RoomRemoveReq = false;

	private long									m_RoomUserId = -1;
	private	int										m_SelectTeamNo = -1;
	private int										m_SelectRaneNo = -1;

	private bool									m_BattleStartReq = false;
	private long									m_BtlDateTime = -1;
	/// <summary>
	/// Room the user has joined, or -1. Leaving the room step uses it to choose between exiting and
	/// reloading the room list.
	/// </summary>
	private long									m_EntryRoomId = -1;

	//===============================================================================
	//
	//===============================================================================
	public VillageBtlFreeUnionMain( VillageMain main )
	{
		m_Main = main;

		m_NetGetRoomList = new VillageBtlFreeUnionNetGetRoomList( this );
		m_NetReqCreRoom = new VillageBtlFreeUnionNetReqCreRoom( this );
		m_NetGetRoomInfo = new VillageBtlFreeUnionNetGetRoomInfo( this );
		m_NetReqRoomEntry = new VillageBtlFreeUnionNetReqRoomEntry( this );
		m_NetReqRoomRemove = new VillageBtlFreeUnionNetReqRoomRemove( this );
		m_NetReqStartSoon = new VillageBtlFreeUnionNetReqStartSoon( this );

		m_RoomData = new VillageBtlFreeUnionRoomData[ROOM_MAX];
		// Two user lists, indexed by team number as passed to GetUserList.
		m_RoomUserList = new VillageBtlFreeUnionUserList[2];

		for( int i = 0; i < ROOM_MAX; i++ ){
			m_RoomData[i] = new VillageBtlFreeUnionRoomData();
		}

		for( int i = 0; i < 2; i++ )
		{
			m_RoomUserList[i] = new VillageBtlFreeUnionUserList();
		}

	}

	public eStep Step
	{
		get { return m_Step; }
		set { m_Step = value; }
	}

	public eStep StepReq
	{
		get { return m_StepReq; }
		set { m_StepReq = value; }
	}

	public long SelectRoomId
	{
		get { return m_SelectRoomId; }
		set { m_SelectRoomId = value; }
	}

	public long RoomUserId
	{
		get { return m_RoomUserId; }
		set { m_RoomUserId = value; }
	}

	public long BtlDateTime
	{
		get { return m_BtlDateTime; }
		set { m_BtlDateTime = value; }
	}

	public long EntryRoomId
	{
		get { return m_EntryRoomId; }
		set { m_EntryRoomId = value; }
	}

	public int SelectTeamNo
	{
		get { return m_SelectTeamNo; }
	}

	public bool BattleStartReq
	{
		get { return m_BattleStartReq; }
		set { m_BattleStartReq = value; }
	}

	//===============================================================================
	/*!
	 *@breaf	シーン切り替わり前呼び出し
	*/
	//===============================================================================
	public void ContChangeScene()
	{
	}
	//===============================================================================
	/*!
	 *@breaf	メイン処理
	*/
	//===============================================================================
	public void ContMain()
	{
		// Step changes are applied here rather than where StepReq is written. For example, a
		// handler that sets StepReq to EXIT_ALL keeps running for the rest of that frame, and
		// ContExitWait sees m_CntStep == 0 on the next frame.
		if( Step != StepReq ){
			Step = StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount( ref m_CntStep, 1 );

		switch( Step ){
			case eStep.INIT_START: InitStart(); break;
			case eStep.ACCESS_GET_ROOM: ContAccessGetRoom(); break;
			case eStep.CONT_MENU_MAIN: ContMenuMain(); break;
			case eStep.ACCESS_REQ_CRE_ROOM: ContAccessReqCreRoom(); break;
			case eStep.CONT_ROOM_MAIN: ContRoomMain(); break;
			case eStep.CONT_ERROR_MAIN: ContErrorMain(); break;
			case eStep.ACCESS_REQ_SOON_START: ContAccessReqSoonStart(); break;
			case eStep.EXIT_ALL: ContExitWait(); break;
		}
	}
	//===============================================================================
	/*!
	 *@breaf	初期化入口
	 *@return
	*/
	//===============================================================================
	private void InitStart()
	{
		// INIT_START + 1 is ACCESS_GET_ROOM, so initialisation goes straight to fetching the room
		// list.
		StepReq = eStep.INIT_START + 1;
		m_InputType = eInputType.NONE;
		m_EntryRoomId = -1;
		m_Main.SetModelDisp( false );
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContExitWait()
	{
		// The fade-out starts only on the step's first frame, and the step then waits on
		// ChkFadeOut every frame until the fade completes.
		if( m_CntStep == 0 ){
			Fader.StartFadeOut();
		}

		if( Fader.ChkFadeOut() == false ){
			return;
		}

		// Both steps are reset before the scene request so that the next use of this object starts
		// again from INIT_START.
		Step = eStep.INIT_START;
		StepReq = eStep.INIT_START;
		m_CntStep = -1;

		// This flag was set in ContRoomMain after ComBattle was filled, so only that path leads to
		// the battle scene.
		if (m_BattleStartReq)
		{
			m_Main.SetVilSceneReq(VillageMain.eVilScene.BATTLE);
		}
		else
		{
			m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
		}

	}

	//===============================================================================
	//
	//===============================================================================
	private void ContMenuMain()
	{
		// Clears the pending requests on entry so stale values from an earlier visit do not
		// immediately leave the menu again.
		if( m_CntStep == 0 ){
			m_SelectRoomId = -1;
			m_EndReq = false;
			m_RoomCreReq = false;

			// The fade-in runs only if the screen is currently faded out, so arriving without a
			// fade skips it.
			if( Fader.ChkFadeOut() ){
				Fader.StartFadeIn();
			}
		}

		if( m_RoomCreReq ){
			StepReq = eStep.ACCESS_REQ_CRE_ROOM;
		}
		if( m_SelectRoomId >= 0 ){
			StepReq = eStep.CONT_ROOM_MAIN;
		}
		// The checks are ordered so that, when several are set in the same frame, the end request
		// wins over a room selection, which wins over room creation.
		if( m_EndReq ){
			StepReq = eStep.EXIT_ALL;
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContErrorMain()
	{
		// The error screen only waits for an end request. The message is kept in m_ErrorMessage by
		// the request that failed.
		if( m_CntStep == 0 ){
			m_EndReq = false;
			if( Fader.ChkFadeOut() ){
				Fader.StartFadeIn();
			}
		}

		if( m_EndReq  ){
			StepReq = eStep.EXIT_ALL;
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContRoomMain()
	{
		// On entry the room info fetch is queued and all other room requests, the selected team
		// and lane, and the battle flag are cleared.
		if( m_CntStep == 0 ){
			m_InputType = eInputType.NONE;
			m_RoomInfoReq = true;
			m_RoomEntryReq = false;
			m_RoomRemoveReq = false;
			m_EndReq = false;
			m_BattleStartReq = false;

			m_CntAccess = 0;
			m_SelectTeamNo = -1;
			m_SelectRaneNo = -1;

			if( Fader.ChkFadeOut() ){
				Fader.StartFadeIn();
			}
		}

		// The three sub-requests can run in the same frame, each gated by its own flag and
		// clearing that flag on success.
		if( m_RoomInfoReq ){
			ContAccessRoomInfo();
		}

		if( m_RoomEntryReq ){
			ContAccessRoomEntryReq();
		}

		if( m_RoomRemoveReq ){
			ContAccessRoomRemoveReq();
		}

		// START takes priority over an end request, which takes priority over a battle start.
		if( m_InputType == eInputType.START ){
			StepReq = eStep.ACCESS_REQ_SOON_START;
		}
		else if( m_EndReq ){
			// A user who has joined a room leaves the screen; otherwise the room list is fetched
			// again.
			if( m_EntryRoomId >= 0 ){
				StepReq = eStep.EXIT_ALL;
			}
			else{
				StepReq = eStep.ACCESS_GET_ROOM;
			}
		}
		else if( m_BattleStartReq )
		{
			// When the room's user id equals the local user, team 0 is forced; otherwise the team
			// chosen through SetRoomInfoData is kept.
			if (RoomUserId == ComUser.UserId)
			{
				m_SelectTeamNo = 0;
			}
			// ComBattle is filled before EXIT_ALL, and the EXIT_ALL step then requests the battle
			// scene because m_BattleStartReq is still true.
			ComBattle.BattleType = ComBattle.eBattleType.UNION;
			ComBattle.RoomId = m_EntryRoomId;
			ComBattle.TeamNo = m_SelectTeamNo;
			ComBattle.UnionBattleTime = m_BtlDateTime;
			StepReq = eStep.EXIT_ALL;
		}
	}
	//===============================================================================
	//
	//===============================================================================
	private void ContAccessGetRoom()
	{
		// m_EntryRoomId is cleared before the list request, so a value of 0 or more at success can
		// only have come through the EntryRoomId setter while the request was pending.
		if( m_CntStep == 0 ){
			m_EntryRoomId = -1;
			m_NetGetRoomList.Request();
		}

		if( m_NetGetRoomList.ChkSuccess() ){
			if( m_EntryRoomId >= 0 ){
				m_SelectRoomId = m_EntryRoomId;

				StepReq = eStep.CONT_ROOM_MAIN;
			}
			else{
				StepReq = eStep.CONT_MENU_MAIN;
			}
		}
		else if( m_NetGetRoomList.ChkFailed() ){
			// Both failure and error go to the shared error page; no retry is attempted.
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRoomList.ResultCode, m_NetGetRoomList.ErrorMessage, true );
		}
		else if( m_NetGetRoomList.ChkError() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRoomList.ResultCode, m_NetGetRoomList.ErrorMessage, true );
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContAccessReqCreRoom()
	{
		if( m_CntStep == 0 ){
			// The time string from GetServerClockAddSec(350) is the only argument passed with the
			// room-creation request.
			string stTime = ComUpdate.Instance.GetServerClockAddSec( 350 );

			m_NetReqCreRoom.Request( stTime );
		}

		if( m_NetReqCreRoom.ChkSuccess() ){
			StepReq = eStep.ACCESS_GET_ROOM;
		}
		else if( m_NetReqCreRoom.ChkFailed() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqCreRoom.ResultCode, m_NetReqCreRoom.ErrorMessage, true );
		}
		else if( m_NetReqCreRoom.ChkError() ){
			// Only result code -20608 is handled in place, by showing this screen's error step
			// with the server message; any other code uses the shared error page.
			if( m_NetReqCreRoom.ResultCode == -20608 ){
				m_ErrorMessage = m_NetReqCreRoom.ErrorMessage;

				StepReq = eStep.CONT_ERROR_MAIN;
			}
			else{
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqCreRoom.ResultCode, m_NetReqCreRoom.ErrorMessage, true );
			}
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContAccessRoomInfo()
	{
		// This uses m_CntAccess rather than m_CntStep because a request queued later in
		// CONT_ROOM_MAIN runs after m_CntStep has passed 0.
		if( m_CntAccess == 0 ){
			m_NetGetRoomInfo.Request( m_SelectRoomId );
		}
		Utility.AddCount( ref m_CntAccess, 1 );

		if( m_NetGetRoomInfo.ChkSuccess() ){
			m_RoomInfoReq = false;
			m_CntAccess = 0;
		}
		else if( m_NetGetRoomInfo.ChkFailed() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRoomInfo.ResultCode, m_NetGetRoomInfo.ErrorMessage, true );
		}
		else if( m_NetGetRoomInfo.ChkError() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRoomInfo.ResultCode, m_NetGetRoomInfo.ErrorMessage, true );
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContAccessRoomEntryReq()
	{
		if( m_CntAccess == 0 ){
			m_NetReqRoomEntry.Request( m_SelectRoomId, m_SelectTeamNo, m_SelectRaneNo );
		}
		Utility.AddCount( ref m_CntAccess, 1 );

		if( m_NetReqRoomEntry.ChkSuccess() ){
			// Entry success records the joined room, which later makes an end request exit the
			// screen instead of reloading the list.
			m_EntryRoomId = m_SelectRoomId;
			m_RoomEntryReq = false;
			m_CntAccess = 0;
		}
		else if( m_NetReqRoomEntry.ChkFailed() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqRoomEntry.ResultCode, m_NetReqRoomEntry.ErrorMessage, true );
		}
		else if( m_NetReqRoomEntry.ChkError() ){
			// As with room creation, -20608 is routed to the local error step, and all other
			// errors go to the shared error page.
			if( m_NetReqRoomEntry.ResultCode == -20608 ){
				m_ErrorMessage = m_NetReqRoomEntry.ErrorMessage;

				StepReq = eStep.CONT_ERROR_MAIN;
			}
			else{
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqRoomEntry.ResultCode, m_NetReqRoomEntry.ErrorMessage, true );
			}
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContAccessRoomRemoveReq()
	{
		if( m_CntAccess == 0 ){
			m_NetReqRoomRemove.Request( m_SelectRoomId );
		}
		Utility.AddCount( ref m_CntAccess, 1 );

		if( m_NetReqRoomRemove.ChkSuccess() ){
			m_RoomRemoveReq = false;
			m_CntAccess = 0;
			// After a successful cancel, control returns to the room list, which is fetched again.
			StepReq = eStep.ACCESS_GET_ROOM;
		}
		else if( m_NetReqRoomRemove.ChkFailed() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqRoomRemove.ResultCode, m_NetReqRoomRemove.ErrorMessage, true );
		}
		else if( m_NetReqRoomRemove.ChkError() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqRoomRemove.ResultCode, m_NetReqRoomRemove.ErrorMessage, true );
		}
	}

	//===============================================================================
	//
	//===============================================================================
	private void ContAccessReqSoonStart()
	{
		if( m_CntStep == 0 ){
			// The request is sent once on entry and the step then polls it. On success,
			// CONT_ROOM_MAIN is re-entered, which resets its flags and re-fetches room info.
			m_NetReqStartSoon.Request( m_SelectRoomId );
		}

		if( m_NetReqStartSoon.ChkSuccess() ){
			StepReq = eStep.CONT_ROOM_MAIN;
		}
		else if( m_NetReqStartSoon.ChkFailed() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqStartSoon.ResultCode, m_NetReqStartSoon.ErrorMessage, true );
		}
		else if( m_NetReqStartSoon.ChkError() ){
			SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetReqStartSoon.ResultCode, m_NetReqStartSoon.ErrorMessage, true );
		}
	}

	//===============================================================================
	//
	//===============================================================================
	public VillageBtlFreeUnionRoomData GetRoomData( int room_no )
	{
		// Only the upper bound is checked; a room_no of 10 or more gives null.
		if( room_no >= ROOM_MAX ) return( null );

		return( m_RoomData[room_no] );
	}
	//===============================================================================
	//
	//===============================================================================
	public VillageBtlFreeUnionUserList GetUserList( int team_no ){
		// team_no indexes the two-entry list array directly.
		return( m_RoomUserList[team_no] );
	}
	//===============================================================================
	//
	//===============================================================================
	public void SetRoomInfoData( int team_no, int rane_no )
	{
		// The team and lane are stored for the next entry request.
		m_SelectTeamNo = team_no;
		m_SelectRaneNo = rane_no;
	}

	//===============================================================================
	//
	//===============================================================================
	public void ContGuiMain()
	{
	}
}
