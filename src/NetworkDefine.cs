/// <summary>
/// 通信の定義
/// </summary>
public static class NetworkDefine
{
	// サーバーの戻り値（NetBase.ResultCode）
	public enum eRetCodeValue
	{
		SNS_REWARD_ALREADY		= -20951,	// SNS報酬：受取済み
		SNS_REWARD_NOT_RECEIVE	= -20952,	// SNS報酬：受取可能でない
	}
}
