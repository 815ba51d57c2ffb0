/*
 * Wraps a screen area that holds one scroll view, scr_group, and exposes its scroll position,
 * animation state and contents. Each method looks the view up by ID and casts it with as to
 * ScrollView2. When Enable is false, or the lookup or cast gives null, queries return neutral
 * values (true for finished, 0 for position) and commands do nothing. The Off and On methods start
 * animated moves and derive a frame count from distance when none is given.
 */
using UnityEngine;

public class ComQuestMainBase2UnitLayout2 : ComBaseUnitLayout2 {

	public const string ID_SCR_GROUP = "scr_group";

	/// <summary>
	/// RectOffset takes left, right, top, bottom, so this is a bottom margin of 40 and MARGIN2 is
	/// all zero.
	/// </summary>
	private static readonly RectOffset SCR_RANK1_MARGIN1 = new RectOffset(0, 0, 0, 40);
	private static readonly RectOffset SCR_RANK1_MARGIN2 = new RectOffset(0, 0, 0, 0);
	
	private static readonly nsComDisp2DScreen.UnitLayoutPath UNIT_FILE_INFO = new nsComDisp2DScreen.UnitLayoutPath(
		"Layout/layout/quest/qst_main_panel_area_layout",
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
			ID_SCR_GROUP,
			new string[] { "main_panel_area" },
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			SCR_RANK1_MARGIN1,
			SCR_RANK1_MARGIN2
		),
	};

	// 参照アイテムデータセット
	public static new void SetDataReferenceItem(ComReferenceItemUnitLayout2 data) {
		ComBaseUnitLayout2.SetDataReferenceItem(data, UNIT_FILE_INFO);
	}

	public ComQuestMainBase2UnitLayout2(
		bool assetLoadFg,
		nsComDisp2DScreen.Disp2DScreen2 screen
	) : base(assetLoadFg, screen) {

		UnitFilePath = UNIT_FILE_INFO;
		UnitViewDataList = VIEW_CTRL_LIST;
	}

	public bool IsGroupScrollAnimeEnd() {
		if( Enable == false ) {
			// Reports finished when there is nothing to animate, so a caller polling this does not
			// stall.
			return true;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_GROUP) as ScrollView2;
		if( view != null ) {
			return (view.ScrollMoveAnimeFg == false);
		}
		
		return true;
	}
	public float GetGroupScrollDrawPosY() {
		if( Enable == false ) {
			return 0f;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_GROUP) as ScrollView2;
		if( view != null ) {
			return view.ScrollDrawAreaY;
		}

		return 0f;
	}

	public void SetGroupScrollEnable(bool enable) {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_GROUP) as ScrollView2;
		if( view != null ) {
			view.ScrollEnable = enable;
		}
	}
	
	public void SetGroupScrollDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp) {
		if( Enable == false ) {
			return;
		}

		this.SetRefViewDisp(ID_SCR_GROUP, disp);
	}

	public void SetGroupScrollOff(int frame=-1) {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_GROUP) as ScrollView2;
		if( view != null ) {
			if( frame == -1 ) {
				// The default duration is the area height divided by 50 and truncated, so a height
				// of 500 gives 10 frames and a height under 50 gives 0.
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

	public void SetGroupScrollOn(float posY=0, int frame=-1, float mag=1f) {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_GROUP) as ScrollView2;
		if( view != null ) {
			if( frame == -1 ) {
				// The default is (posY + draw Y) divided by (20 * mag), truncated and made
				// positive. With posY 0, draw Y -400 and mag 1 this gives 20 frames; mag 2 halves
				// it to 10.
				frame = (int)((posY + view.ScrollDrawAreaY) / (20f * mag));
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

	public void SetGroupScrollRemoveAll() {
		if( Enable == false ) {
			return;
		}

		ScrollView2 view = this.GetRefView(ID_SCR_GROUP) as ScrollView2;
		if( view != null ) {
			view.RemoveAllView(false);
		}
	}
}
