/*
 * Builds a screen unit from the ach_base2 layout whose one managed view is a scroll view, and lets
 * callers put other units into it and drive its vertical scroll. The constructor gives the base
 * class the static layout path and view list. CreateUnit runs the base creation and, if the unit
 * came out enabled, looks the scroll view up by ID_SCR_FOLDER and keeps it in m_FolderScrollView.
 * Every later method checks Enable and that field, so calls made before CreateUnit, or on a
 * disabled unit, change nothing and the queries return defaults.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class ComAchieveBase2UnitLayout2 : ComBaseUnitLayout2
{
	// フォルダスクロール
	private const string ID_SCR_FOLDER = "scr_folder";

	// フォルダスクロール
	private ScrollView2 m_FolderScrollView = null;

	// コンストラクタ
	public ComAchieveBase2UnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base( assetLoadFg, screen ) 
	{
		// Both static tables are given to the base class here in the constructor, ahead of any
		// CreateUnit call.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	//------------------------------------------------------------------------
	// 定数
	//------------------------------------------------------------------------
	//**************************************************
	// スクロールパネルマージン
	//**************************************************
	private static RectOffset SCR_FOLDER_MARGIN1 = new RectOffset( 0, 0, 0, 40 );			// 勲章
	/// <summary>
	/// C# runs static field initializers in text order, so both margins must stay above
	/// VIEW_CTRL_LIST, which reads them; moved below it, they would still be null when the list is
	/// built.
	/// </summary>
	private static RectOffset SCR_FOLDER_MARGIN2 = new RectOffset( 0, 0, 0, 0 );				// メダル砂時計

	//**************************************************
	// ユニットパス
	//**************************************************
	private static UnitLayoutPath UNIT_FILE_INFO
		= new UnitLayoutPath(
			"Layout/layout/ach/ach_base2_layout",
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
		new UnitLayout2ScrollViewData( new string[] { "scr_ach" }, ID_SCR_FOLDER, UnitLayout2.eDISP.VISIBLE, SCR_FOLDER_MARGIN1, SCR_FOLDER_MARGIN2 ),
	};

	//------------------------------------------------------------------------
	// スタティック
	//------------------------------------------------------------------------
	//**************************************************
	// ユニット参照アイテムの設定
	//**************************************************
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Passes the same UNIT_FILE_INFO the instances use, so the reference item names the same
		// layout and texture pack.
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
		// Base creation runs first; the scroll view lookup follows only if it left the unit
		// enabled.
		base.CreateUnit( unitId, unitNo, layer, dispFg, touchMgr, eventCallback );

		// 取得データを解析
		if( Enable == true )
		{
			// フォルダスクロール
			m_FolderScrollView = GetRefView( ID_SCR_FOLDER ) as ScrollView2;
		}

		// When the unit is disabled, m_FolderScrollView is not reassigned and keeps its previous
		// value, which is null on a first call.
		return UnitLayout;
	}

	//**************************************************
	// フォルダスクロールにユニットを追加
	//**************************************************
	public void AddFolderScrollUnit( ComBaseUnitLayout2 unit )
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			// unit is dereferenced without a null check, so it must be non-null and already
			// created; its root goes in with the display flag it has now.
			m_FolderScrollView.AddView( unit.UnitLayout.layout.Root, unit.UnitLayout.layout.IsDisplay(), false );
		}
	}

	//**************************************************
	// フォルダスクロールユニットのソート
	//**************************************************
	public void SortFolderScrollUnit()
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			m_FolderScrollView.SortViewV();
		}
	}

	//**************************************************
	// スクロールON・OFF
	//**************************************************
	public void SetScrollEnable( bool enable )
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			// Sets only the ScrollEnable flag; no target position is changed here.
			m_FolderScrollView.ScrollEnable = enable;
		}
	}

	//**************************************************
	// SCROLL
	//**************************************************
	public void SetScrollOn( float posY = 0, int frame = -1, float mag = 1.0f )
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			// -1 means "compute it": the duration is distance over 20 * mag, so posY 100,
			// ScrollDrawAreaY 300 and mag 2 give (100 + 300) / 40 = 10 frames, and a larger mag
			// gives fewer frames.
			if( frame == -1 )
			{
				frame = (int)( ( posY + m_FolderScrollView.ScrollDrawAreaY ) / ( 20.0f * mag ) );
				// The int cast truncates toward zero first, then a negative result is flipped;
				// e.g. -250 / 20 = -12.5 becomes -12 and then 12.
				if( frame < 0 )
				{
					frame *= -1;
				}
			}
			m_FolderScrollView.SetTargetScrollPosY( posY, frame, false );
		}
	}
	public void SetScrollOff( int frame = -1 )
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			if( frame == -1 )
			{
				// The default duration is the draw-area height over 50, so a height of 1000 gives
				// 20 frames.
				frame = (int)( m_FolderScrollView.ScrollDrawAreaH / 50 );
			}
			// The target position is ScrollDrawAreaH itself, the same value used for the duration.
			m_FolderScrollView.SetTargetScrollPosY( m_FolderScrollView.ScrollDrawAreaH, frame, false );
		}
	}
	public bool IsScrollAnimeEnd()
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			return !( m_FolderScrollView.ScrollMoveAnimeFg );
		}

		// True when there is nothing to wait on, so a loop polling this ends at once on a disabled
		// unit.
		return true;
	}
	//**************************************************
	// スクロールの位置を取得
	//**************************************************
	public float GetScrollDrawPosY()
	{
		if( Enable == true && m_FolderScrollView != null )
		{
			// This is the same value SetScrollOn adds to posY; the fallback below is 0.
			return m_FolderScrollView.ScrollDrawAreaY;
		}
		return 0;
	}
}
