/// <summary>
/// Declares a story text window with one body text, a hidden enter icon, and off, open and close
/// animations started by ID for a caller-given time. The public methods are thin wrappers: three
/// start animations, one writes the body text and one sets the icon's display state.
/// </summary>
public class ComDramaTextWindowUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OFF      = "anm_base_off";
    public const string ID_ANM_WINDOW_OPEN      = "anm_base_open";
    public const string ID_ANM_WINDOW_CLOSE     = "anm_base_close";
    public const string ID_TXT_MSG          = "txt_msg";
    public const string ID_SWF_ENTER        = "swf_enter";


    /// <summary>
    /// Same file as the off animation entry in ANIME_FILE_INFO_LIST.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/kaiwa_p1_story_bg_close_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// Both entries begin their name arrays with "story_tx". The icon starts INVISIBLE until
    /// SetEnterIconDisp changes it.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_MSG,
            new string[]{"story_tx", "tx_story"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "テキスト本文",
            true
        ),
        new nsComDisp2DScreen.UnitLayout2SwfViewData(
            ID_SWF_ENTER,
            new string[]{"story_tx","next"},
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
            ComDramaTextWindowUnitLayout2.InitEnterIconSwf
        ),
    };

    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[]{
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaTextWindowUnitLayout2.ID_ANM_WINDOW_OFF,
            "Layout/layout/kaiwa_p1/kaiwa_p1_story_bg_close_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaTextWindowUnitLayout2.ID_ANM_WINDOW_OPEN,
            "Layout/layout/kaiwa_p1/kaiwa_p1_story_win_open_layout"
        ),
        new ComBaseUnitLayout2.AnimeLayoutPath(
            ComDramaTextWindowUnitLayout2.ID_ANM_WINDOW_CLOSE,
            "Layout/layout/kaiwa_p1/kaiwa_p1_story_win_close_layout"
        ),
    };

    public ComDramaTextWindowUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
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
    /// Same SpriteAnime setup as the other window classes. It runs through the swf view entry's
    /// callback rather than being called directly.
    /// </summary>
    private static void InitEnterIconSwf(SwfView2 view)
    {
        SpriteAnime anim = new SpriteAnime();
        anim.SetAnime(3, nsKAIWA_P1.kaiwa_p1_anm_data.AnmList, 412);
        anim.UseAnimeMatrix = true;
        view.Sprite = anim;
    }

    /// <summary>
    /// The animation IDs share their strings with ComDramaTalkBaseUnitLayout2, but each class
    /// assigns its own ANIME_FILE_INFO_LIST, where these IDs map to different layout files.
    /// </summary>
    public void SetWindowOpen(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_OPEN, time);
    }

    public void SetWindowClose(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_CLOSE, time);
    }

    /// <summary>
    /// Plays the off animation, whose file is also the base layout, rather than the story close
    /// animation.
    /// </summary>
    public void SetWindowCloseOff(float time)
    {
        this.SetAnime(ID_ANM_WINDOW_OFF, time);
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
