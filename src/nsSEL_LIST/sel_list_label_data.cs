//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsSEL_LIST
{
	/// <summary>
	/// Both groups use 0 and 1, so PBTN_EFF_00S == SKILL_EF_00S and PBTN_EFF_00E == SKILL_EF_00E.
	/// </summary>
	public static class sel_list_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eSEL_LIST_LABEL_DATA : short
		{
			LABEL_SEL_LIST_PBTN_EFF_00S = 0,
			LABEL_SEL_LIST_PBTN_EFF_00E = 1,
			LABEL_SEL_LIST_SKILL_EF_00S = 0,
			LABEL_SEL_LIST_SKILL_EF_00E = 1,
		}
	}
}
