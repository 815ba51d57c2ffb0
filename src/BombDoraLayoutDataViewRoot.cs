
/// <summary>
/// Builds one layout screen that hosts a main view and three resource-count panels, and hands the
/// screen's lifecycle to the owner through thin forwarding methods. The constructor attaches each
/// child as a sub-layout at a named anchor: the view goes at "bom_win" and again under "mask" at
/// "bom_win_cover", and the counts go under "mask" at three header anchors. The owner calls
/// InitStart to load the off layouts, build the open/close animation and create five absolute
/// connect points for those anchors, calls ContMain each frame to close out the init and disable
/// phases, and calls SetDisp to show or hide the children. The connect points are only created in
/// InitStart and SetDisp uses them, so SetDisp needs InitStart to have run first.
/// </summary>
public class BombDoraLayoutDataViewRoot : IComDispLayoutDataInterface
{
	/// <summary>
	/// Serves as the collector registration name and as the prefix of each count panel's name, for
	/// example "BombDoraLayoutDataViewRoot.Gold".
	/// </summary>
	public const string									s_MyClassName = "BombDoraLayoutDataViewRoot";

	/// <summary>
	/// Owns the layout; most public methods here only forward to it.
	/// </summary>
	private LayoutScreen								m_LayoutScreen					= null;

	private IBombDoraLayoutDataViewRoot					m_CallBack						= null;
	private BombDoraTool.BombDoraWorkData				m_WorkData						= null;
	private BombDoraLayoutDataView						m_LayoutData_View				= null;
	private LayoutDataResourceCount						m_LayoutData_MagicStoneCount	= null;
	private LayoutDataResourceCount						m_LayoutData_GoldCount			= null;
	private LayoutDataResourceCount						m_LayoutData_MaterialCount		= null;
	/// <summary>
	/// The five connect points match the five anchor names given to AddSubLayout, are created in
	/// InitStart and are switched on or off in SetDisp.
	/// </summary>
	private LayoutAbsolute								m_ConnectPoint_Base_LayoutAbsolute		= null;
	private LayoutAbsolute								m_ConnectPoint_Mask_LayoutAbsolute		= null;
	private LayoutAbsolute								m_ConnectPoint_MagicStoneCount			= null;
	private LayoutAbsolute								m_ConnectPoint_GoldCount				= null;
	private LayoutAbsolute								m_ConnectPoint_MaterialCount			= null;
//-------- メソッドの定義 ------------------------------------------------
	public BombDoraLayoutDataViewRoot(BombDoraTool.BombDoraWorkData a_workdata,
		 IBombDoraLayoutDataViewRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;

		// Runs the connect-point release step before any point exists; SetFinish and InitStart run
		// the same step, so every path passes through it before new points are made.
		InitSetFinishClear();

		// The screen is named after the runtime full type name and shares the touch manager with
		// every child built below.
		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		m_CallBack = a_callback;

		m_LayoutData_View = new BombDoraLayoutDataView(a_workdata,
			 a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		// The same view instance is attached twice, plainly at "bom_win" and with the true flag
		// under the "mask" layer at "bom_win_cover".
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_View, null, null, "bom_win");
		m_LayoutScreen.AddSubLayout(true, m_LayoutData_View, "mask", "mask", "bom_win_cover");

		m_LayoutData_MagicStoneCount = new LayoutDataResourceCount(a_workdata,
			 a_callback, a_layer, a_layoutitemcollector, a_touchmanager, s_MyClassName + ".MagicStone");
		// Each count panel goes under "mask" at its own header anchor, and its name suffix keeps
		// the three panels apart.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_MagicStoneCount, null, "mask", "common_hd_res_ryu");

		m_LayoutData_GoldCount = new LayoutDataResourceCount(a_workdata,
			 a_callback, a_layer, a_layoutitemcollector, a_touchmanager, s_MyClassName + ".Gold");
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_GoldCount, null, "mask", "common_hd_res_gold");

		m_LayoutData_MaterialCount = new LayoutDataResourceCount(a_workdata,
			 a_callback, a_layer, a_layoutitemcollector, a_touchmanager, s_MyClassName + ".Material");
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_MaterialCount, null, "mask", "common_hd_res_mtrl");

		// Events from the collector come back through CollectorEventCallBack.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,
			 new LayoutScreen.CollectEventCallBackType(CollectorEventCallBack));
	}
	/// <summary>
	/// Each field is passed by ref, so InstanceDeleter.SetFinish can act on the field itself and
	/// not only on the object it holds.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_Mask_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_MagicStoneCount);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_GoldCount);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_MaterialCount);
	}
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	public void SetFinish()
	{
		// The screen is finished before the connect points are released.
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

		// The base and the "mask" cover both load their off layouts from the same pack and UV
		// list, and the open/close animation then pairs each off layout with its on counterpart.
		m_LayoutScreen.InitStart("bom_off_layout", new string[] { "bom_pack" }, new string[] { "bom_pack_uvlist" }, LayoutScreen.GuiType.Off);
		m_LayoutScreen.AddScrollSubLayout("bom_cover_off_layout", new string[] { "bom_pack" }, new string[] { "bom_pack_uvlist" }, null, "mask", LayoutScreen.GuiType.Off, -1);

		m_LayoutScreen.CreateOpenCloseAnime("bom_on_layout", "bom_off_layout", "bom_cover_on_layout", "bom_cover_off_layout");
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		// The connect points are created last, after the layouts that carry these anchor names
		// have been set up and the screen is registered.
		m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "bom_win", true);
		m_ConnectPoint_Mask_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "bom_win_cover", true);
		m_ConnectPoint_MagicStoneCount = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_ryu", true);
		m_ConnectPoint_GoldCount = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_gold", true);
		m_ConnectPoint_MaterialCount = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_mtrl", true);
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
	/// <summary>
	/// The screen reports its phase and a wait flag. During InitNow or DisableNow, the phase is
	/// ended on the first frame the wait flag is false, and DispNow needs nothing here. ContMain on
	/// the screen runs on every call whatever the phase, with the caller's flag passed through
	/// unchanged.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool				l_uic_flag = a_uic_flag;
		bool				l_wait_flag = false;

		switch (m_LayoutScreen.GetContMainState(ref l_wait_flag)) {
		case LayoutScreen.ContMainState.InitNow:
			if (l_wait_flag == false) {
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (l_wait_flag == false) {
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			break;
		}

		m_LayoutScreen.ContMain(l_uic_flag, true);
	}
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Only the gray-lock event is passed on to the view; every event name, handled or not,
		// returns true.
		if (a_eventname == "GetCommand_01_01_670_A_GrayLock") {
			m_LayoutData_View.CollectorEventCallBack(a_eventname, a_value);
		}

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
	/// <summary>
	/// Re-shows the three count panels with their icons and the given direct-mode flag, and leaves
	/// the screen, the view and the connect points as they are.
	/// </summary>
	public void SetDisp_DirectMode(bool a_directmode)
	{
		m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, a_directmode);
		m_LayoutData_GoldCount.SetDisp(true, LayoutDataResourceCount.IconType.Gold, a_directmode);
		m_LayoutData_MaterialCount.SetDisp(true, LayoutDataResourceCount.IconType.Material, a_directmode);
	}
	public void SetDisp(bool a_disp)
	{
		// The screen is switched first; the result of SetDisp on it is not used.
		if (a_disp == false) {
			m_LayoutScreen.SetDispOff();
		} else {
			if (m_LayoutScreen.SetDisp() == true) {
			}
		}

		// Showing turns on the view and the three panels with their icon types and direct mode
		// off, and then enables all five connect points.
		if (a_disp == true) {
			m_LayoutData_View.SetDisp(true);
			m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, false);
			m_LayoutData_GoldCount.SetDisp(true, LayoutDataResourceCount.IconType.Gold, false);
			m_LayoutData_MaterialCount.SetDisp(true, LayoutDataResourceCount.IconType.Material, false);

			// コネクトポイントON
			m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
			m_ConnectPoint_Mask_LayoutAbsolute.SetEnable(true);
			m_ConnectPoint_MagicStoneCount.SetEnable(true);
			m_ConnectPoint_GoldCount.SetEnable(true);
			m_ConnectPoint_MaterialCount.SetEnable(true);
		} else {
			// Hiding sets the panels' icons to None and disables only the three count connect
			// points; the base and mask points keep their state.
			m_LayoutData_View.SetDisp(false);
			m_LayoutData_MagicStoneCount.SetDisp(false, LayoutDataResourceCount.IconType.None, false);
			m_LayoutData_GoldCount.SetDisp(false, LayoutDataResourceCount.IconType.None, false);
			m_LayoutData_MaterialCount.SetDisp(false, LayoutDataResourceCount.IconType.None, false);
			// コネクトポイントOFF
			m_ConnectPoint_MagicStoneCount.SetEnable(false);
			m_ConnectPoint_GoldCount.SetEnable(false);
			m_ConnectPoint_MaterialCount.SetEnable(false);
		}
	}
}
