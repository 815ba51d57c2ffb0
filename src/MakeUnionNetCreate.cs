/*
 * Sends a create-union request built from the arguments stored by SetArgument, and writes the
 * outcome into the caller's CallBackResultData. SetArgument wraps the arguments in a Param and
 * resets the result object. RequestWithArgument then calls Request, or Request_Error when
 * ErrorPage_IsRequest reports true. The NetBase hooks DoRequest, DoDidSuccess, DoDidError and
 * DoDidFailure read m_Param, and each response hook clears it, so SetArgument is needed again
 * before every request.
 */
using UnityEngine;
using LitJson;

public class MakeUnionNetCreate : NetBase
{
	private class Param
	{
		public CallBackResultData			m_ResultData;
		public MakeUnionTool.MakeUnionWorkData	m_WorkData;
		public string						m_UnionName;
		public string						m_RecruitText;
		public UnionEmblemParam				m_UnionEmblemParam;
		public bool							m_IsRecruit;
		public bool							m_IsAutoJoin;

		public Param(
			CallBackResultData			a_resultdata		,
			MakeUnionTool.MakeUnionWorkData	a_workdata	,
			string						a_unionname			,
			string						a_recruittext		,
			UnionEmblemParam			a_unionemblemparam	,
			bool						a_isrecruit			,
			bool						a_isautojoin		)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_UnionName = a_unionname;
			m_RecruitText = a_recruittext;
			m_UnionEmblemParam = a_unionemblemparam;
			m_IsRecruit = a_isrecruit;
			m_IsAutoJoin = a_isautojoin;
			// Reset runs when the arguments are set, not when the response arrives, so
			// a_resultdata must be non-null and any earlier outcome it held is cleared at that
			// point.
			m_ResultData.Reset();
		}
	}

	private Param	m_Param;

	public MakeUnionNetCreate() : base()
	{
		m_Param = null;
	}

	public void SetArgument(
		CallBackResultData			a_resultdata		,
		MakeUnionTool.MakeUnionWorkData	a_workdata	, 
		string						a_unionname			,
		string						a_recruittext		,
		UnionEmblemParam			a_unionemblemparam	,
		bool						a_isrecruit			,
		bool						a_isautojoin		)
	{
		m_Param = new Param(
			a_resultdata		,
			a_workdata			,
			a_unionname			,
			a_recruittext		,
			a_unionemblemparam	,
			a_isrecruit			,
			a_isautojoin		);
	}

	public void RequestWithArgument()
	{
		if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false ) {
			Request();
		} else {
			Request_Error();
		}
	}

	protected override void DoRequest(params object[] a_args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "union/createUnion" );
		// Without a prior SetArgument only the URL is set and no form fields are sent.
		if ( m_Param != null )
		{
			AddParam( "name", m_Param.m_UnionName );
// 現時点のサーバー仕様ではサーバー側の設定で無しに出来ないため、Unity側で補正.
			if ( m_Param.m_RecruitText == null ) {
				AddParam( "inviteText", "　" ); // サーバーは全角空白だと空文字とみなす.
			} else if ( m_Param.m_RecruitText.Length < 1 ) {
				AddParam( "inviteText", "　" ); // サーバーは全角空白だと空文字とみなす.
			} else {
				AddParam( "inviteText",  m_Param.m_RecruitText );
			}
			// The emblem object must be non-null; its ID is sent as decimal text.
			AddParam( "emblem", m_Param.m_UnionEmblemParam.GetEmblemID().ToString() );
			if ( m_Param.m_IsAutoJoin == true ) {
				AddParam( "autoJoinFlg", "1" ); // 1:自動, 0:自動以外.
			} else {
				AddParam( "autoJoinFlg", "0" ); // 1:自動, 0:自動以外.
			}
		}
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if ( m_Param != null )
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if ( m_Param != null )
		{
			// issuccess is left as Reset set it; only the code and message held by NetBase are
			// copied.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}

	protected override void DoDidFailure()
	{
		if ( m_Param != null ) {
		}
		m_Param = null;
	}
}
