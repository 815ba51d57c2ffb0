/*
 * Holds the detailed data of one solo quest: its description, difficulty, boss and BGM ids, three
 * reward slots and the Bomdora lists. The constructor fixes the reward arrays at three entries and
 * then calls Clear, which resets each slot and most fields to -1, 0, empty or NONE.
 */
using UnityEngine;
//---------------------------------------------------------------------------
//! String情報付きのクエスト情報
//---------------------------------------------------------------------------
public class VillageSoloQuestDetail
{
	public int						m_QuestId;
	public int						m_QuestNo;
	public VillageSoloMain.eQuestType	m_QuestType;
	public string					m_QuestName;
	public string					m_QuestDesc;
	public int						m_Difficult;
	public VillageSoloMain.eQuestRewardType[]	m_RewardKind;
	public int[]					m_RewardValue;
	public int[]					m_RewardClear;
	public int						m_ClearRewardKind;
	public int						m_ClearRewardValue;
	public int						m_ClearRewardCount;
	public int						m_CompRewardKind;
	public int						m_CompRewardValue;
	/// <summary>
	/// Starts at -1 from this initializer only; Clear does not reset it.
	/// </summary>
	public int						m_CompRewardCount = -1;
	public bool						m_BossFg;
	public int						m_BossImageId;
	public int						m_BgmId;
	public VillageSoloMain.eQuestRead		m_ReadStatus;
	public VillageSoloMain.eQuestStat		m_QuestStatus;
	
	public bool						m_BomdoraEnable;
	/// <summary>
	/// These arrays get no size here; Clear sets all four to null, so any reader must handle null
	/// until they are assigned.
	/// </summary>
	public int[]					m_BomdoraItemId;
	public int[]					m_BomdoraSkillId;
	public int[]					m_BomdoraCount;
	public int[]					m_BomdoraIconId;
	public int						m_BossHp;
	public int						m_BossDamage;

	public VillageSoloMain.eLimitWepLvType	m_LimitWepLvType;
	public int						m_LimitWepLv;
	public int						m_LimitPlayerLv;
	public int						m_NeedType;
	public int						m_NeedItemId;
	public int						m_NeedCount;
	public int						m_ContinueCount;
	public string					m_RecommendLevel;

	public VillageSoloQuestDetail() {
		// Exactly three reward slots; Clear resets each to NONE, -1 and 0.
		m_RewardKind	= new VillageSoloMain.eQuestRewardType[3];
		m_RewardValue	= new int[3];
		m_RewardClear	= new int[3];
		Clear();
	}
	
	public void Clear() {
		for ( int i = 0; i < m_RewardKind.Length; i++ ) {
			m_RewardKind[i]			= VillageSoloMain.eQuestRewardType.NONE;
			m_RewardValue[i]		= -1;
			m_RewardClear[i]		= 0;
		}

		m_CompRewardKind		= -1;
		m_CompRewardValue		= -1;

		m_QuestId				= -1;
		m_QuestNo				= -1;
		m_QuestType				= VillageSoloMain.eQuestType.NONE;
		m_QuestName				= string.Empty;
		m_QuestDesc				= string.Empty;
		m_Difficult				= 0;
		m_BossFg				= false;
		m_BossImageId			= -1;
		m_BgmId					= -1;
		m_ReadStatus			= VillageSoloMain.eQuestRead.NONE;
		m_QuestStatus			= VillageSoloMain.eQuestStat.NONE;

		m_ClearRewardKind		= -1;
		m_ClearRewardValue		= -1;
		m_ClearRewardCount		= 0;

		m_BomdoraItemId			= null;
		m_BomdoraSkillId		= null;
		m_BomdoraCount			= null;
		m_BomdoraIconId			= null;
		m_BomdoraEnable			= true;
		m_BossHp				= 0;
		m_BossDamage			= 0;

		m_LimitWepLvType		= VillageSoloMain.eLimitWepLvType.NONE;
		m_LimitWepLv			= 0;
		m_LimitPlayerLv			= 0;

		m_NeedType				= 0;
		m_NeedItemId			= -1;
		m_NeedCount				= 0;
		// As in the quest record, a cleared detail has m_ContinueCount 99 and m_BomdoraEnable
		// true.
		m_ContinueCount			= 99;
		m_RecommendLevel		= string.Empty;
	}
}
