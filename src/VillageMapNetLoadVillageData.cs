/*
 * Copies the village state from the server reply into static ComUser fields: materials, work and
 * sortie points with their refill times, map-move data, notice and campaign flags, the period
 * event and the achieve reward count. Required fields go straight through int.Parse. Optional ones
 * are checked with ChkJsonArray first and get a default when absent. Period event values change
 * only when eventList is present, and are filled only when HttpAdrData.ChkAccessApple returns
 * false.
 */
using LitJson;

public class VillageMapNetLoadVillageData : NetBase
{
	private VillageMain m_Parent;

	public VillageMapNetLoadVillageData(VillageMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "village/getVillageData");
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		//--資財セット
		ComNetCommon.GetMaterial(NetUtil.GetJsonObject(jdata, "material"));

		// int.Parse throws on a null or non-integer value, which stops every assignment after it
		// in this method.
		ComUser.WorkPointRest = int.Parse(NetUtil.GetJsonString(jdata, "workPoint"));
		ComUser.WorkPointMax = int.Parse(NetUtil.GetJsonString(jdata, "workPointMax"));

		ComUser.SortieQuestPointRest = int.Parse(NetUtil.GetJsonString(jdata, "sallyQuestPoint"));
		ComUser.SortieQuestPointMax = int.Parse(NetUtil.GetJsonString(jdata, "sallyQuestPointMax"));
		string sDate;
		// Quest, raid and arena sorties each store rest, max and a time converted by
		// UtilClock.ConvDateTime.
		sDate = NetUtil.GetJsonString(jdata, "sallyQuestPointUpdDt");
		ComUser.SortieQuestAddTime = UtilClock.ConvDateTime(sDate);

		ComUser.SortieRaidPointRest = int.Parse(NetUtil.GetJsonString(jdata, "sallyFindPoint"));
		ComUser.SortieRaidPointMax = int.Parse(NetUtil.GetJsonString(jdata, "sallyFindPointMax"));
		sDate = NetUtil.GetJsonString(jdata, "sallyFindPointUpdDt");
		ComUser.SortieRaidAddTime = UtilClock.ConvDateTime(sDate);

		ComUser.SortieArenaPointRest = int.Parse(NetUtil.GetJsonString(jdata, "sallyArenaPoint"));
		ComUser.SortieArenaPointMax = int.Parse(NetUtil.GetJsonString(jdata, "sallyArenaPointMax"));
		sDate = NetUtil.GetJsonString(jdata, "sallyArenaPointUpdDt");
		ComUser.SortieArenaAddTime = UtilClock.ConvDateTime(sDate);

		ComUser.MapMoveCost = int.Parse(NetUtil.GetJsonString(jdata, "movingMapFunds"));
		sDate = NetUtil.GetJsonString(jdata, "movingMapDate");
		ComUser.MapMoveDate = UtilClock.ConvDateTime(sDate);

		//--ペラ版移転イベント.
		long iDateComp = 0;
		// A numeric value is parsed as a long and multiplied by 10000, so "5" becomes 50000; null
		// or non-numeric text gives 0.
		sDate = NetUtil.GetJsonString(jdata, "movingMapDateCompBonus");
		if(sDate != null)
		{
			if(long.TryParse(sDate,out iDateComp)==true)
			{
				iDateComp = iDateComp * 10000L;
			}else{
				iDateComp = 0;
			}
		}else{
			iDateComp = 0;
		}
		ComUser.MapMoveDate_CompBonus = iDateComp;

		ComUser.MaterialMax = int.Parse(NetUtil.GetJsonString(jdata, "materialMax"));

		//-- フレンドリストのお知らせフラグ.
		if( NetUtil.ChkJsonArray(jdata,"friendListNoticeFlg" )==true )
		{
			// Here 0 sets the flag true and any other number sets it false, the reverse of the
			// login bonus and bomb flags below, which are true only for 1.
			if( int.Parse(NetUtil.GetJsonString(jdata, "friendListNoticeFlg")) == 0 )
			{
				ComUser.FriendListNoticeFg = true;
			}else{
				ComUser.FriendListNoticeFg = false;
			}
		}else{
			ComUser.FriendListNoticeFg = false;
		}


		//タイムログインボーナスフラグ.
		if (NetUtil.ChkJsonArray(jdata, "timeLoginBonusFlg") == true)
		{
			if (int.Parse(NetUtil.GetJsonString(jdata, "timeLoginBonusFlg")) == 1)
			{
				ComUser.TimeLoginBonusFg = true;
			}
			else
			{
				ComUser.TimeLoginBonusFg = false;
			}
		}
		else
		{
			ComUser.TimeLoginBonusFg = false;
		}

		//--最終クリアクエスト.
		ComUser.StoryQuestId = int.Parse(NetUtil.GetJsonString(jdata, "lastQuestClearId"));

		//ペルシーの存在期間
		if (NetUtil.ChkJsonArray(jdata, "peddlerInfo") == true)
		{
			sDate = NetUtil.GetJsonString(jdata, "peddlerInfo");
			// The literal "0" is stored as 0 directly instead of being passed to ConvDateTime.
			if(sDate == "0")
			{
				ComUser.PeddlerLimitTime = 0;
			}else{
				ComUser.PeddlerLimitTime = UtilClock.ConvDateTime(sDate);
			}
		}
		else
		{
			ComUser.PeddlerLimitTime = 0;
		}


		//-- SNS登録済みフラグ.
		if( NetUtil.ChkJsonArray(jdata,"snsFlg" )==true )
		{
			ComUser.SnsFg = int.Parse(NetUtil.GetJsonString(jdata, "snsFlg"));
		}else{
			ComUser.SnsFg = 0;
		}

		//--ボムドラフラグ.
		if (NetUtil.ChkJsonArray(jdata, "bombDoraFlg") == true)
		{
			if (int.Parse(NetUtil.GetJsonString(jdata, "bombDoraFlg")) == 1)
			{
				ComUser.BombDraCmpFg = true;
			}
			else
			{
				ComUser.BombDraCmpFg = false;
			}
		}
		else
		{
			ComUser.BombDraCmpFg = false;
		}

		//--スキルレベルキャンペーン開始日時.
		ComUser.SkillLevelUpCampaignStartDate = 0;
		// Start date, end date and message are each reset first, so a reply lacking them, or
		// giving null or empty text, leaves them cleared rather than stale.
		if (NetUtil.ChkJsonArray(jdata, "skillLvupStartDate") == true)
		{
			sDate = NetUtil.GetJsonString(jdata, "skillLvupStartDate");

			if (sDate != null && sDate != string.Empty)
			{
				ComUser.SkillLevelUpCampaignStartDate = UtilClock.ConvDateTime(sDate);
			}
		}
		

		//--スキルレベルキャンペーン終了日時.
		ComUser.SkillLevelUpCampaignEndDate = 0;
		if (NetUtil.ChkJsonArray(jdata, "skillLvupEndDate") == true)
		{
			sDate = NetUtil.GetJsonString(jdata, "skillLvupEndDate");

			if (sDate != null && sDate != string.Empty)
			{
				ComUser.SkillLevelUpCampaignEndDate = UtilClock.ConvDateTime(sDate);
			}
		}
		

		//--スキルレベルキャンペーンメッセージ.
		ComUser.SkillLevelUpCampaignMsg = string.Empty;
		if (NetUtil.ChkJsonArray(jdata,"skillLvupMsg") == true)
		{
			sDate = NetUtil.GetJsonString(jdata, "skillLvupMsg");

			if (sDate != null && sDate != string.Empty)
			{
				ComUser.SkillLevelUpCampaignMsg = sDate;
			}
		}

		// Defaults to 100 and keeps that value when the field is absent, empty or not an integer;
		// for example "150" stores 150 while "abc" leaves 100.
		ComUser.SkillLevelUpCampaignProb = 100;
		if (NetUtil.ChkJsonArray(jdata,"skillLvupValue") == true)
		{
			sDate = NetUtil.GetJsonString(jdata, "skillLvupValue");

			if (sDate != null && sDate != string.Empty)
			{
				int iVal = 100;

				if (int.TryParse(sDate, out iVal))
				{
					ComUser.SkillLevelUpCampaignProb = iVal;
				}
				else
				{
					ComUser.SkillLevelUpCampaignProb = 100;
				}
			}
		}
		
		




		//--期間イベント.
		JsonData jEvent;
		int iValue;
		jEvent = NetUtil.GetJsonObject(jdata,"eventList");
		// Without eventList the earlier period event values stay as they were. With it they are
		// all reset first, so on Apple access they stay cleared.
		if( jEvent!=null )
		{
			// 期間イベント情報のクリア.
			ComUser.PeriodEventStartTime = 0;
			ComUser.PeriodEventEndTime = 0;
			ComUser.PeriodEventTypeList = null;
			ComUser.PeriodEventDtlList = null;
			ComUser.PeriodEventDispType = 0;
			ComUser.PeriodEventDispDtl = -1;
			ComUser.PeriodEventImageId = -1;
			ComUser.PeriodEventDramaId = null;
			
			// Apple版では期間イベントを実装しない方針.
			if( HttpAdrData.ChkAccessApple()==false )
			{
				// データの取得.
				string sTime;
				if( NetUtil.GetJsonParamString(jEvent,"startDate",out sTime,string.Empty)==true )
				{
					ComUser.PeriodEventStartTime = UtilClock.ConvDateTime(sTime);
				}
				if( NetUtil.GetJsonParamString(jEvent,"endDate",out sTime,string.Empty)==true )
				{
					ComUser.PeriodEventEndTime = UtilClock.ConvDateTime(sTime);
				}
				
				JsonData jDatas;
				if( NetUtil.GetJsonParamJsonDataArray(jEvent,"tranList",out jDatas,null)==true )
				{
					// Both arrays get one slot per tranList entry. A slot whose GetJsonParamInt
					// call returns false keeps the array default 0, and an empty tranList leaves
					// both lists null.
					int iNum = jDatas.Count;
					if( iNum > 0 )
					{
						ComUser.PeriodEventTypeList = new int[iNum];
						ComUser.PeriodEventDtlList = new int[iNum];
						
						for( int i = 0; i < iNum; ++i )
						{
							// タイプ.
							if( NetUtil.GetJsonParamInt(jDatas[i],"tranType",out iValue,-1)==true )
							{
								ComUser.PeriodEventTypeList[i] = iValue;
							}
							
							// 詳細.
							if( NetUtil.GetJsonParamInt(jDatas[i],"tranDtl",out iValue,-1)==true )
							{
								// Details of zero or below are stored as -1, so 0 and -3 both
								// become -1, while 4 stays 4.
								if( iValue <= 0 )
								{
									ComUser.PeriodEventDtlList[i] = -1;
								}
								else
								{
									ComUser.PeriodEventDtlList[i] = iValue;
								}
							}
						}
					}
				}
				
				// 表示条件.
				if( NetUtil.GetJsonParamInt(jEvent,"dispType",out iValue,-1)==true )
				{
					ComUser.PeriodEventDispType = iValue;
				}
				if( NetUtil.GetJsonParamInt(jEvent,"dispDtl",out iValue,-1)==true )
				{
					ComUser.PeriodEventDispDtl = iValue;
				}
				
				// メニュー専用演出.
				if( NetUtil.GetJsonParamInt(jEvent,"imageId",out iValue,-1)==true )
				{
					ComUser.PeriodEventImageId = iValue;
				}
				if( NetUtil.GetJsonParamString(jEvent,"dramaId",out sTime,string.Empty)==true )
				{
					ComUser.PeriodEventDramaId = sTime;
				}

				// BGM
				if (NetUtil.GetJsonParamInt(jEvent, "bgmId", out iValue, -1) == true)
				{
					// PeriodEventBgmId is not among the values reset above, so without bgmId it
					// keeps its earlier value.
					ComUser.PeriodEventBgmId = iValue;
				}
			}
		}

		//--データ飛ばし.
		int iParamData;
		// Written only when the parameter is read; otherwise the earlier count remains.
		if( NetUtil.GetJsonParamInt(jdata,"achieveRewardCount",out iParamData,-1)==true )
		{
			ComUser.AchieveRewardCount = iParamData;
		}
		
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
