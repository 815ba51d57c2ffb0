/*
 * Loads every corps (team page) from the server into the shared organize work data, keeping a
 * working copy and a separate server snapshot. The caller passes its result object and the work
 * data through SetArgument, then calls RequestWithArgument. The request has no parameters. On
 * success each unit entry is resolved to owned weapon and character objects and written to both
 * lists, along with each corps' leader slot. Each of the three callbacks ends by dropping m_Param,
 * so every request needs a fresh SetArgument.
 */
using LitJson;

																							
/// <summary>
/// 編成　編成データをサーバから読み込む（一通り全部）
/// </summary>
public class OrganizeNetLoadOrganize : NetBase
{
	/// <summary>
	/// Holds the caller's result object and the shared work data for one request; building it
	/// resets the result data, which clears any earlier outcome.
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

	public OrganizeNetLoadOrganize()
	{
		this.m_Param = null;
	}

	/// <summary>
	/// Must come before RequestWithArgument; without it m_Param stays null and every callback below
	/// does nothing but clear it.
	/// </summary>
	public void SetArgument(CallBackResultData a_resultdata, OrganizeTool.OrganizeWorkData a_workdata)
	{
		this.m_Param = new Param(a_resultdata, a_workdata);
	}


	/// <summary>
	/// Goes through Request_Error instead of Request when ComDisp2DJumpSceneRequest reports a
	/// pending error page request.
	/// </summary>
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
		SetAction(HttpAdrData.GetCommonUrl() + "corps/getCorpsList");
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
			// Both page sets are reset before refilling, so slots absent from the response keep
			// the reset state rather than old data.
			this.m_Param.m_WorkData.AllPageReset();
			this.m_Param.m_WorkData.AllPageReset_Server();
			// activeNo is applied only while no page is chosen (negative index); a page already
			// selected is kept.
			if (this.m_Param.m_WorkData.m_Current_PageIndex < 0)
			{
				this.m_Param.m_WorkData.m_Current_PageIndex = (int)LayoutDataTool.Json_GetLongValue(a_json, "activeNo");
			}

			JsonData json_corpslist = LayoutDataTool.Json_GetItem(a_json, "corpsList");
			if (json_corpslist != null)
			{
				for (int index = 0; index < json_corpslist.Count; ++index)
				{
					JsonData json_corpsitem = json_corpslist[index];

					long corpsno = LayoutDataTool.Json_GetLongValue(json_corpsitem, "corpsNo");
					long leaderid = LayoutDataTool.Json_GetLongValue(json_corpsitem, "leaderId");
					int leaderpos = -1;

					JsonData json_unitlist = LayoutDataTool.Json_GetItem(json_corpsitem, "unitList");
					if (json_unitlist != null)
					{
						for (int i = 0; i < json_unitlist.Count; ++i)
						{
							JsonData json_unititem = json_unitlist[i];

							long pos = LayoutDataTool.Json_GetLongValue(json_unititem, "position");
							long weaponid = LayoutDataTool.Json_GetLongValue(json_unititem, "weaponId");

							// Only positions 0 to 3 with a non-negative weapon id are stored; for
							// example position 4 or weaponId -1 is skipped and that slot keeps its
							// reset state.
							if (0L <= pos && pos < 4L && weaponid >= 0L)
							{
								this.m_Param.m_WorkData.m_OrganizeDataList[corpsno][(int)pos].m_Position = (int)pos;
								this.m_Param.m_WorkData.m_OrganizeDataList_Server[corpsno][(int)pos].m_Position = (int)pos;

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
									if (oweapon.EquipCharaId >= 0L)
									{
										ochara = ComUser.GetCharaIdToOwnerChara(oweapon.EquipCharaId);
									}
								}
								// A weapon that no owned character has equipped is dropped, so
								// each slot gets both owner objects or neither.
								if (ochara == null)
								{
									oweapon = null;
								}
								if (oweapon != null)
								{
									mweapon = oweapon.GetParamWeapon();
								}
								if (ochara != null)
								{
									mchara = ochara.GetParamChara();
								}

								this.m_Param.m_WorkData.m_OrganizeDataList[corpsno][(int)pos].m_Param_WAC.SetParam(ochara, mchara, oweapon, mweapon);

//分離手順だと問題があるので別途保存
								{
									OwnerChara toChara = null;
									OwnerWeapon toWeapon = null;
									if (ochara != null)
									{
										toChara = new OwnerChara(-1);
										toChara.Copy(ochara);
									}
									if (oweapon != null)
									{
										toWeapon = new OwnerWeapon(-1);
										toWeapon.Copy(oweapon);
									}
									this.m_Param.m_WorkData.m_OrganizeDataList_Server[corpsno][(int)pos].m_Param_WAC.SetParam(toChara, mchara, toWeapon, mweapon);
								}

								// The leader slot is the one whose weapon id equals leaderId and
								// whose stored pair has both save ids at 0 or above; otherwise
								// leaderpos stays -1 for this corps.
								if (weaponid == leaderid)
								{
									if (this.m_Param.m_WorkData.m_OrganizeDataList[corpsno][(int)pos].m_Param_WAC.m_WeaponSaveId >= 0 &&
										this.m_Param.m_WorkData.m_OrganizeDataList[corpsno][(int)pos].m_Param_WAC.m_CharaSaveId >= 0)
									{
										leaderpos = (int)pos;
									}
								}
							}
						}
					}

					this.m_Param.m_WorkData.m_LeaderPosition[corpsno] = leaderpos;
					this.m_Param.m_WorkData.m_LeaderPosition_Server[corpsno] = leaderpos;
				}
			}
			// Cleared only on success; error and failure leave it set.
			this.m_Param.m_WorkData.m_Need_LoadOrganize = false;
		}
		else
		{
		}
		this.m_Param = null;
	}

	/// <summary>
	/// Clears both page sets and sets the page index to -1, so the next successful load takes
	/// activeNo again; the server's code and message go to the caller, and issuccess is not set
	/// here.
	/// </summary>
	protected override void DoDidError(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_WorkData.AllPageReset();
			this.m_Param.m_WorkData.AllPageReset_Server();
			this.m_Param.m_WorkData.m_Current_PageIndex = -1;
			
			this.m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			this.m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		}
		else
		{
		}
		this.m_Param = null;
	}

	/// <summary>
	/// Same page reset as the error case, but no result code or message is recorded.
	/// </summary>
	protected override void DoDidFailure()
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_WorkData.AllPageReset();
			this.m_Param.m_WorkData.AllPageReset_Server();
			this.m_Param.m_WorkData.m_Current_PageIndex = -1;
		}
		else
		{
		}
		this.m_Param = null;
	}
}
