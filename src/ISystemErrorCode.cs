/// <summary>
/// サーバーのエラーコード
/// </summary>
public static class ISystemErrorCode
{
	// バトル(リザルトのフレンド申請)
	public static class BattleErrorCode
	{
		public const int FRIEND_ALREADY_REQUEST = -20814;	// 申請済み
		public const int FRIEND_MAX = -20819;				// フレンド数上限
		public const int FRIEND_REQUEST_SENT_MAX = -20820;	// 相手の申請受付数上限
		public const int FRIEND_REFUSE_REQUEST = -20821;	// 申請拒否
		public const int FRIEND_ALREADY_REGIST = -20822;	// フレンド登録済み
	}
}
