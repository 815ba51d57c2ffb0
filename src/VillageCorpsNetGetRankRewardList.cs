/*
 * Fetches an event's reward tables from the server and answers lookups on them. DoRequest clears
 * the previous results and sends the event id. DoDidSuccess then fills two structures from the
 * JSON reply. The first is a flat list of rank brackets, each with its rewards. The second is a
 * list of arrival-point events, each holding point brackets with their rewards. The lookup methods
 * only scan these arrays, so before a successful reply they return their "not found" values (null,
 * -1 or 0).
 */
using UnityEngine;

/// <summary>
/// ランキング報酬データ取得クラス
/// </summary>
public class VillageCorpsNetGetRankRewardList : NetBase
{
	/// <summary>
	/// 順位報酬リスト
	/// </summary>
	private CorpsRankRewardData[] m_RankRewardList	   = null;
	/// <summary>
	/// 順位報酬リスト数
	/// </summary>
	private int m_RankRewardListNum = 0;

	//==================================================
	// 到着ポイント
	//==================================================
	/// <summary>
	/// 到着ポイント報酬リスト
	/// </summary>
	private CorpsArrivalRewardData[] m_ArrivalRewardList	= null;
	/// <summary>
	/// 到着ポイント報酬リスト数
	/// </summary>
	private int m_ArrivalRewardListNum = 0;

	//==================================================
	// プロパティ
	//==================================================
	/// <summary>
	/// 順位報酬リス取得
	/// </summary>
	public CorpsRankRewardData[] RankRewardList
	{
		get { return m_RankRewardList; }
	}

	/// <summary>
	/// 順位報酬リスト数取得
	/// </summary>
	public int RankRewardListNum
	{
		get { return m_RankRewardListNum; }
	}

	/// <summary>
	/// 到着ポイント報酬リス取得
	/// </summary>
	public CorpsArrivalRewardData[] ArrivalRewardList
	{
		get { return m_ArrivalRewardList; }
	}

	/// <summary>
	/// 到着ポイント報酬リスト数取得
	/// </summary>
	public int ArrivalRewardListNum
	{
		get { return m_ArrivalRewardListNum; }
	}


	//==================================================
	// メソッド(リクエスト)
	//==================================================
	/// <summary>
	/// リクエストデータ設定
	/// </summary>
	/// <param name="args">引数</param>
	protected override void DoRequest(params object[] args)
	{
		// Clearing every result before the request means a failed or partial reply never leaves
		// the previous event's rewards visible to the lookup methods.
		m_RankRewardList	 = null;
		m_RankRewardListNum = 0;
		m_ArrivalRewardList  = null;
		m_ArrivalRewardListNum = 0;

		//接続アドレス設定
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/getFindRankRewardList" );
		//パラメータ設定
		AddParam("eventId", (int)args[0]);
	}
	
	/// <summary>
	/// レスポンスデータ取得
	/// </summary>
	/// <param name="jdata">レスポンスデータ</param>
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		LitJson.JsonData ranklist;
		LitJson.JsonData rankData;
		LitJson.JsonData rewardlist;
		int work_iRewardKind;
		int work_iRewardValue;
		int work_iRewardCount;
		
		//==================================================
		// ランキング報酬
		//==================================================
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "rankRewardList", out ranklist, null ) && ranklist != null && ranklist.Count > 0 )
		{
			// The array and its count are always set together, so RankRewardListNum equals
			// RankRewardList.Length; if "rankRewardList" is absent or empty, the list stays null
			// and the count stays 0.
			m_RankRewardList = new CorpsRankRewardData[ranklist.Count];
			m_RankRewardListNum	= ranklist.Count;

			for( int idx=0; idx < ranklist.Count; idx++ )
			{
				m_RankRewardList[idx] = new CorpsRankRewardData();
				// FromRankNo and ToRankNo are both inclusive bounds, as GetRankRewardData and
				// GetRankRewardNextRankNum read them; 0 is passed as the fallback for each.
				NetUtil.GetJsonParamInt( ranklist[idx], "fromRank", out m_RankRewardList[idx].m_FromRankNo, 0 );
				NetUtil.GetJsonParamInt( ranklist[idx], "toRank", out m_RankRewardList[idx].m_ToRankNo, 0 );

				//報酬リスト
				if( NetUtil.GetJsonParamJsonDataArray( ranklist[idx], "rewardList", out rewardlist, null ) && rewardlist != null && rewardlist.Count > 0 )
				{
					// An entry whose "rewardList" is missing or empty gets no reward array
					// assigned here.
					m_RankRewardList[idx].m_RewardList = new ComRewardData[rewardlist.Count];

					for( int idx1=0; idx1 < rewardlist.Count; idx1++ )
					{
						m_RankRewardList[idx].m_RewardList[idx1] = new ComRewardData();
						// The three values are read into shared scratch variables and then copied
						// into the entry through SetData; 0 is passed as the fallback for each
						// key.
						NetUtil.GetJsonParamInt( rewardlist[idx1], "rewardKind", out work_iRewardKind, 0 );
						NetUtil.GetJsonParamInt( rewardlist[idx1], "rewardValue", out work_iRewardValue, 0 );
						NetUtil.GetJsonParamInt( rewardlist[idx1], "rewardCount", out work_iRewardCount, 0 );
						m_RankRewardList[idx].m_RewardList[idx1].SetData( work_iRewardKind, work_iRewardValue, work_iRewardCount );
					}
				}
			}
		}

		//==================================================
		// 到着ポイント
		//==================================================
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "arrivalData", out ranklist, null ) && ranklist != null && ranklist.Count > 0 )
		{
			// Arrival data is stored in its own array, which GetArrivalRewardData and
			// GetArrivalPoint search by event id rather than by index.
			m_ArrivalRewardList = new CorpsArrivalRewardData[ranklist.Count];
			m_ArrivalRewardListNum	= ranklist.Count;

			for( int idx=0; idx < ranklist.Count; idx++ )
			{
				m_ArrivalRewardList[idx] = new CorpsArrivalRewardData();
				NetUtil.GetJsonParamInt( ranklist[idx], "arrivalEventId", out m_ArrivalRewardList[idx].m_EventId, 0 );
				NetUtil.GetJsonParamInt( ranklist[idx], "totalPoint", out m_ArrivalRewardList[idx].m_TotalPoint, 0 );

				//到着ポイント報酬リスト
				if( NetUtil.GetJsonParamJsonDataArray( ranklist[idx], "arrivalRewardList", out rewardlist, null ) && rewardlist != null && rewardlist.Count > 0 )
				{
					// Point brackets reuse CorpsRankRewardData: "fromPoint" and "toPoint" land in
					// the rank-number fields, so the same inclusive-range meaning applies to
					// points here.
					m_ArrivalRewardList[idx].m_RankRewardList = new CorpsRankRewardData[rewardlist.Count];

					for( int idx1=0; idx1 < rewardlist.Count; idx1++ )
					{
						m_ArrivalRewardList[idx].m_RankRewardList[idx1] = new CorpsRankRewardData();
						NetUtil.GetJsonParamInt( rewardlist[idx1], "fromPoint", out m_ArrivalRewardList[idx].m_RankRewardList[idx1].m_FromRankNo, 0 );
						NetUtil.GetJsonParamInt( rewardlist[idx1], "toPoint", out m_ArrivalRewardList[idx].m_RankRewardList[idx1].m_ToRankNo, 0 );

						//報酬リスト
						if( NetUtil.GetJsonParamJsonDataArray( rewardlist[idx1], "rewardList", out rankData, null ) && rankData != null && rankData.Count > 0 )
						{
							// This is the third nesting level: arrival event, then point bracket,
							// then individual rewards.
							m_ArrivalRewardList[idx].m_RankRewardList[idx1].m_RewardList = new ComRewardData[rankData.Count];

							for( int idx2=0; idx2 < rankData.Count; idx2++ )
							{
								m_ArrivalRewardList[idx].m_RankRewardList[idx1].m_RewardList[idx2] = new ComRewardData();
								NetUtil.GetJsonParamInt( rankData[idx2], "rewardKind", out work_iRewardKind, 0 );
								NetUtil.GetJsonParamInt( rankData[idx2], "rewardValue", out work_iRewardValue, 0 );
								NetUtil.GetJsonParamInt( rankData[idx2], "rewardCount", out work_iRewardCount, 0 );
								m_ArrivalRewardList[idx].m_RankRewardList[idx1].m_RewardList[idx2].SetData( work_iRewardKind, work_iRewardValue, work_iRewardCount );
							}
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// 失敗
	/// </summary>
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	/// <summary>
	/// エラー
	/// </summary>
	protected override void DoDidFailure()
	{
	}

	/// <summary>
	/// 順位に対応する報酬取得
	/// </summary>
	/// <param name="rank">順位</param>
	/// <returns>報酬</returns>
	public CorpsRankRewardData GetRankRewardData( int rank )
	{
		// Does a linear search and returns the first bracket whose inclusive range holds the rank.
		// For example, with brackets 1-1, 2-3 and 4-10, rank 3 returns the second entry. The loop
		// bound is the stored count, so a null list is never indexed.
		for( int idx=0; idx < m_RankRewardListNum; idx++ )
		{
			//順位に対応する報酬発見
			if( rank >= m_RankRewardList[idx].m_FromRankNo && rank <= m_RankRewardList[idx].m_ToRankNo )
			{
				return m_RankRewardList[idx];
			}
		}
		// Returned for a rank outside every bracket, including -1, and whenever no reward list has
		// been loaded.
		return null;
	}


	/// <summary>
	/// 順位に対応する次の順位までの段数取得
	/// </summary>
	/// <param name="rank">順位</param>
	/// <returns>次の順位まで</returns>
	public int GetRankRewardNextRankNum( int rank )
	{
		// Gives the distance from the rank to the last rank of the previous bracket. For brackets
		// 1-1, 2-3 and 4-10, rank 7 falls in 4-10, the previous bracket ends at 3, so the result
		// is 7 - 3 = 4.
		for( int idx=0; idx < m_RankRewardListNum; idx++ )
		{
			//順位に対応する報酬発見
			if( rank >= m_RankRewardList[idx].m_FromRankNo && rank <= m_RankRewardList[idx].m_ToRankNo )
			{
				// A rank in the first bracket has no earlier bracket to compare with, so it yields
				// 0.
				if( idx==0 )	return 0;
				return rank - m_RankRewardList[idx-1].m_ToRankNo;
			}
		}
		// -1 marks a rank covered by no bracket, which includes the case where no list is loaded.
		return -1;
	}

	//==================================================
	// 到着ポイント報酬データ取得
	//==================================================
	/// <summary>
	/// 到着ポイントに対応する報酬データ取得
	/// </summary>
	/// <param name="eventId">到着ポイントイベントID</param>
	/// <returns>報酬</returns>
	public CorpsRankRewardData[] GetArrivalRewardData( int eventId )
	{
		// Only the first arrival entry with a matching event id is used; the point-bracket array
		// it returns may be null if that entry had no "arrivalRewardList".
		if( m_ArrivalRewardList != null ){
			for( int idx=0; idx < m_ArrivalRewardList.Length; idx++ )
			{
				//ポイントに対応する報酬発見
				if( m_ArrivalRewardList[idx].m_EventId == eventId )
				{
					return m_ArrivalRewardList[idx].m_RankRewardList;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 到着ポイントイベントに対応する合計ポイント取得
	/// </summary>
	/// <param name="eventId">到着ポイントイベントID</param>
	/// <returns>合計ポイント</returns>
	public int GetArrivalPoint( int eventId )
	{
		if( m_ArrivalRewardList != null ){
			for( int idx=0; idx < m_ArrivalRewardList.Length; idx++ )
			{
				//イベントに対応するポイント発見
				if( m_ArrivalRewardList[idx].m_EventId == eventId )
				{
					return m_ArrivalRewardList[idx].m_TotalPoint;
				}
			}
		}
		// 0 is returned both when no arrival data is loaded and when the event id is not found, so
		// it cannot be told apart from a real total of zero.
		return 0;
	}
}
