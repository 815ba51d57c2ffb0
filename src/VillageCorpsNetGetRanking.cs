/*
 * Fetches a union ranking for an event. Each VillageCorpsNetGetRanking is fixed at construction to
 * one of two kinds, NEAR or TOP10, which decides both the endpoint called and how much of the
 * reply is read. Both kinds fill a list of CorpsRankData rows. Only the NEAR kind also reads the
 * player's own union, the rank update time and the arrival total point. IsUpdateAfterTime compares
 * the server clock against the stored update time plus ADD_UPDATE_TIME.
 */
using UnityEngine;

/// <summary>
/// 団ランキングデータ
/// </summary>
public class CorpsRankData
{
	public int m_Rank = 0;
	/// <summary>
	/// -1 is the "no union" value; VillageCorpsRankingMain checks for it before looking up the
	/// player's rank.
	/// </summary>
	public long m_UnionId = -1;
	public string m_UnionName = string.Empty;
	public int m_TotalPoint = 0;

	/// <summary>
	/// クリア
	/// </summary>
	public void Clear()
	{
		m_Rank = 0;
		m_UnionId = -1;
		// After Clear the name holds a message-table text rather than the empty string the field
		// starts with, so a union with no data from the server still shows that text.
		m_UnionName = ComMessage.GetText( ComMessage.eMesData.COMMON, 822 );
		m_TotalPoint = 0;
	}
}

/// <summary>
/// 団ランキングデータ取得クラス
/// </summary>
public class VillageCorpsNetGetRanking : NetBase
{
	public enum eReqGetRank
	{
		NEAR,
		TOP10,
	}
	/// <summary>
	/// 表示更新確認
	/// </summary>
	const long ADD_UPDATE_TIME	= 1500L;

	/// <summary>
	/// 団ランキングデータ
	/// </summary>
	private CorpsRankData m_UnionRankData = null;
	/// <summary>
	/// ランキングリスト
	/// </summary>
	private CorpsRankData[]  m_RankDataList	 = null;
	/// <summary>
	/// ランキングリスト件数
	/// </summary>
	private int m_RankDataListNum = 0;
	/// <summary>
	/// 到着ポイント
	/// </summary>
	private int m_TotalPoint = 0;

	/// <summary>
	/// 順位更新日時
	/// </summary>
	private long m_UpdateDt = 0;

	/// <summary>
	/// 順位更新日時＋
	/// </summary>
	private string m_UpdateBeforeTime		= string.Empty;
	private string m_UpdateAfterTime		= string.Empty;

	//==================================================
	// プロパティ
	//==================================================
	/// <summary>
	/// 団ランキングデータ
	/// </summary>
	public CorpsRankData UnionRankData
	{
		get { return m_UnionRankData; }
	}
	/// <summary>
	/// ユニオンID
	/// </summary>
	public long UnionId
	{
		// The constructor always creates m_UnionRankData, so these pass-through properties can be
		// read before any request.
		get { return m_UnionRankData.m_UnionId; }
	}
	/// <summary>
	/// ユニオンネーム
	/// </summary>
	public string UnionName
	{
		get { return m_UnionRankData.m_UnionName; }
	}
	/// <summary>
	/// ユニオンポイント
	/// </summary>
	public int UnionTotalPoint
	{
		get { return m_UnionRankData.m_TotalPoint; }
	}
	/// <summary>
	/// ランキングリスト
	/// </summary>
	public CorpsRankData[] RankList
	{
		get { return m_RankDataList; }
	}
	/// <summary>
	/// ランキングリスト件数
	/// </summary>
	public int RankListNum
	{
		get { return m_RankDataListNum; }
	}
	/// <summary>
	/// 更新前時刻取得(...)
	/// </summary>
	public string UpdateBeforeTime
	{
		get { return m_UpdateBeforeTime; }
	}
	/// <summary>
	/// 更新後時刻取得(...)
	/// </summary>
	public string UpdateAfterTime
	{
		get { return m_UpdateAfterTime; }
	}
	
	/// <summary>
	/// 到着ポイント
	/// </summary>
	public int TotalPoint
	{
		get { return m_TotalPoint; }
	}
	private eReqGetRank m_RankingType;

	/// <summary>
	/// The kind is chosen once here; DoRequest and DoDidSuccess branch on it for every request this
	/// instance makes.
	/// </summary>
	public VillageCorpsNetGetRanking( eReqGetRank type )
	{
		m_UnionRankData = new CorpsRankData();
		m_RankingType = type;
	}
	/// <summary>
	/// リクエストデータ設定
	/// </summary>
	/// <param name="args">引数</param>
	protected override void DoRequest(params object[] args)
	{
		// Resetting everything first means a TOP10 instance, which never reads its own-union
		// fields, keeps these cleared values, and the time strings read "---" until a reply
		// supplies "updateDt".
		m_UnionRankData.Clear();
		m_RankDataList	= null;
		m_RankDataListNum = 0;
		m_TotalPoint = 0;//到着ポイント
		m_UpdateDt = 0;
		m_UpdateBeforeTime = "---";
		m_UpdateAfterTime = "---";

		//接続アドレス設定
		if( m_RankingType == eReqGetRank.NEAR ){
			// Only the endpoint differs between the two kinds; both send the same "eventId"
			// parameter taken from args[0].
			SetAction( HttpAdrData.GetCommonUrl() + "findRaid/getFindRankList" );
		} else {
			SetAction( HttpAdrData.GetCommonUrl() + "findRaid/getFindRankTop10List" );
		}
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
		
		//==================================================
		// 自ユニオンポイント
		//==================================================
		if( m_RankingType == eReqGetRank.NEAR ){
			LitJson.JsonData rankData;
			// If "rankData" is absent, the own-union values stay as Clear left them, with id -1.
			// If "rankData" is present, 0 is passed as the id fallback instead.
			if( NetUtil.GetJsonParamJsonData( jdata, "rankData", out rankData, null ) && rankData != null )
			{
				NetUtil.GetJsonParamInt( rankData, "totalPoint", out m_UnionRankData.m_TotalPoint, 0 );
				NetUtil.GetJsonParamLong( rankData, "unionId", out m_UnionRankData.m_UnionId, 0 );
				NetUtil.GetJsonParamString( rankData, "unionName", out m_UnionRankData.m_UnionName, string.Empty );
			}
			string work_updateDt;
			// The before and after strings are replaced only when "updateDt" is present and
			// non-empty; otherwise they stay "---" and m_UpdateDt stays 0.
			if( NetUtil.GetJsonParamString( jdata, "updateDt", out work_updateDt, string.Empty ) && work_updateDt != string.Empty )
			{
				m_UpdateDt = UtilClock.ConvDateTime( work_updateDt, 0 );
				m_UpdateBeforeTime = UtilClock.ConvDateTimeString1( m_UpdateDt );
				// The "after" time is the parsed update time advanced by ADD_UPDATE_TIME through
				// UtilClock.AddDayTime, the same offset IsUpdateAfterTime uses.
				m_UpdateAfterTime = UtilClock.ConvDateTimeString1( UtilClock.AddDayTime( m_UpdateDt, ADD_UPDATE_TIME ) );
			}
			NetUtil.GetJsonParamInt( jdata, "arrivalTotalPoint", out m_TotalPoint, 0 );
		}
	
		//==================================================
		// ランキングリスト
		//==================================================
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "rankList", out ranklist, null ) && ranklist != null && ranklist.Count > 0 )
		{
			// An empty or missing "rankList" leaves the list null and the count 0. Otherwise one
			// CorpsRankData is built per JSON element, keeping the server's order.
			m_RankDataList = new CorpsRankData[ranklist.Count];
			m_RankDataListNum	= ranklist.Count;

			for( int idx=0; idx < ranklist.Count; idx++ )
			{
				m_RankDataList[idx] = new CorpsRankData();
				NetUtil.GetJsonParamInt(ranklist[idx], "rank", out m_RankDataList[idx].m_Rank, 0);
				NetUtil.GetJsonParamInt(ranklist[idx], "totalPoint", out m_RankDataList[idx].m_TotalPoint, 0);
				NetUtil.GetJsonParamLong(ranklist[idx], "unionId", out m_RankDataList[idx].m_UnionId, 0);
				NetUtil.GetJsonParamString(ranklist[idx], "unionName", out m_RankDataList[idx].m_UnionName, string.Empty);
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
	/// ユニオンIDに対応する順位取得
	/// </summary>
	/// <param name="unionId">ユニオンID</param>
	/// <returns>順位</returns>
	public int GetRankNo( long unionId )
	{
		// Scans the loaded rows and returns the rank of the first row whose union id matches; -1
		// means no list has been loaded or the union is not in it.
		if( m_RankDataList != null ){
			for( int idx=0; idx < m_RankDataList.Length; idx++ )
			{
				if( unionId == m_RankDataList[idx].m_UnionId )
				{
					return m_RankDataList[idx].m_Rank;
				}
			}
		}
		return -1;
	}


	/// <summary>
	/// 時刻が更新時刻を経過したか
	/// </summary>
	/// <returns>false:していない true:した</returns>
	public bool IsUpdateAfterTime()
	{
		// Returns true once the server clock reaches m_UpdateDt plus ADD_UPDATE_TIME, the same
		// moment whose text is in UpdateAfterTime.
		long work_serverTimeLong = ComUpdate.Instance.GetServerClockLong();
		// While m_UpdateDt is 0 (reset or no update time), this compares against the update time
		// computed from 0.
		if( work_serverTimeLong >= UtilClock.AddDayTime( m_UpdateDt, ADD_UPDATE_TIME ) )
		{
			return true;
		}
		return false;
	}
}
