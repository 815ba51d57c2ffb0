//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsOPTION
{
	/// <summary>
	/// Implicit numbering gives VOLUME_00S the value 0 and VOLUME_00E the value 1, within the short
	/// range.
	/// </summary>
	public static class option_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eOPTION_LABEL_DATA : short
		{
			LABEL_OPTION_VOLUME_00S,
			LABEL_OPTION_VOLUME_00E,
		}
	}
}
