/*
 * Holds the animation resource paths and their ids. Each id's value equals the index of the path
 * named beside it in AnmList, and ANM_ID_TERMINAL takes the next value, 3, the number of paths.
 */
using UnityEngine;
using System.Runtime;

namespace nsWEP_UP
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class wep_up_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/wep_up_huki",//ANM_ID_WEP_UP_HUKI
			"2D/Animation/wep_up_skill_ef",//ANM_ID_WEP_UP_SKILL_EF
			"2D/Animation/wep_up_yume",//ANM_ID_WEP_UP_YUME
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eWEP_UP_ANM_DATA : short
		{
			ANM_ID_WEP_UP_HUKI = 0,
			ANM_ID_WEP_UP_SKILL_EF = 1,
			ANM_ID_WEP_UP_YUME = 2,
			ANM_ID_TERMINAL,
		}

		/// <summary>
		/// アニメで使うパック画像ID
		/// </summary>
		public enum eAnime
		{
			/// <summary>
			/// Takes its value from the sprite data's pack image id, so both enums carry the same
			/// number.
			/// </summary>
			PHUKI_PiPOPPO = (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_WEP_UP_SWF_PACK,
		}
	}
}
