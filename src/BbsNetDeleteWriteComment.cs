/*
 * Deletes one comment from a union board thread. Two indexes pick the comment: the thread's
 * position in the thread list and the comment's position in that thread's comment list. Both are
 * read only when the request is built. Each response handler clears m_Param, so SetArgument must
 * precede every request.
 */
using UnityEngine;
using LitJson;

// スレッドで書かれたコメントの削除
public class BbsNetDeleteWriteComment : NetBase
{
	private Param m_Param;

	// コンストラクタ
	public BbsNetDeleteWriteComment()
	{
		m_Param = null;
	}

	// 設定　※ここでRequestに使う引数を指定する
	public void SetArgument(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex_1, int a_data_listindex_2)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex_1, a_data_listindex_2);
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
		SetAction(HttpAdrData.GetCommonUrl() + "unionBoard/deleteBoardComment");
		// 引数設定
		if(m_Param != null)
		{
			// The server gets the thread id and sequence stored on the comment entry, not the
			// indexes. For example, indexes 2 and 0 send the ids of the first comment in the third
			// thread.
			AddParam("threadId", m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[m_Param.m_Data_ListIndex_1].m_BbsWriteCommentDataList[m_Param.m_Data_ListIndex_2].m_ThreadId.ToString());
			AddParam("threadSeq", m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[m_Param.m_Data_ListIndex_1].m_BbsWriteCommentDataList[m_Param.m_Data_ListIndex_2].m_ThreadSeq.ToString());
		}
	}

	// リクエスト成功 : JSONの読み込み
    protected override void DoDidSuccess(JsonData a_json)
    {
		if(m_Param != null)
		{
			// Local comment data is not changed on success.
			m_Param.m_ResultData.issuccess = true;
		    m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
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
				// Result code -20920 sets the same kicked state as the other board requests.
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
		public CallBackResultData m_ResultData     = null;

		public BbsTool.BbsWorkData m_WorkData      = null;
		public int m_Data_ListIndex_1              = -1;
		public int m_Data_ListIndex_2              = -1;

		public Param(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex_1, int a_data_listindex_2)
		{
			m_ResultData = a_resultdata;

			m_WorkData = a_workdata;
			m_Data_ListIndex_1 = a_data_listindex_1;
			m_Data_ListIndex_2 = a_data_listindex_2;

			m_ResultData.Reset();
		}
	}
}
