/*
 * Turns the battle screen's 2D UI state, auto-play requests and arena AI requests into battle
 * actions each update: game speed, skill timers, sortie, retreat, skill use, the bomb skill and
 * torch level-ups. It also handles pausing and the boss-appearance stop, cost regeneration, tap
 * targeting, rim-light flashing, the in-game clock and per-lane unit order. All methods share the
 * m_unitInfo array and the side fields (names ending in _e for the other side). GameStopOn and
 * GameStopOff only set m_gameStopReqFlag, which GameStopFunc acts on. The speeds 3.8999999 and 1.3
 * are written in both Disp2dUpdateFunc and GameStopFunc and must stay in step.
 */
using UnityEngine;

/// <summary>
/// 戦闘画面計算
/// </summary>
public partial class BattleCalc
{
	/// <summary>
	/// The stages run in a fixed order: speed, torch display, skill timers, lane guide, sortie,
	/// camera, retreat, skill use, bomb skill, then torch level-up. setLaneCharaUnitId is reused as
	/// the chosen unit id for each stage and is reset to -1 between stages.
	/// </summary>
	private void Disp2dUpdateFunc()
	{
		long setLaneCharaUnitId = -1;		// 出撃させるキャラユニットID

		// オート進行ON/OFF
		m_playAutoFlag = m_btlMain.AutoFg;

		// 加速ON/OFF
		m_gameSpeedUpFlag = m_btlMain.SpeedAutoFg;
		// m_gameSpeedUpSwitch holds the last applied speed state, so the global speed and the
		// voice-off request are written only when the state changes, not on every frame.
		if (m_gameSpeedUpFlag) {
			if (!m_gameSpeedUpSwitch) {
				ComSound.BattleVoiceOffReq	= true;
				BattleDefine.GAME_SPEED	= 3.8999999f;
				ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
				m_gameSpeedUpSwitch = true;
			}
		} else {
			if (m_gameSpeedUpSwitch) {
				ComSound.BattleVoiceOffReq	= false;
				BattleDefine.GAME_SPEED	= 1.3f;
				ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
				m_gameSpeedUpSwitch = false;
			}
		}

		// 消耗コストの上限値
		m_btlMain.Disp2D.SetScaleLvUpCost(
			TorchLevelData.m_ListTbl[m_torchLv, 0]
		);
		// 炎の大きさ
		m_btlMain.Disp2D.SetScaleLevel( m_torchLv, TorchLevelData.TORCH_LEVEL_MAX );

		// スキルスロット
		for (int ii = 0; ii < m_unitInfo.Length; ii++) {
			// A unit is skipped if any of its three slots holds a skill whose param 3 is 18 and
			// that slot's invoked skill step is not NONE. Its skill timer then does not advance
			// this frame.
			if (ParamCommon.GetSkill(GetPlayerData(m_unitInfo[ii].id).skill1_id).GetParam(3) == 18)
			{
				if (m_unitInfo[ii].GetSkillNow(1).step !=
					BattleSkill.InvoSkill.EInvoSkillStep.NONE
				) {
					continue;
				}
			}
			if (ParamCommon.GetSkill(GetPlayerData(m_unitInfo[ii].id).skill2_id).GetParam(3) == 18)
			{
				if (m_unitInfo[ii].GetSkillNow(2).step !=
					BattleSkill.InvoSkill.EInvoSkillStep.NONE
				) {
					continue;
				}
			}
			if (ParamCommon.GetSkill(GetPlayerData(m_unitInfo[ii].id).skill3_id).GetParam(3) == 18)
			{
				if ( m_unitInfo[ii].GetSkillNow(3).step !=
					BattleSkill.InvoSkill.EInvoSkillStep.NONE
				) {
					continue;
				}
			}
			// m_skillTimeFlag is set true again by GameStopFunc when the boss appearance finishes.
			// While the game is stopped the timers stay frozen.
			if (!m_skillTimeFlag) {
				continue;
			}
			if (m_gameStopFlag) {
				continue;
			}
			if (m_unitInfo[ii].skillTimeMax > 0) {
				// The base step of 1 per call is raised by regulation 14's percent, then lowered
				// by regulation 15's percent. Example with 20 and 10: 1 becomes 1.2, then 1.2 -
				// 0.12 = 1.08, and 3.24 in fast mode.
				float deltaTime = 1f;
				if (m_regulation.GetRegData(14).m_flag) {
					deltaTime = deltaTime + ((deltaTime *
						m_regulation.GetRegData(14).m_param) / 100f
					);
				}
				if (m_regulation.GetRegData(15).m_flag) {
					deltaTime = deltaTime - ((deltaTime *
						m_regulation.GetRegData(15).m_param) / 100f
					);
				}
				if (!m_gameSpeedUpFlag) {
					m_unitInfo[ii].skillTime =
						m_unitInfo[ii].skillTime + deltaTime;
				} else {
					m_unitInfo[ii].skillTime =
						m_unitInfo[ii].skillTime + deltaTime * 3f;
				}
				// Once the accumulated time reaches the max, both fields are set to
				// FRAME_NO_SETTING.
				if (m_unitInfo[ii].skillTimeMax <= m_unitInfo[ii].skillTime) {
					m_unitInfo[ii].skillTimeMax = ComConst.FRAME_NO_SETTING;
					m_unitInfo[ii].skillTime = ComConst.FRAME_NO_SETTING;
				}
			}
		}

		// lane選択パネル表示中は移動バッテン表示
		if (m_btlMain.Disp2D.IsViewLaneSelectPanel()) {
			m_bgModel.SetBgGuide2Visible( true );
		} else {
			m_bgModel.SetBgGuide2Visible( false );
		}

		// ①の周りのフレーム
		// キャラ側
		for (int ii = 0; ii < BattleDispState.s_Chara_State.Length; ii++) {
			// Only the first character state that reports a lane (a value of 0 or more) is sortied
			// on each call. Later states are not polled until the next call.
			int laneno = BattleDispState.s_Chara_State[ii].CheckCharaSortieLaneRequest( true );
			if (laneno >= 0) {
				setLaneCharaUnitId = BattleDispState.s_Chara_State[ii].m_Chara_UnitId;
				SetSallyUnit(laneno, setLaneCharaUnitId);
				break;
			}
		}

		// 強制ズーム
		m_zoomUnitId = m_btlMain.Disp2D.GetSelectUnitPanel();

		// In auto mode the auto calculator's target replaces the UI selection. When wide camera
		// control is on, both the zoom and the auto target are cleared.
		if ( m_playAutoFlag ) {
			m_zoomUnitId = m_autoCalc.targetUnit;
			if ( m_btlMain.Disp2D.WideCamContFg ) {
				m_zoomUnitId = m_autoCalc.targetUnit = ComConst.ID_NONE;
			}
		}

		// m_hitCharaNoA ends up as the array index of the last unit with a matching id. The camera
		// percent is x*100/m_field_max_width, truncated to int: x=450 with a width of 1000 gives
		// 45.
		if (m_zoomUnitId != -1) {
			for (int ii = 0; ii < m_unitInfo.Length; ii++) {
				if (m_unitInfo[ii].id == m_zoomUnitId) {
					m_hitCharaNoA = ii;
				}
			}
			BattleUnitInfo	unitCamPos = GetUnitInfo(m_zoomUnitId);
			// The camera and selection follow the unit only after it has sortied (goFlag).
			if (unitCamPos.goFlag) {
				m_btlMain.Disp2D.SetCameraPosPer(
					(int)(unitCamPos.x * 100
					/ m_field_max_width)
				);
				m_selectUnit = m_zoomUnitId;
				m_selectUnitOld = m_zoomUnitId;
			}
		} else {
			m_hitCharaNoA = ComConst.FRAME_NO_SETTING;
			m_selectUnit = ComConst.ID_NONE;
		}

		// 移動
		if (!m_btlMain.PauseFg) {
			// Outside pause, the camera takes the UI slider position when exactly one touch is
			// active or a tutorial is running.
			if (TouchManager.Instance.TouchCount == 1 ||
				m_tuto.TutoNo != BattleTutoCont.eTutoNo.NONE
			) {
				m_camera.SetCameraUnit( eTeamSide.SIDE_A, -1, false );
				m_camera.SetCameraPosPer( m_btlMain.Disp2D.GetCameraPosPer() );
			}
		}

		// ②の周りのフレーム
		// 逃げる
		m_zoomUnitId = -1;
		// The retreat stage starts here with a cleared unit id.
		setLaneCharaUnitId = -1;

		bool		escFg = false;
		for (int ii = 0; ii < BattleDispState.s_Chara_State.Length; ii++) {
			escFg = BattleDispState.s_Chara_State[ii].CheckCharaEscapeRequest( true );
			if ( escFg == true ) {
				setLaneCharaUnitId = BattleDispState.s_Chara_State[ii].m_Chara_UnitId;
				break;
			}
		}

		// In auto mode the pending auto retreat request replaces the UI choice. The request is
		// cleared on every auto-mode call, whether it was set or not.
		if ( m_playAutoFlag  ) {			// オート
			if ( m_playAutoEscFlag ) {
				setLaneCharaUnitId = m_playAutoEscId;
			}
			m_playAutoEscId = -1;
			m_playAutoEscFlag = false;
		}

		// The other side's retreat request is used only in the arena and only when no retreat was
		// chosen above. It is also consumed here.
		if ( m_arenaFlag == true && setLaneCharaUnitId == -1 ) {
			if ( m_playAutoEscFlag_e ) {
				setLaneCharaUnitId = m_playAutoEscId_e;
			}
			m_playAutoEscId_e = -1;
			m_playAutoEscFlag_e = false;
		}

		// Retreat is refused under regulation 16 or while the unit has the MINIMUM or BERSERK
		// efficacy. A unit already in ESC is left alone, so its skill data and retreat voice are
		// not set again.
		if ( setLaneCharaUnitId >= 0 ) {
			BattleUnitInfo	unit = GetUnitInfo(setLaneCharaUnitId);
			// 撤退制限 / 逃げる拒否 / 最低保証 / ルシフィル
			bool escBlock = m_regulation.GetRegData(16).m_flag ||
				unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.MINIMUM) ||
				unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.BERSERK);
			// 撤退フェーズに変更
			if (!escBlock && unit.tatePhase != BattleMotion.EBattlePhase.ESC) {
				unit.tatePhase = BattleMotion.EBattlePhase.ESC;
				unit.skillManeger.SetSkillData(
					49,
					0, 300, 0, false
				);
				// キャラボイス
				BattleSound.SetCharaVoice(
					unit.charModel.Body.gameObject,
					BattleSound.eCharaVoice.RETREAT,
					true
				);
			}
		}
		// ③の周りのフレーム

		setLaneCharaUnitId = -1;
		// The skill stage takes the first character state whose request is a skill id of 0 or
		// more.
		int skill_id = -1;
		for (int ii = 0; ii < BattleDispState.s_Chara_State.Length; ii++) {
			int chk_skillid = BattleDispState.s_Chara_State[ii].CheckCharaSkillRequest(true);
			if (chk_skillid >= 0) {
				skill_id = chk_skillid;
				setLaneCharaUnitId = BattleDispState.s_Chara_State[ii].m_Chara_UnitId;
				break;
			}
		}

		// Auto mode uses only the unit's slot-1 skill, unless skill1_notuse is 1.
		// m_playAutoSkillId holds a unit id and is cleared after each auto-mode call.
		if ( m_playAutoFlag ) {					// オート
			if ( m_playAutoSkillId != -1 ) {
				PlayerDataInfo p_data = GetPlayerData(m_playAutoSkillId);
				if ( p_data.skill1_notuse != 1 ) {
					skill_id = p_data.skill1_id;
					setLaneCharaUnitId = p_data.unitId;
				}
			}
			m_playAutoSkillId = -1;
		}
		// The arena AI runs only if no skill was chosen yet, and m_skillSlot 0, 1 or 2 picks skill
		// 1, 2 or 3. The unit id is set even when the slot is disabled, but skill_id then stays -1
		// and the check below fails.
		if ( m_arenaFlag == true && setLaneCharaUnitId == -1 && skill_id == -1 ) {				// アリーナ（AI）
			if ( m_playAutoSkillId_e != -1 ) {
				BattleUnitInfo unit_t = GetUnitInfo(m_playAutoSkillId_e);
				PlayerDataInfo p_data = GetPlayerData(m_playAutoSkillId_e);
				if ( unit_t.arenaAiData.m_skillSlot == 0 && p_data.skill1_notuse != 1 ) {
					skill_id = p_data.skill1_id;
				}
				if ( unit_t.arenaAiData.m_skillSlot == 1 && p_data.skill2_notuse != 1 ) {
					skill_id = p_data.skill2_id;
				}
				if ( unit_t.arenaAiData.m_skillSlot == 2 && p_data.skill3_notuse != 1 ) {
					skill_id = p_data.skill3_id;
				}
				setLaneCharaUnitId = p_data.unitId;
			}
			m_playAutoSkillId_e = -1;
		}

		if (setLaneCharaUnitId >= 0 && skill_id >= 0) {
			BattleUnitInfo unit = GetUnitInfo(setLaneCharaUnitId);
			PlayerDataInfo pdata = GetPlayerData(setLaneCharaUnitId);

			// 最低保証 / ルシフィル
			if (!unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.MINIMUM) &&
				!unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.BERSERK)
			)
			{
				// The slot is found by matching skill_id against slots 1 to 3. If two slots share
				// an id the later match wins, and if none matches skillNo stays 0, so skill 0's
				// level cost table is used.
				int skillNo = 0;
				if (skill_id == pdata.skill1_id) { skillNo = 1; }
				if (skill_id == pdata.skill2_id) { skillNo = 2; }
				if (skill_id == pdata.skill3_id) { skillNo = 3; }

				int costtbl = 0;
				if (skillNo == 0) {
					costtbl = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill(pdata.skill0_id).GetParam(214)
						, pdata.skill0_lv);
				}
				else if (skillNo == 1) {
					costtbl = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill(pdata.skill1_id).GetParam(214)
						, pdata.skill1_lv);
				}
				else if (skillNo == 2) {
					costtbl = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill(pdata.skill2_id).GetParam(214)
						, pdata.skill2_lv);
				}
				else if (skillNo == 3) {
					costtbl = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill(pdata.skill3_id).GetParam(214)
						, pdata.skill3_lv);
				}
				else if (skillNo == 4) {
					costtbl = ComUser.GetSkillLevelUpDataCostPerTbl(ParamCommon.GetSkill(pdata.skill4_id).GetParam(214)
						, pdata.skill4_lv);
				}
				// The use cost is skill param 4 times the level table percent, truncated. Example:
				// 50 * 120 / 100 = 60; a COST_DOWN of 20 then gives 60 * 80 / 100 = 48 by integer
				// division.
				int skillUseCost = (int)(ParamCommon.GetSkill(skill_id).GetParam(4) * costtbl
					/ 100f
				);
				//	コストダウン
				if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.COST_DOWN)) {
					skillUseCost = skillUseCost * (
						100 -
						unit.skillManeger.GetSkillAddData(eSkillEfficacy.COST_DOWN)
					)/100;
				}

				// Side B in the arena is checked against torchCostNow_e, and everyone else against
				// torchCostNow. This only queues pushSkillNo and does not deduct cost.
				if ( m_arenaFlag == true && unit.side == eTeamSide.SIDE_B ) {		// アリーナ（AI）
					if (torchCostNow_e >= skillUseCost) {
						unit.pushSkillNo = skillNo;
					}
				} else {
					if (torchCostNow >= skillUseCost) {
						unit.pushSkillNo = skillNo;
					}
				}
			}
		}

		// The bomb skill request is polled only while m_playerSkillOnce is set.
		if ( m_playerSkillOnce ) {
			if (BattleDispState.CheckBombDoraSkillRequest(true)) {
				m_playerSkillFlag = true;
				m_skill.BomdraExec();
			}
		}

		// ④の周りのフレーム
		// 炎の進化
		if ( m_btlMain.Disp2D.ChkScaleUpReq() || m_playAutoTorchUpFlag ) {
			// The auto level-up flag is consumed even when the level-up fails.
			m_playAutoTorchUpFlag = false;
			// The current level's column 0 is the level-up price, and TorchCostSub decides whether
			// it was paid. On success the level is clamped to TORCH_LEVEL_MAX and the new cap is
			// column 1 plus maxCost plus regulation 10. Regulation 24 forces the cap to 9999.
			if ( TorchCostSub( TorchLevelData.m_ListTbl[m_torchLv, 0] ) ) {
				m_torchLv++;
				if ( m_torchLv >= TorchLevelData.TORCH_LEVEL_MAX ) { m_torchLv = TorchLevelData.TORCH_LEVEL_MAX; }
				m_torchCostMax = TorchLevelData.m_ListTbl[m_torchLv, 1]
					+ m_btlDataInfo.maxCost;
				if (m_regulation.GetRegData(10).m_flag) {
					m_torchCostMax += m_regulation.GetRegData(10).m_param;
				}
				if ( m_regulation.GetRegData(24).m_flag ) {
					m_torchCostMax = 9999;
				}
			}
		}
		// The other side levels up by the same rules using its own _e fields, but only when its
		// auto flag is set.
		if ( m_playAutoTorchUpFlag_e ) {
			m_playAutoTorchUpFlag_e = false;
			if ( TorchCostSub_e( TorchLevelData.m_ListTbl[m_torchLv_e, 0] ) ) {
				m_torchLv_e++;
				if ( m_torchLv_e >= TorchLevelData.TORCH_LEVEL_MAX ) { m_torchLv_e = TorchLevelData.TORCH_LEVEL_MAX; }
				m_torchCostMax_e = TorchLevelData.m_ListTbl[m_torchLv_e, 1]
					+ m_btlDataInfo.maxCost;
				if (m_regulation.GetRegData(10).m_flag) {
					m_torchCostMax_e += m_regulation.GetRegData(10).m_param;
				}
				if ( m_regulation.GetRegData(24).m_flag ) {
					m_torchCostMax_e = 9999;
				}
			}
		}
	}
	/// <summary>
	/// Returns true for every call while the game is stopped. A stop begins on UI pause or on a
	/// GameStopOn request. During a boss appearance the speed is set to 1 in both branches so the
	/// appearance can still play; otherwise it is 0. Leaving the stop restores 3.8999999 or 1.3.
	/// </summary>
	private bool GameStopFunc()
	{
		if (m_btlMain.PauseFg || m_gameStopReqFlag) {
			if (!m_gameStopFlag) {
				m_gameStopFlag = true;
				if (m_contBossFlag) {
					if (m_gameSpeedUpFlag) {
						BattleDefine.GAME_SPEED	= 1f;
					} else {
						BattleDefine.GAME_SPEED	= 1f;
					}
					ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
				} else {
					BattleDefine.GAME_SPEED	= 0f;
					ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
				}
			}
		} else {
			if (m_gameStopFlag) {
				m_gameStopFlag = false;
				if (m_gameSpeedUpFlag) {
					BattleDefine.GAME_SPEED	= 3.8999999f;
				} else {
					BattleDefine.GAME_SPEED	= 1.3f;
				}
				ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
			}
		}
		// While stopped for the boss, the appearance is polled each call. When it reports done,
		// the flags are cleared and speed is restored. Then sortied units are shown, bosses are
		// repositioned, cost regeneration and skill timers resume, and every unit's invoked skills
		// and retreat phase are cancelled. It still returns true for that call.
		if (m_gameStopFlag) {
			// 強制ズーム
			if (m_contBossFlag && m_dirScene.ContBattleAppearanceMain(false)) {
				// カメラリセット
				m_camera.resetReq = true;
				m_gameStopReqFlag = false;
				m_gameStopFlag = false;
				m_contBossFlag = false;
				if (m_gameSpeedUpFlag) {
					BattleDefine.GAME_SPEED	= 3.8999999f;
				} else {
					BattleDefine.GAME_SPEED	= 1.3f;
				}
				ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
				for (int ii = 0; ii < m_unitInfo.Length; ii++) {
					if (m_unitInfo[ii].goFlag) {
						// キャラ表示
						m_unitInfo[ii].charModel.CharEnable = true;
					}
					// ボス位置修正
					if (GetPlayerData(m_unitInfo[ii].id).bossFlag) {
						m_unitInfo[ii].charModel.SetInitPos();
					}
				}
				m_btlMain.Disp2D.SetSkillViewMode_End();

				// コストの回復開始
				m_costHealingFlag = true;
				m_skillTimeFlag = true;

				// リセット
				for (int ii = 0; ii < m_unitInfo.Length; ii++) {
					// インボスキルキャンセル
					m_unitInfo[ii].GetSkillNow(1).step = BattleSkill.InvoSkill.EInvoSkillStep.NONE;

					m_unitInfo[ii].GetSkillNow(2).step = BattleSkill.InvoSkill.EInvoSkillStep.NONE;

					m_unitInfo[ii].GetSkillNow(3).step = BattleSkill.InvoSkill.EInvoSkillStep.NONE;
					// 撤退予約解除
					m_unitInfo[ii].tatePhase = BattleMotion.EBattlePhase.NONE;
					m_unitInfo[ii].tateStep = BattleMotion.EMotionStep.NONE;
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only records the request; GameStopFunc applies it on its next call.
	/// </summary>
	public void GameStopOn()		// 一時停止ON
	{ m_gameStopReqFlag = true;}
	public void GameStopOff()		// 一時停止解除
	{ m_gameStopReqFlag = false; }

	/// <summary>
	/// m_sallyMemberNum[side, lane] counts sortied units with a valid id. Side 0 maps to row 0 and
	/// any other side to row 1, and only lanes whose int value is 0 or 1 are counted.
	/// </summary>
	private void UnitCountFunc()
	{
		// 出撃キャラクタ数算出
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				m_sallyMemberNum[i, j] = 0;
			}
		}
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				for (int k = 0; k < m_unitInfo.Length; k++)
				{
					if (m_unitInfo[k].id != -1 && m_unitInfo[k].goFlag)
					{
						int setSide = -1;
						if ((int)m_unitInfo[k].side == 0)
						{
							setSide = 0;
						}
						else
						{
							setSide = 1;
						}

						if ((int)m_unitInfo[k].rane == j && setSide == i)
						{
							m_sallyMemberNum[i, j]++;
						}
					}
				}
			}
		}

		// 撃破管理
		m_enemyRestCount = 0;
		// m_enemyRestCount counts valid non-side-0 units whose respawnNum is 0 or less. If a
		// counted unit's player data, looked up by array index, has triggerTerms 8, the count
		// becomes FRAME_NO_SETTING and counting stops.
		for (int ii = 0; ii < m_unitInfo.Length; ii++) {
			if (m_unitInfo[ii].id == -1) {
				continue;
			}
			if ((int)m_unitInfo[ii].side == 0) {
				continue;
			}
			if (m_unitInfo[ii].respawnNum > 0) {
				continue;
			}
			// 敵の残り体力
			m_enemyRestCount++;
			if (GetPlayerData(ii).triggerTerms == 8) {
				m_enemyRestCount = ComConst.FRAME_NO_SETTING;
				break;
			}
		}
	}

	/// <summary>
	/// Does nothing until m_costHealingFlag is set, which happens after the boss appearance in
	/// GameStopFunc.
	/// </summary>
	private void CostHealingFunc()
	{
		if (!m_costHealingFlag) {
			return;
		}
		float healingNum = 0.0f;

		int costMax = TorchLevelData.m_ListTbl[m_torchLv, 1]
			+ m_btlDataInfo.maxCost;
		if (m_regulation.GetRegData(10).m_flag) {
			costMax += m_regulation.GetRegData(10).m_param;
		}

		if ( !m_gameSpeedUpFlag ) {
			// The per-call gain is the cap divided by the level's column 2, then by 30 in normal
			// mode or 10 in fast mode. Example: cap 100 and column 2 of 10 give 0.333 normally and
			// 1.0 in fast mode. Regulations 8 and 9 then add or remove a percent, and the total is
			// clamped to the cap.
			healingNum = (float)costMax
				/ TorchLevelData.m_ListTbl[m_torchLv, 2]
				/ 30f;
		} else {
			healingNum = (float)costMax
				/ TorchLevelData.m_ListTbl[m_torchLv, 2]
				/ 10f;
		}

		// 回復速度アップ（本部隊）
		if ( m_regulation.GetRegData(8).m_flag ) {
			healingNum += healingNum * m_regulation.GetRegData(8).m_param / 100f;
		}
		// 回復速度ダウン（本部隊）
		if ( m_regulation.GetRegData(9).m_flag ) {
			healingNum -= healingNum * m_regulation.GetRegData(9).m_param / 100f;
		}

		torchCostNow += healingNum;
		if (costMax <= torchCostNow) {
			torchCostNow = costMax;
		}

		// アリーナ（救援）
		healingNum = 0.0f;
		// The other side uses the same formula with its own torch level. The regulations and
		// maxCost are shared by both sides.
		costMax = TorchLevelData.m_ListTbl[m_torchLv_e, 1] + m_btlDataInfo.maxCost;
		if (m_regulation.GetRegData(10).m_flag)
		{
			costMax += m_regulation.GetRegData(10).m_param;
		}

		if ( !m_gameSpeedUpFlag ) {
			healingNum = (float)costMax
				/ TorchLevelData.m_ListTbl[m_torchLv_e, 2]
				/ 30f;
		} else {
			healingNum = (float)costMax / TorchLevelData.m_ListTbl[m_torchLv_e, 2]
				/ 10f;
		}

		// 回復速度アップ
		if (m_regulation.GetRegData(8).m_flag)
		{
			healingNum += healingNum * m_regulation.GetRegData(8).m_param
				/ 100f;
		}
		// 回復速度ダウン
		if (m_regulation.GetRegData(9).m_flag)
		{
			healingNum -= healingNum * m_regulation.GetRegData(9).m_param
				/ 100f;
		}

		torchCostNow_e += healingNum;
		if (costMax <= torchCostNow_e) {
			torchCostNow_e = costMax;
		}

		// かけらをもたぬもの
		if (m_regulation.GetRegData(24).m_flag)
		{
			// Regulation 24 overrides both pools after clamping, matching the 9999 cap set on
			// level-up.
			torchCostNow = 9999f;
			torchCostNow_e = 9999f;
		}
	}

	/// <summary>
	/// Tap marking runs before the rim flash, so a target chosen this call is already resolved.
	/// </summary>
	private void CatchCharaFunc() {
		CharaTargetRimColor();
		CharaHitRimColor();
	}

	// 任意のキャラを捕捉したら、マーキング
	private void CharaTargetRimColor() {
		// Marking works only when m_withdrawalFlag is true and auto play is off.
		if ( m_withdrawalFlag == false ) {
			return;
		}
		if (m_playAutoFlag) {
			return;
		}

		// タップしたキャラクタを特定
		if ( m_touchTriggerFlag ) {
			// A tapped side-B unit becomes the lane-1 target (B) or the lane-2 target (C). Tapping
			// the currently resolved target again clears both the trigger and its Old value, which
			// works as a toggle.
			long index = CharaRaycastHit();
			if (index != ComConst.ID_NONE) {
				// マーカー
				if (GetUnitInfo(index).side == eTeamSide.SIDE_B) {
					// 前方
					if (GetUnitInfo(index).rane == eBattleRane.RANE_1) {
						m_hitCharaTriggerB	= index;
						if (m_hitCharaTriggerB	== m_hitCharaTriggerBOld) {
							m_hitCharaTriggerB		= ComConst.ID_NONE;
							m_hitCharaTriggerBOld	= ComConst.ID_NONE;
						}
					}
					// 後方
					if (GetUnitInfo(index).rane == eBattleRane.RANE_2) {
						m_hitCharaTriggerC	= index;
						if (m_hitCharaTriggerC	== m_hitCharaTriggerCOld) {
							m_hitCharaTriggerC = 	ComConst.ID_NONE;
							m_hitCharaTriggerCOld = ComConst.ID_NONE;
						}
					}
				}
			}
		}
		// The stored index is dropped when the trigger is cleared or changed, then resolved again
		// below from a matching id, side and lane. That step also records Old, so a repeat tap
		// later deselects.
		if (m_hitCharaTriggerB == ComConst.ID_NONE ||
			m_hitCharaTriggerB != m_hitCharaTriggerBOld) {
			if ( m_hitCharaNoB != ComConst.FRAME_NO_SETTING ) {
				m_hitCharaNoB = ComConst.FRAME_NO_SETTING;
			}
		}
		if ( m_hitCharaTriggerC == ComConst.ID_NONE || m_hitCharaTriggerC != m_hitCharaTriggerCOld) {
			if ( m_hitCharaNoC != ComConst.FRAME_NO_SETTING ) {
				m_hitCharaNoC = ComConst.FRAME_NO_SETTING;
			}
		}
		if (m_hitCharaTriggerB != ComConst.ID_NONE) {
			for (int ii = 0; ii < m_unitInfo.Length; ii++) {
				if (m_unitInfo[ii].id == m_hitCharaTriggerB && m_unitInfo[ii].side == eTeamSide.SIDE_B &&
					m_unitInfo[ii].rane == eBattleRane.RANE_1) {
					m_hitCharaNoB =  ii;
					m_hitCharaTriggerBOld = m_hitCharaTriggerB;
				}
			}
		}
		if (m_hitCharaTriggerC != ComConst.ID_NONE) {
			for (int ii = 0; ii < m_unitInfo.Length; ii++) {
				if (m_unitInfo[ii].id == m_hitCharaTriggerC && m_unitInfo[ii].side == eTeamSide.SIDE_B &&
					m_unitInfo[ii].rane == eBattleRane.RANE_2) {
					m_hitCharaNoC =  ii;
					m_hitCharaTriggerCOld = m_hitCharaTriggerC;
				}
			}
		}
	}

	/// <summary>The chara raycast hit.</summary>
	/// <returns>The chara raycast hit.</returns>
	private long CharaRaycastHit() {
        // Casts a ray up to 1000 units from the touch point and accepts only SphereCollider hits.
        // The Model is searched on the hit object or its parents, and its Label is parsed as the
        // unit id, so the label must be numeric text. debug_RaycastHit records the stage reached:
        // 0 means no hit, 1 means a non-sphere collider, 2 means no Model, and 3 means success.
        if (m_mainCam == null) {
            return ComConst.ID_NONE;
        }

		debug_RaycastHit = 0;
		RaycastHit hit;
		Ray ray = m_mainCam.ScreenPointToRay(
			new Vector3(m_touchTriggerX, m_touchTriggerY, 0f) );

		if (!Physics.Raycast(ray, out hit, 1000f)) {
			return ComConst.ID_NONE;
		}

		debug_RaycastHit = 1;
		SphereCollider currentColl = hit.collider as SphereCollider;
		if (currentColl == null)
		{
			return ComConst.ID_NONE;
		}

		debug_RaycastHit = 2;
		Model charaModel = this.GetModelClass(currentColl.gameObject);
		if (charaModel == null)
		{
			return ComConst.ID_NONE;
		}

		debug_RaycastHit = 3;
		string label = charaModel.Label;
		return long.Parse(label);
	}
	/// <summary>
	/// Walks up the transform parents recursively until a Model is found or the root is passed,
	/// then returns null.
	/// </summary>
	private Model GetModelClass(GameObject obj)
	{
		if (obj == null)
		{
			return null;
		}

		Model charaModel = null;
		charaModel = obj.GetComponent<Model>();
		if (charaModel == null)
		{
			if (obj.transform.parent == null)
			{
				return null;
			}
			return GetModelClass( obj.transform.parent.gameObject );
		}
		return charaModel;
	}

	// キャラクターのリムライトを点滅
	private void CharaHitRimColor() {
		// 必殺のキャラ位置をゲットできるようにスキル発動中はリムライト企画しない
		for (int ii = 0; ii < m_unitInfo.Length; ii++) {
			// The whole flash is skipped for this call while any unit is in the SKILL phase with a
			// skill range set.
			if (m_unitInfo[ii].tatePhase == BattleMotion.EBattlePhase.SKILL && m_unitInfo[ii].skillRangeFlag != eSkillTarget.NONE) {
				return;
			}
		}

		for (int ii = 0; ii < m_unitInfo.Length; ii++)
		{
			// While amiFlag is set, the flash restarts on every call: the target is
			// m_rimNextColor, step 0, rim power 10.
			if (m_unitInfo[ii].amiFlag) {
				m_unitInfo[ii].rimNextColor = m_rimNextColor;
				m_unitInfo[ii].rimPower = 10f;
				m_unitInfo[ii].rimStep = 0;
			}

			switch (m_unitInfo[ii].rimStep)
			{
			// Step 0 moves the color toward the target with factor 0.5 until both y and z fall
			// below 0.52. It then retargets to m_mainColor and goes to step 1.
			case 0:
				if (m_unitInfo[ii].rimColor.y < 0.52f &&
					m_unitInfo[ii].rimColor.z < 0.52f
					) {
					m_unitInfo[ii].rimNextColor = new Vector3(m_mainColor.r, m_mainColor.g, m_mainColor.b);
					m_unitInfo[ii].rimStep = 1;
					break;
				}
				m_unitInfo[ii].rimColor = MathUtil.SplineLinear(
					m_unitInfo[ii].rimColor,
					m_unitInfo[ii].rimNextColor,
					0.5f
				);
				m_rimMainColor.r = m_unitInfo[ii].rimColor.x;
				m_rimMainColor.g = m_unitInfo[ii].rimColor.y;
				m_rimMainColor.b = m_unitInfo[ii].rimColor.z;
				SetMainColor( ii, m_rimMainColor );
				break;
			// Step 1 moves toward the main color with factor 0.2 until all three channels exceed
			// 0.95. Step 2 then applies m_mainColor exactly once, and step 3 idles.
			case 1:
				if (m_unitInfo[ii].rimColor.x > 0.95f &&
					m_unitInfo[ii].rimColor.y > 0.95f &&
					m_unitInfo[ii].rimColor.z > 0.95f
					) {
					m_rimMainColor = m_mainColor;
					m_unitInfo[ii].rimStep = 2;
					break;
				}
				m_unitInfo[ii].rimColor = MathUtil.SplineLinear(
					m_unitInfo[ii].rimColor, m_unitInfo[ii].rimNextColor, 0.2f);
				m_rimMainColor.r = m_unitInfo[ii].rimColor.x;
				m_rimMainColor.g = m_unitInfo[ii].rimColor.y;
				m_rimMainColor.b = m_unitInfo[ii].rimColor.z;
				SetMainColor( ii, m_rimMainColor );
				break;
			case 2:
				SetMainColor( ii, m_mainColor );
				m_unitInfo[ii].rimStep = 3;
				break;
			case 3:
				break;
			}
		}
	}
	// ゲーム内時間計算
	private void  GameClockCal()
	{
		// The whole clock freezes while the bomb skill is being invoked.
		if ( m_skill.bomdraNow.step != BattleSkill.InvoSkill.EInvoSkillStep.NONE ) {	// ボムドラ
			return;
		}
		m_gameFrameNum++;

		int setFrameNum = 0;
		// One game tick happens every 30 frames in normal mode and every 10 in fast mode. The same
		// counter is used for both, so a mode switch keeps the modulo phase.
		if (m_gameSpeedUpFlag) {
			setFrameNum = 10;
		} else {
			setFrameNum = 30;
		}

		if (m_gameFrameNum % setFrameNum == 0) {
			// m_gameTime counts down to 0 and m_gameSec counts up, but only while
			// GetSetMustPanelOff is false.
			if ( !m_btlMain.Disp2D.GetSetMustPanelOff() ) {
				m_gameTime--;
				if (m_gameTime < 0) {
					m_gameTime = 0;
				}
				m_gameSec++;
			}
			// Once m_gameSec reaches loopStartTime, both loop counters advance each tick unless
			// m_loopTime is -2. Every loopTime ticks, a loopNum of -1 repeats without limit;
			// otherwise the loop continues while loopNum is at least m_loopNum. When neither
			// holds, both counters are set to -2. A loopTime of 0 skips the modulo.
			if (m_gameSec >= m_btlDataInfo.loopStartTime && m_loopTime != -2) {	 // ループ開始時間を経過
				m_loopFlag = true;
				m_loopAllTime++;
				m_loopTime++;
			}
			if (m_loopFlag) {
				if(m_btlDataInfo.loopTime != 0 && m_loopAllTime % m_btlDataInfo.loopTime == 0) {
					if (m_btlDataInfo.loopNum == -1) {
						m_loopNum++;
						m_loopTime = 0;
					}
					else if (m_btlDataInfo.loopNum >= m_loopNum)	// ループ回数が残っている
					{
						m_loopNum++;
						m_loopTime = 0;
					}
					else	// ループ回数終了
					{
						m_loopTime = -2;
						m_loopAllTime = -2;
					}
				}
			}

			// deathcheck counts sortied side-B units per lane for the lane-empty timers below.
			int[] deathcheck = new int[2];
			for (int ii = 0; ii < 2; ii++) {
				deathcheck[ii] = 0;
			}
			// ユニットの居場所計算
			for (int ii = 0; ii < m_unitInfo.Length; ii++) {
				if (m_unitInfo[ii].goFlag) {
					m_unitInfo[ii].goTime++;
					m_unitInfo[ii].deathTime = ComConst.FRAME_NO_SETTING;
				} else {
					m_unitInfo[ii].goTime = 0;
				}
				if (m_unitInfo[ii].goFlag2) {
					m_unitInfo[ii].goTime2++;
				} else {
					m_unitInfo[ii].goTime2 = 0;
				}
				if (!m_unitInfo[ii].goFlag) {
					if ( m_unitInfo[ii].respawnNum != 0 ) {
						m_unitInfo[ii].deathTime++;
					}
				}
				if (m_unitInfo[ii].goFlag && m_unitInfo[ii].side == eTeamSide.SIDE_B) {
					deathcheck[(int)m_unitInfo[ii].rane]++;
				}

				// impTime counts ticks while index 1's imperial HP percent is at or below the
				// unit's triggerParam. Example: 300 of 1000 is 30, so a triggerParam of 30 counts.
				// Player data is looked up by array index here.
				if ((float)m_imperialHp[1] /
					(float)m_imperialHpMax[1] * 100f
					<= GetPlayerData(ii).triggerParam
				)
				{
					m_unitInfo[ii].impTime++;
				} else {
					m_unitInfo[ii].impTime = ComConst.FRAME_NO_SETTING;
				}
			}
			// m_raneDeathTime counts ticks while a lane has no sortied side-B unit. m_allDeathTime
			// counts only while every lane up to ComBattle.RaneNum is empty.
			bool bossAllClear = true;
			for (int ii = 0; ii < ComBattle.RaneNum; ii++) {
				if (deathcheck[ii] == 0) {
					m_raneDeathTime[ii]++;
				} else {
					m_raneDeathTime[ii] = ComConst.FRAME_NO_SETTING;
					bossAllClear = false;
				}
			}

			if (bossAllClear) {
				m_allDeathTime++;
			} else {
				m_allDeathTime = ComConst.FRAME_NO_SETTING;
			}

			// Both counts start from the sortied side-B units. The respawn list adds entries whose
			// triggerTerms is not 13 to the first count and entries whose triggerTerms is not 27
			// to the second.
			int cntUnitTmp = 0;
			int cntUnitTmp2 = 0;

			for (int ii = 0; ii < m_unitInfo.Length; ii++) {
				if (m_unitInfo[ii].goFlag && m_unitInfo[ii].side == eTeamSide.SIDE_B) {
					cntUnitTmp++;
					cntUnitTmp2++;
				}
			}
			for (int ii = 0; ii < m_respawnList[1].Count; ii++) {
				if (GetPlayerData(m_respawnList[1][ii]).triggerTerms != 13) {
					cntUnitTmp++;
				}
				if (GetPlayerData(m_respawnList[1][ii]).triggerTerms != 27) {
					cntUnitTmp2++;
				}
			}
			// m_allClearTime counts ticks while the first count is zero. m_allClearTime2 counts
			// ticks while the second count is non-zero, and m_allClearTimeFlag is true only when
			// the second count is zero.
			if (cntUnitTmp == 0) {
				m_allClearTime++;
			} else {
				m_allClearTime = ComConst.FRAME_NO_SETTING;
			}
			if (cntUnitTmp2 == 0) {
				m_allClearTimeFlag = true;
			} else {
				m_allClearTimeFlag = false;
				m_allClearTime2++;
			}
			m_targetTime++;
		}
	}

	private void  OrderManagerFunc()
	{
		// Both order numbers are reset, so units that are not sortied keep FRAME_NO_SETTING.
		for (int ii = 0; ii < m_unitInfo.Length; ii++) {
			m_unitInfo[ii].orderNo = ComConst.FRAME_NO_SETTING;
			m_unitInfo[ii].orderNo2 = ComConst.FRAME_NO_SETTING;
		}

		// ヘイト管理 
		for (int side = 0; side < 2; side++) {
			for (int rane = 0; rane < 2; rane++) {
				// 発見者で管理
				int[] sss = new int[m_unitInfo.Length];
				for (int ii = 0; ii < m_unitInfo.Length; ii++) {
					sss[ii] = ComConst.FRAME_NO_SETTING;
				}
				int sorting = 0;
				int tmpint = ComConst.FRAME_NO_SETTING;
				// ソート準備
				for (int ii = 0; ii < m_unitInfo.Length; ii++) {
					if (m_unitInfo[ii].goFlag) {

						bool setsort = false;
						if (m_unitInfo[ii].kind == EWeaponKind.BOSS) {
							setsort = true;
						} else {
							if ((int)m_unitInfo[ii].rane == rane) {
								setsort = true;
							}
						}

						if (setsort && (int)m_unitInfo[ii].side == side) {
							sss[sorting] = ii;
							sorting++;
						}
					}
				}
				// 実際のソート
				for (int ii = 0; ii < sss.Length - 1; ii++) {
					if (sss[ii + 1] != ComConst.FRAME_NO_SETTING) {
						if (m_unitInfo[sss[ii]].x + 100 > m_unitInfo[sss[ii + 1]].x &&
						    m_unitInfo[sss[ii]].x - 100 < m_unitInfo[sss[ii + 1]].x) {
							if (m_unitInfo[sss[ii]].GetLine(0) > m_unitInfo[sss[ii + 1]].GetLine(0)) {
								tmpint = sss[ii +1];
								sss[ii + 1] = sss[ii];
								sss[ii] = tmpint;
								ii = ComConst.FRAME_NO_SETTING;
							}
						} else if (m_unitInfo[sss[ii]].x < m_unitInfo[sss[ii + 1]].x) {
							if (side == 0) {
								tmpint = sss[ii + 1];
								sss[ii + 1] = sss[ii];
								sss[ii] = tmpint;
								ii = ComConst.FRAME_NO_SETTING;
							}
						} else if (m_unitInfo[sss[ii]].x > m_unitInfo[sss[ii + 1]].x) {
							if (side == 1) {
								tmpint = sss[ii + 1];
								sss[ii + 1] = sss[ii];
								sss[ii] = tmpint;
								ii = ComConst.FRAME_NO_SETTING;
							}
						}
					} else {
						break;
					}
				}
				// 位置情報
				for (int ii = 0; ii < sorting; ii++) {
					// A boss's position goes to orderNo for lane 0 and orderNo2 for lane 1. Other
					// units get orderNo from their own lane.
					if (m_unitInfo[sss[ii]].kind == EWeaponKind.BOSS) {
						if (rane == 0) {
							m_unitInfo[sss[ii]].orderNo = ii;
						}
						if (rane == 1) {
							m_unitInfo[sss[ii]].orderNo2 = ii;
						}
					} else {
						m_unitInfo[sss[ii]].orderNo = ii;
					}
				}
			}
		}
	}
}
