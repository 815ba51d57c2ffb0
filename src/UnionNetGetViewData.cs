/*
 * Loads one union's details, member list and event ranking into UnionWorkData. On success the
 * handler first fills the union fields and rebuilds m_MemberList from memberList. It then merges
 * findUnionRankingList into members by user id and sorts them. Last, it scans the members for
 * ComUser.UserId to set m_IsLeader and ComUser.MyUnionId, or to detect that the player was kicked.
 * The leader check runs on the finished list, so members must be added and sorted before it.
 * m_Param holds the arguments for one call, and every handler nulls it.
 */
using UnityEngine;
using LitJson;

public class UnionNetGetViewData:NetBase 
{
	//=========================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UnionTool.UnionWorkData m_WorkData;

		public Param(CallBackResultData a_resultdata,UnionTool.UnionWorkData a_workdata){
			m_ResultData=a_resultdata;
			m_WorkData=a_workdata;
			m_ResultData.Reset();
		}
	}
	//=========================================================
	private Param m_Param;
	
	
	//=========================================================
	public	UnionNetGetViewData(){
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
		SetAction(HttpAdrData.GetCommonUrl()+"union/getUnionDetail");
		if(m_Param!=null){
			// The union id comes from the work data, so the caller must set m_UnionId before the
			// request.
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
			m_Param.m_WorkData.m_UnionName=LayoutDataTool.Json_GetStringValue(a_json,"name");
			m_Param.m_WorkData.m_IsBbsNotice=true;
			m_Param.m_WorkData.m_MemberMax=LayoutDataTool.Json_GetLongValue(a_json,"memberMax");
			string t_recruit=LayoutDataTool.Json_GetStringValue(a_json,"inviteText");
			t_recruit=ConvertSpecialChars(t_recruit,true);			////<WBR>など不正文字変更
			m_Param.m_WorkData.m_RecruitText=t_recruit;
			string t_osirase=LayoutDataTool.Json_GetStringValue(a_json,"unionMessage");
			t_osirase=ConvertSpecialChars(t_osirase,true);			////<WBR>など不正文字変更
			m_Param.m_WorkData.m_OsiraseText=t_osirase;
			long t_emblem=LayoutDataTool.Json_GetLongValue(a_json,"emblem");
			m_Param.m_WorkData.m_UnionEmblemParam.SetEmblemID(t_emblem);
			if(LayoutDataTool.Json_GetIntValue(a_json,"autoJoinFlg")==1){
				m_Param.m_WorkData.m_IsAutoJoin=true;
			}else{
				m_Param.m_WorkData.m_IsAutoJoin=false;
			}
			// Only a newComment of 1 keeps the notice flag on; any other value clears it.
			if(LayoutDataTool.Json_GetIntValue(a_json,"newComment")==1){
				m_Param.m_WorkData.m_IsBbsNotice=true;				// ON=新着情報あり
			}else{
				m_Param.m_WorkData.m_IsBbsNotice=false;
			}
			m_Param.m_WorkData.m_MemberList.Clear();
			JsonData t_list=LayoutDataTool.Json_GetItem(a_json,"memberList");
			if(t_list!=null){
				for(int i=0;i<t_list.Count;i++){
					JsonData t_item=t_list[i];
					UnionTool.MemberListIetm t_listitem=new UnionTool.MemberListIetm();					
					t_listitem.SetUserName(		LayoutDataTool.Json_GetStringValue(	t_item,"userName"));
					t_listitem.m_UserId=		LayoutDataTool.Json_GetLongValue(	t_item,"userId");
					t_listitem.SetUserComment(	LayoutDataTool.Json_GetStringValue(	t_item,"profile"));
					// When the entry is the player, their profile text is also copied into
					// ComUser.UserComment, with false passed to GetUserComment.
					if(t_listitem.m_UserId==ComUser.UserId){
						ComUser.UserComment=t_listitem.GetUserComment(false);
					}
					t_listitem.m_LastUpdateTime=LayoutDataTool.Json_GetDateValue(	t_item,"lastAccessDt");
					t_listitem.m_UserLevel=	LayoutDataTool.Json_GetLongValue(	t_item,"playerLevel");
					// A missing playerAchieveCount becomes -1. In the sort below, that places the
					// member after members of equal level whose count is 0 or more.
					if(LayoutDataTool.Json_IsExistItem(t_item,"playerAchieveCount")==true){
						t_listitem.m_UserAchieveCount=		LayoutDataTool.Json_GetLongValue(	t_item,"playerAchieveCount");
					}else{
						t_listitem.m_UserAchieveCount=-1;
					}
					t_listitem.m_UserPostId=LayoutDataTool.Json_GetLongValue(	t_item,"position");
					// position is reduced to two values: 0 stays 0, and any other value (for
					// example 3 or -1) becomes 1. Later code treats 0 as the leader.
					if(t_listitem.m_UserPostId==0){
						t_listitem.m_UserPostId=0;
					}else{
						t_listitem.m_UserPostId=1;
					}
					// 編成使用キャラクター・武器 
					OwnerChara t_my_chara=null;	// プレイヤーが持っているキャラクター
					ParamChara t_chara=null;
					// Unlike the wait list request, no OwnerWeapon is built here. The weapon
					// level, limit and rank are written into m_Param_WAC after SetParam has run.
					OwnerWeapon t_my_weapon=null;
					ParamWeapon t_weapon=null;
					
					long t_mate_weapon_id=-1;
					if(LayoutDataTool.Json_IsExistItem(t_item,"mWeaponId")){
						t_mate_weapon_id=LayoutDataTool.Json_GetLongValue(t_item,"mWeaponId");
					}
					long t_mate_chara_id=-1;
					if(LayoutDataTool.Json_IsExistItem(t_item,"mCharacterId")){
						t_mate_chara_id=LayoutDataTool.Json_GetLongValue(t_item,"mCharacterId");
					}
					// Each weapon value starts at -1, so an absent key can be told apart from a
					// value the server sent.
					long t_mate_weapon_level = -1;
					if(LayoutDataTool.Json_IsExistItem(t_item,"weaponLevel")){
						t_mate_weapon_level=LayoutDataTool.Json_GetLongValue(t_item,"weaponLevel");
					}
					long t_mate_weapon_level_limit = -1;
					if(LayoutDataTool.Json_IsExistItem(t_item,"weaponMaxLevel")){
						t_mate_weapon_level_limit=LayoutDataTool.Json_GetLongValue(t_item,"weaponMaxLevel");
					}
					long t_mate_weapon_rankpoint = -1;
					if(LayoutDataTool.Json_IsExistItem(t_item,"weaponRank")){
						t_mate_weapon_rankpoint=LayoutDataTool.Json_GetLongValue(t_item,"weaponRank");
					}
					if(t_mate_weapon_id>=0)
					{
						t_weapon=ParamCommon.GetWeapon((int)t_mate_weapon_id);
					}
					if(t_mate_chara_id>=0){
						t_chara=ParamCommon.GetCharaFromDataNo((int)t_mate_chara_id);
					}
					t_listitem.m_Param_WAC.SetParam(t_my_chara,t_chara,t_my_weapon,t_weapon);
					// Level and max level fall back to 1 when missing or not positive; for example
					// weaponLevel 0 gives 1. Rank point falls back to 0 only when missing or
					// negative.
					if(t_mate_weapon_level>0){
						t_listitem.m_Param_WAC.m_Weapon_Level=t_mate_weapon_level;
					}else{
						t_listitem.m_Param_WAC.m_Weapon_Level=1;
					}
					if(t_mate_weapon_level_limit>0){
						t_listitem.m_Param_WAC.m_Weapon_MaxLevel=t_mate_weapon_level_limit;
					}else{
						t_listitem.m_Param_WAC.m_Weapon_MaxLevel=1;
					}
					if(t_mate_weapon_rankpoint>=0){
						t_listitem.m_Param_WAC.m_Weapon_RankPoint=t_mate_weapon_rankpoint;
					}else{
						t_listitem.m_Param_WAC.m_Weapon_RankPoint=0;
					}
					if(t_listitem!=null){
						m_Param.m_WorkData.m_MemberList.Add(t_listitem);
					}
				}
			}

			// イベントをプレイしている人のランキング情報
			JsonData t_findList=LayoutDataTool.Json_GetItem(a_json,"findUnionRankingList");
			// Ranking entries are matched to members by user id. An entry with a negative id or no
			// matching member is dropped, and members without an entry are left unchanged.
			if(t_findList!=null){
				for(int i=0;i<t_findList.Count;i++){
					JsonData t_item=t_findList[i];
					long t_rank=	LayoutDataTool.Json_GetLongValue(	t_item,"rank");
					long t_userid=	LayoutDataTool.Json_GetLongValue(	t_item,"userId");
					long t_findcount=LayoutDataTool.Json_GetLongValue(	t_item,"findCount");
					UnionTool.MemberListIetm t_member=m_Param.m_WorkData.m_MemberList.Find(
						delegate(UnionTool.MemberListIetm a_check_item){
							if(t_userid>=0  &&  a_check_item.m_UserId==t_userid){
								return true;
							}
							return false;
						});
					if(t_member!=null){
						t_member.m_MemberData_EventRank=t_rank;
						t_member.m_MemberData_FindCount=t_findcount;
					}
				}
			}
			//  ソート処理
			m_Param.m_WorkData.m_MemberList.Sort(
				delegate(UnionTool.MemberListIetm a_item_test, UnionTool.MemberListIetm a_item_target){
					// The order is: a member with post 0 and a non-negative id first, then
					// non-negative ids before negative ones, then higher playerLevel, then higher
					// achieve count. For example, levels 30 and 25 sort as 30, 25. List.Sort is
					// not stable, so equal members may land in any order.
					if(a_item_target.m_UserId>=0  &&  a_item_target.m_UserPostId==0){				return 1;	}
					if(a_item_test.m_UserId  >=0  &&  a_item_test.m_UserPostId  ==0){				return -1;	}
					if(a_item_target.m_UserId>=0  &&  a_item_test.m_UserId  <0){					return 1;	}
					if(a_item_target.m_UserId<0   &&  a_item_test.m_UserId  >=0){					return -1;	}
					if(a_item_target.m_UserLevel>       a_item_test.m_UserLevel){					return 1;	}	
					if(a_item_target.m_UserLevel<       a_item_test.m_UserLevel){					return -1;	}	
					if(a_item_target.m_UserAchieveCount>a_item_test.m_UserAchieveCount){			return 1;	}
					if(a_item_target.m_UserAchieveCount<a_item_test.m_UserAchieveCount){			return -1;	}
					return 0;
				});
			// 自分は加盟団メンバーID
			bool t_myunion_flag=false;
			// Reset before the scan, so a player who is no longer leader loses the flag. It is set
			// again only when the player's own entry has post 0.
			m_Param.m_WorkData.m_IsLeader=false;
			for(int mt=0;mt<m_Param.m_WorkData.m_MemberList.Count;mt++){
				// Finding the player in the list records this union as the player's union.
				if(m_Param.m_WorkData.m_MemberList[mt].m_UserId==ComUser.UserId){	// メンバーは自分である
					t_myunion_flag=true;
					ComUser.MyUnionId=m_Param.m_WorkData.m_UnionId;
					if(m_Param.m_WorkData.m_MemberList[mt].m_UserPostId==0){			// メンバーの役職＝団長
						m_Param.m_WorkData.m_IsLeader=true;
					}
				}
			}
			// This check uses MyUnionId as it stood before the reply, because the loop above
			// changes it only when the player was found.
			if(ComUser.MyUnionId==m_Param.m_WorkData.m_UnionId  &&  t_myunion_flag==false){		// 所在団のＩＤが加盟団のＩＤに一致しているのに相手側ではメンバー外。つまりキック
				UnionTool.s_IsKicked=true;
				ComUser.MyUnionId=-2;
			}
			// Cleared only after a full successful parse.
			m_Param.m_WorkData.m_Need_Info=false;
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

			if(ResultCode==-20920){	// ユーザはユニオンのメンバーではありません
				UnionTool.s_IsKicked=true;
				ComUser.MyUnionId=-2;
			}else if(ResultCode==-20902){	// 団を見つけることができませんでした
				// 登録データクリア
				m_Param.m_WorkData.m_MemberList.Clear();
				// Clearing the name along with the members leaves no details of the missing union
				// in the work data.
				m_Param.m_WorkData.m_UnionName=string.Empty;
			}

		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidFailure(){
		// A failure changes neither the work data nor the result fields.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
