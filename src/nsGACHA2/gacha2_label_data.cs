/*
 * Declares short-typed label numbers grouped per element, each group numbering from 0 on its own,
 * so many names share a value. A value is only meaningful once its group is known; converting a
 * number back to a name returns just one of the members with that value, not necessarily the
 * intended group.
 */
using UnityEngine;

namespace nsGACHA2
{
	public static class gacha2_label_data
	{
		public enum eGACHA2_LABEL_DATA : short
		{
			// バナー
			//  出現.
			LABEL_GACHA2_BANNER_00S = 0,
			//  消滅.
			LABEL_GACHA2_BANNER_00E = 1,

			//  出現.
			LABEL_GACHA2_BANNER_01S = 2,
			//  消滅.
			LABEL_GACHA2_BANNER_01E = 3,

			/// <summary>
			/// The bonus groups have no comments of their own but follow the same S=0, E=1 pattern.
			/// </summary>
			LABEL_GACHA2_BONUS_B_S00 = 0,
			LABEL_GACHA2_BONUS_B_E00 = 1,

			LABEL_GACHA2_BONUS_S00 = 0,
			LABEL_GACHA2_BONUS_E00 = 1,

			// ボタンアクティブ.
			//  出現.
			LABEL_GACHA2_BTN_ACTIVE_00S = 0,
			//  消滅.
			LABEL_GACHA2_BTN_ACTIVE_00E = 1,

			// LOGO.
			//   出現.
			LABEL_GACHA2_LOGO_6SSRARE_00S = 0,
			//   消滅.
			LABEL_GACHA2_LOGO_6SSRARE_00E = 1,

			/// <summary>
			/// This logo's second pair continues at 2 and 3 after the 00 pair.
			/// </summary>
			LABEL_GACHA2_LOGO_6SSRARE_01S = 2,
			//   消滅.
			LABEL_GACHA2_LOGO_6SSRARE_01E = 3,

			// LOGO.
			//  7ssrare.
			//   出現.
			LABEL_GACHA2_LOGO_7SSRARE_00S = 0,
			//   消滅.
			LABEL_GACHA2_LOGO_7SSRARE_00E = 1,

			/// <summary>
			/// Same 2/3 continuation as the 6SSRARE logo.
			/// </summary>
			LABEL_GACHA2_LOGO_7SSRARE_01S = 2,
			//   消滅.
			LABEL_GACHA2_LOGO_7SSRARE_01E = 3,

			// LOGO.
			//   出現.
			LABEL_GACHA2_LOGO_RARE_00S = 0,
			//   消滅.
			LABEL_GACHA2_LOGO_RARE_00E = 1,

			LABEL_GACHA2_LOGO_RARE_01S = 2,
			//   消滅.
			LABEL_GACHA2_LOGO_RARE_01E = 3,

			// LOGO.
			//   出現.
			LABEL_GACHA2_LOGO_SRARE_00S = 0,
			//   消滅.
			LABEL_GACHA2_LOGO_SRARE_00E = 1,

			LABEL_GACHA2_LOGO_SRARE_01S = 2,
			//   消滅.
			LABEL_GACHA2_LOGO_SRARE_01E = 3,

			// LOGO.
			//   出現.
			LABEL_GACHA2_LOGO_SSRARE_00S = 0,
			//   消滅.
			LABEL_GACHA2_LOGO_SSRARE_00E = 1,

			LABEL_GACHA2_LOGO_SSRARE_01S = 2,
			//   消滅.
			LABEL_GACHA2_LOGO_SSRARE_01E = 3,

			//   出現.
			LABEL_GACHA2_PICKUP_LOGO_00S = 0,
			//   消滅.
			LABEL_GACHA2_PICKUP_LOGO_00E = 1,

			//   出現.
			LABEL_GACHA2_PICKUP_LOGO_S_00S = 0,
			//   消滅.
			LABEL_GACHA2_PICKUP_LOGO_S_00E = 1,

			// スタンプ.
			//   出現.
			LABEL_GACHA2_STAMP_1_S00 = 0,
			//   消滅.
			LABEL_GACHA2_STAMP_1_E00 = 1,

			//   出現.
			LABEL_GACHA2_STAMP_2_S00 = 0,
			//   消滅.
			LABEL_GACHA2_STAMP_2_E00 = 1,

			// EVENT.
			//  タブアイコン.
			LABEL_GACHA2_TAB_EV1_S00 = 0,
			/// <summary>
			/// Tab groups use three labels: two starts (0 and 1) and a single end at 2, so the
			/// first start has no matching end label.
			/// </summary>
			LABEL_GACHA2_TAB_EV1_S01 = 1,
			LABEL_GACHA2_TAB_EV1_E01 = 2,

			//  タブアイコン.
			LABEL_GACHA2_TAB_EV2_S00 = 0,
			LABEL_GACHA2_TAB_EV2_S01 = 1,
			LABEL_GACHA2_TAB_EV2_E01 = 2,

			//  タブアイコン.
			LABEL_GACHA2_TAB_EV3_S00 = 0,
			LABEL_GACHA2_TAB_EV3_S01 = 1,
			LABEL_GACHA2_TAB_EV3_E01 = 2,

			// LEGEND.
			//  タブアイコン.
			LABEL_GACHA2_TAB_LEG_S00 = 0,
			LABEL_GACHA2_TAB_LEG_S01 = 1,
			LABEL_GACHA2_TAB_LEG_E01 = 2,

			// NORMAL.
			//  タブアイコン
			LABEL_GACHA2_TAB_NML_S00 = 0,
			LABEL_GACHA2_TAB_NML_S01 = 1,
			LABEL_GACHA2_TAB_NML_E01 = 2,

			// PREMIUM.
			//  タブアイコン
			LABEL_GACHA2_TAB_PRM_S00 = 0,
			LABEL_GACHA2_TAB_PRM_S01 = 1,
			LABEL_GACHA2_TAB_PRM_E01 = 2,
		};
	};
};
