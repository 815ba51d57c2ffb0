/*
 * Claims the reward of one user achievement and reads two arrays from the reply. rewardList
 * becomes ComRewardData entries, and achieveList becomes refreshed VillageAchieveGroupData, parsed
 * by the same steps as VillageAchieveNetGetGroupList. The two arrays are handled independently:
 * each is reset before parsing, so a reply lacking one leaves that list null and its count 0.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class VillageAchieveNetGetReward : NetBase
{	// 報酬受け取り
	/// <summary>
	/// Key under which args[0] is sent as the user achievement id.
	/// </summary>
	private const string REQ_PARAM_01 = "userAchieveId";
	
	// Get/Set

	private ComRewardData[] m_List = null;
	public	ComRewardData[] List { get{ return m_List; } set{ m_List = value; } }

	private int m_ListNum = 0;
	public	int ListNum { get{ return m_ListNum; } set{ m_ListNum = value; } }

	private VillageAchieveGroupData[] m_GroupList = null;
	public	VillageAchieveGroupData[] GroupList { get{ return m_GroupList; } set{ m_GroupList = value; } }

	private int m_GroupListNum = 0;
	public	int GroupListNum { get{ return m_GroupListNum; } set{ m_GroupListNum = value; } }

	// コンストラクタ

	public VillageAchieveNetGetReward() {
	}

	// 送受信
	protected override void DoRequest(params object[] args) {
		SetAction(HttpAdrData.GetCommonUrl() + "Achieve/getAchieveReward");
		// This is an unboxing cast, so args[0] must be a boxed long; a boxed int throws
		// InvalidCastException.
		AddParam(REQ_PARAM_01, (long)args[0]);
	}

	protected override void DoDidSuccess (JsonData jdata) {
		// 報酬情報です。
		m_List = null;
		m_ListNum = 0;
		JsonData data_jd;
		if(NetUtil.GetJsonParamJsonDataArray(jdata, "rewardList", out data_jd, null) == true) {
			// A present but empty rewardList yields a zero-length array, while an empty
			// achieveList below leaves GroupList null.
			m_List = new ComRewardData[data_jd.Count];
			for(int ii = 0; ii < data_jd.Count; ii++) {
				m_List[ii] = new ComRewardData();
				
				int wk_i0;
				if(NetUtil.GetJsonParamInt(data_jd[ii], "rewardKind", out wk_i0, -1) == true) {
				}
				
				int wk_i1;
				if(NetUtil.GetJsonParamInt(data_jd[ii], "rewardValue", out wk_i1, -1) == true) {
				}
				
				int wk_i2;
				if(NetUtil.GetJsonParamInt(data_jd[ii], "rewardCount", out wk_i2, -1) == true) {
				}

				// The three values are passed whether or not each lookup returned true.
				m_List[ii].SetData(wk_i0, wk_i1, wk_i2);
				m_ListNum ++;
			}
		}

		// =========================================================================
		// 情報取り直し
		m_GroupList = null;
		m_GroupListNum = 0;
		// data_jd is reused here, and the out argument overwrites the reward array reference.
		if(NetUtil.GetJsonParamJsonDataArray(jdata, "achieveList", out data_jd, null) == true) {
			if(data_jd.Count > 0) {
				// GroupList is allocated only for a non-empty array; otherwise it stays null from
				// the reset above.
				m_GroupList = new VillageAchieveGroupData[data_jd.Count];
				for(int ii = 0; ii < data_jd.Count; ii++) {
					m_GroupList[ii] = new VillageAchieveGroupData();
					m_GroupList[ii].Clear();	
					
					// =========================================================================
					int wk_i;
					if(NetUtil.GetJsonParamInt(data_jd[ii], "achieveKbn", out wk_i, -1) == true) {
						// The server value is cast to eTYPE without a range check.
						m_GroupList[ii].m_Type = (VillageAchieveGroupData.eTYPE)wk_i;
					}

					if(NetUtil.GetJsonParamInt(data_jd[ii], "totalAchieveCount", out wk_i, -1) == true) {
						m_GroupList[ii].m_TotalAchieveCount = wk_i;
					}

					// =========================================================================
					JsonData wk_data_jd;
					if(NetUtil.GetJsonParamJsonDataArray(data_jd[ii], "achieveFolderList", out wk_data_jd, null) == true) {
						if(wk_data_jd.Count > 0) {
							m_GroupList[ii].m_FolderList = new VillageAchieveFolderData[wk_data_jd.Count];
							for(int jj = 0; jj < wk_data_jd.Count; jj++) {
								m_GroupList[ii].m_FolderList[jj] = new VillageAchieveFolderData();
								// Clear(jj) stores the folder's index and sets the id to -1 until
								// folderId is read.
								m_GroupList[ii].m_FolderList[jj].Clear(jj);	

								// =========================================================================
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "folderId", out wk_i, -1) == true) {
									m_GroupList[ii].m_FolderList[jj].m_Id = wk_i;
								}

								// =========================================================================
								string wk_s;
								if(NetUtil.GetJsonParamString(wk_data_jd[jj], "folderName", out wk_s, string.Empty) == true) {
									m_GroupList[ii].m_FolderList[jj].m_Name = wk_s;
								}
								// =========================================================================
								int wk_i0;
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "totalCount", out wk_i0, -1) == true) {
									m_GroupList[ii].m_FolderList[jj].m_TotalCount = wk_i0;
								}

								// =========================================================================
								int wk_i1;
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "achieveCount", out wk_i1, -1) == true) {
									m_GroupList[ii].m_FolderList[jj].m_AchieveCount = wk_i1;
								}

								// =========================================================================
								int wk_i2;
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "rewardCount", out wk_i2, -1) == true) {
									m_GroupList[ii].m_FolderList[jj].m_RewardCount = wk_i2;
								}
							}
						}
					}

					// Counts every group, so after the loop this equals m_GroupList.Length.
					m_GroupListNum++;
				}
			}
		}
	}
	
	protected override void DoDidError (JsonData jdata) {
	}
	
	protected override void DoDidFailure () {
	}
}
