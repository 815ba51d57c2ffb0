
//==================================================================
//==================================================================
public class WeaponMaxNetUseItem : NetBase
{
	//================================================================
	//================================================================
	private class Param
	{
		/// <summary>
		/// Holds the caller's result object and work data for one request.
		/// </summary>
		public CallBackResultData m_ResultData = null;
		public WeaponMaxTool.WeaponMaxWorkData m_WorkData = null;
		public Param(CallBackResultData a_resultdata, WeaponMaxTool.WeaponMaxWorkData a_workdata)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			// Clears the caller's result when the arguments are set, so no earlier outcome
			// survives into this request.
			m_ResultData.Reset();
		}
	}

	private Param m_Param = null;

	public WeaponMaxNetUseItem()
	{
		m_Param = null;
	}

	/// <summary>
	/// Must be called before RequestWithArgument. Each call replaces the previous Param.
	/// </summary>
	public void SetArgument(CallBackResultData a_resultdata, WeaponMaxTool.WeaponMaxWorkData a_workdata)
	{
		m_Param = new Param(a_resultdata, a_workdata);
	}

	public void RequestWithArgument()
	{
		// While an error page is requested, Request_Error is used instead of Request.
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
		// The action URL is set before the null check, so it is set even when no arguments were
		// given.
		SetAction(HttpAdrData.GetCommonUrl() + "Weapon/chargeWeaponMax");

		// ----------------
		if (m_Param == null)
		{
			return;
		}


	}

	protected override void DoDidSuccess (LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			// Marks success, then copies the new weapon maximum and the stone totals from the
			// JSON. The free and paid counts are copied only when their keys exist; "magicStone"
			// is always read.
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;

            ComUser.OwnerWeaponMax = (int)LayoutDataTool.Json_GetLongValue(a_json, "maxWeaponCount");

			if (LayoutDataTool.Json_IsExistItem(a_json, "magicStoneFree"))
			{
				ComUser.MagStoneRest_Free = (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStoneFree");
			}
			if (LayoutDataTool.Json_IsExistItem(a_json, "magicStoneCharge"))
			{
				ComUser.MagStoneRest_Pay = (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStoneCharge");
			}

			ComUser.MagStoneRest = (int)LayoutDataTool.Json_GetLongValue(a_json, "magicStone");
		}
		else
		{
			
		}

		// The success, error and failure handlers all drop the Param, so every request needs a
		// fresh SetArgument.
		m_Param = null;
	}
	
	protected override void DoDidError (LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			// Copies the server's result code and message. issuccess keeps the value Reset gave
			// it.
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		else
		{
			
		}
		
		m_Param = null;
	}
	
	protected override void DoDidFailure ()
	{
		if (m_Param != null)
		{
			
		}
		else
		{
			
		}
		
		m_Param = null;
	}
}
