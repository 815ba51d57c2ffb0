/*
 * Clears a quest that has no battle by sending its id, which must be a boxed long, to
 * SoloChallenge/clearNoBattleQuest, and keeps any first-clear reward from the reply.
 */
using System;

public class VillageSoloQuestNetNoBattleClear : NetBase
{
	public int m_FirstRewardValue;
	public int m_FirstRewardCount;
	public int m_FirstRewardKind = -1;

	public VillageSoloQuestNetNoBattleClear(){}
	protected override void DoRequest( params System.Object[] args ) 
	{
		m_FirstRewardKind = -1;
		m_FirstRewardValue = 0;
		m_FirstRewardCount = 0;

		SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/clearNoBattleQuest" );

		long questId = (long)args[0];

		AddParam( "questId", questId );
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// All three reward fields are read only when firstRewardKind is reported. Otherwise the
		// kind stays -1 and the value and count stay 0 from DoRequest's reset.
		if(NetUtil.ChkJsonArray(jdata,"firstRewardKind")){
			m_FirstRewardKind	= int.Parse( NetUtil.GetJsonString( jdata, "firstRewardKind", null ) );
			m_FirstRewardValue	= int.Parse( NetUtil.GetJsonString( jdata, "firstRewardValue", null ) );
			m_FirstRewardCount	= int.Parse( NetUtil.GetJsonString( jdata, "firstRewardCount", null ) );
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}

}
