/// <summary>
/// Describes the single timed reward returned by the server.
/// </summary>
public class TimeBonus
{
	public	short	rewardKind;		// ボーナス種別
	public	int		itemId;			// ボーナスアイテムID
	public	int		itemCount;		// プレゼント数

	/// <summary>
	/// Left null when the server omits it.
	/// </summary>
	public	string	dramaId;		// 起動ドラマ
}
