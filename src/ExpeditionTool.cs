/*
 * Holds the shared data model for expeditions: integer code tables for dialog modes,
 * recommendation types and log entry types, plus the item classes a quest list is built from.
 * QuestListItem carries a quest's description, recommendations, rewards and results, and owns an
 * OrganizeParamList. That list is a fixed five-slot team of character and weapon pairs; it answers
 * the recommendation checks (averages and "any slot has" lookups) and counts available units
 * through ComUser. ExpeditionWorkData is the state object given to the screens; it holds the quest
 * list and a last-saved team that it loads from and saves to ComOption as JSON.
 * CalcMagicStoneCountFinish measures time left against the server clock.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The class has no instance members, only constants, nested types and one static method. The
/// log-type codes are grouped in hundreds that line up with recommendation types 1 to 8 (100s for
/// weapon kind through 800s for character level), with 9000s for success or failure and 10000 for
/// reward.
/// </summary>
public class ExpeditionTool
{
    /// <summary>
    /// ダイアログモード(無し)
    /// </summary>
    public const int s_DialogMode_None = -1;
    /// <summary>
    /// ダイアログモード(情報)
    /// </summary>
    public const int s_DialogMode_Info = 0;
    /// <summary>
    /// ダイアログモード(開始)
    /// </summary>
    public const int s_DialogMode_Start = 1;
    /// <summary>
    /// ダイアログモード(実行中)
    /// </summary>
    public const int s_DialogMode_Execute = 2;
    /// <summary>
    /// ダイアログモード(回収する)
    /// </summary>
    public const int s_DialogMode_Fix = 3;
    /// <summary>
    /// 推奨タイプ(無し)
    /// </summary>
    public const int s_RecommendType_None = -1;
    /// <summary>
    /// 推奨タイプ(武器種)
    /// </summary>
    public const int s_RecommendType_WeaponKind = 1;
    /// <summary>
    /// 推奨タイプ(武器MasterId)
    /// </summary>
    public const int s_RecommendType_WeaponMasterId = 2;
    /// <summary>
    /// 推奨タイプ(武器Lv平均)
    /// </summary>
    public const int s_RecommendType_WeaponLevelAverage = 3;
    /// <summary>
    /// 推奨タイプ(武器スキル)
    /// </summary>
    public const int s_RecommendType_WeaponSkillId = 4;
    /// <summary>
    /// 推奨タイプ(武器のユニークスキルLv平均)
    /// </summary>
    public const int s_RecommendType_WeaponUniqueSkillLevelAverage = 5;
    /// <summary>
    /// 推奨タイプ(武器RankPoint)
    /// </summary>
    public const int s_RecommendType_WeaponRankPoint = 6;
    /// <summary>
    /// 推奨タイプ(キャラMasterId)
    /// </summary>
    public const int s_RecommendType_CharaMasterId = 7;
    /// <summary>
    /// 推奨タイプ(キャラLv平均)
    /// </summary>
    public const int s_RecommendType_CharaLevelAvarage = 8;
    /// <summary>
    /// ログタイプ(無し)
    /// </summary>
    public const int s_LogType_None = -1;
    /// <summary>
    /// ログタイプ(武器種(斧)持ち)
    /// </summary>
    public const int s_LogType_WeaponKind_Axe_Exist = 100;
    /// <summary>
    /// ログタイプ(武器種(斧)無し)
    /// </summary>
    public const int s_LogType_WeaponKind_Axe_NoExist = 101;
    /// <summary>
    /// ログタイプ(武器種(剣)持ち)
    /// </summary>
    public const int s_LogType_WeaponKind_Sword_Exist = 102;
    /// <summary>
    /// ログタイプ(武器種(剣)無し)
    /// </summary>
    public const int s_LogType_WeaponKind_Sword_NoExist = 103;
    /// <summary>
    /// ログタイプ(武器種(盾)持ち)
    /// </summary>
    public const int s_LogType_WeaponKind_Shield_Exist = 104;
    /// <summary>
    /// ログタイプ(武器種(盾)無し)
    /// </summary>
    public const int s_LogType_WeaponKind_Shield_NoExist = 105;
    /// <summary>
    /// ログタイプ(武器種(弓)持ち)
    /// </summary>
    public const int s_LogType_WeaponKind_Bow_Exist = 106;
    /// <summary>
    /// ログタイプ(武器種(弓)無し)
    /// </summary>
    public const int s_LogType_WeaponKind_Bow_NoExist = 107;
    /// <summary>
    /// ログタイプ(武器種(ハンマー)持ち)
    /// </summary>
    public const int s_LogType_WeaponKind_Hammer_Exist = 108;
    /// <summary>
    /// ログタイプ(武器種(ハンマー)無し)
    /// </summary>
    public const int s_LogType_WeaponKind_Hammer_NoExist = 109;
    /// <summary>
    /// ログタイプ(武器MasterId持ち(1つ以上、全部))
    /// </summary>
    public const int s_LogType_WeaponMasterId_Exist = 200;
    /// <summary>
    /// ログタイプ(武器MasterId無し)
    /// </summary>
    public const int s_LogType_WeaponMasterId_NoExist = 201;
    /// <summary>
    /// ログタイプ(武器Lv平均(10以上))
    /// </summary>
    public const int s_LogType_WeaponLevelAverage_Over10 = 300;
    /// <summary>
    /// ログタイプ(武器Lv平均(以上))
    /// </summary>
    public const int s_LogType_WeaponLevelAverage_Over = 301;
    /// <summary>
    /// ログタイプ(武器Lv平均(以下))
    /// </summary>
    public const int s_LogType_WeaponLevelAverage_Under = 302;
    /// <summary>
    /// ログタイプ(武器Lv平均(10以下)))
    /// </summary>
    public const int s_LogType_WeaponLevelAverage_Under10 = 303;
    /// <summary>
    /// ログタイプ(武器のスキル持ち(1つ以上、全部))
    /// </summary>
    public const int s_LogType_WeaponSkillId_Exist = 400;
    /// <summary>
    /// ログタイプ(武器のスキル無し)
    /// </summary>
    public const int s_LogType_WeaponSkillId_NoExist = 401;
    /// <summary>
    /// ログタイプ(武器のユニークスキルLv平均(以上))
    /// </summary>
    public const int s_LogType_WeaponUniqueSkillLevelAverage_Over = 500;
    /// <summary>
    /// ログタイプ(武器のユニークスキルLv平均(以下))
    /// </summary>
    public const int s_LogType_WeaponUniqueSkillLevelAverage_Under = 501;
    /// <summary>
    /// ログタイプ(武器RankPoint持ち(1つ以上、全部))
    /// </summary>
    public const int s_LogType_WeaponRankPoint_Exist = 600;
    /// <summary>
    /// ログタイプ(武器RankPoint無し)
    /// </summary>
    public const int s_LogType_WeaponRankPoint_NoExist = 601;
    /// <summary>
    /// ログタイプ(キャラMasterId持ち(1つ以上、全部))
    /// </summary>
    public const int s_LogType_CharaMasterId_Exist = 700;
    /// <summary>
    /// ログタイプ(キャラMasterId無し)
    /// </summary>
    public const int s_LogType_CharaMasterId_NoExist = 701;
    /// <summary>
    /// ログタイプ(キャラLv平均(以上))
    /// </summary>
    public const int s_LogType_CharaLevelAverage_Over = 800;
    /// <summary>
    /// ログタイプ(キャラLv平均(以下))
    /// </summary>
    public const int s_LogType_CharaLevelAverage_Under = 801;
    /// <summary>
    /// ログタイプ(成功)
    /// </summary>
    public const int s_LogType_Success = 9000;
    /// <summary>
    /// ログタイプ(失敗)
    /// </summary>
    public const int s_LogType_Failed = 9001;
    /// <summary>
    /// ログタイプ(報酬)
    /// </summary>
    public const int s_LogType_Reward = 10000;

    /// <summary>
    /// One line of a quest result log. stringdata starts as an empty string, not null.
    /// </summary>
    public class LogListItem
    {
        public int logtype = ExpeditionTool.s_LogType_None;
        public string stringdata = string.Empty;
        public LogListItem(int a_logtype)
        {
            logtype = a_logtype;
        }
    }

    /// <summary>
    /// One recommendation, made of a type code and a long value whose meaning follows the type, as
    /// the RecommandParam getters show.
    /// </summary>
    public class RecommendListItem
    {
        public int recommendtype = s_RecommendType_None;
        public long value;
        public RecommendListItem(int a_recommendtype, long a_value)
        {
            recommendtype = a_recommendtype;
            value = a_value;
        }
    }

    /// <summary>
    /// A recommendation list may hold several entries. GetWeaponKind checks every weapon-kind
    /// entry, while each other getter returns only the first entry of its type, or -1 when none
    /// exists, so -1 doubles as "no such recommendation".
    /// </summary>
    public class RecommandParam
    {
        public List<RecommendListItem> recommend_list;
        public RecommandParam()
        {
            recommend_list = new List<RecommendListItem>();
        }
        public bool GetWeaponKind(int a_weaponkind)
        {
            // Any matching weapon-kind entry counts, so several kinds can be recommended at once.
            // An empty list returns false.
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_WeaponKind)
                {
                    if (recommend_list[i].value == a_weaponkind)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public long GetWeaponMasterId()
        {
            // The first match wins, and later entries of the same type are ignored; the getters
            // below all work this way.
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_WeaponMasterId)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
        public long GetWeaponLevelAverage()
        {
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_WeaponLevelAverage)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
        public long GetWeaponSkillId()
        {
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_WeaponSkillId)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
        public long GetWeaponUniqueSkillLevelAverage()
        {
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_WeaponUniqueSkillLevelAverage)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
        public long GetWeaponRankPoint()
        {
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_WeaponRankPoint)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
        public long GetCharaMasterId()
        {
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_CharaMasterId)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
        public long GetCharaLevelAverage()
        {
            for (int i = 0; i < recommend_list.Count; i++)
            {
                if (recommend_list[i].recommendtype == s_RecommendType_CharaLevelAvarage)
                {
                    return recommend_list[i].value;
                }
            }
            return -1;
        }
    }

    /// <summary>
    /// A freshly built item has -1 in its ids, times and result numbers and null in every list, so
    /// readers must treat -1 and null as not set.
    /// </summary>
    public class QuestListItem
    {
        public long conquestid = -1;
        public string title = null;//仮
        public string infotext = null;//仮
        public int place;
        public long usemin = -1;//仮
        public long rank = -1;//仮
        public long bgid = -1;//仮
        public RecommandParam recommend = null;
        public long execute_starttime = -1;   //出撃開始時間
        public long execute_endtime = -1;   //出撃終了時間
        public List<LayoutParam_Reward> reward_list = null;
        //result
        public int result_issuccess = -1;
        public long result_add_playerexp = -1;
        public long result_add_gold = -1;//増えた所持金
        public long result_add_material = -1;
        public long result_disp_weaponexp = -1;
        public Dictionary<long, long> result_add_weaponexp_list = null;//増えた武器経験
        public Dictionary<long, long> result_add_charaexp_list = null;
        public List<LogListItem> result_log = null;
        //編成
        public OrganizeParamList organize_paramlist;
        /// <summary>
        /// Only organize_paramlist is created eagerly, so every item always has a team that Copy
        /// can write into.
        /// </summary>
        public QuestListItem()
        {
            conquestid = -1;
            title = null;
            infotext = null;
            usemin = -1;
            rank = -1;
            bgid = -1;
            recommend = null;
            execute_starttime = -1;
            execute_endtime = -1;
            reward_list = null;
            result_issuccess = -1;
            result_add_playerexp = -1;
            result_add_gold = -1;
            result_add_material = -1;
            result_disp_weaponexp = -1;
            result_add_weaponexp_list = null;
            result_add_charaexp_list = null;
            result_log = null;
            //編成
            organize_paramlist = new OrganizeParamList();
        }
        /// <summary>
        /// Scalars are copied, but recommend, reward_list, the two experience dictionaries and
        /// result_log are assigned by reference, so both items share those objects afterwards. The
        /// team instead gets new slot objects through OrganizeParamList.Copy. a_from must not be
        /// null.
        /// </summary>
        public void Copy( QuestListItem a_from)
        {
            conquestid = a_from.conquestid;
            title = a_from.title;
            infotext = a_from.infotext;
            usemin = a_from.usemin;
            rank = a_from.rank;
            bgid = a_from.bgid;
            recommend = a_from.recommend;
            execute_starttime = a_from.execute_starttime;
            execute_endtime = a_from.execute_endtime;
            reward_list = a_from.reward_list;
            result_issuccess = a_from.result_issuccess;
            result_add_playerexp = a_from.result_add_playerexp;
            result_add_gold = a_from.result_add_gold;
            result_add_material = a_from.result_add_material;
            result_disp_weaponexp = a_from.result_disp_weaponexp;
            result_add_weaponexp_list = a_from.result_add_weaponexp_list;
            result_add_charaexp_list = a_from.result_add_charaexp_list;
            result_log = a_from.result_log;
            //編成
            organize_paramlist.Copy(a_from.organize_paramlist);
        }
    }

    /// <summary>
    /// A slot holds a character when m_CharaSaveId &gt;= 0 and a weapon when m_WeaponSaveId &gt;=
    /// 0; negative ids mean empty. The success rate and time fields hold -1 whenever no calculated
    /// result is stored.
    /// </summary>
    public class OrganizeParamList
    {
        private LayoutParam_WeaponAndChara[] m_Param_WAC = new LayoutParam_WeaponAndChara[5];
        private int m_successrate = -1;//成功確率
        private long m_calc_min = -1;//計算：所要時間分
        private long m_calc_sec = -1;//計算：所要時間秒

        public OrganizeParamList()
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                m_Param_WAC[i] = new LayoutParam_WeaponAndChara();
            }
            m_successrate = -1;
            m_calc_min = -1;
            m_calc_sec = -1;
        }



        public void Copy(OrganizeParamList a_from)
        {
            // A fresh array is allocated rather than reusing slots, so objects earlier returned by
            // GetParamWAC are no longer part of this list. The source must have at least five
            // slots.
            m_Param_WAC = new LayoutParam_WeaponAndChara[5];
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                m_Param_WAC[i] = new LayoutParam_WeaponAndChara();
                m_Param_WAC[i].Copy(a_from.m_Param_WAC[i]);
            }
            m_successrate = a_from.m_successrate;
            m_calc_min = a_from.m_calc_min;
            m_calc_sec = a_from.m_calc_sec;
        }

        /// <summary>
        /// Only characters are checked, so a team whose slots hold weapons but no characters still
        /// counts as empty.
        /// </summary>
        public bool IsNoData()
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_CharaSaveId >= 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Callers pass -1 for all three values to clear a result, as the load, save and
        /// equip-check paths do.
        /// </summary>
        public void SetSuccessRate(int a_rate, long a_calc_min, long a_calc_sec)
        {
            m_successrate = a_rate;
            m_calc_min = a_calc_min;
            m_calc_sec = a_calc_sec;
        }
        public int GetSuccessRate()
        {
            return m_successrate;
        }
        //所要時間(分)
        public long GetCalcMin()
        {
            return m_calc_min;
        }
        /// <summary>
        /// Always 5, because both the constructor and Copy allocate five slots. The save code loops
        /// up to this count over a five-entry default list.
        /// </summary>
        public int GetPositionMax()
        {
            return m_Param_WAC.Length;
        }
        /// <summary>
        /// Averages only slots that hold a weapon. For levels 10, 20 and 30 in three filled slots,
        /// the sum 60 over a count of 3 gives 20.0. A team with no weapons returns 0.0 instead of
        /// dividing by zero.
        /// </summary>
        public float GetWeaponLevelAverage()
        {
            long level_total = 0;
            long level_total_count = 0;
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_WeaponSaveId >= 0)
                {
                    level_total += m_Param_WAC[i].m_Weapon_Level;
                    level_total_count++;
                }
            }
            if (0 < level_total_count)
            {
                return ((float)level_total) / ((float)level_total_count);
            }
            return 0.0f;
        }
        /// <summary>
        /// Uses the same scheme over slots that hold a character, reading the character level.
        /// </summary>
        public float GetCharaLevelAverage()
        {
            long level_total = 0;
            long level_total_count = 0;
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_CharaSaveId >= 0)
                {
                    level_total += m_Param_WAC[i].m_Chara_Level;
                    level_total_count++;
                }
            }
            if (0 < level_total_count)
            {
                return ((float)level_total) / ((float)level_total_count);
            }
            return 0.0f;
        }
        /// <summary>
        /// Each learned skill (a non-negative id with its learn flag set) adds its weapon's level
        /// once, so weapons with more learned skills weigh more. A level 10 weapon with two learned
        /// skills and a level 4 weapon with one give (10 + 10 + 4) / 3 = 8.0. The learn-flag list
        /// must be at least as long as the id list.
        /// </summary>
        public float GetWeaponUniqueSkillLevelAverage()
        {
            long level_total = 0;
            long level_total_count = 0;
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_WeaponSaveId >= 0)
                {
                    for (int ii = 0; ii < m_Param_WAC[i].m_Weapon_SkillIdList.Length; ii++)
                    {
                        if (m_Param_WAC[i].m_Weapon_SkillIdList[ii] >= 0)
                        {
                            if (m_Param_WAC[i].m_Weapon_SkillLearnFlagList[ii] == true)
                            {
                                level_total += m_Param_WAC[i].m_Weapon_Level;
                                level_total_count++;
                            }
                        }
                    }
                }
            }
            if (0 < level_total_count)
            {
                return ((float)level_total) / ((float)level_total_count);
            }
            return 0.0f;
        }
        /// <summary>
        /// True when any weapon-holding slot reaches the threshold, and equality passes: a
        /// threshold of 50 is met by a weapon with exactly 50.
        /// </summary>
        public bool IsExistWeaponRankPoint(long a_weapon_rankpoint)
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_WeaponSaveId >= 0)
                {
                    if (m_Param_WAC[i].m_Weapon_RankPoint >= a_weapon_rankpoint)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// This and the next two checks skip slots without a weapon (or, for the character check,
        /// without a character) and return on the first match. An all-empty team returns false.
        /// </summary>
        public bool IsExistWeaponKind(long a_weapon_kind)
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_WeaponSaveId >= 0)
                {
                    if (m_Param_WAC[i].m_Weapon_Kind == a_weapon_kind)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool IsExistWeaponMasterId(long a_weapon_masterid)
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_WeaponSaveId >= 0)
                {
                    if (m_Param_WAC[i].m_WeaponMasterId == a_weapon_masterid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public bool IsExistCharaMasterId(long a_chara_masterid)
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_CharaSaveId >= 0)
                {
                    if (m_Param_WAC[i].m_CharaMasterId == a_chara_masterid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Negative entries in the skill list are skipped, so a negative id never matches. Learn
        /// flags are not read here, so an unlearned skill id also counts.
        /// </summary>
        public bool IsExistWeaponSkillId(long a_weapon_skillid)
        {
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (m_Param_WAC[i].m_WeaponSaveId >= 0)
                {
                    for (int ii = 0; ii < m_Param_WAC[i].m_Weapon_SkillIdList.Length; ii++)
                    {
                        if (m_Param_WAC[i].m_Weapon_SkillIdList[ii] >= 0)
                        {
                            if (m_Param_WAC[i].m_Weapon_SkillIdList[ii] == a_weapon_skillid)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }




        /// <summary>
        /// a_position must be 0 to 4, or the array access throws. A slot without a character always
        /// fails, and a_check_unit also demands a weapon. The ComUser checks then run in the order
        /// organize, expedition, support, and the first one returning true for the weapon and
        /// character pair rejects the slot.
        /// </summary>
        public bool IsOK(int a_position, bool a_check_unit, bool a_check_organize, bool a_check_expedition, bool a_check_support)
        {
            if (m_Param_WAC[a_position].m_CharaSaveId <= -1)
            {
                return false;
            }
            if (a_check_unit == true)
            {//ユニット変更かどうか
                if ((m_Param_WAC[a_position].m_CharaSaveId <= -1) || (m_Param_WAC[a_position].m_WeaponSaveId <= -1))
                {
                    return false;
                }
            }
            if (a_check_organize == true)
            {
                if (ComUser.ExistCheck_Organize(m_Param_WAC[a_position].m_WeaponSaveId, m_Param_WAC[a_position].m_CharaSaveId) == true)
                {
                    return false;
                }
            }
            if (a_check_expedition == true)
            {
                if (ComUser.ExistCheck_Expedition(m_Param_WAC[a_position].m_WeaponSaveId, m_Param_WAC[a_position].m_CharaSaveId) == true)
                {
                    return false;
                }
            }
            if (a_check_support == true)
            {
                if (ComUser.ExistCheck_Support(m_Param_WAC[a_position].m_WeaponSaveId, m_Param_WAC[a_position].m_CharaSaveId) == true)
                {
                    return false;
                }
            }
            return true;
        }
        //派遣可能なキャラ(武器)の数
        public int GetUnitCount()
        {
            // Counts slots that pass every check, including the weapon requirement.
            int ret = 0;
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (IsOK(i, true, true, true, true) == true)
                {
                    ret++;
                }
            }
            return ret;
        }
        //ダイアログ用：派遣可能なキャラ(武器)の数
        public int GetViewUnitCount()//武器は関係ない
        {
            // Differs from GetUnitCount only by skipping the weapon requirement, so its count can
            // be equal or larger but never smaller.
            int ret = 0;
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                if (IsOK(i, false, true, true, true) == true)
                {
                    ret++;
                }
            }
            return ret;
        }

        public LayoutParam_WeaponAndChara GetParamWAC(int a_position)
        {
            // Returns the slot object itself, so edits through it change this team. SetCharaSaveId
            // and Copy replace slot objects, after which an earlier reference no longer belongs to
            // the team.
            return m_Param_WAC[a_position];
        }
        public void EquipCheck()
        {
            //装備状態を確認
            for (int i = 0; i < m_Param_WAC.Length; i++)
            {
                // Rebuilds every slot from its stored character id, so the slot's weapon becomes
                // whatever that character has equipped now. Only the character id carries over.
                SetCharaSaveId(m_Param_WAC[i].m_CharaSaveId, i);
            }
        }
        public void SetCharaSaveId(long a_charasaveid, int a_position)
        {
            // Resolves the character, then its equipped weapon (only when EquipWeaponId >= 0),
            // then each one's param data; a lookup that finds nothing leaves everything depending
            // on it null. The slot is always replaced by a new object, so a negative id rebuilds
            // it from all-null arguments.
            OwnerChara ownerchara = null;
            ParamChara paramchara = null;
            OwnerWeapon ownerweapon = null;
            ParamWeapon paramweapon = null;
            if (a_charasaveid >= 0)
            {
                ownerchara = ComUser.GetCharaIdToOwnerChara(a_charasaveid);
            }
            if (ownerchara != null)
            {
                if (ownerchara.EquipWeaponId >= 0)
                {
                    ownerweapon = ComUser.GetWeaponIdToOwnerWeapon(ownerchara.EquipWeaponId);
                }
            }
            if (ownerweapon != null)
            {
                paramweapon = ownerweapon.GetParamWeapon();
            }
            if (ownerchara != null)
            {
                paramchara = ownerchara.GetParamChara();
            }
            m_Param_WAC[a_position] = new LayoutParam_WeaponAndChara();
            m_Param_WAC[a_position].SetParam(ownerchara, paramchara, ownerweapon, paramweapon);
        }
    }

    /// <summary>
    /// The conquest id fields use -1 for none. m_OrganizeParamList_LastSave is the team kept across
    /// sessions, and the load and save methods replace it rather than edit it.
    /// </summary>
    public class ExpeditionWorkData : ILayoutDataWorkData
    {
        public long m_Select_ConquestId = -1;
        public List<QuestListItem> m_QuestList;
        public long m_NeedOpenStartDialog_ConquestId = -1;
        public bool m_NeedOpenExecuteDialog_Flag;
        public OrganizeParamList m_OrganizeParamList_LastSave;
        public bool m_NoticeFlag = true;
        public ExpeditionWorkData()
        {
            // The constructor starts with an empty quest list and an empty last-save team;
            // OrganizeParamSet_LocalLoad is what restores the stored team.
            m_QuestList = new List<QuestListItem>();
            m_Select_ConquestId = -1;
            m_NeedOpenStartDialog_ConquestId = -1;
            m_NeedOpenExecuteDialog_Flag = false;
            m_OrganizeParamList_LastSave = new OrganizeParamList();
            m_NoticeFlag = true;
        }

        public void OrganizeParamSet_LocalLoad()
        {
            // The last-save team is reset before reading, so a failure below leaves an empty team
            // rather than a stale one.
            m_OrganizeParamList_LastSave = new OrganizeParamList();
            // Any exception while reading or parsing replaces the stored text with an empty
            // object. Unlike the save path, no ContSave follows here.
            try
            {
                string load_text = ComOption.GetExpeditionData();
                // A missing or empty store is parsed as an empty object, which yields no team and
                // no error.
                if (load_text == null)
                {
                    load_text = "{}";
                }
                else if (load_text == string.Empty)
                {
                    load_text = "{}";
                }
                LitJson.JsonData load_basejsondata = LitJson.JsonMapper.ToObject(load_text);
                if (load_basejsondata != null)
                {
                    // Versions at or below 0 become 0.
                    long load_version = LayoutDataTool.Json_GetLongValue(load_basejsondata, "expedition_organize_ver");
                    if (load_version <= 0)
                    {
                        load_version = 0;
                    }
                    //Listで保存してあるが実質添字０しかない
                    LitJson.JsonData listjsondata = LayoutDataTool.Json_GetItem(load_basejsondata, "expedition_organize");
                    if (listjsondata != null)
                    {
                        // Every entry is decoded, but only one with conquestid 0 replaces the
                        // last-save team, and if several have id 0 the last one wins. For example,
                        // {"expedition_organize":[{"conquestid":0,"charasaveidlist":[12,-1,-1,-1,-1]}]}
                        // gives slot 0 built from character 12 and four empty slots.
                        for (int i = 0; i < listjsondata.Count; i++)
                        {
                            LitJson.JsonData jsondata = listjsondata[i];
                            if (jsondata != null)
                            {
                                long load_conquestid = LayoutDataTool.Json_GetLongValue(jsondata, "conquestid");
                                if (load_conquestid >= 0)
                                {
                                    LitJson.JsonData load_jsondata = LayoutDataTool.Json_GetItem(jsondata, "charasaveidlist");
                                    if (load_jsondata != null)
                                    {
                                        OrganizeParamList organize_paramlist = new OrganizeParamList();
                                        for (int ii = 0; ii < load_jsondata.Count; ii++)
                                        {
                                            // Index ii is used as the slot position, so a list
                                            // longer than five throws, and the catch then resets
                                            // the stored text.
                                            organize_paramlist.SetCharaSaveId(LayoutDataTool.Json_GetLongValue(load_jsondata, ii), ii);
                                        }
                                        if (load_conquestid == 0)
                                        {//依頼指定なし
                                            m_OrganizeParamList_LastSave.Copy(organize_paramlist);
                                            // Stored data carries no success rate, so it is
                                            // cleared to -1 here.
                                            m_OrganizeParamList_LastSave.SetSuccessRate(-1, -1, -1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                //失敗
                ComOption.SetExpeditionData("{}");
            }
        }
        public void OrganizeParamSet_LocalSave(OrganizeParamList a_organize_paramlist)
        {
            try
            {
                // The in-memory team is updated first, so it holds a_organize_paramlist's team
                // even if reading or writing the stored text fails later.
                m_OrganizeParamList_LastSave = new OrganizeParamList();
                m_OrganizeParamList_LastSave.Copy(a_organize_paramlist);
                m_OrganizeParamList_LastSave.SetSuccessRate(-1, -1, -1);//結果を記録しないように
                string load_text = ComOption.GetExpeditionData();
                if (load_text == null)
                {
                    load_text = "{}";
                }
                else if (load_text == string.Empty)
                {
                    load_text = "{}";
                }
                // The existing stored object is parsed and edited, so any other keys already in it
                // are written back unchanged.
                LitJson.JsonData load_basejsondata = LitJson.JsonMapper.ToObject(load_text);
                if (load_basejsondata != null)
                {
                    //Listで保存してあるが実質添字０しかない
                    LitJson.JsonData save_jsondatalist = LitJson.JsonMapper.ToObject("[]");
                    // Exactly one entry with conquestid 0 is written, replacing whatever list was
                    // stored. Only character ids are saved; weapons come back on load from each
                    // character's equipped weapon through SetCharaSaveId.
                    LitJson.JsonData save_jsondata = LitJson.JsonMapper.ToObject("{}");
                    save_jsondata["conquestid"]
                    = 0L;
                    //依頼未指定で記録
                    save_jsondata["charasaveidlist"]
                    = LitJson.JsonMapper.ToObject("[-1,-1,-1,-1,-1]");
                    for (int i = 0; i < m_OrganizeParamList_LastSave.GetPositionMax(); i++)
                    {
                        // The list starts as five -1 values, and each position is overwritten with
                        // that slot's m_CharaSaveId.
                        save_jsondata["charasaveidlist"][i]
                        = m_OrganizeParamList_LastSave.GetParamWAC(i).m_CharaSaveId;
                    }
                    save_jsondatalist.Add(save_jsondata);
                    load_basejsondata["expedition_organize"] = save_jsondatalist;
                    // The version key is set to 1 on every save.
                    load_basejsondata["expedition_organize_ver"]
                    = 1;
                    ComOption.SetExpeditionData(load_basejsondata.ToJson());
                }
                else
                {
                    // If parsing gave no object, the store is reset to an empty object.
                    ComOption.SetExpeditionData("{}");
                }
            }
            catch (System.Exception)
            {
                //失敗
                ComOption.SetExpeditionData("{}");
            }
            // ContSave runs after both the success and failure paths, so a reset to an empty
            // object also goes through it.
            ComOption.ContSave();
        }

        public void OrganizeParamSet_EquipCheck()
        {
            // Refreshes the last-save team and every quest's team from current equipment, then
            // clears their success rates so none computed for the old equipment remains.
            if (m_OrganizeParamList_LastSave != null)
            {
                m_OrganizeParamList_LastSave.EquipCheck();
                m_OrganizeParamList_LastSave.SetSuccessRate(-1, -1, -1);
            }
            for (int i = 0; i < m_QuestList.Count; i++)
            {
                if (m_QuestList[i].organize_paramlist != null)
                {
                    m_QuestList[i].organize_paramlist.EquipCheck();
                    m_QuestList[i].organize_paramlist.SetSuccessRate(-1, -1, -1);
                }
            }
        }
    }

    /// <summary>
    /// 終了までの残り時間を算出する.
    /// </summary>
    public static long CalcMagicStoneCountFinish(long a_fix_time, ref long a_out_divtime)
    {
        // When the server clock or a_fix_time is not positive, the fixed default 99999999 is
        // written to a_out_divtime. Otherwise the value comes from UtilClock.GetDateTimeDiv,
        // called with the end time first and the server time second. The remaining time reaches
        // the caller through the ref argument.
        long ret_nokori = 99999999;
        long term_endtime = a_fix_time;
        {
            long server_time = ComUpdate.Instance.GetServerClockLong();
            if ((server_time > 0) && (term_endtime > 0))
            {
                ret_nokori = UtilClock.GetDateTimeDiv(term_endtime, server_time, false);
            }
        }
        a_out_divtime = ret_nokori;
        return 1;
    }
}
