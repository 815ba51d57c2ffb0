/*
 * Shows one modal alert window at a time, kept entirely in static fields. InitStart allocates the
 * view arrays, loads the window layout and textures for the chosen layout type, wires each button
 * to a callback and enables only the parts that the layout and button types call for. SetLayer has
 * to come before InitStart, while the other setters (texts, item icon, sounds, button looks, auto
 * close) only work after it. ContMain must run every frame: it plays the open animation, lets
 * button presses set m_InputType, and plays the close animation once a press, the back check, the
 * auto-close countdown or a cleared DispReq ends the request. GetInputButton hands the pressed
 * button back only after the close animation ends, unless SetButtonClearOffReq marked that button,
 * and OnGUI draws and filters the text-input field when one is enabled.
 */
using UnityEngine;

/// <summary>
/// 汎用シンプルアラート表示処理.
/// </summary>
public static class ComDisp2DAlart
{
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP;	// デフォルトのレイヤー.
	/// <summary>
	/// Duration handed to StartAllAnimation each time ContMain switches the MAIN layout between its
	/// open and close animations.
	/// </summary>
	private const float DISP_ANIME_SEC = 0.05f;		// 開く時間.

	// eAbLayout → eViewImage 変換テーブル.
	private static eViewImage[] m_ConvAbLayoutToViewImage = {
		eViewImage.BUTTON1, eViewImage.BUTTON2, eViewImage.BUTTON3, eViewImage.NONE, eViewImage.NONE, eViewImage.NONE, eViewImage.NONE
	};

	// BOM変換テーブル.
	private static int[] m_BomIconSwfTex = {
		3,	// zan_cursor_w					zen_cursor_w
		3,	// zan_cursor_wp				zen_cursor_w
		4,	// zan_cursor_key				zen_cursor_key
		5,	// zan_icon_armor_low			zen_icon_armor_low
		6,	// zan_icon_accessory_middle	zen_icon_accessory_middle
		7,	// zan_icon_accessory_high		zen_icon_accessory_high
	};

	// アニメーションステップ.
	private enum eLayoutAnime
	{
		/// <summary>
		/// MAIN is the only layout that is ever drawn. OFF and ON are loaded purely as animation
		/// sources, and ContMain copies their animations into MAIN whenever the step changes. MAIN
		/// starts from the same file as OFF.
		/// </summary>
		MAIN = 0,
		OFF,
		ON,

		NUM,
	};

	// レイアウト関連.
	private static FontObject.PrefabObject	m_PrefabFont1	= null;	// 表示させるフォント.
	/// <summary>
	/// Both font prefabs are read from SystemManager by InitStart and handed to m_LayoutBase by
	/// InitFlashData, each at its own layer depth.
	/// </summary>
	private static FontObject.PrefabObject	m_PrefabFont2	= null;	// 表示させるフォント.
	/// <summary>
	/// Indexed by eLayoutAnime.
	/// </summary>
	private static Layout[]		m_LayoutAnime	= null;	// アニメーション用.
	/// <summary>
	/// Holds the window chosen by m_LayoutType. Every text, image, button and area lookup in
	/// InitFlashData searches this layout.
	/// </summary>
	private static Layout		m_LayoutBase	= null;	// アニメーション以外の処理用.
	/// <summary>
	/// Its root is attached beneath the base layout's close-button slot, but only when the chosen
	/// window has that slot.
	/// </summary>
	private static Layout		m_LayoutExit	= null;	// 閉じるボタン.

	// UIC関連.
	private static UICManager	m_UicManagerBase	= null;	// 汎用UIC管理.
	/// <summary>
	/// One entry per button value below eAbLayout.BUTTON_NUM. An entry stays null when the chosen
	/// window lacks that button, so SetButtonGrayOut needs the button to exist.
	/// </summary>
	private static BaseUIC[]	m_BaseUic			= null;

	// ビュー関連.
	private static TextView[]			m_ViewText		= null;	// テキスト表示用.
	/// <summary>
	/// Indexed by eViewImage. Entries whose id is not in the loaded layout stay null.
	/// </summary>
	private static ImageView[]			m_ViewImage		= null;	// テクスチャ表示用.
	/// <summary>
	/// Indexed by the button values of eAbLayout, the same as m_BaseUic.
	/// </summary>
	private static ImageButton[]		m_ViewButton	= null;	// ボタンテクスチャ用.
	private static SwfView[]			m_ViewSwf		= null;	// BOM用.
	/// <summary>
	/// Indexed by every eAbLayout value from 0 to NUM - 1. Buttons come first, and the non-button
	/// areas begin at BUTTON_NUM.
	/// </summary>
	private static AbsoluteLayout[]		m_AbLayout		= null;	// 便利な非表示切り替え用のレイアウト.
	/// <summary>
	/// Null when the chosen window has no "tx_mes_input" view.
	/// </summary>
	private static EditTextView			m_ViewEditText	= null;	// テキスト入力用.

	// テクスチャ関連.
	private static UvData_And_Texture[]	m_TexUVDataButton	= null;
	/// <summary>
	/// These arrays, together with m_TexUVDataButton, are indexed by eButtonTexBase, eOtherTexNo
	/// and eButtonTexNo. All three are filled from the win_alart pack's UV list in InitFlashData.
	/// </summary>
	private static UvData_And_Texture[]	m_TexUVDataButBase	= null;
	private static UvData_And_Texture[]	m_TexUVDataOther	= null;

	// アニメーション関連.
	private static SpriteAnime[] m_SpAnime = null;

	// レイヤー設定.
	private static Render2DManager.eLayer m_Layer = DEFAULT_LAYER;

	// レイアウトタイプ関連.
	public enum eLayoutType
	{
		/// <summary>
		/// Selects the entry of flashNameA in InitFlashData, so this order must match that array's
		/// order.
		/// </summary>
		NORMAL_M = 0,	// 説明一行　タイトル一行.
		NORMAL_SM,		// 説明二行　タイトル一行.
		NORMAL_S,		// 説明四行　タイトル一行.
		NORMAL_SS,		// 説明三行　タイトルなし.
		NORMAL_W,		// 説明一行　タイトル一行 横長い.

		/// <summary>
		/// These four types have no case in the layout-type switch of SetDispStart. Their parts are
		/// enabled only by the button type and by the later setters.
		/// </summary>
		SELECT,			// 選択肢メッセージ.
		ITEM_INFO,		// アイテム情報.
		ITEM_LIST,		// アイテムリスト.
		REFUND,			// 分解.
		NUM,
	}

	// ボタンタイプ関連.
	public enum eButtonType
	{
		/// <summary>
		/// Drives the second switch in SetDispStart, which turns on the buttons and areas each type
		/// needs.
		/// </summary>
		NONE = 0,		// なし
		EXIT_ONLY,		// 閉じるボタン
		OK_ONLY,		// 決定ボタン
		SELECT,			// 決定・キャンセル
		EXIT_SELECT,	// 決定・キャンセル・右上終了
		SELECT1,		// 選択肢1
		SELECT2,		// 選択肢2
		SELECT3,		// 選択肢3
		SELECT3_EXIT,	// 選択肢3つ + 右上終了
		/// <summary>
		/// The INPUT_TEXT types enable m_ViewEditText without a null check, so the chosen window
		/// must contain the input field.
		/// </summary>
		INPUT_TEXT_M,	// テキスト入力 OK右上終了	(説明大)
		INPUT_TEXT_SM,	// テキスト入力 OK右上終了	(説明小)
		INPUT_TEXT_S,	// テキスト入力 OK終了		(説明大)
		INPUT_TEXT_W,	// テキスト入力 OK終了		(説明小)
		REFUND,			// 分解時のボタン
		NUM,
	}

	// ボタン選択結果列挙体.
	public enum eAbLayout
	{
		/// <summary>
		/// Stays NONE until a button callback records a press. GetInputButton also returns NONE
		/// while the alert is still shown.
		/// </summary>
		NONE = -1,			// なし

		/// <summary>
		/// The values from BUTTON_DECIDE to BUTTON_REFUND_CANCEL index m_BaseUic, m_ViewButton,
		/// m_SeReq and m_ButtonClearOffReq. They also index the ablName, orderEventCall and
		/// orderEventCall_Frame tables, so the order here must match all of them.
		/// </summary>
		BUTTON_DECIDE = 0,	// 汎用決定ボタン.
		BUTTON_CANCEL,		// 汎用キャンセルボタン.

		BUTTON_OK,			// 汎用OKボタン.
		BUTTON_EXIT,		// 汎用閉じるボタン.

		BUTTON_SELECT1_1,	// 選択肢1つ目.
		BUTTON_SELECT2_1,	// 選択肢2つ目1個目.
		BUTTON_SELECT2_2,	// 選択肢2つ目2個目.
		BUTTON_SELECT3_1,	// 選択肢3つ目1個目.
		BUTTON_SELECT3_2,	// 選択肢3つ目2個目.
		BUTTON_SELECT3_3,	// 選択肢3つ目3個目.

		/// <summary>
		/// BUTTON_ITEM_INFO and BUTTON_REFUND_MOVE are wired to the decide callback and
		/// BUTTON_REFUND_CANCEL to the cancel callback. A press on them therefore records
		/// BUTTON_DECIDE or BUTTON_CANCEL, never its own value.
		/// </summary>
		BUTTON_ITEM_INFO,	// アイテム情報ボタン.

		BUTTON_REFUND_MOVE,		// 分解素材移動ボタン.
		BUTTON_REFUND_CANCEL,	// 分解素材キャンセルボタン.

		BUTTON_NUM,			// ボタン数.

		/// <summary>
		/// INPUT_AREA_M shares the value 13 with BUTTON_NUM. From here on the values index only
		/// m_AbLayout, in the order of ablName2. They must not be passed to SetSeReq,
		/// SetButtonClearOffReq or SetButtonGrayOut, whose arrays have only 13 entries.
		/// </summary>
		INPUT_AREA_M = BUTTON_NUM,	// テキスト入力エリア.
		INPUT_AREA_SM,		// テキスト入力エリア.
		INPUT_AREA_S,		// テキスト入力エリア.
		INPUT_AREA_W,		// テキスト入力エリア.

		HEADER,				// ヘッダーあり.
		GET_ITEM,			// アイテム獲得窓.

		SELECT_WINDOW_M,	// 選択肢窓(大)
		SELECT_WINDOW_SM,	// 選択肢窓(小)

		HEADER2,			// ヘッダーあり(BOM無し)

		NUM,				// エリア数.
	};

	// ビュー画像.
	public enum eViewImage
	{
		/// <summary>
		/// The order matches the 16 rows of viewImageName. NONE marks the buttons in
		/// m_ConvAbLayoutToViewImage that have no image label.
		/// </summary>
		NONE = -1,			// なし

		ITEM_ICON = 0,		// アイテムアイコン.
		ITEM_BASE,			// アイテムアイコン.

		BUTTON1,			// ボタンアイコン1つ目.
		BUTTON2,			// ボタンアイコン2つ目.
		BUTTON3,			// ボタンアイコン3つ目.

		BUT_BASE1,			// ボタンバース(OK&!OK).
		BUT_BASE2,			// ボタンバース(NO).
		BUT_BASE3,			// ボタンバース(!OK ワイド).

		BUT_BASE_CLOSE,		// ボタンバース(の ✕).

		BUT_BASE_SEL1_1,	// ボタンバース(3行Ex).

		BUT_BASE_SEL2_1,	// ボタンバース(3行Av).
		BUT_BASE_SEL2_2,	// ボタンバース(3行Ex).

		BUT_BASE_SEL3_1,	// ボタンバース(4行Av).
		BUT_BASE_SEL3_2,	// ボタンバース(4行Be 4行目削除).
		BUT_BASE_SEL3_3,	// ボタンバース(4行Be 3行目削除).

		BACK_BOARD,			// 背景.

		NUM,				// 表示テクスチャ数.
	};

	// スワフ画像.
	private enum eViewSwf
	{
		/// <summary>
		/// Indexes both m_ViewSwf and m_SpAnime.
		/// </summary>
		BOM_ICON = 0,	// BOMアイコン.

		NUM,			// スワフ数.
	};

	// テキスト表示.
	public enum eViewText
	{
		/// <summary>
		/// The order matches the 23 rows of viewTextName and the slots of m_TextData.
		/// </summary>
		MAIN_TEXT = 0,		// メイン文章.
		HEADER,				// ヘッダー文章.
		INPUT_MAIN,			// 入力テキスト文章.
		INPUT_GUIDE,		// 入力文章.

		/// <summary>
		/// BUTTON1 and BUTTON2 are the only text views that SetButtonText writes, for DECIDE and
		/// CANCEL respectively.
		/// </summary>
		BUTTON1,			// ボタンテキスト 決定(OK系はこっちのみ).
		BUTTON2,			// ボタンテキスト キャンセル.

		ITEM_NAME,			// アイテム名.
		ITEM_GUIDE,			// 説明文章.

		SEL_M_TOP,			// 選択肢窓(大)上.
		SEL_M_BOTTOM,		// 選択肢窓(大)下.

		SEL_SM_TOP,			// 選択肢窓(小)上.
		SEL_SM_BOTTOM,		// 選択肢窓(小)下.

		SELECT1_1,			// 選択肢1つ目.
		SELECT2_1,			// 選択肢2つ目1個目.
		SELECT2_2,			// 選択肢2つ目2個目.
		SELECT3_1,			// 選択肢3つ目1個目.
		SELECT3_2,			// 選択肢3つ目2個目.
		SELECT3_3,			// 選択肢3つ目3個目.

		ITEM_COUNT1,		// アイテムの数.
		ITEM_COUNT2,		// アイテムの数のセット文章.
		ITEM_EXP,			// アイテムの説明文.

		MAIN_LEFT,			// メイン文章(左揃え).
		MAIN_RIGHT,			// メイン文章(右揃え).

		NUM,				// テキスト表示数.
	};

	// テクスチャ(ボタン)種類.
	public enum eButtonTexNo
	{
		/// <summary>
		/// The order matches buttonTexName in InitFlashData. SetButtonTexture uses these values to
		/// index m_TexUVDataButton.
		/// </summary>
		DOWNLOAD = 0,		// 「ダウンロード」ボタンテクスチャ.
		BUY_RYU,			// 「りゅーで購入する」ボタンテクスチャ.
		QUEST,				// 「クエストに行く」ボタンテクスチャ.

		DEVELOP,			// 「成長させる」ボタンテクスチャ.
		RESTART,			// 「やり直す」ボタンテクスチャ.
		RETIRE,				// 「退院する」ボタンテクスチャ.
		KAKU,				// 「確認する」ボタンテクスチャ.
		WEPUP,				// 「強化する」ボタンテクスチャ.
		TWEET,				// 「Twitterで共有」ボタンテクスチャ.
		SHARE,				// 「SNSで共有」ボタンテクスチャ.
		GOLD,				// 「MMで補填」ボタンテクスチャ.
		RE_SELECT,			// 「選択肢に戻る」ボタンテクスチャ.
		TITLE,				// 「タイトルに戻る」ボタンテクスチャ.
		WEB_PAGE,			// 「お知らせページ」ボタンテクスチャ.

		NUM,				// テクスチャ数.
	};

	// テクスチャ(ボタンベース)種類.
	public enum eButtonTexBase
	{
		/// <summary>
		/// The order matches buttonBaseTexName.
		/// </summary>
		NORMAL_BLUE = 0,	// 普通の青.
		NORMAL_RED,			// 普通の赤.
		WIDE_BLUE,			// ワイドの青.
		WIDE_RED,			// ワイドの赤.

		NUM,
	};

	// テクスチャ(その他)種類.
	public enum eOtherTexNo
	{
		/// <summary>
		/// InitStart puts BACK_BOARD_BLACK on the backboard when the screen was faded out as the
		/// alert opened.
		/// </summary>
		BACK_BOARD_NORMAL = 0,	// 白背景.
		BACK_BOARD_BLACK,		// 黒背景.

		NUM,					// テクスチャ数.
	};

	// 描画中のレイアウトタイプ.
	private static eLayoutType m_LayoutType = eLayoutType.NORMAL_M;
	// 描画中のボタンタイプ.
	private static eButtonType m_ButtonType = eButtonType.NONE;
	// ボタン入力結果.
	private static eAbLayout m_InputType = eAbLayout.NONE;

	// アニメーション " 現在の実行ステップ" と" 次に実行させるステップ".
	private static eLayoutAnime m_LayoutAnimeStep    = eLayoutAnime.OFF;
	/// <summary>
	/// ContMain starts a new animation only when this request differs from m_LayoutAnimeStep.
	/// Requesting the step that is already current plays nothing.
	/// </summary>
	private static eLayoutAnime m_LayoutAnimeStepReq = eLayoutAnime.OFF;

	// 入力するデータ.
	private static string[] m_TextData = null;	// テキストデータ格納.
	/// <summary>
	/// Sized by eAbLayout.NUM and emptied in InitFlashData.
	/// </summary>
	private static string[] m_ButTextData = null;	// ボタンテキストデータ格納.
	/// <summary>
	/// Holds the wrapped result of CalcWrapText, which ContMesInputWindowDisp refreshes on each GUI
	/// pass while the input field is shown.
	/// </summary>
	private static string	m_EditTextRange = string.Empty;	// EditTextの表示可能な限界の文字数.

	// ボタン関連の情報.
	private static int[]	m_SeReq = null;		// SE情報.
	/// <summary>
	/// Counts ContMain frames since the last InitStart.
	/// </summary>
	private static int		m_CntDisp = 0;		// 表示している時間.
	/// <summary>
	/// Frames left before an automatic close. It is counted down only while m_AutoNotCloseFg is
	/// true.
	/// </summary>
	private static int		m_AutoCloseRest = -1;	// 自動で閉じるまでのフレーム.
	/// <summary>
	/// InitStart sets -2, which means the default open sound. Any other value is played as a sound
	/// id.
	/// </summary>
	private static int		m_OpenSeReq	= -1;	// オープン音.

	// ボタンのクリア関数を自分自身でやるか管理者が呼び出したかの判別用[TRUEの時は"ChkDispClear()"やらない].
	private static bool m_DispFg			= false;
	/// <summary>
	/// Together with m_DispFg this forms four states. Req true with Fg false is waiting to open,
	/// both true is shown, Req false with Fg true is closing, and both false is idle.
	/// </summary>
	private static bool m_DispReq			= false;

	private static bool	m_DispInterruptWait	= false;	// 表示させたら相手が呼び出し元を待つかの判別用[TRUEでマネージャがボタン入力を受け取っていない].

	/// <summary>
	/// A true entry keeps the alert open when that button is pressed. GetInputButton then reports
	/// the press at once.
	/// </summary>
	private static bool[] m_ButtonClearOffReq = null;	// 自動で閉じなくする(インプットをクリアにするのは別途必要).

	/// <summary>
	/// When true, ContMain counts m_AutoCloseRest down and closes the alert at zero.
	/// SetAutoCloseRestSec sets it, and InitStart clears it.
	/// </summary>
	private static bool m_AutoNotCloseFg = false;	// 自動で閉じなくする.

	// フェイド呼び出しフラグ.
	private static bool m_FadeBeforeFg	= false;

	/// <summary>
	/// 表示できる状態か(呼び出し元待ち)
	/// </summary>
	public static bool DispFg
	{
		get
		{
			// True from ContMain's opening frame until the close animation has finished.
			return m_DispFg;
		}
	}

	/// <summary>
	/// 描画リクエストを返す
	/// </summary>
	public static bool DispReq
	{
		get
		{
			return m_DispReq;
		}
		set
		{
			// Setting false from outside starts the close animation on the next ContMain.
			// InitStart sets it true.
			m_DispReq = value;
		}
	}

	/// <summary>
	/// 呼び出し元処理と同期停止させたら.
	/// </summary>
	public static bool DispInterruptWait
	{
		get
		{
			return m_DispInterruptWait;
		}
		set
		{
			m_DispInterruptWait = value;
		}
	}
	
	/// <summary>
	/// 初期化開始
	/// </summary>
	private static void InitStart()
	{
		// 表示要求か描画フラグが立っていない場合動作しなくする.
		if(m_DispFg || m_DispReq)
		{
			// Also checked by the public overload. Nothing is allocated while an alert is shown or
			// still requested.
			return;
		}

		// 開始時の割り当て(戻り値無し).
		m_LayoutAnime				= new Layout[(int)eLayoutAnime.NUM];
		m_LayoutBase				= new Layout();
		m_LayoutExit				= new Layout();

		m_UicManagerBase			= new UICManager();
		m_BaseUic					= new BaseUIC[(int)eAbLayout.BUTTON_NUM];

		m_ViewText					= new TextView[(int)eViewText.NUM];
		m_ViewImage					= new ImageView[(int)eViewImage.NUM];
		m_ViewButton				= new ImageButton[(int)eAbLayout.BUTTON_NUM];
		m_ViewSwf					= new SwfView[(int)eViewSwf.NUM];
		m_AbLayout					= new AbsoluteLayout[(int)eAbLayout.NUM];

		m_TexUVDataButton			= new UvData_And_Texture[(int)eButtonTexNo.NUM];
		m_TexUVDataButBase			= new UvData_And_Texture[(int)eButtonTexBase.NUM];
		m_TexUVDataOther			= new UvData_And_Texture[(int)eOtherTexNo.NUM];

		m_SpAnime					= new SpriteAnime[(int)eViewSwf.NUM];

		m_TextData					= new string[(int)eViewText.NUM];
		m_ButTextData				= new string[(int)eAbLayout.NUM];
		m_SeReq						= new int[(int)eAbLayout.BUTTON_NUM];
		m_ButtonClearOffReq			= new bool[(int)eAbLayout.BUTTON_NUM];

		for(int i = 0; i < m_LayoutAnime.Length; i++)
		{
			m_LayoutAnime[i]		= new Layout();
		}
		for(int i = 0; i < m_SeReq.Length; i++)
		{
			// -2 selects the default sound for the button, -1 silences it, and any other value is
			// a sound id. SetSeReq changes these, so it has to be called after InitStart.
			m_SeReq[i]				= -2;
		}
		for(int i = 0; i < m_ButtonClearOffReq.Length; i++)
		{
			m_ButtonClearOffReq[i]	= false;
		}

		m_InputType					= eAbLayout.NONE;

		m_DispFg					= false;
		// With m_DispReq true and m_DispFg false, the next ContMain takes its opening branch.
		m_DispReq					= true;

		// Only the flag is reset. m_AutoCloseRest keeps its old value until SetAutoCloseRestSec is
		// called.
		m_AutoNotCloseFg			= false;
		m_CntDisp					= 0;
		m_OpenSeReq					= -2;

		m_PrefabFont1 = SystemManager.Instance.FontPrefab;
		m_PrefabFont2 = SystemManager.Instance.ShadowFontPrefab;

		m_LayoutAnimeStep			= eLayoutAnime.OFF;
		// The current step OFF with a request of ON makes the first ContMain start the open
		// animation.
		m_LayoutAnimeStepReq		= eLayoutAnime.ON;
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	/// <param name="layout">レイアウトを選択.</param>
	/// <param name="button">ボタン配置を選択.</param>
	/// <param name="text_no">テキスト番号.</param>
	/// <param name="args">テキストにセットするパラメータ.</param>
	public static void InitStart(eLayoutType layout, eButtonType button, int text_no, params object[] args)
	{
		// 表示要求か描画フラグが立っていない場合動作しなくする.
		if(m_DispFg || m_DispReq)
		{
			// A call made while another alert is live is dropped whole, including its text.
			return;
		}

		// まずこいつを呼び出す.
		InitStart();

		// タイプ上書き.
		m_LayoutType	= layout;
		// Both types are set before InitFlashData, which reads m_LayoutType to pick the window
		// file and m_ButtonType through SetDispStart.
		m_ButtonType	= button;

		// メイン文章.
		if (text_no < 0)
		{
			// A negative text_no means args[0] is used as the literal text, so args must hold at
			// least one string.
			m_TextData[(int)eViewText.MAIN_TEXT] = (string)args[0];
		}
		else
		{
			// A null or empty lookup result is replaced by a fixed message.
			string getStr = ComMessage.GetText(ComMessage.eMesData.COMMON, text_no, args);
			if (getStr == null || getStr == string.Empty)
			{
				// For example, text_no 5 with eButtonType.SELECT and no message found gives the
				// fixed text and switches both the local and the stored button type to OK_ONLY.
				// This happens before InitFlashData, so only the OK button is enabled.
				if (text_no == 5 && button == eButtonType.SELECT)
				{// [Retry & Cancel]の[Retry無し]の時
					getStr = "通信に失敗しました。";
					button = eButtonType.OK_ONLY;
					m_ButtonType = button;
				}
				else
				{
					getStr = "通信に失敗しました。";
				}
			}

			m_TextData[(int)eViewText.MAIN_TEXT] = getStr;
		}

		// フラッシュをデータを再取得.
		InitFlashData();

		// テキストデータ上書き.
		if(m_ViewText[(int)eViewText.MAIN_TEXT] != null)
		{
			// Written after InitFlashData because SetDispStart empties every text view. If written
			// earlier, the main text would be erased.
			m_ViewText[(int)eViewText.MAIN_TEXT].Text	= m_TextData[(int)eViewText.MAIN_TEXT];
		}

		// フェイドアウトしてたら立ち上げる.
		if(Fader.ChkFadeOut())
		{
			// When the screen is faded out, it is faded back in and the backboard gets the black
			// texture. m_FadeBeforeFg then makes ContMain fade out again when the alert closes.
			Fader.StartFadeIn();
			m_ViewImage[(int)eViewImage.BACK_BOARD].SetTexture(m_TexUVDataOther[(int)eOtherTexNo.BACK_BOARD_BLACK], false);
			m_FadeBeforeFg = true;
		}
		else
		{
			m_FadeBeforeFg = false;
		}
	}
	
	/// <summary>
	/// 閉じる.
	/// </summary>
	public static void SetFinish()
	{
		// 表示フラグが立っていない場合動作しなくする.
		if (m_DispFg == false)
		{
			// Does nothing once m_DispFg is false, and ContMain sets it false when the close
			// animation ends.
			return;
		}
		
		int i;
		
		for (i = 0; i < m_SpAnime.Length; i++)
		{
			if (m_SpAnime[i] != null)
			{
				// These sprite animations are the ones SetItemNo creates for the BOM icon.
				m_SpAnime[i].Delete();
				m_SpAnime[i] = null;
			}
		}
		
		// レイアウトのあれこれ.
		for (i = 0; i < m_LayoutAnime.Length; i++)
		{
			// Each layout is destroyed and its list cleared before its reference is dropped below.
			m_LayoutAnime[i].Destroy();
			m_LayoutAnime[i].ClearList();
		}
		
		m_LayoutExit.Destroy();
		m_LayoutExit.ClearList();
		
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();

		// Clearing the manager removes the registered buttons and their callbacks.
		m_UicManagerBase.Clear();

		// 破棄.

		// レイアウトのあれこれ.
		for (i = 0; i < m_LayoutAnime.Length; i++)
		{
			m_LayoutAnime[i] = null;
		}

		// Once these are null, ContMain returns at its first check until the next InitStart.
		// m_DispReq is not changed here, and InitStart will not run while it is true.
		m_LayoutAnime	= null;
		m_LayoutBase	= null;
		m_LayoutExit	= null;

		m_UicManagerBase= null;
		m_BaseUic		= null;
		
		m_ViewText		= null;
		m_ViewImage		= null;
		m_ViewButton	= null;
		m_ViewSwf		= null;
		m_AbLayout		= null;
		m_ViewEditText	= null;

		m_TexUVDataButton = null;
		m_TexUVDataButBase = null;
		m_TexUVDataOther = null;

		m_SpAnime		= null;
		
		m_SeReq			= null;
		m_DispFg		= false;
	}

	/// <summary>
	/// フラッシュをロードしてイベント登録.
	/// </summary>
	private static void InitFlashData()
	{
		int i;

		// テクスチャリスト.
		TexUVList tuvList	= new TexUVList();
		// tuvList serves the alert pack, and tuvListEx serves the close-button pack.
		TexUVList tuvListEx	= new TexUVList();

		// フラッシュパックの名前.
		string[] flashNameA = {
			"win_alart_common_m_layout",	// NORMAL_M
			"win_alart_common_m2_layout",	// NORNAL_SM
			"win_alart_common_s_layout",	// NORMAL_S
			"win_alart_common_ss_layout",	// NORMAL_SS
			"win_alart_common_w_layout",	// NORMAL_W

			"win_alart_select_layout",		// SELECT

			"win_alart_item_info_layout",	// ITEM_INFO
			"win_alart_item_get_cover_layout",	// ITEM_LIST
			"win_alart_close_layout",		// REFUND
		};
		
		// 名前.
		string[,] viewTextName = new string[,] { { null, "alart_text" }, { null, "tx_win_hd" }, { null, "tx_mes_view" }, { null, "tx_message_guide" },
											{ null, "tx_btn_1" }, { null, "tx_btn_2" }, { null, "tx_item_name" }, { null, "tx_item_guide" },
											{ null, "tx_select_top" }, { null, "tx_select_bottom" }, { null, "tx_select_top2" }, { null, "tx_select_bottom2" },
											{ "btn_select1_1", "tx_select_name" }, { "btn_select2_1", "tx_select_name" }, { "btn_select2_2", "tx_select_name" },
											{ "btn_select3_1", "tx_select_name" }, { "btn_select3_2", "tx_select_name" }, { "btn_select3_3", "tx_select_name" },
											{ null, "tx_item_count" }, { null, "tx_item_count_hd" }, { null, "tx_item_exam" }, { "set_gesho", "tx_gesho_1" }, { "set_gesho", "tx_gesho_2" } };	// eViewText
		// Each row follows eViewImage (16 rows). A null first column means the view is found by
		// its own id alone, and otherwise by both ids.
		string[,] viewImageName = new string[,] { { null, "com_item_ico_001" }, { null, "icon_base" }, { null, "btn_tx_win_alart_yes" }, { null, "btn_tx_win_alart_no" }, { null, "btn_tx_win_alart_ok" },
				{ "btn_ok", "parts_win_alart_m" },	{ "btn_no", "parts_win_alart_m_red" },	{ "btn_ok", "parts_win_alart_m" },	{ "btn_ok", "parts_win_alart_m" },
				{ "btn_select1_1", "parts_win_alart_sel" }, { "btn_select2_1", "parts_win_alart_sel" }, { "btn_select2_2", "parts_win_alart_sel" }, { "btn_select3_1", "parts_win_alart_sel" },
										{ "btn_select3_2", "parts_win_alart_sel" }, { "btn_select3_3", "parts_win_alart_sel" }, { null, "parts_win_scr_black" } };	// eViewImage
		// Follows eViewSwf.
		string[] swfName = new string[] { "bom_dra" };			// eViewSwf
		// One row per button value, 13 rows in all. Column 0 is the area id and column 1 the
		// button inside it, and the same pair builds the button's BaseUIC.
		string[,] ablName = new string[,] { { "btn_yes", "btn_s04_01" },	{ "btn_no", "btn_s04_02" },
			{ "btn_ok", "btn_s04" },{ "common_hd_bt_close_s", "btn" },
			{ "btn_select1_1", "btn_sel" }, { "btn_select2_1", "btn_sel" }, { "btn_select2_2", "btn_sel" }, { "btn_select3_1", "btn_sel" }, { "btn_select3_2", "btn_sel" }, { "btn_select3_3", "btn_sel" },
											{ "btn_win_alart_info", "btn" }, { "btn_move", "btn" }, { "btn_cancel", "btn" } };	// eAbLayout.
		// Nine ids, stored at m_AbLayout indices 13 to 21, that is INPUT_AREA_M through HEADER2.
		string[] ablName2 = new string[] { "set_message", "set_message2", "set_message_s", "set_message_w", "parts_win_hd", "set_item_get", "parts_win_alart_m", "parts_win_alart_m2", "parts_win_hd2" };	// eAbLayout :: BUTTON_NUM 以降.
		
		// Indexed by button value. The registration loop runs over this array's length, so it must
		// stay as long as ablName.
		BaseUIC.UICEventerCall[] orderEventCall = new BaseUIC.UICEventerCall[] {
			ContCbButtonDecide,			// eAbLayout.BUTTON_DECIDE
			ContCbButtonCancel,			// eAbLayout.BUTTON_CANCEL
			ContCbButtonOk,				// eAbLayout.BUTTON_OK
			ContCbButtonExit,			// eAbLayout.BUTTON_EXIT

			ContCbButtonSelect11,		// eAbLayout.BUTTON_SELECT1_1
			ContCbButtonSelect21,		// eAbLayout.BUTTON_SELECT2_1
			ContCbButtonSelect22,		// eAbLayout.BUTTON_SELECT2_2
			ContCbButtonSelect31,		// eAbLayout.BUTTON_SELECT3_1
			ContCbButtonSelect32,		// eAbLayout.BUTTON_SELECT3_2
			ContCbButtonSelect33,		// eAbLayout.BUTTON_SELECT3_3

			ContCbButtonDecide,			// eAbLayout.BUTTON_ITEM_INFO テキストはDecideのみ
			ContCbButtonDecide,			// eAbLayout.BUTTON_REFUND_MOVE テキストはDecideのみ
			ContCbButtonCancel,			// eAbLayout.BUTTON_REFUND_CANCEL テキストはCancelのみ
		};

		// 音を鳴らさないボタン判別用.
		BaseUIC.UICEventerCall_Frame[] orderEventCall_Frame = new BaseUIC.UICEventerCall_Frame[] {
			ContCbButtonFrame,			// eAbLayout.BUTTON_DECIDE
			ContCbButtonFrame,			// eAbLayout.BUTTON_CANCEL
			ContCbButtonFrame,			// eAbLayout.BUTTON_OK
			ContCbButtonFrame,			// eAbLayout.BUTTON_EXIT

			ContCbButtonFrame,			// eAbLayout.BUTTON_SELECT1_1
			ContCbButtonFrame,			// eAbLayout.BUTTON_SELECT2_1
			ContCbButtonFrame,			// eAbLayout.BUTTON_SELECT2_2
			ContCbButtonFrame,			// eAbLayout.BUTTON_SELECT3_1
			ContCbButtonFrame,			// eAbLayout.BUTTON_SELECT3_2
			ContCbButtonFrame,			// eAbLayout.BUTTON_SELECT3_3

			ContCbButtonFrame,			// eAbLayout.BUTTON_ITEM_INFO テキストはDecideのみ
			ContCbButtonFrame,			// eAbLayout.BUTTON_REFUND_MOVE テキストはDecideのみ
			ContCbButtonFrame,			// eAbLayout.BUTTON_REFUND_CANCEL テキストはCancelのみ
		};

		// 取得するボタンテクスチャの名前.
		string[] buttonTexName = new string[] {
			"btn_tx_win_alart_dl", "btn_tx_win_alart_ryu", "btn_tx_win_alart_quest", "btn_tx_win_alart_pion",
			"btn_tx_win_alart_restart", "btn_tx_win_alart_retire", "btn_tx_win_alart_kaku", "btn_tx_win_alart_wepup",
			"btn_tx_win_alart_tw", "btn_tx_win_alart_fb", "btn_tx_win_alart_gold", "btn_tx_win_alart_re_sel",
			"btn_tx_win_alart_title", "btn_tx_win_alart_web",
		};
		// These arrays are ordered like eButtonTexBase and eOtherTexNo.
		string[] buttonBaseTexName = new string[] { "parts_win_alart_m", "parts_win_alart_m_red", "parts_win_alart_sel", "parts_win_alart_sel_red" };
		string[] otherTexName = new string[] { "parts_win_scr_black", "parts_win_scr_black2" };

		//--------------------------------.
		
		// レイアウト情報の読み込み.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_off_layout");
		// MAIN and OFF read the same file. Only MAIN is drawn, and OFF exists as the source of the
		// close animation.
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/win_alart/win_alart_st_on_layout");

		// Only MAIN gets a draw layer and is made visible, because the other two are never drawn.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
		
		// ベース情報の読み込み.
		m_LayoutBase.FontPrefab = m_PrefabFont1;
		// The main font takes the depth of the layer after m_Layer, and the shadow font takes
		// m_Layer's own depth, so the two draw at different depths.
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer+1));
		m_LayoutBase.ShadowFontPrefab = m_PrefabFont2;
		m_LayoutBase.ShadowFontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));

		// m_LayoutType indexes the nine window files. The layout type chooses which window is
		// loaded.
		m_LayoutBase.ReadXmlWithCache("Layout/layout/win_alart/" + flashNameA[(int)m_LayoutType]);

		// The alert pack's texture chain and UV list supply both the window textures and the
		// per-button textures fetched below.
		TextureChain tchain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/win_alart_pack"));
		tuvList.InitTex("Layout/tex/win_alart_pack_uvlist", tchain);

		m_LayoutBase.SettingTexture(tuvList);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);
		
		// 閉じるボタンの読み込み.
		m_LayoutExit.ReadXmlWithCache("Layout/layout/common_hd/common_hd_bt_close_s_layout");
		tchain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/common_hd_pack"));
		tuvListEx.InitTex("Layout/tex/common_hd_pack_uvlist", tchain);
		
		m_LayoutExit.SettingTexture(tuvListEx);
		m_LayoutExit.SetDrawLayer(m_Layer);
		m_LayoutExit.SetDisp(true);

		// 閉じるボタンははめ込み.
		((AbsoluteLayout)m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("win_alart")).AddView(m_LayoutBase.Root);
		// The base root is nested inside the "win_alart" view of MAIN, so MAIN's open and close
		// animation moves the whole window. The close button is nested only when the base layout
		// has its slot.
		if(m_LayoutBase.FindViewFromId("common_hd_bt_close_s") != null)
		{
			((AbsoluteLayout)m_LayoutBase.FindViewFromId("common_hd_bt_close_s")).AddView(m_LayoutExit.Root);
		}
		
		//--------------------------------.
		
		// 汎用テクスチャUVデータの取得.
		for(i = 0; i < m_TexUVDataButton.Length; i++)
		{
			// Every name is fetched from tuvList, the alert pack, with no check on the result.
			m_TexUVDataButton[i] = tuvList.GetUVDataAndTexture(buttonTexName[i]);
		}

		for(i = 0; i < m_TexUVDataButBase.Length; i++)
		{
			m_TexUVDataButBase[i] = tuvList.GetUVDataAndTexture(buttonBaseTexName[i]);
		}

		for(i = 0; i < m_TexUVDataOther.Length; i++)
		{
			m_TexUVDataOther[i] = tuvList.GetUVDataAndTexture(otherTexName[i]);
		}
		
		// 表示情報取得.
		for (i = 0; i < m_ViewText.Length; i++)
		{
			// Single-id rows are found directly. Two-id rows are found by the pair.
			if (viewTextName[i, 0] == null)
			{
				m_ViewText[i] = m_LayoutBase.FindViewFromId(viewTextName[i, 1]) as TextView;
			}
			else
			{
				m_ViewText[i] = m_LayoutBase.FindViewFromId(viewTextName[i, 0], viewTextName[i, 1]) as TextView;
			}

			if(m_ViewText[i] != null)
			{
				// Each found text view is switched to sprite drawing, enabled, emptied and set to
				// use rich colour. Views that are not found stay null.
				m_ViewText[i].DrawMode	= ViewBase.EDrawMode.sprite;
				m_ViewText[i].enabled = true;
				m_ViewText[i].Text		= string.Empty;
				m_ViewText[i].SetRichColorUse();
			}
		}

		for (i = 0; i < m_ViewImage.Length; i++)
		{
			if (viewImageName[i, 0] == null)
			{
				m_ViewImage[i] = m_LayoutBase.FindViewFromId(viewImageName[i, 1]) as ImageView;
			}
			else
			{
				m_ViewImage[i] = m_LayoutBase.FindViewFromId(viewImageName[i, 0], viewImageName[i, 1]) as ImageView;
			}
		}

		// For a 13-by-2 array, Length is 26, so Length / 2 walks the 13 rows.
		for (i = 0; i < ablName.Length / 2; i++)
		{
			m_AbLayout[i] = m_LayoutBase.FindViewFromId(ablName[i, 0]) as AbsoluteLayout;
		}

		for (i = 0; i < ablName2.Length; i++)
		{
			// Adding BUTTON_NUM puts "set_message" at INPUT_AREA_M and so on through HEADER2.
			m_AbLayout[i + (int)eAbLayout.BUTTON_NUM] = m_LayoutBase.FindViewFromId(ablName2[i]) as AbsoluteLayout;
		}

		for (i = 0; i < ablName.Length / 2; i++)
		{
			// The button is found inside its area using the same id pair as ablName.
			m_ViewButton[i] = m_LayoutBase.FindViewFromId(ablName[i, 0], ablName[i, 1]) as ImageButton;
			if (m_ViewButton[i] != null)
			{
				m_ViewButton[i].GetPixelFlag = false;
			}
		}

		for (i = 0; i < swfName.Length; i++)
		{
			m_ViewSwf[i] = m_LayoutBase.FindViewFromId(swfName[i]) as SwfView;
		}

		// The input field draws through the GUI path. SetDispStart decides GuiTextField per layout
		// type.
		m_ViewEditText	= m_LayoutBase.FindViewFromId("tx_mes_input") as EditTextView;
		if(m_ViewEditText != null)
		{
			m_ViewEditText.GuiTextField	= false;
			m_ViewEditText.DrawMode = ViewBase.EDrawMode.gui;
		}

		for(i = 0; i < orderEventCall.Length; i++)
		{
			// Only buttons present in the window get a BaseUIC. Both the press callback and the
			// per-frame callback are bound to ReleaseIn.
			if (m_ViewButton[i] != null)
			{
				// UICの登録.
				m_BaseUic[i] = new BaseUIC(m_LayoutBase, ablName[i, 0], ablName[i, 1]);
				m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, orderEventCall[i]);
				m_BaseUic[i].SetEventCallObject_Frame(BaseUIC.eEventType.ReleaseIn, orderEventCall_Frame[i]);
				
				// 汎用管理に登録.
				m_UicManagerBase.AddUIC(m_BaseUic[i]);
			}
		}
		
		m_UicManagerBase.SetDelayCallbackFrm(6);
		
		// マネージャに現在のルートビューを登録.
		m_UicManagerBase.AddRootLayout(m_LayoutBase, 0);
		// The manager is given the base layout as its root and accepts input from the start.
		m_UicManagerBase.InputEnable	= true;
		
		// ボタン文字データを全部クリア.
		for (i = 0; i < m_ButTextData.Length; i++)
		{
			// Every button text slot is emptied before SetDispStart runs.
			m_ButTextData[i] = string.Empty;
		}

		// 表示開始処理.
		SetDispStart();
	}

	/// <summary>
	/// テキストデータをクリアする.
	/// </summary>
	private static void SetTextDataClear()
	{
		// テキストのみのクリア
		for (int i = 0; i < m_ViewText.Length; i++)
		{
			// Only the text content is cleared. The enabled state of each view is left as it was.
			if (m_ViewText[i] != null)
			{
				m_ViewText[i].Text = string.Empty;
			}
		}

		// インプットテキストのクリア
		if (m_ViewEditText != null)
		{
			// Also empties any text typed during a previous alert.
			m_ViewEditText.Text = string.Empty;
		}
	}

	/// <summary>
	/// 表示開始処理.
	/// </summary>
	private static void SetDispStart()
	{
		// 非表示にして.
		SetTextDataClear();	// テキストデータをクリア.

		// Every area and the input field is hidden first, and the two switches then turn on only
		// what the types need.
		for(int i = 0; i < m_AbLayout.Length; i++)
		{
			if (m_AbLayout[i] != null)
			{
				m_AbLayout[i].enabled = false;
			}
		}
		if(m_ViewEditText != null)
		{
			m_ViewEditText.enabled = false;
		}

		// 縦列挙体で制御.
		switch(m_LayoutType)
		{
			// NORMAL_M and NORMAL_W enable SELECT_WINDOW_M without a null check, so those windows
			// must contain it.
			case eLayoutType.NORMAL_M:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_M].enabled = true;
					if (m_ViewEditText != null)
					{
						m_ViewEditText.GuiTextField = false;
					}
				}
				break;
			case eLayoutType.NORMAL_SM:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_SM].enabled = true;
					if (m_ViewEditText != null)
					{
						m_ViewEditText.GuiTextField = false;
					}
				}
				break;
			// Only NORMAL_S and NORMAL_SS turn GuiTextField on.
			case eLayoutType.NORMAL_S:
				{
					if (m_ViewEditText != null)
					{
						m_ViewEditText.GuiTextField = true;
					}
				}
				break;
			case eLayoutType.NORMAL_SS:
				{
					if (m_ViewEditText != null)
					{
						m_ViewEditText.GuiTextField = true;
					}
				}
				break;
			case eLayoutType.NORMAL_W:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_M].enabled = true;
					if (m_ViewEditText != null)
					{
						m_ViewEditText.GuiTextField = false;
					}
				}
				break;
		}

		// 横列挙体で制御.
		switch (m_ButtonType)
		{
			// NONE leaves every button hidden, so only auto close or a cleared DispReq can close
			// the alert.
			case eButtonType.NONE:
				{
				}
				break;
			case eButtonType.EXIT_ONLY:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true;
				}
				break;
			case eButtonType.OK_ONLY:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled = true;
				}
				break;
			case eButtonType.SELECT:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true;
				}
				break;
			case eButtonType.EXIT_SELECT:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true;
				}
				break;
			// One or two choices use the small selection window, while three choices use the large
			// one.
			case eButtonType.SELECT1:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_SM].enabled	= true;

					m_AbLayout[(int)eAbLayout.BUTTON_SELECT1_1].enabled	= true;
				}
				break;
			case eButtonType.SELECT2:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_SM].enabled	= true;

					m_AbLayout[(int)eAbLayout.BUTTON_SELECT2_1].enabled	= true;
					m_AbLayout[(int)eAbLayout.BUTTON_SELECT2_2].enabled = true;
				}
				break;
			case eButtonType.SELECT3:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_M].enabled	= true;

					m_AbLayout[(int)eAbLayout.BUTTON_SELECT3_1].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_SELECT3_2].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_SELECT3_3].enabled = true;
				}
				break;
			case eButtonType.SELECT3_EXIT:
				{
					m_AbLayout[(int)eAbLayout.SELECT_WINDOW_M].enabled	= true;

					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled		= true;

					m_AbLayout[(int)eAbLayout.BUTTON_SELECT3_1].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_SELECT3_2].enabled = true;
					m_AbLayout[(int)eAbLayout.BUTTON_SELECT3_3].enabled = true;
				}
				break;
			// The input types show OK, the matching input area, the exit button and the input
			// field. The field is enabled without a null check.
			case eButtonType.INPUT_TEXT_M:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled		= true;

					m_AbLayout[(int)eAbLayout.INPUT_AREA_M].enabled		= true;

					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled		= true;
					m_ViewEditText.enabled = true;
				}
				break;
			case eButtonType.INPUT_TEXT_SM:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled		= true;

					m_AbLayout[(int)eAbLayout.INPUT_AREA_SM].enabled	= true;

					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled		= true;
					m_ViewEditText.enabled = true;
				}
				break;
			case eButtonType.INPUT_TEXT_S:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled		= true;

					m_AbLayout[(int)eAbLayout.INPUT_AREA_S].enabled		= true;

					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled		= true;
					m_ViewEditText.enabled = true;
				}
				break;
			case eButtonType.INPUT_TEXT_W:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled		= true;

					m_AbLayout[(int)eAbLayout.INPUT_AREA_W].enabled		= true;

					m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled		= true;
					m_ViewEditText.enabled = true;
				}
				break;
			// REFUND shows only its two buttons, which report DECIDE and CANCEL.
			case eButtonType.REFUND:
				{
					m_AbLayout[(int)eAbLayout.BUTTON_REFUND_MOVE].enabled	= true;
					m_AbLayout[(int)eAbLayout.BUTTON_REFUND_CANCEL].enabled	= true;
				}
				break;
		}
	}

	/// <summary>
	/// 音を鳴らさないボタンイベントを返す.
	/// </summary>
	/// <param name="frame"></param>
	private static void ContCbButtonFrame(int frame)
	{
		// Runs for each button on ReleaseIn without touching m_InputType or playing any sound.
		UnityTool.KeyBoard_SetCooldown();
	}

	/// <summary>
	/// ボタンイベントを返す.
	/// </summary>
	private static void ContCbButtonDecide()
	{
		// The input is stored before the sound check, so a silenced button (-1) still counts as
		// pressed.
		m_InputType	= eAbLayout.BUTTON_DECIDE;
		UnityTool.KeyBoard_SetCooldown();

		if (m_SeReq[(int)m_InputType] == -1)
		{
			return;
		}

		// For example, SetSeReq(BUTTON_DECIDE, 4) plays sound 4, while the default -2 falls
		// through to the OK sound.
		if (m_SeReq[(int)m_InputType] > -1)
		{
			ComSound.PlaySe((ComSound.eSeList)m_SeReq[(int)m_InputType]);
		}
		else
		{
			ComSound.SetOk();
		}
	}
	
	/// <summary>
	/// ボタンイベントを返す.
	/// </summary>
	private static void ContCbButtonCancel()
	{
		m_InputType	= eAbLayout.BUTTON_CANCEL;
		UnityTool.KeyBoard_SetCooldown();

		if (m_SeReq[(int)m_InputType] == -1)
		{
			return;
		}

		if (m_SeReq[(int)m_InputType] > -1)
		{
			ComSound.PlaySe((ComSound.eSeList)m_SeReq[(int)m_InputType]);
		}
		else
		{
			// Cancel is the only button whose default sound is the cancel sound.
			ComSound.SetCancel();
		}
	}
	
	/// <summary>
	/// ボタンイベントを返す.
	/// </summary>
	private static void ContCbButtonOk()
	{
		m_InputType	= eAbLayout.BUTTON_OK;
		UnityTool.KeyBoard_SetCooldown();

		if (m_SeReq[(int)m_InputType] == -1)
		{
			return;
		}

		if (m_SeReq[(int)m_InputType] > -1)
		{
			ComSound.PlaySe((ComSound.eSeList)m_SeReq[(int)m_InputType]);
		}
		else
		{
			ComSound.SetOk();
		}
	}

	/// <summary>
	/// ボタンイベントを返す.
	/// </summary>
	private static void ContCbButtonExit()
	{
		// While the touch keyboard is visible, a tap on close records nothing and plays nothing.
		if(TouchScreenKeyboard.visible == false)
		{
			m_InputType	= eAbLayout.BUTTON_EXIT;
			UnityTool.KeyBoard_SetCooldown();

			if (m_SeReq[(int)m_InputType] == -1)
			{
				return;
			}

			if (m_SeReq[(int)m_InputType] > -1)
			{
				ComSound.PlaySe((ComSound.eSeList)m_SeReq[(int)m_InputType]);
			}
			else
			{
				ComSound.SetOk();
			}
		}
	}
	
	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	/// <param name="button">ボタン列挙体.</param>
	private static void ContCbButtonSelectAll(eAbLayout button)
	{
		// Shared by the six selection wrappers, with the same sound rules as the decide button.
		m_InputType = button;

		UnityTool.KeyBoard_SetCooldown();

		if (m_SeReq[(int)m_InputType] == -1)
		{
			return;
		}

		if (m_SeReq[(int)m_InputType] > -1)
		{
			ComSound.PlaySe((ComSound.eSeList)m_SeReq[(int)m_InputType]);
		}
		else
		{
			ComSound.SetOk();
		}
	}

	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	private static void ContCbButtonSelect11()
	{
		// Each wrapper fixes its own value, because the callback table needs a parameterless
		// delegate.
		ContCbButtonSelectAll(eAbLayout.BUTTON_SELECT1_1);
	}
	
	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	private static void ContCbButtonSelect21()
	{
		ContCbButtonSelectAll(eAbLayout.BUTTON_SELECT2_1);
	}

	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	private static void ContCbButtonSelect22()
	{
		ContCbButtonSelectAll(eAbLayout.BUTTON_SELECT2_2);
	}

	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	private static void ContCbButtonSelect31()
	{
		ContCbButtonSelectAll(eAbLayout.BUTTON_SELECT3_1);
	}
	
	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	private static void ContCbButtonSelect32()
	{
		ContCbButtonSelectAll(eAbLayout.BUTTON_SELECT3_2);
	}

	/// <summary>
	/// 3つまでの選択肢のイベントを返す.
	/// </summary>
	private static void ContCbButtonSelect33()
	{
		ContCbButtonSelectAll(eAbLayout.BUTTON_SELECT3_3);
	}
	
	/// <summary>
	/// ボタンイベントを返す.
	/// </summary>
	private static void ChkDispClear()
	{
		// 特殊処理やめ(BOMボーダー制御時).
		if(m_InputType != eAbLayout.NONE && m_ButtonClearOffReq[(int)m_InputType])
		{
			// A button marked by SetButtonClearOffReq leaves the alert open, and GetInputButton
			// reports the press.
			return;
		}

		// The exit button only answers TouchInput.GetAndroidBack while its area is enabled. It
		// then runs the same path as a tap.
		if(m_AbLayout[(int)eAbLayout.BUTTON_EXIT] != null && m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled && TouchInput.GetAndroidBack())
		{
			ContCbButtonExit();
			m_DispReq	= false;
		}

		// Each value a button callback can store is listed below, so any press closes the alert
		// unless it is marked clear-off.
		if (m_InputType == eAbLayout.BUTTON_EXIT)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_OK)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_DECIDE)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_CANCEL)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_SELECT1_1)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_SELECT2_1)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_SELECT2_2)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_SELECT3_1)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_SELECT3_2)
		{
			m_DispReq	= false;
		}

		if (m_InputType == eAbLayout.BUTTON_SELECT3_3)
		{
			m_DispReq	= false;
		}
	}

	/// <summary>
	/// MessageBoxのウィンドウ表示.
	/// </summary>
	private static void ContMesInputWindowDisp()
	{
		// Runs only while the alert is shown and the input field is enabled.
		if(m_DispFg == false)
		{
			return;
		}

		if(m_ViewEditText == null || m_ViewEditText.enabled == false)
		{
			return;
		}

		// GUI depth 3 and opaque black apply to this GUI text draw.
		UnityEngine.GUI.depth = 3;
		UnityEngine.GUI.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		m_LayoutBase.GUITextDraw();

		// Filtering and wrapping run every GUI pass while the field is visible.
		UpdateEditTextRange();
	}

	/// <summary>
	/// EditTextの表示可能な文字の限界を返す.
	/// </summary>
	public static void UpdateEditTextRange()
	{
		// Needs m_ViewEditText, with no null check. ComNgWord edits the string through ref, and
		// the result is written back into the field.
		string setText	= m_ViewEditText.Text;
		ComNgWord.ChkNgWord(ref setText, ComNgWord.eSearchType.ALL);
		m_ViewEditText.Text	= setText;

		// ラッピングした文字を代入.
		m_EditTextRange	= m_ViewEditText.CalcWrapText(m_ViewEditText.Text);
	}

	/// <summary>
	/// 描画メイン処理.
	/// </summary>
	public static void ContMain()
	{
		// Returns before any InitStart and after SetFinish.
		if (m_LayoutAnime == null)
		{
			return;
		}

		if (m_LayoutAnime[(int)eLayoutAnime.MAIN] == null)
		{
			return;
		}

		// オートクローズ.
		if(m_AutoNotCloseFg)
		{
			// For example, SetAutoCloseRestSec(1.5f) at 60 frames per second gives 90. The alert
			// closes on the 90th ContMain call, when the count reaches 0.
			m_AutoCloseRest--;
			if(m_AutoCloseRest <= 0)
			{
				m_DispReq	= false;
			}
		}

		// 表示用.
		if (m_DispReq == false)
		{
			// Closing branch. The keyboard cooldown is set on every closing frame.
			if(m_DispFg)
			{
				// 初期化.
				UnityTool.KeyBoard_SetCooldown();
					
				// 表示待ち.
				if (m_LayoutAnimeStepReq == eLayoutAnime.OFF)
				{
					// 終了判定.
					if (m_LayoutAnime[(int)eLayoutAnime.MAIN].CheckAnimation() == false)
					{
						// Once MAIN has no running animation, it is hidden and the alert counts as
						// closed, so GetInputButton can now report the press.
						m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(false);
						m_LayoutAnimeStep = eLayoutAnime.OFF;
						m_DispFg = false;
					}
				}
				else
				{
					// 閉じるアニメーション.
					m_LayoutAnimeStepReq = eLayoutAnime.OFF;
					// The first closing frame only requests the OFF animation and plays the close
					// sound. Later frames wait for that animation to finish.
					ComSound.SetWindowClose();

					// そういえばフェイドアウトだったな.
					if(m_FadeBeforeFg)
					{
						// Returns the screen to the faded-out state it was in when InitStart ran.
						Fader.StartFadeOut();
					}
				}
			}
		}
		else
		{
			// 表示待ち.
			if(m_DispFg == false)
			{
				// 開いてからの処理はTrueになってから.
				m_LayoutAnimeStepReq = eLayoutAnime.ON;
				// Opening branch. It runs only once, because m_DispFg becomes true here.
				m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
				// -2 plays the default open sound, and any other value set through
				// SetOpenWindowSeReq is played as a sound id.
				if (m_OpenSeReq != -2)
				{
					ComSound.PlaySe((ComSound.eSeList)m_OpenSeReq);
				}
				else
				{
					ComSound.SetWindowOpen();
				}

				// Button presses are handled only from here on. ChkDispClear and the UIC update
				// run only while m_DispFg is true.
				m_DispFg = true;
			}
		}

		// 表示時間を加算.
		Utility.AddCount(ref m_CntDisp, 1);

		// 表示中のみボタン入力を処理する.
		if (m_DispFg)
		{
			// ボタンのクリア.
			ChkDispClear();

			// 全体のUIC関数の処理.
			m_UicManagerBase.Update(true, true);
		}

		//--------------------------------.
		// アニメーション制御.
		//--------------------------------.
		if (m_LayoutAnimeStep != m_LayoutAnimeStepReq)
		{
			// 込み入った情報が込んでるので出来る限りデュプロ然り、破壊然り等の読込、破棄関数の実行は避けたい.
			m_LayoutAnimeStep = m_LayoutAnimeStepReq;

			// MAIN's animations are reset and restarted, then given the animations of the OFF or
			// ON layout chosen by the new step.
			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();
			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DISP_ANIME_SEC);
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);
		}
		// MAIN is advanced by the frame time, updated and drawn every call, even while idle after
		// closing.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
		m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();
	}

	/// <summary>
	/// ボタン選択結果を返す.
	/// </summary>
	public static eAbLayout GetInputButton()
	{
		// 納めてから渡す.
		eAbLayout res = m_InputType;

		// ボタンクリアのOffのリクエスト中は返り値のみにしておく.
		if(m_InputType != eAbLayout.NONE && m_ButtonClearOffReq[(int)m_InputType])
		{
			// For a clear-off button the value is handed over at once and reset, while the alert
			// stays open.
			m_InputType	= eAbLayout.NONE;
			return res;
		}

		// 閉じていれば値渡す必要ないし.
		if(m_DispFg == false)
		{
			// For a normal press the value is handed over once the close animation has ended. The
			// next call returns NONE.
			m_InputType	= eAbLayout.NONE;
			return res;
		}
		// While the alert is still shown or closing, the stored value is kept and NONE is
		// returned.
		return eAbLayout.NONE;
	}

	/// <summary>
	/// 渡してから入力がNoneになる前にクリアする.
	/// </summary>
	public static void SetInputButtonClear()
	{
		// Drops the recorded press, so the next GetInputButton returns NONE.
		m_InputType	= eAbLayout.NONE;
	}

	/// <summary>
	/// インプットテキストを呼ぶ.
	/// </summary>
	/// <returns></returns>
	public static string GetInputTextString()
	{
		// Returns an empty string when the window has no input field.
		string res = string.Empty;

		if(m_ViewEditText != null)
		{
			res = m_ViewEditText.Text;
		}

		return res;
	}

	/// <summary>
	/// Writes into the input field when there is one. The next GUI pass filters and wraps the text.
	/// </summary>
	public static void SetInputTextString(string text)
	{
		if (m_ViewEditText != null)
		{
			m_ViewEditText.Text = text;
		}
	}

	/// <summary>
	/// 入力文字のサイズを決める.
	/// </summary>
	public static void SetInputTextLength(int length)
	{
		if (m_ViewEditText != null)
		{
			// Ignored when the window has no input field.
			m_ViewEditText.TextLength = length;
		}
	}

	/// <summary>
	/// Read only by InitFlashData, so it has to be set before InitStart. It then applies to that
	/// alert and to every later one until changed.
	/// </summary>
	public static void SetLayer(Render2DManager.eLayer layer)
	{
		m_Layer	= layer;
	}

	/// <summary>
	/// Requires InitStart first, because m_ViewText is null before it.
	/// </summary>
	public static void SetText(eViewText view, int text_no, params object[] args)
	{
		// Returns when the chosen window lacks this text view. The stored text is then left
		// unchanged.
		if (m_ViewText[(int)view] == null)
		{
			return;
		}

		// A negative text_no uses args[0] as the literal text.
		if(text_no < 0)
		{
			m_TextData[(int)view]	= (string)args[0];
		}
		else
		{
			// Unlike InitStart, this has no fallback, so a missing message leaves the view with
			// whatever GetText returned.
			m_TextData[(int)view]	= ComMessage.GetText(ComMessage.eMesData.COMMON, text_no, args);
		}

		m_ViewText[(int)view].Text	= m_TextData[(int)view];

		// テキスト表示処理.
		if(view == eViewText.HEADER)
		{
			// The header area stays hidden until header text is set.
			m_AbLayout[(int)eAbLayout.HEADER].enabled	= true;
		}
	}

	/// <summary>
	/// ボタンのSE行動の読込.
	/// ボタンを押すとセットしたSEが再生される.
	/// </summary>
	/// <param name="se_type"></param>
	public static void SetSeReq(eAbLayout button, int se_type)
	{
		// Must follow InitStart, which resets every entry to -2. Only button values are valid.
		m_SeReq[(int)button]	= se_type;
	}

	/// <summary>
	/// Must follow InitStart and come before the first ContMain, which plays the open sound.
	/// </summary>
	public static void SetOpenWindowSeReq(int se_type)
	{
		m_OpenSeReq	= se_type;
	}

	/// <summary>
	/// ボタンにテキストを設定する.
	/// </summary>
	/// <param name="button"></param>
	/// <param name="text"></param>
	public static void SetButtonText(eAbLayout button, string text)
	{
		// Only DECIDE and CANCEL have text views. Any other button leaves both indices at -1, and
		// nothing happens.
		int tNum	= -1;
		int iNum	= -1;
		if(button == eAbLayout.BUTTON_DECIDE)
		{
			tNum		= (int)eViewText.BUTTON1;
			iNum	= (int)eViewImage.BUTTON1;
		}
		else if(button == eAbLayout.BUTTON_CANCEL)
		{
			tNum		= (int)eViewText.BUTTON2;
			iNum	= (int)eViewImage.BUTTON2;
		}

		if(tNum >= 0)
		{
			m_ViewText[tNum].Text	= text;
			// With empty text the image label is shown instead. For example, "" on BUTTON_CANCEL
			// enables image BUTTON2, while "Back" hides it.
			if(m_ViewText[tNum].Text == null || m_ViewText[tNum].Text == string.Empty)
			{
				m_ViewImage[iNum].enabled	= true;
			}
			else
			{
				m_ViewImage[iNum].enabled	= false;
			}
		}
	}

	/// <summary>
	/// ボタンにテクスチャを設定する.
	/// </summary>
	/// <param name="button"></param>
	/// <param name="tex_no"></param>
	public static void SetButtonTexture(eAbLayout button, eButtonTexNo tex_no)
	{
		// The table covers only values 0 to 6. For example, BUTTON_CANCEL (1) maps to BUTTON2,
		// BUTTON_EXIT (3) maps to NONE, and BUTTON_SELECT3_1 (7) returns here.
		if(m_ConvAbLayoutToViewImage.Length <= (int)button)
		{
			return;
		}

		eViewImage vIn	= m_ConvAbLayoutToViewImage[(int)button];

		// 無いのは処理しない.
		if(vIn == eViewImage.NONE)
		{
			return;
		}

		// tex_no indexes the textures loaded from buttonTexName.
		m_ViewImage[(int)vIn].SetTexture(m_TexUVDataButton[(int)tex_no], false);
	}

	/// <summary>
	/// ボタンベースにテクスチャを設定する.
	/// </summary>
	/// <param name="button"></param>
	/// <param name="tex_no"></param>
	public static void SetButtonBaseTexture(eViewImage button, eButtonTexBase tex_no)
	{
		// Sets the texture directly, so the chosen image view must exist in the window.
		m_ViewImage[(int)button].SetTexture(m_TexUVDataButBase[(int)tex_no], false);
	}

	/// <summary>
	/// ボタンのグレーアウトを決める.
	/// </summary>
	/// <param name="button"></param>
	/// <param name="flag"></param>
	public static void SetButtonGrayOut(eAbLayout button, bool flag = true)
	{
		if(flag)
		{
			// Colour 1 of the grey-out table greys the area and colour 0 restores it. The UIC and
			// the touch animation are switched off or on with it, so the button must exist in the
			// window.
			m_AbLayout[(int)button].SetChildColor(ComDefineData.m_ButtonGrayOut[1]);
			m_BaseUic[(int)button].IsEnable = false;
			m_ViewButton[(int)button].TouchAnimeForbid = true;
		}
		else
		{
			m_AbLayout[(int)button].SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
			m_BaseUic[(int)button].IsEnable = true;
			m_ViewButton[(int)button].TouchAnimeForbid = false;
		}
	}

	/// <summary>
	/// ボタン制御を自分でやるかどうか(TRUEの場合ボタンを押しても結果を保存してクリアしない).
	/// </summary>
	/// <param name="button"></param>
	public static void SetButtonClearOffReq(ComDisp2DAlart.eAbLayout button)
	{
		// Stays set until the next InitStart allocates a new array.
		m_ButtonClearOffReq[(int)button] = true;
	}

	/// <summary>
	/// アイテム番号を設定する.
	/// </summary>
	/// <param name="item_no"></param>
	public static void SetItemNo(int item_no, int item_icon_no, bool use_bomdraswf)
	{
		// 表示アイコンを決める.
		int wk = item_icon_no;
		// A negative icon number is replaced by parameter 2 of the item, as long as an item number
		// is given.
		if(wk < 0 && item_no >= 0)
		{
			wk = ParamCommon.GetItemFromItemId(item_no).GetParam(2);
		}
		// The icon number is 1-based. For example, wk 5 uses TexUVDataItemIcon[4], while wk 0 or
		// -1 skips the icon and sets only the name and explanation.
		if ((0 <= wk - 1) && (wk - 1 < ComDisp2DMain.Instance.TexUVDataItemIcon.Length))
		{
			if (m_AbLayout[(int)eAbLayout.GET_ITEM] != null)
			{
				m_AbLayout[(int)eAbLayout.GET_ITEM].enabled = true;
			}

			// 現在設定しているレイアウトタイプでBOM描画を使えるかの確認.
			bool isDrawSwfBom = false;

			// BOMアイコン使用フラグ.
			if (use_bomdraswf && item_no >= 0 && ParamCommon.GetItemFromItemId(item_no).GetParam(8) == 18)
			{
				// The BOM icon is used only when the caller asks for it, an item is given, and the
				// item's parameter 8 equals 18.
				isDrawSwfBom = true;
			}

			// BOMアイコン制御.
			if (isDrawSwfBom)
			{
				// The plain icon and its base are hidden, so only the animated icon shows.
				if(m_ViewImage[(int)eViewImage.ITEM_ICON] != null)
				{
					m_ViewImage[(int)eViewImage.ITEM_ICON].enabled = false;
				}
				if(m_ViewImage[(int)eViewImage.ITEM_BASE] != null)
				{
					m_ViewImage[(int)eViewImage.ITEM_BASE].enabled = false;
				}

				// The sprite animation is stored in m_SpAnime so SetFinish can delete it. Its
				// texture number is taken from m_BomIconSwfTex at the item's parameter 7, so that
				// parameter must lie within the table's six entries.
				if (m_ViewSwf[(int)eViewSwf.BOM_ICON] != null)
				{
					// スプライト生成.
					m_SpAnime[(int)eViewSwf.BOM_ICON] = new SpriteAnime();

					// BOM分別設定.
					// レアリティデータと紐づけてる.
					wk = ParamCommon.GetItemFromItemId(item_no).GetParam(7);

					// 設定(swf_effe_info)のtex_no.
					m_SpAnime[(int)eViewSwf.BOM_ICON].SetAnime(0, nsBOM.bom_anm_data.AnmList, m_BomIconSwfTex[wk]);
					m_SpAnime[(int)eViewSwf.BOM_ICON].IsDisp = true;

					// SWFに設定.
					(m_ViewSwf[(int)eViewSwf.BOM_ICON] as SwfView).SpAnime = m_SpAnime[(int)eViewSwf.BOM_ICON];
				}

			}
			else
			{
				// The plain icon path shows both the icon and its base.
				if (m_ViewImage[(int)eViewImage.ITEM_ICON] != null)
				{
					m_ViewImage[(int)eViewImage.ITEM_ICON].enabled = true;
					m_ViewImage[(int)eViewImage.ITEM_ICON].SetTexture(ComDisp2DMain.Instance.TexUVDataItemIcon[wk - 1], false);
				}

				if (m_ViewImage[(int)eViewImage.ITEM_BASE] != null)
				{
					m_ViewImage[(int)eViewImage.ITEM_BASE].enabled = true;
				}
			}
		}

		//============================================================

		if(item_no >= 0)
		{
			// The name and explanation each go through common message 0, with the item's value as
			// the argument.
			SetText(eViewText.ITEM_NAME, 0,
				ParamCommon.GetItemFromItemId(item_no).GetName());
		}

		if (item_no >= 0)
		{
			SetText(eViewText.ITEM_EXP, 0,
				ParamCommon.GetItemFromItemId(item_no).GetExplane());
		}
	}

	/// <summary>
	/// 獲得物をセットする.
	/// </summary>
	/// <param name="kind">種族.</param>
	/// <param name="id">アイテムID(無くてもTrue).</param>
	public static void SetReward(int kind, int id)
	{
		// アイコン取得.
		int tNo = 0;
		int stNo;
		// Indexed by parameter 2 of the weapon, so that value must be between 0 and 6. Each entry
		// is a 1-based icon number.
		int[] w_icon =
		{
			56,	// bow
			57,	// sword
			59,	// wand
			58,	// spear

			56,	// rod
			60,	// weapon
			56,	// sword
		};

		// アイテムはアイテム番号から設定.
		if (kind == 0)
		{
			// Plain items go through SetItemNo with icon -1, so the icon comes from the item data
			// and the BOM icon is never used.
			SetItemNo(id, -1, false);
			return;
		}

		// Every case except weapons uses a fixed icon number. Kinds with no case keep tNo at 0.
		switch((eItemKind)kind)
		{
			case eItemKind.WEAPON:
				{
					// 何の武器(表示も種類でやる).
					stNo	= ParamCommon.GetWeapon(id).GetParam(2);
					// For example, weapon parameter 2 equal to 1 gives w_icon[1] = 57, and the
					// icon below becomes TexUVDataItemIcon[56].
					tNo	= w_icon[stNo];
				}
				break;
			case eItemKind.CHARA:
				{
					tNo	= 61;
				}
				break;
			case eItemKind.MAG_STONE:
				{
					tNo	= 2;
				}
				break;
			case eItemKind.MATERIAL:
				{
					tNo	= 9;
				}
				break;
			case eItemKind.MONEY:
				{
					tNo	= 47;
				}
				break;
			case eItemKind.BLACK:
				{
					tNo	= 162;
				}
				break;
		}
		
		if(m_AbLayout[(int)eAbLayout.GET_ITEM] != null)
		{
			m_AbLayout[(int)eAbLayout.GET_ITEM].enabled	= true;
		}
		if(m_ViewImage[(int)eViewImage.ITEM_ICON] != null)
		{
			m_ViewImage[(int)eViewImage.ITEM_ICON].enabled			= true;
			// tNo is 1-based, the same as in SetItemNo.
			m_ViewImage[(int)eViewImage.ITEM_ICON].SetTexture(ComDisp2DMain.Instance.TexUVDataItemIcon[tNo - 1], false);
		}
		if(m_ViewImage[(int)eViewImage.ITEM_BASE] != null)
		{
			m_ViewImage[(int)eViewImage.ITEM_BASE].enabled			= true;
		}
	}

	/// <summary>
	/// アイテムの所持数を設定する.
	/// valがマイナスの場合は描画しない.
	/// </summary>
	/// <param name="count"></param>
	public static void SetItemCount(int count)
	{
		// A negative count hides both count views without a null check.
		if(count < 0)
		{
			m_ViewText[(int)eViewText.ITEM_COUNT1].enabled	= false;
			m_ViewText[(int)eViewText.ITEM_COUNT2].enabled	= false;
		}
		else
		{
			// The count goes through common message 0 with the count as its argument, and the
			// label goes through it in the same way.
			SetText(eViewText.ITEM_COUNT1, 0, count.ToString());
			SetText(eViewText.ITEM_COUNT2, 0, "所持数：");
		}
	}

	/// <summary>
	/// 自動で閉じるまでの秒数を制御する.
	/// </summary>
	/// <param name="sec">0以下にした場合自動で閉じる機能を強制終了する.</param>
	public static void SetAutoCloseRestSec(float sec)
	{
		// Zero or below turns auto close off.
		if(sec <= 0.0f)
		{
			m_AutoCloseRest		= 0;
			m_AutoNotCloseFg	= false;
		}
		else
		{
			// The seconds become a whole number of frames, rounded toward zero. For example, 0.5 s
			// at 30 frames per second gives 15. InitStart clears the flag, so this must be called
			// after it.
			m_AutoCloseRest		= (int)(sec * AppEnv.GetFrameRate());
			m_AutoNotCloseFg	= true;
		}
	}

	/// <summary>
	/// 文字数制限以内.
	/// </summary>
	public static void SetTextRangeFix()
	{
		// Needs an input field in the window, because there is no null check.
		m_ViewEditText.SetTextRangeFix(true);
	}

	/// <summary>
	/// ラッピングした文字を返す.
	/// </summary>
	/// <returns></returns>
	public static string GetEditTextRange()
	{
		// Returns the wrap computed on the latest GUI pass, or an empty string if none has run.
		return m_EditTextRange;
	}

	/// <summary>
	/// GUI処理.
	/// </summary>
	public static void OnGUI()
	{
		// Everything GUI-based for the alert passes through here, and it does nothing unless the
		// input field is shown.
		ContMesInputWindowDisp();
	}
}
