using UnityEngine;
using System.Runtime;

namespace nsCOMMON_CONNECT
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class common_connect_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/common_connect_font",//ANM_ID_COMMON_CONNECT_FONT
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eCOMMON_CONNECT_ANM_DATA : short
		{
			/// <summary>
			/// Each ID is the index of its path in AnmList, so this entry must stay at position 0
			/// of that array.
			/// </summary>
			ANM_ID_COMMON_CONNECT_FONT = 0,
			/// <summary>
			/// ANM_ID_TERMINAL follows the last real ID, so it equals the number of paths: 1 here.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
