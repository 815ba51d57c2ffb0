using UnityEngine;
using System.Runtime;

namespace nsPION
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class pion_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/pion_logo",//ANM_ID_PION_LOGO
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum ePION_ANM_DATA : short
		{
			/// <summary>
			/// The single logo path is at index 0 of AnmList.
			/// </summary>
			ANM_ID_PION_LOGO = 0,
			/// <summary>
			/// The terminal value is 1.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
