/*
 * Runs a small wait-then-advance sequence for a caller's step machine whose step type is ESTEP.
 * StartDisable, StartDisp and EndWaitNet record the step to go to next, choose what to wait for
 * and return the layout-action step the caller should switch to. The caller then calls Action
 * every frame with its step variable, and Action overwrites that variable with the recorded target
 * once the wait condition clears. Only one wait is tracked at a time, so a new start call replaces
 * any pending one.
 */
using UnityEngine;


public class LayoutDataStepManager<ESTEP> {
	
	private ESTEP estep_to;
	private ESTEP estep_layoutaction;
	
	private	IComDispLayoutDataInterface	m_LayoutData;
	
	public delegate bool callbacktype_isbusy_net();
	
	public delegate bool callbacktype_isbusy_xxxdisp(bool a_complete_stop);
	private callbacktype_isbusy_xxxdisp disp_isbusy_xxxdisp;
	private bool disp_isbusy_xxxdisp_param_complete_stop;
	
	private callbacktype_isbusy_net endwaitnet_isbusy_net;
	
	private eStep step;
	
	public LayoutDataStepManager(IComDispLayoutDataInterface a_layoutdata, ESTEP a_step_layoutaction) {
		m_LayoutData = a_layoutdata;
		step = eStep.None;
		estep_layoutaction = a_step_layoutaction;
	}
	
	public  ESTEP StartDisable(ESTEP a_step_to, bool a_fadeout, int a_delay_count, bool a_waitdisable) {
		estep_to = a_step_to;
		if (m_LayoutData != null)
		{
			// A negative delay calls DisableStart without a delay argument, so its default of 0 applies.
			if (a_delay_count < 0)
			{
				m_LayoutData.DisableStart(a_fadeout);
			}
			else
			{
				m_LayoutData.DisableStart(a_fadeout, a_delay_count);
			}
		}
		// Without waiting, the next Action call advances at once.
		if (a_waitdisable == true) {
			step = eStep.Disable_Action;
		} else {
			step = eStep.DisableNoWait_Action;
		}
		return estep_layoutaction;
	}

	public ESTEP StartDisp(ESTEP a_step_to, callbacktype_isbusy_xxxdisp a_callback_isbusy_xxxdisp, bool a_complete_stop) {
		estep_to = a_step_to;
		step = eStep.Disp_Action;
		disp_isbusy_xxxdisp = a_callback_isbusy_xxxdisp;
		disp_isbusy_xxxdisp_param_complete_stop = a_complete_stop;
		return estep_layoutaction;
	}

	public ESTEP EndWaitNet(ESTEP a_step_to, callbacktype_isbusy_net a_callback_isbusy_net) {
		estep_to = a_step_to;
		step = eStep.EndWaitNet_Action;
		endwaitnet_isbusy_net = a_callback_isbusy_net;
		return estep_layoutaction;
	}
	
	public void Action(ref ESTEP a_step_req) {
		
		switch (step) {
		case eStep.Disable_Action:
			if (m_LayoutData != null)
			{
				// Advances once the layout reports it is no longer disabling; with no layout data
				// there is nothing to wait for.
				if (m_LayoutData.IsDisableNow() == false) {
					step = eStep.None;
					a_step_req = estep_to;
				}
			}
			else
			{
				step = eStep.None;
				a_step_req = estep_to;
			}
			break;

		case eStep.DisableNoWait_Action:
			step = eStep.None;
			a_step_req = estep_to;
			break;
		
		case eStep.Disp_Action:
			// Nothing is polled while a fade runs; after that the callback is polled with the
			// stored flag until it returns false, and a null callback advances at once.
			if (Fader.ChkFadeNow()) {
				// Nothing
			} else {
				if (disp_isbusy_xxxdisp != null) {
					if (!disp_isbusy_xxxdisp(disp_isbusy_xxxdisp_param_complete_stop)) {
						disp_isbusy_xxxdisp = null;
						disp_isbusy_xxxdisp_param_complete_stop = false;
						step = eStep.None;
						a_step_req = estep_to;
					}
				} else {
					disp_isbusy_xxxdisp_param_complete_stop = false;
					step = eStep.None;
					a_step_req = estep_to;
				}
			}
			break;

		case eStep.EndWaitNet_Action:
			// A null callback advances at once; otherwise the step holds until the callback
			// returns false.
			if (endwaitnet_isbusy_net != null) {
				if (!endwaitnet_isbusy_net()) {
					step = eStep.None;
					a_step_req = estep_to;
				}
			} else {
				step = eStep.None;
				a_step_req = estep_to;
			}
			break;
		}
	}
	
	private enum eStep {
		/// <summary>
		/// None makes Action do nothing, which is the state after construction and after each wait
		/// completes.
		/// </summary>
		None = 0,

		Disable_Action,
		DisableNoWait_Action,
		Disp_Action,
		EndWaitNet_Action,	// 個別要因にて終了に時間の掛かる処理待ち用.
	}
}
