/// <summary>
/// スキルレベルアップのテーブル（マスターデータ Param/WeaponSkillLevelUpData.bytes を ComLoad が読み込む）
/// [項目, レベル]
/// </summary>
public static class SkillLevelUpData
{
	/// <summary>チャージ時間の割合</summary>
	public static int[,] m_ChargeTimePerTbl;
	/// <summary>コストの割合</summary>
	public static int[,] m_CostPerTbl;
}
