/*
 * Performs a weapon or item gacha draw and loads the results into the shared gacha work data.
 * SetArgument picks a gacha list entry by index, single or multi draw, payment kind and item id.
 * DoRequest uses that entry to choose the endpoint and the parameter names. On success, the
 * handler deducts the draw cost from the local item or magic stone balance. It then rebuilds the
 * received list from the weapon and item lists, stores the optional bonus reward, and recomputes
 * the stamp point multipliers on the normal and event last views. Every completion handler clears
 * the Param, so SetArgument must come before each request.
 */
using UnityEngine;

public class GachaNetWeaponGacha : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public GachaTool.GachaWorkData m_WorkData;

		public int m_UseKind;

		public int m_Data_ListIndex = -1;

		public bool m_IsOnce = true;

		public long m_ItemID = -1L;

		public Param(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata, int a_data_listindex, bool a_isonce, int a_usekind, long a_itemid)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workdata;
			m_Data_ListIndex = a_data_listindex;
			m_IsOnce = a_isonce;
			m_UseKind = a_usekind;
			m_ItemID = a_itemid;
			CallBackResultData resultData = m_ResultData;
			resultData.Reset();
		}
	}

	private Param m_Param;

	public GachaNetWeaponGacha()
	{
		m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, GachaTool.GachaWorkData a_workdata, int a_data_listindex, bool a_isonce, int a_usekind, long a_itemid)
	{
		m_Param = new Param(a_resultdata, a_workdata, a_data_listindex, a_isonce, a_usekind, a_itemid);
	}

	public void RequestWithArgument()
	{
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
		// When m_GachaID_Type is false the weaponGacha endpoint is used, and when it is true the
		// itemGacha endpoint is used. The same flag chooses between gachaId and itemGachaId below.
		if (!m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_GachaID_Type)
		{
			SetAction(HttpAdrData.GetCommonUrl() + "Gacha/weaponGacha");
		}
		else
		{
			SetAction(HttpAdrData.GetCommonUrl() + "Gacha/itemGacha");
		}
		if (m_Param != null)
		{
			if (!m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_GachaID_Type)
			{
				AddParam("gachaId", m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_GachaID_Value.ToString());
			}
			else
			{
				AddParam("itemGachaId", m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_GachaID_Value.ToString());
			}
			// gachaKbn is 0 for a single draw and 1 for a multi draw.
			if (m_Param.m_IsOnce)
			{
				AddParam("gachaKbn", "0");
			}
			else
			{
				AddParam("gachaKbn", "1");
			}
			// Local UseKind values are translated into server codes: 2 sends "2", 1 sends "0", and
			// any other value sends "1".
			if (m_Param.m_UseKind == 2)
			{
				AddParam("useType", "2");
			}
			else if (m_Param.m_UseKind == 1)
			{
				AddParam("useType", "0");
			}
			else
			{
				AddParam("useType", "1");
			}
		}
	}

	protected override void DoDidSuccess(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.issuccess = true;
			m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
			// Received data is cleared first so results from an earlier draw do not mix into this
			// one.
			m_Param.m_WorkData.m_RecvData.Reset();
			// mailFlg is optional, and only the exact value 1 marks the results as sent to mail.
			if (LayoutDataTool.Json_IsExistItem(a_json, "mailFlg") && LayoutDataTool.Json_GetLongValue(a_json, "mailFlg") == 1)
			{
				m_Param.m_WorkData.m_RecvData.m_ToMailFlag = true;
			}
			// Balances are lowered locally from the list entry's cost fields, not read back from
			// the response. For example, 10 items held with a multi cost of 10 leaves 0. The item
			// kind is m_ItemID cast to int.
			if (m_Param.m_UseKind == 1)
			{
				int itemKind = (int)m_Param.m_ItemID;
				int itemNum = ComUser.GetItemNum(itemKind);
				if (m_Param.m_IsOnce)
				{
					itemNum -= m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_Once_UseCount_Item;
				}
				else
				{
					itemNum -= m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_Multi_UseCount_Item;
				}
				ComUser.SetItemNum(itemKind, itemNum);
			}
			else if (m_Param.m_UseKind == 2)
			{
				// UseKind 2 and every value other than 1 deduct magic stones in the same way. Only
				// the single or multi cost field differs.
				if (m_Param.m_IsOnce)
				{
					ComUser.MagStoneRest -= m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_Once_UseCount_MagicStone;
				}
				else
				{
					ComUser.MagStoneRest -= m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_Multi_UseCount_MagicStone;
				}
			}
			else if (m_Param.m_IsOnce)
			{
				ComUser.MagStoneRest -= m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_Once_UseCount_MagicStone;
			}
			else
			{
				ComUser.MagStoneRest -= m_Param.m_WorkData.m_GachaList[m_Param.m_Data_ListIndex].m_Multi_UseCount_MagicStone;
			}
			// weaponList may be an array or a single object. Each entry becomes one received item.
			LitJson.JsonData jsonData = LayoutDataTool.Json_GetItem(a_json, "weaponList");
			if (jsonData != null)
			{
				if (jsonData.IsArray)
				{
					for (int i = 0; i < jsonData.Count; i++)
					{
						LitJson.JsonData jsonData2 = jsonData[i];
						if (jsonData2 != null)
						{
							GachaTool.RecvListItem recvListItem = new GachaTool.RecvListItem();
							// rewardKind and rewardCount are written into the response node
							// itself. This lets the shared reward parser read kind 1 and count 1,
							// with mWeaponId as the value. weaponId becomes the saved weapon id.
							jsonData2["rewardKind"] = "1";
							jsonData2["rewardCount"] = "1";
							recvListItem.m_Reward.Json_SetParam_Base(jsonData2, "rewardKind", "mWeaponId", "rewardCount");
							recvListItem.m_WeaponSaveId = LayoutDataTool.Json_GetLongValue(jsonData2, "weaponId");
							m_Param.m_WorkData.m_RecvData.m_RecvList.Add(recvListItem);
						}
					}
				}
				else
				{
					LitJson.JsonData jsonData3 = jsonData;
					if (jsonData3 != null)
					{
						GachaTool.RecvListItem recvListItem2 = new GachaTool.RecvListItem();
						jsonData3["rewardKind"] = "1";
						jsonData3["rewardCount"] = "1";
						recvListItem2.m_Reward.Json_SetParam_Base(jsonData3, "rewardKind", "mWeaponId", "rewardCount");
						recvListItem2.m_WeaponSaveId = LayoutDataTool.Json_GetLongValue(jsonData3, "weaponId");
						m_Param.m_WorkData.m_RecvData.m_RecvList.Add(recvListItem2);
					}
				}
			}
			// itemList entries carry their own kind, value and count. Only weapon-kind entries get
			// a saved id, and it is read from "id" rather than "weaponId".
			LitJson.JsonData jsonData4 = LayoutDataTool.Json_GetItem(a_json, "itemList");
			if (jsonData4 != null)
			{
				if (jsonData4.IsArray)
				{
					for (int j = 0; j < jsonData4.Count; j++)
					{
						LitJson.JsonData jsonData5 = jsonData4[j];
						if (jsonData5 != null)
						{
							GachaTool.RecvListItem recvListItem3 = new GachaTool.RecvListItem();
							recvListItem3.m_Reward.Json_SetParam_Base(jsonData5, "rewardKind", "rewardValue", "rewardCount");
							if (recvListItem3.m_Reward.Get_Kind() == eItemKind.WEAPON)
							{
								recvListItem3.m_WeaponSaveId = LayoutDataTool.Json_GetLongValue(jsonData5, "id");
							}
							m_Param.m_WorkData.m_RecvData.m_RecvList.Add(recvListItem3);
						}
					}
				}
				else
				{
					LitJson.JsonData jsonData6 = jsonData4;
					if (jsonData6 != null)
					{
						GachaTool.RecvListItem recvListItem4 = new GachaTool.RecvListItem();
						recvListItem4.m_Reward.Json_SetParam_Base(jsonData6, "rewardKind", "rewardValue", "rewardCount");
						if (recvListItem4.m_Reward.Get_Kind() == eItemKind.WEAPON)
						{
							recvListItem4.m_WeaponSaveId = LayoutDataTool.Json_GetLongValue(jsonData6, "id");
						}
						m_Param.m_WorkData.m_RecvData.m_RecvList.Add(recvListItem4);
					}
				}
			}
			// The bonus is parsed as a single reward, including weapon fields. When it is absent,
			// any earlier bonus is cleared to null.
			LitJson.JsonData jsonData7 = LayoutDataTool.Json_GetItem(a_json, "omakeList");
			if (jsonData7 != null)
			{
				m_Param.m_WorkData.m_RecvOmakeReward = new LayoutParam_Reward();
				m_Param.m_WorkData.m_RecvOmakeReward.Json_SetParam_Base(jsonData7, "rewardKind", "rewardValue", "rewardCount");
				m_Param.m_WorkData.m_RecvOmakeReward.Json_SetParam_Weapon(jsonData7);
			}
			else
			{
				m_Param.m_WorkData.m_RecvOmakeReward = null;
			}
			// Both multipliers go back to 1 first, so a stamp missing from this response gets no
			// bonus rate.
			GachaTool.s_LastView_Nomal.m_Gacha_Apply_StampPointRate = 1f;
			GachaTool.s_LastView_Event.m_Gacha_Apply_StampPointRate = 1f;
			LitJson.JsonData jsonData8 = LayoutDataTool.Json_GetItem(a_json, "gachaStampList");
			if (jsonData8 != null)
			{
				for (int k = 0; k < jsonData8.Count; k++)
				{
					LitJson.JsonData jsonData9 = jsonData8[k];
					if (jsonData9 != null)
					{
						long longValue = LayoutDataTool.Json_GetLongValue(jsonData9, "gachaStampId");
						float num = 1f;
						// Rates are percentages divided by 100; for example, a pointRate2 of 150
						// on a multi draw gives 1.5. With several event entries, the last non-null
						// one wins. A stamp with no event list keeps 1.
						if (LayoutDataTool.Json_IsExistItem(jsonData9, "gachaStampEventList"))
						{
							LitJson.JsonData jsonData10 = LayoutDataTool.Json_GetItem(jsonData9, "gachaStampEventList");
							if (jsonData10 != null)
							{
								for (int l = 0; l < jsonData10.Count; l++)
								{
									LitJson.JsonData jsonData11 = jsonData10[l];
									if (jsonData11 != null)
									{
										if (m_Param.m_IsOnce)
										{
											num = (float)LayoutDataTool.Json_GetIntValue(jsonData11, "pointRate1") / 100f;
										}
										else
										{
											num = (float)LayoutDataTool.Json_GetIntValue(jsonData11, "pointRate2") / 100f;
										}
									}
								}
							}
						}
						// The normal view is checked before the event view. Stamp ids that match
						// neither are ignored.
						if (longValue == GachaTool.s_LastView_Nomal.m_GachaStampId)
						{
							GachaTool.s_LastView_Nomal.m_Gacha_Apply_StampPointRate = num;
						}
						else if (longValue == GachaTool.s_LastView_Event.m_GachaStampId)
						{
							GachaTool.s_LastView_Event.m_Gacha_Apply_StampPointRate = num;
						}
					}
				}
			}
		}
		m_Param = null;
	}

	/// <summary>
	/// Only the error code and message are recorded here; issuccess is left as the reset set it.
	/// </summary>
	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if (m_Param != null)
		{
			m_Param.m_ResultData.result_netresultcode = ResultCode;
			m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
		}
		m_Param = null;
	}

	/// <summary>
	/// On a transport failure the Param is only dropped, and the result object keeps its reset
	/// state.
	/// </summary>
	protected override void DoDidFailure()
	{
		m_Param = null;
	}
}
