using UnityEngine;
using System.Runtime;

namespace nsSEL_LIST
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class sel_list_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/sel_list_pbtn_eff",//ANM_ID_SEL_LIST_PBTN_EFF
			"2D/Animation/sel_list_skill_ef",//ANM_ID_SEL_LIST_SKILL_EF
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eSEL_LIST_ANM_DATA : short
		{
			/// <summary>
			/// The two paths map by position to IDs 0 and 1.
			/// </summary>
			ANM_ID_SEL_LIST_PBTN_EFF = 0,
			ANM_ID_SEL_LIST_SKILL_EF = 1,
			/// <summary>
			/// The terminal value is the count, 2.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
