/// <summary>
/// Wraps the expedition log dialog in an outer screen that plays an open and close animation around
/// it. The constructor builds the inner dialog on the same layer and attaches it twice at the
/// info_main_anm point, once to the base pane and once to the mask pane. InitStart loads the
/// animation layouts and binds the two matching connect points. Callers start the animation with
/// SetDisp_SetOpenAnime or SetDisp_SetCloseAnime, poll SetDisp_IsAnime, and pass show or hide
/// requests through SetDisp to the inner dialog.
/// </summary>
public class ExpeditionLayoutDataLogDialogRoot : IComDispLayoutDataInterface
{
	public ExpeditionLayoutDataLogDialogRoot(ExpeditionTool.ExpeditionWorkData a_workdata, IExpeditionLayoutDataLogDialogRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutData_Window = null;
		this.m_LayoutData_Window = new ExpeditionLayoutDataLogDialog(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		// The first attachment uses no pane names and the second names mask for both panes. These
		// match the base and mask connect points that InitStart creates at the same info_main_anm
		// part.
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_Window, null, null, "info_main_anm");
		this.m_LayoutScreen.AddSubLayout(true, this.m_LayoutData_Window, "mask", "mask", "info_main_anm");
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/// <summary>
	/// Releases both connect points. It runs in the constructor, in SetFinish and at the start of
	/// InitStart.
	/// </summary>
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
		// The off layout is used both as the screen's base and as its scroll sub-layout; the on
		// layout appears only in CreateOpenCloseAnime, which pairs the two for the transitions.
		this.m_LayoutScreen.InitStart("info_anm_off_layout", null, null, LayoutScreen.GuiType.Off);
		this.m_LayoutScreen.AddScrollSubLayout("info_anm_off_layout", null, null, null, "mask", LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.CreateOpenCloseAnime("info_anm_on_layout", "info_anm_off_layout", "info_anm_on_layout", "info_anm_off_layout");
		this.m_LayoutScreen.RegToLayoutItemCollector("ExpeditionLayoutDataLogDialogRoot");
		this.m_ConnectPoint_Base_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "info_main_anm", true);
		this.m_ConnectPoint_Mask_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "info_main_anm", true);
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

	/// <summary>
	/// Closes the init or disable phase once the screen is not busy, then always runs the screen's
	/// frame update.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool uicFlag = a_uic_flag;
		bool isBusy = false;
		switch (this.m_LayoutScreen.GetContMainState(ref isBusy))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!isBusy)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!isBusy)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		this.m_LayoutScreen.ContMain(uicFlag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/// <summary>
	/// Only starts the animation; SetDisp_IsAnime reports whether it is still running.
	/// </summary>
	public void SetDisp_SetOpenAnime()
	{
		this.m_LayoutScreen.OpenCloseAnime_Open();
	}

	public void SetDisp_SetCloseAnime()
	{
		this.m_LayoutScreen.OpenCloseAnime_Close();
	}

	public bool SetDisp_IsAnime()
	{
		return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
	}

	/// <summary>
	/// The outer screen is set visible and both connect points are enabled whatever a_disp is. Only
	/// a_disp and a_data_listindex reach the inner dialog, which either hides itself or loads that
	/// quest's log.
	/// </summary>
	public void SetDisp(bool a_disp, int a_data_listindex)
	{
		if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (this.m_LayoutData_Window != null)
		{
			this.m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			this.m_ConnectPoint_Mask_LayoutAbsolute.SetEnable(true);
			this.m_LayoutData_Window.SetDisp(a_disp, a_data_listindex);
		}
	}

	public const string s_MyClassName = "ExpeditionLayoutDataLogDialogRoot";

	private LayoutScreen m_LayoutScreen;

	private IExpeditionLayoutDataLogDialogRoot m_CallBack;

	private ExpeditionTool.ExpeditionWorkData m_WorkData;

	private ExpeditionLayoutDataLogDialog m_LayoutData_Window;

	private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

	private LayoutAbsolute m_ConnectPoint_Mask_LayoutAbsolute;
}
