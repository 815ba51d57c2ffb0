/*
 * Stores one weapon's master data as a flat int array indexed by the constants below, plus a name
 * and short name, and derives level- and rank-scaled stats from it using shared tables in
 * ParamCommon. Before any stat getter runs, SetParam must fill KIND, RARITY and the stat columns,
 * because each getter indexes the tables with KIND and RARITY. Static helpers then add facility
 * and support bonuses to a unit's stats. Other helpers fold stats, skill power and support power
 * into unit and team power scores, weighted by OtherSettingsData.m_SettingParams.
 * GetPowerValue_Unit takes the skill power value that GetPowerValue_Skill produces, and
 * GetPowerValue_Team calls GetPowerValue_Unit per unit and takes the support power value that
 * GetPowerValue_Support produces.
 */
using UnityEngine;

// 武器パラメータ
public class ParamWeapon {
	// レベル MAX 99
	public const int LEVEL_DEF_MAX = 99;
	/// <summary>
	/// The stat getters split levels into three brackets: up to LEVEL_LIMIT1 (99), up to
	/// LEVEL_LIMIT2 (150), and anything above. Each bracket reads its own pair of per-weapon values
	/// and its own columns of the rarity table.
	/// </summary>
	public const int LEVEL_LIMIT1 = 99;
	public const int LEVEL_LIMIT2 = 150;
	public const int LEVEL_LIMIT3 = 200;
	public const int LEVEL_LIMIT_MAX = 200;
	
	/// <summary>
	/// Each constant is a slot index into m_Param, so the values run contiguously from 0 to 64.
	/// Adding a slot means shifting the later indices and raising PARAM_ITEM_NUM to match.
	/// </summary>
	public const int WEAPON_ID = 0;
	public const int WEAPON_NO = 1;
	public const int KIND = 2;
	public const int RARITY = 3;
	public const int SPIRIT_CHK_NO = 4;
	public const int SPIRIT_NO = 5;
	public const int MODEL_MAIN_NO = 6;
	public const int MODEL_SUB_NO = 7;
	public const int SELL_PRICE = 8;
	public const int LEVEL = 9;
	public const int CHARA_KIND = 10;
	public const int ELEMENTAL = 11;
	public const int LIFE_LOW = 12;
	public const int LIFE_HIGH = 13;
	public const int LIFE_HIGH_150 = 14;
	public const int LIFE_HIGH_200 = 15;
	public const int ATK_LOW = 16;
	public const int ATK_HIGH = 17;
	public const int ATK_HIGH_150 = 18;
	public const int ATK_HIGH_200 = 19;
	public const int DEF_LOW = 20;
	public const int DEF_HIGH = 21;
	public const int DEF_HIGH_150 = 22;
	public const int DEF_HIGH_200 = 23;
	public const int MAG_ATK_LOW = 24;
	public const int MAG_ATK_HIGH = 25;
	public const int MAG_ATK_HIGH_150 = 26;
	public const int MAG_ATK_HIGH_200 = 27;
	public const int MAG_DEF_LOW = 28;
	public const int MAG_DEF_HIGH = 29;
	public const int MAG_DEF_HIGH_150 = 30;
	public const int MAG_DEF_HIGH_200 = 31;
	public const int WEIGHT = 32;
	public const int MOVE_SPEED = 33;
	public const int ATK_SPEED = 34;
	public const int ATK_RANGE = 35;
	public const int SALLY_COST = 36;
	public const int MOVE_ACTION = 37;
	public const int SKILL0_1 = 38;
	public const int SKILL0_2 = 39;
	public const int SKILL1_1 = 40;
	public const int SKILL1_2 = 41;
	public const int SKILL2_1 = 42;
	public const int SKILL2_2 = 43;
	public const int SKILL3_1 = 44;
	public const int SKILL3_2 = 45;
	public const int SKILL1_PRICE = 46;
	public const int ENH1_WEAPON_NO = 47;
	public const int ENH1_NEED_MONEY = 48;
	public const int ENH1_NEED_LEVEL = 49;
	public const int ENH1_ITEM1_NO = 50;
	public const int ENH1_ITEM1_NUM = 51;
	public const int ENH1_ITEM2_NO = 52;
	public const int ENH1_ITEM2_NUM = 53;
	public const int ENH1_ITEM3_NO = 54;
	public const int ENH1_ITEM3_NUM = 55;
	public const int ENH2_WEAPON_NO = 56;
	public const int ENH2_NEED_MONEY = 57;
	public const int ENH2_NEED_LEVEL = 58;
	public const int ENH2_ITEM1_NO = 59;
	public const int ENH2_ITEM1_NUM = 60;
	public const int ENH2_ITEM2_NO = 61;
	public const int ENH2_ITEM2_NUM = 62;
	public const int ENH2_ITEM3_NO = 63;
	public const int ENH2_ITEM3_NUM = 64;
	/// <summary>
	/// Total slot count and the length of m_Param; any index at or above it throws
	/// IndexOutOfRangeException in GetParam and SetParam.
	/// </summary>
	public const int PARAM_ITEM_NUM = 65;

	/// <summary>
	/// Shares index 44 with SKILL3_1 and PASS_SKILL3_1, so all three names read and write the same
	/// slot.
	/// </summary>
	public const int ATC_SKILL			= 44;

	/// <summary>
	/// These PASS_SKILL names are second names for SKILL0_1 through SKILL3_2 (indices 38 to 45) and
	/// address the same storage.
	/// </summary>
	public const int PASS_SKILL0_1		= 38;
	public const int PASS_SKILL0_2		= 39;
	public const int PASS_SKILL1_1		= 40;
	public const int PASS_SKILL1_2		= 41;
	public const int PASS_SKILL2_1		= 42;
	public const int PASS_SKILL2_2		= 43;
	public const int PASS_SKILL3_1		= 44;
	public const int PASS_SKILL3_2		= 45;

	// 並び替えの種類
	public enum eSORT {
		RARE_UP, RARE_DOWN, LEVEL_UP, LEVEL_DOWN, RANK_UP, RANK_DOWN, BUY_UP, BUY_DOWN, DEFAULT,
		ATK_UP, ATK_DOWN, RES_UP, RES_DOWN, CRI_UP, CRI_DOWN, LUC_UP, LUC_DOWN,
	}

	private string m_Name;
	private string m_ShortName;
	/// <summary>
	/// Backing store for every numeric weapon field, addressed only through the index constants.
	/// </summary>
	private int  [] m_Param;
	
	/// <summary>
	/// The array starts zeroed except WEAPON_ID, which is set to -1 so a weapon whose data has not
	/// been loaded can be told apart from one with ID 0.
	/// </summary>
	public ParamWeapon() {
		m_Param = new int[PARAM_ITEM_NUM];
		m_Param[WEAPON_ID] = -1;
	}
	
	/// <summary>
	/// No range check here or in SetParam; callers must pass an index from 0 to PARAM_ITEM_NUM - 1.
	/// </summary>
	public int GetParam(int item) {
		return m_Param[item];
	}
	public void SetParam(int item, int param) {
		m_Param[item] = param;
	}
	
	public string GetName() {
		return m_Name;
	}
	public void SetName(string name) {
		m_Name = name;
	}

	public string GetShortName() {
		return m_ShortName;
	}
	public void SetShortName(string name) {
		m_ShortName = name;
	}

	/// <summary>
	/// Only the first skill of each pair (the _1 slot) is returned. Any skill_no other than 0, 1 or
	/// 2, including negatives, falls to the last branch and yields SKILL3_1.
	/// </summary>
	public int GetSkillMasterId(int skill_no) {
		if(skill_no == 0) {
			return m_Param[SKILL0_1];
		} else if(skill_no == 1) {
			return m_Param[SKILL1_1];
		} else if(skill_no == 2) {
			return m_Param[SKILL2_1];
		} else {
			return m_Param[SKILL3_1];
		}
	}

	/// <summary>
	/// Returns the level's growth factor in ten-thousandths, used for interpolation in the stat
	/// getters. Levels past the table end reuse its last entry, so the factor stops rising there. A
	/// negative level indexes below zero and throws.
	/// </summary>
	private int GetWeaponLevelUpAjustTbl(int level) {
		if(level < ParamCommon.WeaponLevelUpAjustTbl.Length) {
			return ParamCommon.WeaponLevelUpAjustTbl[level];
		} else { 
			return ParamCommon.WeaponLevelUpAjustTbl[ParamCommon.WeaponLevelUpAjustTbl.Length - 1];
		}
	}
	
	/// <summary>
	/// Result is min_value + (max_value - min_value) * factor / 10000, where both ends of the
	/// bracket combine the rarity table with this weapon's own per-bracket values. The result is
	/// then optionally scaled by the rank percentage. All arithmetic is int, and every division
	/// truncates toward zero.
	/// </summary>
	public int GetHitPoint(int level, int rank = 0) {
		int base_min;
		int base_max;
		int default_min;
		int default_max;
		int ret_min;
		int ret_max;

		// Bracket bounds are inclusive: level 99 uses the first branch, level 100 through 150 the
		// second, and 151 or more the third.
		if(level <= LEVEL_LIMIT1) {
			// For HP the table row for KIND and RARITY uses columns 0 to 7. Even columns are added
			// bases and odd columns are multipliers for the weapon's percentage values. Each
			// bracket's upper pair (columns 2/3 here) is the next bracket's lower pair, just as
			// LIFE_HIGH is both this bracket's top value and the next one's bottom.
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 0];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 2];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 1];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 3];
			ret_min = m_Param[LIFE_LOW];
			ret_max = m_Param[LIFE_HIGH];
		} else if (level <= LEVEL_LIMIT2) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 2];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 4];
			default_min =ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 3];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 5];
			ret_min = m_Param[LIFE_HIGH];
			ret_max = m_Param[LIFE_HIGH_150];
		} else {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 4];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 6];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 5];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 7];
			ret_min = m_Param[LIFE_HIGH_150];
			ret_max = m_Param[LIFE_HIGH_200];
		}
		int min_value;
		int max_value;
		int ret;
		// Worked example: default_min 200, ret_min 50, base_min 10 gives 200*50/100+10 = 110.
		// Default_max 400, ret_max 80, base_max 20 gives 400*80/100+20 = 340.
		min_value = default_min * ret_min / 100 + base_min;
		max_value = default_max * ret_max / 100 + base_max;
		// Continuing the example with a factor of 5000: (340-110)*5000/10000+110 = 115+110 = 225.
		// A factor of 0 yields min_value and 10000 yields max_value.
		ret = (max_value-min_value) * GetWeaponLevelUpAjustTbl(level) / 10000 + min_value;
		
		// Rank 0 or below skips scaling entirely. Otherwise the rank table gives a percentage,
		// e.g. 120 turns 225 into 225*120/100 = 270.
		if(rank > 0) {
			int rank_param = GetRankUpHitPoint(rank);
			ret = ret * rank_param / 100;
		}
		return ret;
	}
	
	/// <summary>
	/// Same interpolation as GetHitPoint, but using table columns 8 to 15, the ATK_* values and the
	/// attack rank row.
	/// </summary>
	public int GetAtk(int level, int rank = 0) {
		int base_min;
		int base_max;
		int default_min;
		int default_max;
		int ret_min;
		int ret_max;
		
		if(level <= LEVEL_LIMIT1) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 8];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 10];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 9];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 11];
			ret_min = m_Param[ATK_LOW];
			ret_max = m_Param[ATK_HIGH];
		} else if (level <= LEVEL_LIMIT2) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 10];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 12];
			default_min =ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 11];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 13];
			ret_min = m_Param[ATK_HIGH];
			ret_max = m_Param[ATK_HIGH_150];
		} else {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 12];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 14];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 13];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 15];
			ret_min = m_Param[ATK_HIGH_150];
			ret_max = m_Param[ATK_HIGH_200];
		}
		int min_value;
		int max_value;
		int ret;
		min_value = default_min * ret_min / 100 + base_min;
		max_value = default_max * ret_max / 100 + base_max;
		ret = (max_value-min_value) * GetWeaponLevelUpAjustTbl(level) / 10000 + min_value;
		
		if(rank > 0) {
			int rank_param = GetRankUpAtk(rank);
			ret = ret * rank_param / 100;
		}
		return ret;
	}

	/// <summary>
	/// Same interpolation as GetHitPoint, using table columns 16 to 23, the DEF_* values and the
	/// defence rank row.
	/// </summary>
	public int GetDef(int level, int rank = 0) {
		int base_min;
		int base_max;
		int default_min;
		int default_max;
		int ret_min;
		int ret_max;
		
		if(level <= LEVEL_LIMIT1) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 16];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 18];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 17];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 19];
			ret_min = m_Param[DEF_LOW];
			ret_max = m_Param[DEF_HIGH];
		} else if (level <= LEVEL_LIMIT2) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 18];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 20];
			default_min =ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 19];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 21];
			ret_min = m_Param[DEF_HIGH];
			ret_max = m_Param[DEF_HIGH_150];
		} else {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 20];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 22];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 21];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 23];
			ret_min = m_Param[DEF_HIGH_150];
			ret_max = m_Param[DEF_HIGH_200];
		}
		int min_value;
		int max_value;
		int ret;
		min_value = default_min * ret_min / 100 + base_min;
		max_value = default_max * ret_max / 100 + base_max;
		ret = (max_value-min_value) * GetWeaponLevelUpAjustTbl(level) / 10000 + min_value;
		
		if(rank > 0) {
			int rank_param = GetRankUpDef(rank);
			ret = ret * rank_param / 100;
		}
		return ret;
	}

	/// <summary>
	/// Same interpolation as GetHitPoint, using table columns 24 to 31, the MAG_ATK_* values and
	/// the magic-attack rank row.
	/// </summary>
	public int GetMagAtk(int level, int rank = 0) {
		int base_min;
		int base_max;
		int default_min;
		int default_max;
		int ret_min;
		int ret_max;
		
		if(level <= LEVEL_LIMIT1) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 24];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 26];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 25];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 27];
			ret_min = m_Param[MAG_ATK_LOW];
			ret_max = m_Param[MAG_ATK_HIGH];
		} else if (level <= LEVEL_LIMIT2) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 26];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 28];
			default_min =ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 27];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 29];
			ret_min = m_Param[MAG_ATK_HIGH];
			ret_max = m_Param[MAG_ATK_HIGH_150];
		} else {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 28];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 30];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 29];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 31];
			ret_min = m_Param[MAG_ATK_HIGH_150];
			ret_max = m_Param[MAG_ATK_HIGH_200];
		}
		int min_value;
		int max_value;
		int ret;
		min_value = default_min * ret_min / 100 + base_min;
		max_value = default_max * ret_max / 100 + base_max;
		ret = (max_value-min_value) * GetWeaponLevelUpAjustTbl(level) / 10000 + min_value;
		
		if(rank > 0) {
			int rank_param = GetRankUpMagAtk(rank);
			ret = ret * rank_param / 100;
		}
		return ret;
	}

	/// <summary>
	/// Same interpolation as GetHitPoint, using table columns 32 to 39 and the MAG_DEF_* values.
	/// </summary>
	public int GetMagDef(int level, int rank = 0) {
		int base_min;
		int base_max;
		int default_min;
		int default_max;
		int ret_min;
		int ret_max;
		
		if(level <= LEVEL_LIMIT1) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 32];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 34];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 33];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 35];
			ret_min = m_Param[MAG_DEF_LOW];
			ret_max = m_Param[MAG_DEF_HIGH];
		} else if (level <= LEVEL_LIMIT2) {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 34];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 36];
			default_min =ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 35];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 37];
			ret_min = m_Param[MAG_DEF_HIGH];
			ret_max = m_Param[MAG_DEF_HIGH_150];
		} else {
			base_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 36];
			base_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 38];
			default_min = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 37];
			default_max = ParamCommon.WeaponRareParamUpTbl[m_Param[KIND], m_Param[RARITY], 39];
			ret_min = m_Param[MAG_DEF_HIGH_150];
			ret_max = m_Param[MAG_DEF_HIGH_200];
		}
		int min_value;
		int max_value;
		int ret;
		min_value = default_min * ret_min / 100 + base_min;
		max_value = default_max * ret_max / 100 + base_max;
		ret = (max_value-min_value) * GetWeaponLevelUpAjustTbl(level) / 10000 + min_value;
		
		// GetRankUpMagDef yields 100 for every rank, so this step leaves the result unchanged.
		if(rank > 0) {
			int rank_param = GetRankUpMagDef(rank);
			ret = ret * rank_param / 100;
		}
		return ret;
	}

	/// <summary>
	/// Reads the rank count from element 0 of the HP row for this rarity. The other stat rows carry
	/// their own count in their element 0, and those counts are what the other GetRankUp methods
	/// clamp against.
	/// </summary>
	public int GetRankPointMax() {
		int rank_max_no = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][0][0];
		return rank_max_no;
	}

	/// <summary>
	/// Returns the HP multiplier for a rank as a percentage, where 100 means unchanged. Rank 0 or
	/// below gives 100.
	/// </summary>
	public int GetRankUpHitPoint(int rank) {
		int ret = 100;
		// Row 0 of the rarity's rank table is HP. Element 0 holds the highest rank, and elements 1
		// to that rank hold the percentage for each rank.
		int rank_max_no = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][0][0];
		if(rank <= 0) {
			ret = 100;
		} else if(rank >= rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][0][rank_max_no];
		} else if(rank < rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][0][rank];
		}
		return ret;
	}

	/// <summary>
	/// Same clamped lookup as GetRankUpHitPoint, on row 1 of the rarity's rank table.
	/// </summary>
	public int GetRankUpAtk(int rank) {
		int ret = 100;
		int rank_max_no = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][1][0];
		if(rank <= 0) {
			ret = 100;
		} else if(rank >= rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][1][rank_max_no];
		} else if(rank < rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][1][rank];
		}
		return ret;
	}

	/// <summary>
	/// Same clamped lookup as GetRankUpHitPoint, on row 2 of the rarity's rank table.
	/// </summary>
	public int GetRankUpDef(int rank) {
		int ret = 100;
		int rank_max_no = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][2][0];
		if(rank <= 0) {
			ret = 100;
		} else if(rank >= rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][2][rank_max_no];
		} else if(rank < rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][2][rank];
		}
		return ret;
	}

	/// <summary>
	/// Same clamped lookup as GetRankUpHitPoint, on row 3 of the rarity's rank table.
	/// </summary>
	public int GetRankUpMagAtk(int rank) {
		int ret = 100;
		int rank_max_no = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][3][0];
		if(rank <= 0) {
			ret = 100;
		} else if(rank >= rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][3][rank_max_no];
		} else if(rank < rank_max_no) {
			ret = ParamCommon.WeaponRankUpParam[m_Param[RARITY]][3][rank];
		}
		return ret;
	}

	/// <summary>
	/// No table lookup; every rank, including out-of-range ones, gives 100.
	/// </summary>
	public int GetRankUpMagDef(int rank) {
		int ret = 100;
		return ret;
	}

	/// <summary>
	/// Adds two optional bonuses to a base attack: a facility-level bonus from VillageDefine's
	/// per-kind table, and a support bonus scaled by a settings percentage. The custom arguments
	/// replace the live lookups when they are 0 or more; the default -1 means use the player's
	/// current state.
	/// </summary>
	public static long CalcAttack_FacAndSupport(long a_default_attack,int a_weapon_kind,bool a_use_fac = true,bool a_use_support = true,long a_fac_custom_level = -1,long a_support_custom_attack = -1)
	{
		long tmp_attack = a_default_attack;
		
		//------------------------------------
		// 工場レベルの補正
		//------------------------------------
		if(a_use_fac)
		{
			// Starting at 0 means kinds 4 and 6, and any other non-negative kind with no case,
			// still receive the level-0 entry of their table row.
			int tmp_fac_level = 0;
			switch(a_weapon_kind)
			{
			case 1:	// 片手剣
				// A non-negative custom level is used as is, without the facility lookup. It must
				// still be a valid row index into the facility table.
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SWORD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 2:	// 槍
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SHIELD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 3:	// 弓
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_BOW);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 4:// 両手剣
				break;			
			case 0:	// 斧
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_AXE);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 5:	// 鉄槌
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_HAMMER);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 6:	// タクト系
				break;
			}
			// A negative level returned by the facility check skips the bonus rather than indexing
			// the table with it; so does kind -1, which a helper's stats come with (they have no kind).
			if(tmp_fac_level >= 0 && a_weapon_kind >= 0)
			{
				// Column 1 of the [level, column] table is the attack bonus. The defence, HP and
				// recover variants read columns 2, 0 and 3 of the same table.
				tmp_attack += VillageDefine.m_FacLevelStrengthParam[a_weapon_kind][tmp_fac_level,1];
			}
		}

		//------------------------------------
		// 応援の効果
		//------------------------------------
		if(a_use_support && ComArena.ChkWeaponSupport())
		{
			// The support value is scaled as a percentage by setting [8][1]: a support value of 50
			// with a setting of 40 adds 50*40/100 = 20.
			if(a_support_custom_attack < 0)
				tmp_attack += (int)ComUser.GetSupportData(ParamSupport.Type.Attack).m_Value * OtherSettingsData.m_SettingParams[8][1] / 100;
			else
				tmp_attack += (int)a_support_custom_attack * OtherSettingsData.m_SettingParams[8][1] / 100;
		}

		return tmp_attack;
	}

	/// <summary>
	/// Same flow as CalcAttack_FacAndSupport, but adds facility column 2 and scales the support
	/// value by setting [8][2].
	/// </summary>
	public static long CalcDefence_FacAndSupport(long a_default_defence, int a_weapon_kind, bool a_use_fac = true, bool a_use_support = true, long a_fac_custom_level = -1, long a_support_custom_defence = -1)
	{
		long tmp_defence = a_default_defence;
		
		//------------------------------------
		// 工場レベルの補正
		//------------------------------------
		if(a_use_fac)
		{
			int tmp_fac_level = 0;
			switch(a_weapon_kind)
			{
			case 1:	// 片手剣
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SWORD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 2:	// 槍
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SHIELD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 3:	// 弓
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_BOW);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 4:// 両手剣
				break;			
			case 0:	// 斧
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_AXE);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 5:	// 鉄槌
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_HAMMER);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 6:	// タクト系
				break;
			}
			if(tmp_fac_level >= 0 && a_weapon_kind >= 0)
			{
				// Facility bonus for defence is column 2 of the level row.
				tmp_defence += VillageDefine.m_FacLevelStrengthParam[a_weapon_kind][tmp_fac_level,2];
			}
		}
		
		//------------------------------------
		// 応援の効果
		//------------------------------------
		if(a_use_support && ComArena.ChkWeaponSupport())
		{
			// Support defence is scaled by setting [8][2] as a percentage, truncated.
			if(a_support_custom_defence < 0)
				tmp_defence += (int)ComUser.GetSupportData(ParamSupport.Type.Defence).m_Value * OtherSettingsData.m_SettingParams[8][2] / 100;
			else
				tmp_defence += (int)a_support_custom_defence * OtherSettingsData.m_SettingParams[8][2] / 100;
		}
		
		return tmp_defence;
	}
	/// <summary>
	/// Same flow as CalcAttack_FacAndSupport, but adds facility column 0 and scales the support
	/// value by setting [8][0].
	/// </summary>
	public static long CalcHp_FacAndSupport(long a_default_hp,int a_weapon_kind,bool a_use_fac = true,bool a_use_support = true,long a_fac_custom_level = -1,long a_support_custom_hp = -1)
	{
		long tmp_hp = a_default_hp;
		
		//------------------------------------
		// 工場レベルの補正
		//------------------------------------
		if(a_use_fac)
		{
			int tmp_fac_level = 0;
			switch(a_weapon_kind)
			{
			case 1:	// 片手剣
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SWORD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 2:	// 槍
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SHIELD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 3:	// 弓
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_BOW);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 4:// 両手剣
				break;			
			case 0:	// 斧
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_AXE);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 5:	// 鉄槌
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_HAMMER);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 6:	// タクト系
				break;
			}
			if(tmp_fac_level >= 0 && a_weapon_kind >= 0)
			{
				// Facility bonus for HP is column 0 of the level row.
				tmp_hp += VillageDefine.m_FacLevelStrengthParam[a_weapon_kind][tmp_fac_level,0];
			}
		}
		
		//------------------------------------
		// 応援の効果
		//------------------------------------
		if(a_use_support && ComArena.ChkWeaponSupport())
		{
			// Support HP is scaled by setting [8][0] as a percentage; the custom value is used as
			// a long without a cast.
			if(a_support_custom_hp < 0)
				tmp_hp += (int)ComUser.GetSupportData(ParamSupport.Type.Hp).m_Value * OtherSettingsData.m_SettingParams[8][0] / 100;
			else
				tmp_hp += a_support_custom_hp * OtherSettingsData.m_SettingParams[8][0] / 100;
		}
		
		return tmp_hp;
	}
	/// <summary>
	/// Same flow as CalcAttack_FacAndSupport, but adds facility column 3 and scales the support
	/// value by setting [9][0].
	/// </summary>
	public static long CalcRecover_FacAndSupport(long a_default_recover,int a_weapon_kind,bool a_use_fac = true,bool a_use_support = true,long a_fac_custom_level = -1,long a_support_custom_recover = -1)
	{
		long tmp_recover = a_default_recover;
		
		//------------------------------------
		// 工場レベルの補正
		//------------------------------------
		if(a_use_fac)
		{
			int tmp_fac_level = 0;
			switch(a_weapon_kind)
			{
			case 1:	// 片手剣
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SWORD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 2:	// 槍
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SHIELD);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 3:	// 弓
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_BOW);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 4:// 両手剣
				break;			
			case 0:	// 斧
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_AXE);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 5:	// 鉄槌
				if(a_fac_custom_level < 0)
					tmp_fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_HAMMER);
				else
					tmp_fac_level = (int)a_fac_custom_level;
				break;			
			case 6:	// タクト系
				break;
			}
			if(tmp_fac_level >= 0 && a_weapon_kind >= 0)
			{
				// Facility bonus for recovery is column 3 of the level row.
				tmp_recover += VillageDefine.m_FacLevelStrengthParam[a_weapon_kind][tmp_fac_level,3];
			}
		}
		
		//------------------------------------
		// 応援の効果
		//------------------------------------
		if(a_use_support && ComArena.ChkWeaponSupport())
		{
			// Recovery uses setting [9][0], not row 8 as the other three stats do.
			if(a_support_custom_recover < 0)
				tmp_recover += (int)ComUser.GetSupportData(ParamSupport.Type.Recover).m_Value * OtherSettingsData.m_SettingParams[9][0] / 100;
			else
				tmp_recover += a_support_custom_recover * OtherSettingsData.m_SettingParams[9][0] / 100;
		}
		
		return tmp_recover;
	}
	/// <summary>
	/// Computes one unit's power in two steps. First a weighted sum of its stats and skill power is
	/// formed. That sum is then raised to the first, second or third power, multiplied by a
	/// coefficient and divided by 1000.
	/// </summary>
	public static long GetPowerValue_Unit(long a_attack,long a_defence,long a_hp,long a_recover,long a_charalevel,long a_skillpowervalue)
	{
		long param_value_attack 	= OtherSettingsData.m_SettingParams[4][0];	//攻撃力ボーナス
		long param_value_defence 	= OtherSettingsData.m_SettingParams[4][1];	//防御力ボーナス
		long param_value_hp 		= OtherSettingsData.m_SettingParams[4][2];	//HPボーナス
		long param_value_recover 	= OtherSettingsData.m_SettingParams[7][0];	//回復量ボーナス
		long param_value_chrlv		= OtherSettingsData.m_SettingParams[5][0];	//キャラレベルボーナス
		long param_kind 			= OtherSettingsData.m_SettingParams[7][1];	//べき乗の回数
		long param_coefficient 		= OtherSettingsData.m_SettingParams[7][2];	//係数
		
		long tmp_power = 0;
		// Each term is truncated on its own, so small stats with small weights can add nothing:
		// attack 3 at weight 30 gives 90/100 = 0.
		tmp_power += a_attack	* param_value_attack 	/ 100;
		tmp_power += a_defence	* param_value_defence 	/ 100;
		// HP is weighted per mille rather than per cent: HP 5000 at weight 20 adds 5000*20/1000 =
		// 100.
		tmp_power += a_hp		* param_value_hp 		/ 1000;
		tmp_power += a_recover	* param_value_recover 	/ 100;
		tmp_power += a_charalevel * param_value_chrlv 	/ 100;
		// Skill power is added unweighted; GetPowerValue_Skill has already applied its bonuses.
		tmp_power += a_skillpowervalue;

		//タイプ毎に計算
		switch(param_kind)
		{
			//単純な一次計算
		case 0:
			// Linear case: a sum of 200 with coefficient 1500 gives 200*1500/1000 = 300.
			tmp_power = (tmp_power)*param_coefficient;
			tmp_power = tmp_power / 1000;

			break;
			//べき乗の計算
		case 1:
			// Squared case: a sum of 200 with coefficient 5 gives 200*200*5/1000 = 200.
			tmp_power = (tmp_power)*(tmp_power)*param_coefficient;
			tmp_power = tmp_power / 1000 ;
			break;
			//べき乗の計算
		default:
			// Any kind other than 0 or 1, negative values included, takes the cubic branch: a sum
			// of 100 with coefficient 2 gives 100*100*100*2/1000 = 2000.
			tmp_power = (tmp_power)*(tmp_power)*(tmp_power)*param_coefficient;
			tmp_power = tmp_power / 1000;
			break;
		}

		return tmp_power;
	}
	/// <summary>
	/// Scores up to three equipped skills given as ID and level pairs. Each counted skill
	/// contributes 10 + level to either an attack pool or a defence pool. Each pool is then
	/// weighted by its settings percentage and the results are added.
	/// </summary>
	public static long GetPowerValue_Skill(long a_id_1,long a_level_1,long a_id_2,long a_level_2,long a_id_3,long a_level_3)
	{
		long param_fixedattack = OtherSettingsData.m_SettingParams[5][1];	//術技攻撃ボーナス
		long param_fixeddefense = OtherSettingsData.m_SettingParams[5][2];	//術技防御ボーナス
		
		long tmp_skillAtk = 0;
		long tmp_skillDef = 0;

		// A slot counts only with an ID of 0 or more and a level of at least 1, so -1 or level 0
		// marks an empty slot.
		if(a_id_1 >= 0 && a_level_1 > 0)
		{	
			// Skill parameter 3 decides the pool: value 18 goes to attack, values 42 and 43 are
			// left out, and every other value goes to defence.
			if(ParamCommon.GetSkill((int)a_id_1).GetParam(3) == 18)
			{
				// Level 3 adds 13. The flat 10 makes even a level-1 skill worth 11.
				tmp_skillAtk += (long)(10 + a_level_1);
			}
			else if(ParamCommon.GetSkill((int)a_id_1).GetParam(3) != 42 && ParamCommon.GetSkill((int)a_id_1).GetParam(3) != 43)
			{
				tmp_skillDef += (long)(10 + a_level_1);
			}
		}
		if(a_id_2 >= 0 && a_level_2 > 0)
		{	
			if(ParamCommon.GetSkill((int)a_id_2).GetParam(3) == 18)
			{
				tmp_skillAtk += (long)(10 + a_level_2);
			}
			else if(ParamCommon.GetSkill((int)a_id_2).GetParam(3) != 42 && ParamCommon.GetSkill((int)a_id_2).GetParam(3) != 43)
			{
				tmp_skillDef += (long)(10 + a_level_2);
			}
		}
		if(a_id_3 >= 0 && a_level_3 > 0)
		{	
			if(ParamCommon.GetSkill((int)a_id_3).GetParam(3) == 18)
			{
				tmp_skillAtk += (long)(10 + a_level_3);
			}
			else if(ParamCommon.GetSkill((int)a_id_3).GetParam(3) != 42 && ParamCommon.GetSkill((int)a_id_3).GetParam(3) != 43)
			{
				tmp_skillDef += (long)(10 + a_level_3);
			}
		}

		long tmp_power = 0;
		// Example: attack pool 13 and defence pool 15 with bonuses 50 and 20 give 13*50/100 +
		// 15*20/100 = 6 + 3 = 9.
		tmp_power += tmp_skillAtk*param_fixedattack/100;
		tmp_power += tmp_skillDef*param_fixeddefense/100;

		return tmp_power;
	}
	/// <summary>
	/// Sums the eight support effect values, each weighted as a percentage by its own settings
	/// entry (rows 11 to 13) and truncated separately.
	/// </summary>
	public static long GetPowerValue_Support(long a_support_hp,long a_support_attack,long a_support_defence,long a_support_recover,long a_support_vshuman,long a_support_vsdragon,long a_support_vsbeast,long a_support_vsinsect)
	{
		//各応援効果からパワーを割り出す
		long tmp_power = 0;
		// A support HP of 300 with weight 10 adds 30.
		tmp_power += a_support_hp 		* OtherSettingsData.m_SettingParams[11][0] / 100;	//味方HP
		tmp_power += a_support_attack 	* OtherSettingsData.m_SettingParams[11][1] / 100;	//味方攻撃力
		tmp_power += a_support_defence 	* OtherSettingsData.m_SettingParams[11][2] / 100;	//味方防御力
		tmp_power += a_support_recover	* OtherSettingsData.m_SettingParams[12][0] / 100;	//味方回復量
		tmp_power += a_support_vshuman	* OtherSettingsData.m_SettingParams[12][1] / 100;	//対人間用回復量
		tmp_power += a_support_vsdragon	* OtherSettingsData.m_SettingParams[12][2] / 100;	//対ドラゴン用回復量
		tmp_power += a_support_vsbeast	* OtherSettingsData.m_SettingParams[13][0] / 100;	//対野性系用回復量
		tmp_power += a_support_vsinsect	* OtherSettingsData.m_SettingParams[13][1] / 100;	//対昆虫系用回復量
		
		return tmp_power;
	}
	/// <summary>
	/// Ranks the units by their unit power and combines three views of the team: the strongest
	/// unit, the average of the top two, and the sum of all. Each view is weighted by a settings
	/// percentage, and support power is added only when enabled. The team size is taken from
	/// a_attack.
	/// </summary>
	public static long GetPowerValue_Team(long[] a_attack,long[] a_defence,long[] a_hp,long[] a_recover,long[] a_charalevel,long[] a_skillpowervalue,long a_supportpowervalue)
	{
		//各キャラの数値からキャラの戦闘力を求める
		long [] tmp_str_list = new long[a_attack.Length];
		// The list was sized from a_attack, so any index beyond one of the other arrays' lengths
		// is skipped and stays 0, counting as a unit with no power.
		for(int i = 0;i < tmp_str_list.Length;i++)
		{
			// Every array must reach index i for the unit to be scored; a shorter array silently
			// zeroes the trailing units instead of throwing.
			if(i < a_attack.Length && 
			   i < a_defence.Length &&
			   i < a_hp.Length &&
			   i < a_recover.Length &&
			   i < a_charalevel.Length &&
			   i < a_skillpowervalue.Length)
				tmp_str_list[i] = (long)GetPowerValue_Unit(a_attack[i],a_defence[i],a_hp[i],a_recover[i],a_charalevel[i],a_skillpowervalue[i]);
		}
		//リストを戦闘力順に並び替える
		System.Array.Sort(tmp_str_list,delegate(long x,long y){return y.CompareTo(x);});

		//パワー係数を取ってくる
		long param_coefficent_max = OtherSettingsData.m_SettingParams[6][0];	//一番戦闘力が高い戦士のパワー係数
		long param_coefficent_big = OtherSettingsData.m_SettingParams[6][1];	//２番目までに戦闘力が高い戦士のパワー係数
		long param_coefficent_all = OtherSettingsData.m_SettingParams[6][2];	//隊全員の戦闘力のパワー係数

		//１人目だけのキャラパワーを求める
		long tmp_str_max = 0;
		// The list was sorted descending by the comparison above, so element 0 is the strongest
		// unit; with no units this view stays 0.
		if(tmp_str_list.Length > 0)
			tmp_str_max = tmp_str_list[0];

		//２番目までのキャラが出す戦闘力を求める
		long tmp_str_big = 0;
		// With powers 300, 200 and 100 this gives (300+200)/2 = 250. A single unit gives its own
		// power undivided, and an empty team gives 0.
		if(tmp_str_list.Length >= 2)
		{
			tmp_str_big += tmp_str_list[0];
			tmp_str_big += tmp_str_list[1];
			tmp_str_big = tmp_str_big / 2;
		}
		else if(tmp_str_list.Length >= 1)
		{
			tmp_str_big += tmp_str_list[0];
		}
		//全体の戦闘力を求める
		long tmp_str_all = 0;
		// Sums every entry, including zero entries from skipped indices: powers 300, 200 and 100
		// give 600.
		if(tmp_str_list.Length > 0)
		{
			for(int i = 0;i < tmp_str_list.Length;i++)
			{
				tmp_str_all += tmp_str_list[i];
			}
		}
		
		long tmp_power = 0;
		// With weights 50, 30 and 20 the example gives 300*50/100 + 250*30/100 + 600*20/100 = 150
		// + 75 + 120 = 345.
		tmp_power += tmp_str_max * param_coefficent_max / 100;
		tmp_power += tmp_str_big * param_coefficent_big / 100;
		tmp_power += tmp_str_all * param_coefficent_all / 100;

		// Both a positive setting [19][2] and active weapon support are required. Otherwise
		// a_supportpowervalue is ignored.
		if(OtherSettingsData.m_SettingParams[19][2] > 0 &&  ComArena.ChkWeaponSupport())
			tmp_power += a_supportpowervalue;

		// The team total is the three weighted views plus any support power, as a long.
		return tmp_power;
	}
}
