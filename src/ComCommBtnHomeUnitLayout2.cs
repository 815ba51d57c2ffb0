/*
 * Defines a header home button unit. It has one button with ID comm_btn_home, visible from the
 * start, reacting on touch up and using the HOME sound preset. Its last view data argument is
 * false, where the back and close buttons pass true. The tables are instance fields and the
 * constructor takes only the screen.
 */
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;
/// <summary>
/// ComCommBtnHome レイアウト管理.
/// </summary>
public class ComCommBtnHomeUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// Public so the button's control ID can be used outside this class.
    /// </summary>
    public const string ID_BTN_HOME = "comm_btn_home";

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/common_hd/common_hd_bt_home_layout",
        new TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist")
        );

    //---------------------------------------
    // ユニット内のコントロール定義.
    //---------------------------------------
    UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ButtonViewData(ID_BTN_HOME, new string[]{"btn"}, eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.HOME, false),
    };

    #region 定数
    // コンストラクタ.
   
    public ComCommBtnHomeUnitLayout2(Disp2DScreen2 screen = null) : base(screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }
    #endregion
}
