/*
 * Fetches one arena ranking list from the server and keeps the parsed result for the screen code
 * to read. The constructor fixes the mode, NEAR or TOP10, which decides the endpoint and how much
 * of the reply is parsed. DoRequest clears the stored data, sets the action and adds the event id.
 * DoDidSuccess then fills the player's own entry, the update-time strings and the ranked entries.
 * GetRankNo searches the stored list afterwards. The error and failure handlers are empty, so
 * after a failed call the object keeps the cleared state from DoRequest.
 */
using UnityEngine;
using LitJson;


public class VillageArenaNetGetRanking : NetBase
{
	/// <summary>
	/// NEAR uses the getArenaRankList action and is the only mode that parses updateDt, rankData
	/// and the per-entry category. TOP10 uses getArenaRankTop10List and parses only rankList
	/// entries.
	/// </summary>
	public enum eReqGetRank
	{
		NEAR = 0,
		TOP10,
	}
	/// <summary>
	/// This offset is passed to UtilClock.AddDayTime together with the parsed update time to build
	/// UpdateAfterTime.
	/// </summary>
	private const long ADD_UPDATE_TIME = 1500L;


	private	ArenaRankData	m_RankData;
	private	ArenaRankData[] m_RankDataList;
	/// <summary>
	/// Always equals the length of m_RankDataList, or 0 while the list is null.
	/// </summary>
	private int	m_RankDataListNum;
	
	private VillageArenaNetGetRanking.eReqGetRank	m_RankingType;


	/// <summary>
	/// These read the player's own entry. It is filled from the rankData object only in NEAR mode,
	/// so in TOP10 mode they return whatever m_RankData.Clear left.
	/// </summary>
	public int	UserId			{ get { return( m_RankData.m_UserId ); } }
	public string	UserName		{ get { return( m_RankData.m_UserName ); } }
	public int	UserRankPoint	{ get { return( m_RankData.m_RankPoint ); } }	
	public int	UserTotalPoint	{ get { return( m_RankData.m_TotalPoint ); } }	
	public ArenaRankData	UserRankData			{ get { return( m_RankData ); } }	
	public ArenaRankData[]		RankList	{ get{ return( m_RankDataList ); } }
	public int	RankListNum		{ get{ return( m_RankDataListNum ); } }	
	
	private string	m_UpdateBeforeTime = string.Empty;
	private string	m_UpdateAfterTime = string.Empty;
	public string	UpdateBeforeTime		{ get { return( m_UpdateBeforeTime ); } }
	public string	UpdateAfterTime		{ get { return( m_UpdateAfterTime ); } }
	
	//================================================================================
	// 引数付きコンストラクタ
	//--------------------------------------------------------------------------------
	public VillageArenaNetGetRanking( VillageArenaNetGetRanking.eReqGetRank type )
	{
		m_RankData = new ArenaRankData();
		
		m_RankingType = type;
	}
	
	//================================================================================
	// リクエスト処理
	//--------------------------------------------------------------------------------
	protected override void DoRequest( params object[] args )
	{
		// Clearing here, before the request is sent, means an error or failure reply leaves no
		// data from the previous request.
		m_RankData.Clear();
		m_RankDataList = null;
		m_RankDataListNum = 0;

		
		//--------------------------------
		// リクエスト
		//--------------------------------				
		if( m_RankingType == VillageArenaNetGetRanking.eReqGetRank.NEAR )
			SetAction (HttpAdrData.GetCommonUrl( ) + "Arena/getArenaRankList" );
		else
			SetAction (HttpAdrData.GetCommonUrl( ) + "Arena/getArenaRankTop10List" );
							
		// args[0] must be a boxed int, because the unboxing cast throws InvalidCastException for
		// any other type. Negative ids are sent as 0, so an event id of -1 sends rankEventId=0.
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
		JsonData	listData;
		JsonData	rankData;
		int	intParam;
		string	strParam;
				
		//---------------------
		// 更新時間
		//---------------------
		m_RankData.m_UpdateDt = 0L;
		// The "---" placeholders stay when the mode is TOP10 or when updateDt is missing or an
		// empty string.
		m_UpdateBeforeTime = "---";
		m_UpdateAfterTime = "---";
		if( m_RankingType == VillageArenaNetGetRanking.eReqGetRank.NEAR )
		{
			if( NetUtil.GetJsonParamString( jdata, "updateDt", out strParam ) == true ){
				if( strParam != string.Empty ){
					m_RankData.m_UpdateDt = UtilClock.ConvDateTime( strParam );
					m_UpdateBeforeTime = UtilClock.ConvDateTimeString1( m_RankData.m_UpdateDt );
					m_UpdateAfterTime  = UtilClock.ConvDateTimeString1( UtilClock.AddDayTime( m_RankData.m_UpdateDt, ADD_UPDATE_TIME ) );
				}
			}
		}
		
		//--------------------
		// プレイヤーデータ
		//--------------------
		if( m_RankingType == VillageArenaNetGetRanking.eReqGetRank.NEAR ){
			// Each key is copied only if present, so a missing key leaves that field as Clear set
			// it.
			if( NetUtil.GetJsonParamJsonData( jdata, "rankData", out rankData ) == true ){
				//パラメータ取得				
				if( NetUtil.GetJsonParamInt( rankData, "rank", out intParam ) == true )
					m_RankData.m_Rank = intParam;
				if( NetUtil.GetJsonParamInt( rankData, "rankPoint", out intParam ) == true )
					m_RankData.m_RankPoint = intParam;
				if( NetUtil.GetJsonParamInt( rankData, "totalPoint", out intParam ) == true )
					m_RankData.m_TotalPoint = intParam;
				if( NetUtil.GetJsonParamInt( rankData, "userId", out intParam ) == true )
					m_RankData.m_UserId = intParam;
				if( NetUtil.GetJsonParamString( rankData, "playerName", out strParam ) == true )
					m_RankData.m_UserName = strParam;
			}
		}
		
		//--------------------
		// ランキングデータ
		//--------------------
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "rankList", out listData ) == true )
		{
			// A missing or empty rankList leaves the list null and the count 0, which GetRankNo
			// and the callers' RankListNum loops handle.
			if( listData != null && listData.Count > 0 )
			{
				//コンテナ生成
				m_RankDataList = new ArenaRankData[ listData.Count ];
				m_RankDataListNum = listData.Count;
	
				for( int i = 0; i < listData.Count; i++ )
				{
					// A fresh entry per row; keys absent from the row keep the ArenaRankData
					// defaults.
					m_RankDataList[ i ] = new ArenaRankData();
					
					rankData = listData[ i ];
					
					//パラメータ取得				
					if( NetUtil.GetJsonParamInt( rankData, "rank", out intParam ) == true )
						m_RankDataList[ i ].m_Rank = intParam;
					if( NetUtil.GetJsonParamInt( rankData, "rankPoint", out intParam ) == true )
						m_RankDataList[ i ].m_RankPoint = intParam;
					
					if( NetUtil.GetJsonParamInt( rankData, "userId", out intParam ) == true )
						m_RankDataList[ i ].m_UserId = intParam;

					if( NetUtil.GetJsonParamString( rankData, "playerName", out strParam ) == true )
						m_RankDataList[ i ].m_UserName = strParam;
						
					// Category is read only for NEAR, so TOP10 entries keep the default.
					if( m_RankingType == VillageArenaNetGetRanking.eReqGetRank.NEAR ){
						if( NetUtil.GetJsonParamInt( rankData, "category", out intParam ) == true )
							m_RankDataList[ i ].m_Category = intParam;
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
	// ランキング番号の取得
	//--------------------------------------------------------------------------------
	public int GetRankNo( int userId )
	{
		// Linear scan that returns the rank of the first entry whose user id matches. It returns
		// -1 when there is no list or no match. VillageArenaRanking uses that -1 to fall back from
		// the top10 list to the near list.
		if( m_RankDataList != null ) 
		{
			for( int i = 0; i < m_RankDataList.Length; i++ ){
				if( userId == m_RankDataList[ i ].m_UserId ){
					return( m_RankDataList[ i ].m_Rank );
				}
			}
		}
		
		return( -1 );
	}
}
