namespace nsBONUS {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class bonus_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eBONUS_LABEL_DATA : short {
		/// <summary>
		/// GET_01S continues at 2 after the 00 pair; the SCR group below restarts at 0.
		/// </summary>
		LABEL_BONUS_GET_00S = 0,				// ラベルの開始オフセット
		LABEL_BONUS_GET_00E,					// ラベルの終了オフセット
		LABEL_BONUS_GET_01S,					// ラベルの開始オフセット
		LABEL_BONUS_GET_01E,					// ラベルの終了オフセット

		LABEL_BONUS_GET_SCR_S00 = 0,			// ラベルの開始オフセット
		LABEL_BONUS_GET_SCR_E00,				// ラベルの終了オフセット
	};
}} // namespace nsBONUS

