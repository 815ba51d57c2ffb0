/*
 * Requests the login bonus check. On success it fills the main object's TotalBonus with the day
 * count and one entry per reward, numbered by position and sorted by day.
 */
using System;
using UnityEngine;
using LitJson;

public class VillageLoginBonusNetGetBonus : NetBase 
{
	private VillageLoginBonusMain	m_BonusMain	= null;

	public VillageLoginBonusNetGetBonus(VillageLoginBonusMain bonus_main)
	{
		m_BonusMain	= bonus_main;
	}

	protected override void DoRequest(params System.Object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "LoginBonus/loginBonusCheck" );
	}

 	protected override void DoDidSuccess(JsonData jdata)
	{
		int days = int.Parse(NetUtil.GetJsonString(jdata, "loginDays"));

		// トータルログインボーナス
		JsonData bonus = NetUtil.GetJsonObject(jdata, "loginBonus");
		// A missing or empty list leaves TotalBonus as it was.
		if( (bonus != null) && (bonus.Count > 0) ) {
			m_BonusMain.TotalBonus.Setup( bonus.Count, days );
			for( int i = 0; i < bonus.Count; i++ ) {
				m_BonusMain.TotalBonus.BonusData[i].days        = i + 1;
				m_BonusMain.TotalBonus.BonusData[i].rewardKind  = short.Parse(NetUtil.GetJsonString(bonus[i], "rewardKind"));
				m_BonusMain.TotalBonus.BonusData[i].itemId      = int.Parse(NetUtil.GetJsonString(bonus[i], "itemId"));
				// Item counts below 1 are raised to 1, so a server value of 0 becomes 1.
				m_BonusMain.TotalBonus.BonusData[i].itemCount   = Mathf.Max( int.Parse(NetUtil.GetJsonString(bonus[i], "itemCount")), 1 );
			}
			m_BonusMain.TotalBonus.SortAscending();
		}
	}

 	protected override void DoDidError(JsonData jdata) 
	{
	}

 	protected override void DoDidFailure()
	{
	}
}
