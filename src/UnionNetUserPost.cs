/*
 * Sends a request that sets one union member's position on the server and writes the outcome into
 * the caller's result data and the shared union work data. SetArgument must be called before
 * RequestWithArgument. It stores one Param object that DoRequest reads to build the parameters,
 * and the success, error and failure handlers each clear it, so one set of arguments serves one
 * request.
 */
using UnityEngine; // Debug.Log用に

using System.Security.Cryptography;

public class UnionNetUserPost : NetBase
{
	//============================================================
	// 引数をまとめたクラス.
	//============================================================
	private class Param
	{
	public CallBackResultData m_ResultData = null;
	public UnionTool.UnionWorkData m_WorkData = null;
	public int m_Data_ListIndex = -1;
	public long m_UserPostId = (-1L);
		//========================================================
		//========================================================
	public Param
	(
		CallBackResultData a_resultdata,
		UnionTool.UnionWorkData a_workdata,
		int a_data_listindex,
		long a_userpostid
	)
	{
		m_ResultData = a_resultdata;
		m_WorkData = a_workdata;
		m_Data_ListIndex = a_data_listindex;
		m_UserPostId = a_userpostid;
		// The caller's result data is reset as soon as arguments are set, before any request is
		// sent.
		m_ResultData.Reset();
	}
	}

//============================================================
//============================================================
// 入出力引数.
private Param m_Param = null;

public UnionNetUserPost()
{
	m_Param = null;
}

public void SetArgument
(
	CallBackResultData a_resultdata,
	UnionTool.UnionWorkData a_workdata,
	int a_data_listindex,
	long a_userpostid
)
{
	m_Param = new Param
	(
		a_resultdata,
		a_workdata,
		a_data_listindex,
		a_userpostid
	);
}

/// <summary>
/// While an error-page request is pending, Request_Error is used instead of Request.
/// </summary>
public void RequestWithArgument()
{
	//========================================================
	// リクエストを作成.
	if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
	{
		// エラー画面要求が出ていたらリクエストを作らない.
		Request_Error();
	}
	else
	{
		Request();
	}
	//========================================================
}

//==================================================
// ネットワークリクエスト前段階。
protected override void DoRequest(params object[] a_args)
{
	SetAction(	HttpAdrData.GetCommonUrl() + "union/setPosition");
	
	if( m_Param != null )
	{
		AddParam("unionId",	m_Param.m_WorkData.m_UnionId.ToString());
		// m_Data_ListIndex must be a valid index into the work data's member list, or this throws.
		AddParam("targetUser",	m_Param.m_WorkData.m_MemberList[m_Param.m_Data_ListIndex].m_UserId.ToString());
		// Only post ids 0 and 1 (leader and normal in UnionTool) send a position. Any other value,
		// such as the default -1, sends no position parameter.
		switch( m_Param.m_UserPostId)
		{
			case 0L:
				AddParam("position", "0");
				break;
			case 1L:
				AddParam("position", "1");
				break;
			default:
				break;
		}
	}
}

//==================================================
// 処理成功の場合.
protected override void DoDidSuccess(LitJson.JsonData a_json)
{
	if( m_Param != null )
	{
		// On success the result is marked successful with no message, and m_Need_Info is raised on
		// the shared work data.
		m_Param.m_ResultData.issuccess = true;
		m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

		m_Param.m_WorkData.m_Need_Info = true;
	}
	
	m_Param = null;
}

//==================================================
// 処理エラーだった場合.
protected override void DoDidError(LitJson.JsonData a_json)
{
	if( m_Param != null )
	{
		// The server code and message are always copied. Codes -20920 and -20911 also raise
		// m_Need_Info. -20920 further sets the kicked flag and stores -2 as the user's union id,
		// the same value UnionWorkData starts its union id at.
		m_Param.m_ResultData.result_netresultcode = this.ResultCode;
		m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		
		if( this.ResultCode == -20920 )
		{
			m_Param.m_WorkData.m_Need_Info = true;
			UnionTool.s_IsKicked = true;
			ComUser.MyUnionId = -2L;
		}
		else
		if( this.ResultCode == -20911 )
		{
			m_Param.m_WorkData.m_Need_Info = true;
		}
	}
	
	m_Param = null;
}

//==================================================
// 失敗だった場合(ネットワーク通信の失敗など).
protected override void DoDidFailure()
{
	// A transport failure only drops the arguments; the result data keeps the state Reset gave it.
	m_Param = null;
}
}
