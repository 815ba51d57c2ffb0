/*
 * Scrollable base for a long-text alert. It loads its layout with two texture packs and exposes
 * one scroll view. AddScrollUnit appends other units' root views to that view, and SortScrollUnit
 * re-arranges them by calling SortViewV.
 */
using nsComDisp2DScreen;

public class ComWinAlertTextLogBaseUnitLayout2 : ComBaseUnitLayout2
{
	const string ID_SCR_LIST = "scr_list";
	
	
	#region コンストラクタ
	public ComWinAlertTextLogBaseUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	#endregion
	
	#region 静的メンバ
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/win_alart/win_alart_long_tx_base_layout", new TexUVPath[]{
			new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
			new TexUVPath("Layout/tex/sel_list_pack", "Layout/tex/sel_list_pack_uvlist"),
		} );
	
	static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2ScrollViewData( new string[]{"scr_win_alart_long_tx"}, ID_SCR_LIST, UnitLayout2.eDISP.VISIBLE),		
	};
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	#endregion
	
	#region メンバ関数
	public void AddScrollUnit( ComBaseUnitLayout2 unit )
	{
		if( Enable ){
			// Both methods do nothing if the slot is not a ScrollView2.
			ScrollView2 refView = GetRefView( ID_SCR_LIST ) as ScrollView2;
			if( refView != null )
			{
				// The explicit cast throws if the unit's root is not a ViewBase2.
				refView.AddView( (ViewBase2)unit.UnitLayout.layout.Root, true, false);
			}
		}
	}
	
	public void SortScrollUnit()
	{
		if( Enable ){
			ScrollView2 refView = GetRefView( ID_SCR_LIST ) as ScrollView2;
			if( refView != null )
			{
				refView.SortViewV( true, true );
			}
		}
	}
	#endregion
}
