/*
 * Sets up a battle power display on the small header layout. It uses the same single text control,
 * ID txt_point with initial text "point", as the medium unit. Its constructor only hands the base
 * the layout path and control list. Both are instance fields, so every instance builds its own
 * tables.
 */
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;
/// <summary>
/// ComBattlePowerSmall レイアウト管理.
/// </summary>
public class ComBattlePowerSmallUnitLayout2 : ComBaseUnitLayout2
{
    //ポイント
    private const string ID_TXT_POINT = "txt_point";          //テキストポイント

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/common_hd/common_hd_total_s_layout",
        new TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist")
        );

    //---------------------------------------
    // ユニット内のコントロール定義.
    //---------------------------------------
    UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2TextViewData(new string[]{"tx_common_hd_total"}, ID_TXT_POINT, eDISP.VISIBLE, "point", false),
    };

    #region 定数
    // コンストラクタ.
   
    public ComBattlePowerSmallUnitLayout2(Disp2DScreen2 screen = null) : base(screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }
    #endregion
}
