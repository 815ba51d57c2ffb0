/*
 * Both S/E label pairs reuse values 0 and 1, so a raw number cannot tell them apart.
 */
using UnityEngine;

namespace nsENHANCE_EFF
{
	public static class enhance_eff_label_data
	{
		public enum eENHANCE_EFF_LABEL_DATA : short
		{
			LABEL_ENHANCE_EFF_ENHANCE_S00 = 0, LABEL_ENHANCE_EFF_ENHANCE_E00 = 1,

			LABEL_ENHANCE_EFF_EVOLUTION_S00 = 0, LABEL_ENHANCE_EFF_EVOLUTION_E00 = 1,
		};
	};
};
