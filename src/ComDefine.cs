/// <summary>
/// 共通の定義
/// </summary>
public static class ComDefine
{
	// 軍団チュートリアル番号（ComTutorial.ChkTutoId の行番号、村チュートリアル 0～29 の後）
	public enum eTutorial
	{
		CORPS_SOLO = 30,		// 援軍追跡（１回目）
		CORPS_SORTIE,			// 援軍追跡（２回目）
		CORPS_WANTED_MSG,		// 援軍追跡（３回目）
		CORPS_RELOAD,			// 更新ボタンの解放
	}
}
