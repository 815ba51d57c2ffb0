/*
 * Pairs seven animations of this group with resource paths by position: each eINFO_ANM_DATA value
 * is the index of the matching string in AnmList.
 */
using UnityEngine;
using System.Runtime;

namespace nsINFO
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class info_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/info_gousei_eff01",//ANM_ID_INFO_GOUSEI_EFF01
			"2D/Animation/info_gousei_logo01",//ANM_ID_INFO_GOUSEI_LOGO01
			"2D/Animation/info_gousei_logo02",//ANM_ID_INFO_GOUSEI_LOGO02
			"2D/Animation/info_gousei_logo03",//ANM_ID_INFO_GOUSEI_LOGO03
			"2D/Animation/info_gousei_logo04",//ANM_ID_INFO_GOUSEI_LOGO04
			"2D/Animation/info_particle",//ANM_ID_INFO_PARTICLE
			"2D/Animation/info_rankup_logo",//ANM_ID_INFO_RANKUP_LOGO
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eINFO_ANM_DATA : short
		{
			/// <summary>
			/// The four logo entries take consecutive indices 1 to 4 following the effect entry at
			/// 0.
			/// </summary>
			ANM_ID_INFO_GOUSEI_EFF01 = 0,
			ANM_ID_INFO_GOUSEI_LOGO01 = 1,
			ANM_ID_INFO_GOUSEI_LOGO02 = 2,
			ANM_ID_INFO_GOUSEI_LOGO03 = 3,
			ANM_ID_INFO_GOUSEI_LOGO04 = 4,
			ANM_ID_INFO_PARTICLE = 5,
			ANM_ID_INFO_RANKUP_LOGO = 6,
			/// <summary>
			/// Implicitly 7, one past ANM_ID_INFO_RANKUP_LOGO and equal to the AnmList length.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
