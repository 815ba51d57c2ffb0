/*
 * Shows the pop-up button menu for the selected village map tile. It builds the button layout,
 * lays out the chosen buttons, and animates the panel open and closed. Each frame it also fills in
 * the building info text and hands the picked input back to its caller. Initialize builds the
 * layout once, and InitStart must follow it before each showing; from then on ContMain runs every
 * frame. Pressing STATUS opens a facility info window over the menu, and the menu stays open. Any
 * other button first plays the close animation; ContMain then returns that input once and calls
 * SetFinish. ContChangeScene releases the screen and must be the last call made on the object.
 */
using System;
using UnityEngine;
using nsComDisp2DScreen;

/// <summary>
/// Owns one Disp2DScreen2 holding three units: the button layout under UNIT_BASE and two animation
/// layouts under ANIM_OPEN and ANIM_CLOSE. Those two names are passed to SetAnime together with
/// UNIT_BASE.
/// </summary>
public class VillageDisp2DMapMenu {

	// ================== 定数 ================== //

	const float		OPEN_ANIME_SEC = 0.1f;			// オープンアニメーション時間(s)
	const int		BUTTON_MAX = 9;					// ボタン最大数
	const int		BUTTON_DISP_MAX = 5;			// ボタン表示デフォルト数
	/// <summary>
	/// Full length in seconds of one open or close animation. m_AnimTime measures progress against
	/// it, so Open and Close can shorten it when they reverse an animation that is still playing.
	/// </summary>
	const float		ANIM_TIME = 0.15f;				// アニメ再生時間

	/// <summary>
	/// Key of the button layout unit created in InitFlashData. Every GetUnit, SetAnime and
	/// IsPlayAnime call in this class uses this key.
	/// </summary>
	const string	UNIT_BASE			= "-1";						// ベースユニット

	/// <summary>
	/// Also used as the unit name of the animation layout created at the end of InitFlashData.
	/// </summary>
	const string	ANIM_OPEN			= "ANIM_OPEN";				// アニメ名
	const string	ANIM_CLOSE			= "ANIM_CLOSE";				// アニメ名

	/// <summary>
	/// Text control for the single-line building text. SetInfoViewDisp shows it only for the
	/// max-level case.
	/// </summary>
	const string	LABEL_TXT_CONST_INFO1	= "l_txt_const_info1";	// ラベル名

	enum eViewText
	{
		INFO = 0,

		NUM,
	}

	// レイアウト
	enum eLayoutType
	{
		MAIN = 0,		// メインレイアウト
		CLOSE,			// 閉じた状態のレイアウト
		OPEN,			// 開いた状態のレイアウト

		NUM,			// 種類数
	}

	// オープン状態
	enum eOpenState
	{
		/// <summary>
		/// Starts as NONE, and SetFinish sets NONE again. Open moves the state to OPENING and Close
		/// moves it to CLOSING. ContButtonDispMain turns OPENING into OPEN, and CLOSING into CLOSE,
		/// once the base unit's animation stops.
		/// </summary>
		NONE = 0,		// なし
		OPEN,			// 開いている状態
		OPENING,		// 開いている最中
		CLOSE,			// 閉じている状態
		CLOSING,			// 閉じている途中
	}

	// ステータスウィンドウフェイズ
	enum eStatusWindowStep
	{
		/// <summary>
		/// ContMain sets DISP_START right after SetStatusData builds the info window. ContInfoMain
		/// moves it to DISP_NOW while a window is up, and back to NONE once none is, disposing the
		/// info window at that point.
		/// </summary>
		NONE,
		DISP_START,		// 処理開始
		DISP_NOW,		// 処理中

		NUM,
	}

	// 建物情報タイプ
	enum eChipInfoType
	{
		/// <summary>
		/// Picks the panel SetInfoViewDisp shows. FACI_MAXLV shows the one-line text and small box,
		/// DEV_NORMAL the large development panel, and DEV_SCALE the simple one. FACI_NORMAL hides
		/// them all, and the caller then turns on one level-up panel itself.
		/// </summary>
		FACI_NORMAL = 0,
		FACI_MAXLV,
		DEV_NORMAL,
		DEV_SCALE,

		NUM,
	}

	// ================== メンバ変数 ================== //

	VillageOtherMain	m_OtherMain;					// 村親クラス
	/// <summary>
	/// Created in the constructor and released and set to null in ContChangeScene. After that, any
	/// method that reaches the screen cannot run.
	/// </summary>
	Disp2DScreen2		m_Screen;						// 2Dスクリーンクラス
	/// <summary>
	/// A new instance is made by SetStatusData each time STATUS is handled. ContInfoMain finishes
	/// it and sets it to null once its window has closed.
	/// </summary>
	VillageBuildDispFaciInfo	m_FaciInfo;				// 建物情報管理クラス

	eOpenState	m_OpenState;							// オープン状態
	/// <summary>
	/// Set by InitParam when it is called while the menu is open. After the close animation ends,
	/// ContButtonDispMain calls InitParam again, which rebuilds the buttons and reopens the panel.
	/// </summary>
	bool		m_ChangeReq;							// 再構築要求
	/// <summary>
	/// Set by EndReq. When the close animation ends, ContButtonDispMain moves m_InputTypeReq into
	/// m_InputType so that ContMain returns it.
	/// </summary>
	bool		m_EndReq;								// 終了要求
	/// <summary>
	/// First visible slot in the chosen slot group. Button j of m_ButtonList sits in slot
	/// m_BeginIndex + j.
	/// </summary>
	int			m_BeginIndex = -1;						// 現在表示リストの先頭要素
	/// <summary>
	/// Passed to SetTouchCheck on every frame the menu is drawn. Open, Close and EndReq set it
	/// false, and it is set again when opening ends or the info window closes.
	/// </summary>
	bool		m_TouchEnable = true;					// タッチ可能フラグ
											
	/// <summary>
	/// Filled in InitFlashData in the same order as m_HitExceptViewNames. ContMain passes it to
	/// IsHitLayoutImage as the views to leave out of the menu hit test.
	/// </summary>
	ViewBase2[]	m_HitExceptViews;						// 非当たり判定対象ビー
	/// <summary>
	/// Image list given to every button image control. InitParam picks an entry by casting the
	/// button's eInputType to int, so entry n belongs to input value n; entry 0 is empty.
	/// </summary>
	string[]	m_BtnImgName = new string[] 			// ボタン画像名
	{
		string.Empty,
		"btn_tx_hub_ville_info",						// 情報
		"btn_tx_hub_ville_pion",						// 冒険者
		"btn_tx_hub_ville_lv_up",						// レベルアップ
		"btn_tx_hub_ville_cancel",						// 解体
		"btn_tx_hub_ville_in",							// 入る
		"btn_tx_hub_ville_in",							// 入る
		"btn_tx_hub_ville_in",							// 入る
		"btn_tx_hub_ville_note",						// 入店名簿
		"btn_tx_hub_ville_move",						// 移動
		"btn_tx_hub_ville_mukuro_move",					// 移動
		"btn_tx_hub_ville_time",						// タイム短縮
		"btn_tx_hub_ville_town",						// 町へ戻る
		"btn_tx_hub_ville_wep_up",						// 強化
		"btn_tx_hub_ville_gacha",						// 召喚
		"btn_tx_hub_ville_del",							// 削除
		"btn_tx_hub_ville_decide",						// 確定
	};

	/// <summary>
	/// Grows by the frame time while opening and is set to ANIM_TIME when opening ends. Shrinks
	/// while closing and is set to 0 when closing ends. Open and Close read it to reverse an
	/// animation from its current point.
	/// </summary>
	float		m_AnimTime = 0.0f;						// 再生中のアニメ時間
	/// <summary>
	/// Looping notice-mark animation. It is drawn through m_SwfView, which InitFlashData looks up
	/// inside even slot 03.
	/// </summary>
	SpriteAnime	m_SpriteAnime;							// スプライトアニメー
	SwfView2	m_SwfView;								// SwfView

	/// <summary>
	/// Supplied by InitStart, in display order. Each visible button's event number is an index into
	/// this array.
	/// </summary>
	VillageOtherMain.eInputType[]		m_ButtonList;			// ボタンを管理するリスト
	/// <summary>
	/// Parallel to m_ButtonList. InitStart resets every entry to NONE, and SetButtonUseFg writes
	/// it.
	/// </summary>
	VillageOtherMain.eButtonForbidType[]	m_ButtonForbidType;	// ボタン使用禁止タイプを管理するリスト
	/// <summary>
	/// Parallel to m_ButtonList and all false after InitStart allocates it. A false entry puts that
	/// button's event in the GLAYOUT display state. SetButtonUseFg sets entries, and tutorial
	/// limits clear them in ContButtonDispMain.
	/// </summary>
	bool[]	m_ButtonEnableList;								// ボタン有効フラグリスト

	/// <summary>
	/// Input chosen for this frame. The callback sets STATUS here at once; other inputs arrive only
	/// after the close animation. ContMain reads it and clears it to NONE.
	/// </summary>
	VillageOtherMain.eInputType m_InputType;				// 入力タイプ
	/// <summary>
	/// Input held while the close animation plays. NONE means nothing is selected, which is what
	/// IsSelect reports.
	/// </summary>
	VillageOtherMain.eInputType	m_InputTypeReq;				// 入力タイプ（要求）

	eBuildType	m_BuildType;							// 現在の対象の建物タイプ
	eBuildKind	m_BuildKind;							// 現在の対象の建物種別
	eStatusWindowStep	m_StatusWindowStep;				// ステータスウィンドウフェイズ

	/// <summary>
	/// Stays NUM until InitStart supplies the tile's development stage.
	/// </summary>
	eDevStat	m_DevStat = eDevStat.NUM;				// 開発の段階
	/// <summary>
	/// Set by InitStart when the button list contains DEVELOP. It sends the info text in
	/// ContButtonDispMain and the unknown flag in SetStatusData down their development branches.
	/// </summary>
	bool		m_DevelopButtonFg;						// ウォーリスト画面での開発ボタンなのかフラグ
	/// <summary>
	/// True only when the stage is UNREASON, a FAC_SEARCH_DEVELOP facility is placed, and
	/// CheckAdjacentArea finds a tile within that facility's range.
	/// </summary>
	bool		m_DevelopDetailFg;						// 開発の詳細表示用フラグ
	/// <summary>
	/// InitStart resets it to 0. On the first ContMain frame after that, any input and status step
	/// left from earlier are cleared before anything is returned.
	/// </summary>
	int			m_CntDisp;								// 描画カウンタ
	/// <summary>
	/// SetStatusData looks up the owned facility with this ID while the map is in construction
	/// mode.
	/// </summary>
	long		m_FaciId = -1;							// リスト画面で指定された建設物ID

	int			m_BuildLevel;							// 建物レベル
	bool		m_FaciDispFg;							// 施設情報を表示するかフラグ
	bool		m_Initialized;							// 初期化完了フラグ
	bool		m_Disp;									// 表示フラグ

	/// <summary>
	/// Each inner array is the view path handed to GetViewBase for one hit-test exclusion.
	/// </summary>
	string[][]	m_HitExceptViewNames = new string[][]
	{
		new string[] { "title_bar1", },
		new string[] { "parts_ville_back_l", },
		new string[] { "parts_ville_back_l2", },
		new string[] { "parts_ville_back_const0", },
		new string[] { "parts_ville_back_const1", },
		new string[] { "parts_ville_back_const2", },
		new string[] { "parts_ville_back_const3", },
	};

	// ================== プロパティ ================== //

	// 施設情報表示中か
	public bool	IsDispFaciInfo
	{
		// True while the info window is shown, or while a STATUS selection is pending or not yet
		// read by ContMain.
		get { return (m_FaciDispFg || m_InputTypeReq == VillageOtherMain.eInputType.STATUS || m_InputType == VillageOtherMain.eInputType.STATUS); }
	}

	// 選択済みか
	public bool IsSelect
	{
		get { return !(m_InputTypeReq == VillageOtherMain.eInputType.NONE); }
	}

	// 選択要求状態の取得
	public VillageOtherMain.eInputType InputTypeReq
	{
		get { return m_InputTypeReq; }
	}

	// ================== メンバ関数 ================== //

	// コンストラクタ
	public VillageDisp2DMapMenu(VillageOtherMain parent)
	{
		// Only allocates. The layout units come later from Initialize, so Initialize must run
		// before InitStart, which reaches them through InitParam.
		m_OtherMain = parent;
		m_Screen = new Disp2DScreen2(parent.MapMain.Main.TouchMgr);
		m_HitExceptViews = new ViewBase2[m_HitExceptViewNames.Length];
		m_SpriteAnime = new SpriteAnime();
	}

	// デストラクタ
	~VillageDisp2DMapMenu()
	{
		m_SpriteAnime = null;
		m_Screen = null;
	}

	// シーン切り替え時処理
	public void ContChangeScene()
	{
		// Drops every view reference and releases the screen and sprite animation. m_Screen and
		// m_HitExceptViews are null afterwards, so no other method may be called.
		for( int i = 0; i < m_HitExceptViews.Length; i++ )
		{
			m_HitExceptViews[i] = null;
		}
		m_HitExceptViews = null;

		if( m_SpriteAnime != null )
		{
			m_SpriteAnime.Delete();
			m_SpriteAnime = null;
		}
		m_SwfView = null;
		m_Screen.Release();
		m_Screen = null;

		// アセットのクリーンナップ
		ResourceManager.Instance.UnloadUnusedAssets();
	}

	/// <summary>
	/// Builds the layout units once per screen; InitStart then reuses them for every showing.
	/// </summary>
	public void Initialize()
	{
		// 初期化データ読み込み
		InitFlashData();
	}

	// 初期化開始
	public void InitStart( VillageOtherMain.eInputType[] btn_list, eBuildType type, eBuildKind kind, int level, eDevStat dev, long faci_id )
	{
		// 入力ボタンのリスト作成
		// 動的に数を変更したい可能性あり

		m_ButtonList = btn_list;
		// Both arrays are sized to btn_list, so btn_list must not be null. SetButtonUseFg and the
		// callbacks index them with the same button numbers.
		m_ButtonForbidType = new VillageOtherMain.eButtonForbidType[m_ButtonList.Length];
		m_ButtonEnableList = new bool[m_ButtonList.Length];

		// 対象建物
		m_BuildType = type;
		m_BuildKind = kind;
		m_BuildLevel = level;

		m_DevStat = dev;
		m_DevelopButtonFg = false;
		m_DevelopDetailFg = false;
		m_FaciId = faci_id;
		for( int i  = 0; i < m_ButtonForbidType.Length; i++ )
		{
			m_ButtonForbidType[i] = VillageOtherMain.eButtonForbidType.NONE;
		}
		// The adjacency test runs only for a DEVELOP button on an UNREASON tile. The placement
		// level of FAC_SEARCH_DEVELOP, if above 0, selects that facility's range parameter, and
		// CheckAdjacentArea with that range sets the detail flag.
		for( int i  = 0; i < btn_list.Length; i++ )
		{
			if( btn_list[i] == VillageOtherMain.eInputType.DEVELOP )
			{
				m_DevelopButtonFg = true;
				if( m_DevStat == eDevStat.UNREASON )
				{
					int placement = ComUser.ChkFacPlacement(eBuildType.FAC_SEARCH_DEVELOP);
					if( placement > 0 )
					{
						int range = VillageDefine.GetFacLevelParam(eBuildKind.FAC_SEARCH_DEVELOP_2x2, placement, VillageDefine.eFacLevelItem.PARAM1);
						m_DevelopDetailFg = CheckAdjacentArea(range);
					}
				}
			}
		}

		// 描画開始
		InitParam();

		// 入力受付開始
		m_InputType = VillageOtherMain.eInputType.NONE;
		// Cleared after InitParam. When InitParam only started a close because the menu was open,
		// the reopened menu still starts with nothing selected.
		m_InputTypeReq = VillageOtherMain.eInputType.NONE;
		m_CntDisp = 0;
		m_Disp = true;

		// ContMain returns NONE until this is set, and again after SetFinish clears it.
		m_Initialized = true;
	}

	// 終了
	public void SetFinish()
	{
		// Clears all panel texts. It then applies the close animation at time 0 without playback
		// and updates the screen twice before hiding it. Setting the state back to NONE lets the
		// next Open go ahead.
		ResetText();

		m_Screen.SetAnime( UNIT_BASE, ANIM_CLOSE, 0.0f, false );
		m_Screen.Update(AppEnv.GetFrameSec(), true, false);
		m_Screen.Update(AppEnv.GetFrameSec(), true, false);

		m_SpriteAnime.Stop();
		m_SwfView.SetDisp(false);

		m_Screen.SetDisp( false );
		m_EndReq = false;
		m_ChangeReq = false;
		m_OpenState = eOpenState.NONE;

		m_Initialized = false;

		// メモリクリーンナップ
		ResourceManager.Instance.UnloadUnusedAssets();
		// Unused assets are unloaded and a collection is requested after every showing ends.
		UnityTool.GC_Collect(this.GetType().FullName, false);
	}

	// 初期化データ読み込み
	void InitFlashData()
	{
		// UnitLayoutPath
		UnitLayoutPath	path =
			new UnitLayoutPath("Layout/layout/ville/ville_btn_close_layout",
			new nsComDisp2DScreen.TexUVPath[]
			{
				new nsComDisp2DScreen.TexUVPath("ville_pack", "ville_pack_uvlist" ),
				new nsComDisp2DScreen.TexUVPath("Layout/tex/common_unit_pack", "Layout/tex/common_unit_pack_uvlist" ),
			}
		);
		// UnitLayoutPath
		UnitLayoutPath	openPath  = new UnitLayoutPath("Layout/layout/ville/ville_btn_open_layout", null);
		UnitLayoutPath	closePath = new UnitLayoutPath("Layout/layout/ville/ville_btn_close_layout", null);

		// Builds the base unit once: six even slots, five odd slots, the notice mark, four
		// level-up panels and two development panels. Every piece starts hidden; InitParam,
		// ContButtonDispMain and SetInfoViewDisp show them by name.
		m_Screen.SetDisp( true );
		m_Screen.SetTouchCheck( true );
		m_TouchEnable = true;

		// レイアウト作成（呼び出したい名前, レイアウトパス, Flags:uint, 描画レイヤー）
		UnitLayout2 unit = m_Screen.CreateUnit( UNIT_BASE, new UnitLayoutResource(path), 4u, Render2DManager.eLayer.BOTTOM_B );
		unit.SetRootDisp( true );
		unit.SetTouchCheck( true );

		string targetLabel;
		// Event numbers run 0 to 10 across both groups here. InitParam then rewrites each visible
		// button's number to its index in m_ButtonList, and that index is what ContCbButtonBase
		// reads.
		int cnt = 0;

		// Creates EVEN_00 to EVEN_05, each with IMG_ and BTN_ children. The D2 format gives the
		// two-digit suffix that InitParam and ContButtonDispMain rebuild from slot indices.
		for( int i = 0; i < 6; i++ )
		{
			string num = i.ToString( "D2" );
			string refViewName = "btn_hub_ville_even_" + num;
			unit.AddRefView( "EVEN_" + num, new string[]{ refViewName }, UnitLayout2.eDISP.NONE );

			// 画像
			unit.AddImageCtrl( "EVEN_IMG_" + num, Utility.GetStringList(new object[]{refViewName, "btn_tx_hub_ville"}), m_BtnImgName, 0 );

			// ボタン
			unit.AddButtonEvent( "EVEN_BTN_" + num, cnt, Utility.GetStringList(new object[]{refViewName, "btn"}),
				ViewBase2.eTouchState.TOUCH_UP, ContCbButton,
				UnitLayout2.eDISP.VISIBLE, UnitLayout2Define.ePresetSE.NONE, false, true );

			unit.SetRefViewDisp( "EVEN_" + num, UnitLayout2.eDISP.INVISIBLE );
			cnt++;
		}
		// Creates ODD_00 to ODD_04 the same way, so an odd button count has one slot fewer than an
		// even one.
		for( int i = 0; i < 5; i++ )
		{
			string num = i.ToString( "D2" );
			string refViewName = "btn_hub_ville_odd_" + num;
			unit.AddRefView( "ODD_" + num, new string[]{ refViewName }, UnitLayout2.eDISP.NONE );

			// 画像
			unit.AddImageCtrl( "ODD_IMG_" + num, Utility.GetStringList(new object[]{refViewName, "btn_tx_hub_ville"}), m_BtnImgName, 0 );

			// ボタン
			unit.AddButtonEvent( "ODD_BTN_" + num, cnt, Utility.GetStringList(new object[]{refViewName, "btn"}),
				ViewBase2.eTouchState.TOUCH_UP, ContCbButton,
				UnitLayout2.eDISP.VISIBLE, UnitLayout2Define.ePresetSE.NONE, false, true );

			unit.SetRefViewDisp( "ODD_" + num, UnitLayout2.eDISP.INVISIBLE );
			cnt++;
		}

		// 時間短縮マークのアニメーションセット
		m_SpriteAnime.SetAnime( 6, nsCOMMON_MARK.common_mark_anm_data.AnmList , 11);
		m_SpriteAnime.UseAnimeMatrix = true;
		// The mark view is found inside even slot 03 and given m_SpriteAnime as its sprite. It
		// stays hidden until InitParam finds the town condition met.
		m_SwfView = unit.GetViewBase( new string[] { "btn_hub_ville_even_03", "common_mark_notice_r" }, true ) as SwfView2;
		m_SwfView.Sprite = m_SpriteAnime;
		m_SwfView.SetDisp(false);

		// 建設物名テキスト
		unit.AddTextCtrl( LABEL_TXT_CONST_INFO1, Utility.GetStringList(new object[]{ "tx_const_info"}), null );

		// 箱
		unit.AddRefView( "VIEW_BOX_SMALL", new string[]{ "title_bar1" }, UnitLayout2.eDISP.INVISIBLE );

		// レベルアップ画面
		for( int i = 0; i < 4; i++ )
		{
			// Panel n, for n from 0 to 3, has room for n required items. Item j uses count label
			// j+2 because label 1 holds the material count, and panel 0 has no item title.
			string num = i.ToString();
			targetLabel = "parts_ville_back_const" + num;
			unit.AddRefView( "VIEW_LVUP_" + num, new string[]{ targetLabel }, UnitLayout2.eDISP.INVISIBLE );
			unit.AddTextCtrl( "TXT_LVUP_FACI_NAME_" + num, new string[]{ targetLabel, "tx_ville_guide_name"}, null );
			unit.AddTextCtrl( "TXT_LVUP_MAT_TITLE_"+ num, new string[]{ targetLabel, "tx_ville_guide_hd_1"}, "必要資材" );
			unit.AddTextCtrl( "TXT_LVUP_MAT_"+ num, new string[]{ targetLabel, "tx_ville_guide_count_1"}, null );
			unit.AddRefView( "ICON_LVUP_" + num, new string[]{ targetLabel, "icon_common_unit_1" }, UnitLayout2.eDISP.NONE );
			// 素材
			if( i > 0 )
			{
				unit.AddTextCtrl( "TXT_LVUP_ITEM_TITLE_"+ num, new string[]{ targetLabel, "tx_ville_guide_hd_2"}, "必要素材" );
				for( int j = 0; j < i; j++ )
				{
					unit.AddTextCtrl( "TXT_LVUP_ITEM_"+ num + j.ToString(), new string[]{ targetLabel, "tx_ville_guide_count_" + (j+2).ToString()}, null );
				}
			}
		}
		// 開発物情報
		targetLabel = "parts_ville_back_l";
		// Large development panel, filled when the building is not SCALE.
		unit.AddRefView( "VIEW_DEV_INFO", new string[]{ targetLabel }, UnitLayout2.eDISP.INVISIBLE );
		unit.AddTextCtrl( "TXT_DEV_NAME", new string[]{ targetLabel, "tx_ville_guide_name"}, null );
		unit.AddTextCtrl( "TXT_DEV_COST_TITLE", new string[]{ targetLabel, "tx_ville_guide_hd_1"}, null );
		unit.AddTextCtrl( "TXT_DEV_GET_TITLE", new string[]{ targetLabel, "tx_ville_guide_hd_2"}, null );
		unit.AddTextCtrl( "TXT_DEV_COST", new string[]{ targetLabel, "tx_ville_guide_count_1"}, null );
		unit.AddTextCtrl( "TXT_DEV_GET", new string[]{ targetLabel, "tx_ville_guide_count_2"}, null );
		unit.AddTextCtrl( "TXT_DEV_INFO1", new string[]{ targetLabel, "tx_ville_guide_1"}, null );
		unit.AddTextCtrl( "TXT_DEV_INFO2", new string[]{ targetLabel, "tx_ville_guide_2"}, null );
		unit.AddRefView( "ICON_GOLD", new string[]{ targetLabel, "icon_common_unit_1" }, UnitLayout2.eDISP.NONE );
		unit.AddRefView( "ICON_MATERIAL", new string[]{ targetLabel, "icon_common_unit_2" }, UnitLayout2.eDISP.NONE );

		// 開発物情報（シンプル）
		targetLabel = "parts_ville_back_l2";
		// Simple development panel used only for SCALE, with a cost line and gold icon.
		unit.AddRefView( "VIEW_DEV_INFO1", new string[]{ targetLabel }, UnitLayout2.eDISP.INVISIBLE );
		unit.AddTextCtrl( "TXT_DEV_NAME1", new string[]{ targetLabel, "tx_ville_guide_name"}, null );
		unit.AddTextCtrl( "TXT_DEV_TITLE1", new string[]{ targetLabel, "tx_ville_guide_hd_1"}, null );
		unit.AddTextCtrl( "TXT_DEV_COST1", new string[]{ targetLabel, "tx_ville_guide_count_1"}, string.Empty );
		unit.AddRefView( "ICON_GOLD1", new string[]{ targetLabel, "icon_common_unit_1" }, UnitLayout2.eDISP.NONE );

		// タッチ除外ビュー取得
		for( int i = 0; i < m_HitExceptViewNames.Length; i++ )
		{
			// A view that is not found still takes its slot, so the index order matches the name
			// table.
			m_HitExceptViews[i] = unit.GetViewBase( m_HitExceptViewNames[i], true );
		}

		// アニメユニット作成
		m_Screen.CreateUnit( ANIM_OPEN, new UnitLayoutResource(openPath), 0, Render2DManager.eLayer.BOTTOM );
		// Layouts for the open and close animations. Open, Close and SetFinish pass their names to
		// SetAnime.
		m_Screen.CreateUnit( ANIM_CLOSE, new UnitLayoutResource(closePath), 0, Render2DManager.eLayer.BOTTOM );
	}

	// パラメータ初期化
	void InitParam()
	{
		// When the menu is OPEN, this only starts closing and sets m_ChangeReq; the rebuild
		// happens once ContButtonDispMain sees the close end. In any other state it lays out the
		// buttons and opens the panel at once.
		m_Screen.SetDisp( true );
		if( m_OpenState == eOpenState.OPEN )
		{
			// 表示切り替えてから再度初期化
			m_ChangeReq = true;
			Close();
		}
		else
		{
			// レイアウト取得
			UnitLayout2 unit = m_Screen.GetUnit( UNIT_BASE, true );

			// 表示数奇数か偶数か
			int cnt = m_ButtonList.Length;
			int dispMax, cnt2;
			string baseLabel, addLabel;
			// An even count uses the six-slot EVEN_ group and an odd count the five-slot ODD_
			// group, so the row is centered. With 4 buttons, begin is (6-4)>>1 = 1 and slots 01 to
			// 04 are used. With 3 buttons, begin is (5-3)>>1 = 1, using slots 01 to 03. With 1
			// button, begin is 2.
			if( ( cnt & 1 ) == 0 )
			{
				// 偶数
				dispMax = 6;
				baseLabel = "EVEN_";
				cnt2 = 5;
				addLabel = "ODD_";
			}
			else
			{
				// 奇数
				dispMax = 5;
				baseLabel = "ODD_";
				cnt2 = 6;
				addLabel = "EVEN_";
			}

			// 開始インデックス
			int begin = ( dispMax - cnt ) >> 1;
			int end = begin + cnt;
			cnt = 0;

			// 表示設定
			for( int i = 0; i < dispMax; i++ )
			{
				string num = i.ToString( "D2" );

				// ボタン名を開始インデックス以降で設定
				if( i >= begin && i < end )
				{
					unit.SetRefViewDisp( baseLabel + num, UnitLayout2.eDISP.VISIBLE );
					// The image entry is the input's enum value. The button number is its index in
					// m_ButtonList, which the callback uses.
					unit.SetImageCtrlNo( baseLabel + "IMG_" + num, (int)m_ButtonList[cnt] );
					unit.GetButtonEvent( baseLabel + "BTN_" + num ).No = cnt;
					cnt++;
				}
				else
				{
					// 表示数外は不可視に
					unit.SetRefViewDisp( baseLabel + num, UnitLayout2.eDISP.INVISIBLE );
				}
			}

			// 対角側の表示グループをオフに
			for( int i = 0; i < cnt2; i++ )
			{
				// Hides every slot of the other group, so only one row shows.
				string num = i.ToString( "D2" );
				unit.SetRefViewDisp( addLabel + num, UnitLayout2.eDISP.INVISIBLE );
			}

			// Only the town shows the notice mark. When every development is complete, the move
			// date is reduced by the completion bonus and clamped at 0. The mark loops only if
			// development is complete and that date is at or before the server day time.
			if( m_BuildType == eBuildType.TOWN )
			{
				long timeMoveDate = ComUser.MapMoveDate;
				bool isComp = false;
				if( m_OtherMain.MapMain.ChkDevelopAll() == true )
				{
					// 時短が完了している場合削り分は足す
					timeMoveDate = UtilClock.AddDayTime(timeMoveDate, -ComUser.MapMoveDate_CompBonus);
					isComp = true;
				}
				if( timeMoveDate <= 0 )
				{
					timeMoveDate = 0;
				}
				if( isComp == true && timeMoveDate <= ComUpdate.Instance.ServerDayTime )
				{
					m_SpriteAnime.PlayLoopByLabel( 0, 1 );
					m_SwfView.SetDisp(true);
				}
				else
				{
					m_SwfView.SetDisp(false);
				}
			}
			else
			{
				m_SwfView.SetDisp(false);
			}

			// Stored for ContButtonDispMain, which maps list index j to slot m_BeginIndex + j.
			m_BeginIndex = begin;

			// パネルを開く
			Open();
		}
	}

	// 現在の要素追加ラベル取得
	string GetLabelPrefix()
	{
		// Same parity rule as InitParam, so the slot names built here match the group that
		// InitParam made visible.
		return ( ( m_ButtonList.Length & 1 ) == 0 ) ? "EVEN_" : "ODD_";
	}

	// ボタン処理コールバック
	void ContCbButton( Layout2TouchInfo info )
	{
		// info.No is the m_ButtonList index that InitParam assigned to this slot.
		ContCbButtonBase( info.No );
	}

	// ボタン処理コールバックベース
	void ContCbButtonBase( int button_no )
	{
		// ボタンを管理するリストの要素のみ通過
		if( m_ButtonList.Length > button_no )
		{
			// オープン中のみ選択
			VillageOtherMain.eInputType button = m_ButtonList[button_no];
			// Plays the sound for the button type first. STATUS is stored directly, so the menu
			// stays open and ContMain handles it next frame. Any input other than NONE goes
			// through EndReq and is returned only after the close animation.
			if( button == VillageOtherMain.eInputType.REPLACE )
			{
				ComSound.PlaySe(ComSound.eSeList.MAP_PICKUP);
			}
			else if( button == VillageOtherMain.eInputType.ENTER_BAR ||
						button == VillageOtherMain.eInputType.TRADEENTER ||
						button == VillageOtherMain.eInputType.GUEST_BOOK ||
						button == VillageOtherMain.eInputType.ENTER_BOMBDRA ||
						button == VillageOtherMain.eInputType.SUMMON ||
						button == VillageOtherMain.eInputType.ENHANCE)
			{
				m_OtherMain.MapMain.Main.SoundMain.PlaySe(VillageSoundMain.eSeType.BAR_VISIT);
			}

			if( button == VillageOtherMain.eInputType.STATUS )
			{
				// ステータス表示
				m_InputType = button;
			}
			else if( button != VillageOtherMain.eInputType.NONE )
			{
				EndReq( button );
			}
		}
	}

	// 建物情報表示設定
	void SetStatusData()
	{
		// Builds the data for the info window. In construction mode it comes from the owned
		// facility with m_FaciId, and if none is found nothing opens. Otherwise it comes from the
		// tile's own kind and level in DEVELOP mode.
		int level = 0;
		eBuildKind kind = eBuildKind.NONE1;
		eBuildType type = eBuildType.NONE;
		VillageBuildDispFaciInfo.eMode mode = VillageBuildDispFaciInfo.eMode.FACILITIES;
		int modelIndex = 0;
		bool isSet = false;
		bool unknown = false;
		m_FaciDispFg = false;

		// 建造中か
		if( m_OtherMain.MapMain.IsConstruct )
		{
			// 建設中施設情報
			OwnerFac fac = ComUser.GetOwnerFacFromId(m_FaciId);
			if( fac != null )
			{
				mode = VillageBuildDispFaciInfo.eMode.FACILITIES;
				// The level is raised to at least 1 before lookup. The model index is the
				// MODEL_LVL parameter minus 1, making it zero-based.
				level = Mathf.Max( fac.Level, 1 );
				kind = fac.BuildKind;
				type = fac.BuildType;
				modelIndex = VillageDefine.GetFacLevelParam( kind, level, VillageDefine.eFacLevelItem.MODEL_LVL ) - 1;
				isSet = true;
			}
		}
		else
		{
			// 開発選択
			mode = VillageBuildDispFaciInfo.eMode.DEVELOP;
			level = m_BuildLevel;
			kind = m_BuildKind;
			type = m_BuildType;
			// Starts as unknown. It is cleared only when a DEVELOP button is present and the tile
			// is either already developing or the adjacency check found a building.
			unknown = true;
			isSet = true;

			if( m_BuildKind >= eBuildKind.WOOD_1x1 && m_BuildKind <= eBuildKind.WATER_3x3 )
			{
				// WOOD_1x1 through WATER_3x3 are assumed to be laid out in enum order in groups of
				// three sizes, offset by 3. The value cycles through 0, 1, 2 as the model index.
				// Reordering eBuildKind changes which model shows.
				modelIndex = ( ( (int)m_BuildKind - 3 ) % 3 );
			}
			else if( m_BuildKind == eBuildKind.SCALE )
			{
				modelIndex = 0;
			}
			else if( m_BuildKind == eBuildKind.WEDGE )
			{
				modelIndex = 0;
			}

			// 開発詳細による不明判定
			if( m_DevelopButtonFg )
			{
				if( m_DevStat == eDevStat.UNREASON )
				{
					if( m_DevelopDetailFg )
					{
						// 隣接範囲に建物があるので情報表示
						unknown = false;
					}
				}
				else
				{
					// 開発中なので情報表示
					unknown = false;
				}
			}
		}

		// 施設情報へ設定用データ構築
		if( isSet == true )
		{
			VillageBuildDispFaciData data = new VillageBuildDispFaciData();
			data.m_name = VillageDefine.GetBuildTypeName( type );
			data.m_level = level;
			data.m_size_x = VillageDefine.GetBuildParam( kind, VillageDefine.eBuildItem.SIZEX );
			data.m_size_y = VillageDefine.GetBuildParam( kind, VillageDefine.eBuildItem.SIZEY );
			data.m_model_level = modelIndex;
			data.m_build_type = type;
			data.m_build_kind = kind;
			// The description text is message 114 plus the build type's value.
			data.m_desc = ComMessage.GetText( ComMessage.eMesData.COMMON,
											114 + (int)type, string.Empty );
			data.m_unknown = unknown;

			// A new info window is created each time. ResetText then clears the menu panel texts
			// underneath it.
			m_FaciInfo = new VillageBuildDispFaciInfo( null, Render2DManager.eLayer.BOT_CEN_B );
			m_FaciInfo.InitStart( mode, true, data );
			m_FaciDispFg = true;
			ResetText();

			// 入力不可に変更
			VillageMapInput.TouchStateEnable = false;
			// Map model input, zoom and map touch are locked while the info window is open.
			if( m_OtherMain.MapMain.Main.MapModel != null )
			{
				m_OtherMain.MapMain.Main.MapModel.ForbidInput = true;
				m_OtherMain.MapMain.Main.MapModel.ForbidZoom = true;
			}

			if( m_OtherMain.MapMain.MapDisp2D != null )
			{
				m_OtherMain.MapMain.MapDisp2D.ForbidTouch = true;
			}
		}
	}

	// 主制御
	public VillageOtherMain.eInputType ContMain()
	{
		// Called every frame. It returns NONE before InitStart, after SetFinish, and while
		// SetDisp(false) is in effect.
		if( m_Initialized == false )
		{
			return VillageOtherMain.eInputType.NONE;
		}
		if( m_Disp == false )
		{
			return VillageOtherMain.eInputType.NONE;
		}

		VillageOtherMain.eInputType result;

		// タッチ判定外処理
		int touchX, touchY;
		touchX = touchY = 0;
		bool isTouch = false;
		// On PC the mouse position is tested every frame. On devices the test runs only when a
		// touch has lasted a frame or a release position exists, and it then uses the touch start
		// position.
		if( AppEnv.ChkPc() == true )
		{
			// PC
			TouchManager.Instance.GetMousePos( out touchX, out touchY );
			isTouch = true;
		}
		else
		{
			// スマホ
			// 1フレームでもタッチ座標を取得できたらチェック( ある程度精度を上げる )
			if( TouchManager.Instance.TouchFrame >= 1 ||
				TouchManager.Instance.GetObjTouchReleasePos( out touchX, out touchY ) == true )
			{
				float fTouchX, fTouchY;
				TouchManager.Instance.GetTouchStartPos( out fTouchX, out fTouchY );
				touchX = (int)fTouchX;
				touchY = (int)fTouchY;
				isTouch = true;
			}
		}
		if( isTouch == true )
		{
			// A touch landing on the menu's images, with the listed backing views excluded, turns
			// off map model input and the map touch state.
			if( m_Screen.IsHitLayoutImage( null, touchX, touchY, m_HitExceptViews ) == true )
			{
				if( m_OtherMain.MapMain.Main.MapModel != null )
				{
					m_OtherMain.MapMain.Main.MapModel.ForbidInput = true;
				}
				VillageMapInput.TouchStateEnable = false;
			}
		}

		// 施設情報処理
		ContInfoMain();

		// ボタンのフラグ設定
		ContButtonDispMain();

		// 描画処理
		bool need_gui = false;
		// The menu is drawn and touchable only when no status step, info window, common window,
		// news list, user info, bomb dra view or shop is up. Otherwise touch is turned off and the
		// panel texts are cleared.
		if( m_StatusWindowStep == eStatusWindowStep.NONE &&
			m_FaciDispFg == false &&
			ComDisp2DMain.Window.ChkWindowDisp(false) == false &&
			m_OtherMain.MapMain.MapDisp2D.IsDispNewsList == false &&
			m_OtherMain.MapMain.MapDisp2D.IsDispInfoUserReq == false &&
			m_OtherMain.MapMain.MapDisp2D.IsDispBombDra == false &&
			ComUpdate.Instance.Shop.IsDisp == false &&
			ComUpdate.Instance.Shop.ChkShopOpen() == false )
		{
			need_gui = true;
			// While the parent is busy, the menu is drawn but ignores touches.
			if( VillageOtherMain.IsBusy == true )
			{
				m_Screen.SetTouchCheck( false );
			}
			else
			{
				m_Screen.SetTouchCheck( m_TouchEnable );
			}
		}
		else
		{
			m_Screen.SetTouchCheck( false );
			ResetText();

			// 入力不可に変更
			if( m_OtherMain.MapMain.Main.MapModel != null )
			{
				m_OtherMain.MapMain.Main.MapModel.ForbidInput = true;
			}
		}
		// Update runs even on frames where Draw is skipped, so the open and close animations keep
		// advancing.
		m_Screen.Update(AppEnv.GetFrameSec(), false, false);
		if( need_gui == true )
		{
			m_Screen.Draw(false);
		}

		// First frame after InitStart: drops input or status state left from the previous showing.
		if( m_CntDisp == 0 )
		{
			m_InputType = VillageOtherMain.eInputType.NONE;
			m_StatusWindowStep = eStatusWindowStep.NONE;
		}
		Utility.AddCount( ref m_CntDisp, 1 );

		// 入力値を返す
		if( m_InputType != VillageOtherMain.eInputType.NONE )
		{
			// The input is cleared as it is read, so each one is returned once. STATUS opens the
			// info window and keeps the menu. Anything else finishes the menu and is returned.
			result = m_InputType;
			m_InputType = VillageOtherMain.eInputType.NONE;

			if( result == VillageOtherMain.eInputType.STATUS )
			{
				// データ更新
				SetStatusData();
				m_StatusWindowStep = eStatusWindowStep.DISP_START;
			}
			else
			{
				// パネルを閉じる
				SetFinish();
				return result;
			}
		}
		//------------------------
		return VillageOtherMain.eInputType.NONE;
	}

	void ContInfoMain()
	{
		// Does nothing while the step is NONE. Otherwise it locks map input every frame.
		// DISP_START becomes DISP_NOW once a window or the info panel is shown. In DISP_NOW with
		// neither shown, it finishes the info window, resets the step and re-enables touch.
		if( m_StatusWindowStep != eStatusWindowStep.NONE )
		{
			// 入力不可に変更
			VillageMapInput.TouchStateEnable = false;
			if( m_OtherMain.MapMain.Main.MapModel != null )
			{
				m_OtherMain.MapMain.Main.MapModel.ForbidInput = true;
				m_OtherMain.MapMain.Main.MapModel.ForbidZoom = true;
			}

			// タッチ禁止設定
			if( m_OtherMain.MapMain.MapDisp2D != null )
			{
				m_OtherMain.MapMain.MapDisp2D.ForbidTouch = true;
			}
			if( ComDisp2DMain.Window.ChkWindowDisp( false ) == true || m_FaciDispFg == true )
			{
				m_StatusWindowStep = eStatusWindowStep.DISP_NOW;
			}
			else if( m_StatusWindowStep == eStatusWindowStep.DISP_NOW )
			{
				// 表示終了による破棄
				m_StatusWindowStep = eStatusWindowStep.NONE;
				if( m_FaciInfo != null )
				{
					m_FaciInfo.SetFinish( true );
					m_FaciInfo = null;

					m_FaciDispFg = false;
					m_TouchEnable = true;
				}
			}
			if( m_FaciDispFg == true )
			{
				if( m_FaciInfo != null )
				{
					// The flag stays true until the info window reports it is closed. The window
					// is driven only during DISP_NOW, and menu touch stays off meanwhile.
					m_FaciDispFg = !m_FaciInfo.IsClose;
					if( m_StatusWindowStep == eStatusWindowStep.DISP_NOW )
					{
						m_FaciInfo.ContMain();
						m_TouchEnable = false;
					}
				}
			}
		}
	}

	// ボタンの制御設定
	void ContButtonDispMain()
	{
		// Runs every frame. It greys out disabled buttons, advances the open and close states, and
		// rewrites the info panel text for the current building.
		int cnt = m_ButtonList.Length;
		int i, j, level, facLevel, needFaci, cost, getMaterial;
		string baseLabel, addNum, lvupName;

		// Parallel to limit below: entry i of the tutorial limits controls input button[i], so
		// both arrays need the same length and order.
		VillageOtherMain.eInputType[] button = new VillageOtherMain.eInputType[]{
		    VillageOtherMain.eInputType.EXIT,
		    VillageOtherMain.eInputType.STATUS,
		    VillageOtherMain.eInputType.DEVELOP,
		    VillageOtherMain.eInputType.LEVELUP,
		    VillageOtherMain.eInputType.STOP,
		    VillageOtherMain.eInputType.ENTER_BAR,
		    VillageOtherMain.eInputType.ENTER_BOMBDRA,
		    VillageOtherMain.eInputType.TRADEENTER,
		    VillageOtherMain.eInputType.GUEST_BOOK,
		    VillageOtherMain.eInputType.REPLACE,
		    VillageOtherMain.eInputType.MOVE,
		    VillageOtherMain.eInputType.TIME_SHORTENING,
		    VillageOtherMain.eInputType.TOWN,
		    VillageOtherMain.eInputType.ENHANCE,
		    VillageOtherMain.eInputType.SUMMON,
		};
		ComTutorial.eButLimit[] limit = new ComTutorial.eButLimit[]{
		    ComTutorial.eButLimit.MAP_EXIT,
		    ComTutorial.eButLimit.MAP_STATUS,
		    ComTutorial.eButLimit.MAP_DEVELOP,
		    ComTutorial.eButLimit.MAP_LEVELUP,
		    ComTutorial.eButLimit.MAP_STOP,
		    ComTutorial.eButLimit.MAP_ENTER_BAR,
		    ComTutorial.eButLimit.MAP_ENTER_BOMBDRA,
		    ComTutorial.eButLimit.MAP_ENTER_TRADE,
		    ComTutorial.eButLimit.MAP_GUEST_BOOK,
		    ComTutorial.eButLimit.MAP_REPLACE,
		    ComTutorial.eButLimit.MAP_MOVE,
		    ComTutorial.eButLimit.MAP_TIME_SHORTENING,
		    ComTutorial.eButLimit.MAP_TOWN,
		    ComTutorial.eButLimit.MAP_ENHANCE,
		    ComTutorial.eButLimit.MAP_SUMMON,
		};
		for( i = 0; i < limit.Length; i++ )
		{
			// Any limit other than NONE clears the enabled flag of the first matching button in
			// the list.
			if( ComTutorial.ChkButLimit( limit[i] ) != ComTutorial.eLimitType.NONE )
			{
				// 現状使用禁止ボタンにして、次フレームでは戻る
				for( j = 0; j < cnt; j++ )
				{
					if( m_ButtonList[j] == button[i] )
					{
						m_ButtonEnableList[j] = false;
						break;
					}
				}
			}
		}

		// レイアウト取得
		UnitLayout2 unit = m_Screen.GetUnit( UNIT_BASE, true );

		// 表示設定
		i = m_BeginIndex;
		// The slot name for list index j is the prefix plus BTN_ plus m_BeginIndex + j in two
		// digits. For example, begin 1 and j 2 give EVEN_BTN_03.
		baseLabel = GetLabelPrefix() + "BTN_";
		lvupName = string.Empty;
		// A cost of -1 means no cost was worked out. The panels below then show the info messages
		// instead of numbers.
		cost = -1;
		getMaterial = 0;
		for( j = 0;	j < cnt; j++ )
		{
			addNum = baseLabel + i.ToString( "D2" );
			if( m_ButtonEnableList[j] == false )
			{
				unit.SetButtonEventDisp( addNum, UnitLayout2.eDISP.GLAYOUT );
			}
			else
			{
				unit.SetButtonEventDisp( addNum, UnitLayout2.eDISP.VISIBLE );
			}
			i++;
		}

		// アニメ制御
		if( m_OpenState == eOpenState.OPENING )
		{
			// An open ends when the base unit animation stops. Until then, m_AnimTime collects
			// elapsed time for a possible reversal.
			if( !m_Screen.IsPlayAnime( UNIT_BASE ) )
			{
				m_OpenState = eOpenState.OPEN;
				m_TouchEnable = true;
				m_AnimTime = ANIM_TIME;
			}
			else
			{
				m_AnimTime += AppEnv.GetFrameSec();
			}
		}
		else if( m_OpenState == eOpenState.CLOSING )
		{
			if( !m_Screen.IsPlayAnime( UNIT_BASE ) )
			{
				m_OpenState = eOpenState.CLOSE;
				m_TouchEnable = false;
				m_AnimTime = 0.0f;

				// A rebuild request takes precedence over an end request when the close finishes.
				if( m_ChangeReq == true )
				{
					// 再初期化
					InitParam();
					m_ChangeReq = false;
				}
				else if( m_EndReq == true )
				{
					// 終了
					m_InputType = m_InputTypeReq;
					m_InputTypeReq = VillageOtherMain.eInputType.NONE;
				}
			}
			else
			{
				m_AnimTime -= AppEnv.GetFrameSec();
			}
		}

		// 施設情報
		string typeName = VillageDefine.GetBuildTypeName(m_BuildType);
		// In the development case, lvupName, cost and getMaterial are derived here; the other
		// cases set only lvupName.
		string info = string.Empty;
		string info2 = string.Empty;
		if( m_DevelopButtonFg == true )
		{
			// UNREASON shows message 260. With an adjacent building found, it names the level and
			// reports whether the required facility is missing (261) or below its needed level
			// (262).
			if( m_DevStat == eDevStat.UNREASON )
			{
				info = ComMessage.GetText(ComMessage.eMesData.COMMON, 260);
				if( m_DevelopDetailFg == true )
				{
					// 隣接した範囲内に建物がある
					lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, typeName, m_BuildLevel.ToString());
					needFaci = VillageDefine.GetDevLevelParam( m_BuildKind, m_BuildLevel, VillageDefine.eDevLevelItem.NEED_FACI );
					if( needFaci > 0 )
					{
						facLevel = ComUser.ChkFacPlacement( (eBuildType)needFaci );
						if( facLevel <= 0 )
						{
							info2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 261, typeName);
						}
						else
						{
							if( facLevel < VillageDefine.GetDevLevelParam( m_BuildKind, m_BuildLevel, VillageDefine.eDevLevelItem.NEED_LEVEL ) )
							{
								info2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 262, typeName);
							}
						}
					}
				}
				else
				{
					lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 245, typeName);
				}
			}
			else
			{
				// A tile already developing needs no facility check when NEED_FACI is 0 or less,
				// and its cost is the MONEY parameter. Otherwise the required facility must be
				// placed (258) and at the needed level (259) before a cost is given.
				needFaci = VillageDefine.GetDevLevelParam( m_BuildKind, m_BuildLevel, VillageDefine.eDevLevelItem.NEED_FACI );
				if( needFaci <= 0 )
				{
					level = VillageDefine.GetDevLevelParam( m_BuildKind, m_BuildLevel, VillageDefine.eDevLevelItem.MONEY );
					lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, typeName, m_BuildLevel.ToString());
					cost = level;
				}
				else
				{
					info = ComMessage.GetText(ComMessage.eMesData.COMMON, 257);
					facLevel = ComUser.ChkFacPlacement( (eBuildType)needFaci );
					if( facLevel <= 0 )
					{
						lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, typeName, m_BuildLevel.ToString());
						info2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 258, VillageDefine.GetBuildTypeName( (eBuildType)needFaci ));
					}
					else
					{
						if( facLevel < VillageDefine.GetDevLevelParam( m_BuildKind, m_BuildLevel, VillageDefine.eDevLevelItem.NEED_LEVEL ) )
						{
							lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, typeName, m_BuildLevel.ToString());
							info2 = ComMessage.GetText(ComMessage.eMesData.COMMON, 259, VillageDefine.GetBuildTypeName( (eBuildType)needFaci ));
						}
						else
						{
							// 条件満たしている
							// 金の素材
							level = VillageDefine.GetDevLevelEffParam( m_BuildKind, m_BuildLevel, facLevel );
							lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, typeName, m_BuildLevel.ToString());
							cost = level;

							// 得られる素材設定計算
							OwnerFac fac = ComUser.GetOwnerFacFromBuildType( (eBuildType)needFaci );
							// The material gained is GET_MATERIAL scaled by the required
							// facility's PARAM1 as a percent, then by the geology facility's
							// PARAM1 if one is placed. For example, 200 × 150 / 100 = 300, then
							// 300 × 110 / 100 = 330, with integer division dropping any remainder.
							level = VillageDefine.GetFacLevelParam( fac.BuildKind, fac.Level, VillageDefine.eFacLevelItem.PARAM1 );
							getMaterial = VillageDefine.GetDevLevelParam( m_BuildKind, m_BuildLevel, VillageDefine.eDevLevelItem.GET_MATERIAL );
							getMaterial = ( ( getMaterial * level ) / 100 );
							// 地質調査補正
							level = ComUser.ChkFacPlacement( eBuildType.FAC_GEOLOGY );
							if( level > 0 )
							{
								level = VillageDefine.GetFacLevelParam( eBuildKind.FAC_GEOLOGY_3x3, level, VillageDefine.eFacLevelItem.PARAM1 );
								getMaterial = ( ( getMaterial * level ) / 100 );
							}
						}
					}
				}
			}

		}
		else if( m_BuildType == eBuildType.NONE || m_BuildType == eBuildType.PLAIN )
		{
			// レベル判定をせず情報表示
			lvupName = typeName;
		}
		else if( m_BuildLevel == 0 )
		{
			// Level 0 uses message 248 in place of a level line.
			lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 248, typeName);
		}
		else if( m_OtherMain.MapMain.IsDevelopment && m_BuildType == eBuildType.TOWN )
		{
			lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 1222);
		}
		else
		{
			if( m_BuildLevel >= VillageDefine.GetFacLevelMax( m_BuildKind ) )
			{
				// 文字を非表示
				for( j = 0;	j < cnt; j++ )
				{
					if( m_ButtonList[j] == VillageOtherMain.eInputType.LEVELUP )
					{
						i = j;
						// At max level the LEVELUP slot, named with the same begin-plus-index
						// rule, is set to GLAYOUT.
						unit.SetButtonEventDisp( baseLabel + ( m_BeginIndex + j ).ToString( "D2" ), UnitLayout2.eDISP.GLAYOUT );
						break;
					}
				}
				lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 247, typeName);
			}
			else
			{
				lvupName = ComMessage.GetText(ComMessage.eMesData.COMMON, 246, typeName, m_BuildLevel.ToString());
			}
		}

		// 説明文の表示
		if( m_DevelopButtonFg == false )
		{
			// Without a DEVELOP button the facility panels are used. Max level, or a kind whose
			// max is 0, shows the one-line text.
			int maxLv = VillageDefine.GetFacLevelMax( m_BuildKind );
			if( m_BuildLevel == maxLv || maxLv == 0 )
			{
				// 最大レベルの施設情報
				SetInfoViewDisp( unit, eChipInfoType.FACI_MAXLV );
				unit.SetTextCtrlTextData( LABEL_TXT_CONST_INFO1, lvupName );
			}
			else
			{
				SetInfoViewDisp( unit, eChipInfoType.FACI_NORMAL );
				int nextLv = m_BuildLevel + 1;
				int material = VillageDefine.GetFacLevelParam( m_BuildKind, nextLv, VillageDefine.eFacLevelItem.MATERIAL );
				int[] item = new int[1];
				int[] itemNum = new int[1];
				int itemCnt = 0;
				for( i = 0; i < 1; i++ )
				{
					// Reads the eFacLevelItem values 4 and 5 as an item ID and its count. With one
					// pass, itemCnt ends at 0 or 1, which picks level-up panel 0 or 1.
					j = 4 + ( i * 2 );
					item[i] = VillageDefine.GetFacLevelParam( m_BuildKind, nextLv, (VillageDefine.eFacLevelItem)j );
					itemNum[i] = -1;
					if( item[i] > 0 )
					{
						itemNum[i] = VillageDefine.GetFacLevelParam( m_BuildKind, nextLv, (VillageDefine.eFacLevelItem)( j + 1 ) );
						itemCnt ++;
					}
				}

				// The panel index equals the item count, matching the item labels InitFlashData
				// created for that panel.
				string addName = itemCnt.ToString();
				unit.SetRefViewDisp( "VIEW_LVUP_" + addName, UnitLayout2.eDISP.VISIBLE );
				unit.SetTextCtrlTextData( "TXT_LVUP_FACI_NAME_" + addName, lvupName );

				// While building or levelling up, a status word replaces the material cost and the
				// icon is hidden.
				if( m_DevStat == eDevStat.NOW_BUILD )
				{
					unit.SetTextCtrlTextData( "TXT_LVUP_MAT_TITLE_"+ addName, string.Empty );
					unit.SetTextCtrlTextData( "TXT_LVUP_MAT_"+ addName, "建設中" );
					unit.SetRefViewDisp( "ICON_LVUP_" + addName, UnitLayout2.eDISP.INVISIBLE );
				}
				else if( m_DevStat == eDevStat.NOW_LEVELUP )
				{
					unit.SetTextCtrlTextData( "TXT_LVUP_MAT_TITLE_"+ addName, string.Empty );
					unit.SetTextCtrlTextData( "TXT_LVUP_MAT_"+ addName, "レベルアップ中" );
					unit.SetRefViewDisp( "ICON_LVUP_" + addName, UnitLayout2.eDISP.INVISIBLE );
				}
				else
				{
					unit.SetTextCtrlTextData( "TXT_LVUP_MAT_TITLE_"+ addName, ComMessage.GetText(ComMessage.eMesData.COMMON, 272) );
					unit.SetTextCtrlTextData( "TXT_LVUP_MAT_"+ addName, material.ToString() );
					// The count turns red when the material held is below the amount needed.
					unit.SetTextCtrlColor( "TXT_LVUP_MAT_"+ addName, ( ComUser.MaterialRest < material ) ? ComDefineData.m_TextRed : Color.white);
					unit.SetRefViewDisp( "ICON_LVUP_" + addName, UnitLayout2.eDISP.VISIBLE );
				}

				if( itemCnt > 0 )
				{
					unit.SetTextCtrlTextData( "TXT_LVUP_ITEM_TITLE_"+ addName, ComMessage.GetText(ComMessage.eMesData.COMMON, 273) );
					for( j = 0; j < itemCnt; j++ )
					{
						unit.SetTextCtrlTextData( "TXT_LVUP_ITEM_"+ addName + j.ToString(), ParamCommon.GetItemFromItemId(item[j]).GetName() );
						unit.SetTextCtrlColor( "TXT_LVUP_ITEM_" + addName + j.ToString(),
						                      ( ComUser.GetItemNum(item[j]) < itemNum[j] ) ? ComDefineData.m_TextRed : Color.white );
					}
				}
			}

		}
		else if( m_BuildType != eBuildType.SCALE )
		{
			// 施設表示（項目の大きい方）
			SetInfoViewDisp( unit, eChipInfoType.DEV_NORMAL );
			// The large panel shows cost and gained material when a cost exists. Otherwise it
			// shows the info and info2 messages and hides both icons.
			unit.SetTextCtrlTextData( "TXT_DEV_NAME", lvupName );
			if( cost != -1 )
			{
				unit.SetTextCtrlTextData( "TXT_DEV_COST_TITLE", ComMessage.GetText(ComMessage.eMesData.COMMON, 255) );
				unit.SetTextCtrlTextData( "TXT_DEV_GET_TITLE", ComMessage.GetText(ComMessage.eMesData.COMMON, 256) );
				unit.SetTextCtrlDisp( "TXT_DEV_GET_TITLE", UnitLayout2.eDISP.VISIBLE );
				unit.SetTextCtrlTextData( "TXT_DEV_COST", cost.ToString() );
				unit.SetTextCtrlTextData( "TXT_DEV_GET", getMaterial.ToString() );
				unit.SetTextCtrlDisp( "TXT_DEV_GET", UnitLayout2.eDISP.VISIBLE );
				unit.SetTextCtrlTextData( "TXT_DEV_INFO1", string.Empty );
				unit.SetTextCtrlTextData( "TXT_DEV_INFO2", string.Empty );
				unit.SetRefViewDisp( "ICON_GOLD", UnitLayout2.eDISP.VISIBLE );
				unit.SetRefViewDisp( "ICON_MATERIAL", UnitLayout2.eDISP.VISIBLE );
				if( m_BuildType == eBuildType.SCALE )
				{
					// 獲得素材を非表示
					unit.SetTextCtrlDisp( "TXT_DEV_GET_TITLE", UnitLayout2.eDISP.INVISIBLE );
					unit.SetTextCtrlDisp( "TXT_DEV_GET", UnitLayout2.eDISP.INVISIBLE );
					unit.SetRefViewDisp( "ICON_MATERIAL", UnitLayout2.eDISP.INVISIBLE );
				}
				// The cost turns red when the money held is below it.
				unit.SetTextCtrlColor( "TXT_DEV_COST", ( ComUser.MoneyRest < cost ) ? ComDefineData.m_TextRed : Color.white );
			}
			else
			{
				unit.SetTextCtrlTextData( "TXT_DEV_COST_TITLE", string.Empty );
				unit.SetTextCtrlTextData( "TXT_DEV_GET_TITLE", string.Empty );
				unit.SetTextCtrlTextData( "TXT_DEV_COST", string.Empty );
				unit.SetTextCtrlTextData( "TXT_DEV_GET", string.Empty );
				unit.SetTextCtrlTextData( "TXT_DEV_INFO1", info );
				unit.SetTextCtrlTextData( "TXT_DEV_INFO2", info2 );
				unit.SetRefViewDisp( "ICON_GOLD", UnitLayout2.eDISP.INVISIBLE );
				unit.SetRefViewDisp( "ICON_MATERIAL", UnitLayout2.eDISP.INVISIBLE );
			}
		}
		else
		{
			// 施設表示
			SetInfoViewDisp( unit, eChipInfoType.DEV_SCALE );
			// SCALE uses the simple panel: the cost with a gold icon, or else the info message.
			unit.SetTextCtrlTextData( "TXT_DEV_NAME1", lvupName );
			if( cost != -1 )
			{
				unit.SetTextCtrlTextData( "TXT_DEV_TITLE1", ComMessage.GetText(ComMessage.eMesData.COMMON, 255) );
				unit.SetTextCtrlTextData( "TXT_DEV_COST1", cost.ToString() );
				unit.SetRefViewDisp( "ICON_GOLD1", UnitLayout2.eDISP.VISIBLE );
				unit.SetTextCtrlColor( "TXT_DEV_COST1", ( ComUser.MoneyRest < cost ) ? ComDefineData.m_TextRed : Color.white);
			}
			else
			{
				unit.SetTextCtrlTextData( "TXT_DEV_TITLE1", info );
				unit.SetTextCtrlTextData( "TXT_DEV_COST1", string.Empty );
				unit.SetRefViewDisp( "ICON_GOLD1", UnitLayout2.eDISP.INVISIBLE );
			}
		}
	}

	// 建物情報の表示設定
	void SetInfoViewDisp( UnitLayout2 unit, eChipInfoType type )
	{
		// Every panel starts hidden and only the one for the type is turned on. The level-up
		// panels stay hidden here, and for FACI_NORMAL the caller shows the one it needs
		// afterwards.
		UnitLayout2.eDISP cEDisp = UnitLayout2.eDISP.INVISIBLE;
		UnitLayout2.eDISP cEDisp1 = UnitLayout2.eDISP.INVISIBLE;
		UnitLayout2.eDISP cEDisp2 = UnitLayout2.eDISP.INVISIBLE;
		UnitLayout2.eDISP cEDisp3 = UnitLayout2.eDISP.INVISIBLE;
		UnitLayout2.eDISP lvupDisp = UnitLayout2.eDISP.INVISIBLE;

		if( type == eChipInfoType.FACI_MAXLV )
		{
			cEDisp = UnitLayout2.eDISP.VISIBLE;
			cEDisp1 = UnitLayout2.eDISP.VISIBLE;
		}
		else if( type == eChipInfoType.DEV_NORMAL )
		{
			cEDisp2 = UnitLayout2.eDISP.VISIBLE;
		}
		else if( type == eChipInfoType.DEV_SCALE )
		{
			cEDisp3 = UnitLayout2.eDISP.VISIBLE;
		}

		unit.SetTextCtrlDisp( LABEL_TXT_CONST_INFO1, cEDisp );
		unit.SetRefViewDisp( "VIEW_BOX_SMALL", cEDisp1 );
		unit.SetRefViewDisp( "VIEW_DEV_INFO", cEDisp2 );
		unit.SetRefViewDisp( "VIEW_DEV_INFO1", cEDisp3 );
		for( int i = 0; i < 4; i++ )
		{
			unit.SetRefViewDisp( "VIEW_LVUP_" + i.ToString() , lvupDisp );
		}
	}

	// 指定範囲に建物があるかチェック
	bool CheckAdjacentArea( int num )
	{
		// num is the search range, and 0 or less returns false. It scans every tile of the group
		// at the sub input position and returns true when any tile passes ChkDevEnableRange. For
		// example, a 2x2 group at (3,4) tests (3,4), (4,4), (3,5) and (4,5).
		if( num <= 0 )
		{
			return false;
		}

		VillageMapMain main = m_OtherMain.MapMain;
		VillageMapData data = main.MapData;
		VillageMapGroup group = data.GetGroup( main.SubInputPosX, main.SubInputPosY );
		if( group == null )
		{
			// 建物が建っていない
			return false;
		}

		bool detailFg = false;

		int i, j;
		for( j = group.PosY; j < ( group.PosY + group.SizeY ); j++ )
		{
			for( i = group.PosX; i < ( group.PosX + group.SizeX ); i++ )
			{
				if( VillageMapCheck.Instance.ChkDevEnableRange( i, j, num ) == true )
				{
					detailFg = true;
					break;
				}
			}
		}
		return detailFg;
	}

	// ボタン使用禁止設定
	public void SetButtonUseFg( int button_no, VillageOtherMain.eButtonForbidType type , bool enable )
	{
		// button_no is an index into m_ButtonList, so this is valid only after InitStart. Tutorial
		// limits in ContButtonDispMain can still clear the enabled flag.
		m_ButtonForbidType[button_no] = type;
		m_ButtonEnableList[button_no] = enable;
	}

	// 終了要求
	public void EndReq( VillageOtherMain.eInputType type )
	{
		// The input waits in m_InputTypeReq until the close animation ends. Touch stays off so no
		// second button is taken meanwhile.
		m_InputTypeReq = type;
		m_EndReq = true;
		Close();
		m_TouchEnable = false;
	}

	// オープン
	public void Open()
	{
		// Ignored while opening or open. When reversing a close still in progress, the open runs
		// for ANIM_TIME minus m_AnimTime; with m_AnimTime at 0.05, the open runs 0.15 - 0.05 =
		// 0.10 s.
		if( m_OpenState == eOpenState.OPENING || m_OpenState == eOpenState.OPEN )
		{
			return;
		}
		m_OpenState = eOpenState.OPENING;
		float animetime = ANIM_TIME;
		// 演出中か
		if( m_Screen.IsPlayAnime( UNIT_BASE ) )
		{
			animetime = ANIM_TIME - m_AnimTime;
		}
		m_Screen.SetAnime( UNIT_BASE, ANIM_OPEN, animetime, true );
		m_TouchEnable = false;

		// SE再生
		ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
	}

	// クローズ
	public void Close()
	{
		if( m_OpenState == eOpenState.CLOSING || m_OpenState == eOpenState.CLOSE )
		{
			return;
		}
		m_OpenState = eOpenState.CLOSING;
		float animetime = ANIM_TIME;
		// 演出中か
		if( m_Screen.IsPlayAnime( UNIT_BASE ) )
		{
			// When reversing an open still in progress, the close runs for the time opened so far.
			// An open that has run 0.06 s closes over 0.06 s.
			animetime = m_AnimTime;
		}
		m_Screen.SetAnime( UNIT_BASE, ANIM_CLOSE, animetime, true );
		m_TouchEnable = false;

		// SE再生
		ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
	}

	// 終了しているか
	public bool IsClose()
	{
		// True only once the close animation has ended, not while it is still playing.
		return m_OpenState == eOpenState.CLOSE;
	}

	// 表示設定
	public void SetDisp( bool disp )
	{
		// While hidden, ContMain returns NONE without updating or drawing, and the texts are
		// cleared at once.
		m_Disp = disp;
		if( !disp )
		{
			ResetText();
		}
	}

	// タッチ可能かを設定する
	public void SetTouchEnable(bool enable)
	{
		m_TouchEnable = enable;
	}

	// リセットテキスト
	public void ResetText()
	{
		// Clears every text control that InitFlashData created. It does nothing when the base unit
		// is missing.
		UnitLayout2 unit = m_Screen.GetUnit( UNIT_BASE, true );
		if( unit != null )
		{
			(unit.GetRefView( LABEL_TXT_CONST_INFO1, true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_NAME", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_COST_TITLE", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_GET_TITLE", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_COST", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_GET", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_INFO1", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_INFO2", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_NAME1", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_TITLE1", true ) as TextView2).ResetText();
			(unit.GetRefView( "TXT_DEV_COST1", true ) as TextView2).ResetText();

			// Mirrors the creation loop in InitFlashData: panel i has i item labels plus a title
			// when i is above 0, so the names must match.
			for( int i = 0; i < 4; i++ )
			{
				string addNum = i.ToString();
				(unit.GetRefView( "TXT_LVUP_FACI_NAME_" + addNum, true ) as TextView2).ResetText();
				(unit.GetRefView( "TXT_LVUP_MAT_TITLE_" + addNum, true ) as TextView2).ResetText();
				(unit.GetRefView( "TXT_LVUP_MAT_"+ addNum, true ) as TextView2).ResetText();
				if( i > 0 )
				{
					(unit.GetRefView( "TXT_LVUP_ITEM_TITLE_"+ addNum, true ) as TextView2).ResetText();
					for( int j = 0; j < i; j++ )
					{
						(unit.GetRefView( "TXT_LVUP_ITEM_"+ addNum + j.ToString(), true ) as TextView2).ResetText();
					}
				}
			}
		}
	}

	// 外部連携用予約関数
	public void ContGuiMain()
	{
	}
}
