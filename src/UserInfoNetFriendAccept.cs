/*
 * Answers a friend request from the user held in the work data, using the same NetBase pattern.
 * SetArgument stores the result object, work data and accept flag and resets the result.
 * RequestWithArgument sends the request unless an error page is requested. Success, error and
 * failure each record their outcome and clear m_Param, so a new SetArgument is needed before the
 * next request.
 */
using LitJson;


public class UserInfoNetFriendAccept : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UserInfoTool.UserInfoWorkData m_WorkData;
		public bool m_AcceptMode = true;
		
		public Param(CallBackResultData a_resultdata, UserInfoTool.UserInfoWorkData a_workdata, bool a_accepttmode)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_AcceptMode = a_accepttmode;
			// 初期化
			m_ResultData.Reset();
		}
	}
	private Param m_Param;
	
	public UserInfoNetFriendAccept()
	{
		m_Param = null;
	}

	public void SetArgument
	(
		CallBackResultData a_resultdata, 
		UserInfoTool.UserInfoWorkData a_workdata, 
		bool a_accepttmode
	)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_accepttmode);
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
		SetAction(HttpAdrData.GetCommonUrl() + "Friend/friendRequestApproval");

		// パラメータ
		if(m_Param != null)
		{
			// The user being answered is the one whose profile is in m_WorkData.
			AddParam("approvalUserId", m_Param.m_WorkData.m_UserId);
			if(m_Param.m_AcceptMode)
			{
				// Status "1" is sent when accepting and "2" for any other answer, for example when
				// a_accepttmode is false.
				AddParam("status", "1");
			}
			else
			{
				AddParam("status", "2");
			}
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
			// Only the error code and message are recorded; issuccess is not set on this path.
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
