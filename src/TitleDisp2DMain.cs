/*
 * Runs the 2D title screen for a scene owned by TitleMain. It loads the title layout, the
 * background layout and the sprite animations, then reacts each frame to the parent's main step.
 * It plays the logo, a loading gauge driven by the install percentage and a touch prompt, and it
 * enables the install and linkage buttons. A screen touch becomes an end request; about one second
 * after the decide sound, LogoEndFg is raised for the parent to read. In the WAIT_NEW_GAME step
 * the frame is handed to TitleDisp2DNameInput, which loads its own layout, checks the typed name
 * and sets flags on TitleMain. ContInitStart must run before ContMain reaches the title steps, and
 * ContChangeScene releases the layouts and textures of both classes.
 */
using UnityEngine;
using System;
using nsTITLE;


/// <summary>
/// Title2Dメイン
/// </summary>
public class TitleDisp2DMain
{

	public const int PLAYER_NAME_LENGTH_MIN = 4;
	public const int PLAYER_NAME_LENGTH_MAX = 10;

	/// <summary>
	/// Measured in seconds and multiplied by AppEnv.GetFrameRate() in ContWaitTitleMain. At 60 fps,
	/// the delay after the decide sound is 60 frames.
	/// </summary>
	public const float TITLE_START_AFTER = 1f;


	private const int NOAR_BANNER_HEIGHT_U = 0;
	private const int NOAR_BANNER_HEIGHT_D = 60;

	/// <summary>
	/// In these enums each member indexes the matching view array and NUM sets its size. The member
	/// order must match the id string tables in InitFlashData, or a lookup binds the wrong layout
	/// view.
	/// </summary>
	enum eViewText 
	{
		VERSION_NO = 0,
		CUSTOMER_CODE,

		NUM,
	}

	enum eViewImage
	{
		CUSTOMER_CODE_BOARD = 0,

		NUM,
	}

	enum eViewSwf
	{
		LOGO = 0,
		TOUCH,
		TOUCH_PC,
		LOADING,
		METER,

		NUM,
	}

	enum eAbLayout
	{
		BTN_INSTALL = 0,
		BTN_LINKAGE,

		BG,

		NUM,
	}



	private FontObject.PrefabObject m_PrefabFont;

	private TitleMain m_Parent;
	private TitleDisp2DNameInput m_Disp2DNameInput;
	private TitleDisp2DInstall m_Disp2DInstall;

	//----汎用2D---------
	//シーン固有表示UIレイアウト
	private Layout m_LayoutTitleBase;
	//背景
	private Layout m_LayoutBg;
	//UIコントロール
	private UICManager m_UicManager;
	//スワフ
	private SwfView[] m_ViewSwf;
	//スワフ親テーブル
	private AbsoluteLayout[] m_AbLayout;
	//テキスト
	private TextView[] m_ViewText;
	//画像
	private ImageView[] m_ViewImage;
	//スプライトアニメーションマネージャー
	private SpriteAnimeManager m_SpManager;

	private string m_TitleBgTexName;

	private int m_CntStep = -1;
	private int m_WindowButtonStep;
	/// <summary>
	/// ContWaitTitleMain resets its end state and starts the fade-in while this is 0. The
	/// constructor sets it to 0, and each call advances it with Utility.AddCount.
	/// </summary>
	private int m_CntTitleStep = -1;
	/// <summary>
	/// Only decides whether the logo swf is visible when SetTitleAnimeStart runs. The logo
	/// animation starts either way.
	/// </summary>
	private bool m_LogoFg = true;
	private int m_CntTitleStartAfter;
	/// <summary>
	/// Stage of ContLoadingUpdate. 0 starts the gauge intro, 1 waits for the meter intro to end,
	/// and 2 follows the install percentage until the gauge closes. 3 shows the touch prompt, 4
	/// waits for the prompt intro before looping it, and 5 has no further work.
	/// </summary>
	private int m_AnimeStep;
	private bool m_TitleEndFg;
	/// <summary>
	/// Set by a valid touch, or from outside through the property. While it is true,
	/// ContWaitTitleMain counts down the start delay and keeps the buttons hidden.
	/// </summary>
	private bool m_TitleEndReq;
	private bool m_ReturnTitleFg;
	private bool m_ReturnTitleReq;
	private bool m_LoginEndFg;
	private bool m_LoginEndReq;
	/// <summary>
	/// True from ContInitStart until the gauge end animation starts. Only while it is true does
	/// ContLoadingUpdate run the gauge stages 0 to 2.
	/// </summary>
	private bool m_LoadingFg;
	private bool m_LogoEndFg;
	/// <summary>
	/// Records that the logo intro has started, so the first frame of WAIT_TITLE does not restart
	/// it. The end delay clears it, so a later return to WAIT_TITLE plays the logo again.
	/// </summary>
	private bool m_LogoStartFg;


	/// <summary>
	/// Only allocates empty layouts and arrays sized by the enums and captures the shared font
	/// prefab. Nothing is loaded until ContInitStart calls InitFlashData.
	/// </summary>
	public TitleDisp2DMain( TitleMain parent )
	{

		m_Parent = parent;
		m_Disp2DNameInput = new TitleDisp2DNameInput( m_Parent );
		m_Disp2DInstall = new TitleDisp2DInstall();

		//----汎用2D---------
		//シーン固有表示UIレイアウト
		m_LayoutTitleBase = new Layout();
		//背景
		m_LayoutBg = new Layout();
		//UIコントロール
		m_UicManager = new UICManager();
		//スワフ
		m_ViewSwf = new SwfView[(int)eViewSwf.NUM];
		//スワフ親テーブル
		m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];

		//テキスト
		m_ViewText = new TextView[(int)eViewText.NUM];
		//画像
		m_ViewImage = new ImageView[(int)eViewImage.NUM];

		//スプライトアニメーションマネージャー
		m_SpManager = new SpriteAnimeManager();

		m_CntTitleStep = 0;
		m_PrefabFont = SystemManager.Instance.FontPrefab;
	}

	public string TitleBgTexName
	{
		get
		{
			return m_TitleBgTexName;
		}
		set
		{
			m_TitleBgTexName = value;
		}
	}
	public bool TitleEndFg
	{
		get
		{
			return m_TitleEndFg;
		}
	}
	public bool TitleEndReq
	{
		get
		{
			return m_TitleEndReq;
		}
		set
		{
			m_TitleEndReq = value;
		}
	}
	public bool ReturnTitleFg
	{
		get
		{
			return m_ReturnTitleFg;
		}
	}
	public bool ReturnTitleReq
	{
		get
		{
			return m_ReturnTitleReq;
		}
	}
	public bool LoginEndFg
	{
		get
		{
			return m_LoginEndFg;
		}
	}

	public bool LogoFg
	{
		get
		{
			return m_LogoFg;
		}
		set
		{
			m_LogoFg = value;
		}
	}

	public bool LogoEndFg
	{
		get
		{
			return m_LogoEndFg;
		}
		set
		{
			m_LogoEndFg = value;
		}
	}

	//==============================
	/**
	 * シーン変更関係解放
	 */
	public void ContChangeScene()
	{
		//スワフ
		for( int i = 0; i < m_ViewSwf.Length; i++) {
			// Each swf's sprite animation is deleted before the layout that holds it is destroyed.
			// The null check covers views that were never bound, for example when InitFlashData
			// has not run or an id was not found.
			if( m_ViewSwf[i] != null ){
				m_ViewSwf[i].SpAnime.Delete();
			}
		}

		m_LayoutBg.Destroy();
		m_LayoutBg.ClearList();

		m_LayoutTitleBase.Destroy();
		m_LayoutTitleBase.ClearList();

		m_UicManager.Clear();

		m_SpManager.Clear();

		// The name input and install displays release their own layouts here. After this method,
		// this instance holds null layouts and arrays, so ContMain and ContInitStart must not be
		// called on it again.
		m_Disp2DNameInput.ContChangeScene();
		m_Disp2DInstall.ContChangeScene();

		//画像
		m_ViewImage = null;
		//テキスト
		m_ViewText = null;
		//スワフ親テーブル
		m_AbLayout = null;
		//スワフ
		m_ViewSwf = null;
		//UIコントロール
		m_UicManager = null;
		//背景
		m_LayoutBg = null;
		//シーン固有表示UIレイアウト
		m_LayoutTitleBase = null;
		//スプライトアニメーションマネージャー
		m_SpManager = null;


		// Unloads the title pack textures loaded in InitFlashData. This happens after every
		// reference above is nulled, so UnloadUnusedAssets and the GC call can reclaim them.
		ResourceManager.Instance.UnloadAsset("Layout/tex/title_pack");

		FlashResourceManager.Instance.UnloadTexture("2D/Image/title_swf_pack");

		ResourceManager.Instance.UnloadUnusedAssets();
		UnityTool.GC_Collect( this.GetType().FullName, false );
	}

	//==============================
	/**
	 * タイトル開始設定
	 */
	public void ContInitStart()
	{
		// Builds and binds every view. m_AnimeStep 0 and m_LoadingFg true then restart the gauge
		// sequence in ContLoadingUpdate, and clearing m_LogoEndFg drops any earlier end signal.
		// TitleBgTexName must be set before this call to choose the background.
		InitFlashData();
		m_AnimeStep = 0;
		m_LoadingFg = true;
		m_LogoEndFg = false;
	}

	//==============================
	/**
	 * Flashデータ初期設定
	 */
	private void InitFlashData()
	{
		TextureChain ivChain;
		TexUVList tUV = new TexUVList();
		TexUVList	tUV2 = new TexUVList();
		BaseUIC	uicCtrl;

		// The order of each table follows its enum. For example, index (int)eViewSwf.METER, which
		// is 4, picks "title_progress".
		string[] viewSwfStr = new string[]{
			"title_logo",					//( int )eViewSwf.LOGO
			"title_touch_start",			//( int )eViewSwf.TOUCH
			"title_touch_start_pc",			//( int )eViewSwf.TOUCH_PC
			"title_data_load",				//( int )eViewSwf.LOADING
			"title_progress",				//( int )eViewSwf.METER
		};

		string[] absLayoutStr = new string[]{
			"re_inst",						//( int )eAbLayout.BTN_INSTALL
			"datalink", 					//( int )eAbLayout.BTN_LINKAGE

			"title_bg_illust",				//( int )eAbLayout.BG
		};

		string[] viewTextStr = new string[]{
			"tx_rom_version",				//( int )eViewText.VERSION_NO
			"tx_customer_code",				//( int )eViewText.CUSTOMER_CODE
		};

		string[] viewImageStr = new string[]{
			"parts_title_code_back"			//( int )eViewImage.CUSTOMER_CODE_BOARD
		};

		//スワフ追加
		FlashResourceManager.Instance.LoadPackTextureFromAssetBundle( (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TITLE_SWF_PACK , -1 , null );


		//注意！必ずタイトルレイアウトに関係するリソースを先にロードしておくこと！
		m_LayoutTitleBase.FontPrefab = m_PrefabFont;
		// The font layer is set before the layout XML is read.
		m_LayoutTitleBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( Render2DManager.eLayer.BOTTOM ) );
		m_LayoutTitleBase.ReadXmlWithCache("Layout/layout/title/title_layout");
		//ベースタイトルレイアウトのテクスチャロード
		ivChain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/title_pack") );
		tUV.InitTex("Layout/tex/title_pack_uvlist",ivChain);
		m_LayoutTitleBase.SettingTexture( tUV );
		m_LayoutTitleBase.SetDisp( true );
		m_LayoutTitleBase.SetDrawLayer( Render2DManager.eLayer.BOTTOM );

		//ベース画面スワフ設定
		m_SpManager.InitSwf( typeof( nsTITLE.title_anm_data.eTITLE_ANM_DATA ) , nsTITLE.title_anm_data.AnmList , (int)nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TITLE_SWF_PACK );
		// m_SpManager is filled from the title animation table and the swf pack id loaded above,
		// then handed to the title layout.
		m_LayoutTitleBase.SettingSwf( m_SpManager );
		
		//ＴＯＰ画面の背景
		m_LayoutBg.ReadXmlWithCache("Layout/layout/title/title_bg_illust_layout");
		//ベースタイトルレイアウトのテクスチャロード
		if( m_TitleBgTexName == null ){
			ivChain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/title_bg01_pack") );
		}else{
			ivChain = TextureChain.CreateTextureChain( AssetBundleData.InitData( m_TitleBgTexName ) );
		}
		tUV2.InitTex("Layout/tex/title_bg01_pack_uvlist",ivChain);
		m_LayoutBg.SettingTexture( tUV2 );
		m_LayoutBg.SetDisp( true );
		m_LayoutBg.SetDrawLayer( Render2DManager.eLayer.BOTTOM );
		
		

		//スワフView初期化
		for( int i = 0; i < m_ViewSwf.Length; i++) 
		{
			// The "as" casts yield null when an id is missing or has another view type. Later code
			// dereferences these entries without checks; SetTitleAnimeStart, for one, uses LOGO
			// right away.
			m_ViewSwf[i] = m_LayoutTitleBase.FindViewFromId( viewSwfStr[i] ) as SwfView;
		}

		//アブソリュートView初期化
		for( int i = 0; i < m_AbLayout.Length; i++) {
			m_AbLayout[i] = m_LayoutTitleBase.FindViewFromId( absLayoutStr[i] ) as AbsoluteLayout;
		}
		
		//テキストView初期化
		for( int i = 0; i < m_ViewText.Length; i++) {
			m_ViewText[i] = m_LayoutTitleBase.FindViewFromId( viewTextStr[i] ) as TextView;
			// DrawMode is set right after the lookup, so a missing text id fails here and not
			// later.
			m_ViewText[i].DrawMode = ViewBase.EDrawMode.sprite;
		}

		//画像View初期化
		for( int i = 0; i < m_ViewImage.Length; i++) {
			m_ViewImage[i] = m_LayoutTitleBase.FindViewFromId( viewImageStr[i] ) as ImageView;
		}

		// The background root is placed under the title_bg_illust view. ContWaitTitleMain draws
		// only m_LayoutTitleBase, so this is how the background reaches the screen.
		AbsoluteLayout abLayoutMain = m_LayoutTitleBase.FindViewFromId( "title_bg_illust" ) as AbsoluteLayout;
		abLayoutMain.AddView( m_LayoutBg.Root );


		//インストールボタン
		uicCtrl = new BaseUIC( m_LayoutTitleBase, "btn_re_inst");
		// On release inside the button, ContCbButtonInstall runs and asks the parent for the
		// WAIT_CASHE step.
		uicCtrl.SetEventCallObject( BaseUIC.eEventType.ReleaseIn , ContCbButtonInstall );
		m_UicManager.AddUIC( uicCtrl );

		//タイトル連携ボタン
		uicCtrl = new BaseUIC( m_LayoutTitleBase, "btn_datalink");
		uicCtrl.SetEventCallObject( BaseUIC.eEventType.ReleaseIn , ContCbButtonLinkage );
		m_UicManager.AddUIC( uicCtrl );

		m_UicManager.SetDelayCallbackFrm( 6 );
		m_UicManager.AddRootLayout( m_LayoutTitleBase , 0 );
		// Input stays on, but m_UicManager.Update is only called in the WAIT_TITLE branch of
		// ContWaitTitleMain, so the buttons take input only there.
		m_UicManager.InputEnable = true;

		//タイトルアニメ
		SetTitleAnimeStart();

		// ボタンは最初表示しないようにする
		m_AbLayout[ (int)eAbLayout.BTN_INSTALL ].enabled = false;
		m_AbLayout[ (int)eAbLayout.BTN_LINKAGE ].enabled = false;

		// One letter per access server is appended to the version. If GetPubVersionNoString
		// returns "1.0.0" on DORBETOR_STAGE, the text is "ver. 1.0.0S"; servers not listed add no
		// letter.
		string strWork = "ver. " + AppEnv.GetPubVersionNoString();
		switch( HttpAdrData.GetAccessServer() )
		{
		case HttpAdrData.eAccessType.PREMASTER: strWork += "P"; break;
		case HttpAdrData.eAccessType.APPLE:		strWork += "A"; break;
		case HttpAdrData.eAccessType.DORBETOR_STAGE:strWork += "S"; break;
		case HttpAdrData.eAccessType.DORBETOR_TEST:	strWork += "T"; break;
		case HttpAdrData.eAccessType.BELLETRA:		strWork += "X"; break;
		}
		m_ViewText[( int )eViewText.VERSION_NO].Text				= strWork;
		m_ViewText[ (int)eViewText.VERSION_NO ].enabled = true;

		// A null or empty customer code hides both the code text and its board. Otherwise the text
		// is the code with its Japanese label in front.
		if( ComUser.CustomerCode == null || ComUser.CustomerCode == string.Empty ){
			m_ViewText[ (int)eViewText.CUSTOMER_CODE ].enabled		= false;
			m_ViewImage[ (int)eViewImage.CUSTOMER_CODE_BOARD ].enabled = false;
		}else{		
			m_ViewText[ (int)eViewText.CUSTOMER_CODE ].Text			= "お客様コード：" + ComUser.CustomerCode;
			m_ViewText[ (int)eViewText.CUSTOMER_CODE ].enabled		= true;
			m_ViewImage[ (int)eViewImage.CUSTOMER_CODE_BOARD ].enabled = true;
		}
	}	

	//==============================
	/**
	 * コールバック：インストールボタン
	 * @param	nothing
	 */
	private void ContCbButtonInstall()
	{
		m_Parent.SetMainStepReq( TitleMain.eMainStep.WAIT_CASHE );
		ComSound.SetOk();
	}

	//==============================
	/**
	 * コールバック：タイトル連携ボタン
	 * @param	nothing
	 */
	private void ContCbButtonLinkage()
	{
		m_Parent.SetDataLinkageReq();
		ComSound.SetOk();
	}

	//==============================
	/**
	 * タイトルアニメ開始
	 * @param	
	 * @return
	*/
	private void SetTitleAnimeStart()
	{
		// The logo always plays once from LOGO_ST to LOGO_ED, and m_LogoFg only sets its
		// visibility. Both touch views stay hidden until ContTouchDispStart enables one of them.
		short sLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOGO_ST;
		short eLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOGO_ED;

		m_ViewSwf[ (int)eViewSwf.LOGO   ].SpAnime.PlayOnceByLabel( sLabel , eLabel );

		if( m_LogoFg == false ){
			m_ViewSwf[ (int)eViewSwf.LOGO ].enabled = false;
		}else{
			m_ViewSwf[ (int)eViewSwf.LOGO ].enabled = true;
		}

		m_ViewSwf[ (int)eViewSwf.TOUCH  ].enabled = false;
		m_ViewSwf[ (int)eViewSwf.TOUCH_PC ].enabled = false;

		m_LogoStartFg = true;
	}

	//==============================
	/**
	 * ゲームスタート(フェードアウト中)のタイトルアニメ開始
	 * @param	
	 * @return
	*/
	private void SetGameStart()
	{
		// All three views play the same GAME_START label range, including a touch view that may be
		// hidden on this platform.
		short sLabel = (short)title_anm_data.eTITLE_ANM_LABEL.GAME_START_ST;
		short eLabel = (short)title_anm_data.eTITLE_ANM_LABEL.GAME_START_ED;

		m_ViewSwf[ (int)eViewSwf.LOGO   ].SpAnime.PlayOnceByLabel( sLabel , eLabel );
		m_ViewSwf[ (int)eViewSwf.TOUCH  ].SpAnime.PlayOnceByLabel( sLabel , eLabel );
		m_ViewSwf[ (int)eViewSwf.TOUCH_PC ].SpAnime.PlayOnceByLabel( sLabel , eLabel );
	}

	//==============================
	/**
	 * ローディング更新
	 * @param	
	 * @return
	 */
	private void ContLoadingUpdate()
	{
		short sLabel;
		short eLabel;

		// Called on every frame of ContWaitTitleMain. The stages of m_AnimeStep follow one another
		// within a frame, so stage 0 moves to 1 and the stage 1 check runs at once.
		if( true == m_LoadingFg )
		{
			//ゲージ付きアニメ開始
			if( 0 == m_AnimeStep )
			{
				sLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.START_ST;
				eLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.START_ED;
				m_ViewSwf[ (int)eViewSwf.LOADING	].SpAnime.PlayOnceByLabel( sLabel , eLabel );
				m_ViewSwf[ (int)eViewSwf.LOADING	].enabled = true;

				sLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.START_ST;
				eLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.START_ED;
				m_ViewSwf[ (int)eViewSwf.METER	].SpAnime.PlayOnceByLabel( sLabel , eLabel );
				m_ViewSwf[ (int)eViewSwf.METER	].enabled = true;

				m_AnimeStep = 1;
			}
			//ゲージ付きアニメ開始後基本ループ待ち
			if( false == m_ViewSwf[ (int)eViewSwf.LOADING ].SpAnime.IsPlaying() )
			{
				sLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.LOOP_ST;
				eLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.LOOP_ED;
				m_ViewSwf[ (int)eViewSwf.LOADING ].SpAnime.PlayLoopByLabel( sLabel , eLabel );
			}

			//ゲージ付きアニメ開始後終端待ち
			if( 1 == m_AnimeStep )
			{
				// The meter enters the percentage stage only after its own intro has ended, not
				// the LOADING intro.
				if( false == m_ViewSwf[ (int)eViewSwf.METER ].SpAnime.IsPlaying() )
				{
					m_AnimeStep = 2;
				}
			}

			//ゲージ付き更新開始
			if( 2 == m_AnimeStep )
			{
				// ゲージに応じて再生フレームを決める
				sLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.LOOP_ST;
				eLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.LOOP_ED;
				// InstallPer is a percentage scaled to 0 to 1. A value of 45 gives 0.45, which
				// picks a frame that far through the meter's LOOP label range.
				float rate_t = ( m_Parent.Install.InstallPer / 100.0f );
				m_ViewSwf[ (int)eViewSwf.METER ].SpAnime.PlayPerFrameFromLabel( sLabel , eLabel , rate_t );
				m_ViewSwf[ (int)eViewSwf.METER ].enabled = true;

				//ゲージポポップアップメッセージがでたら
				if ((int)m_Parent.MainStep > (int)TitleMain.eMainStep.WAIT_GET_FILE_VERSION
					&&
					m_Parent.MainStep != TitleMain.eMainStep.WAIT_INSTALL_ERROR
					)
				{
					//ゲージ終了アニメ開始
					sLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.END_ST;
					eLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.END_ED;
					m_ViewSwf[ (int)eViewSwf.LOADING ].SpAnime.PlayOnceByLabel( sLabel , eLabel );

					//ゲージ終了アニメ開始
					sLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.END_ST;
					eLabel = (short)title_anm_data.eTITLE_ANM_LABEL_DL.END_ED;
					m_ViewSwf[ (int)eViewSwf.METER ].SpAnime.PlayOnceByLabel( sLabel , eLabel );

					//タイトルロゴの基本ループアニメ開始
					sLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOOP_ST;
					eLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOOP_ED;
					m_ViewSwf[ (int)eViewSwf.LOGO ].SpAnime.PlayLoopByLabel( sLabel , eLabel );

					m_LoadingFg = false;

					m_AnimeStep = 3;
				}
			}
		}

		// Stage 3 runs for one frame. It starts the touch prompt intro and moves to stage 4.
		if( m_AnimeStep == 3 )
		{
			ContTouchDispStart();
			m_AnimeStep++;
		}

		if( m_AnimeStep == 4 )
		{
			// The phone or PC choice here must match the one in ContTouchDispStart, since it waits
			// on the view that was started there. Reaching stage 5 ends the sequence.
			if( true == AppEnv.ChkPhone() ){
				//タイトルタッチサインの基本ループアニメ開始
				if( false == m_ViewSwf[ (int)eViewSwf.TOUCH ].SpAnime.IsPlaying() )
				{
					sLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOOP_ST;
					eLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOOP_ED;
					m_ViewSwf[ (int)eViewSwf.TOUCH ].SpAnime.PlayLoopByLabel( sLabel , eLabel );
					m_AnimeStep = 5;
				}
			}
			else{
				//タイトルタッチサインの基本ループアニメ開始
				if( false == m_ViewSwf[ (int)eViewSwf.TOUCH_PC ].SpAnime.IsPlaying() )
				{
					sLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOOP_ST;
					eLabel = (short)title_anm_data.eTITLE_ANM_LABEL.LOOP_ED;
					m_ViewSwf[ (int)eViewSwf.TOUCH_PC ].SpAnime.PlayLoopByLabel( sLabel , eLabel );
					m_AnimeStep = 5;
				}
			}
		}
	}

	/// <summary>
	/// タッチ画面に変更時
	/// </summary>
	private void ContTouchDispStart()
	{
		// AppEnv.ChkPhone picks which prompt view is started and enabled. The other view keeps the
		// disabled state that SetTitleAnimeStart gave it.
		short sLabel = (short)title_anm_data.eTITLE_ANM_LABEL.TOUCH_ST;
		short eLabel = (short)title_anm_data.eTITLE_ANM_LABEL.TOUCH_ED;

		if( AppEnv.ChkPhone() ){
			m_ViewSwf[ (int)eViewSwf.TOUCH   ].SpAnime.PlayOnceByLabel( sLabel , eLabel );
			m_ViewSwf[ (int)eViewSwf.TOUCH   ].enabled = true;
		}else{
			m_ViewSwf[ (int)eViewSwf.TOUCH_PC ].SpAnime.PlayOnceByLabel( sLabel , eLabel );
			m_ViewSwf[ (int)eViewSwf.TOUCH_PC ].enabled = true;
		}

	}

	//==============================
	/**
	 * タイトル入力待ち
	 * メインタイトルメイン
	 * @param	
	 * @return
	 */
	private void ContWaitTitleMain()
	{
		float x;
		float y;
		bool progress_disp = false;

		// Runs on the first call only. It clears the start delay and the end flags, then starts
		// the fade-in.
		if( m_CntTitleStep == 0 ){
			m_CntTitleStartAfter = 0;
			m_TitleEndFg = false;
			m_TitleEndReq = false;
			Fader.StartFadeIn();
		}
		Utility.AddCount( ref m_CntTitleStep , 1 );

		// Both buttons are hidden again every frame. Any step other than WAIT_TITLE, or a frame
		// where a step change is pending, leaves them hidden.
		m_AbLayout[ (int)eAbLayout.BTN_INSTALL ].enabled = false;
		m_AbLayout[ (int)eAbLayout.BTN_LINKAGE ].enabled = false;


		//events
		if( m_Parent.MainStep == TitleMain.eMainStep.WAIT_TITLE 
			&& m_Parent.MainStepReq == TitleMain.eMainStep.WAIT_TITLE ){

			// On the first frame of WAIT_TITLE, a logo that the end delay cleared is restarted
			// along with the touch prompt. m_LogoEndFg is reset so that input is accepted again.
			if( m_Parent.CntMainStep == 0 ){
				if( !m_LogoStartFg ){
					SetTitleAnimeStart();
					ContTouchDispStart();
					m_LogoStartFg = true;
				}
				m_LogoEndFg  = false;
			}
			if( ComAlart.ChkWindowDisp()
			|| 	m_TitleEndReq
			|| 	m_LogoEndFg ){
				m_AbLayout[ (int)eAbLayout.BTN_INSTALL ].enabled = false;
				m_AbLayout[ (int)eAbLayout.BTN_LINKAGE ].enabled = false;
			}else{
				m_AbLayout[ (int)eAbLayout.BTN_INSTALL ].enabled = true;
				// On the Apple access server the linkage button keeps the hidden state set above.
				// Elsewhere it shows while LinkageFailedNum is below 5; at 5 failures it stays
				// hidden.
				if( false == HttpAdrData.ChkAccessApple() )
				{
					if( ComOption.LinkageFailedNum < 5 ){
						m_AbLayout[ (int)eAbLayout.BTN_LINKAGE ].enabled = true;
					}else{
						m_AbLayout[ (int)eAbLayout.BTN_LINKAGE ].enabled = false;
					}
				}
				if( GameInput.ChkTouchStart() ){
					// Two touch regions are ignored. The first is x > 500 with y < 100. The second
					// applies on a phone: y < 0, or within 60 of AppEnv.BaseHeight (with a height
					// of 960, y > 900). All other touches count.
					GameInput.GetTouchNow( out x, out y );
					// 右上のタッチはスルー
					if( x > 500f && y < 100f ){
					}
					// 底の両端はスルー
					else if ( AppEnv.ChkPhone() && ( y < 0f || y > (AppEnv.BaseHeight - 60f )) ){
					}
					else{
						// When GameCloseBeforeFg is set, the touch asks for the game-close steps
						// and does not start the end delay.
						if( m_Parent.GameCloseBeforeFg ){
							m_Parent.SetMainStepReq( TitleMain.eMainStep.WAIT_GAME_CLOSE1 );
						}else{
							m_TitleEndReq = true;
						}
					}
				}
				m_UicManager.Update( true , true );
			}
		}else if( m_Parent.MainStep == TitleMain.eMainStep.ACCESS_LOGIN ){
			// During ACCESS_LOGIN the whole title root is hidden, though update, draw and the
			// install display below still run.
			m_LayoutTitleBase.Root.enabled = false;
		}

		// The loading animation and the layout update and draw run on every frame, whatever the
		// main step.
		ContLoadingUpdate();

		//2D更新処理
		m_LayoutTitleBase.UpdateAll();

		m_LayoutTitleBase.Draw();


		//インストール2D表示

		
		switch( m_Parent.Install.Step )
		{
		// The install progress shows only in the CONT_ASSET_CLEAR step, once AssetClearStep is at
		// or past COMP in enum order.
		case TitleInstall.eStep.CONT_ASSET_CLEAR:
			if( m_Parent.Install.AssetClearStep >= TitleInstall.eAssetClearStep.COMP ) progress_disp = true;
			break;
		}

		m_Disp2DInstall.ContMain
			( m_Parent.InstallPer, m_Parent.InstallFileMax, m_Parent.InstallFileNum, m_Parent.Install.AssetPer, progress_disp );

		//決定SE後の遷移遅延
		if( m_TitleEndReq )
		{
			// On the first frame of a request, the decide sound plays, the game-start animation
			// starts and the counter goes to 1; later frames add 1. At 60 fps the limit is 60, so
			// the end comes on the 60th frame, counting the first one.
			if( m_CntTitleStartAfter == 0 )
			{
				ComSound.PlaySe( ComSound.eSeList.OTHER_DECIDE_LIGHT );
				m_CntTitleStartAfter = 1;

				SetGameStart();
			}
			else
			{
				m_CntTitleStartAfter++;
			}

			if( m_CntTitleStartAfter >= (int)(AppEnv.GetFrameRate() * TITLE_START_AFTER) )
			{
				m_CntTitleStartAfter = 0;
				// LogoEndFg is the signal for the parent. Clearing m_LogoStartFg makes a return to
				// WAIT_TITLE replay the logo intro.
				m_LogoEndFg = true;
				m_TitleEndReq = false;

				m_LogoStartFg = false;
			}
		}
			
	}

	//==============================
	/**
	 * ロゴ表示待ち
	 * @param	
	 * @return
	 */
	private void ContWaitLogoMain()
	{
		if( m_CntTitleStep == 0 ){
		}
	}

	//==============================
	/**
	 * ログイン処理待ち
	 * @param	
	 * @return
	 */
	private void ContWaitLogin()
	{
		// Clears the return flags on the first frame of the parent's step. While a return is
		// requested, it starts the fade-out once and raises ReturnTitleFg when the fade-out is
		// complete.
		if( m_Parent.CntMainStep == 0 ){
			m_ReturnTitleFg = false;
			m_ReturnTitleReq = false;
		}

		if( m_ReturnTitleReq ){
			if( Fader.ChkFadeOut() == false ){
				Fader.StartFadeOut();
			}
		}

		//タイトルへ戻る
		if( m_ReturnTitleReq ){
			if( Fader.ChkFadeOut() == true ){
				m_ReturnTitleFg = true;
			}
		}
	}

	//==============================
	/**
	 * ログイン処理待ちＧＵＩ
	 * @param	
	 * @return
	 */
	private void ContGuiWaitLogin()
	{
	}

	//==============================
	/**
	 * シャットダウン処理待ち
	 * @param	
	 * @return
	 */
	private void ContWaitShutdown()
	{
	}

	//==============================
	/**
	 * フレームメイン
	 */
	public void ContMain()
	{
		switch( m_Parent.MainStep )
		{
		// WAIT_LOGO only calls ContWaitLogoMain and does not draw the title layout.
		case TitleMain.eMainStep.WAIT_LOGO:				//ロゴ表示・データダウンロード完了、モード選択待ち
			ContWaitLogoMain();
			break;

		case TitleMain.eMainStep.WAIT_NEW_APRI:
		case TitleMain.eMainStep.DATA_INSTALL:
		case TitleMain.eMainStep.LOAD_AGREEMENT:		//利用規約読み込み待ち
		case TitleMain.eMainStep.WAIT_TITLE:
		case TitleMain.eMainStep.WAIT_TERMS:
		case TitleMain.eMainStep.WAIT_GAME_CLOSE1:		//ゲーム終了処理待ち
		case TitleMain.eMainStep.WAIT_GAME_CLOSE2:		//ゲーム終了処理待ち
		case TitleMain.eMainStep.WAIT_GAME_CLOSE3:		//ゲーム終了処理待ち
		case TitleMain.eMainStep.WAIT_GAME_CLOSE4:		//ゲーム終了処理待ち
		case TitleMain.eMainStep.WAIT_VOICE:				//ボイスマスター取得待ち
		case TitleMain.eMainStep.WAIT_DOWNLOAD:			//ダウンロード確認待ち
		case TitleMain.eMainStep.WAIT_LINKAGE:
		case TitleMain.eMainStep.WAIT_CASHE:				//キャッシュ消去
		case TitleMain.eMainStep.END_TITLE:				//終了
		case TitleMain.eMainStep.ACCESS_LOGIN:			//アクセスログイン
		case TitleMain.eMainStep.WAIT_DL_TUTORIAL:		//チュートリアル差分DL表示待ち
		case TitleMain.eMainStep.WAIT_NO_CONNECT:
		case TitleMain.eMainStep.WAIT_NET_ERROR:
		case TitleMain.eMainStep.WAIT_INSTALL_ERROR:
		case TitleMain.eMainStep.WAIT_GET_FILE_VERSION:
			// Every step in this group shares the same title update and draw. Steps not listed in
			// this switch do no 2D work at all.
			Utility.AddCount( ref m_CntStep , 1 );
			ContWaitTitleMain();
			break;

		// During name entry the title layout is neither updated nor drawn, and TitleEndFg is
		// forced false.
		case TitleMain.eMainStep.WAIT_NEW_GAME:			//ユーザー名入力画面
			m_TitleEndFg = false;
			m_Disp2DNameInput.ContMain();
			break;
		}
	}

	//============================
	/**
	 * フレームGUIメイン
	 */
	public void ContGuiMain()
	{
		// The GUI pass matters only for name entry, because that text field is drawn through
		// OnGUI.
		if( m_Parent.MainStep == TitleMain.eMainStep.WAIT_NEW_GAME ){
			m_Disp2DNameInput.ContGuiMain();
		}
	}

}



/// <summary>
/// TitleDisp2DNameInput
/// </summary>
public class TitleDisp2DNameInput
{
	/// <summary>
	/// Draws on the BOTTOM 2D layer, the same layer as the title layout.
	/// </summary>
	private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.BOTTOM;		//一段目背景

	// 入力文字数
	public const int PLAYER_NAME_LENGTH_MIN = 1;
	public const int PLAYER_NAME_LENGTH_MAX = 10;

	enum eViewEditText
	{
		NAME_INPUT = 0,

		NUM,
	}

	/// <summary>
	/// NONE (-1) in m_InputType means no decision is pending. NUM is 1 and sizes both button
	/// arrays.
	/// </summary>
	enum eViewButton
	{
		NONE = -1,

		DECIDE = 0,

		NUM,
	} 

	enum eAbLayout
	{
		BTN_DECIDE = 0,

		NUM,
	}


	private FontObject.PrefabObject m_PrefabFont;

	private TitleMain	m_TitleMain;

	//----汎用2D---------
	private Render2DManager.eLayer	m_Layer		= Render2DManager.eLayer.BOTTOM;
	//シーン固有表示UIレイアウト
	private Layout m_LayoutBase;
	//UIコントロール
	private UICManager m_UicManager;
	private BaseUIC[] m_BaseUic;
	private ImageButton[] m_ViewButton;
	//成入力テキスト
	private EditTextView[] m_ViewEditText;
	//スワフ親テーブル
	private AbsoluteLayout[] m_AbLayout;

	/// <summary>
	/// A value of 0 or below makes the next ContMain re-run initialization. SetFinish sets it to
	/// -1.
	/// </summary>
	private int m_CntMain;
	/// <summary>
	/// Set to DECIDE when the decide button is pressed. While it holds, ContDispUpdate polls the
	/// confirmation window through ContNameInputDecide.
	/// </summary>
	private eViewButton	m_InputType = eViewButton.NONE;
	/// <summary>
	/// Chooses how ContNameInputDecide reads the pressed window button.
	/// </summary>
	private ComNgWord.eResult m_InputNameResult = ComNgWord.eResult.NO_INPUT;
	/// <summary>
	/// Ensures the layout, textures and buttons are built only once, even when InitStart runs
	/// again.
	/// </summary>
	private bool m_InitFlashFg;

	private bool m_EndReq;
	private bool m_EndFg;

	/// <summary>
	/// コンヒドラ
	/// </summary>
	public TitleDisp2DNameInput( TitleMain main )
	{
		// Only allocates arrays and captures the font. The layout is built on the first ContMain
		// after the name_input_pack bundle reports loaded.
		m_TitleMain		= main;

		//----汎用2D---------
		//シーン固有表示UIレイアウト
		m_LayoutBase = new Layout();
		//UIコントロール
		m_UicManager = new UICManager();
		m_BaseUic = new BaseUIC[(int)eViewButton.NUM];
		m_ViewButton = new ImageButton[(int)eViewButton.NUM];
		m_ViewEditText = new EditTextView[(int)eViewEditText.NUM];
		m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];

		m_InitFlashFg = false;
		m_PrefabFont = SystemManager.Instance.FontPrefab;
	}

	//==============================
	/**
	 * シーン変更関係解放
	 */
	public void ContChangeScene()
	{
		// No null checks here, so this must run only once, and only after the constructor.
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_LayoutBase = null;
		m_UicManager = null;
		m_BaseUic = null;
		m_ViewButton = null;
		m_ViewEditText = null;
		m_AbLayout = null;

		ResourceManager.Instance.UnloadAsset("Layout/tex/name_input_pack");
	}

	//==============================
	/**
	 * 計算開始設定
	 */
	private void InitStart()
	{
		// Re-enables the decide button and resets the input state, the pending decision and both
		// end flags on every initialization.
		if( !m_InitFlashFg ){
			InitFlashData();
			m_InitFlashFg = true;
		}

		for( int i = 0; i < m_BaseUic.Length; i++ )
		{
			if( m_BaseUic[ i ] != null )
			{
				m_BaseUic[ i ].IsEnable = true;
				m_ViewButton[ i ].TouchAnimeForbid = false;
			}
		}

		m_InputType = eViewButton.NONE;
		m_InputNameResult = ComNgWord.eResult.NO_INPUT;
		m_EndReq = false;
		m_EndFg = false;
	}

	//==============================
	/**
	 * 終了設定
	 */
	private void SetFinish()
	{
		m_CntMain = -1;
	}

	//==============================
	/**
	 * Flashデータ初期設定
	 */
	private void InitFlashData()
	{
		TextureChain ivChain;
		TexUVList tUV = new TexUVList();
		int			i;

		string[] buttonStr = new string[]{
			"btn_01",				//( int )eViewButton.DECIDE
		};

		string[] viewEditTextStr = new string[]{
			"name_input",			//( int )eViewEditText.NAME_INPUT
		};
		string[] absLayoutStr = new string[]{
			"btn_decide",			//( int )eAbLayout.BTN_DECIDE
		};

		m_LayoutBase.FontPrefab = m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ));
		m_LayoutBase.ReadXmlWithCache( "Layout/layout/name_input/name_input_layout" );
		// Loads from the name_input_pack asset bundle, which ContMain waits for with
		// ContLoadTexture before calling InitStart.
		ivChain = TextureChain.CreateTextureChain( AssetBundleData.InitData( "name_input_pack" ) );
		tUV.InitTex("Layout/tex/name_input_pack_uvlist",ivChain);
		m_LayoutBase.SettingTexture( tUV );
		m_LayoutBase.SetDrawLayer( m_Layer );
		m_LayoutBase.SetDisp( true );

		//ボタンView初期化
		for( i = 0; i < m_ViewButton.Length; i++) {
			m_ViewButton[i] = m_LayoutBase.FindViewFromId( buttonStr[i] ) as ImageButton;
		}

		//テキスト入力View初期化

		for( i = 0; i < m_ViewEditText.Length; i++) {
			m_ViewEditText[i] = m_LayoutBase.FindViewFromId( viewEditTextStr[i] ) as EditTextView;
			// Marked as a GUI text field, so it is drawn by GUITextDraw in ContGuiMain rather than
			// by Draw. It starts empty.
			m_ViewEditText[i].GuiTextField = true;
			m_ViewEditText[ i ].DrawMode = ViewBase.EDrawMode.gui;
			m_ViewEditText[i].Text = String.Empty;
			m_ViewEditText[i].enabled = true;
		}

		for(	i = 0; i < m_AbLayout.Length; i++ )
		{
			m_AbLayout[ i ] = m_LayoutBase.FindViewFromId( absLayoutStr[ i ] ) as AbsoluteLayout;
		}


//決定
		m_BaseUic[(int)eViewButton.DECIDE] = new BaseUIC( m_LayoutBase, "btn_01");
		// The release callback runs the name check, and the frame callback calls the keyboard
		// cooldown.
		m_BaseUic[(int)eViewButton.DECIDE].SetEventCallObject( BaseUIC.eEventType.ReleaseIn , ContCbButtonDecide );
		m_BaseUic[ (int)eViewButton.DECIDE ].SetEventCallObject_Frame( BaseUIC.eEventType.ReleaseIn , ContCbButtonDecide_Frame );
		m_UicManager.AddUIC( m_BaseUic[ (int)eViewButton.DECIDE ] );

		m_UicManager.SetDelayCallbackFrm( 6 );
		m_UicManager.AddRootLayout( m_LayoutBase , 0 );
		m_UicManager.InputEnable = true;
		AssetBundleData.SetDeleteData( "name_input_pack" , false, false );
	}

	//==============================
	/**
	 * コールバック：決定ボタン（３フレーム待ち）
	 * @param	nothing
	 */
	private void ContCbButtonDecide_Frame( int a_frame )
	{
		UnityTool.KeyBoard_SetCooldown();
	}

	//==============================
	/**
	 * コールバック：決定ボタン
	 * @param	nothing
	 */
	private void ContCbButtonDecide()
	{
		// ChkNgWord may rewrite the string through ref. Its result, after the surrogate check, is
		// written back so the window shows the processed name.
		string inputStr = m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text;

		// NGワードチェック
		m_InputNameResult = ComNgWord.ChkNgWord( ref inputStr, ComNgWord.eSearchType.CHECK_NAME );

		// サロゲートペアチェック
		inputStr = ComNgWord.ChkSurrogate( inputStr, String.Empty );

		m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text = inputStr;

		switch( m_InputNameResult )
		{
		// An OK result opens yes/no message 37. NG words or names open message 38 and spaces open
		// message 39. Any other result opens no window, but m_InputType still becomes DECIDE.
		case ComNgWord.eResult.OK:
			// 確認画面デフォルトは「はい」
			ComAlart.SetNormalSWindowYesNo( 37 , new object[]{ m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text } );
			break;

		case ComNgWord.eResult.NG_WORD:
		case ComNgWord.eResult.NG_NAME:
			ComAlart.SetNormalSWindowOk( 38 , new object[]{ m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text } );
			break;

		case ComNgWord.eResult.SPACE:
			ComAlart.SetNormalSWindowOk( 39 , new object[]{ m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text } );
			break;
		}

		m_InputType = eViewButton.DECIDE;
		ComSound.PlaySe( ComSound.eSeList.IMPORTANT1 );
	}

	//==============================
	/**
	 * コールバック：戻るボタン
	 * @param	nothing
	 */
	private void ContCbButtonBack()
	{
		ComSound.SetCancel();
	}

	//==============================
	/**
	 * 入力した名前の決定処理
	 * @param	
	 * @return
	 */
	private void ContNameInputDecide()
	{
		// Polled every frame while a decision is pending. The answer is read through the result
		// that opened the window.
		ComAlart.eButton btnInput = ComAlart.GetInputButton();

		switch( m_InputNameResult )
		{
		case ComNgWord.eResult.OK:
			if( btnInput == ComAlart.eButton.OK )
			{
				// After the user accepts, the name is stored and used as the message replace word,
				// and TitleMain is asked to register it. m_InputType is left at DECIDE.
				ComUser.UserName = m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text;
				MessageManager.Instance.ReplaceWord = ComUser.UserName;

				if( m_TitleMain != null )
				{
					m_TitleMain.UserNameEntryReq = true;
				}
			}
			else if( btnInput == ComAlart.eButton.CANCEL )
			{
				m_InputType = eViewButton.NONE;
			}
			break;

		case ComNgWord.eResult.NG_WORD:
		case ComNgWord.eResult.NG_NAME:
		case ComNgWord.eResult.SPACE:
			// In the error windows any button clears the pending decision and returns to typing.
			if( btnInput != ComAlart.eButton.NONE )
			{
				m_InputType = eViewButton.NONE;
			}
			break;
		}

	}

	//==============================
	/**
	 * 入力処理完了待ち
	 * @param	
	 * @return
	 */
	private void ContWaitComplete()
	{
		// Message 40 opens on the first frame of WAIT_COMPLETE. Any button pressed afterwards
		// starts the end fade.
		if( m_TitleMain.CntNewGameStep == 0 )
		{
			ComAlart.SetNormalSWindowOk( 40 , new object[]{ m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text } );
		}

		ComAlart.eButton btnInput = ComAlart.GetInputButton();
		if( btnInput != ComAlart.eButton.NONE )
		{
			m_EndReq = true;
		}
	}

	//==============================
	/**
	 * 表示更新
	 * @param	
	 * @return
	 */
	private void ContDispUpdate()
	{
		string inputStr;
		int		i;

		// Carriage returns, line feeds and surrogates are stripped every frame in WAIT_INPUT, so
		// pasted text is cleaned before the length check.
		if( m_TitleMain.NewGameStep == TitleMain.eNewGameStep.WAIT_INPUT )
		{
			//入力値編集
			inputStr = m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text;
			inputStr = inputStr.Replace( "\r" , string.Empty );
			inputStr = inputStr.Replace( "\n" , string.Empty );
			// サロゲートペアチェック
			inputStr = ComNgWord.ChkSurrogate( inputStr, String.Empty );

			m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text = inputStr;

			if( ComAlart.ChkWindowDisp() )
			{
				// The button is disabled while any alert window is up. It is also disabled while
				// the text is shorter than PLAYER_NAME_LENGTH_MIN; with the minimum of 1, empty
				// text disables it and uses grey-out color 2.
				m_BaseUic[ (int)eViewButton.DECIDE ].IsEnable = false;
				m_ViewButton[ (int)eViewButton.DECIDE ].TouchAnimeForbid = true;
				m_AbLayout[ (int)eAbLayout.BTN_DECIDE ].SetChildColor( ComDefineData.m_ButtonGrayOut[0] );
			}
			else if( m_ViewEditText[ (int)eViewEditText.NAME_INPUT ].Text.Length < PLAYER_NAME_LENGTH_MIN )
			{
				m_BaseUic[ (int)eViewButton.DECIDE ].IsEnable = false;
				m_ViewButton[ (int)eViewButton.DECIDE ].TouchAnimeForbid = true;
				m_AbLayout[ (int)eAbLayout.BTN_DECIDE ].SetChildColor( ComDefineData.m_ButtonGrayOut[2] );
			}
			else
			{
				m_BaseUic[ (int)eViewButton.DECIDE ].IsEnable = true;
				m_ViewButton[ (int)eViewButton.DECIDE ].TouchAnimeForbid = false;
				m_AbLayout[ (int)eAbLayout.BTN_DECIDE ].SetChildColor( ComDefineData.m_ButtonGrayOut[0] );
			}

			// 決定後の確認ウィンドウ入力待ち
			if( m_InputType == eViewButton.DECIDE )
			{
				ContNameInputDecide();
			}
		}
		else
		{
			// Outside WAIT_INPUT the button stays disabled.
			for( i = 0; i < m_BaseUic.Length; i++ )
			{
				if( m_BaseUic[ i ] != null )
				{
					m_BaseUic[ i ].IsEnable = false;
					m_ViewButton[ i ].TouchAnimeForbid = true;
				}
			}
			if( m_TitleMain.NewGameStep == TitleMain.eNewGameStep.WAIT_COMPLETE )
			{
				ContWaitComplete();
			}
		}

		//ユーザー終了処理	フェードアウト待ち
		if( m_EndReq == true )
		{
			// The fade-out starts only while it is not yet complete, and the buttons are locked at
			// the same time.
			if( Fader.ChkFadeOut() == false )
			{
				Fader.StartFadeOut();
				for( i = 0; i < m_BaseUic.Length; i++ )
				{
					if( m_BaseUic[ i ] != null )
					{
						m_BaseUic[ i ].IsEnable = false;
						m_ViewButton[ i ].TouchAnimeForbid = true;
					}
				}
			}
			if( Fader.ChkFadeOut() == true )
			{
				// Sets m_EndFg, so every later ContMain and ContGuiMain returns at once.
				// m_InputType is reset to NONE only by a cancel or an error dismissal, so after an
				// accepted name it is still DECIDE here and UserNameCompFg is set.
				SetFinish();
				m_EndFg = true;

				if( m_TitleMain != null )
				{
					if( m_InputType == eViewButton.DECIDE )
					{
						m_TitleMain.UserNameCompFg = true;
					}
				}
			}
		}
	}

	//==============================
	/**
	 * フレームメイン
	 * @return	bool	終了済みならtrue
	 */
	public bool ContMain()
	{
		bool updateEnable	= true;

		// Once finished it returns true on every call. m_EndFg is cleared only in InitStart, which
		// is not reached after this point.
		if( m_EndFg )
		{
			return	true;
		}

		//初期化
		if( m_CntMain <= 0 )
		{
			// While ContLoadTexture reports true, the frame ends early with nothing drawn and
			// false returned.
			if( AssetBundleData.ContLoadTexture( "name_input_pack" ) )
			{
				return	false;
			}
			InitStart();
			Fader.StartFadeIn();
			// Setting 0 and then adding 1 makes the counter 1, so initialization runs once per
			// entry.
			m_CntMain = 0;
		}
		Utility.AddCount( ref m_CntMain , 1 );

		ContDispUpdate();

		//入力更新
		if( updateEnable == true ){
			m_UicManager.Update( true , true );
		}

		m_LayoutBase.UpdateAll();	
		m_LayoutBase.Draw();

		return	false;
	}

	//============================
	/**
	 * フレームGUIメイン
	 */
	public void ContGuiMain()
	{
		if( m_EndFg ){
			return;
		}

		//ウィンドウ表示中はキーボード禁止
		if( !ComAlart.ChkWindowDisp() ){
			// The text is drawn in opaque black. While an alert window is shown the field is not
			// drawn, which blocks typing.
			GUI.color = new Color( 0f, 0f, 0f, 1f );
			if( m_LayoutBase != null ){
				m_LayoutBase.GUITextDraw();
			}
		}
	}

}
