/*
 * Saves edited union settings for the union in UnionWorkData.m_UnionId: recruitment text, emblem
 * and auto-join flag. The new values travel in m_Param from SetArgument and are sent by DoRequest.
 * They are copied into the work data only after a successful reply, so local state changes only
 * once the server accepts the edit.
 */
using UnityEngine;
using LitJson;

public class UnionNetOption:NetBase 
{
	//=========================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public UnionTool.UnionWorkData m_WorkData;
		public string	m_RecruitText;
		public UnionEmblemParam m_UnionEmblemParam;
		public bool m_IsRecruit;
		public bool m_IsAutoJoin;

		public Param(CallBackResultData a_resultdata,UnionTool.UnionWorkData a_workdata,string a_recruittext, UnionEmblemParam a_unionemblemparam,bool a_isrecruit,bool a_isautojoin){
			m_ResultData=a_resultdata;
			m_WorkData=a_workdata;
			m_RecruitText=a_recruittext;
			m_UnionEmblemParam=a_unionemblemparam;
			m_IsRecruit=a_isrecruit;
			m_IsAutoJoin=a_isautojoin;
			m_ResultData.Reset();
		}
	}
	//=========================================================
	private Param m_Param;
	
	
	//=========================================================
	public	UnionNetOption(){
		m_Param=null;
	}
	//=========================================================	
	public void	SetArgument(
		CallBackResultData	a_resultdata,
		UnionTool.UnionWorkData	a_workdata,
		string	a_recruittext,
		UnionEmblemParam	a_unionemblemparam,
		bool	a_isrecruit,
		bool	a_isautojoin){
		m_Param=new Param(a_resultdata,a_workdata,a_recruittext,a_unionemblemparam,a_isrecruit,a_isautojoin);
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
		SetAction(HttpAdrData.GetCommonUrl()+"union/editUnion");
		if(m_Param!=null){
			long t_unionid=m_Param.m_WorkData.m_UnionId;
			AddParam("unionId",t_unionid.ToString());
			// A null or empty text is sent as a single full-width space, so inviteText is never
			// sent as an empty string.
			if(m_Param.m_RecruitText==null){
				AddParam("inviteText","　");
			}else if(m_Param.m_RecruitText.Length<1){
				AddParam("inviteText","　");
			}else{
				AddParam("inviteText",m_Param.m_RecruitText);
			}
			// The emblem goes out as its numeric id in string form.
			long t_emblem=m_Param.m_UnionEmblemParam.GetEmblemID();
			AddParam("emblem",t_emblem.ToString());
			if(m_Param.m_IsAutoJoin==true){
				AddParam("autoJoinFlg","1");
			}else{
				AddParam("autoJoinFlg","0");
			}
		}else{
		}
	}
	//=========================================================	
	protected override	void	DoDidSuccess(JsonData a_json){
		if(m_Param!=null){
			m_Param.m_ResultData.issuccess=true;
			m_Param.m_ResultData.message=CallBackResultData.eMessage.None;
			// Only the emblem id is copied; the work data keeps its own emblem object rather than
			// taking the argument object.
			m_Param.m_WorkData.m_UnionEmblemParam.SetEmblemID(m_Param.m_UnionEmblemParam.GetEmblemID());
			// The stored text is the one the caller gave. A null or empty text stays that way
			// locally, while the server received a full-width space.
			m_Param.m_WorkData.m_RecruitText=m_Param.m_RecruitText;
			m_Param.m_WorkData.m_IsAutoJoin=m_Param.m_IsAutoJoin;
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
			// Result code -20920 is handled as in the wait list request: the player is flagged as
			// kicked and m_Need_Info is set.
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
		// A failure records nothing; only the arguments are dropped.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
