/*
 * Drives the hub's main 2D menu. InitStart builds a layout screen holding a root unit of buttons,
 * status views and sprite animations, one sub-menu, and the units used for the open and close
 * animations. ContMain then runs each frame: it refreshes counts, notice animations and the corps
 * button's animation state, finishes any open or close slide, and updates and draws the screen and
 * sub-menus. Taps reach OnButton, which turns a button number into a menu type or sub-menu and
 * reports it through the registered callback. SetAnimeState starts and stops every sprite
 * animation and skips most repeated requests.
 */
using UnityEngine;

public class HubDisp2DMain
{
	// HUBボタンの状態
	private enum eAnimeState
	{
		/// <summary>
		/// NONE is the initial state, so the first SetAnimeState call for any animation is never
		/// skipped as a repeat. PAUSE stops the sprite like STOP does, but it leaves the view
		/// visible.
		/// </summary>
		NONE = -1,

		PLAY,		// 再生＆START
		PAUSE,		// 一時停止
		STOP,		// 停止＆最終フレーム
	};

	// HUBボタン
	public enum eAnime
	{
		/// <summary>
		/// Values index m_SpriteAnime, m_SwfView, m_AnimeState, the rows of m_SpAnimeLabel and the
		/// parallel spanim arrays in InitFlashData, so those must all stay in this order with NUM
		/// entries.
		/// </summary>
		OTHER = 0,		// テラス
		UNION,			// 求婚
		DEVELOP,		// 再開発
		CONSTRUCT,		// 新規建設
		WEAPON,			// 強化
		ORGANIZE,		// 編成
		CORPS,			// 部隊任務（通常）
		QUEST,			// 出撃

		QUEST_INFO,		// 出撃数表示（背景）
		PLUS_BUTTON,	// ＋ボタン
		CORPS_RARE,		// 部隊任務（レア高め）

		NUM,
	};

	// HUBサブメニュー
	private enum eSubMenu
	{
		NONE = -1,	// 閉じてる
		OTHER,		// 楽しむ

		NUM
	};

	/// <summary>
	/// Values are registered as button numbers in RegUnitButton and read back as info.No in
	/// OnButton. CORPS is shared by both corps buttons.
	/// </summary>
	private enum eButton
	{
		OTHER = 0,		// テラス
		UNION,			// 求婚
		DEVELOP,		// 再開発
		CONSTRUCT,		// 新規建設
		WEAPON,			// 強化
		ORGANIZE,		// 編成
		CORPS,			// 部隊任務
		QUEST,			// 出撃
		STAMINA,		// スタミナ

		OPEN,
		CLOSE,

		NUM
	};

	/// <summary>
	/// Each value times two is the index of a start/end label pair in the CORPS and CORPS_RARE rows
	/// of m_SpAnimeLabel. For example, ACTIVE (2) reads entries 4 and 5.
	/// </summary>
	public enum eAnimeCorps
	{
		NONE			= -1,
		ACTIVE_IN,
		INACTIVE_IN,
		ACTIVE,
		INACTIVE,
		TO_ACTIVE,
		TO_INACTIVE,
		NUM,
	};

	private const string PATH_LAYOUT	 = "Layout/layout/hub/";
	private const string PATH_TEX		 = "Layout/tex/";

	/// <summary>
	/// Unit ids. UNIT_BASE is the root unit that holds the main buttons, and it is the unit that
	/// gets animated open or closed.
	/// </summary>
	private const string UNIT_BASE		 = "-1";
	private const string UNIT_HOME_CLOSE = "UNIT_HOME_CLOSE";
	private const string ANIM_HOME_OPEN	 = "ANIM_HOME_OPEN";
	private const string ANIM_HOME_CLOSE = "ANIM_HOME_CLOSE";

	private const string LABEL_SUB_CLOSE_BTN = "BTN_SUB_CLOSE_HIT";

	/// <summary>
	/// Length of a full open or close slide; m_AnimTime moves between 0 and this value while a
	/// slide runs.
	/// </summary>
	private const float ANIM_TIME = 0.15f;

	private nsComDisp2DScreen.Disp2DScreen2	m_Screen;

	/// <summary>
	/// One entry per eSubMenu value, so there is currently one sub-menu. A null first entry marks
	/// that InitFlashData has not run.
	/// </summary>
	private HubDisp2DSubMenu[]			m_Disp2DSub;
	private HubCallbackType				m_Callback;
	
	private SpriteAnime[]				m_SpriteAnime;
	private SwfView2[]					m_SwfView;

	/// <summary>
	/// Last menu type passed to SelectButton. It is NONE when a tap was blocked by a tutorial limit
	/// or only toggled a sub-menu.
	/// </summary>
	private eHubMenuType				m_Select		= eHubMenuType.NONE;
	private eSubMenu					m_SubMenu		= eSubMenu.NONE;

	private Layout2TouchManager			m_Lay2TouchMgr;

	private bool						m_IsOpen		= true;			// HUBセレクトを開いてるか
	private bool						m_Initialized	= false;
	/// <summary>
	/// Set when SwitchWindow starts an animated slide and cleared by ContMain once the screen stops
	/// playing the animation on UNIT_BASE.
	/// </summary>
	private bool						m_LayoutAnime	= false;		// レイアウトが開閉中か
	private float						m_AnimTime		= 0.0f;			// アニメの経過時間

	/// <summary>
	/// Tracks only the CORPS label last set through SetAnimeState, never CORPS_RARE. In the table
	/// below, rows without transitions use only the first pair. The CORPS and CORPS_RARE rows hold
	/// six pairs; TO_ACTIVE (4) reads entries 8 and 9, giving labels 10 and 11, while TO_INACTIVE
	/// (5) reads 10 and 11, giving labels 8 and 9.
	/// </summary>
	private eAnimeCorps					m_AnimeCorps	= eAnimeCorps.NONE;

	// ラベルテーブル作成
	private short[][] m_SpAnimeLabel = new short[][]
	{
		new short[] { 0, 1 },									// OTHER
		new short[] { 0, 1 },									// UNION
		new short[] { 0, 1 },									// DEVELOP
		new short[] { 0, 1 },									// CONSTRUCT
		new short[] { 0, 1 },									// WEAPON
		new short[] { 0, 1 },									// ORGANIZE
		new short[] { 0, 1, 2, 3, 4, 5, 6, 7, 10, 11, 8, 9 },	// CORPS
		new short[] { 0, 1 },									// QUEST
		new short[] { 0, 1 },									// QUEST_INFO
		new short[] { 0, 1 },									// PLUS_BUTTON
		new short[] { 0, 1, 2, 3, 4, 5, 6, 7, 10, 11, 8, 9 },	// CORPS_RARE
	};

	private eAnimeState[]				m_AnimeState;

	// コンストラクタ
	public HubDisp2DMain(Layout2TouchManager touchMgr)
	{
		// The constructor only allocates containers and fills each animation slot with a fresh
		// sprite and view; no layout is loaded until InitStart.
		m_Screen			= new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

		m_Disp2DSub			= new HubDisp2DSubMenu[(int)eSubMenu.NUM];

		m_SpriteAnime		= new SpriteAnime[(int)eAnime.NUM];
		m_SwfView			= new SwfView2[(int)eAnime.NUM];
		m_AnimeState		= new eAnimeState[(int)eAnime.NUM];
		for( int i=0; i<(int)eAnime.NUM; ++i )
		{
			m_SpriteAnime[i] = new SpriteAnime();
			m_SwfView[i]	 = new SwfView2();
			m_AnimeState[i] = eAnimeState.NONE;
		}

		m_Lay2TouchMgr		= touchMgr;
	}

	public eHubMenuType Select
	{
		get { return m_Select; }
	}

	public bool IsOpen
	{
		get { return m_IsOpen; }
	}

	public bool IsOpenComplete
	{
		// True only once an open slide has finished, or when no slide is running while open.
		get { return m_IsOpen && !m_LayoutAnime; }
	}

	public bool IsCloseComplete
	{
		get { return !m_IsOpen && !m_LayoutAnime; }
	}

	public bool IsOpenSubMenu
	{
		get { return m_SubMenu != eSubMenu.NONE; }
	}

	//========================================================================
	// 共通処理

	// シーン切替処理
	public void ContChangeScene()
	{
		// The screen is released first, even when InitStart never ran and the early return below
		// skips the rest.
		m_Screen.Release();

		if( m_Disp2DSub == null || m_Disp2DSub[0] == null )
			return;
		
		for( int i=0; i<(int)eSubMenu.NUM; ++i )
		{
			m_Disp2DSub[i].ContChangeScene();
		}

		for( int i=0; i<(int)eAnime.NUM; ++i )
		{
			m_SpriteAnime[i].Delete();
			m_SwfView[i].Clear();
		}

		// After this point the fields are null and InitFlashData cannot rebuild them, since it
		// needs m_Screen, so the instance is finished.
		m_Lay2TouchMgr = null;
		m_SpriteAnime  = null;
		m_SwfView	   = null;
		m_Disp2DSub    = null;
		m_Screen       = null;

		FlashResourceManager.Instance.UnloadTexture("2D/Image/hub_swf_pack");

		UnityTool.GC_Collect(GetType().FullName);
	}

	// 初期化
	public void InitStart()
	{
		// Must run before the state below is set, because SetAnimeState needs the sprites and
		// views that InitFlashData binds.
		InitFlashData();

		m_IsOpen		= true;
		m_SubMenu		= eSubMenu.NONE;
		m_Select		= eHubMenuType.NONE;
		// Matches the value ContMain leaves after a finished open slide, since the hub starts
		// fully open.
		m_AnimTime		= ANIM_TIME;

		m_Initialized	= true;

		// Both loop from label pair 0. ContMain later decides each frame whether the QUEST_INFO
		// view stays shown.
		SetAnimeState(eAnime.QUEST_INFO, eAnimeState.PLAY, true);
		SetAnimeState(eAnime.QUEST, eAnimeState.PLAY, true);

		// インアニメから開始
		if( ComUser.FindCorpsActivateFg )
		{
			// Starts directly on the looping settled label rather than an in-animation, so
			// UpdateCorpsAnime begins in ACTIVE or INACTIVE.
			SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
		}
		else
		{
			SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.INACTIVE);
		}

		if( ComUser.FindRareCorpsActivateFg )
		{
			// Plays the ACTIVE pair once without looping. Only a CORPS call updates m_AnimeCorps,
			// so this does not change the corps state.
			SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, false, (int)eAnimeCorps.ACTIVE);
		}
		else
		{
			SetAnimeState(eAnime.CORPS_RARE, eAnimeState.STOP, false);
		}
	}

	/// <summary>
	/// Builds every unit for the screen. The root unit comes from the on layout at priority 7 on
	/// layer BOTTOM_B. The sub-menu units are attached under it. A separate button unit comes from
	/// the off layout. The two units whose ids SwitchWindow passes to SetAnime are built from paths
	/// that name no texture list.
	/// </summary>
	private void InitFlashData()
	{
		// 外部テクスチャを使うレイアウトだけ指定してやる
		nsComDisp2DScreen.UnitLayoutPath onPath = new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_on_layout",
			new nsComDisp2DScreen.TexUVPath[] {
				new nsComDisp2DScreen.TexUVPath("hub_pack",   "hub_pack_uvlist"),
				new nsComDisp2DScreen.TexUVPath("hub_2_pack", "hub_2_pack_uvlist"),
			});

		nsComDisp2DScreen.UnitLayoutPath offPath = new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_off_layout",
			new nsComDisp2DScreen.TexUVPath[] {
				new nsComDisp2DScreen.TexUVPath("hub_pack", "hub_pack_uvlist"),
				new nsComDisp2DScreen.TexUVPath("hub_2_pack", "hub_2_pack_uvlist"),
			});

		// 以下のLayoutに使うテクスチャは決まっているので解析して自動指定
		nsComDisp2DScreen.UnitLayoutPath onAnimPath = new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_on_layout", null);
		nsComDisp2DScreen.UnitLayoutPath offAnimPath = new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_off_layout", null);

		// SE再生設定
		nsComDisp2DScreen.UnitLayout2Define.ePresetSE STD = nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NONE;
		// STD is given to the OTHER button only; every other button uses the NORMAL preset.
		nsComDisp2DScreen.UnitLayout2Define.ePresetSE NML = nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL;

		// 描画優先度
		uint RENDER_PRI = 7;

		nsComDisp2DScreen.UnitLayout2 unit = null;

		// ルートのUnit
		unit = m_Screen.CreateUnit(UNIT_BASE, new nsComDisp2DScreen.UnitLayoutResource(onPath), RENDER_PRI, Render2DManager.eLayer.BOTTOM_B);
		// The root unit and the whole screen are shown and touchable from the start, matching
		// m_IsOpen being true after InitStart.
		unit.SetRootDisp(true);
		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		// TextCtrl
		unit.AddTextCtrl("TXT_SORTIE", Utility.GetStringList(new object[] { "btn_hub_main_ring_que", "tx_hub_main_ring_que_00" }) );

		// ボタン
		RegUnitButton("BTN_OTHER", unit, Utility.GetStringList(new object[] { "btn_hub_main_00", "btn_hub_main" }     ), STD, eButton.OTHER	  );
		// Each call binds a layout path to an eButton value. The label string is the key later
		// used for visibility and lookups.
		RegUnitButton("BTN_UNION", unit, Utility.GetStringList(new object[] { "btn_hub_main_01", "btn_hub_main" }     ), NML, eButton.UNION	  );
		RegUnitButton("BTN_DEVELOP", unit, Utility.GetStringList(new object[] { "btn_hub_main_05", "btn_hub_main" }     ), NML, eButton.DEVELOP  );
		RegUnitButton("BTN_CONSTRUCT", unit, Utility.GetStringList(new object[] { "btn_hub_main_03", "btn_hub_main" }     ), NML, eButton.CONSTRUCT);
		RegUnitButton("BTN_WEAPON", unit, Utility.GetStringList(new object[] { "btn_hub_main_02", "btn_hub_main" }     ), NML, eButton.WEAPON	  );
		RegUnitButton("BTN_ORGANIZE", unit, Utility.GetStringList(new object[] { "btn_hub_main_04", "btn_hub_main" }     ), NML, eButton.ORGANIZE );
		RegUnitButton("BTN_CORPS1", unit, Utility.GetStringList(new object[] { "btn_hub_main_ring_cps", "btn" }        ), NML, eButton.CORPS    );
		RegUnitButton("BTN_CORPS2", unit, Utility.GetStringList(new object[] { "btn_hub_main_ring_cps_s", "btn" }      ), NML, eButton.CORPS    );
		RegUnitButton("BTN_QUEST", unit, Utility.GetStringList(new object[] { "btn_hub_main_ring_que", "btn" }        ), NML, eButton.QUEST	  );
		RegUnitButton("BTN_STAMINA", unit, Utility.GetStringList(new object[] { "btn_hub_main_stamina", "btn" }         ), NML, eButton.STAMINA  );
		RegUnitButton("BTN_CLOSE", unit, Utility.GetStringList(new object[] { "btn_hub_main_win_close", "btn" }       ), NML, eButton.CLOSE    );

		// These three buttons sit on the ring parts and are flagged for image-based touch checks,
		// unlike the rest.
		unit.GetButtonEvent("BTN_CORPS1").ButtonView.TouchImageCheckFg = true;
		unit.GetButtonEvent("BTN_CORPS2").ButtonView.TouchImageCheckFg = true;
		unit.GetButtonEvent("BTN_QUEST" ).ButtonView.TouchImageCheckFg = true;

		// ステータス系の上書き
		unit.AddRefView("VIEW_ST_STOCK", Utility.GetStringList(new object[] { "btn_hub_main_ring_que", "icon_hub_main_stamina_more" }), nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
		unit.AddTextCtrl("TXT_ST_PLUS" , Utility.GetStringList(new object[] { "btn_hub_main_ring_que", "icon_hub_main_stamina_more", "tx_hub_main_stm_more" }));
		// Five pairs of stamina icons. Ids count from 0 but layout names from 1, so ST_VALID0
		// refers to icon_hub_main_stamina_01_1. ContMain shows one of each pair.
		for( int i=0; i<5; ++i )
		{
			string num = (i+1).ToString();
			unit.AddRefView("ST_INVALID"+i.ToString(), Utility.GetStringList(new object[] { "btn_hub_main_ring_que", "icon_hub_main_stamina_00_"+num }), nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
			unit.AddRefView("ST_VALID"+i.ToString()	 , Utility.GetStringList(new object[] { "btn_hub_main_ring_que", "icon_hub_main_stamina_01_"+num }), nsComDisp2DScreen.UnitLayout2.eDISP.NONE);
		}

		// 下のUIは非表示から
		unit.SetViewDisp(Utility.GetStringList(new object[] { "btn_hub_main_win_open" }), false);
		// The open button, close button and back panel in the root layout start hidden. The open
		// button that is actually tapped lives in the UNIT_HOME_CLOSE unit.
		unit.SetViewDisp(Utility.GetStringList(new object[] { "btn_hub_main_win_close" }), false);
		unit.SetViewDisp(Utility.GetStringList(new object[] { "parts_hub_main_back" }), false);

		// アニメレイヤー
		unit.SetViewDisp(Utility.GetStringList(new object[] { "hub_main_ring_cps" }), false);

		// サブメニューUnit生成
		string[] SubUnitIds = { "hub_sub_00" };
		// Parallel to SubUnitIds and indexed by eSubMenu, so both arrays need one entry per
		// sub-menu.
		HubDisp2DSubMenu.eType[] SubMenuTypes =
		{
			HubDisp2DSubMenu.eType.OTHER,
		};
		for(int i=0; i<(int)eSubMenu.NUM; ++i)
		{
			m_Disp2DSub[i] = new HubDisp2DSubMenu(m_Lay2TouchMgr);
			m_Disp2DSub[i].InitStart(SubMenuTypes[i]);
			m_Disp2DSub[i].SetCallback(OnSubMenuButton);
			// Each sub-menu's base layout is attached under UNIT_BASE with its own root
			// visibility. Its taps come back through OnSubMenuButton.
			m_Screen.AddUnit(UNIT_BASE, new string[] { SubUnitIds[i] }, m_Disp2DSub[i].GetBaseLayout(), m_Disp2DSub[i].GetBaseLayout().IsRootDisp());
		}

		// アニメ
		int[] spanim_idx =
		{
			5,
			5,
			5,
			5,
			5,
			5,
			1,
			4,
			7,
			5,
			2
		};
		// spanim_idx, spanim_list, spanim_num and spanim_layout are parallel arrays indexed by
		// eAnime. Each needs exactly eAnime.NUM entries, or the loop below goes out of range.
		string[][] spanim_list =
		{
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsHUB.hub_anm_data.AnmList,
			nsHUB.hub_anm_data.AnmList,
			nsCOMMON_MARK.common_mark_anm_data.AnmList,
			nsHUB.hub_anm_data.AnmList,
			nsHUB.hub_anm_data.AnmList,
		};
		int[] spanim_num =
		{
			11,
			11,
			11,
			11,
			11,
			11,
			18,
			18,
			11,
			18,
			17
		};
		// レイアウト名称
		string[][] spanim_layout =
		{
			new string[] { "btn_hub_main_00", "common_mark_notice_r" },
			new string[] { "btn_hub_main_01", "common_mark_notice_r" },
			new string[] { "btn_hub_main_05", "common_mark_notice_r" },
			new string[] { "btn_hub_main_03", "common_mark_notice_r" },
			new string[] { "btn_hub_main_02", "common_mark_notice_r" },
			new string[] { "btn_hub_main_04", "common_mark_notice_r" },
			new string[] { "hub_main_ring_cps_ef" },
			new string[] { "hub_main_ring_que_ef" },
			new string[] { "common_mark_notice_que" },
			new string[] { "hub_pbtn_eff" },
			new string[] { "hub_rare_ef" },
		};
		// Binds each sprite to the view found at its layout path and hides it. Each path must name
		// a SwfView2, because the cast result is used without a check.
		for( int i=0; i<(int)eAnime.NUM; ++i )
		{
			// アニメセットアップ
			m_SpriteAnime[i].SetAnime(spanim_idx[i], spanim_list[i], spanim_num[i]);
			m_SpriteAnime[i].UseAnimeMatrix = true;

			ViewBase2 view = unit.GetViewBase( spanim_layout[i] );
			m_SwfView[i] = view as SwfView2;

			// SpriteAnime紐づけ
			m_SwfView[i].Sprite	= m_SpriteAnime[i];

			m_SwfView[i].SetDisp(false);
		}

		// 通知マークのアニメ画像置き換え
		int ATT_D_LIGHT   = 218;
		int INFINITE_MONO = 223;
		int RARE_EFF_LIGHT = 224;

		// Covers entries 0 through 5 (OTHER to ORGANIZE), the ones built from the common notice
		// mark. Every index from ATT_D_LIGHT to INFINITE_MONO is replaced with -1, and then
		// ATT_D_LIGHT alone is mapped to RARE_EFF_LIGHT.
		for( int i=0; i<=5; ++i )
		{
			for( int j=ATT_D_LIGHT; j<=INFINITE_MONO; ++j )
			{
				m_SpriteAnime[i].ReplaceImage(j, -1);
			}
			m_SpriteAnime[i].ReplaceImage(ATT_D_LIGHT, RARE_EFF_LIGHT);
		}

		// ＋ボタンのアニメを表示
		m_SwfView[(int)eAnime.PLUS_BUTTON].SetDisp(true);

		// 開閉ボタンのアニメーション
		// 開くボタン
		unit = m_Screen.CreateUnit(UNIT_HOME_CLOSE, new nsComDisp2DScreen.UnitLayoutResource(offPath), RENDER_PRI, Render2DManager.eLayer.BOTTOM);
		// This unit is built from offPath and holds the OPEN button, whose taps also land in
		// OnButton.
		RegUnitButton("BTN_OPEN", unit, Utility.GetStringList(new object[] { "btn_hub_main_win_open", "btn" }), NML, eButton.OPEN);

		unit.SetViewDisp(Utility.GetStringList(new object[] { "btn_hub_main_win_close" }), false);	// エフェクトは非表示から
		unit.SetViewDisp(Utility.GetStringList(new object[] { "btn_hub_main_win_open" }), false);	// ボタンも非表示から
		unit.SetViewDisp(Utility.GetStringList(new object[] { "parts_hub_main_back" }), false);		// エフェクトは消しておく
		
		// Hidden from the start, since the hub begins open.
		unit.SetRootDisp(false);

		// アニメユニット設定
		m_Screen.CreateUnit(ANIM_HOME_OPEN, new nsComDisp2DScreen.UnitLayoutResource(onAnimPath), 0, Render2DManager.eLayer.BOTTOM);
		// Priority 0 units, referenced by id in SwitchWindow's SetAnime calls; nothing else here
		// draws or touches them.
		m_Screen.CreateUnit(ANIM_HOME_CLOSE, new nsComDisp2DScreen.UnitLayoutResource(offAnimPath), 0, Render2DManager.eLayer.BOTTOM);
	}

	// 押せるボタンの登録
	private void RegUnitButton(string label, nsComDisp2DScreen.UnitLayout2 unit, string[] ids, nsComDisp2DScreen.UnitLayout2Define.ePresetSE se, eButton btn)
	{
		// Every button fires on TOUCH_UP, starts visible and goes to OnButton, which tells the
		// buttons apart by the eButton value passed as the number.
		unit.AddButtonEvent(label, (int)btn, ids, ViewBase2.eTouchState.TOUCH_UP, OnButton, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, se, false);
	}

	// ボタンが存在するユニットは一枚のビューであるときの簡易設定関数群
	private void UnitButtonEnable(string unit_id, string[] ids, bool on)
	{
		// This overload switches layout views by path. The one below switches a registered button
		// by its label.
		m_Screen.GetUnit(unit_id).SetViewDisp(ids, on);
	}

	private void UnitButtonEnable(string unit_id, string label, bool on)
	{
		m_Screen.GetUnit(unit_id).SetButtonEventDisp(label, on ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
	}

	// 終了処理
	public void SetFinish()
	{
		// Clears the screen but keeps m_Screen and the arrays, unlike ContChangeScene. Animation
		// states go back to NONE so the next InitStart's SetAnimeState calls are not skipped as
		// repeats.
		m_Screen.Clear();

		for( int i=0; i<(int)eAnime.NUM; ++i )
		{
			m_SpriteAnime[i].Delete();
			m_SwfView[i].Clear();
			m_AnimeState[i] = eAnimeState.NONE;
		}
		m_AnimeCorps = eAnimeCorps.NONE;

		m_IsOpen		= false;
		m_SubMenu		= eSubMenu.NONE;
		m_Select		= eHubMenuType.NONE;
		m_Initialized	= false;

		FlashResourceManager.Instance.UnloadTexture("2D/Image/hub_swf_pack");

		UnityTool.GC_Collect(GetType().FullName);
	}

	// メイン更新
	public void ContMain()
	{
		// Does nothing until InitStart has run, or after SetFinish.
		if( !m_Initialized )
			return;

		nsComDisp2DScreen.UnitLayout2 Unit;
		float dt = AppEnv.GetFrameSec();

		Unit = m_Screen.GetUnit(UNIT_BASE);

		// Runs before the open-state updates, so UpdateCorpsAnime can override the corps button
		// visibility it sets.
		UpdateTutoButtonSetting();

		// 開いてる
		if( m_IsOpen )
		{
			// 運動支援所持数
			int item_count = ComUser.ChkItemSortieItem();
			// The stock view shows only for a positive count; on zero its text is left unchanged,
			// just hidden.
			if(item_count > 0)
			{
				Unit.SetRefViewDisp("VIEW_ST_STOCK", nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				Unit.SetTextCtrlTextData("TXT_ST_PLUS", item_count.ToString());
			}
			else
			{
				Unit.SetRefViewDisp("VIEW_ST_STOCK", nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			}

			// 出撃数
			long nMin = ComUser.GetSortieQuestPointAddRestTime();
			// -1 shows 00:00. Any other value is formatted by UtilClock.ConvDateTimeString5.
			if( nMin == -1 )
			{
				Unit.SetTextCtrlTextData("TXT_SORTIE", "00:00");
			}
			else
			{
				Unit.SetTextCtrlTextData("TXT_SORTIE", UtilClock.ConvDateTimeString5(nMin));
			}

			// 出撃マーク表示
			for( int i=0; i<5; ++i )
			{
				// Marks below the rest count are valid. With SortieQuestPointRest at 3, slots 0 to
				// 2 show valid and slots 3 and 4 show invalid; values of 5 or more fill every
				// slot.
				if( i < ComUser.SortieQuestPointRest )
				{
					Unit.SetRefViewDisp("ST_INVALID"+i.ToString(), nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
					Unit.SetRefViewDisp("ST_VALID"+i.ToString(), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
				}
				else
				{
					Unit.SetRefViewDisp("ST_INVALID"+i.ToString(), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE);
					Unit.SetRefViewDisp("ST_VALID"+i.ToString(), nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
				}
			}

			// 告白申し込みがあるならアニメ開始
			if( ComUser.HomeUnionApplyFg && ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_UNION) == ComTutorial.eLimitType.NONE )
			{
				// These calls run every frame, but SetAnimeState ignores a repeat of the current
				// state, so an animation restarts only when its condition changes. A tutorial
				// limit on a button also stops its notice animation.
				SetAnimeState(eAnime.UNION, eAnimeState.PLAY, true);
			}
			else
			{
				SetAnimeState(eAnime.UNION, eAnimeState.STOP, true);
			}
			// 友達にお知らせがあるならアニメ開始
			if( ComUser.FriendListNoticeFg && ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_OTHER) == ComTutorial.eLimitType.NONE )
			{
				SetAnimeState(eAnime.OTHER, eAnimeState.PLAY, true);
			}
			else
			{
				SetAnimeState(eAnime.OTHER, eAnimeState.STOP, true);
			}

			// 再開発ボタンが押せるならアニメ開始
			if( VillageMapCheck.Instance.DevelopEnable &&
				( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_DEVELOP) == ComTutorial.eLimitType.NONE) )
			{
				SetAnimeState(eAnime.DEVELOP, eAnimeState.PLAY, true);
			}
			else
			{
				SetAnimeState(eAnime.DEVELOP, eAnimeState.STOP, true);
			}
			// 新規建設ボタンが押せるならアニメ開始
			if( VillageMapCheck.Instance.BuildEnable &&
				( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_CONSTRUCT) == ComTutorial.eLimitType.NONE) )
			{
				SetAnimeState(eAnime.CONSTRUCT, eAnimeState.PLAY, true);
			}
			else
			{
				SetAnimeState(eAnime.CONSTRUCT, eAnimeState.STOP, true);
			}

			// 編成ができそうなら
			bool organize_open = false;
			// Organize counts as available only when ChkTutoId(29) is false, StoryQuestId is at
			// least 11 and OtherSettingsData.m_SettingParams[19][2] is positive.
			if(	! ComTutorial.ChkTutoId(29) &&
				ComUser.StoryQuestId >= 11 &&
				OtherSettingsData.m_SettingParams[19][2] > 0)
			{
				organize_open = true;
			}
			if( organize_open && ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_ORGANIZE) == ComTutorial.eLimitType.NONE )
			{
				SetAnimeState(eAnime.ORGANIZE, eAnimeState.PLAY, true);
			}
			else
			{
				SetAnimeState(eAnime.ORGANIZE, eAnimeState.STOP, true);
			}

			// Advances the corps state machine one step per frame, and only while the hub is open.
			UpdateCorpsAnime();

			// 任務解放イベントアニメーション
			if(ComTutorial.ChkTutoId(4) && !ComTutorial.ChkTutoId(10) && ComUser.StoryQuestId >= 6)
			{
				// The view is shown only when ChkTutoId(4) is true, ChkTutoId(10) is false and
				// StoryQuestId is at least 6. Its sprite keeps looping either way.
				m_SwfView[(int)eAnime.QUEST_INFO].SetDisp(true);
			}
			else
			{
				m_SwfView[(int)eAnime.QUEST_INFO].SetDisp(false);
			}
		}

		// m_AnimTime counts up during an open slide and down during a close slide. SwitchWindow
		// reads it when a slide is reversed partway.
		if( m_LayoutAnime )
		{
			if( m_IsOpen )
			{
				if( !m_Screen.IsPlayAnime(UNIT_BASE) )		// スクロールが開き終えたらアニメ終了
				{
					m_LayoutAnime	= false;
					m_AnimTime		= ANIM_TIME;
				}
				else
				{
					m_AnimTime	+= dt;
				}
			}
			else
			{
				if( !m_Screen.IsPlayAnime(UNIT_BASE) )		// スクロールが閉じ終えたらアニメ終了
				{
					// The root is hidden only once the close animation has ended, so the slide
					// stays visible while it plays.
					m_Screen.GetUnit(UNIT_BASE).SetRootDisp(false);
					m_LayoutAnime	= false;
					m_AnimTime		= 0.0f;
				}
				else
				{
					m_AnimTime	-= dt;
				}
			}
		}

		// The screen is updated and drawn each frame even while closed, so the UNIT_HOME_CLOSE
		// unit keeps working.
		m_Screen.Update(dt, false, false);
		m_Screen.Draw(false);

		// サブメニュー更新
		for(int i=0; i<(int)eSubMenu.NUM; ++i)
		{
			m_Disp2DSub[i].ContMain();
		}
	}

	// 任務ボタンに関するアニメ切り替え管理
	private void UpdateCorpsAnime()
	{
		// Under a tutorial limit on the corps button, the state machine freezes and
		// UpdateTutoButtonSetting alone decides that button's display.
		if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_CORPS) != ComTutorial.eLimitType.NONE )
			return;

		int SP_CORPS		= (int)eAnime.CORPS;

		// Both corps buttons are hidden each frame. At most one is shown again, and only in a
		// settled loop state, so neither can be tapped during an in-animation or transition.
		UnitButtonEnable(UNIT_BASE, "BTN_CORPS1", false);
		UnitButtonEnable(UNIT_BASE, "BTN_CORPS2", false);

		// With the flag set: INACTIVE plays TO_ACTIVE once; ACTIVE_IN and TO_ACTIVE go to the
		// ACTIVE loop when the sprite stops; INACTIVE_IN and TO_INACTIVE go to the INACTIVE loop.
		// CORPS_RARE follows each change only while its own flag is set. NONE matches no branch.
		if( ComUser.FindCorpsActivateFg )	// 信号あり
		{
			if( m_AnimeCorps == eAnimeCorps.INACTIVE )
			{
				SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, false, (int)eAnimeCorps.TO_ACTIVE);
				if( ComUser.FindRareCorpsActivateFg )
				{
					SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, false, (int)eAnimeCorps.TO_ACTIVE);
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.ACTIVE_IN )
			{
				if( !m_SpriteAnime[SP_CORPS].IsPlaying() )
				{
					SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
					if( ComUser.FindRareCorpsActivateFg )
					{
						SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
					}
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.INACTIVE_IN || m_AnimeCorps == eAnimeCorps.TO_INACTIVE ) 
			{
				if( !m_SpriteAnime[SP_CORPS].IsPlaying() )
				{
					SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.INACTIVE);
					if( ComUser.FindRareCorpsActivateFg )
					{
						SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, true, (int)eAnimeCorps.INACTIVE);
					}
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.TO_ACTIVE )
			{
				if( !m_SpriteAnime[SP_CORPS].IsPlaying() )
				{
					SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
					if( ComUser.FindRareCorpsActivateFg )
					{
						SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
					}
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.ACTIVE )
			{
				// BTN_CORPS1 is usable only in the settled ACTIVE loop. A CORPS_RARE that is no
				// longer flagged is stopped here.
				UnitButtonEnable(UNIT_BASE, "BTN_CORPS1", true);

				if( !ComUser.FindRareCorpsActivateFg )
				{
					SetAnimeState(eAnime.CORPS_RARE, eAnimeState.STOP, false);
				}
			}
		}
		else	// 信号なし
		{
			// Without the flag, CORPS_RARE is stopped every frame. CORPS_RARE repeats are never
			// skipped, so Stop is called on each pass.
			SetAnimeState(eAnime.CORPS_RARE, eAnimeState.STOP, false);

			// ACTIVE plays TO_INACTIVE once. Any in-animation or transition that has finished
			// moves to its matching loop, so a finished ACTIVE_IN still settles in ACTIVE first
			// and turns inactive on the next pass.
			if( m_AnimeCorps == eAnimeCorps.ACTIVE )
			{
				SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, false, (int)eAnimeCorps.TO_INACTIVE);
			}
			else if( m_AnimeCorps == eAnimeCorps.INACTIVE_IN )
			{
				if( !m_SpriteAnime[SP_CORPS].IsPlaying() )
				{
					SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.INACTIVE);
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.ACTIVE_IN || m_AnimeCorps == eAnimeCorps.TO_ACTIVE )
			{
				if( !m_SpriteAnime[SP_CORPS].IsPlaying() )
				{
					SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.TO_INACTIVE )
			{
				if( !m_SpriteAnime[SP_CORPS].IsPlaying() )
				{
					SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.INACTIVE);
				}
			}
			else if( m_AnimeCorps == eAnimeCorps.INACTIVE )
			{
				// BTN_CORPS2 is usable only in the settled INACTIVE loop.
				UnitButtonEnable(UNIT_BASE, "BTN_CORPS2", true);
			}
		}
		// Image replacement runs on every pass that gets past the tutorial check, whatever the
		// state.
		UpdateCorpsAnimeValue();
	}
	// 同じ状況が続いている場合はフレームごとにアニメ切り替え（時間切り替わり対応）
	private void UpdateCorpsAnimeValue()
	{
		int SP_CORPS		= (int)eAnime.CORPS;

		int LP_TIME		= 355;
		int LP_TIME_MIN		= 356;
		int LP_APPERJAPAN	= 353;
		int LP_APPERJAPAN_CLR	= 354;
		int LP_RAREBONUS	= 348;
		int LP_RAREBONUS_3	= 349;
		int LP_RAREBONUS_6	= 350;
		int LP_RAREBONUS_SP	= 351;
		int LP_RAREBONUS_CLA	= 352;
		int LP_1C		= 338;

		// Five indices are all mapped to LP_1C+9, and four more to LP_1C+1 through LP_1C+4. The
		// same mapping is reapplied each frame.
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_RAREBONUS, LP_1C+9);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_RAREBONUS_3, LP_1C+9);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_RAREBONUS_6, LP_1C+9);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_RAREBONUS_SP, LP_1C+9);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_RAREBONUS_CLA, LP_1C+9);

		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_TIME_MIN, LP_1C+1);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_TIME, LP_1C+2);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_APPERJAPAN_CLR, LP_1C+3);
		m_SpriteAnime[SP_CORPS].ReplaceImage(LP_APPERJAPAN, LP_1C+4);
	}

	// 未解放ボタンは非表示にする（チュートリアル中）
	private void UpdateTutoButtonSetting()
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE);

		ComTutorial.eButLimit s = ComTutorial.eButLimit.HUB_OTHER;
		ComTutorial.eButLimit e = ComTutorial.eButLimit.HUB_STAMINA;

		// Row i belongs to the i-th limit after HUB_OTHER, so the rows must follow the order of
		// the values from HUB_OTHER to HUB_STAMINA. The second column holds a second button
		// governed by the same limit, or null.
		string[,] btn_id_chk = new string[,]
		{
			{ "BTN_OTHER"	 , null       },
			{ "BTN_UNION"	 , null       },
			{ "BTN_DEVELOP"  , null       },
			{ "BTN_CONSTRUCT", null       },
			{ "BTN_WEAPON"	 , null       },
			{ "BTN_ORGANIZE" , null       },
			{ "BTN_CORPS1"   , "BTN_CORPS2" },
			{ "BTN_QUEST"	 , null       },
			{ "BTN_STAMINA"  , null       },
		} ;

		for( ComTutorial.eButLimit chk_btn=s; chk_btn<=e; chk_btn++ )
		{
			ComTutorial.eLimitType limit = ComTutorial.ChkButLimit(chk_btn);

			// Turns the enum value into a zero-based row index. HUB_OTHER gives row 0.
			int i = (int)chk_btn - (int)s;
			for( int j=0; j<2; ++j )
			{
				if( btn_id_chk[i, j] != null )
				{
					nsComDisp2DScreen.UnitLayout2.eDISP disp;

					if( limit == ComTutorial.eLimitType.NONE )
					{
						disp = nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE;
					}
					else if( limit == ComTutorial.eLimitType.INPUT_OFF )
					{
						// INPUT_OFF keeps the button drawn but not usable. Any other non-NONE
						// limit hides it.
						disp = nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT;			// レイアウトだけ表示させておく
					}
					else
					{
						disp = nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE;
					}

					unit.SetButtonEventDisp(btn_id_chk[i, j], disp);
				}
			}
		}

		// The corps and plus-button animation views follow only whether their limit is NONE,
		// without the GLAYOUT middle case.
		if(ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_CORPS) != ComTutorial.eLimitType.NONE)
		{
			m_SwfView[(int)eAnime.CORPS].SetDisp(false);
		}
		else
		{
			m_SwfView[(int)eAnime.CORPS].SetDisp(true);
		}

		if(ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_STAMINA) != ComTutorial.eLimitType.NONE)
		{
			m_SwfView[(int)eAnime.PLUS_BUTTON].SetDisp(false);
		}
		else
		{
			m_SwfView[(int)eAnime.PLUS_BUTTON].SetDisp(true);
		}
	}

	// 表示する／しないを一括でやる
	public void SetDisp(bool disp)
	{
		// Applies to every unit on this screen, including attached sub-menu units.
		m_Screen.SetDisp(disp);
	}

	public void SetTouchCheck(bool on)
	{
		m_Screen.SetTouchCheck(on);
	}

	/// <summary>
	/// Returns the root unit, the one slid open and closed.
	/// </summary>
	public nsComDisp2DScreen.UnitLayout2 GetBaseLayout()
	{
		return m_Screen.GetUnit(UNIT_BASE);
	}

	// 操作出来るか
	public bool GetTouchEnable()
	{
		return m_Screen.TouchEnable;
	}

	// コールバック登録
	public void SetCallback(HubCallbackType cb)
	{
		// Only one callback is kept; a later call replaces the earlier one.
		m_Callback = cb;
	}

	// ボタンコールバック
	private void OnButton(Layout2TouchInfo info)
	{
		// Both stay NONE when a tap is blocked by a tutorial limit. SelectButton still runs,
		// closing any open sub-menu and reporting NONE.
		eHubMenuType MenuType = eHubMenuType.NONE;
		eSubMenu	SubMenu	   = eSubMenu.NONE;
		bool		anim	   = true;

		// Both corps buttons arrive as CORPS. OTHER sets no menu type and only toggles its
		// sub-menu through OpenSubMenu.
		switch((eButton)info.No)
		{
			case eButton.OTHER:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_OTHER) == ComTutorial.eLimitType.NONE )
				{
					SubMenu = eSubMenu.OTHER;
				}
				break;

			case eButton.UNION:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_UNION) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.MAKEUNION_VIEW;				// 求婚
				}
				break;

			case eButton.DEVELOP:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_DEVELOP) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.MAP_DEVELOP;				// 再開発
				}
				break;

			case eButton.CONSTRUCT:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_CONSTRUCT) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.MAP_CONSTRUCT;				// 新規建設
				}
				break;

			case eButton.WEAPON:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_WEAPON) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.ENHANCE;					// 武器精錬
				}
				break;

			case eButton.ORGANIZE:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_ORGANIZE) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.ORGANIZE_VIEW;				// 編成
				}
				break;

			case eButton.CORPS:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_CORPS) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.BTL_RUIN;					// 部隊
				}
				break;

			case eButton.QUEST:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_QUEST) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.SOLO;						// 出撃
				}
				break;

			case eButton.STAMINA:
				if( ComTutorial.ChkButLimit(ComTutorial.eButLimit.HUB_STAMINA) == ComTutorial.eLimitType.NONE )
				{
					MenuType = eHubMenuType.STAMINA_ADD;
					anim     = false;
				}
				break;

			// CLOSE and OPEN only switch the window. Their SelectButton call reports NONE, and
			// CLOSE has already closed the sub-menu.
			case eButton.CLOSE:
				SwitchWindow(false);
				break;

			case eButton.OPEN:
				SwitchWindow(true);
				break;
		}
		// STAMINA is the only case that clears anim, so a sub-menu open at that moment closes
		// without animation.
		SelectButton(MenuType, SubMenu, anim);
	}

	// サブメニューへ情報を流す
	private void OnSubMenuButton(HubCallbackArgs args)
	{
		// The first list value is cast back to a menu type. Any open sub-menu is closed with
		// animation.
		SelectButton( (eHubMenuType)(args.IValueList[0]), eSubMenu.NONE, true );
	}

	// ボタン押下結果処理
	// hubMenu		: フロー連携
	// subMenu		: サブメニュー
	// subMenuAnim	: サブメニューのアニメ処理
	private void SelectButton(eHubMenuType hubMenu, eSubMenu subMenu, bool subMenuAnim = true)
	{
		// m_Select is written before the callback runs, so the callback can read it through
		// Select.
		m_Select = hubMenu;

		// サブメニューは常に更新
		OpenSubMenu(subMenu, subMenuAnim);

		// Fires for every tap, including NONE results. Nothing is sent if no callback is set.
		if( m_Callback != null )
		{
			HubCallbackArgs a = new HubCallbackArgs();
			a.IValueList.Add( (int)hubMenu );
			m_Callback( a );
		}
	}

	// 開閉
	public void SwitchWindow(bool open, bool anim = true)
	{
		// Asking for the current state does nothing, so repeated taps do not restart a slide.
		if( m_IsOpen != open )
		{
			// スイッチ
			m_IsOpen = open;
			if( anim )
			{
				float AnimTime = ANIM_TIME;
				// When reversing a slide midway, the new animation's time comes from the progress
				// so far. After 0.05 s of closing, m_AnimTime has dropped from 0.15 to 0.10, so
				// reopening passes 0.15 - 0.10 = 0.05 to SetAnime.
				if( m_LayoutAnime )
				{
					if( open )	AnimTime = ANIM_TIME - m_AnimTime;
					else		AnimTime = m_AnimTime;
				}

				if( open )
				{
					m_Screen.GetUnit(UNIT_BASE).SetRootDisp(true);
					// The root is shown before opening, so the slide is visible. On close it stays
					// shown until ContMain sees the animation end.
					m_Screen.SetAnime(UNIT_BASE, ANIM_HOME_OPEN, AnimTime);
				}
				else
				{
					m_Screen.SetAnime(UNIT_BASE, ANIM_HOME_CLOSE, AnimTime);
					CloseSubMenu(true);
				}
				m_LayoutAnime	= true;
			}
			else
			{
				// Without animation the root visibility and the final animation frame are applied
				// at once, and the text views are refreshed.
				m_Screen.GetUnit(UNIT_BASE).SetRootDisp(open);
				m_LayoutAnime = false;
				if( open )
				{
					m_Screen.SetAnime(UNIT_BASE, ANIM_HOME_OPEN, 0.0f);
					m_AnimTime	= 0.0f;
				}
				else
				{
					m_Screen.SetAnime(UNIT_BASE, ANIM_HOME_CLOSE, 0.0f);
					m_AnimTime	= ANIM_TIME;
					CloseSubMenu(false);
				}

				// 文字の更新
				ResetText();
			}

			// Reopening replays the corps intro. With animation it plays ACTIVE_IN or INACTIVE_IN
			// once, which UpdateCorpsAnime later settles into a loop; without animation it goes
			// straight to the loop.
			if( open )
			{
				// 部隊アニメ復帰
				if( ComUser.FindCorpsActivateFg )
				{
					if( anim )
					{
						SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, false, (int)eAnimeCorps.ACTIVE_IN);
					}
					else
					{
						SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
					}
				}
				else
				{
					if( anim )
					{
						SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, false, (int)eAnimeCorps.INACTIVE_IN);
					}
					else
					{
						SetAnimeState(eAnime.CORPS, eAnimeState.PLAY, true, (int)eAnimeCorps.INACTIVE);
					}
				}

				// 報酬任務アニメ復帰
				if( ComUser.FindRareCorpsActivateFg )
				{
					// CORPS_RARE gets the same intro, but only while its flag is set; otherwise it
					// is stopped.
					if( anim )
					{
						SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, false, (int)eAnimeCorps.ACTIVE_IN);
					}
					else
					{
						SetAnimeState(eAnime.CORPS_RARE, eAnimeState.PLAY, true, (int)eAnimeCorps.ACTIVE);
					}
				}
				else
				{
					SetAnimeState(eAnime.CORPS_RARE, eAnimeState.STOP, false);
				}
			}
		}
	}
	
	// サブメニュー開閉
	private void OpenSubMenu(eSubMenu type, bool anim = true)
	{
		// With NONE, any open sub-menu closes. Passing the open one toggles it shut. Passing
		// another closes the current one and opens the new one, so at most one is open.
		if( type == eSubMenu.NONE )		// 指定無しなら開いてるメニューを閉じる
		{
			if( m_SubMenu != eSubMenu.NONE )
			{
				m_Disp2DSub[ (int)m_SubMenu ].Open(false, anim);
				m_SubMenu = eSubMenu.NONE;
			}
		}
		else
		{
			if( m_SubMenu == type )		// 同じやつなら閉じる
			{
				m_Disp2DSub[ (int)m_SubMenu ].Open(false, anim);
				m_SubMenu = eSubMenu.NONE;
			}
			else
			{
				if( m_SubMenu != eSubMenu.NONE )
				{
					m_Disp2DSub[ (int)m_SubMenu ].Open(false, anim);
				}

				m_Disp2DSub[ (int)type ].Open(true, anim);
				m_SubMenu = type;
			}
		}
	}

	// サブ閉じる
	public void CloseSubMenu(bool anim)
	{
		// Also called by SwitchWindow when the window closes.
		OpenSubMenu(eSubMenu.NONE, anim);
	}

	// 閉じてるか
	public bool IsCloseCompleteSubMenu()
	{
		// True only when every sub-menu has finished closing; it stops at the first one still
		// open.
		bool result = true;

		for(int i=0; i<(int)eSubMenu.NUM; ++i)
		{
			if( !m_Disp2DSub[i].IsCloseComplete )
			{
				result = false;
				break;
			}
		}
		return result;
	}

	// アニメ中か
	public bool IsAnimationSubMenu()
	{
		// True as soon as any sub-menu reports it is animating.
		bool result = false;

		for(int i=0; i<(int)eSubMenu.NUM; ++i)
		{
			if( m_Disp2DSub[i].IsAnimation )
			{
				result = true;
				break;
			}
		}
		return result;
	}

	// アニメ開始
	// anime		: 使うアニメ
	// label_idx	: ラベルインデックス
	private void SetAnimeState(eAnime anime, eAnimeState state, bool loop, int label_idx=0)
	{
		// tbl starts as the label index and is doubled below for the two rows with more than one
		// label pair.
		int idx = (int)anime;
		int tbl = label_idx;

		// 同じ状態なら何もしない
		if( state == m_AnimeState[idx] )
		{
			// A repeat is skipped for most animations. CORPS is skipped only if the label also
			// matches m_AnimeCorps. CORPS_RARE is never skipped, so each call replays it.
			if( anime == eAnime.CORPS )
			{
				// ラベルも同じなら何もしない
				if( label_idx == (int)m_AnimeCorps )
					return;
			}
			else if( anime != eAnime.CORPS_RARE )
			{
				return;
			}
		}

		// Only CORPS records its label in m_AnimeCorps. CORPS_RARE is doubled too but keeps no
		// record.
		if( anime == eAnime.CORPS )
		{
			tbl *= 2;
			m_AnimeCorps = (eAnimeCorps)label_idx;
		}
		else if( anime == eAnime.CORPS_RARE )
		{
			tbl *= 2;
		}

		// 表示設定
		m_SwfView[idx].SetDisp(state != eAnimeState.STOP);

		// PLAY runs the start/end labels of the chosen pair, for example labels 0 and 1 for
		// label_idx 0, looping or once. STOP and PAUSE both call Stop and differ only in whether
		// the view stays visible.
		if( state == eAnimeState.PLAY )
		{
			if( loop )
			{
				m_SpriteAnime[idx].PlayLoopByLabel(m_SpAnimeLabel[idx][tbl], m_SpAnimeLabel[idx][tbl+1]);
			}
			else
			{
				m_SpriteAnime[idx].PlayOnceByLabel(m_SpAnimeLabel[idx][tbl], m_SpAnimeLabel[idx][tbl+1]);
			}
		}
		else if( state == eAnimeState.STOP )
		{
			m_SpriteAnime[idx].Stop();
		}
		else if( state == eAnimeState.PAUSE )
		{
			m_SpriteAnime[idx].Stop();
		}
		m_AnimeState[idx] = state;
	}

	// ボタン当たり判定
	public bool ChkHitRealTime(float posx, float posy, string name = null)
	{
		// ベースレイアウトの領域内ならOK
		if( m_Screen.GetUnit(UNIT_BASE).IsRootDisp() && m_Screen.IsHitLayoutImage(UNIT_BASE, posx, posy) )
			return true;

		// サブメニュー開いてるなら
		if( IsOpenSubMenu )
		{
			// フッター判定
			if(m_Disp2DSub[(int)m_SubMenu].ChkHitRealTime(posx, posy, null))
			{
				// The root unit counts only while it is shown and the point hits its image. After
				// that, only the open sub-menu is checked.
				return true;
			}
		}

		return false;
	}
	/// <summary>
	/// Same as the sub-menu part of ChkHitRealTime, ignoring the root unit.
	/// </summary>
	public bool ChkHitRealTimeSub(float posx, float posy, string name = null)
	{
		// サブメニュー開いてるなら
		if( IsOpenSubMenu )
		{
			// フッター判定
			if(m_Disp2DSub[(int)m_SubMenu].ChkHitRealTime(posx, posy, null))
			{
				return true;
			}
		}

		return false;
	}

	// 文字のリセット
	public void ResetText()
	{
		// The second argument lets GetUnit return null once the unit is gone, and that case is
		// checked before the text views are reset.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE, false);

		// レイアウトからUnitが開放されていたら修正しない
		if(unit != null)
		{
			(unit.GetRefView("TXT_ST_PLUS", true) as TextView2).ResetText();
			(unit.GetRefView("TXT_SORTIE" , true) as TextView2).ResetText();
		}
	}
}
