/*
 * Holds the shared state and default behaviour for one selectable list panel. Subclasses override
 * InitStart to build their layouts and store them in m_Unit. They call base.SetData to keep the
 * sort entry and display mode, and base.SetFinish to delete any extra units, reset the hook
 * number, drop the callback and disable the panel. The properties read m_Unit's root view and the
 * stored entry, so they need InitStart and SetData to have run first. ContChangeScene drops
 * references without deleting anything.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// Reset returns both numbers to -1, the same values they start with.
/// </summary>
public class ComDisp2DSelUnitPanelDataBase	{
	public	int		m_No		= -1;						//リスト通し番号
	public	int		m_DecideNo	= -1;
	
	public ComDisp2DSelUnitPanelDataBase()
	{
	}
	
	virtual public void Reset()
	{
		m_No		= -1;
		m_DecideNo	= -1;
	}
}

public class ComDisp2DSelUnitPanelBase
{
	public const string ID_BUTTON_UNIT_BODY		= "unit_body";
	public const string ID_BUTTON_UNIT_INFO		= "unit_info";
	public const string ID_BUTTON_UNIT_ADD		= "unit_add";
	public const string ID_BUTTON_UNIT_SUB		= "unit_sub";
	public const string ID_BUTTON_SUB1			= "unit_sub1";
	public const string ID_BUTTON_SUB2			= "unit_sub2";
	public const string ID_BUTTON_SUB3			= "unit_sub3";
	public const string ID_BUTTON_SUB4			= "unit_sub4";
	public const string ID_BUTTON_SUB5			= "unit_sub5";
	
	protected UnitLayout2			m_Unit;
	
	protected	ComSortData				m_Data;
	
	protected	Layout2TouchInfo[]		m_TouchInfo;
	
	/// <summary>
	/// Extra units are filled in order by AddUnitList, with m_UnitListNum counting how many are
	/// stored.
	/// </summary>
	private 	ComBaseUnitLayout2[]	m_UnitList;
	private 	int						m_UnitListNum;
	
	protected	bool					m_Enable;
	protected	Layout2TouchInfo.EventCallback	m_Callback;

	protected	int			m_DispModeNo = 0;
	/// <summary>
	/// The value -1 means no hook view is set; SetFinish and Reset restore it.
	/// </summary>
	protected	int			m_HockNo = -1;
	
	/// <summary>
	/// A count of zero or less leaves that array null.
	/// </summary>
	public ComDisp2DSelUnitPanelBase(int touchInfoNum, int unitNum = 0)
	{
		if( 0 < touchInfoNum ) {
			m_TouchInfo = new Layout2TouchInfo[touchInfoNum];
		}
		if( 0 < unitNum ) {
			m_UnitList	= new ComBaseUnitLayout2[unitNum];
		}
	}

	public	bool	Enable
	{
		get { return m_Enable; }
	}

	public	string	ID
	{
		get { return m_Unit.ID; }
	}
	public	UnitLayout2	Unit
	{
		get { return m_Unit; }
	}
	
	public	AbsoluteView2	RootView
	{
		get { return m_Unit.layout.Root; }
	}
	public	UnityEngine.Vector2	UnitSize
	{
		get {
			return new UnityEngine.Vector2(m_Unit.layout.Root.BaseW, m_Unit.layout.Root.BaseH);
		}
	}
	
	/// <summary>
	/// A panel is standalone when its root view has no parent layout.
	/// </summary>
	public	bool	IsStandaloneFg
	{
		get { return (RootView.Parent == null); }
	}

	public	int		HockViewNo
	{
		get { return m_HockNo; }
		set { m_HockNo = value; }
	}

	/// <summary>
	/// Returns -1 without data, while DecideNo returns 0 in that case.
	/// </summary>
	public	int		DataNo
	{
		get {
			if( m_Data != null ) {
				return m_Data.ListNo;
			}
			else {
				return -1;
			}
		}
	}

	public	int		DecideNo
	{
		get {
			if( m_Data != null ) {
				return m_Data.ListNo;
			}
			return 0;
		}
	}
	
	/// <summary>
	/// True only when there is data, its select state is not NONE and its lock flag is set.
	/// </summary>
	public	bool	SelectOffFg
	{
		get {
			if(    m_Data != null
				&& m_Data.SelectState != ComSortData.eSelectState.NONE
				&& m_Data.SelectNowLockFg ) {
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Unlike SetFinish, this only drops references and calls DeleteUnit on nothing.
	/// </summary>
	public virtual void	ContChangeScene()
	{
		m_UnitList	= null;
		
		m_Unit		= null;
		
		m_Data		= null;
		m_TouchInfo	= null;
	}
	
	public virtual void	ContMain()
	{
		
	}

	protected virtual void CallbackPanelButton(Layout2TouchInfo info)
	{
	}

	//初期化生成は基本何も行わないように変更（メモリ容量の問題で）
	public virtual UnitLayout2 	InitStart(string unitId, int no, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback callback)
	{
		return null;
	}
	
	public virtual	void	SetFinish()
	{
		if( m_UnitList != null ) {
			for( int i = 0; i < m_UnitList.Length; i++ ) {
				if( m_UnitList[i] != null ) {
					m_UnitList[i].DeleteUnit();
					m_UnitList[i] = null;
				}
			}
		}

		m_DispModeNo	= 0;
		m_HockNo		= -1;
		
		m_Callback		= null;
		
		m_Enable		= false;
	}
	
	/// <summary>
	/// When dispOnlyFg is true, the panel is only hidden and stays in its parent layout.
	/// </summary>
	public	virtual	void	Reset(bool dispOnlyFg = false)
	{
		if( !dispOnlyFg ) {
			m_Unit.Layout.RemoveFromParentLayout();
		}
		m_Unit.SetRootDisp(false);
		m_HockNo = -1;
	}
	
	public virtual	void	Update()
	{
	}
	
	public virtual	void	SetData(ComSortData data, bool btnBodyFg, bool btnInfoFg, int infoMode)
	{
		m_Data = data;
		
		m_DispModeNo = infoMode;
	}

	public virtual	void	SetData(ComDisp2DSelUnitPanelDataBase data, bool btnBodyFg, bool btnInfoFg, int infoMode)
	{
	}
	
	public virtual	void	SetInfoMode(int infoMode)
	{
		m_DispModeNo = infoMode;
	}
	
	public	virtual	void	SetSelectMark(int no)
	{
	}
	
	/// <summary>
	/// Does nothing when the panel is disabled or has no unit. Otherwise it sets the view
	/// registered as "ROOT".
	/// </summary>
	public	virtual	void	SetDisp(UnitLayout2.eDISP disp)
	{
		if( Enable ) {
			if( m_Unit != null ) {
				m_Unit.SetRefViewDisp("ROOT", disp);
			}
		}
	}
	
	/// <summary>
	/// Units beyond the array's capacity are ignored. baseFg makes the given unit's layout the
	/// panel's m_Unit.
	/// </summary>
	protected	void AddUnitList(ComBaseUnitLayout2 unit, bool baseFg = false)
	{
		if( m_UnitListNum >= m_UnitList.Length ) {
			return;
		}
		m_UnitList[m_UnitListNum] = unit;
		m_UnitListNum++;
		
		if( baseFg ) {
			m_Unit = unit.UnitLayout;
		}
	}

}
