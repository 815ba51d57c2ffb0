/// <summary>
/// Values are implicit and positional, so inserting or reordering a member shifts every later value
/// and NUM; append new effects just before NUM.
/// </summary>
public enum eSkillEfficacy
{
	// 効果内容
	NONE = 0,		// なし							※表示テキスト上は"None"と記載なしで表示

	// 攻撃効果
	DAMAGE,			// ダメージ						※表示テキスト上は"Damage"と記載なしで表示
	/// <summary>
	/// Declared in this order, DEF_THROUGH and DEF_THROUGH_P are separate members with separate
	/// values despite sharing a label.
	/// </summary>
	DEF_THROUGH,	// 防御無効
	KNOCKBACK,		// ノックバック▼
	KNOCKBACK_UP,	// ノックバック▲
	KNOCKBACK_INVALID,// ノックバック無効

	// 移動系
	MOVE,			// 移動

	// パラメーター増減
	HP_UP_N,		// HP増加▼
	HP_UP_P,		// HP増加▲
	ATK_UP_N,		// 物理攻撃力増加▼
	ATK_UP_P,		// 物理攻撃力増加▲
	DEF_UP_N,		// 物理防御力増加▼
	DEF_UP_P,		// 物理防御力増加▲
	WEIGHT_UP,		// 重量増加
	ATK_SPEED_UP,	// 攻撃速度増加
	MOVE_SPEED_UP,	// 移動速度増加
	RANGE_UP,		// 攻撃範囲増加
	COST_RECOVER,	// コスト回復

	// HP回復
	HP_RECOVER,		// HP回復

	// 回復量増減
	RECOVER_UP_N,	// HP回復量▼
	RECOVER_UP_P,	// HP回復量▲

	// 属性HP回復
	ATTRIBUTE_RECOVER,	// 属性HP回復

	// 状態異常系
	STAN,			// 気絶
	STAN_INVALID,	// 気絶無効
	SLOW,			// スロウ
	SLOW_INVALID,	// スロウ無効
	POISON,			// 毒
	POISON_INVALID,	// 毒無効
	STATE_INVALID,	// 状態異常無効

	// 属性耐性増減
	FIRE_ATK,		// 火属性攻撃力増減
	FIRE_DEF,		// 火属性防御力増減
	WATER_ATK,		// 水属性攻撃力増減
	WATER_DEF,		// 水属性防御力増減
	WIND_ATK,		// 風属性攻撃力増減
	WIND_DEF,		// 風属性防御力増減

	// 属性防御増減
	ATTRIBUTE_DEF,	// 属性防御増減
	ATTRIBUTE_UP,	// いずれかの属性攻撃力を2倍にする

	// 報酬系効果
	ITEM_DROP_UP,	// 装備箱ドロップ率UP
	MIXED_UP,		// 合成率UP
	EXP_UP,			// EXP獲得量UP
	MONEY_UP,		// ゴールド獲得量UP
	MATERIAL_UP,	// 素材獲得確率UP
	CRYSTAL_UP,		// クリスタル獲得量UP
	RECOVER_LUK_UP,	// HP回復後、最大HPを上回った分（オーバーヒール）を

	// 被ダメージ系
	HIT_DAMAGE_N,	// 被ダメージ減少
	HIT_DAMAGE_P,	// 被ダメージ増加

	// 特殊効果
	CHANGE,			// 変更
	/// <summary>
	/// ESCAPE_ and ESCAPE are separate members with different values; the trailing underscore is
	/// what tells them apart.
	/// </summary>
	ESCAPE_,		// 逃げる
	HP_DRAIN,		// HP吸収
	MATCHLESS,		// 無双
	COST_DOWN,		// コスト軽減
	CHARGE_DOWN,	// リキャスト短縮
	LANE_MOVE,		// ラインチェンジ
	HP_RECOVER_P,	// HP回復▲
	MAGIC_DAMAGE,	// 法撃ダメージ
	MAGIC_ATK_UP_N,	// 法撃力増減▼
	MAGIC_ATK_UP_P,	// 法撃力増減▲
	MAGIC_DEF_UP_N,	// 防御力増減▼
	MAGIC_DEF_UP_P,	// 防御力増減▲
	GRAVIDE,		// 重撃
	COUNT_DOWN,		// カウントダウン
	ACCUMULATE,		// 蓄積
	MINIMUM,		// ミニマム
	MINIMUM_INVALID,// ミニマム無効
	BERSERK,		// バーサーク
	BERSERK_INVALID,// バーサーク無効
	DEATH,			// デス
	DEATH_INVALID,	// デス無効
	IKKI,			// 一騎打ち
	ZOMBIE,			// ゾンビ
	ZOMBIE_INVALID,	// ゾンビ無効
	REST_HP_DAMAGE,	// 現在HP減退
	REST_HP_RECOVER,// 現在HP回復
	HIDING,			// 隠密
	DEF_THROUGH_P,	// 防御無効
	PENET_TYPE,		// 貫通タイプランダム
	RANGE_TYPE,		// 攻撃範囲タイプランダム
	SKILL_COST_UP,	// スキルコスト増加
	SKILL_COST_DOWN,// スキルコスト減少
	ATK_DOWN_N,		// 物理攻撃力減少▼
	ATK_DOWN_P,		// 物理攻撃力減少▲
	DEF_DOWN_N,		// 物理防御力減少▼
	DEF_DOWN_P,		// 物理防御力減少▲
	ESCAPE,			// 敵から逃げる
	POISON_NUM,		// 毒効果ダメージに対するもの
	NON_GRAVIDE,	// 非重撃
	NON_COUNT,		// 非カウントダウン
	RES_POISON,		// 出血の耐久効果
	HP_ATK_UP,		// HP増減に応じて物理攻撃力増減
	HP_DEF_UP,		// HP増減に応じて物理防御力増減

	// 攻撃確率系
	HP_HIT,			// HPが一定条件下で低確率で発生

	// 期待値経験則
	EXPE_TIME,		// 期待値経験則(時間効率)
	EXPE_HIT,		// 期待値経験則(被ダメージ)
	EXPE_MONEY,		// 期待値経験則(所持金)
	EXPE_DROP,		// 期待値経験則(ドロップ率)
	EXPE_MATERIAL,	// 期待値経験則(素材獲得確率)
	EXPE_EXP,		// 期待値経験則(経験値)
	EXPE_POWER,		// 期待値経験則(攻撃力)
	EXPE_01,		// 期待値経験則(攻撃回数＜物理属性＞)
	EXPE_02,		// 期待値経験則(攻撃回数＜法撃属性＞)
	EXPE_03,		// 期待値経験則(攻撃回数＜X＞)
	EXPE_04,		// 期待値経験則(攻撃回数＜斧＞)
	EXPE_05,		// 期待値経験則(攻撃回数＜剣＞)
	EXPE_06,		// 期待値経験則(攻撃回数＜槍＞)
	EXPE_07,		// 期待値経験則(攻撃回数＜ハンマー＞)
	EXPE_08,		// 期待値経験則(攻撃回数＜盾＞)

	// カインド
	KIND_KILLER,	// カインドキラー
	KIND_RESIST,	// カインドレジスト

	TREASURE_01,	// 点対点伝達
	TREASURE_02,	// 間接伝達
	TREASURE_03,	// 一点集中
	TREASURE_04,	// 融合
	TREASURE_05,	// 拘束
	ATK_SPEED_DOWN,	// 攻撃速度減少

    /// <summary>
    /// NUM ends up as the count of effects only while every member above keeps its implicit value.
    /// </summary>
    NUM
}
