/*
 * Runs the friend search screen as a per-frame step machine. DispStart queues STEP_LOAD, and each
 * ContMain call applies the requested step, runs it, then updates the layout and the network.
 * Loading builds the layout and passes through STEP_INIT and VIEW_START into VIEW_ACTION. There,
 * pending requests queued by the public Req_ methods choose a flow: search, user info, sending or
 * cancelling a friend request, or leaving. Those flows open dialogs through the dialog step
 * manager, send network requests through the shared callback, then return to the view via
 * RequestFix, which clears the pending request. The leaving flow fades out, waits for the layout
 * to finish disabling, clears state and goes back to NONE.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using LanbeTix;
using UnityEngine;

public class FriendSearchDispView : IFriendSearchLayoutDataFindItem, IFriendSearchLayoutDataView, ILayoutDataReturnButton, ILayoutDataWeaponAndChara
{
	public const string s_MyClassName = "FriendSearchDispView";

	private FriendSearchTool.FriendSearchWorkData m_WorkData;
	private CallBackResultData m_ResultData;
	private ComDisp2DDefaultCallBack m_CallBack;

	private LayoutData_DialogStepManager<FriendSearchDispView.eStep> m_DialogWindow;
	private LayoutDataStepManager<FriendSearchDispView.eStep> m_LayoutDataStepManager;

	private FriendSearchDispView.eStep m_Step;
	private FriendSearchDispView.eStep m_StepReq;
	private int m_SubStep;
	private bool m_SubStepReq;

	private FriendSearchLayoutDataView m_LayoutData;
	/// <summary>
	/// Starts as NUM and is replaced by the constructor's layer. It is used for the layout, and the
	/// next layer value is used for the user info dialog.
	/// </summary>
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	private bool m_DispLayout;

	/// <summary>
	/// Exit parameters set by the return flow: the fade key handed to FadeCheck in STEP_EXITSTART,
	/// and the delay given to the layout's DisableStart, which is -1 on return.
	/// </summary>
	private string m_Exit_FadeKey;
	private int m_Exit_DelayCount;

	private delegate void Call_RequestFix();

	/// <summary>
	/// Reset method of the request flow in progress, stored by StartRequest and invoked once by
	/// RequestFix.
	/// </summary>
	private FriendSearchDispView.Call_RequestFix m_Call_RequestFix;

	/// <summary>
	/// Each request kind has a param object whose presence marks it pending. The param kinds
	/// holding a CallBackResultData give the network call a place to write its result, which the
	/// matching _NET_END step reads.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}

	private FriendSearchDispView.Req_ReturnButton_Param m_Req_ReturnButton_Param;

	private class Req_Search_Param
	{
		public CallBackResultData m_ResultData;

		public Req_Search_Param(CallBackResultData a_resultdata)
		{
			this.m_ResultData = a_resultdata;
		}
	}

	private FriendSearchDispView.Req_Search_Param m_Req_Search_Param;

	private class Req_Info_Param
	{
		public Req_Info_Param()
		{
		}
	}

	private FriendSearchDispView.Req_Info_Param m_Req_Info_Param;

	private class Req_FriendRequest_Param
	{
		public CallBackResultData m_ResultData;

		public Req_FriendRequest_Param(CallBackResultData a_resultdata)
		{
			this.m_ResultData = a_resultdata;
		}
	}

	private FriendSearchDispView.Req_FriendRequest_Param m_Req_FriendRequest_Param;

	private class Req_FriendRequestCancel_Param
	{
		public CallBackResultData m_ResultData;

		public Req_FriendRequestCancel_Param(CallBackResultData a_resultdata)
		{
			this.m_ResultData = a_resultdata;
		}
	}

	private FriendSearchDispView.Req_FriendRequestCancel_Param m_Req_FriendRequestCancel_Param;

	public FriendSearchDispView(FriendSearchTool.FriendSearchWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		this.m_WorkData = a_workdata;
		this.m_CallBack = a_callback;
		// The STEP_DIALOGWAIT given here is the step whose case passes m_StepReq to the dialog
		// manager, so the manager can choose the step after a dialog.
		this.m_DialogWindow = new LayoutData_DialogStepManager<FriendSearchDispView.eStep>(this.m_CallBack, FriendSearchDispView.eStep.NUM, FriendSearchDispView.eStep.STEP_DIALOGWAIT);
		this.m_Layer = a_layer;
		this.m_LayoutData = null;
		this.m_LayoutDataStepManager = null;
		this.m_Step = FriendSearchDispView.eStep.NONE;
		this.m_StepReq = FriendSearchDispView.eStep.NONE;
		this.m_SubStep = 0;
		this.m_SubStepReq = false;
		this.m_Exit_FadeKey = null;
		this.m_Exit_DelayCount = 0;
		// Clears pending requests and display state, so the first DispStart begins from an empty
		// state.
		this.EndStartClear();
	}

	/// <summary>
	/// Disables layout input and keeps a_callback as the only pending reset, since the null
	/// assignment drops any earlier one. It returns a_step_to for the caller to store. The
	/// request's param stays alive so later steps can still read its result.
	/// </summary>
	private FriendSearchDispView.eStep StartRequest(FriendSearchDispView.eStep a_step_to, FriendSearchDispView.Call_RequestFix a_callback)
	{
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.SetInput(false);
		}
		this.m_Call_RequestFix = null;
		this.m_Call_RequestFix += a_callback;
		return a_step_to;
	}

	/// <summary>
	/// Ends a request flow: disables input, calls the reset stored by StartRequest to drop the
	/// pending param, and returns the next step. StartRequest must have run earlier in the same
	/// flow, because the stored delegate is invoked directly.
	/// </summary>
	private FriendSearchDispView.eStep RequestFix(FriendSearchDispView.eStep a_step_to)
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
	/// Calls made while a return is already pending do nothing, so the keyboard cooldown is set
	/// once per return.
	/// </summary>
	public void Req_ReturnButton()
	{
		if (this.m_Req_ReturnButton_Param == null)
		{
			UnityTool.KeyBoard_SetCooldown();
			this.m_Req_ReturnButton_Param = new FriendSearchDispView.Req_ReturnButton_Param();
		}
	}

	private void Req_Search_Reset()
	{
		this.m_Req_Search_Param = null;
	}

	/// <summary>
	/// Only the first call while a search is pending creates a param; later calls keep the existing
	/// result object. The friend request, cancel and info flows also call this to refresh the shown
	/// result.
	/// </summary>
	public void Req_Search()
	{
		if (this.m_Req_Search_Param == null)
		{
			this.m_Req_Search_Param = new FriendSearchDispView.Req_Search_Param(new CallBackResultData());
		}
	}

	private void Req_Info_Reset()
	{
		this.m_Req_Info_Param = null;
	}

	public void Req_Info()
	{
		if (this.m_Req_Info_Param == null)
		{
			this.m_Req_Info_Param = new FriendSearchDispView.Req_Info_Param();
		}
	}

	private void Req_FriendRequest_Reset()
	{
		this.m_Req_FriendRequest_Param = null;
	}

	public void Req_FriendRequest()
	{
		if (this.m_Req_FriendRequest_Param == null)
		{
			this.m_Req_FriendRequest_Param = new FriendSearchDispView.Req_FriendRequest_Param(new CallBackResultData());
		}
	}

	private void Req_FriendRequestCancel_Reset()
	{
		this.m_Req_FriendRequestCancel_Param = null;
	}

	public void Req_FriendRequestCancel()
	{
		if (this.m_Req_FriendRequestCancel_Param == null)
		{
			this.m_Req_FriendRequestCancel_Param = new FriendSearchDispView.Req_FriendRequestCancel_Param(new CallBackResultData());
		}
	}

	/// <summary>
	/// Does nothing; loading happens in STEP_LOAD on the first ContMain after DispStart.
	/// </summary>
	public void InitStart()
	{
	}

	/// <summary>
	/// Finishes and drops the layout and its step manager. If the view is started again from NONE,
	/// STEP_LOAD recreates both.
	/// </summary>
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
	/// Called by the constructor, DispStart and STEP_EXITWAIT. Besides clearing requests it
	/// finishes any layout still held, so each display builds a fresh layout.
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
		this.Req_Search_Reset();
		this.Req_Info_Reset();
		this.Req_FriendRequest_Reset();
		this.Req_FriendRequestCancel_Reset();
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

	/// <summary>
	/// Accepted only when both the current and the requested step are NONE. For example, a second
	/// call during VIEW_ACTION returns false and the first result data stays in use.
	/// </summary>
	public bool DispStart(CallBackResultData a_resultdata)
	{
		if (this.m_StepReq == FriendSearchDispView.eStep.NONE && this.m_Step == FriendSearchDispView.eStep.NONE)
		{
			this.m_StepReq = FriendSearchDispView.eStep.STEP_LOAD;
			this.EndStartClear();
			this.m_ResultData = a_resultdata;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Busy while any step is active or requested, except STEP_EXITWAIT, which counts only when
	/// a_complete_stop is true. For example, while the layout is still disabling, IsBusy(false)
	/// returns false and IsBusy(true) returns true.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		return (this.m_StepReq != FriendSearchDispView.eStep.NONE || this.m_Step != FriendSearchDispView.eStep.NONE) && (this.m_Step != FriendSearchDispView.eStep.STEP_EXITWAIT || a_complete_stop);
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
		// A step requested in the previous call takes effect here and starts at sub-step 0. The
		// sub-step advance is applied first, so a step change in the same call overrides it.
		// Returns false only once the machine is at NONE, which is one call after STEP_EXITWAIT
		// requests it.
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
		if (this.m_Step == FriendSearchDispView.eStep.NONE)
		{
			return false;
		}
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		switch (this.m_Step)
		{
		// Sub-step 0 waits for any fade to end, asks FadeCheck whether the exit key wants a fade,
		// and starts disabling the layout with that answer. If a fade is wanted, sub-step 1 waits
		// for it; otherwise the flow goes straight to STEP_EXITWAIT.
		case FriendSearchDispView.eStep.STEP_EXITSTART:
			if (this.m_SubStep == 0)
			{
				this.m_WorkData.m_ViewFlag = false;
				if (Fader.ChkFadeNow())
				{
				}
				else
				{
					bool flag2 = false;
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
						this.m_StepReq = FriendSearchDispView.eStep.STEP_EXITWAIT;
					}
				}
			}
			else if (this.m_SubStep == 1)
			{
				if (Fader.ChkFadeNow())
				{
				}
				else
				{
					this.m_StepReq = FriendSearchDispView.eStep.STEP_EXITWAIT;
				}
			}
			break;
		case FriendSearchDispView.eStep.STEP_EXITWAIT:
			// Waits while the layout still reports disabling, then clears everything and returns
			// to NONE.
			if (this.m_LayoutData != null && this.m_LayoutData.IsDisableNow())
			{
			}
			else
			{
				this.EndStartClear();
				this.m_StepReq = FriendSearchDispView.eStep.NONE;
			}
			break;
		case FriendSearchDispView.eStep.STEP_DIALOGWAIT:
			// The dialog manager receives m_StepReq by reference and can set the step that follows
			// the dialog.
			this.m_DialogWindow.Action_Main(ref this.m_StepReq);
			break;
		case FriendSearchDispView.eStep.STEP_LAYOUTACTION:
			if (this.m_LayoutDataStepManager != null)
			{
				// Skipped while no step manager exists, such as after SetFinish or EndStartClear.
				this.m_LayoutDataStepManager.Action(ref this.m_StepReq);
			}
			break;
		case FriendSearchDispView.eStep.STEP_LOAD:
			// Sub-step 0 creates the layout only if none is held, and gets its touch manager from
			// the callback under this class's name. It always creates a new step manager around
			// the layout. Sub-step 1 waits until no fade, no network work and no layout
			// initialization remain.
			if (this.m_SubStep == 0)
			{
				if (this.m_LayoutData == null)
				{
					Layout2TouchManager a_touchmanager = null;
					this.m_CallBack.GetTouchManager(FriendSearchDispView.s_MyClassName, ref a_touchmanager);
					this.m_LayoutData = new FriendSearchLayoutDataView(this.m_WorkData, this, this.m_Layer, this.m_CallBack.GetLayoutItemCollector(), a_touchmanager);
					this.m_LayoutData.InitStart();
				}
				this.m_LayoutDataStepManager = new LayoutDataStepManager<FriendSearchDispView.eStep>(this.m_LayoutData, FriendSearchDispView.eStep.STEP_LAYOUTACTION);
				this.m_SubStepReq = true;
			}
			else if (this.m_SubStep == 1)
			{
				if (Fader.ChkFadeNow())
				{
				}
				else if (this.m_CallBack.IsBusy_Net())
				{
				}
				else if (this.m_LayoutData != null && this.m_LayoutData.IsInitNow())
				{
				}
				else
				{
					this.m_StepReq = FriendSearchDispView.eStep.STEP_INIT;
				}
			}
			break;
		case FriendSearchDispView.eStep.STEP_INIT:
			if (this.m_SubStep == 0)
			{
				// STEP_INIT passes straight through to VIEW_START.
				this.m_StepReq = FriendSearchDispView.eStep.VIEW_START;
			}
			break;
		case FriendSearchDispView.eStep.VIEW_START:
			// Waits for fades and network work, then shows the layout and marks the work data as
			// viewed. Completed or failed searches also come back here, so the layout is shown
			// again after each search.
			if (this.m_SubStep == 0)
			{
				if (Fader.ChkFadeNow())
				{
				}
				else if (this.m_CallBack.IsBusy_Net())
				{
				}
				else
				{
					this.m_WorkData.m_ViewFlag = true;
					if (this.m_LayoutData != null)
					{
						this.m_LayoutData.SetDisp(true);
					}
					if (!this.m_DispLayout)
					{
						this.m_DispLayout = true;
					}
					this.m_StepReq = FriendSearchDispView.eStep.VIEW_ACTION;
				}
			}
			break;
		case FriendSearchDispView.eStep.VIEW_ACTION:
			if (this.m_SubStep == 0)
			{
				// Only sub-step 0 starts a fade-in, and only when FadeCheck accepts the view key
				// and the screen is faded out; it also enables input. The request checks below run
				// on every call, including this first one.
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
			// A pending scene jump or error page forces the return flow.
			if (ComDisp2DJumpSceneRequest.IsRequest() || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				this.Req_ReturnButton();
			}
			// One request is taken per call, in this priority: return, search, info, friend
			// request, cancel. The others stay pending until the flow comes back to VIEW_ACTION.
			if (this.m_Req_ReturnButton_Param != null)
			{
				this.m_StepReq = this.StartRequest(FriendSearchDispView.eStep.REQ_RETURNBUTTON, new FriendSearchDispView.Call_RequestFix(this.Req_ReturnButton_Reset));
			}
			else if (this.m_Req_Search_Param != null)
			{
				this.m_StepReq = this.StartRequest(FriendSearchDispView.eStep.REQ_SEARCH, new FriendSearchDispView.Call_RequestFix(this.Req_Search_Reset));
			}
			else if (this.m_Req_Info_Param != null)
			{
				this.m_StepReq = this.StartRequest(FriendSearchDispView.eStep.REQ_INFO, new FriendSearchDispView.Call_RequestFix(this.Req_Info_Reset));
			}
			else if (this.m_Req_FriendRequest_Param != null)
			{
				this.m_StepReq = this.StartRequest(FriendSearchDispView.eStep.REQ_FRIENDREQUEST, new FriendSearchDispView.Call_RequestFix(this.Req_FriendRequest_Reset));
			}
			else
			{
				if (this.m_Req_FriendRequestCancel_Param == null)
				{
					break;
				}
				this.m_StepReq = this.StartRequest(FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL, new FriendSearchDispView.Call_RequestFix(this.Req_FriendRequestCancel_Reset));
			}
			break;
		case FriendSearchDispView.eStep.REQ_RETURNBUTTON:
			if (this.m_DispLayout)
			{
				this.m_DispLayout = false;
			}
			// The return flow uses the fade-out key with delay -1, and if result data was given it
			// reports success with no message.
			this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
			this.m_Exit_DelayCount = -1;
			if (this.m_ResultData != null)
			{
				this.m_ResultData.issuccess = true;
				this.m_ResultData.message = CallBackResultData.eMessage.None;
			}
			this.m_StepReq = this.RequestFix(FriendSearchDispView.eStep.STEP_EXITSTART);
			break;
		case FriendSearchDispView.eStep.REQ_SEARCH:
			this.m_StepReq = FriendSearchDispView.eStep.REQ_SEARCH_NET;
			break;
		case FriendSearchDispView.eStep.REQ_SEARCH_NET:
			// Sends the search using the param's result data. EndWaitNet receives the end step and
			// the busy check, and the step it returns becomes the request.
			this.m_CallBack.Req_FriendSearchNet_Search(this.m_Req_Search_Param.m_ResultData, this.m_WorkData);
			this.m_StepReq = this.m_LayoutDataStepManager.EndWaitNet(FriendSearchDispView.eStep.REQ_SEARCH_NET_END, new LayoutDataStepManager<FriendSearchDispView.eStep>.callbacktype_isbusy_net(this.m_CallBack.IsBusy_Net));
			break;
		case FriendSearchDispView.eStep.REQ_SEARCH_NET_END:
		{
			CallBackResultData req_Search_Param = this.m_Req_Search_Param.m_ResultData;
			// On failure, the work data is reset and the not-found text format set before the OK
			// dialog. On success the text format becomes "---", the search request is cleared and
			// the view is shown again.
			if (!req_Search_Param.issuccess)
			{
				this.m_WorkData.Reset();
				this.m_WorkData.m_ResultTextFormat = "TextFormat_Text_NotFoundPlayerInfo";
				this.m_StepReq = FriendSearchDispView.eStep.REQ_SEARCH_NOTFOUND;
			}
			else
			{
				this.m_WorkData.m_ResultTextFormat = "---";
				this.m_StepReq = this.RequestFix(FriendSearchDispView.eStep.VIEW_START);
			}
			break;
		}
		case FriendSearchDispView.eStep.REQ_SEARCH_NOTFOUND:
			this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_SEARCH_NOTFOUND_END, null, new Label_Id_And_Args(510, null), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK));
			break;
		case FriendSearchDispView.eStep.REQ_SEARCH_NOTFOUND_END:
			// After the not-found dialog, the search request is cleared and the view is shown
			// again.
			this.m_StepReq = this.RequestFix(FriendSearchDispView.eStep.VIEW_START);
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST:
			// Asks for confirmation with the user name as the label argument. Yes plays a sound
			// and goes to the network step; no skips to the end step.
			this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_YES, FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NO, new Label_Id_And_Args(783, new object[]
			{
				this.m_WorkData.m_UserName
			}), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM), ComSound.eSeList.NONE, ComSound.eSeList.NONE);
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST_YES:
			this.m_CallBack.PlaySound(new CallBackSoundData(ComSound.eSeList.IMPORTANT1));
			this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET;
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NO:
			this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUEST_END;
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET:
			// The same network method serves the cancel flow, with false in place of true.
			this.m_CallBack.Req_FriendSearchNet_Request(this.m_Req_FriendRequest_Param.m_ResultData, this.m_WorkData, true);
			this.m_StepReq = this.m_LayoutDataStepManager.EndWaitNet(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END, new LayoutDataStepManager<FriendSearchDispView.eStep>.callbacktype_isbusy_net(this.m_CallBack.IsBusy_Net));
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END:
		{
			CallBackResultData req_FriendRequest_Param = this.m_Req_FriendRequest_Param.m_ResultData;
			// Four specific result codes each open an OK dialog with their own label before
			// re-searching; any other failure re-searches without a dialog. On success a search is
			// queued and an OK dialog shows the user name.
			if (!req_FriendRequest_Param.issuccess)
			{
				if (req_FriendRequest_Param.result_netresultcode == -20814)
				{
					this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END_RESEARCH, null, new Label_Id_And_Args(795, new object[]
					{
						string.Empty
					}), Render2DManager.eLayer.TOP, null);
				}
				else if (req_FriendRequest_Param.result_netresultcode == -20820)
				{
					this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END_RESEARCH, null, new Label_Id_And_Args(797, new object[]
					{
						string.Empty
					}), Render2DManager.eLayer.TOP, null);
				}
				else if (req_FriendRequest_Param.result_netresultcode == -20821)
				{
					this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END_RESEARCH, null, new Label_Id_And_Args(803, new object[]
					{
						string.Empty
					}), Render2DManager.eLayer.TOP, null);
				}
				else if (req_FriendRequest_Param.result_netresultcode == -20819)
				{
					this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END_RESEARCH, null, new Label_Id_And_Args(796, new object[]
					{
						string.Empty
					}), Render2DManager.eLayer.TOP, null);
				}
				else
				{
					this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END_RESEARCH;
				}
			}
			else
			{
				this.Req_Search();
				this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUEST_END, null, new Label_Id_And_Args(784, new object[]
				{
					this.m_WorkData.m_UserName
				}), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.MAIL_SEND));
			}
			break;
		}
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST_NET_END_RESEARCH:
			// The queued search is taken next when the flow returns to VIEW_ACTION, since it ranks
			// above the friend request.
			this.Req_Search();
			this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUEST_END;
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUEST_END:
			// Every friend request outcome, including no, ends here: it plays a sound, clears the
			// friend request and returns to VIEW_ACTION.
			this.Req_PlaySound(new CallBackSoundData(ComSound.eSeList.NO));
			this.m_StepReq = this.RequestFix(FriendSearchDispView.eStep.VIEW_ACTION);
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL:
			this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_YES, FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_NO, new Label_Id_And_Args(787, new object[]
			{
				this.m_WorkData.m_UserName
			}), Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_YES:
			this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_NET;
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_NO:
			this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_END;
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_NET:
			this.m_CallBack.Req_FriendSearchNet_Request(this.m_Req_FriendRequestCancel_Param.m_ResultData, this.m_WorkData, false);
			this.m_StepReq = this.m_LayoutDataStepManager.EndWaitNet(FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_NET_END, new LayoutDataStepManager<FriendSearchDispView.eStep>.callbacktype_isbusy_net(this.m_CallBack.IsBusy_Net));
			break;
		case FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_NET_END:
		{
			CallBackResultData req_FriendRequestCancel_Param = this.m_Req_FriendRequestCancel_Param.m_ResultData;
			// Both outcomes queue a search, but only success shows a dialog.
			if (!req_FriendRequestCancel_Param.issuccess)
			{
				this.Req_Search();
				this.m_StepReq = FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_END;
			}
			else
			{
				this.Req_Search();
				this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_END, null, new Label_Id_And_Args(788, new object[]
				{
					this.m_WorkData.m_UserName
				}), Render2DManager.eLayer.TOP, null);
			}
			break;
		}
		case FriendSearchDispView.eStep.REQ_FRIENDREQUESTCANCEL_END:
			this.m_StepReq = this.RequestFix(FriendSearchDispView.eStep.VIEW_ACTION);
			break;
		case FriendSearchDispView.eStep.REQ_INFO:
			this.m_StepReq = FriendSearchDispView.eStep.REQ_INFO_VIEW;
			break;
		case FriendSearchDispView.eStep.REQ_INFO_VIEW:
			// The user info dialog opens on the layer value after this view's; its end step queues
			// a search to refresh the result.
			this.m_StepReq = this.m_DialogWindow.StartDialog_UserInfo(FriendSearchDispView.eStep.REQ_INFO_VIEW_END, this.m_WorkData.m_UserId, true, this.m_Layer + 1, null);
			break;
		case FriendSearchDispView.eStep.REQ_INFO_VIEW_END:
			this.Req_Search();
			this.m_StepReq = this.RequestFix(FriendSearchDispView.eStep.VIEW_ACTION);
			break;
		}
		// The layout and network are updated after the step logic on every active call, including
		// the one that requests NONE.
		if (this.m_LayoutData != null)
		{
			this.m_LayoutData.ContMain(flag);
		}
		this.m_CallBack.ContNetMain();
		return true;
	}

	/// <summary>
	/// Steps are grouped by flow. NUM is passed to the dialog manager and has no case in ContMain.
	/// </summary>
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
		REQ_SEARCH,
		REQ_SEARCH_NET,
		REQ_SEARCH_NET_END,
		REQ_SEARCH_NOTFOUND,
		REQ_SEARCH_NOTFOUND_END,
		REQ_FRIENDREQUEST,
		REQ_FRIENDREQUEST_YES,
		REQ_FRIENDREQUEST_NO,
		REQ_FRIENDREQUEST_NET,
		REQ_FRIENDREQUEST_NET_END,
		REQ_FRIENDREQUEST_NET_END_RESEARCH,
		REQ_FRIENDREQUEST_END,
		REQ_FRIENDREQUESTCANCEL,
		REQ_FRIENDREQUESTCANCEL_YES,
		REQ_FRIENDREQUESTCANCEL_NO,
		REQ_FRIENDREQUESTCANCEL_NET,
		REQ_FRIENDREQUESTCANCEL_NET_END,
		REQ_FRIENDREQUESTCANCEL_END,
		REQ_INFO,
		REQ_INFO_VIEW,
		REQ_INFO_VIEW_END,
		NUM
	}
}
