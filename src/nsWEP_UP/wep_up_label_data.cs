//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsWEP_UP
{
	/// <summary>
	/// HUKI, SKILL_EF and YUME each map to 0 and 1, so members in different groups compare equal.
	/// </summary>
	public static class wep_up_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eWEP_UP_LABEL_DATA : short
		{
			LABEL_WEP_UP_HUKI_00S = 0,
			LABEL_WEP_UP_HUKI_00E = 1,
			LABEL_WEP_UP_SKILL_EF_00S = 0,
			LABEL_WEP_UP_SKILL_EF_00E = 1,
			LABEL_WEP_UP_YUME_S00 = 0,
			LABEL_WEP_UP_YUME_E00 = 1,
		}
	}
}
