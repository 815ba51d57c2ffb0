/*
 * Draws and drives the 2D layer over the village map: the slide-in menu for moving a building, the
 * home button panel with its notice badges, the shared header, the progress meters and marks
 * pinned over buildings, and the fade shown when the map mode changes. The owner calls InitStart
 * once to build every layout, then ContMain each frame, and ContChangeScene on exit. ContMain
 * first decides whether map touches must be blocked. It then syncs button visibility with the
 * tutorial limits and draws the screens. It also queues ContDevAndBuildMain, which projects
 * building positions through the map camera to place meters and marks.
 */
using System;
using UnityEngine;
using nsComDisp2DScreen;
using nsMURA;
using nsCOMMON_MARK;
using nsVILLE;

public class VillageMapDisp2DMain {
	// ファンシーなDispクラスだぜ
	private VillageMapMain				m_MapMain;
	private VillageMapModel				m_MapModel;
	private Camera						m_Camera;
	
	// 移動メニュー
	private Disp2DScreen2				m_MoveScreen;
	private const string				PATH_LAYOUT = "Layout/layout/ville/";
	private const string				PATH_TEX = "Layout/tex/";
	private const string				UNIT_BASE = "-1";
	/// <summary>
	/// Views that the move menu's hit test ignores, filled from m_HitExceptViewNames in
	/// InitFlashDataBase. With the guide backdrop listed here, it never counts as a 2D hit, so the
	/// map under it still takes touches.
	/// </summary>
	private ViewBase2[]					m_HitExceptViews;
	private readonly string[][]			m_HitExceptViewNames = new string[][] {
		new string[]{ "parts_ville_back_s" },
	};
	/// <summary>
	/// Full length in seconds of the move menu's open or close slide. m_AnimTime runs between 0
	/// (closed) and this value (open).
	/// </summary>
	private const float					ANIM_TIME = 0.15f;
	
	// ホーム、作業場切り替え表示
	private Disp2DScreen2				m_ModeScreen;
	private VillageDisp2DCommonHeader	m_Header;
	private VillageHomeDisp2DNews		m_NewsList;
	private VillagePeriodEventMenu		m_PeriodEventMenu;
	private ComDisp2DBombDora			m_BombDra;
	private ComDisp2DMagicStone			m_MagicStone;
	private ComDisp2DInfoUser			m_InfoUser;
	
	// モード切替演出用
	private Disp2DScreen2				m_SwitchScreen;
	
	// 建物情報表示用
	private Disp2DScreen2				m_PopScreen;
	private SwfView2[]					m_SwfMeterView;
	private SpriteAnime[]				m_SwfMeterAnime;
	private SwfView2[]					m_SwfModeView;
	private SpriteAnime[]				m_SwfModeAnime;
	private SwfView2[]					m_SwfExcView;
	private SpriteAnime[]				m_SwfExcAnime;
	private SwfView2					m_SwfSwitchView;
	private SpriteAnime					m_SwfSwitchAnime;
	
	// 開発Log用
	private VillageMapDispDevLog		m_DispDevLog;
	
	/************************/
	// 内部管理用
	private const string				ANIM_OPEN = "ANIM_OPEN";
	/// <summary>
	/// Unit names for the two animation-source layouts added to m_MoveScreen. ContLayoutBaseType
	/// plays them on UNIT_BASE to slide the move menu.
	/// </summary>
	private const string				ANIM_CLOSE = "ANIM_OCLOS";
	
	/// <summary>
	/// Button numbers given to the move menu's BTN_0 and BTN_1; CallbackFacMove switches on them
	/// and SetButtonGrayOut builds the label from them.
	/// </summary>
	private enum eButton : int {
		FAC_MOVE_DECIDE = 0,
		FAC_MOVE_CANCEL,
		
		NUM,
	}
	
	/// <summary>
	/// MAIN is never assigned by the code here; the move menu only switches between CLOSE and OPEN.
	/// </summary>
	private enum eLayoutBaseType : int {
		MAIN = 0,
		CLOSE,
		OPEN,
		
		NUM,
	}
	
	public enum eDrawMode : int {
		HOME = 0,
		CONST,
		DEV,
		
		NUM,
	}
	
	/// <summary>
	/// Slots in m_SwfExcView and m_SwfExcAnime. INN to TOWN take 0 to 3, LVUP takes 4 to 53 (50
	/// level-up marks, one per building type index), and NUM is 54.
	/// </summary>
	private enum eExclamationAnime : int {
		INN = 0,
		BOMB,
		BAR,
		TOWN,
		LVUP,
		LVUP_END = LVUP + 50 - 1,
		
		NUM,
	}
	
	/// <summary>
	/// Picks the anchor child on a building model: ContChipPopup looks for "2Droot_" plus the value
	/// + 1 in two digits, so LVUP finds "2Droot_01" and TOWN finds "2Droot_03".
	/// </summary>
	private enum eIconType : int {
		LVUP = 0,
		UNIQUE,
		TOWN,
	}
	
	/// <summary>
	/// Slots in m_SwfModeView and m_SwfModeAnime for the home panel badges and balloons. NONE (-1)
	/// tells SetUnitButtonDisp that a button has no linked animation.
	/// </summary>
	private enum eModeAnime : int {
		NONE = -1,
		MAIL,
		SUMMON1,
		SUMMON2,
		EXTRA,
		PEDDLER,
		ARENA,
		ACHIEVE,
		EXPEDITION,
		
		NUM,
	}
	
	private enum eSprAnimeTagType : int {
		METER = 0,
		LOGO,
		
		NUM,
	}
	
	/// <summary>
	/// Slot layout of m_SwfMeterView and m_SwfMeterAnime: logos take 0 to 49 and meters take 50 to
	/// 99. Work entry i in ConstWorkData uses logo slot i and meter slot 50 + i.
	/// </summary>
	private enum eSwfViewType : int {
		TAG_LOGO = 0,
		TAG_METER = TAG_LOGO + 50,
		
		NUM = TAG_METER + 50,
	}
	
	/// <summary>
	/// Fade states. CON_OUT → WAIT → DEV_IN goes to development, and DEV_OUT → WAIT → CON_IN goes
	/// to construction. WAIT lasts until SwitchWaitFinish is called from outside.
	/// </summary>
	private enum eSwitchStep : int {
		NONE = 0,
		CON_IN,
		CON_OUT,
		DEV_IN,
		DEV_OUT,
		WAIT,
		
		NUM,
	}

	private eDrawMode					m_DrawMode;
	private eSwitchStep					m_SwitchStep;
	/// <summary>
	/// Step that SwitchWaitFinish moves to when leaving WAIT.
	/// </summary>
	private eSwitchStep					m_SwitchStepNext;
	
	// 描画ON/OFF
	private bool						m_Disp = true;
	/// <summary>
	/// Current state of the move menu. ContLayoutBaseType compares it with the requested state and
	/// starts a slide only when the two differ.
	/// </summary>
	private eLayoutBaseType				m_LayoutBaseType = eLayoutBaseType.CLOSE;
	/// <summary>
	/// State the move menu should take while a move scene is active. It starts as OPEN, and each
	/// return to the map re-arms it to OPEN, so entering a move scene slides the menu in. The
	/// decide and cancel callbacks set it to CLOSE.
	/// </summary>
	private eLayoutBaseType				m_LayoutBaseTypeReq = eLayoutBaseType.OPEN;
	/// <summary>
	/// One-frame request to block touches. ContMain reads it and then clears it, so a caller must
	/// set it again every frame it wants the block.
	/// </summary>
	private bool						m_ForbidTouch = false;
	/// <summary>
	/// Visibility wanted by the game state for each eButtonDisp entry. The apply functions use it
	/// when the tutorial allows the button.
	/// </summary>
	private bool[]						m_ButtonDisp;
	/// <summary>
	/// These flags record panels that have been asked for but are not yet open. The Is…Req
	/// properties include them, so map input stays blocked during the frames between a request and
	/// the panel opening.
	/// </summary>
	private bool						m_MagicStoneReq = false;
	private bool						m_InfoUserReq = false;
	private bool						m_NewsListReq = false;
	/// <summary>
	/// Set while ConstWorkData has entries. It lets ContDevAndBuildMain hide all 50 meter slots
	/// once, on the frame the list becomes empty.
	/// </summary>
	private bool						m_ConstFinChkFg		= false;
	private bool						m_PeriodEventMenuReq = false;
	
	/// <summary>
	/// Entries before MAIL_NUM are button slots only. The later ones are also read as the
	/// visibility of linked animations or header units. NUM = EVENT + 2 makes room for ACHIEVEMENT,
	/// giving 16 slots.
	/// </summary>
	private enum eButtonDisp : int {
		NONE = -1,
		
		MAILBTN = 0,
		EXPEDITIONBTN,
		DAILYBTN,
		ARENABTN,
		
		// アニメ連動
		MAIL_NUM,
		NEWS,
		SUMMON,
		PEDDLER,
		PLAYER,
		MONEY,
		MATERIAL,
		MAGSTONE,
		HOME,
		EXTRA,
		
		EVENT,
		ACHIEVEMENT,
		
		NUM = EVENT + 2,
	}
	
	/// <summary>
	/// Last tutorial limit applied to each eButtonDisp slot. SetUnitButtonDisp and
	/// SetHeaderButtonDisp compare against it to skip work when nothing changed.
	/// </summary>
	private ComTutorial.eLimitType[]	m_ButLimit;
	
	private float						m_AnimTime;
	/// <summary>
	/// True after the last slide request was OPEN. ContMain uses it to count m_AnimTime up or down
	/// while the slide plays.
	/// </summary>
	private bool						m_MoveOpen;
	
	/// <summary>
	/// Number of work entries seen last frame. When ConstWorkData shrinks, the meter slots past the
	/// new count get hidden.
	/// </summary>
	private int							m_WorkCnt;
	//=============================================================
	//
	//=============================================================
	public VillageMapDisp2DMain( VillageMapMain parent ) {
		m_MapMain = parent;
		// Can still be null here; ContMain fetches it again from parent.Main if so.
		m_MapModel = parent.Main.MapModel;
		
		// 2Dドロドロ
		m_MoveScreen = new Disp2DScreen2( parent.Main.TouchMgr );
		m_ModeScreen = new Disp2DScreen2( parent.Main.TouchMgr );
		m_Header = new VillageDisp2DCommonHeader( parent.Main.TouchMgr );
		m_NewsList = new VillageHomeDisp2DNews( parent.Main.TouchMgr, Render2DManager.eLayer.BOT_CEN_B );
		m_PeriodEventMenu = new VillagePeriodEventMenu( parent.Main, Render2DManager.eLayer.BOT_CEN_B );
		m_BombDra = new ComDisp2DBombDora( Render2DManager.eLayer.BOT_CEN , parent.Main );
		m_MagicStone = new ComDisp2DMagicStone( Render2DManager.eLayer.BOT_CEN, null );
		m_InfoUser = new ComDisp2DInfoUser( Render2DManager.eLayer.CENTER, null );
		m_SwitchScreen = new Disp2DScreen2( null );
		// Only the array is made here. Its entries are looked up by name once the move layout
		// exists in InitFlashDataBase.
		m_HitExceptViews = new ViewBase2[ m_HitExceptViewNames.Length ];
		
		m_SwfMeterView	= new SwfView2[ (int)eSwfViewType.NUM ];
		m_SwfMeterAnime	= new SpriteAnime[ (int)eSwfViewType.NUM ];
		m_SwfModeView	= new SwfView2[ (int)eModeAnime.NUM ];
		m_SwfModeAnime	= new SpriteAnime[ (int)eModeAnime.NUM ];
		m_SwfExcView	= new SwfView2[ (int)eExclamationAnime.NUM ];
		m_SwfExcAnime	= new SpriteAnime[ (int)eExclamationAnime.NUM ];
		m_SwfSwitchView = new SwfView2();
		m_SwfSwitchAnime = new SpriteAnime();
		
		// Every button starts as wanted-visible with limit NONE. The first apply pass then
		// compares real display state against that.
		m_ButtonDisp = new bool[ (int)eButtonDisp.NUM ];
		m_ButLimit = new ComTutorial.eLimitType[ (int)eButtonDisp.NUM ];
		
		m_PopScreen = new Disp2DScreen2( null );
		
		m_DispDevLog = new VillageMapDispDevLog( parent.Main.TouchMgr, Render2DManager.eLayer.BOT_CEN_B );
		
		for ( int i = 0; i < m_SwfMeterAnime.Length; ++i ) {
			m_SwfMeterAnime[ i ] = new SpriteAnime();
		}
		for ( int i = 0; i < m_SwfModeAnime.Length; ++i ) {
			m_SwfModeAnime[ i ] = new SpriteAnime();
		}
		for ( int i = 0; i < m_SwfExcAnime.Length; ++i ) {
			m_SwfExcAnime[ i ] = new SpriteAnime();
		}
		for ( int i = 0; i < (int)eButtonDisp.NUM; ++i ) {
			m_ButtonDisp[ i ] = true;
			m_ButLimit[ i ] = ComTutorial.eLimitType.NONE;
		}
		
		m_LayoutBaseType = eLayoutBaseType.CLOSE;
	}
	
	public bool ForbidTouch {
		get { return m_ForbidTouch; }
		set { m_ForbidTouch = value; }
	}
	
	/// <summary>
	/// True while the bomb panel is animating or shown. ContMain then blocks map input.
	/// </summary>
	public bool IsDispBombDra {
		get { return m_BombDra.IsBusy || m_BombDra.DispFg; }
	}
	
	/// <summary>
	/// True once the bomb panel has fully closed and its last input was DEVELOP.
	/// </summary>
	public bool IsBombDraToDevelop {
		get { return !IsDispBombDra && ( m_BombDra.InputType == ComDisp2DBombDora.eInputType.DEVELOP ); }
	}
	
	public bool IsDispMagicStone {
		get { return m_MagicStone.IsBusy || m_MagicStone.DispFg; }
	}
	
	/// <summary>
	/// Also true while a magic stone panel request is pending. The panel opens only after the hub
	/// sub menu finishes closing, and map input must stay blocked until then.
	/// </summary>
	public bool IsDispMagicStoneReq {
		get { return m_MagicStone.IsBusy || m_MagicStone.DispFg || m_MagicStoneReq; }
	}
	
	public bool IsDispInfoUser {
		get { return m_InfoUser.IsBusy || m_InfoUser.DispFg; }
	}
	
	public bool IsDispInfoUserReq {
		get { return m_InfoUser.IsBusy || m_InfoUser.DispFg || m_InfoUserReq; }
	}
	
	public bool IsDispNewsList {
		// Includes a pending request that waits for the news list to finish initializing.
		get { return m_NewsList.IsOpen || m_NewsListReq; }
	}
	
	public bool IsCloseNewsList {
		get { return m_NewsList.IsClose; }
	}
	
	public bool IsLoadingNewsTexture {
		get { return m_NewsList.IsLoading(); }
	}
	
	public bool IsDispPeriodEventMenu {
		get { return m_PeriodEventMenu.Enable || m_PeriodEventMenuReq; }
	}
	//=============================================================
	//
	//=============================================================
	public void ContChangeScene() {
		// Teardown for leaving the scene. It deletes every sprite animation, lets the header,
		// news, event menu and dev log clean up, releases the four screens, and nulls the
		// references. After this, ContMain and most other members would dereference null, so the
		// owner must stop calling them. ContGuiMain checks for null and stays callable.
		int i;
		
		for ( i = 0; i < m_HitExceptViews.Length; ++i ) {
			m_HitExceptViews[ i ] = null;
		}
		m_HitExceptViews = null;
		
		for ( i = 0; i < (int)eSwfViewType.NUM; ++i ) {
			if ( m_SwfMeterAnime[ i ] != null ) {
				m_SwfMeterAnime[ i ].Delete();
			}
		}
		for ( i = 0; i < (int)eModeAnime.NUM; ++i ) {
			if ( m_SwfModeAnime[ i ] != null ) {
				m_SwfModeAnime[ i ].Delete();
			}
		}
		for ( i = 0; i < (int)eExclamationAnime.NUM; ++i ) {
			if ( m_SwfExcAnime[ i ] != null ) {
				m_SwfExcAnime[ i ].Delete();
			}
		}
		if ( m_SwfSwitchAnime != null ) {
			m_SwfSwitchAnime.Delete();
		}
		
		m_Header.ContChangeScene();
		m_NewsList.ContChangeScene();
		m_PeriodEventMenu.ContChangeScene();
		
		m_DispDevLog.SetFinish();
		m_DispDevLog.ContChangeScene();
		
		m_ModeScreen.Release();
		m_MoveScreen.Release();
		m_SwitchScreen.Release();
		m_PopScreen.Release();
		
		m_PopScreen = null;
		
		m_SwfMeterAnime = null;
		m_SwfModeAnime = null;
		m_SwfExcAnime = null;
		m_SwfSwitchAnime = null;
		
		m_MoveScreen = null;
		m_ModeScreen = null;
		m_Header = null;
		m_NewsList = null;
		m_PeriodEventMenu = null;
		m_BombDra = null;
		m_MagicStone = null;
		m_InfoUser = null;
		m_SwitchScreen = null;
		
		m_DispDevLog = null;
		
		// Drops the shared sprite texture pack and forces a collection, so the freed layouts and
		// textures are reclaimed before the next scene loads.
		FlashResourceManager.Instance.UnloadTexture( "2D/Image/mura_swf_pack" );
		
		UnityTool.GC_Collect( GetType().FullName, false );
	}
	
	//=============================================================
	// メインルーチン
	//=============================================================
	public void ContMain( bool a_update_swf ) {
		// Always true. OR-ing it into bForbidBak below just marks this frame's touches as blocked.
		bool bAllTouchOff = true;
		// The fade advances before the m_Disp check, so a mode change keeps animating even while
		// this 2D layer is hidden.
		if ( m_SwitchStep != eSwitchStep.NONE ) {
			// 切り替え中はこれ
			UpdateSwitch();
		}
		if ( !m_Disp ) {
			return;
		}
		
		// The map model and camera may not exist when the constructor runs, so they are fetched on
		// the first frame that can reach them.
		if ( m_MapModel == null ) {
			m_MapModel = m_MapMain.Main.MapModel;
		}
		
		if ( m_Camera == null ) {
			m_Camera = (Camera)m_MapModel.ObjCamera.GetComponent( typeof( Camera ) );
		}
		
		// タッチ判定
		
		if ( ( ComDisp2DMain.Window.ChkWindowDisp( false ) ) || ( ComAlart.ChkWindowDisp() ) || ( ComUpdate.Instance.AndBackKeyFg ) || ( VillageOtherMain.IsBusy ) ) {
			m_MapModel.ForbidInput = true;
			m_MapModel.ForbidZoom = true;
			VillageMapInput.TouchStateEnable = false;
			m_ForbidTouch = true;
		}
		
		// bForbidBak starts from the model's own input state, and each case below can force it
		// true. When true, this frame's touch is not hit-tested against the 2D layout, and
		// SetTouchCheck is not re-armed.
		bool bForbidBak = m_MapModel.InputFg1;
		// Scenes outside this list (mail, gacha, arena and similar) get no map touches at all.
		// Inside the list, open overlays or a running fade block map scroll and zoom, and a
		// pending m_ForbidTouch only blocks the 2D hit test.
		if ( ( m_MapMain.Main.VilScene != VillageMain.eVilScene.MAP )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.FAC_MOVE )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.FAC_PLACE_MOVE )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.FAC_BUILD_MOVE )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.DEV_BEFORE )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.FAC_BEFORE )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.FAC_OTHER )
			&& ( m_MapMain.Main.VilScene != VillageMain.eVilScene.DEV_SCALE_BEFORE ) ) {
			bForbidBak |= bAllTouchOff;
			VillageMapInput.TouchStateEnable = false;
		} else if ( ( IsDispNewsList )
			|| ( IsDispPeriodEventMenu )
			|| ( IsDispBombDra )
			|| ( IsDispMagicStoneReq )
			|| ( IsDispInfoUserReq )
			|| ( IsSwitching() ) ) {
			bForbidBak |= bAllTouchOff;
			m_MapModel.ForbidInput = true;
			m_MapModel.ForbidZoom = true;
			VillageMapInput.TouchStateEnable = false;
		} else if ( m_ForbidTouch ) {
			bForbidBak |= bAllTouchOff;
		}
		
		// Clears the one-frame request so it does not carry into the next frame.
		m_ForbidTouch = false;
		
		// ショップ表示中は操作禁止
		if ( ( ComUpdate.Instance.Shop.ChkShopOpen() ) || ( ComUpdate.Instance.Shop.IsDisp ) ) {
			m_MapModel.ForbidInput = true;
			m_MapModel.ForbidZoom = true;
			bForbidBak |= bAllTouchOff;
		}
		
		// Billing表示中はDisp2Dを表示しない
		if ( ( ComUpdate.Instance.Shop.IsDisp ) || ( ComUpdate.Instance.Shop.IsDisp ) ) {
			if ( ( !HttpAdrData.ChkAccessApple() ) && ( m_PeriodEventMenu.Enable ) ) {
				// 期間限定イベントメニューだけは動作させる。
				m_PeriodEventMenu.ContMain();
			}
			return;
		}
		
		{
			int TouchPosX = 0;
			int TouchPosY = 0;
			bool GetTouchInfo = false;
			// On PC the mouse position is used every frame. On touch devices a position is taken
			// only while a finger is down or on the release frame, and in both cases it is the
			// touch start point, so a drag that began on a button still counts as a button hit.
			if ( AppEnv.ChkPc() == true ) {
				TouchManager.Instance.GetMousePos( out TouchPosX, out TouchPosY );
				GetTouchInfo = true;
			} else {
				if ( ( 1 <= TouchManager.Instance.TouchFrame ) || ( TouchManager.Instance.GetObjTouchReleasePos( out TouchPosX, out TouchPosY ) ) ) {
					float WorkX;
					float WorkY;
					TouchManager.Instance.GetTouchStartPos( out WorkX, out WorkY );
					TouchPosX = (int)WorkX;
					TouchPosY = (int)WorkY;
					GetTouchInfo = true;
				}
			}
			
			// A touch that lands on any 2D element stops the map from also handling it. A hit on
			// the hub's sub area blocks only zoom.
			if ( ( GetTouchInfo ) && ( bForbidBak == false ) ) {
				if ( ChkHitRealTime( TouchPosX, TouchPosY ) ) {
					m_MapModel.ForbidInput = true;
					VillageMapInput.TouchStateEnable = false;
				}
				
				if ( HubController.Instance.ChkHitRealTimeSub( TouchPosX, TouchPosY ) ) {
					m_MapModel.ForbidZoom = true;
				}
			}
		}
		
		if ( ComDisp2DMain.Instance.MaskFg ) {
			m_MapModel.ForbidInput = true;
		}
		
		// Queues the meter and mark placement to run from the main object's after-camera queue. It
		// projects world positions through m_Camera each time.
		m_MapMain.Main.AddAfterCameraFunc( ContDevAndBuildMain );
		
		UpdatePeddlerDisp();
		UpdatePeriodEventDisp();
		ContButtonLimit();
		
		
		bool bPosReset = false;
		bool bForceAttach = false;
		
		// Back on the map, or before a build or dev action: the move menu closes and the OPEN
		// request is re-armed. In a move scene the pending request, OPEN or CLOSE, is applied, and
		// the move menu keeps taking touches whatever the blocks above say.
		if ( ( m_MapMain.Main.VilScene == VillageMain.eVilScene.MAP )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.DEV_BEFORE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_BEFORE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_OTHER ) ) {
			ContLayoutBaseType( eLayoutBaseType.CLOSE );
			m_LayoutBaseTypeReq = eLayoutBaseType.OPEN;
			
			if ( !bForbidBak ) {
				bPosReset = true;
			}
		} else if ( ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_MOVE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_PLACE_MOVE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_BUILD_MOVE ) ) {
			ContLayoutBaseType( m_LayoutBaseTypeReq );
			bPosReset = false;
			bForceAttach = true;
		}
		
		// Touch checking is turned back on only when nothing blocked input this frame and
		// Fader.ChkFadeIn reports true. Otherwise SetTouchCheck(false) turns it off.
		if ( ( bPosReset ) && ( !Fader.ChkFadeIn() ) ) {
			bPosReset = false;
		}
		
		SetTouchCheck( bPosReset );
		if ( bForceAttach ) {
			m_MoveScreen.SetTouchCheck( true );
		}
		
		float fFrameSec = AppEnv.GetFrameSec();
		// Tracks slide progress for reversing mid-way. When no slide plays, the value snaps to
		// ANIM_TIME if open or 0 if closed. While a slide plays, it moves by the frame time: up
		// when opening, down when closing.
		if ( m_MoveOpen ) {
			if ( !m_MoveScreen.IsPlayAnime( UNIT_BASE ) ) {
				m_AnimTime = ANIM_TIME;
			} else {
				m_AnimTime += fFrameSec;
			}
		} else {
			if ( !m_MoveScreen.IsPlayAnime( UNIT_BASE ) ) {
				m_AnimTime = 0.0f;
			} else {
				m_AnimTime -= fFrameSec;
			}
		}
		
		// AppStore対応
		if ( HttpAdrData.ChkAccessApple() ) {
			if ( m_ModeScreen != null ) {
				UnitLayout2 ulConst = m_ModeScreen.GetUnit( "UNIT_CONST", false );
				if ( ulConst != null ) {
					ulConst.SetButtonEventDisp( "CON_BTN_NEWS", UnitLayout2.eDISP.INVISIBLE );
					ulConst.SetButtonEventDisp( "CON_BTN_EXTRA", UnitLayout2.eDISP.INVISIBLE );
				}
			}
			if ( ( m_SwfModeAnime != null ) && ( m_SwfModeAnime[ (int)eModeAnime.EXTRA ] != null ) ) {
				m_SwfModeAnime[ (int)eModeAnime.EXTRA ].SetDisp( false );
			}
		}
		
		// 2Dドロドロ
		m_MoveScreen.Update( fFrameSec, false, false );
		m_MoveScreen.Draw( false );
		
		m_Header.ContMain();
		
		// ニュースリスト
		if ( !HttpAdrData.ChkAccessApple() ) {
			// The news window is shown on the first frame after initialization finishes, then the
			// request is cleared.
			if ( ( m_NewsListReq ) && ( m_NewsList.Initialized ) ) {
				m_NewsList.ShowWindow( true );
				m_NewsListReq = false;
			}
			m_NewsList.ContMain();
		}
		
		// 期間限定イベントメニュー
		if ( !HttpAdrData.ChkAccessApple() ) {
			if ( ( m_PeriodEventMenuReq ) && ( m_PeriodEventMenu.Enable ) ) {
				m_PeriodEventMenuReq = false;
			}
			m_PeriodEventMenu.ContMain();
		}
		
		// The caller can freeze the home panel's animation while it keeps being drawn.
		if (a_update_swf) {
			m_ModeScreen.Update( fFrameSec, false, false );
		}
		m_ModeScreen.Draw( false );
		
		m_BombDra.ContMain();
		
		// The magic stone and user info panels wait until the hub sub menu reports it has finished
		// closing. While a request waits, the panel's own ContMain is skipped; the same frame that
		// opens it clears the request.
		if ( m_MagicStoneReq ) {
			if ( HubController.Instance.IsCloseCompleteSubMenu() ) {
				m_MagicStone.InitStart();
				m_MagicStone.SetDispReq();
				m_MagicStoneReq = false;
			}
		} else {
			m_MagicStone.ContMain();
		}
		
		if ( m_InfoUserReq ) {
			if ( HubController.Instance.IsCloseCompleteSubMenu() ) {
				m_InfoUser.InitStart();
				m_InfoUser.SetMyUserID();
				m_InfoUser.SetDispReq();
				m_InfoUserReq = false;
			}
		} else {
			m_InfoUser.ContMain();
		}
		
		if ( m_DispDevLog != null ) {
			m_DispDevLog.ContMain();
			m_DispDevLog.ContDraw();
		}
	}
	
	//=============================================================
	// Start直後の処理
	//=============================================================
	public void InitStart() {
		// Must run once before ContMain, since ContMain reads units that only exist after this.
		InitFlashData();
	}
	
	//=============================================================
	//
	//=============================================================
	private void InitFlashData() {
		// Order matters. Mode setup ends with ChangeMapMode, which needs the header units created
		// just before it. Popup setup fills the meter and mark views that ContDevAndBuildMain
		// reads.
		InitFlashDataBase();
		InitFlashDataMode();
		InitFlashDataSwitch();
		InitFlashPopup();
		
		InitFlashDataDevLog();
	}
	
	private void InitFlashDataDevLog() {
		if ( m_DispDevLog != null ) {
			m_DispDevLog.InitStart();
			m_DispDevLog.DispEnable = true;
		}
	}
	
	private void InitFlashDataBase() {
		int i;
		TexUVPath[] texpaths;
		UnitLayoutPath[] lypaths;
		UnitLayoutPath[] anmpaths;
		UnitLayout2 bv;
		
		texpaths = new TexUVPath[ 1 ]{
			new TexUVPath( "ville_pack", "ville_pack_uvlist" ),
		};
		lypaths = new UnitLayoutPath[ 1 ]{
			// 建物設置時
			new UnitLayoutPath( PATH_LAYOUT + "ville_build_close_layout", texpaths ),
		};
		
		anmpaths = new UnitLayoutPath[ 2 ]{
			// 設置メニュー展開時
			new UnitLayoutPath( PATH_LAYOUT + "ville_build_open_layout", null ),
			// 設置メニュー収納時
			new UnitLayoutPath( PATH_LAYOUT + "ville_build_close_layout", null ),
		};
		
		string[] btnimg = new string[2] {
			"btn_hub_ville_even_02",
			"btn_hub_ville_even_03",
		};
		string[] btnid = new string[2] {
			"btn_tx_hub_ville_decide",
			"btn_tx_hub_ville_cancel",
		};
		
		// Layout type value passed to CreateUnit for the resting move menu. The animation sources
		// below use 0.
		uint lyType = 4;
		
		// UNIT_BASE is built from the closed layout, so the menu starts tucked away. The ANIM_OPEN
		// and ANIM_CLOSE units created below only supply the slide animations.
		bv = m_MoveScreen.CreateUnit( UNIT_BASE, new UnitLayoutResource( lypaths[ 0 ] ), lyType, Render2DManager.eLayer.BOTTOM_B );
		bv.SetRootDisp( true );
		
		// Builds BTN_0 (decide) and BTN_1 (cancel), each with the frame image from btnimg[i].
		// IMG_i picks its label image from btnid by index i.
		for ( i = 0; i < (int)eButton.NUM; ++i ) {
			bv.AddButtonEvent(	"BTN_" + ((int)i).ToString(), i, new string[]{ btnimg[ i ], "btn" },
				ViewBase2.eTouchState.TOUCH_UP, new Layout2TouchInfo.EventCallback( CallbackFacMove ),
				UnitLayout2.eDISP.VISIBLE, UnitLayout2Define.ePresetSE.NONE, false, true
			);
			
			// 枠は共通
			bv.AddImageCtrl( "IMG_" + ((int)i).ToString(), new string[]{ btnimg[ i ], "btn_tx_hub_ville" },
				btnid, i );
		}
		
		bv.AddRefView( "VIEW_GUIDE", new string[]{ "parts_ville_back_s" }, UnitLayout2.eDISP.INVISIBLE );
		TextView2 tvGuide = bv.AddTextCtrl( "TXT_GUIDE", new string[]{ "parts_ville_back_s", "tx_ville_guide" }, "この場所には設置できません" );
		tvGuide.DontDestroyOnLoad();
		
		// These lookups need the layout just created, so the array in the constructor stays empty
		// until now.
		for ( i = 0; i < m_HitExceptViewNames.Length; ++i ) {
			m_HitExceptViews[ i ] = bv.GetViewBase( m_HitExceptViewNames[ i ], true );
		}
		
		m_MoveScreen.SetDisp( true );
		m_MoveScreen.SetTouchCheck( true );
		
		lyType = 0;
		
		m_MoveScreen.CreateUnit( ANIM_OPEN, new UnitLayoutResource( anmpaths[ 0 ] ), lyType, Render2DManager.eLayer.BOTTOM );
		m_MoveScreen.CreateUnit( ANIM_CLOSE, new UnitLayoutResource( anmpaths[ 1 ] ), lyType, Render2DManager.eLayer.BOTTOM );
	}
	
	private void InitFlashPopup() {
		int i, j;
		TexUVPath[] texpaths;
		UnitLayoutPath[] lypaths;
		UnitLayout2 bv;
		
		texpaths = new TexUVPath[ 1 ]{
			new TexUVPath( "ville_pack", "ville_pack_uvlist" ),
		};
		lypaths = new UnitLayoutPath[ 1 ]{
			new UnitLayoutPath( PATH_LAYOUT + "ville_gauge_layout", texpaths ),
		};
		
		m_PopScreen.SetDisp( true );
		uint lyType = 0;
		bv = m_PopScreen.CreateUnit( "UNIT_GAUGE", new UnitLayoutResource( lypaths[ 0 ] ), lyType, Render2DManager.eLayer.BOTTOM );
		bv.SetRootDisp( true );
		
		// Fetches the 50 logo and 50 meter views by name, with two-digit numbering: i = 0 gives
		// "mark_logo01" and "mark_wip01". The meter for slot i goes to index 50 + i, as
		// eSwfViewType lays out.
		for ( i = 0; i < 50; ++i ) {
			m_SwfMeterView[ (int)eSwfViewType.TAG_LOGO + i ] = bv.GetViewBase( new string[] { "mark_logo" + ( i + 1 ).ToString( "d2" ) }, true ) as SwfView2;
			m_SwfMeterView[ (int)eSwfViewType.TAG_METER + i ] = bv.GetViewBase( new string[] { "mark_wip" + ( i + 1 ).ToString( "d2" ) }, true ) as SwfView2;
		}
		
		// Views stay hidden until ContDevAndBuildMain places them. A slot whose meter view is
		// missing is skipped, and ContDevAndBuildMain's hide loops check the same meter entry.
		for ( i = 0; i < 50; ++i ) {
			j = (int)eSwfViewType.TAG_METER + i;
			
			if ( m_SwfMeterView[ j ] == null ) {
				continue;
			}
			
			// メーター
			m_SwfMeterAnime[ j ].SetAnime( 1, mura_anm_data.AnmList, 416 );
			m_SwfMeterView[ j ].Sprite = m_SwfMeterAnime[ j ];
			m_SwfMeterView[ j ].SetDisp( false );
			
			// ロゴ
			j = (int)eSwfViewType.TAG_LOGO + i;
			
			m_SwfMeterAnime[ j ].SetAnime( 0, mura_anm_data.AnmList, 416 );
			m_SwfMeterView[ j ].Sprite = m_SwfMeterAnime[ j ];
			m_SwfMeterView[ j ].SetDisp( false );
		}
		
		const int BUILD_LVUP_EXCL_NUM = 50;
		
		// The 50 level-up marks go to LVUP + 0 to LVUP + 49 and use views
		// "common_mark_notice_const_01" to "_50". The four unique marks follow, each with its own
		// view and icon.
		for ( i = 0; i < BUILD_LVUP_EXCL_NUM; ++i ) {
			SetupCommonNoticeAnime(bv, eExclamationAnime.LVUP + i, 3, "common_mark_notice_const_" + (i+1).ToString("d2"), eIcon.LVUP, false );
		}
		SetupCommonNoticeAnime(bv, eExclamationAnime.INN, 4, "common_mark_notice_l_3d_01", eIcon.GOLD, false );
		SetupCommonNoticeAnime(bv, eExclamationAnime.BOMB, 2, "common_mark_notice_l_3d_02", eIcon.BOMBDRA, false );
		SetupCommonNoticeAnime(bv, eExclamationAnime.BAR, 9, "common_mark_notice_l_3d_03", eIcon.BAR, false );
		SetupCommonNoticeAnime(bv, eExclamationAnime.TOWN, 5, "common_mark_notice_l_3d_04", eIcon.TOWN, false );
	}
	
	/// <summary>
	/// Binds one notice mark: sets its animation, attaches it to the named view, starts it hidden,
	/// and stamps the icon image through SetCommonNoticeExclamation.
	/// </summary>
	private void SetupCommonNoticeAnime(UnitLayout2 unit, eExclamationAnime e_anim, int anim_id, string view_name, eIcon icon, bool disp) {
		int i = (int)e_anim;
		m_SwfExcAnime[ i ].SetAnime( anim_id, common_mark_anm_data.AnmList, 11 );
		m_SwfExcAnime[ i ].UseAnimeMatrix = true;
		m_SwfExcView[ i ] = unit.GetViewBase( new string[] { view_name }, true ) as SwfView2;
		m_SwfExcView[ i ].Sprite = m_SwfExcAnime[ i ];
		m_SwfExcView[ i ].SetDisp( disp );
		
		SetCommonNoticeExclamation( m_SwfExcAnime[ i ], icon );
	}
	
	private void InitFlashDataMode() {
		UnitLayout2 bv;
		UnitLayoutPath[] lypaths;
		
		lypaths = new UnitLayoutPath[ 2 ]{
			new UnitLayoutPath( PATH_LAYOUT + "ville_pion_in_layout", new TexUVPath[]{
				new TexUVPath( "ville_pack", "ville_pack_uvlist" ),
			} ),
			new UnitLayoutPath( PATH_LAYOUT + "ville_const_in_layout", new TexUVPath[]{
				new TexUVPath( "ville_pack", "ville_pack_uvlist" ),
				new TexUVPath( "Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
				new TexUVPath( "Layout/tex/ville_banner_pack", "Layout/tex/ville_banner_pack_uvlist" ),
			} ),
		};
		
		// Layout type value passed to CreateUnit for both home panel units.
		uint lyType = 7;
		// ホーム表示
		bv = m_ModeScreen.CreateUnit( UNIT_BASE, new UnitLayoutResource( lypaths[ 0 ] ), lyType, Render2DManager.eLayer.BOTTOM_B );
		bv.SetRootDisp( true );
		m_ModeScreen.SetDisp( true );
		m_ModeScreen.SetTouchCheck( true );
		
		// 作業場表示
		bv = m_ModeScreen.CreateUnit( "UNIT_CONST", new UnitLayoutResource( lypaths[ 1 ] ), lyType, Render2DManager.eLayer.BOTTOM_B );
		bv.SetRootDisp( false );
		RegModeUnitButton( "CON_BTN_MAIL", bv, new string[]{ "btn_home_side_00", "btn" }, eModeButton.CON_MAIL );
		RegModeUnitButton( "CON_BTN_EXPEDITION", bv, new string[]{ "btn_home_travel", "btn" }, eModeButton.CON_EXPEDITION );
		RegModeUnitButton( "CON_BTN_DAILY", bv, new string[]{ "btn_home_daily", "btn" }, eModeButton.CON_DAILY );
		RegModeUnitButton( "CON_BTN_ARENA", bv, new string[]{ "btn_home_arena", "btn" }, eModeButton.CON_ARENA );
		RegModeUnitButton( "CON_BTN_PEDDLER", bv, new string[]{ "btn_home_zalvobex_huki", "btn" }, eModeButton.CON_PEDDLER );
		RegModeUnitButton( "CON_BTN_NEWS", bv, new string[]{ "btn_home_side_info", "btn" }, eModeButton.CON_NEWS );
		RegModeUnitButton( "CON_BTN_EXTRA", bv, new string[]{ "btn_home_side_info2", "btn" }, eModeButton.CON_EXTRA );
		RegModeUnitButton( "CON_BTN_SUMMON", bv, new string[]{ "btn_home_side_gacha", "btn" }, eModeButton.CON_SUMMON, false );
		RegModeUnitButton( "CON_BTN_EVENT", bv, new string[]{ "btn_home_banner", "btn" }, eModeButton.CON_EVENT );
		RegModeUnitButton( "CON_BTN_ACHIEVEMENT", bv, new string[]{ "btn_home_ach", "btn" }, eModeButton.CON_ACHIEVEMENT );
		
		bv.AddRefView("IMG_EVENT_BANNER", new string[]{ "btn_home_banner", "banner" }, UnitLayout2.eDISP.VISIBLE);
		
		// 2020/02/20 滞在時間表示
		bv.AddTextCtrl( "TXT_EXPEDITION", new string[] { "travel_timeleft", "tx_home_travel_time" }, string.Empty );
		bv.AddRefView( "ROOT_EXPEDITION", new string[] { "travel_timeleft" }, UnitLayout2.eDISP.INVISIBLE );

		// 2021/05/13 体力消費量増量表示
		bv.AddTextCtrl( "TXT_ARENA", new string[] { "arena_stm_huki", "tx_arena_stm_more" }, string.Empty );
		bv.AddRefView( "ROOT_ARENA", new string[] { "arena_stm" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ADDROOT_ARENA", new string[] { "arena_stm_huki" }, UnitLayout2.eDISP.INVISIBLE );
		
		bv.AddRefView( "ICON1_ON_ARENA", new string[] { "icon_common_unit_stm_arena_1" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON2_ON_ARENA", new string[] { "icon_common_unit_stm_arena_2" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON3_ON_ARENA", new string[] { "icon_common_unit_stm_arena_3" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON4_ON_ARENA", new string[] { "icon_common_unit_stm_arena_4" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON5_ON_ARENA", new string[] { "icon_common_unit_stm_arena_5" }, UnitLayout2.eDISP.INVISIBLE );
		
		bv.AddRefView( "ICON1_OFF_ARENA", new string[] { "icon_common_unit_stm_arena_off_1" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON2_OFF_ARENA", new string[] { "icon_common_unit_stm_arena_off_2" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON3_OFF_ARENA", new string[] { "icon_common_unit_stm_arena_off_3" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON4_OFF_ARENA", new string[] { "icon_common_unit_stm_arena_off_4" }, UnitLayout2.eDISP.INVISIBLE );
		bv.AddRefView( "ICON5_OFF_ARENA", new string[] { "icon_common_unit_stm_arena_off_5" }, UnitLayout2.eDISP.INVISIBLE );
		
		// 機能追加など
		{
			// The extra button starts hidden. UpdateExtraDisp shows it later when SNS posting is
			// allowed.
			bv.SetButtonEventDisp( "CON_BTN_EXTRA", UnitLayout2.eDISP.INVISIBLE );
		}
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "common_mark_notice_l_00" }, true ) as SwfView2,
			(int)eModeAnime.MAIL, 5,
			common_mark_anm_data.AnmList, 11 );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "ville_gacha" }, true ) as SwfView2,
			(int)eModeAnime.SUMMON1, 0, ville_anm_data.AnmList, 434, true );
		// Setup never shows the views; visibility comes later from ContButtonLimit,
		// UpdatePeddlerDisp, UpdateExtraDisp and PlayNoticeAnime. The loops started here keep each
		// animation running so it is already playing when its view appears.
		m_SwfModeAnime[ (int)eModeAnime.SUMMON1 ].PlayLoopByLabel( 0, 1 );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "ville_travel_huki" }, true ) as SwfView2,
			(int)eModeAnime.EXPEDITION, 4, ville_anm_data.AnmList, 434, true );
		m_SwfModeAnime[ (int)eModeAnime.EXPEDITION ].SetDisp( false );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "common_mark_notice_l_01" }, true ) as SwfView2,
			(int)eModeAnime.SUMMON2, 5,
			common_mark_anm_data.AnmList, 11 );
		SetCommonNoticeExclamation( m_SwfModeAnime[ (int)eModeAnime.SUMMON2 ], eIcon.EXCLAMATION );
		m_SwfModeAnime[ (int)eModeAnime.SUMMON2 ].PlayLoopByLabel( 0, 1 );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "common_mark_notice_l_02" }, true ) as SwfView2,
			(int)eModeAnime.ARENA, 5,
			common_mark_anm_data.AnmList, 11 );
		SetCommonNoticeExclamation( m_SwfModeAnime[ (int)eModeAnime.ARENA ], eIcon.EXCLAMATION );
		m_SwfModeAnime[ (int)eModeAnime.ARENA ].PlayLoopByLabel( 0, 1 );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "common_mark_notice_l_03" }, true ) as SwfView2,
			(int)eModeAnime.ACHIEVE, 5,
			common_mark_anm_data.AnmList, 11 );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "ville_info2" }, true ) as SwfView2,
			(int)eModeAnime.EXTRA, 2,
			ville_anm_data.AnmList, 434, true );
		m_SwfModeAnime[ (int)eModeAnime.EXTRA ].PlayLoopByLabel( 0, 1 );
		
		SetupModeSpriteAnime( bv.GetViewBase( new string[] { "btn_home_zalvobex_huki", "ville_huki" }, true ) as SwfView2,
			(int)eModeAnime.PEDDLER, 1,
			ville_anm_data.AnmList, 434, true );
		m_SwfModeAnime[ (int)eModeAnime.PEDDLER ].PlayLoopByLabel( 0, 1 );
		
		// ヘッダー
		m_Header.InitStart(
			VillageDisp2DCommonHeader.eMode.ATTACH, Render2DManager.eLayer.BOTTOM_B );
		m_Header.SetUnitDisp( VillageDisp2DCommonHeader.eUnit.PLAYER, true );
		m_Header.SetUnitDisp( VillageDisp2DCommonHeader.eUnit.MONEY, true );
		m_Header.SetUnitDisp( VillageDisp2DCommonHeader.eUnit.MATERIAL, true );
		m_Header.SetUnitDisp( VillageDisp2DCommonHeader.eUnit.MAG_STONE, true );
		m_Header.SetButtonEventCallback( CallbackCommonHeader );
		// The header's back unit is attached under UNIT_BASE only, so it shows only in development
		// mode, alongside the SetUnitDisp call in ChangeMapMode.
		m_ModeScreen.AddUnit( UNIT_BASE, new string[]{ "common_hd_bt_home" },
			m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.BACK ), true );
		m_Header.SetBackEnable( false );
		m_Header.SetUnitBackEnable( VillageDisp2DCommonHeader.eUnit.BACK, true );
		
		// それらしい初期化
		ChangeMapMode( VillageDefine.eMapMode.DEVELOPMENT );
	}
	
	private void RegModeUnitButton( string label, UnitLayout2 unit, string[] ids,
		eModeButton btn, bool se_on = true ) {
		
		// se_on picks between the preset SE values 1 and 0. The summon button passes false, and
		// its callback plays its own visit sound instead.
		UnitLayout2Define.ePresetSE useSe = (UnitLayout2Define.ePresetSE)( se_on ? 1 : 0 );
		
		unit.AddButtonEvent( label, (int)btn, ids,
			ViewBase2.eTouchState.TOUCH_UP, new Layout2TouchInfo.EventCallback( CallbackModeButton ),
			UnitLayout2.eDISP.VISIBLE, useSe, false, true
		);
	}
	
	/// <summary>
	/// Binds one home panel animation to its view: the view's sprite becomes m_SwfModeAnime[index],
	/// and the view starts shown or hidden according to disp.
	/// </summary>
	private void SetupModeSpriteAnime( SwfView2 swf_view, int index,
		int anim_id, string[] anim_list, int img_id , bool disp = false ) {
		
		m_SwfModeAnime[ index ].SetAnime( anim_id, anim_list, img_id );
		m_SwfModeAnime[ index ].UseAnimeMatrix = true;
		m_SwfModeView[ index ] = swf_view;
		m_SwfModeView[ index ].Sprite = m_SwfModeAnime[ index ];
		m_SwfModeView[ index ].SetDisp( disp );
	}
	
	private void InitFlashDataSwitch() {
		UnitLayout2 bv;
		UnitLayoutPath[] lypaths;
		
		lypaths = new UnitLayoutPath[ 1 ]{
			new UnitLayoutPath( PATH_LAYOUT + "ville_pion_out_layout", new TexUVPath[]{
				new TexUVPath( "ville_pack", "ville_pack_uvlist" ),
			} ),
		};
		
		// 切り替え時演出
		m_SwitchScreen.SetDisp( true );
		// The fade view lives on the CENTER layer and starts hidden. SwitchStart shows it.
		bv = m_SwitchScreen.CreateUnit( UNIT_BASE, new UnitLayoutResource( lypaths[ 0 ] ), 0, Render2DManager.eLayer.CENTER );
		bv.SetRootDisp( true );
		m_SwfSwitchAnime.SetAnime( 3, ville_anm_data.AnmList, 434 );
		m_SwfSwitchAnime.UseAnimeMatrix = true;
		m_SwfSwitchView = bv.GetViewBase( new string[] { "switch_fade" }, true ) as SwfView2;
		m_SwfSwitchView.Sprite = m_SwfSwitchAnime;
		m_SwfSwitchView.SetDisp( false );
	}
	
	/// <summary>
	/// Shows the development unit or the construction unit and re-parents the player, money,
	/// material and magic stone header units onto the one now shown. m_DrawMode becomes CONST for
	/// CONSTRUCT and DEV for any other mode. PlayAnime then refreshes the mail and achievement
	/// counts.
	/// </summary>
	public void ChangeMapMode( VillageDefine.eMapMode mode ) {
		bool bLocalD = ( mode ==  VillageDefine.eMapMode.DEVELOPMENT );
		string rangeReset = bLocalD ? UNIT_BASE : "UNIT_CONST";
		m_ModeScreen.GetUnit( UNIT_BASE, true ).SetRootDisp( bLocalD );
		m_ModeScreen.GetUnit( "UNIT_CONST", true ).SetRootDisp( !bLocalD );
		
		m_DrawMode = ( mode == VillageDefine.eMapMode.CONSTRUCT ) ? eDrawMode.CONST : eDrawMode.DEV;
		m_ModeScreen.RemoveUnit( m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.PLAYER ), false );
		m_ModeScreen.RemoveUnit( m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.MONEY ), true );
		m_ModeScreen.RemoveUnit( m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.MATERIAL ), true );
		m_ModeScreen.RemoveUnit( m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.MAG_STONE ), true );
		
		m_ModeScreen.AddUnit( rangeReset, new string[]{ "common_hd_pl" },
			m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.PLAYER ), true );
		m_ModeScreen.AddUnit( rangeReset, new string[]{ "common_hd_res_gold" },
			m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.MONEY ), true );
		m_ModeScreen.AddUnit( rangeReset, new string[]{ "common_hd_res_mtrl" },
			m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.MATERIAL ), true );
		m_ModeScreen.AddUnit( rangeReset, new string[]{ "common_hd_res_ryu" },
			m_Header.GetUnitLayout( VillageDisp2DCommonHeader.eUnit.MAG_STONE ), true );
		
		m_Header.SetUnitDisp( VillageDisp2DCommonHeader.eUnit.BACK, bLocalD );
		
		PlayAnime();
	}
	
	public void SetDrawMode( eDrawMode mode ) {
		// HOME draws with the construction layout. ChangeMapMode sets m_DrawMode to CONST, and the
		// line after it overwrites that with HOME.
		if ( mode == eDrawMode.HOME ) {
			ChangeMapMode( VillageDefine.eMapMode.CONSTRUCT );
		}
		m_DrawMode = mode;
	}
	
	/// <summary>
	/// Starts a slide when the requested state differs from the current one. The open or close anim
	/// is played on UNIT_BASE with a time argument. When a slide is already playing, the argument
	/// is set from m_AnimTime: with m_AnimTime at 0.09, reopening passes 0.15 − 0.09 = 0.06 and
	/// closing passes 0.09. Closing also plays the window close sound.
	/// </summary>
	private void ContLayoutBaseType( eLayoutBaseType type ) {
		if ( m_LayoutBaseType != type ) {
			float fTime = ANIM_TIME;
			if ( m_MoveScreen.IsPlayAnime( UNIT_BASE ) ) {
				if ( type == eLayoutBaseType.OPEN ) {
					fTime = ANIM_TIME - m_AnimTime;
				} else if ( type == eLayoutBaseType.CLOSE ) {
					fTime = m_AnimTime;
				}
			}
			if ( type == eLayoutBaseType.OPEN ) {
				m_MoveScreen.SetAnime( UNIT_BASE, ANIM_OPEN, fTime, true );
				m_MoveOpen = true;
			} else if ( type == eLayoutBaseType.CLOSE ) {
				m_MoveScreen.SetAnime( UNIT_BASE, ANIM_CLOSE, fTime, true );
				m_MoveOpen = false;
				ComSound.PlaySe( ComSound.eSeList.WINDOW_CLOSE );
			}
			
			m_LayoutBaseType = type;
		}
		
		// 状態のみ管理するよ
		if ( m_LayoutBaseType == eLayoutBaseType.OPEN ) {
			if ( ( m_MapMain.Main.FacMoveMain.MoveStat == VillageMoveMain.eMoveStat.MOVE )
				|| ( m_MapMain.Main.FacMoveMain.MoveStat == VillageMoveMain.eMoveStat.SAME ) ) {
				// 移動に成功した時だけ有効にして問題ない
				SetButtonGrayOut( eButton.FAC_MOVE_DECIDE, false );
				m_MoveScreen.GetUnit( UNIT_BASE, true ).SetRefViewDisp( "VIEW_GUIDE", UnitLayout2.eDISP.INVISIBLE );
				m_MoveScreen.GetUnit( UNIT_BASE, true ).SetTextCtrlTextData( "TXT_GUIDE", string.Empty );
			} else {
				SetButtonGrayOut( eButton.FAC_MOVE_DECIDE, true );
				m_MoveScreen.GetUnit( UNIT_BASE, true ).SetRefViewDisp( "VIEW_GUIDE", UnitLayout2.eDISP.VISIBLE );
				// 269:この場所には設置できません
				m_MoveScreen.GetUnit( UNIT_BASE, true ).SetTextCtrlTextData( "TXT_GUIDE", ComMessage.GetText( ComMessage.eMesData.COMMON, 269, new object[0] ) );
			}
		}
	}
	
	/// <summary>
	/// Hides the button and records OFF in the cache. A later SetUnitButtonDisp with any other
	/// limit then sees a change and reapplies.
	/// </summary>
	private void SetUnitButtonDispOff( UnitLayout2 unit, string id, eButtonDisp btn ) {
		int cast = (int)btn;
		unit.SetButtonEventDisp( id, UnitLayout2.eDISP.INVISIBLE );
		m_ButLimit[ cast ] = ComTutorial.eLimitType.OFF;
	}
	
	/// <summary>
	/// Applies a tutorial limit to a home panel button. OFF hides the button and its linked
	/// animation, and INPUT_OFF grays the button out. Any other limit shows the button or not
	/// according to m_ButtonDisp. Work is skipped when the cached limit matches, unless the real
	/// display disagrees: shown under OFF, or hidden under a limit other than INPUT_OFF. The linked
	/// animation is touched only when both anim and anim_btn are given.
	/// </summary>
	private void SetUnitButtonDisp( UnitLayout2 unit, string id, ComTutorial.eButLimit lim,
		eButtonDisp btn, eModeAnime anim = eModeAnime.NONE, eButtonDisp anim_btn = eButtonDisp.NONE ) {
		bool bNeedSet = false;
		int iCast = (int)btn;
		ComTutorial.eLimitType iRec = ComTutorial.ChkButLimit( lim );
		if ( m_ButLimit[ iCast ] != iRec ) {
			bNeedSet = true;
		} else {
			// 値同じでただし実際の情報と不一致
			bool bRecOn = unit.GetRefView( id, false ).IsDisp();
			if ( ( iRec == ComTutorial.eLimitType.OFF ) && ( bRecOn ) ) {
				bNeedSet = true;
			} else if ( iRec != ComTutorial.eLimitType.INPUT_OFF ) {
				if ( !bRecOn ) {
					bNeedSet = true;
				}
			}
		}
		
		if ( bNeedSet ) {
			if ( iRec == ComTutorial.eLimitType.OFF ) {
				unit.SetButtonEventDisp( id, UnitLayout2.eDISP.INVISIBLE );
				if ( ( anim != eModeAnime.NONE ) && ( anim_btn != eButtonDisp.NONE ) ) {
					m_SwfModeView[ (int)anim ].SetDisp( false );
				}
			} else if ( iRec == ComTutorial.eLimitType.INPUT_OFF ) {
				unit.SetButtonEventDisp( id, UnitLayout2.eDISP.GLAYOUT );
				if ( ( anim != eModeAnime.NONE ) && ( anim_btn != eButtonDisp.NONE ) ) {
					m_SwfModeView[ (int)anim ].SetDisp( m_ButtonDisp[ (int)anim_btn ] );
				}
			} else {
				unit.SetButtonEventDisp( id, m_ButtonDisp[ iCast ] ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE );
				if ( ( anim != eModeAnime.NONE ) && ( anim_btn != eButtonDisp.NONE ) ) {
					m_SwfModeView[ (int)anim ].SetDisp( m_ButtonDisp[ (int)anim_btn ] );
				}
			}
			m_ButLimit[ iCast ] = iRec;
		}
	}
	
	/// <summary>
	/// Same rules as SetUnitButtonDisp, applied to a header unit. INPUT_OFF keeps the unit shown
	/// but grays it out.
	/// </summary>
	private void SetHeaderButtonDisp( VillageDisp2DCommonHeader.eUnit unit, ComTutorial.eButLimit lim, eButtonDisp btn ) {
		int iCast = (int)btn;
		bool bNeedSet = false;
		ComTutorial.eLimitType iRec = ComTutorial.ChkButLimit( lim );
		if ( m_ButLimit[ iCast ] != iRec ) {
			bNeedSet = true;
		} else {
			// 値同じでただし実際の情報と不一致
			bool bRecOn = m_Header.GetUnitLayoutDisp( unit );
			if ( ( iRec == ComTutorial.eLimitType.OFF ) && ( bRecOn ) ) {
				bNeedSet = true;
			} else if ( iRec != ComTutorial.eLimitType.INPUT_OFF ) {
				if ( !bRecOn ) {
					bNeedSet = true;
				}
			}
		}
		
		if ( bNeedSet ) {
			if ( iRec == ComTutorial.eLimitType.OFF ) {
				m_Header.SetUnitDisp( unit, false );
			} else if ( iRec == ComTutorial.eLimitType.INPUT_OFF ) {
				m_Header.SetUnitDisp( unit, true );
				m_Header.SetUnitGrayOut( unit, true );
			} else {
				m_Header.SetUnitDisp( unit, m_ButtonDisp[ iCast ] );
				m_Header.SetUnitGrayOut( unit, false );
			}
			m_ButLimit[ iCast ] = iRec;
		}
	}
	
	/// <summary>
	/// Called every frame from ContMain. Brings each home panel and header button in line with the
	/// tutorial limits and with live data: expedition timer, arena stamina, affordable summons, and
	/// the extra and cancel buttons.
	/// </summary>
	private void ContButtonLimit() {
		UnitLayout2 ulModeConst = m_ModeScreen.GetUnit( "UNIT_CONST", true );
		
		SetUnitButtonDisp( ulModeConst, "CON_BTN_MAIL",
			ComTutorial.eButLimit.HOME_MAIL,
			eButtonDisp.MAILBTN,
			eModeAnime.MAIL,
			eButtonDisp.MAIL_NUM
		);
		
		bool bExpExcAnim = false;
		// When expedition is allowed, the button is shown and then the countdown for the entry
		// that ends first is worked out.
		if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_EXPEDITION ) == ComTutorial.eLimitType.NONE ) {
			SetUnitButtonDisp( ulModeConst, "CON_BTN_EXPEDITION",
				ComTutorial.eButLimit.HOME_EXPEDITION,
				eButtonDisp.EXPEDITIONBTN,
				eModeAnime.NONE,
				eButtonDisp.NONE
			);
			
			// 表示可能な帰国情報が存在するか
			if ( ComUser.GetExpeditionData().m_ExecuteList.Count > 0 ) {
				// Finds the earliest end time. The strict > keeps the first of several equal
				// entries.
				int iCntTime = 0;
				long lDayTime = ComUser.GetExpeditionData().m_ExecuteList[ 0 ].m_EndTime;
				for ( int i = 0; i < ComUser.GetExpeditionData().m_ExecuteList.Count; i++ ) {
					if ( lDayTime > ComUser.GetExpeditionData().m_ExecuteList[ i ].m_EndTime ) {
						lDayTime = ComUser.GetExpeditionData().m_ExecuteList[ i ].m_EndTime;
						iCntTime = i;
					}
				}

				long lEndTime = ComUser.GetExpeditionData().m_ExecuteList[ iCntTime ].m_EndTime;
				long lTimeNow = ComUpdate.Instance.GetServerClockLong();
				// Stays at this large value when the server clock or the end time is not positive,
				// which makes the branch below show a countdown rather than "ready".
				long lDiffTime = 99999999;
				if( lTimeNow > 0 &&  lEndTime > 0 ) {
					lDiffTime = UtilClock.GetDateTimeDiv( lEndTime, lTimeNow, false );
				}
				// An open hub sub menu hides the timer. A positive difference shows the formatted
				// end time. Zero or less shows the ready text and the balloon, and the balloon
				// loop restarts if it was hidden.
				if ( HubController.Instance.IsOpenSubMenu() ) {
					ulModeConst.SetRefViewDisp( "ROOT_EXPEDITION", UnitLayout2.eDISP.INVISIBLE );
				} else if ( lDiffTime > 0 ) {
					ulModeConst.SetRefViewDisp( "ROOT_EXPEDITION", UnitLayout2.eDISP.VISIBLE );
					ulModeConst.SetTextCtrlTextData( "TXT_EXPEDITION",
						LayoutDataTool.TextFormatConvert(
							"TextFormat_Common_Simple_FutureDate_HHHHMMSS",
							new object[]{
								ComUser.GetExpeditionData().m_ExecuteList[ iCntTime ].m_EndTime,
							}
						)
					);
				} else {
					ulModeConst.SetRefViewDisp( "ROOT_EXPEDITION", UnitLayout2.eDISP.VISIBLE );
					// 100:帰国可能
					ulModeConst.SetTextCtrlTextData( "TXT_EXPEDITION",
						LayoutDataTool.TextFormatConvert(
							"TextFormat_Expedition_ListItem_Fix",
							new object[]{ }
						)
					);
					bExpExcAnim = true;
					if ( !m_SwfModeAnime[ (int)eModeAnime.EXPEDITION ].IsDisp ) {
						m_SwfModeAnime[ (int)eModeAnime.EXPEDITION ].PlayLoopByLabel( 0, 1 );
					}
				}
			} else {
				ulModeConst.SetRefViewDisp( "ROOT_EXPEDITION", UnitLayout2.eDISP.INVISIBLE );
			}
		} else {
			SetUnitButtonDispOff( ulModeConst, "CON_BTN_EXPEDITION",
				eButtonDisp.EXPEDITIONBTN
			);
		}
		
		// The balloon is set every frame, so it hides again as soon as no entry is ready.
		if ( bExpExcAnim ) {
			m_SwfModeAnime[ (int)eModeAnime.EXPEDITION ].SetDisp( true );
		} else {
			m_SwfModeAnime[ (int)eModeAnime.EXPEDITION ].SetDisp( false );
		}
		
		if ( ( VillageHomeDisp2DNews.s_View_DailyIcon )
			&& ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_DAILY ) == ComTutorial.eLimitType.NONE ) ) {
			SetUnitButtonDisp( ulModeConst, "CON_BTN_DAILY",
				ComTutorial.eButLimit.HOME_DAILY,
				eButtonDisp.DAILYBTN,
				eModeAnime.NONE,
				eButtonDisp.NONE
			);
		} else {
			SetUnitButtonDispOff( ulModeConst, "CON_BTN_DAILY",
				eButtonDisp.DAILYBTN
			);
		}
		
		if ( ( ComUser.GetParamArena().m_Is_Exist )
			&& ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_ARENA ) == ComTutorial.eLimitType.NONE ) ) {
			SetUnitButtonDisp( ulModeConst, "CON_BTN_ARENA",
				ComTutorial.eButLimit.HOME_ARENA,
				eButtonDisp.ARENABTN,
				eModeAnime.NONE,
				eButtonDisp.NONE
			);
			// The arena badge shows only when the arena costs points and the stamina left plus
			// arena items covers the cost. With 2 points left, 1 item and a cost of 3, 2 + 1 >= 3,
			// so it shows.
			if ( ComUser.GetParamArena().m_UsePoint == 0 ) {
				m_SwfModeView[ (int)eModeAnime.ARENA ].SetDisp( false );
			} else if ( ComUser.SortieArenaPointRest + ComUser.ChkItemArenaItem() >= ComUser.GetParamArena().m_UsePoint ) {
				m_SwfModeView[ (int)eModeAnime.ARENA ].SetDisp( true );
			} else {
				m_SwfModeView[ (int)eModeAnime.ARENA ].SetDisp( false );
			}
			ulModeConst.SetRefViewDisp( "ROOT_ARENA", UnitLayout2.eDISP.VISIBLE );
			// Five stamina icons, filled in order: with 3 points left, icons 1 to 3 show as on and
			// 4 to 5 as off.
			for ( int i = 0; i < 5; i++ ) {
				if ( i < ComUser.SortieArenaPointRest ) {
					ulModeConst.SetRefViewDisp( "ICON" + ( i + 1 ).ToString() + "_ON_ARENA", UnitLayout2.eDISP.VISIBLE );
					ulModeConst.SetRefViewDisp( "ICON" + ( i + 1 ).ToString() + "_OFF_ARENA", UnitLayout2.eDISP.INVISIBLE );
				} else {
					ulModeConst.SetRefViewDisp( "ICON" + ( i + 1 ).ToString() + "_ON_ARENA", UnitLayout2.eDISP.INVISIBLE );
					ulModeConst.SetRefViewDisp( "ICON" + ( i + 1 ).ToString() + "_OFF_ARENA", UnitLayout2.eDISP.VISIBLE );
				}
			}
			long lSupport = ComUser.ChkItemArenaItem();
			if ( lSupport > 0 ) {
				ulModeConst.SetRefViewDisp( "ADDROOT_ARENA", UnitLayout2.eDISP.VISIBLE );
				ulModeConst.SetTextCtrlTextData( "TXT_ARENA",
					LayoutDataTool.TextFormatConvert(
						"TextFormat_ArenaTop_Stamina_Add",
						new object[]{
							lSupport,
						}
					)
				);
			} else {
				ulModeConst.SetRefViewDisp( "ADDROOT_ARENA", UnitLayout2.eDISP.INVISIBLE );
			}
		} else {
			SetUnitButtonDispOff( ulModeConst, "CON_BTN_ARENA",
				eButtonDisp.ARENABTN
			);
			m_SwfModeView[ (int)eModeAnime.ARENA ].SetDisp( false );
			
			ulModeConst.SetRefViewDisp( "ROOT_ARENA", UnitLayout2.eDISP.INVISIBLE );
		}
		
		SetUnitButtonDisp( ulModeConst, "CON_BTN_EVENT",
			ComTutorial.eButLimit.HOME_EVENT,
			eButtonDisp.EVENT,
			eModeAnime.NONE,
			eButtonDisp.NONE
		);
		SetUnitButtonDisp( ulModeConst, "CON_BTN_ACHIEVEMENT",
			ComTutorial.eButLimit.HOME_ACHIEVEMENT,
			eButtonDisp.ACHIEVEMENT,
			eModeAnime.NONE,
			eButtonDisp.NONE
		);
		
		SetUnitButtonDisp( ulModeConst, "CON_BTN_SUMMON",
			ComTutorial.eButLimit.HOME_GACHA,
			eButtonDisp.SUMMON,
			eModeAnime.SUMMON1,
			eButtonDisp.SUMMON
		);
		
		// The summon badge shows only when the summon button's animation is showing and some gacha
		// can be paid for. A gacha with a magic stone cost of 0 or more is checked against stones
		// only; otherwise it is checked against its item count, but only if both item count and
		// item id are 0 or more. The first affordable entry ends the search.
		bool bFoundSummon = false;
		if ( m_SwfModeView[ (int)eModeAnime.SUMMON1 ].IsDisp() ) {
			for ( int i = 0; i < ComUser.GetParamGacha().Count; ++i ) {
				ParamGacha paramG = ComUser.GetParamGacha()[ i ];
				if ( paramG.m_Count_MagicStone >= 0 ) {
					// ガチャ石
					if ( paramG.m_Count_MagicStone <= ComUser.MagStoneRest ) {
						bFoundSummon = true;
						break;
					}
				} else if ( ( paramG.m_Count_Item >= 0 ) && ( paramG.m_ItemId >= 0 ) ) {
					if ( paramG.m_Count_Item <= ComUser.GetItemNum( (int)paramG.m_ItemId ) ) {
						bFoundSummon = true;
						break;
					}
				}
			}
		}
		
		{
			m_SwfModeView[ (int)eModeAnime.SUMMON2 ].SetDisp( bFoundSummon );
		}
		
		SetUnitButtonDisp( ulModeConst, "CON_BTN_PEDDLER",
			ComTutorial.eButLimit.HOME_PEDDLER_SHOP,
			eButtonDisp.PEDDLER,
			eModeAnime.NONE,
			eButtonDisp.NONE
		);
		
		// Header
		SetHeaderButtonDisp( VillageDisp2DCommonHeader.eUnit.PLAYER,
			ComTutorial.eButLimit.HOME_PLAYER,
			eButtonDisp.PLAYER
		);
		SetHeaderButtonDisp( VillageDisp2DCommonHeader.eUnit.MONEY,
			ComTutorial.eButLimit.HOME_GOLD_SHOP,
			eButtonDisp.MONEY
		);
		SetHeaderButtonDisp( VillageDisp2DCommonHeader.eUnit.MATERIAL,
			ComTutorial.eButLimit.HOME_MATERIAL_SHOP,
			eButtonDisp.MATERIAL
		);
		SetHeaderButtonDisp( VillageDisp2DCommonHeader.eUnit.MAG_STONE,
			ComTutorial.eButLimit.HOME_MAGSTONE_SHOP,
			eButtonDisp.HOME
		);
		SetHeaderButtonDisp( VillageDisp2DCommonHeader.eUnit.BACK,
			ComTutorial.eButLimit.DEV_HOME,
			eButtonDisp.MAGSTONE
		);
		
		// ニュース
		SetUnitButtonDisp( ulModeConst, "CON_BTN_NEWS", ComTutorial.eButLimit.HOME_NEWS,
			eButtonDisp.NEWS, eModeAnime.NONE, eButtonDisp.NONE );
		
		// 機能追加など
		{
			UpdateExtraDisp();
		}
		
		// 移動キャンセルの制御
		if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.MAP_STOP ) == ComTutorial.eLimitType.NONE ) {
			SetButtonGrayOut( eButton.FAC_MOVE_CANCEL, false );
		} else {
			SetButtonGrayOut( eButton.FAC_MOVE_CANCEL, true );
		}
	}
	
	/// <summary>
	/// Switches a move menu button between VISIBLE and GLAYOUT. The button stays on screen either
	/// way.
	/// </summary>
	private void SetButtonGrayOut( eButton button, bool gray_out ) {
		if ( !gray_out ) {
			m_MoveScreen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp(
				"BTN_" + ( (int)button ).ToString(), UnitLayout2.eDISP.VISIBLE );
		} else {
			m_MoveScreen.GetUnit( UNIT_BASE, true ).SetButtonEventDisp(
				"BTN_" + ( (int)button ).ToString(), UnitLayout2.eDISP.GLAYOUT );
		}
	}
	
	//=============================================================
	// ユニットボタン
	//=============================================================
	private void CallbackFacMove( Layout2TouchInfo info ) {
		switch ( (eButton)info.No ) {
		case eButton.FAC_MOVE_DECIDE:	CallbackFacMoveDecide();		break;
		case eButton.FAC_MOVE_CANCEL:	CallbackFacMoveCancel();		break;
		}
	}
	
	/// <summary>
	/// Decide and cancel both pass their choice to the move controller and request the menu to
	/// close. ContMain applies the close on the next frame, while the scene is still a move scene.
	/// </summary>
	private void CallbackFacMoveDecide() {
		m_MapMain.Main.FacMoveMain.SetInputType( VillageMoveMain.eInputType.MOVE, true );
		m_LayoutBaseTypeReq = eLayoutBaseType.CLOSE;
		ComSound.SetOk();
	}
	
	private void CallbackFacMoveCancel() {
		m_MapMain.Main.FacMoveMain.SetInputType( VillageMoveMain.eInputType.CANCEL, true );
		m_LayoutBaseTypeReq = eLayoutBaseType.CLOSE;
		ComSound.SetCancel();
	}
	
	private enum eModeButton : int {
		CON_MAIL = 0,
		CON_EXPEDITION,
		CON_DAILY,
		CON_ARENA,
		CON_PEDDLER,
		CON_NEWS,
		CON_SUMMON,
		CON_EXTRA,
		CON_EVENT,
		CON_ACHIEVEMENT,
		
		NUM,
	}
	
	/// <summary>
	/// Each case re-checks its tutorial limit, so a grayed-out or restricted button does nothing
	/// when tapped. Daily and news open the same news list in different modes, and event opens the
	/// period event menu. The peddler passes the current scene with option 5, so SelectScene takes
	/// its shop path.
	/// </summary>
	private void CallbackModeButton( Layout2TouchInfo info ) {
		eModeButton t = (eModeButton)info.No;
		switch ( t ) {
		case eModeButton.CON_MAIL:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_MAIL ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( VillageMain.eVilScene.MAIL_VIEW );
			}
			break;
		case eModeButton.CON_EXPEDITION:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_EXPEDITION ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( VillageMain.eVilScene.EXPEDITION_VIEW );
			}
			break;
		case eModeButton.CON_DAILY:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_DAILY ) == ComTutorial.eLimitType.NONE ) {
				ReqNewsListDisp( true );
			}
			break;
		case eModeButton.CON_ARENA:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_ARENA ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( VillageMain.eVilScene.ARENATOP_VIEW );
			}
			break;
		case eModeButton.CON_PEDDLER:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_PEDDLER_SHOP ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( m_MapMain.Main.VilScene, 5 );
			}
			break;
		case eModeButton.CON_NEWS:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_NEWS ) == ComTutorial.eLimitType.NONE ) {
				ReqNewsListDisp( false );
			}
			break;
		case eModeButton.CON_SUMMON:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_GACHA ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( VillageMain.eVilScene.GACHA_VIEW );
				m_MapMain.Main.SoundMain.PlaySe( VillageSoundMain.eSeType.BAR_VISIT );
			}
			break;
		case eModeButton.CON_EXTRA:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_EXTRA ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( VillageMain.eVilScene.SNS_SEND );
			}
			break;
		case eModeButton.CON_EVENT:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_EVENT ) == ComTutorial.eLimitType.NONE ) {
				ReqPeriodEventMenuDisp();
			}
			break;
		case eModeButton.CON_ACHIEVEMENT:
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_ACHIEVEMENT ) == ComTutorial.eLimitType.NONE ) {
				SelectScene( VillageMain.eVilScene.ACH_MAIN );
				ComSound.PlaySe( ComSound.eSeList.YES );
			}
			break;
		}
	}
	
	// ヘッダーのコールバックはこっちで決め打つぜ
	public void CallbackCommonHeader( VillageDisp2DCommonHeader.eUnit unit ) {
		// Shop units keep the current scene and pass a shop tab number as option. HOME and BACK go
		// to the HOME scene. CLOSE and CLOSE_S do nothing, since vsTrans stays NONE.
		VillageMain.eVilScene vsTrans = VillageMain.eVilScene.NONE;
		int option = -1;
		switch ( unit ) {
		case VillageDisp2DCommonHeader.eUnit.PLAYER:
			// プレイヤー
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_PLAYER ) == ComTutorial.eLimitType.NONE ) {
				// The info panel opens later in ContMain, once the hub sub menu has finished the
				// close requested here.
				ReqInfoUserDisp();
				HubController.Instance.CloseSubMenu( true );
			}
			break;
		case VillageDisp2DCommonHeader.eUnit.MONEY:
			// 所持金
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_GOLD_SHOP ) == ComTutorial.eLimitType.NONE ) {
				vsTrans = m_MapMain.Main.VilScene;
				option = 1;
			}
			break;
		case VillageDisp2DCommonHeader.eUnit.MATERIAL:
			// 素材
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_MATERIAL_SHOP ) == ComTutorial.eLimitType.NONE ) {
				vsTrans = m_MapMain.Main.VilScene;
				option = 2;
			}
			break;
		case VillageDisp2DCommonHeader.eUnit.MAG_STONE:
			// 魔法石
			if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_MAGSTONE_SHOP ) == ComTutorial.eLimitType.NONE ) {
				vsTrans = m_MapMain.Main.VilScene;
				option = 0;
			}
			break;
		case VillageDisp2DCommonHeader.eUnit.HOME:
			vsTrans = VillageMain.eVilScene.HOME;
			break;
		case VillageDisp2DCommonHeader.eUnit.CLOSE:
			
			break;
		case VillageDisp2DCommonHeader.eUnit.CLOSE_S:
			
			break;
		case VillageDisp2DCommonHeader.eUnit.BACK:
			vsTrans = VillageMain.eVilScene.HOME;
			break;
		}
		
		if ( vsTrans != VillageMain.eVilScene.NONE ) {
			SelectScene( vsTrans, option );
		}
	}
	
	/// <summary>
	/// Any option that maps to a tab other than NONE opens the shop on that tab and leaves the
	/// scene alone. Otherwise the scene is requested, and if it differs from the current one, the
	/// move or build state in progress is told to exit first. Only a HOME target passes close =
	/// true.
	/// </summary>
	public void SelectScene( VillageMain.eVilScene scene, int option = -1 ) {
		VillageMain.eVilScene vsBak = m_MapMain.Main.VilScene;
		
		ComShop.eShopType next_shop = ComShop.eShopType.NONE;
		ComShop.eTabType tab = (ComShop.eTabType)option;
		// 特例
		if ( tab != ComShop.eTabType.NONE ) {
			next_shop = ComShop.eShopType.ALL;
		} else {
			// 魔石ボタン限定
			if ( (int)tab == 0 ) {
				next_shop = ComShop.eShopType.MAG_STONE;
			}
		}
		
		// ショップへ行けるかどうか
		if ( next_shop != ComShop.eShopType.NONE ) {
			ComUpdate.Instance.Shop.SetShopStart( next_shop, tab );
		} else {
			m_MapMain.NextVilSceneReq = scene;
			
			if ( vsBak != m_MapMain.NextVilSceneReq ) {
				bool tClose = scene == VillageMain.eVilScene.HOME;
				ReqOtherControllExit( m_MapMain.NextVilSceneReq, tClose );
			}
		}
	}
	
	/// <summary>
	/// In a move scene the move is cancelled and, if closing, the move menu is asked to close. In a
	/// pre-build or pre-develop scene the other-controller is asked to exit. In both cases the
	/// target is stored as InitVilSceneReq. Any other scene is left untouched.
	/// </summary>
	private void ReqOtherControllExit( VillageMain.eVilScene next_scene, bool close ) {
		if ( ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_MOVE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_PLACE_MOVE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_BUILD_MOVE ) ) {
			m_MapMain.Main.FacMoveMain.SetInputType( VillageMoveMain.eInputType.CANCEL, close );
			m_MapMain.InitVilSceneReq = next_scene;
			
			if ( close ) {
				m_LayoutBaseTypeReq = eLayoutBaseType.CLOSE;
			}
		} else if ( ( m_MapMain.Main.VilScene == VillageMain.eVilScene.DEV_BEFORE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.DEV_WEDGE_BEFORE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.DEV_SCALE_BEFORE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_BEFORE )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_NOW_BUILD )
			|| ( m_MapMain.Main.VilScene == VillageMain.eVilScene.FAC_OTHER ) ) {
			m_MapMain.Main.FacOtherMain.ReqExit( VillageOtherMain.eInputType.EXIT, close );
			m_MapMain.InitVilSceneReq = next_scene;
		}
	}
	
	/// <summary>
	/// Runs after the camera update. For each construction work it draws a countdown meter and logo
	/// over the building, hides slots no longer used, then places the inn, skill, bar, town and
	/// level-up marks and draws the popup screen.
	/// </summary>
	private void ContDevAndBuildMain() {
		if ( !m_Disp ) {
			return;
		}
		
		int i, j, k, l, m, n, o, p, q, iTmp0, iTmp1;
		short sTmp0, sTmp1;
		float f0, f1, f2;
		VillageMapConst.eStat iStat;
		
		// 数字画像
		int[] numImgs = new int[] {
			1478, 1479, 1480, 1481, 1482, 1483, 1484, 1485, 1486, 1487,
		};
		// 時
		const int HOUR_10		= 1486;
		const int HOUR_1		= 1485;
		const int BIT_60		= 1489;
		// 分
		const int MIN_10		= 1482;
		const int MIN_1			= 1481;
		const int BIT_MIN		= 1488;
		// 秒
		const int SEC_10		= 1480;
		const int SEC_1			= 1479;
		// 日数
		const int HOUR_10O_UNS	= 1483;
		const int HOUR_100O_UNS	= 1484;
		const int BIT_10_UNS	= 1490;
		// ロゴ
		const int LOGO_WIP			= 1477;
		const int LOGO_LVUP_WIP		= 1475;
		const int LOGO_BUILD_WIP	= 1473;
		const int LOGO_COMP			= 1476;
		const int LOGO_LVUP_COMP	= 1474;
		const int LOGO_BUILD_COMP	= 1472;
		bool bFounded	= false;
		for ( i = 0; i < m_MapMain.ConstWorkData.Count; ++i ) {
			m_ConstFinChkFg = true;
			
			bFounded		= true;
			VillageMapConst amc = m_MapMain.ConstWorkData[ i ];
			iStat = amc.Stat;
			
			l				= (int)eSwfViewType.TAG_LOGO + i;
			m				= (int)eSwfViewType.TAG_METER + i;
			
			// Works in the NONE state get no meter, and their slot is hidden.
			if ( iStat != VillageMapConst.eStat.NONE ) {
				if ( !amc.CompAccessFg ) {
					// 残り時間
					amc.GetRestTime( out k, out iTmp0, out iTmp1 );
					n				= amc.TotalSeconds;
					
					o				= iTmp1 + ( iTmp0 * 60 ) + ( k * 3600 );
					f0				= (float)o / (float)n;
					
					// Under a day the meter shows hh:mm:ss with the day digits cleared. At 0 hours
					// the hour digits and their separator are blanked: 7 h gives digits 0 and 7,
					// and 0 h shows only mm:ss.
					if ( k < 24 ) {
						// 時間
						if ( k == 0 ) {
							m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10, -1 );
							m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_1, -1 );
							m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_60, -1 );
						} else {
							q = k / 10;
							m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10, numImgs[ q ] );
							q = k % 10;
							m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_1, numImgs[ q ] );
							m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_60, BIT_60 );
						}
						// 分
						q = iTmp0 / 10;
						m_SwfMeterView[ m ].Sprite.ReplaceImage( MIN_10, numImgs[ q ] );
						q = iTmp0 % 10;
						m_SwfMeterView[ m ].Sprite.ReplaceImage( MIN_1, numImgs[ q ] );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_MIN, BIT_MIN );
						// 秒
						q = iTmp1 / 10;
						m_SwfMeterView[ m ].Sprite.ReplaceImage( SEC_10, numImgs[ q ] );
						q = iTmp1 % 10;
						m_SwfMeterView[ m ].Sprite.ReplaceImage( SEC_1, numImgs[ q ] );
						// 日数は消す
						m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10O_UNS, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_100O_UNS, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_10_UNS, -1 );
					} else {
						// 日数
						p				= k / 24;
						q				= p / 10;
						m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10O_UNS, q > 0 ? numImgs[ q ] : -1 );
						q				= p % 10;
						m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_100O_UNS, numImgs[ q ] );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_10_UNS, BIT_10_UNS );
						// 時分秒は消す
						m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_1, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( MIN_10, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( MIN_1, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( SEC_10, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( SEC_1, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_MIN, -1 );
						m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_60, -1 );
					}
					
					sTmp0	= 0;
					sTmp1	= 1;
					
					// Sets the meter animation at fraction f0 of labels 0 to 1, so the gauge
					// follows progress rather than playing on a timer.
					m_SwfMeterView[ m ].Sprite.PlayPerFrameFromLabel( sTmp0, sTmp1, f0 );
					
					// The work-in-progress logo image is swapped for the level-up or build
					// version, and other states keep the plain one.
					if ( iStat == VillageMapConst.eStat.LEVELUP ) {
						m_SwfMeterView[ l ].Sprite.ReplaceImage( LOGO_WIP, LOGO_LVUP_WIP );
					} else if ( iStat == VillageMapConst.eStat.BUILD ) {
						m_SwfMeterView[ l ].Sprite.ReplaceImage( LOGO_WIP, LOGO_BUILD_WIP );
					} else {
						m_SwfMeterView[ l ].Sprite.ReplaceImage( LOGO_WIP, LOGO_WIP );
					}
					
					sTmp0	= 0;
					sTmp1	= 1;
					m_SwfMeterView[ l ].Sprite.PlayLoopByLabel( sTmp0, sTmp1 );
				} else {
					// 完了済みは時間を出さない
					m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_1, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_100O_UNS, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( HOUR_10O_UNS, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( MIN_10, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( MIN_1, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( SEC_10, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( SEC_1, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_MIN, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_60, -1 );
					m_SwfMeterView[ m ].Sprite.ReplaceImage( BIT_10_UNS, -1 );
					
					sTmp0	= 0;
					sTmp1	= 1;
					m_SwfMeterView[ m ].Sprite.PlayLoopByLabel( sTmp0, sTmp1 );
					
					if ( iStat == VillageMapConst.eStat.LEVELUP ) {
						m_SwfMeterView[ l ].Sprite.ReplaceImage( LOGO_COMP, LOGO_LVUP_COMP );
					} else if ( iStat == VillageMapConst.eStat.BUILD ) {
						m_SwfMeterView[ l ].Sprite.ReplaceImage( LOGO_COMP, LOGO_BUILD_COMP );
					} else {
						m_SwfMeterView[ l ].Sprite.ReplaceImage( LOGO_COMP, LOGO_COMP );
					}
					
					sTmp0	= 2;
					sTmp1	= 3;
					m_SwfMeterView[ l ].Sprite.PlayLoopByLabel( sTmp0, sTmp1 );
				}
				
				// Anchors at the chip's Pos1 raised by 0.5 and moved to the centre of the
				// building's footprint. A 3 by 3 building moves +1 on x and −1 on z.
				o				= amc.PosX;
				p				= amc.PosY;
				f0				= m_MapModel.Chip[ p, o ].Pos1.x;
				f1				= m_MapModel.Chip[ p, o ].Pos1.y + 0.5f;
				f2				= m_MapModel.Chip[ p, o ].Pos1.z;
				
				f0				+= ( 0.5f * ( m_MapModel.Chip[ p, o ].SizeX - 1 ) );
				f2				-= ( 0.5f * ( m_MapModel.Chip[ p, o ].SizeY - 1 ) );
				
				ConvWorldPosToScreenPos( out k, out iTmp0, f0, f1, f2 );
				m_SwfMeterView[ m ].BaseX	= k;
				m_SwfMeterView[ m ].BaseY	= iTmp0;
				m_SwfMeterView[ l ].BaseX	= k;
				m_SwfMeterView[ l ].BaseY	= iTmp0;
				m_SwfMeterView[ m ].SetDisp( true );
				m_SwfMeterView[ l ].SetDisp( true );
			} else {
				if ( m_SwfMeterView[ m ] != null ) {
					m_SwfMeterView[ m ].SetDisp( false );
					m_SwfMeterView[ l ].SetDisp( false );
				}
			}
		}
		
		// An empty list hides all 50 slots once, on the first such frame. A shorter list hides
		// only the slots past the new count: 5 works last frame and 3 now hides slots 3 and 4.
		if ( !bFounded && m_ConstFinChkFg ) {
			m_ConstFinChkFg = false;
			for ( j = 0; j < 50; ++j ) {
				if ( m_SwfMeterView[ (int)eSwfViewType.TAG_METER + j ] != null ) {
					m_SwfMeterView[ (int)eSwfViewType.TAG_METER + j ].SetDisp( false );
					m_SwfMeterView[ (int)eSwfViewType.TAG_LOGO + j ].SetDisp( false );
				}
			}
		} else if ( m_WorkCnt > m_MapMain.ConstWorkData.Count ) {
			for ( j = m_MapMain.ConstWorkData.Count; j < m_WorkCnt; ++j ) {
				if ( m_SwfMeterView[ (int)eSwfViewType.TAG_METER + j ] != null ) {
					m_SwfMeterView[ (int)eSwfViewType.TAG_METER + j ].SetDisp( false );
					m_SwfMeterView[ (int)eSwfViewType.TAG_LOGO + j ].SetDisp( false );
				}
			}
		}
		
		m_WorkCnt = m_MapMain.ConstWorkData.Count;
		
		// 宿・スキル施設・酒場
		ContExclamation( eBuildType.FAC_INN,
			eBuildKind.FAC_INN_2x2, eExclamationAnime.INN, eIconType.UNIQUE,
			( ComUser.InnMoneyRest > 0 ) || ( ComUser.InnMoneyCommerce > 0 )
		);
		
		ContExclamation( eBuildType.FAC_PL_SKILL,
			eBuildKind.FAC_PL_SKILL_3x3, eExclamationAnime.BOMB, eIconType.UNIQUE,
			ComUser.BombDraCmpFg
		);
		
		ContExclamation( eBuildType.FAC_BAR,
			eBuildKind.FAC_BAR_2x2, eExclamationAnime.BAR, eIconType.UNIQUE,
			ComUser.BarSolFg
		);
		
		// The town mark shows only when everything is developed and the move date, shifted back by
		// the completion bonus days and floored at 0, is not later than the server day.
		long lbackupDate = ComUser.MapMoveDate;
		bool bCtrlDev = false;
		if ( m_MapMain.ChkDevelopAll() ) {
			lbackupDate = UtilClock.AddDayTime( ComUser.MapMoveDate, -ComUser.MapMoveDate_CompBonus );
			bCtrlDev = true;
		}
		
		if ( lbackupDate <= 0 ) {
			lbackupDate = 0;
		}
		if ( ( bCtrlDev ) && ( lbackupDate <= ComUpdate.Instance.ServerDayTime ) ) {
			ContExclamation( eBuildType.TOWN,
				eBuildKind.TOWN_3x3, eExclamationAnime.TOWN, eIconType.TOWN,
				true
			);
		} else {
			ContExclamation( eBuildType.TOWN,
				eBuildKind.TOWN_3x3, eExclamationAnime.TOWN, eIconType.TOWN,
				false
			);
		}
		
		// Walks the first 38 building types. Each gets level-up mark LVUP + i, shown when its
		// level-up flag is set and the building is not already being levelled up.
		for ( i = 0; i < 38; ++i ) {
			eBuildType e_build = (eBuildType)i;
			
			bool bMark = VillageMapCheck.Instance.GetFacLvupBitFg( e_build )
				 && ( !m_MapMain.ChkBuildTypeStat( e_build, VillageMapConst.eStat.LEVELUP ) );
			ContExclamation( e_build,
				VillageDefine.ConvBuildTypeToBuildKind( e_build ),
				(eExclamationAnime)( (int)eExclamationAnime.LVUP + i ), eIconType.LVUP, bMark
			);
		}
		
		// どろどろ
		m_PopScreen.Update( AppEnv.GetFrameSec(), false, false );
		m_PopScreen.Draw( false );
	}
	
	private void ContExclamation( eBuildType build_type, eBuildKind build_kind,
		eExclamationAnime anim, eIconType icon_type, bool disp ) {
		
		// Draws the mark for one building type using the view chosen by anim.
		ContChipPopup( m_SwfExcView[ (int)anim ], build_type, build_kind, icon_type, disp );
	}
	
	// 指定の建物のチップ上にビューを置く
	private void ContChipPopup( SwfView2 view,
		eBuildType build_type, eBuildKind build_kind, eIconType icon_type, bool disp ) {
			// The view ends hidden unless every step finds an anchor. disp is reset first and set
			// true only after a position has been computed.
			if ( disp ) {
				disp = false;
				
				// ここからは true 時のみ有効
				int cx, cy;
				cx = cy = -1;
				
				// Map coordinates of the building of this type; -1 in cx means none is placed and
				// the mark stays hidden.
				m_MapMain.MapContCurr.MapData.GetBuildTypePos( build_type, ref cx, ref cy );
				if ( cx != -1 ) {
					int iX, iY;
					Transform trans;
					Transform trans2 = null;
					
					// A building that is being moved, and matches the kind, anchors to the moving
					// model, and there is no fallback when its anchor child is missing. A placed
					// building falls back to its model root when the child is missing.
					if ( ( m_MapModel.MoveChip != null )
						&& ( m_MapModel.MoveChip.BuildKind1 == build_kind )
						&& ( m_MapMain.Main.FacMoveMain.CntStart >= 1 ) ) {
						// 移動中のチップ
						if ( ( m_MapModel.MoveChip.Model != null )
							&& ( m_MapModel.MoveChip.Model.transform != null ) ) {
							trans = m_MapModel.MoveChip.Model.transform;
							trans2 = trans.FindChild( "2Droot_" + ( (int)icon_type + 1 ).ToString( "D2" ) );
						}
					} else {
						// 配置済みチップ
						if ( ( m_MapModel.Chip[ cy, cx ].Model != null )
							&& ( m_MapModel.Chip[ cy, cx ].Model.transform != null ) ) {
							trans = m_MapModel.Chip[ cy, cx ].Model.transform;
							trans2 = trans.FindChild( "2Droot_" + ( (int)icon_type + 1 ).ToString( "D2" ) );
							if ( trans2 == null ) {
								trans2 = trans;
							}
						}
					}
					
					if ( trans2 != null ) {
						ConvWorldPosToScreenPos( out iX, out iY, trans2.position.x, trans2.position.y, trans2.position.z );
						view.BaseX = iX;
						view.BaseY = iY;
						disp = true;
					} else {
						// どっちみち対象チップ無い
						disp = false;
					}
				}
			}
			view.SetDisp( disp );
	}
	
	// ワールド座標をスクリーン座標に変換
	public void ConvWorldPosToScreenPos( out int ox1, out int oy1, float ix1, float iy1, float iz1 ) {
		// Projects through the map camera, then converts to layout coordinates. Y is flipped from
		// the bottom to the top, and the result is offset and scaled by the system adjust values.
		// With a screen height of 1920, y 400, offset 0 and scale 2, the layout y is (1920 − 400)
		// / 2 = 760.
		Vector3 vPos = MathUtil.World2ScreenPosition( m_Camera, new Vector3( ix1, iy1, iz1 ) );
		
		float fScale = 1.0f / SystemManager.AdjustScale;
		ox1 = (int)( ( vPos.x - SystemManager.AdjustPosition.x ) * fScale );
		oy1 = (int)( ( Screen.height - vPos.y - SystemManager.AdjustPosition.y ) * fScale );
	}
	
	// ディスプレイを設定する
	public void SetDisp( bool on ) {
		// Hiding stops ContMain after the fade step, and it also stops ContDevAndBuildMain. The
		// header is hidden too, and its texts are cleared so they do not linger.
		m_Disp = on;
		
		m_Header.SetDisp( on );
		
		if ( !on ) {
			ResetHeaderText();
		}
	}
	
	// タッチチェックを設定する
	public void SetTouchCheck( bool on ) {
		// Also turns the dev log's own touch input on or off along with the screens.
		m_MoveScreen.SetTouchCheck( on );
		m_ModeScreen.SetTouchCheck( on );
		m_Header.SetTouchCheck( on );
		
		m_DispDevLog.TouchEnable = on;
	}
	
	// ヘッダのテクストが消えない問題
	public void ResetHeaderText() {
		// Clears the expedition and arena texts directly, so they are empty on the next show until
		// ContButtonLimit fills them again.
		m_Header.ResetText();
		
		UnitLayout2 unit = m_ModeScreen.GetUnit( "UNIT_CONST", true );
		unit.SetTextCtrlTextDataDirect( "TXT_EXPEDITION", string.Empty );
		unit.SetTextCtrlTextDataDirect( "TXT_ARENA", string.Empty );
	}
	
	// タッチ座標が2D表示に当たっているか
	public bool ChkHitRealTime( float posx, float posy ) {
		// Checks in order: the move menu (ignoring m_HitExceptViews), the home panel, the header,
		// and the hub. The first hit returns true.
		bool bFound = false;
		
		if ( m_MoveScreen.IsHitLayoutImage( (string)null, posx, posy, m_HitExceptViews ) ) {
			bFound = true;
		} else if ( m_ModeScreen.IsHitLayoutImage( (string)null, posx, posy, (ViewBase2[])null ) ) {
			bFound = true;
		} else if ( m_Header.ChkHitRealTime( posx, posy, null ) ) {
			bFound = true;
		} else if ( HubController.Instance.ChkHitRealTime( posx, posy ) ) {
			bFound = true;
		}
		
		return bFound;
	}
	
	// 移動メニューの開閉制御
	public void OpenMoveMenu( bool open ) {
		// Only records the request. ContMain applies it through ContLayoutBaseType while the scene
		// is a move scene.
		m_LayoutBaseTypeReq = open ? eLayoutBaseType.OPEN : eLayoutBaseType.CLOSE;
	}
	
	public bool IsPlayAnimeMoveMenu() {
		return m_MoveScreen.IsPlayAnime( UNIT_BASE );
	}
	
	public bool IsCloseMoveMenu() {
		// True only when the state is CLOSE and the close slide has finished.
		return m_LayoutBaseType == eLayoutBaseType.CLOSE && ( !m_MoveScreen.IsPlayAnime( UNIT_BASE ) );
	}
	
	//=============================================================
	// モデル切り替え時処理
	//=============================================================
	// 切り替え開始
	public void SwitchStart( VillageDefine.eMapMode to ) {
		// Ignored while a fade is running, so only one switch runs at a time. To development plays
		// labels 0 to 1 and to construction plays labels 4 to 5.
		if ( m_SwitchStep != eSwitchStep.NONE ) {
			return;
		}
		short sTmp0 = 0, sTmp1 = 0;
		if ( to ==  VillageDefine.eMapMode.DEVELOPMENT ) {
			// 作業場から開発へ
			m_SwitchStep = eSwitchStep.CON_OUT;
			sTmp0 = 0;
			sTmp1 = 1;
		} else if ( to == VillageDefine.eMapMode.CONSTRUCT ) {
			// 開発から作業場へ
			m_SwitchStep = eSwitchStep.DEV_OUT;
			sTmp0 = 4;
			sTmp1 = 5;
		}
		
		m_SwfSwitchView.SetDisp( true );
		m_SwfSwitchAnime.PlayOnceByLabel( sTmp0, sTmp1 );
	}
	
	// 更新
	private void UpdateSwitch() {
		// Each step waits for its animation to stop. An out step goes to WAIT with the matching in
		// step queued, and an in step ends the switch and hides the fade. The dev log window
		// closes when leaving development.
		if ( m_SwitchStep == eSwitchStep.CON_OUT ) {
			if ( !m_SwfSwitchAnime.IsPlaying() ) {
				SwitchWait( eSwitchStep.DEV_IN );
			}
		} else if ( m_SwitchStep == eSwitchStep.DEV_IN ) {
			if ( !m_SwfSwitchAnime.IsPlaying() ) {
				m_SwitchStep = m_SwitchStepNext = eSwitchStep.NONE;
				m_SwfSwitchView.SetDisp( false );
			}
		} else if ( m_SwitchStep == eSwitchStep.DEV_OUT ) {
			if ( !m_SwfSwitchAnime.IsPlaying() ) {
				SwitchWait( eSwitchStep.CON_IN );
				m_DispDevLog.SetWindowClose();
			}
		} else if ( m_SwitchStep == eSwitchStep.CON_IN ) {
			if ( !m_SwfSwitchAnime.IsPlaying() ) {
				m_SwitchStep = m_SwitchStepNext = eSwitchStep.NONE;
				m_SwfSwitchView.SetDisp( false );
			}
		} else if ( m_SwitchStep == eSwitchStep.WAIT ) {
			// wait...
		}
		
		m_SwitchScreen.Update( AppEnv.GetFrameSec(), false, false );
		m_SwitchScreen.Draw( false );
	}
	
	private void SwitchWait( eSwitchStep next ) {
		m_SwitchStep = eSwitchStep.WAIT;
		// Loops label 8 while the caller swaps the map model.
		m_SwfSwitchAnime.PlayLoopByLabel( 8, 8 );
		m_SwitchStepNext = next;
	}
	
	// 切り替え用マネージャ（主に VillageMapUpdate ）から呼ばれる
	public void SwitchWaitFinish() {
		// Does nothing outside WAIT. Otherwise it starts the queued in step: DEV_IN plays labels 2
		// to 3 and CON_IN plays 6 to 7.
		if ( m_SwitchStep == eSwitchStep.WAIT ) {
			m_SwitchStep = m_SwitchStepNext;
			if ( m_SwitchStep == eSwitchStep.DEV_IN ) {
				m_SwfSwitchAnime.PlayOnceByLabel( 2, 3 );
			} else if ( m_SwitchStep == eSwitchStep.CON_IN ) {
				m_SwfSwitchAnime.PlayOnceByLabel( 6, 7 );
			}
		}
	}
	
	public bool IsSwitchWait() {
		return m_SwitchStep == eSwitchStep.WAIT;
	}
	
	public bool IsSwitching() {
		return m_SwitchStep != eSwitchStep.NONE;
	}
	
	//=============================================================
	// モードスイッチのあれこれ
	//=============================================================
	// 始めのアニメ
	private void PlayAnime() {
		// Counts of 0 or less pass -1, which hides the badge. The achievement badge is also hidden
		// while the tutorial has that button OFF.
		int i = -1;
		// 置手紙の通知数
		if ( ComUser.NewMailData > 0 ) {
			i = ComUser.NewMailData;
		} else {
			i = -1;
		}
		PlayNoticeAnime( eModeAnime.MAIL, i );
		
		// 実績報酬受け取り数
		if ( ComUser.AchieveRewardCount > 0 ) {
			i = ComUser.AchieveRewardCount;
		} else {
			i = -1;
		}
		// 実績ボタン制御有効ならだめ
		if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_ACHIEVEMENT ) == ComTutorial.eLimitType.OFF ) {
			i = -1;
		}
		PlayNoticeAnime( eModeAnime.ACHIEVE, i );
	}

	// 数値付き通知アニメ
	private void PlayNoticeAnime( eModeAnime type, int value = -1 ) {
		// Clamps to 999, clears the digit slots 218 to 223, and then writes digit images as res +
		// digit. One digit goes in the base slot, two in tens2 and ones2, and three in the
		// three-digit slots: 42 puts res+4 and res+2, and 135 puts res+1, res+3 and res+5. A value
		// below 0 hides the view. For MAIL it also records in m_ButtonDisp whether the count is
		// shown.
		int t = (int)type;
		int baseInt = 218;
		const int ones2 = 219;
		const int tens2 = 220;
		const int ones3 = 221;
		const int tens3 = 222;
		const int hundreds3 = 223;
		const int res = 208;
		
		if ( value > 999 ) {
			value = 999;
		}
		
		// 数字の枠を初期化
		for ( int i = baseInt; i <= hundreds3; ++i ) {
			m_SwfModeAnime[ t ].ReplaceImage( i, -1 );
		}
		
		if ( value < 0 ) {
			m_SwfModeView[ t ].SetDisp( false );
			if ( type == eModeAnime.MAIL ) { m_ButtonDisp[ (int)eButtonDisp.MAIL_NUM ] = false; }
			return;
		}
		
		if ( value < 10 ) {
			m_SwfModeAnime[ t ].ReplaceImage( baseInt, res + value );
		} else if ( value < 100 ) {
			m_SwfModeAnime[ t ].ReplaceImage( tens2, res + value / 10 );
			m_SwfModeAnime[ t ].ReplaceImage( ones2, res + value % 10 );
		} else {
			m_SwfModeAnime[ t ].ReplaceImage( hundreds3, res + value / 100 );
			m_SwfModeAnime[ t ].ReplaceImage( tens3, res + value / 10 % 10 );
			m_SwfModeAnime[ t ].ReplaceImage( ones3, res + value % 10 );
		}
		
		m_SwfModeAnime[ t ].PlayLoopByLabel( 0, 1 );
		m_SwfModeView[ t ].SetDisp( true );
		if ( type == eModeAnime.MAIL ) { m_ButtonDisp[ (int)eButtonDisp.MAIL_NUM ] = true; }
	}
	
	private enum eIcon : int {
		EXCLAMATION = 0,
		GOLD,
		BOMBDRA,
		BAR,
		TOWN,
		LVUP,
		
		NUM,
	}
	
	/// <summary>
	/// Clears image slots 218 to 223 and puts the icon's image in slot 218. TOWN uses the same
	/// image id as EXCLAMATION, and an icon not listed gets 0.
	/// </summary>
	private void SetCommonNoticeExclamation( SpriteAnime sp_anime, eIcon icon ) {
		int checkendInt	= 218;
		const int checkend	= 223;
		
		const int ICON_EX	= 224;
		const int ICON_COIN	= 227;
		const int ICON_BOMB	= 225;
		const int ICON_BAR	= 229;
		const int ICON_LVUP	= 226;
		const int ICON_BLD	= 224;
		
		int res_id;
		if ( icon == eIcon.EXCLAMATION ) {
			res_id = ICON_EX;
		} else if ( icon == eIcon.GOLD ) {
			res_id = ICON_COIN;
		} else if ( icon == eIcon.BOMBDRA ) {
			res_id = ICON_BOMB;
		} else if ( icon == eIcon.BAR ) {
			res_id = ICON_BAR;
		} else if ( icon == eIcon.LVUP ) {
			res_id = ICON_LVUP;
		} else if ( icon == eIcon.TOWN ) {
			res_id = ICON_BLD;
		} else {
			res_id = 0;
		}
		
		for ( int i = checkendInt; i <= checkend; ++i ) {
			sp_anime.ReplaceImage( i, -1 );
		}
		sp_anime.ReplaceImage( checkendInt, res_id );
	}
	
	// メール数更新報告
	public void ReqUpdateMailNum() {
		PlayAnime();
	}
	
	// エキストラボタンの状態更新
	public void UpdateExtraDisp() {
		UnitLayout2 bv = m_ModeScreen.GetUnit( "UNIT_CONST", true );
		// When allowed, SnsFg > 0 shows the button. The balloon is toggled only when the wanted
		// state changes, and SetUnitButtonDisp then applies the tutorial limit over that.
		if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_EXTRA ) == ComTutorial.eLimitType.NONE ) {
			// SNS投稿は SnsFg が 1 以上で有効
			UnitLayout2.eDISP eLevel = ( ComUser.SnsFg > 0 ) ? UnitLayout2.eDISP.VISIBLE : UnitLayout2.eDISP.INVISIBLE;
			bv.SetButtonEventDisp( "CON_BTN_EXTRA", eLevel );
			
			bool bTrans = eLevel == UnitLayout2.eDISP.VISIBLE;
			if ( m_ButtonDisp[ (int)eButtonDisp.EXTRA ] != bTrans ) {
				m_ButtonDisp[ (int)eButtonDisp.EXTRA ] = bTrans;
				m_SwfModeAnime[ (int)eModeAnime.EXTRA ].SetDisp( bTrans );
			}
		} else {
			m_ButtonDisp[ (int)eButtonDisp.EXTRA ] = false;
			m_SwfModeAnime[ (int)eModeAnime.EXTRA ].SetDisp( false );
		}
		SetUnitButtonDisp( bv, "CON_BTN_EXTRA", ComTutorial.eButLimit.HOME_EXTRA,
			eButtonDisp.EXTRA, eModeAnime.EXTRA, eButtonDisp.EXTRA );
	}
	
	//=============================================================
	//
	//=============================================================
	public void SetBannerManager( VillageHomeBannerDataManager mgr ) {
		m_NewsList.SetBannerManager( mgr );
	}
	
	public void SetBannerCallback( VillageHomeDisp2DNews.BannerCallback callback ) {
		m_NewsList.SetCallback( callback );
	}
	
	public void ReqNewsListDisp( bool a_daily_mode ) {
		// AppStore対応
		if ( ! HttpAdrData.ChkAccessApple() ) {
			m_NewsListReq = true;
			m_NewsList.InitStart( a_daily_mode );
		}
	}
	
	public void ReqPeriodEventMenuDisp() {
		// AppStore対応
		if ( ! HttpAdrData.ChkAccessApple() ) {
			m_PeriodEventMenuReq = true;
			m_PeriodEventMenu.InitStart();
		}
	}
	
	// 行商の状態を更新
	public void UpdatePeddlerDisp() {
		// The peddler button and its balloon show only while the tutorial allows them and
		// PeddlerLimitTime is positive.
		if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_PEDDLER_SHOP ) == ComTutorial.eLimitType.NONE ) {
			UnitLayout2 vulHome = m_ModeScreen.GetUnit( "UNIT_CONST", true );
			
			UnitLayout2.eDISP visible = UnitLayout2.eDISP.INVISIBLE;
			if ( ComUser.PeddlerLimitTime > 0 ) {
				visible = UnitLayout2.eDISP.VISIBLE;
			}
			
			vulHome.SetButtonEventDisp( "CON_BTN_PEDDLER", visible );
			
			m_ButtonDisp[ (int)eButtonDisp.PEDDLER ] = ( visible == UnitLayout2.eDISP.VISIBLE );
			m_SwfModeAnime[ (int)eModeAnime.PEDDLER ].SetDisp( m_ButtonDisp[ (int)eButtonDisp.PEDDLER ] );
		} else {
			m_ButtonDisp[ (int)eButtonDisp.PEDDLER ] = false;
			m_SwfModeAnime[ (int)eModeAnime.PEDDLER ].SetDisp( false );
		}
	}
	
	public void ReqBombDraDisp() {
		// Unlike the magic stone and user info panels, the bomb panel starts at once without
		// waiting for the hub sub menu.
		m_BombDra.InitStart();
		m_BombDra.SetDispReq();
	}
	
	public void ReqMagicStoneDisp() {
		m_MagicStoneReq = true;
	}
	
	public void ReqInfoUserDisp() {
		m_InfoUserReq = true;
	}
	
	//=============================================================
	// ヘッダースプライトのSEQ操作
	//=============================================================
	public void PrepareGetAnime( VillageDisp2DCommonHeader.eGetAnime anime ) {
		m_Header.PrepareGetAnime( anime );
	}
	
	public void PrepareGetAnime() {
		m_Header.PrepareGetAnime();
	}
	
	public void PlayGetAnime() {
		m_Header.PlayGetAnime();
	}
	
	public void PlayGetAnime( VillageDisp2DCommonHeader.eGetAnime anime ) {
		m_Header.PlayGetAnime( anime );
	}
	
	public void StopGetAnime() {
		m_Header.StopGetAnime();
	}
	
	public void StopGetAnime( VillageDisp2DCommonHeader.eGetAnime anime ) {
		m_Header.StopGetAnime( anime );
	}
	
	public bool IsPlayGetAnime() {
		return m_Header.IsPlayGetAnime();
	}
	
	public bool IsPlayGetAnime( VillageDisp2DCommonHeader.eGetAnime anime ) {
		return m_Header.IsPlayGetAnime( anime );
	}
	
	//=============================================================
	// DEBUG
	//=============================================================
	public void ContGuiMain() {
		if ( m_InfoUser != null ) {
			m_InfoUser.ContGuiMain();
		}
	}
	
	//=============================================================
	// 期間限定イベントメニューに関わる処理
	//=============================================================
	public void SetPeriodEventBanner( TextureChain texture ) {
		UnitLayout2 vulHome = m_ModeScreen.GetUnit( "UNIT_CONST", true );
		if ( vulHome != null ) {
			ImageView2 banner = vulHome.GetRefView( "IMG_EVENT_BANNER", true ) as ImageView2;
			if ( banner != null ) {
				if ( texture != null ) {
					banner.UVData.texture = texture;
					banner.SetTexture( banner.UVData, true );
					banner.SetDisp( true );
				} else {
					banner.SetDisp( false );
				}
			}
		}
	}
	
	public void UpdatePeriodEventDisp() {
		// Only records whether the event button is wanted and sets it shown or hidden. The
		// tutorial limit for it is applied in ContButtonLimit.
		if ( ComTutorial.ChkButLimit( ComTutorial.eButLimit.HOME_EVENT ) == ComTutorial.eLimitType.NONE ) {
			UnitLayout2 vulHome = m_ModeScreen.GetUnit( "UNIT_CONST", true );
			
			UnitLayout2.eDISP visible = UnitLayout2.eDISP.INVISIBLE;
			if ( ComUser.IsPeriodEventDuring ) {
				visible = UnitLayout2.eDISP.VISIBLE;
			}
			
			vulHome.SetButtonEventDisp( "CON_BTN_EVENT", visible );
			
			m_ButtonDisp[ (int)eButtonDisp.EVENT ] = ( visible == UnitLayout2.eDISP.VISIBLE );
		} else {
			m_ButtonDisp[ (int)eButtonDisp.EVENT ] = false;
		}
	}
	
	// 開発ログ履歴表示/非表示
	public void SetWindowOpen( ComRewardData[] list ) {
		// Both window calls pass through to the dev log, which is null after ContChangeScene.
		if ( m_DispDevLog != null ) {
			m_DispDevLog.SetWindowOpen( list );
		}
	}
	
	public void SetWindowClose() {
		if ( m_DispDevLog != null ) {
			m_DispDevLog.SetWindowClose();
		}
	}
}
