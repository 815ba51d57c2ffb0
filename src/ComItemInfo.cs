/// <summary>
/// アイテム(所持武器)の情報. 武器の進化に必要な素材(武器パラメータ ENH1_*)を引く.
/// </summary>
public class ComItemInfo
{
	// 進化の種類.
	public enum eEVO_TYPE
	{
		NONE = 0,	// 通常の進化(ENH1).
	}

	// アイテムの種類(ParamItem KIND).
	public enum eKIND
	{
		EXP_BASE_WEAPON	= (int)ParamItem.eKind.MATERIAL_WP,	// 武器の経験値アイテム.
		SKILLUP			= (int)ParamItem.eKind.MATERIAL_SP,	// スキルアップアイテム.
	}

	// アイテムパラメータ.
	public enum eParam
	{
		EXP = ParamItem.EFF_PARAM1,		// 経験値アイテムの使用できるレベル.
	}

	// 経験値アイテムの EXP パラメータ.
	public enum eDefine
	{
		EXP_LV99_MAX			= 0,		// 全てのレベルに使える.
		EXP_LVLIMIT_BORDERLINE	= 1000,		// これを超える値は「値 - 1000」のレベルまで使える.
	}

	// 進化素材(アイテム番号と個数)のパラメータ.
	private static readonly int[,] EVO_ITEM_PARAM = {
		{ ParamWeapon.ENH1_ITEM1_NO, ParamWeapon.ENH1_ITEM1_NUM },
		{ ParamWeapon.ENH1_ITEM2_NO, ParamWeapon.ENH1_ITEM2_NUM },
		{ ParamWeapon.ENH1_ITEM3_NO, ParamWeapon.ENH1_ITEM3_NUM },
	};

	private OwnerWeapon	m_OwnerWeapon;
	private ParamWeapon	m_ParamWeapon;

	public ComItemInfo(eItemKind kind, long id)
	{
		Clear(kind, id);
	}

	/// <summary>
	/// 対象を入れ替える. kind が WEAPON の時 id は所持武器のID.
	/// </summary>
	public void Clear(eItemKind kind, long id)
	{
		// Any kind other than WEAPON, or an id with no owned weapon, leaves both fields null, and
		// every lookup then reports no evolution.
		m_OwnerWeapon = (kind == eItemKind.WEAPON) ? ComUser.GetWeaponIdToOwnerWeapon(id) : null;
		m_ParamWeapon = (m_OwnerWeapon != null) ? m_OwnerWeapon.GetParamWeapon() : null;
	}

	/// <summary>
	/// 進化先の武器番号. 進化できない武器(0)は -1.
	/// </summary>
	public int GetEvoWeaponNo()
	{
		if(m_ParamWeapon == null)
		{
			return -1;
		}
		int no = m_ParamWeapon.GetParam(ParamWeapon.ENH1_WEAPON_NO);
		// A target is accepted only when positive and present in the weapon table, so a number
		// pointing at a missing weapon also counts as no evolution.
		return (no > 0 && ParamCommon.GetWeapon(no) != null) ? no : -1;
	}

	/// <summary>
	/// 進化素材 i のアイテムID. 無い時(0)は -1.
	/// </summary>
	public int GetEvoItemId(int i, eEVO_TYPE type = eEVO_TYPE.NONE)
	{
		if(m_ParamWeapon == null)
		{
			return -1;
		}
		int id = m_ParamWeapon.GetParam(EVO_ITEM_PARAM[i, 0]);
		return (id > 0 && ParamCommon.GetItemFromItemId(id) != null) ? id : -1;
	}

	public int GetEvoUseItemNum(int i, eEVO_TYPE type = eEVO_TYPE.NONE)
	{
		// The count is read only after GetEvoItemId confirms the material, which also guarantees
		// m_ParamWeapon is not null here.
		return (GetEvoItemId(i, type) != -1) ? m_ParamWeapon.GetParam(EVO_ITEM_PARAM[i, 1]) : 0;
	}

	public int GetEvoHaveItemNum(int i, eEVO_TYPE type = eEVO_TYPE.NONE)
	{
		int id = GetEvoItemId(i, type);
		OwnerItem item = (id != -1) ? ComUser.GetItemIdToOwnerItem(id) : null;
		return (item != null) ? item.ItemNum : 0;
	}

	public int GetEvoItemIconId(int i, eEVO_TYPE type = eEVO_TYPE.NONE)
	{
		int id = GetEvoItemId(i, type);
		// GetEvoItemId has already confirmed the item exists, so this repeated lookup finds it.
		return (id != -1) ? ParamCommon.GetItemFromItemId(id).GetParam(ParamItem.ICON_NO) : -1;
	}

	public string GetEvoItemName(int i, eEVO_TYPE type = eEVO_TYPE.NONE)
	{
		int id = GetEvoItemId(i, type);
		return (id != -1) ? ParamCommon.GetItemFromItemId(id).GetName() : string.Empty;
	}

	/// <summary>
	/// 進化できるか(進化先があり、レベル・お金・素材が足りている).
	/// </summary>
	public bool IsEvoOk()
	{
		if(GetEvoWeaponNo() == -1)
		{
			return false;
		}
		// Passing the check above means m_ParamWeapon is set, and Clear sets it only when
		// m_OwnerWeapon is set, so both can be dereferenced here.
		if(m_OwnerWeapon.Level < m_ParamWeapon.GetParam(ParamWeapon.ENH1_NEED_LEVEL) || ComUser.MoneyRest < m_ParamWeapon.GetParam(ParamWeapon.ENH1_NEED_MONEY))
		{
			return false;
		}
		for(int i = 0; i < EVO_ITEM_PARAM.GetLength(0); i++)
		{
			// An empty material slot needs 0, so it always passes this comparison.
			if(GetEvoHaveItemNum(i) < GetEvoUseItemNum(i))
			{
				return false;
			}
		}
		return true;
	}
}
