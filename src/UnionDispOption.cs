/// <summary>
/// Runs a per-frame step machine that loads an option layout, shows it, handles the return, decide
/// and emblem-select requests the layout raises, and then closes. DispStart only queues STEP_LOAD,
/// and ContMain applies queued step and sub-step changes at the start of the next call before
/// dispatching on the current step. The layout is built with this object as its owner and calls the
/// public Req_ methods, each of which stores a parameter object. VIEW_ACTION polls those parameter
/// objects. StartRequest turns input off and stores the matching reset, and RequestFix later runs
/// that reset. Every exit path sets the fade key, fills the caller's result data and passes through
/// STEP_EXITSTART and STEP_EXITWAIT, where EndStartClear returns the object to idle.
/// </summary>
public class UnionDispOption : ILayoutDataReturnButton, IUnionLayoutDataOption, IUnionLayoutDataOptionRoot
{
	public const string s_MyClassName = "UnionDispOption";

	private UnionTool.UnionWorkData m_WorkData;
	/// <summary>
	/// Result object supplied by the caller of DispStart, written just before the exit steps; when
	/// it is null, no result is reported.
	/// </summary>
	private CallBackResultData m_ResultData;
	private ComDisp2DDefaultCallBack m_CallBack;

	/// <summary>
	/// Built with eStep.NUM and STEP_DIALOGWAIT; during STEP_DIALOGWAIT its Action_Main may rewrite
	/// m_StepReq.
	/// </summary>
	private LayoutData_DialogStepManager<eStep> m_DialogWindow;

	private LayoutDataStepManager<eStep> m_LayoutDataStepManager;

	/// <summary>
	/// m_Step is the step being run; m_StepReq is the next step and is applied on the next
	/// ContMain, which also sets m_SubStep back to 0. m_SubStepReq raises m_SubStep by one on the
	/// next call.
	/// </summary>
	private eStep m_Step;
	private eStep m_StepReq;
	private int m_SubStep;
	private bool m_SubStepReq;




	private UnionLayoutDataOptionRoot m_LayoutData;

	/// <summary>
	/// Set when the open animation is started, so the close animation in REQ_RETURNBUTTON plays
	/// only after an open.
	/// </summary>
	private bool m_DispLayout;



	/// <summary>
	/// With a null fade key, STEP_EXITSTART skips FadeCheck and DisableStart and moves straight to
	/// STEP_EXITWAIT.
	/// </summary>
	private string m_Exit_FadeKey;
	private int m_Exit_DelayCount;

	/// <summary>
	/// Holds the reset for the request being handled, so RequestFix can clear its parameter object.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix;

	/// <summary>
	/// A non-null value marks a pending request; VIEW_ACTION checks return, then decide, then
	/// select emblem.
	/// </summary>
	private Req_ReturnButton_Param m_Req_ReturnButton_Param;
	private Req_Decide_Param m_Req_Decide_Param;
	private Req_SelectEmblem_Param m_Req_SelectEmblem_Param;

	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;




	public UnionDispOption(UnionTool.UnionWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		m_WorkData = a_workdata;
		m_CallBack = a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);

		m_Layer = a_layer;

		m_LayoutData = null;
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;
		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		// Brings the fields into the same idle state that every finished display leaves behind.
		EndStartClear();
	}




	/// <summary>
	/// Turns off layout input so no new request is raised while one is handled, and replaces any
	/// stored delegate with the single callback. It returns the target step so the caller can
	/// assign it to m_StepReq.
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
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
	/// Must follow StartRequest, since it invokes m_Call_RequestFix without a null check. Clearing
	/// the parameter stops VIEW_ACTION from starting the same request again.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}

		m_Call_RequestFix();
		m_Call_RequestFix = null;

		return a_step_to;
	}



	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}



	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}

	/// <summary>
	/// Only the first call counts; later calls are ignored until Req_ReturnButton_Reset runs. Each
	/// accepted call also starts the keyboard cooldown.
	/// </summary>
	public void Req_ReturnButton()
	{
		if(m_Req_ReturnButton_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();

			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}





	private void Req_Decide_Reset()
	{
		m_Req_Decide_Param = null;
	}

	/// <summary>
	/// The fresh CallBackResultData in the parameter is filled by the network call in
	/// REQ_DECIDE_NET and read in REQ_DECIDE_NET_END.
	/// </summary>
	public void Req_Decide(UnionEmblemParam a_unionemblemparam, string a_recruittext, bool a_isrecruit, bool a_isautojoin)
	{
		if(m_Req_Decide_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();

			m_Req_Decide_Param = new Req_Decide_Param(new CallBackResultData(), a_unionemblemparam, a_recruittext, a_isrecruit, a_isautojoin);
		}
	}





	private void Req_SelectEmblem_Reset()
	{
		m_Req_SelectEmblem_Param = null;
	}

	public void Req_SelectEmblem(UnionEmblemParam a_unionemblemparam)
	{
		if(m_Req_SelectEmblem_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();

			m_Req_SelectEmblem_Param = new Req_SelectEmblem_Param(new CallBackResultData(), a_unionemblemparam);
		}
	}





	public void InitStart()
	{
	}

	/// <summary>
	/// Releases the layout and step manager but leaves m_Step and m_StepReq unchanged.
	/// </summary>
	public void SetFinish()
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}

		m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Called from the constructor, from DispStart and from STEP_EXITWAIT, so every display starts
	/// with no layout, no result and no pending request.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;



		m_ResultData = null;

		m_Call_RequestFix = null;

		if(m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}

		m_LayoutDataStepManager = null;

		Req_ReturnButton_Reset();
		Req_Decide_Reset();
		Req_SelectEmblem_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;

		if(m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}

	/// <summary>
	/// Accepted only while both the current and the requested step are NONE. For example, during
	/// STEP_EXITWAIT it returns false and keeps the earlier result object.
	/// </summary>
	public bool DispStart(CallBackResultData a_resultdata)
	{
		if(m_StepReq == eStep.NONE
		&& m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();

			m_ResultData = a_resultdata;

			return true;
		}

		return false;
	}

	public bool IsBusy(bool a_complete_stop)
	{
		if(m_StepReq == eStep.NONE
		&& m_Step == eStep.NONE)
		{
			return false;
		}

		// While exiting, a caller that passes a_complete_stop as false is told the object is not
		// busy, even though the layout may still be disabling.
		if(m_Step == eStep.STEP_EXITWAIT
		&& a_complete_stop == false)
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
	/// Returns false when idle; otherwise it runs one step and returns true.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{
		bool wait_engine_flag = a_uic_flag;



		// The sub-step increment runs before the step change, so a step change in the same frame
		// wins and m_SubStep ends at 0.
		if(m_SubStepReq == true)
		{
			m_SubStepReq = false;
			m_SubStep++;
		}

		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		if(m_Step == eStep.NONE)
		{
			return false;
		}


		
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		
		switch(m_Step)
		{
		case eStep.STEP_EXITSTART:
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow() == true) break;

				bool fade_flag = false;

				if(m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade_flag);

					if(m_LayoutData != null)
					{
						m_LayoutData.DisableStart(fade_flag, m_Exit_DelayCount);
					}
				}


				// A started fade is waited out in sub-step 1 before STEP_EXITWAIT.
				if(fade_flag == true)
				{
					m_SubStepReq = true;
				}
				else
				{
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow() == true) break;

				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;

		case eStep.STEP_EXITWAIT:
			// Teardown waits until the layout reports that disabling has finished.
			if(m_LayoutData != null && m_LayoutData.IsDisableNow() == true) break;

			EndStartClear();
			m_StepReq = eStep.NONE;
			break;


		case eStep.STEP_DIALOGWAIT:
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;

		case eStep.STEP_LAYOUTACTION:
			if(m_LayoutDataStepManager != null)
			{
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;



		case eStep.STEP_LOAD:
			if(m_SubStep == 0)
			{
				// An existing layout is reused, but the step manager is created again on every
				// load.
				if(m_LayoutData == null)
				{
					Layout2TouchManager touch = null;
					m_CallBack.GetTouchManager(s_MyClassName, ref touch);

					m_LayoutData = new UnionLayoutDataOptionRoot(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), touch);
					m_LayoutData.InitStart();
				}

				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);

				m_SubStepReq = true;
			}
			else if(m_SubStep == 1)
			{
				// Moves on only after the fade, the network and the layout initialisation have all
				// finished.
				if(Fader.ChkFadeNow() == true) break;
				if(m_CallBack.IsBusy_Net() == true) break;
				if(m_LayoutData != null && m_LayoutData.IsInitNow() == true) break;
				m_StepReq = eStep.STEP_INIT;
			}
			break;



		case eStep.STEP_INIT:
			if(m_SubStep == 0)
			{
				m_StepReq = eStep.VIEW_START;
			}
			break;

		case eStep.VIEW_START:
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow() == true) break;
				if(m_CallBack.IsBusy_Net() == true) break;

				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp();
				}

				// The open animation plays once per display.
				if(m_DispLayout == false)
				{
					m_DispLayout = true;

					if(m_LayoutData != null)
					{
						m_LayoutData.SetDisp_SetOpenAnime();
					}
				}

				m_StepReq = eStep.VIEW_ACTION;
			}
			break;

		case eStep.VIEW_ACTION:
			// Sub-step 0 runs once: it fades in if the view fade key asks for it and the screen is
			// faded out, then turns input on. The request checks below run on every frame.
			if(m_SubStep == 0)
			{
				bool fade_flag = false;
				m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fade_flag);

				if(fade_flag == true && Fader.ChkFadeOut() == true)
				{
					Fader.StartFadeIn();
				}

				if(m_LayoutData != null)
				{
					m_LayoutData.SetInput(true);
				}

				m_SubStepReq = true;
			}

			// A pending error-page request is handled as a return button press.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				Req_ReturnButton();
			}



			if(m_Req_ReturnButton_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
			}
			else if(m_Req_Decide_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_DECIDE, Req_Decide_Reset);
			}
			else if(m_Req_SelectEmblem_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_SELECTEMBLEM, Req_SelectEmblem_Reset);
			}
			break;

		
		case eStep.REQ_DECIDE:
			m_StepReq = eStep.REQ_DECIDE_NET;
			break;
		
		case eStep.REQ_DECIDE_NET:
			m_CallBack.Req_UnionNet_Option
			(
				m_Req_Decide_Param.m_ResultData,
				m_WorkData,
				m_Req_Decide_Param.m_RecruitText,
				m_Req_Decide_Param.m_UnionEmblemParam,
				m_Req_Decide_Param.m_IsRecruit,
				m_Req_Decide_Param.m_IsAutoJoin
			);
			// The value returned by EndWaitNet, given the end step and IsBusy_Net, becomes the
			// next step.
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_DECIDE_NET_END, m_CallBack.IsBusy_Net);
			break;
		
		case eStep.REQ_DECIDE_NET_END:
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;

			// Only issuccess copies the network outcome; the message is None in both branches.
			if(m_ResultData != null)
			{
				if(m_Req_Decide_Param.m_ResultData.issuccess == true)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
				else
				{
					m_ResultData.issuccess = false;
					m_ResultData.message = CallBackResultData.eMessage.None;
				}
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;


		case eStep.REQ_SELECTEMBLEM:
			m_StepReq = eStep.REQ_SELECTEMBLEM_VIEW;
			break;

		case eStep.REQ_SELECTEMBLEM_VIEW:
			// The emblem dialog is drawn one layer above this layout, and the call returns the
			// next step.
			m_StepReq = m_DialogWindow.StartDialog_SelectEmblem
						(
							eStep.REQ_SELECTEMBLEM_VIEW_END,
							m_Req_SelectEmblem_Param.m_UnionEmblemParam,
							m_Layer + 1,
							null
						);
			break;

		case eStep.REQ_SELECTEMBLEM_VIEW_END:
			UnionEmblemParam unionemblemparam = m_DialogWindow.GetResultUnionEmblemParam();
			// With a null dialog result the layout keeps its current emblem.
			if(unionemblemparam != null)
			{
				if(m_LayoutData != null)
				{
					m_LayoutData.SetEmblemParam(unionemblemparam);
				}
			}
			m_StepReq = RequestFix(eStep.VIEW_ACTION);	// 操作画面へ復帰
			break;





		case eStep.REQ_RETURNBUTTON:
			if(m_DispLayout == true)
			{
				m_DispLayout = false;

				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}

			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;

		case eStep.REQ_RETURNBUTTON_WAIT:
			// Waits for the close animation before writing the result and leaving.
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true) break;

			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;

			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			break;
		}




		// The layout and the network update run after the step logic on every active frame,
		// including frames where a step broke out early.
		if(m_LayoutData != null)
		{
			m_LayoutData.ContMain(wait_engine_flag);
		}

		m_CallBack.ContNetMain();

		return true;
	}



	/// <summary>
	/// Carries no data; a non-null instance alone marks a pending return request.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}



	/// <summary>
	/// Parameters captured by Req_Decide and sent by REQ_DECIDE_NET to Req_UnionNet_Option.
	/// </summary>
	private class Req_Decide_Param
	{
		public CallBackResultData m_ResultData;

		public UnionEmblemParam m_UnionEmblemParam;

		public string m_RecruitText;

		public bool m_IsRecruit;

		public bool m_IsAutoJoin;

		public Req_Decide_Param(CallBackResultData a_resultdata, UnionEmblemParam a_unionemblemparam, string a_recruittext, bool a_isrecruit, bool a_isautojoin)
		{
			m_ResultData = a_resultdata;
			m_UnionEmblemParam = a_unionemblemparam;
			m_RecruitText = a_recruittext;
			m_IsRecruit = a_isrecruit;
			m_IsAutoJoin = a_isautojoin;
		}
	}



	/// <summary>
	/// Keeps the emblem that REQ_SELECTEMBLEM_VIEW passes to the selection dialog.
	/// </summary>
	private class Req_SelectEmblem_Param
	{
		public CallBackResultData m_ResultData;

		public UnionEmblemParam m_UnionEmblemParam;

		public Req_SelectEmblem_Param(CallBackResultData a_resultdata, UnionEmblemParam a_unionemblemparam)
		{
			m_ResultData = a_resultdata;
			m_UnionEmblemParam = a_unionemblemparam;
		}
	}



	private delegate void Call_RequestFix();

	/// <summary>
	/// NUM marks the end of the list and is passed to the dialog step manager.
	/// </summary>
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

		REQ_DECIDE,
		REQ_DECIDE_WAITDIALOG,
		REQ_DECIDE_NET,
		REQ_DECIDE_NET_END,

		REQ_SELECTEMBLEM,
		REQ_SELECTEMBLEM_VIEW,
		REQ_SELECTEMBLEM_VIEW_END,

		NUM,
	};
}
