/*
 * Holds the achievement summary grouped by type and then by folder. VillageAchieveNetGetGroupList
 * fetches it and parses achieveList into VillageAchieveGroupData entries, each holding a
 * VillageAchieveFolderData array with per-folder total, achieved and claimed counts. The lookups
 * by type use the first group whose m_Type matches. IsChangeAchiveCheck compares the held list
 * with another list of the same shape, such as VillageAchieveNetGetReward.GroupList, to tell
 * whether the summary changed.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class VillageAchieveFolderData {
	public int		m_Id;
	public string	m_Name;
	public int		m_TotalCount;
	public int		m_AchieveCount;
	public int		m_RewardCount;
	/// <summary>
	/// Position of this folder within its group's folder array, set by Clear(jj) during parsing.
	/// </summary>
	public int 		m_ListNo;

	public VillageAchieveFolderData() {
	}

	public int NotGetAchieveCount {
		// Achieved but not yet claimed; for example, 5 achieved and 3 claimed gives 2.
		get { return m_AchieveCount - m_RewardCount; }
	}

	public void Clear(int listNo) {
		m_Id				= -1;
		m_Name				= string.Empty;
		m_TotalCount		= 0;
		m_AchieveCount		= 0;
		m_RewardCount		= 0;
		m_ListNo			= listNo;
	}
}

public class VillageAchieveGroupData {
	public enum eTYPE {
		/// <summary>
		/// With EVERY set to 1, DAILY is 2 and EVENT is 3. The server's achieveKbn is cast straight
		/// to this type, so any other integer becomes an unnamed enum value.
		/// </summary>
		EVERY = 1,
		DAILY,
		EVENT,
	};
	public	eTYPE					m_Type;
	public	int						m_TotalAchieveCount;
	public	VillageAchieveFolderData[]	m_FolderList;

	public VillageAchieveGroupData() {
	}
	
	public void Clear() {
		m_Type				= eTYPE.EVERY;
		m_TotalAchieveCount	= 0;
		// With a null folder list, GetTotalCount and GetFolderNum return 0, and GetFindFolderData
		// returns null.
		m_FolderList		= null;
	}

	public int GetTotalCount()
	{
		int count = 0;
		
		if(m_FolderList != null) {
			for(int ii = 0;ii < m_FolderList.Length;ii++) {
				count += m_FolderList[ii].m_TotalCount;
			}
		}
		return count;
	}

	/// <summary>
	/// A true rewardFg returns the server's totalAchieveCount. A false rewardFg sums the unclaimed
	/// counts of the folders: folders with (5 achieved, 3 claimed) and (4, 4) give 2 + 0 = 2.
	/// </summary>
	public int GetAchieveCount(bool rewardFg)
	{
		int count = 0;

		if(rewardFg == true) {
			count = m_TotalAchieveCount;
		} else {
			if(m_FolderList != null) {
				for(int ii = 0;ii < m_FolderList.Length;ii++) {
					count += m_FolderList[ii].NotGetAchieveCount;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Linear search that returns the first folder whose id matches, or null if none does.
	/// </summary>
	public VillageAchieveFolderData GetFindFolderData(int folderId)
	{
		if(m_FolderList != null) {
			for(int ii = 0;ii < m_FolderList.Length;ii++) {
				if(m_FolderList[ii].m_Id == folderId) {
					return m_FolderList[ii];
				}
			}
		}
		return null;
	}
	
	public int GetFolderNum()
	{
		return (m_FolderList != null) ? m_FolderList.Length : 0;
	}
}

public class VillageAchieveNetGetGroupList : NetBase
{	// グループ化された状態で取得

	// Get/Set

	private VillageAchieveGroupData[] m_List = null;
	public	VillageAchieveGroupData[] List { get{ return m_List; } set{ m_List = value; } }

	private int m_ListNum = 0;
	public	int ListNum { get{ return m_ListNum; } set{ m_ListNum = value; } }

	// コンストラクタ

	public VillageAchieveNetGetGroupList() {
	}

	// 送受信
	protected override void DoRequest(params object[] args) {
		SetAction(HttpAdrData.GetCommonUrl() + "Achieve/getAchieveFolderList");
	}
	
	protected override void DoDidSuccess (JsonData jdata) {
		m_List = null;
		m_ListNum = 0;

		JsonData data_jd;
		if(NetUtil.GetJsonParamJsonDataArray(jdata, "achieveList", out data_jd, null) == true) {
			// An empty array leaves m_List null, unlike the folder detail parser, which allocates
			// a zero-length array.
			if(data_jd.Count > 0) {
				m_List = new VillageAchieveGroupData[data_jd.Count];
				for(int ii = 0; ii < data_jd.Count; ii++) {
					m_List[ii] = new VillageAchieveGroupData();
					m_List[ii].Clear();	
					
					// =========================================================================
					int wk_i;
					// The cast has no range check; see eTYPE.
					if(NetUtil.GetJsonParamInt(data_jd[ii], "achieveKbn", out wk_i, -1) == true) {
						m_List[ii].m_Type = (VillageAchieveGroupData.eTYPE)wk_i;
					}

					if(NetUtil.GetJsonParamInt(data_jd[ii], "totalAchieveCount", out wk_i, -1) == true) {
						m_List[ii].m_TotalAchieveCount = wk_i;
					}

					// =========================================================================
					JsonData wk_data_jd;
					if(NetUtil.GetJsonParamJsonDataArray(data_jd[ii], "achieveFolderList", out wk_data_jd, null) == true) {
						// An empty folder array leaves m_FolderList null, as Clear set it.
						if(wk_data_jd.Count > 0) {
							m_List[ii].m_FolderList = new VillageAchieveFolderData[wk_data_jd.Count];
							for(int jj = 0; jj < wk_data_jd.Count; jj++) {
								m_List[ii].m_FolderList[jj] = new VillageAchieveFolderData();
								// Clear(jj) records the index and sets the id to -1 until folderId
								// is read.
								m_List[ii].m_FolderList[jj].Clear(jj);	

								// =========================================================================
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "folderId", out wk_i, -1) == true) {
									m_List[ii].m_FolderList[jj].m_Id = wk_i;
								}

								// =========================================================================
								string wk_s;
								if(NetUtil.GetJsonParamString(wk_data_jd[jj], "folderName", out wk_s, string.Empty) == true) {
									m_List[ii].m_FolderList[jj].m_Name = wk_s;
								}
								// =========================================================================
								int wk_i0;
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "totalCount", out wk_i0, -1) == true) {
									m_List[ii].m_FolderList[jj].m_TotalCount = wk_i0;
								}

								// =========================================================================
								int wk_i1;
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "achieveCount", out wk_i1, -1) == true) {
									m_List[ii].m_FolderList[jj].m_AchieveCount = wk_i1;
								}

								// =========================================================================
								int wk_i2;
								if(NetUtil.GetJsonParamInt(wk_data_jd[jj], "rewardCount", out wk_i2, -1) == true) {
									m_List[ii].m_FolderList[jj].m_RewardCount = wk_i2;
								}
							}
						}
					}

					// Counts every group, so after the loop this equals m_List.Length.
					m_ListNum++;
				}
			}
		}
	}
	
	protected override void DoDidError (JsonData jdata) {
	}
	
	protected override void DoDidFailure () {
	}

	// -----------------------------------------------------
	public VillageAchieveGroupData GetAchiveGroupList(VillageAchieveGroupData.eTYPE type)
	{
		if(m_List != null) {
			for(int ii = 0;ii < m_List.Length;ii++) {
				if(m_List[ii].m_Type == type) {
					return m_List[ii];
				}
			}
		}
		return null;
	}

	public int GetTotalCount(VillageAchieveGroupData.eTYPE type)
	{
		int count = 0;

		if(m_List != null) {
			for(int ii = 0;ii < m_List.Length;ii++) {
				if(m_List[ii].m_Type == type) {
					if(m_List[ii].m_FolderList != null) {
						// A null folder list leaves count at 0. The break stops at the first group
						// of this type even if a later group has the same type.
						count = m_List[ii].GetTotalCount();
					}
					break;
				}
			}
		}
		return count;
	}

	public int GetAchiveCount(VillageAchieveGroupData.eTYPE type, bool rewardFg)
	{
		int count = 0;

		if(m_List != null) {
			for(int ii = 0;ii < m_List.Length;ii++) {
				if(m_List[ii].m_Type == type) {
					if(m_List[ii].m_FolderList != null) {
						count = m_List[ii].GetAchieveCount(rewardFg);
					}
					break;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Returns true at the first difference found. Groups and folders are compared by index, so a
	/// reordering counts as a change. When either list is null the result is false. Folder arrays
	/// are compared only when both are non-null, and folder names are not compared.
	/// </summary>
	public bool IsChangeAchiveCheck(VillageAchieveGroupData[] list)
	{
		if(m_List != null && list != null) {
			if(m_List.Length != list.Length) {
				return true;
			}
			for(int ii = 0;ii < m_List.Length;ii++) {
				// タイプやカウントが違ってたら…。
				if(m_List[ii].m_Type != list[ii].m_Type || m_List[ii].m_TotalAchieveCount != list[ii].m_TotalAchieveCount) {
					return true;
				}

				// さらに詳細チェック
				if(m_List[ii].m_FolderList != null && list[ii].m_FolderList != null) {
					if(m_List[ii].m_FolderList.Length != list[ii].m_FolderList.Length) {
						return true;
					}
					for(int jj = 0;jj < m_List[ii].m_FolderList.Length;jj++) {
						if(m_List[ii].m_FolderList[jj].m_Id != list[ii].m_FolderList[jj].m_Id ||
						   m_List[ii].m_FolderList[jj].m_TotalCount != list[ii].m_FolderList[jj].m_TotalCount ||
						   m_List[ii].m_FolderList[jj].m_AchieveCount != list[ii].m_FolderList[jj].m_AchieveCount ||
						   m_List[ii].m_FolderList[jj].m_RewardCount != list[ii].m_FolderList[jj].m_RewardCount) {
							return true;
						}
					}
				}
			}
		}

		return false;
	}
}
