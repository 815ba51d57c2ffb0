/*
 * Builds and runs a weapon-selling menu screen on a Disp2DScreen2: a base layout, a mask layout
 * that holds a back button, a funds counter and two stone counters, and ten scrollable panels.
 * InitStart builds everything at once through StepInit and then asks for the IDLE step. Each
 * ContMain call applies any pending step, refreshes the counters from ComUser and updates the
 * screen, while ContDraw and ContOnGUI pass their calls on to the same screen. Touch callbacks
 * turn touch off and record a button id and unit number, which the caller reads and clears with
 * ResetButtonInfo. SetFinish releases the screen and ends the data reference begun in StepInit.
 */
using nsComDisp2DScreen;

public class VillageEnhanceWepSoldDispMenu
{
    /// <summary>
    /// Number of sold-weapon panels, which matches the ten panels StepInit creates.
    /// </summary>
    public const int PANEL_MAX = 10;
    /// <summary>
    /// Unit names on the screen; SetButtonDisp looks the back and mask units up by these names.
    /// </summary>
    public const string UNIT_BASE = "unit_base";
    public const string UNIT_MASK = "unit_mask";
    public const string UNIT_BACK = "unit_back";
    public const string UNIT_FUNDS = "unit_funds";
    public const string UNIT_MTRL = "unit_mtrl";
    public const string UNIT_STONE = "unit_stone";
    /// <summary>
    /// Prefix for panel names: panel 3 is registered as "unit_panel3".
    /// </summary>
    public const string UNIT_PANEL = "unit_panel";
    /// <summary>
    /// Frames spent in the current step. It is -1 after a reset, and ContMain raises it on the same
    /// frame, so IsFirstStep is true on the first frame of a step.
    /// </summary>
    private int m_StepCnt = -1;
    private VillageEnhanceWepSoldDispMenu.eSTEP m_Step;
    /// <summary>
    /// Requested step; ContMain copies it into m_Step at the start of its next call.
    /// </summary>
    private VillageEnhanceWepSoldDispMenu.eSTEP m_StepReq;
    private Render2DManager.eLayer m_Layer;
    /// <summary>
    /// Topmost layer in use: the mask and its child units sit one layer above m_Layer.
    /// </summary>
    private Render2DManager.eLayer m_LayerMax;
    private VillageEnhanceWepSoldDispMenu.eBUTTON m_SelectButtonId;
    /// <summary>
    /// -1 means no panel is selected.
    /// </summary>
    private int m_SelectUnitNo = -1;
    private Layout2TouchManager m_TouchMgr;
    private Disp2DScreen2 m_Screen;
    private DataReferenceItem m_DataReferenceItem;
    private ComReferenceItemUnitLayout2 m_ComRefItemUnitLayout2;
    private ComEnhanceBaseUnitLayout2 m_UnitBase;
    private ComEnhanceMaskUnitLayout2 m_UnitMask;
    private ComCommDispFundsUnitLayout2 m_UnitFunds;
    private ComCommDispStoneUnitLayout2 m_UnitBStone;
    private ComCommDispStoneUnitLayout2 m_UnitMStone;
    private ComDisp2DSelUnitWepSoldOrder[] m_PanelList;
    /// <summary>
    /// True from the end of StepInit until StepExit; it stops InitStart and SetFinish from running
    /// twice.
    /// </summary>
    private bool m_Enable;
    public bool Enable => this.m_Enable;
    private VillageEnhanceWepSoldDispMenu.eSTEP Step => this.m_Step;

    private VillageEnhanceWepSoldDispMenu.eSTEP StepReq
    {
      get => this.m_StepReq;
      set => this.m_StepReq = value;
    }

    private bool IsFirstStep => this.m_StepCnt == 0;

    public string StepMsg => this.m_Step.ToString();

    public bool TouchEnable
    {
      get
      {
        return this.m_Screen != null && this.m_Screen.TouchEnable;
      }
      set
      {
        if (this.m_Screen == null)
          return;
        this.m_Screen.SetTouchCheck(value);
      }
    }

    public bool DispEnable
    {
      get
      {
        return this.m_Screen != null && this.m_Screen.IsDisp();
      }
      set
      {
        if (this.m_Screen == null)
          return;
        this.m_Screen.SetDisp(value);
      }
    }

    public Render2DManager.eLayer Layer => this.m_Layer;

    public Render2DManager.eLayer LayerMax => this.m_LayerMax;

    public Disp2DScreen2 Screen => this.m_Screen;

    public VillageEnhanceWepSoldDispMenu.eBUTTON SelectButtonId
    {
      get => this.m_SelectButtonId;
      set => this.m_SelectButtonId = value;
    }

    public int SelectUnitNo
    {
      get => this.m_SelectUnitNo;
      set => this.m_SelectUnitNo = value;
    }

    public VillageEnhanceWepSoldDispMenu(
      Layout2TouchManager touchMgr,
      Render2DManager.eLayer layer)
    {
      this.m_TouchMgr = touchMgr;
      this.m_Layer = layer;
      this.m_Screen = new Disp2DScreen2(touchMgr);
      // The reference item is registered with every unit layout class before StepInit creates any
      // unit.
      this.m_ComRefItemUnitLayout2 = new ComReferenceItemUnitLayout2(this.ToString());
      this.m_DataReferenceItem = this.m_ComRefItemUnitLayout2.DataReferenceItem;
      VillageEnhanceWepSoldDispMenu.SetDataReferenceItem(this.m_ComRefItemUnitLayout2);
      this.m_ComRefItemUnitLayout2.AddRefItem();
    }

    /// <summary>
    /// Hands one shared reference item to each unit layout class that this menu creates.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
      ComEnhanceBaseUnitLayout2.SetDataReferenceItem(data);
      ComEnhanceMaskUnitLayout2.SetDataReferenceItem(data);
      ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
      ComDisp2DSelUnitWepSoldOrder.SetDataReferenceItem(data);
      ComCommDispStoneUnitLayout2.SetDataReferenceItem(data);
      ComCommDispFundsUnitLayout2.SetDataReferenceItem(data);
    }

    /// <summary>
    /// Only drops references. It calls neither m_Screen.Release nor
    /// DataReferenceCounter.EndReference, which only StepExit does, and it leaves m_Enable
    /// unchanged.
    /// </summary>
    public void ContChangeScene()
    {
      this.m_ComRefItemUnitLayout2 = null;
      this.m_DataReferenceItem = null;
      this.m_PanelList = null;
      this.m_UnitMStone = null;
      this.m_UnitBStone = null;
      this.m_UnitFunds = null;
      this.m_UnitMask = null;
      this.m_UnitBase = null;
      this.m_Screen = null;
      this.m_TouchMgr = null;
    }

    public void ContMain()
    {
      // A new request resets the count to -1, so the AddCount call below makes it 0 for the step's
      // first frame.
      if (this.m_Step != this.m_StepReq)
      {
        this.m_Step = this.m_StepReq;
        this.m_StepCnt = -1;
      }
      Utility.AddCount(ref this.m_StepCnt, 1);
      switch (this.m_Step)
      {
        case VillageEnhanceWepSoldDispMenu.eSTEP.INIT:
          this.StepInit();
          break;
        case VillageEnhanceWepSoldDispMenu.eSTEP.EXIT:
          this.StepExit();
          break;
        case VillageEnhanceWepSoldDispMenu.eSTEP.IDLE:
          this.StepIdle();
          break;
      }
      // After StepExit the screen is null, so the per-frame counter refresh and update are
      // skipped.
      if (this.m_Screen == null)
        return;
      // These are pushed every frame so the counters follow the user's current balances.
      this.m_UnitFunds.SetNum(ComUser.MoneyRest, false);
      this.m_UnitMStone.SetNum(ComUser.MagStoneRest, false);
      this.m_UnitBStone.SetNum(ComUser.BlackStoneRest, false);
      this.m_Screen.Update(AppEnv.GetFrameSec(), false, false);
    }

    public void ContDraw()
    {
      if (this.m_Screen == null)
        return;
      this.m_Screen.Draw(false);
    }

    public void ContOnGUI()
    {
      if (this.m_Screen == null)
        return;
      this.m_Screen.OnGUI();
    }

    /// <summary>
    /// Runs StepInit right away on the calling frame instead of waiting for ContMain, and does
    /// nothing if the menu is already built.
    /// </summary>
    public void InitStart()
    {
      if (this.Enable)
        return;
      this.m_Step = VillageEnhanceWepSoldDispMenu.eSTEP.INIT;
      this.m_StepReq = VillageEnhanceWepSoldDispMenu.eSTEP.INIT;
      this.m_StepCnt = 0;
      this.StepInit();
    }

    /// <summary>
    /// Tears the menu down at once through StepExit, and does nothing if it is not built.
    /// </summary>
    public void SetFinish()
    {
      if (!this.Enable)
        return;
      this.m_Step = VillageEnhanceWepSoldDispMenu.eSTEP.EXIT;
      this.m_StepReq = VillageEnhanceWepSoldDispMenu.eSTEP.EXIT;
      this.m_StepCnt = 0;
      this.StepExit();
    }

    private void StepInit()
    {
      // StartReference comes first and is paired with the EndReference at the end of StepExit.
      DataReferenceCounter.StartReference(this.m_DataReferenceItem);
      // Touch stays off for the whole build, and nothing here turns it back on, so the caller must
      // set TouchEnable.
      this.m_Screen.SetTouchCheck(false);
      this.m_UnitBase = new ComEnhanceBaseUnitLayout2(true, this.m_Screen);
      this.m_UnitBase.CreateUnit("unit_base", -1, this.m_Layer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
      if (this.m_UnitBase.Enable)
        this.m_UnitBase.ResetDisp(ComEnhanceBaseUnitLayout2.eDispType.ENHANCE_SOLD);
      this.m_UnitMask = new ComEnhanceMaskUnitLayout2(true, this.m_Screen);
      // The mask is drawn one layer above the base, and its children use the mask's DrawLayer so
      // they draw with it.
      this.m_UnitMask.CreateUnit("unit_mask", -1, this.m_Layer + 1, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
      // The back button and all three counters are only created when the mask unit was created,
      // because they attach to it.
      if (this.m_UnitMask.Enable)
      {
        ComCommBtnBackUnitLayout2 commBtnBackUnitLayout2 = new ComCommBtnBackUnitLayout2(true, this.m_Screen);
        commBtnBackUnitLayout2.CreateUnit("unit_back", -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
        if (commBtnBackUnitLayout2.Enable)
          commBtnBackUnitLayout2.AddToUnit(this.m_UnitMask, "atp_back");
        this.m_UnitFunds = new ComCommDispFundsUnitLayout2(true, this.m_Screen);
        this.m_UnitFunds.CreateUnit("unit_funds", -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
        if (this.m_UnitFunds.Enable)
        {
          this.m_UnitFunds.SetPlusDisp(UnitLayout2.eDISP.INVISIBLE);
          // Counters start at 0; ContMain overwrites them from ComUser on every frame.
          this.m_UnitFunds.SetNum(0, false);
          this.m_UnitFunds.AddToUnit(this.m_UnitMask, "atp_mtrl");
        }
        this.m_UnitMStone = new ComCommDispStoneUnitLayout2(true, this.m_Screen);
        this.m_UnitMStone.CreateUnit("unit_stone", -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
        if (this.m_UnitMStone.Enable)
        {
          this.m_UnitMStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.STONE);
          this.m_UnitMStone.SetPlusDisp(UnitLayout2.eDISP.INVISIBLE);
          this.m_UnitMStone.SetNum(0, false);
          this.m_UnitMStone.AddToUnit(this.m_UnitMask, "atp_funds");
        }
        this.m_UnitBStone = new ComCommDispStoneUnitLayout2(true, this.m_Screen);
        this.m_UnitBStone.CreateUnit("unit_mtrl", -1, this.m_UnitMask.DrawLayer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackMenuButton));
        if (this.m_UnitBStone.Enable)
        {
          this.m_UnitBStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.BLACK);
          this.m_UnitBStone.SetPlusDisp(UnitLayout2.eDISP.INVISIBLE);
          this.m_UnitBStone.SetNum(0, false);
          this.m_UnitBStone.AddToUnit(this.m_UnitMask, "atp_stone");
        }
        // The mask display is reset only after its child units are attached.
        this.m_UnitMask.ResetDisp(ComEnhanceMaskUnitLayout2.eDispType.ENHANCE_SOLD);
      }
      this.m_PanelList = new ComDisp2DSelUnitWepSoldOrder[10];
      for (int index = 0; index < 10; ++index)
      {
        string name = UNIT_PANEL + index;
        this.m_PanelList[index] = new ComDisp2DSelUnitWepSoldOrder();
        // Each panel gets its array index as its number.
        this.m_PanelList[index].InitStart(name, index, this.m_Layer, true, this.m_TouchMgr, new Layout2TouchInfo.EventCallback(this.CallbackPanelButton));
        if (this.m_PanelList[index].Enable)
        {
          this.m_PanelList[index].SelectStateDispFg = false;
          // Only enabled panels join the screen and the "scr_sold" scroll list, but every panel
          // stays in m_PanelList.
          this.m_Screen.CreateUnit(name, this.m_PanelList[index].Unit);
          this.m_Screen.AddScrollUnit("scr_sold", name, false);
        }
      }
      this.m_LayerMax = this.m_Layer + 1;
      this.m_Enable = true;
      // IDLE takes effect on the next ContMain call, not now.
      this.StepReq = VillageEnhanceWepSoldDispMenu.eSTEP.IDLE;
    }

    private void StepExit()
    {
      if (this.m_Screen != null)
      {
        // The screen is released before it is dropped; m_UnitBase and m_TouchMgr are left set.
        this.m_Screen.Release();
        this.m_Screen = null;
      }
      this.m_PanelList = null;
      this.m_UnitMStone = null;
      this.m_UnitBStone = null;
      this.m_UnitFunds = null;
      this.m_UnitMask = null;
      this.m_Step = VillageEnhanceWepSoldDispMenu.eSTEP.NONE;
      this.m_StepReq = VillageEnhanceWepSoldDispMenu.eSTEP.NONE;
      this.m_StepCnt = -1;
      this.m_Enable = false;
      DataReferenceCounter.EndReference(this.m_DataReferenceItem);
    }

    /// <summary>
    /// Idle has no work of its own: input arrives through the callbacks and the per-frame refresh
    /// runs in ContMain.
    /// </summary>
    private void StepIdle()
    {
    }

    private void CallbackMenuButton(Layout2TouchInfo info)
    {
      // Touch goes off for any ID, including ones not matched below, and stays off until
      // TouchEnable is set again.
      this.TouchEnable = false;
      switch (info.ID)
      {
        case "comm_btn_back":
          // Menu buttons clear the selected unit number to -1.
          this.SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON.BACK, -1);
          break;
        case "btn_sold_start":
          this.SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON.START, -1);
          break;
        case "btn_sold2":
          this.SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON.CHANGE, -1);
          break;
        case "btn_sold":
          this.SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON.SOLD, -1);
          break;
      }
    }

    private void CallbackPanelButton(Layout2TouchInfo info)
    {
      this.TouchEnable = false;
      switch (info.ID)
      {
        case "unit_body":
          // A touch on a panel body turns touch straight back on and records no button, so it
          // never locks input.
          this.TouchEnable = true;
          break;
        case "unit_info":
          this.SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON.UNIT_INFO, info.No);
          break;
      }
    }

    /// <summary>
    /// The default of -2 keeps the current m_SelectUnitNo, and any value of -1 or more replaces it.
    /// With unit 3 selected, SetButtonInfo(BACK) keeps 3, while SetButtonInfo(BACK, -1) clears it.
    /// </summary>
    private void SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON id, int unitNo = -2)
    {
      this.m_SelectButtonId = id;
      if (unitNo < -1)
        return;
      this.m_SelectUnitNo = unitNo;
    }

    public void ResetButtonInfo()
    {
      this.SetButtonInfo(VillageEnhanceWepSoldDispMenu.eBUTTON.NONE, -1);
    }

    /// <summary>
    /// The no argument is not used; ids other than BACK, START, CHANGE and SOLD change nothing.
    /// </summary>
    public void SetButtonDisp(
      VillageEnhanceWepSoldDispMenu.eBUTTON id,
      int no,
      UnitLayout2.eDISP disp)
    {
      switch (id)
      {
        case VillageEnhanceWepSoldDispMenu.eBUTTON.BACK:
          this.m_Screen.GetUnit("unit_back", true).SetButtonEventDisp("comm_btn_back", disp);
          break;
        case VillageEnhanceWepSoldDispMenu.eBUTTON.START:
          this.m_Screen.GetUnit("unit_mask", true).SetButtonEventDisp("btn_sold_start", disp);
          break;
        case VillageEnhanceWepSoldDispMenu.eBUTTON.CHANGE:
          this.m_Screen.GetUnit("unit_mask", true).SetButtonEventDisp("btn_sold2", disp);
          break;
        case VillageEnhanceWepSoldDispMenu.eBUTTON.SOLD:
          this.m_Screen.GetUnit("unit_mask", true).SetButtonEventDisp("btn_sold", disp);
          break;
      }
    }

    public void SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON id, UnitLayout2.eDISP disp)
    {
      this.SetButtonDisp(id, -1, disp);
    }

    /// <summary>
    /// Panel i shows entry i of the list, and its ListNo keeps that position. Null entries and
    /// NONE-type entries leave their panel hidden, which can leave gaps that the scroll sort closes
    /// up.
    /// </summary>
    public void SetSoldWeaponList(ComSortUnitData[] list)
    {
      // One instance is refilled and passed to each panel in turn.
      ComSortUnitData comSortUnitData = new ComSortUnitData();
      // Every panel is hidden first so that panels from an earlier list do not stay on screen.
      for (int index = 0; index < this.m_PanelList.Length; ++index)
        this.m_PanelList[index].RootView.SetDisp(false);
      int num = 0;
      if (list != null)
      {
        // For [A, null, B], panels 0 and 2 are shown with ListNo 0 and 2, panel 1 stays hidden and
        // num ends at 2.
        for (int index = 0; index < list.Length; ++index)
        {
          if (list[index] != null && list[index].DataType != ComSortData.eDataType.NONE)
          {
            comSortUnitData.SetData(list[index]);
            comSortUnitData.ListNo = index;
            this.m_PanelList[index].SetData(comSortUnitData, false, true, 0);
            this.m_PanelList[index].RootView.SetDisp(true);
            ++num;
          }
        }
      }
      // With at least one entry, START is hidden, CHANGE and SOLD are shown, and the scroll list
      // is re-sorted. With none, START is shown, CHANGE is hidden and SOLD is set to GLAYOUT.
      if (num > 0)
      {
        this.SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON.START, UnitLayout2.eDISP.INVISIBLE);
        this.SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON.CHANGE, UnitLayout2.eDISP.VISIBLE);
        this.SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON.SOLD, UnitLayout2.eDISP.VISIBLE);
        this.m_Screen.SortScrollUnit("scr_sold", Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
      }
      else
      {
        this.SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON.START, UnitLayout2.eDISP.VISIBLE);
        this.SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON.CHANGE, UnitLayout2.eDISP.INVISIBLE);
        this.SetButtonDisp(VillageEnhanceWepSoldDispMenu.eBUTTON.SOLD, UnitLayout2.eDISP.GLAYOUT);
      }
    }

    public void SetSoldPrice(int price, int scale)
    {
      // Does nothing before StepInit has made the mask or after ContChangeScene has cleared it.
      if (this.m_UnitMask == null)
        return;
      this.m_UnitMask.SetSoldPrice(price, false);
      this.m_UnitMask.SetSoldScaleNum(scale, false);
    }

    public void SetRootDisp(UnitLayout2.eDISP disp)
    {
      // The base and mask root views get the same display state.
      this.m_UnitBase.SetRootViewDisp(disp);
      this.m_UnitMask.SetRootViewDisp(disp);
    }

    private enum eSTEP
    {
      /// <summary>
      /// NONE is the state after StepExit; NUM counts the values and is not a step.
      /// </summary>
      NONE,
      INIT,
      EXIT,
      IDLE,
      NUM,
    }

    /// <summary>
    /// SelectButtonId holds one of these values; NONE is what ResetButtonInfo sets.
    /// </summary>
    public enum eBUTTON
    {
      NONE,
      BACK,
      START,
      CHANGE,
      SOLD,
      UNIT_BODY,
      UNIT_INFO,
      NUM,
    }
  }
