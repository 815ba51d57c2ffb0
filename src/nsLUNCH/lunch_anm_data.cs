using UnityEngine;
using System.Runtime;

namespace nsLUNCH
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class lunch_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/lunch_logo",//ANM_ID_LUNCH_LOGO
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eLUNCH_ANM_DATA : short
		{
			/// <summary>
			/// The logo is the only path, at index 0 of AnmList.
			/// </summary>
			ANM_ID_LUNCH_LOGO = 0,
			/// <summary>
			/// The terminal value is the count, 1.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
