/*
 * Rebuilds the locally held support assignments from the server's support list. Every support type
 * from 0 up to ParamSupport.Type.Max is cleared first. Each list entry is then resolved from its
 * weaponId to the owned weapon, that weapon's master parameters and, when a character is equipped,
 * the character. The server's numeric supportType picks both the ParamSupport.Type bucket and the
 * index passed to GetSupportValue, and the computed value is added under the weapon's save id.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using LitJson;

public class ComNetGetSupportData : NetBase
{
	public ComNetGetSupportData()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "Support/getSupportList" );
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// Clearing before parsing keeps entries that are no longer in the server list from staying
		// in the local buckets.
		for(int i=0; i<(int)ParamSupport.Type.Max; i++){
			ComUser.GetSupportData((ParamSupport.Type)i).ClearValue();
		}

		LitJson.JsonData list = NetUtil.GetJsonArray( jdata, "supportList" );
		for(int i=0; i<list.Count; i++){
			LayoutParam_WeaponAndChara lp = new LayoutParam_WeaponAndChara();

			long weapon_id = LayoutDataTool.Json_GetLongValue(list[i], "weaponId");
			OwnerChara owner_chara = null;
			ParamChara param_chara = null;
			OwnerWeapon owner_weapon = null;
			ParamWeapon param_weapon = null;

			// A negative weaponId skips every lookup, so all four references reach SetParam as
			// null.
			if( weapon_id >= 0 ){
				owner_weapon = ComUser.GetWeaponIdToOwnerWeapon(weapon_id);
			}
			if( owner_weapon != null ){
				param_weapon = owner_weapon.GetParamWeapon();
			}
			if( owner_weapon != null && owner_weapon.EquipCharaId >= 0 ){
				owner_chara = ComUser.GetCharaIdToOwnerChara(owner_weapon.EquipCharaId);
			}
			if( owner_chara != null ){
				param_chara = owner_chara.GetParamChara();
			}

			lp.SetParam( owner_chara, param_chara, owner_weapon, param_weapon );

			ParamSupport.Type support_type = ParamSupport.Type.None;
			int support_type_i = -1;

			// Codes 1 to 3 keep matching indices, code 4 (Hp) maps to index 0, and the Vs codes 5
			// to 8 map to indices 4 to 7. For example, code 6 gives VsDragon with index 5. Any
			// other code leaves None and -1.
			int supporttype_value = int.Parse(NetUtil.GetJsonString( list[i], "supportType" ));
			switch( supporttype_value ){
			case 1:		support_type = ParamSupport.Type.Attack;	support_type_i = 1;	break;
			case 2:		support_type = ParamSupport.Type.Defence;	support_type_i = 2;	break;
			case 3:		support_type = ParamSupport.Type.Recover;	support_type_i = 3;	break;
			case 4:		support_type = ParamSupport.Type.Hp;		support_type_i = 0;	break;
			
			case 5:		support_type = ParamSupport.Type.VsHuman;	support_type_i = 4;	break;
			case 6:		support_type = ParamSupport.Type.VsDragon;	support_type_i = 5;	break;
			case 7:		support_type = ParamSupport.Type.VsBeast;	support_type_i = 6;	break;
			case 8:		support_type = ParamSupport.Type.VsInsect;	support_type_i = 7;	break;
			}

			ComUser.GetSupportData(support_type).AddValue(lp.m_WeaponSaveId, lp.GetSupportValue(support_type_i) );
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
