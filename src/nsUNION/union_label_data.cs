//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsUNION
{
	public static class union_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eUNION_LABEL_DATA : short
		{
			/// <summary>
			/// RANK_METER_00S is set to 0 and RANK_METER_00E to 1.
			/// </summary>
			LABEL_UNION_RANK_METER_00S = 0,
			LABEL_UNION_RANK_METER_00E = 1,
		}
	}
}
