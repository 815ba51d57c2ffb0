using UnityEngine;
using System.Runtime;

namespace nsWIN_INFO
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class win_info_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/win_info_roll",//ANM_ID_WIN_INFO_ROLL
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eWIN_INFO_ANM_DATA : short
		{
			ANM_ID_WIN_INFO_ROLL = 0,
			ANM_ID_TERMINAL,
		}
	}
}
