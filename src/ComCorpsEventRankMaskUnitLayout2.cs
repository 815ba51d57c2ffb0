/*
 * Drives the cover layer of the union ranking screen: reward-list, help and mode buttons, rank-up
 * markers, union name and subdue count, aggregation period texts, event description, banner, a
 * no-ranking guide and a back control. Initial visibility comes from VIEW_CTRL_LIST. The public
 * setters then switch groups of controls so that one member of each group shows: SetRankType swaps
 * the two mode buttons and the two mode headers, and SetRankupNum chooses among the not-ranked
 * marker, the top marker and the number text. The other setters write texts, colours or the guide
 * image, and every setter acts only while the unit is enabled.
 */
using SelreVio;
using nsComDisp2DScreen;
using UnityEngine;

public class ComCorpsEventRankMaskUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// Layout for the cover, using the same single texture pack as the other corps2 layouts in this
    /// document.
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_rank_cover_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist")
        });

    /********************************************************** 定数 */
    public const string ID_BTN_REWARD_LIST = "btn_reward_list";

    public const string ID_BTN_HELP = "btn_help";

    public const string ID_TXT_NEXT_RANKUP = "txt_next_rankup";

    /// <summary>
    /// ID_REF_TOP_RANKUP, ID_REF_NOT_RANKUP and ID_TXT_NEXT_RANKUP form one group; SetRankupNum
    /// leaves exactly one of them visible.
    /// </summary>
    public const string ID_REF_TOP_RANKUP = "ref_top_rankup";

    public const string ID_REF_NOT_RANKUP = "ref_not_rankup";

    /// <summary>
    /// The two mode buttons and the two mode headers below are always switched together by
    /// SetRankType.
    /// </summary>
    public const string ID_BTN_RANK_NEAR = "btn_rank_near";

    public const string ID_BTN_RANK_TOP10 = "btn_rank_top10";

    public const string ID_REF_RANK_NEAR = "ref_rank_near";

    public const string ID_REF_RANK_TOP10 = "ref_rank_top10";

    public const string ID_TXT_SUBDUE_COUNT = "txt_subdue_count";

    public const string ID_TXT_UPDATE2 = "txt_update2";

    public const string ID_TXT_UPDATE1 = "txt_update1";

    public const string ID_TXT_UNION_NAME = "txt_union_name";

    public const string ID_TXT_EVENT_DESC = "txt_event_desc";

    public const string ID_IMG_EVENT_BANNER = "img_event_banner";

    public const string ID_IMG_NORANK_GUID = "ref_norank_guid";

    public const string ID_ATP_BACK = "atp_back";

    /********************************************************** 列挙 */
    public enum eRankType
    {
        /// <summary>
        /// SetRankType treats NEAR as one mode and every other value as the top-ten mode.
        /// </summary>
        NEAR = 0,

        TOP10,

        /// <summary>
        /// Counts the real modes (2) and is not a mode itself; passing it to SetRankType still
        /// lands in the top-ten branch.
        /// </summary>
        NUM
    }

    public ComCorpsEventRankMaskUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
        base(assetLoadFg, screen)
    {
        /********** セットアップ */
        ////
        // ファイルパス設定
        this.UnitFilePath = UNIT_FILE_INFO;

        // 表示制御リスト設定
        this.UnitViewDataList = VIEW_CTRL_LIST;
    }

    /********************************************************** メンバ変数 */
    private static string[] UV_LIST_ALERT = new string[]
    {
        "parts_corps_guide_rank"
    };

    /// <summary>
    /// Initial states match SetRankType(NEAR): the near button and top-ten header are hidden, and
    /// the top-ten button and near header are shown. The top and not-ranked markers and the
    /// no-ranking guide start hidden until SetRankupNum or SetNotRankingEnable shows them. The list
    /// reads UV_LIST_ALERT, which is declared above it so that it is already set when static
    /// initialization runs in textual order.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ButtonViewData(
                    ID_BTN_REWARD_LIST,
                    new string[] { "btn_corps_rewardlist", "btn" },
                    UnitLayout2.eDISP.VISIBLE,
                    ViewBase2.eTouchState.TOUCH_UP,
                    UnitLayout2Define.ePresetSE.NORMAL
                ),
        new UnitLayout2ButtonViewData(
                    ID_BTN_HELP,
                    new string[] { "btn_corps_help", "btn" },
                    UnitLayout2.eDISP.VISIBLE,
                    ViewBase2.eTouchState.TOUCH_UP,
                    UnitLayout2Define.ePresetSE.NORMAL
                ),
        // rankup:%d位
        new UnitLayout2TextViewData(
                    ID_TXT_NEXT_RANKUP,
                    new string[] { "tx_corps_next" },
                    UnitLayout2.eDISP.VISIBLE,
                    "rankup"
                ),
        // 表示数字がトップの時
        new UnitLayout2RefViewData(
                    ID_REF_TOP_RANKUP,
                    new string[] { "parts_corps_now_1st" },
                    UnitLayout2.eDISP.INVISIBLE
                ),
        // まだランキングされてない時
        new UnitLayout2RefViewData(
                    ID_REF_NOT_RANKUP,
                    new string[] { "parts_corps_now_empty" },
                    UnitLayout2.eDISP.INVISIBLE
                ),
        // ユニオンランキング上位のみの時非表示
        new UnitLayout2ButtonViewData(
                    ID_BTN_RANK_NEAR,
                    new string[] { "btn_corps_rank_near", "btn" },
                    UnitLayout2.eDISP.INVISIBLE,
                    ViewBase2.eTouchState.TOUCH_UP,
                    UnitLayout2Define.ePresetSE.NORMAL
                ),
        // ユニオンランキング上位のみの時のみ表示
        new UnitLayout2ButtonViewData(
                    ID_BTN_RANK_TOP10,
                    new string[] { "btn_corps_rank_top", "btn" },
                    UnitLayout2.eDISP.VISIBLE,
                    ViewBase2.eTouchState.TOUCH_UP,
                    UnitLayout2Define.ePresetSE.NORMAL
                ),
        // ユニオンランキング近い順表示モードの時
        new UnitLayout2RefViewData(
                    ID_REF_RANK_NEAR,
                    new string[] { "hd_corps_rank_near" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        // ユニオンランキング上位のみ表示モードの時
        new UnitLayout2RefViewData(
                    ID_REF_RANK_TOP10,
                    new string[] { "hd_corps_rank_top" },
                    UnitLayout2.eDISP.INVISIBLE
                ),
        // 討伐数
        new UnitLayout2TextViewData(
                    ID_TXT_SUBDUE_COUNT,
                    new string[] { "tx_corps_count" },
                    UnitLayout2.eDISP.VISIBLE,
                    "subdue"
                ),
        // 集計以降
        new UnitLayout2TextViewData(
                    ID_TXT_UPDATE2,
                    new string[] { "tx_corps_update2" },
                    UnitLayout2.eDISP.VISIBLE,
                    "date2"
                ),
        // ランキング集計期間
        new UnitLayout2TextViewData(
                    ID_TXT_UPDATE1,
                    new string[] { "tx_corps_update1" },
                    UnitLayout2.eDISP.VISIBLE,
                    "date1"
                ),
        // ユニオン名
        new UnitLayout2TextViewData(
                    ID_TXT_UNION_NAME,
                    new string[] { "tx_corps_union_name" },
                    UnitLayout2.eDISP.VISIBLE,
                    "name"
                ),
        // イベント概要
        new UnitLayout2TextViewData(
                    ID_TXT_EVENT_DESC,
                    new string[] { "tx_corps_event_dtl" },
                    UnitLayout2.eDISP.VISIBLE,
                    "desc"
                ),
        // バナー画像
        new UnitLayout2ImageViewData(
                    ID_IMG_EVENT_BANNER,
                    new string[] { "dummy_cps_banner_l" },
                    UnitLayout2.eDISP.VISIBLE,
                    new string[] { "dummy_cps_banner_l" },
                    0
                ),
        // ランキング未表示ガイド
        new UnitLayout2ImageViewData(
                    ID_IMG_NORANK_GUID,
                    new string[] { "parts_corps_guide_rank" },
                    UnitLayout2.eDISP.INVISIBLE,
                    UV_LIST_ALERT,
                    0
                ),
        // 戻るボタン
        new UnitLayout2RefViewData(
                    ID_ATP_BACK,
                    new string[] { "common_hd_bt_back" },
                    UnitLayout2.eDISP.VISIBLE
                )
    };

    /// <summary>
    /// Registers the same path that the constructor assigns to each instance.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        /********** メンバ変数登録 */
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// With NEAR, the near header shows and the top-ten button is offered; any other type shows the
    /// top-ten header and offers the near button. All four visibilities are set on every call, so
    /// the result does not depend on the previous mode.
    /// </summary>
    public void SetRankType(
                eRankType type
            )
    {
        if (this.Enable)
        {
            /********** 処理 */
            // 指定状態に応じて表示/非表示
            if (type == eRankType.NEAR) // 近い順かトップ順か
            {
                this.SetRefViewDisp(ID_BTN_RANK_NEAR, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_BTN_RANK_TOP10, UnitLayout2.eDISP.VISIBLE);

                this.SetRefViewDisp(ID_REF_RANK_NEAR, UnitLayout2.eDISP.VISIBLE);
                this.SetRefViewDisp(ID_REF_RANK_TOP10, UnitLayout2.eDISP.INVISIBLE);
            }
            else
            {
                this.SetRefViewDisp(ID_BTN_RANK_NEAR, UnitLayout2.eDISP.VISIBLE);
                this.SetRefViewDisp(ID_BTN_RANK_TOP10, UnitLayout2.eDISP.INVISIBLE);

                this.SetRefViewDisp(ID_REF_RANK_NEAR, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_RANK_TOP10, UnitLayout2.eDISP.VISIBLE);
            }
        }
    }

    /// <summary>
    /// Writes the description as given, only while the unit is enabled.
    /// </summary>
    public void SetEventDesc(string desc)
    {
        if (this.Enable)
        {
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_EVENT_DESC, desc);
        }
    }

    /// <summary>
    /// Negative num means not ranked, zero shows the top marker, and a positive num is written as
    /// text. For example, -1 shows only the not-ranked marker, 0 shows only the top marker, and 7
    /// hides both markers and writes "7" into the next-rank-up text.
    /// </summary>
    public void SetRankupNum(
                int num
            )
    {
        if (this.Enable)
        {
            /********** 設定 */
            if (num < 0) // ランクインしていない状態
            {
                this.SetRefViewDisp(ID_REF_NOT_RANKUP, UnitLayout2.eDISP.VISIBLE);
                this.SetRefViewDisp(ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.INVISIBLE);
            }
            else if (num == 0) // 最高順位
            {
                this.SetRefViewDisp(ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_TOP_RANKUP, UnitLayout2.eDISP.VISIBLE);
                this.SetRefViewDisp(ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.INVISIBLE);
            }
            else // 上記以外
            {
                this.SetRefViewDisp(ID_REF_NOT_RANKUP, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_REF_TOP_RANKUP, UnitLayout2.eDISP.INVISIBLE);
                this.SetRefViewDisp(ID_TXT_NEXT_RANKUP, UnitLayout2.eDISP.VISIBLE);

                // ToString with no format string adds no group separators, so 1200 is written as
                // "1200".
                this.UnitLayout.SetTextCtrlTextData(ID_TXT_NEXT_RANKUP,
                    num.ToString());
            }
        }
    }

    /// <summary>
    /// Writes the union name, and writes the subdue count only when it is above zero; a count of 0
    /// or less shows "---". For example, 0 gives "---" and 15 gives "15".
    /// </summary>
    public void SetUnionData(
                string name,
                int rank,
                int subdue
            )
    {
        if (this.Enable)
        {
            /********** 事前処理 */
            // 討伐数
            string subdueString = (subdue > 0) ? subdue.ToString() : "---";

            /********** 設定 */
            ////
            // ユニオン名
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_UNION_NAME, name);

            ////
            // 討伐数
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_SUBDUE_COUNT, subdueString);
        }
    }

    /// <summary>
    /// Image number 0 is set before the guide is shown, and UV_LIST_ALERT has only that one entry.
    /// Hiding the guide leaves the image number as it was.
    /// </summary>
    public void SetNotRankingEnable(bool enable)
    {
        if (this.Enable)
        {
            /********** 設定 */
            if (enable)
            {
                this.UnitLayout.SetImageCtrlNo(ID_IMG_NORANK_GUID, 0);
                this.SetRefViewDisp(ID_IMG_NORANK_GUID, UnitLayout2.eDISP.VISIBLE);
            }
            else
            {
                this.SetRefViewDisp(ID_IMG_NORANK_GUID, UnitLayout2.eDISP.INVISIBLE);
            }
        }
    }

    /// <summary>
    /// beforeTime goes to ID_TXT_UPDATE1 and afterTime to ID_TXT_UPDATE2; both are written as
    /// given.
    /// </summary>
    public void SetUpdateTime(
                string beforeTime,
                string afterTime
            )
    {
        if (this.Enable)
        {
            /********** 設定 */
            // 集計超過文字色
            float r = 98.0f / 255;
            float g = 70.0f / 255;
            float b = 42.0f / 255;

            // Both period texts get the same colour, built from 0–255 components scaled to Unity's
            // 0–1 range: 98/255 ≈ 0.384, 70/255 ≈ 0.275 and 42/255 ≈ 0.165, with alpha left at 1.
            this.UnitLayout.SetTextCtrlColor(ID_TXT_UPDATE1, new Color(r, g, b));
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_UPDATE1, beforeTime);
            this.UnitLayout.SetTextCtrlColor(ID_TXT_UPDATE2, new Color(r, g, b));
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_UPDATE2, afterTime);
        }
    }
}
