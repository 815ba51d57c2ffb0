/*
 * Adds setup, reset and sorting to the bonus list: Setup allocates entries with rewardKind -1 and
 * stores the day count, Clear returns to the empty -1 state, and SortAscending orders entries by
 * day.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class TotalLoginBonus : LoginBonusBase
{
	public TotalLoginBonus() : base() {}

	public bool Exist
	{
		get { return (Count != 0) ? true : false; }
	}

	public void Clear()
	{
		m_Bonus = null;
		m_Days  = -1;
	}

	public void Setup(int count, int days)
	{
		m_Bonus = new Bonus[count];
		m_Days  = days;
		for(int i = 0; i < count; i++) {
			m_Bonus[i].rewardKind = -1;
		}
	}

	/// <summary>
	/// The first entry with day 0 gets day Count so it sorts last; days 0,1,2 become 3,1,2 and then
	/// sort to 1,2,3.
	/// </summary>
	public void SortAscending()
	{
		for(int i = 0; i < Count; i++) {
			if( m_Bonus[i].days == 0 ) {
				m_Bonus[i].days = Count;
				break;
			}
		}

		BonusComparer comp = new BonusComparer();
		Array.Sort( m_Bonus, comp );
	}

	class BonusComparer : IComparer
	{
		public BonusComparer() {}

		public int BonusCompare(Bonus x, Bonus y)
		{
			return x.days - y.days;
		}
		/// <summary>
		/// Null sorts after any value, and non-Bonus arguments compare as equal.
		/// </summary>
		public int Compare(object x, object y)
		{
            if (x == null && y == null)
			{
				return 0;
			}
			else
			if (x == null )
			{
				return 1;
			}
			else
			if (y == null)
			{
				return -1;
			}
			if ( !(x is Bonus))
			{
				return 0;
			}
			if ( !(y is Bonus))
			{
				return 0;
			}
			return BonusCompare((Bonus)x,(Bonus)y);
		}
	}
}
