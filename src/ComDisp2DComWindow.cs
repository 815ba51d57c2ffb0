/*
 * Shows a modal common dialog built from a base layout nested inside an animated frame layout. It
 * covers a plain message, OK or close, yes/no, a two- or three-way choice, an auto-closing message
 * and text input. Callers queue it with one of the Set...DispReq methods, which fill staged text
 * slots and set m_DispReq. ContMain, called every frame, opens the dialog once BaseUICStaticFlag
 * reports the UI is not busy, runs the open and close animations, and closes it after SetEraseReq
 * clears the request. Button callbacks record the pressed button, ContUpdateMain turns that into a
 * close request, and GetInputButton reports the choice only after the window has fully closed.
 * InitStart must run before the first display, and OnGUI must be called so text-input windows can
 * draw and enforce their limits.
 */
using UnityEngine;

public class ComDisp2DComWindow
{
    // 定数.

    // 2D描画のデフォルトレイヤー.
    private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP;

    // 開閉アニメーションの秒数.
    private const float DISP_ANIME_SEC = 0.1f;

    // テキスト表示先.
    private enum eTextViewType
    {
        /// <summary>
        /// Each value indexes both m_TextView and m_TextData, and the rows of text_view in
        /// InitFlashData must stay in this order.
        /// </summary>
        CARD_SIDE     = 0,   // サイド.
        CARD_NAME     = 1,   // 名前.
        CARD_BOTTOM   = 2,   // 情報.
        LEFT          = 3,   // 左詳細.
        RIGHT         = 4,   // 右詳細.
        UP_LEFT       = 5,   // 左詳細(ルビ）.
        UP_RIGHT      = 6,   // 右詳細(ルビ）.
        CENTER        = 7,   // 中央表示.
        UP_CENTER     = 8,   // 中央表示(ルビ).
        INPUT_TEXT_WINDOW,   // 入力ダイアログのタイトル.
        INPUT_LINE_TEXT_WINDOW,   // 入力ダイアログのタイトル.
        SELECT2_1,           // 選択用ボタンのルビ.
        SELECT2_2,           // 選択用ボタンのルビ.
        SELECT3_1,           // 選択用ボタンのルビ.
        SELECT3_2,           // 選択用ボタンのルビ.
        SELECT3_3,           // 選択用ボタンのルビ.
        SELECT_TITLE,        // 選択窓のタイトル.
        BUTTON1,            // ボタンテキスト1.
        BUTTON2,            // ボタンテキスト2.
        NUM
    };

    // ダイアログウィンドウ用割り込みデータ.
    private enum eLayoutAnime
    {
        /// <summary>
        /// MAIN is the only layout drawn and animated. OFF and ON are loaded only so their states
        /// can serve as animation targets for MAIN.
        /// </summary>
        MAIN       = 0,
        OFF       ,
        ON        ,
        NUM       ,
    };

    // 入力テキスト情報.
    private enum eViewEditText
    {
        /// <summary>
        /// Values index m_ViewEditText. SetDispStart also uses them to index m_AbLayout, so this
        /// order must match eAbLayout.
        /// </summary>
        INPUT_TEXT = 0,
        INPUT_LINE_TEXT ,
        NUM             
    };

    // アブストラクトレイアウト一覧.
    private enum eAbLayout
    {
        INPUT_TEXT_WINDOW = 0,
        INPUT_LINE_TEXT_WINDOW ,
        NUM ,
    };

    // 「はい・いいえ」ウィンドウの種類.
    public enum eWindowType
    {
        /// <summary>
        /// Chooses which buttons and input views SetDispStart enables when the window opens.
        /// </summary>
        NORMAL_CLOSE = 0,   // 閉じる.
        NORMAL_OK,          // OK.
        NORMAL_SELECT,      // select.
        NORMAL_CLOSE_SEL    , // 閉じるセレクト.
        NORMAL_AUTO,
        INPUT_TEXT          , // 入力エリアあり.
        INPUT_LINE_TEXT     , // 入力エリアあり.1行。
        SELECT_BUTTON2,     // 選択ボタン2.
        SELECT_BUTTON3,     // 選択ボタン3.
        NUM                 ,
    };

    // 入力ボタン.
    public enum eInputType
    {
        /// <summary>
        /// NONE means no button has been pressed yet. EXIT through SELECT3_3 index m_AbButtonView,
        /// m_ButGrayOut and m_ButtonSeFlgList, which are all sized by NUM.
        /// </summary>
        NONE = -1,
        EXIT = 0,
        DECIDE,
        CANCEL,
        OK,
        SEARCH,
        SELECT2_1,     // 選択1.
        SELECT2_2,     // 選択2.
        SELECT3_1,     // 選択1.
        SELECT3_2,     // 選択2.
        SELECT3_3,     // 選択3.
        NUM             ,
        SELECT1_1,
    };
    

    // 武器情報カード.
    public enum eCardType
    {
        NONE = 0,
        WEAPON,
        ITEM,
        NUM,
    };

    // メンバ変数.
    private Render2DManager.eLayer m_Layer = DEFAULT_LAYER;     // 2Dレイヤー.
    private FontObject.PrefabObject m_PrefabFont1 = null;
    private FontObject.PrefabObject m_PrefabFont2 = null;
    /// <summary>
    /// Indexed by eLayoutAnime.
    /// </summary>
    private Layout[] m_LayoutAnime = null;                      // 割り込み情報.
    /// <summary>
    /// Added as a child of MAIN's "win_alart" view in InitFlashData, so it is drawn whenever MAIN
    /// draws.
    /// </summary>
    private Layout m_LayoutBase = null;                         // 描画するレイアウト情報.
    private UICManager m_UicManagerBase = null;                 // 描画するレイアウトのタッチマネージャ.
    private TextView[] m_TextView = null;                       // テキスト用View.
    private AbsoluteLayout[] m_AbButtonView = null;
    private AbsoluteLayout[] m_AbLayout = null;
    private EditTextView[] m_ViewEditText = null;               // 入力用エディットテキスト.
    /// <summary>
    /// Staged text per eTextViewType slot. It is copied into m_TextView only when display starts.
    /// </summary>
    private string[] m_TextData = null;
    private eWindowType m_WindowType = eWindowType.NORMAL_CLOSE;
    private eInputType m_InputType = eInputType.NONE;          // 入力ボタン.
    /// <summary>
    /// The animation state MAIN was last started toward. ContMain restarts the animation whenever
    /// this differs from m_LayoutAnimeStepReq.
    /// </summary>
    private eLayoutAnime m_LayoutAnimeStep = eLayoutAnime.OFF;
    private eLayoutAnime m_LayoutAnimeStepReq = eLayoutAnime.OFF;
    private string m_StartString = null;
    /// <summary>
    /// The last edit text that passed the width and height limits. It is restored when a newer edit
    /// breaks them.
    /// </summary>
    private string m_LimitLastOkString = null;
    /// <summary>
    /// For all three limits, -1 means no limit.
    /// </summary>
    private int m_LimitWidth = -1;
    private int m_LimitHeight = -1;
    private int m_LimitLength = -1;
    private int m_Difficult = 0;
    /// <summary>
    /// A true entry greys the button and makes its callback ignore presses. Every request method
    /// clears all entries.
    /// </summary>
    private bool[] m_ButGrayOut = null;
    private long m_WeaponId = -1;
    private int m_WeaponItemNo = -1;
    /// <summary>
    /// True from SetDispStart until the close animation has finished.
    /// </summary>
    private bool m_DispFg = false;
    /// <summary>
    /// The caller's wish to show the window. It is true from a request until SetEraseReq.
    /// </summary>
    private bool m_DispReq = false;
    /// <summary>
    /// Frames left before a NORMAL_AUTO window presses EXIT by itself.
    /// </summary>
    private int m_AutoCloseRest = -1;
    /// <summary>
    /// Set when SetAutoCloseRestSec receives zero or less, which stops the countdown.
    /// </summary>
    private bool m_AutoNotCloseFg = false;
    /// <summary>
    /// Per-button flag for whether its callback plays a sound. DefaultButtonSe resets every entry
    /// to true.
    /// </summary>
    private bool[] m_ButtonSeFlgList = null;

    // プロパティ.
    public bool DispFg
    {
        get { return m_DispFg; }
    }

    // プロパティ.
    public bool DispReq
    {
        get { return m_DispReq; }
    }
    
    // コンストラクタ.
    public ComDisp2DComWindow()
    {
        // Every per-slot array is sized by its enum's NUM, so only values 0 to NUM-1 are valid
        // indexes.
        m_LayoutAnime = new Layout[(int)eLayoutAnime.NUM];
        m_LayoutBase = new Layout(Layout.eCashClear.None);
        m_UicManagerBase = new UICManager();
        m_TextView = new TextView[(int)eTextViewType.NUM];
        m_AbButtonView = new AbsoluteLayout[(int)eInputType.NUM];
        m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];
        m_ViewEditText = new EditTextView[(int)eViewEditText.NUM];
        m_TextData = new string[(int)eTextViewType.NUM];
        m_ButGrayOut = new bool[(int)eInputType.NUM];
        m_ButtonSeFlgList = new bool[(int)eInputType.NUM];
        for (int i = 0; i < m_LayoutAnime.Length; i++)
        {
            m_LayoutAnime[i] = new Layout();
        }

        // フォントの受け取り.
        m_PrefabFont1 = SystemManager.Instance.FontPrefab;
        m_PrefabFont2 = SystemManager.Instance.ShadowFontPrefab;

        // Step OFF and request ON differ, so the first displayed frame starts the open animation.
        m_LayoutAnimeStep = eLayoutAnime.OFF;
        m_LayoutAnimeStepReq = eLayoutAnime.ON;
        DefaultButtonSe();
    }

    // デストラクタ.
    ~ComDisp2DComWindow()
    {
        m_TextData = null;
        m_ViewEditText = null;
        m_AbButtonView = null;
        m_AbLayout = null;
        m_TextView = null;
        m_UicManagerBase = null;
        m_LayoutBase = null;
    }

    // 初期起動開始.
    public void InitStart()
    {
        // Loads the layouts, finds all views and registers the buttons. SetDispStart indexes these
        // views, so this must run before the first display.
        InitFlashData();

    }

    // 終了.
    public void SetFinish()
    {
        // Restores all button sounds, destroys and clears every layout, clears the UI manager's
        // buttons, and drops both display flags.
        DefaultButtonSe();

        for (int i = 0; i < m_LayoutAnime.Length; i++)
        {
            m_LayoutAnime[i].Destroy();
            m_LayoutAnime[i].ClearList();
        }
        m_LayoutBase.Destroy();
        m_LayoutBase.ClearList();
        m_UicManagerBase.Clear();

        m_DispFg = false;
        m_DispReq = false;
    }

    // 更新.
    public void ContMain()
    {
        // Closed branch: opens only when a request is pending and the UI is not busy. SetDispStart
        // sets m_DispFg, so the drawing block below runs in the same frame.
        if (m_DispFg == false)
        {
            // 表示出来てない状態.
            if (m_DispReq != false)
            {
                // 表示リクエストが来ていれば表示.
                if (BaseUICStaticFlag.IsBusy() == false)
                {
                    // 表示開始.
                    SetDispStart();
                    // 開くアニメーションの開始.
                    m_LayoutAnimeStepReq = eLayoutAnime.ON;
                    m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
                    
                    ComSound.SetWindowOn();
                }
            }
        }
        else
        {
            // 表示されている状態.
            if (m_DispReq == false)
            {
                // Closing spans several frames. The first pass only sets the request to OFF, which
                // the block below turns into the close animation. Later passes wait until
                // CheckAnimation reports the animation done, then finish.
                if (BaseUICStaticFlag.IsBusy() == false)
                {
                    // 表示リクエストが来ていなければ終了処理.
                    if (m_LayoutAnimeStepReq == eLayoutAnime.OFF)
                    {
                        // 閉じるアニメーション完了.
                        if (m_LayoutAnime[(int)eLayoutAnime.MAIN].CheckAnimation() == false)
                        {
                            // 表示終了処理.
                            SetDispFinish();
                            // With m_DispFg now false, the update and drawing block below is
                            // skipped this frame.
                            m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(false);
                            m_DispFg = false;
                        }
                    }
                    else
                    {
                        m_LayoutAnimeStepReq = eLayoutAnime.OFF;
                    }
                }
            }
        }

        // 表示されている場合の処理.
        if (m_DispFg != false)
        {
            // On PC, the mouse position is passed to the UI manager as the cursor position.
            if (AppEnv.ChkPc())
            {
                int x = 0;
                int y = 0;
                TouchManager.Instance.GetMousePos(out x, out y);
                m_UicManagerBase.SetCursorOverPos(x, y);
            }

            // 各種メイン処理.
            ContUpdateMain();

            // ウィンドウ全体としてのアップデート(ボタンの追加削除などを行うので、通常ウィンドウだけ使用する).
            m_UicManagerBase.Update(true, true);

            // 初回または入力アニメと閉じるアニメの入れ替え.
            if (m_LayoutAnimeStep != m_LayoutAnimeStepReq)
            {
                // Restarts MAIN's animation, running DISP_ANIME_SEC (0.1 s) toward the layout
                // stored in the ON or OFF slot.
                m_LayoutAnimeStep = m_LayoutAnimeStepReq;
                m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();
                m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DISP_ANIME_SEC);
                m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);
            }

            // レイアウトのアップデートと、描画.
            m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());
            m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
            m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();
        }
    }

    // フラッシュ素材の初期化.
    public void InitFlashData()
    {
        // The main font is set to the depth of the layer after m_Layer, and the shadow font to the
        // depth of m_Layer itself.
        m_LayoutBase.FontPrefab = m_PrefabFont1;
        m_LayoutBase.FontPrefab.SetInitLayer((int)Render2DManager.Instance.Get2DLayerDepth(m_Layer + 1));
        m_LayoutBase.ShadowFontPrefab = m_PrefabFont2;
        m_LayoutBase.ShadowFontPrefab.SetInitLayer((int)Render2DManager.Instance.Get2DLayerDepth(m_Layer));

        // MAIN loads the same off layout as the OFF slot, so it starts in the closed state before
        // the first open animation.
        m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_off_layout");
        m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_off_layout");
        m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_on_layout");
        m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);

        m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);

        // テクスチャ.
        m_LayoutBase.ReadXmlWithCache("Layout/layout/win_alart/win_common_layout");
        TextureChain texchain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/win_alart_pack"));
        TexUVList uv_list = new TexUVList();
        uv_list.InitTex("Layout/tex/win_alart_pack_uvlist", texchain);
        m_LayoutBase.SettingTexture(uv_list);
        m_LayoutBase.SetDrawLayer(m_Layer);
        // The base layout stays hidden until SetDispStart shows it.
        m_LayoutBase.SetDisp(false);

        // テキストView.
        string[,] text_view =
        {
            { null, "com_sel_tx" },                  // eTextViewType.CARD_SIDE .
            { null, "com_dtl_tx" },                  // eTextViewType.CARD_NAME .
            { null, "mtrl_name" },                   // eTextViewType.CARD_BOTTOM .
            { null, "tx_exam" },                     // eTextViewType.LEFT .
            { null, "skil_hd" },                     // eTextViewType.RIGHT .
            { null, "skil_dtl" },                    // eTextViewType.UP_LEFT .
            { null, "player_dtl" },                  // eTextViewType.UP_RIGHT .
            { null, "alart_text" },                  // eTextViewType.CENTER .
            { null, "tx_title" },                    // eTextViewType.UP_CENTER .
            { null, "tx_mes_view" },                 // eTextViewType.INPUT_TEXT_WINDOW .
            { null, "tx_view_srch_term" },           // eTextViewType.INPUT_LINE_TEXT_WINDOW .
            { "btn_select2_1", "tx_select_name" },   // eTextViewType.SELECT2_1 .
            { "btn_select2_2", "tx_select_name" },   // eTextViewType.SELECT2_2 .
            { "btn_select1_1", "tx_select_name" },   // eTextViewType.SELECT3_1 .
            { "btn_select1_2", "tx_select_name" },   // eTextViewType.SELECT3_2 .
            { "btn_select1_3", "tx_select_name" },   // eTextViewType.SELECT3_3 .
            { null, "tx_select_belowe" },            // eTextViewType.SELECT_TITLE .
            { "btn_yes_0", "tx_btn_1" },             // eTextViewType.BUTTON1 .
            { "btn_no_0", "tx_btn_2" },              // eTextViewType.BUTTON2 .
        };
        // Rows with a null first column are found by a single id. The rest are found by parent and
        // child id, because several buttons share the child id "tx_select_name". Each view is
        // emptied, given rich colour and marked DontDestroyOnLoad.
        for (int i = 0; i < (int)eTextViewType.NUM; i++)
        {
            if (text_view[(int)i, 0] == null)
                m_TextView[(int)i] = m_LayoutBase.FindViewFromId(text_view[(int)i, 1]) as TextView;
            else
                m_TextView[(int)i] = m_LayoutBase.FindViewFromId(text_view[(int)i, 0], text_view[(int)i, 1]) as TextView;

            m_TextView[(int)i].DrawMode = ViewBase.EDrawMode.sprite;
            m_TextView[(int)i].Text = string.Empty;
            m_TextView[(int)i].SetRichColorUse();
            m_TextView[(int)i].DontDestroyOnLoad();
        }

        // テキスト入力View.
        string[,] edit_text =
        {
            { "player_com", "tx_mes_input" },         // eViewEditText.INPUT_TEXT .
            { "in_srch_text", "tx_input_srch_term" }, // eViewEditText.INPUT_LINE_TEXT .
        };
        // Edit views use gui draw mode, and ContMesInputWindowDisp draws them through GUITextDraw
        // during OnGUI.
        for (int i = 0; i < (int)eViewEditText.NUM; i++)
        {
            m_ViewEditText[(int)i] = m_LayoutBase.FindViewFromId(edit_text[(int)i, 1]) as EditTextView;
            m_ViewEditText[(int)i].Text = string.Empty;
            m_ViewEditText[(int)i].DrawMode = ViewBase.EDrawMode.gui;
            m_ViewEditText[(int)i].DontDestroyOnLoad();
        }

        for (int i = 0; i < (int)eAbLayout.NUM; i++)
        {
            string[] abname = {
                "btn_mes_input",        // eAbLayout.INPUT_TEXT_WINDOW .
                "btn_srch_input",       // eAbLayout.INPUT_LINE_TEXT_WINDOW .
            };
            m_AbLayout[(int)i] = m_LayoutBase.FindViewFromId(abname[(int)i]) as AbsoluteLayout;
        }

        // The name at position i must be the button for eInputType value i, because SetDispStart
        // enables buttons by that index.
        for (int i = 0; i < (int)eInputType.NUM; i++)
        {
            string[] listName = {
                "btn_close_0" ,
                "btn_yes_0"   ,
                "btn_no_0"    ,
                "btn_ok_0"    ,
                "btn_srch_start" ,
                "btn_select2_1" ,
                "btn_select2_2" ,
                "btn_select1_1" ,
                "btn_select1_2" ,
                "btn_select1_3" ,
                "btn_taketime01" ,
                "btn_taketime02" ,
                "btn_taketime03" ,
            };
            m_AbButtonView[(int)i] = m_LayoutBase.FindViewFromId(listName[(int)i]) as AbsoluteLayout;
        }

        ((AbsoluteLayout)m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("win_alart")).AddView(m_LayoutBase.Root);

        // ボタン.
        BaseUIC btn;
        // Each registered button calls its handler on ReleaseIn. The message-input button is
        // registered without a handler.
        btn = new BaseUIC(m_LayoutBase, "btn_00_6");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonExit);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_s04_01");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonDecide);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_s04_02");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonCancel);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_s04");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonOk);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_srch_start", "btn_s04_2");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonSearch);
        m_UicManagerBase.AddUIC(btn);


        btn = new BaseUIC(m_LayoutBase, "btn_select2_1", "btn_sel");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonSelect21);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_select2_2", "btn_sel");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonSelect22);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_select1_1", "btn_sel");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonSelect31);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_select1_2", "btn_sel");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonSelect32);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_select1_3", "btn_sel");
        btn.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, ContCbButtonSelect33);
        m_UicManagerBase.AddUIC(btn);
        btn = new BaseUIC(m_LayoutBase, "btn_mes_input", "btn_06");
        m_UicManagerBase.AddUIC(btn);
        m_UicManagerBase.SetDelayCallbackFrm(6);


        m_UicManagerBase.AddRootLayout(m_LayoutBase);
        m_UicManagerBase.InputEnable = true;
    }

    // ボタンが押された.
    private void ContCbButtonDecide()
    {
        // All handlers follow one pattern: they ignore a greyed-out button or a press after
        // closing was requested (m_DispReq false). This keeps a second press during the close
        // animation from replacing the first choice. The sound plays only if the button's flag in
        // m_ButtonSeFlgList is set.
        if (m_ButGrayOut[(int)eInputType.DECIDE] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.DECIDE;
        if (m_ButtonSeFlgList[(int)m_InputType] != false)
        {
            ComSound.SetOk();
        }
    }
    private void ContCbButtonCancel()
    {
        if (m_ButGrayOut[(int)eInputType.CANCEL] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.CANCEL;
        if (m_ButtonSeFlgList[(int)m_InputType] != false)
        {
            ComSound.SetCancel();
        }
    }
    private void ContCbButtonOk()
    {
        if (m_ButGrayOut[(int)eInputType.OK] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.OK;
        if (m_ButtonSeFlgList[(int)m_InputType] != false)
        {
            ComSound.SetOk();
        }
    }
    private void ContCbButtonExit()
    {
        if (m_ButGrayOut[(int)eInputType.EXIT] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.EXIT;
        if (m_ButtonSeFlgList[(int)m_InputType] != false)
        {
            ComSound.SetWindowClose();
        }
    }
    /// <summary>
    /// The search and select handlers play the OK sound regardless of m_ButtonSeFlgList.
    /// </summary>
    private void ContCbButtonSearch()
    {
        if (m_ButGrayOut[(int)eInputType.SEARCH] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.SEARCH;
        ComSound.SetOk();
    }

    private void ContCbButtonSelect21()
    {
        if (m_ButGrayOut[(int)eInputType.SELECT2_1] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.SELECT2_1;
        ComSound.SetOk();
    }
    private void ContCbButtonSelect22()
    {
        if (m_ButGrayOut[(int)eInputType.SELECT2_2] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.SELECT2_2;
        ComSound.SetOk();
    }
    private void ContCbButtonSelect31()
    {
        if (m_ButGrayOut[(int)eInputType.SELECT3_1] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.SELECT3_1;
        ComSound.SetOk();
    }
    private void ContCbButtonSelect32()
    {
        if (m_ButGrayOut[(int)eInputType.SELECT3_2] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.SELECT3_2;
        ComSound.SetOk();
    }
    private void ContCbButtonSelect33()
    {
        if (m_ButGrayOut[(int)eInputType.SELECT3_3] != false)
        {
            return;
        }

        if (m_DispReq == false)
        {
            return;
        }
        m_InputType = eInputType.SELECT3_3;
        ComSound.SetOk();
    }

    // 表示を開始する.
    private void SetDispStart()
    {
        // Hides every button, input frame and edit view first, so only the controls for the
        // current window type end up enabled.
        for (int i = 0; i < (int)eInputType.NUM; i++)
        {
            m_AbButtonView[(int)i].enabled = false;
        }
        for (int i = 0; i < (int)eAbLayout.NUM; i++)
        {
            m_AbLayout[(int)i].enabled = false;
        }
        for (int i = 0; i < m_ViewEditText.Length; i++)
        {
            m_ViewEditText[(int)i].enabled = false;
        }

        switch (m_WindowType)
        {
        case eWindowType.NORMAL_CLOSE:
            m_AbButtonView[(int)eInputType.EXIT].enabled = true;
            break;
        case eWindowType.NORMAL_OK:
            m_AbButtonView[(int)eInputType.OK].enabled = true;
            break;
        case eWindowType.NORMAL_SELECT:
            m_AbButtonView[(int)eInputType.DECIDE].enabled = true;
            m_AbButtonView[(int)eInputType.CANCEL].enabled = true;
            break;
        case eWindowType.NORMAL_CLOSE_SEL:
            m_AbButtonView[(int)eInputType.DECIDE].enabled = true;
            m_AbButtonView[(int)eInputType.CANCEL].enabled = true;
            m_AbButtonView[(int)eInputType.EXIT].enabled = true;
            break;
        // NORMAL_AUTO shows no buttons; the countdown in ContUpdateMain closes it.
        case eWindowType.NORMAL_AUTO:
            break;
        case eWindowType.INPUT_TEXT:
            m_ViewEditText[(int)eViewEditText.INPUT_TEXT].enabled = true;
            // A null start string leaves whatever text the edit view already holds.
            if (m_StartString != null)
            {
                m_ViewEditText[(int)eViewEditText.INPUT_TEXT].Text = m_StartString;
            }
            // A negative limit leaves the view's TextLength unchanged.
            if (m_LimitLength >= 0)
            {
                m_ViewEditText[(int) eViewEditText.INPUT_TEXT].TextLength = m_LimitLength;
            }
            // Indexes m_AbLayout with an eViewEditText value, which relies on the two enums having
            // the same order.
            m_AbLayout[(int)eViewEditText.INPUT_TEXT].enabled = true;
            m_AbButtonView[(int)eInputType.OK].enabled = true;
            m_AbButtonView[(int)eInputType.EXIT].enabled = true;
            break;
        case eWindowType.INPUT_LINE_TEXT:
            m_ViewEditText[(int)eViewEditText.INPUT_LINE_TEXT].enabled = true;
            m_AbLayout[(int)eViewEditText.INPUT_LINE_TEXT].enabled = true;
            m_AbButtonView[(int)eInputType.SEARCH].enabled = true;
            m_AbButtonView[(int)eInputType.EXIT].enabled = true;
            break;
        case eWindowType.SELECT_BUTTON2:
            m_AbButtonView[(int)eInputType.SELECT2_1].enabled = true;
            m_AbButtonView[(int)eInputType.SELECT2_2].enabled = true;
            break;
        case eWindowType.SELECT_BUTTON3:
            m_AbButtonView[(int)eInputType.SELECT3_1].enabled = true;
            m_AbButtonView[(int)eInputType.SELECT3_2].enabled = true;
            m_AbButtonView[(int)eInputType.SELECT3_3].enabled = true;
            break;
        }

        // Pushes the staged text into the views, so text staged after opening does not appear.
        for (int k = 0; k < m_TextData.Length; k++)
        {
            m_TextView[k].Text = m_TextData[k];
        }


        // Entry 1 of ComDefineData.m_ButtonGrayOut is the greyed colour and entry 0 the normal
        // one.
        for (int i = 0; i < m_AbButtonView.Length; i++)
        {
            if (m_ButGrayOut[i] != false)
            {
                m_AbButtonView[i].SetChildColor(ComDefineData.m_ButtonGrayOut[1]);
            }
            else
            {
                m_AbButtonView[i].SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
            }
        }

        m_LayoutBase.SetDisp(true);

        // Clears any input left from an earlier showing, so GetInputButton reports only presses
        // made in this one.
        m_InputType = eInputType.NONE;
        m_DispFg = true;
    }

    // 表示を完了にする.
    private void SetDispFinish()
    {
        m_LayoutBase.SetDisp(false);
        SetFinish();
    }

    // 個別の更新(ここから派生する).
    private void ContUpdateMain()
    {
        // 自動で閉じるウィンドウの場合.
        if (m_WindowType == eWindowType.NORMAL_AUTO && m_AutoNotCloseFg == false)
        {
            m_AutoCloseRest--;
            if (m_AutoCloseRest <= 0)
            {
                m_InputType = eInputType.EXIT;
            }
        }

        // ウィンドウタイプによるアップデート.
        if (m_InputType == eInputType.EXIT)
        {
            SetEraseReq();
        }

        if (m_InputType == eInputType.DECIDE)
        {
            SetEraseReq();
        }

        if (m_InputType == eInputType.CANCEL)
        {
            SetEraseReq();
        }

        if (m_InputType == eInputType.OK)
        {
            SetEraseReq();
        }

        if (m_InputType == eInputType.SEARCH)
        {
            SetEraseReq();
        }

        if(m_InputType == eInputType.SELECT2_1 ||
           m_InputType == eInputType.SELECT2_2 ||
           m_InputType == eInputType.SELECT3_1 ||
           m_InputType == eInputType.SELECT3_2 ||
           m_InputType == eInputType.SELECT3_3)
        {
            SetEraseReq();
        }
    }

    //-----.
    // 表示用テキストデータの更新.
    private void SetTextUpdate()
    {
        for (int i = 0; i < m_TextData.Length; i++)
        {
            m_TextView[i].Text = m_TextData[i];
        }
    }

    // メッセージデータ.
    private void ContMesInputWindowDisp(eViewEditText view_type, bool line = false)
    {
        // Runs during OnGUI; it does nothing until the window is displayed.
        if (m_DispFg == false)
        {
            return;
        }

        GUI.depth = 3;

        m_LayoutBase.GUITextDraw();

        string msg = m_ViewEditText[(int)view_type].Text;
        // Single-line mode strips CR and LF, so pasted or typed line breaks never reach the field.
        if (line)
        {
            msg = msg.Replace("\r", string.Empty);
            msg = msg.Replace("\n", string.Empty);
        }
        // NGワードチェック.
        ComNgWord.ChkNgWord(ref msg, ComNgWord.eSearchType.ALL);

        bool DetectionOver = false;

        // 縦判定.
        string[] MsgList = msg.Split(new char [] {'\r', '\n'});

        if (DetectionOver == false && m_LimitHeight >= 0)
        {
            if (MsgList.Length > m_LimitHeight)
            {
                DetectionOver = true;
            }
        }

        // Width is measured in characters per line. With a limit of 10, any single line of 11
        // characters breaks it.
        if (DetectionOver == false && m_LimitWidth >= 0)
        {
            for (int k = 0; k < MsgList.Length; k++)
            {
                if (MsgList[k].Length > m_LimitWidth)
                {
                    DetectionOver = true;
                    break;
                }
            }
        }

        // Text that breaks a limit is replaced by the last accepted text. That starts empty at
        // each request, so text already over a limit at the first check is cleared.
        if (DetectionOver != false)
        {
            msg = m_LimitLastOkString;
        }
        else
        {
            m_LimitLastOkString = msg;
        }

        // Writes the result back, so stripped line breaks, NG-word changes and rollbacks all show
        // in the field.
        m_ViewEditText[(int)view_type].Text = msg;
    }

    // 他クラスからのリクエスト.
    public void SetDispReq(eWindowType type, int text_no, params object[] args)
    {
        // Grey-out flags are cleared here, so SetButtonGrayOut must be called after the request to
        // take effect.
        for (int i = 0; i < m_ButGrayOut.Length; i++)
        {
            m_ButGrayOut[i] = false;
        }

        // テキスト初期化.
        for (int i = 0; i < m_TextData.Length; i++)
        {
            m_TextData[i] = string.Empty;
        }
        // The message is looked up by number in the COMMON table, with args, and placed in the
        // CENTER slot.
        string txt = ComMessage.GetText(ComMessage.eMesData.COMMON, (int)text_no, args);
        m_TextData[(int)eTextViewType.CENTER] = txt;
        m_WindowType = type;
        m_InputType = eInputType.NONE;
        m_DispReq = true;

        // Auto windows default to 5 seconds. Call SetAutoCloseRestSec after this method to change
        // that.
        if(m_WindowType == eWindowType.NORMAL_AUTO)
        {
            SetAutoCloseRestSec(5.0f);
        }
    }

    public void SetExpSelectTimeDispReq(string title,string detail,string p1,string t1,string p2,string t2,string p3,string t3,int dif)
    {

    }



    //ユーザが任意に入力する場合.
    public void SetInputTextDispReq(string body, int limit_width, int limit_height, int limit_length, int text_no, params object[] args)
    {
        for (int i = 0; i < m_ButGrayOut.Length; i++)
        {
            m_ButGrayOut[i] = false;
        }

        for (int i = 0; i < m_TextData.Length; i++)
        {
            m_TextData[i] = string.Empty;
        }
        m_TextData[(int)eTextViewType.UP_CENTER] = ComMessage.GetText(ComMessage.eMesData.COMMON, (int)text_no, args);

        // The start text and limits are read later: the start text and length in SetDispStart, and
        // width and height in ContMesInputWindowDisp.
        m_StartString = body;
        m_LimitWidth = limit_width;
        m_LimitHeight = limit_height;
        m_LimitLength = limit_length;
        m_LimitLastOkString = string.Empty;

        m_WindowType = eWindowType.INPUT_TEXT;
        m_InputType = eInputType.NONE;
        m_DispReq = true;
    }


    public void SetInputLineTextDispReq( int text_no, params object[] args)
    {
        for (int i = 0; i < m_ButGrayOut.Length; i++)
        {
            m_ButGrayOut[i] = false;
        }

        for (int i = 0; i < m_TextData.Length; i++)
        {
            m_TextData[i] = string.Empty;
        }
        m_TextData[(int)eTextViewType.UP_CENTER] = ComMessage.GetText(ComMessage.eMesData.COMMON, (int)text_no, args);

        // Only width and height limits are cleared here; the single-line rule comes from the line
        // stripping done during OnGUI.
        m_LimitWidth = -1;
        m_LimitHeight = -1;
        m_LimitLastOkString = string.Empty;

        m_WindowType = eWindowType.INPUT_LINE_TEXT;
        m_InputType = eInputType.NONE;
        m_DispReq = true;
    }


    // 選択肢.
    public void SetSelectDispReq(eWindowType type, string title, string text1, string text2, string text3 = null)
    {
        for (int i = 0; i < m_ButGrayOut.Length; i++)
        {
            m_ButGrayOut[i] = false;
        }

        for (int i = 0; i < m_TextData.Length; i++)
        {
            m_TextData[i] = string.Empty;
        }
        m_TextData[(int)eTextViewType.SELECT_TITLE] = title;
        // Any type other than SELECT_BUTTON2 fills the three-choice slots, with text3 defaulting
        // to null.
        if (type == eWindowType.SELECT_BUTTON2)
        {
            m_TextData[(int)eTextViewType.SELECT2_1] = text1;
            m_TextData[(int)eTextViewType.SELECT2_2] = text2;
        }
        else
        {
            m_TextData[(int)eTextViewType.SELECT3_1] = text1;
            m_TextData[(int)eTextViewType.SELECT3_2] = text2;
            m_TextData[(int)eTextViewType.SELECT3_3] = text3;
        }

        m_WindowType = type;
        m_InputType = eInputType.NONE;
        m_DispReq = true;
    }

    // ボタンの自動押下設定.
    public void SetAutoCloseRestSec(float sec)
    {
        // Zero or negative seconds disables auto-closing entirely, rather than closing at once.
        if (sec <= 0.0f)
        {
            m_AutoCloseRest = 0;
            m_AutoNotCloseFg = true;
        }
        else
        {
            // Converts seconds to frames and truncates. For example, 2.5 s at 60 frames per second
            // gives 150 frames.
            m_AutoCloseRest = (int)(sec * AppEnv.GetFrameRate());
            m_AutoNotCloseFg = false;
        }
    }

    // 消去リクエスト.
    public void SetEraseReq()
    {
        // ContMain notices the cleared request and runs the close animation before finishing.
        m_DispReq = false;
    }

    // ボタングレイアウト.
    public void SetButtonGrayOut(eInputType button)
    {
        // The handler checks this immediately. The grey colour is applied at the next
        // SetDispStart.
        m_ButGrayOut[(int)button] = true;
    }

    // 描画するレイヤーの設定.
    public void SetLayer(Render2DManager.eLayer layer)
    {
        // Updates only the base layout and its main font, setting the font to m_Layer's own depth.
        // The animation layouts and the shadow font keep their layers.
        m_Layer = layer;
        m_LayoutBase.SetDrawLayer(m_Layer);
        if (m_LayoutBase.FontPrefab != null)
        {
            m_LayoutBase.FontPrefab.SetInitLayer((int)Render2DManager.Instance.Get2DLayerDepth(m_Layer));
        }
    }

    // ------- 外部参照用.

    // ボタンの状態を取得する.
    public eInputType GetInputButton()
    {
        // Returns NONE while displayed, so callers see the choice only after the close animation
        // ends. The value stays until the next request or SetInputButtonClear.
        if (m_DispFg == true)
        {
            return eInputType.NONE;
        }
        return m_InputType;
    }

    // 入力テキストの取得.
    public string GetInputTextString()
    {
        // Returns empty text when the edit views were never found.
        string ans = string.Empty;
        if (m_ViewEditText != null && m_ViewEditText[(int)eViewEditText.INPUT_TEXT] != null)
        {
            ans = m_ViewEditText[(int) eViewEditText.INPUT_TEXT].Text;
        }
        return ans;
    }

    // 入力テキストの取得.
    public string GetInputLineTextString()
    {
        string ans = string.Empty;
        if (m_ViewEditText != null && m_ViewEditText[(int)eViewEditText.INPUT_LINE_TEXT] != null)
        {
            ans = m_ViewEditText[(int)eViewEditText.INPUT_LINE_TEXT].Text;
        }
        return ans;
    }
    
    // OnGUI処理.
    public void OnGUI()
    {
        // Only the two input window types need per-GUI-event drawing and limit checks.
        if (m_WindowType == eWindowType.INPUT_TEXT)
        {
            ContMesInputWindowDisp(eViewEditText.INPUT_TEXT);
        }
        else if (m_WindowType == eWindowType.INPUT_LINE_TEXT)
        {
            ContMesInputWindowDisp(eViewEditText.INPUT_LINE_TEXT, true);
        }
    }

    // ボタンSEのデフォルト設定.
    public void DefaultButtonSe()
    {
        // Called by the constructor and SetFinish, so a ButtonSeOff setting lasts until the window
        // finishes closing.
        for (int i = 0; i < m_ButtonSeFlgList.Length; i++)
        {
            m_ButtonSeFlgList[i] = true;
        }
    }

    // ボタンSEのOff設定.
    public void ButtonSeOff(eInputType type)
    {
        m_ButtonSeFlgList[(int)type] = false;
    }

    // ボタン.
    public void SetInputButtonClear()
    {
        // Lets a caller consume a reported choice so it is not read again.
        m_InputType = eInputType.NONE;
    }
}
