//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsMUKRO
{
	/// <summary>
	/// PLATE_S00 is 0 and PLATE_E00 is 1. nsMUKURO declares same-named members in a separate enum
	/// type, so mixing the two needs a cast.
	/// </summary>
	public static class mukro_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eMUKRO_LABEL_DATA : short
		{
			LABEL_MUKURO_PLATE_S00,
			LABEL_MUKURO_PLATE_E00,
		}
	}
}
