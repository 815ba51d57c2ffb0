/*
 * Runs the end of a battle and sets up the start of the next. A frame-stepped state machine plays
 * the win, lose or time-up sequence and passes the outcome to the battle main object. An
 * initializer resets per-battle counters, castle HP, torch cost and touch state, creates the
 * helper objects only when they are missing, and builds the deploy queues. Initialization branches
 * on the main object's continue and retry counts, so a continue keeps side B castle HP and the
 * damage totals while a fresh start rebuilds them. Field tinting, per-call touch decoding for
 * double-tap camera jumps and a tutorial tick complete the shared state on this partial class.
 */
using System;
using UnityEngine;       // Vector3 を使うため
using Random = System.Random;
using System.Collections.Generic;

public partial class BattleCalc
{ 
    #region 方向解析結果セット
    /// <summary>
    /// Tears down the battle view before the result direction plays. It ends the camera animation,
    /// fades out and hides each present unit's model, HP bar, target ring and billboards, then
    /// destroys effects and restores both castle colors. Null slots in m_unitInfo are skipped here.
    /// </summary>
    public void SetDirResult()
    {
        m_camera.CamAnimCont.SetFinish();
        Fader.StartFadeOut(0);

        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            if (m_unitInfo[i] == null) continue;
            m_unitInfo[i].charModel.CharEnable = false;
            m_unitInfo[i].charModel.HpBarModelEnable = false;
            m_unitInfo[i].charModel.TargetRingModelEnable = false;
            m_unitInfo[i].bdModel.AllVisible = false;
        }

        ModelExecuteFunc();
        m_effect.Destroy();
        m_bgModel.SetImperialDefaultColor(eTeamSide.SIDE_A);
        m_bgModel.SetImperialDefaultColor(eTeamSide.SIDE_B);
        
        // Sounds are stopped per unit body object, so slots with a negative charId, no model or no
        // body are skipped because they have no object to stop sounds on.
        for(int i=0;i<m_unitInfo.Length;i++)
        {
            if (m_unitInfo[i] == null) continue;
            if(m_unitInfo[i].charId < 0)continue;
            if(m_unitInfo[i].charModel == null)continue;
            if(m_unitInfo[i].charModel.Body == null)continue;
            Sound.Instance.StopSeAll(m_unitInfo[i].charModel.Body.gameObject);
        }
    }
    /// <summary>
    /// Polled after SetDirResult; returns whatever the direction controller's ContMain(false)
    /// returns.
    /// </summary>
    public bool ContDirResult()
    {
        return m_dirCont.ContMain(false);
    }
    #endregion

    #region バトル演出・状態関連
    /// <summary>
    /// Step machine that advances at most one case per call, with m_winStep as the state and
    /// m_winTime as a call counter; a value outside 1 to 8 makes a call do nothing. m_gameTime
    /// above zero takes the decided-battle path, while zero or below takes the time-up path, which
    /// skips the camera wait and shows the time-up logo. Step 7 reports the result and step 8 sets
    /// GameState to END.
    /// </summary>
    private void WinFunc()
    {
        switch (m_winStep)
        {
        case 1:
            // Step 1 runs once. It freezes play at speed 0, copies each unit's x into oldx, clears
            // endless skills and drops the attack queues and hit targets, so nothing acts during
            // the ending.
            m_gameStartFlag = false;
            m_gameSpeedUpFlag = false;
            m_gameSpeedUpSwitch = false;
            ComSound.BattleVoiceOffReq = false;
            BattleDefine.GAME_SPEED = 0;
            ComUpdate.Instance.SetDeltaTimeSpeed(BattleDefine.GAME_SPEED);
            for (int i = 0; i < m_unitInfo.Length; i++)
            {
                m_unitInfo[i].charModel.speed   = BattleDefine.GAME_SPEED;
                m_unitInfo[i].oldx              = m_unitInfo[i].x;
                m_unitInfo[i].skillManeger.SetSkillClearEndless();
                m_unitInfo[i].charModel.HpBarModelEnable = false;
                m_unitInfo[i].charModel.TargetRingModelEnable = false;
            }
            m_hitCharaTriggerB = -1;
            m_hitCharaTriggerC = -1;
            m_hitCharaTriggerBOld = -1;
            m_hitCharaTriggerCOld = -1;
            m_hitCharaNoA = -1;
            m_hitCharaNoB = -1;
            m_hitCharaNoC = -1;
            
            m_bgModel.hpBarModelFlag = false;

            m_atkQueRane1.Clear();
            m_atkQueRane2.Clear();
            m_camera.CamAnimCont.StopCameraAnim();

            CopyTotalDamage();

            if(m_win == EWinType.TEAM_A)
            {
                // Treasure progress is checked only when side A wins.
                m_tresure.ChkTresureUpdate(true);
            }
            m_winStep = 2;
            break;
        case 2:
            // Only a side B win moves the camera: the selection is cleared and the camera is sent
            // to side A at position 0, which step 3 then waits for. A side A win leaves the camera
            // where it is.
            if (m_gameTime > 0)
            {
                if (m_win == EWinType.TEAM_A)
                {
                }
                else if(m_win == EWinType.TEAM_B)
                {
                    m_selectUnit = -1;
                    m_camera.SetCameraUnit(eTeamSide.SIDE_A, -1, false);
                    m_camera.SetCameraPosPer(0);
                }
                m_winStep = 3;
            }
            else
            {
                m_winStep = 3;
            }

            break;
        case 3:
            //カメラ移動完了
            if (m_gameTime > 0)
            {
                // The camera counts as arrived once its root position is within 0.5 units of the
                // destination. m_winTime is zeroed here for the step 4 wait.
                Vector3 cam_dist = m_camera.rootPosNow - m_camera.rootPosDest;
                if (cam_dist.magnitude < 0.5f)
                {
                    m_winTime = 0;
                    m_winStep = 4;
                }
            }
            else
            {
                m_winStep = 4;
            }
            break;
        case 4:
            // 少し待機
            if (m_gameTime > 0)
            {
                // m_winTime counts calls, so passing 30 happens on the 31st call, after which the
                // lose logo starts if side B won. A side A win shows no logo in this step; its
                // logo starts in step 6.
                m_winTime++;
                if (m_winTime > 30)
                {
                    if(m_win == EWinType.TEAM_B)
                    {
                        m_btlMain.Disp2D.SetLogoStart(BattleDisp2DMain.eAnimView.LOGO_LOSE);    
                    }
                    m_winTime = 0;
                    m_winStep = 5;
                }
            }
            else
            {
                m_btlMain.Disp2D.SetLogoStart(BattleDisp2DMain.eAnimView.LOGO_TIMEUP);
                m_winStep = 5;
            }
            break;
        case 5:
            if (m_gameTime > 0)
            {
                //スローモーションだじょ
                BattleDefine.GAME_SPEED = 0.5f;
                ComUpdate.Instance.SetDeltaTimeSpeed(BattleDefine.GAME_SPEED);
                for (int i = 0; i < m_unitInfo.Length; i++)
                {
                    m_unitInfo[i].charModel.speed = BattleDefine.GAME_SPEED;
                }

                Model[] imperial_model = m_bgModel.ImperialModel;
                Model[] imperial_break_model = m_bgModel.ImperialBreakModel;
                // The loser's castle model is swapped for its broken model. A side A win breaks
                // index 1 unless in a raid, and a side B win breaks index 0. ClampForever holds
                // the break animation on its last frame instead of looping.
                if (m_win == EWinType.TEAM_A)
                {
                    if(!m_raidFlag)
                    {
                        imperial_model[1].Enable = false;
                        imperial_break_model[1].Enable = true;
                        
                        imperial_break_model[1].GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
                        Sound.Instance.PlaySe("btl_se10");
                    }
                }
                else if (m_win == EWinType.TEAM_B)
                {
                    imperial_model[0].Enable = false;
                    imperial_break_model[0].Enable = true;

                    imperial_break_model[0].GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
                    Sound.Instance.PlaySe("btl_se10");
                }
                m_winTime = 0;
                m_winStep = 6;
            }
            else
            {
                //スローモーションだじょ
                BattleDefine.GAME_SPEED = 0.5f;
                ComUpdate.Instance.SetDeltaTimeSpeed(BattleDefine.GAME_SPEED);
                for (int i = 0; i < m_unitInfo.Length; i++)
                {
                    m_unitInfo[i].charModel.speed = BattleDefine.GAME_SPEED;
                }
                m_winStep = 6;

            }
            break;
        case 6:
            //しばらく間を置く
            if (m_gameTime > 0)
            {
                m_winTime++;
                // For a side A win, the win logo starts exactly when m_winTime reaches 30, and the
                // step ends on a later call once that logo reports it has ended. A side B win
                // waits only for the lose logo started in step 4, and the time-up path waits for
                // the time-up logo from step 4.
                if (m_winTime == 30 && m_win == EWinType.TEAM_A)
                {
                    m_btlMain.Disp2D.SetLogoStart(BattleDisp2DMain.eAnimView.LOGO_WIN);
                }
                if (m_winTime > 30 && m_win == EWinType.TEAM_A && m_btlMain.Disp2D.ChkLogoEnd(BattleDisp2DMain.eAnimView.LOGO_WIN))
                {
                    m_winStep = 7;
                }
                if (m_win == EWinType.TEAM_B && m_btlMain.Disp2D.ChkLogoEnd(BattleDisp2DMain.eAnimView.LOGO_LOSE))
                {
                    m_winStep = 7;
                }
            }
            else if (m_btlMain.Disp2D.ChkLogoEnd(BattleDisp2DMain.eAnimView.LOGO_TIMEUP))
            {
                m_winStep = 7;
            }
            break;
        case 7:
            // Result codes pair as SetResultData 0 with end request 1 for a side A win, and 1 with
            // 2 for side B. Any other outcome uses 2 with 0 and also sets the DRAW type.
            if (m_win == EWinType.TEAM_A)
            {
                m_btlMain.SetResultData(0, m_gameSec);
                m_btlMain.SetBattleEndReq(1);
                ComBattle.ResultType = ComBattle.eResultType.WIN;
            }
            else if (m_win == EWinType.TEAM_B)
            {
                m_btlMain.SetResultData(1, m_gameSec);
                m_btlMain.SetBattleEndReq(2);
                ComBattle.ResultType = ComBattle.eResultType.LOSE;
            }
            else
            {
                m_btlMain.SetResultData(2, m_gameSec);
                m_btlMain.SetBattleEndReq(0);
                ComBattle.ResultType = ComBattle.eResultType.DRAW;
            }
            m_winStep = 8;
            break;
        case 8:
            // Step 8 restores speed 1, stops all motions and reapplies the field tint. It then
            // hides the guide and billboards and ends all three logos before switching GameState
            // to END, so this case runs once.
            BattleDefine.GAME_SPEED = 1;
            ComUpdate.Instance.SetDeltaTimeSpeed(BattleDefine.GAME_SPEED);
            for (int i = 0; i < m_unitInfo.Length; i++)
            {                
                m_unitInfo[i].charModel.speed = BattleDefine.GAME_SPEED;
                m_unitInfo[i].charModel.StopMotion();
                SetMainColor(i, m_mainColor);
            }
            m_bgModel.SetBgGuideVisible(false);
            // With TutoNo 0 the broken castles and HP bars stay visible; otherwise they are
            // hidden. Side 1 is hidden only outside raids, matching step 5, which enables side 1's
            // broken model only outside raids.
            if (m_tuto.TutoNo == 0)
            {
            }
            else
            {
                m_bgModel.ImperialBreakModel[0].Enable = false;
                m_bgModel.hpBarModel[0].Enable = false;
                if(!m_raidFlag)
                {
                    m_bgModel.ImperialBreakModel[1].Enable = false;
                    m_bgModel.hpBarModel[1].Enable = false;
                }
            }

            //ビルボード消去
            for (int i = 0; i < m_unitInfo.Length; i++)
            {
                m_unitInfo[i].bdModel.AllVisible = false;
                m_unitInfo[i].bdModel.BillboardReset();
            }
            m_bgModel.bdModelA.AllVisible = false;
            m_bgModel.bdModelA.BillboardReset();
            m_bgModel.bdModelB.AllVisible = false;
            m_bgModel.bdModelB.BillboardReset();

            //logo off
            m_btlMain.Disp2D.SetLogoEnd(BattleDisp2DMain.eAnimView.LOGO_WIN);
            m_btlMain.Disp2D.SetLogoEnd(BattleDisp2DMain.eAnimView.LOGO_LOSE);
            m_btlMain.Disp2D.SetLogoEnd(BattleDisp2DMain.eAnimView.LOGO_TIMEUP);


            GameState = EStateType.END;
            break;

        }
    }

    private void EndFunc()
    {
        GameStopOn();
    }
    #endregion

    #region データ初期化
    /// <summary>
    /// Resets battle state for a new battle, a continue or a retry. A ContinueNum of 0 means a
    /// fresh battle, so damage totals, side 1 castle HP, torch levels and treasure parameters are
    /// rebuilt only then. Helper objects are created on the first call and reused afterward. Order
    /// matters: units are initialized before their models, and InitializeRespawn runs before the
    /// treasure flags read its side A queue.
    /// </summary>
    public void InitFunc()
    {
        MathUtil.SetRandomSeed((int)ComUser.UserId, (int)Time.time); // クオリティ向上のためにランダムシード変更

        // Regulation data is created and checked once and kept across continues and retries, since
        // the torch setup below queries it.
        if(m_regulation == null)
        {
            m_regulation = new BattleRegulation(this);
            m_regulation.ChkRegulation();
        }

        // Damage totals carry over through continues and are zeroed only on a fresh battle.
        if(m_btlMain.ContinueNum == 0)
        {
            m_totalDamage = 0;
            m_totalDamage_temp = 0;
            m_enemyTotalDamage = 0;
        }
        

        m_gameStartFlag         = false;

        m_logoStartCount        = 0;

        m_hitCharaNoA = -1;
        m_hitCharaNoB = -1;
        m_hitCharaNoC = -1;
        m_selectUnit = -1;

        m_hitCharaTriggerB = -1;
        m_hitCharaTriggerBOld = -1;
        m_hitCharaTriggerC = -1;
        m_hitCharaTriggerCOld = -1;

        m_finishUnitId = -1;
        m_finishUnitId2 = -1;

        m_costHealingFlag       = true;
        m_skillTimeFlag         = true;
        m_friendSkillFlag       = true;

        ComSound.BattleVoiceOffReq       = false;

        //タッチタッチ
        m_touchTriggerFlag          = false;
        m_touchTriggerX             = -1;
        m_touchTriggerY             = -1;
        m_touchTriggerX_old         = -1;
        m_touchTriggerY_old         = -1;
        m_touchTriggerX_g           = -1;
        m_touchTriggerY_g           = -1;

        m_touchPressFlag            = false;
        m_touchPressX               = -1;
        m_touchPressY               = -1;
        m_touchPressX_old           = -1;
        m_touchPressY_old           = -1;

        m_touchReleaseFlag          = false;
        m_touchReleaseX             = -1;
        m_touchReleaseY             = -1;
        
        m_touchReleaseFrame = -1;
        m_touchFrame = -1;
        m_touchDouble = false;
        
        // On a retry the attack queues get new lists and the loop fields are reset; the loop
        // fields are also reset below for a fresh battle. The death and clear timers reset here
        // are reset again below on every call.
        if(m_btlMain.RetryNum != 0)
        {
            m_atkQueRane1 = new List<int>();
            m_atkQueRane2 = new List<int>();
            m_loopTime = -1;
            m_loopAllTime = -1;
            m_loopNum       = 0;
            m_loopFlag      = false;

            m_raneDeathTime = new int[]{ -1, -1 };
            m_allDeathTime = -1;
            m_allClearTime = -1;
	        m_allClearTime2 = -1;
            m_allClearTimeFlag = false;
            m_targetTime = -1;
        }
        
        m_gameStopFlag         = false;
        m_gameStopReqFlag      = false;

        m_contBossFlag  = false;

	    // m_raneDeathTime must already hold at least two entries here, since only its elements are
	    // written.
	    for(int i=0; i<2; ++i)              m_raneDeathTime[i] = -1;
        m_allDeathTime = -1;
        m_allClearTime = -1;
        m_allClearTime2 = -1;
	    m_allClearTimeFlag = false;
        m_targetTime = -1;
        m_field_max_width = m_btlDataInfo.fieldWidth;

        // On a fresh battle, side 1 castle HP comes from battle data index 1, or from index 0 in
        // arena. On a continue it is kept, and it is raised to 1 if it had fallen to zero or
        // below.
        if (m_btlMain.ContinueNum == 0)
        {
            m_imperialHp[0] = 0;
            m_imperialHpMax[0] = 0;
            m_imperialHp[1] = 0;
            m_imperialHpMax[1] = 0;

            m_imperialHp[1] = m_btlDataInfo.imperialHp[1];
            m_imperialHpMax[1] = m_btlDataInfo.imperialHpMax[1];

            if(ComBattle.BattleType == ComBattle.eBattleType.ARENA)
            {
                m_imperialHp[1] = m_btlDataInfo.imperialHp[0];
                m_imperialHpMax[1] = m_btlDataInfo.imperialHpMax[0];
            }

            m_loopTime = -1;
            m_loopAllTime = -1;
            m_loopNum = 0;
            m_loopFlag = false;
        }
        else if (m_imperialHp[1] <= 0)
        {
            m_imperialHp[1] = 1;
        }

        m_btlMain.AutoFg        = m_playAutoFlag        = false;
        m_btlMain.SpeedAutoFg   = m_gameSpeedUpFlag     = false;
        m_gameSpeedUpSwitch = false;
        m_gameTime              = m_btlDataInfo.gameTime;

        
        // マストとなってる建物機能の利用率を決める
        int buff_rate_a = 100;

        if ((ComBattle.BattleType == ComBattle.eBattleType.ARENA) ||
            ComBattle.TutoBattleReqFg || 
            ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SCALE_HP) < 1 )
        {
            // アリーナバトル

            // チュートリアルバトル
            // または、ボーナス施設を作っていない状態
        }
        else
        {
            // 建物機能の補正値を取得（攻守HP上昇）：今の時点はHP上昇のみ
            buff_rate_a = VillageDefine.GetFacLevelParam(eBuildKind.FAC_STRENGTH_SCALE_HP_2x2, ComUser.ChkFacPlacement(eBuildType.FAC_STRENGTH_SCALE_HP), VillageDefine.eFacLevelItem.PARAM1 );    // ボーナス施設の補正値を取得
        }
        
        // Unlike side 1, side A HP is recomputed on every call, continues included. Multiplying
        // before dividing keeps precision: HP 5000 at rate 120 gives 5000 * 120 / 100 = 6000, and
        // HP 150 at rate 101 gives 15150 / 100 = 151 after integer truncation.
        m_imperialHp[0] = m_btlDataInfo.imperialHp[0] * buff_rate_a / 100;
        m_imperialHpMax[0] = m_btlDataInfo.imperialHpMax[0] * buff_rate_a / 100;

        //トーチ関連
        switch (m_btlMain.ContinueNum)
        {
        // On a fresh battle both sides start at torch level 1, with a cap of the level table's
        // column 1 plus maxCost, and regulation 23 can replace the level. Regulation 10 then adds
        // to both caps, so a table value of 10, maxCost 5 and a parameter of 3 give 18. Regulation
        // 24 is checked last, so its 9999 cap overrides both. On a continue the current cost is
        // refilled to the kept cap.
        case 0:
            m_torchLv = 1;
            m_torchCostMax = TorchLevelData.m_ListTbl[m_torchLv, 1] + m_btlDataInfo.maxCost;
            m_torchCostNow = m_btlDataInfo.initCost;
            m_torchLv_e = 1;
            m_torchCostMax_e = TorchLevelData.m_ListTbl[m_torchLv_e, 1] + m_btlDataInfo.maxCost;
            m_torchCostNow_e = m_btlDataInfo.initCost;
            if (m_regulation.GetRegData(23).m_flag)
            {
                m_torchLv = m_regulation.GetRegData(23).m_param;
                m_torchCostMax = TorchLevelData.m_ListTbl[m_torchLv, 1] + m_btlDataInfo.maxCost;
                m_torchLv_e = m_regulation.GetRegData(23).m_param;
                m_torchCostMax_e = TorchLevelData.m_ListTbl[m_torchLv_e, 1] + m_btlDataInfo.maxCost;
            }
            if (m_regulation.GetRegData(10).m_flag)//インフレ最大上限
            {
                m_torchCostMax += m_regulation.GetRegData(10).m_param;
                m_torchCostMax_e += m_regulation.GetRegData(10).m_param;
            }
            if (m_regulation.GetRegData(24).m_flag)//ザコ
            {
                m_torchCostMax = 9999;
                m_torchCostMax_e = 9999;
            }
            break;
        default:
            m_torchCostNow = m_torchCostMax;
            m_torchCostNow_e = m_torchCostMax_e;
            break;
        }

        // The unit array is sized from m_btlPlayerInfo only on the first call. Later calls reuse
        // it, so its length stays fixed even if the player list changes, while every slot is still
        // reinitialized below.
        if (m_unitInfo == null)
        {
            m_unitInfo = new BattleUnitInfo[m_btlPlayerInfo.Count];

            for (int i = 0; i < m_unitInfo.Length; i++)
                m_unitInfo[i] = new BattleUnitInfo(this);
        }
        
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            m_unitInfo[i].Initialize(i, 0, m_field_max_width);
        }

        // The first player with a nonzero corpsFlag gives m_corpsFlag.
        m_corpsFlag = 0;
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            // 最悪表示がまともなら機能するよ
            if ( m_corpsFlag == 0 )
                m_corpsFlag = GetPlayerData(i).corpsFlag;
        }

        m_raidFlag = false;
        m_arenaFlag = false;

        // Win conditions 1 and 2 mark a raid. The arena check runs after it, so arena wins if both
        // apply.
        if (ComBattle.WinCondition == 1 || ComBattle.WinCondition == 2)
        {
            m_raidFlag = true;
            m_arenaFlag = false;
        }
        if (ComBattle.BattleType == ComBattle.eBattleType.ARENA)
        {
            m_raidFlag = false;
            m_arenaFlag = true;
        }

        if (m_battleData == null)
        {
            m_battleData = new BattleData(this);
        }

        // Models and billboards are created once per slot but reset on every call: motion stops
        // and scale, angle and position return to their defaults. Item steps are reset only on a
        // fresh battle.
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            if (m_unitInfo[i].charModel == null)
            {
                m_unitInfo[i].charModel = new BattleCharModel(this,i);
            }
            m_unitInfo[i].charModel.StopMotion();
            m_unitInfo[i].charModel.SetDefScale();
            m_unitInfo[i].charModel.SetDefAngle();
            m_unitInfo[i].charModel.SetInitPos();
            m_unitInfo[i].charModel.SubHpBar();
            m_unitInfo[i].charModel.moveDamageFlag = false;

            if (m_btlMain.ContinueNum == 0)
            {

                m_unitInfo[i].charModel.ItemStepReset();
            }
            if (m_unitInfo[i].bdModel == null)
            {
                m_unitInfo[i].bdModel = new BattleBillboardModel(this,i);
            }
            m_unitInfo[i].bdModel.Initialize();
        }

        // The background model is created once and handed to the direction controller. On later
        // calls the castle models hidden in step 5 of WinFunc are re-enabled, side 1 only outside
        // raids.
        if (m_bgModel == null)
        {
            m_bgModel = new BattleBgModel(this);
            m_dirCont.SetBgModel(m_bgModel);
        }
        else
        {
            m_bgModel.ImperialModel[0].Enable = true;
            if (!m_raidFlag) m_bgModel.ImperialModel[1].Enable = true;
        }

        if (m_effect == null)
        {
            m_effect = new BattleEffect(this);
            m_effect.Initialize();
        }
        // Motion data is initialized on every call. Effects are initialized only when created, and
        // the tutorial controller's InitStart also runs only on creation.
        if (m_motion == null)
        {
            m_motion = new BattleMotion(this);
            m_motion.Initialize();
        }
        else
        {
            m_motion.Initialize();
        }
        if (m_skill == null)
        {
            m_skill = new BattleSkill(this);
        }

        if (m_tuto == null)
        {
            m_tuto = new BattleTutoCont(this);
            m_tuto.InitStart();
        }

        // An existing camera is flagged for reset and battle init before Initialize runs, then
        // pointed at side A.
        if (m_camera == null)
        {
        }
        else
        {
            m_camera.resetReq = true;
            m_camera.battleInitReq = true;
        }
        m_camera.Initialize();
        m_camera.SetCameraUnit(eTeamSide.SIDE_A, -1, false);
        // Fields up to 3000 wide start the camera at position 70; wider fields add a tanh-shaped
        // offset. Width 4000 gives tanh(0.5) ≈ 0.462, times 20 is 9.24, truncated to 9, so 79.
        // Width 8000 gives tanh(2.5) ≈ 0.987, so 19 and 89. Because tanh stays below 1, the value
        // never reaches 90.
        if (m_field_max_width <= 3000)
        {
            m_camera.SetCameraPosPer(70);
            m_btlMain.Disp2D.SetCameraPosPer(70);
        }
        else
        {
            int px = (int)((float)Math.Tanh((float)(m_field_max_width - 3000) / 10000f * 5f) * 20f);
            m_camera.SetCameraPosPer(px + 70);
            m_btlMain.Disp2D.SetCameraPosPer(px + 70);
        }


        if (m_autoCalc == null)
        {
            m_autoCalc = new BattleAutoCalc(this);
        }
        // Must run before the treasure loop below, which reads the side A queue that this call
        // builds.
        InitializeRespawn();

        if (m_tresure == null)
        {
            m_tresure = new BattleTresure(this);
        }
        if (m_btlMain.ContinueNum == 0)
        {
            m_tresure.TresureParamReset();
        }

        // Each queued side A unit registers its weapon kind, weapon id and character id with the
        // treasure tracker.
        for (int i = 0; i < m_respawnList[0].Count; i++)
        {
            m_tresure.TeamWeaponKindFlagOn((int)GetUnitInfo(m_respawnList[0][i]).kind);
            m_tresure.TeamWeaponIdFlagOn(GetPlayerData(m_respawnList[0][i]).weaponId);
            m_tresure.TeamUnitIdFlagOn(GetPlayerData(m_respawnList[0][i]).charId);
        }

        // Arena battles also reset the auto calculator and each unit's arena AI data.
        if(ComBattle.BattleType == ComBattle.eBattleType.ARENA)
        {
            m_autoCalc.Init();
            for(int i=0;i<m_unitInfo.Length;i++)
            {
                m_unitInfo[i].arenaAiData.Init();
            }
        }
    }

    /// <summary>
    /// Rebuilds the two deploy queues of unit ids from units whose player data is ready: index 0
    /// holds side A and index 1 holds side B. Units with a negative charId or notReturn get goFlag
    /// and oldGoFlag false and are never queued. On a continue, side B units whose goFlag is
    /// already true are skipped outright, so they keep their flags and stay out of the queue.
    /// </summary>
    private void InitializeRespawn()
    {
        for (int i = 0; i < 2; ++i)
        {
            m_respawnList[i] = new List<long>();
            m_respawnList[i].Clear();
        }

        //ひよりユニットを出撃させないぜ
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            if(m_unitInfo[i].charId < 0)
            {
                m_unitInfo[i].goFlag = m_unitInfo[i].oldGoFlag = false;
            }
            else if(m_unitInfo[i].notReturn)
            {
                m_unitInfo[i].goFlag = m_unitInfo[i].oldGoFlag = false;
            }
                //コンティニュー時にやられたユニットを出撃させない処理
            else if(m_btlMain.ContinueNum >= 1 && m_unitInfo[i].side==eTeamSide.SIDE_B && m_unitInfo[i].goFlag)
            {
                continue;
            }
            else if(GetPlayerData(i).readyFlag)
            {
                if(m_unitInfo[i].side == eTeamSide.SIDE_A)m_respawnList[0].Add(m_unitInfo[i].id);
                else m_respawnList[1].Add(m_unitInfo[i].id);
            }
        }

        //一部兵士を出撃させないぜ
        for (int j = 0; j < m_respawnList[0].Count; ++j)
        {
            for (int k = 0; k < m_unitInfo.Length; ++k)
            {
                if (m_respawnList[0][j] == m_unitInfo[k].id)
                {
                    m_unitInfo[k].goFlag = m_unitInfo[k].oldGoFlag = false;
                }
            }
        }

        for (int j = 0; j < m_respawnList[1].Count; ++j)
        {
            for (int k = 0; k < m_unitInfo.Length; ++k)
            {
                if (m_respawnList[1][j] == m_unitInfo[k].id)
                {
                    m_unitInfo[k].goFlag = m_unitInfo[k].oldGoFlag = false;
                }
            }
        }

        //出撃してない兵士たちをラストに見せない処理
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            if(m_unitInfo[i].charId < 0)
            {
            }
            else if (GetPlayerData(i).readyFlag || m_unitInfo[i].notReturn)
            {

            }
            else
            {
                m_unitInfo[i].goFlag = m_unitInfo[i].oldGoFlag = true;
            }
        }
    }

    //プレハブ名からユニットのインデックスを検索
    private BattleUnitInfo SearchPrefabName(string name)
    {
        // Returns the first unit in slot order that has an id other than -1, uses the IT_SKELL
        // icon type and has a body prefab named name; returns null when none matches. A charId of
        // -1 counts as IT_SKELL directly; otherwise the icon comes from the character's NAME_PTN
        // parameter.
        int icon = 0;

        for (int i = 0; i < m_unitInfo.Length; ++i)
        {
            if (m_unitInfo[i].id == -1)
            {
                continue;
            }

            if (m_unitInfo[i].charId != -1)
            {
                icon = ParamCommon.GetCharaFromCharaId(GetPlayerData(i).charId).GetParam(ParamChara.NAME_PTN);
            }
            else
            {
                icon = (int)CharaDefine.eCharaIconType.IT_SKELL;
            }

            if (icon == (int)CharaDefine.eCharaIconType.IT_SKELL && m_unitInfo[i].charModel.Body.Prefab.name == name)
            {
                return (m_unitInfo[i]);
            }
        }

        return (null);
    }

    /// <summary>
    /// Applies per-field visuals: ambient light, a camera color filter, a lens flare and a tint on
    /// every unit with an id. The table search covers only the first 8 entries and falls back to
    /// entry 0 when ComBattle.FieldNo matches none of their file_id values.
    /// </summary>
    public void BgEffectSetting()
    {
        int id = 0;
        for (int i = 0; i < 8; ++i)//8バトルぶん
        {
            if (nsBgSetting.BgSetting.sBgDataListTbl[i].file_id == ComBattle.FieldNo)
            {
                id = i;
                break;
            }
        }
        
        int rim_s_flag = nsBgSetting.BgSetting.sBgDataListTbl[id].rim_s_flag;
        Color rim_s_color = nsBgSetting.BgSetting.sBgDataListTbl[id].rim_s_color;
        float rim_s_power = nsBgSetting.BgSetting.sBgDataListTbl[id].rim_s_power;
        
        int amb_s_flag = nsBgSetting.BgSetting.sBgDataListTbl[id].amb_s_flag;
        Color amb_s_color = nsBgSetting.BgSetting.sBgDataListTbl[id].amb_s_color;

        int lens_s_flag = nsBgSetting.BgSetting.sBgDataListTbl[id].lens_s_flag;
        Vector3 lens_s_pos = nsBgSetting.BgSetting.sBgDataListTbl[id].lens_s_pos;
        string lens_s_material = nsBgSetting.BgSetting.sBgDataListTbl[id].lens_s_material;
        
        int filter_s_flag = nsBgSetting.BgSetting.sBgDataListTbl[id].filter_s_flag;
        Color filter_s_color = nsBgSetting.BgSetting.sBgDataListTbl[id].filter_s_color;

        // The tint is keyed by FieldNo directly, not by the table index found above. Fields 0, 4
        // and 8 and any unlisted value give white.
        switch (ComBattle.FieldNo)
        {
            case 0://通常
            default:
                m_mainColor = new Color(1, 1, 1, 1);
                break;
            case 1://異空間
                m_mainColor = new Color(1, 0.87f, 0.8f, 1);
                break;
            case 2://間欠泉
                m_mainColor = new Color(1, 0.84f, 0.8f, 1);
                break;
            case 3://雪原
                m_mainColor = new Color(0.85f, 0.87f, 1, 1);
                break;
            case 4://庭園
                m_mainColor = new Color(1, 1, 1, 1);
                break;
            case 5://廃墟
                m_mainColor = new Color(0.89f, 0.85f, 1, 1);
                break;
            case 6://海中
                m_mainColor = new Color(0.85f, 0.98f, 1, 1);
                break;
            case 7://空中
                m_mainColor = new Color(0.99f, 0.85f, 1, 1);
                break;
            case 8://デフォルト
                m_mainColor = new Color(1, 1, 1, 1);
                break;
        }

        for (int i = 0; i < m_unitInfo.Length; ++i)
        {
            if (m_unitInfo[i].id == -1)
            {
                continue;
            }
            SetMainColor(i, this.m_mainColor);
        }

        // Ambient light is set to black when the table flag is not 1, so a previous field's
        // ambient does not carry over.
        if (amb_s_flag == 1)
        {
            RenderSettings.ambientLight = amb_s_color;
        }
        else
        {
            RenderSettings.ambientLight = Color.black;
        }

        // The filter is applied only through a PostEffectManager on the object named "Main
        // Camera". With the flag off, the filter is left as it was.
        if (filter_s_flag == 1)
        {
            GameObject cameraObj = GameObject.Find("Main Camera");
            PostEffectManager pe = cameraObj.GetComponent<PostEffectManager>();
            if (pe != null)
            {
                pe.colorScale = filter_s_color;
            }
        }
        else
        {
            //デフォルト
        }

        // The lens flare always uses slot 0, placed at the table position.
        if (lens_s_flag == 1)
        {
            EffectManager.CreateLensFlare(0);
            EffectManager.SetLensFlarePos(0, lens_s_pos);
        }
        else
        {
        }
    }

    /// <summary>
    /// Tints only the direct children of the body and of each present weapon that carry a
    /// SkinnedMeshRenderer; deeper descendants are not touched. Reading renderer.material gives
    /// each renderer its own material instance, so the shared material asset is not altered.
    /// </summary>
    private void SetMainColor(int i, Color main_c)
    {
        if (m_unitInfo[i].charModel.Body != null)
        {
            for (int j = 0; j < m_unitInfo[i].charModel.Body.gameObject.transform.childCount; ++j)
            {
                var renderer = m_unitInfo[i].charModel.Body.gameObject.transform.GetChild(j).GetComponent<SkinnedMeshRenderer>();
                if (renderer != null)
                {
                    renderer.material.SetColor("_Color", main_c);
                }
            }
        }

        if (m_unitInfo[i].charModel.WeaponL != null)
        {
            for (int j = 0; j < m_unitInfo[i].charModel.WeaponL.gameObject.transform.childCount; ++j)
            {
                var renderer = m_unitInfo[i].charModel.WeaponL.gameObject.transform.GetChild(j).GetComponent<SkinnedMeshRenderer>();
                if (renderer != null)
                {
                    renderer.material.SetColor("_Color", main_c);
                }
            }
        }

        if (m_unitInfo[i].charModel.WeaponR != null)
        {
            for (int j = 0; j < m_unitInfo[i].charModel.WeaponR.gameObject.transform.childCount; ++j)
            {
                var renderer = m_unitInfo[i].charModel.WeaponR.gameObject.transform.GetChild(j).GetComponent<SkinnedMeshRenderer>();
                if (renderer != null)
                {
                    renderer.material.SetColor("_Color", main_c);
                }
            }
        }
    }

    #endregion

    #region タッチ
    /// <summary>
	/// タッチ演算
	/// </summary>
	private void TouchInputCal()
	{
		// Decodes object touches into trigger (first call), press (held) and release state, and
		// detects a double tap that jumps the camera. Nothing updates while paused, so the
		// counters freeze rather than expire.
		if( m_btlMain.PauseFg )
			return;

        // m_touchReleaseFrame counts calls since the last release, with -1 meaning idle. After
        // more than 10 calls the held-frame record and the double-tap flag are dropped, so a later
        // tap cannot pair with an old one.
        if( m_touchReleaseFrame != -1 )
        {
            m_touchReleaseFrame++;
            if( m_touchReleaseFrame > 10 )
            {
                m_touchReleaseFrame = -1;
                m_touchFrame = -1;
                m_touchDouble = false;
            }
        }

        if( TouchManager.Instance.ObjectTouchRelease )
        {
            m_touchTriggerFlag  = false;
            m_touchPressFlag    = false;

            m_touchReleaseFrame = 0;
        }

		// A new touch is recognized only when no press is active, so m_touchTriggerFlag stays true
		// for just one call per touch. The previous trigger position is saved first for the
		// double-tap distance test.
		if( TouchManager.Instance.ObjectTouchNow && m_touchPressFlag == false )
		{
			int touchX, touchY;
			TouchManager.Instance.GetObjTouchNowPos( out touchX, out touchY );

            float g_x, g_y;
            GameInput.GetTouchStart( out g_x, out g_y );

			m_touchTriggerFlag      = true;
			m_touchPressFlag        = true;

            m_touchTriggerX_old     = m_touchTriggerX;
            m_touchTriggerY_old     = m_touchTriggerY;

            m_touchPressX           = m_touchTriggerX   = touchX;
			m_touchPressY           = m_touchTriggerY   = touchY;
            m_touchTriggerX_g = (int)g_x;
            m_touchTriggerY_g = (int)g_y;

            // A double tap needs a previous held-frame value under 10, fewer than 10 calls since
            // that release, and both axes within 60. Example: a tap at (200, 100) with
            // m_touchFrame 4 is released, then a tap at (230, 120) three calls later gives
            // differences of 30 and 20, so m_touchDouble is set. After an idle reset m_touchFrame
            // is -1, which fails the first test.
            if (m_touchFrame != -1 && m_touchFrame < 10 &&
                m_touchReleaseFrame < 10 &&
                Math.Abs( m_touchTriggerX_old - m_touchTriggerX ) <= 60 &&
                Math.Abs( m_touchTriggerY_old - m_touchTriggerY ) <= 60 )
            {
                m_touchDouble = true;
            }
            else
            {
                m_touchDouble = false;
            }
		}
		else if( m_touchPressFlag == true )
		{
			m_touchTriggerFlag      = false;

			int touchX, touchY;
			TouchManager.Instance.GetObjTouchMovePos( out touchX, out touchY );

            m_touchPressX_old       = m_touchPressX;
			m_touchPressY_old       = m_touchPressY;

			m_touchPressX           = touchX;
			m_touchPressY           = touchY;

            // m_touchFrame follows the manager's TouchFrame only while the touch stays within 60
            // horizontally of its start. Moving further sets it to -1, so a drag never counts
            // toward a double tap; vertical movement is not checked here.
            if( Math.Abs( m_touchTriggerX - m_touchPressX ) <= 60 )
            {
                m_touchFrame        = TouchManager.Instance.TouchFrame;
            }
            else
            {
                m_touchFrame        = -1;
            }
		}
        if (!ComBattle.TutoBattleFg)
        {
            // Uses the GameInput start coordinates, not the object ones. x below 480 with y below
            // 350 sets camera position 0, x above 480 with y below 350 sets 100, and x exactly 480
            // or y of 350 or more does nothing. The flag stays set until the next touch or the
            // release timeout, so the request repeats on each call until then.
            if (m_touchDouble)
            {
                if (m_touchTriggerX_g < 480 && m_touchTriggerY_g < 350)
                {
                    m_camera.SetCameraPosPer(0);
                    m_btlMain.Disp2D.SetCameraPosPer(0);
                    m_btlMain.CameraInputFg = true;
                }
                if (m_touchTriggerX_g > 480 && m_touchTriggerY_g < 350)
                {
                    m_camera.SetCameraPosPer(100);
                    m_btlMain.Disp2D.SetCameraPosPer(100);
                    m_btlMain.CameraInputFg = true;
                }
            }
        }
        else m_touchDouble = false;

        // The pinch delta is stored negated on every unpaused call, even when no touch is active.
        m_pinchDelta = -TouchManager.Instance.PinchDelta;
	}
    #endregion

    #region チュートリアル関係
    /// <summary>
    /// チュートリアル演算
    /// </summary>
    private void TutoFunc()
    {
        // Advances the tutorial controller once per call; m_tuto must already exist, and InitFunc
        // creates it.
        m_tuto.Updata();
    }
    #endregion
}
