namespace nsCOMMON_UNIT {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class common_unit_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eCOMMON_UNIT_LABEL_DATA : short {
		/// <summary>
		/// Each bar variant restarts at 0.
		/// </summary>
		LABEL_COMMON_UNIT_BAR_S00 = 0,			// ラベルの開始オフセット
		LABEL_COMMON_UNIT_BAR_E00,				// ラベルの終了オフセット

		LABEL_COMMON_UNIT_BAR_SS_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_UNIT_BAR_SS_E00,			// ラベルの終了オフセット

		LABEL_COMMON_UNIT_BAR_S_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_UNIT_BAR_S_E00,			// ラベルの終了オフセット
	};
}} // namespace nsCOMMON_UNIT

