/*
 * Claims a gacha stamp reward on the server and records the outcome in the shared gacha work data.
 * SetArgument stores the arguments in a Param and must be called before each RequestWithArgument,
 * because every completion handler clears that Param. DoRequest sends the stamp id, the point
 * value and the reward id. On success, the completion flag from the response sets the stamp's
 * complete state, and the claimed reward entries are marked as already taken. On error, the result
 * code and message are copied into the caller's result object.
 */
using UnityEngine;

public class GachaNetRewardGachaStamp : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public GachaTool.GachaWorkData m_WorkData;

		/// <summary>
		/// Each id and point field starts at -1 until the constructor fills it.
		/// </summary>
		public long m_GachaStampId = -1L;

		public long m_NeedPoint = -1L;

		public long m_GachaStampRewardDetailListId = -1L;

		public long m_GachaStampRewardId = -1L;

		public Param(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata, long a_gachastampid, long a_needpoint, long a_gachastamprewarddetaillistid, long a_gachastamprewardid)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_GachaStampId = a_gachastampid;
			m_NeedPoint = a_needpoint;
			m_GachaStampRewardDetailListId = a_gachastamprewarddetaillistid;
			m_GachaStampRewardId = a_gachastamprewardid;
			// The caller's result object is reset as soon as arguments are set, before any request
			// is sent.
			CallBackResultData resultData = m_ResultData;
			resultData.Reset();
		}
	}

	private Param m_Param;

	public GachaNetRewardGachaStamp()
	{
		m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata, long a_gachastampid, long a_needpoint, long a_gachastamprewarddetaillistid, long a_gachastamprewardid)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_gachastampid, a_needpoint, a_gachastamprewarddetaillistid, a_gachastamprewardid);
	}

	public void RequestWithArgument()
	{
		// While an error page request is pending, Request_Error is used instead of sending the
		// real request.
		if (!ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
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
		SetAction(HttpAdrData.GetCommonUrl() + "Gacha/setGachaStampReward");
		if (m_Param != null)
		{
			AddParam("gachaStampId", m_Param.m_GachaStampId.ToString());
			AddParam("point", m_Param.m_NeedPoint.ToString());
			// The detail list id is not sent. It is kept only to find the reward entry to mark
			// after success.
			AddParam("baseRewardId", m_Param.m_GachaStampRewardId.ToString());
		}
	}

	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// completFlg maps as follows: 1 gives NewCard and sets the matching last view's reset
			// flag, 2 gives Complete, and any other value, including a missing one, gives
			// ExistReward.
			int num = LayoutDataTool.Json_GetIntValue(a_json, "completFlg");
			GachaTool.GachaStampListItem gachaStampListItem = null;
			GachaTool.LastView lastView = null;
			// The normal stamp is checked before the event stamp. If neither id matches, success
			// is still reported but no stamp data changes.
			if (m_Param.m_WorkData.m_GachaStampData_Nomal.m_GachaStampId == m_Param.m_GachaStampId)
			{
				gachaStampListItem = m_Param.m_WorkData.m_GachaStampData_Nomal;
				lastView = GachaTool.s_LastView_Nomal;
			}
			else if (m_Param.m_WorkData.m_GachaStampData_Event.m_GachaStampId == m_Param.m_GachaStampId)
			{
				gachaStampListItem = m_Param.m_WorkData.m_GachaStampData_Event;
				lastView = GachaTool.s_LastView_Event;
			}
			if (gachaStampListItem != null)
			{
				if (num == 1)
				{
					gachaStampListItem.m_CompleteType = GachaTool.GachaStampListItem.CompleteType.NewCard;
					lastView.m_ResetFlag = true;
				}
				else if (num == 2)
				{
					gachaStampListItem.m_CompleteType = GachaTool.GachaStampListItem.CompleteType.Complete;
				}
				else
				{
					gachaStampListItem.m_CompleteType = GachaTool.GachaStampListItem.CompleteType.ExistReward;
				}
				// Every entry with the claimed detail list id is flagged, not just the first one.
				for (int i = 0; i < gachaStampListItem.m_RewardList.Count; i++)
				{
					if (gachaStampListItem.m_RewardList[i].m_GachaStampRewardDetailListId == m_Param.m_GachaStampRewardDetailListId)
					{
						gachaStampListItem.m_RewardList[i].m_AlreadyGet = true;
					}
				}
			}
		}
		// The Param is dropped after the response, so another claim needs a new SetArgument call.
		m_Param = null;
	}

	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}

	protected override void DoDidFailure()
	{
		m_Param = null;
	}
}
