/*
 * Fetches the arena reward tables in one request and answers lookups on them. Ranking rewards are
 * a list of rank tiers. Total-point rewards are grouped per arrival event, each group with its own
 * point tiers. Both kinds are built by SetRewardList into ArenaRewardData. That method stores
 * ranks or points in the same from/to fields and expands every reward entry into display data
 * through ImageIdPurser. After a successful reply, the screen code calls GetRankingRewardData,
 * GetRankingRewardNextRankNum and the three eventId lookups.
 */
using UnityEngine;
using LitJson;


//********************************************************************************
// ランキング報酬情報格納クラス
//********************************************************************************
public class ArenaRewardData
{
	/// <summary>
	/// For ranking tiers these hold fromRank/toRank. For total-point tiers SetRewardList stores
	/// fromPoint/toPoint in the same two fields. m_Category is set only for ranking tiers.
	/// </summary>
	public int m_FromRank;
	public int m_ToRank;
	public int m_Category;

	/// <summary>
	/// m_RewardListNum equals the length of each of the six parallel arrays below, which share one
	/// index per reward. When a tier has no rewardList, the arrays stay null and the count stays 0.
	/// </summary>
	public int	m_RewardListNum;
	public int[]	m_RewardKind;	
	public int[]	m_RewardValue;	
	public int[]	m_RewardCount;	
	public string[]	m_RewardName;	
	public int[]	m_RewardImageNo;
	public int[]	m_RewardRare;
	
	//================================================================================
	// クリア処理
	//--------------------------------------------------------------------------------
	public void Clear( )
	{
		m_FromRank = 0;
		m_ToRank = 0;
		m_Category = 0;
		
		m_RewardListNum = 0;
		m_RewardKind = null;
		m_RewardValue = null;
		m_RewardCount = null;
		m_RewardName = null;
		m_RewardImageNo = null;
		m_RewardRare = null;
	}
}

//********************************************************************************
// アリーナ累計ポイント報酬情報
//********************************************************************************
public class ArenaTotalRewardData
{
	/// <summary>
	/// Stays -1 when the reply has no arrivalEventId. The eventId lookups compare against this
	/// field, so such an entry would match a lookup for -1.
	/// </summary>
	public int	m_EventId = -1;
	public int	m_TotalPoint;	
	
	public ArenaRewardData[]	m_RewardList;
	public int	m_RewardListNum;
}


//********************************************************************************
// アリーナ報酬リスト取得クラス
//********************************************************************************
public class VillageArenaNetGetRewardList : NetBase
{
	/// <summary>
	/// Each count mirrors its array's length, or is 0 while the array is null. The lookup loops are
	/// bounded by the count, so they never index a null array.
	/// </summary>
	private ArenaRewardData[]	m_RankRewardList;
	private int	m_RankRewardListNum;
	private ArenaTotalRewardData[]	m_TotalRewardList;
	private int	m_TotalRewardListNum;

	public ArenaRewardData[]	RankRewardList	{ get { return( m_RankRewardList ); } }
	public int	RankRewardListNum	{ get { return( m_RankRewardListNum ); } }
		
	//================================================================================
	// リクエスト処理
	//--------------------------------------------------------------------------------
	protected override void DoRequest( params object[] args )
	{
		// Reset before sending so that a failed request leaves empty tables instead of the
		// previous ones.
		m_RankRewardList = null;
		m_RankRewardListNum = 0;
		m_TotalRewardList = null;
		m_TotalRewardListNum = 0;
		
		//--------------------------------
		// リクエスト
		//--------------------------------				
		SetAction( HttpAdrData.GetCommonUrl( ) + "Arena/getArenaRewardList" );
		
		// Same rule as the ranking request: the argument must be an int, and negative ids are sent
		// as 0.
		if( (int)args[ 0 ] >= 0 )
			AddParam( "rankEventId", (int)args[ 0 ] );
		else
			AddParam( "rankEventId", 0 );
	}	

	//================================================================================
	// 成功時の処理
	//--------------------------------------------------------------------------------
	protected override void DoDidSuccess( JsonData jdata )
	{
		JsonData	jdataList;

		//---------------------
		//ランキング報酬リスト
		//---------------------
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "rankRewardList", out jdataList ) == true )
		{
			if( jdataList != null && jdataList.Count > 0 ){
				// true selects rank keys (fromRank/toRank/category) for this list.
				SetRewardList( jdataList, out m_RankRewardList, out m_RankRewardListNum, true );
			}
		}

		//---------------------
		//アリーナ累計ポイント報酬リスト
		//---------------------
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "arrivalData", out jdataList ) == true )
		{
			if( jdataList != null && jdataList.Count > 0 ){
				// One container per arrival event. Its points and nested tiers are filled only
				// when present.
				m_TotalRewardList = new ArenaTotalRewardData[ jdataList.Count ];
				m_TotalRewardListNum = jdataList.Count;
				
				int intParam;
				JsonData subJdata;
				JsonData subJdata2;

				for( int i = 0; i < jdataList.Count; i++ )
				{				
					//コンテナ生成
					m_TotalRewardList[ i ] = new ArenaTotalRewardData();
				
					subJdata = jdataList[ i ];
					
					if( NetUtil.GetJsonParamInt( subJdata, "arrivalEventId", out intParam ) == true )
						m_TotalRewardList[ i ].m_EventId = intParam;

					if( NetUtil.GetJsonParamInt( subJdata, "totalPoint", out intParam ) == true )
						m_TotalRewardList[ i ].m_TotalPoint = intParam;
						
					if( NetUtil.GetJsonParamJsonDataArray( subJdata, "arrivalRewardList", out subJdata2 ) == true )
					{
						if( subJdata2 != null && subJdata2.Count > 0 )
							SetRewardList( subJdata2, out m_TotalRewardList[ i ].m_RewardList, out m_TotalRewardList[ i ].m_RewardListNum, false );
					}
				}
			}
		}
	}
	
	//================================================================================
	// エラー時の処理
	//--------------------------------------------------------------------------------
	protected override void DoDidError( JsonData jdata )
	{
	}

	//================================================================================
	// 通信失敗時の処理
	//--------------------------------------------------------------------------------
	protected override void DoDidFailure( ) 
	{
	}
	
	//================================================================================
	// ランキング報酬リスト作成
	//--------------------------------------------------------------------------------
	private void SetRewardList( JsonData dtList, out ArenaRewardData[] rewardList, out int rewardListNum, bool rankingFg )
	{
		// Allocates one ArenaRewardData per element and reports the count through the out
		// parameter. Both out values are always assigned before return.
		rewardList = new ArenaRewardData[ dtList.Count ];
		rewardListNum = dtList.Count;
		

		int intParam;
		JsonData subJdata;
		JsonData subJdata2;

		for( int i = 0; i < dtList.Count; i++ )
		{
			rewardList[ i ] = new ArenaRewardData();
		
			subJdata = dtList[ i ];
	
			//パラメータ取得
			if( rankingFg == true ){
				// The flag only changes which key name is read; either way the value lands in
				// m_FromRank.
				if( NetUtil.GetJsonParamInt( subJdata, "fromRank", out intParam ) == true )
					rewardList[ i ].m_FromRank = intParam;
			}
			else{
				if( NetUtil.GetJsonParamInt( subJdata, "fromPoint", out intParam ) == true )
					rewardList[ i ].m_FromRank = intParam;
			}	
			
			if( rankingFg == true ){
				if( NetUtil.GetJsonParamInt( subJdata, "toRank", out intParam ) == true )
					rewardList[ i ].m_ToRank = intParam;
			}
			else{
				if( NetUtil.GetJsonParamInt( subJdata, "toPoint", out intParam ) == true )
					rewardList[ i ].m_ToRank = intParam;
			}	

			if( rankingFg == true ){
				if( NetUtil.GetJsonParamInt( subJdata, "category", out intParam ) == true )
					rewardList[ i ].m_Category = intParam;
			}

				
			if( NetUtil.GetJsonParamJsonDataArray( subJdata, "rewardList", out subJdata2 ) == true )
			{
				// All six arrays are allocated together at the same size, which keeps the
				// parallel-index rule of ArenaRewardData.
				if( subJdata2 != null && subJdata2.Count > 0 ){
					rewardList[ i ].m_RewardListNum = subJdata2.Count;
					rewardList[ i ].m_RewardKind = new int[ subJdata2.Count ];
					rewardList[ i ].m_RewardValue = new int[ subJdata2.Count ];
					rewardList[ i ].m_RewardCount = new int[ subJdata2.Count ];
					rewardList[ i ].m_RewardName = new string[ subJdata2.Count ];
					rewardList[ i ].m_RewardImageNo = new int[ subJdata2.Count ];
					rewardList[ i ].m_RewardRare = new int[ subJdata2.Count ];
					
					for( int j = 0; j < subJdata2.Count; j++ )
					{
						// subJdata is reused for the reward entry. The outer loop reassigns it to
						// the next tier before reading that tier again.
						subJdata = subJdata2[ j ];
						
						if( NetUtil.GetJsonParamInt( subJdata, "rewardKind", out intParam ) == true )
							rewardList[ i ].m_RewardKind[ j ] = intParam;	

						if( NetUtil.GetJsonParamInt( subJdata, "rewardValue", out intParam ) == true )
							rewardList[ i ].m_RewardValue[ j ] = intParam;	
							
						if( NetUtil.GetJsonParamInt( subJdata, "rewardCount", out intParam ) == true )
							rewardList[ i ].m_RewardCount[ j ] = intParam;
							
						// These lookups run after the three raw reads in each iteration. Kind,
						// value and count must already be stored, and missing keys pass 0 to the
						// lookups.
						rewardList[ i ].m_RewardName[ j ] = ImageIdPurser.Instance.GetRewardInfoToName( rewardList[ i ].m_RewardKind[ j ], rewardList[ i ].m_RewardValue[ j ] );
						rewardList[ i ].m_RewardImageNo[ j ] = ImageIdPurser.Instance.GetRewardInfoToIconNo( rewardList[ i ].m_RewardKind[ j ], rewardList[ i ].m_RewardValue[ j ] );
						// The raw rewardCount read just above is replaced by the value
						// GetRewardInfoToCount returns for it.
						rewardList[ i ].m_RewardCount[ j ] = ImageIdPurser.Instance.GetRewardInfoToCount( rewardList[ i ].m_RewardKind[ j ], rewardList[ i ].m_RewardCount[ j ] );
						rewardList[ i ].m_RewardRare[ j ] =  ImageIdPurser.Instance.GetRewardInfoToRare( rewardList[ i ].m_RewardKind[ j ], rewardList[ i ].m_RewardValue[ j ] );
					}
				}
			}				
		}
	}

	//================================================================================
	// ランキング報酬の取得
	//--------------------------------------------------------------------------------
	public ArenaRewardData GetRankingRewardData( int rank )
	{
		// Returns the first tier whose inclusive range contains rank, or null when none does. For
		// example, a rank of -1 gets null unless some tier covers -1.
		for( int i = 0; i < m_RankRewardListNum; i++ ){
			if( rank >= m_RankRewardList[ i ].m_FromRank && rank <= m_RankRewardList[ i ].m_ToRank )
				return( m_RankRewardList[ i ] );
		}
		
		return( null );
	}

	//================================================================================
	// ランキング報酬の次の現在順位を取得
	//--------------------------------------------------------------------------------
	public int GetRankingRewardNextRankNum( int rank )
	{
		for( int i = 0; i < m_RankRewardListNum; i++ ){
			if( rank >= m_RankRewardList[ i ].m_FromRank && rank <= m_RankRewardList[ i ].m_ToRank ){
				// The first matching tier returns 0. Any later tier returns the distance to the
				// end of the tier before it. With tiers 1–10 and 11–50, rank 30 gives 30 − 10 =
				// 20. Rank 5 gives 0, and a rank in no tier gives -1.
				if( i == 0 )
					return( 0 );
				else
					return( rank - m_RankRewardList[ i - 1 ].m_ToRank );
			}
		}
		
		return( -1 );
	}	

	//================================================================================
	// 累計ポイント報酬リストの取得
	//--------------------------------------------------------------------------------
	public ArenaRewardData[] GetTotalRewardList( int eventId )
	{
		// The first group with a matching event id wins. Null means no group matched, or the group
		// had no arrivalRewardList.
		for( int i = 0; i < m_TotalRewardListNum; i++ ){
			if( m_TotalRewardList[ i ].m_EventId == eventId )
				return( m_TotalRewardList[ i ].m_RewardList );
		}
		
		return( null );
	}

	//================================================================================
	// 累計ポイント報酬リスト数の取得
	//--------------------------------------------------------------------------------
	public int GetTotalRewardListNum( int eventId )
	{
		// Returns 0 when no group matches, which pairs with the null list above.
		for( int i = 0; i < m_TotalRewardListNum; i++ ){
			if( m_TotalRewardList[ i ].m_EventId == eventId )
				return( m_TotalRewardList[ i ].m_RewardListNum );
		}
		
		return( 0 );
	}

	//================================================================================
	// 累計ポイントの取得
	//--------------------------------------------------------------------------------
	public int GetTotalPoint( int eventId )
	{
		// Returns 0 both when no group matches and when the group had no totalPoint.
		for( int i = 0; i < m_TotalRewardListNum; i++ ){
			if( m_TotalRewardList[ i ].m_EventId == eventId )
				return( m_TotalRewardList[ i ].m_TotalPoint );
		}
		
		return( 0 );
	}	
}
