/*
 * Asks the server to remove the equipped character from the weapon whose id is args[0], a boxed
 * long, and calls ComUser.SetCharaEquip on success.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetReqWeaponRemove : NetBase
{
	public ComNetReqWeaponRemove()
	{
	}
	
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "weapon/removeCharaToWeapon");
		AddParam("weaponId", ((long)args[0]).ToString());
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
