//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsPION
{
	/// <summary>
	/// Implicit numbering gives LOGO_00S the value 0 and LOGO_00E the value 1, within the short
	/// range.
	/// </summary>
	public static class pion_label_data
	{
		// ラベルに紐づくインデックス。
		public enum ePION_LABEL_DATA : short
		{
			LABEL_PION_LOGO_00S,
			LABEL_PION_LOGO_00E,
		}
	}
}
