/*
 * Pairs sixteen result animations with resource paths: the value of each eRSLT_ANM_DATA member is
 * the index of its string in AnmList, and entries follow ascending path name order. Adding a path
 * in that order shifts every later index, so the explicit enum values after it must be renumbered
 * at the same time.
 */
using UnityEngine;
using System.Runtime;

namespace nsRSLT
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class rslt_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/rslt_arn_draw",//ANM_ID_RSLT_ARN_DRAW
			"2D/Animation/rslt_arn_lose",//ANM_ID_RSLT_ARN_LOSE
			"2D/Animation/rslt_arn_win",//ANM_ID_RSLT_ARN_WIN
			"2D/Animation/rslt_bar",//ANM_ID_RSLT_BAR
			"2D/Animation/rslt_bonus_eff",//ANM_ID_RSLT_BONUS_EFF
			"2D/Animation/rslt_exp_meter",//ANM_ID_RSLT_EXP_METER
			"2D/Animation/rslt_font_6ssr",//ANM_ID_RSLT_FONT_6SSR
			"2D/Animation/rslt_font_7ssr",//ANM_ID_RSLT_FONT_7SSR
			"2D/Animation/rslt_font_r",//ANM_ID_RSLT_FONT_R
			"2D/Animation/rslt_font_sr",//ANM_ID_RSLT_FONT_SR
			"2D/Animation/rslt_font_ssr",//ANM_ID_RSLT_FONT_SSR
			"2D/Animation/rslt_logo",//ANM_ID_RSLT_LOGO
			"2D/Animation/rslt_lv_up_eff",//ANM_ID_RSLT_LV_UP_EFF
			"2D/Animation/rslt_mst_up_eff",//ANM_ID_RSLT_MST_UP_EFF
			"2D/Animation/rslt_pbtn_eff",//ANM_ID_RSLT_PBTN_EFF
			"2D/Animation/rslt_pl_up_eff",//ANM_ID_RSLT_PL_UP_EFF
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eRSLT_ANM_DATA : short
		{
			ANM_ID_RSLT_ARN_DRAW = 0,
			ANM_ID_RSLT_ARN_LOSE = 1,
			ANM_ID_RSLT_ARN_WIN = 2,
			ANM_ID_RSLT_BAR = 3,
			ANM_ID_RSLT_BONUS_EFF = 4,
			ANM_ID_RSLT_EXP_METER = 5,
			/// <summary>
			/// By name order the 6ssr and 7ssr fonts take 6 and 7, before the r, sr and ssr fonts
			/// at 8, 9 and 10.
			/// </summary>
			ANM_ID_RSLT_FONT_6SSR = 6,
			ANM_ID_RSLT_FONT_7SSR = 7,
			ANM_ID_RSLT_FONT_R = 8,
			ANM_ID_RSLT_FONT_SR = 9,
			ANM_ID_RSLT_FONT_SSR = 10,
			ANM_ID_RSLT_LOGO = 11,
			ANM_ID_RSLT_LV_UP_EFF = 12,
			ANM_ID_RSLT_MST_UP_EFF = 13,
			ANM_ID_RSLT_PBTN_EFF = 14,
			ANM_ID_RSLT_PL_UP_EFF = 15,
			/// <summary>
			/// Implicitly 16, one past ANM_ID_RSLT_PL_UP_EFF and equal to the number of paths in
			/// AnmList.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
