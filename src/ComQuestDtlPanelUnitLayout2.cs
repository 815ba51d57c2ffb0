/*
 * Drives one item row of a detail panel: a unit layout loaded from the layout path and texture
 * packs in UNIT_FILE_INFO, with its views described by VIEW_CTRL_LIST. The constructor gives both
 * tables to the base class, and the setters then write into the loaded layout by view ID. Every
 * public instance method returns without effect while Enable is false, so calls made in that state
 * are dropped rather than deferred.
 */
using UnityEngine;

public class ComQuestDtlPanelUnitLayout2 : ComBaseUnitLayout2 {

	public const string ID_ANM_WINDOW_OPEN = "anm_open";
	public const string ID_ANM_WINDOW_CLOSE = "anm_close";

	public const string ID_BTN_BODY = "btn_body";

	public const string ID_IMG_ICON = "img_icon";
	public const string ID_TXT_NAME = "txt_name";
	public const string ID_TXT_NUM = "txt_num";
	public const string ID_IMG_LV1 = "img_lv1";
	public const string ID_IMG_LV2 = "img_lv2";

	/// <summary>
	/// Passed to the base SetNum by SetLevel in this order, lv2 first and then lv1. The entries are
	/// literals equal to ID_IMG_LV2 and ID_IMG_LV1, so renaming those constants does not update
	/// this list.
	/// </summary>
	private static readonly string[] NUMBER_LIST_LV = {
		"img_lv2",
		"img_lv1",
	};

	private static readonly nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
		"Layout/layout/sortie_dtl/quest_sub_dtl_bom_layout",
		new nsComDisp2DScreen.TexUVPath[] {
			new nsComDisp2DScreen.TexUVPath(
				"Layout/tex/sortie_dtl_pack",
				"Layout/tex/sortie_dtl_pack_uvlist"
			),
			new nsComDisp2DScreen.TexUVPath(
				"Layout/tex/common_unit_pack",
				"Layout/tex/common_unit_pack_uvlist"
			),
			new nsComDisp2DScreen.TexUVPath(
				"Layout/tex/common_item_ico_1_pack",
				"Layout/tex/common_item_ico_1_pack_uvlist"
			),
			new nsComDisp2DScreen.TexUVPath(
				"Layout/tex/common_item_ico_2_pack",
				"Layout/tex/common_item_ico_2_pack_uvlist"
			),
		}
	);

	/// <summary>
	/// Each entry binds an ID constant to a node path inside the layout and a starting display
	/// state, plus an image list and starting index for images or a text argument for texts.
	/// Because this is a static initializer, ImageIdPurser.Instance is read when the class's
	/// statics are first initialized.
	/// </summary>
	private static readonly nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = {
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_ICON,
			new string[] { "bom_ico_orange" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ItemImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_NAME,
			new string[] { "bom_name" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"name", false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_NUM,
			new string[] { "bom_num" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"count", false
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_LV1,
			new string[] { "common_unit_fig_1" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_LV2,
			new string[] { "common_unit_fig_2" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.ComNumberImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(
			ID_BTN_BODY,
			new string[] { "btn_bom_base_s","btn" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			false
		),
	};

	// 参照アイテムデータセット
	public static new void SetDataReferenceItem(ComReferenceItemUnitLayout2 data) {
		// Hides the base static of the same name and supplies this layout's own file info, so
		// callers pass only the reference item.
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	public ComQuestDtlPanelUnitLayout2(
		bool assetLoadFg,
		nsComDisp2DScreen.Disp2DScreen2 screen
	) : base(assetLoadFg, screen) {

		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	new public void SetData(string name, int num) {
		if( Enable == false ) {
			return;
		}

		UnitLayout.SetTextCtrlTextData(ID_TXT_NAME, name);
		// The count is shown with an x prefix, so num 12 becomes x12.
		UnitLayout.SetTextCtrlTextData(ID_TXT_NUM, "x"+num);
	}
	new public void SetIconNo(int no) {
		if( Enable == false ) {
			return;
		}

		UnitLayout.SetImageCtrlNo(ID_IMG_ICON, no);
	}

	public void SetLevel(int num, bool dispTopZeroFg=false) {
		if( Enable == false ) {
			return;
		}

		// dispTopZeroFg is forwarded unchanged, while the display state passed to SetNum is fixed
		// at VISIBLE.
		SetNum(num, NUMBER_LIST_LV, dispTopZeroFg, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
	}

	public void SetViewDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		// Applies the same state to the body button and then to the root view, so the two stay in
		// step.
		this.SetRefViewDisp(ID_BTN_BODY, disp);
		this.SetRootViewDisp(disp);
	}
}
