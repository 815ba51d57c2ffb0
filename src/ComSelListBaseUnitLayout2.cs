/*
 * Wraps a layout that holds one scroll list and manages its items as hooks: empty absolute views
 * in the scroll area that other unit layouts are attached to. Each method works on the scroll
 * view's current children, so hooks made by SetScrollHock must exist before SetScrollHookSize,
 * SetScrollHookDisp, SetScrollHookUnit or GetScrollHookDispNo have anything to act on. Every
 * method checks Enable first. It then looks up the scroll view by ID and does nothing if that view
 * is not a ScrollView2.
 */
using UnityEngine;
using nsComDisp2DScreen;
using nsSEL_LIST;

/// <summary>
/// sel_list_layout_ccb.js
/// </summary>
public class ComSelListBaseUnitLayout2 : ComBaseUnitLayout2
{
	//================================================================================
	// コントロールID
	public const string ID_SCR_LIST = "scr_list";
	
	//================================================================================
	static readonly RectOffset SCR_RANK1_MARGIN1 = new RectOffset( 0, 0, 0, 0 );
	/// <summary>
	/// Both margins are zero offsets. They are only the starting values given to the scroll view,
	/// and SetScrollMargin replaces them at run time.
	/// </summary>
	static readonly RectOffset SCR_RANK1_MARGIN2 = new RectOffset( 0, 0, 0, 0 );
	
	
	//================================================================================
	// レイアウトファイルによる指定
	//================================================================================
	static readonly UnitLayoutPath UNIT_FILE_INFO
	= new UnitLayoutPath
	(
		"Layout/layout/sel_list/sel_list_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/sel_list_pack", "Layout/tex/sel_list_pack_uvlist" ),
		}
	);
	
	//================================================================================
	// 紐付け用のレイアウトコントロールに便利メソッドを持たせる
	//================================================================================
	static readonly UnitLayout2ViewData[] VIEW_CTRL_LIST
	= new UnitLayout2ViewData[]
	{
		new UnitLayout2ScrollViewData
		(
			ID_SCR_LIST,
			new string[]{ "scr_sel_list",  },
			UnitLayout2.eDISP.VISIBLE,
			SCR_RANK1_MARGIN1,
			SCR_RANK1_MARGIN2
		),
	};
	
	public ComSelListBaseUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ): base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}
	
	/// <summary>
	/// margin1 goes to the scroll view itself and margin2 to its items.
	/// </summary>
	public void SetScrollMargin( RectOffset margin1, RectOffset margin2 )
	{
		if( !Enable ) return;
		
		ScrollView2 view = UnitLayout.GetRefView( ID_SCR_LIST, true ) as ScrollView2;
		if( view != null )
		{
			view.SetScrollViewMargin( margin1 );
			view.SetScrollItemMargin( margin2 );
		}
	}
	/// <summary>
	/// Rebuilds the list as num empty hooks with IDs hook0 to hook{num-1}. Old children are removed
	/// first, so repeated calls do not stack. A num of 0 or less leaves the list empty.
	/// </summary>
	public void SetScrollHock( int num )
	{
		if( !Enable ) return;
		
		ScrollView2 view = UnitLayout.GetRefView( ID_SCR_LIST, true ) as ScrollView2;
		if( view != null )
		{
			view.RemoveAllView( false );
			for( int i=0; i<num; i++ )
			{
				AbsoluteView2 item = new AbsoluteView2( false, ViewTemplateItem.ViewType.ABSOLUTEVIEW );
				item.ID = "hook" + i;
				// Hooks draw on the same layer as this layout.
				item.DrawLayer = UnitLayout.Layer;
				view.AddView( item, true, false );
			}
		}
	}
	/// <summary>
	/// Applies one base width and height to every current child, so it has to follow SetScrollHock
	/// to reach newly built hooks.
	/// </summary>
	public void SetScrollHookSize( int w, int h )
	{
		if( !Enable ) return;
		
		ScrollView2 view = UnitLayout.GetRefView( ID_SCR_LIST, true ) as ScrollView2;
		if( view != null )
		{
			for( int i=0; i<view.ScrollDrawView.ChildNum; i++ )
			{
				ViewBase2 item = view.ScrollDrawView.ChildList[i];
				item.BaseW = w;
				item.BaseH = h;
			}
		}
	}
	public void SetScrollHookDisp( int no, bool enable )
	{
		if( !Enable ) return;
		
		ScrollView2 view = UnitLayout.GetRefView( ID_SCR_LIST, true ) as ScrollView2;
		if( view != null )
		{
			// An index outside 0 to ChildNum-1, such as -1, applies the setting to every hook
			// instead.
			if( no >= 0 && no < view.ScrollDrawView.ChildNum )
			{
				view.ScrollDrawView.ChildList[ no ].SetDisp( enable );
			}
			else
			{
				// 全て
				for( int i=0; i<view.ScrollDrawView.ChildNum; i++ )
				{
					view.ScrollDrawView.ChildList[i].SetDisp( enable );
				}
			}
		}
	}
	/// <summary>
	/// Puts the unit's root view inside hook no. An out-of-range index, or a child that is not an
	/// AbsoluteView2, leaves nothing attached.
	/// </summary>
	public void SetScrollHookUnit( int no, UnitLayout2 unit )
	{
		if( !Enable ) return;
		
		ScrollView2 view = UnitLayout.GetRefView( ID_SCR_LIST, true ) as ScrollView2;
		if( view != null )
		{
			if( no >= 0 && no < view.ScrollDrawView.ChildNum )
			{
				AbsoluteView2 item = view.ScrollDrawView.ChildList[no] as AbsoluteView2;
				if( item != null )
				{
					item.AddView( unit.Layout.Root, true, true );
				}
			}
		}
	}
	
	/// <summary>
	/// Works out which hook indexes to refresh around those now shown, padded by 2 on each side. On
	/// entry startNo holds the previous start, and the scan begins 8 before it, clamped to 0.
	/// Example: startNo 10, 30 hooks, max 30, hooks 5 to 11 shown and on screen. The scan starts at
	/// 2, finds 5 and sets startNo to 3; hook 12 then fails the test, so endNo becomes 13.
	/// </summary>
	public void GetScrollHookDispNo( ref int startNo, ref int endNo, int max )
	{
		if( !Enable ) return;
		
		ScrollView2 view = UnitLayout.GetRefView( ID_SCR_LIST, true ) as ScrollView2;
		if( view != null )
		{
			AbsoluteView2 list = view.ScrollDrawView;
			int margin = 2;
			int tmp_start = startNo - (margin*4);
			if( tmp_start < 0 )
				tmp_start = 0;
			// startNo stays -1 if no hook from the scan start onward is shown and on screen.
			startNo = -1;
			endNo = -1;
			for( int i=tmp_start; i<list.ChildNum; i++ )
			{
				if( list.ChildList[i].IsDisp() && ( !list.ChildList[i].IsOutScreen ) )
				{
					if( startNo == -1 )
					{
						startNo = i - margin;
						if( startNo < 0 )
							startNo = 0;
					}
					// 終了があるので続ける
				}
				else if( startNo != -1 )
				{
					// i is the first hook past the visible run, so i + 1 keeps one more hook
					// beyond it; the result is then capped by the child count and by max.
					endNo = i + margin - 1;
					if( endNo >= list.ChildNum )
					{
						endNo = list.ChildNum - 1;
					}
					if( endNo >= max )
						endNo = max - 1;
					return;
				}
			}
			// Reached when the visible run lasts to the last child or nothing is visible; this end
			// is not capped by max.
			endNo = list.ChildNum - 1;
		}
	}
	
}//public class ComSelListBaseUnitLayout2 : ComBaseUnitLayout2
