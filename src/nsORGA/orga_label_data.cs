//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsORGA
{
	/// <summary>
	/// The enum holds five groups of ten members: BRO, DIA, GOL, PLA and SIL. Each group spans 0 to
	/// 9, so a value identifies a position inside a group, not the group itself. Enum.ToString on
	/// such a value may return a name from any of the five groups.
	/// </summary>
	public static class orga_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eORGA_LABEL_DATA : short
		{
			/// <summary>
			/// BRO has no initializers, so S00 to S04 get 0 to 4 and E00 to E04 get 5 to 9. Each
			/// S0n and its E0n differ by 5; for example, S02 is 2 and E02 is 7.
			/// </summary>
			LABEL_ORGA_FR_BACK_BRO_S00,
			LABEL_ORGA_FR_BACK_BRO_S01,
			LABEL_ORGA_FR_BACK_BRO_S02,
			LABEL_ORGA_FR_BACK_BRO_S03,
			LABEL_ORGA_FR_BACK_BRO_S04,
			LABEL_ORGA_FR_BACK_BRO_E00,
			LABEL_ORGA_FR_BACK_BRO_E01,
			LABEL_ORGA_FR_BACK_BRO_E02,
			LABEL_ORGA_FR_BACK_BRO_E03,
			LABEL_ORGA_FR_BACK_BRO_E04,
			/// <summary>
			/// DIA restates the BRO layout explicitly. DIA_E03 is 8, the same value as BRO_E03.
			/// </summary>
			LABEL_ORGA_FR_BACK_DIA_S00 = 0,
			LABEL_ORGA_FR_BACK_DIA_S01 = 1,
			LABEL_ORGA_FR_BACK_DIA_S02 = 2,
			LABEL_ORGA_FR_BACK_DIA_S03 = 3,
			LABEL_ORGA_FR_BACK_DIA_S04 = 4,
			LABEL_ORGA_FR_BACK_DIA_E00 = 5,
			LABEL_ORGA_FR_BACK_DIA_E01 = 6,
			LABEL_ORGA_FR_BACK_DIA_E02 = 7,
			LABEL_ORGA_FR_BACK_DIA_E03 = 8,
			LABEL_ORGA_FR_BACK_DIA_E04 = 9,
			/// <summary>
			/// GOL repeats the same 0 to 9 layout, so GOL_S04 is 4 and GOL_E04 is 9.
			/// </summary>
			LABEL_ORGA_FR_BACK_GOL_S00 = 0,
			LABEL_ORGA_FR_BACK_GOL_S01 = 1,
			LABEL_ORGA_FR_BACK_GOL_S02 = 2,
			LABEL_ORGA_FR_BACK_GOL_S03 = 3,
			LABEL_ORGA_FR_BACK_GOL_S04 = 4,
			LABEL_ORGA_FR_BACK_GOL_E00 = 5,
			LABEL_ORGA_FR_BACK_GOL_E01 = 6,
			LABEL_ORGA_FR_BACK_GOL_E02 = 7,
			LABEL_ORGA_FR_BACK_GOL_E03 = 8,
			LABEL_ORGA_FR_BACK_GOL_E04 = 9,
			/// <summary>
			/// PLA follows the same layout. PLA_E00 is 5, equal to PLA_S00 + 5.
			/// </summary>
			LABEL_ORGA_FR_BACK_PLA_S00 = 0,
			LABEL_ORGA_FR_BACK_PLA_S01 = 1,
			LABEL_ORGA_FR_BACK_PLA_S02 = 2,
			LABEL_ORGA_FR_BACK_PLA_S03 = 3,
			LABEL_ORGA_FR_BACK_PLA_S04 = 4,
			LABEL_ORGA_FR_BACK_PLA_E00 = 5,
			LABEL_ORGA_FR_BACK_PLA_E01 = 6,
			LABEL_ORGA_FR_BACK_PLA_E02 = 7,
			LABEL_ORGA_FR_BACK_PLA_E03 = 8,
			LABEL_ORGA_FR_BACK_PLA_E04 = 9,
			/// <summary>
			/// SIL ends with the same 0 to 9 layout. Because the values match, a switch over this
			/// enum can list a case for only one of the five groups.
			/// </summary>
			LABEL_ORGA_FR_BACK_SIL_S00 = 0,
			LABEL_ORGA_FR_BACK_SIL_S01 = 1,
			LABEL_ORGA_FR_BACK_SIL_S02 = 2,
			LABEL_ORGA_FR_BACK_SIL_S03 = 3,
			LABEL_ORGA_FR_BACK_SIL_S04 = 4,
			LABEL_ORGA_FR_BACK_SIL_E00 = 5,
			LABEL_ORGA_FR_BACK_SIL_E01 = 6,
			LABEL_ORGA_FR_BACK_SIL_E02 = 7,
			LABEL_ORGA_FR_BACK_SIL_E03 = 8,
			LABEL_ORGA_FR_BACK_SIL_E04 = 9,
		}
	}
}
