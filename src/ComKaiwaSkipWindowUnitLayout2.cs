/// <summary>
/// Declares a single skip button layout. The button is registered both as a view entry and in the
/// button ID list handed to the base class.
/// </summary>
public class ComKaiwaSkipWindowUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_BTN_SKIP = "btn_skip";


    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/kaiwa_p1_skip_btn_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// The button reacts on TOUCH_UP. Unlike the talk window's buttons, it uses the CLOSE preset
    /// sound instead of NONE.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(
            ID_BTN_SKIP,
            new string[]{"btn_skip"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            ViewBase2.eTouchState.TOUCH_UP,
            nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CLOSE,
            false
        )
    };
    /// <summary>
    /// Holds the same ID as the view entry above, so renaming the button means editing both lists.
    /// </summary>
    private static string[] BTN_ID_LIST = new string[]{
        ID_BTN_SKIP
    };

    public ComKaiwaSkipWindowUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        ButtonIdList = BTN_ID_LIST;
    }


    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }
}
