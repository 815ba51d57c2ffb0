//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsKAIWA_P1
{
	/// <summary>
	/// Members with no initializer take the previous value plus one, starting at 0. That gives
	/// ARROW_RIGHT_S 0 and ARROW_RIGHT_E 1, up to ARROW_DOWN_E at 7.
	/// </summary>
	public static class kaiwa_p1_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eKAIWA_P1_LABEL_DATA : short
		{
			LABEL_KAIWA_P1_ARROW_RIGHT_S,
			LABEL_KAIWA_P1_ARROW_RIGHT_E,
			LABEL_KAIWA_P1_ARROW_LEFT_S,
			LABEL_KAIWA_P1_ARROW_LEFT_E,
			LABEL_KAIWA_P1_ARROW_UP_S,
			LABEL_KAIWA_P1_ARROW_UP_E,
			LABEL_KAIWA_P1_ARROW_DOWN_S,
			LABEL_KAIWA_P1_ARROW_DOWN_E,
			/// <summary>
			/// The explicit values restart at 0 here, so CUR_00S == ARROW_RIGHT_S is true. A switch
			/// cannot use both as case labels.
			/// </summary>
			LABEL_KAIWA_P1_CUR_00S = 0,
			LABEL_KAIWA_P1_CUR_01E = 1,
			LABEL_KAIWA_P1_ENG_LOGO_00S = 0,
			LABEL_KAIWA_P1_ENG_LOGO_00E = 1,
			LABEL_KAIWA_P1_NEXT_00S = 0,
			LABEL_KAIWA_P1_NEXT_00E = 1,
			LABEL_KAIWA_P1_SUMB_RIGHT_S = 0,
			LABEL_KAIWA_P1_SUMB_RIGHT_E = 1,
			LABEL_KAIWA_P1_SUMB_LEFT_S = 2,
			LABEL_KAIWA_P1_SUMB_LEFT_E = 3,
			LABEL_KAIWA_P1_SUMB_UP_S = 4,
			LABEL_KAIWA_P1_SUMB_UP_E = 5,
			LABEL_KAIWA_P1_SUMB_DOWN_S = 6,
			LABEL_KAIWA_P1_SUMB_DOWN_E = 7,
			/// <summary>
			/// This member has no initializer, so it continues from SUMB_DOWN_E = 7 and gets 8. The
			/// members that follow take 9 through 13.
			/// </summary>
			LABEL_KAIWA_P1_SUMB_08_SWIPE_R_S,
			LABEL_KAIWA_P1_SUMB_09_SWIPE_R_E,
			LABEL_KAIWA_P1_SUMB_10_SWIPE_L_S,
			LABEL_KAIWA_P1_SUMB_11_SWIPE_L_E,
			LABEL_KAIWA_P1_SUMB_12_SWIPE_LONG_R_S,
			LABEL_KAIWA_P1_SUMB_13_SWIPE_LONG_R_E,
		}
	}
}
