/*
 * Marks a solo quest as read by sending its id, a boxed long, to
 * SoloChallenge/setSoloQuestReadStatus. TabNewFg then holds the reply's questStatusNew, where 0
 * gives false and any other number gives true.
 */
using System;


public class VillageSoloQuestNetSetReadState : NetBase
{
	private bool m_TabNewFg = false;

	public VillageSoloQuestNetSetReadState(){}

	public bool TabNewFg{
		get{ return m_TabNewFg; }
	}

	protected override void DoRequest( params System.Object[] args ) 
	{
		SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/setSoloQuestReadStatus" );

		long id;
		id = (long)args[0];

		AddParam( "questId", id );

	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		m_TabNewFg = int.Parse( NetUtil.GetJsonString( jdata, "questStatusNew", null ) ) == 0 ? false : true;
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
		
	}

	protected override void DoDidFailure()
	{

	}

}
