/// <summary>
/// Declares the base layer of the log window: one layout holding a scroll view for the log area,
/// plus open and close animations keyed by ID. It adds no methods beyond the static
/// SetDataReferenceItem, so everything else goes through what ComBaseUnitLayout2 provides.
/// </summary>
public class ComKaiwaLogWinBaseUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OPEN  = "anm_base_open";
    public const string ID_ANM_WINDOW_CLOSE = "anm_base_close";

    public const string ID_SCR_LOG   = "scr_log";


    /// <summary>
    /// Same file as the close animation entry; the open animation uses the separate "on" layout.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_off_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// The log area is registered as a scroll view and is visible from the start.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2ScrollViewData(
            ID_SCR_LOG,
            new string[]{"log_area"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
    };

    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[]{
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComKaiwaLogWinBaseUnitLayout2.ID_ANM_WINDOW_OPEN,
            "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_on_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComKaiwaLogWinBaseUnitLayout2.ID_ANM_WINDOW_CLOSE,
            "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_off_layout"
        ),
    };

    public ComKaiwaLogWinBaseUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        AnimeFilePathList = ANIME_FILE_INFO_LIST;
    }

    /// <summary>
    /// Static binding of reference data to this class's layout path, usable without an instance.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }
}
