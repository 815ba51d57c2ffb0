//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsTREASURE
{
	public static class treasure_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eTREASURE_LABEL_DATA : short
		{
			/// <summary>
			/// BOX runs from 0 to 4. S02 at 4 is the only member with that value in BOX and has no
			/// E02 partner.
			/// </summary>
			LABEL_TREASURE_BOX_S00 = 0,
			LABEL_TREASURE_BOX_E00 = 1,
			LABEL_TREASURE_BOX_S01 = 2,
			LABEL_TREASURE_BOX_E01 = 3,
			LABEL_TREASURE_BOX_S02 = 4,
			/// <summary>
			/// RESULT restarts at 0, so BOX_RESULT_S01 and BOX_S01 are both 2.
			/// </summary>
			LABEL_TREASURE_BOX_RESULT_S00 = 0,
			LABEL_TREASURE_BOX_RESULT_E00 = 1,
			LABEL_TREASURE_BOX_RESULT_S01 = 2,
			LABEL_TREASURE_BOX_RESULT_E01 = 3,
		}
	}
}
