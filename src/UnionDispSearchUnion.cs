/*
 * Runs a per-frame step machine for the union list screen. DispStart queues STEP_LOAD, and each
 * ContMain applies the queued step, builds the list layout, fetches the list over the network,
 * shows it, then reacts to requests the layout raises through the Req_ methods. Steps change only
 * through m_StepReq and sub-steps only through m_SubStepReq, and both are applied at the start of
 * the next ContMain. While in STEP_DIALOGWAIT or STEP_LAYOUTACTION, the dialog or layout step
 * manager writes m_StepReq. On leaving, the result data is filled, the screen fades and disables,
 * and everything is cleared back to NONE.
 */
using System;

/// <summary>
/// 連合の一覧と名前検索(連合に入っている時の画面). 選んだ連合のIDを結果に入れて Union_View へ返す.
/// 入っていない時の画面は MakeUnionDispSearchUnion.
/// </summary>
public class UnionDispSearchUnion :
	IUnionLayoutDataSearchUnionListMenu
{
	/// <summary>
	/// Passed to GetTouchManager as the name this screen asks for its touch manager under.
	/// </summary>
	public const string s_MyClassName = "UnionDispSearchUnion";

	// ================================================================

	// 初期化時に渡されるデータ.
	private UnionTool.UnionWorkData m_WorkData = null;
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

	public UnionDispSearchUnion(
		UnionTool.UnionWorkData a_workdata,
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

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		// Leaves the screen idle, with no layout and all request flags reset.
		EndStartClear();
	}

	// =======================================

	private delegate void Call_RequestFix();
	private Call_RequestFix m_Call_RequestFix = null;

	/// <summary>
	/// Turns off layout input so no further taps arrive while the request is handled, and stores
	/// the reset to run later in RequestFix.
	/// </summary>
	private eStep StartRequest(
		eStep a_step_to,
		Call_RequestFix a_callback)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		// Cleared first so the += leaves exactly one callback.
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;

		return a_step_to;
	}

	/// <summary>
	/// Must follow a StartRequest, because with no stored callback the call below throws. The flag
	/// is reset only here, after the handling step has run, so REQ_SELECTUNION can still read the
	/// chosen index.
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

	private bool m_Req_ReturnButton = false;
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton = false;
	}
	public void Req_ReturnButton()
	{
		m_Req_ReturnButton = true;
	}

	// =======================================

	private bool m_Req_NameSearch = false;
	private void Req_NameSearch_Reset()
	{
		m_Req_NameSearch = false;
	}
	public void Req_NameSearch()
	{
		m_Req_NameSearch = true;
	}

	// =======================================

	private bool m_Req_NotFound = false;
	private void Req_NotFound_Reset()
	{
		m_Req_NotFound = false;
	}

	// =======================================

	// 選んだ一覧の番号(-1 は要求なし). 最初の要求を残す.
	private int m_Req_SelectUnion_ListIndex = -1;
	private void Req_SelectUnion_Reset()
	{
		m_Req_SelectUnion_ListIndex = -1;
	}
	/// <summary>
	/// Later selections are ignored until the reset, so a second tap before handling cannot change
	/// the union being opened.
	/// </summary>
	public void Req_SelectUnion(
		int a_data_listindex
	)
	{
		if(m_Req_SelectUnion_ListIndex < 0)
		{
			m_Req_SelectUnion_ListIndex = a_data_listindex;
		}
	}

	// ================================================================

	public void InitStart()
	{
	}

	/// <summary>
	/// Drops the layout and its step manager; STEP_LOAD creates them again on the next DispStart.
	/// </summary>
	public void SetFinish()
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
		m_LayoutDataStepManager = null;
	}

	private void EndStartClear()
	{
		m_ResultData = null;
		m_Call_RequestFix = null;

		SetFinish();

		Req_ReturnButton_Reset();
		Req_NameSearch_Reset();
		Req_NotFound_Reset();
		Req_SelectUnion_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	public bool DispStart(
		CallBackResultData a_resultdata
	)
	{
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			// EndStartClear が m_ResultData を null にするので先に呼ぶ.
			EndStartClear();
			m_ResultData = a_resultdata;
			return true;
		}
		return false;
	}

	/// <summary>
	/// During STEP_EXITWAIT the screen counts as free unless a_complete_stop asks to wait for the
	/// full teardown.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}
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

		VIEW_START,
		VIEW_ACTION,

		REQ_RETURNBUTTON,

		REQ_NAMESEARCH,
		REQ_NAMESEARCH_OK,
		REQ_NAMESEARCH_CANCEL,

		REQ_NOTFOUND,
		REQ_NOTFOUND_END,

		REQ_SELECTUNION,

		NUM,
	};

	private eStep m_Step = eStep.NONE;
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep = 0;
	private bool m_SubStepReq = false;
	public bool ContMain(
		bool a_uic_flag
	)
	{
		bool uic_flag = a_uic_flag;

		// The sub-step increment runs before the step change, so a step change in the same frame
		// still starts the new step at sub-step 0.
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

		if (m_Step == eStep.NONE)
		{
			// Returns false only when idle; every active frame returns true after running the
			// layout and network pumps.
			return false;
		}

		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch (m_Step)
		{
			//========================
			case eStep.STEP_EXITSTART:
				if (m_SubStep == 0)
				{
					if (Fader.ChkFadeNow())
					{
						break;
					}

					bool fade_flag = false;
					// The callback decides whether to fade. With a fade, the layout disables with
					// fade-out and sub-step 1 waits for it; otherwise the exit goes straight to
					// waiting for the layout.
					m_CallBack.FadeCheck(false, "FADEKEY_FADEOUT", ref fade_flag);
					if (m_LayoutData != null)
					{
						m_LayoutData.DisableStart(fade_flag, -1);
					}
					if (fade_flag)
					{
						// フェード開始.
						m_SubStepReq = true;
					}
					else
					{
						m_StepReq = eStep.STEP_EXITWAIT;
					}
				}
				else if (m_SubStep == 1)
				{
					if (Fader.ChkFadeNow())
					{
						break;
					}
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
				// Clears the layout and flags before returning to NONE, so the next DispStart
				// starts fresh.
				EndStartClear();
				m_StepReq = eStep.NONE;
				break;
			//========================
			case eStep.STEP_DIALOGWAIT:
				// The dialog manager writes the next step into m_StepReq, e.g. REQ_NAMESEARCH_OK
				// or REQ_NAMESEARCH_CANCEL.
				m_DialogWindow.Action_Main(ref m_StepReq);
				break;
			//========================
			case eStep.STEP_LAYOUTACTION:
				if (m_LayoutDataStepManager != null)
				{
					m_LayoutDataStepManager.Action(ref m_StepReq);
				}
				break;
			//========================
			case eStep.STEP_LOAD:
				if (m_SubStep == 0)
				{
					// The layout is only created when absent; after an exit SetFinish has nulled
					// it, so each DispStart builds a new one.
					if (m_LayoutData == null)
					{
						Layout2TouchManager temp_layout2tm = null;
						m_CallBack.GetTouchManager(
							s_MyClassName,
							ref temp_layout2tm
						);
						m_LayoutData = new UnionLayoutDataSearchUnionListMenu(
							m_WorkData,
							this,
							m_Layer,
							m_CallBack.GetLayoutItemCollector(),
							temp_layout2tm
						);
						m_LayoutData.InitStart();
					}
					m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
					// Forces the first SetDisp in VIEW_START to rebuild the list.
					m_ListReset = true;
					m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					// Waits until fades, network calls and layout init are all done before showing
					// anything.
					if (Fader.ChkFadeNow() || m_CallBack.IsBusy_Net())
					{
						break;
					}
					if (m_LayoutData != null && m_LayoutData.IsInitNow())
					{
						break;
					}
					m_StepReq = eStep.VIEW_START;
				}
				break;
			case eStep.VIEW_START:
				if (m_SubStep == 0)
				{
					// 検索の要求があればここで取る. 名前なしは全体の一覧、名前ありは検索で結果を残す.
					m_ResultData_FindUnion = null;
					if (m_WorkData.m_UnionSearch_Request)
					{
						m_WorkData.m_UnionSearch_Request = false;
						m_ListReset = true;
						if (m_WorkData.m_UnionSearch_Name != null)
						{
							m_ResultData_FindUnion = new CallBackResultData();
						}
						// An unnamed request still fetches, but its result goes to a throwaway
						// object, so only a named search can raise the not-found dialog.
						m_CallBack.Req_UnionNet_GetUnionList(
							(m_ResultData_FindUnion != null) ? m_ResultData_FindUnion : new CallBackResultData(),
							m_WorkData,
							m_WorkData.m_UnionSearch_Name
						);
					}
					m_SubStepReq = true;
				}
				else if (m_SubStep == 1)
				{
					if (Fader.ChkFadeNow() || m_CallBack.IsBusy_Net())
					{
						break;
					}
					if (m_LayoutData != null)
					{
						// m_ListReset is true after a load or a new search, so the list is rebuilt
						// then and kept otherwise.
						m_LayoutData.SetDisp(true, m_ListReset);
					}
					m_ListReset = false;
					m_StepReq = eStep.VIEW_ACTION;
				}
				break;
			case eStep.VIEW_ACTION:
				if(m_SubStep == 0)
				{
					// Sub-step 0 runs once per entry into VIEW_ACTION: it fades in if the callback
					// asks and the screen is faded out, then enables input. The request checks
					// below run on every frame, including this one.
					bool fade_flag = false;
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
				// 検索の結果は一度だけ見る. 見つからない(-20902)時だけ知らせる.
				if (m_ResultData_FindUnion != null)
				{
					if ((!m_ResultData_FindUnion.issuccess) &&
						(m_ResultData_FindUnion.result_netresultcode == -20902))
					{
						m_Req_NotFound = true;
					}
					m_ResultData_FindUnion = null;
				}
				// A pending scene jump or error page is turned into a return-button request so
				// this screen exits first.
				if(ComDisp2DJumpSceneRequest.IsRequest() ||
				   ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					// バックボタンを外部から強制.
					Req_ReturnButton();
				}
				// Only one request is taken per frame, in the order return, name search, not
				// found, selection; the others keep their flags for later frames.
				if (m_Req_ReturnButton)
				{
					m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
				}
				else if (m_Req_NameSearch)
				{
					m_StepReq = StartRequest(eStep.REQ_NAMESEARCH, Req_NameSearch_Reset);
				}
				else if (m_Req_NotFound)
				{
					m_StepReq = StartRequest(eStep.REQ_NOTFOUND, Req_NotFound_Reset);
				}
				else if (m_Req_SelectUnion_ListIndex >= 0)
				{
					m_StepReq = StartRequest(eStep.REQ_SELECTUNION, Req_SelectUnion_Reset);
				}
				break;
			//========================
			case eStep.REQ_RETURNBUTTON:
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;
			//========================
			case eStep.REQ_NAMESEARCH:
				// Opens the name input dialog starting from an empty string; its OK and cancel
				// lead to the two steps below.
				m_StepReq = m_DialogWindow.StartDialog_Input_SearchUnion(
					eStep.REQ_NAMESEARCH_OK,
					eStep.REQ_NAMESEARCH_CANCEL,
					string.Empty,
					10,
					new Label_Id_And_Args(MessageLabelCommon.common_Union042, null),
					new Label_Id_And_Args(MessageLabelCommon.common_Union054, null),
					Render2DManager.eLayer.TOP,
					null
				);
				break;
			case eStep.REQ_NAMESEARCH_OK:
				// Setting the request and the name makes VIEW_START run a named search on the next
				// frame.
				m_WorkData.m_UnionSearch_Request = true;
				m_WorkData.m_UnionSearch_Name = m_DialogWindow.GetResultString();
				m_StepReq = RequestFix(eStep.VIEW_START);
				break;
			case eStep.REQ_NAMESEARCH_CANCEL:
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			//========================
			case eStep.REQ_NOTFOUND:
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
					eStep.REQ_NOTFOUND_END,
					null,
					// 見つからなかった
					new Label_Id_And_Args(MessageLabelCommon.common_Search004, null),
					Render2DManager.eLayer.TOP,
					new CallBackSoundData(ComSound.eSeList.WINDOW_LACK)
				);
				break;
			case eStep.REQ_NOTFOUND_END:
				m_StepReq = RequestFix(eStep.VIEW_ACTION);
				break;
			//========================
			case eStep.REQ_SELECTUNION:
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.Message_Data;
					m_ResultData.scenechange = CallBackResultData.eSceneChange.Union_View;
					// Read before RequestFix resets the index to -1; the index must be valid for
					// m_UnionList.
					m_ResultData.result_id = m_WorkData.m_UnionList[m_Req_SelectUnion_ListIndex].m_UnionId;
				}
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				break;
		}

		if (m_LayoutData != null)
		{
			m_LayoutData.ContMain(uic_flag);
		}

		m_CallBack.ContNetMain();

		return true;
	}

	// =====================================================================

	// 画面コントローラー.
	private UnionLayoutDataSearchUnionListMenu m_LayoutData = null;

	private CallBackResultData m_ResultData_FindUnion = null;
	private bool m_ListReset = false;
}
