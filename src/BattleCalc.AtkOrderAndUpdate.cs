/**
 * BattleCalc.
 * バトル演算クラス.
 * ゲーム時計(ターン)ひとつ分の演算を全てここで行う.
 */

using UnityEngine;
using System.Collections.Generic;



/**
 * BattleCalc.
 * 	バトル演算クラス.
 */
public partial class BattleCalc {

	/** 攻撃順管理処理 */
	private void AtkOrderManagerFunc()
	{
		// ボムドラ発動中は中断.
		if( m_skill.bomdraNow.step != BattleSkill.InvoSkill.EInvoSkillStep.NONE )	return;

		// Indices of units that have goFlag set and a vsId other than -1 are split by rane: RANE_1
		// goes into rane1, and every other rane value goes into rane2.
		List<int>	rane1 = new List<int>();
		List<int>	rane2 = new List<int>();

		int			syougekiRane1 = -1;
		int			syougekiRane2 = -1;

		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].goFlag && m_unitInfo[i].vsId != -1 ){
				if( m_unitInfo[i].rane == eBattleRane.RANE_1 ){
					rane1.Add( i );
				}
				else{
					rane2.Add( i );
				}
			}
		}
		// A lane's syougeki unit is a SIDE_A unit whose opponent targets it back, with the vsId
		// values pointing at each other, and whose kind is not OBJECT. If several qualify, the
		// last index wins. Example: unit 2 with vsId 7 and unit 7 with vsId 2 give syougekiRane1 =
		// 2.
		for( int i=0; i<rane1.Count; i++ ){
			if( m_unitInfo[rane1[i]].side == eTeamSide.SIDE_A && rane1[i] == m_unitInfo[m_unitInfo[rane1[i]].vsId].vsId ){
				if( m_unitInfo[rane1[i]].kind == EWeaponKind.OBJECT ){
					continue;
				}
				syougekiRane1 = rane1[i];
			}
		}
		// Same selection for the second lane list.
		for( int i=0; i<rane2.Count; i++ ){
			if( m_unitInfo[rane2[i]].side == eTeamSide.SIDE_A && rane2[i] == m_unitInfo[m_unitInfo[rane2[i]].vsId].vsId ){
				if( m_unitInfo[rane2[i]].kind == EWeaponKind.OBJECT ){
					continue;
				}
				syougekiRane2 = rane2[i];
			}
		}

		// With no mutual pair in this lane, any attack order still queued for it is dropped.
		if( syougekiRane1 == -1 ){
			m_atkQueRane1.Clear();
		}
		else{
			// flag collects reasons to cancel this lane's pair for the current tick.
			bool		flag = false;
			// ライフ確認.
			if( m_unitInfo[syougekiRane1].tatePhase == BattleMotion.EBattlePhase.DEATH ||
				m_unitInfo[m_unitInfo[syougekiRane1].vsId].tatePhase == BattleMotion.EBattlePhase.DEATH )
			{
				// If either unit of the pair is in DEATH phase, both timers restart at
				// atkSpeedMax, so any later pairing counts down from full.
				m_unitInfo[syougekiRane1].atkSpeed = m_unitInfo[syougekiRane1].atkSpeedMax;
				m_unitInfo[m_unitInfo[syougekiRane1].vsId].atkSpeed = m_unitInfo[m_unitInfo[syougekiRane1].vsId].atkSpeedMax;
				flag = true;
			}
			// STAN on either unit of the pair, or HIDING on the SIDE_A unit alone, also cancels
			// the pair.
			if( m_unitInfo[syougekiRane1].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||	// スタン状態(デバフ).
				m_unitInfo[m_unitInfo[syougekiRane1].vsId].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||	// スタン状態(デバフ).
				m_unitInfo[syougekiRane1].skillManeger.SearchReceiveDataEff( eSkillEfficacy.HIDING ) )	// かくれんぼガード状態(デバフ).
			{
				flag = true;
			}

			// Cancelling clears both atkFlags and the lane queue and sets syougekiRane1 to -1. The
			// per-unit loop below then handles both units as ordinary units in the same tick.
			if( flag == true ){
				m_unitInfo[syougekiRane1].atkFlag = false;
				m_unitInfo[m_unitInfo[syougekiRane1].vsId].atkFlag = false;
				m_atkQueRane1.Clear();
				syougekiRane1 = -1;
			}
		}

		// Second lane, with the same checks as above on syougekiRane2 and m_atkQueRane2.
		if( syougekiRane2 == -1 ){
			m_atkQueRane2.Clear();
		}
		else{
			bool		flag = false;
			//ライフ確認.
			if( m_unitInfo[syougekiRane2].tatePhase == BattleMotion.EBattlePhase.DEATH ||
				m_unitInfo[m_unitInfo[syougekiRane2].vsId].tatePhase == BattleMotion.EBattlePhase.DEATH )
			{
				m_unitInfo[syougekiRane2].atkSpeed = m_unitInfo[syougekiRane2].atkSpeedMax;
				m_unitInfo[m_unitInfo[syougekiRane2].vsId].atkSpeed = m_unitInfo[m_unitInfo[syougekiRane2].vsId].atkSpeedMax;
				flag = true;
			}
			if( m_unitInfo[syougekiRane2].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||	// スタン状態(デバフ).
				m_unitInfo[m_unitInfo[syougekiRane2].vsId].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ||	// スタン状態(デバフ).
				m_unitInfo[syougekiRane2].skillManeger.SearchReceiveDataEff( eSkillEfficacy.HIDING ) )	// かくれんぼガード状態(デバフ).
			{
				flag = true;
			}

			if( flag == true ){
				m_unitInfo[syougekiRane2].atkFlag = false;
				m_unitInfo[m_unitInfo[syougekiRane2].vsId].atkFlag = false;
				m_atkQueRane2.Clear();
				syougekiRane2 = -1;
			}
		}

		// A queue holding 100 or more entries is cut back to its first 10, keeping the oldest
		// pending attacks in order. Example: 105 entries become entries 0 to 9.
		if( m_atkQueRane1.Count >= 100 ) m_atkQueRane1.RemoveRange( 10, m_atkQueRane1.Count - 10 );
		if( m_atkQueRane2.Count >= 100 ) m_atkQueRane2.RemoveRange( 10, m_atkQueRane2.Count - 10 );

		//------------------------------------------------------

		for( int i=0; i<m_unitInfo.Length; i++ ){
			// 対象唯一攻撃用.
			if( m_unitInfo[i].goFlag && m_unitInfo[i].vsId != -1 && m_unitInfo[i].x == m_unitInfo[i].oldx &&
				m_unitInfo[i].avoidFlag == false && m_unitInfo[i].charModel.avoidFlag == false )
			{
				// The opposing unit of a lane pair is skipped here, because its timer is advanced
				// together with the SIDE_A unit in the pair branch.
				if( syougekiRane1 != -1 ){
					if( m_unitInfo[syougekiRane1].vsId == i )				continue;
					if( m_unitInfo[m_unitInfo[syougekiRane1].vsId].goFlag == false )	continue;
				}
				if( syougekiRane2 != -1 ){
					if( m_unitInfo[syougekiRane2].vsId == i )				continue;
					if( m_unitInfo[m_unitInfo[syougekiRane2].vsId].goFlag == false )	continue;
				}

				// tmpNo and tmpQue select the lane's syougeki unit and that lane's queue. tmpQue
				// refers to the member list itself, so the Add calls below land in m_atkQueRane1
				// or m_atkQueRane2.
				if( syougekiRane1 == i || syougekiRane2 == i ){
					int				tmpNo = 0;
					List<int>		tmpQue = new List<int>();
					if( syougekiRane1 == i ){
						tmpNo = syougekiRane1;
						tmpQue = m_atkQueRane1;
					}
					else if( syougekiRane2 == i ){
						tmpNo = syougekiRane2;
						tmpQue = m_atkQueRane2;
					}
					// Both timers of the pair stay frozen while either unit is in SKILL phase.
					if( m_unitInfo[tmpNo].tatePhase == BattleMotion.EBattlePhase.SKILL ||
						m_unitInfo[m_unitInfo[tmpNo].vsId].tatePhase == BattleMotion.EBattlePhase.SKILL )
					{
						continue;
					}
					// A unit whose player-data atkSpeed is 1000 or more never counts down.
					// Otherwise its timer drops by 1 per tick, or by 3 with m_gameSpeedUpFlag.
					if( GetPlayerData(tmpNo).atkSpeed < 1000 ){
						if( m_gameSpeedUpFlag == true ){
							m_unitInfo[tmpNo].atkSpeed -= 3;
						}
						else{
							m_unitInfo[tmpNo].atkSpeed --;
						}
					}
					if( GetPlayerData(m_unitInfo[tmpNo].vsId).atkSpeed < 1000 ){
						if( m_gameSpeedUpFlag == true ){
							m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeed -= 3;
						}
						else{
							m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeed --;
						}
					}
					// When both timers reach 0 in the same tick, both units are queued with the
					// lower atkPrio first, and on a tie tmpNo goes first. Example: atkPrio 2
					// against 1 queues the vsId unit, then tmpNo. Both timers then restart.
					if( m_unitInfo[tmpNo].atkSpeed <= 0 && m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeed <= 0 ) {
						// 同時攻撃.
						if( m_unitInfo[tmpNo].atkPrio == m_unitInfo[m_unitInfo[tmpNo].vsId].atkPrio ){
							tmpQue.Add( tmpNo );
							tmpQue.Add( m_unitInfo[tmpNo].vsId );
						}
						else if( m_unitInfo[tmpNo].atkPrio < m_unitInfo[m_unitInfo[tmpNo].vsId].atkPrio ){
							tmpQue.Add( tmpNo );
							tmpQue.Add( m_unitInfo[tmpNo].vsId );
						}
						else if( m_unitInfo[tmpNo].atkPrio > m_unitInfo[m_unitInfo[tmpNo].vsId].atkPrio ){
							tmpQue.Add( m_unitInfo[tmpNo].vsId );
							tmpQue.Add( tmpNo );
						}
						m_unitInfo[tmpNo].atkSpeed = m_unitInfo[tmpNo].atkSpeedMax;
						m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeed = m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeedMax;
					}
					else if( m_unitInfo[tmpNo].atkSpeed <= 0 ){
						// If only one timer ran out, only that unit is queued and reset, and the
						// other keeps counting.
						tmpQue.Add( tmpNo );
						m_unitInfo[tmpNo].atkSpeed = m_unitInfo[tmpNo].atkSpeedMax;
					}
					else if( m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeed <= 0 ){
						tmpQue.Add( m_unitInfo[tmpNo].vsId );
						m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeed = m_unitInfo[m_unitInfo[tmpNo].vsId].atkSpeedMax;
					}
				}
				else if( m_unitInfo[i].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ){		// スタン状態(デバフ).
					// For an unpaired unit, STAN clears atkFlag and does not advance its timer.
					m_unitInfo[i].atkFlag = false;
				}
				else if( m_unitInfo[i].skillManeger.SearchReceiveDataEff( eSkillEfficacy.HIDING ) ||	// かくれんぼガード状態(デバフ).
					m_unitInfo[m_unitInfo[i].vsId].skillManeger.SearchReceiveDataEff( eSkillEfficacy.HIDING ) )	// かくれんぼガード状態(デバフ).
				{
					// HIDING on the unit or on its target likewise blocks the attack.
					m_unitInfo[i].atkFlag = false;
				}
				else{
					// OBJECT units never raise atkFlag. The unpaired timer only runs while atkFlag
					// is false. It falls 2 per tick, or 6 with speed-up, which is twice the pair
					// rate. On reaching 0 it restarts and sets atkFlag directly instead of
					// queueing, and the flag stays up until it is cleared elsewhere.
					if( m_unitInfo[i].kind == EWeaponKind.OBJECT )	continue;
					if( m_unitInfo[i].atkFlag == false ){
						if( GetPlayerData(i).atkSpeed < 1000 ){
							if( m_gameSpeedUpFlag == true ){
								m_unitInfo[i].atkSpeed -= 6;
							}
							else{
								m_unitInfo[i].atkSpeed -= 2;
							}
						}
						if( m_unitInfo[i].atkSpeed <= 0 ){
							m_unitInfo[i].atkSpeed = m_unitInfo[i].atkSpeedMax;
							m_unitInfo[i].atkFlag = true;
						}
					}
				}
			}
			// ターゲットのいない攻撃用.
			else if( m_unitInfo[i].vsId == -1 && m_unitInfo[i].goFlag && m_unitInfo[i].imperial ){
				// A unit with no target and with imperial set runs the same timer. On expiry it
				// raises atk2Flag, which Atk2OrderRotation clears, instead of atkFlag.
				if( m_unitInfo[i].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ){		// スタン状態(デバフ).
					m_unitInfo[i].atkFlag = false;
				}
				else if( m_unitInfo[i].skillManeger.SearchReceiveDataEff( eSkillEfficacy.HIDING ) ){	// かくれんぼガード状態(デバフ).
					m_unitInfo[i].atkFlag = false;
				}
				else{
					if( m_unitInfo[i].kind == EWeaponKind.OBJECT )	continue;
					if( m_unitInfo[i].atkFlag == false ){
						if( GetPlayerData(i).atkSpeed < 1000 ){
							if( m_gameSpeedUpFlag == true ){
								m_unitInfo[i].atkSpeed -= 6;
							}
							else{
								m_unitInfo[i].atkSpeed -= 2;
							}
						}
						if( m_unitInfo[i].atkSpeed <= 0 ){
							m_unitInfo[i].atkSpeed = m_unitInfo[i].atkSpeedMax;
							m_unitInfo[i].atk2Flag = true;
						}
					}
				}
			}
			else{
				// Every other unit gets atkFlag cleared, including units that moved this tick or
				// are avoiding, so moving cancels a raised flag.
				m_unitInfo[i].atkFlag = false;
			}
		}

		// Only the head of each lane queue is given atkFlag. It stays at the head until
		// AtkOrderRotation removes it, so the next entry attacks on a later tick. If the head unit
		// has left the field, the whole queue is dropped.
		if( m_atkQueRane1.Count > 0 ){
			if( m_unitInfo[m_atkQueRane1[0]].goFlag ){
				m_unitInfo[m_atkQueRane1[0]].atkFlag = true;
			}
			else{
				 m_atkQueRane1.Clear();	// 対象いない場合は消す.
			}
		}
		if( m_atkQueRane2.Count > 0 ){
			if( m_unitInfo[m_atkQueRane2[0]].goFlag ){
				m_unitInfo[m_atkQueRane2[0]].atkFlag = true;
			}
			else{
				 m_atkQueRane2.Clear();	// 対象いない場合は消す.
			}
		}
	}


	/** 攻撃順ローテーション */
	public void AtkOrderRotation( BattleUnitInfo unit )
	{
		// Called for a unit that has finished attacking. The flag is always cleared, but a queue
		// head is popped only when it matches the unit by id, so a unit that is not at a head
		// leaves both queues unchanged. Both lanes are checked because the unit's rane is not
		// consulted.
		unit.atkFlag = false;

		if( m_atkQueRane1.Count > 0 && unit.id == m_unitInfo[m_atkQueRane1[0]].id ) {
			m_atkQueRane1.RemoveAt( 0 );
		}
		if( m_atkQueRane2.Count > 0 && unit.id == m_unitInfo[m_atkQueRane2[0]].id ) {
			m_atkQueRane2.RemoveAt( 0 );
		}
	}


	/** 司令官専用処理 */
	public void Atk2OrderRotation( BattleUnitInfo unit )
	{
		// Counterpart for target-less attacks; no queue is involved.
		unit.atk2Flag = false;
	}


	/** クリア */
	public void AtkOrderClear()
	{
		// Drops pending order in both lanes. The atkFlag of each unit is left as it is.
		m_atkQueRane1.Clear();
		m_atkQueRane2.Clear();
	}


	/** カメラ処理 */
	private void CameraUpdateFunc() {
		m_camera.Update();
	}


	/** 背景描画処理 */
	private void BgUpdateFunc() {
		m_bgModel.Update();
	}


	/** モデル表示非表示 */
	public void ModelEnableFunc()
	{
		// flag decides whether other models are hidden this tick. m_skill_on_flag is rebuilt on
		// every call and read by WinnerCheck to postpone a result.
		bool flag = false;
		m_skill_on_flag = false;

		for( int i=0; i<m_unitInfo.Length; i++ ){
			// Each of the three skill slots is tested the same way. A skill whose param 3 equals
			// 18 and whose InvoSkill step is not NONE sets m_skill_on_flag whatever the unit's
			// phase; hiding additionally needs the SKILL phase.
			if( ParamCommon.GetSkill( GetPlayerData(m_unitInfo[i].id).skill1_id ).GetParam(3) == 18 ) {
				if( m_unitInfo[i].GetSkillNow( 1 ).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE ){
					m_skill_on_flag = true;
					if( m_unitInfo[i].tatePhase == BattleMotion.EBattlePhase.SKILL ){
						// For these motion numbers, during the first 60 tateCount frames of the
						// skill phase, other models are hidden. Swords and other kinds use the
						// same threshold.
						if( m_unitInfo[i].GetSkillNow( 1 ).motionNo == 42 ||
							m_unitInfo[i].GetSkillNow( 1 ).motionNo == 45 ||
							m_unitInfo[i].GetSkillNow( 1 ).motionNo == 30 ||
							m_unitInfo[i].GetSkillNow( 1 ).motionNo == 32 ||
							m_unitInfo[i].GetSkillNow( 1 ).motionNo == 31 )
						{
							if( m_unitInfo[i].kind == EWeaponKind.SWORD ){
								if( m_unitInfo[i].tateCount < 60 ){
									flag = true;
								}
							}
							else{
								if( m_unitInfo[i].tateCount < 60 ){
									flag = true;
								}
							}
						}
					}
				}
			}

			if( ParamCommon.GetSkill( GetPlayerData(m_unitInfo[i].id).skill2_id ).GetParam(3) == 18 ) {
				if( m_unitInfo[i].GetSkillNow( 2 ).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE ){
					m_skill_on_flag = true;
					if( m_unitInfo[i].tatePhase == BattleMotion.EBattlePhase.SKILL ){
						if( m_unitInfo[i].GetSkillNow( 2 ).motionNo == 42 ||
							m_unitInfo[i].GetSkillNow( 2 ).motionNo == 45 ||
							m_unitInfo[i].GetSkillNow( 2 ).motionNo == 30 ||
							m_unitInfo[i].GetSkillNow( 2 ).motionNo == 32 ||
							m_unitInfo[i].GetSkillNow( 2 ).motionNo == 31 )
						{
							if( m_unitInfo[i].kind == EWeaponKind.SWORD ){
								if( m_unitInfo[i].tateCount < 60 ){
									flag = true;
								}
							}
							else{
								if( m_unitInfo[i].tateCount < 60 ){
									flag = true;
								}
							}
						}
					}
				}
			}

			if( ParamCommon.GetSkill( GetPlayerData(m_unitInfo[i].id).skill3_id ).GetParam(3) == 18 ) {
				if( m_unitInfo[i].GetSkillNow( 3 ).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE ){
					m_skill_on_flag = true;
					if( m_unitInfo[i].tatePhase == BattleMotion.EBattlePhase.SKILL ){
						if( m_unitInfo[i].GetSkillNow( 3 ).motionNo == 42 ||
							m_unitInfo[i].GetSkillNow( 3 ).motionNo == 45 ||
							m_unitInfo[i].GetSkillNow( 3 ).motionNo == 30 || 
							m_unitInfo[i].GetSkillNow( 3 ).motionNo == 32 ||
							m_unitInfo[i].GetSkillNow( 3 ).motionNo == 31 )
						{
							if( m_unitInfo[i].kind == EWeaponKind.SWORD ){
								if( m_unitInfo[i].tateCount < 60 ){
									flag = true;
								}
							}
							else{
								if( m_unitInfo[i].tateCount < 60 ){
									flag = true;
								}
							}
						}
					}
				}
			}
		}

		// While hiding, each deployed unit that is not in SKILL phase, and each SIDE_B unit even
		// in SKILL phase, loses its body, HP bar and target ring. Only SIDE_A units in SKILL phase
		// stay visible. The first ImperialModel is hidden as well.
		if( flag == true ){
			for( int i=0; i<m_unitInfo.Length; i++ ){
				if( m_unitInfo[i].goFlag ){
					if( m_unitInfo[i].tatePhase != BattleMotion.EBattlePhase.SKILL || m_unitInfo[i].side == eTeamSide.SIDE_B ){
						m_unitInfo[i].charModel.CharEnable = false;
						m_unitInfo[i].charModel.HpBarModelEnable = false;
						m_unitInfo[i].charModel.TargetRingModelEnable = false;
					}
				}
			}
			m_bgModel.ImperialModel[0].Enable = false;

		}
		else{
			// While m_contBossFlag is set, unit models are left as they are. ImperialModel[0] is
			// re-enabled either way.
			if( m_contBossFlag == false ){
				for( int i=0; i<m_unitInfo.Length; i++ ){
					if( m_unitInfo[i].goFlag ){
						m_unitInfo[i].charModel.CharEnable = true;
						m_unitInfo[i].charModel.HpBarModelEnable = true;
						m_unitInfo[i].charModel.TargetRingModelEnable = true;
					}
				}
			}
			m_bgModel.ImperialModel[0].Enable = true;
		}
	}


	/** モデル処理 */
	private void ModelUpdateFunc()
	{
		// Only deployed units get Update.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			// ユニット演算.
			if( m_unitInfo[i].goFlag ){
				m_unitInfo[i].charModel.Update();
			}
		}
	}

	/** モデル処理2 */
	private void ModelUpdate2Func()
	{
		// Update2 runs for every non-null entry, deployed or not, unlike ModelUpdateFunc.
		for (int i=0; i<m_unitInfo.Length; i++) {
			if( m_unitInfo[i] == null ) continue;
			m_unitInfo[i].charModel.Update2();
		}
	}


	/** モデル実行処理 */
	private void ModelExecuteFunc()
	{
		// Execute additionally skips entries whose charModel is null.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i] == null ) continue;
			if( m_unitInfo[i].charModel != null ){
				m_unitInfo[i].charModel.Execute();
			}
		}
	}


	/** モーション処理 */
	private void MotionUpdateFunc() {
		m_motion.Update();
	}

	/** エフェクト処理 */
	private void EffectUpdateFunc() {
		m_effect.Update();
	}


	/** ビルボードモデル処理 */
	private void BillboardModelUpdateFunc()
	{
		// Entries with id -1 are skipped, and the others update their bdModel when one exists.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			// ユニット演算.
			if( m_unitInfo[i].id == -1 ) continue;
			if( m_unitInfo[i].bdModel != null ){
				m_unitInfo[i].bdModel.Update();
			}
		}
	}


	/** 勝敗演算 */
	private bool WinnerCheck()
	{
		// スキル発動中はスキップ.
		if( m_skill_on_flag == true )	return false;

		// m_winStep becomes 1 whenever the check gets past the skill guard.
		m_winStep = 1;

		// Raid mode: the target is the last index whose m_btlPlayerInfo entry has winTargetFlag
		// set.
		if( m_raidFlag ){
			int		tmpTargetNo = -1;
			for( int i=0; i<m_unitInfo.Length; i++ ){
				if( m_btlPlayerInfo[i].winTargetFlag == true ){
					tmpTargetNo = i;
				}
			}
			// レイド勝敗判定.
			if( m_imperialHp[0] <= 0 && m_unitInfo[tmpTargetNo].life <= 0 ){	// ターゲットと陣地が同時に死亡.
				// Losing imperial 0 counts as a loss even when the target falls in the same tick.
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			else if( m_imperialHp[0] <= 0 ){	// 陣地撃破(プレイヤーLOSE).
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			else if( m_unitInfo[tmpTargetNo].life <= 0 ){	// 対象撃破(プレイヤーWIN).
				m_win = EWinType.TEAM_A;
				m_state = EStateType.WIN;
			}
			else{
				m_win = EWinType.NONE;
			}
			// The time-out draw applies only when TutoNo is not NONE, and it overrides a win or
			// loss decided above.
			if( m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE ){
			}
			// 時間切れ引分け.
			else if( m_gameTime <= 0 ){
				m_win = EWinType.TEAM_DRAW;
				m_state = EStateType.WIN;
			}
			// CorpsDamage is the damage dealt to the target so far. Example: lifeMax 5000 and life
			// 3200 give 1800. The boss HP display is refreshed on every call.
			ComBattle.CorpsDamage = m_unitInfo[tmpTargetNo].lifeMax - m_unitInfo[tmpTargetNo].life;
			// ボスのライフを表示.
			m_btlMain.Disp2D.SetBossHpNow( m_unitInfo[tmpTargetNo].life );
		}
		else if( m_arenaFlag ){
			// アリーナ勝敗判定.
			if( m_imperialHp[0] <= 0 && m_imperialHp[1] <= 0 ){	// どちらの陣地も撃破.
				// Arena and normal modes share this order: losing imperial 0 makes TEAM_B the
				// winner even if imperial 1 also fell.
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			else if( m_imperialHp[0] <= 0 ){	// 陣地撃破(プレイヤーLOSE).
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			else if( m_imperialHp[1] <= 0 ){	// 陣地撃破(プレイヤーWIN).
				m_win = EWinType.TEAM_A;
				m_state = EStateType.WIN;
			}
			else{
				m_win = EWinType.NONE;
			}
			// 時間切れ判定.
			if( m_gameTime <= 0 ){
				// On arena time-out, the higher remaining imperial HP wins. On equal HP, the
				// higher total damage wins, and a damage tie goes to TEAM_A. Example: both at 400
				// HP with 900 damage each gives TEAM_A. This ends the battle and overrides any
				// result above.
				if( m_imperialHp[0] == m_imperialHp[1] ){	// 時間切れの時に削ったダメージが同じ.
					// ダメージが同じならプレイヤー勝利.
					if( totalDamage == enemyTotalDamage ){
						m_win = EWinType.TEAM_A;
					}
					else if( totalDamage > enemyTotalDamage ){		// そうでなければ与えたダメージが上のほうが勝ち.
						m_win = EWinType.TEAM_A;
					}
					else{
						m_win = EWinType.TEAM_B;
					}
				}
				else if( m_imperialHp[0] > m_imperialHp[1] ){
					m_win = EWinType.TEAM_A;
				}
				else{
					m_win = EWinType.TEAM_B;
				}
				m_state = EStateType.WIN;
			}
			ComBattle.CorpsDamage = 0;
		}
		else{
			// 勝敗判定.
			if( m_imperialHp[0] <= 0 && m_imperialHp[1] <= 0 ){	// どちらの陣地も撃破.
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			else if( m_imperialHp[0] <= 0 ){	// 陣地撃破(プレイヤーLOSE).
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			else if( m_imperialHp[1] <= 0 ){	// 陣地撃破(プレイヤーWIN).
				m_win = EWinType.TEAM_A;
				m_state = EStateType.WIN;
			}
			else{
				m_win = EWinType.NONE;
			}
			if( m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE ){
			}
			// 時間切れ判定.
			else if( m_gameTime <= 0 ){
				// In normal mode, a time-out is a TEAM_B win, and it applies only when TutoNo is
				// not NONE.
				m_win = EWinType.TEAM_B;
				m_state = EStateType.WIN;
			}
			ComBattle.CorpsDamage = 0;
		}
		// 勝敗記録.
		if( m_state == EStateType.WIN ){
			// Once a result is set outside tutorials, m_gameTime is reset to 100 before returning
			// true.
			if( m_tuto.TutoNo == BattleTutoCont.eTutoNo.NONE ){
				m_gameTime = 100;
			}

			return true;
		}

		return false;
	}
	
	/** オート演算 */
	private void AutoCalcFunc()
	{
		// The two calls are independent, so both may run in the same tick.
		if( m_playAutoFlag == true )	m_autoCalc.Update();
		if( m_arenaFlag == true )		m_autoCalc.ArenaAiUpdate();
	}


	/** 計算式 */
	private void UpdateFunc( bool endFlag=false ) 
	{
		// バトル終了時は、存在する全ユニットを削除して抜ける.
		if( endFlag == true ){
			// With endFlag set, only DestroyExec runs, for every index.
			for( int i=0; i<m_unitInfo.Length; i++ ){
				DestroyExec( i );
			}
			return;
		}

		// 声.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			// The entry voice plays for units that became deployed since the last snapshot. This
			// has to run before oldGoFlag is overwritten just below.
			if( m_unitInfo[i].oldGoFlag == false &&
				m_unitInfo[i].goFlag == true && m_unitInfo[i].charModel != null && m_unitInfo[i].charModel.Body != null )
			{
				BattleSound.SetCharaVoice( m_unitInfo[i].charModel.Body.gameObject, BattleSound.eCharaVoice.IN, false );
			}
		}


		// The snapshot is taken before MoveExec, so x == oldx in AtkOrderManagerFunc means the
		// unit did not move during this tick's movement step.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			m_unitInfo[i].oldx = m_unitInfo[i].x;
			m_unitInfo[i].oldGoFlag = m_unitInfo[i].goFlag;
		}
		// EnterExec also handles the pending player and enemy sally requests and clears them. The
		// first call in a tick therefore consumes them, and later calls in the same tick find
		// none.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			// ユニットが出撃していないなら.
			if( m_unitInfo[i].goFlag == true )		continue;
			if( m_unitInfo[i].notReturn == true )	continue;
			if( m_unitInfo[i].calcStop == true )	continue;

			EnterExec( i );		// 出撃計算式.
		}

		// Per-tick resets: imperial is cleared so that only later steps can set it again this
		// tick, and oldKillNum is not refreshed for units with calcStop set.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			m_unitInfo[i].move = 0;
			// 撃破ポイントリセット.
			if( m_unitInfo[i].calcStop == false ){
				m_unitInfo[i].oldKillNum = m_unitInfo[i].killNum;
			}
			m_unitInfo[i].imperial = false;
		}

		// Knockback, movement, ally collision, enemy collision and damage each finish for all
		// units before the next step starts, so every step sees the complete results of the one
		// before.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].goFlag == false )		continue;
			KnockBackStopper( i );		// ノックバック処理.
		}

		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].goFlag == false )		continue;
			if( m_unitInfo[i].calcStop == true )	continue;
			MoveExec( i );				// 移動計算式.
		}

		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].goFlag == false )		continue;
			CollisionAllyExec( i );		// 味方衝突処理.
		}

		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].goFlag == false )		continue;
			CollisionEnemyExec( i );	// 敵衝突処理.
		}

		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].goFlag == false )		continue;
			AdaptationExec( i );		// ダメージ判定計算式.
		}

		// DestroyExec and SelectSkill run for every index, deployed or not.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			DestroyExec( i );			// ライフ消滅計算式.
		}
		for( int i=0; i<m_unitInfo.Length; i++ ){
			SelectSkill( i, false );	// スキル選択.
		}

		// スキル発動中フラグ確認.
		bool skillFlag = false;
		// skillFlag is true if any unit is in SKILL phase.
		for( int i=0; i<m_unitInfo.Length; i++ ){
			if( m_unitInfo[i].tatePhase == BattleMotion.EBattlePhase.SKILL ){
				skillFlag = true;
				break;
			}
		}

		for( int i=0; i<m_unitInfo.Length; i++ ){
			m_unitInfo[i].imperialAtkFlag = false;
			m_unitInfo[i].amiFlag = false;
			m_unitInfo[i].hitFlag = false;
			m_unitInfo[i].oldVsId = -1;
			m_unitInfo[i].rangeAtkTarget.Clear();
			m_unitInfo[i].skillStartFlag = false;
			// skillInDeath resets to NUM only in a tick with no SKILL phase and only when
			// skillInDeathFlag was not set. The flag is cleared at the same time, so a flagged
			// value survives one more such tick.
			if( skillFlag == false ){
				if( m_unitInfo[i].skillInDeathFlag == false ){
					m_unitInfo[i].skillInDeath = eBattleRane.NUM;
				}
				m_unitInfo[i].skillInDeathFlag = false;
			}
		}
	}


	/** 出撃計算式 */
	private void EnterExec( int unitNo ) 
	{
		// Outside arena mode, only SIDE_A units recover cool time, while in arena mode both sides
		// do. Sally requests are handled afterwards in both modes.
		if( m_arenaFlag == false ){
			if( m_unitInfo[unitNo].side == eTeamSide.SIDE_A ){
				EnterExecCoolTime( unitNo );
			}
		}
		else{
			EnterExecCoolTime( unitNo );
		}
		EnterExecPlayerSally();
		if( m_arenaFlag == false ){
			EnterExecEnemyTrigger();
		}
		else{
			EnterExecEnemySally();
		}
	}


	/** 出撃計算式 - クールタイム */
	private void EnterExecCoolTime( int unitNo )
	{
		// Nothing happens while GetSetMustPanelOff returns true or the unit is deployed.
		// coolStopFrame first counts past 120, going up 3 per tick with speed-up, and only then
		// does life start to refill.
		if( m_btlMain.Disp2D.GetSetMustPanelOff() == false && m_unitInfo[unitNo].goFlag == false ){
			if( m_unitInfo[unitNo].coolStopFrame > 120 ){
				float outputline = 0.0f;
				if( m_gameSpeedUpFlag == true ){
					outputline = m_unitInfo[unitNo].coolTime * 3f;
				}
				else{
					outputline = m_unitInfo[unitNo].coolTime;
				}

				// コストアップ.
				m_unitInfo[unitNo].lifeFloat += outputline;
				m_unitInfo[unitNo].SetLifeFloat();
				// Base 15 is cut by the percentage of regulation 11 and then raised by that of
				// regulation 12 when their flags are set, then multiplied by 30, or 10 with
				// speed-up, minus life/outputline. Example: regulation 11 at 20 gives 12, so 360
				// minus 300/2 gives coolFrame 210.
				if( m_unitInfo[unitNo].coolTime > 0.0f ){
					float		cooltime = 15f;
					// 復活時間削減規制.
					if( m_regulation.GetRegData(11).m_flag ){
						cooltime -= (cooltime * m_regulation.GetRegData(11).m_param / 100f);
					}
					// 復活時間増加規制.
					if( m_regulation.GetRegData(12).m_flag ){
						cooltime += (cooltime * m_regulation.GetRegData(12).m_param / 100f);
					}
					if( m_gameSpeedUpFlag == true ){
						m_unitInfo[unitNo].coolFrame = ( int )( cooltime*10 - ( m_unitInfo[unitNo].life / outputline ) );
					}
					else{
						m_unitInfo[unitNo].coolFrame = ( int )( cooltime*30 - ( m_unitInfo[unitNo].life / outputline ) );
					}
				}
				else{
					m_unitInfo[unitNo].coolFrame = 0;
				}
				// 回復しきったら.
				if( m_unitInfo[unitNo].life >= m_unitInfo[unitNo].lifeMax ){
					// Once full, life is clamped to lifeMax, and coolTime 0 makes coolFrame 0 on
					// later ticks.
					m_unitInfo[unitNo].life = m_unitInfo[unitNo].lifeMax;
					m_unitInfo[unitNo].coolTime = 0.0f;
					m_unitInfo[unitNo].charModel.StopMotion();
					// サイズを戻す.
					m_unitInfo[unitNo].charModel.SetDefScale();
					m_unitInfo[unitNo].charModel.SetInitPos();
				}
			}
			else{
				// The motion is stopped once, at the tick when the counter passes 120.
				if( m_gameSpeedUpFlag == true ){
					m_unitInfo[unitNo].coolStopFrame += 3;
				}
				else{
					m_unitInfo[unitNo].coolStopFrame ++;
				}
				if( m_unitInfo[unitNo].coolStopFrame > 120 ){
					m_unitInfo[unitNo].charModel.StopMotion();
				}
			}
		}
	}


	/** 出撃計算式 - 出撃(プレイヤー) */
	private void EnterExecPlayerSally()
	{
		// A sally needs a requested line and unit, the unit present in respawn list 0,
		// coolStopFrame over 120 and a successful TorchCostSub. The request is cleared afterwards
		// whether or not the sally happened, so a refused request has to be issued again.
		if( m_sallyLine != -1 && m_sallyUnit != -1 ){
			for( int i=0; i<m_respawnList[0].Count; i++ ){
				if( m_respawnList[0][i] == m_sallyUnit ){
					BattleUnitInfo tmpInfo = GetUnitInfo( m_sallyUnit );
					if( tmpInfo.coolStopFrame > 120 && TorchCostSub( tmpInfo.sallyCost ) == true ){
						tmpInfo.goFlag = true;
						// m_sallyLine is cast to eBattleRane. The unit starts at x 0, with oldx
						// matching so that it is not treated as moving in its first tick.
						tmpInfo.rane = ( eBattleRane )( m_sallyLine );
						tmpInfo.line = eBattleLine.LINE_2;
						tmpInfo.x = 0;
						tmpInfo.oldx = tmpInfo.x;
						tmpInfo.charModel.CharEnable = true;
						// サイズを戻す.
						tmpInfo.charModel.SetDefScale();
						tmpInfo.charModel.SetInitPos();
						tmpInfo.charModel.SubHpBar();
						tmpInfo.coolTime = 0.0f;
						// RemoveAt inside the loop is followed by break, so no index is skipped.
						m_respawnList[0].RemoveAt(i);
						OrderManagerFunc();
						m_autoCalc.GetFirstUnit( m_sallyUnit );
						break;
					}
				}
			}
		}
		m_sallyLine = -1;
		m_sallyUnit = -1;
	}


	/** 出撃計算式 - 出撃(敵側) */
	private void EnterExecEnemySally()
	{
		// Mirrors the player sally, using list 1 and TorchCostSub_e and spawning at
		// m_field_max_width, without the GetFirstUnit call.
		if( m_sallyLine_e != -1 && m_sallyUnit_e != -1 ){
			for( int i=0; i<m_respawnList[1].Count; i++ ){
				if( m_respawnList[1][i] == m_sallyUnit_e ){
					BattleUnitInfo tmpInfo = GetUnitInfo( m_sallyUnit_e );
					if( tmpInfo.coolStopFrame > 120 && TorchCostSub_e( tmpInfo.sallyCost ) == true ){
						tmpInfo.goFlag = true;
						tmpInfo.rane = ( eBattleRane )( m_sallyLine_e );
						tmpInfo.line = eBattleLine.LINE_2;
						tmpInfo.x =  m_field_max_width;
						tmpInfo.oldx = tmpInfo.x;
						tmpInfo.charModel.CharEnable = true;
						tmpInfo.charModel.SetDefScale();
						tmpInfo.charModel.SetInitPos();
						tmpInfo.charModel.SubHpBar();
						tmpInfo.coolTime = 0.0f;
						m_respawnList[1].RemoveAt(i);
						OrderManagerFunc();
						break;
					}
				}
			}
		}
		m_sallyLine_e = -1;
		m_sallyUnit_e = -1;
	}
}
