/*
 * Builds and drives a menu screen made of a base unit of menu buttons on the given layer and a
 * mask unit one layer above. The mask unit carries a back button and three counters fed from
 * ComUser's money, magic stone and black stone totals. The constructor registers layout reference
 * items; InitStart starts that reference and builds the units, and SetFinish releases the screen
 * and ends the reference. Each ContMain runs the step machine, refreshes the counters and updates
 * the screen, and ContDraw and ContOnGUI forward to that screen. CallbackMenuButton records each
 * tap in SelectButtonId for the owner to read and turns touch off.
 */
using UnityEngine;

public class VillageEnhanceDispMainMenu {
  public const int PANEL_MAX = 50;
  public const string UNIT_BASE = "unit_base";
  public const string UNIT_MASK = "unit_mask";
  public const string UNIT_BACK = "unit_back";
  public const string UNIT_FUNDS = "unit_funds";
  public const string UNIT_MTRL = "unit_mtrl";
  public const string UNIT_STONE = "unit_stone";

  private Render2DManager.eLayer m_Layer;
  private Render2DManager.eLayer m_LayerMax;
  private Layout2TouchManager m_TouchMgr;
  private nsComDisp2DScreen.Disp2DScreen2 m_Screen;
  private ComReferenceItemUnitLayout2 m_ComRefItemUnitLayout2;

  // UnitLayout
  private ComEnhanceTopUnitLayout2 m_UnitBase; // 白背景(ボタン群)
  private ComEnhanceMaskUnitLayout2 m_UnitMask; // 表示切り替え用
  private ComCommDispFundsUnitLayout2 m_UnitFunds;
  private ComCommDispStoneUnitLayout2 m_UnitBStone;
  private ComCommDispStoneUnitLayout2 m_UnitMStone;

  private bool m_Enable;
  private int m_StepCnt = -1;
  private VillageEnhanceDispMainMenu.eSTEP m_Step;
  private VillageEnhanceDispMainMenu.eSTEP m_StepReq;
  private VillageEnhanceDispMainMenu.eBUTTON m_SelectButtonId;
  /// <summary>
  /// -1 is the starting "no unit" value. SetButtonInfo only overwrites it with values of -1 or
  /// more.
  /// </summary>
  private int m_SelectUnitNo = -1;

  public VillageEnhanceDispMainMenu(Layout2TouchManager touchMgr, Render2DManager.eLayer layer) {
    this.m_TouchMgr = touchMgr;
    this.m_Layer = layer;
    
    this.m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

    // ■ レイアウトドキュメントからコントロールを生成する場合
    // Screenに一度追加した後はアイテム毎の破棄処理はやりません
    this.m_ComRefItemUnitLayout2 = new ComReferenceItemUnitLayout2(this.ToString());
    // Registration happens once per instance here. The reference itself is started in StepInit and
    // ended in StepExit.
    VillageEnhanceDispMainMenu.SetDataReferenceItem(this.m_ComRefItemUnitLayout2);

    this.m_ComRefItemUnitLayout2.AddRefItem();
    
  }

  /// <summary>
  /// True from the end of StepInit until StepExit. InitStart and SetFinish use it to ignore
  /// repeated calls.
  /// </summary>
  public bool Enable {
    get {
      return this.m_Enable;
    }
  }

  private bool IsFirstStep {
    get {
      return this.m_StepCnt == 0;
    }
  }

  /// <summary>
  /// Reads and writes go to the screen; once StepExit has cleared it, the getter gives false and
  /// the setter does nothing.
  /// </summary>
  public bool TouchEnable {
    get {
      if (this.m_Screen != null) {
        return this.m_Screen.TouchEnable;
      }
      return false;
    }
    set {
      if (this.m_Screen != null) {
        this.m_Screen.SetTouchCheck(value);
      }
    }
  }

  public bool DispEnable {
    get {
      if (this.m_Screen != null) {
        return m_Screen.IsDisp();
      }
      return false;
    }

    set {
      if (this.m_Screen != null) {
        m_Screen.SetDisp(value);
      }
    }
  }

  public VillageEnhanceDispMainMenu.eBUTTON SelectButtonId {
    get {
      return this.m_SelectButtonId;
    }
    set {
      this.m_SelectButtonId = value;
    }
  }

  public int SelectUnitNo {
    get {
      return this.m_SelectUnitNo;
    }
    set {
      this.m_SelectUnitNo = value;
    }
  }

  public Render2DManager.eLayer DrawLayer {
    get {
      return this.m_Layer;
    }
  }

  public Render2DManager.eLayer DrawLayerMax {
    get {
      return this.m_LayerMax;
    }
  }

  /// <summary>
  /// Covers each unit layout type that StepInit creates, including the back button, which is not
  /// kept in a field.
  /// </summary>
  public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data) {
    ComEnhanceTopUnitLayout2.SetDataReferenceItem(data);
    ComEnhanceMaskUnitLayout2.SetDataReferenceItem(data);
    ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
    ComCommDispFundsUnitLayout2.SetDataReferenceItem(data);
    ComCommDispStoneUnitLayout2.SetDataReferenceItem(data);
  }

  /// <summary>
  /// Only clears fields. Releasing the screen and ending the data reference happen in StepExit,
  /// reached through SetFinish.
  /// </summary>
  public void ContChangeScene() {
    this.m_ComRefItemUnitLayout2 = null;
    this.m_UnitBStone = null;
    this.m_UnitMStone = null;
    this.m_UnitFunds = null;
    this.m_UnitMask = null;
    this.m_UnitBase = null;

    this.m_Screen = null;
    this.m_TouchMgr = null;
  }

  public void ContMain() {
    // StepInit requests IDLE, and that request is applied here on the next call rather than in the
    // middle of the frame.
    if (this.m_Step != this.m_StepReq) {
      this.m_Step = this.m_StepReq;
      this.m_StepCnt = -1;
    }
    Utility.AddCount(ref this.m_StepCnt, 1);
    switch (this.m_Step) {
      case VillageEnhanceDispMainMenu.eSTEP.INIT:
        this.StepInit();
        break;
      case VillageEnhanceDispMainMenu.eSTEP.EXIT:
        this.StepExit();
        break;
      case VillageEnhanceDispMainMenu.eSTEP.IDLE:
        this.StepIdle();
        break;
    }

    // The counters are rewritten from ComUser every frame, so the 0 set in StepInit lasts only
    // until the first ContMain. These three displays are created in StepInit only when the mask
    // unit is enabled.
    if (this.m_Screen != null)
    {
      this.m_UnitFunds.SetNum(ComUser.MoneyRest, false);
      this.m_UnitMStone.SetNum(ComUser.MagStoneRest, false);
      this.m_UnitBStone.SetNum(ComUser.BlackStoneRest, false);

      this.m_Screen.Update(AppEnv.GetFrameSec(), false, false);
    }
  }

  public void ContDraw() {
    if (this.m_Screen == null)
      return;
    this.m_Screen.Draw(false);
  }

  public void ContOnGUI() {
    if (this.m_Screen == null)
      return;
    this.m_Screen.OnGUI();
  }

  //============================================================
  // 画面構築.
  // 

  public void InitStart() {
    // A second call while the menu is up returns here and does not rebuild the units.
    if (this.Enable)
      return;

    this.m_Step = VillageEnhanceDispMainMenu.eSTEP.INIT;
    this.m_StepReq = VillageEnhanceDispMainMenu.eSTEP.INIT;
    this.m_StepCnt = 0;

    // Called directly so the units exist as soon as InitStart returns. StepInit requests IDLE, so
    // the next ContMain moves on without running INIT again.
    this.StepInit();
  }

  public void SetFinish() {
    if (this.Enable) {
      this.m_Step = VillageEnhanceDispMainMenu.eSTEP.EXIT;
      this.m_StepReq = VillageEnhanceDispMainMenu.eSTEP.EXIT;
      this.m_StepCnt = 0;

      // Runs at once rather than through ContMain. It resets the step to NONE, and with the screen
      // gone ContMain afterwards skips the counter and screen update.
      this.StepExit();
    }
  }

  private void StepInit() {
    // Paired with EndReference in StepExit, so each InitStart and SetFinish cycle adds and removes
    // one reference.
    DataReferenceCounter.StartReference(this.m_ComRefItemUnitLayout2.DataReferenceItem);
    // Touch starts off here; within this class only the TouchEnable setter turns it back on.
    this.m_Screen.SetTouchCheck(false);

    this.m_UnitBase = new ComEnhanceTopUnitLayout2(true, this.m_Screen);
    // The name passed to CreateUnit is the key that SetButtonDisp later passes to GetUnit.
    this.m_UnitBase.CreateUnit(UNIT_BASE, -1, this.m_Layer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
    this.m_UnitMask = new ComEnhanceMaskUnitLayout2(true, this.m_Screen);
    this.m_UnitMask.CreateUnit(UNIT_MASK, -1, this.m_Layer + 1, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));

    // ユニットの追加.
    if (this.m_UnitMask.Enable) {
      ComCommBtnBackUnitLayout2 comCommBtnBackUnitLayout2 = new ComCommBtnBackUnitLayout2(true, this.m_Screen);
      // This unit is not kept in a field; SetButtonDisp reaches it by the UNIT_BACK name.
      comCommBtnBackUnitLayout2.CreateUnit(UNIT_BACK, -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
      if (comCommBtnBackUnitLayout2.Enable)
        comCommBtnBackUnitLayout2.AddToUnit(this.m_UnitMask, "atp_back");
      this.m_UnitFunds = new ComCommDispFundsUnitLayout2(true, this.m_Screen);
      this.m_UnitFunds.CreateUnit(UNIT_FUNDS, -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
      if (this.m_UnitFunds.Enable) {
        this.m_UnitFunds.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        this.m_UnitFunds.SetNum(0, false);
        this.m_UnitFunds.AddToUnit(this.m_UnitMask, "atp_mtrl");
      }
      this.m_UnitMStone = new ComCommDispStoneUnitLayout2(true, this.m_Screen);
      this.m_UnitMStone.CreateUnit(UNIT_STONE, -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
      if (this.m_UnitMStone.Enable) {
        this.m_UnitMStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.STONE);
        this.m_UnitMStone.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        this.m_UnitMStone.SetNum(0, false);
        this.m_UnitMStone.AddToUnit(this.m_UnitMask, "atp_funds");
      }
      this.m_UnitBStone = new ComCommDispStoneUnitLayout2(true, this.m_Screen);
      this.m_UnitBStone.CreateUnit(UNIT_MTRL, -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
      if (this.m_UnitBStone.Enable) {
        this.m_UnitBStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.BLACK);
        this.m_UnitBStone.SetPlusDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        this.m_UnitBStone.SetNum(0, false);
        this.m_UnitBStone.AddToUnit(this.m_UnitMask, "atp_stone");
      }
      this.m_UnitMask.ResetDisp(ComEnhanceMaskUnitLayout2.eDispType.ENHANCE_TOP);
    }

    // The mask sits one layer above the base, so a layer of 10 gives a DrawLayerMax of 11.
    this.m_LayerMax = this.m_Layer + 1;
    this.m_Enable = true;
    this.m_StepReq = VillageEnhanceDispMainMenu.eSTEP.IDLE;
  }

  private void StepExit() {
    if (this.m_Screen != null) {
      this.m_Screen.Release();
      this.m_Screen = null;
    }

    this.m_UnitMStone = null;
    this.m_UnitBStone = null;
    this.m_UnitFunds = null;
    this.m_UnitMask = null;
    this.m_Step = VillageEnhanceDispMainMenu.eSTEP.NONE;
    this.m_StepReq = VillageEnhanceDispMainMenu.eSTEP.NONE;
    this.m_StepCnt = -1;
    this.m_Enable = false;
    // Done last, after the screen has released its units.
    DataReferenceCounter.EndReference(this.m_ComRefItemUnitLayout2.DataReferenceItem);
  }

  private void StepIdle() {
  }

  /// <summary>
  /// unitNo -2 means leave the selected unit as it is, while -1 and above are stored. The tap
  /// callback passes only a button and ResetButtonInfo passes -2, so both change the button but
  /// keep the unit number.
  /// </summary>
  private void SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON id = VillageEnhanceDispMainMenu.eBUTTON.NONE, int unitNo = -2) {
    this.m_SelectButtonId = id;
    if (unitNo >= -1)
      this.m_SelectUnitNo = unitNo;
  }

  public void ResetButtonInfo() {
    this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.NONE, -2);
  }

  // ボタンのEventDispの強制変更.
  public void SetButtonDisp(VillageEnhanceDispMainMenu.eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp) {
    // Needs the screen to exist, between InitStart and SetFinish. GACHA, the tips buttons and
    // ADD_WEP_MAX change nothing here.
    switch (id) {
      case VillageEnhanceDispMainMenu.eBUTTON.BACK:
        this.m_Screen.GetUnit(UNIT_BACK, true).SetButtonEventDisp("comm_btn_back", disp);
        break;
      case VillageEnhanceDispMainMenu.eBUTTON.GACHA:
        break;
      case VillageEnhanceDispMainMenu.eBUTTON.SEL1:
        this.m_Screen.GetUnit(UNIT_BASE, true).SetButtonEventDisp("btn_menu1", disp);
        break;
      case VillageEnhanceDispMainMenu.eBUTTON.SEL2:
        this.m_Screen.GetUnit(UNIT_BASE, true).SetButtonEventDisp("btn_menu2", disp);
        break;
      case VillageEnhanceDispMainMenu.eBUTTON.SEL3:
        this.m_Screen.GetUnit(UNIT_BASE, true).SetButtonEventDisp("btn_menu3", disp);
        break;
      case VillageEnhanceDispMainMenu.eBUTTON.SEL4:
        this.m_Screen.GetUnit(UNIT_BASE, true).SetButtonEventDisp("btn_menu4", disp);
        break;
    }
  }

  private void CallbackMenuButton(Layout2TouchInfo info) {
    // Touch is turned off on every tap, even for an ID that records nothing, so further taps are
    // not taken until the owner sets TouchEnable again.
    this.TouchEnable = false;
    switch (info.ID) {
      case "comm_btn_back":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.BACK);
        break;
      case "btn_gacha":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.GACHA);
        break;
      case "btn_menu1":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL1);
        break;
      case "btn_menu2":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL2);
        break;
      case "btn_menu3":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL3);
        break;
      case "btn_menu4":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL4);
        break;
      case "btn_menu1_tips":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL1_TIPS);
        break;
      case "btn_menu2_tips":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL2_TIPS);
        break;
      case "btn_menu3_tips":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL3_TIPS);
        break;
      case "btn_menu4_tips":
          this.SetButtonInfo(VillageEnhanceDispMainMenu.eBUTTON.SEL4_TIPS);
        break;
    }
  }

  //強化生産表示
  public void SetRootDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
  {
    // Both units are created in StepInit, so this needs InitStart to have run.
    m_UnitBase.SetRootViewDisp(disp);
    m_UnitMask.SetRootViewDisp(disp);
  }

  //ポップのメッセージを設定
  public void SetPopDisp(eBUTTON id, string msg, nsComDisp2DScreen.UnitLayout2.eDISP disp)
  {
    // SEL1 to SEL4 map to pop indices 0 to 3 on the base unit; any other id is ignored.
    switch (id)
    {
      case eBUTTON.SEL1:
        m_UnitBase.SetPopDisp(0, msg, disp);
        break;
      case eBUTTON.SEL2:
        m_UnitBase.SetPopDisp(1, msg, disp);
        break;
      case eBUTTON.SEL3:
        m_UnitBase.SetPopDisp(2, msg, disp);
        break;
      case eBUTTON.SEL4:
        m_UnitBase.SetPopDisp(3, msg, disp);
        break;
      default:
        break;
    }
  }

  public enum eBUTTON {
    NONE,
    BACK,
    GACHA,
    ADD_WEP_MAX,
    SEL1,
    SEL2,
    SEL3,
    SEL4,
    SEL1_TIPS,
    SEL2_TIPS,
    SEL3_TIPS,
    SEL4_TIPS,
    NUM,
  }

  private enum eSTEP {
    NONE,
    INIT,
    EXIT,
    IDLE,
    NUM,
  }
}
