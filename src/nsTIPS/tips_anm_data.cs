/*
 * Maps tips animation IDs to resource paths; each eTIPS_ANM_DATA value names the path at the same
 * position in AnmList, so the two must stay in the same order.
 */
using UnityEngine;
using System.Runtime;

namespace nsTIPS
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class tips_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/tips_ch_1",//ANM_ID_TIPS_CH_1
			"2D/Animation/tips_ch_2",//ANM_ID_TIPS_CH_2
			"2D/Animation/tips_gauge",//ANM_ID_TIPS_GAUGE
			"2D/Animation/tips_loading",//ANM_ID_TIPS_LOADING
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eTIPS_ANM_DATA : short
		{
			ANM_ID_TIPS_CH_1 = 0,
			ANM_ID_TIPS_CH_2 = 1,
			ANM_ID_TIPS_GAUGE = 2,
			ANM_ID_TIPS_LOADING = 3,
			/// <summary>
			/// ANM_ID_TERMINAL is 4, equal to the AnmList length, so it counts the entries and
			/// names no path.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
