/// <summary>
/// バトルのSE・ボイスのリスト
/// </summary>
public static class BattleSeList
{
	public static bool m_InitFg;

	// 共通SE(BattleSound.eSeNo の並び、その後ろに名前で鳴らすSE)
	public static string[] m_SeNameList = new string[]
	{
		"btl_se01",		// SCALE_LEVEL_UP
		"btl_se03",		// RAID_LOGO
		"btl_se05",		// SCALE_BREAK
		"btl_se06",		// START_LOGO
		"btl_se07",		// BOMB_LOGO
		"btl_se11",		// BOSS_LOGO
		"btl_se10",
		"btl_se104",
	};

	// キャラボイス [BattleSound.eCharaVoice][ボイス番号, バリエーション数, 鳴らす確率(%), モンスターの鳴らさない確率(%)]
	// バリエーション数の合計は BattleSound.CHARA_VOICE_NUM(26)まで
	public static int[,] m_CharaVoiceVariation = new int[,]
	{
		{  0, 0,   0, 100 },	// DUMMY1
		{  1, 0,   0, 100 },	// DUMMY2
		{  2, 2, 100,  50 },	// OPENING
		{  3, 2, 100,  50 },	// IN
		{  4, 2,  30,  80 },	// ATK_NORMAL
		{  5, 2,  50,  50 },	// KILL
		{  6, 2,  30,  80 },	// DAMAGE
		{  7, 1,  50,  50 },	// KNOCK_BACK
		{  8, 2, 100,  50 },	// DEAD
		{  9, 1, 100,  50 },	// RETREAT
		{ 10, 2, 100,  50 },	// SKILL_ATK
		{ 11, 2, 100,  50 },	// SKILL_ASS
		{ 12, 2, 100,  50 },	// SKILL_REC
		{ 13, 1, 100,  50 },	// FINISH
		{ 14, 2, 100,  50 },	// WIN
		{ 15, 1, 100,  50 },	// LOSE
		{ 16, 0,   0, 100 },	// DUMMY3
	};

	// 敵ボイス [敵ボイスID][BattleSound.eCharaVoice] のバリエーション数
	public static int[,] m_EnemyVoiceVariation = CreateEnemyVoiceVariation();

	private static int[,] CreateEnemyVoiceVariation()
	{
		// 敵ボイスはどのIDも、キャラボイスと同じ行(DUMMY以外)に1つずつ
		int[,] tbl = new int[ParamCommon.PARAM_CHARA_DATA_MAX, (int)BattleSound.eCharaVoice.NUM];
		for( int i = 1; i < tbl.GetLength(0); i++ ){
			for( int j = 0; j < tbl.GetLength(1); j++ ){
				tbl[i, j] = ( m_CharaVoiceVariation[j, 1] > 0 ) ? 1 : 0;
			}
		}
		return tbl;
	}
}
