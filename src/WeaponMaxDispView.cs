/// <summary>
/// A frame-driven step machine for the weapon capacity dialog. DispStart, from idle, queues
/// STEP_LOAD. Each ContMain first applies any pending sub-step or step change and then runs one
/// case. Loading creates the layout step manager and waits for fades and the network. It then
/// passes through INIT and VIEW_START to VIEW_ACTION, which may fade in and queues Auto1 or Auto2
/// according to the work data's dialog type. Auto1 offers a jump to the enhance scene or a capacity
/// raise; Auto2 offers only the raise. Both check the limit and the stone balance, offer the shop,
/// send the use-item request through the callback and show the result. Their END step marks the
/// caller's result as a success and leaves through STEP_EXITSTART, which may fade out and then
/// returns to NONE. Dialogs are started through m_DialogWindow, whose helpers return the next step
/// to store in m_StepReq.
/// </summary>
public class WeaponMaxDispView
{
	public const string s_MyClassName = "WeaponMaxDispView";
	private WeaponMaxTool.WeaponMaxWorkData m_WorkData = null;

	private CallBackResultData m_ResultData = null;
	private ComDisp2DDefaultCallBack m_CallBack = null;
	private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;
	private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
	/// <summary>
	/// Cases write only m_StepReq. A change takes effect at the top of the next ContMain, which
	/// also resets m_SubStep to 0.
	/// </summary>
	private eStep m_Step = eStep.NONE;
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep = 0;
	/// <summary>
	/// Raises m_SubStep by one at the top of the next ContMain. If the step changes in that same
	/// call, the reset to 0 wins.
	/// </summary>
	private bool m_SubStepReq = false;
	private bool m_DispLayout = false;
	/// <summary>
	/// Passed to FadeCheck with a_in false at STEP_EXITSTART. Null skips the check, and the exit
	/// goes straight to STEP_EXITWAIT.
	/// </summary>
	private string m_Exit_FadeKey = null;
	private int m_Exit_DelayCount = 0;
	/// <summary>
	/// Holds the reset for whichever Auto request is running. RequestFix invokes it once when that
	/// request reaches its END step.
	/// </summary>
	private Call_RequestFix m_Call_RequestFix = null;

	/// <summary>
	/// A non-null param means the request is pending. VIEW_ACTION starts Auto1 first if both are
	/// set.
	/// </summary>
	private Req_Auto1_Param m_Req_Auto1_Param = null;
	private Req_Auto2_Param m_Req_Auto2_Param = null;

	public WeaponMaxDispView(WeaponMaxTool.WeaponMaxWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
	{
		m_WorkData = a_workdata;

		m_CallBack = a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
		m_Layer = a_layer;
		m_LayoutDataStepManager = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_SubStepReq = false;

		m_Exit_FadeKey = null;
		m_Exit_DelayCount = 0;

		// Starts from the same cleared state that DispStart and STEP_EXITWAIT produce.
		EndStartClear();
	}

	/// <summary>
	/// Assigning null before += leaves exactly one delegate. The target step is returned so the
	/// caller can store it in m_StepReq in one expression.
	/// </summary>
	private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
	{
		m_Call_RequestFix = null;
		m_Call_RequestFix += a_callback;

		return a_step_to;
	}
	/// <summary>
	/// Needs an earlier StartRequest in the same run, because invoking a null delegate throws.
	/// </summary>
	private eStep RequestFix(eStep a_step_to)
	{
		m_Call_RequestFix();
		m_Call_RequestFix = null;

		return a_step_to;
	}
	
	public void Req_PlaySound(CallBackSoundData a_sounddata)
	{
		m_CallBack.PlaySound(a_sounddata);
	}

	//================================================================
	//================================================================
	private void Req_Auto1_Reset()
	{
		m_Req_Auto1_Param = null;
	}
	/// <summary>
	/// Does nothing when a request is already pending, so the first param and its result data are
	/// kept.
	/// </summary>
	public void Req_Auto1()
	{
		if (m_Req_Auto1_Param == null)
		{
			m_Req_Auto1_Param = new Req_Auto1_Param(new CallBackResultData());
		}
	}

	private void Req_Auto2_Reset()
	{
		m_Req_Auto2_Param = null;
	}
	public void Req_Auto2()
	{
		if (m_Req_Auto2_Param == null)
		{
			m_Req_Auto2_Param = new Req_Auto2_Param(new CallBackResultData());
		}
	}

	public void InitStart()
	{

	}
	public void SetFinish()
	{
		m_LayoutDataStepManager = null;
	}

	/// <summary>
	/// Clears the display flag, the caller's result reference, the pending requests and the layout
	/// step manager.
	/// </summary>
	private void EndStartClear()
	{
		m_DispLayout = false;
		m_ResultData = null;
		m_Call_RequestFix = null;

		m_LayoutDataStepManager = null;

		Req_Auto1_Reset();
		Req_Auto2_Reset();
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_Layer = a_layer;
	}
	
	public bool DispStart(CallBackResultData a_resultdata)
	{
		// Accepts only when both the current and the requested step are NONE; otherwise it returns
		// false. The clear runs before the new result data is stored, so it is not erased.
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			m_StepReq = eStep.STEP_LOAD;

			EndStartClear();

			m_ResultData = a_resultdata;

			return true;
		}
		else
		{
			
		}

		return false;
	}

	public bool IsBusy(bool a_complete_stop)
	{
		// Idle gives false. With a_complete_stop false, STEP_EXITWAIT also counts as not busy, so
		// the caller can continue while the last cleanup frame runs.
		if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
		{
			return false;
		}

		if (!a_complete_stop)
		{
			if (m_Step == eStep.STEP_EXITWAIT)
			{
				return false;
			}
		}

		return true;
	}

	public void ContGuiMain()
	{
		m_DialogWindow.Action_GuiMain();
	}

	public bool ContMain(bool a_uic_flag)
	{
		// The sub-step increment is applied before the step change, so a step change always
		// restarts at sub-step 0. ContMain returns false only when the step is NONE after this.
		if (m_SubStepReq)
		{
			m_SubStepReq = false;
			m_SubStep++;
		}
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		if (m_Step == eStep.NONE)
		{
			return false;
		}

		// Called on every active frame, before the step runs.
		ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

		switch (m_Step)
		{
			case eStep.STEP_EXITSTART:
				{
					// Sub-step 0 waits out any running fade, then asks the callback about the exit
					// key. If it approves, sub-step 1 waits until no fade runs; otherwise the
					// machine goes straight to exit wait.
					if (m_SubStep == 0)
					{
						if (Fader.ChkFadeNow() == true)
						{
							break;
						}
						bool fadein_flag = false;

						if (m_Exit_FadeKey != null)
						{
							m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fadein_flag);
						}
						if (fadein_flag)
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
				}
				break;
			case eStep.STEP_EXITWAIT:
				{
					// After the clear, the step returns to NONE, and the next ContMain reports
					// idle.
					EndStartClear();

					// -----
					m_StepReq = eStep.NONE;
				}
				break;
			case eStep.STEP_DIALOGWAIT:
				{
					// The dialog manager changes m_StepReq through the reference once the dialog
					// is answered.
					m_DialogWindow.Action_Main(ref m_StepReq);
				}
				break;
			case eStep.STEP_LAYOUTACTION:
				{
					if (m_LayoutDataStepManager != null)
					{
						m_LayoutDataStepManager.Action(ref m_StepReq);
					}
				}
				break;
			case eStep.STEP_LOAD:
				{
					if (m_SubStep == 0)
					{
						// The manager created here is needed later by EndWaitNet in the network
						// steps. EndStartClear drops it again.
						m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(null, eStep.STEP_LAYOUTACTION);

						m_SubStepReq = true;
					}
					else
					if (m_SubStep == 1)
					{
						if (Fader.ChkFadeNow() == true)
						{
							break;
						}
						// Loading completes only once no fade is running and the callback's
						// network is idle.
						if (m_CallBack.IsBusy_Net() == true)
						{
							break;
						}

						m_StepReq = eStep.STEP_INIT;

					}
				}
				break;
			case eStep.STEP_INIT:
				{
					if (m_SubStep == 0)
					{
						m_StepReq = eStep.VIEW_START;
					}
				}
				break;
			case eStep.VIEW_START:
				{
					if (m_SubStep == 0)
					{
						if (Fader.ChkFadeNow() == true)
						{
							break;
						}
						if (m_CallBack.IsBusy_Net() == true)
						{
							break;
						}

						if (!m_DispLayout)
						{
							m_DispLayout = true;
						}
						m_StepReq = eStep.VIEW_ACTION;
					}
				}
				break;
			case eStep.VIEW_ACTION:
				{
					// Runs only at sub-step 0. It fades in only when the callback approves
					// "FADEKEY_VIEW" and the screen is faded out.
					if (m_SubStep == 0)
					{
						bool fadein_flag = false;
						m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fadein_flag);
						if (fadein_flag)
						{
							if (Fader.ChkFadeOut())
							{
								Fader.StartFadeIn();
							}
						}

						if (m_WorkData.m_DialogType == WeaponMaxTool.DialogType.MoveSceneOrMaxup)
						{
							Req_Auto1();
						}
						else
						if (m_WorkData.m_DialogType == WeaponMaxTool.DialogType.Maxup)
						{
							Req_Auto2();
						}
						
						m_SubStepReq = true;
					}

					if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
					{
						
					}

					// Checked in the same frame that sub-step 0 queued the request. The step
					// change then overrides the sub-step increment on the next ContMain.
					if (m_Req_Auto1_Param != null)
					{
						m_StepReq = StartRequest(eStep.REQ_AUTO1, new Call_RequestFix(Req_Auto1_Reset));
					}
					else
					if (m_Req_Auto2_Param != null)
					{
						m_StepReq = StartRequest(eStep.REQ_AUTO2, new Call_RequestFix(Req_Auto2_Reset));
					}
				}
				break;
			case eStep.REQ_AUTO1:
				{
					// The dialog answers lead to the enhance jump, the capacity raise, or the end
					// of the request.
					m_StepReq = m_DialogWindow.StartDialog_ComAlart_WeaponMaxJump(
							eStep.REQ_AUTO1_ENHANCE,
							eStep.REQ_AUTO1_MAXUP,
							eStep.REQ_AUTO1_END,
							new Label_Id_And_Args(323, string.Empty),
							null
						);
				}
				break;
			case eStep.REQ_AUTO1_ENHANCE:
				{
					// Preloads the enhance scene and requests the jump to it, then ends the
					// request normally.
					VillageDefine.VillageMain.PreLoadRequest(VillageMain.eVilScene.ENHANCE);
					ComDisp2DJumpSceneRequest.SetRequestSceneNo(VillageMain.eVilScene.ENHANCE);
					m_StepReq = eStep.REQ_AUTO1_END;
				}
				break;
			case eStep.REQ_AUTO1_MAXUP:
				{
					// Below ParamCommon.WeaponAddLimit, a yes/no dialog shows the stone cost and
					// slot count; yes goes to the balance check and no returns to the choice. At
					// the limit, an OK dialog returns to the choice.
					if (ComUser.OwnerWeaponMax < ParamCommon.WeaponAddLimit)
					{
						m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
								eStep.REQ_AUTO1_MAXUP_CHECK, eStep.REQ_AUTO1,
								new Label_Id_And_Args(327, ParamCommon.WeaponMaxUpNeedMagStone.ToString(), ParamCommon.WeaponAddSlotNum.ToString()),
								Render2DManager.eLayer.TOP, null,
								ComSound.eSeList.NONE, ComSound.eSeList.NONE
							);
					}
					else
					{
						m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_AUTO1, null, new Label_Id_And_Args(325, string.Empty), Render2DManager.eLayer.TOP, null);
					}
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_CHECK:
				{
					// Fewer stones than ParamCommon.WeaponMaxUpNeedMagStone sends the user to the
					// shop offer; otherwise the request is sent.
					if (ComUser.MagStoneRest < ParamCommon.WeaponMaxUpNeedMagStone)
					{
						m_StepReq = eStep.REQ_AUTO1_MAXUP_SHOP;
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO1_MAXUP_NET;
					}
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_SHOP:
				{
					// Yes opens the stone shop, no ends the request, and cancel returns to the
					// first choice.
					m_StepReq = m_DialogWindow.StartDialog_YesNoCancel_AutoSize(
							eStep.REQ_AUTO1_MAXUP_SHOP_VIEW, eStep.REQ_AUTO1_END, eStep.REQ_AUTO1,
							new Label_Id_And_Args(326, string.Empty),
							Render2DManager.eLayer.TOP, null);
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_SHOP_VIEW:
				{
					m_StepReq = m_DialogWindow.StartDialog_Shop(
							eStep.REQ_AUTO1_MAXUP_SHOP_VIEW_END,
							ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE,
							null
						);
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_SHOP_VIEW_END:
				{
					// Returns to the choice whether or not the stone count changed in the shop.
					if (m_DialogWindow.GetBeforeShopState().magicstone != ComUser.MagStoneRest)
					{
						m_StepReq = eStep.REQ_AUTO1;
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO1;
					}
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_NET:
				{
					// Sends the use-item request with Auto1's own result data. The layout step
					// manager is given the network busy check and returns the step to store next.
					m_CallBack.Req_WeaponMaxNet_UseItem(m_Req_Auto1_Param.m_ResultData, m_WorkData);

					m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_AUTO1_MAXUP_NET_END, m_CallBack.IsBusy_Net);
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_NET_END:
				{
					// Marks village network data for refresh, then reads the result the request
					// filled in.
					VillageMain.SetNetDataReq();

					if (m_Req_Auto1_Param.m_ResultData.issuccess)
					{
						m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(
								eStep.REQ_AUTO1_MAXUP_NEEDCHECK,
								null,
								new Label_Id_And_Args(559, ComUser.OwnerWeaponMax.ToString()),
								Render2DManager.eLayer.TOP,
								null
							);
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO1_MAXUP_NEEDCHECK;
					}
				}
				break;
			case eStep.REQ_AUTO1_MAXUP_NEEDCHECK:
				{
					// Free slots are the maximum minus the owned count. For example, a maximum of
					// 50 with 49 owned gives 1 and ends the request; 50 owned gives 0 and returns
					// to the choice.
					if ((ComUser.OwnerWeaponMax - ComUser.OwnerWeaponNum) >= 1)
					{
						m_StepReq = eStep.REQ_AUTO1_END;
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO1;
					}
				}
				break;
			case eStep.REQ_AUTO1_END:
				{
					// Every path that reaches END marks the caller's result as a success, whether
					// the raise happened or the dialog was left. RequestFix then clears the
					// pending Auto1 param.
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;

					if (m_ResultData != null)
					{
						m_ResultData.issuccess = true;
						m_ResultData.message = CallBackResultData.eMessage.None;
					}
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
				break;
			case eStep.REQ_AUTO2:
				{
					// Auto2 has no choice dialog and goes straight to the capacity check.
					m_StepReq = eStep.REQ_AUTO2_MAXUP;
				}
				break;
			case eStep.REQ_AUTO2_MAXUP:
				{
					if (ComUser.OwnerWeaponMax < ParamCommon.WeaponAddLimit)
					{
						// Unlike Auto1, answering no ends the request instead of returning to a
						// choice.
						m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
								eStep.REQ_AUTO2_MAXUP_CHECK, eStep.REQ_AUTO2_END,
								new Label_Id_And_Args(327, ParamCommon.WeaponMaxUpNeedMagStone.ToString(), ParamCommon.WeaponAddSlotNum.ToString()),
								Render2DManager.eLayer.TOP, null,
								ComSound.eSeList.NONE, ComSound.eSeList.NONE
							);
					}
					else
					{
						m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_AUTO2_END, null, new Label_Id_And_Args(325, string.Empty), Render2DManager.eLayer.TOP, null);
					}
				}
				break;
			case eStep.REQ_AUTO2_MAXUP_CHECK:
				{
					if (ComUser.MagStoneRest < ParamCommon.WeaponMaxUpNeedMagStone)
					{
						m_StepReq = eStep.REQ_AUTO2_MAXUP_SHOP;
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO2_MAXUP_NET;
					}
				}
				break;
			case eStep.REQ_AUTO2_MAXUP_SHOP:
				{
					m_StepReq = m_DialogWindow.StartDialog_YesNoCancel_AutoSize(
							eStep.REQ_AUTO2_MAXUP_SHOP_VIEW, eStep.REQ_AUTO2_END, eStep.REQ_AUTO2,
							new Label_Id_And_Args(326, string.Empty),
							Render2DManager.eLayer.TOP, null);
				}
				break;
			case eStep.REQ_AUTO2_MAXUP_SHOP_VIEW:
				{
					m_StepReq = m_DialogWindow.StartDialog_Shop(
							eStep.REQ_AUTO2_MAXUP_SHOP_VIEW_END,
							ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE,
							null
						);
				}
				break;
			case eStep.REQ_AUTO2_MAXUP_SHOP_VIEW_END:
				{
					if (m_DialogWindow.GetBeforeShopState().magicstone != ComUser.MagStoneRest)
					{
						m_StepReq = eStep.REQ_AUTO2;
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO2;
					}
				}
				break;
			case eStep.REQ_AUTO2_MAXUP_NET:
				{
					// Here the network data refresh is flagged before the request is sent, whereas
					// Auto1 flags it in its NET_END step.
					VillageMain.SetNetDataReq();

					m_CallBack.Req_WeaponMaxNet_UseItem(m_Req_Auto2_Param.m_ResultData, m_WorkData);

					m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_AUTO2_MAXUP_NET_END, m_CallBack.IsBusy_Net);
				}
				break;
			case eStep.REQ_AUTO2_MAXUP_NET_END:
				{
					if (m_Req_Auto2_Param.m_ResultData.issuccess)
					{
						m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_AUTO2_END, null, new Label_Id_And_Args(559, ComUser.OwnerWeaponMax.ToString()), Render2DManager.eLayer.TOP, null);
					}
					else
					{
						m_StepReq = eStep.REQ_AUTO2_END;
					}
				}
				break;
			case eStep.REQ_AUTO2_END:
				{
					m_Exit_FadeKey = "FADEKEY_FADEOUT";
					m_Exit_DelayCount = -1;

					if (m_ResultData != null)
					{
						m_ResultData.issuccess = true;
						m_ResultData.message = CallBackResultData.eMessage.None;
					}
					m_StepReq = RequestFix(eStep.STEP_EXITSTART);
				}
				break;

		}

		// A break inside a case only leaves the switch, so frames spent waiting still reach this
		// pump.
		m_CallBack.ContNetMain();

		return true;
	}

	//================================================================
	//================================================================
	private class Req_Auto1_Param
	{
		/// <summary>
		/// Holds a CallBackResultData created by Req_Auto1, separate from the caller's result.
		/// </summary>
		public CallBackResultData m_ResultData = null;
		public Req_Auto1_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}

	private class Req_Auto2_Param
	{
		public CallBackResultData m_ResultData = null;
		public Req_Auto2_Param(CallBackResultData a_resultdata)
		{
			m_ResultData = a_resultdata;
		}
	}
				
	//================================================================
	//================================================================
	private delegate void Call_RequestFix();

	//================================================================
	//================================================================
	private enum eStep
	{
		/// <summary>
		/// NONE means idle. NUM is passed to the dialog manager in the constructor.
		/// </summary>
		NONE = 0,

		// ----------------
		STEP_EXITSTART,
		STEP_EXITWAIT,

		STEP_DIALOGWAIT,

		STEP_LAYOUTACTION,

		STEP_LOAD,
		STEP_INIT,
		VIEW_START,
		VIEW_ACTION,

		// ----------------
		REQ_AUTO1,
		REQ_AUTO1_ENHANCE,
		REQ_AUTO1_MAXUP,
		REQ_AUTO1_MAXUP_CHECK,
		REQ_AUTO1_MAXUP_SHOP,
		REQ_AUTO1_MAXUP_SHOP_VIEW,
		REQ_AUTO1_MAXUP_SHOP_VIEW_END,
		REQ_AUTO1_MAXUP_NET,
		REQ_AUTO1_MAXUP_NET_END,
		REQ_AUTO1_MAXUP_NEEDCHECK,
		REQ_AUTO1_END,

		REQ_AUTO2,
		REQ_AUTO2_MAXUP,
		REQ_AUTO2_MAXUP_CHECK,
		REQ_AUTO2_MAXUP_SHOP,
		REQ_AUTO2_MAXUP_SHOP_VIEW,
		REQ_AUTO2_MAXUP_SHOP_VIEW_END,
		REQ_AUTO2_MAXUP_NET,
		REQ_AUTO2_MAXUP_NET_END,
		REQ_AUTO2_END,

		// ----------------
		NUM

	}
}
