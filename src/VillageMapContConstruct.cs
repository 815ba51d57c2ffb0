/*
 * Runs the construct mode of the village map as a step machine that advances once per ContMain
 * call. InitStart chooses HOME, MAIN or TUTO from pending home, tutorial and initial-scene
 * requests. MainLoop handles hub menus, dialogs and touch input, and ContNextVilSceneChange turns
 * a hub pick or a jump request into NextVilSceneReq and requests EXIT. ExitWait waits for a fade,
 * map switch or hub close, then hands NextVilSceneReq to VillageMain and goes back to INIT.
 * Tutorial scripts share m_TutoStep, m_TutoPlay and m_StepTutoReq. Fifty construction slots back
 * the facility queries at the end of the class.
 */
using UnityEngine;
using System.Collections.Generic;

public class VillageMapContConstruct : VillageMapContBase {

    /// <summary>
    /// Steps run by ContMain. NUM comes after the real steps, so it equals their count and is never
    /// dispatched.
    /// </summary>
    public enum eStep {
        INIT,
        HOME,
        MAIN,
        TUTO,
        EXIT,

        NUM
    }

    private VillageHomeNetGetArenaList m_NetGetArenaList;
    private VillageHomeMain m_HomeMain;

    /// <summary>
    /// m_Step is the running step. m_StepReq is the requested one, copied into m_Step at the start
    /// of the next ContMain call. m_StepTutoReq is the step taken once a tutorial script reports it
    /// has finished.
    /// </summary>
    private eStep m_Step;
    private eStep m_StepReq;
    private eStep m_StepTutoReq;

    /// <summary>
    /// Set by ReqHome. InitStart turns it into a HOME step once and then clears it.
    /// </summary>
    private bool m_HomeReq;
    /// <summary>
    /// Chooses the fade-out branch of ExitWait. ExitWait, InitStart and ForceModeChange reset it to
    /// false.
    /// </summary>
    private bool m_ExitFadeOut;
    /// <summary>
    /// Set by ContMenuBackgroundMain and cleared only in InitStart. While it is set, input and
    /// scene changes follow the background rules in ContMainInputUpdate, ContNextVilSceneChange and
    /// TouchNoProcess.
    /// </summary>
    private bool m_BackGround;
    /// <summary>
    /// When true, MainLoop opens the hub on the first call of the MAIN step.
    /// </summary>
    private bool m_InitOpenHub;
    /// <summary>
    /// Set when a header text reset is due. It is consumed, and cleared, after m_MapDisp2D.ContMain
    /// in ContMain or in step 31 of ContEnterFacility.
    /// </summary>
    private bool m_UIOut;
    private bool m_ResetText;
    /// <summary>
    /// Raised in InitStart while a special display is pending, to hold the hub back. MainLoop
    /// clears it later and reopens the hub.
    /// </summary>
    private bool m_DispWindow;
    /// <summary>
    /// Set after the title-return yes/no dialog is shown. MainLoop reads the answer once the window
    /// closes.
    /// </summary>
    private bool m_DispAlart;
    /// <summary>
    /// Paired with m_WebAddress. It marks an open yes/no dialog whose Yes answer opens m_WebAddress
    /// in a browser.
    /// </summary>
    private bool m_WebConf;

    /// <summary>
    /// The money and material amounts last seen. When one differs from ComUser, the develop or
    /// build checks are run again.
    /// </summary>
    private int m_MoneyPrev;
    private int m_MaterialPrev;
    /// <summary>
    /// Frame counter for the current step. ContMain sets it to -1 on each step change and then adds
    /// 1, so it reads 0 on the first call of a step. The m_CntStep == 0 checks use this to run
    /// one-time setup.
    /// </summary>
    private int m_CntStep = -1;

    private string m_WebAddress = string.Empty;

    // ---------------------------------------------------------------
    // public
    // ---------------------------------------------------------------

    public VillageMapContConstruct( VillageMain vil_main, VillageMapMain parent )
        : base( vil_main, parent ) {

        // Fixes this controller to CONSTRUCT mode and links it to the village and map owners
        // before any tutorial or step code runs.
        m_MapMode = VillageDefine.eMapMode.CONSTRUCT;
        m_Main    = vil_main;
        m_MapMain = parent;

        m_HomeMain = new VillageHomeMain( this, parent );

        // The map data gets a 15 by 15 grid, and 225 equals 15 × 15.
        m_MapData   = new VillageMapData( this, 15, 15, 225 );

        m_MapDisp2D = parent.MapDisp2D;

        // 工事状況.
        m_ConstData = new VillageMapConst[ 50 ];
        // Creates the fifty construction slots, each tagged with its own index 0 to 49. Every
        // later loop over m_ConstData assumes this same count of 50.
        m_ConstWorkList = new System.Collections.Generic.List<VillageMapConst>();
        for( int i=0 ; i<50 ; i++ ) {
            m_ConstData[ i ] = new VillageMapConst( i, parent, m_MapData );
        }

    }

    /********************************************/
    //      チュートリアル起動チェック
    /********************************************/
    public void ChkTutoStart() {
        // Starts a tutorial only if none is running, so a script that is already playing is not
        // restarted.
        if ( m_TutoPlay == false ) m_TutoPlay = ContTutoStartCheck();
    }

    // 街マップチュートリアル常時処理.
    public override void ContTutoUpdateEx() {

        // Tutorial handling for the times when the village is not showing the map scene. It can
        // start a tutorial, apply button limits, and step the active script.
        if ( m_Main.VilScene != VillageMain.eVilScene.MAP ) {

            if ( m_TutoPlay == false )  m_TutoPlay = ContTutoStartCheck();

            ContTutoButtonLimit();

            if ( m_TutoPlay == true )  ContTutoUpdate();
        }
    }

    /// <summary>
    /// When the base class starts the drama, the default step to return to after the tutorial is
    /// set to MAIN. Scripts that leave the scene replace it with EXIT before they finish.
    /// </summary>
    protected override bool PlayTutoDrama() {

        if ( base.PlayTutoDrama() == true ) {
            m_StepTutoReq = eStep.MAIN;
            return true;
        }

        return false;
    }

    // チュートリアルフラグチェック完了.
    protected override void CompChkTutoFlag() {

        // Once the tutorial flags have been checked, the controller goes on to the normal MAIN
        // step.
        base.CompChkTutoFlag();

        m_StepReq = eStep.MAIN;
    }

    /// <summary>
    /// Each call keeps the models visible and finishes any pending map switch. It then runs the
    /// script for the current tutorial id. A false result means the script has ended.
    /// </summary>
    protected override void ContTutoUpdateInner() {

        m_Main.SetModelDisp( true );

        if ( m_MapDisp2D.IsSwitchWait() == true ) {
            m_MapDisp2D.SwitchWaitFinish();

        } else if ( m_MapDisp2D.IsSwitching() == true ) {
            // スイッチ中.
        }

        bool is_play = true;

        // ID_090 and FLAG0_END both run ContTuto090. An id with no case leaves is_play true, so
        // the tutorial fields stay as they are.
        switch( GetPlayTutoId() ) {

        case eTuto.FLAG0_SRT:
            is_play = ContTuto085();
            break;
        case eTuto.ID_090:
            is_play = ContTuto090();
            break;
        case eTuto.FLAG0_END:
            is_play = ContTuto090();
            break;
        case eTuto.FLAG1_END:
            is_play = ContTuto180();
            break;
        case eTuto.FLAG2_END:
            is_play = ContTuto220();
            break;
        case eTuto.FLAG3_END:
            is_play = ContTuto260();
            break;
        case eTuto.FLAG4_END:
            is_play = ContTuto301();
            break;
        case eTuto.ID_302:
            is_play = ContTuto302();
            break;
        case eTuto.ID_350:
            is_play = ContTuto350();
            break;
        case eTuto.ID_360:
            is_play = ContTuto360();
            break;
        case eTuto.FLAG5_END:
            is_play = ContTuto365();
            break;
        case eTuto.FLAG6_END:
            is_play = ContTuto370();
            break;
        case eTuto.ID_380:
            is_play = ContTuto380();
            break;
        case eTuto.FLAG7_END:
            is_play = ContTuto390();
            break;
        case eTuto.FLAG10_END:
            is_play = ContTuto730();
            break;
        }

        // Finishing moves on to the next tutorial entry and clears the per-script state, so the
        // next script starts at step 0 with no target kind or position. In background mode
        // m_StepReq is left as it is.
        if ( is_play == false ) {

            // 処理終わり.
            m_Tuto++;
            m_TutoStep = 0;
            m_TutoPlay = false;
            m_TutoKind = eBuildKind.NONE1;
            m_TutoPosX = -1;
            m_TutoPosY = -1;

            if ( m_BackGround == false ) {
                m_StepReq = m_StepTutoReq;
            }
            return;
        }
    }

    // 喋るだけです.
    private bool ContTuto085() {
        return ContTutoTalkOnlyDrama();
    }

    // HubChrager.
    private bool ContTuto090() {

        // Steps for ContTuto090: 0 plays the drama and opens the hub, 1 waits for a hub selection
        // while the drama sleeps, and 2 waits for the drama to end. It then leaves for the chosen
        // scene with a fade-out.
        bool is_play = true;

        m_TutoPlay = is_play;

        // Map input and zoom are locked on every call, so the player can only use the hub while
        // this script runs.
        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }
                m_HubTouch = false;

                // BGMストップ.
                m_Main.SoundMain.StopBgmScene();
            }
            break;

        // 選択受付.
        case 1:

            // Hub touch is turned off first and enabled only while the drama sleeps, so a menu
            // cannot be picked while dialogue is on screen.
            m_HubTouch = false;

            if ( ComDrama.IsDramaSleep() == true ) {

                m_HubTouch = true;

                if ( HubController.Instance.IsReserve() == true ) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
            }
            break;

        // 終了.
        case 2:

            if ( ComDrama.IsDramaPlayEnd() == true ) {
                ComDrama.DramaReset();

                // 次のシーンへ.
                NextVilSceneReq = VillageHubConv.ConvHubToVil( HubController.Instance.SelectMenu );
                HubController.Instance.ResetSelect();
                
                m_StepTutoReq = eStep.EXIT;
                m_ExitFadeOut = true;

                is_play = false;
            }
            break;
        }

        return is_play;
    }

    // BarChrager.
    private bool ContTuto180() {

        // The bar is entered with no arrow step, so ContEnterFacility skips straight from step 0
        // to step 2.
        return ContEnterFacility( eBuildKind.FAC_BAR_2x2, VillageMain.eVilScene.FAC_BAR );
    }

    // BlatksnitChrager.
    private bool ContTuto220() {

        // Here the blacksmith facility leads to GACHA_VIEW rather than to a facility scene of its
        // own.
        return ContEnterFacility( eBuildKind.FAC_BLACKSMITH_3x3, VillageMain.eVilScene.GACHA_VIEW );
    }

    // バレットチャレンジャー戦終了後.
    private bool ContTuto260() {

        // Follows the same three steps as ContTuto090, but keeps the map display on. The exit fade
        // follows IsFadeOutVilSceneReq instead of always fading.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        // フェードインスキップ.
        m_MapDisp2D.SetDisp( true );

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;

                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }
                m_HubTouch = false;
            }
            break;

        // 選択受付.
        case 1:

            m_HubTouch = false;

            if ( ComDrama.IsDramaSleep() == true ) {

                m_HubTouch = true;

                if ( HubController.Instance.IsReserve() == true ) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
            }
            break;

        // 終了.
        case 2:

            if ( ComDrama.IsDramaPlayEnd() == true ) {
                ComDrama.DramaReset();

                // 次のシーンへ.
                NextVilSceneReq = VillageHubConv.ConvHubToVil( HubController.Instance.SelectMenu );
                HubController.Instance.ResetSelect();

                m_StepTutoReq = eStep.EXIT;
                // The override of IsFadeOutVilSceneReq skips the fade for HOME, MAP_DEVELOP,
                // MAP_CONSTRUCT and the SNS scenes.
                m_ExitFadeOut = IsFadeOutVilSceneReq();

                is_play = false;
            }
            break;
        }

        return is_play;
    }


    // ハブチュートリアル HUB_FRIEND.
    private bool ContTuto301() {

        // Waits until the hub selection is exactly SOLO, and then lets the drama finish. No scene
        // change is requested here.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        m_HubTouch = false;

        // フェードインスキップ.
        m_MapDisp2D.SetDisp( true );

        // 2D map touches are blocked for the whole script, so only the hub can answer the prompt.
        m_MapDisp2D.ForbidTouch = true;

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }
            }
            break;

        case 1:

            if ( ComDrama.IsDramaSleep() == true ) {

                m_HubTouch = true;

                // Any other selection is ignored and the script stays on step 1. The SOLO
                // selection is kept, not reset.
                if ( HubController.Instance.SelectMenu == eHubMenuType.SOLO ) {

                    //ハブリセットしない

                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
            }
            break;

        // チュートリアル終了.
        case 2:
            if ( ComDrama.IsDramaPlayEnd() == true ) {
                ComDrama.DramaReset();
                is_play = false;
            }
            break;
        }

        return is_play;
    }


    // ハブチュートリアル HUB_MAP.（ギルドへ）
    private bool ContTuto302() {

        // Plays the drama and opens the hub. Once the drama ends, it resets the hub selection on
        // the next call and finishes. No scene change is requested.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        m_HubTouch = false;

        // フェードインスキップ.
        m_MapDisp2D.SetDisp( true );

        m_MapDisp2D.ForbidTouch = true;

        switch( m_TutoStep ) {

        // ドラマ.
        // ギルドへ
        case 0:
            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }
            }
            break;

        case 1:
            if ( ComDrama.IsDramaPlayEnd() == true ) {
                ComDrama.DramaReset();

                m_TutoStep++;
            }
            break;

        // チュートリアル終了.
        case 2:
            // ハブリセット.
            HubController.Instance.ResetSelect();

            is_play = false;
            break;
        }

        return is_play;
    }



    // スタミナ獲得施設建設(360)後.
    private bool ContTuto350() {
        // Only plays the drama text. Map input and the hub are left as they are.
        return ContTutoTalkOnlyDrama();
    }

    // 建築終了し、兵器工廠へ向かうまで.
    private bool ContTuto360() {

        // Takes the player through building. Step 1 sends the hub pick to FAC_BUILD. Steps 2 to 4
        // follow the build screen while the construct hub button stays disabled. Step 5 waits for
        // the drama to end.
        bool is_play = true;

        m_TutoPlay = is_play;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        // The sub cursor is hidden on every call, so it never shows during this script.
        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

        switch ( m_TutoStep ) {

            // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }

                m_HubTouch = false;
                // Both device selection coordinates are set to -1 so that an earlier map selection
                // is not carried into the build scene.
                VillageMapInput.SelDevPosX = VillageMapInput.SelDevPosY = -1;
            }
            break;

            // ---------------------------------
            // BUILD SCENE.
            // ---------------------------------

            // Hub選択受付.
        case 1:

            // 入力不可.
            m_Main.MapModel.ForbidInput = true;

            if ( ComDrama.IsDramaSleep() == true ) {

                m_HubTouch = true;

                if ( HubController.Instance.IsReserve() == true ) {
                    // The scene is set directly to FAC_BUILD, whatever hub menu was reserved.
                    // ContNextVilSceneChange is called right away so the exit begins on this call.
                    NextVilSceneReq = VillageMain.eVilScene.FAC_BUILD;
                    m_ExitFadeOut = IsFadeOutVilSceneReq();
                    
                    // その他
                    ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );

                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                    ContNextVilSceneChange();
                }
            }
            break;

            // 建築画面:スクロールリストが開くまで待つ.
            case 2:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );
                ComTutorial.SetButLimit( ComTutorial.eButLimit.BTN_CLOSE, ComTutorial.eLimitType.INPUT_OFF );
                if ( ComDrama.IsDramaSleep() == true && m_Main.FacBuildMain.IsOpenFaciList) {
                    // The facility list scroll is frozen while the player is told what to build.
                    // Step 5 turns scrolling back on.
                    m_Main.FacBuildMain.FaciListScrollMoveEnable = false;
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
                break;

            // 建築画面:建物建築.
            case 3:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );
                ComTutorial.SetButLimit( ComTutorial.eButLimit.BTN_CLOSE, ComTutorial.eLimitType.INPUT_OFF );
                // Moves on once the village has left FAC_BUILD, which means the build choice was
                // made.
                if ( ComDrama.IsDramaSleep() == true && m_Main.VilScene != VillageMain.eVilScene.FAC_BUILD) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }

                break;

                // 建物移動画面へ
            case 4:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );
                // Moves on when the current scene is anything other than FAC_BUILD_MOVE, and wakes
                // the drama for the next line.
                if ( ComDrama.IsDramaSleep() == true && m_Main.VilScene != VillageMain.eVilScene.FAC_BUILD_MOVE) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
                break;


                // 終了.
            case 5:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );

                if ( ComDrama.IsDramaPlayEnd() == true ) {
                    ComDrama.DramaReset();
                    // スクロールロック解除
                    m_Main.FacBuildMain.FaciListScrollMoveEnable = true;
                    is_play = false;
                }
                break;
        }

        return is_play;
    }

    // 建築終了チュートリアル.
    private bool ContTuto365() {

        // Points at the facility in construction slot 0 and waits for the player to tap it. It
        // then waits until that kind has no build status left before it ends.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;
        // Map movement is also locked, on top of input and zoom, so the camera stays fixed on the
        // facility the script points at.
        m_Main.MapModel.ForbidMove = true;

        // HUB表示.
        m_HubDisp = true;

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }

                // 建築中でない場合は終了.
                if ( m_ConstData[ 0 ].FacId == -1 ) {
                    m_TutoStep = 3;
                }
            }
            break;

        // 建築中演出.
        case 1:

            // Construction is updated while waiting, so CompAccessFg can become true during this
            // step.
            ContConstUpdate();

            if ( m_ConstData[ 0 ].CompAccessFg == true ) {
                if ( ComDrama.IsDramaSleep() == true ) {
                    int px = 0;
                    int py = 0;

                    // The facility's map chip gives its world position. It is raised by 0.5 on y
                    // and moved toward the middle of a multi-chip footprint. For example, a 3×3
                    // building moves x by +1.0 and z by -1.0. The point is then turned into screen
                    // coordinates for the drama's pointer.
                    eBuildType type = VillageDefine.ConvBuildKindToBuildType( m_ConstData[ 0 ].BuildKind );
                    m_MapData.GetBuildTypePos( type, ref px, ref py );

                    float pos_x = m_Main.MapModel.Chip[ py, px ].Pos1.x;
                    float pos_y = m_Main.MapModel.Chip[ py, px ].Pos1.y + 0.5f;
                    float pos_z = m_Main.MapModel.Chip[ py, px ].Pos1.z;

                    if ( m_Main.MapModel.Chip[ py, px ].SizeX >= 2 ) pos_x += 0.5f * ( m_Main.MapModel.Chip[ py, px ].SizeX-1 );
                    if ( m_Main.MapModel.Chip[ py, px ].SizeY >= 2 ) pos_z -= 0.5f * ( m_Main.MapModel.Chip[ py, px ].SizeY-1 );

                    m_MapDisp2D.ConvWorldPosToScreenPos( out px, out py, pos_x, pos_y, pos_z );

                    DramaVariable drama_variable = ComDrama.GetDramaVariable();
                    drama_variable.ComPosX = px;
                    drama_variable.ComPosY = py;

                    // The kind is stored so step 2 can check the tapped group against it and step
                    // 3 can wait on it.
                    m_TutoKind = m_ConstData[ 0 ].BuildKind;

                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
            }
            break;

        // クリックまで待つ.
        case 2:

            // Input is opened only in this step, so the player can tap the map. The tap is handled
            // by ContMainInputUpdate.
            m_Main.MapModel.ForbidInput = false;

            if ( ComDrama.IsDramaSleep() == true ) {

                ContMainInputUpdate();

                if ( VillageMapInput.SelGroupNo >= 0 ) {
                    // Only a group of the stored kind counts. Taps on other groups are read but do
                    // not move the step on.
                    if ( m_Main.GetGroup( VillageMapInput.SelGroupNo ).BuildKind == m_TutoKind ) {
                        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );
                        ContNextVilSceneChange();
                        ComDrama.DramaWakeup();
                        m_TutoStep++;
                    }
                }
            }
            break;

        // 終了.
        case 3:
            m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

            ContConstUpdate();

            // 建築中でなくなるまで待つ.
            if ( GetBuildStat( m_TutoKind ) == VillageMapConst.eStat.NONE ) {
                if ( ComDrama.IsDramaPlayEnd() == true ) {
                    ComDrama.DramaReset();

                    is_play = false;
                }
            }
            break;
        }

        return is_play;
    }

    // 建築完了後ハブチュートリアル.
    private bool ContTuto365_2() {

        // Works like ContTuto365 but targets the 2x2 inn. It finds the inn's slot through
        // GetBuildIndex instead of using slot 0.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;
        m_Main.MapModel.ForbidMove = true;

        // HUB表示.
        m_HubDisp = true;

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }

                // 建築中でない場合は終了.
                if ( GetBuildStat( eBuildKind.FAC_INN_2x2 ) == VillageMapConst.eStat.NONE ) {
                    m_TutoStep = 3;
                }
            }
            break;

        // 建築中演出.
        case 1:

            ContConstUpdate();

            int index = GetBuildIndex( eBuildKind.FAC_INN_2x2 );
            // Step 1 waits while GetBuildIndex returns -1, which means no slot holds the inn. The
            // m_ConstData lookup is guarded by this check.
            if ( index != -1 ) {
                if ( m_ConstData[ index ].CompAccessFg == true ) {
                    if ( ComDrama.IsDramaSleep() == true ) {
                        int px = 0;
                        int py = 0;

                        eBuildType type = VillageDefine.ConvBuildKindToBuildType( m_ConstData[ index ].BuildKind );
                        m_MapData.GetBuildTypePos( type, ref px, ref py );

                        float pos_x = m_Main.MapModel.Chip[ py, px ].Pos1.x;
                        float pos_y = m_Main.MapModel.Chip[ py, px ].Pos1.y + 0.5f;
                        float pos_z = m_Main.MapModel.Chip[ py, px ].Pos1.z;

                        if ( m_Main.MapModel.Chip[ py, px ].SizeX >= 2 ) pos_x += 0.5f * ( m_Main.MapModel.Chip[ py, px ].SizeX-1 );
                        if ( m_Main.MapModel.Chip[ py, px ].SizeY >= 2 ) pos_z -= 0.5f * ( m_Main.MapModel.Chip[ py, px ].SizeY-1 );

                        m_MapDisp2D.ConvWorldPosToScreenPos( out px, out py, pos_x, pos_y, pos_z );

                        DramaVariable drama_variable = ComDrama.GetDramaVariable();
                        drama_variable.ComPosX = px;
                        drama_variable.ComPosY = py;

                        m_TutoKind = m_ConstData[ index ].BuildKind;

                        ComDrama.DramaWakeup();
                        m_TutoStep++;
                    }
                }
            }
            break;

        // クリックまで待つ.
        case 2:

            m_Main.MapModel.ForbidInput = false;

            if ( ComDrama.IsDramaSleep() == true ) {

                ContMainInputUpdate();

                if ( VillageMapInput.SelGroupNo >= 0 ) {
                    if ( m_Main.GetGroup( VillageMapInput.SelGroupNo ).BuildKind == m_TutoKind ) {
                        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );
                        ContNextVilSceneChange();
                        ComDrama.DramaWakeup();
                        m_TutoStep++;
                    }
                }
            }
            break;

        // 終了.
        case 3:
            m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

            ContConstUpdate();

            // 建築中でなくなるまで待つ.
            if ( GetBuildStat( m_TutoKind ) == VillageMapConst.eStat.NONE ) {
                if ( ComDrama.IsDramaPlayEnd() == true ) {
                    ComDrama.DramaReset();

                    is_play = false;
                }
            }
            break;
        }

        return is_play;
    }

    private bool ContTuto370() {
        // While the talk is running, the 2D map is kept visible. Once it ends, ContTutoUpdateInner
        // resets the tutorial state.
        bool is_play = ContTutoTalkOnlyDrama();
        if ( is_play == true ) {
            // マップ出す
            m_MapMain.MapDisp2D.SetDisp( true );

        }
        return is_play;
    }

    // 立て続けににクエスト？食材の話がされるので、食材獲得施設へ誘導
    private bool ContTuto380() {

        // Plays the drama, waits for any hub reservation while the drama sleeps, and after the
        // drama ends requests EXIT through ContNextVilSceneChange. Unlike ContTuto090, this script
        // does not set NextVilSceneReq itself.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット&オープン.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }
                m_HubTouch = false;

            }
            break;

        case 1:
            if ( ComDrama.IsDramaSleep() == true ) {
                
                m_HubTouch = true;
                if ( HubController.Instance.IsReserve() == true ) {
                    // 食材獲得施設へ
                    m_TutoStep++;
                    ComDrama.DramaWakeup();
                }
            }
            break;

        // 終了.
        case 2:

            if ( ComDrama.IsDramaPlayEnd() == true ) {
                ComDrama.DramaReset();

                // 次のシーンへ.
                // 開発状況確認へ
                m_StepTutoReq = eStep.EXIT;
                ContNextVilSceneChange();

                is_play = false;
            }

            break;
        }

        return is_play;

    }

    // 開発誘導チュートリアル
    private bool ContTuto390() {

        // Has no steps and returns true on every call. Each call hides the map display and the
        // hub, requests MAP_DEVELOP with a fade-out, and asks ContNextVilSceneChange to begin the
        // exit.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;
        m_MapDisp2D.ForbidTouch = true;

        m_MapMain.MapDisp2D.SetDisp( false );
        // HUB表示.
        m_HubDisp = false;

        NextVilSceneReq = VillageMain.eVilScene.MAP_DEVELOP;

        m_StepTutoReq = eStep.EXIT;
        m_ExitFadeOut = true;

        ContNextVilSceneChange();

        return is_play;
    }

    // ギルドの話と、ワイヤードチャレンジャー戦許可のリクエスト
    private bool ContTuto400() {

        // When the talk finishes, VillageMapContTutoParam.m_Play_390 is cleared. Nothing is
        // changed while the talk is still running.
        bool is_play = ContTutoTalkOnlyDrama();
        if ( is_play == false ) {
            // ワイヤードチャレンジャー戦可能状態へ
            VillageMapContTutoParam.m_Play_390 = false;
        }

        return is_play;
    }

    // レイドボス獲得施設の話（建物無しドラマ）
    private bool ContTuto470() {
        return ContTutoTalkOnlyDrama();
    }

    // 建築へ誘導チュートリアル
    private bool ContTuto480() {

        // Has the same build-guide steps as ContTuto360, except that the facility list scroll is
        // never locked or unlocked.
        bool is_play = true;

        m_TutoPlay = is_play;
        m_Main.MapModel.ForbidZoom = true;

        // HUB表示.
        m_HubDisp = true;

        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

        switch ( m_TutoStep ) {

            // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }

                m_HubTouch = false;
                VillageMapInput.SelDevPosX = VillageMapInput.SelDevPosY = -1;
            }
            break;

            // ---------------------------------
            // BUILD SCENE.
            // ---------------------------------

            // Hub選択受付.
        case 1:

            // 入力不可.
            m_Main.MapModel.ForbidInput = true;

            if ( ComDrama.IsDramaSleep() == true ) {

                m_HubTouch = true;

                if ( HubController.Instance.IsReserve() == true ) {
                    NextVilSceneReq = VillageMain.eVilScene.FAC_BUILD;
                    m_ExitFadeOut = IsFadeOutVilSceneReq();
                    
                    // その他
                    ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );

                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                    ContNextVilSceneChange();
                }
            }
            break;

            // 建築画面:スクロールリストが開くまで待つ.
            case 2:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );
                ComTutorial.SetButLimit( ComTutorial.eButLimit.BTN_CLOSE, ComTutorial.eLimitType.INPUT_OFF );
                if ( ComDrama.IsDramaSleep() == true && m_Main.FacBuildMain.IsOpenFaciList) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
                break;

            // 建築画面:建物建築.
            case 3:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );
                ComTutorial.SetButLimit( ComTutorial.eButLimit.BTN_CLOSE, ComTutorial.eLimitType.INPUT_OFF );
                if ( ComDrama.IsDramaSleep() == true && m_Main.VilScene != VillageMain.eVilScene.FAC_BUILD) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }

                break;

                // 建物移動画面へ
            case 4:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );
                if ( ComDrama.IsDramaSleep() == true && m_Main.VilScene != VillageMain.eVilScene.FAC_BUILD_MOVE) {
                    ComDrama.DramaWakeup();
                    m_TutoStep++;
                }
                break;


                // 終了.
            case 5:
                ComTutorial.SetButLimit( ComTutorial.eButLimit.HUB_CONSTRUCT, ComTutorial.eLimitType.INPUT_OFF );

                if ( ComDrama.IsDramaPlayEnd() == true ) {
                    ComDrama.DramaReset();
                    is_play = false;
                }
                break;

        }

        return is_play;
    }

    // 宿屋の話、クエストできたねという話
    private bool ContTuto490() {
        return ContTutoTalkOnlyDrama();
    }

    // 宿屋へ誘導チュートリアル
    private bool ContTuto500() {
        // The inn is the one facility entered with set_arrow true. Step 1 then places the drama
        // pointer on the inn before touch input is taken.
        return ContEnterFacility( eBuildKind.FAC_INN_2x2, VillageMain.eVilScene.FAC_INN, true );
    }

    // どうしましょう、からのクエストの話
    private bool ContTuto730() {

        // Plays the drama and waits for it to end. It then keeps calling
        // ComTutorial.ContAccessSetTutoClear(28) until that call returns true, and only then
        // finishes.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;
        m_MapDisp2D.ForbidTouch = true;

        m_MapMain.MapDisp2D.SetDisp( true );
        // HUB表示.
        m_HubDisp = true;


        switch( m_TutoStep ) {

        // ドラマ.
        case 0:

            if ( PlayTutoDrama() == true ) {
                
                // ハブリセット.
                HubController.Instance.ResetSelect();
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( false );
                }
                m_HubTouch = false;

                // The step is set directly instead of incremented. Any later call in step 0 still
                // lands on step 1.
                m_TutoStep = 1;
            }
            break;

        case 1:

            if ( ComDrama.IsDramaPlayEnd() == true ) {
                ComDrama.DramaReset();
                // クエストウィンドウが出ているはずなので何もしない
                m_TutoStep = 2;
            }
            break;

        // 終了.
        case 2:
            // The script stays in step 2 until the clear call reports success, so one result of
            // false only delays the end.
            if(ComTutorial.ContAccessSetTutoClear(28))
            {
                // クエストウィンドウが出ているので何もしない
                m_TutoStep = 3;
                is_play = false;
            }
            break;
        }

        return is_play;

    }


    // 施設へ入る共通処理
    private bool ContEnterFacility( eBuildKind kind, VillageMain.eVilScene scene, bool set_arrow = false ) {

        // Shared script for walking into a facility of the given kind. Step numbers from 3 to 29
        // and from 32 to 59 have no case and fall to default, which adds one per call. This gives
        // a wait of 27 calls before touch is taken at step 30 and 28 calls before the final step
        // 60.
        bool is_play = true;

        m_TutoPlay = is_play;

        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;
        m_Main.MapModel.ForbidMove = true;
        // Input, zoom, movement and long presses are all locked first. Step 30 opens input again
        // only for the tap on the facility.
        m_Main.MapModel.ForbidLong = true;

        // HUB非表示.
        m_HubDisp = false;

        // マップ非表示.
        m_MapMain.MapDisp2D.SetDisp( false );

        m_TutoKind = kind;

        switch( m_TutoStep ) {

        // ドラマ.
        case 0:
            // Passing from step 0 to 2 skips the arrow setup in step 1 when set_arrow is false.
            if ( PlayTutoDrama() == true ) {
                m_TutoStep++;

                // 矢印表示しない場合はスキップ.
                if ( set_arrow == false ) {
                    m_TutoStep++;
                }

                // ハブリセット.
                HubController.Instance.ResetSelect();

                // カメラ起動距離補正.
                ComUser.VillageCameraDis = 300;
                m_Main.MapModel.MapCamera.ChangeMapMode( m_Main.MapModel.GetMapMode() );
                m_Main.MapModel.SetCursorOffOnce();
            }
            break;

        // ドラマ画面が消えるまで待つ.
        case 1:
            if ( ComDrama.IsDramaSleep() == true ) {

                int px = 0;
                int py = 0;

                // Uses the same chip-center and screen-conversion method as ContTuto365, for the
                // requested kind. The pointer position is then handed to the drama.
                eBuildType type = VillageDefine.ConvBuildKindToBuildType( kind );
                m_MapData.GetBuildTypePos( type, ref px, ref py );

                float pos_x = m_Main.MapModel.Chip[ py, px ].Pos1.x;
                float pos_y = m_Main.MapModel.Chip[ py, px ].Pos1.y + 0.5f;
                float pos_z = m_Main.MapModel.Chip[ py, px ].Pos1.z;

                if ( m_Main.MapModel.Chip[ py, px ].SizeX >= 2 ) pos_x += 0.5f * ( m_Main.MapModel.Chip[ py, px ].SizeX-1 );
                if ( m_Main.MapModel.Chip[ py, px ].SizeY >= 2 ) pos_z -= 0.5f * ( m_Main.MapModel.Chip[ py, px ].SizeY-1 );
                m_MapDisp2D.ConvWorldPosToScreenPos( out px, out py, pos_x, pos_y, pos_z );

                DramaVariable drama_variable = ComDrama.GetDramaVariable();
                drama_variable.ComPosX = px;
                drama_variable.ComPosY = py;

                ComDrama.DramaWakeup();
                m_TutoStep++;
            }
            break;

        // ドラマ画面出るまで待つ.
        case 2:
            if ( ComDrama.IsDramaSleep() == true ) {
                m_TutoStep++;
            }
            break;

        // タッチ受付.
        case 30:

            m_Main.MapModel.ForbidInput = false;

            // Taps are read only when not in background mode. In background mode the script waits
            // at step 30.
            if ( m_BackGround == false ) {

                ContMainInputUpdate();

                if ( VillageMapInput.SelGroupNo >= 0 ) {
                    // A tap on the right kind starts the scene change at once and wakes the drama.
                    // The cursor is hidden so it does not stay on the facility.
                    if ( m_Main.GetGroup( VillageMapInput.SelGroupNo ).BuildKind == kind ) {
                        ContNextVilSceneChange();
                        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );
                        ComDrama.DramaWakeup();
                        m_TutoStep++;
                    }
                }
            }
            break;

        // ずっと... .
        case 31:
            m_Main.MapModel.ForbidInput = true;
            m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

            // すぐ遷移したい時は待たない　待つと次が処理されないので.. 
            if ( m_StepReq == eStep.EXIT )
            {
                ExitWait();
                if ( m_StepReq == eStep.INIT )
                {
                    m_TutoStep ++;
                }
            }else
            {
                m_TutoStep++;
            }

            // オリジナル起動時、ヘッダテキスト復帰.
            if ( m_ResetText == true ) {
                m_MapDisp2D.ResetHeaderText();
                m_ResetText = false;
            }
            break;

        // 忙しい.
        case 60:
             m_Main.MapModel.ForbidInput = true;
            m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );
            
            // The script ends only when the drama sleeps and the requested village scene equals
            // the target scene given by the caller. Until then it stays at step 60.
            if ( ComDrama.IsDramaSleep() == true ) {

                // 宿屋チュートリアルの場合はタッチ受付.
                m_Main.FacOtherMain.Disp2DMapMenu.SetTouchEnable( true );

                if ( m_Main.VilSceneReq == scene ) {
                    ComDrama.DramaReset();
                    is_play = false;
                }
            }
            break;


        default:
            m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );

            m_Main.FacOtherMain.Disp2DMapMenu.SetTouchEnable( false );
            m_TutoStep++;
            break;
        }


        return is_play;
    }

    public override void ContChangeScene() {

        // The home controller gets the scene change before the base class does.
        m_HomeMain.ContChangeScene();

        base.ContChangeScene();
    }

    public override void ContMain() {

        // A new request takes effect at the start of the call, and the frame counter starts again
        // from -1. After the following add it reads 0.
        if ( m_Step != m_StepReq ) {
            m_Step = m_StepReq;
            m_CntStep = -1;
        }

        Utility.AddCount( ref m_CntStep, 1 );

        // チュートリアル中の更新処理の一元化.
        ContTutoButtonLimit();

        // Jump-wait requests and tutorial button limits are processed on every call, whatever the
        // step.
        ComDisp2DJumpSceneRequest.JumpWaitRequest();

        switch( m_Step ) {

        case eStep.INIT:    InitStart();    break;

        case eStep.HOME:    HomeMain();         break;

        case eStep.MAIN:    MainLoop();     break;

        case eStep.TUTO:    ContTutoUpdate();   break;

        case eStep.EXIT:    ExitWait();     break;
        }

        // The 2D map display is updated after the step body, so flags set by the step show in the
        // same call.
        m_MapDisp2D.ContMain( true );

        // 特別遷移起動時、ヘッダテキスト復帰.
        if ( m_ResetText == true ) {
            m_MapDisp2D.ResetHeaderText();
            m_ResetText = false;
        }
    }

    public override void ContGuiMain() {
    }

    private void InitStart() {

        // The default next scene is MAP. A pending initial scene request replaces it once and is
        // then cleared, and in that case the hub is not opened automatically.
        NextVilSceneReq = VillageMain.eVilScene.MAP;
        m_InitOpenHub = true;

        // 初期表示リクエスト.
        if ( InitVilSceneReq != VillageMain.eVilScene.NONE ) {
            NextVilSceneReq = InitVilSceneReq;
            InitVilSceneReq = VillageMain.eVilScene.NONE;

            // Mapでは即HUB開くので.
            m_InitOpenHub = false;
        }

        // MAPモードから来た場合はタッチ座標を初期化しない.
        if ( m_ModeChanged == false && 
             VillageMapInput.TouchState == VillageMapInput.eTouchState.PRESS ) {

            m_InitOpenHub = false;
        
        // ランダム爆弾ドラ演出.
        }else if ( m_MapDisp2D.IsDispBombDra == true ||
                   m_MapDisp2D.IsDispMagicStoneReq == true ||
                   m_MapDisp2D.IsDispInfoUserReq == true ) {

            m_InitOpenHub = false;

            // Hub起動防止.
            m_DispWindow = true;

        }

        VillageMapInput.Initialize();

        // マップに切り替え.
        m_MapDisp2D.ChangeMapMode( VillageDefine.eMapMode.CONSTRUCT );
        m_MapDisp2D.ForbidTouch = true;

        // Decided before the map mode is forced below. It compares VilSceneOld and m_ModeChanged
        // against the list in FromCameraResetScene.
        m_HomeMain.CameraReset = FromCameraResetScene();

        // 表示オブジェクト整理.
        m_Main.MapMain.ForceSetMapMode( VillageDefine.eMapMode.CONSTRUCT );
        m_Main.SetModelDisp( true );
        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.MAIN, false );
        m_Main.MapModel.SetCursorModelVisible( VillageMapModelResource.eCursorType.SUB, false );
        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // 所持金変化、開発可否チェック.
        if ( m_MoneyPrev != ComUser.MoneyRest ) {
            m_MapMain.ChkDevelopEnableAll();
        }
        m_MoneyPrev = ComUser.MoneyRest;

        // アイテム変化、開発系可否チェック.
        if ( m_MaterialPrev != ComUser.MaterialRest ) {
            VillageMapCheck.Instance.ChkBuildEnable();
            VillageMapCheck.Instance.UpdateFacLvupEnable();
        }
        m_MaterialPrev = ComUser.MaterialRest;

        // Input type, fade, mode-change, background and alert flags are cleared so nothing from
        // the previous scene carries over.
        m_SubInputType = eSubInput.NONE;
        m_ExitFadeOut = false;
        m_ModeChange = false;
        m_BackGround = false;
        m_DispAlart = false;

        // A home request takes priority over tutorial and MAIN. Tutorial start is checked only
        // when home was not requested.
        if ( m_HomeReq == true ) {

            m_HomeReq = false;
            m_StepReq = eStep.HOME;

        }else {

            // チュートリアル起動判定チェック.
            if ( m_TutoPlay == false ) {
                m_TutoPlay = ContTutoStartCheck();
            }

            if ( m_HomeMain.CameraReset == true ) {
                ComUser.VillageCameraDis = 300;
                m_Main.MapModel.RequestSetupCameraLimit();
            }

            if ( m_TutoPlay == false ) {
                m_StepReq = eStep.MAIN;
            }else {
                // When a tutorial will run, PopNews.m_Pop is cleared before the step switches to
                // TUTO.
                PopNews.m_Pop = false;
                m_StepReq = eStep.TUTO;
            }
        }

        // 予約分解除.
        VillageMapCheck.Instance.ClearDevEnableList();

        // 遷移毎に不要アセットバンドルをチェック.
        DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false );

        // Cleared last, because FromCameraResetScene and the touch check above still read it
        // earlier in this call.
        m_ModeChanged = false;
    }

    private void ExitWait() {
        
        // Order of waits: the fade-out, the develop-mode map switch, the full hub close, or the
        // sub-menu close. Only the first that applies is used. Each one starts on the call where
        // m_CntStep is 0 and returns early until it completes.
        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;

        // フェードアウト.
        if ( m_ExitFadeOut == true ) {

            if ( m_CntStep == 0 ) {
                Fader.StartFadeOut();
                
                // 次のシーン事前ロード開始.
                m_Main.PreLoadRequest( NextVilSceneReq );
                
                // The hub is closed right away unless the next scene is HOME.
                if ( NextVilSceneReq != VillageMain.eVilScene.HOME ) {
                    HubController.Instance.Close( false );
                }
            }

            if ( Fader.ChkFadeOut() == false ) {
                return;
            }
    
        // 開発スイッチ演出.
        }else if ( m_ModeChange == true || NextVilSceneReq == VillageMain.eVilScene.MAP_DEVELOP ) {
            
            // The switch animation is skipped when ForceModeChange was asked for no switch.
            if ( m_NoSiwtchChange == false ) {
                if ( m_CntStep == 0 ) {
                    m_MapDisp2D.SwitchStart( VillageDefine.eMapMode.DEVELOPMENT );
                    ComSound.SetWindowClose();
                }
                if ( m_MapDisp2D.IsSwitchWait() == false ) {
                    return;
                }
            }

        }else if ( m_HubDisp == true && IsCloseHubVilSceneReq() == true )  {

            if ( m_CntStep == 0 ) {
                HubController.Instance.Close( true );
            }

            if ( HubController.Instance.IsCloseComplete() == false ) {
                return;
            }

        }else if ( m_HubDisp == true )  {

            if ( m_CntStep == 0 ) {
                HubController.Instance.CloseSubMenu( true );
            }
            
            if ( HubController.Instance.IsCloseCompleteSubMenu() == false ) {
                return;
            }
        }


        // オリジナル更新停止直後は待つ.
        if ( m_Main.SetOrgModelReadStop() == false ) {
            return;
        }
    

        // スイッチの時はヘッダテキストを起動直後に戻す.
        if ( IsResetTextVilSceneReq() ) {
            m_ResetText = true;
        }

        // 陣形は編集用データを参照するのでオリジナルの読み込みを止めてから.
        if ( NextVilSceneReq == VillageMain.eVilScene.ORGANIZE_VIEW ) {
            OrganizeMainView.SetInitParam( null, null, -1 );
        }

        // MAPスイッチにも使用.
        m_MapMain.MapModeChangeReq = m_ModeChange || IsModeChangeVilSceneReq();
        
        if ( m_ModeChange == true ) {
            NextVilSceneReq = VillageMain.eVilScene.MAP;
        }

        if ( m_MapMain.MapModeChangeReq == true ) {
            ComUser.VillageCameraDis = 100;
        }

        // The scene is handed to VillageMain. The step then goes back to INIT with the frame
        // counter at -1, and money and material are recorded so the next InitStart sees no change.
        m_Main.SetVilSceneReq( NextVilSceneReq );

        m_CntStep = -1;
        m_Step = m_StepReq = eStep.INIT;
        m_ExitFadeOut = false;
        m_ModeChange = false;
        m_HomeReq = false;
        m_NoSiwtchChange = false;
        m_MoneyPrev = ComUser.MoneyRest;
        m_MaterialPrev = ComUser.MaterialRest;
    }

    private void HomeMain() {

        // Keeps the home controller running. Once it reports exit, the step goes to TUTO if a
        // tutorial is playing, and to MAIN otherwise. When ToLoad is set, the flag is cleared and
        // the step stays HOME.
        m_HomeMain.ContMain();

        if ( m_HomeMain.IsExit == true ) {

            if ( m_TutoPlay == false ) {
                
                if ( m_HomeMain.ToLoad == true ) {

                    m_HomeMain.ToLoad = false;

                }else {
                    m_StepReq = eStep.MAIN;
                }
            }else {
                m_StepReq = eStep.TUTO;
            }

        }else if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ){
            ComDisp2DJumpSceneRequest.ErrorPage_ContMain();
        }
    }

    private void MainLoop() {

        // Android戻るキー無効設定、エラー対策として毎フレームリセットしておく.
        // ( デバッグ機能中とfadeout中に設定可能にしてしまうと「戻る」が無条件に出来なくなる ).
        m_AndroidFinishEnable = false;


        // 通常プレイ中に新規でチュートリアルが起動するチェックがあるので.
        if ( ContTutoStartCheck() == true ) {
            m_StepReq = eStep.TUTO;
            return;
        }

        // オリジナル起動時、フェードイン待つ,スイッチ中.
        if ( m_CntStep == 0 ) {

            // On the first call only, a pending map switch is finished or a fade-in is started,
            // and the hub is opened if InitStart asked for it.
            m_HubDisp = true;

            // フェードインスキップの場合はスルー.
            if ( InitNoFadeIn == false ) {
                
                if ( m_MapDisp2D.IsSwitchWait() == true ) {
                    m_MapDisp2D.SwitchWaitFinish();

                } else if ( Fader.ChkFadeOut() == true ) {

                    // フェードスタート時にタッチを落とす.
                    Fader.StartFadeIn();
                }
            }

            // 即Hub起動.
            if ( m_InitOpenHub == true ) {
                if ( HubController.Instance.IsOpen() == false ) {
                    HubController.Instance.Open( true );
                }
            }
        }

        // フェードイン中はここで抜ける.
        if ( InitNoFadeIn == false && ( Fader.ChkFadeIn() == false && m_MapDisp2D.IsSwitching() == false ) ) {
            m_Main.MapModel.SetCursorOffOnce();
            return;
        } 

        InitNoFadeIn = false;


        // 初期化.
        m_HubDisp  = true;
        m_HubTouch = true;

        
        // ダイアログ表示中.
        // Hub起動防止.
        if ( m_ChkWindow == true ) {

            if ( ComAlart.ChkWindowDisp() == true ) {
                m_HubDisp = false;

            }else {
                m_ChkWindow = false;
            }


        }else if ( m_MapDisp2D.IsDispBombDra == true ||
                   m_MapDisp2D.IsDispMagicStone == true ||
                   m_MapDisp2D.IsDispInfoUser == true ) {

            // Hub非表示.
            m_HubDisp = false;

    
        // ランダム爆弾ドラ演出で開発画面に戻るのを待って開く.
        }else if ( m_DispWindow == true ) {
            
            // After a special display that asked for develop mode, the mode is changed with the
            // switch animation.
            if ( m_MapDisp2D.IsBombDraToDevelop == true ) {
                ForceModeChange( false );
            }
            m_DispWindow = false;
            m_InitOpenHub = true;
            m_CntStep = -1;


        // ショップ画面.
        }else if ( ComUpdate.Instance.Shop.ChkShopOpen() == true ||
                   ComUpdate.Instance.Shop.IsDisp == true ) {

            HubController.Instance.CloseSubMenu( false );

        }else if ( m_WebConf == true ) {

            m_HubTouch = false;

            // The answer is read once the confirmation window has closed. The browser opens only
            // on Yes, and the address is cleared whatever the answer.
            if ( ComAlart.ChkWindowDisp() == false ) {
                if ( ComAlart.GetInputButton() == ComAlart.ANSWER_YES ) {
                    ComUpdate.Instance.SetOpenBrowser( m_WebAddress );
                }

                m_WebConf = false;
                m_WebAddress = string.Empty;
            }

        }else if( m_DispAlart == true ){
            m_HubTouch = false;

            if ( ComAlart.ChkWindowDisp() == false ) {
                if ( ComAlart.GetInputButton() == ComAlart.ANSWER_YES ) {
                    // A Yes only sets NextVilSceneReq to TITLE. ContNextVilSceneChange then starts
                    // the exit later in this same call.
                    NextVilSceneReq = VillageMain.eVilScene.TITLE;
                }
                m_DispAlart = false;
            }


        // BackKey完了画面待機中
        }else if ( ComUpdate.Instance.AndBackKeyFg ) {

            m_HubTouch = false;
            

        // Android戻るボタンによる終了有効設定..
        }else {

            // Android back-key exit is allowed only in this branch, where no dialog, shop or web
            // prompt is active.
            m_AndroidFinishEnable = true;

            // ダイアログ表示中はHub入力off.
            if ( ComAlart.ChkWindowDisp() == true || ComAlart.ChkWindowDispSub() == true ) {
                m_HubTouch = false;
            }
        }


        // 所持金変化、開発可否チェック.
        if ( m_MoneyPrev != ComUser.MoneyRest ) {
            m_MoneyPrev = ComUser.MoneyRest;
            m_MapMain.ChkDevelopEnableAll();
        }

        // アイテム変化、開発可否チェック.
        if ( m_MaterialPrev != ComUser.MaterialRest ) {
            m_MaterialPrev = ComUser.MaterialRest;
            VillageMapCheck.Instance.ChkBuildEnable();
            VillageMapCheck.Instance.UpdateFacLvupEnable();
        }
        

        // The order matters: input is handled, then construction is updated, then scene change is
        // checked, and the Android back check comes last.
        ContMainInputUpdate();
        ContConstUpdate();
        ContNextVilSceneChange();

        // メニューバック次のシーンと被ると駄目なので、下以外に持って行かない事.
        ContAndroidBackFinish();
    }

    // Android戻るキー終了チェック.
    public override void ContAndroidBackFinish() {
        
        // The flag is checked and then cleared, so a back press is honored only on a call where
        // MainLoop set the flag again.
        if ( IsAndroidFinishEnable() == true ) {
            ComUpdate.Instance.ChkAndroidBackKey();
        }

        m_AndroidFinishEnable = false;
    }

    public override void ContMenuBackgroundMain() {
        
        // Background handling runs the same input, construction and scene-change checks. From here
        // until the next InitStart, the code follows the m_BackGround rules.
        m_BackGround = true;

        ContMainInputUpdate();
        ContConstUpdate();
        ContNextVilSceneChange();
    }

    protected override void ContNextVilSceneChange() {

        // Mode change always counts as a change. In the foreground, a change is any
        // NextVilSceneReq other than MAP, a jump request, or a hub pick. In the background, it is
        // any difference from the scene VillageMain has been asked for.
        bool is_change = false;

        if ( m_ModeChange == true ) {
            is_change = true;

        } else if ( m_BackGround == false ) {

            is_change = ( NextVilSceneReq != VillageMain.eVilScene.MAP );

            // DisplayNumberSeenem.
            if ( is_change == false && ComDisp2DJumpSceneRequest.IsRequest() == true ) {
                NextVilSceneReq = ComDisp2DJumpSceneRequest.GetRequestSceneNo();

            // Hub.
            }else if ( is_change == false && HubController.Instance.IsReserve() == true ) {

                // Some hub picks only open a window, a shop or a display, and leave
                // NextVilSceneReq as MAP. The check after the chain then finds no scene change for
                // them.
                if ( HubController.Instance.SelectMenu == eHubMenuType.MAP_CONSTRUCT ) {
                    NextVilSceneReq = VillageMain.eVilScene.FAC_BUILD;

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.STAMINA_ADD ) {

                    ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.ENERGY );

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.OFFICIAL_SITE ) {

                    m_WebConf = true;
                    m_WebAddress = HttpAdrData.GetTeaserSiteCommonUrl();
                    ComAlart.SetNormalSWindowYesNo( 76 );
                    ComSound.PlaySe( ComSound.eSeList.WINDOW_CONFIRM );

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.HELP ) {

                    m_WebConf = true;
                    
                    // PC版と分岐.
                    if ( AppEnv.ChkPc() == true ) {
                        m_WebAddress = HttpAdrData.GetTeaserSiteCommonUrl() + "introduction/gameguide";
                    }else {
                        m_WebAddress = HttpAdrData.GetTeaserSiteCommonUrl() + "client/gameguide/";
                    }

                    ComAlart.SetNormalSWindowYesNo( 76 );
                    ComSound.PlaySe( ComSound.eSeList.WINDOW_CONFIRM );

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.MAGICSTONE ) {
                    m_MapDisp2D.ReqMagicStoneDisp();    
                    HubController.Instance.CloseSubMenu( true );

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.USERINFO_VIEW ) {
                    m_MapDisp2D.ReqInfoUserDisp();
                    HubController.Instance.CloseSubMenu( true );

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.TITLE ) {
                    ComAlart.SetNormalSSWindowYesNo( 1234 );
                    m_DispAlart = true;
                    HubController.Instance.CloseSubMenu( true );

                }else if ( HubController.Instance.SelectMenu == eHubMenuType.LICENSE ) {
                    // The license text is shown in a log window built from common message entry
                    // 77, with header text 78. No scene change comes from it.
                    string[] license_text_list = ComMessage.ConvTextList( ComMessage.eMesData.COMMON, 77 );
                    ComAlartWindow.SetTextLogWindow( license_text_list );
                    ComAlartWindow.SetHeaderText( 78 );
                    ComAlartWindow.SetText( ComAlartWindow.eText.MAIN_TEXT, -1, string.Empty );

                    HubController.Instance.CloseSubMenu( true );


                }else {
                    NextVilSceneReq = VillageHubConv.ConvHubToVil( HubController.Instance.SelectMenu );
                }

                // MAPへの遷移错误对应.
                is_change = NextVilSceneReq != VillageMain.eVilScene.MAP && NextVilSceneReq != VillageMain.eVilScene.MAP_CONSTRUCT;
                
                // ハブリセット.
                HubController.Instance.ResetSelect();
            }

        }else if ( m_BackGround == true ) {

            is_change = ( m_Main.VilSceneReq != NextVilSceneReq );
        }

        if ( is_change == true ) {
            m_ExitFadeOut = IsFadeOutVilSceneReq();

            // ここで起動防止しないとHome.Touchを検知しちゃう.
            m_AndroidFinishEnable = false;

            // When no fade is needed and there is no mode change, the frame counter is set to 0
            // and ExitWait runs in this call. Its first-call setup then happens without a
            // one-frame delay.
            m_StepReq = eStep.EXIT;

            // Map->Map変化時は2回待つので初回は即.
            if ( ( m_ModeChange == false && IsFadeOutVilSceneReq() == false ) == true ) {
                m_CntStep = 0;
                ExitWait();
            }
            
            return;
        }
    }

    protected override void ContMainInputUpdate() {

        base.ContMainInputUpdate();

        // メニューバック経由未対応
        if ( ChkNoTouch() == false && m_BackGround == false ) {
         // ショップ画面.
            if ( ComUpdate.Instance.Shop.ChkShopOpen() == false &&
                 ComUpdate.Instance.Shop.IsDisp == false ) {
                
                if ( VillageMapInput.TouchState == VillageMapInput.eTouchState.BEGIN ) {
                    HubController.Instance.CloseSubMenu( false );

                    HubController.Instance.Close( true );
                    m_InitOpenHub = false;

                }else if ( VillageMapInput.TouchState == VillageMapInput.eTouchState.RELEASE ) {

                    if ( m_SetConst != 1 ) {
                        HubController.Instance.Open( true );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false when this is not a mode change and the previous scene is one of the listed
    /// facility, SNS or MAP scenes. In those cases the camera keeps its place. Otherwise it returns
    /// true.
    /// </summary>
    protected bool FromCameraResetScene() {

        // Map->Map変化時はリセットしない.
        if ( m_ModeChanged == false ) {

            switch( m_Main.VilSceneOld ) {

            case VillageMain.eVilScene.FAC_STOP:
            case VillageMain.eVilScene.FAC_BEFORE:
            case VillageMain.eVilScene.FAC_BUILD:
            case VillageMain.eVilScene.FAC_REPLACE:
            case VillageMain.eVilScene.FAC_MOVE:
            case VillageMain.eVilScene.FAC_PLACE_MOVE:
            case VillageMain.eVilScene.FAC_BUILD_MOVE:
            case VillageMain.eVilScene.FAC_LEVELUP:
            case VillageMain.eVilScene.FAC_TIME_SHORTENING:
            case VillageMain.eVilScene.FAC_OTHER:
            case VillageMain.eVilScene.FAC_NOW_BUILD:
            case VillageMain.eVilScene.FAC_NOW_DEVELOP:
            case VillageMain.eVilScene.FAC_COMPLETE:
            case VillageMain.eVilScene.REP_DEV:
            case VillageMain.eVilScene.REP_SCALE_DEV:
            case VillageMain.eVilScene.SNS_LINK:
            case VillageMain.eVilScene.SNS_SEND:
            case VillageMain.eVilScene.MAP:
                return false;
            }
        }

        return true;
    }

    protected override bool IsFadeOutVilSceneReq() {
    
        // Only a true result from the base class can be overridden. The listed scenes change it to
        // false, and a base false stays false.
        bool answer = base.IsFadeOutVilSceneReq();

        // フェード無し飛びシーン.
        if ( answer == true ) {

            switch( NextVilSceneReq ) {

            case VillageMain.eVilScene.HOME:
            case VillageMain.eVilScene.MAP_DEVELOP:
            case VillageMain.eVilScene.MAP_CONSTRUCT:
            case VillageMain.eVilScene.SNS_LINK:
            case VillageMain.eVilScene.SNS_SEND:
                answer = false;
                break;
            }
        }

        return answer;
    }

    /// <summary>
    /// A request for MAP_DEVELOP is the only scene that counts as a map mode change.
    /// </summary>
    protected bool IsModeChangeVilSceneReq() {

        if ( NextVilSceneReq == VillageMain.eVilScene.MAP_DEVELOP ) {
            return true;
        }

        return false;
    }

    // 起動からシーン変わるときヘッダテキストを戻すか.
    private bool IsResetTextVilSceneReq() {
        // The header text is reset for every scene except the map modes, building, moving, SNS and
        // other-facility scenes listed here.
        bool answer = true;

        switch( NextVilSceneReq ) {

        case VillageMain.eVilScene.MAP:
        case VillageMain.eVilScene.MAP_DEVELOP:   
        case VillageMain.eVilScene.MAP_CONSTRUCT:
        case VillageMain.eVilScene.FAC_BUILD:
        case VillageMain.eVilScene.FAC_MOVE:
        case VillageMain.eVilScene.SNS_LINK:
        case VillageMain.eVilScene.SNS_SEND:
        case VillageMain.eVilScene.FAC_OTHER:
            answer = false;
            break;
        }

        return answer;
    }

    // HubCloseを待つシーン.
    private bool IsCloseHubVilSceneReq() {
        // Every scene except HOME and SNS_SEND waits for a full hub close in ExitWait. Those two
        // use the sub-menu close branch instead, or no wait when the hub is hidden.
        bool answer = true;

        switch( NextVilSceneReq ) {

        case VillageMain.eVilScene.HOME:
        case VillageMain.eVilScene.SNS_SEND:
            answer = false;
            break;
        }

        return answer;
    }

    protected override void SetConstStart( int x1, int y1, bool debug ) {
        base.SetConstStart( x1, y1, debug );
    }

    protected override bool TouchNoProcess() {
        // A touch is stopped only in background mode. In a move scene it cancels the move, and in
        // a facility or develop preview scene it exits that scene. In every other case it returns
        // false.
        bool is_stop = false;

        // メニューバックのみの処理.
        if ( m_BackGround == false ) {

        // 移動入力待ち中.
        }else if ( m_Main.VilScene == VillageMain.eVilScene.FAC_MOVE ||
                   m_Main.VilScene == VillageMain.eVilScene.FAC_PLACE_MOVE ||
                   m_Main.VilScene == VillageMain.eVilScene.FAC_BUILD_MOVE ) {

            m_Main.FacMoveMain.SetInputType( VillageMoveMain.eInputType.CANCEL, true );
            is_stop = true;

        // 施設開発前画面.
        }else if ( m_Main.VilScene == VillageMain.eVilScene.DEV_BEFORE ||
                   m_Main.VilScene == VillageMain.eVilScene.DEV_WEDGE_BEFORE ||
                   m_Main.VilScene == VillageMain.eVilScene.DEV_SCALE_BEFORE ||
                   m_Main.VilScene == VillageMain.eVilScene.FAC_BEFORE ||
                   m_Main.VilScene == VillageMain.eVilScene.FAC_NOW_BUILD ||
                   m_Main.VilScene == VillageMain.eVilScene.FAC_OTHER ) {

            m_MapMain.Main.FacOtherMain.ReqExit( VillageOtherMain.eInputType.EXIT, true );
            is_stop = true;
        }

        return is_stop;
    }

    public override void ForceModeChange( bool no_switch = false ) {

        // When called from the MAP scene, only the mode-change flag is set, and
        // ContNextVilSceneChange picks it up on a later call. From any other scene, ExitWait is
        // entered at once with fade and mode change cleared.
        m_NoSiwtchChange = no_switch;

        if ( m_Main.VilScene == VillageMain.eVilScene.MAP ) {
            m_ModeChange = true;

        }else {
            m_ExitFadeOut = false;
            m_ModeChange = false;
            ExitWait();
        }
    }

    public override void ReqHome() {
        // Only records the request. InitStart acts on it the next time it runs.
        m_HomeReq = true;
    }

    // -------------------------------------------------------
    // 施設管理関数.
    // -------------------------------------------------------

    public int GetBuildCompNum() {

        // Counts owned facilities that are not in a busy construction slot. For example, 12 owned
        // facilities with 2 slots whose status is not NONE gives 10.
        int i;
        int answer = ComUser.OwnerFacNum;


        for( i=0 ; i<50 ; i++ ) {
            if ( m_ConstData[ i ].Stat != VillageMapConst.eStat.NONE ) {
                answer--;
            }
        }

        return answer;
    }

    /// <summary>
    /// Returns the status of the first slot holding the kind, or NONE when no slot holds it. A kind
    /// that is not found therefore looks the same as an idle one.
    /// </summary>
    public VillageMapConst.eStat GetBuildStat( eBuildKind kind ) {

        for( int i=0 ; i<50 ; i++ ) {
            if ( m_ConstData[ i ].BuildKind == kind ) {
                return m_ConstData[ i ].Stat;
            }
        }

        return VillageMapConst.eStat.NONE;
    }

    /// <summary>
    /// Returns the index of the first slot holding the kind, from 0 to 49, or -1 when no slot holds
    /// it. Callers must check for -1 before using it to index m_ConstData.
    /// </summary>
    public int GetBuildIndex( eBuildKind kind ) {

        for( int i=0 ; i<50 ; i++ ) {
            if ( m_ConstData[ i ].BuildKind == kind ) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// ガチャ称号ボーナスデバッグ用データをセットします.
    /// </summary>
    /// <param name="bonus"></param>
    public void DebugTimeBonusSet( TimeBonus bonus )
    {
        // Hands the bonus straight to the home controller. Nothing in this class stores it.
        m_HomeMain.DebugTimeBonusSet( bonus );
    }
}
