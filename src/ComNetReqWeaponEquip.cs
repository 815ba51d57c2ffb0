/*
 * Asks the server to equip the character in args[1] onto the weapon in args[0], both boxed longs,
 * and calls ComUser.SetCharaEquip on success.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetReqWeaponEquip : NetBase
{
	public ComNetReqWeaponEquip()
	{
	}
	
	protected override void DoRequest(params object[] args)
	{
		// Both ids are sent as decimal strings.
		SetAction(HttpAdrData.GetCommonUrl() + "weapon/setCharaToWeapon");
		AddParam("weaponId", ((long)args[0]).ToString());
		AddParam("charaId", ((long)args[1]).ToString());
	}

	/// true/false
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		//caraの変更を許可
		ComUser.SetCharaEquip();
	}

	/// Err
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
