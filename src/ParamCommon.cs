/*
 * Keeps game master data and tuning values in static storage shared by the whole program. The
 * static constructor sets numeric defaults and preallocates most record arrays at fixed
 * capacities, filling each slot with a new object, while lookup tables can be replaced wholesale
 * through property setters. Lookups either index an array directly or scan it for the first record
 * whose field matches, returning null or -1 on a miss. Level and rank queries clamp inputs above
 * the table to its last entry, so those tables must be assigned with the expected shapes before
 * queries run.
 */
using UnityEngine;

/// <summary>
/// パラメーターの一括管理
/// </summary>
internal static class ParamCommon
{
    /// <summary>
    /// Offsets into the last dimension of m_WeaponRareParamUpTbl: five stats with eight values
    /// each, so NUM is 40, the size the constructor allocates for that dimension.
    /// </summary>
    public enum eWeaponRareParamUpTbl
    {					
    	HP_DEF_MIN = 0,	// デフォルト下限値
    	HP_DEF_RANGE,		// デフォルト幅
    	HP_LIMIT_MIN,		// 制限解除下限値
    	HP_LIMIT_RANGE,	// 制限解除幅
    	HP_LIMIT_150_MIN,	// 150制限解除下限値
    	HP_LIMIT_150_RANGE,// 150制限解除幅
    	HP_LIMIT_200_MIN,	// 200制限解除下限値
    	HP_LIMIT_200_RANGE,// 200制限解除幅

    	ATK_DEF_MIN,		// デフォルト下限値
    	ATK_DEF_RANGE,	// デフォルト幅
    	ATK_LIMIT_MIN,	// 制限解除下限値
    	ATK_LIMIT_RANGE,	// 制限解除幅
    	ATK_LIMIT_150_MIN,// 150制限解除下限値
    	ATK_LIMIT_150_RANGE,// 150制限解除幅
    	ATK_LIMIT_200_MIN,// 200制限解除下限値
    	ATK_LIMIT_200_RANGE,// 200制限解除幅

    	DEF_DEF_MIN,		// デフォルト下限値
    	DEF_DEF_RANGE,	// デフォルト幅
    	DEF_LIMIT_MIN,	// 制限解除下限値
    	DEF_LIMIT_RANGE,	// 制限解除幅
    	DEF_LIMIT_150_MIN,// 150制限解除下限値
    	DEF_LIMIT_150_RANGE,// 150制限解除幅
    	DEF_LIMIT_200_MIN,// 200制限解除下限値
    	DEF_LIMIT_200_RANGE,// 200制限解除幅

    	MAG_ATK_DEF_MIN,	// デフォルト下限値
    	MAG_ATK_DEF_RANGE,// デフォルト幅
    	MAG_ATK_LIMIT_MIN,// 制限解除下限値
    	MAG_ATK_LIMIT_RANGE,// 制限解除幅
    	MAG_ATK_LIMIT_150_MIN,// 150制限解除下限値
    	MAG_ATK_LIMIT_150_RANGE,// 150制限解除幅
    	MAG_ATK_LIMIT_200_MIN,// 200制限解除下限値
    	MAG_ATK_LIMIT_200_RANGE,// 200制限解除幅

    	MAG_DEF_DEF_MIN,	// デフォルト下限値
    	MAG_DEF_DEF_RANGE,// デフォルト幅
    	MAG_DEF_LIMIT_MIN,// 制限解除下限値
    	MAG_DEF_LIMIT_RANGE,// 制限解除幅
    	MAG_DEF_LIMIT_150_MIN,// 150制限解除下限値
    	MAG_DEF_LIMIT_150_RANGE,// 150制限解除幅
    	MAG_DEF_LIMIT_200_MIN,// 200制限解除下限値
    	MAG_DEF_LIMIT_200_RANGE,// 200制限解除幅

    	NUM,				// 最大数
    }

    // ランクアップ用パラメータ
    public enum eWeaponRankUpParamItem
    {
        /// <summary>
        /// Selects the per-stat row of m_WeaponRankUpParam in GetWeaponRankUpParam; LIFE, value 0,
        /// is also the row GetWeaponRankUpLimit reads its limit from.
        /// </summary>
        LIFE = 0,
        ATK,
        DEF,
        MAG_ATK,
        NUM
    }

    public enum eSkillUpItem
    {
        PER = 0,    // 確率
        NUM,
    }

    // 武器タイプ(ParamChara.GetWeaponSkill の種類番号)
    public enum eWeaponType
    {
        WEP_TYPE_0 = 0,
        WEP_TYPE_1,
        WEP_TYPE_2,
        WEP_TYPE_3,
        /// <summary>
        /// Value 4 has no name here, so a cast of 4 to this enum gives an unnamed value.
        /// </summary>
        WEP_TYPE_5 = 5,
    }

    // チュートリアル編成(UserOrgListTutorial.bytes)の列
    public enum UserOrgData
    {
        /// <summary>
        /// Column positions within one tutorial formation row; NUM, 4, is the column count.
        /// </summary>
        CHARA_NO = 0,   // キャラNo.
        CHARA_LEVEL,    // キャラレベル
        WEAPON_NO,      // 武具No.
        WEAPON_LEVEL,   // 武具レベル
        NUM,
    }

    // データ数
    public const int PARAM_WEAPON_DATA_MAX = 2048;
    /// <summary>
    /// Together with the weapon capacity above, these fix the lengths of the weapon, skill, chara,
    /// item, corpse and effect arrays built in the constructor; the spirit array is not built there
    /// and takes whatever length its setter receives.
    /// </summary>
    public const int PARAM_SKILL_DATA_MAX = 1024;
    public const int PARAM_SPIRIT_DATA_MAX = 1024;
    public const int PARAM_CHARA_DATA_MAX = 512;
    public const int PARAM_ITEM_DATA_MAX = 512;
    public const int PARAM_CORPSE_DATA_MAX = 256;
    public const int PARAM_EFFECT_DATA_MAX = 512;

    /// <summary>
    /// Sizes the level dimension of m_WeaponLevelUpParamTbl (200 entries) and
    /// m_WeaponLevelUpAjustTbl (201 entries, so index 200 exists); GetWeaponLevelExp rejects levels
    /// above 201.
    /// </summary>
    public const int PARAM_WEAPON_LEVEL_MAX = 200;

    /// <summary>
    /// Sizes the level dimension of m_CharaLevelUpParamTbl and also supplies the default for
    /// BombCreateCountMax.
    /// </summary>
    public const int PARAM_CHARA_LEVEL_MAX = 99;
    public const int PARAM_CHARA_DROP_ITEM_ID = 148;

    // マスタデータ
    private static ParamWeapon[] m_Weapon; 	
    private static ParamSkill[] m_Skill; 	
    private static ParamSpirit[] m_Spirit; 	
    private static ParamChara[] m_Chara; 	
    private static ParamItem[] m_Item; 		
    private static ParamCorpse[] m_Corpse;
    private static ParamEffectList[] m_effect;
    private static CpuOrgListParam m_CpuOrgTutorial;
    // パラメータ上限値テーブル
    private static int[,]    m_WeaponRareLevelMax;
    private static int[,,]   m_WeaponRareParamUpTbl;
    private static int[]     m_WeaponLevelUpAjustTbl;
    /// <summary>
    /// Level count the weapon level clamps use; it is written only in the constructor, and level
    /// entries at or past it are never read.
    /// </summary>
    private static int       m_WeaponLevelUpParamTbl_Length_Level;
    private static int[,,]   m_WeaponLevelUpParamTbl;
    // 限界突破パラメータ
    private static int[][][] m_WeaponRankUpParam;
    private static int[]     m_WeaponSkillAddMoney;
    private static int[,,]   m_WeaponSkillUpPerAndMoney;
    private static int[,]    m_WeaponSkillLevelAjust;
    // キャラ表示組み合わせテーブル
    private static int[,]    m_CharaBodyAssetsList;

    /// <summary>
    /// Level count the chara level clamp uses; written only in the constructor.
    /// </summary>
    private static int       m_CharaLevelUpParamTbl_Length_Level;
    private static int[,]    m_CharaLevelUpParamTbl;

	private static int[,] m_UserOrgTutorial;

	private static int[,] m_UserOrgTutoSkill;

    static ParamCommon()
    {
        // These defaults stay in effect until the matching property setter overwrites them.
        m_WeaponLevelUpAdjust = 1.0f;

        m_SoloQuestRetryNeedMagStone = 10;
        m_CorpsRetryNeedMagStone = 10;
        m_WeaponMaxUpNeedMagStone = 10;
        m_BombCreateMaxUpNeedMagStone = 10;
        // タイム
        m_BombCreateFinishTime = 10;
        m_BombCreateFinishNeedMagStone = 10;
        // カウント
        m_BombCreateCountMax = ParamCommon.PARAM_CHARA_LEVEL_MAX;
        // タイム
        m_BuildFinishTime = 10;
        m_BuildFinishNeedMagStone = 10;

        // 武器装飾追加
        m_WeaponAddSlotNum = 5;
        m_WeaponAddLimit = 100;

        m_MaxUnionBoardThreadCount = 10;
        m_MaxUnionBoardCommentCount = 30;
        m_MaxUnionBoardThreadChara = 19;
        m_MaxUnionBoardCommentChara = 100;

        // Every slot of the weapon, skill, chara, item, corpse and effect arrays gets its own new
        // object, so the scans below can call GetParam on each slot without a null check.
        m_Weapon = new ParamWeapon[PARAM_WEAPON_DATA_MAX];
        for (int i = 0; i < ParamCommon.PARAM_WEAPON_DATA_MAX; i++)
        {
            m_Weapon[i] = new ParamWeapon();
        }

        m_Skill = new ParamSkill[ParamCommon.PARAM_SKILL_DATA_MAX];
        for (int i = 0; i < ParamCommon.PARAM_SKILL_DATA_MAX; i++)
        {
            m_Skill[i] = new ParamSkill();
        }

        m_Chara = new ParamChara[ParamCommon.PARAM_CHARA_DATA_MAX];
        for (int i = 0; i < ParamCommon.PARAM_CHARA_DATA_MAX; i++)
        {
            m_Chara[i] = new ParamChara();
        }

        m_Item = new ParamItem[ParamCommon.PARAM_ITEM_DATA_MAX];
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; i++)
        {
            m_Item[i] = new ParamItem();
        }

        m_Corpse = new ParamCorpse[ParamCommon.PARAM_CORPSE_DATA_MAX];
        for (int i = 0; i < m_Corpse.Length; i++)
        {
            m_Corpse[i] = new ParamCorpse();
        }

        m_effect = new ParamEffectList[ParamCommon.PARAM_EFFECT_DATA_MAX];
        for (int i = 0; i < ParamCommon.PARAM_EFFECT_DATA_MAX; i++)
        {
            m_effect[i] = new ParamEffectList();
        }

        m_WeaponRareLevelMax = new int[(int)eRare.NUM, 1];
        // Sized [19, rarity count, 40] and all zero until the setter replaces the whole array.
        m_WeaponRareParamUpTbl = new int[19, (int)eRare.NUM, 40];

        // One entry more than the level maximum, so index PARAM_WEAPON_LEVEL_MAX, 200, is valid.
        m_WeaponLevelUpAjustTbl = new int[ParamCommon.PARAM_WEAPON_LEVEL_MAX + 1];
        m_WeaponLevelUpParamTbl_Length_Level = PARAM_WEAPON_LEVEL_MAX;
        // Laid out [rarity, eWepLvUpInfo entry, level - 1]; all zero until replaced, so lookups
        // before then return 0.
        m_WeaponLevelUpParamTbl = new int[(int)eRare.NUM, (int)eWepLvUpInfo.NUM, m_WeaponLevelUpParamTbl_Length_Level];

        m_CharaLevelUpParamTbl_Length_Level = PARAM_CHARA_LEVEL_MAX;
        // Laid out [rarity, level - 1] with 99 level entries.
        m_CharaLevelUpParamTbl = new int[(int)eRare.NUM, m_CharaLevelUpParamTbl_Length_Level];
    }

    /// <summary>
    /// The constructor does not allocate this array, so GetSpirit needs it set first.
    /// </summary>
    public static ParamSpirit[] Spirit
    {
        set { m_Spirit = value; }
        get { return m_Spirit; }
    }

    /// <summary>
    /// Get-only, but callers still receive the live array and can change its slots.
    /// </summary>
    public static ParamEffectList[] effect
    {
        get { return m_effect; }
    }

    public static CpuOrgListParam CpuOrgTutorial
    {
        set { m_CpuOrgTutorial = value; }
        get { return m_CpuOrgTutorial; }
    }

    public static int[,] WeaponRareLevelMax
    {
        set { m_WeaponRareLevelMax = value; }
        get { return m_WeaponRareLevelMax; }
    }

    public static int[,,] WeaponRareParamUpTbl
    {
        set { m_WeaponRareParamUpTbl = value; }
        get { return m_WeaponRareParamUpTbl; }
    }

    public static int[] WeaponLevelUpAjustTbl
    {
        set { m_WeaponLevelUpAjustTbl = value; }
        get { return m_WeaponLevelUpAjustTbl; }
    }

    /// <summary>
    /// Assigning a new table leaves m_WeaponLevelUpParamTbl_Length_Level at 200, so the replacement
    /// needs at least 200 entries in its level dimension or clamped lookups throw.
    /// </summary>
    public static int[,,] WeaponLevelUpParamTbl
    {
        set { m_WeaponLevelUpParamTbl = value; }
        get { return m_WeaponLevelUpParamTbl; }
    }

    /// <summary>
    /// The constructor leaves this table null, as it does WeaponSkillAddMoney,
    /// WeaponSkillUpPerAndMoney, WeaponSkillLevelAjust, CharaBodyAssetsList, CpuOrgTutorial and the
    /// two tutorial tables, so their getters return null until assigned.
    /// </summary>
    public static int[][][] WeaponRankUpParam
    {
        set { m_WeaponRankUpParam = value; }
        get { return m_WeaponRankUpParam; }
    }

    public static int[] WeaponSkillAddMoney
    {
        set { m_WeaponSkillAddMoney = value; }
        get { return m_WeaponSkillAddMoney; }
    }

    public static int[,,] WeaponSkillUpPerAndMoney
    {
        set { m_WeaponSkillUpPerAndMoney = value; }
        get { return m_WeaponSkillUpPerAndMoney; }
    }

    public static int[,] WeaponSkillLevelAjust
    {
        set { m_WeaponSkillLevelAjust = value; }
        get { return m_WeaponSkillLevelAjust; }
    }

    public static int[,] CharaBodyAssetsList
    {
        set { m_CharaBodyAssetsList = value; }
        get { return m_CharaBodyAssetsList; }
    }
    /// <summary>
    /// As with the weapon table, a replacement needs at least 99 level entries per rarity, since
    /// the clamp length stays at its constructor value.
    /// </summary>
    public static int[,] CharaLevelUpParamTbl
    {
        set { m_CharaLevelUpParamTbl = value; }
        get { return m_CharaLevelUpParamTbl; }
    }

    public static int[,] UserOrgTutorial
    {
        set { m_UserOrgTutorial = value; }
        get { return m_UserOrgTutorial; }
    }

    public static int[,] UserOrgTutoSkill
    {
        set { m_UserOrgTutoSkill = value; }
        get { return m_UserOrgTutoSkill; }
    }

    /// <summary>
    /// 武器数
    /// </summary>
    public static int WeaponNum
    {
        // A plain stored count, separate from PARAM_WEAPON_DATA_MAX; no lookup here uses it as a
        // bound or checks it against the array length.
        set { m_WeaponNum = value; }
        get { return m_WeaponNum; }
    }
    private static int m_WeaponNum;

    /// <summary>
    /// スキル数
    /// </summary>
    public static int SkillNum
    {
        set { m_SkillNum = value; }
        get { return m_SkillNum; }
    }
    private static int m_SkillNum;

    /// <summary>
    /// キャラ数
    /// </summary>
    public static int CharaNum
    {
        set { m_CharaNum = value; }
        get { return m_CharaNum; }
    }
    private static int m_CharaNum;

    /// <summary>
    /// アイテム数
    /// </summary>
    public static int ItemNum
    {
        set { m_ItemNum = value; }
        get { return m_ItemNum; }
    }
    private static int m_ItemNum;

    /// <summary>
    /// 精霊数
    /// </summary>
    public static int SpiritDataNum
    {
        set { m_SpiritDataNum = value; }
        get { return m_SpiritDataNum; }
    }
    private static int m_SpiritDataNum;

    #region 武器強化用パラメータ
    /// <summary>
    /// 武器レベルアップの経験値割合
    /// </summary>
    public static float WeaponLevelUpAdjust
    {
        set { m_WeaponLevelUpAdjust = value; }
        get { return m_WeaponLevelUpAdjust; }
    }
    private static float m_WeaponLevelUpAdjust;
    #endregion

    #region マグストーン
    /// <summary>
    /// マグストーン使用でリタイアを回避する際に必要なマグストーン
    /// </summary>
    public static int SoloQuestRetryNeedMagStone
    {
        set { m_SoloQuestRetryNeedMagStone = value; }
        get { return m_SoloQuestRetryNeedMagStone; }
    }
    private static int m_SoloQuestRetryNeedMagStone;

    /// <summary>
    /// マグストーン使用で再挑戦が可能になる際に必要なマグストーン
    /// </summary>
    public static int CorpsRetryNeedMagStone
    {
        set { m_CorpsRetryNeedMagStone = value; }
        get { return m_CorpsRetryNeedMagStone; }
    }
    private static int m_CorpsRetryNeedMagStone;
    #endregion

    #region 武器のマックスアップ
    /// <summary>
    /// 武器のマックスアップを行う際に必要なマグストーン
    /// </summary>
    public static int WeaponMaxUpNeedMagStone
    {
        set { m_WeaponMaxUpNeedMagStone = value; }
        get { return m_WeaponMaxUpNeedMagStone; }
    }
    private static int m_WeaponMaxUpNeedMagStone;
    #endregion

    #region 爆弾生成
    /// <summary>
    /// 爆弾生成を行う際に必要なマグストーン
    /// </summary>
    public static int BombCreateMaxUpNeedMagStone
    {
        set { m_BombCreateMaxUpNeedMagStone = value; }
        get { return m_BombCreateMaxUpNeedMagStone; }
    }
    private static int m_BombCreateMaxUpNeedMagStone;

    /// <summary>
    /// 爆弾生成完了にかかる時間
    /// </summary>
    public static int BombCreateFinishTime
    {
        set { m_BombCreateFinishTime = value; }
        get { return m_BombCreateFinishTime; }
    }
    private static int m_BombCreateFinishTime;

    /// <summary>
    /// 爆弾生成完了にかかるマグストーンの個数
    /// </summary>
    public static int BombCreateFinishNeedMagStone
    {
        set { m_BombCreateFinishNeedMagStone = value; }
        get { return m_BombCreateFinishNeedMagStone; }
    }
    private static int m_BombCreateFinishNeedMagStone;

    /// <summary>
    /// 爆弾生成で同時に生成できる最大カウント
    /// </summary>
    public static int BombCreateCountMax
    {
        set { m_BombCreateCountMax = value; }
        get { return m_BombCreateCountMax; }
    }
    private static int m_BombCreateCountMax;
    #endregion

    #region 建造物
    /// <summary>
    /// 建造完了にかかる時間
    /// </summary>
    public static int BuildFinishTime
    {
        set { m_BuildFinishTime = value; }
        get { return m_BuildFinishTime; }
    }
    private static int m_BuildFinishTime;

    /// <summary>
    /// 建造完了にかかるマグストーンの個数
    /// </summary>
    public static int BuildFinishNeedMagStone
    {
        set { m_BuildFinishNeedMagStone = value; }
        get { return m_BuildFinishNeedMagStone; }
    }
    private static int m_BuildFinishNeedMagStone;
    #endregion

    #region 武器との装飾追加
    /// <summary>
    /// 装飾追加のスロット数
    /// </summary>
    public static int WeaponAddSlotNum
    {
        set { m_WeaponAddSlotNum = value; }
        get { return m_WeaponAddSlotNum; }
    }
    private static int m_WeaponAddSlotNum;

    /// <summary>
    /// 装飾追加の上限
    /// </summary>
    public static int WeaponAddLimit
    {
        set { m_WeaponAddLimit = value; }
        get { return m_WeaponAddLimit; }
    }
    private static int m_WeaponAddLimit;
    #endregion

    #region  掲示板の上限
    /// <summary>
    /// Public fields behind the properties below, so a write through either the field or the
    /// property changes the same value; the constructor sets 10, 30, 19 and 100.
    /// </summary>
    public static int m_MaxUnionBoardThreadCount;
    public static int m_MaxUnionBoardCommentCount;
    public static int m_MaxUnionBoardThreadChara;
    public static int m_MaxUnionBoardCommentChara;

    public static int MaxUnionBoardThreadCount
    {
        set { m_MaxUnionBoardThreadCount = value; }
        get { return m_MaxUnionBoardThreadCount; }
    }

    public static int MaxUnionBoardCommentCount
    {
        set { m_MaxUnionBoardCommentCount = value; }
        get { return m_MaxUnionBoardCommentCount; }
    }

    public static int MaxUnionBoardThreadChara
    {
        set { m_MaxUnionBoardThreadChara = value; }
        get { return m_MaxUnionBoardThreadChara; }
    }

    public static int MaxUnionBoardCommentChara
    {
        set { m_MaxUnionBoardCommentChara = value; }
        get { return m_MaxUnionBoardCommentChara; }
    }
    #endregion

    /// <summary>
    /// 武器情報の取得
    /// </summary>
    /// <param name="no1">武器情報ID</param>
    /// <returns>格納されている武器情報</returns>
    public static ParamWeapon GetWeapon(int no1)
    {
        // Checks null, the upper bound and negatives in turn, so any out-of-range number returns
        // null instead of throwing, unlike GetItem2, GetCorpse and GetEffect.
        if (m_Weapon == null)
        {
            return null;
        }

        if (no1 >= m_Weapon.Length)
        {
            return null;
        }
        if (no1 < 0)
        {
            return null;
        }

        return m_Weapon[no1];
    }

    public static ParamWeapon GetWeaponFromWeaponId(int id)
    {
        // Scans all 2048 slots in order and returns the first whose WEAPON_ID equals id, so with
        // duplicate ids the lowest index wins; null when nothing matches.
        for (int i = 0; i < m_Weapon.Length; ++i)
        {
            if (m_Weapon[i].GetParam(ParamWeapon.WEAPON_ID) == id)
            {
                return m_Weapon[i];
            }
        }

        return null;
    }

    /// <summary>
    /// スキル情報の取得
    /// </summary>
    /// <param name="no1">スキル情報ID</param>
    /// <returns>格納されているスキル情報</returns>
    public static ParamSkill GetSkill(int no1)
    {
        // Same bounds rule as GetWeapon: numbers outside 0 to 1023 give null.
        if (0 <= no1 && no1 < m_Skill.Length)
        {
            return m_Skill[no1];
        }
        else
        {
            return null;
        }
    }

    public static ParamSkill GetSkillFromId(int skill_id)
    {
        // Matches on DATA_NO rather than the array position GetSkill takes; the first match in
        // array order wins.
        for (int i = 0; i < m_Skill.Length; ++i)
        {
            if (m_Skill[i].GetParam(ParamSkill.DATA_NO) == skill_id)
            {
                return m_Skill[i];
            }
        }

        return null;
    }



    public static ParamSpirit GetSpirit(int spirit_no)
    {
        // Loops to m_Spirit.Length, so a null array throws NullReferenceException; the first
        // record with a matching SPIRIT_NO wins, and null is returned otherwise.
        for (int i = 0; i < m_Spirit.Length; ++i)
        {
            if (m_Spirit[i].GetParam(ParamSpirit.SPIRIT_NO) == spirit_no)
            {
                return m_Spirit[i];
            }
        }

        return null;
    }

    public static ParamChara GetCharaFromDataNo(int no1)
    {
        if (0 <= no1 && no1 < m_Chara.Length)
        {
            return m_Chara[no1];
        }

        return null;
    }

    public static ParamChara GetCharaFromCharaNo(int no1)
    {
        // Compares CHARA_ID, the same field as GetCharaFromCharaId, so both methods return the
        // same record for the same number.
        for (int i = 0; i < ParamCommon.PARAM_CHARA_DATA_MAX; ++i)
        {
            if (m_Chara[i].GetParam(ParamChara.CHARA_ID) == no1)
            {
                return m_Chara[i];
            }
        }

        return null;
    }

    public static ParamChara GetCharaFromCharaId(int id)
    {
        for (int i = 0; i < ParamCommon.PARAM_CHARA_DATA_MAX; ++i)
        {
            if (m_Chara[i].GetParam(ParamChara.CHARA_ID) == id)
            {
                return m_Chara[i];
            }
        }
        return null;
    }

    public static ParamChara GetCharaFromCharaUniqueId(int id)
    {
        // Matches CHARA_UNIQUE_ID across all 512 slots; first match wins, null on a miss.
        for (int i = 0; i < ParamCommon.PARAM_CHARA_DATA_MAX; ++i)
        {
            if (m_Chara[i].GetParam(ParamChara.CHARA_UNIQUE_ID) == id)
            {
                return m_Chara[i];
            }
        }
        return null;
    }

    public static int GetCharaLevelExp(eRare rare, int level)
    {
        // Level n is stored at index n - 1, so level 1 reads index 0. Levels above 99 clamp: level
        // 120 gives 119, which is not below 99, so index 98, the level 99 value, is returned.
        // Level 0 or below yields a negative index and throws IndexOutOfRangeException.
        if (level - 1 < m_CharaLevelUpParamTbl_Length_Level)
        {
            return ParamCommon.m_CharaLevelUpParamTbl[(int)rare, level - 1];
        }
        else
        {
            return ParamCommon.m_CharaLevelUpParamTbl[(int)rare, m_CharaLevelUpParamTbl_Length_Level - 1];
        }
    }

    /// <summary>
    /// アイテムデータ情報取得
    /// </summary>
    /// <param name="no1">アイテムデータ情報ID</param>
    /// <returns>格納しているアイテムデータ情報</returns>
    public static ParamItem GetItem2(int no1)
    {
        // No bounds check: indexes outside 0 to 511 throw IndexOutOfRangeException instead of
        // returning null.
        return m_Item[no1];
    }

    public static ParamItem GetItemFromItemId(int item_id)
    {
        // Loops to the constant capacity, 512, rather than m_Item.Length; the first item with a
        // matching ITEM_ID wins.
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; ++i)
        {
            if (m_Item[i].GetParam(ParamItem.ITEM_ID) == item_id)
            {
                return m_Item[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Gives the array position of the first item with this ITEM_ID, a value GetItem2 accepts, or
    /// -1 on a miss.
    /// </summary>
    public static int GetArrayNoFromItemId(int item_id)
    {
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; ++i)
        {
            if (m_Item[i].GetParam(ParamItem.ITEM_ID) == item_id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Despite returning int, this gives the array position of the first item whose ITEM_NO
    /// matches, not the item itself, and -1 on a miss.
    /// </summary>
    public static int GetItemFromItemNo(int item_no)
    {
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; ++i)
        {
            if (m_Item[i].GetParam(ParamItem.ITEM_NO) == item_no)
            {
                return i;
            }
        }

        return -1;
    }

    public static int GetItemIdFromItemNo(int item_no)
    {
        // Maps ITEM_NO to ITEM_ID through the first matching record, returning -1 when no record
        // matches.
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; ++i)
        {
            if (m_Item[i].GetParam(ParamItem.ITEM_NO) == item_no)
            {
                return m_Item[i].GetParam(ParamItem.ITEM_ID);
            }
        }

        return -1;
    }
	
    public static int GetItemKindToId(ParamItem.eKind kind)
    {
        // Returns the ITEM_ID of the first item of this kind in array order, so later items of the
        // same kind are never returned.
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; ++i)
        {
            if (m_Item[i].GetParam(ParamItem.KIND) == (int)kind)
            {
                return m_Item[i].GetParam(ParamItem.ITEM_ID);
            }
        }

        return -1;
    }
    
    /// <summary>
    /// 死体の取得
    /// </summary>
    /// <param name="no1">死体ID</param>
    /// <returns>格納している死体</returns>
    public static ParamCorpse GetCorpse(int no1)
    {
        // No bounds check: indexes outside 0 to 255 throw IndexOutOfRangeException.
        return m_Corpse[no1];
    }

    public static ParamEffectList GetEffect(int no1)
    {
        // No bounds check: indexes outside 0 to 511 throw IndexOutOfRangeException.
        return m_effect[no1];
    }

    /// <summary>
    /// キャラの作業テーブルからオフセットを割り出す
    /// </summary>
    public static int GetCharaBodyOffset(int kind, int id1)
    {
        // Starts at 0, so a negative kind whose every base model id is 0 or below returns 0.
        int model_data_no = 0;

        //装備解除の場合は有効な武器を自動選択
        if (kind < 0)
        {
            // With no kind given, tries each weapon kind in enum order and keeps the first
            // non-negative model number; if every lookup returns a negative value, the last one is
            // returned.
            for (int i = 0; i < (int)eWeaponKind.NUM; i++)
            {
                int def_model_data_no = ComResources.m_ConvWeaponKindToModelId[i];
                if (def_model_data_no <= 0)
                {
                    continue;
                }

                // Adds id1 hundreds to the base id: base 3 with id1 2 gives 203, the number passed
                // to the asset lookup.
                def_model_data_no = def_model_data_no + id1 * 100;
                model_data_no = AssetBundleData.GetAssetSoldierModelDataNo(def_model_data_no);
                if (model_data_no >= 0)
                {
                    break;
                }
            }
        }
        else
        {
            // A given kind indexes the conversion table directly, without the non-positive base id
            // check the loop above applies.
            int def_model_data_no = ComResources.m_ConvWeaponKindToModelId[kind];
            def_model_data_no = def_model_data_no + id1 * 100;
            model_data_no = AssetBundleData.GetAssetSoldierModelDataNo(def_model_data_no);
        }

        return model_data_no;
    }

    public static int GetWeaponLevelUpInfo(eRare rare, eWepLvUpInfo type, int level, bool rev = false)
    {
        int v = 0;

        // Same level-to-index rule as GetCharaLevelExp, with levels above 200 clamped to index
        // 199.
        if (level - 1 < m_WeaponLevelUpParamTbl_Length_Level)
        {
            v = ParamCommon.m_WeaponLevelUpParamTbl[(int)rare, (int)type, level - 1];
        }
        else
        {
            v = ParamCommon.m_WeaponLevelUpParamTbl[(int)rare, (int)type, m_WeaponLevelUpParamTbl_Length_Level - 1];
        }

        if (!rev)
        {
            return v;
        }
        else
        {
            return v;
        }
    }

    public static int GetWeaponLevelExp(eRare rare, int level)
    {
        // Levels 0 and below, and levels over 201, return -1 before any indexing. Levels 200 and
        // 201 both pass and read index 199 below.
        if (level - 1 < 0)
        {
            return -1;
        }

        if (level - 1 > PARAM_WEAPON_LEVEL_MAX)
        {
            return -1;
        }

        if (level - 1 < m_WeaponLevelUpParamTbl_Length_Level)
        {
            // Reads the first eWepLvUpInfo entry for this rarity.
            return ParamCommon.m_WeaponLevelUpParamTbl[(int)rare, 0, level - 1];
        }
        else
        {
            return ParamCommon.m_WeaponLevelUpParamTbl[(int)rare, 0, m_WeaponLevelUpParamTbl_Length_Level - 1];
        }
    }

    // アイテム種類の名前取得
    public static string GetItemKindName(int kind, int master_id, bool short_name = false)
    {
        // Starts null so each case sets it only on success; the check after the switch turns any
        // miss into an empty string, so callers never get null.
        string name = null;
        eItemKind item_kind = (eItemKind)kind;
        switch (item_kind)
        {
            case eItemKind.WEAPON:
                {
                    // WEAPON and CHARA treat master_id as an array position, while the default
                    // case treats it as an ITEM_ID and searches for it.
                    ParamWeapon param_item = GetWeapon(master_id);
                    if (param_item != null)
                    {
                        if (short_name)
                        {
                            name = param_item.GetShortName();
                        }
                        else
                        {
                            name = param_item.GetName();
                        }
                    }
                    break;
                }
            case eItemKind.CHARA:
                {
                    ParamChara param_item = GetCharaFromDataNo(master_id);
                    if (param_item != null)
                    {
                        name = param_item.GetName();
                    }
                    break;
                }
            case eItemKind.MAG_STONE:
                {
                    // These kinds take a fixed text from the common message table instead of a
                    // master record.
                    name = ComMessage.GetText(ComMessage.eMesData.COMMON, 17);
                    break;
                }
            case eItemKind.MATERIAL:
                {
                    name = ComMessage.GetText(ComMessage.eMesData.COMMON, 18);
                    break;
                }
            case eItemKind.MONEY:
                {
                    name = ComMessage.GetText(ComMessage.eMesData.COMMON, 19);
                    break;
                }
            case eItemKind.BLACK:
                {
                    name = ComMessage.GetText(ComMessage.eMesData.COMMON, 26);
                    break;
                }
            default:
                {
                    ParamItem param_item = GetItemFromItemId(master_id);
                    if (param_item != null)
                    {
                        name = param_item.GetName();
                    }
                    break;
                }
        }

        if (name == null)
        {
            name = "";
        }

        return name;
    }

    public static eRare GetItemKindRare(int kind, int master_id)
    {
        eItemKind item_kind = (eItemKind)kind;
        switch (item_kind)
        {
            case eItemKind.WEAPON:
                {
                    // Requires master_id within the weapon array; out of range, GetWeapon yields
                    // null and the GetParam call throws NullReferenceException.
                    return (eRare)GetWeapon(master_id).GetParam(3);
                }
            default:
                break;
        }

        // Every kind other than WEAPON reports rarity C.
        return eRare.C;
    }

    public static int ConvBomDraSkillToBomDraTexNo(int skill_id)
    {
        for (int i = 0; i < ParamCommon.PARAM_ITEM_DATA_MAX; ++i)
        {
            // Only BOM_DRA items count; the first whose EFF_PARAM1 equals skill_id supplies its
            // EFF_PARAM2 as the texture number.
            if (m_Item[i].GetParam(ParamItem.KIND) == (int)ParamItem.eKind.BOM_DRA)
            {
                if (m_Item[i].GetParam(ParamItem.EFF_PARAM1) == skill_id)
                {
                    return m_Item[i].GetParam(ParamItem.EFF_PARAM2);
                }
            }
        }

        // 1 is the texture number used when no BOM_DRA item matches the skill id. The file name
        // builders below also fall back to 1 for values of 0 or less.
        return 1;
    }

    public static string GetBomDraTexAFileName(int bom_tex_no)
    {
        if (bom_tex_no <= 0)
        {
            bom_tex_no = 1;
        }
        // d3 pads to at least three digits: 7 gives btl_ico_bom007, 12 gives btl_ico_bom012, and
        // 1234 keeps all four digits.
        string file_name = "btl_ico_bom" + bom_tex_no.ToString("d3");

        return file_name;
    }

    public static string GetBomDraTexBFileName(int bom_tex_no)
    {
        if (bom_tex_no <= 0)
        {
            bom_tex_no = 1;
        }
        // Same padding as the A name with a different prefix: 7 gives btl_large_bom007.
        string file_name = "btl_large_bom" + bom_tex_no.ToString("d3");

        return file_name;
    }

    public static int GetWeaponRankUpLimit(eRare rare)
    {
        // Reads entry 0 of the LIFE row, which holds the rank limit; the table must be set through
        // WeaponRankUpParam first, since the constructor leaves it null.
        return m_WeaponRankUpParam[(int)rare][0][0];
    }

    public static int GetWeaponRankUpParam(eRare rare, ParamCommon.eWeaponRankUpParamItem item, int rank)
    {
        // Ranks of 0 or below return 100 without touching the table.
        int param = 100;
        if (rank <= 0)
        {
            param = 100;
        }
        else
        {
            // Entry 0 of each row is that row's limit, so ranks map to their own index: with limit
            // 5, rank 3 reads entry 3 and rank 7 clamps to entry 5. Each row therefore needs limit
            // + 1 entries.
            int limit = ParamCommon.m_WeaponRankUpParam[(int)rare][(int)item][0];
            if (rank >= limit)
            {
                param = ParamCommon.m_WeaponRankUpParam[(int)rare][(int)item][limit];
            }
            else
            {
                param = ParamCommon.m_WeaponRankUpParam[(int)rare][(int)item][rank];
            }
        }
        return param;
    }
}
