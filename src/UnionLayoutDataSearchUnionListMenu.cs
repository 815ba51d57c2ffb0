/// <summary>
/// Builds the union search-result list screen. The constructor creates 64 list items once and
/// registers them with the screen's scroll view. It also adds a back button sub-layout one render
/// layer higher. InitStart loads the base and masked scroll layouts, keeps the scroll view and
/// creates the search button, title and background. SetDisp(true) refills the scroll view with one
/// item per entry of the work data's union list and hides the unused items. The search button
/// reports to the callback through Req_NameSearch. ContMain follows the same per-frame state
/// handling as the other layout-data classes.
/// </summary>
public class UnionLayoutDataSearchUnionListMenu : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "UnionLayoutDataSearchUnionListMenu";

    private LayoutScreen m_LayoutScreen;
    private IUnionLayoutDataSearchUnionListMenu m_CallBack;
    private UnionTool.UnionWorkData m_WorkData;

    private UnionLayoutDataUnionListItem[] m_LayoutData_ListItem;
    private LayoutDataReturnButton m_LayoutData_ReturnButton;
    private LayoutScrollView m_ScrollView;

    private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
    private LayoutImageButton m_Search_LayoutImageButton;
    private LayoutImageView m_Title_LayoutImageView;
    private LayoutImageView m_Bg_LayoutImageView;

    public UnionLayoutDataSearchUnionListMenu(UnionTool.UnionWorkData a_workdata, IUnionLayoutDataSearchUnionListMenu a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        this.m_WorkData = a_workdata;

        this.InitSetFinishClear();

        this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
        this.m_CallBack = a_callback;

        // The scroll view is taken from the screen before InitStart so the items can be registered
        // now. InitStart later keeps it in m_ScrollView.
        LayoutScrollView tmp_scroll = this.m_LayoutScreen.GetLayoutScrollView();

        // Each item's parent index equals its array slot; for example, item 5 gets 5. SetDisp
        // reads it back with GetParentIndex to add that item to the scroll view.
        int tmp_parentidx = 0;
        {
            // A fixed pool of 64 items, created once and reused by every SetDisp call.
            this.m_LayoutData_ListItem = new UnionLayoutDataUnionListItem[64];
            for(int ii=0; ii<this.m_LayoutData_ListItem.Length; ++ii)
            {
                // Each item gets this menu as its owner together with its parent index.
                this.m_LayoutData_ListItem[ii] = new UnionLayoutDataUnionListItem(a_workdata, this, tmp_parentidx, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
                tmp_scroll.LayoutDataItem_Regist(this.m_LayoutData_ListItem[ii]);
                tmp_parentidx += 1;
            }
        }

        this.m_LayoutData_ReturnButton = null;
        // a_layer + 1 puts the return button one layer above the list screen.
        this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
        // Attached under "mask" at "common_hd_bt_back", the part that InitStart creates the
        // return-button anchor for.
        this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");

        this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
    }

    void InitSetFinishClear()
    {
        // Covers all five items that InitStart creates from the screen, so InitStart, SetFinish
        // and the constructor leave them in the same state.
        InstanceDeleter.SetFinish(ref this.m_ScrollView);
        InstanceDeleter.SetFinish(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref this.m_Search_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_Title_LayoutImageView);
        InstanceDeleter.SetFinish(ref this.m_Bg_LayoutImageView);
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

        this.m_LayoutScreen.InitStart("sel_unit_base_layout", new string[] { "sel_unit_base_pack" }, new string[] { "sel_unit_base_pack_uvlist" }, LayoutScreen.GuiType.Off);
        // The list is drawn in the "scroll_area" part and clipped by "mask".
        this.m_LayoutScreen.AddScrollSubLayout("list_mask_layout", new string[] { "sel_unit_base_pack" }, new string[] { "sel_unit_base_pack_uvlist" },
                                               "scroll_area", "mask",
                                               LayoutScreen.GuiType.Off, -1);
        this.m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        // Must run before SetDisp(true), which uses m_ScrollView and the items created below
        // without null checks.
        this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
        this.m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
        this.m_ScrollView.SetScrollMargin(0, 0, 7, 12);

        this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back", true);

        // A press plays the YES sound and calls cbButtonNameSearch.
        this.m_Search_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_srch_case", "btn_01_4", true, this.cbButtonNameSearch, new CallBackSoundData(ComSound.eSeList.YES), "NAMESEARCH");
        this.m_Title_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView("mask", null, null, "title_uni_srch", true);
        this.m_Title_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("title_tx_uni_xxx"), 0, true);
        this.m_Bg_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "bg_sel_list", true);

        return;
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
        bool isuicflag = a_uic_flag;
        bool state_first = false;

        switch (this.m_LayoutScreen.GetContMainState(ref state_first))
        {
            case LayoutScreen.ContMainState.InitNow:
                {
                    if (state_first == false)
                        this.m_LayoutScreen.SetContMainState_EndInit();
                }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                {
                    if (state_first == false)
                        this.m_LayoutScreen.SetContMainState_EndDisable();
                }
                break;
            case LayoutScreen.ContMainState.DispNow:
                {

                }
                break;
        }

        this.m_LayoutScreen.ContMain(isuicflag, true);
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        bool ret = true;

        return ret;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    public void SetDisp(bool a_disp, bool a_listreset)
    {
        // Hiding only turns the screen off. The items, scroll view and buttons are not touched.
        if (a_disp == false)
        {
            this.m_LayoutScreen.SetDispOff();
        }
        else
        {
            if (this.m_LayoutScreen.SetDisp() == true)
            {
            }
        }

        if(a_disp)
        {
            this.m_ScrollView.SetEnable(true);
            this.m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            this.m_Title_LayoutImageView.SetEnable(true);
            this.m_Bg_LayoutImageView.SetEnable(true);

            this.m_ScrollView.SetEnable(true);
            int tmp_use_count = 0;
            {
                // Removing all items first keeps repeated SetDisp calls from adding the same item
                // twice.
                this.m_ScrollView.RemoveAllItem();
                // tmp_use_count stays equal to ii. With 3 unions, items 0 to 2 get data indices 0
                // to 2 and are added with parent indices 0, 1 and 2, and items 3 to 63 are hidden
                // below.
                for (int ii = 0; ii < this.m_WorkData.m_UnionList.Count; ++ii)
                {
                    this.m_LayoutData_ListItem[tmp_use_count].SetDisp_Item(true, ii);
                    this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_ListItem[tmp_use_count].GetParentIndex());
                    tmp_use_count += 1;
                }
                // The sort runs once, after all items are added, and a_listreset is passed through
                // to it.
                this.m_ScrollView.SortRequest(a_listreset);
            }
            // Marks every pooled item that was not filled as hidden, with data index -1.
            for (int ii = tmp_use_count; ii < this.m_LayoutData_ListItem.Length; ++ii)
            {
                this.m_LayoutData_ListItem[ii].SetDisp_Item(false, -1);
            }

            // The anchor is enabled before the return button is shown.
            this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
            if(this.m_LayoutData_ReturnButton != null)
            {
                this.m_LayoutData_ReturnButton.SetDisp(true);
            }
        }
        else
        {
        }

        return;
    }

    void cbButtonNameSearch()
    {
        // The menu takes no action itself; the callback decides what a name search does.
        this.m_CallBack.Req_NameSearch();
    }
}
