/*
 * Applies combat damage to battle units and to each side's imperial HP, and finds nearby units on
 * the field. AtkCalc stages a negative damage value on the target's damage field, or in
 * m_imperialDamage for the imperial target. DamageCalc later reads that staged value, zeroes it,
 * adjusts it by type, clamps it, and then updates life, the running damage totals, the raid boss
 * tally and the HP display. Because of this, AtkCalc must run before DamageCalc for the same hit.
 * DamageCalcImm and DamageCalcBom apply damage directly with no staging. GetFrontUnitNum and
 * GetNearUnitNum scan m_unitInfo for the closest matching unit on the same side.
 */
using System.Collections.Generic;
using UnityEngine;


public partial class BattleCalc
{
	/// <summary>
	/// Stages damage only and leaves the target's life alone. The result is stored negated, where a
	/// negative value means lost life. The attacker's drain heal is applied here at once. Nothing
	/// happens while unit.calcStop is set, but unit.damage is still cleared first.
	/// </summary>
	public void AtkCalc(BattleUnitInfo unit, BattleUnitInfo target)
	{
		int num = 0;
		unit.damage = 0;
		if (!unit.calcStop)
		{
			// Unit-versus-unit case. vsId indexes m_unitInfo directly.
			if (unit.vsId >= 0 && !unit.imperial)
			{
				if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.PENET_TYPE))
				{
					unit.damageType = 4;
				}
				else
				{
					unit.damageType = 0;
				}
				// DamageCalc passes null for the single-target case, so the target falls back to
				// the unit's current opponent.
				if (target == null)
				{
					target = m_unitInfo[unit.vsId];
				}
				// Runs before unit.atk is read, so num reflects atk as it stands after this call.
				KillerAtkAmp(unit, GetUnitInfo(target.id));
				num = unit.atk;
				// hitDamageNum replaces atk outright. hitDamagePer then scales the value. Both are
				// reset to 0, so each applies to one hit only. Example: atk 200 with per 50 gives
				// 100, using integer division.
				if (target.hitDamageNum != 0)
				{
					num = target.hitDamageNum;
					target.hitDamageNum = 0;
				}
				if (target.hitDamagePer != 0)
				{
					num = num * target.hitDamagePer / 100;
					target.hitDamagePer = 0;
				}
				// A drainPer of -1 means no drain. Otherwise the attacker heals num*drainPer/100,
				// capped at lifeMax: num 100 with drainPer 20 heals 20. The value is then reset to
				// -1.
				if (unit.drainPer != -1)
				{
					unit.life += num * unit.drainPer / 100;
					if (unit.life > unit.lifeMax)
					{
						unit.life = unit.lifeMax;
					}
					unit.drainPer = -1;
				}
				if (GetPlayerData(target.id).corpsFlag != 0)
				{
					// The float product is truncated toward zero when cast back to int.
					num = (int)((float)num * m_btlDataInfo.facilitySyokuAdd);
				}
				// Raising num to at least 1 guarantees the staged damage is -1 or lower.
				if (num <= 0)
				{
					num = 1;
				}
				target.damage = -num;
			}
			// The imperial case skips the hitDamage, drain and corps adjustments and the
			// minimum-of-1 floor, and stages -atk.
			if (unit.vsId == -1 && unit.imperial)
			{
				KillerAtkAmp(unit);
				num = unit.atk;
				m_imperialDamage = -num;
			}
		}
	}

	/// <summary>
	/// Consumes staged damage. If a target list is given or built, each entry is processed and the
	/// method returns early; otherwise the unit's vsId opponent or the imperial target is handled.
	/// raidNonDamageFlag is true only when the caller supplied the list. It is cleared when a raid
	/// hit lands on a unit that is not the win target, and while it stays true m_totalDamage is not
	/// synced from m_totalDamage_temp.
	/// </summary>
	public void DamageCalc(BattleUnitInfo unit, int hit, int type, List<int> target = null, int special = 0, bool passSkill = true)
	{
		unit.killUnit.Clear();
		bool raidNonDamageFlag = false;
		if (target == null)
		{
			raidNonDamageFlag = false;
			// When this returns true, nothing is staged here. With no target list the method then
			// returns at the single-target guard further down.
			if (!m_btlMain.Disp2D.GetSetMustPanelOff())
			{
				// With PENET_TYPE the target stays null, so the single-target path below runs.
				// Turning type 0 into 4 skips that path's defense step and selects the HP display
				// overload that takes true.
				if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.PENET_TYPE))
				{
					AtkCalc(unit, null);
					if (type == 0)
					{
						type = 4;
					}
				}
				else if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.RANGE_TYPE))
				{
					// The same RANGE_TYPE added-data value is passed as both range arguments.
					// Entries of -1 are skipped, and 100 stands for the imperial target. A
					// non-null list sends processing to the list path.
					target = m_skill.SkillTargetRangeEnemy(unit, unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_TYPE), unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_TYPE));
					unit.rangeAtkTarget = target;
					if (target != null)
					{
						for (int i = 0; i < target.Count; i++)
						{
							if (target[i] == -1)
							{
								continue;
							}
							if (target[i] == 100)
							{
								KillerAtkAmp(unit);
								m_imperialDamage = -unit.atk;
							}
							else
							{
								BattleUnitInfo unitInfo = GetUnitInfo(target[i]);
								AtkCalc(unit, unitInfo);
								// These resets let the list path apply the full staged hit. A
								// leastParam of 100 scales by 1, and a false nonDamageFlag stops
								// the hit from being shown as 0 and skipped.
								unitInfo.addDamageFlag = false;
								unitInfo.nonDamageFlag = false;
								unitInfo.leastParam = 100;
							}
						}
					}
					else
					{
						AtkCalc(unit, null);
					}
				}
				else
				{
					AtkCalc(unit, null);
				}
			}
		}
		else
		{
			raidNonDamageFlag = true;
		}
		// Special 2 stages the main opponent, then extends the attack to range units that were not
		// in the caller's list. Each of those units receives a copy of the opponent's staged
		// damage.
		if (special == 2)
		{
			AtkCalc(unit, null);
			unit.atkCalcFlag = true;
			List<int> list = new List<int>();
			if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.RANGE_TYPE))
			{
				list = m_skill.SkillTargetRangeEnemy(unit, unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_TYPE), unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_TYPE));
				// Setting k to -1 restarts the scan after each removal, so every copy of target[j]
				// is removed from list.
				for (int j = 0; j < target.Count; j++)
				{
					for (int k = 0; k < list.Count; k++)
					{
						if (target[j] == list[k])
						{
							list.RemoveAt(k);
							k = -1;
						}
					}
				}
				// The caller's original ids are dropped here, so only the added range units are
				// processed below.
				target = list;
				unit.rangeAtkTarget = target;
				if (target != null)
				{
					for (int l = 0; l < target.Count; l++)
					{
						if (target[l] == -1)
						{
							continue;
						}
						if (target[l] == 100)
						{
							KillerAtkAmp(unit);
							m_imperialDamage = -unit.atk;
						}
						else
						{
							BattleUnitInfo unitInfo2 = GetUnitInfo(target[l]);
							unitInfo2.addDamageFlag = false;
							unitInfo2.nonDamageFlag = false;
							if (GetUnitInfo(unit.id).vsId != -1)
							{
								unitInfo2.damage = GetUnitInfo(GetUnitInfo(unit.id).vsId).damage;
							}
							unitInfo2.leastParam = 100;
						}
					}
				}
			}
		}
		// flag makes the KILL voice play at most once per call, however many list targets die.
		int num = 0;
		bool flag = false;
		if (target != null)
		{
			for (int m = 0; m < target.Count; m++)
			{
				if (target[m] == -1)
				{
					continue;
				}
				// Only types 0, 4 and 5 affect the imperial target; other types skip it. The
				// random reduction applies only below type 4 and outside the tutorial.
				if (target[m] == 100)
				{
					if (type == 0 || type == 4 || type == 5)
					{
						num = m_imperialDamage;
						m_imperialDamage = 0;
						if (type < 4 && m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE)
						{
							num -= MathUtil.RandNextInt(5);
						}
						// These checks keep num within [-999999, -1], so every imperial hit deals
						// between 1 and 999999.
						if (num >= 0)
						{
							num = -1;
						}
						if (num <= -999999)
						{
							num = -999999;
						}
						// Side 0 damages imperialHp[1] and adds to both totals immediately, while
						// the other side damages imperialHp[0]. The first unit to bring side 1's
						// HP to 0 is recorded in m_finishUnitId. SkillVictoryFlagOn fires only
						// when the caller supplied the list.
						if ((int)unit.side == 0)
						{
							m_imperialHp[1] += num;
							if (num < 0)
							{
								m_totalDamage_temp += num;
								m_totalDamage += num;
							}
							if (m_imperialHp[1] <= 0)
							{
								m_imperialHp[1] = 0;
								if (raidNonDamageFlag)
								{
									m_tresure.SkillVictoryFlagOn();
								}
								if (m_finishUnitId == -1)
								{
									m_finishUnitId = unit.id;
									BattleSound.SetCharaVoice(unit.charModel.Body.gameObject, BattleSound.eCharaVoice.FINISH);
								}
							}
							if (m_imperialHpMax[1] <= m_imperialHp[1])
							{
								m_imperialHp[1] = m_imperialHpMax[1];
							}
							m_bgModel.bdModelB.SetHpNum(unit, num);
							m_bgModel.HpBarDamage(eTeamSide.SIDE_B);
						}
						else
						{
							m_imperialHp[0] += num;
							if (num < 0)
							{
								m_enemyTotalDamage += num;
							}
							if (m_imperialHp[0] <= 0)
							{
								m_imperialHp[0] = 0;
							}
							if (m_imperialHpMax[0] <= m_imperialHp[0])
							{
								m_imperialHp[0] = m_imperialHpMax[0];
							}
							m_bgModel.bdModelA.SetHpNum(unit, num);
							m_bgModel.HpBarDamage(eTeamSide.SIDE_A);
						}
						unit.imperialAtkFlag = true;
					}
					continue;
				}
				// The staged value is zeroed as it is read, so a second call cannot apply it
				// again.
				BattleUnitInfo unitInfo3 = GetUnitInfo(target[m]);
				num = unitInfo3.damage;
				unitInfo3.damage = 0;
				if (type < 4 && m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE)
				{
					num -= MathUtil.RandNextInt(5);
				}
				// MATCHLESS zeroes the hit, but for type 0 the defense step below still turns that
				// 0 into -1. Disabled characters, and units with any of their three skills at
				// param 3 == 18 and a non-zero step, are skipped entirely: no life change and no
				// display. A nonDamageFlag unit shows 0 and is also skipped.
				if (num < 0)
				{
					if (unitInfo3.skillManeger.SearchReceiveDataEff(eSkillEfficacy.MATCHLESS))
					{
						num = 0;
					}
					if (!unitInfo3.charModel.CharEnable || (ParamCommon.GetSkill(GetPlayerData(unitInfo3.id).skill1_id).GetParam(3) == 18 && unitInfo3.GetSkillNow(1).step != 0) || (ParamCommon.GetSkill(GetPlayerData(unitInfo3.id).skill2_id).GetParam(3) == 18 && unitInfo3.GetSkillNow(2).step != 0) || (ParamCommon.GetSkill(GetPlayerData(unitInfo3.id).skill3_id).GetParam(3) == 18 && unitInfo3.GetSkillNow(3).step != 0))
					{
						continue;
					}
					if (unitInfo3.nonDamageFlag)
					{
						unitInfo3.bdModel.SetHpNum(unit, 0);
						continue;
					}
				}
				// Type 0 reduces the hit by defense, then scales it by leastParam percent.
				// Example: num -120 with def 50 gives -70, and leastParam 80 gives -56. If defense
				// meets or exceeds the hit, the result is -1. A scaled result that truncates to 0
				// is also restored to -1.
				if (type == 0)
				{
					ResistAtkAmp(unitInfo3, unit);
					num += unitInfo3.def;
					if (num >= 0)
					{
						num = -1;
					}
					num = (int)((float)num * ((float)unitInfo3.leastParam / 100f));
					if (num == 0)
					{
						num = -1;
					}
					if (num <= -999999)
					{
						num = -999999;
					}
				}
				else
				{
					switch (type)
					{
					// Type 2 takes the magnitude, clamps it to [1, 999999] and applies it to life2
					// below. For ZOMBIE targets the sign is flipped so the value becomes damage.
					case 2:
						num = Mathf.Abs(num);
						if (num <= 0)
						{
							num = 1;
						}
						if (num >= 999999)
						{
							num = 999999;
						}
						if (unitInfo3.skillManeger.SearchReceiveDataEff(eSkillEfficacy.ZOMBIE))
						{
							num = -num;
						}
						break;
					// Special 1 skips defense. The attacker heals drainPer percent of the dealt
					// magnitude, with a default of 1 when unset and a minimum of 1. Example: num
					// -250 with drainPer 10 heals 25. drainPer is reset to -1 afterwards, as in
					// AtkCalc.
					case 3:
						if (special != 1)
						{
							ResistAtkAmp(unitInfo3, unit);
							num += unitInfo3.def;
						}
						if (num >= 0)
						{
							num = -1;
						}
						num = (int)((float)num * ((float)unitInfo3.leastParam / 100f));
						if (num == 0)
						{
							num = -1;
						}
						if (num <= -999999)
						{
							num = -999999;
						}
						if (unit.drainPer == -1)
						{
							unit.drainPer = 1;
						}
						int num2 = (int)((float)Mathf.Abs(num) * (float)unit.drainPer / 100f);
						if (num2 <= 0)
						{
							num2 = 1;
						}
						if (num2 >= 999999)
						{
							num2 = 999999;
						}
						unit.life += num2;
						if (unit.life >= unit.lifeMax)
						{
							unit.life = unit.lifeMax;
						}
						unit.drainPer = -1;
						unit.bdModel.SetHpNum(unit, num2);
						unit.charModel.SubHpBar();
						break;
					// Type 4 applies no defense and no leastParam; it only clamps to [-999999,
					// -1].
					case 4:
						if (num >= 0)
						{
							num = -1;
						}
						if (num <= -999999)
						{
							num = -999999;
						}
						break;
					case 5:
						// num is used as a percentage of current life. With life 800 and num 25
						// the result is -200. A zero or negative num gives a value of 0 or more,
						// which the next check turns into -1. NON_GRAVIDE cancels the hit.
						num = -(int)((float)unitInfo3.life * (float)num / 100f);
						if (num >= 0)
						{
							num = -1;
						}
						if (num <= -999999)
						{
							num = -999999;
						}
						if (unitInfo3.skillManeger.SearchReceiveDataEff(eSkillEfficacy.NON_GRAVIDE))
						{
							unitInfo3.resTestFlag = true;
							num = 0;
						}
						break;
					// Type 6 takes the cost from the attacker first, with no lifeMax or zero clamp
					// on the attacker's life. The target then receives num scaled by leastParam in
					// integer math. Any type not listed in the switch passes num through unchanged
					// and unclamped.
					case 6:
						if (num >= 0)
						{
							num = -1;
						}
						if (num <= -999999)
						{
							num = -999999;
						}
						unit.life += num;
						unit.bdModel.SetHpNum(unit, num);
						unit.charModel.SubHpBar();
						num = num * unitInfo3.leastParam / 100;
						break;
					}
				}
				// Only type 2 changes life2. The life clamps after it still run for every type.
				if (type == 2)
				{
					unitInfo3.life2 += num;
				}
				else
				{
					unitInfo3.life += num;
				}
				if (unitInfo3.life >= unitInfo3.lifeMax)
				{
					unitInfo3.life = unitInfo3.lifeMax;
				}
				// In a raid, only the first unit to finish a target is recorded and voiced.
				// Outside a raid, the KILL voice plays once per call.
				if (unitInfo3.life <= 0)
				{
					unitInfo3.life = 0;
					if (m_raidFlag)
					{
						if (m_finishUnitId == -1)
						{
							m_finishUnitId = unit.id;
							BattleSound.SetCharaVoice(unit.charModel.Body.gameObject, BattleSound.eCharaVoice.FINISH);
						}
					}
					else if (!flag)
					{
						BattleSound.SetCharaVoice(unit.charModel.Body.gameObject, BattleSound.eCharaVoice.KILL);
						flag = true;
					}
				}
				// Side 0 damage goes into m_totalDamage_temp; in a raid it counts only against win
				// targets. The other side's damage goes into m_enemyTotalDamage.
				if ((int)unit.side == 0)
				{
					if (num < 0)
					{
						if (m_raidFlag)
						{
							if (GetPlayerData(unitInfo3.id).winTargetFlag)
							{
								m_totalDamage_temp += num;
							}
							else
							{
								raidNonDamageFlag = false;
							}
						}
						else
						{
							m_totalDamage_temp += num;
						}
					}
				}
				else if (num < 0)
				{
					m_enemyTotalDamage += num;
				}
				if (!raidNonDamageFlag)
				{
					m_totalDamage = m_totalDamage_temp;
				}
				// Type 4 passes true as the third display argument. raidNonDamageFlag is forwarded
				// only for negative hits when passSkill is false.
				if (type != 4)
				{
					if (num >= 0)
					{
						unitInfo3.bdModel.SetHpNum(unit, num);
					}
					else if (passSkill)
					{
						unitInfo3.bdModel.SetHpNum(unit, num);
					}
					else
					{
						unitInfo3.bdModel.SetHpNum(unit, num, false, raidNonDamageFlag);
					}
				}
				else if (num >= 0)
				{
					unitInfo3.bdModel.SetHpNum(unit, num, true);
				}
				else if (passSkill)
				{
					unitInfo3.bdModel.SetHpNum(unit, num, true);
				}
				else
				{
					unitInfo3.bdModel.SetHpNum(unit, num, true, raidNonDamageFlag);
				}
				unitInfo3.charModel.SubHpBar();
				unit.hitFlag = true;
				unitInfo3.amiFlag = true;
				DamageCalcRaid(unitInfo3, num);
			}
			return;
		}
		// The single-target path applies nothing while the must-panel display is off.
		if (m_btlMain.Disp2D.GetSetMustPanelOff())
		{
			return;
		}
		// This path subtracts the random amount for every type outside the tutorial. Only type 0
		// adds defense and clamps; leastParam, nonDamageFlag and the per-type cases are not used
		// here. If calcStop is set, the method returns after the staged value has already been
		// zeroed, so that damage is discarded.
		if (unit.vsId >= 0 && !unit.imperial)
		{
			num = m_unitInfo[unit.vsId].damage;
			m_unitInfo[unit.vsId].damage = 0;
			if (m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE)
			{
				num -= MathUtil.RandNextInt(5);
			}
			if (type == 0)
			{
				ResistAtkAmp(m_unitInfo[unit.vsId], unit);
				num += m_unitInfo[unit.vsId].def;
				if (num >= 0)
				{
					num = -1;
				}
				if (num <= -999999)
				{
					num = -999999;
				}
			}
			if (m_unitInfo[unit.vsId].calcStop)
			{
				return;
			}
			if (num < 0)
			{
				if (m_unitInfo[unit.vsId].skillManeger.SearchReceiveDataEff(eSkillEfficacy.MATCHLESS))
				{
					num = 0;
				}
				// A disabled target, or one in the SKILL battle phase, refuses negative hits, but
				// positive values still apply.
				if (!m_unitInfo[unit.vsId].charModel.CharEnable || m_unitInfo[unit.vsId].tatePhase == BattleMotion.EBattlePhase.SKILL)
				{
					return;
				}
			}
			m_unitInfo[unit.vsId].life += num;
			if (m_unitInfo[unit.vsId].life >= m_unitInfo[unit.vsId].lifeMax)
			{
				m_unitInfo[unit.vsId].life = m_unitInfo[unit.vsId].lifeMax;
			}
			if (m_unitInfo[unit.vsId].life <= 0)
			{
				m_unitInfo[unit.vsId].life = 0;
				if (m_raidFlag)
				{
					if (m_finishUnitId == -1)
					{
						m_finishUnitId = unit.id;
						BattleSound.SetCharaVoice(unit.charModel.Body.gameObject, BattleSound.eCharaVoice.FINISH);
					}
				}
				else
				{
					BattleSound.SetCharaVoice(unit.charModel.Body.gameObject, BattleSound.eCharaVoice.KILL);
				}
			}
			if ((int)unit.side == 0)
			{
				if (num < 0)
				{
					if (m_raidFlag)
					{
						if (GetPlayerData(unit.vsId).winTargetFlag)
						{
							m_totalDamage_temp += num;
						}
						else
						{
							raidNonDamageFlag = false;
						}
					}
					else
					{
						m_totalDamage_temp += num;
					}
				}
			}
			else if (num < 0)
			{
				m_enemyTotalDamage += num;
			}
			if (!raidNonDamageFlag)
			{
				m_totalDamage = m_totalDamage_temp;
			}
			if (type != 4)
			{
				if (num >= 0)
				{
					m_unitInfo[unit.vsId].bdModel.SetHpNum(unit, num);
				}
				else if (passSkill)
				{
					m_unitInfo[unit.vsId].bdModel.SetHpNum(unit, num);
				}
				else
				{
					m_unitInfo[unit.vsId].bdModel.SetHpNum(unit, num, false, raidNonDamageFlag);
				}
			}
			else if (num >= 0)
			{
				m_unitInfo[unit.vsId].bdModel.SetHpNum(unit, num, true);
			}
			else if (passSkill)
			{
				m_unitInfo[unit.vsId].bdModel.SetHpNum(unit, num, true);
			}
			else
			{
				m_unitInfo[unit.vsId].bdModel.SetHpNum(unit, num, true, raidNonDamageFlag);
			}
			m_unitInfo[unit.vsId].charModel.SubHpBar();
			unit.hitFlag = true;
			m_unitInfo[unit.vsId].amiFlag = true;
			DamageCalcRaid(m_unitInfo[unit.vsId], num);
		}
		// This mirrors the imperial branch of the list path, but with no type check. Only side 0
		// clamps num; the other side applies it as it is.
		if (unit.vsId == -1 && unit.imperial)
		{
			num = m_imperialDamage;
			m_imperialDamage = 0;
			if (m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE)
			{
				num -= MathUtil.RandNextInt(5);
			}
			if ((int)unit.side == 0)
			{
				if (num >= 0)
				{
					num = -1;
				}
				if (num <= -999999)
				{
					num = -999999;
				}
				m_imperialHp[1] += num;
				if (num < 0)
				{
					m_totalDamage_temp += num;
					m_totalDamage += num;
				}
				if (m_imperialHp[1] <= 0)
				{
					m_imperialHp[1] = 0;
					if (raidNonDamageFlag)
					{
						m_tresure.SkillVictoryFlagOn();
					}
					if (m_finishUnitId == -1)
					{
						m_finishUnitId = unit.id;
						BattleSound.SetCharaVoice(unit.charModel.Body.gameObject, BattleSound.eCharaVoice.FINISH);
					}
				}
				if (m_imperialHpMax[1] <= m_imperialHp[1])
				{
					m_imperialHp[1] = m_imperialHpMax[1];
				}
				m_bgModel.bdModelB.SetHpNum(unit, num);
				m_bgModel.HpBarDamage(eTeamSide.SIDE_B);
			}
			else
			{
				m_imperialHp[0] += num;
				if (num < 0)
				{
					m_enemyTotalDamage += num;
				}
				if (m_imperialHp[0] <= 0)
				{
					m_imperialHp[0] = 0;
				}
				if (m_imperialHpMax[0] <= m_imperialHp[0])
				{
					m_imperialHp[0] = m_imperialHpMax[0];
				}
				m_bgModel.bdModelA.SetHpNum(unit, num);
				m_bgModel.HpBarDamage(eTeamSide.SIDE_A);
			}
			unit.imperialAtkFlag = true;
		}
	}

	/// <summary>
	/// Applies a caller-given signed amount to one unit with no staging, random reduction or
	/// clamping, only the life range. In a raid, the dying win-target unit's own id is written to
	/// m_finishUnitId, overwriting any earlier value. Damage to SIDE_B units counts toward both
	/// player totals; damage to other units counts toward the enemy total. The display call passes
	/// a null attacker.
	/// </summary>
	public void DamageCalcImm(BattleUnitInfo unit, int damage)
	{
		if (!unit.charModel.CharEnable)
		{
			return;
		}
		unit.life += damage;
		if (unit.life >= unit.lifeMax)
		{
			unit.life = unit.lifeMax;
		}
		if (unit.life <= 0)
		{
			unit.life = 0;
			if (m_raidFlag && GetPlayerData(unit.id).winTargetFlag)
			{
				m_finishUnitId = unit.id;
			}
		}
		if (unit.side == eTeamSide.SIDE_B)
		{
			if (damage < 0)
			{
				if (m_raidFlag)
				{
					if (GetPlayerData(unit.id).winTargetFlag)
					{
						m_totalDamage_temp += damage;
						m_totalDamage += damage;
					}
				}
				else
				{
					m_totalDamage_temp += damage;
					m_totalDamage += damage;
				}
			}
		}
		else if (damage < 0)
		{
			m_enemyTotalDamage += damage;
		}
		unit.bdModel.SetHpNum(null, damage, false, false, true);
		unit.charModel.SubHpBar();
		unit.amiFlag = true;
		DamageCalcRaid(unit, damage);
	}

	/// <summary>
	/// Applies bomdraNow.bomDamage to each of its targets. The random reduction is drawn once
	/// before the loop, so every target gets the same roll; it is skipped only for type 4, not in
	/// the tutorial. Type 2 does not take the absolute value, so a negative bomb value becomes 1 on
	/// life2. Totals go into m_totalDamage_temp only, whatever the side.
	/// </summary>
	public void DamageCalcBom(int type)
	{
		int bomDamage = m_skill.bomdraNow.bomDamage;
		if (type != 4)
		{
			bomDamage -= MathUtil.RandNextInt(5);
		}
		for (int i = 0; i < m_skill.bomdraNow.target.Count; i++)
		{
			BattleUnitInfo unitInfo = GetUnitInfo(m_skill.bomdraNow.target[i]);
			int num = bomDamage;
			if (num < 0)
			{
				if (unitInfo.skillManeger.SearchReceiveDataEff(eSkillEfficacy.MATCHLESS))
				{
					num = 0;
				}
				// Uses the same skip rules as the list path: a disabled character, or an active
				// skill with param 3 == 18, takes no negative hit.
				if (!unitInfo.charModel.CharEnable || (ParamCommon.GetSkill(GetPlayerData(unitInfo.id).skill1_id).GetParam(3) == 18 && unitInfo.GetSkillNow(1).step != 0) || (ParamCommon.GetSkill(GetPlayerData(unitInfo.id).skill2_id).GetParam(3) == 18 && unitInfo.GetSkillNow(2).step != 0) || (ParamCommon.GetSkill(GetPlayerData(unitInfo.id).skill3_id).GetParam(3) == 18 && unitInfo.GetSkillNow(3).step != 0))
				{
					continue;
				}
			}
			switch (type)
			{
			case 0:
				num += unitInfo.def;
				if (num >= 0)
				{
					num = -1;
				}
				if (num <= -999999)
				{
					num = -999999;
				}
				break;
			case 2:
				if (num <= 0)
				{
					num = 1;
				}
				if (num >= 999999)
				{
					num = 999999;
				}
				break;
			case 4:
				if (num >= 0)
				{
					num = -1;
				}
				if (num <= -999999)
				{
					num = -999999;
				}
				break;
			}
			if (type == 2)
			{
				unitInfo.life2 += num;
			}
			else
			{
				unitInfo.life += num;
			}
			if (unitInfo.life >= unitInfo.lifeMax)
			{
				unitInfo.life = unitInfo.lifeMax;
			}
			if (unitInfo.life <= 0)
			{
				unitInfo.life = 0;
				if (m_raidFlag && GetPlayerData(unitInfo.id).winTargetFlag)
				{
					m_finishUnitId = unitInfo.id;
				}
			}
			if (num < 0)
			{
				if (m_raidFlag)
				{
					if (GetPlayerData(unitInfo.id).winTargetFlag)
					{
						m_totalDamage_temp += num;
					}
				}
				else
				{
					m_totalDamage_temp += num;
				}
			}
			if (type != 4)
			{
				unitInfo.bdModel.SetHpNum(null, num, false, true);
			}
			else
			{
				unitInfo.bdModel.SetHpNum(null, num, true, true);
			}
			unitInfo.charModel.SubHpBar();
			unitInfo.amiFlag = true;
			DamageCalcRaid(unitInfo, num);
		}
	}

	/// <summary>
	/// Adds the absolute value, so heals count toward the boss tally as well. Example: -300 adds
	/// 300, and +50 adds 50.
	/// </summary>
	public void DamageCalcRaid(BattleUnitInfo unit, int damage)
	{
		if (m_raidFlag && GetPlayerData(unit.id).winTargetFlag)
		{
			m_btlDataInfo.reidBossDamage += Mathf.Abs(damage);
		}
	}

	/// <summary>
	/// Returns the m_unitInfo index of the closest same-side goFlag unit ahead of unit that shares
	/// its rane and overlaps its lines, or -1 if there is none. Both ternary branches start the
	/// search distance at m_field_max_width. Side 0 looks toward larger x and SIDE_B toward smaller
	/// x. Example: unit at x 10 with allies at 14 and 12 returns the one at 12.
	/// </summary>
	public int GetFrontUnitNum(BattleUnitInfo unit, BattleUnitInfo unit2, bool equal = false)
	{
		int result = -1;
		int num = 0;
		num = ((unit.side != 0) ? m_field_max_width : m_field_max_width);
		for (int i = 0; i < m_unitInfo.Length; i++)
		{
			// Skips empty slots (id -1), the unit itself, unit2, the other side and units without
			// goFlag.
			if (m_unitInfo[i].id == -1 || unit.id == m_unitInfo[i].id || (unit2 != null && m_unitInfo[i] == unit2) || m_unitInfo[i].side != unit.side || !m_unitInfo[i].goFlag)
			{
				continue;
			}
			bool flag = false;
			bool flag2 = false;
			// flag marks a matching rane and flag2 an overlapping line. GetLine(1) and GetLine(2)
			// give the further lines checked for ENEMY_02 and ENEMY_03 units. A BOSS is matched
			// only through fixed rane and line pairs.
			if (unit.kind <= EWeaponKind.ENEMY_03 || unit.kind == EWeaponKind.OBJECT)
			{
				if (m_unitInfo[i].kind <= EWeaponKind.ENEMY_03 || m_unitInfo[i].kind == EWeaponKind.OBJECT)
				{
					if (unit.GetLine() == m_unitInfo[i].GetLine())
					{
						if (unit.rane == m_unitInfo[i].rane)
						{
							flag = true;
						}
						flag2 = true;
					}
				}
				else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_02)
				{
					if (unit.GetLine() == m_unitInfo[i].GetLine() || unit.GetLine() == m_unitInfo[i].GetLine(1))
					{
						if (unit.rane == m_unitInfo[i].rane)
						{
							flag = true;
						}
						flag2 = true;
					}
				}
				else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_03)
				{
					if (unit.GetLine() == m_unitInfo[i].GetLine() || unit.GetLine() == m_unitInfo[i].GetLine(1) || unit.GetLine() == m_unitInfo[i].GetLine(2))
					{
						if (unit.rane == m_unitInfo[i].rane)
						{
							flag = true;
						}
						flag2 = true;
					}
				}
				else if (m_unitInfo[i].kind == EWeaponKind.BOSS)
				{
					if (unit.rane == 0)
					{
						if (unit.GetLine() == 0 || unit.GetLine() == eBattleLine.LINE_3)
						{
							flag = true;
							flag2 = true;
						}
					}
					if (unit.rane == eBattleRane.RANE_2 && (unit.GetLine() == eBattleLine.LINE_1 || unit.GetLine() == 0))
					{
						flag = true;
						flag2 = true;
					}
				}
			}
			else if (unit.kind == EWeaponKind.ENEMY_02)
			{
				if (m_unitInfo[i].kind == EWeaponKind.ENEMY_01 || m_unitInfo[i].kind == EWeaponKind.OBJECT)
				{
					if (unit.GetLine() == m_unitInfo[i].GetLine() || unit.GetLine(1) == m_unitInfo[i].GetLine())
					{
						if (unit.rane == m_unitInfo[i].rane)
						{
							flag = true;
						}
						flag2 = true;
					}
				}
				else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_02)
				{
					if (unit.GetLine() == m_unitInfo[i].GetLine() || unit.GetLine(1) == m_unitInfo[i].GetLine() || unit.GetLine() == m_unitInfo[i].GetLine(1) || unit.GetLine(1) == m_unitInfo[i].GetLine(1))
					{
						if (unit.rane == m_unitInfo[i].rane)
						{
							flag = true;
						}
						flag2 = true;
					}
				}
				else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_03)
				{
					if (unit.GetLine() == m_unitInfo[i].GetLine() || unit.GetLine(1) == m_unitInfo[i].GetLine() || unit.GetLine() == m_unitInfo[i].GetLine(1) || unit.GetLine(1) == m_unitInfo[i].GetLine(1) || unit.GetLine() == m_unitInfo[i].GetLine(2) || unit.GetLine(1) == m_unitInfo[i].GetLine(2))
					{
						if (unit.rane == m_unitInfo[i].rane)
						{
							flag = true;
						}
						flag2 = true;
					}
				}
				else if (m_unitInfo[i].kind == EWeaponKind.BOSS && (unit.GetLine() == m_unitInfo[i].GetLine() || unit.GetLine(1) == m_unitInfo[i].GetLine() || unit.GetLine() == m_unitInfo[i].GetLine(1) || unit.GetLine(1) == m_unitInfo[i].GetLine(1) || unit.GetLine() == m_unitInfo[i].GetLine(2) || unit.GetLine(1) == m_unitInfo[i].GetLine(2)))
				{
					flag = true;
					flag2 = true;
				}
			}
			else if (unit.kind == EWeaponKind.ENEMY_03)
			{
				// An ENEMY_03 unit skips the line test. It always matches a BOSS and otherwise
				// needs only the same rane.
				if (m_unitInfo[i].kind == EWeaponKind.BOSS)
				{
					flag = true;
					flag2 = true;
				}
				else
				{
					if (unit.rane == m_unitInfo[i].rane)
					{
						flag = true;
					}
					flag2 = true;
				}
			}
			else if (unit.kind == EWeaponKind.BOSS)
			{
				flag = true;
				flag2 = true;
			}
			// Both flags must be set. Without equal, distance must be positive and strictly
			// shorter than the best so far. With equal, a distance of 0 counts and a tie moves the
			// result to the later index.
			if ((int)unit.side == 0 && (int)m_unitInfo[i].side == 0 && flag && flag2 && m_unitInfo[i].goFlag)
			{
				int num2 = m_unitInfo[i].x - unit.x;
				if (!equal)
				{
					if (num > num2 && num2 > 0)
					{
						num = num2;
						result = i;
					}
				}
				else if (num >= num2 && num2 >= 0)
				{
					num = num2;
					result = i;
				}
				continue;
			}
			if (unit.side == eTeamSide.SIDE_B && m_unitInfo[i].side == eTeamSide.SIDE_B && flag && flag2 && m_unitInfo[i].goFlag)
			{
				int num3 = unit.x - m_unitInfo[i].x;
				if (!equal)
				{
					if (num > num3 && num3 > 0)
					{
						num = num3;
						result = i;
					}
				}
				else if (num >= num3 && num3 >= 0)
				{
					num = num3;
					result = i;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Returns the index of the nearest other goFlag unit on the same side and rane by absolute x
	/// distance, or -1. The strict comparison keeps the first unit found on a tie and ignores units
	/// at m_field_max_width or farther. Unlike GetFrontUnitNum, this method does not check for id
	/// -1.
	/// </summary>
	public int GetNearUnitNum(BattleUnitInfo unit)
	{
		int result = -1;
		int max_fieldWidth = m_field_max_width;
		for (int i = 0; i < m_unitInfo.Length; i++)
		{
			if (!(unit == m_unitInfo[i]) && unit.side == m_unitInfo[i].side && unit.rane == m_unitInfo[i].rane && m_unitInfo[i].goFlag)
			{
				int num = Mathf.Abs(m_unitInfo[i].x - unit.x);
				if (max_fieldWidth > num)
				{
					max_fieldWidth = num;
					result = i;
				}
			}
		}
		return result;
	}
}
