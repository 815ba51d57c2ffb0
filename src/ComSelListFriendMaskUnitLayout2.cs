/*
 * Drives the friend list overlay: current and maximum friend counts, a search button and three tab
 * buttons, a guide panel with text, the back header anchor, and two notice marks on the tabs. The
 * view table binds each ID to a node path in sel_list_cover_friend_layout, writing the IDs as
 * string literals equal to the constants. That layout uses both the sel_list and common_unit
 * texture packs. Both notice marks share one animation setup callback. The setters change text or
 * display state by ID through UnitLayout or the base class.
 */
using UnityEngine;
using nsComDisp2DScreen;
using nsCOMMON_MARK;

/// <summary>
/// sel_list_cover_friend_layout_ccb.js
/// </summary>
public class ComSelListFriendMaskUnitLayout2 : ComBaseUnitLayout2
{
	//================================================================================
	// コントロールID
	public const string ID_TXT_TOP_FRIEND_NUM = "txt_top_friend_num";
	public const string ID_TXT_TOP_FRIEND_MAX = "txt_top_friend_max";
	public const string ID_BTN_TOP_FRIEND_SEARCH = "btn_top_friend_search";
	public const string ID_BTN_TOP_FRIEND_APPLY = "btn_top_friend_apply";
	/// <summary>
	/// The value is spelled recive, and the view table repeats that same literal, so the two must
	/// change together.
	/// </summary>
	public const string ID_BTN_TOP_FRIEND_RECEIVE = "btn_top_friend_recive";
	public const string ID_BTN_TOP_FRIEND_LIST = "btn_top_friend_list";
	/// <summary>
	/// The guide group starts INVISIBLE in the view table; SetGuide is the method here that shows
	/// it.
	/// </summary>
	public const string ID_GRP_GUIDE = "grp_guide";
	public const string ID_TXT_GUIDE = "txt_guide";
	public const string ID_ATP_BACK = "atp_back";
	public const string ID_IMG_TITLE = "img_title";
	/// <summary>
	/// The tab2 mark starts VISIBLE and the tab1 mark INVISIBLE; SetTabNewMarkDisp maps tab 0 to
	/// tab1 and tab 1 to tab2.
	/// </summary>
	public const string ID_SWF_TAB2_EXC = "swf_tab2_exc";
	public const string ID_SWF_TAB1_EXC = "swf_tab1_exc";
	
	//================================================================================
	// ボタンのステータスを変えるためＩＤのリストを使用する
	static string[] BTN_ID_LIST = new string[]{
		ID_BTN_TOP_FRIEND_SEARCH,
		ID_BTN_TOP_FRIEND_APPLY,
		ID_BTN_TOP_FRIEND_RECEIVE,
		ID_BTN_TOP_FRIEND_LIST,
	};
	
	/// <summary>
	/// Only assigns the static tables to the base class properties; the four IDs in BTN_ID_LIST are
	/// the search button and the three tabs.
	/// </summary>
	public ComSelListFriendMaskUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen ): base( assetLoadFg, screen )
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
		"Layout/layout/sel_list/sel_list_cover_friend_layout",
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
		new UnitLayout2TextViewData(
			"txt_top_friend_max",
			new string[]{ "sel_list_table_top_friend", "parts_sel_unit_capa_friend", "tx_sel_list_capa_p",},
			UnitLayout2.eDISP.VISIBLE,
			"50",
			false
		),
		new UnitLayout2TextViewData(
			"txt_top_friend_num",
			new string[]{ "sel_list_table_top_friend", "parts_sel_unit_capa_friend", "tx_sel_list_capa_c",},
			UnitLayout2.eDISP.VISIBLE,
			"0",
			false
		),
		new UnitLayout2ButtonViewData(
			"btn_top_friend_search",
			new string[]{ "sel_list_table_top_friend", "btn_sel_list_src",  "btn", },
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.NORMAL,
			false
		),
		new UnitLayout2ButtonViewData(
			"btn_top_friend_apply",
			new string[]{ "sel_list_table_top_friend", "tab_sel_list_app",  "btn", },
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false
		),
		new UnitLayout2ButtonViewData(
			"btn_top_friend_recive",
			new string[]{ "sel_list_table_top_friend", "tab_sel_list_rec",  "btn", },
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false
		),
		new UnitLayout2ButtonViewData(
			"btn_top_friend_list",
			new string[]{ "sel_list_table_top_friend", "tab_sel_list_friend",  "btn", },
			UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			UnitLayout2Define.ePresetSE.TAB,
			false
		),
		// ガイド
		new UnitLayout2RefViewData(
			"grp_guide",
			new string[]
			{
				"parts_sel_list_guide",
			},
			UnitLayout2.eDISP.INVISIBLE
		),
		new UnitLayout2TextViewData(
			"txt_guide",
			new string[]
			{
				"parts_sel_list_guide",
				"tx_sel_list_guide",
			},
			UnitLayout2.eDISP.VISIBLE,
			"GUIDE",
			false
		),
		// 共通ヘッダー
		new UnitLayout2RefViewData(
			"atp_back",
			new string[]{ "common_hd_bt_back", },
			UnitLayout2.eDISP.VISIBLE
		),
		
		new UnitLayout2SwfViewData
		(
			"swf_tab1_exc",
			new string[]{ "common_mark_notice_l_1", },
			UnitLayout2.eDISP.INVISIBLE,
			new UnitLayout2ViewData.InitSwfCacllback( InitExcSwf )
		),
		new UnitLayout2SwfViewData
		(
			"swf_tab2_exc",
			new string[]{ "common_mark_notice_l_2", },
			UnitLayout2.eDISP.VISIBLE,
			new UnitLayout2ViewData.InitSwfCacllback( InitExcSwf )
		),
	};
	
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem( data, UNIT_FILE_INFO );
	}
	
	/// <summary>
	/// Setup callback for both notice marks. It builds the animation from the common mark table and
	/// replaces images 218 to 223, six in all, with -1. Only then does it point 218 at 224, since
	/// the loop would otherwise overwrite that replacement.
	/// </summary>
	private static void InitExcSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime( 5, common_mark_anm_data.AnmList, 11 );
		anime.UseAnimeMatrix = true;
		int top = 218;
		for( int i=top; i<=223; i++ ) anime.ReplaceImage( i, -1 );
		anime.ReplaceImage( top, 224 );
		view.Sprite = anime;
	}
	
	/// <summary>
	/// tabNo 0 and 1 select the two marks; any other number is ignored.
	/// </summary>
	public void SetTabNewMarkDisp( int tabNo, UnitLayout2.eDISP disp )
	{
		if( !Enable ) return;
		
		if( tabNo == 0 ) SetRefViewDisp( ID_SWF_TAB1_EXC, disp );
		else if( tabNo == 1 ) SetRefViewDisp( ID_SWF_TAB2_EXC, disp );
	}
	
	/// <summary>
	/// Writes num to the current count text and max to the limit text, replacing the starting
	/// values 0 and 50 from the view table.
	/// </summary>
	public void SetPanelCount( int num, int max )
	{
		UnitLayout.SetTextCtrlTextData( ID_TXT_TOP_FRIEND_NUM, num.ToString() );
		UnitLayout.SetTextCtrlTextData( ID_TXT_TOP_FRIEND_MAX, max.ToString() );
	}
	/// <summary>
	/// A null string hides the guide and clears its text. Any other string, including an empty one,
	/// shows the guide with that text.
	/// </summary>
	public void SetGuide( string str )
	{
		if( str == null )
		{
			UnitLayout.SetRefViewDisp( ID_GRP_GUIDE, UnitLayout2.eDISP.INVISIBLE );
			UnitLayout.SetTextCtrlTextData( ID_TXT_GUIDE, string.Empty );
		}
		else
		{
			UnitLayout.SetRefViewDisp( ID_GRP_GUIDE, UnitLayout2.eDISP.VISIBLE );
			UnitLayout.SetTextCtrlTextData( ID_TXT_GUIDE, str );
		}
	}
}//public class ComSelListFriendMaskUnitLayout2 : ComBaseUnitLayout2
