/// <summary>
/// アプリ共通の定義
/// </summary>
public static class Define
{
	// バトル結果(BattleMain.SetBattleEndReq の値 0:引き分け 1:勝利 2:敗北)
	public enum eAppResult
	{
		SCREEN_WIN = 1,
	}
}
