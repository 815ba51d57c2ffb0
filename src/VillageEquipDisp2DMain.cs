/*
 * Drives the 2D pop-up of the weapon engage presentation: the character's name and line, and
 * optionally the weapon's name and line, a sprite logo animation with timed sound effects, and an
 * OK button. InitStart builds the layouts and widgets and loads their layout data and textures.
 * After that, ContMain, called each frame by VillageEquipMain, runs the presentation only while
 * the owner's DirFg is set. ResetWeaponEngageCount must be called before each run so the first
 * update reads the selected character and weapon and restarts the layout. The OK button writes
 * ENGAGE_OK into VillageEquipMain.InputType for the owner to act on, and SetFinish releases what
 * InitStart created.
 */
using UnityEngine;

public class VillageEquipDisp2DMain
{

    // 指輪キャラ選択初期化画面のレイアウト.
    private enum eLayoutEngageType
    {
        MAIN = 0,
        OFF,
        DOUBLE,
        NUM
    };

    // テキストの当てはめ順番.
    private enum eTextViewType
    {
        CHARA_NAME = 0,
        CHARA_TEXT,
        SPIRIT_NAME,
        SPIRIT_TEXT,
        NUM
    };

    /// <summary>
    /// Layer used for the pop-up's draw registration and for the font's initial depth in
    /// InitFlashData.
    /// </summary>
    private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.BOTTOM;

    /// <summary>
    /// Value passed to StartAllAnimation when the pop-up switches from the OFF animation to the
    /// MAIN or DOUBLE one.
    /// </summary>
    private const float ENGAGE_DISP_ANIME_SEC = 0.2f;

    // 武器画像.
    private int[] m_CharaWeaponIcon = new int[] {
        0,  // 剣.
		1,  // メイス.
		3,  // 弓.
		2,  // 杖.
		5   // ？.
	};
    // 強化演出画面の「武器強化完了！」アニメーション開始フレーム.
    private float[] m_EngageSpriteFrame = new float[] {
        229, // 剣.
		199, // メイス.
		234, // 弓.
		184, // 杖.
		229, // ？.
        219, // スペア(魔法攻撃).
        229, // スペア()
    };
    // 武器強化完了演出各段階で使用するSEのファイル番号.
    private VillageSoundMain.eSeType[] m_EngageSeNo = new VillageSoundMain.eSeType[] {
        VillageSoundMain.eSeType.EQ_WEAPON_COMP,
        VillageSoundMain.eSeType.EQ_WEAPON_COMP,
        VillageSoundMain.eSeType.EQ_WEAPON_COMP,
        VillageSoundMain.eSeType.EQ_WEAPON_COMP,
        VillageSoundMain.eSeType.TOUCH_SCALE_A
    };
    // 強化完了演出各段階で使用するSE再生開始のタイミング.
    private int[] m_EngageSeFrame = new int[] {
        5,  // 武器アイコンが光りだしてから透過する(武器画像変更タイミング).
		5,  // 3DモデルVFXが消えかかるかな？というタイミング.
		5,  // 小さくなった剣がキラッと光るタイミング.
		5,  // 「武器強化完了！」
        3,  // 「チャンバラ隊！」
        -1  // スペア.
	};

    /***************************************
    * Main
    ***************************************/
    private FontObject.PrefabObject m_PrefabFont = null;

    // NGUI表示
    private Render2DManager.eLayer m_Layer = LAYER_BASE_MAIN;
    // 指輪キャラ選択初期化画面の表示
    private eLayoutEngageType m_LayoutType = eLayoutEngageType.OFF;
    /// <summary>
    /// Created in InitStart, one per eLayoutEngageType value, and indexed by that enum.
    /// </summary>
    private Layout[] m_LayoutEngage = null;
    // テキストのオブジェクト
    private TextView[] m_TextView = null;
    // UIC
    private ImageButton m_ImageButton = null;
    private BaseUIC m_BaseUic = null;
    private UICManager m_UicManager = null;
    // スプライトアニメーション
    private SwfView m_SwfView = null;
    /// <summary>
    /// Shared with m_SwfView in InitFlashData; the view shows this animation once it is enabled.
    /// </summary>
    private SpriteAnime m_SpriteAnime = null;

    // MVCのM 副実行用
    // 指輪選択機能 強化のシーン
    // 「武器強化ワクワク演出」用変数.
    private int m_CntEngageStep = 0;
    // 指輪キャラ選択の初期化画面で使うキャラクターの名前、武器の名前、セリフ(変更前)
    private int m_EngageCharaNo = 0;    // キャラクターのGenericデータ番号.
    /// <summary>
    /// Read from the selected weapon's GetParam(5) on the first frame; a value above 0 adds the
    /// weapon's name and line and selects the DOUBLE animation.
    /// </summary>
    private int m_EngageSpiritNo = 0;
    /// <summary>
    /// Frames left before the next sound effect; the spare -1 table entry halts the sequence.
    /// </summary>
    private int m_CntSe = 0;
    /// <summary>
    /// Index into m_EngageSeNo and m_EngageSeFrame for the next sound effect.
    /// </summary>
    private int m_EngageSeStep = 0;
    /// <summary>
    /// Set when the logo sprite starts, so it starts only once per run.
    /// </summary>
    private bool m_PlayEngageSprite = false;

    // メインから呼ばれる.
    private VillageEquipMain m_EquipMain = null;

    /***************************************
    * 武器選択画面の指輪キャラ選択の初期化.
    ***************************************/
    // コンストラクタ.
    public VillageEquipDisp2DMain(VillageEquipMain exp_main)
    {
        m_EquipMain = exp_main;
        m_PrefabFont = SystemManager.Instance.FontPrefab;
    }
    // デストラクタ.
    ~VillageEquipDisp2DMain()
    {
        // Only drops references; layouts and animations are released by SetFinish.
        for (int i = 0; m_LayoutEngage != null && i < m_LayoutEngage.Length; i++) { m_LayoutEngage[i] = null; }
        m_LayoutEngage = null;
        m_TextView = null;
        m_ImageButton = null;
        m_BaseUic = null;
        m_UicManager = null;
        m_SwfView = null;
        m_SpriteAnime = null;
    }
    // 2D表示初期化開始.
    public void InitStart()
    {
        // レイアウト.
        m_LayoutEngage = new Layout[(int)eLayoutEngageType.NUM];
        m_TextView = new TextView[(int)eTextViewType.NUM];
        // ボタン.
        m_ImageButton = new ImageButton();
        // UIC.
        m_BaseUic = new BaseUIC();
        m_UicManager = new UICManager();
        // スプライトアニメーション.
        m_SpriteAnime = new SpriteAnime();
        // Layouts must exist before InitFlashData reads XML into each of them.
        for (int i = 0; i < m_LayoutEngage.Length; i++)
        {
            m_LayoutEngage[i] = new Layout();
        }

        // FLASH情報.
        InitFlashData();
    }
    // 終了.
    public void SetFinish()
    {
        // Expects InitStart to have run, since the arrays and objects used here are created there.
        m_SpriteAnime.Delete();
        for (int i = 0; i < m_LayoutEngage.Length; i++)
        {
            m_LayoutEngage[i].Destroy();	// レイアウトの破棄
            m_LayoutEngage[i].ClearList();		// レイアウトの中身を初期化
        }
        m_UicManager.Clear();
    }
    // レイアウト初期化.
    private void InitFlashData()
    {
        TexUVList texUvList = new TexUVList();

        // TextViewの名前.
        string[] TXT_ID = {
			"tx_name_short",	// キャラの名前.
			"tx_message_sol",	// キャラが言うセリフ.
			"tx_aigis_name",	// 指輪の名前.
			"tx_message_aigis",	// 指輪が言うセリフ.
		};

        // レイアウトデータの設定.
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].FontPrefab = m_PrefabFont;
        // MAIN and OFF read the same layout file; MAIN is the one shown, while OFF keeps its
        // animations untouched as a source to copy from.
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].ReadXmlWithCache("Layout/layout/kaiwa_p1/kaiwa_p1_engage_off_layout");
        m_LayoutEngage[(int)eLayoutEngageType.OFF].ReadXmlWithCache("Layout/layout/kaiwa_p1/kaiwa_p1_engage_off_layout");
        // DOUBLE is only a source of animations for the case with a weapon line.
        m_LayoutEngage[(int)eLayoutEngageType.DOUBLE].ReadXmlWithCache("Layout/layout/kaiwa_p1/kaiwa_p1_engage_both_layout");
        m_LayoutType = eLayoutEngageType.OFF;

        // テクスチャ取得.
        TextureChain texChain = DataReferenceResource.GetTexture("kaiwa_p1_pack", true, true, true);
        // Both resources are registered for loading by VillageEquipMain's texture loader, whose
        // LOAD_ASSET step finishes before InitStart runs.
        UvListFile uv_list = DataReferenceResource.GetUvListFile("kaiwa_p1_pack_uvlist", true, true);

        // テクスチャを当てはめる
        texUvList.InitTex(uv_list, texChain);
        // Only MAIN receives textures, font, draw layer and input, because only MAIN is drawn.
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].SettingTexture(texUvList);
        // 一度表示状態を変えないと描画登録が為されないみたいで、アニメーションが再生されない.
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].SetDisp(false);

        // 描画登録.
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].SetDrawLayer(m_Layer);			// 描画をOnにした時のレイヤー
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));

        // TextView
        for (int i = 0; i < (int)eTextViewType.NUM; i++)
        {
            // Each lookup uses the TXT_ID entry at the same index as the eTextViewType value;
            // texts start empty and are filled each frame by ContWeaponEngageText.
            m_TextView[i] = m_LayoutEngage[(int)eLayoutEngageType.MAIN].FindViewFromId(TXT_ID[i]) as TextView;
            m_TextView[i].Text = "";
            m_TextView[i].DrawMode = ViewBase.EDrawMode.sprite;
        }

        m_ImageButton = m_LayoutEngage[(int)eLayoutEngageType.MAIN].FindViewFromId("btn_ok", "btn") as ImageButton;
        // The OK button stays disabled until the character motion has looped; see
        // ContWeaponEngageUpdate.
        m_ImageButton.enabled = false;
        m_ImageButton.GetPixelFlag = false;

        // BaseUIC
        m_BaseUic = new BaseUIC(m_LayoutEngage[(int)eLayoutEngageType.MAIN], m_ImageButton);
        // A release inside the button calls CallbackBtnEngageOk.
        m_BaseUic.SetEventCallObject(BaseUIC.eEventType.ReleaseIn, this.CallbackBtnEngageOk);
        m_UicManager.AddUIC(m_BaseUic);
        m_UicManager.SetDelayCallbackFrm(6);		// 入力開始するまでの待ちフレーム.
        m_UicManager.AddRootLayout(m_LayoutEngage[(int)eLayoutEngageType.MAIN], 0);
        m_UicManager.InputEnable = true;

        // SpriteAnimation
        m_SpriteAnime.SetAnime(2, nsKAIWA_P1.kaiwa_p1_anm_data.AnmList, 411);		// 411は「kaiwa_p1_engage_sprite.anim2」を指す

        m_SpriteAnime.UseAnimeMatrix = true;

        // SwfView
        m_SwfView = m_LayoutEngage[(int)eLayoutEngageType.MAIN].FindViewFromId("engage_logo") as SwfView;
        // The logo plays m_SpriteAnime, which ContWeaponEngageUpdate starts with PlayOnceByLabel.
        m_SwfView.SpAnime = m_SpriteAnime;
        // NGUIをOffにしてNGUIでアニメーションを再生しないようにする.
        m_SwfView.enabled = false;

        return;
    }

    /***************************************
    * 入力系.
    ***************************************/
    // 指輪キャラ選択初期化画面「OK」コールバック.
    private void CallbackBtnEngageOk()
    {
        // 通信中の操作入力不可.
        if (URLRequestManager.Executing == true) { return; }

        ComSound.PlaySe(ComSound.eSeList.YES);

        // Only records the input; VillageEquipMain.ContDir reacts to ENGAGE_OK by fading out and
        // requesting EXIT_ALL.
        m_EquipMain.InputType = VillageEquipMain.eInputType.ENGAGE_OK;
        return;
    }

    /***************************************
    * 指輪キャラ選択の初期化.
    ***************************************/
    // フレームのリセット.
    public void ResetWeaponEngageCount()
    {
        // Must run before each presentation: a step count of 0 makes the next update restart the
        // layout, and SE timing restarts from the first entry.
        m_CntEngageStep = 0;
        m_CntSe = 0;
        m_EngageSeStep = 0;
    }
    // 指輪キャラ選択の初期化のフレーム毎の処理.
    private void ContWeaponEngageUpdate()
    {
        // First frame after a reset: reads the selected weapon and character, restarts MAIN with
        // the OFF animation and shows it with empty texts.
        if (m_CntEngageStep == 0)
        {
            long weaponId = ComUser.GetOwnerWeapon(m_EquipMain.SelWeaponNo).WeaponId;
            m_EngageSpiritNo = ComUser.GetWeaponIdToOwnerWeapon(weaponId).GetParamWeapon().GetParam(5);
            m_EngageCharaNo = ComUser.GetOwnerChara(m_EquipMain.SelCharaNo).GetParamChara().GetParam(0);

            m_LayoutEngage[(int)eLayoutEngageType.MAIN].InitAllAnimation();
            m_LayoutEngage[(int)eLayoutEngageType.MAIN].SetAllAnimationFromLayout(m_LayoutEngage[(int)eLayoutEngageType.OFF]);
            m_LayoutEngage[(int)eLayoutEngageType.MAIN].StartAllAnimation(AppEnv.GetFrameSec());
            m_LayoutEngage[(int)eLayoutEngageType.MAIN].SetDisp(true);
            // 全テキストの消去.
            m_TextView[(int)eTextViewType.CHARA_NAME].Text = "";
            m_TextView[(int)eTextViewType.CHARA_TEXT].Text = "";
            if (m_EngageSpiritNo > 0)
            {
                m_TextView[(int)eTextViewType.SPIRIT_NAME].Text = "";
                m_TextView[(int)eTextViewType.SPIRIT_TEXT].Text = "";
            }
            m_LayoutType = eLayoutEngageType.OFF;

            m_PlayEngageSprite = false;
        }
        Utility.AddCount(ref m_CntEngageStep);

        // スキップ可能なら.
        if (m_EquipMain.EquipModel.DirSkipToWait == true)
        {
            // When skipping to the wait is allowed, the logo starts at once instead of waiting for
            // its weapon-specific frame.
            if (m_PlayEngageSprite == false)
            {
                m_PlayEngageSprite = true;
                m_SpriteAnime.PlayOnceByLabel(0, 1);
                m_SwfView.enabled = true;

                m_CntSe = m_EngageSeFrame[m_EngageSeStep];
            }
        }
        else if (m_PlayEngageSprite == false)
        {
            int weaponType = ComUser.GetOwnerWeapon(m_EquipMain.SelWeaponNo).GetParamWeapon().GetParam(2);
            // The value of GetParam(2) indexes m_EngageSpriteFrame; with 0 the logo starts once
            // the step count reaches 229, and with 3 once it reaches 184.
            if (m_EngageSpriteFrame[weaponType] <= m_CntEngageStep)
            {
                m_PlayEngageSprite = true;
                m_SpriteAnime.PlayOnceByLabel(0, 1);
                m_SwfView.enabled = true;

                m_CntSe = m_EngageSeFrame[m_EngageSeStep];
            }
        }
        if (m_PlayEngageSprite == true)
        {
            // m_CntSe counts down by one per frame, and at 0 the current step's SE plays and the
            // next delay is loaded. With the table values, the five SEs play about five frames
            // apart, with three before the last. After the fifth, the spare entry sets m_CntSe to
            // -1, which neither branch handles, so no further SE plays and the index stays at 5.
            if (m_CntSe == 0)
            {
                m_EquipMain.Main.SoundMain.PlaySe(m_EngageSeNo[m_EngageSeStep]);
                m_CntSe = m_EngageSeFrame[++m_EngageSeStep];
            }
            else if (m_CntSe > 0) { m_CntSe--; }
        }

        // This runs once the motion loops while the layout is OFF. The layout type then leaves
        // OFF, so the animation is started only once.
        if (m_EquipMain.CharaMotLoopFg == true && m_LayoutType == eLayoutEngageType.OFF)
        {
            m_LayoutEngage[(int)eLayoutEngageType.MAIN].InitAllAnimation();
            // With a weapon line the DOUBLE animation is copied in; otherwise MAIN restarts its
            // own animations.
            if (m_EngageSpiritNo > 0)
            {
                m_LayoutEngage[(int)eLayoutEngageType.MAIN].SetAllAnimationFromLayout(m_LayoutEngage[(int)eLayoutEngageType.DOUBLE]);
                m_LayoutType = eLayoutEngageType.DOUBLE;
            }
            else
            {
                m_LayoutType = eLayoutEngageType.MAIN;
            }
            m_LayoutEngage[(int)eLayoutEngageType.MAIN].StartAllAnimation(ENGAGE_DISP_ANIME_SEC);
            // The OK button becomes usable only from this point.
            m_ImageButton.enabled = true;
        }

        m_UicManager.Update(true, true);

        m_LayoutEngage[(int)eLayoutEngageType.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());
        // Texts are rewritten every frame, between the animation update and the layout update.
        ContWeaponEngageText();
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].UpdateAll();
        m_LayoutEngage[(int)eLayoutEngageType.MAIN].Draw();
        return;
    }

    // TextView変更.
    private void ContWeaponEngageText()
    {
        // The character name comes from m_EngageCharaNo, read on the first frame of the run; 321
        // and 320 are fixed entries of the COMMON message data.
        m_TextView[(int)eTextViewType.CHARA_NAME].Text =
            ParamCommon.GetCharaFromDataNo(m_EngageCharaNo).GetName();

        m_TextView[(int)eTextViewType.CHARA_TEXT].Text =
            ComMessage.GetText(ComMessage.eMesData.COMMON, 321, new object[0]);

        if (m_EngageSpiritNo > 0)
        {
            // The weapon name is looked up from SelWeaponNo directly rather than from
            // m_EngageSpiritNo.
            m_TextView[(int)eTextViewType.SPIRIT_NAME].Text =
                ComUser.GetWeaponListNoToParamWeapon(m_EquipMain.SelWeaponNo).GetName();

            m_TextView[(int)eTextViewType.SPIRIT_TEXT].Text =
                ComMessage.GetText(ComMessage.eMesData.COMMON, 320, new object[0]);
        }
    }

    /***************************************
    * Main.
    ***************************************/
    public void ContMain()
    {
        // VillageEquipMain sets DirFg during its CONT_DIR step and clears it when OK completes, so
        // the presentation updates only in that step.
        if (m_EquipMain.DirFg == true)
        {
            // 武器強化演出.
            ContWeaponEngageUpdate();
        }
    }
    /// <summary>
    /// Empty; VillageEquipMain.ContGuiMain forwards to it.
    /// </summary>
    public void ContGuiMain()
    {
    }

}
