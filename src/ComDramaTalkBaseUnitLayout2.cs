/// <summary>
/// Declares the background panel of the talk window. It has one layout with a single reference view
/// and three animations (off, open, close), which the public methods start by ID for a caller-given
/// time. It holds no text of its own.
/// </summary>
public class ComDramaTalkBaseUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OFF   = "anm_base_off";
    public const string ID_ANM_WINDOW_OPEN  = "anm_base_open";
    public const string ID_ANM_WINDOW_CLOSE = "anm_base_close";

    public const string ID_ATP_WINDOW   = "atp_window";


    /// <summary>
    /// Same file as the off animation entry in ANIME_FILE_INFO_LIST.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/kaiwa_p1_mes_bg_close_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            ID_ATP_WINDOW,
            new string[]{"mes_win_wide"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
        ),
    };

    /// <summary>
    /// SetWindowOpen, SetWindowClose and SetWindowCloseOff pass these IDs to SetAnime, so renaming
    /// a constant changes which entry they start.
    /// </summary>
    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[]{
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaTalkBaseUnitLayout2.ID_ANM_WINDOW_OFF,
            "Layout/layout/kaiwa_p1/kaiwa_p1_mes_bg_close_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaTalkBaseUnitLayout2.ID_ANM_WINDOW_OPEN,
            "Layout/layout/kaiwa_p1/kaiwa_p1_mes_wide_open_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaTalkBaseUnitLayout2.ID_ANM_WINDOW_CLOSE,
            "Layout/layout/kaiwa_p1/kaiwa_p1_mes_wide_close_layout"
        ),
    };

    public ComDramaTalkBaseUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        AnimeFilePathList = ANIME_FILE_INFO_LIST;
    }


    /// <summary>
    /// Static, so reference data can be bound to this layout's file path without creating an
    /// instance.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    public void SetWindowOpen(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_OPEN, time);
    }

    public void SetWindowClose(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_CLOSE, time);
    }

    /// <summary>
    /// Plays the off animation, whose layout file is also the base layout file. SetWindowClose uses
    /// a separate close file instead.
    /// </summary>
    public void SetWindowCloseOff(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_OFF, time);
    }
}
