/// <summary>
/// メッセージ（文言）の管理
/// メッセージのファイルはアセットの置き場所の Param/Message/<ファイル名>_<言語>.bytes にあり、
/// MessageManager が読み込む（形式は MessageManager.SetLoadResource の表）.
/// 1つのファイルは番号（0から）とラベルのどちらでも引ける
/// </summary>
public static class ComMessage
{
	/// <summary>
	/// メッセージのファイル. 値は MsgFileName の添字. ドラマのファイルは MsgFileName でこの後ろに続き、
	/// DramaMessageManager がファイル名から番号を引く
	/// </summary>
	public enum eMesData
	{
		/// <summary>
		/// Each value is also an index into MsgFileName and m_LoadFg, so the order here must match
		/// the start of the file name list.
		/// </summary>
		COMMON = 0,		///< 共通
		NGWORD,			///< 禁止ワード
		QUEST,			///< クエストの一言
		TIPS,			///< TIPS
		ERRORCODE,		///< エラーコードの文言（ラベルがエラーコード）
		SYSTEM_MAIL,	///< システムメール
	}

	/// <summary>読み込みの状態</summary>
	public enum eLoadStep
	{
		/// <summary>
		/// ContLoadData returns WAIT both while its own file downloads and while another file holds
		/// the single load slot, so callers keep calling until COMP or FAILE.
		/// </summary>
		WAIT = 0,
		COMP,
		FAILE,
	}

	/// <summary>
	/// 共通テキストの番号（名前で呼ぶもの）. MessageLabelCommon の後ろ（空き番号 1712）から続く
	/// </summary>
	public enum eTextData
	{
		/// <summary>
		/// Members are numbered one after another from one past the last MessageLabelCommon entry,
		/// so each name is a fixed row of the common file; inserting or reordering a member shifts
		/// every later row here and in eText, eMessageIndex and eCommonText, which all chain from
		/// the last member.
		/// </summary>
		ARENA_ALL_INFO_OPEN = MessageLabelCommon.common_Corps035 + 1,
		ARENA_ALL_RANK_POINT_LABEL,
		ARENA_COMBO_FRIEND_GUIDE,
		ARENA_COMBO_FRIEND_NAME,
		ARENA_COMBO_NORMAL_MODE,
		ARENA_COMBO_NO_TAREGT,
		ARENA_COMBO_NO_TAREGT_GUIDE,
		ARENA_COMBO_TIME,
		ARENA_ERROR_NET_GUIDE,
		ARENA_ERROR_STAMINA_NUM,
		ARENA_FRIEND_ERROR_INFO,
		ARENA_FRIEND_TITLE,
		ARENA_NORAML_ERROR_INFO,
		ARENA_NORMAL_ATTENTION,
		ARENA_NORMAL_MODE,
		ARENA_NORMAL_PERIOD,
		ARENA_NORMAL_RANK_PERIOD,
		ARENA_NORMAL_TITLE,
		ARENA_NO_INCREASE,
		ARENA_NO_RANK,
		ARENA_RANK,
		ARENA_RANK_LABEL,
		ARENA_RANK_POINT_LABEL,
		ARENA_ROBOT_TITLE,
		ARENA_UNION_ERROR_INFO,
		ARENA_UNION_TITLE,
		COMMON_AUTO_JOIN_OFF,
		COMMON_AUTO_JOIN_ON,
		COMMON_BOM_ALART_COUNT,
		COMMON_BOM_ALART_GUIDE,
		COMMON_BOM_ALART_TITLE,
		COMMON_BOM_COUNT_LABEL,
		COMMON_BOM_LOCK,
		COMMON_BOM_MATERIAL_LABEL,
		COMMON_BOM_TIME_LABEL,
		COMMON_BestSearch,
		COMMON_EQUIP_WEAPON_GUIDE,
		COMMON_EXPEDITION_1ST_GUIDE,
		COMMON_EXPEDITION_2ND_GUIDE,
		COMMON_EXPEDITION_GUIDE,
		COMMON_FROM_MASTER,
		COMMON_GACHAHELP_39,
		COMMON_GACHA_RESULT_GUIDE,
		COMMON_GACHA_STAMP_RESULT_GUIDE,
		COMMON_ITEM_COUNT,
		COMMON_LABEL_RECVER,
		COMMON_LABEL_SATDATA_ATTACK,
		COMMON_LABEL_SATDATA_DEFENSE,
		COMMON_LABEL_SATDATA_MAXHP,
		COMMON_LABEL_SATDATA_RECOVER,
		COMMON_LABEL_SATDATA_TAIGAIRIKU,
		COMMON_LABEL_SATDATA_TAIGAISORA,
		COMMON_LABEL_SATDATA_TAIJIN,
		COMMON_LABEL_SATDATA_TAIRYU,
		COMMON_LABEL_SENDER,
		COMMON_MAILCHECK,
		COMMON_MAILGUIDE,
		COMMON_MAIL_ALART,
		COMMON_MAIL_ALART_GET,
		COMMON_MagicStone_Charge,
		COMMON_MagicStone_FreeCaption,
		COMMON_MagicStone_WindowTitle,
		COMMON_NOT_FOUND_PLAYER_INFO,
		COMMON_NO_EQUIP_WEAPON,
		COMMON_NO_EXIST_PAIR_WEAPON,
		COMMON_NameSearch,
		COMMON_No2DiaShop,
		COMMON_No3DiaShop,
		COMMON_No4DiaShop,
		COMMON_NoEntry,
		COMMON_NowPlaying,
		COMMON_ORGANIZE_CHARA_MULTI_GUIDE,
		COMMON_ORGANIZE_CHARA_ONCE_GUIDE,
		COMMON_ORGANIZE_WEP_SUPPORT,
		COMMON_PLAYER_LEVEL,
		COMMON_RECRUIT_OFF,
		COMMON_RECRUIT_ON,
		COMMON_RECRUIT_TEXT_GUIDE,
		COMMON_SIMPLE_FUTURE_DATE_00,
		COMMON_SIMPLE_FUTURE_DATE_01,
		COMMON_SIMPLE_FUTURE_DATE_02,
		COMMON_SIMPLE_FUTURE_DATE_03,
		COMMON_SIMPLE_FUTURE_DATE_04,
		COMMON_SIMPLE_OLD_DATE_01,
		COMMON_SIMPLE_OLD_DATE_02,
		COMMON_SIMPLE_OLD_DATE_03,
		COMMON_SORT_COST,
		COMMON_SORT_EQUIP_SLOT,
		COMMON_SORT_FILTER_SETTING_INFO,
		COMMON_SORT_HATE,
		COMMON_SORT_LEADER,
		COMMON_SORT_LV_HIGHT,
		COMMON_SORT_LV_LOW,
		COMMON_SORT_MP_HIGHT,
		COMMON_SORT_MP_LOW,
		COMMON_SORT_NONE,
		COMMON_SORT_RARE,
		COMMON_SORT_STAR,
		COMMON_SORT_SUPPORT_ATK,
		COMMON_SORT_SUPPORT_DEF,
		COMMON_SORT_SUPPORT_HP,
		COMMON_SORT_SUPPORT_REC,
		COMMON_SORT_SUPPORT_VS_BEAST,
		COMMON_SORT_SUPPORT_VS_DRAGON,
		COMMON_SORT_SUPPORT_VS_HUMAN,
		COMMON_SORT_SUPPORT_VS_INSECT,
		COMMON_TRADE_WEAPON_GUIDE,
		COMMON_UNION_JOIN_REQUEST_IS_EMPTY,
		COMMON_UNION_TORCH,
		COMMON_UNION_TORCH_USER_NAME,
		COMMON_USETIME_DAY_HOUR_MIN,
		COMMON_USETIME_HOUR_MIN,
		COMMON_USETIME_MIN,
		COMMON_ValueData_1000,
		COMMON_ValueData_TenThousand,
		COMMON_ValueData_Thousand,
		COMMON_WEAPON_SUPPORT_ATTACK_GUIDE,
		COMMON_WEAPON_SUPPORT_DEFENCE_GUIDE,
		COMMON_WEAPON_SUPPORT_HP_GUIDE,
		COMMON_WEAPON_SUPPORT_RECOVER_GUIDE,
		COMMON_WEAPON_SUPPORT_VS_BEAST_GUIDE,
		COMMON_WEAPON_SUPPORT_VS_DRAGON_GUIDE,
		COMMON_WEAPON_SUPPORT_VS_HUMAN_GUIDE,
		COMMON_WEAPON_SUPPORT_VS_INSECT_GUIDE,
		EXPEDITION_FINISH_GUIDE,
		EXPEDITION_FINISH_NOTIFICATION,
		EXPEDITION_GET_EXP_TITLE,
		EXPEDITION_GET_GOLD_TITLE,
		EXPEDITION_GET_MATERIAL_TITLE,
		EXPEDITION_ITEM_COUNT,
		EXPEDITION_ITEM_EXECUTION,
		EXPEDITION_ITEM_FIX,
		EXPEDITION_ITEM_RANK,
		EXPEDITION_LOG_01,
		EXPEDITION_LOG_02,
		EXPEDITION_LOG_03,
		EXPEDITION_LOG_04,
		EXPEDITION_LOG_05,
		EXPEDITION_LOG_06,
		EXPEDITION_LOG_07,
		EXPEDITION_LOG_08,
		EXPEDITION_LOG_09,
		EXPEDITION_LOG_10,
		EXPEDITION_LOG_11,
		EXPEDITION_LOG_12,
		EXPEDITION_LOG_13,
		EXPEDITION_LOG_14,
		EXPEDITION_LOG_15,
		EXPEDITION_LOG_16,
		EXPEDITION_LOG_17,
		EXPEDITION_LOG_18,
		EXPEDITION_LOG_19,
		EXPEDITION_LOG_20,
		EXPEDITION_LOG_21,
		EXPEDITION_LOG_22,
		EXPEDITION_LOG_23,
		EXPEDITION_LOG_24,
		EXPEDITION_LOG_25,
		EXPEDITION_LOG_26,
		EXPEDITION_LOG_27,
		EXPEDITION_LOG_28,
		EXPEDITION_LOG_29,
		EXPEDITION_LOG_TITLE,
		EXPEDITION_PLACE_CITY,
		EXPEDITION_PLACE_TITLE,
		EXPEDITION_PLAN_RATE,
		EXPEDITION_RANK_00,
		EXPEDITION_RANK_01,
		EXPEDITION_RANK_02,
		EXPEDITION_RANK_03,
		EXPEDITION_RANK_04,
		EXPEDITION_RANK_05,
		EXPEDITION_RANK_06,
		EXPEDITION_RANK_07,
		EXPEDITION_RANK_08,
		EXPEDITION_RANK_09,
		EXPEDITION_RANK_TITLE,
		EXPEDITION_RECOMMEND_TITLE,
		EXPEDITION_STATE_EXECUTE,
		EXPEDITION_TIME_LABEL,
		EXPEDITION_TIME_TITLE,
		EXPEDITION_TOP_FOOTER,
		EXPEDITION_TOP_HEADER,
		GACHA_ANNOTATION,
		GACHA_ANNOTATION_04,
		GACHA_ANNOTATION_05,
		GACHA_ANNOTATION_06,
		GACHA_ANNOTATION_07,
		GACHA_ANNOTATION_08,
		GACHA_ANNOTATION_09,
		GACHA_ANNOTATION_10,
		GACHA_FIRST_SALE_INFO,
		GACHA_USE_CHECK_INFO,
		GACHA_USE_CHECK_ITEM,
		GACHA_USE_CHECK_NAME,
		GACHA_USE_FREE_MAGICSTONE_NAME,
		GACHA_USE_ITEM_NAME_COUNT,
		GACHA_USE_PAY_ITEM_COUNT,
		GACHA_USE_PAY_MAGICSTONE_NAME,
		GACHA_USE_PRICE_ITEM,
		GACHA_USE_STAMP_EVENT,
		GACHA_USE_STAMP_INFO,
		GACHA_USE_STAMP_NORMAL,
		GACHHA_ANNOTATION_13,
		GACHHA_ANNOTATION_28,
		GACHHA_ANNOTATION_29,
		GACHHA_ANNOTATION_30,
		GACHHA_ANNOTATION_31,
		GACHHA_ANNOTATION_32,
		GACHHA_ANNOTATION_33,
		GACHHA_ANNOTATION_34,
		GACHHA_ANNOTATION_35,
		TRADE_DIALOG_DATA_FROM_NEED_LABEL,
		TRADE_DIALOG_DATA_HAVE_LABEL,
		TRADE_DIALOG_DATA_NAME_LABEL,
		TRADE_DIALOG_DATA_NEED_LABEL,
		TRADE_DIALOG_DATA_TO_OFFER_LABEL,
		TRADE_DIALOG_GUIDE,
		TRADE_DIALOG_GUIDE_ERROR,
		TRADE_DIALOG_GUIDE_HAVE_OVER_COUNT,
		TRADE_DIALOG_HAVE_COUNT,
		TRADE_DIALOG_HAVE_COUNT_ERROR,
		TRADE_DIALOG_HAVE_COUNT_OVER,
		TRADE_DIALOG_NEED_COUNT,
		TRADE_DIALOG_NEED_COUNT_ERROR,
		TRADE_DIALOG_NEED_COUNT_OVER,
		TRADE_DIALOG_OFFER_COUNT,
		TRADE_DIALOG_OFFER_COUNT_OVER,
		TRADE_DIALOG_RANKPOINT_GUIDE,
		TRADE_DIALOG_TITLE,
		TRADE_LIMIT_LIST_GUIDE_OVER_COUNT,
		TRADE_LIST_ALL_ITEM_COUNT,
		TRADE_LIST_ITEM_MIN_COUNT_COMPLETE,
		TRADE_LIST_ITEM_MIN_COUNT_UNCOMPLETE,
		TRADE_LIST_LIMIT,
		TRADE_LIST_LIMIT_COUNT,
		TRADE_LIST_RARITY_ITEM_COUNT,
		TRADE_LIST_WEAPON_MIN_COUNT_COMPLETE,
		TRADE_LIST_WEAPON_MIN_COUNT_UNCOMPLETE,
		TRADE_NO_LIST_ALL_ITEM_COUNT,
		TRADE_NO_LIST_ALL_WEAPON,
		TRADE_NO_LIST_ELEMENT_AUTO_MAGIC,
		TRADE_NO_LIST_ELEMENT_AUTO_PHYSIC,
		TRADE_NO_LIST_ELEMENT_MELEE_MAGIC,
		TRADE_NO_LIST_ELEMENT_MELEE_PHYSIC,
		TRADE_NO_LIST_ELEMENT_NEUTRAL,
		TRADE_NO_LIST_ELEMENT_NUM_NAME,
		TRADE_NO_LIST_ELEMENT_RANGE_MAGIC,
		TRADE_NO_LIST_ELEMENT_RANGE_PHYSIC,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_AUTO_MAGIC,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_AUTO_PHYSIC,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_MELEE_MAGIC,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_MELEE_PHYSIC,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_NEUTRAL,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_RANGE_MAGIC,
		TRADE_NO_LIST_ELEMENT_RARITY_ONLY_RANGE_PHYSIC,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_AUTO_MAGIC,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_AUTO_PHYSIC,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_MELEE_MAGIC,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_MELEE_PHYSIC,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_NEUTRAL,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_RANGE_MAGIC,
		TRADE_NO_LIST_ELEMENT_RARITY_OVER_RANGE_PHYSIC,
		TRADE_NO_LIST_ITEM_NAME,
		TRADE_NO_LIST_RARITY_ITEM_COUNT,
		TYPE_MELEE_MAGIC,
		TYPE_MELEE_PHYSIC,
		TYPE_NEUTRAL,
		TYPE_RANGE_MAGIC,
		TYPE_RANGE_PHYSIC,
	}

	/// <summary>共通テキストの番号（タイトル）. eTextData の後ろから続く</summary>
	public enum eText
	{
		/// <summary>
		/// Chained to the last eTextData member, so it is the row after TYPE_RANGE_PHYSIC and moves
		/// whenever eTextData gains members.
		/// </summary>
		TITLE_029_0001 = (int)eTextData.TYPE_RANGE_PHYSIC + 1,
	}

	/// <summary>
	/// 共通テキストの番号（戦闘結果など）. eText の後ろから続く.
	/// EVENT_WIN1 + n（n は1から）がイベント n の文言なので、EVENT_WIN1 を最後に置く
	/// </summary>
	public enum eMessageIndex
	{
		/// <summary>
		/// Starts one row after TITLE_029_0001; new members must go before EVENT_WIN1, because rows
		/// after it are reached by arithmetic.
		/// </summary>
		ALREADY_REQUEST = (int)eText.TITLE_029_0001 + 1,
		ARENA_CONFIRM_FRIEND,
		ARENA_END,
		ARENA_ENTRY_END,
		ARENA_ENTRY_END_10,
		ARENA_ENTRY_END_ITEM,
		ARENA_ENTRY_END_ITEM_10,
		ARENA_ENTRY_END_RETRY_DENY,
		ARENA_ENTRY_END_SHOP,
		CAPTION_DAMAGE_TO_BOSS,
		DAMAGE_TO_BOSS,
		FIRST_CLEAR_WINDOW_HEADER,
		FIRST_CLEAR_WINDOW_TEXT,
		FRIEND_REQUEST_MY_MAX,
		FRIEND_REQUEST_REFUSE,
		FRIEND_REQUEST_TARGET_MAX,
		FRIEND_REQUSET_CONFIRM,
		ICON_INFORMATION_CONTINUE,
		INFORMATION_CONTINUE,
		INFORMATION_CONTINUE_END,
		INFORMATION_CONTINUE_HEADER,
		INFORMATION_CONTINUE_ITEM,
		INFORMATION_CONTINUE_STAMINA_ITEM,
		INFORMATION_CONTINUE_STAMINA_SHOP,
		MAP_MOVE_CONFIRM,
		MAP_MOVE_NOT_ENOUGH,
		MAP_MOVE_REST_TIME_ALL,
		MAP_MOVE_REST_TIME_DAY,
		MAP_MOVE_REST_TIME_TIME,
		OVER_ABOUT_KANKON,
		REST_AND_NECESSARY_ITEM,
		SUCCESS_FRIEND_REQUEST,
		/// <summary>
		/// Rows EVENT_WIN1 + 1 to EVENT_WIN1 + 9 are reserved for events 1 to 9; event 10 would
		/// read the same row as ITEM_EXP_1.
		/// </summary>
		EVENT_WIN1,
	}

	/// <summary>
	/// 共通テキストの番号（アイテムの説明）. ITEM_EXP_1 + アイテムの種類 で引くので最後に置く.
	/// その前の EVENT_WIN1 + 1〜9 をイベントの文言に空けておく
	/// </summary>
	public enum eCommonText
	{
		/// <summary>
		/// For example, item kind 2 reads row ITEM_EXP_1 + 2, which is EVENT_WIN1 + 12.
		/// </summary>
		ITEM_EXP_1 = (int)eMessageIndex.EVENT_WIN1 + 10,
	}

	/// <summary>ファイル名（eMesData の順、その後ろにドラマ）</summary>
	public static string[] MsgFileName = new string[]
	{
		"common",
		"ngword",
		"quest",
		"tips",
		"errorcode",
		"system_mail",
		"drama_ch41",
		"drama_ch42",
		"drama_ch44",
		"drama_ch45",
		"drama_ch46",
		"drama_ch47",
		"drama_ch49",
		"drama_ch50",
		"drama_ch51",
		"drama_ch52",
		"drama_ch53",
		"drama_ch54",
		"drama_ch55",
		"drama_ch56",
		"drama_sub03",
		"drama_sub04",
		"drama_sub05",
		"drama_sub06",
		"drama_sub07",
	};

	/// <summary>言語（ComOption.Language の値）ごとのファイル名の後ろに付ける名前</summary>
	private static string[] m_LanguageName = new string[] { "ja" };

	/// <summary>メッセージファイルの置き場所（アセットの置き場所から）</summary>
	private const string MESSAGE_ROOT_PATH = "Param/Message/";

	public static bool m_InitFg;

	/// <summary>
	/// One entry per file name, drama files included. An entry turns true only after a successful
	/// load and is never reset in this class, so each file downloads at most once per run.
	/// </summary>
	private static bool[] m_LoadFg = new bool[MsgFileName.Length];
	/// <summary>読み込み中のファイル（-1 はなし）. 読み込みは1つずつ</summary>
	private static int m_LoadingNo = -1;
	/// <summary>
	/// Stays false until InitErrorCodeData is called; until then GetErrorCodeText returns only the
	/// number, even when ERRORCODE is already loaded.
	/// </summary>
	private static bool m_ErrorCodeInitFg = false;

	/// <summary>
	/// Runs once before the first use of ComMessage, so MessageManager.Instance is registered with
	/// the root path, file list and language suffixes before any load or lookup below.
	/// </summary>
	static ComMessage()
	{
		MessageManager.Create( MESSAGE_ROOT_PATH, MsgFileName, m_LanguageName, 0 );
	}

	//------------------------------------------
	// 読み込み
	//------------------------------------------
	public static eLoadStep ContLoadData( eMesData type, int language )
	{
		// Overload for callers that do not need the error text.
		string error;
		return ContLoadData( type, language, out error );
	}

	/// <summary>メッセージファイルの読み込み. 毎フレーム呼ぶ</summary>
	public static eLoadStep ContLoadData( eMesData type, int language, out string error )
	{
		error = null;
		// The same number selects the load flag and the file name, so it must lie inside
		// MsgFileName.
		int no = (int)type;
		// A file already loaded returns COMP at once without touching the network, so callers can
		// keep polling at no cost.
		if( m_LoadFg[no] ){
			return eLoadStep.COMP;
		}
		// 別のファイルを読み込み中
		if( m_LoadingNo >= 0 && m_LoadingNo != no ){
			return eLoadStep.WAIT;
		}
		m_LoadingNo = no;
		// The URL joins the asset bundle base from HttpAdrData, the manager's resource root, the
		// file name, an underscore, the language suffix and ".bytes"; for COMMON with language 0
		// the tail is "common_ja.bytes". language indexes m_LanguageName, which has one entry, so
		// only 0 is in range.
		string url = HttpAdrData.GetAssetBundleUrl( -1 ) + MessageManager.Instance.ResourceRootpath + MsgFileName[no] + "_" + m_LanguageName[language] + ".bytes";
		// Polled every frame: 0 means still downloading, 1 means the data arrived, and any other
		// value is a failure whose message comes back in error.
		switch( MessageManager.Instance.ContLoadWwwData( url, out error ) ){
			case 0:
				return eLoadStep.WAIT;
			case 1:
				// The flag is set only after the downloaded data is registered under this file
				// number, so IsExist never reports a file that GetMes cannot read yet.
				MessageManager.Instance.SetLoadResource( no, language );
				m_LoadFg[no] = true;
				m_LoadingNo = -1;
				return eLoadStep.COMP;
			default:
				// The slot is released on failure but m_LoadFg stays false, so the next call
				// starts a new download of the same file.
				m_LoadingNo = -1;
				return eLoadStep.FAILE;
		}
	}

	/// <summary>読み込み済みか</summary>
	public static bool IsExist( eMesData type )
	{
		return m_LoadFg[(int)type];
	}

	/// <summary>エラーコードの文言を使えるようにする（ERRORCODE の読み込み後）</summary>
	public static void InitErrorCodeData()
	{
		// Only sets the flag; ERRORCODE must also be loaded, otherwise IsExistText still fails and
		// numbers are returned.
		m_ErrorCodeInitFg = true;
	}

	//------------------------------------------
	// 取得
	//------------------------------------------
	/// <summary>共通テキスト. 引数は文言の {%N} に入る</summary>
	public static string GetText( int no, params object[] args )
	{
		return GetText( eMesData.COMMON, no, args );
	}

	/// <summary>
	/// Has no load check of its own; the file number, row and arguments go straight to
	/// MessageManager.GetMes.
	/// </summary>
	public static string GetText( eMesData type, int no, params object[] args )
	{
		return MessageManager.Instance.GetMes( (int)type, no, args );
	}

	/// <summary>ラベルから. ファイルが読み込まれていなければnull</summary>
	public static string GetText( eMesData type, string label, params object[] args )
	{
		// Returns null without asking MessageManager when the file is not loaded, so callers must
		// handle null.
		if( !IsExist( type ) ){
			return null;
		}
		return MessageManager.Instance.GetMes( (int)type, label, args );
	}

	/// <summary>ラベルがあるか</summary>
	public static bool IsExistText( eMesData type, string label )
	{
		// The && stops before MessageManager is asked about a file that has not loaded.
		return IsExist( type ) && MessageManager.Instance.IsExistMes( (int)type, label );
	}

	/// <summary>ファイルの文言の数</summary>
	public static int GetTextNum( eMesData type )
	{
		if( !IsExist( type ) ){
			return 0;
		}
		return MessageManager.Instance.GetMesNum( (int)type );
	}

	/// <summary>エラーコードの文言. 無ければエラーコードの数字</summary>
	public static string GetErrorCodeText( int code )
	{
		// The label is the decimal code, e.g. code 1234 looks up label "1234" and, if that label
		// is not usable, returns "1234" itself.
		string label = code.ToString();
		if( m_ErrorCodeInitFg && IsExistText( eMesData.ERRORCODE, label ) ){
			return GetText( eMesData.ERRORCODE, label );
		}
		return label;
	}

	/// <summary>文言を行ごとに分ける</summary>
	public static string[] ConvTextList( eMesData type, int no )
	{
		// Carriage returns are removed first so "\r\n" and "\n" endings split the same way, e.g.
		// "A\r\nB" gives "A" and "B"; a trailing newline adds a final empty string.
		return GetText( type, no ).Replace( "\r", string.Empty ).Split( '\n' );
	}

	/// <summary>サーバーから来た文言の改行の書き方（&lt;br&gt;、\n）を改行にする</summary>
	public static string ConvTextSpecialTag( string text )
	{
		if( text == null ){
			return null;
		}
		// Both the HTML break tag and the two-character backslash-n sequence become a real
		// newline, e.g. "a<br>b" followed by backslash-n and "c" becomes three lines.
		return text.Replace( "<br>", "\n" ).Replace( "\\n", "\n" );
	}
}
