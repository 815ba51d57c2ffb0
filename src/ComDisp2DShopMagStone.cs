
/// <summary>
/// Shows a small confirm window with an item icon, a message and decide/cancel buttons. InitStart
/// allocates view arrays, marks the window as shown and requested, and InitFlashData reads the
/// layout XML, binds the texture atlas, finds views by ID and wires decide/cancel to callbacks
/// through a UIC manager. ContMain runs every frame: it syncs layout visibility with m_DispReq,
/// feeds the mouse position on PC, updates input while shown and always updates and draws the
/// layout. Cancel clears m_DispReq, so the next frame hides the window. GetInputButton reports the
/// recorded button only once the window is hidden, and SetInputButtonClear resets it.
/// </summary>
public class ComDisp2DShopMagStone
{
    /// <summary>
    /// Values double as indices into m_AbLayout and rows of FlashUiPath3, and as the input result;
    /// DECIDE and CANCEL also index the callback array, and NUM (8) sizes m_AbLayout.
    /// </summary>
    public enum eAbLayout
    {
        NONE = -1,

        BUTTON_DECIDE = 0,
        BUTTON_CANCEL,
        BUTTON_OK,
        BUTTON_EXIT,
        
        BUTTON_SRCH_START,
        BUTTON_SRCH_INPUT,
        BUTTON_SELECT1_1,

        ICON_ITEM,

        NUM
    }
    private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP;
    Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CEN_TOP;
    eAbLayout m_InputType = eAbLayout.NONE;

    /// <summary>
    /// Order must match FlashUiPath in InitFlashData; NUM (5) sizes both m_ViewText and m_TextData.
    /// </summary>
    private enum eViewText
    {
        ALART_TEXT = 0,
        SEARCH_TERMS,
        SEARCH_INPUT,
        SELECT1_1,

        ITEM_TEXT,

        NUM
    }

    private enum eViewImage
    {
        ITEM_ICON = 0,

        NUM
    }

    private enum eAccessStep
    {
        NONE = 0,
        START,
        WAIT,
        AFTER,

        NUM
    }

    //UI用
    private FontObject.PrefabObject m_PrefabFont;

    private Layout m_LayoutBase;
    private UICManager m_UicManagerBase;

    private TextView[] m_ViewText;
    private ImageView[] m_ViewImage;
    private AbsoluteLayout[] m_AbLayout;
    private EditTextView m_ViewEditText;
    
    //状態系
    private eAccessStep m_AccessStep;

    /// <summary>
    /// Parallel to m_ViewText, indexed by eViewText.
    /// </summary>
    string[] m_TextData;

    //データ系
    int m_CntDisp;
    bool m_DispFg;
    bool m_DispReq;

    //==データアクセス

    public ComDisp2DShopMagStone()
    {
    }

    public bool DispFg
    {
        get { return m_DispFg; }
    }

    public void InitStart()
    {
        // Guarded so a second call while shown does not rebuild; both flags are set before
        // building, so the first ContMain finds flag and request equal and keeps the window shown.
        if (m_DispFg == false)
        {
            m_LayoutBase = new Layout();
            m_UicManagerBase = new UICManager();

            m_ViewText = new TextView[(int)eViewText.NUM];
            m_ViewImage = new ImageView[(int)eViewImage.NUM];
            m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];

            m_TextData = new string[(int)eViewText.NUM];

            m_InputType = eAbLayout.NONE;

            m_DispFg = true;
            m_DispReq = true;

            m_CntDisp = 0;

            m_PrefabFont = SystemManager.Instance.FontPrefab;


            // The text comes from COMMON message 0 with the literal as its argument; it is applied
            // to the view only after InitFlashData has looked the views up.
            m_TextData[(int)eViewText.ITEM_TEXT] = ComMessage.GetText(ComMessage.eMesData.COMMON, 0, new object[] {
                "月晶ショップ\n月晶を１０個購入しますか？\n(デバッグ入手)"
            });

            // Must follow the array allocation and font lookup above, since it fills those arrays
            // and uses m_PrefabFont.
            InitFlashData();

            m_ViewText[(int)eViewText.ITEM_TEXT].Text = m_TextData[(int)eViewText.ITEM_TEXT];

            // Item number to item ID, then item param 2 to an icon ID; the icon table is indexed
            // from zero, so icon ID 1 selects entry 0.
            int TmpItemId = (int)ParamCommon.GetItemIdFromItemNo(10001);//月晶ID
            int TmpIconId = (int)ParamCommon.GetItemFromItemId(TmpItemId).GetParam(2);
            m_ViewImage[(int)eViewImage.ITEM_ICON].SetTexture(ComDisp2DMain.Instance.TexUVDataItemIcon[TmpIconId - 1], false);//ショップ用
        }
    }

    public void SetFinish()
    {
        // Guarded on m_LayoutBase, so repeated calls do nothing; clearing m_DispFg lets InitStart
        // build again.
        if (m_LayoutBase != null)
        {
            m_LayoutBase.Destroy();
            m_LayoutBase.ClearList();
            m_UicManagerBase.Clear();

            m_LayoutBase = null;
            m_UicManagerBase = null;

            m_ViewText = null;
            m_AbLayout = null;

            m_DispFg = false;
        }
    }

    public void InitFlashData()
    {
        // Indexed by eViewText; the loop below runs over m_ViewText.Length, so the count here must
        // equal eViewText.NUM.
        string[] FlashUiPath = new string[]{
            "alart_text",
            "search_terms_exam",
            "tx_view_srch_term",
            "tx_select_name",
            "tx_item_exam"
        };

        string[] FlashUiPath2 = new string[] {
            "com_item_ico_001"
        };

        // Each row holds a view ID and a second name passed to BaseUIC, in eAbLayout order; only
        // the first two rows get a BaseUIC, so the null in the last row is only used for the view
        // lookup.
        string[,] FlashUiPath3 = new string[,]{
            {"btn_yes_0", "btn_s04_01"},
            {"btn_no_0", "btn_s04_02"},
            {"btn_ok_0", "btn_s04"},
            {"btn_close_0", "btn_00_6"},
            {"btn_srch_start", "btn_s04_2"},
            {"btn_srch_input", "btn_03"},
            {"btn_select1", "btn_sel"},
            {"item_exam", null}
        };

        //Managerの生成
        BaseUIC.UICEventerCall[] TmpFlashUiCall = new BaseUIC.UICEventerCall[]{
                new BaseUIC.UICEventerCall(ContCbButtonDecide),
                new BaseUIC.UICEventerCall(ContCbButtonCancel)
        };

        //レイアウトデータを生成
        m_LayoutBase.FontPrefab = m_PrefabFont;
        // The font layer depth is taken from m_Layer before the XML is read.
        m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));
        m_LayoutBase.ReadXmlWithCache("Layout/layout/win_alart/win_common_s_layout");

        // The atlas texture and its UV list are combined into one TexUVList and bound to the whole
        // layout.
        TextureChain TmpTextureChain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/win_alart_pack"));

        TexUVList TmpTexUVData = new TexUVList();
        TmpTexUVData.InitTex(
            "Layout/tex/win_alart_pack_uvlist",
            TmpTextureChain
        );
        m_LayoutBase.SettingTexture(TmpTexUVData);

        m_LayoutBase.SetDrawLayer(m_Layer);
        m_LayoutBase.SetDisp(true);

        int i;

        for (i = 0; i < m_ViewText.Length; i++)
        {
            // Each ID must resolve to a TextView, because the result of the as-cast is used
            // without a null check.
            m_ViewText[i] = m_LayoutBase.FindViewFromId(FlashUiPath[i]) as TextView;
            m_ViewText[i].DrawMode = ViewBase.EDrawMode.sprite;
            m_ViewText[i].enabled = true;
        }

        for (i = 0; i < m_ViewImage.Length; i++)
        {
            m_ViewImage[i] = m_LayoutBase.FindViewFromId(FlashUiPath2[i]) as ImageView;
        }

        for (i = 0; i < m_AbLayout.Length; i++)
        {
            m_AbLayout[i] = m_LayoutBase.FindViewFromId(FlashUiPath3[i, 0]) as AbsoluteLayout;
        }


        // The search edit box is found separately and set to GUI drawing; SetDispStart keeps it
        // disabled.
        m_ViewEditText = m_LayoutBase.FindViewFromId("tx_input_srch_term") as EditTextView;
        m_ViewEditText.GuiTextField = true;
        m_ViewEditText.DrawMode = ViewBase.EDrawMode.gui;



        // Only rows 0 and 1 (decide, cancel) become touch controls, each firing its callback on
        // release inside the button.
        for (i = 0; i < TmpFlashUiCall.Length; i++)
        {
            BaseUIC TmpBaseUic = new BaseUIC(m_LayoutBase, FlashUiPath3[i, 0], FlashUiPath3[i, 1]);
            TmpBaseUic.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, TmpFlashUiCall[i]);
            m_UicManagerBase.AddUIC(TmpBaseUic);
        }

        /*
         * 一定間隔CallBack
         * Flame関係
         */

        m_UicManagerBase.SetDelayCallbackFrm(6);


        // The root layout is registered after all controls are added, and input is enabled last.
        m_UicManagerBase.AddRootLayout(m_LayoutBase, 0);
        m_UicManagerBase.InputEnable = true;

        // Leaves the window in its start state: texts cleared, only decide, cancel and the item
        // icon enabled.
        SetDispStart();
    }

    private void SetTextDataClear()
    {
        for (int i = 0; i < m_ViewText.Length; i++)
        {
            m_ViewText[i].Text = string.Empty;
        }

        m_ViewEditText.Text = string.Empty;
    }

    //メインモード画面設定
    private void SetDispStart()
    {
        SetTextDataClear();

        // Everything is disabled first, so only the three buttons enabled below are active.
        for (int i = 0; i < m_AbLayout.Length; i++)
        {
            m_AbLayout[i].enabled = false;
        }

        m_ViewEditText.enabled = false;

        m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true;
        m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true;
        m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true;
    }

    private void ContCbButtonDecide()
    {
        // The window stays shown after decide, because only cancel clears m_DispReq.
        m_InputType = eAbLayout.BUTTON_DECIDE;
        m_AccessStep = eAccessStep.START;
        ComSound.SetOk();
    }

    private void ContCbButtonCancel()
    {
        m_InputType = eAbLayout.BUTTON_CANCEL;
        ComSound.SetCancel();
    }

    private void ChkDispClear()
    {
        // Runs every shown frame; dropping m_DispReq makes the next ContMain hide the layout and
        // clear m_DispFg.
        if (m_InputType == eAbLayout.BUTTON_CANCEL)
        {
            m_DispReq = false;
        }
    }

    //アクセス方面
    private void ContAccessMain()
    {
    }

    //Main
    public void ContMain()
    {
        ContAccessMain();

        // Visibility changes only when the flag and the request differ, so SetDisp is not called
        // again each frame.
        if (!m_DispReq) {
            if (m_DispFg)
            {
                m_LayoutBase.SetDisp(false);

                m_DispFg = false;
            }
        } else {
            if (!m_DispFg)
            {
                m_LayoutBase.SetDisp(true);

                m_DispFg = true;
            }
        }

        // Counts ContMain frames since InitStart reset it to 0.
        Utility.AddCount(ref m_CntDisp, 1);

        if (!m_DispFg) { }
        else
        {
            // On PC the mouse position is passed for hover handling before the control update.
            if (AppEnv.ChkPc())
            {
                int x, y;
                TouchManager.Instance.GetMousePos(out x, out y);
                m_UicManagerBase.SetCursorOverPos(x, y);
            }

            ChkDispClear();

            // Control updates, and so button callbacks, happen only while shown.
            m_UicManagerBase.Update(true, true);
        }

        // Update and draw run every frame, even when hidden, so InitStart must have created the
        // layout first.
        m_LayoutBase.UpdateAll();
        m_LayoutBase.Draw();
    }

    public eAbLayout GetInputButton()
    {
        // Example: after cancel, ChkDispClear drops the request, the next ContMain hides the
        // window, and from then on this returns BUTTON_CANCEL; while shown it returns NONE.
        return (!m_DispFg) ? m_InputType : eAbLayout.NONE;
    }

    public void SetInputButtonClear()
    {
        // Resets the recorded button so a later GetInputButton does not report the same choice
        // again.
        m_InputType = eAbLayout.NONE;
    }
}
