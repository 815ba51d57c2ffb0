/*
 * Finishes a build, level-up or reposition of the facility at the selected map group, one step per
 * ContMain call. InitStart reads the facility id, type, level and completion kind from the map.
 * ContAccessComplete sends the completion request, retrying on one result code, and an optional
 * tutorial clear follows. ContSuccessWait waits for the construction effect, shows the result
 * window and returns to the map on its buttons. For the symbol type, the types buildable before
 * the request are recorded so newly unlocked ones get a new flag afterwards.
 */
using UnityEngine;
using System;

public class VillageCompleteMain {

  // 定数

  private const int REQUEST_MAX = 5;

  // ステップ
  public enum eStep {
    INIT_START = 0,     // 開始
    ACCESS_COMPLETE,    // 完成通信
    ACCESS_TUTORIAL,    // チュートリアル通信
    SUCCESS_WAIT,       // 完成(成功した)
    EXIT_ALL,           // 終了
    NUM,
  }

  // 完了タイプ
  public enum eType {
    BUILD = 0,          // ビルド
    LEVELUP,            // レベルアップ
    REPOSITION,         // 再配置
    NUM,
  }

  // チュートリアルNO
  private enum eTutoNo {
    NONE = -1,
    FIRST = 6,    // 最初の設置物ビルド完了時
    INN = 9,      // 宿屋完成時
    NUM = 10,
  }

  // 宣言

  private VillageMain             m_Main = null;       // 村画面メイン
  private VillageFacNetReqComplete m_NetReqComp = null;  // 完了通信

  private eStep              m_Step    = eStep.INIT_START; // ステップ
  private eStep              m_StepReq = eStep.INIT_START; // ステップ変更リクエスト
  private eType              m_Type    = eType.BUILD;      // タイプ
  private int                m_CntStep = -1;               // ステップカウンタ

  private long               m_UserFacId = -1;             // ユーザファシリティID
  private eBuildType         m_BuildType = eBuildType.NONE;// ビルドタイプ
  private int                m_Level     = -1;             // レベル
  private int                m_ReqCount = 0;               // NetErrorのとき要求回数チェック用
  private int                m_PosX      = -1;             // 座標
  private int                m_PosY      = -1;             // 座標
  private bool               m_ShowWindow = false;         // 表示されたかどうか

  private eTutoNo            m_TutoNo  = eTutoNo.NONE;     // チュートリアルNO
  /// <summary>
  /// Indexed by build type; filled only for the symbol type, before the request.
  /// </summary>
  private bool[]             m_BuildEnableList = null;     // 作成数

  // プロパティ

  public eType Type { get { return m_Type; } set { m_Type = value; } }

  // 初期化
  public VillageCompleteMain(VillageMain main) {
    m_Main = main;
    m_NetReqComp = new VillageFacNetReqComplete(main);
  }


  // シーン切り替え:子供は基本的にGameObjectを破棄するだけでOK
  public void ContChangeScene() {
  }

  // メイン:毎回Updateで呼ぶ関数
  public void ContMain() {

    // ステップ変更
    if(m_Step != m_StepReq) {
      m_Step = m_StepReq;
      m_CntStep = -1;
    }
    Utility.AddCount(ref m_CntStep, 1);

    // ステップ
    switch(m_Step) {
    case eStep.INIT_START:       InitStart();               break;  // 開始
    case eStep.ACCESS_COMPLETE:  ContAccessComplete();      break;  // 完成通信
    case eStep.ACCESS_TUTORIAL:  ContAccessTutorial();      break;  // チュートリアル通信
    case eStep.SUCCESS_WAIT:     ContSuccessWait();         break;  // 成功
    case eStep.EXIT_ALL:         ContExitWait();            break;  // 終了
    }

    m_Main.MapMain.MapDisp2D.ContMain(true);
  }

  // GUIメイン
  public void ContGuiMain() {
  }

  // 開始
  private void InitStart() {

    VillageMapMain _map = m_Main.MapMain;
    VillageMapGroup _group = _map.MapData.Group[m_Main.SelGroupNo];
    m_UserFacId = _map.MapData.GetFacId(_group.PosX, _group.PosY);
    eBuildKind _build_kind = _map.MapData.GetBuildKind(_group.PosX, _group.PosY);
    m_BuildType = VillageDefine.ConvBuildKindToBuildType(_build_kind);
    m_Level = _map.MapData.GetBuildLevel(_group.PosX, _group.PosY);

    // If none of the three checks matches, m_Type keeps its previous value.
    if(_map.MapContCurr.IsBuildComplete(_group.PosX, _group.PosY)) {
      m_Type = eType.BUILD;
    }
    else if(_map.MapContCurr.IsLevelupComplete(_group.PosX, _group.PosY)) {
      m_Type = eType.LEVELUP;
    }
    else if(_map.MapContCurr.IsRepositionComplete(_group.PosX, _group.PosY)) {
      m_Type = eType.REPOSITION;
    }

    m_PosX = _group.PosX;
    m_PosY = _group.PosY;
    m_ShowWindow = false;


    m_TutoNo = eTutoNo.NONE;

    m_ReqCount = 0;

    m_StepReq = eStep.ACCESS_COMPLETE;
  }

  // 終了待ち
  private void ContExitWait() {

    // 破棄
    m_Step = eStep.INIT_START;
    // Returning to INIT_START makes the next entry read the selected group again.
    m_StepReq = eStep.INIT_START;
    m_CntStep = -1;

    // おもてなし開始チェック
    m_Main.MapMain.ChkDevStatAllMapDevelop();

    // シーンリクエスト
    m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
  }

  // 完成通信
  private void ContAccessComplete() {

    // True on the step's first frame and again after a retry resets the counter to -1.
    if(m_CntStep == 0) {
      // 最初に作成可能数のリストを作る
      SetupBuildFaciEnableList();
      m_NetReqComp.Request(new object[]{ m_UserFacId });
      m_ReqCount++;
    }

    // 成功
    if(m_NetReqComp.ChkSuccess()) {
      // 「設置物」に新しく追加された設置物の「新」バナー付加フラグを設定する.
      SetBuildFaciNewBitFg();
      // 建施設を含む最新の配置マップ情報受け取るフラグを立てる.
      m_Main.NetMapReq = true;
      if(!ComTutorial.ChkTutoId(6)) {
        m_TutoNo = eTutoNo.FIRST;
        m_StepReq = eStep.ACCESS_TUTORIAL;
      }
      else {
        m_StepReq = eStep.SUCCESS_WAIT;
      }
    }

    // 失敗:途中を抜けた
    else if(m_NetReqComp.ChkFailed()) {
      // m_ReqCount counts requests, so with REQUEST_MAX 5 the fifth -20307 reply opens the error
      // page instead of retrying. Any other code opens it at once.
      if(m_NetReqComp.ResultCode == -20307 && m_ReqCount < REQUEST_MAX) { //前で止まってた場合のリトライ処理
        m_CntStep = -1;
      } else {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE,m_NetReqComp.ResultCode ,m_NetReqComp.ErrorMessage,true);
      }
    }
    // エラー
    else if(m_NetReqComp.ChkError()) {
      if(m_NetReqComp.ResultCode == -20307 && m_ReqCount < REQUEST_MAX) { //前で止まってた場合のリトライ処理
        m_CntStep = -1;
      } else {
        SceneGame.SetErrorPage(eErrorType.ERROR_CODE,m_NetReqComp.ResultCode ,m_NetReqComp.ErrorMessage,true);
      }
    }
  }

  // チュートリアル通信
  private void ContAccessTutorial() {
    // Polled every frame until the tutorial clear access reports completion.
    if(ComTutorial.ContAccessSetTutoClear((int)m_TutoNo)) {
      m_StepReq = eStep.SUCCESS_WAIT;
    }
  }

  // 成功待ち
  private void ContSuccessWait() {

    ComTutorial.SetButLimit( ComTutorial.eButLimit.BTN_CLOSE, ComTutorial.eLimitType.NONE );

    if ( !m_ShowWindow ) {

      // The window and the completion effect start on the first frame the construction finish
      // check passes. After that, only window buttons are read.
      if(m_Main.MapModel.IsConstCompFinish(m_PosX, m_PosY)) {
        m_ShowWindow = true;
      }

      // 建物の演出が終わったらウィンドウを開く
      if ( m_ShowWindow ) {
        // ウィンドウ表示
        InitWindow();

        m_Main.MapModel.SetEffectStart(VillageMapModelBase.eEffectType.BUILD_COMP_1x1, m_PosX, m_PosY);
      }

    }
    else {

      // ウィンドウ操作
      if(!ComDisp2DMain.Window.ChkWindowDisp(true)) {

        switch(ComDisp2DMain.Window.GetInfoConstInputButton()) {
          case ComDisp2DInfoConst.eInputType.EXIT:
          case ComDisp2DInfoConst.eInputType.DECIDE:
          case ComDisp2DInfoConst.eInputType.CANCEL:
            // 終了にシーンリクエスト
            m_StepReq = eStep.EXIT_ALL;
          break;
        }
      } 
    }
  }

  // ウィンドウ表示設定
  private void InitWindow() {
    ComDisp2DInfoConst.InitParam _param = new ComDisp2DInfoConst.InitParam();

    _param.m_OwnerId = m_UserFacId;

    eBuildKind _build_kind = VillageDefine.ConvBuildTypeToBuildKind(m_BuildType);
    // Uses the next level's model level minus one as the icon model index.
    int _model_index = VillageDefine.GetFacLevelParam(_build_kind, m_Level + 1, VillageDefine.eFacLevelItem.MODEL_LVL) - 1;
    _param.MakeIconId(m_BuildType, _model_index);
    _param.m_TitleTextNo = 0;

    string _name = string.Empty;

    // Example: m_Level 2 with maximum 5 uses text 209 with 2 and 3, unless this is a new build.
    // m_Level 4 with maximum 5 uses 267 with 4.
    if(VillageDefine.GetFacLevelMax(_build_kind) == 1) {
      _name = ComMessage.GetText(ComMessage.eMesData.COMMON, 247, _name);
    }
    else if(m_Level + 1 < VillageDefine.GetFacLevelMax(_build_kind)) {
      _name = ComMessage.GetText(ComMessage.eMesData.COMMON, 209, m_Level.ToString(), (m_Level + 1).ToString());

      if(m_Type == eType.BUILD) {
        _name = ComMessage.GetText(ComMessage.eMesData.COMMON, 208, 1);
      }
    }
    else {
      _name = ComMessage.GetText(ComMessage.eMesData.COMMON, 267, m_Level.ToString());
    }

    _param.m_TitleText = VillageDefine.GetBuildTypeName(m_BuildType, _name);
    _param.m_ExplainTextNo = 114 + (int)m_BuildType;

    // ウィンドウ初期化
    ComDisp2DInfoConst.eLayoutType _type = ((m_Type == eType.BUILD) ? ComDisp2DInfoConst.eLayoutType.CONST_COMP : ComDisp2DInfoConst.eLayoutType.LEVELUP_COMP);
    ComDisp2DMain.Window.SetInfoConstDisp(_type, _param, Render2DManager.eLayer.BOT_CEN_B);
  }

  // 作成可能数のリストを作る
  private void SetupBuildFaciEnableList() {
    // Marks the types the symbol's current level already allows; for other types the list stays
    // null.
    if(m_BuildType != eBuildType.SYMBOL) return;

    m_BuildEnableList = new bool[(int)eBuildType.NUM];

    for(int i = 1 ; MapFacBuildNum.m_FacBuildMax[i, 0] >= 0 ; i++) {
      //現在のレベル以下の作成可能数を作成可能とする
      if (MapFacBuildNum.m_FacBuildMax[i, 1] <= m_Level) {
        eBuildType buildType = (eBuildType)MapFacBuildNum.m_FacBuildMax[i, 0];
        m_BuildEnableList[(int)buildType] = true;
      }
    }
  }
  // 作成可能数のリストの値と照らし合わせて新施設フラグを設定する
  private void SetBuildFaciNewBitFg() {
    if (m_BuildType != eBuildType.SYMBOL) return;

    bool completed = false;
    // A type allowed at m_Level + 1 but not marked before gets the new flag. For example, at
    // m_Level 2 a row released at level 3 is flagged. Options are saved once, only if some flag
    // was set.
    int level = m_Level + 1;

    for (int i = 1; MapFacBuildNum.m_FacBuildMax[i, 0] >= 0; i++) {
      //レベルアップ完了時に作成可能になり、以前は作成可能でなかった場合
      //フラグを立てる
      if (MapFacBuildNum.m_FacBuildMax[i, 1] <= level) {
        eBuildType buildType = (eBuildType)MapFacBuildNum.m_FacBuildMax[i, 0];

        // 新フラグ対象になるBuildTypeか判定する.
        if (!m_BuildEnableList[(int)buildType]) {
          ComOption.SetBuildFaciNewBitFg(buildType);
          completed = true;
        }
      }
    }

    if (completed) ComOption.ContSave();
  }
}
