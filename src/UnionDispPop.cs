/*
 * Runs a popup for one entry of the work data's member list as a step machine that is ticked once
 * per frame. DispStart arms it only while idle, and each ContMain call first applies the pending
 * step, then runs that step, then ticks the layout and the network. The layout it builds calls
 * back into the public Req_* methods, which each store one pending parameter object. VIEW_ACTION
 * polls these in a fixed priority and hands control to that request's chain of steps. A chain may
 * disable the layout, open dialogs, wait on a network call, then return to the view or write
 * m_ResultData and run the exit steps, which clear everything back to NONE.
 */
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;

/// <summary>
/// Passed as `this` into the popup layout it creates, so the layout's button events arrive here
/// through the Req_* methods.
/// </summary>
public class UnionDispPop : ILayoutDataReturnButton,
							IUnionLayoutDataPop,
							IUnionLayoutDataPopRoot
{
	public const	string	s_MyClassName = "UnionDispPop";

//--------------------------------------------------------
	private enum eStep
	{
		/// <summary>
		/// NONE is the idle state. From STEP_LOAD onward, each request group runs in order:
		/// disable, dialog view, yes or no, network call, network result, then the final OK step.
		/// </summary>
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
		REQ_PROFILE,
		REQ_PROFILE_VIEW,
		REQ_PROFILE_VIEW_END,
		REQ_EXPULSION,		
		REQ_EXPULSION_VIEW,
		REQ_EXPULSION_YES,
		REQ_EXPULSION_NO,
		REQ_EXPULSION_NET,
		REQ_EXPULSION_NET_END,
		REQ_EXPULSION_NET_OK,
		REQ_RETIRE,		
		REQ_RETIRE_VIEW,
		REQ_RETIRE_YES,
		REQ_RETIRE_NO,
		REQ_RETIRE_NET,
		REQ_RETIRE_NET_END,
		REQ_RETIRE_NET_OK,
		REQ_BREAK,		
		REQ_BREAK_VIEW,
		REQ_BREAK_YES,
		REQ_BREAK_NO,
		REQ_BREAK_NET,
		REQ_BREAK_NET_END,
		REQ_BREAK_NET_OK,
		REQ_USERPOST,		
		REQ_USERPOST_VIEW,
		REQ_USERPOST_YES,
		REQ_USERPOST_NO,
		REQ_USERPOST_DIALOG,
		REQ_USERPOST_NET,
		REQ_USERPOST_NET_END,
		REQ_USERPOST_NET_OK,
		NUM
	}
	
	private	UnionTool.UnionWorkData					m_WorkData;

	private	CallBackResultData						m_ResultData;
	
	private	ComDisp2DDefaultCallBack				m_CallBack;
	
	/// <summary>
	/// Built with STEP_DIALOGWAIT, so while a dialog is open the machine sits in that step and
	/// Action_Main writes the step chosen by the dialog into m_StepReq.
	/// </summary>
	private	LayoutData_DialogStepManager<eStep>		m_DialogWindow;
	/// <summary>
	/// m_Step is the step being run and m_StepReq is the one asked for. A change only takes effect
	/// at the start of the next ContMain call.
	/// </summary>
	private	eStep									m_Step;
	private	eStep									m_StepReq;
	/// <summary>
	/// m_SubStepReq defers the m_SubStep increment to the next ContMain call. If the step also
	/// changes in that call, the sub-step goes back to 0.
	/// </summary>
	private	int										m_SubStep;
	private bool									m_SubStepReq;
	
	
//--------------------------------------------------------
    private		    Render2DManager.eLayer						m_Layer = Render2DManager.eLayer.NUM;
    private 		UnionLayoutDataPopRoot						m_LayoutData;
    private 		LayoutDataStepManager<eStep>				m_LayoutDataStepManager;

	/// <summary>
	/// True once the open animation has played. It keeps returns to VIEW_START from replaying it,
	/// and it gates the close animation on the return button.
	/// </summary>
	private			bool										m_DispLayout;
	/// <summary>
	/// When the fade key is null, STEP_EXITSTART skips both the fade check and DisableStart. Every
	/// exit path here sets it to "FADEKEY_NONE" with a delay of -1.
	/// </summary>
	private			string										m_Exit_FadeKey;
	private			int											m_Exit_DelayCount;

	/// <summary>
	/// The list index given to DispStart. VIEW_START passes it to the layout's SetDisp on each
	/// entry.
	/// </summary>
	private int													m_Data_ListIndex = -1;

	
//--------------------------------------------------------
	public UnionDispPop(UnionTool.UnionWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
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

		EndStartClear();
	}
	
//--------------------------------------------------------
//--------------------------------------------------------
	private delegate void Call_RequestFix();
	/// <summary>
	/// Holds the reset method of the request being run. Its parameter object stays readable through
	/// the whole chain and is cleared only when RequestFix runs the callback.
	/// </summary>
	private	Call_RequestFix		m_Call_RequestFix;
	
	/// <summary>
	/// Blocks layout input while a request chain runs. It keeps exactly one callback, because the
	/// field is cleared before the add.
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetInput(false);
		}
		
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;
		
		return a_step_to;
	}
	
	/// <summary>
	/// Must follow a StartRequest, since it invokes the stored callback directly. The parameter
	/// object is freed here, so steps after this must not read it.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		if (m_LayoutData != null)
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

	/// <summary>
	/// Carries no data; a non-null field alone marks the return button as pending.
	/// </summary>
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{
		}
	}
	private	Req_ReturnButton_Param		m_Req_ReturnButton_Param;
	
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	
	/// <summary>
	/// The first call wins: further calls are ignored until the request chain resets the field.
	/// </summary>
	public void Req_ReturnButton()
	{
		if (m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}

	private class Req_Profile_Param
	{
		public	long			m_UserId = -1;
		public Req_Profile_Param(long a_userid)
		{
			m_UserId = a_userid;
		}
	}
	private	Req_Profile_Param		m_Req_Profile_Param;
	
	private void Req_Profile_Reset()
	{
		m_Req_Profile_Param = null;
	}
	
	/// <summary>
	/// The user id is read from the member list at call time, so the index must be valid then.
	/// Later list changes do not affect the profile shown.
	/// </summary>
	public void Req_Profile(int a_data_listindex)
	{
		if (m_Req_Profile_Param == null)
		{
			long userid = m_WorkData.m_MemberList[a_data_listindex].m_UserId;
			m_Req_Profile_Param = new Req_Profile_Param(userid);
		}
	}
	
	private class Req_Expulsion_Param
	{
		public	CallBackResultData		m_ResultData;
		public	int						m_Data_ListIndex = -1;
		public Req_Expulsion_Param(CallBackResultData a_resultdata, int a_data_listindex)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
		}
	}
	private	Req_Expulsion_Param		m_Req_Expulsion_Param;
	
	private void Req_Expulsion_Reset()
	{
		m_Req_Expulsion_Param = null;
	}
	
	/// <summary>
	/// Only the index is stored, and the member name is looked up again when each dialog opens.
	/// Each request gets its own result object, which the network call fills in.
	/// </summary>
	public void Req_Expulsion(int a_data_listindex)
	{
		if (m_Req_Expulsion_Param == null)
		{
			m_Req_Expulsion_Param = new Req_Expulsion_Param(new CallBackResultData(), a_data_listindex);
		}
	}
	
	private class Req_Retire_Param
	{
		public	CallBackResultData		m_ResultData;
		public Req_Retire_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	private	Req_Retire_Param		m_Req_Retire_Param;
	
	private void Req_Retire_Reset()
	{
		m_Req_Retire_Param = null;
	}
	
	/// <summary>
	/// Gets a fresh result object that REQ_RETIRE_NET_END checks after the network call.
	/// </summary>
	public void Req_Retire(int a_data_listindex)
	{
		if (m_Req_Retire_Param == null)
		{
			m_Req_Retire_Param = new Req_Retire_Param(new CallBackResultData());
		}
	}
	
	private class Req_Break_Param
	{
		public	CallBackResultData		m_ResultData;
		public Req_Break_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	private	Req_Break_Param		m_Req_Break_Param;
	
	private void Req_Break_Reset()
	{
		m_Req_Break_Param = null;
	}
	
	/// <summary>
	/// Gets a fresh result object that REQ_BREAK_NET_END checks after the network call.
	/// </summary>
	public void Req_Break(int a_data_listindex)
	{
		if (m_Req_Break_Param == null)
		{
			m_Req_Break_Param = new Req_Break_Param(new CallBackResultData());
		}
	}
	
	private class Req_UserPost_Param
	{
		public	CallBackResultData		m_ResultData;
		public	int						m_Data_ListIndex = -1;
		public	long					m_UserPostId = -1;
		public Req_UserPost_Param(CallBackResultData a_resultdata, int a_data_listindex, long a_userpostid)
		{
			m_ResultData = a_resultdata;
			m_Data_ListIndex = a_data_listindex;
			m_UserPostId = a_userpostid;
		}
	}
	private	Req_UserPost_Param		m_Req_UserPost_Param;
	
	private void Req_UserPost_Reset()
	{
		m_Req_UserPost_Param = null;
	}
	
	/// <summary>
	/// A post id of 0 selects the confirm-and-result dialog path in the REQ_USERPOST steps.
	/// </summary>
	public void Req_UserPost(int a_data_listindex, long a_userpostid)
	{
		if (m_Req_UserPost_Param == null)
		{
			m_Req_UserPost_Param = new Req_UserPost_Param(new CallBackResultData(), a_data_listindex, a_userpostid);
		}
	}
	
//--------------------------------------------------------
//--------------------------------------------------------
	public void InitStart()
	{
	}
	
	/// <summary>
	/// Releases the layout and its step manager without touching the step state. If the machine is
	/// still running, later steps see a null layout, and most layout calls here check for that.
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
	
	/// <summary>
	/// Resets the per-display state and finishes any layout. It runs from the constructor, from
	/// DispStart and at the end of STEP_EXITWAIT, so every display starts with a new layout and no
	/// pending requests.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;

		m_ResultData = null;
		
		m_Call_RequestFix = null;
		if (m_LayoutData != null)
		{
			m_LayoutData.SetFinish();
			m_LayoutData = null;
		}
        m_LayoutDataStepManager = null;

		m_Data_ListIndex = -1;
		
		Req_ReturnButton_Reset();
		Req_Profile_Reset();
		Req_Expulsion_Reset();
		Req_Retire_Reset();
		Req_Break_Reset();
		Req_UserPost_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		if (m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}
	
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
		if (m_LayoutData != null)
		{
			m_LayoutData.SetLayer(m_Layer);
		}
	}
	
//--------------------------------------------------------
//--------------------------------------------------------
	public bool DispStart(CallBackResultData a_resultdata,
						  int a_data_listindex)
	{
		// Accepts a start only when both the current and the requested step are NONE; otherwise it
		// returns false and changes nothing. The caller's result object may be null, and in that
		// case no result is written on exit.
		if ((m_StepReq == eStep.NONE) && (m_Step == eStep.NONE))
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();
			
			m_ResultData = a_resultdata;

			m_Data_ListIndex = a_data_listindex;

			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// While the exit animation is finishing (STEP_EXITWAIT), it reports idle unless
	/// a_complete_stop is true. This lets callers move on before the layout is fully gone.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		if ((m_StepReq == eStep.NONE) && (m_Step == eStep.NONE))
		{
			return false;
		}
		
		if ((m_Step == eStep.STEP_EXITWAIT) && (a_complete_stop == false))
		{
			return false;
		}
		
		return true;
	}
//--------------------------------------------------------
	public void ContGuiMain()
	{
		// The dialog manager is ticked before the layout, so dialogs get their turn on every GUI
		// pass, even with no layout.
		m_DialogWindow.Action_GuiMain();
        if (m_LayoutData != null)
        {
            m_LayoutData.ContGuiMain();
        }
	}

	/// <summary>
	/// Example: after DispStart, the first call moves NONE to STEP_LOAD at sub-step 0 and builds
	/// the layout. The second call runs sub-step 1 and waits for fade, network and layout init,
	/// then asks for STEP_INIT. The following calls pass through VIEW_START into VIEW_ACTION. It
	/// returns false only while idle, and then it skips the layout and network ticks.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{
		bool	uic_flag = a_uic_flag;
		
		// The sub-step increment is applied before the step change, so a step change in the same
		// call still starts the new step at sub-step 0.
		if (m_SubStepReq == true)
		{
			m_SubStepReq = false;
			m_SubStep++;
		}
		
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		switch (m_Step)
		{
		case eStep.NONE:
			return false;
		}
		
		// Runs on every active frame before any step logic; idle frames skip it.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		
		switch (m_Step)
		{
		// Sub-step 0 waits for any running fade, then starts the layout's disable with the exit
		// fade choice. A fade moves on to sub-step 1, which waits for that fade to end; no fade
		// goes straight to STEP_EXITWAIT.
		case eStep.STEP_EXITSTART:
			if (m_SubStep == 0)
			{
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				bool fade = false;
				if (m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade);
					
					if (m_LayoutData != null)
					{
						m_LayoutData.DisableStart(fade, m_Exit_DelayCount);
					}
				}
				
				if (fade == true)
				{
					m_SubStepReq = true;
				}
				else
				{
					m_StepReq = eStep.STEP_EXITWAIT;
				}
			}
			else
			if (m_SubStep == 1)
			{
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			break;
			
		case eStep.STEP_EXITWAIT:
			// Waits until the layout's disable has finished. Calling EndStartClear earlier would
			// finish the layout in the middle of its animation.
			if ((m_LayoutData != null) && (m_LayoutData.IsDisableNow() == true))
			{
				break;
			}
			
			EndStartClear();
			
			m_StepReq = eStep.NONE;
			break;
			
		case eStep.STEP_DIALOGWAIT:
			// The dialog manager sets m_StepReq to the yes, no or end step given when the dialog
			// was opened.
			m_DialogWindow.Action_Main(ref m_StepReq);
			break;

//--------------------------------
		case eStep.STEP_LAYOUTACTION:
			// Reached through the step manager's StartDisable and EndWaitNet, which were given
			// STEP_LAYOUTACTION at construction. Action then moves m_StepReq on once the manager's
			// wait ends.
			if (m_LayoutDataStepManager != null)
			{
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			break;
			
		case eStep.STEP_LOAD:
			if (m_SubStep == 0)
			{
				// The layout is only built when missing. The step manager is rebuilt every time,
				// so it always wraps the current layout.
				if (m_LayoutData == null)
				{
					Layout2TouchManager touchmanager = null;
					m_CallBack.GetTouchManager(s_MyClassName, ref touchmanager);
					m_LayoutData = new UnionLayoutDataPopRoot(m_WorkData,
															  this,
															  m_Layer,
															  m_CallBack.GetLayoutItemCollector(),
															  touchmanager);
					m_LayoutData.InitStart();
				}

				m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData,
					eStep.STEP_LAYOUTACTION);

				m_SubStepReq = true;
			}
			else
			if (m_SubStep == 1)
			{
				// Sub-step 1 polls each frame and moves on only once there is no fade, no network
				// activity and no layout initialisation running.
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				if (m_CallBack.IsBusy_Net() == true)
				{
					break;
				}
				if ((m_LayoutData != null) && (m_LayoutData.IsInitNow() == true))
				{
					break;
				}
				
				m_StepReq = eStep.STEP_INIT;
			}
			break;
			
		case eStep.STEP_INIT:
			if (m_SubStep == 0)
			{
				// Passes straight to VIEW_START on the next call.
				m_StepReq = eStep.VIEW_START;
			}
			break;

		case eStep.VIEW_START:
			if (m_SubStep == 0)
			{
				// Also the target after a profile, expulsion, retire or break chain ends without
				// exit. SetDisp is applied again for the same list index each time.
				if (Fader.ChkFadeNow() == true)
				{
					break;
				}
				if (m_CallBack.IsBusy_Net() == true)
				{
					break;
				}
				if (m_LayoutData != null)
				{
					m_LayoutData.SetDisp(m_Data_ListIndex);
				}
				
				if (m_DispLayout == false)
				{
					m_DispLayout = true;
					
					if (m_LayoutData != null)
					{
						m_LayoutData.SetDisp_SetOpenAnime();
					}
				}

				m_StepReq = eStep.VIEW_ACTION;
			}
			break;
			
		case eStep.VIEW_ACTION:
			if (m_SubStep == 0)
			{
				// On the first frame of the view, it fades the screen in if the fade check asks
				// for it and the screen is faded out. It then re-enables input, which StartRequest
				// and RequestFix turned off.
				bool fade = false;
				m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fade);
				if (fade == true)
				{
					if (Fader.ChkFadeOut() == true)
					{
						Fader.StartFadeIn();
					}
				}
				if (m_LayoutData != null)
				{
					m_LayoutData.SetInput(true);
				}
				
				m_SubStepReq = true;
			}
			
            // An error page request is turned into a return button request, so the popup closes
            // through the normal exit path.
            if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
            {
                Req_ReturnButton();
            }
			
			// Only one request starts per frame, in this priority order. Others stay pending, but
			// EndStartClear drops them when the popup exits.
			if (m_Req_ReturnButton_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
			}
			else
			if (m_Req_Profile_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_PROFILE, Req_Profile_Reset);
			}
			else
			if (m_Req_Expulsion_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_EXPULSION, Req_Expulsion_Reset);
			}
			else
			if (m_Req_Retire_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_RETIRE, Req_Retire_Reset);
			}
			else
			if (m_Req_Break_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_BREAK, Req_Break_Reset);
			}
			else
			if (m_Req_UserPost_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_USERPOST, Req_UserPost_Reset);
			}
			break;
			
//--------------------------------
		case eStep.REQ_RETURNBUTTON:
			// The close animation plays only if the open animation did, so the return button works
			// even before VIEW_START has shown the popup.
			if (m_DispLayout == true)
			{
				m_DispLayout = false;
				
				if (m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
			break;

		case eStep.REQ_RETURNBUTTON_WAIT:
			// Waits for the close animation, then exits with success and no message.
			if ((m_LayoutData != null) && (m_LayoutData.SetDisp_IsAnime() == true))
			{
				break;
			}
			
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			if (m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message   = CallBackResultData.eMessage.None;
			}
			{
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;
			
		case eStep.REQ_PROFILE:
			{
				bool fade = false;
				// Disables the layout, with or without fade as the fade check decides. The step
				// manager then passes to the profile dialog.
				m_CallBack.FadeCheck(false, "FADEKEY_NONE", ref fade);
				m_StepReq = m_LayoutDataStepManager.StartDisable(eStep.REQ_PROFILE_VIEW, fade, -1, false);
			}
			break;

		case eStep.REQ_PROFILE_VIEW:
			// The profile dialog is drawn one layer above the popup, while the confirm dialogs use
			// the TOP layer.
			m_StepReq = m_DialogWindow.StartDialog_UserInfo(eStep.REQ_PROFILE_VIEW_END,
															m_Req_Profile_Param.m_UserId,
															false,
															(Render2DManager.eLayer)((int)m_Layer + 1),
															null);
			break;

		case eStep.REQ_PROFILE_VIEW_END:
			// Returning to VIEW_START reapplies SetDisp and input. The open animation is not
			// replayed, because m_DispLayout is still true.
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

//--------------------------------
		case eStep.REQ_EXPULSION:
			{
				bool fade = false;
				m_CallBack.FadeCheck(false, "FADEKEY_NONE", ref fade);
				m_StepReq = m_LayoutDataStepManager.StartDisable(eStep.REQ_EXPULSION_VIEW, fade, -1, false);
			}
			break;

		case eStep.REQ_EXPULSION_VIEW:
			// The label is filled with the member's display name from the stored list index.
			m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_EXPULSION_YES,
																  eStep.REQ_EXPULSION_NO,
																  new Label_Id_And_Args(616, new object[]{m_WorkData.m_MemberList[m_Req_Expulsion_Param.m_Data_ListIndex].GetUserName(true)}),
																  Render2DManager.eLayer.TOP,
																  null,
																  ComSound.eSeList.NONE,
																  ComSound.eSeList.NONE);
			break;

		case eStep.REQ_EXPULSION_YES:
			// The confirm sound is played here for expulsion. Retire passes its sound to the
			// dialog instead.
			Req_PlaySound(new CallBackSoundData(ComSound.eSeList.WINDOW_LACK));
			
			m_StepReq = eStep.REQ_EXPULSION_NET;
			break;

		case eStep.REQ_EXPULSION_NO:
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

		case eStep.REQ_EXPULSION_NET:
			// Starts the network request, then lets the step manager wait on IsBusy_Net before
			// moving to REQ_EXPULSION_NET_END.
			m_CallBack.Req_UnionNet_Expulsion(m_Req_Expulsion_Param.m_ResultData,
											  m_WorkData,
											  m_Req_Expulsion_Param.m_Data_ListIndex);
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_EXPULSION_NET_END,
														m_CallBack.IsBusy_Net);
			break;

		case eStep.REQ_EXPULSION_NET_END:
			// On success, an OK dialog leads to REQ_EXPULSION_NET_OK. Result code -20911 exits
			// with failure and the member-not-found message. Any other failure exits reporting
			// success with no message.
			if (m_Req_Expulsion_Param.m_ResultData.issuccess == true)
			{
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_EXPULSION_NET_OK,
																	null,
																	new Label_Id_And_Args(617, new object[]{m_WorkData.m_MemberList[m_Req_Expulsion_Param.m_Data_ListIndex].GetUserName(true)}),
																	Render2DManager.eLayer.TOP,
																	null);
			}
			else
			if (m_Req_Expulsion_Param.m_ResultData.result_netresultcode == -20911)
			{
				m_Exit_FadeKey = "FADEKEY_NONE";
				m_Exit_DelayCount = -1;
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = false;
					m_ResultData.message   = CallBackResultData.eMessage.Message_UnionMemberNotFound;
				}
				{
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
			}
			else
			{
				m_Exit_FadeKey = "FADEKEY_NONE";
				m_Exit_DelayCount = -1;
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message   = CallBackResultData.eMessage.None;
				}
				{
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
			}
			break;

		case eStep.REQ_EXPULSION_NET_OK:
			// The expulsion message goes to the caller only after the OK dialog is closed.
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			if (m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message   = CallBackResultData.eMessage.Message_Explusion;
			}
			{
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;

//--------------------------------
		case eStep.REQ_RETIRE:
			{
				bool fade = false;
				m_CallBack.FadeCheck(false, "FADEKEY_NONE", ref fade);
				// Retire and break both use the same network call, Req_UnionNet_BreakRetire, and
				// differ only in their labels, sounds and result handling.
				m_StepReq = m_LayoutDataStepManager.StartDisable(eStep.REQ_RETIRE_VIEW, fade, -1, false);
			}
			break;

		case eStep.REQ_RETIRE_VIEW:
			m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_RETIRE_YES,
																  eStep.REQ_RETIRE_NO,
																  new Label_Id_And_Args(613, new object[]{m_WorkData.m_UnionName}),
																  Render2DManager.eLayer.TOP,
																  new CallBackSoundData(ComSound.eSeList.WINDOW_LACK),
																  ComSound.eSeList.NONE,
																  ComSound.eSeList.NONE);
			break;

		case eStep.REQ_RETIRE_YES:
			m_StepReq = eStep.REQ_RETIRE_NET;
			break;

		case eStep.REQ_RETIRE_NO:
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

		case eStep.REQ_RETIRE_NET:
			m_CallBack.Req_UnionNet_BreakRetire(m_Req_Retire_Param.m_ResultData,
												m_WorkData);
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_RETIRE_NET_END,
														m_CallBack.IsBusy_Net);
			break;
		
		case eStep.REQ_RETIRE_NET_END:
			// Result code -20920 is treated like success and shows the same OK dialog with label
			// 614.
			if (m_Req_Retire_Param.m_ResultData.issuccess == true)
			{
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_RETIRE_NET_OK,
																	null,
																	new Label_Id_And_Args(614, new object[]{m_WorkData.m_UnionName}),
																	Render2DManager.eLayer.TOP,
																	new CallBackSoundData(ComSound.eSeList.MAIL_SEND));
			}
			else
			if (m_Req_Retire_Param.m_ResultData.result_netresultcode == -20920)
			{
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_RETIRE_NET_OK,
																	null,
																	new Label_Id_And_Args(614, new object[]{m_WorkData.m_UnionName}),
																	Render2DManager.eLayer.TOP,
																	new CallBackSoundData(ComSound.eSeList.MAIL_SEND));
			}
			else
			{
				// On any other failure, the work data's m_Need_Info flag is set before exiting
				// with success and no message.
				m_WorkData.m_Need_Info = true;
				m_Exit_FadeKey = "FADEKEY_NONE";
				m_Exit_DelayCount = -1;
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message   = CallBackResultData.eMessage.None;
				}
				{
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
			}
			break;

		// Retire ends with the same message as break, Message_BreakUnion.
		case eStep.REQ_RETIRE_NET_OK:
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			if (m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message   = CallBackResultData.eMessage.Message_BreakUnion;
			}
			{
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;

//--------------------------------
		case eStep.REQ_BREAK:
			{
				bool fade = false;
				m_CallBack.FadeCheck(false, "FADEKEY_NONE", ref fade);
				// Disables the layout before the break confirm dialog, in the same way as retire.
				m_StepReq = m_LayoutDataStepManager.StartDisable(eStep.REQ_BREAK_VIEW, fade, -1, false);
			}
			break;

		case eStep.REQ_BREAK_VIEW:
			m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_BREAK_YES,
																  eStep.REQ_BREAK_NO,
																  new Label_Id_And_Args(618, new object[]{m_WorkData.m_UnionName}),
																  Render2DManager.eLayer.TOP,
																  null,
																  ComSound.eSeList.NONE,
																  ComSound.eSeList.NONE);
			break;

		case eStep.REQ_BREAK_YES:
			m_StepReq = eStep.REQ_BREAK_NET;
			break;

		case eStep.REQ_BREAK_NO:
			m_StepReq = RequestFix(eStep.VIEW_START);
			break;

		case eStep.REQ_BREAK_NET:
			
			m_CallBack.Req_UnionNet_BreakRetire(m_Req_Break_Param.m_ResultData,
												m_WorkData);
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_BREAK_NET_END,
														m_CallBack.IsBusy_Net);
			break;
		
		case eStep.REQ_BREAK_NET_END:
			// Break has no special result code: any failure sets m_Need_Info and exits with
			// success and no message.
			if (m_Req_Break_Param.m_ResultData.issuccess == true)
			{
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_BREAK_NET_OK,
																	null,
																	new Label_Id_And_Args(660, new object[]{m_WorkData.m_UnionName}),
																	Render2DManager.eLayer.TOP,
																	null);
			}
			else
			{
				m_WorkData.m_Need_Info = true;
				
				m_Exit_FadeKey = "FADEKEY_NONE";
				m_Exit_DelayCount = -1;
				if (m_ResultData != null)
				{
					m_ResultData.issuccess = true;
					m_ResultData.message   = CallBackResultData.eMessage.None;
				}
				{
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
			}
			break;

		case eStep.REQ_BREAK_NET_OK:
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			if (m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message   = CallBackResultData.eMessage.Message_BreakUnion;
			}
			{
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;

//--------------------------------
		case eStep.REQ_USERPOST:
			// Unlike the other requests, this one does not disable the layout through the step
			// manager. It only turns on the layout's must-disable-event flag, which
			// REQ_USERPOST_NO turns off again.
			if (m_LayoutData != null)
			{
				m_LayoutData.SetMustDisableEvent(true);
			}
			
			m_StepReq = eStep.REQ_USERPOST_VIEW;
			break;

		case eStep.REQ_USERPOST_VIEW:
			// A confirm dialog opens only when the post id is 0. For any other id the request is
			// sent without confirmation.
			if (m_Req_UserPost_Param.m_UserPostId == 0L)
			{
				m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_USERPOST_YES,
																	  eStep.REQ_USERPOST_NO,
																	  new Label_Id_And_Args(615, new object[]{m_WorkData.m_MemberList[m_Req_UserPost_Param.m_Data_ListIndex].GetUserName(true)}),
																	  Render2DManager.eLayer.TOP,
																	  new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM),
																	  ComSound.eSeList.NONE,
																	  ComSound.eSeList.NONE);
			}
			else
			{
				m_StepReq = eStep.REQ_USERPOST_NET;
			}
			break;
		
		case eStep.REQ_USERPOST_YES:
			m_StepReq = eStep.REQ_USERPOST_NET;
			break;
		
		case eStep.REQ_USERPOST_NO:
			// On no, it returns to VIEW_ACTION, not VIEW_START, so SetDisp is not applied again.
			// Sub-step 0 still re-enables input.
			if (m_LayoutData != null)
			{
				m_LayoutData.SetMustDisableEvent(false);
			}
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;

		case eStep.REQ_USERPOST_NET:
			// The post id is sent as given, and the step manager waits on IsBusy_Net before
			// REQ_USERPOST_NET_END.
			m_CallBack.Req_UnionNet_UserPost(m_Req_UserPost_Param.m_ResultData,
											 m_WorkData,
											 m_Req_UserPost_Param.m_Data_ListIndex,
											 m_Req_UserPost_Param.m_UserPostId);
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_USERPOST_NET_END,
														m_CallBack.IsBusy_Net);
			break;
		
		case eStep.REQ_USERPOST_NET_END:
			// On success the result dialog also opens only for post id 0; any other id closes
			// without it.
			if (m_Req_UserPost_Param.m_ResultData.issuccess == true)
			{
				if (m_Req_UserPost_Param.m_UserPostId == 0L)
				{
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_USERPOST_NET_OK,
																	null,
																	new Label_Id_And_Args(651, new object[]{m_WorkData.m_MemberList[m_Req_UserPost_Param.m_Data_ListIndex].GetUserName(true)}),
																	Render2DManager.eLayer.TOP,
																	new CallBackSoundData(ComSound.eSeList.MAIL_SEND));
				}
				else
				{
					m_StepReq = eStep.REQ_USERPOST_NET_OK;
				}
			}
			else
			{
				// Result code -20911 exits with failure and the member-not-found message, as in
				// expulsion. Other failures exit reporting success with no message.
				if (m_Req_UserPost_Param.m_ResultData.result_netresultcode == -20911)
				{
					m_Exit_FadeKey = "FADEKEY_NONE";
					m_Exit_DelayCount = -1;
					if (m_ResultData != null)
					{
						m_ResultData.issuccess = false;
						m_ResultData.message   = CallBackResultData.eMessage.Message_UnionMemberNotFound;
					}
					{
						m_StepReq = RequestFix(eStep.STEP_EXITSTART);
					}
				}
				else
				{
					m_Exit_FadeKey = "FADEKEY_NONE";
					m_Exit_DelayCount = -1;
					if (m_ResultData != null)
					{
						m_ResultData.issuccess = true;
						m_ResultData.message   = CallBackResultData.eMessage.None;
					}
					{
						m_StepReq = RequestFix(eStep.STEP_EXITSTART);
					}
				}
			}
			break;

		case eStep.REQ_USERPOST_NET_OK:
			// Reached either after the OK dialog for post id 0 or directly for any other id. Both
			// report Message_ChangeUserPostId.
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			if (m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.message   = CallBackResultData.eMessage.Message_ChangeUserPostId;
			}
			{
				m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			}
			break;

//--------------------------------
		}
		
		// The layout is ticked after the step logic, so requests it raises this frame are seen by
		// VIEW_ACTION on the next call.
		if (m_LayoutData != null)
		{
			m_LayoutData.ContMain(uic_flag);
		}
		
		// The network is ticked on every active frame, which lets the IsBusy_Net waits in the
		// load, view and network steps finish.
		m_CallBack.ContNetMain();
		
		return true;
	}

//--------------------------------------------------------
}
