/// <summary>
/// Sets up the sortie detail base window: the base off-layout with one texture pack, open and close
/// animations that use the on- and off-layouts, and one scroll control, scr_bomdora, bound to
/// sel_bom_area. It has no setters, so callers use base-class members with these IDs. The static
/// SetDataReferenceItem forwards this layout's file info to the base helper.
/// </summary>
public class ComQuestDtlBaseUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OPEN = "anm_base_open";

    public const string ID_ANM_WINDOW_CLOSE = "anm_base_close";

    public const string ID_SCR_BOMDORA = "scr_bomdora";

    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/sortie_dtl/sortie_dtl_base_off_layout", new nsComDisp2DScreen.TexUVPath[1] { new nsComDisp2DScreen.TexUVPath("Layout/tex/sortie_dtl_pack", "Layout/tex/sortie_dtl_pack_uvlist") });

    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[2]
    {
        new ComBaseUnitLayout2.AnimeLayoutPath("anm_base_open", "Layout/layout/sortie_dtl/sortie_dtl_base_on_layout"),
        new ComBaseUnitLayout2.AnimeLayoutPath("anm_base_close", "Layout/layout/sortie_dtl/sortie_dtl_base_off_layout")
    };

    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[1] { new nsComDisp2DScreen.UnitLayout2ScrollViewData("scr_bomdora", new string[1] { "sel_bom_area" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE) };

    public ComQuestDtlBaseUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen)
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
}
