/*
 * Fetches the received-mail list from the server and rebuilds the caller's MailWorkData from the
 * response. SetArgument stores the result object and work data in m_Param. RequestWithArgument
 * then issues the request, and DoRequest points it at Mail/getReceiveMailList. On success, each
 * mailList entry becomes a MailListItem with sender, flags, send time, reward items, body lines
 * and a short subject. The list is then sorted newest first. Every completion handler sets m_Param
 * back to null, so SetArgument must be called again before each request.
 */
using UnityEngine;

public class MailNetGetRecvMailList : NetBase
{
	//=========================================================================
	//	引数向け構造体
	//=========================================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public MailTool.MailWorkData m_WorkData;
		
		/// <summary>
		/// Reset runs here, so the caller's result object is cleared as soon as SetArgument is
		/// called. The handlers later write into these same CallBackResultData and MailWorkData
		/// instances, and the caller reads the outcome from its own objects.
		/// </summary>
		public Param( CallBackResultData a_resultdata,
		              MailTool.MailWorkData a_workdata
		            )
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			
			m_ResultData.Reset();
		}
	}
	/// <summary>
	/// Arguments for the request in flight. It is null before SetArgument and after any handler
	/// finishes, and each handler then skips all work except clearing it again.
	/// </summary>
	private Param m_Param;
	
	//=========================================================================
	//	初期化:コンストラクタ
	//=========================================================================
	public MailNetGetRecvMailList()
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
		// ErrorPage_IsRequest chooses between Request and Request_Error. m_Param is kept in both
		// cases and is cleared only by a completion handler.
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
		SetAction(HttpAdrData.GetCommonUrl() + "Mail/getReceiveMailList");
		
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
		// Without arguments the response is dropped, and MailWorkData is only changed when
		// SetArgument came first.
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
			m_Param.m_WorkData.m_RecvMailList.Clear();
			// The list and both counters are reset before parsing. A response with no mailList
			// therefore leaves an empty list and zero counts while still reporting success.
			m_Param.m_WorkData.m_RecvMailCount = 0;
			m_Param.m_WorkData.m_UnreadRecvMailCount = 0;
			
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
					if(LayoutDataTool.Json_IsExistItem(flag_json, "receiveMailId") == true)
					{
						// The server id is what MailNetGetReward, MailNetLockMail and
						// MailNetOpened later send back for this entry.
						newentry.m_MailId = LayoutDataTool.Json_GetLongValue(flag_json, "receiveMailId");
					}
					else
					{
						// A missing receiveMailId becomes -1. That value still takes part in the
						// tie-break of the sort below.
						newentry.m_MailId = -1;
					}					
					
					//--------------------------------------------------------------------------------
					// OpendID
					//--------------------------------------------------------------------------------
					newentry.m_From_OpenUserId = LayoutDataTool.Json_GetStringValue(flag_json, "sendUserOpenId");
					
					//--------------------------------------------------------------------------------
					// ユーザー名
					//--------------------------------------------------------------------------------
					newentry.m_From_UserName = LayoutDataTool.Json_GetStringValue(flag_json, "sendUserName");
					
					//--------------------------------------------------------------------------------
					// ユーザーID
					//--------------------------------------------------------------------------------
					if(LayoutDataTool.Json_IsExistItem(flag_json, "sendUserId") == true)
					{
						newentry.m_From_UserId = LayoutDataTool.Json_GetLongValue(flag_json, "sendUserId");
					}
					else
					{
						newentry.m_From_UserId = -1;
					}
					// Only an explicit sendUserId of 0 replaces the sender name with the
					// TextFormat_Mail_FromMaster text, because a missing id becomes -1 and keeps
					// sendUserName. For new-format bodies the name is overwritten again further
					// down by the first body line.
					if(newentry.m_From_UserId == 0)
					{
						newentry.m_From_UserName = LayoutDataTool.TextFormatConvert("TextFormat_Mail_FromMaster");
					}

					
					//--------------------------------------------------------------------------------
					// 送信相手のOpendID
					//--------------------------------------------------------------------------------
					newentry.m_To_OpenUserId = string.Empty;
					
					//--------------------------------------------------------------------------------
					// 送信相手のユーザー名
					//--------------------------------------------------------------------------------
					newentry.m_To_UserName = string.Empty;
					
					//--------------------------------------------------------------------------------
					// 送信相手のユーザーID
					//--------------------------------------------------------------------------------
					newentry.m_To_UserId = -1;
					
					//--------------------------------------------------------------------------------
					// フラグ
					//--------------------------------------------------------------------------------
					if(newentry.m_From_OpenUserId == "0")
					{
						// The master flag depends only on the open id string being exactly "0",
						// independently of the numeric user id checked above.
						newentry.m_IsMasterMail = true;
					}
					else
					{
						newentry.m_IsMasterMail = false;
					}
					
					// Only the value 1 marks the mail as opened, and any other value leaves it
					// unopened.
					if(LayoutDataTool.Json_GetIntValue(flag_json, "opened") == 1)
					{
						newentry.m_IsOpened = true;
					}
					else
					{
						newentry.m_IsOpened = false;
					}
					
					if(LayoutDataTool.Json_GetIntValue(flag_json, "favorite") == 1)
					{
						newentry.m_LocktFlag = true;
					}
					else
					{
						newentry.m_LocktFlag = false;
					}
					
					// Every parsed entry is counted, and unopened ones are also counted as unread.
					// For example, three entries with opened values 1, 0 and 2 give a count of 3
					// and an unread count of 2.
					m_Param.m_WorkData.m_RecvMailCount ++;
					if(!newentry.m_IsOpened)
					{
						m_Param.m_WorkData.m_UnreadRecvMailCount ++;
					}
					
					//--------------------------------------------------------------------------------
					// 投函日時
					//--------------------------------------------------------------------------------
					if(LayoutDataTool.Json_IsExistItem(flag_json, "sendDt") == true)
					{
						newentry.m_SendTime = LayoutDataTool.Json_GetDateValue(flag_json, "sendDt");
					}
					else
					{
						// -1 stands for a missing send time. In the descending sort below it goes
						// after every entry with a larger time.
						newentry.m_SendTime = -1;						
					}
					
					//--------------------------------------------------------------------------------
					// 受取情報
					//--------------------------------------------------------------------------------
					switch(LayoutDataTool.Json_GetIntValue(flag_json, "itemReceived"))
					{
					// Only itemReceived values 0, 1 and 2 are copied. Any other value leaves
					// m_RewardState at the new entry's initial value.
					case 0:
						newentry.m_RewardState = 0;
						break;
					case 1:
						newentry.m_RewardState = 1;
						break;
					case 2:
						newentry.m_RewardState = 2;
						break;
					default:
						break;
					}

					//--------------------------------------------------------------------------------
					// 報酬アイテム
					//--------------------------------------------------------------------------------
					newentry.m_RewardItemList = null;
					// Collects one text line per reward. It is passed to every new-format body
					// message as its first formatting argument.
					string mailbody_add_reward = string.Empty;
					
					LitJson.JsonData rewardlist_json = LayoutDataTool.Json_GetItem(flag_json, "rewardList");
					if(rewardlist_json != null)
					{
						if(rewardlist_json.Count > 0)
						{
							// The array is allocated only for a non-empty rewardList, so
							// m_RewardItemList stays null when the list is absent or empty.
							newentry.m_RewardItemList = new LayoutParam_Reward[rewardlist_json.Count];
							for(int i_item = 0;i_item < rewardlist_json.Count;i_item ++)
							{
								LitJson.JsonData item_json = rewardlist_json[i_item];
								
								newentry.m_RewardItemList[i_item] = new LayoutParam_Reward();
								newentry.m_RewardItemList[i_item].Json_SetParam_Base(item_json, "rewardKind", "rewardValue", "rewardCount");
								newentry.m_RewardItemList[i_item].Json_SetParam_Weapon(
									item_json, null, null, null, null, null, null
								);
								
								// Each reward adds its name, then the COMMON message 692 formatted
								// with its count, then a newline. Two rewards therefore give two
								// lines.
								mailbody_add_reward += newentry.m_RewardItemList[i_item].Get_Name() + ComMessage.GetText(ComMessage.eMesData.COMMON, 692, newentry.m_RewardItemList[i_item].Get_Count().ToString()) + "\n";
							}
						}
					}
					
					//--------------------------------------------------------------------------------
					// 本文
					//--------------------------------------------------------------------------------
					string mailbody_all = string.Empty;
					bool newformat = false;
					// With bodyType 1 the body is assembled from message ids in bodyList. Any
					// other bodyType uses the raw body string instead.
					if(LayoutDataTool.Json_GetIntValue(flag_json, "bodyType") == 1)
					{
						LitJson.JsonData bodylist_json = LayoutDataTool.Json_GetItem(flag_json, "bodyList");
						if(bodylist_json != null)
						{
							for(int i_item = 0;i_item < bodylist_json.Count;i_item ++)
							{
								LitJson.JsonData item_json = bodylist_json[i_item];

								string messageid = LayoutDataTool.Json_GetStringValue(item_json, "messageId");

								// Each bodyList element is looked up in SYSTEM_MAIL by its
								// messageId, formatted with the reward text and param1 to param6,
								// and appended in list order.
								mailbody_all += ComMessage.GetText(ComMessage.eMesData.SYSTEM_MAIL, messageid
								                                   , mailbody_add_reward
								                                   , LayoutDataTool.Json_GetStringValue(item_json, "param1")
								                                   , LayoutDataTool.Json_GetStringValue(item_json, "param2")
								                                   , LayoutDataTool.Json_GetStringValue(item_json, "param3")
								                                   , LayoutDataTool.Json_GetStringValue(item_json, "param4")
								                                   , LayoutDataTool.Json_GetStringValue(item_json, "param5")
								                                   , LayoutDataTool.Json_GetStringValue(item_json, "param6")
								                                   );
								// The new-format handling below applies only if at least one
								// bodyList element was processed. With bodyType 1 but a missing or
								// empty bodyList, the empty text goes through the plain split
								// instead.
								newformat = true;
							}
						}
					}
					else
					{
						mailbody_all = LayoutDataTool.Json_GetStringValue(flag_json, "body");
						// The raw body passes through ConvertSpecialChars before it is split into
						// lines and cut into a subject.
						mailbody_all = ConvertSpecialChars(mailbody_all, true);
					}
					
					if(newformat == false)
					{
						// Splitting on both '\n' and '\r' turns "\r\n" into two breaks with an
						// empty line between them.
						newentry.m_Body = mailbody_all.Split(new char[]{'\n', '\r'});
					}
					else
					{
						string[] mailbody_list = mailbody_all.Split(new char[]{'\n', '\r'});
						if(mailbody_list.Length > 0)
						{
							// In the new format the first line is the sender name and the rest is
							// the body. For example, "Name\nA\nB" gives the name "Name" and the
							// body {"A","B"}.
							newentry.m_From_UserName = mailbody_list[0];
							newentry.m_Body = new string[mailbody_list.Length - 1];
							for(int i_data = 0;i_data < newentry.m_Body.Length;i_data ++)
							{
								newentry.m_Body[i_data] = mailbody_list[i_data + 1];
							}
							
							mailbody_all = string.Empty;
							for(int i_data = 0;i_data < newentry.m_Body.Length;i_data ++)
							{
								// The body text is rebuilt without the name line, so the subject
								// below starts at the first body line. For the example above it
								// becomes "A\nB\n".
								mailbody_all += newentry.m_Body[i_data] + "\n";
							}
						}
						else
						{
							newentry.m_From_UserName = string.Empty;
							newentry.m_Body = new string[0];
							mailbody_all = string.Empty;
						}
					}					

					//--------------------------------------------------------------------------------
					// 　件名
					//--------------------------------------------------------------------------------
					string bodyformat = string.Empty;
					// Takes at most the first 30 characters and turns each line break into two
					// spaces. The preview can therefore reach 60 characters.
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
					
					int dispsubjectlength = 20;
					if(bodyformat.Length >= dispsubjectlength)
					{
						// A preview of 20 or more characters is cut to 17 characters plus "...",
						// so every subject is at most 20 characters. For example, a 25-character
						// preview keeps its first 17 characters.
						newentry.m_Subject = bodyformat.Substring(0, dispsubjectlength - 3);
						newentry.m_Subject += "...";
					}
					else
					{
						newentry.m_Subject = bodyformat;
					}
					
					m_Param.m_WorkData.m_RecvMailList.Add(newentry);
				}
				
				int t_inverse = 1;
				// The comparison runs from the second item's point of view. A later m_SendTime on
				// that item returns 1, so the list ends up in descending send time, newest first,
				// for example 200 before 100.
				m_Param.m_WorkData.m_RecvMailList.Sort(delegate(MailTool.MailListItem a_item_test, MailTool.MailListItem a_item_target)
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
					
					// Items with equal send times are ordered by larger m_MailId first, using the
					// id difference converted to int.
					return (t_inverse * (int)(a_item_target.m_MailId - a_item_test.m_MailId));
				});
			}
		}
		// Clearing m_Param ends this request, and later handler calls without a new SetArgument do
		// nothing.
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
			// Only the network result code and message are copied, and issuccess is not set here.
			// The mail list and counters keep their previous contents.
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
		// An aborted request writes nothing to the result object and only releases the arguments.
		m_Param = null;
	}
}
