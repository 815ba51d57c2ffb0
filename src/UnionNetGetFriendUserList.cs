/*
 * Fetches the player's friend list from the server with no request parameters and, on success,
 * replaces m_UserList_Friend in the shared work data with one item per returned user id.
 * SetArgument must run before each RequestWithArgument, because every handler drops m_Param;
 * without it the request still goes out, but no result or work data is touched.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Loads the player's friend list into m_UserList_Friend, which the applicant list uses to mark
/// friends.
/// </summary>
public class UnionNetGetFriendUserList:NetBase 
{
	//=========================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UnionTool.UnionWorkData m_WorkData;
		public Param(CallBackResultData a_resultdata,UnionTool.UnionWorkData a_workdata){
			m_ResultData=a_resultdata;
			m_WorkData=a_workdata;
			// Because of this reset, a caller that checks issuccess after an error or failure sees
			// it unset.
			m_ResultData.Reset();
		}
	}
	//=========================================================
	private Param m_Param;
	
	
	//=========================================================
	public	UnionNetGetFriendUserList(){
		m_Param=null;
	}
	//=========================================================	
	public void	SetArgument(
		CallBackResultData	a_resultdata,
		UnionTool.UnionWorkData	a_workdata
		){
		m_Param=new Param(a_resultdata,a_workdata);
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
		SetAction(HttpAdrData.GetCommonUrl()+"Friend/getFriendList");
		if(m_Param!=null){
		}else{
		}
	}
	//=========================================================	
	protected override	void	DoDidSuccess(JsonData a_json){
		if(m_Param!=null){
			m_Param.m_ResultData.issuccess=true;
			m_Param.m_ResultData.message=CallBackResultData.eMessage.None;
			// The list is emptied before parsing, so a response without "friendList" leaves no
			// friends cached.
			m_Param.m_WorkData.m_UserList_Friend.Clear();
			JsonData t_list=LayoutDataTool.Json_GetItem(a_json,"friendList");
			if(t_list!=null){
				for(int i=0;i<t_list.Count;i++){
					JsonData t_item=t_list[i];
					UnionTool.UserListItem t_listitem=new UnionTool.UserListItem();
					// Only userId is read from each entry, and that is all the applicant list
					// matches on.
					t_listitem.m_UserId=LayoutDataTool.Json_GetLongValue(t_item,"userId");
					// The player's own id is skipped so it never counts as a friend, but only once
					// ComUser.UserId is non-negative.
					if(ComUser.UserId>=0 && t_listitem.m_UserId==ComUser.UserId){
						continue;
					}
					m_Param.m_WorkData.m_UserList_Friend.Add(t_listitem);
				}
			}
			// Cleared only on success, so an error leaves the friend list marked for reload.
			m_Param.m_WorkData.m_Need_FriendList=false;
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidError(JsonData a_json)
	{
		if(m_Param!=null){
			// An error leaves m_UserList_Friend and m_Need_FriendList as they were.
			m_Param.m_ResultData.result_netresultcode=	ResultCode;
			m_Param.m_ResultData.result_netresultmessage=ErrorMessage;
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidFailure(){
		// A failure records nothing, so the caller's result stays as Reset left it.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
