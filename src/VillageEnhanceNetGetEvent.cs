///------------------------------------------------------------
/// <summary>
/// 武器進化の確率アップイベント
///  ---module cmm_weprankevent_001---
/// </summary>
///------------------------------------------------------------
public class VillageEnhanceRankEventData
{
	/// <summary>
	/// ALL is 1, so TYPE is 2 and ID is 3; EventKind casts the raw m_EventKind from the server
	/// without any range check.
	/// </summary>
	public enum eEventKind
	{
		ALL	= 1,
		TYPE,			// 武器種別
		ID,				// 武器ID

		NUM,
	}
	public VillageEnhanceRankEventData()
	{
		Clear();
	}
	public int m_EventId;
	/// <summary>
	/// Start and end hold values from UtilClock.ConvDateTime and are compared with the server clock
	/// in GetRankEvent; each stays 0 when its field is missing or empty.
	/// </summary>
	public long m_StartDt;
	public long m_EndDt;
	public int m_EventKind;
	public eEventKind EventKind {
		get { return (eEventKind)m_EventKind; }
	}
	public int m_AddValue;
	/// <summary>
	/// Holds weapon kinds or weapon ids, depending on the event kind; it is null when the server
	/// list is absent or empty.
	/// </summary>
	public int[] m_TargetValueList;
	public void Clear()
	{
		m_EventId = -1;
		m_StartDt = 0;
		m_EndDt = 0;
		m_EventKind = (int)eEventKind.ALL;
		m_AddValue = 0;
		m_TargetValueList = null;
	}
	/// <summary>
	/// Linear search that returns false for a null list. It does not look at the event kind, and
	/// IsWeaponIdCheck runs the same test, so the caller picks which one to call from EventKind.
	/// </summary>
	public bool IsWeaponKindCheck(int kind)
	{
		if (m_TargetValueList != null) {
			for (int i = 0; i < m_TargetValueList.Length; i++) {
				if (m_TargetValueList[i] == kind) {
					return true;
				}
			}
		}
		return false;
	}

	public bool IsWeaponIdCheck(int id)
	{
		if (m_TargetValueList != null) {
			for (int i = 0; i < m_TargetValueList.Length; i++) {
				if (m_TargetValueList[i] == id) {
					return true;
				}
			}
		}
		return false;
	}
}
///------------------------------------------------------------
/// <summary>
/// 武器進化の確率アップイベント
///  ---module cmm_weprankevent_001---
/// </summary>
///------------------------------------------------------------
public class VillageEnhanceNetGetEvent : NetBase
{
	VillageEnhanceRankEventData m_RankEventData = null;
	public VillageEnhanceRankEventData RankEventData {
		get { return m_RankEventData; }
	}
	public VillageEnhanceNetGetEvent()
	{}
	protected override void DoRequest(params object[] args)
	{
		// Cleared before each request, so an error or failure leaves no event from an earlier
		// call.
		m_RankEventData = null;
		SetAction(HttpAdrData.GetCommonUrl() + "weapon/getWeaponEvent");
	}
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		LitJson.JsonData eventData;
		// If weaponRankEvent is missing or null, the data stays null and GetRankEvent returns
		// null.
		if (NetUtil.GetJsonParamJsonData(jdata, "weaponRankEvent", out eventData) &&
			eventData != null) {
			m_RankEventData = new VillageEnhanceRankEventData();
			NetUtil.GetJsonParamInt(eventData, "weaponRankEventId", out m_RankEventData.m_EventId);
			string dtStr;
			if (NetUtil.GetJsonParamString(eventData, "startDt", out dtStr) && dtStr != string.Empty) {
				m_RankEventData.m_StartDt = UtilClock.ConvDateTime(dtStr);
			}
			if (NetUtil.GetJsonParamString(eventData, "endDt", out dtStr) && dtStr != string.Empty) {
				m_RankEventData.m_EndDt = UtilClock.ConvDateTime(dtStr);
			}
			NetUtil.GetJsonParamInt(eventData, "weaponRankKbn", out m_RankEventData.m_EventKind);
			NetUtil.GetJsonParamInt(eventData, "value", out m_RankEventData.m_AddValue);

			LitJson.JsonData targetList;
			// The array is only allocated for a non-empty list, so a zero-length list leaves
			// m_TargetValueList null; slot i takes the targetValue of entry i.
			if (NetUtil.GetJsonParamJsonDataArray(eventData, "weaponRankEventDtlList", out targetList) &&
				targetList != null && targetList.Count > 0) {
				m_RankEventData.m_TargetValueList = new int[targetList.Count];
				for (int i = 0; i < targetList.Count; i++) {
					NetUtil.GetJsonParamInt(targetList[i], "targetValue", out m_RankEventData.m_TargetValueList[i]);
				}
			}
		}
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}

	/// <summary>
	/// Returns the event only while the server clock lies between start and end, both inclusive. A
	/// missing end date leaves m_EndDt at 0, which fails the upper bound for any later clock value.
	/// </summary>
	public VillageEnhanceRankEventData GetRankEvent()
	{
		if (m_RankEventData != null) {
			long currentTime = ComUpdate.Instance.GetServerClockLong();
			if (currentTime >= m_RankEventData.m_StartDt && currentTime <= m_RankEventData.m_EndDt) {
				return m_RankEventData;
			}
		}
		return null;
	}
}
