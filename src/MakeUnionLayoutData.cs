/// <summary>
/// Two list and menu widgets for a union screen; each wraps one LayoutScreen. The constructor
/// creates the screen, sets its layer and hooks the event collector. InitStart loads the layout and
/// creates the controls, and ContMain is then run each frame to finish the init or disable fades.
/// SetDisp_Item and SetDisp fill the controls, so they can only run after InitStart has made them.
/// The row class reads one entry of the shared work data's m_UnionList, and both classes send
/// button presses back through their callback interface.
/// </summary>
public class MakeUnionLayoutDataUnionListItem : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "MakeUnionLayoutDataUnionListItem";


    private LayoutScreen m_LayoutScreen = null;
    /// <summary>
    /// Receives each button press of this row, tagged with the row's list index; the button
    /// handlers call it directly.
    /// </summary>
    private IMakeUnionLayoutDataUnionListItem m_CallBack = null;

    /// <summary>
    /// Shared work data; SetDisp_Item reads the m_UnionList entry at m_Data_ListIndex to fill every
    /// control of the row.
    /// </summary>
    private MakeUnionTool.MakeUnionWorkData m_WorkData = null;


    /// <summary>
    /// Index given by the owner at construction and returned unchanged by GetParentIndex, so the
    /// owner can tell its row instances apart.
    /// </summary>
    private int m_ParentIndex = -1;
    private IComDispLayoutDataInterface m_Parent = null;



    /// <summary>
    /// Index into m_WorkData.m_UnionList of the entry on show, or -1 when no entry is bound. It is
    /// set only when SetDisp_Item shows the row, and every button handler passes it on.
    /// </summary>
    private int m_Data_ListIndex = -1;

    private LayoutImageView m_Emblem_Base_LayoutImageView = null;
    private LayoutImageView m_Emblem_Mark_LayoutImageView = null;
    private LayoutTextView m_UnionName_LayoutTextView = null;
    private LayoutTextView m_RecruitText_LayoutTextView = null;
    private LayoutTextView m_MemberCount_LayoutTextView = null;
    private LayoutImageButton m_SelectUnion_LayoutImageButton = null;
    private LayoutImageButton m_JoinOn_LayoutImageButton = null;
    private LayoutImageButton m_JoinOff_LayoutImageButton = null;
    private LayoutImageView m_JoinState_LayoutImageView = null;


    /// <summary>
    /// Only builds the screen shell and stores the references; no layout is loaded and no controls
    /// exist until InitStart runs.
    /// </summary>
    public MakeUnionLayoutDataUnionListItem(MakeUnionTool.MakeUnionWorkData a_workdata, IComDispLayoutDataInterface a_parent, int a_index, IMakeUnionLayoutDataUnionListItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;

        m_Parent = a_parent;
        m_ParentIndex = a_index;

        // Runs the same reset as InitStart and SetFinish, so the list index starts at -1 before
        // the screen exists.
        InitSetFinishClear();


        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);


        // The callback is stored after the screen is created but before the collector is hooked,
        // and the buttons made later in InitStart call into it.
        m_CallBack = a_callback;      //●.m_CallBackがnull以外なら、各Layoutdataに値を返すのに使用したりする。

        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);      //●イベント収集バッファーの受け皿用のコールバック。

    }


    /// <summary>
    /// Shared reset used at construction, at InitStart and at SetFinish. It sets the bound index
    /// back to -1 and passes each control field by ref to InstanceDeleter.SetFinish, so controls
    /// from an earlier load are not kept when the layout is reloaded.
    /// </summary>
    private void InitSetFinishClear()
    {
		m_Data_ListIndex = -1;
        InstanceDeleter.SetFinish(ref m_Emblem_Base_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_Emblem_Mark_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_UnionName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_RecruitText_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_MemberCount_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SelectUnion_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_JoinOn_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_JoinOff_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_JoinState_LayoutImageView);
    }


    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;

    }


    /// <summary>
    /// The screen is finished first and the control fields are cleared after, so InitStart must run
    /// again before SetDisp_Item can fill the row.
    /// </summary>
    public void SetFinish()
    {
        //in以外はしない方向で。

        m_LayoutScreen.SetFinish();

        InitSetFinishClear();
    }


    public void SetInput(bool a_flag)
    {
        //in以外はしない方向で。

        m_LayoutScreen.SetInput(a_flag);
    }


    public void SetMustDisableEvent(bool a_flag)
    {
        //in以外はしない方向で。

        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }


    public int GetParentIndex()
    {
        return m_ParentIndex;
    }


    /// <summary>
    /// Clears old controls, loads the row layout with its two texture packs and their matching uv
    /// lists, adds the scroll sub layout point, then creates each control from its part name in the
    /// loaded layout. The order matters, because the Create calls look up parts that only exist
    /// after the screen's InitStart.
    /// </summary>
    public void InitStart()
    {
        InitSetFinishClear();

        //レイアウトを読み込む。
        m_LayoutScreen.InitStart("list_sub_srch_uni_layout", new string[] { "sel_list_pack", "sel_unit_base_pack" }, new string[] { "sel_list_pack_uvlist", "sel_unit_base_pack_uvlist" }, LayoutScreen.GuiType.Off);

        //スクロール機構用のサブレイアウトのポイントを作成してリストに追加する。
        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);







		m_Data_ListIndex = -1;

        m_Emblem_Base_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_base", true);
        m_Emblem_Mark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_emb_mark", true);

        m_UnionName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_uni_name", true);

        m_RecruitText_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_uni_invite", true);

        m_MemberCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_member_num", true);
        m_MemberCount_LayoutTextView.SetRitchTextMode();      //●●リッチテキストを有効にします。
        // Each button gets its own handler, sound and event name. Join on and join off share one
        // slot, and SetDisp_Item keeps only one of them active according to a_mode.
        m_SelectUnion_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_unit_info", "btn", true, cbButtonSelectUnion, new CallBackSoundData(ComSound.eSeList.YES), "SELECTUNION");
        m_JoinOn_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_unit_app", "btn", true, cbButtonJoinOn, new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM), "JOINON");
        m_JoinOff_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_unit_cancel", "btn", true, cbButtonJoinOff, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), "JOINOFF");

        // Image whose uv cell SetDisp_Item picks from the entry's auto join flag.
        m_JoinState_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "parts_sel_unit_union", true);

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
    /// Steps the screen's state machine once per frame. While the screen is in InitNow or
    /// DisableNow, the state is ended only when GetContMainState reports no fade still set. DispNow
    /// needs no step. The screen's own ContMain then always runs with the caller's input flag.
    /// </summary>
    public void ContMain(bool a_uic_flag)
    {
        //入力可否設定。
        bool I_UIC_Flag = a_uic_flag;

        bool wp_isset_fade = false;

        switch (m_LayoutScreen.GetContMainState(ref wp_isset_fade))
        {
            case LayoutScreen.ContMainState.InitNow:
                if (!wp_isset_fade)
                {
                    //フェード完了。
                    m_LayoutScreen.SetContMainState_EndInit();
                }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                if (!wp_isset_fade)
                {
                    //フェード完了。
                    m_LayoutScreen.SetContMainState_EndDisable();
                }
                break;
            case LayoutScreen.ContMainState.DispNow:
                break;
        }

        m_LayoutScreen.ContMain(I_UIC_Flag, true);
    }


    /// <summary>
    /// Accepts every event the collector sends, whatever its name and value.
    /// </summary>
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        //自身がindexかEnable状態なものだけ受け取る。

        return true;
    }


    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }


    /// <summary>
    /// a_disp false hides the screen and leaves the bound index and control contents as they were.
    /// a_disp true shows it and fills every control from m_UnionList[a_data_listindex], so the
    /// index must be within the list. a_mode true shows the join on button and the join state
    /// image, and false shows the join off button and hides that image.
    /// </summary>
    public void SetDisp_Item(bool a_disp, int a_data_listindex, bool a_mode)
    {
        if (!a_disp)
        {
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            // The bool result of SetDisp is not used; the controls are filled whatever it returns.
            if (m_LayoutScreen.SetDisp())
            {
            }
        }

        if (a_disp)
        {

            // Stored before the controls are filled, so later button presses report this entry.
            m_Data_ListIndex = a_data_listindex;


            //----------------------------------
            long I_IconID_Base = m_WorkData.m_UnionList[m_Data_ListIndex].m_UnionEmblemParam.GetIconID_Base();
            // The emblem base and mark ids each pick a cell in their own uv texture set.
            m_Emblem_Base_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_0_xx"), I_IconID_Base, true);

            long I_IconID_Mark = m_WorkData.m_UnionList[m_Data_ListIndex].m_UnionEmblemParam.GetIconID_Mark();
            m_Emblem_Mark_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_emb_1_xx"), I_IconID_Mark, true);

            m_UnionName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnionName", m_WorkData.m_UnionList[m_Data_ListIndex].m_UnionName);


            string wp_recruit_text = m_WorkData.m_UnionList[m_Data_ListIndex].m_RecruitText;
            // Line breaks become spaces so the preview stays on one line. Text longer than 15
            // characters is cut to its first 15 and followed by "...": a 20 character text shows
            // as 18 characters, and a text of exactly 15 is left whole.
            wp_recruit_text = wp_recruit_text.Replace("\r", " ");
            wp_recruit_text = wp_recruit_text.Replace("\n", " ");
            if (wp_recruit_text.Length > 15)
            {
                wp_recruit_text = wp_recruit_text.Substring(0, 15) + "...";
            }

            m_RecruitText_LayoutTextView.SetTextFormat(true, "TextFormat_Union_RecruitText", wp_recruit_text);


            // The count turns red once the union is full. For example, 29 of 30 shows in white,
            // while 30 of 30, or any count over the max, shows in red.
            if (m_WorkData.m_UnionList[m_Data_ListIndex].m_MemberNum < m_WorkData.m_UnionList[m_Data_ListIndex].m_MemberMax)
            {
                m_MemberCount_LayoutTextView.SetColor("WHITE") ;
            }
            else
            {
                m_MemberCount_LayoutTextView.SetColor("RED") ;
            }
            // The count text is set after its colour, using the member count and the member max as
            // the two values of the format.
            m_MemberCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax", m_WorkData.m_UnionList[m_Data_ListIndex].m_MemberNum, m_WorkData.m_UnionList[m_Data_ListIndex].m_MemberMax);



            // The select button is always made active when the row is shown. The join buttons get
            // all-true or all-false flags, so exactly one of them is active.
            m_SelectUnion_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            if (a_mode)
            {
                m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
                m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
            }
            else
            {
                m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
                m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            }


            if (a_mode)
            {
                // Cell 0 of the join state texture is used for unions with auto join, and cell 1
                // for the others.
                if (m_WorkData.m_UnionList[m_Data_ListIndex].m_IsAutoJoin)
                {
                    m_JoinState_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_unit_union_x"), 0, true);
                }
                else
                {
                    m_JoinState_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_unit_union_x"), 1, true);
                }
            }
            else
            {
                // The join state image is turned off when a_mode is false.
                m_JoinState_LayoutImageView.SetEnable(false);
            }
        }
        else
        {
        }
    }









    /// <summary>
    /// Passes the bound list index, which is -1 if the row has never been shown with data.
    /// </summary>
    private void cbButtonJoinOn()
    {
        m_CallBack.Req_JoinOn(m_Data_ListIndex);
    }


    private void cbButtonJoinOff()
    {
        m_CallBack.Req_JoinOff(m_Data_ListIndex);
    }


    private void cbButtonSelectUnion()
    {
        m_CallBack.Req_SelectUnion(m_Data_ListIndex);
    }

}




/// <summary>
/// Union menu view with a back button and three action buttons. It shares the row's life cycle:
/// construct, then InitStart, then ContMain each frame, then SetDisp, then SetFinish.
/// </summary>
public class MakeUnionLayoutDataView : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "MakeUnionLayoutDataView";


    private LayoutScreen m_LayoutScreen = null;
    private IMakeUnionLayoutDataView m_CallBack = null;
    private MakeUnionTool.MakeUnionWorkData m_WorkData = null;

    /// <summary>
    /// Back button sub layout. It is built once in the constructor rather than in InitStart, so
    /// InitSetFinishClear does not reset it and a reload keeps it.
    /// </summary>
    private LayoutDataReturnButton m_LayoutData_ReturnButton = null;
    /// <summary>
    /// Anchor at the same part name the back button is attached to. SetDisp enables it when the
    /// view is shown.
    /// </summary>
    private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute = null;



    private LayoutImageButton m_Search_LayoutImageButton = null;
    private LayoutImageButton m_JoinRequestList_LayoutImageButton = null;
    private LayoutImageButton m_Make_LayoutImageButton = null;












    /// <summary>
    /// Creates the screen, then builds the back button with the same work data, callback, layer,
    /// collector and touch manager, and attaches it at the part "common_hd_bt_back". The back
    /// button uses ButtonType.Back and carries this class's name.
    /// </summary>
    public MakeUnionLayoutDataView(MakeUnionTool.MakeUnionWorkData a_workdata, IMakeUnionLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;

        InitSetFinishClear();


        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);


        m_CallBack = a_callback;      //●.m_CallBackがnull以外なら、各Layoutdataに値を返すのに使用したりする。



        //そこに戻るボタン
        m_LayoutData_ReturnButton = null;
        m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
        m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, null, "common_hd_bt_back");




        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);      //●イベント収集バッファーの受け皿用のコールバック。
    }




    /// <summary>
    /// Resets only the controls made in InitStart. The back button and its sub layout are left
    /// alone.
    /// </summary>
    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_Search_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_JoinRequestList_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_Make_LayoutImageButton);
    }


    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;

    }


    public void SetFinish()
    {
        //in以外はしない方向で。

        m_LayoutScreen.SetFinish();

        InitSetFinishClear();
    }


    public void SetInput(bool a_flag)
    {
        //in以外はしない方向で。

        m_LayoutScreen.SetInput(a_flag);
    }


    public void SetMustDisableEvent(bool a_flag)
    {
        //in以外はしない方向で。

        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }



    /// <summary>
    /// Loads the menu layout, adds the scroll point and registers this screen with the item
    /// collector under s_MyClassName before creating the anchor and buttons. As in the row class,
    /// the Create calls need the loaded layout.
    /// </summary>
    public void InitStart()
    {
        InitSetFinishClear();

        //レイアウトを読み込む。
        m_LayoutScreen.InitStart("union2_menu_layout", new string[] { "union_pack" }, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);

        //スクロール機構用のサブレイアウトのポイントを作成してリストに追加する。
        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);








        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_bt_back", true);



        // Search and join request play the YES sound and make plays WINDOW_OPEN. Each button's
        // handler calls one request method of the callback.
        m_Search_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_uni_srch", "btn_03_2", true, cbButtonSearchUnion, new CallBackSoundData(ComSound.eSeList.YES), "SEARCH");
        m_JoinRequestList_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_uni_inv_condi", "btn_04_2", true, cbButtonRequestUnion, new CallBackSoundData(ComSound.eSeList.YES), "JOINREQUEST");
        m_Make_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_uni_invite", "btn_03_1", true, cbButtonMakeUnion, new CallBackSoundData(ComSound.eSeList.WINDOW_OPEN), "MAKE");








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
    /// Same per-frame stepping as the row: InitNow or DisableNow ends only once no fade is set,
    /// then the screen's ContMain always runs with the given input flag.
    /// </summary>
    public void ContMain(bool a_uic_flag)
    {
        //入力可否設定。
        bool I_UIC_Flag = a_uic_flag;

        bool wp_isset_fade = false;

        switch (m_LayoutScreen.GetContMainState(ref wp_isset_fade))
        {
            case LayoutScreen.ContMainState.InitNow:
                if (!wp_isset_fade)
                {
                    //フェード完了。
                    m_LayoutScreen.SetContMainState_EndInit();
                }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                if (!wp_isset_fade)
                {
                    //フェード完了。
                    m_LayoutScreen.SetContMainState_EndDisable();
                }
                break;
            case LayoutScreen.ContMainState.DispNow:
                break;
        }


        //スクロール機構を進めます。
        m_LayoutScreen.ContMain(I_UIC_Flag, true);
    }


    /// <summary>
    /// Accepts every collected event without checking its name or value.
    /// </summary>
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        //自身がindexかEnable状態なものだけ受け取る。

        return true;
    }


    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }


    /// <summary>
    /// Showing enables the anchor and all three buttons, then shows the back button if it exists.
    /// Hiding only turns off this screen.
    /// </summary>
    public void SetDisp(bool a_disp)
    {
        if (!a_disp)
        {
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            if (m_LayoutScreen.SetDisp())
            {
            }
        }

        if (a_disp)
        {
            m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);

            m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            // With an empty union list, the join request button gets false as its third flag. For
            // example, a Count of 0 gives (true, true, false) and a Count of 3 gives all true.
            if (m_WorkData.m_UnionList.Count > 0)
            {
                m_JoinRequestList_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            }
            else
            {
                m_JoinRequestList_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
            }
            m_Make_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);







            if (m_LayoutData_ReturnButton != null) m_LayoutData_ReturnButton.SetDisp(true);


        }
        else
        {
        }
    }

    /// <summary>
    /// Each of the three handlers makes one argument-free call on the callback.
    /// </summary>
    private void cbButtonMakeUnion()
    {
        m_CallBack.Req_Make();
    }


    private void cbButtonSearchUnion()
    {
        m_CallBack.Req_SearchList();
    }


    private void cbButtonRequestUnion()
    {
        m_CallBack.Req_JoinRequestList();
    }

}
