/// <summary>
/// アセットバンドルのファイルの読み込み
/// </summary>
public static class AssetBundleLile
{
	/// <summary>AssetBundleData.ContReadReq の戻り値</summary>
	public enum eError
	{
		READ = 0,		///< 読み込み中
		END,			///< 読み込み済み
		ERREAL,			///< リストに無い
		FAILE,			///< 読み込みに失敗した
	}
}
