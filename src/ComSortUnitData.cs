/// <summary>
/// 一覧パネル1枚分のデータ.
/// ComSortData(並び替えの元データ)に、パネルに出す武器・スキル・兵・アイテムの値と、選択の条件(m_Filter*)、
/// 他人(フレンド・対戦相手)の値(m_Person*)を足したもの. SetData で元データを写して表示用の値を作る.
/// </summary>
public class ComSortUnitData : ComSortData
{
	/// <summary>
	/// Sizes every per-slot skill array and bounds every skill loop in this class; slot 0 is the
	/// slot IsSkillUp compares against each of the target's slots.
	/// </summary>
	public const int SKILL_MAX			= 3;	// スキル枠.
	/// <summary>
	/// First dimension of every m_PersonArena* array, with one entry per opponent unit.
	/// </summary>
	public const int ARENA_UNIT_MAX		= 4;	// 対戦相手の部隊数.

	// スキルアップアイテムの種類.
	public enum SkillUpItemType
	{
		/// <summary>
		/// IsSkillUpItem decides from DataType and DataKind alone, and this is the only value the
		/// class passes to it.
		/// </summary>
		NONE = 0,	// 種類を問わない.
	}

	//--------------------------------.
	// 選択の条件(一覧を出す側が入れる).
	//--------------------------------.
	public ComSortUnitData	m_FilterData;			// 比べる相手(強化する武器).
	public bool		m_FilterOrg;			// 編成中は不可.
	public bool		m_FilterTravel;			// 遠征中は不可.
	public bool		m_FilterLock;			// ロック中は不可.
	public bool		m_FilterEvo;			// 進化できないものは不可.
	public bool		m_FilterLvMax;			// レベル最大なら不可.
	public bool		m_FilterSameSkill;		// 同じスキルを上げられないものは不可.
	public bool		m_FilterSameWepGroup;	// 同じ武器系統でないものは不可.
	public bool		m_FilterSkillMatch;		// スキルの種類が合わないものは不可.
	public bool		m_OrgSkillSelDispFg;	// オリジナルスキルの選択表示.
	public bool		m_ForSoldFg;			// 売却用.

	//--------------------------------.
	// 武器.
	//--------------------------------.
	public int		m_WepMasterId;
	/// <summary>
	/// Set to -1 when the row has no owned weapon, both by ClearInfo and by SetWeaponInfo.
	/// </summary>
	public long		m_WepOwnerId;
	public string	m_WepName;
	public int		m_WepLvNow;
	/// <summary>
	/// ClearInfo resets it to 0 and nothing in this class sets it, so IsFilterWepLvMax sees 0 until
	/// the enhancement screen writes a value.
	/// </summary>
	public int		m_WepNextLv;			// 素材を捧げた後のレベル.
	public float	m_WepExpPer;			// 次のレベルまでの割合(0〜1).
	public int		m_WepRare;
	public int		m_WepKind;
	public int		m_WepGroupId;
	public int		m_WepImgNo;
	/// <summary>
	/// Owned weapons take their RankPoint, and master-only rows stay at 0; IsWepRankMax compares
	/// this or m_RankUpWepLv against m_WepRankMax.
	/// </summary>
	public int		m_WepRankNow;
	public int		m_WepRankMax;
	public int		m_WepVtl;
	public int		m_WepAtk;
	public int		m_WepDef;
	public int		m_WepRec;
	public int		m_WepCost;
	public bool		m_WepLock;
	public bool		m_WepOrg;
	public bool		m_WepOrgSub;
	public bool		m_WepTravel;
	public int		m_WepEvoMasterId;
	public int		m_Price;				// 売値.
	public int		m_ScaleNum;				// 売却で得る黒イシ.

	// 強化の予定(強化画面が入れる).
	public int		m_UpWepLv;
	/// <summary>
	/// ClearInfo zeroes this whole group and the m_RankUpWep* group on every UpdateInfo, so planned
	/// values must be written again after any SetData.
	/// </summary>
	public int		m_UpWepVtl;
	public int		m_UpWepAtk;
	public int		m_UpWepDef;
	public int		m_UpWepRec;
	public int		m_UpWepCost;
	public float	m_UpWepExpPer;
	/// <summary>
	/// IsWepRankMax(true) reads this field as the rank after enhancement.
	/// </summary>
	public int		m_RankUpWepLv;
	public int		m_RankUpWepVtl;
	public int		m_RankUpWepAtk;
	public int		m_RankUpWepDef;
	public int		m_RankUpWepRec;
	public int		m_RankUpWepCost;

	// スキル(0 がオリジナル).
	public int[]	m_SkillId			= new int[SKILL_MAX];
	/// <summary>
	/// Set to 1 for every slot of a weapon without an owner, otherwise to the owner's level;
	/// IsWepSkillUpCheck needs it above 0.
	/// </summary>
	public int[]	m_SkillLevel		= new int[SKILL_MAX];
	/// <summary>
	/// Stays 0 for slots whose skill is not in the master data, which makes IsWepSkillUpCheck false
	/// for them.
	/// </summary>
	public int[]	m_SkillLevelMax		= new int[SKILL_MAX];
	public int[]	m_SkillImgNo		= new int[SKILL_MAX];
	public int[]	m_SkillEnhType		= new int[SKILL_MAX];
	public string[]	m_SkillName			= new string[SKILL_MAX];
	public string[]	m_SkillDesc			= new string[SKILL_MAX];
	public string[]	m_SkillDesc2		= new string[SKILL_MAX];	// 次のレベルの説明.
	public int[]	m_SkillLevelUp		= new int[SKILL_MAX];		// 強化画面が入れる.
	public int[]	m_SkillLevelUpProb	= new int[SKILL_MAX];		// 強化画面が入れる.

	// 装備している兵.
	public string	m_SoldierName;
	public int		m_SoldierLevel;
	/// <summary>
	/// Set to -1 when no character is equipped or found.
	/// </summary>
	public int		m_SoldierNo;

	//--------------------------------.
	// アイテム.
	//--------------------------------.
	public int		m_ItemMasterId;
	/// <summary>
	/// Set to -1 when the item row has no owned item.
	/// </summary>
	public int		m_ItemOwnerId;
	public string	m_ItemName;
	public int		m_ItemNum;
	public int		m_ItemImageNo;
	public int		m_EvoItemUse;			// 進化に使う個数.

	//--------------------------------.
	// 他人(通信で入る).
	//--------------------------------.
	public long		m_PersonUserId;
	public int		m_PersonUserType;
	public string	m_PersonUserName;
	public int		m_PersonUserLevell;
	public string	m_PersonUserUnionName;
	public string	m_PersonLastAccessDate;
	public long		m_PersonWrathLevel;
	public int		m_PersonWeaponNo;
	public int		m_PersonWeaponImgNo;
	public int		m_PersonWeaponKind;
	public int		m_PersonWeaponRare;
	public int		m_PersonWeaponLevel;
	public int		m_PersonWeaponLevelMax;
	public int		m_PersonWeaponExp;
	public int		m_PersonWeaponRank;
	/// <summary>
	/// Cleared to -1, with level 0, which IsPersonSkillEnable reads as an empty slot.
	/// </summary>
	public int[]	m_PersonSkillId		= new int[SKILL_MAX];
	public int[]	m_PersonSkillLevel	= new int[SKILL_MAX];
	public int		m_PersonCharaNo;
	public int		m_PersonCharaImgNo;
	public int		m_PersonCharaLevel;
	public int		m_PersonCharaExp;
	public int		m_PersonRewardKind;
	public int		m_PersonRewardValue;
	public int		m_PersonRewardCount;

	// 対戦相手(部隊ごと).
	public int		m_PersonArenaOpponensId;
	public int		m_PersonArenaRank;
	public int		m_PersonArenaRankPoint;
	public int		m_PersonArenaCategory;
	public int		m_PersonArenaLeaderPos;
	public int		m_PersonArenaSupportForce;
	public int[]	m_PersonArenaWepMasterId	= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaWepRank		= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaWepLv			= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaWepLvMax		= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaWepExp			= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaSolMasterId	= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaSolLv			= new int[ARENA_UNIT_MAX];
	public int[]	m_PersonArenaSolExp			= new int[ARENA_UNIT_MAX];
	/// <summary>
	/// Indexed [unit, slot]; Clear sets every id to -1 and every level to 0.
	/// </summary>
	public int[,]	m_PersonArenaSkillId		= new int[ARENA_UNIT_MAX, SKILL_MAX];
	public int[,]	m_PersonArenaSkillLv		= new int[ARENA_UNIT_MAX, SKILL_MAX];

	/// <summary>
	/// C# runs the field initializers above before the base constructor, so all arrays already
	/// exist if base code calls a virtual method such as Clear.
	/// </summary>
	public ComSortUnitData() : base()
	{
	}

	/// <summary>
	/// 元の値に加えて, 他人(通信で入る)の値も写す(助っ人や対戦相手の一覧は写した行を表示する).
	/// </summary>
	public override void CopyTo(ComSortData data)
	{
		// base.CopyTo runs first, so the base values are copied even when the target is not a
		// ComSortUnitData and the method stops at the type check.
		base.CopyTo(data);
		ComSortUnitData unit = data as ComSortUnitData;
		if(unit == null)
		{
			return;
		}
		unit.m_PersonUserId = m_PersonUserId;
		unit.m_PersonUserType = m_PersonUserType;
		unit.m_PersonUserName = m_PersonUserName;
		unit.m_PersonUserLevell = m_PersonUserLevell;
		unit.m_PersonUserUnionName = m_PersonUserUnionName;
		unit.m_PersonLastAccessDate = m_PersonLastAccessDate;
		unit.m_PersonWrathLevel = m_PersonWrathLevel;
		unit.m_PersonWeaponNo = m_PersonWeaponNo;
		unit.m_PersonWeaponImgNo = m_PersonWeaponImgNo;
		unit.m_PersonWeaponKind = m_PersonWeaponKind;
		unit.m_PersonWeaponRare = m_PersonWeaponRare;
		unit.m_PersonWeaponLevel = m_PersonWeaponLevel;
		unit.m_PersonWeaponLevelMax = m_PersonWeaponLevelMax;
		unit.m_PersonWeaponExp = m_PersonWeaponExp;
		unit.m_PersonWeaponRank = m_PersonWeaponRank;
		// Arrays are cloned rather than shared, so editing the copy's skill or arena values never
		// changes this row.
		unit.m_PersonSkillId = (int[])m_PersonSkillId.Clone();
		unit.m_PersonSkillLevel = (int[])m_PersonSkillLevel.Clone();
		unit.m_PersonCharaNo = m_PersonCharaNo;
		unit.m_PersonCharaImgNo = m_PersonCharaImgNo;
		unit.m_PersonCharaLevel = m_PersonCharaLevel;
		unit.m_PersonCharaExp = m_PersonCharaExp;
		unit.m_PersonRewardKind = m_PersonRewardKind;
		unit.m_PersonRewardValue = m_PersonRewardValue;
		unit.m_PersonRewardCount = m_PersonRewardCount;
		unit.m_PersonArenaOpponensId = m_PersonArenaOpponensId;
		unit.m_PersonArenaRank = m_PersonArenaRank;
		unit.m_PersonArenaRankPoint = m_PersonArenaRankPoint;
		unit.m_PersonArenaCategory = m_PersonArenaCategory;
		unit.m_PersonArenaLeaderPos = m_PersonArenaLeaderPos;
		unit.m_PersonArenaSupportForce = m_PersonArenaSupportForce;
		unit.m_PersonArenaWepMasterId = (int[])m_PersonArenaWepMasterId.Clone();
		unit.m_PersonArenaWepRank = (int[])m_PersonArenaWepRank.Clone();
		unit.m_PersonArenaWepLv = (int[])m_PersonArenaWepLv.Clone();
		unit.m_PersonArenaWepLvMax = (int[])m_PersonArenaWepLvMax.Clone();
		unit.m_PersonArenaWepExp = (int[])m_PersonArenaWepExp.Clone();
		unit.m_PersonArenaSolMasterId = (int[])m_PersonArenaSolMasterId.Clone();
		unit.m_PersonArenaSolLv = (int[])m_PersonArenaSolLv.Clone();
		unit.m_PersonArenaSolExp = (int[])m_PersonArenaSolExp.Clone();
		// Clone on a two-dimensional int array copies every [unit, slot] value.
		unit.m_PersonArenaSkillId = (int[,])m_PersonArenaSkillId.Clone();
		unit.m_PersonArenaSkillLv = (int[,])m_PersonArenaSkillLv.Clone();
	}

	public override void Clear()
	{
		// The base is reset first, then the filters, the display values and the other-user values;
		// -1 marks an empty id or number, and 0 marks an empty level or count.
		base.Clear();

		ClearFilter();

		ClearInfo();

		m_PersonUserId = -1;
		m_PersonUserType = 0;
		// Strings are reset to the empty string, never to null.
		m_PersonUserName = m_PersonUserUnionName = m_PersonLastAccessDate = string.Empty;
		m_PersonUserLevell = 0;
		m_PersonWrathLevel = 0;
		m_PersonWeaponNo = m_PersonWeaponImgNo = m_PersonCharaNo = m_PersonCharaImgNo = -1;
		m_PersonWeaponKind = m_PersonWeaponRare = m_PersonWeaponLevel = m_PersonWeaponLevelMax = m_PersonWeaponExp = m_PersonWeaponRank = 0;
		m_PersonCharaLevel = m_PersonCharaExp = 0;
		// Reward kind, value and count all use -1 as their empty value, unlike the levels above.
		m_PersonRewardKind = m_PersonRewardValue = m_PersonRewardCount = -1;
		for(int i = 0; i < SKILL_MAX; i++)
		{
			m_PersonSkillId[i] = -1;
			m_PersonSkillLevel[i] = 0;
		}

		m_PersonArenaOpponensId = m_PersonArenaRank = m_PersonArenaRankPoint = m_PersonArenaCategory = m_PersonArenaLeaderPos = -1;
		m_PersonArenaSupportForce = 0;
		for(int i = 0; i < ARENA_UNIT_MAX; i++)
		{
			// 武器 -1 は空きの部隊.
			m_PersonArenaWepMasterId[i] = m_PersonArenaSolMasterId[i] = -1;
			m_PersonArenaWepRank[i] = m_PersonArenaWepLv[i] = m_PersonArenaWepLvMax[i] = m_PersonArenaWepExp[i] = 0;
			m_PersonArenaSolLv[i] = m_PersonArenaSolExp[i] = 0;
			for(int j = 0; j < SKILL_MAX; j++)
			{
				m_PersonArenaSkillId[i, j] = -1;
				m_PersonArenaSkillLv[i, j] = 0;
			}
		}
	}

	/// <summary>
	/// 元データを写して表示用の値を作る(選択の条件は消す. 一覧を出す側が写した後に入れる).
	/// </summary>
	public override void SetData(ComSortData data)
	{
		if(data == null)
		{
			return;
		}
		// Filters are dropped before copying, so a reused row never carries the conditions of the
		// list it was in before.
		ClearFilter();
		// The copy dispatches on the type of data: from a ComSortUnitData the other-user values
		// come too, and from a plain ComSortData they keep whatever this row already held.
		data.CopyTo(this);
		// Display values are rebuilt only after the copy, so they reflect the new source data.
		UpdateInfo();
	}

	// 選択の条件を消す.
	private void ClearFilter()
	{
		m_FilterData = null;
		m_FilterOrg = m_FilterTravel = m_FilterLock = m_FilterEvo = m_FilterLvMax = false;
		m_FilterSameSkill = m_FilterSameWepGroup = m_FilterSkillMatch = m_OrgSkillSelDispFg = m_ForSoldFg = false;
	}

	/// <summary>
	/// 写したデータの種類(武器・アイテム・キャラ)に合わせて表示用の値を作り直す.
	/// </summary>
	public override void UpdateInfo()
	{
		// Clearing first means values from an earlier data type, such as item fields on a row that
		// now holds a weapon, never survive the switch below.
		ClearInfo();
		// 所持武器の枠は一覧の読み直しで書き換わるので, レベルはその時の値を取り直す.
		if(m_OwnerWeapon != null && m_OwnerWeapon.WeaponId == m_DataId)
		{
			// The level is taken from the owned weapon only while its WeaponId still equals
			// m_DataId; otherwise the copied m_DataLevel stays.
			m_DataLevel = m_OwnerWeapon.Level;
		}
		// Types other than WEAPON, ITEM and CHARA keep only the cleared values.
		switch(DataType)
		{
		case eDataType.WEAPON:	SetWeaponInfo();	break;
		case eDataType.ITEM:	SetItemInfo();		break;
		// A CHARA row fills only the soldier fields, from the character the row itself points to.
		case eDataType.CHARA:	SetSoldierInfo(DataOwwnerChara);	break;
		}
		// UpdateFg is set even when the chosen Set*Info method returned early because its
		// parameter data was missing.
		UpdateFg = true;
	}

	//--------------------------------.
	// 判定.
	//--------------------------------.

	/// <summary>
	/// レベル lv(負なら今のレベル)が上限か.
	/// </summary>
	public bool IsWepLvMax(int lv)
	{
		OwnerWeapon weapon = DataOwwnerWeapon;
		if(weapon == null)
		{
			return false;
		}
		// Example: with LevelLimit 50, lv -1 and m_WepLvNow 50, the result is true; lv 49 gives
		// false. A row without an owned weapon always gives false.
		return ((lv < 0) ? m_WepLvNow : lv) >= weapon.LevelLimit;
	}

	/// <summary>
	/// 比べる相手が素材を捧げた後にレベル上限か.
	/// </summary>
	public bool IsFilterWepLvMax()
	{
		// False when no filter weapon is set; otherwise the filter weapon is asked about its own
		// m_WepNextLv.
		return (m_FilterData != null) && m_FilterData.IsWepLvMax(m_FilterData.m_WepNextLv);
	}

	/// <summary>
	/// ランクが上限か. next で強化後のランク(m_RankUpWepLv)を見る.
	/// </summary>
	public bool IsWepRankMax(bool next)
	{
		// Example: with m_WepRankMax 10, m_WepRankNow 7 and m_RankUpWepLv 10, next false gives
		// false and next true gives true.
		return ((next) ? m_RankUpWepLv : m_WepRankNow) >= m_WepRankMax;
	}

	/// <summary>
	/// スキル no がまだ上げられるか.
	/// </summary>
	public bool IsWepSkillUpCheck(int no)
	{
		// Example: id 12, level 3 and max 5 give true; level 5 gives false, and a cleared slot
		// with id -1 and level 0 gives false.
		return (m_SkillId[no] > 0) && (m_SkillLevel[no] > 0) && (m_SkillLevel[no] < m_SkillLevelMax[no]);
	}

	/// <summary>
	/// 素材にすると target のスキルが上がるか(同じスキルを持つ武器か、スキルアップアイテム).
	/// use_check で上げられるスキルに限る.
	/// </summary>
	public bool IsSkillUp(ComSortUnitData target, bool use_check)
	{
		if(target == null)
		{
			return false;
		}
		for(int i = 0; i < SKILL_MAX; i++)
		{
			// With use_check set, the target slot must still be upgradable before it is looked at.
			if(use_check && !target.IsWepSkillUpCheck(i))
			{
				continue;
			}
			// Weapon materials match only through their own slot 0. Example: own slot 0 id 12
			// against target ids {5, 12, -1} matches at i = 1. A skill-up item matches at the
			// first slot that passes use_check.
			if(IsSkillUpItem(SkillUpItemType.NONE) || (DataType == eDataType.WEAPON && m_SkillId[0] > 0 && m_SkillId[0] == target.m_SkillId[i]))
			{
				return true;
			}
		}
		return false;
	}

	public bool IsSkillUpItem(SkillUpItemType type)
	{
		return DataType == eDataType.ITEM && DataKind == (int)ComItemInfo.eKIND.SKILLUP;
	}

	public bool IsExpUpItem()
	{
		return DataType == eDataType.ITEM && DataKind == (int)ComItemInfo.eKIND.EXP_BASE_WEAPON;
	}

	public bool IsPersonSkillEnable(int no)
	{
		// Both the master lookup and a positive level are needed, so a cleared slot with id -1 and
		// level 0 gives false.
		return ParamCommon.GetSkill(m_PersonSkillId[no]) != null && m_PersonSkillLevel[no] > 0;
	}

	//--------------------------------.
	// 計算.
	//--------------------------------.

	/// <summary>
	/// スキルアップアイテムの確率(%). with_num で選んだ個数分.
	/// </summary>
	public int GetSkillUpItemProb(bool with_num)
	{
		if(!IsSkillUpItem(SkillUpItemType.NONE))
		{
			return 0;
		}
		int prob = DataParamItem.GetParam(ParamItem.EFF_PARAM2);
		// Example: an item with EFF_PARAM2 10 and SelectNum 3 gives 30 when with_num is set, and
		// 10 when it is not.
		return (with_num) ? prob * SelectNum : prob;
	}

	/// <summary>
	/// 経験値アイテムが使える最後のレベル(制限無しは 0).
	/// </summary>
	public int GetExpItemLimitedLevel()
	{
		if(!IsExpUpItem())
		{
			return 0;
		}
		int type = DataParamItem.GetParam((int)ComItemInfo.eParam.EXP);
		// Values above EXP_LVLIMIT_BORDERLINE carry a level, so the borderline plus 30 gives 30;
		// values at or below it give 0, meaning no limit.
		return (type > (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE) ? type - (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE : 0;
	}

	/// <summary>
	/// 素材にした時の経験値. 同じ武器種類なら補正を掛ける. with_num で選んだ個数分.
	/// </summary>
	public int CalcCorrectionExp(int target_kind, bool with_num)
	{
		int exp = 0;
		if(DataType == eDataType.WEAPON)
		{
			exp = ParamCommon.GetWeaponLevelUpInfo((eRare)m_WepRare, eWepLvUpInfo.GAIN, m_WepLvNow);
			if(m_WepKind == target_kind)
			{
				// The same weapon kind scales the gain, and the cast truncates it: gain 100 with
				// adjust 1.5 gives 150, and with with_num and SelectNum 3 the result is 450.
				exp = (int)(exp * ParamCommon.WeaponLevelUpAdjust);
			}
		}
		else if(IsExpUpItem())
		{
			exp = DataParamItem.GetParam(ParamItem.EFF_PARAM2);
		}
		// Rows that are neither weapons nor exp items give 0.
		return (with_num) ? exp * SelectNum : exp;
	}

	/// <summary>
	/// スキルごとの、同じスキルの武器を捧げた時に上がる確率(%). 上げられないスキルは 0.
	/// </summary>
	public int[] GetWepSkillUpProbList()
	{
		int[] list = new int[SKILL_MAX];
		int[,,] tbl = ParamCommon.WeaponSkillUpPerAndMoney;
		for(int i = 0; i < SKILL_MAX; i++)
		{
			if(IsWepSkillUpCheck(i) && tbl != null)
			{
				// Rows are indexed by level minus 1 and clamped to the last row: level 3 in a
				// 5-row table reads row 2, and level 7 reads row 4. Slots that are not upgradable
				// stay 0.
				list[i] = tbl[System.Math.Min(m_SkillLevel[i], tbl.GetLength(0)) - 1, 0, 0];
			}
		}
		return list;
	}

	//--------------------------------.
	// 他人のスキル.
	//--------------------------------.

	public string[] PersonSkillNameList
	{
		get
		{
			string[] list = new string[SKILL_MAX];
			for(int i = 0; i < SKILL_MAX; i++)
			{
				// Disabled slots give the empty string, so the list always has SKILL_MAX entries.
				list[i] = IsPersonSkillEnable(i) ? ParamCommon.GetSkill(m_PersonSkillId[i]).GetName() : string.Empty;
			}
			return list;
		}
	}

	public int[] PersonSkillLevelList
	{
		// Returns the field itself, not a copy, so writes through it change this row.
		get { return m_PersonSkillLevel; }
	}

	public int[] PersonSkillImgNoList
	{
		get
		{
			int[] list = new int[SKILL_MAX];
			for(int i = 0; i < SKILL_MAX; i++)
			{
				// Unlike the name list, this does not test IsPersonSkillEnable; each slot's skill
				// lookup result goes to the icon lookup as it is.
				list[i] = ImageIdPurser.Instance.GetSkillTypeToIconNo(ParamCommon.GetSkill(m_PersonSkillId[i]));
			}
			return list;
		}
	}

	//--------------------------------.

	private void ClearInfo()
	{
		// Weapon and item ids and image numbers reset to -1, levels, stats and counts reset to 0,
		// and strings reset to the empty string.
		m_WepMasterId = -1;
		m_WepOwnerId = -1;
		m_WepName = string.Empty;
		m_WepLvNow = m_WepNextLv = m_WepRare = m_WepKind = m_WepGroupId = m_WepRankNow = m_WepRankMax = 0;
		m_WepImgNo = m_WepEvoMasterId = -1;
		m_WepExpPer = 0.0f;
		m_WepVtl = m_WepAtk = m_WepDef = m_WepRec = m_WepCost = m_Price = m_ScaleNum = 0;
		m_WepLock = m_WepOrg = m_WepOrgSub = m_WepTravel = false;
		m_UpWepLv = m_UpWepVtl = m_UpWepAtk = m_UpWepDef = m_UpWepRec = m_UpWepCost = 0;
		m_UpWepExpPer = 0.0f;
		m_RankUpWepLv = m_RankUpWepVtl = m_RankUpWepAtk = m_RankUpWepDef = m_RankUpWepRec = m_RankUpWepCost = 0;
		for(int i = 0; i < SKILL_MAX; i++)
		{
			m_SkillId[i] = -1;
			m_SkillLevel[i] = m_SkillLevelMax[i] = m_SkillEnhType[i] = m_SkillLevelUp[i] = m_SkillLevelUpProb[i] = 0;
			m_SkillImgNo[i] = -1;
			m_SkillName[i] = m_SkillDesc[i] = m_SkillDesc2[i] = string.Empty;
		}
		m_SoldierName = string.Empty;
		m_SoldierLevel = 0;
		m_SoldierNo = -1;
		m_ItemMasterId = m_ItemOwnerId = m_ItemImageNo = -1;
		m_ItemName = string.Empty;
		m_ItemNum = m_EvoItemUse = 0;
	}

	private void SetWeaponInfo()
	{
		ParamWeapon param = DataParamWeapon;
		OwnerWeapon owner = DataOwwnerWeapon;
		if(param == null)
		{
			return;
		}
		// Without an owned weapon the row is built from master data: the master id comes from
		// DataNo, the owner id is -1, and every skill level is 1.
		m_WepMasterId	= (owner != null) ? owner.WeaponNo : DataNo;
		m_WepOwnerId	= (owner != null) ? owner.WeaponId : -1;
		m_WepName		= param.GetName();
		m_WepLvNow		= DataLevel;
		m_WepRare		= param.GetParam(ParamWeapon.RARITY);
		m_WepKind		= param.GetParam(ParamWeapon.KIND);
		m_WepGroupId	= param.GetParam(ParamWeapon.WEAPON_NO);
		m_WepImgNo		= ImageIdPurser.Instance.GetSprImg2ListNo(m_WepMasterId);
		m_WepRankNow	= (owner != null) ? owner.RankPoint : 0;
		m_WepRankMax	= param.GetRankPointMax();
		// All four stats are computed from the same level and rank, so an owned weapon's rank
		// raises them, while master-only rows use rank 0.
		m_WepVtl		= param.GetHitPoint(m_WepLvNow, m_WepRankNow);
		m_WepAtk		= param.GetAtk(m_WepLvNow, m_WepRankNow);
		m_WepDef		= param.GetDef(m_WepLvNow, m_WepRankNow);
		m_WepRec		= param.GetMagAtk(m_WepLvNow, m_WepRankNow);
		m_WepCost		= param.GetParam(ParamWeapon.SALLY_COST);
		m_Price			= param.GetParam(ParamWeapon.SELL_PRICE);
		m_ScaleNum		= VillageDefine.GetSoldGetBlackScaleNum(m_WepRare);

		if(owner != null)
		{
			// 今のレベルから次のレベルまでの割合.
			int now_exp		= ParamCommon.GetWeaponLevelExp((eRare)m_WepRare, owner.Level);
			int next_exp	= ParamCommon.GetWeaponLevelExp((eRare)m_WepRare, owner.Level + 1);
			// Example: a level exp of 100, a next level of 300 and an owner Exp of 150 give (150 -
			// 100) / (300 - 100) = 0.25; when the next threshold is not above the current one, the
			// ratio is 0.
			m_WepExpPer		= (next_exp > now_exp) ? (float)(owner.Exp - now_exp) / (float)(next_exp - now_exp) : 0.0f;
			m_WepLock		= owner.FavoriteFg;
			m_WepOrg		= owner.CheckFlag(true, false, false);
			m_WepTravel		= owner.CheckFlag(false, true, false);
			// Each CheckFlag call passes a single true, and its position decides which of the
			// three fields receives the answer.
			m_WepOrgSub		= owner.CheckFlag(false, false, true);
			// Stays -1 unless GetEvoState reports a non-zero state.
			m_WepEvoMasterId = (GetEvoState() != 0) ? ItemTool.GetEvoWeaponNo() : -1;
			// The equipped character fills the soldier fields; if none is found, they stay as
			// cleared.
			SetSoldierInfo(ComUser.GetCharaIdToOwnerChara(owner.EquipCharaId));
		}

		for(int i = 0; i < SKILL_MAX; i++)
		{
			m_SkillId[i]	= (owner != null) ? owner.GetSkillNo(i) : param.GetSkillMasterId(i);
			m_SkillLevel[i]	= (owner != null) ? owner.GetSkillLevel(i) : 1;
			ParamSkill skill = ParamCommon.GetSkill(m_SkillId[i]);
			if(skill == null)
			{
				// A slot with no master skill keeps its id and level but gets no name, text, icon
				// or max level.
				continue;
			}
			m_SkillName[i]		= skill.GetName();
			m_SkillDesc[i]		= skill.GetInfoText(m_SkillLevel[i]);
			m_SkillLevelMax[i]	= skill.GetParam(ParamSkill.EFF_A_LEVEL_MAX);
			// The next-level text is capped at the max: level 3 of 5 shows level 4, and level 5
			// shows level 5 again.
			m_SkillDesc2[i]		= skill.GetInfoText(System.Math.Min(m_SkillLevel[i] + 1, m_SkillLevelMax[i]));
			m_SkillImgNo[i]		= ImageIdPurser.Instance.GetSkillTypeToIconNo(skill);
			m_SkillEnhType[i]	= skill.GetParam(ParamSkill.ENH_TYPE);
		}
	}

	private void SetItemInfo()
	{
		ParamItem param = DataParamItem;
		if(param == null)
		{
			return;
		}
		m_ItemMasterId	= param.GetParam(ParamItem.ITEM_ID);
		// Set to -1 when the row refers only to master item data.
		m_ItemOwnerId	= (DataOwwnerItem != null) ? DataOwwnerItem.ItemNo : -1;
		m_ItemName		= param.GetName();
		m_ItemNum		= GetNum();
		m_ItemImageNo	= param.GetParam(ParamItem.ICON_NO);
	}

	private void SetSoldierInfo(OwnerChara chara)
	{
		if(chara == null || chara.GetParamChara() == null)
		{
			// A null character, or one without parameter data, leaves the soldier fields as
			// ClearInfo set them.
			return;
		}
		m_SoldierName	= chara.GetCharaName();
		m_SoldierLevel	= chara.Level;
		m_SoldierNo		= ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo(chara.CharaNo);
	}
}
