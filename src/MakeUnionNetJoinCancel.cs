/*
 * Sends a cancel for one pending union application, choosing the union by its position in the work
 * data's union list. SetArgument stores the index and DoRequest reads it when it builds the form.
 * The response hooks only report success or the error code, then clear m_Param.
 */
using UnityEngine;
using LitJson;

public class MakeUnionNetJoinCancel : NetBase
{
	private class Param
	{
		public CallBackResultData			m_ResultData;
		public MakeUnionTool.MakeUnionWorkData	m_WorkData;
		/// <summary>
		/// The constructor argument always replaces this -1 initializer.
		/// </summary>
		public int							m_Data_ListIndex = -1;

		public Param(
			CallBackResultData			a_resultdata		,
			MakeUnionTool.MakeUnionWorkData	a_workdata		,
			int							a_data_listindex	)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;
			m_ResultData.Reset();
		}
	}

	private Param	m_Param;

	public MakeUnionNetJoinCancel() : base()
	{
		m_Param = null;
	}

	public void SetArgument(
		CallBackResultData		a_resultdata		,
		MakeUnionTool.MakeUnionWorkData	a_workdata	, 
		int						a_data_listindex	)
	{
		m_Param = new Param(
			a_resultdata		,
			a_workdata			,
			a_data_listindex	);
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
		SetAction( HttpAdrData.GetCommonUrl() + "union/applyCancel" );
		if ( m_Param != null )
		{
			// The index must fall within m_UnionList as filled by the list request. For example,
			// index 1 of a two-item list sends the second union's ID.
			long	unionid = m_Param.m_WorkData.m_UnionList[ m_Param.m_Data_ListIndex ].m_UnionId;
			AddParam( "unionId", unionid.ToString() );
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
