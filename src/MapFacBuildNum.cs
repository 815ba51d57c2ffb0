/// <summary>
/// 施設の建設可能数（マスターデータ Param/FacBuildNum.bytes を ComLoad が読み込む）
/// </summary>
public static class MapFacBuildNum
{
	public static int[,] m_FacBuildMax;
}
