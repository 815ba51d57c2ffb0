/*
 * Drives the arena opponent-selection screen inside the village as a state machine advanced once
 * per frame. It loads the referenced item assets, then requests the opponent list for the stored
 * rank event. It then shows a unit selection window, a confirm window for the chosen opponent, and
 * unit-status or user-profile dialogs. It leaves either to a requested jump scene, into an arena
 * battle, or back to the previous village scene. Static fields filled by SetInitParam carry the
 * arena settings into each instance and are read when confirming and starting a battle. ContMain
 * must run every frame: it applies step requests, runs the step, then ticks and draws the open
 * windows, while ContGuiMain forwards the GUI pass.
 */
using System.Collections.Generic;
using UnityEngine;

public class VillageArenaMain
{
	/// <summary>
	/// Durations passed to the confirm window's WindowOpen and WindowClose calls.
	/// </summary>
	const float WIN_OPEN_TIME  = 0.15f;
	const float WIN_CLOSE_TIME = 0.15f;

	//==========================================================
	//	別Workの定義
	private static LayoutParam_WeaponAndChara[] s_ArenaOrgaList = new LayoutParam_WeaponAndChara[5];
	/// <summary>
	/// Shared arena top state whose current_organize_pageindex picks the player's own team page;
	/// paging in the confirm window writes to this same object rather than to a local copy.
	/// </summary>
	private static ArenaTopTool.ArenaTopWorkData s_ArenaTopWorkData = null;
	/// <summary>
	/// Sent as the only argument of the opponent list request and copied into ComBattle when a
	/// battle starts.
	/// </summary>
	private static int s_ArenaRankEventId = -1;
	private static int s_ArenaOrgaPageIndex = -1;
	private static int s_ArenaBgmId = -1;
	/// <summary>
	/// StepOpponentsConfirm reads indexes 0 to 5 as three pairs when START is pressed, so the array
	/// needs at least six entries by then.
	/// </summary>
	private static long[] s_ArenaRegulationList = null;
	private static int s_ArenaCategory = 0;//0＝個人／1＝隊
	//==========================================================

	public enum eSTEP {
		NONE = 0,

		INIT,
		EXIT,

		IDLE,
		OPPONENTS_NET_LOAD,
		OPPONENTS_SELECT,
		OPPONENTS_CONFIRM,
		OPPONENTS_INFO_DISP,
		OPPONENTS_USER_INFO_DISP,

		NUM,
	}
	private enum eStepInit {
		ASSET_INIT = 0,
		ASSET_LOAD,
	}
	private enum eStepOpponentsNetLoad {
		NET_LOAD = 0,
		ERR_WAIT,

		INIT_MENU,
		START_MENU,
	}
	const int STEP_SUB_EXIT = 9999;

	//--------------------------------------------------
	private VillageMain m_VillageMain = null;

	/// <summary>
	/// m_Step is the running step and m_StepReq the requested one; a request is applied only at the
	/// top of the next ContMain, so the step that sets it finishes the current frame unchanged.
	/// </summary>
	private eSTEP m_Step    = eSTEP.INIT;
	private eSTEP m_StepReq = eSTEP.INIT;

	/// <summary>
	/// Frames spent in the current step; it restarts at -1 on each change so that after the
	/// count-up in ContMain the first frame reads 0, which IsFirstStep tests.
	/// </summary>
	private int m_StepCnt = -1;
	private eSTEP m_StepRet = eSTEP.NONE;
	/// <summary>
	/// Sub-state inside a step, read through eStepInit, eStepOpponentsNetLoad or plain counters
	/// depending on the step; -1 is set by SetStepSubAlert for an unexpected value.
	/// </summary>
	private int m_StepSub = 0;
	/// <summary>
	/// Set only when START is confirmed, so that StepExit routes to the battle scene instead of the
	/// previous scene.
	/// </summary>
	private bool m_ToBattleFg = false;

	/// <summary>
	/// Index of the chosen opponent in the fetched list; m_SelectUnitIdx below is a slot within
	/// that opponent's team.
	/// </summary>
	private int m_SelectUserIdx = 0;
	private int m_SelectUnitIdx = 0;

	private ComReferenceItemUnitLayout2 m_RefItemData = null;

	private ComDisp2DSelUnitWindow m_SelWindow = null;
	private VillageArenaDispConfirm m_DispConfirm = null;
	private ComDisp2DInfoUser m_DispInfoUser = null;
	private VillageArenaNetGetOpponensList m_NetGetOpponentsList = null;

	//--------------------------------------------------
	public VillageArenaMain( VillageMain main )
	{
		m_VillageMain = main;
		m_NetGetOpponentsList = new VillageArenaNetGetOpponensList();

	}

	//--------------------------------------------------
	public static void SetInitParam(ArenaTopTool.ArenaTopWorkData a_arena_topworkdata,
		int a_arena_rankevent_id, int a_orga_pageindex, int a_arena_bgm_id,
		long[] a_regulation_list, LayoutParam_WeaponAndChara[] a_arena_orga_list,int a_arena_category)
	{
		//登録
		for (int i = 0; i < s_ArenaOrgaList.Length; ++i)
		{
			// Every slot is cleared first, so slots beyond a shorter input list, or all slots when
			// the input is null, end as null instead of keeping entries from an earlier call.
			s_ArenaOrgaList[i] = null;
			if (a_arena_orga_list != null && i < a_arena_orga_list.Length &&
				a_arena_orga_list[i] != null)
			{
				s_ArenaOrgaList[i] = new LayoutParam_WeaponAndChara();
				s_ArenaOrgaList[i].Copy(a_arena_orga_list[i]);
			}
		}
		s_ArenaRankEventId = a_arena_rankevent_id;
		s_ArenaOrgaPageIndex = a_orga_pageindex;
		s_ArenaBgmId = a_arena_bgm_id;
		// The caller's array reference is stored as is.
		s_ArenaRegulationList = a_regulation_list;
		s_ArenaTopWorkData = a_arena_topworkdata;
		s_ArenaCategory = a_arena_category;
	}

	//--------------------------------------------------
	public void ContChangeScene()
	{
		// Ends the reference started in StepInit; if StepExit already ran, m_RefItemData is null
		// and this is skipped.
		if( m_RefItemData != null && m_RefItemData.DataReferenceItem != null )
		{
			DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
		}

		m_DispInfoUser = null;
		m_RefItemData = null;

		m_NetGetOpponentsList = null;
		m_SelWindow = null;
		m_VillageMain = null;

		// The explicit garbage collection runs only on Android.
		if( AppEnv.ChkAndroid() )
		{
			UnityTool.GC_Collect( GetType().FullName, false );
		}
	}

	//--------------------------------------------------
	public void ContMain()
	{
		//NP通信やオプション変更など強制移動
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		// A pending error-page jump overrides every step: StepExit runs at once, tearing down the
		// windows and requesting the jump scene.
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			StepExit();
			return;
		}

		// Applying the request here resets the counter, so the new step sees IsFirstStep on this
		// very frame.
		if( m_Step != m_StepReq )
		{
			m_Step    = m_StepReq;
			m_StepCnt = -1;
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		switch( m_Step )
		{
			case eSTEP.INIT:							StepInit();								break;
			case eSTEP.EXIT:							StepExit();								break;

			case eSTEP.IDLE:							StepIdle();								break;
			case eSTEP.OPPONENTS_NET_LOAD:				StepOpponentsNetLoad();					break;
			case eSTEP.OPPONENTS_SELECT:				StepOpponentsSelect();					break;
			case eSTEP.OPPONENTS_CONFIRM:				StepOpponentsConfirm();					break;
			case eSTEP.OPPONENTS_INFO_DISP:				StepOpponentsInfoDisp();				break;
			case eSTEP.OPPONENTS_USER_INFO_DISP:			StepOpponentsUserInfoDisp();			break;
		}

		// Windows are ticked after the step logic, so one created by a step this frame is updated
		// the same frame, and ones nulled by StepExit are skipped.
		if (m_DispInfoUser != null)
		{
			m_DispInfoUser.ContMain();
		}
		if (m_DispConfirm != null)
		{
			m_DispConfirm.ContMain();
			m_DispConfirm.ContDraw();
		}
		if (m_SelWindow != null)
		{
			m_SelWindow.ContMain();
			m_SelWindow.ContDraw();
		}
	}

	public void ContGuiMain()
	{
		if (m_DispInfoUser != null)
		{
			m_DispInfoUser.ContGuiMain();
		}

		if( m_DispConfirm != null )
		{
			m_DispConfirm.ContOnGUI();
		}
		if (m_SelWindow != null)
		{
			m_SelWindow.ContOnGUI();
		}
	}

	//--------------------------------------------------
	private Layout2TouchManager TouchMgr
	{
		get{ return m_VillageMain.TouchMgr; }
	}

	//--------------------------------------------------
	private bool IsStepReq
	{
		get{ return ( m_Step != m_StepReq ); }
	}

	private bool IsFirstStep
	{
		get{ return ( m_StepCnt == 0 ); }
	}

	//---------------------------------------------------------------------------
	//	初期化
	//---------------------------------------------------------------------------
	private void StepInit()
	{
		if( IsFirstStep )
		{
			// Setup on the first frame: hide village models, reset the header, and start asset
			// preparation.
			m_VillageMain.SetModelDisp( false );
			m_VillageMain.MapMain.MapDisp2D.ResetHeaderText();
			m_StepSub = (int)eStepInit.ASSET_INIT;
		}

		if( m_StepSub == (int)eStepInit.ASSET_INIT )
		{
			// VillageMainARENAに戻るときに必要なアイテムをセット
			m_RefItemData = new ComReferenceItemUnitLayout2( ToString() );
			ComDisp2DSelUnitWindow.SetDataReferenceItem( m_RefItemData );
			VillageArenaDispConfirm.SetDataReferenceItem( m_RefItemData );

			// アイテムデータを参照
			m_RefItemData.AddRefItem();
			DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );

			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();

			m_StepSub = (int)eStepInit.ASSET_LOAD;
		}
		else if( m_StepSub == (int)eStepInit.ASSET_LOAD )
		{
			// Polled each frame until loading reports done; meanwhile the loading icon is
			// requested, and fading is disabled while a retry dialog is up.
			if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update() )
			{
				m_StepReq = eSTEP.OPPONENTS_NET_LOAD;
			}
			else
			{
				ComDispIcon.Instance.SetDispLoadingReq();
				if (AssetBundleData.RetryDialogFg)
				{
					Fader.MustDisable = true;
				}
			}
		}
		else
		{
			// Any sub-state other than the two load phases is marked invalid.
			SetStepSubAlert();
		}
	}

	private void StepExit()
	{
		// Every open window is finished and released before leaving, whichever step called this.
		if (m_DispInfoUser != null)
		{
			m_DispInfoUser.SetFinish();
			m_DispInfoUser = null;
		}
		if( m_DispConfirm != null )
		{
			m_DispConfirm.SetFinish();
			m_DispConfirm = null;
		}
		if( m_SelWindow != null )
		{
			m_SelWindow.SetFinish();
			m_SelWindow = null;
		}

		// アイテムデータ節約
		if ( m_RefItemData != null )
		{
			if( m_RefItemData.DataReferenceItem != null )
			{
				// Ending the reference and then unloading unreferenced village data frees these
				// items right away instead of at a later sweep.
				DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
				//終了したので、すぐ解放
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false );
			}
			m_RefItemData = null;
		}

		// Step state returns to INIT so that running this object again starts over with asset
		// setup.
		m_Step    = eSTEP.INIT;
		m_StepReq = eSTEP.INIT;
		m_StepCnt = -1;
		m_StepSub    = 0;

		// A pending jump request wins over a battle start, and the previous scene is the fallback.
		if( ComDisp2DJumpSceneRequest.IsRequest() )
		{
			m_VillageMain.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, (ComResume)null, false );
		}
		else if(m_ToBattleFg)
		{
			//Ingame開始で解放するが、タイミング合わせながら、先に開放する
			DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.Ingame, false);
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(GetType().FullName, false);
			m_VillageMain.VilSceneBattle = m_VillageMain.VilSceneOld;
			m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.BATTLE);
		}
		else
		{
			m_VillageMain.SetVilSceneReq( m_VillageMain.VilSceneOld, false, (ComResume)null, false );
		}
	}

	private void StepIdle()
	{
	}

	private void StepOpponentsNetLoad()
	{
		// The first frame only sends the request; polling for its result starts on the next frame.
		if( IsFirstStep ){
			//ネット通信開始要求
			m_NetGetOpponentsList.Request(new object[]{ s_ArenaRankEventId });
			m_StepSub = (int)eStepOpponentsNetLoad.NET_LOAD;
			return;
		}

		ComAlart.eButton button;

		// Success is checked before error and failure; while none holds, the connecting icon is
		// shown.
		if( m_StepSub == (int)eStepOpponentsNetLoad.NET_LOAD ){
			//ネット通信待ち
			if( m_NetGetOpponentsList.ChkSuccess() ){
				m_StepSub = (int)eStepOpponentsNetLoad.INIT_MENU;

			}else if( m_NetGetOpponentsList.ChkError() ){
				int errCode = m_NetGetOpponentsList.ResultCode;
				switch (errCode)
				{
				// For this single result code a message window is shown and the screen faded in so
				// it can be read, then ERR_WAIT waits for OK; every other code, and any failure,
				// opens the error page.
				case -21800:
					{
						ComAlart.SetNormalMWindowOk(877);
						Fader.StartFadeIn();
						m_StepSub = (int)eStepOpponentsNetLoad.ERR_WAIT;
					}
					break;
				default:
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetOpponentsList.ResultCode, m_NetGetOpponentsList.ErrorMessage, true);
					break;
				}

			}else if( m_NetGetOpponentsList.ChkFailed() ){
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetOpponentsList.ResultCode, m_NetGetOpponentsList.ErrorMessage, true);

			}else{
				ComDispIcon.Instance.SetDispConnectReq();
			}
		}else if( m_StepSub == (int)eStepOpponentsNetLoad.ERR_WAIT ){

			button = ComAlart.GetInputButton();
			switch (button)
			{
			case ComAlart.eButton.OK:
				Fader.StartFadeOutFast();
				// OK fades out quickly and leaves the screen through EXIT.
				m_StepReq = eSTEP.EXIT;
				break;
			default:
				break;
			}
		}else if( m_StepSub == (int)eStepOpponentsNetLoad.INIT_MENU ){
			// The menu is built only once the fade-out is complete; the null checks keep windows
			// created on an earlier pass instead of making new ones.
			if( Fader.ChkFadeOut() ){
				if (m_SelWindow == null)
				{
					// ユニット取得前に、VillageArena用に、アイテムデータ準備開始
					m_SelWindow = new ComDisp2DSelUnitWindow(TouchMgr, Render2DManager.eLayer.CENTER);
					m_SelWindow.InitStart();
				}
				//選択ワークを初期化
				m_SelWindow.InitOpponentsListMenu(ComOption.eWeaponSortType.HELPER, ComSortWindow.eSortType.WEP_GET, ComSortWindow.GetKindFillterType(true,true,true,true,true,true,false),
					m_NetGetOpponentsList.List );
				//混乱COMボーナス報酬対象回数
				m_SelWindow.SetArenaInfoDisp((int)ComUser.GetParamArena().m_Rank, s_ArenaCategory, m_NetGetOpponentsList.ComboNum, m_NetGetOpponentsList.ComboRate, m_NetGetOpponentsList.GetComboRestTime(), m_NetGetOpponentsList.IsComboTime());

				m_SelWindow.DispEnable = true;
				// Touch stays off here and is enabled on the first frame of OPPONENTS_SELECT,
				// after the fade-in.
				m_SelWindow.TouchEnable = false;

				if( m_DispConfirm == null )
				{
					// The confirm window's layer is one above the select window's highest layer,
					// so it draws over it.
					m_DispConfirm = new VillageArenaDispConfirm( TouchMgr, m_SelWindow.DrawLayerMax + 1 );
					m_DispConfirm.InitStart();
				}

				m_StepSub = (int)eStepOpponentsNetLoad.START_MENU;
			}
		}else if( m_StepSub == (int)eStepOpponentsNetLoad.START_MENU ){
			//フェードインを待ってから開始
			if( Fader.FadeInNow(/*OverflowCheck*/false) ){
				// Selection starts only once the fade-in has finished.
				m_StepReq = eSTEP.OPPONENTS_SELECT;
			}
		}else{
			SetStepSubAlert();
		}
	}

	private void StepOpponentsSelect()
	{
		if( IsFirstStep ){
			m_SelWindow.ResetButtonInfo();
			m_SelWindow.TouchEnable = true;
		}
		//混乱COMボーナス報酬対象回数
		m_SelWindow.SetArenaInfoDisp((int)ComUser.GetParamArena().m_Rank, s_ArenaCategory,m_NetGetOpponentsList.ComboNum, m_NetGetOpponentsList.ComboRate, m_NetGetOpponentsList.GetComboRestTime(), m_NetGetOpponentsList.IsComboTime());

		switch( m_SelWindow.SelectButtonId )
		{
			case ComDisp2DSelUnitWindow.eBUTTON.BACK:
				// Button info is reset only after FadeOutNow reports true, so BACK stays selected
				// and this check repeats each frame until the fade is done.
				if( Fader.FadeOutNow(true) ){
					m_SelWindow.ResetButtonInfo();
					m_SelWindow.DispEnable = false;
					//フェードが終わったら画面戻し
					m_StepReq = eSTEP.EXIT;
				}
				break;

			case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
				// The panel number is stored as the opponent index, and touch is disabled before
				// the step changes so no second press is taken.
				m_SelectUserIdx = m_SelWindow.SelectUnitNo;
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.TouchEnable = false;
				m_StepReq = eSTEP.OPPONENTS_CONFIRM;
				break;

			case ComDisp2DSelUnitWindow.eBUTTON.PANEL_INFO:
				m_SelectUserIdx = m_SelWindow.SelectUnitNo;
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.TouchEnable = false;
				m_StepReq = eSTEP.OPPONENTS_USER_INFO_DISP;
				break;

			default:
				// Any other pressed button is cleared and touch re-enabled, so it has no effect
				// here.
				if( m_SelWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE ){
					m_SelWindow.ResetButtonInfo();
					m_SelWindow.TouchEnable = true;
				}
				break;
		}
	}

	private void StepOpponentsConfirm()
	{
		long powerVal;
		int page;

		if( IsFirstStep ){
			// When entered from selection the window is closed, so it is filled and opening
			// starts, then the frame ends. When entered back from OPPONENTS_INFO_DISP it is still
			// open, so only its buttons and touch are restored.
			if( !m_DispConfirm.OpenWindowFg ){
				string name;
				int rank;
				int category;
				//固有情報
				name = m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonUserName;
				rank = m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaRank;
				category = m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaCategory;
				//戦闘力
				powerVal = GetOpponentsCalcBattlePower(m_NetGetOpponentsList.List[m_SelectUserIdx]);
				//ArenaTopToolで戦闘力が計算されていないので改めて代入
				m_DispConfirm.SetBattlePoint(false, powerVal);

				m_DispConfirm.SetOpponentsInfo(name, rank, category);
				// Slots 0 to 3 are filled, so each opponent array read here needs at least four
				// entries.
				for (int i = 0; i < 4; ++i)
				{
					m_DispConfirm.SetOpponentsOrganizeUnit( i,
						m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaWepMasterId[i],
						m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaWepLv[i],
						m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaWepRank[i],
						m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaSolMasterId[i]
					);
				}

				// The player's own power comes from the organize data of the current page, unlike
				// the opponent's, which is rebuilt by GetOpponentsCalcBattlePower.
				powerVal = ComUser.GetOrgData((int)s_ArenaTopWorkData.current_organize_pageindex).CalcPowerValue();
				m_DispConfirm.SetBattlePoint(true, powerVal);

				m_DispConfirm.SetMyOrganizeData(ComUser.GetOrgData((int)s_ArenaTopWorkData.current_organize_pageindex),
					(int)s_ArenaTopWorkData.current_organize_pageindex, ComUser.ORG_MAX);

				//開く開始
				m_DispConfirm.WindowOpen(WIN_OPEN_TIME, /*isOption*/true);
				return;
			}else{
				m_DispConfirm.ResetButtonInfo();
				m_DispConfirm.TouchEnable = true;
			}
		}

		//混乱COMボーナス報酬対象回数
		m_SelWindow.SetArenaInfoDisp((int)ComUser.GetParamArena().m_Rank, s_ArenaCategory, m_NetGetOpponentsList.ComboNum, m_NetGetOpponentsList.ComboRate, m_NetGetOpponentsList.GetComboRestTime(), m_NetGetOpponentsList.IsComboTime());

		switch( m_DispConfirm.SelectButtonId )
		{
			case VillageArenaDispConfirm.eBUTTON.START:
				// The battle is set up only after the fade-out ends; ComBattle is reset first so
				// no setting from an earlier battle remains.
				if (Fader.FadeOutNow(true))
				{
					ComBattle.Reset();
					ComBattle.BattleType		= ComBattle.eBattleType.ARENA;
					ComBattle.ArenaRankEventId	= s_ArenaRankEventId;
					ComBattle.ArenaOrgaPageIndex = (int)s_ArenaTopWorkData.current_organize_pageindex;
					ComBattle.ArenaBattleId		= m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonArenaOpponensId;

					ComBattle.BattleBgmNo		= s_ArenaBgmId;

					// The six regulation values are stored as three pairs, each cast to int.
					ComBattle.ArenaRegList[0][0] = (int)s_ArenaRegulationList[0];
					ComBattle.ArenaRegList[0][1] = (int)s_ArenaRegulationList[1];
					ComBattle.ArenaRegList[1][0] = (int)s_ArenaRegulationList[2];
					ComBattle.ArenaRegList[1][1] = (int)s_ArenaRegulationList[3];
					ComBattle.ArenaRegList[2][0] = (int)s_ArenaRegulationList[4];
					ComBattle.ArenaRegList[2][1] = (int)s_ArenaRegulationList[5];

					m_ToBattleFg = true;
					m_StepReq = eSTEP.EXIT;
				}
				break;

			case VillageArenaDispConfirm.eBUTTON.CLOSE:
				m_DispConfirm.ResetButtonInfo();
				// The window starts closing and selection resumes; the first frame of
				// OPPONENTS_SELECT resets its buttons and enables touch again.
				m_DispConfirm.WindowClose(WIN_CLOSE_TIME);
				m_StepReq = eSTEP.OPPONENTS_SELECT;
				break;

			case VillageArenaDispConfirm.eBUTTON.ORG_NEXT:
				// Paging forward wraps around: if ORG_MAX were 5, page 4 + 1 gives 5, which
				// becomes 0.
				page = (int)s_ArenaTopWorkData.current_organize_pageindex + 1;
				if (page >= ComUser.ORG_MAX)
				{
					page = 0;
				}
				s_ArenaTopWorkData.current_organize_pageindex = page;

				powerVal = ComUser.GetOrgData((int)s_ArenaTopWorkData.current_organize_pageindex).CalcPowerValue();
				m_DispConfirm.SetBattlePoint(true, powerVal);

				m_DispConfirm.SetMyOrganizeData(ComUser.GetOrgData((int)s_ArenaTopWorkData.current_organize_pageindex),
					(int)s_ArenaTopWorkData.current_organize_pageindex, ComUser.ORG_MAX);

				m_DispConfirm.ResetButtonInfo();
				m_DispConfirm.TouchEnable = true;
				break;

			case VillageArenaDispConfirm.eBUTTON.ORG_PREV:
				// Paging back from page 0 gives -1, which wraps to ORG_MAX - 1.
				page = (int)s_ArenaTopWorkData.current_organize_pageindex - 1;
				if (page < 0)
				{
					page = ComUser.ORG_MAX - 1;
				}
				s_ArenaTopWorkData.current_organize_pageindex = page;

				powerVal = ComUser.GetOrgData((int)s_ArenaTopWorkData.current_organize_pageindex).CalcPowerValue();
				m_DispConfirm.SetBattlePoint(true, powerVal);

				m_DispConfirm.SetMyOrganizeData(ComUser.GetOrgData((int)s_ArenaTopWorkData.current_organize_pageindex),
					(int)s_ArenaTopWorkData.current_organize_pageindex, ComUser.ORG_MAX);

				m_DispConfirm.ResetButtonInfo();
				m_DispConfirm.TouchEnable = true;
				break;

			case VillageArenaDispConfirm.eBUTTON.PANEL_INFO:
				// The confirm window stays open; its buttons are reset on the return to
				// OPPONENTS_CONFIRM.
				m_SelectUnitIdx = m_DispConfirm.SelectUnitNo;
				m_StepReq = eSTEP.OPPONENTS_INFO_DISP;
				break;

			default:
				if( m_DispConfirm.SelectButtonId != VillageArenaDispConfirm.eBUTTON.NONE ){
					m_DispConfirm.ResetButtonInfo();
					m_DispConfirm.TouchEnable = true;
				}
				break;
		}
	}

	private void StepOpponentsInfoDisp()
	{
		//ステータス
		if( IsFirstStep ){
			OwnerWeapon ownerWep;
			OwnerChara ownerChr;
			// Builds owner objects for the chosen slot and asks the shared status window to open
			// one layer above the confirm window.
			MakeDummyData(m_NetGetOpponentsList.List[m_SelectUserIdx], m_SelectUnitIdx, out ownerWep, out ownerChr);
			ComDisp2DMain.Window.SetUnitExternalStatusReq(m_DispConfirm.LayerMax + 1, ownerWep, ownerChr, /*パッシブスキルチェック判定*/false);
			m_StepSub = 0;

		}else{
			// If unit model loading fails, control goes straight back to the confirm window.
			if( ComDisp2DMain.Window.ChkUnitAegisLoadFailed() ){
				m_StepReq = eSTEP.OPPONENTS_CONFIRM;
				return;
			}

			// Sub 0 waits for the status display to appear. Sub 1 returns to confirm when it
			// closes, or moves to sub 2 when the model view opens, hiding both arena windows. Sub
			// 2 waits for the model view to end, shows them again and goes back to sub 1.
			if( m_StepSub == 0 ){
				if( ComDisp2DMain.Window.ChkUnitStatusDisp() ){
					m_StepSub++;
				}

			}else if( m_StepSub == 1 ){
				if( !ComDisp2DMain.Window.ChkUnitStatusDisp() ){
					m_StepReq = eSTEP.OPPONENTS_CONFIRM;
				}else if( ComDisp2DMain.Window.ChkUnitStatusModel() ){
					m_SelWindow.DispEnable = false;
					m_DispConfirm.DispEnable = false;
					m_StepSub++;
				}

			}else if( m_StepSub == 2 ){
				if( !ComDisp2DMain.Window.ChkUnitStatusModel() ){
					m_SelWindow.DispEnable = true;
					m_DispConfirm.DispEnable = true;
					m_StepSub = 1;
				}

			}else{
				SetStepSubAlert();
			}
		}
	}
	private void StepOpponentsUserInfoDisp()
	{
		//個人情報
		if( IsFirstStep ){
			// An opponent with a negative user id gets no profile dialog and selection resumes at
			// once.
			if( m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonUserId >= 0 )
			{
				//	ダイアログ表示
				m_DispInfoUser = new ComDisp2DInfoUser(Render2DManager.eLayer.CEN_TOP, null);
				m_DispInfoUser.InitStart();
				m_DispInfoUser.SetUserID((long)m_NetGetOpponentsList.List[m_SelectUserIdx].m_PersonUserId);
				m_DispInfoUser.SetDispReq();
				m_DispInfoUser.SetVisibleJumpUnionButton(true);

				m_StepSub = 0;
			}
			else
			{
				m_StepReq = eSTEP.OPPONENTS_SELECT;
			}
		}
		else
		{
			if( m_StepSub == 0 )
			{
				// A scene jump requested while the dialog is open starts a fade-out; otherwise the
				// dialog's exit input ends it.
				if( ComDisp2DJumpSceneRequest.IsRequest() )
				{
					Fader.StartFadeOut();

					m_StepSub ++;
				}

				else if( m_DispInfoUser.InputType == ComDisp2DInfoUser.eInputType.EXIT )
				{
					m_StepSub ++;
				}
			}
			else if( m_StepSub == 1 )
			{
				if( m_DispInfoUser != null )
				{
					m_DispInfoUser.SetFinish();
					m_DispInfoUser = null;
				}

				// The jump request is still pending here, so EXIT lets StepExit perform the scene
				// change.
				if( ComDisp2DJumpSceneRequest.IsRequest() )
				{
					m_StepReq = eSTEP.EXIT;
				}
				else
				{
					m_StepReq = eSTEP.OPPONENTS_SELECT;
				}
			}
		}
	}

	private void SetStepSubAlert()
	{
		// -1 matches no branch in any step, so the step stays where it is and lands here again on
		// each later frame.
		if( m_StepSub != -1 ){
			m_StepSub = -1;
		}
	}

	private long GetOpponentsCalcBattlePower(ComSortUnitData data)
	{
		// Stays 0 for null data. Otherwise each slot's stats are filled from MakeDummyData, with
		// empty slots or unknown weapons left at zero, and the arrays are combined by the team
		// formula.
		long powerVal = (long)0;

		if( data != null ){
			int idx;
			int len = data.m_PersonArenaWepMasterId.Length;
			OwnerWeapon[] ownerWep = new OwnerWeapon[len];
			OwnerChara[] ownerChr = new OwnerChara[len];
			long[] atk = new long[len];
			long[] def = new long[len];
			long[] life = new long[len];
			long[] mag_atk = new long[len];
			long[] level = new long[len];
			long[] skill_power = new long[len];
			long support_force = (long)0;

			// The opponent's support force is counted only while ComArena.ChkWeaponSupport is
			// true.
			if( ComArena.ChkWeaponSupport() ){
				support_force = data.m_PersonArenaSupportForce;
			}

			for (idx = 0; idx < len; ++idx) {
				atk[idx]  = (long)0;
				def[idx]  = (long)0;
				life[idx] = (long)0;
				mag_atk[idx] = (long)0;
				level[idx] = (long)0;
				skill_power[idx] = (long)0;

				MakeDummyData(data, idx, out ownerWep[idx], out ownerChr[idx]);
				if( ownerWep[idx] != null ){
					atk[idx]  = (long)ownerWep[idx].Atk;
					def[idx]  = (long)ownerWep[idx].Def;
					life[idx] = (long)ownerWep[idx].Life;
					mag_atk[idx] = (long)ownerWep[idx].MagAtk;
					// ownerChr is non-null whenever ownerWep is, since MakeDummyData creates the
					// character whenever it creates the weapon.
					level[idx]    = (long)ownerChr[idx].Level;
					skill_power[idx] = ParamWeapon.GetPowerValue_Skill(ownerWep[idx].PassSkill1_1,ownerWep[idx].PassSkill1_2,ownerWep[idx].PassSkill2_1,ownerWep[idx].PassSkill2_2,ownerWep[idx].PassSkill3_1,ownerWep[idx].PassSkill3_2);
				}
			}
			powerVal = ParamWeapon.GetPowerValue_Team(atk,def,life,mag_atk,level,skill_power,support_force);
		}
		return powerVal;
	}

	private void MakeDummyData( ComSortUnitData data, int unitIdx, out OwnerWeapon owep, out OwnerChara ochr )
	{
		// Both outputs stay null for null data or a weapon id of -1; the character is still made
		// when the weapon id has no master entry, so ochr can be set while owep is null.
		owep = null;
		ochr = null;

		if( data != null &&
			data.m_PersonArenaWepMasterId[unitIdx] != -1 )
		{
			ParamWeapon param_wep = ParamCommon.GetWeapon(data.m_PersonArenaWepMasterId[unitIdx]);
			if (param_wep != null)
			{
				owep = new OwnerWeapon(-1);
				owep.WeaponNo = data.m_PersonArenaWepMasterId[unitIdx];
				owep.Level    = data.m_PersonArenaWepLv[unitIdx];
				owep.LevelLimit  = data.m_PersonArenaWepLvMax[unitIdx];
				owep.Exp      = data.m_PersonArenaWepExp[unitIdx];
				owep.RankPoint    = data.m_PersonArenaWepRank[unitIdx];
				// Combat stats are derived from the weapon master data at the opponent's level and
				// rank point.
				owep.Life         = param_wep.GetHitPoint(owep.Level, owep.RankPoint);
				owep.Atk          = param_wep.GetAtk(owep.Level, owep.RankPoint);
				owep.Def          = param_wep.GetDef(owep.Level, owep.RankPoint);
				owep.MagAtk       = param_wep.GetMagAtk(owep.Level, owep.RankPoint);
				owep.MagDef       = param_wep.GetMagDef(owep.Level, owep.RankPoint);
				// The skill arrays are indexed by slot and skill position, giving three id and
				// level pairs per slot.
				owep.PassSkill1_1 = data.m_PersonArenaSkillId[unitIdx,0];
				owep.PassSkill1_2 = data.m_PersonArenaSkillLv[unitIdx,0];
				owep.PassSkill2_1 = data.m_PersonArenaSkillId[unitIdx,1];
				owep.PassSkill2_2 = data.m_PersonArenaSkillLv[unitIdx,1];
				owep.PassSkill3_1 = data.m_PersonArenaSkillId[unitIdx,2];
				owep.PassSkill3_2 = data.m_PersonArenaSkillLv[unitIdx,2];
			}

			ochr = new OwnerChara(-1);
			ochr.CharaNo	= data.m_PersonArenaSolMasterId[unitIdx];
			ochr.Level		= data.m_PersonArenaSolLv[unitIdx];
			ochr.Exp		= data.m_PersonArenaSolExp[unitIdx];
		}
	}
}
