/// <summary>
/// Builds and drives a two-layer 2D menu screen for adding skills in an enhancement flow. It shows
/// a target weapon panel on the left and a material panel on the right on a base layer, and back,
/// funds and two stone counters on a mask layer one above it. InitStart creates the units and
/// starts data referencing, ContMain advances a small step machine and refreshes the counters every
/// frame, and SetFinish releases the screen and ends referencing. Button taps do not act directly:
/// the callback records an eBUTTON in SelectButtonId, disables touch, and leaves the owner to read
/// the choice, react, and re-enable touch. The owner fills the panels through SetTargetWeapon,
/// SetTargetMatrial and SetCost.
/// </summary>
public class VillageEnhanceSkillAddDispMenu {
    public const int   PANEL_MAX = 2;
    /// <summary>
    /// Unit names double as lookup keys: SetButtonDisp finds units through m_Screen.GetUnit with
    /// UNIT_BACK, UNIT_MASK, UNIT_LEFT and UNIT_RIGHT, so these must match the names passed to
    /// CreateUnit in StepInit.
    /// </summary>
    public const string UNIT_BASE  = "unit_base";
    public const string UNIT_MASK  = "unit_mask";
    public const string UNIT_LEFT  = "unit_left";
    public const string UNIT_RIGHT = "unit_right";
    public const string UNIT_BACK  = "unit_back";
    public const string UNIT_FUNDS = "unit_funds";
    public const string UNIT_MTRL  = "unit_mtrl";
    public const string UNIT_STONE = "unit_stone";
    public const string UNIT_PANEL = "unit_panel";

    // list.
    public enum eBUTTON {
        NONE = 0,
        BACK,               // 戻る.
        DECIDE,             // 決定.
        TARGET_WEP_SELECT,  // 強化対象/選択.
        TARGET_WEP_CHANGE,  // 強化対象/変更.
        TARGET_WEP_INFO,    // 強化対象/情報.
        TARGET_MTR_SELECT,  // 強化素材/選択.
        TARGET_MTR_CHANGE,  // 強化素材/変更.
        TARGET_MTR_INFO,    // 強化素材/情報.
        NUM
    };

    //------------------------------------------------------------------------
    // enum.
    //------------------------------------------------------------------------
    enum eSTEP {
        NONE = 0,   // なし.
        INIT,       // 初期化.
        EXIT,       // 終了.
        IDLE,       // 待機.
        NUM
    };

    //------------------------------------------------------------------------
    // variable.
    //------------------------------------------------------------------------
    // 2D画面.
    private Render2DManager.eLayer m_Layer          = Render2DManager.eLayer.NUM;
    private Render2DManager.eLayer m_LayerMax       = Render2DManager.eLayer.NUM;
    private Layout2TouchManager    m_TouchMgr       = null;                                 // タッチ管理.
    private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;

    // データ参照アイテム.
    private ComReferenceItemUnitLayout2 m_RefItemData = null;

    // 2D画面(イメージ).
    private ComEnhanceBaseUnitLayout2          m_UnitBase  = null;
    private ComEnhanceMaskUnitLayout2          m_UnitMask  = null;
    private ComEnhanceTargetLeftUnitLayout2    m_UnitL     = null;
    private ComEnhanceTargetRightUnitLayout2   m_UnitR     = null;
    private ComCommDispFundsUnitLayout2        m_UnitFunds = null;
    private ComCommDispStoneUnitLayout2        m_UnitBStone= null;
    private ComCommDispStoneUnitLayout2        m_UnitMStone= null;

    
    // ゲーム本編情報処理.
    private bool m_Enable = false;

    //--- ステップ ---.
    private eSTEP m_Step    = eSTEP.NONE;             // 現在のステップ.
    private eSTEP m_StepReq = eSTEP.NONE;             // リクエストステップ.
    /// <summary>
    /// Starts at -1; it is reset to -1 on a step change so that the AddCount call in ContMain
    /// brings it to the count IsFirstStep checks for, and InitStart and SetFinish set it to 0
    /// directly because they run their step at once.
    /// </summary>
    private int   m_StepCnt = -1;                     // ステップ内のカウンタ.

    private eBUTTON  m_SelectButtonId   = eBUTTON.NONE;    // 選択した操作ボタンのID.
    
    /// <summary>
    /// -1 means no unit; SetButtonInfo leaves it untouched when given -2.
    /// </summary>
    private int m_SelectUnitNo = -1;

    //------------------------------------------------------------------------
    // method.
    //------------------------------------------------------------------------
    public VillageEnhanceSkillAddDispMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
    {
        m_TouchMgr = touchMgr;
        m_Layer    = layer;

        m_Screen   = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );

        // 参照アイテムを作成.
        m_RefItemData = new ComReferenceItemUnitLayout2( ToString() );
        SetDataReferenceItem( m_RefItemData );
        m_RefItemData.AddRefItem();
		
    }

    //-------------------------------------------------------
    // getter,setter.
    //-------------------------------------------------------
    public bool Enable { 
        get { return m_Enable; }
    }

    private eSTEP Step { 
        get { return m_Step; }
    }
    private eSTEP StepReq { 
        get { return m_StepReq; }
        set { m_StepReq = value; }
    }
    private bool IsFirstStep { 
        get { return (m_StepCnt == 0); }
    }

    public string StepMsg { 
        get { return m_Step.ToString(); }
    }
    
    public bool TouchEnable
    {
        // Both touch and display accessors fall back to false or do nothing once StepExit or
        // ContChangeScene has set m_Screen to null.
        get{ return (m_Screen != null) ? m_Screen.TouchEnable : false ; }
        set{ if ( m_Screen != null ){ m_Screen.SetTouchCheck( value ); }}
    }

    public bool DispEnable
    {
        get{ return (m_Screen != null) ? m_Screen.IsDisp() : false ; }
        set{ if ( m_Screen != null ){ m_Screen.SetDisp( value ); }}
    }

    public Render2DManager.eLayer Layer { 
        get { return m_Layer; }
    }
    public Render2DManager.eLayer LayerMax { 
        get { return m_LayerMax; }
    }
    
    public nsComDisp2DScreen.Disp2DScreen2 Screen { 
        get { return m_Screen; }
    }
    
    public eBUTTON SelectButtonId
    {
        get{ return m_SelectButtonId; }
        set{ m_SelectButtonId = value; }
    }
    public int SelectUnitNo
    {
        get{ return m_SelectUnitNo; }
        set{ m_SelectUnitNo = value; }
    }

    //------------------------------------------------------------------------
    // 参照アイテムをセット.
    public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
    {
        ComEnhanceBaseUnitLayout2.SetDataReferenceItem( data );
        ComEnhanceMaskUnitLayout2.SetDataReferenceItem( data );
        ComEnhanceTargetLeftUnitLayout2.SetDataReferenceItem( data );
        ComEnhanceTargetRightUnitLayout2.SetDataReferenceItem( data );
        ComCommBtnBackUnitLayout2.SetDataReferenceItem( data );
        ComCommDispFundsUnitLayout2.SetDataReferenceItem( data );
        ComCommDispStoneUnitLayout2.SetDataReferenceItem( data );
    }

    //------------------------------------------------------------------------
    // Continue.
    //------------------------------------------------------------------------
    // シーン切り替え.
    public void ContChangeScene()
    {
        // 画面を削除.
        m_RefItemData = null;
        m_UnitL       = null;
        m_UnitR       = null;
        m_UnitFunds   = null;
        m_UnitBStone  = null;
        m_UnitMStone  = null;
        m_UnitMask    = null;
        m_UnitBase    = null;
        m_Screen      = null;
        m_TouchMgr    = null;
    }

    // 主処理.
    public void ContMain()
    {
        //--- ステップ ---
        // 初期化.
        if ( m_Step != m_StepReq ) {
            m_Step    = m_StepReq;
            m_StepCnt = -1;
        }
        Utility.AddCount( ref m_StepCnt, 1 );
        switch( m_Step ){
        case eSTEP.INIT:  StepInit();  break;
        case eSTEP.EXIT:  StepExit();  break;
        case eSTEP.IDLE:  StepIdle();  break;
        }
        //-------------------

        if ( m_Screen != null ){
            // アップデート.
            m_UnitFunds .SetNum( ComUser.MoneyRest        , false );
            m_UnitMStone.SetNum( ComUser.MagStoneRest     , false );
            m_UnitBStone.SetNum( ComUser.BlackStoneRest   , false );
            
            // The two false flags passed here are passed the same way in every call the file makes
            // to Update.
            m_Screen.Update( AppEnv.GetFrameSec(), false, false );
        }

    }

    // 描画
    public void ContDraw()
    {
        // Drawing and OnGUI forward to the screen and become no-ops after StepExit has cleared it.
        if ( m_Screen != null ){  m_Screen.Draw( false );  }
    }

    // OnGUI.
    public void ContOnGUI()
    {
        if ( m_Screen != null ){  m_Screen.OnGUI();  }
    }


    //------------------------------------------------------------------------
    // Public.
    //------------------------------------------------------------------------
    // 初期化を始める.
    public void InitStart() {
        if ( !this.Enable ){
            m_Step    = eSTEP.INIT;
            m_StepReq = eSTEP.INIT;
            m_StepCnt = 0;
            StepInit();
        }
    }
    
    // 終了要求.
    public void SetFinish()
    {
        if ( this.Enable ){
            m_Step    = eSTEP.EXIT;
            m_StepReq = eSTEP.EXIT;
            m_StepCnt = 0;
            StepExit();
        }
    }

    //------------------------------------------------------------------------
    // Private.
    //------------------------------------------------------------------------
    //-------------------------------------------------------
    // ステップ初期化.
    //-------------------------------------------------------
    private void StepInit()
    {

        // 一応データ参照の前に置いておくよ.
        DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );

        // Touch starts off; CreateUnit and the later setup run with input disabled, and the owner
        // turns TouchEnable on when it is ready.
        m_Screen.SetTouchCheck( false );

        // 2DUIを作成.
        m_UnitBase = new ComEnhanceBaseUnitLayout2( true, m_Screen );
        m_UnitBase.CreateUnit( UNIT_BASE, -1, m_Layer, true, m_TouchMgr, CallbackMenuButton );
        if ( m_UnitBase.Enable ) {
            m_UnitL = new ComEnhanceTargetLeftUnitLayout2( true, m_Screen );
            m_UnitL.CreateUnit( UNIT_LEFT, -1, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
            if ( m_UnitL.Enable ){
                m_UnitL.ResetDisp( ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_ADD );
                m_UnitL.AddToUnit( m_UnitBase, "atp_taret_left" );
                
            }

            m_UnitR = new ComEnhanceTargetRightUnitLayout2( true, m_Screen );
            m_UnitR.CreateUnit( UNIT_RIGHT, -1, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
            if ( m_UnitR.Enable ){
                m_UnitR.ResetDisp( ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_ADD );
                m_UnitR.AddToUnit( m_UnitBase, "atp_taret_right" );

            }
            
            m_UnitBase.ResetDisp( ComEnhanceBaseUnitLayout2.eDispType.ENHANCE_ADD );
        }

        m_UnitMask = new ComEnhanceMaskUnitLayout2( true, m_Screen );
        // The mask sits one layer above the base, so the back button, funds and stone counters
        // drawn on it stay above the panels.
        m_UnitMask.CreateUnit( UNIT_MASK, -1, m_Layer+1, true, m_TouchMgr, CallbackMenuButton );
        if ( m_UnitMask.Enable ) {
            
            // 一番上のレイヤー(切らすな！).
            ComCommBtnBackUnitLayout2 unitBack = new ComCommBtnBackUnitLayout2( true, m_Screen );
            unitBack.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
            if ( unitBack.Enable ) {
                unitBack.AddToUnit( m_UnitMask, "atp_back" );
            }
            
            // 持ち金表示.
            m_UnitFunds = new ComCommDispFundsUnitLayout2( true, m_Screen );
            m_UnitFunds.CreateUnit( UNIT_FUNDS, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
            if ( m_UnitFunds.Enable ) {
                // The plus indicator is hidden and the value set to 0 here; ContMain replaces the
                // value with ComUser's amount on each frame.
                m_UnitFunds.SetPlusDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
                m_UnitFunds.SetNum( 0, false );
                m_UnitFunds.AddToUnit( m_UnitMask, "atp_mtrl");
            }
            // This counter uses the STONE icon and is updated from ComUser.MagStoneRest; it is
            // created under UNIT_STONE and attached to "atp_funds".
            m_UnitMStone = new ComCommDispStoneUnitLayout2( true, m_Screen );
            m_UnitMStone.CreateUnit( UNIT_STONE, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
            if ( m_UnitMStone.Enable ) {
                m_UnitMStone.SetIconType( ComCommDispStoneUnitLayout2.eIconType.STONE );
                m_UnitMStone.SetPlusDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
                m_UnitMStone.SetNum( 0, false );
                m_UnitMStone.AddToUnit( m_UnitMask, "atp_funds" );
            }
            // This counter uses the BLACK icon and is updated from ComUser.BlackStoneRest; it is
            // created under UNIT_MTRL and attached to "atp_stone".
            m_UnitBStone = new ComCommDispStoneUnitLayout2( true, m_Screen );
            m_UnitBStone.CreateUnit( UNIT_MTRL, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
            if ( m_UnitBStone.Enable ) {
                m_UnitBStone.SetIconType( ComCommDispStoneUnitLayout2.eIconType.BLACK );
                m_UnitBStone.SetPlusDisp( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
                m_UnitBStone.SetNum( 0, false );
                m_UnitBStone.AddToUnit( m_UnitMask, "atp_stone" );
            }

            m_UnitMask.ResetDisp( ComEnhanceMaskUnitLayout2.eDispType.ENHANCE_ADD );
        }


        m_LayerMax = m_Layer+1;

        // 動作可能設定.
        m_Enable = true;

        // 親の更新を許可.
        this.StepReq = eSTEP.IDLE;
    }

    //-------------------------------------------------------
    // ステップ終了.
    //-------------------------------------------------------
    private void StepExit()
    {
        // Release is called before the units are dropped, and m_Screen is cleared so TouchEnable,
        // DispEnable, ContMain, ContDraw and ContOnGUI all fall back to their null branches.
        if ( m_Screen != null ) { m_Screen.Release() ; m_Screen = null; }
        m_UnitL       = null;
        m_UnitR       = null;
        m_UnitBStone  = null;
        m_UnitMStone  = null;
        m_UnitFunds   = null;
        m_UnitMask    = null;
        m_UnitBase    = null;

        m_Step    = eSTEP.NONE;
        m_StepReq = eSTEP.NONE;
        m_StepCnt = -1;

        // 動作不可能設定.
        m_Enable = false;

        // データ参照終了.
        DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
    }

    //-------------------------------------------------------
    // ステップ主処理.
    //-------------------------------------------------------
    private void StepIdle()
    {
    }


    //-------------------------------------------------------
    // 操作処理.
    //-------------------------------------------------------
    // 選択状態を設定.
    private void SetButtonInfo( eBUTTON id, int unitNo=-2 ) {
        m_SelectButtonId    = id;
        if ( unitNo >= -1 ) { m_SelectUnitNo = unitNo ; }
    }
    // 選択情報をクリア.
    public void ResetButtonInfo() { SetButtonInfo( eBUTTON.NONE, -1 ); }

    // ボタン表示状態を設定.
    public void SetButtonDisp( eBUTTON id, int no, nsComDisp2DScreen.UnitLayout2.eDISP disp )
    {
        // Maps each eBUTTON to the unit and button event ID it lives on; these IDs are the same
        // strings CallbackMenuButton matches, so a rename must change both places. NONE and NUM
        // fall to default and change nothing.
        switch( id ) {
        case eBUTTON.BACK:
            m_Screen.GetUnit( UNIT_BACK ).SetButtonEventDisp( "comm_btn_back", disp ); break;
        case eBUTTON.DECIDE:
            m_Screen.GetUnit( UNIT_MASK ).SetButtonEventDisp( "btn_add", disp ); break;
        case eBUTTON.TARGET_WEP_SELECT:
            m_Screen.GetUnit( UNIT_LEFT ).SetButtonEventDisp( "btn_first_sel", disp ); break;
        case eBUTTON.TARGET_WEP_CHANGE:
            m_Screen.GetUnit( UNIT_LEFT ).SetButtonEventDisp( "btn_dtl_change", disp ); break;
        case eBUTTON.TARGET_WEP_INFO:
            m_Screen.GetUnit( UNIT_LEFT ).SetButtonEventDisp( "btn_dtl_info", disp ); break;
        case eBUTTON.TARGET_MTR_SELECT:
            m_Screen.GetUnit( UNIT_RIGHT ).SetButtonEventDisp( "btn_first_sel_r", disp ); break;
        case eBUTTON.TARGET_MTR_CHANGE:
            m_Screen.GetUnit( UNIT_RIGHT ).SetButtonEventDisp( "btn_wep_change_r", disp ); break;
        case eBUTTON.TARGET_MTR_INFO:
            m_Screen.GetUnit( UNIT_RIGHT ).SetButtonEventDisp( "btn_wep_info_r", disp ); break;
        default:
            break;
        }
    }
    /// <summary>
    /// Overload for callers that have no number to pass; it forwards -1.
    /// </summary>
    public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp ) { SetButtonDisp( id, -1, disp ); }

    // ボタンコールバック.
    private void CallbackMenuButton( Layout2TouchInfo info ){
        // Touch is turned off before the ID is checked, so even an ID not listed below disables
        // input; further taps are ignored until the owner sets TouchEnable true again.
        TouchEnable = false;    // 操作はメニュー側で受け取って言ってあげないと、いけないので、これ入れておきます.
        // Each listed ID stores its eBUTTON and clears the unit number; an unlisted ID leaves the
        // previous selection in place.
        switch ( info.ID ){
        // 戻る.
        case "comm_btn_back":
            SetButtonInfo( eBUTTON.BACK, -1 );
            break;

        // 完了.
        case "btn_add":
            SetButtonInfo( eBUTTON.DECIDE, -1 );
            break;

        // 対象を選択.
        case "btn_first_sel":
            SetButtonInfo( eBUTTON.TARGET_WEP_SELECT, -1 );
            break;
        // 対象を変更.
        case "btn_dtl_change":
            SetButtonInfo( eBUTTON.TARGET_WEP_CHANGE, -1 );
            break;
        // 対象情報.
        case "btn_dtl_info":
            SetButtonInfo( eBUTTON.TARGET_WEP_INFO, -1 );
            break;

        // 素材を選択.
        case "btn_first_sel_r":
            SetButtonInfo( eBUTTON.TARGET_MTR_SELECT, -1 );
            break;
        // 素材を変更.
        case "btn_wep_change_r":
            SetButtonInfo( eBUTTON.TARGET_MTR_CHANGE, -1 );
            break;
        // 素材情報.
        case "btn_wep_info_r":
            SetButtonInfo( eBUTTON.TARGET_MTR_INFO, -1 );
            break;
        }
    }


    /// <summary>
    /// With data, fills the left panel with the weapon's stats, kind, rarity, three skills and
    /// experience bar, then puts the right panel back to its first-select state with only the
    /// material select button shown. With null, both panels are reset and the material change
    /// button hidden. It returns true in both cases.
    /// </summary>
    public bool SetTargetWeapon(ComSortUnitData data) {
        // データが渡されてきた.
        if ( data != null ) {
            // ステータスは、武器ステータス.
            m_UnitL.SetWeapon( ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_ADD );
            m_UnitL.SetWeaponData(
                data.m_WepName,
                data.m_WepLvNow, data.m_WepCost,
                data.m_WepVtl, data.m_WepAtk, data.m_WepDef, data.m_WepRec,
                data.m_WepRankNow, 0 );
            // The level-up preview is filled with zeros.
            m_UnitL.SetLevelupData(0,0,0,0,0,0);
            m_UnitL.SetWepKind( (ComEnhanceTargetLeftUnitLayout2.eWepKindId)data.m_WepKind );
            m_UnitL.SetWepRarity( data.m_WepRare );

            // スキルは、武器スキル.
            m_UnitL.SetSkillData( ComEnhanceTargetLeftUnitLayout2.eSkillId.ORIGINAL
                                  , data.m_SkillName [0]
                                  , data.m_SkillLevel [0], 0, data.m_SkillImgNo [0]
                                  , data.m_SkillDesc [0].Replace( "\n", string.Empty ), 0 );
            m_UnitL.SetSkillData( ComEnhanceTargetLeftUnitLayout2.eSkillId.FREE1
                                  , data.m_SkillName [1]
                                  , data.m_SkillLevel [1], 0, data.m_SkillImgNo [1]
                                  , data.m_SkillDesc [1].Replace( "\n", string.Empty ), 0 );
            m_UnitL.SetSkillData( ComEnhanceTargetLeftUnitLayout2.eSkillId.FREE2
                                  , data.m_SkillName [2]
                                  , data.m_SkillLevel [2], 0, data.m_SkillImgNo [2]
                                  , data.m_SkillDesc [2].Replace( "\n", string.Empty ), 0 );

            // The experience bar takes the data's m_WepExpPer unchanged.
            m_UnitL.SetExpBar( data.m_WepExpPer );


            // A new target weapon clears any material shown before: the right panel returns to
            // first-select and only TARGET_MTR_SELECT stays visible.
            m_UnitR.SetFirstSelect( ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_ADD );
            SetButtonDisp( eBUTTON.TARGET_MTR_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE   );
            SetButtonDisp( eBUTTON.TARGET_MTR_CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
            SetButtonDisp( eBUTTON.TARGET_MTR_INFO,   nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

        } else {
            // 渡された武器データがない.
            m_UnitL.ResetDisp( ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_ADD );
            m_UnitR.ResetDisp( ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_ADD );
            SetButtonDisp( eBUTTON.TARGET_MTR_CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
        }
        return true;
    }
    /// <summary>
    /// Forwards the image for the left panel; the owner supplies it separately from
    /// SetTargetWeapon.
    /// </summary>
    public void SetTargetWeaponAegis( UvData_And_Texture uvData, bool must ) { m_UnitL.SetAegisImage( uvData, must ); }

    /// <summary>
    /// With data, fills the right panel and swaps the material select button for the change and
    /// info buttons; with null nothing changes. It returns true in both cases.
    /// </summary>
    public bool SetTargetMatrial( ComSortUnitData data ) {
        // データが渡されてきた.
        if ( data != null ) {
            // ステータスは、武器ステータス.
            m_UnitR.SetWeapon2( ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_ADD );
            // The right panel takes six values: name, level, cost and three stats, fewer than the
            // left panel receives.
            m_UnitR.SetWeaponData(
                data.m_WepName,
                data.m_WepLvNow, data.m_WepCost,
                data.m_WepVtl, data.m_WepAtk, data.m_WepDef
            );
            m_UnitR.SetWepKind( (ComEnhanceTargetRightUnitLayout2.eWepKindId)data.m_WepKind );
            m_UnitR.SetWepRarity( data.m_WepRare );

            // スキルは、武器スキル.
            m_UnitR.SetSkillData( ComEnhanceTargetRightUnitLayout2.eSkillId.ORIGINAL
                                  , data.m_SkillName [0]
                                  , data.m_SkillLevel [0], data.m_SkillImgNo [0]
                                  , data.m_SkillDesc [0].Replace( "\n", string.Empty ) );
            m_UnitR.SetSkillData( ComEnhanceTargetRightUnitLayout2.eSkillId.FREE1
                                  , data.m_SkillName [1]
                                  , data.m_SkillLevel [1], data.m_SkillImgNo [1]
                                  , data.m_SkillDesc [1].Replace( "\n", string.Empty ) );
            m_UnitR.SetSkillData( ComEnhanceTargetRightUnitLayout2.eSkillId.FREE2
                                  , data.m_SkillName [2]
                                  , data.m_SkillLevel [2], data.m_SkillImgNo [2]
                                  , data.m_SkillDesc [2].Replace( "\n", string.Empty ) );

            // 経験値バーをセット.
            m_UnitR.SetExpBar( data.m_WepExpPer );


            // After a material is set, select is hidden and change and info shown; SetTargetWeapon
            // with data restores the opposite state.
            SetButtonDisp( eBUTTON.TARGET_MTR_SELECT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
            SetButtonDisp( eBUTTON.TARGET_MTR_CHANGE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE   );
            SetButtonDisp( eBUTTON.TARGET_MTR_INFO,   nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE   );

        }
        return true;
    }
    public void SetTargetMaterialAegis( UvData_And_Texture uvData, bool must ) { m_UnitR.SetAegisImage( uvData, must ); }

    /// <summary>
    /// One display value drives both the DECIDE button and the black stone cost on the mask, so
    /// hiding the cost also hides the button. The alert flag is passed through to the mask's cost
    /// display.
    /// </summary>
    public void SetCost( int num, bool alertFg, nsComDisp2DScreen.UnitLayout2.eDISP disp ) {
        SetButtonDisp( eBUTTON.DECIDE, disp );
        m_UnitMask.SetBlackStone( num, false, alertFg, disp );
    }

    //------------------------------------------------------------------------
    // Public.
    //------------------------------------------------------------------------
    public void SetRootDisp( nsComDisp2DScreen.UnitLayout2.eDISP disp ){
        m_UnitBase.SetRootViewDisp( disp );
        m_UnitMask.SetRootViewDisp( disp );
    }
}
