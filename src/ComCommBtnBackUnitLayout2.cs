/*
 * Defines a header back button unit. It has one button with ID comm_btn_back, visible from the
 * start, reacting on touch up and using the BACK sound preset. The layout path and control list
 * are static, so the static SetDataReferenceItem can pass UNIT_FILE_INFO to the base helper
 * without an instance.
 */
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;

/// <summary>
/// ComCommBtnBack レイアウト管理.
/// </summary>
public class ComCommBtnBackUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// Public so the button's control ID can be used outside this class. It is the ID registered in
    /// VIEW_CTRL_LIST.
    /// </summary>
    public const string ID_BTN_BACK = "comm_btn_back";

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/common_hd/common_hd_bt_back_layout",
        new TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist")
        );

    //---------------------------------------
    // ユニット内のコントロール定義.
    //---------------------------------------
    static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]
    {
        new UnitLayout2ButtonViewData(ID_BTN_BACK, new string[]{"btn"}, eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.BACK, true),
    };

    #region 定数
    // コンストラクタ.
    public ComCommBtnBackUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }

    /// <summary>
    /// 参照するレイアウト切替え
    /// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
        // Hands the base helper the same static layout and texture paths this unit loads.
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
    #endregion
}
