/*
 * Holds the whole battle state of one unit: its identity, team side, lane and lines, animation
 * counters, flags, base stats, skill slots, and its cooldown and respawn timers. Initialize fills
 * or refreshes this state from the player data at one index in the BattleCalc. How much is reset
 * depends on respawnAdd and on the continue count, and facility, support and arena adjustments are
 * applied on top. The atk, def, lifeMax and atkSpeedMax getters compute their values on each read
 * from the stored base values, the skill manager and the regulation data. For this reason they can
 * only be read after Initialize has run once with respawnAdd 0. Delete drops the model, effect and
 * skill references exactly once, and the object is unusable afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The constructor stores only the calc object, so every other field keeps its declared default
/// until Initialize runs.
/// </summary>
public class BattleUnitInfo
{
	// 参照系
	private BattleCalc m_calc = null;
	/// <summary>
	/// Delete calls Delete on this model when it is set, and then drops the reference.
	/// </summary>
	private BattleCharModel m_charModel = null;
	/// <summary>
	/// Initialize calls Destroy on both effect objects when they are set, but only Delete sets the
	/// references to null.
	/// </summary>
	private EffectObject m_effectObj = null;
	private EffectObject m_effectObj2 = null;
	private BattleBillboardModel m_bdModel = null;
	
	// データ系
	private long m_id = -1;
	private long m_userId = -1;
	private int m_charId = -1;
	private int m_vsId = -1;
	private int m_oldVsId = -1;
	private eTeamSide m_side;
	/// <summary>
	/// Holds three slots, and any unused slot holds NONE. Initialize and the line setter fill it
	/// from the weapon kind, and GetLine reads it by index.
	/// </summary>
	private eBattleLine[] m_line = new eBattleLine[3];
	private eBattleRane m_rane;
	private EWeaponKind m_kind;
	private int m_orderNo = -1;
	private int m_orderNo2 = -1;
	/// <summary>
	/// Both rim colours start as white (1, 1, 1). Initialize leaves them alone and only sets
	/// rimStep.
	/// </summary>
	private Vector3 m_rimColor = new Vector3(1f, 1f, 1f);
	private Vector3 m_rimNextColor = new Vector3(1f, 1f, 1f);
	private float m_rimPower = 0f;
	private int m_rimStep = 0;
	private List<int> m_killUnit = new List<int>();
	/// <summary>
	/// These are set per weapon kind in Initialize and are read-only from outside. A kind that the
	/// switches do not list keeps the value it had before, which is 1 on a new object.
	/// </summary>
	private int m_atkPrio = 1;
	private int m_posPrio = 1;
	private int m_sallyTurn = 0;
	private int m_killNum = 0;
	private int m_oldKillNum = 0;
	/// <summary>
	/// Read-only from outside, and Initialize copies it from the player data on every call.
	/// </summary>
	private int m_dropItemId = -1;
	/// <summary>
	/// Only Initialize changes this. It is incremented on a respawn with no life left and reset to
	/// 0 on a first sortie. The ZOMBIE bonus in atk and def is multiplied by it.
	/// </summary>
	private int m_deathCount = 0;
	private int m_damageType = 0;
	private int m_waitTime = 0;
	private int m_skillRange = 0;
	private int m_skillRange2 = 0;
	private eSkillTarget m_skillRangeFlag = eSkillTarget.NONE;

	private bool m_rangeSwitch = true;
	/// <summary>
	/// Starts true and is set back to true by every Initialize call.
	/// </summary>
	private bool m_hidingFlag = true;
	private bool m_conditionFlag = true;
	private bool m_calcStop = false;
	private bool m_goFlag = false;
	private bool m_goFlag2 = false;
	private bool m_oldGoFlag = false;
	private bool m_commandLock = true;
	private bool m_imperial = false;
	private bool m_imperialAtkFlag = false;
	private bool m_atkFlag = false;
	private bool m_atk2Flag = false;
	private bool m_hitFlag = false;
	private bool m_amiFlag = false;
	private bool m_allyFlag = false;
	private int m_allyTime = 0;
	private bool m_avoidFlag = false;
	private bool m_notReturn = false;
	private bool m_criticalFlag = false;
	private bool m_atkCalcFlag = false;
	private bool m_skillInDeathFlag = false;
	private eBattleRane m_skillInDeath = eBattleRane.NUM;
	private int m_deathTime = -1;
	private int m_skillNowNo = -1;
	private bool m_skillStartFlag = false;
	/// <summary>
	/// Five slots that Initialize creates on its first call and re-Inits on later calls. The Get
	/// and Clear helpers accept indexes 0 to 4. Before Initialize the entries are null, so
	/// ClearSkillStatus would throw.
	/// </summary>
	BattleSkill.SkillStatus[] m_skillStatus = new BattleSkill.SkillStatus[5];
	/// <summary>
	/// Delete nulls every entry and then the array itself, so GetSkillNow and ClearSkillNow throw
	/// once Delete has run.
	/// </summary>
	BattleSkill.InvoSkill[] m_skillNow = new BattleSkill.InvoSkill[5];
	/// <summary>
	/// Initialize resets all three push-skill numbers to -1.
	/// </summary>
	private int m_pushSkillNo = -1;
	private int m_pushSkillNoSave = -1;
	private int m_pushSkillNoSaveOld = -1;

	/// <summary>
	/// This is only assigned through the tateAction property. Initialize resets the other tate
	/// fields but does not touch this array.
	/// </summary>
	private ActionTiming[,] m_tateAction;
	private BattleMotion.EBattlePhase m_tatePhase = BattleMotion.EBattlePhase.NONE;
	private BattleMotion.EMotionStep m_tateStep = BattleMotion.EMotionStep.NONE;
	private int m_tateCount = 0;
	private float m_tateFrame = 0;
	private int m_tateRand = 0;

	private int m_x = 0;
	private int m_oldx = 0;
	private float m_old_root_x = 0;
	private int m_revix = 0;
	private int m_allyx = 0;
	/// <summary>
	/// m_life is the integer life that other stats read, and m_lifeFloat is its float gauge. The
	/// life, life2 and Initialize writes keep the two equal. Writes to lifeFloat reach m_life only
	/// through SetLifeFloat.
	/// </summary>
	private int m_life = 0;
	private int m_lifeMax = 0;
	/// <summary>
	/// The lifeFloat setter writes only this field, so m_life lags behind until SetLifeFloat
	/// truncates the gauge into it.
	/// </summary>
	private float m_lifeFloat = 0;
	private int m_damage = 0;
	private bool m_addDamageFlag = false;
	private bool m_nonDamageFlag = false;
	private bool m_resTestFlag = false;
	private int m_leastParam = 0;
	private int m_moveSpeed = 0;
	private int m_move = 0;
	/// <summary>
	/// These hold base values with facility, support and arena changes already applied. The atk and
	/// def getters add skill and regulation bonuses on each read and never write them back.
	/// </summary>
	private int m_atk = 0;
	private int m_def = 0;
	private int m_magRec = 0;
	/// <summary>
	/// Initialize sets atkSpeed to 1 and copies atkSpeedMax from data. The atkSpeedMax getter
	/// lowers or raises that base value by skill effects.
	/// </summary>
	private int m_atkSpeed = 0;
	private int m_atkSpeedMax = 0;
	private int m_fixReach = 0;

	/// <summary>
	/// Initialize replaces this list with a new one only on a first sortie, so logos survive
	/// respawns. Delete nulls it, and effLogo then returns null.
	/// </summary>
	List<BattleEffect.EffectLogoList> m_effLogo = new List<BattleEffect.EffectLogoList>();
	private int m_respawnNum = 0;
	private int m_sallyCost = 0;
	/// <summary>
	/// On a respawn Initialize derives this from lifeMax and the missing share of life. A first
	/// sortie sets it to 0.
	/// </summary>
	private float m_coolTime = 0;
	private int m_coolFrame = 0;
	private int m_coolStopFrame = 0;
	private float m_skillTime = 0;
	private float m_skillTimeMax = 0;
	private int m_tensionLv = 0;
	/// <summary>
	/// The setter swaps in another list, and Initialize never resets it.
	/// </summary>
	private List<int> m_rangeAtkTarget = new List<int>();
	private int m_knockBackNum = 0;
	private int m_knockBackTime = 0;
	private int m_knockBackOld = 0;
	private int m_knockBackCount = 0;
	private int m_hitDamageNum = 0;
	private int m_hitDamagePer = 0;
	/// <summary>
	/// Initialize resets this to -1 on every call, the same value as its declared default.
	/// </summary>
	private int m_drainPer = -1;
	private int m_goTime = 0;
	private int m_goTime2 = 0;
	private int m_impTime = 0;
	
	/// <summary>
	/// Stays null until Initialize runs with respawnAdd 0. The atk, def, lifeMax, atkSpeedMax and
	/// life setters all dereference it.
	/// </summary>
	private BattleSkillManager m_skillManeger = null;
	private BattleAutoCalc.ArenaAiData m_arenaAiData = null;


	/// <summary>
	/// The calc object is kept until Delete clears it. Most other members read player data,
	/// regulation data and shared percentages through it.
	/// </summary>
	public BattleUnitInfo(BattleCalc calc)
	{
		m_calc = calc;
	}

	public long id
	{
		get{return m_id;}
		set{m_id = value;}
	}

	public long userId
	{
		get{return m_userId;}
		set{m_userId = value;}
	}

	public int charId
	{
		get{return m_charId;}
		set{m_charId = value;}
	}

	public int orderNo
	{
		set{m_orderNo = value;}
		get{return m_orderNo;}
	}

	public int orderNo2
	{
		set{m_orderNo2 = value;}
		get{return m_orderNo2;}
	}

	public eBattleRane rane
	{
		set{m_rane = value;}
		get{return m_rane;}
	}

	/// <summary>
	/// The argument must be 0, 1 or 2, because any other index throws IndexOutOfRangeException.
	/// Slot 0 is always filled after Initialize.
	/// </summary>
	public eBattleLine GetLine(int num = 0)
	{
		return m_line[num];
	}

	/// <summary>
	/// This property is write-only, and reads go through GetLine. The setter branches on m_kind, so
	/// kind must already be set before line is written. For ENEMY_02, a value other than LINE_1 to
	/// LINE_3 leaves slots 0 and 1 as they were but still clears slot 2.
	/// </summary>
	public eBattleLine line
	{
		// Sets which lines a unit covers, based on its kind. Kinds up to ENEMY_01 and OBJECT cover
		// one line. ENEMY_02 covers two adjacent lines, and both LINE_2 and LINE_3 map to LINE_2
		// and LINE_3. ENEMY_03 and BOSS cover all three lines. Any other kind leaves the array as
		// it was.
		set{
			// This test relies on the enum order. Every EWeaponKind value declared at or below
			// ENEMY_01 is treated as a single-line unit.
			if(m_kind <= EWeaponKind.ENEMY_01 || m_kind == EWeaponKind.OBJECT)
			{
				m_line[0] = value;
				m_line[1] = eBattleLine.NONE;
				m_line[2] = eBattleLine.NONE;
			}
			else if(m_kind == EWeaponKind.ENEMY_02)
			{
				if(value == eBattleLine.LINE_1)
				{
					m_line[0] = eBattleLine.LINE_1;
					m_line[1] = eBattleLine.LINE_2;
				}
				else if(value == eBattleLine.LINE_2)
				{
					m_line[0] = eBattleLine.LINE_2;
					m_line[1] = eBattleLine.LINE_3;
				}
				else if(value == eBattleLine.LINE_3)
				{
					m_line[0] = eBattleLine.LINE_2;
					m_line[1] = eBattleLine.LINE_3;
				}

				// The ENEMY_02 branch clears slot 2 whatever value was passed in.
				m_line[2] = eBattleLine.NONE;
			}
			else if(m_kind == EWeaponKind.ENEMY_03 || m_kind == EWeaponKind.BOSS)
			{
				m_line[0] = eBattleLine.LINE_1;
				m_line[1] = eBattleLine.LINE_2;
				m_line[2] = eBattleLine.LINE_3;
			}
		}
	}

	public BattleMotion.EBattlePhase tatePhase
	{
		set{m_tatePhase = value;}
		get{return m_tatePhase;}
	}

	public BattleMotion.EMotionStep tateStep
	{
		set{m_tateStep = value;}
		get{return m_tateStep;}
	}

	public int tateCount
	{
		set{m_tateCount = value;}
		get{return m_tateCount;}
	}
	
	public float tateFrame
	{
		set{m_tateFrame = value;}
		get{return m_tateFrame;}
	}

	public int tateRand
	{
		set{m_tateRand = value;}
		get{return m_tateRand;}
	}
	
	public ActionTiming[,] tateAction
	{
		set{m_tateAction = value;}
		get{return m_tateAction;}
	}

	public BattleCharModel charModel
	{
		set{m_charModel = value;}
		get{return m_charModel;}
	}

	public EffectObject effectObj
	{
		set{m_effectObj = value;}
		get{return m_effectObj;}
	}

	public EffectObject effectObj2
	{
		set{m_effectObj2 = value;}
		get{return m_effectObj2;}
	}

	public int oldVsId
	{
		set{m_oldVsId = value;}
		get{return m_oldVsId;}
	}

	public int vsId
	{
		set{m_vsId = value;}
		get{return m_vsId;}
	}

	public EWeaponKind kind
	{
		set{m_kind = value;}
		get{return m_kind;}
	}

	/// <summary>
	/// Vector3 is a struct, so this getter returns a copy. Changing fields on the returned value
	/// does not change the unit, so assign a whole new value instead.
	/// </summary>
	public Vector3 rimColor
	{
		set{m_rimColor = value;}
		get{return m_rimColor;}
	}

	public Vector3 rimNextColor
	{
		set{m_rimNextColor = value;}
		get{return m_rimNextColor;}
	}

	public float rimPower
	{
		set{m_rimPower = value;}
		get{return m_rimPower;}
	}

	public int rimStep
	{
		set{m_rimStep = value;}
		get{return m_rimStep;}
	}

	/// <summary>
	/// Has no setter, and only the switch in Initialize writes m_atkPrio.
	/// </summary>
	public int atkPrio
	{
		get{return m_atkPrio;}
	}

	public int posPrio
	{
		get{return m_posPrio;}
	}

	public eTeamSide side
	{
		set{m_side = value;}
		get{return m_side;}
	}

	public bool imperial
	{
		set{m_imperial = value;}
		get{return m_imperial;}
	}

	public bool allyFlag
	{
		set{m_allyFlag = value;}
		get{return m_allyFlag;}
	}

	public int allyTime
	{
		set{m_allyTime = value;}
		get{return m_allyTime;}
	}

	public bool imperialAtkFlag
	{
		set{m_imperialAtkFlag = value;}
		get{return m_imperialAtkFlag;}
	}

	public bool hitFlag
	{
		set{m_hitFlag = value;}
		get{return m_hitFlag;}
	}

	public bool amiFlag
	{
		set{m_amiFlag = value;}
		get{return m_amiFlag;}
	}

	/// <summary>
	/// Initialize places side A at 0 and side B at field_max_width. On a continue, OBJECT units are
	/// the exception and keep the x they already had.
	/// </summary>
	public int x
	{
		set{m_x = value;}
		get{return m_x;}
	}

	public int oldx
	{
		set{m_oldx = value;}
		get{return m_oldx;}
	}

	public float old_root_x
	{
		set{m_old_root_x = value;}
		get{return m_old_root_x;}
	}

	public int revix
	{
		set{m_revix = value;}
		get{return m_revix;}
	}

	public int allyx
	{
		set{m_allyx = value;}
		get{return m_allyx;}
	}

	public bool calcStop
	{
		set{m_calcStop = value;}
		get{return m_calcStop;}
	}

	public bool avoidFlag
	{
		set{m_avoidFlag = value;}
		get{return m_avoidFlag;}
	}

	public bool rangeSwitch
	{
		set{m_rangeSwitch = value;}
		get{return m_rangeSwitch;}
	}

	public bool notReturn
	{
		set{m_notReturn = value;}
		get{return m_notReturn;}
	}

	public bool hidingFlag
	{
		set{m_hidingFlag = value;}
		get{return m_hidingFlag;}
	}

	public bool conditionFlag
	{
		set{m_conditionFlag = value;}
		get{return m_conditionFlag;}
	}

	public bool criticalFlag
	{
		set{m_criticalFlag = value;}
		get{return m_criticalFlag;}
	}

	public bool commandLock
	{
		set{m_commandLock = value;}
		get{return m_commandLock;}
	}

	public bool atkCalcFlag
	{
		set{m_atkCalcFlag = value;}
		get{return m_atkCalcFlag;}
	}

	public eBattleRane skillInDeath
	{
		set{m_skillInDeath = value;}
		get{return m_skillInDeath;}
	}

	public bool skillInDeathFlag
	{
		set{m_skillInDeathFlag = value;}
		get{return m_skillInDeathFlag;}
	}

	public int skillNowNo
	{
		set{m_skillNowNo = value;}
		get{return m_skillNowNo;}
	}

	public bool skillStartFlag
	{
		set{m_skillStartFlag = value;}
		get{return m_skillStartFlag;}
	}

	public int goTime
	{
		set{m_goTime = value;}
		get{return m_goTime;}
	}

	public int goTime2
	{
		set{m_goTime2 = value;}
		get{return m_goTime2;}
	}

	public int deathTime
	{
		set{m_deathTime = value;}
		get{return m_deathTime;}
	}

	public int impTime
	{
		set{m_impTime = value;}
		get{return m_impTime;}
	}

	public int sallyTurn
	{
		set{m_sallyTurn = value;}
		get{return m_sallyTurn;}
	}

	public int killNum
	{
		set{m_killNum = value;}
		get{return m_killNum;}
	}

	/// <summary>
	/// The getter hands out the stored list itself, not a copy, so callers add to and clear it in
	/// place.
	/// </summary>
	public List<int> killUnit
	{
		set{m_killUnit = value;}
		get{return m_killUnit;}
	}

	public int oldKillNum
	{
		set{m_oldKillNum = value;}
		get{return m_oldKillNum;}
	}

	/// <summary>
	/// The drop item id is copied from player data on every Initialize call. The class offers no
	/// other way to change it.
	/// </summary>
	public int dropItemId
	{
		get{return m_dropItemId;}
	}

	/// <summary>
	/// Read-only, so a death can only be counted by the respawn path of Initialize.
	/// </summary>
	public int deathCount
	{
		get{return m_deathCount;}
	}

	public int damageType
	{
		set{m_damageType = value;}
		get{return m_damageType;}
	}

	public int waitTime
	{
		set{m_waitTime = value;}
		get{return m_waitTime;}
	}

	public eSkillTarget skillRangeFlag
	{
		set{m_skillRangeFlag = value;}
		get{return m_skillRangeFlag;}
	}

	public int skillRange
	{
		set{m_skillRange = value;}
		get{return m_skillRange;}
	}

	public int skillRange2
	{
		set{m_skillRange2 = value;}
		get{return m_skillRange2;}
	}

	public void SetLifeFloat()
	{
		// Truncates the float gauge into the integer life. This is how gradual float changes reach
		// the value the other stats read.
		m_life = (int)lifeFloat;
	}

	public int life
	{
		set{
			// While MATCHLESS is among the received effects, writes through this setter are
			// dropped, so neither life nor the float gauge changes. Use life2 to write past that
			// effect.
			if(skillManeger.SearchReceiveDataEff(eSkillEfficacy.MATCHLESS))
			{

			}
			else
			{
				m_life = value;
				m_lifeFloat = value;
			}
		}
		// Returns the integer life and ignores any fraction held in lifeFloat.
		get{return m_life;}
	}

	/// <summary>
	/// Writes life and the float gauge with no MATCHLESS check.
	/// </summary>
	public int life2
	{
		set{
			m_life = value;
			m_lifeFloat = value;
		}
		get{return m_life;}
	}

	public int lifeMax
	{
		// The setter stores the base value, while the getter adds HP_UP bonuses. A value written
		// here can therefore read back larger.
		set{m_lifeMax = value;}
		get{
			// The value is base plus HP_UP_N plus HP_UP_P percent of base, truncated. Example:
			// base 1000, HP_UP_N 50, HP_UP_P 10 gives 1000 + 50 + 100 = 1150. Reading it needs the
			// skill manager, which Initialize creates only when respawnAdd is 0.
			return (int)(m_lifeMax + m_skillManeger.GetSkillAddData(eSkillEfficacy.HP_UP_N) + ((float)m_lifeMax * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.HP_UP_P) / 100));
		}
	}

	/// <summary>
	/// Writing here changes only the gauge. Call SetLifeFloat to carry the change into life.
	/// </summary>
	public float lifeFloat
	{
		set{m_lifeFloat = value;}
		get{return m_lifeFloat;}
	}

	public int damage
	{
		set{m_damage = value;}
		get{return m_damage;}
	}

	public bool addDamageFlag
	{
		set{m_addDamageFlag = value;}
		get{return m_addDamageFlag;}
	}

	public bool nonDamageFlag
	{
		set{m_nonDamageFlag = value;}
		get{return m_nonDamageFlag;}
	}

	public bool resTestFlag
	{
		set{m_resTestFlag = value;}
		get{return m_resTestFlag;}
	}

	public int leastParam
	{
		set{m_leastParam = value;}
		get{return m_leastParam;}
	}

	public int moveSpeed
	{
		set{m_moveSpeed = value;}
		get{return m_moveSpeed;}
	}

	public int move
	{
		set{m_move = value;}
		get{return m_move;}
	}

	public int atk
	{
		set{m_atk = value;}
		get{
			// Effects ending in _N are flat amounts, and those ending in _P are percents of the
			// base m_atk. Each one is read fresh from the skill manager on every get.
			float common_atk_n = (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ATK_UP_N);
			float common_atk_p = ((float)m_atk * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ATK_UP_P)) / 100;
			// HP_ATK_UP scales with the current m_life, not with lifeMax. Example: life 500 and
			// HP_ATK_UP 10 give +50.
			float hpatk_value = ((float)m_life * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.HP_ATK_UP)) / 100;
			float min_atk = ((float)m_atk * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.MINIMUM)) / 100;
			float revenge_atk = ((float)m_atk * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.BERSERK)) / 100;
			float zombie_atk = ((float)m_atk * ((float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ZOMBIE) * (float)m_deathCount)) / 100;
			float common_atkd_n = (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ATK_DOWN_N);
			float common_atkd_p = ((float)m_atk * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ATK_DOWN_P)) / 100;
			// The killer percent on the calc object is read once and then cleared, so every read
			// of atk uses it up. Reading atk twice in one step gives the bonus only the first
			// time.
			float hk_value = ((float)m_atk * (float)m_calc.killerPer) / 100;
			// killerPer sits on the shared calc object. Whatever code sets it must therefore read
			// atk on the intended unit before any other unit's atk is read.
			m_calc.killerPer = 0;

			// Only one rule bonus applies, the one for this unit's weapon kind. Rule slot 5 is not
			// checked here.
			float reg_atk = 0;
			// The regulation param is a percent of the base attack. Example: an AX unit with atk
			// 200 and slot 1 param 15 gets +30. The kinds are exclusive, so at most one of these
			// branches assigns.
			if(kind == EWeaponKind.AX && m_calc.Regulation.GetRegData(1).m_flag)
			{
				reg_atk = ((float)m_atk * ((float)m_calc.Regulation.GetRegData(1).m_param)) / 100;
			}
			if(kind == EWeaponKind.SWORD && m_calc.Regulation.GetRegData(2).m_flag)
			{
				reg_atk = ((float)m_atk * ((float)m_calc.Regulation.GetRegData(2).m_param)) / 100;
			}
			if(kind == EWeaponKind.SHIELD && m_calc.Regulation.GetRegData(3).m_flag)
			{
				reg_atk = ((float)m_atk * ((float)m_calc.Regulation.GetRegData(3).m_param)) / 100;
			}
			if(kind == EWeaponKind.BOW && m_calc.Regulation.GetRegData(4).m_flag)
			{
				reg_atk = ((float)m_atk * ((float)m_calc.Regulation.GetRegData(4).m_param)) / 100;
			}
			if(kind == EWeaponKind.HAMMER && m_calc.Regulation.GetRegData(6).m_flag)
			{
				reg_atk = ((float)m_atk * ((float)m_calc.Regulation.GetRegData(6).m_param)) / 100;
			}
			
			// MINIMUM is subtracted while BERSERK and ZOMBIE are added. ZOMBIE grows with each
			// death. Example: atk 200, ZOMBIE 10, deathCount 3 gives +60.
			int calc_atk = (int)(m_atk + ((common_atk_n + common_atk_p + hpatk_value - min_atk + revenge_atk + zombie_atk) - (common_atkd_n + common_atkd_p) + hk_value + reg_atk));
			// The result is clamped to the range 0 to 9999.
			if(calc_atk <= 0)
			{
				calc_atk = 0;
			}
			if(calc_atk >= 9999)
			{
				calc_atk = 9999;
			}

			// Example: base 200, ATK_UP_N 20 and ATK_UP_P 10 give 200 + 20 + 20 = 240. The cast to
			// int truncates toward zero before the clamp runs.
			return calc_atk;
		}
	}

	public int def
	{
		set{m_def = value;}
		get{
			// This follows the same shape as atk, but every percent term is taken of m_def. The
			// min_atk, revenge_atk, zombie_atk and reg_atk locals here hold defence amounts.
			float common_def_n = (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.DEF_UP_N);
			float common_def_p = ((float)m_def * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.DEF_UP_P)) / 100;
			float hpdef_value = ((float)m_life * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.HP_DEF_UP)) / 100;
			float min_atk = ((float)m_def * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.MINIMUM)) / 100;
			float revenge_atk = ((float)m_def * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.BERSERK)) / 100;
			float zombie_atk = ((float)m_def * ((float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ZOMBIE) * (float)m_deathCount)) / 100;
			float common_defd_n = (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.DEF_DOWN_N);
			float common_defd_p = ((float)m_def * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.DEF_DOWN_P)) / 100;
			// The resist percent is used up on read, just as the killer percent is in atk.
			float rk_value = ((float)m_def * (float)m_calc.resistPer) / 100;
			m_calc.resistPer = 0;

			// Uses the same regulation slots per kind as atk: 1 for AX, 2 for SWORD, 3 for SHIELD,
			// 4 for BOW and 6 for HAMMER.
			float reg_atk = 0;
			if(kind == EWeaponKind.AX && m_calc.Regulation.GetRegData(1).m_flag)
			{
				reg_atk = ((float)m_def * ((float)m_calc.Regulation.GetRegData(1).m_param)) / 100;
			}
			if(kind == EWeaponKind.SWORD && m_calc.Regulation.GetRegData(2).m_flag)
			{
				reg_atk = ((float)m_def * ((float)m_calc.Regulation.GetRegData(2).m_param)) / 100;
			}
			if(kind == EWeaponKind.SHIELD && m_calc.Regulation.GetRegData(3).m_flag)
			{
				reg_atk = ((float)m_def * ((float)m_calc.Regulation.GetRegData(3).m_param)) / 100;
			}
			if(kind == EWeaponKind.BOW && m_calc.Regulation.GetRegData(4).m_flag)
			{
				reg_atk = ((float)m_def * ((float)m_calc.Regulation.GetRegData(4).m_param)) / 100;
			}
			if(kind == EWeaponKind.HAMMER && m_calc.Regulation.GetRegData(6).m_flag)
			{
				reg_atk = ((float)m_def * ((float)m_calc.Regulation.GetRegData(6).m_param)) / 100;
			}
			
			// Life-based bonuses such as HP_DEF_UP read m_life as it stands, so defence changes as
			// health drops.
			int calc_def = (int)(m_def + ((common_def_n + common_def_p + hpdef_value - min_atk + revenge_atk + zombie_atk) - (common_defd_n + common_defd_p) + rk_value + reg_atk));
			if(calc_def <= 0)
			{
				calc_def = 0;
			}
			if(calc_def >= 9999)
			{
				calc_def = 9999;
			}

			// Example: def 100, DEF_UP_N 0 and DEF_DOWN_P 20 give 100 - 20 = 80. The result is
			// then kept between 0 and 9999.
			return calc_def;
		}
	}

	public int magRec
	{
		set{m_magRec = value;}
		get{return m_magRec;}
	}

	public int atkSpeed
	{
		set{m_atkSpeed = value;}
		get{return m_atkSpeed;}
	}

	public int atkSpeedMax
	{
		// The setter stores the base interval, and the getter returns it adjusted by effects and
		// floored at 10.
		set{m_atkSpeedMax = value;}
		get{
			// Both terms are percents of the stored base. ATK_SPEED_UP is subtracted and
			// ATK_SPEED_DOWN is added.
			float own_speed = (float)m_atkSpeedMax * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ATK_SPEED_UP) / 100;
			float wide_speed = (float)m_atkSpeedMax * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.ATK_SPEED_DOWN) / 100;

			float common_speed = 0;
			if(m_skillManeger.SearchReceiveDataEff(eSkillEfficacy.IKKI))
			{
				// Example: base 100, a side respawn count of 3 and IKKI 5 give 100 × 15 / 100 = 15
				// less. This term is used only while IKKI is among the received effects.
				common_speed = ((float)m_atkSpeedMax * ((float)m_calc.GetRespawnNum(m_side) * (float)m_skillManeger.GetSkillAddData(eSkillEfficacy.IKKI))) / 100;
			}

			// A lower value means faster attacks. ATK_SPEED_UP and IKKI lower it and
			// ATK_SPEED_DOWN raises it. IKKI grows with the side's respawn count. The result never
			// goes below 10. Example: max 100, up 20, down 0 gives 80.
			int setSpeed = (int)((float)m_atkSpeedMax - (own_speed + common_speed) + wide_speed);
			if(setSpeed <= 10)
			{
				setSpeed = 10;
			}
			return setSpeed;
		}
	}

	public bool atkFlag
	{
		set{m_atkFlag = value;}
		get{return m_atkFlag;}
	}

	public bool atk2Flag
	{
		set{m_atk2Flag = value;}
		get{return m_atk2Flag;}
	}

	public int fixReach
	{
		set{m_fixReach = value;}
		get{return m_fixReach;}
	}

	public int respawnNum
	{
		set{m_respawnNum = value;}
		get{return m_respawnNum;}
	}

	public int sallyCost
	{
		set{m_sallyCost = value;}
		get{return m_sallyCost;}
	}

	public float coolTime
	{
		set{m_coolTime = value;}
		get{return m_coolTime;}
	}

	public int coolFrame
	{
		set{m_coolFrame = value;}
		get{return m_coolFrame;}
	}

	public int coolStopFrame
	{
		set{m_coolStopFrame = value;}
		get{return m_coolStopFrame;}
	}

	public float skillTime
	{
		set{m_skillTime = value;}
		get{return m_skillTime;}
	}

	public float skillTimeMax
	{
		set{m_skillTimeMax = value;}
		get{return m_skillTimeMax;}
	}

	public bool goFlag
	{
		set{m_goFlag = value;}
		get{return m_goFlag;}
	}

	public bool goFlag2
	{
		set{m_goFlag2 = value;}
		get{return m_goFlag2;}
	}

	public bool oldGoFlag
	{
		set{m_oldGoFlag = value;}
		get{return m_oldGoFlag;}
	}

	/// <summary>
	/// Valid indexes are 0 to 4. The slot is null before the first Initialize and after Delete.
	/// </summary>
	public BattleSkill.InvoSkill GetSkillNow(int no)
	{
		return m_skillNow[no];
	}

	/// <summary>
	/// Calls Init on the existing object instead of replacing it, so any reference held elsewhere
	/// sees the same object.
	/// </summary>
	public void ClearSkillNow(int no)
	{
		m_skillNow[no].Init();
	}

	/// <summary>
	/// Valid indexes are 0 to 4, and the entry exists only once Initialize has run.
	/// </summary>
	public BattleSkill.SkillStatus GetSkillStatus(int no)
	{
		return m_skillStatus[no];
	}

	public void ClearSkillStatus(int no)
	{
		m_skillStatus[no].Init();
	}

	public int pushSkillNo
	{
		set{m_pushSkillNo = value;}
		get{return m_pushSkillNo;}
	}

	public int pushSkillNoSave
	{
		set{m_pushSkillNoSave = value;}
		get{return m_pushSkillNoSave;}
	}

	public int pushSkillNoSaveOld
	{
		set{m_pushSkillNoSaveOld = value;}
		get{return m_pushSkillNoSaveOld;}
	}

	public int knockBackNum
	{
		set{m_knockBackNum = value;}
		get{return m_knockBackNum;}
	}

	public int knockBackTime
	{
		set{m_knockBackTime = value;}
		get{return m_knockBackTime;}
	}

	public int knockBackOld
	{
		set{m_knockBackOld = value;}
		get{return m_knockBackOld;}
	}

	public int knockBackCount
	{
		set{m_knockBackCount = value;}
		get{return m_knockBackCount;}
	}

	public int hitDamageNum
	{
		set{m_hitDamageNum = value;}
		get{return m_hitDamageNum;}
	}

	public int hitDamagePer
	{
		set{m_hitDamagePer = value;}
		get{return m_hitDamagePer;}
	}

	public int drainPer
	{
		set{m_drainPer = value;}
		get{return m_drainPer;}
	}

	public BattleBillboardModel bdModel
	{
		set{m_bdModel = value;}
		get{return m_bdModel;}
	}

	public int tensionLv
	{
		set{m_tensionLv = value;}
		get{return m_tensionLv;}
	}

	/// <summary>
	/// There is no setter. The list behind this getter is replaced on each first-sortie Initialize
	/// and becomes null after Delete.
	/// </summary>
	public List<BattleEffect.EffectLogoList> effLogo
	{
		get{return m_effLogo;}
	}

	public List<int> rangeAtkTarget
	{
		set{m_rangeAtkTarget = value;}
		get{return m_rangeAtkTarget;}
	}

	/// <summary>
	/// Returns null until Initialize has run with respawnAdd 0.
	/// </summary>
	public BattleSkillManager skillManeger
	{
		get{return m_skillManeger;}
	}

	public BattleAutoCalc.ArenaAiData arenaAiData
	{
		get{return m_arenaAiData;}
	}

	/// <summary>
	/// Does no work. Releasing references is left to Delete.
	/// </summary>
	~BattleUnitInfo()
	{

	}

	/// <summary>
	/// Runs only once. After the first call m_calc is null, so later calls return at once.
	/// m_bdModel must be set before this is called, because it is not null-checked.
	/// </summary>
	public void Delete()
	{
		if(m_calc == null)
		{
			return;
		}
		// Clearing m_calc first makes Delete a no-op on a second call. It also means atk, def,
		// atkSpeedMax and Initialize cannot be used after Delete, because they all dereference
		// m_calc.
		m_calc = null;
		
		// Each slot is nulled before the array is dropped, so GetSkillNow and ClearSkillNow both
		// fail afterwards.
		for(int i=0; i<m_skillNow.Length; i++)
		{
			m_skillNow[i] = null;
		}
		m_skillNow = null;
		
		m_bdModel.Delete();
		m_bdModel = null;
		
		if(m_charModel != null)
		{
			m_charModel.Delete();
		}
		m_charModel = null;

		m_effectObj = null;
		m_effectObj2 = null;

		// Each logo's obj is cleared before the entry is nulled. The list is then emptied and
		// dropped, so effLogo returns null afterwards.
		for(int i=0; i<m_effLogo.Count; i++)
		{
			m_effLogo[i].obj = null;
			m_effLogo[i] = null;
		}
		m_effLogo.Clear();
		m_effLogo = null;
	}

	//================================================================

	public void Initialize(int i, int respawnAdd, int field_max_width)
	{
		// i indexes the calc's player data. respawnAdd 0 means a first sortie with a full reset
		// and a new skill manager, while 1 or more means a respawn that keeps life and adds to the
		// counters. The respawn path reads the life and lifeMax getters before life is reloaded,
		// so a call with respawnAdd 1 or more needs an earlier call with respawnAdd 0.
		m_id = m_calc.GetPlayerData(i).unitId;
		m_userId = m_calc.GetPlayerData(i).userId;
		m_charId = m_calc.GetPlayerData(i).charId;
		m_orderNo = -1;
		m_orderNo2 = -1;
		
		// The lane is set from data only on the first attempt. A continue keeps the current lane.
		// A boss always starts in RANE_1.
		if(m_calc.btlMain.ContinueNum == 0 )
		{
			m_rane = m_calc.GetPlayerData(i).raneNo;
			if(m_calc.GetPlayerData(i).kind == EWeaponKind.BOSS)
			{
				m_rane = eBattleRane.RANE_1;
			}
		}

		// Lines are chosen from the data's kind, not from m_kind, which is assigned only further
		// down. Single-line kinds and unlisted kinds start on LINE_2, unlike the line setter,
		// which leaves unlisted kinds unchanged.
		if(m_calc.GetPlayerData(i).kind <= EWeaponKind.ENEMY_01 || m_calc.GetPlayerData(i).kind == EWeaponKind.OBJECT)
		{
			m_line[0] = eBattleLine.LINE_2;
			m_line[1] = eBattleLine.NONE;
			m_line[2] = eBattleLine.NONE;
		}
		else if(m_calc.GetPlayerData(i).kind == EWeaponKind.ENEMY_02)
		{
			m_line[0] = eBattleLine.LINE_2;
			m_line[1] = eBattleLine.LINE_3;
			m_line[2] = eBattleLine.NONE;
		}
		else if(m_calc.GetPlayerData(i).kind == EWeaponKind.ENEMY_03 || m_calc.GetPlayerData(i).kind == EWeaponKind.BOSS)
		{
			m_line[0] = eBattleLine.LINE_1;
			m_line[1] = eBattleLine.LINE_2;
			m_line[2] = eBattleLine.LINE_3;
		}
		else
		{
			m_line[0] = eBattleLine.LINE_2;
			m_line[1] = eBattleLine.NONE;
			m_line[2] = eBattleLine.NONE;
		}

		// 立ち絵状態
		m_tatePhase = BattleMotion.EBattlePhase.NONE;
		m_tateStep = BattleMotion.EMotionStep.NONE;
		m_tateCount = 0;
		m_tateFrame = 0;
		m_tateRand = 0;
		// The old effect objects are destroyed, but the fields keep pointing at them until new
		// ones are assigned or Delete runs.
		if(m_effectObj != null)
		{
			m_effectObj.Destroy();
		}
		if(m_effectObj2 != null)
		{
			m_effectObj2.Destroy();
		}

		// 状態
		m_kind = m_calc.GetPlayerData(i).kind;
		m_vsId = -1;
		m_oldVsId = -1;
		m_side = m_calc.GetPlayerData(i).side;
		m_imperial = false;
		m_allyFlag = false;
		m_allyTime = 0;
		m_imperialAtkFlag = false;
		m_hitFlag = false;
		m_amiFlag = false;
		m_rangeSwitch = true;
		m_sallyTurn = 0;
		m_goTime = 0;
		m_goTime2 = 0;
		m_deathTime = -1;
		// Both timers go back to -1 here, although m_impTime's declared default is 0.
		m_impTime = -1;
		m_damageType = 0;
		m_criticalFlag = false;
		m_commandLock = true;
		m_calcStop = false;
		m_atkCalcFlag = false;
		m_skillNowNo = -1;
		m_skillStartFlag = false;
		// Only a first sortie resets these. A respawning unit keeps its skill-in-death state and
		// its effect logos.
		if(respawnAdd == 0)
		{
			m_skillInDeath = eBattleRane.NUM;
			m_skillInDeathFlag = false;
			m_effLogo = new List<BattleEffect.EffectLogoList>();
		}
		
		if(respawnAdd >= 1)
		{
			// If a unit comes back with life left, part of its sally cost is refunded: a quarter
			// for side A and a half for side B. Example: cost 10 gives 2 for side A and 5 for side
			// B. A dead unit instead gets a 120-frame cooldown stop.
			if(m_life > 0)
			{
				if(m_side == eTeamSide.SIDE_A)
				{
					// 味方は4分の1のコストで復活
					m_calc.TorchCostAdd((int)((float)m_sallyCost / (float)4));
				}
				else
				{
					m_calc.TorchCostAdd_e((int)((float)m_sallyCost / (float)2));
				}
				m_conditionFlag = true;
				m_coolStopFrame = 0;
			}
			else
			{
				m_conditionFlag = false;
				m_coolStopFrame = 120;
			}
		}
		
		if(respawnAdd >= 1)
		{	
			// Side A always gets a refill time. Side B gets one only in the arena, in the else
			// branch below.
			if(m_side == eTeamSide.SIDE_A)
			{
				float input_time = 10;
				
				// A dead unit has a base time of 15 instead of 10, and its death count goes up.
				// ZOMBIE scales with that count.
				if(m_life <= 0)
				{
					input_time = 15;
					m_deathCount++;
				}
				
				// レギュレーション：再出撃時間短縮(-%)
				if(m_calc.Regulation.GetRegData(11).m_flag)
				{
					input_time -= (input_time * m_calc.Regulation.GetRegData(11).m_param) / 100;
				}
				// レギュレーション：再出撃時間増加(+%)
				if(m_calc.Regulation.GetRegData(12).m_flag)
				{
					// The increase applies to the already shortened time. Example: a base of 10, a
					// 20 percent cut and a 50 percent increase give 8, then 12.
					input_time += (input_time * m_calc.Regulation.GetRegData(12).m_param) / 100;
				}

				// 能力値が目減りして体力を失っていることに対するハンデ
				float calc_time = input_time - ((float)life / (float)lifeMax) * input_time;
				// Ceiling rounds any partial second up. Full life gives 0, and the next check
				// raises that to 1. Example: lifeMax 1000, life 500 and base 10 give 5, so
				// coolTime is 1000 / 5 / 30 ≈ 6.67. A dead unit with base 15 gets 1000 / 15 / 30 ≈
				// 2.22.
				int dummy_time = (int)Math.Ceiling(calc_time);
				if(dummy_time == 0)
				{
					dummy_time = 1;
				}
				
				// 体力が全快するまでに必要な時間
				m_coolTime = ((float)lifeMax / (float)dummy_time) / 30f;
				// A coolTime of 0 or less, which happens when lifeMax is 0 or less, is raised to
				// 0.1.
				if(m_coolTime <= 0)
				{
					m_coolTime = 0.1f;
				}
				// The gauge is synced to the current life so it does not jump when the unit
				// respawns.
				lifeFloat = life;//リスポーンした時にゲージが増えてしまうのを防ぐ
			}
			else
			{
				// Outside the arena, side B has no refill time. Inside the arena it uses the same
				// formula as side A.
				if(! m_calc.arenaFlag)
				{
					if(m_life <= 0)
					{
						m_deathCount++;
					}
					// A side B unit outside the arena still has its deaths counted, even though it
					// gets no refill time.
					m_coolTime = 0;
				}
				else
				{
	
					float input_time = 10;
					
					if(m_life <= 0)
					{
						input_time = 15;
						m_deathCount++;
					}
					
					// レギュレーション：再出撃時間短縮(-%)
					if(m_calc.Regulation.GetRegData(11).m_flag)
					{
						input_time -= (input_time * m_calc.Regulation.GetRegData(11).m_param) / 100;
					}
					// レギュレーション：再出撃時間増加(+%)
					if(m_calc.Regulation.GetRegData(12).m_flag)
					{
						input_time += (input_time * m_calc.Regulation.GetRegData(12).m_param) / 100;
					}
	
					// 能力値が目減りして体力を失っていることに対するハンデ
					float calc_time = input_time - ((float)life / (float)lifeMax) * input_time;
					int dummy_time = (int)Math.Ceiling(calc_time);
					if(dummy_time == 0)
					{
						dummy_time = 1;
					}
					
					// 体力が全快するまでに必要な時間
					m_coolTime = ((float)lifeMax / (float)(dummy_time)) / 30f;
					if(m_coolTime <= 0)
					{
						m_coolTime = 0.1f;
					}
					lifeFloat = life;//リスポーンした時にゲージが増えてしまうのを防ぐ
				}
			}
		}
		else if(respawnAdd == 0 || m_calc.btlMain.ContinueNum >= 1)
		{
			// This is reached when respawnAdd is below 1. With respawnAdd 0 it always runs, so the
			// ContinueNum test only matters for negative values. It also sets the same 120-frame
			// cooldown stop that a dead respawn gets.
			m_deathCount = 0;
			m_coolTime = 0;
			m_coolFrame = 0;
			m_coolStopFrame = 120;
		}

		// Skill time is cleared on every call, including respawns.
		m_skillTime = 0;
		m_skillTimeMax = 0;

		// All bonus values start at 0, so any path that skips the facility or support step adds
		// nothing.
		int fac_level = 0;
		int p_atk = 0;
		int p_def = 0;
		int p_hp = 0;
		int p_rec = 0;

		int sup_atk = 0;
		int sup_def = 0;
		int sup_hp = 0;
		int sup_rec = 0;

		// 施設ストレングス
		if(m_side == eTeamSide.SIDE_A)
		{
			//強化施設
			if(ComBattle.TutoBattleReqFg || ComBattle.BattleType == ComBattle.eBattleType.ARENA)
			{
				//何もしない
			}
			else
			{
				// Only the five player weapon kinds look up a facility. Any other kind keeps level
				// 0 and so gets no facility bonus.
				if(m_kind == EWeaponKind.AX)
				{
					fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_AXE);
				}
				else if(m_kind == EWeaponKind.SWORD)
				{
					fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SWORD);
				}
				else if(m_kind == EWeaponKind.SHIELD)
				{
					fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SHIELD);
				}
				else if(m_kind == EWeaponKind.BOW)
				{
					fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_BOW);
				}
				else if(m_kind == EWeaponKind.HAMMER)
				{
					fac_level = ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_HAMMER);
				}
			
				// The facility table is indexed by weapon kind and level. Column 0 is hp, 1 is
				// atk, 2 is def and 3 is rec. Level 0 adds nothing.
				if(fac_level >= 1)
				{
					p_atk = VillageDefine.m_FacLevelStrengthParam[(int)m_kind][fac_level,1];
					p_def = VillageDefine.m_FacLevelStrengthParam[(int)m_kind][fac_level,2];
					p_hp =  VillageDefine.m_FacLevelStrengthParam[(int)m_kind][fac_level,0];
					p_rec = VillageDefine.m_FacLevelStrengthParam[(int)m_kind][fac_level,3];
				}
			}
			//アームズ
			if(ComBattle.TutoBattleReqFg)
			{

			}
			else
			{
				//アリーナでレギュレーションでサポートを与えない設定になっている場合
				if(ComBattle.BattleType == ComBattle.eBattleType.ARENA && m_calc.Regulation.GetRegData(26).m_flag)
				{

				}
				else if(ComBattle.BattleType == ComBattle.eBattleType.ARENA &&  OtherSettingsData.m_SettingParams[1][1] == 0 )
				{
					//何もしない
				}
				else
				{
					// Side A takes support from the user's data. Side B takes the same four values
					// from ComBattle.ArenaEnSupportPrm, in the order hp, atk, def, rec.
					sup_hp  = (int)ComUser.GetSupportData(ParamSupport.Type.Hp).m_Value;
					// Each support value is first capped by settings row 14 or 15, and then scaled
					// by a percent from rows 8 and 9.
					if(sup_hp >= OtherSettingsData.m_SettingParams[14][0])
					{
						sup_hp  = OtherSettingsData.m_SettingParams[14][0];
					}
					sup_atk = (int)ComUser.GetSupportData(ParamSupport.Type.Attack).m_Value;
					if(sup_atk >= OtherSettingsData.m_SettingParams[14][1])
					{
						sup_atk  = OtherSettingsData.m_SettingParams[14][1];
					}
					sup_def = (int)ComUser.GetSupportData(ParamSupport.Type.Defence).m_Value;
					if(sup_def >= OtherSettingsData.m_SettingParams[14][2])
					{
						sup_def  = OtherSettingsData.m_SettingParams[14][2];

					}
					sup_rec =(int)ComUser.GetSupportData(ParamSupport.Type.Recover).m_Value;
					if(sup_rec >= OtherSettingsData.m_SettingParams[15][0])
					{
						sup_rec  = OtherSettingsData.m_SettingParams[15][0];
					}
					// 完全回復デバフ
					sup_hp  = sup_hp * OtherSettingsData.m_SettingParams[8][0]/100;
					// The arithmetic is integer, multiplying before dividing. Example: support atk
					// 120 with a cap of 100 becomes 100, and a percent of 50 then gives 50.
					sup_atk = sup_atk * OtherSettingsData.m_SettingParams[8][1]/100;
					sup_def = sup_def * OtherSettingsData.m_SettingParams[8][2]/100;
					sup_rec = sup_rec * OtherSettingsData.m_SettingParams[9][0]/100;
				}
			}
		}
		else
		{
			//アリーナでレギュレーションでサポートを与えない設定になっている場合
			if(ComBattle.TutoBattleReqFg)
			{

			}
			else
			{
				// In the arena, support is skipped when regulation slot 26 is flagged or when
				// settings row 1, column 1 is 0. The same two tests are applied to side A.
				if(ComBattle.BattleType == ComBattle.eBattleType.ARENA && m_calc.Regulation.GetRegData(26).m_flag)
				{

				}
				else if(ComBattle.BattleType == ComBattle.eBattleType.ARENA &&  OtherSettingsData.m_SettingParams[1][1] == 0 )
				{
					//何もしない
				}
				else
				{
					// This branch also runs for side B outside the arena, whenever the battle is
					// not a tutorial.
					sup_hp  = ComBattle.ArenaEnSupportPrm[0];
					if(sup_hp >= OtherSettingsData.m_SettingParams[14][0])
					{
						sup_hp  = OtherSettingsData.m_SettingParams[14][0];
					}
					sup_atk =  ComBattle.ArenaEnSupportPrm[1];
					if(sup_atk >= OtherSettingsData.m_SettingParams[14][1])
					{
						sup_atk  = OtherSettingsData.m_SettingParams[14][1];
					}
					sup_def =  ComBattle.ArenaEnSupportPrm[2];
					if(sup_def >= OtherSettingsData.m_SettingParams[14][2])
					{
						sup_def  = OtherSettingsData.m_SettingParams[14][2];
					}
					sup_rec = ComBattle.ArenaEnSupportPrm[3];
					if(sup_rec >= OtherSettingsData.m_SettingParams[15][0])
					{
						sup_rec  = OtherSettingsData.m_SettingParams[15][0];
					}
					// 完全回復デバフ
					sup_hp  = sup_hp * OtherSettingsData.m_SettingParams[8][0]/100;
					sup_atk = sup_atk * OtherSettingsData.m_SettingParams[8][1]/100;
					sup_def = sup_def * OtherSettingsData.m_SettingParams[8][2]/100;
					sup_rec = sup_rec * OtherSettingsData.m_SettingParams[9][0]/100;
				}
			}
		}


		// 基礎能力値
		// オートの第一波・第二波だけは残っている
		if(m_calc.btlMain.ContinueNum >= 1 && m_side == eTeamSide.SIDE_B)
		{
			// On a continue, a side B unit reloads life only when triggerTerms is 8 or 12. Any
			// other side B unit keeps the life it had.
			if(m_calc.GetPlayerData(i).triggerTerms == 8 || m_calc.GetPlayerData(i).triggerTerms == 12) 
			{
				m_life = (int)((float)m_calc.GetPlayerData(i).life + p_hp + sup_hp);
				m_lifeMax = m_life;
				m_lifeFloat = m_life;
			}
		}// オートの第1～3波　または　通常戦闘
		else
		{
			if(respawnAdd == 0)
			{
				// A first sortie sets life to the data life plus facility hp plus support hp, and
				// max life to the same value. A respawn keeps the current life here.
				m_life = (int)((float)m_calc.GetPlayerData(i).life + p_hp + sup_hp);
				m_lifeMax = m_life;
				m_lifeFloat = m_life;
			}
			
			// Outside the arena, side B reloads full life on every call, respawns included. The
			// one exception is a CORPS win-target unit on a respawn, which keeps its life.
			if( m_side == eTeamSide.SIDE_B &&  ComBattle.BattleType != ComBattle.eBattleType.ARENA)
			{
				if(ComBattle.BattleType == ComBattle.eBattleType.CORPS && m_calc.GetPlayerData(i).winTargetFlag && ( respawnAdd >= 1 ) ) 
				{
					
				}
				else
				{
					m_life = (int)((float)m_calc.GetPlayerData(i).life + p_hp + sup_hp);
					m_lifeMax = m_life;
					m_lifeFloat = m_life;
					
					// A win-target enemy takes its current and max life from the raid data, not
					// from unit data. In a CORPS battle this is skipped on respawn, so its life
					// stays as it was.
					if(m_calc.GetPlayerData(i).winTargetFlag)
					{
						// After this, life can be lower than max life, and the gauge follows the
						// current life.
						m_life = m_calc.btlDataInfo.raidBossRestHp;
						m_lifeMax = m_calc.btlDataInfo.raidBossTotalHp;
						m_lifeFloat = m_life;
					}
				}
			}
		}

		// The move speed is divided by 30, which turns it into a per-frame value with integer
		// truncation. Example: 95 gives 3.
		m_moveSpeed = m_calc.GetPlayerData(i).moveSpeed/30;
		m_damage = 0;
		m_addDamageFlag = false;
		m_nonDamageFlag = false;
		m_resTestFlag = false;
		m_leastParam = 0;
		m_move = 0;
		// Attack, defence and recovery are rebuilt from data on every call, respawns included. The
		// bonuses added here become part of the base values the getters scale.
		m_atk = (int)((float)m_calc.GetPlayerData(i).atk + p_atk + sup_atk);
		m_def = (int)((float)m_calc.GetPlayerData(i).def + p_def + sup_def);
		m_magRec = (int)((float)m_calc.GetPlayerData(i).magRec + p_rec + sup_rec);
		// The current attack counter restarts at 1, while the interval limit comes from the player
		// data.
		m_atkSpeed = 1;
		m_atkSpeedMax = m_calc.GetPlayerData(i).atkSpeed;
		m_atkFlag = false;
		m_atk2Flag = false;

		if(respawnAdd == 0)
		{
			m_respawnNum = 0;
		}
		else
		{

			// The respawn count goes up by respawnAdd for each respawn and resets to 0 on the
			// first sortie.
			m_respawnNum+=respawnAdd;
		}

		// オートの第一波・第二波だけは残っている
		if( !(m_calc.btlMain.ContinueNum >=1 && m_side == eTeamSide.SIDE_B))
		{
			// The goTime values are reset earlier in the method, but goFlag2 and oldGoFlag are
			// never touched here.
			m_goFlag = false;
		}

		// アリーナ独自のデバフ追加
		if(ComBattle.BattleType == ComBattle.eBattleType.ARENA)
		{
			// The arena percent scaling and flat offsets are applied after all bonuses. Attack and
			// defence never drop below 1. Life is changed only on the first sortie.
			m_atk = (m_atk * OtherSettingsData.m_SettingParams[0][0])/100;
			m_def = (m_def * OtherSettingsData.m_SettingParams[0][1])/100;
			if(respawnAdd == 0)
			{
				// The value of m_life used here is not set on a respawn, so it would be scaled
				// again. This is why the life changes are limited to respawnAdd 0.
				m_life = (m_life * OtherSettingsData.m_SettingParams[0][2])/100;
				m_lifeMax = m_life;
				m_lifeFloat = m_life;
			}
			
			// The arena offsets are added after the percent scaling. Example: atk 250, a percent
			// of 80 and an offset of -10 give 200, then 190.
			m_atk += OtherSettingsData.m_SettingParams[2][0];
			if(m_atk < 1)
			{
				m_atk = 1;
			}
			m_def += OtherSettingsData.m_SettingParams[2][1];
			if(m_def < 1)
			{
				m_def = 1;
			}
			if(respawnAdd == 0)
			{
				m_life += OtherSettingsData.m_SettingParams[2][2];
				if(m_life < 1)
				{
					m_life = 1;
				}
				m_lifeMax = m_life;
				m_lifeFloat = m_life;
			}
		}


		// When this flag is true, placement is skipped and the unit keeps its x.
		bool check_sally = false;
		// On a continue, OBJECT units keep their position. All others are placed at their own
		// side's edge.
		if( m_calc.btlMain.ContinueNum >=1 && m_kind == EWeaponKind.OBJECT)
		{
			check_sally = true;
		}

		if(!check_sally)
		{
			if(m_side == eTeamSide.SIDE_A)
			{
				m_x = 0;
			}
			else
			{
				// Side B starts at the far edge, which is the width the caller passes in.
				m_x = field_max_width;
			}
		}

		// On a continue, notReturn is never reset. On the first attempt it is reset for a first
		// sortie, or for a respawn whose triggerTerms is 8 or 12.
		if(m_calc.btlMain.ContinueNum == 0)
		{
			if(respawnAdd == 0)
			{
				m_notReturn = false;
			}
			else if(m_calc.GetPlayerData(i).triggerTerms == 8 || m_calc.GetPlayerData(i).triggerTerms == 12)
			{
				m_notReturn = false;
			}
		}

		m_hidingFlag = true;

		// This reads the new sally cost after the respawn refund further up has already used the
		// previous value.
		m_sallyCost = m_calc.GetPlayerData(i).sallyCost;
		
		m_pushSkillNo = -1;
		m_pushSkillNoSave = -1;
		m_pushSkillNoSaveOld = -1;

		// スキルのインスタンスが無かったら、スキルを作成し初期化
		for(int j=0; j<5; j++)
		{
			// The count of 5 matches the size of both skill arrays. Slots are created once and
			// re-Inited on later calls, so the same objects are reused.
			if(m_skillStatus[j] == null)
			{
				m_skillStatus[j] = new BattleSkill.SkillStatus();
			}
			else
			{
				m_skillStatus[j].Init();
			}

			if(m_skillNow[j] == null)
			{
				m_skillNow[j] = new BattleSkill.InvoSkill();
			}
			else
			{
				m_skillNow[j].Init();
			}
		}

		// 攻撃優先度(ターゲット)
		switch(m_kind)
		{
		// There is no default case, so a kind not listed keeps its previous priority.
		case EWeaponKind.AX:
			m_atkPrio = 3;
			break;
		case EWeaponKind.SWORD:
			m_atkPrio = 1;
			break;
		case EWeaponKind.SHIELD:
			m_atkPrio = 2;
			break;
		case EWeaponKind.BOW:
			m_atkPrio = 3;
			break;
		case EWeaponKind.HAMMER:
			m_atkPrio = 1;
			break;
		case EWeaponKind.ENEMY_01:
			m_atkPrio = 1;
			break;
		case EWeaponKind.ENEMY_02:
			m_atkPrio = 1;
			break;
		case EWeaponKind.ENEMY_03:
			m_atkPrio = 1;
			break;
		case EWeaponKind.BOSS:
			m_atkPrio = 0;
			break;
		case EWeaponKind.OBJECT:
			m_atkPrio = 0;
			break;
		}

		// 移動優先度(位置調整)
		switch(m_kind)
		{
		// All enemy kinds, BOSS and OBJECT get -1. Among the player kinds, SHIELD gets the lowest
		// value and BOW the highest.
		case EWeaponKind.AX:
			m_posPrio = 1;
			break;
		case EWeaponKind.SWORD:
			m_posPrio = 2;
			break;
		case EWeaponKind.SHIELD:
			m_posPrio = 0;
			break;
		case EWeaponKind.BOW:
			m_posPrio = 4;
			break;
		case EWeaponKind.HAMMER:
			m_posPrio = 3;
			break;
		case EWeaponKind.ENEMY_01:
			m_posPrio = -1;
			break;
		case EWeaponKind.ENEMY_02:
			m_posPrio = -1;
			break;
		case EWeaponKind.ENEMY_03:
			m_posPrio = -1;
			break;
		case EWeaponKind.BOSS:
			m_posPrio = -1;
			break;
		case EWeaponKind.OBJECT:
			m_posPrio = -1;
			break;
		}
		
		m_waitTime = 0;
		
		m_fixReach = 446;
		m_oldx = m_x;
		m_old_root_x = 0f;
		m_revix = 0;
		m_allyx = 0;
		m_avoidFlag = false;

		m_dropItemId = m_calc.GetPlayerData(i).dropItemId;
		m_tensionLv = 0;
		m_rimStep = 2;
		m_skillRange = 0;
		m_skillRange2 = 0;
		m_skillRangeFlag = eSkillTarget.NONE;
		m_knockBackNum = 0;
		m_knockBackTime = 0;
		m_knockBackOld = 0;
		m_knockBackCount = 0;
		m_hitDamageNum = 0;
		m_hitDamagePer = 0;
		m_drainPer = -1;

		// The skill manager and AI data are created only on the first sortie. The getters for atk,
		// def, lifeMax and atkSpeedMax need them, so do not read those before this method has run
		// with respawnAdd 0.
		if(respawnAdd == 0)
		{
			// A first-sortie call replaces any skill manager and AI data from an earlier call with
			// new instances.
			m_skillManeger = new BattleSkillManager(m_calc, m_id);
			m_arenaAiData = new BattleAutoCalc.ArenaAiData();
		}
	}
}
