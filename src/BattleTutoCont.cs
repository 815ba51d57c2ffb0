/*
 * Runs the scripted tutorial battles. InitStart picks one of six tutorial kinds from the battle
 * type and quest number. After that, each Updata call advances that kind's step machine, which
 * pauses and resumes the battle, pans the camera, locks and unlocks unit slots and wakes the
 * drama. Every handler follows one pattern: a step asks for its successor through m_TutoStepReq,
 * and the next call adopts it and restarts m_CntTutoStep. ChkButtonPossible1 and
 * ChkButtonPossible2 read the same kind and step to tell the UI which buttons may be pressed, so
 * they must match the waits in the handlers.
 */
using UnityEngine;

/// <summary>
/// Holds one battle's tutorial state. Much of what it changes is static state on ComBattle,
/// ComDrama and BattleDispState, not fields of this object, so its effects outlive any single call.
/// </summary>
public class BattleTutoCont
{
	//================================================================//

	//---------- PUBLIC ---------//
	public enum eTutoNo
	{
		/// <summary>
		/// NONE means no tutorial. Updata returns at once, and both ChkButtonPossible methods find
		/// no case for it and fall through to allowing every button.
		/// </summary>
		NONE=-1,
		
		/// <summary>
		/// Each kind from BATTLE to SKILL has its own step enum and handler: BATTLE uses eTutoStep,
		/// FRIEND eTutoStepA, WEAPON_SET1 to WEAPON_SET3 eTutoStepB to eTutoStepD, BOMB eTutoStepE
		/// and SKILL eTutoStepF.
		/// </summary>
		BATTLE=0,
		FRIEND,
		WEAPON_SET1,
		WEAPON_SET2,
		WEAPON_SET3,
		BOMB,
		SKILL,
		
		/// <summary>
		/// NUM counts the six kinds (value 6) and is never assigned to m_TutoNo by this class.
		/// </summary>
		NUM,
	};

	//************************************************//

	public enum eTutoStep
	{
		/// <summary>
		/// Steps run in declaration order because each handler advances with m_TutoStep + 1, so the
		/// values decide what comes next, not the names: STEP01B is 2 and STEP02 is 3. Inserting or
		/// removing a member shifts every later value. It also moves the thresholds that
		/// ChkButtonPossible1 and ChkButtonPossible2 compare against, such as STEP32, which is 51
		/// here.
		/// </summary>
		STEP00=0,// "0_戦闘_初期.xml"(セミドラマ)
		STEP01,
		STEP01B,
		STEP02,
		STEP02B,
		STEP03,
		STEP04,
		STEP05,
		STEP06,
		STEP07,
		STEP08,
		STEP09,

		/// <summary>
		/// STEP09B (value 12) and STEP09C (value 13) sit between STEP09 and STEP10, so STEP09's +1
		/// reaches STEP09B, not STEP10.
		/// </summary>
		STEP09B,
		STEP09C,

		STEP10,
		STEP10B,
		STEP11,
		STEP11B,
		STEP12,
		STEP12B,
		STEP13,
		STEP14,
		STEP15,
		STEP16,

		STEP16B,
		STEP16C,
		STEP16D,

		STEP17,
		STEP17B,
		STEP17C,
		STEP18,
		STEP18B,
		STEP18C,
		STEP18D,
		STEP19,
		STEP19B,
		STEP20,
		STEP21,
		STEP21B,
		STEP22,
		STEP23,
		STEP24,
		STEP25,
		STEP26,
		STEP27,

		STEP27B,

		STEP28,
		STEP29,

		STEP29B,

		STEP30,
		STEP31,
		STEP32,
		STEP33,
		
		/// <summary>
		/// NUM is 53, one past STEP33. It is a count only, and no handler ever requests it, since
		/// STEP33 requests nothing.
		/// </summary>
		NUM,
	};

	//************************************************//

	public enum eTutoStepA
	{
		/// <summary>
		/// FRIEND steps. STEP07 (value 8) has no case in ContTutorialFriend, so reaching it ends
		/// the sequence, and from then on both button checks allow everything.
		/// </summary>
		STEP00=0,// // "0_フレンドゴースト.xml"
		STEP01,
		STEP01B,
		STEP02,
		STEP03,
		STEP04,
		STEP05,
		STEP06,
		STEP07,

		NUM,
	};

	//************************************************//

	public enum eTutoStepB
	{
		/// <summary>
		/// The names skip STEP14, so values drift from names: STEP13 is 14 because STEP01B takes 2,
		/// and the next member, STEP15, is 15. That member is what STEP13's +1 reaches in
		/// ContTutorialWeaponSet1.
		/// </summary>
		STEP00=0,// "2_兵装1.xml"(セミドラマ)
		STEP01,
		STEP01B,
		STEP02,
		STEP03,
		STEP04,
		STEP05,
		STEP06,
		STEP07,
		STEP08,
		STEP09,
		STEP10,
		STEP11,
		STEP12,
		STEP13,
		STEP15,// "2_兵装1.xml"(セミドラマ)
		STEP16,
		STEP17,
		STEP18,
		STEP19,
		STEP20,
		STEP21,
		STEP22,
		STEP23,
		STEP24,
		STEP25,
		STEP26,
		STEP27,
		STEP28,
		STEP29,
		STEP30,
		/// <summary>
		/// STEP30B (value 31) sits between STEP30 and STEP31, so STEP30's +1 lands here before the
		/// touch steps that follow.
		/// </summary>
		STEP30B,
		STEP31,
		STEP32,
		STEP33,
		STEP34,
		STEP35,
		STEP36,
		STEP37,
		STEP38,
		STEP39,
		
		NUM,
	};

	//************************************************//

	public enum eTutoStepC
	{
		/// <summary>
		/// No STEP06 exists, so STEP05 (value 7) is followed directly by STEP07 (value 8). The
		/// extra STEP01B and STEP01C push every later value one or two above its name.
		/// </summary>
		STEP00=0,// "3_兵装2.xml"(セミドラマ)
		STEP01,
		STEP01B,
		STEP01C,
		STEP02,
		STEP03,
		STEP04,
		STEP05,
		STEP07,
		STEP08,
		STEP09,
		STEP10,
		STEP11,
		STEP12,
		STEP13,
		STEP14,
		STEP15,
		STEP16,
		STEP17,
		STEP18,
		STEP19,
		STEP20,
		STEP21,
		STEP22,
		STEP23,
		STEP24,
		STEP25,
		STEP26,
		STEP27,
		STEP28,
		STEP29,
		STEP30,
		STEP31,
		STEP32,
		STEP33,
		STEP34,
		STEP35,
		STEP36,
		STEP37,
		STEP38,
		STEP39,
		
		NUM,
	};

	//************************************************//

	public enum eTutoStepD
	{
		/// <summary>
		/// From STEP02 (value 4) to STEP14 (value 16), values run two ahead of the names. STEP25 is
		/// absent, so STEP24 (27) is followed by STEP26 (28). The handler stops at the empty STEP32
		/// case (value 34), so it never reaches STEP33 or any later member.
		/// </summary>
		STEP00=0,// "4_兵装3.xml"(フル)
		STEP01,
		STEP01B,
		STEP01C,
		STEP02,
		STEP03,
		STEP04,
		STEP05,
		STEP06,
		STEP07,
		STEP08,
		STEP09,
		STEP10,
		STEP11,
		STEP12,
		STEP13,
		STEP14,
		STEP14B,
		STEP15,
		STEP16,
		STEP17,
		STEP18,
		STEP19,
		STEP20,
		STEP21,
		STEP22,
		STEP23,
		STEP24,
		STEP26,
		STEP27,
		STEP28,
		STEP29,
		STEP30,
		STEP31,
		STEP32,
		STEP33,
		STEP34,
		/// <summary>
		/// STEP45 follows STEP34 directly (values 36 and 37), so the names give no hint of the gap.
		/// </summary>
		STEP45,
		STEP46,
		STEP47,
		STEP48,
		STEP49,
		
		NUM,
	};

	//************************************************//

	public enum eTutoStepE
	{
		/// <summary>
		/// BOMB steps. STEP06 (value 7) has no case in ContTutorialBomb, so reaching it ends the
		/// sequence, and both button checks then allow everything.
		/// </summary>
		STEP00=0,// "5_ボム.xml"
		STEP01,
		STEP01B,
		STEP02,
		STEP03,
		STEP04,
		STEP05,
		STEP06,

		NUM,
	};

	//************************************************//

	public enum eTutoStepF
	{
		/// <summary>
		/// Here the values equal the numbers in the names, STEP00 to STEP32 being 0 to 32. The
		/// handler's last case is the empty STEP30, which both button checks treat as the point
		/// where everything is allowed.
		/// </summary>
		STEP00=0,// "6_スキル.xml"(セミドラマ)
		STEP01,
		STEP02,
		STEP03,
		STEP04,
		STEP05,
		STEP06,
		STEP07,
		STEP08,
		STEP09,
		STEP10,
		STEP11,
		STEP12,
		STEP13,
		STEP14,
		STEP15,
		STEP16,
		STEP17,
		STEP18,
		STEP19,
		STEP20,
		STEP21,
		STEP22,
		STEP23,
		STEP24,
		STEP25,
		STEP26,
		STEP27,
		STEP28,
		STEP29,
		STEP30,
		STEP31,
		STEP32,
		
		NUM,
	};
	
	//---------- PRIVATE ---------//

	private const int START_COST = 20;
	
	/// <summary>
	/// Set to calc.btlMain at construction. The handlers use it and m_Calc.btlMain side by side,
	/// and unlike m_Calc it is kept after Delete.
	/// </summary>
	private BattleMain		m_BattleMain;
	/// <summary>
	/// Battle calculator that the tutorial pauses and resumes through GameStopOn and GameStopOff,
	/// and whose torch cost, withdrawal flag and player skill id it edits. Delete sets it to null.
	/// </summary>
	private BattleCalc		m_Calc;
	/// <summary>
	/// Which tutorial runs. Only InitStart sets it, and it selects both the handler in Updata and
	/// the rule set in the two button checks.
	/// </summary>
	private eTutoNo			m_TutoNo = eTutoNo.NONE;
	/// <summary>
	/// Current step, an int read as a member of the step enum that matches m_TutoNo. It changes
	/// only at the top of a handler call, by copying m_TutoStepReq.
	/// </summary>
	private int				m_TutoStep;
	/// <summary>
	/// Updates spent in the current step. It is reset to -1 when a step is adopted so that the
	/// step's first update, after AddCount adds 1, sees 0. The == 0 checks that start the drama
	/// depend on this.
	/// </summary>
	private int				m_CntTutoStep = -1;
	/// <summary>
	/// Next step asked for by a handler. Writing it never changes the step at once: the request is
	/// adopted at the start of the following handler call, so every step runs on at least one
	/// update.
	/// </summary>
	private int				m_TutoStepReq;
	/// <summary>
	/// Counts updates with WideCamContFg set during STEP09C of the battle tutorial. That step ends
	/// once the count exceeds 20, that is, after 21 such updates.
	/// </summary>
	private int				m_CntCameraMove;
	
	//================================================================//
	// 初期化
	//================================================================//
	public BattleTutoCont( BattleCalc calc )
	{
		// Reads btlMain from calc right away, so calc must not be null here. The tutorial kind
		// stays NONE until InitStart runs.
		m_Calc = calc;
		m_BattleMain = calc.btlMain;
		m_TutoNo = eTutoNo.NONE;
		m_TutoStep = 0;
		m_TutoStepReq = 0;
		// With step and request both 0 and the counter at -1, the first handler call sees no
		// change of step, adds 1 and runs STEP00 with the counter at 0.
		m_CntTutoStep = -1;
	}

	//================================================================//
	// 種類取得
	//================================================================//
	public eTutoNo TutoNo
	{get{return(m_TutoNo);}}

	/// <summary>
	/// Raw step number. Read it with the step enum that matches TutoNo: the same int means
	/// different steps in different kinds.
	/// </summary>
	public int TutoStep
	{get{return(m_TutoStep);}}
	
	//================================================================//
	// 破棄
	//================================================================//
	~BattleTutoCont()
	{
	}

	//================================================================//
	// 削除
	//================================================================//
	public void Delete()
	{
		// Only the calc reference is dropped. InitStart, every step handler and the
		// ChkButtonPossible2 branches that lift the go locks all go through m_Calc, so none of
		// them may run after this.
		m_Calc = null;
	}

	//================================================================//
	// 開始時
	//================================================================//
	public void InitStart()
	{
		// Starts from NONE on each call, so a kind chosen for an earlier battle does not carry
		// over.
		m_TutoNo = eTutoNo.NONE;
		
		// The battle type alone selects BATTLE. When TutoBattleReqFg is set, a matching quest
		// below overwrites that choice.
		if ( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL )
		{
			// キャンペーンバトルチュートリアル
			m_TutoNo = eTutoNo.BATTLE;
		}
		
		// Each listed quest number selects exactly one of the other five kinds. A quest that
		// matches none leaves the kind as it was set above.
		if ( ComBattle.TutoBattleReqFg )
		{
			if ( ComBattle.QuestNo == 1001001 )
			{// フレンド
				m_TutoNo = eTutoNo.FRIEND;
			}
			else
			if ( ComBattle.QuestNo == 2400001 )
			{// 兵装1(初戦)
				m_TutoNo = eTutoNo.WEAPON_SET1;
			}
			else
			if ( ComBattle.QuestNo == 2400002 )
			{// 兵装2
				m_TutoNo = eTutoNo.WEAPON_SET2;
			}
			else
			if ( ComBattle.QuestNo == 1001005 )
			{
				m_TutoNo = eTutoNo.WEAPON_SET3;// 兵装3
			}
			else
			if ( ComBattle.QuestNo == 1002005 )
			{
				m_TutoNo = eTutoNo.BOMB;// ボム
				// The bomb tutorial gets exactly one bomb: skill id 1, with one use left and one
				// at the start. The calc's player skill id is then set to the same id.
				ComBattle.BomdraSkillId = 1;
				ComBattle.BomdraRestNum = 1;
				ComBattle.BomdraRestStartNum = 1;
				m_Calc.btlDataInfo.playerSkill_id = ComBattle.BomdraSkillId;
			}
			else
			if ( ComBattle.QuestNo == 2400003 )
			{
				m_TutoNo = eTutoNo.SKILL;// スキル
				// The skill tutorial keeps whatever BomdraSkillId already holds and only copies it
				// into the calc.
				m_Calc.btlDataInfo.playerSkill_id = ComBattle.BomdraSkillId;
			}
		}
		
		// TutoBattleFg is written on every call, so it always reflects whether this battle chose a
		// kind.
		if ( m_TutoNo != eTutoNo.NONE )
		{
			ComBattle.TutoBattleFg = true;
		}
		else
		{
			ComBattle.TutoBattleFg = false;
		}
		
		// BossDirFg is only set here, never cleared, so other kinds leave it as other code set it.
		if ( m_TutoNo == eTutoNo.BATTLE )
		{
			ComBattle.BossDirFg = true;
		}
		
		// This runs after the quest branches, so an id copied from BomdraSkillId for SKILL is
		// clamped as well. For example, -1 becomes 0.
		if ( m_Calc.btlDataInfo.playerSkill_id < 0 )
		{// ボムナシはレアスキル1にする
			m_Calc.btlDataInfo.playerSkill_id = 0;
		}
		
		// Step 0 is STEP00 in every step enum, so each kind begins with its setup step.
		m_TutoStep = 0;
	}

	//================================================================//
	// チュートリアル中(チュート№0)
	//================================================================//
	private void ContTutorialNo0()
	{
		// Runs one update of the battle tutorial in a fixed order: adopt a requested step, count
		// the update, read the touch and the kill total, then run the current step's case, which
		// may request the next step.
		int a,unit_cnt;
		bool go_to_next = false;
		
		// The request is adopted before counting. A step requested on the previous update
		// therefore starts now with the counter at -1, which becomes 0 after the increment.
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		// Counts updates in the current step. Updata skips handlers while an alert window shows,
		// so this count pauses with it.
		Utility.AddCount( ref m_CntTutoStep,1 );
		
		// Only this tutorial ignores touches during a step's first 13 updates (counter 0 to 12),
		// so a touch in that window never advances any touch-driven step.
		if ( m_CntTutoStep > 12 )
		{
			if ( ComDrama.IsDramaSleep() )
			{
				// A touch counts only when ComDrama reports sleep, a touch began on this update
				// and no alert window is shown. All three must hold on the same update.
				if ( GameInput.ChkTouchStart() )
				if ( !ComAlart.ChkWindowDisp() )
				{
					go_to_next = true;
				}
			}
		}
		
		// The kill count is rebuilt every update from the whole killEnemyUnitId array, and each
		// entry of 0 or more counts as one killed enemy unit. Thresholds such as 2 or 6 below are
		// therefore battle totals, not kills since the step began.
		unit_cnt = 0;
		for ( a=0; a<m_Calc.btlDataInfo.killEnemyUnitId.Length; a++ )
		{
			if ( m_Calc.btlDataInfo.killEnemyUnitId[a] >= 0 )
			{
				unit_cnt ++;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStep.STEP00:// "0_戦闘_初期.xml"(セミドラマ)
			// Sets the opening state in a single update: no withdrawal, a torch cost of START_COST
			// (20), and the go lock on all five slots 0 to 4. Later steps lift the lock one slot
			// at a time.
			m_Calc.withdrawalFlag = false;
			m_Calc.torchCostNow = (float)START_COST;
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			for ( a=0; a<5; a++ )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( a,true );
			}
			// STEP00 has no wait: the next update already runs STEP01.
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStep.STEP01:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			// The drama starts only on the step's first update (counter 0), so it is not restarted
			// while the start logo plays. OtherTouchCancelSystem is turned off here and set back
			// to true in STEP26.
			if ( m_CntTutoStep == 0 )
			{
				ComDrama.DramaStart( "01_01_040",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
			}
			// The battle is paused only once the start logo has finished. From here on, each
			// GameStopOn is matched by a later step's GameStopOff, and the battle stays paused in
			// between.
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			{
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP01B:
			// Wakes the drama as soon as it reports sleep, with no touch needed, unlike the
			// touch-driven steps later on.
			if ( ComDrama.IsDramaSleep() )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP02:
			// SetCameraNotContReq is called on every update of the step, not once, so the request
			// is renewed for as long as the step lasts. Steps that omit it do not renew it.
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			// Nudges the camera by -5 on each update until GetCameraPosPer reports 10 or less.
			// Because the test is <=, any reading at or below 10 ends the step, not only 10
			// itself.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			if ( m_BattleMain.Disp2D.GetCameraPosPer() <= 10 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP02B:
			// A touch step: go_to_next must be true, which in this tutorial also needs the
			// 13-update delay to have passed.
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP03:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP04:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			// Pans the other way until the reading is 90 or more, then wakes the drama without
			// waiting for a touch.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
			if ( m_BattleMain.Disp2D.GetCameraPosPer() >= 90 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP05:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP06:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			// Pans back until the reading is 0 or less, then wakes the drama.
			if ( m_BattleMain.Disp2D.GetCameraPosPer() <= 0 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP07:
			// Lifts the go lock on slot 0 only and waits for unit panel 0 to be selected. During
			// this step ChkButtonPossible2 lets BASE_PANEL through only for unit_pos 0, so no
			// other panel can be picked.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 0,false );
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 0 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP08:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			// STEP08 passes straight through, adding one update between the selection and the
			// sortie.
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStep.STEP09:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			// Waits until slot 0's unit has sortied, which ChkButtonPossible2 allows only through
			// SORTIE_LANE2 at this step. The battle resumes here.
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[0].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP09B:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			// Fires on exactly the 16th update of the step (counter 15). The counter climbs by one
			// per update from 0, so the == test is reached once.
			if ( m_CntTutoStep == 15 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP09C:
			// Counts updates in which WideCamContFg is set, not necessarily in a row. After 21 of
			// them (count above 20) the battle resumes. Until then it stays paused from STEP09B,
			// so the camera is moved while the battle stands still.
			if ( m_BattleMain.Disp2D.WideCamContFg )
			{
				m_CntCameraMove ++;
			}
			
			if ( m_CntCameraMove > 20 )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP10:
			// Waits for the first kill of the battle.
			if ( unit_cnt > 0 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP10B:
			// Pauses on the 31st update after the first kill (counter 30), so the battle runs on
			// briefly before the drama continues.
			if ( m_CntTutoStep >= 30 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP11:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP11B:
			if ( go_to_next )
			{
				// The second touch of the pair resumes the battle.
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP12:
			// Waits until slot 1 reports that it can go. STEP12B then lets 16 more updates pass
			// (counter 15) before pausing.
			if ( BattleDispState.s_Chara_State[1].m_Chara_IsGoEnable )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP12B:
			if ( m_CntTutoStep >= 15 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP13:
			// Same pattern as STEP07, now for slot 1. ChkButtonPossible2 allows BASE_PANEL for
			// unit_pos 1 at this step.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 1,false );
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 1 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP14:
			// Slot 1 sorties through SORTIE_LANE1, the only lane ChkButtonPossible2 opens at this
			// step. Slot 0 used SORTIE_LANE2 at STEP09.
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[1].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP15:
			// Pass-through step.
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStep.STEP16:
			// Waits for a battle total of two kills.
			if ( unit_cnt >= 2 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP16B:
			// STEP16B waits for contBossFlag to turn on and STEP16C for it to turn off again, so
			// the tutorial follows a boss appearing and then clearing.
			if ( m_Calc.contBossFlag )
			{// ボス
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP16C:
			if ( !m_Calc.contBossFlag )
			{
				// Calls TorchCostAdd(5) once, on the update the flag clears, because the step
				// changes straight after.
				m_Calc.TorchCostAdd( 5 );
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP16D:
			// Waits 15 updates (counter 0 to 14) before panning. It then pans +5 per update until
			// the reading reaches 80, and only then pauses and wakes the drama.
			if ( m_CntTutoStep >= 15 )
			{
				m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
				if ( m_BattleMain.Disp2D.GetCameraPosPer() >= 80 )
				{
					m_Calc.GameStopOn();
					ComDrama.DramaWakeup();
					m_TutoStepReq = m_TutoStep + 1;
				}
			}
			break;
		
		case (int)eTutoStep.STEP17:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP17B:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP17C:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP18:
			// Waits for ScaleLevel 2 or higher. ChkButtonPossible1 opens the three scale buttons
			// only during this step.
			if ( m_BattleMain.Disp2D.ScaleLevel >= 2 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP18B:
			// Advances on the 16th update (counter 15) without any touch.
			if ( m_CntTutoStep >= 15 )
			{// xml 上の問題で一旦止める
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP18C:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP18D:
			if ( go_to_next )
			{
				// The last touch of this block resumes the battle.
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP19:
			// The step waits for the third kill overall, and also advances if the total has
			// already passed it.
			if ( unit_cnt >= 3 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP19B:
			// Pauses on the 31st update after the third kill.
			if ( m_CntTutoStep >= 30 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStep.STEP20:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP21:
			// Lets the battle run 76 updates (counter 0 to 75) before pausing again.
			if ( m_CntTutoStep >= 75 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP21B:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP22:
			if ( go_to_next )
			{
				// Adds 30 to the torch cost on the touch, before waking the drama.
				m_Calc.TorchCostAdd( 30 );
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP23:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP24:
			// Pass-through step before the second selection of panel 0.
			m_TutoStepReq = m_TutoStep + 1;
			break;
		
		case (int)eTutoStep.STEP25:
			// Selects panel 0 again. ChkButtonPossible2 allows BASE_PANEL for unit_pos 0 at
			// STEP25.
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 0 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP26:
			// Waits until CheckPushSkillNo reports a skill number of 0 or more for slot 0's unit.
			// ChkButtonPossible1 opens MAIN_NUM only during this step. The step also restores
			// OtherTouchCancelSystem, which STEP01 turned off.
			if ( m_BattleMain.Calc.CheckPushSkillNo( BattleDispState.s_Chara_State[0].m_Chara_UnitId ) >= 0 )
			{
				BattleDispState.s_Main_OtherTouchCancelSystem = true;
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP27:
			// The test is strictly greater than 180, so the pause comes on the 182nd update of the
			// step (counter 181).
			if ( m_CntTutoStep > 180 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStep.STEP27B:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP28:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP29:
			if ( unit_cnt >= 6 )// 制限をかけるため
			{
				// Pauses at a total of six kills without waking the drama. STEP29B then waits
				// until the counter exceeds 30, that is, 32 updates, before the camera pan starts.
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP29B:
			if ( m_CntTutoStep > 30 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP30:
			// Pans +5 per update until the reading reaches 100, then wakes the drama.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
			if ( m_BattleMain.Disp2D.GetCameraPosPer() >= 100 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP31:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStep.STEP32:
			// Advances once BattleResult is 0 or more. Both button checks treat STEP32 as the
			// point where the battle tutorial's limits are lifted.
			if ( m_BattleMain.BattleResult >= 0 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStep.STEP33:
			// Final step with nothing to do. The step stays here for the rest of the battle.
			break;
		
		}
	}

	//================================================================//
	// チュートリアル中(フレンド)
	//================================================================//
	private void ContTutorialFriend()
	{
		// Handler for FRIEND. It uses the same adopt-count-touch frame as ContTutorialNo0 but has
		// no kill count and no 13-update touch delay, so a touch can end a step on its first
		// update.
		bool go_to_next = false;
		
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		Utility.AddCount( ref m_CntTutoStep,1 );
		
		if ( ComDrama.IsDramaSleep() )
		{
			if ( GameInput.ChkTouchStart() )
			if ( !ComAlart.ChkWindowDisp() )
			{
				go_to_next = true;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStepA.STEP00:// // "0_フレンドゴースト.xml"
			// This STEP00 sets no go locks, unlike the battle and weapon tutorials, because no
			// step in this handler selects or sorties a unit.
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStepA.STEP01:
			if ( m_CntTutoStep == 0 )
			{
				// Starts the drama on the step's first update, then waits for the start logo
				// before pausing the battle.
				ComDrama.DramaStart( "01_01_120",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
			}
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			{
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepA.STEP01B:
			// Wakes the drama as soon as it sleeps, with no touch.
			if ( ComDrama.IsDramaSleep() )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepA.STEP02:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepA.STEP03:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepA.STEP04:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepA.STEP05:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepA.STEP06:
			if ( go_to_next )
			{
				// The final touch resumes the battle and restores OtherTouchCancelSystem. It then
				// moves to STEP07, which has no case, and from there both button checks return
				// true.
				m_Calc.GameStopOff();
				BattleDispState.s_Main_OtherTouchCancelSystem = true;
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		}
	}

	//================================================================//
	// チュートリアル中(兵装1)
	//================================================================//
	private void ContTutorialWeaponSet1()
	{
		// Handler for WEAPON_SET1. It follows the frame of ContTutorialNo0, kill count included,
		// but reads touches from a step's first update.
		int		a;
		int		unit_cnt;
		bool	go_to_next = false;
		
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		Utility.AddCount( ref m_CntTutoStep,1 );
		
		if ( ComDrama.IsDramaSleep() )
		{
			if ( GameInput.ChkTouchStart() )
			if ( !ComAlart.ChkWindowDisp() )
			{
				go_to_next = true;
			}
		}
		
		unit_cnt = 0;
		for ( a=0; a<m_Calc.btlDataInfo.killEnemyUnitId.Length; a++ )
		{
			if ( m_Calc.btlDataInfo.killEnemyUnitId[a] >= 0 )
			{
				unit_cnt ++;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStepB.STEP00:// "2_兵装1.xml"(セミドラマ)
			// Locks go on all five slots. Later steps lift it for slot 2 and slot 0 only when
			// those slots are to sortie.
			for ( a=0; a<5; a++ )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( a,true );
			}
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStepB.STEP01:
			if ( m_CntTutoStep == 0 )
			{
				// The drama starts on the first update of the step, and the battle pauses once the
				// start logo ends.
				ComDrama.DramaStart( "01_01_142",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
			}
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			{
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP01B:
			if ( ComDrama.IsDramaSleep() )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP02:
			// Pans -5 per update until the reading is 10 or less, then advances without waking the
			// drama. STEP03 then waits for a touch.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			if ( m_BattleMain.Disp2D.GetCameraPosPer() <= 10 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP03:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP04:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP05:
			// Pans +5 on every update. The step needs both a reading of 80 or more and a touch on
			// the same update, so a touch before the pan reaches 80 is ignored.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
			
			if (( m_BattleMain.Disp2D.GetCameraPosPer() >= 80 )
			&&( go_to_next ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP06:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP07:
			// Pans toward 40 while slot 2 is unlocked. The step ends only when the reading is 40
			// or less and panel 2 is selected on the same update.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
			
			if (( m_BattleMain.Disp2D.GetCameraPosPer() <= 40 )
			&&( m_BattleMain.Disp2D.SelectUnitPanelNo == 2 ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP08:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[2].m_Chara_UnitId ) )
			{
				// After slot 2 sorties, its go lock is set again, so it cannot go once more until
				// STEP33 lifts the lock.
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,true );
				
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP09:
			// Waits for the first kill of the battle.
			if ( unit_cnt >= 1 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP10:
			if ( m_CntTutoStep >= 30 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP11:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP12:
			// Pauses on the 62nd update (counter 61).
			if ( m_CntTutoStep > 60 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP13:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		// Reached from STEP13 by +1, since no STEP14 exists.
		case (int)eTutoStepB.STEP15:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP16:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepB.STEP17:
			// Selects panel 2 again without lifting its lock. ChkButtonPossible2 allows BASE_PANEL
			// for unit_pos 2 at STEP17.
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 2 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP18:
			// Waits for LayoutSkillSetAnime to be OFF, then resumes the battle. ChkButtonPossible1
			// lets ESCAPE through only during this step.
			if ( m_BattleMain.Disp2D.LayoutSkillSetAnime == BattleDisp2DMain.eLayoutSkillSetAnime.OFF )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP19:
			if ( m_CntTutoStep > 60 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP20:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP21:
			// Lifts the lock on slot 0 and waits for its panel. STEP22 then waits for its sortie
			// through SORTIE_LANE2.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 0,false );
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 0 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP22:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[0].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP23:
			// Waits for a battle total of six kills.
			if ( unit_cnt >= 6 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP24:
			if ( m_CntTutoStep > 60 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP25:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP26:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP27:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP28:
			// STEP28 waits for contBossFlag to turn on and STEP29 for it to turn off again.
			if ( m_Calc.contBossFlag )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP29:
			if ( !m_Calc.contBossFlag )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP30:
			// Pauses on the 17th update (counter 16).
			if ( m_CntTutoStep > 15 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP30B:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP31:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP32:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP33:
			// Lifts slot 2's lock again for that slot's second sortie in STEP34.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 2 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP34:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[2].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP35:
			// Waits for a battle total of seven kills.
			if ( unit_cnt >= 7 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP36:
			if ( m_CntTutoStep > 60 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP37:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepB.STEP38:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				// Resumes the battle. Both button checks already allow everything from STEP38, so
				// the buttons are free during this last touch.
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepB.STEP39:
			// Final step with nothing to do.
			break;

		}
	}

	//================================================================//
	// チュートリアル中(兵装２)
	//================================================================//
	private void ContTutorialWeaponSet2()
	{
		// Handler for WEAPON_SET2, with the same update frame and kill count as the other weapon
		// tutorials.
		int		a;
		int		unit_cnt;
		bool	go_to_next = false;
		
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		Utility.AddCount( ref m_CntTutoStep,1 );
		
		if ( ComDrama.IsDramaSleep() )
		{
			if ( GameInput.ChkTouchStart() )
			if ( !ComAlart.ChkWindowDisp() )
			{
				go_to_next = true;
			}
		}
		
		unit_cnt = 0;
		for ( a=0; a<m_Calc.btlDataInfo.killEnemyUnitId.Length; a++ )
		{
			if ( m_Calc.btlDataInfo.killEnemyUnitId[a] >= 0 )
			{
				unit_cnt ++;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStepC.STEP00:// "3_兵装2.xml"(セミドラマ)
			for ( a=0; a<5; a++ )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( a,true );
			}
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStepC.STEP01:
			if ( m_CntTutoStep == 0 )
			{
				ComDrama.DramaStart( "01_01_146",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
			}
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			{
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP01B:
			// Here the pan comes after the logo pause and before STEP01C wakes the drama, the
			// reverse of the order in the battle tutorial.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			if ( m_BattleMain.Disp2D.GetCameraPosPer() <= 10 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP01C:
			if ( ComDrama.IsDramaSleep() )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP02:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP03:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP04:
			// Waits 15 updates, then pans +5 per update. The step ends only when the reading is 80
			// or more and a touch arrives on the same update.
			if ( m_CntTutoStep >= 15 )
			{
				m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
				if (( m_BattleMain.Disp2D.GetCameraPosPer() >= 80 )
				&&( go_to_next ))
				{
					ComDrama.DramaWakeup();
					m_TutoStepReq = m_TutoStep + 1;
				}
			}
			break;

		case (int)eTutoStepC.STEP05:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP07:
			// Lifts the lock on slot 1. The counter is 0 or more on every update of the step, so
			// the pan starts at once. The step needs a reading of 20 or less together with panel 1
			// selected.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 1,false );
			
			if ( m_CntTutoStep >= 0 )
			{
				m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
				if (( m_BattleMain.Disp2D.GetCameraPosPer() <= 20 )
				&&( m_BattleMain.Disp2D.SelectUnitPanelNo == 1 ))
				{
					ComDrama.DramaWakeup();
					m_TutoStepReq = m_TutoStep + 1;
				}
			}
			break;
		
		case (int)eTutoStepC.STEP08:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[1].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP09:
			// Lets the battle run 151 updates after slot 1 sorties (counter 0 to 150) before
			// pausing.
			if ( m_CntTutoStep >= 150 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP10:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP11:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepC.STEP12:
			// Lifts the lock on slot 2 and waits for its panel.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 2 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP13:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[2].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP14:
			// Waits for the first kill of the battle.
			if ( unit_cnt > 0 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP15:
			// Pauses on the 22nd update (counter 21).
			if ( m_CntTutoStep > 20 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP16:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP17:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP18:
			if ( m_CntTutoStep > 90 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP19:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP20:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepC.STEP21:
			// Lifts the lock on slot 3 and waits for its panel. ChkButtonPossible2 allows
			// BASE_PANEL for unit_pos 3 at STEP21 and again at STEP25.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 3,false );
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 3 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP22:
			// Slot 3 sorties through SORTIE_LANE2, as ChkButtonPossible2 allows at STEP22.
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[3].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP23:
			if ( m_CntTutoStep >= 90 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP24:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP25:
			// Selects panel 3 again. Slot 3 stays unlocked from STEP21.
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 3 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP26:
			// Waits for a skill number of 0 or more on slot 3's unit. ChkButtonPossible1 opens
			// MAIN_NUM only during this step.
			if ( m_BattleMain.Calc.CheckPushSkillNo( BattleDispState.s_Chara_State[3].m_Chara_UnitId ) >= 0 )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP27:
			if ( m_CntTutoStep >= 150 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP28:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP29:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepC.STEP30:
			if ( go_to_next )
			{
				// The final touch resumes the battle and restores OtherTouchCancelSystem. STEP31
				// follows, and from there both button checks allow everything.
				m_Calc.GameStopOff();
				BattleDispState.s_Main_OtherTouchCancelSystem = true;
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepC.STEP31:
			// Final step with nothing to do.
			break;
		}
	}
	

	//================================================================//
	// チュートリアル中(兵装３)
	//================================================================//
	private void ContTutorialWeaponSet3()
	{
		// Handler for WEAPON_SET3, with the same update frame and kill count as the other weapon
		// tutorials.
		int		a;
		int		unit_cnt;
		bool	go_to_next = false;
		
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		Utility.AddCount( ref m_CntTutoStep,1 );
		
		if ( ComDrama.IsDramaSleep() )
		{
			if ( GameInput.ChkTouchStart() )
			if ( !ComAlart.ChkWindowDisp() )
			{
				go_to_next = true;
			}
		}
		
		unit_cnt = 0;
		for ( a=0; a<m_Calc.btlDataInfo.killEnemyUnitId.Length; a++ )
		{
			if ( m_Calc.btlDataInfo.killEnemyUnitId[a] >= 0 )
			{
				unit_cnt ++;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStepD.STEP00:// "4_兵装3.xml"(フル)
			for ( a=0; a<5; a++ )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( a,true );
			}
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStepD.STEP01:
			if ( m_CntTutoStep == 0 )
			{
				ComDrama.DramaStart( "01_01_315",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
			}
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			{
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP01B:
			// Pans -5 per update after the logo pause until the reading is 10 or less. STEP01C
			// then wakes the drama once it sleeps.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			if ( m_BattleMain.Disp2D.GetCameraPosPer() <= 10 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP01C:
			if ( ComDrama.IsDramaSleep() )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP02:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP03:
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
			
			// The step needs both a reading of 80 or more and a touch on the same update.
			if (( m_BattleMain.Disp2D.GetCameraPosPer() >= 80 )
			&&( go_to_next ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP04:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP05:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepD.STEP06:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP07:
			// Lifts the lock on slot 2 and pans toward 40. The step needs the reading at 40 or
			// less and panel 2 selected on the same update.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
			
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			if (( m_BattleMain.Disp2D.GetCameraPosPer() <= 40 )
			&&( m_BattleMain.Disp2D.SelectUnitPanelNo == 2 ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP08:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[2].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP09:
			if ( m_CntTutoStep >= 150 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP10:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP11:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepD.STEP12:
			// Same pattern as STEP07, now for slot 3.
			m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 3,false );
			
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			if (( m_BattleMain.Disp2D.GetCameraPosPer() <= 40 )
			&&( m_BattleMain.Disp2D.SelectUnitPanelNo == 3 ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP13:
			// Slot 3 sorties through SORTIE_LANE2 here and through SORTIE_LANE1 at STEP27,
			// matching the lanes ChkButtonPossible2 opens.
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[3].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP14:
			// Waits for the first kill. STEP14B then pauses on the 31st update (counter 30).
			if ( unit_cnt >= 1 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP14B:
			if ( m_CntTutoStep >= 30 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP15:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP16:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP17:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP18:
			if ( m_CntTutoStep >= 90 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP19:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP20:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepD.STEP21:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP22:
			// Selects panel 3 again. ChkButtonPossible2 allows BASE_PANEL for unit_pos 3 at
			// STEP12, STEP22 and STEP26.
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 3 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP23:
			// Resumes once LayoutSkillSetAnime is OFF. ChkButtonPossible1 allows ESCAPE only
			// during this step.
			if ( m_BattleMain.Disp2D.LayoutSkillSetAnime == BattleDisp2DMain.eLayoutSkillSetAnime.OFF )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP24:
			// STEP24 is followed by STEP26 (values 27 and 28) because no STEP25 exists.
			if ( m_CntTutoStep >= 150 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepD.STEP26:
			// Pans toward 40 for a third selection of panel 3. Both conditions must hold on the
			// same update.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			
			if (( m_BattleMain.Disp2D.GetCameraPosPer() <= 40 )
			&&( m_BattleMain.Disp2D.SelectUnitPanelNo == 3 ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP27:
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[3].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP28:
			// Waits for a battle total of two kills.
			if ( unit_cnt >= 2 )
			{
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP29:
			if ( m_CntTutoStep >= 30 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepD.STEP30:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP31:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				// The final touch resumes the battle and restores OtherTouchCancelSystem. STEP32
				// follows, from which both button checks allow everything.
				BattleDispState.s_Main_OtherTouchCancelSystem = true;
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepD.STEP32:
			// Final step with nothing to do.
			break;
		}
	}

	//================================================================//
	// チュートリアル中(ボム)
	//================================================================//
	private void ContTutorialBomb()
	{
		// Handler for BOMB: a short drama with four touches and no kill count, camera pan or slot
		// locks.
		bool	go_to_next = false;
		
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		Utility.AddCount( ref m_CntTutoStep,1 );
		
		if ( ComDrama.IsDramaSleep() )
		{
			if ( GameInput.ChkTouchStart() )
			if ( !ComAlart.ChkWindowDisp() )
			{
				go_to_next = true;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStepE.STEP00:// // "5_ボム.xml"
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStepE.STEP01:
			if ( m_CntTutoStep == 0 )
			{
				ComDrama.DramaStart( "01_01_661",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
				// Updata also sets this flag to true after every handler call made while no alert
				// window shows.
				BattleDispState.s_Main_AutoPause_Disable = true;
			}
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			{
				m_Calc.GameStopOn();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepE.STEP01B:
			if ( ComDrama.IsDramaSleep() )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepE.STEP02:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepE.STEP03:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepE.STEP04:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepE.STEP05:
			if ( go_to_next )
			{
				// The last touch resumes the battle and moves to STEP06, which has no case. Both
				// button checks allow everything from STEP06 on.
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		}
	}

	//================================================================//
	// チュートリアル中(スキル)
	//================================================================//
	private void ContTutorialSkill()
	{
		// Handler for SKILL. It has no kill count but watches the torch cost and two skill pushes.
		bool	go_to_next = false;
		
		if ( m_TutoStep != m_TutoStepReq )
		{
			m_TutoStep = m_TutoStepReq;
			m_CntTutoStep = -1;
		}

		Utility.AddCount( ref m_CntTutoStep,1 );
		
		if ( ComDrama.IsDramaSleep() )
		{
			if ( GameInput.ChkTouchStart() )
			if ( !ComAlart.ChkWindowDisp() )
			{
				go_to_next = true;
			}
		}
		
		switch( m_TutoStep )
		{
		case (int)eTutoStepF.STEP00:// "6_スキル.xml"(セミドラマ)
			m_TutoStepReq = m_TutoStep + 1;
			break;

		case (int)eTutoStepF.STEP01:
			if ( m_CntTutoStep == 0 )
			{
				ComDrama.DramaStart( "01_01_690",false,null,Render2DManager.eLayer.CEN_TOP );
				BattleDispState.s_Main_OtherTouchCancelSystem = false;
				BattleDispState.s_Main_AutoPause_Disable = true;
			}

			// Unlike the other kinds, STEP01 waits for the start logo to end and for the drama to
			// sleep, then pauses and wakes the drama on the same update, so no separate STEP01B
			// exists here.
			if ( m_BattleMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) )
			if ( ComDrama.IsDramaSleep() )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();

				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP02:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP03:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP04:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP05:
			// Lets the battle run 90 updates (counter 0 to 89), then pans +5 per update until the
			// reading reaches 80, and only then pauses.
			if ( m_CntTutoStep >= 90 )
			{
				m_Calc.btlMain.Disp2D.SetCameraPosAdd( +5 );
				if ( m_BattleMain.Disp2D.GetCameraPosPer() >= 80 )
				{
					m_Calc.GameStopOn();
					ComDrama.DramaWakeup();
					m_TutoStepReq = m_TutoStep + 1;
				}
			}
			break;

		case (int)eTutoStepF.STEP06:
			// The camera lock is renewed on every update of these touch steps.
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP07:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP08:
			// Pans toward 40 and waits for panel 0 as well. This handler sets no go locks, so none
			// are lifted.
			m_Calc.btlMain.Disp2D.SetCameraPosAdd( -5 );
			
			if (( m_BattleMain.Disp2D.GetCameraPosPer() <= 40 )
			&&( m_BattleMain.Disp2D.SelectUnitPanelNo == 0 ))
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP09:
			// Waits for slot 0's unit to sortie, which ChkButtonPossible2 allows through
			// SORTIE_LANE2 at STEP09.
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[0].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP10:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( m_CntTutoStep >= 15 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP11:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 1 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP12:
			m_Calc.btlMain.Disp2D.SetCameraNotContReq();
			if ( m_BattleMain.Calc.CheckSallyUnit( BattleDispState.s_Chara_State[1].m_Chara_UnitId ) )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP13:
			if ( m_CntTutoStep >= 30 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP14:
			if ( go_to_next )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP15:
			// Waits, with the battle running, for torchCostNow to reach 50.0, then pauses.
			if ( m_Calc.torchCostNow >= 50.0f )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP16:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepF.STEP17:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP18:
			// Selects panel 1 again. STEP19 then waits for a skill push on slot 1's unit, the only
			// step besides STEP24 where ChkButtonPossible1 opens MAIN_NUM.
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 1 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP19:
			if ( m_BattleMain.Calc.CheckPushSkillNo( BattleDispState.s_Chara_State[1].m_Chara_UnitId ) >= 0 )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepF.STEP20:
			if ( m_CntTutoStep >= 150 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP21:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP22:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP23:
			// Selects panel 0, then STEP24 waits for a skill push on slot 0's unit.
			if ( m_BattleMain.Disp2D.SelectUnitPanelNo == 0 )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP24:
			if ( m_BattleMain.Calc.CheckPushSkillNo( BattleDispState.s_Chara_State[0].m_Chara_UnitId ) >= 0 )
			{
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP25:
			if ( m_CntTutoStep >= 150 )
			{
				m_Calc.GameStopOn();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP26:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
		
		case (int)eTutoStepF.STEP27:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP28:
			if ( go_to_next )
			{
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;

		case (int)eTutoStepF.STEP29:
			if ( go_to_next )
			{
				// The last touch resumes the battle. STEP30 then does nothing, and both button
				// checks allow everything.
				m_Calc.GameStopOff();
				ComDrama.DramaWakeup();
				m_TutoStepReq = m_TutoStep + 1;
			}
			break;
			
		case (int)eTutoStepF.STEP30:
			// Final step with nothing to do.
			break;
		
		}
	}





	//================================================================//
	// 更新
	//================================================================//
	public void Updata()
	{
		// tuto_fg ends true only when a handler ran on this update.
		bool	tuto_fg = false;

		// With no tutorial, the method returns before writing s_Main_AutoPause_Disable, leaving it
		// as other code set it.
		if ( m_TutoNo == eTutoNo.NONE )
			return;
			
		// While an alert window shows, no handler runs, so the step and its counter freeze.
		// tuto_fg stays false for that update.
		if ( !ComAlart.ChkWindowDisp() )
		{
			switch( m_TutoNo )
			{
			case eTutoNo.BATTLE:// 戦闘
				ContTutorialNo0();
				tuto_fg = true;
				break;
			
			case eTutoNo.FRIEND:
				ContTutorialFriend();
				tuto_fg = true;
				break;

			case eTutoNo.WEAPON_SET1:
				ContTutorialWeaponSet1();
				tuto_fg = true;
				break;

			case eTutoNo.WEAPON_SET2:
				ContTutorialWeaponSet2();
				tuto_fg = true;
				break;

			case eTutoNo.WEAPON_SET3:
				ContTutorialWeaponSet3();
				tuto_fg = true;
				break;

			case eTutoNo.BOMB:
				ContTutorialBomb();
				tuto_fg = true;
				break;

			case eTutoNo.SKILL:
				ContTutorialSkill();
				tuto_fg = true;
				break;

			}
		}
		
		// Written on every update of a tutorial: true when a handler ran, false while an alert
		// window showed.
		BattleDispState.s_Main_AutoPause_Disable = tuto_fg;
	}

	//================================================================//
	// ボタンの操作可能かチェック
	//================================================================//
	public bool ChkButtonPossible1( int but_no )
	{
		// Decides whether a main-screen button may be pressed, with but_no cast to
		// BattleDisp2DMain.eViewButton. Each kind returns true from its last step on, and before
		// that allows only the buttons its current step waits for. A kind with no case, NONE
		// included, falls through to true.
		switch( m_TutoNo )
		{
		case eTutoNo.BATTLE:
			// At STEP32 of the battle tutorial, every button except ESCAPE is allowed.
			if ( m_TutoStep == (int)eTutoStep.STEP32 )
			{
				switch( (BattleDisp2DMain.eViewButton)but_no )
				{
				case BattleDisp2DMain.eViewButton.ESCAPE:
					return( false );
				}
				
				return( true );
			}
			
			// Before STEP32 the listed buttons are refused. The two break cases and any unlisted
			// button leave the switch and reach the final return of true. For example, SCALE_UP is
			// allowed at STEP18 and refused at STEP17.
			switch( (BattleDisp2DMain.eViewButton)but_no )
			{
			case BattleDisp2DMain.eViewButton.PLAYER_SKILL:// プレイヤースキル
				return( false );
			
			case BattleDisp2DMain.eViewButton.AUTOBATTLE:// オート
				return( false );
			
			case BattleDisp2DMain.eViewButton.SCALE_UP:// 倍率アップ
			case BattleDisp2DMain.eViewButton.SCALE_UP2:
			case BattleDisp2DMain.eViewButton.SCALE_UP3:
				if ( m_TutoStep == (int)eTutoStep.STEP18 )
				{
					break;
				}
				return( false );
			
			case BattleDisp2DMain.eViewButton.MENU:// メニュー
				return( false );

			case BattleDisp2DMain.eViewButton.MAIN_NUM:// メイン武器
				if ( m_TutoStep == (int)eTutoStep.STEP26 )// 左武器新規作成
				{
					break;
				}
				return( false );

			case BattleDisp2DMain.eViewButton.SKILL2:// ププラズマスキル
				return( false );

			case BattleDisp2DMain.eViewButton.SKILL3:
				return( false );
			
			case BattleDisp2DMain.eViewButton.ESCAPE:// でばんず
				return( false );
			}
			break;

		case eTutoNo.FRIEND:
			// FRIEND refuses every button until STEP07 (value 8).
			if ( m_TutoStep >= (int)eTutoStepA.STEP07 )
			{
				return( true );
			}
			return( false );
		
		
		case eTutoNo.WEAPON_SET1:
			// WEAPON_SET1 allows everything from STEP38. Before that it allows only ESCAPE, and
			// only during STEP18.
			if ( m_TutoStep >= (int)eTutoStepB.STEP38 )
			{
				return( true );
			}

			switch( (BattleDisp2DMain.eViewButton)but_no )
			{
			case BattleDisp2DMain.eViewButton.ESCAPE:// でばんず
				if ( m_TutoStep == (int)eTutoStepB.STEP18 )
				{
					return( true );
				}
				break;
			}
			return( false );

		case eTutoNo.WEAPON_SET2:
			// WEAPON_SET2 allows everything from STEP31. Before that it allows only MAIN_NUM, and
			// only during STEP26.
			if ( m_TutoStep >= (int)eTutoStepC.STEP31 )
			{
				return( true );
			}

			switch( (BattleDisp2DMain.eViewButton)but_no )
			{
			case BattleDisp2DMain.eViewButton.MAIN_NUM:// メイン武器
				if ( m_TutoStep == (int)eTutoStepC.STEP26 )
				{
					return( true );
				}
				break;
			}
			return( false );

		case eTutoNo.WEAPON_SET3:
			// WEAPON_SET3 allows everything from STEP32. Before that it allows only ESCAPE, and
			// only during STEP23.
			if ( m_TutoStep >= (int)eTutoStepD.STEP32 )
			{
				return( true );
			}

			switch( (BattleDisp2DMain.eViewButton)but_no )
			{
			case BattleDisp2DMain.eViewButton.ESCAPE:// でばんず
				if ( m_TutoStep == (int)eTutoStepD.STEP23 )
				{
					return( true );
				}
				break;
			}
			return( false );
		
		case eTutoNo.BOMB:
			// BOMB refuses every button until STEP06 (value 7).
			if ( m_TutoStep >= (int)eTutoStepE.STEP06 )
			{
				return( true );
			}

			return( false );

		case eTutoNo.SKILL:
			// SKILL allows everything from STEP30. Before that, the default branch refuses any
			// unlisted button, so MAIN_NUM at STEP19 or STEP24 is the only press allowed.
			if ( m_TutoStep >= (int)eTutoStepF.STEP30 )
			{
				return( true );
			}

			switch( (BattleDisp2DMain.eViewButton)but_no )
			{
			case BattleDisp2DMain.eViewButton.PLAYER_SKILL:// プレイヤースキル
				return( false );
			
			case BattleDisp2DMain.eViewButton.AUTOBATTLE:// オート
				return( false );
			
			case BattleDisp2DMain.eViewButton.SCALE_UP:// 倍率アップ
			case BattleDisp2DMain.eViewButton.SCALE_UP2:
			case BattleDisp2DMain.eViewButton.SCALE_UP3:
				return( false );

			case BattleDisp2DMain.eViewButton.MENU:// メニュー
				return( false );

			case BattleDisp2DMain.eViewButton.MAIN_NUM:// メイン武器
				if ( m_TutoStep == (int)eTutoStepF.STEP19 )// 左武器
				{
					return( true );
				}
				if ( m_TutoStep == (int)eTutoStepF.STEP24 )// 左武器
				{
					return( true );
				}
				return( false );

			case BattleDisp2DMain.eViewButton.SKILL2:// ププラズマスキル
				return( false );

			case BattleDisp2DMain.eViewButton.SKILL3:
				return( false );
			
			case BattleDisp2DMain.eViewButton.ESCAPE:// でばんず
				return( false );

			default:
				return( false );
			}
		
		}
		
		// Reached by NONE and by battle-tutorial buttons that break out of the inner switch.
		return( true );
	}

	//================================================================//
	// ボタンの操作可能かチェック
	//================================================================//
	public bool ChkButtonPossible2( int but_no, int unit_pos )
	{
		// Decides whether a unit-panel button may be pressed for slot unit_pos, with but_no cast
		// to BattleDisp2DUnitPanel.eViewButton. Each allowed pair matches a step that waits on
		// SelectUnitPanelNo or CheckSallyUnit for that slot. In the battle and weapon tutorials,
		// reaching the final step also lifts the go lock on all five slots before returning true.
		switch( m_TutoNo )
		{
		case eTutoNo.BATTLE:
			// The locks are lifted on every call made during STEP32, not once.
			if ( m_TutoStep == (int)eTutoStep.STEP32 )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 0,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 1,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 3,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 4,false );
				return( true );
			}

			// BASE_PANEL and the two sortie lanes are allowed only for the slot the current step
			// waits on. Any other button breaks out and gets true at the end.
			switch( (BattleDisp2DUnitPanel.eViewButton)but_no )
			{
			case BattleDisp2DUnitPanel.eViewButton.BASE_PANEL:
				if (( m_TutoStep == (int)eTutoStep.STEP07 )
				&&( unit_pos == 0 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStep.STEP13 )
				&&( unit_pos == 1 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStep.STEP25 )
				&&( unit_pos == 0 ))
				{
					return( true );
				}
				return( false );

			// SORTIE_LANE1 only for slot 1 at STEP14. Slot 0 used SORTIE_LANE2 at STEP09.
			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE1:
				if (( m_TutoStep == (int)eTutoStep.STEP14 )
				&&( unit_pos == 1 ))
				{
					return( true );
				}
				return( false );

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE2:
				if (( m_TutoStep == (int)eTutoStep.STEP09 )
				&&( unit_pos == 0 ))
				{
					return( true );
				}
				return( false );
			}
			break;
		
		case eTutoNo.FRIEND:
			// FRIEND refuses every panel button until STEP07.
			if ( m_TutoStep >= (int)eTutoStepA.STEP07 )
			{
				return( true );
			}
			return( false );

		case eTutoNo.WEAPON_SET1:
			// From STEP38 all five slots are unlocked and every panel button is allowed.
			if ( m_TutoStep >= (int)eTutoStepB.STEP38 )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 0,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 1,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 3,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 4,false );
				return( true );
			}

			// In WEAPON_SET1 an unmatched BASE_PANEL breaks to the return of false after the
			// switch, and every other button is refused as well.
			switch( (BattleDisp2DUnitPanel.eViewButton)but_no )
			{
			case BattleDisp2DUnitPanel.eViewButton.BASE_PANEL:
				
				// Slot 2 at STEP07, STEP17 and STEP33, and slot 0 at STEP21, match the panel waits
				// in ContTutorialWeaponSet1.
				if (( m_TutoStep == (int)eTutoStepB.STEP07 )
				&&( unit_pos == 2 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepB.STEP17 )
				||( m_TutoStep == (int)eTutoStepB.STEP33 ))
				{
					if ( unit_pos == 2 )
					{
						return( true );
					}
				}
				
				if (( m_TutoStep == (int)eTutoStepB.STEP21 )
				&&( unit_pos == 0 ))
				{
					return( true );
				}
				break;

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE1:
				return( false );

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE2:
				// Slot 2 sorties at STEP08 and STEP34 and slot 0 at STEP22, all through
				// SORTIE_LANE2.
				if (( m_TutoStep == (int)eTutoStepB.STEP08 )
				||( m_TutoStep == (int)eTutoStepB.STEP34 ))
				{
					if ( unit_pos == 2 )
					{
						return( true );
					}
				}

				if (( m_TutoStep == (int)eTutoStepB.STEP22 )
				&&( unit_pos == 0 ))
				{
					return( true );
				}
				return( false );
			}
			return( false );

		case eTutoNo.WEAPON_SET2:
			// From STEP31 all five slots are unlocked and every panel button is allowed.
			if ( m_TutoStep >= (int)eTutoStepC.STEP31 )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 0,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 1,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 3,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 4,false );
				return( true );
			}

			// Panels: slot 1 at STEP07, slot 2 at STEP12, slot 3 at STEP21 and STEP25.
			// SORTIE_LANE1 is never allowed in this tutorial.
			switch( (BattleDisp2DUnitPanel.eViewButton)but_no )
			{
			case BattleDisp2DUnitPanel.eViewButton.BASE_PANEL:
				
				if (( m_TutoStep == (int)eTutoStepC.STEP07 )
				&&( unit_pos == 1 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepC.STEP12 )
				&&( unit_pos == 2 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepC.STEP21 )
				||( m_TutoStep == (int)eTutoStepC.STEP25 ))
				{
					if ( unit_pos == 3 )
					{
						return( true );
					}
				}
				break;

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE1:
				break;

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE2:
				// Sorties through SORTIE_LANE2: slot 1 at STEP08, slot 2 at STEP13 and slot 3 at
				// STEP22.
				if (( m_TutoStep == (int)eTutoStepC.STEP08 )
				&&( unit_pos == 1 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepC.STEP13 )
				&&( unit_pos == 2 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepC.STEP22 )
				&&( unit_pos == 3 ))
				{
					return( true );
				}
				break;
			}
			
			return( false );

		case eTutoNo.WEAPON_SET3:
			// From STEP32 all five slots are unlocked and every panel button is allowed.
			if ( m_TutoStep >= (int)eTutoStepD.STEP32 )
			{
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 0,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 1,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 2,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 3,false );
				m_Calc.btlMain.Disp2D.SetMustDisableFlag_GoOK( 4,false );
				return( true );
			}

			// Panels: slot 2 at STEP07, and slot 3 at STEP12, STEP22 and STEP26.
			switch( (BattleDisp2DUnitPanel.eViewButton)but_no )
			{
			case BattleDisp2DUnitPanel.eViewButton.BASE_PANEL:
				
				if (( m_TutoStep == (int)eTutoStepD.STEP07 )
				&&( unit_pos == 2 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepD.STEP12 )
				||( m_TutoStep == (int)eTutoStepD.STEP22 )
				||( m_TutoStep == (int)eTutoStepD.STEP26 ))
				{
					if ( unit_pos == 3 )
					{
						return( true );
					}
				}
				break;

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE1:
				// Slot 3's second sortie, at STEP27, uses SORTIE_LANE1.
				if (( m_TutoStep == (int)eTutoStepD.STEP27 )
				&&( unit_pos == 3 ))
				{
					return( true );
				}
				break;

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE2:
				// First sorties through SORTIE_LANE2: slot 2 at STEP08 and slot 3 at STEP13.
				if (( m_TutoStep == (int)eTutoStepD.STEP08 )
				&&( unit_pos == 2 ))
				{
					return( true );
				}
				
				if (( m_TutoStep == (int)eTutoStepD.STEP13 )
				&&( unit_pos == 3 ))
				{
					return( true );
				}
				break;
			}
			
			return( false );

		case eTutoNo.BOMB:
			// BOMB refuses every panel button until STEP06.
			if ( m_TutoStep >= (int)eTutoStepE.STEP06 )
			{
				return( true );
			}
				
			return( false );

		case eTutoNo.SKILL:
			if ( m_TutoStep >= (int)eTutoStepF.STEP30 )
			{
				return( true );
			}

			// Panels: slot 0 at STEP08 and STEP23, slot 1 at STEP11 and STEP18. Sorties go through
			// SORTIE_LANE2, slot 0 at STEP09 and slot 1 at STEP12. No go locks are lifted here,
			// since ContTutorialSkill sets none.
			switch( (BattleDisp2DUnitPanel.eViewButton)but_no )
			{
			case BattleDisp2DUnitPanel.eViewButton.BASE_PANEL:
				if (( m_TutoStep == (int)eTutoStepF.STEP08 )
				||( m_TutoStep == (int)eTutoStepF.STEP23 ))
				{
					if ( unit_pos == 0 )
					{
						return( true );
					}
				}

				if (( m_TutoStep == (int)eTutoStepF.STEP11 )
				||( m_TutoStep == (int)eTutoStepF.STEP18 ))
				{
					if ( unit_pos == 1 )
					{
						return( true );
					}
				}
				break;

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE1:
				return( false );

			case BattleDisp2DUnitPanel.eViewButton.SORTIE_LANE2:
				
				if (( m_TutoStep == (int)eTutoStepF.STEP09 )
				&&( unit_pos == 0 ))
				{
					return( true );
				}

				if (( m_TutoStep == (int)eTutoStepF.STEP12 )
				&&( unit_pos == 1 ))
				{
					return( true );
				}
				return( false );
			}
			return( false );
		}
		
		// Reached by NONE and by battle-tutorial buttons outside the panel and lane cases.
		return( true );
	}





}
