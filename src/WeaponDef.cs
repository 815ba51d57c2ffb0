/// <summary>
/// 武器の定義
/// </summary>
public static class WeaponDef
{
	// 武器ID(チュートリアルで使う武器)
	public enum eWpnID
	{
		BOW_OHCHO,		// 盾.
		GUN_GATYA,		// 回復.
		KATANA_BURN,	// 攻撃.
	}
}
