/*
 * Drives one group bar of the quest screen. It has three alternative background images, a title, a
 * body button and a close button, a date block, a progress readout, a guide text and an animated
 * new mark. The constructor gives the base class the layout path, the view table and BTN_ID_LIST.
 * Setters write into the loaded layout by view ID, and every public instance method returns early,
 * with 0 where a value is expected, while Enable is false. The new mark's sprite animation is
 * built by InitExcSwf, and its frame count and position are read and written through the
 * SwfView2's Sprite.
 */
using UnityEngine;

public class ComQuestMainGroupPanelUnitLayout2 : ComBaseUnitLayout2 {

	public const string ID_IMG_STORY_BG = "img_story_bg";
	public const string ID_IMG_EVENT_BG = "img_event_bg";
	public const string ID_IMG_CHARA_BG = "img_chara_bg";
	public const string ID_TXT_TITLE = "txt_title";
	public const string ID_BTN_CLOSE = "btn_close";
	public const string ID_BTN_UNIT_BODY = "btn_unit_body";
	public const string ID_GRP_DATE = "grp_date";
	public const string ID_REF_DATE_BG = "ref_date_bg";
	public const string ID_TXT_DATE = "txt_date";
	public const string ID_TXT_PROGRESS = "txt_progress";
	public const string ID_TXT_PROGRESS_HD = "txt_progress_hd";
	public const string ID_SWF_EXC = "swf_exc";
	public const string ID_TXT_GUIDE = "txt_guide";

	/// <summary>
	/// Only these two IDs are handed to the base class as ButtonIdList.
	/// </summary>
	private static readonly string[] BTN_ID_LIST = {
		ID_BTN_CLOSE,
		ID_BTN_UNIT_BODY,
	};

	private static readonly nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
		"Layout/layout/quest/qst_sub_entry_bar_layout",
		new nsComDisp2DScreen.TexUVPath[] {
			new nsComDisp2DScreen.TexUVPath(
				"Layout/tex/quest1_pack",
				"Layout/tex/quest1_pack_uvlist"
			),
			new nsComDisp2DScreen.TexUVPath(
				"Layout/tex/quest2_pack",
				"Layout/tex/quest2_pack_uvlist"
			),
		}
	);

	/// <summary>
	/// The three background images share one node path and differ only in the image list they draw
	/// from. The close button, date group, progress texts, new mark and guide start INVISIBLE and
	/// are shown through their setters.
	/// </summary>
	private static readonly nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = {
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_STORY_BG,
			new string[] { "story_panel_bg" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.QuestStoryBgImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_EVENT_BG,
			new string[] { "story_panel_bg" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.QuestEventBgImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ImageViewData(
			ID_IMG_CHARA_BG,
			new string[] { "story_panel_bg" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ImageIdPurser.Instance.QuestCharaBgImgList, 0
		),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(
			ID_BTN_UNIT_BODY,
			new string[] { "story_panel" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.WIN_OPEN,
			false
		),
		new nsComDisp2DScreen.UnitLayout2ButtonViewData(
			ID_BTN_CLOSE,
			new string[] { "btn_sub_panel_close","btn_panel_close" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			ViewBase2.eTouchState.TOUCH_UP,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.WIN_CLOSE,
			false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_TITLE,
			new string[] { "quest_story_text" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			"title", false
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_GRP_DATE,
			new string[] { "left_time" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_REF_DATE_BG,
			new string[] { "left_time","prize_panel" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_DATE,
			new string[] { "left_time","tx_left_time" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			string.Empty, true
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_PROGRESS,
			new string[] { "tx_progress" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"0/0", false
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_PROGRESS_HD,
			new string[] { "tx_progress_hd" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			"progress", false
		),
		new nsComDisp2DScreen.UnitLayout2SwfViewData(
			ID_SWF_EXC,
			new string[] { "common_mark_notice_l" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			InitExcSwf
		),
		new nsComDisp2DScreen.UnitLayout2TextViewData(
			ID_TXT_GUIDE,
			new string[] { "tx_quest_lock" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE,
			string.Empty, false
		),
	};

	// 参照アイテムデータセット
	public static new void SetDataReferenceItem(ComReferenceItemUnitLayout2 data) {
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	/// <summary>
	/// This must be static because a static field initializer can only name static methods.
	/// VIEW_CTRL_LIST passes it to the swf view data, and it builds a SpriteAnime from the quest
	/// animation list and attaches it as the view's sprite.
	/// </summary>
	private static void InitExcSwf(SwfView2 view) {
		SpriteAnime anime = new SpriteAnime();
		anime.SetAnime(0, nsQUEST.quest_anm_data.AnmList, 420);
		anime.UseAnimeMatrix = true;
		view.Sprite = anime;
	}

	public ComQuestMainGroupPanelUnitLayout2(
		bool assetLoadFg,
		nsComDisp2DScreen.Disp2DScreen2 screen
	) : base(assetLoadFg, screen) {

		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
		ButtonIdList = BTN_ID_LIST;
	}

	public void SetStoryBgNo(int bgNo) {
		if( Enable == false ) {
			return;
		}

		// The lookup gives -1 when bgNo has no image, and the view then falls back to index 0, its
		// starting index in VIEW_CTRL_LIST.
		int id = ImageIdPurser.Instance.GetQuestStoryBgImgNo(bgNo);
		if(id != -1){
			UnitLayout.SetImageCtrlNo(ID_IMG_STORY_BG, id);
		}else{
			UnitLayout.SetImageCtrlNo(ID_IMG_STORY_BG, 0);
		}
	}
	public void SetEventBgNo(int bgNo) {
		if( Enable == false ) {
			return;
		}

		// Same -1 fallback to index 0 as SetStoryBgNo.
		int id = ImageIdPurser.Instance.GetQuestEventBgImgNo(bgNo);
		if(id != -1){
			UnitLayout.SetImageCtrlNo(ID_IMG_EVENT_BG, id);
		}else{
			UnitLayout.SetImageCtrlNo(ID_IMG_EVENT_BG, 0);
		}
	}
	public void SetCharaBgNo(int bgNo) {
		if( Enable == false ) {
			return;
		}
		
		int id = ImageIdPurser.Instance.GetQuestCharaBgImgNo(bgNo);
		if(id != -1){
			UnitLayout.SetImageCtrlNo(ID_IMG_CHARA_BG, id);
		}else{
			UnitLayout.SetImageCtrlNo(ID_IMG_CHARA_BG, 0);
		}
	}
	public void SetTitile(string name) {
		if( Enable == false ) {
			return;
		}

		UnitLayout.SetTextCtrlTextData(ID_TXT_TITLE, name);
	}
	public void SetQuestProgress(int num, int max, nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		// The header is rewritten on each call with a fixed string, replacing the default given in
		// VIEW_CTRL_LIST.
		this.UnitLayout.SetTextCtrlTextData(ID_TXT_PROGRESS_HD, "進行度");
		// Writes num/max as given, so 3 and 10 give 3/10 and a max of 0 shows as 3/0.
		this.UnitLayout.SetTextCtrlTextData(ID_TXT_PROGRESS, string.Empty+num+"/"+max);
		// Text and header receive the same state, so they show and hide together.
		this.SetRefViewDisp(ID_TXT_PROGRESS, disp);
		this.SetRefViewDisp(ID_TXT_PROGRESS_HD, disp);
	}
	public void SetDate(string date, nsComDisp2DScreen.UnitLayout2.eDISP disp = nsComDisp2DScreen.UnitLayout2.eDISP.NONE) {
		if( Enable == false ) {
			return;
		}

		// NONE, the default, leaves the date group's display as it is; any other value is applied
		// to the group first.
		if( disp != nsComDisp2DScreen.UnitLayout2.eDISP.NONE ) {
			this.SetRefViewDisp(ID_GRP_DATE, disp);
		}

		// A null date hides the background and text and leaves the old text in place. Any non-null
		// string, even an empty one, shows both.
		if( date != null ) {
			this.UnitLayout.SetRefViewDisp(ID_REF_DATE_BG, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			this.UnitLayout.SetRefViewDisp(ID_TXT_DATE, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
			this.UnitLayout.SetTextCtrlTextData(ID_TXT_DATE, date);
		}else{
			this.UnitLayout.SetRefViewDisp(ID_REF_DATE_BG, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			this.UnitLayout.SetRefViewDisp(ID_TXT_DATE, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	public void SetBackButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		// Uses SetButtonDisp rather than SetRefViewDisp; the close button is one of the two IDs in
		// BTN_ID_LIST.
		this.SetButtonDisp(ID_BTN_CLOSE, disp);
	}

	public void SetGuideDisp(string msg, nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		// The message is written even when disp hides it.
		this.UnitLayout.SetTextCtrlTextData(ID_TXT_GUIDE, msg);
		this.SetRefViewDisp(ID_TXT_GUIDE, disp);
	}

	public void SetNewMarkDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		this.SetRefViewDisp(ID_SWF_EXC, disp);
	}
	public int  GetNewMarkFrameNum() {
		if( Enable == false ) {
			return 0;
		}

		SwfView2 view = this.GetRefView(ID_SWF_EXC) as SwfView2;

		// A missing view or a view without a sprite reports 0 frames, the same as a disabled
		// layout.
		if( view != null && view.Sprite != null) {
			return ( view.Sprite.GetBeginToEndFrameNum() );
		}else{
			return 0;
		}
	}

	public int SetNewMarkCurrentFrameNo(int frameNo){
		if( Enable == false ) {
			return 0;
		}

		SwfView2 view = this.GetRefView(ID_SWF_EXC) as SwfView2;

		if( view != null && view.Sprite != null) {
			// The int is cast to ushort, which wraps in an unchecked context, so -1 becomes 65535.
			// The result is the assigned value, not re-read from the sprite.
			return view.Sprite.CurrentFrame = (ushort)frameNo;
		}else{
			return 0;
		}
	}

	public int GetNewMarkCurrentFrameNo(){
		if( Enable == false ) {
			return 0;
		}

		SwfView2 view = this.GetRefView(ID_SWF_EXC) as SwfView2;

		if( view != null && view.Sprite != null) {
			// Fallback cases also return 0, which cannot be told apart from a sprite that is
			// actually at frame 0.
			return view.Sprite.CurrentFrame;
		}else{
			return 0;
		}
	}
}
