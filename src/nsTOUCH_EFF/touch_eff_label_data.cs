//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsTOUCH_EFF
{
	/// <summary>
	/// S00 is fixed at 0 and E00 at 1, within the short range of the underlying type.
	/// </summary>
	public static class touch_eff_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eTOUCH_EFF_LABEL_DATA : short
		{
			LABEL_TOUCH_EFF_S00 = 0,
			LABEL_TOUCH_EFF_E00 = 1,
		}
	}
}
