/**
 * @brief 連合詳細取得
 */
public
		class
	ComNetReqUnionDetail	:	NetBase
{
	//============================================================
	//	インスタンス関係
	//============================================================
	public	ComNetReqUnionDetail()
	{
	}
	
	//============================================================
	//	継承：通信
	//============================================================
	protected override void DoRequest( params object[] args )
	{
		// Builds the endpoint by appending the union-detail path to the common base URL that
		// HttpAdrData supplies.
		SetAction( HttpAdrData.GetCommonUrl() + "union/getUnionDetail" );
		// args[0] must be a boxed long, because an int or null throws at this unboxing cast; the
		// id is sent as a decimal string, so 42L becomes "42".
		AddParam( "unionId", ( (long)args[0] ).ToString() );
	}

	/// <summary>
	/// The response JSON is not read here, so a success stores no state in this class.
	/// </summary>
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
	}

	/// <summary>
	/// Server-side error replies get no handling in this class.
	/// </summary>
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	/// <summary>
	/// Transport failures get no handling here either.
	/// </summary>
	protected override void DoDidFailure()
	{
	}

	//============================================================
	//	継承終り
	//============================================================
	
	
};//	ComNetReqUnionDetail
