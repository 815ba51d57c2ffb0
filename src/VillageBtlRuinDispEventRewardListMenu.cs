/*
 * Builds and runs a scrolling reward list popup: a base layer, a mask with a close button, and
 * pooled panel and bar units in the "scr_reward" scroll area. InitStart builds every unit at once
 * and moves to the idle step, which does nothing. After that, ContMain, ContDraw and ContOnGUI
 * drive the shared Disp2DScreen2 each frame. SetRewardList fills the pooled units from rank reward
 * data. A touch on the close button is stored in SelectButtonId for the caller to poll. SetFinish
 * releases the screen.
 */
using UnityEngine;

public class VillageBtlRuinDispEventRewardListMenu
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

		IDLE,

		NUM,
	};

	public const int PANEL_MAX = 50;
	
	public const string UNIT_BASE	= "unit_base";
	public const string UNIT_MASK	= "unit_mask";
	public const string UNIT_CLOSE	= "unit_close";
	public const string UNIT_PANEL	= "unit_panel";
	public const string UNIT_BAR	= "unit_base";
	public const string UNIT_ITEM	= "unit_item";
	
	private Render2DManager.eLayer				m_Layer			= Render2DManager.eLayer.BOTTOM;
	private Render2DManager.eLayer				m_LayerMax		= Render2DManager.eLayer.BOTTOM;
	private Layout2TouchManager					m_TouchMgr		= null;

	private nsComDisp2DScreen.Disp2DScreen2		m_Screen		= null;
	private ComCorpsEventRewardListPanelUnitLayout2[]	m_UnitPanelList		= null;
	private ComCorpsEventRewardListBarUnitLayout2[]	m_UnitBarList	= null;

	/// <summary>
	/// Counts frames spent in the current step; -1 means the count has been reset and not yet
	/// advanced.
	/// </summary>
	private int									m_StepCnt		= -1;
	private bool								m_Enable		= false;
	private eSTEP								m_Step			= eSTEP.NONE;
	/// <summary>
	/// Requested step. ContMain copies it into m_Step at the start of its next call, so a step
	/// method that sets it takes effect on the following frame.
	/// </summary>
	private eSTEP								m_StepReq		= eSTEP.NONE;
	/// <summary>
	/// Selection state written by CallbackMenuButton and read by the caller; -1 and eBUTTON.NONE
	/// mean nothing is selected.
	/// </summary>
	private int m_SelectUnitNo = -1;
	private eBUTTON								m_SelectButtonId;
	
	public VillageBtlRuinDispEventRewardListMenu( Layout2TouchManager touchMgr, Render2DManager.eLayer layer )
	{
		m_TouchMgr	= touchMgr;
		m_Layer		= layer;
		
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2( touchMgr );
	}
	
	public bool Enable { get { return m_Enable; } }
	private bool IsFirstStep { get { return m_StepCnt == 0; } }
	public string StepMsg { get { return m_Step.ToString(); } }

	public bool TouchEnable
	{
		// Returns false once StepExit or ContChangeScene has cleared the screen, instead of
		// throwing.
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
	
	/// <summary>
	/// Passes the same reference item to the static setters of the base, mask, panel and bar layout
	/// classes that StepInit instantiates.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComCorpsEventRewardListBaseUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRewardListMaskUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRewardListPanelUnitLayout2.SetDataReferenceItem( data );
		ComCorpsEventRewardListBarUnitLayout2.SetDataReferenceItem( data );
	}
	
	/// <summary>
	/// Only drops references; the screen's Release is called by StepExit, not here.
	/// </summary>
	public void ContChangeScene()
	{
		m_UnitBarList = null;
		m_UnitPanelList = null;
		m_TouchMgr = null;
		m_Screen = null;
	}
	
	public void ContMain()
	{
		// A new step resets the counter to -1 so the count added below starts that step's first
		// frame at 0, which IsFirstStep tests.
		if ( m_Step != m_StepReq ) {
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		
		Utility.AddCount( ref m_StepCnt, 1 );
		
		switch( m_Step )
		{
		case eSTEP.INIT:			StepInit();							break;
			
		case eSTEP.EXIT:			StepExit();							break;
			
		case eSTEP.IDLE:			StepIdle();							break;
		}

		// The screen is updated every frame after the step handler, including in the idle step,
		// which has no work of its own.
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
	/// Builds the menu in the same call instead of waiting for ContMain. The Enable check makes
	/// repeated calls while the menu is open do nothing.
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
		// Touch stays off while units are built; TouchEnable must be set by the caller to accept
		// input.
		m_Screen.SetTouchCheck( false );
		
		//-------------------------------------------------------
		// ベース
		//-------------------------------------------------------
		ComCorpsEventRewardListBaseUnitLayout2	baseUnit = new ComCorpsEventRewardListBaseUnitLayout2( true, m_Screen );
		baseUnit.CreateUnit( UNIT_BASE, -1, m_Layer, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
		if ( baseUnit.Enable ) {
		}

		//-------------------------------------------------------
		// マスク
		//-------------------------------------------------------
		ComCorpsEventRewardListMaskUnitLayout2	maskUnit = new ComCorpsEventRewardListMaskUnitLayout2( true, m_Screen );
		// The mask and its close button sit one layer above the base, so they draw over the scroll
		// contents.
		maskUnit.CreateUnit( UNIT_MASK, -1, m_Layer + 1, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
		if ( maskUnit.Enable ) {
			// 閉じる
			ComCommBtnCloseUnitLayout2	btnClose = new ComCommBtnCloseUnitLayout2( m_Screen );
			btnClose.CreateUnit( UNIT_CLOSE, -1, m_Layer + 1, true, m_TouchMgr, new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );
			if ( btnClose.Enable ) {
				btnClose.AddToUnit( maskUnit, "atp_close" );
			}
		}
		
		//-------------------------------------------------------
		// パネル
		//-------------------------------------------------------
		m_UnitPanelList = new ComCorpsEventRewardListPanelUnitLayout2[ PANEL_MAX ];
		for ( int i = 0; i < PANEL_MAX; i++ ) {
			string	key = UNIT_PANEL + "," + i;

			m_UnitPanelList[ i ] = new ComCorpsEventRewardListPanelUnitLayout2( true, m_Screen );
			m_UnitPanelList[ i ].CreateUnit( key, i, baseUnit.DrawLayer, true, m_TouchMgr, null );
			if ( m_UnitPanelList[ i ].Enable ) {
				m_Screen.AddScrollUnit( "scr_reward", key, true );
			}
		}

		// バー
		m_UnitBarList = new ComCorpsEventRewardListBarUnitLayout2[ PANEL_MAX ];
		for ( int i = 0; i < PANEL_MAX; i++ ) {
			string	key = UNIT_BAR + "," + i;

			m_UnitBarList[ i ] = new ComCorpsEventRewardListBarUnitLayout2( true, m_Screen );
			m_UnitBarList[ i ].CreateUnit( key, i, baseUnit.DrawLayer, true, m_TouchMgr, null );
			if ( m_UnitBarList[ i ].Enable ) {
				m_Screen.AddScrollUnit( "scr_reward", key, true );
			}
		}

		m_Screen.SortScrollUnit( "scr_reward", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V );
		
		// Records the highest layer used, base plus one for the mask.
		m_LayerMax	= (Render2DManager.eLayer)((int)m_Layer + 1);
		m_Enable	= true;

		// Moves ContMain on to the idle step from its next call.
		m_StepReq	= eSTEP.IDLE;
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
	
	private void StepIdle()
	{
	}

	private void SetButtonInfo( eBUTTON id = eBUTTON.NONE, int unitNo = -1 )
	{
		m_SelectButtonId	= id;
		m_SelectUnitNo = unitNo;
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

	private void CallbackMenuButton( Layout2TouchInfo info )
	{
		// Touch is disabled on every tap; it is re-enabled only for ids other than the close
		// button, so after a close it stays off until the caller restores it.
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
	/// Lays out reward entries as pooled panels, each holding up to two items. For example, entries
	/// with 3 and 1 rewards give: panel 0 (items 1 and 2, with the rank), panel 1 (item 3, second
	/// slot hidden, no rank), bar 0, then panel 2 (1 item, rank). At most 50 panels are used.
	/// Requires the menu to be initialised, since m_Screen is used directly.
	/// </summary>
	public void SetRewardList( CorpsEventRankRewardData[] list, int listNum, int rank )
	{
		int panelCnt = 0;
		int barCnt = 0;
		// Empties the scroll area so only the units added below are shown, in the order they are
		// added.
		m_Screen.RemoveScrollAllUnit("scr_reward", false);
		for ( int i = 0; i < PANEL_MAX; i++ ) {
			if( listNum > i )
			{
				// A bar is inserted before every entry except the one that places the first panel.
				if( 0 != panelCnt )
				{
					m_Screen.AddScrollUnit ("scr_reward", m_UnitBarList[barCnt].UnitId, true);
					barCnt++;
				}
				if(list[i].m_FromRank == list[i].m_ToRank)
				{
					// A single rank shows as one number, and a range shows as "from～" and "to" on
					// two lines.
					string rankStr = string.Empty + list[i].m_FromRank + "位";
					m_UnitPanelList[panelCnt].SetRank(rankStr, true);
				}
				else
				{
					string rankStr = string.Empty + list[i].m_FromRank + "位～\n" + list[i].m_ToRank + "位";
					m_UnitPanelList[panelCnt].SetRank(rankStr, false);
				}
				
				// Marks the entry whose rank range contains the given rank, bounds inclusive.
				if(rank >= list[i].m_FromRank && rank <= list[i].m_ToRank)
				{
					m_UnitPanelList[panelCnt].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				}
				else
				{
					m_UnitPanelList[panelCnt].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				
				// Steps through rewards two at a time, one pair per panel; a count of -1 shows no
				// "x" count text.
				for(int j = 0;j < list[i].m_RewardKind.Length;j = j + 2)
				{
					string num = string.Empty;
					if(list[i].m_RewardCount[j] != -1)
					{
						num = "x" + list[i].m_RewardCount[j];
					}
					m_UnitPanelList[panelCnt].SetItemData(0, list[i].m_RewardName[j], num, list[i].m_RewardImageNo[j], list[i].m_RewardRare[j],  nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					// The second slot is hidden when there is no odd last reward within
					// m_RewardListNum.
					if(j + 1 < list[i].m_RewardListNum)
					{
						num = string.Empty;
						if(list[i].m_RewardCount[j+1] != -1)
						{
							num = "x" + list[i].m_RewardCount[j+1];
						}
						m_UnitPanelList[panelCnt].SetItemData(1, list[i].m_RewardName[j+1], num, list[i].m_RewardImageNo[j+1], list[i].m_RewardRare[j+1], nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					}
					else
					{
						m_UnitPanelList[panelCnt].SetItemData(1, string.Empty, string.Empty, 0, -1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					}

					m_Screen.AddScrollUnit ("scr_reward", m_UnitPanelList[panelCnt].UnitId, true);
					panelCnt++;
					// The next panel is pre-cleared so a reward entry's continuation rows show no
					// rank or mark; a new entry overwrites this with its own rank. Reaching 50
					// panels stops the item loop, and the check below stops the entry loop.
					if(PANEL_MAX > panelCnt)
					{
						m_UnitPanelList[panelCnt].SetRank(string.Empty, true);
						m_UnitPanelList[panelCnt].SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					}
					else
					{
						break;
					}
				}
			}
			if(panelCnt >= PANEL_MAX)
			{
				break;
			}
		}

		m_Screen.SortScrollUnit( "scr_reward", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V );
	}

}
