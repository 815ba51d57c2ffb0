/*
 * Drives one info plate of a selection list that can show a weapon, a soldier or an item, built on
 * ComBaseUnitLayout2. The constructor gives the base class three things: the layout asset and
 * texture packs, a table that binds each ID constant to a node path and its initial display, and
 * the info-button IDs. Later calls reach nodes only through those IDs. A caller attaches the
 * optional face and item image panels through UnitFace and UnitItem, picks the visible group with
 * SetPanelType, and fills it with SetWeaponInfo, SetSoldierInfo or SetItemInfo. Selection marks go
 * on top with SetCursorMark and SetCursorMark2. Those six setters do nothing while Enable is
 * false; SetWeaponMainInfoSw has no such check.
 */
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// sel_listのinfoプレート
/// </summary>
public class ComSelListInfoUnitLayout2 : ComBaseUnitLayout2 {
    /// <summary>
    /// Each value is cast to int and used as the image number of a cursor control, so it indexes
    /// UV_LIST_SEL_MARK. NONE (0) and SET_SELECT (11) both map to the same select image, and NUM
    /// (18) equals that list's length. A new value therefore needs a matching entry at the same
    /// position in the list.
    /// </summary>
    public enum eCursorMark
    {
        NONE = 0,
        SET_01 = 1,
        SET_02 = 2,
        SET_03 = 3,
        SET_04 = 4,
        SET_05 = 5,
        SET_06 = 6,
        SET_07 = 7,
        SET_08 = 8,
        SET_09 = 9,
        SET_10 = 10,
        SET_SELECT = 11,
        SET_LOCK = 12,
        SET_EQUIP = 13,
        SET_ORG = 14,
        SET_LEADER = 15,
        SET_TRAVEL = 16,
        SET_ORG_SUB = 17,

        NUM
    }

    /// <summary>
    /// Chooses which of the three groups SetPanelType shows. NUM has no case there, so passing it
    /// changes nothing.
    /// </summary>
    public enum ePanelType
    {
        WEAPON = 0,
        SOLDIER,
        ITEM,

        NUM
    }

    /// <summary>
    /// IDs for the item group. The ID constants are the keys VIEW_CTRL_LIST binds to layout nodes,
    /// and every later show, hide, text or image call looks a node up by one of them.
    /// </summary>
    public const string ID_GRP_ITEM = "grp_item";

    public const string ID_TXT_ITEM_NUM = "txt_item_num";

    public const string ID_TXT_ITEM_MAX = "txt_item_max";

    public const string ID_TXT_ITEM_CATEGORY = "txt_item_category";

    public const string ID_TXT_ITEM_NAME = "txt_item_name";

    public const string ID_ATP_ITEM_PANEL = "atp_item_panel";

    public const string ID_BTN_ITEM_INFO = "btn_item_info";

    /// <summary>
    /// IDs for the soldier group. Its description and stats sub-groups both start hidden, and
    /// SetSoldierInfo makes exactly one of them visible.
    /// </summary>
    public const string ID_GRP_SOLDIER = "grp_soldier";

    public const string ID_GRP_SOLDIER_DESC = "grp_soldier_desc";

    public const string ID_TXT_SOLDIER_DESC_GUIDE = "txt_soldier_desc_guide";

    public const string ID_GRP_SOLDIER_STATE = "grp_soldier_state";

    public const string ID_TXT_SOLDIER_DEF = "txt_soldier_def";

    public const string ID_TXT_SOLDIER_ATK = "txt_soldier_atk";

    public const string ID_TXT_SOLDIER_VIT = "txt_soldier_vit";

    public const string ID_TXT_SOLDIER_SKILL = "txt_soldier_skill";

    public const string ID_TXT_SOLDIER_LEVEL = "txt_soldier_level";

    public const string ID_TXT_SOLDIER_NAME = "txt_soldier_name";

    public const string ID_ATP_SOLDIER_PANEL = "atp_soldier_panel";

    public const string ID_BTN_SOLDIER_INFO = "btn_soldier_info";

    /// <summary>
    /// IDs for the weapon group. Skill slots 1 to 3 sit under the skill-all node, while the org
    /// skill row, stats, name, level, lock icons and stars sit under the weapon group node.
    /// </summary>
    public const string ID_GRP_WEAPON = "grp_weapon";

    public const string ID_IMG_WEAPON_BASE = "grp_weapon_base";

    public const string ID_GRP_WEAPON_SKILL = "grp_weapon_skill";

    public const string ID_GRP_WEAPON_SKILL3 = "grp_weapon_skill3";

    public const string ID_IMG_WEAPON_SKILL3_ICON = "img_weapon_skill3_icon";

    public const string ID_TXT_WEAPON_SKILL3_LV = "txt_weapon_skill3_lv";

    public const string ID_TXT_WEAPON_SKILL3_NAME = "txt_weapon_skill3_name";

    public const string ID_GRP_WEAPON_SKILL2 = "grp_weapon_skill2";

    public const string ID_IMG_WEAPON_SKILL2_ICON = "img_weapon_skill2_icon";

    public const string ID_TXT_WEAPON_SKILL2_LV = "txt_weapon_skill2_lv";

    public const string ID_TXT_WEAPON_SKILL2_NAME = "txt_weapon_skill2_name";

    public const string ID_GRP_WEAPON_SKILL1 = "grp_weapon_skill1";

    public const string ID_IMG_WEAPON_SKILL1_ICON = "img_weapon_skill1_icon";

    public const string ID_TXT_WEAPON_SKILL1_LV = "txt_weapon_skill1_lv";

    public const string ID_TXT_WEAPON_SKILL1_NAME = "txt_weapon_skill1_name";

    public const string ID_GRP_WEAPON_ST = "grp_weapon_st";

    public const string ID_TXT_WEAPON_ST_DEF = "txt_weapon_st_def";

    public const string ID_TXT_WEAPON_ST_ATK = "txt_weapon_st_atk";

    public const string ID_TXT_WEAPON_ST_VIT = "txt_weapon_st_vit";

    public const string ID_GRP_WEAPON_ORG_SKILL = "grp_weapon_org_skill";

    public const string ID_TXT_WEAPON_ORG_SKILL_LV = "txt_weapon_org_skill_lv";

    public const string ID_TXT_WEAPON_ORG_SKILL_NAME = "txt_weapon_org_skill_name";

    public const string ID_IMG_WEAPON_ORG_SKILL_ICON = "txt_weapon_org_skill_icon";

    public const string ID_GRP_WEAPON_INFO = "grp_weapon_info";

    public const string ID_REF_WEAPON_UNLOCK = "ref_weapon_unlock";

    public const string ID_REF_WEAPON_LOCK = "ref_weapon_lock";

    public const string ID_TXT_WEAPON_LEVEL = "txt_weapon_level";

    public const string ID_TXT_WEAPON_NAME = "txt_weapon_name";

    /// <summary>
    /// Seven star nodes. SetWeaponInfo hides all of them, then shows a run starting at RARE_1 whose
    /// length depends on rarity.
    /// </summary>
    public const string ID_REF_WEAPON_RARE_7 = "ref_weapon_rare_7";

    public const string ID_REF_WEAPON_RARE_6 = "ref_weapon_rare_6";

    public const string ID_REF_WEAPON_RARE_5 = "ref_weapon_rare_5";

    public const string ID_REF_WEAPON_RARE_4 = "ref_weapon_rare_4";

    public const string ID_REF_WEAPON_RARE_3 = "ref_weapon_rare_3";

    public const string ID_REF_WEAPON_RARE_2 = "ref_weapon_rare_2";

    public const string ID_REF_WEAPON_RARE_1 = "ref_weapon_rare_1";

    public const string ID_IMG_WEAPON_KIND = "img_weapon_kind";

    public const string ID_ATP_WEAPON_PANEL = "atp_weapon_panel";

    public const string ID_BTN_WEAPON_INFO = "btn_weapon_info";

    /// <summary>
    /// Two cursor image nodes that both draw from UV_LIST_SEL_MARK, so they can show different
    /// marks at once. Each Set...Info method hides both before writing data.
    /// </summary>
    public const string ID_IMG_CURSOR2 = "img_cursor2";

    public const string ID_IMG_CURSOR = "img_cursor";


#region Private params

    /// <summary>
    /// Buttons handed to the base class as ButtonIdList. Each Set...Info call applies the entry's
    /// unitNo to all buttons through SetButtonEventNoToAll.
    /// </summary>
    private static string[] BTN_ID_LIST = new string[]
    {
        ID_BTN_ITEM_INFO,
        ID_BTN_SOLDIER_INFO,
        ID_BTN_WEAPON_INFO,
    };

    /// <summary>
    /// Frame images for the weapon base, chosen by the index ImageIdPurser.GetRareToIdx returns in
    /// SetWeaponInfo. The list has five entries, indices 0 to 4, and a returned -1 leaves the
    /// current frame unchanged.
    /// </summary>
    private static string[] UV_LIST_PANEL_BASE = new string[]
    {
        "parts_sel_list_fr_bro",
        "parts_sel_list_fr_sil",
        "parts_sel_list_fr_gol",
        "parts_sel_list_fr_pla",
        "parts_sel_list_fr_dia",
    };

    /// <summary>
    /// Cursor mark images in eCursorMark order. Indices 0 and 11 are both the select image, 1 to 10
    /// are the numbered set marks, and 12 to 17 are lock, equip, edit, edit lead, travel and edit
    /// sub.
    /// </summary>
    private static string[] UV_LIST_SEL_MARK = new string[]
    {
        "parts_sel_list_cur_select",
        "parts_sel_list_cur_set_1",
        "parts_sel_list_cur_set_2",
        "parts_sel_list_cur_set_3",
        "parts_sel_list_cur_set_4",
        "parts_sel_list_cur_set_5",
        "parts_sel_list_cur_set_6",
        "parts_sel_list_cur_set_7",
        "parts_sel_list_cur_set_8",
        "parts_sel_list_cur_set_9",
        "parts_sel_list_cur_set_10",
        "parts_sel_list_cur_select",
        "parts_sel_list_cur_lock",
        "parts_sel_list_cur_equip",
        "parts_sel_list_cur_edit",
        "parts_sel_list_cur_edit_lead",
        "parts_sel_list_cur_travel",
        "parts_sel_list_cur_edit_sub",
    };

    /// <summary>
    /// Layout asset plus two texture-pack and UV-list pairs. The constructor assigns it to
    /// UnitFilePath, and SetDataReferenceItem passes the same value, so both refer to one layout.
    /// </summary>
    private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/sel_list/sel_list_sub_all_layout", new TexUVPath[] {
        new TexUVPath("Layout/tex/sel_list_pack", "Layout/tex/sel_list_pack_uvlist"),
        new TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist"),
    });

    /// <summary>
    /// Binding table read by the base class. Each entry gives an ID, the node path from the layout
    /// root down to the target node, and its initial display. By entry type it also gives an
    /// initial text, an image UV list starting at index 0, or a touch state and sound. Identical
    /// leaf names such as tx_def are told apart by their parent path. The two entries built without
    /// an ID only set the initial display of their icon node, and no method here reaches them
    /// afterwards.
    /// </summary>
    private static UnitLayout2ViewData[] VIEW_CTRL_LIST = new UnitLayout2ViewData[]{
        // item関連
        new UnitLayout2RefViewData( ID_GRP_ITEM, new string[]{"sel_list_sub_all_item"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_ITEM_NUM, new string[]{"sel_list_set_item_04", "tx_item_count_c"}, UnitLayout2.eDISP.VISIBLE, "num"),
        new UnitLayout2TextViewData(ID_TXT_ITEM_MAX, new string[]{"sel_list_set_item_04", "tx_item_count_p"}, UnitLayout2.eDISP.VISIBLE, "max"),
        new UnitLayout2TextViewData(ID_TXT_ITEM_CATEGORY, new string[]{"sel_list_set_item_05", "tx_item_cat"}, UnitLayout2.eDISP.VISIBLE, ""),
        new UnitLayout2TextViewData(ID_TXT_ITEM_NAME, new string[]{"sel_list_sub_all_item", "sel_list_set_item_02", "tx_item_name"}, UnitLayout2.eDISP.VISIBLE, "name"),
        new UnitLayout2RefViewData( ID_ATP_ITEM_PANEL, new string[]{"sel_list_sub_all_item", "sel_list_slot_item"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2ButtonViewData( ID_BTN_ITEM_INFO, new string[]{"sel_list_sub_all_item", "btn_sel_list_info", "btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NONE),

        // soldier関連
        new UnitLayout2RefViewData( ID_GRP_SOLDIER, new string[]{"sel_list_sub_all_sol"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_GRP_SOLDIER_DESC, new string[]{"sel_list_sub_all_sol", "sel_list_set_sol_03"}, UnitLayout2.eDISP.INVISIBLE),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_DESC_GUIDE, new string[]{"sel_list_sub_all_sol", "sel_list_set_sol_03", "tx_sol_guide"}, UnitLayout2.eDISP.VISIBLE, "装備なし"),
        new UnitLayout2RefViewData( ID_GRP_SOLDIER_STATE, new string[]{"sel_list_sub_all_sol", "sel_list_set_st"}, UnitLayout2.eDISP.INVISIBLE),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_DEF, new string[]{"sel_list_sub_all_sol", "sel_list_set_st", "tx_def"}, UnitLayout2.eDISP.VISIBLE, "DEF"),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_ATK, new string[]{"sel_list_sub_all_sol", "sel_list_set_st", "tx_atk"}, UnitLayout2.eDISP.VISIBLE, "ATK"),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_VIT, new string[]{"sel_list_sub_all_sol", "sel_list_set_st", "tx_vit"}, UnitLayout2.eDISP.VISIBLE, "VIT"),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_SKILL, new string[]{"sel_list_sub_all_sol", "sel_list_set_sol_01", "tx_sol_chara"}, UnitLayout2.eDISP.VISIBLE, "skill"),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_LEVEL, new string[]{"sel_list_sub_all_sol", "sel_list_set_sol_00", "tx_sol_lv"}, UnitLayout2.eDISP.VISIBLE, "level"),
        new UnitLayout2TextViewData(ID_TXT_SOLDIER_NAME, new string[]{"sel_list_sub_all_sol", "sel_list_set_sol_00", "tx_sol_name"}, UnitLayout2.eDISP.VISIBLE, "name"),
        new UnitLayout2RefViewData( ID_ATP_SOLDIER_PANEL, new string[]{"sel_list_sub_all_sol", "sel_list_slot_unit"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2ButtonViewData( ID_BTN_SOLDIER_INFO, new string[]{"sel_list_sub_all_sol", "btn_sel_list_info", "btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NONE),

        // weapon関連
        new UnitLayout2RefViewData( ID_GRP_WEAPON, new string[]{"sel_list_sub_all_wp"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2ImageViewData(ID_IMG_WEAPON_BASE, new string[]{"parts_sel_list_fr"}, UnitLayout2.eDISP.VISIBLE, UV_LIST_PANEL_BASE, 0),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_SKILL, new string[]{"sel_list_set_skill_all"}, UnitLayout2.eDISP.INVISIBLE),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_SKILL3, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_SKILL3_LV, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3", "tx_skill_lv"}, UnitLayout2.eDISP.VISIBLE, "0"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_SKILL3_NAME, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3", "tx_skill_name"}, UnitLayout2.eDISP.VISIBLE, "skill3"),
        new UnitLayout2ViewData( new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3", "icon_common_unit_skill_00"}, UnitLayout2.eDISP.INVISIBLE),
        new UnitLayout2ImageViewData(ID_IMG_WEAPON_SKILL3_ICON, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3", "icon_common_unit_skill"}, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_SKILL2, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_SKILL2_LV, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2", "tx_skill_lv"}, UnitLayout2.eDISP.VISIBLE, "0"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_SKILL2_NAME, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2", "tx_skill_name"}, UnitLayout2.eDISP.VISIBLE, "skill2"),
        new UnitLayout2ViewData( new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2", "icon_common_unit_skill_00"}, UnitLayout2.eDISP.INVISIBLE),
        new UnitLayout2ImageViewData(ID_IMG_WEAPON_SKILL2_ICON, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2", "icon_common_unit_skill"}, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_SKILL1, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_SKILL1_LV, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1", "tx_skill_lv"}, UnitLayout2.eDISP.VISIBLE, "0"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_SKILL1_NAME, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1", "tx_skill_name"}, UnitLayout2.eDISP.VISIBLE, "skill1"),
        new UnitLayout2ImageViewData(ID_IMG_WEAPON_SKILL1_ICON, new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1", "icon_common_unit_skill"}, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_ST, new string[]{"sel_list_sub_all_wp", "sel_list_set_st"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_ST_DEF, new string[]{"sel_list_sub_all_wp", "sel_list_set_st", "tx_def"}, UnitLayout2.eDISP.VISIBLE, "DEF"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_ST_ATK, new string[]{"sel_list_sub_all_wp", "sel_list_set_st", "tx_atk"}, UnitLayout2.eDISP.VISIBLE, "ATK"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_ST_VIT, new string[]{"sel_list_sub_all_wp", "sel_list_set_st", "tx_vit"}, UnitLayout2.eDISP.VISIBLE, "VIT"),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_ORG_SKILL, new string[]{"sel_list_sub_all_wp", "sel_list_set_skill"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_ORG_SKILL_LV, new string[]{"sel_list_sub_all_wp", "sel_list_set_skill", "tx_skill_lv"}, UnitLayout2.eDISP.VISIBLE, "lv"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_ORG_SKILL_NAME, new string[]{"sel_list_sub_all_wp", "sel_list_set_skill", "tx_skill_name"}, UnitLayout2.eDISP.VISIBLE, "name"),
        new UnitLayout2ImageViewData(ID_IMG_WEAPON_ORG_SKILL_ICON, new string[]{"sel_list_sub_all_wp", "sel_list_set_skill", "icon_common_unit_skill"}, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0),
        new UnitLayout2RefViewData( ID_GRP_WEAPON_INFO, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_UNLOCK, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_unlock"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_LOCK, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_lock"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_LEVEL, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "tx_aegis_lv"}, UnitLayout2.eDISP.VISIBLE, "0"),
        new UnitLayout2TextViewData(ID_TXT_WEAPON_NAME, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "tx_aegis_name"}, UnitLayout2.eDISP.VISIBLE, "name"),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_7, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_7"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_6, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_6"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_5, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_5"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_4, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_4"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_3, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_3"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_2, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_2"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2RefViewData( ID_REF_WEAPON_RARE_1, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_star_1"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2ImageViewData(ID_IMG_WEAPON_KIND, new string[]{"sel_list_sub_all_wp", "sel_list_set_aegis_00", "icon_common_unit_kind_s"}, UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.WepKindSmallIconList, 0),
        new UnitLayout2RefViewData( ID_ATP_WEAPON_PANEL, new string[]{"sel_list_sub_all_wp", "sel_list_slot_unit"}, UnitLayout2.eDISP.VISIBLE),
        new UnitLayout2ButtonViewData(ID_BTN_WEAPON_INFO, new string[]{"sel_list_sub_all_wp", "btn_sel_list_info", "btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NONE),

        new UnitLayout2ImageViewData( ID_IMG_CURSOR2, new string[]{"parts_sel_list_cur2"}, UnitLayout2.eDISP.INVISIBLE, UV_LIST_SEL_MARK, 0),
        new UnitLayout2ImageViewData( ID_IMG_CURSOR, new string[]{"parts_sel_list_cur"}, UnitLayout2.eDISP.VISIBLE, UV_LIST_SEL_MARK, 0),
    };

#endregion

    /// <summary>
    /// face
    /// </summary>
    /// <value>The unit face.</value>
    public ComSelListImageFacePanelUnitLayout2 UnitFace
    {
        get { return m_UnitFacePanel; }
        set { m_UnitFacePanel = value; }
    }
    /// <summary>
    /// Face panel assigned from outside. It may stay null, and every use checks for that.
    /// SetPanelType attaches it to the weapon or soldier slot, and SetWeaponInfo and SetSoldierInfo
    /// set its icons and images.
    /// </summary>
    private ComSelListImageFacePanelUnitLayout2 m_UnitFacePanel;

    /// <summary>
    /// item
    /// </summary>
    public ComSelListImageItemPanelUnitLayout2 UnitItem
    {
        get { return m_UnitItemPanel; }
        set { m_UnitItemPanel = value; }
    }
    /// <summary>
    /// Item image panel. Only SetPanelType(ITEM) attaches it to the item slot, and SetItemInfo sets
    /// its image number when it is not null.
    /// </summary>
    private ComSelListImageItemPanelUnitLayout2 m_UnitItemPanel;


	//============================================================
	/** @brief コンストラクタ
	 */
    public ComSelListInfoUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen)
		:base(assetLoadFg, screen)
	{
        // The other methods reach nodes only through IDs defined in VIEW_CTRL_LIST. Assigning this
        // table is what lets those IDs resolve to nodes, and BTN_ID_LIST registers the three info
        // buttons.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
        ButtonIdList = BTN_ID_LIST;
	}

    /// <summary>
    /// Static helper that passes the reference data to the two-argument overload along with
    /// UNIT_FILE_INFO. Callers therefore need not know this plate's layout path.
    /// </summary>
    public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
    {
        SetDataReferenceItem(data, UNIT_FILE_INFO);
    }

    /// <summary>
    /// カーソルのイメージセット
    /// </summary>
    /// <param name="type"></param>
    public void SetCursorMark(eCursorMark type, UnitLayout2.eDISP disp)
    {
        // Uses the mark's int value as the image number; for example, SET_03 selects entry 3,
        // parts_sel_list_cur_set_3. Visibility is applied as a separate step, so a mark can be
        // changed while the cursor stays hidden.
        if(Enable){
            UnitLayout.SetImageCtrlNo(ID_IMG_CURSOR, (int)type);
            SetRefViewDisp(ID_IMG_CURSOR, disp);
        }
    }
    /// <summary>
    /// カーソルのイメージセット
    /// </summary>
    /// <param name="type"></param>
    public void SetCursorMark2(eCursorMark type, UnitLayout2.eDISP disp)
    {
        // Same steps as SetCursorMark, but on the second cursor node. That node starts hidden, so
        // it stays off until a call passes VISIBLE.
        if (Enable) {
            UnitLayout.SetImageCtrlNo(ID_IMG_CURSOR2, (int)type);
            SetRefViewDisp(ID_IMG_CURSOR2, disp);
        }
    }

    /// <summary>
    /// 表示するinfoパネルを切り替え
    /// </summary>
    /// <param name="type"></param>
    public void SetPanelType(ePanelType type)
    {
        if (Enable) {
            // Each case shows one group and hides the other two, so after the call only one of
            // item, soldier and weapon is visible. The weapon and soldier cases share the same
            // face panel, and each attaches it to its own slot under this unit's UnitId.
            switch (type) {
                case ePanelType.WEAPON:
                    if (m_UnitFacePanel != null) {
                        m_UnitFacePanel.AddToUnit(UnitId, ID_ATP_WEAPON_PANEL);
                    }
                    SetRefViewDisp(ID_GRP_ITEM, UnitLayout2.eDISP.INVISIBLE);
                    SetRefViewDisp(ID_GRP_SOLDIER, UnitLayout2.eDISP.INVISIBLE);
                    SetRefViewDisp(ID_GRP_WEAPON, UnitLayout2.eDISP.VISIBLE);
                    break;
                case ePanelType.SOLDIER:
                    if (m_UnitFacePanel != null) {
                        m_UnitFacePanel.AddToUnit(UnitId, ID_ATP_SOLDIER_PANEL);
                    }
                    SetRefViewDisp(ID_GRP_ITEM, UnitLayout2.eDISP.INVISIBLE);
                    SetRefViewDisp(ID_GRP_SOLDIER, UnitLayout2.eDISP.VISIBLE);
                    SetRefViewDisp(ID_GRP_WEAPON, UnitLayout2.eDISP.INVISIBLE);
                    break;
                case ePanelType.ITEM:
                    // The item case uses the item panel instead of the face panel. A null panel
                    // only skips the attach; the groups still switch.
                    if (m_UnitItemPanel != null) {
                        m_UnitItemPanel.AddToUnit(UnitId, ID_ATP_ITEM_PANEL);
                    }
                    SetRefViewDisp(ID_GRP_ITEM, UnitLayout2.eDISP.VISIBLE);
                    SetRefViewDisp(ID_GRP_SOLDIER, UnitLayout2.eDISP.INVISIBLE);
                    SetRefViewDisp(ID_GRP_WEAPON, UnitLayout2.eDISP.INVISIBLE);
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the weapon group. When wepSkillName is not null, the arrays are read without bounds
    /// checks. wepSkillLv needs at least three entries. wepSkillName and wepSkillKind must cover
    /// index 0, plus every index whose level is above 0.
    /// </summary>
    public void SetWeaponInfo(int unitNo, string wepName, int wepKind, int wepRare, int wepCost,
        int wepLv, int wepVit, int wepAtk, int wepDef, int wepRankLv, string[] wepSkillName,
        int[] wepSkillLv, bool[] wepSkillOrgFg, int[] wepSkillKind,
        bool wepLockFg, int wepImgNo,
        string solName, int solLv, float solPer, int solImgNo){
        if (Enable) {
            // A rank of 0 leaves the name unchanged; any other rank is appended after a plus sign.
            // For example, name "Blade" with rank 3 becomes "Blade+3".
            if (wepRankLv != 0) {
                wepName = wepName+"+"+ wepRankLv;
            }

            // Hiding both cursors means no mark set by an earlier call stays on screen once new
            // weapon data is written.
            SetRefViewDisp(ID_IMG_CURSOR, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_IMG_CURSOR2, UnitLayout2.eDISP.INVISIBLE);
            // Applies unitNo to every button in the layout, so the buttons carry this entry's
            // number.
            UnitLayout.SetButtonEventNoToAll(unitNo);
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_NAME, wepName);
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_LEVEL, wepLv.ToString());
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_ST_VIT, wepVit.ToString());
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_ST_ATK, wepAtk.ToString());
            UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_ST_DEF, wepDef.ToString());
            // All seven stars are hidden first, so writing a lower rarity over a higher one leaves
            // no extra stars visible.
            SetRefViewDisp(ID_REF_WEAPON_RARE_1, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEAPON_RARE_2, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEAPON_RARE_3, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEAPON_RARE_4, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEAPON_RARE_5, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEAPON_RARE_6, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_REF_WEAPON_RARE_7, UnitLayout2.eDISP.INVISIBLE);
            // Stars are shown cumulatively: rarity r shows stars 1 to r+1. For example, wepRare 2
            // shows RARE_1 to RARE_3, 6 or more shows all seven, and a negative value shows none.
            if (wepRare >= 0) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_1, UnitLayout2.eDISP.VISIBLE);
            }
            if (wepRare >= 1) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_2, UnitLayout2.eDISP.VISIBLE);
            }
            if (wepRare >= 2) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_3, UnitLayout2.eDISP.VISIBLE);
            }
            if (wepRare >= 3) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_4, UnitLayout2.eDISP.VISIBLE);
            }
            if (wepRare >= 4) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_5, UnitLayout2.eDISP.VISIBLE);
            }
            if (wepRare >= 5) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_6, UnitLayout2.eDISP.VISIBLE);
            }
            if (wepRare >= 6) {
                SetRefViewDisp(ID_REF_WEAPON_RARE_7, UnitLayout2.eDISP.VISIBLE);
            }
            // The frame index comes from ImageIdPurser. A result of -1 skips the update, so the
            // image control keeps whatever frame it already had.
            int idx = ImageIdPurser.Instance.GetRareToIdx(wepRare, 0);
            if (idx != -1) {
                UnitLayout.SetImageCtrlNo(ID_IMG_WEAPON_BASE, idx);
            }
            // wepKind is used directly as the image number into WepKindSmallIconList, with no
            // range check here.
            UnitLayout.SetImageCtrlNo(ID_IMG_WEAPON_KIND, wepKind);
            // Exactly one of the lock and unlock icons is visible after this block.
            if (wepLockFg) {
                SetRefViewDisp(ID_REF_WEAPON_UNLOCK, UnitLayout2.eDISP.INVISIBLE);
                SetRefViewDisp(ID_REF_WEAPON_LOCK, UnitLayout2.eDISP.VISIBLE);
            }
            else {
                SetRefViewDisp(ID_REF_WEAPON_UNLOCK, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_REF_WEAPON_LOCK, UnitLayout2.eDISP.INVISIBLE);
            }

            // A null name array hides both the org skill row and the whole skill group. The latter
            // undoes an earlier SetWeaponMainInfoSw(false).
            if (wepSkillName != null) {
                SetRefViewDisp(ID_GRP_WEAPON_ORG_SKILL, UnitLayout2.eDISP.VISIBLE);
                // Slot 0 feeds both the org skill row and skill slot 1. The org skill row is
                // filled even when its level is 0, while slot 1 is hidden at level 0. Showing the
                // org skill group here also overrides an earlier SetWeaponMainInfoSw(false), so
                // call that switch after this method to keep the skill view.
                UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_ORG_SKILL_NAME, wepSkillName[0]);
                UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_ORG_SKILL_LV, wepSkillLv[0].ToString());
                UnitLayout.SetImageCtrlNo(ID_IMG_WEAPON_ORG_SKILL_ICON, wepSkillKind[0]);
                if (wepSkillLv[0] > 0) {
                    SetRefViewDisp(ID_GRP_WEAPON_SKILL1, UnitLayout2.eDISP.VISIBLE);
                    UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_SKILL1_NAME, wepSkillName[0]);
                    UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_SKILL1_LV, wepSkillLv[0].ToString());
                    UnitLayout.SetImageCtrlNo(ID_IMG_WEAPON_SKILL1_ICON, wepSkillKind[0]);
                }
                else {
                    SetRefViewDisp(ID_GRP_WEAPON_SKILL1, UnitLayout2.eDISP.INVISIBLE);
                }
                // Slots 2 and 3 follow the same rule: they show only when their level is above 0.
                // wepSkillLv[1] and [2] are always read, but name and kind at those indices are
                // read only for a positive level.
                if (wepSkillLv[1] > 0) {
                    SetRefViewDisp(ID_GRP_WEAPON_SKILL2, UnitLayout2.eDISP.VISIBLE);
                    UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_SKILL2_NAME, wepSkillName[1]);
                    UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_SKILL2_LV, wepSkillLv[1].ToString());
                    UnitLayout.SetImageCtrlNo(ID_IMG_WEAPON_SKILL2_ICON, wepSkillKind[1]);
                }
                else {
                    SetRefViewDisp(ID_GRP_WEAPON_SKILL2, UnitLayout2.eDISP.INVISIBLE);
                }
                if (wepSkillLv[2] > 0) {
                    SetRefViewDisp(ID_GRP_WEAPON_SKILL3, UnitLayout2.eDISP.VISIBLE);
                    UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_SKILL3_NAME, wepSkillName[2]);
                    UnitLayout.SetTextCtrlTextData(ID_TXT_WEAPON_SKILL3_LV, wepSkillLv[2].ToString());
                    UnitLayout.SetImageCtrlNo(ID_IMG_WEAPON_SKILL3_ICON, wepSkillKind[2]);
                }
                else {
                    SetRefViewDisp(ID_GRP_WEAPON_SKILL3, UnitLayout2.eDISP.INVISIBLE);
                }
            }
            else {
                SetRefViewDisp(ID_GRP_WEAPON_ORG_SKILL, UnitLayout2.eDISP.INVISIBLE);
                SetRefViewDisp(ID_GRP_WEAPON_SKILL, UnitLayout2.eDISP.INVISIBLE);
            }

            // オプション 
            if (UnitFace != null) {
                // Kind, raw rarity and cost go straight to the face panel. The rarity is not
                // converted through GetRareToIdx here.
                UnitFace.SetWeaponKindIcon(wepKind, UnitLayout2.eDISP.VISIBLE);
                UnitFace.SetRality(wepRare, UnitLayout2.eDISP.VISIBLE);
                UnitFace.SetCost(wepCost, UnitLayout2.eDISP.VISIBLE);
                UnitFace.SetAegisNo(wepImgNo, UnitLayout2.eDISP.VISIBLE);
                // A null soldier name hides the soldier image on the face panel and passes 0 as
                // its number. Otherwise solImgNo is shown.
                if (solName != null) {
                    UnitFace.SetSoldierNo(solImgNo, UnitLayout2.eDISP.VISIBLE);
                }
                else {
                    UnitFace.SetSoldierNo(0, UnitLayout2.eDISP.INVISIBLE);
                }
            }
        }
    }
    /// <summary>
    /// Switches the weapon plate between its main view (info, org skill, stats and info button) and
    /// the skill list, and the two sets always end up opposite. This runs regardless of Enable. A
    /// later SetWeaponInfo can change parts of either set again.
    /// </summary>
    public void SetWeaponMainInfoSw(bool mainInfoSw)
    {
        if (mainInfoSw) {
            SetRefViewDisp(ID_GRP_WEAPON_INFO, UnitLayout2.eDISP.VISIBLE);
            SetRefViewDisp(ID_GRP_WEAPON_ORG_SKILL, UnitLayout2.eDISP.VISIBLE);
            SetRefViewDisp(ID_GRP_WEAPON_ST, UnitLayout2.eDISP.VISIBLE);
            SetRefViewDisp(ID_BTN_WEAPON_INFO, UnitLayout2.eDISP.VISIBLE);
            SetRefViewDisp(ID_GRP_WEAPON_SKILL, UnitLayout2.eDISP.INVISIBLE);
        } else {
            SetRefViewDisp(ID_GRP_WEAPON_INFO, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_GRP_WEAPON_ORG_SKILL, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_GRP_WEAPON_ST, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_BTN_WEAPON_INFO, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_GRP_WEAPON_SKILL, UnitLayout2.eDISP.VISIBLE);
        }
    }
    /// <summary>
    /// Fills the soldier group. A wepImgNo of -1 marks a soldier without a weapon: the stats texts
    /// are not written, and the description group with its initial no-equipment text is shown
    /// instead.
    /// </summary>
    public void SetSoldierInfo(int unitNo, string solName, string solSkill, int solLv, float solPer, int solImgNo, int wepKind, int wepRare, int wepCost, int wepVit, int wepAtk, int wepDef, int wepLv, float wepPer, int wepImgNo)
    {
        if (Enable) {
            SetRefViewDisp(ID_IMG_CURSOR, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_IMG_CURSOR2, UnitLayout2.eDISP.INVISIBLE);
            UnitLayout.SetButtonEventNoToAll(unitNo);
            UnitLayout.SetTextCtrlTextData(ID_TXT_SOLDIER_NAME, solName);
            UnitLayout.SetTextCtrlTextData(ID_TXT_SOLDIER_LEVEL, solLv.ToString());
            UnitLayout.SetTextCtrlTextData(ID_TXT_SOLDIER_SKILL, solSkill);
            
            // With a weapon, the stats block shows the weapon's VIT, ATK and DEF and the
            // description is hidden. Either branch leaves exactly one of the two visible.
            if (wepImgNo != -1) {
                SetRefViewDisp(ID_GRP_SOLDIER_DESC, UnitLayout2.eDISP.INVISIBLE);
                SetRefViewDisp(ID_GRP_SOLDIER_STATE, UnitLayout2.eDISP.VISIBLE);
                UnitLayout.SetTextCtrlTextData(ID_TXT_SOLDIER_VIT, wepVit.ToString());
                UnitLayout.SetTextCtrlTextData(ID_TXT_SOLDIER_ATK, wepAtk.ToString());
                UnitLayout.SetTextCtrlTextData(ID_TXT_SOLDIER_DEF, wepDef.ToString());
            } else {
                SetRefViewDisp(ID_GRP_SOLDIER_DESC, UnitLayout2.eDISP.VISIBLE);
                SetRefViewDisp(ID_GRP_SOLDIER_STATE, UnitLayout2.eDISP.INVISIBLE);
            }

            if(UnitFace != null){
                // The weapon kind icon is made visible in both branches, even when the soldier has
                // no weapon.
                UnitFace.SetWeaponKindIcon(wepKind, UnitLayout2.eDISP.VISIBLE);
                // With a weapon, the face panel shows the weapon image, the soldier image and the
                // cost. Without one, it hides the weapon image and the cost, and sets the soldier
                // image through SetPersonalSoldierNo instead.
                if (wepImgNo != -1) {
                    // 武器あり兵士
                    UnitFace.SetAegisNo(wepImgNo, UnitLayout2.eDISP.VISIBLE);
                    UnitFace.SetSoldierNo(solImgNo, UnitLayout2.eDISP.VISIBLE);
                    UnitFace.SetCost(wepCost, UnitLayout2.eDISP.VISIBLE);
                } else {
                    // 武器なし兵士
                    UnitFace.SetAegisNo(wepImgNo, UnitLayout2.eDISP.INVISIBLE);
                    UnitFace.SetPersonalSoldierNo(solImgNo, UnitLayout2.eDISP.VISIBLE);
                    UnitFace.SetCost(0, UnitLayout2.eDISP.INVISIBLE);
                }
                // The base type is set to SOLDIER on every call, whichever branch ran.
                UnitFace.SetBaseType(ComSelListImageFacePanelUnitLayout2.eBaseType.SOLDIER, UnitLayout2.eDISP.VISIBLE);
            }
        }
    }
    /// <summary>
    /// Fills the item group with the name, the category and the two counts, written as plain
    /// integers. imageNo is passed to the item panel only when one is set.
    /// </summary>
    public void SetItemInfo(int unitNo, string name, string category, int num, int max, int imageNo)
    {
        if (Enable) {
            SetRefViewDisp(ID_IMG_CURSOR, UnitLayout2.eDISP.INVISIBLE);
            SetRefViewDisp(ID_IMG_CURSOR2, UnitLayout2.eDISP.INVISIBLE);
            UnitLayout.SetButtonEventNoToAll(unitNo);

            UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_NAME, name);
            UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_CATEGORY, category);
            // 現在の所持数
            UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_NUM, num.ToString());
            // 現在の所持数累積
            UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_MAX, max.ToString());

            // Without an item panel, the texts are still written but no item image is set.
            if (m_UnitItemPanel != null) {
                m_UnitItemPanel.SetItemNo(imageNo);
            }
        }
    }
}
