/*
 * Window unit for an alert. It loads its layout, registers open and close animations taken from
 * the on and off layouts, and exposes one reference slot. Other units' root views are added into
 * that slot with AddUnit and all removed with DelUnit. Every method does nothing unless the unit
 * is enabled.
 */
using nsComDisp2DScreen;

public class ComWinAlertMainUnitLayout2 : ComBaseUnitLayout2
{
	const string ID_ANM_WINDOW_OPEN = "anm_base_open";
	const string ID_ANM_WINDOW_CLOSE = "anm_base_close";
		
	const string ID_ATP_WINDOW = "atp_window";
	
	#region コンストラクタ
	public ComWinAlertMainUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ) : base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		AnimeFilePathList = ANIME_FILE_INFO_LIST;
	}
	#endregion
	
	#region 静的メンバ
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/win_alart/win_alart_st_off_layout", new TexUVPath[]{
			new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
		} );
	
		/// <summary>
		/// Animation IDs paired with the layout each animation is read from; SetOpenAnime and
		/// SetCloseAnime play them by these IDs.
		/// </summary>
		static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = {
		new ComBaseUnitLayout2.AnimeLayoutPath( ID_ANM_WINDOW_OPEN, "Layout/layout/win_alart/win_alart_st_on_layout" ),
		new ComBaseUnitLayout2.AnimeLayoutPath( ID_ANM_WINDOW_CLOSE, "Layout/layout/win_alart/win_alart_st_off_layout" ),
	};
	
	static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new UnitLayout2RefViewData( new string[]{"win_alart"}, ID_ATP_WINDOW, UnitLayout2.eDISP.VISIBLE ),
	};

	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	#endregion
	
	#region メンバ関数
	public void AddUnit( ComBaseUnitLayout2 unit ){
		if( Enable ){
			// Nothing is added unless the slot resolves to an AbsoluteView2.
			AbsoluteView2 refView = GetRefView( ID_ATP_WINDOW ) as AbsoluteView2;
			if( refView != null )
			{
				refView.AddView(unit.UnitLayout.layout.Root, true, false);
			}
		}	
	}
	
	public void DelUnit(){
		if( Enable ){
			AbsoluteView2 refView = GetRefView( ID_ATP_WINDOW ) as AbsoluteView2;
			if( refView != null )
			{
				refView.RemoveAllView(false/* true:即座に開放する */);
			}
		}
	}
																							
	/// <summary>
	/// Both methods pass time straight to the base SetAnime with the matching animation ID.
	/// </summary>
	public void SetOpenAnime(float time)
	{
		if( Enable )
		{
			SetAnime( ID_ANM_WINDOW_OPEN, time );
		}
	}
	
	public void SetCloseAnime(float time)
	{
		if( Enable )
		{
			SetAnime( ID_ANM_WINDOW_CLOSE, time );
		}
	}
	#endregion
}
