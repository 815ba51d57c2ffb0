using System;
using System.IO;
using nsComDisp2DScreen;
using UnityEngine;
using Xunit;

// The 2D view framework: a view tree's world matrix and hit test, a layout read from XML, and
// UnitLayout2's display switches as a screen sets them.
public class ViewTests
{
	public ViewTests()
	{
		GameStart.Ensure();
	}

	static string Xml(string name) { return File.ReadAllText(Path.Combine(GameStart.Bin, "data", name)); }

	// As TitleInstall puts an installed layout in the cache and a screen then reads it by path.
	static Layout ReadTestLayout()
	{
		const string PATH = "Layout/layout/tests/t2_view_layout";
		Layout.AddXmlDataCache(PATH, Xml("t2_view_layout.xml"));
		Layout layout = new Layout();
		Assert.True(layout.ReadXmlWithCache(PATH));
		return layout;
	}

	static ViewBase Hit(Layout layout, float x, float y)
	{
		return layout.TouchUpdateGetView(new MyTouchInfo(0, x, y, x, y, eTouchState.BEGAN, new Vector2(x, y)));
	}

	[Fact]
	public void ReadXmlWithCache_BuildsTheViewTreeOfTheXmlForEachLayout()
	{
		Layout layout = ReadTestLayout();

		Assert.Equal("t2_root", layout.Root.ID);
		Assert.Equal(3, layout.Root.GetList.Count);
		ImageView back = Assert.IsType<ImageView>(layout.FindViewFromId("back"));
		Assert.Equal("parts_back", back.ImageName);
		Assert.Equal(new Color(1f, 0f, 0f, 128f / 255f), back.col);
		ImageButton btn = Assert.IsType<ImageButton>(layout.FindViewFromId("panel", "btn"));
		Assert.Equal(new[] { 20f, 30f, 100f, 40f }, new[] { btn.X, btn.Y, btn.Width, btn.Height });
		Assert.Same(btn, layout.FindViewFromId("btn"));
		Assert.NotSame(btn, layout.FindViewFromId("cover", "btn"));
		Assert.Equal("OK", Assert.IsType<TextView>(layout.FindViewFromId("label")).Text);

		Layout again = new Layout();
		Assert.True(again.ReadXmlWithCache("Layout/layout/tests/t2_view_layout"));
		Assert.NotSame(btn, again.FindViewFromId("panel", "btn"));
		Assert.False(new Layout().ReadXmlWithCache("Layout/layout/tests/not_installed_layout"));
	}

	[Fact]
	public void UpdateAll_PlacesAndColoursEachViewThroughItsParents()
	{
		Layout layout = ReadTestLayout();
		AbsoluteLayout panel = (AbsoluteLayout)layout.FindViewFromId("panel");
		panel.X = 200;
		panel.ScaleX = 2;
		panel.ScaleY = 2;
		panel.Col = new Color(0.5f, 0.5f, 0.5f, 1f);
		ViewBase cover = layout.FindViewFromId("cover");
		cover.X = 1000;

		layout.UpdateAll();

		ViewBase btn = layout.FindViewFromId("panel", "btn");
		Assert.Equal(new[] { 240f, 110f, 200f, 80f }, new[] { btn.LayoutX, btn.LayoutY, btn.LayoutWidth, btn.LayoutHeight });
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), btn.currentCol);
		ViewBase label = layout.FindViewFromId("label");
		Assert.Equal(new[] { 240f, 250f }, new[] { label.LayoutX, label.LayoutY });
		Assert.Equal(new Color(1f, 0f, 0f, 128f / 255f), layout.FindViewFromId("back").currentCol);
		Assert.True(cover.IsOutScreen);
		Assert.False(panel.IsOutScreen);
	}

	[Fact]
	public void TouchUpdateGetView_GivesTheTopmostHitViewOfWhatIsShown()
	{
		Layout layout = ReadTestLayout();
		layout.UpdateAll();
		ViewBase panelBtn = layout.FindViewFromId("panel", "btn"), coverBtn = layout.FindViewFromId("cover", "btn");
		ViewBase back = layout.FindViewFromId("back");

		Assert.Same(coverBtn, Hit(layout, 150, 100));
		Assert.Same(panelBtn, Hit(layout, 200, 100));
		Assert.Same(back, Hit(layout, 600, 400));

		layout.FindViewFromId("cover").enabled = false;
		Assert.Same(panelBtn, Hit(layout, 150, 100));
		back.Col = new Color(1f, 1f, 1f, 0f);
		Assert.Null(Hit(layout, 600, 400));
		layout.SetDisp(false);
		Assert.Null(Hit(layout, 200, 100));
	}

	// A deep clone shares its source's animation: whichever of the two goes first, the other's animation stays alive.
	[Fact]
	public void DeepClone_SharedAnimationIsDeletedOnlyWithTheLastViewThatDrawsIt()
	{
		foreach (bool originalFirst in new[] { true, false })
		{
			SwfView view = new SwfView();
			SwfView clone = (SwfView)view.DeepClone();
			SpriteAnime anime = view.SpAnime;
			(originalFirst ? view : clone).Destroy();
			Assert.False(anime.IsDelete);
			(originalFirst ? clone : view).Destroy();
			Assert.True(anime.IsDelete);

			SwfView2 view2 = new SwfView2();
			SwfView2 clone2 = (SwfView2)view2.DeepClone();
			anime = view2.Sprite;
			(originalFirst ? view2 : clone2).Destroy();
			Assert.False(anime.IsDelete);
			(originalFirst ? clone2 : view2).Destroy();
			Assert.True(anime.IsDelete);
		}
	}

	// A screen's frame for a UnitLayout2 screen (as VillageLoginBonusDisp2D runs its units).
	public class UnitScreen : MonoBehaviour
	{
		public Layout2TouchManager TouchMgr;
		public Disp2DScreen2 Screen;

		public static UnitScreen Open()
		{
			UnitScreen frame = new GameObject("ViewTests").AddComponent<UnitScreen>();
			frame.TouchMgr = new Layout2TouchManager { Enable = true };
			frame.Screen = new Disp2DScreen2(frame.TouchMgr);
			frame.Screen.SetDisp(true);
			frame.Screen.SetTouchCheck(true);
			return frame;
		}

		void Update()
		{
			TouchMgr.TouchCheckListClear();
			Screen.Update(AppEnv.GetFrameSec());
			Screen.Draw();
			TouchMgr.Update();
		}
	}

	// The back button's unit (ComCommBtnBackUnitLayout2 with its layout from the reference data): each display
	// switch decides whether the button is shown, in which colour, and whether a tap reaches the screen.
	[Fact]
	public void UnitLayout2_DisplaySwitchDecidesWhatIsShownGreyedAndTouchable()
	{
		const string KEY = "common_hd_bt_back_layout";
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.LoadXml(Xml("t2_unit_layout.xml"));
		DataReferenceResource.RemoveViewTemplateItem(KEY);	// the shipped one, once a screen has loaded it
		DataReferenceResource.AddViewTemplateItem(KEY, new ViewTemplateItem(doc));
		UnitScreen frame = UnitScreen.Open();
		ComCommBtnBackUnitLayout2 back = new ComCommBtnBackUnitLayout2(true, frame.Screen);
		int pressed = 0;
		try {
			UnitLayout2 unit = back.CreateUnit("unit_back", -1, Render2DManager.eLayer.BOTTOM, true, frame.TouchMgr, info => pressed++);
			const string BTN = ComCommBtnBackUnitLayout2.ID_BTN_BACK;
			ButtonView2 view = unit.GetButtonEvent(BTN).ButtonView;
			Application.RunFrames(1);

			GameStart.Tap(100, 550);
			Assert.Equal(1, pressed);

			unit.SetButtonEventDisp(BTN, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			GameStart.Tap(100, 550);
			Assert.True(view.IsDisp());
			unit.SetButtonEventDisp(BTN, UnitLayout2.eDISP.GLAYOUT);
			GameStart.Tap(100, 550);
			Assert.True(view.IsDisp());
			Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1f), view.OffsetColor);
			unit.SetButtonEventDisp(BTN, UnitLayout2.eDISP.INVISIBLE);
			unit.SetButtonEventDisp(BTN, UnitLayout2.eDISP.NONE);
			GameStart.Tap(100, 550);
			Assert.False(view.IsDisp());
			Assert.Equal(1, pressed);

			unit.SetButtonEventDisp(BTN, UnitLayout2.eDISP.VISIBLE);
			Assert.Equal(Color.white, view.OffsetColor);
			unit.AddRefView("grp", new[] { "grp" }, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			GameStart.Tap(100, 550);
			Assert.Equal(1, pressed);
			unit.SetRefViewDisp("grp", UnitLayout2.eDISP.VISIBLE);
			GameStart.Tap(100, 550);
			Assert.Equal(2, pressed);
		} finally {
			back.DeleteUnit();
			DataReferenceResource.RemoveViewTemplateItem(KEY);
			UnityEngine.Object.Destroy(frame.gameObject);
			Application.RunFrames(1);
		}
	}

	// The bar's soldier entry (ComSelListSolUnitLayout2 on the shipped sel_list_sub_sol_recruit layout), shown for hiring:
	// the soldier kind set on it shows that kind's icon.
	[Fact]
	public void SolUnit_SoldierKindSetOnAHiringEntryShowsItsIcon()
	{
		UnitScreen frame = UnitScreen.Open();
		ComSelListSolUnitLayout2 entry = new ComSelListSolUnitLayout2(false, frame.Screen);
		try {
			UnitLayout2 unit = entry.CreateUnit("unit_panel", 0, Render2DManager.eLayer.BOTTOM, true, frame.TouchMgr, info => { });
			entry.ResetDisp(ComSelListSolUnitLayout2.eDispType.SCOUT);
			entry.SetSoldierKind(ComSelListSolUnitLayout2.eSoldierKindId.BOW);
			Assert.True(unit.GetViewBase(new[] { "sel_list_set_sol_00", "icon_common_unit_sol" }).IsDisp());
		} finally {
			entry.DeleteUnit();
			UnityEngine.Object.Destroy(frame.gameObject);
			Application.RunFrames(1);
		}
	}

	// The select list's cover (ComSelListMaskUnitLayout2 on the shipped sel_list_cover layout) in a material list, as
	// ComDisp2DSelUnitWindow shows it once a material is chosen: its decide button takes the tap where it stands.
	[Fact]
	public void SelListCover_MaterialListsDecideButtonTakesTheTap()
	{
		UnitScreen frame = UnitScreen.Open();
		ComSelListMaskUnitLayout2 mask = new ComSelListMaskUnitLayout2(false, frame.Screen);
		string pressed = null;
		try {
			UnitLayout2 unit = mask.CreateUnit("unit_mask", -1, Render2DManager.eLayer.BOTTOM, true, frame.TouchMgr, info => pressed = info.ID);
			mask.ResetMenu(ComSelListMaskUnitLayout2.eMenuType.MTRL_SEL);
			unit.SetButtonEventDisp(ComSelListMaskUnitLayout2.ID_BTN_SOLD_DECIDE, UnitLayout2.eDISP.VISIBLE);
			Application.RunFrames(2);
			GameStart.Tap(760, 600);
			Assert.Equal(ComSelListMaskUnitLayout2.ID_BTN_SOLD_DECIDE, pressed);
		} finally {
			mask.DeleteUnit();
			UnityEngine.Object.Destroy(frame.gameObject);
			Application.RunFrames(1);
		}
	}
}
