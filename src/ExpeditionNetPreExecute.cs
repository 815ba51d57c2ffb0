/// <summary>
/// Sends a party's formation for one quest to the server and stores the returned success rate and
/// duration on that quest. SetArgument fixes the result holder, the work data and the quest's index
/// in m_QuestList; RequestWithArgument then sends conquestId plus the position, charaId and
/// weaponId of each usable slot. On success the rate is clamped to 0 to 100 and passed with the
/// minutes and seconds to SetSuccessRate, and every outcome handler clears the stored Param.
/// </summary>
public class ExpeditionNetPreExecute : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;

		public ExpeditionTool.ExpeditionWorkData m_WorkData;
		/// <summary>
		/// Index into m_WorkData.m_QuestList, read both when sending and when the reply arrives, so
		/// both uses target the entry at that index.
		/// </summary>
		public int m_Data_ListIndex = -1;

		public Param(CallBackResultData a_resultdata, ExpeditionTool.ExpeditionWorkData a_workata, int a_data_listindex)
		{
			m_ResultData	= a_resultdata;
			m_WorkData		= a_workata;
			m_Data_ListIndex= a_data_listindex;
			m_ResultData.Reset();
		}
	}

	private Param	m_Param = null;

	public ExpeditionNetPreExecute()
	{
		m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, ExpeditionTool.ExpeditionWorkData a_workdata, int a_data_listindex)
	{
		m_Param	= new Param(a_resultdata, a_workdata, a_data_listindex);
	}

	public void RequestWithArgument()
	{
		if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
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
		SetAction(HttpAdrData.GetCommonUrl() + "Conquest/editConquestCorps");

		if(m_Param != null)
		{
			long	t_conquestid	= m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].conquestid;
			AddParam("conquestId", t_conquestid.ToString());
			ExpeditionTool.OrganizeParamList	t_organize_paramlist	= m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].organize_paramlist;
			for(int i = 0; i < t_organize_paramlist.GetPositionMax(); i++)
			{
				// Only slots passing IsOK are sent, each as three array parameters added together
				// so position, charaId and weaponId stay aligned by index.
				if(t_organize_paramlist.IsOK(i, true, true, true, true) == true)
				{
					AddParamAllay("position", i.ToString());
					AddParamAllay("charaId", t_organize_paramlist.GetParamWAC(i).m_CharaSaveId.ToString());
					AddParamAllay("weaponId", t_organize_paramlist.GetParamWAC(i).m_WeaponSaveId.ToString());
				}
				else
				{}
			}
		}
		else
		{}
	}

	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			m_Param.m_ResultData.issuccess	= true;
			m_Param.m_ResultData.message	= CallBackResultData.eMessage.None;

			{
				int		t_successrate			= LayoutDataTool.Json_GetIntValue(a_json,		"successRate");
				long	t_requiredminute		= LayoutDataTool.Json_GetLongValue(a_json,		"requiredMinute");
				long	t_requiredseconds		= LayoutDataTool.Json_GetLongValue(a_json,		"requiredSeconds");

				// Clamps the rate, e.g. 130 becomes 100 and -5 becomes 0; minutes and seconds pass
				// through unchanged.
				if(t_successrate <= 0)
				{
					t_successrate	= 0;
				}
				else if(t_successrate >= 100)
				{
					t_successrate	= 100;
				}

				m_Param.m_WorkData.m_QuestList[m_Param.m_Data_ListIndex].organize_paramlist.SetSuccessRate(t_successrate, t_requiredminute, t_requiredseconds);
			}
		}
		else
		{}

		m_Param	= null;
	}

	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode		= ResultCode;
			m_Param.m_ResultData.result_netresultmessage	= ErrorMessage;
		}
		else
		{}

		m_Param	= null;
	}

	protected override void DoDidFailure()
	{
		if(m_Param != null)
		{
		}
		else
		{}

		m_Param	= null;
	}
}
