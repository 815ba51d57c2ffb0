/*
 * Marks selected received mails as opened on the server and then locally. The mails are chosen by
 * their positions in MailWorkData.m_RecvMailList. SetArgument stores the result object, the work
 * data and the index list. DoRequest sends one recvMailId per non-negative index to
 * Mail/setMailOpened. On success the same entries get m_IsOpened set to true. Every handler clears
 * m_Param afterwards.
 */
using UnityEngine;

public class MailNetOpened : NetBase
{
	//=========================================================================
	//	引数向け構造体
	//=========================================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public MailTool.MailWorkData m_WorkData;
		/// <summary>
		/// These are positions in m_RecvMailList, and negative values are skipped both when sending
		/// and when updating.
		/// </summary>
		public System.Collections.Generic.List<int> m_Data_ListIndex;
		
		public Param( CallBackResultData a_resultdata,
		              MailTool.MailWorkData a_workdata,
		              System.Collections.Generic.List<int> a_data_listindex
		            )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;
			
			// The result object is reset when arguments are set.
			m_ResultData.Reset();
		}
	}
	private Param m_Param;
	
	//=========================================================================
	//	初期化:コンストラクタ
	//=========================================================================
	public MailNetOpened()
	{
		m_Param = null;
	}
	
	//=========================================================================
	//	引数セット
	//=========================================================================
	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata, System.Collections.Generic.List<int> a_data_listindex)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex);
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
		SetAction(HttpAdrData.GetCommonUrl() + "Mail/setMailOpened");
		
		//====================================================
		//	変数
		//====================================================
		if(m_Param != null)
		{
			for(int i_list = 0;i_list < m_Param.m_Data_ListIndex.Count;i_list ++)
			{
				// Negative indices are left out of the request. A list of only negative indices
				// sends no recvMailId at all.
				if(m_Param.m_Data_ListIndex[i_list] >= 0)
				{
					AddParamAllay("recvMailId", m_Param.m_WorkData.m_RecvMailList[m_Param.m_Data_ListIndex[i_list]].m_MailId.ToString());
				}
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
		// Without arguments the response is ignored.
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

			for(int i_item = 0;i_item < m_Param.m_Data_ListIndex.Count;i_item ++)
			{
				if(m_Param.m_Data_ListIndex[i_item] >= 0)
				{
					// Only the entries that were sent are marked opened, and m_UnreadRecvMailCount
					// is not changed here.
					m_Param.m_WorkData.m_RecvMailList[m_Param.m_Data_ListIndex[i_item]].m_IsOpened = true;
				}
			}
		}
		// Arguments are released after success.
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
			// Only the network result code and message are recorded, and no entry is marked
			// opened.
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
