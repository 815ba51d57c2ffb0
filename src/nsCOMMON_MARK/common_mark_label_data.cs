namespace nsCOMMON_MARK {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class common_mark_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eCOMMON_MARK_LABEL_DATA : short {
		/// <summary>
		/// Every group is a start 0 and end 1 pair; only the name distinguishes them.
		/// </summary>
		LABEL_COMMON_MARK_CLEAR_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_MARK_CLEAR_E00,			// ラベルの終了オフセット

		LABEL_COMMON_MARK_NEW_S00 = 0,			// ラベルの開始オフセット
		LABEL_COMMON_MARK_NEW_E00,				// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_BOM_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_BOM_E00,		// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_CNST_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_CNST_E00,		// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_GOLD_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_GOLD_E00,		// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_L_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_L_E00,			// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_MOVE_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_MOVE_E00,		// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_QUE_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_QUE_E00,		// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_R_S00 = 0,		// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_R_E00,			// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_SOL_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_SOL_E00,		// ラベルの終了オフセット

		LABEL_COMMON_MARK_NOTICE_UP_S00 = 0,	// ラベルの開始オフセット
		LABEL_COMMON_MARK_NOTICE_UP_E00,		// ラベルの終了オフセット
	};
}} // namespace nsCOMMON_MARK

