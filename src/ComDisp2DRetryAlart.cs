
/// <summary>
/// DLリトライ用レイアウト処理
/// </summary>
public static class ComDisp2DRetryAlart
{
	/// <summary>
	/// Starting value of m_Layer. SetLayer replaces it, and InitFlashData reads m_Layer only while
	/// it builds the layouts, so a new layer takes effect from the next InitStart2.
	/// </summary>
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.TOP;		//!< デフォルトの描画レイヤー
	/// <summary>
	/// Length in seconds given to StartAllAnimation each time ContMain switches the MAIN layout
	/// toward the ON or OFF pose.
	/// </summary>
	private const float DISP_ANIME_SEC = 0.05f;												//!< レイアウトアニメの秒数
    /// <summary>
    /// The only message written by InitStart2. It goes into m_TextData[MAIN_TEXT] and is copied to
    /// the MAIN_TEXT view after InitFlashData has emptied every view.
    /// </summary>
    private const string DIALOG_MES = "通信に失敗しました。\nリトライしますか？";				//!< 表示テキスト
	// ---------------ここから

	// ボタンベースのテクスチャ
	public enum eButtonTexBase
	{
		NORMAL_BLUE = 0,	// 通常・青
		NORMAL_RED,			// 通常・赤
		WIDE_BLUE,			// 横長・青
		WIDE_RED,			// 横長・赤

		NUM
	};	

	// ボタンベースのテクスチャ
	public enum eButtonTexNo
	{
		DOWNLOAD = 0,	// ダウンロード
		BUY_RYU,		// 竜石購入
		QUEST,			// クエストへ
		DEVELOP,		// 工房へ
		RESTART,		// 再起動
		RETIRE,			// リタイヤ
		KAKU,			// 確認
		WEPUP,			// 充電
		TWEET,			// Twet
		SHARE,			// Share
		GOLD,			// 金を入手
		RE_SELECT,		// もう一度選ぶ
		TITLE,			// タイトルへ
		WEB_PAGE,		// WEBページへ

		NUM
	};


	// その他のテクスチャ
	public enum eOtherTexNo
	{
		/// <summary>
		/// Indexes m_TexUVDataOther, and the order must match OtherTextureList in InitFlashData.
		/// Index 1, BACK_BOARD_BLACK, resolves to "parts_win_scr_black2", which InitStart2 puts on
		/// the back board while the screen is faded out.
		/// </summary>
		BACK_BOARD_NORMAL = 0,	// 裏板通常
		BACK_BOARD_BLACK,		// 裏板黒

		NUM
	};


	// アニメの種類
	private enum eLayoutAnime
	{
		/// <summary>
		/// MAIN is the only layout that is shown and animated. OFF and ON are loaded only so their
		/// poses can be handed to SetAllAnimationFromLayout, and m_LayoutAnimeStep indexes this
		/// array to pick one of them.
		/// </summary>
		MAIN = 0,
		OFF,
		ON,

		NUM
	};

	// UIC番号
	public enum eAbLayout
	{
		/// <summary>
		/// NONE (-1) means no button was pressed. Values below BUTTON_NUM (0..9) index m_BaseUic,
		/// m_ViewButton, m_ButtonClearOffReq and the rows of UicList. Only DECIDE and CANCEL ever
		/// get callbacks.
		/// </summary>
		NONE = -1,

		// 以下UIC用
		BUTTON_DECIDE = 0,		// ボタン(決定)
		BUTTON_CANCEL,			// ボタン(キャンセル)
		BUTTON_OK,				// ボタン(OK)
		BUTTON_EXIT,			// ボタン(閉じる)
		BUTTON_SELECT1_1,		// ボタン(SM・１個)
		BUTTON_SELECT2_1,		// ボタン(M・上)
		BUTTON_SELECT2_2,		// ボタン(M・下)
		BUTTON_SELECT3_1,		// ボタン(SM・上1)
		BUTTON_SELECT3_2,		// ボタン(SM・上2)
		BUTTON_SELECT3_3,		// ボタン(SM・下)

		BUTTON_NUM,

		// 以下UIC外用
		INPUT_AREA_M = BUTTON_NUM,		// 入力エリア・M
		INPUT_AREA_SM,					// 入力エリア・SM
		INPUT_AREA_S,					// 入力エリア・S
		INPUT_AREA_W,					// 入力エリア・W
		HEADER,							// ヘッダー
		GET_ITEM,						// アイテム獲得
		SELECT_WINDOW_M,				// 選択ウィンドウ
		SELECT_WINDOW_SM,				// 選択ウィンドウ
		HEADER2,						// ヘッダー2

		NUM
	}


	// ------------------
	// raw_Texture
	// Widget
	// Icon

    public enum eViewImage
    {
		NONE = -1,

		/// <summary>
		/// The order must match the rows of ViewImageList. There are 16 values, 0..15, and
		/// BACK_BOARD (15) is the "parts_win_scr_black" row.
		/// </summary>
		ITEM_ICON = 0,
        ITEM_BASE,
        BUTTON1,
        BUTTON2,
        BUTTON3,
        BUT_BASE1,
        BUT_BASE2,
        BUT_BASE3,
        BUT_BASE_CLOSE,
        BUT_BASE_SEL1_1,
        BUT_BASE_SEL2_1,
        BUT_BASE_SEL2_2,
        BUT_BASE_SEL3_1,
        BUT_BASE_SEL3_2,
        BUT_BASE_SEL3_3,
        BACK_BOARD,

        NUM
    }

    private enum eViewSwf
    {
        BOM_ICON = 0,

        NUM
    }

    /// <summary>
    /// The order must match the 23 rows of ViewTextList, 0..22. InitFlashData walks both by the
    /// same index, so inserting a value here without adding a row would shift every later lookup.
    /// </summary>
    public enum eViewText
    {
		// 入力中-テキスト

        MAIN_TEXT = 0,	// MainText
        HEADER,
        INPUT_MAIN,
        INPUT_GUIDE,
        BUTTON1,
        BUTTON2,
        ITEM_NAME,
        ITEM_GUIDE,
        SEL_M_TOP,
        SEL_M_BOTTOM,
        SEL_SM_TOP,
        SEL_SM_BOTTOM,
        SELECT1_1,
        SELECT2_1,
        SELECT2_2,
        SELECT3_1,
        SELECT3_2,
        SELECT3_3,

        ITEM_COUNT1,
        ITEM_COUNT2,
        ITEM_EXP,

        MAIN_LEFT,
        MAIN_RIGHT,

        NUM
    }


	// ------------------
	// 静的メンバ変数

	// プレハブオブジェクト(文字列)
	private static FontObject.PrefabObject m_PrefabFont1;
	private static FontObject.PrefabObject m_PrefabFont2;


	// メンバ変数
	private static Layout[] m_LayoutAnime = null;		// レイアウト(アニメ用)
    /// <summary>
    /// m_LayoutBase holds the dialog content and is attached under the "win_alart" view of
    /// m_LayoutAnime[MAIN]. m_LayoutExit is only destroyed and released in SetFinish.
    /// </summary>
    private static Layout m_LayoutBase = null;			// レイアウト(基本)
    private static Layout m_LayoutExit = null;			// レイアウト(終了時)

    /// <summary>
    /// Created in InitStart and cleared in SetFinish. It receives only the decide and cancel
    /// wrappers, and ContMain updates it only while m_DispFg is set.
    /// </summary>
    private static UICManager m_UicManagerBase = null;	// UICマネージャ

    private static BaseUIC[] m_BaseUic = null;
    private static TextView[] m_ViewText = null;
    private static ImageView[] m_ViewImage = null;
    private static ImageButton[] m_ViewButton = null;
    private static SwfView[] m_ViewSwf = null;

    /// <summary>
    /// Slots 0..9 hold the button parents looked up from UicList, and slots 10..18 hold the windows
    /// from ExtWindowList. SetDispStart disables all of them and then enables only slots 0 and 1.
    /// </summary>
    private static AbsoluteLayout[] m_AbLayout = null;

    private static UvData_And_Texture[] m_TexUVDataButBase = null;
    private static UvData_And_Texture[] m_TexUVDataOther = null;

	private static SpriteAnime[] m_SpAnime = null;		// アニメ
	/// <summary>
	/// Also controls the text depth. The main font uses the depth of the layer after this one, and
	/// the shadow font uses this layer's own depth.
	/// </summary>
	private static Render2DManager.eLayer m_Layer = DEFAULT_LAYER;		// 描画レイヤー

	/// <summary>
	/// Written by the decide and cancel callbacks. ChkDispClear reads it to close the dialog, and
	/// GetInputButton hands it to the caller and resets it.
	/// </summary>
	private static eAbLayout m_InputType = eAbLayout.NONE;	// 入力タイプ

	/// <summary>
	/// When the step and the request differ, ContMain restarts the MAIN animation toward the
	/// requested pose and then copies the request into the step. InitStart sets them to OFF and ON,
	/// so the first ContMain plays the open animation.
	/// </summary>
	private static eLayoutAnime m_LayoutAnimeStep = eLayoutAnime.OFF;		// アニメの遷移先
	private static eLayoutAnime m_LayoutAnimeStepReq = eLayoutAnime.OFF;		// アニメの遷移先リクエスト

	// テキスト
	private static string[] m_TextData = null;			// テキストデータ
	private static string[] m_ButTextData = null;			// ボタンテキストデータ
	private static string m_EditTextRange = string.Empty;	// 改行する範囲の記録用

	/// <summary>
	/// Reset to 0 by InitStart and raised by one on every ContMain call after the allocation checks
	/// pass.
	/// </summary>
	private static int m_CntDisp;							// 表示時からのカウント値

	/// <summary>
	/// Only looked at while m_AutoNotCloseFg is true. ContMain then lowers it by one per call and
	/// clears m_DispReq once it reaches 0 or below.
	/// </summary>
	private static int m_AutoCloseRest = -1;				// 自動消去(残り)

	/// <summary>
	/// Indexed by eAbLayout button values. A true entry keeps ChkDispClear from closing the dialog
	/// for that button, and makes GetInputButton return the press at once while the dialog stays
	/// open.
	/// </summary>
	private static bool[] m_ButtonClearOffReq;	// ボタン停止の消去フラグのリクエスト
	/// <summary>
	/// InitStart sets this to -2, which makes ContMain play the default window-open sound. Any
	/// other value is cast to ComSound.eSeList and played instead.
	/// </summary>
	private static int m_OpenSeReq = -1;					// 開くときのSE指定

	// フラグ類
	private static bool m_DispFg;			// 表示中？
	/// <summary>
	/// m_DispReq is the wanted state and m_DispFg is the actual one. ContMain brings them together
	/// over several calls, because closing waits for the animation to finish.
	/// </summary>
	private static bool m_DispReq;			// 表示状態にしたい
	private static bool m_DispInterruptWait;	// 表示おあずけ
	private static bool m_AutoNotCloseFg;	// 自動消去しない
	/// <summary>
	/// Set when InitStart2 found the screen faded out and started a fade-in. On close, ContMain
	/// starts a fade-out again.
	/// </summary>
	private static bool m_FadeBeforeFg;		// 前回のフェード情報


	/// <summary>
	/// 表示中かどうか取得
	/// </summary>
	public static bool DispFg
	{
		get { return m_DispFg; }
	}

	/// <summary>
	/// 0:表示リクエスト or 1:表示停止リクエスト
	/// </summary>
	public static bool DispReq
	{
		get { return m_DispReq; }
		// Setting this to false while the dialog is shown starts the close sequence on the next
		// ContMain. Setting it to true while hidden opens the dialog again.
		set { m_DispReq = value; }
	}

	/// <summary>
	/// 表示おあずけを制御
	/// </summary>
	public static bool DispInterruptWait
	{
		get { return m_DispInterruptWait; }
		set { m_DispInterruptWait = value; }
	}


	/// <summary>
	/// 文言データ初期化(ボタン関係除く)
	/// </summary>
    static void InitStart()
    {
        if (m_DispFg || m_DispReq)
        {
            return;
        }

        // 画面に配置するものを生成
        m_LayoutAnime = new Layout[(int)eLayoutAnime.NUM];			// レイアウト(アニメ用)
        m_LayoutBase = new Layout();									// レイアウト(基本)
        m_LayoutExit = new Layout();									// レイアウト(終了時)

        m_UicManagerBase = new UICManager();							// UICマネージャ

        m_BaseUic = new BaseUIC[(int)eAbLayout.BUTTON_NUM];
        m_ViewText = new TextView[(int)eViewText.NUM];
        m_ViewImage = new ImageView[(int)eViewImage.NUM];
        m_ViewButton = new ImageButton[(int)eAbLayout.BUTTON_NUM];
        m_ViewSwf = new SwfView[(int)eViewSwf.NUM];
        m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];

        m_TexUVDataOther = new UvData_And_Texture[(int)eOtherTexNo.NUM];
        

        m_SpAnime = new SpriteAnime[1];					// アニメ(オブジェクト)

        m_TextData = new string[(int)eViewText.NUM];					// テキストデータ
        // Sized by eAbLayout.NUM (19), unlike the button-only arrays, which use BUTTON_NUM (10).
        m_ButTextData = new string[(int)eAbLayout.NUM];		// ボタンテキストデータ

        m_ButtonClearOffReq = new bool[(int)eAbLayout.BUTTON_NUM];		// ボタン停止の消去フラグのリクエスト

        for (int i = 0; i < m_LayoutAnime.Length; i++)
        {
            m_LayoutAnime[i] = new Layout();
        }

        // 全項目初期化
        for (int i = 0; i < m_ButtonClearOffReq.Length; i++)
        {
            m_ButtonClearOffReq[i] = false;
        }


        m_InputType = eAbLayout.NONE;							// 入力タイプ初期化

        m_DispFg = false;										// 表示フラグ(OFF)
        // Requesting display here means the first ContMain after init shows the dialog and plays
        // the open sound.
        m_DispReq = true;										// 表示リクエスト(ON)

        m_AutoNotCloseFg = false;								// 自動消去しないフラグ(OFF)

        m_CntDisp = 0;											// 描画カウント初期化
        // -2 selects the default open sound in ContMain.
        m_OpenSeReq = -2;										// 開くときのSE指定

        // プレハブオブジェクト
        m_PrefabFont1 = SystemManager.Instance.FontPrefab;
        m_PrefabFont2 = SystemManager.Instance.ShadowFontPrefab;

        m_LayoutAnimeStep = eLayoutAnime.OFF;					// レイアウトアニメ遷移先
        // Differs from the OFF step set just above, so ContMain's step check starts the animation
        // toward the ON layout on its first call.
        m_LayoutAnimeStepReq = eLayoutAnime.ON;				// レイアウトアニメ遷移先のリクエスト
    }


	/// <summary>
	/// 文言データのみ初期化設定
	/// </summary>
	public static void InitStart2()
	{
		// 前回の情報が残留しているとき
		if (m_DispFg || m_DispReq) { return; }

		// 初期処理
		InitStart();

		// テキスト類の初期化
		
        m_TextData[(int)eViewText.MAIN_TEXT] = DIALOG_MES;


		// フラッシュの情報を初期化
		InitFlashData();

		// テキストの更新
		if (m_ViewText[(int)eViewText.MAIN_TEXT] != null) m_ViewText[(int)eViewText.MAIN_TEXT].Text = m_TextData[(int)eViewText.MAIN_TEXT];
        

		// フェードアウト中なら背面板を黒にしてフェードインする
		if (Fader.ChkFadeOut())
		{
			// The fade-in and the black back board are paired with m_FadeBeforeFg, which makes
			// ContMain fade the screen out again when the dialog closes.
			Fader.StartFadeIn();

			m_ViewImage[(int)eViewImage.BACK_BOARD].SetTexture(m_TexUVDataOther[(int)eOtherTexNo.BACK_BOARD_BLACK], false);
			m_FadeBeforeFg = true;
		}
		else
		{
			// A normal screen leaves the back board texture from the layout and skips the fade-out
			// on close.
			m_FadeBeforeFg = false;
		}



	}




	/// <summary>
	/// 終了処理
	/// </summary>
	public static void SetFinish()
	{
		// 確保されていないときは、破棄処理しない
		if (m_LayoutAnime == null) { return; }


		// アニメ(オブジェクト)破棄
		for (int i = 0; i < m_SpAnime.Length; i++)
		{
			// 生成されているとき
			if (m_SpAnime[i] != null)
			{
				// The only slot of m_SpAnime is deleted only if something filled it, and SetFinish
				// nulls it in any case.
				m_SpAnime[i].Delete();
				m_SpAnime[i] = null;
			}
		}

		// レイアウト解放
		for (int i = 0; i < m_LayoutAnime.Length; i++)
		{
			// Each layout is destroyed and then has its list cleared before its reference is
			// dropped below.
			m_LayoutAnime[i].Destroy();
			m_LayoutAnime[i].ClearList();
		}

		m_LayoutExit.Destroy();
		m_LayoutExit.ClearList();

		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();

		// UIC削除
		m_UicManagerBase.Clear();

		for (int i = 0; i < m_LayoutAnime.Length; i++)
		{
			m_LayoutAnime[i] = null;
		}
		// A null m_LayoutAnime is what makes ContMain and SetFinish return early. m_DispReq is not
		// touched here, so InitStart2 still refuses to run while it is true.
		m_LayoutAnime = null;

		m_LayoutBase = null;
		m_LayoutExit = null;

		m_UicManagerBase = null;

		m_BaseUic = null;
		m_ViewText = null;
		m_ViewImage = null;
		m_ViewButton = null;
		m_ViewSwf = null;
		m_AbLayout = null;
        m_TexUVDataOther = null;
        
		m_SpAnime = null;

		// フラグ類
		m_DispFg = false;							// 表示フラグ(OFF)
	}


	// -----------------------------
	// Flash処理

	/// <summary>
	/// フラッシュの情報初期化
	/// </summary>
	static void InitFlashData()
	{
		// The texture chain and UV list are built once here. Both the base layout and the back
		// board textures in m_TexUVDataOther come from this UV list.
		TextureChain sampleTc;					// 使用するテクスチャのチェイン
		TexUVList sampleUVList = new TexUVList();	// 使用するテクスチャのUVリスト


        // レイアウトパス
        string[] LayoutObjectList = new string[]
        {
            "win_alart_common_ss_layout",				// 共通のボタンのベース
        };

        // ビューテキストリスト
        string[,] ViewTextList = new string[,]
        {
			{ null,							"alart_text" 		},			// 0:通常・下
			{ null,							"tx_win_hd" 		},			// 1:通常・上
			{ null,							"tx_mes_view" 		},			// 2:SM・中央
			{ null,							"tx_message_guide" 	},			// 3:S・下
			{ null,							"tx_btn_1" 			},			// 4:ボタン１
			{ null,							"tx_btn_2" 			},			// 5:ボタン２
			{ null,							"tx_item_name" 		},			// 6:アイテム名
			{ null,							"tx_item_guide" 	},			// 7:アイテムガイド
			{ null,							"tx_select_top" 	},			// 8:M選択ウィンドウ(上)
			{ null,							"tx_select_bottom" 	},			// 9:M選択ウィンドウ(下)
			{ null,							"tx_select_top2" 	},			// 10:M選択ウィンドウ(中)
			{ null,							"tx_select_bottom2" },			// 11:M選択ウィンドウ(下)
			{ "btn_select1_1",				"tx_select_name" 	},			// 12:1_1
			{ "btn_select2_1",				"tx_select_name"  	},			// 13:2_1
			{ "btn_select2_2",				"tx_select_name"  	},			// 14:2_2
			{ "btn_select3_1",				"tx_select_name"  	},			// 15:3_1
			{ "btn_select3_2",				"tx_select_name"  	},			// 16:3_2
			{ "btn_select3_3",				"tx_select_name"  	},			// 17:3_3
			{ null,							"tx_item_count"  	},			// 18:中央数字
			{ null,							"tx_item_count_hd"  },			// 19:中央数字
			{ null,							"tx_item_exam"  	},			// 20:注釈テキスト

			{ "set_gesho",					"tx_gesho_1" 		},			// 下書き
			{ "set_gesho",					"tx_gesho_2" 		},			// 下書き
		};

        // ビューイメージリスト
        string[,] ViewImageList = new string[,]
        {
			{ null,							"com_item_ico_001" 		},		// 0:アイテム小アイコン
			{ null,							"icon_base" 			},		// 1:アイテムベース(大)
			{ null,							"btn_tx_win_alart_yes" 	},		// 2:はい
			{ null,							"btn_tx_win_alart_no" 	},		// 3:いいえ
			{ null,							"btn_tx_win_alart_ok" 	},		// 4:OK

			{ "btn_ok",						"parts_win_alart_m" 	},		// 5:ベース1
			{ "btn_no",						"parts_win_alart_m_red" },		// 6:ベース2
			{ "btn_ok",						"parts_win_alart_m" 	},		// 7:ベース3
			{ "btn_ok",						"parts_win_alart_m"	 	},		// 8:ベース閉じるボタン

			{ "btn_select1_1",				"parts_win_alart_sel" 	},		// 9
			{ "btn_select2_1",				"parts_win_alart_sel" 	},		// 10
			{ "btn_select2_2",				"parts_win_alart_sel" 	},		// 11
			{ "btn_select3_1",				"parts_win_alart_sel" 	},		// 12
			{ "btn_select3_2",				"parts_win_alart_sel" 	},		// 13
			{ "btn_select3_3",				"parts_win_alart_sel" 	},		// 14

			// 背面板
			{ null,							"parts_win_scr_black" 	},		// 15:パーツ
		};

        // UIC
        string[,] UicList = new string[,]
        {
			{ "btn_yes",					"btn_s04_01" },		// (ボタン(通常・決定))
			{ "btn_no",						"btn_s04_02" },		// (ボタン(キャンセル)
			{ "btn_ok",						"btn_s04" },		// (ボタン(OK)
			{ "common_hd_bt_close_s",		"btn" },			// (ボタン(閉じる)
			{ "btn_select1_1",				"btn_sel" },		// SM・１
			{ "btn_select2_1",				"btn_sel" },		// M・１
			{ "btn_select2_2",				"btn_sel" },		// M・２
			{ "btn_select3_1",				"btn_sel" },		// SM・１
			{ "btn_select3_2",				"btn_sel" },		// SM・２
			{ "btn_select3_3",				"btn_sel" },		// SM・３
		};

        // UICマネージャー外用のウィンドウデータ
        string[] ExtWindowList = new string[]
        {
            "set_message",		// 入力エリア・M
			"set_message2",			// 入力エリア・SM,SM2
			"set_message_s",	// 入力エリア・S
			"set_message_w",	// 入力エリア・W
			"parts_win_hd",		// 共通のヘッダー領域
			"set_item_get",		// アイテム獲得
            "parts_win_alart_m",// 選択ウィンドウ
            "parts_win_alart_m2",// 選択ウィンドウ
            "parts_win_hd2",// ヘッダー２
        };

		// イベントリスト
		BaseUIC.UICEventerCall[] UicEventList = new BaseUIC.UICEventerCall[]
		{
			new BaseUIC.UICEventerCall(ContCbButtonDecide),	// 決定ボタン
			new BaseUIC.UICEventerCall(ContCbButtonCancel),	// キャンセルボタン
		};

		// フレーム制御計
		BaseUIC.UICEventerCall_Frame[] UicEventFrameList = new BaseUIC.UICEventerCall_Frame[]
		{
			new BaseUIC.UICEventerCall_Frame(ContCbButtonFrame),	// 決定ボタン
			new BaseUIC.UICEventerCall_Frame(ContCbButtonFrame),	// キャンセルボタン
		};

		// 外用テクスチャー情報
		string[] OtherTextureList = new string[]
		{
			"parts_win_scr_black",	// 背面板 
			"parts_win_scr_black2",	// 背面板(黒)
		};

		// Layoutオブジェクトの数分、繰り返し
		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_off_layout");
		// MAIN and OFF read the same closed-state file. MAIN starts in the closed pose and is the
		// one that is drawn, while OFF and ON serve only as animation targets.
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_on_layout");


        // Only MAIN gets a draw layer and is made visible. ContMain hides it again after the close
        // animation.
        m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);
        m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);

        // プレハブを設定し、レイアウト読み込み
        m_LayoutBase.FontPrefab = m_PrefabFont1;
        // m_Layer+1 gives the main text the depth of the next layer, while the shadow font on the
        // following lines uses m_Layer's own depth.
        m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth((Render2DManager.eLayer)(m_Layer+1)));
        m_LayoutBase.ShadowFontPrefab = m_PrefabFont2;
        m_LayoutBase.ShadowFontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));
        // Loaded into m_LayoutBase, which is then textured and attached under MAIN's "win_alart"
        // view, so it moves with MAIN's open and close animation.
        m_LayoutBase.ReadXmlWithCache("Layout/layout/win_alart/" + LayoutObjectList[0]);


        // デフォルトテクスチャの設定
        {
            // The UV list built from this chain supplies the base layout's textures and, by name,
            // the extra back board textures.
            sampleTc = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/win_alart_pack"));     // デフォルトテクスチャの指定

            // テクスチャのUVリストを指定
            sampleUVList.InitTex("Layout/tex/win_alart_pack_uvlist", sampleTc);

			// Applies the UV list to m_LayoutBase, which gives the loaded layout its default
			// textures.
			m_LayoutBase.SettingTexture(sampleUVList);
        }

		// 描画レイヤーを設定
		m_LayoutBase.SetDrawLayer(m_Layer);			
		m_LayoutBase.SetDisp(true);

		// 現在のルートに、追加
        ((AbsoluteLayout)m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("win_alart")).AddView(m_LayoutBase.Root);

		// 外用テクスチャー情報初期化
		for (int i = 0; i < m_TexUVDataOther.Length; i++)
		{
			// Looked up by name in the same UV list. OtherTextureList[i] must line up with
			// eOtherTexNo, so index 1 gives the black board used by InitStart2.
			m_TexUVDataOther[i] = sampleUVList.GetUVDataAndTexture(OtherTextureList[i]);
		}

        // data:各スクリーンで使うテキストビュー
        for (int i = 0; i < m_ViewText.Length; i++)
        {
			// A null parent means the child id is looked up on its own. Rows 12..17 all use
			// "tx_select_name", so they also give the parent to tell the select buttons apart.
			if(ViewTextList[i,0] == null){
            	m_ViewText[i] = m_LayoutBase.FindViewFromId(ViewTextList[i,1]) as TextView;
			}else{
            	m_ViewText[i] = m_LayoutBase.FindViewFromId(ViewTextList[i,0],ViewTextList[i,1]) as TextView;
			}
            

            // 取得できるとき
            if (m_ViewText[i] != null)
            {
				// テキスト初期化
				m_ViewText[i].DrawMode = ViewBase.EDrawMode.sprite;
				// Every text view that was found is switched to sprite drawing, enabled and
				// emptied. Ids that are not found leave null slots, which later code checks before
				// use.
				m_ViewText[i].enabled = true;
				m_ViewText[i].Text = string.Empty;

				m_ViewText[i].SetRichColorUse();
            }
        }


        // data:各スクリーンで使うイメージビュー
		for (int i = 0; i < m_ViewImage.Length; i++)
        {
			// Same parent and child rule as the text lookup. Several rows share
			// "parts_win_alart_m" and "parts_win_alart_sel", so the parent picks the one meant.
			if(ViewImageList[i,0] == null){
            	m_ViewImage[i] = m_LayoutBase.FindViewFromId(ViewImageList[i,1]) as ImageView;
			}else{
            	m_ViewImage[i] = m_LayoutBase.FindViewFromId(ViewImageList[i,0],ViewImageList[i,1]) as ImageView;
			}
        }


		// 追加レイアウト
		for(int i = 0; i < UicList.Length/2;i ++)
		{
			// Length on a two-dimensional array counts every element, so 20 / 2 gives the 10 rows,
			// one per value from BUTTON_DECIDE to BUTTON_SELECT3_3.
			m_AbLayout[i] = m_LayoutBase.FindViewFromId(UicList[i,0]) as AbsoluteLayout;
		}
		for(int i = 0; i < ExtWindowList.Length;i ++)
		{
		        // Shifted by BUTTON_NUM so the slots line up with eAbLayout. For example,
		        // "set_message" lands in 10 (INPUT_AREA_M) and "parts_win_hd2" lands in 18
		        // (HEADER2).
		        m_AbLayout[i + (int)eAbLayout.BUTTON_NUM] = m_LayoutBase.FindViewFromId(ExtWindowList[i]) as AbsoluteLayout;
		}


        // data:各スクリーンで使うボタンビュー
		for(int i = 0; i < UicList.Length/2;i ++)
		{
			// The button image is the child of the same parent listed in UicList. A missing one
			// stays null and gets no UIC wrapper below.
			m_ViewButton[i] = m_LayoutBase.FindViewFromId(UicList[i,0],UicList[i,1]) as ImageButton;

			// ピクセル判定を無くしておく
			if (m_ViewButton[i] != null) m_ViewButton[i].GetPixelFlag = false;
		}


        // 汎用的な処理を共通化
        // map用ボタンの生成
		for(int i = 0; i < UicEventList.Length;i ++)
		{

            // Loops over UicEventList, which has 2 entries, so only the decide and cancel buttons
            // get a BaseUIC wrapper. The remaining m_BaseUic slots stay null.
            if (m_ViewButton[i] != null && UicEventFrameList[i] != null)
            {
				m_BaseUic[i] = new BaseUIC(m_LayoutBase, UicList[i,0], UicList[i,1]);
				// Both the press callback and the per-frame callback are tied to ReleaseIn. The
				// press callback records the button and plays a sound, and the frame callback
				// keeps the keyboard on cooldown.
				m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, UicEventList[i]);
				m_BaseUic[i].SetEventCallObject_Frame(BaseUIC.eEventType.ReleaseIn, UicEventFrameList[i]);
				m_UicManagerBase.AddUIC(m_BaseUic[i]);
            }
		}


		// フレームの遅延を調整
        m_UicManagerBase.SetDelayCallbackFrm(6);
		// The manager receives the whole base layout as its root and takes input from the start.
		// ContMain still calls its Update only while m_DispFg is set.
		m_UicManagerBase.AddRootLayout(m_LayoutBase, 0);
        m_UicManagerBase.InputEnable = true;

		// 表示開始
		SetDispStart();
	}



	/// <summary>
	/// テキスト初期化
	/// </summary>
	static void SetTextDataClear()
	{
        // テキストビューの処理
        for (int i = 0; i < m_ViewText.Length; i++)
        {
            // ビューがあり
            if (m_ViewText[i] != null)
            {
                // Missing views are skipped. Only the visible text is cleared, and m_TextData
                // keeps its strings.
                m_ViewText[i].Text = string.Empty;
            }
        }
	}


	/// <summary>
	/// 表示開始処理
	/// </summary>
    static void SetDispStart()
    {
		// Runs at the end of InitFlashData, which is why InitStart2 writes the main text to its
		// view only after that call.
		SetTextDataClear();


		// Hides every button parent and external window, including missing ones, which are
		// skipped.
		for (int i = 0; i < m_AbLayout.Length; i++)
		{
			// 取得できるかどうか
			if (m_AbLayout[i] != null)
			{
				m_AbLayout[i].enabled = false;
			}
		}


		// Slots 0 and 1 are used without a null check, so the layout must contain "btn_yes" and
		// "btn_no".
		m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true;		// ボタン(決定)
		m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true;		// ボタン(キャンセル)
    }



    //=========================================
    // 入力用処理

    /// <summary>
    /// ボタンのコールバック(フレーム制御)
    /// </summary>
    /// <param name="frame"></param>
    static void ContCbButtonFrame(int frame)
    {
        // 無操作
        UnityTool.KeyBoard_SetCooldown();
    }


    /// <summary>
    /// ボタンのコールバック(決定)
    /// </summary>
    static void ContCbButtonDecide()
    {
		// Read by ChkDispClear on a later ContMain, which clears m_DispReq and so starts closing.
		// GetInputButton then returns the value once m_DispFg has dropped.
		m_InputType = eAbLayout.BUTTON_DECIDE;


		// 無操作
		UnityTool.KeyBoard_SetCooldown();

		// SE再生
		ComSound.SetOk();
    }


    /// <summary>
    /// ボタンのコールバック(キャンセル)
    /// </summary>
    static void ContCbButtonCancel()
    {
        // Follows the same closing path as the decide button, but plays the cancel sound instead.
        m_InputType = eAbLayout.BUTTON_CANCEL;

        // 無操作
        UnityTool.KeyBoard_SetCooldown();

        // SE再生
        ComSound.SetCancel();
    }


	/// <summary>
	/// 消去条件の判定と制御
	/// </summary>
	static private void ChkDispClear()
	{
		// ボタンステータスつきのものは無視
		if ((m_InputType != eAbLayout.NONE) && (m_ButtonClearOffReq[(int)m_InputType]))
		{
			// The cast is only valid for button values 0..9, because m_ButtonClearOffReq has
			// BUTTON_NUM entries. A flagged button keeps the dialog open and is delivered at once
			// by GetInputButton.
			return;
		}

		// OK
		if (m_InputType == eAbLayout.BUTTON_DECIDE)
		{
			// Clearing the request has effect only on the following ContMain, because this check
			// runs after ContMain has already handled m_DispReq for the current call.
			m_DispReq = false;
		}

		// キャンセル
		if (m_InputType == eAbLayout.BUTTON_CANCEL)
		{
			m_DispReq = false;
		}

		
	}


	/// <summary>
	/// Main文
	/// </summary>
    public static void ContMain()
    {
		// 確保されていない？
		if (m_LayoutAnime == null) return;

		// 確保されていない？
		if (m_LayoutAnime[(int)eLayoutAnime.MAIN] == null) return;


		// Counts m_AutoCloseRest down once per call. At 0 or below it clears m_DispReq, and keeps
		// clearing it on every later call until the flag is turned off.
		if (m_AutoNotCloseFg)
		{
			m_AutoCloseRest--;				// 自動消去

			// タイムアップ
			if (m_AutoCloseRest <= 0)
			{
				// ウィンドウは閉じているはず
				// reqの操作
				m_DispReq = false;

				// 次のフレーム以降。もう一度、設定しなおし場合は、再度、m_AutoNotCloseFg = false;を行うこと
			}
		}


		// 非表示状態？
		if (!m_DispReq)
		{
			// 表示中
			if (m_DispFg)
			{
				// 1frame前に行っているが、戻っってくることあるので念のため
				UnityTool.KeyBoard_SetCooldown();

				// Closing spans several calls. The first sets the OFF request, plays the close
				// sound and may fade out, and the step switch at the end of that same call starts
				// the OFF animation. Later calls wait until CheckAnimation reports false, then
				// hide MAIN and clear m_DispFg.
				if (m_LayoutAnimeStepReq == eLayoutAnime.OFF)
				{
					if (!m_LayoutAnime[(int)eLayoutAnime.MAIN].CheckAnimation())
					{
						m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(false);
						m_LayoutAnimeStep = eLayoutAnime.OFF;

						m_DispFg = false;
					}
				}
				else
				{
					m_LayoutAnimeStepReq = eLayoutAnime.OFF;

					// 閉じる効果音
					ComSound.SetWindowClose();

					// 前のフレームの状態に応じて、フェードの処理を入れ込む
					if (m_FadeBeforeFg) { Fader.StartFadeOut(); }
				}
			}

            
		}
		else
		{
            // 表示していない
            if (!m_DispFg)
            {
                // 表示設定
                m_LayoutAnimeStepReq = eLayoutAnime.ON;
                // Reached on the first call after InitStart2, and again whenever m_DispReq becomes
                // true while hidden. The ON request makes the step switch below play the open
                // animation.
                m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);

				// 開くときのSE
				if (m_OpenSeReq != -2) { ComSound.PlaySe((ComSound.eSeList)m_OpenSeReq); }
				else { ComSound.SetWindowOpen(); }

				// From here on, the decide and cancel presses are checked and the UIC manager is
				// updated on every call.
				m_DispFg = true;
            }
		}



		// 表示時からのカウント
		Utility.AddCount(ref m_CntDisp, 1);

        // 表示中のときのみ入力を処理
        if (m_DispFg)
        {
			// 消去条件の判定と制御
			ChkDispClear();


			// UICマネージャーの処理アップデート
			m_UicManagerBase.Update(true, true);
        }




		// 切り替え
		if (m_LayoutAnimeStep != m_LayoutAnimeStepReq)
		{
			// The step is copied before use, so the animation restarts only once per change of
			// request.
			m_LayoutAnimeStep = m_LayoutAnimeStepReq;

			// Resets MAIN's animations and starts them with the DISP_ANIME_SEC (0.05 s) length.
			// The next line then sets the target pose from the ON or OFF layout picked by the
			// step.
			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();

			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DISP_ANIME_SEC);
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);
		}


		// Advances the animation by the frame time on every call, including calls where the dialog
		// is closing or hidden.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());	// 表示アニメ用


        // Update and Draw run on every call after allocation. Whether anything shows depends on
        // MAIN's SetDisp state.
        m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
        m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();
        

		// 番兵
		return;
    }


	/// <summary>
	/// 入力あるボタンの取得
	/// </summary>
	public static eAbLayout GetInputButton()
	{
		// Each path that returns the stored button resets m_InputType, so a press is handed out
		// only once. While the dialog is still open and the button has no clear-off flag, NONE is
		// returned and the value is kept.
		eAbLayout InputType = m_InputType;

		// ボタンの場合は、消去フラグを消上に判定
		if ((m_InputType != eAbLayout.NONE) && (m_ButtonClearOffReq[(int)m_InputType]))
		{
			m_InputType = eAbLayout.NONE;

			return InputType;
		}

		// 表示が閉じていた場合は、情報を消しておく
        if (!m_DispFg)
		{
			// After closing finishes, the press that closed the dialog is returned here, for
			// example BUTTON_DECIDE for a retry.
			m_InputType = eAbLayout.NONE;

			return InputType;
		}

		// 無いとき
		return eAbLayout.NONE;
	}


	/// <summary>
	/// 入力あるボタンのクリア
	/// </summary>
	public static void SetInputButtonClear()
	{
        // Drops a press that has not been returned yet, so a later GetInputButton gives NONE.
        m_InputType = eAbLayout.NONE;
	}

    /// <summary>
    /// 描画下レイヤーの変更
    /// </summary>
    public static void SetLayer(Render2DManager.eLayer layer)
    {
        // Only InitFlashData reads m_Layer, so this must be called before InitStart2 to change
        // where the dialog is drawn.
        m_Layer = layer;
    }
}
