/// <summary>
/// Root layout screen for the emblem popup. The constructor creates a LayoutScreen on the given
/// layer and attaches a SelectEmblemLayoutDataView as a sub-layout under "uni_pop_anm". InitStart
/// loads the popup layout and texture pack, adds open and close animations, registers with the
/// layout-item collector and stores the connect-point absolute layout. Most other methods forward
/// to the LayoutScreen. ContMain ends the init or disable state once the screen reports no pending
/// work, then runs the screen's own update.
/// </summary>
public class SelectEmblemLayoutDataViewRoot : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "SelectEmblemLayoutDataViewRoot";

	private LayoutScreen m_LayoutScreen;

	private ISelectEmblemLayoutDataViewRoot m_CallBack;

	private SelectEmblemTool.SelectEmblemWorkData m_WorkData;

	private SelectEmblemLayoutDataView m_LayoutData_View;

	private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

	public SelectEmblemLayoutDataViewRoot(SelectEmblemTool.SelectEmblemWorkData a_workdata, ISelectEmblemLayoutDataViewRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		m_LayoutData_View = null;
		// The sub-view gets the same work data, callback, layer, collector and touch manager as
		// the root.
		m_LayoutData_View = new SelectEmblemLayoutDataView(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_View, null, null, "uni_pop_anm");
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}

	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	public void InitStart()
	{
		InitSetFinishClear();
		m_LayoutScreen.InitStart("union2_pop_off_layout", new string[1]
		{
			"union_pack"
		}, new string[1]
		{
			"union_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		m_LayoutScreen.AddScrollSubLayout();
		m_LayoutScreen.CreateOpenCloseAnime("union2_pop_on_layout", "union2_pop_off_layout");
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
		// SetDisp dereferences this connect point, so SetDisp is only usable after InitStart has
		// run.
		m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "uni_pop_anm", true);
	}

	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	public void ContMain(bool a_uic_flag)
	{
		bool a_uic_flag2 = a_uic_flag;
		bool flag = false;
		// flag comes back true while the screen still has pending work for its current state.
		LayoutScreen.ContMainState contMainState = m_LayoutScreen.GetContMainState(ref flag);
		switch (contMainState)
		{
		case LayoutScreen.ContMainState.InitNow:
			// The init state ends on the first frame GetContMainState reports flag as false; until
			// then it is left unchanged.
			if (!flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(a_uic_flag2);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Accepts every collector event whatever its name or value.
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	public void SetDisp_SetOpenAnime()
	{
		m_LayoutScreen.OpenCloseAnime_Open();
	}

	public void SetDisp_SetCloseAnime()
	{
		m_LayoutScreen.OpenCloseAnime_Close();
	}

	public bool SetDisp_IsAnime()
	{
		return m_LayoutScreen.OpenCloseAnime_IsAnime();
	}

	public void SetDisp(bool a_disp)
	{
		// a_disp is not passed to the screen itself. The connect point is enabled, and then a_disp
		// goes only to the sub-view.
		m_LayoutScreen.SetDisp();
		if (m_LayoutData_View != null)
		{
			m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			m_LayoutData_View.SetDisp(a_disp);
		}
	}
}
