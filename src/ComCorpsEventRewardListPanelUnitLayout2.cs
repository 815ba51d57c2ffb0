/*
 * Drives one reward row of the corps event reward list: a left and a right reward item slot, a
 * rank caption held in two alternative text controls, and an animated mark. The constructor hands
 * the static layout path and view-data table to the base class, and the public setters then reach
 * controls through the ID constants. Every setter does nothing while Enable is false, so a call
 * made before the layout is usable is simply dropped.
 */
using UnityEngine;

public class ComCorpsEventRewardListPanelUnitLayout2 : ComBaseUnitLayout2
{
	/// <summary>
	/// Right-hand slot IDs; SetItemData uses this set for any slot number other than 0.
	/// </summary>
	public const string ID_GRP_ITEM_R = "grp_item_r";
	public const string ID_TXT_ITEM_R_NUM = "txt_item_r_num";
	public const string ID_TXT_ITEM_R_NAME = "txt_item_r_name";
	public const string ID_IMG_ITEM_R_ICON = "txt_item_r_icon";
	public const string ID_IMG_ITEM_R_BASE = "img_item_r_base";

	/// <summary>
	/// Left-hand slot IDs, used only when SetItemData gets slot number 0.
	/// </summary>
	public const string ID_GRP_ITEM_L = "grp_item_l";
	public const string ID_TXT_ITEM_L_NUM = "txt_item_l_num";
	public const string ID_TXT_ITEM_L_NAME = "txt_item_l_name";
	public const string ID_IMG_ITEM_L_ICON = "txt_item_l_icon";
	public const string ID_IMG_ITEM_L_BASE = "img_item_l_base";

	/// <summary>
	/// Two alternative rank captions; SetRank makes one visible and hides the other on every call.
	/// </summary>
	public const string ID_TXT_RANK_S = "txt_rank_s";
	public const string ID_TXT_RANK_L = "scr_rank_l";

	public const string ID_SWF_MARK = "swf_mark";

	/// <summary>
	/// The base constructor runs first, then the static path and view tables are assigned, so all
	/// instances share the same tables.
	/// </summary>
	public ComCorpsEventRewardListPanelUnitLayout2(bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
		: base(assetLoadFg, screen)
	{
		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	/// <summary>
	/// Plate images the item base control picks from by number. It must stay above VIEW_CTRL_LIST:
	/// static initializers run in textual order and the view data receives this field's value when
	/// it is built, so moving it below would hand that data null.
	/// </summary>
	private static string[] UV_LIST_BASE = {
		"parts_cps_item_plate",
		"parts_cps_item_plate_bro",
		"parts_cps_item_plate_sil",
		"parts_cps_item_plate_gol",
		"parts_cps_item_plate_pla",
		"parts_cps_item_plate_dia",
	};

	/// <summary>
	/// The layout file and the three texture/UV-list pairs it draws from, shared by every instance
	/// and by SetDataReferenceItem.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO
		= new nsComDisp2DScreen.UnitLayoutPath("Layout/layout/corps2/corps2_reward_list_set_layout",
			new nsComDisp2DScreen.TexUVPath("Layout/tex/corps2_pack", "Layout/tex/corps2_pack_uvlist"),
			new nsComDisp2DScreen.TexUVPath("Layout/tex/common_item_ico_1_pack", "Layout/tex/common_item_ico_1_pack_uvlist"),
			new nsComDisp2DScreen.TexUVPath("Layout/tex/common_item_ico_2_pack", "Layout/tex/common_item_ico_2_pack_uvlist")
		);

	/// <summary>
	/// Each entry ties an ID constant to a node path inside the layout file, a starting display
	/// state and type-specific data. Both item groups start INVISIBLE, so a slot stays hidden until
	/// SetItemData passes a visible disp. Of the rank captions, only the long one starts visible.
	/// </summary>
	private static nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST =
	{
		// ----Reference----------------------------------------------------------------------------------------
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_GRP_ITEM_R,  new string[] { "parts_corps_treasure_2" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),

		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_ITEM_R_NUM,  new string[] { "parts_corps_treasure_2", "tx_corps_item_count" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_ITEM_R_NAME,  new string[] { "parts_corps_treasure_2", "tx_corps_item_name" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_ITEM_R_ICON,  new string[] { "parts_corps_treasure_2", "dummy_cps_item" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList4Enh, 1
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_ITEM_R_BASE,  new string[] { "parts_corps_treasure_2", "item_plate" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_BASE, 0
		),

		// ----Rferenece----------------------------------------------------------------------------------------
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_GRP_ITEM_L,  new string[] { "parts_corps_treasure_1" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),

		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_ITEM_L_NUM,  new string[] { "parts_corps_treasure_1", "tx_corps_item_count" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_ITEM_L_NAME,  new string[] { "parts_corps_treasure_1", "tx_corps_item_name" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, null, false
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_ITEM_L_ICON,  new string[] { "parts_corps_treasure_1", "dummy_cps_item" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, ImageIdPurser.Instance.ItemImgList4Enh, 1
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_ITEM_L_BASE,  new string[] { "parts_corps_treasure_1", "item_plate" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, UV_LIST_BASE, 0
		),

		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_RANK_S, new string[]{ "tx_corps_rank_s" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, "2", false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_RANK_L, new string[]{ "tx_corps_rank_l" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, "1", false
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(
			ID_SWF_MARK, new string[]{ "corps2_arrow" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, InitMarkSwf
		),
	};

	/// <summary>
	/// Lets a reference item be set up with this layout's file and textures without creating an
	/// instance, by forwarding to the base overload with UNIT_FILE_INFO.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	/// <summary>
	/// Creation callback for the mark's swf view. Each call builds a fresh SpriteAnime from the
	/// corps2 animation list with the animation matrix turned on, so no two views share one sprite
	/// object.
	/// </summary>
	private static void InitMarkSwf(SwfView2 view)
	{
		SpriteAnime spr = new SpriteAnime();
		spr.SetAnime(0, nsCORPS2.corps2_anm_data.AnmList, 13);
		spr.UseAnimeMatrix = true;
		view.Sprite = spr;
	}


	/// <summary>
	/// Shows or hides the animated mark.
	/// </summary>
	public void SetMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if(Enable == true){
			SetRefViewDisp(ID_SWF_MARK, disp);
		}
	}

	/// <summary>
	/// oneLine true writes msg into the long caption and hides the short one; false does the
	/// reverse. The hidden caption keeps whatever text it had before, because only its visibility
	/// changes.
	/// </summary>
	public void SetRank(string msg, bool oneLine)
	{
		if(Enable == true){
			if(oneLine == true){
				SetRefViewDisp(ID_TXT_RANK_S, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				SetRefViewDisp(ID_TXT_RANK_L, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				UnitLayout.SetTextCtrlTextData(ID_TXT_RANK_L, msg);
			} else {
				SetRefViewDisp(ID_TXT_RANK_S, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				SetRefViewDisp(ID_TXT_RANK_L, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				UnitLayout.SetTextCtrlTextData(ID_TXT_RANK_S, msg);
			}
		}
	}

	/// <summary>
	/// no selects the slot: 0 fills the left group and any other value (1 or -5) fills the right.
	/// disp is applied only to the slot's group, while name, num and the icon number are always
	/// written, so a slot can be filled while it stays hidden.
	/// </summary>
	public void SetItemData(int no, string name, string num, int itemNo, int rare, nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		if(Enable == true){
			string baseCtrl = string.Empty;
			if(no == 0){
				SetRefViewDisp(ID_GRP_ITEM_L, disp);
				UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_L_NAME, name);
				UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_L_NUM, num);
				UnitLayout.SetImageCtrlNo(ID_IMG_ITEM_L_ICON, itemNo);
				baseCtrl = ID_IMG_ITEM_L_BASE;
			} else {
				SetRefViewDisp(ID_GRP_ITEM_R, disp);
				UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_R_NAME, name);
				UnitLayout.SetTextCtrlTextData(ID_TXT_ITEM_R_NUM, num);
				UnitLayout.SetImageCtrlNo(ID_IMG_ITEM_R_ICON, itemNo);
				baseCtrl = ID_IMG_ITEM_R_BASE;
			}
			// Rarity maps to a plate image through GetRareToIdx. A result of -1 means there is no
			// mapping, and the plate then falls back to number 0, the same number it starts with
			// in VIEW_CTRL_LIST.
			int idx = ImageIdPurser.Instance.GetRareToIdx(rare, 1);
			if(idx != -1){
				UnitLayout.SetImageCtrlNo(baseCtrl, idx);
			} else {
				UnitLayout.SetImageCtrlNo(baseCtrl, 0);
			}
		}
	}
}
