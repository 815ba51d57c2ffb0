/// <summary>
/// Runs a trade dialog screen as a step machine driven once per frame. DispStart arms it, and each
/// ContMain call first applies the step or sub-step requested on the previous call, then runs the
/// current step. A normal run goes through load, init, view start and view action. There, a cancel
/// or decide request moves it into a closing sequence that fills the caller's result data and ends
/// in the exit steps, after which the state returns to NONE. Steps change only through m_StepReq,
/// so the helpers return the next step instead of setting it.
/// </summary>
public class TradeDialogDispView : ITradeDialogLayoutDataView
							,ITradeDialogLayoutDataViewRoot
{
	public const string s_MyClassName = "TradeDialogDispView";

	/// <summary>
	/// The layer can be changed later with SetLayer. The constructor ends with EndStartClear, so
	/// the request slots and the result start empty.
	/// </summary>
	public TradeDialogDispView(TradeDialogTool.TradeDialogWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		// ワークデータ
		m_WorkData	= a_workdata;
		m_CallBack = a_callback;
		
		// ウインドウ管理
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);

		// レイヤー
		m_Layer = a_layer;

		m_LayoutData	= null;
		m_LayoutDataStepManager	= null;
		// Step state starts at NONE, so DispStart is accepted and IsBusy reports false until the
		// first run.
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		// The exit fade key and delay are read only by STEP_EXITSTART, and every closing path in
		// ContMain overwrites them before moving there.
		m_Exit_FadeKey	= null;
		m_Exit_DelayCount	= 0;

		EndStartClear();
	}


	// リクエスト条件指定
	delegate void Call_RequestFix();
	/// <summary>
	/// Turns off layout input and stores a_callback as the only pending fix callback; the field is
	/// cleared before the +=, so any earlier callback is replaced. Returns a_step_to so the caller
	/// can assign it to m_StepReq.
	/// </summary>
	eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		// リクエスト
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		return a_step_to;
	}
	eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		// Runs the callback stored by StartRequest, which clears the request slot that started
		// this closing path, so StartRequest must already have run on the same path.
		m_Call_RequestFix();
		m_Call_RequestFix = null;
		
		return a_step_to;
	}


	// サウンドのリクエスト
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}


	// [Req]キャンセル通知
	void Req_Cancel_Reset()
	{
		m_Req_Cancel_Param = null;
	}
	/// <summary>
	/// Only the first cancel is kept and repeats are ignored until Req_Cancel_Reset empties the
	/// slot, either when the close is fixed or in EndStartClear.
	/// </summary>
	public void Req_Cancel()
	{
		// 受付
		if(m_Req_Cancel_Param == null)
		{
			m_Req_Cancel_Param	= new Req_Cancel_Param();
		}
	}

	// [Req]決定通知
	void Req_Decide_Reset()
	{
		m_Req_Decide_Param = null;
	}
	/// <summary>
	/// Follows the same first-wins rule as Req_Cancel. A fresh result object receives the network
	/// outcome, and a_rate multiplies the received count in the success message.
	/// </summary>
	public void Req_Decide(int a_rate)
	{
		// 受付
		if(m_Req_Decide_Param == null)
		{
			m_Req_Decide_Param	= new Req_Decide_Param(new CallBackResultData(), a_rate);
		}
	}


	
	public void InitStart()
	{
	}
	/// <summary>
	/// Releases the layout and its step manager but leaves the step state as it is.
	/// </summary>
	public void SetFinish()
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData	= null;
		}
		m_LayoutDataStepManager	= null;
	}




	// 終端クリア
	void EndStartClear()
	{
		// Resets per-run state: finishes and drops the layout, forgets the caller's result and the
		// pending fix callback, and empties both request slots.
		m_DispLayout	= false;
		m_ResultData	= null;
		m_Call_RequestFix	= null;

		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData	= null;
		}
		m_LayoutDataStepManager	= null;

		Req_Cancel_Reset();
		Req_Decide_Reset();
	}



	// 入力不許可状態設定
	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	// レイヤー設定
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// Stored so that a layout created later in STEP_LOAD uses it, and also forwarded to the
		// current layout.
		m_Layer	= a_layer;
		if(m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}


	/// <summary>
	/// 画面表示を開始する
	/// </summary>
	/// <returns><c>true</c>, if start was disped, <c>false</c> otherwise.</returns>
	/// <param name="a_resultdata">Result data.</param>
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// 画面開きシーケンス中でないなら
		// 画面が開き切ってないなら失敗しない
		if(m_StepReq == eStep.NONE
		&& m_Step == eStep.NONE)
		{
			// Accepted only when fully idle. The request takes effect on the next ContMain, and
			// EndStartClear runs before a_resultdata is stored so the new result is not cleared.
			m_StepReq = eStep.STEP_LOAD;
			EndStartClear();

			m_ResultData	= a_resultdata;
			
			return true;
		}
		return false;
	}

	// 処理中かどうか
	public bool IsBusy(bool a_complete_stop)
	{
		if(m_StepReq == eStep.NONE
		&& m_Step == eStep.NONE)
		{
			return false;
		}
		
		// During STEP_EXITWAIT the dialog counts as free unless the caller asks for a complete
		// stop, even though the layout may still be disabling.
		if(m_Step == eStep.STEP_EXITWAIT
		&& !a_complete_stop)
		{
			return false;
		}
		
		return true;
	}
	
	public void ContGuiMain()
	{
		m_DialogWindow.Action_GuiMain();

		if(m_LayoutData != null)
		{
			m_LayoutData.ContGuiMain();
		}
	}
	/// <summary>
	/// Returns false only when idle after applying requests. Otherwise it runs the current step,
	/// then the layout's and the callback's per-frame main, and returns true.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{
		bool	in_uic_flag	= a_uic_flag;
		
		// A sub-step request advances by one, but a step change on the same call resets the
		// sub-step to 0, so the step change wins.
		if(m_SubStepReq)
		{
			m_SubStepReq	= false;
			m_SubStep	+= 1;
		}
		if(m_Step != m_StepReq)
		{
			m_Step	= m_StepReq;
			m_SubStep	= 0;
		}

		if(m_Step == eStep.NONE)
		{
			return false;
		}

		// ジャンプリクエストを解放
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch(m_Step)
		{
		case eStep.STEP_EXITSTART:
			// Sub-step 0 waits for any fade, then starts the exit fade by key and tells the layout
			// to disable. If that fade animates, sub-step 1 waits for it to end before
			// STEP_EXITWAIT; otherwise that wait is skipped.
			if(m_SubStep == 0)
			{
				// フェード中なら抜ける
				if(Fader.ChkFadeNow())
				{
					break;
				}
 
				// Exitのフェードに入る
				bool	is_anime_alphachange	= false;
				if(m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref is_anime_alphachange);

					// Disableを始めて通知
					if(m_LayoutData != null)
					{
						m_LayoutData.DisableStart(is_anime_alphachange, m_Exit_DelayCount);
					}
				}

				// アニメがあるなら終わるのを待つ
				if(is_anime_alphachange)
				{
					m_SubStepReq	= true;
				}
				else
				{
					m_StepReq	= eStep.STEP_EXITWAIT;
				}
			}
			else if(m_SubStep == 1)
			{
				// フェード中なら抜ける
				if(Fader.ChkFadeNow())
				{
					break;
				}
				
				m_StepReq	= eStep.STEP_EXITWAIT;
			}
			break;
		case eStep.STEP_EXITWAIT:
			// Holds until the layout finishes disabling, then clears per-run state and returns to
			// NONE, after which DispStart is accepted again.
			if(m_LayoutData != null
			&& m_LayoutData.IsDisableNow())
			{
				break;
			}
			EndStartClear();
			m_StepReq = eStep.NONE;
			break;



		// ダイアログ系
		case eStep.STEP_DIALOGWAIT:
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;


		// データレイアウト
		case eStep.STEP_LAYOUTACTION:
			if(m_LayoutDataStepManager != null)
			{
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;
		case eStep.STEP_LOAD:
			// Sub-step 0 creates the layout only when none exists and builds its step manager with
			// STEP_LAYOUTACTION. Sub-step 1 waits until the fade, the network and layout
			// initialisation have all finished.
			if(m_SubStep == 0)
			{
				// 前にないなら作る
				if(m_LayoutData == null)
				{
					Layout2TouchManager	l_touch	= null;
					m_CallBack.GetTouchManager(s_MyClassName, ref l_touch);
					m_LayoutData	= new TradeDialogLayoutDataViewRoot(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), l_touch);
					m_LayoutData.InitStart();
				}
				
				// ローカルアクション開始
				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);

				// 読み込みシーケンス
				m_SubStepReq	= true;
			}
			else if(m_SubStep == 1)
			{
				// フェードが終わるまで待つ
				if(Fader.ChkFadeNow())
				{
					break;
				}

				// 通信中なら待つ
				if(m_CallBack.IsBusy_Net())
				{
					break;
				}

				// レイアウト初期化中なら待つ
				if(m_LayoutData != null
				&& m_LayoutData.IsInitNow())
				{
					break;
				}

				// 次へ
				m_StepReq	= eStep.STEP_INIT;
			}
			break;
		case eStep.STEP_INIT:
			if(m_SubStep == 0)
			{
				// 次へ
				m_StepReq	= eStep.VIEW_START;
			}
			break;
		case eStep.VIEW_START:
			if(m_SubStep == 0)
			{
				// フェードが終わるまで待つ
				if(Fader.ChkFadeNow())
				{
					break;
				}
				
				// 通信中なら待つ
				if(m_CallBack.IsBusy_Net())
				{
					break;
				}

				// レイアウト開始
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp(true);
				}

				// オープンアニメがされていないならやる
				if(!m_DispLayout)
				{
					m_DispLayout	= true;
					if(m_LayoutData != null)
					{
						m_LayoutData.SetDisp_SetOpenAnime();
					}
				}

				// 次へ
				m_StepReq	= eStep.VIEW_ACTION;
			}
			break;
		case eStep.VIEW_ACTION:
			// Sub-step 0 runs once: it fades in, enables input, then advances. The request checks
			// below run on every frame of this step, including that first one.
			if(m_SubStep == 0)
			{
				// 見えるエフェクト
				bool	is_anime = false;
				m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref is_anime);
				if(is_anime && Fader.ChkFadeOut())
				{
					Fader.StartFadeIn();
				} 

				// 操作通知
				if(m_LayoutData != null)
				{
					m_LayoutData.SetInput(true);
				}

				// 操作状態にする
				m_SubStepReq	= true;
			}


			// エラーページリクエストが発生したら遷移リクエストを発行する
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				// An error page request is turned into an ordinary cancel, so it closes through
				// the cancel path.
				Req_Cancel();
			}


			// リクエスト
			if(m_Req_Cancel_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_CANCEL, Req_Cancel_Reset);
			}
			else if(m_Req_Decide_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_DECIDE, Req_Decide_Reset);
			}
			break;


		// キャンセルリクエスト
		case eStep.REQ_CANCEL:
			// オープンアニメがされているならやる
			if(m_DispLayout)
			{
				m_DispLayout	= false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
				
			// 初期化中なら待つ
			m_StepReq = eStep.REQ_CANCEL_WAIT;
			break;
			// キャンセルリクエスト待ち
		case eStep.REQ_CANCEL_WAIT:
			// 初期化中なら待つ
			if(m_LayoutData != null
			&& m_LayoutData.SetDisp_IsAnime())
			{
				break;
			}

			// フェードなし、リザルトを作る、次のシーンに行く
			m_Exit_FadeKey	= "FADEKEY_NONE";
			m_Exit_DelayCount	= -1;
			if(m_ResultData != null)
			{
				m_ResultData.issuccess	= false;
				m_ResultData.message	= CallBackResultData.eMessage.None;
			}
			m_StepReq	= RequestFix(eStep.STEP_EXITSTART);
			break;



		// Requestsend
		case eStep.REQ_DECIDE:
			m_StepReq = eStep.REQ_DECIDE_NET;
			break;


			// 通信準備
		case eStep.REQ_DECIDE_NET:
			// m_Req_Decide_Param is non-null here because only RequestFix clears it, and that runs
			// later on this path. The network outcome goes into the request's own result object,
			// not the caller's.
			m_CallBack.Req_TradeDialogNet_Execute(m_Req_Decide_Param.m_ResultData, m_WorkData);
			// 次へ
			m_StepReq	= m_LayoutDataStepManager.EndWaitNet(eStep.REQ_DECIDE_NET_END, m_CallBack.IsBusy_Net);
			break;
		case eStep.REQ_DECIDE_NET_END:
			// On success the message arguments are the target name and GetCount_To times the rate;
			// a count of 3 with rate 2 gives "6". On failure the dialog exits at once with an
			// unsuccessful result and no close animation.
			if(m_Req_Decide_Param.m_ResultData.issuccess)
			{
				m_StepReq	= m_DialogWindow.StartDialog_ComAlart_WithItemOk(eStep.REQ_DECIDE_VIEW_END,
																			 m_WorkData.m_DialogParam.ItemMasterId_To,
																			 m_WorkData.m_DialogParam.IconNo_To,
																			 new Label_Id_And_Args(1633, null),
																			 new Label_Id_And_Args(1632, null),
																			 new Label_Id_And_Args(16, new object[]{ m_WorkData.m_DialogParam.Name_To, (m_WorkData.m_DialogParam.GetCount_To * m_Req_Decide_Param.m_Rate).ToString() }),
																			 new CallBackSoundData(ComSound.eSeList.WINDOW_GLAD));
			}
			// 次へ
			else
			{
				m_Exit_FadeKey	= "FADEKEY_NONE";
				m_Exit_DelayCount	= -1;
				if(m_ResultData != null)
				{
					m_ResultData.issuccess	= false;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}
				m_StepReq	= RequestFix(eStep.STEP_EXITSTART);
			}
			break;


			// 画面を閉じる
		case eStep.REQ_DECIDE_VIEW_END:
			// オープンアニメがされているならやる
			if(m_DispLayout)
			{
				m_DispLayout	= false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			// 初期化中なら待つ
			m_StepReq = eStep.REQ_DECIDE_VIEW_END_WAIT;
			break;
			// 画面を閉じる
		case eStep.REQ_DECIDE_VIEW_END_WAIT:
			// 初期化中なら待つ
			if(m_LayoutData != null
			&& m_LayoutData.SetDisp_IsAnime())
			{
				break;
			}
			
			// フェードなし、リザルトを作る、次のシーンに行く
			m_Exit_FadeKey	= "FADEKEY_NONE";
			m_Exit_DelayCount	= -1;
			if(m_ResultData != null)
			{
				// This is the only path that reports success to the caller's result data.
				m_ResultData.issuccess	= true;
				m_ResultData.message	= CallBackResultData.eMessage.None;
			}
			m_StepReq	= RequestFix(eStep.STEP_EXITSTART);
			break;
		}

		
		// レイアウトのメイン
		if(m_LayoutData != null)
		{
			// Runs after the step switch on every active frame, including frames where a case
			// broke early to wait.
			m_LayoutData.ContMain(in_uic_flag);
		}

		// 通信処理
		m_CallBack.ContNetMain();
		
		return true;
	}






	// ダイアログ用ステップ
	enum eStep
	{
		NONE = 0,			// 無し


		STEP_EXITSTART,		// 終了初期化
		STEP_EXITWAIT,		// 終了待ち

		STEP_DIALOGWAIT,	// ダイアログウインドウの為のステップ


		STEP_LAYOUTACTION,	// レイアウトアクションステップ


		STEP_LOAD,			// ロード
		STEP_INIT,			// レイアウト操作開始ボタン無し
		VIEW_START,			// 画面開始
		VIEW_ACTION,		// 画面内


		REQ_CANCEL,			// キャンセルリクエスト
		REQ_CANCEL_WAIT,	// キャンセルリクエスト中

		REQ_DECIDE,			// Requestsend
		REQ_DECIDE_NET,		// 通信
		REQ_DECIDE_NET_END,		// 通信
		REQ_DECIDE_VIEW_END,		// ダイアログ無しでの終了処理
		REQ_DECIDE_VIEW_END_WAIT,		// ダイアログ無しでの終了処理

		/// <summary>
		/// NUM is the step count passed to the dialog manager.
		/// </summary>
		NUM,
	};

	// ステップ
	TradeDialogDispView.eStep m_Step;
	TradeDialogDispView.eStep m_StepReq;
	int m_SubStep;
	bool m_SubStepReq;

	// 画面データ
	TradeDialogTool.TradeDialogWorkData m_WorkData;	// リソース
	CallBackResultData	m_ResultData;

	// コールバック
	ComDisp2DDefaultCallBack m_CallBack;


	// データレイアウト
	TradeDialogLayoutDataViewRoot m_LayoutData;
	/// <summary>
	/// Set in VIEW_START, and cleared by the close steps and by EndStartClear.
	/// </summary>
	bool m_DispLayout;

	// 終了設定
	string m_Exit_FadeKey;				// 終了するときのフェード
	int m_Exit_DelayCount;				// 終了するときのフェードディレイ
	


	// リクエスト処理
	// リクエスト条件指定
	Call_RequestFix m_Call_RequestFix;

	// レイヤー
	Render2DManager.eLayer m_Layer	= Render2DManager.eLayer.NUM;


	// [Req]キャンセル通知
	class Req_Cancel_Param
	{
		public Req_Cancel_Param()
		{
		}
	}
	Req_Cancel_Param	m_Req_Cancel_Param;
	
	// [Req]決定通知
	class Req_Decide_Param
	{
		public CallBackResultData m_ResultData;
		/// <summary>
		/// The default of 1 is always replaced by the constructor argument.
		/// </summary>
		public int m_Rate = 1;

		public Req_Decide_Param(CallBackResultData a_resultdata, int a_rate)
		{
			m_ResultData	= a_resultdata;
			m_Rate = a_rate;
		}
	}
	Req_Decide_Param m_Req_Decide_Param;


	// ウインドウ管理
	LayoutData_DialogStepManager<eStep> m_DialogWindow;

	// レイアウトアクションステップ
	LayoutDataStepManager<eStep> m_LayoutDataStepManager;
}
