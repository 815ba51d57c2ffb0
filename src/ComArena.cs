/// <summary>
/// アリーナ共通処理
/// </summary>
public static class ComArena
{
	/// <summary>
	/// 武器の応援(サポート)が有効か(その他の設定 アリーナ区分の項目1、0で無効)
	/// </summary>
	public static bool ChkWeaponSupport()
	{
		return OtherSettingsData.m_SettingParams[(int)OtherSettingsData.eParamSection.ARENA][1] != 0;
	}

	/// <summary>
	/// アリーナ用のスキル説明に置き換える(マスターデータにアリーナ用の説明文は無いので、そのまま)
	/// </summary>
	public static string ConvSkillInfoArena( string str )
	{
		return str;
	}
}
