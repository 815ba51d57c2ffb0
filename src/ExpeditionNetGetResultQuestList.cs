/*
 * Fetches expedition results from the server and writes them back into the quest entries of an
 * ExpeditionWorkData. A caller stores the result holder and the work data through SetArgument,
 * then calls RequestWithArgument, and the NetBase overrides read that stored Param when the reply
 * arrives. On success, each entry of the reply's conquestRewardList is matched to a quest by
 * conquestId. That quest is filled with its outcome, gains and rewards, plus numeric log codes
 * comparing the quest's recommended setup against the organized party. The quest list is then
 * sorted by conquestId, and every outcome handler clears the Param.
 */
using System.Collections.Generic;

public class ExpeditionNetGetResultQuestList : NetBase
{
	/// <summary>
	/// Holds one request's arguments; the constructor resets the shared result holder so values
	/// from an earlier call do not carry into this one.
	/// </summary>
	private class Param
	{
		public CallBackResultData m_ResultData;

		public ExpeditionTool.ExpeditionWorkData m_WorkData;

		public Param(CallBackResultData a_resultdata, ExpeditionTool.ExpeditionWorkData a_workata)
		{
			m_ResultData = a_resultdata;
			m_WorkData = a_workata;
			m_ResultData.Reset();
		}
	}

	private Param	m_Param = null;

	public ExpeditionNetGetResultQuestList()
	{
		m_Param = null;
	}

	/// <summary>
	/// Must be called before RequestWithArgument; each outcome handler sets m_Param back to null,
	/// so every request needs a fresh call.
	/// </summary>
	public void SetArgument(CallBackResultData a_resultdata, ExpeditionTool.ExpeditionWorkData a_workdata)
	{
		m_Param	= new Param(a_resultdata, a_workdata);
	}

	/// <summary>
	/// When ErrorPage_IsRequest reports a pending error page, Request_Error is used instead of
	/// sending the request.
	/// </summary>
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
		// The endpoint is the common base URL with Conquest/resultConquest appended; no parameters
		// are added to this request.
		SetAction(HttpAdrData.GetCommonUrl() + "Conquest/resultConquest");

		if(m_Param != null)
		{}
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
				// A missing conquestRewardList leaves every quest untouched, but the list is still
				// sorted below.
				LitJson.JsonData	t_retdta	= LayoutDataTool.Json_GetItem(a_json, "conquestRewardList");

				if(t_retdta != null)
				{
					for(int i = 0; i < t_retdta.Count; i++)
					{
						LitJson.JsonData	t_one_item				= t_retdta[i];
						long				t_conquestid			= LayoutDataTool.Json_GetLongValue(t_one_item, "conquestId");
						// Reply entries whose conquestId matches no quest in m_QuestList are
						// skipped; with duplicate ids, List.Find returns the first match.
						ExpeditionTool.QuestListItem	t_quest_item	= m_Param.m_WorkData.m_QuestList.Find((ExpeditionTool.QuestListItem a_item) => { if(a_item.conquestid == t_conquestid){ return true; } return false; } );

						if(t_quest_item != null)
						{
							// Only a conquestResult of exactly 1 counts as success; any other
							// value stores 0.
							if(LayoutDataTool.Json_GetIntValue(t_one_item, "conquestResult") == 1)
							{
								t_quest_item.result_issuccess	= 1;
							}
							else
							{
								t_quest_item.result_issuccess	= 0;
							}

							t_quest_item.result_add_playerexp	= LayoutDataTool.Json_GetLongValue(t_one_item, "playerExpPoint");
							t_quest_item.result_add_gold		= LayoutDataTool.Json_GetLongValue(t_one_item, "funds");
							t_quest_item.result_add_material	= LayoutDataTool.Json_GetLongValue(t_one_item, "material");

							// Gain collections are replaced rather than merged, so handling a
							// result again for the same quest overwrites earlier values.
							t_quest_item.result_add_weaponexp_list	= new Dictionary<long,long>();
							t_quest_item.result_disp_weaponexp		= 0L;
							{
								LitJson.JsonData	t_wexp_list	= LayoutDataTool.Json_GetItem(t_one_item, "weaponExpPointList");

								if(t_wexp_list != null)
								{
									for(int j = 0; j < t_wexp_list.Count; j++)
									{
										long	t_weapon_saveid	= LayoutDataTool.Json_GetLongValue(t_wexp_list[j], "weaponId");
										long	t_weapon_exp	= LayoutDataTool.Json_GetLongValue(t_wexp_list[j], "weaponExp");

										// Entries with a negative weaponId or a zero or negative
										// exp are dropped. result_disp_weaponexp ends as the exp
										// of the last accepted entry, e.g. accepted exps 50 then
										// 80 leave 80. A repeated weaponId makes Dictionary.Add
										// throw.
										if(t_weapon_saveid >= 0L
										&& t_weapon_exp > 0L)
										{
											t_quest_item.result_add_weaponexp_list.Add(t_weapon_saveid, t_weapon_exp);
											t_quest_item.result_disp_weaponexp	= t_weapon_exp;
										}
									}
								}
							}

							t_quest_item.result_add_charaexp_list	= new Dictionary<long,long>();
							{
								LitJson.JsonData	t_cexp_list	= LayoutDataTool.Json_GetItem(t_one_item, "characterExpPointList");

								if(t_cexp_list != null)
								{
									for(int j = 0; j < t_cexp_list.Count; j++)
									{
										long	t_chara_saveid	= LayoutDataTool.Json_GetLongValue(t_cexp_list[j], "characterId");
										long	t_chara_exp		= LayoutDataTool.Json_GetLongValue(t_cexp_list[j], "characterExp");

										// Same filter as the weapon list: negative ids and
										// non-positive exp are ignored.
										if(t_chara_saveid >= 0L
										&& t_chara_exp > 0L)
										{
											t_quest_item.result_add_charaexp_list.Add(t_chara_saveid, t_chara_exp);
										}
									}
								}
							}

							{
								t_quest_item.reward_list	= new List<LayoutParam_Reward>();

								LitJson.JsonData	t_reward_list	= LayoutDataTool.Json_GetItem(t_one_item, "rewardList");

								if(t_reward_list != null)
								{
									for(int j = 0; j < t_reward_list.Count; j++)
									{
										LayoutParam_Reward	t_one_param	= new LayoutParam_Reward();
										// Each reward's base fields come from rewardKind,
										// rewardValue and rewardCount of that reply entry.
										t_one_param.Json_SetParam_Base(t_reward_list[j], "rewardKind", "rewardValue", "rewardCount");
										t_one_param.Json_SetParam_Weapon(t_reward_list[j], null, null, null, null, null, null);

										t_quest_item.reward_list.Add(t_one_param);
									}
								}
							}

							{
								// The log is rebuilt in a fixed order: weapon level band, weapon
								// kinds, weapon master id, character master id, character level,
								// weapon skill, unique skill level, rank point, outcome, then one
								// line per reward.
								t_quest_item.result_log					= new List<ExpeditionTool.LogListItem>();

								ExpeditionTool.OrganizeParamList	t_organize_paramlist	= t_quest_item.organize_paramlist;

								{
									float	t_recommend_wpn_lv	= t_quest_item.recommend.GetWeaponLevelAverage();

									// A negative recommended average skips this check, as negative
									// recommended values do in the checks below. With a
									// recommendation of 20, a party average of 31 gives 300, 9
									// gives 303, 25 gives 301 and 15 gives 302.
									if(t_recommend_wpn_lv >= 0.0f)
									{
										float	t_organize_wpn_lv_average	= t_organize_paramlist.GetWeaponLevelAverage();
										if(t_recommend_wpn_lv + 10.0f <= t_organize_wpn_lv_average)
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(300));
										}
										else if(t_recommend_wpn_lv - 10.0f >= t_organize_wpn_lv_average)
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(303));
										}
										else if(t_recommend_wpn_lv <= t_organize_wpn_lv_average)
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(301));
										}
										else
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(302));
										}
									}
								}

								// For each recommended kind, the gun flag records that the party
								// has that kind and the rf flag that it lacks it; both stay false
								// when the kind is not recommended, so no log line is added for
								// it.
								bool	t_weakpoint_gun_n1	= false;
								bool	t_weakpoint_gun_n2	= false;
								bool	t_weakpoint_gun_n3	= false;
								bool	t_weakpoint_gun_n4	= false;
								bool	t_weakpoint_gun_n5	= false;
								bool	t_weakpoint_rf_n1	= false;
								bool	t_weakpoint_rf_n2	= false;
								bool	t_weakpoint_rf_n3	= false;
								bool	t_weakpoint_rf_n4	= false;
								bool	t_weakpoint_rf_n5	= false;

								// Kinds are checked at indexes 0, 1, 2, 3 and 5, each paired with
								// the same value passed to IsExistWeaponKind.
								if(t_quest_item.recommend.GetWeaponKind(0) == true)
								{
									bool	t_organize_check_gun_n1	= t_organize_paramlist.IsExistWeaponKind(0L);
									if(t_organize_check_gun_n1 == true)
									{
										t_weakpoint_gun_n1	= true;
									}
									else
									{
										t_weakpoint_rf_n1	= true;
									}
								}

								if(t_quest_item.recommend.GetWeaponKind(1) == true)
								{
									bool	t_organize_check_gun_n2	= t_organize_paramlist.IsExistWeaponKind(1L);
									if(t_organize_check_gun_n2 == true)
									{
										t_weakpoint_gun_n2	= true;
									}
									else
									{
										t_weakpoint_rf_n2	= true;
									}
								}

								if(t_quest_item.recommend.GetWeaponKind(2) == true)
								{
									bool	t_organize_check_gun_n3	= t_organize_paramlist.IsExistWeaponKind(2L);
									if(t_organize_check_gun_n3 == true)
									{
										t_weakpoint_gun_n3	= true;
									}
									else
									{
										t_weakpoint_rf_n3	= true;
									}
								}

								if(t_quest_item.recommend.GetWeaponKind(3) == true)
								{
									bool	t_organize_check_gun_n4	= t_organize_paramlist.IsExistWeaponKind(3L);
									if(t_organize_check_gun_n4 == true)
									{
										t_weakpoint_gun_n4	= true;
									}
									else
									{
										t_weakpoint_rf_n4	= true;
									}
								}

								if(t_quest_item.recommend.GetWeaponKind(5) == true)
								{
									bool	t_organize_check_gun_n5	= t_organize_paramlist.IsExistWeaponKind(5L);
									if(t_organize_check_gun_n5 == true)
									{
										t_weakpoint_gun_n5	= true;
									}
									else
									{
										t_weakpoint_rf_n5	= true;
									}
								}

								// Each kind yields an even code from 100 to 108 when the party has
								// it and the following odd code when it does not.
								if(t_weakpoint_gun_n1 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(100));
								}
								else if(t_weakpoint_rf_n1 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(101));
								}

								if(t_weakpoint_gun_n2 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(102));
								}
								else if(t_weakpoint_rf_n2 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(103));
								}

								if(t_weakpoint_gun_n3 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(104));
								}
								else if(t_weakpoint_rf_n3 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(105));
								}

								if(t_weakpoint_gun_n4 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(106));
								}
								else if(t_weakpoint_rf_n4 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(107));
								}

								if(t_weakpoint_gun_n5 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(108));
								}
								else if(t_weakpoint_rf_n5 == true)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(109));
								}

								{
									// Each single-value check follows one pattern: a non-negative
									// recommended value logs the first code if the party has it
									// and the second if not, here 200 or 201.
									bool	t_weakpoint_check	= false;
									bool	t_weakpoint_add		= false;
									long	t_masterid			= t_quest_item.recommend.GetWeaponMasterId();

									if(t_masterid >= 0L)
									{
										if(t_organize_paramlist.IsExistWeaponMasterId(t_masterid) == true)
										{
											t_weakpoint_check	= true;
										}
										else
										{
											t_weakpoint_add		= true;
										}
									}

									if(t_weakpoint_check == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(200));
									}
									else if(t_weakpoint_add == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(201));
									}
								}

								{
									bool	t_weakpoint_check	= false;
									bool	t_weakpoint_add		= false;
									long	t_chara_masterid	= t_quest_item.recommend.GetCharaMasterId();

									if(t_chara_masterid >= 0L)
									{
										if(t_organize_paramlist.IsExistCharaMasterId(t_chara_masterid) == true)
										{
											t_weakpoint_check	= true;
										}
										else
										{
											t_weakpoint_add		= true;
										}
									}

									if(t_weakpoint_check == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(700));
									}
									else if(t_weakpoint_add == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(701));
									}
								}

								{
									float	t_recommend_chara_lv	= t_quest_item.recommend.GetCharaLevelAverage();

									if(t_recommend_chara_lv >= 0.0f)
									{
										float	t_organize_chara_lv_average	= t_organize_paramlist.GetCharaLevelAverage();
										// Unlike the weapon level band, character level has two
										// results: meeting or exceeding the recommendation gives
										// 800, otherwise 801.
										if(t_recommend_chara_lv <= t_organize_chara_lv_average)
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(800));
										}
										else
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(801));
										}
									}
								}

								{
									bool	t_weakpoint_check	= false;
									bool	t_weakpoint_add		= false;
									long	t_skillid			= t_quest_item.recommend.GetWeaponSkillId();

									if(t_skillid >= 0L)
									{
										if(t_organize_paramlist.IsExistWeaponSkillId(t_skillid) == true)
										{
											t_weakpoint_check	= true;
										}
										else
										{
											t_weakpoint_add		= true;
										}
									}

									if(t_weakpoint_check == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(400));
									}
									else if(t_weakpoint_add == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(401));
									}
								}

								{
									float	t_recommend_uniqskill_lv	= t_quest_item.recommend.GetWeaponUniqueSkillLevelAverage();

									if(t_recommend_uniqskill_lv >= 0.0f)
									{
										float	t_organize_uniqskill_lv_average	= t_organize_paramlist.GetWeaponUniqueSkillLevelAverage();
										// A party average equal to the recommendation counts as
										// meeting it and logs 500.
										if(t_organize_uniqskill_lv_average >= t_recommend_uniqskill_lv)
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(500));
										}
										else
										{
											t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(501));
										}
									}
								}

								{
									bool	t_weakpoint_check	= false;
									bool	t_weakpoint_add		= false;
									long	t_rankpoint			= t_quest_item.recommend.GetWeaponRankPoint();

									if(t_rankpoint >= 0L)
									{
										if(t_organize_paramlist.IsExistWeaponRankPoint(t_rankpoint) == true)
										{
											t_weakpoint_check	= true;
										}
										else
										{
											t_weakpoint_add		= true;
										}
									}

									if(t_weakpoint_check == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(600));
									}
									else if(t_weakpoint_add == true)
									{
										t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(601));
									}
								}

								// Reads result_issuccess set earlier in this loop, so the outcome
								// line follows all comparison lines.
								if(t_quest_item.result_issuccess > 0)
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(9000));
								}
								else
								{
									t_quest_item.result_log.Add(new ExpeditionTool.LogListItem(9001));
								}

								if(t_quest_item.reward_list != null)
								{
									for(int j = 0; j < t_quest_item.reward_list.Count; j++)
									{
										// Reward lines carry code 10000 with the reward's display
										// name in stringdata, one per reward in reply order.
										ExpeditionTool.LogListItem	t_log_item	= new ExpeditionTool.LogListItem(10000);
										t_log_item.stringdata	= t_quest_item.reward_list[j].Get_Name();
										t_quest_item.result_log.Add(t_log_item);
									}
								}
							}
						}
					}
				}
			}
			// Sorts ascending by conquestId, using the id difference cast to int as the comparison
			// result; e.g. ids 7 and 3 compare as 4, placing 3 first.
			m_Param.m_WorkData.m_QuestList.Sort((ExpeditionTool.QuestListItem a_item_test, ExpeditionTool.QuestListItem a_item_target) => { return (int)(a_item_test.conquestid - a_item_target.conquestid); } );
		}
		else
		{}

		// Clearing here means a later callback without a new SetArgument writes nothing.
		m_Param	= null;
	}

	protected override void DoDidError(LitJson.JsonData a_json)
	{
		if(m_Param != null)
		{
			// On a server error only the code and message from NetBase are copied; issuccess is
			// not set here.
			m_Param.m_ResultData.result_netresultcode		= ResultCode;
			m_Param.m_ResultData.result_netresultmessage	= ErrorMessage;
		}
		else
		{}

		m_Param	= null;
	}

	protected override void DoDidFailure()
	{
		// A transport failure writes nothing into the result holder beyond what the Param
		// constructor's Reset left.
		if(m_Param != null)
		{
		}
		else
		{}

		m_Param	= null;
	}
}
