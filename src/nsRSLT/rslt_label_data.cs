//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsRSLT
{
	/// <summary>
	/// Every group restarts at 0, so values overlap across groups. Most groups follow S0n = 2n and
	/// E0n = 2n + 1.
	/// </summary>
	public static class rslt_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eRSLT_LABEL_DATA : short
		{
			/// <summary>
			/// The ARN_DRAW, ARN_LOSE and ARN_WIN pairs all use 0 and 1, as do BAR, EXP_METER and
			/// PBTN_EFF.
			/// </summary>
			LABEL_RSLT_ARN_DRAW_00S = 0,
			LABEL_RSLT_ARN_DRAW_00E = 1,
			LABEL_RSLT_ARN_LOSE_00S = 0,
			LABEL_RSLT_ARN_LOSE_00E = 1,
			LABEL_RSLT_ARN_WIN_00S = 0,
			LABEL_RSLT_ARN_WIN_00E = 1,
			LABEL_RSLT_BAR_S00 = 0,
			LABEL_RSLT_BAR_E00 = 1,
			/// <summary>
			/// BONUS_EFF does not follow the pair layout: S00 is 0, S01 is 1, E01 is 2 and S02 is
			/// 3. The S0n = 2n rule would give S01 the value 2, which here is E01.
			/// </summary>
			LABEL_RSLT_BONUS_EFF_S00 = 0,
			LABEL_RSLT_BONUS_EFF_S01 = 1,
			LABEL_RSLT_BONUS_EFF_E01 = 2,
			LABEL_RSLT_BONUS_EFF_S02 = 3,
			LABEL_RSLT_EXP_METER_S00 = 0,
			LABEL_RSLT_EXP_METER_E00 = 1,
			/// <summary>
			/// Each FONT group holds two pairs: S00 is 0, E00 is 1, S01 is 2 and E01 is 3.
			/// </summary>
			LABEL_RSLT_FONT_6SSR_S00 = 0,
			LABEL_RSLT_FONT_6SSR_E00 = 1,
			LABEL_RSLT_FONT_6SSR_S01 = 2,
			LABEL_RSLT_FONT_6SSR_E01 = 3,
			LABEL_RSLT_FONT_7SSR_S00 = 0,
			LABEL_RSLT_FONT_7SSR_E00 = 1,
			LABEL_RSLT_FONT_7SSR_S01 = 2,
			LABEL_RSLT_FONT_7SSR_E01 = 3,
			LABEL_RSLT_FONT_R_S00 = 0,
			LABEL_RSLT_FONT_R_E00 = 1,
			LABEL_RSLT_FONT_R_S01 = 2,
			LABEL_RSLT_FONT_R_E01 = 3,
			LABEL_RSLT_FONT_SR_S00 = 0,
			LABEL_RSLT_FONT_SR_E00 = 1,
			LABEL_RSLT_FONT_SR_S01 = 2,
			LABEL_RSLT_FONT_SR_E01 = 3,
			LABEL_RSLT_FONT_SSR_S00 = 0,
			LABEL_RSLT_FONT_SSR_E00 = 1,
			LABEL_RSLT_FONT_SSR_S01 = 2,
			LABEL_RSLT_FONT_SSR_E01 = 3,
			/// <summary>
			/// LOGO extends the pattern to three pairs, ending with 02S at 4 and 02E at 5.
			/// </summary>
			LABEL_RSLT_LOGO_00S = 0,
			LABEL_RSLT_LOGO_00E = 1,
			LABEL_RSLT_LOGO_01S = 2,
			LABEL_RSLT_LOGO_01E = 3,
			LABEL_RSLT_LOGO_02S = 4,
			LABEL_RSLT_LOGO_02E = 5,
			/// <summary>
			/// The LV_UP_EFF, MST_UP_EFF and PL_UP_EFF groups each span 0 to 3, like the FONT
			/// groups.
			/// </summary>
			LABEL_RSLT_LV_UP_EFF_S00 = 0,
			LABEL_RSLT_LV_UP_EFF_E00 = 1,
			LABEL_RSLT_LV_UP_EFF_S01 = 2,
			LABEL_RSLT_LV_UP_EFF_E01 = 3,
			LABEL_RSLT_MST_UP_EFF_S00 = 0,
			LABEL_RSLT_MST_UP_EFF_E00 = 1,
			LABEL_RSLT_MST_UP_EFF_S01 = 2,
			LABEL_RSLT_MST_UP_EFF_E01 = 3,
			LABEL_RSLT_PBTN_EFF_00S = 0,
			LABEL_RSLT_PBTN_EFF_00E = 1,
			LABEL_RSLT_PL_UP_EFF_S00 = 0,
			LABEL_RSLT_PL_UP_EFF_E00 = 1,
			LABEL_RSLT_PL_UP_EFF_S01 = 2,
			LABEL_RSLT_PL_UP_EFF_E01 = 3,
		}
	}
}
