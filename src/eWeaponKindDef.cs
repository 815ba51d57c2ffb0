/// <summary>
/// 武器の種類の列挙型
/// </summary>
public enum eWeaponKind
{
	/// <summary>
	/// NONE at -1 keeps the seven player weapons at 0 to 6, with NUM = 7.
	/// </summary>
	NONE = -1,
	AXE = 0,		// 斧
	SWORD,			// 剣
	SHIELD,			// 盾
	BOW,			// 弓
	CANE,			// 杖
	HAMMER,			// 鎚
	SPEAR,			// 槍
	NUM,
	/// <summary>
	/// The extra kinds start at NUM (7), so loops to NUM cover player weapons only.
	/// </summary>
	ENEMY1 = NUM,	// エネミー1
	ENEMY2,			// エネミー2
	ENEMY3,			// エネミー3
	BOSS,			// ボス
	OBJECT,			// オブジェクト
	METAL,			// メタル
	INSECT,			// 虫
	AX_P,			// 斧（手前側）
	SWORD_P,		// 剣（手前側）
	SHIELD_P,		// 盾（手前側）
	BOW_P,			// 弓（手前側）
	HAMMER_P,		// 鎚（手前側）

	/// <summary>
	/// ALL_NUM is one past HAMMER_P (18); update it whenever a kind is added.
	/// </summary>
	ALL_NUM = 19,
}
