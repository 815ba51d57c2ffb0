/*
 * Requests the time bonus check and on success builds a one-element array from the timeLoginBonus
 * object. The array stays null until a response carries a non-empty object.
 */
using System;
using UnityEngine;
using LitJson;

public class VillageLoginBonusNetGetTimeBonus : NetBase 
{
	TimeBonus[]		m_TimeBonus	= null;

	public VillageLoginBonusNetGetTimeBonus() {}

	public TimeBonus[] TimeBonusData
	{
		get { return m_TimeBonus; }
	}

	protected override void DoRequest(params System.Object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "LoginBonus/timeBonusCheck" );
	}

 	protected override void DoDidSuccess(JsonData jdata)
	{
		JsonData bonus = NetUtil.GetJsonObject(jdata, "timeLoginBonus");
		// The fields are read from the object itself, not from array items, and itemCount is not
		// clamped.
		if( (bonus != null) && (bonus.Count > 0) ) {
			m_TimeBonus = new TimeBonus[1];
			m_TimeBonus[0] = new TimeBonus();
			m_TimeBonus[0].rewardKind = short.Parse(NetUtil.GetJsonString(bonus, "rewardKind"));
			m_TimeBonus[0].itemId     = int.Parse(NetUtil.GetJsonString(bonus, "itemId"));
			m_TimeBonus[0].itemCount  = int.Parse(NetUtil.GetJsonString(bonus, "itemCount"));
			m_TimeBonus[0].dramaId    = NetUtil.GetJsonString(bonus, "dramaId");
		}
	}

 	protected override void DoDidError(JsonData jdata) 
	{
	}

 	protected override void DoDidFailure()
	{
	}
}
