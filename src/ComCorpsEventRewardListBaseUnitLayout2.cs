/*
 * Describes the reward list's base layout: one scroll area bound to a single layout node. The
 * constructor assigns the shared path and control list, and SetDataReferenceItem registers the
 * same path with the base class.
 */
using SelreVio;
using nsComDisp2DScreen;
using UnityEngine;

public class ComCorpsEventRewardListBaseUnitLayout2 : ComBaseUnitLayout2
{
    /********************************************************** 定数 */
    public const string ID_SCR_REWARD = "scr_reward";

    /********************************************************** メンバ変数 */
    private static RectOffset SCR_REWARD_MARGIN1 = new RectOffset(0, 0, 0, 40);

    private static RectOffset SCR_REWARD_MARGIN2 = new RectOffset(0, 0, 0, 0);

    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_reward_base_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
        });

    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ScrollViewData(
                    ID_SCR_REWARD,
                    new string[] { "scr_corps_reward" },
                    UnitLayout2.eDISP.VISIBLE,
                    SCR_REWARD_MARGIN1,
                    SCR_REWARD_MARGIN2
                )
    };

    public ComCorpsEventRewardListBaseUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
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
