/*
 * Declares two enums numbered upward from zero.
 */
using UnityEngine;

namespace nsComDisp2DScreen
{
	public static class DEFINE
	{
		public enum EnTYPE_NUMBER
		{
			SIZE_N = 0,
			/// <summary>
			/// Each _TOP0 member directly follows its base, so base values are even.
			/// </summary>
			SIZE_N_TOP0,
			SIZE_B,
			SIZE_B_TOP0,
			TYPE_A,
			TYPE_A_TOP0,
			TYPE_C,
			TYPE_C_TOP0,
			TYPE_E,
			TYPE_E_TOP0,
			TYPE_F,
			TYPE_F_TOP0,
		};

		public enum EnTYPE_SCROLL
		{
			V_MOVE = 0,
			H_MOVE,
			F_MOVE,
		};
	};
};
