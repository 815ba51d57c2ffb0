/*
 * Creates a union board thread from the work data's m_CreateThread entry plus a first comment, and
 * on success appends that entry to the local thread list. SetArgument stores the inputs and
 * RequestWithArgument sends them. DoRequest builds the call, and each Did handler records the
 * outcome, then clears m_Param, so one SetArgument serves one request.
 */
using UnityEngine;
using LitJson;

// スレッドの作成
public class BbsNetCreateThread : NetBase
{
	private Param m_Param;

	// コンストラクタ
	public BbsNetCreateThread()
	{
		m_Param = null;
	}

	// 設定　※ここでRequestに使う引数を指定する
	public void SetArgument(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex, string a_writecomment)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex, a_writecomment);
	}

	// 引数を保持したDoRequest
	public void RequestWithArgument()
	{
        // While an error page is pending, Request_Error runs instead of the request.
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
		SetAction(HttpAdrData.GetCommonUrl() + "unionBoard/registBoardThread");
		// 引数設定
		if(m_Param != null)
		{
			AddParam("unionId", m_Param.m_WorkData.m_UnionId.ToString());
			AddParam("threadName", m_Param.m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadName);
			AddParam("comment", m_Param.m_WriteComment);
		}
	}

	// リクエスト成功 : JSONの読み込み
    protected override void DoDidSuccess(JsonData a_json)
    {
		if(m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
		    m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

			// The created entry is filled from the response and the local clock, with zero
			// comments and the new flag set, then added to the thread list.
			m_Param.m_WorkData.m_BbsData.m_CreateThread.m_CanDelete = true;
			m_Param.m_WorkData.m_BbsData.m_CreateThread.m_CanWrite = true;
			m_Param.m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadId = LayoutDataTool.Json_GetLongValue(a_json, "threadId");
			m_Param.m_WorkData.m_BbsData.m_CreateThread.m_WriteComment_Num = 0;
			m_Param.m_WorkData.m_BbsData.m_CreateThread.m_LastUpdateTime = UtilClock.GetDateTime();
			m_Param.m_WorkData.m_BbsData.m_CreateThread.m_NewFlag = true;

			m_Param.m_WorkData.m_BbsData.m_BbsThreadDataList.Add(m_Param.m_WorkData.m_BbsData.m_CreateThread);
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
				// On result code -20920 the work data is marked as needing network, the shared
				// kicked flag is set, and the user's union id becomes -2. BbsMainThreadList reads
				// that kicked flag in VIEW.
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

		public string m_WriteComment                  = null;

		public Param(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata, int a_data_listindex, string a_writecomment)
		{
			m_ResultData = a_resultdata;

			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;
			
			m_WriteComment = a_writecomment;

			// The caller's result object is reset as soon as arguments are set, before any request
			// is sent.
			m_ResultData.Reset();
		}
	}
}
