/*
 * Declares short-typed label numbers where each ring effect group counts pairs upward, with each
 * start at an even value and its end at the next odd one. Groups restart at 0, so equal numbers
 * across groups mean different labels.
 */
using UnityEngine;

namespace nsHUB
{
	public static class hub_label_data
	{
		public enum eHUB_LABEL_DATA : short
		{
			LABEL_HUB_MAIN_RING_CPS_EF2_S00 = 0,
			LABEL_HUB_MAIN_RING_CPS_EF2_E00 = 1,

			LABEL_HUB_MAIN_RING_CPS_EF2_S01 = 2,
			LABEL_HUB_MAIN_RING_CPS_EF2_E01 = 3,

			LABEL_HUB_MAIN_RING_CPS_EF2_S02 = 4,
			LABEL_HUB_MAIN_RING_CPS_EF2_E02 = 5,

			LABEL_HUB_MAIN_RING_CPS_EF2_S03 = 6,
			LABEL_HUB_MAIN_RING_CPS_EF2_E03 = 7,

			LABEL_HUB_MAIN_RING_CPS_EF2_S04 = 8,
			LABEL_HUB_MAIN_RING_CPS_EF2_E04 = 9,

			/// <summary>
			/// For pair index n, start is 2n and end 2n+1; pair 05 gives 10 and 11.
			/// </summary>
			LABEL_HUB_MAIN_RING_CPS_EF2_S05 = 10,
			LABEL_HUB_MAIN_RING_CPS_EF2_E05 = 11,

			/// <summary>
			/// The EF set restarts at 0 and overlaps EF2 value for value.
			/// </summary>
			LABEL_HUB_MAIN_RING_CPS_EF_S00 = 0,
			LABEL_HUB_MAIN_RING_CPS_EF_E00 = 1,

			LABEL_HUB_MAIN_RING_CPS_EF_S01 = 2,
			LABEL_HUB_MAIN_RING_CPS_EF_E01 = 3,

			LABEL_HUB_MAIN_RING_CPS_EF_S02 = 4,
			LABEL_HUB_MAIN_RING_CPS_EF_E02 = 5,

			LABEL_HUB_MAIN_RING_CPS_EF_S03 = 6,
			LABEL_HUB_MAIN_RING_CPS_EF_E03 = 7,

			LABEL_HUB_MAIN_RING_CPS_EF_S04 = 8,
			LABEL_HUB_MAIN_RING_CPS_EF_E04 = 9,

			LABEL_HUB_MAIN_RING_CPS_EF_S05 = 10,
			LABEL_HUB_MAIN_RING_CPS_EF_E05 = 11,

			/// <summary>
			/// Remaining groups hold one pair each, at 0 and 1.
			/// </summary>
			LABEL_HUB_MAIN_RING_CPS_S00 = 0,
			LABEL_HUB_MAIN_RING_CPS_E00 = 1,

			LABEL_HUB_MAIN_RING_QUE_BAR_S00 = 0,
			LABEL_HUB_MAIN_RING_QUE_BAR_E00 = 1,

			LABEL_HUB_MAIN_RING_QUE_EF_S00 = 0,
			LABEL_HUB_MAIN_RING_QUE_EF_E00 = 1,

			LABEL_HUB_PBTN_EFF_00S = 0,
			LABEL_HUB_PBTN_EFF_00E = 1,

			LABEL_HUB_RARE_EF_S00 = 0,
			LABEL_HUB_RARE_EF_E00 = 1,
		};
	};
};
