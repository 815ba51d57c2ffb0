//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsTRAVEL
{
	/// <summary>
	/// Groups 01 and 02 each span 0 to 5, with S0n = 2n and E0n = 2n + 1.
	/// </summary>
	public static class travel_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eTRAVEL_LABEL_DATA : short
		{
			LABEL_TRAVEL_01_S00 = 0,
			LABEL_TRAVEL_01_E00 = 1,
			LABEL_TRAVEL_01_S01 = 2,
			LABEL_TRAVEL_01_E01 = 3,
			LABEL_TRAVEL_01_S02 = 4,
			LABEL_TRAVEL_01_E02 = 5,
			/// <summary>
			/// Group 02 restates the values of group 01, so TRAVEL_02_S02 == TRAVEL_01_S02 == 4.
			/// </summary>
			LABEL_TRAVEL_02_S00 = 0,
			LABEL_TRAVEL_02_E00 = 1,
			LABEL_TRAVEL_02_S01 = 2,
			LABEL_TRAVEL_02_E01 = 3,
			LABEL_TRAVEL_02_S02 = 4,
			LABEL_TRAVEL_02_E02 = 5,
			/// <summary>
			/// LV_SOL and LV_WEP each hold two pairs, 0 to 3. For example, LV_WEP_E01 is 3.
			/// </summary>
			LABEL_TRAVEL_LV_SOL_S00 = 0,
			LABEL_TRAVEL_LV_SOL_E00 = 1,
			LABEL_TRAVEL_LV_SOL_S01 = 2,
			LABEL_TRAVEL_LV_SOL_E01 = 3,
			LABEL_TRAVEL_LV_WEP_S00 = 0,
			LABEL_TRAVEL_LV_WEP_E00 = 1,
			LABEL_TRAVEL_LV_WEP_S01 = 2,
			LABEL_TRAVEL_LV_WEP_E01 = 3,
		}
	}
}
