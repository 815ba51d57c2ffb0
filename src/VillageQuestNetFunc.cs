/*
 * Requests data for a solo quest over HTTP and turns the JSON reply into a VillageSoloQuestDetail.
 * A second request reports an event quest result and ignores the reply. Both classes override the
 * NetBase hooks: DoRequest sets the endpoint and parameters from the boxed call arguments, and the
 * DoDid* methods handle the outcome. On success the quest-data request also copies the clear
 * status and reward numbers into static ComBattle fields, so every successful parse changes shared
 * battle state.
 */
using System;
using LitJson;

/// <summary>
/// Reports an event quest result by sending the quest id to setEventQuestResult. Success, error and
/// failure are all ignored, so the caller gets nothing back.
/// </summary>
public class VillageQuestNetGetEventResult : NetBase
{
	private VillageSoloMain			m_SoloMain;

	public VillageQuestNetGetEventResult(VillageSoloMain solo_main)
	{
		m_SoloMain = solo_main;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "SoloChallenge/setEventQuestResult");

		// args[0] must be a boxed int. A boxed long or any other type throws InvalidCastException
		// on unboxing.
		AddParam("questId", ((int)args[0]).ToString());
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// Fetches one solo quest's details and keeps them in m_QuestDetail for the screen to read through
/// Detail and the Bomdora properties.
/// </summary>
public class VillageQuestNetGetQuestData : NetBase
{
	private VillageSoloQuestDetail	m_QuestDetail;

	public VillageQuestNetGetQuestData()
	{
	}

	public VillageSoloQuestDetail Detail { get { return m_QuestDetail; } }
	/// <summary>
	/// m_QuestDetail stays null until the first successful response, so these properties throw
	/// NullReferenceException if they are read before that.
	/// </summary>
	public int[] BomdoraItemIdList { get { return m_QuestDetail.m_BomdoraItemId; } }
	public int[] BomdoraIdList { get { return m_QuestDetail.m_BomdoraSkillId; } }
	public int[] BomdoraIconIdList { get { return m_QuestDetail.m_BomdoraIconId; } }
	/// <summary>
	/// Matches the length of the other three Bomdora arrays, because all four are sized from the
	/// same JSON array.
	/// </summary>
	public int BomdoraIdListNum { get { return m_QuestDetail.m_BomdoraSkillId.Length; } }

	public bool BomdoraEnable { get { return m_QuestDetail.m_BomdoraEnable; } }

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "SoloChallenge/getSoloQuestData");

		// Unlike the event-result request, args[0] here must be a boxed Int64, and it is sent as a
		// number rather than a string.
		Int64 questId = (Int64)args[0];
		AddParam("questId", questId);
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		// A new detail object is made on each success, so a Detail reference taken earlier keeps
		// the older data.
		m_QuestDetail = new VillageSoloQuestDetail();
		
		// int.Parse throws FormatException on any non-integer string, so one malformed required
		// field stops the parse and leaves the new object partly filled.
		m_QuestDetail.m_QuestId						= int.Parse(NetUtil.GetJsonString(jdata, "questId",				null));
		m_QuestDetail.m_QuestNo						= int.Parse(NetUtil.GetJsonString(jdata, "questNo",				null));
		m_QuestDetail.m_QuestType					= (VillageSoloMain.eQuestType)(int.Parse(NetUtil.GetJsonString(jdata, "questType",				null)));
		m_QuestDetail.m_QuestName					= NetUtil.GetJsonString(jdata, "questName",			null);
		m_QuestDetail.m_QuestDesc					= NetUtil.GetJsonString(jdata, "questDesc",			null);
		// The description passes through ConvTextSpecialTag before it is stored, so the screen
		// gets the converted text.
		m_QuestDetail.m_QuestDesc					= ComMessage.ConvTextSpecialTag(m_QuestDetail.m_QuestDesc);
		m_QuestDetail.m_Difficult					= int.Parse(NetUtil.GetJsonString(jdata, "difficulty",			null));
		// Reward slots 0 to 2 come from the keys suffixed 1 to 3. The kind is cast to the enum
		// without a range check.
		m_QuestDetail.m_RewardKind[0]				= (VillageSoloMain.eQuestRewardType)(int.Parse(NetUtil.GetJsonString(jdata, "rewardKind1",				null)));
		m_QuestDetail.m_RewardValue[0]				= int.Parse(NetUtil.GetJsonString(jdata, "rewardValue1",			null));
		m_QuestDetail.m_RewardClear[0]				= int.Parse(NetUtil.GetJsonString(jdata, "dropFlg1",			null));
		m_QuestDetail.m_RewardKind[1]				= (VillageSoloMain.eQuestRewardType)(int.Parse(NetUtil.GetJsonString(jdata, "rewardKind2",				null)));
		m_QuestDetail.m_RewardValue[1]				= int.Parse(NetUtil.GetJsonString(jdata, "rewardValue2",			null));
		m_QuestDetail.m_RewardClear[1]				= int.Parse(NetUtil.GetJsonString(jdata, "dropFlg2",			null));
		m_QuestDetail.m_RewardKind[2]				= (VillageSoloMain.eQuestRewardType)(int.Parse(NetUtil.GetJsonString(jdata, "rewardKind3",				null)));
		m_QuestDetail.m_RewardValue[2]				= int.Parse(NetUtil.GetJsonString(jdata, "rewardValue3",			null));
		m_QuestDetail.m_RewardClear[2]				= int.Parse(NetUtil.GetJsonString(jdata, "dropFlg3",			null));
		m_QuestDetail.m_ClearRewardKind				= int.Parse(NetUtil.GetJsonString(jdata, "clearRewardKind",		null));
		m_QuestDetail.m_ClearRewardValue			= int.Parse(NetUtil.GetJsonString(jdata, "clearRewardValue",	null));
		m_QuestDetail.m_ClearRewardCount			= int.Parse(NetUtil.GetJsonString(jdata, "clearRewardCount",	null));
		m_QuestDetail.m_CompRewardKind				= int.Parse(NetUtil.GetJsonString(jdata, "completeRewardKind",	null));
		m_QuestDetail.m_CompRewardValue				= int.Parse(NetUtil.GetJsonString(jdata, "completeRewardValue",	null));
		m_QuestDetail.m_CompRewardCount				= int.Parse(NetUtil.GetJsonString(jdata, "completeRewardCount",	null));
		m_QuestDetail.m_BgmId						= int.Parse(NetUtil.GetJsonString(jdata, "bgmId",				null));
		m_QuestDetail.m_ReadStatus					= (VillageSoloMain.eQuestRead)(int.Parse(NetUtil.GetJsonString(jdata, "readStatus",				null)));
		m_QuestDetail.m_QuestStatus					= (VillageSoloMain.eQuestStat)(int.Parse(NetUtil.GetJsonString(jdata, "questStatus",			null)));
		m_QuestDetail.m_ClearRewardKind				= int.Parse(NetUtil.GetJsonString(jdata, "clearRewardKind",		null));
		m_QuestDetail.m_ClearRewardValue			= int.Parse(NetUtil.GetJsonString(jdata, "clearRewardValue",	null));
		m_QuestDetail.m_ClearRewardCount			= int.Parse(NetUtil.GetJsonString(jdata, "clearRewardCount",	null));

		// The four arrays are parallel, and index i refers to the same bombDoraList entry in each.
		// An empty list gives zero-length arrays.
		JsonData	jarr = NetUtil.GetJsonArray(jdata, "bombDoraList");
		m_QuestDetail.m_BomdoraItemId				= new int[jarr.Count];
		m_QuestDetail.m_BomdoraSkillId				= new int[jarr.Count];
		m_QuestDetail.m_BomdoraCount				= new int[jarr.Count];
		m_QuestDetail.m_BomdoraIconId				= new int[jarr.Count];

		for(int i = 0; i < jarr.Count; i++)
		{
			JsonData jbomb							= jarr[i];
			m_QuestDetail.m_BomdoraItemId[i]		= int.Parse(NetUtil.GetJsonString(jbomb, "mItemId",			null));
			m_QuestDetail.m_BomdoraSkillId[i]		= int.Parse(NetUtil.GetJsonString(jbomb, "skillId",			null));
			m_QuestDetail.m_BomdoraCount[i]			= int.Parse(NetUtil.GetJsonString(jbomb, "skillCount",		null));
			m_QuestDetail.m_BomdoraIconId[i]		= int.Parse(NetUtil.GetJsonString(jbomb, "iconId",			null));
		}

		m_QuestDetail.m_LimitWepLvType				= (VillageSoloMain.eLimitWepLvType)(int.Parse(NetUtil.GetJsonString(jdata, "needWeaponLevelType",	null)));
		m_QuestDetail.m_LimitWepLv					= int.Parse(NetUtil.GetJsonString(jdata, "needWeaponLevel",		null));
		m_QuestDetail.m_LimitPlayerLv				= int.Parse(NetUtil.GetJsonString(jdata, "needPlayerLevel",		null));
		m_QuestDetail.m_NeedType					= int.Parse(NetUtil.GetJsonString(jdata, "needStartType",		null));
		m_QuestDetail.m_NeedItemId					= int.Parse(NetUtil.GetJsonString(jdata, "needItemId",			null));
		m_QuestDetail.m_NeedCount					= int.Parse(NetUtil.GetJsonString(jdata, "needCount",			null));
		m_QuestDetail.m_RecommendLevel				= NetUtil.GetJsonString(jdata, "recommendLevel",		null);
		// 99 stays as the value when continueCount is absent or is not an integer.
		m_QuestDetail.m_ContinueCount				= 99;
		if(NetUtil.ChkJsonArray(jdata, "continueCount"))
		{
			int continueCount;
			if(int.TryParse(NetUtil.GetJsonString(jdata, "continueCount",		null), out continueCount))
			{
				m_QuestDetail.m_ContinueCount			= continueCount;
			}
		}
		// The flag is overwritten only when the key is present and parses. A value of 1 gives
		// true, and any other integer gives false.
		if(NetUtil.ChkJsonArray(jdata, "bombDoraFlg"))
		{
			int bombDoraFlg;
			if(int.TryParse(NetUtil.GetJsonString(jdata, "bombDoraFlg",		null), out bombDoraFlg))
			{
				m_QuestDetail.m_BomdoraEnable		= (bombDoraFlg == 1);
			}
		}

		// A recommended level of "-1" becomes an empty string, so no level is shown.
		if(m_QuestDetail.m_RecommendLevel == "-1")
		{
			m_QuestDetail.m_RecommendLevel = string.Empty;
		}

		// This is a static side effect, and each later successful request overwrites it.
		if(m_QuestDetail.m_QuestStatus == VillageSoloMain.eQuestStat.CLEAR) {
			ComBattle.SoloClearFg = true;
		} else {
			ComBattle.SoloClearFg = false;
		}
		// Row i holds reward slot i, with column 0 for the kind, column 1 for the value and column
		// 2 for the drop flag. For example, rewardKind2 = 5, rewardValue2 = 100 and dropFlg2 = 1
		// give row 1 = {5, 100, 1}.
		for(int i = 0; i < 3; i++) {
			ComBattle.CompDropItemNo[i, 0] = (int)m_QuestDetail.m_RewardKind[i];
			ComBattle.CompDropItemNo[i, 1] = m_QuestDetail.m_RewardValue[i];
			ComBattle.CompDropItemNo[i, 2] = m_QuestDetail.m_RewardClear[i];
		}
		// Only the complete-reward kind and value are copied here; the count is not.
		ComBattle.CompRewardItemNo[0] = m_QuestDetail.m_CompRewardKind;
		ComBattle.CompRewardItemNo[1] = m_QuestDetail.m_CompRewardValue;
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
