using UnityEngine;
using System.Runtime;

namespace nsENHANCE_EFF
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class enhance_eff_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/enhance_eff_enhance",//ANM_ID_ENHANCE_EFF_ENHANCE
			"2D/Animation/enhance_eff_evolution",//ANM_ID_ENHANCE_EFF_EVOLUTION
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eENHANCE_EFF_ANM_DATA : short
		{
			/// <summary>
			/// Two IDs map to the two paths in AnmList, at positions 0 and 1.
			/// </summary>
			ANM_ID_ENHANCE_EFF_ENHANCE = 0,
			ANM_ID_ENHANCE_EFF_EVOLUTION = 1,
			/// <summary>
			/// The terminal value is 2, the number of effect paths.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
