/// <summary>
/// Removes one member from the union by member-list index and flags union info for refetch on
/// success. Errors copy the result code and message, and code -20920 also sets the kicked flag and
/// MyUnionId to -2. Every handler clears m_Param, so SetArgument must come before each request.
/// </summary>
public class UnionNetExpulsion : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public UnionTool.UnionWorkData m_WorkData;

		public int m_Data_ListIndex = -1;

		public Param(
			CallBackResultData a_resultdata,
			UnionTool.UnionWorkData a_workdata,
			int a_data_listindex
		)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;

			m_ResultData.Reset();
		}
	}

	private Param m_Param;
	
	//====================
	
	public UnionNetExpulsion()
	{
		m_Param = null;
	}
	
	public void SetArgument(
		CallBackResultData a_resultdata,
		UnionTool.UnionWorkData a_workdata,
		int a_data_listindex
	)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex);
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
		SetAction(HttpAdrData.GetCommonUrl() + "union/expulsion");
		
		if (m_Param != null)
		{
			AddParam("unionId", m_Param.m_WorkData.m_UnionId.ToString());
			
			// The target is looked up in m_MemberList when the request is built, so the index must
			// still point at the intended member and be in range at that moment.
			AddParam("targetUser", m_Param.m_WorkData.m_MemberList[m_Param.m_Data_ListIndex].m_UserId.ToString());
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
			
		}
		
		m_Param = null;
	}
	
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
			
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
