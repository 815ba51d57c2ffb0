/*
 * Pairs four animations of this group with resource paths: each eQUEST_ANM_DATA value is the index
 * of its string in AnmList.
 */
using UnityEngine;
using System.Runtime;

namespace nsQUEST
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class quest_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/quest_arrow_new",//ANM_ID_QUEST_ARROW_NEW
			"2D/Animation/quest_pbtn_eff",//ANM_ID_QUEST_PBTN_EFF
			"2D/Animation/quest_rare_ef",//ANM_ID_QUEST_RARE_EF
			"2D/Animation/quest_to_corps",//ANM_ID_QUEST_TO_CORPS
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eQUEST_ANM_DATA : short
		{
			ANM_ID_QUEST_ARROW_NEW = 0,
			ANM_ID_QUEST_PBTN_EFF = 1,
			ANM_ID_QUEST_RARE_EF = 2,
			ANM_ID_QUEST_TO_CORPS = 3,
			/// <summary>
			/// Implicitly 4, equal to the AnmList length; not a valid index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
