/// <summary>
/// 武器タイプ(武器パラメータ KIND の値). ParamWeapon の工房補正と同じ並び: 1 片手剣, 2 槍, 3 弓, 4 両手剣, 5 鉄槌.
/// </summary>
public enum eDefindWeaponType
{
	ONE_HAND_SWORD = 1,	// 片手剣
	SPEAR,				// 槍
	BOW,				// 弓
	TWO_HAND_SWORD,		// 両手剣
	SWORD_BLUNT,		// 鉄槌
}
