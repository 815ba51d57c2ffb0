/// <summary>
/// チュートリアルの行（ComTutorial.TutoList の行番号）とサーバーのチュートリアルIDの対応
/// </summary>
public static class TutoData
{
	/// <summary>
	/// 名前で呼ばれる行. 行0〜29は呼び出し側が番号で指すので、その後ろに並べる
	/// （鍛冶屋は村のチュートリアル3、VillageMapContBase の ID_220〜FLAG3_END の行）
	/// </summary>
	public enum eTutoDef
	{
		STEP_BLACKSMITH = 3,		///< 鍛冶屋
		STEP_BOMB = 31,				///< ボムドラ
		STEP_ORGANIZATION = 4,		///< 編成（村のチュートリアル4、VillageMapContBase の ID_260〜FLAG4_END の行）
		STEP_SUPPORT_WEAPON = 33,	///< 支援武器
		STEP_EXPEDITION = 34,		///< 遠征
		STEP_GACHA_OUTLINE = STEP_BLACKSMITH,	///< ガチャの説明（鍛冶屋のチュートリアルで召喚を説明する）
		STEP_AREANA1 = 36,			///< アリーナ
		/// <summary>
		/// Follows 36, so it is 37, which makes TUTO_ID_NUM 38.
		/// </summary>
		STEP_TRADE,					///< トレード
	}

	/// <summary>行の数</summary>
	public const int TUTO_ID_NUM = (int)eTutoDef.STEP_TRADE + 1;

	/// <summary>行ごとのサーバーのチュートリアルID（行番号と同じ）</summary>
	public static int[] m_TutoIdTbl = new int[TUTO_ID_NUM];

	static TutoData()
	{
		for( int i = 0; i < TUTO_ID_NUM; i++ ){
			// Every row maps to its own number, so STEP_BOMB reads m_TutoIdTbl[31] and gets 31;
			// row 3 is shared by STEP_BLACKSMITH and STEP_GACHA_OUTLINE.
			m_TutoIdTbl[i] = i;
		}
	}
}
