/*
 * Sends the current support assignments held in ComUser to the server. For each support type the
 * matching LayoutBattleData.BOARD_SP index is chosen. Each assigned weapon save id is resolved to
 * its weapon and equipped character so that GetSupportValue can compute its value. Every weapon
 * adds weaponId, supportType and supportValue entries, and the values summed per type feed
 * ParamWeapon.GetPowerValue_Support, whose result is sent as supportForce.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using LitJson;

public class ComNetSetSupportData : NetBase
{
	public ComNetSetSupportData()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Support/editSupport");

		long st_hp = 0;
		long st_atk = 0;
		long st_def = 0;
		long st_recover = 0;
		long st_human = 0;
		long st_dragon = 0;
		long st_beast = 0;
		long st_insect = 0;

		for(int i_type=0; i_type<(int)ParamSupport.Type.Max; i_type++){
			// Any type without a case in the switch below keeps BOARD_SP.NUM as its index.
			int layout_index = ((int)LayoutBattleData.BOARD_SP.NUM);
			ParamSupport.Type type = (ParamSupport.Type)i_type;
			switch( type ){
			case ParamSupport.Type.Attack:		layout_index = (int)LayoutBattleData.BOARD_SP.ATK;		break;
			case ParamSupport.Type.Defence:		layout_index = (int)LayoutBattleData.BOARD_SP.DEF;		break;
			case ParamSupport.Type.Recover:		layout_index = (int)LayoutBattleData.BOARD_SP.RECOVER;	break;
			case ParamSupport.Type.Hp:			layout_index = (int)LayoutBattleData.BOARD_SP.LIFE;		break;
			case ParamSupport.Type.VsHuman:		layout_index = (int)LayoutBattleData.BOARD_SP.HUMAN;	break;
			case ParamSupport.Type.VsDragon:	layout_index = (int)LayoutBattleData.BOARD_SP.DRAGON;	break;
			case ParamSupport.Type.VsBeast:		layout_index = (int)LayoutBattleData.BOARD_SP.BEAST;	break;
			case ParamSupport.Type.VsInsect:	layout_index = (int)LayoutBattleData.BOARD_SP.INSECT;	break;
			}

			ParamSupport ps = ComUser.GetSupportData(type);
			for(int i_list=0; i_list<ps.m_SupportList.Count; i_list++){
				long weapon_save_id = ps.m_SupportList[i_list];
				// Negative save ids are skipped and send nothing.
				if( weapon_save_id >= 0 ){

					LayoutParam_WeaponAndChara lp = new LayoutParam_WeaponAndChara();

					OwnerChara owner_chara = null;
					ParamChara param_chara = null;
					OwnerWeapon owner_weapon = null;
					ParamWeapon param_weapon = null;

					if( weapon_save_id >= 0 ){
						owner_weapon = ComUser.GetWeaponIdToOwnerWeapon(weapon_save_id);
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

					AddParamAllay("weaponId", weapon_save_id.ToString() );

					//武器をセット
					long temp_value = lp.GetSupportValue(layout_index);
					// These codes mirror the ones ComNetGetSupportData decodes. Index 0 is sent as
					// code 4, indices 1 to 3 as codes 1 to 3, and indices 4 to 7 as codes 5 to 8,
					// with each value also added to the running total for its type.
					switch( layout_index ){
					case 0:		AddParamAllay("supportType", "4");		st_hp += temp_value;		break;
					case 1:		AddParamAllay("supportType", "1");		st_atk += temp_value;		break;
					case 2:		AddParamAllay("supportType", "2");		st_def += temp_value;		break;
					case 3:		AddParamAllay("supportType", "3");		st_recover += temp_value;	break;
						
					case 4:		AddParamAllay("supportType", "5");		st_human += temp_value;		break;
					case 5:		AddParamAllay("supportType", "6");		st_dragon += temp_value;	break;
					case 6:		AddParamAllay("supportType", "7");		st_beast += temp_value;		break;
					case 7:		AddParamAllay("supportType", "8");		st_insect += temp_value;	break;
					}
					AddParamAllay("supportValue", temp_value);
				}
			}
		}

		//本体戦力を更新
		long support_power = ParamWeapon.GetPowerValue_Support(
			st_hp, st_atk, st_def, st_recover,
			st_human, st_dragon, st_beast, st_insect);
		// The combined support power is computed from the eight per-type totals only after every
		// weapon has been added.
		AddParam("supportForce", support_power);
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
