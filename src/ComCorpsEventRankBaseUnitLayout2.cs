/*
 * Describes a layout unit with two scroll areas, each bound to its own node in one layout file
 * that uses a single texture pack. Each instance gets the shared path and control list in its
 * constructor, and the static SetDataReferenceItem passes that same path to the base class, so
 * both routes refer to one layout.
 */
using SelreVio;
using nsComDisp2DScreen;
using UnityEngine;

public class ComCorpsEventRankBaseUnitLayout2 : ComBaseUnitLayout2
{
    /********************************************************** 定数 */
    public const string ID_SCR_RANK1 = "scr_rank1";

    public const string ID_SCR_RANK2 = "scr_rank2";

    /********************************************************** メンバ変数 */
    private static RectOffset SCR_RANK1_MARGIN1 = new RectOffset(0, 0, 0, 40);

    private static RectOffset SCR_RANK1_MARGIN2 = new RectOffset(0, 0, 0, 0);

    private static RectOffset SCR_RANK2_MARGIN1 = new RectOffset(0, 0, 0, 40);

    private static RectOffset SCR_RANK2_MARGIN2 = new RectOffset(0, 0, 0, 0);

    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_rank_base_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
        });

    /// <summary>
    /// Each entry maps a public ID to its node name in the layout file; both scroll areas start
    /// visible.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ScrollViewData(
                    ID_SCR_RANK1,
                    new string[] { "scr_corps_rank_1" },
                    UnitLayout2.eDISP.VISIBLE,
                    SCR_RANK1_MARGIN1,
                    SCR_RANK1_MARGIN2
                ),
        new UnitLayout2ScrollViewData(
                    ID_SCR_RANK2,
                    new string[] { "scr_corps_rank_2" },
                    UnitLayout2.eDISP.VISIBLE,
                    SCR_RANK2_MARGIN1,
                    SCR_RANK2_MARGIN2
                )
    };

    public ComCorpsEventRankBaseUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
        base(assetLoadFg, screen)
    {
        /********** セットアップ */
        ////
        // ファイルパス設定
        this.UnitFilePath = UNIT_FILE_INFO;

        // 表示制御リスト設定
        this.UnitViewDataList = VIEW_CTRL_LIST;
    }

    /// <summary>
    /// Uses the same UNIT_FILE_INFO that the constructor assigns, so the registered path and the
    /// instance path cannot drift apart.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        /********** メンバ変数登録 */
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }
}
