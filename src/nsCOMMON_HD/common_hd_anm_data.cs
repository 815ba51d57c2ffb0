/*
 * Pairs each animation ID of this group with a resource path: the numeric value of an
 * eCOMMON_HD_ANM_DATA member is the position of its path in AnmList, so both lists must keep the
 * same order and length.
 */
using UnityEngine;
using System.Runtime;

namespace nsCOMMON_HD
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class common_hd_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/common_hd_get_anim",//ANM_ID_COMMON_HD_GET_ANIM
			"2D/Animation/common_hd_pbtn_eff",//ANM_ID_COMMON_HD_PBTN_EFF
			"2D/Animation/common_hd_pl_bar",//ANM_ID_COMMON_HD_PL_BAR
			"2D/Animation/common_hd_use_anim",//ANM_ID_COMMON_HD_USE_ANIM
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eCOMMON_HD_ANM_DATA : short
		{
			ANM_ID_COMMON_HD_GET_ANIM = 0,
			ANM_ID_COMMON_HD_PBTN_EFF = 1,
			ANM_ID_COMMON_HD_PL_BAR = 2,
			ANM_ID_COMMON_HD_USE_ANIM = 3,
			/// <summary>
			/// ANM_ID_TERMINAL takes the next value after 3, giving 4, which equals the number of
			/// paths in AnmList and is one past the last valid index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
