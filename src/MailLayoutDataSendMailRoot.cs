/// <summary>
/// Builds the outer window of the send-mail screen. It owns one MailLayoutDataSendMail and mounts
/// it twice: at "mail_win_base", and under "mask" at "mail_win_top". The constructor creates that
/// child with the same work data, callback, layer and collector and registers both mounts.
/// InitStart loads the closed window and cover layouts, sets up their open and close animations and
/// creates the two connect points whose names match the mounts. SetDisp shows or hides this screen,
/// passes the user to the child and turns the connect points on; SetDisp_Body and the animation
/// calls are thin pass-throughs.
/// </summary>
public class MailLayoutDataSendMailRoot : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataSendMailRoot";

	private LayoutScreen m_LayoutScreen;

	private IMailLayoutDataSendMailRoot m_CallBack;

	private MailTool.MailWorkData m_WorkData;

	private MailLayoutDataSendMail m_LayoutData_SendMail;

	private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

	private LayoutAbsolute m_ConnectPoint_Mask_LayoutAbsolute;

	public MailLayoutDataSendMailRoot(MailTool.MailWorkData a_workdata, IMailLayoutDataSendMailRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutData_SendMail = null;
		this.m_LayoutData_SendMail = new MailLayoutDataSendMail(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_SendMail, null, null, "mail_win_base");
		// The first argument differs between the two mounts, false for the base and true for the
		// masked top. The anchor names here are the same ones InitStart later uses for the connect
		// points.
		this.m_LayoutScreen.AddSubLayout(true, this.m_LayoutData_SendMail, "mask", "mask", "mail_win_top");
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_Base_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_Mask_LayoutAbsolute);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	public void SetFinish()
	{
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	public void SetInput(bool a_flag)
	{
		this.m_LayoutScreen.SetInput(a_flag);
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	public void InitStart()
	{
		this.InitSetFinishClear();
		// Pack names and uv list names are paired by position, so "mail_1_pack" goes with
		// "mail_1_pack_uvlist"; adding a pack means adding its list at the same index.
		this.m_LayoutScreen.InitStart("mail_win_close_layout", new string[]
		{
			"mail_1_pack",
			"mail_2_pack"
		}, new string[]
		{
			"mail_1_pack_uvlist",
			"mail_2_pack_uvlist"
		}, LayoutScreen.GuiType.On);
		// The cover is added as a scroll sub layout under "mask" with the same pack and uv list
		// pairs as the window.
		this.m_LayoutScreen.AddScrollSubLayout("mail_cover_close_layout", new string[]
		{
			"mail_1_pack",
			"mail_2_pack"
		}, new string[]
		{
			"mail_1_pack_uvlist",
			"mail_2_pack_uvlist"
		}, null, "mask", LayoutScreen.GuiType.Off, -1);
		// The four names are the window open and close layouts followed by the cover open and
		// close layouts; the close layouts are the ones loaded just above.
		this.m_LayoutScreen.CreateOpenCloseAnime("mail_win_open_layout", "mail_win_close_layout", "mail_cover_open_layout", "mail_cover_close_layout");
		this.m_LayoutScreen.RegToLayoutItemCollector("MailLayoutDataSendMailRoot");
		this.m_ConnectPoint_Base_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "mail_win_base", true);
		this.m_ConnectPoint_Mask_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "mail_win_top", true);
	}

	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	public void ContMain(bool a_uic_flag)
	{
		bool flag = a_uic_flag;
		bool flag2 = false;
		switch (this.m_LayoutScreen.GetContMainState(ref flag2))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!flag2)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!flag2)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		this.m_LayoutScreen.ContMain(flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	public void SetDisp_SetOpenAnime()
	{
		this.m_LayoutScreen.OpenCloseAnime_Open();
	}

	public void SetDisp_SetCloseAnime()
	{
		this.m_LayoutScreen.OpenCloseAnime_Close();
	}

	/// <summary>
	/// Reports whether an open or close animation started by the two methods above is still
	/// running, so the caller can wait for it.
	/// </summary>
	public bool SetDisp_IsAnime()
	{
		return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
	}

	public void SetDisp_Body(string[] a_body)
	{
		this.m_LayoutData_SendMail.SetDisp_Body(a_body);
	}

	/// <summary>
	/// a_userid, a_openuserid and a_username are passed on only when shown; hiding sends -1L and
	/// nulls to the child instead.
	/// </summary>
	public void SetDisp(bool a_disp, long a_userid, string a_openuserid, string a_username)
	{
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			this.m_LayoutData_SendMail.SetDisp(true, a_userid, a_openuserid, a_username);
			// Enabling the connect points uses the objects InitStart created, so SetDisp(true,
			// ...) must follow InitStart.
			this.m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			this.m_ConnectPoint_Mask_LayoutAbsolute.SetEnable(true);
		}
		else
		{
			this.m_LayoutData_SendMail.SetDisp(false, -1L, null, null);
		}
	}
}
