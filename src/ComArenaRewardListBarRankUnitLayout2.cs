/*
 * Shows one header bar of an arena reward list whose background is picked from four tier sprites.
 * The constructor hands the static layout path and one-entry view table to the base class, and
 * SetBaseType then selects the sprite and its visibility.
 */
using UnityEngine;
using	nsComDisp2DScreen;

public class ComArenaRewardListBarRankUnitLayout2 : ComBaseUnitLayout2
{
	public enum eBaseType
	{
		BRONZE,
		SILVER,
		GOLD,
		PLATINUM,

		NUM
	}

	private const string ID_IMG_PANEL_BASE					= "img_panel_base";

	/// <summary>
	/// The order must follow eBaseType, since SetBaseType uses the enum value as the index: BRONZE
	/// 0 gives the first name and PLATINUM 3 the last.
	/// </summary>
	private static string[] UV_LIST_PANEL_BASE = new string[]
	{
		"parts_corps_hd_bro", "parts_corps_hd_sil",
		"parts_corps_hd_gol", "parts_corps_hd_pla",
	};

	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
		"Layout/layout/corps2/corps2_reward_list_hd_layout",
		new TexUVPath[]
		{
		new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist"),
		}
	);

	private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
	new UnitLayout2ViewData[]
	{
		new UnitLayout2ImageViewData(
			new string[]{"parts_corps_hd"},	// dest
			ID_IMG_PANEL_BASE,					// id
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_PANEL_BASE,
			0
			)
	};

	public ComArenaRewardListBarRankUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;

		UnitViewDataList = VIEW_CTRL_LIST;
	}

	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	public void SetBaseType( eBaseType type, UnitLayout2.eDISP disp )
	{
		if( Enable == false )
		{
			return;
		}

		// NUM or any out-of-range cast value hides the panel and ignores disp.
		switch( type )
		{
		case eBaseType.BRONZE:
		case eBaseType.SILVER:
		case eBaseType.GOLD:
		case eBaseType.PLATINUM:
			UnitLayout.SetImageCtrlNo( ID_IMG_PANEL_BASE, (int)type );
			SetRefViewDisp( ID_IMG_PANEL_BASE, disp );
			break;

		default:
			SetRefViewDisp( ID_IMG_PANEL_BASE, UnitLayout2.eDISP.INVISIBLE );
			break;
		}
	}
}
