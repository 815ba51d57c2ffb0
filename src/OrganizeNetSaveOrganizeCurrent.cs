/*
 * Tells the server which corps page is active, sending the work data's current page index as
 * corpsNo. The usual sequence applies: SetArgument, then RequestWithArgument, with the callbacks
 * filling the result object and then dropping m_Param.
 */
using LitJson;

																							
/// <summary>
/// 編成　編成中フォーメーションを保存する
/// </summary>
public class OrganizeNetSaveOrganizeCurrent : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public OrganizeTool.OrganizeWorkData m_WorkData;

		public Param(CallBackResultData a_resultdata, OrganizeTool.OrganizeWorkData a_workdata)
		{
			this.m_ResultData = a_resultdata;
			this.m_WorkData = a_workdata;

			this.m_ResultData.Reset();
		}
	}

	private Param m_Param;	

	public OrganizeNetSaveOrganizeCurrent()
	{
		this.m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, OrganizeTool.OrganizeWorkData a_workdata)
	{
		this.m_Param = new Param(a_resultdata, a_workdata);
	}


	public void RequestWithArgument()
	{
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
		{
			Request();
		}
		else
		{
			Request_Error();
		}
	}

	protected override void DoRequest(params object[] a_args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "corps/editActiveCorpsNo");
		if (this.m_Param != null)
		{
			// The page index is read from the work data when the request is built; it is not
			// stored in Param.
			AddParam("corpsNo", this.m_Param.m_WorkData.m_Current_PageIndex.ToString());
		}
		else
		{
		}
	}

	/// <summary>
	/// Only the result object is updated; the work data is left as is.
	/// </summary>
	protected override void DoDidSuccess(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		else
		{
		}
		this.m_Param = null;
	}

	/// <summary>
	/// The server's code and message are passed back unchanged.
	/// </summary>
	protected override void DoDidError(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			this.m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		}
		else
		{
		}
		this.m_Param = null;
	}

	protected override void DoDidFailure()
	{
		if (this.m_Param != null)
		{
		}
		else
		{
		}
		this.m_Param = null;
	}
}
