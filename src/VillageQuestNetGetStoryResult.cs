/*
 * Reports a story quest result. DoRequest sends args[0], which must be a boxed int, as a string
 * questId to SoloChallenge/setStoryQuestResult, and every response handler ignores the reply.
 */
using System;

public class VillageQuestNetGetStoryResult : NetBase
{
	VillageSoloMain m_SoloMain = null;

	public VillageQuestNetGetStoryResult( VillageSoloMain solo_main )
	{
		m_SoloMain = solo_main;
	}


	protected override void DoRequest( params System.Object[] args ) 
	{
		SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/setStoryQuestResult" );

		string questId = ( (int)args[0] ).ToString();

		AddParam("questId", questId);
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}

}
