/*
 * Runs one village sub-scene that shows union information, as a per-frame state machine advanced
 * by ContMain. Before this scene starts, the previous scene can hand over a layout collector,
 * tutorial and work data through the static SetInitParam fields. On a fresh entry these objects
 * are taken or newly built and stored in a MyResume, and a later resumed entry restores them from
 * there instead. The flow loads the listed bundles and layouts and builds a background model and
 * camera. It fetches the union id when needed, lets the callback run the info screen, then
 * releases everything and requests the next scene chosen from the result.
 */
using System.IO;
using System.Xml.Serialization;
using System;
using UnityEngine;


/// <summary>
/// The constructor only registers resources and clears state; all loading, model building and scene
/// switching happen later, one step at a time, inside ContMain.
/// </summary>
public class UnionMainInfo
{
	//============================================================
	// パブリック定義

	//	クラスの内部状態を変更する要素
	public enum eStep
	{
		/// <summary>
		/// NONE decides between a fresh entry and a resumed one, then always moves on to
		/// INIT_SCENESTART.
		/// </summary>
		NONE = 0,

		INIT_SCENESTART,	//リソース開始
		/// <summary>
		/// GET_MY_UNION is entered only when ComUser.MyUnionId is -2 at the end of INIT_SCENESTART.
		/// </summary>
		GET_MY_UNION,
		VIEW,				//表示
		EXIT_SCENECHANGE,	//終了しシーンチェンジ
		ERRORPAGE,			//エラーページ

		NUM
	} ;

	/// <summary>
	/// Holds what a resumed entry needs back. On a fresh entry INIT_SCENESTART fills these fields,
	/// so a resumed entry reuses the same collector, tutorial and work data instead of rebuilding
	/// them.
	/// </summary>
	public class MyResume : ComResume
	{
		public LayoutItemCollector	m_LayoutItemCollector;

		/// <summary>
		/// Scene to go back to on a plain return or a kick. It is set from VilSceneOld on a fresh
		/// entry, or to HOME when no resume data could be found.
		/// </summary>
		public VillageMain.eVilScene	m_ReturnScene		= VillageMain.eVilScene.NONE;

		public UnionTutorial m_Tutorial;

		public UnionTool.UnionWorkData m_WorkData;

		public MyResume( string a_name )
		{
			// The name is the previous scene id as text on a fresh entry, or "ERROR" when resume
			// data was missing.
			m_Name = a_name;
		}
	}
	//============================================================
	// 初期化パラメータ設定系

	public static UnionTutorial s_InitParam_Tutorial;
	/// <summary>
	/// Private, unlike the other two handover fields, so it can only be set through SetInitParam.
	/// </summary>
	private static UnionTool.UnionWorkData s_InitParam_WorkData;
	public static LayoutItemCollector s_InitParam_LayoutItemCollector = null;

	/// <summary>
	/// The constructor calls ResetInitParam, so values set here only take effect if this is called
	/// after construction and before INIT_SCENESTART reads them.
	/// </summary>
	public static void	SetInitParam( LayoutItemCollector a_layoutitemcollector, UnionTutorial a_tutorial, UnionTool.UnionWorkData a_workdata, bool a_from_makeunionmode )
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_WorkData = a_workdata;
		// a_workdata is dereferenced here, so passing null throws a NullReferenceException.
		s_InitParam_WorkData.m_From_MakeUnionMode = a_from_makeunionmode;
	}

	/// <summary>
	/// Clearing the handover means a later entry without a fresh SetInitParam builds new objects
	/// instead of reusing stale ones.
	/// </summary>
	public static void	ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_WorkData = null;
	}
	//============================================================
	// 公開メソッド群

	//------------------------------------------------------------
	/**
	 * ctor
	 */
	public UnionMainInfo( VillageMain a_main, VillageMain.eVilScene a_sceneid )
	{

		//コレクターコマンドリセット
		CollectorCommand.ResetDramaState();

		//全体初期化
		ResetInitParam();

		//メインセット
		m_Main				= a_main;
		// ToString is not overridden in this class, so the reference list is keyed by the type
		// name.
		m_DataReferenceItem = new DataReferenceItem( ToString () );
		
		//リスト作成
		m_DataReferenceItem.Add( "union_pack", DataReferenceItem.Type.AssetBundle_Texture, true );													//アトラスPack
		// Every texture pack is registered together with its _uvlist entry. PreLoad and
		// INIT_SCENESTART then work from this one list.
		m_DataReferenceItem.Add( "union_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );												//アトラスPack
		m_DataReferenceItem.Add( "common_emb_ico_pack", DataReferenceItem.Type.AssetBundle_Texture, true );												//アトラスPack
		m_DataReferenceItem.Add( "common_emb_ico_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );										//アトラスPack
		m_DataReferenceItem.Add( "common_unit_pack", DataReferenceItem.Type.AssetBundle_Texture, true );													//アトラスPack
		m_DataReferenceItem.Add( "common_unit_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );											//アトラスPack
		m_DataReferenceItem.Add( "sel_unit_slot_pack", DataReferenceItem.Type.AssetBundle_Texture, true );														//スロットベース
		m_DataReferenceItem.Add( "sel_unit_slot_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );											//スロットベース

		m_DataReferenceItem.Add("ico_aigis_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);						//共通シーンアイコン
		m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);				//共通シーンアイコン
		m_DataReferenceItem.Add("ico_aigis_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);						//共通シーンアイコン
		m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);				//共通シーンアイコン
		m_DataReferenceItem.Add("ico_chr_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);							//共通シーンアイコン
		m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);				//共通シーンアイコン
		m_DataReferenceItem.Add("ico_chr_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);							//共通シーンアイコン
		m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);				//共通シーンアイコン

		m_DataReferenceItem.Add( "common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true );													//アトラスPack
		m_DataReferenceItem.Add( "common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true );											//アトラスPack

		// Layout templates are registered as Resource_ViewTemplateItem entries rather than asset
		// bundles.
		m_DataReferenceItem.Add( "union2_pop_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "union2_pop_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		
		m_DataReferenceItem.Add( "common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "common_hd_bt_close_s_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		
		m_DataReferenceItem.Add( "union2_user_dtl_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		m_DataReferenceItem.Add( "union2_member_in_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "union2_member_out_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "sel_list_slot_unit_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );

		//-------------------------------------------------------------------------------------------
		m_DataReferenceItem.Add( "union2_pop_sub_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		m_DataReferenceItem.Add( "union2_mk_base_b_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true );
		//-------------------------------------------------------------------------------------------

		//シーンID
		m_SceneId = a_sceneid;

		//コールバック
		m_CallBack                  = new UnionCallBack( UnionCallBack.eMode.Scene );

		//セルの名前
		m_LayoutItemCollector      = null;
		
		//チュートラ
		m_Tutorial                  = null;

		//シーン引継ぎデータリセット
		m_MyResume                  = null;

		//ロジック系リセット
		m_Step                      = eStep.NONE;
		// Both step fields start at NONE, so the first ContMain call runs the NONE case without a
		// step switch.
		m_StepReq                   = eStep.NONE;
		m_SubStep                   = ( int )0;

		// All exit flags start false; exactly one is set in VIEW before EXIT_SCENECHANGE reads
		// them.
		m_Go_Return					= false;
		m_Go_Kicked					= false;
		m_Go_BbsThreadList			= false;
		m_Go_ApplyWaitList			= false;
		m_Go_Search					= false;

		m_ResultData_UnionInfo		= null;

		//ユニオン用データ
		m_WorkData					= null;

		//モデル系リセット
		m_InstanceRoot_GameObject   = null;

	}

	//------------------------------------------------------------
	/**
	 * dtor
	 */
	~UnionMainInfo()
	{

	}

	//------------------------------------------------------------
	/**
	 * シーン遷移後の必須コール
	 */
	public void ContChangeScene()
	{

		//遷移時リソースの解放
		ResourceManager.Instance.UnloadUnusedAssets();

		// On Android only the unused-asset unload runs; the explicit GC collect is skipped.
		if( !AppEnv.ChkAndroid() ){ 
			UnityTool.GC_Collect( GetType().FullName, false );
		}

	}

	//------------------------------------------------------------
	/**
	 * ロードリクエスト
	 */
	public void	PreLoad()
	{
		//データカウント開始
		DataReferenceCounter.StartReference( m_DataReferenceItem );
		// ContMain's NONE step calls StartReference again on the same list.
		DataReferenceItem.PreLoad_Set( m_DataReferenceItem );
	}

	//------------------------------------------------------------
	/**
	 * GUIメインコール
	 */
	public void	ContGuiMain()
	{
		// m_CallBack is checked for null before the call.
		if( m_CallBack != null ){
			m_CallBack.ContGuiMain();
		}
	}

	//------------------------------------------------------------
	/**
	 * メインコール
	 */
	public void	ContMain()
	{
		//ステップ遷移
		if( m_Step != m_StepReq )
		{
			// A step change requested during one call is applied at the start of the next, and
			// SubStep is reset to 0 so the new step always begins at its first sub-step.
			m_Step		= m_StepReq;
			m_SubStep	= ( int )0;
		}
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if( m_Step != eStep.ERRORPAGE ){
			// The error-page jump wait request is skipped only while this scene already sits in
			// ERRORPAGE.
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}


		//ダイアログ表示中に隠れてしまう？？
		//ダイアログ表示が出ているときは強制遷移ではない
		if( URLRequestManager.RetryDialogFg ){
			// While the retry dialog is shown, Fader.MustDisable is set.
			Fader.MustDisable = true;
		}

		//（コンテンツがこのスロット上に乗って、ダイアログ表示中とか考えなければいけない）
		//--------------------------------------------------------------------------------------
		switch( m_Step )
		{
		//=======================================================================================
		case eStep.NONE:
		{
			//Objでの復帰状態からステート復帰
			if( ComResumeVillageCurrent.s_NewScene_Mode )
			{
				// Fresh entry: the resume is named after the previous scene and will return to it.
				m_MyResume							= new MyResume( m_Main.VilSceneOld.ToString() );
				m_MyResume.m_ResumeMode				= false;
				m_MyResume.m_ReturnScene			= m_Main.VilSceneOld;
			}
			else
			{
				// Resumed entry: the last stored resume is taken and removed from the stack, so it
				// cannot be picked up twice.
				m_MyResume							= ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				if( m_MyResume != null )
				{
					m_MyResume.m_ResumeMode			= true;
				}
				else
				{
					//ダメ復帰処理
					m_MyResume						= new MyResume( "ERROR" );
					m_MyResume.m_ResumeMode			= false;
					m_MyResume.m_ReturnScene		= VillageMain.eVilScene.HOME;
					// With no resume found, the scene falls back to returning HOME and asks the
					// village map to load.
					m_Main.VilMapLoadReq			= true;
				}
			}
		
			//--------------------------------------
			//データカウント開始
			DataReferenceCounter.StartReference( m_DataReferenceItem );
	
			//モデル非表示
			m_Main.SetModelDisp( false );

			//画面のリソース開始へ
			m_StepReq = eStep.INIT_SCENESTART;
			
		}
		break;
		//=======================================================================================
		case eStep.INIT_SCENESTART:
		{
			// Example: sub-step 0 starts loading and becomes 1. Each later frame polls
			// LoadAssetBundle_Update. On the frame it returns true, SubStep becomes 2 and the
			// setup below runs in that same frame. Because m_StepReq then changes, this setup runs
			// only once.
			switch( m_SubStep )
			{
			//--------------------------------------
			case 0:
			{
				//リソース開始
				m_DataReferenceItem.LoadAssetBundle_Start();
		
				m_SubStep ++;
			}
			break;
			//--------------------------------------
			default:
			{
				if( m_SubStep == 1 )
				{
					if( !m_DataReferenceItem.LoadAssetBundle_Update() ){
						if( AssetBundleData.RetryDialogFg ){
							Fader.MustDisable = true;
						}
						// This break leaves only the inner sub-step switch, so the rest of
						// ContMain still runs this frame.
						break;
					}
					m_SubStep ++;
				}

				//前のデータを削除
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, true );//共通アトラスも消す


				//モデルロード
				UnityEngine.GameObject src = ( GameObject )UnityTool.Resources_Load( "3D/VillageObject/vo_ew_bg/vo_union_bg" );
				Model ctrl = Model.Create( src, "vo_cw_bg" );
				m_InstanceRoot_GameObject = ctrl.gameObject;

				ctrl.Enable				= true;
				ctrl.Layer				= 13;
				ctrl.Position			= Vector3.zero;



				m_Main.MapModel.CamAnimeCont.InitStart( new string[]{ "cw_cam" } , "3D/Animation/anim/cw/", "");//綜合カメラ
				
				m_Main.MapModel.CamAnimeCont.SetCameraAnim( 0, null, 0.0f, false );	//これがないとカメラアニメーションができない
				m_Main.MapModel.CamAnimeCont.SetParentRoot( Vector3.zero, Vector3.zero );


				//-------------------------
				//リソースと
				if( !m_MyResume.m_ResumeMode )
				{
					// On a fresh entry a collector handed over by SetInitParam is reused;
					// otherwise a new one is created and bound to m_Main.
					if( s_InitParam_LayoutItemCollector == null ){
						m_LayoutItemCollector = new LayoutItemCollector();
						m_LayoutItemCollector.SetMain	( m_Main );
					}
					else{
						m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
					}
					m_MyResume.m_LayoutItemCollector	= m_LayoutItemCollector;
				}
				else
				{
					//前状態から取得
					m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
				}

				//-------------------------
				//チュートリアル
				if( !m_MyResume.m_ResumeMode )
				{
					if( s_InitParam_Tutorial == null ){
						m_Tutorial = new UnionTutorial( m_LayoutItemCollector );
					}
					else{
						m_Tutorial = s_InitParam_Tutorial;
					}
					m_MyResume.m_Tutorial				= m_Tutorial;

				}
				else
				{
					//前状態から取得
					m_Tutorial = m_MyResume.m_Tutorial;

					// A resume can carry no tutorial; one is then created and written back so the
					// next resume finds it.
					if( m_Tutorial == null )
					{
						m_Tutorial = new UnionTutorial( m_LayoutItemCollector );
						m_MyResume.m_Tutorial			= m_Tutorial;

					}
				}


				//-------------------------
				//ユニオン用データ
				if( !m_MyResume.m_ResumeMode )
				{
					if( s_InitParam_WorkData == null ){
						m_WorkData				= new UnionTool.UnionWorkData();
						// Fresh work data starts from the user's current union id.
						m_WorkData.m_UnionId	= ComUser.MyUnionId;
					}
					else{
						m_WorkData				= s_InitParam_WorkData;
					}
					m_MyResume.m_WorkData				= m_WorkData;

				}
				else
				{
					//前状態から取得
					m_WorkData = m_MyResume.m_WorkData;
				}
				// The callback is initialised only after the work data, collector and tutorial
				// have all been chosen, since it receives them here.
				m_CallBack.Init( m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain );

				//-------------------------
				//終了リクエスト
				m_Go_Return								= false;
				m_Go_Kicked								= false;
				m_Go_BbsThreadList						= false;
				m_Go_ApplyWaitList						= false;
				m_Go_Search								= false;

				m_ResultData_UnionInfo					= null;

				//--------------------------------------
				//次のフローへ
				if( ComUser.MyUnionId == -2 )
				{
					//ユニオン情報を取って来るフローに
					m_StepReq      = eStep.GET_MY_UNION;
				}
				else
				{
					// Any MyUnionId other than -2 goes straight to VIEW. ResetInitParam below
					// clears the handover once it has been consumed.
					m_StepReq      = eStep.VIEW;
				}

				//=============================================
				ResetInitParam();//情報引き渡しを初期化
			}
			break;
			}
		}
		break;
		case eStep.GET_MY_UNION:
		{
			switch( m_SubStep ){
			case 0:
				// The union-id request is sent once; sub-step 1 then waits until the network call
				// is no longer busy.
				m_CallBack.Req_UnionNet_GetMyUnionId( new CallBackResultData() );
				m_SubStep ++;
				break;
			case 1:
				if( m_CallBack.IsBusy_Net() ){
					break;
				}
				// A pending error-page request sends the scene to ERRORPAGE instead of VIEW.
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					m_StepReq      = eStep.ERRORPAGE;
				}
				else
				{
					m_StepReq      = eStep.VIEW;
				}
				break;
			}
		}
		break;
		//=======================================================================================
		case eStep.VIEW:
		{
			switch( m_SubStep ){
			//--------------------------------------------------
			case 0:
				// SubStep advances only when Req_UnionDisp_Info returns true, so the request is
				// retried every frame with a new result object until it is accepted.
				m_ResultData_UnionInfo = new CallBackResultData();
				if( m_CallBack.Req_UnionDisp_Info( m_ResultData_UnionInfo ) ){
					m_SubStep ++;
				}
				break;
			//--------------------------------------------------
			case 1:
				// The result is read only after the fade has ended and the info display is no
				// longer busy.
				if( Fader.ChkFadeNow() ){
					break;
				}
				if( m_CallBack.IsBusy_UnionDisp_Info( true ) ){
					break;
				}
				//===============================
				if( m_ResultData_UnionInfo.scenechange == CallBackResultData.eSceneChange.Bbs_ThreadList ){
					m_Go_BbsThreadList      = true;
					m_StepReq      			= eStep.EXIT_SCENECHANGE;
					m_ResultData_UnionInfo	= null;
				}
				else if( m_ResultData_UnionInfo.scenechange == CallBackResultData.eSceneChange.Union_ApplyWaitList ){
					m_Go_ApplyWaitList      = true;
					m_StepReq      			= eStep.EXIT_SCENECHANGE;
					m_ResultData_UnionInfo	= null;
				}
				else if( m_ResultData_UnionInfo.scenechange == CallBackResultData.eSceneChange.Union_SearchUnion ){
					m_Go_Search      		= true;
					m_StepReq      			= eStep.EXIT_SCENECHANGE;
					m_ResultData_UnionInfo	= null;
				}
				else if( UnionTool.s_IsKicked ){
						// The shared kick flag is cleared so the kick is handled only once.
						UnionTool.s_IsKicked	= false;
						m_WorkData.m_IsFixKickedDialog	= false;
						m_Go_Kicked             = true;
						m_StepReq      			= eStep.EXIT_SCENECHANGE;
						m_ResultData_UnionInfo	= null;
				}
				else{
						m_Go_Return             = true;
						m_StepReq      			= eStep.EXIT_SCENECHANGE;
						m_ResultData_UnionInfo	= null;
				}
				break;
			}
		}
		break;
		//=======================================================================================
		case eStep.EXIT_SCENECHANGE:
		{
			// Exit is held back until the tutorial reports it is no longer busy.
			if( m_Tutorial != null )
			{
				//チュートリアルの終了を待ってから抜ける
				if( m_Tutorial.IsBusy() ){
					break;
				}
			}

			//リソースを元に戻しておく(テクスチャだけ)
			m_Step					= eStep.NONE;
			// Both step fields are reset before the destination is chosen, so the error-page
			// branch below can still set m_StepReq to ERRORPAGE.
			m_StepReq				= eStep.NONE;

			//リソース解放
			m_CallBack.Release	();

			//セル削除
			InstanceDeleter.SetFinish	( ref m_LayoutItemCollector );

			//スタティックテクスチャ削除
			StaticTexturePackage.ClearAll();

			//データカウント終了
			DataReferenceCounter.EndReference( m_DataReferenceItem );


			//リクエストで画面の自動遷移
			{
				// Destination priority: an error page first, then any pending jump request, then
				// the exit flags in the order Bbs thread list, apply-wait list, search, return and
				// kicked.
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					m_StepReq      = eStep.ERRORPAGE;
				}
				else
				if( ComDisp2DJumpSceneRequest.IsRequest() )
				{
					m_Main.VilSceneCustomOld        = m_SceneId;
					// This scene's own id is recorded as the previous scene before the requested
					// jump.
					m_Main.VilSceneOld              = m_SceneId;//自身の情報をバックアップ
					//スタック情報にユニオンは不要
					m_Main.SetVilSceneReq           ( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume, false );
				}
				else
				if( m_Go_BbsThreadList ){
					//スレッド一覧へ
					BbsMainThreadList.SetInitParam( null, null, null, m_WorkData.m_UnionId, m_WorkData );
					// The thread list gets nulls for the first three parameters and is given the
					// union id from the work data.
					m_Main.SetVilSceneReq           ( VillageMain.eVilScene.BBS_THREADLIST, true, m_MyResume, false );
				}
				else
				if( m_Go_ApplyWaitList ){
					//ユニオン・加入申請待ちリスト画面へ
					UnionMainApplyWaitList.SetInitParam( m_LayoutItemCollector, m_Tutorial, m_WorkData );
					m_Main.SetVilSceneReq           ( VillageMain.eVilScene.UNION_APPLYWAITLIST, true, m_MyResume, false );
				}
				else
				if( m_Go_Search ){
					//ユニオン検索
					UnionMainSearchUnion.SetInitParam( m_LayoutItemCollector, m_Tutorial, m_WorkData );
					m_Main.SetVilSceneReq           ( VillageMain.eVilScene.UNION_SEARCHUNION, true, m_MyResume, false );
				}
				else
				if( m_Go_Return )
				{
					//昔の画面に戻る(多分ユニオンビレッジだと思うけど)
					m_Main.SetVilSceneReq           ( m_MyResume.m_ReturnScene, false, null, false );
				}
				else
				if( m_Go_Kicked )
				{
					//昔の画面に戻る(多分ユニオンビレッジだと思うけど)
					m_Main.SetVilSceneReq           ( m_MyResume.m_ReturnScene, false, null, false );
				}
			}
		
			// Asset bundles, unused assets and garbage are cleared after the next scene has been
			// requested.
			AssetBundleData.SetDeleteAll( false );
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect( GetType().FullName, false );
			
			if( m_InstanceRoot_GameObject != null )
			{
				// The background model built in INIT_SCENESTART is destroyed.
				UnityEngine.Object.Destroy( m_InstanceRoot_GameObject );
			}
			
			m_InstanceRoot_GameObject = null;
			
			// The camera is reset to CONSTRUCT mode.
			m_Main.MapModel.InitCameraAnime( VillageDefine.eMapMode.CONSTRUCT );
		}
		break;
		//=======================================================================================
		case eStep.ERRORPAGE:
		{
		}
		// ERRORPAGE does nothing itself; the scene stays here while the callback and tutorial
		// calls below keep running every frame.
		break;
		}

		//Web系
		bool is_exec = true;
		
		//通信中はタッチ禁止
		if( m_CallBack != null ){
            // The callback runs every frame whatever the step, always with is_exec set to true.
            m_CallBack.ContMain( is_exec );
		}
		
		//チュートリアル呼び出し
		if( m_Tutorial != null ){
			if( !m_Tutorial.ContMainAfter() ){
				// When ContMainAfter returns false, the tutorial is dropped and no longer updated;
				// the copy stored in the resume is left as it is.
				m_Tutorial = null;
			}
		}

	}
	//============================================================
	// 非公開メンバ変数

	//やることの状態
	VillageMain								m_Main;
	/// <summary>
	/// NUM until the constructor stores the real scene id.
	/// </summary>
	VillageMain.eVilScene					m_SceneId	= VillageMain.eVilScene.NUM;
	DataReferenceItem						m_DataReferenceItem;
	
	//コールバック
	UnionCallBack							m_CallBack;

	//チュートリアル
	UnionTutorial							m_Tutorial;

	//コレクターコマンド
	LayoutItemCollector						m_LayoutItemCollector;

	/// <summary>
	/// Null until the NONE step creates or restores it; later steps dereference it without a null
	/// check.
	/// </summary>
	MyResume								m_MyResume;

	eStep									m_Step		= eStep.NONE;
	eStep									m_StepReq	= eStep.NONE;
	int										m_SubStep	= ( int )0;
	
	/// <summary>
	/// Exit flags set in VIEW and read in EXIT_SCENECHANGE to pick the next scene.
	/// </summary>
	bool									m_Go_Return;
	bool									m_Go_Kicked;
	bool									m_Go_BbsThreadList;
	bool									m_Go_ApplyWaitList;
	bool									m_Go_Search;
	
	CallBackResultData						m_ResultData_UnionInfo;

	UnionTool.UnionWorkData					m_WorkData;

	GameObject								m_InstanceRoot_GameObject;


}
