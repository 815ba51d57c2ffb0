/*
 * Maps bonus animation IDs to resource paths. Each enum value is an AnmList index, with TERMINAL
 * as the count.
 */
using UnityEngine;

namespace nsBONUS {
	public static class bonus_anm_data {

	/* アニメーションリスト */
	public static string[] AnmList = 
	{
		"2D/Animation/bonus_get",	//!< スターがポチポチです
		"2D/Animation/bonus_get_scr",
	};


	/* アニメーションID */
	public enum eBONUS_ANM_DATA : short
	{
		ANM_ID_BONUS_GET							=	0, //!< スターがポチポチです
		ANM_ID_BONUS_GET_SCR						=	1,
		/// <summary>
		/// Equals AnmList length, so it is not a valid index.
		/// </summary>
		ANM_ID_TERMINAL								=	2
	};


		} // bonus_anm_data
} // nsBONUS
