/*
 * Builds and drives the quest detail mask window. It binds twenty-four controls: quest texts, a
 * sortie button with guide text, four rarity frames and unit anchors, a deck button, next and
 * previous organization buttons, a boss group with an HP gauge and icon, a bomdora guide group,
 * and a power anchor. The constructor registers the layout, the views, the open and close
 * animations, and four button IDs with the base class. Each public instance method does nothing
 * while Enable is false.
 */
using UnityEngine;

public class ComQuestDtlMaskUnitLayout2 : ComBaseUnitLayout2
{
    public const string ID_ANM_WINDOW_OPEN = "anm_mask_open";

    public const string ID_ANM_WINDOW_CLOSE = "anm_mask_close";

    public const string ID_TXT_RECOMMED_LEVEL = "txt_recommed_level";

    public const string ID_TXT_TITLE = "txt_title";

    public const string ID_TXT_DESC = "txt_desc";

    public const string ID_TXT_ORG_NUM = "txt_org_num";

    public const string ID_ATP_CLOSE = "atp_close";

    public const string ID_BTN_SORTIE = "btn_sortie";

    public const string ID_TXT_GUIDE = "txt_guide";

    /// <summary>
    /// The numbered constants are offset by one from their values: ID_IMG_ICON1 is "img_icon0" and
    /// ID_ATP_ICON1 is "atp_icon0". SetRarity builds "img_icon" + slotNo, so its slotNo is
    /// zero-based.
    /// </summary>
    public const string ID_IMG_ICON4 = "img_icon3";

    public const string ID_IMG_ICON3 = "img_icon2";

    public const string ID_IMG_ICON2 = "img_icon1";

    public const string ID_IMG_ICON1 = "img_icon0";

    public const string ID_ATP_ICON4 = "atp_icon3";

    public const string ID_ATP_ICON3 = "atp_icon2";

    public const string ID_ATP_ICON2 = "atp_icon1";

    public const string ID_ATP_ICON1 = "atp_icon0";

    public const string ID_BTN_DECK = "btn_deck";

    public const string ID_GRP_BOSS = "grp_boss";

    public const string ID_SWF_BOSS_HP = "swf_boss_hp";

    public const string ID_IMG_BOSS_ICON = "img_boss_icon";

    public const string ID_BTN_ORG_NEXT = "btn_org_next";

    public const string ID_BTN_ORG_PREV = "btn_org_prev";

    public const string ID_GRP_BOMDORA_GUIDE = "grp_bomdora_guide";

    public const string ID_TXT_BOMDORA_GUIDE = "txt_bomdora_guide";

    public const string ID_ATP_POWER = "atp_power";

    public const string ID_IMG_ICON = "img_icon";

    public const string ID_ATP_ICON = "atp_icon";

    /// <summary>
    /// These cover every button in VIEW_CTRL_LIST.
    /// </summary>
    private static string[] BTN_ID_LIST = new string[4]
    {
        "btn_sortie",
        "btn_deck",
        "btn_org_next",
        "btn_org_prev"
    };

    /// <summary>
    /// Shared by all four img_icon controls. The third entry is "parts_qst_slot_00", not the gold
    /// frame used by the panel layout.
    /// </summary>
    private static string[] UV_LIST_SLOT_BASE = new string[3]
    {
        "parts_sortie_p_base_brw",
        "parts_sortie_p_base_silv",
        "parts_qst_slot_00"
    };

    private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/sortie_dtl/sortie_dtl_mask_off_layout", new nsComDisp2DScreen.TexUVPath[4]
    {
        new nsComDisp2DScreen.TexUVPath("Layout/tex/sortie_dtl_pack", "Layout/tex/sortie_dtl_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/ico_boss_01_pack", "Layout/tex/ico_boss_01_pack_uvlist"),
        new nsComDisp2DScreen.TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist")
    });

    private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[2]
    {
        new ComBaseUnitLayout2.AnimeLayoutPath("anm_mask_open", "Layout/layout/sortie_dtl/sortie_dtl_mask_on_layout"),
        new ComBaseUnitLayout2.AnimeLayoutPath("anm_mask_close", "Layout/layout/sortie_dtl/sortie_dtl_mask_off_layout")
    };

    /// <summary>
    /// Most entries pass the control ID before the element names; the final atp_power entry uses
    /// the names-first form seen in the other layouts. grp_boss and grp_bomdora_guide start
    /// INVISIBLE. The boss gauge and icon share "boss_arrival" as their first element with
    /// grp_boss, and the guide text sits under the guide group's element.
    /// </summary>
    private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[24]
    {
        new nsComDisp2DScreen.UnitLayout2TextViewData("txt_recommed_level", new string[1] { "tx_quest_dif" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty, true),
        new nsComDisp2DScreen.UnitLayout2TextViewData("txt_title", new string[1] { "tx_quest_name" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty, true),
        new nsComDisp2DScreen.UnitLayout2TextViewData("txt_desc", new string[1] { "tx_quest_detail" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty),
        new nsComDisp2DScreen.UnitLayout2TextViewData("txt_org_num", new string[1] { "tx_org_num" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty),
        new nsComDisp2DScreen.UnitLayout2RefViewData("atp_close", new string[1] { "common_hd_bt_close_s" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData("btn_sortie", new string[2]
        {
            "btn_sortie",
            "btn_01"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.IMPORTANT),
        new nsComDisp2DScreen.UnitLayout2TextViewData("txt_guide", new string[1] { "tx_guide_unlock" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty),
        new nsComDisp2DScreen.UnitLayout2ImageViewData("img_icon3", new string[1] { "parts_sel_list_slot_4" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_SLOT_BASE),
        new nsComDisp2DScreen.UnitLayout2ImageViewData("img_icon2", new string[1] { "parts_sel_list_slot_3" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_SLOT_BASE),
        new nsComDisp2DScreen.UnitLayout2ImageViewData("img_icon1", new string[1] { "parts_sel_list_slot_2" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_SLOT_BASE),
        new nsComDisp2DScreen.UnitLayout2ImageViewData("img_icon0", new string[1] { "parts_sel_list_slot_1" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_SLOT_BASE),
        new nsComDisp2DScreen.UnitLayout2RefViewData("atp_icon3", new string[1] { "common_unit_4" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData("atp_icon2", new string[1] { "common_unit_3" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData("atp_icon1", new string[1] { "common_unit_2" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2RefViewData("atp_icon0", new string[1] { "common_unit_1" }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData("btn_deck", new string[2]
        {
            "btn_deck",
            "btn_org"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL),
        new nsComDisp2DScreen.UnitLayout2RefViewData("grp_boss", new string[1] { "boss_arrival" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
        new nsComDisp2DScreen.UnitLayout2SwfViewData("swf_boss_hp", new string[2]
        {
            "boss_arrival",
            "boss_hp_gauge"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, InitHpBarSwf),
        new nsComDisp2DScreen.UnitLayout2ImageViewData("img_boss_icon", new string[2]
        {
            "boss_arrival",
            "ex_boss_ico"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.BossImgList),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData("btn_org_next", new string[2]
        {
            "btn_org_next",
            "btn_right"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.TAB),
        new nsComDisp2DScreen.UnitLayout2ButtonViewData("btn_org_prev", new string[2]
        {
            "btn_org_prev",
            "btn_left"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.TAB),
        new nsComDisp2DScreen.UnitLayout2RefViewData("grp_bomdora_guide", new string[1] { "parts_sortie_dtl_guide" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
        new nsComDisp2DScreen.UnitLayout2TextViewData("txt_bomdora_guide", new string[2]
        {
            "parts_sortie_dtl_guide",
            "tx_sortie_dtl_guide"
        }, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, string.Empty),
        new nsComDisp2DScreen.UnitLayout2RefViewData(new string[1] { "common_hd_total_m" }, "atp_power", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE)
    };

    /// <summary>
    /// The base constructor runs first, and then all four static tables are assigned.
    /// </summary>
    public ComQuestDtlMaskUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen)
        : base(assetLoadFg, screen)
    {
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        AnimeFilePathList = ANIME_FILE_INFO_LIST;
        ButtonIdList = BTN_ID_LIST;
    }

    /// <summary>
    /// Set up as the gauge's init callback. It creates a sprite animation from the sortie detail
    /// animation list and stops it at once, so the gauge stays still until SetBossHpBar drives it.
    /// </summary>
    private static void InitHpBarSwf(SwfView2 view)
    {
        SpriteAnime sprite = new SpriteAnime();
        sprite.SetAnime(0, nsSORTIE_DTL.sortie_dtl_anm_data.AnmList, 427);
        sprite.UseAnimeMatrix = true;
        sprite.Stop();
        view.Sprite = sprite;
    }

    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// Attaches the root of the other unit's inner layout under atp_power. A null unit, or an
    /// anchor that is not an AbsoluteView2, is skipped.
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

    /// <summary>
    /// Before the text is set, txt_desc gets a black base color and rich color handling. The same
    /// tx_quest_detail element is set to white in the first two animation layouts, so those two
    /// need at least two entries and must contain that element. The title and description are
    /// written last.
    /// </summary>
    public void SetTitle(string title, string desc)
    {
        if (Enable)
        {
            string[] stateName = new string[1] { "tx_quest_detail" };
            UnitLayout.GetRefView("txt_desc").BaseCol = Color.black;
            UnitLayout.SetTextCtrlUseRichColor2("txt_desc");
            AnimeUnitLayoutList[0].GetViewBase(stateName).BaseCol = Color.white;
            AnimeUnitLayoutList[1].GetViewBase(stateName).BaseCol = Color.white;
            UnitLayout.SetTextCtrlTextData("txt_title", title);
            UnitLayout.SetTextCtrlTextData("txt_desc", desc);
        }
    }

    public void SetRecommedLevel(string msg)
    {
        if (Enable)
        {
            UnitLayout.SetTextCtrlTextData("txt_recommed_level", msg);
        }
    }

    /// <summary>
    /// slotNo is appended to "img_icon" with no range check; valid IDs are img_icon0 to img_icon3.
    /// For example, slotNo 2 gives "img_icon2", which is bound to parts_sel_list_slot_3. For rare,
    /// 0 and 1 pick the brown and silver frames, and any other value picks "parts_qst_slot_00".
    /// </summary>
    public void SetRarity(int slotNo, int rare)
    {
        if (Enable)
        {
            if (rare == 0)
            {
                UnitLayout.SetImageCtrlNo("img_icon" + slotNo, 0);
            }
            else if (rare == 1)
            {
                UnitLayout.SetImageCtrlNo("img_icon" + slotNo, 1);
            }
            else
            {
                UnitLayout.SetImageCtrlNo("img_icon" + slotNo, 2);
            }
        }
    }

    /// <summary>
    /// The leading empty string makes the expression a string concatenation. For example, no 2 and
    /// max 5 give "2/5".
    /// </summary>
    public void SetOrgNum(int no, int max)
    {
        if (Enable)
        {
            UnitLayout.SetTextCtrlTextData("txt_org_num", string.Empty + no + "/" + max);
        }
    }

    public void SetBossDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            SetRefViewDisp("grp_boss", disp);
        }
    }

    public void SetBossImageNo(int no, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            UnitLayout.SetImageCtrlNo("img_boss_icon", no);
            SetRefViewDisp("img_boss_icon", disp);
        }
    }

    /// <summary>
    /// Plays the gauge sprite stopped in InitHpBarSwf, passing per as the final argument, and then
    /// applies disp to the gauge.
    /// </summary>
    public void SetBossHpBar(float per, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            UnitLayout.SetSwfPlay("swf_boss_hp", 0, 1, per);
            SetRefViewDisp("swf_boss_hp", disp);
        }
    }

    /// <summary>
    /// The text is written even when disp hides it; the display change applies to the whole guide
    /// group, not just the text.
    /// </summary>
    public void SetBomDoraGuideDisp(string msg, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            UnitLayout.SetTextCtrlTextData("txt_bomdora_guide", msg);
            SetRefViewDisp("grp_bomdora_guide", disp);
        }
    }

    /// <summary>
    /// The message goes to txt_guide, but disp is applied to btn_sortie; txt_guide's own display is
    /// not changed here.
    /// </summary>
    public void SetSortieButtonDisp(string msg, nsComDisp2DScreen.UnitLayout2.eDISP disp)
    {
        if (Enable)
        {
            UnitLayout.SetTextCtrlTextData("txt_guide", msg);
            SetRefViewDisp("btn_sortie", disp);
        }
    }
}
