/*
 * Requests the player's current guild id and, on success, writes it to the global
 * ComUser.MyUnionId. Only a result object is passed in and no work data is involved. m_Param is
 * cleared after every response, so SetArgument is needed before each request.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Reads the id of the player's own guild into ComUser.MyUnionId.
/// </summary>
public class UnionNetGetMyUnionId:NetBase 
{
	//=========================================================
	private class Param
	{
		public CallBackResultData m_ResultData;
		public Param(CallBackResultData a_resultdata){
			m_ResultData=a_resultdata;
			// After this reset the result reads as not successful until DoDidSuccess sets
			// issuccess.
			m_ResultData.Reset();
		}
	}
	//=========================================================
	private Param m_Param;
	
	
	//=========================================================
	public	UnionNetGetMyUnionId(){
		m_Param=null;
	}
	//=========================================================	
	public void	SetArgument(
		CallBackResultData	a_resultdata){
		m_Param=new Param(a_resultdata);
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
		SetAction(HttpAdrData.GetCommonUrl()+"union/getMyUnionInfo");
		// The request carries no parameters, whether or not SetArgument was called.
		if(m_Param!=null){
		}else{
		}
	}
	//=========================================================	
	protected override	void	DoDidSuccess(JsonData a_json){
		if(m_Param!=null){
			m_Param.m_ResultData.issuccess=true;
			m_Param.m_ResultData.message=CallBackResultData.eMessage.None;
			// The -2 start value is overwritten by the next line; for example, a server value of
			// 12 is stored as 12 and -5 is stored as -1.
			long t_unionid=-2;
			t_unionid=LayoutDataTool.Json_GetLongValue(a_json,"unionId");
			// Any negative id from the server becomes -1, so this call never yields -2, the value
			// the other handlers use to mark an expulsion.
			if(t_unionid<0){t_unionid=-1;}
			ComUser.MyUnionId=t_unionid;
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidError(JsonData a_json)
	{
		if(m_Param!=null){
			// On error MyUnionId is left untouched.
			m_Param.m_ResultData.result_netresultcode=	ResultCode;
			m_Param.m_ResultData.result_netresultmessage=ErrorMessage;
		}else{
		}
		m_Param=null;
	}
	//=========================================================	
	protected override	void	DoDidFailure(){
		// A failure, like an error, leaves MyUnionId unchanged and records nothing in the result.
		if(m_Param!=null){
		}
		m_Param=null;
	}
	//=========================================================
}
