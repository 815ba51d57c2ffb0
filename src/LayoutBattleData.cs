/// <summary>
/// バトル関連のレイアウトの定義
/// </summary>
public static class LayoutBattleData
{
	// サポートボードの並び
	public enum BOARD_SP
	{
		LIFE = 0,
		ATK,
		DEF,
		RECOVER,
		HUMAN,
		DRAGON,
		BEAST,
		INSECT,
		NUM,
	}
}
