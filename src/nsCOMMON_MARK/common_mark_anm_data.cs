/*
 * Pairs eleven mark animations with their resource paths. Each eCOMMON_MARK_ANM_DATA value is the
 * index of the matching string in AnmList, so inserting, removing or reordering a path means
 * renumbering every member after it in the same way.
 */
using UnityEngine;
using System.Runtime;

namespace nsCOMMON_MARK
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class common_mark_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/common_mark_clear",//ANM_ID_COMMON_MARK_CLEAR
			"2D/Animation/common_mark_new",//ANM_ID_COMMON_MARK_NEW
			"2D/Animation/common_mark_notice_bom",//ANM_ID_COMMON_MARK_NOTICE_BOM
			"2D/Animation/common_mark_notice_cnst",//ANM_ID_COMMON_MARK_NOTICE_CNST
			"2D/Animation/common_mark_notice_gold",//ANM_ID_COMMON_MARK_NOTICE_GOLD
			"2D/Animation/common_mark_notice_l",//ANM_ID_COMMON_MARK_NOTICE_L
			"2D/Animation/common_mark_notice_move",//ANM_ID_COMMON_MARK_NOTICE_MOVE
			"2D/Animation/common_mark_notice_que",//ANM_ID_COMMON_MARK_NOTICE_QUE
			"2D/Animation/common_mark_notice_r",//ANM_ID_COMMON_MARK_NOTICE_R
			"2D/Animation/common_mark_notice_sol",//ANM_ID_COMMON_MARK_NOTICE_SOL
			"2D/Animation/common_mark_notice_up",//ANM_ID_COMMON_MARK_NOTICE_UP
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eCOMMON_MARK_ANM_DATA : short
		{
			/// <summary>
			/// Paths are listed in ascending name order, clear and new first, then the notice
			/// group; a new path placed by that order shifts the indices of all later entries.
			/// </summary>
			ANM_ID_COMMON_MARK_CLEAR = 0,
			ANM_ID_COMMON_MARK_NEW = 1,
			ANM_ID_COMMON_MARK_NOTICE_BOM = 2,
			ANM_ID_COMMON_MARK_NOTICE_CNST = 3,
			ANM_ID_COMMON_MARK_NOTICE_GOLD = 4,
			ANM_ID_COMMON_MARK_NOTICE_L = 5,
			ANM_ID_COMMON_MARK_NOTICE_MOVE = 6,
			ANM_ID_COMMON_MARK_NOTICE_QUE = 7,
			ANM_ID_COMMON_MARK_NOTICE_R = 8,
			ANM_ID_COMMON_MARK_NOTICE_SOL = 9,
			ANM_ID_COMMON_MARK_NOTICE_UP = 10,
			/// <summary>
			/// Equals 11, the count of AnmList entries; usable as a length or loop bound, not as an
			/// index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
