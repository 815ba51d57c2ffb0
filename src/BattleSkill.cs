/*
 * Drives unit skills: SkillExec loads each of five skill slots into the shared m_param array,
 * tests the slot's trigger in SkillPremise, gathers targets and advances the slot's InvoSkill
 * step. SkillEfficacySelect sends a slot either to INVO_IMM, which is applied later in the same
 * SkillExec call, or to MOT, left for a later SkillEfficacyStart. SkillEfficacyCalc writes preview
 * damage onto targets, and SkillEfficacyStart_ applies buffs, ailments and damage through each
 * unit's skillManeger and BattleCalc. BomdraExec, SkillEfficacyCalcBom and SkillEfficacyStartBom
 * form a separate path. Every reader of m_param relies on a SkillSelect or SkillSelectBom call
 * made just before it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Methods pass results to each other through fields rather than return values: m_param holds the
/// loaded skill, and m_immFlag and m_motionType carry the trigger and motion choice from
/// SkillPremise to SkillEfficacySelect. Calls therefore have to follow the order SkillExec uses,
/// one unit and one slot at a time.
/// </summary>
public class BattleSkill
{
	/// <summary>
	/// Used in two roles: it is the entry added to a target list for the imperial (by
	/// SkillTarget_NEAR_ENEMY and the range searches), and it is the divisor 100 in the percent
	/// formulas throughout the class. Target-list loops therefore compare entries against it to
	/// tell the imperial entry apart from unit indices.
	/// </summary>
	public const int TORCH_HIT_ID = 100;
	//----------------------------------
	private BattleCalc m_calc;            //バトルのアタマ
	//----------------------------------
	private bool m_immFlag;
	/// <summary>
	/// Chosen from effect A's type in SkillEfficacySelect, forced to NONE when the target list is
	/// empty, and copied into the slot or m_bomdraNow when that record enters MOT.
	/// </summary>
	private InvoSkill.EInvoSkillType m_motionType;

	//----------------------------------
	private enum EPassType
	{
		/// <summary>
		/// Indexes into m_param. SkillSelect fills CON_TYPE from skill table parameter 3, CON_TERM
		/// from 4, EFF_TARGET from 5, EFF_TERM from 6, EFF_ADD_TARGET from 7, EFF_ADD_TERM from 8,
		/// LVLUP_CHARGE from 213 and LVLUP_COST from 214. Some code indexes m_param with raw
		/// numbers (0 is CON_TYPE, 2 EFF_TARGET, 4 EFF_TYPE_A, 10 EFF_ADD_TARGET, 11 EFF_ADD_TERM),
		/// so reordering these members changes behaviour.
		/// </summary>
		CON_TYPE = 0,
		CON_TERM,
		EFF_TARGET,
		EFF_TERM,
		/// <summary>
		/// EFF_TYPE_B and EFF_LEVEL_B sit exactly one after their A counterparts, which lets the
		/// effect loops read EFF_TYPE_A + j and EFF_LEVEL_A + j for j = 0 and 1.
		/// </summary>
		EFF_TYPE_A,
		EFF_TYPE_B,
		EFF_LEVEL_A,
		EFF_LEVEL_B,
		/// <summary>
		/// SkillSelect skips these two slots when it zeroes m_param, and SkillSelectBom never
		/// writes them, so they can still hold values from an earlier load; only CON_TYPE 18 reads
		/// them, as keys into the level-up tables.
		/// </summary>
		LVLUP_COST,
		LVLUP_CHARGE,
		EFF_ADD_TARGET,
		EFF_ADD_TERM,
		/// <summary>
		/// Count of slots, used to size m_param.
		/// </summary>
		MAX,
	}
	/// <summary>
	/// Per-slot trigger memory kept on each unit and reached through GetSkillStatus(i).
	/// SkillPremise stores frame counters and one-shot latch flags here so a trigger's state
	/// survives from one call to the next.
	/// </summary>
	public class SkillStatus
	{
		/// <summary>
		/// Frame counter for CON_TYPE 2. It grows by 1 per check, or by 3 when gameSpeedUpFlag is
		/// set, and returns to 0 when it reaches CON_TERM and the slot fires.
		/// </summary>
		public int		time;
		/// <summary>
		/// Counters for the timed random triggers: time_80 serves CON_TYPE 25, time_60 serves 26,
		/// time_40 serves 27, time_20 serves 28 and time_10 serves 35. Each suffix matches the
		/// fixed percent chance rolled when its counter fills; a failed roll still resets the
		/// counter.
		/// </summary>
		public int		time_80;
		public int		time_60;
		public int		time_40;
		public int		time_20;
		public int		time_10;

		/// <summary>
		/// Like the time_ counters, but for CON_TYPE 30 to 34 and 36. Each is reset to 0 in any
		/// call where the unit has no opponent (vsId == -1), so it only measures time spent facing
		/// one.
		/// </summary>
		public int		vs_time_100;
		public int		vs_time_80;
		public int		vs_time_60;
		public int		vs_time_40;
		public int		vs_time_20;
		public int		vs_time_10;
		
		/// <summary>
		/// Latches that keep a threshold trigger from firing on every frame. SkillPremise sets
		/// hpUnderFlag (CON_TYPE 3), laneFreeFlag (16), hpTorchFlag (39) and stateFlag (52) when
		/// the slot fires and clears them once the condition stops holding; allyHpUnderFlag (19),
		/// enemyHpUnderFlag (20), targetHpUnderFlag (21) and allyAttributeFlag (22) are set there
		/// but are cleared only by Init.
		/// </summary>
		public bool		hpUnderFlag;
		public bool		laneFreeFlag;
		public bool		allyHpUnderFlag;
		public bool enemyHpUnderFlag;
		public bool targetHpUnderFlag;
		public bool		allyAttributeFlag;

		/// <summary>
		/// Latch for CON_TYPE 39, cleared when the imperial's HP percent is back at CON_TERM or
		/// above.
		/// </summary>
		public bool hpTorchFlag;

		/// <summary>
		/// Used by CON_TYPE 41: nAtkChangeRand records that the roll was made, nAtkChangeFlag that
		/// it passed, and nAtkChangeFlag2 lets the slot fire. Nothing in this class sets
		/// nAtkChangeFlag2; SkillEfficacyStart_ clears it for each INVO_IMM slot it runs, and
		/// CON_TYPE 40 reads it on slots 1 to 3.
		/// </summary>
		public bool nAtkChangeFlag;
		public bool nAtkChangeFlag2;
		public bool nAtkChangeRand;

		/// <summary>
		/// Latch for CON_TYPE 52, cleared once the unit carries none of the listed ailments or stat
		/// downs.
		/// </summary>
		public bool stateFlag;

		//----------------------------------
	
		public SkillStatus()
		{
			// A new status starts from the same zeroed counters and cleared flags that Init
			// produces.
			Init();
		}

		
		//----------------------------------
		
		public void Init()
		{
			// Returns every counter to 0 and every latch to false; a field added to this class
			// needs a reset here as well, or it survives a re-initialisation.
			time = 0;
			time_80 = 0;
			time_60 = 0;
			time_40 = 0;
			time_20 = 0;
			time_10 = 0;

			vs_time_100 = 0;
			vs_time_80 = 0;
			vs_time_60 = 0;
			vs_time_40 = 0;
			vs_time_20 = 0;
			vs_time_10 = 0;

			hpUnderFlag = false;
			laneFreeFlag = false;
			allyHpUnderFlag = false;
			enemyHpUnderFlag = false;
			targetHpUnderFlag = false;
			allyAttributeFlag = false;
			hpTorchFlag = false;
			nAtkChangeFlag = false;
			nAtkChangeFlag2 = false;
			nAtkChangeRand = false;
			stateFlag = false;
		}

	}
	
	/// <summary>
	/// Scratch row of the currently loaded skill. It is stored as long, and each reader casts the
	/// slot it needs to int; its contents are only meaningful right after SkillSelect or
	/// SkillSelectBom.
	/// </summary>
	long[] m_param = new long[(int)EPassType.MAX];  // 条件・効果のパラメータ

	/// <summary>
	/// Copy of CON_TYPE taken at the start of each SkillPremise call; -1 until the first call.
	/// </summary>
	int m_comType = -1;   // 条件･効果パラメータを保存しておく


	/// <summary>
	/// Record of the single bomdra activation. BomdraExec reinitialises it for each request,
	/// SkillEfficacySelect moves it to MOT, and SkillEfficacyStartBom only acts while its step is
	/// INVO.
	/// </summary>
	InvoSkill m_bomdraNow = new InvoSkill();

	/// <summary>
	/// Progress record for one activation of a skill slot or of the bomdra: step moves from NONE
	/// through SET to INVO_IMM or MOT, and target lists the unit indices it will reach.
	/// </summary>
	public class InvoSkill
	{
		/// <summary>
		/// This class assigns NONE, SET, INVO_IMM and MOT; SkillEfficacyStart and
		/// SkillEfficacyStartBom act on records in INVO, a step that is not assigned in this class.
		/// </summary>
		public enum EInvoSkillStep
		{
			NONE = 0,
			SET,
			INVO_IMM,
			MOT,
			EFF,
			INVO,
			END,
		}
		/// <summary>
		/// Motion category picked by SkillEfficacySelect from effect A: DAMAGE for the harmful and
		/// ailment types, NONE for the rest and for empty target lists.
		/// </summary>
		public enum EInvoSkillType
		{
			NONE = 0,
			DAMAGE,
		}

		/// <summary>
		/// Current stage; NONE after Init, which is the only step SkillExec tests a trigger from.
		/// </summary>
		public EInvoSkillStep	step;
		/// <summary>
		/// -1 after Init; no method in this class writes it afterwards.
		/// </summary>
		public int	self;
		/// <summary>
		/// Multiplier for the preview damage written by SkillEfficacyCalc. SkillPremise sets it to
		/// the number of kills gained (CON_TYPE 5) or adds one per matching dead ally (CON_TYPE 14
		/// and 15), and SkillEfficacyCalc raises a 0 to 1 before using it.
		/// </summary>
		public int premise;
		/// <summary>
		/// Unit indices, mixed with -1 entries and possibly TORCH_HIT_ID. The effect loops skip -1
		/// and treat TORCH_HIT_ID separately, while SkillEfficacySelect only looks at the count, so
		/// a list holding nothing but -1 entries still counts as non-empty.
		/// </summary>
		public List<int> target;
		public int	effA;		//効果値A
		public int	effB;		//効果値B
		/// <summary>
		/// Copied from m_motionType when the step becomes MOT.
		/// </summary>
		public EInvoSkillType	motionType;
		public int	motionNo;

		/// <summary>
		/// bomFlag is set by BomdraExec once the bomdra trigger passes; bomDamage is written by
		/// SkillEfficacyCalcBom, negative for effect type 2 and positive for type 18.
		/// </summary>
		public bool bomFlag;
		public int bomDamage;
		//----------------------------------
		
		public InvoSkill()
		{
			Init();
		}

		
		//----------------------------------
		
		public void Init()
		{
			// Returns the record to idle with no targets and effect values at -1.
			step	= EInvoSkillStep.NONE;
			self 	= -1;
			// A fresh list is created, so any reference previously taken to the old list (for
			// example in m_efficacy_select_list) no longer sees this record's targets.
			target  = new List<int>();
			target.Clear ();

			premise = 0;
			effA = -1;
			effB = -1;
			motionType = EInvoSkillType.NONE;
			motionNo = -1;

			// The bomdra values start cleared; BomdraExec sets bomFlag only after its checks pass.
			bomFlag = false;
			bomDamage = 0;
		}
		
	}
	
	/// <summary>
	/// Reusable list handed to DamageCalc when COUNT_DOWN runs out; it is cleared before each use
	/// and holds at most the affected unit's own index.
	/// </summary>
	private List<int>	m_ailment_count_list = new List<int>();
	/// <summary>
	/// Holds a reference to the target list currently examined by SkillEfficacySelect, not a copy;
	/// that method only reads it.
	/// </summary>
	private List<int>	m_efficacy_select_list = new List<int>();
	/// <summary>
	/// Working copies of a slot's targets in SkillEfficacyCalc and SkillEfficacyStart_. They are
	/// cleared and refilled for each of the two effects, so the side filtering applied to them
	/// never alters the slot's own list.
	/// </summary>
	private List<int>	m_efficacy_calc_list = new List<int>();
	private List<int>	m_efficacy_start_list = new List<int>();
	/// <summary>
	/// The dFlag of the current SkillExec call. SkillPremise reads this field rather than a
	/// parameter, and while it is true only CON_TYPE 4 slots can pass.
	/// </summary>
	private bool m_dFlag;


	/// <summary>
	/// Keeps the battle controller; every other member reaches units, player data and damage
	/// routines through it.
	/// </summary>
	public BattleSkill( BattleCalc calc )
	{
		m_calc		= calc;
	}
	
	/// <summary>
	/// Exposes the bomdra record so other code can read its step, targets and bomDamage.
	/// </summary>
	public InvoSkill bomdraNow
	{
		get
		{
			return m_bomdraNow;
		}
		set
		{
			m_bomdraNow = value;
		}
	}
		
		/// <summary>
		/// Empty finalizer; releasing the BattleCalc link is left to Delete.
		/// </summary>
		~BattleSkill()
		{
		}
		
		/// <summary>
		/// Drops the BattleCalc reference; any later call on this object dereferences m_calc and
		/// throws NullReferenceException.
		/// </summary>
		public void Delete()
		{
			m_calc		= null;				 //バトルのアタマ
		}
		
		/// <summary>
		/// Per-unit update. Each of the five slots is loaded with SkillSelect, filtered by arena
		/// regulations, tested with SkillPremise while idle and, once in SET, given targets and
		/// passed to SkillEfficacySelect; slots that end in INVO_IMM are then applied before
		/// returning.
		/// </summary>
		public void SkillExec( int unitNo, bool dFlag )
		{
			BattleUnitInfo unit = m_calc.GetUnitInfo( unitNo );
		// A unit with calcStop set gets no ailment ticks and no skill processing this call.
		if (unit.calcStop)		return;

		// Ailment ticks run before the SKILL-phase check below, so poison and effect timers keep
		// advancing while the unit is performing a skill.
		AilmentCountManager (unitNo);

		// Stored before the slot loop because SkillPremise reads the field, not an argument.
		m_dFlag = dFlag;
			
		// While the unit is already in its SKILL phase no slot is tested, targeted or applied, and
		// the closing INVO_IMM pass is skipped too.
		if (unit.tatePhase == BattleMotion.EBattlePhase.SKILL)		return;
			
			for ( int i = 0; i < 5; i++ )
			{
				// Loads slot i into m_param. A slot marked notuse leaves m_param zeroed, and
				// SkillPremise never passes CON_TYPE 0, so such a slot stays idle.
				SkillSelect(i, m_calc.GetPlayerData(unitNo));


			// In arena battles, side B slots are filtered by regulation flags before anything
			// else. A slot skipped here is neither tested nor advanced this call, and any step it
			// already holds stays as it is.
			if (m_calc.arenaFlag) {
				if (unit.side == eTeamSide.SIDE_B) {
					// With regulation 32 on, only slots whose CON_TYPE is 18 go on.
					if (m_calc.Regulation.GetRegData (32).m_flag) {
						if (m_param [0] != 18)
							continue;
					}
					// With regulation 31 on, slots whose EFF_ADD_TARGET is 1, or whose effect A is
					// type 106 with EFF_ADD_TERM 1, are skipped.
					if (m_calc.Regulation.GetRegData (31).m_flag) {
						if (m_param [10] == 1)
							continue;
						if (m_param [4] == 106 && m_param [11] == 1)
							continue;
					}
					
				}
			}
				
				// Only an idle slot is tested. The && stops SkillPremise from running for a slot
				// in SET, MOT or INVO_IMM, so its counters and latches do not advance meanwhile.
				if ( unit.GetSkillNow(i).step == InvoSkill.EInvoSkillStep.NONE &&
				     SkillPremise(i, unitNo) == true )
				{
					// SET is handled in the same pass just below, so a freshly triggered slot is
					// targeted in this call.
					unit.GetSkillNow(i).step = InvoSkill.EInvoSkillStep.SET;
				}
				
				// Also reached by slots left in SET from an earlier call.
				if ( unit.GetSkillNow(i).step == InvoSkill.EInvoSkillStep.SET )
				{
					SkillTarget(i, unitNo);
					
					//敵に対してのみの効果パターン
					if (unit.GetSkillNow(i).target.Count != 0) 
					{
						// Any entry counts here, including -1 entries, so targets from any picker
						// move the slot forward.
						SkillEfficacySelect (i, unitNo, false);
					}
					else 
					{
						// With no targets, a side B slot drops back to NONE and will be tested
						// again on a later call; other sides continue, and SkillEfficacySelect
						// then records NONE as the motion type.
						if (unit.side == eTeamSide.SIDE_B)
						{
							unit.GetSkillNow(i).step = InvoSkill.EInvoSkillStep.NONE;
						}
						else 
						{
							SkillEfficacySelect (i, unitNo, false);
						}
					}
				}
			}
		// Applies every slot that reached INVO_IMM; slots sent to MOT stay for SkillEfficacyStart.
		SkillEfficacyStartImm(m_calc.GetUnitInfo(unitNo));	//即時実行
			unit.skillManeger.ChkSkillDataUpdate();
		}

	/// <summary>
	/// Fires the bomdra skill once per request. playerSkillFlag marks a request and is consumed
	/// here; only a skill whose CON_TYPE is 17 continues, and EFF_TARGET then decides the targets:
	/// 0 leaves the list empty, 9 gathers every sortied side 0 unit, 10 every sortied side B unit,
	/// and any other value ends the activation. A passing activation is moved to MOT and decrements
	/// ComBattle.BomdraRestNum.
	/// </summary>
	public void BomdraExec()
	{
		// With no skill equipped the request is discarded, so it cannot fire later.
		if (m_calc.btlDataInfo.playerSkill_id == 0)
		{
			m_calc.playerSkillFlag = false;
			return;
		}
		bool premiseFlag = false;
		if (m_calc.playerSkillFlag) {
			// Reinitialising gives the activation a fresh target list before SkillSelectBom
			// overwrites m_param.
			m_bomdraNow.Init ();
			SkillSelectBom ();

			// Both flags are cleared as soon as the request is read, so a request whose CON_TYPE
			// or EFF_TARGET check fails below is still used up.
			m_calc.playerSkillFlag = false;
			m_calc.playerSkillOnce = false;
			premiseFlag = true;
		}


		// From here premiseFlag is reused: it is cleared and then set only when the CON_TYPE and
		// EFF_TARGET checks pass.
		if (premiseFlag) 
		{
			premiseFlag = false;
			// m_param[0] is CON_TYPE and m_param[2] is EFF_TARGET.
			if( m_param[0] == 17 ) 
			{
				if (m_param [2] == 0) 
				{
					premiseFlag = true;
				}

				if (m_param [2] == 9)
				{
					for (int i = 0; i < m_calc.unitLength; i++) 
					{
						BattleUnitInfo unit = m_calc.GetUnitInfo (i);
						
						//出撃している場合
						if (unit.goFlag)
						{
							// Comparing an enum with the literal 0 is allowed in C#, so this
							// matches whichever side has the value 0.
							if (unit.side == 0)
							{
								m_bomdraNow.target.Add (i);
							}
						}
					}
					premiseFlag = true;
				}
				
				if (m_param [2] == 10)
				{
					for (int i = 0; i < m_calc.unitLength; i++) 
					{
						BattleUnitInfo unit = m_calc.GetUnitInfo (i);
						
						//出撃している場合
						if (unit.goFlag)
						{
							if (unit.side == eTeamSide.SIDE_B) 
							{
								m_bomdraNow.target.Add (i);
							}
						}
					}
					premiseFlag = true;
				}
				
			}

				// With bomflag true SkillEfficacySelect ignores skillNo and unitNo, reads
				// m_bomdraNow.target and always leaves the record in MOT.
				if (premiseFlag) {
					m_bomdraNow.bomFlag = true;
					SkillEfficacySelect (0, -1, true);
					// Decremented only for activations that pass both checks above.
					ComBattle.BomdraRestNum--;
					premiseFlag = false;
				}
		}


	}

	//異常状態のカウント
	void AilmentCountManager(int unitNo)
	{
		// Per-frame ailment work for one unit: poison damage, releasing and re-locking commands
		// around MINIMUM and BERSERK, trimming HP when HP_UP buffs end, COUNT_DOWN damage when it
		// ends, and dropping HIDING once the unit is no longer hidden. Nothing runs while
		// GetSetMustPanelOff returns true.
		if (m_calc.btlMain.Disp2D.GetSetMustPanelOff ()) 
		{
			return;
		}
		
		BattleUnitInfo unit = m_calc.GetUnitInfo( unitNo );

		bool flag = false;
		
		// Percent poison deals lifeMax × POISON / 100 on each tick. A tick is a frame where the
		// remaining POISON frames are a multiple of 60; with gameSpeedUpFlag, remainders 1 and 2
		// also count, a three-frame window. Example: lifeMax 1000 and POISON 5 give 50 damage,
		// sent to DamageCalcImm as -50.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.POISON)) {
			flag = false;
			if (m_calc.gameSpeedUpFlag) {
				if (unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.POISON) % 60 == 0 || unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.POISON) % 60 == 1 || unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.POISON) % 60 == 2) {
					flag = true;
				}
			} else {
				if ( unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.POISON) % 60 == 0 ) {
					flag = true;
				}
			}
			if ( flag && unit.skillManeger.GetSkillAddData( eSkillEfficacy.POISON ) > 0 ) {
				if (unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.RES_POISON) > 0) {
					// While RES_POISON has frames left the poison value is scaled by it: the
					// truncated 50 from lifeMax 1000 and POISON 5, with RES_POISON 40, becomes 50
					// × 40 / 100 = 20. TORCH_HIT_ID is the divisor 100 here.
					m_calc.DamageCalcImm (unit, -((int)(unit.lifeMax * (unit.skillManeger.GetSkillAddData (eSkillEfficacy.POISON) / 100f)) * unit.skillManeger.GetSkillAddData (eSkillEfficacy.RES_POISON) / TORCH_HIT_ID));
				} else {
					m_calc.DamageCalcImm (unit, -(int)(unit.lifeMax * ( unit.skillManeger.GetSkillAddData( eSkillEfficacy.POISON ) / 100f )) );
				}
			}
		}

		// Flat poison uses the same tick timing, but the damage is the POISON_NUM value itself,
		// scaled by RES_POISON / 100 when the unit has received RES_POISON. Example: 30 with
		// RES_POISON 50 gives 30 × 50 / 100 = 15.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.POISON_NUM)) {
			flag = false;
			if (m_calc.gameSpeedUpFlag) {
				if (unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.POISON_NUM) % 60 == 0 || unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.POISON_NUM) % 60 == 1 || unit.skillManeger.GetSkillAddRestFrm (eSkillEfficacy.POISON_NUM) % 60 == 2) {
					flag = true;
				}
			} else {
				if ( unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.POISON_NUM) % 60 == 0 ) {
					flag = true;
				}
			}
			if ( flag && unit.skillManeger.GetSkillAddData( eSkillEfficacy.POISON_NUM ) > 0 ) {
				if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.RES_POISON)) {
					m_calc.DamageCalcImm (unit, -(unit.skillManeger.GetSkillAddData (eSkillEfficacy.POISON_NUM) * unit.skillManeger.GetSkillAddData (eSkillEfficacy.RES_POISON) / TORCH_HIT_ID) );
				} else {
					m_calc.DamageCalcImm (unit, -unit.skillManeger.GetSkillAddData (eSkillEfficacy.POISON_NUM) );
				}
			}
		}

		// While MINIMUM or BERSERK is active commandLock is released on every frame; in the frame
		// where the remaining frames reach 1 or less, the blocks further down run after this and
		// set it back to true, together with AtkOrderClear.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.MINIMUM)) {
			unit.commandLock = false;
		}

		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.BERSERK)) {
			unit.commandLock = false;
		}

		// When an HP_UP buff is on its last frame (1 or fewer remaining), life above lifeMax is
		// cut back to lifeMax, so the buffed surplus does not outlast the buff.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.HP_UP_N)) {
			if(unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.HP_UP_N) <= 1) {
				if(unit.life > unit.lifeMax)
					unit.life = unit.lifeMax;
			}
		}

		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.HP_UP_P)) {
			if(unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.HP_UP_P) <= 1) {
				if(unit.life > unit.lifeMax)
					unit.life = unit.lifeMax;
			}
		}
		
		// When COUNT_DOWN runs out the unit damages itself: its own index is looked up by matching
		// id, damage is set to the COUNT_DOWN value, leastParam to 100, and DamageCalc runs with
		// hit 11 and 5 as its third argument on the one-entry list.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.COUNT_DOWN)) {
			if ( unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.COUNT_DOWN) <= 1 ) {
				m_ailment_count_list.Clear();
				
				for ( int i = 0; i < m_calc.unitLength; i++ )
				{
					BattleUnitInfo ailmentUnit = m_calc.GetUnitInfo( i );
					
					// The loop stops at the first match; if no unit matches, the list passed to
					// DamageCalc is empty.
					if ( unit.id == ailmentUnit.id )
					{
						m_ailment_count_list.Add(i);
						break;
					}
				}
				unit.damage = unit.skillManeger.GetSkillAddData( eSkillEfficacy.COUNT_DOWN );
				unit.leastParam = TORCH_HIT_ID;
				m_calc.DamageCalc( unit, 11, 5, m_ailment_count_list, 0, true );
			}
		}

		// Runs after the release above in the same call, so at the end of MINIMUM commandLock is
		// left true and the attack order is cleared.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.MINIMUM)) {
			if ( unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.MINIMUM) <= 1 ) {
				m_calc.AtkOrderClear ();
				unit.commandLock = true;
			}
		}

		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.BERSERK)) {
			if ( unit.skillManeger.GetSkillAddRestFrm( eSkillEfficacy.BERSERK) <= 1 ) {
				m_calc.AtkOrderClear ();
				unit.commandLock = true;
			}
		}

		// HIDING is removed as soon as the unit's hidingFlag is off.
		if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.HIDING)) {
			if (!unit.hidingFlag) {
				unit.skillManeger.SetSkillClear (eSkillEfficacy.HIDING);
			}
		}
		
	}
	
	
	//--条件発動スキルの検索
	void	SkillSelect(int i, PlayerDataInfo info)
	{
		// Zeroes every slot except LVLUP_COST and LVLUP_CHARGE, then fills m_param from the skill
		// in slot i (0 to 4) at that slot's level. A notuse value of 1 returns with m_param
		// zeroed, and an i outside 0 to 4 leaves it zeroed as well.
		for (int j = 0; j < m_param.Length; j++)
		{
			if (j == (int)EPassType.LVLUP_COST || j == (int)EPassType.LVLUP_CHARGE)
				continue;
			m_param [j] = 0;
		}
		// The five cases read identical columns and differ only in which skill id, level and
		// notuse field of PlayerDataInfo they use.
		switch (i) {
		case 0:
			if (info.skill0_notuse == 1)
				return;
			// EFF_LEVEL_A and EFF_LEVEL_B come from GetEffParam at the slot's level and hold
			// packed values that readers split with ToString("d8") into two four-digit halves.
			m_param [(int)EPassType.CON_TYPE] = ParamCommon.GetSkill(info.skill0_id ).GetParam(3);
			m_param [(int)EPassType.CON_TERM] = ParamCommon.GetSkill (info.skill0_id).GetParam (4);
			m_param [(int)EPassType.EFF_TARGET] = ParamCommon.GetSkill(info.skill0_id ).GetParam(5);
			m_param [(int)EPassType.EFF_TERM] = ParamCommon.GetSkill (info.skill0_id).GetParam (6);
			m_param [(int)EPassType.EFF_TYPE_A] = ParamCommon.GetSkill(info.skill0_id ).GetEffType(0);
			m_param [(int)EPassType.EFF_LEVEL_A] = ParamCommon.GetSkill(info.skill0_id ).GetEffParam(0, info.skill0_lv);
			m_param [(int)EPassType.EFF_TYPE_B] = ParamCommon.GetSkill(info.skill0_id ).GetEffType(1);
			m_param [(int)EPassType.EFF_LEVEL_B] = ParamCommon.GetSkill(info.skill0_id ).GetEffParam(1, info.skill0_lv);
			// Columns 214 and 213 give the keys that CON_TYPE 18 passes to the level-up cost and
			// charge tables.
			m_param [(int)EPassType.LVLUP_COST] = ParamCommon.GetSkill (info.skill0_id).GetParam (214);
			m_param [(int)EPassType.LVLUP_CHARGE] = ParamCommon.GetSkill (info.skill0_id).GetParam (213);
			// Columns 7 and 8 feed the extra-target rules in SkillEfficacyCalc and the eventEffect
			// argument of types 106 and 107.
			m_param [(int)EPassType.EFF_ADD_TARGET] = ParamCommon.GetSkill (info.skill0_id).GetParam (7);
			m_param [(int)EPassType.EFF_ADD_TERM] = ParamCommon.GetSkill (info.skill0_id).GetParam (8);
			break;
		case 1:
			if (info.skill1_notuse == 1)
				return;
			m_param [(int)EPassType.CON_TYPE] = ParamCommon.GetSkill(info.skill1_id ).GetParam(3);
			m_param [(int)EPassType.CON_TERM] = ParamCommon.GetSkill (info.skill1_id).GetParam (4);
			m_param [(int)EPassType.EFF_TARGET] = ParamCommon.GetSkill(info.skill1_id ).GetParam(5);
			m_param [(int)EPassType.EFF_TERM] = ParamCommon.GetSkill (info.skill1_id).GetParam (6);
			m_param [(int)EPassType.EFF_TYPE_A] = ParamCommon.GetSkill(info.skill1_id ).GetEffType(0);
			m_param [(int)EPassType.EFF_LEVEL_A] = ParamCommon.GetSkill(info.skill1_id ).GetEffParam(0, info.skill1_lv);
			m_param [(int)EPassType.EFF_TYPE_B] = ParamCommon.GetSkill(info.skill1_id ).GetEffType(1);
			m_param [(int)EPassType.EFF_LEVEL_B] = ParamCommon.GetSkill(info.skill1_id ).GetEffParam(1, info.skill1_lv);
			m_param [(int)EPassType.LVLUP_COST] = ParamCommon.GetSkill (info.skill1_id).GetParam (214);
			m_param [(int)EPassType.LVLUP_CHARGE] = ParamCommon.GetSkill (info.skill1_id).GetParam (213);
			m_param [(int)EPassType.EFF_ADD_TARGET] = ParamCommon.GetSkill (info.skill1_id).GetParam (7);
			m_param [(int)EPassType.EFF_ADD_TERM] = ParamCommon.GetSkill (info.skill1_id).GetParam (8);
			break;
		case 2:
			if (info.skill2_notuse == 1)
				return;
			m_param [(int)EPassType.CON_TYPE] = ParamCommon.GetSkill(info.skill2_id ).GetParam(3);
			m_param [(int)EPassType.CON_TERM] = ParamCommon.GetSkill (info.skill2_id).GetParam (4);
			m_param [(int)EPassType.EFF_TARGET] = ParamCommon.GetSkill(info.skill2_id ).GetParam(5);
			m_param [(int)EPassType.EFF_TERM] = ParamCommon.GetSkill (info.skill2_id).GetParam (6);
			m_param [(int)EPassType.EFF_TYPE_A] = ParamCommon.GetSkill(info.skill2_id ).GetEffType(0);
			m_param [(int)EPassType.EFF_LEVEL_A] = ParamCommon.GetSkill(info.skill2_id ).GetEffParam(0, info.skill2_lv);
			m_param [(int)EPassType.EFF_TYPE_B] = ParamCommon.GetSkill(info.skill2_id ).GetEffType(1);
			m_param [(int)EPassType.EFF_LEVEL_B] = ParamCommon.GetSkill(info.skill2_id ).GetEffParam(1, info.skill2_lv);
			m_param [(int)EPassType.LVLUP_COST] = ParamCommon.GetSkill (info.skill2_id).GetParam (214);
			m_param [(int)EPassType.LVLUP_CHARGE] = ParamCommon.GetSkill (info.skill2_id).GetParam (213);
			m_param [(int)EPassType.EFF_ADD_TARGET] = ParamCommon.GetSkill (info.skill2_id).GetParam (7);
			m_param [(int)EPassType.EFF_ADD_TERM] = ParamCommon.GetSkill (info.skill2_id).GetParam (8);
			break;
		case 3:
			if (info.skill3_notuse == 1)
				return;
			m_param [(int)EPassType.CON_TYPE] = ParamCommon.GetSkill(info.skill3_id ).GetParam(3);
			m_param [(int)EPassType.CON_TERM] = ParamCommon.GetSkill (info.skill3_id).GetParam (4);
			m_param [(int)EPassType.EFF_TARGET] = ParamCommon.GetSkill(info.skill3_id ).GetParam(5);
			m_param [(int)EPassType.EFF_TERM] = ParamCommon.GetSkill (info.skill3_id).GetParam (6);
			m_param [(int)EPassType.EFF_TYPE_A] = ParamCommon.GetSkill(info.skill3_id ).GetEffType(0);
			m_param [(int)EPassType.EFF_LEVEL_A] = ParamCommon.GetSkill(info.skill3_id ).GetEffParam(0, info.skill3_lv);
			m_param [(int)EPassType.EFF_TYPE_B] = ParamCommon.GetSkill(info.skill3_id ).GetEffType(1);
			m_param [(int)EPassType.EFF_LEVEL_B] = ParamCommon.GetSkill(info.skill3_id ).GetEffParam(1, info.skill3_lv);
			m_param [(int)EPassType.LVLUP_COST] = ParamCommon.GetSkill (info.skill3_id).GetParam (214);
			m_param [(int)EPassType.LVLUP_CHARGE] = ParamCommon.GetSkill (info.skill3_id).GetParam (213);
			m_param [(int)EPassType.EFF_ADD_TARGET] = ParamCommon.GetSkill (info.skill3_id).GetParam (7);
			m_param [(int)EPassType.EFF_ADD_TERM] = ParamCommon.GetSkill (info.skill3_id).GetParam (8);
			break;
		case 4:
			if (info.skill4_notuse == 1)
				return;
			m_param [(int)EPassType.CON_TYPE] = ParamCommon.GetSkill(info.skill4_id ).GetParam(3);
			m_param [(int)EPassType.CON_TERM] = ParamCommon.GetSkill (info.skill4_id).GetParam (4);
			m_param [(int)EPassType.EFF_TARGET] = ParamCommon.GetSkill(info.skill4_id ).GetParam(5);
			m_param [(int)EPassType.EFF_TERM] = ParamCommon.GetSkill (info.skill4_id).GetParam (6);
			m_param [(int)EPassType.EFF_TYPE_A] = ParamCommon.GetSkill(info.skill4_id ).GetEffType(0);
			m_param [(int)EPassType.EFF_LEVEL_A] = ParamCommon.GetSkill(info.skill4_id ).GetEffParam(0, info.skill4_lv);
			m_param [(int)EPassType.EFF_TYPE_B] = ParamCommon.GetSkill(info.skill4_id ).GetEffType(1);
			m_param [(int)EPassType.EFF_LEVEL_B] = ParamCommon.GetSkill(info.skill4_id ).GetEffParam(1, info.skill4_lv);
			m_param [(int)EPassType.LVLUP_COST] = ParamCommon.GetSkill (info.skill4_id).GetParam (214);
			m_param [(int)EPassType.LVLUP_CHARGE] = ParamCommon.GetSkill (info.skill4_id).GetParam (213);
			m_param [(int)EPassType.EFF_ADD_TARGET] = ParamCommon.GetSkill (info.skill4_id).GetParam (7);
			m_param [(int)EPassType.EFF_ADD_TERM] = ParamCommon.GetSkill (info.skill4_id).GetParam (8);
			break;
		}
	}


	//--ボムドラ用の検索
	void	SkillSelectBom()
	{
		// Loads the player's bomdra skill at playerSkill_lv into the same slots SkillSelect uses.
		// It does not zero m_param first and leaves LVLUP_COST, LVLUP_CHARGE, EFF_ADD_TARGET and
		// EFF_ADD_TERM holding whatever was last loaded.
		BattleDataInfo bomdra = m_calc.btlDataInfo;

		m_param [(int)EPassType.CON_TYPE] = ParamCommon.GetSkill(bomdra.playerSkill_id ).GetParam(3);
		m_param [(int)EPassType.CON_TERM] = ParamCommon.GetSkill (bomdra.playerSkill_id).GetParam (4);
		m_param [(int)EPassType.EFF_TARGET] = ParamCommon.GetSkill(bomdra.playerSkill_id ).GetParam(5);
		m_param [(int)EPassType.EFF_TERM] = ParamCommon.GetSkill (bomdra.playerSkill_id).GetParam (6);
		m_param [(int)EPassType.EFF_TYPE_A] = ParamCommon.GetSkill(bomdra.playerSkill_id ).GetEffType(0);
		m_param [(int)EPassType.EFF_LEVEL_A] = ParamCommon.GetSkill(bomdra.playerSkill_id ).GetEffParam(0, bomdra.playerSkill_lv);
		m_param [(int)EPassType.EFF_TYPE_B] = ParamCommon.GetSkill(bomdra.playerSkill_id ).GetEffType(1);
		m_param [(int)EPassType.EFF_LEVEL_B] = ParamCommon.GetSkill(bomdra.playerSkill_id ).GetEffParam(1, bomdra.playerSkill_lv);
		
	}

	//レーンの圏内チェック
	bool	SkillRaneCheck( BattleUnitInfo unit, BattleUnitInfo unit2 )
	{
		// Decides whether unit2 is within unit's lane reach. A BOSS unit with no opponent reaches
		// every lane, and a BOSS with an opponent reaches the lane of that opponent; a BOSS unit2
		// is reachable from anywhere; otherwise both rane values must match.
		bool result;
		if (unit.kind == EWeaponKind.BOSS)
		{
			if (unit.vsId == -1)
				result = true;
			else 
			{
				if (m_calc.GetUnitInfo (unit.vsId).rane == unit2.rane) {
					result = true;
				} else {
					result = false;
				}
			}
		} 
		else if (unit2.kind == EWeaponKind.BOSS) 
		{
			result = true;
		} else 
		{
			if (unit.rane == unit2.rane) {
				result = true;
			} else {
				result = false;
			}
		}
		
		return result;
	}
	
	//--発動条件検索(条件を満たしていたらtrue);
	bool	SkillPremise(int i, int unitNo)
	{
		// Tests whether slot i's trigger holds in this call, leaving m_immFlag true for a
		// motion-first activation or false for an immediate one. Many cases change state while
		// testing, advancing counters, setting latches, writing premise or paying torch cost, so
		// the method should be called once per slot per frame.
		BattleUnitInfo unit = m_calc.GetUnitInfo( unitNo );
		PlayerDataInfo info = m_calc.GetPlayerData( unitNo );

		// Every path starts from false, and every false return leaves it false; only cases that
		// return true set it otherwise.
		m_immFlag = false;
		m_comType = (int)m_param[(int)EPassType.CON_TYPE ];

		// During a dFlag call only CON_TYPE 4 is evaluated. Otherwise a unit that has not sortied
		// (goFlag false) can only reach CON_TYPE 1, 45 or 46, and 45 then still requires goFlag,
		// so only 1 and 46 can pass for it.
		if (m_dFlag) {					//数えが０の時は、if文で省かないで、メイン攻撃時以外省くようにする。
			if (m_param [(int)EPassType.CON_TYPE] != 4) {
				return false;
			}
		} else {
			if (!unit.goFlag) {
				if (m_param [(int)EPassType.CON_TYPE] != 1 && m_param [(int)EPassType.CON_TYPE] != 45 && m_param [(int)EPassType.CON_TYPE] != 46) {			//出撃或いは、一度死んでいる場合はいけない設定です
					return false;
				}
			}
		}
		// Most cases share one pattern: with CON_TERM 0 the trigger passes outright, otherwise a
		// roll of RandNextInt(100) + 1 must be at most CON_TERM, so CON_TERM 30 passes on rolls of
		// 30 or less. Cases that also use CON_TERM as a threshold or period say so below.
		switch ( m_param[(int)EPassType.CON_TYPE ] )
		{
			// 発動しない
		case  0: m_immFlag = false; break;
			// 無条件で発動する
		case  1: 
				// CON_TYPE 1 has no goFlag check, so it is evaluated for units that have not
				// sortied as well.
				if (m_param [(int)EPassType.CON_TERM] != 0) {
					int ransu = MathUtil.RandNextInt (100) + 1;
					if (ransu <= m_param [(int)EPassType.CON_TERM]) {
						m_immFlag = false;
						return true;
					}
				} else {
					m_immFlag = false;
					return true;
				}
				break;
			
			// 特定条件が整っていれば発動する(開始時)
			//出撃時に一回のみ
		case 45: 
				// Passes on every tested call while the unit is sortied; there is no latch in this
				// case.
				if (unit.goFlag) {
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						int ransu = MathUtil.RandNextInt (100) + 1;
						if (ransu <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = false;
							return true;
						}
					} else {
						m_immFlag = false;
						return true;
					}
				}
			break;
			// 特定条件が整っていれば発動する(出撃時のみ)
		case 56: 
				
				// Passes only on the call where goFlag has just turned on and oldGoFlag is still
				// false.
				if (unit.goFlag && !unit.oldGoFlag) {
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						int ransu = MathUtil.RandNextInt (100) + 1;
						if (ransu <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = false;
							return true;
						}
					} else {
						m_immFlag = false;
						return true;
					}
				}
			break;
			// 特定条件が整っていれば発動する(自分を除く同レーンの全ユニットのいずれかが出撃時)
		case 51: 
				// Scans same-side, same-lane units other than this one; the first that has just
				// sortied gets a roll, and a failed roll lets the scan go on to the next one.
				for (int j = 0; j < m_calc.unitLength; j++) 
				{
					BattleUnitInfo units = m_calc.GetUnitInfo (j);
					if (unit == units)
						continue;
					
					if (unit.side == units.side && unit.rane == units.rane) {
						if (units.goFlag && !units.oldGoFlag) {
							if (m_param [(int)EPassType.CON_TERM] != 0) {
								int ransu = MathUtil.RandNextInt (100) + 1;
								if (ransu <= m_param [(int)EPassType.CON_TERM]) {
									m_immFlag = false;
									return true;
								}
							} else {
								m_immFlag = false;
								return true;
							}
						}
					}
				}
				break;
			//特定条件が整っていれば発動する(死亡時開始)
		case 46: 
				// Passes while goFlag is false, with no latch, so it can pass on every call in
				// which the slot is idle.
				if (!unit.goFlag) {
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						int ransu = MathUtil.RandNextInt (100) + 1;
						if (ransu <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = false;
							return true;
						}
					} else {
						m_immFlag = false;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(出撃時以降ずっと)
		case  2: 
				// Counts frames, 3 per call with gameSpeedUpFlag, and passes each time the count
				// reaches CON_TERM, then starts again from 0. Example: CON_TERM 300 passes every
				// 300 normal calls or every 100 sped-up calls.
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).time += 3;
				} else {
					unit.GetSkillStatus (i).time++; 
				}
				if ( unit.GetSkillStatus(i).time >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).time = 0;		// カウントリセット
					m_immFlag = true;
					return true;
				}
				break;
			
			// 特定条件が整っていれば発動する(HP閾値)
		case  3: 
				// Passes once when life falls to CON_TERM percent or less: 300 of 1000 is 30%, so
				// CON_TERM 30 passes. hpUnderFlag blocks repeats until HP is back above the
				// threshold or life is 0, either of which clears it.
				if ( unit.life > 0 && (float)unit.life / (float)unit.lifeMax * 100.0f <= (float)m_param[(int)EPassType.CON_TERM ] )
				{
					if (!unit.GetSkillStatus( i).hpUnderFlag)
					{
						m_immFlag = true;
						unit.GetSkillStatus( i).hpUnderFlag = true;
						return true;
					}
				}
				else
				{
					unit.GetSkillStatus( i).hpUnderFlag = false;
				}
				break;
		// No latch: while life is at least CON_TERM percent, the slot passes on every call in
		// which it is tested.
		case 44 :
				//特定条件が整っていれば発動する
				if ( unit.life > 0 && (float)unit.life / (float)unit.lifeMax * 100.0f >= (float)m_param[(int)EPassType.CON_TERM ] )
				{
					m_immFlag = true;
					return true;
				}
				break;
		// Same test as CON_TYPE 3 but without hpUnderFlag, so it keeps passing while HP stays at
		// or below CON_TERM percent.
		case 47 :
				//特定条件が整っていれば発動する(一度状態になったらずっと)
				if ( unit.life > 0 && (float)unit.life / (float)unit.lifeMax * 100.0f <= (float)m_param[(int)EPassType.CON_TERM ] )
				{
					m_immFlag = true;
					return true;
				}
				break;
			
			// 特定条件が整っていれば発動する(パッシブ発動)
		case  4: 
				// Outside dFlag calls this case always fails.
				if (m_dFlag) {
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = true;
							return true;
						}
					} else {
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(撃破時)
		case  5: 
				// premise records how many kills were gained since oldKillNum, e.g. killNum 5
				// against oldKillNum 3 gives 2; it is stored even when the roll then fails.
				if ( unit.killNum != unit.oldKillNum )
				{
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						unit.GetSkillNow (i).premise = unit.killNum - unit.oldKillNum;
						if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = true;
							return true;
						}
					} else {
						unit.GetSkillNow (i).premise = unit.killNum - unit.oldKillNum;
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			//帝国の攻撃を受けた時に発動
		case  6: 
				// Passes while the unit's amiFlag is set, subject to the usual roll.
				if ( unit.amiFlag )
				{
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = true;
							return true;
						}
					} else {
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(帝国兵の攻撃時)
		case  7: 
				// Passes while imperialAtkFlag is set, subject to the usual roll.
				if ( unit.imperialAtkFlag )
				{
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = true;
							return true;
						}
					} else {
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(味方の死亡時)
		case  14: 
				// Same-side units count if they are within SkillRaneCheck reach, have life 0 or
				// less and are in DEATH_START2, or if their skillInDeath equals this unit's lane.
				// Units with skillInDeathFlag set are skipped.
				bool hitFlag = false;
				//特定レーンのときの
				for ( int j = 0; j < m_calc.unitLength; j++ )
				{
					BattleUnitInfo result = m_calc.GetUnitInfo( j );

					if (unit == result)
						continue;
					
					if (result.skillInDeathFlag) 
						continue;

					// && binds tighter than ||, so this reads (same side and the dead-in-reach
					// test) or (same side and skillInDeath equal to this unit's rane).
					if ( unit.side == result.side &&	//味方で、
					    (SkillRaneCheck(unit,result) == true &&//レーン圏内で、
					    result.life <= 0 && //死んでいて、
				    	(result.tateStep == BattleMotion.EMotionStep.DEATH_START2)) ||//死んでいる状態だならば、(対象が全体のとき、すでに死亡している必要がある)
					     (unit.side == result.side &&	//(自分が死んだとき)
					     unit.rane == result.skillInDeath)	
					   )
					{
						// premise grows by one for every match, rolled or not, and is never
						// reduced here; the slot passes if any match's roll succeeded.
						if (m_param [(int)EPassType.CON_TERM] != 0) {
							unit.GetSkillNow (i).premise++;
							if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
								m_immFlag = true;
								hitFlag = true;
							} 
						} else {
							unit.GetSkillNow (i).premise++;
							m_immFlag = true;
							hitFlag = true;
						}
					}
				}
				if (hitFlag) {
					return  true;
				}
				break;

		// Same as CON_TYPE 14 without the lane test: any same-side unit that is dead and in
		// DEATH_START2, or whose skillInDeath is not eBattleRane.NUM, counts. Units with id -1 are
		// skipped.
		case 15: 
				// hitFlag was declared in case 14; all sections of a C# switch share one scope, so
				// this case and cases 19 to 22 assign it without declaring it.
				hitFlag = false;
				//全員
				for ( int j = 0; j < m_calc.unitLength; j++ )
				{
					BattleUnitInfo result = m_calc.GetUnitInfo( j );

					if (result.id == -1)
						continue;
					if (unit == result)
						continue;
					if (result.skillInDeathFlag) 
						continue;

					if ( unit.side == result.side &&	//(自分、または、相手が死亡した時、その時、全体発動の設定が bomsmガン の場合は、死亡しているキャラクタ全て )
						
					    (result.life <= 0 && //死んでいて、
				    	(result.tateStep == BattleMotion.EMotionStep.DEATH_START2))||//死んでいる状態だならば、 (対象が全体のとき、すでに死亡している必要がある)
					     (	unit.side == result.side 	//(自分が死んだとき)
					     	&& result.skillInDeath != eBattleRane.NUM)	
					   )
					{
						if (m_param [(int)EPassType.CON_TERM] != 0) {
							unit.GetSkillNow (i).premise++;
							if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
								m_immFlag = true;
								hitFlag = true;
							} 
						} else {
							unit.GetSkillNow (i).premise++;
							m_immFlag = true;
							hitFlag = true;
						}
					}
				}
				if (hitFlag) {
					return  true;
				}
				break;
			
			// 特定条件が整っていれば発動する(レーンに敵がいない時)
		case  16: 
				// Passes once when the opposing side has no sortied member in this lane
				// (GetSallyMemberNum returns 0). laneFreeFlag is cleared when an opponent appears,
				// so a later empty lane can pass again; a failed roll leaves the flag clear, so
				// the roll is repeated every call while the lane stays empty.
				if ( unit.side == eTeamSide.SIDE_A )
				{
					if (m_calc.GetSallyMemberNum(eTeamSide.SIDE_B, unit.rane) == 0)
					{
						if (!unit.GetSkillStatus (i).laneFreeFlag) {
							if (m_param [(int)EPassType.CON_TERM] != 0) {
								if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
									m_immFlag = true;
									unit.GetSkillStatus (i).laneFreeFlag = true;
									return true;
								}
							} else {
								m_immFlag = true;
								unit.GetSkillStatus (i).laneFreeFlag = true;
								return true;
							}
						}
					}
					else
					{
						unit.GetSkillStatus( i).laneFreeFlag = false;
					}
				}
				else 
				{
					if (m_calc.GetSallyMemberNum(eTeamSide.SIDE_A, unit.rane) == 0)
					{
						if (!unit.GetSkillStatus( i).laneFreeFlag)
						{
							if (m_param [(int)EPassType.CON_TERM] != 0) {
								if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
									m_immFlag = true;
									unit.GetSkillStatus( i).laneFreeFlag = true;
									return true;
								}
							} else {
								m_immFlag = true;
								unit.GetSkillStatus( i).laneFreeFlag = true;
								return true;
							}
						}
					}
					else
					{
						unit.GetSkillStatus( i).laneFreeFlag = false;
					}
				}
				break;

		// Never passes from a unit slot; BomdraExec is where CON_TYPE 17 is acted on.
		case 17:	//弾状況
				break;
		case 18:	//カルマゲージの溜まり
			// Passes when this slot has been requested (pushSkillNo equals i) and the cost can be
			// paid. The request moves to pushSkillNoSave, which SkillEfficacyCalc uses to pick the
			// slot, and pushSkillNo is cleared even when payment fails.
			if (unit.pushSkillNo == i) {
				unit.pushSkillNoSave = unit.pushSkillNo;
				unit.pushSkillNo = -1;

				// cost and charge are percentages looked up from the level-up tables with the keys
				// SkillSelect stored and the slot's own level.
				int cost = 0;
				int charge = 0;
				if (i == 0) {
					cost = ComUser.GetSkillLevelUpDataCostPerTbl ((int)m_param [(int)EPassType.LVLUP_COST], info.skill0_lv);		//コストアップ
					charge = ComUser.GetSkillLevelUpDataChargeTimePerTbl ((int)m_param [(int)EPassType.LVLUP_CHARGE], info.skill0_lv);		//リチャージ
				} else if (i == 1) {
					cost = ComUser.GetSkillLevelUpDataCostPerTbl ((int)m_param [(int)EPassType.LVLUP_COST], info.skill1_lv);		//コストアップ
					charge = ComUser.GetSkillLevelUpDataChargeTimePerTbl ((int)m_param [(int)EPassType.LVLUP_CHARGE], info.skill1_lv);		//リチャージ
				} else if (i == 2) {
					cost = ComUser.GetSkillLevelUpDataCostPerTbl ((int)m_param [(int)EPassType.LVLUP_COST], info.skill2_lv);		//コストアップ
					charge = ComUser.GetSkillLevelUpDataChargeTimePerTbl ((int)m_param [(int)EPassType.LVLUP_CHARGE], info.skill2_lv);		//リチャージ
				} else if (i == 3) {
					cost = ComUser.GetSkillLevelUpDataCostPerTbl ((int)m_param [(int)EPassType.LVLUP_COST], info.skill3_lv);		//コストアップ
					charge = ComUser.GetSkillLevelUpDataChargeTimePerTbl ((int)m_param [(int)EPassType.LVLUP_CHARGE], info.skill3_lv);		//リチャージ
				} else if (i == 4) {
					cost = ComUser.GetSkillLevelUpDataCostPerTbl ((int)m_param [(int)EPassType.LVLUP_COST], info.skill4_lv);		//コストアップ
					charge = ComUser.GetSkillLevelUpDataChargeTimePerTbl ((int)m_param [(int)EPassType.LVLUP_CHARGE], info.skill4_lv);		//リチャージ
				}

				// The table cost is scaled by CON_TERM percent: CON_TERM 150 and a table cost of
				// 40 give 60, and CON_TERM 100 leaves it unchanged.
				cost = (int)(m_param [(int)EPassType.CON_TERM ] * cost / 100f);		//100%のときは、そのまま

				// SKILL_COST_DOWN takes a further percentage off: with 25, a cost of 60 becomes 60
				// × 75 / 100 = 45.
				if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.SKILL_COST_DOWN)) {
					cost = cost * (TORCH_HIT_ID - unit.skillManeger.GetSkillAddData (eSkillEfficacy.SKILL_COST_DOWN)) / TORCH_HIT_ID;
				}
				// Arena side B pays from its own pool through TorchCostSub_e. On success the gauge
				// restarts with skillTimeMax = 300 × charge / 100, so charge 80 gives 240.
				if (m_calc.arenaFlag && unit.side == eTeamSide.SIDE_B) {
					if (m_calc.TorchCostSub_e (cost)) {
						unit.skillTime = 0;		//ゲージをリセット
						unit.skillTimeMax = 300 * charge / 100f;
						m_immFlag = true;
						return  true;
					}
				} else {
					if (m_calc.TorchCostSub (cost)) {
						unit.skillTime = 0;		//ゲージをリセット
						unit.skillTimeMax = 300 * charge / 100f;
						m_immFlag = true;
						return  true;
					}
				}

			}
				break;

			// 特定条件が整っていれば発動する(同レーンの味方HP閾値)
		case  19: 
				// Passes once when any sortied same-side, same-lane ally is at or below CON_TERM
				// percent HP; allyHpUnderFlag is not cleared in this method, so later dips do not
				// pass again.
				hitFlag = false;
				for ( int j = 0; j < m_calc.unitLength; j++ )
				{
					BattleUnitInfo result = m_calc.GetUnitInfo( j );

					if (unit == result)
						continue;
					
					if ( unit.side == result.side &&
			        		unit.rane == result.rane &&
					     result.goFlag &&
					     (float)result.life / (float)result.lifeMax * 100.0f <= (float)m_param[(int)EPassType.CON_TERM ] )
					{
						hitFlag = true;
					}
				}
				if (hitFlag)
				{
					if (!unit.GetSkillStatus( i).allyHpUnderFlag)
					{
						unit.GetSkillStatus( i).allyHpUnderFlag = true;
						m_immFlag = true;
						return true;
					}
				}

				
				break;
			
			// 特定条件が整っていれば発動する(同レーンの敵HP閾値)
		case  20: 
				// Mirror of case 19 for sortied opposing units in the same lane, latched by
				// enemyHpUnderFlag, which this method also never clears.
				hitFlag = false;
				for ( int j = 0; j < m_calc.unitLength; j++ )
				{
					BattleUnitInfo result = m_calc.GetUnitInfo( j );

					if (unit == result)
						continue;
					
					if ( unit.side != result.side &&
					     unit.rane == result.rane &&
					     result.goFlag &&
					     (float)result.life / (float)result.lifeMax * 100.0f <= (float)m_param[(int)EPassType.CON_TERM ] )
					{
						hitFlag = true;
					}
				}
				if (hitFlag)
				{
					if (!unit.GetSkillStatus( i).enemyHpUnderFlag)
					{
						unit.GetSkillStatus( i).enemyHpUnderFlag = true;
						m_immFlag = true;
						return true;
					}
				}

				
				break;
			
			// 特定条件が整っていれば発動する(レーン担当相手のHP閾値)
		case  21: 
				// Only the current opponent (index vsId) or the previous one (index oldVsId) is
				// tested against the HP threshold; targetHpUnderFlag makes the slot pass once.
				hitFlag = false;
				for ( int j = 0; j < m_calc.unitLength; j++ )
				{
					BattleUnitInfo result = m_calc.GetUnitInfo( j );

					if (unit == result)
						continue;
					
					if ( unit.vsId == j )		//相手が敵ならば
					{
						if ((float)result.life / (float)result.lifeMax * 100.0f <= (float)m_param[(int)EPassType.CON_TERM ] ) {
							hitFlag = true;
						}
					} 
					else if ( unit.oldVsId == j &&	//相手が味方ならば
					     (float)result.life / (float)result.lifeMax * 100.0f <= (float)m_param[(int)EPassType.CON_TERM ] )
					{
						hitFlag = true;
					}
				}
				if (hitFlag)
				{
					if (!unit.GetSkillStatus( i).targetHpUnderFlag)
					{
						unit.GetSkillStatus( i).targetHpUnderFlag = true;
						m_immFlag = true;
						return true;
					}
				}

				
				break;

			// 特定条件が整っていれば発動する(同レーンの味方攻撃型状態異常)
		case  22: 
				// Passes once when a sortied same-lane ally carries STAN, SLOW, POISON,
				// POISON_NUM, MINIMUM or ZOMBIE; allyAttributeFlag is the latch.
				hitFlag = false;
				for ( int j = 0; j < m_calc.unitLength; j++ )
				{
					BattleUnitInfo result = m_calc.GetUnitInfo( j );

					if (unit == result)
						continue;
					
					if ( unit.side == result.side &&
			        		unit.rane == result.rane &&
					    result.goFlag &&
					    (result.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||
					    result.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW ) ||
					    result.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON ) ||
						result.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON_NUM ) ||
					    result.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MINIMUM ) ||
					    result.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ZOMBIE )) )
					{
						hitFlag = true;
					}
				}
				if (hitFlag)
				{
					if (!unit.GetSkillStatus( i).allyAttributeFlag)
					{
						unit.GetSkillStatus( i).allyAttributeFlag = true;
						m_immFlag = true;
						return true;
					}
				}

				
				break;
			
			// 特定条件が整っていれば発動する(撤退移行)
		case  23: 
				// Passes with an immediate activation whenever the unit is in its ESC phase.
				if ( unit.tatePhase == BattleMotion.EBattlePhase.ESC )
				{
					m_immFlag = false;
					return true;
				}
				break;
			
			// 特定条件が整っていれば発動する(撤退ユニットの全スキル)
		case  24: 
				// Passes with an immediate activation while the unit has not sortied; with dFlag
				// off, the earlier goFlag gate rejects CON_TYPE 24 for such units before this case
				// is reached.
				if ( unit.goFlag == false )
				{
					m_immFlag = false;
					return true;
				}
				break;
			
			// 特定条件が整っていれば発動する(20秒ごと)
		case 25: 
				// Every CON_TERM frames the counter resets and an 80 percent roll decides; a
				// failed roll waits for the next full period. Cases 26, 27, 28 and 35 repeat this
				// with 60, 40, 20 and 10 percent.
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).time_80 += 3;
				} else {
					unit.GetSkillStatus (i).time_80++; 
				}
				if ( unit.GetSkillStatus(i).time_80 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).time_80 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 80) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(15秒ごと)
		case 26: 
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).time_60 += 3;
				} else {
					unit.GetSkillStatus (i).time_60++; 
				}
				if ( unit.GetSkillStatus(i).time_60 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).time_60 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 60) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(10秒ごと)
		case 27: 
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).time_40 += 3;
				} else {
					unit.GetSkillStatus (i).time_40++; 
				}
				if ( unit.GetSkillStatus(i).time_40 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).time_40 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 40) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			
			// 特定条件が整っていれば発動する(7.5秒ごと)
		case 28: 
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).time_20 += 3;
				} else {
					unit.GetSkillStatus (i).time_20++; 
				}
				if ( unit.GetSkillStatus(i).time_20 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).time_20 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 20) {
						m_immFlag = true;
						return true;
					}
				}
				break;

		// Like CON_TYPE 45: passes while sortied, with an immediate activation.
		case 29:
				if (unit.goFlag) {
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = false;
							return true;
						}
					} else {
						m_immFlag = false;
						return true;
					}
				}
				break;



				//特定条件が整っていれば発動する(対象変化時間5秒ごと)
			case 30: 
				// Counts only while the unit has an opponent and resets whenever vsId is -1, so it
				// passes after CON_TERM frames of continuous facing and then starts again. Cases
				// 31 to 34 and 36 add fixed 80, 60, 40, 20 and 10 percent rolls.
				if (unit.vsId == -1) {
					unit.GetSkillStatus (i).vs_time_100 = 0;
				} else {
					if (m_calc.gameSpeedUpFlag) {
						unit.GetSkillStatus (i).vs_time_100 += 3;
					} else {
						unit.GetSkillStatus (i).vs_time_100++; 
					}
					if ( unit.GetSkillStatus(i).vs_time_100 >= m_param[(int)EPassType.CON_TERM ] )
					{
						unit.GetSkillStatus(i).vs_time_100 = 0;		// カウントリセット
						m_immFlag = true;
						return true;
					}
					break;
				}
			break;

			// 特定条件が整っていれば発動する(対象変化時間4秒ごと)
		case 31: 
			if (unit.vsId == -1) {
				unit.GetSkillStatus (i).vs_time_80 = 0;
			} else {
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).vs_time_80 += 3;
				} else {
					unit.GetSkillStatus (i).vs_time_80++; 
				}
				if ( unit.GetSkillStatus(i).vs_time_80 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).vs_time_80 = 0;		// カウントリセット

					if (MathUtil.RandNextInt (100) + 1 <= 80) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			}
			break;

			// 特定条件が整っていれば発動する(対象変化時間3秒ごと)
		case 32: 
			if (unit.vsId == -1) {
				unit.GetSkillStatus (i).vs_time_60 = 0;
			} else {
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).vs_time_60 += 3;
				} else {
					unit.GetSkillStatus (i).vs_time_60++; 
				}
				if ( unit.GetSkillStatus(i).vs_time_60 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).vs_time_60 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 60) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			}
			break;

			// 特定条件が整っていれば発動する(対象変化時間2秒ごと)
		case 33: 
			if (unit.vsId == -1) {
				unit.GetSkillStatus (i).vs_time_40 = 0;
			} else {
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).vs_time_40 += 3;
				} else {
					unit.GetSkillStatus (i).vs_time_40++; 
				}
				if ( unit.GetSkillStatus(i).vs_time_40 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).vs_time_40 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 40) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			}
			break;

			// 特定条件が整っていれば発動する(対象変化時間1.5秒ごと)
		case 34: 
			if (unit.vsId == -1) {
				unit.GetSkillStatus (i).vs_time_20 = 0;
			} else {
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).vs_time_20 += 3;
				} else {
					unit.GetSkillStatus (i).vs_time_20++; 
				}
				if ( unit.GetSkillStatus(i).vs_time_20 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).vs_time_20 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 20) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			}
			break;
			// 特定条件が整っていれば発動する(2.5秒ごと)
		case 35: 
			if (m_calc.gameSpeedUpFlag) {
				unit.GetSkillStatus (i).time_10 += 3;
			} else {
				unit.GetSkillStatus (i).time_10++; 
			}
			if ( unit.GetSkillStatus(i).time_10 >= m_param[(int)EPassType.CON_TERM ] )
			{
				unit.GetSkillStatus(i).time_10 = 0;		// カウントリセット
				if (MathUtil.RandNextInt (100) + 1 <= 10) {
					m_immFlag = true;
					return true;
				}
			}
			break;

			// 特定条件が整っていれば発動する(対象変化時間0.5秒ごと)
		case 36: 
			if (unit.vsId == -1) {
				unit.GetSkillStatus (i).vs_time_10 = 0;
			} else {
				if (m_calc.gameSpeedUpFlag) {
					unit.GetSkillStatus (i).vs_time_10 += 3;
				} else {
					unit.GetSkillStatus (i).vs_time_10++; 
				}
				if ( unit.GetSkillStatus(i).vs_time_10 >= m_param[(int)EPassType.CON_TERM ] )
				{
					unit.GetSkillStatus(i).vs_time_10 = 0;		// カウントリセット
					if (MathUtil.RandNextInt (100) + 1 <= 10) {
						m_immFlag = true;
						return true;
					}
				}
				break;
			}
			break;

		// Passes with an immediate activation when any other sortied unit, on either side, has
		// character parameter 2 equal to CON_TERM.
		case 37: //編成にある味方全員が、レア度の場合に発動(直で使う)
			for ( int j = 0; j < m_calc.unitLength; j++ )
			{
				BattleUnitInfo result = m_calc.GetUnitInfo( j );
				
				if (unit == result)
					continue;
				
				if (result.goFlag) {
					int rarity = ParamCommon.GetCharaFromCharaId (result.charId).GetParam (2);

					if (rarity == m_param [(int)EPassType.CON_TERM]) {
						m_immFlag = false;
						return true;
					}
				}
				
			}
			break;
		case 38:	//属性条件による効果発動

				// After a kill this frame, passes if any unit in killUnit has an elemental value
				// equal to CON_TERM; killunit.id selects the player data to read.
				if ( unit.killNum != unit.oldKillNum )
				{
					for (int j = 0; j < unit.killUnit.Count; j++) {
						BattleUnitInfo killunit = m_calc.GetUnitInfo (unit.killUnit [j]);
						if (m_calc.GetPlayerData (killunit.id).elemental == m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = true;
							return true;
						}
					}
				}

			break;
		case 39:	//皇帝指定用



				// Side A watches imperial 0 and every other side watches imperial 1. HP is a whole
				// percent, e.g. 450 of 1000 gives 45, which is below CON_TERM 50; hpTorchFlag
				// makes the slot pass once until the percent is back at CON_TERM or above.
				if( unit.side == eTeamSide.SIDE_A )
				{
					int hp = m_calc.GetImperialHp (0) * TORCH_HIT_ID / m_calc.GetImperialMaxHp(0);
					if (hp < m_param [(int)EPassType.CON_TERM]) {
						if (unit.GetSkillStatus (i).hpTorchFlag == false) {
							m_immFlag = true;
							unit.GetSkillStatus (i).hpTorchFlag = true;
							return true;
						}
					} else {
						unit.GetSkillStatus (i).hpTorchFlag = false;
					}

				}
				else 
				{
					int hp = m_calc.GetImperialHp (1) * TORCH_HIT_ID / m_calc.GetImperialMaxHp(1);
					if (hp < m_param [(int)EPassType.CON_TERM]) {
						if (unit.GetSkillStatus (i).hpTorchFlag == false) {
							m_immFlag = true;
							unit.GetSkillStatus (i).hpTorchFlag = true;
							return true;
						}
					} else {
						unit.GetSkillStatus (i).hpTorchFlag = false;
					}

				}
				break;
		case 40:	//ダメージを与えたとき（攻撃パワーが変わっていたら攻撃させる。
			// Passes after the unit lands a hit (hitFlag) or while slot 1, 2 or 3 has
			// nAtkChangeFlag2 set. With a non-zero CON_TERM, a passing roll while one of those
			// flags is set also runs DamageCalc with hit 11 and the unit's damageType before
			// returning.
			if (unit.hitFlag || unit.GetSkillStatus (1).nAtkChangeFlag2 
					|| unit.GetSkillStatus (2).nAtkChangeFlag2 || unit.GetSkillStatus (3).nAtkChangeFlag2  
				)
			{
				if (m_param [(int)EPassType.CON_TERM] != 0) {
					if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
						if (unit.GetSkillStatus (1).nAtkChangeFlag2 || unit.GetSkillStatus (2).nAtkChangeFlag2 
							|| unit.GetSkillStatus (3).nAtkChangeFlag2  
						) {
							m_calc.DamageCalc (unit, 11, unit.damageType, null, 0, true);		//弱体状態を適応させる。
						}
						m_immFlag = true;
						return true;
					}
				} else {
					m_immFlag = true;
					return true;
				}
			}
			break;
		case 41:	//待機中
				// During ATK_START or ATK_WAIT the roll is made once per slot (nAtkChangeRand); a
				// pass sets nAtkChangeFlag and still returns false. The slot itself passes, as an
				// immediate activation, in any call where nAtkChangeFlag2 is set.
				if (unit.tateStep == BattleMotion.EMotionStep.ATK_START ||
				    unit.tateStep == BattleMotion.EMotionStep.ATK_WAIT)
				{
					if (unit.GetSkillStatus (i).nAtkChangeFlag == false && unit.GetSkillStatus (i).nAtkChangeRand == false) {
						if (m_param [(int)EPassType.CON_TERM] != 0) {
							int result = MathUtil.RandNextInt (100) + 1;
							unit.GetSkillStatus (i).nAtkChangeRand = true;//中継する（2の攻撃の事)
							if (result <= m_param [(int)EPassType.CON_TERM]) {
								unit.GetSkillStatus (i).nAtkChangeFlag = true;
								return false;
							}

						} else {
							unit.GetSkillStatus (i).nAtkChangeFlag = true;
							return false;
						}
					}
		 		} 

				if (unit.GetSkillStatus (i).nAtkChangeFlag2) {

					m_immFlag = false;
					return true;
				}
				break;
				
	case 52:
				// Passes once when the unit itself carries any of the listed ailments or stat
				// downs; stateFlag clears once none of them remain.
				if (unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.POISON) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.POISON_NUM) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.STAN) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.SLOW) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.MINIMUM) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.BERSERK) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.ZOMBIE) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.ATK_DOWN_N) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.ATK_DOWN_P) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.DEF_DOWN_N) ||
					unit.skillManeger.SearchReceiveDataEff (eSkillEfficacy.DEF_DOWN_P)) {

					if (unit.GetSkillStatus (i).stateFlag == false) {
						m_immFlag = true;
						unit.GetSkillStatus (i).stateFlag = true;
						return true;
					}
				} else {
					unit.GetSkillStatus (i).stateFlag = false;
				}
			break;

		case 48:			//味方が発動したら、自分も発動する。
			// Passes when a sortied same-side, same-lane unit has skillStartFlag set.
			for ( int j = 0; j < m_calc.unitLength; j++ )
			{
				BattleUnitInfo result = m_calc.GetUnitInfo( j );
				
				if (unit == result)
					continue;

				if ( unit.side == result.side &&
				    unit.rane == result.rane &&
				    result.goFlag && 
				    result.skillStartFlag) 
				{
					m_immFlag = true;
					return true;
				}
			}
			break;
		case 49:		//タゲリンク
			// Passes when the unit's current opponent has skillStartFlag set.
			for ( int j = 0; j < m_calc.unitLength; j++ )
			{
				BattleUnitInfo result = m_calc.GetUnitInfo( j );
				
				if (unit == result)
					continue;

				if ( unit.vsId == j &&	//ターゲットが、
				     result.skillStartFlag //新しいスキル開始フラグだったら
				    )  
				{
					m_immFlag = true;
					return true;
				}
			}
			break;
		case 50:	//味方攻撃開始　＋　コンボスキル
			// Passes when a sortied unit on the other side within SkillRaneCheck reach has
			// skillStartFlag set.
			for ( int j = 0; j < m_calc.unitLength; j++ )
			{
				BattleUnitInfo result = m_calc.GetUnitInfo( j );
				
				if (unit == result)
					continue;
				
				if ( unit.side != result.side &&
			        	SkillRaneCheck(unit,result) &&
				    		result.goFlag && 
				    		result.skillStartFlag) 
				{
					m_immFlag = true;
					return true;
				}
			}
			break;
		case 53:	//味方が撃破行動したとき(パッシブ必須条件	
			// Passes, subject to the usual roll, when a sortied same-side, same-lane ally gained a
			// kill this frame.
			for ( int j = 0; j < m_calc.unitLength; j++ )
			{
				BattleUnitInfo result = m_calc.GetUnitInfo( j );
				
				if (unit == result)
					continue;
				
				if ( unit.side == result.side &&
				    unit.rane == result.rane &&
				    result.goFlag && 
				    result.killNum != result.oldKillNum) 
				{
					if (m_param [(int)EPassType.CON_TERM] != 0) {
						if (MathUtil.RandNextInt (100) + 1 <= m_param [(int)EPassType.CON_TERM]) {
							m_immFlag = true;
							return true;
						}
					} else {
						m_immFlag = true;
						return true;
					}
				}
			}
			break;
		

		case 54://フィールド発動
			// Passes with an immediate activation while sortied on the field numbered CON_TERM;
			// case 55 passes on every other field.
			if( unit.goFlag && ComBattle.FieldNo == m_param[(int)EPassType.CON_TERM])
			{
				m_immFlag = false;
				return true;
			}
			break;
		case 55://それ以外のフィールドで発動
			if( unit.goFlag &&  ComBattle.FieldNo != m_param[(int)EPassType.CON_TERM])
			{
				m_immFlag = false;
				return true;
			}
			break;

		}
	

		// Reached by every case that did not return true, including CON_TYPE 0 and values with no
		// case.
		return false;
	}
	


	void	SkillTarget_THIS( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		// Adds the caster's own index with no -1 entry before it.
		unit.GetSkillNow(skillNo).target.Add(unitNo);
	}
	
	int	SkillTarget_NEAR_ALLY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		// Adds the index GetNearUnitNum returns unless it is -1, and returns that index either
		// way.
		int rtn = m_calc.GetNearUnitNum(unit);
		if ( rtn != -1 )
		{
			unit.GetSkillNow(skillNo).target.Add(rtn);
		}
		return rtn;
	}

	void	SkillTarget_NEAR_ENEMY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		// Adds the current opponent; with none, an imperial caster gets TORCH_HIT_ID instead, and
		// any other caster gets nothing.
		if ( unit.vsId != -1 )
		{
			unit.GetSkillNow(skillNo).target.Add(unit.vsId);
		}
		else if ( unit.imperial )
		{
			// TORCH_HIT_ID stands in the list where a unit index would be.
			unit.GetSkillNow(skillNo).target.Add(TORCH_HIT_ID);
		}
	}

	int SkillTarget_RANGE_ALLY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		// Table row 1 is used when the caster has no charId.
		int charData = 1;
		if (unit.charId >= 0)
			charData = ParamCommon.GetCharaFromCharaId (unit.charId).GetParam (2);

//		取得可能射程+調整射程
		int magRange = m_calc.GetPlayerData(unitNo).atkRange + unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_UP);
		// Each sortied same-side unit in SkillRaneCheck reach is added, after a -1 entry, if it is
		// the caster or its x distance is below EFF_TERM + the caster's reachOffset + magRange.
		// Example: EFF_TERM 100, reachOffset 20 and atkRange 150 with no RANGE_UP accept distances
		// under 270. magRange is returned so callers can store EFF_TERM + magRange.
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );

			if (unit.side == result.side && SkillRaneCheck (unit, result) && result.goFlag) {
				if (unit.id == result.id || Math.Abs (unit.x - result.x) < m_param [(int)EPassType.EFF_TERM] + BattleDefine.S_MONSTER_DATA [charData].reachOffset + magRange) {
					unit.GetSkillNow (skillNo).target.Add (-1);
					unit.GetSkillNow (skillNo).target.Add (i);
				}
			}
		}	

		return magRange;
	}

	int SkillTarget_RANGE_ENEMY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
          //      取得可能射程+調整射程
		int magRange = m_calc.GetPlayerData(unitNo).atkRange + unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_UP);

		// The empty list is replaced by the search result; both range arguments are EFF_TERM +
		// magRange, so units and the imperial share one reach.
		List<int> list = new List<int>();
		list = SkillTargetRangeEnemy (unit, (int)(m_param [(int)EPassType.EFF_TERM] + magRange), (int)(m_param [(int)EPassType.EFF_TERM] + magRange));
		for (int i = 0; i < list.Count; i++)
		{
			unit.GetSkillNow(skillNo).target.Add (list [i]);
		}
		
		return magRange;
	}

	void SkillTarget_ALL_ALLY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		// Adds every sortied same-side unit within SkillRaneCheck reach, the caster included, each
		// after a -1 entry; the ALL_ENEMY version takes the other side.
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );
			
			if (unit.side == result.side && SkillRaneCheck (unit, result) && result.goFlag) 
			{
				unit.GetSkillNow (skillNo).target.Add (-1);
				unit.GetSkillNow (skillNo).target.Add (i);
			}
		}	
	}
	
	void SkillTarget_ALL_ENEMY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );
			
			if (unit.side != result.side && SkillRaneCheck (unit, result) && result.goFlag) 
			{
				unit.GetSkillNow (skillNo).target.Add (-1);
				unit.GetSkillNow (skillNo).target.Add (i);
			}
		}	
	}

	void SkillTarget_FIELD_ALL_ALLY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		// Field-wide versions: the same side filters as the lane versions without SkillRaneCheck,
		// so every sortied unit of that side qualifies.
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );
			
			if (unit.side == result.side && result.goFlag) 
			{
				unit.GetSkillNow (skillNo).target.Add (-1);
				unit.GetSkillNow (skillNo).target.Add (i);
			}
		}	
	}

	void SkillTarget_FIELD_ALL_ENEMY( int skillNo, BattleUnitInfo unit, int unitNo )
	{
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );
			
			if (unit.side != result.side && result.goFlag) 
			{
				unit.GetSkillNow (skillNo).target.Add (-1);
				unit.GetSkillNow (skillNo).target.Add (i);
			}
		}	
	}
	//範囲広さの設定を しキルのみゲット
	void	SkillTarget(int skillNo, int unitNo)
	{
		// Appends targets for the loaded EFF_TARGET to slot skillNo's list and records
		// skillRangeFlag and skillRange on the unit. Codes 26 to 37 combine two pickers, so their
		// lists can mix sides; SkillEfficacyCalc and SkillEfficacyStart_ split them by side for
		// each effect. Codes without a case add nothing.
		BattleUnitInfo unit = m_calc.GetUnitInfo( unitNo );
		
		switch ( m_param[(int)EPassType.EFF_TARGET ] )
		{
			// 対象なし
		case  0: break;
			
			// 自分
		case  1: 	SkillTarget_THIS(skillNo, unit, unitNo);
				break;
			
			// 一番近い自分のユニット
		case  2: 	unit.skillRange = SkillTarget_NEAR_ALLY(skillNo, unit, unitNo); 
				// skillRange was just set to the ally index returned by SkillTarget_NEAR_ALLY, -1
				// when there is none.
				unit.skillRangeFlag = eSkillTarget.NEAR_ALLY;
				break;
			
			// 一番近い敵のユニット
		case  3: 	SkillTarget_NEAR_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.NEAR_ENEMY;
				break;
			
			// 射程範囲自分レーン(自分射程固定)
			// 射程範囲自分レーン(同型武器全体補正：ユーザー側設定に常設)
		case  4:
				// skillRange becomes EFF_TERM + magRange, the same reach the search used.
				int range = SkillTarget_RANGE_ALLY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.RANGE_ALLY;
				unit.skillRange = (int)m_param[(int)EPassType.EFF_TERM ] + range;
				break;
			// 射程範囲敵レーン(自分射程固定)
			// 射程範囲敵(自分射程固定)
		case  5:
				int range2 = SkillTarget_RANGE_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.RANGE_ENEMY;
				unit.skillRange = (int)m_param[(int)EPassType.EFF_TERM ] + range2;
				break;

			
			// 射程範囲自分レーン・敵レーン(自分射程固定)
			//射程範囲敵味方(自分射程固定)
		case  6:
			int range3 = m_calc.GetPlayerData(unitNo).atkRange + unit.skillManeger.GetSkillAddData(eSkillEfficacy.RANGE_UP);
		// Unlike every other case, this replaces the slot's list with the result of
		// SkillTargetRangeBoth instead of appending to it.
		unit.GetSkillNow(skillNo).target = SkillTargetRangeBoth( unit, (int)(m_param[(int)EPassType.EFF_TERM ] + range3), (int)(m_param[(int)EPassType.EFF_TERM ] + range3));
				unit.skillRangeFlag = eSkillTarget.RANGE_BOTH;
				unit.skillRange = (int)m_param[(int)EPassType.EFF_TERM ] + range3;
				break;

			
			// 自分の全ユニット
		case  7: 	SkillTarget_ALL_ALLY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.ALL_ALLY;
				break;
			
			// 敵の全ユニット
		case  8: 	SkillTarget_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.ALL_ENEMY;
				break;
			// 自分の全ユニット(マップ全域)
		case  9: 	SkillTarget_FIELD_ALL_ALLY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.FIELD_ALL_ALLY;
				break;
			
			// 敵の全ユニット(マップ全域)
		case  10: 	SkillTarget_FIELD_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.FIELD_ALL_ENEMY;
				break;
			
		
			// 自分と一番近い敵ユニット
		case  26: 	SkillTarget_THIS(skillNo, unit, unitNo); 
				SkillTarget_NEAR_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.THIS_AND_NEAR_ENEMY;
				break;
			
			// 自分と射程範囲敵
			//自分と射程範囲敵（すべての可能射程で自分射程固定）
		case  27: 	SkillTarget_THIS(skillNo, unit, unitNo); 
				int magRange = SkillTarget_RANGE_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.THIS_AND_RANGE_ENEMY;
				unit.skillRange = (int)m_param[(int)EPassType.EFF_TERM ] + magRange;
				break;
			
			// 自分と敵の全ユニット
		case  28: 	SkillTarget_THIS(skillNo, unit, unitNo); 
				SkillTarget_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.THIS_AND_ALL_ENEMY;
				break;
			
			// 自分と敵の全ユニット(マップ全域)
		case  29: 	SkillTarget_THIS(skillNo, unit, unitNo); 
				SkillTarget_FIELD_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.THIS_AND_FIELD_ALL_ENEMY;
				break;
			
			// 一番近い自分のユニットと一番近い敵ユニット
		case  30: 	unit.skillRange = SkillTarget_NEAR_ALLY(skillNo, unit, unitNo); 
				SkillTarget_NEAR_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.NEAR_ALLY_AND_NEAR_ENEMY;
				break;
			
			// 一番近い自分のユニットと射程範囲敵
		case  31: 	unit.skillRange = SkillTarget_NEAR_ALLY(skillNo, unit, unitNo); 
				// skillRange holds the near-ally index set just above and skillRange2 the enemy
				// reach.
				int magRange2 = SkillTarget_RANGE_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.NEAR_ALLY_AND_RANGE_ENEMY;
				unit.skillRange2 = (int)m_param[(int)EPassType.EFF_TERM ] + magRange2;
				break;
			
			// 一番近い自分のユニットと敵の全ユニット
		case  32: 	SkillTarget_NEAR_ALLY(skillNo, unit, unitNo); 
				SkillTarget_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.NEAR_ALLY_AND_ALL_ENEMY;
				break;
			
			// 一番近い自分のユニットと敵の全ユニット(マップ全域)
		case  33: 	SkillTarget_NEAR_ALLY(skillNo, unit, unitNo);
				SkillTarget_FIELD_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.NEAR_ALLY_AND_FIELD_ALL_ENEMY;
				break;
			
			// 射程範囲自分と一番近い敵
		case  34: 	int magRange3 = SkillTarget_RANGE_ALLY(skillNo, unit, unitNo);
				SkillTarget_NEAR_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.RANGE_ALLY_AND_NEAR_ENEMY;
				unit.skillRange = (int)m_param[(int)EPassType.EFF_TERM ] + magRange3;
				break;
			
			// 射程範囲自分と射程範囲敵
		case  35: 	int magRange4 = SkillTarget_RANGE_ALLY(skillNo, unit, unitNo); 
				SkillTarget_RANGE_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.RANGE_ALLY_AND_RANGE_ENEMY;
				unit.skillRange = (int)m_param[(int)EPassType.EFF_TERM ] + magRange4;
				break;
			
			// 射程範囲自分と敵の全ユニット
		case  36: 	SkillTarget_RANGE_ALLY(skillNo, unit, unitNo); 
				SkillTarget_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.RANGE_ALLY_AND_ALL_ENEMY;
				break;
			
			// 射程範囲自分と敵の全ユニット(マップ全域)
		case  37: 	SkillTarget_RANGE_ALLY(skillNo, unit, unitNo); 
				SkillTarget_FIELD_ALL_ENEMY(skillNo, unit, unitNo); 
				unit.skillRangeFlag = eSkillTarget.RANGE_ALLY_AND_FIELD_ALL_ENEMY;
				break;
			
			// 対象のユニット(武器条件)
		case  11: 	if ( unit.vsId != -1 )
				{
					// Targets the opponent only if SkillTargetWeaponCheck accepts its weapon kind
					// under EFF_TERM.
					BattleUnitInfo vsUnit = m_calc.GetUnitInfo(unit.vsId);
					if ( SkillTargetWeaponCheck(vsUnit) == true )
					{
						unit.GetSkillNow(skillNo).target.Add(-1);
						unit.GetSkillNow(skillNo).target.Add(unit.vsId);
					}
				}
				break;
			
			// 対象のユニット(フィールドタイプ)
			// 対象のユニット(兵科タイプor汎用)
		case  22: 	if ( unit.vsId != -1 )
				{
					// Targets the opponent when its character parameter 2 equals EFF_TERM; case 23
					// also requires the opponent's corpsFlag to be non-zero.
					BattleUnitInfo vsUnit = m_calc.GetUnitInfo(unit.vsId);
					if ( SkillTargetTypeCheck(vsUnit, false) == true )
					{
						unit.GetSkillNow(skillNo).target.Add(-1);
						unit.GetSkillNow(skillNo).target.Add(unit.vsId);
					}
				}
				break;
			
			// 対象のユニット(兵科タイプ)
			// 対象のユニット(兵科タイプ職に限る汎用)
		case  23: 	if ( unit.vsId != -1 )
				{
					BattleUnitInfo vsUnit = m_calc.GetUnitInfo(unit.vsId);
					if ( SkillTargetTypeCheck(vsUnit, true) == true )
					{
						unit.GetSkillNow(skillNo).target.Add(-1);
						unit.GetSkillNow(skillNo).target.Add(unit.vsId);
					}
				}
				break;
			
			// 自分(武器条件)
			// 自分(兵科タイプor汎用)
		case 24: 	if ( SkillTargetTypeCheck(unit, false) == true )
				{
					// Targets the caster itself when its own character parameter 2 equals
					// EFF_TERM.
					unit.GetSkillNow(skillNo).target.Add(-1);
					unit.GetSkillNow(skillNo).target.Add(unitNo);
				}
				break;
			
			// 味方の全ユニット(フィールドタイプ)
			// 同レーンの全ユニット(兵科タイプor汎用)
		case  25: 	for ( int i = 0; i < m_calc.unitLength; i++ )
				{
					// Every sortied same-side unit on the field whose character parameter 2 equals
					// EFF_TERM, with no lane test.
					BattleUnitInfo result = m_calc.GetUnitInfo( i );
					
					if (unit.side == result.side && result.goFlag && SkillTargetTypeCheck (result, false)) 
					{
						unit.GetSkillNow (skillNo).target.Add (-1);
						unit.GetSkillNow (skillNo).target.Add (i);
					}
				}
				break;
			
			default:  break;
		}
	}


	//特定レーンの敵対象を配列にして
	public List<int>	SkillTargetRangeEnemy(BattleUnitInfo unit, int range, int range2)
	{
		// Builds a list of sortied opposing units within SkillRaneCheck reach whose reach-adjusted
		// x gap is below range, each after a -1 entry, then adds TORCH_HIT_ID if the imperial
		// position is within range2. reachOffset rows are chosen by character parameter 2, and the
		// caster's fixReach is included in the gap.
		List<int> targeteds = new List<int>();
		targeteds.Clear ();

		// charData is declared outside the loop, so a target with a negative charId takes the
		// value set for the previous target, or 1 if none was set.
		int charData = 1;//敵の周りの数値
		int magData = 1;//自分の周りの数値

		if (unit.charId >= 0)
			magData = ParamCommon.GetCharaFromCharaId (unit.charId).GetParam (2);
		
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );
			
			
			if ( unit.side != result.side &&
				SkillRaneCheck(unit,result) &&
				result.goFlag)
			{

				// Side 0 targets subtract the caster's offset and add the target's; other targets
				// do the reverse, so each side's reach is measured on its own facing.
				if (result.side == 0) //対象がプレイヤー側
				{
					if (result.charId >= 0)
						charData = ParamCommon.GetCharaFromCharaId (result.charId).GetParam (2);

					int flippedFixOffset =0;//リーチの補正(リーチ(ー)とかの時に入る)
					// With rangeSwitch set, 446 more is taken off the gap, letting a farther side
					// 0 target qualify.
					if (result.rangeSwitch) flippedFixOffset = 446;

					if( Math.Abs (unit.x - BattleDefine.S_MONSTER_DATA [magData].reachOffset- (result.x + BattleDefine.S_MONSTER_DATA [charData].reachOffset + unit.fixReach))-flippedFixOffset < range) // その場で発動する	 (- unit.fixReach)) 
					{	
						targeteds.Add (-1);
						targeteds.Add (i);
					}

				}
				else {			//対象が敵側
					if (result.charId >= 0)
						charData = ParamCommon.GetCharaFromCharaId (result.charId).GetParam (2);

					if( Math.Abs (unit.x + BattleDefine.S_MONSTER_DATA [magData].reachOffset- (result.x - BattleDefine.S_MONSTER_DATA [charData].reachOffset- unit.fixReach)) < range) // その場で発動する	 (- unit.fixReach)) 
					{	
						targeteds.Add (-1);
						targeteds.Add (i);
					}
				}
			}
		}	
		// A side 0 caster tests the point 270 short of field_max_width, and not at all in raid
		// battles; any other side tests the point x = 270.
		if ((int)unit.side == 0) { //皇帝１
			
			if (!m_calc.raidFlag) {
				if (Math.Abs (unit.x - (m_calc.field_max_width - 270)) < range2) { 
					targeteds.Add (-1);
					targeteds.Add (TORCH_HIT_ID);
				}
			}
		} else		//皇帝２
		{
			
			if (Math.Abs (unit.x - 270) < range2) { 
				
				targeteds.Add (-1);
				targeteds.Add (TORCH_HIT_ID);
			}
		}
		return targeteds;
	}

	//範囲(味方と敵)への対象検索
	public List<int>	SkillTargetRangeBoth(BattleUnitInfo unit, int range, int range2)
	{
		// Same as SkillTargetRangeEnemy without the side test, so units from both teams within
		// reach are included; side 0 matches get two -1 entries before their index, other matches
		// one.
		List<int> targeteds = new List<int>();
		targeteds.Clear ();

		int charData = 1;
		int magData = 1;

		if (unit.charId >= 0)
			magData =ParamCommon.GetCharaFromCharaId (unit.charId).GetParam (2);
		
		for ( int i = 0; i < m_calc.unitLength; i++ )
		{
			BattleUnitInfo result = m_calc.GetUnitInfo( i );
			
			
			if (SkillRaneCheck(unit,result) &&
				result.goFlag)
			{

				if (result.side == 0)
				{
					if (result.charId >= 0)
						charData = ParamCommon.GetCharaFromCharaId (result.charId).GetParam (2);



					int flippedFixOffset =0;//リーチの補正(リーチ(ー)とかの時に入る)
					if (result.rangeSwitch) flippedFixOffset = 446;

					if( Math.Abs (unit.x - BattleDefine.S_MONSTER_DATA [magData].reachOffset- (result.x + BattleDefine.S_MONSTER_DATA [charData].reachOffset + unit.fixReach))-flippedFixOffset < range) // その場で発動する	 (- unit.fixReach)) 
					{	
						targeteds.Add (-1);
						targeteds.Add (-1);
						targeteds.Add (i);
					}

				}
				else {
					if (result.charId >= 0)
						charData = ParamCommon.GetCharaFromCharaId (result.charId).GetParam (2);

					if( Math.Abs (unit.x + BattleDefine.S_MONSTER_DATA [magData].reachOffset- (result.x - BattleDefine.S_MONSTER_DATA [charData].reachOffset- unit.fixReach)) < range) // その場で発動する	 (- unit.fixReach)) 
					{	
						targeteds.Add (-1);
						targeteds.Add (i);
					}
				}
			}
		}	
		// The imperial test depends only on the caster's side, as in SkillTargetRangeEnemy.
		if ((int)unit.side == 0) { //皇帝１
			
			if (!m_calc.raidFlag) {		//レイドに対する効果
				if (Math.Abs (unit.x - (m_calc.field_max_width - 270)) < range2) { 
					targeteds.Add (-1);
					targeteds.Add (TORCH_HIT_ID);
				}
			}
		} else		//皇帝２
		{
			
			if (Math.Abs (unit.x - 270) < range2) { 
				
				targeteds.Add (-1);
				targeteds.Add (TORCH_HIT_ID);
			}
		}
		return targeteds;
	}

	//対象使用武器検索
	bool	SkillTargetWeaponCheck(BattleUnitInfo unit)
	{
		// EFF_TERM 1 to 6 require a matching weapon kind (1 means kind 0); -1, 0 and every other
		// value accept the unit.
		switch ( m_param[(int)EPassType.EFF_TERM ] )
		{
		case -1: break; // 対象全武器
		case  0: break;
		case  1: if ( (int)unit.kind == 0 ) { return true; } return false;
		case  2: if ( unit.kind == EWeaponKind.SWORD ) { return true; } return false; // 剣対象
		case  3: if ( unit.kind == EWeaponKind.SHIELD ) { return true; } return false; // 盾対象
		case  4: if ( unit.kind == EWeaponKind.BOW ) { return true; } return false; // 弓対象
		case  5: if ( unit.kind == EWeaponKind.CANE ) { return true; } return false; // 杖対象
		case  6: if ( unit.kind == EWeaponKind.HAMMER ) { return true; } return false; // ハンマー対象
		}
		return true;
	}
	
	//対象職種検索
	bool	SkillTargetTypeCheck(BattleUnitInfo unit, bool syoku)
	{
		// With syoku set, units whose corpsFlag is 0 are rejected before the parameter test.
		if (syoku) {
			if (m_calc.GetPlayerData (unit.id).corpsFlag == 0)
				return false;
		}
		// Character parameter 2 of the unit, or 1 when it has no charId, must equal EFF_TERM.
		int charData = -1;
		if (unit.charId != -1)
			charData = ParamCommon.GetCharaFromCharaId(unit.charId).GetParam(2);
		else
			charData = 1;
		if ( m_param[(int)EPassType.EFF_TERM ] == charData )
		{
			return true;
		}
		return false;
	}
	
	//---効果値による効果選択
	void	SkillEfficacySelect(int skillNo, int unitNo, bool bomflag)
	{
		// Chooses the motion type from effect A and moves the slot, or m_bomdraNow when bomflag is
		// set, to MOT or INVO_IMM. unit stays null on the bomdra path and is only read when
		// bomflag is false.
		BattleUnitInfo unit = null;
		if (!bomflag)
			 unit = m_calc.GetUnitInfo( unitNo );
		
		// 回復or攻撃
		for ( int j = 0; j < 2; j++ )
		{

			// A reference to the live target list, not a copy; this method only reads it.
			if (!bomflag)
				m_efficacy_select_list = unit.GetSkillNow (skillNo).target;
			else
				m_efficacy_select_list = m_bomdraNow.target;
			
			int effType = (int)m_param[(int)EPassType.EFF_TYPE_A + j ];

			// An empty list makes the motion NONE, and since both passes see the same list, effect
			// B sets it to NONE as well.
			if (m_efficacy_select_list.Count == 0) {
				//対象がなかった場合
				m_motionType = InvoSkill.EInvoSkillType.NONE;
				continue;
			}
			
			switch (effType) 
			{
			//回復のタイプ
			case  0: 
				// Only effect A (j == 0) sets the motion; effect B runs through the same switch
				// without changing anything.
				if (j == 0)
					m_motionType = InvoSkill.EInvoSkillType.NONE;	//モーション情報
				break;
			// The types grouped here give a DAMAGE motion; the next group and type 0 give NONE; a
			// type listed nowhere leaves m_motionType at the value from an earlier call.
			case 1:  	//攻撃力ダウン
			case 2:  	//飛ばし
			case 3:  	//ノックバック
			case 22: 	//麻痺付与
			case 24: 	//遅滞付与
			case 26: 	//毒付与
				
			case 59: 	//無敵付与
			case 60: 	//追撃不能付与
			case 62: 	//捨て身付与
			case 64: 	//暴走付与
			case 66: 	//即死付与
			case 69: 	//ゾンビ付与
			case 71: 	//特攻付与
			case 74:	//ノックバック付与
			case 79:	//攻撃力アップ付与
			case 80:	//防御力ダウン付与
			case 81:	//攻撃力ダウン付与
			case 82:	//防御力アップ付与
			case 84:	//猛毒付与
			case 90:	//HP割合ダメージ
			case 113:	//回復状態異常無効化
				if (j == 0)
					m_motionType = InvoSkill.EInvoSkillType.DAMAGE;	//モーション情報
				break;

			//攻撃系の魔法四種類
			case 4:  	//命中アップ
			// These types give a NONE motion when they are effect A.
			case 5:  	//回避アップ
			case 6:  	//攻撃力アップ
			case 7:  	//防御力アップ
			case 8:  	//移動速度アップ
			case 9:  	//移動速度ダウン
			case 10: 	//攻撃速度アップ
			case 11: 	//攻撃速度ダウン
			case 12:	//デバフ解除
			case 13: 	//バフ解除
			case 14: 	//皇帝の火炎封じ
			case 15: 	//皇帝の火力増減
			case 16: 	//レイドの火力増減
			case 17: 	//トーチ封じ
			case 18: 	//回復
			case 19:	//HP減量0付与
			case 20:	//回復減量付与
			case 21:	//状態異常解除
			case 23:	//麻痺付与(相手)
			case 25:	//遅滞付与
			case 27:	//毒付与
			case 28:	//遅滞付与(相手)
			case 53: 	//回復Mag
				
			case 44:	//MAX以下で発動する継続
			case 45:	//攻撃時全員に対して発動する
			case 46:	//対象に対して継続ダメージを与える
			case 48:	//対象に対して継続回復を与える
			case 49: 	//対象に対して若狭度を付与する
			case 50:	//HP減量0付与
			case 51:	//回復減量付与
			case 52:	//経戦力減量付与

			case 61: 	//無属性定値ダメージ
			case 63:	//滅び付与
			case 65:	//超滅び付与
			case 67:	//超即死付与
			case 68:	//超特攻付与
			case 70:	//超ゾンビ付与
			case 72: 	//割合特攻付与
				
			case 73:	//隠れ付与
			case 75:	//ドレイン付与
			case 76:	//速度減少無効化付与

			case 77:	//怯み無効化付与
			case 78:	//スリップダメージ無効化付与
				
			case 83:	//ワープ
			case 85:	//ヘイト高く
			case 86:	//ヘイト低く
			case 87:	//AI無効
			case 88:	//AI無効解除
			case 89:	//騎兵スリップ
			case 106:	//攻撃力上昇(条件指定)
			case 107:	//防御力上昇(条件指定)
				if (j == 0)
					m_motionType = InvoSkill.EInvoSkillType.NONE;	//モーション情報
				break;

			}
		}
		if (!bomflag) {
			// For side 0 units, or any unit in arena battles, SkillPremise's choice is replaced:
			// CON_TYPE 18 and slot 0 of a HAMMER unit go through MOT, everything else is applied
			// immediately. Other units keep the value SkillPremise chose.
			if ((int)unit.side == 0 || m_calc.arenaFlag) {	//プレイヤーもしくは、バトルフィールドでやられる場合
				if ( m_param[0] ==  18)	//条件がゲージたまり
					m_immFlag = true;
				else if (skillNo == 0 && unit.kind == EWeaponKind.HAMMER)
					m_immFlag = true;	//継続メインハンマー
				else
					m_immFlag = false;	//一時間遅い効果に変更
			}
			
			// The two checks that follow are exclusive, so the slot ends in exactly one of MOT or
			// INVO_IMM.
			if (m_immFlag) {
				unit.GetSkillNow (skillNo).motionType = m_motionType;	//モーション情報
				unit.GetSkillNow (skillNo).step = InvoSkill.EInvoSkillStep.MOT;
			}
			
			if ( m_immFlag == false )
			{
				unit.GetSkillNow(skillNo).step = InvoSkill.EInvoSkillStep.INVO_IMM;	//即時実行
			}
		} else {
			// The bomdra activation always goes to MOT, whatever its trigger decided.
			m_bomdraNow.motionType = m_motionType;
			m_bomdraNow.step = InvoSkill.EInvoSkillStep.MOT;
		}
	}
	
	/// <summary>
	/// Prepares preview damage for gauge-fired slots: for each selected slot it reloads m_param,
	/// filters the targets per effect and writes damage, leastParam and related flags onto the
	/// targets, or onto m_calc.imperialDamage for the imperial entry, scaled by premise. Because it
	/// calls SkillSelect, m_param afterwards holds the last slot it processed, if any.
	/// </summary>
	public void	SkillEfficacyCalc(BattleUnitInfo unit)
	{		
		for ( int i = 0; i < 5; i++ )
		{
			//myと同じでなければスルー
			if ( unit.pushSkillNoSave != i )//ゲージから発射されたスキルは、
			{
				if ( unit.pushSkillNoSave == -1 ) { //セーブできていない場合
					if ( unit.pushSkillNoSaveOld != i )  {		//一つ前のスキルもはじく。
						continue;	//スキルを入れ替えない場合
					} else {
						unit.pushSkillNoSaveOld = -1;
					}
				}  else { 
					continue;
				}
			} else {
				
				unit.pushSkillNoSave = -1;	//スキルはじく(カルマゲージから発射された場合だけ)
			}
			// Reloads m_param for the selected slot; the callers' loaded values are overwritten.
			SkillSelect(i, m_calc.GetPlayerData( unit.id ));

			
			// 回復or攻撃
			for ( int j = 0; j < 2; j++ )
			{
				// A copy per effect, so the side filtering below never shrinks the slot's own
				// list.
				m_efficacy_calc_list.Clear();
				
				for ( int k = 0; k < unit.GetSkillNow(i).target.Count; k++ )
				{
					m_efficacy_calc_list.Add( unit.GetSkillNow(i).target[k] );
				}
				
				int effType 		= (int)m_param[ (int)EPassType.EFF_TYPE_A + j ];
				// The packed level is zero-padded to eight digits and split in half: 12340050
				// gives effLevel1 1234 and effLevel2 50, and 50 alone gives 0 and 50.
				string	param = m_param[ (int)EPassType.EFF_LEVEL_A + j ].ToString( "d8" );
				int	effLevel1	= int.Parse( param.Substring( 0, 4 ) );
				int	effLevel2	= int.Parse( param.Substring( 4, 4 ) );
				
				//---追加対象を設定する
				if ( m_param[(int)EPassType.EFF_TARGET] == 26 ||
				    m_param[(int)EPassType.EFF_TARGET] == 27 ||
				    m_param[(int)EPassType.EFF_TARGET] == 28 ||
				    m_param[(int)EPassType.EFF_TARGET] == 29 ||
				    m_param[(int)EPassType.EFF_TARGET] == 30 ||
				    m_param[(int)EPassType.EFF_TARGET] == 31 ||
				    m_param[(int)EPassType.EFF_TARGET] == 32 ||
				    m_param[(int)EPassType.EFF_TARGET] == 33 ||
				    m_param[(int)EPassType.EFF_TARGET] == 34 ||
				    m_param[(int)EPassType.EFF_TARGET] == 35 ||
				    m_param[(int)EPassType.EFF_TARGET] == 36 ||
				    m_param[(int)EPassType.EFF_TARGET] == 37)
				{
					// For combined target codes 26 to 37, effect A (j 0) keeps only units on the
					// caster's side and effect B (j 1) only units on the other side; every -1
					// entry collapses into one leading -1, and TORCH_HIT_ID is kept once after it.
					List<int> targetPlus = new List<int>();
					bool targetFlag0 = false;
					bool targetFlag1 = false;
					for (int k = 0;k < m_efficacy_calc_list.Count;k++)
					{
						if ( m_efficacy_calc_list[k] == -1 ) {
							targetFlag0 = true;
						} else if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							targetFlag1 = true;
						} else {
							if (j == 0) {
								if ( unit.side == 0 ) {
									if ( m_calc.GetUnitInfo(m_efficacy_calc_list[k]).side == 0 ) {
										targetPlus.Add( m_efficacy_calc_list[k] );
									}
								} else {
									if ( m_calc.GetUnitInfo(m_efficacy_calc_list[k]).side == eTeamSide.SIDE_B ) {
										targetPlus.Add( m_efficacy_calc_list[k] );
									}
								}
							}
							if (j == 1) {
								if ( unit.side == 0 ) {
									if ( m_calc.GetUnitInfo(m_efficacy_calc_list[k]).side == eTeamSide.SIDE_B ) {
										targetPlus.Add( m_efficacy_calc_list[k] );
									}
								} else {
									if ( m_calc.GetUnitInfo(m_efficacy_calc_list[k]).side == 0 ) {
										targetPlus.Add( m_efficacy_calc_list[k] );
									}
								}
							}
						}
					}
					m_efficacy_calc_list.Clear();
					if (targetFlag0) {
						m_efficacy_calc_list.Add( -1 );
					}
					if (targetFlag1) {
						m_efficacy_calc_list.Add( TORCH_HIT_ID );
					}
					for (int k = 0; k < targetPlus.Count; k++)
					{
						m_efficacy_calc_list.Add( targetPlus[k] );
					}
					
				}
				
				for ( int k = 0; k < m_efficacy_calc_list.Count; k++ )
				{
					PlayerDataInfo	playerInfo = null;
					BattleUnitInfo	battleUnit = null;
					// Defaults to EFF_ADD_TERM for each target and may be raised by the support
					// bonus below.
					int				payeAddEffectLevel = (int)m_param[(int)EPassType.EFF_ADD_TERM ];	// 対象にのみ増える居効果
				 //-1ならcontinue
					if ( m_efficacy_calc_list[k] == -1 )
					{
						continue;
					}
					
					// The imperial entry has no player data, so playerInfo and battleUnit stay
					// null and all flag logic is skipped for it.
					if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {

					}
					else
					{
						
						playerInfo		= m_calc.GetPlayerData( m_efficacy_calc_list[k] );
						battleUnit	= m_calc.GetUnitInfo( m_efficacy_calc_list[k] );
						
						// Weapon parameter 11 is the class that EFF_ADD_TARGET codes 1 to 6 and 15
						// to 20 compare against.
						int weaponType = ParamCommon.GetWeapon( playerInfo.weaponId ).GetParam(11);
						int	corpsSta	= playerInfo.corpsFlag;
						int	type			= (int)battleUnit.kind;

						bool	flg					= false;	// 発動フラグ
						bool	self				= false;	// 自分かどうか
						bool regulationFlag = true;	//レギュレションOK

						// In arena battles with regulation 31 on, regulationFlag turns off the
						// code 1 branch only; the other branches ignore it.
						if (m_calc.arenaFlag) {
							if (m_calc.Regulation.GetRegData (31).m_flag) {
								regulationFlag = false;
							} else {
								regulationFlag = true;
							}
						} else {
							regulationFlag = true;
						}

						// normalAmpFlag suppresses the support bonus in arena battles when
						// regulation 26 is on or setting [1][1] is 0.
						bool normalAmpFlag = false;	//レギュレションor設定で倍率アップしない時。
						if (m_calc.arenaFlag && m_calc.Regulation.GetRegData (26).m_flag) {
							normalAmpFlag = true;
						}

						if (m_calc.arenaFlag && OtherSettingsData.m_SettingParams [1] [1] == 0) {
							normalAmpFlag = true;
						}

						
						// EFF_ADD_TARGET codes come in pairs: 1 to 6 mark the target with flg, and
						// 15 to 20 also set self, each for weapon class 1 to 6. Codes 1/15 to 4/18
						// also add a support bonus: num is capped at setting [15][1] and up = num
						// × rate / 100, so num 500 with rate 20 gives 100, added to EFF_ADD_TERM.
						if ( regulationFlag && m_param[(int)EPassType.EFF_ADD_TARGET ] == 1 && weaponType == 1 )
						{
							flg = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									// Side A reads the player's support data; other sides read
									// ComBattle.ArenaEnSupportPrm, whose entries 4 to 7 match the
									// four classes that get a bonus.
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsHuman).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [4];
								}

								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//上限以上は認めない。　旧：1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [9] [1] / TORCH_HIT_ID;

								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}
						// Same as code 1 but also marks the target as self, and it is not gated by
						// regulationFlag.
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 15 &&
						    weaponType == 1 )
						{
							flg = true;
							self = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsHuman).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [4];
								}

								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//上限以上は認めない。　旧：1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [9] [1] / TORCH_HIT_ID;

								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}


						// Class 2 uses the VsDragon support value, entry 5, and rate setting
						// [9][2].
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 2 &&
						    weaponType == 2 )
						{
							flg = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsDragon).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [5];
								}
								
								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//旧＞　1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [9] [2] / TORCH_HIT_ID;
								
								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							
							}
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 16 &&
						    weaponType == 2 )
						{
							flg = true;
							self = true;

							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsDragon).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [5];
								}
								
								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//旧＞　1000
									num = OtherSettingsData.m_SettingParams [15] [1];
							
								int up = num * OtherSettingsData.m_SettingParams [9] [2] / TORCH_HIT_ID;
								
								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}

						// Class 3 uses VsBeast, entry 6, and rate setting [10][0].
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 3 &&
						    weaponType == 3 )
						{
							flg = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsBeast).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [6];
								}
								
								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//旧＞　1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [10] [0] / TORCH_HIT_ID;
								
								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 17 &&
						    weaponType == 3 )
						{
							flg = true;
							self = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsBeast).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [6];
								}
								
								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//旧＞　1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [10] [0] / TORCH_HIT_ID;
								
								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}

						// Class 4 uses VsInsect, entry 7, and rate setting [10][1].
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 4 &&
						    weaponType == 4 )
						{
							flg = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsInsect).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [7];
								}
								
								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//旧＞　1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [10] [1] / TORCH_HIT_ID;
								
								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 18 &&
						    weaponType == 4 )
						{
							flg = true;
							self = true;
							if (!normalAmpFlag) {
								int num = 0;
								if (unit.side == eTeamSide.SIDE_A) {
									num = (int)ComUser.GetSupportData (ParamSupport.Type.VsInsect).m_Value;
								} else {
									num = ComBattle.ArenaEnSupportPrm [7];
								}
								
								if (num >= OtherSettingsData.m_SettingParams [15] [1])	//旧＞　1000
									num = OtherSettingsData.m_SettingParams [15] [1];

								int up = num * OtherSettingsData.m_SettingParams [10] [1] / TORCH_HIT_ID;
								
								payeAddEffectLevel = (int)m_param [(int)EPassType.EFF_ADD_TERM] + up;
							}
						}

						// Classes 5 and 6 set the flags without any bonus.
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 5 &&
						    weaponType == 5 )
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 19 &&
						    weaponType == 5 )
						{
							flg = true;
							self = true;
						}

						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 6 &&
						    weaponType == 6 )
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 20 &&
						    weaponType == 6 )
						{
							flg = true;
							self = true;
						}

						//対象が対象の場合
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 7 &&
						    corpsSta != 0 )
						{
							flg = true;
						}
						// Code 7 above and 21 here test corpsFlag; 21 also sets self.
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 21 &&
						    corpsSta != 0 )
						{
							flg = true;
							self = true;
						}

						// Codes 8 to 13 test ailments on the target (12 any DEF_DOWN, 13 any
						// ATK_DOWN, 11 any of the listed states); codes 22 to 27 test the same
						// states and also set self.
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 8 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) )
						{
							flg = true;
						}
						
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 9 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW ) )
						{
							flg = true;
						}
						
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 10 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON ) )
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 10 &&
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON_NUM ) )
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 11 &&
						    (battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON_NUM ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MINIMUM ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.BERSERK ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ZOMBIE )  ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_N ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_P ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_N ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_P ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_SPEED_DOWN )))
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 12 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_N ))
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 12 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_P ))
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 13 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_N ))
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 13 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_P ))
						{
							flg = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 22 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) )
						{
							flg = true;
							self = true;
						}
						
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 23 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW ) )
						{
							flg = true;
							self = true;
						}
						
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 24 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON ) )
						{
							flg = true;
							self = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 24 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON ) )
						{
							flg = true;
							self = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 25 &&
						    (battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON_NUM ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MINIMUM ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.BERSERK ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ZOMBIE )  ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_N ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_P ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_N ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_P ) ||
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_SPEED_DOWN )))
						{
							flg = true;
							self = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 26 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_N ))
						{
							flg = true;
							self = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 26 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEF_DOWN_P ))
						{
							flg = true;
							self = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 27 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_N ))
						{
							flg = true;
							self = true;
						}
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 27 &&
						    battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ATK_DOWN_P ))
						{
							flg = true;
							self = true;
						}
						//自分対象のみ
						if ( m_param[(int)EPassType.EFF_ADD_TARGET ] == 14  )
						{
							// Code 14 sets self without flg, so the target is treated as self but
							// gets no added level.
							self = true;
						}
						// flg decides whether the damage cases below add payeAddEffectLevel.
						if ( flg )
						{
							battleUnit.addDamageFlag = true;
						}
						else
						{
							battleUnit.addDamageFlag = false;
						}
						
						// self only has an effect on BOSS and ENEMY_03 targets, which get
						// nonDamageFlag and resTestFlag; every other target has both cleared.
						if (self) {
							if (battleUnit.kind == EWeaponKind.BOSS || battleUnit.kind == EWeaponKind.ENEMY_03) {
								battleUnit.nonDamageFlag = true;
								battleUnit.resTestFlag = true;
							}else {
								battleUnit.nonDamageFlag = false;
								battleUnit.resTestFlag = false;
							}
						} else {
							battleUnit.nonDamageFlag = false;
							battleUnit.resTestFlag = false;
						}
						
					}
					// A premise of 0 becomes 1 so the multiplication below does not wipe the
					// damage.
					if ( unit.GetSkillNow(i).premise == 0 )				//スキルを発動していない場合
					{
						unit.GetSkillNow(i).premise = 1;			//一回目はすべて効果がなくなってしまうので
					}
					// Harm is accumulated as negative values and healing as positive ones, then
					// multiplied by premise; starting from 0, type 1 with atk 200 and premise 3
					// leaves -600.
					switch ( effType )
					{
						// 攻撃系に固有な計算
					case  0: 
						break;
					// KillerAtkAmp is called with null for the imperial entry and with the target
					// otherwise, each time before unit.atk is read.
					case  1: 	//攻撃力ダウン
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
							m_calc.KillerAtkAmp(unit, null);

							m_calc.imperialDamage += -(unit.atk );
							m_calc.imperialDamage *= unit.GetSkillNow(i).premise;

						} else {
							
							// leastParam takes effLevel2, plus payeAddEffectLevel when flg marked
							// the target.
							m_calc.KillerAtkAmp(unit,battleUnit );

							//攻撃力を考慮した形のダメージノ値にする
							if (!battleUnit.addDamageFlag)
							{
								battleUnit.damage += -(unit.atk);
								battleUnit.leastParam = effLevel2;
							}
							else
							{
								battleUnit.damage += -(unit.atk);
								battleUnit.leastParam = effLevel2 + payeAddEffectLevel;
							}
							battleUnit.damage *= unit.GetSkillNow(i).premise;
							
						}
						break;
					// effLevel2 is added to atk: atk 200 and effLevel2 50 give -250, and flg adds
					// payeAddEffectLevel on top.
					case  2:	//飛ばし
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
							m_calc.KillerAtkAmp(unit, null);
							m_calc.imperialDamage += -(unit.atk );
							m_calc.imperialDamage *= unit.GetSkillNow(i).premise;

						} else {
							
							m_calc.KillerAtkAmp(unit,battleUnit );

							if (!battleUnit.addDamageFlag) {
								battleUnit.damage += -(unit.atk + effLevel2);
							}
							else {
								battleUnit.damage += -(unit.atk + effLevel2 + payeAddEffectLevel);
							}
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					// A percentage of atk: atk 200 and effLevel2 150 give -300; the imperial entry
					// still takes plain -atk.
					case  74:	//割合飛ばし
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
							m_calc.KillerAtkAmp(unit, null);
							m_calc.imperialDamage += -(unit.atk );
							m_calc.imperialDamage *= unit.GetSkillNow(i).premise;

						} else {
							
							m_calc.KillerAtkAmp(unit,battleUnit );
							if (!battleUnit.addDamageFlag) {
								battleUnit.damage += -(int)(unit.atk * (effLevel2 / 100f));
							}
							else {
								battleUnit.damage += -(int)(unit.atk * ((effLevel2 + payeAddEffectLevel) / 100f));
							}
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					// Healing is effLevel2 + RECOVER_UP_N + effLevel2 × RECOVER_UP_P / 100, so
					// 100, 10 and 20 give 130; the imperial entry gets nothing.
					case  18:	//回復攻撃
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
						} else 
						{
							battleUnit.damage += (int)(effLevel2 + unit.skillManeger.GetSkillAddData( eSkillEfficacy.RECOVER_UP_N ) + effLevel2 * (float)unit.skillManeger.GetSkillAddData( eSkillEfficacy.RECOVER_UP_P ) / 100.0f);
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					case  53:	//回復攻撃（Mag）
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
						} else 
						{
							// The base is magRec × effLevel2 / 100, then the same bonuses: magRec
							// 300, effLevel2 50 and RECOVER_UP_P 20 give 150 + 30 = 180.
							int result = (int)(unit.magRec * effLevel2 / 100.0f);
							battleUnit.damage += (int)(result + unit.skillManeger.GetSkillAddData( eSkillEfficacy.RECOVER_UP_N ) + result * (float)unit.skillManeger.GetSkillAddData( eSkillEfficacy.RECOVER_UP_P ) / 100.0f);
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
						//すべてのキャラにダメージを与える
					case 48:	//対象に対して継続回復を与える
						// The whole case is skipped for an imperial caster whose slot has CON_TYPE
						// 41.
						if (unit.imperial && m_param[0] == 41)
							break;		//皇帝の火力発動は相手が範囲外でもしちゃう。
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
						} else 
						{
							m_calc.KillerAtkAmp(unit, battleUnit);
							//攻撃力を考慮した形のダメージノ値にする
							if (!battleUnit.addDamageFlag)
							{
								battleUnit.damage += -(unit.atk);
								battleUnit.leastParam = effLevel2;
							}
							else
							{
								battleUnit.damage += -(unit.atk);
								battleUnit.leastParam = effLevel2 + payeAddEffectLevel;
							}
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					// Adds effLevel2 as a positive flat value, again skipped for an imperial
					// caster with CON_TYPE 41.
					case 59:	//無属性定値ダメージ
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {

						} else 
						{
							if (unit.imperial && m_param[0] == 41)
								break;		//皇帝の火力発動は相手が範囲外でもしちゃう
							battleUnit.damage += effLevel2;
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					case  61:	//回復
						break;
						
					// Uses the caster's life in place of atk, with leastParam set as in type 1.
					case  71:	//特攻が入る場合に
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
							m_calc.imperialDamage += -(unit.life );
							m_calc.imperialDamage *= unit.GetSkillNow(i).premise;

						} else {
							
							//addDamageFlag は上で設定していて、効果対象増加が当てはまっていたら旨くいく。
							//ダメージを０にして＋攻撃力とか引かといた後に＋効果値を行っています。
							if (!battleUnit.addDamageFlag)
							{
								battleUnit.damage += -(unit.life );
								battleUnit.leastParam = effLevel2;
							}
							else
							{
								battleUnit.damage += -(unit.life );
								battleUnit.leastParam = effLevel2 + payeAddEffectLevel;
							}
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
						
					case  72:	//割合特攻が入る場合に
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
						} else 
						{
							// Adds a positive life × effLevel2 / 100, unlike the negative values
							// of type 71.
							battleUnit.damage += (int)(unit.life * (effLevel2/ 100.0f));
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					case  90:	//HP割合ダメージ
						if ( m_efficacy_calc_list[k] == TORCH_HIT_ID ) {
							
							// For the imperial: life × effLevel2 / 100 × effLevel1, so 800, 10 and
							// 3 give -240. For units: -(800 × 10 / 100) = -80, with leastParam set
							// to effLevel1.
							m_calc.imperialDamage += -(unit.life * effLevel2 / TORCH_HIT_ID * effLevel1);
							m_calc.imperialDamage *= unit.GetSkillNow(i).premise;

						} else {
							
							if (!battleUnit.addDamageFlag)
							{
								battleUnit.damage += -(unit.life * effLevel2 / TORCH_HIT_ID);
								battleUnit.leastParam = effLevel1;
							}
							else
							{
								battleUnit.damage += -(unit.life * (effLevel2 + payeAddEffectLevel) / TORCH_HIT_ID);
								battleUnit.leastParam = effLevel1;
							}
							battleUnit.damage *= unit.GetSkillNow(i).premise;
						}
						break;
					}
				}
			}
		}
		
	}

	public void	SkillEfficacyCalcBom()
	{	
		// Runs only while the bomdra record is in MOT. It sets bomDamage to -effLevel2 for type 2
		// or +effLevel2 for type 18; when both effects write it, effect B's value remains.
		if (!(m_calc.Skill.bomdraNow.step == InvoSkill.EInvoSkillStep.MOT))
			return;
		SkillSelectBom ();
		// 回復or攻撃
		for ( int j = 0; j < 2; j++ )
		{	
			int effType 		= (int)m_param[ (int)EPassType.EFF_TYPE_A + j ];
			string	param = m_param[ (int)EPassType.EFF_LEVEL_A + j ].ToString( "d8" );
			// Only the low four digits of the packed level are used here.
			int	effLevel2	= int.Parse( param.Substring( 4, 4 ) );
			
			
			//---追加対象を設定する
			switch ( effType )
			{
				// 攻撃系に固有な計算
			case  0: 
				break;
			case  1: 	//攻撃力ダウン
				break;
			case  2:	//飛ばし
				m_calc.Skill.bomdraNow.bomDamage = -effLevel2;
				break;
			case  18:	//回復攻撃
				m_calc.Skill.bomdraNow.bomDamage = effLevel2;
				break;
			case  53:	//回復攻撃（Mag）(ボムドラで必要・・・？）使わない。
				break;
			case  48:
				break;
			}
			
		}
		
	}
	
	//--スキル効果の発動(即時発動の場合に使用)
	public void	SkillEfficacyStartImm(BattleUnitInfo unit)
	{
		// Applies INVO_IMM slots with hit 11, so each slot it processes is cleared at the end.
		SkillEfficacyStart_(unit, 11, InvoSkill.EInvoSkillStep.INVO_IMM );
	}

	//--スキル効果の発動
	public void	SkillEfficacyStart(BattleUnitInfo unit, int hit = 11)
	{
		// Applies INVO slots; a hit other than 11 leaves the slots in place after applying them.
		SkillEfficacyStart_(unit, hit, InvoSkill.EInvoSkillStep.INVO );
	}

	/// <summary>
	/// Applies every slot of the unit whose step equals step. syoki marks a main activation without
	/// gauge cost and makes buffs record the caster's id and slot; chara (slot 4) selects a
	/// different SetSkillData form. flg, specialFlag and nokFlag span all slots.
	/// </summary>
	void	SkillEfficacyStart_(BattleUnitInfo unit, int hit, InvoSkill.EInvoSkillStep step)
	{
		bool	flg = false;
		bool	specialFlag = false;
		bool	nokFlag = false;
		
		for ( int i = 0; i < 5; i++ )
		{
			bool syoki = false;
			bool chara = false;
			// Slots in any other step are left untouched.
			if ( unit.GetSkillNow(i).step != step )
			{
				continue;	//ステップが設定上のものでない場合はとばす
			}

			//フラグを初期化しながら、リメインめ
			if ( step == InvoSkill.EInvoSkillStep.INVO_IMM ) {
				// nAtkChangeFlag2 is cleared for each INVO_IMM slot run, ending the state that
				// lets CON_TYPE 40 and 41 pass.
				unit.GetSkillStatus (i).nAtkChangeFlag2 = false;
			}

			// Reloads this slot, since m_param may hold another slot's values from SkillExec's
			// loop.
			SkillSelect( i, m_calc.GetPlayerData( unit.id ) );
			// Unless CON_TYPE is 1, 44, 45, 46, 47, 54 or 55, slot 0 needs pushSkillNoSave -1: it
			// then becomes a syoki activation, pushSkillNoSave is set to 0 and SkillEfficacyCalc
			// prepares damage. If a gauge request is already saved, slot 0 is cleared and skipped.
			if (i == 0 ) {
				if (!(m_param [0] == 1 || m_param[0] == 45 || m_param[0] == 46 
					|| m_param[0] == 44 || m_param[0] == 47 || m_param[0] == 54 || m_param[0] == 55
				)) {	//開始時に発動するスキルはメカニズムから見えないようにする
					if (unit.pushSkillNoSave == -1) {		//カルマからの発動設定でない場合はメインアタックと判断して、コストを払っていない判定しちゃう
						syoki = true;
						unit.pushSkillNoSave = 0;		//スキルメイン設定を付与する
						// SkillEfficacyCalc reloads m_param, so afterwards it holds the last slot
						// that method processed, which is slot 0 unless pushSkillNoSaveOld named a
						// later slot.
						SkillEfficacyCalc (unit);
					} else {

						unit.ClearSkillNow (i);
						continue;
					}
				}
			}
			// Slot 4 always uses the chara form of SetSkillData.
			if ( i == 4 )
			{
				syoki = false;
				chara = true;
			}

			// Slots 1 to 3 whose CON_TYPE is not 18 count as syoki. Outside arena battles, side B
			// slots always run SkillEfficacyCalc; for the rest, slots outside the start-time list
			// run it only when the unit is not in its SKILL phase, keeping the previous request in
			// pushSkillNoSaveOld, and are cleared and skipped otherwise.
			if ( i == 1 ||
			    i == 2 ||
			    i == 3 )
			{
				syoki = false;
				if ( m_param[0] != 18 )
				{
					syoki = true;
					if (!m_calc.arenaFlag && unit.side == eTeamSide.SIDE_B) {
						unit.pushSkillNoSave = i;
						SkillEfficacyCalc (unit);
					} else if (!(m_param [0] == 1 || m_param [0] == 45 || m_param [0] == 46 
							|| m_param [0] == 44 || m_param [0] == 47 || m_param [0] == 54 || m_param [0] == 55
						)) {	//開始時に発動するスキルはメカニズムから見えないようにする
						if (unit.tatePhase != BattleMotion.EBattlePhase.SKILL) {
							//一つ前ののスキルを保持させて
							unit.pushSkillNoSaveOld = unit.pushSkillNoSave;
							unit.pushSkillNoSave = i;
							SkillEfficacyCalc (unit);
						} else {
							unit.ClearSkillNow (i);
							continue;
						}
					}
				}
			}
			
			// 回復or攻撃
			
			for ( int j = 0; j < 2; j++ )
			{
				// Copies the slot's targets again for each effect so the side filter below starts
				// from the full list.
				m_efficacy_start_list.Clear();
				
				for ( int k = 0; k < unit.GetSkillNow(i).target.Count; k++ )
				{
					m_efficacy_start_list.Add( unit.GetSkillNow(i).target[k] );
				}
				
				int effType 		= (int)m_param[ (int)EPassType.EFF_TYPE_A + j ];
				string	param = m_param[ (int)EPassType.EFF_LEVEL_A + j ].ToString( "d8" );
				int	effLevel1	= int.Parse( param.Substring( 0, 4 ) );
				int	effLevel2	= int.Parse( param.Substring( 4, 4 ) );
				// Passed as the fourth SetSkillData argument by types 106 and 107 only.
				int eventEffect = (int)m_param[(int)EPassType.EFF_ADD_TERM];
				
				// CON_TYPE 1 sets effLevel1 to 10000 for both effects.
				if (m_param[0] == 1) {		 //攻撃時のみ発動するスキルは、CPUレベルの移動系のエフェクトをすべて消す。素引さからず回復だとしても。
					effLevel1 = 10000;	//神聖性ダウンを除外した
				}



				// An imperial caster with CON_TYPE 41 sets specialFlag; nokFlag records that one
				// of its effects is type 1, 2 or 74. Both decide the extra DamageCalc after the
				// slot loop.
				if (unit.imperial && m_param[0] == 41) {
					specialFlag = true;
					if( (int)m_param[ (int)EPassType.EFF_TYPE_A + j ] == 1 || (int)m_param[ (int)EPassType.EFF_TYPE_A + j ] == 2 || (int)m_param[ (int)EPassType.EFF_TYPE_A + j ] == 74) {
						nokFlag = true;
					}
				}



				//---追加対象を設定する
				if ( m_param[(int)EPassType.EFF_TARGET] == 26 ||
				    m_param[(int)EPassType.EFF_TARGET] == 27 ||
				    m_param[(int)EPassType.EFF_TARGET] == 28 ||
				    m_param[(int)EPassType.EFF_TARGET] == 29 ||
				    m_param[(int)EPassType.EFF_TARGET] == 30 ||
				    m_param[(int)EPassType.EFF_TARGET] == 31 ||
				    m_param[(int)EPassType.EFF_TARGET] == 32 ||
				    m_param[(int)EPassType.EFF_TARGET] == 33 ||
				    m_param[(int)EPassType.EFF_TARGET] == 34 ||
				    m_param[(int)EPassType.EFF_TARGET] == 35 ||
				    m_param[(int)EPassType.EFF_TARGET] == 36 ||
				    m_param[(int)EPassType.EFF_TARGET] == 37)
				{
					// The same side split as in SkillEfficacyCalc: effect A keeps the caster's
					// side, effect B the other side, with one leading -1 and TORCH_HIT_ID kept
					// once.
					List<int> targetPlus = new List<int>();
					bool targetFlag0 = false;
					bool targetFlag1 = false;
					for (int k = 0;k < m_efficacy_start_list.Count;k++)
					{
						if ( m_efficacy_start_list[k] == -1 ) {
							targetFlag0 = true;
						} else if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							targetFlag1 = true;
						} else {
							if (j == 0) {
								if ( unit.side == 0 ) {
									if ( m_calc.GetUnitInfo(m_efficacy_start_list[k]).side == 0 ) {
										targetPlus.Add( m_efficacy_start_list[k] );
									}
								} else {
									if ( m_calc.GetUnitInfo(m_efficacy_start_list[k]).side == eTeamSide.SIDE_B ) {
										targetPlus.Add( m_efficacy_start_list[k] );
									}
								}
							}
							if (j == 1) {
								if ( unit.side == 0 ) {
									if ( m_calc.GetUnitInfo(m_efficacy_start_list[k]).side == eTeamSide.SIDE_B ) {
										targetPlus.Add( m_efficacy_start_list[k] );
									}
								} else {
									if ( m_calc.GetUnitInfo(m_efficacy_start_list[k]).side == 0 ) {
										targetPlus.Add( m_efficacy_start_list[k] );
									}
								}
							}
						}
					}
					m_efficacy_start_list.Clear();
					if (targetFlag0) {
						m_efficacy_start_list.Add( -1 );
					}
					if (targetFlag1) {
						m_efficacy_start_list.Add( TORCH_HIT_ID );
					}
					for (int k = 0; k < targetPlus.Count; k++)
					{
						m_efficacy_start_list.Add( targetPlus[k] );
					}
					
				}
				
				// Most cases skip -1 and TORCH_HIT_ID entries and call SetSkillData on each
				// remaining target with the effect type, effLevel2 and effLevel1. Damage types
				// then call DamageCalc once for the whole list, passing syoki through.
				switch ( effType )
				{
				case  0: //空のを行っている
					break;
				// Each target is tagged first, then a single DamageCalc with 0 as its third
				// argument covers the list.
				case  1:	//攻撃力ダウン
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	targetInfo = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						targetInfo.skillManeger.SetSkillData( 1, effLevel2, 0, 0, false, -1, 1, false, false, true );
					}
					m_calc.DamageCalc( unit, hit, 0, m_efficacy_start_list, 0, syoki);
					break;
					
				// Types 2 and 74 tag the targets the same way, then use 4 as the third DamageCalc
				// argument.
				case  2:	//飛ばし
					
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	targetInfo = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						targetInfo.skillManeger.SetSkillData( 2, effLevel2, 0, 0, false, -1, 1, false, false, true );
					}
					m_calc.DamageCalc( unit, hit, 4, m_efficacy_start_list, 0, syoki);
					break;
					
				case  74:	//割合飛ばし
					
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	targetInfo = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						targetInfo.skillManeger.SetSkillData( 74, effLevel2, 0, 0, false, -1, 1, false, false, true );
						
					}
					m_calc.DamageCalc( unit, hit, 4, m_efficacy_start_list, 0, syoki);
					
					
					break;
					
				// Knockback frames: charWeight = effLevel2 − (weight + WEIGHT_UP), floored at 0,
				// and frames = base − base × charWeight / 100 with base = effLevel1 +
				// KNOCKBACK_UP. Example: effLevel2 60, weight 20 and effLevel1 90 give charWeight
				// 40 and 90 − 36 = 54 frames.
				case  3:	//ノックバック

					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	targetInfo = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						PlayerDataInfo	targetPlayerInfo = m_calc.GetPlayerData( m_efficacy_start_list[k] );

						if (targetInfo.kind == EWeaponKind.OBJECT)
							continue;	//オブジェクトは飛ばされない。

						// A target carrying KNOCKBACK_INVALID is not moved at all.
						if (!targetInfo.skillManeger.SearchReceiveDataEff (eSkillEfficacy.KNOCKBACK_INVALID)) {
							int charWeight = effLevel2 - (targetPlayerInfo.weight + targetInfo.skillManeger.GetSkillAddData (eSkillEfficacy.WEIGHT_UP));
							if (charWeight <= 0)
								charWeight = 0;
							int imtNockBackTotalFrm = effLevel1 + unit.skillManeger.GetSkillAddData (eSkillEfficacy.KNOCKBACK_UP) - (int)((effLevel1 + unit.skillManeger.GetSkillAddData (eSkillEfficacy.KNOCKBACK_UP)) * (float)charWeight / 100);
					
							//KnockBackの情報を格納
							int knockBackTotalFrm = 30;
							if(m_calc.gameSpeedUpFlag) {
								knockBackTotalFrm = 10;
							}
							targetInfo.knockBackTime = knockBackTotalFrm;
							// The frames are split into steps of 30, or 10 with gameSpeedUpFlag,
							// and the quotient truncates: 54 frames give knockBackNum 1, or 5 when
							// sped up.
							targetInfo.knockBackNum = imtNockBackTotalFrm /  knockBackTotalFrm;
							targetInfo.skillManeger.SetSkillData (3, 0, 9999, 0, false, -1, 1, false, false, false);
						}
					}
					break;
					
				// The three SetSkillData forms: syoki passes true, the caster's id and slot i;
				// chara sets the eighth argument instead; otherwise both are left at their
				// defaults.
				case  4:	// 命中アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						//効果の割合（魔法名？)に付与する整理番号		死亡時で設定されて、攻撃パワーとかで消滅するスキル方式
						//大きいと処理が重いので1080固定値
						if ( syoki ) {							//おしたときアンドcostしていない場合
							battleUnit.skillManeger.SetSkillData( 4, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
					
						} else if (chara) {
							battleUnit.skillManeger.SetSkillData( 4, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 4, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
						//対象、固定値、レベル、今は、元の値も固定値、墓守りの名前（悪スキルを受けない方式になっている）
						//レベルは素ポイントの減少率だけにした。
						
					}
					break;
					
				case  5:	// 回避アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (syoki) {
							battleUnit.skillManeger.SetSkillData (5, effLevel2, effLevel1, 0, true, unit.id, i, false, false, false);
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData (5, effLevel2, effLevel1, 0, false, -1, 1, true, false, false);
						} else {
							battleUnit.skillManeger.SetSkillData (5, effLevel2, effLevel1, 0, false, -1, 1, false, false, false);
						}
						
					}
					break;
					
				// Tags the caster with effect 6, then knocks targets back like type 3 but with
				// charWeight = weight + WEIGHT_UP − effLevel2: weight 20 and effLevel2 5 give 15,
				// and effLevel1 90 then gives 90 − 13 = 77 frames.
				case  6:	//攻撃力アップ
					//継続付与追加するスキルだった場合 通常対象にしか発動しない。
					unit.skillManeger.SetSkillData( 6, 0, 9999, 0, false, -1, 1, false, false, false );
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	targetInfo = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						PlayerDataInfo	targetPlayerInfo = m_calc.GetPlayerData( m_efficacy_start_list[k] );
						if (targetInfo.kind == EWeaponKind.OBJECT)
							continue;	//オブジェクトは飛ばされない。

						if (!targetInfo.skillManeger.SearchReceiveDataEff (eSkillEfficacy.KNOCKBACK_INVALID)) {
							int charWeight = targetPlayerInfo.weight +targetInfo.skillManeger.GetSkillAddData (eSkillEfficacy.WEIGHT_UP) - effLevel2;
							if (charWeight <= 0)
								charWeight = 0;
							int imtNockBackTotalFrm = effLevel1 + unit.skillManeger.GetSkillAddData (eSkillEfficacy.KNOCKBACK_UP) - (int)((effLevel1 + unit.skillManeger.GetSkillAddData (eSkillEfficacy.KNOCKBACK_UP)) * (float)charWeight / 100);
							//KnockBackの情報を格納
							int knockBackTotalFrm = 30;
							if(m_calc.gameSpeedUpFlag) {
								knockBackTotalFrm = 10;
							}

							targetInfo.knockBackTime = knockBackTotalFrm;
							targetInfo.knockBackNum = imtNockBackTotalFrm /  knockBackTotalFrm;
							targetInfo.skillManeger.SetSkillData (3, 0, 9999, 0, false, -1, 1, false, false, false);
						}
					}
					
					break;
					
				case  7:	// 防御力アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 7, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 7, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 7, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  8:	// 移動速度アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 8, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 8, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 8, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  9:	// 移動速度ダウン
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 9, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 9, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						}  else {
							battleUnit.skillManeger.SetSkillData( 9, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  10:	// 攻撃速度アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 10, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 10, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						}else {
							battleUnit.skillManeger.SetSkillData( 10, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  11:	// 攻撃速度ダウン
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 11, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 11, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						}else {
							battleUnit.skillManeger.SetSkillData( 11, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  12:	// デバフ解除
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 12, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 12, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						}else {
							battleUnit.skillManeger.SetSkillData( 12, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				// Types 79 to 82 and 113 skip units with nonDamageFlag or not sortied; MATCHLESS
				// or STATE_INVALID make the target resist, recorded in resTestFlag, instead of
				// receiving the effect.
				case  79:	// 攻撃力アップ付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 79, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 79, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 79, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;


					
				case  80:	// 防御力ダウン付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 80, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 80, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 80, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  81:	// 攻撃力ダウン付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 81, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 81, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 81, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  82:	// 防御力アップ付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 82, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 82, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 82, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;	



				case  13:	// バフ解除
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 13, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 13, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 13, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  14:	// 皇帝の火炎封じ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 14, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 14, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 14, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  113:	// 回復状態異常無効化
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 113, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 113, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 113, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  15:	// 皇帝の火力増減
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );

						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 15, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 15, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 15, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  16:	// レイドの火力増減
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 16, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 16, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 16, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				// Arena side B adds to its own pool through TorchCostAdd_e; other cases use
				// TorchCostAdd.
				case  17:	// トーチ封じ
					if (m_calc.arenaFlag && unit.side == eTeamSide.SIDE_B){
						m_calc.TorchCostAdd_e (effLevel2);
					} else {
						m_calc.TorchCostAdd (effLevel2);
					}
					break;
				// Types 18 and 53 heal through DamageCalc with 2 as the third argument, using the
				// values SkillEfficacyCalc wrote.
				case  18:	// 回復
					m_calc.DamageCalc( unit, hit, 2, m_efficacy_start_list, 0, syoki);
					break;
				case  53:	// 回復Mag
					m_calc.DamageCalc( unit, hit, 2, m_efficacy_start_list,  0, syoki);
					break;
				case  19:	// HP減量0付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 19, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 19, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 19, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  20:	// 回復減量付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 20, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 20, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 20, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				// Removes every listed ailment and stat down from each target.
				case  21:	// 経戦力減量付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.POISON );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.POISON_NUM );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.STAN );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.SLOW );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.MINIMUM );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.BERSERK );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.ZOMBIE );
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.ATK_DOWN_N ) ;
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.ATK_DOWN_P ) ;
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.DEF_DOWN_N ) ;
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.DEF_DOWN_P ) ;
						battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.ATK_SPEED_DOWN ) ;
						
					}
					// Effect.Update runs once, after all targets are cleared.
					m_calc.Effect.Update();
					break;
					
				// Ailment types 22, 24, 26 and 84 ignore syoki and chara and always use the plain
				// SetSkillData form; each has its own invalidation effect besides MATCHLESS and
				// STATE_INVALID.
				case  22:	// 麻痺付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN_INVALID ) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 22, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  24:	// 遅滞付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW_INVALID ) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 24, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  26:	// 毒付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						// RES_POISON only sets resTestFlag; unless an invalidation also applies,
						// the poison is still applied.
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.RES_POISON ) ) {
							battleUnit.resTestFlag = true;
						}

						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON_INVALID ) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 26, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  84:	// 猛毒付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.RES_POISON ) ) {
							battleUnit.resTestFlag = true;
						}

						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.POISON_INVALID ) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 84, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  23:	// 麻痺付与(相手)
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 23, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 23, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 23, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  25:	// 遅滞付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 25, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 25, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 25, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  27:	// 毒付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 27, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 27, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 27, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  28:	// 遅滞付与(相手)
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 28, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 28, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 28, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  49:	// 若齢付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 49, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 49, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 49, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				// Writes effLevel2 straight into each target's hitDamageNum; type 45 writes it
				// into hitDamagePer.
				case  44:	//HP閾値によって
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.hitDamageNum = effLevel2;
					}
					break;
					
				case  45:	// 割合ダメージ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.hitDamagePer = effLevel2;
					}
					break;

				// drainPer takes effLevel1 even when the rest of the case is skipped.
				case 48: 	//	対象に対して継続回復を与える
					//ドレインの設定（追撃時に回復します)
					unit.drainPer = effLevel1;

					// A non-imperial BOW caster with CON_TYPE 41 passes 1 as the fifth DamageCalc
					// argument; other casters pass 0, and an imperial caster with CON_TYPE 41
					// skips the rest of the case.
					if (m_param [0] == 41 && unit.kind == EWeaponKind.BOW && !unit.imperial) {		//皇帝と弓以外での攻撃レーザーは皇帝の火力サポートじゃないとちどり
						for (int k = 0; k < m_efficacy_start_list.Count; k++) {
							if (m_efficacy_start_list [k] == TORCH_HIT_ID) {
								continue;
							}
							if (m_efficacy_start_list [k] == -1) {
								continue;
							}
							BattleUnitInfo battleUnit = m_calc.GetUnitInfo (m_efficacy_start_list [k]);
							//継続回復する
							battleUnit.skillManeger.SetSkillData (48, effLevel2, 0, 0, false, -1, 1, false, false, true);
						}
						m_calc.DamageCalc (unit, hit, 3, m_efficacy_start_list, 1, syoki);		//ふっとばし攻撃
					} else {
						if (unit.imperial && m_param[0] == 41)
							break;		//皇帝の火力発動は相手が範囲外でもしちゃう。
						for (int k = 0; k < m_efficacy_start_list.Count; k++) {
							if (m_efficacy_start_list [k] == TORCH_HIT_ID) {
								continue;
							}
							if (m_efficacy_start_list [k] == -1) {
								continue;
							}
							BattleUnitInfo battleUnit = m_calc.GetUnitInfo (m_efficacy_start_list [k]);
							//継続回復する
							//m_efficacy_start_list　は対象の値
							battleUnit.skillManeger.SetSkillData (48, effLevel2, 0, 0, false, -1, 1, false, false, true);
						}
						m_calc.DamageCalc (unit, hit, 3, m_efficacy_start_list, 0, syoki);
					
					}
					break;

				// Skipped for an imperial caster with CON_TYPE 41; otherwise targets are tagged
				// and DamageCalc runs with 5 as its third argument.
				case 59: 	//	無属性の定値ダメージ
					if (unit.imperial && m_param[0] == 41)
						break; 		//皇帝の火力発動は相手が範囲外でもしちゃう。

					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );

						battleUnit.skillManeger.SetSkillData( 59, effLevel2, 0, 0, false, -1, 1, false, false, true );
					}
					m_calc.DamageCalc( unit, hit, 5, m_efficacy_start_list ,0, syoki);
					break;

				case  85:	// ヘイト高く
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 85, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 85, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 85, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  60:	// 追撃不可
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						// Only NON_COUNT or MATCHLESS resist this; STATE_INVALID does not.
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.NON_COUNT) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 60, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
					
				case  86:	// ヘイト低く
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 86, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 86, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 86, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  61:	// ディレイ削除
					break;
				// An existing BERSERK blocks it too; AtkOrderClear runs after the loop even if no
				// target received the effect. Type 64 works the same way with MINIMUM as the
				// blocker.
				case  62:	// 捨て身
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MINIMUM_INVALID) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.BERSERK) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 62, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false);
						}
					}
					m_calc.AtkOrderClear();
					break;
				case  63:	// 滅び付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 63, effLevel2, effLevel1, 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 63, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 63, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  64:	// 超捨て身
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.BERSERK_INVALID) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MINIMUM) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 64, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					m_calc.AtkOrderClear();
					break;
				case  65:	// 超滅び付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 65, effLevel2, effLevel1, 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 65, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 65, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				// Each target without DEATH_INVALID or MATCHLESS gets its own roll of
				// RandNextInt(100) + 1 against effLevel2 and has life set to 0 when it passes; no
				// damage call is made.
				case  66:	// 即死付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.DEATH_INVALID) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ) {
							battleUnit.resTestFlag = true;
						} else {
							if ( MathUtil.RandNextInt(100) + 1 <= effLevel2 ) 
							{
								battleUnit.life = 0;
							}
						}
					}
					break;
				case  67:	// 超即死付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 67, effLevel2, effLevel1, 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 67, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 67, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  68:	// 超特攻付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 68, effLevel2, effLevel1, 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 68, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 68, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  69:	// ゾンビ付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if (battleUnit.nonDamageFlag)
							continue;	//攻撃できないキャラクターには入らない。
						if (!battleUnit.goFlag)
							continue;	//死んでいたら入らない
						if ( battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.ZOMBIE_INVALID) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.MATCHLESS) ||
							battleUnit.skillManeger.SearchReceiveDataEff( eSkillEfficacy.STATE_INVALID) ) {
							battleUnit.resTestFlag = true;
						} else {
							battleUnit.skillManeger.SetSkillData( 69, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false);
						}
					}
					break;
				case  70:	// 超ゾンビ付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 70, effLevel2, effLevel1, 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 70, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 70, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				// Targets are tagged and damaged first, and then the caster's own life is set to
				// 0; type 72 does the same with 2 as the third DamageCalc argument.
				case  71:	// 特攻
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.skillManeger.SetSkillData( 71, effLevel2, 0, 0, false, -1, 1, false, false, true );
					}
						m_calc.DamageCalc( unit, 11, 0, m_efficacy_start_list, 0, syoki);
					unit.life = 0;
					break;
				case  72:	// 割合特攻
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.skillManeger.SetSkillData( 72, effLevel2, 0, 0, false, -1, 1, false, false, true );
					}
						m_calc.DamageCalc( unit, 11, 2, m_efficacy_start_list, 0, syoki);
					unit.life = 0;
					break;
				// A hidden target gets the HIDING effect; a target that is not hidden has it
				// removed.
				case  73:	// 隠れ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( battleUnit.hidingFlag ) {
							battleUnit.skillManeger.SetSkillData( 73, 0, 9999 , 0, false, -1, 1, false, false, false );
						}
						else {
							battleUnit.skillManeger.SetSkillClear( eSkillEfficacy.HIDING );
						}
					}
					break;
				// Types 75 and 76 apply only to the caster, once per effect, whatever the target
				// list holds.
				case  75:	// ドレイン付与
					//発動させたユニットの判定を獲得させる THIS方式
					unit.skillManeger.SetSkillData( 75, 0, 9999, 0, true, unit.id, i, false, false, false);
					break;
				case  76:	// 移動速度減少無効付与
					//発動させたユニットの判定を獲得させる THIS方式
					unit.skillManeger.SetSkillData( 76, effLevel2, 9999, 0, true, unit.id, i, false, false, false);
					break;
				// Types 77 and 61 take no action here.
				case  77:	// 怯み無効付与
					break;
				case  78:	// スリップダメージ無効付与
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 78, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 78, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 78, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				// Clears goFlag on each target directly.
				case  83:	// ワープ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.goFlag = false;
					}
					break;
				case  87:	// AI無効
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 87, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 87, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 87, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  88:	// AI無効解除
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 88, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 88, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 88, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				case  89:	// 騎兵スリップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 89, effLevel2, effLevel1 , 0, true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 89, effLevel2, effLevel1 , 0, false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 89, effLevel2, effLevel1 , 0, false, -1, 1, false, false, false );
						}
					}
					break;
				// Targets are tagged with effLevel2, then DamageCalc runs with 6 as its third
				// argument.
				case  90:	// HP割合ダメージ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						battleUnit.skillManeger.SetSkillData( 90, effLevel2, 0, 0, false, -1, 1, false, false, true );
					}
						m_calc.DamageCalc( unit, hit, 6, m_efficacy_start_list, 0, syoki);
					break;
				// Types 106 and 107 pass EFF_ADD_TERM as the fourth SetSkillData argument, where
				// the other buffs pass 0.
				case  106:	// 攻撃力アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 106, effLevel2, effLevel1 , eventEffect , true, unit.id, i, false, false, false );
							//条件パラメータを入れ替える
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 106, effLevel2, effLevel1 , eventEffect , false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 106, effLevel2, effLevel1 , eventEffect , false, -1, 1, false, false, false );
						}
						//対象、固定値、レベル、今は、元の値も固定値、墓守りの名前（悪スキルを受けない方式になっている）
						//レベルは素ポイントの減少率だけにした。
						
					}
					break;
				case  107:	// 防御力アップ
					for ( int k = 0; k < m_efficacy_start_list.Count; k++ )
					{
						if ( m_efficacy_start_list[k] == TORCH_HIT_ID ) {
							continue;
						}
						if ( m_efficacy_start_list[k] == -1 ) {
							continue;
						}
						BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( m_efficacy_start_list[k] );
						if ( syoki ) {
							battleUnit.skillManeger.SetSkillData( 107, effLevel2, effLevel1 , eventEffect , true, unit.id, i, false, false, false );
						}
						else if (chara) {
							battleUnit.skillManeger.SetSkillData( 107, effLevel2, effLevel1 , eventEffect , false, -1, 1, true, false, false );
						} else {
							battleUnit.skillManeger.SetSkillData( 107, effLevel2, effLevel1 , eventEffect , false, -1, 1, false, false, false );
						}
					}
					break;
				}
			}
			


			// flg is never reset, so this runs at most once per call: for a non-imperial kind-0
			// unit whose slot has CON_TYPE 41 and EFF_TARGET 3, DamageCalc runs with the unit's
			// damageType, the current list and 2 as the fifth argument.
			if (!flg && m_param [0] == 41 && m_param [2] == 3 && (int)unit.kind == 0 && !unit.imperial) {		//弱体化は処理をやめちゃう。さんだー系除く
				m_calc.DamageCalc (unit, 11, unit.damageType, m_efficacy_start_list, 2, syoki);
				//処理すみになった
				flg = true;
			}

			//メインスキル以外かメインスキル条件がキルでない場合はアタマから判定但しメインスキルはいつもあるわけではないため「!flg」条件を足す
			//メインスキルがあって数え判定
			// キルでない場合は、撃破しないとレーン選択しない。
			if (hit == 11) {
				unit.ClearSkillNow (i);
			}
		}
		
		// Runs after all slots, only when an imperial CON_TYPE 41 slot was applied and none of its
		// effects was type 1, 2 or 74.
		if ( specialFlag && !nokFlag ) {		//特攻モードかつ、ノックバック系だった場合は、攻撃時動作を付与するようにする
			m_calc.DamageCalc( unit, 11 , unit.damageType, null, 0, true );
		}
	}
	
	//--スキル効果の発動(ボムドラ)
	public void SkillEfficacyStartBom()
	{
		// Applies the bomdra activation while its step is INVO, reloading its parameters first.
		// Damage and healing go through DamageCalcBom with 4 or 2, stat effects are set on each
		// target with the ninth SetSkillData argument true, and types with no case do nothing.
		if (!(m_bomdraNow.step == InvoSkill.EInvoSkillStep.INVO))
			return;
		SkillSelectBom ();

		List<int>	unitNoList = new List<int>();
		
		for ( int i = 0; i < 2; i++ )
		{
			// A reference to the live target list; it is only read here.
			unitNoList = m_bomdraNow.target;
			
			int effType 		= (int)m_param[ (int)EPassType.EFF_TYPE_A + i ];
			// Split the same way as elsewhere: 12340050 gives 1234 and 50.
			string	param = m_param[ (int)EPassType.EFF_LEVEL_A + i ].ToString( "d8" );
			int	effLevel1	= int.Parse( param.Substring( 0, 4 ) );
			int	effLevel2	= int.Parse( param.Substring( 4, 4 ) );
			
			switch ( effType )
			{
			case  0: 
				break;
			case  1:	//攻撃力ダウン
				break;
			// Types 2 and 74 both call DamageCalcBom with 4; type 1 takes no action here.
			case  2:	//飛ばし
				m_calc.DamageCalcBom( 4 );
				break;
			case  74:	//割合飛ばし
				m_calc.DamageCalcBom( 4 );
				break;		
			case  9:	// 移動速度ダウン
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 9, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  10:	// 攻撃速度アップ
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 10, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  11:	// 攻撃速度ダウン
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 11, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  12:	// デバフ解除
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 12, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  79:	// 攻撃力UP付与
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 79, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  80:	// 防御力ダウン付与
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 80, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  81:	// 攻撃力ダウン付与
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 81, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			case  82:	// 防御力アップ付与
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 82, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			// Unlike the unit path, the torch cost is always added through TorchCostAdd, with no
			// arena side check.
			case  17:	// トーチ封じ
				m_calc.TorchCostAdd(effLevel2);
				break;
			case  18:	// 回復
				m_calc.DamageCalcBom( 2 );
				break;
			case  53:	// 回復Mag
				m_calc.DamageCalcBom( 2 );
				break;
			case  49:	// 若齢付与
				for ( int j = 0; j < unitNoList.Count; j++ )
				{
					if ( unitNoList[j] == TORCH_HIT_ID ) {
						continue;
					}
					if ( unitNoList[j] == -1 ) {
						continue;
					}
					BattleUnitInfo	battleUnit = m_calc.GetUnitInfo( unitNoList[j] );
					battleUnit.skillManeger.SetSkillData( 49, effLevel2, effLevel1 , 0, false, -1, 1, false, true, false );
				}
				break;
			}
		}
		
	}
}
