/// <summary>
/// ユニオン作成・検索画面の定義
/// </summary>
public static class MakeUnionDefine
{
	/// <summary>Resources のレイアウト(名前をそのまま使う)</summary>
	public enum LocalResource
	{
		/// <summary>
		/// Member names are used directly as resource names, so renaming a member changes which
		/// layout gets loaded.
		/// </summary>
		union2_menu_layout,
		union2_pop_on_layout,
		union2_pop_off_layout,
		union2_mk_base_layout,
		sel_unit_base_layout,
		list_mask_layout,
		list_sub_srch_uni_layout,
		common_hd_bt_back_layout,
		common_hd_bt_close_s_layout,
	}
}
