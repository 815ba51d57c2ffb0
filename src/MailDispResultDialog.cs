/// <summary>
/// Runs a result dialog as a frame-driven state machine: DispStart queues STEP_LOAD, and each
/// ContMain call first applies the pending step or substep, then runs the current one. Control goes
/// from load, to init with a sound, to view start, which shows the layout with the reward list, and
/// then to view action, where input is enabled and a decide or cancel request is awaited. Either
/// request closes the layout, writes into the caller's CallBackResultData, clears the request
/// through a stored callback, and leaves through the exit steps back to NONE. The layout root is
/// created during loading, receives this object, and is driven by ContMain and ContGuiMain.
/// </summary>
public class MailDispResultDialog : IMailLayoutDataResultDialog, IMailLayoutDataResultDialogLineItem, IMailLayoutDataResultDialogRoot
{
	// ---------------------------------------------------------------- 
	// 定数.

	//----------
	// クラス名.

	public const string s_MyClassName = "MailDispResultDialog";


	//----------
	// ステップ.
	
	private enum eStep
	{
		/// <summary>
		/// NONE means idle: ContMain returns false, and DispStart accepts a start only while both
		/// the current and the requested step are NONE.
		/// </summary>
		NONE = 0,				// 停止中.
		
		STEP_EXITSTART,			// 抜けるの開始.
		STEP_EXITWAIT,			// 抜けるの待ち.

		STEP_DIALOGWAIT,		// ダイアログ待ち.
		STEP_LAYOUTACTION,		// レイアウト動作中.

		STEP_LOAD,				// ロード開始.

		STEP_INIT,				// 初期化.
		VIEW_START,				// 演出開始.
		VIEW_ACTION,			// 演出動作中.

		REQ_DECIDE,				// 応答リクエスト.
		REQ_DECIDE_WAIT,

		REQ_CANCEL,				// 応答リクエスト.
		REQ_CANCEL_WAIT,

		NUM,
	};


	// ---------------------------------------------------------------- 
	// クラス.

	private class Req_Decide_Param
	{
		public Req_Decide_Param(
			)
		{
		}
	}

	private class Req_Cancel_Param
	{
		public Req_Cancel_Param(
			)
		{
		}
	}


	// ---------------------------------------------------------------- 
	// メンバ変数.

	// 共通ワーク.
	private MailTool.MailWorkData			m_WorkData;																// 共通ワーク.
	/// <summary>
	/// Caller-owned result object; both the decide and the cancel path set issuccess to true and
	/// message to None, and EndStartClear drops the reference.
	/// </summary>
	private CallBackResultData				m_ResultData;															// 結果データ.
	private ComDisp2DDefaultCallBack 		m_CallBack;																// コールバック.
	/// <summary>
	/// Its Action_Main gets m_StepReq by reference, so it may pick the next step.
	/// </summary>
	private LayoutData_DialogStepManager <eStep>	m_DialogWindow;															// ダイアログ.
	private Render2DManager.eLayer			m_Layer = Render2DManager.eLayer.NUM;									// 最前面レイヤー.

	private LayoutDataStepManager <eStep>	m_LayoutDataStepManager;

	/// <summary>
	/// Other code writes only m_StepReq; ContMain copies it into m_Step at the start of the next
	/// call and resets m_SubStep to 0.
	/// </summary>
	private eStep m_Step;			// ステップ.
	private eStep m_StepReq;		//			リクエスト.
	private int m_SubStep;			// サブステップ.
	private bool m_SubStepReq;		//		リクエスト.

	private MailLayoutDataResultDialogRoot	m_LayoutData;
	private bool m_DispLayout;
	private delegate void	Call_RequestFix();
	/// <summary>
	/// Holds the reset method for the request being served; StartRequest stores it and RequestFix
	/// runs it once.
	/// </summary>
	private Call_RequestFix	m_Call_RequestFix;

	/// <summary>
	/// While the key is null, STEP_EXITSTART skips the fade check and DisableStart and goes
	/// straight to STEP_EXITWAIT.
	/// </summary>
	private string m_Exit_FadeKey;
	private int m_Exit_DelayCount;

	private LayoutParam_Reward[] 	m_RewardItemList;


	// リクエスト.
	private Req_Decide_Param		m_Req_Decide_Param;
	private Req_Cancel_Param		m_Req_Cancel_Param;

	// ---------------------------------------------------------------- 
	// クラス関数.

	// コンストラクラ.
	public MailDispResultDialog(
		MailTool.MailWorkData a_workdata,
		ComDisp2DDefaultCallBack a_callback,
		Render2DManager.eLayer a_layer
	)
	{
		// 作業領域.
		m_WorkData = a_workdata;

		// コールバック.
		m_CallBack = a_callback;

		// ダイアログ.
		m_DialogWindow = new LayoutData_DialogStepManager <eStep>( m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT );

		// レイヤー.
		m_Layer = a_layer;

		//
		m_LayoutData = null;
		m_LayoutDataStepManager = null;

		// ステップ.
		m_Step    = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		EndStartClear();
	}

	// ステップ設定.
	private eStep StartRequest( eStep a_step_to, Call_RequestFix a_callback )
	{
		if( m_LayoutData != null )
		{
			m_LayoutData.SetInput( false );
		}

		// Clearing first makes the += act as a plain assignment, so only one reset callback is
		// held.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback; // 解除には使わない予定、依存関係で判らなくなるので.

		return a_step_to;
	}

	// ステップ設定.
	private eStep RequestFix( eStep a_step_to )
	{
		if( m_LayoutData != null )
		{
			m_LayoutData.SetInput( false );
		}

		// StartRequest must have stored a callback before this runs; running it clears the served
		// request so VIEW_ACTION cannot pick it up again.
		m_Call_RequestFix();
		m_Call_RequestFix = null;

		return a_step_to;
	}

	// 効果音をならす.
	public void Req_PlaySound( CallBackSoundData a_sounddata )
	{
		m_CallBack.PlaySound( a_sounddata );
	}

	// 決定の応答リクエスト.
	private void Req_Decide_Reset()		{ m_Req_Decide_Param = null; }
	/// <summary>
	/// Repeated calls before the request is served collapse into one; the request is read only in
	/// VIEW_ACTION, so one made earlier waits until then.
	/// </summary>
	public void Req_Decide()
	{
		if( m_Req_Decide_Param == null )
		{
			m_Req_Decide_Param = new Req_Decide_Param();
		}
	}
	
	// キャンセルの応答リクエスト.
	private void Req_Cancel_Reset()		{ m_Req_Cancel_Param = null; }
	public void Req_Cancel()
	{
		if( m_Req_Cancel_Param == null )
		{
			m_Req_Cancel_Param = new Req_Cancel_Param();
		}
	}

	
	//----------
	// インスタンス関数.

	// 初期化開始.
	public void InitStart()		{}

	// 終了の設定.
	public void SetFinish()
	{
		// 一応レイアウトデータを閉じる.
		if( m_LayoutData != null )
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		
		m_LayoutDataStepManager = null;
	}

	// 終了処理.
	private void EndStartClear()
	{
		// 結果データ.
		m_DispLayout = false;
		m_ResultData = null;

		// 修正時のコールバック.
		m_Call_RequestFix = null;

		// レイアウトデータ.
		if( m_LayoutData != null )
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}

		m_LayoutDataStepManager = null;

		// 報酬データ.
		m_RewardItemList = null;

		//---------------
		// リクエスト.
		Req_Decide_Reset();
		Req_Cancel_Reset();
	}

	// イベントを必ず抑制する.
	public void SetMustDisableEvent( bool a_flag )
	{
		if( m_LayoutData != null )
		{
			m_LayoutData.SetMustDisableEvent( a_flag );
		}
	}

	// 最前面レイヤーの設定.
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_Layer = a_layer;

		// レイアウトデータ.
		if( m_LayoutData != null )
		{
			m_LayoutData.SetLayer( a_layer );
		}
	}

	// [開始リクエスト] ダイアログを出す.
	public bool DispStart( CallBackResultData a_resultdata, LayoutParam_Reward[] a_rewarditem_list )
	{
		// EndStartClear runs before the new data is stored, so any previous layout and pending
		// requests are dropped.
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
			m_StepReq = eStep.STEP_LOAD;
			EndStartClear();
			m_ResultData = a_resultdata;

			//
			m_RewardItemList = a_rewarditem_list;

			return true;
		}
		
		return false;
	}
	
	// ビジーかどうか.
	public bool IsBusy( bool a_complete_stop )
	{
		if( m_StepReq == eStep.NONE && m_Step == eStep.NONE )
		{
			return false;
		}
		// With a_complete_stop false, a dialog that is only waiting for its layout to finish
		// disabling counts as idle, once m_Step itself has reached STEP_EXITWAIT.
		if( m_Step == eStep.STEP_EXITWAIT && !a_complete_stop ){ return false; }

		return true;
	}

	// 強制GUI実行.
	public void  ContGuiMain()
	{
		// ダイアログの動作.
		m_DialogWindow.Action_GuiMain();

		//
		if( m_LayoutData != null )
		{
			m_LayoutData.ContGuiMain();
		}
	}
	
	// メインループ.
	public bool ContMain( bool a_uic_flag )
	{
		bool _touch_flag = a_uic_flag;
		// The substep advance is applied before the step change, so a change in the same call
		// resets it; e.g. VIEW_ACTION at substep 0 with a decide pending sets both, and REQ_DECIDE
		// starts at substep 0.
		if( m_SubStepReq )
		{
			m_SubStepReq = false;
			m_SubStep ++;
		}
		if( m_Step != m_StepReq )
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		if( m_Step == eStep.NONE ){
			return false;
		}

		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest(); // エラーページステータス中のリクエストを送らない.

		switch( m_Step )
		{
		// 抜けるの開始.
		case eStep.STEP_EXITSTART:
			{
				if( m_SubStep == 0 )
				{
					// フェード中は待つ.
					if( Fader.ChkFadeNow() )
					{
						break;
					}

					// フェードのチェック.
					bool _isfade = false;
					if( m_Exit_FadeKey != null )
					{
						m_CallBack.FadeCheck( false, m_Exit_FadeKey, ref _isfade );

						// レイアウトロジック - 抜ける開始.
						if( m_LayoutData != null )
						{
							m_LayoutData.DisableStart( _isfade, m_Exit_DelayCount );
						}
					}

					// フェードOutがなければそのまま抜ける.
					if( !_isfade )
					{
						// 終わり.
						m_StepReq = eStep.STEP_EXITWAIT;
					}
					else
					{
						// A fade-out is under way, so substep 1 waits for it to end before
						// exiting.
						m_SubStepReq = true;
					}
				}
				else if( m_SubStep == 1 )
				{
					// フェード中は待つ.
					if( Fader.ChkFadeNow() )
					{
						break;
					}
				
					// 終わり.
					m_StepReq = eStep.STEP_EXITWAIT;
				}

				break;
			}
		
		// 抜けるの待ち.
		case eStep.STEP_EXITWAIT:
			{
				// レイアウトロジック - 抜ける待ち.
				if( m_LayoutData != null && m_LayoutData.IsDisableNow() )
				{
					break;
				}
	
				//---------------
				// 終わったとみなす.
			
				EndStartClear();
				// Once NONE takes effect, the next ContMain returns false and DispStart may start
				// a new display.
				m_StepReq = eStep.NONE;
				
				break;
			}

		// ダイアログ待ち.
		case eStep.STEP_DIALOGWAIT:
			{
				m_DialogWindow.Action_Main( ref m_StepReq );

				break;
			}
		
		// レイアウト動作中.
		case eStep.STEP_LAYOUTACTION:
			{
				if( m_LayoutDataStepManager != null )
				{
					m_LayoutDataStepManager.Action( ref m_StepReq );
				}
				break;
			}
		
		//----------
		// 初期化.
			
		// ロード開始.
		case eStep.STEP_LOAD:
			{
				if( m_SubStep == 0 )
				{
					// The layout root is built only when none exists; the step manager is
					// recreated every time.
					if( m_LayoutData == null )
					{
						Layout2TouchManager _tp = null;
						m_CallBack.GetTouchManager( s_MyClassName, ref _tp );

						m_LayoutData = new MailLayoutDataResultDialogRoot( m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), _tp );
						m_LayoutData.InitStart();
					}
					m_LayoutDataStepManager = new LayoutDataStepManager <eStep> ( m_LayoutData, eStep.STEP_LAYOUTACTION );
					m_SubStepReq = true;
				}
				else if( m_SubStep == 1 )
				{
					// フェード中は待つ.
					if( Fader.ChkFadeNow() )
					{
						break;
					}

					// 通信中は待つ.
					if( m_CallBack.IsBusy_Net() )
					{
						break;
					}

					if( m_LayoutData != null )
					{
						// Busyチェック.
						if( m_LayoutData.IsInitNow() )
						{
							break;
						}
					}

					// Reached only when no fade, no network work and no layout initialisation is
					// pending.
					m_StepReq = eStep.STEP_INIT;
				}
				break;
			}
		
		// 初期化.
		case eStep.STEP_INIT:
			{
				if( m_SubStep == 0 )
				{
					m_CallBack.PlaySound( new CallBackSoundData( ComSound.eSeList.IMPORTANT1 ) );

					m_StepReq = eStep.VIEW_START;
				}
				
				break;
			}

		//----------
		// 演出.
		
		// 演出開始.
		case eStep.VIEW_START:
			{				
				if( m_SubStep == 0 )
				{
					// Substep 0 only advances, so the layout is shown two ContMain calls after
					// VIEW_START begins, at the earliest.
					m_SubStepReq = true;
				}
				else if( m_SubStep == 1 )
				{
					// 通信中は待つ.
					if( m_CallBack.IsBusy_Net() )
					{
						break;
					}

					m_SubStepReq = true;
				}
				else if( m_SubStep == 2 )
				{
					// フェード中は待つ.
					if( Fader.ChkFadeNow() )
					{
						break;
					}

					// 通信中は待つ.
					if( m_CallBack.IsBusy_Net() )
					{
						break;
					}

					// レイアウトを表示にする.
					if( m_LayoutData != null )
					{
						m_LayoutData.SetDisp( true, m_RewardItemList );
					}

					// m_DispLayout lets the open animation start once per display; the decide and
					// cancel steps clear it, so the close animation also starts once.
					if( !m_DispLayout )
					{
						m_DispLayout = true;
						if( m_LayoutData != null )
						{
							m_LayoutData.SetDisp_SetOpenAnime();
						}
					}

					// もどる.
					m_StepReq = eStep.VIEW_ACTION;
				}
				break;
			}
			
		// 演出動作中.
		case eStep.VIEW_ACTION:
			{
				if( m_SubStep == 0 )
				{
					// フェードインを始める.
					bool _isfade = false;
					// The callback decides whether a fade applies for this key, and a fade-in
					// starts only if the screen is currently faded out.
					m_CallBack.FadeCheck( true, "FADEKEY_VIEW", ref _isfade );
					if( _isfade )
					{
						if( Fader.ChkFadeOut() )
						{
							Fader.StartFadeIn();
						}
					}
	
					// レイアウトロジック - 入力.
					if( m_LayoutData != null )
					{
						m_LayoutData.SetInput( true );
					}

					//
					m_SubStepReq = true;
				}

				// This check runs on every VIEW_ACTION call, so an error-page request becomes a
				// cancel request.
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					Req_Cancel();
				}
			
				// リクエスト - 決定.
				if( m_Req_Decide_Param != null )
				{
					// Decide wins when both requests are pending; the cancel request then stays
					// set until EndStartClear.
					m_StepReq = StartRequest( eStep.REQ_DECIDE, Req_Decide_Reset );
				}
				// リクエスト - キャンセル.
				else if( m_Req_Cancel_Param != null )
				{
					m_StepReq = StartRequest( eStep.REQ_CANCEL, Req_Cancel_Reset );
				}

				break;
			}

		// 決定の応答.
		case eStep.REQ_DECIDE:		
			{
				// レイアウトデータ.
				if( m_DispLayout )
				{
					m_DispLayout = false;
					if( m_LayoutData != null )
					{
						m_LayoutData.SetDisp_SetCloseAnime();
					}
				}
				m_StepReq = eStep.REQ_DECIDE_WAIT;
	
				break;
			}

		// 応答待ち.
		case eStep.REQ_DECIDE_WAIT:
			{
				// Waits for the close animation before exiting; with no layout, it exits at once.
				if( m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() )
				{
					break;
				}

				m_Exit_FadeKey = "FADEKEY_NONE";
				m_Exit_DelayCount = -1;
				if( m_ResultData != null )
				{
					// The decide and cancel paths write the same result; they differ only in which
					// request reset runs.
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix( eStep.STEP_EXITSTART );

				break;
			}


		// キャンセルの応答.
		case eStep.REQ_CANCEL:
			{
				// レイアウトデータ.
				if( m_DispLayout )
				{
					m_DispLayout = false;
					if( m_LayoutData != null )
					{
						m_LayoutData.SetDisp_SetCloseAnime();
					}
				}
				m_StepReq = eStep.REQ_CANCEL_WAIT;

				break;
			}

		// 応答待ち.
		case eStep.REQ_CANCEL_WAIT:
			{
				if( m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() )
				{
					break;
				}

				m_Exit_FadeKey = "FADEKEY_NONE";
				m_Exit_DelayCount = -1;
				if( m_ResultData != null )
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix( eStep.STEP_EXITSTART );

				break;
			}
		}
		
		//----------
		// レイアウト.
		if( m_LayoutData != null )
		{
			// The layout and the callback's network work run after the step on every active call,
			// wait steps included.
			m_LayoutData.ContMain( _touch_flag );
		}

		//コールバック.
		m_CallBack.ContNetMain();
		
		//
		return true;
	}

}
