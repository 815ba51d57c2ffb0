//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsMUKURO_MOVE
{
	/// <summary>
	/// Implicit numbering gives MOVE_S00 the value 0 and MOVE_E00 the value 1, within the short
	/// range.
	/// </summary>
	public static class mukuro_move_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eMUKURO_MOVE_LABEL_DATA : short
		{
			LABEL_MUKURO_MOVE_S00,
			LABEL_MUKURO_MOVE_E00,
		}
	}
}
