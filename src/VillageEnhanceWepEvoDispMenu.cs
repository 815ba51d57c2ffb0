/*
 * Builds and runs a 2D weapon-evolution menu. It has a base frame, a mask layer holding a back
 * button, a funds counter and two stone counters, left and right target units, and a scrolling
 * list of PANEL_MAX material panels. InitStart builds every unit. The owner then calls ContMain,
 * ContDraw and ContOnGUI each frame, and SetFinish releases the screen. Touch callbacks turn touch
 * off and record the pressed button and panel number in SelectButtonId and SelectUnitNo for the
 * owner to read. The Set* methods fill the left unit with the target weapon and the panels with
 * materials, and grey out the evolve button when no material is shown.
 */
using nsComDisp2DScreen;

public class VillageEnhanceWepEvoDispMenu {
    /// <summary>
    /// Callback results. CallbackMenuButton sets BACK, DECIDE and the three TARGET_WEP values.
    /// CallbackPanelButton sets TARGET_MTR_INFO together with a panel number.
    /// </summary>
    public enum eBUTTON {
        NONE = 0,
        BACK,
        DECIDE,
        TARGET_WEP_SELECT,
        TARGET_WEP_CHANGE,
        TARGET_WEP_INFO,
        TARGET_MTR_INFO,
        UNIT_INFO,
        NUM
    }

    /// <summary>
    /// SetTargetMaterial puts list entry i into panel i, so a non-empty entry at index PANEL_MAX or
    /// above has no panel to go into.
    /// </summary>
    public const int PANEL_MAX = 5;
    /// <summary>
    /// These names are the keys m_Screen uses for each unit; SetButtonDisp looks units up by them,
    /// and UNIT_BACK is reachable only that way because the back unit is kept in no field.
    /// </summary>
    public const string UNIT_BASE = "unit_base";
    public const string UNIT_MASK = "unit_mask";
    public const string UNIT_LEFT = "unit_left";
    public const string UNIT_RIGHT = "unit_right";
    public const string UNIT_FUNDS = "unit_funds";
    public const string UNIT_MTRL = "unit_mtrl";
    public const string UNIT_STONE = "unit_stone";
    public const string UNIT_BACK = "unit_back";
    public const string UNIT_PANEL = "unit_panel";

    private enum eSTEP {
        NONE = 0,
        INIT,
        EXIT,
        IDLE,
        NUM,
    }
    /// <summary>
    /// Frames spent in the current step, with -1 meaning no step is running; InitStart and
    /// SetFinish set it straight to 0 because they run their step at once.
    /// </summary>
    private int m_StepCnt = -1;

    /// <summary>
    /// Base layer for the frame; the mask sits one layer above, and m_LayerMax is filled in only
    /// once StepInit completes.
    /// </summary>
    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
    private Render2DManager.eLayer m_LayerMax = Render2DManager.eLayer.NUM;

    private Layout2TouchManager m_TouchMgr = null;
    private Disp2DScreen2 m_Screen = null;
    /// <summary>
    /// Created in the constructor and kept across SetFinish, so StepInit can call StartReference on
    /// it again after a StepExit.
    /// </summary>
    private ComReferenceItemUnitLayout2 m_ComRefItemUnitLayout2 = null;

    private ComEnhanceBaseUnitLayout2 m_UnitBase = null;
    private ComEnhanceMaskUnitLayout2 m_UnitMask = null;
    private ComEnhanceTargetLeftUnitLayout2 m_UnitL = null;
    private ComEnhanceTargetRightUnitLayout2 m_UnitR = null;
    private ComCommDispFundsUnitLayout2 m_UnitFunds = null;
    private ComCommDispStoneUnitLayout2 m_UnitBStone = null;
    private ComCommDispStoneUnitLayout2 m_UnitMStone = null;
    private ComDisp2DSelUnitEvoMtrlOrder[] m_PanelList = null;

    private bool m_Enable = false;

    private eSTEP m_Step = eSTEP.NONE;
    /// <summary>
    /// Step asked for; ContMain moves m_Step to it at the start of the next frame, so a request
    /// made inside a step takes effect one frame later.
    /// </summary>
    private eSTEP m_StepReq = eSTEP.NONE;
    private eBUTTON m_SelectButtonId = eBUTTON.NONE;
    /// <summary>
    /// Panel number of the last info press; -1 means no panel.
    /// </summary>
    private int m_SelectUnitNo = -1;

    /// <summary>
    /// The screen exists from here on, but its units exist only after InitStart. The reference item
    /// gets its name from ToString(), and SetDataReferenceItem registers every unit type with it
    /// before AddRefItem.
    /// </summary>
    public VillageEnhanceWepEvoDispMenu(Layout2TouchManager touchMgr, Render2DManager.eLayer layer)
    {
        m_TouchMgr = touchMgr;
        m_Layer = layer;
        m_Screen = new Disp2DScreen2(touchMgr);
        m_ComRefItemUnitLayout2 = new ComReferenceItemUnitLayout2(ToString());
        SetDataReferenceItem(m_ComRefItemUnitLayout2);
        m_ComRefItemUnitLayout2.AddRefItem();
    }

    //------
    // 状態取得用
    //------
    public bool Enable
    {
        get { return m_Enable; }
    }

    private bool IsFirstStep
    {
        get { return (m_StepCnt == 0); }
    }

    /// <summary>
    /// Once StepExit has cleared m_Screen, this reads false and writes are ignored.
    /// </summary>
    public bool TouchEnable
    {
        get
        {
            if (m_Screen != null)
            {
                return m_Screen.TouchEnable;
            }
            return false;
        }
        set
        {
            if (m_Screen != null)
            {
                m_Screen.SetTouchCheck(value);
            }
        }
    }

    public bool DispEnable
    {
        get
        {
            if (m_Screen != null)
            {
                return m_Screen.IsDisp();
            }
            return false;
        }
        set
        {
            if (m_Screen != null)
            {
                m_Screen.SetDisp(value);
            }
        }
    }

    public Render2DManager.eLayer DrawLayer
    {
        get { return m_Layer; }
    }

    public Render2DManager.eLayer DrawLayerMax
    {
        get { return m_LayerMax; }
    }

    public eBUTTON SelectButtonId
    {
        get { return m_SelectButtonId; }
        set { m_SelectButtonId = value; }
    }

    public int SelectUnitNo
    {
        get { return m_SelectUnitNo; }
        set { m_SelectUnitNo = value; }
    }

    /// <summary>
    /// Registers one shared reference item with every unit layout type this menu creates, including
    /// the back-button type, which has no field.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComEnhanceBaseUnitLayout2.SetDataReferenceItem(data);
        ComEnhanceMaskUnitLayout2.SetDataReferenceItem(data);
        ComCommBtnBackUnitLayout2.SetDataReferenceItem(data);
        ComEnhanceTargetLeftUnitLayout2.SetDataReferenceItem(data);
        ComEnhanceTargetRightUnitLayout2.SetDataReferenceItem(data);
        ComDisp2DSelUnitEvoMtrlOrder.SetDataReferenceItem(data);
        ComCommDispStoneUnitLayout2.SetDataReferenceItem(data);
        ComCommDispFundsUnitLayout2.SetDataReferenceItem(data);
    }

    /// <summary>
    /// Only drops references: unlike StepExit, it does not call Release on the screen or
    /// EndReference on the reference item.
    /// </summary>
    public void ContChangeScene()
    {
        m_ComRefItemUnitLayout2 = null;

        m_PanelList = null;

        m_UnitL = null;
        m_UnitR = null;
        m_UnitMStone = null;
        m_UnitBStone = null;
        m_UnitFunds = null;
        m_UnitMask = null;
        m_UnitBase = null;

        m_Screen = null;
        m_TouchMgr = null;
    }

    /// <summary>
    /// Example: StepInit requests IDLE, so on the next call m_Step differs from m_StepReq. m_Step
    /// becomes IDLE, m_StepCnt is reset to -1 before Utility.AddCount, and StepIdle runs.
    /// </summary>
    public void ContMain()
    {
        if (m_Step != m_StepReq)
        {
            m_Step = m_StepReq;
            m_StepCnt = -1;
        }
        Utility.AddCount(ref m_StepCnt, 1);
        switch (m_Step)
        {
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

        // 画面系
        if (m_Screen != null)
        {
            // The counters are refreshed from ComUser every frame so they follow balance changes.
            // This needs InitStart to have run first, because m_Screen exists from the constructor
            // while these units are created only in StepInit.
            m_UnitFunds.SetNum(ComUser.MoneyRest, false);
            m_UnitMStone.SetNum(ComUser.MagStoneRest, false);
            m_UnitBStone.SetNum(ComUser.BlackStoneRest, false);
            m_Screen.Update(AppEnv.GetFrameSec(), false, false);
        }
    }

    public void ContDraw()
    {
        // 画面系
        if (m_Screen != null)
        {
            m_Screen.Draw(false);
        }
    }

    public void ContOnGUI()
    {
        // 画面系
        if (m_Screen != null)
        {
            m_Screen.OnGUI();
        }
    }

    /// <summary>
    /// Builds at once instead of waiting for ContMain; the Enable guard makes a second call while
    /// the menu is built do nothing.
    /// </summary>
    public void InitStart()
    {
        if (!Enable)
        {
            m_Step = eSTEP.INIT;
            m_StepReq = eSTEP.INIT;
            m_StepCnt = 0;
            StepInit();
        }
    }

    /// <summary>
    /// StepExit sets the step back to NONE and clears m_Screen, so later ContMain, ContDraw and
    /// ContOnGUI calls do nothing.
    /// </summary>
    public void SetFinish()
    {
        if (Enable)
        {
            m_Step = eSTEP.EXIT;
            m_StepReq = eSTEP.EXIT;
            m_StepCnt = 0;
            StepExit();
        }
    }
    //------

    /**
	 * @brief	初期化
	 * @param	なし
	 * @return	なし
	*/
    private void StepInit()
    {
        // Paired with EndReference in StepExit; it is called before any unit is created.
        DataReferenceCounter.StartReference(m_ComRefItemUnitLayout2.DataReferenceItem);

        // Touch stays off after StepInit; nothing in this class switches it on again, so the owner
        // sets TouchEnable when ready.
        m_Screen.SetTouchCheck(false);

        m_UnitBase = new ComEnhanceBaseUnitLayout2(true, m_Screen);
        m_UnitBase.CreateUnit(UNIT_BASE, -1, m_Layer, true, m_TouchMgr, CallbackMenuButton);
        if (m_UnitBase.Enable)
        {
            m_UnitBase.ResetDisp(ComEnhanceBaseUnitLayout2.eDispType.ENHANCE_EVO);
        }

        m_UnitMask = new ComEnhanceMaskUnitLayout2(true, m_Screen);
        // One layer above the base so the mask draws over it; its child units reuse
        // m_UnitMask.DrawLayer.
        m_UnitMask.CreateUnit(UNIT_MASK, -1, (Render2DManager.eLayer)((int)m_Layer + 1), true, m_TouchMgr, CallbackMenuButton);
        if (m_UnitMask.Enable)
        {
            // 戻るボタン
            ComCommBtnBackUnitLayout2 wkUnitBack = new ComCommBtnBackUnitLayout2(true, m_Screen);
            wkUnitBack.CreateUnit(UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
            if (wkUnitBack.Enable)
            {
                // Attaching to a named point on the mask ties the child to the mask, so
                // SetRootDisp on the mask also reaches it.
                wkUnitBack.AddToUnit(m_UnitMask, "atp_back");
            }

            // 獲得金
            m_UnitFunds = new ComCommDispFundsUnitLayout2(true, m_Screen);
            m_UnitFunds.CreateUnit(UNIT_FUNDS, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
            if (m_UnitFunds.Enable)
            {
                m_UnitFunds.SetPlusDisp(UnitLayout2.eDISP.INVISIBLE);
                m_UnitFunds.SetNum(0, false);
                m_UnitFunds.AddToUnit(m_UnitMask, "atp_mtrl");
            }

            // 獲得マグストーン
            m_UnitMStone = new ComCommDispStoneUnitLayout2(true, m_Screen);
            m_UnitMStone.CreateUnit(UNIT_STONE, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
            if (m_UnitMStone.Enable)
            {
                m_UnitMStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.STONE);
                m_UnitMStone.SetPlusDisp(UnitLayout2.eDISP.INVISIBLE);
                m_UnitMStone.SetNum(0, false);
                m_UnitMStone.AddToUnit(m_UnitMask, "atp_funds");
            }

            // 獲得ブラックストーン
            m_UnitBStone = new ComCommDispStoneUnitLayout2(true, m_Screen);
            m_UnitBStone.CreateUnit(UNIT_MTRL, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
            if (m_UnitBStone.Enable)
            {
                m_UnitBStone.SetIconType(ComCommDispStoneUnitLayout2.eIconType.BLACK);
                m_UnitBStone.SetPlusDisp(UnitLayout2.eDISP.INVISIBLE);
                m_UnitBStone.SetNum(0, false);
                m_UnitBStone.AddToUnit(m_UnitMask, "atp_stone");
            }

            // The left and right targets draw on the base layer and attach to m_UnitBase, not to
            // the mask.
            m_UnitL = new ComEnhanceTargetLeftUnitLayout2(true, m_Screen);
            m_UnitL.CreateUnit(UNIT_LEFT, -1, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
            if (m_UnitL.Enable)
            {
                m_UnitL.ResetDisp(ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_EVO);
                m_UnitL.AddToUnit(m_UnitBase, "atp_taret_left");
            }

            m_UnitR = new ComEnhanceTargetRightUnitLayout2(true, m_Screen);
            m_UnitR.CreateUnit(UNIT_RIGHT, -1, m_UnitBase.DrawLayer, true, m_TouchMgr, CallbackMenuButton);
            if (m_UnitR.Enable)
            {
                m_UnitR.ResetDisp(ComEnhanceTargetRightUnitLayout2.eDispType.ENHANCE_EVO);
                m_UnitR.AddToUnit(m_UnitBase, "atp_taret_right");
            }

            m_UnitMask.ResetDisp(ComEnhanceMaskUnitLayout2.eDispType.ENHANCE_EVO);
        }

        //------
        // コンテンツ登録
        m_PanelList = new ComDisp2DSelUnitEvoMtrlOrder[PANEL_MAX];
        // Panel ids come from UNIT_PANEL plus the index, for example "unit_panel0" through
        // "unit_panel4". Each panel draws on the right unit's layer and joins the "scr_list_r"
        // scroll list.
        for (int i = 0; i < PANEL_MAX; i++)
        {
            string wkId = UNIT_PANEL + i;
            m_PanelList[i] = new ComDisp2DSelUnitEvoMtrlOrder();
            m_PanelList[i].InitStart(wkId, i, m_UnitR.DrawLayer, true, m_TouchMgr, CallbackPanelButton);
            if (m_PanelList[i].Enable)
            {
                // The panel body starts hidden; SetTargetMaterial sets it to visible or greyed for
                // each panel it fills.
                m_PanelList[i].Unit.SetRefViewDisp("btn_unit_body", UnitLayout2.eDISP.INVISIBLE);
                m_Screen.CreateUnit(wkId, m_PanelList[i].Unit);
                m_Screen.AddScrollUnit("scr_list_r", wkId, false);
            }
        }
        // Sorted once after every panel is added so the list fits vertically; SetTargetMaterial
        // sorts again after filling.
        m_Screen.SortScrollUnit("scr_list_r", Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
        //------

        m_LayerMax = (Render2DManager.eLayer)((int)m_Layer + 1);

        m_Enable = true;
        // The switch to IDLE happens on the next ContMain; StepIdle does nothing, so the menu then
        // only reacts to callbacks and setters.
        m_StepReq = eSTEP.IDLE;
    }

    /**
	 * @brief	破棄
	 * @param	なし
	 * @return	なし
	*/
    private void StepExit()
    {
        if (m_Screen != null)
        {
            // Release is called before the field is cleared, so the per-frame methods skip screen
            // work from now on.
            m_Screen.Release();
            m_Screen = null;
        }

        m_PanelList = null;

        m_UnitL = null;
        m_UnitR = null;
        m_UnitMStone = null;
        m_UnitBStone = null;
        m_UnitFunds = null;
        m_UnitMask = null;

        m_Step = eSTEP.NONE;
        m_StepReq = eSTEP.NONE;
        m_StepCnt = -1;
        m_Enable = false;

        // Balances StartReference in StepInit and runs last, after the units are dropped.
        DataReferenceCounter.EndReference(m_ComRefItemUnitLayout2.DataReferenceItem);
    }

    /**
	 * @brief	通常時
	 * @param	なし
	 * @return	なし
	*/
    private void StepIdle()
    {
    }

    /// <summary>
    /// A unitNo of -2, the default, leaves m_SelectUnitNo unchanged; any value of -1 or more
    /// overwrites it. For example, SetButtonInfo(BACK) keeps the last panel number, while
    /// ResetButtonInfo writes -1.
    /// </summary>
    private void SetButtonInfo(eBUTTON id, int unitNo = -2)
    {
        m_SelectButtonId = id;
        if (unitNo >= -1) { m_SelectUnitNo = unitNo; }
    }

    public void ResetButtonInfo()
    {
        SetButtonInfo(eBUTTON.NONE, -1);
    }

    /// <summary>
    /// Finds the unit by its name key and changes one named button. Ids without a case, such as
    /// TARGET_MTR_INFO, change nothing.
    /// </summary>
    public void SetButtonDisp(eBUTTON id, int no, UnitLayout2.eDISP disp)
    {
        switch (id)
        {
            case eBUTTON.BACK:
                m_Screen.GetUnit(UNIT_BACK, true).SetButtonEventDisp("comm_btn_back", disp);
                break;
            case eBUTTON.DECIDE:
                m_Screen.GetUnit(UNIT_MASK, true).SetButtonEventDisp("btn_evo", disp);
                break;
            case eBUTTON.TARGET_WEP_SELECT:
                m_Screen.GetUnit(UNIT_LEFT, true).SetButtonEventDisp("btn_first_sel", disp);
                break;
            case eBUTTON.TARGET_WEP_CHANGE:
                m_Screen.GetUnit(UNIT_LEFT, true).SetButtonEventDisp("btn_dtl_change", disp);
                break;
            case eBUTTON.TARGET_WEP_INFO:
                m_Screen.GetUnit(UNIT_LEFT, true).SetButtonEventDisp("btn_dtl_info", disp);
                break;
            default:
                break;
        }
    }

    public void SetButtonDisp(eBUTTON id, UnitLayout2.eDISP disp)
    {
        SetButtonDisp(id, -1, disp);
    }

    //------
    // コールバック
    private void CallbackMenuButton(Layout2TouchInfo info)
    {
        // Touch goes off first so only one press is recorded; unrecognised ids also leave touch
        // off.
        TouchEnable = false;
        switch (info.ID)
        {
            case "comm_btn_back":
                SetButtonInfo(eBUTTON.BACK, -1);
                break;
            case "btn_evo":
                SetButtonInfo(eBUTTON.DECIDE, -1);
                break;
            case "btn_first_sel":
                SetButtonInfo(eBUTTON.TARGET_WEP_SELECT, -1);
                break;
            case "btn_dtl_change":
                SetButtonInfo(eBUTTON.TARGET_WEP_CHANGE, -1);
                break;
            case "btn_dtl_info":
                SetButtonInfo(eBUTTON.TARGET_WEP_INFO, -1);
                break;
            default:
                break;
        }
    }

    private void CallbackPanelButton(Layout2TouchInfo info)
    {
        // Taps on a panel body, or on anything other than "unit_info", turn touch back on at once.
        // Only "unit_info" records TARGET_MTR_INFO along with info.No as the panel number.
        TouchEnable = false;
        switch (info.ID)
        {
            case "unit_body":
                TouchEnable = true;
                break;
            case "unit_info":
                SetButtonInfo(eBUTTON.TARGET_MTR_INFO, info.No);
                break;
            default:
                TouchEnable = true;
                break;
        }
    }
    //------

    //------
    // 値設定
    public bool SetTargetWeapon(ComSortUnitData data)
    {
        // A null argument puts the left unit back to its empty evolution layout. The method
        // returns true in both branches.
        if (data != null)
        {
            m_UnitL.SetWeapon(ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_EVO);
            // Level-up values are all zero. Below, skills 0 to 2 are read, so each skill array
            // needs at least three entries, and newlines are removed from each description.
            m_UnitL.SetWeaponData(data.m_WepName, data.m_WepLvNow, data.m_WepCost, data.m_WepVtl, data.m_WepAtk, data.m_WepDef, data.m_WepRec, data.m_WepRankNow, 0);
            m_UnitL.SetLevelupData(0, 0, 0, 0, 0, 0);
            m_UnitL.SetWepKind((ComEnhanceTargetLeftUnitLayout2.eWepKindId)data.m_WepKind);
            m_UnitL.SetWepRarity(data.m_WepRare);
            m_UnitL.SetSkillData(ComEnhanceTargetLeftUnitLayout2.eSkillId.ORIGINAL, data.m_SkillName[0], data.m_SkillLevel[0], 0, data.m_SkillImgNo[0], data.m_SkillDesc[0].Replace("\n", string.Empty), ComUser.SkillLevelUpCampaignProb);
            m_UnitL.SetSkillData(ComEnhanceTargetLeftUnitLayout2.eSkillId.FREE1, data.m_SkillName[1], data.m_SkillLevel[1], 0, data.m_SkillImgNo[1], data.m_SkillDesc[1].Replace("\n", string.Empty), ComUser.SkillLevelUpCampaignProb);
            m_UnitL.SetSkillData(ComEnhanceTargetLeftUnitLayout2.eSkillId.FREE2, data.m_SkillName[2], data.m_SkillLevel[2], 0, data.m_SkillImgNo[2], data.m_SkillDesc[2].Replace("\n", string.Empty), ComUser.SkillLevelUpCampaignProb);
            m_UnitL.SetExpBar(data.m_WepExpPer);
        }
        else
        {
            m_UnitL.ResetDisp(ComEnhanceTargetLeftUnitLayout2.eDispType.ENHANCE_EVO);
        }
        return true;
    }

    public void SetTargetAegis(UvData_And_Texture uvData, bool must)
    {
        m_UnitL.SetAegisImage(uvData, must);
    }

    public void SetTargetExpBar(float per, bool fg)
    {
        // Example: per 2.3 with fg set becomes 2.3 - 2 = 0.3. A per of exactly 1.0 is not above 1
        // and stays full, and without fg the value is passed unchanged.
        if (fg && per > 1.0f) { per -= (int)per; }  // 複数Lv上がったときは1周分をカット
        m_UnitL.SetExpBar(per);
    }

    public void SetTargetMaterial(ComSortUnitData[] list, int count)
    {
        // One scratch object is refilled for every panel in the loop below.
        ComSortUnitData wkData = new ComSortUnitData();
        for (int i = 0; i < m_PanelList.Length; i++)
        {
            // Hiding every panel first clears panels left over from an earlier call that this list
            // no longer fills.
            m_PanelList[i].SetDisp(UnitLayout2.eDISP.INVISIBLE);
        }
        int num = 0;
        if (list != null)
        {
            for (int i = 0; i < list.Length; i++)
            {
                // Null entries and NONE entries are skipped, and the panel index stays equal to
                // the list index, so gaps leave hidden panels in the scroll list.
                if (list[i] != null && list[i].DataType != ComSortData.eDataType.NONE)
                {
                    wkData.SetData(list[i]);
                    wkData.ListNo = i;
                    m_PanelList[i].SetData(wkData, false, true, 0);
                    m_PanelList[i].SetOwnerItemId((int)wkData.DataId, wkData.m_ItemNum, list[i].m_EvoItemUse);
                    m_PanelList[i].SetDisp(UnitLayout2.eDISP.VISIBLE);
                    // A material is shown normally when owned count is at least the amount needed;
                    // owning 2 of a required 3 shows it greyed.
                    if (wkData.m_ItemNum >= list[i].m_EvoItemUse) { m_PanelList[i].SetPanelBodyDisp(UnitLayout2.eDISP.VISIBLE); }
                    else { m_PanelList[i].SetPanelBodyDisp(UnitLayout2.eDISP.GLAYOUT); }
                    num++;
                }
            }
        }

        // The evolve button is usable as soon as any material panel is shown, even a greyed one;
        // the list is sorted again only in that case.
        if (num > 0)
        {
            m_UnitMask.SetRefViewDisp("btn_evo", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            m_Screen.SortScrollUnit("scr_list_r", Disp2DScreen2.eScrollSortType.SORT_FIT_V, true);
        }
        else
        {
            m_UnitMask.SetRefViewDisp("btn_evo", nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
        }
    }

    public void SetRootDisp(UnitLayout2.eDISP disp)
    {
        // Setting the root display of the base and the mask also covers the units attached to
        // them.
        m_UnitBase.SetRootViewDisp(disp);
        m_UnitMask.SetRootViewDisp(disp);
    }
    //------
}
