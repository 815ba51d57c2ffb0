/// <summary>
/// Holds one SNS posting event's data and wraps two server calls. VillageSnsNetGetInfo requests
/// Sns/getSns and fills an SnsInfo from the reply, while VillageSnsNetGetReward sends an event id
/// and kind to Sns/snsReward. Each one overrides NetBase's DoRequest to set its endpoint and
/// parameters.
/// </summary>
public class SnsInfo
{
	public long	startDt			= 0;
	public long	endDt			= 0;

	public int	snsEventId	= -1;
	public short eventKind		= -1;
	public string eventText	= string.Empty;
	public string postTextFixed	= string.Empty;
	public string postTextFree	= string.Empty;

	//Twitter投稿回数
	public short twitterCount	= 0;
	//Facebook投稿回数
	public short facebookCount	= 0;
	//投稿すると貰える報酬種類
	public int rewardKind	= -1;
	//投稿すると貰える報酬個数
	public int rewardValue	= 0;
	//投稿で報酬を返却する時の最大数
	public int rewardCount	= 0;
}

/// <summary>
/// SNS投稿申請
/// </summary>
public class VillageSnsNetGetInfo : NetBase
{
	SnsInfo m_Info;

	/// <summary>
	/// SNS投稿申請
	/// </summary>
	public VillageSnsNetGetInfo()
	{
	}

	public SnsInfo SnsInfo
	{
		get { return m_Info; }
	}

	protected override void DoRequest( params object[] args )
	{
		SetAction( HttpAdrData.GetCommonUrl() + "Sns/getSns" );
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// m_Info stays null when the reply has no snsEventId, so a null SnsInfo means there is no
		// event.
		m_Info = null;
		if( NetUtil.GetJsonString( jdata,"snsEventId",null ) != null )
		{
			m_Info = new SnsInfo();
			// int.Parse and short.Parse throw if a field's string is not a number.
			m_Info.snsEventId			= int.Parse(NetUtil.GetJsonString( jdata,"snsEventId" ));
			m_Info.startDt				= UtilClock.ConvDateTime(NetUtil.GetJsonString( jdata,"startDt" ),0);
			m_Info.endDt				= UtilClock.ConvDateTime(NetUtil.GetJsonString( jdata,"endDt" ),0);
			m_Info.eventKind			= short.Parse(NetUtil.GetJsonString( jdata,"eventKind" ));
			m_Info.eventText			= NetUtil.GetJsonString( jdata, "eventText" );
			// The JSON key "postText" fills postTextFixed.
			m_Info.postTextFixed		= NetUtil.GetJsonString( jdata, "postText" );
			m_Info.postTextFree			= NetUtil.GetJsonString( jdata, "postTextFree" );
			m_Info.twitterCount			= short.Parse(NetUtil.GetJsonString( jdata,"twitterCount" ));
			m_Info.facebookCount		= short.Parse(NetUtil.GetJsonString( jdata,"facebookCount" ));
			m_Info.rewardKind			= int.Parse(NetUtil.GetJsonString( jdata,"rewardKind" ));
			m_Info.rewardValue			= int.Parse(NetUtil.GetJsonString( jdata,"rewardValue" ));
			m_Info.rewardCount			= int.Parse(NetUtil.GetJsonString( jdata,"rewardCount" ));
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}

/// <summary>
/// SNS投稿報酬申請
/// </summary>
public class VillageSnsNetGetReward : NetBase
{
	/// <summary>
	/// SNS投稿申請
	/// </summary>
	public VillageSnsNetGetReward()
	{
	}

 	protected override void DoRequest( params object[] args )
	{
		SetAction( HttpAdrData.GetCommonUrl() + "Sns/snsReward" );
		// args[0] must be a boxed int and args[1] a boxed short. The (int)(short) cast unboxes the
		// short and then widens it, so passing an int as args[1] throws InvalidCastException.
		AddParam( "snsEventId", (int)args[0] );
		AddParam( "eventKind", (int)(short)args[1] );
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
