/// <summary>
/// Declares a cover layer for the log window, with a close reference view and open and close
/// animations started by SetWindowOpen and SetWindowClose for a caller-given time. Its animation
/// IDs use the same strings as ComDramaInfoWindowUnitLayout2. Each class assigns its own animation
/// list, so the same IDs play different files.
/// </summary>
public class ComKaiwaLogWinMaskUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OPEN  = "anm_mask_open";
    public const string ID_ANM_WINDOW_CLOSE = "anm_mask_close";

    public const string ID_ATP_CLOSE = "atp_close";


    /// <summary>
    /// Same file as the close animation entry in ANIME_FILE_INFO_LIST.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_off_cover_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// The close element is registered as a reference view rather than a button entry, and the
    /// constructor sets no button ID list.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            ID_ATP_CLOSE,
            new string[]{"common_hd_bt_close_s"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
    };

    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[]{
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComKaiwaLogWinMaskUnitLayout2.ID_ANM_WINDOW_OPEN,
            "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_on_cover_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComKaiwaLogWinMaskUnitLayout2.ID_ANM_WINDOW_CLOSE,
            "Layout/layout/kaiwa_p1/kaiwa_p1_log_win_off_cover_layout"
        ),
    };

    public ComKaiwaLogWinMaskUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        AnimeFilePathList = ANIME_FILE_INFO_LIST;
    }

    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// Unlike the info window's SetWindowOpen, this sets no root position before starting the
    /// animation.
    /// </summary>
    public void SetWindowOpen(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_OPEN, time);
    }

    public void SetWindowClose(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_CLOSE, time);
    }
}
