/// <summary>
/// Builds and drives the screen layout that lists the unions in the work data's m_UnionList, with a
/// title, background, back button, an empty-list guide and a scrolling list. The constructor
/// pre-creates 64 list items plus the back button and attaches them to the LayoutScreen. InitStart
/// loads the layout files and creates the parts, and SetDisp refills the scroll view from the union
/// list each time the screen is shown. ContMain ends the screen's init and disable phases once it
/// is no longer busy, then updates the screen; most other methods forward to the LayoutScreen.
/// </summary>
public class MakeUnionLayoutDataJoinRequestUnionListMenu : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "MakeUnionLayoutDataJoinRequestUnionListMenu";
    private LayoutScreen m_LayoutScreen;
    private IMakeUnionLayoutDataJoinRequestUnionListMenu m_CallBack;

    private MakeUnionTool.MakeUnionWorkData m_WorkData;
    private MakeUnionLayoutDataUnionListItem[] m_LayoutData_ListItem;
    private LayoutDataReturnButton m_LayoutData_ReturnButton;
    private LayoutScrollView m_ScrollView;
    private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
    private LayoutImageButton m_Search_LayoutImageButton;
    private LayoutImageView m_Title_LayoutImageView;
    private LayoutImageView m_Bg_LayoutImageView;
    private LayoutAbsolute m_Guide_LayoutAbsolute;
    private LayoutTextView m_Guide_LayoutTextView;


    public MakeUnionLayoutDataJoinRequestUnionListMenu(
        MakeUnionTool.MakeUnionWorkData a_workdata,
        IMakeUnionLayoutDataJoinRequestUnionListMenu a_callback,
        Render2DManager.eLayer a_layer,
        LayoutItemCollector a_layoutitemcollector,
        Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;

        InitSetFinishClear();

        // The screen is keyed by this type's full name and shares the caller's touch manager.
        m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        m_CallBack = a_callback;


        LayoutScrollView layout_scrollview = m_LayoutScreen.GetLayoutScrollView();

        {
            int scrollitemindex = 0;
            // A fixed pool of 64 items is made up front, each registered with the scroll view and
            // given its position 0 to 63; SetDisp later binds them to union list entries.
            m_LayoutData_ListItem = new MakeUnionLayoutDataUnionListItem[64];
            for (int i = 0; i < m_LayoutData_ListItem.Length; i++)
            {
                m_LayoutData_ListItem[i] = new MakeUnionLayoutDataUnionListItem(
                    a_workdata, 
                    this, 
                    scrollitemindex, 
                    a_callback, 
                    a_layer,
                    a_layoutitemcollector, 
                    a_touchmanager
                );

                //追加.
                layout_scrollview.LayoutDataItem_Regist(m_LayoutData_ListItem[i]);

                ++scrollitemindex;
            }
        }


        m_LayoutData_ReturnButton = null;
        // The back button is drawn one layer above the screen and attached under the mask part at
        // the common_hd_bt_back connect point.
        m_LayoutData_ReturnButton = new LayoutDataReturnButton(
            a_workdata,
            a_callback,
            (Render2DManager.eLayer)(a_layer + 1),
            a_layoutitemcollector,
            a_touchmanager,
            LayoutDataReturnButton.ButtonType.Back,
            s_MyClassName);
        m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");

        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
    }


    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_ScrollView);
        InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_Search_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_Title_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_Guide_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_Guide_LayoutTextView);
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

        // SetDisp uses the scroll view and parts created here, so InitStart must run before
        // SetDisp(true).
        m_LayoutScreen.InitStart("sel_unit_base_layout", new string[] { "sel_unit_base_pack" }, new string[] { "sel_unit_base_pack_uvlist" }, LayoutScreen.GuiType.Off);
        m_LayoutScreen.AddScrollSubLayout(
            "list_mask_layout",
            new string[] { "sel_unit_base_pack" },
            new string[] { "sel_unit_base_pack_uvlist" },
            "scroll_area",
            "mask",
            LayoutScreen.GuiType.Off,
            -1
            );

        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
        // Items are sorted to fit vertically, with the given scroll margins.
        m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
        m_ScrollView.SetScrollMargin(0, 0, 7, 12);


        m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back", true);


        // Created here, but SetDisp turns the search button off whenever the screen is shown.
        m_Search_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_srch_case",
            "btn_01_4",
            false,
            null,
            new CallBackSoundData(ComSound.eSeList.YES),
            "SEARCH");


        m_Title_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("mask", null, null, "title_uni_srch", true);
        m_Title_LayoutImageView.SetUvTexture(
            StaticTexturePackage.GetLayoutUvTextureData("title_tx_uni_xxx"),
            1,
            true);

        m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "bg_sel_list", true);

        //リストがカラの時のガイド.
        m_Guide_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "parts_sel_unit_guide", false);
        m_Guide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("mask", null, "parts_sel_unit_guide", "tx_sel_unit_guide", true);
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
        bool is_uic = a_uic_flag;

        bool busy = false;
        switch (m_LayoutScreen.GetContMainState(ref busy))
        {
            case LayoutScreen.ContMainState.InitNow:
                // Each phase is closed only on a frame where the screen reports it is no longer
                // busy; DispNow needs no action.
                if (busy == false)
                {
                    m_LayoutScreen.SetContMainState_EndInit();
                }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                if (busy == false)
                {
                    m_LayoutScreen.SetContMainState_EndDisable();
                }
                break;
            case LayoutScreen.ContMainState.DispNow:
                break;
        }
        //最後にPARENTのContを呼び出す.
        m_LayoutScreen.ContMain(is_uic, true);
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        return true;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    public void SetDisp(bool a_disp, bool a_mode)
    {
        if (a_disp == false)
        {
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            if (m_LayoutScreen.SetDisp() == true)
            {
            }
        }

        if (a_disp == true)
        {
            //スクロール系、被せないのはリターンボタンのみ.
            m_ScrollView.SetEnable(true);

            m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);

            m_Title_LayoutImageView.SetEnable(true);
            m_Bg_LayoutImageView.SetEnable(true);
            m_ScrollView.SetEnable(true);

            // The guide appears, with the empty-join-request text, only when the union list has no
            // entries.
            if (m_WorkData.m_UnionList.Count > 0)
            {
                m_Guide_LayoutAbsolute.SetEnable(false);
            }
            else
            {
                m_Guide_LayoutAbsolute.SetEnable(true);
                m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_Text_UnionJoinRequestIsEmpty");
            }

            // The list is rebuilt from scratch each time: with 3 unions, items 0 to 2 are bound to
            // entries 0 to 2 and added to the scroll view, then items 3 to 63 are hidden with
            // index -1. m_UnionList.Count must not exceed the 64 items made in the constructor.
            int scrollitemindex = 0;
            m_ScrollView.RemoveAllItem();
            for (int i = 0; i < m_WorkData.m_UnionList.Count; i++)
            {
                m_LayoutData_ListItem[scrollitemindex].SetDisp_Item(true, i, a_mode);
                m_ScrollView.UnitMode_AddItem(m_LayoutData_ListItem[scrollitemindex].GetParentIndex());

                ++scrollitemindex;
            }
            m_ScrollView.SortRequest(false);
            for (int i = scrollitemindex; i < m_LayoutData_ListItem.Length; i++)
            {
                m_LayoutData_ListItem[i].SetDisp_Item(false, -1, false);
            }

            m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
            if (m_LayoutData_ReturnButton != null)
            {
                m_LayoutData_ReturnButton.SetDisp(true);
            }
        }
        else
        {
        }
    }
}
