/*
 * Saves all support weapon assignments to the server. Each support item holding a weapon adds its
 * weapon id, server support type and support value to parallel array parameters. Its value is also
 * added to a running total for that type. The totals are combined into one supportForce value sent
 * with the request. Callers use SetArgument, then RequestWithArgument, and the callbacks only
 * report the outcome.
 */
using LitJson;

																							
/// <summary>
/// 編成　サポート編成データをサーバに保存する
/// </summary>
public class OrganizeNetSaveSupport : NetBase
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

	public OrganizeNetSaveSupport()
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
		SetAction(HttpAdrData.GetCommonUrl() + "Support/editSupport");
		if (this.m_Param != null)
		{
			long hp = 0L;
			long at = 0L;
			long df = 0L;
			long rc = 0L;
			long vhm = 0L;
			long vdr = 0L;
			long vbs = 0L;
			long vis = 0L;
			
			// Walks every support list and every item in it; null items and items without a weapon
			// save id are skipped.
			for (int lp = 0; lp < this.m_Param.m_WorkData.m_SupportList.Length; ++lp)
			{
				for (int lp2 = 0; lp2 < this.m_Param.m_WorkData.m_SupportList[lp].Count; ++lp2)
				{
					OrganizeTool.SupportListItem sitem = this.m_Param.m_WorkData.m_SupportList[lp][lp2];
					if (sitem != null && sitem.m_Param_WAC.m_WeaponSaveId >= 0)
					{
						// Each sent item appends weaponId, then supportType, then supportValue, so
						// the three arrays line up entry by entry.
						AddParamAllay("weaponId", sitem.m_Param_WAC.m_WeaponSaveId.ToString());

						// The value is taken for the item's own index and added to that type's
						// total.
						long sv = sitem.m_Param_WAC.GetSupportValue(sitem.m_SupportIndex);
						// Reverse of the load mapping: index 0 goes to type 4, indexes 1 to 3 keep
						// their number, and indexes 4 to 7 go to types 5 to 8.
						switch (sitem.m_SupportIndex)
						{
						case 0:
							AddParamAllay("supportType", "4");
							hp += sv;
							break;
						case 1:
							AddParamAllay("supportType", "1");
							at += sv;
							break;
						case 2:
							AddParamAllay("supportType", "2");
							df += sv;
							break;
						case 3:
							AddParamAllay("supportType", "3");
							rc += sv;
							break;
						case 4:
							AddParamAllay("supportType", "5");
							vhm += sv;
							break;
						case 5:
							AddParamAllay("supportType", "6");
							vdr += sv;
							break;
						case 6:
							AddParamAllay("supportType", "7");
							vbs += sv;
							break;
						case 7:
							AddParamAllay("supportType", "8");
							vis += sv;
							break;
						}
						AddParamAllay("supportValue", sv);
					}
				}
			}
			
			// The eight totals feed one power value; for example, two attack items worth 100 and
			// 50 give at = 150.
			long force = ParamWeapon.GetPowerValue_Support(hp, at, df, rc, vhm, vdr, vbs, vis);
			AddParam("supportForce", force);
		}
		else
		{
		}
	}

	/// <summary>
	/// The callbacks only update the result object; the work data is not changed by the response.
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
