/*
 * Runs the facility build menu of the village screen and turns the player's choice into a scene
 * request. ContMain is called each frame and runs one step. A step change set through StepReq
 * takes effect at the start of the next call. On entry, InitStart works out how many facilities
 * each build type may still add. It stores placement rows for owned unplaced facilities, and a
 * purchase row with a buildability code, in m_BuildList. SetFaciList then feeds the purchase rows
 * to the menu. ContMenuMain records the menu choice and requests EXIT_ALL, where ContExitWait
 * picks the next scene.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VillageBuildMain {

  // ////////////////////////////////////////////////////////
  // 宣言
  // ////////////////////////////////////////////////////////

  private VillageMain                 m_Main      = null;   // 村画面メイン
  private VillageBuildDispFaciList    m_DispMenu    = null;   // メニュー表示
  private VillageFacNetReqBuild       m_NetReqBuild = null;   // ビルド通信

  private VillageMapGroup  m_Group          = null;    // グループ
  private VillageMapMain   m_MapMain        = null;    // マップメイン
  private eSTEP            m_Step           = eSTEP.INIT_START; // ステップ
  private eSTEP            m_StepReq        = eSTEP.INIT_START; // ステップ変更リクエスト

  private eBuildKind       m_FacKind        = eBuildKind.NONE1; // ファシリティ種類
  private eBuildType       m_FaciType       = eBuildType.NONE;  // ファシリティタイプ
  /// <summary>
  /// Owner facility id of the chosen placement row; ContExitWait reads it only when m_PlacementReq
  /// is set.
  /// </summary>
  private long             m_FaciNo         = -1;               // ユーザファシリティNo:移動時
  private int              m_CntStep        = -1;               // ステップカウンタ

  /// <summary>
  /// Rows of four values. Column 0 is 100 for a placement row, or a buildability code 0 to 8 for a
  /// purchase row. Column 1 is the owner facility id or the build type. Column 2 is the type's
  /// buildable count, and column 3 the count shown as used.
  /// </summary>
  private long[,]          m_BuildList      = null;   // ビルド可能ファシリティリスト
  /// <summary>
  /// Maps each menu entry index back to its m_BuildList row, since skipped rows make the two
  /// indexes differ.
  /// </summary>
  private List<int>        m_BuildIndexList = null;
  private List<int>        m_ReplaceIndexList = null;
  private bool             m_PlacementReq   = false;  // 配置へリクエスト

  private bool             m_BuildFg        = true;
  private bool             m_DevelopFg      = false;

  // ////////////////////////////////////////////////////////
  // プロパティ
  // ////////////////////////////////////////////////////////

  public eSTEP Step { get { return m_Step; } set { m_Step = value; } }
  public eSTEP StepReq { get { return m_StepReq; } set { m_StepReq = value; } }

  // ファシリティ
  public eBuildKind FacKind {
    get {
      return m_FacKind;
    }
  }

  public bool IsOpenFaciList {
    get {
      return m_Step == eSTEP.CONT_MENU_MAIN && m_DispMenu.IsInitialized;
    }
  }

  public bool FaciListScrollMoveEnable {
    set {
      // The value is dropped while the list is not initialized; it is not kept for later.
      if(m_DispMenu.IsInitialized) {
        m_DispMenu.ScrollMoveEnable = value;
      }
    }
  }

  // ////////////////////////////////////////////////////////
  // 関数
  // ////////////////////////////////////////////////////////

  // 初期化
  public VillageBuildMain(VillageMain main) {
    // m_MapMain stays null until InitStart runs on the first ContMain call.
    m_Main = main;
    m_NetReqBuild = new VillageFacNetReqBuild(m_Main);
    m_DispMenu = new VillageBuildDispFaciList(m_Main, (int)eBuildType.NUM, Render2DManager.eLayer.BOT_CEN_B);
  }

  // シーン切り替え:子供は基本的にGameObjectを破棄するだけでOK
  public void ContChangeScene() {
    // Drops the display, request and main references, so ContMain must not run on this instance
    // afterwards.
    m_DispMenu.ContChangeScene();
    m_DispMenu = null;
    m_NetReqBuild = null;
    m_Main = null;
  }

  // メイン
  public void ContMain(bool build) {

    m_BuildFg = build;

    // ステップ変更
    if(Step != StepReq) {
      // A pending request resets the counter to -1, so after AddCount the new step's first frame
      // sees 0. ContMenuMain relies on this to start the fade-in.
      Step = StepReq;
      m_CntStep = -1;
    }
    Utility.AddCount(ref m_CntStep, 1);

    // ステップ
    switch(Step) {
    // INIT_START must run before the m_MapMain calls below, because InitStart is where m_MapMain
    // is set.
    case eSTEP.INIT_START:    InitStart();      break;    // 開始
    case eSTEP.CONT_MENU_MAIN:  ContMenuMain();   break;    // メイン
    case eSTEP.EXIT_ALL:      ContExitWait();   break;    // 終了
    }

    // チュートリアル
    m_MapMain.ContTutoUpdate();

    // Map input and zoom are locked again on every frame while this menu runs.
    m_Main.MapModel.ForbidInput = true;
    m_Main.MapModel.ForbidZoom = true;

    // メニュー
    m_DispMenu.ContMain();

    m_MapMain.MapDisp2D.ContMain(true);
  }

  // 開始
  private void InitStart() {
    // 作成済み数
    int i, j;
    int _num = 0;
    int[] _make_num = new int[(int)eBuildType.NUM];

    m_MapMain = m_Main.MapMain;
    m_FacKind = eBuildKind.NONE1;
    m_FaciType = eBuildType.NONE;
    m_PlacementReq = false;
    m_DevelopFg = false;

    for(i = 0 ; i < (int)eBuildType.NUM ; i++) {
      // Types below FAC_START are never offered for building.
      if(i < (int)eBuildType.FAC_START) {
        _make_num[i] = 0;
      }
      else {
        // GetFacBuildableCount yields 0 or 1, so _num ends as the number of build types buildable
        // at all, which sizes _list.
        _make_num[i] = GetFacBuildableCount((eBuildType)i);
        _num = _num + _make_num[i];
      }
    }

    long[,] _list = new long[_num,4];
    i = 0;
    int k = 0;

    for( ; i < _make_num.Length ; i++) {

      if(_make_num[i] <= 0) continue;
      // Owned facilities already built and those counted on the map by ChkBuildTypeNum are
      // subtracted; what remains is how many rows this type may still add.
      _num = _make_num[i];

      // オーナーファシリティ数を差し引く
      for(j = 0 ; j < 64 ; j++) {
        if(((int)ComUser.GetOwnerFac(j).BuildType == i) && ComUser.GetOwnerFac(j).BuildFg) {
          _num = _num - 1;
        }
      }

      // ビルド数チェック
      _num -= m_MapMain.ChkBuildTypeNum((eBuildType)i);

      // 配置ファシリティがある場合
      if(_num > 0) {
        for(j = 0 ; j < 64 ; j++) {
          if(((int)ComUser.GetOwnerFac(j).BuildType == i) && ComUser.GetOwnerFac(j).BuildFg == false) {
            // With _make_num 1 and _num 1, an unplaced owned facility gives column 3 = 1 - (1 - 1)
            // = 1, and _num drops to 0, so no purchase row follows.
            _list[k,0] = 100;
            _list[k,1] = ComUser.GetOwnerFac(j).FacId;        // 配置ファシリティオーナID
            _list[k,2] = _make_num[i];
            _list[k,3] = _make_num[i] - ( _num - 1 );
            k++;
            _num = _num - 1;
          }
          if(_num <= 0) {
            break;
          }
        }
      }

      // 購入ファシリティがある場合
      if(_num > 0) {

        // 選択可能フラグを取得(通信と共通)
        _list[k,0] = 0;
        // A purchase row is added only while count remains. Code 0 means no blocking bit matched.
        // With _make_num 1 and _num 1, column 3 is 1 - 1 = 0.
        _list[k,1] = i;                         // ビルド種別
        _list[k,2] = _make_num[i];
        _list[k,3] = _make_num[i] - _num;

        eBuildKind _build_kind = VillageDefine.ConvBuildTypeToBuildKind((eBuildType)i);
        uint _possible_flag = m_MapMain.ChkBuildPossibleFlag(_build_kind, (int)eBuildType.NONE);
        // Tests the bit at the eFacBuild position in the flag from ChkBuildPossibleFlag.
        Func<uint, eFacBuild, bool> func = (flag, fac_build) => {
          return (flag & (1 << (int)fac_build)) != 0;
        };
        // Combinations are checked before single reasons and the first match wins. Material, item
        // and symbol level missing together give 1, and the pairs give 2 to 4. Each reason alone
        // gives 5 to 7, and other terms 8.
        if(func(_possible_flag,eFacBuild.NO_MATERIAL) && func(_possible_flag,eFacBuild.NO_ITEM) && func(_possible_flag,eFacBuild.NO_SYMBOL_LEVEL)) {
          _list[k,0] = 1;
        }
        else if(func(_possible_flag,eFacBuild.NO_MATERIAL) && func(_possible_flag,eFacBuild.NO_ITEM)) {
          _list[k,0] = 2;
        }
        else if(func(_possible_flag,eFacBuild.NO_MATERIAL) && func(_possible_flag,eFacBuild.NO_SYMBOL_LEVEL)) {
          _list[k,0] = 3;
        }
        else if(func(_possible_flag,eFacBuild.NO_SYMBOL_LEVEL) && func(_possible_flag,eFacBuild.NO_ITEM)) {
          _list[k,0] = 4;
        }
        else if(func(_possible_flag,eFacBuild.NO_MATERIAL)) {
          _list[k,0] = 5;
        }
        else if(func(_possible_flag,eFacBuild.NO_ITEM)) {
          _list[k,0] = 6;
        }
        else if(func(_possible_flag,eFacBuild.NO_SYMBOL_LEVEL)) {
          _list[k,0] = 7;
        }
        else if(func(_possible_flag,eFacBuild.OTHER_TERMS)) {
          _list[k,0] = 8;
        }
        k++;
      }
    }

    m_BuildList = new long[k,4];
    for(i = 0 ; i < k ; i++) {
      m_BuildList[i,0] = _list[i,0];
      m_BuildList[i,1] = _list[i,1];
      m_BuildList[i,2] = _list[i,2];
      m_BuildList[i,3] = _list[i,3];
    }

    // メニュー
    m_DispMenu.InitStart(VillageBuildDispFaciList.eMode.BUILD, k);
    m_DispMenu.SetDisp(true);
    m_DispMenu.SetTouchCheck(true);

    // リスト設定
    SetFaciList(k);

    // 遷移
    StepReq = eSTEP.CONT_MENU_MAIN;
  }

  // 終了待ち
  private void ContExitWait() {

    // Runs for one frame. It closes the menu and sets both steps back to INIT_START, so the next
    // entry rebuilds the list, then issues one scene request.
    m_DispMenu.SetFinish();

    // 破棄
    Step = eSTEP.INIT_START;
    StepReq = eSTEP.INIT_START;
    m_CntStep = -1;

    // 「設置物」に存在する「新」バナー付加フラグをクリアする.
    if (ComOption.ChkBuildFaciNewBitFg()) {
      ComOption.ClearBuildFaciNewBitFg();
      ComOption.ContSave();
    }
    // シーンリクエスト
    if(m_PlacementReq) {
      // Priority is placement, then a chosen build type, then the develop-mode return, otherwise
      // the plain map scene.
      m_Main.SetPlacementMoveReq(m_FaciNo);
    }
    else if(m_FaciType != eBuildType.NONE) {
      m_Main.SetBuildMoveReq(m_FaciType);
    }
    else if (m_DevelopFg) {
      m_MapMain.InitVilSceneReq = VillageMain.eVilScene.MAP_DEVELOP;
      m_Main.SetVilSceneReq( VillageMain.eVilScene.MAP );
    }
    else {
      m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
    }
  }

  //  メイン
  private void ContMenuMain() {

    // フェード終了
    if((m_CntStep == 0) && Fader.ChkFadeOut()) {
      // The fade-in starts only on this step's first frame and only if the screen is faded out.
      Fader.StartFadeIn();
    }

    switch(m_DispMenu.InputType) {
    case VillageBuildDispFaciList.eInputType.CLOSE:           // 終了
      ReqExit();
      break;

    // 設置
    case VillageBuildDispFaciList.eInputType.BUILD:
      // SelectUnitNo is a menu entry index, translated through m_BuildIndexList to the row whose
      // column 1 holds the build type.
      int _index = m_BuildIndexList[m_DispMenu.SelectUnitNo];
      m_FaciType = (eBuildType)m_BuildList[_index,1];
      m_PlacementReq = false;
      ReqExit();
      break;

    // 配置
    case VillageBuildDispFaciList.eInputType.PLACEMENT:
      int _replace_index = m_ReplaceIndexList[m_DispMenu.SelectUnitNo];
      m_FaciNo = m_BuildList[_replace_index,1];
      m_PlacementReq = true;
      ReqExit();
      break;

    // 開発モードに戻る
    case VillageBuildDispFaciList.eInputType.DEVELOP:
      m_DevelopFg = true;
      ReqExit();
      break;
    }
  }

  // GUI
  public void ContGuiMain() {
  }

  // ビルド可能数取得
  private int GetFacBuildableCount(eBuildType type) {
    // Scans MapFacBuildNum.m_FacBuildMax from row 1 until a negative type ends the table. It
    // returns 1 at the first row of this type whose release level is above 0 and not above the
    // symbol kind's maximum level, otherwise 0. For example, a row with level 3 and a maximum of 5
    // gives 1.
    int i;
    // ファシリティ解放予定リストからタイプが有って次のレベルで解放予定があれば1を返す
    int _num = 0;
    int _lv = VillageDefine.GetFacLevelMax(eBuildKind.SYMBOL);

    for(i = 1 ; ; i++) {
      // データ終了
      if(MapFacBuildNum.m_FacBuildMax[i, 0] < 0) {
        break;
      }
      // 同じタイプ
      if(MapFacBuildNum.m_FacBuildMax[i, 0] == (int)type) {
        // 解放予定あり
        if(MapFacBuildNum.m_FacBuildMax[i, 1] > 0) {
          // レベルが解放対象
          if(MapFacBuildNum.m_FacBuildMax[i, 1] <= _lv) {
            _num = 1;
            break;
          }
        }
      }
    }
    return _num;
  }

  // ファシリティリスト設定
  public void SetFaciList(int num) {

    // _data has room for every row, but only the first _build_idx slots are filled and handed to
    // SetDataList. Placement rows and hidden rows add no entry.
    VillageBuildDispFaciData[] _data = new VillageBuildDispFaciData[num];
    int _build_idx = 0;
    m_BuildIndexList = new List<int>(num);
    m_ReplaceIndexList = new List<int>(num);

    for(int i = 0 ; i < num ; i++) {
      // The slot is created before the skip checks, so a skipped row leaves it for the next shown
      // row.
      if(_data[_build_idx] == null) {
        _data[_build_idx] = new VillageBuildDispFaciData();
      }

      if ( ! ComTutorial.ChkTutoId(5) && m_BuildList[i,1] == 14 ) continue;

      // 購入
      if(m_BuildList[i,0] != 100) {
        eBuildType _build_type = (eBuildType)m_BuildList[i,1];
        eBuildKind _build_kind = VillageDefine.ConvBuildTypeToBuildKind(_build_type);

        _data[_build_idx].m_owner_no = (int)_build_type; //購入の場合はbuildTypeで代用
        // m_index equals _build_idx, since both grow together, and is the value mapped back
        // through m_BuildIndexList on BUILD input.
        _data[_build_idx].m_index = m_BuildIndexList.Count;
        _data[_build_idx].m_name = VillageDefine.GetBuildTypeName(_build_type,null);
        _data[_build_idx].m_level = 1;
        _data[_build_idx].m_money    = VillageDefine.GetFacLevelParam(_build_kind, 1, VillageDefine.eFacLevelItem.MONEY);
        _data[_build_idx].m_material = VillageDefine.GetFacLevelParam(_build_kind, 1, VillageDefine.eFacLevelItem.MATERIAL);
        _data[_build_idx].m_item     = VillageDefine.GetFacLevelParam(_build_kind, 1, VillageDefine.eFacLevelItem.ITEM1_ID);
        _data[_build_idx].m_symbol   = VillageDefine.GetFacLevelParam(_build_kind, 1, VillageDefine.eFacLevelItem.NEED_SYMBOL_LVL);

        _data[_build_idx].m_build_max = (int)m_BuildList[i,2];
        _data[_build_idx].m_build_num = (int)m_BuildList[i,3];
        _data[_build_idx].m_time = VillageDefine.GetFacLevelParam(_build_kind, 1, VillageDefine.eFacLevelItem.TIME);
        _data[_build_idx].m_size_x = VillageDefine.GetBuildParam(_build_kind, VillageDefine.eBuildItem.SIZEX);
        _data[_build_idx].m_size_y = VillageDefine.GetBuildParam(_build_kind, VillageDefine.eBuildItem.SIZEY);
        _data[_build_idx].m_model_level = VillageDefine.GetFacLevelParam(_build_kind, 1, VillageDefine.eFacLevelItem.MODEL_LVL) - 1;
        _data[_build_idx].m_type = 1;  // 1:次LV
        _data[_build_idx].m_build = true;
        _data[_build_idx].m_build_type = _build_type;
        _data[_build_idx].m_build_kind = _build_kind;
        _data[_build_idx].m_simple_desc = ComMessage.GetText(ComMessage.eMesData.COMMON, 161 + (int)_build_type, string.Empty);
        _data[_build_idx].m_desc = ComMessage.GetText(ComMessage.eMesData.COMMON, 114 + (int)_build_type, string.Empty);

        // ビルド状態
        _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.BUILD;
        // No remaining work points overrides any code. Otherwise the InitStart code picks the
        // state, and code 0 keeps BUILD.
        if(ComUser.WorkPointRest == 0)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOPOINT;
        else if(m_BuildList[i,0] == 1)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOSYMMATITEM;
        else if(m_BuildList[i,0] == 2)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOMATITEM;
        else if(m_BuildList[i,0] == 3)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOSYMMAT;
        else if(m_BuildList[i,0] == 4)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOSYMITEM;
        else if(m_BuildList[i,0] == 5)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOMATERIAL;
        else if(m_BuildList[i,0] == 6)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOITEM;
        else if(m_BuildList[i,0] == 7)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOSYMBOLLV;
        else if(m_BuildList[i,0] == 8)       _data[_build_idx].m_build_state = VillageBuildDispFaciData.eBUILD_STATE.NOENTRY;

        m_BuildIndexList.Add(i);

        _build_idx++;
      }  // if

    }  // for

    m_DispMenu.SetDataList(_data, _build_idx);

  }  // SetFaciList()

  // 終了リクエスト
  public void ReqExit() {
    // Takes effect on the next ContMain call, where EXIT_ALL runs ContExitWait.
    StepReq = eSTEP.EXIT_ALL;
  }

  // ステップ
  public enum eSTEP {
    INIT_START = 0,
    CONT_MENU_MAIN,     // メインメニュー
    EXIT_ALL,           // 終了
    NUM,
  }
}
