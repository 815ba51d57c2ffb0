/// <summary>
/// アセットバンドルの名前
/// </summary>
public static class AssetBundleDefine
{
	/// <summary>テクスチャのパック</summary>
	public enum ePackageName
	{
		/// <summary>
		/// Values count up from zero in declaration order, so inserting a name shifts every later
		/// value.
		/// </summary>
		common_hd_pack,
		common_emb_ico_pack,
		sel_list_pack,
		sel_unit_base_pack,
		union_pack,
	}
}
