//----------------------------------------------------------------------.
// 勇者団対抗戦報酬リスト情報.
//----------------------------------------------------------------------.
public class CorpsRankRewardData
{
	/// <summary>
	/// Together with m_ToRankNo, this gives the range of ranks that this reward entry covers; Clear
	/// resets both to zero.
	/// </summary>
	public int 			m_FromRankNo;			//< 開始順位
	public int			m_ToRankNo;				//< 終了順位
	public ComRewardData[]
				m_RewardList;			//< 報酬

	//----------------------------------------------------------------------.
	public CorpsRankRewardData(){
	}

	/// <summary>
	/// Resets the entry to its constructed state and drops the reward array, so a cleared entry
	/// holds no rewards.
	/// </summary>
	public void Clear()
	{
		m_FromRankNo = 0;
		m_ToRankNo = 0;
		m_RewardList = null;
	}
}

//----------------------------------------------------------------------.
// 勇者団対抗戦報酬リスト情報.
//----------------------------------------------------------------------.
public class CorpsArrivalRewardData
{
	/// <summary>
	/// Starts at -1, and Clear restores -1, zero points and no rank rewards.
	/// </summary>
	public int 			m_EventId = (-1);		//< イベントID
	public int 			m_TotalPoint = 0;		//< 総得点
	public CorpsRankRewardData[]	m_RankRewardList;		//< ランキング報酬

	//----------------------------------------------------------------------.
	public CorpsArrivalRewardData(){
	}

	public void Clear()
	{
		m_EventId = (-1);
		m_TotalPoint = 0;
		m_RankRewardList = null;
	}
}
