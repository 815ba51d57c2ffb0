/*
 * Asks the server for alliances and fills the shared work data's list with them. The caller calls
 * SetArgument first: it stores the result holder, work data and optional name, and resets the
 * result holder. RequestWithArgument then sends the request, or takes the error path if an error
 * page is pending. On success each "unionList" entry becomes a UnionListItem. Success, error and
 * failure handlers all drop the stored arguments, so SetArgument is needed again before each
 * request.
 */
using UnityEngine;
using LitJson;

public class MakeUnionNetGetUnionList : NetBase
{
	private class Param
	{
		public CallBackResultData			m_ResultData;
		public MakeUnionTool.MakeUnionWorkData	m_WorkData;
		/// <summary>
		/// Null or non-null here picks the search type in DoRequest.
		/// </summary>
		public string						m_Name;

		public Param(
			CallBackResultData			a_resultdata		,
			MakeUnionTool.MakeUnionWorkData	a_workdata	, 
			string						a_name				)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Name = a_name;
			// The reset happens at SetArgument time, before the request is sent.
			m_ResultData.Reset();
		}
	}

	private Param	m_Param;

	public MakeUnionNetGetUnionList() : base()
	{
		m_Param = null;
	}

	public void SetArgument(
		CallBackResultData		a_resultdata		,
		MakeUnionTool.MakeUnionWorkData	a_workdata	, 
		string					a_name				)
	{
		m_Param = new Param(
			a_resultdata		,
			a_workdata			,
			a_name				);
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
		SetAction( HttpAdrData.GetCommonUrl() + "union/getUnionList" );
		// Without SetArgument, only the action URL is set and no search parameters are added.
		if ( m_Param != null )
		{
			// A null name lists alliances with search type 1; any non-null name, even an empty
			// one, searches by name with type 2.
			if ( m_Param.m_Name != null )
			{ // 名前あり.
				AddParam( "unionSearchType", 2 );
				AddParam( "unionName", m_Param.m_Name );
			} else { // 名前無し.
				AddParam( "unionSearchType", 1 );
			}
		} else {
		}
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if ( m_Param != null )
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// Clearing first means a missing "unionList" key in the response gives an empty list,
			// not the earlier results.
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
					// The emblem ID goes into the emblem object that the UnionListItem constructor
					// created.
					union_list_item.m_UnionEmblemParam.SetEmblemID( mark );
// 加入基準文.
					string	recruit_text = LayoutDataTool.Json_GetStringValue( json, "inviteText" );
					recruit_text = ConvertSpecialChars( recruit_text, true );
					union_list_item.m_RecruitText = recruit_text;
// 自動承認フラグ.
					if ( LayoutDataTool.Json_GetIntValue( json, "autoJoinFlg" ) == 1 )
					{ // 自動承認する.
						// Only a value of exactly 1 turns auto-join on; 0, 2 or a missing value
						// leave it off.
						union_list_item.m_IsAutoJoin = true;
					} else { // 自動承認しない.
						union_list_item.m_IsAutoJoin = false;
					}

					// Unlike the apply-list request, every entry is kept here; there is no status
					// filter.
					m_Param.m_WorkData.m_UnionList.Add( union_list_item );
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
			// Clearing on error keeps earlier search results from being shown after a failed call.
			m_Param.m_WorkData.m_UnionList.Clear();
		}
		m_Param = null;
	}

	protected override void DoDidFailure()
	{
		// Failure writes nothing to the result holder; it only discards the arguments.
		if ( m_Param != null ) {
		}
		m_Param = null;
	}
}
