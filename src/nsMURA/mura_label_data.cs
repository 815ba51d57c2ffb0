//----------------------------------------------------------
// ラベル定義ファイル
// ※注意　このファイルは自動生成されます
//         手動で修正しても意味がないので絶対にしないで下さい。
//----------------------------------------------------------
namespace nsMURA
{
	public static class mura_label_data
	{
		// ラベルに紐づくインデックス。
		public enum eMURA_LABEL_DATA : short
		{
			/// <summary>
			/// With no initializers, the values run LOGO_ING 0 and 1, then LOGO_FIN 2 and 3.
			/// </summary>
			LABEL_MURA_MARK_LOGO_ING_00S,
			LABEL_MURA_MARK_LOGO_ING_00E,
			LABEL_MURA_MARK_LOGO_FIN_00S,
			LABEL_MURA_MARK_LOGO_FIN_00E,
			/// <summary>
			/// WIP restarts at 0 and 1, so it equals LOGO_ING_00S and LOGO_ING_00E.
			/// </summary>
			LABEL_MURA_MARK_WIP_00S = 0,
			LABEL_MURA_MARK_WIP_00E = 1,
		}
	}
}
