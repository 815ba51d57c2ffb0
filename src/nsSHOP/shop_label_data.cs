//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsSHOP
{
	public static class shop_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eSHOP_LABEL_DATA : short
		{
			/// <summary>
			/// The 00 pair takes 0 and 1.
			/// </summary>
			LABEL_SHOP_ZALVOBEX_00S = 0,
			LABEL_SHOP_ZALVOBEX_00E = 1,
			/// <summary>
			/// The 02 pair comes before 01, so 02S is 2 and 02E is 3, while 01S is 4 and 01E is 5.
			/// The digit in the name does not give the value order.
			/// </summary>
			LABEL_SHOP_ZALVOBEX_02S = 2,
			LABEL_SHOP_ZALVOBEX_02E = 3,
			LABEL_SHOP_ZALVOBEX_01S = 4,
			LABEL_SHOP_ZALVOBEX_01E = 5,
		}
	}
}
