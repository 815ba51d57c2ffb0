/*
 * Controls the cover layout of the corps log: a boss name caption, a guide part toggled by
 * SetNoListGuide, and a close button reference. The constructor registers the static layout path
 * and view table with the base class. The setters change the caption and the guide only while
 * Enable is true.
 */
using UnityEngine;

public class ComCorpsLogMaskUnitLayout2 : ComBaseUnitLayout2
{
	public const string ID_TXT_BOSS = "txt_boss_name";
	public const string ID_REF_NOLIST_GUIDE = "ref_nolist_guide";
	public const string ID_ATP_BACK = "atp_back";

	public ComCorpsLogMaskUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
		: base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO
		= new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/corps2/corps2_log_cover_layout",
			new nsComDisp2DScreen.TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
		);

	/// <summary>
	/// The boss caption starts with the text "name" until SetTitle replaces it, and the guide
	/// starts hidden.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_BOSS,  new string[] { "tx_corps_boss_name" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "name", false
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_REF_NOLIST_GUIDE, new string[]{ "parts_corps_guide_log" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_ATP_BACK,  new string[] { "common_hd_bt_close_s" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
	};

	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	public void SetTitle(string title)
	{
		if(Enable == true){
			UnitLayout.SetTextCtrlTextData(ID_TXT_BOSS, title);
		}
	}

	/// <summary>
	/// Maps the bool directly to VISIBLE or INVISIBLE on the guide reference.
	/// </summary>
	public void SetNoListGuide(bool enable)
	{
		if(Enable == true){
			if(enable == true){
				SetRefViewDisp(ID_REF_NOLIST_GUIDE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			} else {
				SetRefViewDisp(ID_REF_NOLIST_GUIDE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}
	}
}
