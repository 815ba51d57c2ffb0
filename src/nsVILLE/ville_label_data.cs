//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsVILLE
{
	public static class ville_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eVILLE_LABEL_DATA : short
		{
			/// <summary>
			/// GACHA, HUKI, INFO2 and TRAVEL_HUKI each use 0 and 1.
			/// </summary>
			LABEL_VILLE_GACHA_00S = 0,
			LABEL_VILLE_GACHA_00E = 1,
			LABEL_VILLE_HUKI_00S = 0,
			LABEL_VILLE_HUKI_00E = 1,
			LABEL_VILLE_INFO2_00S = 0,
			LABEL_VILLE_INFO2_00E = 1,
			/// <summary>
			/// KUMO_FADE holds nine members. Pairs 00 to 03 take 0 to 7 as S0n = 2n and E0n = 2n +
			/// 1.
			/// </summary>
			LABEL_VILLE_KUMO_FADE_00S = 0,
			LABEL_VILLE_KUMO_FADE_00E = 1,
			LABEL_VILLE_KUMO_FADE_01S = 2,
			LABEL_VILLE_KUMO_FADE_01E = 3,
			LABEL_VILLE_KUMO_FADE_02S = 4,
			LABEL_VILLE_KUMO_FADE_02E = 5,
			LABEL_VILLE_KUMO_FADE_03S = 6,
			LABEL_VILLE_KUMO_FADE_03E = 7,
			/// <summary>
			/// 04S continues the pattern at 8 and has no 04E partner.
			/// </summary>
			LABEL_VILLE_KUMO_FADE_04S = 8,
			LABEL_VILLE_TRAVEL_HUKI_00S = 0,
			LABEL_VILLE_TRAVEL_HUKI_00E = 1,
		}
	}
}
