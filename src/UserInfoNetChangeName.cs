/*
 * Sends a user-name change to the server through NetBase. SetArgument stores the result object and
 * new name and resets the result. RequestWithArgument sends the request, or calls Request_Error
 * instead while an error page is requested. The Do callbacks then write the outcome into the
 * result object. Every outcome clears m_Param, so SetArgument has to be called again before each
 * request.
 */
using LitJson;


public class UserInfoNetChangeName : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UserInfoTool.UserInfoWorkData m_WorkData;
		public string m_UserName;
		
		public Param(CallBackResultData a_resultdata, UserInfoTool.UserInfoWorkData a_workdata, string a_username)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_UserName = a_username;
			// 初期化
			m_ResultData.Reset();
		}
	}
	private Param m_Param;
	
	public UserInfoNetChangeName()
	{
		m_Param = null;
	}

	public void SetArgument
	(
		CallBackResultData a_resultdata, 
		UserInfoTool.UserInfoWorkData a_workdata, 
		string a_username
	)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_username);
	}
	public void RequestWithArgument()
	{
		if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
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
		SetAction(HttpAdrData.GetCommonUrl() + "user/editUserName");

		// パラメータ
		if(m_Param != null)
		{
			// With no argument set, the request is sent without a userName parameter.
			AddParam("userName", m_Param.m_UserName);
		}
		else
		{
		}
	}
	
	protected override void DoDidSuccess(JsonData a_json)
	{
		if(m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		else
		{
		}
		
		// 処理終了
		m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if(m_Param != null)
		{
			// The server's code and message are recorded; issuccess is not set on this path.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		else
		{
		}
		
		// 処理終了
		m_Param = null;
	}

	protected override void DoDidFailure()
	{
		if(m_Param != null)
		{
		}
		
		// 処理終了
		m_Param = null;
	}
}
