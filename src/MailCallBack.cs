/// <summary>
/// Hosts five mail panels (send, view, top, user select, result dialog) and links them through one
/// shared ComDisp2DDefaultCallBack, so a panel can open another panel or ask whether it is busy.
/// Init creates that callback object and registers the fade, sound and touch-manager delegates. It
/// then registers each panel's request/busy pair, builds the panel and starts its init; Release
/// unregisters and finishes them in the same order. A Req_ method starts a panel and sets its flag.
/// ContMain runs network work, then each flagged panel, storing the panel's return value as its
/// flag, so a panel drops out of the per-frame loop once it returns false.
/// </summary>
public class MailCallBack
{
	public enum eMode
	{
		Scene,
		Window
	}

	/// <summary>
	/// Only Scene mode lets FadeCheck report a result; in Window mode a_out_result is never
	/// written.
	/// </summary>
	private eMode m_Mode;

	/// <summary>
	/// This callback hub is handed to every panel; it is created in Init and nulled in Release, and
	/// IsBusy_Net reads it unchecked, so it needs a prior Init.
	/// </summary>
	private ComDisp2DDefaultCallBack m_CallBack;

	private VillageSoundMain m_VillageSoundMain;

	private Layout2TouchManager m_TouchManager;

	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it and clears its touch list
	/// each frame; when false, the caller drives it.
	/// </summary>
	private bool m_TouchManager_UpdateFlag;

	private MailDispSendMail m_MailDisp_SendMail;

	/// <summary>
	/// Each _Flag field marks its panel as active: it is set only when DispStart succeeds, reset by
	/// ContMain from the panel's return value, and cleared in Init and Release.
	/// </summary>
	private bool m_MailDisp_SendMail_Flag;

	private MailDispMailView m_MailDisp_MailView;

	private bool m_MailDisp_MailView_Flag;

	private MailDispTop m_MailDisp_Top;

	private bool m_MailDisp_Top_Flag;

	private MailDispUserSelect m_MailDisp_UserSelect;

	private bool m_MailDisp_UserSelect_Flag;

	private MailDispResultDialog m_MailDisp_ResultDialog;

	private bool m_MailDisp_ResultDialog_Flag;

	public MailCallBack(eMode a_mode)
	{
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
		m_MailDisp_SendMail = null;
		m_MailDisp_SendMail_Flag = false;
		m_MailDisp_MailView = null;
		m_MailDisp_MailView_Flag = false;
		m_MailDisp_Top = null;
		m_MailDisp_Top_Flag = false;
		m_MailDisp_UserSelect = null;
		m_MailDisp_UserSelect_Flag = false;
		m_MailDisp_ResultDialog = null;
		m_MailDisp_ResultDialog_Flag = false;
	}

	/// <summary>
	/// Registered as the hub's touch-manager callback; it hands out the held manager through the
	/// ref parameter, which is null before Init or after Release.
	/// </summary>
	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		a_touchmanager = m_TouchManager;
	}

	public bool IsBusy_Net()
	{
		return m_CallBack.IsBusy_Net();
	}

	/// <summary>
	/// Returns false when the panel is not built or DispStart refuses; only on success is the flag
	/// set, so ContMain starts driving the panel on its next call.
	/// </summary>
	public bool Req_MailDisp_SendMail(CallBackResultData a_resultdata, string[] a_body, long a_userid, string a_openuserid, string a_username)
	{
		if (m_MailDisp_SendMail != null)
		{
			if (m_MailDisp_SendMail.DispStart(a_resultdata, a_body, a_userid, a_openuserid, a_username))
			{
				m_MailDisp_SendMail_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	/// <summary>
	/// A panel that is not built counts as not busy; a_complete_stop is passed through unchanged.
	/// </summary>
	public bool IsBusy_MailDisp_SendMail(bool a_complete_stop)
	{
		if (m_MailDisp_SendMail != null)
		{
			if (m_MailDisp_SendMail.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	/// <summary>
	/// Does nothing when the panel is not built.
	/// </summary>
	public void MustDisableEvent_MailDisp_SendMail(bool a_flag)
	{
		if (m_MailDisp_SendMail != null)
		{
			m_MailDisp_SendMail.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	/// <summary>
	/// The list mode and index go straight to the view panel's DispStart; this class does not check
	/// them.
	/// </summary>
	public bool Req_MailDisp_MailView(CallBackResultData a_resultdata, bool a_recvlistmode, int a_data_listindex)
	{
		if (m_MailDisp_MailView != null)
		{
			if (m_MailDisp_MailView.DispStart(a_resultdata, a_recvlistmode, a_data_listindex))
			{
				m_MailDisp_MailView_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public bool IsBusy_MailDisp_MailView(bool a_complete_stop)
	{
		if (m_MailDisp_MailView != null)
		{
			if (m_MailDisp_MailView.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public void MustDisableEvent_MailDisp_MailView(bool a_flag)
	{
		if (m_MailDisp_MailView != null)
		{
			m_MailDisp_MailView.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	public bool Req_MailDisp_Top(CallBackResultData a_resultdata)
	{
		if (m_MailDisp_Top != null)
		{
			if (m_MailDisp_Top.DispStart(a_resultdata))
			{
				m_MailDisp_Top_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public bool IsBusy_MailDisp_Top(bool a_complete_stop)
	{
		if (m_MailDisp_Top != null)
		{
			if (m_MailDisp_Top.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public void MustDisableEvent_MailDisp_Top(bool a_flag)
	{
		if (m_MailDisp_Top != null)
		{
			m_MailDisp_Top.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	public bool Req_MailDisp_UserSelect(CallBackResultData a_resultdata)
	{
		if (m_MailDisp_UserSelect != null)
		{
			if (m_MailDisp_UserSelect.DispStart(a_resultdata))
			{
				m_MailDisp_UserSelect_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public bool IsBusy_MailDisp_UserSelect(bool a_complete_stop)
	{
		if (m_MailDisp_UserSelect != null)
		{
			if (m_MailDisp_UserSelect.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public void MustDisableEvent_MailDisp_UserSelect(bool a_flag)
	{
		if (m_MailDisp_UserSelect != null)
		{
			m_MailDisp_UserSelect.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	/// <summary>
	/// The reward list is passed through unchecked to the result dialog's DispStart.
	/// </summary>
	public bool Req_MailDisp_ResultDialog(CallBackResultData a_resultdata, LayoutParam_Reward[] a_rewarditem_list)
	{
		if (m_MailDisp_ResultDialog != null)
		{
			if (m_MailDisp_ResultDialog.DispStart(a_resultdata, a_rewarditem_list))
			{
				m_MailDisp_ResultDialog_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public bool IsBusy_MailDisp_ResultDialog(bool a_complete_stop)
	{
		if (m_MailDisp_ResultDialog != null)
		{
			if (m_MailDisp_ResultDialog.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public void MustDisableEvent_MailDisp_ResultDialog(bool a_flag)
	{
		if (m_MailDisp_ResultDialog != null)
		{
			m_MailDisp_ResultDialog.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	/// <summary>
	/// The hub must exist before any panel, because each panel's constructor receives it, and each
	/// request/busy pair is registered before its panel is built. Top and UserSelect share one
	/// layer index, as do SendMail and ResultDialog.
	/// </summary>
	public void Init(MailTool.MailWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		m_VillageSoundMain = a_villagesoundmain;
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if (a_touchmanager_updateflag)
		{
			// A false flag leaves the manager's Enable state as the caller set it.
			m_TouchManager.Enable = true;
		}
		m_CallBack = new ComDisp2DDefaultCallBack();
		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		m_CallBack.SetCallBack_FadeCheck(FadeCheck);
		m_CallBack.SetCallBack_PlaySound(PlaySound);
		m_CallBack.SetCallBack_TouchManager(TouchManager);
		m_CallBack.SetCallBack_MailDisp_SendMail(Req_MailDisp_SendMail, IsBusy_MailDisp_SendMail);
		m_MailDisp_SendMail = new MailDispSendMail(a_workdata, m_CallBack, LayoutDataTool.GetLayer(4, Render2DManager.eLayer.BOTTOM));
		m_MailDisp_SendMail.InitStart();
		m_MailDisp_SendMail_Flag = false;
		m_CallBack.SetCallBack_MailDisp_MailView(Req_MailDisp_MailView, IsBusy_MailDisp_MailView);
		m_MailDisp_MailView = new MailDispMailView(a_workdata, m_CallBack, LayoutDataTool.GetLayer(2, Render2DManager.eLayer.BOTTOM));
		m_MailDisp_MailView.InitStart();
		m_MailDisp_MailView_Flag = false;
		m_CallBack.SetCallBack_MailDisp_Top(Req_MailDisp_Top, IsBusy_MailDisp_Top);
		m_MailDisp_Top = new MailDispTop(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_MailDisp_Top.InitStart();
		m_MailDisp_Top_Flag = false;
		m_CallBack.SetCallBack_MailDisp_UserSelect(Req_MailDisp_UserSelect, IsBusy_MailDisp_UserSelect);
		m_MailDisp_UserSelect = new MailDispUserSelect(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_MailDisp_UserSelect.InitStart();
		m_MailDisp_UserSelect_Flag = false;
		m_CallBack.SetCallBack_MailDisp_ResultDialog(Req_MailDisp_ResultDialog, IsBusy_MailDisp_ResultDialog);
		m_MailDisp_ResultDialog = new MailDispResultDialog(a_workdata, m_CallBack, LayoutDataTool.GetLayer(4, Render2DManager.eLayer.BOTTOM));
		m_MailDisp_ResultDialog.InitStart();
		m_MailDisp_ResultDialog_Flag = false;
	}

	/// <summary>
	/// Mirrors Init, unregistering each delegate before finishing its panel; it needs a prior Init,
	/// since m_CallBack and the panels are used without null checks.
	/// </summary>
	public void Release()
	{
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		m_CallBack.UnSetCallBack_MailDisp_SendMail();
		m_MailDisp_SendMail.SetFinish();
		m_MailDisp_SendMail = null;
		m_MailDisp_SendMail_Flag = false;
		m_CallBack.UnSetCallBack_MailDisp_MailView();
		m_MailDisp_MailView.SetFinish();
		m_MailDisp_MailView = null;
		m_MailDisp_MailView_Flag = false;
		m_CallBack.UnSetCallBack_MailDisp_Top();
		m_MailDisp_Top.SetFinish();
		m_MailDisp_Top = null;
		m_MailDisp_Top_Flag = false;
		m_CallBack.UnSetCallBack_MailDisp_UserSelect();
		m_MailDisp_UserSelect.SetFinish();
		m_MailDisp_UserSelect = null;
		m_MailDisp_UserSelect_Flag = false;
		m_CallBack.UnSetCallBack_MailDisp_ResultDialog();
		m_MailDisp_ResultDialog.SetFinish();
		m_MailDisp_ResultDialog = null;
		m_MailDisp_ResultDialog_Flag = false;
		// After this, ContMain and ContGuiMain do nothing, because every flag is false and the hub
		// and touch manager are null.
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}

	/// <summary>
	/// Only panels flagged active by a successful Req_ call get GUI work, in the same fixed order
	/// as ContMain.
	/// </summary>
	public void ContGuiMain()
	{
		if (m_MailDisp_SendMail_Flag && m_MailDisp_SendMail != null)
		{
			m_MailDisp_SendMail.ContGuiMain();
		}
		if (m_MailDisp_MailView_Flag && m_MailDisp_MailView != null)
		{
			m_MailDisp_MailView.ContGuiMain();
		}
		if (m_MailDisp_Top_Flag && m_MailDisp_Top != null)
		{
			m_MailDisp_Top.ContGuiMain();
		}
		if (m_MailDisp_UserSelect_Flag && m_MailDisp_UserSelect != null)
		{
			m_MailDisp_UserSelect.ContGuiMain();
		}
		if (m_MailDisp_ResultDialog_Flag && m_MailDisp_ResultDialog != null)
		{
			m_MailDisp_ResultDialog.ContGuiMain();
		}
	}

	public void ContMain(bool a_uic_flag)
	{
		bool a_uic_flag2 = a_uic_flag;
		if (m_CallBack != null)
		{
			// Network processing runs before any panel updates in the frame.
			m_CallBack.ContNetMain();
		}
		if (m_MailDisp_SendMail_Flag && m_MailDisp_SendMail != null)
		{
			// Example: if the send panel's ContMain returns false, the flag becomes false and the
			// panel is skipped until Req_MailDisp_SendMail succeeds again.
			m_MailDisp_SendMail_Flag = m_MailDisp_SendMail.ContMain(a_uic_flag2);
		}
		if (m_MailDisp_MailView_Flag && m_MailDisp_MailView != null)
		{
			m_MailDisp_MailView_Flag = m_MailDisp_MailView.ContMain(a_uic_flag2);
		}
		if (m_MailDisp_Top_Flag && m_MailDisp_Top != null)
		{
			m_MailDisp_Top_Flag = m_MailDisp_Top.ContMain(a_uic_flag2);
		}
		if (m_MailDisp_UserSelect_Flag && m_MailDisp_UserSelect != null)
		{
			m_MailDisp_UserSelect_Flag = m_MailDisp_UserSelect.ContMain(a_uic_flag2);
		}
		if (m_MailDisp_ResultDialog_Flag && m_MailDisp_ResultDialog != null)
		{
			m_MailDisp_ResultDialog_Flag = m_MailDisp_ResultDialog.ContMain(a_uic_flag2);
		}
		// The touch update and clearing of the check list run after every panel has run for this
		// frame.
		if (m_TouchManager != null && m_TouchManager_UpdateFlag)
		{
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}

	/// <summary>
	/// a_out_result is only ever set to true, so the caller's starting value is the default. A
	/// fade-in while an error page request is pending returns at once. In Scene mode, a fade-in
	/// with FADEKEY_VIEW or a fade-out with FADEKEY_FADEOUT sets true, and every other key leaves
	/// it untouched.
	/// </summary>
	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		if (a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			return;
		}
		if (m_Mode == eMode.Scene)
		{
			if (a_in)
			{
				switch (a_fade_key)
				{
				case "FADEKEY_VIEW":
					a_out_result = true;
					break;
				}
				return;
			}
			switch (a_fade_key)
			{
			case "FADEKEY_FADEOUT":
				a_out_result = true;
				break;
			}
		}
	}

	/// <summary>
	/// A null sound is ignored; playback uses the village sound object from Init, which is null
	/// before Init and after Release.
	/// </summary>
	public void PlaySound(CallBackSoundData a_sounddata)
	{
		if (a_sounddata != null)
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}
}
