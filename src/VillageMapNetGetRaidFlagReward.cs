/*
 * Asks the server for the find-raid reward list and reports through RaidFlag whether that list
 * held at least one entry.
 */
using LitJson;

public class VillageMapNetGetRaidFlagReward : NetBase
{
	private bool m_RaidFlag;

	public bool RaidFlag
	{
		get { return m_RaidFlag; }
	}

	protected override void DoRequest(params object[] args)
	{
		// Reset before each send, so an error, a failure or an empty list leaves RaidFlag false
		// rather than a stale true.
		m_RaidFlag = false;
		SetAction(HttpAdrData.GetCommonUrl() + "findRaid/getFindRewardList");
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		if (NetUtil.ChkJsonArray(jdata, "rewardList") == true)
		{
			JsonData jRewardList = NetUtil.GetJsonArray(jdata, "rewardList");
			if (jRewardList != null && jRewardList.Count > 0)
			{
				m_RaidFlag = true;
			}
		}
	}

	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
