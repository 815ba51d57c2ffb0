//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsSORTIE_DTL
{
	public static class sortie_dtl_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eSORTIE_DTL_LABEL_DATA : short
		{
			/// <summary>
			/// BOSS_HP_S00 is set to 0 and BOSS_HP_E00 to 1.
			/// </summary>
			LABEL_SORTIE_DTL_BOSS_HP_S00 = 0,
			LABEL_SORTIE_DTL_BOSS_HP_E00 = 1,
		}
	}
}
