/// <summary>
/// 松明レベルのテーブル（マスターデータ Param/BattleParam1.bytes を ComLoad が読み込む）
/// [レベル, 項目]
/// </summary>
public static class TorchLevelData
{
	/// <summary>最大レベル</summary>
	public static int TORCH_LEVEL_MAX;
	public static int[,] m_ListTbl;
}
