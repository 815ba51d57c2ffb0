// 組合作成
public class MakeUnionLayoutDataMakeWindowRoot : IComDispLayoutDataInterface
{
	/// <summary>
	/// Used by InitStart to register this screen with the layout item collector.
	/// </summary>
	public const string s_MyClassName = "MakeUnionLayoutDataMakeWindowRoot";
	private LayoutScreen m_LayoutScreen;
	private IMakeUnionLayoutDataMakeWindowRoot m_CallBack;
	private MakeUnionTool.MakeUnionWorkData m_WorkData;
	/// <summary>
	/// The child window is built once in the constructor and hangs at the "uni_pop_anm" part, which
	/// InitStart also uses for m_ConnectPoint_Base_LayoutAbsolute.
	/// </summary>
	private MakeUnionLayoutDataMakeWindow m_LayoutData_MakeWindow;
	private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

	public MakeUnionLayoutDataMakeWindowRoot(MakeUnionTool.MakeUnionWorkData a_workdata, IMakeUnionLayoutDataMakeWindowRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutData_MakeWindow = null;
		// a_callback is handed to the child as its own callback, so the child's decide, emblem and
		// sound requests reach the same receiver.
		this.m_LayoutData_MakeWindow = new MakeUnionLayoutDataMakeWindow(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_MakeWindow, null, null, "uni_pop_anm");
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_Base_LayoutAbsolute);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	// 終了
	public void SetFinish()
	{
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	// 入力切替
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
		// The off-state layout is loaded as the base with GUI on, unlike the child.
		// CreateOpenCloseAnime then pairs the on and off layouts for the animations started by
		// SetDisp_SetOpenAnime and SetDisp_SetCloseAnime.
		this.m_LayoutScreen.InitStart("union2_pop_off_layout", new string[]
		{
			"union_pack"
		}, new string[]
		{
			"union_pack_uvlist"
		}, LayoutScreen.GuiType.On);
		this.m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.CreateOpenCloseAnime("union2_pop_on_layout", "union2_pop_off_layout", null, null);
		this.m_LayoutScreen.RegToLayoutItemCollector(MakeUnionLayoutDataMakeWindowRoot.s_MyClassName);
		this.m_ConnectPoint_Base_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "uni_pop_anm", true);
	}

	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	// 破棄スタート
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	// GUI制御
	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	// メイン制御
	public void ContMain(bool a_uic_flag)
	{
		bool a_uic_flag2 = a_uic_flag;
		bool flag = false;
		// Phases are handled as in the child window, except that nothing is done per frame while
		// shown.
		switch (this.m_LayoutScreen.GetContMainState(ref flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!flag)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!flag)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		this.m_LayoutScreen.ContMain(a_uic_flag2, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	// オープンアニメセット
	public void SetDisp_SetOpenAnime()
	{
		// Starts the open animation; SetDisp_IsAnime reports when it ends.
		this.m_LayoutScreen.OpenCloseAnime_Open();
	}

	// クローズアニメセット
	public void SetDisp_SetCloseAnime()
	{
		this.m_LayoutScreen.OpenCloseAnime_Close();
	}

	// アニメ―中か
	public bool SetDisp_IsAnime()
	{
		// Returns true while an open or close animation is still playing.
		return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
	}

	// 表示
	public void SetDisp(bool a_disp, UnionEmblemParam a_unionemblemparam)
	{
		// When hiding, null is passed down safely, because the child's SetDisp with false only
		// turns its screen off and never reads the param. When showing, the param is forwarded and
		// must be non-null.
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			this.m_LayoutData_MakeWindow.SetDisp(true, a_unionemblemparam);
			this.m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
		}
		else
		{
			this.m_LayoutData_MakeWindow.SetDisp(false, null);
		}
	}

	// エンブレムパラメータの再セット
	public void SetEmblemParam(UnionEmblemParam a_unionemblemparam)
	{
		// Forwards to the child, which ignores null and unchanged params.
		this.m_LayoutData_MakeWindow.SetEmblemParam(a_unionemblemparam);
	}
}
