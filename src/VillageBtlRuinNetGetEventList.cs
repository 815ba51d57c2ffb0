/*
 * Fetches the current event lists and keeps them in fixed pools of ten reusable entries each.
 * DoRequest clears every slot and both counts before the URL is set. DoDidSuccess then copies JSON
 * entry i into slot i and counts the slots it fills. Only slots below EventListNum or
 * ArrivalEventListNum hold data from the last response. The union helpers and each entry's period
 * checks compare stored date strings, converted by UtilClock, with the server clock from
 * ComUpdate. Because the same slot objects are cleared and refilled on every request, references
 * taken from EventList or ArrivalEventList change under the caller.
 */
using LitJson;

/// <summary>
/// One slot of the event list. Its fields keep the defaults set here, or by Clear, for any key the
/// response leaves out.
/// </summary>
public class CorpsEventData
{
	/// <summary>
	/// 0 equals eEventKind.FRIEND, so a cleared slot reads as a friend event until the response
	/// sets another kind.
	/// </summary>
	public int m_EventKind = 0; 
	/// <summary>
	/// -1 marks an empty slot and is the only value IsEventEnable treats as disabled.
	/// </summary>
	public int m_EventId = -1; 
	public string m_EventTitle = string.Empty; 
	public string m_EventDesc = string.Empty;
	public string m_StartDate = string.Empty;
	public string m_EndDate = string.Empty;
	public int m_ImageId = -1;
	public string m_RankEndDate = string.Empty;

	public int m_ComboNum = 0;
	public string m_ComboEndDt = string.Empty;
	public int m_ComboRate = 0;
	public int m_UnionNeedCount = 0;
	public int m_UnionSubdueCount = 0;

	public CorpsEventData(){}

	/// <summary>
	/// FRIEND is 0 and UNION is 1. These match the raw m_EventKind ints that IsPeriodUnionEvent
	/// compares. NUM is the count.
	/// </summary>
	public enum eEventKind
	{
		FRIEND,
		UNION,
		NUM,
	}

	/// <summary>
	/// Each read converts the stored string again, so the result follows any later change to the
	/// field.
	/// </summary>
	public long StartDate	{ get { return UtilClock.ConvDateTime(m_StartDate,0); } }
	public long EndDate		{ get { return UtilClock.ConvDateTime(m_EndDate,0); } }
	public long RankEndDate	{ get { return UtilClock.ConvDateTime(m_RankEndDate,0); } }

	/// <summary>
	/// Restores every field to its declared default. DoRequest uses this so stale data from a
	/// previous response can't survive into the next one.
	/// </summary>
	public void Clear()
	{
		m_EventKind = 0;
		m_EventId = -1;
		m_EventTitle = string.Empty;
		m_EventDesc = string.Empty;
		m_StartDate = string.Empty;
		m_EndDate = string.Empty;
		m_ImageId = -1;
		m_RankEndDate = string.Empty;
		m_ComboNum = 0;
		m_ComboEndDt = string.Empty;
		m_ComboRate = 0;
		m_UnionNeedCount = 0;
		m_UnionSubdueCount = 0;
	}

	public bool IsEventEnable()
	{
		if( m_EventId != -1 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True only for an enabled event whose end time is strictly after server time. When
	/// chkStartDateFg is true, the start time must also be at or before server time. With start
	/// 100, end 200: now 150 gives true, now 100 gives true, now 200 gives false, and now 50 gives
	/// false unless chkStartDateFg is false.
	/// </summary>
	public bool IsEventPeriod( bool chkStartDateFg = true )
	{
		if( IsEventEnable() )
		{
			// イベント終了日より現時間が過ぎていれば期間外
			long serverClock = ComUpdate.Instance.GetServerClockLong();
			long chkTime = UtilClock.ConvDateTime( m_EndDate, 0 );
			if( chkTime>serverClock )
			{
				// 開催日時から現時間が過ぎていること
				if( chkStartDateFg )
				{
					chkTime = UtilClock.ConvDateTime( m_StartDate, 0 );
					if( chkTime<=serverClock )
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns an empty string when there is no combo end date. Otherwise it turns that end time
	/// into a remaining-time string through ComRestDateTime.
	/// </summary>
	public string GetComboRestTime()
	{
		if( m_ComboEndDt != string.Empty )
		{
			long chkTime = UtilClock.ConvDateTime( m_ComboEndDt, 0 );
			string restTime = ComRestDateTime.GetDateTimeToRestDateTime3( chkTime, -1 );
			return restTime;
		}

		return string.Empty;
	}

	/// <summary>
	/// True while the combo end time is strictly after server time. An empty end-date string gives
	/// false without any conversion.
	/// </summary>
	public bool IsComboTime()
	{
		if( m_ComboEndDt != string.Empty )
		{
			long serverClock = ComUpdate.Instance.GetServerClockLong();
			long chkTime = UtilClock.ConvDateTime( m_ComboEndDt, 0 );

			if( chkTime>serverClock )
			{
				return true;
			}
		}

		return false;
	}
}

/// <summary>
/// One slot of the arrival event list. It keeps the same -1 empty-slot rule and the same period
/// test as CorpsEventData, but uses its own date fields.
/// </summary>
public class CorpsArrivalEventData
{
	public int m_EventId = -1;
	public string m_EventTitle = string.Empty; 
	public string m_EventDesc = string.Empty;
	public string m_EventStartDate = string.Empty;
	public string m_EventEndDate = string.Empty;
	public string m_ArrivalEndDate = string.Empty;
	public int m_TotalPoint = 0;

	public CorpsArrivalEventData(){}

	public long StartDate	{ get { return UtilClock.ConvDateTime(m_EventStartDate,0); } }
	public long EndDate		{ get { return UtilClock.ConvDateTime(m_EventEndDate,0); } }
	public long ArrivalEndDate	{ get { return UtilClock.ConvDateTime(m_ArrivalEndDate,0); } }

	public void Clear()
	{
		m_EventId = -1;
		m_EventTitle = string.Empty;
		m_EventDesc = string.Empty;
		m_EventStartDate = string.Empty;
		m_EventEndDate = string.Empty;
		m_ArrivalEndDate = string.Empty;
		m_TotalPoint = 0;
	}

	public bool IsEventEnable()
	{
		if( m_EventId != -1 )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same rule as CorpsEventData.IsEventPeriod: the end must be strictly after server time, and
	/// when checked, the start must be at or before it.
	/// </summary>
	public bool IsEventPeriod( bool chkStartDateFg = true )
	{
		if( IsEventEnable() )
		{
			// イベント終了日より現時間が過ぎていれば期間外
			long serverClock = ComUpdate.Instance.GetServerClockLong();
			long chkTime = UtilClock.ConvDateTime( m_EventEndDate, 0 );
			if( chkTime>serverClock )
			{
				// 開催日時から現時間が過ぎていること
				if( chkStartDateFg )
				{
					chkTime = UtilClock.ConvDateTime( m_EventStartDate, 0 );
					if( chkTime<=serverClock )
					{
						return true;
					}
				}
				else
				{
					return true;
				}
			}
		}

		return false;
	}
}

/// <summary>
/// Fetches both event lists and keeps them in fixed arrays that are filled in place and reused
/// across requests.
/// </summary>
public class VillageBtlRuinNetGetEventList : NetBase
{
	/// <summary>
	/// Capacity of each pool. Response entries past the tenth are dropped.
	/// </summary>
	private const int EVENT_MAX = 10;
	private CorpsEventData[] m_CorpsEventDataList;
	private int m_CorpsEventDataNum;
	private CorpsArrivalEventData[] m_CorpsArrivalEventDataList;
	private int m_CorpsArrivalEventDataNum;

// コンストラクタ
	public VillageBtlRuinNetGetEventList()
	{
		// Every slot is allocated once here. Later requests only Clear and refill them, so no slot
		// is ever null.
		m_CorpsEventDataList = new CorpsEventData[EVENT_MAX];
		for( int i=0; i<m_CorpsEventDataList.Length; i++ )
		{
			m_CorpsEventDataList[i] = new CorpsEventData();
		}
		m_CorpsArrivalEventDataList = new CorpsArrivalEventData[EVENT_MAX];
		for( int i=0; i<m_CorpsArrivalEventDataList.Length; i++ )
		{
			m_CorpsArrivalEventDataList[i] = new CorpsArrivalEventData();
		}
	}
	/// <summary>
	/// Returns the whole backing array, empty slots included. Callers must stop at EventListNum.
	/// </summary>
	public CorpsEventData[] EventList { get{ return m_CorpsEventDataList; } }
	public int EventListNum
	{
		get { return m_CorpsEventDataNum; }
		set { m_CorpsEventDataNum = value; }
	}
	public CorpsArrivalEventData[] ArrivalEventList { get{ return m_CorpsArrivalEventDataList; } }
	public int ArrivalEventListNum
	{
		get { return m_CorpsArrivalEventDataNum; }
		set { m_CorpsArrivalEventDataNum = value; }
	}

	//--------------------------------------------------------------
	/*
	 * @brief リクエスト生成前に通る
	 */
	protected override void DoRequest(params object[] args)
	{
		// リスト初期化
		for( int i=0; i<EventList.Length; i++ )
		{
			// Clearing before the call means a response that omits a list, or sends a shorter one,
			// leaves empty slots rather than old data.
			EventList[i].Clear();
		}
		EventListNum = 0;

		for( int i=0; i<ArrivalEventList.Length; i++ )
		{
			ArrivalEventList[i].Clear();
		}
		ArrivalEventListNum = 0;

		// URL
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/getFindEventList" );
	}

	//--------------------------------------------------------------
	/*
	 * @brief Http通信成功時に通る
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
		// strCat and intCat are shared scratch outputs. Each value is stored only when its
		// GetJsonParam call returns true.
		JsonData evlist_json;
		string strCat = string.Empty;
		int intCat = 0;
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "eventList", out evlist_json, null ) )
		{
			if( evlist_json!=null && evlist_json.Count>0 )
			{
				for( int i=0; i<evlist_json.Count; i++ )
				{
					// Stops at the pool size, so EventListNum never exceeds ten.
					if( EventList.Length<=i )
					{
						break;
					}

					JsonData evjson = evlist_json[i];
					// A missing or unreadable key leaves the cleared default. For example, without
					// eventId the slot keeps -1 and IsEventEnable reports false.
					if( NetUtil.GetJsonParamInt( evjson, "eventKind", out intCat, 0 ) )
					{
						EventList[i].m_EventKind = intCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "eventId", out intCat, 0 ) )
					{
						EventList[i].m_EventId = intCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "eventName", out strCat, string.Empty ) )
					{
						EventList[i].m_EventTitle = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "eventContent", out strCat, string.Empty ) )
					{
						EventList[i].m_EventDesc = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "startDt", out strCat, string.Empty ) )
					{
						EventList[i].m_StartDate = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "endDt", out strCat, string.Empty ) )
					{
						EventList[i].m_EndDate = strCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "imageId", out intCat, 0 ) )
					{
						EventList[i].m_ImageId = intCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "rankEndDt", out strCat, string.Empty ) )
					{
						EventList[i].m_RankEndDate = strCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "combo", out intCat, 0 ) )
					{
						EventList[i].m_ComboNum = intCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "comboEndDt", out strCat, string.Empty ) )
					{
						EventList[i].m_ComboEndDt = strCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "comboRate", out intCat, 0 ) )
					{
						EventList[i].m_ComboRate = intCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "unionNeedCount", out intCat, 0 ) )
					{
						EventList[i].m_UnionNeedCount = intCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "unionSubdueCount", out intCat, 0 ) )
					{
						EventList[i].m_UnionSubdueCount = intCat;
					}

					// Counts every copied entry, even one missing all its keys, so slots below the
					// count can still be disabled.
					EventListNum ++;
				}
			}
		}

		// Parsed the same way as eventList but into the arrival pool. startDt and endDt fill the
		// separately named start and end fields.
		if( NetUtil.GetJsonParamJsonDataArray( jdata, "arrivalEventList", out evlist_json, null ) )
		{
			if( evlist_json!=null && evlist_json.Count>0 )
			{
				for( int i=0; i<evlist_json.Count; i++ )
				{
					// Same ten-entry cap as the main list.
					if( ArrivalEventList.Length<=i )
					{
						break;
					}

					JsonData evjson = evlist_json[i];
					if( NetUtil.GetJsonParamInt( evjson, "arrivalEventId", out intCat, 0 ) )
					{
						ArrivalEventList[i].m_EventId = intCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "arrivalEventName", out strCat, string.Empty ) )
					{
						ArrivalEventList[i].m_EventTitle = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "arrivalEventContent", out strCat, string.Empty ) )
					{
						ArrivalEventList[i].m_EventDesc = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "startDt", out strCat, string.Empty ) )
					{
						ArrivalEventList[i].m_EventStartDate = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "endDt", out strCat, string.Empty ) )
					{
						ArrivalEventList[i].m_EventEndDate = strCat;
					}
					if( NetUtil.GetJsonParamString( evjson, "arrivalEndDt", out strCat, string.Empty ) )
					{
						ArrivalEventList[i].m_ArrivalEndDate = strCat;
					}
					if( NetUtil.GetJsonParamInt( evjson, "totalPoint", out intCat, 0 ) )
					{
						ArrivalEventList[i].m_TotalPoint = intCat;
					}

					// As above, the count advances for every entry copied, whatever keys it held.
					ArrivalEventListNum ++;
				}
			}
		}
	}
	
	//--------------------------------------------------------------
	/*
	 * @brief Http通信のResult=1の時に呼ばれる
	 */
	protected override void DoDidError(JsonData jdata)
	{
		// エラーが出た時の処理
	}
	
	//--------------------------------------------------------------
	/*
	 * @brief Http通信失敗時に通る
	 */
	protected override void DoDidFailure()
	{
		// 通信失敗時の処理
	}

	/// <summary>
	/// Checks only kind and end date, with no start-date or eventId test, so an ongoing union event
	/// that hasn't started yet also counts. It is true exactly when GetPeriodUnionEventData would
	/// find an entry at the same server time.
	/// </summary>
	public bool IsPeriodUnionEvent()
	{
		long serverClock = ComUpdate.Instance.GetServerClockLong();
		long chkTime = 0;
		for( int i=0; i<EventListNum; i++ )
		{
			if( EventList[i].m_EventKind==(int)CorpsEventData.eEventKind.UNION )
			{
				chkTime = UtilClock.ConvDateTime( EventList[i].m_EndDate, 0 );
				if( chkTime>serverClock )
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the first union slot in list order whose end time is still after server time, or
	/// null if none. The returned object is a pooled slot that the next request clears.
	/// </summary>
	public CorpsEventData GetPeriodUnionEventData()
	{
		long serverClock = ComUpdate.Instance.GetServerClockLong();
		long chkTime = 0;
		for( int i=0; i<EventListNum; i++ )
		{
			if( EventList[i].m_EventKind==(int)CorpsEventData.eEventKind.UNION )
			{
				chkTime = UtilClock.ConvDateTime( EventList[i].m_EndDate, 0 );
				if( chkTime>serverClock )
				{
					return EventList[i];
				}
			}
		}

		return null;
	}
}
