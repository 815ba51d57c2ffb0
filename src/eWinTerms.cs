/// <summary>
/// 勝利条件
/// </summary>
public enum eWinTerms
{
	/// <summary>
	/// Explicitly zero-based; NUM is 7 and counts the win conditions.
	/// </summary>
	IMP_BREAK = 0,	// 前線突破
	RAID_WAIT,		// レイド防衛
	RAID_MOVE,		// 隊長以外全滅
	TARGET_BREAK,	// 敵隊長撃破
	ENEMY_CLEAR,	// 敵VS全滅
	GOAL,			// ゴール到達
	IMP_DEFENCE,	// 拠点防衛

	NUM
}
