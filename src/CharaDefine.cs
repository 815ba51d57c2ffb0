/// <summary>
/// キャラの定義
/// </summary>
public static class CharaDefine
{
	// キャラのアイコン種別
	public enum eCharaIconType
	{
		IT_SKELL = 0,	// スケルトン(キャラなしのユニットもこれ)
	}
}
