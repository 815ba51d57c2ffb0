/*
 * Runs a frame-by-frame step machine for the support organize screen. DispStart queues STEP_LOAD,
 * and each ContMain call first applies pending step and sub-step requests, then runs the current
 * step. The flow goes load, init, view start (optionally sending a support-load network request)
 * and then view action. In view action, input from the layout data arrives through the Req_*
 * methods as parameter objects. The first pending request becomes a REQ_* step via StartRequest,
 * and each REQ_* step ends with RequestFix, which clears that request and returns the next step.
 * Return and select write the outcome into the caller's CallBackResultData and go through
 * STEP_EXITSTART and STEP_EXITWAIT back to NONE.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;


/* ----------------------------------------

	OrganizeDispSupport.cs

	Description：オーガナイズ

   ----------------------------------------*/
public class OrganizeDispSupport : ILayoutDataReturnButton, ILayoutDataWeaponAndCharaMini, IOrganizeLayoutDataSupport, IOrganizeLayoutDataSupportItem
{
	/// <summary>
	/// Name passed to m_CallBack.GetTouchManager when STEP_LOAD creates the layout data.
	/// </summary>
	public const string		s_MyClassName		= "OrganizeDispSupport";

	/* ----------------------------------------------------------------
	 * パブリックメンバ定義
	 * ---------------------------------------------------------------- */
	
    /* ----------------------------------------------------------------
	 * プライベートメンバ定義
	 * ---------------------------------------------------------------- */
	private OrganizeTool.OrganizeWorkData										m_WorkData;						// 汎用ワークデータ
	/// <summary>
	/// Caller's result object from DispStart; filled in by the return and select steps and set to
	/// null by EndStartClear once the exit has finished.
	/// </summary>
	private CallBackResultData													m_ResultData;					// 帰りのデータ
	private ComDisp2DDefaultCallBack											m_CallBack;						// 制御クラスのコールバック
	private LayoutData_DialogStepManager<eStep>									m_DialogWindow;					// ダイアログウインドウ
	/// <summary>
	/// Built in STEP_LOAD around m_LayoutData with STEP_LAYOUTACTION; REQ_RETURNBUTTON_NET also
	/// uses it to wait on the network.
	/// </summary>
	private LayoutDataStepManager<eStep>										m_LayoutDataStepManager;		// レイアウトデータステップマネージャー
	/// <summary>
	/// Holds NUM until the constructor assigns it; SetLayer updates it, and STEP_LOAD uses it when
	/// creating the layout data.
	/// </summary>
	private Render2DManager.eLayer												m_Layer				= Render2DManager.eLayer.NUM;	// レイヤー

	private eStep																m_Step;							// 現在のステップ
	/// <summary>
	/// Steps written during a frame go here and are copied into m_Step at the start of the next
	/// ContMain, so a step change takes effect one frame later and resets m_SubStep to 0.
	/// </summary>
	private OrganizeDispSupport.eStep																m_StepReq;						// リクエストのステップ
	private int																	m_SubStep;						// 現在のサブステップ
	/// <summary>
	/// When true, the next ContMain adds one to m_SubStep; if the step also changed that frame, the
	/// change resets the sub-step to 0 and wins.
	/// </summary>
	private bool																m_SubStepReq;					// リクエストのサブステップがあるかどうか
	
    private OrganizeLayoutDataSupport											m_LayoutData;					// 汎用レイアウトデータ
	/// <summary>
	/// Set true when VIEW_START shows the layout, and false in REQ_RETURNBUTTON_NET_END and
	/// EndStartClear.
	/// </summary>
	private bool																m_DispLayout;					// レイアウトデータを画面に描画したかどうか
	/// <summary>
	/// Key handed to FadeCheck in STEP_EXITSTART; while it is null, neither FadeCheck nor
	/// DisableStart is called and the exit goes straight to STEP_EXITWAIT.
	/// </summary>
	private string																m_Exit_FadeKey;					// 終了の時に使用するのフェードキー
	/// <summary>
	/// Delay passed to DisableStart on exit; the return and select steps set it to -1.
	/// </summary>
	private int																	m_Exit_DelayCount;				// 終了遅延フレームカウント

	/*-----------------------------------------------------------------*/
	// ステップ
	private enum eStep : int
	{
		/// <summary>
		/// NONE in both m_Step and m_StepReq means idle: DispStart accepts a start only then, and
		/// IsBusy reports false.
		/// </summary>
		NONE						= 0,
		STEP_EXITSTART				= 1,
		STEP_EXITWAIT				= 2,
		STEP_DIALOGWAIT				= 3,
		STEP_LAYOUTACTION			= 4,
		STEP_LOAD					= 5,
		STEP_INIT					= 6,
		VIEW_START					= 7,
		VIEW_ACTION					= 8,
		REQ_RETURNBUTTON			= 9,
		REQ_RETURNBUTTON_NET		= 10,
		REQ_RETURNBUTTON_NET_END	= 11,
		REQ_RETURNBUTTON_END		= 12,
		REQ_OMAKASE					= 13,
		REQ_SELECT					= 14,
		REQ_HELP					= 15,
		NUM							= 16,
	}

	/*-----------------------------------------------------------------*/
	delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request being handled; StartRequest sets it, and RequestFix
	/// invokes it and clears it.
	/// </summary>
	private Call_RequestFix														m_Call_RequestFix;

	/*-----------------------------------------------------------------*/
	// リターンボタンパラメーター
	private class Req_ReturnButton_Param
	{
		public CallBackResultData		m_ResultData;			// 結果のデータ

		public Req_ReturnButton_Param(CallBackResultData a_resultdata)
		{
			m_ResultData		= a_resultdata;
		}
	}
	/// <summary>
	/// Non-null means a return request is pending; Req_ReturnButton creates it and VIEW_ACTION
	/// consumes it. The three fields below follow the same rule for omakase, select and help.
	/// </summary>
	private Req_ReturnButton_Param												m_Req_ReturnButton_Param;

	// おまかせパラメーター
	private class Req_Omakase_Param
	{
		public Req_Omakase_Param()
		{
		}
	}
	private Req_Omakase_Param													m_Req_Omakase_Param;

	// 選択パラメーター
	private class Req_Select_Param
	{
		/// <summary>
		/// Index given to Req_Select; REQ_SELECT writes it into result_indexlist under
		/// "supportindex".
		/// </summary>
		public int										m_SupportIndex			= -1;	// 現在のこの部屋のデータインデックス

		public Req_Select_Param(int a_support_index)
		{
			m_SupportIndex			= a_support_index;
		}
	}
	private Req_Select_Param													m_Req_Select_Param;

	// ヘルプパラメーター
	private class Req_Help_Param
	{
		public Req_Help_Param()
		{
		}
	}
	private Req_Help_Param														m_Req_Help_Param;

	/* ----------------------------------------------------------------
	 * パブリック関数定義
	 * ---------------------------------------------------------------- */

	// コンストラクタ
	public OrganizeDispSupport(OrganizeTool.OrganizeWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		m_WorkData					= a_workdata;
		m_CallBack					= a_callback;
		m_DialogWindow				= new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
		m_Layer						= a_layer;

		m_LayoutData				= null;
		m_LayoutDataStepManager		= null;

		m_Step						= eStep.NONE;
		m_StepReq					= eStep.NONE;
		m_SubStep					= 0;
		m_SubStepReq				= false;

		m_Exit_FadeKey				= null;
		m_Exit_DelayCount			= 0;

		// Clears the result, the request callback and all four request parameters so the first
		// DispStart starts clean. The layout data is still null here, so no SetFinish runs.
		EndStartClear();
	}

	/*-------------------------------------------------------------------*/
	eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		// Turns layout input off so no new requests arrive while the request step runs. Assigning
		// null first keeps only the given reset callback. The target step is returned for
		// assignment to m_StepReq.
		if (m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix			= null;
		m_Call_RequestFix			+= a_callback;
		return a_step_to;
	}
	/// <summary>
	/// Ends a request step: input is turned off again, and the reset saved by StartRequest nulls
	/// the parameter object so the same request can be made again. The next step is then returned.
	/// Call it only after StartRequest for the same request, because the stored delegate is invoked
	/// directly.
	/// </summary>
	eStep RequestFix(eStep a_step_to)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		m_Call_RequestFix();
		m_Call_RequestFix			= null;
		return a_step_to;
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		インターフェイス[ILayoutDataCommonBG]
		@note
	*/
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		インターフェイス[ILayoutDataReturnButton]
		@note
	*/
	void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param	= null;
	}
	public void Req_ReturnButton()
	{
		// Only the first call while a request is pending creates the parameter, so repeated
		// presses before VIEW_ACTION handles it are ignored. VIEW_ACTION also calls this on a
		// jump-scene request.
		if (m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param(new CallBackResultData());
		}
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		インターフェイス[IOrganizeLayoutDataSupport]
		@note
	*/
	void Req_Omakase_Reset()
	{
		m_Req_Omakase_Param			= null;
	}
	public void Req_Omakase()
	{
		if (m_Req_Omakase_Param == null)
		{
			m_Req_Omakase_Param		= new Req_Omakase_Param();
		}
	}
	void Req_Select_Reset()
	{
		m_Req_Select_Param			= null;
	}
	public void Req_Select(int a_support_index)
	{
		// While a select is pending, later indices are dropped: Req_Select(2) followed by
		// Req_Select(5) still reports 2.
		if (m_Req_Select_Param == null)
		{
			m_Req_Select_Param		= new Req_Select_Param(a_support_index);
		}
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		インターフェイス[IOrganizeLayoutDataSupportItem]
		@note
	*/
	void Req_Help_Reset()
	{
		m_Req_Help_Param			= null;
	}
	public void Req_Help()
	{
		if (m_Req_Help_Param == null)
		{
			m_Req_Help_Param		= new Req_Help_Param();
		}
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		ゲームへの復帰時のスタート.ドロワブルとして使わない限り実行はただ一つ
		@note
	*/
	public void InitStart()
	{
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		描画関連
		@note		ここでのスタートと終了処理はオブジェクトの制御にだけに留めておく
	*/
	// 消去
	public void SetFinish()
	{
		// Finishes and drops the layout data and its step manager, but leaves the steps, the
		// result and pending requests untouched.
		if (m_LayoutData != null)
		{
            m_LayoutData.SetFinish();
			m_LayoutData		= null;
        }
		m_LayoutDataStepManager	= null;
	}
	void EndStartClear()
	{
		// Full reset used by the constructor, by DispStart and after the exit wait: it releases
		// the layout data and clears the result, the callback and every pending request.
		m_DispLayout				= false;
		m_ResultData				= null;
		m_Call_RequestFix			= null;

		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData			= null;
		}
		m_LayoutDataStepManager		= null;

		Req_ReturnButton_Reset();

		Req_Omakase_Reset();
		Req_Select_Reset();

		Req_Help_Reset();
	}
	// 一時非表示
	public void SetMustDisableEvent(bool a_flag)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}
	// レイヤー変更
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer						= a_layer;
		if (m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}
	
	/*-------------------------------------------------------------------*/
	// 全体開始と全体監視
	// falseが返ったら全体を終了する
	/*!
		@brief		外部からの開始
		@note
	*/
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// A start is accepted only while idle, and STEP_LOAD takes effect on the next ContMain.
		// While a previous run is still going it returns false and leaves that run's result data
		// untouched.
		if ((m_StepReq == eStep.NONE) &&
	 	    (m_Step    == eStep.NONE))
		{
			m_StepReq				= eStep.STEP_LOAD;
			// Must come before the result is stored, because EndStartClear sets m_ResultData to
			// null.
			EndStartClear();
			m_ResultData			= a_resultdata;
			return					true;
		}
		return						false;
	}
	/*!
		@brief		外部からの問い合わせ
		@note
	*/
	public bool IsBusy(bool a_complete_stop)
	{
		// Idle means both the step and the request are NONE. With a_complete_stop false,
		// STEP_EXITWAIT also counts as not busy while the layout is still being disabled.
		if ((m_StepReq == eStep.NONE) &&
    	    (m_Step    == eStep.NONE))
		{
			return					false;
		}
		if ((m_Step == eStep.STEP_EXITWAIT) && (a_complete_stop == false))
		{
			return					false;
		}
		return						true;
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		外部からのGUI描画
		@note
	*/
	public void ContGuiMain()
	{
		
		// Each frame the dialog GUI is drawn before the layout data GUI.
		m_DialogWindow.Action_GuiMain();
		if (m_LayoutData != null)
		{
            m_LayoutData.ContGuiMain();
        }
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		継続処理
		@note
	*/
	public bool ContMain(bool a_uic_flag)
	{
		bool						uic_flag				= a_uic_flag;

		/* サブステップ */
		if (m_SubStepReq == true)
		{
			// The sub-step advance is applied before the step switch. For example, STEP_LOAD
			// sub-step 0 sets the request, and the next frame runs sub-step 1.
			m_SubStepReq			= false;
			m_SubStep				+= 1;
		}
		/* ステップ切り替えの場合 */
		if (m_Step != m_StepReq)
		{
			// Because a new step starts at sub-step 0, each step's sub-step 0 runs once on entry.
			m_Step					= m_StepReq;
			m_SubStep				= 0;
		}

		/* 動作なしの場合 */
		if (m_Step == eStep.NONE)
		{
			// When idle, returns false without updating the layout data or the network.
			return					false;
		}
		
		// JumpSceneRequest処理
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
	
		// メイン処理
		switch(m_Step)
		{
		/* 終了時の処理 */
		case eStep.STEP_EXITSTART:
			{
				// Waits until no fade is running. When an exit key is set, it asks the callback
				// whether that key needs a fade and starts disabling the layout with the answer. A
				// fade goes to sub-step 1; otherwise the exit goes straight to STEP_EXITWAIT.
				if (m_SubStep == 0)
				{
					// フェードアウトが指示されている場合は抜ける
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}

					{
						bool		fade_flag	= false;
						if (m_Exit_FadeKey != null)
						{
							m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade_flag);
							if (m_LayoutData != null)
							{
								m_LayoutData.DisableStart(fade_flag, m_Exit_DelayCount);
							}
						}
						else
						{
						}
						if (fade_flag == true)
						{
							m_SubStepReq = true;
						}
						else
						{
							m_StepReq = eStep.STEP_EXITWAIT;
						}
					}
				}
				else if (m_SubStep == 1)
				{
					// フェードアウトが指示されている場合は抜ける
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}

					// Sub-step 1 keeps waiting until Fader reports no fade, then moves on to the
					// exit wait.
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			break;

			/* 終了時の待ち */
		case eStep.STEP_EXITWAIT:
			{
				// Holds while the layout is still being disabled. After that everything is reset
				// and the machine returns to NONE, so IsBusy reports false and DispStart can run
				// again. The caller's result object was already filled before this point.
				if ((m_LayoutData != null) && (m_LayoutData.IsDisableNow() == true))
				{
					break;
				}

				EndStartClear();
				m_StepReq				= eStep.NONE;
			}
			break;

		/* ダイアログの待機 */
		case eStep.STEP_DIALOGWAIT:
			{
				// The dialog manager may rewrite m_StepReq to leave this wait step.
				m_DialogWindow.Action_Main(ref m_StepReq);
			}
			break;

		/* レイアウトデータの動作中 */
		case eStep.STEP_LAYOUTACTION:
			{
				if (m_LayoutDataStepManager != null)
				{
					// The layout step manager chooses the next step by writing m_StepReq.
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
			}
			break;

		/* 必要なリソースを読み込む */
		case eStep.STEP_LOAD:
			{
				if (m_SubStep == 0)
				{
					// 乗せる為のレイアウトデータを用意
					if (m_LayoutData == null)
					{
						Layout2TouchManager	temp_touchmanager = null;
						m_CallBack.GetTouchManager(s_MyClassName, ref temp_touchmanager);
						m_LayoutData			= new OrganizeLayoutDataSupport(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), temp_touchmanager);
						m_LayoutData.InitStart();
					}
					m_LayoutDataStepManager		= new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
					m_SubStepReq				= true;
				}
				else if (m_SubStep == 1)
				{
					// フェード中は抜ける
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}
						
					// ネットワーク通信中は抜ける
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}
					// データの設定中は抜ける
                    if ((m_LayoutData != null) && (m_LayoutData.IsInitNow() == true))
					{
						break;
					}
					
					// Reached only once there is no fade, no network activity and the layout data
					// has finished initialising.
					m_StepReq				= eStep.STEP_INIT;
				}
			}
			break;

		/* 初期化 */
		case eStep.STEP_INIT:
			{
				if (m_SubStep == 0)
				{
					// STEP_INIT only moves on to VIEW_START.
					m_StepReq				= eStep.VIEW_START;
				}
			}
			break;

		/* 表示開始 */
		case eStep.VIEW_START:
			{
				if (m_SubStep == 0)
				{
					// Sub-step 0 only advances, so the support-load request below goes out one
					// frame after entering VIEW_START.
					m_SubStepReq			= true;
				}
				else if (m_SubStep == 1)
				{
					// ネット通信を開始
					if (m_WorkData.m_Need_LoadSupport == true)
					{
						// Support data is loaded only when the work data asks for it. REQ_OMAKASE
						// clears that flag before coming back here, so returning from omakase
						// skips the load.
						m_CallBack.Req_OrganizeNet_LoadSupport(new CallBackResultData(), m_WorkData);
					}
					m_SubStepReq			= true;
				}
				else if (m_SubStep == 2)
				{
					// フェード中は抜ける
					if (Fader.ChkFadeNow() == true)
					{
						break;
					}
						
					// ネットワーク通信中は抜ける
					if (m_CallBack.IsBusy_Net() == true)
					{
						break;
					}

					// データの表示
					if (m_LayoutData != null)
					{
						// Sub-step 2 shows the layout only when fade and network are idle, which
						// is after any load started in sub-step 1 has finished.
						m_LayoutData.SetDisp(true);
					}

					// ゲーム部用データの描画開始
					if (m_DispLayout == false)
					{
						m_DispLayout			= true;
					}

					m_StepReq				= eStep.VIEW_ACTION;
				}
			}
			break;

		/* 表示 */
		case eStep.VIEW_ACTION:
			{
				if (m_SubStep == 0)
				{
					bool	fade_flag	= false;
					// On entering VIEW_ACTION, asks whether the view key needs a fade, and starts
					// a fade-in only if the screen is currently faded out.
					m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fade_flag);
					if ((fade_flag == true) && 
					    (Fader.ChkFadeOut() == true))
					{
						Fader.StartFadeIn();
					}
					m_SubStepReq			= true;
				}
				else if (m_SubStep == 1)
				{
					// Input is turned on only when no support tutorial is requested and no drama
					// is active. Until then the sub-step stays at 1 and this check repeats every
					// frame. REQ_HELP sets the tutorial flag, so after help, input stays off while
					// that flag is true.
					if ((OrganizeTutorial.s_tutoreq_support == false) &&
					    (CollectorCommand.GetDramaState() == string.Empty))
					{
						if (m_LayoutData != null)
						{
							m_LayoutData.SetInput(true);
						}
						m_SubStepReq			= true;
					}
				}
				
				// JumpSceneRequestで入力する物
				if ((ComDisp2DJumpSceneRequest.IsRequest() == true) ||
					(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true))
				{
					// A pending jump-scene or error-page request is handled as a return-button
					// press, so it takes the save-and-exit path.
					Req_ReturnButton();
				}

				// リクエストで入力する物
				if (m_Req_ReturnButton_Param != null)
				{
					// Only one request starts per frame, in the order return, omakase, select,
					// help. Lower-priority requests stay pending and are checked again on the next
					// VIEW_ACTION frame. These checks run in every sub-step, including before
					// input is turned on.
					m_StepReq				= StartRequest(eStep.REQ_RETURNBUTTON,		Req_ReturnButton_Reset		);
				}
				else if (m_Req_Omakase_Param != null)
				{
					m_StepReq				= StartRequest(eStep.REQ_OMAKASE,			Req_Omakase_Reset			);
				}
				else if (m_Req_Select_Param != null)
				{
					m_StepReq				= StartRequest(eStep.REQ_SELECT,			Req_Select_Reset			);
				}
				else if (m_Req_Help_Param != null)
				{
					m_StepReq				= StartRequest(eStep.REQ_HELP,				Req_Help_Reset				);
				}
			}
			break;

		/*-----------------------------------------------------------------*/
		/* リターンボタン */
		case eStep.REQ_RETURNBUTTON:
			{
				// Passes straight on to the network save step.
				m_StepReq		= eStep.REQ_RETURNBUTTON_NET;
			}
			break;
		case eStep.REQ_RETURNBUTTON_NET:
			{
				// セーブ
				m_CallBack.Req_OrganizeNet_SaveSupport(m_Req_ReturnButton_Param.m_ResultData, m_WorkData);
				
				// After the save is requested with the return request's result object, the step
				// manager gets IsBusy_Net as its busy check and REQ_RETURNBUTTON_NET_END as its
				// target.
				m_StepReq		= m_LayoutDataStepManager.EndWaitNet(eStep.REQ_RETURNBUTTON_NET_END, m_CallBack.IsBusy_Net);	// ネットを待つ
			}
			break;
		case eStep.REQ_RETURNBUTTON_NET_END:
			{
				if (m_DispLayout == true)
				{
					// ゲーム部用データの描画終了
					m_DispLayout	= false;
				}

				m_StepReq		= eStep.REQ_RETURNBUTTON_END;
			}
			break;
		case eStep.REQ_RETURNBUTTON_END:
			{
				m_Exit_FadeKey		= "FADEKEY_NONE";	// フェード無し
				m_Exit_DelayCount	= -1;	// 即座に処理

				// The caller's result gets success with no message; unlike REQ_SELECT, the scene
				// change is left as it was.
				if (m_ResultData != null)
				{
					m_ResultData.issuccess	= true;
					m_ResultData.message	= CallBackResultData.eMessage.None;
				}

				// RequestFix clears the return request before the exit steps run.
				m_StepReq				= RequestFix(eStep.STEP_EXITSTART);
			}
			break;

		/*-----------------------------------------------------------------*/
		/* おまかせ */
		case eStep.REQ_OMAKASE:
			{
				// おまかせ処理
				m_WorkData.OmakaseSupportList();
				// Clearing the flag keeps VIEW_START from sending the support-load request again,
				// so the list from the automatic selection is shown as it is.
				m_WorkData.m_Need_LoadSupport		= false;

				m_StepReq				= RequestFix(eStep.VIEW_START);
			}
			break;

		/*-----------------------------------------------------------------*/
		/* 選択 */
		case eStep.REQ_SELECT:
			{
				m_Exit_FadeKey		= "FADEKEY_NONE";	// フェード無し
				m_Exit_DelayCount	= -1;	// 即座に処理

				if (m_ResultData != null)
				{
					m_ResultData.issuccess			= true;
					m_ResultData.message			= CallBackResultData.eMessage.None;
					// Select reports success and the SelList_SelectWeapon scene change, with the
					// chosen index in a new dictionary. For example, Req_Select(3) gives
					// result_indexlist["supportindex"] == 3.
					m_ResultData.scenechange		= CallBackResultData.eSceneChange.SelList_SelectWeapon;
					m_ResultData.result_indexlist	= new Dictionary<string, int>();
					m_ResultData.result_indexlist["supportindex"]		= m_Req_Select_Param.m_SupportIndex;
				}

				// RequestFix must come after the index is read, because it sets m_Req_Select_Param
				// to null.
				m_StepReq				= RequestFix(eStep.STEP_EXITSTART);
			}
			break;
			
		/*-----------------------------------------------------------------*/
		/* ヘルプ */
		case eStep.REQ_HELP:
			{
				// Going back to VIEW_ACTION resets its sub-step to 0, so the fade check runs again
				// and input stays off while this flag is true.
				OrganizeTutorial.s_tutoreq_support		= true;

				m_StepReq				= RequestFix(eStep.VIEW_ACTION);
			}
			break;

		}
		
		/* レイアウト制御 */
		if (m_LayoutData != null)
		{
            // The layout data and the network are updated after the step logic on every frame that
            // is not idle.
            m_LayoutData.ContMain(uic_flag);
        }
		
		// インターネット制御
        m_CallBack.ContNetMain();
		
		return							true;
	}
}
