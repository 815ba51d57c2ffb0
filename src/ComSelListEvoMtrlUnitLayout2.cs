/*
 * Defines one selectable list row that shows a material's use count, held count, name and icon,
 * with a body button and an info button. A static table ties string IDs to nested node paths in
 * one layout asset and sets each node's initial visibility, default text and button behavior. The
 * constructor hands that table and the asset path to the base class. The two display methods then
 * show or hide the rows' parts by those IDs.
 */
using nsComDisp2DScreen;

public class ComSelListEvoMtrlUnitLayout2 : ComBaseUnitLayout2 {
    #region mdat
    public const string ID_GRP_EVO_MTRL = "grp_evo_mtrl";

    public const string ID_TXT_MTRL_USE = "txt_evo_mtrl_use";
    public const string ID_TXT_MTRL_NUM = "txt_evo_mtrl_num";
    public const string ID_TXT_MTRL_NAME = "txt_evo_mtrl_name";

    public const string ID_ATP_MTRL_ICON = "atp_evo_mtrl_icon";

    public const string ID_BTN_UNIT_BODY = "btn_unit_body";
    public const string ID_BTN_UNIT_INFO = "btn_unit_info";

    /// <summary>
    /// Layout asset plus two texture pack and UV list pairs; the constructor and
    /// SetDataReferenceItem both use it, so they refer to the same asset.
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
       "Layout/layout/sel_list/sel_list_sub_wep_up_2_layout",
       new TexUVPath[] { 
            new TexUVPath( "Layout/tex/sel_list_pack",  "Layout/tex/sel_list_pack_uvlist"),
            new TexUVPath( "Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
        }
    );

    /// <summary>
    /// Each path lists the outermost node first, and the ID is the key later passed to
    /// SetRefViewDisp. Entries with no ID only set a starting state, so the target node and the
    /// cursor start hidden. The "0" and "name" texts show until real values are written.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[] {
        //初回表示に親の表示フラグが反映されないのでいちおう
        // ウィンドウ
        new UnitLayout2RefViewData( new string[]{ "sel_list_sub_wep_evo_mtrl" }, 			ID_GRP_EVO_MTRL, UnitLayout2.eDISP.VISIBLE ), 

        // テキスト
        new UnitLayout2TextViewData( new string[]{ "sel_list_sub_wep_evo_mtrl", "sel_list_set_item_03", "tx_item_count_p", }, 			ID_TXT_MTRL_USE, UnitLayout2.eDISP.VISIBLE, "0", false),
        new UnitLayout2TextViewData( new string[]{ "sel_list_sub_wep_evo_mtrl", "sel_list_set_item_03", "tx_item_count_c", }, 			ID_TXT_MTRL_NUM, UnitLayout2.eDISP.VISIBLE, "0", false),
        new UnitLayout2TextViewData( new string[]{ "sel_list_sub_wep_evo_mtrl", "sel_list_set_item_02", "tx_item_name", }, 			ID_TXT_MTRL_NAME, UnitLayout2.eDISP.VISIBLE, "name", false),

        // アタッチメント
        new UnitLayout2RefViewData( new string[]{ "sel_list_sub_wep_evo_mtrl",	"sel_list_slot_item", }, 					ID_ATP_MTRL_ICON, UnitLayout2.eDISP.VISIBLE),

        // 遷移先
        new UnitLayout2ViewData( new string[] { "sel_list_sub_wep_evo_target" }, UnitLayout2.eDISP.INVISIBLE ),

        // ボタン
        new UnitLayout2ButtonViewData( new string[]{ "btn_sel_list_s", "btn", }, 				ID_BTN_UNIT_BODY, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.UNIT1, false, true),

        // 一時的に非表示
        new UnitLayout2ViewData( new string[] { "parts_sel_list_cur" }, UnitLayout2.eDISP.INVISIBLE),

        // ボタン
        new UnitLayout2ButtonViewData( new string[]{ "btn_sel_list_info", "btn", }, 				ID_BTN_UNIT_INFO, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NONE, false, true),
    };
    #endregion

    /// <summary>
    /// Forwards to the base overload with this row's asset info.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)   {
        SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    public ComSelListEvoMtrlUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null) : 
        base( assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }

    /// <summary>
    /// The body button gets the same visibility as the material group, so it is hidden whenever the
    /// group is hidden.
    /// </summary>
    public void SetPanelBodyDisp( UnitLayout2.eDISP disp )	{	
        SetRefViewDisp( ID_GRP_EVO_MTRL, disp );
        SetRefViewDisp( ID_BTN_UNIT_BODY, disp );

    }	
    
    /// <summary>
    /// The info button is switched on its own, apart from the body.
    /// </summary>
    public void SetPanelInfoDisp( UnitLayout2.eDISP disp )	{	
        SetRefViewDisp( ID_BTN_UNIT_INFO, disp );
    }	
}
