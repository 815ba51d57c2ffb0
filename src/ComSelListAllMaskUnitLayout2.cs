/*
 * Drives the header overlay of a selection list screen: a count readout with a category icon, a
 * plus button with its own effect, a change button, three tabs, a sort button with a title image,
 * and the common header anchors. The static tables bind each control ID to a node path in the
 * sel_list_cover_all_layout file and give its starting display state. The constructor hands those
 * tables to the base class. Every public setter returns early when Enable is false, then changes
 * display state, image index or text by ID through the base class or its UnitLayout.
 */
using nsComDisp2DScreen;
/// <summary>
/// sel_list_cover_all_layout_ccb.js
/// </summary>
public class ComSelListAllMaskUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Members from NONE through ITEM_MTRL_EVO follow the same order as UV_LIST_SORT, so an ordinal
	/// also works as a sort title image index; NUM equals their count, 18.
	/// </summary>
	public enum eSort
	{
		/// <summary>
		/// ソートしない（オートを想定）
		/// </summary>
		NONE,
		
		/// <summary>
		/// Weapon sort orders, ordinals 1 to 9.
		/// </summary>
		WEP_RARE_DOWN,
		WEP_RARE_UP,
		WEP_LV_DOWN,
		WEP_LV_UP,
		WEP_KIND,
		WEP_ORG,
		WEP_GET,
		WEP_SKILL,
		WEP_EVO,
		
		/// <summary>
		/// Soldier sort orders, ordinals 10 to 14.
		/// </summary>
		SOL_LV_DOWN,
		SOL_LV_UP,
		SOL_NEW,
		SOL_KIND,
		SOL_UNIT,
		
		/// <summary>
		/// Item sort orders, ordinals 15 to 17.
		/// </summary>
		ITEM_CATEGORY,
		ITEM_MTRL_ADD,
		ITEM_MTRL_EVO,
		
		NUM,
		
	}//public enum eSort
	
	/// <summary>
	/// Selects the tab button that SetTabActive marks ACTIVE; NUM matches no case there, so every
	/// tab is left plain VISIBLE.
	/// </summary>
	public enum eTab
	{
		WEAPON,
		SOLDIER,
		ITEM,
		NUM
	}//public enum eTab
	
	/// <summary>
	/// WEAPON through FRIEND index UV_LIST_NUM_ICON as 0 to 3; NONE is -1 so SetCount can leave the
	/// current icon unchanged.
	/// </summary>
	public enum eCounterIcon
	{
		NONE = -1,
		
		WEAPON = 0,
		SOLDIER,
		ITEM,
		FRIEND,
		NUM
	}//public enum eCounterIcon
	
	//================================================================================
	// コントロールID
	// グループ
	public const string ID_GRP_NUM = "grp_num";
	
	// テキスト
	public const string ID_TXT_NUM_P = "txt_num_p";
	public const string ID_TXT_NUM_C = "txt_num_c";
	
	
	// イメージ
	public const string ID_IMG_NUM_ICON = "img_num_icon";
	
	// ボタン
	public const string ID_BTN_PLUS = "btn_plus";
	public const string ID_BTN_CHANGE = "btn_change";
	public const string ID_BTN_TAB_ITEM = "btn_tab_item";
	public const string ID_BTN_TAB_SOL = "btn_tab_sol";
	public const string ID_BTN_TAB_WEP = "btn_tab_wep";
	
	// エフェクト
	public const string ID_SWF_PLUS_EFF = "swf_plus_eff";
	
	public const string ID_IMG_SORT_TITLE = "img_sort_title";
	public const string ID_BTN_SORT = "btn_sort";
	
	// 共通ヘッダー
	public const string ID_ATP_BACK = "atp_back";
	public const string ID_ATP_STONE = "atp_stone";
	public const string ID_ATP_GOLD = "atp_gold";
	public const string ID_ATP_MTRL = "atp_mtrl";
	
	//================================================================================
	// ボタンのステータスを変えるためＩＤのリストを使用する
	static string[] BTN_ID_LIST = new string[]{
		ID_BTN_PLUS,
		ID_BTN_CHANGE,
		ID_BTN_TAB_ITEM,
		ID_BTN_TAB_SOL,
		ID_BTN_TAB_WEP,
		ID_BTN_SORT,
	};
	
	/// <summary>
	/// Images for the sort title control; the view table starts it on index 0. Example:
	/// SetSortTitleNo(4), the ordinal of WEP_LV_UP, shows btn_tx_sel_list_sort_wp_lv_l. The unit
	/// image sits at 0, 6 and 14, the positions of NONE, WEP_ORG and SOL_UNIT, so those three show
	/// the same title.
	/// </summary>
	static string[] UV_LIST_SORT = new string[]{
		// ▽▽ ここから cg_item_skill_list.xml の sort_list と同期させること
		"btn_tx_sel_list_sort_unit",
		"btn_tx_sel_list_sort_rare_h",
		"btn_tx_sel_list_sort_rare_l",
		"btn_tx_sel_list_sort_wp_lv_h",
		"btn_tx_sel_list_sort_wp_lv_l",
		"btn_tx_sel_list_sort_kind",
		"btn_tx_sel_list_sort_unit",
		"btn_tx_sel_list_sort_get",
		"btn_tx_sel_list_sort_skill",
		"btn_tx_sel_list_sort_evo",
		"btn_tx_sel_list_sort_sol_lv_h",
		"btn_tx_sel_list_sort_sol_lv_l",
		"btn_tx_sel_list_sort_rec",
		"btn_tx_sel_list_sort_kind2",
		"btn_tx_sel_list_sort_unit",
		"btn_tx_sel_list_sort_item",
		"btn_tx_sel_list_sort_mtrl_up",
		"btn_tx_sel_list_sort_mtrl_evo",
		// △△ ここまで
	};
	
	/// <summary>
	/// Category icons for the count readout, in eCounterIcon order; the view table starts on index
	/// 0, the weapon icon.
	/// </summary>
	static string[] UV_LIST_NUM_ICON = new string[]{
		"icon_sel_list_cat_wp",
		"icon_sel_list_cat_sol",
		"icon_sel_list_cat_item",
		"icon_sel_list_cat_fr"
	};
	
	/// <summary>
	/// Only assigns the static tables to the base class properties, so every instance shares the
	/// same arrays.
	/// </summary>
	public ComSelListAllMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ): base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		ButtonIdList = BTN_ID_LIST;
	}
	
	//================================================================================
	// レイアウトファイルによる指定
	//================================================================================
	static readonly UnitLayoutPath UNIT_FILE_INFO
	= new UnitLayoutPath
	(
		"Layout/layout/sel_list/sel_list_cover_all_layout",
		new TexUVPath[]
		{
			new TexUVPath( "Layout/tex/sel_list_pack", "Layout/tex/sel_list_pack_uvlist" ),
		}
	);
	
	//================================================================================
	// 紐付け用のレイアウトコントロールに便利メソッドを持たせる
	//================================================================================
	static readonly UnitLayout2ViewData[] VIEW_CTRL_LIST
	= new UnitLayout2ViewData[]
	{
		new UnitLayout2RefViewData
		(
			new string[]{ "sel_list_table_top_all", "parts_sel_unit_capa_all", },
			ID_GRP_NUM,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2TextViewData
		(
			new string[]{ "sel_list_table_top_all", "parts_sel_unit_capa_all", "tx_sel_list_capa_p", },
			ID_TXT_NUM_P,
			UnitLayout2.eDISP.VISIBLE,
			"MAX",
			false
		),
		new UnitLayout2TextViewData
		(
			new string[]{ "sel_list_table_top_all", "parts_sel_unit_capa_all", "tx_sel_list_capa_c", },
			ID_TXT_NUM_C,
			UnitLayout2.eDISP.VISIBLE,
			"NUM",
			false
		),
		new UnitLayout2ImageViewData
		(
			new string[]{ "sel_list_table_top_all", "parts_sel_unit_capa_all", "icon_sel_list_cat", },
			ID_IMG_NUM_ICON,
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_NUM_ICON,
			0
		),
		new UnitLayout2ButtonViewData
		(
			new string[]{ "sel_list_table_top_all", "btn_sel_list_plus", "btn", },
			ID_BTN_PLUS,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false,
			true
		),
		new UnitLayout2SwfViewData
		(
			new string[]{ "sel_list_table_top_all", "btn_sel_list_plus", "sel_list_pbtn_eff" },
			ID_SWF_PLUS_EFF,
			UnitLayout2.eDISP.VISIBLE,
			new UnitLayout2ViewData.InitSwfCacllback( InitEffSwf )
		),
		new UnitLayout2ButtonViewData
		(
			new string[]{ "sel_list_table_top_all", "btn_sel_list_change", "btn", },
			ID_BTN_CHANGE,
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			true
		),
		new UnitLayout2ButtonViewData
		(
			new string[]{ "sel_list_table_top_all", "tab_sel_list_item", "btn", },
			ID_BTN_TAB_ITEM,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			true
		),
		new UnitLayout2ButtonViewData
		(
			new string[]{ "sel_list_table_top_all", "tab_sel_list_sol", "btn", },
			ID_BTN_TAB_SOL,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			true
		),
		new UnitLayout2ButtonViewData
		(
			new string[]{ "sel_list_table_top_all", "tab_sel_list_wp", "btn", },
			ID_BTN_TAB_WEP,
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false,
			true
		),
		new UnitLayout2ImageViewData
		(
			new string[]{ "btn_sel_list_sort", "btn_tx_sel_list_sort", },
			ID_IMG_SORT_TITLE,
			UnitLayout2.eDISP.VISIBLE,
			UV_LIST_SORT,
			0
		),
		
		new UnitLayout2ButtonViewData
		(
			new string[]{ "btn_sel_list_sort", "btn", },
			ID_BTN_SORT,
			UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.WIN_OPEN,
			false,
			true
		),
		
		// 共通ヘッダー
		new UnitLayout2RefViewData(
			new string[]{ "common_hd_bt_back", },
			ID_ATP_BACK,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[]{ "common_hd_res_ryu", },
			ID_ATP_STONE,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[]{ "common_hd_res_gold", },
			ID_ATP_GOLD,
			UnitLayout2.eDISP.VISIBLE
		),
		new UnitLayout2RefViewData(
			new string[]{ "common_hd_res_mtrl", },
			ID_ATP_MTRL,
			UnitLayout2.eDISP.VISIBLE
		),
	};
	
	/// <summary>
	/// Setup callback that the view table gives the plus-button effect control. It builds a sprite
	/// animation from the sel_list animation list with the given arguments, turns on its animation
	/// matrix and installs it as the view's sprite.
	/// </summary>
	private static void InitEffSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime( 0, nsSEL_LIST.sel_list_anm_data.AnmList, 422 );
		anime.UseAnimeMatrix = true;
		view.Sprite = anime;
	}
	
	/// <summary>
	/// Passes the caller's reference item to the shared base helper together with this layout's
	/// file and texture pack paths.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}
	
	/// <summary>
	/// Sets the plus button to the given state, and the effect follows it. The exception is
	/// GLAYOUT: the button is greyed but the effect is hidden instead.
	/// </summary>
	public void SetPlusButtonDisp( UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;
		
		SetRefViewDisp( ID_BTN_PLUS, disp );
		if( disp == UnitLayout2.eDISP.GLAYOUT )
		{
			UnitLayout.SetRefViewDisp( ID_SWF_PLUS_EFF, UnitLayout2.eDISP.INVISIBLE );
		}
		else
		{
			UnitLayout.SetRefViewDisp( ID_SWF_PLUS_EFF, disp );
		}
	}
	
	public void SetChangeButtonDisp( UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;
		
		SetRefViewDisp( ID_BTN_CHANGE, disp );
	}
	
	/// <summary>
	/// Updates the count readout. num goes to the NUM text (txt_num_c) and max goes to the MAX text
	/// (txt_num_p). The icon changes only when iconNo is not NONE. With disp NONE, the group and
	/// the plus button keep their current display state, so a caller can change just the numbers.
	/// </summary>
	public void SetCount( eCounterIcon iconNo, int num, int max, UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;
		
		if( iconNo != eCounterIcon.NONE )
		{
			// The enum value is the image index; for example, ITEM (2) selects
			// icon_sel_list_cat_item.
			UnitLayout.SetImageCtrlNo( ID_IMG_NUM_ICON, (int)iconNo );
		}
		UnitLayout.SetTextCtrlTextData( ID_TXT_NUM_C, num.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_NUM_P, max.ToString() );
		
		if( disp != UnitLayout2.eDISP.NONE )
		{
			SetRefViewDisp( ID_GRP_NUM, disp );
			// The plus button takes the group's state here, but its effect control is left as it
			// is, unlike in SetPlusButtonDisp.
			SetRefViewDisp( ID_BTN_PLUS, disp );
		}
	}
	
	/// <summary>
	/// Resets the sort button and all three tabs to VISIBLE first, so a tab left ACTIVE by an
	/// earlier call is cleared before the chosen tab is set ACTIVE.
	/// </summary>
	public void SetTabActive( eTab id )
	{
		if( !Enable ) return;
		
		// The sort button starts INVISIBLE in the view table; this call shows it.
		SetRefViewDisp( ID_BTN_SORT, UnitLayout2.eDISP.VISIBLE );
		SetRefViewDisp( ID_BTN_TAB_WEP, UnitLayout2.eDISP.VISIBLE );
		SetRefViewDisp( ID_BTN_TAB_SOL, UnitLayout2.eDISP.VISIBLE );
		SetRefViewDisp( ID_BTN_TAB_ITEM, UnitLayout2.eDISP.VISIBLE );
		
		switch( id )
		{
		case eTab.WEAPON:
			SetRefViewDisp( ID_BTN_TAB_WEP, UnitLayout2.eDISP.ACTIVE );
			SetRefViewDisp( ID_BTN_SORT, UnitLayout2.eDISP.VISIBLE );
			break;
		case eTab.SOLDIER:
			SetRefViewDisp( ID_BTN_TAB_SOL, UnitLayout2.eDISP.ACTIVE );
			SetRefViewDisp( ID_BTN_SORT, UnitLayout2.eDISP.VISIBLE );
			break;
		case eTab.ITEM:
			SetRefViewDisp( ID_BTN_TAB_ITEM, UnitLayout2.eDISP.ACTIVE );
			SetRefViewDisp( ID_BTN_SORT, UnitLayout2.eDISP.VISIBLE );
			break;
		}
	}
	
	/// <summary>
	/// no is passed straight through as the UV_LIST_SORT index; that list gives its mapping to
	/// eSort ordinals.
	/// </summary>
	public void SetSortTitleNo( int no )
	{
		if( !Enable ) return;
		
		UnitLayout.SetImageCtrlNo( ID_IMG_SORT_TITLE, no );
	}
}//public class ComSelListAllMaskUnitLayout2 : ComBaseUnitLayout2
