/*
 * On each call, decides which units waiting in the respawn list enter the field, and computes
 * movement and blocking for units already deployed. EnterExecEnemyTrigger walks m_respawnList[1]
 * and matches each entry against m_unitInfo ids. For a match it evaluates that unit's
 * triggerTerms, and when the condition holds and the lane has room it places the unit, resets its
 * model and removes the entry. MoveExec turns moveSpeed and received skill effects into a per-call
 * move amount. CollisionAllyExec holds a unit behind the unit GetFrontUnitNum finds ahead of it.
 * CollisionEnemyExec uses CollisionEnemyExecCalc to pick an opposing target within reach, writing
 * vsId, revix, avoidFlag and rangeSwitch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class BattleCalc
{
	//=================================
	// 敵リスポーンチェックポイント
	//=================================
	private void EnterExecEnemyTrigger()
	{
		int  i, j;
		long id;
		int  way_num;
		bool trigger_flag;
		int  x;
		eBattleRane rane;


		// リスポーンリスト内を調査
		for ( i = 0 ; i < m_respawnList[1].Count ; i++ ) {
			// Once a matching unit has been evaluated, the break at the end of the match block
			// leaves this loop; only the boss skip during loading continues on to later units.
			for( j=0 ; j<m_unitInfo.Length ; j++ ){
				// リスポーン対象となるIDか調べる
				if ( m_respawnList[1][i] == m_unitInfo[j].id ) {
					// Per-match defaults: spawn x is the field's maximum width and the lane is
					// RANE_1 unless a case overrides them. id stays -1, so the spawn step below
					// runs only if a case copied the unit's id.
					trigger_flag = false;
					id = -1;
					way_num = m_field_max_width;
					rane = eBattleRane.RANE_1;

					// レイドバトル中	
					if ( m_raidFlag == true ) {
						// In raid battles the unit flagged winTargetFlag becomes a boss on RANE_1
						// that triggers at once (triggerTerms forced to 1) at x =
						// m_field_max_width + 714. For WinCondition 1 its moveSpeed is also
						// zeroed, so MoveExec gives it a move of 0; WinCondition 2 keeps its
						// speed.
						if ( ComBattle.WinCondition == 1 ) {
							//撤退条件
							if ( GetPlayerData(j).winTargetFlag == true ) {
								GetPlayerData(j).triggerTerms = 1; 
								m_unitInfo[j].kind = EWeaponKind.BOSS;
								m_unitInfo[j].rane = eBattleRane.RANE_1;
								m_unitInfo[j].moveSpeed = 0;
								way_num = m_field_max_width + 714;
							}
						} else if ( ComBattle.WinCondition == 2 ) {
							// 耐久
							if ( GetPlayerData(j).winTargetFlag == true ) {
								GetPlayerData(j).triggerTerms = 1; 
								m_unitInfo[j].kind = EWeaponKind.BOSS;
								m_unitInfo[j].rane = eBattleRane.RANE_1;
								way_num = m_field_max_width + 714;
							}
						}

						// While the battle is in any of the three load-complete states, boss units
						// are skipped so they cannot appear at battle start; they remain in the
						// respawn list.
						if ( (    m_state == EStateType.LOAD_COMP
							   || m_state == EStateType.LOAD_COMP_CONTINUE
						  	   || m_state == EStateType.LOAD_COMP_RETRY ) && GetPlayerData(m_unitInfo[j].id).bossFlag == true ) {
							// ボスはバトル開始時出さない
							continue;
						}
					}

					trigger_flag = false;

					// Each case sets trigger_flag and copies the unit's id and lane when its
					// condition holds. triggerTime and triggerParam mean different things per
					// case: a time threshold, a formation id, a percentage, a lane number or a
					// count. Case 0, and any value without a case, never triggers here.
					switch( GetPlayerData(j).triggerTerms ){
					case 0:	// 0:いつでも
						trigger_flag = false;
						break;
					case 1:	// 1:即リスポーン
						trigger_flag = true;
						id = m_unitInfo[j].id;
						rane = m_unitInfo[j].rane;
						break;
					case 2:	// 2:戦闘開始後
						// Fires once m_gameSec has reached triggerTime; with triggerTime 30 the
						// unit can spawn from the first call where m_gameSec is 30 or more.
						if ( m_gameSec >= GetPlayerData(j).triggerTime ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 3:	// 3:味方リスポーン
						// Looks up the first unit whose formationId equals triggerParam. The
						// search stops at that unit even if its condition fails, so later units of
						// the same formation are never consulted.
						for( x=0 ; x<m_unitInfo.Length ; x++ ){
							if ( GetPlayerData(j).triggerParam == GetPlayerData(x).formationId ){
								if (  m_unitInfo[x].goFlag  == true
								     && m_unitInfo[x].goTime >= GetPlayerData(j).triggerTime ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									rane = m_unitInfo[j].rane;
								}
								break;
							}
						}
						break;
					case 4: // 4:味方死亡
						// Same first-match lookup as case 3, but here the found unit's deathTime
						// must have reached triggerTime.
						for( x=0 ; x<m_unitInfo.Length ; x++ ){
							if ( GetPlayerData(j).triggerParam == GetPlayerData(x).formationId ){
								if (  m_unitInfo[x].deathTime >= GetPlayerData(j).triggerTime ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									rane = m_unitInfo[j].rane;
								}
								break;
							}
						}
						break;
					case 5:	// 5:陸上死亡
						// triggerParam is a 1-based lane number: triggerParam 1 reads
						// m_raneDeathTime[0].
						if ( m_raneDeathTime[GetPlayerData(j).triggerParam-1] >= GetPlayerData(j).triggerTime ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 6:	// 6:全オカズ死亡
						if ( m_allDeathTime >= GetPlayerData(j).triggerTime ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 7:	// 7:隊員実体
						if ( m_unitInfo[j].impTime >= GetPlayerData(j).triggerTime ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 8:	// 8:ループ
						// Fires on exact multiples of triggerTime once the loop timer is running.
						// With triggerTime 300 it fires when m_loopAllTime is 300, 600, 900 and so
						// on, but not while it is 0.
						if ( m_loopAllTime > 0 && (m_loopAllTime % GetPlayerData(j).triggerTime == 0 ) ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 9: // 9:味方行動可能
						for( x=0 ; x<m_unitInfo.Length ; x++ ){
							// Unlike case 4, units without player data are skipped before their
							// formationId is compared.
							if ( GetPlayerData(x) == null ) {
								continue;
							}
							if ( GetPlayerData(j).triggerParam == GetPlayerData(x).formationId ){
								if (  m_unitInfo[x].deathTime >= GetPlayerData(j).triggerTime ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									rane = m_unitInfo[j].rane;
								}
								break;
							}
						}
						break;
					case 10:// 10:指定通過ポイントを突破
						// Always fires, spawning at x equal to triggerParam instead of the field
						// width.
						trigger_flag = true;
						id = m_unitInfo[j].id;
						way_num = GetPlayerData(j).triggerParam;
						rane = m_unitInfo[j].rane;
						break;
					case 11:	// 11:隊員の通過ポイント
						// Once the time is reached, the unit spawns at the x and lane of the first
						// deployed unit of the formation named by triggerParam. If none is
						// deployed, nothing happens this call.
						if ( m_gameSec >= GetPlayerData(j).triggerTime ) {
							for( x=0 ; x<m_unitInfo.Length ; x++ ){
								if (    GetPlayerData(j).triggerParam == GetPlayerData(x).formationId
								    && m_unitInfo[x].goFlag == true ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									way_num = m_unitInfo[x].x;
									rane = m_unitInfo[x].rane;
									break;
								}
							}
						}
						break;
					case 12:	// 12:ループ通過ポイント
						// Combines the loop-multiple test of case 8 with the position and lane
						// copy of case 11.
						if ( m_loopAllTime > 0 && (m_loopAllTime % GetPlayerData(j).triggerTime == 0 ) ) {
							for( x=0 ; x<m_unitInfo.Length ; x++ ){
								if (    GetPlayerData(j).triggerParam == GetPlayerData(x).formationId
								    && m_unitInfo[x].goFlag == true ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									way_num = m_unitInfo[x].x;
									rane = m_unitInfo[x].rane;
									break;
								}
							}
						}
						break;
					case 13:	// 13:オカズクリアから撤退時間
						if ( m_allClearTime >= GetPlayerData(j).triggerTime ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 14:	// 14:目標生存時間で指定隊員撃破された場合
						// Fires while m_targetTime is at or below triggerTime and some unit of the
						// formation named by triggerParam has died at least once.
						if ( m_targetTime <= GetPlayerData(j).triggerTime ) {
							for( x=0 ; x<m_unitInfo.Length ; x++ ){
								if (    GetPlayerData(j).triggerParam == GetPlayerData(x).formationId
								    &&GetUnitInfo(x).deathCount >= 1) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									rane = m_unitInfo[j].rane;
									break;
								}
							}
						}
						break;
					case 15:	// 15:目標生存時間で皇城にダメージ与えられている場合
						// Fires while m_targetTime is at most triggerTime and index 1 of the
						// imperial HP is below its maximum.
						if (    m_targetTime <= GetPlayerData(j).triggerTime
						    && m_imperialHp[1] != m_imperialHpMax[1] ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					// triggerParam is a percentage of m_imperialHpMax[1]. With triggerParam 30 and
					// a maximum of 1000 the threshold is 300.0, so an HP of 299 fires and 300 does
					// not.
					case 16:	// 16:目標生存時間で皇城残が指定%未満
						if (    m_targetTime <= GetPlayerData(j).triggerTime
						    && m_imperialHp[1] < GetPlayerData(j).triggerParam*m_imperialHpMax[1]/100.0f ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					// Like case 3, but reads the second pair goFlag2 and goTime2, which the spawn
					// step below also sets.
					case 17:// 17:味方通過ポイント
						for( x=0 ; x<m_unitInfo.Length ; x++ ){
							if ( GetPlayerData(j).triggerParam == GetPlayerData(x).formationId ){
								if (  m_unitInfo[x].goFlag2  == true
								    && m_unitInfo[x].goTime2 >= GetPlayerData(j).triggerTime ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									rane = m_unitInfo[j].rane;
								}
								break;
							}
						}
						break;
					case 18:// 18:与ダメージ判定
						// Fires once totalDamage reaches triggerParam.
						if ( totalDamage >= GetPlayerData( j ).triggerParam ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 19:// 19:HP残存判定
						for( x=0 ; x<m_unitInfo.Length ; x++ ) {
							if ( GetPlayerData(j).triggerParam == GetPlayerData(x).formationId ){
								// Here triggerTime is a percentage compared against
								// integer-divided remaining life. Life 45 of lifeMax 200 gives
								// 4500/200 = 22, so triggerTime 25 fires. Only the first unit of
								// the formation is checked, and it must be deployed.
								if (  m_unitInfo[x].goFlag  == true
								    && m_unitInfo[x].life * 100 / m_unitInfo[x].lifeMax <= GetPlayerData(j).triggerTime ) {
									trigger_flag = true;
									id = m_unitInfo[j].id;
									rane = m_unitInfo[j].rane;
								}
								break;
							}
						}
						break;
					case 20:// 20:やられた時
						// Fires unconditionally. Cases 21 to 24 look for units carrying the values
						// 20 to 23 respectively.
						trigger_flag = true;
						id = m_unitInfo[j].id;
						rane = m_unitInfo[j].rane;
						break;
					case 21:// 21:味方が全滅
						// Fires only when at least one unit has triggerTerms 20 and every such
						// unit has a nonzero deathCount. The scan stops at the first such unit
						// still at deathCount 0. With no such unit, endFlag stays false and
						// nothing fires.
						bool delFlag = false;		//死亡フラグ
						bool endFlag = false;		//撤退フラグ
						for( int cnt=0 ; cnt<m_unitInfo.Length; cnt++ ) {
							if ( GetPlayerData(cnt).triggerTerms == 20 ){	// 20:やられた時
								endFlag = true;
								if ( m_unitInfo[cnt].deathCount == 0 ) {
									delFlag = true;
									break;
								}
							}
						}
						if (!delFlag && endFlag) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 22:// 22:チュートリアル共通:やられた場合
						// Same pattern as case 21, keyed on units whose triggerTerms is 21.
						bool delTutoFlag = false;	//死亡フラグ
						bool endTutoFlag = false;	//撤退フラグ
						for( int cnt=0 ; cnt<m_unitInfo.Length; cnt++ ) {
							if ( GetPlayerData(cnt).triggerTerms == 21 ){	// 21:チュートリアル共通:やられた場合
								endTutoFlag = true;
								if ( m_unitInfo[cnt].deathCount == 0 ) {
									delTutoFlag = true;
									break;
								}
							}
						}
						if (!delTutoFlag && endTutoFlag) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 23:// 23:チュートリアル若返り薬投げ:やられた場合
						// Same pattern as case 21, keyed on units whose triggerTerms is 22.
						bool delTutoFlag3 = false;	//死亡フラグ
						bool endTutoFlag3 = false;	//撤退フラグ
						for( int cnt=0 ; cnt<m_unitInfo.Length; cnt++ ) {
							if ( GetPlayerData(cnt).triggerTerms == 22 ){	// 22:チュートリアル若返り薬投げ:やられた場合
								endTutoFlag3 = true;
								if ( m_unitInfo[cnt].deathCount == 0 ) {
									delTutoFlag3 = true;
									break;
								}
							}
						}
						if (!delTutoFlag3 && endTutoFlag3) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 24:// 24:チュートリアル増員:やられた場合
						// Same pattern as case 21, keyed on units whose triggerTerms is 23.
						bool delTutoFlag4 = false;	//死亡フラグ
						bool endTutoFlag4 = false;	//撤退フラグ
						for( int cnt=0 ; cnt<m_unitInfo.Length; cnt++ ) {
							if ( GetPlayerData(cnt).triggerTerms == 23 ){	// 23:チュートリアル⑬
								endTutoFlag4 = true;
								if ( m_unitInfo[cnt].deathCount == 0 ) {
									delTutoFlag4 = true;
									break;
								}
							}
						}
						if (!delTutoFlag4 && endTutoFlag4) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 25:// 25:戦場の味方残数判定
						{
							// Counts deployed SIDE_A units per lane. Both tests run, so when
							// triggerParam is at most both counts the later RANE_2 assignment
							// wins. For example, triggerParam 2 with counts 3 and 2 spawns on
							// RANE_2.
							int AllyNumNor = 0;	//戦場の味方残数
							int AllyNumHigh = 0;//戦場の味方残数（高台）
							for( int cnt=0 ; cnt<m_unitInfo.Length; cnt++ ) {
								if ( m_unitInfo[cnt].goFlag && m_unitInfo[cnt].side == eTeamSide.SIDE_A ) {//味方かつ戦場
									if( m_unitInfo[cnt].rane == eBattleRane.RANE_1 ) {
										AllyNumNor++;
									}
									if( m_unitInfo[cnt].rane == eBattleRane.RANE_2 ) {
										AllyNumHigh++;
									}
								}
							}
							//低地
							if( GetPlayerData(j).triggerParam <= AllyNumNor){
								trigger_flag = true;
								id = m_unitInfo[j].id;
								rane = eBattleRane.RANE_1;
							}
							//高台
							if( GetPlayerData(j).triggerParam <= AllyNumHigh){
								trigger_flag = true;
								id = m_unitInfo[j].id;
								rane = eBattleRane.RANE_2;
							}
						}
						break;
					// Unlike case 16, this reads index 0 of the imperial HP arrays and has no
					// m_targetTime condition.
					case 26:// 26:城HPが◯％未満になった
						if ( m_imperialHp[0] <
						    GetPlayerData(j).triggerParam*m_imperialHpMax[0]/100.0f ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 27:	// 27:敵全滅後の時
						// Requires m_allClearTimeFlag, and then m_allClearTime2 at or below
						// triggerTime.
						if (m_allClearTimeFlag && m_allClearTime2 <= GetPlayerData(j).triggerTime ) {
							trigger_flag = true;
							id = m_unitInfo[j].id;
							rane = m_unitInfo[j].rane;
						}
						break;
					case 28:	// 28:戦場の敵残数判定
						// Counts deployed SIDE_A units by lane as case 25 does, but with the lanes
						// crossed. The RANE_1 count leads to a RANE_2 spawn and the RANE_2 count
						// to RANE_1, and the later assignment wins when both pass.
						int EnemyNumHigh = 0;//戦場の敵残数
						int EnemyNumNor = 0;//戦場の敵残数（高台）
						{
							for( int cnt=0 ; cnt<m_unitInfo.Length; cnt++ ) {
								if ( m_unitInfo[cnt].goFlag && m_unitInfo[cnt].side == eTeamSide.SIDE_A ) {//味方かつ戦場
									if( m_unitInfo[cnt].rane == eBattleRane.RANE_1 ) {
										EnemyNumHigh++;
									}
									if( m_unitInfo[cnt].rane == eBattleRane.RANE_2 ) {
										EnemyNumNor++;
									}
								}
							}
							//低地
							if (GetPlayerData(j).triggerParam <= EnemyNumHigh)
							{
								trigger_flag = true;
								id = m_unitInfo[j].id;
								rane = eBattleRane.RANE_2;
							}
							//高台
							if (GetPlayerData(j).triggerParam <= EnemyNumNor)
							{
								trigger_flag = true;
								id = m_unitInfo[j].id;
								rane = eBattleRane.RANE_1;
							}
						}
						break;						
					}	// end switch

					// A spawn happens only if a case fired and copied an id. Lanes below RANE_1
					// are raised to RANE_1, and lanes above RANE_2 are replaced by a
					// MathUtil.RandNextInt(2) result cast to a lane. The unit is placed only if
					// that lane on side index 1 holds fewer than five members; otherwise its entry
					// stays in the respawn list.
					if ( trigger_flag == true && id != -1 ) {
						// 出撃済みにする
						if ( rane < eBattleRane.RANE_1 ) {
							rane = eBattleRane.RANE_1;
						}
						if ( rane > eBattleRane.RANE_2 ) {
							rane = (eBattleRane)MathUtil.RandNextInt(2);
						}
						if ( m_sallyMemberNum[1,(int)rane] < 5 ) {
							// Deploying sets both goFlag and goFlag2 and puts x and oldx at the
							// spawn position, so the unit starts with no movement history.
							m_unitInfo[j].goFlag = true;
							m_unitInfo[j].goFlag2 = true;
							m_unitInfo[j].x = way_num;
							m_unitInfo[j].oldx = way_num;
							// The lane is stored before the 90-step wait below. MoveExec counts
							// that wait down by 1 per call, or 3 under speed-up, before the unit
							// moves. Bosses are then forced back to RANE_1.
							m_unitInfo[j].rane = rane;
							// ウェイト設定
							m_unitInfo[j].waitTime = 90;
							// ボスは階段に行かないように上書き
							if ( m_unitInfo[j].kind == EWeaponKind.BOSS ) {
								m_unitInfo[j].rane = eBattleRane.RANE_1;
							}

							// 表示させる
							m_unitInfo[j].charModel.CharEnable = true;
							if ( m_unitInfo[j].deathCount != 0 ) {
								// 一つ前に死んでいる場合は指定しているモーション出ないように
								m_unitInfo[j].charModel.StopMotion();
							}

							// Scale, position and HP bar of the model are reset and the motion
							// phase and step cleared, so a respawned unit starts from a neutral
							// state.
							m_unitInfo[j].charModel.SetDefScale();
							m_unitInfo[j].charModel.SetInitPos();
							m_unitInfo[j].charModel.SubHpBar();

							m_unitInfo[j].tatePhase	= BattleMotion.EBattlePhase.NONE;
							m_unitInfo[j].tateStep  = BattleMotion.EMotionStep.NONE;

							// bossFlag is looked up by the unit's id, as in the load-state check
							// above. A boss spawn hides the model and HP bar of every unit whose
							// goFlag is set at that point.
							if ( GetPlayerData(m_unitInfo[j].id).bossFlag == true ) {
								// 継続ボスの場合は他キャラ表示を消す
								for ( int cnt = 0 ; cnt < m_unitInfo.Length ; cnt++ ) {
									if ( m_unitInfo[cnt].goFlag == false ) {
										continue;
									}
									m_unitInfo[cnt].charModel.CharEnable = false;
									m_unitInfo[cnt].charModel.HpBarModelEnable = false;
								}

								// It also requests a game stop and marks a continuing boss. It
								// resets GAME_SPEED to 1, which MoveExec multiplies into every
								// move, and clears the cost-healing and skill-time flags.
								m_gameStopReqFlag = true;
								m_contBossFlag = true;
								m_gameStopFlag = false;
								// 本戦はスピードアップ
								BattleDefine.GAME_SPEED = 1f;
								m_btlMain.Disp2D.SetMustPanelOff( 900 ); // ウェーブ開始を飛ばす
								// スピードアップと掛け合わせが起こらないように
								m_costHealingFlag = false;
								m_skillTimeFlag = false;
							}

							// The entry is removed only on a successful spawn. OrderManagerFunc
							// and UnitCountFunc then run after each spawn.
							m_respawnList[1].RemoveAt( i) ;

							OrderManagerFunc();
							UnitCountFunc();
						}
					}

					break;
				}
			}
		}
	}

	//==============================================
	//	指定スキル発動
	//==============================================
	private void SelectSkill( int unitNo, bool flag=false )
	{
		// Passes the unit number and flag straight to m_skill.SkillExec; flag defaults to false.
		m_skill.SkillExec( unitNo, flag );
	}
	
	//==============================================
	//	移動制御
	//==============================================
	private void MoveExec( int unitNo )
	{
		// 戦陣中なら移動はストップ
		if ( m_unitInfo[unitNo].tatePhase == BattleMotion.EBattlePhase.ATK ) {
			// A unit in the ATK phase gets move 0, and its wait timer is left untouched.
			m_unitInfo[unitNo].move = 0;
			return;
		}

		// ウェイト中は更新しない
		if ( m_unitInfo[unitNo].waitTime > 0 ) {
			// waitTime drops by 3 per call under speed-up, so it can go below zero. The unit's
			// move stays 0 for every call while waitTime is positive; the first call after that
			// resets it to 0 and computes a speed.
			if ( m_gameSpeedUpFlag == true ) {
				// ウェイトタイムは３倍で計算（３倍速）
				m_unitInfo[unitNo].waitTime -= 3;
			} else {
				m_unitInfo[unitNo].waitTime--;
			}
			m_unitInfo[unitNo].move = 0;
			return;
		}

		// Speed is moveSpeed scaled by percentage bonuses and truncated to int. Without IKKI
		// received, the bonus is MOVE_SPEED_UP plus GetRespawnNum(side) times the IKKI value:
		// moveSpeed 10, MOVE_SPEED_UP 20, respawn count 2 and IKKI 5 give 10 + 10*(20+10)/100 =
		// 13. With IKKI received, only MOVE_SPEED_UP applies, giving 12.
		m_unitInfo[unitNo].waitTime = 0;

		// 移動速度
		if ( m_unitInfo[unitNo].skillManeger.SearchReceiveDataEff( eSkillEfficacy.IKKI ) ) {
			// 若の一喝による強化
			m_unitInfo[unitNo].move = (int)( m_unitInfo[unitNo].moveSpeed + m_unitInfo[unitNo].moveSpeed * m_unitInfo[unitNo].skillManeger.GetSkillAddData( eSkillEfficacy.MOVE_SPEED_UP ) / 100.0f );
		} else {
			// 通常
			m_unitInfo[unitNo].move = (int)( m_unitInfo[unitNo].moveSpeed + m_unitInfo[unitNo].moveSpeed * ( m_unitInfo[unitNo].skillManeger.GetSkillAddData( eSkillEfficacy.MOVE_SPEED_UP ) + GetRespawnNum( m_unitInfo[unitNo].side ) * m_unitInfo[unitNo].skillManeger.GetSkillAddData(eSkillEfficacy.IKKI) ) / 100.0f );
		}

		// 鈍足量（鈍足量適用後0の場合は最低速度の１とする
		if ( m_unitInfo[unitNo].skillManeger.SearchReceiveDataEff( eSkillEfficacy.SLOW ) ) {
			// SLOW scales a positive move by its value as a percentage, with a floor of 1. Move 13
			// with SLOW 50 gives 6; move 1 with SLOW 50 gives 0, which is raised to 1. STAN then
			// forces 0, and GAME_SPEED multiplies the result, truncated again.
			if ( m_unitInfo[unitNo].move > 0 ) {
				m_unitInfo[unitNo].move = (int)( m_unitInfo[unitNo].move * ((float)m_unitInfo[unitNo].skillManeger.GetSkillAddData(eSkillEfficacy.SLOW) / 100.0f) );
				if ( m_unitInfo[unitNo].move <= 0 ) {
					m_unitInfo[unitNo].move = 1;
				}
			}
		}
		// 気絶
		if ( m_unitInfo[unitNo].skillManeger.SearchReceiveDataEff( eSkillEfficacy.STAN ) ) {
			m_unitInfo[unitNo].move = 0;
		}

		// バトルの速度を反映
		m_unitInfo[unitNo].move = (int)( m_unitInfo[unitNo].move * BattleDefine.GAME_SPEED );
	}
	
	//==============================================
	//	味方ユニットとの当たり判定(速度は０から変化しない)
	//==============================================
	private void CollisionAllyExec( int unitNo )
	{
		// sw tracks whether the unit is held in a jam. If it ends false, allyFlag, allyx and
		// allyTime are all cleared.
		bool sw = false;
		int no = -1;

		// Units with avoidFlag set never jam behind allies; CollisionEnemyExecCalc sets that flag
		// on contact with a target. Units of kind 22, marked as barrier, never jam either.
		if ( m_unitInfo[unitNo].avoidFlag == true ){
			m_unitInfo[unitNo].allyFlag = false;
			m_unitInfo[unitNo].allyx = 0;
			return;
		}
		
		// キャラ定数
		int charaID = 1;

		// charaID defaults to 1 when charId is negative. It indexes BattleDefine.S_MONSTER_DATA
		// for reachOffset below.
		if ( m_unitInfo[unitNo].charId >= 0 ) {
			charaID = ParamCommon.GetCharaFromCharaId( m_unitInfo[unitNo].charId ).GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND );
		}

		if ( charaID == 22 ) {
			// バリアー
			m_unitInfo[unitNo].allyFlag = false;
			m_unitInfo[unitNo].allyx = 0;
			return;
		}

		// 渋滞中か
		if ( m_unitInfo[unitNo].allyTime > 0 ) {
			// While allyTime is positive the unit stays jammed without rechecking, losing one per
			// call. Only the non-SIDE_A path below sets it, to 30.
			m_unitInfo[unitNo].allyFlag = true;
			--m_unitInfo[unitNo].allyTime;
			return;
		}

		// 前方設定
		no = GetFrontUnitNum( m_unitInfo[unitNo], null, true );

		// 前方設定
		if ( no != -1 ) {
			// If the unit in front is a barrier, SIDE_A units treat it as a blocker like any other
			// unit, while other sides ignore it and stay unjammed.
			if ( ParamCommon.GetCharaFromCharaId( m_unitInfo[no].charId ).GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND ) == 22 ) {
				// バリアー
				if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_A ) {
					// Aは通り抜けられない
				} else {
					m_unitInfo[unitNo].allyFlag = false;
					m_unitInfo[unitNo].allyx = 0;
					return;
				}
			}

			// 前方設定（攻撃範囲考慮）
			if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_A ) {
				// Jam distance is 357 plus the reachOffset of this unit's kind, and SIDE_A units
				// face increasing x. With x 1000, reachOffset 0 and the front unit at 1300, 1357
				// >= 1300, so the unit is close enough to jam.
				int reach = 357 + BattleDefine.S_MONSTER_DATA[charaID].reachOffset;

				// B攻撃射程を食い込んだ場合渋滞させる
				if ( m_unitInfo[unitNo].x + reach >= m_unitInfo[no].x ) {
					// orderNo is added to x, so units at the same x are ordered by orderNo. Only
					// the unit behind in this sense jams, and it is moved to the line
					// CheckLineOrderFew returns.
					if ( m_unitInfo[unitNo].x + m_unitInfo[unitNo].orderNo <= m_unitInfo[no].x + m_unitInfo[no].orderNo ) {
							m_unitInfo[unitNo].line = CheckLineOrderFew( m_unitInfo[unitNo] );

						// 渋滞中
						sw = true;
					}
				}
			} else {
				// The other side faces decreasing x, so the tests are mirrored: x minus reach must
				// reach the front unit's x.
				int reach = 357 + BattleDefine.S_MONSTER_DATA[charaID].reachOffset;

				// A攻撃射程を食い込んだ場合渋滞させる
				if ( m_unitInfo[unitNo].x - reach <= m_unitInfo[no].x ) {
					if ( m_unitInfo[unitNo].x - m_unitInfo[unitNo].orderNo >= m_unitInfo[no].x - m_unitInfo[no].orderNo ) {
							m_unitInfo[unitNo].line = CheckLineOrderFew( m_unitInfo[unitNo] );
						// 渋滞中
						sw = true;	
					}
				}
			}
		}

		// 渋滞中
		if ( sw == true ) {
			// The front unit is looked up again because the line may have changed. allyFlag is set
			// only if the unit is still too close to whatever is now in front.
			sw = false;
			// 渋滞は２箇所以上で起こりえるため再度チェック
			no = GetFrontUnitNum( m_unitInfo[unitNo], null, true );

			if ( no != -1 )	{
				if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_A ) {
					int reach = 357 + BattleDefine.S_MONSTER_DATA[charaID].reachOffset;

					// B攻撃射程を食い込んだ場合
					if ( m_unitInfo[unitNo].x + reach >= m_unitInfo[no].x ) {
						// allyx is the stopping point a full reach behind the front unit: with the
						// front unit at 1300 and reachOffset 0 it is 943.
						if ( m_unitInfo[unitNo].x + m_unitInfo[unitNo].orderNo <= m_unitInfo[no].x + m_unitInfo[no].orderNo ) {
							//Set allyx
							m_unitInfo[unitNo].allyx = m_unitInfo[no].x - 357 - BattleDefine.S_MONSTER_DATA[charaID].reachOffset;
							m_unitInfo[unitNo].allyFlag = true;
							sw = true;
						}
					}
				} else {
					int reach = 357 + BattleDefine.S_MONSTER_DATA[charaID].reachOffset;

					// A攻撃射程を食い込んだ場合
					if ( m_unitInfo[unitNo].x - reach <= m_unitInfo[no].x ) {
						if ( m_unitInfo[unitNo].x - m_unitInfo[unitNo].orderNo >= m_unitInfo[no].x - m_unitInfo[no].orderNo ) {
							//Set allyx
							if ( m_unitInfo[unitNo].kind == EWeaponKind.BOSS ) {
								// A jammed boss holds its current x rather than a point behind the
								// front unit.
								m_unitInfo[unitNo].allyx = m_unitInfo[unitNo].x;
							} else {
								m_unitInfo[unitNo].allyx = m_unitInfo[no].x + 357 + BattleDefine.S_MONSTER_DATA[charaID].reachOffset;
							}

							m_unitInfo[unitNo].allyFlag = true;
							// Only this side starts the countdown, so for the next 30 calls the
							// early return above keeps the unit jammed without a check.
							m_unitInfo[unitNo].allyTime = 30;
							sw = true;
						}
					}
				}
			}
		}

		if ( sw == false ){
			m_unitInfo[unitNo].allyFlag = false;
			m_unitInfo[unitNo].allyx = 0;
			m_unitInfo[unitNo].allyTime = 0;
		}
	}

	//==============================================
	//	衝突による速度監視判定
	//==============================================
	private void CollisionEnemyExec( int unitNo )
	{
		// Units in contact (avoidFlag) or being knocked back drop their target and revix and skip
		// the search.
		if ( m_unitInfo[unitNo].avoidFlag == true ){
			m_unitInfo[unitNo].vsId = -1;
			m_unitInfo[unitNo].revix = 0;
			return;
		}

		// ノックバック中
		if( m_unitInfo[unitNo].skillManeger.SearchReceiveDataEff( eSkillEfficacy.KNOCKBACK ) ){
			m_unitInfo[unitNo].vsId = -1;
			m_unitInfo[unitNo].revix = 0;
			return;
		}

		// SIDE_A units first test the designated opposing unit for their lane, if it is deployed:
		// m_hitCharaNoB on RANE_1, m_hitCharaNoC on RANE_2.
		bool hit_flag = false;
		// 敵側へ前方衝突発生かチェック
		if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_A && m_unitInfo[unitNo].rane == eBattleRane.RANE_1 && m_hitCharaNoB != -1 && m_unitInfo[m_hitCharaNoB].goFlag == true ) {
			// 敵側衝突判定
			hit_flag = CollisionEnemyExecCalc( unitNo, m_hitCharaNoB );
		}

		if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_A ) {
			if ( m_unitInfo[unitNo].rane == eBattleRane.RANE_2 ) {
				// 敵側へ前方衝突発生かチェック(高所)
				if ( m_hitCharaNoC != -1 && m_unitInfo[m_hitCharaNoC].goFlag == true ) {
					// 敵側衝突判定
					hit_flag = CollisionEnemyExecCalc( unitNo, m_hitCharaNoC );
				}
			}
		}


		// Without a hit, every deployed unit is scanned. SIDE_B units at the head of their order
		// are tested in normal mode, and the first hit stops the scan; a boss qualifies when
		// either orderNo or orderNo2 is 0. Other units are only probed in search mode and
		// collected as candidates.
		if ( hit_flag == false ) {
			hit_flag = false;

			List<int> attackObject = new List<int>();

			for ( int i = 0 ; i < m_unitInfo.Length ; ++i ) {
				if ( m_unitInfo[i].side == eTeamSide.SIDE_B ) {
					// 敵の場合はboss制限なし
					int attackOrderNo = -1;

					if ( m_unitInfo[i].kind == EWeaponKind.BOSS ) {
						if ( m_unitInfo[i].orderNo == 0 || m_unitInfo[i].orderNo2 == 0 ) {
							attackOrderNo = 0;
						}
					} else {
						attackOrderNo = m_unitInfo[i].orderNo;
					}


					if ( m_unitInfo[i].goFlag == false || attackOrderNo != 0 ) {
						continue;
					}

					// 戦場距離比較チェック
					hit_flag = CollisionEnemyExecCalc( unitNo, i );

					if (hit_flag == true) {
						break;
					}
				} else {
					if ( m_unitInfo[i].goFlag == false ) {
						continue;
					}

					bool flg = CollisionEnemyExecCalc( unitNo, i, true );
					if ( flg == true ) {
						attackObject.Add( i );
					}
				}
			}

			// Among the candidates, the one with the lowest posPrio below 10 is chosen. Setting i
			// to -1 restarts the scan after each improvement, so ties go to the earliest entry:
			// with priorities 3, 2, 2 the second entry wins. It is then tested in normal mode, and
			// that result replaces any hit from the scan above.
			int pos_prio = 10;
			int attackNo = -1;

			if ( attackObject.Count != 0 ) {
				for ( int i = 0 ; i < attackObject.Count ; i++ ) {
					if ( m_unitInfo[attackObject[i]].posPrio < pos_prio ) {
						pos_prio = m_unitInfo[attackObject[i]].posPrio;
						attackNo = attackObject[i];
						i = -1;
					}
				}
				hit_flag = CollisionEnemyExecCalc( unitNo, attackNo );
			}
		}

		// With no hit, a unit in the SKILL phase keeps vsId and revix and only clears oldVsId.
		// Otherwise the previous vsId is saved in oldVsId before vsId and revix are cleared.
		if ( hit_flag == false ){

			// 戦陣発動中は衝突相手を保護する
			if ( m_unitInfo[unitNo].tatePhase == BattleMotion.EBattlePhase.SKILL ) {
				m_unitInfo[unitNo].oldVsId = -1;
			} else {
				m_unitInfo[unitNo].oldVsId = m_unitInfo[unitNo].vsId;

				// 戦場にオカズ城がない場合をクリアする
				m_unitInfo[unitNo].vsId = -1;
				m_unitInfo[unitNo].revix = 0;
			}
		}
	}

	//=================================
	// 衝突による速度監視判定（敵側）
	//=================================
	private bool CollisionEnemyExecCalc( int unitNo, int target, bool search=false )
	{
        // Returns whether target lies within this unit's attack reach. Outside search mode, a hit
        // also records the target in vsId and writes revix and rangeSwitch. The unit itself, or a
        // target with HIDING received, never hits.
        bool hit_flag = false; 
		int charaID = 1;
		int charaID2 = 1;
		
		if ( object.ReferenceEquals( m_unitInfo[unitNo], m_unitInfo[target] ) ) {
			return hit_flag;
		}
		// ハイディング中は無視する
		if ( m_unitInfo[target].skillManeger.SearchReceiveDataEff( eSkillEfficacy.HIDING ) ) {
			return hit_flag;
		}

		if ( m_unitInfo[unitNo].charId >= 0 ) {
			charaID = ParamCommon.GetCharaFromCharaId( m_unitInfo[unitNo].charId ).GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND );
		}


		// 地上か地下で衝突チェック
		bool flg = false;
		// Bosses collide across lanes; other pairs must share a lane.
		if ( m_unitInfo[unitNo].kind == EWeaponKind.BOSS || m_unitInfo[target].kind == EWeaponKind.BOSS ) {
			flg = true;
		} else if ( m_unitInfo[unitNo].rane == m_unitInfo[target].rane ) {
			flg = true;
		}


		// Only opposite-side pairs are tested, with one branch per direction; same-side pairs
		// return false.
		if ( flg == true ) {
			// 射程別判定
			if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_A && m_unitInfo[target].side == eTeamSide.SIDE_B ) {
				// 攻撃範囲を食い込んだ場合
				// 射程変動スキルの発動数
				int range = GetPlayerData( unitNo ).atkRange + m_unitInfo[unitNo].skillManeger.GetSkillAddData( eSkillEfficacy.RANGE_UP );

				// 段差修正(effectで飛ばされる時は無視)
				int offsetSlope = 0;
				
				if ( CheckLineOrderNum( m_unitInfo[unitNo] ) == 1 
				    && range <= 0) {
					offsetSlope = 357;

					if ( m_unitInfo[unitNo].vsId != -1 ) {
						eBattleLine attackLine = CheckLineOrderFew( m_unitInfo[unitNo] );

						if ( (int)m_unitInfo[unitNo].kind <= 7
						    || m_unitInfo[unitNo].kind == EWeaponKind.OBJECT ) {
							// 渋滞していた理由以外が更新されたら座標調整
							if ( m_unitInfo[unitNo].GetLine( 0 ) != attackLine ) {
								m_unitInfo[unitNo].line = attackLine;
								offsetSlope = 0;
							}
						} else if ( (int)m_unitInfo[unitNo].kind <= 8	) {
							if ( m_unitInfo[unitNo].GetLine( 0 ) != attackLine
							    && m_unitInfo[unitNo].GetLine( 1 ) != attackLine ) {
								m_unitInfo[unitNo].line = attackLine;
								offsetSlope = 0;
							}
						}
					}
				}

				// Reach is fixReach plus the kind's reachOffset plus the slope offset. The
				// target's own reachOffset, taken from its kind, extends the hit zone toward this
				// unit.
				int reach = m_unitInfo[unitNo].fixReach + BattleDefine.S_MONSTER_DATA[charaID].reachOffset + offsetSlope;

				if ( m_unitInfo[target].charId >= 0 ) {
					charaID2 = ParamCommon.GetCharaFromCharaId( m_unitInfo[target].charId ).GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND );
				}

				int reach2 = BattleDefine.S_MONSTER_DATA[charaID2].reachOffset;

				// SIDE_A reaches toward larger x, capped at the field width. x 1000, range 0 and
				// reach 400 give 1400, which hits a target at 1450 with reachOffset 60 since 1400
				// >= 1390, as long as the unit is not past the target.
				int dist = m_unitInfo[unitNo].x + range + reach;

				if ( dist >= m_field_max_width ) {
					dist = m_field_max_width;
				}

				if ( ( dist >= m_unitInfo[target].x - reach2 ) && m_unitInfo[unitNo].x <= m_unitInfo[target].x ) {
					// revix starts at the unit's x. Within half the reach the unit is in contact,
					// so revix is pulled back by reach/2 and avoidFlag is set, which makes both
					// collision methods return early on later calls.
					m_unitInfo[unitNo].revix = m_unitInfo[unitNo].x;
					// 密着状態
					if ( System.Math.Abs( m_unitInfo[unitNo].x - m_unitInfo[target].x ) <= reach / 2 ) {
						m_unitInfo[unitNo].revix -= reach / 2;
						m_unitInfo[unitNo].avoidFlag = true;
					}
					// For ranged units, rangeSwitch is false while the target is still beyond x +
					// reach, so only the range bonus reaches it, and true once it is within reach.
					if ( range != 0 ) {
						if ( m_unitInfo[unitNo].x + reach < m_unitInfo[target].x ) {
							m_unitInfo[unitNo].rangeSwitch = false;
						} else {
							m_unitInfo[unitNo].rangeSwitch = true;
						}
					}

					m_unitInfo[unitNo].vsId = target;
					hit_flag = true;
					m_unitInfo[unitNo].imperial = false;
				}
			}
			// 射程別判定
			if ( m_unitInfo[unitNo].side == eTeamSide.SIDE_B && m_unitInfo[target].side == eTeamSide.SIDE_A ) {
				// 攻撃範囲を食い込んだ場合
				// 射程変動スキルの発動数
				int range = GetPlayerData( unitNo ).atkRange + m_unitInfo[unitNo].skillManeger.GetSkillAddData( eSkillEfficacy.RANGE_UP );

				// SIDE_B mirrors the SIDE_A branch toward smaller x. On line order 1, non-boss
				// units get the extra 357 regardless of range, while the line change is still
				// limited to melee units with a target.
				int offsetSlope2 = 0;

				// 段差修正
				if ( CheckLineOrderNum( m_unitInfo[unitNo] ) == 1 ) {
					if ( m_unitInfo[unitNo].kind != EWeaponKind.BOSS ) {
						offsetSlope2 = 357;
					}

					if ( range <= 0 ) {
						if ( m_unitInfo[unitNo].vsId != -1 ) {
							eBattleLine attackLine = CheckLineOrderFew( m_unitInfo[unitNo] );

							if ( (int)m_unitInfo[unitNo].kind <= 7
							    || m_unitInfo[unitNo].kind == EWeaponKind.OBJECT ) {
								// 渋滞していた理由以外が更新されたら座標調整
								if ( m_unitInfo[unitNo].GetLine( 0 ) != attackLine ) {
									m_unitInfo[unitNo].line = attackLine;
									offsetSlope2 = 0;
								}
							} else if ( (int)m_unitInfo[unitNo].kind <= 8 ) {
								// 渋滞していた理由以外が更新されたら座標調整
								if ( m_unitInfo[unitNo].GetLine( 0 ) != attackLine
								    && m_unitInfo[unitNo].GetLine( 1 ) != attackLine ) {
									m_unitInfo[unitNo].line = attackLine;
									offsetSlope2 = 0;
								}
							}
						}
					}
				}


				int reach = 0;

				reach = m_unitInfo[unitNo].fixReach + BattleDefine.S_MONSTER_DATA[charaID].reachOffset + offsetSlope2;

				if ( m_unitInfo[target].charId >= 0 ) {
					charaID2 = ParamCommon.GetCharaFromCharaId( m_unitInfo[target].charId ).GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND );
				}
				
				int reach2 = BattleDefine.S_MONSTER_DATA[charaID2].reachOffset;

				int dist = m_unitInfo[unitNo].x - range - reach;
				
				// dist is floored at 0 rather than capped at the field width.
				if ( dist <= 0 ) {
					dist = 0;
				}
				
				if ( ( dist <= m_unitInfo[target].x + reach2 ) && m_unitInfo[unitNo].x >= m_unitInfo[target].x ) {
					// In search mode a hit returns at once without writing any unit state; the
					// SIDE_A branch does not check search.
					if ( search == true ) {
						hit_flag = true;
						return hit_flag;
					}

					m_unitInfo[unitNo].revix = m_unitInfo[unitNo].x;
					// 密着状態
					if ( System.Math.Abs( m_unitInfo[unitNo].x - m_unitInfo[target].x ) <= reach / 2 ) {
						// Contact pushes revix forward by reach/2, the mirror of the SIDE_A
						// branch.
						m_unitInfo[unitNo].revix += reach / 2;
						m_unitInfo[unitNo].avoidFlag = true;
					}
					if ( range != 0 ) {
						if ( m_unitInfo[unitNo].x - reach > m_unitInfo[target].x ) {
							m_unitInfo[unitNo].rangeSwitch = false;
						} else {
							m_unitInfo[unitNo].rangeSwitch = true;
						}
					}

					m_unitInfo[unitNo].vsId = target;
					hit_flag = true;
					m_unitInfo[unitNo].imperial = false;
				}
			}
		}

		return hit_flag;
	}

}
