/// <summary>
/// Declares the main talk window in one layout: a message text, two alternative name plates (short
/// and long), next and log buttons, and a hidden enter icon. The name plate methods keep the plates
/// exclusive by hiding one whenever the other is shown. The other setters write text or toggle a
/// single view by ID. The constructor assigns only the layout path and view list; it sets no
/// animation list or button ID list.
/// </summary>
public class ComDramaTalkWindowUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_TXT_MSG          = "txt_msg";
    public const string ID_GRP_NAME_SHORT   = "grp_name_short";
    public const string ID_TXT_NAME_SHORT   = "txt_name_short";
    public const string ID_GRP_NAME_LONG    = "grp_name_long";
    public const string ID_TXT_NAME_LONG    = "txt_name_long";
    public const string ID_BTN_NEXT         = "btn_next";
    public const string ID_BTN_LOG          = "btn_log";
    public const string ID_SWF_ENTER        = "swf_enter";


    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
        "Layout/layout/kaiwa_p1/mes_wide_layout",
        new nsComDisp2DScreen.TexUVPath[]{
            new nsComDisp2DScreen.TexUVPath("Layout/tex/kaiwa_p1_pack","Layout/tex/kaiwa_p1_pack_uvlist")
        }
    );

    /// <summary>
    /// Both name plate groups start INVISIBLE, so no plate shows until SetTextShortNamePlate or
    /// SetTextLongNamePlate is called. The next and log buttons react on TOUCH_UP with no preset
    /// sound.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            ID_GRP_NAME_SHORT,
            new string[]{"name_plate_short"},
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_NAME_SHORT,
            new string[]{"tx_name_short"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "名前短",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2RefViewData(
            ID_GRP_NAME_LONG,
            new string[]{"name_plate_long"},
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_NAME_LONG,
            new string[]{"tx_name_long"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "名前長",
            false
        ),
        new nsComDisp2DScreen.UnitLayout2TextViewData(
            ID_TXT_MSG,
            new string[]{"message"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            "会話本文",
            true
        ),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(
            ID_BTN_NEXT,
            new string[]{"btn_flex", "btn_invisible_win"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            ViewBase2.eTouchState.TOUCH_UP,
            nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,
            false
        ),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(
            ID_BTN_LOG,
            new string[]{"log", "btn"},
            nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
            ViewBase2.eTouchState.TOUCH_UP,
            nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,
            false
        ),
        new nsComDisp2DScreen.UnitLayout2SwfViewData(
            ID_SWF_ENTER,
            new string[]{"next_ab", "next"},
            nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
            ComDramaTalkWindowUnitLayout2.InitEnterIconSwf
        ),
    };

    public ComDramaTalkWindowUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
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
    /// Matches the enter icon setup in the info and text windows. Because each class has its own
    /// copy, changing the animation here affects only this class.
    /// </summary>
    private static void InitEnterIconSwf(SwfView2 view)
    {
        SpriteAnime anim = new SpriteAnime();
        anim.SetAnime(3, nsKAIWA_P1.kaiwa_p1_anm_data.AnmList, 412);
        anim.UseAnimeMatrix = true;
        view.Sprite = anim;
    }

    /// <summary>
    /// Hides both plates without clearing their text.
    /// </summary>
    public void SetInvisibleNamePlate()
    {
        this.SetRefViewDisp(ID_GRP_NAME_SHORT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        this.SetRefViewDisp(ID_GRP_NAME_LONG, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
    }

    /// <summary>
    /// Shows the short plate and hides the long one before writing the name, so exactly one plate
    /// is visible afterwards. The long plate's previous text is left unchanged.
    /// </summary>
    public void SetTextShortNamePlate(string name)
    {
        this.SetRefViewDisp(ID_GRP_NAME_SHORT, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        this.SetRefViewDisp(ID_GRP_NAME_LONG, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        this.UnitLayout.SetTextCtrlTextData(ID_TXT_NAME_SHORT, name);
    }

    /// <summary>
    /// Mirror of SetTextShortNamePlate for the long plate. Callers choose which method to use,
    /// because nothing here measures the name's length.
    /// </summary>
    public void SetTextLongNamePlate(string name)
    {
        this.SetRefViewDisp(ID_GRP_NAME_SHORT, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
        this.SetRefViewDisp(ID_GRP_NAME_LONG, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
        this.UnitLayout.SetTextCtrlTextData(ID_TXT_NAME_LONG, name);
    }

    public void SetMessage(string msg)
    {
        this.UnitLayout.SetTextCtrlTextData(ID_TXT_MSG, msg);
    }

    /// <summary>
    /// Passes any eDISP value straight through. The icon starts INVISIBLE as set in VIEW_CTRL_LIST.
    /// </summary>
    public void SetEnterIconDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        this.SetRefViewDisp(ID_SWF_ENTER, disp);
    }

    /// <summary>
    /// The log button starts VISIBLE, and this is the only method here that changes its display
    /// state.
    /// </summary>
    public void SetLogButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        this.SetRefViewDisp(ID_BTN_LOG, disp);
    }
}
