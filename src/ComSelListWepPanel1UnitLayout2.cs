/*
 * Drives one cell of a weapon-enhancement selection list, built from a single layout whose views
 * are declared once in the static VIEW_CTRL_LIST table. ResetDisp picks one of four arrangements:
 * weapon material, weapon skill rows, evolution items, or item with count buttons. It also records
 * the mode in m_DispType, which the frame-animation methods read afterwards. The data setters fill
 * texts, images, stars and marks, and every public instance setter does nothing while Enable is
 * false. CreateUnit must run before the skill-row setters and the sync methods, because it
 * captures the original text sizes and the two frame views they use. SetSkillWakuSyncSprite passes
 * one shared sprite between cells through a ref argument, so the frame animations of several cells
 * play in step.
 */
using nsComDisp2DScreen;

using UnityEngine;


//========================================================
//CLASS:ComSelListWepPanel1UnitLayout2
//========================================================
public class ComSelListWepPanel1UnitLayout2 : ComBaseUnitLayout2
{
    //元のスキル名テキストサイズ
    private const int ORG_SKILL_TEXT_SIZE = 14;


	#region Const
	/// <summary>
	/// Each ID string is the key under which a VIEW_CTRL_LIST entry is registered. Every
	/// SetRefViewDisp, SetTextCtrl and SetImageCtrlNo call in this class addresses its view through
	/// one of these keys.
	/// </summary>
	public const string ID_GRP_MTRL					= "grp_mtrl";
	public const string ID_IMG_MTRL_BASE			= "img_mtrl_base";
	public const string ID_TXT_MTRL_ITEM_DESC1		= "txt_mtrl_item_desc1";
	public const string ID_TXT_MTRL_ITEM_DESC2		= "txt_mtrl_item_desc2";
	/// <summary>
	/// This group holds the MAX and NUM texts. All four ResetDisp arrangements hide it, so its
	/// texts only appear if a caller shows the group directly.
	/// </summary>
	public const string ID_GRP_MTRL_ITEM			= "grp_mtrl_item";				//アイテム所持数
	public const string ID_TXT_MTRL_ITEM_MAX		= "txt_mtrl_item_max";
	public const string ID_TXT_MTRL_ITEM_NUM		= "txt_mtrl_item_num";
	/// <summary>
	/// The item name group is shown only by the ITEM arrangement. SetItemInfo writes its name text.
	/// </summary>
	public const string ID_GRP_MTRL_ITEM2			= "grp_mtrl_item2";				//アイテム情報
	public const string ID_TXT_MTRL_ITEM2_NAME		= "txt_mtrl_item2_name";
	public const string ID_IMG_MTRL_ITEM2_ICON		= "img_mtrl_item2_icon";
	public const string ID_TXT_MTRL_COUNT			= "txt_mtrl_item_count";		//個数
	public const string ID_GRP_MTRL_ST				= "grp_mtrl_st";
	public const string ID_TXT_MTRL_ST_DEF			= "txt_mtrl_st_def";
	public const string ID_TXT_MTRL_ST_ATK			= "txt_mtrl_st_atk";
	/// <summary>
	/// SetWeaponData writes identical stat strings into this material set and into the target set
	/// declared further down.
	/// </summary>
	public const string ID_TXT_MTRL_ST_VIT			= "txt_mtrl_st_vit";			//装備のパワー
	public const string ID_GRP_MTRL_SKILL			= "grp_mtrl_org_skill";
	public const string ID_TXT_MTRL_SKILL_LV		= "txt_mtrl_org_skill_lv";
	public const string ID_TXT_MTRL_SKILL_NAME		= "txt_mtrl_org_skill_name";
	public const string ID_IMG_MTRL_SKILL_ICON		= "img_mtrl_org_skill_icon";
	/// <summary>
	/// The weapon summary with lock icon, level, name, stars and kind icon is shown only in the
	/// WEAPON arrangement. SetLock, SetRarity and SetWepKind fill it.
	/// </summary>
	public const string ID_GRP_MTRL_AEGIS			= "grp_mtrl_aegis";
	public const string ID_REF_MTRL_AEGIS_UNLOCK	= "ref_mtrl_aegis_unlock";
	public const string ID_REF_MTRL_AEGIS_LOCK		= "ref_mtrl_aegis_lock";
	public const string ID_TXT_MTRL_AEGIS_LV		= "txt_mtrl_aegis_level";
	public const string ID_TXT_MTRL_AEGIS_NAME		= "txt_mtrl_aegis_name";
	/// <summary>
	/// SetRarity shows the first rare+1 of these seven star views and hides the rest.
	/// </summary>
	public const string ID_REF_MTRL_AEGIS_RARE_7	= "ref_mtrl_aegis_rare_7";
	public const string ID_REF_MTRL_AEGIS_RARE_6	= "ref_mtrl_aegis_rare_6";
	public const string ID_REF_MTRL_AEGIS_RARE_5	= "ref_mtrl_aegis_rare_5";
	public const string ID_REF_MTRL_AEGIS_RARE_4	= "ref_mtrl_aegis_rare_4";
	public const string ID_REF_MTRL_AEGIS_RARE_3	= "ref_mtrl_aegis_rare_3";
	public const string ID_REF_MTRL_AEGIS_RARE_2	= "ref_mtrl_aegis_rare_2";
	public const string ID_REF_MTRL_AEGIS_RARE_1	= "ref_mtrl_aegis_rare_1";
	/// <summary>
	/// The image index comes from SetWepKind, which casts an eWepKindId into the small weapon-kind
	/// icon list.
	/// </summary>
	public const string ID_IMG_MTRL_AEGIS_KIND		= "img_mtrl_aegis_kind";
	/// <summary>
	/// InitSkillWakuAnimSwf creates this frame animation. CreateUnit caches it as m_RefSkillWaku1,
	/// which is the frame used while m_DispType is WEAPON.
	/// </summary>
	public const string ID_SWF_MTRL_SKILL_WAKU		= "swf_mtrl_panel_skill_waku";
	/// <summary>
	/// These are the attach points that AddUnitToPanelItem and AddUnitToPanelWeapon hand to another
	/// layout's AddToUnit.
	/// </summary>
	public const string ID_ATP_PANEL_ITEM			= "atp_mtrl_panel_item";
	public const string ID_ATP_PANEL_WEAPON			= "atp_mtrl_panel_weapon";
	/// <summary>
	/// Every ResetDisp arrangement sets this target group invisible, although SetWeaponData still
	/// writes its stat and name texts.
	/// </summary>
	public const string ID_GRP_TARGET				= "grp_target";
	public const string ID_IMG_TARGET_BASE			= "img_target_base";
	public const string ID_GRP_TARGET_ST			= "grp_target_st";
	public const string ID_TXT_TARGET_ST_DEF		= "txt_target_st_def";
	public const string ID_TXT_TARGET_ST_ATK		= "txt_target_st_atk";
	public const string ID_TXT_TARGET_ST_VIT		= "txt_target_st_vit";			//装備のパワー
	public const string ID_GRP_TARGET_SOL			= "grp_target_sol";
	public const string ID_TXT_TARGET_SOL_LV		= "txt_target_sol_lv";
	public const string ID_TXT_TARGET_SOL_NAME		= "txt_target_sol_name";
	public const string ID_GRP_TARGET_SOL2			= "grp_target_sol2";
	public const string ID_TXT_TARGET_SOL2_NAME		= "grp_target_sol2_name";
	public const string ID_IMG_TARGET_SOL2_KIND		= "img_target_sol2_kind";
	public const string ID_GRP_TARGET_SKILL			= "grp_target_org_skill";
	public const string ID_TXT_TARGET_SKILL_LV		= "txt_target_org_skill_lv";
	public const string ID_TXT_TARGET_SKILL_NAME	= "txt_target_org_skill_name";
	public const string ID_IMG_TARGET_SKILL_ICON	= "img_target_org_skill_icon";
	public const string ID_GRP_TARGET_AEGIS			= "grp_target_aegis";
	public const string ID_REF_TARGET_AEGIS_UNLOCK	= "ref_target_aegis_unlock";
	public const string ID_REF_TARGET_AEGIS_LOCK	= "ref_target_aegis_lock";
	public const string ID_TXT_TARGET_AEGIS_LV		= "txt_target_aegis_level";
	public const string ID_TXT_TARGET_AEGIS_NAME	= "txt_target_aegis_name";
	public const string ID_REF_TARGET_AEGIS_RARE_7	= "ref_target_aegis_rare_7";
	public const string ID_REF_TARGET_AEGIS_RARE_6	= "ref_target_aegis_rare_6";
	public const string ID_REF_TARGET_AEGIS_RARE_5	= "ref_target_aegis_rare_5";
	public const string ID_REF_TARGET_AEGIS_RARE_4	= "ref_target_aegis_rare_4";
	public const string ID_REF_TARGET_AEGIS_RARE_3	= "ref_target_aegis_rare_3";
	public const string ID_REF_TARGET_AEGIS_RARE_2	= "ref_target_aegis_rare_2";
	public const string ID_REF_TARGET_AEGIS_RARE_1	= "ref_target_aegis_rare_1";
	public const string ID_IMG_TARGET_AEGIS_KIND	= "img_target_aegis_kind";
	public const string ID_ATP_TARGET_PANEL			= "atp_target_panel";
	/// <summary>
	/// The skill-row block is shown in the WEAPON_SKILL and WEAPON_EVO arrangements. It is greyed
	/// with DISP_GLAYOUT when they are locked, and hidden in WEAPON and ITEM.
	/// </summary>
	public const string ID_GRP_SKILL				= "grp_skill";
	/// <summary>
	/// The bottom row is slot 2 for SetEvoItem and SetText, and SetNewSkill2 fills it with the
	/// second added skill.
	/// </summary>
	public const string ID_GRP_SKILL3				= "grp_skill3";						//下段
	public const string ID_IMG_SKILL3_ICON			= "img_skill3_icon";
	public const string ID_REF_SKILL3_LV			= "ref_skill3_lv";
	public const string ID_TXT_SKILL3_LV			= "txt_skill3_lv";
	public const string ID_TXT_SKILL3_NAME			= "txt_skill3_name";
	public const string ID_REF_SKILL3_TYPE_ORG		= "ref_skill3_type_org";
	public const string ID_IMG_SKILL3_TYPE_NEW		= "ref_skill3_type_new";
	public const string ID_IMG_SKILL3_ITEM_ICON		= "img_skill3_item_icon";
	/// <summary>
	/// The middle row is slot 1 for SetEvoItem and SetText, and SetNewSkill1 fills it with the
	/// first added skill.
	/// </summary>
	public const string ID_GRP_SKILL2				= "grp_skill2";						//中段
	public const string ID_IMG_SKILL2_ICON			= "img_skill2_icon";
	public const string ID_REF_SKILL2_LV			= "ref_skill2_lv";
	public const string ID_TXT_SKILL2_LV			= "txt_skill2_lv";
	public const string ID_TXT_SKILL2_NAME			= "txt_skill2_name";
	public const string ID_REF_SKILL2_TYPE_ORG		= "ref_skill2_type_org";
	public const string ID_IMG_SKILL2_TYPE_NEW		= "ref_skill2_type_new";
	public const string ID_IMG_SKILL2_ITEM_ICON		= "img_skill2_item_icon";
	/// <summary>
	/// The top row is slot 0. SetOrgSkill writes the original skill here, and SetEvoItem and
	/// SetText use it as slot 0.
	/// </summary>
	public const string ID_GRP_SKILL1				= "grp_skill1";						//上段
	public const string ID_IMG_SKILL1_ICON			= "img_skill1_icon";
	public const string ID_REF_SKILL1_LV			= "ref_skill1_lv";
	public const string ID_TXT_SKILL1_LV			= "txt_skill1_lv";
	public const string ID_TXT_SKILL1_NAME			= "txt_skill1_name";
	public const string ID_REF_SKILL1_TYPE_ORG		= "ref_skill1_type_org";
	public const string ID_IMG_SKILL1_TYPE_NEW		= "ref_skill1_type_new";
	public const string ID_IMG_SKILL1_ITEM_ICON		= "img_skill1_item_icon";
	/// <summary>
	/// This is the top-row frame animation, cached by CreateUnit as m_RefSkillWaku2 and used while
	/// m_DispType is WEAPON_SKILL.
	/// </summary>
	public const string ID_SWF_SKILL1_WAKU			= "swf_skill1_waku";
	/// <summary>
	/// Despite its name, this view shows both evolution images. SetEvoMark selects entry OK or NOT
	/// of UV_LIST_EVO.
	/// </summary>
	public const string ID_REF_NOT_EVO				= "ref_not_evo";
	/// <summary>
	/// SetStateMark drives cursor 2, while cursor 1 belongs to SetSelectMark. The two are
	/// independent, so a cell can carry a selection mark and a state mark at the same time.
	/// </summary>
	public const string ID_IMG_CURSOR2				= "img_cursor2";
	public const string ID_IMG_CURSOR1				= "img_cursor1";
	/// <summary>
	/// The body button is hidden in every locked arrangement, so a locked cell cannot be tapped.
	/// The info button stays visible only in the locked WEAPON and ITEM arrangements.
	/// </summary>
	public const string ID_BTN_UNIT_BODY			= "btn_unit_body";
	public const string ID_BTN_UNIT_INFO			= "btn_unit_info";
	/// <summary>
	/// The count group with the plus and minus buttons is visible only in the ITEM arrangement.
	/// </summary>
	public const string ID_GRP_COUNT				= "grp_count";
	public const string ID_BTN_COUNT_ADD			= "btn_count_add";
	public const string ID_BTN_COUNT_SUB			= "btn_count_sub";
	/// <summary>
	/// This text starts as "0/0" from the view table, and SetItemCount later overwrites it with "x"
	/// plus the count.
	/// </summary>
	public const string ID_TXT_COUNT_DATA			= "txt_count_data";

	public enum eGroupId
	{
		WEAPON	= 0,
		SKILL,
		
		NUM,
	};

	/// <summary>
	/// The values double as indices into UV_LIST_SEL_MARK, and NUM is the exclusive upper bound
	/// checked by SetSelectMark and SetStateMark.
	/// </summary>
	public enum eSelectMarkId
	{
		NONE = 0,	//チェックなし
		SET_01,
		SET_02,
		SET_03,
		SET_04,
		SET_05,
		SET_06,
		SET_07,
		SET_08,
		SET_09,
		SET_10,
		SET_SELECT,
		SET_LOCK,
		SET_EQUIP,
		SET_ORG,
		SET_LEADER,
		SET_TRAVEL,
		SET_ORG_SUB,

		NUM,
	};

	/// <summary>
	/// SetWepKind casts these values straight to an image index, so their order has to follow
	/// WepKindSmallIconList.
	/// </summary>
	public enum eWepKindId
	{
		BSWORD = 0,
		SWORD,
		SHELD,
		BOW,
		DUMMY,
		HAMMER,

		NUM,
	};
	
	/// <summary>
	/// SetRarity builds this type by casting the index returned from GetRareToIdx, so that index
	/// space and this enum must agree.
	/// </summary>
	public enum eBaseType
	{
		BRONZE = 0,
		SILVER,
		GOLD,
		PLATINUM,
		DIA,
		
		NUM,
	}
	
	/// <summary>
	/// ResetDisp stores the value in m_DispType even for NONE and NUM, which change no views. After
	/// that, the frame methods see no active frame.
	/// </summary>
	public enum eDispType
	{
		NONE = 0,
		WEAPON,
		ITEM,
		WEAPON_SKILL,
		WEAPON_EVO,
		NUM,
	}
	
	/// <summary>
	/// These values are the indices used by SetEvoMark into UV_LIST_EVO, in the order NOT then OK.
	/// </summary>
	public enum eEvoMark
	{
		NOT = 0,
		OK,
		
		NUM,
	};
	
	/// <summary>
	/// Indexed by eSelectMarkId, so entry order must match the enum exactly, NUM excluded. Entry 0
	/// (NONE) and SET_SELECT use the same image. Entry 0 is never drawn, because the mark setters
	/// hide the cursor for NONE.
	/// </summary>
	private static string[] UV_LIST_SEL_MARK = 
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
	/// Indexed by eBaseType (BRONZE = 0 … DIA = 4), so reordering either this list or the enum
	/// changes which frame appears.
	/// </summary>
	private static string[]	UV_LIST_PANEL_BASE = 
	{
		"parts_sel_list_fr_bro",
		"parts_sel_list_fr_sil",
		"parts_sel_list_fr_gol",
		"parts_sel_list_fr_pla",
		"parts_sel_list_fr_dia",
	};
	
	/// <summary>
	/// Indexed by eEvoMark: NOT = 0 is the not-evolvable image and OK = 1 is the evolvable one.
	/// </summary>
	private static string[]	UV_LIST_EVO = 
	{
		"parts_sel_list_evo_not",
		"parts_sel_list_evo",
	};
	#endregion Const

	//========================================================
	//    操作レイアウトパス
	//========================================================
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath
	(
		"Layout/layout/sel_list/sel_list_sub_wep_up_1_layout",
		new TexUVPath[]
		{
			new TexUVPath
			(
				"Layout/tex/sel_list_pack",
				"Layout/tex/sel_list_pack_uvlist"
			),
			new TexUVPath
			(
				"Layout/tex/common_unit_pack",
				"Layout/tex/common_unit_pack_uvlist"
			),
			new TexUVPath
			(
				"Layout/tex/common_item_ico_1_pack",
				"Layout/tex/common_item_ico_1_pack_uvlist"
			),
			new TexUVPath
			(
				"Layout/tex/common_item_ico_2_pack",
				"Layout/tex/common_item_ico_2_pack_uvlist"
			),
		}
	);


	//========================================================
	//      操作レイアウトビュー
	//========================================================
	private static UnitLayout2ViewData[]	VIEW_CTRL_LIST = new UnitLayout2ViewData[]
	{
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl" },
			ID_GRP_MTRL,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "parts_sel_list_fr" },
			ID_IMG_MTRL_BASE,
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_PANEL_BASE,
			0
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "tx_sel_list_item_guide_2" },
			ID_TXT_MTRL_ITEM_DESC2,
			UnitLayout2.eDISP.VISIBLE,
			null,
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "tx_sel_list_item_guide_1" },
			ID_TXT_MTRL_ITEM_DESC1,
			UnitLayout2.eDISP.VISIBLE,
			null,
			false
		),
//選択UNIT
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_item_04" },
			ID_GRP_MTRL_ITEM,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_item_04", "tx_item_count_p" },
			ID_TXT_MTRL_ITEM_MAX,
			UnitLayout2.eDISP.VISIBLE,
			"MAX",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_item_04", "tx_item_count_c" },
			ID_TXT_MTRL_ITEM_NUM,
			UnitLayout2.eDISP.VISIBLE,
			"NUM",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_item_02" },
			ID_GRP_MTRL_ITEM2,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_item_02", "tx_item_name" },
			ID_TXT_MTRL_ITEM2_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "tx_item_count" },
			ID_TXT_MTRL_COUNT,
			UnitLayout2.eDISP.VISIBLE,
			"COUNT",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_st" },
			ID_GRP_MTRL_ST,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_st", "tx_def" },
			ID_TXT_MTRL_ST_DEF,
			UnitLayout2.eDISP.VISIBLE,
			"DEF",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_st", "tx_atk" },
			ID_TXT_MTRL_ST_ATK,
			UnitLayout2.eDISP.VISIBLE,
			"ATK",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_st", "tx_vit" },
			ID_TXT_MTRL_ST_VIT,
			UnitLayout2.eDISP.VISIBLE,
			"VIT",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_skill" },
			ID_GRP_MTRL_SKILL,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_skill", "tx_skill_lv" },
			ID_TXT_MTRL_SKILL_LV,
			UnitLayout2.eDISP.VISIBLE,
			"0",
			true
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_skill", "tx_skill_name" },
			ID_TXT_MTRL_SKILL_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			true
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_skill", "icon_common_unit_skill" },
			ID_IMG_MTRL_SKILL_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList,
			0
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00" },
			ID_GRP_MTRL_AEGIS,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_unlock" },
			ID_REF_MTRL_AEGIS_UNLOCK,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_lock" },
			ID_REF_MTRL_AEGIS_LOCK,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "tx_aegis_lv" },
			ID_TXT_MTRL_AEGIS_LV,
			UnitLayout2.eDISP.VISIBLE,
			"LV",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "tx_aegis_name" },
			ID_TXT_MTRL_AEGIS_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_7" },
			ID_REF_MTRL_AEGIS_RARE_7,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_6" },
			ID_REF_MTRL_AEGIS_RARE_6,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_5" },
			ID_REF_MTRL_AEGIS_RARE_5,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_4" },
			ID_REF_MTRL_AEGIS_RARE_4,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_3" },
			ID_REF_MTRL_AEGIS_RARE_3,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_2" },
			ID_REF_MTRL_AEGIS_RARE_2,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_1" },
			ID_REF_MTRL_AEGIS_RARE_1,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_kind_s" },
			ID_IMG_MTRL_AEGIS_KIND,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.WepKindSmallIconList,
			0
		),
		
		new UnitLayout2SwfViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_skill_ef" },
			ID_SWF_MTRL_SKILL_WAKU,
			UnitLayout2.eDISP.INVISIBLE,
			InitSkillWakuAnimSwf
		),

		new UnitLayout2ViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "tx_skill_per" },
			UnitLayout2.eDISP.INVISIBLE
		),
//選択Panel
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_slot_item" },
			ID_ATP_PANEL_ITEM,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_slot_unit" },
			ID_ATP_PANEL_WEAPON,
			UnitLayout2.eDISP.VISIBLE
		),
//選択PANEL
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_target" },
			ID_GRP_TARGET,		
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_sub_wep_up_target", "parts_sel_list_fr" },
			ID_IMG_TARGET_BASE,
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_PANEL_BASE,
			0
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_st" },
			ID_GRP_TARGET_ST,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_st", "tx_def" },
			ID_TXT_TARGET_ST_DEF,
			UnitLayout2.eDISP.VISIBLE,
			"DEF",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_st", "tx_atk" },
			ID_TXT_TARGET_ST_ATK,
			UnitLayout2.eDISP.VISIBLE,
			"ATK",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_st", "tx_vit" },
			ID_TXT_TARGET_ST_VIT,
			UnitLayout2.eDISP.VISIBLE,
			"VIT",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_sol_00" },
			ID_GRP_TARGET_SOL,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_sol_00", "tx_sol_lv" },
			ID_TXT_TARGET_SOL_LV,
			UnitLayout2.eDISP.VISIBLE,
			"LV",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_sol_00", "tx_sol_name" },
			ID_TXT_TARGET_SOL_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_sol_02" },
			ID_GRP_TARGET_SOL2,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_sol_02", "tx_sol_name" },
			ID_TXT_TARGET_SOL2_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_skill" },
			ID_GRP_TARGET_SKILL,		
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_skill", "tx_skill_lv" },
			ID_TXT_TARGET_SKILL_LV,
			UnitLayout2.eDISP.VISIBLE,
			"0",
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_skill", "tx_skill_name" },
			ID_TXT_TARGET_SKILL_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			false
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_sub_wep_up_target", "sel_list_set_skill", "icon_common_unit_skill" },
			ID_IMG_TARGET_SKILL_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList,
			0
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00" },
			ID_GRP_TARGET_AEGIS,		
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_unlock" },
			ID_REF_TARGET_AEGIS_UNLOCK,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_lock" },
			ID_REF_TARGET_AEGIS_LOCK,
			UnitLayout2.eDISP.INVISIBLE
		),	
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "tx_aegis_lv" },
			ID_TXT_TARGET_AEGIS_LV,
			UnitLayout2.eDISP.VISIBLE,
			null,
			false
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "tx_aegis_name" },
			ID_TXT_TARGET_AEGIS_NAME,
			UnitLayout2.eDISP.VISIBLE,
			null,
			false
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_7" },
			ID_REF_TARGET_AEGIS_RARE_7,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_6" },
			ID_REF_TARGET_AEGIS_RARE_6,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_5" },
			ID_REF_TARGET_AEGIS_RARE_5,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_4" },
			ID_REF_TARGET_AEGIS_RARE_4,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_3" },
			ID_REF_TARGET_AEGIS_RARE_3,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_2" },
			ID_REF_TARGET_AEGIS_RARE_2,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_star_1" },
			ID_REF_TARGET_AEGIS_RARE_1,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_set_aegis_00", "icon_common_unit_kind_s" },
			ID_IMG_TARGET_AEGIS_KIND,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.WepKindSmallIconList,
			0
		),
							
		new UnitLayout2RefViewData(
			new string[] { "sel_list_sub_wep_up_mtrl", "sel_list_slot_unit" },
			ID_ATP_TARGET_PANEL,		
			UnitLayout2.eDISP.VISIBLE
		),

//スキル所持状態
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all" },
			ID_GRP_SKILL,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3" },
			ID_GRP_SKILL3,		
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "hd_sel_list_lv" },
			ID_REF_SKILL3_LV,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "tx_skill_lv" },
			ID_TXT_SKILL3_LV,
			UnitLayout2.eDISP.VISIBLE,
			"0",
			true
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "tx_skill_name" },
			ID_TXT_SKILL3_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			true
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "icon_common_unit_skill_00" },
			ID_REF_SKILL3_TYPE_ORG,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "icon_common_unit_skill_01" },
			ID_IMG_SKILL3_TYPE_NEW,
			UnitLayout2.eDISP.INVISIBLE,
			new string[]
			{
				"icon_common_unit_skill_01",
			},
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "icon_common_unit_skill" },
			ID_IMG_SKILL3_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList,
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_3", "icon_common_unit_skill_01" },
			ID_IMG_SKILL3_ITEM_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList,
			0
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2" },
			ID_GRP_SKILL2,		
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "hd_sel_list_lv" },
			ID_REF_SKILL2_LV,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "tx_skill_lv" },
			ID_TXT_SKILL2_LV,
			UnitLayout2.eDISP.VISIBLE,
			"0",
			true
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "tx_skill_name" },
			ID_TXT_SKILL2_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			true
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "icon_common_unit_skill_00" },
			ID_REF_SKILL2_TYPE_ORG,
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "icon_common_unit_skill_01" },
			ID_IMG_SKILL2_TYPE_NEW,
			UnitLayout2.eDISP.INVISIBLE,
			new string[]
			{
				"icon_common_unit_skill_01",
			},
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "icon_common_unit_skill" },
			ID_IMG_SKILL2_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList,
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_2", "icon_common_unit_skill_01" },
			ID_IMG_SKILL2_ITEM_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList,
			0
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1" },
			ID_GRP_SKILL1,		
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "hd_sel_list_lv" },
			ID_REF_SKILL1_LV,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "tx_skill_lv" },
			ID_TXT_SKILL1_LV,
			UnitLayout2.eDISP.VISIBLE,
			"0",
			true
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "tx_skill_name" },
			ID_TXT_SKILL1_NAME,
			UnitLayout2.eDISP.VISIBLE,
			"NAME",
			true
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "icon_common_unit_skill_00" },
			ID_REF_SKILL1_TYPE_ORG,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "icon_common_unit_skill_01" },
			ID_IMG_SKILL1_TYPE_NEW,
			UnitLayout2.eDISP.INVISIBLE,
			new string[]
			{
				"icon_common_unit_skill_01",
			},
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "icon_common_unit_skill" },
			ID_IMG_SKILL1_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList,
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_set_skill_1", "icon_common_unit_skill_01" },
			ID_IMG_SKILL1_ITEM_ICON,
			UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList,
			0
		),

		new UnitLayout2SwfViewData(
			new string[] { "sel_list_set_skill_all", "sel_list_skill_ef_1" },
			ID_SWF_SKILL1_WAKU,
			UnitLayout2.eDISP.INVISIBLE,
			InitSkillWakuAnimSwf
		),

//進化可能状態
		new UnitLayout2ImageViewData(
			new string[] { "parts_sel_list_evo_not" },
			ID_REF_NOT_EVO,
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_EVO,
			0
		),
//選択カーソル
		new UnitLayout2ImageViewData(
			new string[] { "parts_sel_list_cur2" },
			ID_IMG_CURSOR2,
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_SEL_MARK,
			0
		),
		new UnitLayout2ImageViewData(
			new string[] { "parts_sel_list_cur" },
			ID_IMG_CURSOR1,
			UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_SEL_MARK,
			0
		),
		
		new UnitLayout2ButtonViewData(
			new string[] { "btn_sel_list_s", "btn" },
			ID_BTN_UNIT_BODY,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.UNIT2
		),
		new UnitLayout2ButtonViewData(
			new string[] { "btn_sel_list_info", "btn" },
			ID_BTN_UNIT_INFO,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NONE
		),
		new UnitLayout2RefViewData(
			new string[] { "sel_list_set_item_use" },
			ID_GRP_COUNT,		
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2ButtonViewData(
			new string[] { "sel_list_set_item_use", "btn_sel_list_item_plus", "btn" },
			ID_BTN_COUNT_ADD,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.CHANGE
		),
		new UnitLayout2ButtonViewData(
			new string[] { "sel_list_set_item_use", "btn_sel_list_item_minus", "btn" },
			ID_BTN_COUNT_SUB,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.CHANGE
		),
		new UnitLayout2TextViewData(
			new string[] { "sel_list_set_item_use", "tx_item_use_count" },
			ID_TXT_COUNT_DATA,
			UnitLayout2.eDISP.VISIBLE,
			"0/0",
			false
		),
	};

	//スキル枠アニメ初期化
	private static void InitSkillWakuAnimSwf( SwfView2 view )
	{
		// Each frame view gets its own sprite. The sync methods later link these sprites through
		// RefSprAnime.
		SpriteAnime spr = new SpriteAnime();
		// This selects the frame animation from the shared sel_list animation table, with the
		// arguments exactly as given.
		spr.SetAnime( 1, nsSEL_LIST.sel_list_anm_data.AnmList, 422 );
		// The sprite is set to use its animation matrix.
		spr.UseAnimeMatrix = true;
		// The sprite is stored on the view, so CreateUnit can reach it later through GetRefView
		// and the sync methods can link it via RefSprAnime.
		view.Sprite = spr;
	}

	/// <summary>
	/// This passes this class's static UNIT_FILE_INFO to the base overload, so reference items can
	/// be prepared for this layout without creating an instance.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	//スキル名テキストサイズ
	private int			m_OrgSkillTextSizeDesc1;
	/// <summary>
	/// Desc1 holds the middle row's original name size and Desc2 the bottom row's. Both are read
	/// once in CreateUnit and stay 0 if the base returns no unit.
	/// </summary>
	private int			m_OrgSkillTextSizeDesc2;

	//現在の表示状態
	private eDispType	m_DispType;

	/// <summary>
	/// This field is null until CreateUnit finds the material frame view. IsSkillWakuDispCheck and
	/// the other sync methods dereference it without a null check.
	/// </summary>
	private SwfView2	m_RefSkillWaku1;
	/// <summary>
	/// This field is null until CreateUnit finds the top skill-row frame view, and it is
	/// dereferenced by the same sync methods as m_RefSkillWaku1.
	/// </summary>
	private SwfView2	m_RefSkillWaku2;

	//生成
    public ComSelListWepPanel1UnitLayout2( bool assetLoadFg, Disp2DScreen2 screen = null )
		: base( assetLoadFg, screen )
	{
        // The static layout path and view list are shared by every instance.
        UnitFilePath = UNIT_FILE_INFO;
        UnitViewDataList = VIEW_CTRL_LIST;
    }

    /// <summary>
    /// Reads the skill-name text sizes before any setter changes them. SetText later overrides
    /// those sizes, and SetNewSkill1/2 and SetEvoItem restore them from these values. The frame
    /// views are looked up here and cached for the sync methods.
    /// </summary>
    public override UnitLayout2 CreateUnit(string unitId, int unitNo, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr, Layout2TouchInfo.EventCallback eventCallback)
    {
        // The base builds the unit and its views from UnitFilePath and UnitViewDataList, which
        // were set in the constructor.
        UnitLayout2 unit = base.CreateUnit(unitId, unitNo, layer, dispFg, touchMgr, eventCallback);

        // On a null unit the fields keep their defaults, so later skill-row restores would set a
        // size of 0 and the frame methods would meet null views.
        if(unit != null)
        {
			// Row 2 and row 3 each keep their own size, because they are restored separately.
			m_OrgSkillTextSizeDesc1	= GetTextCtrlTextSize(ID_TXT_SKILL2_NAME);
			// These sizes are read before any SetText call, because SetText overwrites them with
			// ORG_SKILL_TEXT_SIZE.
			m_OrgSkillTextSizeDesc2	= GetTextCtrlTextSize(ID_TXT_SKILL3_NAME);
		
			// The "as" cast yields null if the registered view is not an SwfView2.
			m_RefSkillWaku1			= GetRefView(ID_SWF_MTRL_SKILL_WAKU) as SwfView2;
			m_RefSkillWaku2			= GetRefView(ID_SWF_SKILL1_WAKU) as SwfView2;
		}

        return unit;
    }
    //武器強化
	private void SetMtrlWeapon(bool lockFg)
	{
		// When locked, the material block is greyed with DISP_GLAYOUT and the body button is
		// hidden so the cell ignores taps. The info button stays visible in both states.
		if ( lockFg == true )
		{
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_GLAYOUT );
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			SetRefViewDisp( ID_GRP_SKILL,			DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_VISIBLE );
		}
		else
		{
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_VISIBLE );
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			SetRefViewDisp( ID_GRP_SKILL,			DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_VISIBLE );
		}

		// Everything from here on is identical for the locked and unlocked cases.
		SetRefViewDisp( ID_IMG_MTRL_BASE,			DISP_VISIBLE );
		
		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC1,		DISP_INVISIBLE );
		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC2,		DISP_INVISIBLE );
		
		SetRefViewDisp( ID_TXT_MTRL_COUNT,			DISP_INVISIBLE );
		
		// WEAPON is the only arrangement that shows the stats, the material skill summary and the
		// weapon summary together.
		SetRefViewDisp( ID_GRP_MTRL_ST,				DISP_VISIBLE );
		
		SetRefViewDisp( ID_GRP_MTRL_ITEM,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_ITEM2,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_SKILL,			DISP_VISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_AEGIS,			DISP_VISIBLE );
		// The frame is hidden on every mode switch, so SetOrgSkillWaku(true) has to be called
		// after ResetDisp to show it again.
		SetRefViewDisp( ID_SWF_MTRL_SKILL_WAKU,		DISP_INVISIBLE );

		// The count controls belong to ITEM mode only and are hidden here.
		SetRefViewDisp( ID_GRP_COUNT,				DISP_INVISIBLE );

		//選択SELECT_PANEL
		SetRefViewDisp( ID_ATP_PANEL_WEAPON,	DISP_VISIBLE );
		SetRefViewDisp( ID_ATP_PANEL_ITEM,		DISP_INVISIBLE );
	}

	//武器スキル
	private void SetMtrlSkill(bool lockFg)
	{
		//選択UNIT表示
		if ( lockFg == true )
		{
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_GLAYOUT );
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			// Locking greys the skill rows together with the material block. The info button is
			// hidden in both states of this arrangement.
			SetRefViewDisp( ID_GRP_SKILL,			DISP_GLAYOUT );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_INVISIBLE );
		}
		else
		{
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_VISIBLE );
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			SetRefViewDisp( ID_GRP_SKILL,			DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_INVISIBLE );
		}

		SetRefViewDisp( ID_IMG_MTRL_BASE,			DISP_VISIBLE );

		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC1,		DISP_INVISIBLE );
		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC2,		DISP_INVISIBLE );

		SetRefViewDisp( ID_TXT_MTRL_COUNT,			DISP_INVISIBLE );
	
		// The material summaries are all hidden, so the skill rows below carry the information in
		// this mode.
		SetRefViewDisp( ID_GRP_MTRL_ST,				DISP_INVISIBLE );

		SetRefViewDisp( ID_GRP_MTRL_ITEM,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_ITEM2,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_SKILL,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_AEGIS,			DISP_INVISIBLE );
		SetRefViewDisp( ID_SWF_MTRL_SKILL_WAKU,		DISP_INVISIBLE );

		SetRefViewDisp( ID_GRP_COUNT,				DISP_INVISIBLE );

		//選択SELECT_PANEL
		SetRefViewDisp( ID_ATP_PANEL_WEAPON,	DISP_VISIBLE );
		// This is the one arrangement where both attach points are visible at once.
		SetRefViewDisp( ID_ATP_PANEL_ITEM,		DISP_VISIBLE );

//スキル状況
		SetRefViewDisp( ID_GRP_SKILL1,				DISP_VISIBLE );
		SetRefViewDisp( ID_REF_SKILL1_TYPE_ORG,		DISP_VISIBLE );
		SetRefViewDisp( ID_IMG_SKILL1_TYPE_NEW,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL1_ICON,			DISP_VISIBLE );
		SetRefViewDisp( ID_REF_SKILL1_LV,			DISP_VISIBLE );
		// The top-row frame stays off until SetOrgSkillWaku turns it on.
		SetRefViewDisp( ID_SWF_SKILL1_WAKU,			DISP_INVISIBLE );

		SetRefViewDisp( ID_GRP_SKILL2,				DISP_VISIBLE );
		SetRefViewDisp( ID_REF_SKILL2_TYPE_ORG,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL2_TYPE_NEW,		DISP_VISIBLE );
		SetRefViewDisp( ID_IMG_SKILL2_ICON,			DISP_VISIBLE );
		SetRefViewDisp( ID_REF_SKILL2_LV,			DISP_VISIBLE );

		SetRefViewDisp( ID_GRP_SKILL3,				DISP_VISIBLE );
		SetRefViewDisp( ID_REF_SKILL3_TYPE_ORG,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL3_TYPE_NEW,		DISP_VISIBLE );
		SetRefViewDisp( ID_IMG_SKILL3_ICON,			DISP_VISIBLE );
		SetRefViewDisp( ID_REF_SKILL3_LV,			DISP_VISIBLE );
	}
	//武器進化アイテム
	private void SetMtrlEvoItem(bool lockFg)
	{
		if ( lockFg == true )
		{
			//変化対象UNIT表示
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_GLAYOUT );
			// The skill rows are shown here too, but they are emptied further down so that
			// SetEvoItem can fill them with items.
			SetRefViewDisp( ID_GRP_SKILL,			DISP_GLAYOUT );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_INVISIBLE );
		}
		else
		{
			//選択表示
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_VISIBLE );
			SetRefViewDisp( ID_GRP_SKILL,			DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_INVISIBLE );
		}

		SetRefViewDisp( ID_IMG_MTRL_BASE,			DISP_VISIBLE );

		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC1,		DISP_INVISIBLE );
		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC2,		DISP_INVISIBLE );

		SetRefViewDisp( ID_TXT_MTRL_COUNT,			DISP_INVISIBLE );
	
		SetRefViewDisp( ID_GRP_MTRL_ST,				DISP_INVISIBLE );

		SetRefViewDisp( ID_GRP_MTRL_ITEM,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_ITEM2,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_SKILL,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_AEGIS,			DISP_INVISIBLE );
		SetRefViewDisp( ID_SWF_MTRL_SKILL_WAKU,		DISP_INVISIBLE );

		// The count controls stay hidden, because evolution items show their counts in the row
		// level texts through SetEvoItem.
		SetRefViewDisp( ID_GRP_COUNT,				DISP_INVISIBLE );

		//選択SELECT_PANEL
		SetRefViewDisp( ID_ATP_PANEL_WEAPON,		DISP_VISIBLE );
		SetRefViewDisp( ID_ATP_PANEL_ITEM,			DISP_INVISIBLE );

//キャンセル状態であることを示す
		SetRefViewDisp( ID_REF_SKILL1_TYPE_ORG,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL1_TYPE_NEW,		DISP_VISIBLE );
		SetRefViewDisp( ID_IMG_SKILL1_ICON,			DISP_INVISIBLE );
		SetRefViewDisp( ID_REF_SKILL1_LV,			DISP_INVISIBLE );
		SetRefViewDisp( ID_SWF_SKILL1_WAKU,			DISP_INVISIBLE );

		SetRefViewDisp( ID_REF_SKILL2_TYPE_ORG,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL2_TYPE_NEW,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL2_ICON,			DISP_INVISIBLE );
		SetRefViewDisp( ID_REF_SKILL2_LV,			DISP_INVISIBLE );

		SetRefViewDisp( ID_REF_SKILL3_TYPE_ORG,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL3_TYPE_NEW,		DISP_INVISIBLE );
		SetRefViewDisp( ID_IMG_SKILL3_ICON,			DISP_INVISIBLE );
		SetRefViewDisp( ID_REF_SKILL3_LV,			DISP_INVISIBLE );
	}
	//アイテム
	private void SetMtrlItem(bool lockFg)
	{
		if ( lockFg == true )
		{
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_GLAYOUT );
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			SetRefViewDisp( ID_GRP_SKILL,			DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_VISIBLE );
			
			//数量調整ボタン
			SetRefViewDisp( ID_BTN_COUNT_ADD,		DISP_GLAYOUT );
			SetRefViewDisp( ID_BTN_COUNT_SUB,		DISP_GLAYOUT );
		}
		else
		{
			//編集メニュー
			SetRefViewDisp( ID_GRP_MTRL,			DISP_VISIBLE );
			SetRefViewDisp( ID_GRP_TARGET,			DISP_INVISIBLE );
			SetRefViewDisp( ID_GRP_SKILL,			DISP_INVISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_BODY,		DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_UNIT_INFO,		DISP_VISIBLE );
		
			//数量調整ボタン
			SetRefViewDisp( ID_BTN_COUNT_ADD,		DISP_VISIBLE );
			SetRefViewDisp( ID_BTN_COUNT_SUB,		DISP_VISIBLE );
		}

		// ITEM mode drops the coloured frame, and with it any SetBaseType or SetRarity result.
		SetRefViewDisp( ID_IMG_MTRL_BASE,			DISP_INVISIBLE );

		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC1,		DISP_VISIBLE );
		// Desc2 is hidden in all four arrangements, so SetItemInfo's desc2 text stays invisible
		// unless a caller shows it.
		SetRefViewDisp( ID_TXT_MTRL_ITEM_DESC2,		DISP_INVISIBLE );
	
		SetRefViewDisp( ID_TXT_MTRL_COUNT,			DISP_VISIBLE );
	
		SetRefViewDisp( ID_GRP_MTRL_ST,				DISP_INVISIBLE );
	
		SetRefViewDisp( ID_GRP_MTRL_ITEM,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_ITEM2,			DISP_VISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_SKILL,			DISP_INVISIBLE );
		SetRefViewDisp( ID_GRP_MTRL_AEGIS,			DISP_INVISIBLE );
		SetRefViewDisp( ID_SWF_MTRL_SKILL_WAKU,		DISP_INVISIBLE );

		// ITEM is the only arrangement that shows the count group.
		SetRefViewDisp( ID_GRP_COUNT,				DISP_VISIBLE );

		//選択SELECT_PANEL
		SetRefViewDisp( ID_ATP_PANEL_WEAPON,	DISP_INVISIBLE );
		// Only the item attach point is visible here, so a layout added with AddUnitToPanelWeapon
		// is hidden in this mode.
		SetRefViewDisp( ID_ATP_PANEL_ITEM,		DISP_VISIBLE );
	}

	//表示切り替え
	public void ResetDisp( eDispType type, bool lockFg )
	{
		// While the cell is disabled, neither the views nor m_DispType change.
		if ( Enable == true )
		{
			// The type is stored before the switch. NONE or NUM therefore leave the views as they
			// were, while GetSkillWakuSprite starts returning null.
			m_DispType = type;
			
			switch( type )
			{
			case eDispType.WEAPON:
				//武器強化
				SetMtrlWeapon( lockFg );
				break;

			case eDispType.WEAPON_SKILL:
				//武器スキル
				SetMtrlSkill( lockFg );
				break;
				
			case eDispType.WEAPON_EVO:
				//武器進化
				SetMtrlEvoItem( lockFg );
				break;
							
			case eDispType.ITEM:
				//アイテム
				SetMtrlItem( lockFg );
				break;
			}
		}
	}
    
    /// <summary>
    /// Any type outside BRONZE…DIA hides the frame and ignores disp. The enum value is also the
    /// image index into UV_LIST_PANEL_BASE.
    /// </summary>
    public void SetBaseType(eBaseType type, UnitLayout2.eDISP disp)
    {
		if ( Enable == true )
		{
			switch( type )
			{
			case eBaseType.BRONZE:
			case eBaseType.SILVER:
			case eBaseType.GOLD:
			case eBaseType.PLATINUM:
			case eBaseType.DIA:
				// The enum value is the frame index. For example, GOLD = 2 picks
				// "parts_sel_list_fr_gol".
				SetImageCtrlNo( ID_IMG_MTRL_BASE, (int)type );
				SetRefViewDisp( ID_IMG_MTRL_BASE, disp );
    	    	break;
			
			default:
				SetRefViewDisp( ID_IMG_MTRL_BASE, UnitLayout2.eDISP.INVISIBLE );
				break;
    	    }
    	}
    }
    
	/// <summary>
	/// Shows the cursor mark for the given id. NONE hides it, and so does any value outside the
	/// enum range. The id is used directly as an index into UV_LIST_SEL_MARK, so SET_01 shows entry
	/// 1.
	/// </summary>
	public void SetSelectMark(eSelectMarkId id)
	{
		if ( Enable == true )
		{
			// NONE is 0 and fails the lower bound, so it takes the hiding branch.
			if ( id >= eSelectMarkId.SET_01 && id < eSelectMarkId.NUM )
			{
				// For example, SET_LOCK is 12, which selects "parts_sel_list_cur_lock" from the
				// mark list.
				SetImageCtrlNo( ID_IMG_CURSOR1, (int)id );
				SetRefViewDisp( ID_IMG_CURSOR1, UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_IMG_CURSOR1, UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}
	
	/// <summary>
	/// This follows the same range rule as SetSelectMark, but it drives the second cursor image.
	/// </summary>
	public void SetStateMark(eSelectMarkId id)
	{
		if ( Enable == true )
		{
			if ( id >= eSelectMarkId.SET_01 && id < eSelectMarkId.NUM )
			{
				// For example, SET_EQUIP is 13, which selects "parts_sel_list_cur_equip".
				SetImageCtrlNo( ID_IMG_CURSOR2, (int)id );
				SetRefViewDisp( ID_IMG_CURSOR2, UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_IMG_CURSOR2, UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}

	/// <summary>
	/// dispFg decides visibility. enable picks the OK or NOT image from UV_LIST_EVO.
	/// </summary>
	public void SetEvoMark( bool enable, bool dispFg )
	{
		if ( Enable == true )
		{
			// dispFg false hides the mark without changing its image, so the next visible call
			// must choose the image again.
			if ( dispFg == true )
			{
				if ( enable == true )
				{
					// enable true selects index 1, the evolvable image, even though the view's key
					// says NOT_EVO.
					SetImageCtrlNo( ID_REF_NOT_EVO, (int)eEvoMark.OK );
				}
				else
				{
					SetImageCtrlNo( ID_REF_NOT_EVO, (int)eEvoMark.NOT );
				}
				SetRefViewDisp( ID_REF_NOT_EVO, UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_REF_NOT_EVO, UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}
	
	//レイアウトをセット
    public void AddUnitToPanelWeapon( ComBaseUnitLayout2 unit )
    {
    	// The added layout is attached at the weapon slot only while this cell is enabled.
    	// Otherwise the call is ignored.
    	if ( Enable )
    	{
    		// AddToUnit on the given layout attaches it at this cell's weapon point. Its
    		// visibility then follows the ResetDisp arrangement.
    		unit.AddToUnit( this, ID_ATP_PANEL_WEAPON );
    	}
    }
    
    //レイアウトをセット
    public void AddUnitToPanelItem( ComBaseUnitLayout2 unit )
    {
    	if ( Enable )
    	{
    		// The item point behaves the same way and is visible only in WEAPON_SKILL and ITEM
    		// modes.
    		unit.AddToUnit( this, ID_ATP_PANEL_ITEM );
    	}
    }
    
//スキルオリジナル表示処理
	public bool IsSkillWakuDispCheck( )
	{
		if ( Enable == true )
		{
			// This needs either frame to report IsDisp, and then either frame to be inside the
			// screen. Both cached views must be non-null, which CreateUnit ensures only when the
			// base unit exists.
			if ( m_RefSkillWaku1.IsDisp() == true || m_RefSkillWaku2.IsDisp() == true )
			{
				if ( m_RefSkillWaku1.IsOutScreen == false || m_RefSkillWaku2.IsOutScreen == false  ) 
				{
					return true;
				}
			}
		}
		// A disabled cell always reports no visible frame, which makes SetSkillWakuSyncSprite
		// treat it as a cell without a frame.
		return false;
	}
	
	
	/// <summary>
	/// Matches by reference against both frames' sprites. It tells whether a shared sprite came
	/// from this cell.
	/// </summary>
	public bool IsSkillWakuSpriteCheck( SpriteAnime spr )
	{
		if ( Enable == true )
		{
			// The comparison is against each frame's own sprite, not against what the frame
			// follows through RefSprAnime.
			if ( spr == m_RefSkillWaku1.Sprite )
			{
				return true;	
			}
			else if ( spr == m_RefSkillWaku2.Sprite )
			{
				return true;	
			}
		}
		return false;
	}

	/// <summary>
	/// Only WEAPON uses the material frame and only WEAPON_SKILL uses the skill-row frame. Other
	/// display types return null. This depends on m_DispType, so ResetDisp must run first.
	/// </summary>
	public SpriteAnime GetSkillWakuSprite( )
	{
		if ( Enable == true )
		{
			// The choice mirrors SetOrgSkillWaku, which shows the material frame for WEAPON and
			// the top-row frame for WEAPON_SKILL.
			switch( m_DispType )
			{
			case eDispType.WEAPON:
				return m_RefSkillWaku1.Sprite;

			case eDispType.WEAPON_SKILL:
				return m_RefSkillWaku2.Sprite;
			}
		}
		return null;
	}

	/// <summary>
	/// Makes the active frame follow spr. For display types without a frame, nothing is linked.
	/// </summary>
	public void SetSkillWakuSprite( SpriteAnime spr )
	{
		if ( Enable == true )
		{
			switch( m_DispType )
			{
			case eDispType.WEAPON:
				// Only the active frame is linked. The other frame's RefSprAnime keeps whatever
				// value it had.
				m_RefSkillWaku1.Sprite.RefSprAnime = spr;
				break;

			case eDispType.WEAPON_SKILL:
				m_RefSkillWaku2.Sprite.RefSprAnime = spr;
				break;
			}
		}
	}
	
	//オリジナルスキル演出のリフレッシュ設定
	public void SetSkillWakuSyncSprite( ref SpriteAnime refSprite )
	{
		// A disabled cell leaves both refSprite and its own links untouched.
		if ( Enable == true )
		{
			if ( IsSkillWakuDispCheck() == true )
			{
				// With no owner yet, this cell becomes the owner. It hands out its active frame
				// sprite and clears both links so that its own frames run freely. If the mode has
				// no frame, the handed-out sprite is null and the next cell called with it becomes
				// the owner instead.
				if ( refSprite == null )
				{
					//最初のメニュー表示
					refSprite = GetSkillWakuSprite();
					
					m_RefSkillWaku1.Sprite.RefSprAnime = null;
					m_RefSkillWaku2.Sprite.RefSprAnime = null;
				}
				else
				{
					// refSprite belongs to this cell, so re-read it: the display type may have
					// switched which of the two frames is active.
					if ( IsSkillWakuSpriteCheck( refSprite ) == true )
					{
						//次の動作反映
						refSprite = GetSkillWakuSprite(); 
					}
					else
					{
						//他タブから戻った処理
						SetSkillWakuSprite( refSprite ); 
					}
				}
			}
			else
			{
				// This cell owned the shared sprite but no longer shows a frame. Release it, and
				// clear both follow links so nothing stays attached to it.
				if ( IsSkillWakuSpriteCheck( refSprite ) == true )
				{
					//次の動作反映
					refSprite = null; 
					// With refSprite null again, the next visible cell that is called takes
					// ownership through the first branch.
					m_RefSkillWaku1.Sprite.RefSprAnime = null;
					m_RefSkillWaku2.Sprite.RefSprAnime = null;
				}
			}
		}		
	}
	
//下記は値変換
	public void SetWeaponData( string name, int level, int vit, int atk, int def, int rankLv )
	{
		if ( Enable == true )
		{
			// A nonzero rank is appended to the name. For example, "Blade" with rankLv 3 shows
			// "Blade+3".
			if ( rankLv != 0 )
			{
				name += "+" + rankLv;
			}
			// The same name, level and stats are written to the target views and to the material
			// views. Of these, ResetDisp only ever shows the material ones.
			SetTextCtrlTextData( ID_TXT_TARGET_AEGIS_NAME,	name );
			SetTextCtrlTextData( ID_TXT_TARGET_AEGIS_LV,	level.ToString() );
			SetTextCtrlTextData( ID_TXT_TARGET_ST_VIT,		vit.ToString() );
			SetTextCtrlTextData( ID_TXT_TARGET_ST_ATK,		atk.ToString() );
			SetTextCtrlTextData( ID_TXT_TARGET_ST_DEF,		def.ToString() );

			SetTextCtrlTextData( ID_TXT_MTRL_AEGIS_NAME,	name );
			SetTextCtrlTextData( ID_TXT_MTRL_AEGIS_LV,		level.ToString() );
			SetTextCtrlTextData( ID_TXT_MTRL_ST_VIT,		vit.ToString() );
			SetTextCtrlTextData( ID_TXT_MTRL_ST_ATK,		atk.ToString() );
			SetTextCtrlTextData( ID_TXT_MTRL_ST_DEF,		def.ToString() );
		}
	}

	/// <summary>
	/// rare is zero-based: 0 shows one star and 6 shows seven. For example, rare 3 shows stars 1–4.
	/// A negative value shows no stars. All stars are hidden first, so that fewer stars than before
	/// are drawn correctly.
	/// </summary>
	public void SetRarity( int	rare )
	{
		if ( Enable == true )
		{
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_1, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_2, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_3, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_4, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_5, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_6, UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_7, UnitLayout2.eDISP.INVISIBLE );
			
			// The star checks are cumulative. For example, rare 1 passes the first two tests, so
			// stars 1 and 2 are shown.
			if ( rare >= 0 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_1, UnitLayout2.eDISP.VISIBLE );
			}
			if ( rare >= 1 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_2, UnitLayout2.eDISP.VISIBLE );
			}
			if ( rare >= 2 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_3, UnitLayout2.eDISP.VISIBLE );
			}
			if ( rare >= 3 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_4, UnitLayout2.eDISP.VISIBLE );
			}
			if ( rare >= 4 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_5, UnitLayout2.eDISP.VISIBLE );
			}
			if ( rare >= 5 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_6, UnitLayout2.eDISP.VISIBLE );
			}
			if ( rare >= 6 )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_RARE_7, UnitLayout2.eDISP.VISIBLE );
			}
			
			// When the index is -1, the frame image is left as it was.
			int	idx = ImageIdPurser.Instance.GetRareToIdx( rare );
			if ( idx != -1 )
			{
				// The returned index is cast to eBaseType. A value outside BRONZE to DIA reaches
				// SetBaseType's default branch and hides the frame.
				SetBaseType( (eBaseType)idx, UnitLayout2.eDISP.VISIBLE );
			}
		}
	}

	/// <summary>
	/// The id is used as an index into the small weapon-kind icon list, so the eWepKindId order
	/// must match that list.
	/// </summary>
	public void SetWepKind( eWepKindId id )
	{
		if ( Enable == true )
		{
			// The value is passed on without a bounds check, so it must lie within the small kind
			// icon list.
			SetImageCtrlNo( ID_IMG_MTRL_AEGIS_KIND, (int)id );
		}
	}
	//ロック設定
	public void SetLock( bool enable )
	{
		if ( Enable == true )
		{
			// Exactly one of the lock and unlock icons is visible after each call.
			if ( enable == true )
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_LOCK, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_MTRL_AEGIS_UNLOCK, UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_REF_MTRL_AEGIS_LOCK, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_MTRL_AEGIS_UNLOCK, UnitLayout2.eDISP.VISIBLE );
			}
		}
	}
	
	//オリジナルスキル演出
	public void SetOrgSkillWaku( bool animeOnFg )
	{
		if ( Enable == true )
		{
			// Turning the frame on depends on m_DispType, so it must follow ResetDisp. In ITEM,
			// WEAPON_EVO and NONE modes a true argument shows nothing.
			if ( animeOnFg == true )
			{
				switch( m_DispType )
				{
				case eDispType.WEAPON:
					SetRefViewDisp( ID_SWF_MTRL_SKILL_WAKU, UnitLayout2.eDISP.VISIBLE );
					break;

				case eDispType.WEAPON_SKILL:
					SetRefViewDisp( ID_SWF_SKILL1_WAKU, UnitLayout2.eDISP.VISIBLE );
					break;
				}
			}
			else
			{
				// Turning the frame off hides both frames whatever the mode, so a frame left over
				// from an earlier mode is also cleared.
				SetRefViewDisp( ID_SWF_MTRL_SKILL_WAKU, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_SWF_SKILL1_WAKU, UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}
	//オリジナルスキル表示
	public void SetOrgSkill( string name, int level, int kind )
	{
		if ( Enable == true )
		{
			// This forces the top row back to the original-skill look, undoing SetEvoItem or
			// SetText, which hide these views for slot 0.
			SetRefViewDisp( ID_REF_SKILL1_TYPE_ORG,		UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_SKILL1_TYPE_NEW,		UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_REF_SKILL1_LV,			UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_SKILL1_LV,			UnitLayout2.eDISP.VISIBLE );
			
			// The top-row name needs no position or size reset, because SetText slot 0 never moves
			// or resizes it.
			SetTextCtrlTextData( ID_TXT_SKILL1_NAME,	name );
			SetTextCtrlTextData( ID_TXT_SKILL1_LV,	level.ToString() );
			SetImageCtrlNo( ID_IMG_SKILL1_ICON,		kind );
			// The TYPE_NEW image is pinned to its only entry, index 0, which it keeps even while
			// hidden.
			SetImageCtrlNo( ID_IMG_SKILL1_TYPE_NEW,	0 );
			
			// The same skill is written into the material summary, so the WEAPON and WEAPON_SKILL
			// modes agree. kind indexes SkillIconList in both places.
			SetTextCtrlTextData( ID_TXT_MTRL_SKILL_NAME,	name );
			SetTextCtrlTextData( ID_TXT_MTRL_SKILL_LV,	level.ToString() );
			SetImageCtrlNo( ID_IMG_MTRL_SKILL_ICON,		kind );
		}
	}
	//取得した追加スキルの情報を表示：アイコン名
	public void SetNewSkill1( string name, int level, int kind )
	{
		if ( Enable == true )
		{
			// Level 0 hides the whole middle row, and the name and kind are ignored. For example,
			// SetNewSkill1("Guard", 0, 5) leaves the row invisible.
			if ( level == 0 )
			{
				SetRefViewDisp( ID_GRP_SKILL2			, UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_GRP_SKILL2			, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL2_TYPE_ORG	, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL2_TYPE_NEW	, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL2_LV		, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_SKILL2_LV		, UnitLayout2.eDISP.VISIBLE );
			
				// Undoes the shift and resize that SetText may have applied to this row.
				SetRefViewPos(	ID_TXT_SKILL2_NAME, 	0, 0 );
				// The middle row's size is restored from the value CreateUnit read into
				// m_OrgSkillTextSizeDesc1.
				SetTextCtrlTextSize(ID_TXT_SKILL2_NAME,	m_OrgSkillTextSizeDesc1);
				SetTextCtrlTextData(ID_TXT_SKILL2_NAME, name);
				SetTextCtrlTextData(ID_TXT_SKILL2_LV, level.ToString());
				SetImageCtrlNo(		ID_IMG_SKILL2_ICON, kind);
				SetImageCtrlNo( ID_IMG_SKILL2_TYPE_NEW,	0 );
			}
		}
	}
	
	//取得した追加スキルの情報を表示：アイコン名
	public void SetNewSkill2( string name, int level, int kind )
	{
		if ( Enable == true )
		{
			// Level 0 hides the whole bottom row in the same way SetNewSkill1 does for the middle
			// row.
			if ( level == 0 )
			{
				SetRefViewDisp( ID_GRP_SKILL3, UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_GRP_SKILL3				, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL3_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL3_TYPE_NEW		, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL3_LV			, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_SKILL3_LV			, UnitLayout2.eDISP.VISIBLE );
				
				// Undoes the shift and resize that SetText may have applied to this row.
				SetRefViewPos(	ID_TXT_SKILL3_NAME, 	0, 0 );
				// The bottom row's size is restored from m_OrgSkillTextSizeDesc2, which was read
				// from the bottom name text in CreateUnit.
				SetTextCtrlTextSize(ID_TXT_SKILL3_NAME,	m_OrgSkillTextSizeDesc2);
				SetTextCtrlTextData(ID_TXT_SKILL3_NAME, name);
				SetTextCtrlTextData(ID_TXT_SKILL3_LV, level.ToString());
				SetImageCtrlNo(		ID_IMG_SKILL3_ICON, kind);
				SetImageCtrlNo( ID_IMG_SKILL3_TYPE_NEW,	0 );
			}
		}
	}
	//進化アイテムのスキル表示：画像
	public void SetEvoItem( int slot, int kind, int useNum, int haveNum, string name )
	{
		if ( Enable == true )
		{
			// A slot outside 0 to 2 matches no case and changes nothing.
			switch( slot )
			{
			case 0:
				// A kind of -1 hides the whole row, and the counts and name are ignored.
				if ( kind == -1 )
				{
					SetRefViewDisp( ID_GRP_SKILL1				, UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					SetRefViewDisp( ID_GRP_SKILL1				, UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_REF_SKILL1_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_SKILL1_TYPE_NEW		, UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_SKILL1_ITEM_ICON		, UnitLayout2.eDISP.VISIBLE );

					// Here kind indexes ItemImgList through the item icon view, not SkillIconList.
					SetImageCtrlNo(	ID_IMG_SKILL1_ITEM_ICON, kind );
					SetTextCtrlTextData( ID_TXT_SKILL1_NAME, name );
					// The level text is reused for the held and needed counts. Having 2 of 3 shows
					// "<color=red>2</color>/3", and 3 of 3 shows the same layout with green. Equal
					// counts count as enough.
					if ( useNum > haveNum )
					{
						SetTextCtrlTextData(ID_TXT_SKILL1_LV, "<color=red>" + haveNum + "</color>/" + useNum );
					}
					else
					{
						SetTextCtrlTextData(ID_TXT_SKILL1_LV, "<color=green>" + haveNum + "</color>/" + useNum );
					}
				}
				break;
			
			case 1:
				if ( kind == -1 )
				{
					SetRefViewDisp( ID_GRP_SKILL2				, UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					SetRefViewDisp( ID_GRP_SKILL2				, UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_REF_SKILL2_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_SKILL2_TYPE_NEW		, UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_SKILL2_ITEM_ICON		, UnitLayout2.eDISP.VISIBLE );

					// Resets the position and size in case SetText shrank this row earlier.
					SetRefViewPos(	ID_TXT_SKILL2_NAME, 	0, 0 );
					// The middle row's size comes from m_OrgSkillTextSizeDesc1, which despite its
					// name belongs to the middle row.
					SetTextCtrlTextSize(ID_TXT_SKILL2_NAME,	m_OrgSkillTextSizeDesc1);
					SetTextCtrlTextData(ID_TXT_SKILL2_NAME, name);
					SetImageCtrlNo(	ID_IMG_SKILL2_ITEM_ICON, kind );
					if ( useNum > haveNum )
					{
						SetTextCtrlTextData(ID_TXT_SKILL2_LV, "<color=red>" + haveNum + "</color>/" + useNum );
					}
					else
					{
						SetTextCtrlTextData(ID_TXT_SKILL2_LV, "<color=green>" + haveNum + "</color>/" + useNum );
					}
				}
				break;
			
			case 2:
				if ( kind == -1 )
				{
					SetRefViewDisp( ID_GRP_SKILL3				, UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					SetRefViewDisp( ID_GRP_SKILL3				, UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_REF_SKILL3_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_SKILL3_TYPE_NEW		, UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_SKILL3_ITEM_ICON		, UnitLayout2.eDISP.VISIBLE );
					
					// Resets the position and size in case SetText shrank this row earlier.
					SetRefViewPos(	ID_TXT_SKILL3_NAME, 	0, 0 );
					// The bottom row's size comes from m_OrgSkillTextSizeDesc2.
					SetTextCtrlTextSize(ID_TXT_SKILL3_NAME,	m_OrgSkillTextSizeDesc2);
					SetTextCtrlTextData(ID_TXT_SKILL3_NAME, name);
					SetImageCtrlNo(	ID_IMG_SKILL3_ITEM_ICON, kind );
					if ( useNum > haveNum )
					{
						SetTextCtrlTextData(ID_TXT_SKILL3_LV, "<color=red>" + haveNum + "</color>/" + useNum );
					}
					else
					{
						SetTextCtrlTextData(ID_TXT_SKILL3_LV, "<color=green>" + haveNum + "</color>/" + useNum );
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// The four strings go straight to their text fields. Visibility is decided by ResetDisp.
	/// </summary>
	public void SetItemInfo( string name, string desc1, string desc2, string count )
	{
		// All four strings are written even in modes where their views are hidden, so the values
		// are already in place when ResetDisp reveals them.
		if ( Enable == true )
		{
			SetTextCtrlTextData( ID_TXT_MTRL_ITEM2_NAME, name );
			SetTextCtrlTextData( ID_TXT_MTRL_ITEM_DESC1, desc1 );
			SetTextCtrlTextData( ID_TXT_MTRL_ITEM_DESC2, desc2 );
			SetTextCtrlTextData( ID_TXT_MTRL_COUNT, count );
		}
	}

	//スロットにメッセージのみ表示
	public void SetText( int slot, string msg )
	{
		if ( Enable == true )
		{
			// A slot outside 0 to 2 does nothing.
			switch( slot )
			{
			// Slot 0 clears the icons and level but keeps the name at its layout position and
			// size.
			case 0:
				SetRefViewDisp( ID_GRP_SKILL1				, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL1_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL1_TYPE_NEW		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL1_ICON			, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL1_ITEM_ICON		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_SKILL1_LV			, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_SKILL1_LV			, UnitLayout2.eDISP.INVISIBLE );
				SetTextCtrlTextData(ID_TXT_SKILL1_NAME, msg);
				break;
			
			case 1:
				SetRefViewDisp( ID_GRP_SKILL2				, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL2_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL2_TYPE_NEW		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL2_ICON			, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL2_ITEM_ICON		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_SKILL2_LV			, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_SKILL2_LV			, UnitLayout2.eDISP.INVISIBLE );
				
				// The name is moved to (-56, 4) and set to ORG_SKILL_TEXT_SIZE (14), so the
				// message fills the row without an icon. SetNewSkill1 and SetEvoItem slot 1 move
				// it back to (0, 0) with the stored size.
				SetRefViewPos(	ID_TXT_SKILL2_NAME, -56, 4 );
				SetTextCtrlTextSize(ID_TXT_SKILL2_NAME, ORG_SKILL_TEXT_SIZE );
				SetTextCtrlTextData(ID_TXT_SKILL2_NAME, msg);
				break;
			
			case 2:
				SetRefViewDisp( ID_GRP_SKILL3				, UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_REF_SKILL3_TYPE_ORG		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL3_TYPE_NEW		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL3_ICON			, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_SKILL3_ITEM_ICON		, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_REF_SKILL3_LV			, UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_SKILL3_LV			, UnitLayout2.eDISP.INVISIBLE );
				
				// This applies the same move and resize to the bottom row, which SetNewSkill2 and
				// SetEvoItem slot 2 undo.
				SetRefViewPos(	ID_TXT_SKILL3_NAME, -56, 4 );
				SetTextCtrlTextSize(ID_TXT_SKILL3_NAME, ORG_SKILL_TEXT_SIZE );
				SetTextCtrlTextData(ID_TXT_SKILL3_NAME, msg);
				break;
			}
		}
	}

	/// <summary>
	/// Both branches produce the same text, so num 5 shows "x5" whatever max is. The colour is
	/// forced to black every time.
	/// </summary>
	public void SetItemCount( int num, int max )
	{
		if ( Enable == true )
		{
			// max is only compared and never printed. For example, num 3 with max 10 shows "x3".
			string	msg = string.Empty;
			
			if ( num >= max )
			{
				msg = "x" + num.ToString();
			}
			else
			{
				msg = "x" + num.ToString();
			}
			SetTextCtrlColor( ID_TXT_COUNT_DATA, Color.black );
			// This replaces the "0/0" placeholder from the view table.
			SetTextCtrlTextData( ID_TXT_COUNT_DATA, msg );
		}
	}
	
	/// <summary>
	/// Only SetMtrlItem sets this button, so a call made before ResetDisp(ITEM) is overwritten by
	/// it.
	/// </summary>
	public void SetItemCountAddButtonDisp( UnitLayout2.eDISP disp )
	{
		if ( Enable == true )
		{
			SetRefViewDisp( ID_BTN_COUNT_ADD, disp );
		}
	}
	
	/// <summary>
	/// As with the add button, call this after ResetDisp, otherwise the ITEM arrangement resets the
	/// minus button to visible or greyed.
	/// </summary>
	public void SetItemCountSubButtonDisp( UnitLayout2.eDISP disp )
	{
		if ( Enable == true )
		{
			SetRefViewDisp( ID_BTN_COUNT_SUB, disp );
		}
	}
}
