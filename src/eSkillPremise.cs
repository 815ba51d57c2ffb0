/// <summary>
/// スキル発動条件
/// </summary>
public enum eSkillPremise
{
	/// <summary>
	/// Values are positional from zero; append new premises before NUM so existing stored values
	/// keep their meaning.
	/// </summary>
	NONE = 0,		// なし							※表示テキスト上は"None"と記載なしで表示
	MUCH,			// 最高値
	SOME,			// ある程度低い
	HP_UNDER,		// HP低い
	DOWNED,			// 討伐
	HADWON,			// 戦勝
	ATK_HIT,		// 攻撃命中
	IMP_ATK,		// 攻撃ヒット
	SOLO,			// ソロ
	EXPEDI,			// 遠征
	UNION,			// 同盟
	CORPS,			// 部隊
	STRENG,			// ストレンジ
	MIXED,			// 合成
	LANE_DOWNED,	// ライン内味方の倒した数
	FIELD_DOWNED,	// 盤面全体の倒した数
	LANE_FREE,		// ラインフリー
	PLAYER,			// プレイヤー
	ACTIVE,			// 戦闘稼動時
	ALLY_HP_UNDER,	// ALLY陣営でHP低い
	ENEMY_HP_UNDER,	// ENEMY陣営でHP低い
	TARGET_HP_UNDER,// ターゲットのHP低い
	ALLY_ATTRIBUTE,	// 自陣営属性一致
	ESCAPE,			// 逃げ
	WAIT,			// 待機
	SOME_80,		// HP80％以上
	SOME_60,		// HP60％以上
	SOME_40,		// HP40％以上
	SOME_20,		// HP20％以上
	ALIVE,			// 生存
	VS_SOME_100,	// 殲滅戦100部隊以上
	VS_SOME_80,		// 殲滅戦80部隊以上
	VS_SOME_60,		// 殲滅戦60部隊以上
	VS_SOME_40,		// 殲滅戦40部隊以上
	VS_SOME_20,		// 殲滅戦20部隊以上
	SOME_10,		// HP10％以上
	VS_SOME_10,		// 殲滅戦10部隊以上
	FIELD_BEING,	// 盤面全体生存
	HADWON_TYPE,	// 戦勝相性遠距離
	HP_TORCH,		// HP松明
	ATK_DAMAGE,		// 特定攻撃ダメージ
	N_ATK_CHANGE,	// 特殊攻撃属性変化
	EXPEDITION,		// 遠征戦
	TREASURE,		// 強敵
	HP_OVER,		// HP高い

	F_MUCH,			// 前線最高値
	R_MUCH,			// 後方最高値
	/// <summary>
	/// HP_UNDER2 is its own value, so a check written for HP_UNDER does not match it.
	/// </summary>
	HP_UNDER2,		// 他の「HPが低い」同点使用
	ALLY_SKILL,		// 自身にスキル効果がついているか
	TARGET_SKILL,	// ターゲットにスキル効果がついているか
	ENEMY_SKILL,	// 敵陣営にスキル効果がついているか
	ALLY_F_MUCH,	// 味方陣営で前列に最高値がいるか
	STATE,			// 状態異常中か4つの状態異常の耐性フラグが一つでもあればOK

	ALLY_HADWON,	// 自身の紋章付与フラグが何かついていたら有効

	MAP_OK,			// 適切なタイム経過によってのみ
	MAP_NG,			// 適切なタイム経過によっては使わない
	F_MUCH2,		// 前線で味方陣営同士使用
	/// <summary>
	/// Count sentinel; it stays correct only while no member is given an explicit value.
	/// </summary>
	NUM
}
