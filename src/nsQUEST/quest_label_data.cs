//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsQUEST
{
	public static class quest_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eQUEST_LABEL_DATA : short
		{
			/// <summary>
			/// ARROW_NEW_S00 and ARROW_NEW_E00 take 0 and 1 implicitly.
			/// </summary>
			LABEL_QUEST_ARROW_NEW_S00,
			LABEL_QUEST_ARROW_NEW_E00,
			LABEL_QUEST_PBTN_EFF_00S = 0,
			LABEL_QUEST_PBTN_EFF_00E = 1,
			/// <summary>
			/// RARE_EF_00S is the only member of its group. It is 0, the same value as
			/// ARROW_NEW_S00, PBTN_EFF_00S and TO_CORPS_00S.
			/// </summary>
			LABEL_QUEST_RARE_EF_00S = 0,
			LABEL_QUEST_TO_CORPS_00S = 0,
			LABEL_QUEST_TO_CORPS_00E = 1,
		}
	}
}
