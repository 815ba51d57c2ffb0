/// <summary>
/// 武器タイプ(武器パラメータ KIND の値, eWeaponKind と同じ番号). 兵士のタイプ順の武器アイコン表 (ComDisp2DStatWeapon, VillageEquipDisp2DMain の 0, 1, 3, 2, 5) と同じ: 0 斧, 1 剣, 2 盾, 3 弓, 5 鎚.
/// </summary>
public enum eDefindWeaponType
{
	ONE_HAND_SWORD = 0,	// 片手剣
	TWO_HAND_SWORD = 1,	// 両手剣
	SPEAR = 2,			// 槍
	BOW = 3,			// 弓
	SWORD_BLUNT = 5,	// 鉄槌
}
