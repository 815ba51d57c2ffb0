//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsWIN_MURA
{
	/// <summary>
	/// FONT_CONS, FONT_LVUP, SLOT and UP each use 0 and 1. Because the values match, a switch can
	/// hold only one case per value and Enum.ToString may return any of the matching names.
	/// </summary>
	public static class win_mura_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eWIN_MURA_LABEL_DATA : short
		{
			LABEL_WIN_MURA_FONT_CONS_00S = 0,
			LABEL_WIN_MURA_FONT_CONS_00E = 1,
			LABEL_WIN_MURA_FONT_LVUP_00S = 0,
			LABEL_WIN_MURA_FONT_LVUP_00E = 1,
			LABEL_WIN_MURA_SLOT_00S = 0,
			LABEL_WIN_MURA_SLOT_00E = 1,
			LABEL_WIN_MURA_UP_00S = 0,
			LABEL_WIN_MURA_UP_00E = 1,
		}
	}
}
