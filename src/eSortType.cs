using UnityEngine;

/// <summary>
/// NONE sits at -1 so CARD_NO starts at 0 and NUM equals the count of real sort types.
/// </summary>
public enum eSortType
{
	NONE = -1,		// なし
	CARD_NO = 0,		// 図鑑No.
	RARE,			// レア順
	LEVEL,			// レベル順
	WEAPON_KIND,	// 武器種
	HIT_POINT,		// HP
	ATTACK,			// 攻撃力
	DEFFENCE,		// 防御力
	A_SKILL,		// アルカナスキル
	OBTAINING,		// 入手日時
	SEX,			// 性別
	EQUIP,			// 装備者
	ITEM_NO,		// 並び替えを取消したときのNo.

	NUM
}
