/// <summary>
/// アセットバンドルのファイルの要求
/// </summary>
public static class AssetBundleRequestFile
{
	/// <summary>要求の状態（AssetBundleData.ContReadReq(ファイル名)）</summary>
	public enum eRequestStatus
	{
		/// <summary>
		/// ContReadReq returns a plain int, so these members match its codes only by their position
		/// from zero. Reordering them breaks that match.
		/// </summary>
		REQUEST = 0,		///< 読み込み中
		RESPONSE,			///< 読み込み済み
		ERROR_REQUEST,		///< リストに無い
		ERROR_RESPONSE,		///< 読み込みに失敗した
	}
}
