/*
 * Builds and runs a scrolling soldier-selection menu with a base unit, a mask unit carrying a back
 * button and a stone counter, and up to fifty list panels that each hold a face subunit. The owner
 * calls InitStart to build the units, then ContMain, ContDraw and ContOnGUI each frame, and
 * SetFinish to release them. Requested step changes in m_StepReq take effect at the start of the
 * next ContMain. Button callbacks turn touch off and record the pressed button and panel index,
 * which the owner reads through SelectButtonId and SelectUnitNo and clears with ResetButtonInfo.
 * SetSoldierList fills the panels from data, and SetSoldierData fills or clears the detail view.
 */
using System.Xml.Serialization;
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
///  酒場メニュー表示クラス
/// </summary>
public class VillageBarDispMenu
{
  //-------------------------------------------------------
  //定数
  //-------------------------------------------------------

  public const int    PANEL_MAX                   = 50;             //カードリスト作成上限数

  //レイアウトユニット名
  public const string UNIT_BASE                   = "unit_base";    //base
  public const string UNIT_MASK                   = "unit_mask";    //mask
  public const string UNIT_BACK                   = "unit_back";    //戻る
  public const string UNIT_SCROLL                 = "unit_scroll";  //スクロールリスト
  /// <summary>
  /// List panels are named from this prefix plus their index, for example "unit_panel,3", and their
  /// face units add ",face", giving "unit_panel,3,face".
  /// </summary>
  public const string UNIT_PANEL                  = "unit_panel";   //パネル
  public const string UNIT_FUNDS                  = "unit_funds";   //所持金
  public const string UNIT_MTRL                   = "unit_mtrl";    //素材数
  public const string UNIT_STONE                  = "unit_stone";   //持ち石表示


  //内部型定義
  enum eSTEP
  {
    NONE = 0,
    INIT,       //初期化
    EXIT,       //終了
    IDLE,       //待機

    NUM,
  }

  /// <summary>
  /// CallbackMenuButton and CallbackPanelButton store these values in m_SelectButtonId, and
  /// ResetButtonInfo returns them to NONE.
  /// </summary>
  public enum eBUTTON
  {
    NONE=0,     //押されていない
    BACK,       //戻る
    DTL_CLOSE,  //サブコンテンツ選択詳細のクローズボタン
    DTL_SCOUT,  //サブコンテンツ選択詳細の採用ボタン
    DTL_MODEL,  //サブコンテンツ選択詳細のモデル表示ボタン
    PANEL_BODY, //パネル本体

    NUM,
  }

  //レイアウトマージン
  RectOffset        SCROLL_MARGIN1      = new RectOffset( 0, 0, 0, 40 );
  /// <summary>
  /// Both margins are passed to SetScrollMargin for "scr_soldier" in StepInit; the first one
  /// reserves 40 at the bottom edge.
  /// </summary>
  RectOffset        SCROLL_MARGIN2      = new RectOffset( 0, 0, 0, 0 );


  //-------------------------------------------------------
  //メンバー変数
  //-------------------------------------------------------

  //描画関連
  Render2DManager.eLayer      m_DrawLayer;      //レイヤー
  /// <summary>
  /// Set at the end of StepInit to the mask unit's layer, which is the highest layer this menu
  /// uses.
  /// </summary>
  Render2DManager.eLayer      m_DrawLayerMax;   //最大レイヤー

  Layout2TouchManager         m_TouchMgr;       //タッチ管理
  nsComDisp2DScreen.Disp2DScreen2    m_Screen;  //リスト管理
  DataReferenceItem           m_DataReferenceItem;
  ComReferenceItemUnitLayout2 m_ComRefItemUnitLayout2;

  ComTavernBaseUnitLayout2    m_UnitBase;       //基本ユニット
  ComTavernMaskUnitLayout2    m_UnitMask;       //マスクユニット
  ComCommDispStoneUnitLayout2 m_UnitSymbol;     //持ち石ユニット

  //配置項目
  ComSelListSolUnitLayout2[]  m_PanelList;      //カードリスト
  ComSelListImageFacePanelUnitLayout2[] m_FaceList; //カードリスト(顔)

  //表示データ
  VillageBarCharaData[]       m_ScoutList;      //斥候リスト


  //内部管理
  bool                        m_Enable;         //有効？
  eSTEP                       m_Step      = eSTEP.NONE;  //処理番号
  /// <summary>
  /// Writing m_StepReq only schedules a change; ContMain copies it into m_Step on its next call and
  /// resets m_StepCnt.
  /// </summary>
  eSTEP                       m_StepReq   = eSTEP.NONE;  //処理番号リクエスト
  int                         m_StepCnt   = -1;    //同一処理カウント
  int                         m_StepSub   = 0;     //ステップサブ
  eBUTTON                     m_SelectButtonId = eBUTTON.NONE; //選ばれたボタン
  /// <summary>
  /// -1 means no panel is selected; otherwise it holds the panel index reported by a panel
  /// callback.
  /// </summary>
  int                         m_SelectUnitNo   = -1;           //選ばれたユニット番号


  //=========================================================
  //プロパティ
  //=========================================================
  public  bool      Enable          { get { return m_Enable; } }
  bool              IsStepReq       { get { return (m_Step!=m_StepReq); } }
  /// <summary>
  /// m_StepCnt restarts from -1 on each step change and is counted up in ContMain, so this tests
  /// the first frame of a step.
  /// </summary>
  bool              IsFirstStep     { get { return (m_StepCnt==0); } }
  public  string    StepMsg         { get { return m_Step.ToString(); } }

  //スクリーンプロパティ
  public  bool      TouchEnable                     {
    // Both screen properties forward to m_Screen and return false or do nothing once StepExit or
    // ContChangeScene has cleared it.
    get  { return ( m_Screen != null ) ? m_Screen.TouchEnable : false; }
    set { if ( m_Screen != null ) { m_Screen.SetTouchCheck( value ); } }
  }
  public  bool      DispEnable                      {
    get  { return ( m_Screen != null ) ? m_Screen.IsDisp() : false; }
    set { if ( m_Screen != null ) { m_Screen.SetDisp( value ); } }
  }

  //ボタンプロパティ
  public  eBUTTON   SelectButtonId  { get{return m_SelectButtonId; } set{ m_SelectButtonId = value; } }
  public  int       SelectUnitNo    { get{return m_SelectUnitNo; } set{ m_SelectUnitNo = value; } }

  //描画プロパティ
  public Render2DManager.eLayer DrawLayer    { get { return m_DrawLayer; } }
  public Render2DManager.eLayer DrawLayerMax { get { return m_DrawLayerMax; } }



  //=========================================================
  //パブリックメソッド
  //=========================================================
  public VillageBarDispMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
  {
    m_TouchMgr    = touchMgr;
    m_DrawLayer   = layer;
    m_Screen      = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
    // The reference item is created under this instance's ToString name, handed to every unit
    // class used here, and then registered before any unit is built.
    m_ComRefItemUnitLayout2 = new ComReferenceItemUnitLayout2( this.ToString() );
    m_DataReferenceItem = m_ComRefItemUnitLayout2.DataReferenceItem;
    SetDataReferenceItem( m_ComRefItemUnitLayout2 );
    m_ComRefItemUnitLayout2.AddRefItem(); //ユニット管理にデータ参照を追加
  }

  /// <summary>
  /// Passes the same reference item to the static setter of each of the six unit layout classes
  /// this menu creates.
  /// </summary>
  public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
  {
    ComTavernBaseUnitLayout2.SetDataReferenceItem( data );
    ComTavernMaskUnitLayout2.SetDataReferenceItem( data );
    ComSelListSolUnitLayout2.SetDataReferenceItem( data );
    ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem( data );
    ComCommBtnBackUnitLayout2.SetDataReferenceItem( data );
    ComCommDispStoneUnitLayout2.SetDataReferenceItem( data );
  }

  /// <summary>
  /// シーン切り替え時破棄
  /// </summary>
  public void ContChangeScene()
  {
    // Only drops references; unlike StepExit it neither releases the screen nor ends the reference
    // count, and the panel arrays and list data stay assigned.
    m_ComRefItemUnitLayout2 = null;
    m_DataReferenceItem = null;
    m_UnitSymbol        = null;
    m_UnitMask          = null;
    m_UnitBase          = null;
    m_Screen            = null;
    m_TouchMgr          = null;
  }

  /// <summary>
  /// 毎フレーム呼ばれるメイン処理
  /// </summary>
  public void ContMain()
  {
    // A pending request replaces the current step, and the counter restarts at -1 so the count for
    // the new step begins from its first frame.
    if( m_Step != m_StepReq ){
      m_Step    = m_StepReq;
      m_StepCnt = -1;
    }
    Utility.AddCount ( ref m_StepCnt, 1 );

    switch ( m_Step ){
      case eSTEP.INIT:
        StepInit();
      break;

      case eSTEP.EXIT:
        StepExit();
      break;

      case eSTEP.IDLE:
        StepIdle();
      break;
    }

    if( m_Screen != null )
    {
      // Reads the remaining count of item 40001 every frame, so the stone display tracks changes
      // without a separate update call.
      m_UnitSymbol.SetNum( ComUser.GetItemRestNum( 40001 ), false );

      //リスト表示更新
      m_Screen.Update( AppEnv.GetFrameSec(), false, false );
    }
  }

  /// <summary>
  /// 毎フレーム呼ばれる描画処理
  /// </summary>
  public void ContDraw()
  {
    if( m_Screen != null ){
      m_Screen.Draw( false );
    }
  }

  /// <summary>
  /// OnGUI 処理
  /// </summary>
  public void ContOnGUI()
  {
    if( m_Screen != null ){
      m_Screen.OnGUI(); 
    }
  }

  /// <summary>
  /// 開始指示
  /// </summary>
  public void InitStart()
  {
    // Both step fields are set to INIT so that ContMain sees no pending change. StepInit runs at
    // once and ends by requesting IDLE, so the next ContMain moves to IDLE instead of building the
    // units again.
    if( !Enable ){
      m_Step      = eSTEP.INIT;
      m_StepReq   = eSTEP.INIT;
      m_StepCnt   = 0;

      StepInit();
    }
  }

  /// <summary>
  /// 終了指示
  /// </summary>
  public void SetFinish()
  {
    // StepExit runs immediately and resets both step fields to NONE, so ContMain runs no step code
    // afterwards.
    if( Enable ){
      m_Step      = eSTEP.EXIT;
      m_StepReq   = eSTEP.EXIT;
      m_StepCnt   = 0;

      StepExit();
    }
  }


  //=========================================================
  //プライベートメソッド
  //=========================================================

  private void StepInit()
  {
    // Paired with EndReference at the end of StepExit.
    DataReferenceCounter.StartReference( m_DataReferenceItem );
    //-------------------------------------
    //リストマネージャ設定
    //-------------------------------------
    m_Screen.SetTouchCheck( false );

    //-------------------------------------
    // 基本ユニット作成
    //-------------------------------------
    //基本ユニット作成
    m_UnitBase = new ComTavernBaseUnitLayout2( true, m_Screen );
    // Units that are not list panels pass -1 as their number; list panels pass their index
    // instead.
    m_UnitBase.CreateUnit( UNIT_BASE, -1, m_DrawLayer, true, m_TouchMgr, CallbackMenuButton );
    if( m_UnitBase.Enable ){
      //詳細戦士の項目非表示
      m_UnitBase.SetRefViewDisp( "grp_dtl", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
    }

    //マスクユニット作成
    m_UnitMask = new ComTavernMaskUnitLayout2( true, m_Screen );
    // The mask draws one layer above the base. The back button and stone unit share the mask's
    // layer and are attached to it at the named anchor points.
    m_UnitMask.CreateUnit( UNIT_MASK, -1, m_UnitBase.DrawLayer+1, true, m_TouchMgr, CallbackMenuButton );
    if( m_UnitMask.Enable ){

      //戻るボタンユニット作成
      ComCommBtnBackUnitLayout2 unitBack = new ComCommBtnBackUnitLayout2( true, m_Screen );
      unitBack.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
      if( unitBack.Enable ){
        //親ユニットに追加配置する
        unitBack.AddToUnit( m_UnitMask, "atp_home" );
      }

      //持ち石数表示ユニット作成
      m_UnitSymbol = new ComCommDispStoneUnitLayout2( true, m_Screen );
      m_UnitSymbol.CreateUnit( UNIT_STONE, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton );
      if( m_UnitSymbol.Enable ){
        m_UnitSymbol.SetIconType(ComCommDispStoneUnitLayout2.eIconType.AKASHI);
        m_UnitSymbol.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        //親ユニットに追加配置する
        m_UnitSymbol.AddToUnit( m_UnitMask, "atp_stone" );
      }
    }

    //-------------------------------------
    //リスト構成ユニットの作成
    //-------------------------------------
    m_PanelList   = new ComSelListSolUnitLayout2[PANEL_MAX];
    m_FaceList    = new ComSelListImageFacePanelUnitLayout2[PANEL_MAX];
    for( int i=0;i<PANEL_MAX;i++)
    {
      string  unitid = UNIT_PANEL + "," + i;

      //一覧カードユニット作成
      m_PanelList[i] = new ComSelListSolUnitLayout2( true, m_Screen );
      // The index i given here returns as info.No in CallbackPanelButton, where it indexes
      // m_PanelList and m_ScoutList.
      m_PanelList[i].CreateUnit( unitid, i, m_DrawLayer, true, m_TouchMgr, CallbackPanelButton );
      if( m_PanelList[i].Enable ){
        //初期表示位置は基準から外す
        m_PanelList[i].UnitLayout.layout.SetPosition( 0, 10000, false );
      }

      //一覧カードユニット(顔)作成
      m_FaceList[i] = new ComSelListImageFacePanelUnitLayout2( true, m_Screen );
      // The face unit uses its panel's draw layer and is attached to the panel, so it moves with
      // the panel when the list scrolls.
      m_FaceList[i].CreateUnit( unitid + ",face", i, m_PanelList[i].DrawLayer, true, m_TouchMgr, CallbackPanelButton );
      if( m_FaceList[i].Enable ){
        m_FaceList[i].SetLevel( 0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
        m_FaceList[i].SetBaseType( ComSelListImageFacePanelUnitLayout2.eBaseType.SOLDIER, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
        //親ユニットに追加配置する
        m_FaceList[i].AddToUnit( m_PanelList[i], "atp_face_unit" );
      }
    }

    //リストマネージャーのスクロールレイアウトにマージン設定
    m_Screen.SetScrollMargin( "scr_soldier", SCROLL_MARGIN1, SCROLL_MARGIN2 );
    //リストの並び替えを行う
    m_Screen.SortScrollUnit( "scr_soldier", Disp2DScreen2.eScrollSortType.SORT_V, true );


    //終了
    m_DrawLayerMax  = m_UnitMask.DrawLayer;
    m_Enable        = true;
    m_StepReq       = eSTEP.IDLE;
  }

  private void StepExit()
  {
    //リスト管理の解放
    if ( m_Screen != null ) {
      // Clearing m_Screen after Release makes the screen properties, ContDraw and ContOnGUI do
      // nothing afterwards.
      m_Screen.Release(); m_Screen = null;
    }
    m_PanelList     = null;
    m_FaceList      = null;
    m_UnitSymbol    = null;

    m_ScoutList     = null;

    //終了
    m_Step          = eSTEP.NONE;
    m_StepReq       = eSTEP.NONE;
    m_StepCnt       = -1;
    m_StepSub       = 0;
    m_Enable        = false;
    // m_DataReferenceItem is still set at this point because StepExit does not clear it, so the
    // count started in StepInit is closed here.
    DataReferenceCounter.EndReference( m_DataReferenceItem );
  }

  private void StepIdle()
  {
  }



  //ボタン設定
  private void SetButtonInfo( eBUTTON id, int unitNo = -2 )
  {
    m_SelectButtonId  = id;
    // The default -2 leaves m_SelectUnitNo unchanged, while -1 or above overwrites it. For
    // example, after panel 3 is tapped, a DTL_SCOUT press passes -2, so SelectUnitNo stays 3.
    if( unitNo >= -1 ){ m_SelectUnitNo = unitNo; }
  }
  /// <summary>
  /// 選択ボタン情報クリア
  /// </summary>
  public void ResetButtonInfo()
  {
    SetButtonInfo( eBUTTON.NONE, -1 );
  }
  //サブ：任意のボタンIDの表示イベント設定
  public void SetButtonDisp( eBUTTON id, int no, nsComDisp2DScreen.UnitLayout2.eDISP disp )
  {
    // Only PANEL_BODY uses no, as a panel index. The two-argument overload passes -1, so
    // PANEL_BODY needs the three-argument form.
    switch( id )
    {
      case eBUTTON.BACK:
        // The back unit is looked up by name because StepInit keeps it only in a local variable.
        m_Screen.GetUnit( UNIT_BACK, true ).SetButtonEventDisp( "comm_btn_back", disp );
      break;
      case eBUTTON.DTL_CLOSE:
        m_UnitBase.SetRefViewDisp( "btn_dtl_close", disp );
      break;
      case eBUTTON.DTL_MODEL:
        m_UnitBase.SetRefViewDisp( "btn_dtl_model", disp );
      break;
      case eBUTTON.DTL_SCOUT:
        m_UnitBase.SetRefViewDisp( "btn_dtl_scout", disp );
      break;
    case eBUTTON.PANEL_BODY:
        m_PanelList[no].SetButtonDisp( "btn_unit_body", disp );
      break;

      default:break;
    }
  }
  public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp )
  {
    this.SetButtonDisp( id, -1, disp );
  }


  //-------------------------------------------------------
  //ボタンの入力イベント
  //-------------------------------------------------------

  //基本ユニットのボタンイベント
  private void CallbackMenuButton( Layout2TouchInfo info )
  {
    // Touch turns off before dispatch and stays off for recognised buttons, so no further tap is
    // taken until the owner handles the selection. Unrecognised IDs clear the selection and turn
    // touch back on.
    TouchEnable = false;
    
    switch( info.ID )
    {

    case "comm_btn_back":
      //戻る
      SetButtonInfo( eBUTTON.BACK, -2 );
      break;

    //詳細を閉じる
    case "btn_dtl_close":
      SetButtonInfo( eBUTTON.DTL_CLOSE, -2 );
      break;

    //戦士を採用する
    case "btn_dtl_scout":
      SetButtonInfo( eBUTTON.DTL_SCOUT, -2 );
      break;
    //モデルを表示する
    case "btn_dtl_model":
      SetButtonInfo( eBUTTON.DTL_MODEL, -2 );
      break;

    default :
      ResetButtonInfo();
      TouchEnable = true;
      break;
    }
  }

  //パネルのボタンイベント
  private void CallbackPanelButton( Layout2TouchInfo info )
  {
    TouchEnable = false;
    
    switch( info.ID )
    {
      case "btn_unit_body":
        // info.No is the index given to CreateUnit for this panel, so SelectUnitNo refers to the
        // same position in the list passed to SetSoldierList.
        SetButtonInfo( eBUTTON.PANEL_BODY, info.No );
        SetPanelFocus( info.No, true );
      break;

      default :
        ResetButtonInfo();
        TouchEnable = true;
        break;
    }
  }

  //パネルのフォーカスを設定する
  private void SetPanelFocus( int no, bool enable )
  {
    // The chosen panel's body is set to ACTIVE, and every other non-standalone panel gets back its
    // enable state from its lock status. Passing -1 and false restores all of them. It reads
    // m_ScoutList at each index, so SetSoldierList must have run first.
    for (int i = 0; i < m_PanelList.Length; i++)
    {
      if (!m_PanelList[i].IsStandalone)
      {
        if( (no == i) && (enable == true) ){
          m_PanelList[i].SetRefViewDisp( "btn_unit_body", nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE );
        }else{
          // A lock status of 1 enables the panel; any other value disables it.
          if (m_ScoutList[i].m_CharaLockSt == 1)
          {
            m_PanelList[i].SetPanelEnable(true);
          }
          else
          {
            m_PanelList[i].SetPanelEnable(false);
          }
        }
      }
    }
  }
  //-------------------------------------------------------
  //戦士リストの設定
  //-------------------------------------------------------

  //展開中の戦士リスト設定
  public void SetSoldierList( VillageBarCharaData[] list, int num )
  {
    int resultCnt = 0;

    // The scroll list is emptied first, so each call replaces the previous contents rather than
    // adding to them.
    m_Screen.RemoveScrollAllUnit( "scr_soldier", false );

    //雇用リスト数分、データを追加する
    for( int i=0; i<num;i++)
    {
      string  unitid = UNIT_PANEL + "," + i;

      //データ準備
      int       recID     = list[i].m_EmploymentItemCount;
      int       charaID   = list[i].m_CharaMID;
      ParamChara  chara   = ParamCommon.GetCharaFromDataNo( charaID );
      string    charaName = chara.GetName();
      int       charaLv   = chara.GetParam( 11 );
      int       skillID   = chara.GetParam( 27 );
      ParamSkill skill    = ParamCommon.GetSkill( skillID );
      string skillName    = string.Empty;
      if(skill!=null){
        skillName     = skill.GetName();
      }
      int personalNo      = ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo( charaID );
      int weponKind = 0;
      // The weapon kind is the first w whose parameter 13+w is positive. For example, if
      // parameters 13 and 14 are 0 and 15 is 2, the kind is 2; if none is positive it stays 0.
      for( int w=0; w<ImageIdPurser.Instance.WepKindNameList.Length; w++ ){
        if( chara.GetParam( 13+w ) > 0){
          weponKind = w;
          break;
        }
      }
      // An entry with no name is skipped. Its panel is neither added to the scroll list nor
      // counted, but later entries still use their own indexes.
      if( charaName==null ){ continue; }

      //データ設定
      m_PanelList[i].ResetDisp(ComSelListSolUnitLayout2.eDispType.SCOUT);
      m_PanelList[i].SetSoldierData( charaName, charaLv, recID, skillName );
      m_FaceList[i].SetPersonalSoldierNo( personalNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
      m_FaceList[i].SetLevel( 0, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
      m_FaceList[i].SetWeaponKindIcon( weponKind, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
      if (list[i].m_CharaLockSt == 1)
      {
        m_PanelList[i].SetPanelEnable(true);
      }
      else
      {
        m_PanelList[i].SetPanelEnable(false);
      }

      //リストに追加
      m_Screen.AddScrollUnit( "scr_soldier", unitid, true );
      resultCnt ++;
    }

    //リストの並び替えを行う
    m_Screen.SortScrollUnit( "scr_soldier", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true );

    // The no-soldier alert is shown only when no panel was added, for example when num is 0 or
    // every name was null.
    if(resultCnt>0){
      m_UnitBase.SetAlertDisp(ComTavernBaseUnitLayout2.eAlert.NON_SOLDIER, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
    }else{
      m_UnitBase.SetAlertDisp(ComTavernBaseUnitLayout2.eAlert.NON_SOLDIER, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
    }


    // The list is stored last; SetPanelFocus later reads each entry's lock status from it by panel
    // index.
    m_ScoutList = list;
  }

  public void SetSoldierData( VillageBarCharaData data )
  {
    // A null argument hides the detail view and removes the focus highlight from every panel.
    if( data == null ){
      //詳細ユニットを非表示に
      m_UnitBase.SetDtlSoldierDispOff();
      //パネル一覧の選択状態を解除
      SetPanelFocus( -1, false );
      return;
    }

    int       recID     = data.m_EmploymentItemCount;
    int       charaID   = data.m_CharaMID;
    ParamChara  chara   = ParamCommon.GetCharaFromDataNo( charaID );
    string    charaName = chara.GetName();
    int       charaLv   = chara.GetParam( 11 );
    string    charaInfo = chara.GetInfoText();
    // The soldier counts as awakened only when parameter 2 equals exactly 1.
    bool      isAwake   = (chara.GetParam( 2 ) == 1 ) ? true:false;
    int       imageNo   = ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo( charaID );

    //属性マーク
    int weponKind = 0;
    // Uses the same first-positive-parameter rule as SetSoldierList, so the detail icon matches
    // the list icon.
    for( int w=0; w<ImageIdPurser.Instance.WepKindNameList.Length; w++ ){
      if( chara.GetParam( 13+w ) > 0){
        weponKind = w;
        break;
      }
    }

    //スキル情報
    ParamSkill skill  = ParamCommon.GetSkill( chara.GetParam( 27 ) );
    string skillName  = (skill != null) ? skill.GetName() : string.Empty;
    // The skill description is built for the character's level; without a skill, both the skill
    // name and the description are empty strings.
    string skillInfo  = (skill != null) ? skill.GetInfoText( charaLv, false, 0, null ) : string.Empty;

    m_UnitBase.SetDtlSoldierDisp( charaName, isAwake, weponKind, charaLv, 0f, skillName, skillInfo, charaInfo, recID, imageNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
  }


}
