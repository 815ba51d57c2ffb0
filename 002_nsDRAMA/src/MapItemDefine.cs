/// <summary>
/// 村マップの建物の定義
/// </summary>
public static class MapItemDefine
{
	// 建物の表示名（eBuildType 順）
	public static string[] m_BuildKindName = GetBuildKindName();

	private static string[] GetBuildKindName()
	{
		string[] name = new string[(int)eBuildType.NUM];
		for (int i = 0; i < name.Length; i++) {
			name[i] = ((eBuildType)i).ToString();
		}
		return name;
	}
}
