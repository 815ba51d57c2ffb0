/*
 * Builds a request for the quest sub-list of one quest group, then parses the JSON reply into an
 * array of quest info objects that later lookups read. DoRequest takes the type and id from its
 * arguments, clears the cached list and sets the endpoint and parameters; DoDidSuccess fills
 * m_List and m_Num from the "questList" array. IsNewQuest, GetQuestNoToListNo and IsQuestClear
 * only read that cached array, so they find nothing until a reply has been parsed. The error and
 * failure handlers do nothing, so after such a request the list stays as DoRequest cleared it.
 */
using System;

/// <summary>
/// Fetches the quests inside one chapter, with rewards, entry limits and read state.
/// </summary>
public class VillageSoloQuestNetGetQuestList : NetBase
{
	private const string REQ_PARAM_01 = "questType";
	private const string REQ_PARAM_02 = "questId";

	/// <summary>
	/// Null until a reply with a questList has been parsed; each entry is built fresh per reply.
	/// </summary>
	private VillageSoloQuestInfo[] 			m_List = null;
	/// <summary>
	/// Equals m_List.Length after a parse and 0 while m_List is null, which keeps the loop in
	/// IsNewQuest from indexing a null array.
	/// </summary>
	private int 							m_Num = 0;

	private VillageSoloMain.eQuestType		m_Type = VillageSoloMain.eQuestType.STORY;
	/// <summary>
	/// Holds the id passed to the last request, not a value read back from the reply; -1 before any
	/// request.
	/// </summary>
	private long 							m_Id = -1;


	public VillageSoloQuestNetGetQuestList(){}
	public VillageSoloQuestInfo[] list{
		get{ return m_List; }
	}
	public int listNum{
		get{ return m_Num; }
	}
	public long questId{
		get{ return m_Id; }
	}

	/// <summary>
	/// True when any quest in the last loaded list is still unread.
	/// </summary>
	public bool IsNewQuest{
		get{
			// Bounded by m_Num rather than m_List.Length, so an empty or never-loaded list returns
			// false without a null check.
			for(int i = 0; i < m_Num; i++){
				if(m_List[i].m_ReadStatus == VillageSoloMain.eQuestRead.UNREAD){
					return true;
				}
			}
			return false;
		}
	}

	protected override void DoRequest( params System.Object[] args ) 
	{
		// Both arguments are unboxed directly, so args[1] must be a boxed long; a boxed int throws
		// InvalidCastException here.
		m_Type	= (VillageSoloMain.eQuestType)args[0];
		m_Id	= (long)args[1];

		//キャッシュを消す
		m_List = null;
		// Reset together with m_List so that results from an earlier group are not read while this
		// request is pending.
		m_Num = 0;
		
		// The quest type is sent as 1 to 5 in the order STORY, CHARA, MANAGE, PERIOD, GUERRILLA;
		// other types send nothing.
		switch(m_Type){
			case VillageSoloMain.eQuestType.STORY:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestSubList" );
				AddParam(REQ_PARAM_01, 1);
				AddParam(REQ_PARAM_02, m_Id);
				break;
			case VillageSoloMain.eQuestType.CHARA:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestSubList" );
				AddParam(REQ_PARAM_01, 2);
				AddParam(REQ_PARAM_02, m_Id);
				break;
			case VillageSoloMain.eQuestType.MANAGE:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestSubList" );
				AddParam(REQ_PARAM_01, 3);
				AddParam(REQ_PARAM_02, m_Id);
				break;
			case VillageSoloMain.eQuestType.PERIOD:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestSubList" );
				AddParam(REQ_PARAM_01, 4);
				AddParam(REQ_PARAM_02, m_Id);
				break;
			case VillageSoloMain.eQuestType.GUERRILLA:
				SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestSubList" );
				AddParam(REQ_PARAM_01, 5);
				AddParam(REQ_PARAM_02, m_Id);
				break;
			default:
				break;
		}
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// When questList is absent, m_List stays null and m_Num stays 0, as DoRequest left them.
		LitJson.JsonData quest_list = NetUtil.GetJsonArray(jdata, "questList");
		if(quest_list != null){
			// An empty array gives a zero-length list rather than null, so the lookups below
			// return -1 or false.
			m_Num	= quest_list.Count;
			m_List	= new VillageSoloQuestInfo[m_Num];
			for(int index = 0; index < m_Num; index++){
				var data = quest_list[index];
				// Three reward slots, matching rewardKind1 to rewardKind3 below.
				m_List[index] = new	VillageSoloQuestInfo(3);

				// The request parameter names double as the response field names here.
				m_List[index].m_QuestId = int.Parse(NetUtil.GetJsonString(data, REQ_PARAM_02, null));
				// int.Parse throws on a non-numeric string, which stops the loop and leaves the
				// later entries of m_List null.
				m_List[index].m_QuestNo = int.Parse(NetUtil.GetJsonString(data, "questNo", null));
				// Casting an int to an enum accepts values outside its defined members without
				// error.
				m_List[index].m_QuestType = (VillageSoloMain.eQuestType)(int.Parse(NetUtil.GetJsonString(data, REQ_PARAM_01, null)));
				m_List[index].m_QuestName = NetUtil.GetJsonString(data, "questName", null);
				m_List[index].m_Difficult = int.Parse(NetUtil.GetJsonString(data, "difficulty", null));
				m_List[index].m_DropKind[0] = int.Parse(NetUtil.GetJsonString(data, "rewardKind1", null));
				m_List[index].m_DropValue[0] = int.Parse(NetUtil.GetJsonString(data, "rewardValue1", null));
				// Any non-zero flag counts as true, so a dropFlg1 of 2 gives true.
				m_List[index].m_DropFg[0] = int.Parse(NetUtil.GetJsonString(data, "dropFlg1", null)) == 0 ? false : true;
				m_List[index].m_DropKind[1] = int.Parse(NetUtil.GetJsonString(data, "rewardKind2", null));
				m_List[index].m_DropValue[1] = int.Parse(NetUtil.GetJsonString(data, "rewardValue2", null));
				m_List[index].m_DropFg[1] = int.Parse(NetUtil.GetJsonString(data, "dropFlg2", null)) == 0 ? false : true;
				m_List[index].m_DropKind[2] = int.Parse(NetUtil.GetJsonString(data, "rewardKind3", null));
				m_List[index].m_DropValue[2] = int.Parse(NetUtil.GetJsonString(data, "rewardValue3", null));
				m_List[index].m_DropFg[2] = int.Parse(NetUtil.GetJsonString(data, "dropFlg3", null)) == 0 ? false : true;
				m_List[index].m_ClearRewardKind = int.Parse(NetUtil.GetJsonString(data, "clearRewardKind", null));
				m_List[index].m_ClearRewardValue = int.Parse(NetUtil.GetJsonString(data, "clearRewardValue", null));
				m_List[index].m_ClearRewardCount = int.Parse(NetUtil.GetJsonString(data, "clearRewardCount", null));
				m_List[index].m_CompRewardKind = int.Parse(NetUtil.GetJsonString(data, "completeRewardKind", null));
				m_List[index].m_CompRewardValue = int.Parse(NetUtil.GetJsonString(data, "completeRewardValue", null));
				m_List[index].m_CompRewardCount = int.Parse(NetUtil.GetJsonString(data, "completeRewardCount", null));

				int firstRewardKind;
				int firstRewardValue;
				int firstRewardCount;
				// First-clear reward is optional; when absent the kind defaults to -1 with value
				// and count 0.
				NetUtil.GetJsonParamInt(data, "firstRewardKind", out firstRewardKind, -1);
				NetUtil.GetJsonParamInt(data, "firstRewardValue", out firstRewardValue, 0);
				NetUtil.GetJsonParamInt(data, "firstRewardCount", out firstRewardCount, 0);
				// When all three fields are absent, SetData receives (-1, 0, 0).
				m_List[index].m_FirstRewardData.SetData( firstRewardKind, firstRewardValue, firstRewardCount );


				m_List[index].m_ReadStatus = (VillageSoloMain.eQuestRead)(int.Parse(NetUtil.GetJsonString(data, "readStatus", null)));
				m_List[index].m_QuestStatus = (VillageSoloMain.eQuestStat)(int.Parse(NetUtil.GetJsonString(data, "questStatus", null)));
				// The mapping is inverted: battleFlg 0 gives true and any other value gives false.
				m_List[index].m_BattleFg = int.Parse(NetUtil.GetJsonString(data, "battleFlg", null)) == 0 ? true : false;
				// Kept as a string, and "-1" is turned into an empty string at the end of the
				// loop.
				m_List[index].m_RecommendLevel = NetUtil.GetJsonString(data, "recommendLevel", null);
				//装備武器本数制限(0:制限なし 1:解放なし)
				m_List[index].m_LimitWepLvType = (VillageSoloMain.eLimitWepLvType)(int.Parse(NetUtil.GetJsonString(data, "needWeaponLevelType", null)));
				//最低武器Lv
				m_List[index].m_LimitWepLv = int.Parse(NetUtil.GetJsonString(data, "needWeaponLevel", null));
				//最低プレイヤーLv
				m_List[index].m_LimitPlayerLv = int.Parse(NetUtil.GetJsonString(data, "needPlayerLevel", null));
				//開始アイテム判定
				m_List[index].m_NeedType = int.Parse(NetUtil.GetJsonString(data, "needStartType", null));
				m_List[index].m_NeedItemId = int.Parse(NetUtil.GetJsonString(data, "needItemId", null));
				m_List[index].m_NeedCount = int.Parse(NetUtil.GetJsonString(data, "needCount", null));
				//連戦上限値
                int work;
			    // Defaults to 99 when continueCount is absent or not a number.
			    m_List[index].m_ContinueCount = 99;
                // The field must be present and parse as an int; for example "5" gives 5, while
                // "abc" or a missing field keeps 99.
                if( NetUtil.ChkJsonArray(data,"continueCount") && int.TryParse(NetUtil.GetJsonString(data, "continueCount", null),out work) ){
                    m_List[index].m_ContinueCount = work;
                }

				//ボムドラ所持武器Lvチェック
			    if( NetUtil.ChkJsonArray(data,"bombDoraFlg") && int.TryParse(NetUtil.GetJsonString(data, "bombDoraFlg", null),out work) ){
			        // Only 1 gives true, so "2" gives false; a missing or non-numeric field leaves
			        // the value the constructor set.
			        m_List[index].m_BomdoraEnable = (work == 1);
			    }

				//推奨Lvが設定なしの場合強制的に空の文字列にしておく。(-1はAPIから返ってくる設定なしを示す値)
				if(m_List[index].m_RecommendLevel == "-1") m_List[index].m_RecommendLevel = string.Empty;

			}
		}
	}

	/// <summary>
	/// The list is not restored here, so it stays null after an error reply.
	/// </summary>
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}

	/// <summary>
	/// Returns the index of the first entry with this quest number, or -1.
	/// </summary>
	public int GetQuestNoToListNo(int no){
		// Scans m_List.Length, which equals m_Num after a parse.
		if(m_List != null){
			for(int i = 0; i < m_List.Length; i++){
				// With duplicate numbers the first match wins: for quest numbers [3, 5, 5] and no
				// = 5 the result is 1.
				if(m_List[i].m_QuestNo == no){
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// True only if the quest is in the loaded list with CLEAR status; false before any load.
	/// </summary>
	public bool IsQuestClear(int questNo){
		if(m_List != null){
			for(int i = 0; i < m_List.Length; i++){
				// Both conditions must hold on the same entry, so with duplicate numbers this
				// returns true if any one of them is CLEAR.
				if(m_List[i].m_QuestNo == questNo && m_List[i].m_QuestStatus == VillageSoloMain.eQuestStat.CLEAR){
					return true;
				}
			}
		}
		return false;
	}
}
