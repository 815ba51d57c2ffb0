/*
 * Shows a modal village facility window for level-up, build or level-up completion, stop
 * confirmation and time shortening, and reports which button closed it. InitStart only queues
 * texture loads and stores the InitParam. The caller then calls ContMain every frame: it polls the
 * loader, builds the layout once in InitFlashData, runs the Setup method for the layout type and
 * plays the open animation. A button press records an eInputType and either opens a ComAlart
 * sub-window or starts the close animation. When that animation ends, SetFinish tears the window
 * down over two frames, and only then does GetInputButton return the recorded input.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComDisp2DInfoConst
{
	//============================================================
	private InitParam m_InitParam = null;
	/// <summary>
	/// Render layer for the main and ANIM_BASE units; InitStart overwrites it with its layer
	/// argument.
	/// </summary>
	Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CEN_TOP;

	//============================================================
	private const string PATH_LAYOUT = "Layout/layout/";
	private const string PATH_TEX = "Layout/tex/";

	/// <summary>
	/// Key of the unit that holds every text, button, image and sprite control; all Setup and
	/// SetText/SetButton helpers fetch it by this key.
	/// </summary>
	private const string UNIT_BASE = "-1";
	/// <summary>
	/// Wrapper unit that UNIT_BASE is attached into, so the open and close animations move the
	/// whole window.
	/// </summary>
	private const string ANIM_BASE = "UNIT_ANIM_BASE";
	/// <summary>
	/// Units built from the on and off layouts on the BOTTOM layer; SetOpenCloseAnime names them as
	/// the animation to play on ANIM_BASE.
	/// </summary>
	private const string ANIM_OPEN = "UNIT_ANIM_OPEN";
	private const string ANIM_CLOSE = "UNIT_ANIM_CLOSE";
	//============================================================

	private VillageTextureAssetLoader m_TALoader = null;
	/// <summary>
	/// The screen is built on this touch manager, so both share one touch list; both are created in
	/// InitStart and set to null in SetFinish.
	/// </summary>
	nsComDisp2DScreen.Disp2DScreen2 m_Screen = null;
	Layout2TouchManager m_TouchManager = null;

	/// <summary>
	/// Both arrays are indexed by eSpAnime; each SwfView2 is given the SpriteAnime at the same
	/// index as its Sprite in InitFlashData.
	/// </summary>
	SpriteAnime[] m_SpriteAnime = null;
	SwfView2[] m_SwfView = null;
	/// <summary>
	/// Per-button tutorial limit, indexed by eAbLayout. Each entry starts as NONE and is only ever
	/// set to OFF, so a button grayed by a limit stays grayed until the window closes.
	/// </summary>
	ComTutorial.eLimitType[] m_ButtonLimitType = null;

	/// <summary>
	/// Last button result; ChkDispClear reads it to end the window and GetInputButton returns it
	/// after teardown.
	/// </summary>
	eInputType m_InputType;
	eLayoutType m_LayoutType;

	/// <summary>
	/// m_DispFg is true from InitStart until SetFinish completes; m_DispReq goes false when a
	/// closing input is seen and starts the teardown.
	/// </summary>
	bool m_DispFg;
	bool m_DispReq;
	/// <summary>
	/// Stays false until the loader reports ready; until then ContMain only polls LoadAsset.
	/// </summary>
	bool m_AssetLoaded;
	/// <summary>
	/// Lets SetFinish run in two stages: first call hides the texts and clears this, second call
	/// releases everything.
	/// </summary>
	bool m_TextDispFg;
	/// <summary>
	/// True while the close animation plays; ContMain waits for it to clear before calling
	/// SetFinish.
	/// </summary>
	bool m_CloseAnimeFg;
	/// <summary>
	/// True while a ComAlart window opened by InitSubWindow is up; touch input to this window is
	/// not updated meanwhile.
	/// </summary>
	bool m_SubWindowFg;
	/// <summary>
	/// Copied from InitParam; false grays out or hides the action buttons depending on layout type.
	/// </summary>
	bool m_ButtonEnable = true;

	//============================================================
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP;
	private const float DISP_MIN_SEC = (1.0f);//最小表示（何かあった時用に）
	public bool DispFg { get { return m_DispFg; } }

	//============================================================
	private enum eSpAnime
	{
		/// <summary>
		/// Sprite slots. The enum order must match sp_id_list and sp_order_list in InitFlashData,
		/// because those arrays are read by the same index.
		/// </summary>
		COMP1,
		COMP2,
		SLOT,
		UP1,
		UP2,
		UP3,
		UP4,
		NUM,
	}

	/// <summary>
	/// Text slots. Each value's number n becomes the control key "TXT_n", and text_id_list in
	/// InitFlashData must list the layout path for every value in this exact order (58 entries), or
	/// the wrong text or an index error follows.
	/// </summary>
	private enum eViewText
	{
		EXPLAIN,
		COST,
		NEED_TIME,
		TITLE,

		TIME_TOP,
		TIME,

		MATERIAL_TOP,
		MATERIAL,

		MONEY_TOP,
		MONEY,

		ITEM_TOP,
		ITEM_01,
		ITEM_02,
		ITEM_03,
		ITEM_04,
		ITEM_HAVE_01,
		ITEM_HAVE_02,
		ITEM_HAVE_03,
		ITEM_HAVE_04,
		ITEM_NEED_01,
		ITEM_NEED_02,
		ITEM_NEED_03,
		ITEM_NEED_04,
		ITEM_MUL_01,
		ITEM_MUL_02,
		ITEM_MUL_03,
		ITEM_MUL_04,
		ITEM_NAME_01,
		ITEM_NAME_02,
		ITEM_NAME_03,
		ITEM_NAME_04,

		NEED_LV_TOP,//必要撃鱗Lv.
		NEED_LV,

		STAT_NAME_01,
		STAT_NAME_02,
		STAT_NAME_03,
		STAT_NAME_04,

		ORG_PARAM_01,
		ORG_PARAM_02,
		ORG_PARAM_03,
		ORG_PARAM_04,

		ARROW_01,
		ARROW_02,
		ARROW_03,
		ARROW_04,

		AFT_PARAM_01,
		AFT_PARAM_02,
		AFT_PARAM_03,
		AFT_PARAM_04,

		JITAN_TOP,
		JITAN_TIME,
		JITAN,

		JITAN1_TIME,
		JITAN1_MAG_STONE,

		JITAN2_TIME,
		JITAN2_MAG_STONE,

		JITAN3_TIME,
		JITAN3_MAG_STONE,

		NUM,
	}

	/// <summary>
	/// Button slots. The number n becomes the key "BTN_n" and is also the number ContCbButtonEvent
	/// receives; button_id_list and se_list must keep this order and count (10).
	/// </summary>
	private enum eAbLayout
	{
		EXIT,
		DECIDE,
		NO,
		OK,
		CANCEL,

		BUILD,
		LEVELUP,

		MAG_STONE1,
		MAG_STONE2,
		MAG_STONE3,

		BUTTON_NUM,

		/// <summary>
		/// NUM equals BUTTON_NUM, so both bound the same ten buttons.
		/// </summary>
		NUM = BUTTON_NUM,
	}

	/// <summary>
	/// Results returned to the caller; several buttons collapse onto one value (OK and DECIDE give
	/// DECIDE, NO and CANCEL give CANCEL).
	/// </summary>
	public enum eInputType
	{
		NONE,
		EXIT,
		DECIDE,
		CANCEL,

		BUILD,
		LEVELUP,

		MAG_STONE1,
		MAG_STONE2,
		MAG_STONE3,

		DEVELOP,

		NUM,
	}

	public enum eLayoutAnime
	{
		BASE,
		OPEN,
		CLOSE,

		NUM,
	}

	/// <summary>
	/// Chooses which Setup method, texts and buttons InitFlashData shows.
	/// </summary>
	public enum eLayoutType
	{
		LEVELUP,//施設レベルアップ
		LEVELUP_COMP,//施設レベルアップ完了
		CONST_COMP,//建設完了
		CONST_STOP, //建設中断待ち
		LEVELUP_STOP, //レベルアップ中断待ち
		JITAN,

		NUM,
	}
	//============================================================

	/// <summary>
	/// 初期化
	/// </summary>
	public void InitStart(eLayoutType layout_type, InitParam init_param, Render2DManager.eLayer layer = DEFAULT_LAYER)
	{
		// A second InitStart while the window is still shown is ignored, so an open window is
		// never rebuilt over itself.
		if ( m_DispFg == true ) return;

		// Fresh screen, arrays and loader on every open, because SetFinish sets them all to null.
		m_TouchManager = new Layout2TouchManager();
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(m_TouchManager);

		m_SpriteAnime = new SpriteAnime[(int)eSpAnime.NUM];
		m_SwfView = new SwfView2[(int)eSpAnime.NUM];
		m_ButtonLimitType = new ComTutorial.eLimitType[(int)eAbLayout.BUTTON_NUM];

		// ToString is not overridden here, so the loader is tagged with this class's type name.
		m_TALoader = new VillageTextureAssetLoader(ToString());

		m_LayoutType = layout_type;
		m_Layer = layer;
		m_ButtonEnable = init_param.m_ButtonEnable;

		m_InitParam = init_param;

		//何でもよさそうだからAssetの読み込みに使えそうなのあったのを使う
		m_TALoader.AddLoadLayoutTexture("common_const_ico_pack");
		m_TALoader.AddLoadLayoutUvList("common_const_ico_pack_uvlist");
		m_TALoader.AddLoadLayoutTexture("win_mura02_pack");
		m_TALoader.AddLoadLayoutUvList("win_mura02_pack_uvlist");

		for ( int i = 0; i < (int)eSpAnime.NUM; i++ )
		{
			m_SpriteAnime[i] = new SpriteAnime();
		}
		// All buttons start with no tutorial limit; ChkButtonDispUpdate switches some to OFF.
		for ( int i = 0; i < m_ButtonLimitType.Length; i++ )
		{
			m_ButtonLimitType[i] = ComTutorial.eLimitType.NONE;
		}

		// m_DispReq true keeps ContMain from starting the teardown; m_AssetLoaded false makes the
		// next ContMain poll the loader.
		m_TouchManager.Enable = true;
		m_InputType = eInputType.NONE;
		m_DispFg = true;
		m_DispReq = true;
		m_TextDispFg = true;
		m_AssetLoaded = false;
	}

	/// <summary>
	/// 完了
	/// </summary>
	public void SetFinish()
	{
		// Nothing to close if InitStart never ran or teardown already finished.
		if ( m_DispFg == false ) return;

		// First stage: hide every text control and return, so the texts disappear one frame before
		// the units are cleared; ContMain calls again next frame for the second stage.
		if ( m_TextDispFg == true )
		{
			for ( eViewText i = eViewText.EXPLAIN; i < eViewText.NUM; i++ )
			{
				SetTextViewDisp(m_Screen.GetUnit(UNIT_BASE), i, false);
			}
			m_TextDispFg = false;
			return;
		}

		// Second stage: sprites are deleted before the screen is cleared, and the loader reference
		// is ended before Unload so the textures can be released.
		for ( int i = 0; i < (int)eSpAnime.NUM; i++ )
		{
			if(m_SpriteAnime[i] != null)m_SpriteAnime[i].Delete();
		}
		m_Screen.Clear();
		m_TouchManager.Clear();

		m_Screen = null;
		m_TouchManager = null;

		m_SpriteAnime = null;
		m_SwfView = null;
		m_ButtonLimitType = null;

		m_TALoader.EndReference();
		m_TALoader.Unload();

		m_TALoader = null;

		// Runs last, after every reference held by this window has been dropped.
		ResourceManager.Instance.UnloadUnusedAssets ();

		// After this, GetInputButton starts returning m_InputType to the caller.
		m_DispFg = false;
		m_DispReq = false;
	}

	//Flashからのデータセット
	private void InitFlashData()
	{
		// Draw order shared by all four units created below.
		uint order = 5;

		// Texture sets for the main layout; the first two match the packs queued in InitStart.
		nsComDisp2DScreen.UnitLayoutPath base_path = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_mura/win_mura02_layout"
			, new nsComDisp2DScreen.TexUVPath[]
			{
				new nsComDisp2DScreen.TexUVPath("win_mura02_pack", "win_mura02_pack_uvlist"),
				new nsComDisp2DScreen.TexUVPath("common_const_ico_pack", "common_const_ico_pack_uvlist"),
				new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist"),
			});
		nsComDisp2DScreen.UnitLayoutPath off_path = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_mura/win_mura_off_layout"
			, new nsComDisp2DScreen.TexUVPath[]
			{
				new nsComDisp2DScreen.TexUVPath("win_mura02_pack", "win_mura02_pack_uvlist"),
				new nsComDisp2DScreen.TexUVPath("common_const_ico_pack", "common_const_ico_pack_uvlist"),
				new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist"),
			});

		// The close and open layouts load no textures; they are used only as animation sources.
		nsComDisp2DScreen.UnitLayoutPath close_path = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_mura/win_mura_off_layout", null);
		nsComDisp2DScreen.UnitLayoutPath open_path = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_mura/win_mura_on_layout", null);

		// One entry per eViewText value, in enum order; a two-element entry names a parent view
		// and the text inside it, so the same text name (for example tx_win_cost_item_count_p) is
		// told apart by its parent.
		string[][] text_id_list = new string[][]
		{
			new string[]{"tx_expln"},
			new string[]{"tx_hd_cost"},
			new string[]{"tx_need_time"},
			new string[]{"tx_title"},

			new string[]{"win_time", "tx_win_mura_time_hd"},
			new string[]{"win_time", "tx_win_mura_time"},

			new string[]{"win_set_lvup_cost", "tx_win_mura_mtrl_hd"},
			new string[]{"win_set_lvup_cost", "tx_win_mura_mtrl"},

			new string[]{"tx_win_mura_gold_hd"},
			new string[]{"tx_win_mura_gold"},

			new string[]{"win_set_lvup_cost", "tx_win_mura_item_hd"},
			new string[]{"tx_win_mura_item_1"},
			new string[]{"tx_win_mura_item_2"},
			new string[]{"tx_win_mura_item_3"},
			new string[]{"tx_win_mura_item_4"},
			new string[]{"win_cost_item_1", "tx_win_cost_item_count_p"},
			new string[]{"win_cost_item_2", "tx_win_cost_item_count_p"},
			new string[]{"win_cost_item_3", "tx_win_cost_item_count_p"},
			new string[]{"win_cost_item_4", "tx_win_cost_item_count_p"},
			new string[]{"win_cost_item_1", "tx_win_cost_item_count_c"},
			new string[]{"win_cost_item_2", "tx_win_cost_item_count_c"},
			new string[]{"win_cost_item_3", "tx_win_cost_item_count_c"},
			new string[]{"win_cost_item_4", "tx_win_cost_item_count_c"},
			new string[]{"win_cost_item_1", "tx_win_cost_item_x"},
			new string[]{"win_cost_item_2", "tx_win_cost_item_x"},
			new string[]{"win_cost_item_3", "tx_win_cost_item_x"},
			new string[]{"win_cost_item_4", "tx_win_cost_item_x"},
			new string[]{"win_cost_item_1", "tx_win_cost_item_name"},
			new string[]{"win_cost_item_2", "tx_win_cost_item_name"},
			new string[]{"win_cost_item_3", "tx_win_cost_item_name"},
			new string[]{"win_cost_item_4", "tx_win_cost_item_name"},

			new string[]{"win_set_lvup_cost", "tx_win_mura_lv_hd"},
			new string[]{"win_set_lvup_cost", "tx_win_mura_lv"},

			new string[]{"win_const_stats_1", "tx_const_stats_hd"},
			new string[]{"win_const_stats_2", "tx_const_stats_hd"},
			new string[]{"win_const_stats_3", "tx_const_stats_hd"},
			new string[]{"win_const_stats_4", "tx_const_stats_hd"},

			new string[]{"win_const_stats_1", "tx_const_stats"},
			new string[]{"win_const_stats_2", "tx_const_stats"},
			new string[]{"win_const_stats_3", "tx_const_stats"},
			new string[]{"win_const_stats_4", "tx_const_stats"},

			new string[]{"win_const_stats_1", "tx_const_stats_arrow"},
			new string[]{"win_const_stats_2", "tx_const_stats_arrow"},
			new string[]{"win_const_stats_3", "tx_const_stats_arrow"},
			new string[]{"win_const_stats_4", "tx_const_stats_arrow"},

			new string[]{"win_const_stats_1", "tx_const_stats_up"},
			new string[]{"win_const_stats_2", "tx_const_stats_up"},
			new string[]{"win_const_stats_3", "tx_const_stats_up"},
			new string[]{"win_const_stats_4", "tx_const_stats_up"},

			new string[]{"win_time_l", "tx_win_mura_time_l_hd"},
			new string[]{"win_time_l", "tx_win_mura_time_l"},
			new string[]{"tx_soku_guide"},

			new string[]{"btn_jitan01", "btn_tx_resulttime"},
			new string[]{"btn_jitan01", "tx_need_gesho"},
			new string[]{"btn_jitan02", "btn_tx_resulttime"},
			new string[]{"btn_jitan02", "tx_need_gesho"},
			new string[]{"btn_jitan03", "btn_tx_resulttime"},
			new string[]{"btn_jitan03", "tx_need_gesho"},
		};

		// One entry per eAbLayout value; the first name is the button view, the second its part
		// inside it.
		string[][] button_id_list = new string[][]
		{
			new string[]{"btn_close", "btn_01"},
			new string[]{"btn_yes", "btn_02_1"},
			new string[]{"btn_no", "btn_02_2"},
			new string[]{"btn_ok", "btn"},
			new string[]{"btn_win_cancel", "btn"},
			new string[]{"btn_start", "btn_04_1"},
			new string[]{"btn_lvup", "btn_04_2"},

			new string[]{"btn_jitan01", "btn_03"},
			new string[]{"btn_jitan02", "btn_03"},
			new string[]{"btn_jitan03", "btn_03"},
		};

		// Sound per button, same order as button_id_list.
		nsComDisp2DScreen.UnitLayout2Define.ePresetSE[] se_list = new nsComDisp2DScreen.UnitLayout2Define.ePresetSE[]
		{
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.WIN_CLOSE,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CLOSE,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.CLOSE,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,

			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
			nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,
		};

		// Image names for the width and height images; the Setup methods select one by a
		// zero-based number.
		string[] size_list = new string[]
		{
			"parts_win_size_1",
			"parts_win_size_2",
			"parts_win_size_3",
			"parts_win_size_4",
			"parts_win_size_5",
		};

		// View paths of the sprite views, in eSpAnime order; the four UP entries differ only by
		// their parent stats view.
		string[][] sp_id_list = new string[][]
		{
			new string[]{"win_mura_font_const"},
			new string[]{"win_mura_font_lvup"},
			new string[]{"win_mura_slot"},
			new string[]{"win_const_stats_1", "win_mura_up"},
			new string[]{"win_const_stats_2", "win_mura_up"},
			new string[]{"win_const_stats_3", "win_mura_up"},
			new string[]{"win_const_stats_4", "win_mura_up"},
		};

		// First argument to SetAnime for each sprite slot; the four UP slots share the value 3.
		int[] sp_order_list = new int[]
		{
			0,
			1,
			2,
			3,
			3,
			3,
			3,
		};

		//==================================================
		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		// Main unit; every control added below is looked up later by the keys given here.
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.CreateUnit(UNIT_BASE, new nsComDisp2DScreen.UnitLayoutResource(base_path),
			order, m_Layer);

		// Registers "TXT_0" to "TXT_57", each drawn in sprite mode.
		for ( int i = 0; i < (int)eViewText.NUM; i++ )
		{
			TextView2 text_view2 = unit_base.AddTextCtrl("TXT_" + i.ToString(), text_id_list[i]);
			text_view2.DrawMode = ViewBase2.eDrawMode.SPRITE;
		}

		// Registers "BTN_0" to "BTN_9", each calling ContCbButtonEvent on touch-up with its
		// eAbLayout number.
		for ( int i = 0; i < (int)eAbLayout.BUTTON_NUM; i++ )
		{
			RegButtonEvent(unit_base, (eAbLayout)i, button_id_list[i], se_list[i]);
		}

		//施設画像
		unit_base.AddImageCtrl("FAC_ICON", new string[]{"com_const_000"},VillageMapTable.m_FaciIconList, 0);

		//表示切り替え用
		unit_base.AddRefView("VIEW_LVUP", new string[] { "win_set_lvup_cost" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		// Section groups, all hidden here; each Setup method makes visible only those its layout
		// uses.
		unit_base.AddRefView("VIEW_LVCOMP", new string[] { "win_size" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit_base.AddRefView("VIEW_TIME", new string[] { "win_time" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit_base.AddRefView("VIEW_GRID", new string[] { "parts_win_grid" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		unit_base.AddRefView("VIEW_JITAN", new string[] { "win_time_l" }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

		//昇格横幅縦
		unit_base.AddImageCtrl("IMG_W", new string[] { "parts_win_size_w" }, size_list);
		// Width and height images both register the same size name list.
		unit_base.AddImageCtrl("IMG_H", new string[] { "parts_win_size_t" }, size_list);

		//ステータスの星
		for ( int i = 0; i < 4; i++ )
		{
			// Builds keys like "IMG_STAR_ORG_23" from the stats row i (0 to 3) and the star j (0
			// to 4); each star view starts hidden.
			string stats = "win_const_stats_" + (i + 1).ToString();

			for ( int j = 0; j < 5; j++ )
			{
				string org = "parts_win_star_" + (j + 1).ToString();
				string aft = "parts_win_star_up_" + (j + 1).ToString();
				unit_base.AddRefView("IMG_STAR_ORG_" + i.ToString() + j.ToString(), new string[] { stats, org }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				unit_base.AddRefView("IMG_STAR_AFT_" + i.ToString() + j.ToString(), new string[] { stats, aft }, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}
		}

		//スプライト
		for ( int i = 0; i < (int)eSpAnime.NUM; i++ )
		{
			// Each sprite plays from the same animation list and is hidden until a Setup method
			// starts it.
			m_SpriteAnime[i].SetAnime(sp_order_list[i], nsWIN_MURA.win_mura_anm_data.AnmList, 437);
			m_SpriteAnime[i].UseAnimeMatrix = true;
			m_SwfView[i] = unit_base.GetViewBase(sp_id_list[i]) as SwfView2;
			m_SwfView[i].Sprite = m_SpriteAnime[i];
			m_SwfView[i].SetDisp(false);
		}

		//ステータスの施設アイコンは初期非表示
		for ( int i = 0; i < 4; i++ )
		{
			string stats_id = "win_const_stats_" + (i + 1).ToString();
			// The facility icon inside each stats row starts hidden.
			unit_base.SetViewDisp(new string[] { stats_id, "icon_common_unit" }, false);
		}

		unit_base.SetRootDisp(true);
		unit_base.SetTouchCheck(true);

		// All texts and buttons start hidden; SetTextDisp and SetButtonDisp then show only what
		// the layout type needs.
		for ( eViewText i = eViewText.EXPLAIN; i < eViewText.NUM; i++ )
		{
			SetTextViewDisp(unit_base, i, false);
		}

		//ボタンは以下以外非表示
		for ( eAbLayout i = eAbLayout.EXIT; i < eAbLayout.BUTTON_NUM; i++ )
		{
			SetButtonViewDisp(unit_base, i, false);
		}

		// A negative icon id keeps the default image; the same negative test hides the title and
		// skips the explanation.
		if ( m_InitParam.m_IconId >= 0 )
		{
			unit_base.SetImageCtrlNo("FAC_ICON", m_InitParam.m_IconId);
		}
		if ( m_InitParam.m_TitleTextNo >= 0 )
		{
			SetTextViewDisp(unit_base, eViewText.TITLE, true);
			unit_base.SetTextCtrlUseRichColor2("TXT_" + ((int)eViewText.TITLE).ToString());
			SetTextViewText(unit_base, eViewText.TITLE, m_InitParam.GetTitleTextCombine());
		}
		if ( m_InitParam.m_ExplainTextNo >= 0 )
		{
			SetTextViewText(unit_base, eViewText.EXPLAIN, m_InitParam.GetExplainTextCombine());
		}

		// Setup methods run after all controls exist, because they address them by "TXT_n" keys
		// and through m_SpriteAnime and m_SwfView.
		if ( m_LayoutType == eLayoutType.LEVELUP ) SetupLevelup();
		else if ( m_LayoutType == eLayoutType.LEVELUP_COMP ) SetupLevelupComp();
		else if ( m_LayoutType == eLayoutType.CONST_COMP ) SetupConstComp();
		else if ( m_LayoutType == eLayoutType.CONST_STOP || m_LayoutType == eLayoutType.LEVELUP_STOP ) SetupStop();
		else if ( m_LayoutType == eLayoutType.JITAN ) SetupJitan();

		//もう1枚、アニメーション用
		unit_base = m_Screen.CreateUnit(ANIM_BASE, new nsComDisp2DScreen.UnitLayoutResource(off_path), order, m_Layer);
		unit_base.SetRootDisp(true);
		unit_base.SetTouchCheck(true);

		//UNIT、アニメーション後に使うようだのぉ
		nsComDisp2DScreen.UnitLayout2 unit_close = m_Screen.CreateUnit(ANIM_CLOSE, new nsComDisp2DScreen.UnitLayoutResource(close_path), order, Render2DManager.eLayer.BOTTOM);
		nsComDisp2DScreen.UnitLayout2 unit_open = m_Screen.CreateUnit(ANIM_OPEN, new nsComDisp2DScreen.UnitLayoutResource(open_path), order, Render2DManager.eLayer.BOTTOM);

		// Attaches UNIT_BASE into ANIM_BASE at its "win_mura_info" view, so animating ANIM_BASE
		// also moves the main window.
		m_Screen.AddUnit(ANIM_BASE, new string[]{"win_mura_info"}, m_Screen.GetUnit(UNIT_BASE), true);

		//==================================================

		SetTextDisp();
		SetButtonDisp();

		m_InputType = eInputType.NONE;
	}

	/// <summary>
	/// レベルアップ
	/// </summary>
	private void SetupLevelup()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);
		// The owned facility supplies the build kind, type and current level for the status rows.
		OwnerFac fac = ComUser.GetOwnerFacFromId(m_InitParam.m_OwnerId);

		//表示切り替え設定
		unit_base.SetRefViewDisp("VIEW_LVUP", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		unit_base.SetRefViewDisp("VIEW_TIME", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
		unit_base.SetRefViewDisp("VIEW_GRID", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		//テキスト設定
		SetTextViewText(unit_base, eViewText.TIME_TOP, "完成までの時間");
		// Time, material and item texts come from InitParam; a set state bit turns the matching
		// text red.
		SetTextViewText(unit_base, eViewText.TIME, m_InitParam.GetTimeTextCombine());
		SetTextViewText(unit_base, eViewText.MATERIAL_TOP, "必要資材");
		SetTextViewText(unit_base, eViewText.MATERIAL, m_InitParam.m_MaterialText);
		if ( m_InitParam.IsStateFlag(InitParam.eState.MATERIAL) == true )
		{
			SetTextViewColor(unit_base, eViewText.MATERIAL, ComDefineData.m_TextRed);
		}

		SetTextViewText(unit_base, eViewText.ITEM_TOP, "必要素材");
		// Item i fills row i of the ITEM_*_0n slots and checks state bit ITEM_01 + i; there are
		// four rows.
		for ( int i = 0; i < m_InitParam.m_ItemTextList.Count; i++ )
		{
			InitParam.ITEM item = m_InitParam.m_ItemTextList[i];
			SetTextViewText(unit_base, eViewText.ITEM_HAVE_01 + i, item.have);
			SetTextViewText(unit_base, eViewText.ITEM_NEED_01 + i, item.need);
			SetTextViewText(unit_base, eViewText.ITEM_MUL_01 + i, "×");
			SetTextViewText(unit_base, eViewText.ITEM_NAME_01 + i, item.name);

			if ( m_InitParam.IsStateFlag(InitParam.eState.ITEM_01 + i) == true )
			{
				SetTextViewColor(unit_base, eViewText.ITEM_HAVE_01 + i, ComDefineData.m_TextRed);
				SetTextViewColor(unit_base, eViewText.ITEM_NEED_01 + i, ComDefineData.m_TextRed);
				SetTextViewColor(unit_base, eViewText.ITEM_MUL_01 + i, ComDefineData.m_TextRed);
				SetTextViewColor(unit_base, eViewText.ITEM_NAME_01 + i, ComDefineData.m_TextRed);
			}
		}
		// With no items, only the first name slot gets the "なし" text.
		if ( m_InitParam.m_ItemTextList.Count == 0 )
		{
			SetTextViewText(unit_base, eViewText.ITEM_NAME_01, "なし");
		}

		SetTextViewText(unit_base, eViewText.NEED_LV_TOP, "必要撃鱗Lv.");
		// A required level below 1 is shown as 1; for example 0 gives "1".
		SetTextViewText(unit_base, eViewText.NEED_LV, Mathf.Max(m_InitParam.m_NeedSymbolLv, 1).ToString());
		if ( m_InitParam.IsStateFlag(InitParam.eState.SYMBOL) == true )
		{
			SetTextViewColor(unit_base, eViewText.NEED_LV_TOP, ComDefineData.m_TextRed);
			SetTextViewColor(unit_base, eViewText.NEED_LV, ComDefineData.m_TextRed);
		}

		//星の表示
		{
			string name, org, aft, arrow;
			// Current level and next level; the row text and stars below compare the two.
			VillageFaciDispParam.Status[] org_status = VillageFaciDispParam.GetStatus(fac.BuildKind, fac.Level);
			//一旦フルへ
			VillageFaciDispParam.Status[] aft_status = VillageFaciDispParam.GetStatus(fac.BuildKind, fac.Level + 1, true, false);

			for ( int i = 0; i < 4; i++ )
			{
				// Rows past the end of org_status keep empty strings, which clears any text left
				// in them.
				name = org = aft = arrow = string.Empty;
				if ( org_status.Length > i )
				{
					VillageFaciDispParam.GetStatusText(fac.BuildType, i, org_status[i], out name, out org);
					VillageFaciDispParam.GetStatusText(fac.BuildType, i, aft_status[i], out name, out aft);
					// The arrow is set only when an INT or FLOAT value changes; otherwise the
					// after-value text is cleared so only the current value shows.
					if ( ( org_status[i].type == VillageFaciDispParam.Status.eType.INT && org_status[i].i_param != aft_status[i].i_param ) ||
						( org_status[i].type == VillageFaciDispParam.Status.eType.FLOAT && org_status[i].f_param != aft_status[i].f_param ) )
					{
						arrow = "→";
					}
					else aft = string.Empty;
				}

				SetTextViewText(unit_base, eViewText.STAT_NAME_01 + i, name);
				SetTextViewText(unit_base, eViewText.ORG_PARAM_01 + i, org);
				SetTextViewText(unit_base, eViewText.ARROW_01 + i, arrow);
				SetTextViewText(unit_base, eViewText.AFT_PARAM_01 + i, aft);

				//星セット
				for ( int j = 0; j < 5; j++ )
				{
					// Star j (0 to 4) is lit when the star count is at least j + 1 and is written
					// to view 4 - j, so stars fill from the last view. For example, a count of 2
					// lights views 4 and 3 and hides 2, 1 and 0.
					nsComDisp2DScreen.UnitLayout2.eDISP org_disp = org_status[i].star < j + 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
					nsComDisp2DScreen.UnitLayout2.eDISP aft_disp = aft_status[i].star < j + 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
					unit_base.SetRefViewDisp("IMG_STAR_ORG_" + i.ToString() + (4 - j).ToString(), org_disp);
					unit_base.SetRefViewDisp("IMG_STAR_AFT_" + i.ToString() + (4 - j).ToString(), aft_disp);
				}

				//ステ上昇傷
				if ( (int)org_status[i].type != 0 && arrow.Length > 0 )
				{
					short no = 0;
					short frame = 1;
					m_SpriteAnime[(int)eSpAnime.UP1 + i].PlayLoopByLabel(no, frame);
					m_SwfView[(int)eSpAnime.UP1 + i].SetDisp(true);
				}
			}
		}
	}

	/// <summary>
	/// 建設
	/// </summary>
	private void SetupConstComp()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);
		// The completed building is shown at level 1 only, with no after-values or arrows.
		OwnerFac fac = ComUser.GetOwnerFacFromId(m_InitParam.m_OwnerId);

		//表示切り替え設定
		unit_base.SetRefViewDisp("VIEW_GRID", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		//昇格コストの横幅縦幅×1の数
		unit_base.SetImageCtrlNo("IMG_W", VillageDefine.GetBuildParam(fac.BuildKind, VillageDefine.eBuildItem.SIZEX) - 1);
		unit_base.SetImageCtrlNo("IMG_H", VillageDefine.GetBuildParam(fac.BuildKind, VillageDefine.eBuildItem.SIZEY) - 1);

		//建設完了の時に使う　ステータス表示
		string name, org, aft, arrow;
		VillageFaciDispParam.Status[] org_status = VillageFaciDispParam.GetStatus(fac.BuildKind, 1, false, false);
		for ( int i = 0; i < 4; i++ )
		{
			name = org = arrow = aft = string.Empty;
			if ( org_status.Length > i )
			{
				VillageFaciDispParam.GetStatusText(fac.BuildType, i, org_status[i], out name, out org);
			}
			SetTextViewText(unit_base, eViewText.STAT_NAME_01 + i, name);
			SetTextViewText(unit_base, eViewText.ORG_PARAM_01 + i, org);
			SetTextViewText(unit_base, eViewText.ARROW_01 + i, arrow);
			SetTextViewText(unit_base, eViewText.AFT_PARAM_01 + i, aft);
			//星セット
			for ( int j = 0; j < 5; j++ )
			{
				nsComDisp2DScreen.UnitLayout2.eDISP org_disp = org_status[i].star < j + 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
				unit_base.SetRefViewDisp("IMG_STAR_ORG_" + i.ToString() + (4 - j).ToString(), org_disp);
			}
		}

		//Flashの見た目に使われているアニメーションアンドアニメーション
		short no = 0;
		short frame = 1;
		m_SpriteAnime[(int)eSpAnime.COMP1].PlayLoopByLabel(no, frame);
		m_SwfView[(int)eSpAnime.COMP1].SetDisp(true);
		no = 0;
		frame = 1;
		m_SpriteAnime[(int)eSpAnime.SLOT].PlayLoopByLabel(no, frame);
		m_SwfView[(int)eSpAnime.SLOT].SetDisp(true);
	}

	/// <summary>
	/// レベルアップ完了
	/// </summary>
	private void SetupLevelupComp()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);
		OwnerFac fac = ComUser.GetOwnerFacFromId(m_InitParam.m_OwnerId);

		//表示切り替え設定
		unit_base.SetRefViewDisp("VIEW_GRID", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		//昇格コストの横幅縦幅×1の数
		unit_base.SetImageCtrlNo("IMG_W", VillageDefine.GetBuildParam(fac.BuildKind, VillageDefine.eBuildItem.SIZEX) - 1);
		unit_base.SetImageCtrlNo("IMG_H", VillageDefine.GetBuildParam(fac.BuildKind, VillageDefine.eBuildItem.SIZEY) - 1);

		//星の表示
		{
			string name, org, aft, arrow;
			// Compares the previous level with the current one, so the rows show what the finished
			// level-up changed.
			VillageFaciDispParam.Status[] org_status = VillageFaciDispParam.GetStatus(fac.BuildKind, fac.Level - 1);
			//一旦フルへ
			VillageFaciDispParam.Status[] aft_status = VillageFaciDispParam.GetStatus(fac.BuildKind, fac.Level, true, false);

			for ( int i = 0; i < 4; i++ )
			{
				name = org = aft = arrow = string.Empty;
				if ( org_status.Length > i )
				{
					// Same row logic as SetupLevelup, but GetStatusText gets false as its last
					// argument here.
					VillageFaciDispParam.GetStatusText(fac.BuildType, i, org_status[i], out name, out org, false);
					VillageFaciDispParam.GetStatusText(fac.BuildType, i, aft_status[i], out name, out aft, false);
					if ( ( org_status[i].type == VillageFaciDispParam.Status.eType.INT && org_status[i].i_param != aft_status[i].i_param ) ||
						( org_status[i].type == VillageFaciDispParam.Status.eType.FLOAT && org_status[i].f_param != aft_status[i].f_param ) )
					{
						arrow = "→";
					}
					else aft = string.Empty;
				}

				SetTextViewText(unit_base, eViewText.STAT_NAME_01 + i, name);
				SetTextViewText(unit_base, eViewText.ORG_PARAM_01 + i, org);
				SetTextViewText(unit_base, eViewText.ARROW_01 + i, arrow);
				SetTextViewText(unit_base, eViewText.AFT_PARAM_01 + i, aft);

				//星セット
				for ( int j = 0; j < 5; j++ )
				{
					nsComDisp2DScreen.UnitLayout2.eDISP org_disp = org_status[i].star < j + 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
					nsComDisp2DScreen.UnitLayout2.eDISP aft_disp = aft_status[i].star < j + 1 ? nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
					unit_base.SetRefViewDisp("IMG_STAR_ORG_" + i.ToString() + (4 - j).ToString(), org_disp);
					unit_base.SetRefViewDisp("IMG_STAR_AFT_" + i.ToString() + (4 - j).ToString(), aft_disp);
				}

				//ステ上昇傷
				if ( (int)org_status[i].type != 0 && arrow.Length > 0 )
				{
					short no = 0;
					short frame = 1;
					m_SpriteAnime[(int)eSpAnime.UP1 + i].PlayLoopByLabel(no, frame);
					m_SwfView[(int)eSpAnime.UP1 + i].SetDisp(true);
				}
			}
		}

		{
			//Flashの見た目に使われているアニメーションアンドアニメーション
			short no = 0;
			short frame = 1;
			// Level-up completion uses COMP2 where build completion uses COMP1, together with the
			// same SLOT sprite.
			m_SpriteAnime[(int)eSpAnime.COMP2].PlayLoopByLabel(no, frame);
			m_SwfView[(int)eSpAnime.COMP2].SetDisp(true);
			no = 0;
			frame = 1;
			m_SpriteAnime[(int)eSpAnime.SLOT].PlayLoopByLabel(no, frame);
			m_SwfView[(int)eSpAnime.SLOT].SetDisp(true);
		}
	}

	/// <summary>
	/// 途中停止
	/// </summary>
	private void SetupStop()
	{
		short no;
		short frame;
		int idx_0, idx_1;
		// A stopped build reuses sprite slot 0 (COMP1) and a stopped level-up slot 1 (COMP2), each
		// given its own image pair through ReplaceImage before it loops.
		if ( m_LayoutType == eLayoutType.CONST_STOP )
		{
			idx_0 = 1720;
			idx_1 = 1721;
			m_SpriteAnime[0].ReplaceImage(idx_0, idx_1);
			no = 0;
			frame = 1;
			m_SpriteAnime[0].PlayLoopByLabel(no, frame);
			m_SwfView[0].SetDisp(true);
		}
		else
		{
			idx_0 = 1722;
			idx_1 = 1723;
			m_SpriteAnime[1].ReplaceImage(idx_0, idx_1);
			no = 0;
			frame = 1;
			m_SpriteAnime[1].PlayLoopByLabel(no, frame);
			m_SwfView[1].SetDisp(true);
		}
	}

	/// <summary>
	/// 時短
	/// </summary>
	private void SetupJitan()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);
		OwnerFac fac = ComUser.GetOwnerFacFromId(m_InitParam.m_OwnerId);

		//時短のみ
		unit_base.SetRefViewDisp("VIEW_JITAN", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);

		SetTextViewText(unit_base, eViewText.JITAN_TOP, "完成までの残り時間");
		SetTextViewText(unit_base, eViewText.JITAN_TIME, m_InitParam.GetTimeTextCombine());
		SetTextViewText(unit_base, eViewText.JITAN, m_InitParam.GetExplainTextCombine());

		short no;
		short frame;
		int idx_0, idx_1;
		// Level 0 means the facility is still being built, so it picks the same slot 0 images as a
		// stopped build; any other level picks the slot 1 images.
		if ( fac.Level == 0 )
		{
			idx_0 = 1720;
			idx_1 = 1721;
			m_SpriteAnime[0].ReplaceImage(idx_0, idx_1);
			no = 0;
			frame = 1;
			m_SpriteAnime[0].PlayLoopByLabel(no, frame);
			m_SwfView[0].SetDisp(true);
		}
		else
		{
			idx_0 = 1722;
			idx_1 = 1723;
			m_SpriteAnime[1].ReplaceImage(idx_0, idx_1);
			no = 0;
			frame = 1;
			m_SpriteAnime[1].PlayLoopByLabel(no, frame);
			m_SwfView[1].SetDisp(true);
		}
	}

	//単純な表示をする
	private void SetTextDisp()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);

		// black is reused as the current text color and reset to Color.black before each group,
		// because a set state bit may have turned it red.
		Color black = Color.black;
		Color green = Color.green;

		switch ( m_LayoutType )
		{
			case eLayoutType.LEVELUP:
				SetTextViewDisp(unit_base, eViewText.TIME_TOP, true);
				SetTextViewDisp(unit_base, eViewText.TIME, true);

				SetTextViewDisp(unit_base, eViewText.MATERIAL_TOP, true);
				SetTextViewDisp(unit_base, eViewText.MATERIAL, true);
				if ( m_InitParam.IsStateFlag(InitParam.eState.MATERIAL) == true )
				{
					black = ComDefineData.m_TextRed;
				}
				SetTextViewColor(unit_base, eViewText.MATERIAL, black);

				SetTextViewDisp(unit_base, eViewText.ITEM_TOP, true);
				// Only rows up to the item count are shown, matching the rows SetupLevelup filled.
				for ( int i = 0; i < m_InitParam.m_ItemTextList.Count; i++ )
				{
					SetTextViewDisp(unit_base, eViewText.ITEM_HAVE_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ITEM_NEED_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ITEM_MUL_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ITEM_NAME_01 + i, true);
					black = Color.black;
					if ( m_InitParam.IsStateFlag(InitParam.eState.ITEM_01 + i) == true )
					{
						black = ComDefineData.m_TextRed;
					}
					SetTextViewColor(unit_base, eViewText.ITEM_HAVE_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ITEM_NEED_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ITEM_MUL_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ITEM_NAME_01 + i, black);
				}

				SetTextViewDisp(unit_base, eViewText.NEED_LV_TOP, true);
				SetTextViewDisp(unit_base, eViewText.NEED_LV, true);
				black = Color.black;
				if ( m_InitParam.IsStateFlag(InitParam.eState.SYMBOL) == true )
				{
					black = ComDefineData.m_TextRed;
				}
				SetTextViewColor(unit_base, eViewText.NEED_LV_TOP, black);
				SetTextViewColor(unit_base, eViewText.NEED_LV, black);

				black = Color.black;
				// Stat names and current values are black, arrows and after-values green with a
				// forced shadow.
				for ( int i = 0; i < 4; i++ )
				{
					SetTextViewDisp(unit_base, eViewText.STAT_NAME_01 + i, true);

					SetTextViewDisp(unit_base, eViewText.ORG_PARAM_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ARROW_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.AFT_PARAM_01 + i, true);
					SetTextViewColor(unit_base, eViewText.STAT_NAME_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ORG_PARAM_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ARROW_01 + i, green);
					SetTextViewColor(unit_base, eViewText.AFT_PARAM_01 + i, green);
					SetTextViewShadow(unit_base, eViewText.ARROW_01 + i);
					SetTextViewShadow(unit_base, eViewText.AFT_PARAM_01 + i);
				}
				break;

			case eLayoutType.LEVELUP_COMP:
				SetTextViewDisp(unit_base, eViewText.EXPLAIN, true);

				for ( int i = 0; i < 4; i++ )
				{
					SetTextViewDisp(unit_base, eViewText.STAT_NAME_01 + i, true);

					SetTextViewDisp(unit_base, eViewText.ORG_PARAM_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ARROW_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.AFT_PARAM_01 + i, true);
					SetTextViewColor(unit_base, eViewText.STAT_NAME_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ORG_PARAM_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ARROW_01 + i, green);
					SetTextViewColor(unit_base, eViewText.AFT_PARAM_01 + i, green);
					SetTextViewShadow(unit_base, eViewText.ARROW_01 + i);
					SetTextViewShadow(unit_base, eViewText.AFT_PARAM_01 + i);
				}
				break;

			// Build completion shows the level 1 values in green and hides the arrow and
			// after-value columns.
			case eLayoutType.CONST_COMP:
				SetTextViewDisp(unit_base, eViewText.EXPLAIN, true);
				for ( int i = 0; i < 4; i++ )
				{
					SetTextViewDisp(unit_base, eViewText.STAT_NAME_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ORG_PARAM_01 + i, true);
					SetTextViewDisp(unit_base, eViewText.ARROW_01 + i, false);
					SetTextViewDisp(unit_base, eViewText.AFT_PARAM_01 + i, false);
					SetTextViewColor(unit_base, eViewText.STAT_NAME_01 + i, black);
					SetTextViewColor(unit_base, eViewText.ORG_PARAM_01 + i, green);
					SetTextViewShadow(unit_base, eViewText.ORG_PARAM_01 + i);
				}

				break;
			// Both stop types show only the explanation; the images came from SetupStop.
			case eLayoutType.CONST_STOP:
			case eLayoutType.LEVELUP_STOP:
				SetTextViewDisp(unit_base, eViewText.EXPLAIN, true);
				break;

			case eLayoutType.JITAN:
				SetTextViewDisp(unit_base, eViewText.JITAN_TOP, true);
				SetTextViewDisp(unit_base, eViewText.JITAN_TIME, true);
				SetTextViewDisp(unit_base, eViewText.JITAN, true);
				break;
		}
	}

	//UnitLayout2でいくつかやると楽
	private void SetTextViewDisp(nsComDisp2DScreen.UnitLayout2 unit, eViewText no, bool disp)
	{
		// Each helper maps the enum to its "TXT_n" key and does nothing when the unit is null.
		if ( unit != null )
		{
			unit.SetTextCtrlDisp("TXT_" + ((int)no).ToString(), disp == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}
	private void SetTextViewText(nsComDisp2DScreen.UnitLayout2 unit, eViewText no, string text)
	{
		if ( unit != null )
		{
			unit.SetTextCtrlTextData("TXT_" + ((int)no).ToString(), text);
		}
	}
	private void SetTextViewColor(nsComDisp2DScreen.UnitLayout2 unit, eViewText no, Color col)
	{
		if ( unit != null )
		{
			unit.SetTextCtrlColor("TXT_" + ((int)no).ToString(), col);
		}
	}
	private void SetTextViewShadow(nsComDisp2DScreen.UnitLayout2 unit, eViewText no)
	{
		if ( unit != null )
		{
			unit.SetTextCtrlShadowOnForcibly("TXT_" + ((int)no).ToString(), true);
		}
	}

	//Layout2TouchInfo.EventCallback以下の方式のみです
	private void RegButtonEvent(nsComDisp2DScreen.UnitLayout2 unit, eAbLayout no, string[] view_ids,
		nsComDisp2DScreen.UnitLayout2Define.ePresetSE se)
	{
		// The eAbLayout number is stored with the button and comes back as info.No in
		// ContCbButtonEvent.
		unit.AddButtonEvent("BTN_" + ((int)no).ToString(), (int)no,
			view_ids,
			ViewBase2.eTouchState.TOUCH_UP,
			new Layout2TouchInfo.EventCallback(ContCbButtonEvent),
			nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE,
			se);
	}

	//単純にボタンの表示/非表示を引っ張ってきて表示
	private void SetButtonDisp()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);

		switch ( m_LayoutType )
		{
			// With buttons disabled, level-up stays visible but gray; ChkButtonDispUpdate keeps
			// that gray each frame through a tutorial limit.
			case eLayoutType.LEVELUP:
				SetButtonViewDisp(unit_base, eAbLayout.LEVELUP, true);
				if ( m_ButtonEnable == false )
				{
					SetButtonViewGrayOut(unit_base, eAbLayout.LEVELUP, true);
				}
				SetButtonViewDisp(unit_base, eAbLayout.CANCEL, true);
				break;

			case eLayoutType.LEVELUP_COMP:
			case eLayoutType.CONST_COMP:
				SetButtonViewDisp(unit_base, eAbLayout.OK, true);
				break;

			case eLayoutType.CONST_STOP:
			case eLayoutType.LEVELUP_STOP:
				// For stop confirmations, disabled buttons are hidden rather than grayed.
				SetButtonViewDisp(unit_base, eAbLayout.DECIDE, m_ButtonEnable);
				SetButtonViewDisp(unit_base, eAbLayout.NO, m_ButtonEnable);
				break;

			case eLayoutType.JITAN:
				SetButtonViewDisp(unit_base, eAbLayout.DECIDE, true);
				if ( m_ButtonEnable == false ) SetButtonViewGrayOut(unit_base, eAbLayout.DECIDE, true);
				SetButtonViewDisp(unit_base, eAbLayout.NO, true);
				break;

			// Any other layout value shows only the close button.
			default:
				SetButtonViewDisp(unit_base, eAbLayout.EXIT, true);
				break;
		}
	}
	//こちらもUnitLayout2でいくつかやると楽
	private void SetButtonViewDisp(nsComDisp2DScreen.UnitLayout2 unit, eAbLayout no, bool disp)
	{
		if ( unit != null )
		{
			unit.SetButtonEventDisp("BTN_" + ((int)no).ToString(), disp == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}
	private void SetButtonViewGrayOut(nsComDisp2DScreen.UnitLayout2 unit, eAbLayout no, bool on)
	{
		if ( unit != null )
		{
			// Reads the current visibility first, so turning gray off restores the button as
			// visible or hidden rather than always showing it.
			bool save_disp = unit.GetRefView("BTN_" + ((int)no).ToString()).IsDisp();
			unit.SetButtonEventDisp("BTN_" + ((int)no).ToString(),
				on == true ? nsComDisp2DScreen.UnitLayout2.eDISP.GRAY :
				save_disp == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE :
				nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}
	private void SetButtonViewEnable(nsComDisp2DScreen.UnitLayout2 unit, eAbLayout no, bool enable)
	{
		if ( unit != null )
		{
			unit.SetButtonEventEnable("BTN_" + ((int)no).ToString(), enable);
		}
	}

	private void ContCbButtonEvent(Layout2TouchInfo info)
	{
		// info.No is the eAbLayout number given in RegButtonEvent.
		eAbLayout push = (eAbLayout)info.No;
		switch ( push )
		{
			case eAbLayout.EXIT:
				m_InputType = eInputType.EXIT;
				break;
			case eAbLayout.DECIDE:
				m_InputType = eInputType.DECIDE;
				break;
			case eAbLayout.OK:
				m_InputType = eInputType.DECIDE;
				break;
			case eAbLayout.NO:
				m_InputType = eInputType.CANCEL;
				break;
			case eAbLayout.CANCEL:
				m_InputType = eInputType.CANCEL;
				break;

			case eAbLayout.BUILD:
				m_InputType = eInputType.BUILD;
				break;
			case eAbLayout.LEVELUP:
				m_InputType = eInputType.LEVELUP;
				break;

			case eAbLayout.MAG_STONE1:
				m_InputType = eInputType.MAG_STONE1;
				break;
			case eAbLayout.MAG_STONE2:
				m_InputType = eInputType.MAG_STONE2;
				break;
			case eAbLayout.MAG_STONE3:
				m_InputType = eInputType.MAG_STONE3;
				break;
		}

		// EXIT through LEVELUP close the window unless InitSubWindow opened an alert; the three
		// MAG_STONE buttons only record their input and start no close animation.
		if ( push >= eAbLayout.EXIT && push < eAbLayout.MAG_STONE1 )
		{
			if ( InitSubWindow() == false )
			{
				SetOpenCloseAnime(false);
			}
		}
	}

	//勝手につけたり消したり
	private void ChkButtonDispUpdate()
	{
		nsComDisp2DScreen.UnitLayout2 unit_base = m_Screen.GetUnit(UNIT_BASE);

		// A tutorial limit of OFF on the close button grays it out and disables it.
		if ( ComTutorial.ChkButLimit(ComTutorial.eButLimit.BTN_CLOSE) == ComTutorial.eLimitType.OFF )
		{
			m_ButtonLimitType[(int)eAbLayout.EXIT] = ComTutorial.eLimitType.OFF;
		}

		//チュートリアルで強制
		if ( m_LayoutType == eLayoutType.LEVELUP && m_ButtonEnable == false )
		{
			m_ButtonLimitType[(int)eAbLayout.LEVELUP] = ComTutorial.eLimitType.OFF;
		}

		// Runs every frame for all ten buttons: OFF means grayed, anything else restores the saved
		// visibility, and only NONE leaves the button touchable.
		for ( int i = 0; i < m_ButtonLimitType.Length; i++ )
		{
			if ( m_ButtonLimitType[i] != ComTutorial.eLimitType.OFF )
			{
				SetButtonViewGrayOut(unit_base, (eAbLayout)i, false);
			}
			else SetButtonViewGrayOut(unit_base, (eAbLayout)i, true);

			if ( m_ButtonLimitType[i] == ComTutorial.eLimitType.NONE ) SetButtonViewEnable(unit_base, (eAbLayout)i, true);
			else SetButtonViewEnable(unit_base, (eAbLayout)i, false);
		}

		//レベルアップの灰色は上で無効にして独自に切る入れるよ●REV
		if ( m_LayoutType == eLayoutType.LEVELUP && m_ButtonEnable == true )
		{
			if ( m_InitParam.IsStateFlag(InitParam.eState.ITEM) == true || m_InitParam.IsStateFlag(InitParam.eState.SYMBOL) == true )
			{
				ViewBase2 button = unit_base.GetRefView("BTN_" + ((int)eAbLayout.LEVELUP).ToString());
				button.OffsetColor = ComDefineData.m_ButtonGrayOut[1];
			}
		}
	}

	//押したらクリアしたり
	private void ChkDispClear()
	{
		// Any of these inputs ends the window; NONE and the MAG_STONE inputs keep it open.
		if ( m_InputType == eInputType.EXIT ||
			m_InputType == eInputType.BUILD ||
			m_InputType == eInputType.LEVELUP ||
			m_InputType == eInputType.DECIDE ||
			m_InputType == eInputType.CANCEL ||
			m_InputType == eInputType.DEVELOP )
		{
			m_DispReq = false;
		}
	}

	//押下時の条件でウィンドウ設定したり
	private bool InitSubWindow()
	{
		m_SubWindowFg = false;
		// Only a level-up press on the level-up layout is checked. Level shortage is checked
		// first, then items, then materials, and only the first match opens an alert.
		if ( m_LayoutType == eLayoutType.LEVELUP && m_InputType == eInputType.LEVELUP )
		{
			if ( m_InitParam.IsStateFlag(InitParam.eState.SYMBOL) == true )
			{
				ComAlart.SetNormalSMWindowOk(265);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
				// Clearing the input keeps ChkDispClear from ending the window while the alert is
				// open.
				m_InputType = eInputType.NONE;
				m_SubWindowFg = true;
			}
			else if ( m_InitParam.IsStateFlag(InitParam.eState.ITEM) == true )
			{
				ComAlart.SetNormalSMWindowOk(266);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
				m_InputType = eInputType.NONE;
				m_SubWindowFg = true;
			}
			else if ( m_InitParam.IsStateFlag(InitParam.eState.MATERIAL) == true )
			{
				// The material case is the only one with a yes/no/close alert, with its two
				// buttons given other textures; ContSubWindowUpdate acts on the answer.
				ComAlart.SetNormalSMWindowYesNoClose(264);
				ComAlart.SetButtonTexture(ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.BUY_RYU);
				ComAlart.SetButtonTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.DEVELOP);
				ComAlart.SetButtonBoardTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonBoardTexNo.NORMAL_BLUE);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
				m_InputType = eInputType.NONE;
				m_SubWindowFg = true;
			}
		}

		// True tells ContCbButtonEvent not to start the close animation.
		return m_SubWindowFg;
	}

	//返答随時ウィンドウハンドリングではない拾い
	private void ContSubWindowUpdate()
	{
		// Waits until the alert window is no longer displayed, then reads its button once and
		// clears the sub-window flag.
		if ( m_SubWindowFg == true && ComAlart.ChkWindowDisp() == false )
		{
			switch ( ComAlart.GetInputButton() )
			{
				case ComAlart.eButton.DECIDE://購入
					// Opens the shop on its material tab and ends this window with EXIT; no close
					// animation is started, so teardown begins in the same frame.
					ComUpdate.Instance.Shop.SetShopStart(ComShop.eShopType.ALL , ComShop.eTabType.MATERIAL);
					m_InputType = eInputType.EXIT;
					break;
				case ComAlart.eButton.CANCEL://リザルトへ
					// Plays the close animation and returns DEVELOP, which ChkDispClear also
					// treats as closing.
					SetOpenCloseAnime(false);
					m_InputType = eInputType.DEVELOP;
					break;
				// Close and OK leave this window open with no input recorded.
				case ComAlart.eButton.CLOSE:
					break;
				case ComAlart.eButton.OK:
					break;
			}
			m_SubWindowFg = false;
		}
	}

	//Assetの読み込みが終わったら製品に渡すデータの準備
	private void LoadAsset()
	{
		// Polled each frame until the loader reports ready; the layout is then built once and the
		// open animation started.
		if ( m_TALoader.LoadAndReference() == true )
		{
			InitFlashData();
			SetOpenCloseAnime(true);
			m_AssetLoaded = true;
		}
	}

	//ゲームへ
	public void ContMain()
	{
		// The touch list is cleared at the start of every frame before this window checks touches
		// again.
		m_TouchManager.TouchCheckListClear();
		// After a closing input, teardown waits until the ANIM_BASE animation has finished;
		// SetFinish then needs two calls, one per frame, to complete.
		if ( m_DispReq == false )
		{
			if ( m_CloseAnimeFg == true )
			{
				if ( m_Screen.IsPlayAnime(ANIM_BASE) == false )
				{
					m_CloseAnimeFg = false;
				}
			}

			if ( m_CloseAnimeFg == false )
			{
				m_Screen.SetDisp(false);
				SetFinish();
			}
		}
		// While assets load, ContMain returns here and updates and draws nothing.
		if ( m_DispFg == true )
		{
			if ( m_AssetLoaded == false )
			{
				LoadAsset();
				return;
			}

			// Sub-window answer first, so an EXIT or DEVELOP from it is seen by ChkDispClear in
			// the same frame.
			ContSubWindowUpdate();
			ChkButtonDispUpdate();
			ChkDispClear();

			m_Screen.Update(AppEnv.GetFrameSec(), false, false);
			m_Screen.Draw(false);

			//入力を受ける条件　確認ウィンドウ表示中は止める
			if ( m_SubWindowFg == false )
			{
				m_TouchManager.Update();
			}
		}
	}

	//ゲームから　製品本体から読みに来て値を返す　完了は制御側なので返さない
	public eInputType GetInputButton()
	{
		// The recorded input is handed out only after teardown; while the window is shown this
		// returns NONE.
		if ( m_DispFg == false ) return m_InputType;
		return eInputType.NONE;
	}

	private void SetOpenCloseAnime(bool open)
	{
		if ( open == true )
		{
			// Both directions blend over 0.05 using the ANIM_OPEN or ANIM_CLOSE unit as the
			// source; the screen is shown only when opening.
			m_Screen.SetAnime(ANIM_BASE, ANIM_OPEN, 0.05f, false);
			m_Screen.SetDisp(true);
			ComSound.SetWindowOpen();
		}
		else
		{
			m_Screen.SetAnime(ANIM_BASE, ANIM_CLOSE, 0.05f, false);
			ComSound.SetWindowClose();
		}

		// Set only when closing, which makes ContMain wait for the animation before teardown.
		m_CloseAnimeFg = !open;
	}

	//親に渡すパラメータ用
	public class InitParam
	{
		//■テキスト
		//タイトル
		public string m_TitleText = string.Empty;
		/// <summary>
		/// Default 0 shows the title; a negative number hides it. The explain number works the same
		/// way.
		/// </summary>
		public int m_TitleTextNo = 0;
		//説明
		public int m_ExplainTextNo = 0;
		public List<string> m_ExplainTextList = new List<string>();
		//コストアイテム
		public struct ITEM
		{
			public string name;
			public string have;
			public string need;
		}
		/// <summary>
		/// Filled by AddItemText; the Setup code uses one row per entry.
		/// </summary>
		public List<ITEM> m_ItemTextList = new List<ITEM>();
		//資金
		public string m_MoneyText = string.Empty;
		//資材
		public string m_MaterialText = string.Empty;
		public int m_TimeTextNo = 0;
		public List<string> m_TimeList = new List<string>();
		public enum eState
		{
			NONE,
			//石
			LEVEL_MAX,
			CONDITION,
			SYMBOL,
			WORK,
			MATERIAL,
			MONEY,
			ITEM,
			ITEM_01,
			ITEM_02,
			ITEM_03,
			ITEM_04,
			NUM,

		}
		public eState m_State = eState.NONE;
		/// <summary>
		/// Bit set of eState values, one bit per value at 1 &lt;&lt; value; NUM is 12, so all bits
		/// fit in the uint.
		/// </summary>
		public uint m_StateFlag = 0;

		/// <summary>
		/// Index passed to SetImageCtrlNo for the facility image; a negative value keeps the
		/// default image.
		/// </summary>
		public int m_IconId = 0;

		public int m_SymbolLv = 0;
		public int m_NeedSymbolLv = 0;

		public bool m_ButtonEnable = false;

		/// <summary>
		/// Id looked up with ComUser.GetOwnerFacFromId by the Setup methods.
		/// </summary>
		public long m_OwnerId = -1;

		public InitParam()
		{
			m_TitleTextNo = 0;
			m_ExplainTextNo = 0;
			m_ExplainTextList = new List<string>();
			m_ItemTextList = new List<ITEM>();
			m_TimeList = new List<string>();
		}

		public string GetTitleTextCombine()
		{
			// Resolved through ComMessage.GetText from m_TitleTextNo, with m_TitleText as
			// argument.
			return ComMessage.GetText(ComMessage.eMesData.COMMON, m_TitleTextNo, m_TitleText);
		}

		public void AddExplainText(string text)
		{
			m_ExplainTextList.Add(text);
		}
		public string[] GetExplainTextArray()
		{
			return m_ExplainTextList.ToArray();
		}
		public string GetExplainTextCombine()
		{
			// The explain strings go to ComMessage.GetText as an array together with
			// m_ExplainTextNo.
			return ComMessage.GetText(ComMessage.eMesData.COMMON, m_ExplainTextNo, GetExplainTextArray());
		}

		/// <summary>
		/// Counts become strings here, so the layout only ever shows text.
		/// </summary>
		public void AddItemText(string item, int have, int need)
		{
			ITEM it;
			it.name = item;
			it.have = have.ToString();
			it.need = need.ToString();
			m_ItemTextList.Add(it);
		}

		public void AddTimeText(string time)
		{
			m_TimeList.Add(time);
		}
		public string[] GetTimeTextArray()
		{
			return m_TimeList.ToArray();
		}
		/// <summary>
		/// Used for both the level-up time and the remaining time in the time-shortening layout.
		/// </summary>
		public string GetTimeTextCombine()
		{
			return ComMessage.GetText(ComMessage.eMesData.COMMON, m_TimeTextNo, GetTimeTextArray());
		}
		public void MakeIconId(eBuildType build_type, int model_level)
		{
			m_IconId = VillageMapTable.GetFaciIconIndex(build_type, model_level);
		}
		public void SetSymbolLevel(int now, int need)
		{
			m_SymbolLv = now;
			m_NeedSymbolLv = need;
		}

		public void OnStateFlag(eState state)
		{
			// Example: ITEM_02 (9) sets bit 9 (0x200) and also the ITEM bit 7 (0x80), so checks on
			// ITEM see any single missing item.
			m_StateFlag |= (uint)(1 << (int)state);
			//個別だったら全体も付ける
			if ( (int)state >= (int)eState.ITEM_01 && (int)state <= (int)eState.ITEM_04 )
			{
				m_StateFlag |= (uint)(1 << (int)eState.ITEM);
			}
		}
		public bool IsStateFlag(eState state)
		{
			// True when the bit for that state is set; NONE tests bit 0.
			return ( ( m_StateFlag & (uint)( 1 << (int)state ) ) != 0 );
		}

		//必要素材を必ず判定しないパターン
		public bool IsExceptMaterialFlag()
		{
			// True when any of LEVEL_MAX, CONDITION, SYMBOL or WORK is set; otherwise false.
			if ( IsStateFlag(InitParam.eState.LEVEL_MAX) == true )
			{
				return true;
			}
			if ( IsStateFlag(InitParam.eState.CONDITION) == true )
			{
				return true;
			}
			if ( IsStateFlag(InitParam.eState.SYMBOL) == true )
			{
				return true;
			}
			if ( IsStateFlag(InitParam.eState.WORK) == true )
			{
				return true;
			}
			return false;
		}
	}
}
