/*
 * Deletes one union board thread, chosen by its index in the work data's thread list. SetArgument
 * stores the inputs for a single request, and every response handler clears m_Param.
 */
using UnityEngine;
using LitJson;

// スレッドの削除
public class BbsNetDeleteThread : NetBase
{
	private Param m_Param;

	// コンストラクタ
	public BbsNetDeleteThread()
	{
		m_Param = null;
	}

	// 設定　※ここでRequestに使う引数を指定する
	public void SetArgument(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex);
	}

	// 引数を保持したDoRequest
	public void RequestWithArgument()
	{
        // A pending error page sends the error path instead of the request.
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
		SetAction(HttpAdrData.GetCommonUrl() + "unionBoard/deleteBoardThread");
		// 引数設定
		if(m_Param != null)
		{
			// The index is resolved only when the request is built, so it must still point at the
			// intended thread then; an out-of-range index throws here.
			AddParam("threadId", m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList[m_Param.m_Data_ListIndex].m_BbsThreadId.ToString());
		}
	}

	// リクエスト成功 : JSONの読み込み
    protected override void DoDidSuccess(JsonData a_json)
    {
		// Success only marks the result; the local thread list is left unchanged.
		if(m_Param != null)
		{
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
				// Result code -20920 gets the same kick handling as the other board requests.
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
		public CallBackResultData m_ResultData        = null;

		public BbsTool.BbsWorkData m_WorkData         = null;
		public int m_Data_ListIndex                   = -1;

		public Param(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex)
		{
			m_ResultData = a_resultdata;

			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;

			m_ResultData.Reset();
		}
	}
}
