/*
 * Shows a scrolling battle log popup: a base, a mask holding the title, a "no entries" guide and a
 * back button, and 50 pooled panels in the "scr_log" scroll area. InitStart builds the units and
 * switches to the idle step. ContMain, ContDraw and ContOnGUI then drive the Disp2DScreen2 each
 * frame. SetHistoryList writes damage records newest first into the panels and hides the unused
 * ones. Close-button touches are stored for the caller to read through SelectButtonId. SetFinish
 * releases the screen.
 */
using UnityEngine;

public class VillageBtlRuinDispLogMenu
{
	public enum eBUTTON
	{
		NONE = 0,
		CLOSE,
		
		NUM,
	}
	
	private enum eSTEP
	{
		NONE = 0,

		INIT,
		EXIT,

		IDOL,

		NUM,
	};

	public const int PANEL_MAX = 50;
	
	public const string UNIT_BASE	= "base";
	public const string UNIT_MASK	= "mask";
	public const string UNIT_BACK	= "badk";
	public const string UNIT_PANEL	= "panel";
	
	private Render2DManager.eLayer				m_Layer			= Render2DManager.eLayer.BOTTOM;
	private Render2DManager.eLayer				m_LayerMax		= Render2DManager.eLayer.BOTTOM;
	private Layout2TouchManager					m_TouchMgr		= null;

	private nsComDisp2DScreen.Disp2DScreen2		m_Screen		= null;
	/// <summary>
	/// Kept as a field because SetHistoryList sets the title and empty-list guide on it after
	/// construction.
	/// </summary>
	private ComCorpsLogMaskUnitLayout2				m_UnitMask		= null;

	private ComCorpsLogPanelUnitLayout2[]		m_UnitPanelList		= null;

	private int									m_StepCnt		= -1;
	private bool								m_Enable		= false;
	private eSTEP								m_Step			= eSTEP.NONE;
	private eSTEP								m_StepReq		= eSTEP.NONE;
	private int m_SelectUnitNo = -1;
	private eBUTTON								m_SelectButtonId;
	
	public VillageBtlRuinDispLogMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr	= touchMgr;
		m_Layer		= layer;
		
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
	}
	
	public bool Enable { get { return m_Enable; } }
	private eSTEP Step { get { return m_Step; } }
	private eSTEP StepReq { get { return m_StepReq; } set { m_StepReq = value; } }
	private bool IsFirstStep { get { return m_StepCnt == 0; } }
	public string StepMsg { get { return m_Step.ToString(); } }

	public bool TouchEnable
	{
		get		{ return ( m_Screen != null ) ? m_Screen.TouchEnable : false; }
		set		{ if ( m_Screen != null ) m_Screen.SetTouchCheck( value ); }
	}
	public bool DispEnable
	{
		get		{ return ( m_Screen != null ) ? m_Screen.IsDisp() : false; }
		set		{ if ( m_Screen != null ) m_Screen.SetDisp( value ); }
	}

	public eBUTTON SelectButtonId{ get{ return m_SelectButtonId;}set{ m_SelectButtonId = value;}}
	public int SelectUnitNo{ get{ return m_SelectUnitNo;}set{ m_SelectUnitNo = value;}}
	
	public Render2DManager.eLayer Layer { get { return m_Layer; } }
	public Render2DManager.eLayer LayerMax { get { return m_LayerMax; } }
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComCorpsLogBaseUnitLayout2.SetDataReferenceItem( data );
		ComCorpsLogMaskUnitLayout2.SetDataReferenceItem( data );
		ComCorpsLogPanelUnitLayout2.SetDataReferenceItem( data );
	}
	
	public void ContChangeScene()
	{
		m_UnitPanelList = null;
		m_UnitMask		= null;
		m_TouchMgr      = null;
		m_Screen = null;
	}
	
	/// <summary>
	/// A changed request resets the frame count so the first frame of the new step reads 0.
	/// </summary>
	public void ContMain()
	{
		if ( m_Step != m_StepReq ) {
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		
		Utility.AddCount( ref m_StepCnt, 1 );
		
		switch( m_Step )
		{
		case eSTEP.INIT:			StepInit();							break;
			
		case eSTEP.EXIT:			StepExit();							break;
			
		case eSTEP.IDOL:			StepIdol();							break;
		}

		if ( m_Screen != null ) {
			m_Screen.Update( AppEnv.GetFrameSec(), false );
		}
	}
	
	public void ContDraw()
	{
		if ( m_Screen != null ) {
			m_Screen.Draw( false );
		}
	}
	
	public void ContOnGUI()
	{
		if ( m_Screen != null ) {
			m_Screen.OnGUI();
		}
	}

	/// <summary>
	/// Builds immediately and is ignored while already enabled.
	/// </summary>
	public void InitStart()
	{
		if( !Enable ) {
			m_Step		= eSTEP.INIT;
			m_StepReq	= eSTEP.INIT;
			m_StepCnt	= 0;

			StepInit();
		}
	}

	public void SetFinish()
	{
		if ( Enable ) {
			m_Step		= eSTEP.EXIT;
			m_StepReq	= eSTEP.EXIT;
			m_StepCnt	= 0;
			
			StepExit();
		}
	}
	
	private void StepInit()
	{
		m_Screen.SetTouchCheck( false );
		
		//-------------------------------------------------------
		// ベース
		//-------------------------------------------------------
		ComCorpsLogBaseUnitLayout2	baseUnit = new ComCorpsLogBaseUnitLayout2( true, m_Screen );
		baseUnit.CreateUnit( UNIT_BASE, -1, m_Layer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
		if ( baseUnit.Enable ) {
		}
		
		//-------------------------------------------------------
		// マスク
		//-------------------------------------------------------
		m_UnitMask = new ComCorpsLogMaskUnitLayout2( true, m_Screen );
		// The mask is one layer above the base, and the back button uses the mask's draw layer, so
		// both appear over the log panels.
		m_UnitMask.CreateUnit( UNIT_MASK, -1, m_Layer + 1, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
		if ( m_UnitMask.Enable ) {
			// 閉じる
			ComCommBtnCloseUnitLayout2	btnClose = new ComCommBtnCloseUnitLayout2( m_Screen );
			btnClose.CreateUnit( UNIT_BACK, -1, m_UnitMask.DrawLayer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
			if ( btnClose.Enable ) {
				btnClose.AddToUnit( m_UnitMask, "atp_back" );
			}
		}
		
		//-------------------------------------------------------
		// パネル
		//-------------------------------------------------------
		m_UnitPanelList = new ComCorpsLogPanelUnitLayout2[ PANEL_MAX ];
		for ( int i = 0; i < PANEL_MAX; i++ ) {
			string	key = UNIT_PANEL + "," + i;

			m_UnitPanelList[ i ] = new ComCorpsLogPanelUnitLayout2( true, m_Screen );
			m_UnitPanelList[ i ].CreateUnit( key, i, baseUnit.DrawLayer, true, m_TouchMgr, null );
			if ( m_UnitPanelList[ i ].Enable ) {
				m_Screen.AddScrollUnit( "scr_log", key, true );
			}
		}
		
		
		// Adds 40 to the bottom of the first margin of the scroll area before the panels are
		// sorted.
		m_Screen.SetScrollMargin( "scr_log", new RectOffset( 0, 0, 0, 40 ), new RectOffset( 0, 0, 0, 0 ) );
		m_Screen.SortScrollUnit( "scr_log", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V );
		
		m_LayerMax	= (Render2DManager.eLayer)((int)m_Layer + 1);
		m_Enable	= true;

		// Goes through the StepReq property, so ContMain switches to the idle step on its next
		// call.
		StepReq		= eSTEP.IDOL;
	}

	private void StepExit()
	{
		if ( m_Screen != null ) {
			m_Screen.Release();
			m_Screen = null;
		}

		m_Step		= eSTEP.NONE;
		m_StepReq	= eSTEP.NONE;
		m_StepCnt	= -1;
		m_Enable	= false;
	}
	
	private void StepIdol()
	{
	}

	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1 )
	{
		m_SelectButtonId	= id;
		m_SelectUnitNo = unitNo;
	}

	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Touch is turned off on every tap and turned back on only for ids other than the close
		// button.
		TouchEnable = false;

		switch( info.ID ) {

		// 閉じる
		case "comm_btn_close":
			SetButtonInfo( eBUTTON.CLOSE );
		break;
		
		// 以下以外
		default:
			ResetButtonInfo();
			TouchEnable = true;
		break;

		}
	}
	
	/// <summary>
	/// Requires the menu to be initialised, since m_UnitMask and m_Screen are used without checks.
	/// </summary>
	public void SetHistoryList(string title, CorpsBattleHistory[] list, int num)
	{
		m_UnitMask.SetTitle( title );

		// The guide is shown only when there are no records.
		if( 0 == num )
		{
			m_UnitMask.SetNoListGuide(true);
		}
		else
		{
			m_UnitMask.SetNoListGuide(false);
		}

		// Fills panels newest first by reading from the end of the list. With num = 3, panel 0
		// shows list[2], panel 1 list[1], panel 2 list[0], and panels 3 to 49 are hidden. If num
		// exceeds 50, only the last 50 records are shown.
		for ( int i = 0; i < PANEL_MAX; i++ ) {
			if( num > i )
			{
				// Forms the sentence "<user> dealt <damage> damage", with the damage date passed
				// separately.
				string str = list[num - i -1].m_UserName + "が" + list[num - i -1].m_Damage + "のダメージを与えた";
				m_UnitPanelList[ i ].SetData( str, list[num - i -1].m_DamageDate,  string.Empty);
				m_UnitPanelList[ i ].SetRefViewDisp( "ROOT", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				m_UnitPanelList[ i ].SetRefViewDisp( "ROOT", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}

		// Re-sorts the scroll area after panel visibility changes.
		m_Screen.SortScrollUnit( "scr_log", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V );
	}


	public void ResetButtonInfo()
	{
		SetButtonInfo( eBUTTON.NONE, -1 );
	}

	public void SetButtonDisp( eBUTTON id, nsComDisp2DScreen.UnitLayout2.eDISP disp ) {
		switch( id ) {
		case eBUTTON.CLOSE:
		break;
		}
	}
}
