//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsLUNCH
{
	/// <summary>
	/// Both members use implicit values, so LOGO_00S is 0 and LOGO_00E is 1, stored as short.
	/// </summary>
	public static class lunch_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eLUNCH_LABEL_DATA : short
		{
			LABEL_LUNCH_LOGO_00S,
			LABEL_LUNCH_LOGO_00E,
		}
	}
}
