/*
 * Shows a battle power value in the medium header layout. The constructor hands the base this
 * layout path and its one text control, and SetBattlePoint writes the given string into that text
 * while Enable is true. Unlike the static tables in most classes here, the layout path and control
 * list are instance fields, and the base is built from the screen alone.
 */
using nsComDisp2DScreen;
using eDISP = nsComDisp2DScreen.UnitLayout2.eDISP;
/// <summary>
/// ComBattlePowerMiddle レイアウト管理.
/// </summary>
public class ComBattlePowerMiddleUnitLayout2 : ComBaseUnitLayout2
{
    //ポイント
    private const string ID_TXT_POINT = "txt_point";          //テキストポイント

    //---------------------------------------
    // UnitFile読み込み設定.
    //---------------------------------------
    UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
        ("Layout/layout/common_hd/common_hd_total_m_layout",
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
   
    public ComBattlePowerMiddleUnitLayout2(Disp2DScreen2 screen = null) : base(screen)
    {
        // These are instance fields, so each instance assigns its own newly built tables.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }
    #endregion


    //ポイント
    /// <summary>
    /// 戦闘力の設定
    /// </summary>
    public void SetBattlePoint(string point)
    {
        if (Enable)
        {
            // The string is shown exactly as given, with no number formatting here.
            this.UnitLayout.SetTextCtrlTextData(ID_TXT_POINT, point);            
        }
    }
}
