/*
 * Sends a mail to another user. SetArgument stores the result object, the work data, the body text
 * and the target user id. DoRequest posts targetUserId and body to Mail/sendMail. Success only
 * marks the result object successful and leaves the mail lists untouched, and every handler clears
 * m_Param afterwards.
 */
using UnityEngine;

public class MailNetSendMail : NetBase
{
	//=========================================================================
	//	引数向け構造体
	//=========================================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public MailTool.MailWorkData m_WorkData;
		/// <summary>
		/// The target user id, sent as its decimal string. The default of -1 is replaced by the
		/// constructor.
		/// </summary>
		public long m_UserId = -1;
		public string m_Body;
		
		public Param( CallBackResultData a_resultdata,
		              MailTool.MailWorkData a_workdata,
		              string a_body,
		              long a_userid
		            )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Body = a_body;
			m_UserId = a_userid;
			
			// The caller's result object is reset when arguments are set.
			m_ResultData.Reset();
		}
	}
	private Param m_Param;

	//=========================================================================
	//	初期化:コンストラクタ
	//=========================================================================
	public MailNetSendMail()
	{
		m_Param = null;
	}
	
	//=========================================================================
	//	引数セット
	//=========================================================================
	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata, string a_body, long a_userid)
	{
		// The argument order is body before user id, unlike the order of the Param fields.
		m_Param = new Param(a_resultdata, a_workdata, a_body, a_userid);
	}
	
	//=========================================================================
	//	リクエスト発行
	//=========================================================================
	public void RequestWithArgument()
	{
		// ErrorPage_IsRequest decides between Request and Request_Error.
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}
	
	//=========================================================================
	//	リクエスト実行前の各種調整設定項目
	//=========================================================================
	protected override void DoRequest(params object[] a_args)
	{
		// ネット接続先URLの設定
		SetAction(HttpAdrData.GetCommonUrl() + "Mail/sendMail");
		
		//====================================================
		//	変数
		//====================================================
		if(m_Param != null)
		{
			AddParam("targetUserId", m_Param.m_UserId.ToString());
			// The body text is passed as given, with no conversion applied here.
			AddParam("body", m_Param.m_Body);
		}
		else
		{
		}
	}
	
	//=========================================================================
	//	リクエスト成功後に呼び出される処理
	//=========================================================================
	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if(m_Param == null)
		{
		}
		else
		{
			//====================================================
			//	成功
			//====================================================
			m_Param.m_ResultData.issuccess = true;
			// The sent list is not refreshed here, so showing the new mail requires a new
			// sent-list request.
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		m_Param = null;
	}
	
	//=========================================================================
	//	リクエスト異常終了時に呼び出される処理
	//=========================================================================
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param == null)
		{
		}
		else
		{
			//====================================================
			//	失敗(エラー)
			//====================================================
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			// Only the network result code and message are recorded.
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}
	//=========================================================================
	//	リクエスト異常終了時に呼び出される処理
	//=========================================================================
	protected override void DoDidFailure()
	{
		if(m_Param == null)
		{
		}
		else
		{
			//====================================================
			//	失敗(アボート)
			//====================================================
		}
		// An aborted request only releases the arguments.
		m_Param = null;
	}
}
