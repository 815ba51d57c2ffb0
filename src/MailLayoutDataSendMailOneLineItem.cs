/// <summary>
/// Shows one line of mail text as its own LayoutScreen, placed by a parent MailLayoutDataSendMail
/// under the index given at construction. The constructor stores the work data, parent and index,
/// builds the screen on the given layer and hooks it to the item collector. InitStart then loads
/// "mail_sub_oneline_layout" and creates the text view that SetDisp_Item fills, so InitStart has to
/// run before the first SetDisp_Item(true, ...). ContMain closes the screen's init and disable
/// phases, and SetFinish tears the screen down and clears the text view field.
/// </summary>
public class MailLayoutDataSendMailOneLineItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataSendMailOneLineItem";

	private LayoutScreen m_LayoutScreen;

	private IMailLayoutDataSendMailOneLineItem m_CallBack;

	private MailTool.MailWorkData m_WorkData;

	private MailLayoutDataSendMail m_Parent;

	/// <summary>
	/// Stays -1 only until the constructor stores the index; GetParentIndex hands it back to
	/// callers.
	/// </summary>
	private int m_ParentIndex = -1;

	private LayoutTextView m_OneLine_LayoutTextView;

	public MailLayoutDataSendMailOneLineItem(MailTool.MailWorkData a_workdata, MailLayoutDataSendMail a_parent, int a_index, IMailLayoutDataSendMailOneLineItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.m_Parent = a_parent;
		this.m_ParentIndex = a_index;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref this.m_OneLine_LayoutTextView);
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

	public int GetParentIndex()
	{
		return this.m_ParentIndex;
	}

	public void InitStart()
	{
		// Clears the text view field before the screen is reloaded, because the new view is
		// created from the freshly started screen.
		this.InitSetFinishClear();
		this.m_LayoutScreen.InitStart("mail_sub_oneline_layout", null, null, LayoutScreen.GuiType.Off);
		this.m_OneLine_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_mail_body", true);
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
		// The state call also fills flag2. Only when it comes back false is an init or disable
		// phase marked as ended, and the screen's own ContMain runs on every call whatever the
		// state.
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

	/// <summary>
	/// Accepts every collector event, returning true whatever the name or value.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	public void SetDisp_Item(bool a_disp, string a_string)
	{
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		// The text is set only when shown, and with a_disp false a_string is ignored. When shown,
		// a_string is the single argument given to the TextFormat_Mail_OneLine format.
		if (a_disp)
		{
			this.m_OneLine_LayoutTextView.SetTextFormat(true, "TextFormat_Mail_OneLine", new object[]
			{
				a_string
			});
		}
	}
}
