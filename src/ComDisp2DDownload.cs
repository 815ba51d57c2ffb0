/*
 * Shows a download progress screen built from a tips layout: a gauge, a loading animation, guide
 * texts and OK and Cancel buttons, driven one frame at a time through ContMain. The first ContMain
 * call, while m_CntMain is 0, builds everything through InitStart and InitFlashData. Every call
 * then moves the gauge from AssetBundleData's read percentage, rewrites the texts from the per
 * argument in tenths of a percent, and runs input, update and draw. OK sets m_EndReq and Cancel
 * sets m_CancelReq, which outside code can also set through CancelReq. The next frame hides the
 * layout, and only the frame after that does ContMain return true. SetFinish releases the layout
 * and unloads the tips texture pack, and returns at once if no layout was built.
 */
using System;



//****************************************************
//実体定義部
//****************************************************
/// <summary>
/// 2Ｄ描画のダウンロード共通クラス
/// </summary>
public class ComDisp2DDownload
{
	//==============================
	// ＬＯ用の定義
	//==============================
	private enum eViewButton
	{
		LEFT,
		RIGHT,
		NUM,
	}
	/// <summary>
	/// NUM aliases BTN_NUM (2), so m_BaseUic and m_AbLayout each get exactly one slot per button,
	/// index 0 for OK and 1 for Cancel.
	/// </summary>
	private enum eAbLayout
	{
		BTN_OK,
		BTN_CANCEL,
		BTN_NUM,
		NUM = BTN_NUM,
	}
	/// <summary>
	/// Indices follow viewtext_id_list in InitFlashData; the percentage is appended to BODY by
	/// ContDispUpdate, while the PER view is only cleared at setup.
	/// </summary>
	private enum eViewText
	{
		TITLE,
		BODY,
		PER,
		NUM,
	}
	/// <summary>
	/// Order follows swf_id_list: METER is the gauge and LOADING the loading animation that
	/// ContDispUpdate turns off once per reaches 1000.
	/// </summary>
	private enum eViewSwf
	{
		METER,
		LOADING,
		NUM,
	}
	const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CENTER;

	//==============================
	// Priv変数
	//==============================

	//**************************
	//LO用変数
	//**************************
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CENTER;
	private FontObject.PrefabObject m_PrefabFont = null;

	private Layout m_LayoutBase = null;
	private UICManager			m_UicManager = null;

	private BaseUIC[]				    m_BaseUic = null;
	private AbsoluteLayout[]	  m_AbLayout = null;
	private TextView[]			    m_ViewText = null;
	private SwfView[]			      m_ViewSwf = null;

	//==============================
	// 描画変数群
	//==============================
	private int     m_CntMain;
  /// <summary>
  /// m_CntMain counts ContMain calls and its 0 value triggers the build; m_EndReq is set by OK, and
  /// m_EndFg marks that the layout has already been hidden after OK or Cancel, which gates the true
  /// return one frame later.
  /// </summary>
  private bool    m_EndReq;
	private bool		m_EndFg;
  private bool    m_CancelReq;

  //==========================================
  // プロパティー
  //==========================================
  //**********************************************************
  // キャンセルリクエスト
  //**********************************************************
  public bool CancelReq
  {
    // Outside code can request cancellation here, but a value set before the first ContMain is
    // cleared again when InitStart runs.
    set { m_CancelReq = value; }
    get { return m_CancelReq; }
  }



  /// <summary>
  /// コンストラクタ
  /// </summary>
  public ComDisp2DDownload()
	{
	}


	/// <summary>
	/// デストラクタ
	/// </summary>
	~ComDisp2DDownload()
	{
	}

	/// <summary>
	/// 初期化（開始時）
	/// </summary>
	private void InitStart()
	{
		m_LayoutBase	= new Layout();
		m_UicManager	= new UICManager();

		// Arrays are sized from the enum NUM members, giving 2 button slots, 3 text views and 2
		// swf views.
		m_BaseUic	    = new BaseUIC[ (int)eAbLayout.NUM ];
		m_AbLayout	  = new AbsoluteLayout[ (int)eAbLayout.NUM ];
		m_ViewText	  = new TextView[ (int)eViewText.NUM ];
		m_ViewSwf	    = new SwfView[ (int)eViewSwf.NUM ];

		m_CntMain		= 0;
		m_EndReq		= false;
    m_EndFg			= false;
    m_CancelReq = false;
		// The font prefab comes from SystemManager, and InitFlashData sets its initial layer depth
		// for m_Layer.
		m_PrefabFont	= SystemManager.Instance.FontPrefab;

		// InitFlashData fills the arrays created above, so it must run after they exist.
		InitFlashData();
  }
	//**************************************************************************
  /// <summary>
	/// 終了処理
  /// </summary>
  public void SetFinish()
	{
    // Returning when no layout exists lets SetFinish be called before the first ContMain or a
    // second time without touching null fields.
    if ( m_LayoutBase == null )
    {
      return;
    }
    m_LayoutBase.SetDisp( false );
    m_LayoutBase.Destroy();
    m_LayoutBase.ClearList();


    m_UicManager.Clear();
    m_ViewSwf		= null;
    m_ViewText	= null;
    m_AbLayout	= null;
    m_BaseUic		= null;

    m_UicManager = null;
    m_LayoutBase = null;

    // The texture pack loaded by path in InitFlashData is released by the same path, then unused
    // assets are swept.
    ResourceManager.Instance.UnloadAsset( "Layout/tex/tips_pack" );
    ResourceManager.Instance.UnloadUnusedAssets();
  }
	//**************************************************************************
  /// <summary>
  /// フラッシュの初期化
  /// </summary>
  private void InitFlashData()
	{
    //=========================
    //フラッシュデータ
    SpriteAnimeManager		spanime_main;
    spanime_main = new SpriteAnimeManager();
    TexUVList texuv_main;
    texuv_main = new TexUVList();


    //**************************
    //テキスト系のID列
    String[] viewtext_id_list =
		{
      "tx_dl_guide_1",
      "tx_dl_guide_2",
      "tx_dl_par"
    };

    //**************************
    //レイアウト・ボタンのＩＤ＋Ｕｉタイプ
    String[,] ab_id_list =
		{
      { "btn_dl_ok", "btn" },
      { "btn_dl_cancel", "btn" },
    };

    //**************************
    //ベースＸＭＬのsw、アニメＩＤ列
    String[] swf_id_list =
		{
      "gauge",
      "loading",
    };

    //**************************
    //コールバック系二回は省略する
    BaseUIC.UICEventerCall[] ui_uicd_callback =
		{
      new BaseUIC.UICEventerCall(this.ContCbButtonOk ),
      new BaseUIC.UICEventerCall(this.ContCbButtonCancel)
    };

    int i, j;
    //=========================

    //==========================================================================
    //２Ｄ表の初期化とテクスチャの設定
    //==========================================================================
    m_LayoutBase.FontPrefab = m_PrefabFont;
    // The layer depth is set on the font prefab before the layout XML is read, so text created
    // from the XML uses it.
    m_LayoutBase.FontPrefab.SetInitLayer( Render2DManager.Instance.Get2DLayerDepth( m_Layer ) );

    m_LayoutBase.ReadXmlWithCache( "Layout/layout/tips/dl_layout" );

    TextureChain tex_chain = TextureChain.CreateTextureChain( ResourceManager.Instance.Load( "Layout/tex/tips_pack" ) );
    texuv_main.InitTex( "Layout/tex/tips_pack_uvlist", tex_chain );
    m_LayoutBase.SettingTexture( texuv_main );

    //２Dレイヤー設定
    m_LayoutBase.SetDrawLayer( m_Layer );

    //各種設定
    m_LayoutBase.SetDisp( true );

    // The same animation table and the same count argument 428 are passed again when the gauge's
    // animation is chosen below.
    spanime_main.InitSwf( typeof( nsTIPS.tips_anm_data.eTIPS_ANM_DATA) , nsTIPS.tips_anm_data.AnmList , 428 );
    m_LayoutBase.SettingSwf( spanime_main );

    //==========================================================================
    //部品エレメントの取得とフラッシュ化設定
    //==========================================================================

    //テキスト系
    for ( i = 0; i < viewtext_id_list.Length; i++ )
    {
      // Each id must name a TextView in dl_layout, because the cast result is used on the
      // following lines without a null check.
      m_ViewText[i] = m_LayoutBase.FindViewFromId( viewtext_id_list[i] ) as TextView;
      m_ViewText[i].Text = string.Empty;
      m_ViewText[i].enabled = true;
      m_ViewText[i].SetRichColorUse();
    }

    //スイッチアニメ系
    for ( i = 0; i < swf_id_list.Length; i++ )
    {
      m_ViewSwf[i] = m_LayoutBase.FindViewFromId( swf_id_list[i] ) as SwfView;
    }

    //レイアウトエレメント系
    for ( i = 0; i < ab_id_list.Length / 2; i++ )
    {
      // ab_id_list.Length counts every element of the 2×2 array (4), so dividing by 2 gives the 2
      // rows.
      m_AbLayout[i] = m_LayoutBase.FindViewFromId( ab_id_list[i, 0] ) as AbsoluteLayout;
    }

    //==========================================================================
    //メーター表示系
    j = 2;
    // The gauge is fixed to animation index 2; ContLoadMeterUpdate then plays within frames 0 to 1
    // of it by fraction.
    m_ViewSwf[( int ) eViewSwf.METER].SpAnime.SetAnime( j , nsTIPS.tips_anm_data.AnmList , 428 );

    //==========================================================================
    //コンソール系
    for ( i = 0; i < m_BaseUic.Length; i++ )
    {
      // Button i uses row i of ab_id_list and callback i, so index 0 is OK and 1 is Cancel,
      // matching eAbLayout; only the release-inside event is registered.
      m_BaseUic[i] = new BaseUIC( m_LayoutBase, ab_id_list[i, 0], ab_id_list[i, 1] );
      //リリースInのみ登録する
      m_BaseUic[i].SetEventCallObject( BaseUIC.eEventType.ReleaseIn, ui_uicd_callback[i] );
      //コンソールにＵＩＣ登録
      m_UicManager.AddUIC( m_BaseUic[i] );
    }

    m_UicManager.SetDelayCallbackFrm( 6 );
    m_UicManager.AddRootLayout( m_LayoutBase, 0 );
    m_UicManager.InputEnable = true;
    //==========================================================================

    //**************************
    //済テキスト
    m_ViewText[0].Text = ComMessage.GetText(81);
    // This body text is overwritten later in the same ContMain call by ContDispUpdate, which runs
    // right after InitStart.
    m_ViewText[1].Text = ComMessage.GetText(82);

	}
  //************************************************************
  /// <summary>
  /// コールバック：ボタンOk
  /// </summary>
  private void ContCbButtonOk()
  {
    // Only records the request; ContMain hides the layout on its next pass and returns true on the
    // pass after that.
    m_EndReq = true;
    ComSound.SetOk();
  }
	//**************************************************************************
  /// <summary>
  /// コールバック：ボタンCancel
  /// </summary>
  private void ContCbButtonCancel()
  {
    // Cancel is ignored while ComAlart reports that a window is displayed.
    if ( ComAlart.ChkWindowDisp() ) { return; }

    m_CancelReq = true;
    ComSound.SetCancel();
  }

	/// <summary>
	/// メーターの更新
	/// </summary>
	/// <param name="per">Per.</param>
	private void ContLoadMeterUpdate(
		int								        per )
	{
		//**************************
		//ロード完了までの割合
    float		ctmeter = AssetBundleData.GetReadAssetPer() / 100f;
		short		startframe, endframe;

    startframe	= ( short )( 0 );
    endframe	= ( short )( 1 );

		// The gauge is played between frames 0 and 1 at the fraction read from AssetBundleData;
		// for example, a read percentage of 45 gives 0.45.
		m_ViewSwf[( int )eViewSwf.METER].SpAnime.PlayPerFrameFromLabel( startframe , endframe , ctmeter );
	}

  /// <summary>
  /// 描画の更新
  /// </summary>
  /// <param name="per">Per.</param>
	private void ContDispUpdate(
		int								        per = 0 )
	{
    // per is in tenths of a percent, so 1000 means 100.0%: OK is shown, Cancel and the loading
    // animation are hidden, and the finished texts replace the guide.
    if ( 1000 <= per )
    {
      //終了
      m_AbLayout[0].enabled		= true;
      m_AbLayout[1].enabled		= false;
      m_ViewText[0].Text			= ComMessage.GetText(83);
      m_ViewText[1].Text			= ComMessage.GetText(84);
      m_ViewSwf[1].enabled		= false;
    }
    else
    {
      //読み込み
      m_AbLayout[0].enabled		= false;
      m_AbLayout[1].enabled		= true;
      m_ViewSwf[1].enabled		= true;
      // The body is reset every frame because the percentage is appended below with +=, which
      // would otherwise pile up frame after frame.
      m_ViewText[1].Text			= ComMessage.GetText(82);
    }

    // For example, per = 457 gives 45 and 7, shown as 45.7％ two blank lines below the body text.
    m_ViewText[1].Text		+= "\n\n" + ( per / 10 ).ToString() + "." + ( per % 10 ).ToString() + "％";
    //=====================
  }

  //**************************************************************************
  /// <summary>
  /// 本体ループ
  /// </summary>
  /// <param name="per">Per.</param>
	public bool ContMain(
		int								per = 0 )
	{
    bool	result = false;

    //**************************
    if ( m_CntMain == 0 )
    {
      // Building on the first call means the constructor does no layout or asset work.
      InitStart();
    }
    Utility.AddCount( ref m_CntMain, 1 );
    //=========================

    ContLoadMeterUpdate( per );
    ContDispUpdate( per );

    //**************************
    //退避待ち
    if ( m_EndReq || m_CancelReq )
    {
      // The frame that first sees a request only hides the view and sets m_EndFg; true comes back
      // on the following call.
      if ( m_EndFg )
      {
        result = true;
      }
      else
      {
        // The text views are disabled one by one in addition to hiding the whole layout.
        for ( int i = 0; i < m_ViewText.Length; i++ ) { m_ViewText[i].enabled = false; }
        m_LayoutBase.SetDisp( false );
        m_EndFg = true;
      }
    }

    //**************************
    //その他表示
    m_UicManager.Update( true , true );
    // Input, update and draw still run after hiding and on the frame that returns true.
    m_LayoutBase.UpdateAll();
    m_LayoutBase.Draw();
    //=========================

    return result;
  }
}
