/*
 * Holds login bonus entries, each with a day number, reward kind, item ID and item count, plus a
 * day count that starts at -1 until set.
 */
using UnityEngine;

public class LoginBonusBase
{
	public struct Bonus
	{
		public int		days;			// 日
		public short	rewardKind;		// ボーナス種別
		public int		itemId;			// ボーナスアイテムID
		public int		itemCount;		// プレゼント数
	}

	protected Bonus[] m_Bonus;
	protected int	m_Days = -1;		// 連続ログイン日数

	public LoginBonusBase() 
	{
	}

	public int Days
	{
		get { return m_Days; }
	}

	public int Count
	{
		get { return (m_Bonus != null) ? m_Bonus.Length : 0; }
	}

	public Bonus[] BonusData
	{
		get { return m_Bonus; }
	}
}
