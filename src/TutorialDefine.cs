/// <summary>
/// チュートリアルの定義
/// </summary>
public static class TutorialDefine
{
	// チュートリアル番号（ComTutorial.ChkTutoId の行番号）
	public enum eTutorialIndex
	{
		_16_CONSTRUCTIONMODECLEARVIEW = 16,		// 建造モード解説
	}
}
