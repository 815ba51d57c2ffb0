/*
 * Sends the favorite flag for one owned weapon. args[0] is the weapon id as a boxed long, and
 * args[1] is a boxed bool sent as 1 or 0. The response is not read, so local weapon data stays
 * unchanged.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetReqWeaponFavorite: NetBase
{
	public ComNetReqWeaponFavorite()
	{
	}
	
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Weapon/setWeaponFavorite");
		AddParam("weaponId", ((long)args[0]).ToString());

		//favorite : 1(true)/0(false)
		if( ((bool)args[1]) == true )
			AddParam("favorite", "1");
		else
			AddParam("favorite", "0");
	}

	/// true/false
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
	}

	/// Err
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
