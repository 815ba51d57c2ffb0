/*
 * Runs the village-map relocation flow as a step machine that ContMain drives once per frame. It
 * refreshes server data, making the move free when every facility is developed. It plays a
 * tutorial drama until that tutorial is marked cleared, then shows a confirm or refusal window
 * based on the cooldown and money. It sends the relocation request and restarts the village scene.
 * Handlers change steps only through StepReq, which ContMain applies on its next frame.
 */
using LanbeTix;

/// <summary>
/// 村マップ移動メイン.
/// </summary>
public class VillageMovingMain
{
	public enum eStep{
		GET_COST,
		INIT_START,
		CONT_TUTORIAL,
		ACCESS_TUTORIAL,	// チュートリアル更新要求送信待ち
		CONT_CONFIRM,
		ACCESS_MOVING_REQ,
		EXIT_ALL,

		NUM,
	}

	private VillageMain m_Main;

	private VillageNetMovingReq m_NetMovingReq;

	private eStep m_Step = 0;
	private eStep m_StepReq = 0;
	/// <summary>
	/// Frames spent in the current step. It starts at -1 so the first frame of a step sees 0, which
	/// the handlers use for one-time setup.
	/// </summary>
	private int   m_CntStep = -1;

	/// <summary>
	/// Set only after a successful relocation; it decides which scene ContExitWait restarts into.
	/// </summary>
	private bool	m_MapMoveFg = false;		// 村マップを移動した
	/// <summary>
	/// False for refusal windows and error alerts, so closing the window simply exits.
	/// </summary>
	private bool	m_Enable = false;
	/// <summary>
	/// Set after a recoverable server error so that going back to CONT_CONFIRM keeps the error
	/// alert instead of building a new window.
	/// </summary>
	private bool	m_Error = false;
	/// <summary>
	/// True when every facility was developed at the last cost check; InitWindow then moves the
	/// cooldown earlier and uses the all-developed message.
	/// </summary>
	private bool	m_AllDevelop = false;

	/*----------------------------------------------------------------------------------------------*/
	/**
	 * コンストラクタ
	 */
	public VillageMovingMain( VillageMain parent )
	{
		m_Main = parent;
		m_NetMovingReq = new VillageNetMovingReq( parent );
	}

	/*----------------------------------------------------------------------------------------------*/
	/**
	 * ステップゲッター
	 */
	public eStep Step{
		get{ return m_Step; }
		set{ this.m_Step = value; }
	}
	public eStep StepReq{
		get{ return m_StepReq; }
		set{ this.m_StepReq = value; }
	}

	/*---------------------------------------------------------------------------------------------*/
	/**
	 * 開放
	 */
	public void ContChangeScene()
	{
		m_NetMovingReq = null;
		m_Main = null;
	}

	/*---------------------------------------------------------------------------------------------*/
	/**
	 * メイン
	 */
	public void ContMain()
	{
		// A changed request takes effect here and resets the counter, which then becomes 0 for the
		// new step's first frame.
		if( Step != StepReq ){
			Step = StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount( ref m_CntStep, 1 );
	
		switch( Step ){
	 	 /*---------------------------------------------------------------------------------------------*/
		case eStep.GET_COST:			ContGetCost();			break;		/* 支払いコスト取得 */
		case eStep.INIT_START:			ContInitStart();		break;		/* スタート時初期化 */
		case eStep.CONT_TUTORIAL:		ContTutorial();			break;		/* チュートリアル */
		case eStep.ACCESS_TUTORIAL:		ContAccessTutorial();	break;		/* アクセス */
		case eStep.CONT_CONFIRM:		ContConfirmMain();		break;		/* 確認表示 */
		case eStep.ACCESS_MOVING_REQ:	ContAccessMovingReq();	break;		/* 領地移動実行要求 */
		case eStep.EXIT_ALL: 			ContExitWait();			break;		/* 終了時クリア */	
		}

		// Map input and zoom are forbidden again on every frame while this flow runs.
		m_Main.MapModel.ForbidInput = true;
		m_Main.MapModel.ForbidZoom = true;
	}

	/**
	 * 支払いコスト取得
	 * 	- 移動完了していない建物が残っていたら移動にお金かかるよというメッセージ有り
	 */
	private void ContGetCost()
	{
		// On the first frame, clear the header, drop the all-developed flag and ask for fresh net
		// data. Later frames wait until that read is done.
		if( m_CntStep == 0 ){
			m_Main.MapMain.MapDisp2D.ResetHeaderText();
			m_AllDevelop = false;			// 全開発フラグクリア
		
			VillageMain.SetNetDataReq();	// ネット読み込み要求
		}else{
			if( VillageMain.NetDataReq == false ){					// ネット読み込みOK？
				// When every facility is developed, the move costs nothing.
				if( m_Main.MapMain.ChkDevelopAll() == true ) {		// 全施設開発済み？
					ComUser.MapMoveCost = 0;
					m_AllDevelop = true;							// 全開発フラグを立てる
				}
				m_StepReq = eStep.INIT_START;
			}
		}
	}

	/**
	 * スタート時初期化
	 */
	private void ContInitStart()
	{
		m_MapMoveFg = false;		// 村マップではなく、遠征などに行った場合の為
		m_Error = false;
		m_Main.MapMain.MapDisp2D.ResetHeaderText();

		// The tutorial drama plays only until that tutorial ID is marked cleared; after that the
		// flow goes straight to the confirm window.
		if( ComTutorial.ChkTutoId( (int)TutorialDefine.eTutorialIndex._16_CONSTRUCTIONMODECLEARVIEW ) == false ) {
			StepReq = eStep.CONT_TUTORIAL;
		} else {
			StepReq = eStep.CONT_CONFIRM;
		}
	}

	/**
	 * 終了待ち
	 */
	private void ContExitWait()
	{
		// 以下どれかに遷移するので、データクリアしておく
		Step = eStep.GET_COST;
		// Step is reset directly along with StepReq, so the next ContMain sees no change and
		// GET_COST runs from frame 0.
		StepReq = eStep.GET_COST;
		m_CntStep = -1;

		// 再始動処理
		if( m_MapMoveFg == true ){
			m_Main.SetVilSceneReq( VillageMain.eVilScene.INIT_CORPSE_MOVE );			// 遠征移動モードで再始動
		}else{
			m_Main.SetVilSceneReq( VillageMain.eVilScene.MAP );							// 村再始動
		}
	}

	/**
	 * ウインドウ初期化
	 */
	private void InitWindow()
	{
		long dt = ComUser.MapMoveDate;
		if( m_AllDevelop == true  ) {
			// When everything is developed, the cooldown end is moved earlier by
			// MapMoveDate_CompBonus through AddDayTime.
			dt = UtilClock.AddDayTime( ComUser.MapMoveDate, -ComUser.MapMoveDate_CompBonus );
		}
		if( dt <= 0 ) {
			dt = 0;
		}

		// If the server time is still before the cooldown end, the remaining time is shown and the
		// move is refused. Otherwise the money check decides between a refusal and a yes/no
		// confirm.
		if( dt > ComUpdate.Instance.ServerDayTime ){	// 時間制限中

			int year, month, day, hour, min, sec;
			long rest = UtilClock.GetDateTimeDiv( dt, ComUpdate.Instance.ServerDayTime, false );
			UtilClock.ConvDateTimeSplit( out year, out month, out day, out hour, out min, out sec, rest );

			// The all-developed case always shows hours, minutes and seconds. Otherwise a rest of
			// one day or more shows only days: 1 day and 3 hours left shows "1".
			if( m_AllDevelop == true  ) {
				ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.MAP_MOVE_REST_TIME_ALL, hour.ToString(), min.ToString(), sec.ToString() );
			} else if( day >= 1 ) {
				ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.MAP_MOVE_REST_TIME_DAY, day.ToString() );
			} else {
				ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.MAP_MOVE_REST_TIME_TIME, hour.ToString(), min.ToString(), sec.ToString() );
			}

			ComSound.PlaySe( ComSound.eSeList.WINDOW_LACK );			// フェイル音	
			m_Enable = false;
		}else{
			// Not enough money shows the cost with an OK-only window.
			if( ComUser.MoneyRest < ComUser.MapMoveCost ) {				// 支払い不可な場合
				ComAlart.SetNormalSSWindowOk( (int)ComMessage.eMessageIndex.MAP_MOVE_NOT_ENOUGH, ComUser.MapMoveCost );
				ComSound.PlaySe( ComSound.eSeList.WINDOW_LACK );		// フェイル音	
				m_Enable = false;
			}else{
				ComAlart.SetNormalSSWindowYesNo( (int)ComMessage.eMessageIndex.MAP_MOVE_CONFIRM, ComUser.MapMoveCost.ToString() );
				ComSound.PlaySe( ComSound.eSeList.WINDOW_CONFIRM );		// 選択音	
				m_Enable = true;
			}
		}
	}

	/**
	 * チュートリアル
	 */
	private void ContTutorial()
	{
		if ( m_CntStep == 0 ) {
			ComDrama.DramaStart( "01_01_640", false, null, Render2DManager.eLayer.CEN_TOP );
		} else {
			if( ComDrama.IsDramaPlayEnd() == true ) {
				ComDrama.DramaReset();
				StepReq = eStep.ACCESS_TUTORIAL;
			}
		}
	}

	/**
	 * アクセス(チュートリアル更新)
	 */
	private void ContAccessTutorial()
	{
		if( ComTutorial.ContAccessSetTutoClear( (int)TutorialDefine.eTutorialIndex._16_CONSTRUCTIONMODECLEARVIEW ) == true ){
			StepReq = eStep.CONT_CONFIRM;
		}
	}

	/**
	 * 確認ウインドウ メイン
	 */
	private void ContConfirmMain()
	{
		// The window is built only on the first frame, and not at all after a server error,
		// because the error alert is already showing.
		if ( m_CntStep == 0 ) {
			if( m_Error == false ){
				InitWindow();
			}
		}else{
			// Acts once the window has closed. Refusals exit, and OK or DECIDE sends the request
			// while CANCEL exits.
			if( ComAlart.ChkWindowDisp() == false ){
				if( m_Enable == false ){
					StepReq = eStep.EXIT_ALL;

				}else{
					switch( ComAlart.GetInputButton() ){
					case ComAlart.eButton.OK:
					case ComAlart.eButton.DECIDE:	StepReq = eStep.ACCESS_MOVING_REQ;		break;
					case ComAlart.eButton.CANCEL:	StepReq = eStep.EXIT_ALL;				break;
					}
				}
			}
		}
	}

	/**
	 * 移動アクセス
	 */
	private void ContAccessMovingReq()
	{
		// The request is sent only on the first frame; every frame after that polls for success,
		// error or failure.
		if( m_CntStep == 0 ) {
			m_NetMovingReq.Request();
		}
		
		if( m_NetMovingReq.ChkSuccess() ){
			m_Main.MapMain.MapData.ChkDevStatAll();			// 施設稼動状態チェック
			
			m_MapMoveFg = true;
			StepReq = eStep.EXIT_ALL;
		}else if( m_NetMovingReq.ChkError() ){
			switch( m_NetMovingReq.ResultCode ){
				// These two result codes show the server message and return to CONT_CONFIRM with
				// m_Error set, which exits once the alert closes. Any other code, or a failed
				// request, goes to the error page.
				case -20310:	
				case -20101:	
					ComAlart.SetNormalSWindowClose( 0, m_NetMovingReq.ErrorMessage );	// エラーメッセージ
				    ComSound.PlaySe( ComSound.eSeList.ERROR );	// エラー
				    
					// エラーアラート呼び出し→再始動
					m_Enable = false;
					m_Error = true;
					StepReq = eStep.CONT_CONFIRM;
					break;
				default:	
					SceneGame.SetErrorPage( 
						eErrorType.ERROR_CODE ,
						m_NetMovingReq.ResultCode,
						m_NetMovingReq.ErrorMessage,
						true 
						);
					break;
			}
		}else if( m_NetMovingReq.ChkFailed() ){
			SceneGame.SetErrorPage( 
				eErrorType.ERROR_CODE ,
				m_NetMovingReq.ResultCode,
				m_NetMovingReq.ErrorMessage,
				true 
			);
		}
	}
		
	/*---------------------------------------------------------------------------------------------*/
	/**
	 * GUI 描画メイン
	 */
	public void ContGuiMain()
	{
	}
	
}
