//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsSKIL_CUTIN
{
	/// <summary>
	/// All nine groups share the values 0 and 1. As a result, AIGIS1_00S, BOM3_00S and every other
	/// 00S member compare equal.
	/// </summary>
	public static class skil_cutin_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eSKIL_CUTIN_LABEL_DATA : short
		{
			LABEL_SKIL_CUTIN_AIGIS1_00S = 0,
			LABEL_SKIL_CUTIN_AIGIS1_00E = 1,
			LABEL_SKIL_CUTIN_AIGIS2_00S = 0,
			LABEL_SKIL_CUTIN_AIGIS2_00E = 1,
			/// <summary>
			/// AIGIS3_1, AIGIS3_2, AIGIS3_3 and AIGIS3 are four separate groups. Each still maps to
			/// 0 and 1.
			/// </summary>
			LABEL_SKIL_CUTIN_AIGIS3_1_00S = 0,
			LABEL_SKIL_CUTIN_AIGIS3_1_00E = 1,
			LABEL_SKIL_CUTIN_AIGIS3_2_00S = 0,
			LABEL_SKIL_CUTIN_AIGIS3_2_00E = 1,
			LABEL_SKIL_CUTIN_AIGIS3_3_00S = 0,
			LABEL_SKIL_CUTIN_AIGIS3_3_00E = 1,
			LABEL_SKIL_CUTIN_AIGIS3_00S = 0,
			LABEL_SKIL_CUTIN_AIGIS3_00E = 1,
			/// <summary>
			/// The BOM1 to BOM3 pairs repeat 0 and 1. A switch can take only one case for each
			/// value.
			/// </summary>
			LABEL_SKIL_CUTIN_BOM1_00S = 0,
			LABEL_SKIL_CUTIN_BOM1_00E = 1,
			LABEL_SKIL_CUTIN_BOM2_00S = 0,
			LABEL_SKIL_CUTIN_BOM2_00E = 1,
			LABEL_SKIL_CUTIN_BOM3_00S = 0,
			LABEL_SKIL_CUTIN_BOM3_00E = 1,
		}
	}
}
