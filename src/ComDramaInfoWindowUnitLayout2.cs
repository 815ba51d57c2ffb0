/// <summary>
/// Describes a message window built from one layout file, a message text, a hidden animated enter
/// icon, and open and close animations, by filling the base class's path, view and animation lists
/// in the constructor. Callers place and open it with SetWindowOpen, write text with SetMessage,
/// toggle the icon with SetEnterIconDisp and end with SetWindowClose.
/// </summary>
public class ComDramaInfoWindowUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OPEN  = "anm_mask_open";
    public const string ID_ANM_WINDOW_CLOSE = "anm_mask_close";
    public const string ID_TXT_MSG = "txt_msg";
    public const string ID_SWF_ENTER = "swf_enter";


    /// <summary>
    /// The base layout loads the same file that ANIME_FILE_INFO_LIST uses for the close animation.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/tutrial_win_close_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// Each entry binds an ID constant to element names in the layout and an initial display state;
    /// the enter icon starts INVISIBLE and is built by InitEnterIconSwf.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_MSG,
            new string[]{"tut_msg_m"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            string.Empty,
            true
        ),
        new nsComDisp2DScreen.UnitLayout2SwfViewData(
            ID_SWF_ENTER,
            new string[]{"tut_next"},
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
            ComDramaInfoWindowUnitLayout2.InitEnterIconSwf
        ),
    };

    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[]{
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaInfoWindowUnitLayout2.ID_ANM_WINDOW_OPEN,
            "Layout/layout/kaiwa_p1/tutrial_win_open_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaInfoWindowUnitLayout2.ID_ANM_WINDOW_CLOSE,
            "Layout/layout/kaiwa_p1/tutrial_win_close_layout"
        ),
        
    };

    public ComDramaInfoWindowUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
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
    /// Callback given to the swf view entry. It builds a SpriteAnime from the shared animation
    /// table and assigns it as the view's sprite, using the same arguments as the other window
    /// classes.
    /// </summary>
    private static void InitEnterIconSwf(SwfView2 view)
    {
        SpriteAnime anim = new SpriteAnime();
        anim.SetAnime(3, nsKAIWA_P1.kaiwa_p1_anm_data.AnmList, 412);
        anim.UseAnimeMatrix = true;
        view.Sprite = anim;
    }

    /// <summary>
    /// The root position goes to the main layout and to both animation layouts before the open
    /// animation starts, so all three draw at x, y. Indices 0 and 1 rely on ANIME_FILE_INFO_LIST
    /// holding two entries.
    /// </summary>
    public void SetWindowOpen(int x, int y, float time)
    {
        this.UnitLayout.SetRootPos(x, y);
        AnimeUnitLayoutList[0].SetRootPos(x, y);
        AnimeUnitLayoutList[1].SetRootPos(x, y);
        base.SetAnime(ID_ANM_WINDOW_OPEN, time);
    }

    public void SetWindowClose(float time)
    {
        base.SetAnime(ID_ANM_WINDOW_CLOSE, time);
    }

    public void SetMessage(string msg)
    {
        this.UnitLayout.SetTextCtrlTextData(ID_TXT_MSG, msg);
    }

    public void SetEnterIconDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        this.SetRefViewDisp(ID_SWF_ENTER, disp);
    }
}
