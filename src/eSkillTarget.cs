/// <summary>
/// スキルターゲット
/// </summary>
public enum eSkillTarget
{
	/// <summary>
	/// NONE and THIS both carry the label "self" but have different values, 0 and 1, so code
	/// testing one does not catch the other.
	/// </summary>
	NONE = 0,			// 自分
	THIS,				// 自分
	NEAR_ALLY,			// 同部隊間の味方
	NEAR_ENEMY,			// 同部隊間の敵
	RANGE_ALLY,			// 同ライン味方
	RANGE_ENEMY,		// 同ライン敵
	RANGE_BOTH,			// 同ライン
	ALL_ALLY,			// 全体味方
	ALL_ENEMY,			// 全体敵
	FIELD_ALL_ALLY,		// 原則全体味方
	FIELD_ALL_ENEMY,	// 原則全体敵
	TARGET_WEAPON,
	TEAM_ALLY,			// 同ゲージ味方
	TEAM_ENEMY,			// 同ゲージ敵

	// スキルブレイン用
	TARGET_CHARA1,			// 攻撃対象
	TARGET_CHARA2,			// 攻撃対象
	TARGET_C_CHARA1,		// 攻撃対象部隊：同じチーム
	TARGET_C_CHARA2,		// 攻撃対象部隊：同じチーム
	THIS_CHARA1,			// 自分自身
	THIS_CHARA2,			// 自分自身
	THIS_C_CHARA1,			// 自分自身部隊：同じチーム
	THIS_C_CHARA2,			// 自分自身部隊：同じチーム

	// タイプ別
	TARGET_TYPE,
	TARGET_C_TYPE,			// 攻撃対象部隊：同じチーム
	THIS_TYPE,				// 自分自身
	FIELD_ALL_ALLY_TYPE,	// 原則全体味方

	// SP相性系
	THIS_AND_NEAR_ENEMY,		// 自分と同部隊間の敵に効果
	THIS_AND_RANGE_ENEMY,		// 自分と同ライン敵に効果
	THIS_AND_ALL_ENEMY,			// 自分と全体敵に効果
	THIS_AND_FIELD_ALL_ENEMY,	// 自分と原則全体敵に効果
	NEAR_ALLY_AND_NEAR_ENEMY,		// 同部隊間味方と同部隊間敵に効果
	NEAR_ALLY_AND_RANGE_ENEMY,		// 同部隊間味方と同ライン敵に効果
	NEAR_ALLY_AND_ALL_ENEMY,		// 同部隊間味方と全体敵に効果
	NEAR_ALLY_AND_FIELD_ALL_ENEMY,	// 同部隊間味方と原則全体敵に効果
	RANGE_ALLY_AND_NEAR_ENEMY,		// 同ライン味方と同部隊間敵に効果
	RANGE_ALLY_AND_RANGE_ENEMY,		// 同ライン味方と同ライン敵に効果
	RANGE_ALLY_AND_ALL_ENEMY,		// 同ライン味方と敵全体に効果
	RANGE_ALLY_AND_FIELD_ALL_ENEMY,	// 同ライン味方と原則全体敵に効果

    /// <summary>
    /// Count sentinel; append new targets above it.
    /// </summary>
    NUM
}
