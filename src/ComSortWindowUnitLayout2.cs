/// <summary>
/// Builds and drives a sort window on a 2D layout. The window has ten sort rows, each with up, down
/// and change buttons and a caption, plus a kind filter panel with six kind buttons and its own
/// caption, and a close node. Static tables bind every string ID to a node path in the sort layout
/// file and give each control its starting display state, and the constructor hands those tables to
/// the base class. Callers fill a row with SetSortItem, which sets the caption, picks and
/// highlights the buttons through SetSortItemDisp, and stores callback IDs in the buttons' touch
/// data. SetSortAllItemClear hides all rows and the filter panel, and the two
/// SetKindFillterButtonDisp overloads set kind buttons either one kind at a time or from a bit
/// mask. The instance setters other than the bit-mask overload do nothing while Enable is false.
/// </summary>
public class ComSortWindowUnitLayout2 : ComBaseUnitLayout2 {
	/// <summary>
	/// Number of sort rows. The row methods take a zero-based itemNo in 0..9 and add one to get the
	/// 1-based ID suffix, so itemNo 0 addresses the item1 controls and itemNo 9 the item10
	/// controls. Any other itemNo is ignored. Raising this count also needs matching ID constants
	/// and VIEW_CTRL_LIST entries, because the IDs are rebuilt from strings at runtime.
	/// </summary>
	public const int ITEM_MAX = 10;
	/// <summary>
	/// Every row follows one pattern: grp_itemN for the row, grp_itemN_down/up/change for the
	/// button groups, btn_itemN_down/up/change for the buttons and txt_itemN for the caption. The
	/// row setters rebuild these strings from ID_ITEM and the row number instead of reading the
	/// constants, so a rename here must keep exactly this spelling or the setters will address IDs
	/// that no entry declares.
	/// </summary>
	public const string ID_GRP_ITEM10 = "grp_item10";
	public const string ID_GRP_ITEM10_DOWN = "grp_item10_down";
	public const string ID_BTN_ITEM10_DOWN = "btn_item10_down";
	public const string ID_GRP_ITEM10_UP = "grp_item10_up";
	public const string ID_BTN_ITEM10_UP = "btn_item10_up";
	public const string ID_GRP_ITEM10_CHANGE = "grp_item10_change";
	public const string ID_BTN_ITEM10_CHANGE = "btn_item10_change";
	public const string ID_TXT_ITEM10 = "txt_item10";
	public const string ID_GRP_ITEM9 = "grp_item9";
	public const string ID_GRP_ITEM9_DOWN = "grp_item9_down";
	public const string ID_BTN_ITEM9_DOWN = "btn_item9_down";
	public const string ID_GRP_ITEM9_UP = "grp_item9_up";
	public const string ID_BTN_ITEM9_UP = "btn_item9_up";
	public const string ID_GRP_ITEM9_CHANGE = "grp_item9_change";
	public const string ID_BTN_ITEM9_CHANGE = "btn_item9_change";
	public const string ID_TXT_ITEM9 = "txt_item9";
	public const string ID_GRP_ITEM8 = "grp_item8";
	public const string ID_GRP_ITEM8_DOWN = "grp_item8_down";
	public const string ID_BTN_ITEM8_DOWN = "btn_item8_down";
	public const string ID_GRP_ITEM8_UP = "grp_item8_up";
	public const string ID_BTN_ITEM8_UP = "btn_item8_up";
	public const string ID_GRP_ITEM8_CHANGE = "grp_item8_change";
	public const string ID_BTN_ITEM8_CHANGE = "btn_item8_change";
	public const string ID_TXT_ITEM8 = "txt_item8";
	public const string ID_GRP_ITEM7 = "grp_item7";
	public const string ID_GRP_ITEM7_DOWN = "grp_item7_down";
	public const string ID_BTN_ITEM7_DOWN = "btn_item7_down";
	public const string ID_GRP_ITEM7_UP = "grp_item7_up";
	public const string ID_BTN_ITEM7_UP = "btn_item7_up";
	public const string ID_GRP_ITEM7_CHANGE = "grp_item7_change";
	public const string ID_BTN_ITEM7_CHANGE = "btn_item7_change";
	public const string ID_TXT_ITEM7 = "txt_item7";
	public const string ID_GRP_ITEM6 = "grp_item6";
	public const string ID_GRP_ITEM6_DOWN = "grp_item6_down";
	public const string ID_BTN_ITEM6_DOWN = "btn_item6_down";
	public const string ID_GRP_ITEM6_UP = "grp_item6_up";
	public const string ID_BTN_ITEM6_UP = "btn_item6_up";
	public const string ID_GRP_ITEM6_CHANGE = "grp_item6_change";
	public const string ID_BTN_ITEM6_CHANGE = "btn_item6_change";
	public const string ID_TXT_ITEM6 = "txt_item6";
	public const string ID_GRP_ITEM5 = "grp_item5";
	public const string ID_GRP_ITEM5_DOWN = "grp_item5_down";
	public const string ID_BTN_ITEM5_DOWN = "btn_item5_down";
	public const string ID_GRP_ITEM5_UP = "grp_item5_up";
	public const string ID_BTN_ITEM5_UP = "btn_item5_up";
	public const string ID_GRP_ITEM5_CHANGE = "grp_item5_change";
	public const string ID_BTN_ITEM5_CHANGE = "btn_item5_change";
	public const string ID_TXT_ITEM5 = "txt_item5";
	public const string ID_GRP_ITEM4 = "grp_item4";
	public const string ID_GRP_ITEM4_DOWN = "grp_item4_down";
	public const string ID_BTN_ITEM4_DOWN = "btn_item4_down";
	public const string ID_GRP_ITEM4_UP = "grp_item4_up";
	public const string ID_BTN_ITEM4_UP = "btn_item4_up";
	public const string ID_GRP_ITEM4_CHANGE = "grp_item4_change";
	public const string ID_BTN_ITEM4_CHANGE = "btn_item4_change";
	public const string ID_TXT_ITEM4 = "txt_item4";
	public const string ID_GRP_ITEM3 = "grp_item3";
	public const string ID_GRP_ITEM3_DOWN = "grp_item3_down";
	public const string ID_BTN_ITEM3_DOWN = "btn_item3_down";
	public const string ID_GRP_ITEM3_UP = "grp_item3_up";
	public const string ID_BTN_ITEM3_UP = "btn_item3_up";
	public const string ID_GRP_ITEM3_CHANGE = "grp_item3_change";
	public const string ID_BTN_ITEM3_CHANGE = "btn_item3_change";
	public const string ID_TXT_ITEM3 = "txt_item3";
	public const string ID_GRP_ITEM2 = "grp_item2";
	public const string ID_GRP_ITEM2_DOWN = "grp_item2_down";
	public const string ID_BTN_ITEM2_DOWN = "btn_item2_down";
	public const string ID_GRP_ITEM2_UP = "grp_item2_up";
	public const string ID_BTN_ITEM2_UP = "btn_item2_up";
	public const string ID_GRP_ITEM2_CHANGE = "grp_item2_change";
	public const string ID_BTN_ITEM2_CHANGE = "btn_item2_change";
	public const string ID_TXT_ITEM2 = "txt_item2";
	/// <summary>
	/// Row 1 is the row that itemNo 0 addresses, and VIEW_CTRL_LIST binds it to the sort_01 node.
	/// </summary>
	public const string ID_GRP_ITEM1 = "grp_item1";
	public const string ID_GRP_ITEM1_DOWN = "grp_item1_down";
	public const string ID_BTN_ITEM1_DOWN = "btn_item1_down";
	public const string ID_GRP_ITEM1_UP = "grp_item1_up";
	public const string ID_BTN_ITEM1_UP = "btn_item1_up";
	public const string ID_GRP_ITEM1_CHANGE = "grp_item1_change";
	public const string ID_BTN_ITEM1_CHANGE = "btn_item1_change";
	public const string ID_TXT_ITEM1 = "txt_item1";

	/// <summary>
	/// Each kind in the filter panel has a group ID and a button ID, and the kind setters switch
	/// the button IDs. The GSWORD constants hold bsword strings and are bound to the btn_sort_s_axe
	/// node, and the HAMMER ones to btn_sort_s_sword2. The node a kind actually drives is therefore
	/// fixed by VIEW_CTRL_LIST, not by the constant's name.
	/// </summary>
	public const string ID_GRP_KIND = "grp_kind";
	public const string ID_GRP_KIND_HAMMER = "grp_kind_hammer";
	public const string ID_BTN_KIND_HAMMER = "btn_kind_hammer";
	public const string ID_GRP_KIND_BOW = "grp_kind_bow";
	public const string ID_BTN_KIND_BOW = "btn_kind_bow";
	public const string ID_GRP_KIND_SHELD = "grp_kind_sheld";
	public const string ID_BTN_KIND_SHELD = "btn_kind_sheld";
	public const string ID_GRP_KIND_SWORD = "grp_kind_sword";
	public const string ID_BTN_KIND_SWORD = "btn_kind_sword";
	public const string ID_GRP_KIND_GSWORD = "grp_kind_bsword";
	public const string ID_BTN_KIND_GSWORD = "btn_kind_bsword";
	public const string ID_GRP_KIND_ITEM = "grp_kind_item";
	public const string ID_BTN_KIND_ITEM = "btn_kind_item";
	public const string ID_TXT_KIND = "txt_kind";

	/// <summary>
	/// Bound to the top-level node common_hd_bt_close_s. No method in this class changes its
	/// display, so here it keeps its VISIBLE starting state.
	/// </summary>
	public const string ID_ATP_CLOSE = "atp_close";

	/// <summary>
	/// Empty, and assigned to ButtonIdList by the constructor. Every button of this window is
	/// declared as a UnitLayout2ButtonViewData entry in VIEW_CTRL_LIST.
	/// </summary>
	private static string[] BTN_ID_LIST = new string[] {
	};

	/// <summary>
	/// Holds the layout file path plus two texture pack and UV list pairs, one for the sort
	/// textures and one for the common unit textures. Both the constructor and the static
	/// SetDataReferenceItem use this one object, so instances and reference data name the same
	/// files.
	/// </summary>
	private static	nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
		"Layout/layout/sort/sort_layout",
		new nsComDisp2DScreen.TexUVPath[] {
			new nsComDisp2DScreen.TexUVPath("Layout/tex/sort_tex_pack", "Layout/tex/sort_tex_pack_uvlist"),
			new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist")
		}
	);

	/// <summary>
	/// The window uses no animation files. The constructor still assigns this empty array to
	/// AnimeFilePathList.
	/// </summary>
	private static ComBaseUnitLayout2.AnimeLayoutPath[] ANIME_FILE_INFO_LIST = new ComBaseUnitLayout2.AnimeLayoutPath[]{
	};


	// レイアウト用コントロール情報.
	public enum eKindId : int {
		/// <summary>
		/// GSWORD through ITEM have the values 0 to 5. These are the same bit positions the
		/// bit-mask SetKindFillterButtonDisp overload tests, so bit (1 &lt;&lt; (int)kind) and the
		/// enum overload drive the same button for each of these six kinds. Reordering these
		/// members would make the enum and the mask bits disagree.
		/// </summary>
		GSWORD,
		SWORD,
		SHELD,
		BOW,
		HAMMER,
		ITEM,
		/// <summary>
		/// The switch in the enum overload has no case for TERM, so passing it changes nothing.
		/// </summary>
		TERM,
		/// <summary>
		/// Makes the enum overload switch all six kind buttons to the same state at once.
		/// </summary>
		ALL,
		/// <summary>
		/// Has the value 8, the number of members listed before it, TERM and ALL included. Like
		/// TERM, it has no case in the switch.
		/// </summary>
		NUM,
	};
    /// <summary>
    /// The row methods join this prefix with the 1-based row number and a grp_, btn_ or txt_
    /// prefix. For example, itemNo 2 gives item3, which yields grp_item3, btn_item3_up,
    /// btn_item3_down, btn_item3_change and txt_item3.
    /// </summary>
    private const string ID_ITEM = "item";

	/// <summary>
	/// Each entry binds an ID to a node path, from the outer group node down to the child, and
	/// gives its starting display. Button entries also react on TOUCH_UP and play the CHANGE preset
	/// sound. Rows are listed from sort_10 down to sort_01, and each caption entry points at the
	/// tx_sort_name node under its group. All rows start VISIBLE, but sort_kind starts INVISIBLE,
	/// so the filter panel stays hidden until a caller sets ID_GRP_KIND visible, as
	/// SetKindFillterDisp can.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = new nsComDisp2DScreen.UnitLayout2ViewData[]{
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM10,new string[]{"sort_10"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM10_DOWN,new string[]{"sort_10","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM10_DOWN,new string[]{"sort_10","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM10_UP,new string[]{"sort_10","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM10_UP,new string[]{"sort_10","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM10_CHANGE,new string[]{"sort_10","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM10_CHANGE,new string[]{"sort_10","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM10,new string[]{"sort_10","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM9,new string[]{"sort_09"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM9_DOWN,new string[]{"sort_09","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM9_DOWN,new string[]{"sort_09","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM9_UP,new string[]{"sort_09","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM9_UP,new string[]{"sort_09","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM9_CHANGE,new string[]{"sort_09","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM9_CHANGE,new string[]{"sort_09","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM9,new string[]{"sort_09","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM8,new string[]{"sort_08"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM8_DOWN,new string[]{"sort_08","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM8_DOWN,new string[]{"sort_08","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM8_UP,new string[]{"sort_08","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM8_UP,new string[]{"sort_08","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM8_CHANGE,new string[]{"sort_08","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM8_CHANGE,new string[]{"sort_08","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM8,new string[]{"sort_08","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM7,new string[]{"sort_07"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM7_DOWN,new string[]{"sort_07","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM7_DOWN,new string[]{"sort_07","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM7_UP,new string[]{"sort_07","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM7_UP,new string[]{"sort_07","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM7_CHANGE,new string[]{"sort_07","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM7_CHANGE,new string[]{"sort_07","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM7,new string[]{"sort_07","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM6,new string[]{"sort_06"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM6_DOWN,new string[]{"sort_06","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM6_DOWN,new string[]{"sort_06","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM6_UP,new string[]{"sort_06","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM6_UP,new string[]{"sort_06","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM6_CHANGE,new string[]{"sort_06","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM6_CHANGE,new string[]{"sort_06","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM6,new string[]{"sort_06","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM5,new string[]{"sort_05"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM5_DOWN,new string[]{"sort_05","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM5_DOWN,new string[]{"sort_05","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM5_UP,new string[]{"sort_05","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM5_UP,new string[]{"sort_05","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM5_CHANGE,new string[]{"sort_05","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM5_CHANGE,new string[]{"sort_05","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM5,new string[]{"sort_05","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM4,new string[]{"sort_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM4_DOWN,new string[]{"sort_04","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM4_DOWN,new string[]{"sort_04","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM4_UP,new string[]{"sort_04","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM4_UP,new string[]{"sort_04","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM4_CHANGE,new string[]{"sort_04","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM4_CHANGE,new string[]{"sort_04","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM4,new string[]{"sort_04","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM3,new string[]{"sort_03"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM3_DOWN,new string[]{"sort_03","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM3_DOWN,new string[]{"sort_03","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM3_UP,new string[]{"sort_03","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM3_UP,new string[]{"sort_03","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM3_CHANGE,new string[]{"sort_03","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM3_CHANGE,new string[]{"sort_03","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM3,new string[]{"sort_03","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM2,new string[]{"sort_02"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM2_DOWN,new string[]{"sort_02","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM2_DOWN,new string[]{"sort_02","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM2_UP,new string[]{"sort_02","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM2_UP,new string[]{"sort_02","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM2_CHANGE,new string[]{"sort_02","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM2_CHANGE,new string[]{"sort_02","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM2,new string[]{"sort_02","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM1,new string[]{"sort_01"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM1_DOWN,new string[]{"sort_01","btn_sort_down"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM1_DOWN,new string[]{"sort_01","btn_sort_down","sort_btn_04_1"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM1_UP,new string[]{"sort_01","btn_sort_up"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM1_UP,new string[]{"sort_01","btn_sort_up","sort_btn_04"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_ITEM1_CHANGE,new string[]{"sort_01","btn_sort_change"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_ITEM1_CHANGE,new string[]{"sort_01","btn_sort_change","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_ITEM1,new string[]{"sort_01","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND,new string[]{"sort_kind"},nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND_HAMMER,new string[]{"sort_kind","btn_sort_s_sword2"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_KIND_HAMMER,new string[]{"sort_kind","btn_sort_s_sword2","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND_BOW,new string[]{"sort_kind","btn_sort_s_bow"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_KIND_BOW,new string[]{"sort_kind","btn_sort_s_bow","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND_SHELD,new string[]{"sort_kind","btn_sort_s_sheld"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_KIND_SHELD,new string[]{"sort_kind","btn_sort_s_sheld","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND_SWORD,new string[]{"sort_kind","btn_sort_s_sword"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_KIND_SWORD,new string[]{"sort_kind","btn_sort_s_sword","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND_GSWORD,new string[]{"sort_kind","btn_sort_s_axe"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_KIND_GSWORD,new string[]{"sort_kind","btn_sort_s_axe","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_GRP_KIND_ITEM,new string[]{"sort_kind","btn_sort_s_item"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(ID_BTN_KIND_ITEM,new string[]{"sort_kind","btn_sort_s_item","btn"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,ViewBase2.eTouchState.TOUCH_UP,nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CHANGE),
		new nsComDisp2DScreen.UnitLayout2TextViewData(ID_TXT_KIND,new string[]{"sort_kind","tx_sort_name"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),

		new nsComDisp2DScreen.UnitLayout2RefViewData(ID_ATP_CLOSE,new string[]{"common_hd_bt_close_s"},nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE),
	};

	/// <summary>
	/// The base constructor runs first, with assetLoadFg and screen, where screen is null when
	/// omitted. Only after it finishes are the static tables assigned, so the base constructor body
	/// runs before these four properties get this window's values.
	/// </summary>
	public ComSortWindowUnitLayout2( bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen=null ) : base( assetLoadFg, screen ) {
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		AnimeFilePathList = ANIME_FILE_INFO_LIST;

        ButtonIdList = BTN_ID_LIST;
	}

	//---------------------------------------------------------------.
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		// This static method needs neither an instance nor Enable. It passes data, together with
		// this window's UNIT_FILE_INFO, to the base class's static overload, so the reference item
		// is paired with the same layout and texture paths that instances load.
		ComBaseUnitLayout2.SetDataReferenceItem(data,UNIT_FILE_INFO);
	}
	//---------------------------------------------------------------.
	public void SetSortAllItemClear()
	{
		// When Enable is false the whole reset is skipped.
		if(Enable)
		{
			// Hides every row group from item1 to item10. Only the row groups are switched: the
			// buttons and captions inside keep the states and text last set.
			for(int itemNo=0;itemNo<ITEM_MAX;itemNo++)
			{
                string item_end = ID_ITEM + (itemNo + 1);
				SetRefViewDisp("grp_"+item_end, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
			// Hides the filter panel, then resets all six kind buttons to VISIBLE. This clears any
			// ACTIVE_TOUCH highlight and also brings back an item button that the bit-mask
			// overload hid when itemFg was false.
			SetRefViewDisp(ID_GRP_KIND, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			SetRefViewDisp(ID_BTN_KIND_GSWORD,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_BTN_KIND_SWORD,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_BTN_KIND_SHELD,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_BTN_KIND_BOW,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_BTN_KIND_HAMMER,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			SetRefViewDisp(ID_BTN_KIND_ITEM,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
	}

	//---------------------------------------------------------------.
	public void SetSortItemDisp(int itemNo,int cbUpId,int cbDownId,int cbChangeId,int sortType)
	{
		// When Enable is false the call is ignored.
		if(Enable)
		{
			// A negative itemNo, or one equal to or above ITEM_MAX, is ignored silently.
			if( itemNo>=0 && itemNo<ITEM_MAX)
			{
                string item_end = ID_ITEM + (itemNo + 1);
				// A cbChangeId of 0 selects up/down mode, so 0 cannot serve as a real change
				// callback ID. Any nonzero value selects change mode.
				if(cbChangeId==0)
				{
					// For example, cbUpId 3, cbDownId 4, cbChangeId 0 and sortType 4 give up
					// VISIBLE, down ACTIVE_TOUCH and change INVISIBLE. If sortType matches neither
					// ID, both buttons show VISIBLE. If cbUpId and cbDownId are equal and match
					// sortType, both are highlighted.
					if(sortType == cbUpId)
					{
						SetRefViewDisp("btn_" + item_end + "_up", nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
					}
					else
					{
						SetRefViewDisp("btn_" + item_end + "_up", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					}
					if(sortType == cbDownId)
					{
						SetRefViewDisp("btn_" + item_end + "_down", nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
					}
					else
					{
						SetRefViewDisp("btn_" + item_end + "_down", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					}
					// Hiding the change button in up/down mode means each row shows the buttons of
					// one mode only.
					SetRefViewDisp("btn_" + item_end + "_change", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
				else
				{
					// Change mode hides up and down whatever sortType holds. For example, with
					// cbChangeId 7, sortType 7 gives the change button ACTIVE_TOUCH and sortType 2
					// gives it VISIBLE.
					SetRefViewDisp("btn_" + item_end + "_up", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					SetRefViewDisp("btn_" + item_end + "_down", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					if(sortType == cbChangeId)
					{
						SetRefViewDisp("btn_" + item_end + "_change", nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
					}
					else
					{
						SetRefViewDisp("btn_" + item_end + "_change", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					}
				}
			}
		}
	}
	//---------------------------------------------------------------.
	public void SetSortItem(int itemNo,string title,int cbUpId,int cbDownId,int cbChangeId,int sortType,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		// When Enable is false nothing is written, neither text nor touch IDs.
		if(Enable)
		{
			// An out-of-range itemNo leaves the row's caption, display and touch IDs untouched.
			if( itemNo>=0 && itemNo<ITEM_MAX)
			{
                string item_end = ID_ITEM + (itemNo + 1);
				// The row group takes the caller's disp, so a row can be filled while kept hidden,
				// for example by passing INVISIBLE.
				SetRefViewDisp("grp_"+item_end, disp);
				// Writes the title as given into the row's tx_sort_name caption node.
				UnitLayout.SetTextCtrlTextData("txt_" + item_end, title);

				// After this call, the highlighted button is the one whose touch No, set just
				// below, equals sortType, because both steps use the same three IDs.
				SetSortItemDisp(itemNo, cbUpId, cbDownId, cbChangeId, sortType);

				// Each button's touch info gets its callback ID in No, and a button with no touch
				// info is skipped. Hidden buttons are written too: in up/down mode the change
				// button gets No 0, and in change mode up and down keep cbUpId and cbDownId.
				Layout2TouchInfo touchData = UnitLayout.GetButtonEvent("btn_" + item_end + "_up");
				if(touchData != null) {
					touchData.No = cbUpId;
				}
				touchData = UnitLayout.GetButtonEvent("btn_" + item_end + "_down");
				if(touchData != null) {
					touchData.No = cbDownId;
				}
				touchData = UnitLayout.GetButtonEvent("btn_" + item_end + "_change");
				if(touchData != null) {
					touchData.No = cbChangeId;
				}
			}
		}
	}
	/// <summary>
	/// Fills the panel caption and switches the whole filter panel with the given disp. Kind button
	/// states are set separately through SetKindFillterButtonDisp.
	/// </summary>
	public void SetKindFillterDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if(Enable)
		{
			// The caption is fetched from message entry 494 of the COMMON set on every call, and
			// it is written before the panel's display state changes.
			string text = ComMessage.GetText(ComMessage.eMesData.COMMON,494);
			UnitLayout.SetTextCtrlTextData(ID_TXT_KIND,text);
			SetRefViewDisp(ID_GRP_KIND,disp);
		}
	}
	/// <summary>
	/// Sets one kind button, or all six for ALL, to the given disp.
	/// </summary>
	public void SetKindFillterButtonDisp(eKindId kind,nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if(Enable)
		{
			// TERM, NUM and any value outside the enum fall through without a change.
			switch(kind)
			{
				case eKindId.GSWORD:
						SetRefViewDisp(ID_BTN_KIND_GSWORD,disp);
					break;
				case eKindId.SWORD:
						SetRefViewDisp(ID_BTN_KIND_SWORD,disp);
					break;
				case eKindId.SHELD:
						SetRefViewDisp(ID_BTN_KIND_SHELD,disp);
					break;
				case eKindId.BOW:
						SetRefViewDisp(ID_BTN_KIND_BOW,disp);
					break;
				case eKindId.HAMMER:
						SetRefViewDisp(ID_BTN_KIND_HAMMER,disp);
					break;
				case eKindId.ITEM:
						SetRefViewDisp(ID_BTN_KIND_ITEM,disp);
					break;
				case eKindId.ALL:
						SetRefViewDisp(ID_BTN_KIND_GSWORD,disp);
						SetRefViewDisp(ID_BTN_KIND_SWORD,disp);
						SetRefViewDisp(ID_BTN_KIND_SHELD,disp);
						SetRefViewDisp(ID_BTN_KIND_BOW,disp);
						SetRefViewDisp(ID_BTN_KIND_HAMMER,disp);
						SetRefViewDisp(ID_BTN_KIND_ITEM,disp);
					break;
			}
		}
	}
	/// <summary>
	/// Bits 0 to 5 map to GSWORD, SWORD, SHELD, BOW, HAMMER and ITEM, in eKindId order. A set bit
	/// gives a button ACTIVE_TOUCH and a clear bit gives it VISIBLE, and bits above 5 are ignored.
	/// For example, fillterBits 37 (binary 100101) with itemFg true makes GSWORD, SHELD and ITEM
	/// active and leaves SWORD, BOW and HAMMER visible.
	/// </summary>
	public void SetKindFillterButtonDisp(int fillterBits,bool itemFg)
	{
		if((fillterBits&(1<<0))!=0)
		{
			SetRefViewDisp(ID_BTN_KIND_GSWORD,nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}
		else
		{
			SetRefViewDisp(ID_BTN_KIND_GSWORD,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		if((fillterBits&(1<<1))!=0)
		{
			SetRefViewDisp(ID_BTN_KIND_SWORD,nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}
		else
		{
			SetRefViewDisp(ID_BTN_KIND_SWORD,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		if((fillterBits&(1<<2))!=0)
		{
			SetRefViewDisp(ID_BTN_KIND_SHELD,nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}
		else
		{
			SetRefViewDisp(ID_BTN_KIND_SHELD,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		if((fillterBits&(1<<3))!=0)
		{
			SetRefViewDisp(ID_BTN_KIND_BOW,nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}
		else
		{
			SetRefViewDisp(ID_BTN_KIND_BOW,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		if((fillterBits&(1<<4))!=0)
		{
			SetRefViewDisp(ID_BTN_KIND_HAMMER,nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}
		else
		{
			SetRefViewDisp(ID_BTN_KIND_HAMMER,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
		// When itemFg is false the item button is hidden whatever bit 5 holds. With fillterBits
		// 37, for instance, ITEM becomes INVISIBLE while GSWORD and SHELD stay active. The other
		// five buttons have no such flag, so this overload never hides them.
		if(!itemFg)
		{
			SetRefViewDisp(ID_BTN_KIND_ITEM,nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
		else if((fillterBits&(1<<5))!=0)
		{
			SetRefViewDisp(ID_BTN_KIND_ITEM,nsComDisp2DScreen.UnitLayout2.eDISP.ACTIVE_TOUCH);
		}
		else
		{
			SetRefViewDisp(ID_BTN_KIND_ITEM,nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		}
	}
}
