/// <summary>
/// Member detail panel: shows one member of m_MemberList chosen by list index, and shows the
/// setting button by guild and leader rights.
/// </summary>
public class UnionLayoutDataStateWindowRoot : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "UnionLayoutDataStateWindowRoot";

    private LayoutScreen m_LayoutScreen;
    private IUnionLayoutDataStateWindowRoot m_CallBack;
    private UnionTool.UnionWorkData m_WorkData;

    private UnionLayoutDataStateWindow m_LayoutData_StateWindow;

    private LayoutDataWeaponAndChara m_LayoutData_WeaponAndChara;

    /// <summary>
    /// -1 means no member is selected; it is reset on every InitSetFinishClear.
    /// </summary>
    private int m_Data_ListIndex = -1;

    private LayoutAbsolute m_ConnectPoint_WeaponAndChara;
    private LayoutImageButton m_Setting_LayoutImageButton;
    private LayoutAbsolute m_Window_LayoutAbsolute;
    private LayoutTextView m_UserComment_LayoutTextView;
    private LayoutTextView m_UserLevel_LayoutTextView;
    private LayoutTextView m_UserName_LayoutTextView;
    private LayoutTextView m_UserAchieveCount_LayoutTextView;
    private LayoutImageView m_PostIcon_LayoutImageView;
    private LayoutImageButton m_Info_LayoutImageButton;


    /// <summary>
    /// Builds the screen and its gear sub view once per instance; the visible parts are created
    /// later, in InitStart. The work data and callback kept here are the same objects handed to the
    /// gear view, so both read one member list.
    /// </summary>
    public UnionLayoutDataStateWindowRoot(UnionTool.UnionWorkData a_workdata, IUnionLayoutDataStateWindowRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        this.m_WorkData = a_workdata;

        // Runs before m_LayoutScreen exists, which works because InitSetFinishClear only touches
        // the index and the part fields, never the screen.
        this.InitSetFinishClear();

        this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
        this.m_CallBack = a_callback;

        {
            this.m_LayoutData_WeaponAndChara = null;
            this.m_LayoutData_WeaponAndChara = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
            // The gear view attaches at the slot part inside the member bar, the same path as
            // m_ConnectPoint_WeaponAndChara.
            this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_WeaponAndChara, null, null, new string[] { "pl_bar_uni_member", "sel_list_slot_unit" } );
        }

        {
            // This instance is only tested for null in SetDisp_Request; creating it here lets that
            // test pass.
            this.m_LayoutData_StateWindow = new UnionLayoutDataStateWindow();
        }

        // Collector events go to CollectorEventCallBack, which accepts every event without acting
        // on it.
        this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
    }

    /// <summary>
    /// Shared reset used by the constructor, SetFinish and InitStart. Putting the index back to -1
    /// makes cbButtonInfo and SetDisp_UpdateUserComment do nothing until SetDisp_Request picks a
    /// member again.
    /// </summary>
    void InitSetFinishClear()
    {
        this.m_Data_ListIndex = -1;

        InstanceDeleter.SetFinish(ref this.m_ConnectPoint_WeaponAndChara);
        InstanceDeleter.SetFinish(ref this.m_Setting_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_Window_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref this.m_UserComment_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_UserLevel_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_UserName_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_UserAchieveCount_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_PostIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref this.m_Info_LayoutImageButton);
    }

    public LayoutScreen GetLayoutScreen()
    {
        return this.m_LayoutScreen;
    }

    /// <summary>
    /// The screen is finished first; only then are the part references released and the selection
    /// cleared.
    /// </summary>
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

    /// <summary>
    /// Must run before any SetDisp_ method or IsHitCheck, since those dereference the part fields
    /// without null checks. Calling it again clears the old parts first and then recreates every
    /// part from the layout.
    /// </summary>
    public void InitStart()
    {
        this.InitSetFinishClear();

        this.m_LayoutScreen.InitStart("union2_member_out_layout", new string[] { "union_pack" }, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);
        this.m_LayoutScreen.AddScrollSubLayout(null, null,
                                               null, null, 
                                               null, LayoutScreen.GuiType.Off, -1);

        // This open and close pair is what SetDisp_SetOpenAnime and SetDisp_SetCloseAnime play.
        this.m_LayoutScreen.CreateOpenCloseAnime("union2_member_in_layout", "union2_member_out_layout", null, null);
        // s_MyClassName is the key this screen is registered under.
        this.m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        // The gear connect point starts hidden (last argument false) and is enabled only once a
        // valid member is shown.
        this.m_ConnectPoint_WeaponAndChara = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, "pl_bar_uni_member", "sel_list_slot_unit", false);
        // Tapping Setting plays the window-open sound and calls cbButtonSetting.
        this.m_Setting_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_member_setting", "btn_setting", true, this.cbButtonSetting, new CallBackSoundData(ComSound.eSeList.WINDOW_OPEN), "SETTING");
        // The member bar root is the main hit area used by IsHitCheck.
        this.m_Window_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "pl_bar_uni_member", true);
        this.m_UserComment_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, "pl_bar_uni_member", "tx_comment", true);
        this.m_UserLevel_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, "pl_bar_uni_member", "geki_Lv_num", true);
        this.m_UserName_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, "pl_bar_uni_member", "tx_uni_pl_name2", true);
        this.m_UserAchieveCount_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, "pl_bar_uni_member", "achive_accomplish", true);
        this.m_PostIcon_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, "pl_bar_uni_member", "post_mark", true);
        // Tapping Info plays the yes sound and calls cbButtonInfo.
        this.m_Info_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_info", "btn_17", true, this.cbButtonInfo, new CallBackSoundData(ComSound.eSeList.YES), "INFO");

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

    /// <summary>
    /// Drives the screen state each frame. GetContMainState reports the state and sets state_first.
    /// A call that reports state_first as true leaves InitNow or DisableNow running; a later call
    /// that reports it false ends the state. DispNow needs no extra step here.
    /// </summary>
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

        // The screen's own update runs on every call, whatever state was handled above.
        this.m_LayoutScreen.ContMain(isuicflag, true);

        return;
    }

    /// <summary>
    /// Returns true for every event name and value, ignoring both.
    /// </summary>
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        bool ret = true;

        return ret;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    public void SetDisp_SetOpenAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Open();

        // Buttons react and the comment shows only while the panel is open; SetDisp_SetCloseAnime
        // turns them back off so a closing panel takes no taps.
        this.m_Setting_LayoutImageButton.SetReaction(true);
        this.m_Info_LayoutImageButton.SetReaction(true);
        this.m_UserComment_LayoutTextView.SetEnable(true);
    }
    /// <summary>
    /// Mirrors SetDisp_SetOpenAnime. It starts the close animation and turns off the same two
    /// buttons and the comment text.
    /// </summary>
    public void SetDisp_SetCloseAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Close();

        this.m_Setting_LayoutImageButton.SetReaction(false);
        this.m_Info_LayoutImageButton.SetReaction(false);
        this.m_UserComment_LayoutTextView.SetEnable(false);
    }
    /// <summary>
    /// True while an open or close animation is still playing, so callers can wait before acting on
    /// the panel.
    /// </summary>
    public bool SetDisp_IsAnime()
    {
        return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
    }

    /// <summary>
    /// Refreshes only the texts that can change while the panel is open; level, rank icon and gear
    /// are left as they are.
    /// </summary>
    public void SetDisp_UpdateUserComment()
    {
        // The bounds check covers both -1, meaning nothing shown yet, and a list that shrank after
        // the member was shown.
        if ( 0 <= this.m_Data_ListIndex && this.m_Data_ListIndex < this.m_WorkData.m_MemberList.Count )
        {
            // A list slot can hold null, so a member is read only after this check; a null slot
            // leaves the texts unchanged.
            UnionTool.MemberListIetm tmp_listitem = this.m_WorkData.m_MemberList[this.m_Data_ListIndex];
            if (tmp_listitem != null)
            {
                this.m_UserComment_LayoutTextView.SetTextFormat(true, "TextFormat_Union_UserComment", tmp_listitem.GetUserComment(true));
                this.m_UserName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", tmp_listitem.GetUserName(true));
                this.m_UserAchieveCount_LayoutTextView.SetTextFormat(true, "TextFormat_Union_UserAchieveCount", tmp_listitem.m_UserAchieveCount);
            }
        }
    }

    /// <summary>
    /// Fills every part of the panel from the member at a_data_listindex and stores that index for
    /// the buttons. For example, with three members, index 2 fills the panel, while index 3 or -1
    /// leaves it and the stored index unchanged.
    /// </summary>
    public void SetDisp_Request(int a_data_listindex)
    {
        // The screen is asked to display in every case; its result does not change what follows.
        if(this.m_LayoutScreen.SetDisp() == true)
        {
        }

        // An out-of-range index leaves the panel and m_Data_ListIndex as they were.
        if (0 <= a_data_listindex && a_data_listindex < m_WorkData.m_MemberList.Count && this.m_LayoutData_StateWindow != null)
        {
            // Stored before any part is filled, so the Setting and Info callbacks and later
            // comment refreshes all refer to this same member.
            this.m_Data_ListIndex = a_data_listindex;
            UnionTool.MemberListIetm tmp_listitem = this.m_WorkData.m_MemberList[this.m_Data_ListIndex];

            this.m_Window_LayoutAbsolute.SetEnable(true);
            // The gear slot was created hidden in InitStart and becomes visible only here, once a
            // valid member exists.
            this.m_ConnectPoint_WeaponAndChara.SetEnable(true);

            // Setting shows only in the viewer's own guild: to the leader for every member,
            // otherwise only on the viewer's own entry.
            if (this.m_WorkData.m_UnionId == ComUser.MyUnionId)
            {
                // A leader sees Setting on every member of their own guild, including other
                // players' entries.
                if (this.m_WorkData.m_IsLeader)
                {
                    this.m_Setting_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
                }
                else if (tmp_listitem.m_UserId == ComUser.UserId)
                {
                    // A non-leader sees Setting only when the shown entry carries their own user
                    // id.
                    this.m_Setting_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
                }
                else
                {
                    this.m_Setting_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
                }
            }
            else
            {
                // In another guild, Setting is hidden even for a leader, because m_IsLeader is
                // never checked on this path.
                this.m_Setting_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
            }

            this.m_UserComment_LayoutTextView.SetTextFormat(true, "TextFormat_Union_UserComment", tmp_listitem.GetUserComment(true));
            // Level is written only here and not in SetDisp_UpdateUserComment, so it stays as
            // first shown until SetDisp_Request runs again.
            this.m_UserLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Union_UserLevel", tmp_listitem.m_UserLevel);
            this.m_UserName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", tmp_listitem.GetUserName(true));
            this.m_UserAchieveCount_LayoutTextView.SetTextFormat(true, "TextFormat_Union_UserAchieveCount", tmp_listitem.m_UserAchieveCount);

            // Rank ids 0 and 1 choose frames of the same texture; any other id leaves the icon
            // that was last set.
            switch (tmp_listitem.m_UserPostId)
            {
                case 0:
                    this.m_PostIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("uni_mark_xxx"), 0, true);
                    break;
                case 1:
                    this.m_PostIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("uni_mark_xxx"), 1, true);
                    break;
                default:
                    break;
            }
            // Info is enabled for any valid member, unlike Setting, which depends on guild and
            // rights.
            this.m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);

            // The gear view gets this member's parameters in its level-only view mode, so each
            // request redraws it for the chosen member.
            this.m_LayoutData_WeaponAndChara.SetDisp(true, tmp_listitem.m_Param_WAC, LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly);
        }
        else
        {
        }
        return;
    }

    /// <summary>
    /// A tap counts as inside the panel if it hits the window or the setting button.
    /// </summary>
    public bool IsHitCheck(MyTouchInfo a_touchinfo)
    {
        // The window is checked first. The setting button is checked separately because it is not
        // under pl_bar_uni_member and can lie outside that area.
        if (this.m_Window_LayoutAbsolute.IsHitCheck(a_touchinfo) == true)
        {
            return true;
        }
        if (this.m_Setting_LayoutImageButton.IsHitCheck(a_touchinfo) == true)
        {
            return true;
        }
        return false;
    }

    void cbButtonSetting()
    {
        // Passes the stored index as it is, so the callback owner resolves the member from the
        // same list. After a reset it receives -1.
        this.m_CallBack.Req_Pop(this.m_Data_ListIndex);
    }

    void cbButtonInfo()
    {
        // Does nothing unless the stored index points at a member still in the list.
        if (this.m_Data_ListIndex < 0 || this.m_Data_ListIndex >= this.m_WorkData.m_MemberList.Count)
        {
            return;
        }
        // The id is read when the tap happens, not when the panel was filled. If the list changed
        // in between, the id belongs to whoever now holds that index.
        long tmp_user_id = this.m_WorkData.m_MemberList[this.m_Data_ListIndex].m_UserId;
        this.m_CallBack.Req_UserInfo(tmp_user_id);
    }

}
