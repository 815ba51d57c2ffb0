/// <summary>
/// キャラクターの定義
/// </summary>
public static class CharacterDefine
{
	// ボイスID(精霊データのボイス番号)
	public enum VOICE_ID
	{
		NUM = ParamCommon.PARAM_SPIRIT_DATA_MAX,	// 精霊1体に1つまで
	}
}
