/*
 * Wraps the corps log base layout, which holds a single scroll control under ID_SCR_LOG. The
 * constructor hands the shared static path and view table to the base class, and
 * SetDataReferenceItem passes the same path on for reference items.
 */
using UnityEngine;

public class ComCorpsLogBaseUnitLayout2 : ComBaseUnitLayout2
{
	public const string ID_SCR_LOG = "scr_log";

	public ComCorpsLogBaseUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
		: base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO
		= new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/corps2/corps2_log_base_layout",
			new nsComDisp2DScreen.TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
		);

	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new nsComDisp2DScreen.UnitLayout2ScrollViewData(
			ID_SCR_LOG,  new string[] { "scr_corps_log" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
	};

	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
}
