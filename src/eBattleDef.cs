using UnityEngine;
using System.Xml.Serialization;

/// <summary>
/// Values run 0 through 7 with NONE first. NUM is 8.
/// </summary>
public enum eElm : int
{
	NONE = 0, // なし
	HUMAN, // 人間
	DRAGON, // 竜人
	BEAST, // 獣人
	INSECT, // 虫人
	OBJECT, // オブジェクト
	RABBIT, // 兎人
	TOUCH, // 触
	NUM,
};

public enum eSkillAddPremise : int
{
	NONE = 0,
	HUMAN, // 人間
	DRAGON, // 竜人
	BEAST, // 獣人
	INSECT, // 虫人
	OBJECT, // オブジェクト
	RABBIT, // 兎人
	ECLIPSE, // エクリプス
	STAN, // 行動不能
	SLOW, // 減速
	POISON, // 毒
	AILMENT, // 状態異常	
	DEF, // 防御強化
	ATK, // 攻撃強化
	NON_BOSS, // 非ボス敵
	/// <summary>
	/// The _B members repeat the first set of conditions in the same order. HUMAN_B minus HUMAN is
	/// 14, so both halves must grow together.
	/// </summary>
	HUMAN_B, // 人間
	DRAGON_B, // 竜人
	BEAST_B, // 獣人
	INSECT_B, // 虫人
	OBJECT_B, // オブジェクト
	RABBIT_B, // 兎人
	ECLIPSE_B, // エクリプス
	STAN_B, // 行動不能
	SLOW_B, // 減速
	POISON_B, // 毒
	AILMENT_B, // 状態異常	
	DEF_B, // 防御強化
	ATK_B, // 攻撃強化
	
	NUM,
}

/// <summary>
/// Line values do not follow their names. LINE_1 = 2, LINE_2 = 0 and LINE_3 = 1. Code that indexes
/// by line must use the enum value, not the name order.
/// </summary>
public enum eBattleLine : int
{
	NONE = -1,
	LINE_1 = 2,
	LINE_2 = 0,
	LINE_3 = 1,
	NUM = 3,
}

public enum eBattleRane : int
{
	RANE_1 = 0,
	RANE_2,
	NUM,
}

public enum eDropBoxColor : int
{
	NONE = -1,
	BLUE = 0,
	RED,
	GREEN,
	OTHER,
	NUM,
}
