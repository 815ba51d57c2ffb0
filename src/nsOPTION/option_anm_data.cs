using UnityEngine;
using System.Runtime;

namespace nsOPTION
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class option_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/option_volume",//ANM_ID_OPTION_VOLUME
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eOPTION_ANM_DATA : short
		{
			/// <summary>
			/// The volume animation is the single entry, at index 0 of AnmList.
			/// </summary>
			ANM_ID_OPTION_VOLUME = 0,
			/// <summary>
			/// The terminal value equals the list length, 1.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
