/*
 * Runs the village weapon-enhance screen as a frame-driven state machine: the owner calls
 * InitStart once, then ContMain and ContGuiMain every frame, and SetFinish to leave. ContMain
 * applies any pending request in m_StepReq, counts frames in m_StepCnt, runs the current Step
 * method, then updates the display menu. Steps chain each other by writing m_StepReq, and most of
 * them keep their own progress in m_StepSub. The user picks a target weapon and up to ten
 * materials. Previews of level, rank and skill gains are computed locally. Then an enhance request
 * is sent, the upgrade animation scene runs, and a result window is shown. Asset loaders, the
 * anime data and the material list are shared between the compound steps and are released in the
 * event and finish steps.
 */
using System;

public class VillageEnhanceWepUpMain
{
    #region Enum
    /// <summary>
    /// 状態.
    /// </summary>
    public enum eSTEP
    {
        /// <summary>
        /// Idle step. ContMain's switch has no case for it, so while idle only the display menu
        /// would be driven, and StepExit has already set that menu to null.
        /// </summary>
        NONE                = 0,
        INIT                = 1,    // 初期化.
        EXIT,                       // 終了待ち.
        MAIN,                       // 武器強化メニュー操作.
        TARGET_SELECT,              // 強化対象の武器選択.
        TARGET_ASSET_LOAD,          // 選択された強化対象の土台ロード.
        MATERIAL_SELECT,            // 捧げ武器選択.
        INFO_WEAPON,                // 情報 : 武器.
        INFO_ITEM,                  // 情報 : アイテム.
        /// <summary>
        /// COMPOUND_START through COMPOUND_EVENT must stay in this order, because several steps
        /// advance with m_StepReq + 1 rather than naming the next step.
        /// </summary>
        COMPOUND_START,             // 強化実行 : 確認メッセージ表示.
        COMPOUND_ASSET_LOAD01,      // 強化実行 : アニメ内容ロード待ち.
        COMPOUND_ASSET_LOAD02,      // 強化実行 : 強化素材武器のAegis用UV情報 + 強化素材武器のエフェクト情報.
        COMPOUND_ASSET_LOAD03,      // 強化実行 : その他の強化素材のAegis用UV情報.
        COMPOUND_NET,               // 強化実行 : ネット通信.
        COMPOUND_EVENT,             // 強化実行 : VoAnimeRW.
        COMPOUND_RESULT,            // 強化実行 : VoAnimeからの復帰 : ResultWeaponStatus.
        COMPOUND_FINISH,            // 強化実行 : フィニッシュ.
        /// <summary>
        /// Reached only from StepInit, when InitStart found that the tutorial check failed.
        /// </summary>
        TUTO_DRAMA,                 // チュートリアル.

        NUM,
    }

	#endregion // Enum
	
	#region Params
	/// <summary>
	/// In the final confirmation, if any selected material's m_WepRare is at least this value,
	/// message 295 is shown instead of 294.
	/// </summary>
	private const int ALERT_RARE = 2;
	// 素材の最大数
	private const int MATERIAL_MAX = 10;
	// 素材の最大数 : スロット対応（EXP強化素材武器）
	private const int MATERIAL_MAX2 = 999;
    // 強化画面終了
	private const int STEP_SUB_EXIT = 9999;
	
	// 基底クラス.
	private VillageMain     m_VillageMain;
	// 親クラス.
	private VillageEnhanceMain  m_Parent;
	// 武器能力上昇通信
	private VillageEnhanceNetLevelUp    m_NetCompound;
	// 表示
	private VillageEnhanceWepUpDispMenu m_DispMenu;
	
	// 選択対象の武器
	private ComSortUnitData m_SelTarget;
	// 選択中の捧げ武器リスト
	private ComSortUnitData[] m_SelMaterialList;
	
	// 稼動模様
	private bool    m_Enable;
	// 状態
	private eSTEP   m_Step;
	// 要求しているシーン.
	private eSTEP   m_StepReq;
	// 復帰先のシーン.
	private eSTEP   m_StepRet;
	// 状態カウント
	private int     m_StepCnt           = -1;
	// サブ状態
	private int     m_StepSub;

    // ランクがあがるフラグ
    private bool  m_RankUpFg      = false;
    // 強化前ランク値
    private int m_OldRankLv = 0;
    // 表示用
    // 強化前の武器の情報
    private int m_BfWepLevel;
    /// <summary>
    /// Level and EXP ratio captured in StepCompoundNet just before the request, so the result
    /// window can show before-and-after values.
    /// </summary>
    private float m_BfWepExpPer;
    
    // 表示用
    private VoAnimeTool.VoAnimeData m_AnimeData = null;
    /// <summary>
    /// Effect loader. StepCompoundStart creates it with -1, and StepCompoundAssetLoad02 replaces it
    /// with one keyed by the target's spirit number.
    /// </summary>
    private ComAssetLoadAegisEffect m_AssetLoadAegisEff = null;
    /// <summary>
    /// Holds one entry during target reload. During a compound it holds MATERIAL_MAX+1 entries:
    /// entry 0 is the target and entry i+1 belongs to material slot i.
    /// </summary>
    private ComAssetLoadAegis[]     m_AssetLoadAegis    = null;
    /// <summary>
    /// Cursor over m_SelMaterialList for StepCompoundAssetLoad03. It advances once a slot is fully
    /// handled, so a slot whose weapon asset is still loading holds it back for several frames.
    /// </summary>
    private int         m_MaterialCount             = 0;
	
	//--------------------

	// 強化情報ウィンドウ
	private long    m_InfoId        = -1;

    // ステータスウィンドウに表示する　スキルレベルの保存用
    private int[]   m_SklLvBeforeList = new int[3];
    /// <summary>
    /// During the decide sub-step each entry is first set to 1 where that skill slot is expected to
    /// rise, then the before level is added. Example: before {3,5,1} with slot 0 rising gives
    /// {4,5,1}.
    /// </summary>
    private int[]   m_SklLvAfterList  = new int[3];

    // MAXチェック用.
    private bool    m_WepLvMaxFg;
    /// <summary>
    /// Filled in the material-decide sub-step. They choose which warning message StepCompoundStart
    /// shows before the enhance.
    /// </summary>
    private bool    m_RankLvMaxFg;
    private bool    m_SkillLvMaxFg;

    // チュートリアル演出再生.
    private bool    m_TutoDramaFg;
    /// <summary>
    /// Set only when exactly one material is selected, from that material's type, so the first
    /// material picked decides the mode. Skill mode sends request type 1 and asks which skill slot
    /// to raise.
    /// </summary>
    private bool    m_ForSkillFg;
    private bool    m_ForExpFg;
	#endregion // Params
	
	#region Accessor
	// 稼動しているかどうか.
	public bool Enable { get { return m_Enable; } }
	// 状態遷移のリクエストがあるかどうか.
	private bool  IsStepReq { get { return ( m_Step != m_StepReq ); } }
	// 初回判定.
	private bool IsFirstStep { get { return ( m_StepCnt == 0 ); } }
	
    // 選択ウィンドウ
    private ComDisp2DSelUnitWindow SelUnitWindow { get { return m_Parent.SelWindow; } }
    // ネット更新リクエストフラグ
    private bool NetUpdateFg
    {
        // Backed by the parent's DownloadReqFg. StepCompoundEvent sets it to true and then waits
        // for it to read false; this class never clears it itself.
        get { return m_Parent.DownloadReqFg; }
        set { m_Parent.DownloadReqFg = value; }
    }
	
	#endregion // Accessor

	#region Methods

	/// <summary>
	/// 作成.
	/// </summary>
	/// <param name="main">Main.</param>
	/// <param name="parent">親クラス.</param>
	public VillageEnhanceWepUpMain( VillageMain main, VillageEnhanceMain parent )
	{
		// The constructor only stores references and allocates the data holders. The display menu
		// is created later by StepInit.
		m_VillageMain   = main;
		m_Parent        = parent;

        // ネット.
        m_NetCompound   = new VillageEnhanceNetLevelUp();

        // 選択対象の武器
        m_SelTarget = new ComSortUnitData();
        // 捧げ武器
        m_SelMaterialList = new ComSortUnitData[MATERIAL_MAX];
        // Every slot gets an object up front, so later Clear and SetData calls index the list
        // without null checks.
        for ( int i=0; i<m_SelMaterialList.Length; i++ )
        {
            m_SelMaterialList[i] = new ComSortUnitData();
        }
	}
	
    /// <summary>
    /// シーンチェンジ前クリア処理
    /// </summary>
    public void ContChangeScene()
    {
        // Drops every reference the steps use. After this call no step can run without a new
        // instance.
        m_SelMaterialList   = null;
        m_SelTarget         = null;
		m_NetCompound       = null;
        m_DispMenu          = null;
        m_Parent            = null;
        m_VillageMain       = null;

        // A forced collection is requested on every platform except Android.
        if (!AppEnv.ChkAndroid())
        {
            UnityTool.GC_Collect(this.GetType().FullName, false);
        }
    }
	
	/// <summary>
    /// メインコンテンツ.
	/// </summary>
	public void ContMain()
	{
        //--------------------
        // 状態遷移処理.
        if ( m_Step != m_StepReq )
        {
            // A pending request is applied at the start of a frame. The count is set to -1 so that
            // the increment below brings it to 0.
            m_Step      = m_StepReq;
	    	m_StepCnt   = -1;
        }
    	// After a step change the count goes from -1 to 0, so IsFirstStep is true on exactly one
    	// frame. For example, a step entered on frame 5 sees counts 0, 1, 2 on frames 5, 6, 7.
    	Utility.AddCount( ref m_StepCnt, 1 );
        //--------------------

        // 状態に応じた処理.
        switch ( m_Step )
        {
        // 初期化.
        case eSTEP.INIT:                StepInit();                 break;
        case eSTEP.EXIT:                StepExit();                 break;
        case eSTEP.MAIN:                StepMain();                 break;
        case eSTEP.TARGET_SELECT:       StepTargetSelect();         break;
        case eSTEP.TARGET_ASSET_LOAD:   StepTargetAssetLoad();      break;
        case eSTEP.MATERIAL_SELECT:     StepSelectMaterial();       break;
        case eSTEP.INFO_WEAPON:         StepInfoWeapon();           break;
        case eSTEP.INFO_ITEM:           StepInfoItem();             break;
        case eSTEP.COMPOUND_START:      StepCompoundStart();        break;
        case eSTEP.COMPOUND_ASSET_LOAD01:   StepCompoundAssetLoad01();  break;
        case eSTEP.COMPOUND_ASSET_LOAD02:   StepCompoundAssetLoad02();  break;
        case eSTEP.COMPOUND_ASSET_LOAD03:   StepCompoundAssetLoad03();  break;
        case eSTEP.COMPOUND_NET:        StepCompoundNet();          break;
        case eSTEP.COMPOUND_EVENT:      StepCompoundEvent();        break;
        case eSTEP.COMPOUND_RESULT:     StepCompoundResult();       break;
        case eSTEP.COMPOUND_FINISH:     StepCompoundFinish();       break;
        case eSTEP.TUTO_DRAMA:          StepTutoDrama();            break;
        }
        // The menu is updated after the step logic, so flags a step changes this frame take effect
        // at once. The null check covers frames after StepExit has released the menu.
        if(m_DispMenu != null)
        {
            m_DispMenu.ContMain();
            m_DispMenu.ContDraw();
        }
	}
    /// <summary>
    /// メインコンテンツの後に呼ぶ
    /// レンダーテクスチャ用の描画処理を呼び出すため
    /// </summary>
    public void ContGuiMain()
    {
        // Render-texture drawing for the menu. It has to run after ContMain so it sees this
        // frame's menu state.
        if(m_DispMenu != null)
        {
            m_DispMenu.ContOnGUI();
        }
    }


	/// <summary>
    /// 開始.
	/// </summary>
	public void InitStart()
	{
		// Runs only when the screen is not already active. It sets the count to 0 and calls
		// StepInit directly, so the menu exists at once. The next ContMain sees no pending request
		// and moves the count to 1, so StepInit's first-frame block does not run twice.
		if(Enable == false) 
		{
            // The tutorial drama is queued when the tutorial check returns false.
            m_TutoDramaFg = !ComTutorial.ChkTutoId(19);

			m_Step    = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	/// <summary>
	/// 終了.
	/// </summary>
	public void SetFinish()
	{
		// Mirrors InitStart. It forces EXIT with a zero count and runs StepExit once right away,
		// which is enough if the fade-out has already finished.
		if(Enable == true)
		{
			m_Step      = eSTEP.EXIT;
			m_StepReq   = eSTEP.EXIT;
			m_StepCnt   = 0;
			StepExit();
		}
	}

    private void StepInit()
    {
        // Creates the menu once, with touch turned off until MAIN enables it. Setting m_Enable
        // here makes later InitStart calls do nothing.
        if(IsFirstStep == true)
        {
			if ( m_DispMenu == null )
			{
                // 表示系
				m_DispMenu = new VillageEnhanceWepUpDispMenu(
					m_VillageMain.TouchMgr,
					Render2DManager.eLayer.BOTTOM
					);
				m_DispMenu.InitStart();
                m_DispMenu.SetTargetWeapon(null,false);
                m_DispMenu.SetTargetMatrial(null, 0);

				m_DispMenu.DispEnable	= true;
				m_DispMenu.TouchEnable	= false;

				// 稼動開始.
				m_Enable = true;
			}
        }

        // INIT is repeated every frame until the fade-in reports done. Only then does control go
        // to the tutorial or to the menu.
        if ( Fader.FadeInNow(false) == true )
        {
            if( m_TutoDramaFg == true )
            {
                m_StepReq = eSTEP.TUTO_DRAMA;
            }
            else
            {
                m_StepReq = eSTEP.MAIN;
            }
		}
    }
	
	/// <summary>
	/// Polled until the fade-out finishes. It then releases the menu and resets every step variable
	/// to NONE and -1, so InitStart may start the screen again.
	/// </summary>
	private void StepExit()
	{
		if ( Fader.FadeOutNow(false) == true )
		{
			// クリア処理
			if ( m_DispMenu != null )
			{
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}

			// 稼動状態.
			m_Step      = eSTEP.NONE;
			m_StepReq   = eSTEP.NONE;
			m_StepCnt   = -1;
			m_StepSub   = 0;

			// 稼動終了.
			m_Enable = false;
        }
	}
	
    private void StepMain()
    {
        if (IsFirstStep == true)
        {
            // Clears any button left over from the previous step and turns touch back on each time
            // MAIN is entered.
            m_DispMenu.ResetButtonInfo();
            m_DispMenu.TouchEnable = true;
            m_StepSub = 0;
        }

        // Each handled button is reset before the step changes, so the same press is not read
        // again when MAIN is entered next.
        switch (m_DispMenu.SelectButtonId)
        {
        // 戻る.
        case VillageEnhanceWepUpDispMenu.eBUTTON.BACK:
            m_DispMenu.ResetButtonInfo();
            m_StepReq = eSTEP.EXIT;
            break;

        // 決定.
        case VillageEnhanceWepUpDispMenu.eBUTTON.DECIDE:
            m_DispMenu.ResetButtonInfo();
            m_StepReq = eSTEP.COMPOUND_START;
            break;

        // 武器選択
        case VillageEnhanceWepUpDispMenu.eBUTTON.TARGET_WEP_SELECT:
        // 武器変更.
        case VillageEnhanceWepUpDispMenu.eBUTTON.TARGET_WEP_CHANGE:
            m_DispMenu.ResetButtonInfo();
            m_StepReq = eSTEP.TARGET_SELECT;
            break;

        // 強化武器情報.
        case VillageEnhanceWepUpDispMenu.eBUTTON.TARGET_WEP_INFO:
            m_DispMenu.ResetButtonInfo();
            // Target info uses the owner weapon id, while material info below uses the material's
            // DataId.
            m_InfoId  = m_SelTarget.m_WepOwnerId;
            m_StepReq = eSTEP.INFO_WEAPON;
            break;

        // 素材選択
        case VillageEnhanceWepUpDispMenu.eBUTTON.TARGET_MTR_SELECT:
        // 素材変更.
        case VillageEnhanceWepUpDispMenu.eBUTTON.TARGET_MTR_CHANGE:
            m_DispMenu.ResetButtonInfo();
            m_StepReq = eSTEP.MATERIAL_SELECT;
            break;

        // 素材情報.
        case VillageEnhanceWepUpDispMenu.eBUTTON.TARGET_MTR_INFO:
            // The material slot is chosen by the menu's SelectUnitNo. Weapons and items open
            // different info steps. Any other slot type just resets the button and keeps the menu
            // usable.
            if (m_SelMaterialList[m_DispMenu.SelectUnitNo].DataType == ComSortData.eDataType.WEAPON)
            {
                m_InfoId  = m_SelMaterialList[m_DispMenu.SelectUnitNo].DataId;
                m_StepReq = eSTEP.INFO_WEAPON;
            }
            else
            if (m_SelMaterialList[m_DispMenu.SelectUnitNo].DataType == ComSortData.eDataType.ITEM)
            {
                m_InfoId  = m_SelMaterialList[m_DispMenu.SelectUnitNo].DataId;
                m_StepReq = eSTEP.INFO_ITEM;
            }
            else
            {
                m_DispMenu.ResetButtonInfo();
                m_DispMenu.TouchEnable = true;
            }
            break;

        default:
            // Buttons with no handler are reset and touch is re-enabled, so the menu is not left
            // waiting on an unused press.
            if (m_DispMenu.SelectButtonId != VillageEnhanceWepUpDispMenu.eBUTTON.NONE)
            {
                m_DispMenu.ResetButtonInfo();
                m_DispMenu.TouchEnable = true;
            }
            break;
        }
    }

    /// <summary>
    /// 強化対象選択リクエスト.
    /// </summary>
    private void StepTargetSelect()
    {
        // ------------------------------------------------------------
        // 強化用武器装備選択
		if ( IsFirstStep == true )
			m_StepSub = 0;

		// フェードアウト
		if ( m_StepSub == 0 )
        {
			// Sub-steps: 0 fades out and hides the menu, 1 sets up the unit window, 2 waits for
			// fade-in and then enables touch, 3 handles the window's buttons.
			if ( Fader.FadeOutNow(true) == true )
            {
				//--------------------
				m_DispMenu.DispEnable = false;
				
				// 次へ.
				m_StepSub++;
			}
		}
		// 初期化
        else
        if ( m_StepSub == 1 )
        {
            // The window is set to choose one unit, with the current target preselected. That is
            // the reason for SetUnitNum(0, 1) and SetSelectData.
            SelUnitWindow.InitWeaponListMenu(
                ComOption.eWeaponSortType.ENH_ADD_TARGET,
                ComSortWindow.eSortType.WEP_ORG,
                ComSortWindow.GetKindFillterType(true, true, true, true, true, true, false), 0);
            SelUnitWindow.SetFilterLvMax    ( true );
            SelUnitWindow.SetPanelMaxUpButton( true );

            SelUnitWindow.SetUnitNum( 0, 1 );
            SelUnitWindow.SetSelectData( m_SelTarget );

            SelUnitWindow.DispEnable    = true;
			SelUnitWindow.TouchEnable   = false;
			
			m_StepSub++;
        }
		
		// フェードイン
		else
		if ( m_StepSub == 2 )
		{
			if ( Fader.FadeInNow(true) == true )
			{
				SelUnitWindow.TouchEnable = true;
	            m_StepSub++;
	        }
		}
		
		// ウィンドウ操作.
		else
		if ( m_StepSub == 3 )
		{
            switch ( SelUnitWindow.SelectButtonId )
            {				
			// 戻る.
			case ComDisp2DSelUnitWindow.eBUTTON.BACK:
				// FadeOutNow is polled every frame while the button stays set. The window is
				// closed and MAIN requested only once the fade-out has finished, and a fade-in is
				// then started for the menu.
				if ( Fader.FadeOutNow(true) == true )
				{
					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.DispEnable    = false;
					SelUnitWindow.TouchEnable   = false;
					
					m_DispMenu.DispEnable = true;
					m_StepReq = eSTEP.MAIN;
					
					Fader.StartFadeIn();
				}
				break;
            // 武器単体選択
            case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
                // A panel press with nothing selected resets the button and goes back to sub-step
                // 2. That sub-step turns touch on again when FadeInNow reports true.
                if (SelUnitWindow.SelectDataNum <= 0)
                {
                    SelUnitWindow.ResetButtonInfo();
                    m_StepSub = 2;
                    break;
                }

				if ( Fader.FadeOutNow(true) == true )
				{
					// The new target's current skill levels become the before snapshot. Materials
					// are cleared because they were chosen for the previous target.
					m_SelTarget.SetData( SelUnitWindow.SelectDataList[0] );

                    for (int i = 0; i < m_SklLvAfterList.Length; i++)
                    {
                        m_SklLvBeforeList[i] = m_SelTarget.m_SkillLevel[i];
                        m_SklLvAfterList[i] = 0;
                    }

                    // 素材を空にしておく.
                    for ( int i=0; i<MATERIAL_MAX; i++ )
                        m_SelMaterialList[i].Clear();

					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.DispEnable    = false;
					SelUnitWindow.TouchEnable   = false;
					
					// The window is hidden but the fader is left faded out. TARGET_ASSET_LOAD
					// fades back in once the new target's Aegis data has loaded.
					m_StepReq = eSTEP.TARGET_ASSET_LOAD;
				}
                break;

			default:
                if (SelUnitWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE)
                { 
				    SelUnitWindow.TouchEnable = true;
                }
                break;
            }
		}
    }

    /// <summary>
    /// 強化対象Assetロード.
    /// </summary>
    private void StepTargetAssetLoad()
    {
        // ------------------------------------------------------------
        // シーン中に必要な素材をロード.
        if ( IsFirstStep == true )
        {
            // On the first frame the loader array is allocated and the step returns, so the loader
            // itself is created on the next frame.
            m_AssetLoadAegis = new ComAssetLoadAegis[1];
            m_StepSub        = 0;
            return;
        }
        // 装備の読込
        else if ( m_StepSub == 0 )
        {
			// The Aegis UV list id is the weapon's spirit number.
			int aegisUvListId = m_SelTarget.DataParamWeapon.GetParam(ParamWeapon.SPIRIT_NO);
			// The UV list id comes from the weapon's SPIRIT_NO parameter.
			m_AssetLoadAegis[0] = new ComAssetLoadAegis( aegisUvListId );
            m_StepSub++;
        }
        // 通信完了待ち.
        else if ( m_StepSub == 1 && m_AssetLoadAegis[0].AssetLoad() == true )
        {
            // If the load fails, the weapon is still shown, with no Aegis image.
            if ( m_AssetLoadAegis[0].IsLoadSuccess == true )
            {
                m_DispMenu.SetTargetWeapon( m_SelTarget ,false);
                m_DispMenu.SetTargetAegis( m_AssetLoadAegis[0].UvData ,true);
                m_DispMenu.SetTargetMatrial( null, 0 );
            } else
            {
                m_DispMenu.SetTargetWeapon( m_SelTarget ,false);
                m_DispMenu.SetTargetAegis( null ,true);
                m_DispMenu.SetTargetMatrial( null, 0 );
            }
            // The loader is released right after its UV data has been handed to the menu.
            m_AssetLoadAegis[0].AssetClean();
            m_AssetLoadAegis = null;

            //--------------------
			
            // 戻り先が指定されている場合はそこへ、なければ武器強化へ戻る.
			if ( m_StepRet != eSTEP.NONE )
			{
				m_StepReq = m_StepRet;
				m_StepRet = eSTEP.NONE;
			}
            else
            {
                m_DispMenu.DispEnable = true;
                m_StepReq = eSTEP.MAIN;

                Fader.StartFadeIn();
            }
        }
	}

    private void StepSelectMaterial()
    {
        // ------------------------------------------------------------
        // 強化用武器素材選択
		if ( IsFirstStep == true )
			m_StepSub = 0;

		// フェードアウト
		if ( m_StepSub == 0 )
        {
			// Sub-steps: 0 fades out, 1 sets up the material window, 2 handles input, 200 applies
			// the chosen materials, 300 clears them.
			if ( Fader.FadeOutNow(true) == true )
            {
				//--------------------
				m_DispMenu.ResetButtonInfo();
				m_DispMenu.DispEnable = false;
				
				// 次へ.
				m_StepSub++;
			}
		}
		// 初期化
        else
        if ( m_StepSub == 1 )
        {
			// ウィンドウ初期化.
            SelUnitWindow.InitMaterialListMenu(
                ComOption.eWeaponSortType.ENH_ADD_MATERIAL,
                ComSortWindow.eSortType.WEP_RARE_UP,
                ComSortWindow.GetKindFillterType(true, true, true, true, true, true, true),
                m_SelTarget );
            SelUnitWindow.SetPanelMaxUpButton(true);

            SelUnitWindow.SetUnitNum( 0, MATERIAL_MAX );
            // The window opens with the materials already chosen.
            SelUnitWindow.SetSelectDataList( m_SelMaterialList, true );

            SelUnitWindow.DispEnable    = true;
			SelUnitWindow.TouchEnable   = true;

            // 素材選択中のウィンドウ表示
            SetSelUnitWindowDisp();

            // The fast fade-in is only started here and not waited for, so input handling in
            // sub-step 2 begins on the next frame.
            Fader.StartFadeInFast();
			
			m_StepSub++;
        }
		
		// ウィンドウ操作.
		else
		if ( m_StepSub == 2 )
		{
			switch ( SelUnitWindow.SelectButtonId )
            {				
			// 戻る.
			case ComDisp2DSelUnitWindow.eBUTTON.BACK:
				if ( Fader.FadeOutNow(true) == true )
				{
					SelUnitWindow.ResetButtonInfo();
					SelUnitWindow.DispEnable    = false;
					SelUnitWindow.TouchEnable   = false;
					
					m_DispMenu.DispEnable = true;
					m_StepReq = eSTEP.MAIN;
					
					Fader.StartFadeIn();
				}
				break;
			// 武器単体選択
            case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
            case ComDisp2DSelUnitWindow.eBUTTON.PANEL_ADD:
            case ComDisp2DSelUnitWindow.eBUTTON.PANEL_SUB:
                // When exactly one unit is selected, the mode is re-read from it. The skill-up
                // check comes first, so a unit that passes both checks puts the window in skill
                // mode.
                if (SelUnitWindow.SelectDataNum == 1)
                {
                    m_ForSkillFg = false;
                    m_ForExpFg = false;

                    if (SelUnitWindow.SelectDataList[0].IsSkillUpItem(ComSortUnitData.SkillUpItemType.NONE))
                    {
                        m_ForSkillFg = true;
                    }else
                    if (SelUnitWindow.SelectDataList[0].IsExpUpItem())
                    {
                        m_ForExpFg = true;
                    }
                }

                SelUnitWindow.ResetButtonInfo();
				SelUnitWindow.TouchEnable = true;

                // The previews and panel locks are refreshed after every add, remove or body
                // press.
                SetSelUnitWindowDisp();

                break;

            // 決定
            case ComDisp2DSelUnitWindow.eBUTTON.DECIDE:
                // DECIDE and CLEAR jump to sub-steps 200 and 300, which sit outside the 0–2 range
                // of the setup and input sub-steps.
                m_StepSub = 200;
                break;

            // クリア
            case ComDisp2DSelUnitWindow.eBUTTON.CLEAR:
                m_StepSub = 300;
                break;

			default:
                if (SelUnitWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE)
                { 
				    SelUnitWindow.TouchEnable = true;
                }
                break;
			}
		}
        // 決定.
        else
        if ( m_StepSub == 200 )
        {
            // フェードアウトしてから、ウィンドウ表示
            if (Fader.FadeOutNow(true) == false)
            {
                // Nothing below runs until the fade-out has finished, so the heavy recalculation
                // takes place behind the fader.
                return;
            }

            // 計算
            m_WepLvMaxFg    = false;
            m_RankLvMaxFg   = false;
            m_SkillLvMaxFg  = false;
            for (int n = 0; n < m_SklLvAfterList.Length; n++)
            {
                m_SklLvAfterList[n] = 0;
            }

            // 計算用
            m_SelTarget.m_SkillLevelUpProb = new int[3];
            int[] skillUpProbList = m_SelTarget.GetWepSkillUpProbList();

            for (int i = 0; i < MATERIAL_MAX; i++)
            {
                // The first MATERIAL_MAX entries of the window selection are copied into the
                // material slots.
                m_SelMaterialList[i].SetData(SelUnitWindow.SelectDataList[i]);

                // 武器の場合のスキル上昇
                if (m_SelMaterialList[i].DataType == ComSortData.eDataType.WEAPON)
                {
                    // A weapon material affects only the target slots whose skill id matches the
                    // material's first skill. Such a slot's chance is set to the base value, not
                    // added to it. A matching slot that cannot rise sets m_SkillLvMaxFg.
                    for (int j = 0; j < m_SelTarget.m_SkillId.Length; j++)
                    {
                        // スキル比較
                        if (m_SelTarget.m_SkillId[j] == m_SelMaterialList[i].m_SkillId[0])
                        {
                            if (m_SelTarget.IsWepSkillUpCheck(j))
                            {
                                m_SelTarget.m_SkillLevelUpProb[j] = skillUpProbList[j];
                                m_SklLvAfterList[j] = 1;
                            }
                            else
                            {
                                // スキルマックス
                                m_SkillLvMaxFg = true;
                            }
                        }
                    }
                }
                // 捧げ武器の場合のスキル上昇
                else
                if (m_SelMaterialList[i].IsSkillUpItem(ComSortUnitData.SkillUpItemType.NONE))
                {
                    // A skill-up item applies to every target slot that can still rise. Its chance
                    // is added to that slot and capped at 100. Example: items worth 40 and 70 give
                    // 110, which is stored as 100.
                    for (int j = 0; j < m_SelTarget.m_SkillId.Length; j++)
                    {
                        // スキル上昇チェック
                        if (m_SelTarget.IsWepSkillUpCheck(j))
                        {
                            m_SelTarget.m_SkillLevelUpProb[j] += m_SelMaterialList[i].GetSkillUpItemProb(true);
                            if (m_SelTarget.m_SkillLevelUpProb[j] > 100)
                            {
                                m_SelTarget.m_SkillLevelUpProb[j] = 100;
                            }

                            m_SklLvAfterList[j] = 1;
                        }
                        else
                        {
                            // スキルマックス
                            m_SkillLvMaxFg = true;
                        }
                    }
                }
            }

            // The after list becomes before plus 0 or 1, so each skill is previewed as rising by
            // at most one level.
            for (int n = 0; n < m_SklLvAfterList.Length; n++)
            {
                m_SklLvAfterList[n] += m_SklLvBeforeList[n];
            }

            m_DispMenu.SetTargetMatrial(m_SelMaterialList, SelUnitWindow.SelectDataNum);
			
            // EP変更処理.
            // まずレベル自体が上げられるか
            int wepRankNow = m_SelTarget.m_WepRankNow;
            int levelNow = 0;
            float exprate = 0;
            // CalcExp previews the level and EXP ratio the selection would reach.
            CalcExp(SelUnitWindow.SelectDataList, ref levelNow, ref exprate);
            // 現EXPでレベルアップしているか
            if (levelNow > m_SelTarget.DataLevel)
            {
                // Each stat gain is the stat table value at the new level and the current rank,
                // minus the weapon's present stat.
                m_SelTarget.m_UpWepLv = levelNow;
                m_SelTarget.m_UpWepVtl = m_SelTarget.DataParamWeapon.GetHitPoint(levelNow, wepRankNow) - m_SelTarget.m_WepVtl;
                m_SelTarget.m_UpWepAtk = m_SelTarget.DataParamWeapon.GetAtk(levelNow, wepRankNow) - m_SelTarget.m_WepAtk;
                m_SelTarget.m_UpWepDef = m_SelTarget.DataParamWeapon.GetDef(levelNow, wepRankNow) - m_SelTarget.m_WepDef;
                m_SelTarget.m_UpWepRec = m_SelTarget.DataParamWeapon.GetMagAtk(levelNow, wepRankNow) - m_SelTarget.m_WepRec;
                m_SelTarget.m_UpWepExpPer = exprate;
            }
            else
            {
                // レベルアップしていない
                m_SelTarget.m_UpWepLv = 0;
                m_SelTarget.m_UpWepVtl = 0;
                m_SelTarget.m_UpWepAtk = 0;
                m_SelTarget.m_UpWepDef = 0;
                m_SelTarget.m_UpWepRec = 0;
                // The EXP ratio is stored even when no level is gained, so the EXP bar can still
                // move.
                m_SelTarget.m_UpWepExpPer = exprate;
            }
            // レベルMAXか
            if (m_SelTarget.IsWepLvMax(-1))
            {
                // IsWepLvMax(-1) is read from the target as it is now, not from the previewed
                // level.
                m_WepLvMaxFg = true;
            }

            // どの程度ランク強化できるか
            int calcWepRankNowNext = m_SelTarget.m_WepRankNow;
            int calcCountRank = 0;
            for (int i = 0; i < SelUnitWindow.SelectDataNum; i++)
            {
                if (SelUnitWindow.SelectDataList[i].DataType == ComSortData.eDataType.WEAPON
                 && SelUnitWindow.SelectDataList[i].m_WepGroupId == m_SelTarget.m_WepGroupId) 
                {
                    if (SelUnitWindow.SelectDataList[i].m_WepRankNow > 0)
                    {
                        calcWepRankNowNext += SelUnitWindow.SelectDataList[i].m_WepRankNow;
                    }

                    calcWepRankNowNext++;
					calcCountRank++;
                }
            }

            // An active rank event adds m_AddValue for each matching material. TYPE events check
            // the weapon kind and ID events check the master id; any other kind always applies.
            // Example: a count of 2 with an add value of 1 raises 7 to 9.
            VillageEnhanceRankEventData rankEvent = m_Parent.NetGetEvent.GetRankEvent();
            if(rankEvent != null) {
                if(rankEvent.EventKind == VillageEnhanceRankEventData.eEventKind.TYPE) {
                    if(rankEvent.IsWeaponKindCheck(m_SelTarget.m_WepKind)) {
						calcWepRankNowNext += calcCountRank * rankEvent.m_AddValue;
                    }
                }
                else if(rankEvent.EventKind == VillageEnhanceRankEventData.eEventKind.ID) {
                    if(rankEvent.IsWeaponIdCheck(m_SelTarget.m_WepMasterId)) {
				        calcWepRankNowNext += calcCountRank * rankEvent.m_AddValue;
                    }
                }
                else {
				    calcWepRankNowNext += calcCountRank * rankEvent.m_AddValue;
                }
            }

            // ランク強化
            m_OldRankLv = m_SelTarget.m_WepRankNow;
            // The preview is clamped to the weapon's rank cap. Example: 9 with a cap of 5 becomes
            // 5.
            if (calcWepRankNowNext > m_SelTarget.m_WepRankMax)
            {
                calcWepRankNowNext = m_SelTarget.m_WepRankMax;
            }
            if (calcWepRankNowNext > m_SelTarget.m_WepRankMax)
            {
                m_SelTarget.m_RankUpWepLv = m_SelTarget.m_WepRankMax;
            }
            else
            {
                m_SelTarget.m_RankUpWepLv = calcWepRankNowNext;
            }
            // Each rank getter's value is used as a percentage of the present stat. Example: HP
            // 200 with a rank factor of 120 gives 200*120/100 - 200 = 40.
            if (m_SelTarget.m_RankUpWepLv > m_SelTarget.m_WepRankNow)
            {
                m_SelTarget.m_RankUpWepVtl = m_SelTarget.m_WepVtl * m_SelTarget.DataParamWeapon.GetRankUpHitPoint(m_SelTarget.m_RankUpWepLv) / 100 - m_SelTarget.m_WepVtl;
                m_SelTarget.m_RankUpWepAtk = m_SelTarget.m_WepAtk * m_SelTarget.DataParamWeapon.GetRankUpAtk(m_SelTarget.m_RankUpWepLv) / 100 - m_SelTarget.m_WepAtk;
                m_SelTarget.m_RankUpWepDef = m_SelTarget.m_WepDef * m_SelTarget.DataParamWeapon.GetRankUpDef(m_SelTarget.m_RankUpWepLv) / 100 - m_SelTarget.m_WepDef;
                m_SelTarget.m_RankUpWepRec = m_SelTarget.m_WepRec * m_SelTarget.DataParamWeapon.GetRankUpMagAtk(m_SelTarget.m_RankUpWepLv) / 100 - m_SelTarget.m_WepRec;
                m_RankUpFg = true; //ランクアップ
            }
            else
            {
                // レベルアップしていない
                m_SelTarget.m_RankUpWepVtl = 0;
                m_SelTarget.m_RankUpWepAtk = 0;
                m_SelTarget.m_RankUpWepDef = 0;
                m_SelTarget.m_RankUpWepRec = 0;
                m_RankUpFg = false; //ランクアップなし
            }
            // ランクMAXか
			if (m_SelTarget.IsWepRankMax(false))
            {
                // Like the level check, this reads the target's present rank, not the previewed
                // one.
                m_RankLvMaxFg = true;
            }

            // スキルレベルの変更値を、ステータスウィンドウ用に計算
            m_SelTarget.m_SkillLevelUp[0] = m_SklLvAfterList[0] - m_SklLvBeforeList[0];
            m_SelTarget.m_SkillLevelUp[1] = m_SklLvAfterList[1] - m_SklLvBeforeList[1];
            m_SelTarget.m_SkillLevelUp[2] = m_SklLvAfterList[2] - m_SklLvBeforeList[2];

            //EXPBAR
            m_DispMenu.SetTargetExpBar(m_SelTarget.m_UpWepExpPer, true);

            // 情報更新.
			m_DispMenu.SetTargetWeapon(m_SelTarget,true);
			
			// The material window closes, the menu shows the new preview, and a fast fade-in
			// starts on the way back to MAIN.
			SelUnitWindow.ResetButtonInfo();
			SelUnitWindow.DispEnable    = false;
			SelUnitWindow.TouchEnable   = false;
			
			m_DispMenu.DispEnable = true;
			Fader.StartFadeInFast();

			//--------------------
			
			m_StepReq = eSTEP.MAIN;
		}
        // クリア.
        else
        if( m_StepSub == 300 )
        {
            // 素材を全部外して再度ウィンドウ表示.
            SelUnitWindow.SetSelectData( null );
            // Every material is removed and the previews are redrawn. The mode flags are left
            // alone because the empty-selection branch of SetSelUnitWindowDisp ignores them.
            SelUnitWindow.ResetButtonInfo();
            SelUnitWindow.TouchEnable = true;

            SetSelUnitWindowDisp();

            // Back to input handling without fading again.
            m_StepSub = 2;
        }
    }

    /// <summary>
    /// 情報表示リクエスト : 武器.
    /// </summary>
    private void StepInfoWeapon()
    {
        // 初回処理
        if(IsFirstStep == true)
        {
            // The status window is requested once. The sub-steps below then track whether that
            // window is open.
            OwnerWeapon weaponData = ComUser.GetWeaponIdToOwnerWeapon( m_InfoId );
            ComDisp2DMain.Window.SetWeaponExternalStatusReq( Render2DManager.eLayer.CEN_TOP, weaponData ,false);

            m_StepSub = 0;
            return;
        }

        // オープン待ち.
        if ( m_StepSub == 0 )
        {
            // Waits until the window reports it is showing.
            if ( ComDisp2DMain.Window.ChkWeaponStatusDisp() == true )
            {
                m_StepSub++;
            }
        }
        // 表示完了、終了処理待ち.
        else if ( m_StepSub == 1 )
        {
            if ( ComDisp2DMain.Window.ChkWeaponStatusDisp() == false )
            {
                m_StepSub++;
            }

            // If a full fade-out happens while the window is open, the menu is hidden and
            // sub-steps 100–102 follow the fade-in, the next fade-out and the fade-in after it,
            // then return to 1.
            if ( Fader.ChkFadeOut() == true && Fader.ChkFadeNow() == false )
            {
                m_DispMenu.DispEnable = false;
                m_StepSub = 100;
            }
        }

        // 終了処理
        else if ( m_StepSub == 2 )
        {
            // Once the window has closed, the menu is shown and made touchable again before going
            // back to MAIN.
            m_DispMenu.DispEnable = true;
            m_DispMenu.TouchEnable = true;
            m_StepReq = eSTEP.MAIN;
        }
        else if ( m_StepSub == 100 )
        {
            if ( Fader.ChkFadeIn() == true && Fader.ChkFadeNow() == false )
            {
                m_StepSub ++;
            }
        }
        else if ( m_StepSub == 101)
        {
            if ( Fader.ChkFadeOut() == true && Fader.ChkFadeNow() == false )
            {
                // The menu is shown again at the second fade-out of the cycle.
                m_DispMenu.DispEnable = true;
                m_StepSub ++;
            }
        }
        else if (m_StepSub == 102)
        {
            if (Fader.ChkFadeIn() == true && Fader.ChkFadeNow() == false)
            {
                m_StepSub = 1;
            }
        }
    }
    /// <summary>
    /// 情報表示リクエスト : アイテム.
    /// </summary>
    private void StepInfoItem()
    {
        // 初回処理
        if(IsFirstStep == true)
        {
			// m_InfoId holds the material's DataId, cast to int here for the owner item lookup.
			int itemNo = ComUser.GetOwnerItem( (int)m_InfoId ).ItemNo;
			int num    = ComUser.GetOwnerItem( (int)m_InfoId ).ItemNum;
			ComAlart.SetItemInfoWindow(itemNo, num);
        }

        // アラートからの決定.
        switch ( ComAlart.GetInputButton() )
        {
        // 閉じる.
        case ComAlart.eButton.CLOSE:
            // Only CLOSE is handled, so the step stays here until the info window is closed.
            m_DispMenu.DispEnable = true;
            m_DispMenu.TouchEnable = true;
            m_StepReq = eSTEP.MAIN;
            break;
        }
    }
	
    /// <summary>
    /// 武器強化実行確認 : 確認メッセージ表示.
    /// </summary>
    private void StepCompoundStart()
    {
        // 初回処理
        if(IsFirstStep == true)
        {
            // Skill levels are captured again here, because this snapshot is what the result
            // window compares against.
            for (int i = 0; i < m_SklLvAfterList.Length; i++)
            {
                m_SklLvBeforeList[i] = m_SelTarget.m_SkillLevel[i];
                m_SklLvAfterList[i] = 0;
            }

            // 演出再生のための各種マネージャ作成.
            m_AnimeData                 = new VoAnimeTool.VoAnimeData();
            // Anime data and loaders are created fresh for each enhance attempt. m_MaterialCount
            // starts at slot 0 for StepCompoundAssetLoad03.
            m_AnimeData.Reset();
            m_AnimeData.village_sound   = m_VillageMain.SoundMain;
            m_AssetLoadAegisEff         = new ComAssetLoadAegisEffect( -1 );
            m_AssetLoadAegis            = new ComAssetLoadAegis[ MATERIAL_MAX+1 ];	// 強化対象武器 + 素材x10.
            m_MaterialCount             = 0;
            m_StepSub                   = 0;
        }

        // 確認メッセージ表示.
        if ( m_StepSub == 0 )
        {
            // Skill mode shows a three-choice window with one button per target skill slot.
            if (m_ForSkillFg == true)
            {
                ComAlart.SetNormalSelect3WindowClose();
                ComAlart.SetText( ComAlart.eText.SEL_M_BOTTOM, 0, "強化するスキルを選択して下さい" );

                for (int i = 0; i < 3; i++)
                {
                    // A slot stays grayed out unless it has a skill whose level is below its max,
                    // so empty slots cannot be picked.
                    bool skillmax = true;
                    string strSkill;

                    // スキルが設定されている場合
                    if (m_SelTarget.m_SkillId[i] > 0)
                    {
                        strSkill =  m_SelTarget.m_SkillName[i];
                        strSkill += "　Lv." + m_SelTarget.m_SkillLevel[i];
                        if (m_SelTarget.m_SkillLevel[i] < m_SelTarget.m_SkillLevelMax[i])
                        {
                            skillmax = false;
                        }
                    }
                    else
                    {
                        strSkill =  m_SelTarget.m_SkillName[i];
                    }

                    ComAlart.SetText(ComAlart.eText.SELECT3_1 + i, 0, strSkill);
                    ComAlart.SetButtonGrayOut(ComAlart.eButton.SELECT3_1 + i, skillmax);
                }
            }
            else
            {
			    // Warnings are chosen by priority: level max first, then rank max, then skill max.
			    // With none of them set, the alert is skipped and control goes straight to the
			    // final confirmation.
			    if (m_WepLvMaxFg == true)
			    {
				    if (m_RankLvMaxFg == true) {
					    ComAlart.SetNormalSWindowYesNo(0, ComMessage.GetText(ComMessage.eMesData.COMMON, 301));
				    }else
				    if (m_SkillLvMaxFg == true) {
					    ComAlart.SetNormalSWindowYesNo(0, ComMessage.GetText(ComMessage.eMesData.COMMON, 302));
				    } else {
					    ComAlart.SetNormalSWindowYesNo(0, ComMessage.GetText(ComMessage.eMesData.COMMON, 303));
				    }
                }else
			    if (m_RankLvMaxFg == true)
			    {
				    if (m_SkillLvMaxFg == true) {
					    ComAlart.SetNormalSWindowYesNo(0, ComMessage.GetText(ComMessage.eMesData.COMMON, 304));
				    } else {
					    ComAlart.SetNormalSWindowYesNo(0, ComMessage.GetText(ComMessage.eMesData.COMMON, 305));
				    }
                }else
			    if (m_SkillLvMaxFg == true)
			    {
                    ComAlart.SetNormalSWindowYesNo(0, ComMessage.GetText(ComMessage.eMesData.COMMON, 306));
                }
                else
                {
                    // アラートをスキップ.
                    m_StepSub = 2;
                    // Returns early so the m_StepSub++ below does not move past sub-step 2.
                    return;
                }
            }

            m_StepSub++;
        }
        else if( m_StepSub == 1 )
        {
            // アラートからの決定.
            switch( ComAlart.GetInputButton() )
            {
            // スキル１
            case ComAlart.eButton.SELECT3_1:
                // The chosen skill slot is passed to the request as a 1-based position.
                m_NetCompound.SlotPos = 1;
                m_StepSub++;
                break;

            // スキル２
            case ComAlart.eButton.SELECT3_2:
                m_NetCompound.SlotPos = 2;
                m_StepSub++;
                break;

            // スキル３
            case ComAlart.eButton.SELECT3_3:
                m_NetCompound.SlotPos = 3;
                m_StepSub++;
                break;

            // はい.
            case ComAlart.eButton.DECIDE:
                m_StepSub++;
                break;

            // キャンセル.
            case ComAlart.eButton.CANCEL:
            case ComAlart.eButton.CLOSE:
                // Cancel or close drops back to MAIN. Entering COMPOUND_START again rebuilds the
                // loaders and anime data.
                m_StepReq = eSTEP.MAIN;
                break;
            }
        } 
        else if (m_StepSub == 2)
        {
            // アラートレア度
            bool alertFg = false;
            for (int i = 0; i < m_SelMaterialList.Length; i++)
            {
                // All MATERIAL_MAX slots are checked, whether or not they were filled by the last
                // decide.
                if (m_SelMaterialList[i] != null && m_SelMaterialList[i].m_WepRare >= ALERT_RARE)
                {
                    alertFg = true;
                    break;
                }
            }

            if (alertFg == true)
            {
                ComAlart.SetNormalSWindowYesNo( 295 );
            }
            else
            {
                if (m_ForSkillFg == true)
                {
                    ComAlart.SetNormalSWindowYesNo( 294 );
                }
                else
                {
                    ComAlart.SetNormalSWindowYesNo( 294 );
                }

                // The open-window sound is set only for the normal confirmation, not for the
                // rarity warning.
                ComAlart.SetOpenWindowSe(34);
            }

            ComAlart.SetButtonSe(ComAlart.eButton.DECIDE, 4);

            m_StepSub++;
        }
        else if( m_StepSub == 3)
        {
            // アラートからの決定.
            switch( ComAlart.GetInputButton() )
            {
            // はい.
            case ComAlart.eButton.DECIDE:
                // m_StepReq still equals COMPOUND_START here, so adding one requests
                // COMPOUND_ASSET_LOAD01.
                m_StepReq = m_StepReq + 1;
                break;

            // キャンセル.
            case ComAlart.eButton.CANCEL:
                m_StepReq = eSTEP.MAIN;
                break;
            }
        }
    }
	
	/// <summary>
    /// 強化演出に必要なデータ(アニメ内容)をアセットロードする.
	/// </summary>
	private void StepCompoundAssetLoad01()
	{
		// ------------------------------------------------------------
		// 演出に必要なデータのアセット読み込み待ち.
		if( IsFirstStep == true )
        {
			// The step does nothing but move on to COMPOUND_ASSET_LOAD02 on its first frame.
			m_StepReq = m_StepReq + 1;
        }
	}
	
	/// <summary>
    /// 強化演出に必要なデータをアセット(UV)ロードする.
	/// </summary>
	private void StepCompoundAssetLoad02()
    {
        // -- 初回処理
        if(IsFirstStep == true)
        {
            // Sub-steps: 0 creates the target's Aegis loader, 1 waits for it, 2 creates the effect
            // loader, 3 waits for it and moves on.
            m_StepSub = 0;
        }

        // --- 強化対象武器 : Aegis用情報ロード 
        if ( m_StepSub == 0 )
        {
            // The loader is created only for a weapon-type target. Otherwise the sub-step does not
            // advance.
            if ( m_SelTarget.DataType == ComSortData.eDataType.WEAPON )
            {
                int aegisUvListId = ParamCommon.GetWeapon(m_SelTarget.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
                m_AssetLoadAegis[0] = new ComAssetLoadAegis( aegisUvListId );
                m_StepSub++;
            }
        }
        // -- 通信完了待ち.
        else if ( m_StepSub == 1 )
        {
            if ( m_AssetLoadAegis[0].AssetLoad() == true )
            {
                if ( m_AssetLoadAegis[0].IsLoadSuccess == true )
                {
                    // A failed load leaves the anime's weapon UV fields null instead of stopping
                    // the enhance.
                    m_AnimeData.weapon_uvlist = m_AssetLoadAegis[0].UvList;
                    m_AnimeData.weapon_uvdata = m_AssetLoadAegis[0].UvData;
                } else
                {
                    m_AnimeData.weapon_uvlist = null;
                    m_AnimeData.weapon_uvdata = null;
                }

                m_StepSub++;
            }
        }

        // --- 強化対象武器 : エフェクト情報ロード 
        else if (m_StepSub == 2)
        {
            if (m_SelTarget.DataType == ComSortData.eDataType.WEAPON)
            {
                int spiritNo = ParamCommon.GetWeapon(m_SelTarget.m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
                // Both the UV list and the effect are keyed by the target's SPIRIT_NO.
                m_AssetLoadAegisEff = new ComAssetLoadAegisEffect( spiritNo );
                m_StepSub++;
            }
        }
        // -- 通信完了待ち.
        else
        if ( m_StepSub == 3 && m_AssetLoadAegisEff.AssetLoad() == true )
        {
            if ( m_AssetLoadAegisEff.IsLoadSuccess == true )
            {
                m_AnimeData.effect_uvlist   = m_AssetLoadAegisEff.UvList;
                m_AnimeData.effect_uvdata   = m_AssetLoadAegisEff.UvData;
            }
            else
            {
                m_AnimeData.effect_uvlist   = null;
                m_AnimeData.effect_uvdata   = null;
            }

            // Adding one moves to COMPOUND_ASSET_LOAD03.
            m_StepReq = m_StepReq + 1;
		}
	}
	
	/// <summary>
	/// 強化演出に必要なデータを、ロードする.
	/// その他素材が武器の場合の対応.
	/// </summary>
	private void StepCompoundAssetLoad03()
	{
		// One material slot is handled per call. The step repeats until all MATERIAL_MAX slots
		// have been passed.
		int count = m_MaterialCount;
		//武器が無い場合
		// ------------------------------------------------------------
		if ( m_SelMaterialList[count] == null )
		{
			m_MaterialCount ++;
		}
		else if ( m_SelMaterialList[count].DataType == ComSortData.eDataType.WEAPON )
		{
			// Loader entry count+1 belongs to this slot, because entry 0 was used by the target.
			// It is created once and then polled on later frames.
			if ( m_AssetLoadAegis[count+1] == null )
			{
				int aegisUvListId = ParamCommon.GetWeapon(m_SelMaterialList[count].m_WepMasterId).GetParam(ParamWeapon.SPIRIT_NO);
				m_AssetLoadAegis[count+1] = new ComAssetLoadAegis( aegisUvListId );
			}

			// 通信完了待ち.
			if( m_AssetLoadAegis[count+1].AssetLoad() == true )
			{
				// ロード成功.
				if ( m_AssetLoadAegis[count+1].IsLoadSuccess == true )
				{
					// 情報格納.
					m_AnimeData.item_uvlist[m_AnimeData.item_count] = m_AssetLoadAegis[count+1].UvList;
					m_AnimeData.item_uvdata[m_AnimeData.item_count] = m_AssetLoadAegis[count+1].UvData;
					// item_count counts every weapon or item entry written. A failed load still
					// takes an entry, with null data, so the count stays in step with the weapon
					// materials.
					m_AnimeData.item_count ++;
				}
				// 失敗.
				else
				{
					// 情報格納.
					m_AnimeData.item_uvlist[m_AnimeData.item_count] = null;
					m_AnimeData.item_uvdata[m_AnimeData.item_count] = null;
					m_AnimeData.item_count ++;
				}
				m_MaterialCount ++;
			}
		}
		//道具の場合
		// ------------------------------------------------------------
		else if ( m_SelMaterialList[count].DataType == ComSortData.eDataType.ITEM )
		{
			// Item icons are loaded from two shared icon packs in the same frame, using the icon
			// key for the item's ICON_NO. An item with no parameter data adds no entry.
			ParamItem dtItem = ParamCommon.GetItemFromItemId(m_SelMaterialList[count].m_ItemMasterId);
			if ( dtItem != null )
			{
				int iconType      = dtItem.GetParam(ParamItem.ICON_NO);
				string imgKey     = ImageIdPurser.Instance.ItemImgList4Enh[iconType];
				
				// 素材テクスチャをロード.
				//--------------------
				m_AnimeData.item_uvlist[m_AnimeData.item_count] = new TexUVList();
				TextureChain texChain1 = DataReferenceResource.GetTexture( "common_item_ico_1_pack", true, false, true );
				TextureChain texChain2 = DataReferenceResource.GetTexture( "common_item_ico_2_pack", true, false, true );
				m_AnimeData.item_uvlist[m_AnimeData.item_count].InitTex( "Layout/tex/common_item_ico_1_pack_uvlist", texChain1 );
				m_AnimeData.item_uvlist[m_AnimeData.item_count].InitTex( "Layout/tex/common_item_ico_2_pack_uvlist", texChain2 );
				m_AnimeData.item_uvdata[m_AnimeData.item_count] = m_AnimeData.item_uvlist[m_AnimeData.item_count].GetUVDataAndTexture( imgKey );
				m_AnimeData.item_count ++;
			}
			// The slot is handled whether or not the item had parameter data.
			m_MaterialCount ++;
		}
		//配置できないものだったら
        else
		{
			m_MaterialCount ++;
		}

		// After ten slots the step adds one and moves to COMPOUND_NET.
		if ( m_MaterialCount >= MATERIAL_MAX )
			m_StepReq = m_StepReq + 1;
	}

    /// <summary>
    /// 武器強化実行 : 通信.
    /// </summary>
    private void StepCompoundNet()
    {
        // ------------------------------------------------------------
        // ネット通信
        //--------------------
        // 初回処理
		if( IsFirstStep == true ) 
		{			
            // 強化前の武器情報を保存.
            m_BfWepLevel = m_SelTarget.m_WepLvNow;
            m_BfWepExpPer = m_SelTarget.m_WepExpPer;

			if ( m_ForSkillFg == true )
			{
			    // The first argument chooses the request kind: 1 in skill mode, 0 otherwise.
			    m_NetCompound.Request(1, m_SelTarget, m_SelMaterialList);
			}
			else  
			{	
			    m_NetCompound.Request(0, m_SelTarget, m_SelMaterialList);
			}
			// The request is sent on the first frame only. Later frames poll its state from
			// sub-step 0.
			m_StepSub = 0;
			return;
		}
		
        // 正常終了.
		if ( m_StepSub == 0 )
		{
			// On success the step waits for the fade-out, then clears the materials and the menu's
			// target and hides the menu before moving to COMPOUND_EVENT.
			if( m_NetCompound.ChkSuccess() == true )
			{
				// ステータスアプリ起動
				if ( Fader.FadeOutNow(true) == true )
				{
                    // 素材をクリア.
                    for ( int i=0; i<m_SelMaterialList.Length; i++ )
                    {
                        m_SelMaterialList[i].Clear();
                    }

                	m_DispMenu.SetTargetWeapon( null ,false);
                	m_DispMenu.SetTargetMatrial( null, 0 );
					m_DispMenu.DispEnable = false;
					
					m_StepReq = m_StepReq + 1;
				}
			} 
			// エラー.
			else if( m_NetCompound.ChkError() == true )
			{
				// エラーメッセージが決まっているコードの場合.
                switch ( m_NetCompound.ResultCode )
                {
                // 低確率で使用不可な武器IDが含まれることがあるため
                // メッセージを表示して戻る（エラー止まりしない）.
                case -21103:
                // The listed result codes show the server message in an OK window and then leave
                // through COMPOUND_FINISH. Any other code opens the error page.
                case -21102:
                case -21101:
                case -20103:
                case -20101:
                    ComAlart.SetNormalMWindowOk(0, m_NetCompound.ErrorMessage);
					m_StepSub ++;
                    break;

                default:
                    SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetCompound.ResultCode, m_NetCompound.ErrorMessage, true );
                    break;
                }
			}
			// 失敗.
			else if( m_NetCompound.ChkFailed() == true )
			{
                SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetCompound.ResultCode, m_NetCompound.ErrorMessage, true );
			}
		}
		// 失敗を受けて進んできたときの処理.
        else if ( m_StepSub == 1 )
		{
			switch ( ComAlart.GetInputButton() )
			{
			case ComAlart.eButton.OK:
				// After OK, the animation and result steps are skipped. COMPOUND_FINISH cleans up
				// and reloads the target.
				m_StepReq = eSTEP.COMPOUND_FINISH;
				break;
			}
		}
	}
	
	/// <summary>
	/// 武器強化実行 : 演出再生.
	/// </summary>
	private void StepCompoundEvent()
	{
		if ( IsFirstStep == true )
		{
			// The anime data filled in by the load steps is handed to the animation scene, and the
			// village is asked to switch to it. The shared flag is then raised.
			VoAnimeMainRW.SetInitParam( null, null, m_AnimeData );
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.VOANIME_RW );
			NetUpdateFg = true;
            m_VillageMain.SoundMain.StopBgm( 0.1f );

			m_StepSub = 0;
			return;
		}
		
		if ( m_StepSub == 0 )
		{
			if ( NetUpdateFg == false )
			{
				// The step resumes only after the flag is cleared, more than 30 frames have passed
				// in this step, and the screen is faded out.
				if ( m_StepCnt > 30 && Fader.ChkFadeOut() == true )
				{
	                m_VillageMain.SoundMain.PlayBgm( VillageSoundMain.eBgmType.SMITH );
                    m_DispMenu.DispEnable = true;

					m_StepSub ++;
				}
			}
		}
		else
		if ( m_StepSub == 1 )
		{
			// 演出用の情報をクリア
			m_AnimeData.Reset();
			// U/Vデータをクリア.
            for (int i = 0; i < m_AssetLoadAegis.Length; i++)
            {
                // All per-compound loaders are released once the animation has used their data.
                if (m_AssetLoadAegis[i] != null)
                {
				    m_AssetLoadAegis[i].AssetClean();
				    m_AssetLoadAegis[i] = null;
                }
            }
			if ( m_AssetLoadAegisEff != null )
			{
				m_AssetLoadAegisEff.AssetClean();
				m_AssetLoadAegisEff = null;
            }
			// 画面更新.
            for ( int i=0; i<MATERIAL_MAX; i++ )
            {
                m_SelMaterialList[i].Clear();
            }
			// The target's info is refreshed so the reload shows the stats after the enhance.
			m_SelTarget.UpdateInfo();
            m_StepReq = eSTEP.TARGET_ASSET_LOAD;
			// TARGET_ASSET_LOAD reloads the target's Aegis data and then goes to COMPOUND_RESULT
			// instead of MAIN, because m_StepRet is set.
			m_StepRet = eSTEP.COMPOUND_RESULT;
		}
	}
	
	/// <summary>
	/// 武器強化実行 : 結果表示.
	/// </summary>
	private void StepCompoundResult()
	{
		// The result window gets the values captured before the request, the skill snapshot, and
		// the rank-up flag from the last decide.
		if ( IsFirstStep == true )
		{
            // 武器詳細に、結果表示用の値を渡してウィンドウへ移行.
            ComDisp2DMain.Window.SetWeaponLevelUpStatusReq(
                Render2DManager.eLayer.CEN_TOP, m_NetCompound.TargetWepId ,
                m_BfWepLevel, m_BfWepExpPer, 1,
                m_SklLvBeforeList[0], m_SklLvBeforeList[1], m_SklLvBeforeList[2], m_RankUpFg, m_OldRankLv ,false, -1);

			m_StepSub = 0;
			return;
		}
		
		if ( m_StepSub == 0 )
		{
			if ( ComDisp2DMain.Window.ChkWeaponStatusDisp() == true )
			{
				// The fade-in starts only once the result window is open, so the window is what
				// appears first.
				Fader.StartFadeIn();
				m_StepSub++;
			}
		}
		
		else
		if ( m_StepSub == 1 )
		{
			// オープン待ち.			
            if ( ComDisp2DMain.Window.ChkWeaponStatusDisp() == false )
            {
                m_StepSub ++;
            }

			// Same fade-tracking cycle as StepInfoWeapon: sub-steps 100–102 hide the menu and show
			// it again around a fade and then return to sub-step 1.
			if ( Fader.ChkFadeOut() == true && Fader.ChkFadeNow() == false )
			{
				m_DispMenu.DispEnable = false;
				m_StepSub = 100;
			}
		}
		
		else
		if ( m_StepSub == 2 )
		{
			m_DispMenu.DispEnable = true;
			// Closing the result window leads to COMPOUND_FINISH for cleanup.
			m_StepReq = eSTEP.COMPOUND_FINISH;
		}
        else
        if (m_StepSub == 100)
        {
            if (Fader.ChkFadeIn() == true && Fader.ChkFadeNow() == false)
            {
                m_StepSub++;
            }
        }
        else
        if (m_StepSub == 101)
        {
            if (Fader.ChkFadeOut() == true && Fader.ChkFadeNow() == false)
            {
                m_DispMenu.DispEnable = true;
                m_StepSub++;
            }
        }
        else
        if (m_StepSub == 102)
        {
            if (Fader.ChkFadeIn() == true && Fader.ChkFadeNow() == false)
            {
                m_StepSub = 1;
            }
        }
	}
	
	/// <summary>
	/// 武器強化終了.
	/// </summary>
	private void StepCompoundFinish()
	{
		// 強化終了処理.
		//--------------------
		
		// 演出用の情報をクリア
		m_AnimeData.Reset();
        // U/Vデータをクリア.
        if (m_AssetLoadAegis != null)
        {
            // The loader array is checked for null because StepCompoundEvent may already have
            // released its entries. This step is also reached from the net error path, where they
            // are still held.
            for (int i = 0; i < m_AssetLoadAegis.Length; i++)
            {
                if (m_AssetLoadAegis[i] != null)
                {
				    m_AssetLoadAegis[i].AssetClean();
				    m_AssetLoadAegis[i] = null;
                }
            }
			if ( m_AssetLoadAegisEff != null )
			{
				m_AssetLoadAegisEff.AssetClean();
				m_AssetLoadAegisEff = null;
            }
		}

        // 素材をクリア.
        for ( int i=0; i<MATERIAL_MAX; i++ )
        {
            m_SelMaterialList[i].Clear();
		}

        for (int n = 0; n < m_SklLvAfterList.Length; n++)
        {
            // The skill snapshot is reset to the target's present levels. The request below then
            // reloads the target with m_StepRet at NONE, which ends in MAIN with a fade-in.
            m_SklLvBeforeList[n] = m_SelTarget.m_SkillLevel[n];
            m_SklLvAfterList[n] = 0;
        }

		// -------------------------
		
		// 状態書き換え.
		m_StepReq = eSTEP.TARGET_ASSET_LOAD;
	}

    /// <summary>
    /// チュートリアル用演出の再生.
    /// </summary>
    private void StepTutoDrama()
    {
        if (IsFirstStep == true)
        {
            // The menu is shown in its gray layout while the drama plays.
            m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
            ComDrama.DramaStart("01_01_651", false, null, Render2DManager.eLayer.CEN_TOP);
            m_StepSub = 0;
            return;
        }
        if (m_StepSub == 0)
        {
            if (ComDrama.IsDramaPlayEnd() == true)
            {
                ComDrama.DramaReset();
                m_StepSub = 1;
            }
        }
        else
        if (m_StepSub == 1)
        {
            // Called every frame until it returns true. Only then is the tutorial treated as
            // cleared and control handed to MAIN.
            if (ComTutorial.ContAccessSetTutoClear(19) == true)
            {
                m_DispMenu.SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                m_StepReq = eSTEP.MAIN;
            }
        }
    }

	#endregion // Methods

    #region PrivateMethod

    /// <summary>
    /// 武器選択ウィンドウの表示設定.
    /// </summary>
    private void SetSelUnitWindowDisp()
    {
        // The EXP, skill and rank previews are recomputed from the window's current selection
        // before the panel locks are set.
        int skillPer = 0;
        int toLv     = 0;
        float toPer  = 0.0f;
        CalcExp( SelUnitWindow.SelectDataList, ref toLv, ref toPer );
        SelUnitWindow.SetExpInfo( m_SelTarget.DataLevel, toLv, toPer, true );
        // The previewed level is stored on the target as well as shown in the window.
        m_SelTarget.m_WepNextLv = toLv;

        CalcSkill(SelUnitWindow.SelectDataList, ref skillPer);
        SelUnitWindow.SetSkillInfo(skillPer);

        // Uses the same rank rule as the decide sub-step, so the window preview and the decided
        // value agree.
        m_SelTarget.m_RankUpWepLv = GetCalcRankUpLv(m_SelTarget, SelUnitWindow.SelectDataList, SelUnitWindow.SelectDataNum);


        // Four cases. With nothing selected every panel is unlocked and Decide and Clear are
        // grayed out. Otherwise the skill, EXP or normal mode decides how panels are locked and
        // which info panel is shown.
        if (SelUnitWindow.SelectDataNum <= 0)
        {
            // 武器未選択
            SelUnitWindow.SetUnitMax(MATERIAL_MAX);
            SelUnitWindow.SetPanelLockFg(false);
            SelUnitWindow.SetPanelInitMode();
            SelUnitWindow.SetExpInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            SelUnitWindow.SetSkillInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.DECIDE, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
            SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.CLEAR, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
        }
        else if (m_ForSkillFg == true)
        {
            // 捧げ武器最大数
            SelUnitWindow.SetUnitMax(MATERIAL_MAX);
            SelUnitWindow.SetPanelLockFg(true);
            // In skill mode, every panel locks except the selected ones once the total chance
            // reaches 100 or the selection is full. Until then the lock overload taking the
            // MATERIAL_SP kind is used.
            if (skillPer >= 100)
            {
                SelUnitWindow.SetPanelLockFg(SelUnitWindow.SelectDataList, false, true, false);
            }
            else if (SelUnitWindow.SelectDataCount >= SelUnitWindow.SelectDataMax)
            {
                SelUnitWindow.SetPanelLockFg(SelUnitWindow.SelectDataList, false, true, false);
            }
            else
            {
                SelUnitWindow.SetPanelLockFg(ParamItem.eKind.MATERIAL_SP, false);
            }

            SelUnitWindow.SetPanelInitMode();
            SelUnitWindow.SetExpInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SelUnitWindow.SetSkillInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.DECIDE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.CLEAR, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        }
        else if(m_ForExpFg == true)
        {
            // 捧げ武器最大数
            SelUnitWindow.SetUnitMax(MATERIAL_MAX2);

            // 表示内容
            SelUnitWindow.SetPanelLockFg(true);
            // EXP mode allows up to MATERIAL_MAX2 units. Once full, only the selected panels stay
            // open. Until then the lock overload taking the MATERIAL_WP kind is used.
            if (SelUnitWindow.SelectDataCount >= SelUnitWindow.SelectDataMax)
            {
                SelUnitWindow.SetPanelLockFg(SelUnitWindow.SelectDataList, false, true, false);
            }
            else
            {
                SelUnitWindow.SetPanelLockFg(ParamItem.eKind.MATERIAL_WP, false);
            }

            // 表示
            SelUnitWindow.SetPanelInitMode();
            SelUnitWindow.SetExpInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            SelUnitWindow.SetSkillInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.DECIDE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.CLEAR, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        }else
        {
	        // 捧げ武器最大数
			SelUnitWindow.SetUnitMax(MATERIAL_MAX);
        
	        // 表示内容
	        SelUnitWindow.SetPanelLockFg(true);
	        // Normal mode compares the count with MATERIAL_MAX instead of the window's
	        // SelectDataMax.
	        if (SelUnitWindow.SelectDataCount >= MATERIAL_MAX)
	        {
	            SelUnitWindow.SetPanelLockFg(SelUnitWindow.SelectDataList, false, true, false);
	        }
	        else
	        {
	            SelUnitWindow.SetPanelLockFg(eWeaponKind.NONE, false);
	        }

	        // 表示
	        SelUnitWindow.SetPanelInitMode();
	        SelUnitWindow.SetExpInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
	        SelUnitWindow.SetSkillInfoDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
	        SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.DECIDE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
	        SelUnitWindow.SetButtonDisp(ComDisp2DSelUnitWindow.eBUTTON.CLEAR, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        }
    }

    /// <summary>
    /// EP情報を計算する.
    /// </summary>
    /// <param name="list">EP捧げリスト.</param>
    /// <param name="toLv">EP変更後のレベル.</param>
    /// <param name="toPer">EP変更後の%.</param>
    private void CalcExp(ComSortUnitData[] list, ref int toLv, ref float toPer )
    {
        // 武器
        OwnerWeapon data;
        // The level is worked out from the target's owner-weapon data. AddExp's result is treated
        // as the number of levels gained.
        data = m_SelTarget.DataOwwnerWeapon;

        int lv          = 0;    // 到達レベル.
        int sumEx       = 0;    // 加算するEP.
        float[] expInfo = new float[2];    // 加算結果.

        lv = data.Level;

        // 合計EP取得.
        for ( int i=0; i<MATERIAL_MAX; i++ )
        {
            // Null entries are skipped. Each material's EXP is corrected for the target's weapon
            // kind.
            if ( list[i] != null )
            {
                sumEx += list[i].CalcCorrectionExp(m_SelTarget.m_WepKind, true);
            }
        }

        // 追加.
        lv = data.AddExp( sumEx, expInfo, true );

        // 上昇したレベル分を差し引く.
        expInfo[1] -= lv;
        if ( lv == 0 )    // 加算後レベル0→LvUP不可→現Lvを設定してOK.
            lv  = data.Level;
        else
        if ( data.Level + lv >= data.LevelLimit ) // 上限をこえたらLvMaxを.
        {
            // Example: at level 10, if AddExp returned 3 and left 3.25 in expInfo[1], the ratio
            // becomes 0.25 and the level 13. If 10 + 3 reached LevelLimit, the level would be the
            // limit and the ratio 0.
            lv          = data.LevelLimit;
            expInfo[1]  = 0.0f;
        }
        else
            lv      = lv + data.Level;

        // 計算値を出力.
        toLv    = lv;
        toPer   = expInfo[1];
    }

    /// <summary>
    /// スキル倍率情報を計算する.
    /// </summary>
    /// <param name="list">EP捧げリスト.</param>
    /// <param name="per">スキル上昇率.</param>
    /// <param name="limitFg">上限100で丸めるか.</param>
    private void CalcSkill( ComSortUnitData[] list, ref int per, bool limitFg = true)
    {
        // 初期化.
        per = 0;

        // 合計計算.
        for ( int i=0; i<MATERIAL_MAX; i++ )
        {
            // Only skill-up items count here; weapon materials add nothing. The sum is capped at
            // 100 unless limitFg is false.
            if ( list[i] != null && list[i].IsSkillUpItem(ComSortUnitData.SkillUpItemType.NONE))
            {
                per += list[i].GetSkillUpItemProb(true);
            }
        }

        // 上限100を超えた場合は丸目処理
        if (limitFg == true && per > 100)
        {
            per = 100;
        }
    }

    /// <summary>
    /// 素材武器選択の際のランク値を計算する.
    /// </summary>
    /// <param name="target">対象の武器.</param>
    /// <param name="mtrlList">捧げ武器リスト.</param>
    /// <param name="mtrlListNum">捧げ武器リスト数.</param>
    /// <returns>算出されたランク値</returns>
    private int GetCalcRankUpLv(ComSortUnitData target, ComSortUnitData[] mtrlList, int mtrlListNum)
    {
        // Each material in the same weapon group adds its own rank plus one. Only the first
        // mtrlListNum entries are read.
        int calcWepRankNowNext = target.m_WepRankNow;
        int calcCountRank = 0;

        // どの程度ランク強化できるか
        for (int i = 0; i < mtrlListNum; i++)
        {
            if (mtrlList[i].DataType == ComSortData.eDataType.WEAPON
             && mtrlList[i].m_WepGroupId == target.m_WepGroupId)
            {
                if (mtrlList[i].m_WepRankNow > 0)
                {
                    calcWepRankNowNext += mtrlList[i].m_WepRankNow;
                }

                calcWepRankNowNext++;
                calcCountRank++;
            }
        }

        // 強化イベント中であれば補正をかける場合がある.
        VillageEnhanceRankEventData rankEvent = m_Parent.NetGetEvent.GetRankEvent();
        // The rank-event bonus, if any, is applied as in the decide sub-step: the add value times
        // the number of matching materials.
        if(rankEvent != null) {
            if(rankEvent.EventKind == VillageEnhanceRankEventData.eEventKind.TYPE) {
                if(rankEvent.IsWeaponKindCheck(target.m_WepKind)) {
                    calcWepRankNowNext += calcCountRank * rankEvent.m_AddValue;
                }
            }
            else if(rankEvent.EventKind == VillageEnhanceRankEventData.eEventKind.ID) {
                if(rankEvent.IsWeaponIdCheck(target.m_WepMasterId)) {
			        calcWepRankNowNext += calcCountRank * rankEvent.m_AddValue;
                }
            }
            else {
			    calcWepRankNowNext += calcCountRank * rankEvent.m_AddValue;
            }
        }

        // ランク強化
        if (calcWepRankNowNext > target.m_WepRankMax)
        {
            // The result never goes above the target's rank cap.
            calcWepRankNowNext = target.m_WepRankMax;
        }

        return calcWepRankNowNext;
    }
	
    #endregion
}
