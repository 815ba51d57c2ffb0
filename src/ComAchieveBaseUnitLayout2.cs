/*
 * Builds a screen unit from ach_layout whose one managed view is a scroll panel, and lets callers
 * put other units into it and drive its vertical scroll. The constructor gives the base class the
 * static layout path and view list. CreateUnit runs the base creation and, if enabled, looks the
 * panel up by ID_SCR_PANEL and stores it in m_PanelScrollView. Each later method checks Enable and
 * that field, so nothing happens before CreateUnit or on a disabled unit, and IsScrollAnimeEnd
 * then reports true.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class ComAchieveBaseUnitLayout2 : ComBaseUnitLayout2
{
	// スクロールパネル
	private const string ID_SCR_PANEL = "scr_panel";

	// スクロールパネル
	private ScrollView2 m_PanelScrollView = null;

	// コンストラクタ
	public ComAchieveBaseUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base( assetLoadFg, screen ) 
	{
		// Both static tables are handed to the base class before any CreateUnit call.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	//------------------------------------------------------------------------
	// 定数
	//------------------------------------------------------------------------
	//**************************************************
	// スクロールパネルマージン
	//**************************************************
	private static RectOffset SCR_PANEL_MARGIN1 = new RectOffset( 0, 0, 0, 40 );			// 勲章
	/// <summary>
	/// Static initializers run in text order, so these margins must stay declared above
	/// VIEW_CTRL_LIST, which uses them.
	/// </summary>
	private static RectOffset SCR_PANEL_MARGIN2 = new RectOffset( 0, 0, 0, 0 );				// メダル砂時計

	//**************************************************
	// ユニットパス
	//**************************************************
	private static UnitLayoutPath UNIT_FILE_INFO
		= new UnitLayoutPath(
			"Layout/layout/ach/ach_layout",
			new TexUVPath[]
			{
				new TexUVPath(
					"Layout/tex/ach_pack",
					"Layout/tex/ach_pack_uvlist"
				),
			}
		);

	//**************************************************
	// ビュー管理リスト
	//**************************************************
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2ScrollViewData( new string[] { "scr_ach_sub" }, ID_SCR_PANEL, UnitLayout2.eDISP.VISIBLE, SCR_PANEL_MARGIN1, SCR_PANEL_MARGIN2 ),
	};

	//------------------------------------------------------------------------
	// スタティック
	//------------------------------------------------------------------------
	//**************************************************
	// ユニット参照アイテムの設定
	//**************************************************
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Uses the same UNIT_FILE_INFO as the instances, so the reference item shares their layout
		// and textures.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	//------------------------------------------------------------------------
	// アクセサ
	//------------------------------------------------------------------------
	//**************************************************
	// ユニットの作成
	//**************************************************
	public override UnitLayout2 CreateUnit( string unitId, int unitNo, Render2DManager.eLayer layer, bool dispFg,
											Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback eventCallback = null )
	{
		// The panel lookup below runs after base creation and only when it left the unit enabled.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );

		// 取得データを解析
		if( Enable == true )
		{
			// スクロールパネル
			m_PanelScrollView = GetRefView( ID_SCR_PANEL ) as ScrollView2;
		}

		// A disabled result leaves m_PanelScrollView as it was, null on a first call.
		return UnitLayout;
	}

	//**************************************************
	// スクロールパネルにユニットを追加
	//**************************************************
	public void AddPanelScrollUnit( ComBaseUnitLayout2 unit )
	{
		if( Enable == true && m_PanelScrollView != null )
		{
			// unit must be non-null and created, as its layout is read without checks; it is added
			// with its current display flag.
			m_PanelScrollView.AddView( unit.UnitLayout.layout.Root, unit.UnitLayout.layout.IsDisplay(), false );
		}
	}

	//**************************************************
	// スクロールパネルユニットのソート
	//**************************************************
	public void SortPanelScrollUnit()
	{
		if( Enable == true && m_PanelScrollView != null )
		{
			m_PanelScrollView.SortViewV();
		}
	}

	//**************************************************
	// スクロールON・OFF
	//**************************************************
	public void SetScrollEnable( bool enable )
	{
		if( Enable == true && m_PanelScrollView != null )
		{
			// Changes only the ScrollEnable flag, not the position.
			m_PanelScrollView.ScrollEnable = enable;
		}
	}

	//**************************************************
	// SCROLL
	//**************************************************
	public void SetScrollOn( float posY = 0, int frame = -1, float mag = 1.0f )
	{
		if( Enable == true && m_PanelScrollView != null )
		{
			// With the -1 default, the duration is (posY + ScrollDrawAreaY) / (20 * mag); e.g.
			// posY 0, ScrollDrawAreaY -600, mag 1 gives -30.
			if( frame == -1 )
			{
				frame = (int)( ( posY + m_PanelScrollView.ScrollDrawAreaY ) / ( 20.0f * mag ) );
				// The truncated value is made positive, so the example above scrolls over 30
				// frames.
				if( frame < 0 )
				{
					frame *= -1;
				}
			}
			m_PanelScrollView.SetTargetScrollPosY( posY, frame, false );
		}
	}
	public void SetScrollOff( int frame = -1 )
	{
		if( Enable == true && m_PanelScrollView != null )
		{
			if( frame == -1 )
			{
				// Default duration is height / 50; a height of 500 gives 10 frames.
				frame = (int)( m_PanelScrollView.ScrollDrawAreaH / 50 );
			}
			// Scrolls to the position equal to ScrollDrawAreaH.
			m_PanelScrollView.SetTargetScrollPosY( m_PanelScrollView.ScrollDrawAreaH, frame, false );
		}
	}
	public bool IsScrollAnimeEnd()
	{
		if( Enable == true && m_PanelScrollView != null )
		{
			return !( m_PanelScrollView.ScrollMoveAnimeFg );
		}

		// No scroll view means nothing is moving, so this reports the animation as ended.
		return true;
	}
}
