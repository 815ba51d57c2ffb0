/// <summary>
///  下部レイアウト(強化トップ)
/// </summary>
using nsComDisp2DScreen;

/// <summary>
/// Lays out the enhancement top screen: four menu buttons, a help button for each, and a
/// speech-bubble popup for each menu. Every instance points the base class at the same static
/// layout file, texture atlas and view list. Each popup has three views: a group reference view
/// that starts hidden, an animated sprite view set up by InitPopSwf, and a text view. SetPopDisp
/// takes a zero-based menu index, shows or hides that menu's popup group and writes its message.
/// </summary>
public class ComEnhanceTopUnitLayout2 : ComBaseUnitLayout2
{
    //--------
    // Pub

	public const string ID_BTN_MENU1  = "btn_menu1";
	public const string ID_BTN_MENU2  = "btn_menu2";
	public const string ID_BTN_MENU3  = "btn_menu3";
	public const string ID_BTN_MENU4  = "btn_menu4";

	/// <summary>
	/// IDs of the help buttons beside each menu button; VIEW_CTRL_LIST binds them to the
	/// btn_wep_help_00..03 layout nodes, in the same order as the menu buttons.
	/// </summary>
	public const string ID_BTN_MENU1_TIPS  = "btn_menu1_tips";
	public const string ID_BTN_MENU2_TIPS  = "btn_menu2_tips";
	public const string ID_BTN_MENU3_TIPS  = "btn_menu3_tips";
	public const string ID_BTN_MENU4_TIPS  = "btn_menu4_tips";
	
	// 武装別の説明のポップのピボット
	public const string ID_GRP_MENU1_POP = "grp_menu1_pop";
	/// <summary>
	/// ID of the text view inside the first popup; the other three follow the same pattern, one per
	/// set_huki_N node.
	/// </summary>
	public const string ID_TXT_MENU1_POP = "txt_menu1_pop";
	public const string ID_GRP_MENU2_POP = "grp_menu2_pop";
	public const string ID_TXT_MENU2_POP = "txt_menu2_pop";
	public const string ID_GRP_MENU3_POP = "grp_menu3_pop";
	public const string ID_TXT_MENU3_POP = "txt_menu3_pop";
	public const string ID_GRP_MENU4_POP = "grp_menu4_pop";
	public const string ID_TXT_MENU4_POP = "txt_menu4_pop";


    /// <summary>
    /// Both arguments go straight to the base constructor; this class adds only the layout source
    /// and view definitions.
    /// </summary>
    public ComEnhanceTopUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg, screen) { 
        // Every instance is given the same static file info and view list, so all instances
        // describe the same layout.
        UnitFilePath = UNIT_FILE_INFO;

        // ビュー関連.
        UnitViewDataList = VIEW_CTRL_LIST;
    }

    // UI管理ファイル定義
    // -----description-----
    // layoutファイル
    // layoutファイルで使用しているテクスチャアトラスで使用しているUVファイル
    // -----description-----
	private static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath(
        "Layout/layout/wep_up/wep_up_top_layout",
        new TexUVPath(
        "Layout/tex/wep_up_pack",
        "Layout/tex/wep_up_pack_uvlist"
        	)
        );
    
	// View持つ情報
	private static UnitLayout2ViewData[]  VIEW_CTRL_LIST = new UnitLayout2ViewData[] {
			new UnitLayout2ButtonViewData( ID_BTN_MENU4, new string[]{"btn_wep_top_03","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU3, new string[]{"btn_wep_top_02","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU2, new string[]{"btn_wep_top_01","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU1, new string[]{"btn_wep_top_00","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU4_TIPS, new string[]{"btn_wep_help_03","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU3_TIPS, new string[]{"btn_wep_help_02","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU2_TIPS, new string[]{"btn_wep_help_01","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2ButtonViewData( ID_BTN_MENU1_TIPS, new string[]{"btn_wep_help_00","btn"}, UnitLayout2.eDISP.VISIBLE, ViewBase2.eTouchState.TOUCH_UP ),
			new UnitLayout2RefViewData( ID_GRP_MENU4_POP,  new string[]{"set_huki_3"}, UnitLayout2.eDISP.INVISIBLE ),
			new UnitLayout2SwfViewData( "ID_SWF_MENU4_POP",  new string[]{"set_huki_3","wep_up_huki"}, UnitLayout2.eDISP.VISIBLE, InitPopSwf ),
			new UnitLayout2TextViewData( ID_TXT_MENU4_POP,   new string[]{"set_huki_3","tx_wep_up_huki"}, UnitLayout2.eDISP.VISIBLE,"text",false ),
			new UnitLayout2RefViewData( ID_GRP_MENU3_POP,  new string[]{"set_huki_2"}, UnitLayout2.eDISP.INVISIBLE ),
			new UnitLayout2SwfViewData( "ID_SWF_MENU3_POP",  new string[]{"set_huki_2","wep_up_huki"}, UnitLayout2.eDISP.VISIBLE, InitPopSwf ),
			new UnitLayout2TextViewData( ID_TXT_MENU3_POP,   new string[]{"set_huki_2","tx_wep_up_huki"}, UnitLayout2.eDISP.VISIBLE,"text",false ),
			new UnitLayout2RefViewData( ID_GRP_MENU2_POP,  new string[]{"set_huki_1"}, UnitLayout2.eDISP.INVISIBLE ),
			new UnitLayout2SwfViewData( "ID_SWF_MENU2_POP",  new string[]{"set_huki_1","wep_up_huki"}, UnitLayout2.eDISP.VISIBLE, InitPopSwf ),
			new UnitLayout2TextViewData( ID_TXT_MENU2_POP,   new string[]{"set_huki_1","tx_wep_up_huki"}, UnitLayout2.eDISP.VISIBLE,"text",false ),
			new UnitLayout2RefViewData( ID_GRP_MENU1_POP,  new string[]{"set_huki_0"}, UnitLayout2.eDISP.INVISIBLE ),
			new UnitLayout2SwfViewData( "ID_SWF_MENU1_POP",  new string[]{"set_huki_0","wep_up_huki"}, UnitLayout2.eDISP.VISIBLE, InitPopSwf ),
			new UnitLayout2TextViewData( ID_TXT_MENU1_POP,   new string[]{"set_huki_0","tx_wep_up_huki"}, UnitLayout2.eDISP.VISIBLE,"text",false ),
		};

	/// <summary>
	/// 参照アイテム情報を、データに設定
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data ) {
        // Passes UNIT_FILE_INFO so the reference item data names the same layout and atlas files
        // that this class loads.
        ComBaseUnitLayout2.SetDataReferenceItem(data , UNIT_FILE_INFO );
	}

	//-------------------
	// 吹き出しのSwfの初期化
	//-------------------
    private static void InitPopSwf(SwfView2 view) {
		// This is the init callback for each of the four popup sprite views, so each view gets its
		// own SpriteAnime playing the PHUKI_PiPOPPO animation.
		SpriteAnime	anime = new SpriteAnime();
        anime.SetAnime( 0,nsWEP_UP.wep_up_anm_data.AnmList ,(int)nsWEP_UP.wep_up_anm_data.eAnime.PHUKI_PiPOPPO);
		anime.UseAnimeMatrix = true;
        view.Sprite = anime;
    }



	//-------------------------
	// 吹き出しの表示非表示を設定
	//-------------------------
	public void	SetPopDisp( int no , string msg , nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// When Enable is false the call does nothing, and neither visibility nor text is changed.
		if ( Enable == true ) {
			// The index is zero-based: 0 selects menu1 (node set_huki_0) and 3 selects menu4
			// (set_huki_3); any other value, such as 4 or -1, matches no case and is ignored.
			switch( no ) {
			case 0:
				// Only the group reference view is switched, and it starts INVISIBLE in
				// VIEW_CTRL_LIST; the sprite and text views under the same set_huki_0 path are
				// declared VISIBLE.
				SetRefViewDisp(ID_GRP_MENU1_POP,disp);
			// The message is written whatever disp is, so hiding a popup also replaces its text.
			UnitLayout.SetTextCtrlTextData(ID_TXT_MENU1_POP, msg);
				break;
			case 1:
				SetRefViewDisp(ID_GRP_MENU2_POP,disp);
			UnitLayout.SetTextCtrlTextData(ID_TXT_MENU2_POP, msg);
				break;
			case 2:
				SetRefViewDisp(ID_GRP_MENU3_POP,disp);
			UnitLayout.SetTextCtrlTextData(ID_TXT_MENU3_POP, msg);
				break;
			case 3:
				SetRefViewDisp(ID_GRP_MENU4_POP,disp);
			UnitLayout.SetTextCtrlTextData(ID_TXT_MENU4_POP, msg);
				break;
			}
		}
	}
}
