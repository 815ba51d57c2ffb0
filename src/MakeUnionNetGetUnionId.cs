/*
 * Asks the server for the player's current union ID and stores it both in the work data and in
 * ComUser.MyUnionId. No form fields are sent, and the success hook is the only place the ID is
 * written.
 */
using UnityEngine;
using LitJson;

public class MakeUnionNetGetUnionId : NetBase
{
	private class Param
	{
		public CallBackResultData			m_ResultData;
		public MakeUnionTool.MakeUnionWorkData	m_WorkData;

		public Param(
			CallBackResultData			a_resultdata		,
			MakeUnionTool.MakeUnionWorkData	a_workdata	)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_ResultData.Reset();
		}
	}

	private Param	m_Param;

	public MakeUnionNetGetUnionId() : base()
	{
		m_Param = null;
	}

	public void SetArgument(
		CallBackResultData		a_resultdata		,
		MakeUnionTool.MakeUnionWorkData	a_workdata	)
	{
		m_Param = new Param(
			a_resultdata		,
			a_workdata			);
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
		SetAction( HttpAdrData.GetCommonUrl() + "union/getMyUnionInfo" );
		if ( m_Param != null ) {
		} else {
		}
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if ( m_Param != null )
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			m_Param.m_WorkData.m_UnionId = LayoutDataTool.Json_GetLongValue( a_json, "unionId" );
			// Any negative ID is normalised to -1, so -5 becomes -1 while 0 and positive IDs pass
			// through unchanged; the -2 default from MakeUnionWorkData therefore lasts only until
			// a successful response.
			if ( m_Param.m_WorkData.m_UnionId < 0 ) { // 未加入.
				m_Param.m_WorkData.m_UnionId = -1;
			}
			ComUser.MyUnionId = m_Param.m_WorkData.m_UnionId;
		}
		m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if ( m_Param != null )
		{
			// On error, the work data ID keeps its previous value.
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
