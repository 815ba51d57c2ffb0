/*
 * Fetches magic-stone detail from the server and writes it into objects owned by the caller.
 * SetArgument must be called before RequestWithArgument, because it pairs a result record with a
 * work-data record. The NetBase callbacks then fill those records. On success they copy the free
 * count, the per-store charge counts and the refund texts into the work data; on error they copy
 * the server's code and message into the result record. Every outcome drops the pairing
 * afterwards.
 */
using LitJson;

public class MagicStoneNetGetMagicStoneDetail : NetBase
{
	private MagicStoneNetGetMagicStoneDetail.Param m_Param;

	public MagicStoneNetGetMagicStoneDetail()
	{
		this.m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, MagicStoneTool.MagicStoneWorkData a_workdata)
	{
		this.m_Param = new MagicStoneNetGetMagicStoneDetail.Param(a_resultdata, a_workdata);
	}

	public void RequestWithArgument()
	{
		// While an error page is pending, the request is not sent and the error path runs instead.
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			this.Request(new object[0]);
		}
		else
		{
			this.Request_Error();
		}
	}

	protected override void DoRequest(params object[] a_args)
	{
		this.SetAction(HttpAdrData.GetCommonUrl() + "user/getMagicStoneDtl");
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// "free" is read without an existence check, unlike the fields below it.
			this.m_Param.m_WorkData.m_Free_Count = LayoutDataTool.Json_GetLongValue(a_json, "free");
			// A store count missing from the response becomes -1, matching the work data's
			// defaults; for example, a response holding only "free" leaves all four counts at -1.
			if (LayoutDataTool.Json_IsExistItem(a_json, "charge_ios"))
			{
				this.m_Param.m_WorkData.m_Charge_Ios_Count = LayoutDataTool.Json_GetLongValue(a_json, "charge_ios");
			}
			else
			{
				this.m_Param.m_WorkData.m_Charge_Ios_Count = -1L;
			}
			if (LayoutDataTool.Json_IsExistItem(a_json, "charge_android"))
			{
				this.m_Param.m_WorkData.m_Charge_Android_Count = LayoutDataTool.Json_GetLongValue(a_json, "charge_android");
			}
			else
			{
				this.m_Param.m_WorkData.m_Charge_Android_Count = -1L;
			}
			if (LayoutDataTool.Json_IsExistItem(a_json, "charge_dorbetor"))
			{
				this.m_Param.m_WorkData.m_Charge_Dorbetor_Count = LayoutDataTool.Json_GetLongValue(a_json, "charge_dorbetor");
			}
			else
			{
				this.m_Param.m_WorkData.m_Charge_Dorbetor_Count = -1L;
			}
			if (LayoutDataTool.Json_IsExistItem(a_json, "charge_yahoo"))
			{
				this.m_Param.m_WorkData.m_Charge_Yahoo_Count = LayoutDataTool.Json_GetLongValue(a_json, "charge_yahoo");
			}
			else
			{
				this.m_Param.m_WorkData.m_Charge_Yahoo_Count = -1L;
			}
			if (LayoutDataTool.Json_IsExistItem(a_json, "refundSiteAddress"))
			{
				this.m_Param.m_WorkData.m_RefundAddress = LayoutDataTool.Json_GetStringValue(a_json, "refundSiteAddress");
			}
			else
			{
				// A missing refund text becomes null, so a value from an earlier response does not
				// carry over.
				this.m_Param.m_WorkData.m_RefundAddress = null;
			}
			if (LayoutDataTool.Json_IsExistItem(a_json, "refundGuide"))
			{
				this.m_Param.m_WorkData.m_RefundMessage = LayoutDataTool.Json_GetStringValue(a_json, "refundGuide");
			}
			else
			{
				this.m_Param.m_WorkData.m_RefundMessage = null;
			}
		}
		// With the pairing cleared, a later response that arrives without a fresh SetArgument
		// writes nothing.
		this.m_Param = null;
	}

	protected override void DoDidError(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			this.m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		}
		this.m_Param = null;
	}

	protected override void DoDidFailure()
	{
		this.m_Param = null;
	}

	private class Param
	{
		public CallBackResultData m_ResultData;

		public MagicStoneTool.MagicStoneWorkData m_WorkData;

		public Param(CallBackResultData a_resultdata, MagicStoneTool.MagicStoneWorkData a_workdata)
		{
			this.m_ResultData = a_resultdata;
			this.m_WorkData = a_workdata;
			// Building a Param resets the result record, so each request starts from a cleared
			// result.
			this.m_ResultData.Reset();
		}
	}
}
