/*
 * Builds one selectable list entry that shows an item's name, a use count, an owned count and the
 * item's icon. InitStart creates a base layout and an image-icon layout, and it attaches the icon
 * into the base at the "atp_evo_mtrl_icon" anchor. Button touches from either layout arrive in
 * CallbackPanelButton, which forwards them to the caller as the base class's generic body or info
 * IDs. InitStart must run before SetData or SetOwnerItemId, because those use the layouts it
 * creates. SetFinish deletes both layouts and clears the state.
 */
using nsComDisp2DScreen;

public class ComDisp2DSelUnitEvoMtrlOrder : ComDisp2DSelUnitPanelBase
{
	private	ComSelListEvoMtrlUnitLayout2		m_UnitBase;
	private	ComSelListImageItemPanelUnitLayout2	m_UnitIcon;
	
	private	ComSortUnitData						m_UnitData;
	
	public ComDisp2DSelUnitEvoMtrlOrder()
		: base(17)
	{
	}

	/// <summary>
	/// Gives both layout classes the same shared reference item, so the base and icon units built
	/// in InitStart read from one source.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComSelListEvoMtrlUnitLayout2.SetDataReferenceItem(data);
		ComSelListImageItemPanelUnitLayout2.SetDataReferenceItem(data);
	}

	/// <summary>
	/// Turns the layout's button names into the base-class IDs and keeps the list number and button
	/// view. Other button names are dropped, and nothing is sent while m_Callback is null.
	/// </summary>
	protected override void CallbackPanelButton(Layout2TouchInfo info)
	{
		Layout2TouchInfo	infoSend = null;
			
		switch( info.ID ) {
			case "btn_unit_body":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_UNIT_BODY, info.No, info.ButtonView); }	break;
				
			case "btn_unit_info":	{ infoSend = new Layout2TouchInfo(ID_BUTTON_UNIT_INFO, info.No, info.ButtonView); }	break;
			default:
				break;
		}

		if( m_Callback != null && infoSend != null ) {
			m_Callback(infoSend);
		}				
	}
	
	public override UnitLayout2	InitStart(string unitId, int no, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback callback)
	{
		m_UnitBase = new ComSelListEvoMtrlUnitLayout2(true);
		// m_Unit holds the base layout's unit, so SetData and the inherited properties act on it.
		// The icon is only an attachment.
		m_Unit		= m_UnitBase.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton);
		
		// The icon is built only when the base unit came up. It is attached only when it is
		// enabled too, so m_UnitIcon can exist without being attached.
		if( m_UnitBase.Enable ) {
			m_UnitIcon = new ComSelListImageItemPanelUnitLayout2(true);
			m_UnitIcon.CreateUnit(unitId, no, layer, dispFg, touchMgr, CallbackPanelButton);
			if( m_UnitIcon.Enable ) {
				m_UnitIcon.AddToUnit(m_UnitBase, "atp_evo_mtrl_icon");
			}
		}
		
		m_Callback	= callback;
		m_Enable	= true;
		
		return m_Unit;
	}

	public override	void		SetFinish()
	{
		// The icon is deleted before the base it was added to. Both fields are then nulled, so a
		// second SetFinish skips them.
		if( m_UnitIcon != null ) {
			m_UnitIcon.DeleteUnit();
			m_UnitIcon = null;
		}
		if( m_UnitBase != null ) {
			m_UnitBase.DeleteUnit();
			m_UnitBase = null;
		}
		
		m_UnitData	= null;
		
		base.SetFinish();
	}

	public override	void	SetData(ComSortData data, bool btnBodyFg, bool btnInfoFg, int infoMode)
	{
		// For non-unit sort data or a disabled panel, the display is left as it was. m_UnitData is
		// still overwritten, and it becomes null when the type does not match.
		m_UnitData = data as ComSortUnitData;
		if( m_UnitData == null )	{
			return;
		}
		if( !Enable )	{
			return;
		}
		
		base.SetData(data, btnBodyFg, btnInfoFg, infoMode);

		// Every button gets this entry's list number, which CallbackPanelButton passes on as
		// info.No.
		m_Unit.SetButtonEventNoToAll(m_UnitData.ListNo);

		SetInfoMode(infoMode);
	}

	public void	SetOwnerItemId(int id, int num, int use)
	{
		// An unknown item id leaves the texts and the icon unchanged. The counts are shown as
		// plain decimal text, so num 5 and use 2 display "5" and "2".
		ParamItem paramItem = ParamCommon.GetItemFromItemId(id);
		
		if( paramItem != null ) {
			m_UnitBase.UnitLayout.SetTextCtrlTextData("txt_evo_mtrl_name", paramItem.GetName());
			m_UnitBase.UnitLayout.SetTextCtrlTextData("txt_evo_mtrl_use" , "" + use);
			m_UnitBase.UnitLayout.SetTextCtrlTextData("txt_evo_mtrl_num" , "" + num);
			
			int imgNo = paramItem.GetParam(ParamItem.ICON_NO);
			
			m_UnitIcon.SetItemNo(imgNo);
		}
	}

	public void	SetPanelBodyDisp(UnitLayout2.eDISP disp)
	{
		if( m_UnitBase != null ) {
			m_UnitBase.SetPanelBodyDisp(disp);
		}
	}
	public void	SetPanelInfoDisp(UnitLayout2.eDISP disp)
	{
		if( m_UnitBase != null ) {
			m_UnitBase.SetPanelInfoDisp(disp);
		}
	}
}
