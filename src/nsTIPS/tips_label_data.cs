//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsTIPS
{
	/// <summary>
	/// CH_1, CH_2, GAUGE and LOADING each map to 0 and 1, so equal numbers do not separate the
	/// groups.
	/// </summary>
	public static class tips_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eTIPS_LABEL_DATA : short
		{
			LABEL_TIPS_CH_1_00S = 0,
			LABEL_TIPS_CH_1_00E = 1,
			LABEL_TIPS_CH_2_00S = 0,
			LABEL_TIPS_CH_2_00E = 1,
			LABEL_TIPS_GAUGE_00S = 0,
			LABEL_TIPS_GAUGE_00E = 1,
			LABEL_TIPS_LOADING_00S = 0,
			LABEL_TIPS_LOADING_00E = 1,
		}
	}
}
