/*
 * Builds one list entry for a ranked opponent: a base layout with name, rank, rank points and
 * category, and a face layout with images. Only the base layout receives touches.
 * CallbackPanelButton forwards its body and info buttons as the base class's generic IDs. SetData
 * stores the entry and fills both layouts from the opponent's leader slot. That slot picks the
 * weapon and soldier master ids, from which the images, kind icon and rarity are looked up.
 */
using nsComDisp2DScreen;

public class ComDisp2DSelUnitOpponentsPanel  : ComDisp2DSelUnitPanelBase {
	/// <summary>
	/// The inherited touch-info array is sized by the constructor's literal 17, not by NUM here.
	/// </summary>
	public enum eBUTTON {
		PANEL_BODY = 8,
		NUM = 9,
	}

	/// <summary>
	/// Only the base mode is handled. Any other number leaves the panel unchanged.
	/// </summary>
	public enum eInfoMode {
		INFO_MODE_BASE,
		NUM,
	}

	private ComSelListOpponentsUnitLayout2	 	m_UnitBase;
	private ComSelListImageFacePanelUnitLayout2 m_UnitFace;

	private ComSortUnitData m_UnitData;

	public ComDisp2DSelUnitOpponentsPanel()
		: base(17)
	{
	}

	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComSelListOpponentsUnitLayout2.SetDataReferenceItem(data);
		ComSelListImageFacePanelUnitLayout2.SetDataReferenceItem(data);
	}

	protected override void CallbackPanelButton(Layout2TouchInfo info)
	{
		if( m_Callback != null ) {
			Layout2TouchInfo infoSend = null;
			switch( info.ID ) {
				case "btn_unit_body":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_UNIT_BODY, info.No, info.ButtonView); }	break;
				
				case "btn_unit_info":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_UNIT_INFO, info.No, info.ButtonView); }	break;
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
		m_UnitBase = new ComSelListOpponentsUnitLayout2(true);
		m_UnitBase.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton);
		if( m_UnitBase.Enable ) {
			m_UnitFace = new ComSelListImageFacePanelUnitLayout2(true);
			// The face unit gets no touch manager and no callback, so it produces no button
			// events. It is attached through its raw layout.
			m_UnitFace.CreateUnit(unitId, no, layer, dispFg, null, null);
			if( m_UnitFace.Enable ) {
				m_UnitBase.AddFaceUnit(m_UnitFace.UnitLayout.layout);
			}
		}
		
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
		// For non-unit data or a disabled panel, nothing is drawn, but m_UnitData is still
		// replaced.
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

	public override	void	SetInfoMode(int infoModeNo)
	{
		eInfoMode infoMode = (eInfoMode)infoModeNo;
		
		switch( infoMode ) {
			case eInfoMode.INFO_MODE_BASE:	{ SetInfoModeBase();	SetInfoModeFace(); }	break;
			default:
				break;
		}
	}

	private	void SetInfoModeBase()
	{
		// The leader position indexes every per-slot array. For example, leaderPos 2 reads the
		// third weapon id, level and rank.
		int leaderPos = m_UnitData.m_PersonArenaLeaderPos;
		int wepMid = m_UnitData.m_PersonArenaWepMasterId[leaderPos];
		ParamWeapon weaponParam = ParamCommon.GetWeapon(wepMid);

		m_UnitBase.SetOpponentsInfoDisp(
					(ComSelListOpponentsUnitLayout2.ePanelType)m_UnitData.m_PersonUserType,
					 m_UnitData.m_PersonUserName,
					 m_UnitData.m_PersonArenaRank,
					 m_UnitData.m_PersonArenaRankPoint,
					 m_UnitData.m_PersonArenaCategory,
					 UnitLayout2.eDISP.VISIBLE
					);
		//ユニオン名欄をランクポイントに変える
		m_UnitBase.SetOpponentsUnionName("ランクポイント", "" + m_UnitData.m_PersonArenaRankPoint);
		// The info button is shown first and then hidden for user ids of zero or below, so entries
		// without a user cannot open info.
		m_UnitBase.SetButtonInfoDisp(UnitLayout2.eDISP.VISIBLE);
		if( m_UnitData.m_PersonUserId <= 0 )	{
			m_UnitBase.SetButtonDisp("btn_unit_info", UnitLayout2.eDISP.INVISIBLE);
		}
		else {
			m_UnitBase.SetButtonDisp("btn_unit_info", UnitLayout2.eDISP.VISIBLE);
		}

		// 相手レアリティ補正
		if( weaponParam != null ) {
			// When the weapon lookup fails, rarity 0 is used instead.
			int rarity = weaponParam.GetParam(ParamWeapon.RARITY);
			m_UnitBase.SetWepRarity(rarity);
		}
		else {
			m_UnitBase.SetWepRarity(0);
		}
	}
	
	private	void SetInfoModeFace()
	{
		int leaderPos = m_UnitData.m_PersonArenaLeaderPos;
		int wepMid = m_UnitData.m_PersonArenaWepMasterId[leaderPos];
		int solMid = m_UnitData.m_PersonArenaSolMasterId[leaderPos];
		ParamWeapon weaponParam = ParamCommon.GetWeapon(wepMid);
		
		// The weapon image number is looked up from the master id rather than being stored on the
		// entry.
		m_UnitFace.SetAegisNo(ImageIdPurser.Instance.GetSprImg2ListNo(wepMid), UnitLayout2.eDISP.VISIBLE);
		if( weaponParam != null ) {
			int weaponKind = weaponParam.GetParam(ParamWeapon.KIND);
			m_UnitFace.SetWeaponKindIcon(weaponKind, UnitLayout2.eDISP.VISIBLE);
		}
		else {
			// Without weapon parameters the kind icon is hidden, while rarity below still shows as
			// 0.
			m_UnitFace.SetWeaponKindIcon(0, UnitLayout2.eDISP.INVISIBLE);
		}
		m_UnitFace.SetLevel(m_UnitData.m_PersonArenaWepLv[leaderPos], UnitLayout2.eDISP.VISIBLE);
		m_UnitFace.SetRank(m_UnitData.m_PersonArenaWepRank[leaderPos], UnitLayout2.eDISP.VISIBLE);
		if( weaponParam != null ) {
			int rarity = weaponParam.GetParam(ParamWeapon.RARITY);
			m_UnitFace.SetRality(rarity, UnitLayout2.eDISP.VISIBLE);
		}
		else {
			m_UnitFace.SetRality(0, UnitLayout2.eDISP.VISIBLE);
		}
		// The soldier image comes from the leader slot's character master id.
		m_UnitFace.SetSoldierNo(ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo(solMid), UnitLayout2.eDISP.VISIBLE);
	}
	
}
