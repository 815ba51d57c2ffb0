/*
 * Pairs eight animations of this group with resource paths: the value of each eCORPS2_ANM_DATA
 * member is the index of its string in AnmList. Adding an entry requires a matching edit in both
 * lists at the same position.
 */
using UnityEngine;
using System.Runtime;

namespace nsCORPS2
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class corps2_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/corps2_arrow",//ANM_ID_CORPS2_ARROW
			"2D/Animation/corps2_arrow_get",//ANM_ID_CORPS2_ARROW_GET
			"2D/Animation/corps2_combo_2",//ANM_ID_CORPS2_COMBO_2
			"2D/Animation/corps2_gauge",//ANM_ID_CORPS2_GAUGE
			"2D/Animation/corps2_gauge_rare",//ANM_ID_CORPS2_GAUGE_RARE
			"2D/Animation/corps2_pbtn_eff",//ANM_ID_CORPS2_PBTN_EFF
			"2D/Animation/corps2_rare_raid",//ANM_ID_CORPS2_RARE_RAID
			"2D/Animation/corps2_to_quest",//ANM_ID_CORPS2_TO_QUEST
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eCORPS2_ANM_DATA : short
		{
			/// <summary>
			/// Values run without gaps from 0 to 7 in the same order as AnmList.
			/// </summary>
			ANM_ID_CORPS2_ARROW = 0,
			ANM_ID_CORPS2_ARROW_GET = 1,
			ANM_ID_CORPS2_COMBO_2 = 2,
			ANM_ID_CORPS2_GAUGE = 3,
			ANM_ID_CORPS2_GAUGE_RARE = 4,
			ANM_ID_CORPS2_PBTN_EFF = 5,
			ANM_ID_CORPS2_RARE_RAID = 6,
			ANM_ID_CORPS2_TO_QUEST = 7,
			/// <summary>
			/// Implicitly 8, equal to the number of paths and one past the highest valid index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
