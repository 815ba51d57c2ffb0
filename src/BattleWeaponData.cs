/*
 * Holds one weapon's battle data: its id, unit slot, parameters, levels and a friend flag.
 */
using UnityEngine;

public class BattleWeaponData
{
	public  long         m_WeaponId = -1;	// Weapon.ID
	public  int          m_UnitPos  = -1;	// Unit.UnitPosのindex 装備していなければ-1
	public  ParamWeapon  m_ParamWeapon;
	public  int          m_WeaponLv;
	public  int          m_CharaLv;
	public  bool         m_FriendFg;
}
