/*
 * Builds and drives one cell in a soldier recruit list. The constructor gives the base class the
 * layout asset with its texture packs and a view table in which most views start hidden. ResetDisp
 * chooses which views are shown for a mode. SetSoldierKind and SetSoldierData fill in the icon and
 * the texts. SetPanelEnable grays the cell out and stops its button events. The setters check
 * Enable, but ResetDisp does not, so it changes visibility even when they would do nothing.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
///  兵士選択コントロール .
/// </summary>
public class ComSelListSolUnitLayout2 : ComBaseUnitLayout2
{
    /// <summary>
    /// SCOUT shows the button and all soldier info; DISMISS shows only the body button.
    /// </summary>
    public enum eDispType
    {
        SCOUT,  // 採用
        DISMISS,    // 解雇
        NUM,
    }

    /// <summary>
    /// SetSoldierKind casts these values to an index into ImageIdPurser.Instance.WepImgList, so the
    /// order must match that list; DUMMY holds index 4, which puts HAMMER at 5.
    /// </summary>
    public enum eSoldierKindId
    {
        BSWORD,
        SWORD,
        SHELD,
        BOW,
        DUMMY,  // 空白
        HAMMER,
        NUM,
    }

    public const string ID_BTN_UNIT_BODY     = "btn_unit_body";
    public const string ID_TXT_COST     = "txt_cost";
    public const string ID_TXT_SPECIFIC = "txt_specific";
    public const string ID_TXT_NAME     = "txt_name";
    public const string ID_TXT_LEVEL    = "txt_level";
    public const string ID_IMG_SOL_ICON = "img_sol_icon";

    public const string ID_ATP_FACE_UNIT = "atp_face_unit";

    /// <summary>
    /// Unlike some list cells, the screen argument has no default and no button id list is handed
    /// to the base class.
    /// </summary>
    public ComSelListSolUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen) : base(assetLoadFg, screen)
    {
        // Every view except the face slot and the soldier icon starts INVISIBLE and is shown
        // through ResetDisp or the setters.
        UnitFilePath  = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }

    //--------------------------------------------------.
    //
    //-- デフォルト系パラメータ .
    //
    //--------------------------------------------------.

    /// <summary>
    /// パネルのデータ .
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
                                           "Layout/layout/sel_list/sel_list_sub_sol_recruit_layout",
                                           new TexUVPath[] {
                                               new TexUVPath("Layout/tex/sel_list_pack",
                                                             "Layout/tex/sel_list_pack_uvlist"),
                                               new TexUVPath("Layout/tex/common_unit_pack",
                                                             "Layout/tex/common_unit_pack_uvlist")
                                           });

    /// <summary>
    /// UVテーブル兵士選択ユニット .
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST =
    {
        // 選択ユニットのベース
        new UnitLayout2ViewData(new string[] { "parts_sel_list_fr_off" }, UnitLayout2.eDISP.INVISIBLE),

        // 兵士情報
        new UnitLayout2TextViewData(ID_TXT_COST,     new string[] { "sel_list_set_cost", "tx_cost" },        UnitLayout2.eDISP.INVISIBLE, "cost",  false),
        new UnitLayout2TextViewData(ID_TXT_SPECIFIC, new string[] { "sel_list_set_sol_01", "tx_sol_chara" }, UnitLayout2.eDISP.INVISIBLE, "sq",    false),
        new UnitLayout2TextViewData(ID_TXT_NAME,     new string[] { "sel_list_set_sol_00", "tx_sol_name" },  UnitLayout2.eDISP.INVISIBLE, "name",  false),
        new UnitLayout2TextViewData(ID_TXT_LEVEL,    new string[] { "sel_list_set_sol_00", "tx_sol_lv" },    UnitLayout2.eDISP.INVISIBLE, "level", false),
        new UnitLayout2ImageViewData(ID_IMG_SOL_ICON, new string[] { "sel_list_set_sol_00", "icon_common_unit_sol" }, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.WepImgList, 0),

        // face.
        new UnitLayout2RefViewData(ID_ATP_FACE_UNIT, new string[] { "sel_list_slot_unit" }, UnitLayout2.eDISP.VISIBLE),

        new UnitLayout2ButtonViewData(ID_BTN_UNIT_BODY, new string[] { "btn_sel_list_s", "btn" }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.UNIT2, false),
    };

    //---------------------------------------------.
    //
    //-- 外部から呼ばれる関数 .
    //
    //---------------------------------------------.

    /// <summary>
    /// 参照アイテムのデータのセット .
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        // The layout path passed here is the same static one the constructor uses, so reference
        // data and instances share one asset set.
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// 指定されたボタンの表示、非表示 .
    /// </summary>
    public void ResetDisp(eDispType type)
    {
        // Everything is hidden first, so switching from SCOUT to DISMISS leaves no stale info
        // visible; NUM or any other value leaves the whole cell hidden.
        SetRefViewDispAll(UnitLayout2.eDISP.INVISIBLE);
        switch(type)
        {
            case eDispType.SCOUT:
                SetRefViewDisp(ID_BTN_UNIT_BODY,   UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_TXT_COST,      UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_TXT_SPECIFIC, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_TXT_NAME,     UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_TXT_LEVEL,    UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_IMG_SOL_ICON, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_ATP_FACE_UNIT, UnitLayout2.eDISP.VISIBLE);
                break;
            case eDispType.DISMISS:
                SetRefViewDisp(ID_BTN_UNIT_BODY, UnitLayout2.eDISP.VISIBLE);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 兵種セット .
    /// </summary>
    public void SetSoldierKind(eSoldierKindId id)
    {
        // The icon is made visible even if ResetDisp hid it, e.g. in DISMISS mode; BOW is 3 and
        // selects the fourth image in the list.
        if (Enable)
        {
            // 兵種
            UnitLayout.SetImageCtrlNo(ID_IMG_SOL_ICON, (int)id);
            SetRefViewDisp(ID_IMG_SOL_ICON,UnitLayout2.eDISP.VISIBLE);
        }
    }

    /// <summary>
    /// 兵士データのセット .
    /// </summary>
    public void SetSoldierData(string name, int level, int price, string sq)
    {
        if (Enable)
        {
            UnitLayout.SetTextCtrlTextData(ID_TXT_NAME, name);
            // Level and price are shown as plain integer strings, e.g. 12 becomes "12", while sq
            // goes into the specific text unchanged.
            UnitLayout.SetTextCtrlTextData(ID_TXT_LEVEL, level.ToString());
            UnitLayout.SetTextCtrlTextData(ID_TXT_COST, price.ToString());
            UnitLayout.SetTextCtrlTextData(ID_TXT_SPECIFIC, sq);
        }
    }

    /// <summary>
    /// Enable状態 .
    /// </summary>
    public void SetPanelEnable(bool enable)
    {
        if (Enable)
        {
            // Only the root display mode and the body button's event state change here; the
            // visibility of the child views set by ResetDisp stays as it was.
            if (enable)
            {
                SetRootViewDisp(UnitLayout2.eDISP.VISIBLE);
                UnitLayout.SetButtonEventDisp(ID_BTN_UNIT_BODY, UnitLayout2.eDISP.VISIBLE);
            }
            else
            {
                SetRootViewDisp(UnitLayout2.eDISP.GLAYOUT);             // グレー表示にする
                UnitLayout.SetButtonEventDisp(ID_BTN_UNIT_BODY, UnitLayout2.eDISP.INVISIBLE); // イベントを発生させなくする
            }
        }
    }
}
