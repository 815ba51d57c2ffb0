/*
 * Lists the title screen animations by resource path, matched by position to eTITLE_ANM_DATA. It
 * also names start and end label pairs for the logo, the touch prompt and the load display. The
 * label enums take their values from title_label_data, so they follow that table's numbering.
 */
using UnityEngine;
using System.Runtime;

namespace nsTITLE
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class title_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/title_load_gauge",//ANM_ID_TITLE_LOAD_GAUGE
			"2D/Animation/title_load_logo",//ANM_ID_TITLE_LOAD_LOGO
			"2D/Animation/title_logo",//ANM_ID_TITLE_LOGO
			"2D/Animation/title_start_logo",//ANM_ID_TITLE_START_LOGO
			"2D/Animation/title_start_logo_pc",//ANM_ID_TITLE_START_LOGO_PC
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eTITLE_ANM_DATA : short
		{
			ANM_ID_TITLE_LOAD_GAUGE = 0,
			ANM_ID_TITLE_LOAD_LOGO = 1,
			ANM_ID_TITLE_LOGO = 2,
			ANM_ID_TITLE_START_LOGO = 3,
			ANM_ID_TITLE_START_LOGO_PC = 4,
			/// <summary>
			/// ANM_ID_TERMINAL is 5, the AnmList length; adding a path needs a matching enum value
			/// placed before it.
			/// </summary>
			ANM_ID_TERMINAL,
		}

		/// <summary>
		/// ロゴ・タッチ表示アニメのラベル
		/// </summary>
		public enum eTITLE_ANM_LABEL : short
		{
			/// <summary>
			/// Each member is a title_label_data value cast to short, so that label value must fit
			/// in a short.
			/// </summary>
			LOGO_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOGO_EN_00_S,
			LOGO_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOGO_EN_00_E,
			TOUCH_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_START_LOGO_S00,
			TOUCH_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_START_LOGO_E00,
			/// <summary>
			/// The touch, loop and game-start pairs use label sets 00, 01 and 02 of the start-logo
			/// animation, and each _ST pairs with the _ED of the same set.
			/// </summary>
			LOOP_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_START_LOGO_S01,
			LOOP_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_START_LOGO_E01,
			GAME_START_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_START_LOGO_S02,
			GAME_START_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_START_LOGO_E02,
		}

		/// <summary>
		/// ダウンロード（ロード表示・ゲージ）アニメのラベル
		/// </summary>
		public enum eTITLE_ANM_LABEL_DL : short
		{
			/// <summary>
			/// These labels come from sets 00 to 02 of the load-logo animation, kept apart from the
			/// start-logo labels above despite the shared LOOP_ST and LOOP_ED names.
			/// </summary>
			START_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOAD_LOGO_S00,
			START_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOAD_LOGO_E00,
			LOOP_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOAD_LOGO_S01,
			LOOP_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOAD_LOGO_E01,
			END_ST = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOAD_LOGO_S02,
			END_ED = (short)title_label_data.eTITLE_LABEL_DATA.LABEL_TITLE_LOAD_LOGO_E02,
		}
	}
}
