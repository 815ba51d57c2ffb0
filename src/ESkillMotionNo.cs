/*
 * Skill motion numbers: STRIKER is 0, then five entries for each CB group in declaration order, so
 * SKILL_CB01_01 is 1, SKILL_CB06_05 is 25 and MAX is 26.
 */
using UnityEngine;

/// <summary>
/// スキルのモーション番号.
/// </summary>
public enum ESkillMotionNo
{
    STRIKER = 0,
    SKILL_CB01_01,
    SKILL_CB01_02,
    SKILL_CB01_03,
    SKILL_CB01_04,
    SKILL_CB01_05,
    SKILL_CB02_01,
    SKILL_CB02_02,
    SKILL_CB02_03,
    SKILL_CB02_04,
    SKILL_CB02_05,
    SKILL_CB03_01,
    SKILL_CB03_02,
    SKILL_CB03_03,
    SKILL_CB03_04,
    SKILL_CB03_05,
    SKILL_CB04_01,
    SKILL_CB04_02,
    SKILL_CB04_03,
    SKILL_CB04_04,
    SKILL_CB04_05,
    SKILL_CB06_01,
    SKILL_CB06_02,
    SKILL_CB06_03,
    SKILL_CB06_04,
    SKILL_CB06_05,
	MAX
}
