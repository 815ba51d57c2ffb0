/*
 * Runs a windowed bomb-dora screen as a state machine that advances once per frame. InitStart must
 * run first: it builds the touch manager, layout collector, work data and a Window-mode callback
 * that share those objects. SetDispReq then raises a request that ContMain turns into a display.
 * ContMain starts asset reference counting, creates the work data, loads the asset bundles in
 * substep 0, then asks the callback to show the view and waits in substep 1 until it ends, which
 * sets InputType. SetEraseReq closes the view early, and SetFinish releases the callback and
 * clears the flags.
 */
using UnityEngine;
using System;

//----------------------------------------------------------------
// 表示用初期設定.
//----------------------------------------------------------------
public class ComDisp2DBombDora
{
	// 定数宣言.
	//========================================================================================
	private const Render2DManager.eLayer DEFAULT_LAYER = Render2DManager.eLayer.BOT_CEN;	// デフォルトにおける表示レイヤー.

	//========================================================================================
	// アクセサ.

	/// <summary>
	/// 表示しているかどうかのフラグを取得.
	/// </summary>
	public bool DispFg
	{
		get
		{
			// Returns true only during this class's display phase while the work data's own view
			// flag is also set. Before InitStart or after SetFinish, m_Work_Data is null, so it
			// returns false.
			if( m_DispFg && m_Work_Data != null )
			{
				return m_Work_Data.m_ViewFlag;
			}

			return false;
		}
	}

	/// <summary>
	/// 現処理中ならtrueを返す(読み込み中や表示中はtrue).
	/// </summary>
	public bool IsBusy
	{
		get
		{
			// Also covers the frames between SetDispReq and the next ContMain, before m_DispFg is
			// raised.
			if ( m_DispReq || m_DispFg )
			{
				return true;
			}
			return false;
		}
	}

	public enum eInputType
	{
		NONE,
		EXIT,
		DEVELOP,
	}

	/// <summary>
	/// Stays NONE until a display ends. ContMain then writes EXIT or DEVELOP and never sets it back
	/// to NONE, so a caller has to reset it through this setter.
	/// </summary>
	public eInputType InputType {
		get { return m_InputType; }
		set { m_InputType = value; }
	}

	//平面のレイヤー設定
	public void SetLayer( Render2DManager.eLayer a_layer ){
		// Read only when substep 0 finishes loading, so it applies to the next view that is
		// requested.
		m_Layer = a_layer;
	}

	//========================================================================================
	// メンバ変数.

	//--------------------------------------
	// 各オブジェクト.
	private VillageMain m_Main;											// メイン.

	//--------------------------------------
	// ２Ｄ表示用.
	private Render2DManager.eLayer m_Layer = ComDisp2DBombDora.DEFAULT_LAYER;		// 表示レイヤー.
	private Layout2TouchManager m_TouchManager = null;
	private LayoutItemCollector m_LayoutItemCollector = null;			// レイアウトアイテム取得.
	/// <summary>
	/// Created in InitStart and shared with the callback; ContMain calls Create on it at the start
	/// of each display.
	/// </summary>
	private BombDoraTool.BombDoraWorkData m_Work_Data = null;	
	private BombDoraCallBack m_Work_CallBack = null;					// コールバック取得用.
	private CallBackResultData m_Work_ResultData = null;				// コールバック結果取得用.
	private DataReferenceItem m_DataReferenceItem;

	//----
	private bool m_DispReq;												// 表示要求フラグ.
	private bool m_UnDispReq;											// 削除要求フラグ.
	private bool m_DispFg;												// 表示フラグ.
	/// <summary>
	/// 0 means the asset bundles are still loading; 1 means the view is running or the tutorial is
	/// finishing.
	/// </summary>
	private int m_SubStep;												// サブステップ.
	eInputType m_InputType = eInputType.NONE;
	private BombDoraTutorial m_Tutorial;

	//========================================================================================
	// メソッド

	/// <summary>
	/// 初期化.
	/// </summary>
	public ComDisp2DBombDora(Render2DManager.eLayer a_layer, VillageMain a_main)
	{
		m_Main = a_main;
		if( m_Main == null )
		{
			// InitStart and ContMain go on to use m_Main.SoundMain and m_Main.MapMain, so one of
			// the two sources must give a non-null main.
			m_Main = VillageDefine.VillageMain;
		}
		m_Layer = a_layer;
		m_TouchManager = null;
		m_LayoutItemCollector = null;
		m_Work_Data = null;
		m_Work_CallBack = null;
		m_Work_ResultData = null;

		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;

		// Named after ToString(). Holds the textures, UV lists and layouts that ContMain loads and
		// reference-counts for each display.
		m_DataReferenceItem = new DataReferenceItem(ToString());

		//画像系
		{
			m_DataReferenceItem.Add( "bom_pack",				DataReferenceItem.Type.AssetBundle_Texture		  , true );
			m_DataReferenceItem.Add( "bom_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile	  , true );

			m_DataReferenceItem.Add( "info_pack",				DataReferenceItem.Type.AssetBundle_Texture		  , true );
			m_DataReferenceItem.Add( "info_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile	  , true );

			m_DataReferenceItem.Add( "win_alart_pack",				DataReferenceItem.Type.AssetBundle_Texture		  , true );
			m_DataReferenceItem.Add( "win_alart_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile	  , true );

			m_DataReferenceItem.Add( "common_item_ico_1_pack",			DataReferenceItem.Type.Common_Texture      , true );
			m_DataReferenceItem.Add( "common_item_ico_1_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile , true );

			m_DataReferenceItem.Add( "common_item_ico_2_pack",			DataReferenceItem.Type.Common_Texture      , true );
			m_DataReferenceItem.Add( "common_item_ico_2_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile , true );

			m_DataReferenceItem.Add( "common_hd_pack",			DataReferenceItem.Type.AssetBundle_Texture		  , true );
			m_DataReferenceItem.Add( "common_hd_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile	  , true );

			m_DataReferenceItem.Add( "common_unit_pack",			DataReferenceItem.Type.AssetBundle_Texture		  , true );
			m_DataReferenceItem.Add( "common_unit_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile	  , true );

			m_DataReferenceItem.Add( "common_num_pack",			DataReferenceItem.Type.AssetBundle_Texture		  , true );
			m_DataReferenceItem.Add( "common_num_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile	  , true );
		}

		//レイアウト系
		{
			m_DataReferenceItem.Add( "bom_on_layout",	   			DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			m_DataReferenceItem.Add( "bom_off_layout",	  			DataReferenceItem.Type.Resource_ViewTemplateItem   , true );

			m_DataReferenceItem.Add( "bom_cover_on_layout",	   		DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			m_DataReferenceItem.Add( "bom_cover_off_layout",	  	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );

			m_DataReferenceItem.Add( "bom_base_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			m_DataReferenceItem.Add( "bom_cover_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem   , true );

			m_DataReferenceItem.Add( "bom_list_panel_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem   , true );

			m_DataReferenceItem.Add( "common_hd_bt_close_s_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			m_DataReferenceItem.Add( "common_hd_res_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			
			/////////////////////////////////
			m_DataReferenceItem.Add( "info_anm_on_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			m_DataReferenceItem.Add( "info_anm_off_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			
			m_DataReferenceItem.Add( "win_alart_bom_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
			m_DataReferenceItem.Add( "win_alart_bom2_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem   , true );
		}

		m_Tutorial = null;
	}

	public void SetFinish()
	{
		// Must follow InitStart, because m_Work_CallBack is used here without a null check. No
		// EndReference is made here.
		m_Work_CallBack.Release();
		m_Work_CallBack = null;

		m_Work_ResultData = null;

		m_Work_Data = null;

		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;
	}

	/// <summary>
	/// 初期選択肢の初期化.
	/// </summary>
	public BombDoraTool.BombDoraWorkData InitStart()
	{
		// タッチ許可のマネージャー作製.
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true;

		// レイアウトアイテム取得.
		m_LayoutItemCollector = new LayoutItemCollector();
		m_LayoutItemCollector.SetMain( null );

		// ワークデータ作製.
		m_Work_Data = new BombDoraTool.BombDoraWorkData();

		// コールバック初期化.
		m_Work_CallBack = new BombDoraCallBack( BombDoraCallBack.eMode.Window );
		// The callback gets the same work data, collector and touch manager this class holds, so
		// both work on one set of state.
		m_Work_CallBack.Init( m_Work_Data, m_LayoutItemCollector, m_TouchManager, true, m_Main.SoundMain );

		// フラグ初期化.
		m_DispReq = false;
		m_UnDispReq = false;
		m_DispFg = false;

		// Returns the same instance that ContMain later fills with Create, so the caller sees the
		// data of each display.
		return m_Work_Data;
	}

	/// <summary>
	/// 一連の処理.
	/// </summary>
	public void ContMain()
	{
		if(URLRequestManager.RetryDialogFg)
		{
			// Turns the fader off while a URL retry dialog is up.
			Fader.MustDisable = true;
		}

		// 表示中フラグが落ちていたら.
		if( !m_DispFg )
		{
			// 表示要求フラグが立っている.
			if( m_DispReq )
			{
				// 読み込み中とする.
				m_DispReq = false;
				// The display phase starts on this same frame, although loading only finishes in
				// later frames through substep 0.
				m_DispFg = true;

				// Paired with EndReference when the view closes in substep 1.
				DataReferenceCounter.StartReference( m_DataReferenceItem );

				// ワーク初期化.
				m_Work_ResultData = new CallBackResultData();

				// データ初期化.
				m_Work_Data.Create();

				// 初期化.
				m_SubStep = 0;

				// Built before the view exists; it is advanced after the callback each frame
				// through ContMainAfter.
				m_Tutorial = new BombDoraTutorial(m_LayoutItemCollector);
				m_DataReferenceItem.LoadAssetBundle_Start();
			}
		}
		else
		{
			// サブステップによる分岐
			switch( m_SubStep ) {
				// 画像読み込み.
				case 0:
					// Returns false while loading is still in progress, so the step stays at 0 and
					// tries again on the next frame.
					if(!m_DataReferenceItem.LoadAssetBundle_Update()){
						if(AssetBundleData.RetryDialogFg)
						{
							Fader.MustDisable = true;
						}
						break;
					}

					// The layer must be set before the request, because Req_BombDoraDisp_View
					// builds the view.
					m_Work_CallBack.SetLayer_BombDoraDisp_View(m_Layer);
					m_Work_CallBack.Req_BombDoraDisp_View( m_Work_ResultData );
					m_SubStep++;
					break;
				// 動作.
				case 1:
					// After the view has finished, the display stays open while the tutorial
					// reports it is busy.
					if( !m_Work_CallBack.IsBusy_BombDoraDisp_View(true) )
					{
						// ちゅーとりある中
						if(m_Tutorial != null && m_Tutorial.IsBusy())
						{
							break;
						}
						m_DispFg = false;

						// EXIT is the default; only a Develop scene-change result turns this into
						// DEVELOP and queues the map-develop scene.
						m_InputType = eInputType.EXIT;
						// 結果.
						if(m_Work_ResultData.scenechange == CallBackResultData.eSceneChange.Develop)
						{
							m_InputType = eInputType.DEVELOP;
							m_Main.MapMain.InitVilSceneReq = VillageMain.eVilScene.MAP_DEVELOP;
						}

						// Requested on every close, whatever the result was.
						VillageMain.SetNetDataReq();

						DataReferenceCounter.EndReference( m_DataReferenceItem );
						break;
					}
					else
					{
						// An erase request is acted on only here, while the view is busy. One made
						// during loading stays pending until the view runs.
						if( m_UnDispReq )
						{
						m_UnDispReq = false;

						// Closing goes through the return button's own event, so it follows the
						// same path as a user tap. If the button isn't found, the request is
						// dropped, because the flag was already cleared.
						LayoutImageButton ReturnButton = m_LayoutItemCollector.Get_LayoutItem( "BombDoraLayoutDataView.ReturnButton" ) as LayoutImageButton;
						if (ReturnButton != null) {
							ReturnButton.CallEventDirect ();
							}
						}
					}
					break;
			}
		}

		// 一連の処理でつくったものを実際に更新するため必須処理. ここで一緒にやらないと1フレーム遅れるため.
		if( m_Work_CallBack != null )
		{
			// Runs after the state machine on every frame, including the frame on which the view
			// was requested.
			m_Work_CallBack.ContMain( true );
		}

		if(m_Tutorial != null && !m_Tutorial.ContMainAfter())
		{
			// The tutorial is dropped once ContMainAfter returns false.
			m_Tutorial = null;
		}
	}

	/// <summary>
	/// 表示の開始をリクエストする.
	/// </summary>
	public void SetDispReq()
	{
		// If a display is already running, this request is kept and starts a new display on the
		// first ContMain after the current one ends.
		m_DispReq = true;
		m_UnDispReq = false;
	}

	/// <summary>
	/// 表示を終了させる.
	/// </summary>
	public void SetEraseReq()
	{
		m_UnDispReq = true;
	}

	public void ContGuiMain()
	{
		if( m_Work_CallBack != null ) {
			// Forwards the GUI pass only once InitStart has created the callback.
			m_Work_CallBack.ContGuiMain();
		}
	
	}
}
