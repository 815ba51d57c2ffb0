/*
 * Runs a modal expedition state dialog as a step machine that the owner drives once per frame.
 * DispStart arms it while idle, and each ContMain call moves m_StepReq into m_Step, advances
 * m_SubStep, runs one case of the switch, and then ticks the layout and the network callback. The
 * public Req_* methods only record a pending request; VIEW_ACTION takes one at a time, turns input
 * off and arms a reset delegate that RequestFix runs when the request ends. Each exit path writes
 * into the caller's m_ResultData, plays the layout's close animation, and passes through
 * STEP_EXITSTART and STEP_EXITWAIT back to NONE, where EndStartClear drops all state.
 */
using System;
using System.Collections.Generic;



public class ExpeditionDispStateDialog : IExpeditionLayoutDataStateDialog, IExpeditionLayoutDataStateDialogRoot, ILayoutDataReturnButton, ILayoutDataWeaponAndChara
{

	/// <summary>
	/// Passed as the owner name when the touch manager is fetched in STEP_LOAD.
	/// </summary>
	public const string s_MyClassName = "ExpeditionDispStateDialog";
	
	/// <summary>
	/// NONE means idle. STEP_DIALOGWAIT and STEP_LAYOUTACTION are the wait states handed to the two
	/// step managers. Each REQ_ group handles one request taken in VIEW_ACTION, and NUM is given to
	/// the dialog manager at construction.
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
		REQ_LOG,
		REQ_LOG_VIEW,
		REQ_LOG_VIEW_END,
		REQ_EXPEDITIONORGANIZE,
		REQ_EXPEDITIONORGANIZE_WAIT,
		REQ_EQUIP,
		REQ_EQUIP_WAIT,
		REQ_DECIDE,
		REQ_DECIDE_CANCEL,
		REQ_DECIDE_START_NET,
		REQ_DECIDE_START_NET_END,
		REQ_DECIDE_RET,
		REQ_DECIDE_RET_WAIT,
		REQ_CANCEL,
		REQ_CANCEL_NET,
		REQ_CANCEL_NET_END,
		REQ_CANCEL_RET,
		REQ_CANCEL_RET_WAIT,
		REQ_CANCEL_END,
		NUM
	}

	/// <summary>
	/// m_QuestList is indexed by m_Data_ListIndex from STEP_INIT onward, so that index must be
	/// valid for the whole run.
	/// </summary>
	private ExpeditionTool.ExpeditionWorkData m_WorkData = null;

	/// <summary>
	/// Caller's result object from DispStart; exit steps write issuccess, message and scene-change
	/// data into it. When it is null, nothing is written and the dialog still closes.
	/// </summary>
	private CallBackResultData m_ResultData = null;

	private ComDisp2DDefaultCallBack m_CallBack = null;
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

	/// <summary>
	/// Built with STEP_DIALOGWAIT so that the STEP_DIALOGWAIT case lets it write the step chosen by
	/// the popup into m_StepReq.
	/// </summary>
	private LayoutData_DialogStepManager<ExpeditionDispStateDialog.eStep> m_DialogWindow = null;
	/// <summary>
	/// Created in STEP_LOAD with STEP_LAYOUTACTION as its wait state; StartDisp and EndWaitNet take
	/// the step to reach once their wait condition ends.
	/// </summary>
	private LayoutDataStepManager<ExpeditionDispStateDialog.eStep> m_LayoutDataStepManager = null;

	/// <summary>
	/// Only ContMain copies m_StepReq into m_Step, at the start of the next frame, and resets
	/// m_SubStep to 0. Likewise m_SubStepReq adds one to m_SubStep a frame later, so every step and
	/// sub-step lasts at least one frame.
	/// </summary>
	private ExpeditionDispStateDialog.eStep m_Step = ExpeditionDispStateDialog.eStep.NONE;
	private ExpeditionDispStateDialog.eStep m_StepReq = ExpeditionDispStateDialog.eStep.NONE;
	private int m_SubStep = 0;
	private bool m_SubStepReq = false;

	private ExpeditionLayoutDataStateDialogRoot m_LayoutData = null;
	
	/// <summary>
	/// True while the layout is open; each close step checks it so the close animation starts once.
	/// </summary>
	private bool m_DispLayout = false;
	
	/// <summary>
	/// Each exit path sets "FADEKEY_NONE" and -1 before STEP_EXITSTART. While the key is null,
	/// STEP_EXITSTART skips both the fade check and the layout disable.
	/// </summary>
	private string m_Exit_FadeKey = null;
	private int m_Exit_DelayCount = 0;

	/// <summary>
	/// Both are -1 until DispStart. Mode 0 checks start limits on decide, mode 1 loads organize
	/// data and executes over the network, mode 2 returns on its own once no time remains, and mode
	/// 3 plays a result sound.
	/// </summary>
	private int m_Data_ListIndex = -1;
	private int m_DialogMode = -1;

	/// <summary>
	/// The layout is not built here but in STEP_LOAD; EndStartClear leaves the object idle with no
	/// pending request.
	/// </summary>
	public ExpeditionDispStateDialog(ExpeditionTool.ExpeditionWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		m_WorkData = a_workdata;
		
		m_CallBack = a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<ExpeditionDispStateDialog.eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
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

	/// <summary>
	/// Used when VIEW_ACTION takes a request: input is turned off so no second request can be
	/// posted meanwhile, and that request's reset method is stored for RequestFix. The delegate is
	/// cleared first, so only one reset is armed at a time.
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
	/// Ends the current request. Running the armed reset clears its Req_*_Param, so VIEW_ACTION
	/// does not take the same request again. It must only run after StartRequest has armed a reset.
	/// Input comes back on in VIEW_ACTION sub-step 0, because the step change resets m_SubStep to
	/// 0.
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

	/// <summary>
	/// Plays through the callback given at construction.
	/// </summary>
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	private Call_RequestFix m_Call_RequestFix;
	private delegate void Call_RequestFix();

	private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
	private class Req_ReturnButton_Param
	{
		public Req_ReturnButton_Param()
		{

		}
	}
	
	private void Req_ReturnButton_Reset()
	{
		m_Req_ReturnButton_Param = null;
	}
	
	/// <summary>
	/// Each public Req_* call only records a pending request, and a call made while one of its kind
	/// is pending is ignored.
	/// </summary>
	public void Req_ReturnButton()
	{
		if(m_Req_ReturnButton_Param == null)
		{
			m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
		}
	}



	private Req_Log_Param m_Req_Log_Param = null;
	private class Req_Log_Param
	{
		public CallBackResultData m_ResultData = null;

		public Req_Log_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	
	private void Req_Log_Reset()
	{
		m_Req_Log_Param = null;
	}
	
	/// <summary>
	/// The fresh result object is handed to the log dialog in REQ_LOG_VIEW.
	/// </summary>
	public void Req_Log()
	{
		if(m_Req_Log_Param == null)
		{
			m_Req_Log_Param = new Req_Log_Param(new CallBackResultData());
		}
	}
	
	private Req_ExpeditionOrganize_Param m_Req_ExpeditionOrganize_Param = null;
	private class Req_ExpeditionOrganize_Param
	{
		public Req_ExpeditionOrganize_Param()
		{
			
		}
	}

	private void Req_ExpeditionOrganize_Reset()
	{
		m_Req_ExpeditionOrganize_Param = null;
	}
	
	public void Req_ExpeditionOrganize()
	{
		if(m_Req_ExpeditionOrganize_Param == null)
		{
			m_Req_ExpeditionOrganize_Param = new Req_ExpeditionOrganize_Param();
		}
	}
	
	private Req_Equip_Param m_Req_Equip_Param = null;
	private class Req_Equip_Param
	{
		public int m_Position = -1;

		public Req_Equip_Param(int a_position)
		{
			m_Position = a_position;
		}
	}
	
	private void Req_Equip_Reset()
	{
		m_Req_Equip_Param = null;
	}
	
	/// <summary>
	/// If an equip request is already pending, this a_position is dropped; the first position stays
	/// until the reset runs.
	/// </summary>
	public void Req_Equip(int a_position)
	{
		if(m_Req_Equip_Param == null)
		{
			m_Req_Equip_Param = new Req_Equip_Param(a_position);
		}
	}



	private Req_Decide_Param m_Req_Decide_Param = null;
	private class Req_Decide_Param
	{
		public CallBackResultData m_ResultData = null;
		
		public Req_Decide_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	
	private void Req_Decide_Reset()
	{
		m_Req_Decide_Param = null;
	}
	
	/// <summary>
	/// Its result object receives the network execute outcome in REQ_DECIDE_START_NET and is read
	/// in REQ_DECIDE_START_NET_END.
	/// </summary>
	public void Req_Decide()
	{
		if(m_Req_Decide_Param == null)
		{
			m_Req_Decide_Param = new Req_Decide_Param(new CallBackResultData());
		}
	}
	
	private Req_Cancel_Param m_Req_Cancel_Param = null;
	private class Req_Cancel_Param
	{
		public CallBackResultData m_ResultData = null;
		
		public Req_Cancel_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
	
	private void Req_Cancel_Reset()
	{
		m_Req_Cancel_Param = null;
	}
	
	/// <summary>
	/// Its result object is handed to the network cancel call in REQ_CANCEL_NET.
	/// </summary>
	public void Req_Cancel()
	{
		if(m_Req_Cancel_Param == null)
		{
			m_Req_Cancel_Param = new Req_Cancel_Param(new CallBackResultData());
		}
	}



	public void InitStart()
	{

	}

	/// <summary>
	/// Releases the layout and its step manager but, unlike EndStartClear, keeps the step fields,
	/// result object and pending requests.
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
	/// Closes and drops the layout, forgets the result object and the armed reset, sets the index
	/// and mode to -1, and drops every pending request. It leaves m_Step and m_StepReq alone;
	/// callers set those.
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


		m_Data_ListIndex = -1;
		m_DialogMode = -1;

		Req_ReturnButton_Reset();
		Req_Log_Reset();
		Req_ExpeditionOrganize_Reset();
		
		Req_Equip_Reset();

		Req_Decide_Reset();
		Req_Cancel_Reset();
	}


	/// <summary>
	/// Reaches the layout only while it exists; the flag is not kept for a layout built later.
	/// </summary>
	public void SetMustDisableEvent(bool a_flag)
	{
		if(m_LayoutData != null)
		{
			m_LayoutData.SetMustDisableEvent(a_flag);
		}
	}

	/// <summary>
	/// m_Layer is stored so a layout built later in STEP_LOAD uses it; the weapon-max dialog goes
	/// one layer above it.
	/// </summary>
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
		if(m_LayoutData != null)
		{
			m_LayoutData.SetLayer(a_layer);
		}
	}




	//=========================================================================


	public bool DispStart(CallBackResultData a_resultdata, int a_data_listindex, int a_dialogmode)
	{
		// Accepted only when both the current and the requested step are NONE; otherwise it
		// returns false and changes nothing. EndStartClear runs before the new values are stored
		// so they are not wiped, and STEP_LOAD begins on the next ContMain.
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();


			m_ResultData = a_resultdata;

			m_Data_ListIndex = a_data_listindex;
			m_DialogMode = a_dialogmode;
			

			return true;

		}

		return false;
	}


	/// <summary>
	/// With a_complete_stop false, STEP_EXITWAIT already counts as free even though the layout may
	/// still be disabling; true waits until the step reaches NONE.
	/// </summary>
	public bool IsBusy(bool a_complete_stop)
	{
		if(m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}

		if(m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// The dialog manager is ticked on every call, the layout only while it exists.
	/// </summary>
	public void ContGuiMain()
	{
		m_DialogWindow.Action_GuiMain();

		
		if(m_LayoutData != null)
		{
			m_LayoutData.ContGuiMain();
		}
	}



	/// <summary>
	/// One frame of the dialog. a_uic_flag is passed on to the layout tick; the return value is
	/// false only when idle.
	/// </summary>
	public bool ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;


		
		// The sub-step advance comes before the step change, so when both happen in one frame the
		// new step still starts at sub-step 0.
		if(m_SubStepReq == true)
		{
			m_SubStepReq = false;
			m_SubStep += 1;
		}
		
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		// When idle, the error-page wait request, layout tick and network tick are all skipped.
		if(m_Step == eStep.NONE)
		{
			return false;
		}


		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();


		switch(m_Step)
		{
		// Sub-step 0 waits out any running fade, asks the callback about m_Exit_FadeKey and starts
		// the layout disable with m_Exit_DelayCount. If FadeCheck sets exit_flag, sub-step 1 waits
		// for the fade to end; otherwise STEP_EXITWAIT follows directly.
		case eStep.STEP_EXITSTART:
			
			if(m_SubStep == 0)
			{
				if(Fader.ChkFadeNow() == true)
				{
					break;
				}
				
				bool exit_flag = false;
				if(m_Exit_FadeKey != null)
				{
					m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref exit_flag);
					
					if(m_LayoutData != null)
					{
						m_LayoutData.DisableStart(exit_flag, m_Exit_DelayCount);
					}
				}

				
				if(exit_flag == true)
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
				if(Fader.ChkFadeNow() == true)
				{
					break;
				}
				
				m_StepReq = eStep.STEP_EXITWAIT;
			}
			
			break;

		// Once the layout is no longer disabling, all state is cleared and the step returns to
		// NONE, after which DispStart is accepted again.
		case eStep.STEP_EXITWAIT:

			if(m_LayoutData != null && m_LayoutData.IsDisableNow() == true)
			{
				break;
			}

			EndStartClear();
			
			m_StepReq = eStep.NONE;
			
			break;

		// The dialog manager writes the button's target step into m_StepReq by reference.
		case eStep.STEP_DIALOGWAIT:

			m_DialogWindow.Action_Main(ref m_StepReq);

			break;

		// The step manager holds here until its wait condition ends, then writes the stored target
		// step into m_StepReq.
		case eStep.STEP_LAYOUTACTION:

			if(m_LayoutDataStepManager != null)
			{
				m_LayoutDataStepManager.Action(ref m_StepReq);
			}
			
			break;

		// Sub-step 0 builds the layout only if none exists, but always builds a new step manager.
		// Sub-step 1 holds until no fade, no network call and no layout init is in progress.
		case eStep.STEP_LOAD:

			if(m_SubStep == 0)
			{
				if(m_LayoutData == null)
				{
					Layout2TouchManager l_touchmanager = null;
					m_CallBack.GetTouchManager(s_MyClassName, ref l_touchmanager);


					m_LayoutData = new ExpeditionLayoutDataStateDialogRoot(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), l_touchmanager);
					m_LayoutData.InitStart();
				}

				m_LayoutDataStepManager = new LayoutDataStepManager<ExpeditionDispStateDialog.eStep>(m_LayoutData, ExpeditionDispStateDialog.eStep.STEP_LAYOUTACTION);
				
				m_SubStepReq = true;

				break;
			}
			
			if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow() == true)
				{
					break;
				}
				
				if(m_CallBack.IsBusy_Net() == true)
				{
					break;
				}

				bool layout_busy = false;
				if(m_LayoutData != null)
				{
					layout_busy = m_LayoutData.IsInitNow();
				}

				if(layout_busy == true)
				{
					break;
				}
				
				m_StepReq = eStep.STEP_INIT;

				break;
			}

			break;

		case eStep.STEP_INIT:
			if(m_SubStep == 0)
			{
				// A success rate of -1 marks it unknown, so the mode 1 check in VIEW_START
				// sub-step 1 can request a pre-execute.
				m_WorkData.m_QuestList[m_Data_ListIndex].organize_paramlist.SetSuccessRate(-1, -1, -1);
				m_StepReq = eStep.VIEW_START;
			}
			break;

		case eStep.VIEW_START:
			
			if(m_SubStep == 0)
			{
				m_WorkData.m_NoticeFlag = ComOption.ExpeditionNoticeFg;
				
				// In mode 1 with no units in view, the last saved organization is copied in; if
				// that is empty too, the organize data is requested over the network.
				if(m_DialogMode == 1)
				{
					ExpeditionTool.OrganizeParamList organizeparamlist = m_WorkData.m_QuestList[m_Data_ListIndex].organize_paramlist;
					if(organizeparamlist.GetViewUnitCount() <= 0)
					{
						organizeparamlist.Copy(m_WorkData.m_OrganizeParamList_LastSave);
						organizeparamlist.SetSuccessRate(-1, -1, -1);
						if(organizeparamlist.GetViewUnitCount() <= 0)
						{
							m_CallBack.Req_ExpeditionNet_GetOrganizeData(new CallBackResultData(), m_WorkData, m_Data_ListIndex);
						}
					}
				}
				
				m_SubStepReq = true;
				
			}
			else if(m_SubStep == 1)
			{
				if(m_CallBack.IsBusy_Net() == true)
				{
					break;
				}

				// After the network is idle, a pre-execute is requested when units exist but the
				// rate is still negative, which is the -1 set above.
				if(m_DialogMode == 1)
				{
					ExpeditionTool.OrganizeParamList organizeparamlist = m_WorkData.m_QuestList[m_Data_ListIndex].organize_paramlist;

					if(organizeparamlist.GetSuccessRate() < 0 && organizeparamlist.GetUnitCount() > 0)
					{						
						m_CallBack.Req_ExpeditionNet_PreExecute(new CallBackResultData(), m_WorkData, m_Data_ListIndex);
					}
				}

				
				m_SubStepReq = true;
				
			}
			else if(m_SubStep == 2)
			{
				// Sub-step 2 waits for both fade and network, then shows the layout with the
				// current index and mode.
				if(Fader.ChkFadeNow() == true)
				{
					break;
				}
				
				if(m_CallBack.IsBusy_Net() == true)
				{
					break;
				}
				
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp(true, m_Data_ListIndex, m_DialogMode);

					if(m_DialogMode == 3)
					{
						// For example, result_issuccess 1 plays START_UNION_BTL, while 0 or a
						// negative value plays EXPEDITION_FAILED.
						if(m_WorkData.m_QuestList[m_Data_ListIndex].result_issuccess > 0)
						{
							Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.START_UNION_BTL, false));
						}
						else
						{
							Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.EXPEDITION_FAILED, false));
						}
					}
					else
					{
						Req_PlaySound(new CallBackSoundData(ComSound.eSeList.WINDOW_OPEN));
					}
				}
				
				// The open animation starts only on the first show; a close step clears the flag.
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
			
			// Sub-step 0 repeats each frame until the open animation ends and only then turns
			// input on. A fade-in starts only when the callback asks for it and the screen is
			// faded out.
			if(m_SubStep == 0)
			{
				bool fade_flag = false;
				m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fade_flag);
				if(fade_flag == true)
				{
					if(Fader.ChkFadeOut() == true)
					{
						Fader.StartFadeIn();
					}
				}
				
				bool anime_flag = false;
				if(m_LayoutData != null)
				{
					anime_flag = m_LayoutData.SetDisp_IsAnimeBusy();
				}
				
				if(anime_flag == true)
				{
					break;
				}
				
				if(m_LayoutData != null)
				{
					m_LayoutData.SetInput(true);
				}

				m_SubStepReq = true;
			}


			// This part runs on every VIEW_ACTION frame, including sub-step 0; a pending scene
			// jump or error page forces a return request.
			if(ComDisp2DJumpSceneRequest.IsRequest() || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				Req_ReturnButton();
			}

			
			bool catch_anime_flag = false;
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				catch_anime_flag = true;
			}
			
			// Mode 2 returns on its own once the finish time computed from execute_endtime is 0 or
			// less, but only while the layout is not animating.
			if(catch_anime_flag == false && m_DialogMode == 2)
			{
				long l_finish_time = 0;
				ExpeditionTool.CalcMagicStoneCountFinish(m_WorkData.m_QuestList[m_Data_ListIndex].execute_endtime, ref l_finish_time);
				
				if(l_finish_time <= 0)
				{
					Req_ReturnButton();
				}
			}
			
			
			// One request is taken per frame, in this priority: return, log, organize, equip,
			// decide, cancel. Others stay pending until the dialog is back in VIEW_ACTION or until
			// exit clears them.
			if(m_Req_ReturnButton_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
				
				break;
			}
			else if(m_Req_Log_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_LOG, Req_Log_Reset);
				
				break;
			}
			else if(m_Req_ExpeditionOrganize_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_EXPEDITIONORGANIZE, Req_ExpeditionOrganize_Reset);
				
				break;
			}
			else if(m_Req_Equip_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_EQUIP, Req_Equip_Reset);

				break;
			}
			else if(m_Req_Decide_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_DECIDE, Req_Decide_Reset);
				
				break;
			}
			else if(m_Req_Cancel_Param != null)
			{
				m_StepReq = StartRequest(eStep.REQ_CANCEL, Req_Cancel_Reset);
				
				break;
			}

			break;



		// The close animation starts once, then the wait step holds until it ends.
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
			
		// After the close animation, issuccess is reported as false with no message, and the
		// dialog exits.
		case eStep.REQ_RETURNBUTTON_WAIT:

			bool anime_busy = false;
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				anime_busy = true;
			}
			
			if(anime_busy == true)
			{
				break;
			}

			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;

			if(m_ResultData != null)
			{
				m_ResultData.issuccess = false;
				m_ResultData.message = CallBackResultData.eMessage.None;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);

			break;



		// Passes straight through, so the log dialog opens one frame later.
		case eStep.REQ_LOG:
			m_StepReq = eStep.REQ_LOG_VIEW;
			break;

		case eStep.REQ_LOG_VIEW:
			// m_Req_Log_Param is still set here because its reset runs only in REQ_LOG_VIEW_END.
			// The step manager waits on the log dialog's busy check before reaching
			// REQ_LOG_VIEW_END.
			m_CallBack.Req_ExpeditionDisp_LogDialog(m_Req_Log_Param.m_ResultData, m_Data_ListIndex, 2);
			
			m_StepReq = m_LayoutDataStepManager.StartDisp(eStep.REQ_LOG_VIEW_END, m_CallBack.IsBusy_ExpeditionDisp_LogDialog, true);
			break;

		// Returns to VIEW_ACTION at sub-step 0, so input turns back on after the animation check.
		case eStep.REQ_LOG_VIEW_END:
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;



		case eStep.REQ_EXPEDITIONORGANIZE:
			if(m_DispLayout == true)
			{
				m_DispLayout = false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_EXPEDITIONORGANIZE_WAIT;
			
			break;
			
		// Reports success with the character-selection scene change and the quest's conquestid as
		// result_id.
		case eStep.REQ_EXPEDITIONORGANIZE_WAIT:

			bool organize_anime_busy = false;
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				organize_anime_busy = true;
			}
			
			if(organize_anime_busy == true)
			{
				break;
			}
			
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectExpeditionChara;
				m_ResultData.message = CallBackResultData.eMessage.None;
				m_ResultData.result_id = m_WorkData.m_QuestList[m_Data_ListIndex].conquestid;
			}
			
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);


			
			break;

		case eStep.REQ_EQUIP:
			if(m_DispLayout == true)
			{
				m_DispLayout = false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_EQUIP_WAIT;
			
			break;
			
		// Same exit as organize but with the weapon-selection scene change.
		case eStep.REQ_EQUIP_WAIT:
			
			bool equip_anime_busy = false;
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				equip_anime_busy = true;
			}
			
			if(equip_anime_busy == true)
			{
				break;
			}
			
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;
				m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectExpeditionWeapon;
				m_ResultData.message = CallBackResultData.eMessage.None;
				m_ResultData.result_id = m_WorkData.m_QuestList[m_Data_ListIndex].conquestid;
				// A new dictionary holding only "position"; for example, Req_Equip(2) yields
				// position 2.
				m_ResultData.result_indexlist = new System.Collections.Generic.Dictionary<string, int>();
				m_ResultData.result_indexlist["position"] = m_Req_Equip_Param.m_Position;
			}
			
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);



			
			break;


		case eStep.REQ_DECIDE:
			// Mode 0 counts the quests with execute_starttime above 0; with a maximum of 3 and 3
			// started, an OK dialog leads to REQ_DECIDE_CANCEL. Otherwise, when owned weapons are
			// at their maximum, the weapon-max dialog either reruns REQ_DECIDE or cancels.
			if(m_DialogMode == 0)
			{
				int startedcount = 0;
				for(int loop = 0; loop < m_WorkData.m_QuestList.Count; loop++)
				{
					if(m_WorkData.m_QuestList[loop].execute_starttime > 0)
					{
						startedcount += 1;
					}
				}
				
				if(startedcount >= ComUser.GetExpeditionData().m_MaxExecuteCount)
				{
					m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_DECIDE_CANCEL, null, new Label_Id_And_Args(1313), Render2DManager.eLayer.TOP, null);
					
					break;
				}
				else if(ComUser.OwnerWeaponNum >= ComUser.OwnerWeaponMax)
				{
					m_StepReq = m_DialogWindow.StartDialog_WeaponMax(eStep.REQ_DECIDE, eStep.REQ_DECIDE_CANCEL, WeaponMaxTool.DialogType.MoveSceneOrMaxup, (Render2DManager.eLayer)((int)m_Layer + 1), null);
					
					break;
				}
				else
				{
					m_StepReq = eStep.REQ_DECIDE_RET;
				}
			}
			else if(m_DialogMode == 1)
			{
				// Mode 1 executes over the network; every other mode goes straight to closing.
				m_StepReq = eStep.REQ_DECIDE_START_NET;
			}
			else
			{
				m_StepReq = eStep.REQ_DECIDE_RET;
			}


			break;
			
			
		case eStep.REQ_DECIDE_START_NET:
			
			// The outcome lands in the decide request's result object, and the step manager waits
			// until IsBusy_Net clears.
			m_CallBack.Req_ExpeditionNet_Execute(m_Req_Decide_Param.m_ResultData, m_WorkData, m_Data_ListIndex);
			
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_DECIDE_START_NET_END, m_CallBack.IsBusy_Net);
			break;
		
		case eStep.REQ_DECIDE_START_NET_END:
			// On success an OK dialog with a send sound appears before closing; on failure the
			// dialog stays open via REQ_DECIDE_CANCEL.
			if(m_Req_Decide_Param.m_ResultData.issuccess == true)
			{
				m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_DECIDE_RET, null, new Label_Id_And_Args(1312), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.MAIL_SEND));
			}
			else
			{
				m_StepReq = eStep.REQ_DECIDE_CANCEL;
			}
			break;
			
		// Clears the decide request and keeps the dialog open.
		case eStep.REQ_DECIDE_CANCEL:
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;
			

		case eStep.REQ_DECIDE_RET:
			if(m_DispLayout == true)
			{
				m_DispLayout = false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_DECIDE_RET_WAIT;
			
			break;
			
		case eStep.REQ_DECIDE_RET_WAIT:
			bool decide_ret_anime_busy = false;
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				decide_ret_anime_busy = true;
			}
			
			if(decide_ret_anime_busy == true)
			{
				break;
			}

			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;

			if(m_ResultData != null)
			{
				// Mode 2 reports issuccess false even on decide; every other mode reports true.
				if(m_DialogMode == 2)
				{
					m_ResultData.issuccess = false;
				}
				else
				{
					m_ResultData.issuccess = true;
				}
				
				m_ResultData.message = CallBackResultData.eMessage.None;
			}

			m_StepReq = RequestFix(eStep.STEP_EXITSTART);

			break;
			
			
			
			
		// Yes leads to the network cancel; No goes to REQ_CANCEL_END, which returns to
		// VIEW_ACTION.
		case eStep.REQ_CANCEL:

			m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_CANCEL_NET, eStep.REQ_CANCEL_END, new Label_Id_And_Args(1371), Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
			break;

		case eStep.REQ_CANCEL_END:
			m_StepReq = RequestFix(eStep.VIEW_ACTION);
			break;
			
		case eStep.REQ_CANCEL_NET:
			m_CallBack.Req_ExpeditionNet_Cancel(m_Req_Cancel_Param.m_ResultData, m_WorkData, m_Data_ListIndex);
			
			m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_CANCEL_NET_END, m_CallBack.IsBusy_Net);
			break;

		// After the network wait, the dialog moves on to close, and REQ_CANCEL_RET_WAIT reports
		// issuccess true.
		case eStep.REQ_CANCEL_NET_END:
			m_StepReq = eStep.REQ_CANCEL_RET;
			break;
			
			
		case eStep.REQ_CANCEL_RET:
			if(m_DispLayout == true)
			{
				m_DispLayout = false;
				if(m_LayoutData != null)
				{
					m_LayoutData.SetDisp_SetCloseAnime();
				}
			}
			
			m_StepReq = eStep.REQ_CANCEL_RET_WAIT;
			
			break;
			
		case eStep.REQ_CANCEL_RET_WAIT:
			bool cancel_ret_anime_busy = false;
			if(m_LayoutData != null && m_LayoutData.SetDisp_IsAnime() == true)
			{
				cancel_ret_anime_busy = true;
			}
			
			if(cancel_ret_anime_busy == true)
			{
				break;
			}
			
			m_Exit_FadeKey = "FADEKEY_NONE";
			m_Exit_DelayCount = -1;
			
			if(m_ResultData != null)
			{
				m_ResultData.issuccess = true;

				m_ResultData.message = CallBackResultData.eMessage.None;
			}
			
			m_StepReq = RequestFix(eStep.STEP_EXITSTART);
			
			break;
			
		default:
			
			break;

		}



		
		// Runs after the switch on every active frame. On the frame STEP_EXITWAIT clears state the
		// layout is already null, so only the network tick runs.
		if(m_LayoutData != null)
		{
			m_LayoutData.ContMain(uic_flag);
		}

		
		m_CallBack.ContNetMain();


		// True even on a frame that has just requested NONE; false is returned only from the next
		// frame on.
		return true;
	}
}
