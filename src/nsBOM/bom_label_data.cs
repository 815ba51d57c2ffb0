namespace nsBOM {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class bom_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eBOM_LABEL_DATA : short {
		/// <summary>
		/// Each group restarts at 0; the name picks the label, and the value is only its offset.
		/// </summary>
		LABEL_BOM_DRA_00S = 0,					// ラベルの開始オフセット
		LABEL_BOM_DRA_00E,						// ラベルの終了オフセット

		LABEL_BOM_FINISH_00S = 0,				// ラベルの開始オフセット
		LABEL_BOM_FINISH_00E,					// ラベルの終了オフセット
	};
}} // namespace nsBOM

