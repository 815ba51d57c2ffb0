using UnityEngine;
using System.Runtime;

namespace nsMUKURO
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class mukuro_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/mukuro_plate",//ANM_ID_MUKURO_PLATE
			"2D/Animation/mukuro_plate_tut",//ANM_ID_MUKURO_PLATE_TUT
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eMUKURO_ANM_DATA : short
		{
			/// <summary>
			/// The plate and its _tut variant take positions 0 and 1 in AnmList, in that order.
			/// </summary>
			ANM_ID_MUKURO_PLATE = 0,
			ANM_ID_MUKURO_PLATE_TUT = 1,
			/// <summary>
			/// The terminal value is 2, the number of paths.
			/// </summary>
			ANM_ID_TERMINAL,
		}

		/// <summary>
		/// アニメで使うパック画像ID
		/// </summary>
		public enum ANIME_ID
		{
			UNIT_mukuro_name = (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_MUKURO_SWF_PACK,
		}
	}
}
