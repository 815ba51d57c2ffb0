/// <summary>
/// Fetches the player's own join applications and sets m_IsJoinUnionRequestNow true only when an
/// entry for the work data's m_UnionId has status 0. The request carries no parameters, and m_Param
/// only routes the response into the caller's result and work data.
/// </summary>
public class UnionNetCheckJoinRequest : NetBase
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
	
	public UnionNetCheckJoinRequest()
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
		SetAction(HttpAdrData.GetCommonUrl() + "union/getMyApplyList");
	}
	
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			//データ抽出----
			m_Param.m_ResultData.issuccess = true;
			
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			//----

			m_Param.m_WorkData.m_IsJoinUnionRequestNow = false;
			
			LitJson.JsonData a_jsonData_unionList = LayoutDataTool.Json_GetItem(a_json, "unionList");
			if (a_jsonData_unionList != null)
			{
				for (int i=0; i<a_jsonData_unionList.Count; i++)
				{
					LitJson.JsonData a_item = (LitJson.JsonData)(a_jsonData_unionList[i]);
					
					long a_unionId = LayoutDataTool.Json_GetLongValue(a_item, "unionId");

					if (a_unionId == m_Param.m_WorkData.m_UnionId)
					{
						long a_status = LayoutDataTool.Json_GetLongValue(a_item, "status");

						//参加申請状態(0:申請中 1: 完了 2:キャンセル 3:タイムオーバー)
						switch ((int)a_status)
						{
						case 0:
							m_Param.m_WorkData.m_IsJoinUnionRequestNow = true;
							break;
						case 1:
						case 2:
						case 3:
							break;
						}
					}
				}
			}
			
			// The check flag is cleared only on success; an error clears the in-progress flag but
			// leaves m_Need_JoinUnionRequestCheck as it was.
			m_Param.m_WorkData.m_Need_JoinUnionRequestCheck = false;
			
		}
		
		m_Param = null;
	}
	
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
			
			m_Param.m_WorkData.m_IsJoinUnionRequestNow = false;
		}
		
		m_Param = null;
	}
	
	protected override void DoDidFailure()
	{
		m_Param = null;
	}
};
