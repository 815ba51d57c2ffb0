using UnityEngine;
using System.Runtime;

namespace nsMURA
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class mura_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/mura_mark_logo",//ANM_ID_MURA_MARK_LOGO
			"2D/Animation/mura_mark_wip",//ANM_ID_MURA_MARK_WIP
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eMURA_ANM_DATA : short
		{
			/// <summary>
			/// The logo and wip marks map to indices 0 and 1 in AnmList, matching the array order.
			/// </summary>
			ANM_ID_MURA_MARK_LOGO = 0,
			ANM_ID_MURA_MARK_WIP = 1,
			/// <summary>
			/// The terminal value is 2, the path count.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
