namespace nsCOMMON_HD {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class common_hd_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eCOMMON_HD_LABEL_DATA : short {
		/// <summary>
		/// Every group restarts at 0, so values overlap across names.
		/// </summary>
		LABEL_COMMON_HD_GET_ANIM_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_HD_GET_ANIM_E00,			// ラベルの終了オフセット

		LABEL_COMMON_HD_PBTN_EFF_00S = 0,		// ラベルの開始オフセット
		LABEL_COMMON_HD_PBTN_EFF_00E,			// ラベルの終了オフセット

		LABEL_COMMON_HD_PL_BAR_S00 = 0,			// ラベルの開始オフセット
		LABEL_COMMON_HD_PL_BAR_E00,				// ラベルの終了オフセット

		LABEL_COMMON_HD_USE_ANIM_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_HD_USE_ANIM_E00,			// ラベルの終了オフセット
	};
}} // namespace nsCOMMON_HD

