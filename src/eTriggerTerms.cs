/// <summary>
/// 発動トリガー
/// </summary>
public enum eTriggerTerms
{
	/// <summary>
	/// Values are positional; append new triggers before NUM to keep stored values stable.
	/// </summary>
	NONE = 0,	// なし
	SORTIE,		// 出撃時
	TIMER,		// タイマー
	SORTIE_AF,	// 出撃後
	DEATH_AF,	// 死亡後
	RANE_DEATH,	// ライン内全滅
	ALL_DEATH,	// 全滅
	IMP_HP,		// HPが○以下
	LOOP,		// 繰り返し
	CHANGE,		// 変更時
	OBJECT,		// オブジェクト破壊
	OBJ_TIMER,	// オブジェクト起動
	OBJ_LOOP,	// オブジェクト繰り返し

	/// <summary>
	/// ALL_CLEAR shares the "wipe out" label with ALL_DEATH but is a separate value.
	/// </summary>
	ALL_CLEAR,	// 全滅
	TIME_TARGET,// ターゲット
	TIME_IMP,	// HPが一定の値以下になったら
	TIME_IMP_HP,// タイマーとかなくHPだけ
	SORTIE_AF2,	// 出撃後２
	TOTAL_DAMAGE,// 与えたダメージ
	ENEMY_HP,	// 敵のHPが－－基準
	GROUP_A,	// グループA
	GROUP_B,	// グループB
	GROUP_C,	// グループC
	GROUP_D,	// グループD
	GROUP_E,	// グループE
	PLAYER_UNIT,// プレイヤーのユニット死亡
	PLAYER_IMP_HP,// プレイヤーのＨＰが－－になったら
	ALL_CLEAR_TIME,// 全滅させた時間

	PLAYER_UNIT2,//　デス仕様

	/// <summary>
	/// The thirty TRESURE entries take consecutive values, so adding or removing one shifts
	/// WEAPON_KIND, WEAPON_ID and NUM.
	/// </summary>
	TRESURE_01,
	TRESURE_02,
	TRESURE_03,
	TRESURE_04,
	TRESURE_05,
	TRESURE_06,
	TRESURE_07,
	TRESURE_08,
	TRESURE_09,
	TRESURE_10,
	TRESURE_11,
	TRESURE_12,
	TRESURE_13,
	TRESURE_14,
	TRESURE_15,
	TRESURE_16,
	TRESURE_17,
	TRESURE_18,
	TRESURE_19,
	TRESURE_20,
	TRESURE_21,
	TRESURE_22,
	TRESURE_23,
	TRESURE_24,
	TRESURE_25,
	TRESURE_26,
	TRESURE_27,
	TRESURE_28,
	TRESURE_29,
	TRESURE_30,

	// 属性を基準
	WEAPON_KIND,
	WEAPON_ID,

	/// <summary>
	/// Count sentinel; it holds only while every trigger is implicitly numbered.
	/// </summary>
	NUM
}
