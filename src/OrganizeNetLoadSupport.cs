/*
 * Loads the support weapon assignments from the server into the work data's support lists. The
 * caller hands over its result object and the work data with SetArgument, then calls
 * RequestWithArgument. On success the old lists are cleared. Each entry's support type is mapped
 * to a list index and its weapon is resolved to owned weapon and character objects. The lists are
 * then sorted. Every callback ends by dropping m_Param.
 */
using LitJson;

																							
/// <summary>
/// 編成　サポート編成データをサーバから読み込む
/// </summary>
public class OrganizeNetLoadSupport : NetBase
{
	/// <summary>
	/// Carries the result object and work data for one request; constructing it resets the result
	/// data.
	/// </summary>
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

	public OrganizeNetLoadSupport()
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
		SetAction(HttpAdrData.GetCommonUrl() + "Support/getSupportList");
		if (this.m_Param != null)
		{
		}
		else
		{
		}
	}

	protected override void DoDidSuccess(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// Cleared first so the response fully replaces earlier contents.
			this.m_Param.m_WorkData.ClearSupportList();

			JsonData json_supportlist = LayoutDataTool.Json_GetItem(a_json, "supportList");
			if (json_supportlist != null)
			{
				for (int index = 0; index < json_supportlist.Count; ++index)
				{
					JsonData json_supportitem = json_supportlist[index];
					OrganizeTool.SupportListItem sitem = new OrganizeTool.SupportListItem();

					long ostype = LayoutDataTool.Json_GetLongValue(json_supportitem, "supportType");
					// Types 1 to 3 keep their number, type 4 goes to index 0, and types 5 to 8 go
					// to indexes 4 to 7; any other value leaves m_SupportIndex as the new item set
					// it. OrganizeNetSaveSupport applies the reverse mapping.
					switch (ostype)
					{
					case 1:
						sitem.m_SupportIndex = 1;
						break;
					case 2:
						sitem.m_SupportIndex = 2;
						break;
					case 3:
						sitem.m_SupportIndex = 3;
						break;
					case 4:
						sitem.m_SupportIndex = 0;
						break;
					case 5:
						sitem.m_SupportIndex = 4;
						break;
					case 6:
						sitem.m_SupportIndex = 5;
						break;
					case 7:
						sitem.m_SupportIndex = 6;
						break;
					case 8:
						sitem.m_SupportIndex = 7;
						break;
					}
					sitem.m_Param_WAC = new LayoutParam_WeaponAndChara();

					long weaponid = LayoutDataTool.Json_GetLongValue(json_supportitem, "weaponId");
					OwnerChara ochara = null;
					ParamChara mchara = null;
					OwnerWeapon oweapon = null;
					ParamWeapon mweapon = null;
					if (weaponid >= 0L)
					{
						oweapon = ComUser.GetWeaponIdToOwnerWeapon(weaponid);
					}
					if (oweapon != null)
					{
						mweapon = oweapon.GetParamWeapon();
					}
					// Unlike the corps load, the weapon is kept even when no character has it
					// equipped; mchara then stays null.
					if (oweapon != null)
					{
						if (oweapon.EquipCharaId >= 0L)
						{
							ochara = ComUser.GetCharaIdToOwnerChara(oweapon.EquipCharaId);
						}
					}
					if (ochara != null)
					{
						mchara = ochara.GetParamChara();
					}

					sitem.m_Param_WAC.SetParam(ochara, mchara, oweapon, mweapon);

					// The index is used directly, so m_SupportList must have an entry for every
					// mapped index from 0 to 7.
					this.m_Param.m_WorkData.m_SupportList[sitem.m_SupportIndex].Add(sitem);
				}
			}
			this.m_Param.m_WorkData.m_Need_LoadSupport = false;

			// Sorting runs once, after all items are added.
			this.m_Param.m_WorkData.SortSupportList();
		}
		else
		{
		}
		this.m_Param = null;
	}

	/// <summary>
	/// Only the server's code and message are recorded; the work data is untouched, so
	/// m_Need_LoadSupport stays set.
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

	/// <summary>
	/// Nothing is recorded on failure; the request state is just dropped.
	/// </summary>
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
