/// <summary>
/// Shows one weapon entry in a sell-order list: the weapon's name, level, rank, kind, rarity, lock,
/// soldier image, skills and two price figures, plus a selection mark and a state mark. InitStart
/// builds a base layout and, only if it loads, a face layout attached into it at "atp_unit_face".
/// SetData then stores a ComSortUnitData and fills both layouts through SetInfoMode. Update redraws
/// when the shared data's UpdateFg is raised and resets the selection mark on every call, so
/// SetData must have run before it. Both button presses are re-tagged and passed to the callback
/// given to InitStart.
/// </summary>
public class ComDisp2DSelUnitWepSoldOrder : ComDisp2DSelUnitPanelBase
{
	/// <summary>
	/// Mode numbers for SetInfoMode; any other value sets the lock flag to false without filling
	/// the layouts.
	/// </summary>
	public static int INFO_MODE_BASE = 0;
	public static int INFO_MODE_SKILL = 1;

	/// <summary>
	/// When false, Update clears the selection mark on every call, whatever the selection state is.
	/// </summary>
	private bool m_SelectStateDispFg = true;
	public bool SelectStateDispFg{
		get{ return(m_SelectStateDispFg);}
		set{ m_SelectStateDispFg = value;}
	}

	/// <summary>
	/// The face layout is attached into the base layout, and both are deleted in SetFinish.
	/// </summary>
	private ComSelListWepSoldUnitLayout2 m_UnitBase = null;
	private ComSelListImageFacePanelUnitLayout2 m_UnitFace = null;

	/// <summary>
	/// Null when the data passed to SetData is not a ComSortUnitData.
	/// </summary>
	private ComSortUnitData m_UnitData = null;

	public ComDisp2DSelUnitWepSoldOrder () : base(Cpp2UnityDefine.UnitPanelPartsNo.DIALOG_UNIT_WEPSOLD_ORDER, 0)
	{
	}

	/// <summary>
	/// Hands one reference item to both layout classes that this panel creates.
	/// </summary>
	public static void SetDataReferenceItem (ComReferenceItemUnitLayout2 data)
	{
		ComSelListWepSoldUnitLayout2.SetDataReferenceItem(data);
		ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
	}

	///<summary>
	///ボタンを押したとき表示のためのコールバック
	///</summary>
	protected override void CallbackPanelButton (Layout2TouchInfo info)
	{
		// For any other button ID, workInfo stays null and the press is dropped.
		Layout2TouchInfo workInfo = null;
		switch(info.ID)
		{
		case "btn_unit_body":				//キャラクター表示部のボタン
			// Layout button names become panel-level IDs, and the slot number and view are kept,
			// so the owner gets the same IDs from either button.
			workInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_BODY, info.No, info.ButtonView, null, false);
			break;
		case "btn_unit_info":				//情報表示部のボタン
			workInfo = new Layout2TouchInfo(ID_BUTTON_UNIT_INFO, info.No, info.ButtonView, null, false);
			break;
		}
		if(m_Callback != null && workInfo != null)
		{
			m_Callback(workInfo);
		}
	}

	///<summary>
	///パネルで使用するに当たっての初期化（１回のみ）
	///</summary>
	public override nsComDisp2DScreen.UnitLayout2 InitStart (string unitId, int no, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback callback)
	{
		m_UnitBase = new ComSelListWepSoldUnitLayout2(true);
		// Layout touches go to CallbackPanelButton, which forwards them to the caller's callback
		// stored further down.
		m_Unit = m_UnitBase.CreateUnit(unitId, no, layer, dispFg, touchMgr, this.CallbackPanelButton);

		// When the base layout is not enabled, m_UnitFace stays null.
		if(m_UnitBase.Enable)
		{
			m_UnitFace = new ComSelListImageFacePanelUnitLayout2(true);
			m_UnitFace.CreateUnit(unitId, no, layer, dispFg, touchMgr, this.CallbackPanelButton);
			if(m_UnitFace.Enable)
			{
				m_UnitFace.AddToUnit(m_UnitBase, "atp_unit_face");
			}
		}

		m_Callback = callback;
		m_Enable = true;
		return(m_Unit);
	}

	///<summary>
	///パネルでの利用終了
	///</summary>
	public override void SetFinish ()
	{
		// The face layout was attached into the base layout, so it is released first.
		if(m_UnitFace != null)
		{
			m_UnitFace.DeleteUnit();
			m_UnitFace = null;
		}
		if(m_UnitBase != null)
		{
			m_UnitBase.DeleteUnit();
			m_UnitBase = null;
		}
		m_UnitData = null;
		base.SetFinish();
	}

	///<summary>
	///UPDATE
	///</summary>
	public override void Update ()
	{
		// UpdateFg is a one-shot request: it is cleared before the last mode is re-applied, so
		// each request redraws once.
		if(m_Data.UpdateFg)
		{
			m_Data.UpdateFg = false;
			SetInfoMode(m_DispModeNo);
		}

		if(m_SelectStateDispFg)
		{
			// The mark is derived from SelectState again on each call, so a change made elsewhere
			// shows on the next Update.
			switch(m_UnitData.SelectState)
			{
			case ComSortData.eSelectState.SELECT: m_UnitBase.SetSelectMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_SELECT);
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
				// SEL_1..SEL_10 map by offset onto SET_01 onward, so SEL_4 gives workInt 3 and mark
				// SET_01+3; both enums must keep these members consecutive and in the same order.
				int workInt = (int)m_UnitData.SelectState-(int)ComSortData.eSelectState.SEL_1;
				m_UnitBase.SetSelectMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_01 + workInt);
				break;
			// Every other state clears the mark.
			default: m_UnitBase.SetSelectMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.NONE);
				break;
			}
		}
		else
		{
			m_UnitBase.SetSelectMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.NONE);
		}
	}

	///<summary>
	///データ反映
	///</summary>
	public override void SetData (ComSortData data, bool btnBodyFg, bool btnInfoFg, int infoMode)
	{
		// The data is stored before the Enable check, so a disabled panel still keeps it.
		m_UnitData = data as ComSortUnitData;
		if(!Enable)
		{
			return;
		}
		// The button areas are shown or hidden according to each flag.
		if(btnBodyFg)
		{
			m_UnitBase.SetRefViewDisp("btn_unit_body", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			m_UnitBase.SetRefViewDisp("btn_unit_body", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
		if(btnInfoFg)
		{
			m_UnitBase.SetRefViewDisp("btn_unit_info", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			m_UnitBase.SetRefViewDisp("btn_unit_info", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
		base.SetData(data, btnBodyFg, btnInfoFg, infoMode);
		// Each button is stamped with the list index, so info.No in CallbackPanelButton identifies
		// the row.
		m_Unit.SetButtonEventNoToAll(data.ListNo);
		SetInfoMode(infoMode);
	}

	///<summary>
	///情報表示の切り替え
	///</summary>
	public override void SetInfoMode (int infoMode)
	{
		base.SetInfoMode(infoMode);

		if(infoMode == INFO_MODE_BASE)
		{
			// Each mode's fill method returns the lock flag, which is written back to the shared
			// data.
			m_Data.SelectNowLockFg = SetInitModeBase();
		}
		else if(infoMode == INFO_MODE_SKILL)
		{
			m_Data.SelectNowLockFg = SetInitModeSkill();
		}
		else
		{
			m_Data.SelectNowLockFg = false;
		}
	}

	///<summary>
	///セレクトマークのＳＥＴ
	///</summary>
	public override void SetSelectMark (int no)
	{
		// The raw number is cast directly, so it must be a valid eSelectMarkId value.
		m_UnitBase.SetSelectMark((ComSelListWepSoldUnitLayout2.eSelectMarkId)no);
	}

	///<summary>
	///情報パターンのセット
	///</summary>
	private bool SetInitModeBase ()
	{
		// The lock starts from the data's own flag and is forced on when an active filter matches
		// its weapon flag. For example, with SelectLockFg false, m_FilterTravel true and
		// m_WepTravel true, selectLockFg becomes true and ResetDispMainInfo gets false.
		bool selectLockFg = m_UnitData.SelectLockFg;
		if(m_UnitData.m_FilterOrg && m_UnitData.m_WepOrg){
			selectLockFg = true;
		}
		if(m_UnitData.m_FilterOrg && m_UnitData.m_WepOrgSub){
			selectLockFg = true;
		}
		if(m_UnitData.m_FilterTravel && m_UnitData.m_WepTravel){
			selectLockFg = true;
		}
		if(m_UnitData.m_FilterLock && m_UnitData.m_WepLock){
			selectLockFg = true;
		}

		SetWeaponData(m_UnitData.m_WepName, m_UnitData.m_WepLvNow, m_UnitData.m_WepImgNo, 
				      m_UnitData.m_WepRare, m_UnitData.m_WepKind, 
				      m_UnitData.m_WepCost, m_UnitData.m_WepRankNow, m_UnitData.m_WepLock);
		SetSoldierData(m_UnitData.m_SoldierName, m_UnitData.m_SoldierLevel, m_UnitData.m_SoldierNo);
		// Base mode shows only skill slot 0, while skill mode reads slots 0 to 2, so the skill
		// arrays need three entries there.
		SetSkillData(m_UnitData.m_SkillName[0],m_UnitData.m_SkillLevel[0], m_UnitData.m_SkillImgNo[0]);
		SetPriceData(m_UnitData.m_Price, m_UnitData.m_ScaleNum);
		// The state mark uses priority travel, then org, then org-sub, so a weapon that is both
		// travel and org shows the travel mark.
		if(m_UnitData.m_WepTravel){
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_TRAVEL);
		}else if(m_UnitData.m_WepOrg){
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_ORG);
		}else if(m_UnitData.m_WepOrgSub){
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_ORG_SUB);
		}else{
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.NONE);
		}
	
		// The main info is reset with the inverse of the lock flag.
		m_UnitBase.ResetDispMainInfo(!selectLockFg);
		return(selectLockFg);
	}

	private bool SetInitModeSkill ()
	{
		// The lock rules match SetInitModeBase. This method differs only in showing three skill
		// slots and calling ResetDispSkillInfo.
		bool selectLockFg = m_UnitData.SelectLockFg;
		if(m_UnitData.m_FilterOrg && m_UnitData.m_WepOrg){
			selectLockFg = true;
		}
		if(m_UnitData.m_FilterOrg && m_UnitData.m_WepOrgSub){
			selectLockFg = true;
		}
		if(m_UnitData.m_FilterTravel && m_UnitData.m_WepTravel){
			selectLockFg = true;
		}
		if(m_UnitData.m_FilterLock && m_UnitData.m_WepLock){
			selectLockFg = true;
		}

		SetWeaponData(m_UnitData.m_WepName, m_UnitData.m_WepLvNow, m_UnitData.m_WepImgNo, 
			m_UnitData.m_WepRare, m_UnitData.m_WepKind, 
			m_UnitData.m_WepCost, m_UnitData.m_WepRankNow, m_UnitData.m_WepLock);
		SetSoldierData(m_UnitData.m_SoldierName, m_UnitData.m_SoldierLevel, m_UnitData.m_SoldierNo);
		SetSkillData(m_UnitData.m_SkillName[0],m_UnitData.m_SkillLevel[0], m_UnitData.m_SkillImgNo[0]);
		SetSkillData2(m_UnitData.m_SkillName[1],m_UnitData.m_SkillLevel[1], m_UnitData.m_SkillImgNo[1]);
		SetSkillData3(m_UnitData.m_SkillName[2],m_UnitData.m_SkillLevel[2], m_UnitData.m_SkillImgNo[2]);
		SetPriceData(m_UnitData.m_Price, m_UnitData.m_ScaleNum);
		if(m_UnitData.m_WepTravel){
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_TRAVEL);
		}else if(m_UnitData.m_WepOrg){
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_ORG);
		}else if(m_UnitData.m_WepOrgSub){
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.SET_ORG_SUB);
		}else{
			m_UnitBase.SetStateMark(ComSelListWepSoldUnitLayout2.eSelectMarkId.NONE);
		}
		
		m_UnitBase.ResetDispSkillInfo(!selectLockFg);
		return(selectLockFg);
	}

	///<summary>
	///武器データのセット
	///</summary>
	public void SetWeaponData (string name, int level, int imgNo, int rare, int kind, int cost, int rankLv, bool lockFg)
	{
		m_UnitBase.SetWeaponData(name, level, rankLv);
		// The base layout gets the kind with eDISP.NONE, while the face layout's kind icon is set
		// VISIBLE.
		m_UnitBase.SetWepKind((ComSelListWepSoldUnitLayout2.eWepKindId)kind, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
		m_UnitBase.SetWepRarity(rare);
		m_UnitBase.SetLock(lockFg);
		m_UnitFace.SetWeaponKindIcon(kind, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetRality(rare, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetCost(cost, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetAegisNo(imgNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
	}

	///<summary>
	///兵士データのセット
	///</summary>
	public void SetSoldierData (string name, int level, int imgNo)
	{
		// A negative image number hides the soldier portrait and passes -1 in place of the number.
		if(imgNo >=0){
			m_UnitFace.SetSoldierNo(imgNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}else{
			m_UnitFace.SetSoldierNo(-1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	///<summary>
	///スキルデータのセット
	///</summary>
	public void SetSkillData (string name, int level, int type)
	{
		m_UnitBase.SetSkillData(name, level, type);
	}

	public void SetSkillData2 (string name, int level, int type)
	{
		m_UnitBase.SetSkillData2(name, level, type);
	}

	public void SetSkillData3 (string name, int level, int type)
	{
		m_UnitBase.SetSkillData3(name, level, type);
	}

	///<summary>
	///金額データのセット
	///</summary>
	public void SetPriceData (int price, int scaleNum)
	{
		// Both numbers are written as plain ToString text into two separate text controls on the
		// panel's unit.
		m_Unit.SetTextCtrlTextData("abs_group_sold_gold", price.ToString()) ;
		m_Unit.SetTextCtrlTextData("abs_group_sold_black", scaleNum.ToString()) ;
	}
}
