/*
 * Fetches the list of available raid quests and the bomb dragon list into pools that are reused
 * across requests. DoRequest clears both pools and counts. DoDidSuccess then fills slot i from
 * JSON entry i and counts the filled slots. Besides filling the pools, a successful response can
 * switch on ComUser's find and rare-find flags, which this code sets true but never clears.
 * Numeric fields are read as strings and parsed with int.Parse or long.Parse. Dates go through
 * LayoutDataTool.Json_GetDateValue.
 */
using LitJson;

/// <summary>
/// One quest slot. m_BomdoraEnable starts true and is only overwritten when the response has a
/// readable bombDoraFlg.
/// </summary>
public class CorpsQuestData
{
	public int m_EventKind = 0;
	public long m_FindRaidId = -1;
	public long m_FindRaidDtlId = -1;
	public int m_EventId = -1;
	public int m_QuestId = -1;
	public int m_QuestNo = -1;
	public string m_QuestName = string.Empty;
	public string m_QuestDesc = string.Empty;
	public int m_QuestImageId = -1;
	public int m_BgmId = -1;
	public int m_BossImageId = -1;

	public int m_Illumination = 0;
	public int m_Difficulty = 0;
	public int m_SallyPoint = 0;
	public int m_SallyCount = 0;
	public int m_RaidTotalHp = 0;
	public int m_RaidTotalDamage = 0;
	public long m_FindUserId = 0;
	public string m_FindUserName = string.Empty;
	public int m_SubduePoint = 0;
	public long m_FindDtLong = 0;
	public long m_EndDtLong = 0;
	public bool m_BomdoraEnable = true;

	public CorpsQuestData(){}

	/// <summary>
	/// FRIEND 0, UNION 1, FRE_UNION 2. This enum has one more kind than CorpsEventData.eEventKind.
	/// </summary>
	public enum eEventKind
	{
		FRIEND,
		UNION,
		FRE_UNION,
		NUM,
	}

	public void Clear()
	{
		m_FindRaidId = -1;
		m_FindRaidDtlId = -1;
		m_EventKind = 0;
		m_EventId = -1;
		m_QuestId = -1;
		m_QuestName = string.Empty;
		m_QuestDesc = string.Empty;
		m_QuestImageId = -1;
		m_BgmId = -1;
		m_BossImageId = -1;
		
		m_Illumination = 0;
		m_Difficulty = 0;
		m_SallyPoint = 0;
		m_SallyCount = 0;
		m_RaidTotalHp = 0;
		m_RaidTotalDamage = 0;
		m_FindUserId = 0;
		m_FindUserName = string.Empty;
		m_SubduePoint = 0;
		m_FindDtLong = 0;
		m_EndDtLong = 0;
		m_BomdoraEnable = true;
	}
}

/// <summary>
/// One bomb dragon entry: item, skill, skill count and icon. -1 marks an unset id.
/// </summary>
public class CorpsBomDora
{
	public int m_ItemId = -1;
	public int m_SkillId = -1;
	public int m_SkillCount = 0;
	public int m_IconId = -1;

	public CorpsBomDora(){}

	public void Clear()
	{
		m_ItemId = -1;
		m_SkillId = -1;
		m_SkillCount = 0;
		m_IconId = -1;
	}
}

public class VillageBtlRuinNetGetQuestList : NetBase
{
	/// <summary>
	/// Quest pool size. Entries past the fortieth are dropped.
	/// </summary>
	private const int QUEST_MAX = 40;
	private CorpsQuestData[] m_CorpsQuestDataList;
	private int m_CorpsQuestDataNum;

	private CorpsBomDora[] m_CorpsBomDataList;
	private int m_CorpsBomDataNum;

// コンストラクタ
	public VillageBtlRuinNetGetQuestList()
	{
		m_CorpsQuestDataList = new CorpsQuestData[QUEST_MAX];
		for( int i=0; i<m_CorpsQuestDataList.Length; i++ )
		{
			m_CorpsQuestDataList[i] = new CorpsQuestData();
		}

		// The bomb pool is sized from ParamCommon.BombCreateCountMax, which also caps how many
		// bombDoraList entries are kept.
		m_CorpsBomDataList = new CorpsBomDora[ParamCommon.BombCreateCountMax];
		for( int i=0; i<m_CorpsBomDataList.Length; i++ )
		{
			m_CorpsBomDataList[i] = new CorpsBomDora();
		}
	}
	public CorpsQuestData[] QuestList { get{ return m_CorpsQuestDataList; } }
	public int QuestListNum
	{
		get { return m_CorpsQuestDataNum; }
		set { m_CorpsQuestDataNum = value; }
	}
	public CorpsBomDora[] BomDoraList { get{ return m_CorpsBomDataList; } }
	public int BomDoraListNum
	{
		get { return m_CorpsBomDataNum; }
		set { m_CorpsBomDataNum = value; }
	}

	//--------------------------------------------------------------
	/*
	 * @brief リクエスト生成前に通る
	 */
	protected override void DoRequest(params object[] args)
	{
		// Wipes every slot so a shorter or missing list leaves no data from the last response.
		for( int i=0; i<QuestList.Length; i++ )
		{
			QuestList[i].Clear();
		}
		QuestListNum = 0;

		for( int i=0; i<BomDoraList.Length; i++ )
		{
			BomDoraList[i].Clear();
		}
		BomDoraListNum = 0;

		// URL
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/getFindQuestList" );
	}

	//--------------------------------------------------------------
	/*
	 * @brief Http通信成功時に通る
	 */
	protected override void DoDidSuccess(JsonData jdata)
	{
		JsonData quest_list_json = NetUtil.GetJsonArray( jdata, "questList" );
		if( quest_list_json!=null && quest_list_json.Count>0 )
		{
			for( int i=0; i<quest_list_json.Count; i++ )
			{
				// Keeps QuestListNum at or below QUEST_MAX.
				if( i>=QuestList.Length )
				{
					break;
				}
				
				QuestList[i].m_FindRaidId = long.Parse( NetUtil.GetJsonString(quest_list_json[i], "findRaidId", null) );
				QuestList[i].m_FindRaidDtlId = long.Parse( NetUtil.GetJsonString(quest_list_json[i], "findRaidDtlId", null) );
				QuestList[i].m_EventKind = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "eventKind", null) );
				QuestList[i].m_EventId = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "eventId", null) );
				QuestList[i].m_QuestId = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "questId", null) );
				QuestList[i].m_QuestNo = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "questNo", null) );
				QuestList[i].m_QuestName = NetUtil.GetJsonString( quest_list_json[i], "questName", null );
				QuestList[i].m_QuestDesc = NetUtil.GetJsonString( quest_list_json[i], "questContent", null );
				QuestList[i].m_QuestImageId = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "questImageId", null) );
				// Both end and find dates are stored as longs from Json_GetDateValue, not as raw
				// strings.
				QuestList[i].m_EndDtLong = LayoutDataTool.Json_GetDateValue( quest_list_json[i], "questEndDt" );
				QuestList[i].m_BgmId = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "bgmId", null) );
				QuestList[i].m_BossImageId = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "bossImageId", null) );

				QuestList[i].m_Illumination = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "illumination", null) );
				QuestList[i].m_Difficulty = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "difficulty", null) );
				QuestList[i].m_SallyPoint = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "sallyPoint", null) );
				QuestList[i].m_SallyCount = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "sallyCount", null) );
				QuestList[i].m_RaidTotalHp = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "raidTotalHp", null) );
				QuestList[i].m_RaidTotalDamage = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "totalDamage", null) );
				QuestList[i].m_FindUserId = long.Parse( NetUtil.GetJsonString(quest_list_json[i], "findUserId", null) );
				QuestList[i].m_FindUserName = NetUtil.GetJsonString( quest_list_json[i], "findUserName", null );
				QuestList[i].m_SubduePoint = int.Parse( NetUtil.GetJsonString(quest_list_json[i], "subduePoint", null) );
				QuestList[i].m_FindDtLong = LayoutDataTool.Json_GetDateValue( quest_list_json[i], "findDt" );

				// bombDoraFlg is optional. If it is absent or doesn't parse as an int, the cleared
				// default true stays. If it parses, only 1 enables the bomb dragon; for example
				// "0" or "2" gives false.
				int bombDoraFlg = 0;
				if( NetUtil.ChkJsonArray( quest_list_json[i], "bombDoraFlg" ) )
				{
					if( int.TryParse( NetUtil.GetJsonString( quest_list_json[i], "bombDoraFlg", null ), out bombDoraFlg ) )
					{
						QuestList[i].m_BomdoraEnable = bombDoraFlg==1;
					}
				}
				// Counted before the illumination check, so every parsed entry counts whatever its
				// illumination.
				QuestListNum ++;

				// 希少コルプスなし時もOR状態
				if( QuestList[i].m_Illumination > 0 )
				{
					// Set when any quest has illumination above 0. An entry with 0 never resets a
					// flag that an earlier entry or response set.
					ComUser.FindRareCorpsActivateFg = true;
				}
			}
		}

		// 調査可能コルプス数が０以上なら有効している
		if( QuestListNum > 0 )
		{
			// QuestListNum is reset in DoRequest, so this fires only if this response yielded at
			// least one quest. A response with none leaves the flag as it was.
			ComUser.FindCorpsActivateFg = true;
		}

		// 爆弾ドラゴン
		JsonData bomdora_list_json = NetUtil.GetJsonArray( jdata, "bombDoraList" );
		// Read separately from questList, so bomb entries are stored even when no quests came
		// back.
		if( bomdora_list_json!=null && bomdora_list_json.Count>0 )
		{
			for( int i=0; i<bomdora_list_json.Count; i++ )
			{
				// Stops at the bomb pool size so BomDoraListNum can't pass BombCreateCountMax.
				if( i>=BomDoraList.Length )
				{
					break;
				}

				BomDoraList[i].m_ItemId = int.Parse( NetUtil.GetJsonString(bomdora_list_json[i], "mItemId", null) );
				BomDoraList[i].m_SkillId = int.Parse( NetUtil.GetJsonString(bomdora_list_json[i], "skillId", null) );
				BomDoraList[i].m_SkillCount = int.Parse( NetUtil.GetJsonString(bomdora_list_json[i], "skillCount", null) );
				BomDoraList[i].m_IconId = int.Parse( NetUtil.GetJsonString(bomdora_list_json[i], "iconId", null) );
					
				BomDoraListNum ++;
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
}
