/*
 * Runs a small modal dialog window on the 2D layout system. One of the InitStart overloads
 * allocates the views, loads the window layouts, chooses the visible buttons from an eLayoutType
 * and fills the message text. The caller then drives the window by calling ContMain once per
 * frame, plus OnGUI for the search-input layout. ContMain opens the window with the ON animation
 * and routes clicks through a UICManager, whose callbacks record the pressed button in m_InputType
 * and play a sound. A closing button or the auto-close countdown clears m_DispReq, so the OFF
 * animation runs and m_DispFg drops. GetInputButton reports the button only after the window has
 * fully closed; the caller then clears it with SetInputButtonClear and releases everything with
 * SetFinish.
 */
using UnityEngine;

/// <summary>
/// 描画２Ｄ共通コンポーネント汎用ウインドウ
/// </summary>
public class ComDisp2DComSWindow
{
	//! 初期レイヤー
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.CEN_TOP ;
	/// <summary>
	/// Length of the open/close animation, handed to StartAllAnimation each time the animation step
	/// changes in ContMain.
	/// </summary>
	private const float DISP_ANIME_SEC = 0.1f ;

	/// <summary>
	/// Main and shadow font prefabs taken from SystemManager in InitStart; InitFlashData gives them
	/// draw depths one layer apart (main at m_Layer + 1, shadow at m_Layer).
	/// </summary>
	private FontObject.PrefabObject	m_PrefabFont1 ;
	private FontObject.PrefabObject	m_PrefabFont2 ;
	/// <summary>
	/// Indexed by eLayoutAnime: MAIN is the layout actually drawn and animated, while OFF and ON
	/// only serve as animation sources that are copied into MAIN when the step changes.
	/// </summary>
	private Layout[]				m_LayoutAnime ;		// フラッシュアニメ管理
	/// <summary>
	/// Holds every text, image and button view; InitFlashData hangs its root inside the MAIN
	/// layout's win_alart view, so the open/close animation moves the whole window.
	/// </summary>
	private Layout					m_LayoutBase ;		// フラッシュアニメ管理
	private UICManager				m_UicManagerBase ;
	/// <summary>
	/// Each view array is sized by its enum's NUM and indexed by that enum; InitFlashData fills it
	/// from its name table in the same order.
	/// </summary>
	private TextView[]				m_ViewText ;		// ビューテキスト管理
	private ImageView[]				m_ViewImage ;		// ビューイメージ管理
	private AbsoluteLayout[]		m_AbLayout ;
	private EditTextView			m_ViewEditText ;
	private UvData_And_Texture[]	m_TexUVDataButton ;		// ボタンのテクスチャ
	private eLayoutType				m_LayoutType ;		// 表示レイアウトタイプ
	private string[]				m_TextData ;
	private string[]				m_ButTextData ;
	/// <summary>
	/// Per-button sound request indexed by eAbLayout: -1 plays nothing, 0 or more is cast to
	/// ComSound.eSeList and played, and the -2 set by InitStart (or any value below -1) plays the
	/// default sound.
	/// </summary>
	private int[]					m_SeReq ;
	/// <summary>
	/// Read only inside InitFlashData, so SetLayer takes effect on the next InitStart, not on a
	/// window already built.
	/// </summary>
	private Render2DManager.eLayer	m_Layer = DEFAULT_LAYER ;
	/// <summary>
	/// Last button pressed; it stays set after the window closes until SetInputButtonClear or the
	/// next InitStart resets it to NONE.
	/// </summary>
	private eAbLayout				m_InputType = eAbLayout.NONE ;
	private int						m_CntDisp ;
	/// <summary>
	/// m_DispFg is the actual shown state and m_DispReq the wanted state; ContMain moves the first
	/// toward the second, with an animation in between.
	/// </summary>
	private bool					m_DispFg ;
	private bool					m_DispReq ;
	/// <summary>
	/// Current and requested animation step; ContMain restarts the MAIN animation whenever the two
	/// differ and then copies in the requested one.
	/// </summary>
	private eLayoutAnime			m_LayoutAnimeStep = eLayoutAnime.OFF ;
	private eLayoutAnime			m_LayoutAnimeStepReq = eLayoutAnime.OFF ;
	/// <summary>
	/// Frames left before auto close, counted down in ContMain only while m_AutoNotCloseFg is set;
	/// SetAutoCloseRestSec sets both.
	/// </summary>
	private int						m_AutoCloseRest = -1 ;
	private bool					m_AutoNotCloseFg ;

	/// <summary>
	/// Maps an eAbLayout value, used as an index, to the image view that carries that button's
	/// texture. Only BUTTON_DECIDE and BUTTON_CANCEL have one, and ICON_ITEM at index 7 lies past
	/// the seven entries, which SetButtonTexture checks for.
	/// </summary>
	private eViewImage[] m_ConvAbLayoutToViewImage = new eViewImage[]
	{
		eViewImage.BUTTON1 ,	// BUTTON_DECIDE
		eViewImage.BUTTON2 ,	// BUTTON_CANCEL
		eViewImage.NONE ,	// BUTTON_OK
		eViewImage.NONE ,	// BUTTON_EXit
		eViewImage.NONE ,	// BUTTON_SRCH_START
		eViewImage.NONE ,	// BUTTON_SRCH_INPUT
		eViewImage.NONE 	// BUTTON_SELECT1_1
	} ;

	/// <summary>
	/// パラメータ
	/// </summary>
	private enum eViewText
	{
		/// <summary>
		/// Order must match l_strText in InitFlashData, which binds view i to the i-th name.
		/// </summary>
		ALART_TEXT,
		SEARCH_TERMS,
		SEARCH_INPUT,
		SELECT1_1,
		ITEM_TEXT,
		BUTTON1 ,
		BUTTON2 ,

		NUM ,
	}
	/// <summary>
	/// Values double as indexes into m_AbLayout, m_SeReq and the l_strButton rows, so the order
	/// must match that table; NONE marks no input.
	/// </summary>
	public enum eAbLayout
	{
		NONE = -1 ,
		BUTTON_DECIDE = 0 ,
		BUTTON_CANCEL = 1 ,
		BUTTON_OK = 2 ,
		BUTTON_EXIT = 3 ,
		BUTTON_SRCH_START = 4 ,
		BUTTON_SRCH_INPUT = 5 ,
		BUTTON_SELECT1_1 = 6 ,
		ICON_ITEM = 7 ,

		NUM ,
	}

	// ビューイメージ
	private enum eViewImage
	{
		/// <summary>
		/// Order must match l_strImage in InitFlashData; ITEM_ICON is index 0, which the item and
		/// weapon InitStart overloads write as m_ViewImage[0].
		/// </summary>
		NONE = -1,
		ITEM_ICON ,
		BUTTON1 ,
		BUTTON2 ,

		NUM ,
	}

	// ボタン用テクスチャ
	public enum eButtonTexNo
	{
		/// <summary>
		/// Index into m_TexUVDataButton, which is filled from l_strTexUVButton in the same order.
		/// </summary>
		DOWNLOAD = 0 ,

		NUM ,
	}

	private enum eLayoutAnime
	{
		/// <summary>
		/// MAIN is index 0, which is why m_LayoutAnime[0] elsewhere means the drawn layout.
		/// </summary>
		MAIN = 0 ,
		OFF ,
		ON ,
		
		NUM ,
	}

	/// <summary>
	/// レイアウト
	/// </summary>
	public enum eLayoutType
	{
		/// <summary>
		/// Chooses which buttons SetDispStart enables; the ITEM and WEAPON variants enable the same
		/// buttons and differ only in how InitStart picks the icon.
		/// </summary>
		EXIT_ONLY = 0 ,
		OK_ONLY ,
		SELECT ,
		EXIT_SELECT ,
		TEXT_SEARCH_INPUT ,
		SELECT_BUTTON1 ,
		ITEM_SELECT ,
		ITEM_OK_ONLY ,
		ITEM_EXIT_ONLY ,
		WEAPON_SELECT ,
		WEAPON_OK_ONLY ,
		WEAPON_EXIT_ONLY ,
		WINDOW_ONLY ,

		NUM ,
	}

	/// <summary>
	/// True from the frame ContMain starts opening until the close animation has finished.
	/// </summary>
	public bool DispFg
	{
		get{ return m_DispFg ; }
	}
	public bool DispReq
	{
		get{ return m_DispReq ; }
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart()
	{
		// A window that is still shown is left untouched, so a second InitStart cannot rebuild it
		// mid-display.
		if( m_DispFg == true )
		{
			return ;
		}

		// Every array is reallocated here, so SetSeReq, SetButtonText and SetButtonTexture work
		// only after InitStart has run.
		m_LayoutAnime		= new Layout[(int)eLayoutAnime.NUM] ;
		m_LayoutBase		= new Layout() ;
		m_UicManagerBase	= new UICManager() ;
		m_ViewText			= new TextView[(int)eViewText.NUM] ;
		m_ViewImage			= new ImageView[(int)eViewImage.NUM] ;
		m_AbLayout			= new AbsoluteLayout[(int)eAbLayout.NUM] ;
		m_TexUVDataButton	= new UvData_And_Texture[(int)eButtonTexNo.NUM] ;
		
		m_TextData			= new string[(int)eViewText.NUM] ;
		m_ButTextData		= new string[(int)eAbLayout.NUM] ;;
		m_SeReq				= new int[(int)eAbLayout.NUM] ;
		
		for( int i = 0; i < m_LayoutAnime.Length; i ++ )
		{
			m_LayoutAnime[i] = new Layout() ;
		}
		for( int i = 0; i < m_SeReq.Length; i ++ )
		{
			// -2 means "use the default sound" in the button callbacks.
			m_SeReq[i] = -2 ;
		}
		
		m_InputType = eAbLayout.NONE;
		
		m_DispFg			= false ;
		// Requesting display while m_DispFg is still false makes the next ContMain start the open
		// sequence.
		m_DispReq			= true ;
		// Auto close is turned off by every InitStart, so SetAutoCloseRestSec has to be called
		// after it.
		m_AutoNotCloseFg	= false ;
		
		m_CntDisp = 0 ;

		// フォント取得
		m_PrefabFont1		= SystemManager.Instance.FontPrefab ;
		m_PrefabFont2		= SystemManager.Instance.ShadowFontPrefab ;
		
		// アニメ流し開始
		m_LayoutAnimeStep	= eLayoutAnime.OFF ;
		// Step and request now differ, so the first ContMain restarts the MAIN animation from the
		// ON source.
		m_LayoutAnimeStepReq= eLayoutAnime.ON ;
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart( eLayoutType layout , int text_no , params object[] args )
	{
		if( m_DispFg == true )
		{
			return ;
		}
		
		// 初期化
		InitStart() ;
		
		// レイアウトに応じたデータを選択させる
		m_LayoutType = layout ;
		
		// 指定文章の取得
		if( text_no < 0 )
		{
			// A negative text_no means the text itself is passed as args[0]; it must be a string,
			// or the cast throws.
			m_TextData[0] = (string)args[0] ;
		}
		else
		{
			m_TextData[0] = ComMessage.GetText( ComMessage.eMesData.COMMON , text_no , args ) ;
		}
		// InitFlashData ends in SetDispStart, which empties every text view, so the text is
		// written to the view only after it returns; reversing the order would leave the window
		// blank.
		InitFlashData() ;
		
		// ビューにセット
		{
			m_ViewText[0].Text = m_TextData[0] ;
		}
	}


	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart( eLayoutType layout , int item_no , int text_no , params object[] args )
	{
		if( m_DispFg == true )
		{
			return ;
		}
		
		// 初期化
		InitStart() ;
		
		// レイアウトに応じたデータを選択させる
		m_LayoutType = layout ;
		
		// 指定文章の取得
		m_TextData[(int)eViewText.ITEM_TEXT] = ComMessage.GetText( ComMessage.eMesData.COMMON , text_no , args ) ;
		// Same order as the other overloads: build the views first, then fill the ITEM_TEXT view
		// after SetDispStart has cleared it.
		InitFlashData() ;
		
		// ビューにセット
		{
			m_ViewText[(int)eViewText.ITEM_TEXT].Text = m_TextData[(int)eViewText.ITEM_TEXT] ;
		}
		
		// アイコンの設定
		{
			// The item's ICON_NO is 1-based: icon number n uses TexUVDataItemIcon[n - 1], so 1
			// picks entry 0, while 0 or a number past the table leaves the icon view without a new
			// texture.
			int texture_no = ParamCommon.GetItemFromItemId(item_no).GetParam(ParamItem.ICON_NO) ;
			if( 0 <= texture_no -1 && texture_no -1 < ComDisp2DMain.Instance.TexUVDataItemIcon.Length )
			{
				m_ViewImage[0].SetTexture( ComDisp2DMain.Instance.TexUVDataItemIcon[texture_no -1] , false ) ;
			}
		}
	}


	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStartWeapon( eLayoutType layout , int item_no , int text_no , params object[] args )
	{
		if( m_DispFg == true )
		{
			return ;
		}
		
		// 初期化
		InitStart() ;
		
		// レイアウトに応じたデータを選択させる
		m_LayoutType = layout ;

		// 指定文章の取得
		m_TextData[(int)eViewText.ITEM_TEXT] = ComMessage.GetText( ComMessage.eMesData.COMMON , text_no , args ) ;
		InitFlashData() ;

		// ビューにセット
		{
			m_ViewText[(int)eViewText.ITEM_TEXT].Text = m_TextData[(int)eViewText.ITEM_TEXT] ;
		}

		// アイコンの設定
		{
			int texture_no ;
			
			// 種別によってアイコン画像を変更する.
			eWeaponKind	wepon_type = (eWeaponKind)ParamCommon.GetWeapon(item_no).GetParam(ParamWeapon.KIND) ;
			// The icon depends only on the weapon's kind, each kind mapped to a fixed icon number;
			// SPEAR and any kind not listed share the default.
			switch( wepon_type )
			{
				case eWeaponKind.AXE :		texture_no = 56 ;	break ;
				case eWeaponKind.SWORD :	texture_no = 57 ;	break ;
				case eWeaponKind.SHIELD :	texture_no = 59 ;	break ;
				case eWeaponKind.BOW :		texture_no = 58 ;	break ;
				case eWeaponKind.HAMMER :	texture_no = 60 ;	break ;
				case eWeaponKind.SPEAR :
				default:					texture_no = 56 ;	break ;
			}
			
			// Same 1-based bounds check as the item overload.
			if( 0 <= texture_no -1 && texture_no -1 < ComDisp2DMain.Instance.TexUVDataItemIcon.Length )
			{
				m_ViewImage[0].SetTexture( ComDisp2DMain.Instance.TexUVDataItemIcon[texture_no -1] , false ) ;
			}
		}
	}

	/// <summary>
	/// 初期化開始
	/// </summary>
	public void InitStart( eLayoutType layout , string text1 )
	{
		if( m_DispFg == true )
		{
			return ;
		}
		
		// 初期化
		InitStart() ;
		
		// レイアウトに応じたデータを選択させる
		m_LayoutType = layout ;
		
		// 指定文章の取得
		m_TextData[(int)eViewText.SELECT1_1] = text1 ;
		// The given string is used as is, with no message lookup, and goes to the SELECT1_1 text
		// view once SetDispStart has cleared it.
		InitFlashData() ;
		
		// ビューにセット
		{
			m_ViewText[(int)eViewText.SELECT1_1].Text = m_TextData[(int)eViewText.SELECT1_1] ;
		}
	}

	/// <summary>
	/// Call only after the window has closed. It releases the views, so ContMain must not run
	/// afterwards until InitStart is called again.
	/// </summary>
	public void SetFinish()
	{
		// 初期化されてなかったら処理しない
		if( m_LayoutAnime == null )
		{
			// m_LayoutAnime is null before the first InitStart and after an earlier SetFinish, so
			// extra calls do nothing.
			return ;
		}
		
		// 各ポインタ初期化
		for( int i = 0; i < m_LayoutAnime.Length; i ++ )
		{
			// Each layout is destroyed and its list cleared before the references are dropped.
			m_LayoutAnime[i].Destroy() ;
			m_LayoutAnime[i].ClearList() ;
		}
		m_LayoutBase.Destroy() ;
		m_LayoutBase.ClearList() ;
		m_UicManagerBase.Clear() ;

		for( int i = 0; i < m_LayoutAnime.Length; i ++ )
		{
			m_LayoutAnime[i] = null ;
		}
		m_LayoutAnime			= null ;
		m_LayoutBase			= null ;
		m_UicManagerBase		= null ;
		m_ViewText				= null ;
		m_AbLayout				= null ;
		m_TexUVDataButton		= null ;
		m_SeReq					= null ;

		// 初期化フラグを下ろす
		m_DispFg = false ;
	}

	/// <summary>
	/// 表示
	/// </summary>
	public void InitFlashData()
	{
		// layoutデータ初期設定

		// 中央用データ
		// テキスト
		string[] l_strText = new string[]
		{
			"alart_text" ,
			"search_terms_exam" ,
			"tx_view_srch_term" ,
			"tx_select_name" ,			// 1-1
			"tx_item_exam" ,			// ITEM_ID
			"tx_btn_1" ,
			"tx_btn_2"
		} ;
		// テクスチャ
		string[] l_strImage = new string[]
		{
			"com_item_ico_001" ,
			"btn_tx_win_alart_yes" ,
			"btn_tx_win_alart_no"
		} ;
		
		// Rows follow eAbLayout order. Column 0 is the view id bound into m_AbLayout and used for
		// the button's UIC, and column 1 is the second name passed to BaseUIC. The ICON_ITEM row
		// gets a view but no UIC, because the callback table below is one row shorter.
		string[,] l_strButton = new string[,]
		{
			{ "btn_yes_0" , "btn_s04_01" } ,		// BUTTON_YES
			{ "btn_no_0" , "btn_s04_02" } ,			// BUTTON_NO
			{ "btn_ok_0" , "btn_s04" } ,			// BUTTON_OK
			{ "btn_close_0" , "btn_00_6" } ,		// BUTTON_CLOSE
			{ "btn_srch_start" , "btn_s04_2" } ,	// BUTTON_SEARCH_START
			{ "btn_srch_input" , "btn_03" } ,		// BUTTON_SRCH_INPUT
			{ "btn_select1" , "btn_sel" } ,			// BUTTON_SELECT1_1
			{ "item_exam" , null } ,				// ICON_ITEM
		} ;
		
		// One callback per button row, in eAbLayout order; its length of 7 sets how many UICs are
		// made.
		BaseUIC.UICEventerCall[] l_CallbackButton = new BaseUIC.UICEventerCall[]
		{
			new BaseUIC.UICEventerCall( ContCbButtonDecide ) ,		// BUTTON_YES
			new BaseUIC.UICEventerCall( ContCbButtonCancel ) ,		// BUTTON_NO
			new BaseUIC.UICEventerCall( ContCbButtonOk ) ,			// BUTTON_OK
			new BaseUIC.UICEventerCall( ContCbButtonExit ) ,		// BUTTON_CLOSE
			new BaseUIC.UICEventerCall( ContCbButtonSrchStart ) ,	// BUTTON_SEARCH_START
			new BaseUIC.UICEventerCall( ContCbButtonSrchInput ) ,	// BUTTON_SRCH_INPUT
			new BaseUIC.UICEventerCall( ContCbButtonSelect11 ) ,	// BUTTON_SELECT1_1
		} ;
		
		// ボタン
		string[] l_strTexUVButton = new string[]
		{
			"btn_tx_win_alart_dl"
		} ;
		

		// ウインドウアニメデータを読み込んだら次の処理へ.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache( "Layout/layout/win_alart/win_alart_st_off_layout" ) ;
		// MAIN and OFF read the same layout file and ON a different one; MAIN is the only one
		// given a draw layer and made visible.
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache( "Layout/layout/win_alart/win_alart_st_off_layout" ) ;
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache( "Layout/layout/win_alart/win_alart_st_on_layout" ) ;
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer( m_Layer ) ;
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp( true ) ;
		
		// 中央用.
		// フォント設定.
		m_LayoutBase.FontPrefab				= m_PrefabFont1 ;
		// Main font one layer above m_Layer and shadow font at m_Layer, so the two get separate
		// depths.
		m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer + 1 ) ) ;
		m_LayoutBase.ShadowFontPrefab		= m_PrefabFont2 ;
		m_LayoutBase.ShadowFontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) ) ;
		
		m_LayoutBase.ReadXmlWithCache( "Layout/layout/win_alart/win_common_s_layout" ) ;
		// The window's packed texture and its UV list are loaded here; the UV list both skins
		// m_LayoutBase and supplies the button textures below.
		TextureChain l_TC = TextureChain.CreateTextureChain( ResourceManager.Instance.Load( "Layout/tex/win_alart_pack" ) ) ;
		// 共通ウインドウ用UVリスト
		TexUVList l_TUList = new TexUVList() ;
		l_TUList.InitTex( "Layout/tex/win_alart_pack_uvlist" , l_TC ) ;
		// テクスチャをレイアウトにセット
		m_LayoutBase.SettingTexture( l_TUList ) ;
		// 優先度を設定
		m_LayoutBase.SetDrawLayer( m_Layer ) ;
		// 表示オン
		m_LayoutBase.SetDisp( true ) ;
		
		//--------------------------
		// ボタン用
		//--------------------------
		// UVデータとテクスチャの紐付け
		for( int i = 0; i < m_TexUVDataButton.Length; i ++ )
		{
			// One UV entry per eButtonTexNo, looked up by name in the same order.
			m_TexUVDataButton[i] = l_TUList.GetUVDataAndTexture( l_strTexUVButton[i] ) ;
		}

		// テクスト紐づけ
		for( int i = 0; i < m_ViewText.Length; i ++ )
		{
			// Views are looked up by id and cast; every text view is switched to sprite drawing,
			// enabled, emptied and allowed color codes in its text.
			m_ViewText[i] = m_LayoutBase.FindViewFromId( l_strText[i] ) as TextView ;
			m_ViewText[i].DrawMode = ViewBase.EDrawMode.sprite ;
			m_ViewText[i].enabled = true ;
			m_ViewText[i].Text = string.Empty ;
			
			// カラーｺｰﾄﾞ表記許可
			m_ViewText[i].SetRichColorUse() ;
		}
		// イメージ
		for( int i = 0; i < m_ViewImage.Length; i ++ )
		{
			m_ViewImage[i] = m_LayoutBase.FindViewFromId( l_strImage[i] ) as ImageView ;
		}
		// ボタン
		for( int i = 0; i < m_AbLayout.Length; i ++ )
		{
			m_AbLayout[i] = m_LayoutBase.FindViewFromId( l_strButton[i,0] ) as AbsoluteLayout ;
		}
		
		// The search field is drawn through Unity's immediate-mode GUI, which is why OnGUI calls
		// GUITextDraw for the search layout.
		m_ViewEditText = m_LayoutBase.FindViewFromId( "tx_input_srch_term" ) as EditTextView ;
		m_ViewEditText.GuiTextField = true ;
		m_ViewEditText.DrawMode = ViewBase.EDrawMode.gui ;
	
		// ウインドウレイアウト取得
		AbsoluteLayout l_layout = m_LayoutAnime[0].FindViewFromId( "win_alart" ) as AbsoluteLayout ;
		// レイアウトに下記を登録.
		l_layout.AddView( m_LayoutBase.Root ) ;
		
		// ボタンＵＩＣのコールバック登録
		for( int i = 0; i < l_CallbackButton.Length; i ++ )
		{
			// Button i gets the i-th callback on its ReleaseIn event.
			BaseUIC l_Button = new BaseUIC( m_LayoutBase , l_strButton[i,0] , l_strButton[i,1] ) ;
			l_Button.SetEventCallObject( BaseUIC.eEventType.ReleaseIn , l_CallbackButton[i] ) ;
			m_UicManagerBase.AddUIC( l_Button ) ;
		}
		
		// button設定
		m_UicManagerBase.SetDelayCallbackFrm( 6 ) ;
		// Input is enabled at once, but ContMain only updates the manager while the window is
		// shown.
		m_UicManagerBase.AddRootLayout( m_LayoutBase , 0 ) ;
		m_UicManagerBase.InputEnable = true ;
		
		// ボタン用データ初期化
		for( int i = 0; i < m_ButTextData.Length; i ++ )
		{
			m_ButTextData[i] = string.Empty ;
		}
		
		// 表示設定.
		SetDispStart() ;

		return ;
	}

	/// <summary>
	/// 表示データをクリアしておく
	/// </summary>
	private void SetTextDataClear()
	{
		// Empties every text view and the edit field; SetDispStart calls this, which is why the
		// InitStart overloads set their text afterwards.
		for( int i = 0; i < m_ViewText.Length; i ++ )
		{
			m_ViewText[i].Text = string.Empty ;
		}
		m_ViewEditText.Text = string.Empty ;
	}

	/// <summary>
	/// 表示開始設定.
	/// </summary>
	private void SetDispStart()
	{
		// 値クリア
		SetTextDataClear() ;
		
		// 初期値はオフする.
		for( int i = 0; i < m_AbLayout.Length; i ++ )
		{
			// All buttons and the edit field start disabled, then the switch enables only those
			// the layout type needs; WINDOW_ONLY enables none.
			m_AbLayout[i].enabled = false ;
		}
		m_ViewEditText.enabled = false ;
		
		switch( m_LayoutType )
		{
			case eLayoutType.EXIT_ONLY :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true ;
			}
			break ;
			
			case eLayoutType.OK_ONLY :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled = true ;
			}
			break ;
			
			case eLayoutType.SELECT :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true ;
			}
			break ;
			
			case eLayoutType.EXIT_SELECT :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true ;
			}
			break ;
			
			case eLayoutType.TEXT_SEARCH_INPUT :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_SRCH_START].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_SRCH_INPUT].enabled = true ;
				// Only this layout enables the edit field, matching the OnGUI check for
				// TEXT_SEARCH_INPUT.
				m_ViewEditText.enabled = true ;
			}
			break ;

			case eLayoutType.SELECT_BUTTON1 :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_SELECT1_1].enabled = true ;
			}
			break ;
			
			case eLayoutType.ITEM_SELECT :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true ;
				m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true ;
			}
			break ;
			
			case eLayoutType.ITEM_OK_ONLY :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled = true ;
				m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true ;
			}
			break ;
			
			case eLayoutType.ITEM_EXIT_ONLY :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true ;
				m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true ;
			}
			break ;
			
			case eLayoutType.WEAPON_SELECT :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_DECIDE].enabled = true ;
				m_AbLayout[(int)eAbLayout.BUTTON_CANCEL].enabled = true ;
				m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true ;
			}
			break ;
			
			case eLayoutType.WEAPON_OK_ONLY :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_OK].enabled = true ;
				m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true ;
			}
			break ;
			
			case eLayoutType.WEAPON_EXIT_ONLY :
			{
				m_AbLayout[(int)eAbLayout.BUTTON_EXIT].enabled = true ;
				m_AbLayout[(int)eAbLayout.ICON_ITEM].enabled = true ;
			}
			break ;
			case eLayoutType.WINDOW_ONLY :
			{
					
			}
			break;
		}
	}

	// *************************************
	// 共通ボタンＵＩＣ用コールバック
	// *************************************
	private void ContCbButtonDecide()
	{
		// Every callback records its button, then picks the sound from m_SeReq: -1 is silent, 0 or
		// more plays that specific SE, and anything else plays the default.
		m_InputType = eAbLayout.BUTTON_DECIDE ;
		
		// SE再生
		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetOk() ;
		}
	}

	// *************************************
	private void ContCbButtonCancel()
	{
		// Cancel is the only button whose default sound is SetCancel rather than SetOk.
		m_InputType = eAbLayout.BUTTON_CANCEL ;
		
		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetCancel() ;
		}
	}

	// *************************************
	private void ContCbButtonOk()
	{
		m_InputType = eAbLayout.BUTTON_OK ;

		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetOk() ;
		}
	}

	// *************************************
	private void ContCbButtonExit()
	{
		m_InputType = eAbLayout.BUTTON_EXIT ;
		
		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetOk() ;
		}
	}

	// *************************************
	private void ContCbButtonSrchStart()
	{
		m_InputType = eAbLayout.BUTTON_SRCH_START ;
		
		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetOk() ;
		}
	}

	// *************************************
	private void ContCbButtonSrchInput()
	{
		// Recorded like the others, but ChkDispClear does not close the window for this button, so
		// the search input stays open.
		m_InputType = eAbLayout.BUTTON_SRCH_INPUT ;
		
		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetOk() ;
		}
	}

	// *************************************
	private void ContCbButtonSelect11()
	{
		m_InputType = eAbLayout.BUTTON_SELECT1_1 ;
		
		if( m_SeReq[(int)m_InputType] == -1 )
		{
			;
		}
		else
		if( m_SeReq[(int)m_InputType] > -1 )
		{
			ComSound.PlaySe( (ComSound.eSeList)m_SeReq[(int)m_InputType] ) ;
		}
		else
		{
			ComSound.SetOk() ;
		}
	}

	/// <summary>
	/// 入力内容によるダイアログのクリア
	/// </summary>
	private void ChkDispClear()
	{
		// Every recorded button except BUTTON_SRCH_INPUT requests closing; NONE and ICON_ITEM
		// leave the request as is. This runs before m_UicManagerBase.Update in ContMain, so a
		// click recorded during an update is acted on in the following frame.
		if( m_InputType == eAbLayout.BUTTON_EXIT )
		{
			m_DispReq = false ;
		}
		if( m_InputType == eAbLayout.BUTTON_OK )
		{
			m_DispReq = false ;
		}
		if( m_InputType == eAbLayout.BUTTON_DECIDE )
		{
			m_DispReq = false ;
		}
		if( m_InputType == eAbLayout.BUTTON_CANCEL )
		{
			m_DispReq = false ;
		}
		if( m_InputType == eAbLayout.BUTTON_SRCH_START )
		{
			m_DispReq = false ;
		}
		if( m_InputType == eAbLayout.BUTTON_SELECT1_1 )
		{
			m_DispReq = false ;
		}
	}

	/// <summary>
	/// メッセージ入力ウインドウ表示
	/// </summary>
	private void ContMesInputWindowDisp()
	{
		// Nothing is drawn unless the window is currently shown.
		if( m_DispFg == false )
		{
			return ;
		}
		
		// Unity's GUI.depth orders OnGUI drawing between scripts; lower values are drawn on top.
		GUI.depth = 3;
		
		// レイアウトを表示.
		m_LayoutBase.GUITextDraw() ;

		string input_text = m_ViewEditText.Text ;
		// On every GUI pass the typed text is flattened to one line, passed through the NG word
		// check and written back, so GetInputTextString sees the filtered text; a line break typed
		// between ab and cd yields abcd.
		input_text = input_text.Replace( "\r" , string.Empty ) ;
		input_text = input_text.Replace( "\n" , string.Empty ) ;
		ComNgWord.ChkNgWord( ref input_text , ComNgWord.eSearchType.ALL ) ;
		m_ViewEditText.Text = input_text ;
	}

	// *******************************************************************
	public void ContMain()
	{
		// Countdown example: SetAutoCloseRestSec(2) at 30 frames per second sets 60, so the close
		// request is raised on the 60th call after it.
		if( m_AutoNotCloseFg == true )
		{
			m_AutoCloseRest -- ;
			if( m_AutoCloseRest <= 0 )
			{
				m_DispReq = false ;
			}
		}
		
		//--------------------------
		// 表示フラグ処理
		//--------------------------
		if( m_DispReq == false )
		{
			// 自分表示していたら閉じるアニメ
			if( m_DispFg == true )
			{
				// 閉じるアニメしていなかったら終了
				if( m_LayoutAnimeStepReq == eLayoutAnime.OFF )
				{
					// アニメ終了したら
					if( m_LayoutAnime[0].CheckAnimation() == false )
					{
						// The first closing frame only switches the request to OFF and plays the
						// close sound. From the next frame on, the window waits here until
						// CheckAnimation on MAIN reports no running animation, then hides MAIN and
						// drops m_DispFg.
						m_LayoutAnime[0].SetDisp( false ) ;
						m_LayoutAnimeStep = eLayoutAnime.OFF ;
						m_DispFg = false ;
					}
				}
				else
				{
					// 閉じるアニメに変更
					m_LayoutAnimeStepReq = eLayoutAnime.OFF ;
					// クローズASE再生
					ComSound.SetWindowClose() ;
				}
			}
		}
		else
		{
			// Opening takes one frame: the request switches to ON, MAIN is shown, the open sound
			// plays and m_DispFg is set at once; the animation check below starts the ON animation
			// in the same call.
			if( m_DispFg == false )
			{
				m_LayoutAnimeStepReq = eLayoutAnime.ON ;

				// 開くアニメ
				m_LayoutAnime[0].SetDisp( true ) ;
				// オープンASE再生
				ComSound.SetWindowOpen() ;

				m_DispFg = true ;
			}
		}

		// Counts ContMain calls since InitStart.
		Utility.AddCount( ref m_CntDisp , 1 ) ;


		//--------------------------
		// 表示中のみ入力処理
		//--------------------------
		if( m_DispFg == true )
		{
			//---------------------------------------
			// ボタンＵＩＣ設定.
			// タッチ情報取得
			if( AppEnv.ChkPc() == true )
			{
				// On PC the mouse position is passed to the UIC manager as the cursor-over
				// position before the update.
				int l_x, l_y ;
				TouchManager.Instance.GetMousePos( out l_x , out l_y ) ;
				m_UicManagerBase.SetCursorOverPos( l_x, l_y ) ;
			}

			ChkDispClear() ;
			
			m_UicManagerBase.Update( true , true ) ;
		}

		
		//--------------------------
		// アニメチェック
		//--------------------------
		// アニメが指定の状態でなかったら
		if( m_LayoutAnimeStep != m_LayoutAnimeStepReq )
		{
			// When the step changes, MAIN's animations are reset and started with DISP_ANIME_SEC,
			// then taken from the ON or OFF source layout; the close path depends on this running
			// in the same frame the request changes.
			m_LayoutAnimeStep = m_LayoutAnimeStepReq ;
			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation() ;
			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation( DISP_ANIME_SEC ) ;
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout( m_LayoutAnime[(int)m_LayoutAnimeStep] ) ;
		}
		
		// レイアウトフレーム処理
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation( AppEnv.GetFrameSec() ) ;
		// MAIN is animated by the frame's elapsed seconds, updated and drawn on every call,
		// whether or not the window is shown.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll() ;
		// レイアウト描画
		m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw() ;
		
		return ;
	}
	
	/// <summary>
	/// ボタン入力取得(使用したらクリアしてください)
	/// </summary>
	public eAbLayout GetInputButton()
	{
		// The pressed button is reported only once the window has finished closing; while it is
		// shown or closing, NONE comes back. The value stays until SetInputButtonClear, so a
		// caller polling every frame sees it repeatedly.
		if( m_DispFg == false )
		{
			return m_InputType ;
		}

		return eAbLayout.NONE ;
	}
	
	/// <summary>
	/// 入力ボタンをクリア
	/// </summary>
	public void SetInputButtonClear()
	{
		m_InputType = eAbLayout.NONE ;
	}

	/// <summary>
	/// 後入力されているかもしれない文字列を返す
	/// </summary>
	public string GetInputTextString()
	{
		// Returns an empty string when the edit view was never bound.
		string ret_string = string.Empty ;
		if( m_ViewEditText != null )
		{
			ret_string = m_ViewEditText.Text ;
		}
		return ret_string ;
	}
	
	/// <summary>
	/// レイヤー指定
	/// </summary>
	public void SetLayer( Render2DManager.eLayer layer )
	{
		m_Layer = layer ;
	}

	/// <summary>
	/// ＳＥ種別設定
	/// </summary>
	public void SetSeReq( eAbLayout button , int se_type )
	{
		// se_type follows the m_SeReq rule: -1 silent, 0 or more a specific SE, anything lower the
		// default.
		m_SeReq[(int)button] = se_type ;
	}

	/// <summary>
	/// ボタン用テキスト設定
	/// </summary>
	public void SetButtonText( eAbLayout button , string text )
	{
		// Only DECIDE and CANCEL have label views; for any other button both indexes stay -1 and
		// nothing changes.
		int button_view_text = -1 ;
		int button_view_image = -1 ;
		{
			// 決定！
			if( button == eAbLayout.BUTTON_DECIDE )
			{
				button_view_text = (int)eViewText.BUTTON1 ;
				button_view_image = (int)eViewImage.BUTTON1 ;
			}
			else
			if( button == eAbLayout.BUTTON_CANCEL )
			{
				button_view_text = (int)eViewText.BUTTON2 ;
				button_view_image = (int)eViewImage.BUTTON2 ;
			}
			
		}
		
		if( 0 <= button_view_text )
		{
			m_ViewText[button_view_text].Text = text ;
			// An empty or null label shows the button's image caption instead; any other text
			// hides the image so the text replaces it.
			if( m_ViewText[button_view_text].Text == null || m_ViewText[button_view_text].Text == string.Empty )
			{
				m_ViewImage[button_view_image].enabled = true ;
			}
			else
			{
				m_ViewImage[button_view_image].enabled = false ;
			}
		}
	}

	/// <summary>
	/// ボタン用テクスチャ設定
	/// </summary>
	public void SetButtonTexture( eAbLayout button , eButtonTexNo tex_no )
	{
		// 値が合ってなかったら強制処理しない.
		if( m_ConvAbLayoutToViewImage.Length <= (int)button )
		{
			return ;
		}
		// コンバート先が"何なのか"をボタンから取得
		eViewImage view_image = m_ConvAbLayoutToViewImage[(int)button] ;
		// "何なのか"が無効だったら強制終了
		if( view_image == eViewImage.NONE )
		{
			return ;
		}
		
		// tex_no indexes m_TexUVDataButton directly, so it must be a value below eButtonTexNo.NUM.
		m_ViewImage[(int)view_image].SetTexture( m_TexUVDataButton[(int)tex_no] , false ) ;
	}

	/// <summary>
	/// ウインドウを指定した時間で自動で閉じます
	/// </summary>
	public void SetAutoCloseRestSec( float sec )
	{
		// 指定秒数をフレーム数に変換する
		if( sec <= 0.0f )
		{
			// Zero or a negative time turns auto close off.
			m_AutoCloseRest		= 0 ;
			m_AutoNotCloseFg	= false ;
		}
		else
		{
			// Seconds become whole frames by truncation: 1.5 s at 60 frames per second gives 90.
			// 0.01 s at 60 gives 0, which ContMain decrements to -1 and treats as due on its next
			// call.
			m_AutoCloseRest		= (int)(sec * AppEnv.GetFrameRate()) ;
			m_AutoNotCloseFg	= true ;
		}
	}

	/// <summary>
	/// 毎フレームの処理
	/// </summary>
	public void OnGUI()
	{
		
		// Only the search-input layout needs immediate-mode GUI drawing; other layouts do nothing
		// here.
		if( m_LayoutType == eLayoutType.TEXT_SEARCH_INPUT )
		{
			ContMesInputWindowDisp() ;
		}
	}

}
