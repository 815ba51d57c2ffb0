/*
 * Runs a confirm-to-create dialog as a per-frame state machine. DispStart queues STEP_LOAD, and
 * each ContMain call first applies any pending step and sub-step requests, then runs the current
 * step. The steps build the BombDoraLayoutDataCreateDialogRoot, wait for fades, network and layout
 * init, play a sound, open the layout and accept input. Req_CreateDecide or Req_CreateCancel (or
 * an error-page request) leads through a close animation, writes the result into the
 * CallBackResultData passed to DispStart, and exits through a fade before all state is cleared. A
 * step requested during one frame only takes effect on the next ContMain call.
 */
using System;

/// <summary>
/// 作成を行う確認ダイアログです。
/// </summary>
public class BombDoraDispCreateDialog : IBombDoraLayoutDataCreateDialog , IBombDoraLayoutDataCreateDialogRoot
{
	public const string			s_MyClassName		 = "BombDoraDispCreateDialog";
	
	/// <summary>
	/// Steps of the state machine; NUM is handed to the dialog step manager, and each REQ_* pair
	/// first starts the close animation and then waits for it to finish.
	/// </summary>
	private enum eStep			//ステップ.
	{
		NONE = 0,				//.なし.
		//.表示.
		STEP_EXITSTART,			//.離脱開始.
		STEP_EXITWAIT,			//.離脱待ち.
		STEP_DIALOGWAIT,		//.ダイアログ待ち.
		STEP_LAYOUTACTION,		//.レイアウトアクション.

		STEP_LOAD,				//.ロード.
		STEP_INIT,				//.初期化処理.
		
		//.VIEW.
		VIEW_START,				//.開始処理.
		VIEW_ACTION,			//.アクション.

		//.結果.
		REQ_CREATEDECIDE,		//.[結果][実行].
		REQ_CREATEDECIDE_WAIT,	//.[結果][実行].

		REQ_CREATECANCEL,		//.[結果][中止].
		REQ_CREATECANCEL_WAIT,	//.[結果][中止].
		
		NUM,					//.数.
	};

	//----------------------------------------------------------------------
	// プロパティ.
	//----------------------------------------------------------------------
	private BombDoraTool.BombDoraWorkData			m_WorkData;			//作業引き継ぐ.
							/// <summary>
							/// Stays at -1 while no dialog runs; DispStart stores the caller's
							/// index here and VIEW_START passes it to the layout's SetDisp.
							/// </summary>
							int						m_Data_ListIndex = -1;	//リスト情報のインデックス番地（使い捨て系の情報）.

	private CallBackResultData						m_ResultData;		//結果.
	private ComDisp2DDefaultCallBack				m_CallBack;			//コールバック.
	private LayoutData_DialogStepManager<eStep>		m_DialogWindow;		//ダイアログウィンドウステップマネージャー.
	private LayoutDataStepManager<eStep>			m_LayoutDataStepManager;//レイアウトデータステップマネージャー.
	private	eStep									m_Step;				//現在ステップ.
	private	eStep									m_StepReq;			//リクエストステップ.
	private	int										m_SubStep;			//サブステップ.
	private	bool									m_SubStepReq;		//サブステップリクエスト.
	private	BombDoraLayoutDataCreateDialogRoot		m_LayoutData;		//レイアウトデータ.
			/// <summary>
			/// SetLayer updates this and forwards it to a live layout, and STEP_LOAD uses it when
			/// it builds a new layout.
			/// </summary>
			Render2DManager.eLayer					m_Layer				= Render2DManager.eLayer.NUM;	//オープンレイヤー.
	private	bool									m_DispLayout;		//表示処理.
	/// <summary>
	/// Set by the result wait steps and read in STEP_EXITSTART; while it is null the exit skips the
	/// fade check and goes straight to STEP_EXITWAIT.
	/// </summary>
	private	string									m_Exit_FadeKey;		//退出時のフェードキー.
	private	int										m_Exit_DelayCount;	//退出時のディレイカウント.

	//処理も委棄.
	private class Req_CreateDecide_Param
	{
		public CallBackResultData						m_ResultData;		//結果.
		public Req_CreateDecide_Param(CallBackResultData a_resultdata)
		{
			m_ResultData	= a_resultdata;
		}
	}
	private class Req_CreateCancel_Param
	{
		public CallBackResultData						m_ResultData;		//結果.
		public Req_CreateCancel_Param(CallBackResultData a_resultdata)
		{
			m_ResultData	= a_resultdata;
		}
	}

	//----------------------------------------------------------------------
	// コンストラクタ.
	//----------------------------------------------------------------------
	public BombDoraDispCreateDialog(BombDoraTool.BombDoraWorkData a_workdata,ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		//プロパティ.
		m_WorkData	= a_workdata;

		//プライベート.
		m_CallBack = a_callback;
		
		// In STEP_DIALOGWAIT, ContMain hands m_StepReq to this manager by reference.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack,eStep.NUM,eStep.STEP_DIALOGWAIT);
		
		m_Layer = a_layer;
		
		m_LayoutData=null;
		m_LayoutDataStepManager=null;
		
		m_Step=eStep.NONE;
		m_StepReq=eStep.NONE;
		m_SubStep=0;
		m_SubStepReq=false;
		m_Exit_FadeKey=null;
		m_Exit_DelayCount=0;
		
		// Clearing here means no result object or request parameter is pending before the first
		// DispStart.
		EndStartClear();
	}

	//----------------------------------------------------------------------
	// リクエスト開始.
	//----------------------------------------------------------------------
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		// Turning input off stops the layout from queuing further requests once VIEW_ACTION has
		// picked one up.
		if( m_LayoutData != null ) m_LayoutData.SetInput(false);

		// The delegate is nulled before adding, so it holds just the reset of the request being
		// started, and RequestFix clears only that request's parameter.
		m_Call_RequestFix	= null;

		m_Call_RequestFix	+= a_callback;
		
		return a_step_to;
	}
	
	//----------------------------------------------------------------------
	//リクエストの最後に修正を行う.
	//----------------------------------------------------------------------
	private eStep RequestFix(eStep a_step_to)
	{
		if( m_LayoutData != null ) m_LayoutData.SetInput(false);
		
		// Must only run after StartRequest has stored a callback, since it is invoked without a
		// null check; the callback clears the request parameter so VIEW_ACTION cannot see it
		// again.
		m_Call_RequestFix();
		
		m_Call_RequestFix	= null;
		
		return a_step_to;
	}

	//----------------------------------------------------------------------
	// リクエストの修正委棄.
	//----------------------------------------------------------------------
	delegate	void	Call_RequestFix();
	Call_RequestFix		m_Call_RequestFix	= null;

	//----------------------------------------------------------------------
	// サウンド通知.
	//----------------------------------------------------------------------
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	//----------------------------------------------------------------------
	//iBLDDP[結果][実行]リクエスト通知.
	//----------------------------------------------------------------------
	private	Req_CreateDecide_Param				m_Req_CreateDecide_Param								= null;
	private	void								Req_CreateDecide_Reset()								{ m_Req_CreateDecide_Param = null; }
	public	void								Req_CreateDecide()
	{
		// Repeat calls while a decide request is pending are ignored; the parameter is cleared by
		// RequestFix through the reset stored in StartRequest, or by EndStartClear.
		if( m_Req_CreateDecide_Param != null ) return;

		//.委棄タイプ.
		m_Req_CreateDecide_Param = new Req_CreateDecide_Param( new CallBackResultData( ) );
	}
	
	//----------------------------------------------------------------------
	//iBLDDP[結果][中止]リクエスト通知.
	//----------------------------------------------------------------------
	private	Req_CreateCancel_Param				m_Req_CreateCancel_Param								= null;
	private	void								Req_CreateCancel_Reset()								{ m_Req_CreateCancel_Param = null; }
	public	void								Req_CreateCancel()
	{
		// ContMain also calls this when an error-page request appears during VIEW_ACTION; a
		// pending cancel ignores further calls.
		if( m_Req_CreateCancel_Param != null ) return;

		//.委棄タイプ.
		m_Req_CreateCancel_Param = new Req_CreateCancel_Param( new CallBackResultData( ) );
	}

	public	void								InitStart()
	{
	}
	
	//----------------------------------------------------------------------
	//終了処理.
	//----------------------------------------------------------------------
	public void SetFinish()
	{
		// Releases the layout without touching m_Step or m_StepReq, so a running state machine
		// keeps its step and the null checks in ContMain skip the layout work.
		if( m_LayoutData != null )
		{
			m_LayoutData.SetFinish();
			m_LayoutData=null;
		}
		m_LayoutDataStepManager=null;
	}
	
	//----------------------------------------------------------------------
	//開始クリア.
	//----------------------------------------------------------------------
	private void EndStartClear()
	{
		//.表示フラグ.
		m_DispLayout = false;
		
		//.結果.
		m_ResultData	= null;
		
		//リクエスト修正.
		m_Call_RequestFix = null;

		// EndStartClear runs from the constructor, DispStart and STEP_EXITWAIT, so the layout is
		// released on each finish and rebuilt by the next STEP_LOAD.
		if( m_LayoutData != null )
		{
			m_LayoutData.SetFinish();
			m_LayoutData=null;
		}
		m_LayoutDataStepManager=null;

		//.リスト情報のインデックス番地（使い捨て系の情報）.
		m_Data_ListIndex	=	-1;

		//リクエスト終了.
		//[結果][実行]リクエスト.
		Req_CreateDecide_Reset();
		
		//[結果][中止]リクエスト.
		Req_CreateCancel_Reset();
	}
	
	//----------------------------------------------------------------------
	//強制Disableイベントする.
	//----------------------------------------------------------------------
	public void SetMustDisableEvent(bool a_flag)
	{
		if( m_LayoutData != null ) m_LayoutData.SetMustDisableEvent(a_flag);
	}
	
	//----------------------------------------------------------------------
	//レイヤー設定.
	//----------------------------------------------------------------------
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
		if( m_LayoutData != null ) m_LayoutData.SetLayer(a_layer);
	}
	
	//----------------------------------------------------------------------
	// 開始通知.
	//----------------------------------------------------------------------
	public bool DispStart(CallBackResultData a_resultdata, int a_data_listindex)
	{
		// A start is accepted only when both the current and the requested step are NONE; a call
		// while a dialog runs, or after one was already queued this frame, returns false and
		// changes nothing.
		if( ( m_StepReq == eStep.NONE ) && ( m_Step == eStep.NONE ) )
		{
			//.start.
			m_StepReq = eStep.STEP_LOAD;
			
			//.初期化処理.
			EndStartClear();
			
			//.結果.
			m_ResultData	= a_resultdata;

			//.リスト情報のインデックス番地（使い捨て系の情報）.
			m_Data_ListIndex	=	a_data_listindex;
			
			//.受付完了.
			return true;
		}
		//.受付拒否.
		return false;
	}
	
	//----------------------------------------------------------------------
	//ビジーチェック.
	//----------------------------------------------------------------------
	public bool IsBusy(bool a_complete_stop)
	{
		// Idle means no step and no request; during STEP_EXITWAIT the dialog counts as not busy
		// unless a_complete_stop asks to wait until the layout's disable has finished.
		if( ( m_StepReq == eStep.NONE ) && ( m_Step == eStep.NONE ) )
		{
			//.ビジーチェック中.
			return false;
		}
		if( ( m_Step == eStep.STEP_EXITWAIT ) && ( a_complete_stop == false ) )
		{
			//.ビジーチェック中.
			return false;
		}
		return true;
	}
	
	//----------------------------------------------------------------------
	// GUIメニューで使うMain.
	//----------------------------------------------------------------------
	public void ContGuiMain()
	{
		//.ダイアログ演出により、レイアウトアクションを変更する.
		m_DialogWindow.Action_GuiMain();
		
		if( m_LayoutData != null ) m_LayoutData.ContGuiMain();
	}
	
	//----------------------------------------------------------------------
	// 毎フレームの処理.
	//----------------------------------------------------------------------
	public bool ContMain(bool a_uic_flag)
	{
		bool	_uic_flag = a_uic_flag;

		//.サブステップリクエスト.
		if( m_SubStepReq == true )
		{
			// A sub-step request takes effect one call later; if the step also changes below, the
			// sub-step is reset to 0 anyway.
			m_SubStepReq = false;
			m_SubStep ++;
		}
		//.ステップ更新検査.
		if( m_Step != m_StepReq )
		{
			// Trace: DispStart sets STEP_LOAD; the next call copies it here and runs sub-step 0,
			// the call after runs sub-step 1, and once that requests STEP_INIT the following call
			// plays the sound.
			m_Step = m_StepReq;
			m_SubStep = 0;//ステップ更新時は、初回ステップに戻す.
		}
		
		//.ステップがNONE（正常終了）の場合は終了.
		if( m_Step == eStep.NONE ) return false;
		
		//エラー通信中の場合はリクエストしない.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		{
			//ステップで分岐.
			switch( m_Step )
			{
			//.表示退出処理.
			case eStep.STEP_EXITSTART:
				//.サブステップ別アクション.
				if( m_SubStep == 0 )
				{
					// Sub-step 0 clears the view flag first, then waits for any running fade
					// before starting the layout's disable.
					m_WorkData.m_ViewFlag = false;
					//.一度でもFadeInを行った場合はFadeOutが終わるまで待っておく.
					if( Fader.ChkFadeNow() == true )
					{
						break;
					}
					
					bool	_fade_flag = false;
					if( m_Exit_FadeKey != null )
					{
						// FadeCheck fills _fade_flag for the stored exit key; when it comes back
						// true, sub-step 1 waits until the fader is idle before moving to
						// STEP_EXITWAIT.
						m_CallBack.FadeCheck(false,m_Exit_FadeKey,ref _fade_flag);
						if( m_LayoutData != null ) m_LayoutData.DisableStart(_fade_flag,m_Exit_DelayCount);
					}
					else
					{
					}

					if( _fade_flag == true )
					{
						//レイアウト入力完了待ち.
						m_SubStepReq = true;
					}
					else
					{
						//終了.
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if( m_SubStep == 1 )
				{
					//.一度でもFadeInを行った場合はFadeOutが終わるまで待っておく.
					if( Fader.ChkFadeNow() == true )
					{
						break;
					}
					
					//終了.
					m_StepReq = eStep.STEP_EXITWAIT;
				}
				break;
			//.表示退出待ち.
			case eStep.STEP_EXITWAIT:
				//.一連の流れが終わったら終了.
				if( m_LayoutData != null && m_LayoutData.IsDisableNow() ) break;
				
				//.初期化処理.
				EndStartClear();
				
				//.動作終了.
				m_StepReq = eStep.NONE;
				
				break;
			case eStep.STEP_DIALOGWAIT://ダイアログステップ.
				//.ダイアログ検査.
				m_DialogWindow.Action_Main(ref m_StepReq );
				break;
			case eStep.STEP_LAYOUTACTION://レイアウトデーター待機.
				// Same pattern for the layout step manager built in STEP_LOAD; the null check
				// covers a call after SetFinish.
				if(m_LayoutDataStepManager != null ) m_LayoutDataStepManager.Action(ref m_StepReq );
				break;
			
			//.ロード.
			case eStep.STEP_LOAD:
				//.サブステップ別アクション.
				if( m_SubStep == 0 )
				{
					// An existing layout is reused; otherwise one is built with a touch manager
					// looked up under s_MyClassName and initialised at once, and sub-step 1 then
					// waits until IsInitNow turns false.
					if( m_LayoutData == null )
					{
						Layout2TouchManager	_layout_touchmanager = null;
						m_CallBack.GetTouchManager(s_MyClassName,ref _layout_touchmanager);
						m_LayoutData = new BombDoraLayoutDataCreateDialogRoot(m_WorkData,this,m_Layer,m_CallBack.GetLayoutItemCollector(),_layout_touchmanager);
						m_LayoutData.InitStart();
					}

					//データアップデート要求.
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData,eStep.STEP_LAYOUTACTION);

					//.このまま次へ.
					m_SubStepReq = true;

				}
				else if( m_SubStep == 1 )
				{
					//.一度でもFadeInを行った場合はFadeOutが終わるまで待っておく.
					if( Fader.ChkFadeNow() == true )
					{
						break;
					}
					
					//.通信中は待つ.
					if( m_CallBack.IsBusy_Net() == true )
					{
						break;
					}
					
					//.レイアウトデータの初期化中は待つ.
					if( m_LayoutData != null && m_LayoutData.IsInitNow() == true ) break;

					//終了.
					m_StepReq = eStep.STEP_INIT;
				}
				break;
			
			//.初期化処理.
			case eStep.STEP_INIT:
				//.サブステップ別アクション.
				if( m_SubStep == 0 )
				{
					//.効果音.
					m_CallBack.PlaySound(new CallBackSoundData(ComSound.eSeList.IMPORTANT1));
					
					//.表示開始へ.
					m_StepReq = eStep.VIEW_START;
				}

				break;
			
			//.表示開始処理.
			case eStep.VIEW_START:
				//.サブステップ別アクション.
				if( m_SubStep == 0 )
				{
					//.待機.
					m_SubStepReq = true;

				}
				else if( m_SubStep == 1 )
				{
					//.通信中は待つ.
					if( m_CallBack.IsBusy_Net() == true )
					{
						// Sub-steps 0 and 1 take at least two calls, the second one holding while
						// the network is busy. Sub-step 2 checks the fader and network again, then
						// calls SetDisp; m_DispLayout limits the open animation to once until a
						// result step clears the flag.
						break;
					}

					//.待機.
					m_SubStepReq = true;
				}
				else if( m_SubStep == 2 )
				{
					//.一度でもFadeInを行った場合はFadeOutが終わるまで待っておく.
					if( Fader.ChkFadeNow() == true )
					{
						break;
					}
					
					//.通信中は待つ.
					if( m_CallBack.IsBusy_Net() == true )
					{
						break;
					}
					
					//.表示フラグ.
					m_WorkData.m_ViewFlag = true;
					
					//.表示処理.
					if(m_LayoutData != null) m_LayoutData.SetDisp(true,m_Data_ListIndex);
					
					//.表示指定.
					if( m_DispLayout == false )
					{
						//.表示指定.
						m_DispLayout = true;

						//.開く演出.
						if( m_LayoutData != null ) m_LayoutData.SetDisp_SetOpenAnime();
					}
					
					//終了.
					m_StepReq = eStep.VIEW_ACTION;
				}
				break;
				
			//.アクション.
			case eStep.VIEW_ACTION:
				//.サブステップ別アクション.
				if( m_SubStep == 0 )
				{
					//@@フェードイン（表示用）.
					bool	_fade_flag = false;
					// Sub-step 0 runs once: if FadeCheck reports true for the view key and the
					// screen is faded out, a fade-in starts. Input is then enabled, and later
					// sub-steps only poll for requests.
					m_CallBack.FadeCheck(true,"FADEKEY_VIEW",ref _fade_flag);
					if( _fade_flag == true ) if( Fader.ChkFadeOut() == true ) Fader.StartFadeIn();
					
					//.入力を受け付ける.
					if( m_LayoutData != null ) m_LayoutData.SetInput(true);
					
					//.待機へ.
					m_SubStepReq = true;
				}
				
				//強制的に「キャンセル」だす.
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					// An error-page request forces a cancel, so the dialog closes with a false
					// result.
					Req_CreateCancel();
				}
				
				//[結果][実行]リクエスト.
				if( m_Req_CreateDecide_Param != null )
				{
					//リクエストを開始.
					m_StepReq = StartRequest(eStep.REQ_CREATEDECIDE,Req_CreateDecide_Reset);
					break;
				}

				//[結果][中止]リクエスト.
				if( m_Req_CreateCancel_Param != null )
				{
					//リクエストを開始.
					m_StepReq = StartRequest(eStep.REQ_CREATECANCEL,Req_CreateCancel_Reset);
					break;
				}
				break;

			//.[結果][実行].
			case eStep.REQ_CREATEDECIDE:
				//.表示フラグのリセット.
				if( m_DispLayout == true )
				{
					// The close animation starts only if the open animation was started in
					// VIEW_START.
					m_DispLayout = false;

					//.閉じる演出.
					if( m_LayoutData != null ) m_LayoutData.SetDisp_SetCloseAnime();
				}

				//.待機.
				m_StepReq = eStep.REQ_CREATEDECIDE_WAIT;
				break;
				
			//.[結果][実行]待機.
			case eStep.REQ_CREATEDECIDE_WAIT:
				//.アニメーション中.
				if( m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() ) break;
				
				//.終了する場合は@@フェードアウト.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				// STEP_EXITSTART uses this key, and passes the delay unchanged to the layout's
				// DisableStart.
				m_Exit_DelayCount = -1;
				
				//.結果.
				if( m_ResultData != null )
				{
					// The caller's result object is written in place; decide reports success and
					// cancel reports failure, both with eMessage.None.
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}
				
				//.処理.
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;
			
			//.[結果][中止].
			case eStep.REQ_CREATECANCEL:
				//.表示フラグのリセット.
				if( m_DispLayout == true )
				{
					m_DispLayout = false;

					//.閉じる演出.
					if( m_LayoutData != null ) m_LayoutData.SetDisp_SetCloseAnime();
				}

				//.待機.
				m_StepReq = eStep.REQ_CREATECANCEL_WAIT;
				break;
				
			//.[結果][中止]待機.
			case eStep.REQ_CREATECANCEL_WAIT:
				//.アニメーション中.
				if( m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() ) {}else{
					
					//.終了する場合は@@フェードアウト.
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					// Mirrors the decide wait but reports failure; the empty block keeps the step
					// waiting while the close animation plays.
					m_Exit_DelayCount = -1;
					
					//.結果.
					if( m_ResultData != null )
					{
						m_ResultData.issuccess	= false;
						m_ResultData.message	= CallBackResultData.eMessage.None;
					}
					
					//.処理.
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
					break;
				}
				break;
			}
			
			//.レイアウトデータメイン.
			if( m_LayoutData != null )
			{
				// A break above only leaves the switch, so the layout's per-frame work runs on
				// every active frame, including frames spent waiting.
				m_LayoutData.ContMain(_uic_flag);
			}
		}
		//.通信メイン. エラーページ時も実行して確実に通信回線を閉じるようにする.
		m_CallBack.ContNetMain();
		
		// Returns true while any step is active; the NONE check above returns false before network
		// processing.
		return true;//続行
	}
}
