/// <summary>
/// 共通定数
/// </summary>
public static class ComConst
{
	public const int FRAME_NO_SETTING = -1;	// フレーム・番号の未設定
	public const int ID_NONE = -1;			// IDなし
}
