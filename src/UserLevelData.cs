/// <summary>
/// プレイヤーレベルのテーブル
/// 1行が1レベル（行0がレベル1）で、列0はそのレベルになる累計経験値
/// </summary>
public static class UserLevelData
{
	/// <summary>
	/// レベルの経験値はゲームのデータで、ここには持っていない. 行はレベル1（経験値0）だけ
	/// </summary>
	public static int[,] m_ListTbl = new int[,]
	{
		{ 0, 0 },
	};
}
