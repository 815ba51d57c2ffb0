/*
 * Pairs three bar animations with resource paths by index, and also exposes eAnime, which reuses a
 * value from the shared sprite data enum.
 */
using UnityEngine;
using System.Runtime;

namespace nsCOMMON_UNIT
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class common_unit_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/common_unit_bar",//ANM_ID_COMMON_UNIT_BAR
			"2D/Animation/common_unit_bar_s",//ANM_ID_COMMON_UNIT_BAR_S
			"2D/Animation/common_unit_bar_ss",//ANM_ID_COMMON_UNIT_BAR_SS
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eCOMMON_UNIT_ANM_DATA : short
		{
			ANM_ID_COMMON_UNIT_BAR = 0,
			ANM_ID_COMMON_UNIT_BAR_S = 1,
			ANM_ID_COMMON_UNIT_BAR_SS = 2,
			/// <summary>
			/// Implicitly 3, one past ANM_ID_COMMON_UNIT_BAR_SS and equal to the AnmList length.
			/// </summary>
			ANM_ID_TERMINAL,
		}

		/// <summary>
		/// アニメで使うパック画像ID
		/// </summary>
		public enum eAnime
		{
			/// <summary>
			/// The cast copies the numeric value of the sprite data member, so this ID changes if
			/// that enum is renumbered.
			/// </summary>
			ANM_BAR2LINE = (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_UNIT_SWF_PACK,
		}
	}
}
