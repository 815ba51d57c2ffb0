/*
 * Pairs seven animations of this group with resource paths: the value of each eHUB_ANM_DATA member
 * is the index of its string in AnmList, so the two lists must stay aligned entry for entry.
 */
using UnityEngine;
using System.Runtime;

namespace nsHUB
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class hub_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/hub_main_ring_cps",//ANM_ID_HUB_MAIN_RING_CPS
			"2D/Animation/hub_main_ring_cps_ef",//ANM_ID_HUB_MAIN_RING_CPS_EF
			"2D/Animation/hub_main_ring_cps_ef2",//ANM_ID_HUB_MAIN_RING_CPS_EF2
			"2D/Animation/hub_main_ring_que_bar",//ANM_ID_HUB_MAIN_RING_QUE_BAR
			"2D/Animation/hub_main_ring_que_ef",//ANM_ID_HUB_MAIN_RING_QUE_EF
			"2D/Animation/hub_pbtn_eff",//ANM_ID_HUB_PBTN_EFF
			"2D/Animation/hub_rare_ef",//ANM_ID_HUB_RARE_EF
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eHUB_ANM_DATA : short
		{
			/// <summary>
			/// Numbered 0 to 6 in the same order as the paths, with no gaps.
			/// </summary>
			ANM_ID_HUB_MAIN_RING_CPS = 0,
			ANM_ID_HUB_MAIN_RING_CPS_EF = 1,
			ANM_ID_HUB_MAIN_RING_CPS_EF2 = 2,
			ANM_ID_HUB_MAIN_RING_QUE_BAR = 3,
			ANM_ID_HUB_MAIN_RING_QUE_EF = 4,
			ANM_ID_HUB_PBTN_EFF = 5,
			ANM_ID_HUB_RARE_EF = 6,
			/// <summary>
			/// Implicitly 7, equal to the number of paths; not a valid index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
