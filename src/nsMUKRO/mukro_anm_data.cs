using UnityEngine;
using System.Runtime;

namespace nsMUKRO
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class mukro_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/mukuro_plate",//ANM_ID_MUKURO_PLATE
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eMUKRO_ANM_DATA : short
		{
			/// <summary>
			/// This ID indexes the single path in this class's own AnmList, at position 0.
			/// </summary>
			ANM_ID_MUKURO_PLATE = 0,
			/// <summary>
			/// The terminal value equals that list's length, 1.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
