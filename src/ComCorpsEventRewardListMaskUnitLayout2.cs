/*
 * Describes the reward list's cover layer, which holds one close control registered under
 * ID_ATP_CLOSE. The constructor binds the path and control list, and the static method registers
 * the same path with the base class.
 */
using SelreVio;
using nsComDisp2DScreen;

public class ComCorpsEventRewardListMaskUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// Single texture pack shared with the other corps2 layouts in this document.
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_reward_cover_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
        });

    /********************************************************** 定数 */
    public const string ID_ATP_CLOSE = "atp_close";

    /********************************************************** メンバ変数　 (private)*/
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2RefViewData(
                    ID_ATP_CLOSE,
                    new string[] { "common_hd_bt_close_s" },
                    UnitLayout2.eDISP.VISIBLE
                )
    };

    public ComCorpsEventRewardListMaskUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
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
    /// Registers the same path that the constructor assigns.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        /********** メンバ変数登録 */
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }
}
