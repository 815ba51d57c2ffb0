//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsKAIWA_STORY
{
	/// <summary>
	/// No member has an initializer, so the values count up from 0: ANM_00S is 0, ANM_00E is 1, and
	/// ANM_02E is 5.
	/// </summary>
	public static class kaiwa_story_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eKAIWA_STORY_LABEL_DATA : short
		{
			LABEL_KAIWA_STORY_ANM_00S,
			LABEL_KAIWA_STORY_ANM_00E,
			LABEL_KAIWA_STORY_ANM_01S,
			LABEL_KAIWA_STORY_ANM_01E,
			LABEL_KAIWA_STORY_ANM_02S,
			LABEL_KAIWA_STORY_ANM_02E,
		}
	}
}
