/// <summary>
/// キャラモーション
/// </summary>
public enum EBattleMotionNo
{
	/// <summary>
	/// -1 lies outside every real motion number.
	/// </summary>
	DUMMY = -1,				// ダミー
	SETUP = 0,				// スタートアニメ
	W_SUMMON_COMMON = 1,	// 待機アニメ召喚(通常
	W_SUMMON_RARE = 2,		// 待機アニメ召喚(レア
	WAIT = 3,				// 待機アニメ
	SETUP_BACK = 4,			// バック
	/// <summary>
	/// Numbers are grouped by tens with gaps (5 to 9, 16 to 19 and others are unused), so a table
	/// sized by MAX has empty slots.
	/// </summary>
	MOVE_BEFORE = 10,		// 移動(前
	MOVE_BACK = 11,			// 後
	SLOW_MOVE_BEFORE = 12,	// ゆっくり歩く(サブ: 前
	SLOW_MOVE_BACK = 13,	// 後
	DASH_BEFORE = 14,		// 走る(サブ: 前
	DASH_BACK = 15,			// 後
	ATTACK_A = 20,			// 攻撃A(弱
	ATTACK_B = 21,			// 攻撃B(中
	ATTACK_C = 22,			// 攻撃C(特
	ATTACK_D = 23,			// 武器攻撃追加A
	ATTACK_E = 24,			// 武器攻撃追加B
	ATTACK_F = 25,			// アタックF
	ATTACK_G = 26,			// アタックG
	ATTACK_H = 27,			// アタックH
	SKILL3_ATK = 30,		// スキル3(攻撃
	SKILL3_AID = 31,		// 補助
	SKILL4_ATK = 32,		// スキル4(攻撃(サブ: スキル4の攻撃
	FINAL_ATK = 33,			// ファイナルアタック(ハートが降り注ぐ
	S_ATTACK_B = 34,		// 不明
	PSKILL_ATK_A = 35,		// 不明
	PSKILL_ATK_B = 36,		// 不明
	PSKILL_AID_A = 37,		// 不明
	SKILL1_WAIT = 40,		// スキル1待機
	SKILL1_LOOP = 41,		// スキル1ループ
	SKILL1_ATK = 42,		// スキル1攻撃
	SKILL2_WAIT = 43,		// スキル2待機
	SKILL2_LOOP = 44,		// スキル2ループ
	SKILL2_ATK = 45,		// スキル2攻撃
	S_DAMAGE_A = 50,		// 弱被ダメージA
	S_DAMAGE_B = 51,		// 弱被ダメージB
	S_DAMAGE_C = 52,		// 弱被ダメージC
	M_DAMAGE_A = 53,		// (サブ: 中/特被ダメージA
	M_DAMAGE_B = 54,		// (サブ: 中/特被ダメージB
	M_DAMAGE_C = 55,		// (サブ: 中/特被ダメージC
	B_DAMAGE_A = 56,		// 不明
	B_DAMAGE_B = 57,		// 不明
	B_DAMAGE_C = 58,		// 不明
	GIRD_A = 60,			// ガードA
	GIRD_B = 61,			// ガードB
	SKILL4_WAIT = 70,		// スキル4開始ループ
	SKILL4_LOOP = 71,		// スキル4ループ
	/// <summary>
	/// Has the value 72. It is a different value from SKILL4_ATK, which is 32.
	/// </summary>
	SKILL4_ATK_ = 72,		// スキル4攻撃
	SKILL5_WAIT = 73,		// 不明
	SKILL5_LOOP = 74,		// 不明
	SKILL5_ATK = 75,		// 不明
	DEATH = 80,				// 死亡
	KNOCK_BACK = 81,		// 不明
	LONG_DAMAGE_A = 82,		// 不明
	LONG_DAMAGE_B = 83,		// 不明
	T_DAMAGE_A = 84,		// 不明
	T_DAMAGE_B = 85,		// 不明
	WIN = 90,				// 勝利
	WIN_LOOP = 91,			// 不明
	WIN_BREAK = 92,			// 不明
	LOSE_BREAK = 93,		// 不明
	LOSE = 100,				// 退場
	LOSE_LOOP = 101,		// 不明
	SETUP_NOWEPON = 102,	// 不明
	/// <summary>
	/// MAX = 103, one past SETUP_NOWEPON.
	/// </summary>
	MAX,					// TOP OF MAX!!(祭り
}
