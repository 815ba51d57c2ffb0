// 「BombDora」ダイアログ「得点詳細」
public class BombDoraLayoutDataResultDialog : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "BombDoraLayoutDataResultDialog";

    LayoutScreen m_LayoutScreen;

    IBombDoraLayoutDataResultDialog m_CallBack;

	// ワーク用データ.
	BombDoraTool.BombDoraWorkData m_WorkData;

    // 決定ボタン
    LayoutImageButton m_Decide_LayoutImageButton;
    // 説明文
    LayoutTextView m_Guide_LayoutTextView;
    // タイトル文
    LayoutTextView m_Title_LayoutTextView;

    // ボムドーラー得点 : Base.
    LayoutAbsolute[] m_BombDora_Root_LayoutAbsolute;
    // ボムドーラー得点 : 名前.
    LayoutTextView [] m_BombDora_Name_LayoutTextView;
    // ボムドーラー得点 : 数量.
    LayoutTextView [] m_BombDora_Count_LayoutTextView;
    // ボムドーラー得点 : スプライト.
    LayoutImageView [] m_BombDora_LayoutImageView;

    public BombDoraLayoutDataResultDialog(BombDoraTool.BombDoraWorkData a_workdata, IBombDoraLayoutDataResultDialog a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
		m_WorkData = a_workdata;
        InitSetFinishClear();

        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
        m_CallBack = a_callback;

        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
    }

    /// <summary>
    /// Runs InstanceDeleter.SetFinish on every widget reference, including the five-slot arrays. It
    /// is called from the constructor, SetFinish and InitStart, so each InitStart rebuilds the
    /// widgets from a cleared state.
    /// </summary>
    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_Decide_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_Guide_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Title_LayoutTextView);

        InstanceDeleter.SetFinish(ref m_BombDora_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_BombDora_Name_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_BombDora_Count_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_BombDora_LayoutImageView);
    }

    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }

    public void SetFinish()
    {
        // The screen is finished first and the widget references are cleared afterwards.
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
        // Loads the dialog layout with its pack and UV list. The widgets created below look up
        // their parts in this layout, so this call must come first.
        m_LayoutScreen.InitStart("win_alart_bom2_layout", new string[]{
            "win_alart_pack",
        }, new string[]{
            "win_alart_pack_uvlist",
        }, LayoutScreen.GuiType.Off);

        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
        // Tapping the OK button runs cbButtonDecide, which forwards the press to the owner's
        // callback.
        m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_ok", "btn_s04", true, cbButtonDecide, new CallBackSoundData(ComSound.eSeList.NO), "DECIDE");

        m_Guide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_message_guide", true);
        m_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "parts_win_hd", "tx_win_hd", true);


        // Builds five result slots, named set_bom_get_1 through set_bom_get_5. This array must be
        // filled before the loops below, because every name, count and icon widget is created
        // under the root of the same index.
        m_BombDora_Root_LayoutAbsolute = new LayoutAbsolute[5];
        for (int i = 0;i < m_BombDora_Root_LayoutAbsolute.Length;i++)
        {
            m_BombDora_Root_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "set_bom_get_" + (i+1).ToString(), true);
        }

        m_BombDora_Name_LayoutTextView = new LayoutTextView [5];
        for (int i = 0;i < m_BombDora_Name_LayoutTextView.Length;i++)
        {
            m_BombDora_Name_LayoutTextView[i] = m_LayoutScreen.CreateLayoutTextView(null, m_BombDora_Root_LayoutAbsolute[i], null, "tx_item_name", true);
        }
        m_BombDora_Count_LayoutTextView = new LayoutTextView [5];
        for (int i = 0;i < m_BombDora_Count_LayoutTextView.Length;i++)
        {
            m_BombDora_Count_LayoutTextView[i] = m_LayoutScreen.CreateLayoutTextView(null, m_BombDora_Root_LayoutAbsolute[i], null, "tx_item_count", true);
        }
        m_BombDora_LayoutImageView = new LayoutImageView [5];
        for (int i = 0;i < m_BombDora_LayoutImageView.Length;i++)
        {
            m_BombDora_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, m_BombDora_Root_LayoutAbsolute[i], null, "com_item_ico_001", true);
        }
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
        bool uic_flag = a_uic_flag;
        bool is_swap = false;
        // Each frame the screen reports its phase. While no swap is pending, an initialise or
        // disable phase is closed at once, so this dialog adds no waiting of its own before the
        // screen's ContMain runs.
        switch (m_LayoutScreen.GetContMainState(ref is_swap))
        {
        case LayoutScreen.ContMainState.InitNow:
            if (is_swap == false)
            {
                m_LayoutScreen.SetContMainState_EndInit();
            }
            break;
        case LayoutScreen.ContMainState.DisableNow:
            if (is_swap == false)
            {
                m_LayoutScreen.SetContMainState_EndDisable();
            }
            break;
        case LayoutScreen.ContMainState.DispNow:
            break;
        }
        m_LayoutScreen.ContMain(uic_flag, true);
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        // Accepts every collector event and returns true for each one.
        return true;
    }

	public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }

    /// <summary>
    /// SetDisp needs InitStart to have created the widgets, because it writes to them directly when
    /// showing.
    /// </summary>
    public void SetDisp(bool a_disp)
    {
        if (a_disp == false)
        {
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            if (m_LayoutScreen.SetDisp() == false)
            {
            }
        }

        if(a_disp)
        {
            // The button, guide and title are set up again on every show, so the text is refreshed
            // each time the dialog appears.
            m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_BombDora_ResultDialogGuide");
            m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_BombDora_ResultDialogTitle");


            // アイテム情報まとめ -------------------------------------(
            BombDoraTool.ProductItem[] itemarr = new BombDoraTool.ProductItem [m_BombDora_Root_LayoutAbsolute.Length];
            int [] itemarr_countarr = new int [itemarr.Length];
            for (int i = 0;i < itemarr.Length;i++)
            {
                itemarr[i] = null;
            }
            for (int i = 0;i < itemarr_countarr.Length;i++)
            {
                itemarr_countarr[i] = -1;
            }
            int itemcount = 0;
            // Worked example: the ids A, B, A, C give slot 0 = A with count 2, slot 1 = B with 1,
            // and slot 2 = C with 1. The stored ProductItem is the first entry seen for each id.
            for (int i = 0;i < m_WorkData.m_AutoFixList.Count;i++)
            {
                BombDoraTool.ProductItem pinfo = m_WorkData.m_AutoFixList[i];
                int wariate = -1;
                // Only the first itemcount slots are searched, since the slots from itemcount
                // onward are still null.
                for (int j = 0;j < itemcount;j++)
                {
                    if (itemarr[j].m_ItemId == pinfo.m_ItemId)
                    {
                        wariate = j;
                        break;
                    }
                }
                if (wariate < 0)
                {
                    // Once five distinct ids are held, an entry with a sixth id is skipped
                    // entirely. It is neither shown nor counted. Entries whose id is already held
                    // are still counted.
                    if (itemcount >= itemarr.Length)
                    {
                        continue;
                    }
                    wariate = itemcount;
                    itemcount++;
                    itemarr[wariate] = pinfo;
                    itemarr_countarr[wariate] = 0;
                }
                if (wariate < itemarr_countarr.Length)
                {
                    itemarr_countarr[wariate]++;
                }
            }

            // A slot is shown only if it received an item. For an empty slot, only its root is
            // disabled.
            for (int i = 0;i < m_BombDora_Root_LayoutAbsolute.Length;i++)
            {
                if (itemarr[i] != null)
                {
                    m_BombDora_Root_LayoutAbsolute[i].SetEnable(true);
                    m_BombDora_Name_LayoutTextView[i].SetEnable(true);
                    m_BombDora_Name_LayoutTextView[i].SetTextFormat(true, "TextFormat_Common_Simple_BombDoraName", itemarr[i].m_Name);
                    m_BombDora_Count_LayoutTextView[i].SetEnable(true);
                    m_BombDora_Count_LayoutTextView[i].SetTextFormat(true, "TextFormat_BombDora_ResultCount", (long)itemarr_countarr[i]);
                    m_BombDora_LayoutImageView[i].SetEnable(true);
                    
                    // The item id is narrowed to int to look up the item parameters. Its ICON_NO
                    // value is then used as the UV index into the shared com_item_ico_xxx texture.
                    ParamItem pitem = ParamCommon.GetItemFromItemId((int)itemarr[i].m_ItemId);
                    int uvid = pitem.GetParam(ParamItem.ICON_NO);
                    m_BombDora_LayoutImageView[i].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), uvid, true);
                }
                else
                {
                    m_BombDora_Root_LayoutAbsolute[i].SetEnable(false);
                }
            }
        }
        else
        {
        }
    }


    private void cbButtonDecide()
    {
		// The decide request goes to the callback object supplied at construction.
		m_CallBack.Req_Decide();
    }
}
