/*
 * Runs the development mode of the village map, one frame at a time. ContMain first drives
 * ContLoadModel through its load steps. It then runs InitStart once, starts the fade-in, and
 * updates the tutorial, drag-scrolling, map data and 2D display. ContNextVilSceneChange finishes
 * each frame by turning a pending scene request into a switch animation, a fade-out or an
 * immediate change. The fields m_CntMap, m_LoadModelStep and m_NextVilSceneNow are shared by all
 * these steps. Resetting them is how ForceModeChange and a finished scene change make loading and
 * initialisation run again.
 */
using System.Collections.Generic;

public class VillageMapContDevelop : VillageMapContBase
{
    //------------------------------
    // 定数.
    //------------------------------
    static private readonly float GET_TIMER_INTERVAL = 60.0f; // クエストタイマー取得周期（秒）

    //------------------------------
    // メンバ変数.
    //------------------------------

    //----------------------
    // マップ入力用変数.
    //----------------------
    private int m_CntMap = -1;
    /// <summary>
    /// Top-left position of the 2D map view, moved by drag-scrolling. ContInputMapScroll clamps it
    /// to 0..1300 horizontally and 0..600 vertically.
    /// </summary>
    private int m_MapDispPosX = 600;
    private int m_MapDispPosY = 300;
    /// <summary>
    /// Set once a drag has moved more than 32 pixels from where it started. Only after that do
    /// touch moves scroll the map.
    /// </summary>
    private bool m_MapScrollInputFg = false;
    /// <summary>
    /// Count of frames the current touch has been held; -1 means no touch is being tracked.
    /// </summary>
    private int m_MapScrollInputCnt = -1;
    private int m_MapScrollInputStartX = -1;
    private int m_MapScrollInputStartY = -1;
    /// <summary>
    /// Latched when a scene change has been started, so the fade or switch is only begun once and
    /// later frames just wait for it to finish.
    /// </summary>
    private bool m_NextVilSceneNow = false;
    /// <summary>
    /// The scene request that was latched with m_NextVilSceneNow; ContMenuBackgroundMain compares
    /// against it to detect a newer request.
    /// </summary>
    private VillageMain.eVilScene m_NextVilSceneNowReq = VillageMain.eVilScene.NONE;
    /// <summary>
    /// Load progress used by ContLoadModel: 0 starts, 1 loads shared models, 2 loads ground models,
    /// and anything else (including -1) counts as loaded.
    /// </summary>
    private int m_LoadModelStep = 0;

    /****************************************************************/
    /* コンストラクタ.                                              */
    /****************************************************************/
    public VillageMapContDevelop(VillageMain vil_main, VillageMapMain parent)
        : base()
    {
        m_MapMode = VillageDefine.eMapMode.DEVELOPMENT;
        m_Main = vil_main;
        m_MapMain = parent;
        // The 64 and 64 arguments size the map grid; the third argument is passed through as
        // given.
        m_MapData = new VillageMapData(this, 64, 64, 4096);
        m_MapDisp2D = parent.MapDisp2D;

        // マップ建物データの作成.
        m_ConstData = new VillageMapConst[50];
        // Fifty building slots are created up front, each tied to its index, the parent map and
        // the shared map data.
        m_ConstWorkList = new List<VillageMapConst>();
        for (int i = 0; i < 50; i++)
        {
            m_ConstData[i] = new VillageMapConst(i, parent, m_MapData);
        }
        m_HubDisp = false;
    }

    /****************************************************************/
    /* シーン切替.                                                  */
    /****************************************************************/
    override public void ContChangeScene()
    {
        // No development-specific work on scene change; only the base behaviour runs.
        base.ContChangeScene();
    }

    /****************************************************************/
    /* メインルーチン.                                              */
    /****************************************************************/
    override public void ContMain()
    {
        // m_CntMap starts at -1, so the first frame that gets past loading sees 0 and runs the
        // one-time initialisation.
        Utility.AddCount(ref m_CntMap, 1);

        // 一旦ジャンプ要求を落とす.
        ComDisp2DJumpSceneRequest.JumpWaitRequest();

        // モデルの読み込み.
        if (!ContLoadModel())
        {
            // While models are still loading, none of the input, map or scene-change updates run.
            return;
        }

        if (m_CntMap == 0)
        {
            InitStart();

            // 2D描画の切り替え待ち解除待ち.
            if (m_MapDisp2D.IsSwitchWait())
            {
                m_MapDisp2D.SwitchWaitFinish();
            }
        }

        // Fadeインを開始.
        if (m_CntMap == 3)
        {
            // Fade-in starts on the fourth counted frame, and only when no tutorial event is
            // active and the screen is still faded out. A tutorial event leaves the fade to its
            // own flow.
            if (ComTutorial.EventId < 0)
            {
                if (Fader.ChkFadeOut())
                {
                    Fader.StartFadeIn();
                }
            }
        }

        // Tutorial runs before input so that the limits it sets apply to this frame's input.
        ContTutoUpdate();
        ContMainInputUpdate();
        ContSubInputUpdate();

        m_MapData.ContMain();
        m_MapDisp2D.ContMain(true);

        // Scene-change handling comes last so it sees requests raised by tutorial and input in
        // this same frame.
        ContNextVilSceneChange();
    }

    /****************************************************************/
    /* メニュー背景時のメインルーチン.                              */
    /****************************************************************/
    override public void ContMenuBackgroundMain()
    {
        ContMainInputUpdate();

        // A new request that differs both from the current scene request (or a pending mode
        // change) and from the latched request clears the latch. ContNextVilSceneChange then
        // starts a fresh transition instead of waiting on the old one.
        if ((m_Main.VilSceneReq != NextVilSceneReq || m_ModeChange) && NextVilSceneReq != m_NextVilSceneNowReq)
        {
            m_NextVilSceneNow = false;
        }
        ContNextVilSceneChange();
    }

    /****************************************************************/
    /* 読み込み.                                                    */
    /****************************************************************/
    private bool ContLoadModel()
    {
        bool ret = false;

        switch (m_LoadModelStep)
        {
            // InitLoadStart may set the step to -1 for HOME or MAP_CONSTRUCT. The increment is
            // skipped in that case, so the next frame falls to default and loading is bypassed.
            case 0:
                InitLoadStart(true);
                m_MapDisp2D.ContMain(true);
                if (m_LoadModelStep == 0)
                {
                    m_LoadModelStep++;
                }
                break;

            case 1:
                // 共通のモデル.
                if (m_Main.MapModel.ModelResource.ContDevelopModelLoad())
                {
                    m_LoadModelStep++;
                }
                m_MapDisp2D.ContMain(true);
                break;

            case 2:
                // 地面のモデル.
                if (m_Main.MapModel.ContDevelopGroundModelLoad())
                {
                    m_LoadModelStep++;
                    // Resetting the counter makes the next frame, where default returns true, run
                    // InitStart at m_CntMap == 0.
                    m_CntMap = -1;
                }
                m_MapDisp2D.ContMain(true);
                break;

            default:
                ret = true;
                break;
        }

        return ret;
    }

    private void InitLoadStart(bool init_step)
    {
        // MAP is the "stay here" request; ContNextVilSceneChange treats any other value as a
        // request to leave.
        base.NextVilSceneReq = VillageMain.eVilScene.MAP;

        m_SubInputType = eSubInput.NONE;
        VillageMapInput.Initialize();
        m_NextVilSceneNow = false;

        if (init_step)
        {
            m_LoadModelStep = 0;
        }

        // InitVilSceneReq is a one-shot request: it becomes the next request and is cleared so it
        // is not applied again.
        if (InitVilSceneReq != VillageMain.eVilScene.NONE)
        {
            NextVilSceneReq = InitVilSceneReq;
            InitVilSceneReq = VillageMain.eVilScene.NONE;

            if (NextVilSceneReq == VillageMain.eVilScene.HOME
                || NextVilSceneReq == VillageMain.eVilScene.MAP_CONSTRUCT)
            {
                // For HOME or MAP_CONSTRUCT the map is left straight away, so model loading is
                // skipped and touch, input and zoom are blocked until then.
                m_LoadModelStep = -1;
                m_MapDisp2D.ForbidTouch = true;
                m_Main.MapModel.ForbidInput = true;
                m_Main.MapModel.ForbidZoom = true;
            }
        }
    }

    private void InitStart()
    {
        // Passing false keeps the current load step, so ContLoadModel does not restart after
        // loading has finished.
        InitLoadStart(false);

        m_Main.SetModelDisp(true);

        if (m_ModeChanged)
        {
            // After a mode change, or when returning from the union info or union creation views,
            // the camera distance is reset to 450. The union return also restarts the development
            // camera animation and clears the facility search with -1.
            ComUser.VillageCameraDis = 450;
        }
        else if ((m_Main.VilSceneOld == VillageMain.eVilScene.UNION_INFO)
            || (m_Main.VilSceneOld == VillageMain.eVilScene.MAKEUNION_VIEW))
        {
            m_Main.MapModel.InitCameraAnime(VillageDefine.eMapMode.DEVELOPMENT);
            m_Main.MapModel.SetSearchFaciIdReq(-1);

            ComUser.VillageCameraDis = 450;
        }
        m_ModeChanged = false;
    }

    /****************************************************************/
    /* 建物の更新.                                                  */
    /****************************************************************/
    override protected void ContConstUpdate()
    {
        base.ContConstUpdate();
    }

    override protected void SetConstStart(int x1, int y1, bool debug)
    {
        base.SetConstStart(x1, y1, debug);
    }

    override protected bool TouchNoProcess()
    {
        // 施設移動中.
        if ((m_Main.VilScene == VillageMain.eVilScene.FAC_MOVE)
            || (m_Main.VilScene == VillageMain.eVilScene.FAC_PLACE_MOVE)
            || (m_Main.VilScene == VillageMain.eVilScene.FAC_BUILD_MOVE))
        {
            // Touches during any facility move cancel the move. Touches in the facility and
            // development detail views exit the view. Returning true tells the caller the touch
            // was used up here.
            m_Main.FacMoveMain.SetInputType(VillageMoveMain.eInputType.CANCEL, true);
            return true;
        }
        // 施設詳細ビュー･ピンスポット施設開発ビュー･施設(建設中以外).
        else if ((m_Main.VilScene == VillageMain.eVilScene.DEV_BEFORE)
            || (m_Main.VilScene == VillageMain.eVilScene.DEV_WEDGE_BEFORE)
            || (m_Main.VilScene == VillageMain.eVilScene.DEV_SCALE_BEFORE)
            || (m_Main.VilScene == VillageMain.eVilScene.FAC_BEFORE)
            || (m_Main.VilScene == VillageMain.eVilScene.FAC_NOW_BUILD)
            || (m_Main.VilScene == VillageMain.eVilScene.FAC_OTHER))
        {
            m_MapMain.Main.FacOtherMain.ReqExit(VillageOtherMain.eInputType.EXIT, true);
            return true;
        }
        return false;
    }

    /****************************************************************/
    /* メイン入力の更新.                                            */
    /****************************************************************/
    override protected void ContMainInputUpdate()
    {
        // While moving facilities only scrolling is handled. With no sub input, the base input,
        // untouched check and scrolling all run. Other sub input types get no main input.
        if (m_SubInputType == eSubInput.MOVE_FACILITIES)
        {
            ContInputMapScroll();
        }
        else if (m_SubInputType == eSubInput.NONE)
        {
            base.ContMainInputUpdate();

            // 未タッチチェック.
            ChkNoTouch();

            ContInputMapScroll();
        }
    }

    /****************************************************************/
    /* 地図スクロールの更新.                                        */
    /****************************************************************/
    private void ContInputMapScroll()
    {
        float x;
        float y;
        int dx;
        int dy;
        if (m_MapScrollInputCnt < 0)
        {
            // When no touch is tracked, a new touch only records its start point; scrolling needs
            // at least one more frame.
            if (!GameInput.GetTouchNow(out x, out y))
            {
                return;
            }
            m_MapScrollInputStartX = (int)x;
            m_MapScrollInputStartY = (int)y;
            m_MapScrollInputCnt = 0;
        }
        else
        {
            if (!GameInput.GetTouchNow(out x, out y))
            {
                // Releasing the touch stops tracking; the position already scrolled stays as it
                // is.
                m_MapScrollInputCnt = -1;
            }
            else
            {
                m_MapScrollInputCnt++;
                if (!m_MapScrollInputFg)
                {
                    // Example: a touch starting at (100,100) that reaches (120,130) is about 36
                    // pixels away, which is over 32. Scrolling then begins, and the start point
                    // moves to (120,130) so the first scroll step does not jump.
                    float dis = UtilMath.GetDis(x - m_MapScrollInputStartX, y - m_MapScrollInputStartY);
                    if (dis > 32.0f)
                    {
                        m_MapScrollInputFg = true;
                        m_MapScrollInputStartX = (int)x;
                        m_MapScrollInputStartY = (int)y;
                    }
                }
                else
                {
                    // The view moves opposite to the finger. Example: moving from (120,130) to
                    // (110,140) gives dx -10 and dy 10, so X goes 600→610 and Y goes 300→290.
                    dx = (int)x - m_MapScrollInputStartX;
                    dy = (int)y - m_MapScrollInputStartY;
                    m_MapDispPosX -= dx;
                    m_MapDispPosY -= dy;
                    // The reference point moves every frame, so each scroll step uses only the
                    // movement since the last frame.
                    m_MapScrollInputStartX = (int)x;
                    m_MapScrollInputStartY = (int)y;
                }

                // 描画の左上位置の制限.
                if (m_MapDispPosX < 0)
                {
                    m_MapDispPosX = 0;
                }
                if (m_MapDispPosX > 1300)
                {
                    m_MapDispPosX = 1300;
                }
                if (m_MapDispPosY < 0)
                {
                    m_MapDispPosY = 0;
                }
                if (m_MapDispPosY > 600)
                {
                    m_MapDispPosY = 600;
                }
            }
        }
    }

    /****************************************************************/
    /* 子入力の更新.                                                */
    /****************************************************************/
    private void ContSubInputUpdate()
    {
        if (m_SubInputType == eSubInput.NONE)
        {
            return;
        }
    }

    /****************************************************************/
    /* 次のVil_Scene切り替え.                                       */
    /****************************************************************/
    override protected void ContNextVilSceneChange()
    {
        bool change = false;

        // ハブメニューから連動
        if (NextVilSceneReq == VillageMain.eVilScene.MAP)
        {
            // A reserved hub menu move is carried out first. If the scene request is unchanged
            // afterwards, nothing else happens this frame.
            if (HubController.Instance.IsReserve())
            {
                HubController.Instance.CallMove();

                // 遷移しなかったら抜ける
                if (NextVilSceneReq == VillageMain.eVilScene.MAP && m_Main.VilScene == m_Main.VilSceneReq)
                {
                    return;
                }
            }
            // ダイレクト遷移対応.
            else if (ComDisp2DJumpSceneRequest.IsRequest())
            {
                // A direct jump request replaces the stay request and is consumed here so it is
                // acted on only once.
                NextVilSceneReq = ComDisp2DJumpSceneRequest.GetRequestSceneNo();
                ComDisp2DJumpSceneRequest.Reset();
            }
            // 開発からメインシーン遷移直後に演出を行うため戻す
            else if (!m_ModeChange)
            {
                // With no hub move, jump or mode change, the map stays as it is and no transition
                // starts.
                return;
            }
        }

        if (m_NextVilSceneNow == false)
        {
            m_NextVilSceneNow = true;
            // First frame of a transition: the target is latched, then one of three paths is
            // chosen. A mode change, HOME or MAP_CONSTRUCT plays the switch animation unless
            // no-switch was requested. A scene needing no fade changes at once. Anything else
            // fades out first.
            m_NextVilSceneNowReq = NextVilSceneReq;

            // モード切替または、生産･クラフト･編成.
            if (m_ModeChange || NextVilSceneReq == VillageMain.eVilScene.HOME
                || NextVilSceneReq == VillageMain.eVilScene.MAP_CONSTRUCT)
            {
                if (!m_NoSiwtchChange)
                {
                    m_MapDisp2D.SwitchStart(VillageDefine.eMapMode.CONSTRUCT);
                }
                else
                {
                    change = true;
                }
            }
            // フェード切替なしの場合.
            else if (!m_ModeChange && !IsFadeOutVilSceneReq())
            {
                change = true;
            }
            else
            {
                // FadeOutを開始.
                Fader.StartFadeOut();
            }
        }
        else if (m_MapDisp2D.IsSwitching())
        {
            // On later frames the change waits until the switch animation reaches its wait point
            // or the fade-out has finished.
            if (m_MapDisp2D.IsSwitchWait())
            {
                change = true;
            }
        }
        else if (Fader.ChkFadeOut())
        {
            change = true;
        }

        if (change == true)
        {
            // Completing a change resets the frame counter and latch before sending the request. A
            // mode change also asks the parent to change mode and restarts model loading.
            m_CntMap = -1;
            m_NoSiwtchChange = false;
            m_NextVilSceneNowReq = VillageMain.eVilScene.NONE;
            m_Main.SetVilSceneReq(NextVilSceneReq);
            if (m_ModeChange == true)
            {
                m_ModeChange = false;
                m_MapMain.MapModeChangeReq = true;
                m_LoadModelStep = 0;
            }
        }
    }

    /****************************************************************/
    /* ハブメニュー選択.                                            */
    /****************************************************************/
    public void SelectHubMenu()
    {
        m_CntMap = -1;

        // Both the bar and inn menu entries look up the FAC_BAR build position. They then select
        // that spot's group and position as the current development selection.
        eHubMenuType hubMenuType = HubController.Instance.SelectMenu;
        if (hubMenuType == eHubMenuType.FAC_BAR ||
            hubMenuType == eHubMenuType.FAC_INN)
        {
            int x = 0;
            int y = 0;
            m_MapData.GetBuildTypePos(eBuildType.FAC_BAR, ref x, ref y);
            m_SubInputPosX = x;
            m_SubInputPosY = y;
            VillageMapInput.SelGroupNo = m_MapData.GetGroupNo(m_SubInputPosX, m_SubInputPosY);
            VillageMapInput.SelDevPosX = m_SubInputPosX;
            VillageMapInput.SelDevPosY = m_SubInputPosY;
        }
    }

    /****************************************************************/
    /* モードの強制的な切り替え.                                    */
    /****************************************************************/
    override public void ForceModeChange(bool no_switch = false)
    {
        // In the MAP scene the change is left to ContNextVilSceneChange through m_ModeChange.
        // Elsewhere only initialisation is re-run. Both paths restart model loading.
        m_NoSiwtchChange = no_switch;

        if (m_Main.VilScene == VillageMain.eVilScene.MAP)
        {
            m_ModeChange = true;
        }
        else
        {
            m_CntMap = -1;
        }
        m_LoadModelStep = 0;
    }

    /****************************************************************/
    /* 全開発済みチェック.                                          */
    /****************************************************************/
    public bool ChkDevelopAll()
    {
        return m_MapData.ChkDevelopAll();
    }

    /****************************************************************/
    /* Gui画面のメインルーチン.                                     */
    /****************************************************************/
    override public void ContGuiMain()
    {
        m_MapDisp2D.ContGuiMain();
    }

    /****************************************************************/
    /* 2Dチュートリアルチェック更新処理.                            */
    /****************************************************************/
    override public void ContTutoUpdateEx()
    {
        // Outside the MAP scene, the button limits and tutorial progress are still updated from
        // here.
        if (m_Main.VilScene != VillageMain.eVilScene.MAP)
        {
            ContTutoButtonLimit();
            ContTutoUpdate();
        }
        return;
    }

    /****************************************************************/
    /* 2Dチュートリアル更新処理.                                    */
    /****************************************************************/
    override protected void ContTutoUpdateInner()
    {
        bool play = true;

        // 初期チェック.
        if (!m_TutoPlay)
        {
            // A new tutorial is looked for only when none is playing; the input limits are updated
            // every frame either way.
            m_TutoPlay = ContTutoStartCheck();
        }

        // 入力制限チェック.
        ContTutoButtonLimit();

        if (!m_TutoPlay)
        {
            return;
        }

        m_Main.SetModelDisp(true);

        // GetPlayTutoId picks the handler; a tutorial ID with no case here leaves play true and is
        // never advanced.
        switch (GetPlayTutoId())
        {
            // Level2-0-E.
            case eTuto.ID_385:
                play = ContTuto385();
                break;

            // 設定フラグ(7).
            case eTuto.FLAG7_END:
                play = ContTuto390();
                break;
        }

        // 今のチュートリアル停止.
        if (!play)
        {
            // A finished tutorial moves m_Tuto to the next entry, resets its step, and clears the
            // highlighted building window.
            m_Tuto++;
            m_TutoStep = 0;

            // 次のチュートリアル開始可能.
            m_TutoPlay = false;

            // 建物ウィンドウ.
            m_TutoKind = eBuildKind.NONE1;
            m_TutoPosX = -1;
            m_TutoPosY = -1;
        }
    }

    /****************************************************************/
    /* id:385 Level2-0-E チュートリアル更新処理.                    */
    /****************************************************************/
    private bool ContTuto385()
    {
        bool play = true;

        // All camera input, zoom and movement are blocked and the hub is hidden each frame; single
        // steps then allow input back where the player must act.
        m_TutoPlay = play;
        m_Main.MapModel.ForbidInput = true;
        m_Main.MapModel.ForbidZoom = true;
        m_Main.MapModel.ForbidMove = true;
        m_HubDisp = false;

        switch (m_TutoStep)
        {
            case 0:
                ComUser.VillageCameraDis = 450;
                m_TutoStep += 1;
                break;

            // カメラフォーカス要求.
            case 1:
                m_Main.MapModel.ForbidInput = false;
                // The camera is focused on chip (16, 17), the same coordinates that step 5
                // requires the player to select.
                m_Main.MapModel.SetCameraFocusChipReq(16, 17);
                m_TutoStep += 1;
                break;

            // カメラ切替待ち.
            case 2:
                if (!m_Main.MapModel.IsCameraModeChanging())
                {
                    m_TutoStep += 1;
                }
                break;

            // 演出終了待ち.
            case 3:
                if (PlayTutoDrama())
                {
                    m_TutoStep += 1;
                    HubController.Instance.ResetSelect();
                    if (!HubController.Instance.IsOpen())
                    {
                        HubController.Instance.Open(false);
                    }
                }
                break;

            case 4:
                if (ComDrama.IsDramaSleep())
                {
                    // The building's on-screen anchor is its chip position raised by 0.5 and moved
                    // to the centre of its footprint. Example: SizeX 2 adds 0.5 to x, and SizeY 3
                    // takes 1.0 from z.
                    float x = m_Main.MapModel.Chip[17, 16].Pos1.x;
                    float y = m_Main.MapModel.Chip[17, 16].Pos1.y + 0.5f;
                    float z = m_Main.MapModel.Chip[17, 16].Pos1.z;
                    if (m_Main.MapModel.Chip[17, 16].SizeX >= 2)
                    {
                        x += 0.5f * ((float)m_Main.MapModel.Chip[17, 16].SizeX - 1);
                    }
                    if (m_Main.MapModel.Chip[17, 16].SizeY >= 2)
                    {
                        z -= 0.5f * ((float)m_Main.MapModel.Chip[17, 16].SizeY - 1);
                    }
                    int sx;
                    int sy;
                    m_MapDisp2D.ConvWorldPosToScreenPos(out sx, out sy, x, y, z);

                    // The projected screen position is passed to the drama so its pointer can show
                    // the building.
                    DramaVariable val = ComDrama.GetDramaVariable();
                    val.ComPosX = sx;
                    val.ComPosY = sy;

                    // 建物ウィンドウ.
                    m_TutoKind = m_Main.MapModel.Chip[17, 16].BuildKind1;
                    m_TutoPosX = 16;
                    m_TutoPosY = 17;

                    ComDrama.DramaWakeup();
                    m_TutoStep += 1;
                }
                break;

            case 5:
                m_Main.MapModel.ForbidInput = false;
                // The drama resumes only once it is paused and the player has selected the focused
                // chip (16, 17).
                if (ComDrama.IsDramaSleep()
                    && (VillageMapInput.SelDevPosX == 16
                        && VillageMapInput.SelDevPosY == 17))
                {
                    ComDrama.DramaWakeup();
                    m_TutoStep += 1;
                }
                break;

            case 6:
                // The development button is unlocked here; the drama continues once that button
                // has requested the DEVELOP scene.
                ComTutorial.SetButLimit(ComTutorial.eButLimit.MAP_DEVELOP, ComTutorial.eLimitType.NONE);
                if (ComDrama.IsDramaSleep() && (m_Main.VilSceneReq == VillageMain.eVilScene.DEVELOP))
                {
                    ComDrama.DramaWakeup();
                    m_TutoStep += 1;
                }
                break;

            case 7:
                // 演出が終了してシーンを切り替える.
                if (m_Main.VilScene == VillageMain.eVilScene.MAP && ComDrama.IsDramaPlayEnd())
                {
                    ComDrama.DramaReset();
                    // Finishing this tutorial sets m_Play_390, which the FLAG7_END handler clears
                    // when it completes.
                    VillageMapContTutoParam.m_Play_390 = true;
                    play = false;
                }
                break;
        }
        return play;
    }

    /****************************************************************/
    /* id:390 設定フラグ(7)                                         */
    /****************************************************************/
    private bool ContTuto390()
    {
        bool play = true;

        if (!ContTutoTalkOnlyDrama())
        {
            if (Fader.ChkFadeOut())
            {
                // The progress list is requested while faded out; until the request reports
                // success, this returns true and retries on later frames.
                if (!ComTutorial.ContAccessGetList(true))
                {
                    // 進行度読み込みリクエストを投げる.
                    return true;
                }
                // Progress is loaded, so the mode is forced to change without the switch
                // animation, and the 390 flag is cleared.
                ForceModeChange(true);
                VillageMapContTutoParam.m_Play_390 = false;

                // 演出終了.
                play = false;
            }
        }
        return play;
    }
}
