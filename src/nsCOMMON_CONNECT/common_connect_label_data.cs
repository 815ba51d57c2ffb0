namespace nsCOMMON_CONNECT {

/// <summary>
///【ラベルのインデックスデータ】
/// </summary>
public static class common_connect_label_data {

	///<summary>
	/// FlashData:label_data:ラベルデータスプライト番号
	///</summary>
	public enum eCOMMON_CONNECT_LABEL_DATA : short {
		/// <summary>
		/// A single pair: start 0, end 1.
		/// </summary>
		LABEL_COMMON_CONNECT_FONT_00S = 0,		// ラベルの開始オフセット
		LABEL_COMMON_CONNECT_FONT_00E,			// ラベルの終了オフセット
	};
}} // namespace nsCOMMON_CONNECT

