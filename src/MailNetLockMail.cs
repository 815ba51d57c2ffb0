/*
 * Sets or clears the favorite flag, stored locally as m_LocktFlag, on one mail in either the
 * received or the sent list. SetArgument records which list, the entry's position and the wanted
 * flag. DoRequest sends the entry's mail id, favorite as "1" or "0" and mode as "0" for received
 * or "1" for sent to Mail/setMailFavorite. On success the same entry's m_LocktFlag is updated
 * locally, and every handler clears m_Param.
 */
using UnityEngine;

public class MailNetLockMail : NetBase
{
	//=========================================================================
	//	引数向け構造体
	//=========================================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public MailTool.MailWorkData m_WorkData;
		/// <summary>
		/// True selects m_RecvMailList and false selects m_SendMailList. The same choice is used in
		/// DoRequest and DoDidSuccess.
		/// </summary>
		public bool m_RecvListMode;
		/// <summary>
		/// This is a position in the selected list. It must still point at the same entry when
		/// DoDidSuccess runs.
		/// </summary>
		public int m_Data_ListIndex = -1;
		public bool m_LockFlag;
		
		public Param( CallBackResultData a_resultdata,
		              MailTool.MailWorkData a_workdata,
		              bool a_recvlistmode,
		              int a_data_listindex,
		              bool a_lockflag
		            )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_RecvListMode = a_recvlistmode;
			m_Data_ListIndex = a_data_listindex;
			m_LockFlag = a_lockflag;
			
			// The caller's result object is reset at SetArgument time.
			m_ResultData.Reset();
		}
	}
	private Param m_Param;
	
	//=========================================================================
	//	初期化:コンストラクタ
	//=========================================================================
	public MailNetLockMail()
	{
		m_Param = null;
	}
	
	//=========================================================================
	//	引数セット
	//=========================================================================
	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata, bool a_recvlistmode, int a_data_listindex, bool a_lockflag)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_recvlistmode, a_data_listindex, a_lockflag);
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
		SetAction(HttpAdrData.GetCommonUrl() + "Mail/setMailFavorite");
		
		//====================================================
		//	変数
		//====================================================
		if(m_Param != null)
		{
			if(m_Param.m_RecvListMode == true)
			{
				// The index is used directly, so it must be a valid position in the chosen list.
				AddParamAllay("mailId", m_Param.m_WorkData.m_RecvMailList[m_Param.m_Data_ListIndex].m_MailId.ToString());
			}
			else
			{
				AddParamAllay("mailId", m_Param.m_WorkData.m_SendMailList[m_Param.m_Data_ListIndex].m_MailId.ToString());
			}
			
			if(m_Param.m_LockFlag == true)
			{
				AddParam("favorite", "1");
			}
			else
			{
				AddParam("favorite", "0");
			}
			
			if(m_Param.m_RecvListMode == true)
			{
				// The mode value sent to the server mirrors m_RecvListMode: "0" for received
				// mails, "1" for sent ones.
				AddParam("mode", "0");
			}
			else
			{
				AddParam("mode", "1");
			}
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
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			
			if(m_Param.m_RecvListMode == true)
			{
				// The local flag changes only after the server accepts the request. Error and
				// abort leave the entry as it was.
				m_Param.m_WorkData.m_RecvMailList[m_Param.m_Data_ListIndex].m_LocktFlag = m_Param.m_LockFlag;
			}
			else
			{
				m_Param.m_WorkData.m_SendMailList[m_Param.m_Data_ListIndex].m_LocktFlag = m_Param.m_LockFlag;
			}
	}
		// Arguments are released after success, so each toggle needs its own SetArgument.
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
