/*
 * Saves one corps page to the server by comparing the working list with the server snapshot slot
 * by slot. The comparison decides which weapon and character pairs, which leader weapon and which
 * team power value to send. While building the request it also brings the server snapshot and its
 * leader position in line with what is sent, and calls the work data's equip bookkeeping for
 * removed or newly filled slots. The caller sets the page, the change-current flag and the result
 * object with SetArgument, then calls RequestWithArgument. The response callbacks only report the
 * outcome.
 */
using System;
using System.Collections.Generic;
using LitJson;

																							
/// <summary>
/// 編成　編成データをサーバに保存する
/// </summary>
public class OrganizeNetSaveOrganize : NetBase
{
	private class Param
	{
		public CallBackResultData m_ResultData;
		public OrganizeTool.OrganizeWorkData m_WorkData;
		/// <summary>
		/// m_PageIndex selects the page; it is sent as corpsNo and used to index the working,
		/// server and leader lists. m_ChangeCurrent asks the server to make this page active, but
		/// only takes effect when a leader weapon id above 0 is sent.
		/// </summary>
		public int m_PageIndex = -1;
		public bool m_ChangeCurrent;

		public Param(CallBackResultData a_resultdata, OrganizeTool.OrganizeWorkData a_workdata, int a_pageindex, bool a_changecurrent)
		{
			this.m_ResultData = a_resultdata;
			this.m_WorkData = a_workdata;
			this.m_PageIndex = a_pageindex;
			this.m_ChangeCurrent = a_changecurrent;

			this.m_ResultData.Reset();
		}
	}

	private Param m_Param;	

	public OrganizeNetSaveOrganize()
	{
		this.m_Param = null;
	}

	public void SetArgument(CallBackResultData a_resultdata, OrganizeTool.OrganizeWorkData a_workdata, int a_pageindex, bool a_changecurrent)
	{
		this.m_Param = new Param(a_resultdata, a_workdata, a_pageindex, a_changecurrent);
	}


	public void RequestWithArgument()
	{
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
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
		SetAction(HttpAdrData.GetCommonUrl() + "corps/editCorps");
		if (this.m_Param != null)
		{
			AddParam("corpsNo", this.m_Param.m_PageIndex.ToString());

			// oslist is the edited working page and svlist the server snapshot; only save ids are
			// compared, and svlist is updated in place below.
			List<OrganizeTool.OrganizeDataListItem> oslist = this.m_Param.m_WorkData.m_OrganizeDataList[this.m_Param.m_PageIndex];
			List<OrganizeTool.OrganizeDataListItem> svlist = this.m_Param.m_WorkData.m_OrganizeDataList_Server[this.m_Param.m_PageIndex];

			long leaderid = 0;
			// Parallel weapon and character ids per slot, with -1 meaning nothing is sent for that
			// slot; the size of four and the loop near the end assume pages of four slots.
			long[] savewidlist = new long[4];
			long[] savecidlist = new long[4];
			for (int i = 0; i < savewidlist.Length; ++i)
			{
				savewidlist[i] = -1;
				savecidlist[i] = -1;
			}
			int firstpos = -1;
			int leaderpos = -1;
			// Holds the weapon id of the last slot whose weapon was removed; it is used as the
			// fallback leader.
			long offid = -1L;

			for (int i = 0; i < oslist.Count; ++i)
			{
				bool is_diff_w = false;
				bool is_diff_c = false;
				if (oslist[i].m_Param_WAC.m_CharaSaveId != svlist[i].m_Param_WAC.m_CharaSaveId)
				{
					is_diff_c = true;
				}
				if (oslist[i].m_Param_WAC.m_WeaponSaveId != svlist[i].m_Param_WAC.m_WeaponSaveId)
				{
					is_diff_w = true;
				}

				bool is_chara_off = false;
				bool is_weapon_off = false;
				bool is_nochange = false;
				// The character difference is checked before the weapon difference. Only a
				// negative working id counts as a removal; any other change, including swapping
				// one item for another, is handled as an unchanged slot and sent with the working
				// ids.
				if (is_diff_w == false && is_diff_c == false)
				{	//違いがない
					is_nochange = true;
				}
				else if (is_diff_c == true)
				{	//キャラが違う
					if (oslist[i].m_Param_WAC.m_CharaSaveId < 0)
					{	//外す
						is_chara_off = true;
					}
					else
					{
						if (svlist[i].m_Param_WAC.m_CharaSaveId < 0)
						{
							is_nochange = true;
						}
						else
						{
							is_nochange = true;
						}
					}
				}
				else if (is_diff_w == true)
				{	//武器が違う
					if (oslist[i].m_Param_WAC.m_WeaponSaveId < 0)
					{	//外す
						is_weapon_off = true;
					}
					else
					{
						if (svlist[i].m_Param_WAC.m_WeaponSaveId < 0)
						{
							is_nochange = true;
						}
						else
						{
							is_nochange = true;
						}
					}
				}

				// The removed weapon is sent as the server's previous weapon id with charaId 0.
				// For example, server weapon 500 in slot 2 with the slot now emptied sends
				// position 2, weaponId 500, charaId 0. If an earlier slot already sends that
				// weapon id, this slot's entry is dropped instead.
				if (is_weapon_off == true)
				{	//指定武器を外す
					savewidlist[i] = svlist[i].m_Param_WAC.m_WeaponSaveId;
					savecidlist[i] = 0;
					for (int ii = 0; ii < i; ++ii)
					{
						if (savewidlist[ii] == savewidlist[i])
						{
							savewidlist[i] = -1;
							savecidlist[i] = -1;
						}
					}
					offid = svlist[i].m_Param_WAC.m_WeaponSaveId;
					// The equip bookkeeping uses the server's old pair before the reset clears it,
					// so the order matters.
					this.m_Param.m_WorkData.EquipSetOffToServerList(svlist[i].m_Param_WAC.m_WeaponSaveId, svlist[i].m_Param_WAC.m_CharaSaveId);
					svlist[i].m_Param_WAC.Reset();
				}
				else if (is_chara_off == true)
				{	//キャラを外す
					// For a removed character the server slot is only reset, and nothing is sent
					// for the slot.
					svlist[i].m_Param_WAC.Reset();
				}
				else if (is_nochange == true)
				{	
					// Only slots holding both a weapon and a character count as filled: they set
					// firstpos, can become leader, and are sent.
					if (oslist[i].m_Param_WAC.m_WeaponSaveId >= 0 && oslist[i].m_Param_WAC.m_CharaSaveId >= 0)
					{
						if (firstpos < 0)
						{
							firstpos = i;
						}
						if (i == this.m_Param.m_WorkData.m_LeaderPosition[this.m_Param.m_PageIndex])
						{
							leaderpos = i;
							this.m_Param.m_WorkData.m_LeaderPosition_Server[this.m_Param.m_PageIndex] = i;
						}

						savewidlist[i] = oslist[i].m_Param_WAC.m_WeaponSaveId;
						savecidlist[i] = oslist[i].m_Param_WAC.m_CharaSaveId;
						// An earlier slot holding the same weapon id is cleared, so the later slot
						// wins. This is the reverse of the removal case above.
						for (int ii = 0; ii < i; ++ii)
						{
							if (savewidlist[ii] == savewidlist[i])
							{
								savewidlist[ii] = -1;
								savecidlist[ii] = -1;
							}
						}

						// A slot that was empty on the server side triggers
						// EquipAbsorbCheckToServerList; it must run before the copy overwrites
						// svlist.
						if (svlist[i].m_Param_WAC.m_WeaponSaveId < 0)
						{
							this.m_Param.m_WorkData.EquipAbsorbCheckToServerList(oslist[i].m_Param_WAC.m_WeaponSaveId, oslist[i].m_Param_WAC.m_CharaSaveId, this.m_Param.m_PageIndex);
						}

						svlist[i].m_Param_WAC.Copy(oslist[i].m_Param_WAC);
					}
					else
					{
						svlist[i].m_Param_WAC.Reset();
					}
				}
			}
			// Only pairs with both ids at 0 or above are sent; each sent slot adds one position,
			// weaponId and charaId entry to the arrays, in that order.
			for (int i = 0; i < savewidlist.Length; ++i)
			{
				if (savewidlist[i] >= 0 && savecidlist[i] >= 0)
				{
					AddParamAllay("position", i.ToString());
					AddParamAllay("weaponId", savewidlist[i]);
					AddParamAllay("charaId", savecidlist[i]);
				}
			}
			// Leader choice: the marked leader slot if it was kept, else the first filled slot.
			// For example, with slots 1 and 3 filled and the leader mark on emptied slot 2, the
			// weapon of slot 1 is sent and the server leader position becomes 1.
			if (firstpos >= 0)
			{
				if (leaderpos >= 0)
				{
					long val = oslist[leaderpos].m_Param_WAC.m_WeaponSaveId;
					AddParam("leader", val.ToString());
					leaderid = val;
				}
				else
				{
					long val = oslist[firstpos].m_Param_WAC.m_WeaponSaveId;
					AddParam("leader", val.ToString());
					leaderid = val;
					this.m_Param.m_WorkData.m_LeaderPosition_Server[this.m_Param.m_PageIndex] = firstpos;
				}
			}
			else
			{	//外した武器がリーダーになる
				// With no filled slot, the last removed weapon is sent as leader, or "0" when
				// nothing was removed; in both cases the server leader position becomes -1.
				if (offid >= 0L)
				{	
					AddParam("leader", offid.ToString());
					leaderid = offid;
					this.m_Param.m_WorkData.m_LeaderPosition_Server[this.m_Param.m_PageIndex] = -1;
				}
				else
				{
					AddParam("leader", "0");
					leaderid = 0;
					this.m_Param.m_WorkData.m_LeaderPosition_Server[this.m_Param.m_PageIndex] = -1;
				}
			}
			if (this.m_Param.m_ChangeCurrent == true && leaderid > 0L)
			{
				AddParam("changeCorpsFlg", "1");
			}
			else
			{
				AddParam("changeCorpsFlg", "0");
			}

			// Per-slot power inputs; slots with neither a weapon nor a character master id stay 0.
			long[] atklist = new long[oslist.Count];
			long[] deflist = new long[atklist.Length];
			long[] hplist = new long[atklist.Length];
			long[] reclist = new long[atklist.Length];
			long[] levlist = new long[atklist.Length];
			long[] sklist = new long[atklist.Length];
			for (int i = 0; i < atklist.Length; ++i)
			{
				atklist[i] = 0L;
				deflist[i] = 0L;
				hplist[i] = 0L;
				reclist[i] = 0L;
				levlist[i] = 0L;
				sklist[i] = 0L;
			}
			long supforce = 0L;
			long hp = 0L;
			long at = 0L;
			long df = 0L;
			long rc = 0L;
			long vhm = 0L;
			long vdr = 0L;
			long vbs = 0L;
			long vis = 0L;

			hp = ComUser.GetSupportData(ParamSupport.Type.Hp).m_Value;
			at = ComUser.GetSupportData(ParamSupport.Type.Attack).m_Value;
			df = ComUser.GetSupportData(ParamSupport.Type.Defence).m_Value;
			rc = ComUser.GetSupportData(ParamSupport.Type.Recover).m_Value;
			vhm = ComUser.GetSupportData(ParamSupport.Type.VsHuman).m_Value;
			vdr = ComUser.GetSupportData(ParamSupport.Type.VsDragon).m_Value;
			vbs = ComUser.GetSupportData(ParamSupport.Type.VsBeast).m_Value;
			vis = ComUser.GetSupportData(ParamSupport.Type.VsInsect).m_Value;

			// The support contribution comes from the user's current support totals, not from this
			// page.
			supforce = ParamWeapon.GetPowerValue_Support(hp, at, df, rc, vhm, vdr, vbs, vis);
			
			for (int i = 0; i < 4; ++i)
			{
				LayoutParam_WeaponAndChara lparam = oslist[i].m_Param_WAC;
				long wmid = lparam.m_WeaponMasterId;
				long cmid = lparam.m_CharaMasterId;
				// Stats come from the working list and count any slot holding a weapon or a
				// character, even if that slot's pair was not sent.
				if (wmid >= 0L || cmid >= 0L)
				{
					atklist[i] = ParamWeapon.CalcAttack_FacAndSupport(lparam.m_Weapon_Attack, (int)lparam.m_Weapon_Kind, false, false, -1L, -1L);
					deflist[i] = ParamWeapon.CalcDefence_FacAndSupport(lparam.m_Weapon_Defense, (int)lparam.m_Weapon_Kind, false, false, -1L, -1L);
					hplist[i] = ParamWeapon.CalcHp_FacAndSupport(lparam.m_Weapon_Hp, (int)lparam.m_Weapon_Kind, false, false, -1L, -1L);
					reclist[i] = ParamWeapon.CalcRecover_FacAndSupport(lparam.m_Weapon_Recover, (int)lparam.m_Weapon_Kind, false, false, -1L, -1L);
					levlist[i] = lparam.m_Chara_Level;
					sklist[i] = ParamWeapon.GetPowerValue_Skill(lparam.m_Weapon_SkillIdList[0], lparam.m_Weapon_SkillLevelList[0],
						lparam.m_Weapon_SkillIdList[1], lparam.m_Weapon_SkillLevelList[1],
						lparam.m_Weapon_SkillIdList[2], lparam.m_Weapon_SkillLevelList[2]);

				}
			}

			// The team power is sent as corpsForce, alongside the slot and leader parameters.
			long force = ParamWeapon.GetPowerValue_Team(atklist, deflist, hplist, reclist, levlist, sklist, supforce);
			AddParam("corpsForce", force.ToString());
		}
		else
		{
		}
	}

	/// <summary>
	/// Success only flags the result; the server snapshot was already updated while the request was
	/// built.
	/// </summary>
	protected override void DoDidSuccess(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.issuccess = true;
			this.m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
		}
		else
		{
		}
		this.m_Param = null;
	}

	/// <summary>
	/// Neither error nor failure undoes the svlist and leader position changes made while building
	/// the request.
	/// </summary>
	protected override void DoDidError(JsonData a_json)
	{
		if (this.m_Param != null)
		{
			this.m_Param.m_ResultData.result_netresultcode = this.ResultCode;
			this.m_Param.m_ResultData.result_netresultmessage = this.ErrorMessage;
		}
		else
		{
		}
		this.m_Param = null;
	}

	protected override void DoDidFailure()
	{
		if (this.m_Param != null)
		{
		}
		else
		{
		}
		this.m_Param = null;
	}
}
