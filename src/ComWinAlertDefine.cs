/// <summary>
/// 警告画面定義
/// </summary>
public class ComWinAlertDefine
{
	#region 定義

	#region ビューコントロール定義
	/// <summary>
	/// ボタン OK
	/// </summary>
	public const string ID_BTN_OK = "btn_ok";
	/// <summary>
	/// The background image IDs are not bound by the view lists shown here.
	/// </summary>
	public const string ID_IMG_OK_BG = "img_ok_bg";

	/// <summary>
	/// ボタン はい
	/// </summary>
	public const string ID_BTN_YES = "btn_yes";
	public const string ID_IMG_YES_BG = "img_yes_bg";
	/// <summary>
	/// These header IDs match the button label text views, "txt_yes_hd" and "txt_no_hd".
	/// </summary>
	public const string ID_TXT_YES_HD = "txt_yes_hd";

	/// <summary>
	/// ボタン いいえ
	/// </summary>
	public const string ID_BTN_NO = "btn_no";
	public const string ID_IMG_NO_BG = "img_no_bg";
	public const string ID_TXT_NO_HD = "txt_no_hd";

	/// <summary>
	/// アイテム詳細情報ボタン
	/// </summary>
	public const string ID_BTN_ITEM_INFO = "btn_item_info";

	/// <summary>
	/// テキスト表示 ヘッダー
	/// </summary>
	public const string ID_TXT_HEADER = "txt_header";

	/// <summary>
	/// テキスト表示
	/// </summary>
	public const string ID_TXT_MAIN	= "txt_main";

	/// <summary>
	/// テキスト表示 アラート用
	/// </summary>
	public const string ID_TXT_ALART	= "txt_alart";

	/// <summary>
	/// アタッチポイント 右上バツ
	/// </summary>
	public const string ID_ATP_CLOSE	= "atp_close";

	/// <summary>
	/// グループ アイテム受取画面
	/// </summary>
	public const string ID_GRP_ITEM = "grp_item";

	/// <summary>
	/// テキスト アイテム名
	/// </summary>
	public const string ID_TXT_ITEM_NAME	= "txt_item_name";

	/// <summary>
	/// テキスト アイテムガイド
	/// </summary>
	public const string ID_TXT_ITEM_GUIDE = "txt_item_guide";

	/// <summary>
	/// テキスト アイテムノーテーション
	/// </summary>
	public const string ID_TXT_ITEM_NOTATION = "txt_item_notation";

	/// <summary>
	/// 画像 アイテムアイコン
	/// </summary>
	public const string ID_IMG_ITEM_ICON = "img_item_icon";
	#endregion

	#endregion
}
