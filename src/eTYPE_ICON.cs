/// <summary>
/// 武器種別アイコンの番号（アイテムのアイコン番号と同じく１から）
/// </summary>
public enum eTYPE_ICON
{
	AXE = 1,		// 斧
	SWORD,			// 剣
	SHIELD,			// 盾
	BOW,			// 弓
	HAMMER,			// 鎚
}
