//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsMUKURO
{
	public static class mukuro_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eMUKURO_LABEL_DATA : short
		{
			LABEL_MUKURO_PLATE_S00 = 0,
			LABEL_MUKURO_PLATE_E00 = 1,
			/// <summary>
			/// The TUT pair reuses 0 and 1, equal to PLATE_S00 and PLATE_E00, so the number alone
			/// does not tell which pair was meant.
			/// </summary>
			LABEL_MUKURO_PLATE_TUT_S00 = 0,
			LABEL_MUKURO_PLATE_TUT_E00 = 1,
		}
	}
}
