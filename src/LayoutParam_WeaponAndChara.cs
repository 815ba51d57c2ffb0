/// <summary>
/// Flattens one character record and one weapon record into plain fields that can be read without
/// touching the source objects. SetParam is the central entry. It stores the four owner and master
/// records, then derives ids, clamped rarities and levels, stats, three parallel skill-slot arrays,
/// experience progress fractions and equip flags. It ends with a scan of the user's weapons for a
/// matching unequipped one. Reset restores the sentinel defaults in place, and Copy duplicates
/// another instance. GetSupportValueCustom turns stats and skills into a support value, scaled by
/// settings divisors unless the master flag is set. CalcExpFromOwnerParam rewrites owner levels
/// from experience, then reruns SetParam.
/// </summary>
public class LayoutParam_WeaponAndChara
{
	
	/// <summary>
	/// Weapon-kind indices run 0 to 6. s_WeaponKind_Max equals the length of m_Chara_EquipFlag, and
	/// the pair scan in SetParam indexes that array by a weapon's kind.
	/// </summary>
	public const int s_WeaponKind_Axe = 0;
	
	public const int s_WeaponKind_Sword = 1;
	
	public const int s_WeaponKind_Shield = 2;
	
	public const int s_WeaponKind_Bow = 3;
	
	public const int s_WeaponKind_xxx1 = 4;
	
	public const int s_WeaponKind_Hammer = 5;
	
	public const int s_WeaponKind_xxx2 = 6;
	
	public const int s_WeaponKind_Max = 7;
	
	/// <summary>
	/// Rarity indices run 0 to 8 with Max 9. SetParam folds any weapon or character rarity of 7 or
	/// more back to 0, so the fields it fills stay within 0 to 6.
	/// </summary>
	public const int s_WeaponRarity_0 = 0;
	
	public const int s_WeaponRarity_1 = 1;
	
	public const int s_WeaponRarity_2 = 2;
	
	public const int s_WeaponRarity_3 = 3;
	
	public const int s_WeaponRarity_4 = 4;
	
	public const int s_WeaponRarity_5 = 5;
	
	public const int s_WeaponRarity_6 = 6;
	
	public const int s_WeaponRarity_7 = 7;
	
	public const int s_WeaponRarity_8 = 8;
	
	public const int s_WeaponRarity_Max = 9;
	
	/// <summary>
	/// Save and master ids use -1 for "no record". SetParam writes -1 whenever the matching
	/// argument is null, and its pair scan tests these two save ids.
	/// </summary>
	public long m_CharaSaveId = -1L;
	
	public long m_WeaponSaveId = -1L;
	
	public long m_CharaMasterId = -1L;
	
	public long m_WeaponMasterId = -1L;
	
	/// <summary>
	/// Copy gives each instance its own owner objects but shares the master references. SetParam
	/// stores the references it is given as they are.
	/// </summary>
	public OwnerChara m_Chara_OwnerParam;
	
	public ParamChara m_Chara_MasterParam;
	
	public OwnerWeapon m_Weapon_OwnerParam;
	
	public ParamWeapon m_Weapon_MasterParam;
	
	/// <summary>
	/// Always 0 to 6 after SetParam, and cast to eRare for the experience and rank-limit table
	/// lookups.
	/// </summary>
	public long m_Weapon_Rarity;
	
	/// <summary>
	/// Levels and max levels are kept at 1 or more by SetParam, even when the owner value is lower.
	/// </summary>
	public long m_Weapon_Level = 1L;
	
	public long m_Weapon_MaxLevel = 1L;
	
	public long m_Weapon_RankPoint = -1L;
	
	public long m_Weapon_MaxRankPoint = -1L;
	
	public long m_Weapon_Kind = -1L;
	
	/// <summary>
	/// Hp, attack and defense are -1 while no owner weapon is loaded. GetSupportValue feeds them,
	/// and m_Weapon_Recover, straight into the support calculation.
	/// </summary>
	public long m_Weapon_Hp = -1L;
	
	public long m_Weapon_Attack = -1L;
	
	public long m_Weapon_Defense = -1L;
	
	public long m_Weapon_Cost;
	
	public long m_Weapon_SellMoney;
	
	public long m_Weapon_SellBlackStone;
	
	/// <summary>
	/// Filled from the owner weapon's MagAtk, and used as support index 3.
	/// </summary>
	public long m_Weapon_Recover = -1L;
	
	public string m_Weapon_Name = string.Empty;
	
	/// <summary>
	/// SetParam takes master param 5, mapping 0 to 55, keeping positive values and turning
	/// negatives into -1.
	/// </summary>
	public long m_Weapon_ImageDataNo = -1L;
	
	public bool m_Weapon_LockFlag;
	
	/// <summary>
	/// The seven m_Weapon_Skill* arrays are parallel, and index i in each describes the same skill
	/// slot. An empty slot holds -1, an empty string or false across all of them.
	/// </summary>
	public long[] m_Weapon_SkillIdList;
	
	public string[] m_Weapon_SkillNameList;
	
	public long[] m_Weapon_SkillLevelList;
	
	public bool[] m_Weapon_SkillLearnFlagList;
	
	public int[] m_Weapon_SkillTypeList;
	
	public bool[] m_Weapon_SkillIsPassive;
	
	public string[] m_Weapon_SkillInfoList;
	
	public long m_Weapon_TotalExp = -1L;
	
	/// <summary>
	/// A fraction from 0 to 1 of the way from the current level's experience threshold to the next
	/// one.
	/// </summary>
	public float m_Weapon_ExpPer;
	
	public string m_Chara_Name;
	
	public long m_Chara_Level = 1L;
	
	public long m_Chara_MaxLevel = 1L;
	
	public long m_Chara_Rarity;
	
	public bool m_Chara_LockFlag;
	
	public long m_Chara_ImageDataNo = -1L;
	
	public long m_Chara_TotalExp = -1L;
	
	public float m_Chara_ExpPer;
	
	public string m_Chara_Info;
	
	/// <summary>
	/// One flag per weapon kind, with a length fixed at 7 by the constructor. SetParam sets slot k
	/// when character master param 20+k is positive.
	/// </summary>
	public bool[] m_Chara_EquipFlag;
	
	/// <summary>
	/// True only when SetParam's scan finds an owned weapon, not equipped to a resolvable
	/// character, whose kind this character can equip.
	/// </summary>
	public bool m_Chara_ExistPairWeapon;
	
	/// <summary>
	/// The highest equip-flag index that SetParam found set, or -1 when there is no character
	/// master.
	/// </summary>
	public long m_Chara_Kind = -1L;

	/// <summary>
	/// Allocates the skill arrays (length 3) and the equip flags (length 7) once. Reset clears them
	/// without reallocating, so their lengths hold unless Copy swaps in clones. A fresh instance
	/// leaves zeros and nulls in the skill arrays, whereas Reset writes the -1 and empty-string
	/// markers.
	/// </summary>
	public LayoutParam_WeaponAndChara()
	{
		this.m_Chara_OwnerParam = null;
		this.m_Chara_MasterParam = null;
		this.m_Weapon_OwnerParam = null;
		this.m_Weapon_MasterParam = null;
		this.m_CharaSaveId = -1L;
		this.m_WeaponSaveId = -1L;
		this.m_CharaMasterId = -1L;
		this.m_WeaponMasterId = -1L;
		this.m_Weapon_Rarity = 0L;
		this.m_Weapon_Level = 1L;
		this.m_Weapon_MaxLevel = 1L;
		this.m_Weapon_RankPoint = -1L;
		this.m_Weapon_MaxRankPoint = -1L;
		this.m_Weapon_Kind = -1L;
		this.m_Weapon_Hp = -1L;
		this.m_Weapon_Attack = -1L;
		this.m_Weapon_Defense = -1L;
		this.m_Weapon_Cost = 0L;
		this.m_Weapon_SellMoney = -1L;
		this.m_Weapon_SellBlackStone = -1L;
		this.m_Weapon_Recover = 0L;
		this.m_Weapon_Name = string.Empty;
		this.m_Weapon_ImageDataNo = -1L;
		this.m_Weapon_LockFlag = false;
		this.m_Weapon_SkillIdList = new long[3];
		this.m_Weapon_SkillNameList = new string[3];
		this.m_Weapon_SkillLevelList = new long[3];
		this.m_Weapon_SkillLearnFlagList = new bool[3];
		this.m_Weapon_SkillTypeList = new int[3];
		this.m_Weapon_SkillIsPassive = new bool[3];
		this.m_Weapon_SkillInfoList = new string[3];
		this.m_Weapon_TotalExp = -1L;
		this.m_Weapon_ExpPer = 0f;
		this.m_Chara_Name = null;
		this.m_Chara_Level = 1L;
		this.m_Chara_MaxLevel = 1L;
		this.m_Chara_Rarity = 0L;
		this.m_Chara_LockFlag = false;
		this.m_Chara_ImageDataNo = -1L;
		this.m_Chara_TotalExp = -1L;
		this.m_Chara_ExpPer = 0f;
		this.m_Chara_Info = null;
		this.m_Chara_EquipFlag = new bool[7];
		this.m_Chara_ExistPairWeapon = false;
		this.m_Chara_Kind = -1L;
	}

	/// <summary>
	/// Clears values in place, so any outside holder of these array references sees the cleared
	/// contents. Owner and master references are dropped, not cleared.
	/// </summary>
	public void Reset()
	{
		this.m_Chara_OwnerParam = null;
		this.m_Chara_MasterParam = null;
		this.m_Weapon_OwnerParam = null;
		this.m_Weapon_MasterParam = null;
		this.m_CharaSaveId = -1L;
		this.m_WeaponSaveId = -1L;
		this.m_CharaMasterId = -1L;
		this.m_WeaponMasterId = -1L;
		this.m_Weapon_Rarity = 0L;
		this.m_Weapon_Level = 1L;
		this.m_Weapon_MaxLevel = 1L;
		this.m_Weapon_RankPoint = -1L;
		this.m_Weapon_MaxRankPoint = -1L;
		this.m_Weapon_Kind = -1L;
		this.m_Weapon_Hp = -1L;
		this.m_Weapon_Attack = -1L;
		this.m_Weapon_Defense = -1L;
		this.m_Weapon_Cost = 0L;
		this.m_Weapon_SellMoney = -1L;
		this.m_Weapon_SellBlackStone = -1L;
		this.m_Weapon_Recover = 0L;
		this.m_Weapon_Name = string.Empty;
		this.m_Weapon_ImageDataNo = -1L;
		this.m_Weapon_LockFlag = false;
		for (int i = 0; i < this.m_Weapon_SkillIdList.Length; i++)
		{
			this.m_Weapon_SkillIdList[i] = -1L;
		}
		for (int i = 0; i < this.m_Weapon_SkillNameList.Length; i++)
		{
			this.m_Weapon_SkillNameList[i] = string.Empty;
		}
		for (int i = 0; i < this.m_Weapon_SkillLevelList.Length; i++)
		{
			this.m_Weapon_SkillLevelList[i] = -1L;
		}
		for (int i = 0; i < this.m_Weapon_SkillLearnFlagList.Length; i++)
		{
			this.m_Weapon_SkillLearnFlagList[i] = false;
		}
		for (int i = 0; i < this.m_Weapon_SkillTypeList.Length; i++)
		{
			this.m_Weapon_SkillTypeList[i] = -1;
		}
		for (int i = 0; i < this.m_Weapon_SkillIsPassive.Length; i++)
		{
			this.m_Weapon_SkillIsPassive[i] = false;
		}
		for (int i = 0; i < this.m_Weapon_SkillInfoList.Length; i++)
		{
			this.m_Weapon_SkillInfoList[i] = string.Empty;
		}
		this.m_Weapon_TotalExp = -1L;
		this.m_Weapon_ExpPer = 0f;
		this.m_Chara_Name = null;
		this.m_Chara_Level = 1L;
		this.m_Chara_MaxLevel = 1L;
		this.m_Chara_Rarity = 0L;
		this.m_Chara_LockFlag = false;
		this.m_Chara_ImageDataNo = -1L;
		this.m_Chara_TotalExp = -1L;
		this.m_Chara_ExpPer = 0f;
		this.m_Chara_Info = null;
		for (int i = 0; i < this.m_Chara_EquipFlag.Length; i++)
		{
			this.m_Chara_EquipFlag[i] = false;
		}
		this.m_Chara_Kind = -1L;
		this.m_Chara_ExistPairWeapon = false;
	}

	/// <summary>
	/// a_from and all its arrays must be non-null, because each array is cloned. Cloned arrays let
	/// the two instances' skill and equip slots change independently. The strings and master
	/// records are shared.
	/// </summary>
	public void Copy(LayoutParam_WeaponAndChara a_from)
	{
		if (a_from.m_Chara_OwnerParam != null)
		{
			// Builds a separate owner object and fills it through its own Copy, rather than
			// sharing the source's owner reference.
			this.m_Chara_OwnerParam = new OwnerChara(-1);
			this.m_Chara_OwnerParam.Copy(a_from.m_Chara_OwnerParam);
		}
		else
		{
			this.m_Chara_OwnerParam = null;
		}
		this.m_Chara_MasterParam = a_from.m_Chara_MasterParam;
		if (a_from.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_OwnerParam = new OwnerWeapon(-1);
			this.m_Weapon_OwnerParam.Copy(a_from.m_Weapon_OwnerParam);
		}
		else
		{
			this.m_Weapon_OwnerParam = null;
		}
		this.m_Weapon_MasterParam = a_from.m_Weapon_MasterParam;
		this.m_CharaSaveId = a_from.m_CharaSaveId;
		this.m_WeaponSaveId = a_from.m_WeaponSaveId;
		this.m_CharaMasterId = a_from.m_CharaMasterId;
		this.m_WeaponMasterId = a_from.m_WeaponMasterId;
		this.m_Weapon_Rarity = a_from.m_Weapon_Rarity;
		this.m_Weapon_Level = a_from.m_Weapon_Level;
		this.m_Weapon_MaxLevel = a_from.m_Weapon_MaxLevel;
		this.m_Weapon_RankPoint = a_from.m_Weapon_RankPoint;
		this.m_Weapon_MaxRankPoint = a_from.m_Weapon_MaxRankPoint;
		this.m_Weapon_Kind = a_from.m_Weapon_Kind;
		this.m_Weapon_Hp = a_from.m_Weapon_Hp;
		this.m_Weapon_Attack = a_from.m_Weapon_Attack;
		this.m_Weapon_Defense = a_from.m_Weapon_Defense;
		this.m_Weapon_Cost = a_from.m_Weapon_Cost;
		this.m_Weapon_SellMoney = a_from.m_Weapon_SellMoney;
		this.m_Weapon_SellBlackStone = a_from.m_Weapon_SellBlackStone;
		this.m_Weapon_Recover = a_from.m_Weapon_Recover;
		this.m_Weapon_Name = a_from.m_Weapon_Name;
		this.m_Weapon_ImageDataNo = a_from.m_Weapon_ImageDataNo;
		this.m_Weapon_LockFlag = a_from.m_Weapon_LockFlag;
		this.m_Weapon_SkillIdList = (a_from.m_Weapon_SkillIdList.Clone() as long[]);
		this.m_Weapon_SkillNameList = (a_from.m_Weapon_SkillNameList.Clone() as string[]);
		this.m_Weapon_SkillLevelList = (a_from.m_Weapon_SkillLevelList.Clone() as long[]);
		this.m_Weapon_SkillLearnFlagList = (a_from.m_Weapon_SkillLearnFlagList.Clone() as bool[]);
		this.m_Weapon_SkillTypeList = (a_from.m_Weapon_SkillTypeList.Clone() as int[]);
		this.m_Weapon_SkillIsPassive = (a_from.m_Weapon_SkillIsPassive.Clone() as bool[]);
		this.m_Weapon_SkillInfoList = (a_from.m_Weapon_SkillInfoList.Clone() as string[]);
		this.m_Weapon_TotalExp = a_from.m_Weapon_TotalExp;
		this.m_Weapon_ExpPer = a_from.m_Weapon_ExpPer;
		this.m_Chara_Name = a_from.m_Chara_Name;
		this.m_Chara_Level = a_from.m_Chara_Level;
		this.m_Chara_MaxLevel = a_from.m_Chara_MaxLevel;
		this.m_Chara_Rarity = a_from.m_Chara_Rarity;
		this.m_Chara_LockFlag = a_from.m_Chara_LockFlag;
		this.m_Chara_ImageDataNo = a_from.m_Chara_ImageDataNo;
		this.m_Chara_TotalExp = a_from.m_Chara_TotalExp;
		this.m_Chara_ExpPer = a_from.m_Chara_ExpPer;
		this.m_Chara_Info = a_from.m_Chara_Info;
		this.m_Chara_EquipFlag = (a_from.m_Chara_EquipFlag.Clone() as bool[]);
		this.m_Chara_ExistPairWeapon = a_from.m_Chara_ExistPairWeapon;
		this.m_Chara_Kind = a_from.m_Chara_Kind;
	}

	/// <summary>
	/// Casts the id to int for the master lookup and reads param 3, the same slot SetParam treats
	/// as rarity. It returns -1 when no master record is found. Unlike SetParam, it does not clamp
	/// the value.
	/// </summary>
	public static long GetRarityFromMasterId(long a_weaponmasterid)
	{
		ParamWeapon weapon = ParamCommon.GetWeapon((int)a_weaponmasterid);
		if (weapon != null)
		{
			return weapon.GetParam(3);
		}
		return -1L;
	}

	/// <summary>
	/// Indices 0 to 3 map to hp, attack, defense and recover. Indices 4 to 7 sum bonuses from up to
	/// three skills. Any other index yields 0. With master true, raw values are returned; otherwise
	/// they are divided by entries of OtherSettingsData.m_SettingParams.
	/// </summary>
	public static long GetSupportValueCustom(int a_supportindex, long a_weapon_attack, long a_weapon_defence, long a_weapon_hp, long a_weapon_recover, long[] a_weapon_skillid_list, long[] a_weapon_skilllevel_list, bool master = false)
	{
		if (a_supportindex == 1)
		{
			if (master)
			{
				return a_weapon_attack;
			}
			// This is integer division, so the result truncates: attack 250 over a divisor of 100
			// gives 2.
			return a_weapon_attack / OtherSettingsData.m_SettingParams[16][1];
		}
		else if (a_supportindex == 2)
		{
			if (master)
			{
				return a_weapon_defence;
			}
			return a_weapon_defence / OtherSettingsData.m_SettingParams[16][2];
		}
		else if (a_supportindex == 0)
		{
			if (master)
			{
				return a_weapon_hp;
			}
			return a_weapon_hp / OtherSettingsData.m_SettingParams[16][0];
		}
		else
		{
			if (a_supportindex == 3)
			{
				if (master)
				{
					return a_weapon_recover;
				}
				return a_weapon_recover / OtherSettingsData.m_SettingParams[17][0];
			}
			else if (a_supportindex == 4 || a_supportindex == 5 || a_supportindex == 6 || a_supportindex == 7)
			{
				// Skill contributions are summed as floats and truncated only once at the end. Two
				// slots of 1.5 each therefore give 3, not 2.
				float num = 0f;
				// Reads slots 0 to 2, so when the lists are non-null they must hold at least three
				// entries.
				for (int i = 0; i < 3; i++)
				{
					ParamSkill paramSkill = null;
					if (a_weapon_skillid_list != null && a_weapon_skilllevel_list != null)
					{
						// A slot is skipped when either list is null, when its id or level is
						// negative, or when the skill lookup returns null.
						if (a_weapon_skillid_list[i] >= 0L && a_weapon_skilllevel_list[i] >= 0L)
						{
							paramSkill = ParamCommon.GetSkill((int)a_weapon_skillid_list[i]);
						}
					}
					if (paramSkill != null)
					{
						// Skill param 7 selects the case. Values 1 to 4 pair with support indices
						// 4 to 7 and contribute param 8 directly. Any other value falls through to
						// the per-effect check below, where param 8 picks the support index
						// instead.
						int param = paramSkill.GetParam(7);
						int param2 = paramSkill.GetParam(8);
						int[] array = new int[]
						{
							paramSkill.GetEffType(0),
							paramSkill.GetEffType(1)
						};
						// Each effect value is taken at the slot's skill level and reduced modulo
						// 10000. An effect value of 12345 therefore counts as 2345.
						int[] array2 = new int[]
						{
							paramSkill.GetEffParam(0, (int)a_weapon_skilllevel_list[i]) % 10000,
							paramSkill.GetEffParam(1, (int)a_weapon_skilllevel_list[i]) % 10000
						};
						float[] array3 = new float[2];
						float num2 = 0f;
						if (param == 1)
						{
							if (a_supportindex == 4)
							{
								if (master)
								{
									num2 = (float)param2;
								}
								else
								{
									// Example: param 7 is 1, support index 4, param 8 is 30 and
									// setting [17][1] is 10, so this slot adds 3.0.
									num2 = (float)param2 / (float)OtherSettingsData.m_SettingParams[17][1];
								}
							}
						}
						else if (param == 2)
						{
							if (a_supportindex == 5)
							{
								if (master)
								{
									num2 = (float)param2;
								}
								else
								{
									num2 = (float)param2 / (float)OtherSettingsData.m_SettingParams[17][2];
								}
							}
						}
						else if (param == 3)
						{
							if (a_supportindex == 6)
							{
								if (master)
								{
									num2 = (float)param2;
								}
								else
								{
									num2 = (float)param2 / (float)OtherSettingsData.m_SettingParams[18][0];
								}
							}
						}
						else if (param == 4)
						{
							if (a_supportindex == 7)
							{
								if (master)
								{
									num2 = (float)param2;
								}
								else
								{
									num2 = (float)param2 / (float)OtherSettingsData.m_SettingParams[18][1];
								}
							}
						}
						else
						{
							// Only effects of type 106 or 107 count here. Each of the two effects
							// can contribute separately, using the same divisor as the matching
							// direct case.
							for (int j = 0; j < 2; j++)
							{
								if (array[j] == 107 || array[j] == 106)
								{
									if (a_supportindex == 4 && param2 == 1)
									{
										if (master)
										{
											array3[j] = (float)array2[j];
										}
										else
										{
											array3[j] = (float)array2[j] / (float)OtherSettingsData.m_SettingParams[17][1];
										}
									}
									else if (a_supportindex == 5 && param2 == 2)
									{
										if (master)
										{
											array3[j] = (float)array2[j];
										}
										else
										{
											array3[j] = (float)array2[j] / (float)OtherSettingsData.m_SettingParams[17][2];
										}
									}
									else if (a_supportindex == 6 && param2 == 3)
									{
										if (master)
										{
											array3[j] = (float)array2[j];
										}
										else
										{
											array3[j] = (float)array2[j] / (float)OtherSettingsData.m_SettingParams[18][0];
										}
									}
									else if (a_supportindex == 7 && param2 == 4)
									{
										if (master)
										{
											array3[j] = (float)array2[j];
										}
										else
										{
											array3[j] = (float)array2[j] / (float)OtherSettingsData.m_SettingParams[18][1];
										}
									}
								}
							}
						}
						// For one slot, num2 and array3 are never both non-zero: num2 is set only
						// when param 7 is 1 to 4, array3 only otherwise.
						num += array3[0] + array3[1] + num2;
					}
				}
				return (long)num;
			}
			return 0L;
		}
	}

	/// <summary>
	/// Works from whatever SetParam last loaded, or from the -1 defaults if it has not run.
	/// </summary>
	public long GetSupportValue(int a_supportindex)
	{
		return LayoutParam_WeaponAndChara.GetSupportValueCustom(a_supportindex, this.m_Weapon_Attack, this.m_Weapon_Defense, this.m_Weapon_Hp, this.m_Weapon_Recover, this.m_Weapon_SkillIdList, this.m_Weapon_SkillLevelList, false);
	}

	public long GetSupportMasterValue(int a_supportindex)
	{
		return LayoutParam_WeaponAndChara.GetSupportValueCustom(a_supportindex, this.m_Weapon_Attack, this.m_Weapon_Defense, this.m_Weapon_Hp, this.m_Weapon_Recover, this.m_Weapon_SkillIdList, this.m_Weapon_SkillLevelList, true);
	}

	/// <summary>
	/// Recomputes m_Weapon_Level as the highest level from 1 to m_Weapon_MaxLevel whose threshold
	/// is at most m_Weapon_TotalExp. The loop stops at the first unmet threshold, so it relies on
	/// thresholds rising with level. Below the level-1 threshold, the level stays 1. Character
	/// fields are untouched.
	/// </summary>
	public void CalcFromTotalExp()
	{
		this.m_Weapon_Level = 1L;
		for (int i = 1; i <= this.m_Weapon_MaxLevel; i++)
		{
			if (this.m_Weapon_TotalExp >= ParamCommon.GetWeaponLevelExp((eRare)this.m_Weapon_Rarity, i))
			{
				this.m_Weapon_Level = i;
			}
			else
			{
				break;
			}
		}
		int weaponLevelExp = ParamCommon.GetWeaponLevelExp((eRare)this.m_Weapon_Rarity, (int)this.m_Weapon_Level);
		int weaponLevelExp2 = ParamCommon.GetWeaponLevelExp((eRare)this.m_Weapon_Rarity, (int)(this.m_Weapon_Level + 1L));
		// Example: thresholds of 100 for level 3 and 160 for level 4, with a total of 130, give
		// level 3 and (130-100)/60 = 0.5.
		int num = (int)this.m_Weapon_TotalExp - weaponLevelExp;
		int num2 = weaponLevelExp2 - weaponLevelExp;
		float weapon_ExpPer;
		// Equal adjacent thresholds give a span of 0, and the fraction is then set to 0 instead of
		// dividing.
		if (num2 != 0f)
		{
			weapon_ExpPer = (float)num / (float)num2;
			if (weapon_ExpPer <= 0f)
			{
				weapon_ExpPer = 0f;
			}
			else if (weapon_ExpPer >= 1f)
			{
				weapon_ExpPer = 1f;
			}
		}
		else
		{
			weapon_ExpPer = 0f;
		}
		this.m_Weapon_ExpPer = weapon_ExpPer;
	}

	/// <summary>
	/// Requires all four stored records to be non-null. It writes the recomputed levels into the
	/// owner objects themselves, which SetParam holds by reference. The weapon cap comes from the
	/// owner's LevelLimit and the character cap from master param 12. The rarity read here is not
	/// clamped as SetParam clamps it.
	/// </summary>
	public void CalcExpFromOwnerParam()
	{
		int levelLimit = this.m_Weapon_OwnerParam.LevelLimit;
		long param = this.m_Weapon_MasterParam.GetParam(3);
		for (int i = 1; i <= levelLimit; i++)
		{
			int weaponLevelExp = ParamCommon.GetWeaponLevelExp((eRare)param, i);
			// If experience is below the level-1 threshold, the owner's Level is never written and
			// keeps its earlier value.
			if (this.m_Weapon_OwnerParam.Exp >= weaponLevelExp)
			{
				this.m_Weapon_OwnerParam.Level = i;
			}
			else
			{
				break;
			}
		}
		int param2 = this.m_Chara_MasterParam.GetParam(12);
		long param3 = this.m_Chara_MasterParam.GetParam(3);
		for (int j = 1; j <= param2; j++)
		{
			int charaLevelExp = ParamCommon.GetCharaLevelExp((eRare)param3, j);
			if (this.m_Chara_OwnerParam.Exp >= charaLevelExp)
			{
				this.m_Chara_OwnerParam.Level = j;
			}
			else
			{
				break;
			}
		}
		// Reloads every derived field from the freshly levelled owner records.
		this.SetParam(this.m_Chara_OwnerParam, this.m_Chara_MasterParam, this.m_Weapon_OwnerParam, this.m_Weapon_MasterParam);
	}

	/// <summary>
	/// Any argument may be null, and each derived field then falls back to its sentinel. Because
	/// the references are stored rather than copied, later changes to those objects show up here
	/// only after another SetParam call.
	/// </summary>
	public void SetParam(OwnerChara a_chara_owner, ParamChara a_chara_master, OwnerWeapon a_weapon_owner, ParamWeapon a_weapon_master)
	{
		this.m_Chara_OwnerParam = a_chara_owner;
		this.m_Chara_MasterParam = a_chara_master;
		this.m_Weapon_OwnerParam = a_weapon_owner;
		this.m_Weapon_MasterParam = a_weapon_master;
		if (this.m_Weapon_MasterParam != null)
		{
			this.m_WeaponMasterId = this.m_Weapon_MasterParam.GetParam(0);
		}
		else
		{
			this.m_WeaponMasterId = -1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_WeaponSaveId = this.m_Weapon_OwnerParam.WeaponId;
		}
		else
		{
			this.m_WeaponSaveId = -1L;
		}
		if (this.m_Chara_MasterParam != null)
		{
			this.m_CharaMasterId = this.m_Chara_MasterParam.GetParam(0);
		}
		else
		{
			this.m_CharaMasterId = -1L;
		}
		if (this.m_Chara_OwnerParam != null)
		{
			this.m_CharaSaveId = this.m_Chara_OwnerParam.CharaId;
		}
		else
		{
			this.m_CharaSaveId = -1L;
		}
		if (this.m_Weapon_MasterParam != null)
		{
			this.m_Weapon_Rarity = this.m_Weapon_MasterParam.GetParam(3);
		}
		else
		{
			this.m_Weapon_Rarity = 0L;
		}
		// Example: a master rarity of 8 becomes 0, as does -1. This keeps the eRare casts below
		// within 0 to 6.
		if (this.m_Weapon_Rarity >= 7L)
		{
			this.m_Weapon_Rarity = 0L;
		}
		if (this.m_Weapon_Rarity < 0L)
		{
			this.m_Weapon_Rarity = 0L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_Level = this.m_Weapon_OwnerParam.Level;
			if (this.m_Weapon_Level < 1L)
			{
				this.m_Weapon_Level = 1L;
			}
		}
		else
		{
			this.m_Weapon_Level = 1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_MaxLevel = this.m_Weapon_OwnerParam.LevelLimit;
			if (this.m_Weapon_MaxLevel < 1L)
			{
				this.m_Weapon_MaxLevel = 1L;
			}
		}
		else
		{
			this.m_Weapon_MaxLevel = 1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_RankPoint = this.m_Weapon_OwnerParam.RankPoint;
			if (this.m_Weapon_RankPoint < 0L)
			{
				this.m_Weapon_RankPoint = 0L;
			}
		}
		else
		{
			this.m_Weapon_RankPoint = 0L;
		}
		// The cap depends only on the clamped rarity, and negative table values become 0.
		this.m_Weapon_MaxRankPoint = ParamCommon.GetWeaponRankUpLimit((eRare)this.m_Weapon_Rarity);
		if (this.m_Weapon_MaxRankPoint < 0L)
		{
			this.m_Weapon_MaxRankPoint = 0L;
		}
		if (this.m_Weapon_MasterParam != null)
		{
			this.m_Weapon_Kind = this.m_Weapon_MasterParam.GetParam(2);
		}
		else
		{
			this.m_Weapon_Kind = -1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_Hp = this.m_Weapon_OwnerParam.Life;
		}
		else
		{
			this.m_Weapon_Hp = -1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_Attack = this.m_Weapon_OwnerParam.Atk;
		}
		else
		{
			this.m_Weapon_Attack = -1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_Defense = this.m_Weapon_OwnerParam.Def;
		}
		else
		{
			this.m_Weapon_Defense = -1L;
		}
		if (this.m_Weapon_MasterParam != null)
		{
			this.m_Weapon_Cost = this.m_Weapon_MasterParam.GetParam(36);
		}
		else
		{
			this.m_Weapon_Cost = 0L;
		}
		if (this.m_Weapon_MasterParam != null)
		{
			this.m_Weapon_SellMoney = this.m_Weapon_MasterParam.GetParam(8);
		}
		else
		{
			// A null master gives 0 here, while the constructor and Reset use -1.
			this.m_Weapon_SellMoney = 0L;
		}
		// Always evaluated, so a missing master reads the rarity-0 value.
		this.m_Weapon_SellBlackStone = VillageDefine.GetSoldGetBlackScaleNum((int)this.m_Weapon_Rarity);
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_Recover = this.m_Weapon_OwnerParam.MagAtk;
		}
		else
		{
			this.m_Weapon_Recover = -1L;
		}
		if (this.m_Weapon_MasterParam != null)
		{
			this.m_Weapon_Name = this.m_Weapon_MasterParam.GetShortName();
		}
		else
		{
			this.m_Weapon_Name = string.Empty;
		}
		if (this.m_Weapon_MasterParam != null)
		{
			long param = this.m_Weapon_MasterParam.GetParam(5);
			if (param == 0L)
			{
				this.m_Weapon_ImageDataNo = 55L;
			}
			else if (param >= 0L)
			{
				this.m_Weapon_ImageDataNo = param;
			}
			else
			{
				this.m_Weapon_ImageDataNo = -1L;
			}
		}
		else
		{
			this.m_Weapon_ImageDataNo = -1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_LockFlag = this.m_Weapon_OwnerParam.FavoriteFg;
		}
		else
		{
			this.m_Weapon_LockFlag = false;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_SkillIdList[0] = this.m_Weapon_OwnerParam.PassSkill1_1;
			this.m_Weapon_SkillIdList[1] = this.m_Weapon_OwnerParam.PassSkill2_1;
			this.m_Weapon_SkillIdList[2] = this.m_Weapon_OwnerParam.PassSkill3_1;
		}
		else
		{
			this.m_Weapon_SkillIdList[0] = -1L;
			this.m_Weapon_SkillIdList[1] = -1L;
			this.m_Weapon_SkillIdList[2] = -1L;
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_SkillLevelList[0] = this.m_Weapon_OwnerParam.PassSkill1_2;
			this.m_Weapon_SkillLevelList[1] = this.m_Weapon_OwnerParam.PassSkill2_2;
			this.m_Weapon_SkillLevelList[2] = this.m_Weapon_OwnerParam.PassSkill3_2;
		}
		else
		{
			this.m_Weapon_SkillLevelList[0] = -1L;
			this.m_Weapon_SkillLevelList[1] = -1L;
			this.m_Weapon_SkillLevelList[2] = -1L;
		}
		// A slot is live only when its id is strictly positive. Otherwise all seven parallel
		// entries are reset together so the arrays stay aligned. The lookups assume every positive
		// id resolves to a skill record.
		for (int i = 0; i < this.m_Weapon_SkillLevelList.Length; i++)
		{
			if (this.m_Weapon_SkillIdList[i] > 0L)
			{
				this.m_Weapon_SkillNameList[i] = ParamCommon.GetSkill((int)this.m_Weapon_SkillIdList[i]).GetName();
				// Slot 0 is always marked unlearned and slots 1 and 2 learned, whatever the skill.
				if (i == 0)
				{
					this.m_Weapon_SkillLearnFlagList[i] = false;
				}
				else
				{
					this.m_Weapon_SkillLearnFlagList[i] = true;
				}
				this.m_Weapon_SkillTypeList[i] = ParamCommon.GetSkill((int)this.m_Weapon_SkillIdList[i]).GetParam(2);
				// Skill param 3 equal to 18 marks the slot as not passive; every other value marks
				// it passive.
				if (ParamCommon.GetSkill((int)this.m_Weapon_SkillIdList[i]).GetParam(3) == 18)
				{
					this.m_Weapon_SkillIsPassive[i] = false;
				}
				else
				{
					this.m_Weapon_SkillIsPassive[i] = true;
				}
				this.m_Weapon_SkillInfoList[i] = ParamCommon.GetSkill((int)this.m_Weapon_SkillIdList[i]).GetInfoText((int)this.m_Weapon_SkillLevelList[i], false, 0, null);
			}
			else
			{
				this.m_Weapon_SkillIdList[i] = -1L;
				this.m_Weapon_SkillNameList[i] = string.Empty;
				this.m_Weapon_SkillLevelList[i] = -1L;
				this.m_Weapon_SkillLearnFlagList[i] = false;
				this.m_Weapon_SkillTypeList[i] = -1;
				this.m_Weapon_SkillIsPassive[i] = false;
				this.m_Weapon_SkillInfoList[i] = string.Empty;
			}
		}
		if (this.m_Weapon_OwnerParam != null)
		{
			this.m_Weapon_TotalExp = this.m_Weapon_OwnerParam.Exp;
		}
		else
		{
			this.m_Weapon_TotalExp = 0L;
		}
		// The same progress formula as CalcFromTotalExp, but based on the owner's stored Level
		// rather than a level recomputed from experience.
		int weaponLevelExp = ParamCommon.GetWeaponLevelExp((eRare)this.m_Weapon_Rarity, (int)this.m_Weapon_Level);
		int weaponLevelExp2 = ParamCommon.GetWeaponLevelExp((eRare)this.m_Weapon_Rarity, (int)(this.m_Weapon_Level + 1L));
		int num = (int)this.m_Weapon_TotalExp - weaponLevelExp;
		int num2 = weaponLevelExp2 - weaponLevelExp;
		float weapon_ExpPer;
		if (num2 != 0f)
		{
			weapon_ExpPer = (float)num / (float)num2;
			if (weapon_ExpPer <= 0f)
			{
				weapon_ExpPer = 0f;
			}
			else if (weapon_ExpPer >= 1f)
			{
				weapon_ExpPer = 1f;
			}
		}
		else
		{
			weapon_ExpPer = 0f;
		}
		this.m_Weapon_ExpPer = weapon_ExpPer;
		if (this.m_Chara_MasterParam != null)
		{
			this.m_Chara_Name = this.m_Chara_MasterParam.GetName();
		}
		else
		{
			// A null master gives an empty name here, whereas Reset leaves it null.
			this.m_Chara_Name = string.Empty;
		}
		if (this.m_Chara_OwnerParam != null)
		{
			this.m_Chara_Level = this.m_Chara_OwnerParam.Level;
			if (this.m_Chara_Level < 1L)
			{
				this.m_Chara_Level = 1L;
			}
		}
		else
		{
			this.m_Chara_Level = 1L;
		}
		if (this.m_Chara_MasterParam != null)
		{
			this.m_Chara_MaxLevel = this.m_Chara_MasterParam.GetParam(12);
			if (this.m_Chara_MaxLevel < 1L)
			{
				this.m_Chara_MaxLevel = 1L;
			}
		}
		else
		{
			this.m_Chara_MaxLevel = 1L;
		}
		if (this.m_Chara_MasterParam != null)
		{
			this.m_Chara_Rarity = this.m_Chara_MasterParam.GetParam(3);
		}
		else
		{
			this.m_Chara_Rarity = 0L;
		}
		if (this.m_Chara_Rarity >= 7L)
		{
			this.m_Chara_Rarity = 0L;
		}
		if (this.m_Chara_Rarity < 0L)
		{
			this.m_Chara_Rarity = 0L;
		}
		if (this.m_Chara_OwnerParam != null)
		{
			this.m_Chara_LockFlag = this.m_Chara_OwnerParam.FavoriteFg;
		}
		else
		{
			this.m_Chara_LockFlag = false;
		}
		if (this.m_Chara_MasterParam != null)
		{
			this.m_Chara_ImageDataNo = this.m_Chara_MasterParam.GetParam(1);
		}
		else
		{
			this.m_Chara_ImageDataNo = -1L;
		}
		if (this.m_Chara_OwnerParam != null)
		{
			this.m_Chara_TotalExp = this.m_Chara_OwnerParam.Exp;
		}
		else
		{
			this.m_Chara_TotalExp = 0L;
		}
		// Character progress adds one case the weapon path lacks. A negative next-level threshold
		// sets the fraction to 1, a full bar, before the span is examined.
		int charaLevelExp = ParamCommon.GetCharaLevelExp((eRare)this.m_Chara_Rarity, (int)this.m_Chara_Level);
		int charaLevelExp2 = ParamCommon.GetCharaLevelExp((eRare)this.m_Chara_Rarity, (int)(this.m_Chara_Level + 1L));
		int num3 = (int)this.m_Chara_TotalExp - charaLevelExp;
		int num4 = charaLevelExp2 - charaLevelExp;
		float chara_ExpPer;
		if (charaLevelExp2 < 0)
		{
			chara_ExpPer = 1f;
		}
		else if (num4 != 0f)
		{
			chara_ExpPer = (float)num3 / (float)num4;
			if (chara_ExpPer <= 0f)
			{
				chara_ExpPer = 0f;
			}
			else if (chara_ExpPer >= 1f)
			{
				chara_ExpPer = 1f;
			}
		}
		else
		{
			chara_ExpPer = 0f;
		}
		this.m_Chara_ExpPer = chara_ExpPer;
		// Starts empty and becomes the name of the skill whose id is character master param 27.
		// That happens only when the id is non-negative and both the lookup and the name are
		// non-null.
		this.m_Chara_Info = string.Empty;
		if (this.m_Chara_MasterParam != null)
		{
			int param = this.m_Chara_MasterParam.GetParam(27);
			if (param >= 0)
			{
				ParamSkill skill = ParamCommon.GetSkill(param);
				if (skill != null)
				{
					string name = skill.GetName();
					if (name != null)
					{
						this.m_Chara_Info = name;
					}
				}
			}
		}
		// Flags are set in index order, so m_Chara_Kind ends at the highest flagged index. If no
		// param from 20 to 26 is positive, m_Chara_Kind keeps whatever value it had before this
		// call.
		if (this.m_Chara_MasterParam != null)
		{
			if (this.m_Chara_MasterParam.GetParam(20) > 0)
			{
				this.m_Chara_EquipFlag[0] = true;
				this.m_Chara_Kind = 0L;
			}
			else
			{
				this.m_Chara_EquipFlag[0] = false;
			}
			if (this.m_Chara_MasterParam.GetParam(21) > 0)
			{
				this.m_Chara_EquipFlag[1] = true;
				this.m_Chara_Kind = 1L;
			}
			else
			{
				this.m_Chara_EquipFlag[1] = false;
			}
			if (this.m_Chara_MasterParam.GetParam(22) > 0)
			{
				this.m_Chara_EquipFlag[2] = true;
				this.m_Chara_Kind = 2L;
			}
			else
			{
				this.m_Chara_EquipFlag[2] = false;
			}
			if (this.m_Chara_MasterParam.GetParam(23) > 0)
			{
				this.m_Chara_EquipFlag[3] = true;
				this.m_Chara_Kind = 3L;
			}
			else
			{
				this.m_Chara_EquipFlag[3] = false;
			}
			if (this.m_Chara_MasterParam.GetParam(24) > 0)
			{
				this.m_Chara_EquipFlag[4] = true;
				this.m_Chara_Kind = 4L;
			}
			else
			{
				this.m_Chara_EquipFlag[4] = false;
			}
			if (this.m_Chara_MasterParam.GetParam(25) > 0)
			{
				this.m_Chara_EquipFlag[5] = true;
				this.m_Chara_Kind = 5L;
			}
			else
			{
				this.m_Chara_EquipFlag[5] = false;
			}
			if (this.m_Chara_MasterParam.GetParam(26) > 0)
			{
				this.m_Chara_EquipFlag[6] = true;
				this.m_Chara_Kind = 6L;
			}
			else
			{
				this.m_Chara_EquipFlag[6] = false;
			}
		}
		else
		{
			for (int i = 0; i < this.m_Chara_EquipFlag.Length; i++)
			{
				this.m_Chara_EquipFlag[i] = false;
			}
			this.m_Chara_Kind = -1L;
		}
		this.m_Chara_ExistPairWeapon = false;
		// Runs only for a character with a save id but no weapon save id. It scans every owned
		// weapon in ComUser.
		if (this.m_CharaSaveId >= 0L && this.m_WeaponSaveId < 0L)
		{
			for (int i = 0; i < ComUser.OwnerWeaponNum; i++)
			{
				long weaponId = ComUser.GetOwnerWeapon(i).WeaponId;
				if (weaponId >= 0L)
				{
					OwnerChara ownerChara = null;
					ParamChara paramChara = null;
					OwnerWeapon ownerWeapon = null;
					ParamWeapon paramWeapon = null;
					if (weaponId >= 0L)
					{
						ownerWeapon = ComUser.GetWeaponIdToOwnerWeapon(weaponId);
					}
					if (ownerWeapon != null)
					{
						paramWeapon = ownerWeapon.GetParamWeapon();
					}
					// A weapon is treated as equipped only if its EquipCharaId resolves to an
					// owner character that has a master record.
					if (ownerWeapon != null && ownerWeapon.EquipCharaId >= 0L)
					{
						ownerChara = ComUser.GetCharaIdToOwnerChara(ownerWeapon.EquipCharaId);
					}
					if (ownerChara != null)
					{
						paramChara = ownerChara.GetParamChara();
					}
					// The first unequipped weapon with a master record and an in-range kind whose
					// flag is set ends the scan. Example: if only flag 1 is set, an unequipped
					// kind-1 weapon makes this true.
					if (paramChara == null && paramWeapon != null)
					{
						int param = paramWeapon.GetParam(2);
						if (0 <= param && param < this.m_Chara_EquipFlag.Length)
						{
							if (this.m_Chara_EquipFlag[param])
							{
								this.m_Chara_ExistPairWeapon = true;
								break;
							}
						}
					}
				}
			}
		}
	}
}
