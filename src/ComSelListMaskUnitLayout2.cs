/*
 * Binds the selection-list cover layout, one layout file with two texture packs, to string IDs and
 * offers setters that show, hide and fill its parts. The constructor hands the static
 * UNIT_FILE_INFO and VIEW_CTRL_LIST to the base class, and the setters address controls only by
 * the IDs registered there. ResetMenu picks which parts a menu type shows, after which the count,
 * sort, guide, sold, gauge and arena setters fill them in; several setters also override the
 * visibility ResetMenu chose. Every instance setter does nothing while Enable is false.
 */
using UnityEngine;
using nsComDisp2DScreen;
using nsCOMMON_UNIT;

/// <summary>
/// sel_list_cover_layout_ccb.js
/// </summary>
public class ComSelListMaskUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// The enhance menus come first; ResetMenu relies on that order.
	/// </summary>
	public enum eMenuType
	{
		ENHANCE_WEP_SEL,
		MTRL_SEL,
		ENHANCE_EVO_SEL,
		ENHANCE_SKILL_MTRL_SEL,
		ENHANCE_SOLD_SEL,
		/// <summary>
		/// HELPER_SEL and the entries after it fail ResetMenu's type &lt;= ENHANCE_SOLD_SEL test,
		/// so a new enhance menu must go above here.
		/// </summary>
		HELPER_SEL,
		OPPONENTS_SEL,
	}
	
	//================================================================================
	// コントロールID
	// グループ
	public const string ID_GRP_PANEL = "grp_panel";
	/// <summary>
	/// Each group ID's path is the first path element of the controls listed after it in
	/// VIEW_CTRL_LIST; ID_GRP_SOLD and ID_TXT_FUNDS both start with parts_sel_list_sold.
	/// </summary>
	public const string ID_GRP_SELECT = "grp_select";
	public const string ID_GRP_SOLD = "grp_sold";
	public const string ID_GRP_EXP = "grp_exp";
	public const string ID_GRP_SKILL = "grp_skill";
	public const string ID_GRP_ARENA = "grp_arena";
	public const string ID_GRP_COMBO = "grp_combo";
	
	// テキスト
	public const string ID_TXT_PANEL_NUM = "txt_panel_num";
	/// <summary>
	/// Text IDs are written with SetTextCtrlTextData; most start as "0" in VIEW_CTRL_LIST, the rank
	/// as "rank", the guide and combo time empty.
	/// </summary>
	public const string ID_TXT_PANEL_MAX = "txt_panel_max";
	public const string ID_TXT_SELECT_NUM = "txt_select_num";
	public const string ID_TXT_SELECT_MAX = "txt_select_max";
	public const string ID_TXT_GUIDE = "txt_guide";
	public const string ID_TXT_FUNDS = "txt_funds";
	public const string ID_TXT_BSTONE = "txt_bstone";
	public const string ID_TXT_LV_NOW = "txt_lv_now";
	public const string ID_TXT_LV_AFTER = "txt_lv_after";
	public const string ID_TXT_RANK = "txt_rank";
	public const string ID_TXT_COMBO_NUM = "txt_combo_num";
	public const string ID_TXT_COMBO_RATE = "txt_combo_rate";
	public const string ID_TXT_COMBO_TIME = "txt_combo_time";
	
	// イメージ
	public const string ID_IMG_SORT_TITLE = "img_sort_title";
	/// <summary>
	/// Image IDs take an index into their UV list: SetSortTitle into UV_LIST_SORT, SetArenaInfoDisp
	/// into UV_LIST_RANK_ICON.
	/// </summary>
	public const string ID_IMG_RANK_ICON = "img_rank_icon";
	
	// ボタン(ComDisp2DSelUnitWindow のコールバックが ID で判定する)
	public const string ID_BTN_SORT = "btn_sort";
	/// <summary>
	/// The ID string is only the lookup key; the layout node it binds to is btn_sel_list_plus under
	/// sel_list_table_top_wp.
	/// </summary>
	public const string ID_BTN_PLUS = "btn_top_wepup_unit_plus";
	public const string ID_BTN_CHANGE = "btn_info_change";
	public const string ID_BTN_CHANGE2 = "btn_info_change2";
	/// <summary>
	/// The sold decide and clear buttons sit under sel_list_table_unit rather than
	/// parts_sel_list_sold, start visible, and ResetMenu never changes them.
	/// </summary>
	public const string ID_BTN_SOLD_DECIDE = "btn_sold_decide";
	public const string ID_BTN_SOLD_CLEAR = "btn_sold_clear";
	
	// エフェクト
	public const string ID_SWF_EXP_GAUGE = "swf_exp_gauge";
	/// <summary>
	/// Both gauge IDs bind a node named common_unit_bar_wp, told apart by their parent group, and
	/// share InitGaugeSwf.
	/// </summary>
	public const string ID_SWF_SKILL_GAUGE = "swf_skill_gauge";
	
	// 閉じるボタンの取付け位置
	public const string ID_ATP_CLOSE = "atp_close";
	
	//================================================================================
	/// <summary>
	/// Indexed by ComSortWindow.eSortType, so the order must follow that enum entry for entry.
	/// </summary>
	static string[] UV_LIST_SORT = new string[]{
		"btn_tx_sel_list_sort_unit",		// NONE
		"btn_tx_sel_list_sort_rare_h",		// WEP_RARE_DOWN
		"btn_tx_sel_list_sort_rare_l",		// WEP_RARE_UP
		"btn_tx_sel_list_sort_wp_lv_h",		// WEP_LV_DOWN
		"btn_tx_sel_list_sort_wp_lv_l",		// WEP_LV_UP
		"btn_tx_sel_list_sort_kind",		// WEP_KIND
		"btn_tx_sel_list_sort_unit",		// WEP_ORG
		"btn_tx_sel_list_sort_evo",			// WEP_EVO
		"btn_tx_sel_list_sort_get",			// WEP_GET
		"btn_tx_sel_list_sort_skill",		// WEP_SKILL
		"btn_tx_sel_list_sort_skill",		// WEP_ADD_SKILL
		"btn_tx_sel_list_sort_sol_lv_h",	// SOL_LV_DOWN
		"btn_tx_sel_list_sort_sol_lv_l",	// SOL_LV_UP
		"btn_tx_sel_list_sort_rec",			// SOL_NEW
		"btn_tx_sel_list_sort_kind2",		// SOL_KIND
		"btn_tx_sel_list_sort_unit",		// SOL_UNIT
		"btn_tx_sel_list_sort_item",		// ITEM_CATEGORY
		"btn_tx_sel_list_sort_mtrl_up",		// ITEM_MTRL_ADD
		"btn_tx_sel_list_sort_mtrl_evo",	// ITEM_MTRL_EVO
		"btn_tx_sel_list_sort_get",			// PERSON_GET
		"btn_tx_sel_list_sort_rare_h",		// EVO_RARE_DOWN
		"btn_tx_sel_list_sort_rare_l",		// EVO_RARE_UP
		"btn_tx_sel_list_sort_wp_lv_h",		// EVO_LV_DOWN
		"btn_tx_sel_list_sort_wp_lv_l",		// EVO_LV_UP
		"btn_tx_sel_list_sort_kind",		// EVO_KIND
		"btn_tx_sel_list_sort_unit",		// EVO_ORG
		"btn_tx_sel_list_sort_evo",			// EVO_EVO
		"btn_tx_sel_list_sort_get",			// EVO_GET
		"btn_tx_sel_list_sort_skill",		// EVO_SKILL
	};
	
	// ランクアイコン(カテゴリ 1..4)
	static string[] UV_LIST_RANK_ICON = new string[]{
		"icon_common_unit_rank_bro",
		"icon_common_unit_rank_sil",
		"icon_common_unit_rank_gol",
		"icon_common_unit_rank_pla"
	};
	
	/// <summary>
	/// Both tables are static readonly, so every instance hands the same layout path and view list
	/// to the base.
	/// </summary>
	public ComSelListMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ): base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}
	
	//================================================================================
	// レイアウトファイルによる指定
	//================================================================================
	static readonly UnitLayoutPath UNIT_FILE_INFO
	= new UnitLayoutPath
	(
		"Layout/layout/sel_list/sel_list_cover_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/sel_list_pack", "Layout/tex/sel_list_pack_uvlist" ),
			new TexUVPath( "Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
		}
	);
	
	//================================================================================
	// 紐付け用のレイアウトコントロールに便利メソッドを持たせる
	//================================================================================
	static readonly UnitLayout2ViewData[] VIEW_CTRL_LIST
	= new UnitLayout2ViewData[]
	{
		// 所持数
		new UnitLayout2RefViewData( ID_GRP_PANEL, new string[]{ "sel_list_table_top_wp", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( ID_TXT_PANEL_NUM, new string[]{ "sel_list_table_top_wp", "tx_sel_list_capa_c", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2TextViewData( ID_TXT_PANEL_MAX, new string[]{ "sel_list_table_top_wp", "tx_sel_list_capa_p", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2ButtonViewData( ID_BTN_PLUS, new string[]{ "sel_list_table_top_wp", "btn_sel_list_plus", "btn", }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false ),
		// 選択数
		new UnitLayout2RefViewData( ID_GRP_SELECT, new string[]{ "parts_sel_unit_count", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( ID_TXT_SELECT_NUM, new string[]{ "parts_sel_unit_count", "tx_sel_list_count_c", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2TextViewData( ID_TXT_SELECT_MAX, new string[]{ "parts_sel_unit_count", "tx_sel_list_count_p", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		// ソート
		new UnitLayout2ButtonViewData( ID_BTN_SORT, new string[]{ "btn_sel_list_wp_kind", "btn", }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.WIN_OPEN, false ),
		new UnitLayout2ImageViewData( ID_IMG_SORT_TITLE, new string[]{ "btn_sel_list_wp_kind", "btn_tx_sel_list_sort", }, UnitLayout2.eDISP.VISIBLE, UV_LIST_SORT, 0 ),
		// 表示切替え
		new UnitLayout2ButtonViewData( ID_BTN_CHANGE, new string[]{ "btn_sel_list_change", "btn", }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.TAB, false ),
		new UnitLayout2ButtonViewData( ID_BTN_CHANGE2, new string[]{ "btn_sel_list_change2", "btn", }, UnitLayout2.eDISP.INVISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.TAB, false ),
		// ガイド
		new UnitLayout2TextViewData( ID_TXT_GUIDE, new string[]{ "tx_sel_list_top_guide", }, UnitLayout2.eDISP.INVISIBLE, string.Empty, false ),
		// 売却
		new UnitLayout2RefViewData( ID_GRP_SOLD, new string[]{ "parts_sel_list_sold", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( ID_TXT_FUNDS, new string[]{ "parts_sel_list_sold", "tx_sel_list_sold_gold", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2TextViewData( ID_TXT_BSTONE, new string[]{ "parts_sel_list_sold", "tx_sel_list_sold_stone", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2ButtonViewData( ID_BTN_SOLD_DECIDE, new string[]{ "sel_list_table_unit", "btn_sel_list_decide_s", "btn", }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.IMPORTANT, false ),
		new UnitLayout2ButtonViewData( ID_BTN_SOLD_CLEAR, new string[]{ "sel_list_table_unit", "btn_sel_list_clear_s", "btn", }, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP, UnitLayout2Define.ePresetSE.NORMAL, false ),
		// 経験値
		new UnitLayout2RefViewData( ID_GRP_EXP, new string[]{ "parts_sel_list_exp", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( ID_TXT_LV_NOW, new string[]{ "parts_sel_list_exp", "tx_sel_list_lv", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2TextViewData( ID_TXT_LV_AFTER, new string[]{ "parts_sel_list_exp", "tx_sel_list_lv_up", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2SwfViewData( ID_SWF_EXP_GAUGE, new string[]{ "parts_sel_list_exp", "common_unit_bar_wp", }, UnitLayout2.eDISP.VISIBLE, new UnitLayout2ViewData.InitSwfCacllback( InitGaugeSwf ) ),
		// スキル
		new UnitLayout2RefViewData( ID_GRP_SKILL, new string[]{ "parts_sel_list_skill", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2SwfViewData( ID_SWF_SKILL_GAUGE, new string[]{ "parts_sel_list_skill", "common_unit_bar_wp", }, UnitLayout2.eDISP.VISIBLE, new UnitLayout2ViewData.InitSwfCacllback( InitGaugeSwf ) ),
		// アリーナ
		new UnitLayout2RefViewData( ID_GRP_ARENA, new string[]{ "parts_sel_list_arena", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( ID_TXT_RANK, new string[]{ "parts_sel_list_arena", "tx_sel_list_rank", }, UnitLayout2.eDISP.VISIBLE, "rank", false ),
		new UnitLayout2ImageViewData( ID_IMG_RANK_ICON, new string[]{ "parts_sel_list_arena", "icon_common_unit_rank", }, UnitLayout2.eDISP.VISIBLE, UV_LIST_RANK_ICON, 0 ),
		new UnitLayout2RefViewData( ID_GRP_COMBO, new string[]{ "parts_sel_list_arena", "parts_sel_list_combo", }, UnitLayout2.eDISP.INVISIBLE ),
		new UnitLayout2TextViewData( ID_TXT_COMBO_NUM, new string[]{ "parts_sel_list_arena", "parts_sel_list_combo", "tx_sel_list_combo", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2TextViewData( ID_TXT_COMBO_RATE, new string[]{ "parts_sel_list_arena", "parts_sel_list_combo", "tx_sel_list_combo_rate", }, UnitLayout2.eDISP.VISIBLE, "0", false ),
		new UnitLayout2TextViewData( ID_TXT_COMBO_TIME, new string[]{ "parts_sel_list_arena", "parts_sel_list_combo", "tx_sel_list_combo_time", }, UnitLayout2.eDISP.VISIBLE, string.Empty, false ),
		// 交換の表(SelListLayoutDataSelectListMenu の): 伏せる. その決定ボタンは上の決定ボタンと同じ所で先にタップを取る
		new UnitLayout2ViewData( new string[]{ "sel_list_table_trade", } ),
		// 閉じるボタン
		new UnitLayout2RefViewData( ID_ATP_CLOSE, new string[]{ "common_hd_bt_close", }, UnitLayout2.eDISP.VISIBLE ),
	};
	
	/// <summary>
	/// The gauge starts stopped; SetSwfPlay seeks it to the frame for a ratio.
	/// </summary>
	private static void InitGaugeSwf( SwfView2 view )
	{
		// A new SpriteAnime per view, since both gauges share this callback and each must keep its
		// own frame.
		SpriteAnime anime = new SpriteAnime();
		// Animation 0 from common_unit_anm_data, drawn from the common unit swf pack image.
		anime.SetAnime( 0, common_unit_anm_data.AnmList, (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_UNIT_SWF_PACK );
		anime.UseAnimeMatrix = true;
		anime.Stop();
		// The view gets the sprite only after it is set up and stopped.
		view.Sprite = anime;
	}
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		// Forwards to the base with UNIT_FILE_INFO, the same layout path and textures this class's
		// instances use.
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}
	
	/// <summary>
	/// The enhance menus show the owned count, its plus button and the sort button; the material
	/// menus also the select count, the sold menu also the sold part, and the opponents menu the
	/// arena part. The guide, exp and skill parts are hidden until their Set methods run.
	/// </summary>
	public void ResetMenu( eMenuType type )
	{
		// Every instance setter starts with this guard, so calls made while Enable is false are
		// dropped, not queued.
		if( !Enable ) return;
		
		// Compares enum positions: MTRL_SEL (1) is within ENHANCE_SOLD_SEL (4), HELPER_SEL (5) is
		// not.
		bool enhanceFg = ( type <= eMenuType.ENHANCE_SOLD_SEL );
		// The owned count group, its plus button and the sort button are shown or hidden together
		// for the enhance menus.
		SetRefViewDisp( ID_GRP_PANEL, enhanceFg ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_BTN_PLUS, enhanceFg ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_BTN_SORT, enhanceFg ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		// Selection counts show for the four enhance menus after ENHANCE_WEP_SEL, never for weapon
		// selection itself.
		SetRefViewDisp( ID_GRP_SELECT, ( enhanceFg && type != eMenuType.ENHANCE_WEP_SEL ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		// Only the opponents menu hides the change button; ID_BTN_CHANGE2 is not touched here and
		// keeps whatever state it had.
		SetRefViewDisp( ID_BTN_CHANGE, ( type != eMenuType.OPPONENTS_SEL ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_GRP_SOLD, ( type == eMenuType.ENHANCE_SOLD_SEL ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		// The other menus hide the arena group; only OPPONENTS_SEL here or SetArenaInfoDisp shows
		// it.
		SetRefViewDisp( ID_GRP_ARENA, ( type == eMenuType.OPPONENTS_SEL ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		// Exp and skill parts are hidden on every reset; SetExpInfoDisp and SetSkillInfoDisp bring
		// them back.
		SetRefViewDisp( ID_GRP_EXP, UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_GRP_SKILL, UnitLayout2.eDISP.INVISIBLE );
		// Clears the guide text and hides it, so a new menu never shows the previous menu's guide.
		SetGuide( null );
	}
	
	public void SetPanelCount( int num, int max )
	{
		if( !Enable ) return;
		
		// Numbers are shown as given, with no clamping: num 105 with max 100 shows 105 and 100.
		UnitLayout.SetTextCtrlTextData( ID_TXT_PANEL_NUM, num.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_PANEL_MAX, max.ToString() );
	}
	
	public void SetPanelMaxUpButton( bool disp )
	{
		if( !Enable ) return;
		
		// ResetMenu also sets this button, so call this after ResetMenu or the reset overrides it.
		SetRefViewDisp( ID_BTN_PLUS, disp ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
	}
	
	public void SetSelectCount( int num, int max )
	{
		if( !Enable ) return;
		
		UnitLayout.SetTextCtrlTextData( ID_TXT_SELECT_NUM, num.ToString() );
		// Shown only while ID_GRP_SELECT is visible, which ResetMenu turns off for
		// ENHANCE_WEP_SEL; the texts are still written then.
		UnitLayout.SetTextCtrlTextData( ID_TXT_SELECT_MAX, max.ToString() );
	}
	
	public void SetSortTitle( ComSortWindow.eSortType type )
	{
		if( !Enable ) return;
		
		// The enum value is the UV_LIST_SORT index: a type whose value is 3 shows
		// btn_tx_sel_list_sort_wp_lv_h.
		UnitLayout.SetImageCtrlNo( ID_IMG_SORT_TITLE, (int)type );
	}
	
	/// <summary>
	/// A null str hides the guide. Any other string, including an empty one, shows it.
	/// </summary>
	public void SetGuide( string str )
	{
		if( !Enable ) return;
		
		UnitLayout.SetTextCtrlTextData( ID_TXT_GUIDE, ( str == null ) ? string.Empty : str );
		SetRefViewDisp( ID_TXT_GUIDE, ( str == null ) ? UnitLayout2.eDISP.INVISIBLE : UnitLayout2.eDISP.VISIBLE );
	}
	
	public void SetRewardInfo( int funds, int bstone )
	{
		if( !Enable ) return;
		
		// Both amounts are written even while the sold group is hidden, so they are ready when
		// ResetMenu shows it.
		UnitLayout.SetTextCtrlTextData( ID_TXT_FUNDS, funds.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_BSTONE, bstone.ToString() );
	}
	
	/// <summary>
	/// expPer is the gauge ratio, 1.0 for a full gauge.
	/// </summary>
	public void SetExpBarInfo( int lvNow, int lvAfter, float expPer )
	{
		if( !Enable ) return;
		
		UnitLayout.SetTextCtrlTextData( ID_TXT_LV_NOW, lvNow.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_LV_AFTER, lvAfter.ToString() );
		// The level texts are set directly, while the gauge gets expPer unchanged: 0.5 for a
		// half-full bar.
		UnitLayout.SetSwfPlay( ID_SWF_EXP_GAUGE, 0, 1, expPer );
	}
	
	public void SetExpInfoDisp( UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;
		
		// Only toggles the group; the level texts and gauge keep what SetExpBarInfo last wrote.
		SetRefViewDisp( ID_GRP_EXP, disp );
	}
	
	public void SetSkillInfoDisp( UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;
		
		// Shows or hides the group without touching the gauge value set by SetSkillInfo.
		SetRefViewDisp( ID_GRP_SKILL, disp );
	}
	
	/// <summary>
	/// per is a percentage, 100 for a full gauge.
	/// </summary>
	public void SetSkillInfo( int per )
	{
		if( !Enable ) return;
		
		// Dividing by 100.0f keeps the fraction: per 75 becomes 0.75, where integer division would
		// give 0.
		UnitLayout.SetSwfPlay( ID_SWF_SKILL_GAUGE, 0, 1, per / 100.0f );
	}
	
	/// <summary>
	/// rankCategory is one-based (1..4); 0 or less hides the icon. A comboNum of 0 hides the combo
	/// part.
	/// </summary>
	public void SetArenaInfoDisp( int rankNo, int rankCategory, int comboNum, int comboRate, string comboTime )
	{
		if( !Enable ) return;
		
		// The arena group is shown here too, so this works even if ResetMenu was not called with
		// OPPONENTS_SEL.
		SetRefViewDisp( ID_GRP_ARENA, UnitLayout2.eDISP.VISIBLE );
		// A positive rank is formatted into common_Arena017; 0 or below uses common_Arena018 with
		// no number.
		UnitLayout.SetTextCtrlTextData( ID_TXT_RANK, ( rankNo > 0 ) ? ComMessage.GetText( ComMessage.eMesData.COMMON, MessageLabelCommon.common_Arena017, rankNo ) : ComMessage.GetText( ComMessage.eMesData.COMMON, MessageLabelCommon.common_Arena018 ) );
		if( rankCategory <= 0 )
		{
			SetRefViewDisp( ID_IMG_RANK_ICON, UnitLayout2.eDISP.INVISIBLE );
		}
		else
		{
			SetRefViewDisp( ID_IMG_RANK_ICON, UnitLayout2.eDISP.VISIBLE );
			// The image list is zero-based, so rankCategory 3 selects index 2,
			// icon_common_unit_rank_gol.
			UnitLayout.SetImageCtrlNo( ID_IMG_RANK_ICON, rankCategory - 1 );
		}
		// A comboNum of 0 or below hides the combo group, but its three texts are still written
		// below.
		SetRefViewDisp( ID_GRP_COMBO, ( comboNum > 0 ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
		UnitLayout.SetTextCtrlTextData( ID_TXT_COMBO_NUM, comboNum.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_COMBO_RATE, comboRate.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_COMBO_TIME, comboTime );
	}
}//public class ComSelListMaskUnitLayout2 : ComBaseUnitLayout2
