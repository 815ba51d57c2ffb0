/// <summary>
/// Fills and shows one row of a selection list for a weapon item. It names a layout file with two
/// texture packs, maps string IDs to nodes in that layout, and offers setters that fill text, pick
/// image frames and switch visibility. The constructor hands the file path and view table to the
/// base class, and every later call addresses nodes by the ID constants through UnitLayout and
/// SetRefViewDisp. The row has two arrangements: ResetDispMainInfo shows the weapon, skill and sold
/// groups, and ResetDispSkillInfo shows up to three skill slots instead. Each data setter does
/// nothing while Enable is false.
/// </summary>
public class ComSelListWepSoldUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Frame index into UV_LIST_PANEL_BASE for the row background. Values 0 to 4 line up with its
	/// five entries and NUM equals that count, so a new value needs a matching entry in the list.
	/// </summary>
	public enum eBaseType
	{
		BRONZE = 0,
		SILVER,
		GOLD,
		PLATINUM,
		DIA,

		NUM
	};

	/// <summary>
	/// Each value is used as an index into UV_LIST_SEL_MARK by SetSelectMark and SetStateMark, so
	/// the enum and the list must stay in the same order; for example SET_LOCK is 12 and picks
	/// "parts_sel_list_cur_lock". NONE and NUM are never drawn; they only bound the valid range.
	/// </summary>
	public enum eSelectMarkId
	{
		NONE = 0,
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
	/// SetWepKind passes these values as the image number into WepKindSmallIconList, so their order
	/// must match that icon list.
	/// </summary>
	public enum eWepKindId
	{
		AXE = 0,
		BOW,
		SHELD,
		SWORD,

		NUM,
	}

	public enum eGroupId
	{
		SOLD = 0,
		SKILL,
		WEAPON,

		NUM
	}

	/// <summary>
	/// Frame names shared by both cursor images and indexed by eSelectMarkId. Entry 0 repeats the
	/// select frame but is never chosen through SetSelectMark or SetStateMark, since both reject
	/// NONE.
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
	/// Background frames indexed by eBaseType, in the same order as its values.
	/// </summary>
	private static string[] UV_LIST_PANEL_BASE =
	{
		"parts_sel_list_fr_bro",
		"parts_sel_list_fr_sil",
		"parts_sel_list_fr_gol",
		"parts_sel_list_fr_pla",
		"parts_sel_list_fr_dia",
	};

	/// <summary>
	/// The layout asset plus the texture pack and UV list pairs it draws from; SetDataReferenceItem
	/// passes the same object, so reference data is prepared against the same files.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath
	(
		"Layout/layout/sel_list/sel_list_sub_wep_up_4_layout",
		new nsComDisp2DScreen.TexUVPath[]
		{
			new nsComDisp2DScreen.TexUVPath( "Layout/tex/sel_list_pack", "Layout/tex/sel_list_pack_uvlist" ),
			new nsComDisp2DScreen.TexUVPath( "Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
		}
	);

	/// <summary>
	/// Keys that the setters pass to UnitLayout and SetRefViewDisp; each one reaches a node only
	/// through its entry in VIEW_CTRL_LIST. Several constant names differ from their string values,
	/// so search by constant rather than by string.
	/// </summary>
	public const string ID_IMG_SOLD_BASE					= "img_sold_base";
	public const string ID_BTN_UNIT_BODY					= "btn_unit_body";
	public const string ID_BTN_UNIT_INFO					= "btn_unit_info";
	public const string ID_ABS_GRP_SOLD						= "abs_group_sold";
	public const string ID_TXT_GRP_SOLD_SCALE				= "abs_group_sold_black";
	public const string ID_TXT_GRP_SOLD_PRICE				= "abs_group_sold_gold";

	public const string ID_ABS_GRP_SKILL					= "abs_grp_skill";
	public const string ID_IMG_GRP_SKILL_ICON				= "img_grp_skill_icon";
	public const string ID_TXT_GRP_SKILL_LV					= "abs_grp_skill_lv";
	public const string ID_TXT_GRP_SKILL_NAME				= "abs_grp_skill_name";
	
	public const string ID_ABS_GRP_WEP						= "abs_group_wep";
	public const string ID_TXT_GRP_WEP_LV					= "abs_group_wep_lv";
	public const string ID_TXT_GRP_WEP_NAME					= "abs_group_wep_name";
	public const string ID_IMG_GRP_WEP_STAR1				= "abs_group_wep_star1";
	public const string ID_IMG_GRP_WEP_STAR2				= "abs_group_wep_star2";
	public const string ID_IMG_GRP_WEP_STAR3				= "abs_group_wep_star3";
	public const string ID_IMG_GRP_WEP_STAR4				= "abs_group_wep_star4";
	public const string ID_IMG_GRP_WEP_STAR5				= "abs_group_wep_star5";
	public const string ID_IMG_GRP_WEP_STAR6				= "abs_group_wep_star6";
	public const string ID_IMG_GRP_WEP_STAR7				= "abs_group_wep_star7";
	public const string ID_IMG_GRP_WEP_KIND					= "abs_group_wep_kind";
	public const string ID_IMG_GRP_WEP_LOCK					= "abs_group_wep_lock";
	public const string ID_IMG_GRP_WEP_UNLOCK				= "abs_group_wep_unlock";
	
	public const string ID_ATP_FACE_UNIT					= "atp_unit_face";
	
	public const string ID_ABS_LOCK							= "abs_lock";
	public const string ID_ABS_EQUIP						= "abs_equip";
	public const string ID_IMG_SELECT						= "img_select";
	public const string ID_IMG_CURSOR1						= "img_cursor1";
	public const string ID_IMG_CURSOR2						= "img_cursor2";

	public const string ID_GRP_SKILL						= "grp_skill";
	public const string ID_GRP_SKILL3						= "grp_skill3";
	public const string ID_IMG_SKILL3_ICON					= "img_skill3_icon";
	public const string ID_TXT_SKILL3_LV					= "txt_skill3_lv";
	public const string ID_TXT_SKILL3_NAME					= "txt_skill3_name";
	
	public const string ID_GRP_SKILL2						= "grp_skill2";
	public const string ID_IMG_SKILL2_ICON					= "img_skill2_icon";
	public const string ID_TXT_SKILL2_LV					= "txt_skill2_lv";
	public const string ID_TXT_SKILL2_NAME					= "txt_skill2_name";
	
	public const string ID_GRP_SKILL1						= "grp_skill1";
	public const string ID_IMG_SKILL1_ICON					= "img_skill1_icon";
	public const string ID_TXT_SKILL1_LV					= "txt_skill1_lv";
	public const string ID_TXT_SKILL1_NAME					= "txt_skill1_name";

	/// <summary>
	/// Each entry ties an ID to a path of node names, parent first, plus a display mode. Image
	/// entries also carry the frame list that the image number picks from, text entries a default
	/// string, and button entries the touch state and preset sound. Star, lock and group entries
	/// are reference views, so this class only changes their visibility. The two entries without an
	/// ID sit inside skill slots 2 and 3, and no method here can address them.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = 
	{
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_SOLD_BASE					,new string[]{"sel_list_sub_wep_sold","parts_sel_list_fr"					}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			, UV_LIST_PANEL_BASE, 0),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_ABS_GRP_SOLD					,new string[]{"sel_list_set_sold"											}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_GRP_SOLD_SCALE				,new string[]{"sel_list_set_sold","tx_black"								}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"黒竜鱗"),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_GRP_SOLD_PRICE				,new string[]{"sel_list_set_sold","tx_gold"													}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"売価"),
		
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_ABS_GRP_SKILL					,new string[]{"sel_list_set_skill"											}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_GRP_SKILL_ICON			,new string[]{"sel_list_set_skill","icon_common_unit_skill"					}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			, ImageIdPurser.Instance.SkillIconList),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_GRP_SKILL_LV				,new string[]{"sel_list_set_skill","tx_skill_lv"											}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"0"),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_GRP_SKILL_NAME				,new string[]{"sel_list_set_skill","tx_skill_name"											}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"スキル"),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_ABS_GRP_WEP						,new string[]{"sel_list_set_aegis_00"										}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_GRP_WEP_LV					,new string[]{"sel_list_set_aegis_00","tx_aegis_lv"											}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"0"),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_GRP_WEP_NAME				,new string[]{"sel_list_set_aegis_00","tx_aegis_name"										}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"名前"),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR1				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_1"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR2				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_2"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR3				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_3"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR4				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_4"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR5				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_5"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR6				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_6"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_STAR7				,new string[]{"sel_list_set_aegis_00","icon_common_unit_star_7"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_GRP_WEP_KIND				,new string[]{"sel_list_set_aegis_00","icon_common_unit_kind_s"								}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			, ImageIdPurser.Instance.WepKindSmallIconList),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_LOCK				,new string[]{"sel_list_set_aegis_00","icon_common_unit_lock"								}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_IMG_GRP_WEP_UNLOCK				,new string[]{"sel_list_set_aegis_00","icon_common_unit_unlock"								}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_ATP_FACE_UNIT					,new string[]{"sel_list_slot_unit"											}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_ABS_LOCK						,new string[]{"parts_sel_list_cur_lock"										}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_CURSOR1					,new string[]{"parts_sel_list_cur_equip"									}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE			, UV_LIST_SEL_MARK),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_CURSOR2					,new string[]{"parts_sel_list_cur_select"									}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE			, UV_LIST_SEL_MARK),
		
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_UNIT_BODY				,new string[]{"btn_sel_list_s","btn"										}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			, ViewBase2.eTouchState.TOUCH_UP	, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.UNIT2),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_UNIT_INFO				,new string[]{"btn_sel_list_info","btn"										}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			, ViewBase2.eTouchState.TOUCH_UP	, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_SKILL						,new string[]{"sel_list_set_skill_all"										}, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_SKILL3						,new string[]{"sel_list_set_skill_all","sel_list_set_skill_3"				}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_SKILL3_LV					,new string[]{"sel_list_set_skill_all","sel_list_set_skill_3","tx_skill_lv"	}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"0"),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_SKILL3_NAME				,new string[]{"sel_list_set_skill_all","sel_list_set_skill_3","tx_skill_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"スキル"),
		new nsComDisp2DScreen.UnitLayout2ViewData(				 									 new string[]{"sel_list_set_skill_all","sel_list_set_skill_3","icon_common_unit_skill_00"},nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_SKILL3_ICON				,new string[]{"sel_list_set_skill_all","sel_list_set_skill_3","icon_common_unit_skill"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList),
		
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_SKILL2						,new string[]{"sel_list_set_skill_all","sel_list_set_skill_2"				}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_SKILL2_LV					,new string[]{"sel_list_set_skill_all","sel_list_set_skill_2","tx_skill_lv"	}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"0"),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_SKILL2_NAME				,new string[]{"sel_list_set_skill_all","sel_list_set_skill_2","tx_skill_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"スキル"),
		new nsComDisp2DScreen.UnitLayout2ViewData(				 									 new string[]{"sel_list_set_skill_all","sel_list_set_skill_2","icon_common_unit_skill_00"},nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_SKILL2_ICON				,new string[]{"sel_list_set_skill_all","sel_list_set_skill_2","icon_common_unit_skill"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_SKILL1						,new string[]{"sel_list_set_skill_all","sel_list_set_skill_1"				}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_SKILL1_LV					,new string[]{"sel_list_set_skill_all","sel_list_set_skill_1","tx_skill_lv"	}, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"0"),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_SKILL1_NAME				,new string[]{"sel_list_set_skill_all","sel_list_set_skill_1","tx_skill_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE			,"スキル"),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(ID_IMG_SKILL1_ICON				,new string[]{"sel_list_set_skill_all","sel_list_set_skill_1","icon_common_unit_skill"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList),
	};

	//------ 初期化 ------

	public ComSelListWepSoldUnitLayout2( bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null )
	: base( assetLoadFg, screen )
	{
		// Stores this row's layout file and view table in the base class fields that every
		// ID-based call below depends on.
		UnitFilePath		= UNIT_FILE_INFO;
		UnitViewDataList	= VIEW_CTRL_LIST;
	}

	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Forwards to the base overload with this class's layout file, so callers need not know
		// which asset the row uses.
		SetDataReferenceItem( data, UNIT_FILE_INFO );
	}

	//-------------

	public void ResetDispMainInfo( bool dispFg )
	{
		// Main view: face, background, and the weapon, skill and sold groups are shown, the
		// combined skill-slot group is hidden, and both buttons are visible. Unlike the data
		// setters, neither reset method checks Enable.
		if (dispFg)
		{
			SetRefViewDisp( ID_ATP_FACE_UNIT		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_IMG_SOLD_BASE		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_ABS_GRP_WEP			, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_ABS_GRP_SKILL		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_ABS_GRP_SOLD			, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_GRP_SKILL			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_BODY		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_INFO		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		else
		{
			// Disabled main view: the same parts switch to GLAYOUT instead of vanishing, and the
			// body button is hidden while the info button stays visible.
			SetRefViewDisp( ID_ATP_FACE_UNIT		, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_IMG_SOLD_BASE		, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_ABS_GRP_WEP			, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_ABS_GRP_SKILL		, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_ABS_GRP_SOLD			, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_GRP_SKILL			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_BODY		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_INFO		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
	}

	/// <summary>
	/// Skill view, the reverse of the main view: the weapon, skill and sold groups are hidden and
	/// the combined group holding up to three skill slots is shown, with the info button hidden.
	/// When dispFg is false, face, background and slots take GLAYOUT and both buttons are hidden.
	/// </summary>
	public void ResetDispSkillInfo( bool dispFg )
	{
		if (dispFg)
		{
			SetRefViewDisp( ID_ATP_FACE_UNIT		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_IMG_SOLD_BASE		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_ABS_GRP_WEP			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_ABS_GRP_SKILL		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_ABS_GRP_SOLD			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_GRP_SKILL			, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_BODY		, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_INFO		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
		else
		{
			SetRefViewDisp( ID_ATP_FACE_UNIT		, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_IMG_SOLD_BASE		, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_ABS_GRP_WEP			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_ABS_GRP_SKILL		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_ABS_GRP_SOLD			, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_GRP_SKILL			, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			SetRefViewDisp( ID_BTN_UNIT_BODY		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp( ID_BTN_UNIT_INFO		, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	public void SetBaseType( eBaseType type, nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if (Enable == true)
		{
			// The enum's number selects the background frame from UV_LIST_PANEL_BASE before disp
			// is applied; for example GOLD is 2 and selects "parts_sel_list_fr_gol". NUM, or any
			// integer cast to eBaseType outside 0 to 4, hides the background instead.
			switch( type )
			{
			case eBaseType.BRONZE:
			case eBaseType.SILVER:
			case eBaseType.GOLD:
			case eBaseType.PLATINUM:
			case eBaseType.DIA:
				UnitLayout.SetImageCtrlNo( ID_IMG_SOLD_BASE, (int)type );
				SetRefViewDisp( ID_IMG_SOLD_BASE, disp );
				break;
			default:
				SetRefViewDisp( ID_IMG_SOLD_BASE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				break;
			}
		}
	}

	public void SetSelectMark( eSelectMarkId id )
	{
		if (Enable == true)
		{
			// Accepts only 1 to 17, SET_01 through SET_ORG_SUB; NONE, NUM or any other value hides
			// the cursor, which is how a caller clears the mark. Both cursor images index
			// UV_LIST_SEL_MARK, so a select mark and a state mark can be shown at once with
			// different frames.
			if (eSelectMarkId.NONE < id && id < eSelectMarkId.NUM)
			{
				UnitLayout.SetImageCtrlNo( ID_IMG_CURSOR1, (int)id );
				SetRefViewDisp( ID_IMG_CURSOR1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_IMG_CURSOR1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}

	public void SetStateMark( eSelectMarkId id )
	{
		if (Enable == true)
		{
			// Same range rule as SetSelectMark, but it drives the second cursor image, so clearing
			// one mark leaves the other untouched.
			if (eSelectMarkId.NONE < id && id < eSelectMarkId.NUM)
			{
				UnitLayout.SetImageCtrlNo( ID_IMG_CURSOR2, (int)id );
				SetRefViewDisp( ID_IMG_CURSOR2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_IMG_CURSOR2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}

	public void SetWeaponData( string name, int level, int rankLv )
	{
		if (Enable == true)
		{
			// A rank of 0 leaves the name as given. Otherwise the rank is appended, so name "Axe",
			// level 3 and rankLv 2 show "Axe+2" in the name field and "3" in the level field.
			if (rankLv != 0)
			{
				name += "+" + rankLv;
			}

			UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_WEP_NAME, name );
			UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_WEP_LV, level.ToString() );
		}
	}

	/// <summary>
	/// Writes the same name, level and icon number into both the main view's skill group and skill
	/// slot 1 of the skill view, so either arrangement shows the first skill without another call.
	/// Unlike slots 2 and 3, slot 1 is filled even when level is 0 and is never hidden here. kind
	/// is the icon number within SkillIconList.
	/// </summary>
	public void SetSkillData( string name, int level, int kind )
	{
		if (Enable == true)
		{
			UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SKILL_NAME, name );
			UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SKILL_LV, level.ToString() );
			UnitLayout.SetImageCtrlNo( ID_IMG_GRP_SKILL_ICON, kind );
			UnitLayout.SetTextCtrlTextData( ID_TXT_SKILL1_NAME, name );
			UnitLayout.SetTextCtrlTextData( ID_TXT_SKILL1_LV, level.ToString() );
			UnitLayout.SetImageCtrlNo( ID_IMG_SKILL1_ICON, kind );
		}
	}

	public void SetSkillData2( string name, int level, int kind )
	{
		if (Enable == true)
		{
			// A level of 0 marks an empty slot: the group is hidden and its earlier text and icon
			// are left in place, not cleared. Any other level shows the slot and fills it.
			if (level == 0)
			{
				SetRefViewDisp( ID_GRP_SKILL2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_GRP_SKILL2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				UnitLayout.SetTextCtrlTextData( ID_TXT_SKILL2_NAME, name );
				UnitLayout.SetTextCtrlTextData( ID_TXT_SKILL2_LV, level.ToString() );
				UnitLayout.SetImageCtrlNo( ID_IMG_SKILL2_ICON, kind );
			}
		}
	}

	public void SetSkillData3( string name, int level, int kind )
	{
		if (Enable == true)
		{
			// Same rule as SetSkillData2, applied to the third slot.
			if (level == 0)
			{
				SetRefViewDisp( ID_GRP_SKILL3, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_GRP_SKILL3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				UnitLayout.SetTextCtrlTextData( ID_TXT_SKILL3_NAME, name );
				UnitLayout.SetTextCtrlTextData( ID_TXT_SKILL3_LV, level.ToString() );
				UnitLayout.SetImageCtrlNo( ID_IMG_SKILL3_ICON, kind );
			}
		}
	}
	
	public void SetSoldData( int price, int scale )
	{
		if (Enable == true)
		{
			// No formatting or range check is applied; the integers appear as ToString gives them,
			// so a price of 1500 shows as "1500".
			UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SOLD_PRICE, price.ToString() );
			UnitLayout.SetTextCtrlTextData( ID_TXT_GRP_SOLD_SCALE, scale.ToString() );
		}
	}

	public void SetWepRarity( int rare )
	{
		if (Enable == true)
		{
			// All seven stars are hidden first, so a row reused for a lower rarity does not keep
			// stars from an earlier call.
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR6, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			SetRefViewDisp( ID_IMG_GRP_WEP_STAR7, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

			// Stars fill cumulatively and rare is zero-based. Rare 0 shows one star, rare 2 shows
			// three, any value of 6 or more shows all seven, and a negative value shows none.
			if (0 <= rare) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR1, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			if ( 1 <= rare ) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR2, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			if (2 <= rare) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR3, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			if (3 <= rare) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR4, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			if (4 <= rare) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR5, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			if (5 <= rare) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR6, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
			if (6 <= rare) 
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_STAR7, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}

			// The rarity is then mapped to a background index. A result of -1 leaves the
			// background as it was, and any other result outside 0 to 4 is hidden by SetBaseType's
			// default branch.
			int typeNo = ImageIdPurser.Instance.GetRareToIdx(rare, 0);//0=武器参照
			if (typeNo != -1)
				SetBaseType( (eBaseType)typeNo, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
	}

	public void SetWepKind( eWepKindId id, nsComDisp2DScreen.UnitLayout2.eDISP disp = nsComDisp2DScreen.UnitLayout2.eDISP.NONE )
	{
		if (Enable == true)
		{
			// Unlike SetBaseType, id is not range-checked here, and its number goes straight to
			// the image. When disp is omitted, NONE is passed through to SetRefViewDisp unchanged.
			UnitLayout.SetImageCtrlNo( ID_IMG_GRP_WEP_KIND, (int)id );
			SetRefViewDisp( ID_IMG_GRP_WEP_KIND, disp );
		}
	}

	public void SetLock( bool enable )
	{
		if (Enable == true)
		{
			// Exactly one of the two icons is visible after each call. The view table lists the
			// unlock icon as VISIBLE and the lock icon as INVISIBLE, which matches passing false.
			if (enable == true)
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
				SetRefViewDisp( ID_IMG_GRP_WEP_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				SetRefViewDisp( ID_IMG_GRP_WEP_LOCK, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				SetRefViewDisp( ID_IMG_GRP_WEP_UNLOCK, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
			}
		}
	}
}
