/*
 * Shows one sorted weapon or item entry as a list panel built from three layout units: a base
 * panel with a face image unit and an item image unit attached to it. InitStart builds the units
 * and routes every button touch through CallbackPanelButton, which turns raw touches into panel
 * events (body, info, add, subtract) and forwards them to the stored callback. SetData sets up
 * touch behaviour by data type and then calls SetInfoMode, whose per-mode routine fills the
 * display and returns a lock flag stored in SelectNowLockFg. Update runs each frame; it resets
 * hold-repeat acceleration, redraws when UpdateFg is set and drives the selection mark. SetFinish
 * deletes the attached units before the base one.
 */
using System;
using nsComDisp2DScreen;

public class ComDisp2DSelUnitPanel : ComDisp2DSelUnitPanelBase
{
    /// <summary>
    /// Mode numbers that SetInfoMode compares against infoMode for weapon data; any other value for
    /// a weapon falls through to the plain display with the lock cleared.
    /// </summary>
    public static int INFO_MODE_BASE     = 0;
    public static int INFO_MODE_SKILL    = 1;
    public static int INFO_MODE_EVO      = 2;
    public static int INFO_MODE_ORG_SKILL= 3;

    /// <summary>
    /// Main panel unit; its CreateUnit result becomes m_Unit, and the face and item units are
    /// attached to its weapon and item slots.
    /// </summary>
    private ComSelListWepPanel1UnitLayout2 m_UnitBase = null;
    private ComSelListImageFacePanelUnitLayout2 m_UnitFace = null;
    private ComSelListImageItemPanelUnitLayout2 m_UnitItem = null;
    /// <summary>
    /// Typed view of the data passed to SetData; set to null when that data isn't a
    /// ComSortUnitData, and read by Update, SetInfoMode and every SetInfoMode* routine.
    /// </summary>
    private ComSortUnitData m_UnitData = null;

    /// <summary>
    /// Hold callbacks counted since the last repeat fired; a repeat event fires once it reaches
    /// REPEAT_FRAME_LIST[m_RepeatFrameIdx], and taps and the info button set it back to 0.
    /// </summary>
    private int m_SelectCount = 0;
    /// <summary>
    /// Set by each hold callback and consumed by Update, so Update can tell whether any hold
    /// arrived since its previous run.
    /// </summary>
    private bool m_RepeatInputFg = false;
    /// <summary>
    /// Current index into REPEAT_FRAME_LIST; it only grows during a hold and stops at the last
    /// element, so indexing can't overflow.
    /// </summary>
    private int m_RepeatFrameIdx = 0;
    /// <summary>
    /// Repeat events fired at the current interval; when it passes 10 the interval index advances
    /// and this count restarts at 0.
    /// </summary>
    private int m_RepeatFrameDelay = 0;
    /// <summary>
    /// Callbacks needed per repeat event, stepping down as a hold goes on. Trace: the first 11
    /// repeats need 3 callbacks each, the next 11 need 2 each, and all later ones need 1. The
    /// counters are shared by the body, add and subtract buttons.
    /// </summary>
    private static int[] REPEAT_FRAME_LIST = { 3, 2, 1 };
    /// <summary>
    /// Static, so every panel instance shares it; it is passed by ref to SetSkillWakuSyncSprite in
    /// Reset and Update, and SetFinish on any instance sets it to null.
    /// </summary>
    private static SpriteAnime m_RefRootSprite = null;

    /// <summary>
    /// When false, Update always clears the selection mark, whatever SelectState is.
    /// </summary>
    public bool SelectStateDispFg{
        get{ return m_SelectStateDispFg;}
        set{ m_SelectStateDispFg = value;}
    }
    private bool m_SelectStateDispFg = true;

    /// <summary>
    /// Gives the same reference item to all three layout unit types with one call; it is static and
    /// does not touch any instance.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data){
        ComSelListWepPanel1UnitLayout2.SetDataReferenceItem(data);
        ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
        ComSelListImageItemPanelUnitLayout2.SetDataReferenceItem(data);
    }

    public ComDisp2DSelUnitPanel() : base(17, 0)
    {
    }

    /// <summary>
    /// Receives touches from all three units. It maps button IDs to panel event IDs, keeping
    /// info.No and info.ButtonView. Hold-state touches (registered for item data in SetData) pass
    /// through the repeat counters. An event reaches m_Callback only when one was built.
    /// </summary>
    protected override void CallbackPanelButton(Layout2TouchInfo info)
    {
        Layout2TouchInfo evInfo = null;

        switch(info.ID){
        // ボディ選択.
        case "btn_unit_body":
            // For item data a body press acts like the add button; for every other data type it
            // emits a plain body event on any touch state it receives.
            if( m_Data.DataType == ComSortData.eDataType.ITEM ){
                // A release adds once. The event is emitted even at the limit, but the sound plays
                // only when adding isn't locked and SelectNum is still below GetNum().
                if( info.EventState == ViewBase2.eTouchState.TOUCH_UP ){
                    evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_ADD, info.No, info.ButtonView, null);
                    if( (m_UnitData.SelectAddLockFg == false)&&(m_UnitData.SelectNum < m_UnitData.GetNum()) ){
                        info.PlayEventSe(ComSound.eSeList.TAB);
                    }
                    m_SelectCount = 0;
                }else{
                    // Any non-release state counts as a hold tick. Marking input here keeps Update
                    // from resetting the acceleration during this frame.
                    m_RepeatInputFg = true;
                    m_SelectCount++;
                    if( m_SelectCount >= REPEAT_FRAME_LIST[m_RepeatFrameIdx] ){
                        evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_ADD, info.No, info.ButtonView, null);
                        if( (m_UnitData.SelectAddLockFg == false)&&(m_UnitData.SelectNum < m_UnitData.GetNum()) ){
                            info.PlayEventSe(ComSound.eSeList.TAB);
                        }
                        // Only the body button also calls PlayEventSe with the TOUCH_UP state on
                        // each repeat; the count buttons don't.
                        info.PlayEventSe(ViewBase2.eTouchState.TOUCH_UP);
                        m_SelectCount = 0;
                        m_RepeatFrameDelay++;
                        // Both conditions are needed: the delay must pass 10 repeats, and a next
                        // interval must exist so the index stays within REPEAT_FRAME_LIST.
                        if( (m_RepeatFrameDelay > 10)&&(REPEAT_FRAME_LIST.Length > (m_RepeatFrameIdx + 1)) ){
                            m_RepeatFrameIdx++;
                            m_RepeatFrameDelay = 0;
                        }
                    }
                }
            }else{
                evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_BODY, info.No, info.ButtonView, null);
            }
            break;
        // Emits the info event on any touch state and clears the hold count, so a later hold
        // starts counting from zero.
        case "btn_unit_info":
            evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_INFO, info.No, info.ButtonView, null);
            m_SelectCount = 0;
            break;
        // Same tap and repeat logic as the item body press, but with the CHANGE sound and no extra
        // TOUCH_UP sound call.
        case "btn_count_add":
            if( info.EventState == ViewBase2.eTouchState.TOUCH_UP ){
                evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_ADD, info.No, info.ButtonView, null);
                if( (m_UnitData.SelectAddLockFg == false)&&(m_UnitData.SelectNum < m_UnitData.GetNum()) ){
                    info.PlayEventSe(ComSound.eSeList.CHANGE);
                }
                m_SelectCount = 0;
            }else{
                m_RepeatInputFg = true;
                m_SelectCount++;
                if( m_SelectCount >= REPEAT_FRAME_LIST[m_RepeatFrameIdx] ){
                    evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_ADD, info.No, info.ButtonView, null);
                    if( (m_UnitData.SelectAddLockFg == false)&&(m_UnitData.SelectNum < m_UnitData.GetNum()) ){
                        info.PlayEventSe(ComSound.eSeList.CHANGE);
                    }
                    m_SelectCount = 0;
                    m_RepeatFrameDelay++;
                    if( (m_RepeatFrameDelay > 10)&&(REPEAT_FRAME_LIST.Length > (m_RepeatFrameIdx + 1)) ){
                        m_RepeatFrameIdx++;
                        m_RepeatFrameDelay = 0;
                    }
                }
            }
            break;
        // Subtract uses the same repeat scheme. Its sound depends only on the entry having a
        // SelectState other than NONE, not on the add lock or the count limits.
        case "btn_count_sub":
            if( info.EventState == ViewBase2.eTouchState.TOUCH_UP ){
                evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_SUB, info.No, info.ButtonView, null);
                if( (int)m_Data.SelectState != (int)ComSortData.eSelectState.NONE ){
                    info.PlayEventSe(ComSound.eSeList.CHANGE);
                }
                m_SelectCount = 0;
            }else{
                m_RepeatInputFg = true;
                m_SelectCount++;
                if( m_SelectCount >= REPEAT_FRAME_LIST[m_RepeatFrameIdx] ){
                    evInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_SUB, info.No, info.ButtonView, null);
                    if( (int)m_Data.SelectState != (int)ComSortData.eSelectState.NONE ){
                        info.PlayEventSe(ComSound.eSeList.CHANGE);
                    }
                    m_SelectCount = 0;
                    m_RepeatFrameDelay++;
                    if( (m_RepeatFrameDelay > 10)&&(REPEAT_FRAME_LIST.Length > (m_RepeatFrameIdx + 1)) ){
                        m_RepeatFrameIdx++;
                        m_RepeatFrameDelay = 0;
                    }
                }
            }
            break;
        default:
            break;
        }
        // evInfo stays null for unknown button IDs and for hold ticks below the threshold, so
        // nothing is forwarded then; m_Callback is null until InitStart sets it.
        if( (m_Callback != null)&&(evInfo != null) ){
            m_Callback(evInfo);
        }
    }

    /// <summary>
    /// The face and item units are created only when the base unit came up enabled, and each is
    /// attached only if its own creation enabled it. All three register CallbackPanelButton, so the
    /// caller's callback is reached only through that routing.
    /// </summary>
    public override UnitLayout2 InitStart(string unitId, int no, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback callback)
    {
        m_UnitBase = new ComSelListWepPanel1UnitLayout2(true);
        m_Unit = m_UnitBase.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton );
        if( m_UnitBase.Enable == true ){
            m_UnitFace = new ComSelListImageFacePanelUnitLayout2(true);
            m_UnitFace.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton );
            if( m_UnitFace.Enable == true ){
                m_UnitBase.AddUnitToPanelWeapon(m_UnitFace);
            }

            m_UnitItem = new ComSelListImageItemPanelUnitLayout2(true);
            m_UnitItem.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton );
            if( m_UnitItem.Enable == true ){
                m_UnitBase.AddUnitToPanelItem(m_UnitItem);
            }
        }
        
        m_Callback = callback;
        m_Enable = true;
        return m_Unit;
    }

    /// <summary>
    /// Deletes the item and face units before the base they were attached to. Each field is set to
    /// null after deletion, so a second call skips the deletes.
    /// </summary>
    public override void SetFinish()
    {
        if(m_UnitItem != null){
            m_UnitItem.DeleteUnit();
            m_UnitItem = null;
        }

        if(m_UnitFace != null){
            m_UnitFace.DeleteUnit();
            m_UnitFace = null;
        }

        if(m_UnitBase != null){
            m_UnitBase.DeleteUnit();
            m_UnitBase = null;
        }
        m_UnitData = null;

        // This clears the static sprite for every instance, not only this one.
        m_RefRootSprite = null;

        base.SetFinish();
    }

    /// <summary>
    /// dispOnlyFg is ignored; base.Reset always gets false after the shared sprite is synced.
    /// </summary>
    public override void Reset(bool dispOnlyFg = false)
    {
        m_UnitBase.SetSkillWakuSyncSprite(ref m_RefRootSprite);
        base.Reset(false);
    }

    /// <summary>
    /// If any hold callback arrived since the last run, only the flag is cleared and the
    /// acceleration is kept. Otherwise the interval index and delay go back to 0, so the next hold
    /// starts at 3 callbacks per repeat.
    /// </summary>
    public override void Update()
    {
        if(m_RepeatInputFg == true){
            m_RepeatInputFg = false;
        }else{
            m_RepeatFrameIdx = 0;
            m_RepeatFrameDelay = 0;
        }

        m_UnitBase.SetSkillWakuSyncSprite(ref m_RefRootSprite);

        // UpdateFg requests a redraw in the current display mode m_DispModeNo; it is cleared first
        // so the redraw runs once per request.
        if( m_Data.UpdateFg == true ){
            m_Data.UpdateFg = false;
            SetInfoMode(m_DispModeNo);
        }

        if( m_SelectStateDispFg == true ){
            // Reads m_UnitData, so SetData must have received a ComSortUnitData before this runs.
            // SELECT and SEL_1 through SEL_10 all show the same SET_SELECT mark; any other state
            // clears it.
            switch( m_UnitData.SelectState ){
            case ComSortData.eSelectState.SELECT:
                m_UnitBase.SetSelectMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_SELECT);
                break;
            case ComSortData.eSelectState.SEL_1:
            case ComSortData.eSelectState.SEL_2:
            case ComSortData.eSelectState.SEL_3:
            case ComSortData.eSelectState.SEL_4:
            case ComSortData.eSelectState.SEL_5:
            case ComSortData.eSelectState.SEL_6:
            case ComSortData.eSelectState.SEL_7:
            case ComSortData.eSelectState.SEL_8:
            case ComSortData.eSelectState.SEL_9:
            case ComSortData.eSelectState.SEL_10:
                m_UnitBase.SetSelectMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_SELECT);
                break;
            default:
                m_UnitBase.SetSelectMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);
                break;
            }
        }else{
            m_UnitBase.SetSelectMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);
        }
    }

    /// <summary>
    /// Casts the raw number directly to eSelectMarkId, so the caller must pass a value of that
    /// enum.
    /// </summary>
    public override void SetSelectMark(int no)
    {
        m_UnitBase.SetSelectMark( (ComSelListWepPanel1UnitLayout2.eSelectMarkId)(no) );
    }

    /// <summary>
    /// Sets up touch events for the data type, shows or hides the body and info buttons, stores the
    /// data in the base, numbers the buttons and draws the chosen mode.
    /// </summary>
    public override void SetData(ComSortData data, bool btnBodyFg, bool btnInfoFg, int infoMode = 0)
    {
        // m_UnitData is replaced before either early return, so a data object of the wrong type
        // leaves it null.
        m_UnitData = data as ComSortUnitData;
        if( m_UnitData == null ){
            return;
        }

        if(Enable == false) {
            return;
        }

        // Item entries take long holds: LONG_TOUCH is routed to CallbackPanelButton for repeat
        // adds and subtracts, and LONG_TOUCH_UP is turned off. The TOUCH_UP sound is given -1,
        // while CallbackPanelButton plays its own sounds under the lock and count checks.
        if(m_UnitData.DataType == ComSortData.eDataType.ITEM){
            Layout2TouchInfo evInfo = null;

            evInfo = m_UnitBase.UnitLayout.GetButtonEvent("btn_unit_body");
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH_UP, false);
            evInfo.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, -1);
            evInfo.SetEventCallback(ViewBase2.eTouchState.LONG_TOUCH, CallbackPanelButton, true, -1);

            evInfo = m_UnitBase.UnitLayout.GetButtonEvent("btn_count_add");
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH_UP, false);
            evInfo.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, -1);
            evInfo.SetEventCallback(ViewBase2.eTouchState.LONG_TOUCH, CallbackPanelButton, true, -1);

            evInfo = m_UnitBase.UnitLayout.GetButtonEvent("btn_count_sub");
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH_UP, false);
            evInfo.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, -1);
            evInfo.SetEventCallback(ViewBase2.eTouchState.LONG_TOUCH, CallbackPanelButton, true, -1);
        }else{
            Layout2TouchInfo evInfo = null;

            evInfo = m_UnitBase.UnitLayout.GetButtonEvent("btn_unit_body");
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH, false);
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH_UP, true);
            evInfo.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, (int)ComSound.eSeList.YES);

            evInfo = m_UnitBase.UnitLayout.GetButtonEvent("btn_count_add");
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH, false);
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH_UP, true);
            evInfo.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, (int)ComSound.eSeList.CHANGE);

            evInfo = m_UnitBase.UnitLayout.GetButtonEvent("btn_count_sub");
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH, false);
            evInfo.SetEventEnable(ViewBase2.eTouchState.LONG_TOUCH_UP, true);
            evInfo.SetEventSe(ViewBase2.eTouchState.TOUCH_UP, (int)ComSound.eSeList.CHANGE);
        }

        if(btnBodyFg == true) {
            m_UnitBase.SetRefViewDisp("btn_unit_body", UnitLayout2.eDISP.VISIBLE);
        }
        else {
            m_UnitBase.SetRefViewDisp("btn_unit_body", UnitLayout2.eDISP.INVISIBLE);
        }

        if( btnInfoFg == true ) {
            m_UnitBase.SetRefViewDisp("btn_unit_info", UnitLayout2.eDISP.VISIBLE);
        }else{
            m_UnitBase.SetRefViewDisp("btn_unit_info", UnitLayout2.eDISP.INVISIBLE);
        }

        // base.SetData runs before SetInfoMode because the mode routines read m_Data. Setting
        // every button's event number to ListNo lets info.No in callbacks identify the list row.
        base.SetData(data, btnBodyFg, btnInfoFg, infoMode);
        m_Unit.SetButtonEventNoToAll(data.ListNo);
        SetInfoMode(infoMode);
    }

    /// <summary>
    /// Calls base.SetInfoMode first, then picks the display routine by data type and mode; each
    /// routine's return value becomes SelectNowLockFg.
    /// </summary>
    public override void SetInfoMode(int infoMode)
    {
        bool filterListHide = false;

        base.SetInfoMode(infoMode);

        if(m_UnitData.DataType == ComSortData.eDataType.WEAPON){
            if(infoMode == INFO_MODE_BASE){
                m_Data.SelectNowLockFg = SetInfoModeWepBase();
            }else if(infoMode == INFO_MODE_SKILL){
                m_Data.SelectNowLockFg = SetInfoModeWepSkill();
            }else if(infoMode == INFO_MODE_ORG_SKILL){
                m_Data.SelectNowLockFg = SetInfoModeWepOrgSkill();
            }else if(infoMode == INFO_MODE_EVO){
                m_Data.SelectNowLockFg = SetInfoModeWepEvo();
            }else{
                filterListHide = true;
            }
        }else if(m_UnitData.DataType == ComSortData.eDataType.ITEM){
            m_Data.SelectNowLockFg = SetInfoModeItemBase();
        }else{
            filterListHide = true;
        }

        // Fallback for unknown weapon modes and other data types: a plain display using
        // SelectLockFg and rarity only, with SelectNowLockFg forced to false.
        if(filterListHide == true){
            m_UnitBase.ResetDisp(ComSelListWepPanel1UnitLayout2.eDispType.NONE, m_UnitData.SelectLockFg);
            m_UnitBase.SetRarity(m_UnitData.m_WepRare);
            m_Data.SelectNowLockFg = false;
        }
    }

    /// <summary>
    /// Starts from SelectLockFg and only ever sets the lock, never clears it, as each active filter
    /// finds a matching weapon state. It then fills the base weapon layout and returns the final
    /// lock.
    /// </summary>
    private bool SetInfoModeWepBase()
    {
        bool forceLockFg = m_UnitData.SelectLockFg;
        bool animeOnFg = false;

        // ユニット情報の在庫チェック.
        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrg == true)){
            // Example: with m_FilterOrg on, a weapon in the main or sub formation is locked; with
            // the filter off, neither state locks it.
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrgSub == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterTravel == true)&&(m_UnitData.m_WepTravel == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterLock == true)&&(m_UnitData.m_WepLock == true)){
            forceLockFg = true;
        }
        
        if(m_UnitData.m_FilterEvo == true){
            // Evolution state 0 locks the entry and hides both marks, 1 shows only the second
            // mark, and 2 shows both. Any other value leaves the marks as they were.
            if(m_UnitData.GetEvoState() == 0){
                // 進化不可能な武器をフィルターOFF.
                m_UnitBase.SetEvoMark(false, false);
                forceLockFg = true;
            }else if(m_UnitData.GetEvoState() == 1){
                // 進化可能.
                m_UnitBase.SetEvoMark(false, true);
            }else if(m_UnitData.GetEvoState() == 2){
                // 進化完了.
                m_UnitBase.SetEvoMark(true, true);
            }
        }else{
            m_UnitBase.SetEvoMark(false, false);
        }

        // Locks and flags the animation when this weapon's PassSkill1_1 equals any of the filter
        // weapon's three PassSkill*_1 values; one match is enough.
        if((m_UnitData.m_FilterSkillMatch == true)&&(m_UnitData.m_FilterData != null)){
            int wepPass1 = m_UnitData.DataOwwnerWeapon.PassSkill1_1;
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill1_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill2_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill3_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
        }

        if( m_UnitData.IsFilterWepLvMax() == true ){
            forceLockFg = true;
        }

        // フィルター比較武器とのスキル・系統チェック.
        if( m_UnitData.m_FilterData != null ){
            // sameSkillFg needs a filter slot with level above 0, below its maximum, and the same
            // ID as this weapon's first skill. m_SkillLevel and m_SkillLevelMax must be at least
            // as long as m_SkillId.
            int orgSkillId = m_UnitData.m_SkillId[0];
            bool filterLvMaxFg = m_UnitData.m_FilterData.IsWepLvMax(m_UnitData.m_FilterData.m_WepNextLv);
            bool sameSkillFg = false;
            bool sameGroupFg = false;
            for(int i = 0;i < m_UnitData.m_FilterData.m_SkillId.Length;i++) {
                if((m_UnitData.m_FilterData.m_SkillLevel[i] > 0)&&(m_UnitData.m_FilterData.m_SkillLevelMax[i] > m_UnitData.m_FilterData.m_SkillLevel[i])&&
                (m_UnitData.m_FilterData.m_SkillId[i] == orgSkillId)) {
                    sameSkillFg = true;
                    animeOnFg = true;
                    break;
                }
            }
            // sameGroupFg is set only when the groups match and the filter weapon's rank isn't at
            // its maximum.
            if( m_UnitData.m_FilterData.m_WepGroupId == m_UnitData.m_WepGroupId ){
                sameGroupFg = (m_UnitData.m_FilterData.IsWepRankMax(true) == false);
            }
            // Example: filter weapon at max level, no usable skill match, a different group, this
            // entry unselected and the same-skill filter on gives a lock. A selected entry is
            // never locked by this rule.
            if( (filterLvMaxFg == true)&&(sameSkillFg == false)&&(sameGroupFg == false)&&
                ((int)m_Data.SelectState == (int)ComSortData.eSelectState.NONE) ){
                if( (m_UnitData.m_FilterSameSkill == true)||(m_UnitData.m_FilterSameWepGroup == true) ){
                    forceLockFg = true;
                }
            }
        }

        // The highlight is suppressed whenever this flag is off, even when a skill match set it.
        if( m_UnitData.m_OrgSkillSelDispFg == false ){
            animeOnFg = false;
        }

        // ResetDisp receives the final lock before the weapon, soldier and skill fields are
        // filled.
        m_UnitBase.ResetDisp(ComSelListWepPanel1UnitLayout2.eDispType.WEAPON, forceLockFg);
        SetWeaponData(m_UnitData.m_WepName, m_UnitData.m_WepLvNow, m_UnitData.m_WepImgNo, m_UnitData.m_WepRare, m_UnitData.m_WepKind, m_UnitData.m_WepVtl, m_UnitData.m_WepAtk, m_UnitData.m_WepDef, m_UnitData.m_WepCost, m_UnitData.m_WepRankNow, m_UnitData.m_WepLock, UnitLayout2.eDISP.VISIBLE);
        SetSoldierData(m_UnitData.m_SoldierName, m_UnitData.m_SoldierLevel, m_UnitData.m_SoldierNo, UnitLayout2.eDISP.VISIBLE);
        SetOrgSkill(m_UnitData.m_SkillName[0], m_UnitData.m_SkillLevel[0], m_UnitData.m_SkillImgNo[0]);
        SetOrgSkillAnime(animeOnFg);
        // Only one state mark is shown, in priority order travel, then formation, then sub
        // formation.
        if(m_UnitData.m_WepTravel == true) {
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_TRAVEL);
        }else if(m_UnitData.m_WepOrg == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG);
        }else if(m_UnitData.m_WepOrgSub == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG_SUB);
        }else{
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);
        }

        return forceLockFg;
    }

    /// <summary>
    /// Applies the same lock and highlight checks as SetInfoModeWepBase, but uses the WEAPON_SKILL
    /// layout and also fills the two new-skill slots, so the skill arrays need indices 0 to 2.
    /// </summary>
    private bool SetInfoModeWepSkill()
    {
        bool forceLockFg = m_UnitData.SelectLockFg;
        bool animeOnFg = false;
        // ユニット情報の在庫チェック.
        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrg == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrgSub == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterTravel == true)&&(m_UnitData.m_WepTravel == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterLock == true)&&(m_UnitData.m_WepLock == true)){
            forceLockFg = true;
        }
        
        if(m_UnitData.m_FilterEvo == true){
            if(m_UnitData.GetEvoState() == 0){
                // 進化不可能な武器をフィルターOFF.
                m_UnitBase.SetEvoMark(false, false);
                forceLockFg = true;
            }else if(m_UnitData.GetEvoState() == 1){
                // 進化可能.
                m_UnitBase.SetEvoMark(false, true);
            }else if(m_UnitData.GetEvoState() == 2){
                // 進化完了.
                m_UnitBase.SetEvoMark(true, true);
            }
        }else{
            m_UnitBase.SetEvoMark(false, false);
        }

        if((m_UnitData.m_FilterSkillMatch == true)&&(m_UnitData.m_FilterData != null)){
            int wepPass1 = m_UnitData.DataOwwnerWeapon.PassSkill1_1;
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill1_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill2_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill3_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
        }

        if( m_UnitData.IsFilterWepLvMax() == true ){
            forceLockFg = true;
        }

        // フィルター比較武器とのスキル・系統チェック.
        if( m_UnitData.m_FilterData != null ){
            int orgSkillId = m_UnitData.m_SkillId[0];
            bool filterLvMaxFg = m_UnitData.m_FilterData.IsWepLvMax(m_UnitData.m_FilterData.m_WepNextLv);
            bool sameSkillFg = false;
            bool sameGroupFg = false;
            for(int i = 0;i < m_UnitData.m_FilterData.m_SkillId.Length;i++) {
                if((m_UnitData.m_FilterData.m_SkillLevel[i] > 0)&&(m_UnitData.m_FilterData.m_SkillLevelMax[i] > m_UnitData.m_FilterData.m_SkillLevel[i])&&
                (m_UnitData.m_FilterData.m_SkillId[i] == orgSkillId)) {
                    sameSkillFg = true;
                    animeOnFg = true;
                    break;
                }
            }
            if( m_UnitData.m_FilterData.m_WepGroupId == m_UnitData.m_WepGroupId ){
                sameGroupFg = (m_UnitData.m_FilterData.IsWepRankMax(true) == false);
            }
            if( (filterLvMaxFg == true)&&(sameSkillFg == false)&&(sameGroupFg == false)&&
                ((int)m_Data.SelectState == (int)ComSortData.eSelectState.NONE) ){
                if( (m_UnitData.m_FilterSameSkill == true)||(m_UnitData.m_FilterSameWepGroup == true) ){
                    forceLockFg = true;
                }
            }
        }

        if( m_UnitData.m_OrgSkillSelDispFg == false ){
            animeOnFg = false;
        }

        m_UnitBase.ResetDisp(ComSelListWepPanel1UnitLayout2.eDispType.WEAPON_SKILL, forceLockFg);
        SetWeaponData(m_UnitData.m_WepName, m_UnitData.m_WepLvNow, m_UnitData.m_WepImgNo, m_UnitData.m_WepRare, m_UnitData.m_WepKind, m_UnitData.m_WepVtl, m_UnitData.m_WepAtk, m_UnitData.m_WepDef, m_UnitData.m_WepCost, m_UnitData.m_WepRankNow, m_UnitData.m_WepLock, UnitLayout2.eDISP.VISIBLE);
        SetSoldierData(m_UnitData.m_SoldierName, m_UnitData.m_SoldierLevel, m_UnitData.m_SoldierNo, UnitLayout2.eDISP.VISIBLE);
        SetOrgSkill(m_UnitData.m_SkillName[0], m_UnitData.m_SkillLevel[0], m_UnitData.m_SkillImgNo[0]);
        SetNewSkill1(m_UnitData.m_SkillName[1], m_UnitData.m_SkillLevel[1], m_UnitData.m_SkillImgNo[1]);
        SetNewSkill2(m_UnitData.m_SkillName[2], m_UnitData.m_SkillLevel[2], m_UnitData.m_SkillImgNo[2]);
        SetOrgSkillAnime(animeOnFg);
        if(m_UnitData.m_WepTravel == true) {
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_TRAVEL);
        }else if(m_UnitData.m_WepOrg == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG);
        }else if(m_UnitData.m_WepOrgSub == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG_SUB);
        }else{
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);
        }

        return forceLockFg;
    }

    /// <summary>
    /// Same checks as SetInfoModeWepBase in the WEAPON_SKILL layout. It fills only the first skill,
    /// and its description goes into text slots 1 and 2 through SetOrgSkill.
    /// </summary>
    private bool SetInfoModeWepOrgSkill()
    {
        bool forceLockFg = m_UnitData.SelectLockFg;
        bool animeOnFg = false;
        // ユニット情報の在庫チェック.
        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrg == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrgSub == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterTravel == true)&&(m_UnitData.m_WepTravel == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterLock == true)&&(m_UnitData.m_WepLock == true)){
            forceLockFg = true;
        }
        
        if(m_UnitData.m_FilterEvo == true){
            if(m_UnitData.GetEvoState() == 0){
                // 進化不可能な武器をフィルターOFF.
                m_UnitBase.SetEvoMark(false, false);
                forceLockFg = true;
            }else if(m_UnitData.GetEvoState() == 1){
                // 進化可能.
                m_UnitBase.SetEvoMark(false, true);
            }else if(m_UnitData.GetEvoState() == 2){
                // 進化完了.
                m_UnitBase.SetEvoMark(true, true);
            }
        }else{
            m_UnitBase.SetEvoMark(false, false);
        }

        if((m_UnitData.m_FilterSkillMatch == true)&&(m_UnitData.m_FilterData != null)){
            int wepPass1 = m_UnitData.DataOwwnerWeapon.PassSkill1_1;
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill1_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill2_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill3_1 ){
                forceLockFg = true;
                animeOnFg = true;
            }
        }

        if( m_UnitData.IsFilterWepLvMax() == true ){
            forceLockFg = true;
        }

        // フィルター比較武器とのスキル・系統チェック.
        if( m_UnitData.m_FilterData != null ){
            int orgSkillId = m_UnitData.m_SkillId[0];
            bool filterLvMaxFg = m_UnitData.m_FilterData.IsWepLvMax(m_UnitData.m_FilterData.m_WepNextLv);
            bool sameSkillFg = false;
            bool sameGroupFg = false;
            for(int i = 0;i < m_UnitData.m_FilterData.m_SkillId.Length;i++) {
                if((m_UnitData.m_FilterData.m_SkillLevel[i] > 0)&&(m_UnitData.m_FilterData.m_SkillLevelMax[i] > m_UnitData.m_FilterData.m_SkillLevel[i])&&
                (m_UnitData.m_FilterData.m_SkillId[i] == orgSkillId)) {
                    sameSkillFg = true;
                    animeOnFg = true;
                    break;
                }
            }
            if( m_UnitData.m_FilterData.m_WepGroupId == m_UnitData.m_WepGroupId ){
                sameGroupFg = (m_UnitData.m_FilterData.IsWepRankMax(true) == false);
            }
            if( (filterLvMaxFg == true)&&(sameSkillFg == false)&&(sameGroupFg == false)&&
                ((int)m_Data.SelectState == (int)ComSortData.eSelectState.NONE) ){
                if( (m_UnitData.m_FilterSameSkill == true)||(m_UnitData.m_FilterSameWepGroup == true) ){
                    forceLockFg = true;
                }
            }
        }

        if( m_UnitData.m_OrgSkillSelDispFg == false ){
            animeOnFg = false;
        }

        m_UnitBase.ResetDisp(ComSelListWepPanel1UnitLayout2.eDispType.WEAPON_SKILL, forceLockFg);
        SetWeaponData(m_UnitData.m_WepName, m_UnitData.m_WepLvNow, m_UnitData.m_WepImgNo, m_UnitData.m_WepRare, m_UnitData.m_WepKind, m_UnitData.m_WepVtl, m_UnitData.m_WepAtk, m_UnitData.m_WepDef, m_UnitData.m_WepCost, m_UnitData.m_WepRankNow, m_UnitData.m_WepLock, UnitLayout2.eDISP.VISIBLE);
        SetSoldierData(m_UnitData.m_SoldierName, m_UnitData.m_SoldierLevel, m_UnitData.m_SoldierNo, UnitLayout2.eDISP.VISIBLE);
        SetOrgSkill(m_UnitData.m_SkillName[0], m_UnitData.m_SkillLevel[0], m_UnitData.m_SkillImgNo[0], m_UnitData.m_SkillDesc[0]);
        SetOrgSkillAnime(animeOnFg);
        if(m_UnitData.m_WepTravel == true) {
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_TRAVEL);
        }else if(m_UnitData.m_WepOrg == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG);
        }else if(m_UnitData.m_WepOrgSub == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG_SUB);
        }else{
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);
        }

        return forceLockFg;
    }

    /// <summary>
    /// Shares the stock, evolution, pass-skill and level-max checks, but sets no highlight. Its
    /// last rule differs from the other weapon modes: with the same-skill filter on, the entry is
    /// locked unless a usable filter skill slot matches, regardless of level, group or selection.
    /// </summary>
    private bool SetInfoModeWepEvo()
    {
        bool forceLockFg = m_UnitData.SelectLockFg;
        // ユニット情報の在庫チェック.
        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrg == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterOrg == true)&&(m_UnitData.m_WepOrgSub == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterTravel == true)&&(m_UnitData.m_WepTravel == true)){
            forceLockFg = true;
        }

        if((m_UnitData.m_FilterLock == true)&&(m_UnitData.m_WepLock == true)){
            forceLockFg = true;
        }
        
        if(m_UnitData.m_FilterEvo == true){
            if(m_UnitData.GetEvoState() == 0){
                // 進化不可能な武器をフィルターOFF.
                m_UnitBase.SetEvoMark(false, false);
                forceLockFg = true;
            }else if(m_UnitData.GetEvoState() == 1){
                // 進化可能.
                m_UnitBase.SetEvoMark(false, true);
            }else if(m_UnitData.GetEvoState() == 2){
                // 進化完了.
                m_UnitBase.SetEvoMark(true, true);
            }
        }else{
            m_UnitBase.SetEvoMark(false, false);
        }

        if((m_UnitData.m_FilterSkillMatch == true)&&(m_UnitData.m_FilterData != null)){
            int wepPass1 = m_UnitData.DataOwwnerWeapon.PassSkill1_1;
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill1_1 ){
                forceLockFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill2_1 ){
                forceLockFg = true;
            }
            if( wepPass1 == m_UnitData.m_FilterData.DataOwwnerWeapon.PassSkill3_1 ){
                forceLockFg = true;
            }
        }

        if( m_UnitData.IsFilterWepLvMax() == true){
            forceLockFg = true;
        }

        // フィルター比較武器と同じスキルは進化可能.
        if( m_UnitData.m_FilterData != null ){
            bool noEqualSkillFg = true;
            int orgSkillId = m_UnitData.m_SkillId[0];
            // The loop has no break, but it only ever clears the flag, so any one matching slot is
            // enough.
            for(int i = 0;i < m_UnitData.m_FilterData.m_SkillId.Length;i++) {
                if((m_UnitData.m_FilterData.m_SkillLevel[i] > 0)&&(m_UnitData.m_FilterData.m_SkillLevelMax[i] > m_UnitData.m_FilterData.m_SkillLevel[i])&&
                (orgSkillId == m_UnitData.m_FilterData.m_SkillId[i])) {
                    noEqualSkillFg = false;
                }
            }
            if( (m_UnitData.m_FilterSameSkill == true)&&
                (noEqualSkillFg == true) ){
                forceLockFg = true;
            }
        }

        m_UnitBase.ResetDisp(ComSelListWepPanel1UnitLayout2.eDispType.WEAPON_EVO, forceLockFg);
        SetWeaponData(m_UnitData.m_WepName, m_UnitData.m_WepLvNow, m_UnitData.m_WepImgNo, m_UnitData.m_WepRare, m_UnitData.m_WepKind, m_UnitData.m_WepVtl, m_UnitData.m_WepAtk, m_UnitData.m_WepDef, m_UnitData.m_WepCost, m_UnitData.m_WepRankNow, m_UnitData.m_WepLock, UnitLayout2.eDISP.VISIBLE);
        SetSoldierData(m_UnitData.m_SoldierName, m_UnitData.m_SoldierLevel, m_UnitData.m_SoldierNo, UnitLayout2.eDISP.VISIBLE);

        // Looks up evolution material for this weapon's owner ID and fills three slots; a slot
        // whose item ID is -1 is cleared with icon -1, zero counts and an empty name.
        ComItemInfo itemInfo = new ComItemInfo( eItemKind.WEAPON, m_UnitData.m_WepOwnerId );
        for(int i = 0;i < 3;++i){
            if( itemInfo.GetEvoItemId(i, ComItemInfo.eEVO_TYPE.NONE) != -1 ) {
                SetEvoItem( i, itemInfo.GetEvoItemIconId(i, ComItemInfo.eEVO_TYPE.NONE), itemInfo.GetEvoUseItemNum(i, ComItemInfo.eEVO_TYPE.NONE), itemInfo.GetEvoHaveItemNum(i, ComItemInfo.eEVO_TYPE.NONE), itemInfo.GetEvoItemName(i, ComItemInfo.eEVO_TYPE.NONE) );
            }else{
                SetEvoItem(i, -1, 0, 0, string.Empty);
            }
        }

        if(m_UnitData.m_WepTravel == true) {
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_TRAVEL);
        }else if(m_UnitData.m_WepOrg == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG);
        }else if(m_UnitData.m_WepOrgSub == true){
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.SET_ORG_SUB);
        }else{
            m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);
        }

        return forceLockFg;
    }

    /// <summary>
    /// For item entries, a selected entry only gains SelectAddLockFg and its display lock stays
    /// unchanged. An unselected entry first clears the add and subtract locks and then works out
    /// the display lock from the filter weapon.
    /// </summary>
    private bool SetInfoModeItemBase()
    {
        bool forceLockFg = m_UnitData.SelectLockFg;

        // アイテム用.
        if((int)m_Data.SelectState != (int)ComSortData.eSelectState.NONE){
            if( m_UnitData.m_FilterData != null ){
                if( m_UnitData.DataKind == (int)ComItemInfo.eKIND.EXP_BASE_WEAPON ){
                    if( m_UnitData.m_FilterData.IsWepLvMax(m_UnitData.m_FilterData.m_WepNextLv) == true ){
                        // Once set, the add lock stays on while the entry remains selected; only
                        // the NONE branch below clears it.
                        m_UnitData.SelectAddLockFg = true;
                    }
                    // A limited level of 0 or below means no limit. Example: with a limit of 30, a
                    // next level of 30 blocks further adds.
                    if( m_UnitData.GetExpItemLimitedLevel() > 0 ){
                        if( m_UnitData.m_FilterData.m_WepNextLv >= m_UnitData.GetExpItemLimitedLevel() ){
                            m_UnitData.SelectAddLockFg = true;
                        }
                    }
                }
            }
        }
        else if((int)m_Data.SelectState == (int)ComSortData.eSelectState.NONE){
            m_UnitData.SelectAddLockFg = false;
            m_UnitData.SelectSubLockFg = false;

            if( m_UnitData.m_FilterData != null ){

                // 強化アイテム比較処理.
                if( m_UnitData.DataKind == (int)ComItemInfo.eKIND.EXP_BASE_WEAPON ){
                    // An experience item is locked outright when the filter weapon's next level is
                    // already the maximum, before its level limit is checked.
                    if( m_UnitData.m_FilterData.IsWepLvMax(m_UnitData.m_FilterData.m_WepNextLv) == true ){
                        forceLockFg = true;
                    } else {
                        int expItemType = m_UnitData.DataParamItem.GetParam((int)ComItemInfo.eParam.EXP);
                        // The EXP parameter encodes a level limit above EXP_LVLIMIT_BORDERLINE.
                        // For example, BORDERLINE+40 is usable until the next level reaches 40.
                        // Values up to BORDERLINE, LV99_MAX among them, never lock the item.
                        if((expItemType != (int)ComItemInfo.eDefine.EXP_LV99_MAX) && (expItemType != (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE)){
                            if(expItemType < (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE) {
                                // 全てのレベルに使用可能.
                            }else{
                                // 特定のレベルまでに使用可能.
                                expItemType -= (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE;
                                if( m_UnitData.m_FilterData.m_WepNextLv >= expItemType ){
                                    forceLockFg = true;
                                }
                            }
                        }
                    }
                }
                // スキルアップアイテム比較処理.
                else if( m_UnitData.DataKind == (int)ComItemInfo.eKIND.SKILLUP ){
                     // Locks the skill-up item unless at least one filter weapon skill passes
                     // IsWepSkillUpCheck; an empty skill name array means a lock.
                     bool checkWepSkill = true;
                     for(int i = 0; i < m_UnitData.m_FilterData.m_SkillName.Length; i++) {
                         if( m_UnitData.m_FilterData.IsWepSkillUpCheck(i) == true ){
                             checkWepSkill = false;
                         }
                     }
                     if( checkWepSkill == true ){
                         forceLockFg = true;
                     }
                }
            }
        }

        // Item entries always show no state mark, whatever their selection.
        m_UnitBase.ResetDisp(ComSelListWepPanel1UnitLayout2.eDispType.ITEM, forceLockFg);
        m_UnitBase.SetStateMark(ComSelListWepPanel1UnitLayout2.eSelectMarkId.NONE);

        string itemDesc  = string.Empty;
        // The text index is ITEM_EXP_1 plus DataKind, so each item kind reads the next consecutive
        // common text entry.
        string itemExp_1 = ComMessage.GetText( ComMessage.eMesData.COMMON, (int)ComMessage.eCommonText.ITEM_EXP_1+m_UnitData.DataKind);
        int selNum = m_UnitData.SelectNum;
        int haveNum = m_UnitData.m_ItemNum;

        if( m_UnitData.DataKind == (int)ComItemInfo.eKIND.EXP_BASE_WEAPON ){
            int expItemType = m_UnitData.DataParamItem.GetParam((int)ComItemInfo.eParam.EXP);
            // An EXP value at or below the borderline leaves the description empty; a higher value
            // shows its level limit. Example: BORDERLINE+40 shows 40.
            if(expItemType <= (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE){
            }else{
                itemDesc = "武器レベル" + (expItemType - (int)ComItemInfo.eDefine.EXP_LVLIMIT_BORDERLINE) + "まで使用可能";
            }
        }else if( m_UnitData.DataKind == (int)ComItemInfo.eKIND.SKILLUP ){
            // Skill-up items show the probability from GetSkillUpItemProb(false) followed by a
            // percent sign.
            itemDesc = "スキルアップ確率 +" + m_UnitData.GetSkillUpItemProb(false) + "%";
        }

        SetItemData( m_UnitData.m_ItemName, m_UnitData.m_ItemImageNo, itemDesc, itemExp_1, selNum, haveNum);

        return forceLockFg;
    }

    /// <summary>
    /// Splits the weapon fields between units: stats, kind, rarity and lock go to the base panel,
    /// while kind icon, rarity, cost and image go to the face unit. Only the image uses disp; the
    /// other face parts are always made visible.
    /// </summary>
    public void SetWeaponData(string name, int level, int imgNo, int rare, int kind, int vit, int atk, int def, int cost, int rankLv, bool lockFg, UnitLayout2.eDISP disp)
    {
        m_UnitBase.SetWeaponData(name, level, vit, atk, def, rankLv);

        m_UnitBase.SetWepKind((ComSelListWepPanel1UnitLayout2.eWepKindId)kind);
        m_UnitBase.SetRarity(rare);
        m_UnitBase.SetLock(lockFg);

        m_UnitFace.SetWeaponKindIcon(kind, UnitLayout2.eDISP.VISIBLE);
        m_UnitFace.SetRality(rare, UnitLayout2.eDISP.VISIBLE);
        m_UnitFace.SetCost(cost, UnitLayout2.eDISP.VISIBLE);
        m_UnitFace.SetAegisNo(imgNo, disp);
    }

    /// <summary>
    /// A negative image number hides the soldier image and passes -1; otherwise disp decides
    /// whether it is shown.
    /// </summary>
    public void SetSoldierData(string name, int level, int imgNo, UnitLayout2.eDISP disp)
    {
        if(imgNo >= 0){
            m_UnitFace.SetSoldierNo(imgNo, disp);
        }else{
            m_UnitFace.SetSoldierNo(-1, UnitLayout2.eDISP.INVISIBLE);
        }
    }

    public void SetOrgSkillAnime(bool animeOnFg)
    {
        m_UnitBase.SetOrgSkillWaku(animeOnFg);
    }

    /// <summary>
    /// With a description, its first two lines go to text slots 1 and 2 and any further lines are
    /// dropped. Example: "A\nB\nC" sets A and B, and "A" leaves slot 2 empty. A null description
    /// leaves both slots unchanged.
    /// </summary>
    public void SetOrgSkill(string name, int level, int kind, string desc = null)
    {
        m_UnitBase.SetOrgSkill(name, level, kind);
        if(desc != null){
            string[] descLines = desc.Split('\n');
            if(descLines.Length >= 1){
                m_UnitBase.SetText(1, descLines[0]);
            }else{
                m_UnitBase.SetText(1, string.Empty);
            }
            if(descLines.Length >= 2){
                m_UnitBase.SetText(2, descLines[1]);
            }else{
                m_UnitBase.SetText(2, string.Empty);
            }
        }
    }

    public void SetNewSkill1(string name, int level, int kind)
    {
        m_UnitBase.SetNewSkill1(name, level, kind);
    }

    public void SetNewSkill2(string name, int level, int kind)
    {
        m_UnitBase.SetNewSkill2(name, level, kind);
    }
    /// <summary>
    /// Does nothing if the base unit was never created or has already been deleted by SetFinish.
    /// </summary>
    public void SetEvoItem(int slot, int kind, int useNum, int haveNum, string name){
        if(m_UnitBase != null){
            m_UnitBase.SetEvoItem( slot, kind, useNum, haveNum, name);
        }
    }

    public void SetText(int slot, string msg)
    {
        if(m_UnitBase != null){
            m_UnitBase.SetText( slot, msg );
        }
    }

    /// <summary>
    /// The held count is shown with the 個 counter suffix, so 5 becomes "5個", and SetItemCount also
    /// gets the selected and held counts. desc1 and desc2 keep their order in SetItemInfo.
    /// </summary>
    public void SetItemData(string name, int imgNo, string desc1, string desc2, int selNum, int haveNum)
    {
        if(m_UnitBase != null){
            m_UnitBase.SetItemInfo( name, desc1, desc2, (haveNum.ToString()+"個") );
            m_UnitBase.SetItemCount( selNum, haveNum );
            m_UnitItem.SetItemNo(imgNo);
        }
    }

    /// <summary>
    /// Shows or hides the count add button on the base unit; does nothing if that unit is null.
    /// </summary>
    public void SetCountAddButtonDisp(UnitLayout2.eDISP disp)
    {
        if(m_UnitBase != null){
            m_UnitBase.SetItemCountAddButtonDisp( disp );
        }
    }

    public void SetCountSubButtonDisp(UnitLayout2.eDISP disp)
    {
        if(m_UnitBase != null){
            m_UnitBase.SetItemCountSubButtonDisp( disp );
        }
    }
}
