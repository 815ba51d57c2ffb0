/// <summary>
/// マスターデータの番号を画像番号(画像名リストの位置)に変換する.
/// 画像名リストは UnitLayout2 の画像コントロールにそのまま渡すので、配列は作り直さずに中身だけを入れ替える.
/// マスターデータに依るリストは InitUpdate(ComLoad のパラメータ読み込みの最後)で埋める.
/// </summary>
public class ImageIdPurser
{
	// データ番号で引くリストの大きさ.
	private const int DATA_LIST_MAX = 1000;

	// 種類ごとの枠(GetRareToIdx の type).
	public static class TypeId
	{
		public const int ID_WEAPON	= 0;	// 武器: 0 銅 〜 4 ダイヤ.
		public const int ID_ITEM	= 1;	// アイテム・顔: 0 が兵種の枠なので 1 銅 〜 5 ダイヤ.
	}

	// 武器レア度 → 枠(0 銅 1 銀 2 金 3 白金 4 ダイヤ).
	private static readonly int[] RARE_TO_IDX = { 0, 1, 2, 2, 2, 3, 4 };

	// 武器種類(eWeaponKind) → アイテムアイコン番号.
	private static readonly int[] WEP_KIND_TO_ICON_NO = { 56, 57, 59, 58, 56, 60, 56 };

	// 獲得物の種類(eItemKind) → アイテムアイコン番号(ITEM, WEAPON は個別).
	private static readonly int[] REWARD_KIND_TO_ICON_NO = { 0, 0, 61, 2, 9, 47, 162 };

	// 武器種類の画像名(eWeaponKind の並び).
	private static readonly string[] WEP_KIND_NAME_ID = { "axe", "sword", "sheld", "bow", "xxx", "sword2", "xxx" };

	/// <summary>
	/// Created on the first Instance access and kept in this static field from then on.
	/// </summary>
	private static ImageIdPurser m_Instance = null;

	/// <summary>
	/// Ten digit image names; the index is the digit.
	/// </summary>
	private string[] m_ComNumberImgList		= new string[10];
	/// <summary>
	/// Sized DATA_LIST_MAX; this same array backs both ItemImgList and ItemImgList4Enh.
	/// </summary>
	private string[] m_ItemImgList			= new string[DATA_LIST_MAX];
	/// <summary>
	/// Indexed by skill type, the value GetSkillTypeToIconNo returns; empty entries are types with
	/// no icon name.
	/// </summary>
	private string[] m_SkillIconList		= { "", "icon_common_unit_skill_atk", "icon_common_unit_skill_up", "icon_common_unit_skill_rec",
												"icon_common_unit_skill_up", "icon_common_unit_skill_up", "icon_common_unit_skill_up",
												"icon_common_unit_skill_up", "icon_common_unit_skill_up", "icon_common_unit_skill_up",
												"icon_common_unit_skill_up", "icon_common_unit_skill_dw", "icon_common_unit_skill_st",
												"icon_common_unit_skill_tr", "icon_common_unit_skill_tre_p", "", "", "",
												"icon_common_unit_skill_anti", "icon_common_unit_skill_buff" };
	/// <summary>
	/// Sized from WEP_KIND_NAME_ID, so the small and large icon lists share its eWeaponKind
	/// indexes.
	/// </summary>
	private string[] m_WepKindSmallIconList	= new string[WEP_KIND_NAME_ID.Length];
	private string[] m_WepKindLargeIconList	= new string[WEP_KIND_NAME_ID.Length];
	private string[] m_WepKindNameList		= { "斧", "剣", "盾", "弓", "杖", "鎚", "槍" };
	/// <summary>
	/// Filled by InitUpdate and indexed by weapon data number; the empty string marks a number with
	/// no weapon row.
	/// </summary>
	private string[] m_SprImgList4Icon		= new string[DATA_LIST_MAX];
	/// <summary>
	/// The three soldier lists are filled by InitUpdate from one texture id with different
	/// prefixes, all indexed by chara data number.
	/// </summary>
	private string[] m_SoldierImgList		= new string[DATA_LIST_MAX];
	private string[] m_SoldierImgTvnList	= new string[DATA_LIST_MAX];
	private string[] m_SoldierImgIcnList	= new string[DATA_LIST_MAX];
	/// <summary>
	/// The boss list and the three quest background lists must keep the same length, because the
	/// constructor fills all four in one loop bounded by m_BossImgList.Length.
	/// </summary>
	private string[] m_BossImgList			= new string[100];
	private string[] m_QuestStoryBgImgList	= new string[100];
	private string[] m_QuestEventBgImgList	= new string[100];
	private string[] m_QuestCharaBgImgList	= new string[100];

	public static ImageIdPurser Instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = new ImageIdPurser();
			}
			return m_Instance;
		}
	}

	public ImageIdPurser()
	{
		for(int i = 0; i < m_ComNumberImgList.Length; i++)
		{
			m_ComNumberImgList[i] = "common_unit_fig_" + i;
		}
		// アイコン番号 n が "com_item_ico_00n".
		for(int i = 0; i < m_ItemImgList.Length; i++)
		{
			m_ItemImgList[i] = "com_item_ico_" + i.ToString("d3");
		}
		for(int i = 0; i < WEP_KIND_NAME_ID.Length; i++)
		{
			m_WepKindSmallIconList[i] = "icon_common_unit_kind_s_" + WEP_KIND_NAME_ID[i];
			m_WepKindLargeIconList[i] = "icon_common_unit_kind_" + WEP_KIND_NAME_ID[i];
		}
		for(int i = 0; i < m_BossImgList.Length; i++)
		{
			// Two-digit padding: index 7 gives a name ending in 07, and 99 is the last entry.
			m_BossImgList[i]			= "ex_boss_ico_" + i.ToString("d2");
			m_QuestStoryBgImgList[i]	= "story_panel_bg_" + i.ToString("d2");
			m_QuestEventBgImgList[i]	= "event_panel_bg_" + i.ToString("d2");
			m_QuestCharaBgImgList[i]	= "chara_panel_bg_" + i.ToString("d2");
		}
	}

	//--------------------------------.
	// 画像名リスト.
	//--------------------------------.
	public string[] ComNumberImgList	{ get { return m_ComNumberImgList; } }		// 数字 0〜9.
	public string[] ItemImgList			{ get { return m_ItemImgList; } }			// アイコン番号.
	public string[] ItemImgList4Enh		{ get { return m_ItemImgList; } }			// 強化画面のアイテム(同じアイコン番号).
	public string[] SkillIconList		{ get { return m_SkillIconList; } }			// スキルの種類.
	public string[] WepKindSmallIconList{ get { return m_WepKindSmallIconList; } }	// 武器種類(eWeaponKind).
	public string[] WepKindLargeIconList{ get { return m_WepKindLargeIconList; } }
	public string[] WepKindNameList		{ get { return m_WepKindNameList; } }
	public string[] WepImgList			{ get { return m_WepKindSmallIconList; } }	// 武器の種類の画像(GetWepImg2ListNo).
	public string[] SprImgList4Icon		{ get { return m_SprImgList4Icon; } }		// 武器のデータ番号.
	public string[] SoldierImgList		{ get { return m_SoldierImgList; } }		// キャラのデータ番号.
	public string[] SoldierImgTvnList	{ get { return m_SoldierImgTvnList; } }
	public string[] SoldierImgIcnList	{ get { return m_SoldierImgIcnList; } }
	public string[] BossImgList			{ get { return m_BossImgList; } }
	public string[] QuestStoryBgImgList	{ get { return m_QuestStoryBgImgList; } }
	public string[] QuestEventBgImgList	{ get { return m_QuestEventBgImgList; } }
	public string[] QuestCharaBgImgList	{ get { return m_QuestCharaBgImgList; } }

	/// <summary>
	/// マスターデータから武器とキャラの画像名を埋める. 終わったら false(続きは無い).
	/// </summary>
	public bool InitUpdate()
	{
		// Covers every number 0 to DATA_LIST_MAX-1 in a single call, which is why it always
		// returns false.
		for(int i = 0; i < DATA_LIST_MAX; i++)
		{
			// 武器マスターの行はその番号の位置に入る(ComLoad.ContWeaponParamLoad、空きの番号は 0)ので、行のある番号だけ.
			ParamWeapon weapon = ParamCommon.GetWeapon(i);
			// A row counts only when i is above 0 and its WEAPON_ID equals i, since gaps hold a
			// row numbered 0. For example, SPIRIT_NO 5 appends 005 to the prefix.
			m_SprImgList4Icon[i] = (weapon != null && 0 < i && weapon.GetParam(ParamWeapon.WEAPON_ID) == i) ? "list_ico_aigis" + weapon.GetParam(ParamWeapon.SPIRIT_NO).ToString("d3") : string.Empty;

			// Numbers at or above CharaNum are not looked up and end up empty.
			ParamChara chara = (i < ParamCommon.CharaNum) ? ParamCommon.GetCharaFromDataNo(i) : null;
			string tid = (chara != null) ? chara.GetCharaTextureId() : null;
			// A null texture id leaves all three entries empty, so the soldier lookups below
			// return -1 for that number.
			m_SoldierImgList[i]		= (tid != null) ? "list_ico_chr" + tid : string.Empty;
			m_SoldierImgTvnList[i]	= (tid != null) ? "org_ico_chr" + tid : string.Empty;
			m_SoldierImgIcnList[i]	= (tid != null) ? "ico_chr" + tid : string.Empty;
		}
		return false;
	}

	//--------------------------------.
	// 変換.
	//--------------------------------.

	/// <summary>
	/// レア度から枠の番号. 無い時は -1.
	/// </summary>
	public int GetRareToIdx(int rare, int type = TypeId.ID_WEAPON)
	{
		// Example: rare 3 gives frame 2 for weapons and 3 for ID_ITEM, while rare 7 or -1 gives
		// -1.
		if(rare < 0 || RARE_TO_IDX.Length <= rare)
		{
			return -1;
		}
		return (type == TypeId.ID_ITEM) ? RARE_TO_IDX[rare] + 1 : RARE_TO_IDX[rare];
	}

	public int GetSkillTypeToIconNo(ParamSkill skill)
	{
		// The skill type itself is the icon number, an index into SkillIconList; a null skill
		// gives -1.
		return (skill != null) ? skill.GetParam(ParamSkill.SKILL_TYPE) : -1;
	}

	public int GetSkillTypeToIconNo(int skill_no)
	{
		// Returns -1 when GetSkill gives null.
		return GetSkillTypeToIconNo(ParamCommon.GetSkill(skill_no));
	}

	public int GetWeKindToIconNo(eWeaponKind kind)
	{
		// Range-checked so that kinds outside the seven-entry table give -1 instead of throwing.
		return (0 <= (int)kind && (int)kind < WEP_KIND_TO_ICON_NO.Length) ? WEP_KIND_TO_ICON_NO[(int)kind] : -1;
	}

	public int GetItemImgNoFromMID(int item_id)
	{
		ParamItem item = ParamCommon.GetItemFromItemId(item_id);
		// Returns the item's ICON_NO, an index into ItemImgList; -1 when no item is found for the
		// id.
		return (item != null) ? item.GetParam(ParamItem.ICON_NO) : -1;
	}

	/// <summary>
	/// 武器のデータ番号から SprImgList4Icon の番号.
	/// </summary>
	public int GetSprImg2ListNo(int weapon_no)
	{
		// The data number is its own index. It is rejected when InitUpdate wrote the empty string
		// there for a missing row.
		return (0 <= weapon_no && weapon_no < DATA_LIST_MAX && m_SprImgList4Icon[weapon_no] != string.Empty) ? weapon_no : -1;
	}

	/// <summary>
	/// 所持武器のIDから SprImgList4Icon の番号.
	/// </summary>
	public int GetSprImg2ListNo(long weapon_id)
	{
		OwnerWeapon weapon = ComUser.GetWeaponIdToOwnerWeapon(weapon_id);
		// Resolves the owned weapon to its data number, then uses the int overload; -1 when the
		// owned lookup gives null.
		return (weapon != null) ? GetSprImg2ListNo(weapon.WeaponNo) : -1;
	}

	/// <summary>
	/// 武器のデータ番号から WepImgList(武器種類)の番号.
	/// </summary>
	public int GetWepImg2ListNo(int weapon_no)
	{
		ParamWeapon weapon = ParamCommon.GetWeapon(weapon_no);
		// Returns the weapon's KIND, used as an index into WepImgList, which holds the small kind
		// icons.
		return (weapon != null) ? weapon.GetParam(ParamWeapon.KIND) : -1;
	}

	/// <summary>
	/// キャラのデータ番号から兵の顔の番号.
	/// </summary>
	public int GetCharaMIDtoSoldierImgNo(int chara_no)
	{
		// Same pattern as the weapon lookup: the chara number is its own index once InitUpdate has
		// given it a name.
		return (0 <= chara_no && chara_no < DATA_LIST_MAX && m_SoldierImgList[chara_no] != string.Empty) ? chara_no : -1;
	}

	/// <summary>
	/// 所持キャラのIDから兵の顔の番号.
	/// </summary>
	public int GetCharaUIDtoSoldierImgNo(long chara_id)
	{
		OwnerChara chara = ComUser.GetCharaIdToOwnerChara(chara_id);
		return (chara != null) ? GetCharaMIDtoSoldierImgNo(chara.CharaNo) : -1;
	}

	/// <summary>
	/// キャラのテクスチャIDから兵の顔の番号.
	/// </summary>
	public int GetCharaTIDtoSoldierImgNo(string tid)
	{
		// Matches the full icon name instead of indexing, so it scans up to DATA_LIST_MAX entries
		// and returns -1 on no match.
		return System.Array.IndexOf(m_SoldierImgList, "list_ico_chr" + tid);
	}

	public int GetBossIDtoImgNo(int boss_id)
	{
		// Boss ids and background numbers 0 to 99 map to the same index; anything else gives -1.
		return GetListNo(m_BossImgList, boss_id);
	}

	public int GetQuestStoryBgImgNo(int bg_no)
	{
		return GetListNo(m_QuestStoryBgImgList, bg_no);
	}

	public int GetQuestEventBgImgNo(int bg_no)
	{
		return GetListNo(m_QuestEventBgImgList, bg_no);
	}

	public int GetQuestCharaBgImgNo(int bg_no)
	{
		return GetListNo(m_QuestCharaBgImgList, bg_no);
	}

	//--------------------------------.
	// 獲得物(種類 eItemKind と番号).
	//--------------------------------.

	public string GetRewardInfoToName(int kind, int id)
	{
		return ParamCommon.GetItemKindName(kind, id);
	}

	public int GetRewardInfoToIconNo(int kind, int id)
	{
		// ITEM and WEAPON are resolved from master data; every other kind uses the fixed
		// REWARD_KIND_TO_ICON_NO entry at its kind value.
		switch((eItemKind)kind)
		{
		case eItemKind.ITEM:
			return GetItemImgNoFromMID(id);
		case eItemKind.WEAPON:
			ParamWeapon weapon = ParamCommon.GetWeapon(id);
			// A weapon reward shows the item icon for its weapon kind, not the weapon's own
			// sprite.
			return (weapon != null) ? GetWeKindToIconNo((eWeaponKind)weapon.GetParam(ParamWeapon.KIND)) : -1;
		}
		// Kinds past the table, and negative kinds, give -1.
		return (0 <= kind && kind < REWARD_KIND_TO_ICON_NO.Length) ? REWARD_KIND_TO_ICON_NO[kind] : -1;
	}

	public int GetRewardInfoToRare(int kind, int id)
	{
		switch((eItemKind)kind)
		{
		case eItemKind.ITEM:
			ParamItem item = ParamCommon.GetItemFromItemId(id);
			// Missing rows give rarity 0 rather than -1, and kinds other than these three also
			// fall through to 0.
			return (item != null) ? item.GetParam(ParamItem.RARE) : 0;
		case eItemKind.WEAPON:
			ParamWeapon weapon = ParamCommon.GetWeapon(id);
			return (weapon != null) ? weapon.GetParam(ParamWeapon.RARITY) : 0;
		case eItemKind.CHARA:
			ParamChara chara = ParamCommon.GetCharaFromDataNo(id);
			return (chara != null) ? chara.GetParam(ParamChara.RARE) : 0;
		}
		return 0;
	}

	/// <summary>
	/// 表示する個数. 武器とキャラは1体ずつなので出さない(-1).
	/// </summary>
	public int GetRewardInfoToCount(int kind, int count)
	{
		// Example: ITEM with count 5 returns 5, while WEAPON returns -1 whatever the count.
		return (kind == (int)eItemKind.WEAPON || kind == (int)eItemKind.CHARA) ? -1 : count;
	}

	private static int GetListNo(string[] list, int no)
	{
		// A range check only; the number itself is the index and no name is checked.
		return (0 <= no && no < list.Length) ? no : -1;
	}
}
