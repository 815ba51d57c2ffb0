/*
 * Defines a small header close button unit. It has one button with ID comm_btn_close, visible from
 * the start, reacting on touch up and using the CLOSE sound preset. Unlike the back button, its
 * tables are instance fields, it has no SetDataReferenceItem, and its constructor takes only the
 * screen.
 */
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;
/// <summary>
/// ComCommBtnClose レイアウト管理.
/// </summary>
public class ComCommBtnCloseUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// Public so the button's control ID can be used outside this class.
    /// </summary>
    public const string ID_BTN_CLOSE = "comm_btn_close";

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/common_hd/common_hd_bt_close_s_layout",
        new TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist")
        );

    //---------------------------------------
    // ユニット内のコントロール定義.
    //---------------------------------------
    UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ButtonViewData(ID_BTN_CLOSE, new string[]{"btn"}, eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.CLOSE, true),
    };

    #region 定数
    // コンストラクタ.
    public ComCommBtnCloseUnitLayout2(Disp2DScreen2 screen = null) : base(screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }
    #endregion
}
