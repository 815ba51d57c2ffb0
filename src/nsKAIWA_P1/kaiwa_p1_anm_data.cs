/*
 * Pairs five animations of this group with resource paths: each eKAIWA_P1_ANM_DATA value is the
 * index of its string in AnmList, so both lists must change together.
 */
using UnityEngine;
using System.Runtime;

namespace nsKAIWA_P1
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class kaiwa_p1_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/kaiwa_p1_arrow",//ANM_ID_KAIWA_P1_ARROW
			"2D/Animation/kaiwa_p1_cur",//ANM_ID_KAIWA_P1_CUR
			"2D/Animation/kaiwa_p1_eng_logo",//ANM_ID_KAIWA_P1_ENG_LOGO
			"2D/Animation/kaiwa_p1_next",//ANM_ID_KAIWA_P1_NEXT
			"2D/Animation/kaiwa_p1_sumb",//ANM_ID_KAIWA_P1_SUMB
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eKAIWA_P1_ANM_DATA : short
		{
			ANM_ID_KAIWA_P1_ARROW = 0,
			ANM_ID_KAIWA_P1_CUR = 1,
			ANM_ID_KAIWA_P1_ENG_LOGO = 2,
			ANM_ID_KAIWA_P1_NEXT = 3,
			ANM_ID_KAIWA_P1_SUMB = 4,
			/// <summary>
			/// Implicitly 5, the AnmList length and one past the last index.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
