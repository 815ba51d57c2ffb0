/*
 * Sets up the main corps layout, which exposes one scroll control under ID_SCR_QUEST. The
 * constructor passes the shared static layout path and view table to the base class, and
 * SetDataReferenceItem lets a reference item use the same path.
 */
using UnityEngine;

public class ComCorpsMainBaseUnitLayout2 : ComBaseUnitLayout2
{
	public const string ID_SCR_QUEST = "scr_quest";

	public ComCorpsMainBaseUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
		: base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO
		= new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/corps2/corps2_layout",
			new nsComDisp2DScreen.TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
		);

	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new nsComDisp2DScreen.UnitLayout2ScrollViewData(
			ID_SCR_QUEST,  new string[] { "scr_corps" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
	};

	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
}
