/// <summary>
/// Represents one sortable list entry: an owned weapon, an owned character, an owned or master
/// item, a master weapon, or a person. An Init method first calls Clear, then fills the type, id,
/// master number, kind, rarity, level and acquisition number from ComUser or ParamCommon lookups.
/// The caller then calls AddSortElementKey once per criterion, highest priority first, and
/// MakeSortKey to join the pieces into SortKey. Because each piece is zero-padded to a fixed width,
/// comparing two keys as strings compares their criteria in order, as long as the values are
/// non-negative and fit the width. Selection state and lock flags are plain fields kept with the
/// entry, and the static m_ComItemInfo is shared by all instances.
/// </summary>
public class ComSortData
{
	public enum eSelectState : int
	{
		NONE = 0,

		SEL_1,
		SEL_2,
		SEL_3,
		SEL_4,
		SEL_5,
		SEL_6,
		SEL_7,
		SEL_8,
		SEL_9,
		SEL_10,

		SELECT,

		NUM,
	};

	/// <summary>
	/// The DATA sort key writes this value as a single digit, so members must stay below 10 for
	/// that key to keep its width.
	/// </summary>
	public enum eDataType : int
	{
		NONE		= 0,
		WEAPON,		// 武器
		ITEM,		// アイテム
		CHARA,		// キャラ
		PERSON,		// 人

		NUM,
	};

	/// <summary>
	/// AddSortElementKey records these values in m_SortElementIdList, where NONE marks an unused
	/// slot; NONE and NUM fall to its default branch and add nothing.
	/// </summary>
	public enum eSortElementKey : int
	{
		NONE = 0,

		DATA,
		MASTER,
		RARE,
		LEVEL,
		GET,
		KIND,
		ORG,			// 追加光
		ORG_SUB,		// 副追加光
		ORG_TRAVEL,		// 所持移動
		EVO,			// 進化
		SKILL,			// 初期スキル

		ADD_ITEM,
		EVO_ITEM,
		ADD_SKILL,
		NUM,

	}

	/// <summary>
	/// Passed as inverseFg to AddSortElementKey; ON flips a criterion to descending order.
	/// </summary>
	public const bool SORT_INVERSE_ON   = true;
	public const bool SORT_INVERSE_OFF  = false;

	/// <summary>
	/// Caps how many criteria one key can hold and sizes both element arrays.
	/// </summary>
	const int SORT_ELEMENT_MAX = 10;

	protected bool		m_SortFillterFg;
	protected string	m_SortKey = string.Empty;

	/// <summary>
	/// Formatted key pieces, in the order they were added.
	/// </summary>
	protected string[]	m_SortElementKeyList;
	/// <summary>
	/// Count of pieces added so far, which is also the next free slot.
	/// </summary>
	protected int		m_SortElementKeyIdx;
	/// <summary>
	/// Runs parallel to m_SortElementKeyList, recording which criterion produced each piece.
	/// </summary>
	protected eSortElementKey[] m_SortElementIdList;

	protected eDataType m_DataType;
	/// <summary>
	/// -1 and the other -1 defaults mean "not set"; Clear restores them.
	/// </summary>
	protected long		m_DataId 		= -1;
	protected bool		m_DataOwnerFg;
	protected int		m_ListNo 		= -1;
	protected ParamWeapon	m_ParamWeapon;
	protected ParamChara	m_ParamChara;
	protected ParamItem		m_ParamItem;
	protected OwnerWeapon 	m_OwnerWeapon;
	protected OwnerChara	m_OwnerChara;
	protected OwnerItem 	m_OwnerItem;
	protected int		m_DataNo 		= -1;
	protected int		m_DataKind 		= -1;
	protected int 		m_DataRare 		= -1;
	protected int 		m_DataLevel 	= -1;
	/// <summary>
	/// For owned weapons and characters this is the owner's OwnerNo; for master entries, items and
	/// persons it is the list number passed to Init.
	/// </summary>
	protected int 		m_DataGetNo 	= -1;
	/// <summary>
	/// Read by the ADD_SKILL key, where a weapon with this flag gets 0.
	/// </summary>
	protected bool		m_DataPickupFg;

	protected eSelectState	m_SelectState	= eSelectState.NONE;
	protected int			m_SelectNum		= 0;
	protected bool			m_SelectLockFg;
	protected bool			m_SelectNowLockFg;		// 装備中ロック
	protected bool			m_SelectAddLockFg;		// 元素材ロック
	protected bool			m_SelectSubLockFg;		// サブ元素材ロック

	protected bool 		m_UpdateFg;

	/// <summary>
	/// Shared by every instance; each use first calls Clear with the current weapon id, so state
	/// from an earlier entry does not carry over.
	/// </summary>
	protected static ComItemInfo m_ComItemInfo = new ComItemInfo(eItemKind.NONE, -1);

	public ComSortData()
	{
		// The arrays must exist before Clear runs, because ClearSortKey loops over them; reversing
		// this order would throw NullReferenceException.
		m_SortElementIdList = new eSortElementKey[SORT_ELEMENT_MAX];
		m_SortElementKeyList = new string[SORT_ELEMENT_MAX];

		Clear();
		return;
	}

	/*
	 *  アクセサ
	 */
	public int ListNo
	{
		get
		{
			return m_ListNo;
		}
		set
		{
			m_ListNo = value;
		}
	}

	public string SortKey
	{
		get
		{
			return m_SortKey;
		}
	}

	public bool SortFillterFg
	{
		get
		{
			return m_SortFillterFg;
		}
		set
		{
			m_SortFillterFg = value;
		}
	}

	public eSelectState SelectState
	{
		get
		{
			return m_SelectState;
		}
		set
		{
			m_SelectState = value;
		}
	}

	public int SelectNum
	{
		get
		{
			return m_SelectNum;
		}
		set
		{
			m_SelectNum = value;
		}
	}

	public bool SelectLockFg
	{
		get
		{
			return m_SelectLockFg;
		}
		set
		{
			m_SelectLockFg = value;
		}
	}

	public bool SelectNowLockFg
	{
		get
		{
			return m_SelectNowLockFg;
		}
		set
		{
			m_SelectNowLockFg = value;
		}
	}

	public bool SelectAddLockFg
	{
		get
		{
			return m_SelectAddLockFg;
		}
		set
		{
			m_SelectAddLockFg = value;
		}
	}

	public bool SelectSubLockFg
	{
		get
		{
			return m_SelectSubLockFg;
		}
		set
		{
			m_SelectSubLockFg = value;
		}
	}

	public eDataType DataType
	{
		get
		{
			return m_DataType;
		}
	}

	public long DataId
	{
		get
		{
			return m_DataId;
		}
	}

	public bool DataOwnerFg
	{
		get
		{
			return m_DataOwnerFg;
		}
	}

	public int DataNo
	{
		get
		{
			return m_DataNo;
		}
	}

	public int DataKind
	{
		get
		{
			return m_DataKind;
		}
	}

	public int DataRare
	{
		get
		{
			return m_DataRare;
		}
	}

	public int DataLevel
	{
		get
		{
			return m_DataLevel;
		}
	}

	public ParamWeapon DataParamWeapon
	{
		get
		{
			return m_ParamWeapon;
		}
	}

	public ParamChara DataParamChara
	{
		get
		{
			return m_ParamChara;
		}
	}

	public ParamItem DataParamItem
	{
		get
		{
			return m_ParamItem;
		}
	}

	public OwnerWeapon DataOwwnerWeapon
	{
		get
		{
			return m_OwnerWeapon;
		}
	}

	public OwnerChara DataOwwnerChara
	{
		get
		{
			return m_OwnerChara;
		}
	}

	public OwnerItem DataOwwnerItem
	{
		get
		{
			return m_OwnerItem;
		}
	}

	public ComItemInfo ItemTool
	{
		get
		{
			return m_ComItemInfo;
		}
	}

	public bool UpdateFg
	{
		get
		{
			return m_UpdateFg;
		}
		set
		{
			m_UpdateFg = value;
		}
	}

	public int SortElementKeyIdx
	{
		get
		{
			return m_SortElementKeyIdx;
		}
	}

	public eSortElementKey[] SortElementIdList
	{
		get
		{
			return m_SortElementIdList;
		}
	}

	public bool DataPickupFg
	{
		get
		{
			return m_DataPickupFg;
		}
		set
		{
			m_DataPickupFg = value;
		}
	}

	/// <summary>
	/// A null target is ignored. The param and owner objects are assigned by reference, so the
	/// target shares them rather than getting copies. The target's arrays must hold at least
	/// SORT_ELEMENT_MAX slots, which the constructor guarantees.
	/// </summary>
	public virtual void CopyTo(ComSortData data)
	{
		if(data != null)
		{
			data.m_SortFillterFg = this.m_SortFillterFg;
			data.m_SortKey = this.m_SortKey;
			for (int i = 0; i < SORT_ELEMENT_MAX; ++i)
			{
				data.m_SortElementKeyList[i] = m_SortElementKeyList[i];
				data.m_SortElementIdList[i] = eSortElementKey.NONE;
			}
			data.m_SortElementKeyIdx = this.m_SortElementKeyIdx;

			data.m_DataType = this.m_DataType;
			data.m_DataId = this.m_DataId;
			data.m_DataOwnerFg = this.m_DataOwnerFg;
			data.m_ListNo = this.m_ListNo;
			data.m_ParamWeapon = this.m_ParamWeapon;
			data.m_ParamChara = this.m_ParamChara;
			data.m_ParamItem = this.m_ParamItem;
			data.m_OwnerWeapon = this.m_OwnerWeapon;
			data.m_OwnerChara = this.m_OwnerChara;
			data.m_OwnerItem = this.m_OwnerItem;
			data.m_DataNo = this.m_DataNo;
			data.m_DataKind = this.m_DataKind;
			data.m_DataRare = this.m_DataRare;
			data.m_DataLevel = this.m_DataLevel;
			data.m_DataGetNo = this.m_DataGetNo;
			data.m_DataPickupFg = this.m_DataPickupFg;
			data.m_SelectState = this.m_SelectState;
			data.m_SelectNum = this.m_SelectNum;
			data.m_SelectLockFg = this.m_SelectLockFg;
			data.m_SelectNowLockFg = this.m_SelectNowLockFg;
			data.m_SelectAddLockFg = this.m_SelectAddLockFg;
			data.m_SelectSubLockFg = this.m_SelectSubLockFg;
			data.m_UpdateFg = this.m_UpdateFg;
		}
	}

	public virtual void Clear()
	{
		// Clears the sort key and filter flag, then sets every data and selection field back to
		// its unset value, so an Init call never keeps fields from the previous entry.
		ClearSortKey();

		this.m_DataType = eDataType.NONE;
		this.m_DataId = -1;
		this.m_DataOwnerFg = false;
		this.m_ListNo = -1;
		this.m_ParamWeapon = null;
		this.m_ParamChara = null;
		this.m_ParamItem = null;
		this.m_OwnerWeapon = null;
		this.m_OwnerChara = null;
		this.m_OwnerItem = null;
		this.m_DataNo = -1;
		this.m_DataKind = -1;
		this.m_DataRare = -1;
		this.m_DataLevel = -1;
		this.m_DataGetNo = -1;
		this.m_DataPickupFg = false;

		this.m_SelectState = eSelectState.NONE;
		this.m_SelectNum = 0;
		this.m_SelectLockFg = false;
		this.m_SelectNowLockFg = false;
		this.m_SelectAddLockFg = false;
		this.m_SelectSubLockFg = false;
		this.m_UpdateFg = false;

		return;
	}

	/// <summary>
	/// Does nothing in this class.
	/// </summary>
	public virtual void SetData(ComSortData data)
	{
		return;
	}

	/// <summary>
	/// Does nothing in this class.
	/// </summary>
	public virtual void UpdateInfo()
	{
		return;
	}

	/// <summary>
	/// Weapons, characters and persons count as 1, and NONE counts as 0. Items report the owner
	/// record's ItemNum, or 0 when no owner record was found, for example for a master item the
	/// user does not hold.
	/// </summary>
	public virtual int GetNum()
	{
		int num = 0;

		switch(m_DataType)
		{
			case eDataType.WEAPON:
				num = 1;
				break;
			case eDataType.CHARA:
				num = 1;
				break;
			case eDataType.ITEM:
				if(m_OwnerItem != null)
				{
					num = m_OwnerItem.ItemNum;
				}
				break;
			case eDataType.PERSON:
				num = 1;
				break;
		}

		return num;
	}

	/// <summary>
	/// PERSON and NONE return an empty string. The other types read the param object that the
	/// matching Init method set.
	/// </summary>
	public virtual string GetName()
	{
		string str = string.Empty;

		switch (m_DataType)
		{
			case eDataType.WEAPON:
				str = m_ParamWeapon.GetName();
				break;
			case eDataType.CHARA:
				str = m_ParamChara.GetName();
				break;
			case eDataType.ITEM:
				str = m_ParamItem.GetName();
				break;
			case eDataType.PERSON:
				break;
		}

		return str;
	}

	/// <summary>
	/// Uses the same 0/1/2 scale as the EVO sort key. It returns 0 for non-weapons and for weapons
	/// whose GetEvoWeaponNo is -1.
	/// </summary>
	public int GetEvoState()
	{
		int state = 0;

		if(DataType == ComSortData.eDataType.WEAPON)
		{
			m_ComItemInfo.Clear(eItemKind.WEAPON, m_DataId);

			if (m_ComItemInfo.GetEvoWeaponNo() != -1)
			{
				if (m_ComItemInfo.IsEvoOk())
				{
					state = 2;		// 進化可
				}
				else
				{
					state = 1;		// 元素材または、アイテム不足
				}
			}
		}

		return state;
	}

	/*
	 *  アイテム情報セット
	 */
	// 所持武器
	public bool InitOwnerWeaponNo(int ownerNo, int no)
	{
		// On a failed lookup the method returns false and leaves the entry cleared, with DataType
		// NONE.
		Clear();

		m_OwnerWeapon = ComUser.GetOwnerWeapon(ownerNo);
		if (m_OwnerWeapon != null)
		{
			m_ParamWeapon = m_OwnerWeapon.GetParamWeapon();
			m_DataType = eDataType.WEAPON;
			m_DataId = m_OwnerWeapon.WeaponId;
			m_DataOwnerFg = true;
			m_ListNo = no;
			m_DataNo = m_ParamWeapon.GetParam(ParamWeapon.WEAPON_NO);
			m_DataKind = m_ParamWeapon.GetParam(ParamWeapon.KIND);
			m_DataRare = m_ParamWeapon.GetParam(ParamWeapon.RARITY);
			m_DataLevel = m_OwnerWeapon.Level;
			m_DataGetNo = m_OwnerWeapon.OwnerNo;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same as InitOwnerWeaponNo, except that the owned weapon is looked up by weapon id rather
	/// than by owner number.
	/// </summary>
	public bool InitOwnerWeaponId(long ownerId, int no = 0)
	{
		Clear();

		m_OwnerWeapon = ComUser.GetWeaponIdToOwnerWeapon(ownerId);
		if (m_OwnerWeapon != null)
		{
			m_ParamWeapon = m_OwnerWeapon.GetParamWeapon();
			m_DataType = eDataType.WEAPON;
			m_DataId = m_OwnerWeapon.WeaponId;
			m_DataOwnerFg = true;
			m_ListNo = no;
			m_DataNo = m_ParamWeapon.GetParam(ParamWeapon.WEAPON_NO);
			m_DataKind = m_ParamWeapon.GetParam(ParamWeapon.KIND);
			m_DataRare = m_ParamWeapon.GetParam(ParamWeapon.RARITY);
			m_DataLevel = m_OwnerWeapon.Level;
			m_DataGetNo = m_OwnerWeapon.OwnerNo;
			return true;
		}

		return false;
	}

	// マスター武器
	public bool InitMasterWeaponId(int masterId, int no)
	{
		// No owner record exists, so level is fixed at 1, the acquisition number is the list
		// number, and DataId comes from the weapon's GetParam(0).
		Clear();

		m_ParamWeapon = ParamCommon.GetWeapon(masterId);
		if (m_ParamWeapon != null)
		{
			m_DataType = eDataType.WEAPON;
			m_DataId = m_ParamWeapon.GetParam(0);
			m_DataOwnerFg = false;
			m_ListNo = no;
			m_DataNo = m_ParamWeapon.GetParam(ParamWeapon.WEAPON_NO);
			m_DataKind = m_ParamWeapon.GetParam(ParamWeapon.KIND);
			m_DataRare = m_ParamWeapon.GetParam(ParamWeapon.RARITY);
			m_DataLevel = 1;
			m_DataGetNo = no;
			return true;
		}

		return false;
	}

	// 所持キャラ
	public bool InitOwnerCharaNo(int ownerNo, int no)
	{
		Clear();

		m_OwnerChara = ComUser.GetOwnerChara(ownerNo);
		if (m_OwnerChara != null)
		{
			m_ParamChara = m_OwnerChara.GetParamChara();
			m_DataType = eDataType.CHARA;
			m_DataId = m_OwnerChara.CharaId;
			m_DataOwnerFg = true;
			m_ListNo = no;
			m_DataNo = m_ParamChara.GetParam(ParamChara.CHARA_ID);
			m_DataKind = m_OwnerChara.GetCharaKind();
			m_DataRare = m_ParamChara.GetParam(ParamChara.RARE);
			m_DataLevel = m_OwnerChara.Level;
			m_DataGetNo = m_OwnerChara.OwnerNo;

			// An EquipWeaponId of -1 means no weapon; otherwise the equipped weapon is loaded so
			// the ORG keys can read its flags. Without it, m_OwnerWeapon stays null and those keys
			// take their null-checked branch, giving 1.
			if (m_OwnerChara.EquipWeaponId != -1)
			{
				m_OwnerWeapon = ComUser.GetWeaponIdToOwnerWeapon(m_OwnerChara.EquipWeaponId);
				m_ParamWeapon = m_OwnerWeapon.GetParamWeapon();
			}

			return true;
		}

		return false;
	}

	public bool InitOwnerCharaId(long ownerId, int no)
	{
		Clear();

		// Same as InitOwnerCharaNo, but the character is looked up by character id.
		m_OwnerChara = ComUser.GetCharaIdToOwnerChara(ownerId);
		if (m_OwnerChara != null)
		{
			m_ParamChara = m_OwnerChara.GetParamChara();
			m_DataType = eDataType.CHARA;
			m_DataId = m_OwnerChara.CharaId;
			m_DataOwnerFg = true;
			m_ListNo = no;
			m_DataNo = m_ParamChara.GetParam(ParamChara.CHARA_ID);
			m_DataKind = m_OwnerChara.GetCharaKind();
			m_DataRare = m_ParamChara.GetParam(ParamChara.RARE);
			m_DataLevel = m_OwnerChara.Level;
			m_DataGetNo = m_OwnerChara.OwnerNo;

			if (m_OwnerChara.EquipWeaponId != -1)
			{
				m_OwnerWeapon = ComUser.GetWeaponIdToOwnerWeapon(m_OwnerChara.EquipWeaponId);
				m_ParamWeapon = m_OwnerWeapon.GetParamWeapon();
			}
			return true;
		}

		return false;
	}

	// 所持アイテム
	public bool InitOwnerItemNo(int ownerNo, int no = 0)
	{
		Clear();

		m_OwnerItem = ComUser.GetOwnerItem(ownerNo);
		// A negative ItemNo is treated like a missing record. DataId holds the owner slot number,
		// not the item id, and level stays -1.
		if (m_OwnerItem != null && m_OwnerItem.ItemNo >= 0)
		{
			m_ParamItem = m_OwnerItem.GetParamItem();
			m_DataType = eDataType.ITEM;
			m_DataId = ownerNo;
			m_DataOwnerFg = true;
			m_ListNo = no;
			m_DataNo = m_ParamItem.GetParam(ParamItem.ITEM_ID);
			m_DataKind = m_ParamItem.GetParam(ParamItem.KIND);
			m_DataRare = m_ParamItem.GetParam(ParamItem.RARE);
			m_DataGetNo = no;
			return true;
		}

		return false;
	}

	// マスターアイテム
	public bool InitMasterItemNo(int masterNo, int no = 0)
	{
		Clear();

		m_ParamItem = ParamCommon.GetItemFromItemId(masterNo);
		if (m_ParamItem != null)
		{
			// The owner record may be null. When found, it lets GetNum report the held count,
			// although DataOwnerFg stays false.
			m_OwnerItem = ComUser.GetItemIdToOwnerItem(masterNo);
			m_DataType = eDataType.ITEM;
			m_DataId = masterNo;
			m_DataOwnerFg = false;
			m_ListNo = no;
			m_DataNo = m_ParamItem.GetParam(ParamItem.ITEM_ID);
			m_DataKind = m_ParamItem.GetParam(ParamItem.KIND);
			m_DataRare = m_ParamItem.GetParam(ParamItem.RARE);
			m_DataGetNo = no;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Performs no lookup and always succeeds; only the type, id, list number and acquisition
	/// number are set.
	/// </summary>
	public bool InitPersonUserNo(long userId, int no)
	{
		Clear();
		m_DataType = eDataType.PERSON;
		m_DataId = userId;
		m_DataOwnerFg = false;
		m_ListNo = no;
		m_DataGetNo = no;

		return true;
	}

	/// <summary>
	/// Pads no with zeros to digit characters. With inverseFg it formats (10^digit - 1) - no
	/// instead, so larger values give smaller strings: digit 3 and no 42 give "042", or "957" when
	/// inverted. Values wider than digit produce longer strings, such as "1234" for digit 3, and
	/// the -1 defaults format as "-001".
	/// </summary>
	private string GetElementKey(int no, int digit, bool inverseFg = false)
	{
		string str;

		// 10^6 is exact as a float, so even the 6-digit MASTER key gets 999999.
		int MAX = (int)UnityEngine.Mathf.Pow(10.0f, (float)digit) - 1;

		if(inverseFg)
			str = (MAX - no).ToString("D" + digit);
		else
			str = no.ToString("D" + digit);

		return str;
	}

	public void ClearSortKey()
	{
		// The filter flag is reset here too, so both Clear and a fresh key build drop it.
		m_SortFillterFg = false;
		m_SortKey = string.Empty;
		m_SortElementKeyIdx = 0;

		for (int i = 0; i < m_SortElementKeyList.Length; ++i)
		{
			m_SortElementKeyList[i] = string.Empty;
			m_SortElementIdList[i] = eSortElementKey.NONE;
		}
	}

	/// <summary>
	/// Joins only the first m_SortElementKeyIdx pieces with commas. Adding RARE 5 and then LEVEL 30
	/// gives "005,030". With no pieces, the result is slot 0, which is empty after ClearSortKey.
	/// Pieces added later are not reflected until this is called again.
	/// </summary>
	public void MakeSortKey()
	{
		m_SortKey = m_SortElementKeyList[0];
		for (int i = 1; i < m_SortElementKeyIdx; ++i)
		{
			m_SortKey = m_SortKey + "," + m_SortElementKeyList[i];
		}

		return;
	}

	public void AddSortElementKey(eSortElementKey type, bool inverseFg)
	{
		// Criteria past the tenth are dropped silently.
		if (m_SortElementKeyIdx >= SORT_ELEMENT_MAX)
		{
			return;
		}

		// キー追加(基本的にインデックス順番で足していくこと！)
		string str = string.Empty;

		int num = 0;

		// A criterion that does not apply to the current type, such as ORG for an item, leaves str
		// empty but still takes a slot.
		switch (type)
		{
			case eSortElementKey.DATA:
				str = GetElementKey((int)m_DataType, 1, inverseFg);
				break;
			case eSortElementKey.MASTER:
				str = GetElementKey(m_DataNo, 6, inverseFg);
				break;
			case eSortElementKey.RARE:
				str = GetElementKey(m_DataRare, 3, inverseFg);
				break;
			case eSortElementKey.LEVEL:
				str = GetElementKey(m_DataLevel, 3, inverseFg);
				break;
			// In the ORG cases, an entry whose weapon passes the check gets 0 and sorts ahead of
			// the others in ascending order. Characters with no equipped weapon get 1.
			case eSortElementKey.ORG:
				if(m_DataType == eDataType.WEAPON)
				{
					int orgNum = 1;
					if (m_OwnerWeapon.CheckFlag(true, false, false))
					{
						orgNum = 0;
					}
					str = GetElementKey(orgNum, 1, inverseFg);
				}
				else if(m_DataType == eDataType.CHARA)
				{
					int orgNum = 1;
					if (m_OwnerWeapon != null && m_OwnerWeapon.CheckFlag(true, false, false))
					{
						orgNum = 0;
					}
					str = GetElementKey(orgNum, 1, inverseFg);
				}
				break;
			case eSortElementKey.ORG_SUB:
				if (m_DataType == eDataType.WEAPON)
				{
					int orgSubNum = 1;
					if(m_OwnerWeapon.CheckFlag(false, false, true))
					{
						orgSubNum = 0;
					}
					str = GetElementKey(orgSubNum, 1, inverseFg);
				}
				else if (m_DataType == eDataType.CHARA)
				{
					int orgSubNum = 1;
					if (m_OwnerWeapon != null && m_OwnerWeapon.CheckFlag(false, false, true))
					{
						orgSubNum = 0;
					}
					str = GetElementKey(orgSubNum, 1, inverseFg);
				}
				break;
			case eSortElementKey.ORG_TRAVEL:
				if (m_DataType == eDataType.WEAPON)
				{
					int orgTravelNum = 1;
					if (m_OwnerWeapon.CheckFlag(false, true, false))
					{
						orgTravelNum = 0;
					}
					str = GetElementKey(orgTravelNum, 1, inverseFg);
				}
				else if (m_DataType == eDataType.CHARA)
				{
					int orgTravelNum = 1;
					if (m_OwnerWeapon != null && m_OwnerWeapon.CheckFlag(false, true, false))
					{
						orgTravelNum = 0;
					}
					str = GetElementKey(orgTravelNum, 1, inverseFg);
				}
				break;
			case eSortElementKey.KIND:
				str = GetElementKey(m_DataKind, 2, inverseFg);
				break;
			case eSortElementKey.SKILL:
				if(m_DataType == eDataType.WEAPON)
				{
					// Uses the first parameter of the skill found through the weapon's
					// PassSkill1_1, written as 3 digits.
					int skillNo = ParamCommon.GetSkill(m_OwnerWeapon.PassSkill1_1).GetParam(0);
					str = GetElementKey(skillNo, 3, inverseFg);
				}
				break;
			case eSortElementKey.EVO:
				if(m_DataType == eDataType.WEAPON)
				{
					// Repeats the GetEvoState scale, where higher means closer to evolving, so
					// inverse order puts weapons that can evolve first.
					m_ComItemInfo.Clear(eItemKind.WEAPON, m_DataId);
					int num1 = 0;

					if (m_ComItemInfo.GetEvoWeaponNo() != -1)
					{
						if (m_ComItemInfo.IsEvoOk())
						{
							num1 = 2;		// 進化可
						}
						else
						{
							num1 = 1;		// 元素材または、アイテム不足
						}
					}
					str = GetElementKey(num1, 1, inverseFg);
				}
				break;
			case eSortElementKey.ADD_SKILL:
				// This criterion applies to every type: only weapons with the pickup flag get 0,
				// and everything else gets 1.
				num = 1;
				if(m_DataType == eDataType.WEAPON && this.m_DataPickupFg)
				{
					num = 0;
				}
				str = GetElementKey(num, 1, inverseFg);
				break;
			case eSortElementKey.ADD_ITEM:
				if(m_DataType == eDataType.ITEM)
				{
					num = 1;
					// An item whose kind equals SORT_ELEMENT_MAX (10) gets 0; every other item
					// gets 1.
					if(m_DataKind == SORT_ELEMENT_MAX)
					{
						num = 0;
					}
					str = GetElementKey(num, 1, inverseFg);
				}
				break;
			case eSortElementKey.EVO_ITEM:
				if (m_DataType == eDataType.ITEM)
				{
					num = 1;
					// MATERIAL_WE items get 0 and come first in ascending order.
					if (m_DataKind == (int)ParamItem.eKind.MATERIAL_WE)
					{
						num = 0;
					}
					str = GetElementKey(num, 1, inverseFg);
				}
				break;
			case eSortElementKey.GET:
				str = GetElementKey(m_DataGetNo, 3, inverseFg);
				break;
			default:
				return;
		}

		// The id and the string are stored at the same index to keep the two arrays parallel.
		m_SortElementIdList[m_SortElementKeyIdx] = type;
		m_SortElementKeyList[m_SortElementKeyIdx] = str;
		m_SortElementKeyIdx++;

		return;
	}

	/// <summary>
	/// Items must also match ListNo, so the same item at list positions 3 and 4 counts as two
	/// entries; other types match on type and id alone. A null argument throws
	/// NullReferenceException.
	/// </summary>
	public virtual bool IsSameDataId(ComSortData data)
	{
		if (data.DataType == eDataType.ITEM)
		{
			if (data.DataType == m_DataType && data.DataId == m_DataId && data.ListNo == m_ListNo)
			{
				return true;
			}
		}
		else
		{
			if (data.DataType == m_DataType && data.DataId == m_DataId)
			{
				return true;
			}
		}

		return false;
	}
}
