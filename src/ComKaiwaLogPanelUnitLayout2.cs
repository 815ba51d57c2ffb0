/*
 * Declares one entry panel of the talk log: a name text and a message text that callers fill, each
 * with a text colour, through SetName and SetMsg.
 */
using UnityEngine;

public class ComKaiwaLogPanelUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_TXT_NAME          = "txt_name";
    public const string ID_TXT_MSG          = "txt_msg";


    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/kaiwa_p1_log_sub_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// Both text views start VISIBLE. The list order differs from the order of the constants, but
    /// the setters reach each view by its ID.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_MSG,
            new string[]{"tx_log_mes"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "ログ本文",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_NAME,
            new string[]{"tx_log_chrname"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "ログ名前",
            false
        ),
    };

    public ComKaiwaLogPanelUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }


    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// Writes the text and then its colour, only while Enable is true. When Enable is false, both
    /// are dropped and nothing is kept for later, so callers must set them again after enabling.
    /// </summary>
    public void SetName(string name, Color col)
    {
        if (this.Enable)
        {
            UnitLayout.SetTextCtrlTextData(ID_TXT_NAME, name);
	        UnitLayout.SetTextCtrlColor(ID_TXT_NAME, col);
        }
    }

    /// <summary>
    /// Same guard and order as SetName, applied to the message view.
    /// </summary>
    public void SetMsg(string msg, Color col)
    {
        if (this.Enable)
        {
            UnitLayout.SetTextCtrlTextData(ID_TXT_MSG, msg);
	        UnitLayout.SetTextCtrlColor(ID_TXT_MSG, col);
        }
    }
}
