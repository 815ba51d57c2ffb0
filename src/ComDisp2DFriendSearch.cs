/*
 * Runs the friend search screen as a wrapper around FriendSearchCallBack, loading its asset
 * bundles and view templates before showing it. InitStart creates the touch manager, item
 * collector, work data and callback object, and SetDispReq asks ContMain to start reference
 * counting and bundle loading on its next call. ContMain then advances m_SubStep frame by frame.
 * Step 0 waits for the bundles and opens the view. Step 1 waits until the view is no longer busy,
 * then clears m_DispFg, records EXIT and ends the references. SetEraseReq closes the view early by
 * firing its return button, and SetFinish releases the callback object and clears the request
 * flags.
 */
using System;



//****************************************************
//実体定義部
//****************************************************
/// <summary>
/// ２Ｄ描画の共通クラス
/// </summary>
public class ComDisp2DFriendSearch
{
	//==============================
	// 城内窓口用の定義
	//==============================
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;


	/// <summary>
	/// ContMain sets EXIT when the view closes; apart from the public setter, nothing in this class
	/// sets it back to NONE.
	/// </summary>
	public enum eInputType
	{
		NONE,			//何もなし
		EXIT,			//終了
	}

	//==============================
	// Priv変数
	//==============================
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.BOT_CEN;

	private VillageMain m_Main = null;
	private Layout2TouchManager m_TouchManager = null;
	private LayoutItemCollector m_LayoutItemCollector = null;

  //************************
  //ワークデータ
  FriendSearchTool.FriendSearchWorkData m_Work_Data = null;
  private FriendSearchCallBack m_Work_CallBack = null;
  private CallBackResultData m_Work_ResultData = null;//レスポンスデータ格納用
  /// <summary>
  /// The constructor fills this with the texture bundles, their UV lists and the view templates the
  /// screen needs; ContMain loads the bundles and starts and ends reference counting on it.
  /// </summary>
  private DataReferenceItem m_DataReferenceItem	= null;
	private bool m_DispReq = false;		//開始リクエスト
	private bool m_UnDispReq = false;		//終了リクエスト

	/// <summary>
	/// True from the frame a start request is taken until the view reports that it is no longer
	/// busy.
	/// </summary>
	private bool m_DispFg	= false;
	/// <summary>
	/// 0 waits for bundles, 1 waits for the view to close; it is reset only when a start request is
	/// taken.
	/// </summary>
	private int m_SubStep;					//処理ステップ
	private eInputType m_InputType;		//入力タイプ（終了時）

  //==========================================
  // プロパティー
  //==========================================
  //**********************************************************
  // 表示中かどうか
  //**********************************************************
  public bool DispFg
  {
    //==============================
    get
    {
      // && binds tighter than ?:, so this reads (m_DispFg && m_Work_Data != null) ? view flag :
      // false, and it gives false when either part is missing.
      return m_DispFg && m_Work_Data != null ? m_Work_Data.m_ViewFlag : false;
    }
  }
  //**********************************************************
  // 処理しているかどうか
  //**********************************************************
  public bool IsBusy
  {
    //==============================
    get
    {
      // Also counting m_DispReq keeps IsBusy true during the gap between SetDispReq and the
      // ContMain call that takes the request.
      return ( m_DispReq || m_DispFg ) ? ( true ) : ( false );
    }
  }
	//**********************************************************
  // 入力タイプ
  //**********************************************************
  public eInputType InputType
  {
    //==============================
    set
    {
      m_InputType = value;
    }
    //==============================
    get
    {
      return m_InputType;
    }
	}
  //==========================================




  /// <summary>
  /// コンストラクタ
  /// </summary>
  public ComDisp2DFriendSearch(
    Render2DManager.eLayer								    a_layer,
    VillageMain										          a_main )
	{
		m_Main = a_main;
		// A null main falls back to VillageDefine.VillageMain, whose SoundMain InitStart passes on
		// to the callback object.
		if ( m_Main == null ) m_Main = VillageDefine.VillageMain;
    //

		m_Layer		= a_layer;

    m_TouchManager = null;
		m_LayoutItemCollector = null;

    m_Work_Data		    = null;
		m_Work_CallBack		= null;
		m_Work_ResultData = null;

		m_DispReq			= false;
		m_UnDispReq			= false;

    m_DispFg			= false;

		m_DataReferenceItem				= new DataReferenceItem( this.ToString() );
    // Each texture bundle is paired with its UV list file, and the view templates follow at the
    // end.
    m_DataReferenceItem.Add( "src_fr_pack" , DataReferenceItem.Type.AssetBundle_Texture , true );
		m_DataReferenceItem.Add( "src_fr_pack_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile , true );
    m_DataReferenceItem.Add("sel_list_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sel_list_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);

    m_DataReferenceItem.Add("common_unit_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_unit_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
    m_DataReferenceItem.Add("common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("sel_unit_slot_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sel_unit_slot_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("ico_aigis_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("src_fr_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_sub_friend_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_slot_unit_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
  }



  /// <summary>
  /// 描画元の変更
  /// </summary>
  public void SetLayer(
    Render2DManager.eLayer								    a_layer )
  {
    m_Layer = a_layer;
  }
	//**************************************************************************
  /// <summary>
  /// 初期化（開始時）
  /// </summary>
  /// <param name="a_mode">表示モード.</param>
  public FriendSearchTool.FriendSearchWorkData InitStart(FriendSearchCallBack.eMode a_mode = FriendSearchCallBack.eMode.Window )
  {
		// InitStart must run before a display request is processed, because ContMain uses
		// m_Work_CallBack in step 0 without a null check.
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true;
		m_LayoutItemCollector = new LayoutItemCollector();
		m_LayoutItemCollector.SetMain(null);

		m_Work_Data = new FriendSearchTool.FriendSearchWorkData();
		m_Work_CallBack = new FriendSearchCallBack(a_mode);
		m_Work_CallBack.Init(m_Work_Data, m_LayoutItemCollector, m_TouchManager, true, m_Main.SoundMain);

    m_DispReq		    = false;
		m_UnDispReq			= false;
    m_DispFg		    = false;

		// Returns the same work data the callback object was initialised with, so the caller sees
		// the view state that DispFg reads.
		return m_Work_Data;
  }
	//**************************************************************************
  /// <summary>
  /// 終了処理
  /// </summary>
	public void SetFinish()
	{
    //==============================
    if ( m_Work_CallBack != null )
    {
      // Release runs only if InitStart created a callback object, and the fields are cleared so
      // that a later InitStart starts over.
      m_Work_CallBack.Release();
      m_Work_CallBack = null;
    }

    //==============================
    m_Work_ResultData = null;
    m_Work_Data				= null;

    m_DispReq				= false;
    m_UnDispReq			= false;
    m_DispFg				= false;
	}
	//**************************************************************************
  /// <summary>
  /// 状態別の更新
  /// </summary>
  public void ContMain()
  {
		// A retry dialog from URLRequestManager forces the fader off whatever the current step is.
		if( URLRequestManager.RetryDialogFg )
		{
			Fader.MustDisable = true;
		}

    //重い処理を行う
    if ( !m_DispFg )
    {
      // The request is taken only while nothing is displayed; a SetDispReq during display stays
      // pending until the view closes and is taken on the next call.
      if ( m_DispReq )
      {
        m_DispReq  = false;
        m_DispFg   = true;

        // Reference counting starts with the display and is ended in step 1 when the view closes.
        DataReferenceCounter.StartReference(m_DataReferenceItem);

        m_Work_ResultData = new CallBackResultData();

				m_SubStep = 0;

				m_DataReferenceItem.LoadAssetBundle_Start();
      }
    }
    else
    {
      switch ( m_SubStep )
      {
      default:
        break;
		  case 0:
				// While this returns false the step stays at 0 and is polled again next frame; the
				// fader is forced off only when AssetBundleData wants its retry dialog.
				if(m_DataReferenceItem.LoadAssetBundle_Update() == false)
				{
					//失敗していたらリトライダイアログを表示しなければいけない
					if( AssetBundleData.RetryDialogFg )
					{
						Fader.MustDisable = true;
					}
				}
				else
				{
					// The layer is applied just before the view request, so SetLayer calls made
					// during loading still take effect.
					m_Work_CallBack.SetLayer_FriendSearchDisp_View( m_Layer );
					m_Work_CallBack.Req_FriendSearchDisp_View( m_Work_ResultData );
					m_SubStep++;
				}
        break;

      case 1:
        // true is passed as the complete-stop flag of the IsBusy shape, so step 1 ends only once
        // the view reports a full stop.
        if ( !m_Work_CallBack.IsBusy_FriendSearchDisp_View( true ) )
        {
          m_DispFg					= false;
          m_InputType				= eInputType.EXIT;
					DataReferenceCounter.EndReference(m_DataReferenceItem);
        }
				else if( m_UnDispReq )
				{
					//終了
					m_UnDispReq = false;

					// An early close goes through the return button's own event, so the view
					// closes as if the user had pressed it; if the item is missing, the request is
					// dropped because m_UnDispReq has already been cleared.
					LayoutImageButton return_button = m_LayoutItemCollector.Get_LayoutItem("FriendSearchLayoutDataView.ReturnButton") as LayoutImageButton;
					if( return_button != null )
					{
						return_button.CallEventDirect();
					}
				}
        break;
      }
	  }


		// Once InitStart has created it, the callback object is pumped on every call, including
		// during loading and after the view closes.
		if ( m_Work_CallBack != null )
		{
			m_Work_CallBack.ContMain(true);
		}
  }
  //************************************************************************************

	/// <summary>
  /// 描画開始リクエストのセット
  /// </summary>
  public void SetDispReq()
  {
    // Clearing a pending erase request keeps an earlier SetEraseReq from closing the new display
    // at once.
    m_DispReq     = true;
		m_UnDispReq		= false;
  }
	//**************************************************************************
  /// <summary>
  /// 描画終了リクエストのセット
  /// </summary>
  public void SetEraseReq()
  {
		// Acted on only in step 1; set earlier, it waits there unless SetDispReq clears it first.
		m_UnDispReq = true;
	}

  /// <summary>
	/// GUI別の更新
  /// </summary>
	public void ContGuiMain()
	{
	  // The null check lets this run before InitStart or after SetFinish without effect.
	  if (m_Work_CallBack != null)
	  {
		m_Work_CallBack.ContGuiMain();
	  }
	}
}
