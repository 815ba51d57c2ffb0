/*
 * Runs the union ranking screen as a per-frame state machine driven by ContMain. Each frame,
 * ContMain moves m_Step to the requested m_StepReq, runs that step's handler, then updates both
 * displays. Before entering, callers set the event and arrival inputs through SetInitParam into
 * static fields. INIT loads the UI assets and builds both displays. NET_GET_RANK_LIST fetches the
 * near list, the top-10 list and the reward tables in that order, then fills the ranking display.
 * MAIN waits for buttons that open the reward lists, the help prompt, a refetch, or EXIT. EXIT
 * releases the assets and returns to the previous village scene.
 */
using UnityEngine;

/// <summary>
/// 団ランキングメイン
/// </summary>
public class VillageCorpsRankingMain
{
	//==================================================
	// public
	//==================================================
	public enum eSTEP
	{
		NONE = 0,

		INIT,
		EXIT,

		MAIN,
		NET_GET_RANK_LIST,//順位順リスト or TOP10リスト取得
		DISP_RANKING_REWARD_LIST,//順位報酬リスト
		DISP_TOTAL_REWARD_LIST,//到着報酬リスト
		DISP_HELP,//ヘルプ

		NUM,
	};

	//==================================================
	// private
	//==================================================
	private enum eStepInit
	{
		ASSET_INIT = 0,
		ASSET_LOAD,
	}

	private const float TIME_WIN_OPEN = 0.15f;
	private const float TIME_WIN_CLOSE = 0.15f;

	private const int STEP_SUB_EXIT = 9999;

	/// <summary>
	/// VillageMainクラスのインスタンス
	/// </summary>
	private VillageMain			m_VillageMain	= null;

	/// <summary>
	/// コンポーネント
	/// </summary>
	private ComReferenceItemUnitLayout2	m_RefItemData = null;

	/// <summary>
	/// 表示クラス
	/// </summary>
	private VillageCorpsRankingDisp	m_DispRanking = null;
	private VillageCorpsRewardListDisp	m_DispRewardList = null;

	/// <summary>
	/// ネットクラス
	/// </summary>
	private VillageCorpsNetGetRanking	m_NetGetNearRankList = null;//順位順
	private VillageCorpsNetGetRanking	m_NetGetTop10RankList = null;//TOP10
	private VillageCorpsNetGetRankRewardList	m_NetGetRewardList = null;//現在のイベントID

	/// <summary>
	/// アセットステップ
	/// </summary>
	private int					m_StepSub = 0;

	//==================================================
	//表示用データ
	//==================================================
	private int m_RankingNo = 0;
	private int m_RankupNum = 0;
	/// <summary>
	/// These statics hold the current inputs across instances; an id of -1 means no event, and
	/// StepNetGetRankList then skips every request.
	/// </summary>
	public static long	m_InputEventStartDt = 0L;
	public static long	m_InputEventEndDt = 0L;
	public static long	m_InputArrivalStartDt = 0L;
	public static long	m_InputArrivalEndDt = 0L;
	public static int	m_InputEventId = -1;
	public static string m_InputEventTitle = string.Empty;
	public static int	m_InputArrivalId = -1;
	public static string m_InputArrivalTitle = string.Empty;
	public static int m_InputArrivalPoint = 0;

	//==================================================
	//状態制御
	//==================================================
	private bool m_NetRankNearFg = true;
	/// <summary>
	/// Handlers never write m_Step directly; they set m_StepReq, and ContMain switches to it at the
	/// start of the next frame.
	/// </summary>
	private eSTEP m_Step = eSTEP.INIT;
	private eSTEP m_StepReq = eSTEP.INIT;
	/// <summary>
	/// Starting at -1 lets the first AddCount in ContMain bring it to 0, so IsFirstStep is true on
	/// the very first frame.
	/// </summary>
	private int m_StepCnt = -1;

	//==================================================
	// プロパティ
	//==================================================
	private bool IsStepReq						  { get { return (m_Step!=m_StepReq); } }// ステップ実行中か
	private bool IsFirstStep					  { get { return (m_StepCnt==0); } }// ステップ中初めての処理か

	private Layout2TouchManager TouchMgr		  { get { return m_VillageMain.TouchMgr; } }

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="main">VillageMainクラスのインスタンス</param>
	public VillageCorpsRankingMain( VillageMain main )
	{
		// All three request objects are built once and reused; each switch between near and top-10
		// runs new requests on these same instances.
		m_VillageMain = main;

		//ネットクラス作成
		m_NetGetNearRankList = new VillageCorpsNetGetRanking(VillageCorpsNetGetRanking.eReqGetRank.NEAR);
		m_NetGetTop10RankList = new VillageCorpsNetGetRanking(VillageCorpsNetGetRanking.eReqGetRank.TOP10);
		m_NetGetRewardList = new VillageCorpsNetGetRankRewardList();
	}
	
	/// <summary>
	/// パラメータ設定
	/// </summary>
	public static void SetInitParam( CorpsEventData eventData, CorpsArrivalEventData arrivalEventData )
	{
		// A null argument resets its group to -1, empty titles and zero dates, which later greys
		// out the matching buttons in StepNetGetRankList.
		if( eventData != null ){
			m_InputEventId = eventData.m_EventId;
			m_InputEventTitle = eventData.m_EventTitle;
			m_InputEventStartDt = eventData.StartDate;
			m_InputEventEndDt = eventData.RankEndDate;
		} else {
			m_InputEventId = -1;
			m_InputEventTitle = string.Empty;
			m_InputEventStartDt = 0L;
			m_InputEventEndDt = 0L;
		}
		if( arrivalEventData != null ){
			m_InputArrivalId = arrivalEventData.m_EventId;
			m_InputArrivalTitle = arrivalEventData.m_EventTitle;
			m_InputArrivalStartDt = arrivalEventData.StartDate;
			m_InputArrivalEndDt = arrivalEventData.ArrivalEndDate;
			m_InputArrivalPoint = arrivalEventData.m_TotalPoint;
		} else {
			m_InputArrivalId = -1;
			m_InputArrivalTitle = string.Empty;
			m_InputArrivalStartDt = 0L;
			m_InputArrivalEndDt = 0L;
			m_InputArrivalPoint = 0;
		}
	}

	/// <summary>
	/// 場面切替によるリソースの破棄要求
	/// </summary>
	public void ContChangeScene()
	{
		// Releases the asset reference without unloading or going through StepExit, then drops
		// every reference. ContMain must not be called after this, because m_VillageMain is now
		// null.
		if( m_RefItemData != null && m_RefItemData.DataReferenceItem != null )
		{
			DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
		}
		m_RefItemData	  = null;

		m_VillageMain = null;

		m_DispRanking = null;
		m_DispRewardList = null;

		m_NetGetNearRankList = null;//回線断以外で無い場合、通信を破棄する手段が無い
		m_NetGetTop10RankList = null;//回線断以外で無い場合、通信を破棄する手段が無い
		m_NetGetRewardList = null;//回線断以外で無い場合、通信を破棄する手段が無い

		if(AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect( this.GetType().FullName );
		}
	}

	/// <summary>
	/// 実行
	/// </summary>
	public void ContMain()
	{
		// エラーページへの遷移要求がある場合は終了する
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		// A pending error-page jump takes priority over every step: StepExit tears the screen down
		// in place of the current handler.
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			StepExit();
			return;
		}

		//ステップ変更チェック
		if( m_Step != m_StepReq ){ m_Step = m_StepReq; m_StepCnt = -1; }
		// Resetting the count to -1 on a step change and then adding 1 makes m_StepCnt 0 on each
		// step's first frame, which is what IsFirstStep tests.
		Utility.AddCount( ref m_StepCnt, 1 );
		switch( m_Step )
		{
		case eSTEP.INIT		 : StepInit();break;
		case eSTEP.EXIT		 : StepExit();break;
		case eSTEP.MAIN		 : StepMain();break;
		case eSTEP.NET_GET_RANK_LIST: StepNetGetRankList();break;
		case eSTEP.DISP_RANKING_REWARD_LIST: StepDispRankingRewardList();break;
		case eSTEP.DISP_TOTAL_REWARD_LIST: StepDispTotalRewardList();break;
		case eSTEP.DISP_HELP: StepDispHelp();break;
		}

		//画面更新
		if( m_DispRanking != null  ){ m_DispRanking.ContMain(); m_DispRanking.ContDraw(); }
		// The displays are updated after the step handler, so changes a handler makes to display
		// or touch flags show in the same frame.
		if( m_DispRewardList != null  ){ m_DispRewardList.ContMain(); m_DispRewardList.ContDraw(); }
	}

	/// <summary>
	/// OnGUI処理
	/// </summary>
	public void ContGuiMain()
	{
		// Each display is null-checked because both are created only after the assets finish
		// loading and are cleared again on exit.
		if( m_DispRanking != null  ){ m_DispRanking.ContOnGUI(); }
		if( m_DispRewardList != null  ){ m_DispRewardList.ContOnGUI(); }
	}
	
	/// <summary>
	/// 初期化待ち
	/// </summary>
	private void StepInit()
	{
		// The first-frame setup also resets m_StepSub, so the asset sub-steps always start from
		// ASSET_INIT on entry.
		if( IsFirstStep )
		{
		 	m_VillageMain.SoundMain.PlayBgm(VillageSoundMain.eBgmType.STORY02);
			
			m_VillageMain.SetModelDisp( false );

			m_VillageMain.MapMain.MapDisp2D.ResetHeaderText();
			
			m_StepSub = 0;
		}
		//アセット読み込み開始
		if( m_StepSub == (int)eStepInit.ASSET_INIT )
		{
			// Both display classes get the same reference item before the load starts, so one
			// asset bundle load serves both.
			m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );
			VillageCorpsRankingDisp.SetDataReferenceItem( m_RefItemData );
			VillageCorpsRewardListDisp.SetDataReferenceItem( m_RefItemData );
			m_RefItemData.AddRefItem();
			DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();
			m_StepSub = (int)eStepInit.ASSET_LOAD;
		}

		//アセット読み込み待ち
		else if( m_StepSub == (int)eStepInit.ASSET_LOAD )
		{
			// The load is polled every frame; the displays are created only once it reports done,
			// and only if they do not already exist.
			if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update() )
			{
				if( m_DispRanking == null )
				{
					m_DispRanking = new VillageCorpsRankingDisp( m_VillageMain.TouchMgr, Render2DManager.eLayer.CENTER );
					m_DispRanking.InitStart();
				}
				if( m_DispRewardList == null )
				{
					// The reward list is placed one layer past the ranking display's highest draw
					// layer, so it must be created after m_DispRanking.
					m_DispRewardList = new VillageCorpsRewardListDisp( m_VillageMain.TouchMgr, m_DispRanking.DrawLayerMax + 1 );
					m_DispRewardList.InitStart();
				}

				m_StepReq = eSTEP.NET_GET_RANK_LIST;// Okを待つ必要がないので準備OKしたら次に移動
			}
			else {
				// While the load is still running, the loading icon is requested again every
				// frame.
				ComDispIcon.Instance.SetDispLoadingReq();
				if( AssetBundleData.RetryDialogFg )
				{
					Fader.MustDisable = true;
				}
			}
		}
		//異常
		else
		{
			// Any sub-step other than the two load states moves to -1, after which this branch is
			// taken on every following frame.
			SetStepSubAlert();
		}
	}

	/// <summary>
	/// 終了待ち
	/// </summary>
	private void StepExit()
	{
		// UIアセット群を破棄
		if( m_DispRanking != null ){ m_DispRanking.SetFinish(); m_DispRanking = null; }
		// Besides ending this screen's reference, the village's unreferenced data is unloaded, so
		// the assets are reloaded on the next entry.
		if( m_DispRewardList != null ){ m_DispRewardList.SetFinish(); m_DispRewardList = null; }
		if( m_RefItemData != null )
		{
			if( m_RefItemData.DataReferenceItem != null )
			{
				DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault );
			}
			m_RefItemData	  = null;
		}
		
		// Returning the state to INIT with a count of -1 means a later entry to this screen starts
		// again from asset loading.
		m_Step	  = eSTEP.INIT;
		m_StepReq = eSTEP.INIT;
		m_StepCnt = -1;
		m_StepSub = 0;

		// 前の場面へ戻る
		m_VillageMain.SetVilSceneReq( m_VillageMain.VilSceneOld, false );
	}

	/// <summary>
	/// メイン待ち
	/// </summary>
	private void StepMain()
	{
		if( IsFirstStep )
		{
			// The first frame of MAIN fades in and re-enables the ranking display, since the
			// reward lists and the help step leave it as it was.
			Fader.StartFadeInFast();

		 	m_DispRanking.ResetButtonInfo();
		 	m_DispRanking.DispEnable	= true;
		 	m_DispRanking.TouchEnable	= true;

			m_StepSub = 0;
		}

		if( m_StepSub == 0 )
		{
			switch( m_DispRanking.SelectButtonId )
			{
			//==================================================
			//ランキングを抜ける
			//==================================================
			case VillageCorpsRankingDisp.eBUTTON.BACK:
				// BACK is handled again on each frame until the fade-out reports done; only then
				// are the button and display cleared and EXIT requested.
				if( Fader.FadeOutNow() )//フェードアウトして
				{
					m_DispRanking.ResetButtonInfo();
					m_DispRanking.DispEnable = false;
					m_StepReq = eSTEP.EXIT;
				}
				break;
			
			//==================================================
			//近隣ランキング
			//==================================================
			case VillageCorpsRankingDisp.eBUTTON.RANK_NEAR:
				m_DispRanking.ResetButtonInfo();
				// The flag only picks which list is shown; StepNetGetRankList always refetches all
				// three data sets whichever button was pressed.
				m_NetRankNearFg = true;
				m_StepReq = eSTEP.NET_GET_RANK_LIST;
				break;
			
			//==================================================
			//TOP10ランキング
			//==================================================
			case VillageCorpsRankingDisp.eBUTTON.RANK_TOP10:
				m_DispRanking.ResetButtonInfo();
				m_NetRankNearFg = false;
				m_StepReq = eSTEP.NET_GET_RANK_LIST;
				break;

			case VillageCorpsRankingDisp.eBUTTON.REWARD_RANKING:
				m_DispRanking.ResetButtonInfo();
				m_StepReq = eSTEP.DISP_RANKING_REWARD_LIST;
				break;
			case VillageCorpsRankingDisp.eBUTTON.REWARD_TOTAL:
				m_DispRanking.ResetButtonInfo();
				m_StepReq = eSTEP.DISP_TOTAL_REWARD_LIST;
				break;
			case VillageCorpsRankingDisp.eBUTTON.HELP:
				m_DispRanking.ResetButtonInfo();
				m_StepReq = eSTEP.DISP_HELP;
				break;
			default:
				// Any other button is acknowledged and touch is turned back on, so it has no
				// effect and the screen keeps taking input.
				if( m_DispRanking.SelectButtonId != VillageCorpsRankingDisp.eBUTTON.NONE )
				{
					m_DispRanking.ResetButtonInfo();
					m_DispRanking.TouchEnable	= true;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// ランキング報酬リスト表示
	/// </summary>
	private void StepDispRankingRewardList()
	{
		if( IsFirstStep )
		{
			// The player's rank and union point come from the near list, which is always fetched,
			// even when the top-10 list is on screen.
			m_DispRewardList.SetRankingRewardList( m_NetGetRewardList.RankRewardList, m_NetGetRewardList.RankRewardListNum, m_RankingNo, m_NetGetNearRankList.UnionTotalPoint );
			m_DispRewardList.DispEnable	= true;
			m_DispRewardList.TouchEnable	= true;
		}
		switch( m_DispRewardList.SelectButtonId )
		{
		//==================================================
		//一覧を抜ける
		//==================================================
		case VillageCorpsRewardListDisp.eBUTTON.CLOSE:
			m_DispRewardList.ResetButtonInfo();
			m_DispRewardList.DispEnable = false;
			m_StepReq = eSTEP.MAIN;
			break;
		default:
			if( m_DispRewardList.SelectButtonId != VillageCorpsRewardListDisp.eBUTTON.NONE )
			{
				m_DispRewardList.ResetButtonInfo();
				m_DispRewardList.TouchEnable	= true;
			}
			break;
		}
	}

	/// <summary>
	/// 到着報酬リスト表示
	/// </summary>
	private void StepDispTotalRewardList()
	{
		if( IsFirstStep )
		{
			// The arrival tables and total point are looked up by the arrival event id; when no
			// arrival event is set (-1), both lookups return their "not found" values of null and
			// 0.
			m_DispRewardList.SetTotalRewardList( m_NetGetRewardList.GetArrivalRewardData( m_InputArrivalId ), m_NetGetRewardList.GetArrivalPoint( m_InputArrivalId ) );
			m_DispRewardList.DispEnable	= true;
			m_DispRewardList.TouchEnable	= true;
		}
		switch( m_DispRewardList.SelectButtonId )
		{
		//==================================================
		//一覧を抜ける
		//==================================================
		case VillageCorpsRewardListDisp.eBUTTON.CLOSE:
			m_DispRewardList.ResetButtonInfo();
			m_DispRewardList.DispEnable = false;
			m_StepReq = eSTEP.MAIN;
			break;
		default:
			if( m_DispRewardList.SelectButtonId != VillageCorpsRewardListDisp.eBUTTON.NONE )
			{
				m_DispRewardList.ResetButtonInfo();
				m_DispRewardList.TouchEnable	= true;
			}
			break;
		}
	}

	/// <summary>
	/// ヘルプ確認
	/// </summary>
	private void StepDispHelp()
	{
		if( IsFirstStep )
		{
			// Sub-step 0 polls the yes/no dialog each frame. Either answer advances to sub-step 1,
			// which returns to MAIN on the next frame.
			ComAlart.SetNormalSMWindowYesNo( 76 );	//ヘルプページへ移動しますか
			m_StepSub = 0;
		}

		if( m_StepSub == 0 )
		{
			ComAlart.eButton work_alart = ComAlart.GetInputButton();

			switch( work_alart )
			{
			case ComAlart.eButton.DECIDE:
				
				string work_adr;
				// PC and other platforms open different paths under the same teaser-site base URL.
				if( AppEnv.ChkPc() ) {
					work_adr = HttpAdrData.GetTeaserSiteCommonUrl() + "introduction/gameguide/cooperation/eclipse/";
				} else {
					work_adr = HttpAdrData.GetTeaserSiteCommonUrl() + "client/gameguide/cooperation/eclipse/";
				}
				ComUpdate.Instance.SetOpenBrowser( work_adr );
				m_StepSub++;
				break;
			case ComAlart.eButton.CANCEL:
				m_StepSub++;
				break;
			default:
				break;
			}
		}
		
		else if( m_StepSub == 1 )
		{
			// Returning to MAIN runs its first-frame setup again, which fades in and re-enables
			// touch.
			m_StepReq = eSTEP.MAIN;
		}
	}
	
	/// <summary>
	/// ランキングデータ取得と表示設定
	/// </summary>
	private void StepNetGetRankList()
	{
		//==================================================
		// 開始
		//==================================================
		if( IsFirstStep )
		{
			// With no event id, sub-steps 0 to 5 are skipped, so the display is filled from
			// whatever the request objects hold. On a first visit that is an empty list, union id
			// -1 and a "next rank" count of -1.
			if( m_InputEventId == -1 ){
				m_StepSub = 6;
			} else {
		  		m_StepSub = 0;
			}
		}

		//==================================================
		//ランキングの取得
		//==================================================
		if( m_StepSub == 0 )//リクエスト
		{
			// Each request is sent once and its result is then polled on later frames. An error or
			// failure goes to the error page, which ContMain picks up on the next frame through
			// StepExit.
			m_NetGetNearRankList.Request( m_InputEventId );
			m_StepSub++;
		}
		
		else if( m_StepSub == 1 )//レスポンスチェック
		{
			// Success is checked before error and failure, and the connecting icon is requested
			// only while none of the three has happened yet.
			if( m_NetGetNearRankList.ChkSuccess() ) { m_StepSub++; }//成功
			
			else if( m_NetGetNearRankList.ChkError() )//失敗
			{
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetNearRankList.ResultCode, m_NetGetNearRankList.ErrorMessage, true );// エラーページへ行く
			}
			
			else if( m_NetGetNearRankList.ChkFailed() ) { SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetNearRankList.ResultCode, m_NetGetNearRankList.ErrorMessage, true ); }// 失敗
			else                                     { ComDispIcon.Instance.SetDispConnectReq(); }// 待機中
		}
		
		else if( m_StepSub == 2 ) { m_NetGetTop10RankList.Request( m_InputEventId ); m_StepSub++; }
		else if( m_StepSub == 3 )
		{
			if( m_NetGetTop10RankList.ChkSuccess() ) { m_StepSub++; }
			else if( m_NetGetTop10RankList.ChkError() ) { SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetTop10RankList.ResultCode, m_NetGetTop10RankList.ErrorMessage, true ); }
			else if( m_NetGetTop10RankList.ChkFailed() ) { SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetTop10RankList.ResultCode, m_NetGetTop10RankList.ErrorMessage, true ); }
			else                                     { ComDispIcon.Instance.SetDispConnectReq(); }
		}
		else if( m_StepSub == 4 ) { m_NetGetRewardList.Request( m_InputEventId ); m_StepSub++; }
		else if( m_StepSub == 5 )
		{
			if( m_NetGetRewardList.ChkSuccess() ) { m_StepSub++; }
			else if( m_NetGetRewardList.ChkError() ) { SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRewardList.ResultCode, m_NetGetRewardList.ErrorMessage, true ); }
			else if( m_NetGetRewardList.ChkFailed() ) { SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetRewardList.ResultCode, m_NetGetRewardList.ErrorMessage, true ); }
			else                                     { ComDispIcon.Instance.SetDispConnectReq(); }
		}
		else if( m_StepSub == 6 )
		{
			// Only the list shown depends on the near/top-10 flag; the update time, union data and
			// own rank always come from the near request.
			VillageCorpsNetGetRanking work_netData = null;
			if( m_NetRankNearFg ){
				work_netData = m_NetGetNearRankList;
			} else {
				work_netData = m_NetGetTop10RankList;
			}
			m_RankingNo = -1;
			// The union's own rank is found by searching the near list for its id; it stays -1
			// when the union id is -1 or the union is not in that list.
			if( m_NetGetNearRankList.UnionId != -1 ){
				m_RankingNo = m_NetGetNearRankList.GetRankNo( m_NetGetNearRankList.UnionId );
			}
			// This uses the same rank number, so a rank of -1 gives -1 unless a reward bracket
			// covers -1.
			m_RankupNum = m_NetGetRewardList.GetRankRewardNextRankNum( m_RankingNo );

			string eventPeriod = string.Empty;
			if( m_InputEventId != -1 ){
				eventPeriod = ComMessage.GetText( ComMessage.eMesData.COMMON, 1691, UtilClock.ConvDateTimeString6( m_InputEventStartDt ), UtilClock.ConvDateTimeString6( m_InputEventEndDt ) );
			} else {
				// Without an event, the static title is overwritten with a message text and the
				// period stays empty; the arrival branch below does the same.
				m_InputEventTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 1692 );
			}

			string arrivalPeriod = string.Empty;
			if( m_InputArrivalId != -1 ){
				arrivalPeriod = ComMessage.GetText( ComMessage.eMesData.COMMON, 1691, UtilClock.ConvDateTimeString6( m_InputArrivalStartDt ), UtilClock.ConvDateTimeString6( m_InputArrivalEndDt ) );
			} else {
				m_InputArrivalTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 1693 );
			}

			m_DispRanking.SetMenuData( m_NetRankNearFg, m_RankupNum, m_InputEventTitle, eventPeriod, m_InputArrivalTitle, arrivalPeriod );
			m_DispRanking.SetUpdateTime( m_NetGetNearRankList.UpdateBeforeTime, m_NetGetNearRankList.UpdateAfterTime );
			m_DispRanking.SetRankList( work_netData.RankList, work_netData.RankListNum, m_NetGetNearRankList.UnionId );
			m_DispRanking.SetRewardData( m_NetGetRewardList.GetRankRewardData( m_RankingNo ) );
			m_DispRanking.SetUnionData( m_NetGetNearRankList.UnionName, m_NetGetNearRankList.UnionTotalPoint, m_NetGetNearRankList.TotalPoint );
			
			//イベントが開催されていない
			if( m_InputEventId == -1 ){
				// Without an event, the top-10 and ranking-reward buttons get the GLAYOUT display
				// state; the arrival-reward button is handled the same way below.
				m_DispRanking.SetButtonDisp( VillageCorpsRankingDisp.eBUTTON.RANK_TOP10, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
				m_DispRanking.SetButtonDisp( VillageCorpsRankingDisp.eBUTTON.REWARD_RANKING, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
			}
			
			//到着イベントが開催されていない
			if( m_InputArrivalId == -1 ){
				m_DispRanking.SetButtonDisp( VillageCorpsRankingDisp.eBUTTON.REWARD_TOTAL, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
			}
			m_StepReq = eSTEP.MAIN;// Okを待つ必要がないので情報を表示設定出来たら次に移動
		}
	}

	/// <summary>
	/// ステップアラート
	/// </summary>
	private void SetStepSubAlert()
	{
		// -1 is the sub-step value for an unexpected state; StepInit keeps taking its fallback
		// branch while it holds.
		if( m_StepSub != -1 ) { m_StepSub = -1; }
	}
}
