namespace nsARENA {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class arena_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eARENA_LABEL_DATA : short {
		/// <summary>
		/// Each start/end pair is relative to its own label, so the values restart at zero.
		/// </summary>
		LABEL_ARENA_COMBO_EF_00S = 0,			// ラベルの開始オフセット
		LABEL_ARENA_COMBO_EF_00E,				// ラベルの終了オフセット

		/// <summary>
		/// Aliased to the COMBO start, so PBTN_00S and COMBO_00S share 0 and PBTN_00E takes 1.
		/// </summary>
		LABEL_ARENA_PBTN_EFF_00S = LABEL_ARENA_COMBO_EF_00S,// ラベルの開始オフセット
		LABEL_ARENA_PBTN_EFF_00E,				// ラベルの終了オフセット
	};
}} // namespace nsARENA

