/*
 * Runs the village's limited-period event menu as a step machine driven once per frame. ContMain
 * applies any requested step, runs its handler, then updates and draws the VillagePeriodEventDisp.
 * InitStart enters INIT, which checks the server's event type list, loads the asset bundle, plays
 * the event drama once, downloads the event picture and builds the menu. DISP_MENU turns a button
 * press into an index into the parallel ComUser.PeriodEventTypeList and PeriodEventDtlList, then
 * opens the shop, raises an alert or picks a destination scene. EXIT refreshes event data if the
 * period has ended, releases assets, restores BGM and switches to that scene.
 */
using UnityEngine;
using nsComDisp2DScreen;
//--------------------------------
//村月間イベント選択
//--------------------------------
public class VillagePeriodEventMenu
{
    /// <summary>
    /// Top-level steps run by ContMain; NONE is where EXIT leaves the machine, and IDLE has an
    /// empty handler.
    /// </summary>
    private enum eSTEP
    {
        NONE = 0,

        INIT,
        EXIT,
        IDLE,
        DISP_ALERT,
        DISP_MENU,
        DISP_SHOP,

        NUM,
    }

    /// <summary>
    /// Chooses the message in StepAlertDisp; UNSUPPORTED has no case of its own there and uses the
    /// default text.
    /// </summary>
    private enum eAlertType
    {
        NONE = 0,

        UNSUPPORTED,                //非対応
        TIME_UP,                    //期限切れ
        DOWNLOAD_ERROR,             //ダウンロードエラー
        NOT_BUILT_INN,              //未建造の酒場
        NOT_BUILT_TRADE,            //未建造の交易所

        NUM,
    }

    /// <summary>
    /// Sub-steps of StepInit, kept in m_StepSub as ints. DRAMA_INIT is 0, and StepInit checks it as
    /// the literal 0. The asset steps run first, then the drama and image steps.
    /// </summary>
    private enum eStepInit
    {
        DRAMA_INIT,
        DRAMA_WAIT,
        ASSET_LOAD_INIT,
        ASSET_LOAD_WAIT,
        ASSET_LOAD_END,
        IMAGE_LOAD_INIT,
        IMAGE_LOAD_WAIT,
        IMAGE_LOAD_END,
    }

    /// <summary>
    /// Sub-steps of StepExit; the network and banner steps are only used when the event period has
    /// ended.
    /// </summary>
    private enum eStepExit
    {
        NET_INIT,
        NET_WAIT,
        BANNER_INIT,
        BANNER_WAIT,
        FINISH,
    }

    /// <summary>
    /// Sub-steps of StepMenu; START waits for fade-in, MAIN reads buttons, DRAMA waits for the
    /// drama, JUMP decides where to go.
    /// </summary>
    private enum eStepMenu
    {
        START,
        MAIN,
        DRAMA,
        JUMP,
    }

    private VillageMain m_VillageMain;
    /// <summary>
    /// Asset reference held from ASSET_LOAD_INIT until FINISH or ContChangeScene, which end the
    /// reference count on it.
    /// </summary>
    private ComReferenceItemUnitLayout2 m_RefAssetData;
    private Render2DManager.eLayer m_DrawLayer;

    //表示
    private VillagePeriodEventDisp m_DispMenu;

    //その他
    private string m_ImageUrl = string.Empty;
    /// <summary>
    /// Current image download; used for the event picture during INIT and for the map banner during
    /// EXIT.
    /// </summary>
    private ComImageLoad m_ImageLoad;
    private VillagePeriodEventNetGetData m_NetGetData;

    //ステップ関係
    private eSTEP m_Step;
    /// <summary>
    /// Step requested for the next frame; handlers only write here, and ContMain copies it into
    /// m_Step.
    /// </summary>
    private eSTEP m_StepReq;
    /// <summary>
    /// Step to return to after an alert is dismissed; NONE means the alert leads to EXIT.
    /// </summary>
    private eSTEP m_StepRet;
    private int m_StepSub;          //処理中の補助ステップ
    /// <summary>
    /// Because ContMain resets it to -1 before counting, it reads 0 on the first frame of a step,
    /// and IsFirstStep uses that.
    /// </summary>
    private int m_StepCnt = -1;     //ステップを状態で遷移したときに0になるカウンタ

    //終了ステップ管理
    private bool m_Enable;

    //アラート
    private eAlertType m_AlertType;

    //終了時遷移先シーン
    private VillageMain.eVilScene m_NextScene;

    //不正な遷移先
    private int m_AlartEventType;

    //指定されたイベント
    private int m_SelectEventIdx;
    /// <summary>
    /// BGM that FINISH restores. It is captured at INIT, and set to NONE by jumps to scenes that
    /// start their own BGM.
    /// </summary>
    VillageSoundMain.eBgmType m_VillageBgm;

    //ステップ状態で遷移したか
    private bool IsStepReq
    {
        // True between a handler requesting a new step and the next ContMain applying it.
        get {   return m_Step != m_StepReq; }
    }

    private bool IsFirstStep
    {
        get { return m_StepCnt == 0; }
    }

    public bool Enable
    {
        get { return m_Enable; }
    }

    //メニュー表示のタッチ状態
    public bool TouchEnable
    {
        // Both properties report false when no display exists, and their setters do nothing then.
        get { return (m_DispMenu != null) ? m_DispMenu.TouchEnable : false; }
        set { if(m_DispMenu != null) { m_DispMenu.TouchEnable = value; } }
    }

    //メニュー表示の表示状態
    public bool DispEnable
    {
        get { return (m_DispMenu != null) ? m_DispMenu.DispEnable : false; }
        set { if(m_DispMenu != null) { m_DispMenu.DispEnable = value; } }
    }

    //======================================================
    // パブリック関数
    //======================================================

    //コンストラクタ
    public VillagePeriodEventMenu(VillageMain main, Render2DManager.eLayer drawLayer)
    {
        m_VillageMain = main;
        m_DrawLayer = drawLayer;
        // The net request object exists from construction, because StepExit can use it before INIT
        // has finished.
        m_NetGetData = new VillagePeriodEventNetGetData();
    }

    //シーン終了
    public void ContChangeScene()
    {
        // Releases the asset reference taken in StepInit so the counter can unload it, for the
        // case where the scene changes without passing through FINISH.
        if ( m_RefAssetData != null )
        {
            if ( m_RefAssetData.DataReferenceItem != null )
            {
                DataReferenceCounter.EndReference( m_RefAssetData.DataReferenceItem );
            }

            m_RefAssetData = null;
        }

        m_NetGetData = null;
        m_ImageLoad = null;
        m_VillageMain = null;

        // A forced garbage collection runs here only on platforms other than Android.
        if(AppEnv.ChkAndroid() == false)
        {
            UnityTool.GC_Collect(this.GetType().FullName, false );
        }
    }

    //メイン更新
    public void ContMain()
    {
        // A request made during the last frame is applied here. Resetting the counter to -1 means
        // the count below brings it to 0, so the new step sees IsFirstStep on this frame.
        if (m_Step != m_StepReq)
        {
            m_Step = m_StepReq;
            m_StepCnt = -1;
        }
        Utility.AddCount(ref m_StepCnt, 1);
        switch (m_Step)
        {
        case eSTEP.INIT:        StepInit();             break;
        case eSTEP.EXIT:        StepExit();             break;
        case eSTEP.IDLE:        StepIdle();             break;

        case eSTEP.DISP_ALERT:  StepAlertDisp();        break;
        case eSTEP.DISP_MENU:   StepMenu();             break;
        case eSTEP.DISP_SHOP:   StepShop();             break;
        }

        // The display is updated and drawn after the step handler, so a display created or cleared
        // by that handler takes effect on the same frame.
        if(m_DispMenu != null)
        {
            m_DispMenu.ContMain();                               
            m_DispMenu.ContDraw();
        }
    }

    //GUI描画
    public void ContGuiMain()
    {
        if (m_DispMenu != null)
        {
            m_DispMenu.ContOnGUI();
        }
    }

    //初期化前
    public void InitStart()
    {
        // It only starts when the menu is not already active. The counter is set to 0 directly and
        // StepInit runs at once, so its first-step checks happen in this call and not one frame
        // later.
        if (Enable == false)
        {
            m_Step = eSTEP.INIT;
            m_StepReq = eSTEP.INIT;
            m_StepCnt = 0;
            StepInit();
        }
    }
    
    //終了時
    public void SetFinish()
    {
        // SetFinish runs StepExit directly with the counter at 0. If the event is still running,
        // FINISH runs inside this call, and the whole teardown and scene switch happen before it
        // returns.
        if (Enable)
        {
            m_Step = eSTEP.EXIT;
            m_StepReq = eSTEP.EXIT;
            m_StepCnt = 0;
            StepExit();
        }
    }

    //初期化
    private void StepInit()
    {
        // On the first frame it records the village BGM to restore later, then either raises an
        // alert or sets ASSET_LOAD_INIT. ASSET_LOAD_INIT (2) matches nothing in the second
        // if-chain below, so loading begins on the next frame.
        if (IsFirstStep)
        {
            m_VillageBgm = m_VillageMain.SoundMain.BgmType;
            m_NextScene = VillageMain.eVilScene.NONE;

            //期限が切れていた場合
            if (ComUser.IsPeriodEventDuring == false)
            {
                m_AlertType = eAlertType.TIME_UP;
                m_StepReq = eSTEP.DISP_ALERT;
                return;
            }
            else
            {
                // Every entry is checked, and the first bad one ends INIT with an UNSUPPORTED
                // alert and is stored in m_AlartEventType. A null list skips the checks.
                if (ComUser.PeriodEventTypeList != null)
                {
                    for (int i = 0; i < ComUser.PeriodEventTypeList.Length; i++)
                    {
                        //Webに指定された値が0以下の場合は新しいアプリの可能性があるので強制アラートを出す
                        if (ComUser.PeriodEventTypeList[i] <= (int)ePeriodEventType.NONE || ePeriodEventType.NUM <= (ePeriodEventType)ComUser.PeriodEventTypeList[i])
                        {
                            m_AlertType = eAlertType.UNSUPPORTED;
                            m_AlartEventType = ComUser.PeriodEventTypeList[i];
                            m_StepReq = eSTEP.DISP_ALERT;
                            return;
                        }

                        // Values inside the enum range still fail unless they are listed in this
                        // switch. Only the listed types can be handled by StepMenu's JUMP.
                        switch ((ePeriodEventType)ComUser.PeriodEventTypeList[i])
                        {
                        case ePeriodEventType.VILLAGE:
                        case ePeriodEventType.QUEST_STORY:
                        case ePeriodEventType.QUEST_CHARA:
                        case ePeriodEventType.QUEST_EVENT:
                        case ePeriodEventType.QUEST_CORPS:
                        case ePeriodEventType.ENHANCE:
                        case ePeriodEventType.DEVELOP:
                        case ePeriodEventType.SHOP:
                        case ePeriodEventType.GACHA:
                        case ePeriodEventType.LIST_CHARA:
                        case ePeriodEventType.TITLE:
                        case ePeriodEventType.EXPEDITION:
                        case ePeriodEventType.ARENA:
                        case ePeriodEventType.CORPS:
                        case ePeriodEventType.BAR:
                        case ePeriodEventType.INN:
                        case ePeriodEventType.TRADE:
                        case ePeriodEventType.ACHIEVE:

                            break;
                        //クライアントアプリ上で対応できないタイプの場合はアラートを出す
                        default:
                            m_AlertType = eAlertType.UNSUPPORTED;
                            m_AlartEventType = ComUser.PeriodEventTypeList[i];
                            m_StepReq = eSTEP.DISP_ALERT;
                            return;
                        }
                    }
                }

                m_StepSub = (int)eStepInit.ASSET_LOAD_INIT;
            }
        }

        else if (m_StepSub == (int)eStepInit.ASSET_LOAD_INIT)
        {
            //リソースの読み込み開始
            m_RefAssetData = new ComReferenceItemUnitLayout2( ToString() );
            {
                VillagePeriodEventDisp.SetDataReferenceItem( m_RefAssetData );
            }
            m_RefAssetData.AddRefItem();

            DataReferenceCounter.StartReference( m_RefAssetData.DataReferenceItem );
            m_RefAssetData.DataReferenceItem.LoadAssetBundle_Start();

            m_StepSub = (int)eStepInit.ASSET_LOAD_WAIT;
        }

        else if (m_StepSub == (int)eStepInit.ASSET_LOAD_WAIT)
        {
            //完了待ち
            if (m_RefAssetData.DataReferenceItem.LoadAssetBundle_Update())
            {
                m_StepSub = (int)eStepInit.ASSET_LOAD_END;
            }
            else
            {
                ComDispIcon.Instance.SetDispLoadingReq();

                if(AssetBundleData.RetryDialogFg == true)
                {
                    Fader.MustDisable = true;
                }
            }
        }

        else if (m_StepSub == (int)eStepInit.ASSET_LOAD_END)
        {
            // Village models are hidden while the menu is open, and FINISH shows them again. The
            // display is created only once, even if this step is reached again.
            m_VillageMain.SetModelDisp(false);
            m_VillageMain.MapMain.MapDisp2D.ResetHeaderText();

            if (m_DispMenu == null)
            {
                m_DispMenu = new VillagePeriodEventDisp(m_VillageMain.TouchMgr, m_DrawLayer);
                m_DispMenu.InitStart();
                m_DispMenu.DispEnable = true;
            }

            // Setting this to 0 (DRAMA_INIT) lets the drama check in the following if-chain run on
            // this same frame.
            m_StepSub = 0;
        }

        //ドラマ初期化
        if (m_StepSub == 0)
        {
            //再生開始
            if (  ComUser.PeriodEventDramaId != ComOption.PeriodEventDramaId 
                && ComUser.PeriodEventDramaId != null
                && ComUser.PeriodEventDramaId != string.Empty
                && ComDrama.DramaStart(ComUser.PeriodEventDramaId, true, null, Render2DManager.eLayer.CEN_TOP))
            {
                ComOption.PeriodEventDramaId = ComUser.PeriodEventDramaId;
                ComOption.ContSave();

                m_StepSub = (int)eStepInit.DRAMA_WAIT;
            }
            //設定されていない場合は終了
            else
            {
                m_StepSub = (int)eStepInit.IMAGE_LOAD_INIT;
            }
        }

        //ドラマ処理
        else if (m_StepSub == (int)eStepInit.DRAMA_WAIT)
        {
            //再生終了
            if (ComDrama.IsDramaPlayEnd() 
                && Fader.FadeOutNow(true))
            {
                ComDrama.DramaReset();
                PlayBgm(ComUser.PeriodEventBgmId);

                //初期化終了
                m_StepSub = (int)eStepInit.IMAGE_LOAD_INIT;
            }
        }

        //バナー画像初期化
        else if(m_StepSub == (int)eStepInit.IMAGE_LOAD_INIT)
        {
            // The picture id is zero-padded to four digits, so id 12 gives
            // "Image/event_pic_0012.png" appended to the asset bundle base URL.
            m_ImageUrl = HttpAdrData.GetAssetBundleUrl(-2, false);
            m_ImageUrl += "Image/event_pic_" + ComUser.PeriodEventImageId.ToString("D4") + ".png";

            m_ImageLoad = ComImageLoad.MakeInstance();
            m_ImageLoad.SetStart(m_ImageUrl);

            m_StepSub = (int)eStepInit.IMAGE_LOAD_WAIT;
        }

        //バナー画像処理
        else if (m_StepSub == (int)eStepInit.IMAGE_LOAD_WAIT)
        {
            // A failed download ends INIT with a DOWNLOAD_ERROR alert. Because m_StepRet is NONE,
            // dismissing that alert leads to EXIT.
            eLoadStat stat = m_ImageLoad.ChkAccessResult();

            if (stat == eLoadStat.SUCCESS)
            {
                //初期化終了
                m_StepSub = (int)eStepInit.IMAGE_LOAD_END;
            }
            else if (stat == eLoadStat.FAILED)
            {
                //強制的に終了
                m_AlertType = eAlertType.DOWNLOAD_ERROR;
                m_StepReq = eSTEP.DISP_ALERT;
            }
            else
            {
                ComDispIcon.Instance.SetDispConnectReq();
            }
        }

        //画像初期化終了＆メニュー表示
        else if (m_StepSub == (int)eStepInit.IMAGE_LOAD_END)
        {
            //ここでメニューを作ります
            m_DispMenu.SetMenu(ComUser.PeriodEventTypeList, ComUser.IsPeriodEventDrama);

            //バナー画像設定
            if (m_ImageLoad != null)
            {
                // Point filtering is set on the texture before it is wrapped into the UV data that
                // the display uses as its background.
                TextureChain pic = m_ImageLoad.GetTexture();

                pic.filterMode = FilterMode.Point;

                TexUVList texList = new TexUVList();
                texList.InitOneTexture(pic.name, pic);

                UvData_And_Texture sdSet = new UvData_And_Texture();
                sdSet = texList.GetUVDataAndTexture(pic.name);

                m_DispMenu.SetImageBg(sdSet);
            }

            //アイテムの設定
            if(ComUser.PeriodEventDispType == 1)
            {
                ParamItem setItem = ParamCommon.GetItemFromItemId( ComUser.PeriodEventDispDtl );

                if( setItem != null)
                {
                    OwnerItem ownItem = ComUser.GetItemIdToOwnerItem( setItem.GetParam( 0 ) );
                    int nNum = 0;
                    if( ownItem != null )  nNum = ownItem.ItemNum;

                    //所持数と上限
                    string numText = ComMessage.GetText(ComMessage.eMesData.COMMON, 1439, nNum, 999);

                    m_DispMenu.SetItemData( numText, setItem.GetParam( 2 ), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                }
            }

            //閉じるボタンは常に表示
            m_DispMenu.SetButtonDisp(VillagePeriodEventDisp.eBUTTON.BACK, UnitLayout2.eDISP.VISIBLE);
        
            //--------------------
            // ここまで初期化処理
            //--------------------

            //初期化終了状態にして
            m_Enable = true;

            //各種更新処理に移行する
            m_StepReq = eSTEP.DISP_MENU;
        }
    }

    //終了
    private void StepExit()
    {
        // The first frame only picks the sub-step. Because the following chain starts with a plain
        // if, that sub-step's work (the request or FINISH) runs on this same frame.
        if (IsFirstStep)
        {
            //期間外になっていたら最新の状態でもう一度取得する
            if (ComUser.IsPeriodEventDuring == false)
            {
                m_StepSub = (int)eStepExit.NET_INIT;
            }
            else
            { 
                m_StepSub = (int)eStepExit.FINISH;
            }

        }
        //--------------------
        // ここからデータ受信
        //--------------------

        //通信開始
        if (m_StepSub == (int)eStepExit.NET_INIT)
        {
            //通信する
            m_NetGetData.Request();

            //通信待ち
            m_StepSub = (int)eStepExit.NET_WAIT;
        }

        //通信待ち
        else if (m_StepSub == (int)eStepExit.NET_WAIT)
        {
            //通信完了した
            if (m_NetGetData.ChkSuccess())
            {
                //バナー画像の更新が必要なら次へいく
                if (m_NetGetData.NewUpdateFg)
                {
                    m_StepSub = (int)eStepExit.BANNER_INIT;
                }
                //---------------------------------------
                // ここまでデータ受信
                //---------------------------------------
                else
                {
                    m_StepSub = (int)eStepExit.FINISH;
                }
            }
            //エラーもしくは通信失敗
            else if (m_NetGetData.ChkError())
            {
                SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetData.ResultCode, m_NetGetData.ErrorMessage, true);
            }
            else if (m_NetGetData.ChkFailed())
            {
                SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetData.ResultCode, m_NetGetData.ErrorMessage, true);
            }
            else
            {
                ComDispIcon.Instance.SetDispConnectReq();
            }
        }

        //--------------------
        // ここからバナー画像
        //--------------------

        //画像取得
        else if (m_StepSub == (int)eStepExit.BANNER_INIT)
        {
            // This uses the same base URL and four-digit id as the event picture, but with the
            // event_bnr_ prefix; for id 12 it gives event_bnr_0012.png.
            string bannerUrl = HttpAdrData.GetAssetBundleUrl(-2, false);
            bannerUrl += "Image/event_bnr_" + (ComUser.PeriodEventImageId).ToString("D4") + ".png";

            m_ImageLoad = ComImageLoad.MakeInstance();
            m_ImageLoad.SetStart(bannerUrl);

            m_StepSub = (int)eStepExit.BANNER_WAIT;
        }

        //画像待ち
        else if (m_StepSub == (int)eStepExit.BANNER_WAIT)
        {
            eLoadStat stat = m_ImageLoad.ChkAccessResult();

            //正常に読み込めた
            if (stat == eLoadStat.SUCCESS)
            {
                //取得したテクスチャを設定する
                TextureChain pic = m_ImageLoad.GetTexture();
                pic.filterMode = FilterMode.Point;
                m_VillageMain.MapMain.MapDisp2D.SetPeriodEventBanner(pic);
                m_ImageLoad = null;

                //画像取得が完了したら終了処理へ
                m_StepSub = (int)eStepExit.FINISH;
            }
            //ダウンロードエラーが発生
            else if (stat == eLoadStat.FAILED)
            {
                //バナー画像の更新をクリア
                m_VillageMain.MapMain.MapDisp2D.SetPeriodEventBanner(null);
                m_ImageLoad = null;

                //終了処理へ
                m_StepSub = (int)eStepExit.FINISH;
            }
            //DLが完了していないのでWait
            else
            {
                ComDispIcon.Instance.SetDispConnectReq();
            }
        }

        //------------------------------------
        // 終了処理
        //------------------------------------
        else if (m_StepSub == (int)eStepExit.FINISH)
        {
            // The display is finished and dropped, and the asset reference ends. Data no longer
            // referenced is then unloaded for the village's default set.
            if (m_DispMenu != null)
            {
                m_DispMenu.SetFinish();
                m_DispMenu = null;
            }

            if (m_ImageLoad != null)
            {
                m_ImageLoad = null;
            }

            if (m_RefAssetData != null)
            {
                if ( m_RefAssetData.DataReferenceItem != null )
                {
                    DataReferenceCounter.EndReference( m_RefAssetData.DataReferenceItem );
                    DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
                }

                m_RefAssetData = null;
            }

            // The machine is returned to NONE with Enable false, so InitStart can start it again.
            m_Step = eSTEP.NONE;
            m_StepReq = eSTEP.NONE;
            m_StepCnt = -1;
            m_StepSub = 0;
            m_Enable = false;

            // If INIT saved a BGM and no jump cleared it, that BGM is played again. A NONE value
            // means the destination handles music, so the BGM is stopped instead.
            if(m_VillageBgm != VillageSoundMain.eBgmType.NONE)
            {
                m_VillageMain.SoundMain.PlayBgm(m_VillageBgm);
                m_VillageMain.SoundMain.StopBgmScene();
            }
            else
            {
                m_VillageMain.SoundMain.StopBgm(0.0f);
                m_VillageMain.SoundMain.StopBgmScene();
            }

            m_VillageMain.SetModelDisp(true);

            // NONE means the menu was closed without choosing a destination, and the village stays
            // as it is. Otherwise the map switches to that scene without a fade-in, since the menu
            // has already faded out.
            if(m_NextScene != VillageMain.eVilScene.NONE)
            {
                m_VillageMain.MapMain.InitNoFadeIn = true;
                m_VillageMain.MapMain.MapDisp2D.SelectScene(m_NextScene);
            }
        }
    }

    //アイドル
    private void StepIdle()
    {
    }

    //アラート
    private void StepAlertDisp()
    {
        if( IsFirstStep )
        {
            // Any alert type without its own case, which includes UNSUPPORTED, shows the generic
            // message 1435.
            string text = string.Empty;

            switch (m_AlertType)
            {
                case eAlertType.DOWNLOAD_ERROR:   text = ComMessage.GetText(ComMessage.eMesData.COMMON,      1437);     break;
                case eAlertType.TIME_UP:          text = ComMessage.GetText(ComMessage.eMesData.COMMON,      1436);     break;
                case eAlertType.NOT_BUILT_INN:    text = ComMessage.GetText(ComMessage.eMesData.COMMON,      1440);     break;
                case eAlertType.NOT_BUILT_TRADE:  text = ComMessage.GetText(ComMessage.eMesData.COMMON,      1441);     break;
                default:                   text = ComMessage.GetText(ComMessage.eMesData.COMMON,      1435);    break;
            }

            ComAlart.SetNormalSSWindowOk( 0, text );

            // Enable is set true so the menu counts as active while the alert is up, even when
            // INIT stopped before building the display.
            m_Enable = true;
            m_StepSub = 0;
        }

        if( m_StepSub == 0 )
        {
            ComAlart.eButton inputButton = ComAlart.GetInputButton();

            // Only OK is acted on. It returns to m_StepRet if one is set (DISP_MENU after a
            // facility alert), or goes to EXIT otherwise. It then clears m_StepRet so the next
            // alert defaults to EXIT.
            switch( inputButton )
            {
            case ComAlart.eButton.OK:
                {
                    if( m_StepRet != eSTEP.NONE )
                    {
                        m_StepReq = m_StepRet;
                    }
                    else
                    {
                        m_StepReq = eSTEP.EXIT;
                    }

                    m_StepRet = eSTEP.NONE;
                }
                break;
            }
        }
    }

    private void StepMenu()
    {
        //初回はイベントのBGMをかける
        if (IsFirstStep)
        {
            PlayBgm(ComUser.PeriodEventBgmId);
            m_StepSub = (int)eStepMenu.START;
        }

        //開始
        if (m_StepSub == (int)eStepMenu.START && Fader.FadeInNow(true))
        {
            m_DispMenu.ResetButtonInfo();
            m_DispMenu.TouchEnable = true;

            m_StepSub = (int)eStepMenu.MAIN;
        }

        //待機
        if (m_StepSub == (int)eStepMenu.MAIN)
        {
            switch (m_DispMenu.SelectButtonId)
            {
                case VillagePeriodEventDisp.eBUTTON.BACK:
                {
                    m_StepReq = eSTEP.EXIT;
                }
                break;
                
                // With a drama, BUTTON_01 replays it after a fade-out and does not lead to a jump;
                // if DramaStart fails, the menu goes back to START. Without a drama, BUTTON_01
                // selects event index 0.
                case VillagePeriodEventDisp.eBUTTON.BUTTON_01:
                {
                    //ドラマがある場合
                    if (ComUser.IsPeriodEventDrama)
                    {
                        if (Fader.FadeOutNow(true))
                        {
                            if (ComDrama.DramaStart(ComUser.PeriodEventDramaId, true, null, Render2DManager.eLayer.CEN_TOP))
                            {
                                m_StepSub = (int)eStepMenu.DRAMA;
                            }
                            else
                            {
                                m_StepSub = (int)eStepMenu.START;
                            }
                        }
                    }
                    else
                    {
                        m_SelectEventIdx = 0;
                        m_StepSub = (int)eStepMenu.JUMP;
                    }
                }
                break;

                case VillagePeriodEventDisp.eBUTTON.BUTTON_02:
                case VillagePeriodEventDisp.eBUTTON.BUTTON_03:
                case VillagePeriodEventDisp.eBUTTON.BUTTON_04:
                case VillagePeriodEventDisp.eBUTTON.BUTTON_05:
                case VillagePeriodEventDisp.eBUTTON.BUTTON_06:

                    // The index is the button's enum value minus 2. When the drama is shown,
                    // BUTTON_01 is the drama button and not an event, so the index is lowered by
                    // one more to keep it aligned with the type list.
                    m_SelectEventIdx = (int)m_DispMenu.SelectButtonId - 2;

                    //ドラマがある場合
                    if (ComUser.IsPeriodEventDrama)
                    {
                        m_SelectEventIdx--;
                    }

                    m_StepSub = (int)eStepMenu.JUMP;
                    break;

                default:
                {
                    // Any other button that was pressed is cleared, and input is turned back on.
                    if (m_DispMenu.SelectButtonId != VillagePeriodEventDisp.eBUTTON.NONE)
                    {
                        m_DispMenu.ResetButtonInfo();
                        m_DispMenu.TouchEnable = true;
                    }
                }
                break;
            }
        }

        //村ドラマ待ち
        else if (m_StepSub == (int)eStepMenu.DRAMA)
        {
            //再生終了
            if( ComDrama.IsDramaPlayEnd() 
                && Fader.FadeOutNow(true) )
            {
                ComDrama.DramaReset();
                PlayBgm(ComUser.PeriodEventBgmId);

                m_StepSub = (int)eStepMenu.START;
            }
        }

        //ジャンプ先を決める
        else if (m_StepSub == (int)eStepMenu.JUMP)
        {
            //ショップだけはリソースが必要なのでやり方を変える
            if (ComUser.PeriodEventTypeList[m_SelectEventIdx] == (int)ePeriodEventType.SHOP)
            {
                m_StepReq = eSTEP.DISP_SHOP;
            }
            else if ( ComUser.PeriodEventTypeList[m_SelectEventIdx] == ((int)ePeriodEventType.INN) && ComUser.ChkFacPlacement( eBuildType.FAC_INN ) <= 0 )
            {
                m_AlertType = eAlertType.NOT_BUILT_INN;
                m_StepRet = eSTEP.DISP_MENU;
                m_StepReq = eSTEP.DISP_ALERT;
            }
            else if ( ComUser.PeriodEventTypeList[m_SelectEventIdx] == ((int)ePeriodEventType.TRADE) && ComUser.ChkFacPlacement( eBuildType.TRADE ) <= 0)
            {
                m_AlertType = eAlertType.NOT_BUILT_TRADE;
                m_StepRet = eSTEP.DISP_MENU;
                m_StepReq = eSTEP.DISP_ALERT;
            }
            else
            {
                //フェードアウト
                if (Fader.FadeOutNow(true))
                {
                    //-----------------------------------------
                    switch ((ePeriodEventType)ComUser.PeriodEventTypeList[m_SelectEventIdx])
                    {
                    //村画面
                    case ePeriodEventType.VILLAGE:
                        m_NextScene = VillageMain.eVilScene.HOME;
                        break;

                    case ePeriodEventType.QUEST_STORY:
                        {
                            // The detail value at the same index is passed on as the target for
                            // the solo menu. QUEST_CORPS uses the EVENT group, the same as
                            // QUEST_EVENT.
                            m_VillageMain.SoloMain.SetStartDirectMenu(
                                VillageSoloMain.eGroupType.STORY, ComUser.PeriodEventDtlList[m_SelectEventIdx]);

                            //BGMは個別で調整する
                            m_VillageBgm = VillageSoundMain.eBgmType.NONE;
                            
                            m_NextScene = VillageMain.eVilScene.SOLO;
                        }
                        break;

                    case ePeriodEventType.QUEST_CHARA:
                        {
                            m_VillageMain.SoloMain.SetStartDirectMenu(
                                VillageSoloMain.eGroupType.SUB, ComUser.PeriodEventDtlList[m_SelectEventIdx]);

                            //BGMは個別で調整する
                            m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                            m_NextScene = VillageMain.eVilScene.SOLO;
                        }
                        break;

                    case ePeriodEventType.QUEST_EVENT:
                        {
                            m_VillageMain.SoloMain.SetStartDirectMenu(
                                VillageSoloMain.eGroupType.EVENT, ComUser.PeriodEventDtlList[m_SelectEventIdx]);

                            //BGMは個別で調整する
                            m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                            m_NextScene = VillageMain.eVilScene.SOLO;
                        }
                        break;

                    case ePeriodEventType.QUEST_CORPS:
                        {
                            m_VillageMain.SoloMain.SetStartDirectMenu(
                                VillageSoloMain.eGroupType.EVENT, ComUser.PeriodEventDtlList[m_SelectEventIdx]);

                            //BGMは個別で調整する
                            m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                            m_NextScene = VillageMain.eVilScene.SOLO;
                        }
                        break;

                    case ePeriodEventType.ENHANCE:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.ENHANCE;
                        break;

                    // VILLAGE and DEVELOP keep the saved village BGM, so FINISH plays it again.
                    // Every other destination clears it.
                    case ePeriodEventType.DEVELOP:
                        m_NextScene = VillageMain.eVilScene.MAP_DEVELOP;
                        break;

                    case ePeriodEventType.GACHA:
                        // For gacha, the detail value at the same index is passed as the third
                        // initial parameter of the gacha view.
                        GachaMainView.SetInitParam( null, null, ComUser.PeriodEventDtlList[m_SelectEventIdx] );

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.GACHA_VIEW;
                        break;

                    case ePeriodEventType.LIST_CHARA:
                        m_VillageMain.InfoListMain.SetStartDirectMenu(VillageInfoListMain.eTAB_TYPE.CHARA);

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;
                        
                        m_NextScene = VillageMain.eVilScene.INFO_LIST;
                        break;

                    case ePeriodEventType.TITLE:
                        
                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.TITLE;
                        break;

                    case ePeriodEventType.EXPEDITION:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.EXPEDITION_VIEW;
                        break;

                    case ePeriodEventType.ARENA:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.ARENATOP_VIEW;
                        break;

                    case ePeriodEventType.CORPS:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.BTL_RUIN;
                        break;

                    case ePeriodEventType.BAR:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.FAC_BAR;
                        break;
                    case ePeriodEventType.INN:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.FAC_INN;
                        break;

                    case ePeriodEventType.TRADE:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.TRADE_VIEW;
                        break;

                    case ePeriodEventType.ACHIEVE:

                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.ACH_MAIN;
                        break;
                    //-----------------------------------------
                    default:
                        //BGMは個別で調整する
                        m_VillageBgm = VillageSoundMain.eBgmType.NONE;

                        m_NextScene = VillageMain.eVilScene.HOME;
                        break;
                    }

                    // EXIT starts on the next frame, with the period still active, and it runs
                    // FINISH, which switches to m_NextScene.
                    m_StepReq = eSTEP.EXIT;
                }
            }
        }
    }

    //ショップ
    private void StepShop()
    {
        if (IsFirstStep)
        {
            ComShop.eTabType selectTab = ComShop.eTabType.MAG_STONE;

            // Detail values 0 to 6 are used directly as the shop tab, so 3 opens (eTabType)3.
            // Values such as -1 or 7 fall back to MAG_STONE.
            if (    ComUser.PeriodEventDtlList[m_SelectEventIdx] > -1
                 && ComUser.PeriodEventDtlList[m_SelectEventIdx] < 7)
            {
                selectTab = (ComShop.eTabType)ComUser.PeriodEventDtlList[m_SelectEventIdx];
            }
            
            ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, selectTab);

            // The first frame only requests the shop. Because of the else, detection starts on the
            // next frame.
            m_StepSub = 0;
        }
        else
        {
            //開始検知
            if (m_StepSub == 0)
            {
                // The code first waits for the shop to report that it is open, then for it to
                // close, and only then returns to the menu. This stops the menu from coming back
                // before the shop has shown.
                if (ComUpdate.Instance.Shop.ChkShopOpen())
                {
                    m_StepSub++;
                }
            }

            //終了待ち
            else if (m_StepSub == 1)
            {
                //ショップの更新が完了したら戻る
                if (ComUpdate.Instance.Shop.ChkShopOpen() == false)
                {
                    m_StepReq = eSTEP.DISP_MENU;
                }
            }
        }
    }

    //BGM再生
    private void PlayBgm(int bgmNo)
    {
        // A BGM number with no matching type falls back to the village BGM, so the call always
        // plays something.
        VillageSoundMain.eBgmType bgmType = VillageSoundMain.GetBgmType(bgmNo);

        if (bgmType == VillageSoundMain.eBgmType.NONE)
        {
            //該当するBGMがなければ村のBGMにする
            bgmType = VillageSoundMain.eBgmType.VILLAGE;
        }

        m_VillageMain.SoundMain.PlayBgm(bgmType);
    }
}
