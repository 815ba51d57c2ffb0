/*
 * Fetches the sent-mail list and rebuilds MailWorkData.m_SendMailList and m_SendMailCount from the
 * response. It uses the same SetArgument, RequestWithArgument and handler sequence as the
 * received-list request, with m_Param cleared by every handler. Entries record the recipient
 * instead of the sender. They are always marked opened, carry no rewards, and take their body only
 * from the plain body field. The list is sorted newest first.
 */
using UnityEngine;

public class MailNetGetSendMailList : NetBase
{
	//=========================================================================
	//	引数向け構造体
	//=========================================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public MailTool.MailWorkData m_WorkData;
		
		public Param( CallBackResultData a_resultdata,
		              MailTool.MailWorkData a_workdata
		            )
		{
			// The result object is reset when arguments are set. The handlers write into the
			// caller's own result and work-data instances.
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			
			m_ResultData.Reset();
		}
	}
	/// <summary>
	/// Null before SetArgument and after any handler finishes.
	/// </summary>
	private Param m_Param;
	
	//=========================================================================
	//	初期化:コンストラクタ
	//=========================================================================
	public MailNetGetSendMailList()
	{
		m_Param = null;
	}
	
	//=========================================================================
	//	引数セット
	//=========================================================================
	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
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
		SetAction(HttpAdrData.GetCommonUrl() + "Mail/getSendMailList");
		
		//====================================================
		//	変数
		//====================================================
		if(m_Param == null)
		{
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
		// Without arguments the response is dropped and the sent list is left as it was.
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
			
			//====================================================
			//	データ一覧を初期化
			//====================================================
			m_Param.m_WorkData.m_SendMailList.Clear();
			// The list and counter are reset first. A response without mailList gives an empty
			// list and a count of 0 while still reporting success.
			m_Param.m_WorkData.m_SendMailCount = 0;
			
			//====================================================
			//	一覧から作る
			//====================================================
			LitJson.JsonData list_json = LayoutDataTool.Json_GetItem(a_json, "mailList");
			
			if(list_json != null)
			{
				for(int i_list = 0;i_list < list_json.Count;i_list ++)
				{
					LitJson.JsonData flag_json = list_json[i_list];
					
					//--------------------------------------------------------------------------------
					// 新規エントリー生成
					//--------------------------------------------------------------------------------
					MailTool.MailListItem newentry = new MailTool.MailListItem();
					
					//--------------------------------------------------------------------------------
					// メールID
					//--------------------------------------------------------------------------------
					if(LayoutDataTool.Json_IsExistItem(flag_json, "sendMailId") == true)
					{
						// A missing sendMailId becomes -1, and this is the id MailNetLockMail
						// sends in send-list mode.
						newentry.m_MailId = LayoutDataTool.Json_GetLongValue(flag_json, "sendMailId");
					}
					else
					{
						newentry.m_MailId = -1;
					}
					
					//--------------------------------------------------------------------------------
					// OpendID
					//--------------------------------------------------------------------------------
					newentry.m_From_OpenUserId = string.Empty;
					
					//--------------------------------------------------------------------------------
					// ユーザー名
					//--------------------------------------------------------------------------------
					newentry.m_From_UserName = string.Empty;
					
					//--------------------------------------------------------------------------------
					// ユーザーID
					//--------------------------------------------------------------------------------
					newentry.m_From_UserId = -1;
					
					//--------------------------------------------------------------------------------
					// 送信相手のOpendID
					//--------------------------------------------------------------------------------
					newentry.m_To_OpenUserId = LayoutDataTool.Json_GetStringValue(flag_json, "recvUserOpenId");
					
					//--------------------------------------------------------------------------------
					// 送信相手のユーザー名
					//--------------------------------------------------------------------------------
					newentry.m_To_UserName = LayoutDataTool.Json_GetStringValue(flag_json, "recvUserName");
					
					//--------------------------------------------------------------------------------
					// 送信相手のユーザーID
					//--------------------------------------------------------------------------------
					if(LayoutDataTool.Json_IsExistItem(flag_json, "recvUserId") == true)
					{
						// A missing recvUserId becomes -1.
						newentry.m_To_UserId = LayoutDataTool.Json_GetLongValue(flag_json, "recvUserId");
					}
					else
					{
						newentry.m_To_UserId = -1;
					}
					
					//--------------------------------------------------------------------------------
					// フラグ
					//--------------------------------------------------------------------------------
					newentry.m_IsOpened = true;
					// Sent mails are always marked opened, and only the value 1 for favorite sets
					// the lock flag.
					if(LayoutDataTool.Json_GetIntValue(flag_json, "favorite") == 1)
					{
						newentry.m_LocktFlag = true;
					}
					else
					{
						newentry.m_LocktFlag = false;
					}
					
					// Every parsed entry is counted, and sent mails have no unread count.
					m_Param.m_WorkData.m_SendMailCount ++;
					
					//--------------------------------------------------------------------------------
					// 投函日時
					//--------------------------------------------------------------------------------
					if(LayoutDataTool.Json_IsExistItem(flag_json, "sendDt") == true)
					{
						newentry.m_SendTime = LayoutDataTool.Json_GetDateValue(flag_json, "sendDt");
					}
					else
					{
						// A missing send time becomes -1, so the entry sorts after every entry
						// with a larger time.
						newentry.m_SendTime = -1;						
					}
					
					
					//--------------------------------------------------------------------------------
					// 受取情報
					//--------------------------------------------------------------------------------
					newentry.m_RewardState = 0;
					
					//--------------------------------------------------------------------------------
					// 報酬アイテム
					//--------------------------------------------------------------------------------
					newentry.m_RewardItemList = null;
					
					//--------------------------------------------------------------------------------
					// 本文
					//--------------------------------------------------------------------------------
					string mailbody_all = string.Empty;
					// Sent mails with bodyType 1 get an empty body. The message-list format is not
					// expanded here.
					if(LayoutDataTool.Json_GetIntValue(flag_json, "bodyType") == 1)
					{
						mailbody_all = string.Empty;
					}
					else
					{
						string body_text = LayoutDataTool.Json_GetStringValue(flag_json, "body");
						// The plain body passes through ConvertSpecialChars before splitting.
						body_text = ConvertSpecialChars(body_text, true);
						mailbody_all = body_text;
					}
					
					// An empty body still splits into one empty line. A "\r\n" pair yields an
					// empty line between its two breaks.
					newentry.m_Body = mailbody_all.Split(new char[]{'\n', '\r'});
					string bodyformat = string.Empty;
					// Builds the subject preview from at most the first 30 characters, with each
					// line break turned into two spaces.
					for(int i_char = 0;i_char < mailbody_all.Length && i_char < 30;i_char ++)
					{
						if(mailbody_all[i_char] == '\n' || mailbody_all[i_char] == '\r')
						{
							bodyformat += "  ";
						}
						else
						{
							bodyformat += mailbody_all[i_char];
						}
					}
					
					//--------------------------------------------------------------------------------
					// 　件名
					//--------------------------------------------------------------------------------
					int dispsubjectlength = 20;
					if(bodyformat.Length >= dispsubjectlength)
					{
						// A preview of 20 or more characters becomes its first 17 characters plus
						// "...". For example, "Hello\nWorld" gives "Hello  World", 12 characters,
						// which is kept whole.
						newentry.m_Subject = bodyformat.Substring(0, dispsubjectlength - 3);
						newentry.m_Subject += "...";
					}
					else
					{
						newentry.m_Subject = bodyformat;
					}
					
					m_Param.m_WorkData.m_SendMailList.Add(newentry);
				}
				
				int t_inverse = 1;
				// The same comparison as the received list orders entries by descending send time,
				// for example 200 before 100.
				m_Param.m_WorkData.m_SendMailList.Sort(delegate(MailTool.MailListItem a_item_test, MailTool.MailListItem a_item_target)
				                                       {
					if(a_item_target.m_SendTime != a_item_test.m_SendTime)
					{
						if(a_item_target.m_SendTime > a_item_test.m_SendTime)
						{
							return 1 * t_inverse;
						}
						else if(a_item_target.m_SendTime < a_item_test.m_SendTime)
						{
							return -1 * t_inverse;
						}
					}
					
					// Entries with equal send times are ordered by larger m_MailId first.
					return (t_inverse * (int)(a_item_target.m_MailId - a_item_test.m_MailId));
				});				
			}
		}
		// Clearing m_Param ends the request.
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
			// Only the network result code and message are recorded, and the sent list keeps its
			// previous contents.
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
