//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsTITLE
{
	/// <summary>
	/// Each group restarts at 0 and spans 0 to 5.
	/// </summary>
	public static class title_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eTITLE_LABEL_DATA : short
		{
			/// <summary>
			/// The LOAD_GAUGE pairs follow S0n = 2n and E0n = 2n + 1; for example, S02 is 4 and E02
			/// is 5.
			/// </summary>
			LABEL_TITLE_LOAD_GAUGE_S00 = 0,
			LABEL_TITLE_LOAD_GAUGE_E00 = 1,
			LABEL_TITLE_LOAD_GAUGE_S01 = 2,
			LABEL_TITLE_LOAD_GAUGE_E01 = 3,
			LABEL_TITLE_LOAD_GAUGE_S02 = 4,
			LABEL_TITLE_LOAD_GAUGE_E02 = 5,
			/// <summary>
			/// LOAD_LOGO uses the same values, so LOAD_LOGO_E01 == LOAD_GAUGE_E01 == 3.
			/// </summary>
			LABEL_TITLE_LOAD_LOGO_S00 = 0,
			LABEL_TITLE_LOAD_LOGO_E00 = 1,
			LABEL_TITLE_LOAD_LOGO_S01 = 2,
			LABEL_TITLE_LOAD_LOGO_E01 = 3,
			LABEL_TITLE_LOAD_LOGO_S02 = 4,
			LABEL_TITLE_LOAD_LOGO_E02 = 5,
			/// <summary>
			/// LOGO has six members. EN_00_S is 0 and EN_00_E is 1, LOGO_LOGO_00 is 2 and
			/// LOGO_LOEN_00 is 3, then EN_01_S is 4 and EN_01_E is 5. The two middle members have
			/// no _S/_E suffix.
			/// </summary>
			LABEL_TITLE_LOGO_EN_00_S = 0,
			LABEL_TITLE_LOGO_EN_00_E = 1,
			LABEL_TITLE_LOGO_LOGO_00 = 2,
			LABEL_TITLE_LOGO_LOEN_00 = 3,
			LABEL_TITLE_LOGO_EN_01_S = 4,
			LABEL_TITLE_LOGO_EN_01_E = 5,
			LABEL_TITLE_START_LOGO_S00 = 0,
			LABEL_TITLE_START_LOGO_E00 = 1,
			LABEL_TITLE_START_LOGO_S01 = 2,
			LABEL_TITLE_START_LOGO_E01 = 3,
			LABEL_TITLE_START_LOGO_S02 = 4,
			LABEL_TITLE_START_LOGO_E02 = 5,
			/// <summary>
			/// The PC group repeats the START_LOGO values, so START_LOGO_S01 == START_LOGO_PC_S01
			/// == 2.
			/// </summary>
			LABEL_TITLE_START_LOGO_PC_S00 = 0,
			LABEL_TITLE_START_LOGO_PC_E00 = 1,
			LABEL_TITLE_START_LOGO_PC_S01 = 2,
			LABEL_TITLE_START_LOGO_PC_E01 = 3,
			LABEL_TITLE_START_LOGO_PC_S02 = 4,
			LABEL_TITLE_START_LOGO_PC_E02 = 5,
		}
	}
}
