/// <summary>
/// 共通の定義.
/// </summary>
public static class ComUtility
{
	/// <summary>
	/// 文章番号(MessageLabelCommon の番号).
	/// </summary>
	public static class SentenceID
	{
		// 名前入力(タイトルの名前入力と同じ文章).
		public const int SET_NAME_INPUT_00		= MessageLabelCommon.common_AlertLogin001;	// この名前でよいか.
		public const int SET_NAME_INPUT_02		= MessageLabelCommon.common_AlertLogin002;	// 使えない文字.
		public const int SET_NAME_INPUT_03		= MessageLabelCommon.common_AlertLogin003;	// 空白.
		public const int SET_NAME_INPUT_01		= MessageLabelCommon.common_AlertLogin004;	// 決定した.
		// 利用規約.
		public const int SET_TOS_WARNING		= MessageLabelCommon.common_PushTermsOfUse005;
		public const int WINDOW_BROWSER_START	= MessageLabelCommon.common_PushTermsOfUse006;	// ブラウザを開くか.
	}
}
