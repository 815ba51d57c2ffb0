/*
 * Builds one slot panel for the quest confirmation screens. It shows a base frame image chosen by
 * rarity from three UV names, a slot-number image chosen from five digit sprites, an anchor for a
 * face unit's layout, and an info button that starts hidden. The constructor assigns only the
 * layout file and the view list; no animation or button ID lists are set. Each setter does nothing
 * while Enable is false.
 */
using UnityEngine;

public class ComQuestConfirmPanelUnitLayout2 : ComBaseUnitLayout2
{
    private const string ID_IMG_BASE = "img_base";

    private const string ID_IMG_NO = "img_no";

    private const string ID_ATP_PANEL = "atp_panel";

    public const string ID_BTN_INFO = "btn_info";

    /// <summary>
    /// Indexed 0 to 2 by SetRarity; the img_base control picks its sprite from these UV names.
    /// </summary>
    private static string[] UV_LIST_SLOT_BASE = new string[3]
    {
        "parts_sortie_p_base_brw",
        "parts_sortie_p_base_silv",
        "parts_sortie_p_base_gold"
    };

    /// <summary>
    /// Indexed directly by the slotNo passed to SetSlotNoDisp, so valid indexes are 0 to 4.
    /// </summary>
    private static string[] UV_LIST_SLOT_NO = new string[5]
    {
        "parts_sortie_dtl_cur_fig_1",
        "parts_sortie_dtl_cur_fig_2",
        "parts_sortie_dtl_cur_fig_3",
        "parts_sortie_dtl_cur_fig_4",
        "parts_sortie_dtl_cur_fig_5"
    };

    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/sortie_dtl/sortie_sub_win_slot_layout", new nsComDisp2DScreen.TexUVPath[2]
    {
        new nsComDisp2DScreen.TexUVPath("Layout/tex/sortie_dtl_pack", "Layout/tex/sortie_dtl_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist")
    });

    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[4]
    {
        new nsComDisp2DScreen.UnitLayout2ImageViewData(new string[1] { "panel_base" }, "img_base", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_SLOT_BASE),
        new nsComDisp2DScreen.UnitLayout2ImageViewData(new string[1] { "parts_sortie_dtl_cur_fig" }, "img_no", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_SLOT_NO),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "common_unit" }, "atp_panel", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[2]
        {
            "btn_sortie_info",
            "btn"
        }, "btn_info", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE, false, true)
    };

    /// <summary>
    /// Unlike the confirm base layout, this constructor assigns no AnimeFilePathList and no
    /// ButtonIdList.
    /// </summary>
    public ComQuestConfirmPanelUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }

    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// Places the given layout's root inside the atp_panel anchor. The unit is skipped if that
    /// anchor is not an AbsoluteView2.
    /// </summary>
    public void AddFaceUnit(Layout2 unit)
    {
        if (Enable)
        {
            AbsoluteView2 absoluteView = UnitLayout.GetRefView("atp_panel") as AbsoluteView2;
            if (absoluteView != null)
            {
                absoluteView.AddView(unit.Root);
            }
        }
    }

    /// <summary>
    /// Rarity is clamped into three frames: 0 gives index 0, 1 gives index 1, and any other value,
    /// including negatives, gives index 2. For example, rare 4 gives "parts_sortie_p_base_gold".
    /// The disp value is applied after the image is chosen.
    /// </summary>
    public void SetRarity(int rare, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            if (rare == 0)
            {
                UnitLayout.SetImageCtrlNo("img_base", 0);
            }
            else if (rare == 1)
            {
                UnitLayout.SetImageCtrlNo("img_base", 1);
            }
            else
            {
                UnitLayout.SetImageCtrlNo("img_base", 2);
            }
            SetRefViewDisp("img_base", disp);
        }
    }

    /// <summary>
    /// slotNo is passed through unchanged as the image index, so slotNo 0 shows
    /// "parts_sortie_dtl_cur_fig_1".
    /// </summary>
    public void SetSlotNoDisp(int slotNo, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            UnitLayout.SetImageCtrlNo("img_no", slotNo);
            SetRefViewDisp("img_no", disp);
        }
    }

    public void SetFacePanelDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            SetRefViewDisp("atp_panel", disp);
        }
    }

    /// <summary>
    /// The info button is INVISIBLE in VIEW_CTRL_LIST, so this call is what makes it appear.
    /// </summary>
    public void SetInfoButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            SetRefViewDisp("btn_info", disp);
        }
    }
}
