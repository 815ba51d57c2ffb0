/// <summary>
/// Builds and drives one row of a selection list that shows a friend or union entry. The row has a
/// rarity-coloured base panel, name, time and reward info groups, a three-slot skill group, a slot
/// for a face-panel unit, an animated "new" mark and seven buttons. The constructor hands the
/// static path, view-data and button tables to the base class, and the public setters look up views
/// by string ID to toggle visibility or push text and image indices. Every instance method returns
/// at once when Enable is false. SetBaseInfoPanel and SetSkillInfoPanel switch the row between info
/// mode and skill mode, and both finish through SetWepRarity, which calls SetBaseType.
/// </summary>
public class ComSelListFriendUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Values BRONZE through DIA (0–4) are image indices for the base panel, in the same order as
	/// UV_LIST_PANEL_BASE. NUM is only a count, and SetBaseType treats it, like any other
	/// out-of-range value, by hiding the panel.
	/// </summary>
	public enum eBaseType {
		BRONZE,
		SILVER,
		GOLD,
		PLATINUM,
		DIA,
		
		NUM,
	};
	
	/// <summary>
	/// Chooses the icons shown by SetFriendInfoDisp: FRIEND shows the friend icon, UNION shows the
	/// union icon, FRI_UNI shows both, and PERSONAL shows neither.
	/// </summary>
	public enum ePanelType {
		PERSONAL,
		FRIEND,
		UNION,
		FRI_UNI,
		
		NUM,
	};
	
	/// <summary>
	/// Only stored and returned through UnitFace; AddFaceUnit attaches units to the face-panel view
	/// without reading this field.
	/// </summary>
	private ComSelListImageFacePanelUnitLayout2		m_UnitFacePanel;
	
	/// <summary>
	/// These private IDs are the lookup keys for views and text/image controls, and each must equal
	/// the ID given to its entry in VIEW_CTRL_LIST, or the setters that use it find nothing.
	/// </summary>
	private const string	ID_IMG_PANEL_BASE		= "img_panel_base";
	private const string	ID_GRP_INFO0			= "grp_info0";
	private const string	ID_TXT_INFO0_NAME		= "txt_info0_name";
	private const string	ID_REF_INFO0_F_ICON		= "img_info0_f_icon";
	private const string	ID_REF_INFO0_U_ICON		= "img_info0_u_icon";
	private const string	ID_GRP_INFO1			= "grp_info1";
	private const string	ID_TXT_INFO1_TIME_HD	= "txt_info1_time_hd";
	private const string	ID_TXT_INFO1_TIME		= "txt_info1_time";
	private const string	ID_GRP_INFO2			= "grp_info2";
	private const string	ID_TXT_INFO2_REWARD		= "txt_info2_reward";
	private const string	ID_GRP_INFO_SKILL		= "grp_info_skill";
	
	private const string	ID_GRP_INFO_SKILL_SKILL1		= "grp_info_skill_skill1";
	private const string	ID_IMG_INFO_SKILL_SKILL1_ICON	= "img_info_skill_skill1_icon";
	private const string	ID_TXT_INFO_SKILL_SKILL1_LV		= "txt_info_skill_skill1_lv";
	private const string	ID_TXT_INFO_SKILL_SKILL1_NAME	= "txt_info_skill_skill1_name";
	
	private const string	ID_GRP_INFO_SKILL_SKILL2		= "grp_info_skill_skill2";
	private const string	ID_IMG_INFO_SKILL_SKILL2_ICON	= "img_info_skill_skill2_icon";
	private const string	ID_TXT_INFO_SKILL_SKILL2_LV		= "txt_info_skill_skill2_lv";
	private const string	ID_TXT_INFO_SKILL_SKILL2_NAME	= "txt_info_skill_skill2_name";
	
	private const string	ID_GRP_INFO_SKILL_SKILL3		= "grp_info_skill_skill3";
	private const string	ID_IMG_INFO_SKILL_SKILL3_ICON	= "img_info_skill_skill3_icon";
	private const string	ID_TXT_INFO_SKILL_SKILL3_LV		= "txt_info_skill_skill3_lv";
	private const string	ID_TXT_INFO_SKILL_SKILL3_NAME	= "txt_info_skill_skill3_name";
	
	private const string	ID_ATP_FACE_PANEL			= "atp_face_panel";
	private const string	ID_SWF_NEW_MARK				= "swf_new_mark";
	
	/// <summary>
	/// Each public button ID also appears once in BTN_ID_LIST and once in a button entry of
	/// VIEW_CTRL_LIST; changing one without the others breaks the link between them.
	/// </summary>
	public const string		ID_BTN_UNIT_BODY			= "btn_unit_body";
	public const string		ID_BTN_UNIT_INFO			= "btn_unit_info";
	public const string		ID_BTN_REQ_REFUSE			= "btn_req_refuse";
	public const string		ID_BTN_REQ_APPROVAL			= "btn_req_approval";
	public const string		ID_BTN_REQ_CANCEL			= "btn_req_cancel";
	public const string		ID_BTN_REQ_APPLY			= "btn_req_apply";
	public const string		ID_BTN_REQ_RELEASE			= "btn_req_release";
	
    /// <summary>
    /// Given to the base class as ButtonIdList by the constructor; its seven entries match the
    /// seven button entries at the end of VIEW_CTRL_LIST.
    /// </summary>
    private static string[] BTN_ID_LIST = {
		ID_BTN_UNIT_BODY,
		ID_BTN_UNIT_INFO,
		ID_BTN_REQ_REFUSE,
		ID_BTN_REQ_APPROVAL,
		ID_BTN_REQ_CANCEL,
		ID_BTN_REQ_APPLY,
		ID_BTN_REQ_RELEASE,
	};

    /// <summary>
    /// Five texture names, one for each eBaseType value before NUM and in the same order, so the
    /// index SetBaseType passes to SetImageCtrlNo selects the matching texture. For example, GOLD
    /// is 2 and picks the third entry.
    /// </summary>
    private static string[] UV_LIST_PANEL_BASE = {
        "parts_sel_list_fr_bro",
		"parts_sel_list_fr_sil",
		"parts_sel_list_fr_gol",
		"parts_sel_list_fr_pla",
		"parts_sel_list_fr_dia",
    };


	/// <summary>
	/// Layout file plus two texture/UV pack pairs. It is used both by the constructor and by the
	/// static SetDataReferenceItem, so reference data and live rows are built from the same layout.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
		"Layout/layout/sel_list/sel_list_sub_friend_layout" ,
		new nsComDisp2DScreen.TexUVPath("Layout/tex/sel_list_pack","Layout/tex/sel_list_pack_uvlist") ,
		new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack","Layout/tex/common_unit_pack_uvlist")
	);

		
	/// <summary>
	/// Each entry pairs a path of nested layout node names with an ID and a starting display state.
	/// The three info groups, the skill group and every button start INVISIBLE, so a new row shows
	/// nothing of them until SetBaseInfoPanel or SetSkillInfoPanel runs. Inside the skill group,
	/// each slot group starts VISIBLE, so slots not wanted must be hidden through SetSkillInfoDtl.
	/// The entries without an ID only force their node invisible and cannot be looked up
	/// afterwards. The face panel starts visible and the new mark starts hidden.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
		new nsComDisp2DScreen.UnitLayout2ImageViewData( 
			new string[]{"sel_list_sub_friend","parts_sel_list_fr"},
			 ID_IMG_PANEL_BASE , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE , UV_LIST_PANEL_BASE , 
			 (int)eBaseType.BRONZE
		),
		
		// フレンド情報部
		new nsComDisp2DScreen.UnitLayout2RefViewData( 
			new string[]{"sel_list_set_friend_02"},
			ID_GRP_INFO2, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{"sel_list_set_friend_02","tx_reward"}, 
			ID_TXT_INFO2_REWARD, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "0", false
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData( 
			new string[]{"sel_list_set_friend_01"},
			ID_GRP_INFO1 , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{"sel_list_set_friend_01","tx_play_time_hd"}, 
			ID_TXT_INFO1_TIME_HD , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "time", false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{"sel_list_set_friend_01","tx_play_time"}, 
			ID_TXT_INFO1_TIME , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "00:00:00", false
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData( 
			new string[]{"sel_list_set_friend_00"},
			ID_GRP_INFO0 , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			new string[]{"sel_list_set_friend_00","tx_fr_name"}, 
			ID_TXT_INFO0_NAME , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "name", false
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData( 
			new string[]{"sel_list_set_friend_00","icon_sel_list_friend"},
			ID_REF_INFO0_F_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData( 
			new string[]{"sel_list_set_friend_00","icon_sel_list_union"},
			ID_REF_INFO0_U_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		
		// スキル情報部
		new nsComDisp2DScreen.UnitLayout2RefViewData( 
			new string[]{"sel_list_set_skill_all"},
			ID_GRP_INFO_SKILL , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
			new nsComDisp2DScreen.UnitLayout2RefViewData( 
				new string[]{"sel_list_set_skill_all","sel_list_set_skill_3"},
				ID_GRP_INFO_SKILL_SKILL3 , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
			),
			new nsComDisp2DScreen.UnitLayout2TextViewData(
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3","tx_skill_lv"}, 
				ID_TXT_INFO_SKILL_SKILL3_LV, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "level", false
			),
			new nsComDisp2DScreen.UnitLayout2TextViewData(
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3","tx_skill_name"}, 
				ID_TXT_INFO_SKILL_SKILL3_NAME , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "name", false
			),
			new nsComDisp2DScreen.UnitLayout2ViewData( 
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3","icon_common_unit_skill_00"},
				nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
			),
			new nsComDisp2DScreen.UnitLayout2ImageViewData( 
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_3","icon_common_unit_skill"},
				ID_IMG_INFO_SKILL_SKILL3_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0
			),
			new nsComDisp2DScreen.UnitLayout2RefViewData( 
				new string[]{"sel_list_set_skill_all","sel_list_set_skill_2"},
				ID_GRP_INFO_SKILL_SKILL2 , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
			),
			new nsComDisp2DScreen.UnitLayout2TextViewData(
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2","tx_skill_lv"}, 
				ID_TXT_INFO_SKILL_SKILL2_LV, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "level", false
			),
			new nsComDisp2DScreen.UnitLayout2TextViewData(
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2","tx_skill_name"}, 
				ID_TXT_INFO_SKILL_SKILL2_NAME , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "name", false
			),
			new nsComDisp2DScreen.UnitLayout2ViewData( 
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2","icon_common_unit_skill_00"},
				nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
			),
			new nsComDisp2DScreen.UnitLayout2ImageViewData( 
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_2","icon_common_unit_skill"},
				ID_IMG_INFO_SKILL_SKILL2_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0
			),
			new nsComDisp2DScreen.UnitLayout2RefViewData( 
				new string[]{"sel_list_set_skill_all","sel_list_set_skill_1"},
				ID_GRP_INFO_SKILL_SKILL1 , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
			),
			new nsComDisp2DScreen.UnitLayout2TextViewData(
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1","tx_skill_lv"}, 
				ID_TXT_INFO_SKILL_SKILL1_LV, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "level", false
			),
			new nsComDisp2DScreen.UnitLayout2TextViewData(
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1","tx_skill_name"}, 
				ID_TXT_INFO_SKILL_SKILL1_NAME , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "name", false
			),
			new nsComDisp2DScreen.UnitLayout2ViewData( 
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1","icon_common_unit_skill_01"},
				nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
			),
			new nsComDisp2DScreen.UnitLayout2ImageViewData( 
				new string[]{"sel_list_set_skill_all", "sel_list_set_skill_1","icon_common_unit_skill"},
				ID_IMG_INFO_SKILL_SKILL1_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.SkillIconList, 0
			),
		

		// フェイスパネル
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			new string[]{"sel_list_slot_unit"},
			ID_ATP_FACE_PANEL , 
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		// 新規マーク
		new nsComDisp2DScreen.UnitLayout2SwfViewData( 
			new string[]{"common_mark_new"}, 
			ID_SWF_NEW_MARK,
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			new nsComDisp2DScreen.UnitLayout2ViewData.InitSwfCacllback( InitNewMarkSwf ) 
		),
		
		// ボタン系
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_s", "btn"}, 
			ID_BTN_UNIT_BODY	 ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.UNIT1,false,true),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_no", "btn"}, 
			ID_BTN_REQ_REFUSE	 	  ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,false,true),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_yes", "btn"}, 
			ID_BTN_REQ_APPROVAL	  ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,false,true),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_cancel", "btn"}, 
			ID_BTN_REQ_CANCEL	  ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,false,true),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_app", "btn"}, 
			ID_BTN_REQ_APPLY	  ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,false,true),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_release", "btn"}, 
			ID_BTN_REQ_RELEASE	  ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,false,true),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(new string[]{"btn_sel_list_info", "btn"}, 
			ID_BTN_UNIT_INFO	  ,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, 
			ViewBase2.eTouchState.TOUCH_UP,	nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE,false,true),
	};
	
	/// <summary>
	/// Swf init callback for the new-mark entry: it builds a SpriteAnime from the shared mark
	/// animation data, turns on its animation matrix and assigns it to the view. SetNewMark later
	/// calls Sprite.Play on this object, so it depends on this assignment having happened.
	/// </summary>
	private static void InitNewMarkSwf( SwfView2 view )
	{
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime( 1 , nsCOMMON_MARK.common_mark_anm_data.AnmList , 11 );
		anime.UseAnimeMatrix = true;
		view.Sprite = anime;
	}

	#region プロパティ
	/// <summary>
	/// Plain get/set over m_UnitFacePanel; it has no Enable check and no side effects.
	/// </summary>
	public ComSelListImageFacePanelUnitLayout2 UnitFace
	{
		set{m_UnitFacePanel = value;}
		get {return m_UnitFacePanel;}
	}
	#endregion
	
	/// <summary>
	/// Passes the load flag and the optional screen to the base, then installs this row's static
	/// layout path, view table and button list. The three assignments define which layout and views
	/// every later lookup by ID works against.
	/// </summary>
	public ComSelListFriendUnitLayout2( bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null ):
	base( assetLoadFg, screen )
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
        ButtonIdList = BTN_ID_LIST;
	}
	
	/// <summary>
	/// Static forwarder that fills a reference item through the base class with this row's
	/// UNIT_FILE_INFO. It needs no instance and makes no Enable check.
	/// </summary>
	public static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data )
	{
		ComBaseUnitLayout2.SetDataReferenceItem(
			data , UNIT_FILE_INFO
		);
	}
	
	/// <summary>
	/// Attaches another unit's root view under the face-panel node. If the lookup does not yield an
	/// AbsoluteView2, the unit is not added and nothing reports it.
	/// </summary>
	public void AddFaceUnit( nsComDisp2DScreen.UnitLayout2 unit )
	{
		if ( Enable == false ) return;
		
		AbsoluteView2 absView = GetRefView( ID_ATP_FACE_PANEL ) as AbsoluteView2;
		if ( absView != null ){
			absView.AddView( unit.layout.Root , true , false );
		}
	}
	
	/// <summary>
	/// For the five valid types, selects the panel texture by index and then applies disp. Any
	/// other value, including NUM or an unmapped cast integer, hides the panel whatever disp says.
	/// For example, SetBaseType(SILVER, VISIBLE) sets image index 1 and shows the panel.
	/// </summary>
	public void SetBaseType( eBaseType type , nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;

		switch( type ){
			case eBaseType.BRONZE	:
			case eBaseType.SILVER	:
			case eBaseType.GOLD		:
			case eBaseType.PLATINUM	:
			case eBaseType.DIA		:
				UnitLayout.SetImageCtrlNo( ID_IMG_PANEL_BASE , (int)type );
				SetRefViewDisp(ID_IMG_PANEL_BASE , disp );
				break;
			default:
				SetRefViewDisp(ID_IMG_PANEL_BASE , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
				break;
		}
	}
	
	
	/// <summary>
	/// Starts the mark animation whenever it is not already playing, even when disp is INVISIBLE,
	/// and then applies disp. It requires the new-mark view to be found as a SwfView2 with the
	/// Sprite that InitNewMarkSwf assigned.
	/// </summary>
	public void SetNewMark( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;
		
		SwfView2 swf = GetRefView( ID_SWF_NEW_MARK ) as SwfView2;
		if ( !swf.IsPlaying() ){
			swf.Sprite.Play( true );
		}
		SetRefViewDisp(ID_SWF_NEW_MARK , disp );
	}
	
	/// <summary>
	/// Each of the following button setters applies disp to exactly one button view by its ID.
	/// </summary>
	public void SetBtnBody( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;

		SetRefViewDisp(ID_BTN_UNIT_BODY , disp );
	}
	
	public void SetBtnInfo( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;

		SetRefViewDisp( ID_BTN_UNIT_INFO , disp );
	}
	
	public void SetBtnReqApproval( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_BTN_REQ_APPROVAL , disp );
	}
	
	public void SetBtnReqRefuse( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_BTN_REQ_REFUSE , disp );
	}

	public void SetBtnReqCancel( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_BTN_REQ_CANCEL , disp );
	}
	
	public void SetBtnApply( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;

		SetRefViewDisp( ID_BTN_REQ_APPLY , disp );
	}
	
	public void SetBtnRelease( nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;

		SetRefViewDisp( ID_BTN_REQ_RELEASE , disp );
	}
	
	/// <summary>
	/// Puts the row in info mode: it shows the name, time and reward groups, hides the skill group,
	/// shows the body and info buttons, and hides all five request buttons, then applies the
	/// rarity. SetFriendInfoDisp, SetTimeDisp and SetRewardDisp also set these groups' visibility,
	/// so calling them afterwards can override what this method showed.
	/// </summary>
	public void SetBaseInfoPanel( int rare )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_GRP_INFO0 , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		SetRefViewDisp( ID_GRP_INFO1 , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		SetRefViewDisp( ID_GRP_INFO2 , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		SetRefViewDisp( ID_GRP_INFO_SKILL , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		
		SetBtnBody( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		SetBtnInfo( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		SetBtnApply( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnRelease( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnReqApproval( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnReqRefuse( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnReqCancel( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		// If the rarity does not map to an index, the base panel keeps whatever image and
		// visibility it had before.
		SetWepRarity( rare );
	}
	
	/// <summary>
	/// Gives every button of this layout the same event number, unitNo, through the layout's
	/// button-wide setter.
	/// </summary>
	public void SetFriendInfoNo( int unitNo )
	{
		if ( Enable == false ) return;
		UnitLayout.SetButtonEventNoToAll( unitNo );
	}

	/// <summary>
	/// Applies disp to the name group, hides both icons and then re-shows only those that type
	/// selects, so icons left over from an earlier call are cleared. For example, FRI_UNI ends with
	/// both icons visible, and PERSONAL ends with neither. The name text is written in every case.
	/// </summary>
	public void SetFriendInfoDisp( ePanelType type , string name ,
		nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;

		SetRefViewDisp( ID_GRP_INFO0 , disp );
		SetRefViewDisp( ID_REF_INFO0_F_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_REF_INFO0_U_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );

		if ( type == ePanelType.FRIEND || type == ePanelType.FRI_UNI){
			SetRefViewDisp( ID_REF_INFO0_F_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		if ( type == ePanelType.UNION || type == ePanelType.FRI_UNI){
			SetRefViewDisp( ID_REF_INFO0_U_ICON , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}

		UnitLayout.SetTextCtrlTextData( ID_TXT_INFO0_NAME , name );
	}
	
	/// <summary>
	/// Converts a rarity into a panel type through ImageIdPurser. A result of -1 leaves the panel
	/// untouched. Any other result is cast to eBaseType and shown VISIBLE, and an index of 5 or
	/// more reaches SetBaseType's default branch and hides the panel.
	/// </summary>
	public void SetWepRarity( int rare )
	{
		if ( Enable == false ) return;
		int rareidx = ImageIdPurser.Instance.GetRareToIdx( rare );
		if ( rareidx != -1 ){
			SetBaseType( (eBaseType)rareidx , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		}
	}
	
	/// <summary>
	/// Applies disp to the reward group and writes the reward text even when the group is being
	/// hidden.
	/// </summary>
	public void SetRewardDisp( string reward , nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_GRP_INFO2 , disp );
		UnitLayout.SetTextCtrlTextData( ID_TXT_INFO2_REWARD , reward );
	}
	
	/// <summary>
	/// Applies disp to the time group, then writes the header and value texts, which start as
	/// "time" and "00:00:00" in the view table.
	/// </summary>
	public void SetTimeDisp( string title , string time ,
		nsComDisp2DScreen.UnitLayout2.eDISP disp )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_GRP_INFO1 , disp );
		UnitLayout.SetTextCtrlTextData( ID_TXT_INFO1_TIME_HD , title );
		UnitLayout.SetTextCtrlTextData( ID_TXT_INFO1_TIME , time );
	}
	
	/// <summary>
	/// Puts the row in skill mode, the reverse of SetBaseInfoPanel: it hides the three info groups,
	/// shows the skill group and the body button, and hides the info button and all request buttons
	/// before applying the rarity.
	/// </summary>
	public void SetSkillInfoPanel( int rare )
	{
		if ( Enable == false ) return;
		
		SetRefViewDisp( ID_GRP_INFO0 , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		SetRefViewDisp( ID_GRP_INFO1 , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_GRP_INFO2 , nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetRefViewDisp( ID_GRP_INFO_SKILL , nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		
		SetBtnBody( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
		SetBtnInfo( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnApply( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnRelease( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnReqApproval( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnReqRefuse( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetBtnReqCancel( nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		SetWepRarity( rare );
	}
	
	/// <summary>
	/// slotNo is zero-based: 0, 1 and 2 fill the SKILL1, SKILL2 and SKILL3 controls, and any other
	/// value changes nothing. Each case applies disp to the slot group, sets the icon index into
	/// the skill icon list, and writes the level and name. With the defaults, the call
	/// SetSkillInfoDtl(1, INVISIBLE) hides slot 2 and sets its icon to 0, its level to "0" and its
	/// name to "".
	/// </summary>
	public void SetSkillInfoDtl( int slotNo , nsComDisp2DScreen.UnitLayout2.eDISP disp ,
		string name = "" , int level = 0 , int imgNo = 0 )
	{
		if ( Enable == false ) return;
		
		switch( slotNo ){
			case 0	:
				SetRefViewDisp( ID_GRP_INFO_SKILL_SKILL1 ,disp );
				UnitLayout.SetImageCtrlNo( ID_IMG_INFO_SKILL_SKILL1_ICON , imgNo );
				UnitLayout.SetTextCtrlTextData( ID_TXT_INFO_SKILL_SKILL1_LV , level.ToString() );
				UnitLayout.SetTextCtrlTextData( ID_TXT_INFO_SKILL_SKILL1_NAME , name );
				break;
			case 1	:
				SetRefViewDisp( ID_GRP_INFO_SKILL_SKILL2 ,disp );
				UnitLayout.SetImageCtrlNo( ID_IMG_INFO_SKILL_SKILL2_ICON , imgNo );
				UnitLayout.SetTextCtrlTextData( ID_TXT_INFO_SKILL_SKILL2_LV , level.ToString() );
				UnitLayout.SetTextCtrlTextData( ID_TXT_INFO_SKILL_SKILL2_NAME , name );
				break;
			case 2	:
				SetRefViewDisp( ID_GRP_INFO_SKILL_SKILL3 ,disp );
				UnitLayout.SetImageCtrlNo( ID_IMG_INFO_SKILL_SKILL3_ICON , imgNo );
				UnitLayout.SetTextCtrlTextData( ID_TXT_INFO_SKILL_SKILL3_LV , level.ToString() );
				UnitLayout.SetTextCtrlTextData( ID_TXT_INFO_SKILL_SKILL3_NAME , name );
				break;
		}
	}

}
