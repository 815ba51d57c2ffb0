/*
 * Fetches the union's board thread list and rebuilds the work data's list from the response. Each
 * JSON entry becomes an item whose new flag comes from the gap between server time and its update
 * time. The create permission is set from the list size against the configured maximum, and the
 * list is sorted newest first. Error and failure only record the outcome, and every handler clears
 * m_Param.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

// スレッド一覧
public class BbsNetGetThreadList : NetBase
{
	private Param m_Param;

	// コンストラクタ
	public BbsNetGetThreadList()
	{
		m_Param = null;
	}

	// 設定　※ここでRequestに使う引数を指定する
	public void SetArgument(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}

	// 引数を保持したDoRequest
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
	
	// リクエスト開始
	protected override void DoRequest(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "unionBoard/getBoardThreadList");
		// 引数設定
		if(m_Param != null)
		{
			AddParam("unionId", m_Param.m_WorkData.m_UnionId.ToString());
		}
	}

	// リクエスト成功 : JSONの読み込み
    protected override void DoDidSuccess(JsonData a_json)
    {
		if(m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
		    m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

			{
				// The list is replaced even when the response has no threadList, which leaves it
				// empty.
				m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList = new List<BbsTool.BbsThreadDataListItem>();

				JsonData t_threadlist = LayoutDataTool.Json_GetItem(a_json, "threadList");
				if(t_threadlist != null)
				{
					for(int t_list = 0; t_list < t_threadlist.Count; t_list++)
					{
						JsonData t_thread = t_threadlist[t_list];

						BbsTool.BbsThreadDataListItem t_item = new BbsTool.BbsThreadDataListItem();

						t_item.m_BbsThreadId = LayoutDataTool.Json_GetLongValue(t_thread, "threadId");
						string t_text = LayoutDataTool.Json_GetStringValue(t_thread, "threadName");
						t_text = ConvertSpecialChars(t_text, false);
						t_item.m_BbsThreadName = t_text;
						t_item.m_WriteComment_Num = LayoutDataTool.Json_GetLongValue(t_thread, "commentCount");
						t_item.m_LastUpdateTime = LayoutDataTool.Json_GetDateValue(t_thread, "updateDt");

						// The placeholder gap stays when either time is zero or less, so such a
						// thread is never flagged new. For example, server time 0 keeps 99999999,
						// above the 1000000 limit.
						long t_timediv = 99999999;
						long t_servertime = ComUpdate.Instance.GetServerClockLong();
						long t_target = t_item.m_LastUpdateTime;
						if(t_servertime > 0 && t_target > 0)
						{
							t_timediv = UtilClock.GetDateTimeDiv(t_servertime, t_target, false);
						}
						if(t_timediv <= 1000000) // 24時間以内をNewマーク表示とする
						{
							t_item.m_NewFlag = true;
						}
						else
						{
							t_item.m_NewFlag = false;
						}

						m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList.Add(t_item);
					}
				}

				// Creating is disabled once the count reaches the maximum: with a maximum of 10,
				// 10 threads give false and 9 give true.
				if(m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList.Count >= ParamCommon.MaxUnionBoardThreadCount)
				{
					m_Param.m_WorkData.m_BbsData.m_CanCreate = false;
				}
				else
				{
					m_Param.m_WorkData.m_BbsData.m_CanCreate = true;
				}
				
				// sort //
				int t_inverse = 1;
				// The comparator is positive when the second item is newer, so newer items sort
				// first, and equal times put the larger thread id first. With t_inverse at 1 this
				// order holds; -1 reverses both keys.
				m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList.Sort(
				(BbsTool.BbsThreadDataListItem a_item_test, BbsTool.BbsThreadDataListItem a_item_target) =>
				{
					if(a_item_target.m_LastUpdateTime != a_item_test.m_LastUpdateTime)
					{
						if(a_item_target.m_LastUpdateTime > a_item_test.m_LastUpdateTime) return (1 * t_inverse);
						if(a_item_target.m_LastUpdateTime < a_item_test.m_LastUpdateTime) return (-1 * t_inverse);
					}

					return t_inverse * (int)(a_item_target.m_BbsThreadId - a_item_test.m_BbsThreadId);
				}
				);
			}
		}
		
		m_Param = null;
    }
    
	// リクエストエラー
    protected override void DoDidError(JsonData a_json)
    {
		if(m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
			
			// キックチェック
			if(ResultCode == -20920)
			{
				// Result code -20920 counts as a kick, as in the other board requests.
				m_Param.m_WorkData.m_NeedNet = true;
				UnionTool.s_IsKicked = true;
				ComUser.MyUnionId = -2;
			}
		}
		
		m_Param = null;
    }
    
	// リクエスト失敗
	protected override void DoDidFailure()
	{
		m_Param = null;
	}


	// Param
	private class Param
	{
		public CallBackResultData m_ResultData          = null;

		public BbsTool.BbsWorkData m_WorkData           = null;

		public Param(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata)
		{
			m_ResultData = a_resultdata;

			m_WorkData = a_workdata;

			m_ResultData.Reset();
		}
	}
}
