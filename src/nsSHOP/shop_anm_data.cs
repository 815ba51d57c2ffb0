using UnityEngine;
using System.Runtime;

namespace nsSHOP
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class shop_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/shop_zalvobex",//ANM_ID_SHOP_ZALVOBEX
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eSHOP_ANM_DATA : short
		{
			/// <summary>
			/// The single shop animation is at index 0 of AnmList.
			/// </summary>
			ANM_ID_SHOP_ZALVOBEX = 0,
			/// <summary>
			/// The terminal value equals 1, the number of paths.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
