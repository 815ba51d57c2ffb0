/// <summary>
/// Sends an accept or reject for one pending join application and writes the outcome into a
/// caller-owned CallBackResultData and union work data. SetArgument stores the arguments and resets
/// the result, and RequestWithArgument then calls Request, or Request_Error when an error-page jump
/// is pending. Each of the three handlers clears m_Param, so each SetArgument serves one request.
/// </summary>
public class UnionNetApplyWaitAccept : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public UnionTool.UnionWorkData m_WorkData;

		public int m_Data_ListIndex = -1;

		public bool m_AcceptFlag;

		public Param(
			CallBackResultData a_resultdata,
			UnionTool.UnionWorkData a_workdata,
			int a_data_listindex,
			bool a_acceptflag
		)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;
			m_AcceptFlag = a_acceptflag;

			m_ResultData.Reset();
		}
	}

	private Param m_Param;
	
	//====================
	
	public UnionNetApplyWaitAccept()
	{
		m_Param = null;
	}
	
	public void SetArgument(
		CallBackResultData a_resultdata,
		UnionTool.UnionWorkData a_workdata,
		int a_data_listindex,
		bool a_acceptflag
	)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex, a_acceptflag);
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
		SetAction(HttpAdrData.GetCommonUrl() + "union/applyAccept");
		
		if (m_Param != null)
		{
			// A true flag sends accept "1" and a false flag sends "2".
			if (m_Param.m_AcceptFlag)
			{
				//許可
				AddParam("accept", "1");
			}
			else
			{
				//却下
				AddParam("accept", "2");
			}
			
			AddParam("unionId", m_Param.m_WorkData.m_UnionId.ToString());
			
			// The applicant is read from m_ApplyWaitList when the request is built, so the index
			// must be in range for the list at that moment, not only when SetArgument ran.
			AddParam("applyUser", m_Param.m_WorkData.m_ApplyWaitList[m_Param.m_Data_ListIndex].m_UserId.ToString());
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
			// Success flags both union info and the apply wait list for refetch.
			m_Param.m_WorkData.m_Need_ApplyWaitList = true;
		}
		
		m_Param = null;
	}
	
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
			
			// Result code -20920 also sets UnionTool.s_IsKicked, flags info for refetch and sets
			// MyUnionId to -2.
			if ( ResultCode == -20920 )
			{
				m_Param.m_WorkData.m_Need_Info = true;
				UnionTool.s_IsKicked = true;
				ComUser.MyUnionId = -2;
			}
		}
		
		m_Param = null;
	}
	
	protected override void DoDidFailure()
	{
		m_Param = null;
	}
};
