/*
 * Fetches the unions the player has applied to and rebuilds MakeUnionWorkData.m_UnionList from the
 * response. MakeUnionNetJoinCancel and MakeUnionNetJoinRequest index into this list by position,
 * so refilling it changes which union a stored index names. As in the other request classes, the
 * hooks read the m_Param set by SetArgument and clear it afterwards.
 */
using UnityEngine;
using LitJson;

public class MakeUnionNetGetJoinRequestUnionList : NetBase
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

	public MakeUnionNetGetJoinRequestUnionList() : base()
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
		SetAction( HttpAdrData.GetCommonUrl() + "union/getMyApplyList" );
		// This endpoint takes no form fields, so m_Param is not read here.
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
			// The list is emptied before parsing, so a missing "unionList" key leaves it empty
			// rather than holding entries from an earlier response.
			m_Param.m_WorkData.m_UnionList.Clear();
			JsonData	union_json = LayoutDataTool.Json_GetItem( a_json, "unionList" );
			if ( union_json != null )
			{
				for ( int i = 0; i < union_json.Count; i++ )
				{
					JsonData	json = union_json[i];
					MakeUnionTool.UnionListItem	union_list_item = new MakeUnionTool.UnionListItem();
					union_list_item.m_UnionId = LayoutDataTool.Json_GetLongValue( json, "unionId" );
					union_list_item.m_UnionName = LayoutDataTool.Json_GetStringValue( json, "name" );
					union_list_item.m_MemberNum = LayoutDataTool.Json_GetLongValue( json, "memberNum" );
					union_list_item.m_MemberMax = LayoutDataTool.Json_GetLongValue( json, "memberMax" ); // 最大　所属　人数.
// マーク情報.
					long	mark = LayoutDataTool.Json_GetLongValue( json, "emblem" );
					union_list_item.m_UnionEmblemParam.SetEmblemID( mark );
// 加入基準文.
					string	recruit_text = LayoutDataTool.Json_GetStringValue( json, "inviteText" );
					recruit_text = ConvertSpecialChars( recruit_text, true );
					union_list_item.m_RecruitText = recruit_text;
// 自動承認フラグ.
					if ( LayoutDataTool.Json_GetIntValue( json, "autoJoinFlg" ) == 1 )
					{ // 自動承認する.
						union_list_item.m_IsAutoJoin = true;
					} else { // 自動承認しない.
						union_list_item.m_IsAutoJoin = false;
					}
// 申請状態.
					long	status = LayoutDataTool.Json_GetLongValue( json, "status" );
					// Only statuses 0 to 3 add the item; any other status drops it without leaving
					// a gap, so positions stay contiguous. Example: statuses 0, 5, 2 give a
					// two-item list, and the status-2 union sits at index 1.
					switch ( status )
					{
						case	0: // 申請中.
						case	1: // 申請却下.
						case	2: // 参加中(申請結果に関する通知時)
						case	3: // 申請取消済.
						{
							m_Param.m_WorkData.m_UnionList.Add( union_list_item );
						}	break;
					}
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
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
			// The list is also cleared on an error response, so no entry from an earlier response
			// remains.
			m_Param.m_WorkData.m_UnionList.Clear();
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
