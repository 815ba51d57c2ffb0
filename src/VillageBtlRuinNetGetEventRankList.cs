/// <summary>
/// Fetches an event ranking for unions and holds each union's entry as a CorpsEventRankData.
/// DoRequest clears earlier results, picks the near-ranking or top-10 endpoint from args[0] and
/// sends args[1] as eventId. DoDidSuccess fills the update-time strings, the caller's own union
/// entry (only when m_RankingType is NEAR) and the ranked list. GetUnionRank then looks a union up
/// in that list.
/// </summary>
public class CorpsEventRankData
{ 
	public long m_UnionId = -1;
	public string m_UnionName = string.Empty;
	public int m_Rank = 0;					// 電文返りで入る
	public int m_TotalPoint = 0;
	public long m_UpdateDt = 0;

	public CorpsEventRankData()
	{
	}
	public void Clear()
	{		
		m_Rank = 0;
		m_TotalPoint = 0;
		m_UnionId = -1;
		m_UpdateDt = 0;
		// The name is set to message text rather than left empty, so an entry that gets no name
		// from the server shows that text.
		m_UnionName = ComMessage.GetText( ComMessage.eMesData.COMMON, 822 );
	}
}

public class VillageBtlRuinNetGetEventRankList : NetBase
{
	/// <summary>
	/// Added to the parsed update time by UtilClock.AddDayTime to build UpdateAfterTime.
	/// </summary>
	private const long ADD_UPDATE_TIME = 1500;

	private CorpsEventRankData m_EventRankData;
	/// <summary>
	/// Null until a successful response carries a non-empty rankList; an empty list leaves it null
	/// with a count of 0.
	/// </summary>
	private CorpsEventRankData[] m_EventRankDataList = null;
	private int m_EventRankDataListNum = 0;

	private eReqGetRank m_RankingType;
	
	//================================================================
	// 変数
	//================================================================
 
	// 更新時間
	private string m_UpdateBeforeTime = string.Empty;	
	private string m_UpdateAfterTime = string.Empty;	

	//=========================================================================================
	// 公開メソッド
	//=========================================================================================
	public VillageBtlRuinNetGetEventRankList() : base()
	{
		m_EventRankData = new CorpsEventRankData();
	}
	public long UnionId{ get{ return m_EventRankData.m_UnionId; } }
	public string UnionName{ get{ return m_EventRankData.m_UnionName; } }
	public CorpsEventRankData UnionRankData{ get { return m_EventRankData; } }
	public CorpsEventRankData[] EventRankList { get { return m_EventRankDataList; } }
	public int EventRankListNum { get { return m_EventRankDataListNum; } }

	public string UpdateBeforeTime { get { return m_UpdateBeforeTime; } }
	public string UpdateAfterTime { get { return m_UpdateAfterTime; } }

	protected override void DoRequest( params object[] args )
	{
		// Results are reset before each request, so a failed or error response leaves the empty
		// state rather than the old data.
		m_EventRankData.Clear();
		m_EventRankDataList = null;
		m_EventRankDataListNum = 0;

		if ((int)args[0] == (int)eReqGetRank.NEAR)
		{
			SetAction(HttpAdrData.GetCommonUrl() + "findRaid/getFindRankList");

		}
		else
		{
			SetAction(HttpAdrData.GetCommonUrl() + "findRaid/getFindRankTop10List");
		}
		AddParam("eventId", (int)args[1]); 
		
	}
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{

		m_EventRankData.m_UpdateDt = 0;
		// "---" stays in both strings when updateDt is missing or empty.
		m_UpdateBeforeTime = "---";
		m_UpdateAfterTime = "---";
		if (NetUtil.ChkJsonArray(jdata, "updateDt") == true)
		{
			string ss = NetUtil.GetJsonString(jdata, "updateDt", null);
			if (ss != null && ss != string.Empty)
			{
				m_EventRankData.m_UpdateDt = UtilClock.ConvDateTime(ss, 0);
				m_UpdateBeforeTime = UtilClock.ConvDateTimeString1(m_EventRankData.m_UpdateDt);
				// Both strings use the same format; the after time is the update time moved on by
				// ADD_UPDATE_TIME.
				m_UpdateAfterTime = UtilClock.ConvDateTimeString1(UtilClock.AddDayTime(m_EventRankData.m_UpdateDt, VillageBtlRuinNetGetEventRankList.ADD_UPDATE_TIME));
			}		
		}

		// 自分のランキング
		LitJson.JsonData rankJson = NetUtil.GetJsonObject(jdata, "rankData");

		// An empty totalPoint string gives 0 points instead of a parse.
		if (rankJson != null && m_RankingType == eReqGetRank.NEAR)
		{
			if(NetUtil.GetJsonString(rankJson, "totalPoint", null).Length > 0) {
				m_EventRankData.m_TotalPoint = int.Parse(NetUtil.GetJsonString(rankJson, "totalPoint", null));
			}else{
				m_EventRankData.m_TotalPoint = 0; 
			}
			m_EventRankData.m_UnionId = long.Parse(NetUtil.GetJsonString(rankJson, "unionId", null));
			
			// A union id of -1 keeps the name Clear set.
			if (m_EventRankData.m_UnionId != -1)
			{ 
				m_EventRankData.m_UnionName = NetUtil.GetJsonString(rankJson, "unionName", null);
			}
		}
 
		rankJson = NetUtil.GetJsonArray( jdata, "rankList" );

		if ((rankJson != null) && (rankJson.Count > 0))
		{
			// The array is sized to the JSON count, and every entry's rank, points and id are
			// parsed with int.Parse or long.Parse.
			m_EventRankDataList = new CorpsEventRankData[rankJson.Count];
			m_EventRankDataListNum = rankJson.Count;
			for(int i=0; i<rankJson.Count;i++)
			{
				m_EventRankDataList[i] = new CorpsEventRankData();
				m_EventRankDataList[i].m_Rank = int.Parse(NetUtil.GetJsonString( rankJson[i], "rank", null ));
				m_EventRankDataList[i].m_TotalPoint = int.Parse(NetUtil.GetJsonString( rankJson[i], "totalPoint", null ));
				m_EventRankDataList[i].m_UnionId = long.Parse(NetUtil.GetJsonString( rankJson[i], "unionId", null ));
				m_EventRankDataList[i].m_UnionName = NetUtil.GetJsonString( rankJson[i], "unionName", null );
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
	/// Linear search that returns the first matching entry's rank; -1 when the list is null or no
	/// entry has that union id.
	/// </summary>
	public int GetUnionRank( long unionId )
	{
		if (m_EventRankDataList != null)
		{
			for (int i = 0; i < m_EventRankDataList.Length; ++i )
			{
				if (unionId == m_EventRankDataList[i].m_UnionId)
				{
					return m_EventRankDataList[i].m_Rank;
				}
			}
		}
		return -1 ;
	}
	
	public enum eReqGetRank
	{
		NEAR	= 0,
		TOP10	= 1,

	};

}
