/*
 * Drives a news window in the village home: it loads its layout textures, requests the banner list
 * from the server, builds one scrollable row per banner, and shows a selected banner's picture and
 * text in a detail view whose buttons hand the banner back to a registered callback. ContMain must
 * be called every frame after InitStart; it follows m_StepReq through asset loading, the network
 * request, banner texture loading, the main update and teardown. The window is a sprite-animation
 * state machine driven by ShowWindow and ContAnimeUpdate, and switching between list and detail
 * closes and reopens it. SetCallback must run before banners are registered, because rows are
 * skipped while no callback is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VillageHomeDisp2DNews
{
	/// <summary>
	/// Number of detail text units made in InitFlashData; with TEXT_LINE_NUM lines per unit, at
	/// most 20 × 5 = 100 description lines are shown and any further lines are dropped.
	/// </summary>
	private const int TEXT_LINE_MAX = 20;
	/// <summary>
	/// Description lines packed into each detail text unit by SetChildDisp.
	/// </summary>
	private const int TEXT_LINE_NUM = 5;

	private const string PATH_LAYOUT = "Layout/layout/win_info/";
	private const string PATH_TEX = "Layout/tex/";

	/// <summary>
	/// Main window atlas and banner atlas; both are queued in the constructor and referenced again
	/// whenever RegBannerLink builds a banner row.
	/// </summary>
	private const string TEX_NAME		= "win_info_pack";
	private const string TEX_UV_NAME	= "win_info_pack_uvlist";
	private const string TEX_BANNER_NAME	= "win_info_banner_pack";
	private const string TEX_BANNER_UV_NAME	= "win_info_banner_pack_uvlist";

	/// <summary>
	/// Unit labels on m_Screen; detail text units append a suffix 0 to 19 to UNIT_DESC_TXT, while
	/// banner rows use "BANNER_" plus their index instead.
	/// </summary>
	private const string UNIT_BASE		= "UNIT_BASE";
	private const string UNIT_COVER		= "UNIT_COVER";
	private const string UNIT_FLASH		= "UNIT_FLASH";

	private const string UNIT_DESC_IMG	= "UNIT_DESC_IMG";
	private const string UNIT_DESC_TXT	= "UNIT_DESC_TXT";

	/// <summary>
	/// Scroll view inside UNIT_BASE that holds the detail picture, the detail text units and every
	/// banner row.
	/// </summary>
	private const string SCR_VIEW		= "SCR_VIEW";

	//--------------------------------------------------------------------

	protected class BannerInfo
	{
		/// <summary>
		/// m_Index is both the key in m_BannerDic and the suffix of the banner's "BANNER_" unit and
		/// "SCR_BTN_" button; m_Param is what the callback receives, the position in the banner
		/// manager when registered from LoadBannerTexture.
		/// </summary>
		public int m_Index = -1;
		public BannerCallback m_Callback;
		public int m_Param = -1;
		public string m_ListText = string.Empty;
		public string m_DescText = string.Empty;
		public string m_Link = string.Empty;
		public TextureChain m_Texture;
		/// <summary>
		/// Flipped by ContDescEnableUpdate from the tutorial button limit that matches the banner's
		/// action.
		/// </summary>
		public bool m_Enable = true;

		public VillageHomeBannerData.eAction m_Action;
		/// <summary>
		/// Set by RegBannerLink when the banner has no texture; the detail view then shows
		/// m_ListText as its title.
		/// </summary>
		public bool m_TextFlag;

		public BannerInfo(int index, BannerCallback callback, int param, string list, string desc, string link, TextureChain texture, VillageHomeBannerData.eAction action)
		{
			m_Index = index;
			m_Callback = callback;
			m_Param = param;
			m_ListText = list;
			m_DescText = desc;
			m_Link = link;
			m_Texture = texture;
			m_Action = action;
			m_Enable = true;
		}

		public void Call()
		{
			// Passes an empty link; used for the scene jump button and for WEB_SITE and DAILY
			// banners after the web confirmation.
			m_Callback(m_Param, string.Empty);
		}

		public void CallLink()
		{
			// Passes m_Link; ContAnimeUpdate calls this only for scene-type banners confirmed
			// through the web dialog.
			m_Callback(m_Param, m_Link);
		}
	}

	/// <summary>
	/// Receives the banner's m_Param and either an empty string or the banner's link.
	/// </summary>
	public delegate void BannerCallback(int param, string link);

	//--------------------------------------------------------------------

	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;
	private Render2DManager.eLayer m_Layer;
	private VillageDisp2DCommonHeader m_CommonHeader;
	private SwfView2 m_SwfView;
	private SpriteAnime m_SpriteAnime;

	/// <summary>
	/// Window animation state; END means fully closed, and IsOpen, IsClose and IsFinish read it.
	/// </summary>
	private eState m_State = eState.END;

	/// <summary>
	/// LIST shows the banner rows, DESC the selected banner's picture and text.
	/// </summary>
	private eMode m_Mode = eMode.LIST;

	/// <summary>
	/// Next banner index and also the count of rows created; SetListDisp walks from 0 up to it and
	/// Initialize resets it to 0.
	/// </summary>
	private int m_BannerIndex;
	/// <summary>
	/// Key into m_BannerDic of the banner shown in detail; -1 means none.
	/// </summary>
	private int m_BannerSelect = -1;
	private Dictionary<int, BannerInfo> m_BannerDic;
	/// <summary>
	/// Set by SetMode so that when the closing animation ends the window reopens in the new mode
	/// instead of ending.
	/// </summary>
	private bool m_ModeChangeFlag;
	/// <summary>
	/// m_JumpFlag asks for the callback after the close animation, m_JumpLink makes that call pass
	/// the link, and m_WebConf marks an open yes/no dialog.
	/// </summary>
	private bool m_JumpFlag;
	private bool m_JumpLink;
	private bool m_WebConf;

	//--------------------------------------------------------------------

	private VillageHomeBannerDataManager m_BannerMgr;
	/// <summary>
	/// Root height of the latest banner row; ContAnimeUpdate multiplies it by a banner's m_Param to
	/// scroll back to that row.
	/// </summary>
	private float m_BannerHeight;

	//--------------------------------------------------------------------

	private VillageTextureAssetLoader m_TALoader;

	private bool m_Initialized;
	private bool m_DispReq;

	/// <summary>
	/// m_Step is the step run this frame; other code writes only m_StepReq, which ContMain adopts
	/// at the start of its next call. m_SubStep lets LoadBannerParam send its request once.
	/// </summary>
	private eStep m_Step;
	private eStep m_StepReq;
	private int m_SubStep;
	private VillageHomeNetGetBannerList m_NetGetBannerList;
	/// <summary>
	/// Callback stored in every banner registered after SetCallback; RegBannerLink ignores banners
	/// while it is null.
	/// </summary>
	private BannerCallback m_Callback;

	//--------------------------------------------------------------------

	public VillageHomeDisp2DNews(Layout2TouchManager touchMgr, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM)
	{
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

		m_BannerDic = new Dictionary<int, BannerInfo>();

		m_CommonHeader = new VillageDisp2DCommonHeader(touchMgr);
		m_SpriteAnime = new SpriteAnime();

		m_BannerMgr = new VillageHomeBannerDataManager();

		m_NetGetBannerList = new VillageHomeNetGetBannerList(m_BannerMgr);

		// Queues the flash pack, layout textures, UV lists and the banner row template; nothing
		// loads until LoadAssetBundle polls LoadAndReference.
		m_TALoader = new VillageTextureAssetLoader(ToString());
		m_TALoader.AddLoadFlashTexture("win_info_swf_pack");
		m_TALoader.AddLoadLayoutTexture(TEX_NAME);
		m_TALoader.AddLoadLayoutUvList(TEX_UV_NAME);
		m_TALoader.AddLoadLayoutTexture(TEX_BANNER_NAME);
		m_TALoader.AddLoadLayoutUvList(TEX_BANNER_UV_NAME);
		m_TALoader.AddLoadLayoutViewTemplateItem("win_info_list_layout");

		m_Layer = layer;
	}

	//-------------------------------------------------------------------------------------
	// デイリーミッションが応援メッセージに入った為、アイコン出したいよぉー！！

	public static bool s_View_DailyIcon = false;

	//---------------------
	// パブリックメソッド。

	public bool IsOpen { get { return m_State != eState.END; } }
	public bool IsClose { get { return m_State == eState.END; } }
	/// <summary>
	/// True only when the state is END and m_ModeChangeFlag is clear.
	/// </summary>
	public bool IsFinish { get { return m_State == eState.END && !m_ModeChangeFlag; } }

	public bool Initialized { get { return m_Initialized; } }

	//--------------------------------------------------------------------

	public void ContChangeScene()
	{
		// Tears everything down for a scene change and nulls the references, so the object cannot
		// be used again; garbage collection is forced except on Android.
		m_SpriteAnime.Delete();
		m_SpriteAnime = null;
		m_SwfView = null;

		m_Screen.Release();
		m_Screen = null;

		m_BannerDic = null;

		m_CommonHeader.ContChangeScene();
		m_CommonHeader = null;

		m_TALoader.EndReference();
		m_TALoader.Unload();
		m_TALoader = null;

		if(!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}

	private Render2DManager.eLayer GetLayer(int level)
	{
		// Layers count up from the constructor's base layer; level 2 gives the base layer's value
		// plus 2.
		return (Render2DManager.eLayer)((int)m_Layer + 1 * level);
	}

	//-----------------------
	// パブリックメソッド。

	public void SetBannerManager(VillageHomeBannerDataManager mgr)
	{
		// Replaces the manager for both this window and the network request, so the list response
		// and LoadBannerTexture read the same data.
		m_BannerMgr = mgr;
		m_NetGetBannerList.SetBannerManager(mgr);
	}

	//--------------------------------------------------------------------

	private bool m_DailyMode = false;

	/// <summary>
	/// Daily-mode sequence run by MainUpdate: -1 idle, 0 waiting for the window to open on the
	/// daily banner, 100 showing the not-found alert, 101 waiting for that alert to close.
	/// </summary>
	private int m_DailyMode_Step = -1;

	//--------------------------------------------------------------------

	public void InitStart(bool a_daily_mode)
	{
		// Ignored once loading has finished; SetFinish clears m_Initialized so the window can be
		// loaded again.
		if(m_Initialized)
		{
			return;
		}

		m_SubStep = 0;
		// Only the request is set here; ContMain picks it up on its next call.
		m_StepReq	= eStep.LOAD_ASSET;

		m_DailyMode = a_daily_mode;

		m_DailyMode_Step = -1;
		if(m_DailyMode)
		{
			m_DailyMode_Step = 0;
		}
	}

	private void Initialize()
	{
		// Runs once the assets are referenced: hooks the header's small close button to
		// OnCommonHeader, builds every layout unit and hides the content until the opening
		// animation ends.
		m_CommonHeader.InitStart(VillageDisp2DCommonHeader.eMode.ATTACH, Render2DManager.eLayer.BOTTOM);
		m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE_S, true);
		m_CommonHeader.SetTouchCheck(true);
		m_CommonHeader.SetButtonEventCallback(OnCommonHeader);

		InitFlashData();

		m_State = eState.END;
		m_Mode = eMode.LIST;
		m_BannerIndex = 0;

		SetChildDisp(false);

		m_StepReq = eStep.LOAD_BANNER_PARAM;
	}

	private void LoadAssetBundle()
	{
		// Polled every frame in LOAD_ASSET; Initialize runs on the first call that reports the
		// load complete.
		if(m_TALoader.LoadAndReference())
		{
			Initialize();
		}
	}

	//---------------------
	// レイアウト読み込み。

	private void InitFlashData()
	{
		// UNITで使用する部品の設定.
		nsComDisp2DScreen.UnitLayoutPath PATH_UNIT_BASE = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_base_layout",
			new nsComDisp2DScreen.TexUVPath[]{
				new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),
			}
		);

		nsComDisp2DScreen.UnitLayoutPath PATH_UNIT_COVER = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_cover_layout",
			new nsComDisp2DScreen.TexUVPath[]{
				new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),
			}
		);

		nsComDisp2DScreen.UnitLayoutPath PATH_UNIT_ANIME = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_layout",
			new nsComDisp2DScreen.TexUVPath[]{
				new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),
			}
		);

		nsComDisp2DScreen.UnitLayoutPath PATH_UNIT_DESC_IMG = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_list_pic_layout",
			new nsComDisp2DScreen.TexUVPath[]{
				new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),
				new nsComDisp2DScreen.TexUVPath(TEX_BANNER_NAME, TEX_BANNER_UV_NAME),
			}
		);

		nsComDisp2DScreen.UnitLayoutPath PATH_UNIT_DESC_TXT = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_list_text_m_layout",
			new nsComDisp2DScreen.TexUVPath[]{
				new nsComDisp2DScreen.TexUVPath(TEX_NAME, TEX_UV_NAME),
			}
		);

		uint SCR_VIEW_SCISSOR_PADDING = 5;

		// Layer order: the window animation at level 0, banner rows and detail units at level 1,
		// the scroll frame and cover buttons at level 2.
		Render2DManager.eLayer LAYOUT_PARENT_LAYER	= GetLayer(0);
		Render2DManager.eLayer SCROLL_PARENT_LAYER	= GetLayer(2);
		Render2DManager.eLayer LIST_BASE_LAYER		= GetLayer(1);

		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		// BASE.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.CreateUnit(
			UNIT_BASE,
			new nsComDisp2DScreen.UnitLayoutResource(PATH_UNIT_BASE),
			SCR_VIEW_SCISSOR_PADDING,
			SCROLL_PARENT_LAYER
		);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		// Units are added to this scroll later with AddScrollUnit: the detail picture, the 20 text
		// units, and each banner row from RegBannerLink.
		m_Screen.CreateScroll(SCR_VIEW, UNIT_BASE, new string[] { "scr_win_info" }, true);
		m_Screen.RemoveScrollAllUnit(SCR_VIEW, false);
		m_Screen.SetScrollMouseWheelEnable(SCR_VIEW, true);
		m_Screen.SetScrollMargin(SCR_VIEW, new RectOffset(0, 0, 0, 40), new RectOffset(0, 0, 0, 0));
		m_Screen.SortScrollUnit(SCR_VIEW, nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true);

		// COVER.
		unit = m_Screen.CreateUnit(
			UNIT_COVER,
			new nsComDisp2DScreen.UnitLayoutResource(PATH_UNIT_COVER),
			SCR_VIEW_SCISSOR_PADDING,
			SCROLL_PARENT_LAYER
		);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);
		// The cover has two button sets: the normal one and a _B set that SetChildDisp shows for
		// scene banners whose link starts with "http". Only BTN_BACK starts visible, and the
		// number passed is the eButton value OnButton switches on.
		RegUnitButton("BTN_BACK",		unit, new string[] { "btn_win_info_back",		"btn" }, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.BACK,	eButton.BACK, true);
		RegUnitButton("BTN_JUMP_SCENE",	unit, new string[] { "btn_win_info_move",		"btn" }, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,	eButton.JUMP, false);
		RegUnitButton("BTN_JUMP_WEB",	unit, new string[] { "btn_win_info_move2",		"btn" }, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,	eButton.WEB, false);

		RegUnitButton("BTN_BACK_B",		unit, new string[] { "btn_win_info_back_b",		"btn" }, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.BACK,	eButton.BACK, false);
		RegUnitButton("BTN_JUMP_SCENE_B",	unit, new string[] { "btn_win_info_move_b",	"btn" }, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,	eButton.JUMP, false);
		RegUnitButton("BTN_JUMP_WEB_B",	unit, new string[] { "btn_win_info_move2_b",	"btn" }, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL,	eButton.WEB, false);

		// Attaches the header's small close button into the cover unit and moves the header to the
		// same layer.
		m_Screen.AddUnit(UNIT_COVER, new string[] { "common_hd_bt_close_s" }, m_CommonHeader.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.CLOSE_S), true);
		m_CommonHeader.SetLayer(SCROLL_PARENT_LAYER);

		// ANIME.
		unit = m_Screen.CreateUnit(
			UNIT_FLASH,
			new nsComDisp2DScreen.UnitLayoutResource(PATH_UNIT_ANIME),
			SCR_VIEW_SCISSOR_PADDING,
			LAYOUT_PARENT_LAYER
		);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		{
			// The open and close animation is drawn by m_SpriteAnime inside this view; ShowWindow
			// plays its label ranges and ContAnimeUpdate polls IsPlaying.
			m_SwfView = unit.GetViewBase(new string[]{"win_info_roll"}, true) as SwfView2;
			m_SpriteAnime.SetAnime(0, nsWIN_INFO.win_info_anm_data.AnmList, 436);
			m_SpriteAnime.UseAnimeMatrix = true;
			m_SwfView.Sprite = m_SpriteAnime;
			m_SwfView.SetDisp(false);
		}

		// DESC_IMAGE.
		unit = m_Screen.CreateUnit(
			UNIT_DESC_IMG,
			new nsComDisp2DScreen.UnitLayoutResource(PATH_UNIT_DESC_IMG),
			SCR_VIEW_SCISSOR_PADDING,
			LIST_BASE_LAYER
		);
		// Placeholder image whose texture SetChildDisp replaces with the selected banner's
		// texture.
		unit.AddRefView("IMG_DESC", new string[]{ "dummy_win_info_banner" }, nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
		unit.AddTextCtrl("TEXT_DESC_TITLE", new string[]{ "tx_win_info_title" }, string.Empty);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);
		m_Screen.AddScrollUnit(SCR_VIEW, UNIT_DESC_IMG, true);

		// DESC_TEXT.
		for(int i=0; i<TEXT_LINE_MAX; i++)
		{
			// Fixed pool of TEXT_LINE_MAX units labelled UNIT_DESC_TXT0 to UNIT_DESC_TXT19, hidden
			// until SetChildDisp fills them.
			unit = m_Screen.CreateUnit(
				UNIT_DESC_TXT + i,
				new nsComDisp2DScreen.UnitLayoutResource(PATH_UNIT_DESC_TXT),
				SCR_VIEW_SCISSOR_PADDING,
				LIST_BASE_LAYER
			);
			unit.SetRootDisp(false);
			unit.SetTouchCheck(true);
			TextView2 textView = unit.AddTextCtrl("TXT_DESC", new string[]{ "tx_win_info_m" }, string.Empty);
			textView.DontDestroyOnLoad();
			m_Screen.AddScrollUnit(SCR_VIEW, UNIT_DESC_TXT + i, true);
		}
	}

	//---------------------

	private void RegUnitButton(string label, nsComDisp2DScreen.UnitLayout2 unit, string[] ids, nsComDisp2DScreen.UnitLayout2Define.ePresetSE se, eButton btn, bool disp)
	{
		// The button number is the eButton value so OnButton can cast info.No back; disp chooses
		// the initial visibility.
		unit.AddButtonEvent(label, (int)btn, ids, ViewBase2.eTouchState.TOUCH_UP, new Layout2TouchInfo.EventCallback(OnButton), disp == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, se);
	}

	public void SetFinish()
	{
		// Releases banners, animation and textures and returns to INIT, where ContMain does
		// nothing until InitStart runs again; m_BannerIndex is left as is and reset by Initialize
		// on the next load.
		m_BannerDic.Clear();
		m_SpriteAnime.Delete();
		m_SwfView = null;

		m_CommonHeader.SetFinish(false);
		m_Screen.Clear();
		m_TALoader.EndReference();
		m_TALoader.Unload();
		ResourceManager.Instance.UnloadUnusedAssets();

		UnityTool.GC_Collect(GetType().FullName, false);

		m_Step = m_StepReq = eStep.INIT;

		m_State = eState.END;
		m_BannerSelect = -1;

		m_Initialized = false;
	}

	//--------------------------------------------------------------------

	public void ContMain()
	{
		// Because the requested step is adopted before dispatching, a step set during this frame
		// runs on the next call.
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
		}

		switch(m_Step)
		{
			case eStep.LOAD_ASSET:
				LoadAssetBundle();
				break;
			case eStep.LOAD_BANNER_PARAM:
				LoadBannerParam();
				break;
			case eStep.LOAD_BANNER_TEX:
				LoadBannerTexture();
				break;
			case eStep.MAIN:
				MainUpdate();
				break;
			case eStep.EXIT:
				SetFinish();
				break;
		}
	}

	private void LoadBannerParam()
	{
		// Sub-step 0 sends the request once; later frames only poll it.
		if(m_SubStep == 0)
		{
			// 通信開始.
			m_NetGetBannerList.Request();
			m_SubStep++;
		}

		// 通信が終了したかチェック.
		if(m_NetGetBannerList.ChkSuccess())
		{
			// テクスチャの読みこみを開始する.
			m_StepReq = eStep.LOAD_BANNER_TEX;
			// Starts the banner texture loading that LoadBannerTexture polls.
			m_BannerMgr.InitLoadTexture();
		}
		else if(m_NetGetBannerList.ChkError())
		{
			// On error or failure the error page is set and the step stays here; the request is
			// not sent again because m_SubStep is already past 0.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetBannerList.ResultCode, m_NetGetBannerList.ErrorMessage);
		}
		else if(m_NetGetBannerList.ChkFailed())
		{
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetBannerList.ResultCode, m_NetGetBannerList.ErrorMessage);
		}
	}

	private void LoadBannerTexture()
	{
		// Shows the connecting indicator on every frame until the banner textures finish.
		ComDispIcon.Instance.SetDispConnectReq();

		if(m_BannerMgr.ContLoadTexture())
		{
			// Registers one row per banner with param set to its position i in the manager; the
			// dictionary key is m_BannerIndex, which differs from i if RegBannerLink skips a
			// banner.
			for(int i = 0; i < m_BannerMgr.Count; i++)
			{
				VillageHomeBannerData data = m_BannerMgr.Get(i);
				RegBannerLink(data, i);
			}

			//--------------------------------
			// デイリーミッションが応援メッセージに入った為、アイコン出したいよぉー！！

			s_View_DailyIcon = false;

			// Recomputed after each load: true when any registered banner has the DAILY action.
			foreach(BannerInfo index in m_BannerDic.Values)
			{
				if(index.m_Action == VillageHomeBannerData.eAction.DAILY)
				{
					s_View_DailyIcon = true;
				}
			}

			if(m_DailyMode)
			{
				int a_index = -1;
				// Picks the DAILY banner with the lowest index, with a_index < 0 accepting the
				// first one found; DAILY banners at indices 4 and 2 select 2.
				foreach(BannerInfo index in m_BannerDic.Values)
				{
					if(index.m_Action == VillageHomeBannerData.eAction.DAILY)
					{
						if(a_index > index.m_Index || a_index < 0)
						{
							a_index = index.m_Index;
						}
					}
				}

				if(a_index >= 0)
				{
					// デイリーミッションバナーのオープン.
					m_BannerSelect = a_index;
	 				// Setting the mode directly rather than through SetMode avoids a close and
	 				// reopen, so the first open already shows the daily banner's detail.
	 				m_Mode = VillageHomeDisp2DNews.eMode.DESC;

					m_DailyMode_Step = 0;
				}
				else
				{
					// No DAILY banner was found; MainUpdate shows an alert once the window opens.
					m_DailyMode_Step = 100;// エラーおおおおお。
				}
			}

			// Set only after every row exists, so callers checking Initialized see the complete
			// list.
			m_Initialized = true;
			m_StepReq = eStep.MAIN;
		}
	}

	private void MainUpdate()
	{
		// Touch follows Fader.ChkFadeIn() every frame; the daily steps below and the web dialog in
		// ContAnimeUpdate override it with false.
		m_Screen.SetTouchCheck(Fader.ChkFadeIn());

		// Step 0 keeps touch off until the window reaches OPEN, then returns to idle.
		if(m_DailyMode_Step == 0)
		{
			m_Screen.SetTouchCheck(false);

			if(m_State == eState.OPEN)
			{
				m_DailyMode_Step = -1;
			}
		}
		else if(m_DailyMode_Step == 100)
		{
			m_Screen.SetTouchCheck(false);

			// Step 100 waits for the window to open, shows the OK alert once and moves to 101,
			// which keeps touch off until the alert is gone.
			if(m_State == eState.OPEN)
			{
				ComAlart.SetNormalSWindowOk(280);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_CONFIRM);

				m_DailyMode_Step ++;
			}
		}
		else if(m_DailyMode_Step == 101)
		{
			m_Screen.SetTouchCheck(false);

			if(!ComAlart.ChkWindowDisp())
			{
				m_DailyMode_Step = -1;
			}
		}

		// The remaining updates run every frame whatever the daily step is.
		ContDescEnableUpdate();

		ContAndroidBack();
		ContAnimeUpdate();
		m_Screen.Update(AppEnv.GetFrameSec(), false, false);

		m_Screen.Draw(false);
	}

	private void ContDescEnableUpdate()
	{
		// Detail view only: maps the selected banner's action to a tutorial button limit; other
		// actions keep the enable state unchanged.
		if(m_Mode == eMode.DESC)
		{
			bool chg_enabled = false;

			// 選択中のバナーが見つからなかったら終了.
			if (!m_BannerDic.ContainsKey(m_BannerSelect))
			{
				return;
			}

			ComTutorial.eButLimit a_chk_but = ComTutorial.eButLimit.NUM;

			if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.GACHA)
			{
				a_chk_but = ComTutorial.eButLimit.HOME_GACHA;
			}
			else if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.QUEST)
			{
				a_chk_but = ComTutorial.eButLimit.HUB_QUEST;
			}
			else if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.SHOP)
			{
				a_chk_but = ComTutorial.eButLimit.HOME_GOLD_SHOP;
			}
			else if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.EXPEDITION)
			{
				a_chk_but = ComTutorial.eButLimit.HOME_EXPEDITION;
			}
			else if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.ARENA)
			{
				a_chk_but = ComTutorial.eButLimit.HOME_ARENA;
			}

			//---------------

			if(a_chk_but != ComTutorial.eButLimit.NUM)
			{
				// Limit NONE enables the banner and any other limit disables it; chg_enabled
				// records only real flips so the display is touched only then.
				if(ComTutorial.ChkButLimit(a_chk_but) == ComTutorial.eLimitType.NONE)
				{
					if(!m_BannerDic[m_BannerSelect].m_Enable)
					{
						m_BannerDic[m_BannerSelect].m_Enable = true;
						chg_enabled = true;
					}
				}
				else
				{
					if(m_BannerDic[m_BannerSelect].m_Enable)
					{
						m_BannerDic[m_BannerSelect].m_Enable = false;
						chg_enabled = true;
					}
				}

				//----------

				if(chg_enabled)
				{
					// Updates the banner's own list row button SCR_BTN_n in unit BANNER_n, not the
					// detail view buttons.
					string unit_label = "BANNER_" + m_BannerDic[m_BannerSelect].m_Index;

					nsComDisp2DScreen.UnitLayout2 _banUI = m_Screen.GetUnit(unit_label);
					nsComDisp2DScreen.UnitLayout2.eDISP a_dispMode = m_BannerDic[m_BannerSelect].m_Enable ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE;
					_banUI.SetButtonEventDisp("SCR_BTN_"  + m_BannerDic[m_BannerSelect].m_Index, a_dispMode);
				}
			}
		}
	}

	private void ContAndroidBack()
	{
		// The Android back key acts only while OPEN: in list view it calls the header's
		// ContTouchButtonEx, in detail view it returns to the list.
		if(TouchInput.GetAndroidBack())
		{
			if(m_State == eState.OPEN)
			{
				if (m_Mode == eMode.LIST)
				{
					m_CommonHeader.ContTouchButtonEx();
				}
				else
				{
					SetMode(eMode.LIST);
				}
			}
		}
	}

	private void ContAnimeUpdate()
	{
		// BEGINING goes through CLOSE into OPENING: once the first animation ends,
		// ShowWindow(true) from CLOSE plays the opening labels.
		if(m_State == eState.BEGINING)
		{
			if(!m_SpriteAnime.IsPlaying())
			{
				m_State = eState.CLOSE;
				ShowWindow(true);
			}
		}
		else if(m_State == eState.OPENING)
		{
			if(!m_SpriteAnime.IsPlaying())
			{
				// Content appears only after the opening animation, and the pending mode change is
				// cleared here.
				m_State = eState.OPEN;
 				SetChildDisp(true);
 				m_ModeChangeFlag = false;
 				//----------
				// お知らせが増える可能性があるので。
 				m_Screen.SortScrollUnit(SCR_VIEW, nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true);
 				// Back in the list, scrolls to the selected banner at m_Param × m_BannerHeight,
 				// clamped to the largest scroll; param 3 and height 100 give 300, and with a draw
 				// area of 500 and a view 350 high this becomes 150.
 				if(m_Mode == eMode.LIST && m_BannerDic.ContainsKey(m_BannerSelect))
 				{
	 				float chk_scr_pos = m_BannerDic[m_BannerSelect].m_Param * m_BannerHeight;
 					ScrollView2 scr = m_Screen.GetScrollView(SCR_VIEW);
 					if(chk_scr_pos > (scr.ScrollDrawAreaH - scr.DrawRect.height))
 					{
 						chk_scr_pos = (scr.ScrollDrawAreaH - scr.DrawRect.height);
 					}
 					scr.SetTargetScrollPosY(chk_scr_pos, 0, false, false);
 				}
			}
		}
		else if(m_State == eState.CLOSING)
		{
			if(!m_SpriteAnime.IsPlaying())
			{
				// After closing, a mode change reopens the window, while a jump or a plain close
				// ends it.
				m_State = eState.CLOSE;

				if(m_ModeChangeFlag)
				{
					ShowWindow(true);
				}
				else if(m_JumpFlag || m_JumpLink)
				{
					// Jumps come from the detail view, so SetMode(LIST) calls ShowWindow(false)
					// while CLOSE and starts the ending animation; its flag is cleared at once,
					// and the banner callback then runs while the window ends.
					m_JumpFlag = false;
					SetMode(eMode.LIST);
					m_ModeChangeFlag = false;

					if(m_BannerDic.ContainsKey(m_BannerSelect))
					{
						if(!m_JumpLink)
						{
							m_BannerDic[m_BannerSelect].Call();
						}
						else
						{
							m_BannerDic[m_BannerSelect].CallLink();
							m_JumpLink = false;
						}
					}
				}
				else
				{
					// In detail view SetMode already starts ENDING and the following
					// ShowWindow(false) does nothing; in list view that call starts it.
					SetMode(eMode.LIST);
					m_ModeChangeFlag = false;
					ShowWindow(false);
				}
			}
		}
		else if(m_State == eState.ENDING)
		{
			if(!m_SpriteAnime.IsPlaying())
			{
				// Teardown runs through SetFinish on the next ContMain call.
				m_StepReq = eStep.EXIT;
			}
		}
		else if(m_State == eState.OPEN && m_WebConf)
		{
			// Touch stays off while the yes/no dialog from OnButton is up.
			m_Screen.SetTouchCheck(false);
			if(!ComAlart.ChkWindowDisp())
			{
				// Yes closes the window with a jump; only actions other than WEB_SITE and DAILY
				// pass the link, so those two get Call() with an empty link. Any answer clears the
				// dialog flag and restores touch.
				if(ComAlart.GetInputButton() == ComAlart.ANSWER_YES)
				{
					ShowWindow(false);
					m_JumpFlag = true;

					if((m_BannerDic[m_BannerSelect].m_Action != VillageHomeBannerData.eAction.WEB_SITE) &&
						(m_BannerDic[m_BannerSelect].m_Action != VillageHomeBannerData.eAction.DAILY))
					{
						// バナー押して、お知らせへ飛んでアニメーションがあるので、
						// そのタイミングで、外部へのリンクを踏ませる。
						m_JumpLink = true;
					}
				
				}
				
				m_WebConf = false;
				m_Screen.SetTouchCheck(true);
			}
		}
	}

	//--------------------------------------------------------------------

	public void SetDisp(bool disp)
	{
		m_Screen.SetDisp(disp);
	}

	//--------------------------------------------------------------------

	private void SetChildDisp(bool disp)
	{
		nsComDisp2DScreen.UnitLayout2 unit;
		// Base and cover follow disp in both modes; the mode decides whether the rows or the
		// detail units are shown.
		unit = m_Screen.GetUnit(UNIT_BASE);
		if(unit != null)
		{
			unit.SetRootDisp(disp);
		}
		unit = m_Screen.GetUnit(UNIT_COVER);
		if(unit != null)
		{
			unit.SetRootDisp(disp);
		}

		if(m_Mode == eMode.LIST)
		{
			SetListDisp(disp);
			SetDescDisp(false);

			// List view shows only the close button on the cover.
			SetCoverButtonDisp2(false, false, false, disp);
		}
		else
		{
			SetListDisp(false);
			SetDescDisp(disp);

			// Detail view shows back and close, with the _B set hidden until a "http" link below
			// selects it.
			SetCoverButtonDisp2(disp, false, false, disp);
			SetCoverButtonDisp3(false, false, false);

			if(disp)
			{
				if(m_BannerDic.ContainsKey(m_BannerSelect))
				{
					// Description lines are packed TEXT_LINE_NUM per unit, each followed by a
					// newline; 12 lines fill units 0 and 1 with 5 lines and unit 2 with 2, and
					// units 3 to 19 stay hidden. An empty description splits into one empty line,
					// so unit 0 shows a lone newline.
					string[] texts = m_BannerDic[m_BannerSelect].m_DescText.Split('\n');
					string message;
					int max = texts.Length;
					int text_index = 0;

					for(int i=0; i<TEXT_LINE_MAX; i++)
					{
						message = null;
						for(int j=0; j<TEXT_LINE_NUM; j++)
						{
							if(max > text_index)
							{
								// 赤字表示対応。

								message += texts[text_index] + "\n";

								text_index++;
							}
						}

						unit = m_Screen.GetUnit(UNIT_DESC_TXT + i);
						if(unit != null)
						{
							// message stays null once no lines remain, which hides the unit.
							if(message != null)
							{
								unit.SetTextCtrlTextData("TXT_DESC", message);
								unit.SetRootDisp(true);
							}
							else
							{
								unit.SetRootDisp(false);
							}
						}
					}

					unit = m_Screen.GetUnit(UNIT_DESC_IMG);
					if(unit != null)
					{
						ReplaceTexture(unit.GetRefView("IMG_DESC") as ImageView2, m_BannerDic[m_BannerSelect].m_Texture);

						// A banner with its own texture shows no title; one without uses the
						// template image and shows m_ListText.
						if(!m_BannerDic[m_BannerSelect].m_TextFlag)
						{
							unit.SetTextCtrlTextData("TEXT_DESC_TITLE", string.Empty);
						}
						else
						{
							unit.SetTextCtrlTextData("TEXT_DESC_TITLE", m_BannerDic[m_BannerSelect].m_ListText);
						}
					}

					if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.NONE)
					{
						// ノンリンクはなにもしない。
					}
					else if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.WEB_SITE)
					{
						// WEB.
						unit = m_Screen.GetUnit(UNIT_COVER);
						if(unit != null)
						{
							unit.SetButtonEventDisp("BTN_JUMP_WEB", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						}
					}
					else if(m_BannerDic[m_BannerSelect].m_Action == VillageHomeBannerData.eAction.DAILY)
					{
						// WEB.
						unit = m_Screen.GetUnit(UNIT_COVER);
						if(unit != null)
						{
							unit.SetButtonEventDisp("BTN_JUMP_WEB", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
						}
					}
					else
					{
						// SCENE.
						unit = m_Screen.GetUnit(UNIT_COVER);
						if(unit != null)
						{
							// A link whose IndexOf("http") is 0 switches to the _B set (back,
							// scene jump, web) with the normal back hidden; other links show only
							// the scene jump button.
							if(m_BannerDic[m_BannerSelect].m_Link.IndexOf("http") == 0)
							{
								SetCoverButtonDisp2(false, false, false, true);
								SetCoverButtonDisp3(true, true, true);
							}
							else
							{
								unit.SetButtonEventDisp("BTN_JUMP_SCENE", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
							}
						}
					}
				}
			}
		}
	}

	//--------------------

	private void SetCoverButtonDisp2(bool back, bool jump_s, bool jump_w, bool close)
	{
		// Sets the normal cover buttons and the header's close button; SetCoverButtonDisp3 does
		// the same for the _B set.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_COVER);
		if(unit != null)
		{
			unit.SetButtonEventDisp("BTN_BACK",		back == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetButtonEventDisp("BTN_JUMP_SCENE",	jump_s == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetButtonEventDisp("BTN_JUMP_WEB",	jump_w == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

			m_CommonHeader.SetUnitDisp(VillageDisp2DCommonHeader.eUnit.CLOSE_S, close);
		}
	}

	private void SetCoverButtonDisp3(bool back, bool jump_s, bool jump_w)
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_COVER);
		if(unit != null)
		{
			unit.SetButtonEventDisp("BTN_BACK_B",		back == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetButtonEventDisp("BTN_JUMP_SCENE_B",	jump_s == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetButtonEventDisp("BTN_JUMP_WEB_B",	jump_w == true ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	//--------------------

	private void SetListDisp(bool disp)
	{
		nsComDisp2DScreen.UnitLayout2 unit;
		// Rows are labelled BANNER_0 to BANNER_ followed by m_BannerIndex - 1.
		for(int i=0; i<m_BannerIndex; i++)
		{
			unit = m_Screen.GetUnit("BANNER_" + i);
			if(unit != null)
			{
				unit.SetRootDisp(disp);
			}
		}
	}

	private void SetDescDisp(bool disp)
	{
		nsComDisp2DScreen.UnitLayout2 unit;
		unit = m_Screen.GetUnit(UNIT_DESC_IMG);
		if(unit != null)
		{
			unit.SetRootDisp(disp);
		}

		// All 20 text units are toggled together; when showing, SetChildDisp then hides the ones
		// left empty.
		for(int i=0; i<TEXT_LINE_MAX; i++)
		{
			unit = m_Screen.GetUnit(UNIT_DESC_TXT + i);
			if(unit != null)
			{
				unit.SetRootDisp(disp);
			}
		}
	}

	//--------------------

	public void OnButton(Layout2TouchInfo info)
	{
		// info.No is the eButton value passed in RegUnitButton.
		eButton btn = (eButton)info.No;

		switch(btn)
		{
		case eButton.BACK:
			// The detail back button returns to the list through SetMode's close and reopen cycle.
			SetMode(eMode.LIST);
			break;
		case eButton.JUMP:
			// JUMP closes the window and sets m_JumpFlag so the callback runs after the close
			// animation.
			if (m_BannerDic.ContainsKey(m_BannerSelect))
			{
				ShowWindow(false);
				m_JumpFlag = true;
			}
			break;
		case eButton.WEB:
			if (m_BannerDic.ContainsKey(m_BannerSelect))
			{
				// WEB opens a yes/no dialog, and ContAnimeUpdate reads the answer while m_WebConf
				// is set.
				m_WebConf = true;
				ComAlart.SetNormalSWindowYesNo(76);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_CONFIRM);
			}
			break;
		}
	}

	public void OnCommonHeader(VillageDisp2DCommonHeader.eUnit unit)
	{
		switch(unit)
		{
		case VillageDisp2DCommonHeader.eUnit.CLOSE_S:
			// From OPEN this plays CLOSING, and with no flags set ContAnimeUpdate then ends the
			// window.
			ShowWindow(false);
			break;
		}
	}

	//--------------------

	public void ShowWindow(bool open)
	{
		short begin, end;

		// No animation view exists before Initialize or after SetFinish, so calls are ignored
		// then.
		if(m_SwfView == null)
		{
			return;
		}

		// Each transition is allowed from one state only and plays one label range: END to
		// BEGINING (0 to 1), CLOSE to OPENING (2 to 3), OPEN to CLOSING (4 to 5), CLOSE to ENDING
		// (6 to 7); calls in any other state, such as mid-animation, are ignored.
		if(open)
		{
			if(m_State == eState.END)
			{
				begin = 0;
				end = 1;
				m_SpriteAnime.PlayOnceByLabel(begin, end);
				m_SwfView.SetDisp(true);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
				m_State = eState.BEGINING;
			}
			else if(m_State == eState.CLOSE)
			{
				begin = 2;
				end = 3;
				m_SpriteAnime.PlayOnceByLabel(begin, end);
				m_SwfView.SetDisp(true);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_ON);
				m_State = eState.OPENING;
			}
		}
		else
		{
			if(m_State == eState.OPEN)
			{
				// Content is hidden before the closing animation starts.
				SetChildDisp(false);
				begin = 4;
				end = 5;
				m_SpriteAnime.PlayOnceByLabel(begin, end);
				m_SwfView.SetDisp(true);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_OFF);
				m_State = eState.CLOSING;
			}
			else if(m_State == eState.CLOSE)
			{
				begin = 6;
				end = 7;
				m_SpriteAnime.PlayOnceByLabel(begin, end);
				m_SwfView.SetDisp(true);
				ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
				m_State = eState.ENDING;
			}
		}
	}

	private void SetMode(eMode mode)
	{
		// Only a real change closes the window and flags a reopen; if the window is not OPEN the
		// close is ignored but the mode and flag are still set.
		if(m_Mode != mode)
		{
			ShowWindow(false);

			m_Mode = mode;
			m_ModeChangeFlag = true;
		}
	}

	//--------------------------------------------------------------------

	public void SetCallback(BannerCallback callback)
	{
		// Must be set before banners load, since RegBannerLink stores this callback in each
		// banner.
		m_Callback = callback;
	}

	//--------------------

	private bool ChkDuplicate(BannerCallback callback, int param)
	{
		//----------

		foreach(BannerInfo info in m_BannerDic.Values)
		{
			// Two banners are duplicates when they share callback and param, such as the same
			// manager position registered twice.
			if(info.m_Callback == callback && info.m_Param == param)
			{
				return	true;
			}
		}

		//----------

		return	false;
	}

	public void RegBannerLink(VillageHomeBannerData data, int param = 0, bool duplicate = false)
	{
		// Uses the outline as list text and the content as detail text.
		RegBannerLink(data.Outline, data.Content, data.GetTexture(), data.Action, data.Link, param, duplicate);
	}

	public void RegBannerLink(string list_text, string desc_text, TextureChain texture, VillageHomeBannerData.eAction action, string link, int param = 0, bool duplicate = false)
	{
		//-------------
		// 登録できなかった場合。
		if(m_Callback == null)
		{
			// Without a callback nothing is registered and m_BannerIndex does not advance.
			return;
		}

		//-------------
		// 重複防止.
		if(!duplicate && ChkDuplicate(m_Callback, param))
		{
			return;
		}

		//--------------------

		m_BannerDic[m_BannerIndex] = new BannerInfo(m_BannerIndex, m_Callback, param, list_text, desc_text, link, texture, action);

		// Builds the row from the list template and both atlases rather than from a layout path.
		nsComDisp2DScreen.UnitLayoutResource res = new nsComDisp2DScreen.UnitLayoutResource(null);

		res.m_viewtemplateitem	= DataReferenceResource.GetViewTemplateItem("win_info_list_layout", true, true);
		res.m_texture_list		= new TextureChain[]{
										DataReferenceResource.GetTexture(TEX_NAME, true, true, true),
										DataReferenceResource.GetTexture(TEX_BANNER_NAME, true, true, true)
									};
		res.m_uvlistfile_list	= new UvListFile[]{
										DataReferenceResource.GetUvListFile(TEX_UV_NAME, true, true),
										DataReferenceResource.GetUvListFile(TEX_BANNER_UV_NAME, true, true)
									};

		ViewBase2.eTouchState		button_touch = ViewBase2.eTouchState.TOUCH_UP;
		nsComDisp2DScreen.UnitLayout2.eDISP	enabled_initial_value = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
		nsComDisp2DScreen.UnitLayout2Define.ePresetSE	se			= nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL;
		Render2DManager.eLayer			banner_layer = GetLayer(1);

		string banner_label = "BANNER_" + m_BannerIndex;

		// The button number is m_BannerIndex, so OnBanner's info.No is the dictionary key.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.CreateUnit(banner_label, res, 5, banner_layer);
		unit.AddButtonEvent("SCR_BTN_" + m_BannerIndex, m_BannerIndex, new string[]{ "btn_win_info_danner",	"btn"}, button_touch, new Layout2TouchInfo.EventCallback(OnBanner), enabled_initial_value, se);
		if(texture != null)
		{
			ImageView2 img_view = unit.GetViewBase(new string[]{ "dummy_win_info_banner" }, true) as ImageView2;
			ReplaceTexture(img_view, texture);
			unit.AddTextCtrl("TXT_TITLE", new string[]{ "tx_win_info_title" }, string.Empty);
		}
		else
		{
			// Without a texture the row keeps the template image, that texture is stored for the
			// detail view, and the list text is drawn as the title.
			ImageView2 img_view = unit.GetViewBase(new string[]{ "dummy_win_info_banner" }, true) as ImageView2;
			m_BannerDic[m_BannerIndex].m_Texture = img_view.UVData.texture;
			m_BannerDic[m_BannerIndex].m_TextFlag = true;

			 unit.AddTextCtrl("TXT_TITLE", new string[]{ "tx_win_info_title" }, list_text);
		}

		m_Screen.AddScrollUnit(SCR_VIEW, banner_label, true);
		unit.SetRootDisp(true);
		unit.SetTouchCheck(true);

		// The index advances only for rows actually made; m_BannerHeight takes the latest row's
		// height, which ContAnimeUpdate uses for every row.
		m_BannerIndex ++;
		m_BannerHeight = unit.layout.Root.BaseH;
	}

	//--------------------

	private void ReplaceTexture(ImageView2 img_view, TextureChain texture)
	{
		// A null texture leaves the image view unchanged.
		if(texture != null)
		{
			img_view.UVData.texture = texture;
			img_view.SetTexture(img_view.UVData, true);
			img_view.SetDisp(true);
		}
	}

	//--------------------

	private void OnBanner(Layout2TouchInfo info)
	{
		// Selecting a row switches to detail mode through SetMode's close and reopen cycle.
		m_BannerSelect = info.No;

		// オープン.
		SetMode(eMode.DESC);
	}

	//--------------------

	public bool IsLoading()
	{
		// True in any of the three loading steps, false in INIT, MAIN and EXIT.
		return m_Step == eStep.LOAD_ASSET || m_Step == eStep.LOAD_BANNER_PARAM || m_Step == eStep.LOAD_BANNER_TEX;
	}

	//--------------------------------------------------------------------

	private enum eButton
	{
		CLOSE = 0,
		BACK,
		JUMP,
		WEB,

		NUM,
	}

	private enum eMode
	{
		LIST,
		DESC,
	}

	private enum eState
	{
		/// <summary>
		/// END and CLOSE are resting states; ENDING, BEGINING, CLOSING and OPENING last as long as
		/// the sprite animation plays.
		/// </summary>
		END,
		ENDING,
		BEGIN,
		BEGINING,
		CLOSE,
		CLOSING,
		OPEN,
		OPENING,
	}

	private enum eStep
	{
		INIT,
		LOAD_ASSET,
		LOAD_BANNER_PARAM,	// サーバー通信
		LOAD_BANNER_TEX,	// 画像読みこみ.
		MAIN,
		EXIT,
	}
}
