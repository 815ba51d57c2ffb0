/// <summary>
/// その他の設定値（マスターデータ Param/OtherSettings.bytes を ComLoad が読み込む）
/// m_SettingParams[区分][項目]
/// </summary>
public static class OtherSettingsData
{
	/// <summary>区分</summary>
	public enum eParamSection
	{
		ARENA = 1,		///< アリーナ
	}

	/// <summary>アリーナ区分の項目</summary>
	public enum eArenaParamComponen
	{
		ARENA_END_ERROR_SEC = 0,	///< 開催終了の何秒前から終了扱いにするか
	}

	public static int[][] m_SettingParams;
}
