/*
 * Sends an application to join one union, chosen by its position in the work data's union list. On
 * success it can update that list entry's auto-join flag from the response. The same stored index
 * is read when building the form and again when handling success, so the list must not be rebuilt
 * or reordered between the two. Error and failure responses leave the list untouched.
 */
using UnityEngine;
using LitJson;

public class MakeUnionNetJoinRequest : NetBase
{
	private class Param
	{
		public CallBackResultData			m_ResultData;
		public MakeUnionTool.MakeUnionWorkData	m_WorkData;
		public int							m_Data_ListIndex = -1;

		public Param(
			CallBackResultData		a_resultdata		,
			MakeUnionTool.MakeUnionWorkData	a_workdata	, 
			int						a_data_listindex	)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;
			m_ResultData.Reset();
		}
	}

	private Param	m_Param;

	public MakeUnionNetJoinRequest() : base()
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
		SetAction( HttpAdrData.GetCommonUrl() + "union/applyUnion" );
		if ( m_Param != null )
		{
			long	unionid = m_Param.m_WorkData.m_UnionList[ m_Param.m_Data_ListIndex ].m_UnionId;
			AddParam( "unionId", unionid.ToString() ); // 次APIのJsonの値名に合わせる(大文字の継続)
		}
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if ( m_Param != null )
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// When the key is absent, the entry keeps the m_IsAutoJoin value parsed from the list.
			// When the key is present, 1 sets true and any other value sets false.
			if ( LayoutDataTool.Json_IsExistItem( a_json, "autoJoinFlg" ) == true )
			{ // 次APIのJsonに含まれるので、含まれていたら書き換える.
				if ( LayoutDataTool.Json_GetIntValue( a_json, "autoJoinFlg" ) == 1 )
				{ // 自動承認する.
					m_Param.m_WorkData.m_UnionList[ m_Param.m_Data_ListIndex ].m_IsAutoJoin = true;
				} else { // 自動承認しない.
					m_Param.m_WorkData.m_UnionList[ m_Param.m_Data_ListIndex ].m_IsAutoJoin = false;
				}
			}
		}
		m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if ( m_Param != null )
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			// issuccess stays as Reset left it.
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
