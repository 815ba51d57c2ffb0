/*
 * Fills one entry of the corps log list with a description, a date and a time, each held in its
 * own text control. The static layout path and view table are registered in the constructor.
 * SetData writes all three strings in one call and skips everything while Enable is false.
 */
using UnityEngine;

public class ComCorpsLogPanelUnitLayout2 : ComBaseUnitLayout2
{
	public const string ID_TXT_DATE = "txt_date";
	public const string ID_TXT_TIME = "txt_time";
	public const string ID_TXT_DESC = "txt_desc";

	public ComCorpsLogPanelUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
		: base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO
		= new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/corps2/corps2_log_list_layout",
			new nsComDisp2DScreen.TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
		);

	/// <summary>
	/// All three captions start visible with no initial text, so a panel shows blank fields until
	/// SetData runs.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_DATE,  new string[] { "tx_corps_log_date" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_TIME,  new string[] { "tx_corps_log_time" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_DESC,  new string[] { "tx_corps_log_dtl" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
	};

	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	/// <summary>
	/// The argument order is desc, date, time, which differs from the order of the controls in
	/// VIEW_CTRL_LIST. Swapping arguments puts text in the wrong field.
	/// </summary>
	public void SetData(string desc, string date, string time)
	{
		if(Enable == true){
			UnitLayout.SetTextCtrlTextData(ID_TXT_DESC, desc);
			UnitLayout.SetTextCtrlTextData(ID_TXT_DATE, date);
			UnitLayout.SetTextCtrlTextData(ID_TXT_TIME, time);
		}
	}
}
