/*
 * Wraps a quest screen made of a scroll view, scr_quest, and an alert reference view that starts
 * hidden. Scroll methods look the view up by ID and cast it to ScrollView2. They return neutral
 * values or do nothing when Enable is false or the view is absent. SetQuestScrollOn differs from
 * the other scroll moves: an explicit frame count of 0 jumps straight to the position instead of
 * animating.
 */
using UnityEngine;

public class ComQuestMainBaseUnitLayout2 : ComBaseUnitLayout2 {

	public const string ID_SCR_QUEST = "scr_quest";
	public const string ID_REF_ALERT = "ref_alert";

	/// <summary>
	/// RectOffset takes left, right, top, bottom, so the scroll view gets a bottom margin of 40 and
	/// MARGIN2 adds nothing.
	/// </summary>
	private static readonly RectOffset SCR_RANK1_MARGIN1 = new RectOffset(0, 0, 0, 40);
	private static readonly RectOffset SCR_RANK1_MARGIN2 = new RectOffset(0, 0, 0, 0);
	
	private static readonly nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
		"Layout/layout/quest/quest_main_layout",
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

	private static readonly nsComDisp2DScreen.UnitLayout2ViewData[] VIEW_CTRL_LIST = {
		new nsComDisp2DScreen.UnitLayout2ScrollViewData(
			ID_SCR_QUEST,
			new string[] { "sub_panel_area" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			SCR_RANK1_MARGIN1,
			SCR_RANK1_MARGIN2
		),
		new nsComDisp2DScreen.UnitLayout2RefViewData(
			ID_REF_ALERT,
			new string[] { "parts_qst_non" },
			nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE
		),
	};

	// 参照アイテムデータセット
	public static new void SetDataReferenceItem(ComReferenceItemUnitLayout2 data) {
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	public ComQuestMainBaseUnitLayout2(
		bool assetLoadFg,
		nsComDisp2DScreen.Disp2DScreen2 screen
	) : base(assetLoadFg, screen) {

		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	public bool IsQuestScrollAnimeEnd() {
		if( Enable == false ) {
			return true;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_QUEST) as ScrollView2;
		if( view != null ) {
			// True only while no scroll move animation is running.
			return (view.ScrollMoveAnimeFg == false);
		}
		
		return true;
	}
	public float GetQuestScrollDrawPosY() {
		if( Enable == false ) {
			return 0f;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_QUEST) as ScrollView2;
		if( view != null ) {
			return view.ScrollDrawAreaY;
		}

		return 0f;
	}

	public void SetQuestScrollEnable(bool enable) {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_QUEST) as ScrollView2;
		if( view != null ) {
			view.ScrollEnable = enable;
		}
	}
	
	public void SetQuestScrollDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		this.SetRefViewDisp(ID_SCR_QUEST, disp);
	}

	public void SetQuestScrollOff(int frame=-1) {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_QUEST) as ScrollView2;
		if( view != null ) {
			if( frame == -1 ) {
				// The default duration is the area height divided by 50 and truncated, so 600
				// gives 12 frames.
				frame = (int)(view.ScrollDrawAreaH / 50f);
			}
			view.SetTargetScrollPosY(
				view.ScrollDrawAreaH,
				frame,
				false,
				false
			);
		}
	}

	public void SetQuestScrollOn(float posY=0, int frame=-1) {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_QUEST) as ScrollView2;
		if( view != null ) {
			// Zero frames writes the draw position directly and returns before
			// SetTargetScrollPosY, so the view jumps without animating.
			if( frame == 0 ) {
				view.ScrollDrawAreaY = posY;
				return;
			}

			if( frame == -1 ) {
				// The default is the distance between the current draw Y and posY divided by 50,
				// truncated and made positive, so moving from 300 to 0 gives 6 frames. A distance
				// under 50 computes 0, but that 0 still goes through SetTargetScrollPosY, unlike
				// an explicit 0.
				frame = (int)((view.ScrollDrawAreaY - posY) / 50f);
				if( frame < 0 ) {
					frame *= -1;
				}
			}

			view.SetTargetScrollPosY(
				posY,
				frame,
				false,
				false
			);
		}
	}

	public void SetQuestScrollRemoveAll() {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_QUEST) as ScrollView2;
		if( view != null ) {
			view.RemoveAllView(false);
		}
	}

	public void SetAlertDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		// ref_alert starts INVISIBLE in VIEW_CTRL_LIST, and this is the only method in the class
		// that changes it.
		this.SetRefViewDisp(ID_REF_ALERT, disp);
	}

}
