/*
 * Builds one list entry for another player: a base layout with name, status and reward fields,
 * plus a face layout with a character image and a weapon image. InitStart creates both layouts and
 * nests the face layout into the base. Button touches from both go through CallbackPanelButton,
 * which maps them to the base class's body, info and five sub IDs before calling the caller's
 * callback. SetData stores the entry and then calls SetInfoMode, which fills either the base view
 * or the skill view and always refreshes the face.
 */
using nsComDisp2DScreen;

public class ComDisp2DSelUnitFriendPanel  : ComDisp2DSelUnitPanelBase {
	/// <summary>
	/// Only NUM is used here, to size the inherited touch-info array at 17.
	/// </summary>
	public enum eBUTTON {
		PANEL_BODY = 8,
		PANEL_INFO = 9,
		PANEL_REQ_APPLY = 12,
		PANEL_REQ_RELEASE = 13,
		PANEL_REQ_APPROVAL = 14,
		PANEL_REQ_REFUSE = 15,
		PANEL_REQ_CANCEL = 16,
		NUM = 17,
	}

	/// <summary>
	/// SetInfoMode casts its number to this enum. Values outside the named modes change nothing.
	/// </summary>
	public enum eInfoMode {
		INFO_MODE_BASE,
		INFO_MODE_SKILL,
		NUM,
	}

	private ComSelListFriendUnitLayout2	 m_UnitBase;
	private ComSelListImageFacePanelUnitLayout2 m_UnitFace;

	private ComSortUnitData m_UnitData;

	public ComDisp2DSelUnitFriendPanel()
		: base((int)eBUTTON.NUM)
	{
	}

	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComSelListFriendUnitLayout2.SetDataReferenceItem(data);
		ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
	}

	/// <summary>
	/// The callback is checked first, so without a callback no touch is translated. The five
	/// request buttons map in order: apply to SUB1, release to SUB2, approval to SUB3, refuse to
	/// SUB4 and cancel to SUB5.
	/// </summary>
	protected override void CallbackPanelButton(Layout2TouchInfo info)
	{
		if( m_Callback != null ) {
			Layout2TouchInfo infoSend = null;
			switch( info.ID ) {
				case "btn_unit_body":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_UNIT_BODY, info.No, info.ButtonView); }	break;
					
				case "btn_unit_info":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_UNIT_INFO, info.No, info.ButtonView); }	break;
					//申請
				case "btn_req_apply":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_SUB1, info.No, info.ButtonView); }	break;
					//解除
				case "btn_req_release":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_SUB2, info.No, info.ButtonView); }	break;
					//承認
				case "btn_req_approval":{ infoSend = new Layout2TouchInfo(ID_BUTTON_SUB3, info.No, info.ButtonView); }	break;
					//拒否
				case "btn_req_refuse":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_SUB4, info.No, info.ButtonView); }	break;
					//取消
				case "btn_req_cancel":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_SUB5, info.No, info.ButtonView); }	break;
				default:
					break;
			}
			
			if( infoSend != null ) {
				m_Callback(infoSend);
			}
		}
	}
	
	public override UnitLayout2	InitStart(string unitId, int no, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback callback)
	{
		m_UnitBase = new ComSelListFriendUnitLayout2(true);
		// The face unit is created with the same touch manager and callback, so its buttons also
		// reach CallbackPanelButton.
		m_UnitBase.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton);
		if( m_UnitBase.Enable ) {
			m_UnitFace = new ComSelListImageFacePanelUnitLayout2(true);
			m_UnitFace.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton);
			if( m_UnitFace.Enable ) {
				m_UnitBase.AddFaceUnit(m_UnitFace.UnitLayout);
			}
		}
		
		// m_Unit is taken from the base even when it did not come up. SetData then returns early
		// through Enable only if SetFinish has run.
		m_Unit		= m_UnitBase.UnitLayout;
		m_Callback	= callback;
		
		m_Enable	= true;
		
		return m_Unit;
	}
	
	public override	void	SetFinish()
	{
		if( m_UnitFace != null ) {
			m_UnitFace.DeleteUnit();
			m_UnitFace = null;
		}
		if( m_UnitBase != null ) {
			m_UnitBase.DeleteUnit();
			m_UnitBase = null;
		}

		m_UnitData	= null;
		
		base.SetFinish();
	}

	public override	void 	SetData(ComSortData data, bool btnBodyFg, bool btnInfoFg, int infoMode)
	{
		// For non-unit data or a disabled panel, the display is left unchanged, but m_UnitData is
		// still replaced.
		m_UnitData = data as ComSortUnitData;
		if( m_UnitData == null )	{
			return;
		}
		if( !Enable )	{
			return;
		}
		
		base.SetData(data, btnBodyFg, btnInfoFg, infoMode);

		m_Unit.SetButtonEventNoToAll(m_UnitData.ListNo);

		SetInfoMode(infoMode);
	}

	/// <summary>
	/// This override does not call the base method, so m_DispModeNo keeps the value that SetData
	/// stored.
	/// </summary>
	public override	void	SetInfoMode(int infoModeNo)
	{
		eInfoMode infoMode = (eInfoMode)infoModeNo;
		
		switch( infoMode ) {
			case eInfoMode.INFO_MODE_BASE:	{ SetInfoModeBase();	SetInfoModeFace(); }	break;
			case eInfoMode.INFO_MODE_SKILL:	{ SetInfoModeSkill();	SetInfoModeFace(); }	break;
			default:
				break;
		}
	}
	
	private	void SetInfoModeBase()
	{
		string	statusName		= string.Empty;
		string	statusParam		= string.Empty;
		string	rewardCntParam	= string.Empty;
		
		// The label comes from the shared message table. The value is the last-access text exactly
		// as it is stored on the entry.
		statusName		= ComMessage.GetText(ComMessage.eMesData.COMMON, 699);
		statusParam		= m_UnitData.m_PersonLastAccessDate;
		// The reward count is shown as decimal text. For example, 12 shows "12".
		rewardCntParam	= m_UnitData.m_PersonRewardCount.ToString();
		
		m_UnitBase.SetBaseInfoPanel(m_UnitData.m_PersonWeaponRare);
		// The stored user type is cast directly to the panel type, so the two numbering schemes
		// must match.
		m_UnitBase.SetFriendInfoDisp((ComSelListFriendUnitLayout2.ePanelType)m_UnitData.m_PersonUserType,
									 m_UnitData.m_PersonUserName, UnitLayout2.eDISP.VISIBLE);
		m_UnitBase.SetTimeDisp(	statusName,statusParam, UnitLayout2.eDISP.VISIBLE);
		m_UnitBase.SetRewardDisp(rewardCntParam, UnitLayout2.eDISP.VISIBLE);
	}

	private	void SetInfoModeSkill()
	{
		m_UnitBase.SetSkillInfoPanel(m_UnitData.m_PersonWeaponRare);

		// There are three skill slots. A disabled slot is set invisible with an empty name and
		// zeros, so an earlier SetData cannot leave its skill showing.
		for( int i = 0; i < 3; i++ ) {
			if( m_UnitData.IsPersonSkillEnable(i) ) {
				m_UnitBase.SetSkillInfoDtl(i, UnitLayout2.eDISP.VISIBLE,
											  m_UnitData.PersonSkillNameList[i],
											  m_UnitData.PersonSkillLevelList[i],
											  m_UnitData.PersonSkillImgNoList[i]);
			}
			else {
				m_UnitBase.SetSkillInfoDtl(i, UnitLayout2.eDISP.INVISIBLE,
											  string.Empty,
											  0,
											  0);
			}
		}
	}
	
	private	void SetInfoModeFace()
	{
		// Every face field is read straight from the entry's stored person values, and none of
		// them is looked up from item parameters.
		m_UnitFace.SetAegisNo(m_UnitData.m_PersonWeaponImgNo, UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetSoldierNo(m_UnitData.m_PersonCharaImgNo, UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetWeaponKindIcon(m_UnitData.m_PersonWeaponKind, UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetRality(m_UnitData.m_PersonWeaponRare, UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetLevel(m_UnitData.m_PersonWeaponLevel, UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetRank(m_UnitData.m_PersonWeaponRank, UnitLayout2.eDISP.VISIBLE);		
	}
	
}
