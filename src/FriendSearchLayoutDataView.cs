
/// <summary>
/// The search screen: the player's own ID, the ID input, the search button, the result text and the
/// found item.
/// </summary>
public class FriendSearchLayoutDataView : IComDispLayoutDataInterface
{
    /// <summary>
    /// Name under which InitStart registers this screen with the collector. It is also given to the
    /// return button.
    /// </summary>
    public const string s_MyClassName = "FriendSearchLayoutDataView";

    private LayoutScreen m_LayoutScreen = null;

    /// <summary>
    /// One object serves this view's callback and is also handed to the find item and the return
    /// button, so it has to take their requests too.
    /// </summary>
    private IFriendSearchLayoutDataView m_CallBack = null;
    /// <summary>
    /// Shared with the find item. cbButtonSearch writes m_OpenUserId into it, and SetDisp reads the
    /// result fields from it.
    /// </summary>
    private FriendSearchTool.FriendSearchWorkData m_WorkData = null;

    /// <summary>
    /// Row for the found player. SetDisp and cbButtonSearch show or hide it.
    /// </summary>
    private FriendSearchLayoutDataFindItem m_LayoutData_FindItem = null;
    /// <summary>
    /// Back button layout. It is shown and hidden only from SetDisp.
    /// </summary>
    private LayoutDataReturnButton m_LayoutData_ReturnButton = null;

    private LayoutImageButton m_Search_LayoutImageButton = null;
    /// <summary>
    /// Edit field that displays the player's own ID. ContMain puts the ID back whenever the field's
    /// text changes.
    /// </summary>
    private LayoutEditTextView m_MyID_LayoutEditTextView = null;
    private LayoutEditTextView m_SearchID_LayoutEditTextView = null;

    private LayoutAbsolute m_FindItem_LayoutAbsolute = null;
    /// <summary>
    /// Shows m_ResultTextFormat or "---" when no player is shown.
    /// </summary>
    private LayoutTextView m_Result_LayoutTextView = null;

    public FriendSearchLayoutDataView(FriendSearchTool.FriendSearchWorkData a_workdata, IFriendSearchLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        InitSetFinishClear();

        m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        m_CallBack = a_callback;

        // Collector events go to CollectorEventCallBack, which accepts them all.
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);

        m_LayoutData_FindItem = null;
        // Built with the same work data, so after a search it reads the same player fields this
        // view checks.
        m_LayoutData_FindItem = new FriendSearchLayoutDataFindItem(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
        // The found item sits under the sel_list_sub_friend node, the same node InitStart builds
        // as m_FindItem_LayoutAbsolute.
        m_LayoutScreen.AddSubLayout(false, m_LayoutData_FindItem, null, null, "sel_list_sub_friend");

        m_LayoutData_ReturnButton = null;
        // Back-type return button, tagged with this class's name.
        m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
        // Hosted under "btn_comonn_hd_bt_home", a node InitStart creates enabled as its last step.
        m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, null, "btn_comonn_hd_bt_home");
    }

    /// <summary>
    /// Releases only this view's five handles. Sub layouts keep their own.
    /// </summary>
    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_Search_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_MyID_LayoutEditTextView);
        InstanceDeleter.SetFinish(ref m_SearchID_LayoutEditTextView);
        InstanceDeleter.SetFinish(ref m_FindItem_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_Result_LayoutTextView);
    }

    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }

    //IComDispLayoutDataInterface
    public void SetFinish()
    {
        // The screen is finished before the handles into it are released.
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
        InitSetFinishClear();

        // Single pack paired with its uv list, with GuiType.On where the find item uses Off.
        m_LayoutScreen.InitStart("src_fr_layout", new string[] { "src_fr_pack" }, new string[] { "src_fr_pack_uvlist" }, LayoutScreen.GuiType.On);
        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        // The search button's only action is cbButtonSearch.
        m_Search_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_src_fr_src", "btn", true, cbButtonSearch, new CallBackSoundData(ComSound.eSeList.YES), "SEARCH");
        m_MyID_LayoutEditTextView = m_LayoutScreen.CreateLayoutEditTextView(null, null, null, "tx_src_fr_id_1", true);
        // Both ID fields allow one line of at most 8 characters.
        m_MyID_LayoutEditTextView.SetOneLineMode(8);
        m_SearchID_LayoutEditTextView = m_LayoutScreen.CreateLayoutEditTextView(null, null, null, "tx_src_fr_id_2", true);
        m_SearchID_LayoutEditTextView.SetOneLineMode(8);

        // Created enabled. SetDisp enables it again on each show.
        m_FindItem_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_sub_friend", true);
        m_Result_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_src_fr_result", true);

        // Created without a handle, only so the return button has its node.
        m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "btn_comonn_hd_bt_home", true);
    }

    //IComDispLayoutDataInterface
    public bool IsInitNow()
    {
        // Poll after InitStart until false. ContMain ends the phase once no callback is pending.
        return m_LayoutScreen.IsInitNow();
    }

    //IComDispLayoutDataInterface
    public void DisableStart(bool a_fadeout, int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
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
        bool uic_flag = a_uic_flag;

        bool call_back_flag = false;
        // Returns the phase and whether a callback is still running. Phases end only when that
        // flag is false.
        LayoutScreen.ContMainState render_state = m_LayoutScreen.GetContMainState(ref call_back_flag);
        switch (render_state)
        {
        case LayoutScreen.ContMainState.InitNow:
            {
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
        case LayoutScreen.ContMainState.DispNow:
            {
                // The own-ID field is shown as an edit field, so any change is overwritten with
                // ComUser.OpenId straight away.
                if (m_MyID_LayoutEditTextView.IsChange() == true)
                {
                    // The text is put back and then converted, so the displayed value always comes
                    // from ComUser.OpenId.
                    m_MyID_LayoutEditTextView.SetText(ComUser.OpenId);
                    m_MyID_LayoutEditTextView.ConvertText();
                }

                bool ctrl_flag = false;
                if (m_SearchID_LayoutEditTextView.IsChange() == true)
                {
                    // Conversion happens before the text is read for upper-casing. For example,
                    // typed "ab12cd34" becomes "AB12CD34".
                    m_SearchID_LayoutEditTextView.ConvertText();
                    // The search ID is forced to upper case after every edit, so lower-case input
                    // still reaches the search as upper case.
                    m_SearchID_LayoutEditTextView.SetText(m_SearchID_LayoutEditTextView.GetText().ToUpper());
                    // The button state is recomputed only on frames where the field changed.
                    // Otherwise it keeps its last state.
                    ctrl_flag = true;
                }

                if(ctrl_flag == true)
                {
                    // The search button is only active while the field has text; otherwise it
                    // stays visible but inactive.
                    if(m_SearchID_LayoutEditTextView.GetTextLength()>0)
                    {
                        m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
                    }
                    else
                    {
                        m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
                    }
                }
            }
            break;
        }
        // Runs in every phase, after the per-state work above.
        m_LayoutScreen.ContMain(uic_flag, true);
    }
    //IComDispLayoutDataInterface
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        // Accepts any event without acting on it.
        return true;
    }

    //IComDispLayoutDataInterface
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        // Changes only this screen's layer, with the same second argument as the constructor.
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

        if (a_disp == true)
        {
            // Each display starts with the search button inactive and the input empty, matching
            // the empty-field rule in ContMain.
            m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true,true,false,null);

            // Filled on show and again by ContMain after edits, so the field always ends up
            // holding the player's own ID.
            m_MyID_LayoutEditTextView.SetText(ComUser.OpenId);
            m_SearchID_LayoutEditTextView.SetText(string.Empty);

            // Enables the host node, then lets the find item decide whether it shows.
            m_FindItem_LayoutAbsolute.SetEnable(true);
            if (m_LayoutData_FindItem != null)
            {
                // A non-null m_OpenUserId shows the found player; otherwise the result text shows
                // m_ResultTextFormat, or "---" when that is null.
                if (m_WorkData.m_OpenUserId != null)
                {
                    m_LayoutData_FindItem.SetDisp(true);
                    m_Result_LayoutTextView.SetTextFormat(true, "---");
                }
                else
                {
                    m_LayoutData_FindItem.SetDisp(false);
                    if (m_WorkData.m_ResultTextFormat != null)
                    {
                        m_Result_LayoutTextView.SetTextFormat(true, m_WorkData.m_ResultTextFormat);
                    }
                    else
                    {
                        m_Result_LayoutTextView.SetTextFormat(true, "---");
                    }
                }
            }

            // On show the return button is turned on. On hide it is the only sub layout this
            // method hides explicitly.
            m_LayoutData_ReturnButton.SetDisp(true);
        }
        else
        {
            m_LayoutData_ReturnButton.SetDisp(false);
        }
    }

    private void cbButtonSearch()
    {
        // A null or empty text returns without doing anything, so pressing search with an empty
        // field sends nothing.
        string openuserid = m_SearchID_LayoutEditTextView.GetText();
        if (openuserid != null)
        {
            if (openuserid.Length > 0)
            {
                // The old result is hidden and the field cleared before the search is sent, so old
                // data is not shown during it; the ID to search goes out through m_OpenUserId.
                m_LayoutData_FindItem.SetDisp(false);
                m_SearchID_LayoutEditTextView.SetText(string.Empty, false);
                // This is the same field SetDisp checks to decide whether to show the find item,
                // so it is set before the request goes out.
                m_WorkData.m_OpenUserId = openuserid;
                // Called last, after the row is hidden and the ID stored, so the receiver finds
                // the ID in the shared work data.
                m_CallBack.Req_Search();
            }
        }
    }
};
