/// <summary>
/// Members up to PARAMETER are implicit (0 to 7), and the explicit 8 to 14 continue the same run,
/// so NUM is 15.
/// </summary>
public enum eSkillType
{
	NONE = 0,		// 設定なし						※表示テキスト上は"None"と記載なしで表示

	// バフスキル
	ATTACK,			// 攻撃						※表示テキスト上は"Atk."と表示
	DEFENSE,		// 防御						※表示テキスト上は"Def."と表示
	RECOVER,		// 回復						※表示テキスト上は"Rec."と表示
	COMMON,			// 常設						※表示テキスト上は"—"と表示

	// 移動スキル
	AUTO,			// 行動

	// アルカナスキル
	SYNERGY,		// シナジー					※表示テキスト上は"Syn."と表示
	PARAMETER,		// パラメーター					※表示テキスト上は"Par."と表示

	// 敵専用
    UNIQUE = 8,
    MONSTER = 9,
    PARAM_UP = 10,
    PARAM_DOWN = 11,
    AB_STATE = 12,
    TRAVEL = 13,
    TREASURE = 14,
    NUM
}
