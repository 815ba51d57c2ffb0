/*
 * Asks the server to update the solo quest list and keeps three parallel arrays of equal length
 * holding each tab's id, new-status flag and unlock flag. The Num properties return 0 while the
 * arrays are null, so the unlock checks can run before any response. IsUnlock is true when any
 * entry with tab id 1, 2 or 3 has its unlock flag set.
 */
using System;

public class VillageSoloQuestNetGetNewQuestCheckList : NetBase
{
	private const string REQ_PARAM_01 = "questType";
	private const string REQ_PARAM_02 = "questId";

	private int[] m_QuestTabIdList = null;
	private bool[] m_QuestStatusNewList = null;
	private bool[] m_QuestUnlockList = null;

	public VillageSoloQuestNetGetNewQuestCheckList(){}

	public int[] QuestTabIdList{
		get{return m_QuestTabIdList;}
	}

	public int QuestTabIdListNum{
		get{
			if(m_QuestTabIdList != null){
				return m_QuestTabIdList.Length;
			}
			return 0;
		}
	}

	public bool[] QuestStateNewList{
		get{return m_QuestStatusNewList;}
	}

	public int QuestStateNewListNum{
		get{
			if(m_QuestStatusNewList != null){
				return m_QuestStatusNewList.Length;
			}
			return 0;
		}
	}

	public bool[] QuestUnlockList{
		get{return m_QuestUnlockList;}
	}

	public int QuestUnlockListNum{
		get{
			if(m_QuestUnlockList != null){
				return m_QuestUnlockList.Length;
			}
			return 0;
		}
	}

	public bool IsUnlock{
		get{
			if(IsStoryUnlock){
				return true;
			}
			if(IsEventUnlock){
				return true;
			}
			if(IsSubUnlock){
				return true;
			}
			return false;
		}
	}

	public bool IsStoryUnlock{
		get{
			for(int i = 0; i < QuestTabIdListNum; i++){
				if(QuestTabIdList[i]==1 && QuestUnlockList[i]){
					return true;
				}
			}
			return false;
		}
	}

	public bool IsEventUnlock{
		get{
			for(int i = 0; i < QuestTabIdListNum; i++){
				if(QuestTabIdList[i]==2 && QuestUnlockList[i]){
					return true;
				}
			}
			return false;
		}
	}

	public bool IsSubUnlock{
		get{
			for(int i = 0; i < QuestTabIdListNum; i++){
				if(QuestTabIdList[i]==3 && QuestUnlockList[i]){
					return true;
				}
			}
			return false;
		}
	}

	protected override void DoRequest( params System.Object[] args ) 
	{
		//引数処理
		VillageSoloMain.eQuestType	questType		= (VillageSoloMain.eQuestType)args[0];
		// args[1] must be a boxed long, because a boxed int fails the (long) unbox.
		long						questId			= (long)args[1];


		//クリア処理
		m_QuestTabIdList = null;
		// The arrays are cleared before sending. An error, a failure or an empty questTabList
		// therefore leaves all counts at 0 and every unlock check false.
		m_QuestStatusNewList = null;
		m_QuestUnlockList = null;


		//通信用の設定
		SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/updateSoloQuestList" );

		// With questType NONE or questId -1 the action is still set, but no parameters are added.
		if(questType == VillageSoloMain.eQuestType.NONE 
			|| questId == -1){
			return;
		}
		AddParam(REQ_PARAM_01, (int)questType);
		AddParam(REQ_PARAM_02, questId);
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		LitJson.JsonData tab_list = NetUtil.GetJsonArray(jdata, "questTabList");
		if(tab_list != null && tab_list.Count > 0){

			// All three arrays share tab_list's index. For example, an entry {questTabId 2,
			// questUnlock 1} at index 0 makes IsEventUnlock and IsUnlock true.
			m_QuestTabIdList = new int[tab_list.Count];
			m_QuestStatusNewList = new bool[tab_list.Count];
			m_QuestUnlockList = new bool[tab_list.Count];

			for(int index = 0; index < tab_list.Count; index++){
				LitJson.JsonData data = tab_list[index];

				m_QuestTabIdList[index] = int.Parse(NetUtil.GetJsonString(data, "questTabId", null));
				m_QuestStatusNewList[index] = int.Parse(NetUtil.GetJsonString(data, "questStatusNew", null)) == 0 ? false : true;
				m_QuestUnlockList[index] = int.Parse(NetUtil.GetJsonString(data, "questUnlock", null)) == 0 ? false : true;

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
	/// Sets every unlock flag to false without touching tab ids or new flags, so IsUnlock stays
	/// false until the next successful response. With no list loaded it does nothing.
	/// </summary>
	public void ClearUnlock(){
		for(int i = 0; i < QuestTabIdListNum; i++){
			m_QuestUnlockList[i] = false;
		}
	}
}
