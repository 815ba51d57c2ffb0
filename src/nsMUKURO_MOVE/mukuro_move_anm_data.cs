using UnityEngine;
using System.Runtime;

namespace nsMUKURO_MOVE
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class mukuro_move_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/mukuro_move",//ANM_ID_MUKURO_MOVE
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eMUKURO_MOVE_ANM_DATA : short
		{
			/// <summary>
			/// The one path in AnmList sits at index 0.
			/// </summary>
			ANM_ID_MUKURO_MOVE = 0,
			/// <summary>
			/// The terminal value equals 1, the path count.
			/// </summary>
			ANM_ID_TERMINAL,
		}

		/// <summary>
		/// アニメで使うパック画像ID
		/// </summary>
		public enum ANIME_ID
		{
			UNIT_mukuro_move = (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_MUKURO_MOVE_PACK,
		}
	}
}
