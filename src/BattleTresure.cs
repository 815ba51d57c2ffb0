/// <summary>
/// Tracks battle statistics and tests them against up to four condition rows in
/// btlMain.TresureData, reporting each row that passes to Disp2D.SetSpecialTreasure by its row
/// index. Each row holds a condition code in column 0 and a threshold or id in column 1, and is
/// skipped when column 2 is 1. Outside callers feed the counters and latched flags through the Add
/// and FlagOn methods. ChkTresureUpdate then refreshes the time, HP and damage snapshots from
/// BattleCalc and checks the rows. Most codes are tested only when end_check is true, but codes 33
/// and 34 are tested on every update. TresureParamReset clears all state and runs from the
/// constructor.
/// </summary>
public class BattleTresure
{
    /// <summary>
    /// Shared source of game state, HP, damage totals, the speed-up flag and btlMain, whose
    /// TresureData rows and Disp2D are read on every check.
    /// </summary>
    private BattleCalc m_calc;
    /// <summary>
    /// Counts ticks only while GameState is UPDATE, adding 3 per tick under speed-up and 1
    /// otherwise; conditions compare it after dividing by 30.
    /// </summary>
    private int m_game_time;
    /// <summary>
    /// Integer percentages that truncate, so 999 of 1000 HP gives 99, not 100.
    /// </summary>
    private int m_touch_a_hp_per;
    private int m_touch_b_hp_per;
    /// <summary>
    /// Grows, with the same 3-or-1 step, on every update where side 1's HP equals its max, whatever
    /// the game state; it stops while HP is below max and resumes if HP returns to max.
    /// </summary>
    private int m_touch_attack_time;
    /// <summary>
    /// True when side 1's HP was below its max at the latest update; it gates condition codes 33
    /// and 34.
    /// </summary>
    private bool m_touch_attack_flag;
    /// <summary>
    /// Snapshots of BattleCalc's damage totals, cast to int so any fraction is truncated toward
    /// zero.
    /// </summary>
    private int m_total_damage_a;
    private int m_total_damage_b;
    private int m_skill_count;
    private int m_unit_death_count;
    private int m_unit_kill_count;
    private int m_bomdora_count;
    /// <summary>
    /// These four flags latch: once set they stay true until TresureParamReset.
    /// </summary>
    private bool m_skill_victory;
    private bool m_team_weapon_kind;
    private bool m_team_weapon_id;
    private bool m_team_unit_id;

    public BattleTresure(BattleCalc calc)
    {
        m_calc = calc;
        TresureParamReset();
    }

    public void AddSkillCount()
    {
        m_skill_count++;
    }

    public void AddUnitDeathCount()
    {
        m_unit_death_count++;
    }

    public void AddEnemyDeathCount()
    {
        m_unit_kill_count++;
    }

    public void AddBomdoraCount()
    {
        m_bomdora_count++;
    }

    public void SkillVictoryFlagOn()
    {
        m_skill_victory = true;
    }

    /// <summary>
    /// Latches m_team_weapon_kind if any of the four rows has code 47 with column 1 equal to kind;
    /// for example, a row of {47, 3} matches kind 3 but not kind 4. Once the flag is set, later
    /// calls return at once.
    /// </summary>
    public void TeamWeaponKindFlagOn(int kind)
    {
        if (m_team_weapon_kind)
        {
            return;
        }
        for(int i = 0; i < 4; i++)
        {
            if (m_calc.btlMain.TresureData[i][0] != 47 || m_calc.btlMain.TresureData[i][1] != kind)
            {
                continue;
            }
            m_team_weapon_kind = true;
        }
    }

    /// <summary>
    /// Same scan as TeamWeaponKindFlagOn but for code 48, comparing column 1 with id.
    /// </summary>
    public void TeamWeaponIdFlagOn(int id)
    {
        if (m_team_weapon_id)
        {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            if (m_calc.btlMain.TresureData[i][0] != 48 || m_calc.btlMain.TresureData[i][1] != id)
            {
                continue;
            }
            m_team_weapon_id = true;
        }
    }

    /// <summary>
    /// Same scan for code 49, comparing column 1 with id.
    /// </summary>
    public void TeamUnitIdFlagOn(int id)
    {
        if (m_team_unit_id)
        {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            if (m_calc.btlMain.TresureData[i][0] != 49 || m_calc.btlMain.TresureData[i][1] != id)
            {
                continue;
            }
            m_team_unit_id = true;
        }
    }

    /// <summary>
    /// Zeroes every counter and snapshot and clears every flag, so calling it between battles keeps
    /// one battle's totals from carrying over into the next.
    /// </summary>
    public void TresureParamReset()
    {
        m_game_time = 0;
        m_touch_a_hp_per = 0;
        m_touch_b_hp_per = 0;
        m_touch_attack_time = 0;
        m_touch_attack_flag = false;
        m_total_damage_a = 0;
        m_total_damage_b = 0;
        m_skill_count = 0;
        m_unit_death_count = 0;
        m_unit_kill_count = 0;
        m_bomdora_count = 0;
        m_skill_victory = false;
        m_team_weapon_kind = false;
        m_team_weapon_id = false;
        m_team_unit_id = false;
    }

    /// <summary>
    /// The parameter refresh runs first, so the rows are tested against this update's time, HP and
    /// damage rather than the previous update's values.
    /// </summary>
    public void ChkTresureUpdate(bool end_check = false)
    {
        ChkTresureParam();
        ChkTresureTerms(end_check);
    }

    private void ChkTresureParam()
    {
        if (m_calc.GameState == BattleCalc.EStateType.UPDATE)
        {
            if (m_calc.gameSpeedUpFlag)
            {
                m_game_time += 3;
            }
            else
            {
                m_game_time++;
            }
        }
        // Example: an HP of 750 with a max of 1000 gives 750 * 100 / 1000 = 75.
        m_touch_a_hp_per = (m_calc.GetImperialHp(0) * 100) / m_calc.GetImperialMaxHp(0);
        m_touch_b_hp_per = (m_calc.GetImperialHp(1) * 100) / m_calc.GetImperialMaxHp(1);
        // Side 1 at full HP keeps the timer running and clears the flag; any HP below max sets the
        // flag and leaves the timer where it stopped.
        if (m_calc.GetImperialHp(1) == m_calc.GetImperialMaxHp(1))
        {
            if (m_calc.gameSpeedUpFlag)
            {
                m_touch_attack_time += 3;
            }
            else
            {
                m_touch_attack_time++;
            }
            m_touch_attack_flag = false;
        }
        else
        {
            m_touch_attack_flag = true;
        }
        m_total_damage_a = (int)m_calc.totalDamage;
        m_total_damage_b = (int)m_calc.enemyTotalDamage;
    }

    /// <summary>
    /// Goes through the four rows in order and calls SetSpecialTreasure(i) for each row whose
    /// code's test passes on this call. Nothing here marks a row as done, so a row can pass again
    /// on a later call unless its column 2 has become 1.
    /// </summary>
    private void ChkTresureTerms(bool end_check)
    {
        for(int i = 0; i < 4; i++)
        {
            // A row whose column 2 is 1 is skipped for every code.
            if (m_calc.btlMain.TresureData[i][2] == 1)
            {
                continue;
            }
            // Inside this switch, continue moves to the next row, while break leaves the switch;
            // in both cases nothing is reported for the current row.
            switch(m_calc.btlMain.TresureData[i][0])
            {
                case 29:
                    if (!end_check)
                    {
                        continue;
                    }
                    // Example: 900 ticks give 900 / 30 = 30, so a threshold of 30 passes this test
                    // and a threshold of 31 does not.
                    if (m_calc.btlMain.TresureData[i][1] <= (float)m_game_time / 30f)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 30:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= (float)m_game_time / 30f)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 31:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] <= m_touch_a_hp_per)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 32:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= m_touch_a_hp_per)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 33:
                    // Unlike the other codes, this one does not wait for end_check. It is tested
                    // on each update where side 1 has lost HP, using the timer value frozen when
                    // HP first dropped below max.
                    if (!m_touch_attack_flag)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] <= (float)m_touch_attack_time / 30f)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 34:
                    if (!m_touch_attack_flag)
                    {
                        continue;
                    }
                    // Example: a timer of 150 ticks gives 5, so any threshold of 5 or more passes.
                    if (m_calc.btlMain.TresureData[i][1] >= (float)m_touch_attack_time / 30f)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 35:
                    if (!end_check)
                    {
                        continue;
                    }
                    // Codes 35 to 44 pair up: the odd code passes when the statistic is at least
                    // column 1, and the even code passes when it is at most column 1.
                    if (m_calc.btlMain.TresureData[i][1] <= m_total_damage_b)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 36:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= m_total_damage_b)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 37:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] <= m_total_damage_a)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 38:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= m_total_damage_a)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 39:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] <= m_skill_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 40:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= m_skill_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 41:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] <= m_unit_death_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 42:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= m_unit_death_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 43:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] <= m_unit_kill_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 44:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_calc.btlMain.TresureData[i][1] >= m_unit_kill_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 45:
                    if (!end_check)
                    {
                        continue;
                    }
                    // The count passes when it is at most column 1, so with a threshold of 0 the
                    // row passes only if AddBomdoraCount was never called.
                    if (m_calc.btlMain.TresureData[i][1] >= m_bomdora_count)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 46:
                    if (!end_check)
                    {
                        continue;
                    }
                    // Codes 46 to 49 test a latched flag instead of a threshold, so column 1 is
                    // not read here.
                    if (m_skill_victory)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 47:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_team_weapon_kind)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 48:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_team_weapon_id)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                case 49:
                    if (!end_check)
                    {
                        continue;
                    }
                    if (m_team_unit_id)
                    {
                        m_calc.btlMain.Disp2D.SetSpecialTreasure(i);
                    }
                    break;
                // Codes 50 to 58 leave the switch with no report, and any code not listed here
                // falls through with no effect as well.
                case 50:
                    break;
                case 51:
                    break;
                case 52:
                    break;
                case 53:
                    break;
                case 54:
                    break;
                case 55:
                    break;
                case 56:
                    break;
                case 57:
                    break;
                case 58:
                    break;
            }
        }
    }
}
