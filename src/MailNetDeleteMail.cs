/*
 * Sends a request that deletes chosen mails. SetArgument stores the result object, the work data,
 * which list is shown and the indexes picked in that list; RequestWithArgument then sends the
 * request, or calls Request_Error if an error page is pending. DoRequest builds the form with a
 * mode and one mailId per index. Each completion handler writes what it can into the result object
 * and drops the stored parameters.
 */
using System.Collections.Generic;
using LitJson;

public class MailNetDeleteMail : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public MailTool.MailWorkData m_WorkData;

		public bool m_RecvListMode;

		public List<int> m_Data_ListIndex;

		public Param(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata, bool a_recvlistmode, List<int> a_data_listindex)
		{
			this.m_ResultData = a_resultdata;
			this.m_WorkData = a_workdata;
			this.m_RecvListMode = a_recvlistmode;
			this.m_Data_ListIndex = a_data_listindex;
			// The result object is reset when the arguments are set, before any request is sent.
			this.m_ResultData.Reset();
		}
	}

	private MailNetDeleteMail.Param m_Param;

	public MailNetDeleteMail()
	{
		this.m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, MailTool.MailWorkData a_workdata, bool a_recvlistmode, List<int> a_data_listindex)
	{
		this.m_Param = new MailNetDeleteMail.Param(a_resultdata, a_workdata, a_recvlistmode, a_data_listindex);
	}

	public void RequestWithArgument()
	{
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
		this.SetAction(HttpAdrData.GetCommonUrl() + "Mail/setMailDeleted");
		if (this.m_Param != null)
		{
			if (this.m_Param.m_RecvListMode)
			{
				// Mode 0 marks the received list and mode 1 the sent list.
				this.AddParam("mode", "0");
			}
			else
			{
				this.AddParam("mode", "1");
			}
			if (this.m_Param.m_RecvListMode)
			{
				// Each index selects an entry in the list; for example, indexes [2, 5] add two
				// mailId values taken from entries 2 and 5. Each index must be within range of
				// that list.
				for (int i = 0; i < this.m_Param.m_Data_ListIndex.Count; i++)
				{
					this.AddParamAllay("mailId", this.m_Param.m_WorkData.m_RecvMailList[this.m_Param.m_Data_ListIndex[i]].m_MailId.ToString());
				}
			}
			else
			{
				for (int i = 0; i < this.m_Param.m_Data_ListIndex.Count; i++)
				{
					this.AddParamAllay("mailId", this.m_Param.m_WorkData.m_SendMailList[this.m_Param.m_Data_ListIndex[i]].m_MailId.ToString());
				}
			}
		}
	}

	/// <summary>
	/// Success only marks the result; the local mail lists in the work data are left unchanged.
	/// </summary>
	protected override void DoDidSuccess(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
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

	/// <summary>
	/// On failure the result object is left as Reset set it.
	/// </summary>
	protected override void DoDidFailure()
	{
		this.m_Param = null;
	}
}
