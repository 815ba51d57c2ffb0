/*
 * Withdraws the player's pending application to the union whose id is in UnionWorkData.m_UnionId.
 * SetArgument must run before RequestWithArgument, since DoRequest reads m_Param. The reply body
 * is not read, and each handler clears m_Param, so the arguments serve one request.
 */
using UnityEngine;
using LitJson;

public class UnionNetJoinCancel:NetBase 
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
	public	UnionNetJoinCancel(){
		m_Param=null;
	}
	//=========================================================	
	public void	SetArgument(
		CallBackResultData	a_resultdata,
		UnionTool.UnionWorkData	a_workdata){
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
		SetAction(HttpAdrData.GetCommonUrl()+"union/applyCancel");
		if(m_Param!=null){
			long t_unionid=m_Param.m_WorkData.m_UnionId;
			AddParam("unionId",t_unionid.ToString());
		}else{
		}
	}
	//=========================================================	
	protected override	void	DoDidSuccess(JsonData a_json){
		// Success only marks the caller's result; the work data is not touched here.
		if(m_Param!=null){
			m_Param.m_ResultData.issuccess=true;
			m_Param.m_ResultData.message=CallBackResultData.eMessage.None;
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidError(JsonData a_json)
	{
		// The server's result code and message reach the caller through the result data; no code
		// gets special handling.
		if(m_Param!=null){
			m_Param.m_ResultData.result_netresultcode=	ResultCode;
			m_Param.m_ResultData.result_netresultmessage=ErrorMessage;
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidFailure(){
		// A failure records nothing in the result data.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
