/*
 * Loads a reward-list bar layout that registers no controls, so it only needs its layout path set
 * in the constructor and registered through SetDataReferenceItem.
 */
using SelreVio;
using nsComDisp2DScreen;

public class ComCorpsEventRewardListBarUnitLayout2 : ComBaseUnitLayout2
{
    /********************************************************** メンバ変数 */
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_reward_list_bar_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
        });

    /// <summary>
    /// Empty, so this unit registers no control IDs to set text, images or visibility on.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
    };

    public ComCorpsEventRewardListBarUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
        base(assetLoadFg, screen)
    {
        /********** セットアップ */
        ////
        // ファイルパス設定
        this.UnitFilePath = UNIT_FILE_INFO;

        // 表示制御リスト設定
        this.UnitViewDataList = VIEW_CTRL_LIST;
    }

    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        /********** メンバ変数登録 */
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }
}
