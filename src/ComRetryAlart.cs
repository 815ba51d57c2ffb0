/// <summary>
/// 通信リトライの確認窓口. 表示とボタン入力は ComDisp2DRetryAlart が行う.
/// </summary>
public static class ComRetryAlart
{
	// ボタン(値は ComDisp2DRetryAlart.eAbLayout と同じ).
	public enum eButton
	{
		NONE	= (int)ComDisp2DRetryAlart.eAbLayout.NONE,
		DECIDE	= (int)ComDisp2DRetryAlart.eAbLayout.BUTTON_DECIDE,		// リトライ.
		CANCEL	= (int)ComDisp2DRetryAlart.eAbLayout.BUTTON_CANCEL,		// やめる.
	};

	/// <summary>
	/// リトライ確認を開く(開いている間は何もしない).
	/// </summary>
	public static void SetWindow()
	{
		ComDisp2DRetryAlart.InitStart2();
	}

	/// <summary>
	/// 押されたボタン. 閉じ終わってから一度だけ返す.
	/// </summary>
	public static eButton GetInputButton()
	{
		return (eButton)ComDisp2DRetryAlart.GetInputButton();
	}
}
