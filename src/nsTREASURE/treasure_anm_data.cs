/*
 * Maps the two treasure box animations to their resource paths by position.
 */
using UnityEngine;
using System.Runtime;

namespace nsTREASURE
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class treasure_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/treasure_box",//ANM_ID_TREASURE_BOX
			"2D/Animation/treasure_box_result",//ANM_ID_TREASURE_BOX_RESULT
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eTREASURE_ANM_DATA : short
		{
			ANM_ID_TREASURE_BOX = 0,
			ANM_ID_TREASURE_BOX_RESULT = 1,
			/// <summary>
			/// ANM_ID_TERMINAL is 2, the number of entries in AnmList.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
