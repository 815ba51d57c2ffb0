/// <summary>
/// Drives two SNS popup windows drawn on a Disp2DScreen2. VillageSnsDisp2DMain loads its textures
/// over several frames, builds an info window with Facebook and Twitter buttons, check marks and a
/// close button, and plays a sprite animation around it. VillageSnsDisp2DSend builds a text-entry
/// alert with OK and close buttons as soon as InitStart is called. Each window is set up by
/// InitStart and then advanced by one ContMain call per frame. Callers open and close a window with
/// ShowWindow and read the last press through Button and IsClose, clearing it with ResetButton.
/// </summary>
public class VillageSnsDisp2DMain {
	// ユニット用定数
	private const string PATH_LAYOUT	= "Layout/layout/win_info/";
	private const string PATH_TEX		= "Layout/tex/";
	private const string TEX_NAME		= "win_info_pack";
	/// <summary>
	/// The UV list name carries the folder prefix while TEX_NAME does not, giving
	/// "Layout/tex/win_info_pack_uvlist".
	/// </summary>
	private const string TEX_UV_NAME	= PATH_TEX + TEX_NAME + "_uvlist";
	private const string FL_TEX_NAME	= "win_info_swf_pack";

	/// <summary>
	/// Unit keys shared by CreateUnit in InitFlashData and by the GetUnit lookups in SetViewDisp
	/// and SetParam.
	/// </summary>
	private const string UNIT_BASE	= "UNIT_BASE";
	private const string UNIT_COVER	= "UNIT_COVER";
	private const string UNIT_FLASH	= "UNIT_FLASH";

	// 2Dリソース読み込み
	private VillageTextureAssetLoader		m_TALoader;

	// 2D表示
	private nsComDisp2DScreen.Disp2DScreen2	m_Screen;

	// タッチ
	private Layout2TouchManager				m_TouchManager;

	// Flash
	private SwfView2			m_SwfView;
	/// <summary>
	/// Created in the constructor and attached to m_SwfView in InitFlashData; its IsPlaying result
	/// is what moves every -ING state forward in ContAnimeUpdate.
	/// </summary>
	private SpriteAnime			m_SpriteAnime;

	// マスク
	private Render2DManager.eLayer	m_Layer;

	// 制御系
	private eStep		m_Step;
	/// <summary>
	/// Requested step; ContMain copies it into m_Step at the start of the next call, so each step
	/// change takes effect one frame after it is requested.
	/// </summary>
	private eStep		m_StepReq;
	/// <summary>
	/// Combined with the fade state in the MAIN step before it reaches the screen.
	/// </summary>
	private bool		m_TouchCheck = true;
	private eState		m_State;

	// ボタンフラグ
	public enum eButton
	{
		NONE = 0,
		FACEBOOK,
		TWITTER,
		CLOSE,
		NUM,
	}

	// 状態
	private enum eState
	{
		/// <summary>
		/// END is fully closed. BEGINING and ENDING are the outer open and close animations and
		/// OPENING and CLOSING the inner ones. CLOSE sits between them with only the flash view
		/// shown.
		/// </summary>
		END = 0,
		ENDING,
		BEGIN,
		BEGINING,
		CLOSE,
		CLOSING,
		OPEN,
		OPENING,
	}

	// ステップ
	private enum eStep
	{
		NONE = 0,
		/// <summary>
		/// LOAD repeats until the textures are ready, INIT runs for a single frame, and MAIN runs
		/// on every frame after that.
		/// </summary>
		LOAD,
		INIT,
		MAIN,
	}

	private eButton		m_Button;

	//=====================================================================
	// メソッド
	//=====================================================================

	public bool IsClose
	{
		// True after InitStart and INIT, and again once an ENDING animation has finished.
		get{ return m_State == eState.END; }
	}

	public eButton Button
	{
		get{ return m_Button; }
		set{ m_Button = value; }
	}

	// データ確認用
	public bool IsLoaded
	{
		// Becomes true during the ContMain call that runs InitFlashData, because m_Step takes INIT
		// at the start of that call.
		get{ return m_Step > eStep.LOAD; }
	}

	/// <summary>
	/// シーン切替時の解放
	/// </summary>
	public void ContChangeScene()
	{
		// Full teardown that nulls the screen, loader and animation, so no other member may be
		// called afterwards.
		m_SpriteAnime.Delete();
		m_SpriteAnime = null;

		m_SwfView = null;

		// 表示削除
		m_Screen.Release();
		m_Screen = null;

		// データ削除
		m_TALoader.EndReference();
		m_TALoader.Unload();
		m_TALoader = null;

		// Also drops village data that nothing references any more, then unloads unused assets;
		// the forced collection is skipped on Android.
		DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false );

		ResourceManager.Instance.UnloadUnusedAssets();
		if( !AppEnv.ChkAndroid() )
			UnityTool.GC_Collect( GetType().FullName );
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VillageSnsDisp2DMain( Layout2TouchManager touchMgr, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM )
	{
		// The screen shares the caller's touch manager.
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

		m_SpriteAnime = new SpriteAnime();

		// Only queues the layout and flash textures here; the actual loading is polled in the LOAD
		// step of ContMain.
		m_TALoader = new VillageTextureAssetLoader(ToString());
		m_TALoader.AddLoadLayoutTexture(TEX_NAME);
		m_TALoader.AddLoadFlashTexture(FL_TEX_NAME);

		m_TouchManager = touchMgr;
		m_Layer = layer;
	}

	private Render2DManager.eLayer GetLayer(int level)
	{
		// Offsets the base layer by level, so level 0 is m_Layer itself and level 1 is the next
		// layer value.
		return m_Layer+1*level;
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart()
	{
		// Touch input stays off until the INIT step turns it back on.
		m_StepReq = eStep.LOAD;
		m_State = eState.END;
		m_TouchCheck = false;
	}

	/// <summary>
	/// FlashデータをUI化する
	/// </summary>
	private void InitFlashData()
	{
		// LayoutData
		nsComDisp2DScreen.UnitLayoutPath pathBase = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_base2_layout",
			new nsComDisp2DScreen.TexUVPath(TEX_NAME,TEX_UV_NAME) );
		nsComDisp2DScreen.UnitLayoutPath pathCover = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_cover_layout",
			new nsComDisp2DScreen.TexUVPath(TEX_NAME,TEX_UV_NAME) );
		nsComDisp2DScreen.UnitLayoutPath pathMain = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_info_layout",
			new nsComDisp2DScreen.TexUVPath(TEX_NAME,TEX_UV_NAME) );

		// Shared priority for all three units; the flash unit goes on level 0 and the base and
		// cover units on level 1.
		uint addPriority = 5;
		Render2DManager.eLayer layerFg = GetLayer(0);
		Render2DManager.eLayer layerBg = GetLayer(1);

		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		// 背景ユニット
		{
			nsComDisp2DScreen.UnitLayout2 unit = m_Screen.CreateUnit(UNIT_BASE,  new nsComDisp2DScreen.UnitLayoutResource(pathBase), addPriority, layerBg );
			// Hidden until the OPENING animation finishes and SetViewDisp(true) runs.
			unit.SetRootDisp(false);
			unit.SetTouchCheck(true);

			// テキストコントロール設定
			unit.AddTextCtrl("TXT_EXTRA"		, new string[]{"tx_win_info_gougai"							}, string.Empty);
			unit.AddTextCtrl("TXT_EXTRA_ITEM"	, new string[]{"tx_win_info_gougai_item"					}, string.Empty);

			// イメージ参照設定
			unit.AddRefView("IMG_CHK_FB"	,new string[]{"parts_win_info_check_fb"},	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.AddRefView("IMG_CHK_TW"	,new string[]{"parts_win_info_check_tw"},	nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

			// ボタン登録
			RegUnitButton( unit, "BTN_FB", new string[]{"btn_win_info_sns_fb","btn"}, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL, eButton.FACEBOOK, true);
			RegUnitButton( unit, "BTN_TW", new string[]{"btn_win_info_sns_tw","btn"}, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL, eButton.TWITTER,  true);
		}

		// 上部ステータスユニット
		{
			nsComDisp2DScreen.UnitLayout2 unit = m_Screen.CreateUnit(UNIT_COVER,  new nsComDisp2DScreen.UnitLayoutResource(pathCover), addPriority, layerBg );
			// Hidden along with the base unit until the window is fully open.
			unit.SetRootDisp(false);
			unit.SetTouchCheck(true);

			// 参照イメージ調整
			unit.AddImageCtrl("IMG_TOP", new string[]{"parts_win_info_cap"}, new string[]{"parts_win_info_cap2"}, 0 );
			// Hides the back and move buttons that this cover layout contains.
			unit.SetViewDisp(new string[]{"btn_win_info_back"},		false);
			unit.SetViewDisp(new string[]{"btn_win_info_back_b"},	false);
			unit.SetViewDisp(new string[]{"btn_win_info_move"},		false);
			unit.SetViewDisp(new string[]{"btn_win_info_move_b"},	false);
			unit.SetViewDisp(new string[]{"btn_win_info_move2"},	false);
			unit.SetViewDisp(new string[]{"btn_win_info_move2_b"},	false);

			// 閉じるボタン追加
			ComCommBtnCloseUnitLayout2 closeman = new ComCommBtnCloseUnitLayout2(m_Screen);
			nsComDisp2DScreen.UnitLayout2 closeUnit = closeman.CreateUnit( "BTN_CLOSE", 3, layerBg, true, m_TouchManager, OnButton );
			// 作成したボタンUNITのトップにクローズボタンの情報を登録しておくことで
			// 外部から参照できるようにしておく.
			unit.AddRefView( "BTN_CLOSE_ATTACH", new string[]{"common_hd_bt_close_s"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE );
			closeman.AddToUnit(UNIT_COVER, "BTN_CLOSE_ATTACH" );

			ButtonView2 bcv = closeUnit.GetButtonEvent( "comm_btn_close" ).ButtonView;
			bcv.BackFg = true;
		}

		// フラッシュユニット
		{
			// The root is visible, but the flash view inside it stays hidden until ShowWindow
			// runs.
			nsComDisp2DScreen.UnitLayout2 unit = m_Screen.CreateUnit(UNIT_FLASH,  new nsComDisp2DScreen.UnitLayoutResource(pathMain), addPriority, layerFg );
			unit.SetRootDisp(true);
			unit.SetTouchCheck(true);

			// ShowWindow returns early while this is null, so no animation can start before
			// InitFlashData has run.
			m_SwfView    = unit.GetViewBase(new string[]{"win_info_roll"}	,true) as SwfView2;

			// 可変Flashデータ追加
			m_SpriteAnime.SetAnime(0,nsWIN_INFO.win_info_anm_data.AnmList,436);

			m_SpriteAnime.UseAnimeMatrix = true;
			m_SpriteAnime.ReplaceImage(1714,1715);

			// 可変Flashセット
			m_SwfView.Sprite = m_SpriteAnime;

			// Hidden until ShowWindow plays the first label pair.
			m_SwfView.SetDisp(false);
		}
	}

	/// <summary>
	/// Wraps AddButtonEvent so that the button fires on touch-up with the eButton value as its id,
	/// and disp chooses whether it starts visible or invisible.
	/// </summary>
	private void RegUnitButton( nsComDisp2DScreen.UnitLayout2 unit, string label, string[] ids, 
								nsComDisp2DScreen.UnitLayout2Define.ePresetSE se,
								eButton btn, bool disp )
	{
		unit.AddButtonEvent( label, (int)btn, ids, ViewBase2.eTouchState.TOUCH_UP, OnButton,
								disp ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE, se, false, true );
	}

	/// <summary>
	/// 解放セット
	/// </summary>
	public void SetFinish()
	{
		// Releases the animation, screen contents and textures but keeps the objects; unlike
		// ContChangeScene, the forced collection here also runs on Android.
		m_SpriteAnime.Delete();
		m_SwfView = null;

		// 表示削除
		m_Screen.Clear();

		// データ削除
		m_TALoader.EndReference();
		m_TALoader.Unload();

		ResourceManager.Instance.UnloadUnusedAssets();
		UnityTool.GC_Collect( GetType().FullName );
	}

	/// <summary>
	/// 状態変更
	/// </summary>
	public void ContMain()
	{
		// Applies the step requested on the previous call before acting on it.
		if( m_Step != m_StepReq )
			m_Step = m_StepReq;

		// ロード
		if( m_Step == eStep.LOAD )
		{
			// Polled each frame until the queued textures are loaded and referenced.
			if( m_TALoader.LoadAndReference() )
			{
				m_StepReq = eStep.INIT;
			}
		}
		// 初期化
		else if( m_Step == eStep.INIT )
		{
			// The units are built once, the state returns to END, and touch is re-enabled before
			// the loop starts.
			InitFlashData();
			m_State = eState.END;
			m_TouchCheck = true;
			m_StepReq = eStep.MAIN;
		}
		// ループ
		else if( m_Step == eStep.MAIN )
		{
			// Touch is accepted only when it is enabled and Fader.ChkFadeIn() is true, so presses
			// are ignored while a fade is running.
			m_Screen.SetTouchCheck( m_TouchCheck && Fader.ChkFadeIn() );
			// Animation states advance before the screen update, so any visibility changes they
			// make are drawn in the same frame.
			ContAnimeUpdate();

			m_Screen.Update(AppEnv.GetFrameSec(),false,false);
			m_Screen.Draw(false);
		}
	}

	/// <summary>
	/// アニメ更新
	/// </summary>
	private void ContAnimeUpdate()
	{
		// Each -ING state waits for the sprite animation to stop. BEGINING and CLOSING then chain
		// into the second phase by calling ShowWindow from CLOSE.
		if( m_State == eState.BEGINING )
		{
			if( !m_SpriteAnime.IsPlaying() )
			{
				m_State = eState.CLOSE;
				// With the state now CLOSE, ShowWindow(true) plays labels 2 and 3 and moves on to
				// OPENING.
				ShowWindow( true );
			}
		}
		else if( m_State == eState.OPENING )
		{
			if( !m_SpriteAnime.IsPlaying() )
			{
				m_State = eState.OPEN;
				// The base and cover units appear only after both opening phases have finished.
				SetViewDisp(true);
			}
		}
		else if( m_State == eState.CLOSING )
		{
			if( !m_SpriteAnime.IsPlaying() )
			{
				m_State = eState.CLOSE;
				// With the state now CLOSE, ShowWindow(false) plays labels 10 and 11 and moves on
				// to ENDING.
				ShowWindow( false );
			}
		}
		else if( m_State == eState.ENDING )
		{
			if( !m_SpriteAnime.IsPlaying() )
			{
				m_State = eState.END;
			}
		}
		else if( m_State == eState.OPEN )
		{
		}
	}

	/// <summary>
	/// 表示切替
	/// </summary>
	private void SetViewDisp( bool disp )
	{
		// Toggles the root display of the base and cover units together, and skips any unit that
		// is not found.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE);
		if( unit != null ) {
			unit.SetRootDisp(disp);
		}
		unit = m_Screen.GetUnit(UNIT_COVER);
		if( unit != null ) {
			unit.SetRootDisp(disp);
		}
	}

	/// <summary>
	/// 表示状態セット
	/// </summary>
	public void SetDisp( bool disp )
	{
		m_Screen.SetDisp(disp);
	}

	/// <summary>
	/// タッチ状態セット
	/// </summary>
	public void SetTouchCheck( bool enable )
	{
		// The value is stored here and only reaches the screen in the next MAIN step, where it is
		// combined with the fade check.
		m_TouchCheck = enable;
	}

	/// <summary>
	/// ボタン
	/// </summary>
	public void OnButton( Layout2TouchInfo info )
	{
		// info.No is the id given when the button was registered.
		eButton btn = (eButton)info.No;

		switch( btn )
		{
			case eButton.TWITTER:
				break;
			case eButton.FACEBOOK:
				break;
			case eButton.CLOSE:
				ShowWindow( false );
				break;
		}
		// Every press is recorded, including Facebook and Twitter, and the value stays until
		// ResetButton or the next press.
		m_Button = btn;
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	public void ShowWindow( bool open )
	{
		// Only four transitions start an animation: open from END or CLOSE, and close from OPEN or
		// CLOSE. A request in any other state, for example while an animation is playing, is
		// ignored.
		if( m_SwfView == null )
			return;

		if( open )
		{
			if( m_State == eState.END )
			{
				// LABEL DEFINE 8:open1B_st0, 9:open2B_st0
				short labelN = 8;
				short labelNE = 9;
				m_SpriteAnime.PlayOnceByLabel(labelN,labelNE);
				m_SwfView.SetDisp(true);

				ComSound.PlaySe( ComSound.eSeList.WINDOW_OPEN );
				m_State = eState.BEGINING;
			}
			else if( m_State == eState.CLOSE )
			{
				// LABEL DEFINE 2:opN0, 3:opNE
				short labelN = 2;
				short labelNE = 3;
				m_SpriteAnime.PlayOnceByLabel(labelN,labelNE);
				m_SwfView.SetDisp(true);

				ComSound.PlaySe( ComSound.eSeList.WINDOW_ON );
				m_State = eState.OPENING;
			}
		}
		else
		{
			if( m_State == eState.OPEN )
			{
				// LABEL DEFINE 4:cls1_st0, 5:cls1_ed
				short labelN = 4;
				short labelNE = 5;
				m_SpriteAnime.PlayOnceByLabel(labelN,labelNE);
				m_SwfView.SetDisp(true);

				// The base and cover units are hidden as soon as the closing animation starts, not
				// when it ends.
				SetViewDisp( false );

				ComSound.PlaySe( ComSound.eSeList.WINDOW_OFF );
				m_State = eState.CLOSING;
			}
			else if( m_State == eState.CLOSE )
			{
				// LABEL DEFINE 10:closeN_st0, 11:closeN_ed
				short labelN = 10;
				short labelNE = 11;
				m_SpriteAnime.PlayOnceByLabel(labelN,labelNE);
				m_SwfView.SetDisp(true);

				ComSound.PlaySe( ComSound.eSeList.WINDOW_CLOSE );
				m_State = eState.ENDING;
			}
		}
	}

	/// <summary>
	/// 表示データセット
	/// </summary>
	public void SetParam( string text, string item_name,
		bool fb_enable, bool tw_enable, bool fb_finish, bool tw_finish )
	{
		// Does nothing before INIT has created the unit.
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE, false);
		if( unit != null )
		{
			unit.SetTextCtrlTextData("TXT_EXTRA",text);
			unit.SetTextCtrlTextData("TXT_EXTRA_ITEM",item_name);

			// A check mark needs both flags; for example, fb_enable true with fb_finish false
			// leaves it hidden.
			unit.SetRefViewDisp("IMG_CHK_FB",(fb_enable && fb_finish) ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
			unit.SetRefViewDisp("IMG_CHK_TW",(tw_enable && tw_finish) ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);

			// Button visibility depends only on the enable flags.
			unit.SetButtonEventDisp("BTN_FB",fb_enable ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
			unit.SetButtonEventDisp("BTN_TW",tw_enable ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE );
		}
	}

	/// <summary>
	/// 状態フラグのリセット
	/// </summary>
	public void ResetButton()
	{
		m_Button = eButton.NONE;
	}
}

/// <summary>
/// Alert window with a free-text field; it opens and closes by playing layout animations on
/// ANIM_BASE instead of a sprite animation.
/// </summary>
public class VillageSnsDisp2DSend {
	// ユニット用定数
	private const string PATH_LAYOUT	= "Layout/layout/win_alart/";
	private const string PATH_TEX		= "Layout/tex/";
	/// <summary>
	/// Unlike the Main window, TEX_NAME carries the folder here, so the UV list is
	/// "Layout/tex/win_alart_pack_uvlist".
	/// </summary>
	private const string TEX_NAME		= PATH_TEX + "win_alart_pack";
	private const string TEX_UV_NAME	= TEX_NAME + "_uvlist";

	private const string UNIT_BASE	= "UNIT_BASE";
	/// <summary>
	/// ANIM_BASE is the unit whose animation IsPlayAnime polls, and ANIM_OPEN and ANIM_CLOSE are
	/// passed to SetAnime as its sources.
	/// </summary>
	private const string ANIM_BASE	= "ANIM_BASE";
	private const string ANIM_OPEN	= "ANIM_OPEN";	
	private const string ANIM_CLOSE	= "ANIM_CLOSE";

	/// <summary>
	/// Assigned to the edit view's TextLength.
	/// </summary>
	public const int EDIT_TEXT_SIZE = 100;

	// 2D表示
	private nsComDisp2DScreen.Disp2DScreen2	m_Screen;

	// タッチ
	private Layout2TouchManager				m_TouchManager;

	// マスク
	private Render2DManager.eLayer	m_Layer;

	// エディタービュー
	private EditTextView2	m_EditTextView;

	// 制御系
	private bool		m_TouchCheck = true;
	private eState		m_State;

	// ボタンフラグ
	public enum eButton
	{
		NONE = 0,
		OK,
		CLOSE,
		NUM,
	}

	// SetButtonType の種類(IMG_OK の画像番号)
	public enum eButtonType
	{
		/// <summary>
		/// Passed as an int to SetButtonType to pick the IMG_OK image.
		/// </summary>
		ONE = 0,
		TWO,
	}

	// 状態
	private enum eState
	{
		/// <summary>
		/// CLOSE is 0, so IsClose is already true right after construction.
		/// </summary>
		CLOSE = 0,
		CLOSING,
		OPEN,
		OPENING,
	}

	private eButton		m_Button;

	//=====================================================================
	// メソッド
	//=====================================================================

	public bool IsClose
	{
		get{ return m_State == eState.CLOSE; }
	}

	public eButton Button
	{
		get{ return m_Button; }
		set{ m_Button = value; }
	}

	/// <summary>
	/// シーン切替時の解放
	/// </summary>
	public void ContChangeScene()
	{
		// 表示削除
		m_Screen.Release();
		// Only the screen is released, because this window loads no textures of its own.
		m_Screen = null;

		if( !AppEnv.ChkAndroid() )
			UnityTool.GC_Collect( GetType().FullName );
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public VillageSnsDisp2DSend( Layout2TouchManager touchMgr, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM )
	{
		// Units are not built here; InitStart builds them.
		m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

		m_TouchManager = touchMgr;
		m_Layer = layer;
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart()
	{
		// 初期化開始
		InitFlashData();
		m_TouchCheck = true;
		m_State = eState.CLOSE;
	}

	/// <summary>
	/// FlashデータをUI化する
	/// </summary>
	private void InitFlashData()
	{
		// LayoutData
		nsComDisp2DScreen.UnitLayoutPath pathMain = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_alart_sns_send_layout",
			new nsComDisp2DScreen.TexUVPath(TEX_NAME,TEX_UV_NAME) );
		nsComDisp2DScreen.UnitLayoutPath pathAstOff = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_alart_st_off_layout",
			new nsComDisp2DScreen.TexUVPath(TEX_NAME,TEX_UV_NAME) );
		nsComDisp2DScreen.UnitLayoutPath pathAstOn = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_alart_st_on_layout",
			null );
		nsComDisp2DScreen.UnitLayoutPath pathBstOff = new nsComDisp2DScreen.UnitLayoutPath(
			PATH_LAYOUT + "win_alart_st_off_layout",
			null );

		uint addPriority = 5;
		m_Screen.SetDisp(true);
		m_Screen.SetTouchCheck(true);

		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.CreateUnit(UNIT_BASE,  new nsComDisp2DScreen.UnitLayoutResource(pathMain), addPriority, m_Layer );
		unit.SetRootDisp(false);
		unit.SetTouchCheck(true);

		// テキストコントロール設定
		unit.AddTextCtrl("TXT_TITLE", new string[]{"parts_win_hd",		"tx_win_hd"						}, string.Empty);
		unit.AddTextCtrl("TXT_FIXED", new string[]{"set_message_sns_send","tx_mes_view_fixed"			}, string.Empty);
		unit.AddTextCtrl("TXT_GUIDE", new string[]{"set_message_sns_send","tx_message_guide"			}, string.Empty);

		// 参照イメージ設定
		unit.AddRefView( "VIEW_FIXED_FILTER", new string[]{"set_message_sns_send","parts_win_alart_filter"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE );

		// キーボード表示用テキストビュー取得
		m_EditTextView = unit.GetViewBase(new string[]{"set_message_sns_send","tx_mes_input"},false) as EditTextView2;
		// Starts empty and capped at EDIT_TEXT_SIZE. It is drawn in GUI mode, which is why
		// ContGuiMain draws it separately.
		m_EditTextView.TextData = string.Empty;
		m_EditTextView.TextLength = EDIT_TEXT_SIZE;
		m_EditTextView.DrawMode = ViewBase2.eDrawMode.GUI;
		m_EditTextView.SetDisp(true);

		// 登録ボタンファイル登録
		unit.AddButtonEvent( "BTN_OK", (int)eButton.OK, new string[]{"btn_ok","btn_s04"},
							ViewBase2.eTouchState.TOUCH_UP, OnButton,
							nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL, false, true );

		string[] imgBtn = {"btn_tx_win_alart_tw","btn_tx_win_alart_fb"};

		// 参照イメージ調整
		unit.AddImageCtrl("IMG_OK", new string[]{"btn_ok","btn_tx_win_alart_ok"}, imgBtn, 0 );


		// 閉じるボタン追加
		ComCommBtnCloseUnitLayout2 closeman = new ComCommBtnCloseUnitLayout2(m_Screen);
		// The close button is a separate unit at priority 2, and its presses go to OnButton.
		nsComDisp2DScreen.UnitLayout2 closeUnit = closeman.CreateUnit( "BTN_CLOSE", 2, m_Layer, true, m_TouchManager, OnButton );
		// 作成したボタンUNITのトップにクローズボタンの情報を登録しておくことで
		// 外部から参照できるようにしておく.
		unit.AddRefView( "BTN_CLOSE_ATTACH", new string[]{"common_hd_bt_close_s"}, nsComDisp2DScreen.UnitLayout2.eDISP.NONE );
		closeman.AddToUnit(UNIT_BASE, "BTN_CLOSE_ATTACH" );

		ButtonView2 bcv = closeUnit.GetButtonEvent( "comm_btn_close" ).ButtonView;
		bcv.BackFg = true;

		{
			// Its root is visible and it hosts UNIT_BASE through the AddUnit call below.
			unit = m_Screen.CreateUnit(ANIM_BASE,  new nsComDisp2DScreen.UnitLayoutResource(pathAstOff), addPriority, m_Layer );
			unit.SetRootDisp(true);
			unit.SetTouchCheck(true); 
		}
		{
			// These two units are referenced only as animation sources in ShowWindow, and they sit
			// on BOTTOM whatever m_Layer is.
			m_Screen.CreateUnit(ANIM_CLOSE,  new nsComDisp2DScreen.UnitLayoutResource(pathBstOff), addPriority, Render2DManager.eLayer.BOTTOM );
		}
		{
			m_Screen.CreateUnit(ANIM_OPEN,  new nsComDisp2DScreen.UnitLayoutResource(pathAstOn), addPriority, Render2DManager.eLayer.BOTTOM );
		}

		// ヘッダ、フッタユニットの登録
		m_Screen.AddUnit( ANIM_BASE, new string[]{"win_alart"}, m_Screen.GetUnit(UNIT_BASE), true );
	}

	/// <summary>
	/// 解放セット
	/// </summary>
	public void SetFinish()
	{
		// Once this is null, ContMain, ContGuiMain and GetEditText all skip the text field.
		m_EditTextView = null;

		// 表示削除
		m_Screen.Clear();

		UnityTool.GC_Collect( GetType().FullName );
	}

	/// <summary>
	/// 状態変更
	/// </summary>
	public void ContMain()
	{
		// The animation states update first, so the touch flag they set is applied on this same
		// frame.
		ContAnimeUpdate();

		m_Screen.SetTouchCheck( m_TouchCheck );

		// 名前・メッセージチェック
		if( m_EditTextView != null )
		{
			string text = m_EditTextView.TextData;
			// The text is re-checked every frame, so typed input is filtered for NG words and then
			// passed through ChkSurrogate with an empty second argument before being written back.
			ComNgWord.ChkNgWord( ref text, ComNgWord.eSearchType.CHECK_NAME );
			m_EditTextView.TextData = ComNgWord.ChkSurrogate(text, string.Empty);
		}

		m_Screen.Update(AppEnv.GetFrameSec(),false,false);
		m_Screen.Draw(false);
	}

	/// <summary>
	/// アニメ更新
	/// </summary>
	private void ContAnimeUpdate()
	{
		// Touch is disabled for the whole animation and restored when ANIM_BASE stops playing.
		if( m_State == eState.OPENING )
		{
			m_TouchCheck = false;
			if( !m_Screen.IsPlayAnime(ANIM_BASE) )
			{
				m_State = eState.OPEN;
				m_TouchCheck = true;
			}
		}
		else if( m_State == eState.CLOSING )
		{
			m_TouchCheck = false;
			if( !m_Screen.IsPlayAnime(ANIM_BASE) )
			{
				m_State = eState.CLOSE;
				m_TouchCheck = true;
			}
		}
	}

	/// <summary>
	/// UIGUI描画
	/// </summary>
	public void ContGuiMain()
	{
		// Uses UnityEngine.GUI, so it must run in an OnGUI pass; the GUI color is set to black
		// before the text field is drawn.
		if( m_EditTextView != null )
		{
			UnityEngine.GUI.color = UnityEngine.Color.black;
			m_EditTextView.GUIDraw(false);
		}
	}

	/// <summary>
	/// ボタン
	/// </summary>
	public void OnButton( Layout2TouchInfo info )
	{
		eButton btn = (eButton)info.No;

		switch( btn )
		{
			case eButton.OK:
				// OK and CLOSE both close the window; m_Button keeps which one it was.
				ShowWindow( false );
				break;
			case eButton.CLOSE:
				ShowWindow( false );
				break;
		}
		m_Button = btn;
	}

	/// <summary>
	/// アニメーション開始
	/// </summary>
	public void ShowWindow( bool open )
	{
		// Open is ignored while opening or open, and close is ignored while closing or closed.
		// Only opening turns the screen display on.
		if( open )
		{
			if( m_State != eState.OPENING && m_State != eState.OPEN )
			{
				m_State = eState.OPENING;
				m_Screen.SetAnime(ANIM_BASE, ANIM_OPEN, 0.15f);
				m_Screen.SetDisp(true);
				ComSound.SetWindowOpen();
			}
		}
		else if( m_State != eState.CLOSING && m_State != eState.CLOSE )
		{
			m_State = eState.CLOSING;
			m_Screen.SetAnime(ANIM_BASE, ANIM_CLOSE, 0.15f);
			ComSound.SetWindowClose();
		}
	}

	/// <summary>
	/// 表示データセット
	/// </summary>
	/// <param name="title"></param>
	/// <param name="input"></param>
	/// <param name="fix"></param>
	/// <param name="guide"></param>
	public void SetText( string title, string input, string fix, string guide )
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE, false);
		if( unit != null )
		{
			unit.SetTextCtrlTextData("TXT_TITLE",	title);
			unit.SetTextCtrlTextData("TXT_FIXED",	fix);
			unit.SetTextCtrlTextData("TXT_GUIDE",	guide);
		}

		// Overwrites whatever the user has typed.
		if( m_EditTextView != null )
			m_EditTextView.TextData = input;
	}

	public void SetButtonType( int type )
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE, false);
		if( unit != null )
		{
			// type indexes the IMG_OK image set, matching eButtonType.
			unit.SetImageCtrlNo("IMG_OK", type);
		}
	}

	public void SetFixedFilterVisible( bool on )
	{
		nsComDisp2DScreen.UnitLayout2 unit = m_Screen.GetUnit(UNIT_BASE, false);
		if( unit != null )
		{
			unit.SetRefViewDisp("VIEW_FIXED_FILTER",(on) ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		}
	}

	/// <summary>
	/// 入力データ取得
	/// </summary>
	public string GetEditText()
	{
		if( m_EditTextView != null )
		{
			return m_EditTextView.TextData;
		}
		// Returns an empty string after SetFinish or if the view was not found.
		return string.Empty;
	}
}
