/// <summary>
/// 村のリソース読み込み
/// </summary>
public static class VillageResManager
{
	// 読み込み状態（AssetBundleData.ContReadReq の戻り値）
	public enum eState
	{
		COMPLETE = 1,	// 読み込み完了
		NON,			// データなし
		ERROR,			// 読み込み失敗
	}
}
