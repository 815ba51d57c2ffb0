/*
 * Fills one reward entry panel: a name text, a count text, an item icon and a base plate chosen by
 * rarity. The constructor binds the shared layout path and control list. SetData then writes both
 * texts and picks image numbers for the icon and the plate, and does nothing while the unit is not
 * enabled.
 */
using SelreVio;
using nsComDisp2DScreen;
using UnityEngine;

public class ComCorpsEventRankItemPanelUnitLayout2 : ComBaseUnitLayout2
{
    /********************************************************** 定数 */
    public const string ID_TXT_ITEM_COUNT = "txt_item_count";

    public const string ID_TXT_ITEM_NAME = "txt_item_name";

    public const string ID_IMG_ITEM_ICON = "img_item_icon";

    public const string ID_IMG_ITEM_BASE = "img_item_base";

    /********************************************************** メンバ変数 */
    private static string[] UV_LIST_BASE = new string[]
    {
        "parts_cps_item_plate",
        "parts_cps_item_plate_bro",
        "parts_cps_item_plate_sil",
        "parts_cps_item_plate_gol",
        "parts_cps_item_plate_pla",
        "parts_cps_item_plate_dia"
    };

    /// <summary>
    /// Besides the panel's own pack, two common item icon packs are loaded with this layout.
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/corps2/corps2_reward_list_layout",
        new TexUVPath[]
        {
        new TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist"),
        new TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
        new TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist")
        });

    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2TextViewData(
                    ID_TXT_ITEM_COUNT,
                    new string[] { "tx_corps_item_count" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        new UnitLayout2TextViewData(
                    ID_TXT_ITEM_NAME,
                    new string[] { "tx_corps_item_name" },
                    UnitLayout2.eDISP.VISIBLE
                ),
        new UnitLayout2ImageViewData(
                    ID_IMG_ITEM_ICON,
                    new string[] { "dummy_cps_item" },
                    UnitLayout2.eDISP.VISIBLE,
                    ImageIdPurser.Instance.ItemImgList4Enh,
                    1
                ),
        new UnitLayout2ImageViewData(
                    ID_IMG_ITEM_BASE,
                    new string[] { "item_plate" },
                    UnitLayout2.eDISP.VISIBLE,
                    UV_LIST_BASE,
                    0
                )
    };

    public ComCorpsEventRankItemPanelUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) :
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

    /// <summary>
    /// The count arrives already formatted as a string. itemNo goes to the icon control unchanged,
    /// while rare is first converted to a plate index.
    /// </summary>
    public void SetData(string name, string num, int itemNo, int rare)
    {
        if (this.Enable)
        {
            /********** 設定 */
            ////
            // アイテムネーム
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_NAME, name);

            // アイテム数
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_COUNT, num);
            ////
            // アイコン画像
            this.UnitLayout.SetImageCtrlNo(ID_IMG_ITEM_ICON, itemNo);

            ////
            // ベース画像
            // レアリティ単体で設定しているので強制的に1(アイテム)
            int uvIdx = ImageIdPurser.Instance.GetRareToIdx(rare, 1);
            // GetRareToIdx returns -1 when it has no index for the rarity. In that case plate 0 is
            // shown instead of passing -1 to the image control; any other result, such as 2, is
            // passed through unchanged.
            if (uvIdx != -1)
            {
                this.UnitLayout.SetImageCtrlNo(ID_IMG_ITEM_BASE, uvIdx);
            }
            else
            {
                this.UnitLayout.SetImageCtrlNo(ID_IMG_ITEM_BASE, 0);
            }
        }
    }
}
