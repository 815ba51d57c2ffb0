/*
 * Holds the village's limits, map sizes and parameter tables, plus lookups that read those tables.
 * InitBuildParam allocates and loads m_BuildParam from "Param/MapItemParam". It must run before
 * GetBuildParam and the methods built on it, because those read each kind's TYPE column to pick
 * rows in the facility tables. The other tables start as null and must be assigned before their
 * accessors run. Most lookups scan rows for a matching key and return -1 or 0 when nothing
 * matches, so callers must tell a miss from a real value.
 */
using System.Net.Security;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using LanbeTix;


public static class VillageDefine {

    //==========================================================
	public static eHearthType[] m_HearthOrder = {
		eHearthType.MAG_STONE,
		eHearthType.SCALE,
		eHearthType.NORMAL,
		eHearthType.CHG_RING,
		eHearthType.EVENT1
	};
    public const int MONEY_MAX = 9999999;
    public const int WOOD_MAX = 999999;
    public const int STONE_MAX = 999999;
    public const int BONE_MAX = 999999;
    public const int MATERIAL_MAX = 999999;
    public const int MAG_STONE_MAX = 9999999;
    public const int WORK_POINT_MAX = 9;
    public const int SORTIE_POINT_MAX = 999;
    public const int D_ENERGY_POINT_MAX = 999;

    public const int MONEY_DIGIT_NUM = 7;
    public const int WOOD_DIGIT_NUM = 6;
    public const int STONE_DIGIT_NUM = 6;
    public const int BONE_DIGIT_NUM = 6;
    public const int MATERIAL_DIGIT_NUM = 6;
    public const int MAG_STONE_DIGIT_NUM = 4;
    public const int WORK_POINT_DIGIT_NUM = 1;
    public const int SORTIE_POINT_DIGIT_NUM = 3;
    public const int D_ENERGY_POINT_DIGIT_NUM = 3;

    public const int MAP_SIZE_X = 64;
    public const int MAP_SIZE_Y = 64;
    /// <summary>
    /// One entry per cell of the 64 by 64 map, 4096 in total.
    /// </summary>
    public const int MAP_PARTS_MAX = 64 * 64;

    public const int FAC_MAP_SIZE_X	= 15;
    public const int FAC_MAP_SIZE_Y	= 15;

    public const int CONST_MAX = 50;
    public const int WEDGE_MAX = 8;
    public const int WEDGE_DESTROY_NUM = 1;

    public const int PARTS_GROUP_1x1 = 100;
    public const int PARTS_GROUP_2x2 = 200;
    public const int PARTS_GROUP_3x3 = 300;

    //==========================================================
    public static int[] m_ConvWeaponToFacStrength = { 30, 29, 28, 31, 0, 32, 0, 20 };

    //==========================================================
    private static VillageMain m_VillageMain = null;
	public static VillageMain VillageMain {
		get { return m_VillageMain; }
		set { m_VillageMain = value; }
	}

    //==========================================================
    public static int[,,] m_FacMapDefData = null;

    /// <summary>
    /// BUILD_PARAM_MAX bounds the rows of m_BuildParam, indexed by (int)eBuildKind, while
    /// BUILD_TYPE_MAX is the number of m_FacLevelParam entries that SetFacLevelParam walks.
    /// </summary>
    public const int BUILD_PARAM_MAX = 512;
    public const int BUILD_TYPE_MAX = 256;
    public static int[,] m_BuildParam = null;
    /// <summary>
    /// These values are column indices into m_BuildParam, and NUM (7) is both the allocated row
    /// width and the width passed to ContDataLoad.
    /// </summary>
    public enum eBuildItem {
        NO = 0,
        TYPE,
        SIZEX,
        SIZEY,
        DEVELOP,
		GROUP_ID,
        GROUP_MAX,
        NUM
    }

    public const int DEVELOP_FACI_LEVEL = 10;
    /// <summary>
    /// m_DevLevelParam is indexed [kind][row][eDevLevelItem], and m_DevLevelMax[kind] limits how
    /// many rows are searched. m_DevLevelEffParam1 is indexed [field position][development
    /// level][column], where the position comes from GetDevLevelEffParamPos.
    /// </summary>
    public static int[][][] m_DevLevelParam = null;
    public static int[][][] m_DevLevelEffParam1 = null;
	public static int[] m_DevLevelEffParam2 = null;
    public static int[] m_DevLevelMax = null;
    public enum eDevLevelItem {
        LEVEL = 0,
        MONEY,
        NEED_FACI,
        NEED_LEVEL,
        GET_MATERIAL,
        NUM
    }

    public const int BUILD_NEED_ITEM_MAX = 1;
    public static int[][][] m_FacLevelParam = null;
    public static int[] m_FacLevelMax = null;
    public static int[][,] m_FacLevelStrengthParam = null;
    /// <summary>
    /// ID is set equal to NUM, so ID is column 9 and UNLOCK_FLAG is column 10, both after the nine
    /// data columns, and NUM_ALL (11) is the full row width.
    /// </summary>
    public enum eFacLevelItem {
        LEVEL = 0,
        MODEL_LVL,
        MONEY,
        MATERIAL,
        ITEM1_ID,
        ITEM1_NUM,
        TIME,
        NEED_SYMBOL_LVL,
        PARAM1,
        NUM,
        ID = NUM,
        UNLOCK_FLAG,
        NUM_ALL
    }
    public enum eFacStrengthParamItem {
        HP = 0,
        ATK,
        DEF,
        HEAL,
        NUM,
    }
    public enum eNeedItemType {
        NONE = 0,
        FACILITY,
        QUEST_STORY,
        QUEST_EVENT,
        QUEST_UNION,
        QUEST_SPECIAL,
        NUM
    }

    public enum eMapMode {
        DEVELOPMENT = 0,
        CONSTRUCT,
        NUM
    }

    public static int[,] m_FacSkillParam = null;
    /// <summary>
    /// NUM here is 8, the same row width that GetBombLevel divides by as a literal.
    /// </summary>
    public enum eFacSkillItem {
        LEVEL = 0,
        ID,
        LEVEL_FROM,
        LEVEL_TO,
        ITEM_ID,
        SKILL_LEVEL,
        TIME,
        MATERIAL,
        NUM
    }

    public static int[,] m_FacInnParam = null;
    public enum eFacInnItem {
        LEVEL = 0,
        MINUTE,
        MONEY_ADD,
        MONEY_LIMIT,
        NUM
    }

    public static int[,] m_FacScaleParam = null;
    public enum eFacScaleItem {
        LEVEL = 0,
        HP,
        COST_START,
		COST_MAX,
        NUM,
    }

    public static int[,] m_FacChargeParam = null;
    public enum eFacChargeItem {
        START_MIN = 0,
        NEED_MAG_STONE,
        NUM
    }

    public static int[,] m_BombChargeParam = null;
    public enum eBombChargeItem {
        START_MIN = 0,
        NEED_MAG_STONE,
        NUM
    }

    public static int[,] m_SkillAddParam = null;
    public enum eSkillAddParam {
        TYPE = 0,
        LEVEL,
        PRICE,
        NUM
    }

    public static int[,] m_WeaponSaleParam = null;
    public enum eWeaponSaleParamItem {
        ITEM_MASTER_ID = 0,
        ITEM_NUM,
        NUM
    }

    //==========================================================
    public static void InitBuildParam() {

        // The array is allocated only on the first call, so later calls reload into the same
        // array.
        if (m_BuildParam == null) {
            m_BuildParam = new int[BUILD_PARAM_MAX, (int)eBuildItem.NUM];
        }
        ResLoad.ContDataLoad(ref m_BuildParam, "Param/MapItemParam", (int)eBuildItem.NUM);
    }

    public static int GetBuildParam(eBuildKind kind, eBuildItem item) {
        // There is no bounds check, so kind must be below BUILD_PARAM_MAX and InitBuildParam must
        // already have run.
        return m_BuildParam[(int)kind, (int)item];
    }
    
    //==========================================================
    public static int GetDevLevelParam(eBuildKind kind, int level, eDevLevelItem item) {

        // This is a linear search on column 0, the level, over only the first m_DevLevelMax[kind]
        // rows. The first match wins, and -1 means no row has that level.
        for (int i = 0; i < m_DevLevelMax[(int)kind]; i++) {
            if (m_DevLevelParam[(int)kind][i][0] == level) {
                return m_DevLevelParam[(int)kind][i][(int)item];
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the kind's position among WOOD, STONE and BONE kinds, counted in enum order. Other
    /// kinds give -1.
    /// </summary>
    public static int GetDevLevelEffParamPos(eBuildKind kind) {

        eBuildType a;
        a = ConvBuildKindToBuildType(kind);
        if (a != eBuildType.WOOD && a != eBuildType.STONE && a != eBuildType.BONE) {	//畑だけ
            return -1;
        }

        eBuildKind wk;
        int ret = 0;
        // ret counts the field kinds that come before kind. For example, if the kinds in order are
        // WOOD, a house, then STONE, the STONE kind gets position 1. A kind at or past FAC_INVALID
        // is never reached, so it falls through to -1.
        for (wk = eBuildKind.NONE1; wk < eBuildKind.FAC_INVALID; ++wk) {
            a = ConvBuildKindToBuildType(wk);
            if (wk == kind) {
                return ret;
            }
            if (a == eBuildType.WOOD || a == eBuildType.STONE || a == eBuildType.BONE) {
                ++ret;
            }
        }
        return -1;
    }

    public static int GetDevLevelEffFaci(eBuildKind kind, int level) {

        int pos = GetDevLevelEffParamPos(kind);
        if (pos < 0) {
            return -1;
        }
        // level is not range-checked, and column 0 of the level row is returned.
        return m_DevLevelEffParam1[pos][level][0];
    }

    public static int GetDevLevelEffParam(eBuildKind kind, int d_level, int f_level) {

        int pos = GetDevLevelEffParamPos(kind);
        if (pos < 0) {
            // Non-field kinds yield 0 here, not -1 as in GetDevLevelEffFaci, so the result reads
            // as no effect.
            return 0;
        }
        return m_DevLevelEffParam1[pos][d_level][f_level];
    }

    //==========================================================
    public static int GetFacLevelParam(eBuildKind kind, int level, eFacLevelItem item) {

        // Facility level rows are keyed by building type, not kind, so kinds that share a TYPE
        // share level data.
        int type = GetBuildParam(kind, eBuildItem.TYPE);
        for (int i = 0; i < m_FacLevelMax[type]; i++) {
            if (m_FacLevelParam[type][i][(int)eFacLevelItem.LEVEL] == level) {
                return m_FacLevelParam[type][i][(int)item];
            }
        }
        return -1;
    }

	/// <summary>
	/// Scans every type's rows for the first row whose ID column equals id and overwrites one
	/// column there. Null type entries are skipped, and if no ID matches, nothing changes.
	/// </summary>
	public static void SetFacLevelParam(int id, eFacLevelItem item, int param) {
		for (int j = 0; j < VillageDefine.BUILD_TYPE_MAX; j++) {
			if (VillageDefine.m_FacLevelParam[j] == null) {
				continue;
			}
			for (int i = 0; i < VillageDefine.m_FacLevelParam[j].Length; i++) {
				if (VillageDefine.m_FacLevelParam[j][i][(int)eFacLevelItem.ID] == id) {
					VillageDefine.m_FacLevelParam[j][i][(int)item] = param;
					return;
				}
			}
		}
	}

    public static int GetFacLevelMax(eBuildKind kind) {
        int type = GetBuildParam(kind, eBuildItem.TYPE);
        return m_FacLevelMax[type];
    }
    
    public static eBuildType ConvBuildKindToBuildType(eBuildKind kind) {
        return((eBuildType)VillageDefine.GetBuildParam(kind, 
                                                       VillageDefine.eBuildItem.TYPE));
    }

    public static eBuildKind ConvBuildTypeToBuildKind(eBuildType type) {
        // Returns the first kind in enum order whose TYPE matches. A miss also yields NONE1, so it
        // cannot be told apart from a real NONE1 match.
        for (eBuildKind i = eBuildKind.NONE1; i < eBuildKind.FAC_INVALID; i++) {
            if (type == ConvBuildKindToBuildType(i)) {
                return i;
            }
        }

        return eBuildKind.NONE1;
    }

    public static string GetBuildTypeName(eBuildType type, string add_st = null) {
        // The type value indexes the name table directly, and add_st, when given, is appended as a
        // suffix.
        string disp_name = MapItemDefine.m_BuildKindName[(int)type];
        if (add_st != null) {
            disp_name += add_st;
        }
        return disp_name;
    }

    //==========================================================
    public static int GetFacChargeNeedMagStone(int minute) {
        // Rows are bands sorted by START_MIN, and the loop stops one short so row i+1 stays in
        // range. With rows (0,10), (30,20) and (60,30), minute 45 matches band 1 and returns 20. A
        // minute below 0, or 60 and above, returns 0, since the last row only closes the previous
        // band.
        for (int i = 0; i < (m_FacChargeParam.Length / (int)eFacChargeItem.NUM) - 1; i++) {
            if (m_FacChargeParam[i, (int)eFacChargeItem.START_MIN] <= minute &&
                m_FacChargeParam[(i + 1), (int)eFacChargeItem.START_MIN] > minute) {
                return m_FacChargeParam[i, (int)eFacChargeItem.NEED_MAG_STONE];
            }
        }
        return 0;
    }

    public static int GetBombChargeNeedMagStone(int minute) {
        // Same banded lookup as GetFacChargeNeedMagStone, applied to the bomb charge table.
        for (int i = 0; i < (m_BombChargeParam.Length / (int)eBombChargeItem.NUM) - 1; i++) {
            if (m_BombChargeParam[i, (int)eBombChargeItem.START_MIN] <= minute &&
                m_BombChargeParam[(i + 1), (int)eBombChargeItem.START_MIN] > minute) {
                return m_BombChargeParam[i, (int)eBombChargeItem.NEED_MAG_STONE];
            }
        }
        return 0;
    }

    public static int GetSkillAddPrice(int type, int level) {
        // An exact match on both type and level is required, the first matching row wins, and 0
        // means no price was found.
        for (int i = 0; i < (m_SkillAddParam.Length / (int)eSkillAddParam.NUM); i++) {
            if (m_SkillAddParam[i, (int)eSkillAddParam.TYPE] == type &&
                m_SkillAddParam[i, (int)eSkillAddParam.LEVEL] == level) {
                return m_SkillAddParam[i, (int)eSkillAddParam.PRICE];
            }
        }
        return 0;
    }

    public static int GetSoldGetBlackScaleNum(int rare) {
        // rare is used directly as a row index, without checking it.
        return m_WeaponSaleParam[rare, (int)eWeaponSaleParamItem.ITEM_NUM];
    }

    public static int GetBombLevel(int item_id) {

        int level = 1;
        // Only item ids 51 through 55 are looked up, and every other id keeps level 1.
        if (item_id >= 51 && item_id <= 55) {
            int bomb_lvl;
            bomb_lvl = ComUser.ChkFacPlacement(eBuildType.FAC_PL_SKILL);
            // A result below 1 from ChkFacPlacement leaves the level at 1.
            if (bomb_lvl >= 1) {
                // The rows are assumed sorted by LEVEL_FROM in ascending order. For bomb_lvl 2,
                // rows from level 1 are skipped, rows from level 2 are checked for the item, and
                // the first row from level 3 ends the search.
                for (int i = 0; i < (m_FacSkillParam.Length / 8); ++i) {
                    int wk_level = m_FacSkillParam[i, (int)eFacSkillItem.LEVEL_FROM];
                    if (wk_level == bomb_lvl) {
                        if (item_id == m_FacSkillParam[i, (int)eFacSkillItem.ITEM_ID]) {
                            level = m_FacSkillParam[i, (int)eFacSkillItem.SKILL_LEVEL];
                            break;
                        }
                    } else if(wk_level > bomb_lvl) {
                        break;
                    }
                }
            }
        }
        return level;
    }
}
