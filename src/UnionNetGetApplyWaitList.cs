/*
 * Fetches the players waiting to join the union whose id is in UnionWorkData.m_UnionId, and
 * rebuilds m_ApplyWaitList from the reply. SetArgument must run before RequestWithArgument,
 * because DoRequest and the handlers read m_Param. Each handler sets m_Param back to null, so the
 * arguments serve one request only. A successful reply clears m_Need_ApplyWaitList, while result
 * code -20920 flags the player as kicked and sets m_Need_Info.
 */
using UnityEngine;
using LitJson;

public class UnionNetGetApplyWaitList:NetBase 
{
	//=========================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UnionTool.UnionWorkData m_WorkData;
		public Param(CallBackResultData a_resultdata,UnionTool.UnionWorkData a_workdata)
		{
			m_ResultData=a_resultdata;
			m_WorkData=a_workdata;
			// Reset runs on the caller's result object at construction, so a result left from an
			// earlier call is cleared before this request starts.
			m_ResultData.Reset();
		}
	}
	//=========================================================
	private Param m_Param;
	
	
	//=========================================================
	public	UnionNetGetApplyWaitList(){
		m_Param=null;
	}
	//=========================================================	
	public void	SetArgument(
		CallBackResultData	a_resultdata,
		UnionTool.UnionWorkData a_workdata)
	{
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
		SetAction(HttpAdrData.GetCommonUrl()+"union/getUnionApplyList");
		// Without arguments the call still goes to the endpoint, just with no unionId parameter.
		if(m_Param!=null){
			long t_unionid=m_Param.m_WorkData.m_UnionId;
			AddParam("unionId",t_unionid.ToString());			
		}else{
		}
	}
	//=========================================================	
	protected override	void	DoDidSuccess(JsonData a_json){
		if(m_Param!=null){
			m_Param.m_ResultData.issuccess=true;
			m_Param.m_ResultData.message=CallBackResultData.eMessage.None;
			// The list is cleared before parsing, so a reply without unionList leaves it empty
			// rather than keeping old entries.
			m_Param.m_WorkData.m_ApplyWaitList.Clear();
			JsonData t_list=LayoutDataTool.Json_GetItem(a_json,"unionList");
			if(t_list!=null){
				for(int i=0;i<t_list.Count;i++){
					JsonData t_item=t_list[i];
					UnionTool.ApplyWaitListItem t_listitem=new UnionTool.ApplyWaitListItem();
					t_listitem.m_UserId		=LayoutDataTool.Json_GetLongValue(t_item,"userId");
					t_listitem.m_UserName	=LayoutDataTool.Json_GetStringValue(t_item,"userName");
					long t_userid=t_listitem.m_UserId;
					// An applicant counts as a friend when the friend list has an entry with the
					// same user id. A negative id never matches, so for example userId -1 is
					// always shown as not a friend.
					UnionTool.UserListItem t_userlist=m_Param.m_WorkData.m_UserList_Friend.Find(
						delegate(UnionTool.UserListItem a_check_item){
							if(t_userid>=0  &&  a_check_item.m_UserId==t_userid){
								return true;
							}
							return false;
					});
					if(t_userlist!=null){
						t_listitem.m_IsFriend=true;
					}else{
						t_listitem.m_IsFriend=false;
					}
					t_listitem.m_LastUpdateTime=LayoutDataTool.Json_GetDateValue(t_item,"lastAccessDate");
					// 編成使用キャラクター・武器 
					OwnerChara t_my_chara=null;	// プレイヤーが持っているキャラクター
					ParamChara t_chara=null;
					// Only the weapon gets an owner object, built with -1. The owned character
					// stays null, so SetParam receives the character looked up by id but no owned
					// character.
					OwnerWeapon t_my_weapon=new OwnerWeapon(-1);
					ParamWeapon t_weapon=null;
					
					long t_mate_weapon_id=-1;
					// A missing or negative mWeaponId skips the lookup and leaves t_weapon null;
					// mCharacterId below is treated the same way.
					if(LayoutDataTool.Json_IsExistItem(t_item,"mWeaponId")){
						t_mate_weapon_id=LayoutDataTool.Json_GetLongValue(t_item,"mWeaponId");
					}
					if(t_mate_weapon_id>=0)
					{
						t_weapon=ParamCommon.GetWeapon((int)t_mate_weapon_id);
					}

					long t_mate_chara_id=-1;
					if(LayoutDataTool.Json_IsExistItem(t_item,"mCharacterId")){
						t_mate_chara_id=LayoutDataTool.Json_GetLongValue(t_item,"mCharacterId");
					}
					if(t_mate_chara_id>=0){
						t_chara=ParamCommon.GetCharaFromDataNo((int)t_mate_chara_id);
					}
					if(t_my_weapon!=null){
						// Level, level limit and rank are copied only when their keys exist;
						// absent keys keep what OwnerWeapon(-1) set.
						if(LayoutDataTool.Json_IsExistItem(t_item,"weaponLevel")){
							t_my_weapon.Level=(int)LayoutDataTool.Json_GetLongValue(t_item,"weaponLevel");
						}
						if(LayoutDataTool.Json_IsExistItem(t_item,"weaponMaxLevel")){
							t_my_weapon.LevelLimit=(int)LayoutDataTool.Json_GetLongValue(t_item,"weaponMaxLevel");
						}
						if(LayoutDataTool.Json_IsExistItem(t_item,"weaponRank")){
							t_my_weapon.RankPoint=(int)LayoutDataTool.Json_GetLongValue(t_item,"weaponRank");
						}
					}
					t_listitem.m_Param_WAC.SetParam(t_my_chara,t_chara,t_my_weapon,t_weapon);
					if(t_listitem!=null){
						m_Param.m_WorkData.m_ApplyWaitList.Add(t_listitem);
					}
				}
			}
			// Cleared only on success, so after an error or failure the flag keeps its previous
			// value.
			m_Param.m_WorkData.m_Need_ApplyWaitList=false;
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
			// The GetViewData error handler documents this code. Here it also sets m_Need_Info, so
			// the union details are treated as stale.
			if(ResultCode==-20920){
				m_Param.m_WorkData.m_Need_Info=true;
				UnionTool.s_IsKicked=true;
				ComUser.MyUnionId=-2;
			}
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidFailure(){
		// A failure writes nothing into the result data; only the pending arguments are dropped.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
