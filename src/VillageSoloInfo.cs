/*
 * Plain data records for solo quests: one for a quest group and one for a single quest. Each
 * constructor ends by calling Clear, which sets ids to -1, strings to empty and enums to NONE, so
 * an unfilled record is recognisable. The quest record sizes its drop arrays from the constructor
 * argument before clearing them.
 */
using UnityEngine;

public class VillageSoloGroupInfo {
	public long						m_QuestId;
	public int						m_QuestNo;
	public VillageSoloMain.eQuestType		m_QuestType;
	public string					m_QuestName;
	public string					m_QuestEndTime;
	public int						m_ImageId;
	public bool						m_NewMarkFg;

	/// <summary>
	/// Clear sets both the remaining and maximum counts to 0.
	/// </summary>
	public int						m_SubQuestNum;	/*!< 残りクエスト消化数 */
	public int						m_SubQuestMax;	/*!< クエスト消化上限数 */
	public bool						m_UnionQuestFindFg;	/*!< 前提クエストの有無 */
	public bool						m_UnionStatus;	/*!< 前提クエストの達成状況 */

	public VillageSoloMain.eLimitWepLvType	m_LimitWepLvType;
	public int						m_LimitWepLv;
	public int						m_LimitPlayerLv;

	public VillageSoloGroupInfo() {
		Clear();
	}

	/// <summary>
	/// True only when a prerequisite quest exists and is not yet achieved; with no prerequisite it
	/// is false whatever m_UnionStatus holds.
	/// </summary>
	public bool IsUnionQuestDisenable { get { return ( m_UnionQuestFindFg == true && m_UnionStatus == false ); } }

	public void Clear() {
		m_QuestId				= -1;
		m_QuestNo				= -1;
		m_QuestType				= VillageSoloMain.eQuestType.NONE;
		m_QuestName				= string.Empty;
		m_QuestEndTime			= string.Empty;
		m_ImageId				= -1;
		m_NewMarkFg				= false;

		m_SubQuestNum			= 0;
		m_SubQuestMax			= 0;
		m_UnionQuestFindFg		= false;
		m_UnionStatus			= false;

		m_LimitWepLvType = VillageSoloMain.eLimitWepLvType.NONE;
		m_LimitWepLv = 0;
		m_LimitPlayerLv = 0;
	}
}

public class VillageSoloQuestInfo  {
	public const int QUEST_OPEN = 0;
	public const int QUEST_CLOSE = 1;
	public const int QUEST_LOCK = 2;

	public long						m_QuestId;
	public int						m_QuestNo;
	public VillageSoloMain.eQuestType		m_QuestType;
	public string					m_QuestName;
	public int						m_Difficult;
	public int[]					m_DropKind;
	public int[]					m_DropValue;
	public bool[]					m_DropFg;
	/// <summary>
	/// Only these initializers set the three clear-reward fields to -1; Clear leaves them
	/// unchanged, so they keep their values across a Clear.
	/// </summary>
	public int						m_ClearRewardKind = -1;
	public int						m_ClearRewardValue = -1;
	public int						m_ClearRewardCount = -1;
	public int						m_CompRewardKind;
	public int						m_CompRewardValue;
	public int						m_CompRewardCount;
	public VillageSoloMain.eQuestRead		m_ReadStatus;
	public VillageSoloMain.eQuestStat		m_QuestStatus;
	public bool						m_BattleFg;

	public string					m_RecommendLevel;
	public VillageSoloMain.eLimitWepLvType	m_LimitWepLvType;
	public int						m_LimitWepLv;
	public int						m_LimitPlayerLv;
	public int						m_NeedType;
	public int						m_NeedItemId;
	public int						m_NeedCount;
	public int						m_ContinueCount;
	public bool						m_BomdoraEnable;

	public int						m_QuestLock;
	public ComRewardData			m_FirstRewardData;

	/// <summary>
	/// The arrays must exist before Clear, which loops over m_DropKind.Length; item_num 0 gives
	/// empty arrays, and a negative value throws on allocation.
	/// </summary>
	public VillageSoloQuestInfo( int item_num ) {
		m_DropKind				= new int[item_num];
		m_DropValue				= new int[item_num];
		m_DropFg				= new bool[item_num];
		m_FirstRewardData		= new ComRewardData();
		Clear();
	}

	public void Clear() {
		// Each drop slot is reset to -1 kind and value with its flag off; all three arrays share
		// one length.
		for ( int i = 0; i < m_DropKind.Length; i++ ) {
			m_DropKind[i]			= -1;
			m_DropValue[i]			= -1;
			m_DropFg[i]				= false;
		}

		m_QuestId				= -1;
		m_QuestNo				= -1;
		m_QuestType				= VillageSoloMain.eQuestType.NONE;
		m_QuestName				= string.Empty;
		m_Difficult				= 0;

		m_CompRewardKind		= -1;
		m_CompRewardValue		= -1;
		m_CompRewardCount		= 0;
		m_ReadStatus			= VillageSoloMain.eQuestRead.NONE;
		m_QuestStatus			= VillageSoloMain.eQuestStat.NONE;
		m_BattleFg				= false;

		m_RecommendLevel		= string.Empty;
		m_LimitWepLvType = VillageSoloMain.eLimitWepLvType.NONE;
		m_LimitWepLv = 0;
		m_LimitPlayerLv = 0;

		m_NeedType				= 0;
		m_NeedItemId			= -1;
		m_NeedCount				= 0;
		// After a Clear, m_ContinueCount is 99 and m_BomdoraEnable is true rather than 0 and
		// false.
		m_ContinueCount			= 99;
		m_BomdoraEnable			= true;
		m_QuestLock				= 0;
		// The first-reward object is reused and cleared in place rather than replaced.
		m_FirstRewardData.Clear();
	}
};
