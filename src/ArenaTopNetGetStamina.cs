
/// <summary>
/// Fetches the player's sortie arena point from the server, stores it in static ComUser fields and
/// marks the bound CallBackResultData as successful. The call order matches the arena list request.
/// SetArgument binds the result and work objects and resets the result. RequestWithArgument sends
/// the request unless an error-page jump is pending. Each reply handler then clears the binding, so
/// SetArgument is needed before every request.
/// </summary>
public class ArenaTopNetGetStamina : NetBase
{
	//リクエスト時の引数.
	private class Param
	{
		public CallBackResultData	m_ResultData;
		public ArenaTopTool.ArenaTopWorkData	m_WorkData;
		
		public Param( CallBackResultData a_resultdata, ArenaTopTool.ArenaTopWorkData a_workata )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workata;
			// リザルトデータの内容を削除.
			m_ResultData.Reset();
		}
	}
	
	//変数郡.
	private Param	m_Param = null;
	
	//=========================================================================
	public ArenaTopNetGetStamina()
		: base()
	{
	}
	//=========================================================================
	public void SetArgument( CallBackResultData a_resultdata, ArenaTopTool.ArenaTopWorkData a_workdata )
	{
		m_Param	= new Param( a_resultdata, a_workdata );
	}
	//=========================================================================
	public void RequestWithArgument()
	{
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false )
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	//=========================================================================
	protected override void DoRequest( params object[] a_args )
	{
		SetAction( HttpAdrData.GetCommonUrl()+"user/getSallyPoint" );

		//送信データの作成.
		if( m_Param != null )
		{	
		}
	}
	//=========================================================================
	//レスポンス時処理.
	protected override void DoDidSuccess( LitJson.JsonData a_json )
	{
		// The point values go to ComUser statics rather than to the work data, so any reader of
		// ComUser sees them after a successful reply.
		if( m_Param != null )
		{
			CallBackResultData resultdata = m_Param.m_ResultData;
			
			resultdata.issuccess = true;
			resultdata.message = CallBackResultData.eMessage.None;
			
			//返ってきたデータ類の格納.
			ComUser.SortieArenaPointRest = (int)LayoutDataTool.Json_GetLongValue( a_json, "sallyArenaPoint" );
			ComUser.SortieArenaAddTime = LayoutDataTool.Json_GetDateValue( a_json, "sallyArenaPointUpdDt" );
		}
		else
		{
		}
		
		m_Param = null;
	}
	//=========================================================================
	//レスポンスエラー時処理.
	protected override void DoDidError( LitJson.JsonData a_json )
	{
		// On a server error only the result code and message are kept, and the ComUser values stay
		// as they were.
		if( m_Param != null )
		{
			CallBackResultData resultdata = m_Param.m_ResultData;

			//ネットリザルトステートを覚えとく.
			resultdata.result_netresultcode		= ResultCode;
			resultdata.result_netresultmessage	= ErrorMessage;
		}
		else
		{
		}
		
		m_Param = null;
	}
	//=========================================================================
	//通信失敗時の処理.
	protected override void DoDidFailure()
	{
		if( m_Param != null )
		{
		}
		else
		{
		}
		
		m_Param = null;
	}
}
