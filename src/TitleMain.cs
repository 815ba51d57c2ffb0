/*
 * Runs the title scene as a state machine that advances one frame at a time. ContMain is called
 * once per update. It first applies any step that SetMainStepReq requested on the previous frame,
 * then advances a per-step frame counter, then calls the Cont* handler for the current eMainStep.
 * Startup goes through push settings, the server version and maintenance checks, and loading of
 * the asset list and title texture while the logo plays. After that come data installation, the
 * agreement pack and the title screen, which branches to terms, voice setup, a game-close refund
 * notice or login. The flags m_VerApriNewFg, m_MenteFg and m_GameCloseFg are shared across steps;
 * they make loading steps pass through and a shutdown dialog take the place of the title.
 */
using UnityEngine;

public class TitleMain
{
    /// <summary>
    /// Logo timing in seconds. Both are multiplied by AppEnv.GetFrameRate() and compared against
    /// the frame counter of WAIT_LOGO. At 30 fps, a touch can skip the logo from frame 6 onward,
    /// and the logo ends on its own at frame 54.
    /// </summary>
    private const float LOGO_SEC_MIN = 0.2f;
    private const float LOGO_SEC_MAX = 1.8f;

    // 変数
    //  表示
    private TitleDisp2DMain m_Disp2D;         // 2D表示
    private TitleDisp2DLogo m_DispLogo;       // 2D表示/ロゴ

    //  バージョンアップ
    private TitleInstall m_Install;           // インストール

    //  サウンド
    private TitleSound m_Sound;               // サウンド

    //  入力
    private TitleCheckVersion m_CheckVersion; // バージョンチェック

    //  利用規約
    private TitleTerms m_Terms;               // 利用規約

    //  ログイン
    private TitleLogin m_Login;                             // ログイン
    /// <summary>
    /// Index 0 is shown on non-phone platforms in a window with no buttons. On phones, index 1 is
    /// used for iOS and index 2 for any other phone, both with an OK button; see ContShutdownWait1.
    /// </summary>
    private string[] m_ApriUpdateText = new string[]
    {
        "ゲームアプリが更新されました。\nゲームウィンドウを閉じて、再起動してください。",
        "ゲームアプリが更新されました。\nAppstore からダウンロードしてください。",
        "ゲームアプリが更新されました。\nGoogle Play ストアからダウンロードしてください。",
    };
    /// <summary>
    /// ContInstallErrorWait indexes this array by the integer value of eInstErrorType, so OTHER (0)
    /// picks the first entry and FILE_NONE (1) picks the second. The entries must stay in the same
    /// order as that enum.
    /// </summary>
    private string[] m_NetFailedText = new string[]
    {
        "エラーコード:00021\nデータダウンロードに失敗しました。\n通信環境を確認してください。",
        "エラーコード:00022\nデータダウンロードに失敗しました。\n通信環境を確認してください。",
    };
    /// <summary>
    /// Shown once by ContIphone4sAlart, and only while ComUpdate reports the low-texture flag.
    /// </summary>
    private string[] m_Iphone4sText = new string[]
    {
        "お客様のお使いの端末は非推奨端末となりますので、\n動作が不安定となる場合があります。\n推奨端末については公式サイトをご確認ください"
    };

    private TitleLinkage m_Linkage;                         // 引き継ぎサーバーとの通信

    private TitlePushSetting m_PushSetting;                 // Pushセッティング

    private ComDownload m_Download;                         // データダウンロード

    //  通信
    private TitleNetVerChk m_NetVerChk;                     // バージョンチェック
    private TitleNetLoginStart m_NetLoginStart;             // ログイン開始
    private TitleNetDorbetorLogin m_NetDorbetorLogin;               // ログイン開始/アカウント

    private TitleNetRegistUserName m_NetRegistUserName;     // ユーザー名の登録
    private TitleNetCreateGameData m_NetCreateGameData;     // ゲームデータの作成
    private TitleNetMenteChk m_NetMenteChk;                 // メンテナンスチェック
    /// <summary>
    /// Created on the first visit to WAIT_GAME_CLOSE2 and then kept. Later visits find it non-null,
    /// skip sending a new request, and reuse the result already stored in m_MagStoneData2.
    /// </summary>
    private MagicStoneNetGetMagicStoneDetail m_MagStoneDetail;
    private CallBackResultData m_MagStoneData1;
    private MagicStoneTool.MagicStoneWorkData m_MagStoneData2;

    //  ステップ
    private eMainStep m_MainStep = eMainStep.INIT_START;
    /// <summary>
    /// Written by SetMainStepReq and by the MainStepReq setter. ContMain copies it into m_MainStep
    /// only at the start of the next frame, so a handler that requests a step still finishes its
    /// current frame in the old step.
    /// </summary>
    private eMainStep m_MainStepReq = eMainStep.INIT_START;
    /// <summary>
    /// Frames spent in the current main step. It is reset to -1 on a step change and advanced
    /// before dispatch, so handlers treat 0 as the first frame and do their one-time setup then.
    /// Requesting the step that is already current does not reset it.
    /// </summary>
    private int m_CntMainStep = -1;

    private eNewGameStep m_NewGameStep = eNewGameStep.WAIT_INPUT;
    private eNewGameStep m_NewGameStepReq = eNewGameStep.WAIT_INPUT;
    /// <summary>
    /// Same scheme as m_CntMainStep, applied to the eNewGameStep sub-machine that runs inside
    /// WAIT_NEW_GAME.
    /// </summary>
    private int m_CntNewGameStep = -1;

    //  部分データ
    private eInstErrorType m_InstallErrorType = eInstErrorType.OTHER;
    /// <summary>
    /// Result of m_Install.ContMain. ContDataInstall treats 0 as done, 1 or more as an error, and
    /// anything else as still running.
    /// </summary>
    private int m_InstallResult = -1;
    private int m_InstallPer = -1;
    private int m_InstallFileMax = -1;
    private int m_InstallFileNum = -1;
    private eRefundAccStep m_RefundAccStep;
    private string m_RefundMes = string.Empty;
    private string m_RefundAddress = string.Empty;
    /// <summary>
    /// Set in CHK_VERSION2 when ComVersion.ChkApriVersion reports a newer app. From then on,
    /// asset-list and title loading pass through, and WAIT_NEW_APRI shows the update dialog instead
    /// of continuing.
    /// </summary>
    private bool m_VerApriNewFg = false;

    //  フラグ
    private bool m_NextSceneReq = false;
    private bool m_UserNameEntryReq = false;                // 入力を終了させる
    private bool m_ReturnTitleFg = false;                   // タイトルに戻る
    private bool m_UserNameCompFg = false;                  // ユーザー名の設定完了
    private bool m_LogoSkipFg = false;                      // ロゴ飛ばし
    private bool m_LoginFg = false;
    private bool m_DownloadReqFg = false;
    /// <summary>
    /// True after the user confirms an install error. It tells ContDataInstall not to call
    /// InitStart again on re-entry, and ContInitStart clears it.
    /// </summary>
    private bool m_InstallErrorAfter = false;
    /// <summary>
    /// Set only when the maintenance check fails with result code -19005. ContMenteCheck1 clears it
    /// on the first frame of each check, so returning to CHK_VERSION1 re-evaluates it.
    /// </summary>
    private bool m_MenteFg = false;
    /// <summary>
    /// Raised by ChkSleep when ComUpdate reports the first frame after a sleep. Only ContTitleWait
    /// acts on it, so it stays set through other steps until the title screen is reached.
    /// WAIT_GET_FILE_VERSION clears it once the version request succeeds.
    /// </summary>
    private bool m_SleepFg = false;
    private bool m_GameCloseFg = false;
    private bool m_GameCloseBeforeFg = false;
    private string m_GameCloseMes = string.Empty;

    //  進行
    public enum eMainStep
    {
        /// <summary>
        /// The order of these values matters. Many handlers advance with m_MainStep + 1, and
        /// LOAD_TITLE2 uses + 2 to skip WAIT_LOGO. Inserting or reordering entries changes where
        /// those transitions land, for example WAIT_VOICE + 1 must stay WAIT_DOWNLOAD.
        /// </summary>
        INIT_START = 0,     // 初期化スタート
        CHK_PUSH_SETTING,    // Push設定
        CHK_PNOTE_SETTING,   // Push設定
        CHK_VERSION1,
        CHK_VERSION2,
        CHK_MENTE1,
        LOAD_ASSET_LIST,     // ファイル一覧読み込み
        LOAD_TITLE1,
        LOAD_TITLE2,
        WAIT_LOGO,          // SEGAロゴ待ち

        CHK_IPHONE4S,       // iPhone4S警告

        WAIT_NEW_APRI,      // 新アプリ導入待ち

        DATA_INSTALL,       // データ有効化チェック
        LOAD_AGREEMENT,
        WAIT_TITLE,         // タイトル画面待ち
        WAIT_TERMS,
        WAIT_GAME_CLOSE1,
        WAIT_GAME_CLOSE2,
        WAIT_GAME_CLOSE3,
        WAIT_GAME_CLOSE4,
        WAIT_VOICE,
        WAIT_DOWNLOAD,      // ダウンロード待ち
        WAIT_LINKAGE,       // 引継ぎ実行
        WAIT_CASHE,         // キャッシュ状況待ち

        END_TITLE,          // タイトル終了
        ACCESS_LOGIN,
        WAIT_LOGIN,         // ログイン待ち
        WAIT_NEW_GAME,      // 新規ゲーム始め
        WAIT_DL_TUTORIAL,   // 初期データ用チュートリアルDL
        WAIT_NO_CONNECT,    // 接続できない（登録無し）
        WAIT_NET_ERROR,     // 通信エラー
        WAIT_INSTALL_ERROR, // 有効化エラー
        WAIT_GET_FILE_VERSION,   // ファイルバージョン取得
        SET_NEXT_SCENE,     // 次のシーンをセットする

        NUM,
    };
    //  タイトルBGM(ComBgmParam.m_BgmDataList の並び、先頭がタイトルの bgmXXX)
    public enum eBgmAdxPattern
    {
        NORMAL_VILLAGE = 0,
    }
    //  新規ゲーム
    public enum eNewGameStep
    {
        /// <summary>
        /// Sub-steps of WAIT_NEW_GAME. WAIT_INPUT leads to WAIT_ACCESS1, then WAIT_ACCESS2, then
        /// WAIT_COMPLETE. The handlers for WAIT_OVERLAP and WAIT_NET_ERROR do nothing in this
        /// class.
        /// </summary>
        WAIT_INPUT = 0,     // 入力待ち
        WAIT_ACCESS1,       // 設定の通信
        WAIT_ACCESS2,       // 追加の通信
        WAIT_COMPLETE,      // 完了
        WAIT_OVERLAP,       // 重複
        WAIT_NET_ERROR,     // 通信エラー

        NUM,
    }
    //  有効化処理エラー値
    public enum eInstErrorType
    {
        /// <summary>
        /// These values double as indices into m_NetFailedText.
        /// </summary>
        OTHER = 0,
        FILE_NONE,
        NUM,
    };
    private enum eRefundAccStep
    {
        INIT_START = 0,
        NUM,
    }

    // プロパティ
    public TitleInstall Install
    {
        get { return m_Install; }
    }
    public TitleSound Sound
    {
        get { return m_Sound; }
    }
    public TitleLogin Login
    {
        get { return m_Login; }
    }
    public TitleNetLoginStart NetLoginStart
    {
        get { return m_NetLoginStart; }
    }
    public TitleNetDorbetorLogin NetDorbetorLogin
    {
        get { return m_NetDorbetorLogin; }
    }

    /// <summary>
    /// Set by ContNextSceneWait once SET_NEXT_SCENE is reached; the setter lets the owner clear it.
    /// </summary>
    public bool NextSceneReq
    {
        get { return m_NextSceneReq; }
        set { m_NextSceneReq = value; }
    }
    public eMainStep MainStep
    {
        get { return m_MainStep; }
    }
    public eMainStep MainStepReq
    {
        get { return m_MainStepReq; }
        // Like SetMainStepReq, writing here takes effect only on the next ContMain call.
        set { m_MainStepReq = value; }
    }
    public eNewGameStep NewGameStep
    {
        get { return m_NewGameStep; }
    }
    public string GameCloseMes
    {
        get { return m_GameCloseMes; }
        set { m_GameCloseMes = value; }
    }
    public int CntMainStep
    {
        get { return m_CntMainStep; }
    }
    public int CntNewGameStep
    {
        get { return m_CntNewGameStep; }
    }
    public int InstallPer
    {
        get { return m_InstallPer; }
        set { m_InstallPer = value; }
    }
    public int InstallFileMax
    {
        get { return m_InstallFileMax; }
        set { m_InstallFileMax = value; }
    }
    public int InstallFileNum
    {
        get { return m_InstallFileNum; }
        set { m_InstallFileNum = value; }
    }
    public eInstErrorType InstallErrorType
    {
        get { return m_InstallErrorType; }
        set { m_InstallErrorType = value; }
    }
    public bool UserNameEntryReq
    {
        get { return m_UserNameEntryReq; }
        set { m_UserNameEntryReq = value; }
    }
    public bool ReturnTitleFg
    {
        get { return m_ReturnTitleFg; }
        set { m_ReturnTitleFg = value; }
    }
    public bool UserNameCompFg
    {
        get { return m_UserNameCompFg; }
        set { m_UserNameCompFg = value; }
    }
    public bool LoginFg
    {
        get { return m_LoginFg; }
        set { m_LoginFg = value; }
    }
    public bool SleepFg
    {
        get { return m_SleepFg; }
        set { m_SleepFg = value; }
    }
    public bool GameCloseFg
    {
        get { return m_GameCloseFg; }
        set { m_GameCloseFg = value; }
    }
    public bool GameCloseBeforeFg
    {
        get { return m_GameCloseBeforeFg; }
        set { m_GameCloseBeforeFg = value; }
    }

    // メソッド
    public TitleMain(TitleScene parent)
    {
        // インスタンスの作成
        m_Disp2D = new TitleDisp2DMain(this);   // 2D表示
        // Builds every helper up front, and helpers that call back into the title get this
        // instance. m_MagStoneDetail and its result holders are created later, on demand, in
        // ContGameCloseAccess.
        m_DispLogo = new TitleDisp2DLogo(this); // 2D表示/ロゴ
        m_Install = new TitleInstall(this);     // インストール
        m_Sound = new TitleSound(this);         // サウンド
        m_CheckVersion = new TitleCheckVersion();  // バージョンチェック
        m_Terms = new TitleTerms(this);          // 利用規約
        m_Login = new TitleLogin(this);            // ログイン
        m_Linkage = new TitleLinkage(this);     // 引き継ぎサーバーとの通信
        m_PushSetting = new TitlePushSetting(this);    // Pushセッティング
        m_Download = new ComDownload();       // データダウンロード
        //  Network
        m_NetVerChk = new TitleNetVerChk(this);          // バージョンチェック
        m_NetLoginStart = new TitleNetLoginStart();     // ログイン開始
        m_NetDorbetorLogin = new TitleNetDorbetorLogin();        // ログイン開始/アカウント

        m_NetRegistUserName = new TitleNetRegistUserName(); // ユーザー名の登録
        m_NetCreateGameData = new TitleNetCreateGameData(); // ゲームデータの作成
        m_NetMenteChk = new TitleNetMenteChk();       // メンテナンスチェック

        //	変数等の初期化
        m_SleepFg = false;
    }

    //------------------------------------------------------------------------------
    /*!
        @brief      マスターからの初期化開始
    */
    //------------------------------------------------------------------------------
    public void ContChangeScene()
    {
        // Dropping m_Login makes every later ContMain call return at once, which stops the state
        // machine. The display, terms, linkage and push helpers get their own ContChangeScene
        // calls afterwards.
        m_CheckVersion = null;
        m_Download = null;
        m_Login = null;

        m_Disp2D.ContChangeScene();
        m_DispLogo.ContChangeScene();
        m_Terms.ContChangeScene();
        m_Linkage.ContChangeScene();
        m_PushSetting.ContChangeScene();
    }

    //------------------------------------------------------------------------------
    /*!
        @brief      メイン制御(Update相当)
    */
    //------------------------------------------------------------------------------
    public void ContMain()
    {
        // After ContChangeScene nulls m_Login, this guard skips the step machine, the 2D display
        // update and the sleep check.
        if (m_Login == null)
        {
            return;
        }

        //  メインステップ
        if (m_MainStep != m_MainStepReq)
        {
            // A step change takes effect here, one frame after it was requested. Resetting the
            // counter to -1 makes the increment below yield 0 on the step's first frame.
            m_MainStep = m_MainStepReq;
            m_CntMainStep = -1;
        }
        Utility.AddCount(ref m_CntMainStep, 1);

        // Steps from CHK_VERSION1 through LOAD_TITLE2 also call ContLogoWait, so the logo keeps
        // animating while checks and loads run in the background. WAIT_GET_FILE_VERSION reuses
        // ContVersionCheck1 without the logo.
        switch (m_MainStep)
        {
            case eMainStep.INIT_START:             ContInitStart(); break;
            case eMainStep.CHK_PUSH_SETTING:       ContPushSetting(); break;
            case eMainStep.CHK_PNOTE_SETTING:      ContPnoteSetting(); break;
            case eMainStep.CHK_VERSION1:           ContVersionCheck1(); ContLogoWait(); break;
            // The version check may take several frames. The new-app flag is latched only once
            // m_CheckVersion.ContMain returns true, and the step then advances to CHK_MENTE1.
            case eMainStep.CHK_VERSION2: if (m_CheckVersion.ContMain()) { if (ComVersion.ChkApriVersion()) { m_VerApriNewFg = true; } SetMainStepReq(m_MainStep + 1); } ContLogoWait(); break;
            case eMainStep.CHK_MENTE1:             ContMenteCheck1(); ContLogoWait(); break;
            case eMainStep.LOAD_ASSET_LIST:        ContLoadAssetList(); ContLogoWait(); break;
            case eMainStep.LOAD_TITLE1: if (ContTitleLoad1()) { SetMainStepReq(m_MainStep + 1); } ContLogoWait(); break;
            case eMainStep.LOAD_TITLE2:            ContTitleLoad2(); ContLogoWait(); break;
            case eMainStep.WAIT_LOGO:              ContLogoWait(); break;
            case eMainStep.CHK_IPHONE4S:
                if (ContIphone4sAlart())
                {
                    SetMainStepReq(m_MainStep + 1);
                }
                break;
            case eMainStep.WAIT_NEW_APRI:
                // Maintenance or game close takes priority over an app update. If none of the
                // three flags is set, the machine moves on to DATA_INSTALL. Both shutdown dialogs
                // keep the machine here unless the user cancels from the maintenance one.
                if (m_MenteFg || m_GameCloseFg)
                {
                    ContShutdownWait2();
                }
                else if (m_VerApriNewFg)
                {
                    ContShutdownWait1();
                }
                else
                {
                    SetMainStepReq(m_MainStep + 1);
                }
                break;
            case eMainStep.DATA_INSTALL:
                ContDataInstall();
                // Requested on every frame spent in DATA_INSTALL, including the frame on which the
                // install finishes.
                ComDispIcon.Instance.SetDispOffReq();

                break;
            case eMainStep.LOAD_AGREEMENT:
                if (ContAgreementLoad())
                {
                    SetMainStepReq(m_MainStep + 1);
                }
                break;
            case eMainStep.WAIT_TITLE: ContTitleWait(); break;
            case eMainStep.WAIT_TERMS: ContTermsWait(); break;
            case eMainStep.WAIT_GAME_CLOSE1: ContAccessLogin(); break;
            case eMainStep.WAIT_GAME_CLOSE2: ContGameCloseAccess(); break;
            case eMainStep.WAIT_GAME_CLOSE3: ContGameCloseWait(); break;
            case eMainStep.WAIT_GAME_CLOSE4: break;
            case eMainStep.WAIT_VOICE: ContVoiceWait(); break;
            case eMainStep.WAIT_DOWNLOAD: ContDownloadWait(); break;
            case eMainStep.WAIT_LINKAGE: ContLinkageWait(); break;
            case eMainStep.WAIT_CASHE: ContCasheWait(); break;
            case eMainStep.END_TITLE: ContTitleFinish(); break;
            case eMainStep.ACCESS_LOGIN: ContAccessLogin(); break;
            case eMainStep.WAIT_LOGIN: ContWaitLogin(); break;
            case eMainStep.WAIT_NEW_GAME: ContWaitNewGame(); break;
            case eMainStep.WAIT_DL_TUTORIAL: ContWaitTutorial(); break;
            case eMainStep.WAIT_NO_CONNECT: ContNoConnectWait(); break;
            case eMainStep.WAIT_NET_ERROR: ContNetErrorWait(); break;
            case eMainStep.WAIT_INSTALL_ERROR: ContInstallErrorWait(); break;
            case eMainStep.WAIT_GET_FILE_VERSION: ContVersionCheck1(); break;
            case eMainStep.SET_NEXT_SCENE: ContNextSceneWait(); break;
        }



        // While an update, maintenance or game-close notice is pending, the title 2D display is
        // not updated and no BGM start is requested. The sleep check runs either way.
        if (!m_VerApriNewFg && !m_MenteFg && !m_GameCloseFg)
        {
            m_Disp2D.ContMain();
            m_Sound.SetBgmStartReq();
        }
        ChkSleep();
    }

    //------------------------------------------------------------------------------
    /*!
        @brief      主幹フェーズリクエスト
    */
    //------------------------------------------------------------------------------
    public void SetMainStepReq(eMainStep step)
    {
        // Only records the request; ContMain applies it at the start of the next frame and resets
        // the step counter then.
        m_MainStepReq = step;
    }

    //  初期化開始
    private void ContInitStart()
    {
        // Clears the backup parameters and the battle, tutorial and drama state, so each pass
        // through INIT_START starts from a clean slate. The step request is made before the
        // remaining setup, but it only applies on the next frame.
        VillageSoloBackupParam.Instance.Reset();
        VillageBtlRuinBackupParam.Instance.Reset();

        ComBattle.Reset();
        ComTutorial.Reset();
        ComDrama.Reset();
        SetMainStepReq(m_MainStep + 1);

        //  引継ぎ失敗時間チェック
        if (!m_Linkage.ChkLinkageFailedTime()) { ComOption.LinkageFailedClock = string.Empty; ComOption.LinkageFailedNum = 0; }
        //  Partytrack 初期化
        if (AppEnv.ChkAndroid())
        {
            Partytrack.start(0, "PARTYTRACK_ANDROID_APP_KEY");
        }
        else if (AppEnv.ChkIos())
        {
            Partytrack.start(0, "PARTYTRACK_IOS_APP_KEY");
        }

        // Reset so that a fresh start neither carries over a finished login nor skips InitStart
        // because of an earlier install error.
        m_LoginFg = false;
        m_InstallErrorAfter = false;
    }
    //  Push設定
    private void ContPushSetting()
    {
        //  フラグによって処理をスルー
        if (ComOption.PushNorticeCheckStep == 1) { }
        else
        {
            // A check step of exactly 1 forces the push-setting flow on any platform. Otherwise
            // only Android runs it, and only while the step is below 4; in every other case the
            // handler advances immediately.
            if (!AppEnv.ChkAndroid())
            {
                SetMainStepReq(m_MainStep + 1);
                return;
            }
            if (ComOption.PushNorticeCheckStep >= 4)
            {
                SetMainStepReq(m_MainStep + 1);
                return;
            }
        }
        //  流石に表示を毎回出すのは酷いので最初だけ表示させる
        if (m_CntMainStep == 0) { }
        //  Push設定　メイン
        if (m_PushSetting.ContMain()) { SetMainStepReq(m_MainStep + 1); }
        return;
    }

    //  Pnote設定
    private void ContPnoteSetting()
    {
        // Pass-through step: it always advances to CHK_VERSION1 on its first frame.
        SetMainStepReq(m_MainStep + 1);
        return;
    }
    //  iPhone4S警告
    private bool ContIphone4sAlart()
    {
        // Returns true without showing anything unless the low-texture flag is set. It also
        // returns true while HttpAdrData.ChkAccessApple is true.
        if (!ComUpdate.Instance.LowTextureFg) { return true; }
        if (HttpAdrData.ChkAccessApple()) { return true; }

        // The warning window is opened once, on the step's first frame; later frames only poll for
        // OK.
        if (m_CntMainStep == 0)
        {
            ComAlart.SetNormalSWindowOk(-1, new object[] { m_Iphone4sText[0] });
        }

        ComAlart.eButton btn = ComAlart.GetInputButton();
        if (btn == ComAlart.eButton.OK)
        {
            return true;
        }
        return false;
    }
    //  BGM読み込み
    private void ContBgmLoad()
    {
        // Advances only when the BGM read request returns 1; any other result leaves the step
        // unchanged, and the next frame asks again.
        if (AssetBundleData.ContReadReq(AssetBundleDef.eKind.BGM_DATA, 1, false) == 1)
        {
            SetMainStepReq(m_MainStep + 1);
        }
    }
    //  タイトル読み込み1
    private bool ContTitleLoad1()
    {
        //  準備中に失敗しているときはスルー
        if (m_VerApriNewFg || m_MenteFg || m_GameCloseFg)
        {
            // When a pending notice will replace the title, loading the title pack is skipped and
            // the step is treated as done.
            return true;
        }

        // A result of 1 finishes the load. Results 2 and 3 re-issue the request within the same
        // frame. Any other result returns false, so the next frame tries again.
        while (true)
        {
            switch (AssetBundleData.ContReadResourceNameReq("title_swf_pack", false, false))
            {
                case 1: return true;
                case 2:
                case 3: break;
                default: return false;
            }
        }
    }
    //  利用規約読み込み
    private bool ContAgreementLoad()
    {
        while (true)
        {
            // A pending error-page request stops the load, and the handler returns false so that
            // LOAD_AGREEMENT does not advance.
            if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
            {
                return false;
            }

            switch (AssetBundleData.ContReadResourceNameReq("use_agreement_pack", false, true))
            {
                case 1: return true;
                case 2:
                case 3: break;
                default: return false;
            }
        }
    }
    //  タイトル読み込み2
    private void ContTitleLoad2()
    {
        //  準備中に失敗しているときはスルー
        if (m_VerApriNewFg || m_MenteFg || m_GameCloseFg)
        {
            SetMainStepReq(m_MainStep + 1);
            return;
        }

        // The name is the title texture number padded to three digits: number 7 becomes
        // "title_bg007". Numbers of 1000 or more simply produce more digits.
        string texName = "title_bg" + ComVersion.TitleTexNo.ToString("d3");
        int fileNo = AssetBundleData.ChkFileName(texName, 0);
        switch (AssetBundleData.ContReadReq(fileNo, false, true))
        {
            // On success the background is set. Texture numbers of 500 or more turn off the logo
            // overlay, so 499 keeps it and 500 drops it.
            case 1:
                m_Disp2D.TitleBgTexName = texName;
                if (ComVersion.TitleTexNo >= 500) { m_Disp2D.LogoFg = false; }
                else { m_Disp2D.LogoFg = true; }
                break;
            // Results 2 and 3 fall through to the rest of the setup without assigning a background
            // texture name; other results return and retry next frame.
            case 2:
            case 3:
                break;
            default:
                //  読み込み中
                return;
        }

        // Runs once the read has settled. It initialises the title display, marks loaded asset
        // data for deletion and fades in if the screen is faded out.
        m_Disp2D.ContInitStart();
        AssetBundleData.SetDeleteAll(false);
        if (Fader.ChkFadeOut()) { Fader.StartFadeIn(); }

        //  ロゴ表示済みならロゴ待ちを飛ばす
        if (ComUser.DorbetorLogoFg) { SetMainStepReq(m_MainStep + 2); }
        else { SetMainStepReq(m_MainStep + 1); }
    }
    //  バージョンチェック
    private void ContVersionCheck1()
    {
        //  通信リクエスト
        if (m_CntMainStep == 0)
        {
            // The request is sent on the step's first frame only. In WAIT_GET_FILE_VERSION the
            // data version number is also flagged for checking.
            m_NetVerChk.Request();
            if (m_MainStep == eMainStep.WAIT_GET_FILE_VERSION)
            {
                m_NetVerChk.ChkDataVerNo = true;
            }
        }
        //  通信結果確認
        if (m_NetVerChk.ChkSuccess())
        {
            // After a sleep this returns straight to the title screen and clears the sleep flag.
            // On the normal path CHK_VERSION1 advances to CHK_VERSION2.
            if (m_MainStep == eMainStep.WAIT_GET_FILE_VERSION)
            {
                m_SleepFg = false;
                SetMainStepReq(eMainStep.WAIT_TITLE);
            }
            else
            {
                SetMainStepReq(m_MainStep + 1);
            }
        }
        else if (m_NetVerChk.ChkFailed())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.TITLE_BEFORE1, m_NetVerChk.ResultCode, m_NetVerChk.ErrorMessage);
        }
        else if (m_NetVerChk.ChkError())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.TITLE_BEFORE2, m_NetVerChk.ResultCode, m_NetVerChk.ErrorMessage);
        }
    }
    private void ContMenteCheck1()
    {
        // During a game close the maintenance query is skipped, and the step moves on to
        // LOAD_ASSET_LIST.
        if (m_GameCloseFg)
        {
            SetMainStepReq(m_MainStep + 1);
            return;
        }

        //  通信リクエスト
        if (m_CntMainStep == 0)
        {
            m_NetMenteChk.Request();
            m_MenteFg = false;
        }
        //  通信結果確認
        if (m_NetMenteChk.ChkSuccess())
        {
            SetMainStepReq(m_MainStep + 1);
        }
        else if (m_NetMenteChk.ChkFailed())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.TITLE_BEFORE1, m_NetMenteChk.ResultCode, m_NetMenteChk.ErrorMessage);
        }
        else if (m_NetMenteChk.ChkError())
        {
            // This single error code turns the failure into the maintenance state instead of an
            // error page, and startup continues so that WAIT_NEW_APRI can show the maintenance
            // dialog.
            if (m_NetMenteChk.ResultCode == -19005)
            {
                m_MenteFg = true;
                SetMainStepReq(m_MainStep + 1);
            }
            else
            {
                SceneGame.SetErrorPage(eErrorType.TITLE_BEFORE2, m_NetMenteChk.ResultCode, m_NetMenteChk.ErrorMessage);
            }
        }
    }
    //  アセットリストダウンロード
    private void ContLoadAssetList()
    {
        //  準備中に失敗しているときはスルー
        if (m_VerApriNewFg || m_MenteFg || m_GameCloseFg)
        {
            SetMainStepReq(m_MainStep + 1);
            return;
        }

        // WAIT and FAILE both leave the step in place, so the list download is polled again on the
        // next frame; COMP and COMP_NEW both advance.
        switch (AssetBundleData.ContDownloadList())
        {
            case AssetBundleData.eDownloadStat.WAIT: break;
            case AssetBundleData.eDownloadStat.COMP:
            case AssetBundleData.eDownloadStat.COMP_NEW: SetMainStepReq(m_MainStep + 1); break;
            case AssetBundleData.eDownloadStat.FAILE: break;
        }
    }
    //  データの有効化
    private void ContDataInstall()
    {
        //  初期化
        if (m_CntMainStep == 0)
        {
            //  有効化開始（unityだからContで始める）
            if (!m_InstallErrorAfter) { m_Install.InitStart(); }

            // On the first frame, besides the conditional InitStart, a banner is requested and the
            // error type is reset to OTHER so that m_Install.ContMain can report a fresh value
            // through the ref argument.
            NoahHandler.requestBanner();
            m_InstallErrorType = eInstErrorType.OTHER;
        }

        //  処理
        m_InstallResult = m_Install.ContMain(ref m_InstallErrorType);
        //  正常終了
        if (m_InstallResult == 0)
        {
            // A result of 0 continues to the agreement pack. A result of 1 or more goes to the
            // error dialog, whose OK returns here with m_InstallErrorAfter set.
            SetMainStepReq(eMainStep.LOAD_AGREEMENT);
        }
        else if (m_InstallResult >= 1)
        {
            SetMainStepReq(eMainStep.WAIT_INSTALL_ERROR);
        }
        else
        {
            //  処理中
        }
    }
    //  ロゴ表示待ち
    private void ContLogoWait()
    {
        //  最初
        if (m_MainStep == eMainStep.CHK_VERSION1 && m_CntMainStep == 0)
        {
            // Runs on the first frame of CHK_VERSION1, which is also where ContShutdownWait2 and
            // ContWaitLogin send the machine back to, so every return there restarts the logo and
            // fades in.
            m_LogoSkipFg = false;
            m_DispLogo.ContInitStart();
            Fader.StartFadeIn();
        }

        //  ダイアログ表示中は操作不可
        if (ComAlart.ChkWindowDisp())
        {
        }
        else
        {
            //  待機中
            if (m_MainStep == eMainStep.WAIT_LOGO)
            {
                //  スキップ
                if (m_CntMainStep >= LOGO_SEC_MIN * AppEnv.GetFrameRate())
                {
                    // A touch counts only after the minimum time has passed, and never while an
                    // alert window is open.
                    if (GameInput.ChkTouchStart()) { m_LogoSkipFg = true; }
                }

                //  終了
                if (m_LogoSkipFg || (m_CntMainStep >= LOGO_SEC_MAX * AppEnv.GetFrameRate()))
                {
                    // The fade-out is requested every frame once ending begins. The step advances
                    // only after the fade completes, and the shown flag makes LOAD_TITLE2 skip
                    // WAIT_LOGO on later visits.
                    Fader.StartFadeOut();
                    if (Fader.ChkFadeOut())
                    {
                        SetMainStepReq(m_MainStep + 1);
                        ComUser.DorbetorLogoFg = true;
                    }
                }
            }
        }

        //  表示
        m_DispLogo.ContMain();
    }

    //  タイトル画面
    private void ContTitleWait()
    {

        //  サブの終了
        if (!m_Disp2D.TitleEndReq && !m_Disp2D.LogoEndFg)
        {
            // The Android back key is handled only while the title is neither ending nor past its
            // logo.
            ComUpdate.Instance.ChkAndroidBackKey();
        }
        if (m_SleepFg)
        {
            // A sleep return re-fetches the version before anything else happens on the title
            // screen.
            SetMainStepReq(eMainStep.WAIT_GET_FILE_VERSION);
            return;
        }

        if (m_Disp2D.LogoEndFg)
        {
            // The end-of-logo signal is consumed here. The next step is chosen in order: the
            // game-close notice first, then terms while TermsDate is 0 or less, then voice setup.
            m_Disp2D.LogoEndFg = false;
            if (m_GameCloseBeforeFg) { SetMainStepReq(eMainStep.WAIT_GAME_CLOSE1); }    // ゲーム終了前処理へ
            else if (ComOption.TermsDate <= 0) { SetMainStepReq(eMainStep.WAIT_TERMS); }    // プレイ条件から
            else { SetMainStepReq(eMainStep.WAIT_VOICE); }              // ボイス設定へ
        }
    }
    private void ContVoiceWait()
    {
        if (m_CntMainStep == 0)
        {
            // The voice dialog is shown only while the voice volume is still negative and the
            // low-texture flag is off; otherwise the step passes straight to WAIT_DOWNLOAD.
            if ((ComOption.VolVoice < 0) && !ComUpdate.Instance.LowTextureFg)
            {
                ComAlart.SetNormalSWindowYesNo(33);
            }
            else
            {
                SetMainStepReq(m_MainStep + 1);
                return;
            }
        }
        switch (ComAlart.GetInputButton())
        {
            case ComAlart.eButton.DECIDE:
                // DECIDE stores volume 80 and CANCEL stores 0, and both save the options, so the
                // dialog does not come back once a choice is made.
                ComOption.VolVoice = 80;
                ComOption.ContSave();
                SetMainStepReq(m_MainStep + 1);
                break;
            case ComAlart.eButton.CANCEL:
                ComOption.VolVoice = 0;
                ComOption.ContSave();
                SetMainStepReq(m_MainStep + 1);
                break;
        }
    }
    private void ContTermsWait()
    {
        if (m_CntMainStep == 0)
        {
        }

        switch (m_Terms.ContMain())
        {
            // m_Terms.ContMain returns 1 to continue to voice setup and 2 to go back to the title;
            // any other value keeps waiting.
            case 1: SetMainStepReq(eMainStep.WAIT_VOICE); break;
            case 2: SetMainStepReq(eMainStep.WAIT_TITLE); break;
        }
    }

    // タイトルバック－＞返金アナウンスページの表示
    private void ContGameCloseAccess()
    {
        // 返金ステータス発行
        if (m_CntMainStep == 0)
        {
            // The request is issued on the first visit only. A later visit requests the next step
            // directly, and the success check below, on the already-finished object, requests it
            // again with the stored values.
            if (m_MagStoneDetail == null)
            {
                m_MagStoneData1 = new CallBackResultData();
                m_MagStoneData2 = new MagicStoneTool.MagicStoneWorkData();

                m_MagStoneDetail = new MagicStoneNetGetMagicStoneDetail();
                m_MagStoneDetail.SetArgument(m_MagStoneData1, m_MagStoneData2);
                m_MagStoneDetail.RequestWithArgument();
            }
            else SetMainStepReq(m_MainStep + 1);
        }

        // The refund message and address are copied out for ContGameCloseWait. Both failure and
        // error go to the error-code page.
        if (m_MagStoneDetail.ChkSuccess())
        {
            string refundMes = m_MagStoneData2.m_RefundMessage;
            m_RefundMes = refundMes;
            m_RefundAddress = m_MagStoneData2.m_RefundAddress;
            SetMainStepReq(m_MainStep + 1);
        }
        else if (m_MagStoneDetail.ChkFailed() || m_MagStoneDetail.ChkError())
        {
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_MagStoneDetail.ResultCode, m_MagStoneDetail.ErrorMessage);
        }
    }

    private void ContGameCloseWait()
    {
        if (m_CntMainStep == 0)
        {
            // The refund window is configured once on the step's first frame; later frames only
            // read buttons.
            ComAlart.SetRefundWindow(m_RefundMes);
            ComAlart.SetHeaderText(36);
            ComAlart.SetButtonClearOffReq(ComAlart.eButton.DECIDE);
        }

        switch (ComAlart.GetInputButton())
        {
            case ComAlart.eButton.DECIDE:
                // DECIDE opens the refund address and stays in this step, so the window remains
                // for further input; only CANCEL returns to the title.
                ComUpdate.Instance.SetOpenBrowser(m_RefundAddress);
                break;

            case ComAlart.eButton.CANCEL:
                SetMainStepReq(eMainStep.WAIT_TITLE);
                break;
        }
    }

    private void ContDownloadWait()
    {
        // No download happens here: the step hands straight over to END_TITLE.
        SetMainStepReq(eMainStep.END_TITLE);
    }
    /// <summary>
    /// Reached through SetDataLinkageReq. While in this step, ContGuiMain also drives the linkage
    /// GUI, and completion returns to the title.
    /// </summary>
    private void ContLinkageWait()
    {
        //  引継ぎ完了
        if (m_Linkage.ContMain()) { SetMainStepReq(eMainStep.WAIT_TITLE); }
    }
    private void ContCasheWait()
    {
        if (m_CntMainStep == 0)
        {
            // Yes/no dialog on the first frame. DECIDE clears the asset cache and stays in this
            // step; CANCEL returns to the title.
            ComAlart.SetNormalSMWindowYesNo(31);
        }
        switch (ComAlart.GetInputButton())
        {
            case ComAlart.eButton.DECIDE:
                SetAssetReleadReq();
                break;
            case ComAlart.eButton.CANCEL:
                SetMainStepReq(eMainStep.WAIT_TITLE);
                break;
        }
    }
    private void ContTitleFinish()
    {
        if (m_CntMainStep == 0)
        {
            // On the first frame the banner is closed, the BGM is stopped and a fade-out starts.
            // Login begins only after the fade completes.
            NoahHandler.closeBanner();
            m_Sound.SetBgmStopReq();
            Fader.StartFadeOut();
        }

        if (Fader.ChkFadeOut()) { SetMainStepReq(eMainStep.ACCESS_LOGIN); }
    }
    //  ログイン
    private void ContAccessLogin()
    {
        if (m_CntMainStep == 0)
        {
        }

        // m_Login.ContMain returning true means login handling is done. This handler serves both
        // ACCESS_LOGIN and WAIT_GAME_CLOSE1, so the branches below check which step is running.
        if (m_Login.ContMain())
        {
            ComTutorial.IntroFg = false;

            //  新規作成フラグ
            if (m_Login.NewGameFg)
            {
                //ゲーム終了時
                if (m_MainStep == eMainStep.WAIT_GAME_CLOSE1)
                {
                    // In the game-close flow, an account that would be new cannot continue.
                    // Message 41 is shown and WAIT_GAME_CLOSE4 does nothing afterwards.
                    ComAlart.SetNormalSMWindowNone(41);
                    SetMainStepReq(eMainStep.WAIT_GAME_CLOSE4);
                    return;
                }

                ComTutorial.SetTutoResetFg();
                ComTutorial.IntroFg = true;
                if (m_MainStep == eMainStep.WAIT_GAME_CLOSE1) { SetMainStepReq(eMainStep.WAIT_GAME_CLOSE2); }
                else { SetMainStepReq(eMainStep.SET_NEXT_SCENE); }
            }
            else
            {
                // Existing players get their name registered as the replacement for the
                // player-name keyword before moving to the next scene, or, in the game-close flow,
                // to the refund lookup.
                MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
                MessageManager.Instance.ReplaceWord = ComUser.UserName;

                if (m_MainStep == eMainStep.WAIT_GAME_CLOSE1) { SetMainStepReq(eMainStep.WAIT_GAME_CLOSE2); }
                else { SetMainStepReq(eMainStep.WAIT_DL_TUTORIAL); }
            }
        }
    }
    //  ログイン待ち
    private void ContWaitLogin()
    {
        //  通信リクエスト
        if (m_CntMainStep == 0)
        {
            // The login request is sent on the first frame; results are polled each later frame.
            m_NetLoginStart.Request();
        }
        //  通信結果確認
        if (m_NetLoginStart.ChkSuccess())
        {
            // A successful login while ComUser.GameCloseFg is set still ends on the error page,
            // with code -30.
            if (ComUser.GameCloseFg)
            {
                //ゲーム終了メッセージ
                SceneGame.SetErrorPage(eErrorType.ERROR_CODE, -30, m_NetLoginStart.ErrorMessage, true);
            }
            else
            {
                MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
                MessageManager.Instance.ReplaceWord = ComUser.UserName;
                SetMainStepReq(eMainStep.WAIT_DL_TUTORIAL);
            }
        }
        else if (m_NetLoginStart.ChkFailed())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoginStart.ResultCode, m_NetLoginStart.ErrorMessage, true);
        }
        else if (m_NetLoginStart.ChkError())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoginStart.ResultCode, m_NetLoginStart.ErrorMessage, true);
        }
        else if (m_Disp2D.ReturnTitleFg)
        {
            // The return-to-title signal from the display is checked only when no login result has
            // arrived on this frame; it restarts from the version check.
            SetMainStepReq(eMainStep.CHK_VERSION1);
        }
    }

    //  ゲーム開始
    private void ContWaitNewGame()
    {
        if (m_CntMainStep == 0)
        {
            // Entering WAIT_NEW_GAME clears the name-entry, return and completion flags and
            // requests WAIT_INPUT. The sub-step switch below applies that request in the same
            // call.
            m_UserNameEntryReq = false;
            m_ReturnTitleFg = false;
            m_UserNameCompFg = false;

            // The sub-step counter resets only if the requested sub-step differs from the current
            // one. On the very first entry both are WAIT_INPUT, and the counter starts from its
            // initial -1.
            SetNewGameStepReq(eNewGameStep.WAIT_INPUT);
        }

        //  新規ゲームステップ
        if (m_NewGameStep != m_NewGameStepReq)
        {
            // Same deferred-request scheme as the main step: a new sub-step applies here and its
            // counter restarts at 0 after the increment.
            m_NewGameStep = m_NewGameStepReq;
            m_CntNewGameStep = -1;
        }
        Utility.AddCount(ref m_CntNewGameStep, 1);

        switch (m_NewGameStep)
        {
            case eNewGameStep.WAIT_INPUT: ContWaitNewGameWaitInput(); break;
            case eNewGameStep.WAIT_ACCESS1: ContWaitNewGameWaitAccess1(); break;
            case eNewGameStep.WAIT_ACCESS2: ContWaitNewGameWaitAccess2(); break;
            case eNewGameStep.WAIT_COMPLETE: ContWaitNewGameWaitComplete(); break;
            case eNewGameStep.WAIT_OVERLAP: ContWaitNewGameWaitOverlap(); break;
            case eNewGameStep.WAIT_NET_ERROR: ContWaitNewGameWaitNetError(); break;
        }

        // The return flag is set from outside through ReturnTitleFg and is checked after the
        // sub-step handler runs, so it wins over any sub-step request made on the same frame.
        if (m_ReturnTitleFg) { SetMainStepReq(eMainStep.CHK_VERSION1); }
    }
    public void SetNewGameStepReq(eNewGameStep step)
    {
        m_NewGameStepReq = step;
    }
    private void ContWaitNewGameWaitInput()
    {
        // UserNameEntryReq is set from outside through its property; until then this sub-step just
        // waits.
        if (m_UserNameEntryReq) { SetNewGameStepReq(eNewGameStep.WAIT_ACCESS1); }
    }
    private void ContWaitNewGameWaitAccess1()
    {
        if (m_CntNewGameStep == 0)
        {
            //  通信リクエスト
            m_NetRegistUserName.Request(); //  ユーザー名の設定
        }

        if (m_NetRegistUserName.ChkSuccess())
        {
            // After the name is registered, it becomes the replacement word for the player-name
            // keyword, and game-data creation follows.
            MessageManager.Instance.ReplaceKeyword = "{%プレイヤーネーム%}";
            MessageManager.Instance.ReplaceWord = ComUser.UserName;
            SetNewGameStepReq(eNewGameStep.WAIT_ACCESS2);
        }
        else if (m_NetRegistUserName.ChkFailed())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetRegistUserName.ResultCode, m_NetRegistUserName.ErrorMessage, true);
        }
        else if (m_NetRegistUserName.ChkError())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetRegistUserName.ResultCode, m_NetRegistUserName.ErrorMessage, true);
        }
    }
    private void ContWaitNewGameWaitAccess2()
    {
        if (m_CntNewGameStep == 0)
        {
            // Sent once on the sub-step's first frame. Success moves on to WAIT_COMPLETE, and both
            // failure and error go to the error-code page.
            m_NetCreateGameData.Request(); //  ゲームデータの作成
        }

        if (m_NetCreateGameData.ChkSuccess())
        {
            SetNewGameStepReq(eNewGameStep.WAIT_COMPLETE);
        }
        else if (m_NetCreateGameData.ChkFailed())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage, true);
        }
        else if (m_NetCreateGameData.ChkError())
        {
            //  エラー画面へ
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCreateGameData.ResultCode, m_NetCreateGameData.ErrorMessage, true);
        }
    }
    private void ContWaitNewGameWaitComplete()
    {
        if (m_CntNewGameStep == 0)
        {
        }
        // Waits for UserNameCompFg from outside. It then goes to the tutorial step when
        // ComUser.DorbetorLoginFg is set, and otherwise to a separate login request.
        if (m_UserNameCompFg)
        {
            if (ComUser.DorbetorLoginFg) { SetMainStepReq(eMainStep.WAIT_DL_TUTORIAL); }
            else { SetMainStepReq(eMainStep.WAIT_LOGIN); }
        }
    }
    private void ContWaitNewGameWaitOverlap()
    {
        if (m_CntNewGameStep == 0)
        {
        }
    }
    private void ContWaitNewGameWaitNetError()
    {
        if (m_CntNewGameStep == 0)
        {
        }
    }

    //  初期ダウンロード用チュートリアル
    private void ContWaitTutorial()
    {
        // Pass-through: no tutorial download happens here, and the step moves straight to
        // SET_NEXT_SCENE.
        SetMainStepReq(eMainStep.SET_NEXT_SCENE);
    }

    //  接続できない（ユーザ登録無しではDLできない）
    private void ContNoConnectWait()
    {
    }
    //  通信エラー
    private void ContNetErrorWait()
    {
        //  エラー画面へ
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetVerChk.ResultCode, m_NetVerChk.ErrorMessage, true);
    }
    //  アプリ終了待ち1（バージョンアップ)
    private void ContShutdownWait1()
    {
        if (m_CntMainStep == 0)
        {
            if (AppEnv.ChkPhone())
            {
                // Message index 1 is used on iOS and index 2 on any other phone.
                int textIndex = 0;
                if (AppEnv.ChkIos()) { textIndex = 1; }
                else { textIndex = 2; }
                ComAlart.SetNormalSMWindowOk(-1, new object[] { m_ApriUpdateText[textIndex] });
                ComAlart.SetButtonClearOffReq(ComAlart.eButton.OK);
            }
            else
            {
                // Non-phone platforms get the first message in a window with no buttons, so this
                // step has no way out.
                ComAlart.SetNormalSMWindowNone(-1, new object[] { m_ApriUpdateText[0] });
            }
        }

        ComAlart.eButton btn = ComAlart.GetInputButton();
        if (btn == ComAlart.eButton.OK)
        {
            // OK opens the store page without leaving the step, so the dialog state persists.
            ComUpdate.Instance.SetOpenBrowser(HttpAdrData.GetStoreSiteCommonUrl());
        }
    }

    //  アプリ終了待ち2（メンテナンス）
    private void ContShutdownWait2()
    {
        if (m_CntMainStep == 0)
        {
            if (m_GameCloseFg)
            {
                // A game close shows m_GameCloseMes with no buttons. Maintenance instead shows the
                // server's error message with a title button and a web-page button.
                ComAlart.SetNormalSMWindowNone(-1, new object[] { m_GameCloseMes });
            }
            else
            {
                // The yes/no window is restyled: CANCEL uses the title texture and DECIDE uses the
                // web-page texture.
                ComAlart.SetNormalSMWindowYesNo(-1, new object[] { m_NetMenteChk.ErrorMessage });
                ComAlart.SetButtonTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.TITLE);
                ComAlart.SetButtonTexture(ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.WEB_PAGE);
                ComAlart.SetButtonClearOffReq(ComAlart.eButton.DECIDE);
            }
        }

        switch (ComAlart.GetInputButton())
        {
            case ComAlart.eButton.DECIDE:

                ComUpdate.Instance.SetOpenBrowser(HttpAdrData.GetTeaserSiteCommonUrl() + "news/maintenance/");
                break;
            case ComAlart.eButton.CANCEL:
                // CANCEL restarts from the version check, which re-runs the maintenance query and
                // resets m_MenteFg on its first frame.
                SetMainStepReq(eMainStep.CHK_VERSION1);
                break;
        }
    }

    //  有効化エラー待ち
    private void ContInstallErrorWait()
    {
        if (m_CntMainStep == 0)
        {
            // The message is picked by the current error type, and the type is then reset to OTHER
            // for the next attempt.
            ComAlart.SetNormalSWindowOk(-1, new object[] { m_NetFailedText[(int)m_InstallErrorType] });
            m_InstallErrorType = eInstErrorType.OTHER;
        }

        ComAlart.eButton btn = ComAlart.GetInputButton();
        if (btn == ComAlart.eButton.OK)
        {
            // Going back to DATA_INSTALL with m_InstallErrorAfter set makes ContDataInstall skip
            // InitStart and continue polling m_Install.ContMain.
            SetMainStepReq(eMainStep.DATA_INSTALL);
            m_InstallErrorAfter = true;
        }
    }

    // スリープ復帰確認
    private void ChkSleep()
    {
        // Only the first frame after a sleep raises the flag; the flag is cleared elsewhere.
        if (ComUpdate.Instance.CntAfterSleep == 1)
        {
            m_SleepFg = true;
        }
    }
    // 次のシーンへ
    private void ContNextSceneWait()
    {
        if (m_CntMainStep == 0)
        {

        }

        // アセット情報を削除
        AssetBundleData.SetDeleteData("use_agreement_pack", false, false);

        // Raised on every frame spent in this step, after the agreement pack's asset data is
        // marked for deletion.
        m_NextSceneReq = true;
    }

    //  アセットキャッシュ全削除リクエスト
    public void SetAssetReleadReq()
    {
        // Records the reload request in the options and then clears Unity's cache through
        // Caching.CleanCache before showing message 32.
        ComOption.SetAssetReloadReq();
        UnityEngine.Caching.CleanCache();

        ComAlart.SetNormalSMWindowNone(32);
    }
    //  外部ストレージデータの引継ぎリクエスト
    public void SetDataLinkageReq()
    {
        // Writes the request field directly, which has the same effect as SetMainStepReq: the
        // switch to WAIT_LINKAGE happens on the next ContMain call.
        m_MainStepReq = eMainStep.WAIT_LINKAGE;
    }

    public void ContGuiMain()
    {
        m_Disp2D.ContGuiMain();
        // The linkage GUI is drawn only while the main step is WAIT_LINKAGE; the title display GUI
        // is drawn on every call.
        if (m_MainStep == eMainStep.WAIT_LINKAGE)
        {
            m_Linkage.ContGuiMain();
        }
    }
}
