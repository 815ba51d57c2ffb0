/*
 * Maps travel animation IDs to resource paths; each eTRAVEL_ANM_DATA value names the path at the
 * same position in AnmList.
 */
using UnityEngine;
using System.Runtime;

namespace nsTRAVEL
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class travel_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/travel_01",//ANM_ID_TRAVEL_01
			"2D/Animation/travel_02",//ANM_ID_TRAVEL_02
			"2D/Animation/travel_lv_sol",//ANM_ID_TRAVEL_LV_SOL
			"2D/Animation/travel_lv_wep",//ANM_ID_TRAVEL_LV_WEP
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eTRAVEL_ANM_DATA : short
		{
			ANM_ID_TRAVEL_01 = 0,
			ANM_ID_TRAVEL_02 = 1,
			ANM_ID_TRAVEL_LV_SOL = 2,
			ANM_ID_TRAVEL_LV_WEP = 3,
			/// <summary>
			/// ANM_ID_TERMINAL takes 4 by counting on from 3 and equals the list length, so it
			/// marks the end and names no path.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
