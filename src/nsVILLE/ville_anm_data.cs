/*
 * Maps village animation IDs to resource paths; the enum order must match AnmList, since each
 * value names the path at the same position.
 */
using UnityEngine;
using System.Runtime;

namespace nsVILLE
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class ville_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/ville_gacha",//ANM_ID_VILLE_GACHA
			"2D/Animation/ville_huki",//ANM_ID_VILLE_HUKI
			"2D/Animation/ville_info2",//ANM_ID_VILLE_INFO2
			"2D/Animation/ville_kumo_fade",//ANM_ID_VILLE_KUMO_FADE
			"2D/Animation/ville_travel_huki",//ANM_ID_VILLE_TRAVEL_HUKI
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eVILLE_ANM_DATA : short
		{
			ANM_ID_VILLE_GACHA = 0,
			ANM_ID_VILLE_HUKI = 1,
			ANM_ID_VILLE_INFO2 = 2,
			ANM_ID_VILLE_KUMO_FADE = 3,
			ANM_ID_VILLE_TRAVEL_HUKI = 4,
			/// <summary>
			/// ANM_ID_TERMINAL is 5, one past ANM_ID_VILLE_TRAVEL_HUKI and equal to the count of
			/// paths.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
