/*
 * Drives the left-hand weapon detail panel of an enhance screen. A static table binds each layout
 * node path to a string key, a view type and a starting visibility, and the constructor hands that
 * table and the layout and texture paths to the base layout class. Callers first pick a mode with
 * ResetDisp, which hides every view and then shows the set used by that mode. They then switch
 * from the first-selection group to the detail group with SetWeapon, and fill the detail views
 * through the data setters, which address views only by the ID constants. Every setter except
 * ResetDisp and SetWeapon does nothing while Enable is false, and two static sprite initializers
 * in the table prepare the skill frame effect and the level bar.
 */
using System;
using UnityEngine;

/// <summary>
/// エンハンス対象左ユニットレイアウトクラス.
/// ユニットリストにも同じものを使うので、表示要素に注意して使用。
/// </summary>
public class ComEnhanceTargetLeftUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Frame grades for the weapon name plate. SetBaseType uses the first five values directly as
	/// indices into UV_LIST_BASE, so their order must match that array: BRONZE (0) picks its first
	/// entry and DIA (4) its fifth.
	/// </summary>
	public enum eBaseType
	{
		BRONZE = 0,
		SILVER,
		GOLD,
		PLATINUM,
		DIA,
		/// <summary>
		/// NUM only counts the grades. SetBaseType has no case for it, so passing it leaves the
		/// frame unchanged.
		/// </summary>
		NUM
	};

	/// <summary>
	/// Screen modes accepted by ResetDisp and SetWeapon. Both methods treat UP, EVO and ADD the
	/// same way. SOLD takes no action in either, so after ResetDisp(ENHANCE_SOLD) every registered
	/// view stays hidden.
	/// </summary>
	public enum eDispType
	{
		ENHANCE_UP = 0,
		ENHANCE_EVO,
		ENHANCE_SOLD,
		ENHANCE_ADD,
		NUM
	};

	/// <summary>
	/// Skill slot selector for SetSkillData and SetSkillWakuDisp. ORIGINAL drives the views whose
	/// keys contain skill0, FREE1 those with skill1, and FREE2 those with skill2. NUM matches none
	/// of the three branches: SetSkillData clears all three slots for it, and SetSkillWakuDisp
	/// ignores it.
	/// </summary>
	public enum eSkillId
	{
		ORIGINAL = 0,
		FREE1,
		FREE2,
		NUM
	};

	/// <summary>
	/// Weapon kind as passed to SetWepKind, which casts it to int and uses it as the image number
	/// of ID_IMG_WEP_KIND. That view was registered with
	/// ImageIdPurser.Instance.WepKindSmallIconList, so each value, including DUMMY at 4, selects
	/// the entry at that position.
	/// </summary>
	public enum eWepKindId
	{
		BSWORD = 0,
		SWORD,
		SHELD,
		BOW,
		DUMMY,
		HAMMER,
		NUM
	};

	#region レイアウト
	/// <summary>
	/// String keys naming each view. VIEW_CTRL_LIST binds each key to a node path in the layout
	/// asset, and the setters below address the view only through the same constant. A value can
	/// therefore be changed here without editing either side.
	/// </summary>
	public const string ID_GRP_SOL_DTL		    = "grp_sol_dtl";
	public const string ID_IMG_AEGIS			= "img_aegis";
	public const string ID_GRP_DTL_STATUS		= "grp_dtl_status";
	public const string ID_TXT_STAT_REC			= "txt_stat_rec";
	public const string ID_TXT_STAT_DEF			= "txt_stat_def";
	public const string ID_TXT_STAT_ATK			= "txt_stat_atk";
	public const string ID_TXT_STAT_VTL			= "txt_stat_vital";
	public const string ID_TXT_STAT_CST			= "txt_stat_cost";
	/// <summary>
	/// The skill panel keys come in three parallel sets numbered 0, 1 and 2, one per eSkillId slot.
	/// SetSkillData only touches the set for the slot it is given.
	/// </summary>
	public const string ID_GRP_DTL_SKILL		= "grp_dtl_skill";
	public const string ID_TXT_DTL_SKILL2_DESC  = "txt_dtl_skill2_desc";
	public const string ID_TXT_DTL_SKILL1_DESC  = "txt_dtl_skill1_desc";
	public const string ID_TXT_DTL_SKILL0_DESC  = "txt_dtl_skill0_desc";
	public const string ID_TXT_DTL_SKILL2_LVUP  = "txt_dtl_skill2_lvup";
	public const string ID_TXT_DTL_SKILL1_LVUP  = "txt_dtl_skill1_lvup";
	public const string ID_TXT_DTL_SKILL0_LVUP  = "txt_dtl_skill0_lvup";
	public const string ID_TXT_DTL_SKILL2_LV  	= "txt_dtl_skill2_lv";
	public const string ID_TXT_DTL_SKILL1_LV  	= "txt_dtl_skill1_lv";
	public const string ID_TXT_DTL_SKILL0_LV  	= "txt_dtl_skill0_lv";
	public const string ID_REF_DTL_SKILL2_BASE	= "ref_dtl_skill2_base";
	public const string ID_REF_DTL_SKILL1_BASE	= "ref_dtl_skill1_base";
	public const string ID_REF_DTL_SKILL0_BASE	= "ref_dtl_skill0_base";
	public const string ID_TXT_DTL_SKILL2_NAME  = "txt_dtl_skill2_name";
	public const string ID_TXT_DTL_SKILL1_NAME  = "txt_dtl_skill1_name";
	public const string ID_TXT_DTL_SKILL0_NAME  = "txt_dtl_skill0_name";
	public const string ID_IMG_DTL_SKILL2_ICON	= "txt_dtl_skill2_icon";
	public const string ID_IMG_DTL_SKILL1_ICON  = "txt_dtl_skill1_icon";
	public const string ID_IMG_DTL_SKILL0_ICON  = "txt_dtl_skill0_icon";
	public const string ID_SWF_DTL_SKILL2_WAKU  = "txt_dtl_skill2_waku";
	public const string ID_SWF_DTL_SKILL1_WAKU  = "txt_dtl_skill1_waku";
	public const string ID_SWF_DTL_SKILL0_WAKU  = "txt_dtl_skill0_waku";
	public const string ID_IMG_DTL_SKILL2_POP	= "img_dtl_skill2_pop";
	public const string ID_IMG_DTL_SKILL1_POP	= "img_dtl_skill1_pop";
	public const string ID_IMG_DTL_SKILL0_POP	= "img_dtl_skill0_pop";
	public const string ID_TXT_DTL_SKILL2_PER_DESC	= "txt_dtl_skill2_per_desc";
	public const string ID_TXT_DTL_SKILL1_PER_DESC	= "txt_dtl_skill1_per_desc";
	public const string ID_TXT_DTL_SKILL0_PER_DESC	= "txt_dtl_skill0_per_desc";
	public const string ID_TXT_DTL_SKILL2_PER		= "txt_dtl_skill2_per";
	public const string ID_TXT_DTL_SKILL1_PER		= "txt_dtl_skill1_per";
	public const string ID_TXT_DTL_SKILL0_PER		= "txt_dtl_skill0_per";
	/// <summary>
	/// Per-stat increase texts. The STUP keys hold level-up gains written by SetLevelupData in
	/// LEVEL_UP_COLOR. The STUP_RANK keys hold rank-up gains written by SetRankupData in
	/// RANK_UP_COLOR; they start INVISIBLE in the table until ResetDisp shows them.
	/// </summary>
	public const string ID_GRP_DTL_STATUS_UP	= "grp_dtl_status_up";
	public const string ID_TXT_STUP_REC			= "txt_stup_rec";
	public const string ID_TXT_STUP_DEF			= "txt_stup_def";
	public const string ID_TXT_STUP_ATK			= "txt_stup_atk";
	public const string ID_TXT_STUP_VTL			= "txt_stup_vital";
	public const string ID_TXT_STUP_CST			= "txt_stup_cost";
	public const string ID_TXT_STUP_RANK_REC	= "txt_stup_rank_rec";
	public const string ID_TXT_STUP_RANK_DEF	= "txt_stup_rank_def";
	public const string ID_TXT_STUP_RANK_ATK	= "txt_stup_rank_atk";
	public const string ID_TXT_STUP_RANK_VTL	= "txt_stup_rank_vital";
	public const string ID_TXT_STUP_RANK_CST	= "txt_stup_rank_cost";
	/// <summary>
	/// Level group: the current level text, the arrow to the new level written by SetLevelupData,
	/// and the bar animation positioned by SetExpBar.
	/// </summary>
	public const string ID_GRP_DTL_WEP_LEVEL	= "grp_dtl_wep_level";
	public const string ID_TXT_WEP_LV			= "txt_wep_level";
	public const string ID_TXT_WEP_LV_UP		= "txt_wep_level_up";
	public const string ID_SWF_WEP_LV			= "swf_wep_level";
	/// <summary>
	/// Name plate group: a frame image chosen from UV_LIST_BASE, the name text, the kind icon and
	/// seven star nodes.
	/// </summary>
	public const string ID_GRP_DTL_WEP_NAME	    = "grp_dtl_wep_name";
	public const string ID_IMG_DTL_WEP_BASE	    = "img_dtl_wep_base";
	public const string ID_TXT_WEP_NAME 		= "txt_wep_name";
	public const string ID_IMG_WEP_KIND 		= "img_wep_kind";
	/// <summary>
	/// SetWepRarity hides all seven stars and then shows a run starting from STAR1, so the rarity
	/// reads left to right from this end.
	/// </summary>
	public const string ID_REF_WEP_STAR7		= "ref_wep_star7";
	public const string ID_REF_WEP_STAR6		= "ref_wep_star6";
	public const string ID_REF_WEP_STAR5		= "ref_wep_star5";
	public const string ID_REF_WEP_STAR4		= "ref_wep_star4";
	public const string ID_REF_WEP_STAR3		= "ref_wep_star3";
	public const string ID_REF_WEP_STAR2 		= "ref_wep_star2";
	public const string ID_REF_WEP_STAR1 		= "ref_wep_star1";
	/// <summary>
	/// Buttons in the detail group, both reacting on TOUCH_UP. INFO is registered with no preset
	/// sound effect and CHANGE with the NORMAL preset.
	/// </summary>
	public const string ID_BTN_DTL_INFO         = "btn_dtl_info";
	public const string ID_BTN_DTL_CHANGE       = "btn_dtl_change";
	/// <summary>
	/// The first-selection group and its button sit under their own root node, separate from the
	/// detail group. ResetDisp shows them, and SetWeapon hides them once a weapon has been placed.
	/// </summary>
	public const string ID_GRP_FIRST_SET        = "grp_first_set";
	public const string ID_BTN_FIRST_SEL        = "btn_first_sel";
	#endregion
	// コンストラクタ.
	public ComEnhanceTargetLeftUnitLayout2( bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null ) : base( assetLoadFg, screen )
	{
		// The layout definition and view table are static, so every instance points the base class
		// at the same path object and the same array of entries.
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	// 演出用の色
	private static Color LEVEL_UP_COLOR		= new Color( 0.0f, 0.8f, 0.0f );
	/// <summary>
	/// Colour for rank-up numbers. RANK_UP_TEXT_COLOR is the same colour in hex for rich-text tags:
	/// 0.8 of 255 is 204, which is cc in hex, giving #00cccc.
	/// </summary>
	private static Color RANK_UP_COLOR		= new Color( 0.0f, 0.8f, 0.8f );
	private static string RANK_UP_TEXT_COLOR= "#00cccc";

	#region UV
	/// <summary>
	/// Name-plate frame UVs, indexed by eBaseType from 0 to 4. C# runs static field initializers in
	/// declaration order, so this array and UV_LIST_POP must stay above VIEW_CTRL_LIST. If they
	/// were moved below it, they would still be null when the table captured them.
	/// </summary>
	private static string[] UV_LIST_BASE = 
	{
		"parts_wep_aegis_name_bro",
		"parts_wep_aegis_name_sil",
		"parts_wep_aegis_name_gol",
		"parts_wep_aegis_name_pla",
		"parts_wep_aegis_name_dia"
	};

	/// <summary>
	/// Success-rate badge UVs. SetSkillData picks entry 0 for a probability of at least 100, entry
	/// 1 for 80 to 99, entry 2 for 50 to 79 and entry 3 for anything below 50.
	/// </summary>
	private static string[] UV_LIST_POP = 
	{
		"parts_wep_up_per_1",
		"parts_wep_up_per_2",
		"parts_wep_up_per_3",
		"parts_wep_up_per_4"
	};
	#endregion

	// 表示物の定義.
	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath( 
		"Layout/layout/wep_up/engage_target_l_layout",
		new nsComDisp2DScreen.TexUVPath[]
		{
			new nsComDisp2DScreen.TexUVPath
			(
				"Layout/tex/wep_up_pack",
				"Layout/tex/wep_up_pack_uvlist"
			),
			new nsComDisp2DScreen.TexUVPath
			(
				"Layout/tex/common_unit_pack",
				"Layout/tex/common_unit_pack_uvlist"
			)
		}
	);
	// ユニット情報.
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l" },
			ID_GRP_SOL_DTL,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "dummy_wep_aegis" },
			ID_IMG_AEGIS,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			new string[]{ "dummy_wep_aegis" }
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_l" },
			ID_GRP_DTL_STATUS,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_l", "tx_st_rec_l" },
			ID_TXT_STAT_REC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"rec"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_l", "tx_st_def_l" },
			ID_TXT_STAT_DEF,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"def"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_l", "tx_st_atk_l" },
			ID_TXT_STAT_ATK,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"atk"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_l", "tx_st_vital_l" },
			ID_TXT_STAT_VTL,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"vital"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_l", "tx_st_move_l" },
			ID_TXT_STAT_CST,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"cost"
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel" },
			ID_GRP_DTL_SKILL,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_dtl_2" },
			ID_TXT_DTL_SKILL2_DESC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"desc",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_dtl_1" },
			ID_TXT_DTL_SKILL1_DESC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"desc",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_dtl_0" },
			ID_TXT_DTL_SKILL0_DESC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"desc",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_lv_up_2" },
			ID_TXT_DTL_SKILL2_LVUP,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"up2",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_lv_up_1" },
			ID_TXT_DTL_SKILL1_LVUP,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"up1",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_lv_up_0" },
			ID_TXT_DTL_SKILL0_LVUP,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"up0",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_lv4_2" },
			ID_TXT_DTL_SKILL2_LV,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"lv2",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_lv4_1" },
			ID_TXT_DTL_SKILL1_LV,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"lv1",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_lv4_0" },
			ID_TXT_DTL_SKILL0_LV,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"lv0",
			true
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "parts_wep_aegis_skill_lv_2" },
			ID_REF_DTL_SKILL2_BASE,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "parts_wep_aegis_skill_lv_1" },
			ID_REF_DTL_SKILL1_BASE,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "parts_wep_aegis_skill_lv_0" },
			ID_REF_DTL_SKILL0_BASE,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_name4_2" },
			ID_TXT_DTL_SKILL2_NAME,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"name2",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_name4_1" },
			ID_TXT_DTL_SKILL1_NAME,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"name1",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_name4_0" },
			ID_TXT_DTL_SKILL0_NAME,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"name0",
			true
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "icon_common_unit_skill_2" },
			ID_IMG_DTL_SKILL2_ICON,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "icon_common_unit_skill_1" },
			ID_IMG_DTL_SKILL1_ICON,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "icon_common_unit_skill_0" },
			ID_IMG_DTL_SKILL0_ICON,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.SkillIconList
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "wep_up_skill_ef_2" },
			ID_SWF_DTL_SKILL2_WAKU,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			new nsComDisp2DScreen.UnitLayout2ViewData.InitSwfCacllback( InitSkillWakuAnimSwf )
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "wep_up_skill_ef_1" },
			ID_SWF_DTL_SKILL1_WAKU,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			new nsComDisp2DScreen.UnitLayout2ViewData.InitSwfCacllback( InitSkillWakuAnimSwf )
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "wep_up_skill_ef_0" },
			ID_SWF_DTL_SKILL0_WAKU,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			new nsComDisp2DScreen.UnitLayout2ViewData.InitSwfCacllback( InitSkillWakuAnimSwf )
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "parts_wep_up_per_back_2" },
			ID_IMG_DTL_SKILL2_POP,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_POP
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "parts_wep_up_per_back_1" },
			ID_IMG_DTL_SKILL1_POP,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_POP
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "parts_wep_up_per_back_0" },
			ID_IMG_DTL_SKILL0_POP,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			UV_LIST_POP
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_up_perdtl_2" },
			ID_TXT_DTL_SKILL2_PER_DESC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			string.Empty,
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_up_perdtl_1" },
			ID_TXT_DTL_SKILL1_PER_DESC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			string.Empty,
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_up_perdtl_0" },
			ID_TXT_DTL_SKILL0_PER_DESC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			string.Empty,
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_up_per_2" },
			ID_TXT_DTL_SKILL2_PER,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"0%",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_up_per_1" },
			ID_TXT_DTL_SKILL1_PER,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"0%",
			true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "skil_panel", "tx_skil_up_per_0" },
			ID_TXT_DTL_SKILL0_PER,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"0%",
			true
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up" },
			ID_GRP_DTL_STATUS_UP,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_rec_up"	},
			ID_TXT_STUP_REC,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"up_rec"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_def_up"	},
			ID_TXT_STUP_DEF,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"up_def"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_atk_up"	},
			ID_TXT_STUP_ATK,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"up_atk"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_vital_up"	},
			ID_TXT_STUP_VTL,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"up_vtl"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_move_up"	},
			ID_TXT_STUP_CST,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"up_cst"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_rec_up_b"	},
			ID_TXT_STUP_RANK_REC,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"rk_rec"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_def_up_b"	},
			ID_TXT_STUP_RANK_DEF,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"rk_def"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_atk_up_b"	},
			ID_TXT_STUP_RANK_ATK,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"rk_atk"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_vital_up_b" },
			ID_TXT_STUP_RANK_VTL,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"rk_vtl"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_status_up", "tx_st_move_up_b" },
			ID_TXT_STUP_RANK_CST,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"rk_cst"
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "wep_name_l" },
			ID_GRP_DTL_WEP_NAME,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{ "engage_sol_dtl_l", "wep_name_l", "parts_wep_aegis_name"	},
			ID_IMG_DTL_WEP_BASE,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			UV_LIST_BASE
		),
 		new nsComDisp2DScreen.UnitLayout2TextViewData(
 			new string[]{ "engage_sol_dtl_l", "wep_name_l", "tx_wep_aegis_name" },
 			ID_TXT_WEP_NAME,
 			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
 			"name"
 		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_kind_s" },
			ID_IMG_WEP_KIND,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.WepKindSmallIconList
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_7" },
			ID_REF_WEP_STAR7,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_6" },
			ID_REF_WEP_STAR6,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_5" },
			ID_REF_WEP_STAR5,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_4" },
			ID_REF_WEP_STAR4,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_3" },
			ID_REF_WEP_STAR3,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_2" },
			ID_REF_WEP_STAR2,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{  "engage_sol_dtl_l", "wep_name_l", "icon_common_unit_star_1" },
			ID_REF_WEP_STAR1,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "engage_sol_dtl_l", "wep_lv" },
			ID_GRP_DTL_WEP_LEVEL,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_lv", "tx_wep_aigis_lv" },
			ID_TXT_WEP_LV,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"lv"
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{ "engage_sol_dtl_l", "wep_lv", "tx_wep_aigis_lv_up" },
			ID_TXT_WEP_LV_UP,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"up"
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(
			new string[]{ "engage_sol_dtl_l", "wep_lv", "common_unit_bar_skill" },
			ID_SWF_WEP_LV,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			new nsComDisp2DScreen.UnitLayout2ViewData.InitSwfCacllback( InitExpBarSwf )

		),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(
			new string[]{ "engage_sol_dtl_l", "btn_wep_info", "btn" },
			ID_BTN_DTL_INFO,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,
			false,
			true
		),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(
			new string[]{ "engage_sol_dtl_l", "btn_re_sel", "btn_06" },
			ID_BTN_DTL_CHANGE,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{ "first_sel_sol_l" },
			ID_GRP_FIRST_SET,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(
			new string[]{ "first_sel_sol_l", "btn_wep_sel_wp", "btn" },
			ID_BTN_FIRST_SEL,
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
	};

	// 属性補助からのデータを設定.
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Passes this class's UNIT_FILE_INFO, together with data, to the base-class overload. It
		// is static, so it can be called without an instance.
		SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	// スキル枠アニメどこまで間を切り取るか
	private static void InitSkillWakuAnimSwf( SwfView2 view )
	{
		// Registered as the InitSwfCacllback of all three WAKU entries, so each skill slot
		// receives its own SpriteAnime instance. Unlike InitExpBarSwf, this one does not call Stop
		// on the animation.
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime
		(
			1,
			nsWEP_UP.wep_up_anm_data.AnmList,
			435
		);
		anime.UseAnimeMatrix = true;
		view.Sprite = anime;
	}

	// 経験値バーアニメどこまで間を切り取るか
	private static void InitExpBarSwf( SwfView2 view )
	{
		// Builds the level bar animation from the common unit animation data. It runs as the init
		// callback of the ID_SWF_WEP_LV entry.
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime
		(
			0,
			nsCOMMON_UNIT.common_unit_anm_data.AnmList,
			12
		);
		anime.UseAnimeMatrix = true;
		// Stopped straight away, so the bar's position comes only from SetExpBar and not from the
		// animation running by itself.
		anime.Stop();
		// SetExpBar reads this sprite back through view.Sprite and checks it for null, so a call
		// made before this callback has run does nothing.
		view.Sprite = anime;
	}

	// 表示設定
	public void ResetDisp( eDispType type )
	{
		// Everything is hidden first. Any view not named below, and every view in ENHANCE_SOLD
		// mode, therefore ends up hidden whatever an earlier mode had shown. This method does not
		// check Enable.
		SetRefViewDispAll(nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		
		switch( type )
		{
		// The three enhance modes share one layout. The detail group ID_GRP_SOL_DTL is kept hidden
		// while the first-selection group is shown, so the panel starts in its weapon-selection
		// state. SetWeapon later swaps those two groups.
		case eDispType.ENHANCE_UP:
		case eDispType.ENHANCE_EVO:
		case eDispType.ENHANCE_ADD:
			// Children of the detail group are set visible here even though the group itself is
			// hidden, so SetWeapon only has to switch the group.
			SetRefViewDisp( ID_GRP_SOL_DTL,				nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_AEGIS,				nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_GRP_DTL_STATUS_UP, 		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_REC,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_DEF,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_ATK,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_VTL,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_CST,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			// The rank-up texts, hidden in the table, are shown here. The SetRankupData call at
			// the end then blanks them.
			SetRefViewDisp( ID_TXT_STUP_RANK_REC,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_RANK_DEF,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_RANK_ATK,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_RANK_VTL,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STUP_RANK_CST,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_GRP_DTL_SKILL,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL2_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL1_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL0_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			// Skill level-up arrows, success badges and rate texts start hidden. SetSkillData
			// shows them per slot when that slot has a nonzero up value.
			SetRefViewDisp( ID_TXT_DTL_SKILL2_LVUP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL1_LVUP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL0_LVUP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL2_LV,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL1_LV,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL0_LV,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_DTL_SKILL2_BASE,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_DTL_SKILL1_BASE,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_DTL_SKILL0_BASE,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL2_NAME,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL1_NAME,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL0_NAME,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_DTL_SKILL2_ICON,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_DTL_SKILL1_ICON,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_DTL_SKILL0_ICON,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_SWF_DTL_SKILL2_WAKU,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_SWF_DTL_SKILL1_WAKU,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_SWF_DTL_SKILL0_WAKU,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_DTL_SKILL2_POP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_DTL_SKILL1_POP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_DTL_SKILL0_POP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL2_PER_DESC,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL1_PER_DESC,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL0_PER_DESC,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL2_PER,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL1_PER,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_TXT_DTL_SKILL0_PER,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			// Current stats, the name plate with all stars, the kind icon, the level group and
			// both buttons are all made visible. SetWepRarity later trims the stars to the actual
			// rarity.
			SetRefViewDisp( ID_GRP_DTL_STATUS, 			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STAT_REC,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STAT_DEF,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STAT_ATK,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STAT_VTL,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_STAT_CST,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_GRP_DTL_WEP_NAME,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_DTL_WEP_BASE,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_WEP_NAME,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_IMG_WEP_KIND,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR7,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR6,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR5,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR4,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR3,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR2,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_REF_WEP_STAR1,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_GRP_DTL_WEP_LEVEL,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_WEP_LV,				nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_TXT_WEP_LV_UP,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_SWF_WEP_LV,				nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_BTN_DTL_INFO,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_BTN_DTL_CHANGE,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_GRP_FIRST_SET,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			SetRefViewDisp( ID_BTN_FIRST_SEL,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );

			// ランクアップ数値はいったんクリア
			SetRankupData();
			break;
		// For SOLD, only the SetRefViewDispAll call above has any effect.
		case eDispType.ENHANCE_SOLD:
			break;
		}
	}

	/// <summary>
	/// 表示ステータス設定(武器)
	/// </summary>
	public void SetWeapon( eDispType type )
	{
		// Switches from the first-selection state set up by ResetDisp to the weapon detail view,
		// so it must come after ResetDisp, which would hide the detail group again. It touches
		// only these three views and does not check Enable. SOLD again changes nothing.
		switch( type )
		{
		case eDispType.ENHANCE_UP:
			SetRefViewDisp(ID_GRP_SOL_DTL,	nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_GRP_FIRST_SET,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_BTN_FIRST_SEL,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			break;
		case eDispType.ENHANCE_EVO:
			SetRefViewDisp(ID_GRP_SOL_DTL,	nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_GRP_FIRST_SET,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_BTN_FIRST_SEL,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			break;
		case eDispType.ENHANCE_SOLD:
			break;
		case eDispType.ENHANCE_ADD:
			SetRefViewDisp(ID_GRP_SOL_DTL,	nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_GRP_FIRST_SET,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_BTN_FIRST_SEL,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			break;
		}
	}

	// ウェポン情報のセット
	// データの表記を変更するときはここと上で書いてある表示物の定義情報を使用する
	// レイアウトクラス参照
	public void SetWeaponData( string name, int lev, 
		int cst, int vtl, int atk, int def, int rec,
		int rankLv, int rankupLv
	)
	{
		// Every data setter starts with this guard. While Enable is false the call is simply
		// dropped, so the values have to be set again once it becomes true.
		if( !Enable ) return;

		// A pending rank-up wins over the current rank and is appended inside a rich-text colour
		// tag. For example, name Sword with rankLv 2 and rankupLv 3 becomes
		// Sword<color=#00cccc>+3</color>.
		if( rankupLv > rankLv )
		{
			name += "<color=" + RANK_UP_TEXT_COLOR + ">" + "+" + rankupLv + "</color>";
		}
		else
		{
			// Without a pending rank-up, the current rank is appended as plain text, and rank 0
			// adds nothing. Sword with 2 and 2 gives Sword+2, and Sword with 0 and 0 stays Sword.
			if( rankLv != 0 )
			{
				name += "+" + rankLv;
			}
		}
		UnitLayout.SetTextCtrlTextData( ID_TXT_WEP_NAME, name );
		// The level gets an Lv. prefix. The five stats are written as plain integers with no sign
		// or padding.
		UnitLayout.SetTextCtrlTextData( ID_TXT_WEP_LV, "Lv." + lev.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STAT_CST, cst.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STAT_VTL, vtl.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STAT_ATK, atk.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STAT_DEF, def.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STAT_REC, rec.ToString() );
	}

	// 武器情報のうちレベルアップ関係
	public void SetLevelupData( int lev = 0, int cst = 0, int vtl = 0, int atk = 0, int def = 0, int rec = 0 )
	{
		if( !Enable ) return;

		// A zero delta becomes an empty string, which blanks the text instead of showing +0. The
		// level is different from the stats: it is written as an arrow followed by lev unchanged,
		// so 12 gives → 12 and a negative lev would keep its minus sign.
		UnitLayout.SetTextCtrlTextData( ID_TXT_WEP_LV_UP,	lev == 0 ? string.Empty : "→ " + lev.ToString() );
		// Stat deltas are shown as + and the absolute value, so a change of -15 still reads +15.
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_CST,	cst == 0 ? string.Empty : "+" + System.Math.Abs( cst ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_VTL,	vtl == 0 ? string.Empty : "+" + System.Math.Abs( vtl ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_ATK,	atk == 0 ? string.Empty : "+" + System.Math.Abs( atk ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_DEF,	def == 0 ? string.Empty : "+" + System.Math.Abs( def ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_REC,	rec == 0 ? string.Empty : "+" + System.Math.Abs( rec ).ToString() );

		// Colour and shadow are reapplied on every call, even for blank texts, so whatever was set
		// on these controls earlier is overwritten.
		UnitLayout.SetTextCtrlColor( ID_TXT_WEP_LV_UP, LEVEL_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_CST, LEVEL_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_VTL, LEVEL_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_ATK, LEVEL_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_DEF, LEVEL_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_REC, LEVEL_UP_COLOR );

		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_WEP_LV_UP, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_CST, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_VTL, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_ATK, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_DEF, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_REC, true );
	}

	// 武器情報のうちランクアップ関係
	public void SetRankupData( int lev = 0, int cst = 0, int vtl = 0, int atk = 0, int def = 0, int rec = 0 )
	{
		if( !Enable ) return;

		// Same formatting rule as SetLevelupData, applied to the rank texts: 0 gives an empty
		// string, and 8 or -8 gives +8.
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_RANK_CST,	cst == 0 ? string.Empty : "+" + System.Math.Abs( cst ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_RANK_VTL,	vtl == 0 ? string.Empty : "+" + System.Math.Abs( vtl ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_RANK_ATK,	atk == 0 ? string.Empty : "+" + System.Math.Abs( atk ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_RANK_DEF,	def == 0 ? string.Empty : "+" + System.Math.Abs( def ).ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_STUP_RANK_REC,	rec == 0 ? string.Empty : "+" + System.Math.Abs( rec ).ToString() );

		// Rank gains are drawn in RANK_UP_COLOR, not the green LEVEL_UP_COLOR, so the two kinds of
		// gain stay distinct.
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_RANK_CST, RANK_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_RANK_VTL, RANK_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_RANK_ATK, RANK_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_RANK_DEF, RANK_UP_COLOR );
		UnitLayout.SetTextCtrlColor( ID_TXT_STUP_RANK_REC, RANK_UP_COLOR );

		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_RANK_CST, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_RANK_VTL, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_RANK_ATK, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_RANK_DEF, true );
		UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_STUP_RANK_REC, true );
	}

	// 武器の種別を表示
	public void SetWepKind( eWepKindId id )
	{
		if( !Enable ) return;

		// The enum value is used directly as the image number, so BOW (3) selects the fourth icon
		// of the kind list.
		UnitLayout.SetImageCtrlNo( ID_IMG_WEP_KIND, ( int )id );
	}

	// 武器の希少度を星枠で表示
	public void SetWepRarity( int rare )
	{
		if( !Enable ) return;

		// 全部ひとたび非表示後
		SetRefViewDisp( ID_REF_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		// Hiding all seven first means a lower rarity also shrinks a longer row left over from an
		// earlier call.
		SetRefViewDisp( ID_REF_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_WEP_STAR6, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_WEP_STAR7, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		// rare is zero-based: 0 shows one star, and each step adds the next star. So rare 3 shows
		// STAR1 to STAR4, any value of 6 or more shows all seven, and a negative value leaves
		// every star hidden.
		if( rare >= 0 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
	
		if( rare >= 1 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
				
		if( rare >= 2 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
				
		if( rare >= 3 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
				
		if( rare >= 4 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
		
		if( rare >= 5 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR6, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
				
		if( rare >= 6 )
		{
			SetRefViewDisp( ID_REF_WEP_STAR7, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}

		// UVも変更！	
		int no = ImageIdPurser.Instance.GetRareToIdx( rare, 0 );
		// The rarity is also mapped to a frame grade through ImageIdPurser, with 0 as the second
		// argument. When it returns -1 the frame is left as it was; otherwise the index is cast to
		// eBaseType and applied by SetBaseType.
		if( no != -1 )
		{
			SetBaseType( ( eBaseType )no );
		}
	}

	// スキルをセット
	public void SetSkillData( eSkillId id, string name, int level, int up, int kind, 
		string desc, int prob )
	{
		if( !Enable ) return;

		// The arrow text shows the level after the upgrade, using the absolute value of up. Level
		// 3 with up 2, or with up -2, gives → 5, and up 0 gives an empty string.
		string lup = up == 0 ? string.Empty : "→ " + ( level + System.Math.Abs(up)).ToString();

		// ORIGINAL is the slot that is always present. Its base, icon, name, level and description
		// are never hidden here; only the level-up arrow, the success badge, the rate texts and
		// the frame effect follow up.
		if( id == eSkillId.ORIGINAL )
		{
			if( up == 0 )
			{
				SetRefViewDisp( ID_TXT_DTL_SKILL0_LVUP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL0_POP,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL0_PER_DESC,	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL0_PER, 		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_TXT_DTL_SKILL0_LVUP,		 nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL0_POP,		 nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL0_PER_DESC,	 nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL0_PER, 		 nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}

			// kind is the icon number within ImageIdPurser.Instance.SkillIconList, the list the
			// skill icons were registered with.
			UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL0_ICON, kind );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_NAME, name );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_DESC, desc );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_LV, level.ToString() );
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_LVUP,  lup );
			// Colour and shadow are set even when lup is empty and the text is hidden, so the
			// styling is already in place once up becomes nonzero.
			UnitLayout.SetTextCtrlColor( ID_TXT_DTL_SKILL0_LVUP, LEVEL_UP_COLOR );
			UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_DTL_SKILL0_LVUP, true );

			// prob of 100 or more picks badge 0 with 確実, 80 to 99 picks badge 1 with 安全, 50 to 79
			// picks badge 2 with 注意, and anything lower, including negatives, picks badge 3 with
			// 危険. For example, prob 65 gives badge 2 and the text 65%. These are written even when
			// up is 0, although those views are then hidden.
			if( prob >= 100 )
			{
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL0_POP, 0 );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_PER_DESC, "強化成功率：確実" );
			}
			else if( prob >= 80 )
			{
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL0_POP, 1 );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_PER_DESC, "強化成功率：安全" );
			}
			else if( prob >= 50 )
			{
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL0_POP, 2 );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_PER_DESC, "強化成功率：注意" );
			}
			else
			{
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL0_POP, 3 );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_PER_DESC, "強化成功率：危険" );
			}
			// The raw number is printed, so 120 shows as 120% even though its badge is the same as
			// for 100.
			UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL0_PER, prob.ToString() + "%" );
		}
		else if( id == eSkillId.FREE1 )
		{
			// For a free slot, level 0 means the slot is empty. Every view of the slot is hidden,
			// including the frame effect, and no text or icon is written, so the old contents stay
			// underneath until a nonzero level is set.
			if( level == 0 )
			{
				SetRefViewDisp( ID_REF_DTL_SKILL1_BASE,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL1_ICON,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_NAME,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_LV,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_LVUP,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_DESC,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL1_POP,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_PER_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_PER,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_REF_DTL_SKILL1_BASE,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL1_ICON,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_NAME,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_LV,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_LVUP,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL1_DESC,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				// With a level present, the upgrade parts depend on up exactly as they do for
				// ORIGINAL.
				if( up == 0 )
				{
					SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_IMG_DTL_SKILL1_POP,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL1_PER_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL1_PER,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					SetRefViewDisp( ID_IMG_DTL_SKILL1_POP,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL1_PER_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL1_PER,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}

				// Unlike ORIGINAL, text and icon are written only when the slot has a level.
				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL1_ICON, kind );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_NAME, name );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_DESC, desc );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_LV, level.ToString() );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_LVUP,  lup );
				UnitLayout.SetTextCtrlColor( ID_TXT_DTL_SKILL1_LVUP, LEVEL_UP_COLOR );
				UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_DTL_SKILL1_LVUP, true );

				// Same four bands as the ORIGINAL slot. All three copies have to change together
				// if the thresholds move.
				if( prob >= 100 )
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL1_POP, 0 );
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_PER_DESC, "強化成功率：確実" );
				}
				else if( prob >= 80 )
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL1_POP, 1 );				
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_PER_DESC, "強化成功率：安全" );
				}
				else if( prob >= 50 )
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL1_POP, 2 );
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_PER_DESC, "強化成功率：注意" );
				}
				else
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL1_POP, 3 );
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_PER_DESC, "強化成功率：危険" );
				}
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL1_PER, prob.ToString() + "%" );
			}
		}
		else if( id == eSkillId.FREE2 )
		{
			// FREE2 mirrors FREE1, using the skill2 views.
			if( level == 0 )
			{
				SetRefViewDisp( ID_REF_DTL_SKILL2_BASE,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_NAME,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_LV,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL2_ICON,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_LVUP,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_DESC,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL2_POP,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_PER_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_PER,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_REF_DTL_SKILL2_BASE,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_NAME,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_LV,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_IMG_DTL_SKILL2_ICON,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_LVUP,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_TXT_DTL_SKILL2_DESC,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				if( up == 0 )
				{
					SetRefViewDisp( ID_IMG_DTL_SKILL2_POP,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL2_PER_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL2_PER,			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
					SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					SetRefViewDisp( ID_IMG_DTL_SKILL2_POP,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL2_PER_DESC,		nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					SetRefViewDisp( ID_TXT_DTL_SKILL2_PER,			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					SetSkillWakuDisp( id, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				}

				UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL2_ICON, kind );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_NAME, name );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_DESC, desc );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_LV, level.ToString() );
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_LVUP,  lup );
				UnitLayout.SetTextCtrlColor( ID_TXT_DTL_SKILL2_LVUP, LEVEL_UP_COLOR );
				UnitLayout.SetTextCtrlShadowOnForcibly( ID_TXT_DTL_SKILL2_LVUP, true );

				// Same four probability bands as the other two slots.
				if( prob >= 100 )
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL2_POP, 0 );
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_PER_DESC, "強化成功率：確実" );
				}
				else if( prob >= 80 )
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL2_POP, 1 );				
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_PER_DESC, "強化成功率：安全" );
				}
				else if( prob >= 50 )
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL2_POP, 2 );
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_PER_DESC, "強化成功率：注意" );
				}
				else
				{
					UnitLayout.SetImageCtrlNo( ID_IMG_DTL_SKILL2_POP, 3 );
					UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_PER_DESC, "強化成功率：危険" );
				}
				UnitLayout.SetTextCtrlTextData( ID_TXT_DTL_SKILL2_PER, prob.ToString() + "%" );
			}
		}
		else
		{
			// 表示しないデータはクリア
			SetSkillData( eSkillId.ORIGINAL, string.Empty, 0, 0, 0, string.Empty, 0 );
			SetSkillData( eSkillId.FREE1, string.Empty, 0, 0, 0, string.Empty, 0 );
			SetSkillData( eSkillId.FREE2, string.Empty, 0, 0, 0, string.Empty, 0 );
		}
	}

	// イェイギス画像のセット
	public void SetAegisImage( UvData_And_Texture uvData, bool must )
	{
		if( !Enable ) return;

		// A null uvData hides the image rather than clearing its texture. must is passed through
		// unchanged to SetImageCtrlTex.
		if( uvData != null )
		{
			UnitLayout.SetImageCtrlTex( ID_IMG_AEGIS, uvData, must );
			// The image is shown again after a texture is set, which undoes an earlier hide caused
			// by a null uvData.
			SetRefViewDisp( ID_IMG_AEGIS, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );		
		}
		else
		{
			SetRefViewDisp( ID_IMG_AEGIS, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );		
		}
	}

	// スキル枠の表示設定
	public void SetSkillWakuDisp( eSkillId slotId, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;

		// Only the three known slots map to an effect view. Any other slotId, NUM included, does
		// nothing.
		if( slotId == eSkillId.ORIGINAL )
		{
			SetRefViewDisp( ID_SWF_DTL_SKILL0_WAKU, disp );		
		}
		else if( slotId == eSkillId.FREE1 )
		{
			SetRefViewDisp( ID_SWF_DTL_SKILL1_WAKU, disp );		
		}
		else if( slotId == eSkillId.FREE2 )
		{
			SetRefViewDisp( ID_SWF_DTL_SKILL2_WAKU, disp );		
		}
	}

	// 所持ポイントバー設定
	public void SetExpBar( float per )
	{
		if( !Enable ) return;

		// The view is looked up by key on each call and cast with as. A missing view, a view of
		// another type, or one whose sprite the init callback has not yet assigned all make the
		// call do nothing.
		var view = UnitLayout.GetRefView( ID_SWF_WEP_LV, true) as SwfView2;
		if( view != null && view.Sprite != null )
		{
			// per is passed through without clamping or scaling. Any range limits are applied by
			// SpriteAnime, which the bar was stopped in by InitExpBarSwf.
			view.Sprite.PlayPerFrameFromLabel
			( 
				0,
				1,
				per
			);
		}
	}

	/// <summary>
	/// Chooses the name-plate frame. SetWepRarity calls it after mapping a rarity, and it can also
	/// be called directly with a grade.
	/// </summary>
	public void SetBaseType( eBaseType type )
	{
		if( !Enable ) return;

		// Only the five real grades are applied, each cast to its index in UV_LIST_BASE, so GOLD
		// selects entry 2. NUM, or any other value cast into the enum, falls outside the switch
		// and leaves the frame unchanged.
		switch( type )
		{
		case eBaseType.BRONZE:
		case eBaseType.SILVER:
		case eBaseType.GOLD:
		case eBaseType.PLATINUM:
		case eBaseType.DIA:
			UnitLayout.SetImageCtrlNo(
						  ID_IMG_DTL_WEP_BASE,
						  ( int )type );
			break;
		}
	}
}
