/*
 * Searches for unions and refills UnionWorkData.m_UnionList with the results. If SetArgument gets
 * a non-null name, the request is a name search of type 2. A null name sends search type 1 with no
 * name. The arguments stay in m_Param until one handler runs and nulls it, so every
 * RequestWithArgument needs its own SetArgument first.
 */
using UnityEngine;
using LitJson;

public class UnionNetGetUnionList:NetBase 
{
	//=========================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UnionTool.UnionWorkData m_WorkData;
		public string m_Name;

		public Param(CallBackResultData a_resultdata,UnionTool.UnionWorkData a_workdata,string a_name){
			m_ResultData=a_resultdata;
			m_WorkData=a_workdata;
			m_Name=a_name;
			m_ResultData.Reset();
		}
	}
	//=========================================================
	private Param m_Param;
	
	
	//=========================================================
	public	UnionNetGetUnionList(){
		m_Param=null;
	}
	//=========================================================	
	public void	SetArgument(
		CallBackResultData	a_resultdata,
		UnionTool.UnionWorkData	a_workdata,
		string a_name
		){
		m_Param=new Param(a_resultdata,a_workdata,a_name);
	}
	//=========================================================	
	public	void	RequestWithArgument(){
		if(!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()){
			Request();
		}else{
			Request_Error();
		}
	}
	//=========================================================	
	protected override void	DoRequest(params object[] a_args){
		SetAction(HttpAdrData.GetCommonUrl()+"union/getUnionList");
		if(m_Param!=null){
			// An empty string still counts as a name and is sent as type 2; only null selects type
			// 1.
			if(m_Param.m_Name!=null){
				AddParam("unionSearchType",2);
				AddParam("unionName",m_Param.m_Name);
			}else{
				AddParam("unionSearchType",1);
			}
		}else{
		}
	}
	//=========================================================	
	protected override	void	DoDidSuccess(JsonData a_json){
		if(m_Param!=null){
			m_Param.m_ResultData.issuccess=true;
			m_Param.m_ResultData.message=CallBackResultData.eMessage.None;
			// Old results are cleared first. Each unionList entry then becomes one UnionListItem,
			// in reply order.
			m_Param.m_WorkData.m_UnionList.Clear();
			JsonData t_list=LayoutDataTool.Json_GetItem(a_json,"unionList");
			if(t_list!=null){
				for(int i=0;i<t_list.Count;i++){
					JsonData t_item=t_list[i];
					UnionTool.UnionListItem t_listitem=new UnionTool.UnionListItem();
					t_listitem.m_UnionId=LayoutDataTool.Json_GetLongValue(t_item,"unionId");
					t_listitem.m_UnionName=LayoutDataTool.Json_GetStringValue(t_item,"name");
					t_listitem.m_MemberNum=LayoutDataTool.Json_GetLongValue(t_item,"memberNum");
					t_listitem.m_MemberMax=LayoutDataTool.Json_GetLongValue(t_item,"memberMax");
					long t_emblem=LayoutDataTool.Json_GetLongValue(t_item,"emblem");
					t_listitem.m_UnionEmblemParam.SetEmblemID(t_emblem);
					string t_recruit=LayoutDataTool.Json_GetStringValue(t_item,"inviteText");
					t_recruit=ConvertSpecialChars(t_recruit,true);			////<WBR>など不正文字変更
					t_listitem.m_RecruitText=t_recruit;
					// Only an autoJoinFlg of 1 turns auto-join on; any other value read here
					// leaves it off.
					if(LayoutDataTool.Json_GetIntValue(t_item,"autoJoinFlg")==1){
						t_listitem.m_IsAutoJoin=true;
					}else{
						t_listitem.m_IsAutoJoin=false;
					}
					m_Param.m_WorkData.m_UnionList.Add(t_listitem);
				}
			}
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidError(JsonData a_json)
	{
		if(m_Param!=null){
			m_Param.m_ResultData.result_netresultcode=	ResultCode;
			m_Param.m_ResultData.result_netresultmessage=ErrorMessage;
			// On an error the list is emptied too, so no results from a previous search remain.
			m_Param.m_WorkData.m_UnionList.Clear();
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidFailure(){
		// A failure records nothing; the next request needs a new SetArgument call.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
