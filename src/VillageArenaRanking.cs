/*
 * Runs the arena ranking screen as a per-frame step machine driven by ContMain, with ContGuiMain
 * forwarding the GUI pass. INIT loads the asset bundle and creates the ranking view and the reward
 * popup. NET_GET_RANK_LIST then fetches the near list, the top10 list and the reward tables in
 * that order, fills the view and moves to MAIN. MAIN reacts to buttons: refetch in either list
 * mode, open one of the reward popups, or fade out to EXIT. EXIT releases the assets and resets
 * the machine. Event ids, dates and titles are static, set beforehand by SetInitParam.
 */
using UnityEngine;

public class VillageArenaRanking
{
	private const	float	WIN_OPEN_TIME = 0.15f;
	private const	float	WIN_CLOSE_TIME = 0.15f;

	/// <summary>
	/// Static, so they are shared across instances and survive scene changes. The -1 ids reach the
	/// server as rankEventId=0 through the request classes.
	/// </summary>
	private static int	s_ArenaRankEventId = -1;
	private static long	s_ArenaRankEventStartDate;
	private static long	s_ArenaRankEventEndDate;
	private static string	s_ArenaRankEventTitle = string.Empty;

	private static int	s_ArenaArrivalEventId = -1;
	private static long	s_ArenaArrivalEventStartDate;
	private static long	s_ArenaArrivalEventEndDate;
	private static string	s_ArenaArrivalEventTitle = string.Empty;

	private VillageMain	m_VillageMain;

	/// <summary>
	/// Created in StepInit and released in StepExit or ContChangeScene. Both release only when the
	/// reference item is non-null.
	/// </summary>
	private ComReferenceItemUnitLayout2	m_RefItemData = null;
	
	//UIパーツ
	private	VillageArenaDispRanking	m_DispRanking = null;
	private	VillageArenaDispRewardList	m_DispRewardList;

	private VillageArenaNetGetRanking	m_NetGetNearRankList;
	private VillageArenaNetGetRanking	m_NetGetTop10RankList;
	private	VillageArenaNetGetRewardList	m_NetGetRewardList;


	//----------------
	// ステップ
	//----------------
	public enum eSTEP
	{
		NONE = 0,

		INIT,
		EXIT,
		MAIN,

		NET_GET_RANK_LIST,
		DISP_RANKING_REWARD_LIST,
		DISP_TOTAL_REWARD_LIST,

		NUM,
	}
	
	/// <summary>
	/// Handlers change only m_StepReq. ContMain applies it at the start of the next frame, so the
	/// current handler always finishes its frame in the old step.
	/// </summary>
	private eSTEP	m_Step = eSTEP.INIT;
	private eSTEP	m_StepReq = eSTEP.INIT;
	/// <summary>
	/// Starts at -1 so that the first ContMain call brings it to 0 and IsFirstStep is true on the
	/// first INIT frame.
	/// </summary>
	private int		m_StepCnt = -1;
	private eSTEP	m_StepRet;
	private const int	STEP_SUB_EXIT = 9999;
	private int		m_StepSub;
	
	//----------------
	// ステップ[INIT]
	//----------------
	private enum eStepInit
	{
		ASSET_INIT = 0,
		ASSET_LOAD,
	}
	
	/// <summary>
	/// Starts true, so the first list shown after INIT is the near list. The rank buttons change
	/// it.
	/// </summary>
	private bool m_NetRankNearFg = true;
	
	private int m_RankingNo;
	private int m_TotalNo;
	
	//================================================================================
	// プロパティー
	//--------------------------------------------------------------------------------
	private bool IsStepReq		{ get{ return( m_Step != m_StepReq ); } }
	private bool IsFirstStep	{ get{ return( m_StepCnt == 0 ); } }
	private Layout2TouchManager TouchMgr { get{ return( m_VillageMain.TouchMgr ); } }
	
	
	/// <summary>
	/// Must be called before the screen reaches its network step, because the ids set here become
	/// the request arguments and reward lookup keys.
	/// </summary>
	public static void SetInitParam( int a_arena_rankevent_id, long a_arena_rankevent_start, long a_arena_rankevent_end, string a_arena_rankevent_title, int a_arena_arrivalevent_id, long a_arena_arrivalevent_start, long a_arena_arrivalevent_end, string a_arena_arrivalevent_title )
	{
		s_ArenaRankEventId = a_arena_rankevent_id;
		s_ArenaRankEventStartDate = a_arena_rankevent_start;
		s_ArenaRankEventEndDate = a_arena_rankevent_end;
		s_ArenaRankEventTitle = a_arena_rankevent_title;

		s_ArenaArrivalEventId = a_arena_arrivalevent_id;
		s_ArenaArrivalEventStartDate = a_arena_arrivalevent_start;
		s_ArenaArrivalEventEndDate = a_arena_arrivalevent_end;
		s_ArenaArrivalEventTitle = a_arena_arrivalevent_title;
	}
		

	//================================================================================
	// データ破棄
	//--------------------------------------------------------------------------------
	public void ContChangeScene( )
	{
		// The reference is released only if one is still held, since StepExit may already have
		// released it and set the field to null.
		if( m_RefItemData != null && m_RefItemData.DataReferenceItem != null ){
			DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
		}
		
		m_RefItemData = null;

		m_VillageMain = null;

		m_DispRanking = null;
		m_DispRewardList = null;
		m_NetGetNearRankList = null;
		m_NetGetTop10RankList = null;
		m_NetGetRewardList = null;

		// An explicit collection is forced only on Android after the references are dropped.
		if( AppEnv.ChkAndroid( ) == true ){
			UnityTool.GC_Collect( GetType( ).FullName );
		}
	}
	
	//================================================================================
	// コンストラクタ
	//--------------------------------------------------------------------------------
	public VillageArenaRanking( VillageMain main )
	{
		// The three request objects are created once and reused for every refresh. Each request
		// clears its own previous results.
		m_VillageMain = main;
		m_NetGetNearRankList = new VillageArenaNetGetRanking( VillageArenaNetGetRanking.eReqGetRank.NEAR );
		m_NetGetTop10RankList = new VillageArenaNetGetRanking( VillageArenaNetGetRanking.eReqGetRank.TOP10 );
		m_NetGetRewardList = new VillageArenaNetGetRewardList( );
	}
	
	public void ContMain( )
	{
		//--------------------------------
		// ステップコントロール
		//--------------------------------
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			// Resetting to -1 makes the AddCount below give 0, so IsFirstStep marks the first
			// frame of the new step.
			m_StepCnt = -1;	
		}
		Utility.AddCount( ref m_StepCnt, 1 );

		switch( m_Step )
		{
			case eSTEP.INIT:						StepInit( );	break;
			case eSTEP.EXIT:						StepExit( );	break;
			case eSTEP.MAIN:						StepMain( );	break;
			
			case eSTEP.NET_GET_RANK_LIST:			StepNetGetRankList( );	break;
			case eSTEP.DISP_RANKING_REWARD_LIST:	StepDispRankingRewardList( );	break;
			case eSTEP.DISP_TOTAL_REWARD_LIST:		StepDispTotalRewardList( );	break;
		}

	
		//--------------------------------
		// UIパーツ
		//--------------------------------
		if( m_DispRanking != null ){
			// Both views are updated and drawn every frame after the step logic, whatever the
			// step, once they exist.
			m_DispRanking.ContMain( );	
			m_DispRanking.ContDraw( );
		}
		
		if( m_DispRewardList != null ){
			m_DispRewardList.ContMain( );	
			m_DispRewardList.ContDraw( );
		}		
	}	

	public void ContGuiMain( )
	{
		//--------------------------------
		// UIパーツ
		//--------------------------------
		if( m_DispRanking != null ){
			m_DispRanking.ContOnGUI( );
		}
		
		if( m_DispRewardList != null ){
			m_DispRewardList.ContOnGUI( );	
		}
	}

	private void StepInit( )
	{
		//--------------------------------
		// Ｉｎｉｔ
		//--------------------------------
		if( IsFirstStep == true ){
			// Runs once on entry to INIT, and the sub-step restarts at asset setup.
			m_VillageMain.SetModelDisp( false );
			m_VillageMain.MapMain.MapDisp2D.ResetHeaderText( );
			
			m_StepSub = 0;
		}

		if( m_StepSub == (int)eStepInit.ASSET_INIT )
		{
			// The same reference item is handed to both view classes before the bundle load
			// starts, so they use the assets it tracks.
			m_RefItemData = new ComReferenceItemUnitLayout2( ToString() );
			VillageArenaDispRanking.SetDataReferenceItem( m_RefItemData );
			VillageArenaDispRewardList.SetDataReferenceItem( m_RefItemData );
			m_RefItemData.AddRefItem( );

			DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );			
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start( );
			
			m_StepSub = (int)eStepInit.ASSET_LOAD;
		}
		else if( m_StepSub == (int)eStepInit.ASSET_LOAD )
		{
			// Polled every frame until it reports true. Meanwhile the loading icon is requested,
			// and the fader is disabled while a retry dialog is up.
			if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update( ) == true )
			{
				//UIパーツ生成
				if( m_DispRanking == null ){
					// The null checks keep the views from being created twice. The popup's layer
					// is one above the ranking view's highest draw layer, so it draws over it.
					m_DispRanking = new VillageArenaDispRanking( m_VillageMain.TouchMgr, Render2DManager.eLayer.CENTER );
					m_DispRanking.InitStart( );
				}
				
				if( m_DispRewardList == null ){
					m_DispRewardList = new VillageArenaDispRewardList( m_VillageMain.TouchMgr, (Render2DManager.eLayer)( (int)m_DispRanking.DrawLayerMax + 1 ) );
					m_DispRewardList.InitStart( );
				}

				m_StepReq = eSTEP.NET_GET_RANK_LIST;
			}
			else{
				ComDispIcon.Instance.SetDispLoadingReq( );
				if( AssetBundleData.RetryDialogFg == true ){
					Fader.MustDisable = true;
				}
			}
		}
		else{
			// An unknown sub-step becomes -1, which matches no branch, so INIT stops advancing.
			SetStepSubAlert();
		}
	}

	private void StepExit( )
	{
		//UIパーツ
		if( m_DispRanking != null ){
			m_DispRanking.SetFinish( );
			m_DispRanking = null;
		}
		
		if( m_DispRewardList != null ){
			m_DispRewardList.SetFinish( );
			m_DispRewardList = null;
		}
		
		if( m_RefItemData != null ){
			
			if( m_RefItemData.DataReferenceItem !=  null ){
				DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem ); //待機しているので settask は不要
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault , false );
			}
			
			m_RefItemData = null;
		}

		// Resetting to INIT lets the same instance start over on the next entry without a new
		// constructor call.
		m_Step = eSTEP.INIT;
		m_StepReq = eSTEP.INIT;
		m_StepCnt = -1;
		m_StepSub = 0;

		// Returns the village to the scene it came from.
		m_VillageMain.SetVilSceneReq( m_VillageMain.VilSceneOld, false );
	}
	
	
	private void StepMain( )
	{
		//--------------------------------
		// Ｍａｉｎ
		//--------------------------------
		if( IsFirstStep == true )
		{
			//フェードイン
			Fader.StartFadeInFast( );
			
			//UIパーツ初期化
			m_DispRanking.ResetButtonInfo( );
			// Input is enabled again on each return to MAIN, since the rank and popup steps leave
			// it as their buttons set it.
			m_DispRanking.DispEnable = true;
			m_DispRanking.TouchEnable = true;
			
			m_StepSub = 0;
		}
	
		if( m_StepSub == 0 )
		{
			switch( m_DispRanking.SelectButtonId )
			{
				case VillageArenaDispRanking.eBUTTON.BACK:
					// BACK does nothing until FadeOutNow reports true. The button stays selected,
					// so this check repeats each frame.
					if( Fader.FadeOutNow( true ) == true )
					{
						m_DispRanking.ResetButtonInfo( );
						m_DispRanking.DispEnable = false;
						m_StepReq = eSTEP.EXIT;
					}
					break;
					
				// Either rank button refetches all three lists, not only the chosen one. The flag
				// then picks which list is shown.
				case VillageArenaDispRanking.eBUTTON.RANK_NEAR:
					m_DispRanking.ResetButtonInfo( );
					m_NetRankNearFg = true;
					m_StepReq = eSTEP.NET_GET_RANK_LIST;
					break;
					
				case VillageArenaDispRanking.eBUTTON.RANK_TOP10:
					m_DispRanking.ResetButtonInfo( );
					m_NetRankNearFg = false;
					m_StepReq = eSTEP.NET_GET_RANK_LIST;
					break;
					
				case VillageArenaDispRanking.eBUTTON.REWARD_RANKING:
					m_DispRanking.ResetButtonInfo( );
					m_StepReq = eSTEP.DISP_RANKING_REWARD_LIST;
					break;

				case VillageArenaDispRanking.eBUTTON.REWARD_TOTAL:
					m_DispRanking.ResetButtonInfo( );
					m_StepReq = eSTEP.DISP_TOTAL_REWARD_LIST;
					break;
					
				// Any other pressed button is cleared and touch is re-enabled, so unhandled
				// buttons do not lock the screen.
				default:	
					//入力再開
					if( m_DispRanking.SelectButtonId != VillageArenaDispRanking.eBUTTON.NONE ){
						m_DispRanking.ResetButtonInfo( );
						m_DispRanking.TouchEnable = true;
					}
					break;
			}
		}	
	}
	

	
	//================================================================================
	// ランキング報酬リスト表示処理
	//--------------------------------------------------------------------------------
	private void StepDispRankingRewardList( )
	{
		//--------------------------------
		// 初期化
		//--------------------------------
		if( IsFirstStep == true ){
			// Uses data from the last network step: the player's rank found there and the near
			// list's rank point.
			m_DispRewardList.SetRankingRewardList( m_NetGetRewardList.RankRewardList, m_NetGetRewardList.RankRewardListNum, m_RankingNo, m_NetGetNearRankList.UserRankPoint );
			
			m_DispRewardList.DispEnable = true;
			m_DispRewardList.TouchEnable = true;
		}
	
		//--------------------------------
		// タッチ取得
		//--------------------------------
		switch( m_DispRewardList.SelectButtonId )
		{
			case VillageArenaDispRewardList.eBUTTON.CLOSE:
				m_DispRewardList.ResetButtonInfo( );
				m_DispRewardList.DispEnable = false;
				// The popup is hidden before MAIN resumes. MAIN's first frame then re-enables the
				// ranking view.
				m_StepReq = eSTEP.MAIN;
				break;
			
			default:	
				//入力再開
				if( m_DispRewardList.SelectButtonId != VillageArenaDispRewardList.eBUTTON.NONE ){
					m_DispRewardList.ResetButtonInfo( );
					m_DispRewardList.TouchEnable = true;
				}
				break;
		}
	}	


	//================================================================================
	// 累計ポイント報酬リスト表示処理
	//--------------------------------------------------------------------------------
	private void StepDispTotalRewardList( )
	{
		//--------------------------------
		// 初期化
		//--------------------------------
		if( IsFirstStep == true ){
			// If no arrival group matches s_ArenaArrivalEventId, this passes a null list, a count
			// of 0 and 0 points.
			m_DispRewardList.SetTotalRewardList( m_NetGetRewardList.GetTotalRewardList( s_ArenaArrivalEventId ), m_NetGetRewardList.GetTotalRewardListNum( s_ArenaArrivalEventId ), m_NetGetRewardList.GetTotalPoint( s_ArenaArrivalEventId ) );
			
			m_DispRewardList.DispEnable = true;
			m_DispRewardList.TouchEnable = true;
		}
	
		//--------------------------------
		// タッチ取得
		//--------------------------------
		switch( m_DispRewardList.SelectButtonId )
		{
			case VillageArenaDispRewardList.eBUTTON.CLOSE:
				m_DispRewardList.ResetButtonInfo( );
				m_DispRewardList.DispEnable = false;
				m_StepReq = eSTEP.MAIN;
				break;
			
			default:	
				//入力再開
				if( m_DispRewardList.SelectButtonId != VillageArenaDispRewardList.eBUTTON.NONE ){
					m_DispRewardList.ResetButtonInfo( );
					m_DispRewardList.TouchEnable = true;
				}
				break;
		}
	}	
	
	
	//================================================================================
	// 通信：ランキングリスト取得
	//--------------------------------------------------------------------------------
	private void StepNetGetRankList( )
	{
		// Sub-steps 0 to 5 start and poll the three requests one after another. Each request
		// starts only after the previous one succeeds.
		if( IsFirstStep == true ){
			m_StepSub = 0;
		}
		
		if( m_StepSub == 0 )
		{
			//通信スタート
			m_NetGetNearRankList.Request( s_ArenaRankEventId );
			m_StepSub++;
		}
		else if( m_StepSub == 1 )
		{
			//受信待ち
			if( m_NetGetNearRankList.ChkSuccess() == true ){
				// On success, the next sub-step starts the next request. On error or failure the
				// error page is shown and the sub-step does not advance. Otherwise the connecting
				// icon is requested again.
				m_StepSub++;
			}
			else if( m_NetGetNearRankList.ChkError() == true ){
				//エラー表示
				int res = m_NetGetNearRankList.ResultCode;
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetNearRankList.ResultCode, m_NetGetNearRankList.ErrorMessage, true );
				return;
			}
			else if( m_NetGetNearRankList.ChkFailed() == true ){
				//エラー表示
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetNearRankList.ResultCode, m_NetGetNearRankList.ErrorMessage, true );
			}
			else{
				ComDispIcon.Instance.SetDispConnectReq( );
			}
		}
		else if( m_StepSub == 2 )
		{
			//通信スタート
			m_NetGetTop10RankList.Request( s_ArenaRankEventId );
			m_StepSub++;
		}
		else if( m_StepSub == 3 )
		{
			//受信待ち
			if( m_NetGetTop10RankList.ChkSuccess() == true ){
				m_StepSub++;
			}
			else if( m_NetGetTop10RankList.ChkError() == true ){
				//エラー表示
				int res = m_NetGetTop10RankList.ResultCode;
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetTop10RankList.ResultCode, m_NetGetTop10RankList.ErrorMessage, true );
				return;
			}
			else if( m_NetGetTop10RankList.ChkFailed() == true ){
				//エラー表示
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetTop10RankList.ResultCode, m_NetGetTop10RankList.ErrorMessage, true );
			}
			else{
				ComDispIcon.Instance.SetDispConnectReq( );
			}
		}
		else if( m_StepSub == 4 )
		{
			//通信スタート
			m_NetGetRewardList.Request( s_ArenaRankEventId );
			m_StepSub++;
		}
		else if( m_StepSub == 5 )
		{
			//受信待ち
			if( m_NetGetRewardList.ChkSuccess() == true ){
				m_StepSub++;
			}
			else if( m_NetGetRewardList.ChkError() == true ){
				//エラー表示
				int res = m_NetGetRewardList.ResultCode;
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRewardList.ResultCode, m_NetGetRewardList.ErrorMessage, true );
				return;
			}
			else if( m_NetGetRewardList.ChkFailed() == true ){
				//エラー表示
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRewardList.ResultCode, m_NetGetRewardList.ErrorMessage, true );
			}
			else{
				ComDispIcon.Instance.SetDispConnectReq( );
			}
		}
		else if( m_StepSub == 6 )
		{
			//UIパーツ設定
			VillageArenaNetGetRanking netGetRank = null;
			// m_RankingNo prefers the top10 list and falls back to the near list. It stays -1 when
			// the user id is -1 or appears in neither list.
			int userId = m_NetGetNearRankList.UserId;
			int nextRankNum = -1;
			
			m_RankingNo = -1;
			if( userId != -1 ){
				m_RankingNo = m_NetGetTop10RankList.GetRankNo( userId );
				if( m_RankingNo == -1 )
					m_RankingNo = m_NetGetNearRankList.GetRankNo( userId );
			}
			// Only the displayed list depends on the flag. Player data, update times and rewards
			// always come from the near list and the reward tables.
			if( m_NetRankNearFg == true )
				netGetRank = m_NetGetNearRankList;
			else
				netGetRank = m_NetGetTop10RankList;
			
			// With m_RankingNo = -1 this is -1 unless some ranking tier covers -1.
			nextRankNum = m_NetGetRewardList.GetRankingRewardNextRankNum( m_RankingNo );
			
			string rankEvTitle = string.Empty;
			// With an event id, rankEvTitle becomes message 1451 built from the start and end
			// dates. Without one, rankEvTitle stays empty and the static rank event title is
			// replaced by message 1469.
			if( s_ArenaRankEventId != -1 ){
				rankEvTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 1451, UtilClock.ConvDateTimeString7( s_ArenaRankEventStartDate ), UtilClock.ConvDateTimeString7( s_ArenaRankEventEndDate ) );
			}
			else{
				s_ArenaRankEventTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 1469 );
			}
			
			string typeEvTitle = string.Empty;
			// The arrival period text is built whether or not an arrival event id is set.
			typeEvTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 1451, UtilClock.ConvDateTimeString7( s_ArenaArrivalEventStartDate ), UtilClock.ConvDateTimeString7( s_ArenaArrivalEventEndDate ) );


			m_DispRanking.SetMenuData( m_NetRankNearFg, nextRankNum, s_ArenaRankEventTitle, rankEvTitle, s_ArenaArrivalEventTitle, typeEvTitle );
			m_DispRanking.SetUpdateTime( m_NetGetNearRankList.UpdateBeforeTime, m_NetGetNearRankList.UpdateAfterTime );
			m_DispRanking.SetRewardData( m_NetGetRewardList.GetRankingRewardData( m_RankingNo ) );
			m_DispRanking.SetPlayerData( m_NetGetNearRankList.UserName, m_NetGetNearRankList.UserRankPoint, m_NetGetNearRankList.UserTotalPoint );
			m_DispRanking.SetRankList( netGetRank.RankList, netGetRank.RankListNum, userId );
			
			// MAIN is reached only through sub-step 6, so the view always has data before input is
			// enabled.
			m_StepReq = eSTEP.MAIN;
		}
	}
	
	/// <summary>
	/// Sets the sub-step to -1, a value that no branch of StepInit handles.
	/// </summary>
	private void SetStepSubAlert( )
	{
		if( m_StepSub != -1 ){
			m_StepSub = -1;
		}
	}
}
