/*
 * Drives a screen for choosing an emblem as a per-frame state machine. DispStart queues STEP_LOAD.
 * Each ContMain call first applies the step queued in m_StepReq, which resets m_SubStep, and then
 * runs that step, so STEP_LOAD, STEP_INIT, VIEW_START and VIEW_ACTION advance at most one step per
 * call. Return-button and decide requests set flags that VIEW_ACTION turns into a close animation,
 * a filled-in CallBackResultData and the exit steps, ending back at NONE. The layout root is
 * created on load, updated each active call, and finished by EndStartClear on exit.
 */
using System;
using UnityEngine;

public class SelectEmblemDispView : ILayoutDataReturnButton, ISelectEmblemLayoutDataView, ISelectEmblemLayoutDataViewRoot
{
	/// <summary>
	/// Reset callback for the pending request; StartRequest stores it and RequestFix runs it once.
	/// </summary>
	private delegate void Call_RequestFix();

	private enum eStep
	{
		NONE,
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
		REQ_DECIDE_WAIT,
		NUM
	}

	/// <summary>
	/// Empty marker object; a non-null field means the matching request is pending.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}

	private class Req_Decide_Param
	{
		public Req_Decide_Param()
		{
		}
	}

	public const string s_MyClassName = "SelectEmblemDispView";

	private SelectEmblemTool.SelectEmblemWorkData m_WorkData;

	private CallBackResultData m_ResultData;

	private ComDisp2DDefaultCallBack m_CallBack;

	private LayoutData_DialogStepManager<SelectEmblemDispView.eStep> m_DialogWindow;

	private LayoutDataStepManager<SelectEmblemDispView.eStep> m_LayoutDataStepManager;

	private SelectEmblemDispView.eStep m_Step;

	/// <summary>
	/// Step applied at the start of the next ContMain; every step change is made by writing here,
	/// not to m_Step.
	/// </summary>
	private SelectEmblemDispView.eStep m_StepReq;

	private int m_SubStep;

	/// <summary>
	/// Deferred increment of m_SubStep, applied on the next ContMain unless a step change in that
	/// call resets m_SubStep to 0.
	/// </summary>
	private bool m_SubStepReq;

	private SelectEmblemLayoutDataViewRoot m_LayoutData;

	/// <summary>
	/// True from the open animation until a close animation starts, so each animation runs at most
	/// once per display.
	/// </summary>
	private bool m_DispLayout;

	/// <summary>
	/// Stays NUM until the constructor or SetLayer supplies a layer; passed to the layout root when
	/// it is created.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	private string m_Exit_FadeKey;

	/// <summary>
	/// Passed to DisableStart during exit; both request paths set it to -1.
	/// </summary>
	private int m_Exit_DelayCount;

	private SelectEmblemDispView.Call_RequestFix m_Call_RequestFix;

	private SelectEmblemDispView.Req_ReturnButton_Param m_Req_ReturnButton_Param;

	private SelectEmblemDispView.Req_Decide_Param m_Req_Decide_Param;

	public SelectEmblemDispView(SelectEmblemTool.SelectEmblemWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		this.m_WorkData = a_workdata;
		this.m_CallBack = a_callback;
		this.m_DialogWindow = new LayoutData_DialogStepManager<SelectEmblemDispView.eStep>(this.m_CallBack, SelectEmblemDispView.eStep.NUM, SelectEmblemDispView.eStep.STEP_DIALOGWAIT);
		this.m_Layer = a_layer;
		this.m_LayoutData = null;
		this.m_LayoutDataStepManager = null;
		this.m_Step = SelectEmblemDispView.eStep.NONE;
		this.m_StepReq = SelectEmblemDispView.eStep.NONE;
		this.m_SubStep = 0;
		this.m_SubStepReq = false;
		this.m_Exit_FadeKey = null;
		this.m_Exit_DelayCount = 0;
		// Leaves the view idle, with no layout, no result data and no pending requests.
		this.EndStartClear();
	}

	/// <summary>
	/// Disables layout input and stores only a_callback, since combining with the just-cleared null
	/// yields the callback alone. Returns a_step_to so the caller can assign it to m_StepReq.
	/// </summary>
	private SelectEmblemDispView.eStep StartRequest(SelectEmblemDispView.eStep a_step_to, SelectEmblemDispView.Call_RequestFix a_callback)
	{
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetInput(false);
		}
		this.m_Call_RequestFix = null;
		this.m_Call_RequestFix = (SelectEmblemDispView.Call_RequestFix)Delegate.Combine(this.m_Call_RequestFix, a_callback);
		return a_step_to;
	}

	/// <summary>
	/// Must follow StartRequest, because the stored callback is invoked without a null check and
	/// then cleared. The callbacks used here null the pending request field, so the same press is
	/// not handled twice.
	/// </summary>
	private SelectEmblemDispView.eStep RequestFix(SelectEmblemDispView.eStep a_step_to)
	{
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetInput(false);
		}
		this.m_Call_RequestFix();
		this.m_Call_RequestFix = null;
		return a_step_to;
	}

	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		this.m_CallBack.PlaySound(a_sounddata);
	}

	private void Req_ReturnButton_Reset()
	{
		this.m_Req_ReturnButton_Param = null;
	}

	/// <summary>
	/// Repeated calls before the request is handled keep the one existing object, so duplicate
	/// presses collapse into a single request.
	/// </summary>
	public void Req_ReturnButton()
	{
		if (this.m_Req_ReturnButton_Param == null)
		{
			this.m_Req_ReturnButton_Param = new SelectEmblemDispView.Req_ReturnButton_Param();
		}
	}

	private void Req_Decide_Reset()
	{
		this.m_Req_Decide_Param = null;
	}

	public void Req_Decide()
	{
		if (this.m_Req_Decide_Param == null)
		{
			this.m_Req_Decide_Param = new SelectEmblemDispView.Req_Decide_Param();
		}
	}

	public void InitStart()
	{
	}

	public void SetFinish()
	{
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetFinish();
			this.m_LayoutData = null;
		}
		this.m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Called by the constructor, DispStart and STEP_EXITWAIT. Finishes any layout root and drops
	/// all per-display state, including the stored result data.
	/// </summary>
	private void EndStartClear()
	{
		this.m_DispLayout = false;
		this.m_ResultData = null;
		this.m_Call_RequestFix = null;
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetFinish();
			this.m_LayoutData = null;
		}
		this.m_LayoutDataStepManager = null;
		this.Req_ReturnButton_Reset();
		this.Req_Decide_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_Layer = a_layer;
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetLayer(a_layer);
		}
	}

	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Refused while a display is queued or running. The clear runs before m_ResultData is
		// stored because EndStartClear nulls that field.
		if (this.m_StepReq == SelectEmblemDispView.eStep.NONE && this.m_Step == SelectEmblemDispView.eStep.NONE)
		{
			this.m_StepReq = SelectEmblemDispView.eStep.STEP_LOAD;
			this.EndStartClear();
			this.m_ResultData = a_resultdata;
			return true;
		}
		return false;
	}

	public bool IsBusy(bool a_complete_stop)
	{
		// Busy while any step is active or queued, except that STEP_EXITWAIT counts as idle unless
		// a_complete_stop is true.
		return (this.m_StepReq != SelectEmblemDispView.eStep.NONE || this.m_Step != SelectEmblemDispView.eStep.NONE) && (this.m_Step != SelectEmblemDispView.eStep.STEP_EXITWAIT || a_complete_stop);
	}

	public void ContGuiMain()
	{
		this.m_DialogWindow.Action_GuiMain();
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.ContGuiMain();
		}
	}

	public bool ContMain(bool a_uic_flag)
	{
		bool flag = a_uic_flag;
		// The sub-step increment comes before the step change, so a new step always starts at
		// sub-step 0.
		if (this.m_SubStepReq)
		{
			this.m_SubStepReq = false;
			this.m_SubStep++;
		}
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}
		if (this.m_Step == SelectEmblemDispView.eStep.NONE)
		{
			return false;
		}
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch (this.m_Step)
		{
		case SelectEmblemDispView.eStep.STEP_EXITSTART:
			if (this.m_SubStep == 0)
			{
				if (Fader.ChkFadeNow())
				{
					break;
				}
				bool flag2 = false;
				// With no fade key, flag2 stays false and exit goes straight to STEP_EXITWAIT.
				// Otherwise FadeCheck sets flag2 to decide whether sub-step 1 waits for the fader.
				if (this.m_Exit_FadeKey != null)
				{
					this.m_CallBack.FadeCheck(false, this.m_Exit_FadeKey, ref flag2);
					if (this.m_LayoutData != null)
					{
						this.m_LayoutData.DisableStart(flag2, this.m_Exit_DelayCount);
					}
				}
				if (flag2)
				{
					this.m_SubStepReq = true;
				}
				else
				{
					this.m_StepReq = SelectEmblemDispView.eStep.STEP_EXITWAIT;
				}
			}
			else if (this.m_SubStep == 1)
			{
				if (Fader.ChkFadeNow())
				{
					break;
				}
				this.m_StepReq = SelectEmblemDispView.eStep.STEP_EXITWAIT;
			}
			break;
		case SelectEmblemDispView.eStep.STEP_EXITWAIT:
			// Stays here until the layout's disable finishes, then clears everything and returns
			// to NONE.
			if (this.m_LayoutData != null && this.m_LayoutData.IsDisableNow())
			{
				break;
			}
			this.EndStartClear();
			this.m_StepReq = SelectEmblemDispView.eStep.NONE;
			break;
		case SelectEmblemDispView.eStep.STEP_DIALOGWAIT:
			this.m_DialogWindow.Action_Main(ref this.m_StepReq);
			break;
		case SelectEmblemDispView.eStep.STEP_LAYOUTACTION:
			if (this.m_LayoutDataStepManager != null)
			{
				this.m_LayoutDataStepManager.Action(ref this.m_StepReq);
			}
			break;
		case SelectEmblemDispView.eStep.STEP_LOAD:
			if (this.m_SubStep == 0)
			{
				// The layout root is built only if none exists, but the step manager is rebuilt on
				// every load.
				if (this.m_LayoutData == null)
				{
					Layout2TouchManager touchmanager = null;
					this.m_CallBack.GetTouchManager("SelectEmblemDispView", ref touchmanager);
					this.m_LayoutData = new SelectEmblemLayoutDataViewRoot(this.m_WorkData, this, this.m_Layer, this.m_CallBack.GetLayoutItemCollector(), touchmanager);
					this.m_LayoutData.InitStart();
				}
				this.m_LayoutDataStepManager = new LayoutDataStepManager<SelectEmblemDispView.eStep>(this.m_LayoutData, SelectEmblemDispView.eStep.STEP_LAYOUTACTION);
				this.m_SubStepReq = true;
			}
			else if (this.m_SubStep == 1)
			{
				// Sub-step 1 waits for the fader, the network and the layout's own initialisation
				// before moving on.
				if (Fader.ChkFadeNow())
				{
					break;
				}
				if (this.m_CallBack.IsBusy_Net())
				{
					break;
				}
				if (this.m_LayoutData != null && this.m_LayoutData.IsInitNow())
				{
					break;
				}
				this.m_StepReq = SelectEmblemDispView.eStep.STEP_INIT;
			}
			break;
		case SelectEmblemDispView.eStep.STEP_INIT:
			if (this.m_SubStep == 0)
			{
				this.m_StepReq = SelectEmblemDispView.eStep.VIEW_START;
			}
			break;
		case SelectEmblemDispView.eStep.VIEW_START:
			if (this.m_SubStep == 0)
			{
				if (Fader.ChkFadeNow())
				{
					break;
				}
				if (this.m_CallBack.IsBusy_Net())
				{
					break;
				}
				if (this.m_LayoutData != null)
				{
					this.m_LayoutData.SetDisp(true);
				}
				// The open animation runs only while m_DispLayout is false, which DispStart
				// guarantees through EndStartClear.
				if (!this.m_DispLayout)
				{
					this.m_DispLayout = true;
					if (this.m_LayoutData != null)
					{
						this.m_LayoutData.SetDisp_SetOpenAnime();
					}
				}
				this.m_StepReq = SelectEmblemDispView.eStep.VIEW_ACTION;
			}
			break;
		case SelectEmblemDispView.eStep.VIEW_ACTION:
			// Runs once on each entry into VIEW_ACTION; in sub-step 1, only the request checks
			// below repeat on every call.
			if (this.m_SubStep == 0)
			{
				bool flag3 = false;
				this.m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref flag3);
				if (flag3 && Fader.ChkFadeOut())
				{
					Fader.StartFadeIn();
				}
				if (this.m_LayoutData != null)
				{
					this.m_LayoutData.SetInput(true);
				}
				this.m_SubStepReq = true;
			}
			// A pending error page is treated as a return-button press.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				this.Req_ReturnButton();
			}
			// The return button takes priority when both requests are pending; the decide flag
			// stays set until exit clears it.
			if (this.m_Req_ReturnButton_Param != null)
			{
				this.m_StepReq = this.StartRequest(SelectEmblemDispView.eStep.REQ_RETURNBUTTON, new SelectEmblemDispView.Call_RequestFix(this.Req_ReturnButton_Reset));
			}
			else if (this.m_Req_Decide_Param != null)
			{
				this.m_StepReq = this.StartRequest(SelectEmblemDispView.eStep.REQ_DECIDE, new SelectEmblemDispView.Call_RequestFix(this.Req_Decide_Reset));
			}
			break;
		case SelectEmblemDispView.eStep.REQ_RETURNBUTTON:
			if (this.m_DispLayout)
			{
				this.m_DispLayout = false;
				if (this.m_LayoutData != null)
				{
					this.m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			this.m_StepReq = SelectEmblemDispView.eStep.REQ_RETURNBUTTON_WAIT;
			break;
		case SelectEmblemDispView.eStep.REQ_RETURNBUTTON_WAIT:
			// Waits for the close animation, then reports success with message None. It starts the
			// exit with fade key FADEKEY_NONE and delay count -1.
			if (this.m_LayoutData != null && this.m_LayoutData.SetDisp_IsAnime())
			{
				break;
			}
			this.m_Exit_FadeKey = "FADEKEY_NONE";
			this.m_Exit_DelayCount = -1;
			if (this.m_ResultData != null)
			{
				this.m_ResultData.issuccess = true;
				this.m_ResultData.message = CallBackResultData.eMessage.None;
			}
			this.m_StepReq = this.RequestFix(SelectEmblemDispView.eStep.STEP_EXITSTART);
			break;
		case SelectEmblemDispView.eStep.REQ_DECIDE:
			if (this.m_DispLayout)
			{
				this.m_DispLayout = false;
				if (this.m_LayoutData != null)
				{
					this.m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			this.m_StepReq = SelectEmblemDispView.eStep.REQ_DECIDE_WAIT;
			break;
		case SelectEmblemDispView.eStep.REQ_DECIDE_WAIT:
			// Same as the return path, but the result carries Message_Data and a new
			// UnionEmblemParam holding the emblem ID from the work data.
			if (this.m_LayoutData == null || !this.m_LayoutData.SetDisp_IsAnime())
			{
				this.m_Exit_FadeKey = "FADEKEY_NONE";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.message = CallBackResultData.eMessage.Message_Data;
					this.m_ResultData.result_unionemblemparam = new UnionEmblemParam();
					this.m_ResultData.result_unionemblemparam.SetEmblemID(this.m_WorkData.m_UnionEmblemParam.GetEmblemID());
				}
				this.m_StepReq = this.RequestFix(SelectEmblemDispView.eStep.STEP_EXITSTART);
			}
			break;
		}
		// The layout root and network callback are updated on every call with an active step,
		// after the step logic.
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.ContMain(flag);
		}
		this.m_CallBack.ContNetMain();
		return true;
	}
}
