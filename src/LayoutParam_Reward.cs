/*
 * Holds one reward entry for a layout: its kind, master value, count, icon number, display name,
 * related item master id and, for weapon rewards, initial level, rank and skill settings plus a
 * built LayoutParam_WeaponAndChara. A reward is filled from JSON in two steps, Json_SetParam_Base
 * and then optionally Json_SetParam_Weapon, or directly through SetParam_Weapon or SetParam_Item.
 * The JSON order matters: Json_SetParam_Base clears every weapon field, and Json_SetParam_Weapon
 * builds the weapon only from the kind and value the base step stored. A value of -1 marks a field
 * as unset, and IsEnable checks only the kind. Two static helpers report a current count and a cap
 * for an item master id from ComUser.
 */
using LitJson;


// レイアウトの報酬パラメータ
public class LayoutParam_Reward
{
	/// <summary>
	/// 報酬内容
	/// </summary>
	private long m_Reward_Kind = -1;
	/// <summary>
	/// Master id of the rewarded thing; the setters turn 0 or negative into -1, except
	/// SetParam_Weapon(LayoutParam_WeaponAndChara), which stores the source id as is.
	/// </summary>
	private long m_Reward_Value = -1;
	/// <summary>
	/// Json_SetParam_Base, SetParam_Item and the long SetParam_Weapon raise 0 or below to 1; the
	/// other SetParam_Weapon always stores 1, and Set_Count stores its argument unchanged.
	/// </summary>
	private long m_Reward_Count = -1;
	/// <summary>
	/// Taken from ImageIdPurser by kind and value; a weapon reward with no positive value gets -1,
	/// and SetParam_IconNo_FromWeaponKind can later replace it.
	/// </summary>
	private long m_Reward_IconNo = -1;

	/// <summary>
	/// Empty after Reset and for a weapon reward with no positive value, otherwise looked up from
	/// ParamCommon.
	/// </summary>
	private string m_Reward_Name;

	// アイテムの場合のみ.
	private long m_Item_MasterId = -1;

	// 武器の場合のみ.
	private LayoutParam_WeaponAndChara m_Weapon_Param_WAC;

	/// <summary>
	/// -1 means not given; when a weapon instance is built, a level of 0 or below becomes 1.
	/// </summary>
	private long m_Weapon_InitLevel			= -1;
	/// <summary>
	/// Reset and SetParam_Item leave -1, while both weapon setters default it to 1 when not given.
	/// </summary>
	private long m_Weapon_MaxLevel			= -1;
	/// <summary>
	/// Weapon setters default this to 0; Reset and the non-weapon setters leave -1.
	/// </summary>
	private long m_Weapon_InitRankPoint		= -1;
	/// <summary>
	/// The three skill levels apply only when the weapon master has a skill id above 0 in the
	/// matching slot; -1 means not given.
	/// </summary>
	private long m_Weapon_InitSkillLevel_1	= -1;
	private long m_Weapon_InitSkillLevel_2	= -1;
	private long m_Weapon_InitSkillLevel_3	= -1;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public LayoutParam_Reward()
	{
		// Starts in the same unset state that Reset produces, so IsEnable is false on a fresh
		// instance.
		m_Reward_Kind = -1;
		m_Reward_Value = -1;
		m_Reward_Count = -1;
		m_Reward_IconNo = -1;

		m_Reward_Name = string.Empty;

		m_Item_MasterId = -1;

		m_Weapon_InitLevel	= -1;
		m_Weapon_MaxLevel	= -1;

		m_Weapon_InitRankPoint		= -1;
		m_Weapon_InitSkillLevel_1	= -1;
		m_Weapon_InitSkillLevel_2	= -1;
		m_Weapon_InitSkillLevel_3	= -1;

		m_Weapon_Param_WAC = null;
	}

	/// <summary>
	/// リセットパラメータ
	/// </summary>
	public void Reset()
	{
		// After this the entry reports IsEnable false and holds no weapon instance.
		m_Reward_Kind = -1;
		m_Reward_Value = -1;
		m_Reward_Count = -1;
		m_Reward_IconNo = -1;

		m_Reward_Name = string.Empty;

		m_Item_MasterId = -1;

		m_Weapon_InitLevel	= -1;
		m_Weapon_MaxLevel	= -1;


		m_Weapon_InitRankPoint		= -1;
		m_Weapon_InitSkillLevel_1	= -1;
		m_Weapon_InitSkillLevel_2	= -1;
		m_Weapon_InitSkillLevel_3	= -1;

		m_Weapon_Param_WAC = null;
	}

	/// <summary>
	/// コピー
	/// </summary>
	/// <param name="a_from"></param>
	public void Copy( LayoutParam_Reward a_from )
	{
		// Scalar fields are copied by value; the name string is shared, which is harmless because
		// strings are immutable.
		m_Reward_Kind = a_from.m_Reward_Kind;
		m_Reward_Value = a_from.m_Reward_Value;
		m_Reward_Count = a_from.m_Reward_Count;
		m_Reward_IconNo = a_from.m_Reward_IconNo;

		m_Reward_Name = a_from.m_Reward_Name;

		m_Item_MasterId = a_from.m_Item_MasterId;

		m_Weapon_InitLevel	= a_from.m_Weapon_InitLevel;
		m_Weapon_MaxLevel	= a_from.m_Weapon_MaxLevel;

		m_Weapon_InitRankPoint		= a_from.m_Weapon_InitRankPoint;
		m_Weapon_InitSkillLevel_1	= a_from.m_Weapon_InitSkillLevel_1;
		m_Weapon_InitSkillLevel_2	= a_from.m_Weapon_InitSkillLevel_2;
		m_Weapon_InitSkillLevel_3	= a_from.m_Weapon_InitSkillLevel_3;

		// A fresh LayoutParam_WeaponAndChara is filled through its own Copy so the two rewards
		// don't hold the same weapon object; a null source stays null.
		if( a_from.m_Weapon_Param_WAC != null )
		{
			m_Weapon_Param_WAC = new LayoutParam_WeaponAndChara();
			m_Weapon_Param_WAC.Copy( a_from.m_Weapon_Param_WAC );
		}
		else
		{
			m_Weapon_Param_WAC = null;
		}
	}

	#region JSONデータの基本リソースを設定する.
	/// <summary>
	/// JSONデータの報酬情報リソースを設定する.
	/// </summary>
	/// <param name="a_json"></param>
	public void Json_SetParam_Base( JsonData a_json, string a_kind_string, string a_value_string, string a_value_count )
	{
		// Only the seven eItemKind values listed below are kept; any other number, for example 99,
		// becomes -1 and makes IsEnable return false.
		long Kind = LayoutDataTool.Json_GetLongValue( a_json, a_kind_string );
		switch( Kind )
		{
		case (int)eItemKind.ITEM:
			{
				m_Reward_Kind = (int)eItemKind.ITEM;
			}
			break;

		case (int)eItemKind.WEAPON:
			{
				m_Reward_Kind = (int)eItemKind.WEAPON;
			}
			break;

		case (int)eItemKind.CHARA:
			{
				m_Reward_Kind = (int)eItemKind.CHARA;
			}
			break;

		case (int)eItemKind.MAG_STONE:
			{
				m_Reward_Kind = (int)eItemKind.MAG_STONE;
			}
			break;

		case (int)eItemKind.MATERIAL:
			{
				m_Reward_Kind = (int)eItemKind.MATERIAL;
			}
			break;

		case (int)eItemKind.MONEY:
			{
				m_Reward_Kind = (int)eItemKind.MONEY;
			}
			break;

		case (int)eItemKind.BLACK:
			{
				m_Reward_Kind = (int)eItemKind.BLACK;
			}
			break;

		default:
			{
				m_Reward_Kind = -1;
			}
			break;
		}

		// A value of 0 or below becomes -1; the WEAPON branches below use this to skip the icon
		// and name lookups.
		m_Reward_Value = LayoutDataTool.Json_GetLongValue( a_json, a_value_string );
		if( m_Reward_Value <= 0 )
		{
			m_Reward_Value = -1;
		}

		// Example: a stored count of 0 becomes 1, while 5 stays 5.
		m_Reward_Count = LayoutDataTool.Json_GetLongValue( a_json, a_value_count );
		if( m_Reward_Count <= 0 )
		{
			m_Reward_Count = 1;
		}

		// Kind:		報酬Kind
		eItemKind TmpKind = (eItemKind)m_Reward_Kind;

		// アイコンナンバー.
		switch( TmpKind )
		{
		// 武器の場合.
		case eItemKind.WEAPON:
			{
				// 武器デフォルト指定.
				if( m_Reward_Value > 0 )
				{
					// Only weapons are guarded by a positive value; every other kind, including
					// -1, still calls the lookup with whatever value was read.
					m_Reward_IconNo = ImageIdPurser.Instance.GetRewardInfoToIconNo( (int)m_Reward_Kind, (int)m_Reward_Value );
				}
				// キークエパック報酬.
				else
				{
					// A weapon reward with no positive value gets no icon;
					// SetParam_IconNo_FromWeaponKind can assign one by weapon kind afterwards.
					m_Reward_IconNo = -1;
				}
			}
			break;

		default:
			{
				m_Reward_IconNo = ImageIdPurser.Instance.GetRewardInfoToIconNo( (int)m_Reward_Kind, (int)m_Reward_Value );
			}
			break;
		}

		// 名前.
		switch( TmpKind )
		{
		// 武器の場合.
		case eItemKind.WEAPON:
			{
				// 武器デフォルト指定.
				if( m_Reward_Value > 0 )
				{
					// Same guard as the icon: only a positive weapon value gets a name from
					// ParamCommon.
					m_Reward_Name = ParamCommon.GetItemKindName( (int)m_Reward_Kind, (int)m_Reward_Value );
				}
				// キークエパック報酬.
				else
				{
					m_Reward_Name = string.Empty;
				}
			}
			break;

		default:
			{
				// Runs for every non-weapon kind, including the -1 kind, with the stored value.
				m_Reward_Name = ParamCommon.GetItemKindName( (int)m_Reward_Kind, (int)m_Reward_Value );
			}
			break;
		}

		// ITEM takes the id from the item master record; the four currency-like kinds map to a
		// fixed item kind through GetItemKindToId, and WEAPON, CHARA and unknown kinds get -1.
		switch( TmpKind )
		{
		case eItemKind.ITEM:
			{
				// パック用のアイテムのマスターに.
				ParamItem Item = ParamCommon.GetItemFromItemId( (int)m_Reward_Value );
				// Reads ITEM_ID from the record returned for m_Reward_Value.
				m_Item_MasterId = Item.GetParam( ParamItem.ITEM_ID );
			}
			break;

		case eItemKind.WEAPON:
			{
				// アイテムなし.
				m_Item_MasterId = -1;
			}
			break;

		case eItemKind.CHARA:
			{
				// アイテムなし.
				m_Item_MasterId = -1;
			}
			break;

		case eItemKind.MAG_STONE:
			{
				// 媒介.
				m_Item_MasterId = ParamCommon.GetItemKindToId( ParamItem.eKind.MAG_STONE );
			}
			break;

		case eItemKind.MATERIAL:
			{
				// マテリアル.
				m_Item_MasterId = ParamCommon.GetItemKindToId( ParamItem.eKind.MATERIAL_2 );
			}
			break;

		case eItemKind.MONEY:
			{
				// 資金石.
				m_Item_MasterId = ParamCommon.GetItemKindToId( ParamItem.eKind.MONEY );
			}
			break;

		case eItemKind.BLACK:
			{
				// 黒石.
				m_Item_MasterId = ParamCommon.GetItemKindToId( ParamItem.eKind.BLACK_STONE );
			}
			break;

		default:
			{
				// アイテムなし.
				m_Item_MasterId = -1;
			}
			break;
		}

		// 武器データ.
		m_Weapon_InitLevel		= -1;
		m_Weapon_MaxLevel		= -1;
		m_Weapon_InitRankPoint	= -1;
		m_Weapon_InitSkillLevel_1	= -1;
		m_Weapon_InitSkillLevel_2	= -1;
		m_Weapon_InitSkillLevel_3	= -1;
		m_Weapon_Param_WAC = null;
	}
	#endregion

	#region JSONデータの武器情報を設定する.
	/// <summary>
	/// JSONデータの武器情報を設定する.
	/// </summary>
	/// <param name="a_json"></param>
	/// <param name="a_initlevel_string"></param>
	/// <param name="a_levelmax_string"></param>
	/// <param name="a_initrank_string"></param>
	/// <param name="a_skilllevel1_string"></param>
	/// <param name="a_skilllevel2_string"></param>
	/// <param name="a_skilllevel3_string"></param>
	public void Json_SetParam_Weapon( JsonData a_json, string a_initlevel_string = null, string a_levelmax_string = null, string a_initrank_string = null, string a_skilllevel1_string = null, string a_skilllevel2_string = null, string a_skilllevel3_string = null )
	{
		// 武器データ.
		m_Weapon_InitLevel = -1;
		// Each weapon key is read only when its name is passed and present in the JSON; otherwise
		// the defaults hold: init level -1, max level 1, rank 0, skill levels -1.
		if( a_initlevel_string != null && LayoutDataTool.Json_IsExistItem( a_json, a_initlevel_string ) == true )
		{
			m_Weapon_InitLevel = LayoutDataTool.Json_GetLongValue( a_json, a_initlevel_string );
		}

		m_Weapon_MaxLevel = 1;
		if( a_levelmax_string != null && LayoutDataTool.Json_IsExistItem( a_json, a_levelmax_string ) == true )
		{
			// Read as long, cast to int, then stored back into a long field.
			m_Weapon_MaxLevel = (int)LayoutDataTool.Json_GetLongValue( a_json, a_levelmax_string );
		}

		m_Weapon_InitRankPoint = 0;
		if( a_initrank_string != null && LayoutDataTool.Json_IsExistItem( a_json, a_initrank_string ) == true )
		{
			m_Weapon_InitRankPoint = (int)LayoutDataTool.Json_GetLongValue( a_json, a_initrank_string );
		}

		m_Weapon_InitSkillLevel_1 = -1;
		if( a_skilllevel1_string != null && LayoutDataTool.Json_IsExistItem( a_json, a_skilllevel1_string ) == true )
		{
			m_Weapon_InitSkillLevel_1 = LayoutDataTool.Json_GetLongValue( a_json, a_skilllevel1_string );
		}

		m_Weapon_InitSkillLevel_2 = -1;
		if( a_skilllevel2_string != null && LayoutDataTool.Json_IsExistItem( a_json, a_skilllevel2_string ) == true )
		{
			m_Weapon_InitSkillLevel_2 = LayoutDataTool.Json_GetLongValue( a_json, a_skilllevel2_string );
		}

		m_Weapon_InitSkillLevel_3 = -1;
		if( a_skilllevel3_string != null && LayoutDataTool.Json_IsExistItem( a_json, a_skilllevel3_string ) == true )
		{
			m_Weapon_InitSkillLevel_3 = LayoutDataTool.Json_GetLongValue( a_json, a_skilllevel3_string );
		}

		// 武器インスタンス作成.
		if( (int)eItemKind.WEAPON == m_Reward_Kind && m_Reward_Value > 0 )
		{
			// Every later use of Weapon_Param is guarded, so a null lookup still yields an
			// OwnerWeapon with level, limit and rank set but no stats or skills.
			ParamWeapon Weapon_Param = ParamCommon.GetWeapon( (int)m_Reward_Value ); 
			OwnerWeapon Owner_Weapon = new OwnerWeapon( -1 );
			{
				// Weapon and equip ids are -1 because this instance describes a reward, not a held
				// weapon.
				Owner_Weapon.WeaponId					= -1;
				Owner_Weapon.EquipCharaId				= -1;		// 装備しているキャラクターのID.

				// マスタの武器No.
				if( Weapon_Param != null )
				{
					Owner_Weapon.WeaponNo	= Weapon_Param.GetParam(0);	//No.武器No.
				}

				Owner_Weapon.Exp			= 0;					// 取得経験値.
				Owner_Weapon.FavoriteFg		= false;				// お気に入りフラグ  0:通常、1:お気に入り
				Owner_Weapon.Level			= (int)m_Weapon_InitLevel;		// 現在レベル.

				// 最低1.
				if( Owner_Weapon.Level <= 0 )
				{
					Owner_Weapon.Level = 1;
				}

				Owner_Weapon.LevelLimit = (int)m_Weapon_MaxLevel;		// 最大レベルを取得.

				// 最低1.
				if( Owner_Weapon.LevelLimit < 0 )
				{
					Owner_Weapon.LevelLimit = 1;
				}

				Owner_Weapon.RankPoint = (int)m_Weapon_InitRankPoint;

				// A negative rank becomes 0, so the stat formulas below always get a rank of 0 or
				// more.
				if( Owner_Weapon.RankPoint < 0 )
				{
					Owner_Weapon.RankPoint = 0;
				}

				// パラメータ算出.
				if( Weapon_Param != null )
				{
					// Each stat comes from the master at the clamped level and rank, so the order
					// of the clamps above matters.
					Owner_Weapon.Life			= Weapon_Param.GetHitPoint( Owner_Weapon.Level, Owner_Weapon.RankPoint );		// 体力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.Atk			= Weapon_Param.GetAtk( Owner_Weapon.Level, Owner_Weapon.RankPoint );				// 物理攻撃力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.Def			= Weapon_Param.GetDef( Owner_Weapon.Level, Owner_Weapon.RankPoint );				// 物理防御力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.MagAtk			= Weapon_Param.GetMagAtk( Owner_Weapon.Level, Owner_Weapon.RankPoint );			// 魔力攻撃力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.MagDef			= Weapon_Param.GetMagDef( Owner_Weapon.Level, Owner_Weapon.RankPoint );			// 魔力防御力.
				}

				// スキルレベルは武器マスタのデータを基にして、スキル有無を判定して設定する必要がある。
				if( Weapon_Param != null )
				{
					// For each of the three slots, a skill id above 0 sets the level from the
					// matching init skill level, raising 0 or below to 1; an id of 0 or below sets
					// both id and level to 0. Example: id 12 with init level -1 gives level 1.
					Owner_Weapon.PassSkill1_1	= Weapon_Param.GetParam( 40 ); // [パッシブスキル]スキルID
					if( Owner_Weapon.PassSkill1_1 > 0 )
					{
						Owner_Weapon.PassSkill1_2	= (int)m_Weapon_InitSkillLevel_1;		// [パッシブスキル]スキルのレベル
						if( Owner_Weapon.PassSkill1_2 <= 0 )
						{
							Owner_Weapon.PassSkill1_2 = 1;
						}
					}
					else
					{
						Owner_Weapon.PassSkill1_1 = 0;
						Owner_Weapon.PassSkill1_2 = 0;
					}
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.PassSkill2_1	= Weapon_Param.GetParam( 42 ); // [パッシブスキル]スキルID
					if( Owner_Weapon.PassSkill2_1 > 0 )
					{
						Owner_Weapon.PassSkill2_2	= (int)m_Weapon_InitSkillLevel_2;		// [パッシブスキル]スキルのレベル
						if( Owner_Weapon.PassSkill2_2 <= 0 )
						{
							Owner_Weapon.PassSkill2_2 = 1;
						}
					}
					else
					{
						Owner_Weapon.PassSkill2_1 = 0;
						Owner_Weapon.PassSkill2_2 = 0;
					}
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.PassSkill3_1	= Weapon_Param.GetParam( 44 ); // [パッシブスキル]スキルID
					if( Owner_Weapon.PassSkill3_1 > 0 )
					{
						Owner_Weapon.PassSkill3_2	= (int)m_Weapon_InitSkillLevel_3;		// [パッシブスキル]スキルのレベル
						if( Owner_Weapon.PassSkill3_2 <= 0 )
						{
							Owner_Weapon.PassSkill3_2 = 1;
						}
					}
					else
					{
						Owner_Weapon.PassSkill3_1 = 0;
						Owner_Weapon.PassSkill3_2 = 0;
					}
				}
			}

			// The weapon object is replaced, not updated, so a previously returned
			// Get_Weapon_Param_WAC result is not affected.
			m_Weapon_Param_WAC = new LayoutParam_WeaponAndChara();
			m_Weapon_Param_WAC.SetParam( null, null, Owner_Weapon, Weapon_Param );
		}
		else
		{
			m_Weapon_Param_WAC = null;
		}
	}
	#endregion

	#region 武器情報を設定する.
	/// <summary>
	/// 設定.
	/// </summary>
	/// <param name="a_param_WAC"></param>
	public void SetParam_Weapon( LayoutParam_WeaponAndChara a_param_WAC )
	{
		// Kind and count are fixed to WEAPON and 1; the master id is copied without clamping, so 0
		// stays 0 but is still treated as absent for icon and name.
		m_Reward_Kind = (int)eItemKind.WEAPON;
		m_Reward_Value = a_param_WAC.m_WeaponMasterId;
		m_Reward_Count = 1;

		if( m_Reward_Value > 0 )
		{
			m_Reward_IconNo = ImageIdPurser.Instance.GetRewardInfoToIconNo( (int)m_Reward_Kind, (int)m_Reward_Value );
		}
		else
		{
			m_Reward_IconNo = -1;
		}

		if( m_Reward_Value > 0 )
		{
			m_Reward_Name = ParamCommon.GetItemKindName( (int)m_Reward_Kind, (int)m_Reward_Value );
		}
		else
		{
			m_Reward_Name = string.Empty;
		}

		{
			// No item master id for weapon rewards.
			m_Item_MasterId = -1;

			m_Weapon_InitLevel		= a_param_WAC.m_Weapon_Level;
			m_Weapon_MaxLevel		= a_param_WAC.m_Weapon_MaxLevel;

			m_Weapon_InitRankPoint		= a_param_WAC.m_Weapon_RankPoint;
			// Reads indices 0 to 2, so the source skill level list must hold at least three
			// entries.
			m_Weapon_InitSkillLevel_1	= a_param_WAC.m_Weapon_SkillLevelList[ 0 ];
			m_Weapon_InitSkillLevel_2	= a_param_WAC.m_Weapon_SkillLevelList[ 1 ];
			m_Weapon_InitSkillLevel_3	= a_param_WAC.m_Weapon_SkillLevelList[ 2 ];

			// Stores a fresh copy so later changes to the caller's object don't reach this reward.
			m_Weapon_Param_WAC = new LayoutParam_WeaponAndChara();
			m_Weapon_Param_WAC.Copy( a_param_WAC );
		}
	}

	/// <summary>
	/// 武器情報を設定する.
	/// </summary>
	/// <param name="a_weapon_masterid"></param>
	/// <param name="a_count"></param>
	/// <param name="a_weapon_initlevel"></param>
	/// <param name="a_weapon_maxlevel"></param>
	/// <param name="a_weapon_rankpoint"></param>
	/// <param name="a_skilllevel_1"></param>
	/// <param name="a_skilllevel_2"></param>
	/// <param name="a_skilllevel_3"></param>
	public void SetParam_Weapon( long a_weapon_masterid, long a_count, long a_weapon_initlevel, long a_weapon_maxlevel, long a_weapon_rankpoint, long a_skilllevel_1, long a_skilllevel_2, long a_skilllevel_3 )
	{
		// Unlike the overload above, the id and count are clamped: id 0 becomes -1, and count 0
		// becomes 1.
		m_Reward_Kind = (int)eItemKind.WEAPON;
		m_Reward_Value = a_weapon_masterid;
		if( m_Reward_Value <= 0 )
		{
			m_Reward_Value = -1;
		}

		m_Reward_Count = a_count;
		if( m_Reward_Count <= 0 )
		{
			m_Reward_Count = 1;
		}

		if( m_Reward_Value > 0 )
		{
			m_Reward_IconNo = ImageIdPurser.Instance.GetRewardInfoToIconNo( (int)m_Reward_Kind, (int)m_Reward_Value );
		}
		else
		{
			m_Reward_IconNo = -1;
		}

		if( m_Reward_Value > 0 )
		{
			m_Reward_Name = ParamCommon.GetItemKindName( (int)m_Reward_Kind, (int)m_Reward_Value );
		}
		else
		{
			m_Reward_Name = string.Empty;
		}

		m_Item_MasterId = -1;

		// An argument below 0 keeps the default (-1, 1, 0 or -1), while 0 and above are stored.
		// Example: maxlevel -1 leaves 1, and maxlevel 0 stores 0.
		m_Weapon_InitLevel = -1;
		if( a_weapon_initlevel >= 0 )
		{
			m_Weapon_InitLevel = a_weapon_initlevel;
		}

		m_Weapon_MaxLevel = 1;
		if( a_weapon_maxlevel >= 0 )
		{
			m_Weapon_MaxLevel = a_weapon_maxlevel;
		}

		m_Weapon_InitRankPoint = 0;
		if( a_weapon_rankpoint >= 0 )
		{
			m_Weapon_InitRankPoint = a_weapon_rankpoint;
		}

		m_Weapon_InitSkillLevel_1 = -1;
		if( a_skilllevel_1 >= 0 )
		{
			m_Weapon_InitSkillLevel_1 = a_skilllevel_1;
		}

		m_Weapon_InitSkillLevel_2 = -1;
		if( a_skilllevel_2 >= 0 )
		{
			m_Weapon_InitSkillLevel_2 = a_skilllevel_2;
		}

		m_Weapon_InitSkillLevel_3 = -1;
		if( a_skilllevel_3 >= 0 )
		{
			m_Weapon_InitSkillLevel_3 = a_skilllevel_3;
		}

		// 武器インスタンス作成.
		{
			// Unlike the JSON path, the weapon is built even when m_Reward_Value is -1; every
			// master-dependent step below is skipped if this lookup returns null.
			ParamWeapon Weapon_Param = ParamCommon.GetWeapon( (int)m_Reward_Value ); 
			OwnerWeapon Owner_Weapon = new OwnerWeapon( -1 );
			{
				Owner_Weapon.WeaponId					= -1;
				Owner_Weapon.EquipCharaId				= -1;		// 装備しているキャラクターのID.

				if( Weapon_Param != null )
				{
					Owner_Weapon.WeaponNo	= Weapon_Param.GetParam(0);	//No.武器No.
				}

				Owner_Weapon.Exp			= 0;					// 取得経験値.
				Owner_Weapon.FavoriteFg		= false;				// お気に入りフラグ  0:通常、1:お気に入り
				// The same clamps as the JSON path: level at least 1, a negative limit becomes 1,
				// and a negative rank becomes 0.
				Owner_Weapon.Level			= (int)m_Weapon_InitLevel;		// 現在レベル.
				if( Owner_Weapon.Level <= 0 )
				{
					Owner_Weapon.Level = 1;
				}

				Owner_Weapon.LevelLimit = (int)m_Weapon_MaxLevel;		// 最大レベルを取得.
				if( Owner_Weapon.LevelLimit < 0 )
				{
					Owner_Weapon.LevelLimit = 1;
				}

				Owner_Weapon.RankPoint = (int)m_Weapon_InitRankPoint;
				if( Owner_Weapon.RankPoint < 0 )
				{
					Owner_Weapon.RankPoint = 0;
				}

				if( Weapon_Param != null )
				{
					Owner_Weapon.Life			= Weapon_Param.GetHitPoint( Owner_Weapon.Level, Owner_Weapon.RankPoint );		// 体力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.Atk			= Weapon_Param.GetAtk( Owner_Weapon.Level, Owner_Weapon.RankPoint );				// 物理攻撃力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.Def			= Weapon_Param.GetDef( Owner_Weapon.Level, Owner_Weapon.RankPoint );				// 物理防御力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.MagAtk			= Weapon_Param.GetMagAtk( Owner_Weapon.Level, Owner_Weapon.RankPoint );			// 魔力攻撃力.
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.MagDef			= Weapon_Param.GetMagDef( Owner_Weapon.Level, Owner_Weapon.RankPoint );			// 魔力防御力.
				}

				// スキルレベルは武器マスタのデータを基にして、スキル有無を判定して設定する必要がある。
				if( Weapon_Param != null )
				{
					// Skill slots follow the same rule as the JSON path: a slot with no skill id
					// is zeroed, and otherwise its level is at least 1.
					Owner_Weapon.PassSkill1_1	= Weapon_Param.GetParam( 40 ); // [パッシブスキル]スキルID
					if( Owner_Weapon.PassSkill1_1 > 0 )
					{
						Owner_Weapon.PassSkill1_2	= (int)m_Weapon_InitSkillLevel_1;		// [パッシブスキル]スキルのレベル
						if( Owner_Weapon.PassSkill1_2 <= 0 )
						{
							Owner_Weapon.PassSkill1_2 = 1;
						}
					}
					else
					{
						Owner_Weapon.PassSkill1_1 = 0;
						Owner_Weapon.PassSkill1_2 = 0;
					}
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.PassSkill2_1	= Weapon_Param.GetParam( 42 ); // [パッシブスキル]スキルID
					if( Owner_Weapon.PassSkill2_1 > 0 )
					{
						Owner_Weapon.PassSkill2_2	= (int)m_Weapon_InitSkillLevel_2;		// [パッシブスキル]スキルのレベル
						if( Owner_Weapon.PassSkill2_2 <= 0 )
						{
							Owner_Weapon.PassSkill2_2 = 1;
						}
					}
					else
					{
						Owner_Weapon.PassSkill2_1 = 0;
						Owner_Weapon.PassSkill2_2 = 0;
					}
				}
				if( Weapon_Param != null )
				{
					Owner_Weapon.PassSkill3_1	= Weapon_Param.GetParam( 44 ); // [パッシブスキル]スキルID
					if( Owner_Weapon.PassSkill3_1 > 0 )
					{
						Owner_Weapon.PassSkill3_2	= (int)m_Weapon_InitSkillLevel_3;		// [パッシブスキル]スキルのレベル
						if( Owner_Weapon.PassSkill3_2 <= 0 )
						{
							Owner_Weapon.PassSkill3_2 = 1;
						}
					}
					else
					{
						Owner_Weapon.PassSkill3_1 = 0;
						Owner_Weapon.PassSkill3_2 = 0;
					}
				}
			}

			m_Weapon_Param_WAC = new LayoutParam_WeaponAndChara();
			// Replaces any earlier weapon object on every call.
			m_Weapon_Param_WAC.SetParam( null, null, Owner_Weapon, Weapon_Param );
		}
	}
	#endregion

	#region アイテム情報を設定する.
	/// <summary>
	/// アイテム情報を設定する.
	/// </summary>
	/// <param name="a_item_masterid"></param>
	/// <param name="a_count"></param>
	public void SetParam_Item( long a_item_masterid, long a_count )
	{
		// Id and count are clamped as in the long SetParam_Weapon: 0 or below gives -1 and 1.
		m_Reward_Kind = (int)eItemKind.ITEM;
		m_Reward_Value = a_item_masterid;
		if( m_Reward_Value <= 0 )
		{
			m_Reward_Value = -1;
		}

		m_Reward_Count = a_count;
		if( m_Reward_Count <= 0 )
		{
			m_Reward_Count = 1;
		}

		// Icon and name are looked up even when the value was clamped to -1.
		m_Reward_IconNo = ImageIdPurser.Instance.GetRewardInfoToIconNo( (int)m_Reward_Kind, (int)m_Reward_Value );
		m_Reward_Name = ParamCommon.GetItemKindName( (int)m_Reward_Kind, (int)m_Reward_Value );

		ParamItem Item = ParamCommon.GetItemFromItemId( (int)m_Reward_Value );
		// Reads ITEM_ID from the record returned for m_Reward_Value, as Json_SetParam_Base does
		// for ITEM.
		m_Item_MasterId = Item.GetParam( ParamItem.ITEM_ID );

		// 武器データ.
		{
			// All weapon fields are cleared so an entry reused from a weapon reward keeps no
			// weapon data.
			m_Weapon_Param_WAC = null;

			m_Weapon_InitLevel		= -1;
			m_Weapon_MaxLevel		= -1;

			m_Weapon_InitRankPoint		= -1;
			m_Weapon_InitSkillLevel_1	= -1;
			m_Weapon_InitSkillLevel_2	= -1;
			m_Weapon_InitSkillLevel_3	= -1;
		}
	}
	#endregion

	#region 武器種のアイコンナンバーを設定する.
	/// <summary>
	/// 武器種のアイコンナンバーを設定する.
	/// </summary>
	public void SetParam_IconNo_FromWeaponKind( long a_Weapon_Kind )
	{
		// Has an effect only on weapon rewards; for any other kind the icon is left unchanged.
		if( (int)m_Reward_Kind == (int)eItemKind.WEAPON )
		{
			if( a_Weapon_Kind >= 0 )
			{
				// A weapon kind of 0 or above picks an icon by weapon kind; a negative kind gets
				// the fixed number below.
				m_Reward_IconNo = ImageIdPurser.Instance.GetWeKindToIconNo( (eWeaponKind)a_Weapon_Kind );
			}
			else
			{
				m_Reward_IconNo = 192;
			}
		}
	}
	#endregion

	/// <summary>
	/// 種別を取得.
	/// </summary>
	/// <returns></returns>
	public eItemKind Get_Kind()
	{
		// An unset entry returns (eItemKind)(-1), so check IsEnable before relying on the kind.
		return (eItemKind)m_Reward_Kind;
	}

	/// <summary>
	/// アイコンナンバーを取得.
	/// </summary>
	/// <returns></returns>
	public long Get_IconNo()
	{
		return m_Reward_IconNo;
	}

	/// <summary>
	/// 個数を取得.
	/// </summary>
	/// <returns></returns>
	public long Get_Count()
	{
		return m_Reward_Count;
	}

	/// <summary>
	/// 個数を設定する.
	/// </summary>
	/// <param name="a_count"></param>
	public void Set_Count( long a_count )
	{
		// No clamping here, so 0 or negative counts stored this way are returned by Get_Count as
		// they are.
		m_Reward_Count = a_count;
	}

	/// <summary>
	/// 名前を取得.
	/// </summary>
	/// <returns></returns>
	public string Get_Name()
	{
		return m_Reward_Name;
	}

	/// <summary>
	/// 報酬アイテムのID.
	/// </summary>
	/// <returns></returns>
	public long Get_Item_MasterId()
	{
		return m_Item_MasterId;
	}

	/// <summary>
	/// 武器情報.
	/// </summary>
	/// <returns></returns>
	public LayoutParam_WeaponAndChara Get_Weapon_Param_WAC()
	{
		// Null unless a weapon setter or Json_SetParam_Weapon built one for a weapon reward.
		return m_Weapon_Param_WAC;
	}

	/// <summary>
	/// 報酬所得しているか.
	/// </summary>
	/// <returns></returns>
	public bool IsEnable()
	{
		// Only the kind decides; an entry with a valid kind but value -1 still counts as enabled.
		if( m_Reward_Kind >= 0 )
		{
			return true;
		}
		
		return false;
	}

	#region COM所得分を取得.
	/// <summary>
	/// COM所得分を取得する.
	/// </summary>
	/// <param name="a_item_masterid"></param>
	/// <returns></returns>
	public static long GetComUserCount( long a_item_masterid )
	{
		// Four master ids read dedicated remaining counters on ComUser; every other id is passed
		// to GetItemNum.
		switch( a_item_masterid )
		{
		case 45:
			{
				// 残り資金石.
				return ComUser.MoneyRest;
			}

		case 46:
			{
				// 残りマテリアル.
				return ComUser.MaterialRest;
			}

		case 1:
			{
				// 残り媒介石.
				return ComUser.MagStoneRest;
			}

		case 48:
			{
				// 残り黒石.
				return ComUser.BlackStoneRest;
			}
		}

		// それ以外の場合.
		return ComUser.GetItemNum( (int)a_item_masterid );
	}

	/// <summary>
	/// COM所得分のマックス所持数を取得する.
	/// </summary>
	/// <param name="a_item_masterid"></param>
	/// <returns></returns>
	public static long GetComUserMaxCount( long a_item_masterid )
	{
		// Returns -1 for the same four ids that GetComUserCount reads from dedicated counters;
		// every other id gets 999.
		switch( a_item_masterid )
		{
		case 45:
			{
				// 残り資金石.
				return -1;
			}

		case 46:
			{
				// 残りマテリアル.
				return -1;
			}

		case 1:
			{
				// 残り媒介石.
				return -1;
			}

		case 48:
			{
				// 残り黒石.
				return -1;
			}
		}

		// それ以外の場合.
		return 999;
	}
	#endregion
}
