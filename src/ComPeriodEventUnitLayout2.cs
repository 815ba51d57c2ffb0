/*
 * Drives an event screen layout made of a background banner, an item panel with a count text and
 * an icon, six alternative button groups holding one to six buttons each, and a slot that takes a
 * back-button unit. The constructor hands the base class this class's static layout path, its
 * view-data table and its button id list. Callers then pick a button group with
 * SetButtonGroupDisp, which hides every group, shows the one whose size equals the array length,
 * and sets each button's label image and display state. SetImageBg, SetItemData and SetBackUnit
 * fill the other parts, and each of these instance setters does nothing while Enable is false.
 */
using UnityEngine;
using nsComDisp2DScreen;

public class ComPeriodEventUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Ids follow a fixed pattern: group "grp_button_NN", images "img_button_NN_MM" and buttons
	/// "btn_button_NN_MM", where NN is the number of buttons in the group and MM is the button's
	/// position. Button ids are public so callers can pass them back in, while group and image ids
	/// stay private.
	/// </summary>
	private const string	ID_GRP_BUTTON_01			= "grp_button_01";
	private const string	ID_IMG_BUTTON_01_01			= "img_button_01_01";
	/// <summary>
	/// Each button id and its image id differ only in the three-character prefix. SetButtonImageId
	/// depends on this when it builds the image name, so renaming one side without the other breaks
	/// the label lookup.
	/// </summary>
	public	const string	ID_BTN_BUTTON_01_01			= "btn_button_01_01";
	
	private const string	ID_GRP_BUTTON_02			= "grp_button_02";
	private const string	ID_IMG_BUTTON_02_01			= "img_button_02_01";
	private const string	ID_IMG_BUTTON_02_02			= "img_button_02_02";
	public	const string	ID_BTN_BUTTON_02_01			= "btn_button_02_01";
	public	const string	ID_BTN_BUTTON_02_02			= "btn_button_02_02";
	
	private const string	ID_GRP_BUTTON_03			= "grp_button_03";
	private const string	ID_IMG_BUTTON_03_01			= "img_button_03_01";
	private const string	ID_IMG_BUTTON_03_02			= "img_button_03_02";
	private const string	ID_IMG_BUTTON_03_03			= "img_button_03_03";
	public	const string	ID_BTN_BUTTON_03_01			= "btn_button_03_01";
	public	const string	ID_BTN_BUTTON_03_02			= "btn_button_03_02";
	public	const string	ID_BTN_BUTTON_03_03			= "btn_button_03_03";
	
	private const string	ID_GRP_BUTTON_04			= "grp_button_04";
	private const string	ID_IMG_BUTTON_04_01			= "img_button_04_01";
	private const string	ID_IMG_BUTTON_04_02			= "img_button_04_02";
	private const string	ID_IMG_BUTTON_04_03			= "img_button_04_03";
	private const string	ID_IMG_BUTTON_04_04			= "img_button_04_04";
	public	const string	ID_BTN_BUTTON_04_01			= "btn_button_04_01";
	public	const string	ID_BTN_BUTTON_04_02			= "btn_button_04_02";
	public	const string	ID_BTN_BUTTON_04_03			= "btn_button_04_03";
	public	const string	ID_BTN_BUTTON_04_04			= "btn_button_04_04";
	
	private const string	ID_GRP_BUTTON_05			= "grp_button_05";
	private const string	ID_IMG_BUTTON_05_01			= "img_button_05_01";
	private const string	ID_IMG_BUTTON_05_02			= "img_button_05_02";
	private const string	ID_IMG_BUTTON_05_03			= "img_button_05_03";
	private const string	ID_IMG_BUTTON_05_04			= "img_button_05_04";
	private const string	ID_IMG_BUTTON_05_05			= "img_button_05_05";
	public	const string	ID_BTN_BUTTON_05_01			= "btn_button_05_01";
	public	const string	ID_BTN_BUTTON_05_02			= "btn_button_05_02";
	public	const string	ID_BTN_BUTTON_05_03			= "btn_button_05_03";
	public	const string	ID_BTN_BUTTON_05_04			= "btn_button_05_04";
	public	const string	ID_BTN_BUTTON_05_05			= "btn_button_05_05";
	
	private const string	ID_GRP_BUTTON_06			= "grp_button_06";
	private const string	ID_IMG_BUTTON_06_01			= "img_button_06_01";
	private const string	ID_IMG_BUTTON_06_02			= "img_button_06_02";
	private const string	ID_IMG_BUTTON_06_03			= "img_button_06_03";
	private const string	ID_IMG_BUTTON_06_04			= "img_button_06_04";
	private const string	ID_IMG_BUTTON_06_05			= "img_button_06_05";
	private const string	ID_IMG_BUTTON_06_06			= "img_button_06_06";
	public	const string	ID_BTN_BUTTON_06_01			= "btn_button_06_01";
	public	const string	ID_BTN_BUTTON_06_02			= "btn_button_06_02";
	public	const string	ID_BTN_BUTTON_06_03			= "btn_button_06_03";
	public	const string	ID_BTN_BUTTON_06_04			= "btn_button_06_04";
	public	const string	ID_BTN_BUTTON_06_05			= "btn_button_06_05";
	public	const string	ID_BTN_BUTTON_06_06			= "btn_button_06_06";
	
	/// <summary>
	/// These ids name the item panel group, its count text, its icon and the banner background. The
	/// view table binds each of them to a node path.
	/// </summary>
	private const string	ID_GRP_ITEM					= "grp_item";
	private const string	ID_TXT_ITEM_DESC			= "txt_item_desc";
	private const string	ID_IMG_ITEM_ICON			= "img_item_icon";
	private const string	ID_IMG_BANNER_BG			= "img_banner_bg";
	/// <summary>
	/// Prefix for building a group id from a button count. SetButtonGroupDisp appends the count as
	/// two digits, so 4 gives "grp_button_04". The result has to match one of the six group
	/// constants for any buttons to be set up.
	/// </summary>
	private const string	ID_GRP_BUTTON				= "grp_button_";
	
	/// <summary>
	/// Holds all 21 button ids (1+2+3+4+5+6), group by group, and is handed to the base class as
	/// ButtonIdList in the constructor.
	/// </summary>
	static string[]	BTN_ID_LIST					= { ID_BTN_BUTTON_01_01,
													ID_BTN_BUTTON_02_01, ID_BTN_BUTTON_02_02,
													ID_BTN_BUTTON_03_01, ID_BTN_BUTTON_03_02, ID_BTN_BUTTON_03_03,
													ID_BTN_BUTTON_04_01, ID_BTN_BUTTON_04_02, ID_BTN_BUTTON_04_03, ID_BTN_BUTTON_04_04,
													ID_BTN_BUTTON_05_01, ID_BTN_BUTTON_05_02, ID_BTN_BUTTON_05_03, ID_BTN_BUTTON_05_04, ID_BTN_BUTTON_05_05,
													ID_BTN_BUTTON_06_01, ID_BTN_BUTTON_06_02, ID_BTN_BUTTON_06_03, ID_BTN_BUTTON_06_04, ID_BTN_BUTTON_06_05, ID_BTN_BUTTON_06_06 };
	
	/// <summary>
	/// Label image names for the button text images, 19 entries in all. That is one entry for each
	/// eButtonTextId member before NUM. SetButtonImageId passes the enum's integer value as the
	/// image control number, so the order here and the enum order are meant to be kept in step.
	/// </summary>
	static string[]	UV_LIST_BUTTON				= { "btn_tx_event_01", "btn_tx_event_02", "btn_tx_event_03",
													"btn_tx_event_04", "btn_tx_event_05", "btn_tx_event_06",
													"btn_tx_event_07", "btn_tx_event_08", "btn_tx_event_09",
													"btn_tx_event_10", "btn_tx_event_11", "btn_tx_event_12",
													"btn_tx_event_13", "btn_tx_event_14", "btn_tx_event_15",
													"btn_tx_event_16", "btn_tx_event_17", "btn_tx_event_18",
													"btn_tx_event_19" };
	
	/// <summary>
	/// Layout asset path plus four texture/UV-list pairs. The constructor uses it, and
	/// SetDataReferenceItem passes the same instance, so both go through one set of assets.
	/// </summary>
	static UnitLayoutPath UNIT_FILE_INFO = new UnitLayoutPath("Layout/layout/event/event_layout",
																	new TexUVPath("Layout/tex/event_pack", "Layout/tex/event_pack_uvlist"),
																	new TexUVPath("Layout/tex/win_alart_pack", "Layout/tex/win_alart_pack_uvlist"),
																	new TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
																	new TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist"));
	
	/// <summary>
	/// Binds each layout node path to an id and a starting display state. All six button groups and
	/// the item group start INVISIBLE, so nothing in them shows until SetButtonGroupDisp or
	/// SetItemData switches them on. Each button has an image under "btn_tx_event" and a touch
	/// target under "btn", both below the same parent node. The back slot is registered under the
	/// literal "ID_ATP_BACK_UNIT", which SetBackUnit must repeat exactly.
	/// </summary>
	readonly static UnitLayout2ViewData[]	VIEW_CTRL_LIST = {
		/* 背景 */           
          new UnitLayout2ImageViewData(   	new string[] { "bg_event_dummy" }, 											ID_IMG_BANNER_BG,            		UnitLayout2.eDISP.VISIBLE,		new string[] { "bg_event_dummy" }, 	0),
          new UnitLayout2RefViewData(   	new string[] { "set_event_item" }, 										ID_GRP_ITEM,              			UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2TextViewData(   	new string[] { "set_event_item", "tx_event_item_count" },					ID_TXT_ITEM_DESC,              		UnitLayout2.eDISP.VISIBLE,		"0/0",false),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_item", "dummy_event_item" }, 		ID_IMG_ITEM_ICON,              		UnitLayout2.eDISP.VISIBLE,		ImageIdPurser.Instance.ItemImgList, 	0),
		/* ボタン6つ */
          new UnitLayout2RefViewData(  		new string[] { "set_event_btn_6" }, 														ID_GRP_BUTTON_06,            	UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2ImageViewData(  	new string[] { "set_event_btn_6", "btn_event_6_6", "btn_tx_event" }, 		ID_IMG_BUTTON_06_06,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_6", "btn_event_6_6", "btn" }, 						ID_BTN_BUTTON_06_06,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_6", "btn_event_6_5", "btn_tx_event" }, 		ID_IMG_BUTTON_06_05,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_6", "btn_event_6_5", "btn" }, 						ID_BTN_BUTTON_06_05,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_6", "btn_event_6_4", "btn_tx_event" }, 		ID_IMG_BUTTON_06_04,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_6", "btn_event_6_4", "btn" }, 						ID_BTN_BUTTON_06_04,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_6", "btn_event_6_3", "btn_tx_event" }, 		ID_IMG_BUTTON_06_03,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(  	new string[] { "set_event_btn_6", "btn_event_6_3", "btn" }, 						ID_BTN_BUTTON_06_03,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_6", "btn_event_6_2", "btn_tx_event" }, 		ID_IMG_BUTTON_06_02,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(  	new string[] { "set_event_btn_6", "btn_event_6_2", "btn" }, 						ID_BTN_BUTTON_06_02,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_6", "btn_event_6_1", "btn_tx_event" }, 		ID_IMG_BUTTON_06_01,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_6", "btn_event_6_1", "btn" }, 						ID_BTN_BUTTON_06_01,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
		/* ボタン5つ */
          new UnitLayout2RefViewData(  		new string[] { "set_event_btn_5" }, 														ID_GRP_BUTTON_05,            	UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2ImageViewData(  	new string[] { "set_event_btn_5", "btn_event_5_5", "btn_tx_event" }, 		ID_IMG_BUTTON_05_05,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_5", "btn_event_5_5", "btn" }, 						ID_BTN_BUTTON_05_05,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_5", "btn_event_5_4", "btn_tx_event" }, 		ID_IMG_BUTTON_05_04,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_5", "btn_event_5_4", "btn" }, 						ID_BTN_BUTTON_05_04,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_5", "btn_event_5_3", "btn_tx_event" }, 		ID_IMG_BUTTON_05_03,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_5", "btn_event_5_3", "btn" }, 						ID_BTN_BUTTON_05_03,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_5", "btn_event_5_2", "btn_tx_event" }, 		ID_IMG_BUTTON_05_02,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_5", "btn_event_5_2", "btn" }, 						ID_BTN_BUTTON_05_02,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_5", "btn_event_5_1", "btn_tx_event" }, 		ID_IMG_BUTTON_05_01,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_5", "btn_event_5_1", "btn" }, 						ID_BTN_BUTTON_05_01,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
		/* ボタン4つ */
          new UnitLayout2RefViewData(  		new string[] { "set_event_btn_4" }, 														ID_GRP_BUTTON_04,            	UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2ImageViewData(  	new string[] { "set_event_btn_4", "btn_event_4_4", "btn_tx_event" }, 		ID_IMG_BUTTON_04_04,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_4", "btn_event_4_4", "btn" }, 						ID_BTN_BUTTON_04_04,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_4", "btn_event_4_3", "btn_tx_event" }, 		ID_IMG_BUTTON_04_03,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_4", "btn_event_4_3", "btn" }, 						ID_BTN_BUTTON_04_03,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_4", "btn_event_4_2", "btn_tx_event" }, 		ID_IMG_BUTTON_04_02,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_4", "btn_event_4_2", "btn" }, 						ID_BTN_BUTTON_04_02,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_4", "btn_event_4_1", "btn_tx_event" }, 		ID_IMG_BUTTON_04_01,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_4", "btn_event_4_1", "btn" }, 						ID_BTN_BUTTON_04_01,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
		/* ボタン3つ */
          new UnitLayout2RefViewData(  		new string[] { "set_event_btn_3" }, 														ID_GRP_BUTTON_03,            	UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_3", "btn_event_3_3", "btn_tx_event" }, 		ID_IMG_BUTTON_03_03,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_3", "btn_event_3_3", "btn" }, 						ID_BTN_BUTTON_03_03,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_3", "btn_event_3_2", "btn_tx_event" }, 		ID_IMG_BUTTON_03_02,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_3", "btn_event_3_2", "btn" }, 						ID_BTN_BUTTON_03_02,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_3", "btn_event_3_1", "btn_tx_event" }, 		ID_IMG_BUTTON_03_01,        UnitLayout2.eDISP.VISIBLE,		UV_LIST_BUTTON, 	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_3", "btn_event_3_1", "btn" }, 						ID_BTN_BUTTON_03_01,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
		/* ボタン2つ */
		   new UnitLayout2RefViewData(  	new string[] { "set_event_btn_2" },														ID_GRP_BUTTON_02,            	UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_2", "btn_event_2_2","btn_tx_event" }, 		ID_IMG_BUTTON_02_02,            UnitLayout2.eDISP.VISIBLE, 		UV_LIST_BUTTON,0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_2", "btn_event_2_2", "btn" }, 						ID_BTN_BUTTON_02_02,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_2", "btn_event_2_1","btn_tx_event" }, 		ID_IMG_BUTTON_02_01,            UnitLayout2.eDISP.VISIBLE, 		UV_LIST_BUTTON,0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_2", "btn_event_2_1", "btn" }, 						ID_BTN_BUTTON_02_01,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
		/* ボタン1つ */
		   new UnitLayout2RefViewData(  	new string[] { "set_event_btn_1" },														ID_GRP_BUTTON_01,            	UnitLayout2.eDISP.INVISIBLE),
          new UnitLayout2ImageViewData(   	new string[] { "set_event_btn_1", "btn_event_1_1", "btn_tx_event" }, 	ID_IMG_BUTTON_01_01,        UnitLayout2.eDISP.VISIBLE, 		UV_LIST_BUTTON,	0),
          new UnitLayout2ButtonViewData(   	new string[] { "set_event_btn_1", "btn_event_1_1", "btn" }, 						ID_BTN_BUTTON_01_01,            UnitLayout2.eDISP.VISIBLE, 		ViewBase2.eTouchState.TOUCH_UP, 	UnitLayout2Define.ePresetSE.NORMAL, false, true),
		/* 共通戻るボタン差し込み */
		   new UnitLayout2RefViewData( 		new string[] { "common_hd_bt_back" }, 														"ID_ATP_BACK_UNIT",        UnitLayout2.eDISP.VISIBLE),
	};
	
	/// <summary>
	/// Selects a button's label image. Only its integer value is used, as the control number in
	/// SetButtonImageId, so STORY is 0 and ACHIEVE is 18. NUM equals 19, the length of
	/// UV_LIST_BUTTON, and inserting or reordering members shifts every label that follows.
	/// </summary>
	public enum eButtonTextId
	{
		STORY,			//ストーリー
		QUEST_STORY,	//ストーリー選択
		HOME,			//ホーム
		DEVELOP,		//開発
		CORPS,			//部隊編成
		ENHANCE,		//強化
		SHOP,
		GACHA,
		CHARA_LIST,
		TITLE,			//タイトル
		ARENA,
		EXPEDITION,		//遠征
		QUEST_CHARA,
		QUEST_EVENT,
		QUEST_CORPS,
		BAR,			//酒場
		INN,			//宿舎
		TRADE,
		ACHIEVE,		//実績


		NUM
	};
	
	/// <summary>
	/// The base constructor runs first with the load flag and the optional screen. After that, the
	/// three static tables are installed as this unit's path, view definitions and button ids.
	/// </summary>
	public ComPeriodEventUnitLayout2(bool assetLoadFg, Disp2DScreen2 screen = null) : base(assetLoadFg,screen)
	{
		UnitFilePath			= UNIT_FILE_INFO;
		UnitViewDataList		= VIEW_CTRL_LIST;
		ButtonIdList			= BTN_ID_LIST;
	}
	
	/// <summary>
	/// Static and free of the Enable check, because it needs no instance. It forwards to the base
	/// helper together with this class's UNIT_FILE_INFO, so the reference item is tied to the same
	/// layout and texture packs.
	/// </summary>
	static public void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}
	
	/// <summary>
	/// Returns true only when the unit is enabled, the given unit is non-null and the
	/// "ID_ATP_BACK_UNIT" slot resolves to an AbsoluteView2. In that case the other unit's layout
	/// root is attached under the slot. Every other case returns false and attaches nothing.
	/// </summary>
	public bool SetBackUnit(ComBaseUnitLayout2 unit)
	{
		if(Enable && unit != null)
		{
			// The "as" cast yields null when the slot is missing or is a different view type. That
			// null leads to the false return below rather than to an exception.
			AbsoluteView2 RefView = UnitLayout.GetRefView("ID_ATP_BACK_UNIT", true) as AbsoluteView2;
			
			if(RefView != null)
			{
				RefView.AddView(unit.UnitLayout.Layout.Root, true, false);
				return true;
			}
		}
		return false;
	}
		
	/// <summary>
	/// Only the 21 button ids in the switch take effect. Any other string, including null, matches
	/// no case and leaves the layout untouched. The enum's integer value is passed straight through
	/// as the image control number.
	/// </summary>
	public void SetButtonImageId(string buttonId, eButtonTextId imageId)
	{
		if(Enable)
		{
			string		imageCtrlName = string.Empty;
			
			switch (buttonId)
			{
			  case ID_BTN_BUTTON_01_01:
			  case ID_BTN_BUTTON_02_01:
			  case ID_BTN_BUTTON_02_02:
			  case ID_BTN_BUTTON_03_01:
			  case ID_BTN_BUTTON_03_02:
			  case ID_BTN_BUTTON_03_03:
			  case ID_BTN_BUTTON_04_01:
			  case ID_BTN_BUTTON_04_02:
			  case ID_BTN_BUTTON_04_03:
			  case ID_BTN_BUTTON_04_04:
			  case ID_BTN_BUTTON_05_01:
			  case ID_BTN_BUTTON_05_02:
			  case ID_BTN_BUTTON_05_03:
			  case ID_BTN_BUTTON_05_04:
			  case ID_BTN_BUTTON_05_05:
			  case ID_BTN_BUTTON_06_01:
			  case ID_BTN_BUTTON_06_02:
			  case ID_BTN_BUTTON_06_03:
			  case ID_BTN_BUTTON_06_04:
			  case ID_BTN_BUTTON_06_05:
			  case ID_BTN_BUTTON_06_06:
					// Removes the "btn" prefix and puts "img" in its place. For example,
					// "btn_button_03_02".Substring(3) is "_button_03_02", which becomes
					// "img_button_03_02", the image id that sits beside that button in
					// VIEW_CTRL_LIST.
					imageCtrlName = "img" + buttonId.Substring(3);
					UnitLayout.SetImageCtrlNo(imageCtrlName, (int)imageId);
					break;
			}
		}
	}
	
	/// <summary>
	/// A null uvData is ignored. Otherwise the banner view gets the texture and is then made
	/// visible. A view that is not an ImageView2 fails the cast and is skipped.
	/// </summary>
	public void SetImageBg(UvData_And_Texture uvData)
	{
		if(Enable && uvData != null)
		{
			ImageView2 RefView = GetRefView(ID_IMG_BANNER_BG) as ImageView2;
			
			if(RefView != null)
			{
				RefView.SetTexture(uvData, true);
				// Runs after the texture is applied, so the banner is shown with the new image
				// rather than the previous one.
				RefView.SetDisp(true);
			}
		}
	}
	
	/// <summary>
	/// The text and the icon number are always written, even when disp hides the group. Calling
	/// again with VISIBLE therefore shows the last values set. The whole item group starts
	/// INVISIBLE in VIEW_CTRL_LIST.
	/// </summary>
	public void SetItemData(string desc, int imageId, UnitLayout2.eDISP disp)
	{
		if(Enable)
		{
			UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_DESC, desc);
			UnitLayout.SetImageCtrlNo(ID_IMG_ITEM_ICON, imageId);
			SetRefViewDisp(ID_GRP_ITEM, disp);
		}
	}
	
	/// <summary>
	/// The length of buttonTextIdList chooses the group, so passing three ids shows
	/// "grp_button_03". Element i sets the label of button i+1, and dispList[i] sets that button's
	/// display state. dispList must hold at least as many entries as buttonTextIdList, or indexing
	/// it throws.
	/// </summary>
	public void SetButtonGroupDisp(eButtonTextId[] buttonTextIdList, UnitLayout2.eDISP[] dispList)
	{
		if(Enable)
		{
			// Hides all six groups first, so a group left showing by an earlier call with a
			// different count does not stay on screen.
			SetRefViewDisp(ID_GRP_BUTTON_01, UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_GRP_BUTTON_02, UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_GRP_BUTTON_03, UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_GRP_BUTTON_04, UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_GRP_BUTTON_05, UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_GRP_BUTTON_06, UnitLayout2.eDISP.INVISIBLE);
			
			// A null list leaves every group hidden, which clears the buttons entirely.
			if(buttonTextIdList != null)
			{
				int num = buttonTextIdList.Length;
				
				// The "D2" format pads to two digits, so a count of 5 gives "05". Counts outside 1
				// to 6, such as 0 ("grp_button_00") or 7 ("grp_button_07"), match no group
				// constant and no case below, so no button is set up.
				string Id = ID_GRP_BUTTON + num.ToString("D2");
				SetRefViewDisp(Id, UnitLayout2.eDISP.VISIBLE);

				// Each case walks its own fixed number of buttons. The case is chosen from the
				// array's own length, so buttonTextIdList is never indexed past its end.
				switch (Id)
				{
				  case ID_GRP_BUTTON_01:
					// SetButtonImageId checks Enable again, which always holds here because this
					// block runs only when Enable is true.
					SetButtonImageId(ID_BTN_BUTTON_01_01,  buttonTextIdList[0]);
					// SetButtonDisp comes from the base class and is given the button id. The
					// image id is used only for the label.
					SetButtonDisp(ID_BTN_BUTTON_01_01,  dispList[0]);
					break;
				  // In every case, labels are set first and display states second, with position
				  // MM taking array index MM-1.
				  case ID_GRP_BUTTON_02:
					SetButtonImageId(ID_BTN_BUTTON_02_01,  buttonTextIdList[0]);
					SetButtonImageId(ID_BTN_BUTTON_02_02,  buttonTextIdList[1]);
					SetButtonDisp(ID_BTN_BUTTON_02_01,  dispList[0]);
					SetButtonDisp(ID_BTN_BUTTON_02_02,  dispList[1]);
					break;
				  case ID_GRP_BUTTON_03:
					SetButtonImageId(ID_BTN_BUTTON_03_01,  buttonTextIdList[0]);
					SetButtonImageId(ID_BTN_BUTTON_03_02,  buttonTextIdList[1]);
					SetButtonImageId(ID_BTN_BUTTON_03_03,  buttonTextIdList[2]);
					SetButtonDisp(ID_BTN_BUTTON_03_01,  dispList[0]);
					SetButtonDisp(ID_BTN_BUTTON_03_02,  dispList[1]);
					SetButtonDisp(ID_BTN_BUTTON_03_03,  dispList[2]);
					break;
				  case ID_GRP_BUTTON_04:
					SetButtonImageId(ID_BTN_BUTTON_04_01,  buttonTextIdList[0]);
					SetButtonImageId(ID_BTN_BUTTON_04_02,  buttonTextIdList[1]);
					SetButtonImageId(ID_BTN_BUTTON_04_03,  buttonTextIdList[2]);
					SetButtonImageId(ID_BTN_BUTTON_04_04,  buttonTextIdList[3]);
					SetButtonDisp(ID_BTN_BUTTON_04_01,  dispList[0]);
					SetButtonDisp(ID_BTN_BUTTON_04_02,  dispList[1]);
					SetButtonDisp(ID_BTN_BUTTON_04_03,  dispList[2]);
					SetButtonDisp(ID_BTN_BUTTON_04_04,  dispList[3]);
					break;
				  case ID_GRP_BUTTON_05:
					SetButtonImageId(ID_BTN_BUTTON_05_01,  buttonTextIdList[0]);
					SetButtonImageId(ID_BTN_BUTTON_05_02,  buttonTextIdList[1]);
					SetButtonImageId(ID_BTN_BUTTON_05_03,  buttonTextIdList[2]);
					SetButtonImageId(ID_BTN_BUTTON_05_04,  buttonTextIdList[3]);
					SetButtonImageId(ID_BTN_BUTTON_05_05,  buttonTextIdList[4]);
					SetButtonDisp(ID_BTN_BUTTON_05_01,  dispList[0]);
					SetButtonDisp(ID_BTN_BUTTON_05_02,  dispList[1]);
					SetButtonDisp(ID_BTN_BUTTON_05_03,  dispList[2]);
					SetButtonDisp(ID_BTN_BUTTON_05_04,  dispList[3]);
					SetButtonDisp(ID_BTN_BUTTON_05_05,  dispList[4]);
					break;
				  // This is the largest group, and it uses indexes 0 to 5 of both arrays.
				  case ID_GRP_BUTTON_06:
					SetButtonImageId(ID_BTN_BUTTON_06_01,  buttonTextIdList[0]);
					SetButtonImageId(ID_BTN_BUTTON_06_02,  buttonTextIdList[1]);
					SetButtonImageId(ID_BTN_BUTTON_06_03,  buttonTextIdList[2]);
					SetButtonImageId(ID_BTN_BUTTON_06_04,  buttonTextIdList[3]);
					SetButtonImageId(ID_BTN_BUTTON_06_05,  buttonTextIdList[4]);
					SetButtonImageId(ID_BTN_BUTTON_06_06,  buttonTextIdList[5]);
					SetButtonDisp(ID_BTN_BUTTON_06_01,  dispList[0]);
					SetButtonDisp(ID_BTN_BUTTON_06_02,  dispList[1]);
					SetButtonDisp(ID_BTN_BUTTON_06_03,  dispList[2]);
					SetButtonDisp(ID_BTN_BUTTON_06_04,  dispList[3]);
					SetButtonDisp(ID_BTN_BUTTON_06_05,  dispList[4]);
					SetButtonDisp(ID_BTN_BUTTON_06_06,  dispList[5]);
					break;
				}
			}
		}
	}	
}
