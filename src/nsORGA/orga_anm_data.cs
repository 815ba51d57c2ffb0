/*
 * Pairs five frame-back animations with resource paths: each eORGA_ANM_DATA value is the index of
 * its string in AnmList, ordered by path name.
 */
using UnityEngine;
using System.Runtime;

namespace nsORGA
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class orga_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/orga_fr_back_bro",//ANM_ID_ORGA_FR_BACK_BRO
			"2D/Animation/orga_fr_back_dia",//ANM_ID_ORGA_FR_BACK_DIA
			"2D/Animation/orga_fr_back_gol",//ANM_ID_ORGA_FR_BACK_GOL
			"2D/Animation/orga_fr_back_pla",//ANM_ID_ORGA_FR_BACK_PLA
			"2D/Animation/orga_fr_back_sil",//ANM_ID_ORGA_FR_BACK_SIL
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eORGA_ANM_DATA : short
		{
			ANM_ID_ORGA_FR_BACK_BRO = 0,
			ANM_ID_ORGA_FR_BACK_DIA = 1,
			ANM_ID_ORGA_FR_BACK_GOL = 2,
			ANM_ID_ORGA_FR_BACK_PLA = 3,
			ANM_ID_ORGA_FR_BACK_SIL = 4,
			/// <summary>
			/// Implicitly 5, one past ANM_ID_ORGA_FR_BACK_SIL and equal to the number of paths.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
