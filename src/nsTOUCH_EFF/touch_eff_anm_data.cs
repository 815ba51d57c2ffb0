using UnityEngine;
using System.Runtime;

namespace nsTOUCH_EFF
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class touch_eff_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/touch_eff",//ANM_ID_TOUCH_EFF
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eTOUCH_EFF_ANM_DATA : short
		{
			ANM_ID_TOUCH_EFF = 0,
			ANM_ID_TERMINAL,
		}
	}
}
