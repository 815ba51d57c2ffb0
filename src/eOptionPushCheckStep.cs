/// <summary>
/// プッシュ通知設定の確認段階（ComOption.PushNorticeCheckStep）
/// ON/OFF は村に入った時にサーバーへ送られ、送信後は 4 になる。
/// </summary>
public enum eOptionPushCheckStep
{
	ON = 2,			// 通知あり
	OFF,			// 通知なし
}
