/// <summary>
/// AX here is 1, while eWeaponKind.AXE is 0, so the two enums cannot be cast into each other
/// directly.
/// </summary>
public enum eSkillTarget_param
{
	ALL = 0,		// すべて

	// スロット
	AX,				// 斧
	SWORD,			// 剣
	SHIELD,			// 盾
	BOW,			// 弓
	CANE,			// 杖
	HAMMER,			// 鎚
	NUM
}
