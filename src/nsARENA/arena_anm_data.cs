/*
 * Maps each arena animation ID to its resource path. Each enum value is an index into AnmList, and
 * TERMINAL equals the list length.
 */
using UnityEngine;

namespace nsARENA {
	public static class arena_anm_data {

	/* アニメーションリスト */
	public static string[] AnmList = 
	{
		"2D/Animation/arena_combo_ef",	//!< combo
		"2D/Animation/arena_pbtn_eff",	//!< バトルボタン
	};


	/* アニメーションID */
	public enum eARENA_ANM_DATA : short
	{
		ANM_ID_ARENA_COMBO_EF						=	0, //!< combo
		ANM_ID_ARENA_PBTN_EFF						=	1, //!< バトルボタン
		/// <summary>
		/// Equals the AnmList length, one past the last valid ID.
		/// </summary>
		ANM_ID_TERMINAL								=	2
	};


		} // arena_anm_data
} // nsARENA
