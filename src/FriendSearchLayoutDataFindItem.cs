
/// <summary>
/// One found-player row: name, marks, last play time, weapon panel and the request or cancel
/// button, all filled from the shared work data.
/// </summary>
public class FriendSearchLayoutDataFindItem : IComDispLayoutDataInterface
{
    /// <summary>
    /// Name under which InitStart registers this layout with the layout item collector.
    /// </summary>
    public const string s_MyClassName = "FriendSearchLayoutDataFindItem";

    /// <summary>
    /// Created in the constructor. Every interface method forwards to it, and all the widget
    /// handles below come from its Create calls in InitStart.
    /// </summary>
    private LayoutScreen m_LayoutScreen = null;

    /// <summary>
    /// Gets the info, request and cancel presses. The same object is also handed to the weapon and
    /// character panel.
    /// </summary>
    private IFriendSearchLayoutDataFindItem m_CallBack = null;
    /// <summary>
    /// Shared search state. This class only reads it, each time SetDisp(true) runs, so it shows
    /// whatever the search last wrote there.
    /// </summary>
    private FriendSearchTool.FriendSearchWorkData m_WorkData = null;

    /// <summary>
    /// Sub layout for the weapon panel. SetDisp shows it with the work data's weapon parameters or
    /// hides it with null.
    /// </summary>
    private LayoutDataWeaponAndChara m_LayoutData_WeaponAndChara = null;

    /// <summary>
    /// Handles from here down are filled only by InitStart. SetDisp uses them without null checks,
    /// so InitStart must have run before SetDisp is called in either direction.
    /// </summary>
    private LayoutAbsolute m_Root_LayoutAbsolute = null;
    private LayoutImageView m_Bg_LayoutImageView = null;
    private LayoutTextView m_UserName_LayoutTextView = null;
    private LayoutImageView m_UnionMark_LayoutImageView = null;
    private LayoutImageView m_FriendMark_LayoutImageView = null;
    private LayoutImageButton m_Yes_LayoutImageButton = null;
    private LayoutImageButton m_No_LayoutImageButton = null;
    private LayoutImageButton m_Cancel_LayoutImageButton = null;
    private LayoutImageButton m_App_LayoutImageButton = null;
    private LayoutTextView m_LastLoginDate_Label_LayoutTextView = null;
    private LayoutTextView m_LastLoginDate_Value_LayoutTextView = null;
    private LayoutImageButton m_Info_LayoutImageButton = null;
    private LayoutImageButton m_ListItem_LayoutImageButton = null;

    public FriendSearchLayoutDataFindItem(FriendSearchTool.FriendSearchWorkData a_workdata, IFriendSearchLayoutDataFindItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        // The widget fields start out empty so SetFinish and InitStart can run before any layout
        // is built.
        InitSetFinishClear();

        // The screen is named after the full type name and gets the touch manager, so its buttons
        // can receive touches.
        m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        // SetLayer below passes the same second argument, so a later layer change keeps this
        // pairing.
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        m_CallBack = a_callback;

        m_LayoutData_WeaponAndChara = null;
        // The panel gets the same work data, callback, layer, collector and touch manager as this
        // item, so both draw on the same layer from the same data.
        m_LayoutData_WeaponAndChara = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
        // The weapon and character panel is a sub layout under the slot unit node and gets the
        // same work data and callbacks.
        m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara, null,null, "sel_list_slot_unit");

        // Collector events are routed to CollectorEventCallBack, which accepts every event without
        // acting on it.
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
    }

    /// <summary>
    /// Passes each of the thirteen handle fields to InstanceDeleter.SetFinish. It runs in the
    /// constructor, at the start of InitStart and after SetFinish. The release button and the two
    /// unnamed absolutes have no field, so they are not touched here.
    /// </summary>
    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_UserName_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_UnionMark_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_FriendMark_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_Yes_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_No_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_Cancel_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_App_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_LastLoginDate_Label_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_LastLoginDate_Value_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);
    }

    /// <summary>
    /// Exposes the underlying screen to code that needs to work with it directly.
    /// </summary>
    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }

    //IComDispLayoutDataInterface
    public void SetFinish()
    {
        // The screen is finished first, and the handles that point into it are released after.
        m_LayoutScreen.SetFinish();
        InitSetFinishClear();
    }

    //IComDispLayoutDataInterface
    public void SetInput(bool a_flag)
    {
        m_LayoutScreen.SetInput(a_flag);
    }
    public void SetMustDisableEvent(bool a_flag)
    {
        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }

    //IComDispLayoutDataInterface
    public void InitStart()
    {
        // Widgets from a previous start are released before this start builds them again.
        InitSetFinishClear();

        // Loads the "sel_list_sub_friend_layout" layout. The pack and uv-list arrays pair by
        // position: "sel_list_pack" with "sel_list_pack_uvlist", and "common_unit_pack" with
        // "common_unit_pack_uvlist".
        m_LayoutScreen.InitStart("sel_list_sub_friend_layout",new string[] { "sel_list_pack", "common_unit_pack" }, new string[] { "sel_list_pack_uvlist" ,"common_unit_pack_uvlist" }, LayoutScreen.GuiType.Off);
        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        // Root node of the row, created enabled. SetDisp toggles it as the whole-row switch.
        m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null,null,null,"sel_list_sub_friend",true);

        // The background is created disabled. SetDisp gives it a texture first and only then
        // enables it.
        m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null,"sel_list_sub_friend","parts_sel_list_fr",false);

        // Name text, union mark and friend mark all sit under "sel_list_set_friend_00".
        m_UserName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_00", "tx_fr_name", true);
        m_UnionMark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_friend_00","icon_sel_list_union", true);
        m_FriendMark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null,"sel_list_set_friend_00","icon_sel_list_friend", true);

        // Yes and No have no callback and SetDisp always hides them, so this screen never answers
        // requests through them.
        m_Yes_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_yes", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "YES");
        m_No_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_no", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "NO");
        // Cancel plays the WINDOW_LACK sound and calls cbButtonFriendRequestCancel. Apply below
        // plays YES and calls cbButtonFriendRequest.
        m_Cancel_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_cancel", "btn", true, cbButtonFriendRequestCancel, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), "REQUESTCANCEL");
        m_App_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_app", "btn", true, cbButtonFriendRequest, new CallBackSoundData(ComSound.eSeList.YES), "REQUEST");
        // The release button starts disabled, and no field keeps a handle to it, so SetDisp never
        // turns it on.
        m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_release", "btn", false, cbButtonFriendRequest, new CallBackSoundData(ComSound.eSeList.YES), "RELEASE");
        // Label and value for the last play time sit under "sel_list_set_friend_01". SetDisp fills
        // the label with a fixed format and the value with m_LastUpdateTime.
        m_LastLoginDate_Label_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_01", "tx_play_time_hd", true);
        m_LastLoginDate_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_01", "tx_play_time", true);
        // The info button is the only button SetDisp makes active on every display.
        m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_info", "btn", true, cbButtonInfo, new CallBackSoundData(ComSound.eSeList.YES), "INFO");

        // The list-item button has no callback, and SetDisp always turns it off.
        m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_s", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM");
        // This node and "sel_list_set_skill_all" below are created disabled, and no field holds
        // them, so nothing in this class enables them.
        m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_set_friend_02", false);

        m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_set_skill_all", false);
    }

    //IComDispLayoutDataInterface
    public bool IsInitNow()
    {
        // Callers poll this after InitStart until it reports false; ContMain ends the init phase.
        return m_LayoutScreen.IsInitNow();
    }

    //IComDispLayoutDataInterface
    public void DisableStart(bool a_fadeout, int a_delay_count)
    {
        // The fade flag and delay count pass straight through. ContMain closes the phase once
        // IsDisableNow is reached.
        m_LayoutScreen.DisableStart(a_fadeout,a_delay_count);
    }

    //IComDispLayoutDataInterface
    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }

    //IComDispLayoutDataInterface
    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }

    //IComDispLayoutDataInterface
    public void ContMain(bool a_uic_flag)
    {
        // The flag is copied once and passed on unchanged to m_LayoutScreen.ContMain at the end.
        bool uic_flag = a_uic_flag;

        bool call_back_flag = false;
        // Returns the current phase and sets call_back_flag by reference. The switch below reads
        // both.
        LayoutScreen.ContMainState render_state = m_LayoutScreen.GetContMainState(ref call_back_flag);
        switch (render_state)
        {
        case LayoutScreen.ContMainState.InitNow:
            {
                // Init and disable are only marked finished once the screen no longer reports a
                // callback still running.
                if (call_back_flag == false)
                {
                    m_LayoutScreen.SetContMainState_EndInit();
                }
            }
            break;
        case LayoutScreen.ContMainState.DisableNow:
            {
                if (call_back_flag == false)
                {
                    m_LayoutScreen.SetContMainState_EndDisable();
                }
            }
            break;
        // Nothing changes per frame while shown. The row only changes when SetDisp is called
        // again.
        case LayoutScreen.ContMainState.DispNow:
            {
            }
            break;
        }

        // Runs in every phase, after any end-of-init or end-of-disable mark set above.
        m_LayoutScreen.ContMain(uic_flag, true);
    }
    //IComDispLayoutDataInterface
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        // Returns true for any event name and value.
        return true;
    }

    //IComDispLayoutDataInterface
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        // Same layer call as in the constructor. The weapon panel is not given the new layer here.
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    //IComDispLayoutDataInterface
    public void SetDisp(bool a_disp)
    {
        if (a_disp == false)
        { //OFF
            m_LayoutScreen.SetDispOff();
        }
        else
        { //ON
            if (m_LayoutScreen.SetDisp() == true)
            {
            }
        }

        // Contents are refilled from the work data on every show, so a new search result appears
        // after the next SetDisp(true).
        if (a_disp == true)
        {
            m_Root_LayoutAbsolute.SetEnable(true);

            // Reference to the work data's weapon parameters. It feeds the background choice and
            // the weapon panel below.
            LayoutParam_WeaponAndChara param_WAC = m_WorkData.m_Param_WAC;

            // A negative weapon master id means no weapon; 10 is then passed as the rarity for the
            // background.
            if(param_WAC.m_WeaponMasterId>=0)
            {
                // Passes the weapon's rarity to the shared "parts_sel_list_fr_xxx" UV data. For
                // example, weapon id 12 with rarity 4 passes 4, while id -1 passes 10 whatever the
                // rarity.
                m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), param_WAC.m_Weapon_Rarity, true);
            }
            else
            {
                m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"),10, true);
            }
            m_Bg_LayoutImageView.SetEnable(true);

            m_UserName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", m_WorkData.m_UserName);
            // The union and friend marks follow their flags separately, so both can show at once.
            m_UnionMark_LayoutImageView.SetEnable(m_WorkData.m_IsMyUnionMember);
            m_FriendMark_LayoutImageView.SetEnable(m_WorkData.m_IsFriend);

            // A pending request shows only Cancel; otherwise a non-friend shows only Apply; a
            // friend with no pending request shows neither.
            bool cannel_button_enable = false;
            bool add_button_enable = false;
            // Trace: if m_IsFriendRequest is false and m_IsFriend is false, only add_button_enable
            // becomes true, so only Apply is active.
            if (m_WorkData.m_IsFriendRequest == true)
            {
                cannel_button_enable = true;
            }
            else if (m_WorkData.m_IsFriend == false)
            {
                add_button_enable = true;
            }

            m_Yes_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
            m_No_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null); ;
            // Each flag is passed as all three arguments, so enable, parent-absolute enable and
            // active state move together for that button.
            m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(cannel_button_enable, cannel_button_enable, cannel_button_enable, null);
            m_App_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(add_button_enable, add_button_enable, add_button_enable, null);

            m_LastLoginDate_Label_LayoutTextView.SetTextFormat(true, "TextFormat_Text_LastPlayTime");
            m_LastLoginDate_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_OldDate", m_WorkData.m_LastUpdateTime);

            m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            // Turned off like Yes and No, matching its missing callback.
            m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);

            // The weapon panel shows the weapon level only, taken from the same work data.
            m_LayoutData_WeaponAndChara.SetDisp(true, param_WAC, LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly);
        }
        else
        {
            // On hide, the texts are set to "---" so old values are not shown on the next display.
            m_Root_LayoutAbsolute.SetEnable(false);
            m_UserName_LayoutTextView.SetTextFormat(true, "---");
            m_LastLoginDate_Label_LayoutTextView.SetTextFormat(true, "---");
            m_LastLoginDate_Value_LayoutTextView.SetTextFormat(true, "---");
            
            // Hidden with a null parameter and ViewType.None, the counterpart of the
            // WeaponLevelOnly show above.
            m_LayoutData_WeaponAndChara.SetDisp(false, null, LayoutDataWeaponAndChara.ViewType.None);
        }
    }

    /// <summary>
    /// Each button handler forwards to the callback with no arguments. None of them reads or
    /// changes the work data.
    /// </summary>
    private void cbButtonInfo()
    {
        m_CallBack.Req_Info();
    }
    private void cbButtonFriendRequest()
    {
        m_CallBack.Req_FriendRequest();
    }
    private void cbButtonFriendRequestCancel()
    {
        m_CallBack.Req_FriendRequestCancel();
    }
};
