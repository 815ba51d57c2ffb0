/// <summary>
/// Asks the server to drop the player out of the union given by the work data, then updates local
/// membership state on success. Each handler clears m_Param, so the arguments serve one request; on
/// error only the result code and message are copied.
/// </summary>
public class UnionNetBreakRetire : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public UnionTool.UnionWorkData m_WorkData;

		public Param(
			CallBackResultData a_resultdata,
			UnionTool.UnionWorkData a_workdata
		)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;

			m_ResultData.Reset();
		}
	}

	private Param m_Param;
	
	//====================
	
	public UnionNetBreakRetire()
	{
		m_Param = null;
	}
	
	public void SetArgument(
		CallBackResultData a_resultdata,
		UnionTool.UnionWorkData a_workdata
	)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}
	
	public void RequestWithArgument()
	{
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	
	protected override void DoRequest(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "union/dropout");
		
		if (m_Param != null)
		{
			AddParam("unionId", m_Param.m_WorkData.m_UnionId.ToString());
		}
	}
	
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			//データ抽出----
			m_Param.m_ResultData.issuccess = true;
			
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			//----
			
			m_Param.m_WorkData.m_Need_Info = true;
			// On success the player stops being leader, MyUnionId becomes -2 and union info is
			// flagged for refetch; unlike the other union requests, errors here leave the work
			// data untouched.
			m_Param.m_WorkData.m_IsLeader = false;
			ComUser.MyUnionId = -2;
		}
		
		m_Param = null;
	}
	
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		
		m_Param = null;
	}
	
	protected override void DoDidFailure()
	{
		m_Param = null;
	}
};
