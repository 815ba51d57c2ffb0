/*
 * Fetches the reward table for an event ranking. Each CorpsEventRankRewardData covers ranks
 * FromRank to ToRank and holds parallel arrays of reward kind, value, count, name, icon number and
 * rarity. DoRequest clears the table and sends args[0] as eventId; DoDidSuccess builds one entry
 * per range and fills names, icons, counts and rarity through ImageIdPurser. GetRewardData and
 * GetRewardNextRankNum search the ranges in list order.
 */
using System.Collections.Generic;

public class CorpsEventRankRewardData
{
	public int		m_FromRank;
	public int		m_ToRank;
	/// <summary>
	/// Length of all six arrays; when a range's rewardList is empty it stays 0 and the arrays stay
	/// null.
	/// </summary>
	public int		m_RewardListNum;

	public int[]	m_RewardKind;
	public int[]	m_RewardValue;
	/// <summary>
	/// Holds the count after ImageIdPurser has converted it, not the raw JSON value.
	/// </summary>
	public int[]	m_RewardCount;

	// データベース上から取るやつ
	public string[] m_RewardName;
	public int[]	m_RewardImageNo;
	public int[]	m_RewardRare;
	
	public CorpsEventRankRewardData()
	{
	}
	public void Clear()
	{
		m_FromRank = 0;
		m_ToRank = 0;
		m_RewardListNum = 0;

		m_RewardKind = null;
		m_RewardValue = null;
		m_RewardCount = null;

		m_RewardName = null;
		m_RewardImageNo = null;
		m_RewardRare = null;
	}

}

public class VillageBtlRuinNetGetEventRankRewardList : NetBase
{
	/// <summary>
	/// Null until a successful response carries a non-empty rankRewardList.
	/// </summary>
	private CorpsEventRankRewardData[] m_RewardList = null;
	private int m_RewardListNum = 0;

	//=========================================================================================
	// 公開メソッド
	//=========================================================================================
	public VillageBtlRuinNetGetEventRankRewardList() : base()
	{
		
	}
	public CorpsEventRankRewardData[]	List{ get{ return m_RewardList; } }
	public int							ListNum{ get{ return m_RewardListNum; } }

	protected override void DoRequest( params object[] args )
	{
		m_RewardList = null;
		m_RewardListNum = 0;
		SetAction(HttpAdrData.GetCommonUrl() + "findRaid/getFindRankRewardList");
		AddParam("eventId",	(int)args[0]);
	}
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		//受信処理
		LitJson.JsonData rewardList = NetUtil.GetJsonArray( jdata, "rankRewardList" );
		
		// ランキングリストないときはそもそもカラだよっていうデータが送られる
		if( ( rewardList != null ) && ( rewardList.Count > 0 ) )
		{
			m_RewardList = new CorpsEventRankRewardData[rewardList.Count];
			m_RewardListNum = rewardList.Count;
			for( int i = 0; i < rewardList.Count; i++ )
			{
				m_RewardList[i] = new CorpsEventRankRewardData();
				m_RewardList[i].m_FromRank = int.Parse(NetUtil.GetJsonString( rewardList[i], "fromRank", null ));
				m_RewardList[i].m_ToRank = int.Parse(NetUtil.GetJsonString( rewardList[i], "toRank", null ));

				LitJson.JsonData reward = NetUtil.GetJsonArray(rewardList[i], "rewardList");

				// A range with no rewards keeps null arrays, since the constructor allocates none.
				if( ( reward != null ) && ( reward.Count > 0 ) )
				{
					m_RewardList[i].m_RewardListNum = reward.Count;
					m_RewardList[i].m_RewardKind	= new int[ m_RewardList[i].m_RewardListNum ];
					m_RewardList[i].m_RewardValue	= new int[ m_RewardList[i].m_RewardListNum ];
					m_RewardList[i].m_RewardCount	= new int[ m_RewardList[i].m_RewardListNum ];

					m_RewardList[i].m_RewardName	= new string[ m_RewardList[i].m_RewardListNum ];
					m_RewardList[i].m_RewardImageNo	= new int[ m_RewardList[i].m_RewardListNum ];
					m_RewardList[i].m_RewardRare	= new int[ m_RewardList[i].m_RewardListNum ];

					for (int j = 0; j < m_RewardList[i].m_RewardListNum ; j++)
					{
						m_RewardList[i].m_RewardKind[j]		= int.Parse(NetUtil.GetJsonString( reward[j], "rewardKind", null ));
						m_RewardList[i].m_RewardValue[j]	= int.Parse(NetUtil.GetJsonString( reward[j], "rewardValue", null ));
						m_RewardList[i].m_RewardCount[j]	= int.Parse(NetUtil.GetJsonString( reward[j], "rewardCount", null ));

						m_RewardList[i].m_RewardName[j]		= ImageIdPurser.Instance.GetRewardInfoToName( m_RewardList[i].m_RewardKind[j], m_RewardList[i].m_RewardValue[j] );
						m_RewardList[i].m_RewardImageNo[j]	= ImageIdPurser.Instance.GetRewardInfoToIconNo( m_RewardList[i].m_RewardKind[j], m_RewardList[i].m_RewardValue[j] );
						// Overwrites the raw count parsed just above with the value ImageIdPurser
						// derives from the kind and that raw count, so it must run after the raw
						// parse.
						m_RewardList[i].m_RewardCount[j]	= ImageIdPurser.Instance.GetRewardInfoToCount( (int)m_RewardList[i].m_RewardKind[j], (int)m_RewardList[i].m_RewardCount[j] );
						m_RewardList[i].m_RewardRare[j]		= ImageIdPurser.Instance.GetRewardInfoToRare( m_RewardList[i].m_RewardKind[j], m_RewardList[i].m_RewardValue[j] );
					}

				}
			}
		}
	}
 
	protected override void DoDidError( LitJson.JsonData jdata )
	{
		
	}
	
	
	protected override void DoDidFailure()
	{
		
	}

	/// <summary>
	/// Returns the first range, in list order, whose bounds hold rank; null if none does. Example:
	/// ranges 1-1 and 2-10, rank 5 gives the second.
	/// </summary>
	public CorpsEventRankRewardData GetRewardData( int rank )
	{
		for (int i = 0 ; i < m_RewardListNum ; ++i)
		{
			if ((rank >= m_RewardList[i].m_FromRank) && (rank <= m_RewardList[i].m_ToRank))
			{
				return m_RewardList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns rank minus the ToRank of the range before the matching one, 0 if the match is the
	/// first range, -1 if no range holds rank. Example: ranges 1-1, 2-10, 11-50 and rank 30 match
	/// the third, giving 30 - 10 = 20.
	/// </summary>
	public int GetRewardNextRankNum( int rank )
	{
		for (int i = 0 ; i < m_RewardListNum ; ++i)
		{
			if ((rank >= m_RewardList[i].m_FromRank) && (rank <= m_RewardList[i].m_ToRank))
			{
				if (i==0)
				{
					return 0;
				}
				else
				{
					return (rank - m_RewardList[i-1].m_ToRank);
				}
			}
		}
		return -1;
		}

}
