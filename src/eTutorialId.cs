/// <summary>
/// チュートリアル番号（ComTutorial.ChkTutoId の行番号）
/// </summary>
public static class eTutorialId
{
	public const int TUTO_4		= 4;
	public const int TUTO_14	= 14;
	public const int TUTO_27	= 27;
}
