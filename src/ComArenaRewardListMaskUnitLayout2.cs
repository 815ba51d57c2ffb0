/*
 * Runs an arena reward list cover with a title image chosen from four sprites, a point text inside
 * a guide group, two arrow buttons and a close-button anchor. The constructor passes the static
 * layout path and view table to the base class. The instance methods then pick the title, set the
 * point text and attach an external close-button unit under the anchor. Each of them returns
 * without change while Enable is false.
 */
using UnityEngine;
using	nsComDisp2DScreen;

public class ComArenaRewardListMaskUnitLayout2 : ComBaseUnitLayout2
{
	private const string ID_IMG_TITLE					= "img_title";
	private const string ID_GRP_POINT					= "grp_point";
	private const string ID_TXT_POINT					= "txt_point";
	private const string ID_BTN_TOTAL					= "btn_total";
	private const string ID_BTN_RANK					= "btn_rank";
	private const string ID_ATP_CLOSE			= "atp_close";

	/// <summary>
	/// SetTitle uses its argument directly as an index into this list, so valid values are 0 to 3.
	/// </summary>
	private static string[] UV_LIST_TITLE = new string[]
	{
		"parts_corps_rw_hd_0", "parts_corps_rw_hd_1",
		"parts_corps_rw_hd_2", "parts_corps_rw_hd_3",
	};

	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/corps2/corps2_reward_cover_arena_layout",
		new TexUVPath[]
		{
		new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist"),
		}
	);

	/// <summary>
	/// The point text's dest path runs through the guide group node, and both arrow buttons start
	/// hidden with no method in this class showing them.
	/// </summary>
	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	new UnitLayout2ViewData[]
	{
		new UnitLayout2ImageViewData(
			new string[]{"parts_corps_rw_hd"},	// dest
			ID_IMG_TITLE,					// id
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_TITLE,
			0
			),

		new UnitLayout2RefViewData(
			new string[]{"set_corps_guide"},	// dest
			ID_GRP_POINT,					// id
			UnitLayout2.eDISP.VISIBLE
			),

		new UnitLayout2TextViewData(
			new string[]{"set_corps_guide","tx_corps_guide"},	// dest
			ID_TXT_POINT,					// id
			UnitLayout2.eDISP.VISIBLE,
			"0",							// text
			true							// active
			),

		new UnitLayout2ButtonViewData(
			new string[]{"btn_corps_arrow_total","btn"},	// dest
			ID_BTN_TOTAL,				// id
			UnitLayout2.eDISP.INVISIBLE
			),

		new UnitLayout2ButtonViewData(
			new string[]{"btn_corps_arrow_rank","btn"},	// dest
			ID_BTN_RANK,				// id
			UnitLayout2.eDISP.INVISIBLE
			),

		new UnitLayout2RefViewData(
			new string[]{"common_hd_bt_close_s"},	// dest
			ID_ATP_CLOSE,				// id
			UnitLayout2.eDISP.VISIBLE
			),
	};

	public ComArenaRewardListMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;

		UnitViewDataList = VIEW_CTRL_LIST;
	}

	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	// 閉じるボタンのLayout2Unit追加
	public void AddCloseButtonUnit( Layout2 unit )
	{
		if( Enable == false )
		{
			return;
		}
		
		// The anchor must be an AbsoluteView2; if the lookup gives nothing or another type, the
		// cast yields null and the unit is not attached.
		AbsoluteView2 v = UnitLayout.GetRefView( ID_ATP_CLOSE, true ) as AbsoluteView2;
		if( v != null )
		{
			v.AddView( unit.Root );
		}
	}

	public void SetTitle( int type )
	{
		if( Enable == false )
		{
			return;
		}

		UnitLayout.SetImageCtrlNo( ID_IMG_TITLE, type );
	}

	public void SetPointDisp( string msg, UnitLayout2.eDISP disp )
	{
		if( Enable == false )
		{
			return;
		}
		
		// Visibility is set first, then the text, then a black colour that replaces any earlier
		// tint.
		SetRefViewDisp( ID_TXT_POINT, disp );
		UnitLayout.SetTextCtrlTextData( ID_TXT_POINT, msg );
		UnitLayout.SetTextCtrlColor( ID_TXT_POINT, Color.black );
	}
}
