/*
 * Runs the gacha animation scene as a per-frame state machine driven by the village main loop,
 * which calls PreLoad, ContGuiMain, ContMain and ContChangeScene. ContMain first builds or
 * restores a resume record, then loads the registered textures and layouts, then wires a layout
 * collector, tutorial and work data into a GachaCallBack. Next it asks the callback to play the
 * gacha animation and waits for it. Once the animation finishes, it releases everything and
 * requests the next scene: an error page, a requested jump, the return scene, or the gacha result
 * scene. Static init parameters carry objects from the calling scene into the next INIT_SCENESTART
 * step.
 */
using UnityEngine;
using System;

public class GachaMainAnime
{
	/// <summary>
	/// Hand-off slots read only in INIT_SCENESTART on a fresh (non-resume) start, then cleared. The
	/// constructor also clears them, so the caller must fill them after constructing this object.
	/// </summary>
	private static LayoutItemCollector	s_InitParam_LayoutItemCollector = null;				//レイアウトアイテムコレクター
	private static GachaTutorial		s_InitParam_Tutorial = null;						//チュートリアル
	private static GachaTool.GachaWorkData			s_InitParam_WorkData = null;			//ガチャワークデータ

	private VillageMain					m_Main;
	private DataReferenceItem			m_DataReferenceItem;
	private GachaCallBack				m_CallBack;
	private LayoutItemCollector			m_LayoutItemCollector;
	private GachaTutorial				m_Tutorial;
	private MyResume					m_MyResume;
	/// <summary>
	/// ContMain copies m_StepReq into m_Step at the start of its next call and resets m_SubStep to
	/// 0, so a step change requested mid-frame takes effect one frame later.
	/// </summary>
	private eStep						m_Step;
	private eStep						m_StepReq;
	private int							m_SubStep;
	/// <summary>
	/// Exactly one of these is set when the VIEW step ends; EXIT_SCENECHANGE uses them to pick the
	/// destination when no jump or error request is pending.
	/// </summary>
	private bool						m_Go_Return;
	private bool						m_Go_Result;
	/// <summary>
	/// Filled by the callback while the animation plays; VIEW reads its scenechange once the
	/// callback is no longer busy.
	/// </summary>
	private CallBackResultData			m_ResultData_Anime;
	private GachaTool.GachaWorkData		m_WorkData;
	private VillageMain.eVilScene		m_SceneId = VillageMain.eVilScene.NUM;

	/// <summary>
	/// Record passed along with a scene jump, so that coming back restores the same collector,
	/// tutorial and work data instead of building new ones.
	/// </summary>
	public class MyResume : ComResume
	{
		public VillageMain.eVilScene		m_ReturnScene = VillageMain.eVilScene.NONE;		//戻り先シーン
		public LayoutItemCollector			m_LayoutItemCollector = null;					//レイアウトアイテムコレクター
		public GachaTutorial				m_Tutorial = null;								//チュートリアル
		public GachaTool.GachaWorkData		m_WorkData = null;								//ワークデータ

		public MyResume( string a_name )
		{
			m_Name = a_name;
		}
	}

	//============================================================.
	//	初期化引数設定.
	//============================================================.
	private static int	s_InitParam_GachaNetRequest_Data_ListIndex = -1;
	/// <summary>
	/// These defaults (-1 index, once = true, kind 0, -1 item) match what ResetInitParam restores
	/// and are copied into the work data when nothing else was set.
	/// </summary>
	private static bool	s_InitParam_GachaNetRequest_IsOnce = true;
	private static int	s_InitParam_GachaNetRequest_UseKind = 0;
	private static long	s_InitParam_GachaNetRequest_ItemID =-1;
	/// <summary>
	/// Stores caller values for the next INIT_SCENESTART. For example, SetInitParam(c, t, w, 3,
	/// false, 1, 42) makes that step reuse c, t and w and write 3, false, 1 and 42 into w's
	/// m_Need_GachaNetRequest fields.
	/// </summary>
	public static void	SetInitParam(
		LayoutItemCollector	a_layoutitemcollector,
		GachaTutorial		a_tutorial,
		GachaTool.GachaWorkData		a_workdata,
		int		a_request_gacha_data_listindex,
		bool	a_request_isonce,
		int		a_request_usekind,
		long	a_request_itemid
	){
		s_InitParam_LayoutItemCollector			= a_layoutitemcollector;
		s_InitParam_Tutorial					= a_tutorial;
		s_InitParam_WorkData					= a_workdata;

		s_InitParam_GachaNetRequest_Data_ListIndex			= a_request_gacha_data_listindex;
		s_InitParam_GachaNetRequest_IsOnce					= a_request_isonce;
		s_InitParam_GachaNetRequest_UseKind					= a_request_usekind;
		s_InitParam_GachaNetRequest_ItemID					= a_request_itemid;
	}
	/// <summary>
	/// Called by the constructor and again after INIT_SCENESTART consumes the values, so a later
	/// instance never picks up stale objects or request values.
	/// </summary>
	public static void	ResetInitParam()
	{
		s_InitParam_LayoutItemCollector			= null;
		s_InitParam_Tutorial					= null;
		s_InitParam_WorkData					= null;

		s_InitParam_GachaNetRequest_Data_ListIndex			= -1;
		s_InitParam_GachaNetRequest_IsOnce					= true;
		s_InitParam_GachaNetRequest_UseKind					= 0;
		s_InitParam_GachaNetRequest_ItemID					=-1;
	}

	//ガチャ動画ストーリー.
	public enum eStep
	{
		NONE = 0,

		INIT_SCENESTART,	//初期化(シーン遷移開始後).
		VIEW,				//表示中.

		EXIT_SCENECHANGE,	//終了(シーンチェンジ).
		ERRORPAGE,			//エラーページへ.

		NUM
	};

	//----------------------------------------------------------------
	public	GachaMainAnime(VillageMain a_main, VillageMain.eVilScene a_sceneid )
	{
		// Clears the drama state and any leftover init parameters before this scene starts.
		CollectorCommand.ResetDramaState();
		ResetInitParam();

		m_Main				= a_main;

		//------------------------------------------------.
		//データ参照アイテム設定.
		//------------------------------------------------.
		m_DataReferenceItem	= new DataReferenceItem( this.ToString() );

		//ガチャ2用.
		//テクスチャのパックデータ.
		m_DataReferenceItem.Add( "gacha2_pack",					DataReferenceItem.Type.AssetBundle_Texture, true );
		// Each texture pack is registered with its matching uv list. The whole set starts loading
		// in INIT_SCENESTART and is released by EndReference on exit.
		m_DataReferenceItem.Add( "gacha2_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile, true );

		//共通ボタン.
		m_DataReferenceItem.Add( "common_hd_bt_back_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "common_hd_bt_close_s_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		//ユニットアイコン.
		m_DataReferenceItem.Add( "common_unit_pack",				DataReferenceItem.Type.AssetBundle_Texture, true );
		m_DataReferenceItem.Add( "common_unit_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile, true );

		//共通ヘッダー.
		m_DataReferenceItem.Add( "common_hd_pack" ,					DataReferenceItem.Type.AssetBundle_Texture, true );
		m_DataReferenceItem.Add( "common_hd_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile, true );
		m_DataReferenceItem.Add( "common_hd_res_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		//レイアウト.
		m_DataReferenceItem.Add( "gacha2_on_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_off_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_on_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_off_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_bg_on_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_bg_off_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_sub_illust_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab1_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab2_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab3_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab4_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab5_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_btn_tab6_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_single_rslt_on_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_single_rslt_off_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_att_on_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_att_off_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_base_on_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_base_off_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_cover_on_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_cover_off_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "gacha2_stamp_list_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		m_SceneId						= a_sceneid;
		// The callback is created here but only initialised in INIT_SCENESTART, because Init needs
		// the work data and collector chosen there.
		m_CallBack						= new GachaCallBack( GachaCallBack.eMode.Scene );

		// These stay null until INIT_SCENESTART picks fresh, caller-supplied or resumed instances.
		m_LayoutItemCollector			= null;
		m_Tutorial						= null;
		m_MyResume						= null;

		m_Step							= eStep.NONE;
		m_StepReq						= eStep.NONE;
		m_SubStep						= 0;
		m_Go_Return						= false;
		m_Go_Result						= false;

		m_WorkData	= null;
	}

	~GachaMainAnime()
	{
	}

	//----------------------------------------------------------------.
	//シーンチェンジ後の処理.
	//----------------------------------------------------------------.
	public	void	ContChangeScene()
	{
		// Frees unreferenced assets after a scene change; the forced garbage collection is skipped
		// on Android.
		ResourceManager.Instance.UnloadUnusedAssets();
		if( AppEnv.ChkAndroid() == false )
		{
			UnityTool.GC_Collect(this.GetType().FullName);
		}
	}


	//----------------------------------------------------------------.
	//ロード開始前処理.
	//----------------------------------------------------------------.
	public void	PreLoad()
	{
		// Starts the reference count and queues the preload. The NONE step calls StartReference
		// again on the same item.
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}

	//----------------------------------------------------------------.
	//メインループ内のメイン処理(GUI前).
	//----------------------------------------------------------------.
	public void ContGuiMain()
	{
		//------------------------------------------------------------.
		//コールバック側のメイン処理(GUIメイン処理前).
		//------------------------------------------------------------.
		if( m_CallBack != null )
		{
			// Lets the callback run its pre-GUI work each frame once it exists.
			m_CallBack.ContGuiMain();
		}
	}

	//----------------------------------------------------------------.
	//メインループ内のメイン処理.
	//----------------------------------------------------------------.
	public void ContMain()
	{
		//------------------------------------------------------------.
		//ステップ初期化検知.
		//------------------------------------------------------------.
		if( m_Step != m_StepReq )
		{
			// Adopts a pending step request and restarts its sub-steps from 0.
			m_Step		= m_StepReq;
			m_SubStep	= 0;
		}


		//------------------------------------------------------------.
		//シーンチェンジ要求.
		//------------------------------------------------------------.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();

		//エラーページへのリクエストは建物ロードの都合上抜けていることがあるので個別に処理.
		if( m_Step != eStep.ERRORPAGE )
		{
			// The error-page jump is polled separately and only while not already on the error
			// page step.
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}


		//------------------------------------------------------------.
		//フェード準備.
		//------------------------------------------------------------.
		if( URLRequestManager.RetryDialogFg == true )
		{
			// While a network retry dialog is shown, fading is forced off.
			Fader.MustDisable = true;
		}

		switch( m_Step )
		{
			//----------------------------------------------------.
			case eStep.NONE:
				//復帰情報生成.
				if( ComResumeVillageCurrent.s_NewScene_Mode == true )
				{
					// Fresh entry: the record is named after the previous scene and returns to it.
					m_MyResume					= new MyResume( m_Main.VilSceneOld.ToString() );
					m_MyResume.m_ResumeMode		= false;
					m_MyResume.m_ReturnScene	= m_Main.VilSceneOld;
				}
				else
				{
					// Resume entry: takes the last stored record and removes it from the stack, so
					// it is consumed only once.
					m_MyResume					= ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();
					if( m_MyResume != null )
					{
						m_MyResume.m_ResumeMode = true;
					}
					else
					{
						// No record could be restored, so the scene falls back to returning HOME
						// and requests a village map load.
						m_MyResume					= new MyResume("ERROR");
						m_MyResume.m_ResumeMode		= false;
						m_MyResume.m_ReturnScene	= VillageMain.eVilScene.HOME;
						m_Main.VilMapLoadReq		= true;
					}
				}

				//ロード開始.
				DataReferenceCounter.StartReference(m_DataReferenceItem);

				// Village models are hidden while this scene is shown.
				m_Main.SetModelDisp(false);

				//開始ステップ.
				m_StepReq	= eStep.INIT_SCENESTART;
				break;

			//----------------------------------------------------.
			case eStep.INIT_SCENESTART:
				// Starts the asset bundle load and breaks, so polling begins on the next frame.
				if( m_SubStep == 0 )
				{
					m_DataReferenceItem.LoadAssetBundle_Start();
					m_SubStep++;
					break;
				}
				else if( m_SubStep == 1 )
				{
					// Stays on sub-step 1 until loading finishes; on completion it falls through
					// and runs the initialisation below in the same frame.
					if( m_DataReferenceItem.LoadAssetBundle_Update() == false )
					{
						//リトライダイアログ表示..
						if( AssetBundleData.RetryDialogFg == true )
						{
							Fader.MustDisable = true;
						}
						break;
					}
					m_SubStep++;
				}

				//不要アセット解放.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);

				//----------------------------------------------------------------.
				//データ再初期化.
				//----------------------------------------------------------------.
				if( m_MyResume.m_ResumeMode == false )
				{
					// A caller-supplied collector wins; otherwise a new one is created and bound
					// to the village main.
					if( s_InitParam_LayoutItemCollector == null )
					{
						m_LayoutItemCollector		= new LayoutItemCollector();
						m_LayoutItemCollector.SetMain( m_Main );
					}
					else													m_LayoutItemCollector		= s_InitParam_LayoutItemCollector;
				}
				else
				{
					// Resume reuses the objects stored in the record, so prior layout state
					// carries over.
					m_LayoutItemCollector	= m_MyResume.m_LayoutItemCollector;
				}
				if( m_MyResume.m_ResumeMode == false )
				{
					//チュートリアル作成.
					if( s_InitParam_Tutorial == null )						m_Tutorial		= new GachaTutorial( m_LayoutItemCollector );
					else													m_Tutorial		= s_InitParam_Tutorial;
				}
				else
				{
					// A record without a tutorial gets a new one, written back so later resumes
					// share it.
					m_Tutorial	= m_MyResume.m_Tutorial;
					if( m_Tutorial == null )
					{
						m_Tutorial	= new GachaTutorial( m_LayoutItemCollector );
						m_MyResume.m_Tutorial	= m_Tutorial;
					}
				}
				if( m_MyResume.m_ResumeMode == false )
				{
					//ワークデータ作成.
					if( s_InitParam_WorkData == null )						m_WorkData		= new GachaTool.GachaWorkData();
					else													m_WorkData		= s_InitParam_WorkData;
				}
				else
				{
					// On resume, work data comes only from the record, and the request fields
					// below are not rewritten.
					m_WorkData	= m_MyResume.m_WorkData;
				}

				//復帰情報設定.
				if( m_MyResume.m_ResumeMode == false )
				{
					// On a fresh start the record is filled, so a later jump and return restores
					// these same instances.
					m_MyResume.m_LayoutItemCollector	= m_LayoutItemCollector;
					m_MyResume.m_Tutorial				= m_Tutorial;
					m_MyResume.m_WorkData				= m_WorkData;

					// Request parameters reach the work data only on a fresh start; a resumed
					// scene keeps whatever values its work data already holds.
					m_WorkData.m_Need_GachaNetRequest_Data_ListIndex	= s_InitParam_GachaNetRequest_Data_ListIndex;
					m_WorkData.m_Need_GachaNetRequest_IsOnce			= s_InitParam_GachaNetRequest_IsOnce;
					m_WorkData.m_Need_GachaNetRequest_UseKind			= s_InitParam_GachaNetRequest_UseKind;
					m_WorkData.m_Need_GachaNetRequest_ItemID			= s_InitParam_GachaNetRequest_ItemID;
				}

				//----------------------------------------------------------------.
				//コールバック側初期化..
				//----------------------------------------------------------------.
				m_CallBack.Init(
					m_WorkData,
					m_LayoutItemCollector,
					m_Main.TouchMgr,
					false,
					m_Main.SoundMain
				);

				// Exit flags are cleared so that only the outcome of this visit decides the
				// destination.
				m_Go_Return		= false;
				m_Go_Result		= false;

				//----------------------------------------------------------------.
				//復帰アニメ再生.
				//----------------------------------------------------------------.
				m_ResultData_Anime = null;

				//----------------------------------------------------------------.
				//処理開始.
				//----------------------------------------------------------------.
				if( m_MyResume.m_ResumeMode == false )
				{
					// Both start modes go straight to VIEW.
					m_StepReq	= eStep.VIEW;
				}
				else
				{
					m_StepReq	= eStep.VIEW;
				}

				//----------------------------------------------------------------.
				//初期化引数を元に戻しておく.
				//----------------------------------------------------------------.
				ResetInitParam();
				break;

			//----------------------------------------------------.
			case eStep.VIEW:
				// Sub-step 0 sends the animation request exactly once, with a new result object
				// that the callback fills.
				if( m_SubStep == 0 )
				{
					m_SubStep ++;

					//----------------------------------------------------------------.
					//コールバックコマンド送信.
					//----------------------------------------------------------------.
					m_ResultData_Anime	= new CallBackResultData();
					m_CallBack.Req_GachaDisp_Anime( m_ResultData_Anime );
				}

				//----------------------------------------------------------------.
				//復帰アニメAPI呼び出し.
				//----------------------------------------------------------------.
				if( Fader.ChkFadeNow() == false )
				if( m_CallBack.IsBusy_GachaDisp_Anime( true ) == false )
				{
					//ドラマからの分岐.
					if( CollectorCommand.GetDramaState() == "GetCommand_01_01_230_B" )
					{
						//ドラマの状態も進める.
						CollectorCommand.SetDramaState( "GetCommand_01_01_230_C" );

						//結果へ.
						m_Go_Result	= true;
						// The drama check comes before the result data, so while the drama is at
						// this state the scene always goes to the result and advances the drama by
						// one state.
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Anime	= null;
					}
					else if( m_ResultData_Anime.scenechange == CallBackResultData.eSceneChange.Gacha_Result )
					{
						//結果へ.
						m_Go_Result	= true;
						// The callback reported that the result scene should follow.
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Anime	= null;
					}
					else
					{
						//戻る.
						m_Go_Return = true;
						// Any other outcome returns to the scene recorded in the resume record.
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Anime	= null;
					}
				}
				break;

			//----------------------------------------------------.
			case eStep.EXIT_SCENECHANGE:
				//チュートリアルの終了待ち.
				if( m_Tutorial != null )
				if( m_Tutorial.IsBusy() == true )
				{
					// The whole cleanup is postponed while the tutorial is busy. A null tutorial
					// does not block.
					break;
				}

				//----------------------------------------------------.
				m_Step			= eStep.NONE;
				// Both step fields are set directly, bypassing the one-frame request delay. Within
				// this class only the error-page branch below then requests another step.
				m_StepReq		= eStep.NONE;

				//----------------------------------------------------------------.
				//コールバック側開放.
				//----------------------------------------------------------------.
				m_CallBack.Release();

				//----------------------------------------------------------------.
				//インスタンス解放.
				//----------------------------------------------------------------.
				InstanceDeleter.SetFinish( ref m_LayoutItemCollector );

				//----------------------------------------------------------------.
				//静的テクスチャ開放.
				//----------------------------------------------------------------.
				StaticTexturePackage.ClearAll();

				//----------------------------------------------------------------.
				//データ参照カウンター.
				//----------------------------------------------------------------.
				DataReferenceCounter.EndReference(m_DataReferenceItem);

				//------------------------------------------------------------.
				//シーン遷移転送.
				//------------------------------------------------------------.
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
				{
					// Destination priority is: error page, then external jump request, then
					// return, then result.
					m_StepReq = eStep.ERRORPAGE;
				}
				else if( ComDisp2DJumpSceneRequest.IsRequest() == true )
				{
					// The jump carries the resume record, so coming back here enters the NONE step
					// in resume mode.
					m_Main.SetVilSceneReq(
						ComDisp2DJumpSceneRequest.GetRequestSceneNo(),
						true,
						m_MyResume
					);
				}
				else if( m_Go_Return == true )
				{
					// A plain return passes no record, so nothing of this visit is restored later.
					m_Main.SetVilSceneReq(
						m_MyResume.m_ReturnScene,
						false,
						null
					);
				}
				else if( m_Go_Result == true )
				{
					// The old-scene values are set to this scene's return target, not this scene,
					// so leaving the result scene skips past the animation.
					m_Main.VilSceneCustomOld	= m_MyResume.m_ReturnScene;
					m_Main.VilSceneOld			= m_MyResume.m_ReturnScene;
					// The work data, holding the request values, is handed to the result scene
					// through its own init parameters.
					GachaMainResult.SetInitParam(
						null,
						null,
						m_WorkData
					);

					m_Main.SetVilSceneReq(
						VillageMain.eVilScene.GACHA_RESULT,
						true,
						null
					);

				}

				// After the transition is requested, all asset bundles are marked for deletion and
				// memory is collected; here, unlike ContChangeScene, collection also runs on
				// Android.
				AssetBundleData.SetDeleteAll();
				ResourceManager.Instance.UnloadUnusedAssets();
				UnityTool.GC_Collect(this.GetType().FullName);
				break;

			//----------------------------------------------------.
			case eStep.ERRORPAGE:
				// The error page step does nothing and waits for the scene change.
				break;
		}

		//------------------------------------------------------------.
		//コールバック側のメイン処理.
		//------------------------------------------------------------.
		bool	is_player_action;
		{
			// The callback's main work runs every frame after the step switch, whatever the step,
			// always as player action.
			is_player_action = true;

			if (m_CallBack != null)
			{
				m_CallBack.ContMain(is_player_action);
			}
		}

		//------------------------------------------------------------.
		//チュートリアルメイン.
		//------------------------------------------------------------.
		if( m_Tutorial != null )
		if( m_Tutorial.ContMainAfter() == false )
		{
			// Once ContMainAfter returns false the tutorial is dropped, and EXIT_SCENECHANGE no
			// longer waits on it.
			m_Tutorial = null;
		}
	}
}
