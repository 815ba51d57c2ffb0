// 組合一覧検索
public class MakeUnionLayoutDataSearchUnionListMenu : IComDispLayoutDataInterface
{
	/// <summary>
	/// Used by InitStart to register this screen with the layout item collector.
	/// </summary>
	public const string s_MyClassName = "MakeUnionLayoutDataSearchUnionListMenu";
	private LayoutScreen m_LayoutScreen;
	private IMakeUnionLayoutDataSearchUnionListMenu m_CallBack;
	private MakeUnionTool.MakeUnionWorkData m_WorkData;
	/// <summary>
	/// A fixed pool of 64 list items, built once. SetDisp shows one item per union and hides the
	/// rest.
	/// </summary>
	private MakeUnionLayoutDataUnionListItem[] m_LayoutData_ListItem;
	private LayoutDataReturnButton m_LayoutData_ReturnButton;
	private LayoutScrollView m_ScrollView;
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutImageButton m_Search_LayoutImageButton;
	private LayoutImageView m_Title_LayoutImageView;
	private LayoutImageView m_Bg_LayoutImageView;

	public MakeUnionLayoutDataSearchUnionListMenu(MakeUnionTool.MakeUnionWorkData a_workdata, IMakeUnionLayoutDataSearchUnionListMenu a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		// The scroll view is fetched before InitStart. Each of the 64 items is built with its own
		// index num (0 to 63) and this menu as its parent, then registered with that view.
		LayoutScrollView layoutScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		int num = 0;
		this.m_LayoutData_ListItem = new MakeUnionLayoutDataUnionListItem[64];
		for (int i = 0; i < this.m_LayoutData_ListItem.Length; i++)
		{
			this.m_LayoutData_ListItem[i] = new MakeUnionLayoutDataUnionListItem(a_workdata, this, num, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			layoutScrollView.LayoutDataItem_Regist(this.m_LayoutData_ListItem[i]);
			num++;
		}
		this.m_LayoutData_ReturnButton = null;
		// The back button is drawn one layer above this screen (a_layer + 1) and is attached under
		// "mask" at "common_hd_bt_back".
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, MakeUnionLayoutDataSearchUnionListMenu.s_MyClassName);
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish<LayoutScrollView>(ref this.m_ScrollView);
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_Search_LayoutImageButton);
		InstanceDeleter.SetFinish<LayoutImageView>(ref this.m_Title_LayoutImageView);
		InstanceDeleter.SetFinish<LayoutImageView>(ref this.m_Bg_LayoutImageView);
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
		this.m_LayoutScreen.InitStart("sel_unit_base_layout", new string[]
		{
			"sel_unit_base_pack"
		}, new string[]
		{
			"sel_unit_base_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		// The list lives in a scroll sub-layout whose scroll area is "scroll_area" and whose clip
		// part is "mask"; the back, search and title items are created under "mask" too.
		this.m_LayoutScreen.AddScrollSubLayout("list_mask_layout", new string[]
		{
			"sel_unit_base_pack"
		}, new string[]
		{
			"sel_unit_base_pack_uvlist"
		}, "scroll_area", "mask", LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.RegToLayoutItemCollector(MakeUnionLayoutDataSearchUnionListMenu.s_MyClassName);
		this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// Uses SORT_FIT_V sorting; the margins 0, 0, 7, 12 are passed as they stand.
		this.m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		this.m_ScrollView.SetScrollMargin(0, 0, 7, 12);
		this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back", true);
		this.m_Search_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_srch_case", "btn_01_4", true, new BaseUIC.UICEventerCall(this.cbButtonNameSearch), new CallBackSoundData(ComSound.eSeList.YES), "NAMESEARCH");
		this.m_Title_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView("mask", null, null, "title_uni_srch", true);
		// The title image uses entry 0 of its uv texture set.
		this.m_Title_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("title_tx_uni_xxx"), 0L, true);
		this.m_Bg_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "bg_sel_list", true);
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

	// 表示
	public void SetDisp(bool a_disp, bool a_mode, bool a_listreset)
	{
		// The screen is switched on or off first, and the result of SetDisp is not used. Items are
		// configured only when showing.
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			this.m_ScrollView.SetEnable(true);
			this.m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			this.m_Title_LayoutImageView.SetEnable(true);
			this.m_Bg_LayoutImageView.SetEnable(true);
			this.m_ScrollView.SetEnable(true);
			int num = 0;
			// Clearing first makes each SetDisp rebuild the list instead of appending to it.
			this.m_ScrollView.RemoveAllItem();
			// Slot i shows union i, with a_mode passed to each item. m_UnionList.Count must be at
			// most 64, because indexing past the pool throws. For example, with 5 unions, slots 0
			// to 4 are shown and added by parent index, and slots 5 to 63 are hidden with index
			// -1.
			for (int i = 0; i < this.m_WorkData.m_UnionList.Count; i++)
			{
				this.m_LayoutData_ListItem[num].SetDisp_Item(true, i, a_mode);
				this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_ListItem[num].GetParentIndex());
				num++;
			}
			// Sorting runs once, after all items are added; a_listreset is passed through
			// unchanged.
			this.m_ScrollView.SortRequest(a_listreset);
			for (int j = num; j < this.m_LayoutData_ListItem.Length; j++)
			{
				this.m_LayoutData_ListItem[j].SetDisp_Item(false, -1, false);
			}
			this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			if (this.m_LayoutData_ReturnButton != null)
			{
				this.m_LayoutData_ReturnButton.SetDisp(true);
			}
		}
	}

	private void cbButtonNameSearch()
	{
		// The search button only raises Req_NameSearch; the search itself runs in the callback.
		this.m_CallBack.Req_NameSearch();
	}
}
