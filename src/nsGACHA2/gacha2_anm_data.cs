/*
 * Pairs nineteen animations of this group with resource paths by position: an eGACHA2_ANM_DATA
 * value used as an index into AnmList gives its path. The enum is backed by short, whose range far
 * exceeds the count here. Because each member carries an explicit number, a path added or removed
 * in the middle of AnmList leaves the enum pointing at the wrong strings until every later value
 * is renumbered.
 */
using UnityEngine;
using System.Runtime;

namespace nsGACHA2
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class gacha2_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/gacha2_banner",//ANM_ID_GACHA2_BANNER
			"2D/Animation/gacha2_bonus",//ANM_ID_GACHA2_BONUS
			"2D/Animation/gacha2_bonus_b",//ANM_ID_GACHA2_BONUS_B
			"2D/Animation/gacha2_btn_active",//ANM_ID_GACHA2_BTN_ACTIVE
			"2D/Animation/gacha2_logo_6ssrare",//ANM_ID_GACHA2_LOGO_6SSRARE
			"2D/Animation/gacha2_logo_7ssrare",//ANM_ID_GACHA2_LOGO_7SSRARE
			"2D/Animation/gacha2_logo_rare",//ANM_ID_GACHA2_LOGO_RARE
			"2D/Animation/gacha2_logo_srare",//ANM_ID_GACHA2_LOGO_SRARE
			"2D/Animation/gacha2_logo_ssrare",//ANM_ID_GACHA2_LOGO_SSRARE
			"2D/Animation/gacha2_pickup_logo",//ANM_ID_GACHA2_PICKUP_LOGO
			"2D/Animation/gacha2_pickup_logo_s",//ANM_ID_GACHA2_PICKUP_LOGO_S
			"2D/Animation/gacha2_stamp_1",//ANM_ID_GACHA2_STAMP_1
			"2D/Animation/gacha2_stamp_2",//ANM_ID_GACHA2_STAMP_2
			"2D/Animation/gacha2_tab_ev1",//ANM_ID_GACHA2_TAB_EV1
			"2D/Animation/gacha2_tab_ev2",//ANM_ID_GACHA2_TAB_EV2
			"2D/Animation/gacha2_tab_ev3",//ANM_ID_GACHA2_TAB_EV3
			"2D/Animation/gacha2_tab_leg",//ANM_ID_GACHA2_TAB_LEG
			"2D/Animation/gacha2_tab_nml",//ANM_ID_GACHA2_TAB_NML
			"2D/Animation/gacha2_tab_prm",//ANM_ID_GACHA2_TAB_PRM
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eGACHA2_ANM_DATA : short
		{
			/// <summary>
			/// Entries follow ascending name order of the paths, which fixes each index.
			/// </summary>
			ANM_ID_GACHA2_BANNER = 0,
			ANM_ID_GACHA2_BONUS = 1,
			ANM_ID_GACHA2_BONUS_B = 2,
			ANM_ID_GACHA2_BTN_ACTIVE = 3,
			/// <summary>
			/// In that name order digits come before letters, so the 6ssrare and 7ssrare logos take
			/// indices 4 and 5, ahead of the rare logo at 6.
			/// </summary>
			ANM_ID_GACHA2_LOGO_6SSRARE = 4,
			ANM_ID_GACHA2_LOGO_7SSRARE = 5,
			ANM_ID_GACHA2_LOGO_RARE = 6,
			ANM_ID_GACHA2_LOGO_SRARE = 7,
			ANM_ID_GACHA2_LOGO_SSRARE = 8,
			ANM_ID_GACHA2_PICKUP_LOGO = 9,
			ANM_ID_GACHA2_PICKUP_LOGO_S = 10,
			ANM_ID_GACHA2_STAMP_1 = 11,
			ANM_ID_GACHA2_STAMP_2 = 12,
			ANM_ID_GACHA2_TAB_EV1 = 13,
			ANM_ID_GACHA2_TAB_EV2 = 14,
			ANM_ID_GACHA2_TAB_EV3 = 15,
			ANM_ID_GACHA2_TAB_LEG = 16,
			ANM_ID_GACHA2_TAB_NML = 17,
			ANM_ID_GACHA2_TAB_PRM = 18,
			/// <summary>
			/// Implicitly 19, one past ANM_ID_GACHA2_TAB_PRM and equal to the AnmList length.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
