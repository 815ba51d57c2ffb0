/*
 * Requests the entries of one achievement folder by folder id and turns the achieveFolderDtlList
 * JSON array into VillageAchieveFolderDtlData objects, each with its own ComRewardData array.
 * DoRequest builds the call from args[0]. DoDidSuccess first resets m_List and m_ListNum and then
 * refills both, so the query methods give meaningful results only after a successful response.
 * Those methods index m_List by position, and the two counters scan only up to m_ListNum.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class VillageAchieveNetGetFolderDtlList : NetBase
{	// フォルダー内詳細一覧取得

	/// <summary>
	/// Key under which args[0] is sent as the folder id.
	/// </summary>
	private const string REQ_PARAM_01 = "folderId";
	
	// Get/Set

	private VillageAchieveFolderDtlData[] m_List = null;
	public	VillageAchieveFolderDtlData[] List { get{ return m_List; } set{ m_List = value; } }

	/// <summary>
	/// Count of entries parsed in DoDidSuccess; after a full parse it equals m_List.Length, and it
	/// is 0 when the array is absent.
	/// </summary>
	private int m_ListNum = 0;
	public	int ListNum { get{ return m_ListNum; } set{ m_ListNum = value; } }

	// コンストラクタ

	public VillageAchieveNetGetFolderDtlList() {
	}

	// 送受信

	protected override void DoRequest(params object[] args) {
		SetAction(HttpAdrData.GetCommonUrl() + "Achieve/getAchieveFolderDtlList");
		// This is an unboxing cast, so args[0] must be a boxed int; a boxed long or any other type
		// throws InvalidCastException.
		AddParam(REQ_PARAM_01, (int)args[0]);
	}
	
	protected override void DoDidSuccess (JsonData jdata) {
		// The reset means a reply without achieveFolderDtlList leaves List null and ListNum 0
		// instead of keeping stale entries.
		m_List = null;
		m_ListNum = 0;
	
		// =========================================================================
		JsonData data_jd;
		if(NetUtil.GetJsonParamJsonDataArray(jdata, "achieveFolderDtlList", out data_jd, null) == true) {
			// A present but empty array yields a zero-length array, not null.
			m_List = new VillageAchieveFolderDtlData[data_jd.Count];
			for(int ii = 0; ii < data_jd.Count; ii++) {
				m_List[ii] = new VillageAchieveFolderDtlData();
				// Clear sets the baseline values, and a field whose key is missing keeps them,
				// because each assignment below runs only when its lookup returns true.
				m_List[ii].Clear();

				// =========================================================================
				long wk_l;
				if(NetUtil.GetJsonParamLong(data_jd[ii], "userAchieveId", out wk_l, -1L) == true) {
					m_List[ii].m_UserAchieveId = wk_l;
				}
				
				string wk;
				if(NetUtil.GetJsonParamString(data_jd[ii], "achieveName", out wk, string.Empty) == true) {
					m_List[ii].m_AchieveName = wk;
				}
				if(NetUtil.GetJsonParamString(data_jd[ii], "achieveContent", out wk, string.Empty) == true) {
					m_List[ii].m_AchieveDesc = wk;
				}

				if(NetUtil.GetJsonParamString(data_jd[ii], "startDt", out wk, string.Empty) == true) {
					// An empty date string is skipped, so the field keeps the value that Clear
					// gave it.
					if(wk != string.Empty) {
						m_List[ii].m_StartDt = UtilClock.ConvDateTime(wk, 0);
					}
				}
				if(NetUtil.GetJsonParamString(data_jd[ii], "endDt", out wk, string.Empty) == true) {
					if(wk != string.Empty) {
						m_List[ii].m_EndDt = UtilClock.ConvDateTime(wk, 0);
					}
				}

				if(NetUtil.GetJsonParamLong(data_jd[ii], "targetCount", out wk_l, -1L) == true) {
					m_List[ii].m_TargetCount = wk_l;
				}
				if(NetUtil.GetJsonParamLong(data_jd[ii], "qualityCount", out wk_l, -1L) == true) {
					m_List[ii].m_QualityCount = wk_l;
				}

				int wk_i;
				if(NetUtil.GetJsonParamInt(data_jd[ii], "achieveTarget", out wk_i, 0) == true) {
					m_List[ii].m_AchieveTarget = wk_i;
				}

				if(NetUtil.GetJsonParamInt(data_jd[ii], "achieveFlg", out wk_i, 0) == true) {
					// Any nonzero value counts as achieved; for example, 2 gives true.
					m_List[ii].m_AchieveFlg = (wk_i == 0) ? false : true;
				}
				if(NetUtil.GetJsonParamInt(data_jd[ii], "rewardFlg", out wk_i, -1) == true) {
					m_List[ii].m_RewardFg = wk_i;
				}

				JsonData wk_data_jd;
				// When rewardList is absent, m_RewardList is left as Clear set it.
				if(NetUtil.GetJsonParamJsonDataArray(data_jd[ii], "rewardList", out wk_data_jd, null) == true) {
					m_List[ii].m_RewardList = new ComRewardData[wk_data_jd.Count];
					for(int jj = 0; jj < wk_data_jd.Count; jj++) {
						m_List[ii].m_RewardList[jj] = new ComRewardData();
						
						int wk_i0;
						if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "rewardKind", out wk_i0, -1) == true) {
						}
						
						int wk_i1;
						if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "rewardValue", out wk_i1, -1) == true) {
						}
						
						int wk_i2;
						if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "rewardCount", out wk_i2, -1) == true) {
						}

						// The three values are passed whether or not each lookup returned true, so
						// they hold whatever GetJsonParamInt assigned to the out variables.
						m_List[ii].m_RewardList[jj].SetData(wk_i0, wk_i1, wk_i2);

						// =========================================================================
						if(m_List[ii].m_RewardList[jj].IsRewardWeapon()) {
							int wk_i3;
							// The last argument of each lookup here is the fallback passed to
							// NetUtil: 99, 0, 1, 1, 1 and 1 in turn.
							if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "levelMax", out wk_i3, 99) == true) {
							}

							int wk_i4;
							if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "initRank", out wk_i4, 0) == true) {
							}
							
							int wk_i5;
							if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "initLevel", out wk_i5, 1) == true) {
							}
							
							int wk_i6;
							if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "skillLevel1", out wk_i6, 1) == true) {
							}
							
							int wk_i7;
							if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "skillLevel2", out wk_i7, 1) == true) {
							}

							int wk_i8;
							if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "skillLevel3", out wk_i8, 1) == true) {
							}

							m_List[ii].m_RewardList[jj].SetSubDataForWeapon(wk_i3, wk_i4, wk_i5, wk_i6, wk_i7, wk_i8);
						}
					}
				}
				// This is incremented once per element, so after the loop it equals data_jd.Count.
				m_ListNum ++;
			}
		}
	}

	protected override void DoDidError (JsonData jdata) {
	}
	
	protected override void DoDidFailure () {
	}
	
	// =========================================================================
	public int GetAchieveCount()
	{
		int count = 0;

		// The loop is bounded by m_ListNum, so when m_List is null the count is 0 and m_List is
		// never dereferenced.
		for(int ii = 0;ii < m_ListNum;ii++) {
			if(m_List[ii].IsAchievement() == true) {
				count++;
			}
		}

		return count;
	}

	public int GetRewardCount()
	{
		int count = 0;

		for(int ii = 0;ii < m_ListNum;ii++) {
			if(m_List[ii].IsRewardRecv() == true) {
				count++;
			}
		}

		return count;
	}
	
	/// <summary>
	/// Returns the entry's user achievement id only when the entry has a reward array, and -1
	/// otherwise. An out-of-range index throws IndexOutOfRangeException, and a null m_List throws
	/// NullReferenceException.
	/// </summary>
	public long GetAchieveUserAchieveId(int achieveListNo)
	{
		if(m_List[achieveListNo].m_RewardList != null) {
			return m_List[achieveListNo].m_UserAchieveId;
		}
		return -1L;
	}
	
	public int GetAchieveRewardCount(int achieveListNo)
	{
		if(m_List[achieveListNo].m_RewardList != null) {
			return m_List[achieveListNo].m_RewardList.Length;
		}
		return 0;
	}
	
	/// <summary>
	/// rewardNo defaults to the first reward, and it is not bounds-checked against the array
	/// length.
	/// </summary>
	public ComRewardData GetAchieveRewardData(int achieveListNo, int rewardNo = 0)
	{
		if(m_List[achieveListNo].m_RewardList != null) {
			return m_List[achieveListNo].m_RewardList[rewardNo];
		}
		return null;
	}
	
	public ComRewardData[] GetAchieveRewardList(int achieveListNo)
	{
		if(m_List[achieveListNo].m_RewardList != null) {
			return m_List[achieveListNo].m_RewardList;
		}
		return null;
	}
	
	public bool IsAchieveRewardGetLimitOver(int achieveListNo)
	{
		if(m_List[achieveListNo].IsRewardGetLimitOver() == true) {
			return true;
		}
		return false;
	}
}
