/*
 * Holds the animation resource paths and their ids. Each id's value equals the index of the path
 * named beside it in AnmList, and ANM_ID_TERMINAL takes the next value, 4, the number of paths, so
 * a new path needs a new id before it.
 */
using UnityEngine;
using System.Runtime;

namespace nsWIN_MURA
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class win_mura_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/win_mura_font_cons",//ANM_ID_WIN_MURA_FONT_CONS
			"2D/Animation/win_mura_font_lvup",//ANM_ID_WIN_MURA_FONT_LVUP
			"2D/Animation/win_mura_slot",//ANM_ID_WIN_MURA_SLOT
			"2D/Animation/win_mura_up",//ANM_ID_WIN_MURA_UP
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eWIN_MURA_ANM_DATA : short
		{
			ANM_ID_WIN_MURA_FONT_CONS = 0,
			ANM_ID_WIN_MURA_FONT_LVUP = 1,
			ANM_ID_WIN_MURA_SLOT = 2,
			ANM_ID_WIN_MURA_UP = 3,
			ANM_ID_TERMINAL,
		}
	}
}
