/*
 * Builds and drives the confirmation window for a sortie. The constructor hands the base class
 * four static tables: the layout file with its four texture packs, fifteen view controls keyed by
 * ID, open and close animation layouts, and the yes/no button IDs. Callers then attach child
 * layouts into six slot anchors and one power anchor, set the title text, toggle the drama
 * checkbox, and show a bomdora name either as normal text or as alert text, with an optional icon.
 * Every public instance method does nothing while Enable is false.
 */
using UnityEngine;

public class ComQuestConfirmBaseUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_BTN_YES = "btn_yes";

    public const string ID_BTN_NO = "btn_no";

    public const string ID_BTN_DRAMA = "btn_drama";

    public const string ID_GRP_DRAMA = "grp_drama";

    public const string ID_ANM_WINDOW_OPEN = "anm_base_open";

    public const string ID_ANM_WINDOW_CLOSE = "anm_base_close";

    public const string ID_ATP_SLOT1 = "atp_slot1";

    public const string ID_ATP_SLOT2 = "atp_slot2";

    public const string ID_ATP_SLOT3 = "atp_slot3";

    public const string ID_ATP_SLOT4 = "atp_slot4";

    public const string ID_ATP_SLOT5 = "atp_slot5";

    public const string ID_ATP_SLOT6 = "atp_slot6";

    public const string ID_ATP_POWER = "atp_power";

    public const string ID_TXT_TITLE = "txt_title";

    public const string ID_TXT_BOMDORA = "txt_bomdora";

    public const string ID_TXT_BOMDORA_ALERT = "txt_bomdora_alert";

    public const string ID_IMG_BOMDORA = "img_bomdora";

    public const string ID_ATP_SLOT = "atp_slot";

    /// <summary>
    /// Only yes and no are listed here; btn_drama is also defined as a button in VIEW_CTRL_LIST but
    /// is not in this list.
    /// </summary>
    private static string[] BTN_ID_LIST = new string[]{
            "btn_yes",
            "btn_no"
        };

    /// <summary>
    /// Static and shared by every instance and by the static SetDataReferenceItem. The close
    /// animation entry below points at this same off-layout file.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/sortie_dtl/sortie_dtl_des_off_layout", new nsComDisp2DScreen.TexUVPath[4]
    {
        new nsComDisp2DScreen.TexUVPath("Layout/tex/sortie_dtl_pack", "Layout/tex/sortie_dtl_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist")
    });

    /// <summary>
    /// The IDs match ID_ANM_WINDOW_OPEN and ID_ANM_WINDOW_CLOSE; the open entry uses the on-layout
    /// and the close entry uses the off-layout.
    /// </summary>
    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[2]
    {
        new ComBaseUnitLayout2.AnimeLayoutPath("anm_base_open", "Layout/layout/sortie_dtl/sortie_dtl_des_on_layout"),
        new ComBaseUnitLayout2.AnimeLayoutPath("anm_base_close", "Layout/layout/sortie_dtl/sortie_dtl_des_off_layout")
    };

    /// <summary>
    /// Each entry binds layout element names to the control ID that the setters below use. Slot
    /// anchors are not in name order: slot_1 to slot_5 map to atp_slot1 to atp_slot5, and slot_f
    /// maps to atp_slot6. txt_bomdora_alert starts INVISIBLE, so only the normal bomdora text shows
    /// until SetBomdoraInfo changes it.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[15]
    {
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[2]
        {
            "btn_yes",
            "btn_sortie"
        }, "btn_yes", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.IMPORTANT, false, true),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[2]
        {
            "btn_no",
            "btn_sortie_no"
        }, "btn_no", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.WIN_CLOSE, false, true),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[3]
        {
            "set_sortie_dtl_replay",
            "btn_sortie_dtl_replay",
            "btn"
        }, "btn_drama", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHKBOX, false, true),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "set_sortie_dtl_replay" }, "grp_drama", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2ImageViewData(new string[1] { "bom_ico_orange" }, "img_bomdora", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList, 66),
        new nsComDisp2DScreen.UnitLayout2TextViewData(new string[1] { "tx_bomdra" }, "txt_bomdora", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "bomdora"),
        new nsComDisp2DScreen.UnitLayout2TextViewData(new string[1] { "tx_no_bomdra" }, "txt_bomdora_alert", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, "bomdora alert"),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "slot_5" }, "atp_slot5", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "slot_4" }, "atp_slot4", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "slot_3" }, "atp_slot3", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "slot_2" }, "atp_slot2", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "slot_1" }, "atp_slot1", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "slot_f" }, "atp_slot6", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2TextViewData(new string[1] { "tx_decision" }, "txt_title", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "common_hd_total_m" }, "atp_power", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE)
    };

    /// <summary>
    /// The base constructor runs first, and then the four static tables are assigned to it. No
    /// per-instance copies are made.
    /// </summary>
    public ComQuestConfirmBaseUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        AnimeFilePathList = ANIME_FILE_INFO_LIST;
        ButtonIdList = BTN_ID_LIST;
    }

    /// <summary>
    /// Forwards to the base helper with this class's UNIT_FILE_INFO, so the reference data is tied
    /// to this layout file.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// slotNo is zero-based and must be 0 to 5; it maps to atp_slotN with N = slotNo + 1. For
    /// example, slotNo 5 builds "atp_slot6", which is bound to slot_f. Out-of-range slots, or an
    /// anchor that is not an AbsoluteView2, are ignored silently.
    /// </summary>
    public void AddOrganizeUnit(int slotNo, Layout2 unit)
    {
        if (Enable && slotNo >= 0 && slotNo < 6)
        {
            AbsoluteView2 absoluteView = UnitLayout.GetRefView("atp_slot" + (slotNo + 1)) as AbsoluteView2;
            if (absoluteView != null)
            {
                absoluteView.AddView(unit.Root);
            }
        }
    }

    /// <summary>
    /// Attaches the root of the other unit's inner layout under atp_power. A null unit is skipped.
    /// </summary>
    public void AddBattlePowerUnit(ComBaseUnitLayout2 unit)
    {
        if (Enable && unit != null)
        {
            AbsoluteView2 absoluteView = UnitLayout.GetRefView("atp_power") as AbsoluteView2;
            if (absoluteView != null)
            {
                absoluteView.AddView(unit.UnitLayout.layout.Root);
            }
        }
    }

    public void SetTitle(string title)
    {
        if (Enable)
        {
            UnitLayout.SetTextCtrlTextData("txt_title", title);
        }
    }

    /// <summary>
    /// The drama checkbox is a button control, so its display is set through SetButtonEventDisp and
    /// not through SetRefViewDisp.
    /// </summary>
    public void SetDramaCheckBox(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            UnitLayout.SetButtonEventDisp("btn_drama", disp);
        }
    }

    /// <summary>
    /// iconNo -2 selects alert mode: the name goes to txt_bomdora_alert, which is shown with the
    /// ALERT display, and the normal text is hidden. Any other value shows the normal text and
    /// hides the alert. Traces: -2 gives alert text and no icon; -1 gives normal text and no icon;
    /// 3 gives normal text and image 3.
    /// </summary>
    public void SetBomdoraInfo(string name, int iconNo)
    {
        if (Enable)
        {
            if (iconNo == -2)
            {
                UnitLayout.SetTextCtrlTextData("txt_bomdora_alert", name);
                SetRefViewDisp("txt_bomdora", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
                SetRefViewDisp("txt_bomdora_alert", nsComDisp2DScreen.UnitLayout2.eDISP.ALERT);
            }
            else
            {
                UnitLayout.SetTextCtrlTextData("txt_bomdora", name);
                SetRefViewDisp("txt_bomdora", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp("txt_bomdora_alert", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            }
            // Only values of 0 and above pick an image; both -1 and -2 hide the icon.
            if (iconNo > -1)
            {
                UnitLayout.SetImageCtrlNo("img_bomdora", iconNo);
                SetRefViewDisp("img_bomdora", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
            }
            else
            {
                SetRefViewDisp("img_bomdora", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
            }
        }
    }
}
