/*
 * Runs the computer-controlled decisions for a battle in two modes: an auto-play routine for side
 * A, reached through Update, and an arena opponent for side B, reached through ArenaAiUpdate.
 * Neither mode moves units itself. Each passes its choices to the BattleCalc given to the
 * constructor, by calling SetSallyUnit or SetSallyUnit_e and by setting the playAuto* fields and
 * their _e counterparts. Each decision pass first rebuilds a snapshot of the battlefield into this
 * object's fields (AutoBattleCalcInit or OperationThinking), and the deciding methods read only
 * that snapshot. The arena mode also keeps a step counter that Init resets.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 自動出撃クラス.
/// </summary>
public class BattleAutoCalc
{
	/// <summary>
	/// Shared battle state. Every unit lookup reads from it, and every decision is written back to
	/// it.
	/// </summary>
	private BattleCalc m_calc;
	/// <summary>
	/// Current life of side A's deployed units, summed per rane. The m_ally_m_rane fields hold the
	/// matching lifeMax sums and start at 1, so the ratio in AutoBattleCalcUpdate never divides by
	/// zero. Example: one rane-1 unit at 50/100 gives 50/101.
	/// </summary>
	private float m_ally_rane1 = 0;
	private float m_ally_rane2 = 0;
	private float m_ally_m_rane1 = 1;
	private float m_ally_m_rane2 = 1;
	/// <summary>
	/// Number of deployed opposing units per rane. A BOSS counts toward both ranes.
	/// </summary>
	private int m_enemy_rane1 = 0;
	private int m_enemy_rane2 = 0;
	/// <summary>
	/// Counts calls to GetFirstUnit. The camera picks its own target only once this is above 1.
	/// </summary>
	private int m_sallyCount = 0;
	/// <summary>
	/// Makes sure the first ArenaAiUpdate call runs one arena pass even when the frame is not on
	/// the interval.
	/// </summary>
	private bool m_arenaAiCalcUpdateOnce = false;
	/// <summary>
	/// Unit id the camera follows, or -1 for none. GetFirstUnit, AutoBattleCalcOther and
	/// AutoBattleCameraUpdate all write it.
	/// </summary>
	private long m_targetUnit = -1;
	/// <summary>
	/// m_sally_id and m_standby_id hold unit indices for GetUnitInfo(int), not unit ids.
	/// m_attack_id holds unit ids.
	/// </summary>
	private List<int> m_sally_id = new List<int>();
	private List<int> m_standby_id = new List<int>();
	private List<long> m_attack_id = new List<long>();

	/// <summary>
	/// 自動出撃.
	/// </summary>
	/// <param name="calc">バトルクラス.</param>
	public BattleAutoCalc(BattleCalc calc)
	{
		m_calc = calc;
	}

	/// <summary>
	/// Per-unit state for the arena AI. m_skillSlot is 0..2, or -1 for no skill use. m_skillCount
	/// is the number of skill activations still pending. m_escFlag is a one-shot permission to
	/// retreat, cleared when it is used.
	/// </summary>
	public class ArenaAiData
	{
		public int m_skillSlot = -1;
		public int m_skillRule = 0;
		public int m_skillCount = 0;
		public bool m_escFlag = false;
		public ArenaAiData(){
			Init();
		}

		/// <summary>
		/// Shared by the constructor so that a new instance and a reused one start from the same
		/// state.
		/// </summary>
		public void Init(){
			m_skillSlot = -1;
			m_skillRule = 0;
			m_skillCount = 0;
			m_escFlag = false;
		}
	}
	/// <summary>
	/// 攻撃先を指定.
	/// </summary>
	public long targetUnit {
		// Returns -1 when no unit is targeted.
		get {
			return this.m_targetUnit;
		}
		set {
			this.m_targetUnit = -1;
		}
	}

	/// <summary>
	/// 破棄.
	/// </summary>
	public void Delete()
	{
	}

	/// <summary>
	/// 更新.
	/// </summary>
	public void Update()
	{
		// The interval is 33 frames with speed-up on and 100 otherwise, so camera and decision
		// updates fall on the same frames. Example: at GameFrameNum 200 without speed-up, 200 %
		// 100 == 0 and both run.
		int FPS = 0;
		if( m_calc.gameSpeedUpFlag ){
			FPS = 33;
		}else {
			FPS = 100;
		}
		if( m_calc.GameFrameNum %FPS == 0){
			AutoBattleCameraUpdate();
		}

		if (m_calc.gameSpeedUpFlag) {
			FPS = 33;
		} else {
			FPS = 100;
		}
		if (m_calc.GameFrameNum % FPS == 0) {
			// Decisions are skipped while a bomdraNow skill is in progress. They are also skipped
			// while any unit runs a skill whose param 3 is 18 in motion 42 or 45. The camera
			// update above has already run by this point.
			if (m_calc.Skill.bomdraNow.step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
				return;
			}
			for (int i = 0; i < m_calc.unitLength; ++i) {
				BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
				// GetSkillNow slots 1..3 line up with skill1_id..skill3_id, so each slot is
				// checked against its own skill.
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill1_id).GetParam (3) == 18) {
					if (unit_info.GetSkillNow (1).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (1).motionNo == 42 || unit_info.GetSkillNow (1).motionNo == 45) {
							return;
						}
					}
				}
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill2_id).GetParam (3) == 18) {
					if (unit_info.GetSkillNow (2).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (2).motionNo == 42 || unit_info.GetSkillNow (2).motionNo == 45) {
							return;
						}
					}
				}
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill3_id).GetParam (3) == 18) {
					if (unit_info.GetSkillNow (3).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (3).motionNo == 42 || unit_info.GetSkillNow (3).motionNo == 45) {
							return;
						}
					}
				}
			}
			AutoBattleCalcUpdate();
		}
	}

	/// <summary>
	/// アリーナRAIおペレーション.
	/// </summary>
	public void ArenaAiUpdate() 
	{
		// The arena AI thinks more often than auto-play: every 10 frames with speed-up, every 30
		// otherwise. It uses the same skill-motion guard.
		int FPS = 0;
		if( m_calc.gameSpeedUpFlag ){
			FPS = 10;
		}else {
			FPS = 30;
		}
		if (m_calc.GameFrameNum % FPS == 0) {
			if (m_calc.Skill.bomdraNow.step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
				return;
			}
			for (int i = 0; i < m_calc.unitLength; ++i) {
				BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill1_id).GetParam (3) == 18) {
					if (unit_info.GetSkillNow (1).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (1).motionNo == 42 || unit_info.GetSkillNow (1).motionNo == 45) {
							return;
						}
					}
				}
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill2_id).GetParam (3) == 18) {
					if (unit_info.GetSkillNow (2).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (2).motionNo == 42 || unit_info.GetSkillNow (2).motionNo == 45) {
							return;
						}
					}
				}
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill3_id).GetParam (3) == 18) {
					if (unit_info.GetSkillNow (3).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (3).motionNo == 42 || unit_info.GetSkillNow (3).motionNo == 45) {
							return;
						}
					}
				}
			}
			ArenaAiCalcUpdate2();
		}

		// On the first call this forces one pass even off-interval. If the frame is on-interval,
		// the call runs two passes. If a guard above returns early, the flag stays false and the
		// forced pass is retried on the next call.
		if (!m_arenaAiCalcUpdateOnce) 
		{
			m_arenaAiCalcUpdateOnce = true;
			ArenaAiCalcUpdate2();
		}
	}

	/// <summary>
	/// 計算開始.
	/// </summary>
	void AutoBattleCalcUpdate()
	{
		// Rebuilds the side A snapshot first. The branches below read only the fields it fills.
		AutoBattleCalcInit( eTeamSide.SIDE_A );

		// With nothing deployed, the first standby unit is sent out. The lane goes by enemy
		// counts: more enemies in rane 1 means slot 0, a tie also means slot 0. If no unit can go,
		// the skill, torch and escape choices run instead.
		if (m_sally_id.Count == 0) {
			if (!AutoBattleSally (m_enemy_rane1, m_enemy_rane2, eTeamSide.SIDE_A)) {
				AutoBattleCalcOther (eTeamSide.SIDE_A);
			}
		} else {
			// Assuming RandNextInt(n) yields 0..n-1, rate lies in 30..99. A reinforcement happens
			// when either rane's life percentage is at or below it. Example: rane 1 at 40/101 is
			// about 39.6%, which is at or below a rate of 50.
			int rate = MathUtil.RandNextInt(70) + 30;
			if (( m_ally_rane1/m_ally_m_rane1 )*100 <= rate || ( m_ally_rane2/m_ally_m_rane2 )*100 <= rate) {
				if (m_standby_id.Count != 0) {
					// The arguments are swapped: rane 2 life comes first. So slot 0 is chosen when
					// rane 2 holds more life than rane 1, and slot 1 when it holds less.
					if (!AutoBattleSally (m_ally_rane2, m_ally_rane1, eTeamSide.SIDE_A)) {
						AutoBattleCalcOther (eTeamSide.SIDE_A);
					}
				} else {
					AutoBattleCalcOther(eTeamSide.SIDE_A );
				}
			} else  {
				AutoBattleCalcOther(eTeamSide.SIDE_A );
			}
		}
	}

	void AutoBattleCalcInit( eTeamSide side )
	{
		// Resets the sums and lists on each pass, so the snapshot reflects only the current frame.
		m_ally_rane1 = 0;
		m_ally_rane2 = 0;
		m_ally_m_rane1 = 1;
		m_ally_m_rane2 = 1;
		m_enemy_rane1 = 0;
		m_enemy_rane2 = 0;

		m_sally_id.Clear();
		m_standby_id.Clear();

		for (int i = 0; i < m_calc.unitLength; ++i) {
			BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
			// Deployed units on the given side count per rane, and any rane other than RANE_1 is
			// counted as rane 2. Undeployed units become standby only if their sallyCost fits
			// torchCostNow and their coolTime has run out.
			if (unit_info.side == side) {
				if (unit_info.goFlag) {
					m_sally_id.Add (i);
					if (unit_info.rane == eBattleRane.RANE_1 ) {
						m_ally_rane1 += unit_info.life;
						m_ally_m_rane1 += unit_info.lifeMax;
					}else {
						m_ally_rane2 += unit_info.life;
						m_ally_m_rane2 += unit_info.lifeMax;
					}
				}else {
					if ( unit_info.sallyCost <= m_calc.torchCostNow &&
					    unit_info.coolTime <= 0){
						m_standby_id.Add( i );
					}
				}
			}else {
				if (unit_info.goFlag) {
					// A BOSS raises both enemy counts, so it weighs on both lane choices.
					if (unit_info.kind != EWeaponKind.BOSS){
						if (unit_info.rane == eBattleRane.RANE_1 ) {
							++m_enemy_rane1;
						}else {
							++m_enemy_rane2;
						}
					}else {
						++m_enemy_rane1;
						++m_enemy_rane2;
					}
				}
			}
		}
	}

	/// <summary>
	/// 最初に出撃できるキャラを探す.
	/// </summary>
	/// <returns></returns>
	int AutoBattleSallyNoSearch()
	{
		// Picks the standby unit with the lowest posPrio, and only values below 10 qualify. Ties
		// keep the earlier entry. Example: posPrio 3, 1, 1 selects the second entry. The method
		// returns a unit index, or -1 when the list is empty or no priority is below 10.
		int min = 10;
		int min_no = -1;
		for (int i = 0; i < m_standby_id.Count; ++i) {
			if (min > m_calc.GetUnitInfo (m_standby_id[i]).posPrio) {
				min = m_calc.GetUnitInfo (m_standby_id[i]).posPrio;
				min_no = i;
			}
		}
		if( min_no == -1 ){
			return -1;
		}
		return m_standby_id[min_no];
	}

	/// <summary>
	/// 出撃決定.
	/// </summary>
	/// <param name="val1"></param>
	/// <param name="val2"></param>
	/// <param name="side"></param>
	/// <returns></returns>
		bool AutoBattleSally( float val1, float val2, eTeamSide side )
	{
		// The chosen index is turned into a unit id, because the SetSallyUnit calls take ids. A
		// tie between val1 and val2 falls to slot 0.
		int a = AutoBattleSallyNoSearch();
		if (a == -1) {
			return false;
		}
		long sallyId = m_calc.GetUnitInfo(a).id;

		if (side == eTeamSide.SIDE_A) {
			if (val1 > val2) {
				m_calc.SetSallyUnit( 0, sallyId );
			}else if ( val1 < val2 ){
				m_calc.SetSallyUnit( 1, sallyId );
			}else {
				m_calc.SetSallyUnit( 0, sallyId );
			}
		}else {
			if (val1 > val2) {
				m_calc.SetSallyUnit_e( 0, sallyId );
			}else if ( val1 < val2 ){
				m_calc.SetSallyUnit_e( 1, sallyId );
			}else {
				m_calc.SetSallyUnit_e( 0, sallyId );
			}
		}
		return true;
	}

	void AutoBattleCalcOther( eTeamSide side )
	{
		// A coin flip picks which rane to consider. The draw below then succeeds with a chance
		// proportional to that rane's enemy count. Example: with enemy counts 3 and 1, rane is
		// 1..4, and the rane-1 test passes for 1..3, which is 3 in 4.
		if (MathUtil.RandNextInt(2) == 0) {
			int rane = MathUtil.RandNextInt(m_enemy_rane1+m_enemy_rane2) + 1;
			if (m_enemy_rane1 >= rane) {
				// Skills are requested only when the regulation flag does not forbid them. A unit
				// qualifies if it is in this rane, facing an opponent (vsId != -1) and has its
				// skill gauge full. Each match overwrites the request and the camera target, and a
				// coin flip decides whether to stop at it.
				if( !m_calc.Regulation.GetRegData((int)ComBattle.eArenaRegType.NO_ACT_SKILL_USE).m_flag){
					for (int i = 0; i < m_sally_id.Count; ++i) {

						BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_sally_id[i]);
						if (( unit_info.vsId != -1 )&&
						    (eBattleRane.RANE_1 == unit_info.rane)&&
						    (unit_info.skillTimeMax <= unit_info.skillTime)) {

							if (side == eTeamSide.SIDE_A) {
								m_calc.playAutoSkillId = unit_info.id;
							}else { 
								m_calc.playAutoSkillId_e = unit_info.id;
							}
							this.m_targetUnit = unit_info.id;
							if (MathUtil.RandNextInt(2) == 0) {
								break;
							}
						}
					}
				}
			}else {
				if (side == eTeamSide.SIDE_A)
				{
					// When the skill branch is not taken, a torch level-up is requested if the
					// current cost reaches a random threshold of 10 up to torchCostMax + 9.
					int value = MathUtil.RandNextInt(m_calc.torchCostMax) + 10;
					if( m_calc.torchCostNow >= value)
					{
						m_calc.playAutoTorchUpFlag = true;
					}
				}
				else
				{
					int value = MathUtil.RandNextInt(m_calc.torchCostMax_e) + 10;
					if( m_calc.torchCostNow_e >= value)
					{
						m_calc.playAutoTorchUpFlag_e = true;
					}
				}
			}
		}else {
			// Mirror of the branch above, for rane 2.
			int rane = MathUtil.RandNextInt(m_enemy_rane1+m_enemy_rane2) + 1;
			if (m_enemy_rane2 >= rane) {
				if( !m_calc.Regulation.GetRegData((int)ComBattle.eArenaRegType.NO_ACT_SKILL_USE).m_flag){
					for (int i = 0; i < m_sally_id.Count; ++i) {
						BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_sally_id[i]);
						if (( unit_info.vsId != -1 )&&
						    ( eBattleRane.RANE_2 == unit_info.rane)&&
						    (unit_info.skillTimeMax <= unit_info.skillTime)) {
							if (side == eTeamSide.SIDE_A) {
								m_calc.playAutoSkillId = unit_info.id;
							}else { 
								m_calc.playAutoSkillId_e = unit_info.id;
							}
							this.m_targetUnit = unit_info.id;
							if (MathUtil.RandNextInt(2) == 0) {
								break;
							}
						}
					}
				}
			}else {
				if (side == eTeamSide.SIDE_A)
				{
					int value = MathUtil.RandNextInt(m_calc.torchCostMax) + 10;
					if( m_calc.torchCostNow >= value)
					{
						m_calc.playAutoTorchUpFlag = true;
					}
				}
				else
				{
					int value = MathUtil.RandNextInt(m_calc.torchCostMax_e) + 10;
					if( m_calc.torchCostNow_e >= value)
					{
						m_calc.playAutoTorchUpFlag_e = true;
					}
				}
			}
		}
		// Half of the passes look for a retreat. A candidate is a deployed unit facing an
		// opponent, not the camera target, and at 20% life or less. Integer math: life 19 of 100
		// gives 1900 / 100 = 19, which qualifies. A later match may overwrite the escape id unless
		// the coin flip stops the loop.
		if (MathUtil.RandNextInt(100) < 50) {
			for (int i = 0; i < m_sally_id.Count; ++i) {
				BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_sally_id[i]);
				if (( unit_info.vsId != -1 )&& (m_targetUnit != unit_info.id)) 
				{
					if ((unit_info.life * 100) / unit_info.lifeMax <= 20) 
					{
                        if (side == eTeamSide.SIDE_A)
                        {
                            m_calc.playAutoEscFlag = true;
                            m_calc.playAutoEscId = unit_info.id;
                        }
                        else
                        {
                            m_calc.playAutoEscFlag_e = true;
                            m_calc.playAutoEscId_e = unit_info.id;
                        }
						if (MathUtil.RandNextInt(2) == 0) {
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// バトル開始時の出撃を取得.
	/// </summary>
	/// <param name="id"></param>
	public void GetFirstUnit( long id )
	{
		// Only the first call sets the camera target. Later calls only raise the count, which then
		// hands targeting over to AutoBattleCameraUpdate.
		++m_sallyCount;
		if (m_sallyCount == 1) {
			m_targetUnit = id;
		}
	}

	/// <summary>
	/// オート時のカメラ動作.
	/// </summary>
	void AutoBattleCameraUpdate()
	{
		// life_search starts at 10000, so a unit with life at or above that never becomes the
		// lowest-life pick. x_search starts at 0, so only units at x >= 0 can be the front pick.
		int x_search = 0;
		int life_search = 10000;
		long call_unit_1 = -1;
		long call_unit_2 = -1;
		long call_unit_button = -1;
		bool button_wait = false;
		m_attack_id.Clear();
		// Scans every unit on either side that is in the SKILL phase and has a param-3 value of
		// 18. The last such unit becomes the button target. If one is in motion 42 or 45 with
		// tateCount under 30, the camera keeps its current target for this update.
		for (int i = 0; i < m_calc.unitLength; ++i) 
		{
			BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
			if( unit_info.tatePhase == BattleMotion.EBattlePhase.SKILL )
			{ 
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill1_id).GetParam (3) == 18) {
					call_unit_button = unit_info.id;
					if (unit_info.GetSkillNow (1).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (1).motionNo == 42 || unit_info.GetSkillNow (1).motionNo == 45) {
							if (unit_info.tateCount < 30) {
								button_wait = true;
							}
						}
					}
				}
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill2_id).GetParam (3) == 18) {
					call_unit_button = unit_info.id;
					if (unit_info.GetSkillNow (2).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (2).motionNo == 42 || unit_info.GetSkillNow (2).motionNo == 45) {
							if (unit_info.tateCount < 30) {
								button_wait = true;
							}
						}
					}
				}
				if (ParamCommon.GetSkill (m_calc.GetPlayerData (unit_info.id).skill3_id).GetParam (3) == 18) {
					call_unit_button = unit_info.id;
					if (unit_info.GetSkillNow (3).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE) {
						if (unit_info.GetSkillNow (3).motionNo == 42 || unit_info.GetSkillNow (3).motionNo == 45) {
							if (unit_info.tateCount < 30) {
								button_wait = true;
							}
						}
					}
				}
			}
		}
		if (button_wait) {
			return;
		}
		// Before the second GetFirstUnit call, the target set by the first call is left alone.
		// After that, targets are rebuilt from scratch on every update.
		if (m_sallyCount > 1) {
			m_targetUnit = -1;
			for (int i = 0; i < m_calc.unitLength; ++i) 
			{
				BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
				// Only units not on side B are considered. Ties on x go to the later unit because
				// the comparison uses >=.
				if (unit_info.side == eTeamSide.SIDE_B) {
					continue;
				}
				if (!unit_info.goFlag) {
					continue;
				}
				if (unit_info.x >= x_search) {
					x_search = unit_info.x;
					call_unit_1 = unit_info.id;
				}
				if (unit_info.imperial) {
					m_attack_id.Add (unit_info.id);
				}
				if (unit_info.life < life_search) {
					life_search = unit_info.life;
					call_unit_2 = unit_info.id;
				}
			}
			// Target order: a 1-in-5 chance of the lowest-life unit, then the button unit, then a
			// random unit from m_attack_id, then the front-most unit, and finally -1.
			if (MathUtil.RandNextInt(5) == 0 && call_unit_2 != -1) {
				m_targetUnit = call_unit_2;
				return;
			}

			if (call_unit_button != -1) {
				m_targetUnit = call_unit_button;
				return;
			}

			if (m_attack_id.Count != 0) {
				int rand =  MathUtil.RandNextInt( m_attack_id.Count );
				m_targetUnit = m_attack_id[ rand ];
				return;
			}

			if (call_unit_1 != -1) {
				m_targetUnit = call_unit_1;
				return;
			}
			m_targetUnit = -1;
		}
	}


	/// <summary>
	/// アリーナRAI初期化.
	/// </summary>
	public void Init(){
		// Resets the arena step machine and snapshot. Without this call, a new arena battle would
		// skip the opening at step 0.
		m_arena_step = 0;
		m_arena_start_action = 0;
		m_arena_ar1_count = new List<long>();
		m_arena_ar2_count = new List<long>();
		m_arena_br1_count = new List<long>();
		m_arena_br2_count = new List<long>();
		m_arena_rane1_range = 0;
		m_arena_rane2_range = 0;
		m_arena_touch_per = 0;
		m_arena_tactics = EArenaTacticse.NORMAL;
		m_arena_average_a1 = 0;
		m_arena_average_a2 = 0;
		m_arena_average_b1 = 0;
		m_arena_average_b2 = 0;
	}

	/// <summary>
	/// アリーナ計算.
	/// </summary>
	void ArenaAiCalcUpdate2(){
		// The snapshot is rebuilt before the steps run. Steps 0, 1 and 2 can all run within one
		// call, because each block checks the value the previous block just set.
		OperationThinking();
		if (m_arena_step == 0) {
			ArenaAiCalcInit();
            ArenaAiTorchUp();
			m_arena_step = 1;
		}
		if (m_arena_step == 1) {
			// Action 0 adds a second torch-up only while torchLv_e is 1. Action 1 adds a torch-up
			// and an opening sally of any kind. Action 2 holds at step 1 and reruns its lane logic
			// each pass.
			switch (m_arena_start_action) {
			case 0:{
				if(m_calc.torchLv_e == 1){
					ArenaAiTorchUp();
				}
				m_arena_step = 2;
				break;
			}
			case 1:{
				ArenaAiTorchUp();
				ArenaAiSally(true);
				m_arena_step = 2;
				break;
			}
			case 2:{
				// Action 2 ends once frame 300 is reached, or once side B has at least two units
				// deployed.
				if(m_calc.GameFrameNum >= 300){
					ArenaAiTorchUp();
					m_arena_step = 2;
					break;
				}
				if(m_arena_br1_count.Count + m_arena_br2_count.Count >= 2){
					ArenaAiTorchUp();
					m_arena_step = 2;
					break;
				}
				long id = 0;
				BattleUnitInfo unit_info;
				// Only the first side A unit in each rane is examined. Every path inside this loop
				// breaks, because the count is always 1 or more here. A SHIELD opponent is met
				// with a SHIELD. If none can go, an AX or SWORD goes to the other rane, chosen by
				// that rane's opposing count. A LANCE opponent draws a BOW, and then AX or SWORD
				// by count.
				for( int k = 0; k < m_arena_ar1_count.Count;++k){
					id = m_arena_ar1_count[k];
					unit_info = m_calc.GetUnitInfo(id);
					if(EWeaponKind.SHIELD == unit_info.kind){
						if(!ArenaAiSally(true , EWeaponKind.SHIELD , eBattleRane.RANE_1 ) ){
							if(m_arena_ar2_count.Count >= 2){
								ArenaAiSally( true, EWeaponKind.AX , eBattleRane.RANE_2 );
							}else if( m_arena_ar2_count.Count == 1){
								ArenaAiSally( true, EWeaponKind.SWORD , eBattleRane.RANE_2 );
							}
						}
						break;
					}
					if(EWeaponKind.LANCE == unit_info.kind){
						ArenaAiSally(true, EWeaponKind.BOW , eBattleRane.RANE_1 );
					}

					if( m_arena_ar1_count.Count >= 2){
						ArenaAiSally( true, EWeaponKind.AX , eBattleRane.RANE_1 );
						break;
					}else if( m_arena_ar1_count.Count == 1){
						ArenaAiSally( true, EWeaponKind.SWORD , eBattleRane.RANE_1 );
						break;
					}
				}
				for( int k = 0; k < m_arena_ar2_count.Count;++k){
					id = m_arena_ar2_count[k];
					unit_info = m_calc.GetUnitInfo(id);
					if(EWeaponKind.SHIELD == unit_info.kind){
						if(!ArenaAiSally(true , EWeaponKind.SHIELD , eBattleRane.RANE_2 ) ){
							if(m_arena_ar1_count.Count >= 2){
								ArenaAiSally( true, EWeaponKind.AX , eBattleRane.RANE_1 );
							}else if( m_arena_ar1_count.Count == 1){
								ArenaAiSally( true, EWeaponKind.SWORD , eBattleRane.RANE_1 );
							}
						}
						break;
					}
					if(EWeaponKind.LANCE == unit_info.kind){
						ArenaAiSally(true, EWeaponKind.BOW , eBattleRane.RANE_2 );
					}
					if( m_arena_ar2_count.Count >= 2){
						ArenaAiSally( true, EWeaponKind.AX , eBattleRane.RANE_2 );
						break;
					}else if( m_arena_ar2_count.Count == 1){
						ArenaAiSally( true, EWeaponKind.SWORD , eBattleRane.RANE_2 );
						break;
					}
				}
				break;
			}
			}
		}
		// Runs on every pass once the opening is done, including the pass that just switched to
		// step 2.
		if (m_arena_step == 2) {
			ArenaAiTorchUpThinking();
			ArenaAiSallyThinking();
			ArenaAiEscapeThinking();
			ArenaAiSkillThinking();
		}
	}
	/// <summary>
	/// アリーナAIの行動を決める初期化.
	/// </summary>
	private	int m_arena_step = 0;
	private int m_arena_start_action = 0;
	private void ArenaAiCalcInit()
	{
		//スタートは行動決定
		var random = MathUtil.RandNextInt(100);
		// As the ranges are written, draws up to 40 give action 1 and draws from 41 to 100 give
		// action 2. The value 0 comes only from Init or the field initializer.
		if (random <= 10) {
			//即侵攻
			m_arena_start_action = 1;
		} else if (10 <= random && random <= 40) {
			m_arena_start_action = 1;
		} else if (40 <= random && random <= 100) {
			//溜め
			m_arena_start_action = 2;
		}

		//スキルAI.
		if (m_calc.Regulation.GetRegData ((int)ComBattle.eArenaRegType.NO_ACT_SKILL_USE).m_flag) {
			//スキル封印.
			for (int i = 0; i < m_calc.unitLength; ++i) {
				BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
				if (unit_info.side == eTeamSide.SIDE_A) {
					continue;
				}
				unit_info.arenaAiData.m_skillSlot = -1;
			}
		}else {
			// Units not on side A get a skill slot. The first attempt uses a random slot 0..2 and
			// the second attempt uses slot 0. The slot is kept only if that skill's param 3 is 18,
			// otherwise -1. Example: start 2 with skill3 failing gives -1. Slot 0 is then tried,
			// and it is kept if skill1 qualifies.
			for(int i = 0;i < m_calc.unitLength;++i){
				BattleUnitInfo unit_info = m_calc.GetUnitInfo(i);
				PlayerDataInfo player_data = m_calc.GetPlayerData(i);
				if( unit_info.side == eTeamSide.SIDE_A)
				{
					continue;
				}
				var skill_slot = MathUtil.RandNextInt(3);
				for(int j = 0 ;j < 2;++j){
					if( j >=1 ){
						skill_slot = 0;
					}
					if( skill_slot == 0){
						if(ParamCommon.GetSkill(m_calc.GetPlayerData(unit_info.id).skill1_id).GetParam(3) == 18){
							unit_info.arenaAiData.m_skillSlot = skill_slot;
							break;
						}else {
							unit_info.arenaAiData.m_skillSlot = -1;
						}
					}
					if(skill_slot == 1){
						if(ParamCommon.GetSkill(m_calc.GetPlayerData(unit_info.id).skill2_id).GetParam(3) == 18){
							unit_info.arenaAiData.m_skillSlot = skill_slot;
							break;
						}else {
							unit_info.arenaAiData.m_skillSlot = -1;
						}
					}
					if(skill_slot == 2){
						if(ParamCommon.GetSkill(m_calc.GetPlayerData(unit_info.id).skill3_id).GetParam(3) == 18){
							unit_info.arenaAiData.m_skillSlot = skill_slot;
							break;
						}else {
							unit_info.arenaAiData.m_skillSlot = -1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// トーチLvUp.
	/// </summary>
	private void ArenaAiTorchUp(){
		// Only raises the side B request flag. It makes no cost or level check here.
		m_calc.playAutoTorchUpFlag_e = true;
		
	}

	/// <summary>
	/// 出撃決定.
	/// </summary>
	private bool ArenaAiSally(bool startFlag , EWeaponKind set_kind = EWeaponKind.MAX ,eBattleRane set_rane = eBattleRane.NUM)
	{
		// With no side B respawn candidates, nothing can be sent out.
		if (m_calc.GetRespawnNum (eTeamSide.SIDE_B) == 0) {
			return false;
		}
		var rand = 0;
		long id = 0;
		BattleUnitInfo unit_info = null;
		// Normal sallies pick a random candidate. An opening sally with no kind prefers the first
		// SHIELD, then the first LANCE, then a random candidate. An opening sally with a kind
		// takes the first candidate of that kind, or fails.
		if (startFlag == false) {///==通常==
			rand = MathUtil.RandNextInt(m_calc.GetRespawnNum (eTeamSide.SIDE_B));
			id = m_calc.GetRespawn (eTeamSide.SIDE_B, rand);
			unit_info = m_calc.GetUnitInfo (id);
		} else {///==初手==
			if(set_kind == EWeaponKind.MAX){//トーチ溜め分. 
				
				bool flag = false;
				if(flag == false){
					for( int i = 0 ;i < m_calc.GetRespawnNum (eTeamSide.SIDE_B);++i){
						id = m_calc.GetRespawn (eTeamSide.SIDE_B, i);
						unit_info = m_calc.GetUnitInfo (id);
						if( unit_info.kind == EWeaponKind.SHIELD){
							flag = true;
							break;
						}
					}
				}
				if(flag == false){
					for( int i = 0 ;i < m_calc.GetRespawnNum (eTeamSide.SIDE_B);++i){
						id = m_calc.GetRespawn (eTeamSide.SIDE_B, i);
						unit_info = m_calc.GetUnitInfo (id);
						if( unit_info.kind == EWeaponKind.LANCE){
							flag = true;
							break;
						}
					}

				}
				if(flag == false){
					rand = MathUtil.RandNextInt(m_calc.GetRespawnNum (eTeamSide.SIDE_B));
					id = m_calc.GetRespawn (eTeamSide.SIDE_B, rand);
					unit_info = m_calc.GetUnitInfo (id);
				}
			}else {
				bool flag = false;
				for( int i = 0 ;i < m_calc.GetRespawnNum (eTeamSide.SIDE_B);++i){
					id = m_calc.GetRespawn (eTeamSide.SIDE_B, i);
					unit_info = m_calc.GetUnitInfo (id);
					if( unit_info.kind == set_kind){
						flag = true;
						break;
					}
				}
				if( flag == false){
					return false;
				}
			}

		}

		// The candidate is rejected if it costs more than torchCostNow_e, has under 50% life
		// (example: 40/100 gives 40) or still has coolTime left.
		if (m_calc.torchCostNow_e < unit_info.sallyCost) {
			return false;
		}
		float life = (float) unit_info.life/(float)unit_info.lifeMax * 100f;
		if (life >= 50) {
		} else {
			return false;
		}
		
		if (unit_info.coolTime > 0 ) {
			return false;
		}

		{///逃走機 雑
			// About 90 of every 100 draws give the unit a one-time escape permission, which
			// ArenaAiEscapeThinking uses.
			var rand2 = MathUtil.RandNextInt(100);
			bool esc_flag = false;
			if(rand2 < 90)
			{
				esc_flag = true;
			}
			unit_info.arenaAiData.m_escFlag = esc_flag;
		}
		{//スキル設定　
			unit_info.arenaAiData.m_skillRule = 0;
		}
		rand = MathUtil.RandNextInt (100);
		if (startFlag) {///==初手==
			// An opening sally without a lane goes to RANE_1 on draws 0..50 and to RANE_2
			// otherwise.
			if( set_rane == eBattleRane.NUM ){
				if (rand <= 50 ) {
					m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
				} else {
					m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id);
				}
			}else {
				m_calc.SetSallyUnit_e ((int)set_rane, id);
			}
			return true;
		} else {///==通常==

			switch(m_arena_tactics ){
				case EArenaTacticse.NORMAL:{//戦況☆戦略はなく攻める.
							// Under NORMAL, an empty side B rane is filled first, with rane 1
							// checked before rane 2.
							if( m_arena_br1_count.Count == 0 ){//敵手薄に.
								m_calc.SetSallyUnit_e ( (int)eBattleRane.RANE_1, id );
								return true;
							}
							if( m_arena_br2_count.Count == 0 ){//敵手薄に.
								m_calc.SetSallyUnit_e ( (int)eBattleRane.RANE_2, id );
								return true;
							}
							{
								// Records whether side B already has a SHIELD in each rane. LANCE,
								// SHIELD and some SWORD, BOW and HAMMER branches send the unit to
								// the other rane when its first choice already has one.
								bool shield_br1 = false;
								bool shield_br2 = false;
								for( int  i= 0 ;i < m_arena_br1_count.Count;++i){
									if( m_calc.GetUnitInfo(m_arena_br1_count[i]).kind == EWeaponKind.SHIELD){
										shield_br1 = true;
										break;
									}
								}
								for( int i = 0 ;i < m_arena_br2_count.Count;++i){
									if( m_calc.GetUnitInfo(m_arena_br2_count[i]).kind == EWeaponKind.SHIELD){
										shield_br2 = true;
										break;
									}
								}


								// LANCE and SHIELD share one rule. On rand <= 50, the rane with
								// more side A units is chosen, with ties going to rane 1.
								// Otherwise, the rane with fewer side B units is chosen, with ties
								// going to rane 1. Either choice is flipped if side B already has
								// a SHIELD there.
								if(unit_info.kind == EWeaponKind.LANCE ){//攻撃は敵の少ない方にとりあえず.
									if( rand <= 50){
										if(m_arena_ar1_count.Count >= m_arena_ar2_count.Count){
											if( shield_br1 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}
										}else {
											if( shield_br2 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}
										}
										
									}else {
										if( m_arena_br1_count.Count <= m_arena_br2_count.Count ){
											if( shield_br1 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}
										}else {
											if( shield_br2 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}
										}
									}
									return true;
								}
								if(unit_info.kind == EWeaponKind.SHIELD ){//シールドの仕事は前線維持.

									if( rand <= 50){
										if(m_arena_ar1_count.Count >= m_arena_ar2_count.Count){
											if( shield_br1 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}
										}else {
											if( shield_br2 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}
										}
									}else {
										if( m_arena_br1_count.Count <= m_arena_br2_count.Count ){
											if( shield_br1 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}
										}else {
											if( shield_br2 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}
										}
									}
									return true;
								}
								// On rand <= 50, a SWORD goes to the rane with fewer side A units,
								// with ties going to rane 2, and ignores shields. Otherwise it
								// follows the side B count rule with the shield flip.
								if(unit_info.kind == EWeaponKind.SWORD){
									if( rand <= 50 ){
										if(m_arena_ar1_count.Count >= m_arena_ar2_count.Count ){
											m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
										}else {
											m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
										}
									}else {
										if( m_arena_br1_count.Count <= m_arena_br2_count.Count ){
											if( shield_br1 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}
										}else {
											if( shield_br2 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}
										}
										
									}
									return true;
								}
								// On rand <= 50, a BOW joins the first rane holding a side A
								// LANCE, with rane 1 checked first. If there is none, it goes to
								// the rane with fewer side A units, with ties going to rane 2.
								if(unit_info.kind == EWeaponKind.BOW ){//遠距離攻撃は敵の少ない方に.
									if( rand <= 50){
										for( int i = 0 ;i < m_arena_ar1_count.Count;++i){
											if( m_calc.GetUnitInfo(m_arena_ar1_count[i]).kind == EWeaponKind.LANCE ){
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
												return true;
											}
										}
										for( int i = 0 ;i < m_arena_ar2_count.Count;++i){
											if( m_calc.GetUnitInfo(m_arena_ar2_count[i]).kind == EWeaponKind.LANCE ){
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
												return true;
											}
										}
										if( m_arena_ar1_count.Count >= m_arena_ar2_count.Count ){
											m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
										}else {
											m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
										}
									}else {
										if( m_arena_br1_count.Count <= m_arena_br2_count.Count ){
											if( shield_br1 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}
										}else {
											if( shield_br2 == false ){//シールドの仕事は前線維持.
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
											}else {
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
											}
										}
										
									}
									return true;
								}

								//ハンマー.
								if(unit_info.kind == EWeaponKind.HAMMER ){
									if( rand <= 50){
										for( int i = 0 ;i < m_arena_br1_count.Count;++i){
											if( m_calc.GetUnitInfo(m_arena_br1_count[i]).kind == EWeaponKind.LANCE ){
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
												return true;
											}
										}
										for( int i = 0 ;i < m_arena_br2_count.Count;++i){
											if( m_calc.GetUnitInfo(m_arena_br2_count[i]).kind == EWeaponKind.LANCE ){
												m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
												return true;
											}
										}
										if(m_arena_ar1_count.Count >= m_arena_ar2_count.Count){
											m_calc.SetSallyUnit_e ( (int)eBattleRane.RANE_2, id );
										}else {
											m_calc.SetSallyUnit_e ( (int)eBattleRane.RANE_1, id );
										}
										
									}else {
										if(m_arena_br1_count.Count <= m_arena_br2_count.Count ){
											m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_1, id );
										}else{
											m_calc.SetSallyUnit_e ((int)eBattleRane.RANE_2, id );
										}
									}
									return true;
								}
							}
							// Kinds not handled above leave the switch without a sally, so the
							// method returns false.
							break;

				}//End NORMAL.
				// Danger and safety tactics send the unit straight into the named rane, whatever
				// its kind.
				case EArenaTacticse.RANE1_DANGER:{
					m_calc.SetSallyUnit_e((int)eBattleRane.RANE_1 , id );
					return true;
				}
				case EArenaTacticse.RANE2_DANGER:{
					m_calc.SetSallyUnit_e((int)eBattleRane.RANE_2 , id );
					return true;
				}
				case EArenaTacticse.RANE1_SAFETY:{
					m_calc.SetSallyUnit_e((int)eBattleRane.RANE_1 , id );
					return true;
				}
				case EArenaTacticse.RANE2_SAFETY:{
					m_calc.SetSallyUnit_e((int)eBattleRane.RANE_2 , id );
					return true;
				}
			}// End switch 
		}
		
		return false;
	}
	
	/// <summary>
	/// Ids of deployed units per rane, side A in the ar lists and side B in the br lists.
	/// OperationThinking rebuilds them on each pass.
	/// </summary>
	private List<long> m_arena_ar1_count = new List<long>();
	private List<long> m_arena_ar2_count = new List<long>();
	private List<long> m_arena_br1_count = new List<long>();
	private List<long> m_arena_br2_count = new List<long>();
	/// <summary>
	/// Furthest x of any side A unit in each rane, as a percent of field_max_width.
	/// </summary>
	private int m_arena_rane1_range = 0;
	private int m_arena_rane2_range = 0;
	/// <summary>
	/// Side A's imperial HP as a percent of its maximum.
	/// </summary>
	private int m_arena_touch_per = 0;
	private EArenaTacticse m_arena_tactics = EArenaTacticse.NORMAL;
	/// <summary>
	/// Mean life percentage per side and rane. An empty group stays at 0.
	/// </summary>
	private int m_arena_average_a1 = 0;
	private int m_arena_average_a2 = 0;
	private int m_arena_average_b1 = 0;
	private int m_arena_average_b2 = 0;
	/// <summary>
	/// 戦争に対する戦略は何通りがあるか.
	/// </summary>
	public enum EArenaTacticse{
		NONE = 0,
		NORMAL,
		RANE1_DANGER,
		RANE2_DANGER,
		RANE1_SAFETY,
		RANE2_SAFETY,
	}
	//状況判断する.
	void OperationThinking(){
		// Everything is cleared first, so the tactics reflect only units deployed right now. Units
		// in a rane other than RANE_1 or RANE_2 are ignored.
		m_arena_ar1_count.Clear();
		m_arena_ar2_count.Clear();
		m_arena_br1_count.Clear();
		m_arena_br2_count.Clear();
		m_arena_rane1_range = 0;
		m_arena_rane2_range = 0;
		m_arena_touch_per = 0;
		m_arena_average_a1 = 0;
		m_arena_average_a2 = 0;
		m_arena_average_b1 = 0;
		m_arena_average_b2 = 0;

		for (int i = 0; i < m_calc.unitLength; ++i) 
		{
			BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
			if (unit_info.goFlag) {//出撃してたら.
				if (unit_info.side == eTeamSide.SIDE_A) {
					if(unit_info.rane == eBattleRane.RANE_1){
						m_arena_ar1_count.Add(unit_info.id);
					}
					if(unit_info.rane == eBattleRane.RANE_2){
						m_arena_ar2_count.Add(unit_info.id);
					}
				}
				if (unit_info.side == eTeamSide.SIDE_B) {
					if(unit_info.rane == eBattleRane.RANE_1){
						m_arena_br1_count.Add(unit_info.id);
					}
					if(unit_info.rane == eBattleRane.RANE_2){
						m_arena_br2_count.Add(unit_info.id);
					}
				}
			}
		}
		int[] count_ar1 = new int[m_arena_ar1_count.Count];
		int[] count_ar2 = new int[m_arena_ar2_count.Count];
		int[] count_br1 = new int[m_arena_br1_count.Count];
		int[] count_br2 = new int[m_arena_br2_count.Count];
		for (int i = 0; i < m_arena_ar1_count.Count; ++i) {//自分の存在する最大の射程　X平均体力%.

			BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_arena_ar1_count[i]);
			// The percent is truncated. Example: x 420 on a field 500 wide gives 84, which meets
			// the 80 danger mark.
			int temp_1_range = (int)((float)unit_info.x/(float)m_calc.field_max_width * 100);
			if( m_arena_rane1_range <= temp_1_range){
				m_arena_rane1_range = temp_1_range;
			}
			count_ar1[i] = (int)( (float)unit_info.life / (float)unit_info.lifeMax * 100);
		}
		for (int i = 0; i < m_arena_ar2_count.Count; ++i) {//自分の存在する最大の射程　X平均体力%.
			
			BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_arena_ar2_count[i]);
			int temp_2_range = (int)((float)unit_info.x/(float)m_calc.field_max_width * 100);
			if( m_arena_rane2_range <= temp_2_range){
				m_arena_rane2_range = temp_2_range;
			}

			count_ar2[i] = (int)((float)unit_info.life / (float)unit_info.lifeMax * 100);

		}
		for (int i = 0; i < m_arena_br1_count.Count; ++i) {
			
			BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_arena_br1_count[i]);
			count_br1[i] = (int)( (float)unit_info.life / (float)unit_info.lifeMax * 100);
		}
		for (int i = 0; i < m_arena_br2_count.Count; ++i) {
			
			BattleUnitInfo unit_info = m_calc.GetUnitInfo (m_arena_br2_count[i]);
			count_br2[i] = (int)((float)unit_info.life / (float)unit_info.lifeMax * 100);
			
		}

		for (int i = 0; i < count_ar1.Length; ++i) {
			m_arena_average_a1 += count_ar1[i];
		}
		for (int i = 0; i < count_ar2.Length; ++i) {
			m_arena_average_a2 += count_ar2[i];
		}
		for (int i = 0; i < count_br1.Length; ++i) {
			m_arena_average_b1 += count_br1[i];
		}
		for (int i = 0; i < count_br2.Length; ++i) {
			m_arena_average_b2 += count_br2[i];
		}
		//平均値.
		if (count_ar1.Length > 0) {
			// Integer division truncates the mean. Example: 90 and 75 give 165 / 2 = 82.
			m_arena_average_a1 /= count_ar1.Length;
		}
		if (count_ar2.Length > 0) {
			m_arena_average_a2 /= count_ar2.Length;
		}
		if (count_br1.Length > 0) {
			m_arena_average_b1 /= count_br1.Length;
		}
		if (count_br2.Length > 0) {
			m_arena_average_b2 /= count_br2.Length;
		}
		m_arena_touch_per = (int)((float)m_calc.GetImperialHp ((int)eTeamSide.SIDE_A) / (float)m_calc.GetImperialMaxHp((int)eTeamSide.SIDE_A)*100);



		{//戦況判断.
			// Checks run in order and the first match wins. With both ranes empty of side A, the
			// tactic is NORMAL. A rane with no side A units gets SAFETY. A rane where a side A
			// unit reached 80% with no side B units there gets DANGER. Otherwise it gets DANGER if
			// side A's mean life leads by more than 40.
			if (m_arena_ar1_count.Count == 0 && m_arena_ar2_count.Count == 0) {
				m_arena_tactics = EArenaTacticse.NORMAL;
			} else if (m_arena_ar1_count.Count == 0) {//レーン1に自軍出撃ゼロ.
				m_arena_tactics = EArenaTacticse.RANE1_SAFETY;
			} else if (m_arena_ar2_count.Count == 0) {//レーン2に自軍出撃ゼロ.
				m_arena_tactics = EArenaTacticse.RANE2_SAFETY;
			} else if (m_arena_rane1_range >= 80 && m_arena_br1_count.Count == 0) {//レーン1に敵が80％以上侵入して出撃ゼロ.
				m_arena_tactics = EArenaTacticse.RANE1_DANGER;
			} else if (m_arena_rane2_range >= 80 && m_arena_br2_count.Count == 0) {//レーン2に敵が80％以上侵入して出撃ゼロ.
				m_arena_tactics = EArenaTacticse.RANE2_DANGER;
			} else if (m_arena_average_a1 > m_arena_average_b1) {//レーン1に不利な戦闘.
				// Example: a1 = 90 and b1 = 45 differ by 45, which gives RANE1_DANGER. Rane 2 is
				// compared only when a1 does not exceed b1.
				if( System.Math.Abs(m_arena_average_a1 - m_arena_average_b1) > 40){//40以上の差が開いてる場合.
					m_arena_tactics = EArenaTacticse.RANE1_DANGER;
				}else {
					m_arena_tactics = EArenaTacticse.NORMAL;
				}
			} else if (m_arena_average_a2 > m_arena_average_b2) {//レーン2に不利な戦闘.
				if( System.Math.Abs(m_arena_average_a2 - m_arena_average_b2) > 40){//40以上の差が開いてる場合.
					m_arena_tactics = EArenaTacticse.RANE2_DANGER;
				}else {
					m_arena_tactics = EArenaTacticse.NORMAL;
				}
			} else {
				m_arena_tactics = EArenaTacticse.NORMAL;
			}
		}//End 戦況判断.
	}

	/// <summary>
	/// トーチLvupを考える.
	/// </summary>
	private	void ArenaAiTorchUpThinking(){

		// At torch level 2 a level-up is requested on every pass from frame 450. At level 3 one is
		// requested when either rane's side A front is at or below 50% and side B has four or more
		// units deployed.
		if (m_calc.torchLv_e == 2) {
			if(m_calc.GameFrameNum >= 450){
				ArenaAiTorchUp();
			}
		}
		if (m_calc.torchLv_e == 3) {
			if( m_arena_rane1_range <= 50 || m_arena_rane2_range <= 50){
				if( m_arena_br1_count.Count + m_arena_br2_count.Count >= 4 )
				{
					ArenaAiTorchUp();
				}
			}
		}
	}

	/// <summary>
	/// 出撃するか考える.
	/// </summary>
	private void ArenaAiSallyThinking(){

		// About 30 passes in 100 skip deploying. The rest try a normal ArenaAiSally, which can
		// still fail its own checks.
		int rand = MathUtil.RandNextInt(100);
		if ( rand < 70) {//３０％で出撃中止.
			ArenaAiSally(false);
			
		} else {//出撃中止.
			
		}
	}


	/// <summary>
	/// 撤退を考える.
	/// </summary>
	private void ArenaAiEscapeThinking(){
		int rand = MathUtil.RandNextInt (100);
		// Half of the passes consider retreat. Under a DANGER tactic, side B units in the other
		// rane with escape permission are pulled back, but only if that rane has two or more side
		// B units.
		if (rand < 50) {
			if (m_arena_tactics == EArenaTacticse.RANE1_DANGER) {
				if (m_arena_br2_count.Count >= 2) {
					for (int i = 0; i < m_calc.unitLength; ++i) {
						BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
						// Each match overwrites playAutoEscId_e, so after the loop it holds the
						// last match, and every matched unit loses its permission.
						if (unit_info.arenaAiData.m_escFlag) {
							if (unit_info.side == eTeamSide.SIDE_B) {
								if( unit_info.rane == eBattleRane.RANE_2){
									if (unit_info.goFlag) {
										m_calc.playAutoEscFlag_e = true;
										m_calc.playAutoEscId_e = unit_info.id;
										unit_info.arenaAiData.m_escFlag = false;
									}
								}
							}
						}
					}
				}
			} else if (m_arena_tactics == EArenaTacticse.RANE2_DANGER) {
				if (m_arena_br1_count.Count >= 2) {
					for (int i = 0; i < m_calc.unitLength; ++i) {
						BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
						if (unit_info.arenaAiData.m_escFlag) {
							if (unit_info.side == eTeamSide.SIDE_B) {
								if( unit_info.rane == eBattleRane.RANE_1){
									if (unit_info.goFlag) {
										m_calc.playAutoEscFlag_e = true;
										m_calc.playAutoEscId_e = unit_info.id;
										unit_info.arenaAiData.m_escFlag = false;
									}
								}
							}
						}
					}
				}
			} else {
				for (int i = 0; i < m_calc.unitLength; ++i) {
					BattleUnitInfo unit_info = m_calc.GetUnitInfo (i);
					if (unit_info.arenaAiData.m_escFlag) {
						if (unit_info.side == eTeamSide.SIDE_B) {
							if (unit_info.goFlag) {
								bool next = false;
								if( unit_info.rane == eBattleRane.RANE_1){
									// Under other tactics, a unit retreats only when side A's mean
									// life in its rane is below side B's by less than 40. The unit
									// must also stand between 40% and 60% of the field width with
									// at most 10% life.
									if( m_arena_average_a1 < m_arena_average_b1 && System.Math.Abs( m_arena_average_a1 - m_arena_average_b1)< 40 ){
										next = true;
									}
								}else {
									if( m_arena_average_a2 < m_arena_average_b2 && System.Math.Abs( m_arena_average_a2 - m_arena_average_b2)< 40 ){
										next = true;
									}
								}
								if( next )
								{
									var px =(int)(( (float)unit_info.x / (float)m_calc.field_max_width ) *100 );
									if( 60 >= px && px >= 40 ){
										float per = (float)unit_info.life / (float)unit_info.lifeMax * 100;
										if (per <= 10) {
											m_calc.playAutoEscFlag_e = true;
											m_calc.playAutoEscId_e = unit_info.id;
											unit_info.arenaAiData.m_escFlag = false;
										}
									}
								}
							}
						}
					}
				}
			}
		} else {
			
		}
	}

	/// <summary>
	/// スキル発動を考える.
	/// </summary>
	private void ArenaAiSkillThinking(){
		// cost and skill_id persist across loop iterations, so a unit whose slot matches no branch
		// reuses the previous unit's values.
		int cost = 0 ;
		int skill_id = -1 ;
		for( int i = 0 ;i < m_calc.unitLength;++i){
			BattleUnitInfo unit_info = m_calc.GetUnitInfo(i);
			PlayerDataInfo pd = m_calc.GetPlayerData(i);
			if( unit_info.arenaAiData.m_skillSlot == -1){
				continue;
			}
			if( unit_info.arenaAiData.m_skillCount > 0){
				continue;
			}
			// Draws above 90 skip the unit for this pass. The unit also needs to be on side B,
			// deployed and facing an opponent.
			var rand = MathUtil.RandNextInt(100);
			if( rand > 90){
				continue;
			}

			if( unit_info.side == eTeamSide.SIDE_B)
			{
				if( unit_info.goFlag ){
					if( unit_info.vsId != -1)
					{
						// The table cost comes from the skill's LVLUP_COST and the slot's level.
						// It is scaled by CON_TERM percent and truncated, then cut by any
						// COST_DOWN percent. Example: table 200 with CON_TERM 50 gives 100, and
						// COST_DOWN 20 then gives 80.
						if( unit_info.arenaAiData.m_skillSlot + 1 == 1)
						{
							cost = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill( pd.skill1_id).GetParam(ParamSkill.LVLUP_COST), pd.skill1_lv );
							skill_id = pd.skill1_id;
						}else if( unit_info.arenaAiData.m_skillSlot + 1 == 2)
						{
							cost = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill( pd.skill2_id).GetParam(ParamSkill.LVLUP_COST), pd.skill2_lv );
							skill_id = pd.skill2_id;
						}else if( unit_info.arenaAiData.m_skillSlot + 1 == 3)
						{
							cost = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill( pd.skill3_id).GetParam(ParamSkill.LVLUP_COST), pd.skill3_lv );
							skill_id = pd.skill3_id;
						}
						cost = (int)(ParamCommon.GetSkill(skill_id).GetParam(ParamSkill.CON_TERM) * cost /100f);
						if( unit_info.skillManeger.SearchReceiveDataEff(eSkillEfficacy.COST_DOWN)){
							cost = cost * ( 100 - unit_info.skillManeger.GetSkillAddData(eSkillEfficacy.COST_DOWN))/100;
						}
						
						// Rule 0 queues one activation when torchCostNow_e covers the cost once.
						// Rule 1 queues two activations when it covers twice the cost.
						if( unit_info.arenaAiData.m_skillRule == 0){
							if( m_calc.torchCostNow_e >= cost){
								unit_info.arenaAiData.m_skillCount = 1;//1回スキル発動.
							}
						}
						//ゲージが十分に溜まった場合のみ発動.
						if( unit_info.arenaAiData.m_skillRule == 1){
							if( m_calc.torchCostNow_e >=  cost * 2){
								unit_info.arenaAiData.m_skillCount = 2;//2回スキル発動.
							}
						}
					}
				}
			}
		}
		
		// Pending activations are sent only while skillTimeMax is 0 or less. Each one sets
		// playAutoSkillId_e and uses up one count. A later unit in the same pass overwrites the
		// id.
		for( int i = 0 ;i < m_calc.unitLength;++i){
			BattleUnitInfo unit_info = m_calc.GetUnitInfo(i);
			if( unit_info.arenaAiData.m_skillSlot == -1){
				continue;
			}
			if( unit_info.arenaAiData.m_skillCount == 0){
				continue;
			}
			if( unit_info.side == eTeamSide.SIDE_B)
			{
				if( unit_info.goFlag ){
					if( unit_info.skillTimeMax > 0)
					{
						continue;
					}
				
					if( unit_info.arenaAiData.m_skillSlot == 0)
					{
						m_calc.playAutoSkillId_e = unit_info.id;
						unit_info.arenaAiData.m_skillCount --;
					}else if( unit_info.arenaAiData.m_skillSlot == 1)
					{
						m_calc.playAutoSkillId_e = unit_info.id;
						unit_info.arenaAiData.m_skillCount --;
					}else if( unit_info.arenaAiData.m_skillSlot == 2)
					{
						m_calc.playAutoSkillId_e = unit_info.id;
						unit_info.arenaAiData.m_skillCount --;
					}
				}
			}
		}
	}
}
