/*
 * Drives a union search and list screen as a step machine that is advanced by one ContMain call
 * per frame. DispStart arms it, and it then loads a MakeUnionLayoutDataSearchUnionListMenu, shows
 * the list and waits for input. The layout reports taps through the public Req_ methods, which
 * only park a parameter object. VIEW_ACTION starts the first pending one, and RequestFix clears it
 * when that flow ends. Dialogs and network waits go to two step managers that write the step to
 * resume into m_StepReq, and leaving fills in the caller's CallBackResultData before returning to
 * NONE.
 */
using System;

/// <summary>
/// The three interfaces are how the return button and the list layout send requests back into this
/// class.
/// </summary>
public class MakeUnionDispSearchUnion : 
	ILayoutDataReturnButton,
	IMakeUnionLayoutDataSearchUnionListMenu,
	IMakeUnionLayoutDataUnionListItem
{
	public const string s_MyClassName = "MakeUnionDispSearchUnion";

	// ================================================================

	// 初期化時に渡されるデータ.
	private MakeUnionTool.MakeUnionWorkData m_WorkData = null;
	// コールバック用.
	private CallBackResultData m_ResultData = null;
	// 親用コールバック.
	private ComDisp2DDefaultCallBack m_CallBack = null;
	// ダイアログ周り.
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;
	// 画面.
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;
	// 描画レイヤー.
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	/// <summary>
	/// Leaves the instance idle at NONE with no layout, so DispStart can be called right after
	/// construction.
	/// </summary>
	public MakeUnionDispSearchUnion(
		MakeUnionTool.MakeUnionWorkData a_workdata,
		ComDisp2DDefaultCallBack a_callback,
		Render2DManager.eLayer a_layer
	)
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;

		// ダイアログ.
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(
			m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);

		// レイヤー.
		m_Layer = a_layer;

		// 画面.
		m_LayoutData = null;
		m_LayoutDataStepManager = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		EndStartClear();
	}

	// =======================================

	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request now being handled; StartRequest stores it and
	/// RequestFix calls it and then drops it.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;

	/// <summary>
	/// Blocks layout input and replaces any stored callback rather than adding to it, because the
	/// field is nulled before +=. Returns a_step_to so the caller can assign m_StepReq in one line.
	/// </summary>
	private eStep StartRequest(
		eStep a_step_to,
		Call_RequestFix a_callback)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;

		return a_step_to;
	}

	/// <summary>
	/// Ends a request flow. Input stays blocked until VIEW_ACTION enables it again, and the stored
	/// reset clears the parameter object so the same request is not started twice. The delegate is
	/// called without a null check, so a StartRequest must have run earlier in the same flow.
	/// </summary>
	private eStep RequestFix(
		eStep a_step_to)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix();
		m_Call_RequestFix = null;

		return a_step_to;
	}

	// =======================================
	// サブレイアウトに入力受付用
	// =======================================

	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	// =======================================

	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param(
			)
		{
		}
	}
	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	public void Req_ReturnButton()
	{
		// Only the first call counts while one is pending; later calls are ignored until
		// Req_ReturnButton_Reset runs.
		if(m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param(
				);
		}
	}

	// =======================================

	private class Req_NameSearch_Param
	{
		public Req_NameSearch_Param(
			)
		{
		}
	}
	private Req_NameSearch_Param m_Req_NameSearch_Param = null;
	private void Req_NameSearch_Reset()
	{
		m_Req_NameSearch_Param = null;
	}
	public void Req_NameSearch()
	{
		if(m_Req_NameSearch_Param == null)
		{
			m_Req_NameSearch_Param = new Req_NameSearch_Param(
				);
		}
	}

	// =======================================

	private class Req_NotFound_Param
	{
		public Req_NotFound_Param(
			)
		{
		}
	}
	private Req_NotFound_Param m_Req_NotFound_Param = null;
	private void Req_NotFound_Reset()
	{
		m_Req_NotFound_Param = null;
	}
	public void Req_NotFound()
	{
		if(m_Req_NotFound_Param == null)
		{
			m_Req_NotFound_Param = new Req_NotFound_Param(
				);
		}
	}

	// =======================================

	private class Req_SelectUnion_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_Data_ListIndex = -1;
		public Req_SelectUnion_Param(
			CallBackResultData a_resultdata,
			int a_data_listindex
		)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private Req_SelectUnion_Param m_Req_SelectUnion_Param = null;
	private void Req_SelectUnion_Reset()
	{
		m_Req_SelectUnion_Param = null;
	}
	public void Req_SelectUnion(
		int a_data_listindex
	)
	{
		// A pending selection is kept as it is: Req_SelectUnion(3) followed by Req_SelectUnion(5)
		// still opens entry 3, because the second call finds a non-null parameter. The index is
		// later used unchecked into m_WorkData.m_UnionList.
		if(m_Req_SelectUnion_Param == null)
		{
			m_Req_SelectUnion_Param = new Req_SelectUnion_Param(
				new CallBackResultData(),
				a_data_listindex
			);
		}
	}

	// =======================================

	private class Req_JoinOn_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_Data_ListIndex = -1;
		public Req_JoinOn_Param(
			CallBackResultData a_resultdata,
			int a_data_listindex
		)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private Req_JoinOn_Param m_Req_JoinOn_Param = null;
	private void Req_JoinOn_Reset()
	{
		m_Req_JoinOn_Param = null;
	}
	public void Req_JoinOn(
		int a_data_listindex
	)
	{
		if(m_Req_JoinOn_Param == null)
		{
			// This fresh result object receives the join request outcome in REQ_JOINON_NET and is
			// reused for the union id query in REQ_JOINON_CHECK_NET.
			m_Req_JoinOn_Param = new Req_JoinOn_Param(
				new CallBackResultData(),
				a_data_listindex
			);
		}
	}

	// =======================================

	private class Req_JoinOff_Param
	{
		public CallBackResultData m_ResultData = null;
		public int m_Data_ListIndex = -1;
		public Req_JoinOff_Param(
			CallBackResultData a_resultdata,
			int a_data_listindex
		)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private Req_JoinOff_Param m_Req_JoinOff_Param = null;
	private void Req_JoinOff_Reset()
	{
		m_Req_JoinOff_Param = null;
	}
	public void Req_JoinOff(
		int a_data_listindex
	)
	{
		if(m_Req_JoinOff_Param == null)
		{
			m_Req_JoinOff_Param = new Req_JoinOff_Param(
				new CallBackResultData(),
				a_data_listindex
			);
		}
	}

	// ================================================================

	public void InitStart()
	{
	}

	// =======================================

	public void SetFinish()
	{
		// Releases the layout without touching m_Step; if the machine is still running,
		// STEP_LAYOUTACTION then does nothing because its step manager is null.
		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	// =======================================

	private void EndStartClear()
	{
		// Returns the session fields to idle values and finishes the layout. It runs from the
		// constructor, from DispStart before the new result data is stored, and when an exit
		// completes. m_Exit_FadeKey and the step fields are left as they are.
		m_DispLayout = false;
		m_ResultData = null;
		m_Call_RequestFix = null;

		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;

		Req_ReturnButton_Reset();
		Req_NameSearch_Reset();
		Req_NotFound_Reset();
		Req_SelectUnion_Reset();
		Req_JoinOn_Reset();
		Req_JoinOff_Reset();
	}

	// =======================================

	public void SetMustDisableEvent(bool a_flag)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	// =======================================

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;

		if (m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}

	// =======================================

	public bool DispStart(
		CallBackResultData a_resultdata
	)
	{
		// Starts only from full idle, with both m_Step and m_StepReq at NONE; a call during a
		// running session returns false and changes nothing. STEP_LOAD takes effect on the next
		// ContMain.
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();
			m_ResultData = a_resultdata;
			return true;
		}
		return false;
	}

	// =======================================

	public bool IsBusy(bool a_complete_stop)
	{
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}

		// While the exit waits for the layout to finish disabling, the screen counts as free
		// unless a_complete_stop asks to wait for the full stop.
		if (m_Step == eStep.STEP_EXITWAIT &&
			!a_complete_stop)
		{
			return false;
		}

		return true;
	}

	// ================================================================

	public void ContGuiMain()
	{
		// The dialog and layout GUI updates run on every call, even while the step machine is
		// idle.
		m_DialogWindow.Action_GuiMain();

		if (m_LayoutData != null)
		{
			m_LayoutData.ContGuiMain();
		}
	}

	// =======================================

	private enum eStep
	{
		NONE = 0,

		STEP_EXITSTART,
		STEP_EXITWAIT,

		STEP_DIALOGWAIT,
		STEP_LAYOUTACTION,

		STEP_LOAD,
		STEP_INIT,

		VIEW_START,
		VIEW_ACTION,

		REQ_RETURNBUTTON,
		REQ_RETURNBUTTON_WAIT,

		REQ_NAMESEARCH,
		REQ_NAMESEARCH_OK,
		REQ_NAMESEARCH_CANCEL,

		REQ_NOTFOUND,
		REQ_NOTFOUND_END,

		REQ_SELECTUNION,

		REQ_JOINON,
		REQ_JOINON_YES,
		REQ_JOINON_NO,
		REQ_JOINON_NET,
		REQ_JOINON_NET_END,
		REQ_JOINON_CHECK_NET,
		REQ_JOINON_CHECK_NET_END,
		REQ_JOINON_END,

		REQ_JOINOFF,

		NUM,
	};

	/// <summary>
	/// Steps are requested through m_StepReq; m_Step only follows it at the start of the next
	/// ContMain, and m_SubStepReq likewise moves m_SubStep on by one in the next frame.
	/// </summary>
	private eStep m_Step = eStep.NONE;
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep = 0;
	private bool m_SubStepReq = false;
	public bool ContMain(
		bool a_uic_flag
	)
	{
		bool uic_flag = a_uic_flag;

		// The sub-step bump runs before the step switch, so a step change still starts at sub-step
		// 0. Example: STEP_LOAD sets m_SubStepReq at 0, the next frame runs sub-step 1, and when
		// it sets STEP_INIT, the frame after that runs STEP_INIT at 0.
		if (m_SubStepReq)
		{
			m_SubStepReq = false;
			m_SubStep ++;
		}

		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// Returns here when idle, skipping the layout and network updates; this is the only path
		// that returns false.
		if (m_Step == eStep.NONE)
		{
			return false;
		}

		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch (m_Step)
		{
			//========================
			case eStep.STEP_EXITSTART:
				if (m_SubStep == 0)
				{
					// Waits for any fade that is already running before choosing how to leave.
					if (Fader.ChkFadeNow())
					{
						break;
					}

					bool fade_flag = false;
					// Without an exit fade key, DisableStart is not called and fade_flag stays
					// false, so the exit goes straight to STEP_EXITWAIT. With a key, the parent
					// decides whether to fade, and the layout starts disabling with
					// m_Exit_DelayCount, which every exit path here sets to -1.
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
						// do nothing
					}
					if (fade_flag)
					{
						// フェード開始.
						m_SubStepReq = true;
					}
					else
					{
						// フェードはかからない.
						// もう終わって良い.
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if (m_SubStep == 1)
				{
					// フェードアウト中(不要?).
					if (Fader.ChkFadeNow())
					{
						break;
					}

					// もう終わって良い.
					m_StepReq = eStep.STEP_EXITWAIT;
				}
				break;
			case eStep.STEP_EXITWAIT:
				if (m_LayoutData != null)
				{
					// サブレイアウト終わり待ち.
					if (m_LayoutData.IsDisableNow())
					{
						break;
					}
				}
				// ここで終わるよと知らせておく.
				EndStartClear();
				// 処理終わり.
				m_StepReq = eStep.NONE;
				break;
			//========================
			case eStep.STEP_DIALOGWAIT:
				{
					// The machine stays here until Action_Main writes the step chosen by the
					// dialog into m_StepReq.
					m_DialogWindow.Action_Main(ref m_StepReq);
				}
				break;
			//========================
			case eStep.STEP_LAYOUTACTION:
				if (m_LayoutDataStepManager != null)
				{
					// Runs the network waits started by EndWaitNet and writes the step to resume
					// into m_StepReq when they end.
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
				break;
			//========================
			case eStep.STEP_LOAD:
				if (m_SubStep == 0)
				{
					// The layout is created once per session, but a new step manager is built
					// around it on each STEP_LOAD.
					if (m_LayoutData == null)
					{
						Layout2TouchManager temp_layout2tm = null;
						// The touch manager is looked up by s_MyClassName and handed to the new
						// layout.
						m_CallBack.GetTouchManager(
							s_MyClassName,
							ref temp_layout2tm
						);
						m_LayoutData = new MakeUnionLayoutDataSearchUnionListMenu(
							m_WorkData,
							this,
							m_Layer,
							m_CallBack.GetLayoutItemCollector(),
							temp_layout2tm
						);
						m_LayoutData.InitStart();
					}
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
					m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					// フェードチェック.
					if (Fader.ChkFadeNow())
					{
						break;
					}
					// 特殊なネットワーク処理をしているか.
					if (m_CallBack.IsBusy_Net())
					{
						break;
					}
					// 演出関係.
					if (m_LayoutData != null)
					{
						if(m_LayoutData.IsInitNow())
						{
							break;
						}
					}

					// Init待ち.
					// リストの取得.
					m_StepReq = eStep.STEP_INIT;
				}
				break;
			case eStep.STEP_INIT:
				if (m_SubStep == 0)
				{
					// ひとまずここは通さないといけない.
					m_StepReq = eStep.VIEW_START;
					// Makes the first SetDisp rebuild the list.
					m_ListReset = true;
				}
				break;
			case eStep.VIEW_START:
				// 開始処理.
				if (m_SubStep == 0)
				{
					// 検索の場合はここで検索する.
					m_ResultData_FindUnion = null;
					// A fetch happens only when m_UnionSearch_Request is set. Otherwise, as when a
					// join flow or a dialog returns here, the current list is shown again with
					// m_ListReset left false.
					if (m_WorkData.m_UnionSearch_Request)
					{
						m_WorkData.m_UnionSearch_Request = false;
						// A null name fetches the full list and keeps no result. A name runs a
						// search and keeps its result in m_ResultData_FindUnion so VIEW_ACTION can
						// report a search that found nothing.
						if (m_WorkData.m_UnionSearch_Name == null)
						{
							// 全体でリスト表示処理.
							m_ListReset = true;
							m_CallBack.Req_MakeUnionNet_GetUnionList(
								new CallBackResultData(),
								m_WorkData,
								null
							);
						}
						else
						{
							// 検索.
							m_ListReset = true;
							m_ResultData_FindUnion = new CallBackResultData();
							m_CallBack.Req_MakeUnionNet_GetUnionList(
								m_ResultData_FindUnion,
								m_WorkData,
								m_WorkData.m_UnionSearch_Name
							);
						}
					}
					m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					// フェードチェック.
					if (Fader.ChkFadeNow())
					{
						break;
					}
					// 特殊なネットワーク処理をしているか.
					if (m_CallBack.IsBusy_Net())
					{
						break;
					}

					// SetDisp waits until the fade and the network are done, so the list shows the
					// data that was just fetched.
					if (m_LayoutData != null)
					{
						m_LayoutData.SetDisp(
							true,
							true,
							m_ListReset
						);
					}
					// Cleared so later redisplays keep the list unless a new fetch sets it again.
					m_ListReset = false;

					// １回のみ初期化処理.
					if (m_DispLayout == false)
					{
						m_DispLayout = true;
					}
					// タッチ処理検出を有効にして良い.
					m_StepReq = eStep.VIEW_ACTION;
				}
				break;
			case eStep.VIEW_ACTION:
				if(m_SubStep == 0)
				{
					// 拡張時用にここでフェードイン.
					bool fade_flag = false;
					// The parent decides whether FADEKEY_VIEW fades; a fade-in starts only if the
					// screen is faded out.
					m_CallBack.FadeCheck(
						true,
						"FADEKEY_VIEW",
						ref fade_flag
					);
					if(fade_flag && Fader.ChkFadeOut())
					{
						Fader.StartFadeIn();
					}

					if(m_LayoutData != null)
					{
						m_LayoutData.SetInput(true);
					}
					m_SubStepReq = true;
				}
				// Runs on every VIEW_ACTION frame, not only at sub-step 0, and drops the result
				// after one check. A failure with result code -20902 queues Req_NotFound, which
				// the chain below starts in the same frame unless a request higher in the chain is
				// pending.
				if (m_ResultData_FindUnion != null)
				{
					// 通信結果.
					if ((!m_ResultData_FindUnion.issuccess) &&
						(m_ResultData_FindUnion.result_netresultcode == -20902))
					{
						// 見つからない.
						Req_NotFound();
					}
					m_ResultData_FindUnion = null;
				}
				// アクションリクエスト確認.
				if(ComDisp2DJumpSceneRequest.IsRequest() ||
				   ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					// バックボタンを外部から強制.
					Req_ReturnButton();
				}
				// 他レイアウトの処理接続.
				if (m_Req_ReturnButton_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
				}
				else if (m_Req_NameSearch_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_NAMESEARCH, Req_NameSearch_Reset);
				}
				else if (m_Req_NotFound_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_NOTFOUND, Req_NotFound_Reset);
				}
				else if (m_Req_SelectUnion_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_SELECTUNION, Req_SelectUnion_Reset);
				}
				else if (m_Req_JoinOn_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_JOINON, Req_JoinOn_Reset);
				}
				else if (m_Req_JoinOff_Param != null)
				{
					m_StepReq = StartRequest(eStep.REQ_JOINOFF, Req_JoinOff_Reset);
				}
				break;
			//========================
			case eStep.REQ_RETURNBUTTON:
				if(m_DispLayout)
				{
					m_DispLayout = false;
				}
				m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
				break;
			case eStep.REQ_RETURNBUTTON_WAIT:
				// Exits through the FADEKEY_FADEOUT fade with a plain success result and no
				// message.
				m_Exit_FadeKey = "FADEKEY_FADEOUT";
				m_Exit_DelayCount = -1;
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;
			//========================
			case eStep.REQ_NAMESEARCH:
				{
					// OK leads to REQ_NAMESEARCH_OK, and cancel leads to REQ_NAMESEARCH_CANCEL,
					// which returns to the list without fetching.
					m_StepReq = m_DialogWindow.StartDialog_Input_SearchUnion(
						eStep.REQ_NAMESEARCH_OK,
						eStep.REQ_NAMESEARCH_CANCEL,
						string.Empty,
						10,
						// タイトルあえて同じ.
						new Label_Id_And_Args(644, null),
						// なまえ
						new Label_Id_And_Args(656,null),
						Render2DManager.eLayer.TOP,
						// 特殊な開閉は無し
						null
					);
				}
				break;
			case eStep.REQ_NAMESEARCH_OK:
				// Flags a search with the entered text, so the VIEW_START this leads to runs it; a
				// null result string would fetch the full list instead.
				m_WorkData.m_UnionSearch_Request = true;
				m_WorkData.m_UnionSearch_Name = m_DialogWindow.GetResultString();
				m_StepReq = RequestFix(eStep.VIEW_START);
				break;
			case eStep.REQ_NAMESEARCH_CANCEL:
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			//========================
			case eStep.REQ_NOTFOUND:
				{
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
						eStep.REQ_NOTFOUND_END,
						// タイトルなし
						null,
						// 見つからなかった
						new Label_Id_And_Args(513,null),
						Render2DManager.eLayer.TOP,
						new CallBackSoundData(ComSound.eSeList.WINDOW_LACK)
					);
				}
				break;
			case eStep.REQ_NOTFOUND_END:
				// The dialog has closed, so the request is cleared and input comes back in
				// VIEW_ACTION.
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			//========================
			case eStep.REQ_SELECTUNION:
				{
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;
					if (m_ResultData != null)
					{
						m_ResultData.issuccess = true;
						m_ResultData.message = CallBackResultData.eMessage.Message_Data;
						m_ResultData.scenechange = CallBackResultData.eSceneChange.Union_View;
						// Reports the chosen entry's union id with a Union_View scene change; the
						// stored index is read from the current list without a range check.
						m_ResultData.result_id = m_WorkData.m_UnionList[m_Req_SelectUnion_Param.m_Data_ListIndex].m_UnionId;
					}
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
				break;
			//========================
			case eStep.REQ_JOINON:
				// The confirmation text depends on m_IsAutoJoin: one label asks about joining
				// directly and the other asks about applying to join, but both branches lead to
				// the same yes and no steps.
				if (m_WorkData.m_UnionList[m_Req_JoinOn_Param.m_Data_ListIndex].m_IsAutoJoin)
				{
					m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
						eStep.REQ_JOINON_YES,
						eStep.REQ_JOINON_NO,
						// <color=#00ffffff>%s</color>に参加しますか？
						// <color=#00ffffff>%s</color>
						new Label_Id_And_Args(608, new object[] { m_WorkData.m_UnionList[m_Req_JoinOn_Param.m_Data_ListIndex].m_UnionName }),
						Render2DManager.eLayer.TOP,
						// 特殊な開閉は無し
						null,
						ComSound.eSeList.NONE,
						ComSound.eSeList.NONE
					);
				}
				else
				{
					m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
						eStep.REQ_JOINON_YES,
						eStep.REQ_JOINON_NO,
						// <color=#00ffffff>%s</color>に入会申請しますか?
						// <color=#00ffffff>%s</color>
						new Label_Id_And_Args(612, new object[] { m_WorkData.m_UnionList[m_Req_JoinOn_Param.m_Data_ListIndex].m_UnionName }),
						Render2DManager.eLayer.TOP,
						// 特殊な開閉は無し
						null,
						ComSound.eSeList.NONE,
						ComSound.eSeList.NONE
					);
				}
				break;
			case eStep.REQ_JOINON_YES:
				m_StepReq = eStep.REQ_JOINON_NET;
				break;
			case eStep.REQ_JOINON_NO:
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			case eStep.REQ_JOINON_NET:
				m_CallBack.Req_MakeUnionNet_JoinRequest(
					m_Req_JoinOn_Param.m_ResultData,
					m_WorkData,
					m_Req_JoinOn_Param.m_Data_ListIndex
				);

				// The wait goes to the layout step manager, with IsBusy_Net as the busy test and
				// REQ_JOINON_NET_END as the step to resume.
				m_StepReq = m_LayoutDataStepManager.EndWaitNet(
					eStep.REQ_JOINON_NET_END,
					m_CallBack.IsBusy_Net
				);
				break;
			case eStep.REQ_JOINON_NET_END:
				// 必ず取得が必要.
				m_WorkData.m_Need_JoinRequestUnionList = true;
				m_WorkData.m_Need_UnionId = true;

				if (m_Req_JoinOn_Param.m_ResultData.issuccess)
				{
					// 結果を表示する.
					{
						if (m_WorkData.m_UnionList[m_Req_JoinOn_Param.m_Data_ListIndex].m_IsAutoJoin)
						{
							m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
								eStep.REQ_JOINON_CHECK_NET,
								// タイトルなし
								null,
								// <color=#00ffffff>%s</color>に参加しました!
								// <color=#00ffffff>%s</color>
								new Label_Id_And_Args(659, new object[] { m_WorkData.m_UnionList[m_Req_JoinOn_Param.m_Data_ListIndex].m_UnionName }),
								Render2DManager.eLayer.TOP,
								new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM)
							);
						}
						else
						{
							m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
								eStep.REQ_JOINON_CHECK_NET,
								// タイトルなし
								null,
								// <color=#00ffffff>%s</color>に入会申請を出しました!
								// <color=#00ffffff>%s</color>
								new Label_Id_And_Args(619, new object[] { m_WorkData.m_UnionList[m_Req_JoinOn_Param.m_Data_ListIndex].m_UnionName }),
								Render2DManager.eLayer.TOP,
								new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM)
							);
						}
					}
				}
				else
				{
					// リストの更新.
					m_StepReq = RequestFix(eStep.VIEW_START);
				}
				break;
			case eStep.REQ_JOINON_CHECK_NET:
				// The same result object is reused, so the join outcome is overwritten by this
				// query's outcome.
				m_CallBack.Req_MakeUnionNet_GetUnionId(
					m_Req_JoinOn_Param.m_ResultData,
					m_WorkData
				);

				m_StepReq = m_LayoutDataStepManager.EndWaitNet(
					eStep.REQ_JOINON_CHECK_NET_END,
					m_CallBack.IsBusy_Net
				);
				break;
			case eStep.REQ_JOINON_CHECK_NET_END:
				if (m_Req_JoinOn_Param.m_ResultData.issuccess)
				{
					// A non-negative m_UnionId is treated as already joined, so the screen exits
					// with a plain success result.
					if (m_WorkData.m_UnionId >= 0)
					{
						// 入会済.
						{
							if(m_DispLayout)
							{
								m_DispLayout = false;
							}
							m_Exit_FadeKey = "FADEKEY_FADEOUT";
							m_Exit_DelayCount = -1;
							if (m_ResultData != null)
							{
								m_ResultData.issuccess = true;
								m_ResultData.message = CallBackResultData.eMessage.None;
							}
							m_StepReq = RequestFix(eStep.STEP_EXITSTART);
						}
					}
					else
					{
						// リストから項目削除.
						m_WorkData.m_UnionList.RemoveAt(m_Req_JoinOn_Param.m_Data_ListIndex);
						// リストの更新.
						m_StepReq = RequestFix(eStep.VIEW_START);
					}
				}
				else
				{
					// リストの更新.
					m_StepReq = RequestFix(eStep.VIEW_START);
				}
				break;
			case eStep.REQ_JOINON_END:
				m_StepReq = RequestFix(eStep.VIEW_START);
				break;
			//========================
			case eStep.REQ_JOINOFF:
				// Join-off makes no dialog or network call here; it only clears the request and
				// shows the list again.
				m_StepReq = RequestFix(eStep.VIEW_START);
				break;
			//========================
		}

		if (m_LayoutData != null)
		{
			// The layout and network updates run on every active frame after the step logic, with
			// the caller's input flag passed through unchanged.
			m_LayoutData.ContMain(uic_flag);
		}

		m_CallBack.ContNetMain();
		
		return true;
	}

	// =====================================================================

	// 画面コントローラー.
	private MakeUnionLayoutDataSearchUnionListMenu m_LayoutData = null;

	/// <summary>
	/// Set true at the first display and set false on the return and joined exit paths.
	/// </summary>
	private bool m_DispLayout = false;

	/// <summary>
	/// Non-null only between a named search and the first VIEW_ACTION frame that checks it.
	/// </summary>
	private CallBackResultData m_ResultData_FindUnion = null;
	private bool m_ListReset = false;

	/// <summary>
	/// Null means the exit skips the fade check and the layout disable start.
	/// </summary>
	private string m_Exit_FadeKey = null;
	private int m_Exit_DelayCount = 0;
}
