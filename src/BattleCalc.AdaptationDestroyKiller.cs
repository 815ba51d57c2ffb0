/*
 * Moves each battle unit along the field's x axis on each call, clamps it to a band that depends
 * on its side, and rebuilds a calcStop flag that freezes the next call's movement. Death is
 * handled in two stages: a one-shot stage credits kills, counters and drop icons when life reaches
 * zero, then a later stage resets the unit at DEATH_END and queues its id in m_respawnList[0] or
 * [1]. The killer and resist methods read parameters 11 and 2 of the target's weapon to decide
 * which KIND_KILLER or KIND_RESIST entries apply. The Amp methods store their totals in
 * m_killerPer or m_resistPer instead of returning them. AdaptationExec ends by calling
 * AdaptationStopExec, so calcStop set in one call governs movement in the following call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class BattleCalc
{
    /// <summary>
    /// Advances one unit's x for a single step. The early returns leave position, clamps and
    /// calcStop untouched. Otherwise the order is: knockback or normal movement, then the range
    /// stop near the far edge, then clamping of x, revix and allyx, and last the calcStop refresh
    /// for the next call.
    /// </summary>
    private void AdaptationExec(int unitNo)
    {
        // A unit holding a MOVE effect while in SKILL phase is not moved here. Returning also
        // skips the clamps and the AdaptationStopExec call at the end, so calcStop keeps whatever
        // value the previous call left.
        if (m_unitInfo[unitNo].skillManeger.SearchReceiveDataEff(eSkillEfficacy.MOVE) && m_unitInfo[unitNo].tatePhase == BattleMotion.EBattlePhase.SKILL)
        {
            return;
        }
        // A unit in DAMAGE phase keeps its position and its previous calcStop.
        if (m_unitInfo[unitNo].tatePhase == BattleMotion.EBattlePhase.DAMAGE)
        {
            return;
        }
        // Units with life at or below zero are not moved. DestroyExec handles them separately.
        if (m_unitInfo[unitNo].life <= 0)
        {
            return;
        }
        // While KNOCKBACK is active, knockBackTime counts down once per call and the unit is
        // pushed back by knockBackNum: SIDE_A lowers x and the other side raises it. Example:
        // knockBackTime 3 and knockBackNum 10 give pushes of 10 at times 2 and 1. On the third
        // call the time reaches 0 and the effect is cleared. calcStop is not checked on this path.
        if (m_unitInfo[unitNo].skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK))
        {
            m_unitInfo[unitNo].knockBackTime--;
            if (m_unitInfo[unitNo].knockBackTime > 0)
            {
                if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                {
                    m_unitInfo[unitNo].x -= m_unitInfo[unitNo].knockBackNum;
                }
                else
                    m_unitInfo[unitNo].x += m_unitInfo[unitNo].knockBackNum;
            }
            else
            {
                // All three knockback fields are zeroed and the effect is cleared, so the next
                // call takes the normal movement branch.
                m_unitInfo[unitNo].knockBackTime = 0;
                m_unitInfo[unitNo].knockBackNum = 0;
                m_unitInfo[unitNo].knockBackOld = 0;
                m_unitInfo[unitNo].skillManeger.SetSkillClear(eSkillEfficacy.KNOCKBACK);
            }
        }
        else
        {
            // calcStop was set by the previous call's AdaptationStopExec. While it is true, none
            // of the three branches below changes x, but the range stop and the clamps still run.
            if (!m_unitInfo[unitNo].calcStop)
            {
                // No opponent (vsId -1) and not tied to an ally: the unit walks by move toward the
                // opposing side unless avoidFlag is set. imperial is cleared on this branch even
                // when the unit does not move, and the range stop below may set it again in the
                // same call.
                if (m_unitInfo[unitNo].vsId == -1 && !m_unitInfo[unitNo].allyFlag)
                {
                    if (!m_unitInfo[unitNo].avoidFlag)
                    {
                        if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                            m_unitInfo[unitNo].x += m_unitInfo[unitNo].move;
                        else
                            m_unitInfo[unitNo].x -= m_unitInfo[unitNo].move;
                    }
                    m_unitInfo[unitNo].imperial = false;
                }
                else if (m_unitInfo[unitNo].vsId != -1)
                {
                    // When engaged with an opponent, x is taken directly from revix for either
                    // side, so the revix clamp below bounds where this unit appears next call.
                    if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                        m_unitInfo[unitNo].x = m_unitInfo[unitNo].revix;
                    else
                        m_unitInfo[unitNo].x = m_unitInfo[unitNo].revix;
                }
                else if (m_unitInfo[unitNo].allyFlag)
                {
                    // When following an ally without an opponent, x is taken from allyx for either
                    // side.
                    if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                        m_unitInfo[unitNo].x = m_unitInfo[unitNo].allyx;
                    else
                        m_unitInfo[unitNo].x = m_unitInfo[unitNo].allyx;
                }
            }
            // Range stop, applied only without an opponent. A unit whose attack range would cross
            // the bound 270 units from the far end of the field is held at the point where its
            // range just reaches that bound, and is marked imperial.
            if (m_unitInfo[unitNo].vsId == -1)
            {
                // A unit with a non-negative charId takes its S_MONSTER_DATA index from parameter
                // 2 of its character data. A unit with a negative charId uses index 1.
                int imperialEnemyNo = (m_unitInfo[unitNo].charId >= 0) ? ParamCommon.GetCharaFromCharaId(m_unitInfo[unitNo].charId).GetParam(2) : 1;
                int reachOffset = m_unitInfo[unitNo].fixReach + BattleDefine.S_MONSTER_DATA[imperialEnemyNo].reachOffset;
                // rangeOffset is the base attack range plus any RANGE_UP bonus, so a range boost
                // moves the stop point further back from the edge.
                int rangeOffset = GetPlayerData(unitNo).atkRange + m_unitInfo[unitNo].skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_UP);

                if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                {
                    // SIDE_A example: with m_field_max_width 2000 and rangeOffset 100, a unit at x
                    // 1650 gives 1750, which is at least 1730. It becomes imperial and is set back
                    // to 2000 - 100 - 270 = 1630, where its range ends exactly at 1730.
                    if (m_unitInfo[unitNo].x + rangeOffset >= m_field_max_width - 270)
                    {
                        m_unitInfo[unitNo].imperial = true;
                        // rangeSwitch is cleared only for units with a non-zero range. A
                        // zero-range unit keeps its current rangeSwitch.
                        if (rangeOffset != 0)
                        {
                            m_unitInfo[unitNo].rangeSwitch = false;
                        }
                        m_unitInfo[unitNo].x = m_field_max_width - rangeOffset - 270;
                    }
                }
                else if (m_unitInfo[unitNo].x - rangeOffset <= 270)
                {
                    // The other side mirrors the rule at the low end. With rangeOffset 100, any x
                    // at or below 370 satisfies x - 100 <= 270 and is set to 370.
                    m_unitInfo[unitNo].imperial = true;
                    if (rangeOffset != 0)
                    {
                        m_unitInfo[unitNo].rangeSwitch = false;
                    }
                    m_unitInfo[unitNo].x = 0 + rangeOffset + 270;
                }
            }
        }
        // Clamp x, revix and allyx to the side's band. Example: with width 2000, SIDE_A uses
        // 0..1730 and the other side uses 270..2000. Both bands are the same length, shifted by
        // 270. Clamping revix and allyx here keeps the values that x snaps to next call inside the
        // band.
        if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
        {
            if (m_unitInfo[unitNo].x <= 0)
            {
                m_unitInfo[unitNo].x = 0;
            }
            else if (m_unitInfo[unitNo].x >= m_field_max_width - 270)
            {
                m_unitInfo[unitNo].x = m_field_max_width - 270;
            }
            if (m_unitInfo[unitNo].revix <= 0)
            {
                m_unitInfo[unitNo].revix = 0;
            }
            else if (m_unitInfo[unitNo].revix >= m_field_max_width - 270)
            {
                m_unitInfo[unitNo].revix = m_field_max_width - 270;
            }
            if (m_unitInfo[unitNo].allyx <= 0)
            {
                m_unitInfo[unitNo].allyx = 0;
            }
            else if (m_unitInfo[unitNo].allyx >= m_field_max_width - 270)
            {
                m_unitInfo[unitNo].allyx = m_field_max_width - 270;
            }
        }
        else
        {
            if (m_unitInfo[unitNo].x <= 270)
            {
                m_unitInfo[unitNo].x = 270;
            }
            else if (m_unitInfo[unitNo].x >= m_field_max_width)
            {
                m_unitInfo[unitNo].x = m_field_max_width;
            }
            if (m_unitInfo[unitNo].revix <= 270)
            {
                m_unitInfo[unitNo].revix = 270;
            }
            else if (m_unitInfo[unitNo].revix >= m_field_max_width)
            {
                m_unitInfo[unitNo].revix = m_field_max_width;
            }
            if (m_unitInfo[unitNo].allyx <= 270)
            {
                m_unitInfo[unitNo].allyx = 270;
            }
            else if (m_unitInfo[unitNo].allyx >= m_field_max_width)
            {
                m_unitInfo[unitNo].allyx = m_field_max_width;
            }
        }
        // calcStop is recomputed only after all movement, so a stop that starts now first takes
        // effect on the next call.
        AdaptationStopExec(unitNo);
    }

    /// <summary>
    /// Rebuilds calcStop from false on each call. It becomes true when bomdraNow's step is not
    /// NONE, when this unit is in ESC or SKILL phase, or when GetSetMustPanelOff is true and any
    /// unit is in SKILL phase. Every check only sets true, so their order does not change the
    /// outcome.
    /// </summary>
    private void AdaptationStopExec(int unitNo)
    {
        m_unitInfo[unitNo].calcStop = false;
        // While that invoked skill step is active, both attack queues are emptied and this unit's
        // attack flag, phase and step are reset. The queues are shared, so they are cleared again
        // for every unit processed during that step.
        if (m_skill.bomdraNow.step != BattleSkill.InvoSkill.EInvoSkillStep.NONE)
        {
            m_unitInfo[unitNo].calcStop = true;
            m_atkQueRane1.Clear();
            m_atkQueRane2.Clear();
            m_unitInfo[unitNo].atkFlag = false;
            m_unitInfo[unitNo].tatePhase = BattleMotion.EBattlePhase.NONE;
            m_unitInfo[unitNo].tateStep = BattleMotion.EMotionStep.NONE;
        }
        if (m_unitInfo[unitNo].tatePhase == BattleMotion.EBattlePhase.ESC)
        {
            m_unitInfo[unitNo].calcStop = true;
        }
        bool flag = false;
        // The scan over all units runs only while GetSetMustPanelOff is true. In that state, one
        // unit in SKILL phase anywhere on either side stops this unit too.
        if (m_btlMain.Disp2D.GetSetMustPanelOff())
        {
            for (int i = 0; i < m_unitInfo.Length; i++)
            {
                if (m_unitInfo[i].tatePhase == BattleMotion.EBattlePhase.SKILL)
                {
                    flag = true;
                }
            }
        }
        if (m_unitInfo[unitNo].tatePhase == BattleMotion.EBattlePhase.SKILL)
        {
            m_unitInfo[unitNo].calcStop = true;
        }
        if (flag)
        {
            m_unitInfo[unitNo].calcStop = true;
        }
    }

    /// <summary>
    /// Repositions a unit relative to live (goFlag) opponents that are a BOSS or share its rane.
    /// The first pass asks whether any such opponent is found behind the unit: for SIDE_A, x
    /// greater than the opponent's; for the other side, smaller. Only then does the second pass
    /// move the unit.
    /// </summary>
    private void KnockBackStopper(int unitNo)
    {
        bool flag = false;
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            if (m_unitInfo[i].goFlag)
            {
                if (m_unitInfo[unitNo].side != m_unitInfo[i].side)
                {
                    bool flag2 = false;
                    // Boss opponents count whatever their rane, and ordinary opponents count only
                    // in the same rane. Both passes use this same qualifying test.
                    if (m_unitInfo[i].kind == EWeaponKind.BOSS)
                    {
                        flag2 = true;
                    }
                    if (m_unitInfo[unitNo].rane == m_unitInfo[i].rane)
                    {
                        flag2 = true;
                    }
                    if (flag2)
                    {
                        if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                        {
                            if (m_unitInfo[unitNo].x > m_unitInfo[i].x)
                            {
                                flag = true;
                                break;
                            }
                        }
                        else if (m_unitInfo[unitNo].x < m_unitInfo[i].x)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
        }
        // The second pass sets x from qualifying opponents with orderNo 0, or for a BOSS orderNo
        // or orderNo2 0. A boss always puts the unit at 50 below its x. An ordinary SIDE_A
        // opponent puts it at 50 above, and an ordinary other-side opponent at 50 below. The loop
        // does not break, so the last match wins. Example: a SIDE_A unit at 820 and an opponent at
        // 800 in the same rane give x 750.
        if (flag)
        {
            for (int j = 0; j < m_unitInfo.Length; j++)
            {
                if (m_unitInfo[j].goFlag)
                {
                    if (m_unitInfo[unitNo].side != m_unitInfo[j].side)
                    {
                        bool flag3 = false;
                        if (m_unitInfo[j].kind == EWeaponKind.BOSS)
                        {
                            flag3 = true;
                        }
                        if (m_unitInfo[unitNo].rane == m_unitInfo[j].rane)
                        {
                            flag3 = true;
                        }
                        if (flag3)
                        {
                            if (m_unitInfo[j].kind == EWeaponKind.BOSS)
                            {
                                if (m_unitInfo[j].orderNo == 0 || m_unitInfo[j].orderNo2 == 0)
                                {
                                    m_unitInfo[unitNo].x = m_unitInfo[j].x - 50;
                                }
                            }
                            else if (m_unitInfo[j].orderNo == 0)
                            {
                                if (m_unitInfo[j].side == eTeamSide.SIDE_A)
                                {
                                    m_unitInfo[unitNo].x = m_unitInfo[j].x + 50;
                                }
                                else
                                {
                                    m_unitInfo[unitNo].x = m_unitInfo[j].x - 50;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Two-stage death handling for one unit. The first block runs once, on the call where life is
    /// at or below zero while goFlag is still set, because it clears goFlag. The second block runs
    /// on any call where tateStep is DEATH_END: it resets the unit, hides its model and decides its
    /// respawn queue.
    /// </summary>
    private void DestroyExec(int unitNo)
    {
        if (m_unitInfo[unitNo].life <= 0 && m_unitInfo[unitNo].goFlag)
        {
            // goFlag is cleared first, which makes this block one-shot and drops the unit from
            // goFlag scans such as KnockBackStopper. The model's speed is set back to 1.
            m_unitInfo[unitNo].goFlag = false;
            m_unitInfo[unitNo].charModel.speed = 1f;
            SelectSkill(unitNo, true);
            // Kills are credited only when the unit did not die in ESC phase. Every other unit
            // whose vsId is this index and whose hitFlag is set gets killNum incremented and this
            // index appended to killUnit, so several attackers can share one kill.
            if (m_unitInfo[unitNo].tatePhase != BattleMotion.EBattlePhase.ESC)
            {
                for (int i = 0; i < m_unitInfo.Length; i++)
                {
                    if (i != unitNo)
                    {
                        if (m_unitInfo[i].vsId == unitNo && m_unitInfo[i].hitFlag)
                        {
                            m_unitInfo[i].killNum++;
                            m_unitInfo[i].killUnit.Add(unitNo);
                        }
                    }
                }
            }
            if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
            {
                m_tresure.AddUnitDeathCount();
            }
            if (m_unitInfo[unitNo].side == eTeamSide.SIDE_B)
            {
                m_tresure.AddEnemyDeathCount();
            }
            // If any unit on the same side, this one included, is in SKILL phase, this unit's rane
            // is stored in skillInDeath and skillInDeathFlag is set.
            for (int j = 0; j < m_unitInfo.Length; j++)
            {
                if (m_unitInfo[unitNo].side == m_unitInfo[j].side && m_unitInfo[j].tatePhase == BattleMotion.EBattlePhase.SKILL)
                {
                    m_unitInfo[unitNo].skillInDeath = m_unitInfo[unitNo].rane;
                    m_unitInfo[unitNo].skillInDeathFlag = true;
                }
            }
            // Drop icons apply only to SIDE_B units outside arena mode. Because of the && order,
            // SetEnemyKillId is called only for those units, and the switch runs only when it
            // returns true. dropItemId -1 or any value outside 0..3 shows nothing, and 3 also
            // increments m_bonusCount.
            if (m_unitInfo[unitNo].side == eTeamSide.SIDE_B && !m_arenaFlag && SetEnemyKillId(m_unitInfo[unitNo].id))
            {
                switch (GetPlayerData(unitNo).dropItemId)
                {
                    case -1:
                        break;
                    case 0:
                        m_unitInfo[unitNo].charModel.SetItemIcon(BattleCharModel.EItemModelType.blue);
                        break;
                    case 1:
                        m_unitInfo[unitNo].charModel.SetItemIcon(BattleCharModel.EItemModelType.red);
                        break;
                    case 2:
                        m_unitInfo[unitNo].charModel.SetItemIcon(BattleCharModel.EItemModelType.green);
                        break;
                    case 3:
                        m_unitInfo[unitNo].charModel.SetItemIcon(BattleCharModel.EItemModelType.normal);
                        m_bonusCount++;
                        break;
                    default:
                        break;
                }
            }
            // Outside arena mode, SIDE_B units whose triggerTerms is neither 8 nor 12 are marked
            // notReturn. Those two values are the ones re-queued into m_respawnList[1] outside
            // arena below.
            if ((m_unitInfo[unitNo].side == eTeamSide.SIDE_B && !m_arenaFlag) && (GetPlayerData(unitNo).triggerTerms != 8 && GetPlayerData(unitNo).triggerTerms != 12))
            {
                m_unitInfo[unitNo].notReturn = true;
            }
            // If this unit is the one tracked by m_hitCharaNoB or m_hitCharaNoC, that slot's
            // current and old trigger values are reset to -1.
            if (m_hitCharaNoB == unitNo)
            {
                m_hitCharaTriggerB = -1L;
                m_hitCharaTriggerBOld = -1L;
            }
            if (m_hitCharaNoC == unitNo)
            {
                m_hitCharaTriggerC = -1L;
                m_hitCharaTriggerCOld = -1L;
            }
        }
        if (m_unitInfo[unitNo].tateStep == BattleMotion.EMotionStep.DEATH_END)
        {
            // A SIDE_A unit that reaches DEATH_END with a skill still set while GetSetMustPanelOff
            // is true ends the skill view and raises costHealingFlag and skillTimeFlag. Setting
            // skillNowNo to -1 keeps this from repeating.
            if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A && m_btlMain.Disp2D.GetSetMustPanelOff() && m_unitInfo[unitNo].skillNowNo != -1)
            {
                m_unitInfo[unitNo].skillNowNo = -1;
                m_btlMain.Disp2D.SetSkillViewMode_End();
                costHealingFlag = true;
                skillTimeFlag = true;
            }
            // Initialize receives the unit index, 1 and the field width. The model, HP bar and
            // moveDamageFlag are then switched off.
            m_unitInfo[unitNo].Initialize(unitNo, 1, m_field_max_width);
            m_unitInfo[unitNo].charModel.CharEnable = false;
            m_unitInfo[unitNo].charModel.HpBarModelEnable = false;
            m_unitInfo[unitNo].charModel.moveDamageFlag = false;
            // When an OBJECT unit dies outside arena mode, ids in m_respawnList[1] are dropped if
            // they belong to a unit with triggerTerms 11 and a triggerParam equal to this unit's
            // formationId. Matches are collected first and removed in a second loop, so the list
            // is not changed while it is being indexed. List.Remove deletes one occurrence per
            // call.
            if (!m_arenaFlag && m_unitInfo[unitNo].kind == EWeaponKind.OBJECT)
            {
                List<long> list = new List<long>();
                list.Clear();
                for (int k = 0; k < m_respawnList[1].Count; k++)
                {
                    for (int l = 0; l < m_unitInfo.Length; l++)
                    {
                        if (m_respawnList[1][k] == m_unitInfo[l].id && GetPlayerData(l).triggerTerms == 11 && GetPlayerData(l).triggerParam == GetPlayerData(unitNo).formationId)
                        {
                            list.Add(m_respawnList[1][k]);
                        }
                    }
                }
                for (int m = 0; m < list.Count; m++)
                {
                    m_respawnList[1].Remove(list[m]);
                }
            }
            // With regulation entry 13 set, queueing happens only for units with conditionFlag.
            // Otherwise the same rules run for every unit. SIDE_A ids go to list 0. Other ids go
            // to list 1 in arena mode, and outside arena only when triggerTerms is 8 or 12.
            if (m_regulation.GetRegData(13).m_flag)
            {
                if (m_unitInfo[unitNo].conditionFlag)
                {
                    if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
                    {
                        m_respawnList[0].Add(m_unitInfo[unitNo].id);
                    }
                    else if (!m_arenaFlag)
                    {
                        if (GetPlayerData(unitNo).triggerTerms == 8 || GetPlayerData(unitNo).triggerTerms == 12)
                        {
                            m_respawnList[1].Add(m_unitInfo[unitNo].id);
                        }
                    }
                    else
                    {
                        m_respawnList[1].Add(m_unitInfo[unitNo].id);
                    }
                }
            }
            else if (m_unitInfo[unitNo].side == eTeamSide.SIDE_A)
            {
                m_respawnList[0].Add(m_unitInfo[unitNo].id);
            }
            else if (!m_arenaFlag)
            {
                if (GetPlayerData(unitNo).triggerTerms == 8 || GetPlayerData(unitNo).triggerTerms == 12)
                {
                    m_respawnList[1].Add(m_unitInfo[unitNo].id);
                }
            }
            else
            {
                m_respawnList[1].Add(m_unitInfo[unitNo].id);
            }
            // SetSkillClearEndless runs for every unit reaching DEATH_END, whichever respawn list
            // it joined or none.
            m_unitInfo[unitNo].skillManeger.SetSkillClearEndless();
        }
    }

    /// <summary>
    /// Returns true when unit has a KIND_KILLER entry that fits target's weapon. The entry can
    /// match parameter 11, or 20 plus parameter 2, or one of codes 34 to 38 paired with a
    /// parameter-2 sum of 20, 21, 22, 23 or 25. Any match sets true, and no later check resets it.
    /// </summary>
    public bool KillerAtkJudg(BattleUnitInfo unit, BattleUnitInfo target)
    {
        bool result = false;
        if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KIND_KILLER))
        {
            // In arena mode with regulation 31 set, a target whose parameter 11 is 1 is excluded
            // from the parameter-11 check only. The parameter-2 checks below can still return
            // true.
            if (m_arenaFlag)
            {
                if (m_regulation.GetRegData(31).m_flag)
                {
                    if (ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11) == 1)
                    {
                        result = false;
                    }
                    else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_KILLER))
                    {
                        result = true;
                    }
                }
                else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_KILLER))
                {
                    result = true;
                }
            }
            else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_KILLER))
            {
                result = true;
            }
            // Example: parameter 2 equal to 1 gives code 21, which is matched by a killer entry 21
            // or by entry 35.
            if (unit.skillManeger.CheckSkillKiller(20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2), eSkillEfficacy.KIND_KILLER))
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(34, eSkillEfficacy.KIND_KILLER) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 20)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(35, eSkillEfficacy.KIND_KILLER) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 21)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(36, eSkillEfficacy.KIND_KILLER) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 22)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(37, eSkillEfficacy.KIND_KILLER) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 23)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(38, eSkillEfficacy.KIND_KILLER) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 25)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Writes the killer bonus into m_killerPer, which is reset to 0 on every call. With a target,
    /// the parameter-11 entry assigns a base value. A support bonus is then added for parameter-11
    /// values 1 to 4 unless it is disabled, and the parameter-2 entries are added last.
    /// </summary>
    public void KillerAtkAmp(BattleUnitInfo unit, BattleUnitInfo target = null)
    {
        this.m_killerPer = 0;
        if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KIND_KILLER))
        {
            if (target == null)
            {
                // With no target only killer code 7 is read, and its value replaces m_killerPer
                // rather than adding to it.
                if (unit.skillManeger.CheckSkillKiller(7, eSkillEfficacy.KIND_KILLER))
                {
                    this.m_killerPer = unit.skillManeger.GetSkillKillerData(7, eSkillEfficacy.KIND_KILLER);
                }
            }
            else
            {
                bool flag = true;
                // 0x1f is 31, the regulation tested in KillerAtkJudg. In arena mode with it set, a
                // parameter-11 value of 1 clears flag. That blocks both the parameter-11 killer
                // entry and the value-1 support bonus below.
                if (this.m_arenaFlag)
                {
                    if (this.m_regulation.GetRegData(0x1f).m_flag)
                    {
                        if (ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11) == 1)
                        {
                            flag = false;
                            this.m_killerPer = 0;
                        }
                        else
                        {
                            flag = true;
                        }
                    }
                    else
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
                // The parameter-11 entry assigns m_killerPer, and every later step adds to that
                // value.
                if (flag && unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_KILLER))
                {
                    this.m_killerPer = unit.skillManeger.GetSkillKillerData(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_KILLER);
                }
                bool flag2 = false;
                // 0x1a is 26. In arena mode, regulation 26 being set or setting [1][1] being 0
                // skips all four support bonuses. Outside arena mode they are always considered.
                if ((this.m_arenaFlag && this.m_regulation.GetRegData(0x1a).m_flag) || (this.m_arenaFlag && (OtherSettingsData.m_SettingParams[1][1] == 0)))
                {
                    flag2 = true;
                }
                if (!flag2)
                {
                    if (flag && (ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11) == 1))
                    {
                        int num = 0;
                        // The support value comes from the user's VsHuman support for SIDE_A, and
                        // from ArenaEnSupportPrm[4] otherwise. It is capped at setting [15][1] and
                        // then scaled twice by percentages, with integer truncation. Example:
                        // support 30, cap 50, [9][1] 40 and [19][0] 50 give 30*40/100 = 12, then
                        // 12*50/100 = 6 added.
                        if (unit.side == eTeamSide.SIDE_A)
                        {
                            num = (int) ComUser.GetSupportData(ParamSupport.Type.VsHuman).m_Value;
                        }
                        else
                        {
                            num = ComBattle.ArenaEnSupportPrm[4];
                        }
                        if (num >= OtherSettingsData.m_SettingParams[15][1])
                        {
                            num = OtherSettingsData.m_SettingParams[15][1];
                        }
                        int num2 = (num * OtherSettingsData.m_SettingParams[9][1]) / 100;
                        num2 = (num2 * OtherSettingsData.m_SettingParams[0x13][0]) / 100;
                        this.m_killerPer += num2;
                    }
                    // Parameter-11 values 2, 3 and 4 repeat the calculation with VsDragon, VsBeast
                    // and VsInsect support, enemy indices 5, 6 and 7, and scales [9][2], [10][0]
                    // and [10][1]. Parameter 11 has one value, so at most one of the four blocks
                    // adds.
                    if (ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11) == 2)
                    {
                        int num3 = 0;
                        if (unit.side == eTeamSide.SIDE_A)
                        {
                            num3 = (int) ComUser.GetSupportData(ParamSupport.Type.VsDragon).m_Value;
                        }
                        else
                        {
                            num3 = ComBattle.ArenaEnSupportPrm[5];
                        }
                        if (num3 >= OtherSettingsData.m_SettingParams[15][1])
                        {
                            num3 = OtherSettingsData.m_SettingParams[15][1];
                        }
                        int num4 = (num3 * OtherSettingsData.m_SettingParams[9][2]) / 100;
                        num4 = (num4 * OtherSettingsData.m_SettingParams[0x13][0]) / 100;
                        this.m_killerPer += num4;
                    }
                    if (ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11) == 3)
                    {
                        int num5 = 0;
                        if (unit.side == eTeamSide.SIDE_A)
                        {
                            num5 = (int) ComUser.GetSupportData(ParamSupport.Type.VsBeast).m_Value;
                        }
                        else
                        {
                            num5 = ComBattle.ArenaEnSupportPrm[6];
                        }
                        if (num5 >= OtherSettingsData.m_SettingParams[15][1])
                        {
                            num5 = OtherSettingsData.m_SettingParams[15][1];
                        }
                        int num6 = (num5 * OtherSettingsData.m_SettingParams[10][0]) / 100;
                        num6 = (num6 * OtherSettingsData.m_SettingParams[0x13][0]) / 100;
                        this.m_killerPer += num6;
                    }
                    if (ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11) == 4)
                    {
                        int num7 = 0;
                        if (unit.side == eTeamSide.SIDE_A)
                        {
                            num7 = (int) ComUser.GetSupportData(ParamSupport.Type.VsInsect).m_Value;
                        }
                        else
                        {
                            num7 = ComBattle.ArenaEnSupportPrm[7];
                        }
                        if (num7 >= OtherSettingsData.m_SettingParams[15][1])
                        {
                            num7 = OtherSettingsData.m_SettingParams[15][1];
                        }
                        int num8 = (num7 * OtherSettingsData.m_SettingParams[10][1]) / 100;
                        num8 = (num8 * OtherSettingsData.m_SettingParams[0x13][0]) / 100;
                        this.m_killerPer += num8;
                    }
                }
                // Parameter-2 entries add on top: the direct code 20 plus parameter 2, and codes
                // 0x22 to 0x26 (34 to 38) for sums 20, 21, 22, 23 and 25. Example: parameter 2
                // equal to 0 lets both code 20 and code 34 add their values.
                if (unit.skillManeger.CheckSkillKiller(20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2), eSkillEfficacy.KIND_KILLER))
                {
                    this.m_killerPer += unit.skillManeger.GetSkillKillerData(20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2), eSkillEfficacy.KIND_KILLER);
                }
                if (unit.skillManeger.CheckSkillKiller(0x22, eSkillEfficacy.KIND_KILLER) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 20))
                {
                    this.m_killerPer += unit.skillManeger.GetSkillKillerData(0x22, eSkillEfficacy.KIND_KILLER);
                }
                if (unit.skillManeger.CheckSkillKiller(0x23, eSkillEfficacy.KIND_KILLER) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x15))
                {
                    this.m_killerPer += unit.skillManeger.GetSkillKillerData(0x23, eSkillEfficacy.KIND_KILLER);
                }
                if (unit.skillManeger.CheckSkillKiller(0x24, eSkillEfficacy.KIND_KILLER) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x16))
                {
                    this.m_killerPer += unit.skillManeger.GetSkillKillerData(0x24, eSkillEfficacy.KIND_KILLER);
                }
                if (unit.skillManeger.CheckSkillKiller(0x25, eSkillEfficacy.KIND_KILLER) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x17))
                {
                    this.m_killerPer += unit.skillManeger.GetSkillKillerData(0x25, eSkillEfficacy.KIND_KILLER);
                }
                if (unit.skillManeger.CheckSkillKiller(0x26, eSkillEfficacy.KIND_KILLER) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x19))
                {
                    this.m_killerPer += unit.skillManeger.GetSkillKillerData(0x26, eSkillEfficacy.KIND_KILLER);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors KillerAtkJudg for KIND_RESIST. It returns true when unit holds a resist entry for
    /// the target weapon's parameter 11, for 20 plus its parameter 2, or for one of 34 to 38 with
    /// the matching sum. The same arena regulation 31 exclusion of parameter-11 value 1 applies.
    /// </summary>
    public bool ResistAtkJudg(BattleUnitInfo unit, BattleUnitInfo target)
    {
        bool result = false;
        if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KIND_RESIST))
        {
            if (m_arenaFlag)
            {
                if (m_regulation.GetRegData(31).m_flag)
                {
                    if (ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11) == 1)
                    {
                        result = false;
                    }
                    else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST))
                    {
                        result = true;
                    }
                }
                else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST))
                {
                    result = true;
                }
            }
            else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST))
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2), eSkillEfficacy.KIND_RESIST))
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(34, eSkillEfficacy.KIND_RESIST) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 20)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(35, eSkillEfficacy.KIND_RESIST) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 21)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(36, eSkillEfficacy.KIND_RESIST) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 22)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(37, eSkillEfficacy.KIND_RESIST) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 23)
            {
                result = true;
            }
            if (unit.skillManeger.CheckSkillKiller(38, eSkillEfficacy.KIND_RESIST) && 20 + ParamCommon.GetWeaponFromWeaponId(GetPlayerData(target.id).weaponId).GetParam(2) == 25)
            {
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Writes m_resistPer, reset to 0 on every call. It works like KillerAtkAmp but has no
    /// null-target case and no support bonuses: the parameter-11 entry assigns and the parameter-2
    /// entries add. When unit has KIND_RESIST, target.id is read, so a null target throws.
    /// </summary>
    public void ResistAtkAmp(BattleUnitInfo unit, BattleUnitInfo target)
    {
        this.m_resistPer = 0;
        if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KIND_RESIST))
        {
            if (this.m_arenaFlag)
            {
                if (this.m_regulation.GetRegData(0x1f).m_flag)
                {
                    // In arena mode with regulation 31 set, parameter-11 value 1 leaves the base
                    // at 0, but the parameter-2 entries below can still add.
                    if (ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11) == 1)
                    {
                        this.m_resistPer = 0;
                    }
                    else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST))
                    {
                        this.m_resistPer = unit.skillManeger.GetSkillKillerData(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST);
                    }
                }
                else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST))
                {
                    this.m_resistPer = unit.skillManeger.GetSkillKillerData(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST);
                }
            }
            else if (unit.skillManeger.CheckSkillKiller(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST))
            {
                this.m_resistPer = unit.skillManeger.GetSkillKillerData(ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(11), eSkillEfficacy.KIND_RESIST);
            }
            // Example: resist entries 22 worth 10 and 36 worth 5 against a target whose parameter
            // 2 is 2 add 10 + 5 = 15 on top of any parameter-11 value.
            if (unit.skillManeger.CheckSkillKiller(20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2), eSkillEfficacy.KIND_RESIST))
            {
                this.m_resistPer += unit.skillManeger.GetSkillKillerData(20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2), eSkillEfficacy.KIND_RESIST);
            }
            if (unit.skillManeger.CheckSkillKiller(0x22, eSkillEfficacy.KIND_RESIST) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 20))
            {
                this.m_resistPer += unit.skillManeger.GetSkillKillerData(0x22, eSkillEfficacy.KIND_RESIST);
            }
            if (unit.skillManeger.CheckSkillKiller(0x23, eSkillEfficacy.KIND_RESIST) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x15))
            {
                this.m_resistPer += unit.skillManeger.GetSkillKillerData(0x23, eSkillEfficacy.KIND_RESIST);
            }
            if (unit.skillManeger.CheckSkillKiller(0x24, eSkillEfficacy.KIND_RESIST) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x16))
            {
                this.m_resistPer += unit.skillManeger.GetSkillKillerData(0x24, eSkillEfficacy.KIND_RESIST);
            }
            if (unit.skillManeger.CheckSkillKiller(0x25, eSkillEfficacy.KIND_RESIST) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x17))
            {
                this.m_resistPer += unit.skillManeger.GetSkillKillerData(0x25, eSkillEfficacy.KIND_RESIST);
            }
            if (unit.skillManeger.CheckSkillKiller(0x26, eSkillEfficacy.KIND_RESIST) && ((20 + ParamCommon.GetWeaponFromWeaponId(this.GetPlayerData(target.id).weaponId).GetParam(2)) == 0x19))
            {
                this.m_resistPer += unit.skillManeger.GetSkillKillerData(0x26, eSkillEfficacy.KIND_RESIST);
            }
        }
    }
}
