namespace nsCORPS2 {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class corps2_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eCORPS2_LABEL_DATA : short {
		/// <summary>
		/// Each group restarts at 0, so the values repeat across names.
		/// </summary>
		LABEL_CORPS2_ARROW_GET_S00 = 0,			// ラベルの開始オフセット
		LABEL_CORPS2_ARROW_GET_E00,				// ラベルの終了オフセット

		LABEL_CORPS2_ARROW_S00 = 0,				// ラベルの開始オフセット
		LABEL_CORPS2_ARROW_E00,					// ラベルの終了オフセット

		LABEL_CORPS2_COMBO_2_S00 = 0,			// ラベルの開始オフセット
		LABEL_CORPS2_COMBO_2_E00,				// ラベルの終了オフセット

		LABEL_CORPS2_GAUGE_S00 = 0,				// ラベルの開始オフセット
		LABEL_CORPS2_GAUGE_E00,					// ラベルの終了オフセット

		LABEL_CORPS2_GAUGE_RARE_S00 = 0,		// ラベルの開始オフセット
		LABEL_CORPS2_GAUGE_RARE_E00,			// ラベルの終了オフセット

		LABEL_CORPS2_PBTN_EFF_00S = 0,			// ラベルの開始オフセット
		LABEL_CORPS2_PBTN_EFF_00E,				// ラベルの終了オフセット

		LABEL_CORPS2_RARE_RAID_S00 = 0,			// ラベルの開始オフセット
		LABEL_CORPS2_RARE_RAID_E00,				// ラベルの終了オフセット

		LABEL_CORPS2_TO_QUEST_S00 = 0,			// ラベルの開始オフセット
		LABEL_CORPS2_TO_QUEST_E00,				// ラベルの終了オフセット
	};
}} // namespace nsCORPS2
