/*
 * Fills one row of a union ranking list: a frame chosen by whether the row is another union, plus
 * count, name and rank texts. The constructor binds the shared layout path and control list, and
 * SetData writes everything in one call while the unit is enabled.
 */
using SelreVio;
using nsComDisp2DScreen;
using UnityEngine;

public class ComCorpsEventRankUnionPanelUnitLayout2 : ComBaseUnitLayout2
{
    /********************************************************** 定数 */
    public const string ID_REF_BASE1 = "ref_base1";

    public const string ID_REF_BASE0 = "ref_base0";

    public const string ID_TXT_COUNT = "txt_count";

    public const string ID_TXT_NAME = "txt_name";

    public const string ID_TXT_RANK = "txt_rank";

    /********************************************************** メンバ変数 */
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_rank_list_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
        });

    /// <summary>
    /// Both frames start visible; SetData leaves exactly one of them shown.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2RefViewData(
                    ID_REF_BASE1,
                    new string[] { "parts_corps_rank_fr_1" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        new UnitLayout2RefViewData(
                    ID_REF_BASE0,
                    new string[] { "parts_corps_rank_fr_0" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        new UnitLayout2TextViewData(
                    ID_TXT_COUNT,
                    new string[] { "tx_corps_count" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        new UnitLayout2TextViewData(
                    ID_TXT_NAME,
                    new string[] { "tx_corps_union_name" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        new UnitLayout2TextViewData(
                    ID_TXT_RANK,
                    new string[] { "tx_corps_rank" },
                    UnitLayout2.eDISP.VISIBLE
                )
    };

    public ComCorpsEventRankUnionPanelUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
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

    /// <summary>
    /// otherUnionFg true shows frame 0 and hides frame 1; false does the reverse. Count and rank
    /// are written with plain ToString, so count 250 and rank 3 give "250" and "3". Unlike
    /// SetUnionData on the cover, a zero count here is shown as "0" rather than "---".
    /// </summary>
    public void SetData(
                bool otherUnionFg,
                int count,
                string name,
                int rank
            )
    {
        if (this.Enable)
        {
            /********** 設定 */
            ////
            // 表示状態設定
            if(otherUnionFg)
            {
                this.SetRefViewDisp(ID_REF_BASE0, UnitLayout2.eDISP.VISIBLE);
                this.SetRefViewDisp(ID_REF_BASE1, UnitLayout2.eDISP.INVISIBLE);
            }
            else
            {
                this.SetRefViewDisp(ID_REF_BASE0, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_BASE1, UnitLayout2.eDISP.VISIBLE);
            }
            ////
            // カウント
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_COUNT, count.ToString());

            ////
            // ユニオン名
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_NAME, name);

            ////
            // 順位
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_RANK, rank.ToString());
        }
    }
}
