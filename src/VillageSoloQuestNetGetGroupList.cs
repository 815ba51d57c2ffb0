/*
 * Fetches one tab of solo quest groups and exposes them as an array of VillageSoloGroupInfo with a
 * count. It also offers a lookup from quest number to array index and union checks by array index.
 * DoRequest picks the tab from an eGroupType argument and clears the previous list. DoDidSuccess
 * then parses questList into the list, and the lookup methods read that list afterwards.
 */
using System;

public class VillageSoloQuestNetGetGroupList : NetBase
{
	private const string REQ_PARAM_01 = "questTabId";

	private VillageSoloGroupInfo[] m_List = null;
	private int m_Num = 0;

	private VillageSoloMain.eGroupType m_Type = VillageSoloMain.eGroupType.STORY;

	public VillageSoloQuestNetGetGroupList(){}
	public VillageSoloGroupInfo[] list{
		get{ return m_List; }
	}
	public int listNum{
		get{ return m_Num; }
	}

	protected override void DoRequest( params System.Object[] args ) 
	{
		m_Type 		= (VillageSoloMain.eGroupType)args[0];
		m_List 		= null;
		m_Num		= 0;

		// STORY, EVENT and SUB send questTabId 1, 2 and 3 to the same
		// SoloChallenge/getSoloQuestList action. Any other type sets no action and no parameter.
		switch(m_Type){
			case VillageSoloMain.eGroupType.STORY:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestList" );
				AddParam(REQ_PARAM_01, 1);
				break;
			case VillageSoloMain.eGroupType.EVENT:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestList" );
				AddParam(REQ_PARAM_01, 2);
				break;
			case VillageSoloMain.eGroupType.SUB:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestList" );
				AddParam(REQ_PARAM_01, 3);
				break;
			default:
				break;
		}
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		LitJson.JsonData quest_list = NetUtil.GetJsonArray(jdata, "questList");
		// Because of the m_List == null guard, only the first success after DoRequest fills the
		// list, and DoRequest clears it again for each new request. The numeric fields use
		// int.Parse, so a missing or non-numeric value throws mid-loop.
		if(quest_list != null && m_List == null){
			m_Num	= quest_list.Count;
			m_List	= new VillageSoloGroupInfo[m_Num];
			for(int index = 0; index < m_Num; index++){
				var data = quest_list[index];
				m_List[index] = new	VillageSoloGroupInfo();

				m_List[index].m_QuestId = int.Parse(NetUtil.GetJsonString(data, "questId", null));
				m_List[index].m_QuestNo = int.Parse(NetUtil.GetJsonString(data, "questNo", null));
				m_List[index].m_QuestType = (VillageSoloMain.eQuestType)(int.Parse(NetUtil.GetJsonString(data, "questType", null)));
				m_List[index].m_QuestName = NetUtil.GetJsonString(data, "questName", null);
				m_List[index].m_QuestEndTime = NetUtil.GetJsonString(data, "questEndTime", null);
				m_List[index].m_ImageId = int.Parse(NetUtil.GetJsonString(data, "chapterImageId", null));
				// Flags arrive as integers: 0 becomes false and any other value becomes true.
				m_List[index].m_NewMarkFg = int.Parse(NetUtil.GetJsonString(data, "questStatusNew", null)) == 0 ? false : true;
				m_List[index].m_SubQuestNum = int.Parse(NetUtil.GetJsonString(data, "subQuestCount", null));
				m_List[index].m_SubQuestMax = int.Parse(NetUtil.GetJsonString(data, "subQuestCountMax", null));
			    m_List[index].m_UnionQuestFindFg = int.Parse(NetUtil.GetJsonString(data, "unionFindQuestFlag", null)) == 0 ? false : true;
			    m_List[index].m_UnionStatus = int.Parse(NetUtil.GetJsonString(data, "unionStatus", null)) == 0 ? false : true;
				//装備武器本数制限(0:制限なし 1:解放なし)
				m_List[index].m_LimitWepLvType = (VillageSoloMain.eLimitWepLvType)(int.Parse(NetUtil.GetJsonString(data, "needWeaponLevelType", null)));
				//最低武器Lv
				m_List[index].m_LimitWepLv = int.Parse(NetUtil.GetJsonString(data, "needWeaponLevel", null));
				//最低プレイヤーLv
				m_List[index].m_LimitPlayerLv = int.Parse(NetUtil.GetJsonString(data, "needPlayerLevel", null));
			}
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata ){
	}

	protected override void DoDidFailure(){
	}


	/// <summary>
	/// Searches linearly by m_QuestNo and returns the first matching array index. It returns -1
	/// when nothing matches or the list is not loaded. For example, with quest numbers {5, 7}, an
	/// argument of 7 gives 1.
	/// </summary>
	public int GetGroupNoToListNo(int no){
		if(m_List != null){
			for(int i = 0; i < m_List.Length; i++){
				if(m_List[i].m_QuestNo == no){
					return i;
				}
			}
		}
		return -1;
	}


	//同盟制限チェック
	public bool IsGroupUnionRestrictCheck( int grpIdx )
	{
	    // Only -1 is treated as no group. Any other index goes straight into m_List, so it must
	    // come from a loaded list, for example through GetGroupNoToListNo.
	    if( grpIdx != -1 ){
            if( m_List[ grpIdx ].m_UnionQuestFindFg ){
                return true;
            }
	    }
	    return false;
	}

	//同盟メンバーかどうか
	public bool IsGroupUnionMemberCheck( int grpIdx )
	{
	    // Uses the same index rule as IsGroupUnionRestrictCheck but reads m_UnionStatus.
	    if( grpIdx != -1 ){
            if( m_List[ grpIdx ].m_UnionStatus ){
                return true;
            }
	    }
	    return false;
	}
}
