//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsWIN_INFO
{
	public static class win_info_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eWIN_INFO_LABEL_DATA : short
		{
			/// <summary>
			/// ROLL_02 is listed first and takes 0 and 1. ROLL_00 takes 2 and 3, and ROLL_01 takes
			/// 4 and 5.
			/// </summary>
			LABEL_WIN_INFO_ROLL_02S = 0,
			LABEL_WIN_INFO_ROLL_02E = 1,
			LABEL_WIN_INFO_ROLL_00S = 2,
			LABEL_WIN_INFO_ROLL_00E = 3,
			LABEL_WIN_INFO_ROLL_01S = 4,
			LABEL_WIN_INFO_ROLL_01E = 5,
			/// <summary>
			/// From 03 on, S0n = 2n and E0n = 2n + 1, ending with 05E at 11.
			/// </summary>
			LABEL_WIN_INFO_ROLL_03S = 6,
			LABEL_WIN_INFO_ROLL_03E = 7,
			LABEL_WIN_INFO_ROLL_04S = 8,
			LABEL_WIN_INFO_ROLL_04E = 9,
			LABEL_WIN_INFO_ROLL_05S = 10,
			LABEL_WIN_INFO_ROLL_05E = 11,
		}
	}
}
