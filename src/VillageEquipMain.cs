/*
 * Runs the weapon engage screen as a per-frame step machine. LOAD_ASSET loads the pop-up textures,
 * INIT_START sets up the 2D display and selection, and INIT_DIR_START loads the presentation
 * model. CONT_DIR runs the presentation until OK is pressed, and EXIT_ALL fades out and hands over
 * to the next village scene. Steps change by writing StepReq, which ContMain applies on its next
 * call while resetting the step counter, so each step does its one-time work when that counter is
 * 0. The 2D display and the model share the selection, DirFg and InputType through this class's
 * properties, and resume data decides which scene follows the exit.
 */
using UnityEngine;

public class VillageEquipMain
{
    // リジューム情報.
    public class MyResume : ComResume
    {
        public SelListTool.SelListWorkData m_SelList_WorkData = null;
        /// <summary>
        /// Scene entered after EXIT_ALL; set from the previous scene or the saved resume in
        /// ChkResume.
        /// </summary>
        public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;

        public MyResume(string a_name)
        {
            m_Name = a_name;
        }
    }

    /// <summary>
    /// Minimum presentation time in seconds before skipping is allowed; see ContDir.
    /// </summary>
    private const float DIR_MIN_SEC = 1.0f;

    // 各処理で変化する値.
    private int m_CntStep = -1;					// process内カウンタ.
    public enum eStep
    {
        LOAD_ASSET = 0,
        INIT_START,		// 画面初期化開始.
        INIT_DIR_START,	// 演出初期化開始.
        CONT_DIR,		// 演出継続.
        EXIT_ALL,		// 終了.

        NUM,
    };
    private eStep m_Step = eStep.LOAD_ASSET;
    /// <summary>
    /// Requested step; ContMain copies it into m_Step on its next call.
    /// </summary>
    private eStep m_StepReq = eStep.LOAD_ASSET;
    public enum eInputType
    {
        NONE = 0,		// 入力なし.
        EXIT,			// 入力：終了.
        DECIDE,			// 入力：決定.
        CHG_WEAPON_SEL,	// 選択状態の武器変更.
        CHG_CHARA_SEL,	// 選択状態のキャラクター変更.
        WEAPON_INFO,	// 武器情報.
        CHARA_INFO,		// キャラクター情報.
        NEXT,			// 入力：指輪演出.
        BACK,			// 入力：戻る.
        SKIP,			// 入力：演出スキップ.
        ENGAGE_OK,		// 指輪キャラ選択初期化画面「OK」.

        NUM,
    };
    /// <summary>
    /// Set by the 2D display's OK callback and read by ContDir.
    /// </summary>
    private eInputType m_InputType = eInputType.NONE;

    // 各処理で変化しない値.
    private VillageMain m_Main = null;
    private VillageEquipDisp2DMain m_Disp2DMain = null;
    private VillageEquipModel m_EquipModel = null;
    private VillageTextureAssetLoader m_TALoader = null;

    // 他クラス操作用.
    private int m_SelWeaponNo = -1;
    /// <summary>
    /// These keep the values given by the caller until InitStart replaces them with ComUser
    /// lookups; afterwards they are passed to ComUser.GetOwnerWeapon and GetOwnerChara.
    /// </summary>
    private int m_SelCharaNo = -1;
    // この画面に入った直後の武器IDを保持しておく.
    private int m_SelWeaponPrevNo = -1;

    // 武器強化演出の指輪キャラ選択初期化中かどうか.
    private bool m_DirFg = false;

    // リジューム処理.
    private MyResume m_MyResume = null;
    /// <summary>
    /// While true, ChkResume does nothing; InitStart clears it so the resume check runs once per
    /// entry.
    /// </summary>
    private bool m_ResumeCheck = true;

    private bool m_TutorialFlag = false;

    public VillageEquipMain(VillageMain main)
    {
        m_Main = main;

        // Both helpers receive this object and read the shared selection and flags through its
        // properties.
        m_Disp2DMain = new VillageEquipDisp2DMain(this);
        m_EquipModel = new VillageEquipModel(this);

        // Registers the texture and UV list that VillageEquipDisp2DMain.InitFlashData fetches, so
        // LOAD_ASSET must finish before that runs.
        m_TALoader = new VillageTextureAssetLoader(ToString());
        m_TALoader.AddLoadLayoutTexture("kaiwa_p1_pack");
        m_TALoader.AddLoadLayoutUvList("kaiwa_p1_pack_uvlist");
    }
    /***********************
    * プロパティ.
    ***********************/
    public VillageMain Main { get { return m_Main; } }
    public VillageEquipModel EquipModel { get { return m_EquipModel; } }
    public eStep Step { get { return m_Step; } set { m_Step = value; } }
    public eStep StepReq { get { return m_StepReq; } set { m_StepReq = value; } }
    public eInputType InputType { get { return m_InputType; } set { m_InputType = value; } }

    public int SelWeaponNo
    {
        get { return m_SelWeaponNo; }
        set { m_SelWeaponNo = value; }
    }
    public int SelCharaNo
    {
        get { return m_SelCharaNo; }
        set { m_SelCharaNo = value; }
    }
    public bool CharaMotLoopFg
    {
        // Forwarded to the model; the 2D display reads it to switch the pop-up animation and
        // enable OK.
        get { return m_EquipModel.CharaMotLoopFg; }
        set { m_EquipModel.CharaMotLoopFg = value; }
    }
    public bool DirFg
    {
        get { return m_DirFg; }
        set { m_DirFg = value; }
    }
    public bool TutorialFlag
    {
        get { return m_TutorialFlag; }
        set { m_TutorialFlag = value; }
    }
    /*****************************************/

    // 画面クローズ前処理.
    public void ContChangeScene()
    {
        // Drops the helpers and releases the loaded textures.
        m_Disp2DMain = null;
        m_EquipModel = null;

        m_TALoader.EndReference();
        m_TALoader.Unload();
        m_TALoader = null;
        return;
    }

    //------------------------------------
    // メイン.
    //------------------------------------
    public void ContMain()
    {
        ChkResume();	// リェジューム.

        // Step処理、初回実行判定.
        if (Step != StepReq) { Step = StepReq; m_CntStep = -1; }
        // CntStepに+1加算結果を代入する処理(-1指定時はフレーム加算値1とする).
        Utility.AddCount(ref m_CntStep);

        // A step requested here takes effect on the next call.
        switch (Step)
        {
            case eStep.LOAD_ASSET: LoadAsset(); break;
            case eStep.INIT_START: InitStart(); break;		// 画面初期化開始.
            case eStep.INIT_DIR_START: InitDirStart(); break;	// 演出初期化開始.
            case eStep.CONT_DIR: ContDir(); break;		// 演出継続.
            case eStep.EXIT_ALL: ContExitWait(); break;		// 終了.
        }
        // The 2D display's layouts are created in INIT_START, so it is updated only from the
        // following step on.
        if (Step > eStep.INIT_START)	// 画面初期化前は更新しない.
        {
            m_Disp2DMain.ContMain();    // 2D表示の更新.
        }
    }

    private void LoadAsset()
    {
        // Stays in this step, retrying each frame, until the loader returns true.
        if (m_TALoader.LoadAndReference())
        {
            m_StepReq = eStep.INIT_START;
        }
    }

    /*****************************************
    * 画面初期化開始.
    *****************************************/
    private void InitStart()
    {
        m_InputType = eInputType.NONE;

        // Enables the one-time resume check on the next ContMain call.
        m_ResumeCheck = false;

        // 演出かq.
        m_DirFg = false;

        m_Disp2DMain.InitStart();
        m_SelCharaNo = ComUser.GetCharaIdToOwnerCharaListNo(m_SelCharaNo);
        m_SelWeaponNo = ComUser.GetWeaponIdToOwnerWeaponListNo(m_SelWeaponNo);
        m_SelWeaponPrevNo = m_SelWeaponNo;

        // Clears any previous model before INIT_DIR_START loads a new one.
        m_EquipModel.SetFinish();
        m_Main.SetModelDisp(false);

        m_StepReq = eStep.INIT_DIR_START;
        return;
    }

    //------------------------------------
    // 終了待ち.
    //------------------------------------
    private void ContExitWait()
    {
        // 閉じる指示.
        if (m_CntStep == 0)
        {
            // The fade-out starts only on the first frame of this step; later frames wait for it
            // to finish.
            Fader.StartFadeOut();
        }

        // フェードアウト待ち.
        if (!Fader.ChkFadeOut())
        {
            return;
        }

        // NextSceneとState初期化.
        Step = eStep.LOAD_ASSET;
        // Resetting both steps makes a later entry start again from asset loading.
        StepReq = eStep.LOAD_ASSET;
        m_CntStep = -1;

        // 次のシーンを決定.
        VillageMain.eVilScene next_scene = VillageMain.eVilScene.ORGANIZE_VIEW;
        // Without resume data the screen returns to ORGANIZE_VIEW.
        if (m_MyResume != null)
        {
            next_scene = m_MyResume.m_ReturnScene;
        }

        // リジューム解除.
        m_MyResume = null;
        m_ResumeCheck = true;

        // 初期化しておく.
        m_EquipModel.SetFinish();
        m_Disp2DMain.SetFinish();

        m_TALoader.EndReference();
        m_TALoader.Unload();
        ResourceManager.Instance.UnloadUnusedAssets();

        m_Main.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
        // A pending hub move takes precedence over the chosen scene.
        if (HubController.Instance.IsReserve())
        {
            HubController.Instance.CallMove();
        }
        else
        {
            m_Main.SetVilSceneReq(next_scene, false, null, false);
        }

        UnityTool.GC_Collect(GetType().FullName);
        return;
    }

    // 演出初期化開始.
    private void InitDirStart()
    {
        // The model load and BGM stop happen once; the model is then updated every frame until it
        // reports loaded or failed.
        if (m_CntStep == 0)
        {
            m_EquipModel.LoadDirModel(m_SelCharaNo, m_SelWeaponNo);
            m_Main.SoundMain.StopBgm();
        }

        m_EquipModel.ContMain();
        if (m_EquipModel.IsLoaded)	// 読み込み終了.
        {
            StepReq = eStep.CONT_DIR;
        }
        else if (m_EquipModel.IsLoadFailed) // 読み込み失敗.
        {
            // A failed load skips the presentation and exits.
            StepReq = eStep.EXIT_ALL;
        }
    }

    // 演出継続.
    private void ContDir()
    {
        if (m_CntStep == 0)
        {
            m_InputType = eInputType.NONE;

            // 1フレーム前の武器IDをこの時点の武器IDで更新する.
            m_SelWeaponPrevNo = m_SelWeaponNo;

            // 武器強化演出の指輪キャラ選択初期化開始で、フレームの初期化.
            m_Disp2DMain.ResetWeaponEngageCount();

            // 演出操作スキップ禁止.
            m_EquipModel.DirSkipPossFg = false;

            // フェードイン.
            if (Fader.ChkFadeOut())
            {
                Fader.StartFadeIn();
            }
        }

        m_EquipModel.ContMain();

        // 演出かq.
        m_DirFg = true;

        // 最低演出時間を超えているなら、演出操作スキップ可能にする.
        if (m_CntStep >= (int)(AppEnv.GetFrameRate() * DIR_MIN_SEC))
        {
            // With a frame rate of 60 and DIR_MIN_SEC at 1.0, the threshold is 60, so skipping
            // becomes possible from the 61st frame of this step.
            m_EquipModel.DirSkipPossFg = true;
        }

        // 入力.
        if (m_InputType == eInputType.ENGAGE_OK)	// 指輪キャラ選択初期化画面「OK」.
        {
            // Returns every frame while the fade-out runs; once it finishes, the model is
            // finished, DirFg is cleared and EXIT_ALL is requested, which stops the 2D updates.
            Fader.StartFadeOut();
            if (Fader.ChkFadeOut())
            {
                m_EquipModel.SetFinishDirModel();

                m_InputType = eInputType.NONE;
                m_DirFg = false;
                StepReq = eStep.EXIT_ALL;
            }
            return;
        }
    }

    // リェジューム.
    private void ChkResume()
    {
        if (m_ResumeCheck)
        {
            return;
        }
        // Runs once per entry, after InitStart has cleared m_ResumeCheck.
        m_ResumeCheck = true;

        // A fresh entry records the previous scene as the return target and needs no resume.
        if (ComResumeVillageCurrent.s_NewScene_Mode)
        {
            m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());

            m_MyResume.m_ResumeMode = false;
            m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
        }
        else
        {
            // Otherwise the last saved resume is taken and removed; if it is missing or not of
            // this type, a placeholder with HOME as its return scene is used.
            m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
            ComResumeVillageCurrent.RemoveMyResumeFromLast();

            if (m_MyResume != null)
            {
                m_MyResume.m_ResumeMode = true;
            }
            else
            {
                m_MyResume = new MyResume("ERROR");
                m_MyResume.m_ResumeMode = false;
                m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
            }
        }

        if (!m_MyResume.m_ResumeMode)
        {
            return; // リェジューム不要.
        }


        // 自分の情報を利用して再開.
        {
            // チュートリアル.
            if (m_TutorialFlag)
            {
                // When resuming during a tutorial, a sleeping drama is woken.
                if (ComDrama.IsDramaSleep())
                {
                    ComDrama.DramaWakeup();
                }
            }
        }
    }

    public void ContGuiMain()
    {

        m_Disp2DMain.ContGuiMain();	// UICマネージャで処理 入力関係.
    }

}
