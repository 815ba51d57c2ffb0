//! メイルメイン(ユーザセレクト）
public class MailMainUserSelect
{
	//! 再開パック
	public class MyResume : ComResume
	{
		/// <summary>
		/// Builds a resume pack named by the caller and stores the name in the inherited m_Name;
		/// the NONE step passes the previous village scene's name, or "ERROR" when it falls back.
		/// </summary>
		public MyResume(string a_name)
		{
			m_Name			= a_name;
		}

		/// <summary>
		/// The layout collector, tutorial and work data are held here so that a resumed visit
		/// reuses these objects instead of creating new ones in INIT_SCENESTART.
		/// </summary>
		public LayoutItemCollector	m_LayoutItemCollector;
		public MailTutorial			m_Tutorial;
		public MailTool.MailWorkData		m_WorkData;
		/// <summary>
		/// Scene to return to when the user leaves normally; it stays NONE until the NONE step
		/// fills it in.
		/// </summary>
		public VillageMain.eVilScene	m_ReturnScene	= VillageMain.eVilScene.NONE;
	}

	//! 初期設定パック
	static MailTutorial			s_InitParam_Tutorial;
	/// <summary>
	/// These static parameters let the caller hand prebuilt objects to the next scene start; they
	/// are read only when not resuming and are cleared once INIT_SCENESTART finishes.
	/// </summary>
	static MailTool.MailWorkData		s_InitParam_WorkData;

	//! メンバー変数宣言
	private VillageMain					m_Main;
	private DataReferenceItem			m_DataReferenceItem;
	/// <summary>
	/// Holds NUM until the constructor stores the scene id passed in.
	/// </summary>
	private VillageMain.eVilScene		m_SceneId				= VillageMain.eVilScene.NUM;
	private MailCallBack					m_CallBack;
	private MailTutorial					m_Tutorial;
	private LayoutItemCollector			m_LayoutItemCollector;
	private MyResume					m_MyResume;
	/// <summary>
	/// m_Step is the phase running now and m_StepReq the one asked for; ContMain copies the request
	/// over at the start of its next call, so a phase change takes effect one frame later and
	/// resets m_SubStep to 0.
	/// </summary>
	private	eStep						m_Step;
	private	eStep						m_StepReq;
	private int							m_SubStep;
	/// <summary>
	/// Set only when the selection view ends by itself, so EXIT_SCENECHANGE returns to
	/// m_ReturnScene when no jump or error page was requested.
	/// </summary>
	private bool						m_Go_Return				= false;
	private CallBackResultData			m_ResultData_UserSelect;
	private MailTool.MailWorkData				m_WorkData;


	//! 現在フェーズ
	public enum eStep
	{
		NONE = 0,
		INIT_SCENESTART,
		LOAD,
		VIEW,
		EXIT_SCENECHANGE,
		ERRORPAGE,
		NUM,
	}

	//! コンストラクタ
	public MailMainUserSelect(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		//! 状態リセット
		CollectorCommand.ResetDramaState();
		// Clears any leftover static init params; because this runs in the constructor,
		// SetInitParam must be called after construction and before INIT_SCENESTART completes for
		// its values to be used.
		ResetInitParam();

		// 初期化
		m_Main = a_main;
		// Lists every texture pack, UV list and view template the screen needs; PreLoad and the
		// NONE step register this list with the reference counter, and EXIT_SCENECHANGE ends that
		// reference.
		m_DataReferenceItem			= new DataReferenceItem( this.ToString() );
		m_DataReferenceItem.Add( "mail_1_pack",					DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "mail_1_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "mail_2_pack",					DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "mail_2_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "sel_list_pack",				DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "sel_list_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "common_unit_pack",			DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "common_unit_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "common_hd_pack",				DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "common_hd_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "sel_unit_slot_pack",			DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "sel_unit_slot_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		
		m_DataReferenceItem.Add( "ico_aigis_a01_pack",			DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "ico_aigis_a01_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "ico_aigis_a02_pack",			DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "ico_aigis_a02_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,		true );

		m_DataReferenceItem.Add( "ico_chr_a01_pack",			DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "ico_chr_a01_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		m_DataReferenceItem.Add( "ico_chr_a02_pack",			DataReferenceItem.Type.AssetBundle_Texture,			true );
		m_DataReferenceItem.Add( "ico_chr_a02_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,		true );
		
		m_DataReferenceItem.Add( "mail_win_open_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_win_close_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_cover_open_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_cover_close_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_list_sub_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_list_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_list_top_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_win_close_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_win_base_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_win_top_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "mail_sub_oneline_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		
		m_DataReferenceItem.Add( "sel_list_sub_friend_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "sel_list_slot_unit_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		
		m_DataReferenceItem.Add( "common_hd_bt_close_s_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		m_DataReferenceItem.Add( "common_hd_bt_back_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem,	true );
		
		m_SceneId				= a_sceneid;
		// The callback exists from construction so ContGuiMain and ContMain can forward to it
		// every frame, but it only receives its data and layouts through Init in INIT_SCENESTART.
		m_CallBack				= new MailCallBack( MailCallBack.eMode.Scene );

		m_LayoutItemCollector	= null;
		m_Tutorial				= null;
		m_MyResume				= null;
		m_Step					= eStep.NONE;
		m_StepReq				= eStep.NONE;
		m_SubStep				= 0;

		m_Go_Return				= false;
		m_ResultData_UserSelect	= null;
		m_WorkData				= null;
	}

	//! 初期設定用パック
	private static LayoutItemCollector s_InitParam_LayoutItemCollector				= null;
	/// <summary>
	/// Stores objects for the next scene start to adopt instead of building its own; any argument
	/// left null makes that object be created fresh.
	/// </summary>
	public static void SetInitParam( LayoutItemCollector  a_layoutitemcollector, MailTutorial a_tutorial, MailTool.MailWorkData a_workdata)
	{
		s_InitParam_LayoutItemCollector		= a_layoutitemcollector;
		s_InitParam_Tutorial				= a_tutorial;
		s_InitParam_WorkData				= a_workdata;
	}
		
	//! 初期設定リセット
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector		= null;
		s_InitParam_Tutorial				= null;
		s_InitParam_WorkData				= null;
	}

	//! デストラクタ
	~MailMainUserSelect()
	{
	}
	
	//! シーン切り替え終了後の処理 プリロード扱い
	public void ContChangeScene()
	{
		// アンロードされてないアセットも消す
		ResourceManager.Instance.UnloadUnusedAssets();
		
		// Explicit garbage collection is skipped on Android; on other platforms it follows the
		// unload of unused assets.
		if( AppEnv.ChkAndroid() == false )
		{	UnityTool.GC_Collect( this.GetType().FullName );	}
	}

	//! リソース読み込みリクエスト
	public void PreLoad()
	{
		// Starts the reference count for the asset list and queues it for preloading before the
		// scene begins.
		DataReferenceCounter.StartReference( m_DataReferenceItem );
		DataReferenceItem.PreLoad_Set( m_DataReferenceItem );
	}

	// 描画
	public void ContGuiMain()
	{
		if( m_CallBack != null )
		{
			m_CallBack.ContGuiMain();
		}
	}

	//! 処理メイン
	public void ContMain()
	{
		//! リクエスト更新
		if( m_Step != m_StepReq )
		{
			// Applying the request here means a phase set during one call only runs from the next
			// call, always starting at sub-step 0.
			m_Step		= m_StepReq;
			m_SubStep	= 0;
		}
		
		//! データ要求処理
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// While the error page is already showing, no further error-page jump wait is requested.
		if( m_Step != eStep.ERRORPAGE )
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		//! リトライフェード要求
		if( URLRequestManager.RetryDialogFg == true ){	Fader.MustDisable = true;	}

		switch( m_Step )
		{	
		// Chooses between a new visit and a resumed one: a new scene builds a fresh pack that
		// returns to the previous scene, otherwise the last saved pack is popped from the resume
		// store.
		case eStep.NONE:	
			//! 今フレーム
			if( ComResumeVillageCurrent.s_NewScene_Mode == true )
			{
				//! 新規シーン設定
				m_MyResume						= new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode			= false;
				m_MyResume.m_ReturnScene		= m_Main.VilSceneOld;
			}
			else
			{
				//! 再利用シーンを設定
				m_MyResume						= ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				// Removed right away so the same pack is not picked up again on a later resume.
				ComResumeVillageCurrent.RemoveMyResumeFromLast(); // 再開用のものなので削除
				if( m_MyResume != null )
				{
					m_MyResume.m_ResumeMode			= true;
				}
				else
				{
					// If the last pack is missing or is not a MyResume, the screen falls back to a
					// new pack that returns HOME and asks for the village map to reload.
					m_MyResume						= new MyResume("ERROR");
					m_MyResume.m_ResumeMode			= false;
					m_MyResume.m_ReturnScene		= VillageMain.eVilScene.HOME;
					m_Main.VilMapLoadReq			= true; // 初回ロードでないとき
				}
			}

			// 参照カウンタ
			DataReferenceCounter.StartReference( m_DataReferenceItem );
			
			//! ３Ｄモデル非表示
			m_Main.SetModelDisp(false);
			
			//! 新規展開リクエスト
			m_StepReq						= eStep.INIT_SCENESTART;	break;
		
		case eStep.INIT_SCENESTART:
			// Sub-step 0 starts the asset bundle load and leaves for the frame; sub-step 1 polls
			// the load each frame until it is done.
			if( m_SubStep == 0 )
			{
				//! 読み込み開始
				m_DataReferenceItem.LoadAssetBundle_Start();
				
				m_SubStep++;
				break;
			}
			else
			if( m_SubStep == 1 )
			{
				//! 読み込み処理
				if( m_DataReferenceItem.LoadAssetBundle_Update() == false )
				{
					// While still waiting, a pending asset bundle retry dialog forces fading off,
					// in the same way ContMain does for URL retries.
					if( AssetBundleData.RetryDialogFg == true ){    Fader.MustDisable = true;   }
					break;
				}
				
				// Once the load completes, control falls through to the setup below in the same
				// frame instead of waiting for the next call.
				m_SubStep++;
			}
			
				//! 参照を解除
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, true );
				
				//! UIレイアウトを生成
				if( m_MyResume.m_ResumeMode == false )
				{
					// Each of the three shared objects is taken from the resume pack when
					// resuming, otherwise from the static init param, otherwise created new, and
					// is then saved into the pack for a later resume.
					if( s_InitParam_LayoutItemCollector == null )
					{
						m_LayoutItemCollector	= new LayoutItemCollector();
						m_LayoutItemCollector.SetMain(m_Main);
					}
					else
					{
						m_LayoutItemCollector	= s_InitParam_LayoutItemCollector;
					}
					m_MyResume.m_LayoutItemCollector			= m_LayoutItemCollector;
				}
				else
				{
					m_LayoutItemCollector	= m_MyResume.m_LayoutItemCollector;
				}

				// チュートリアルの状態
				if( m_MyResume.m_ResumeMode == false )
				{
					if( s_InitParam_Tutorial == null )
					{
						m_Tutorial				= new MailTutorial( m_LayoutItemCollector );
					}
					else
					{
						m_Tutorial				= s_InitParam_Tutorial;
					}
					m_MyResume.m_Tutorial					= m_Tutorial;
				}
				else
				{
					m_Tutorial				= m_MyResume.m_Tutorial;
					// A resumed pack may hold no tutorial; in that case a new one is created and
					// saved back into the pack.
					if( m_Tutorial == null )
					{
						//! 作り出す
						m_Tutorial				= new MailTutorial( m_LayoutItemCollector );
						m_MyResume.m_Tutorial	= m_Tutorial;
					}
				}
				
				//! コールバック構造体を生成
				if( m_MyResume.m_ResumeMode == false )
				{
					if( s_InitParam_WorkData == null )
					{
						m_WorkData				= new MailTool.MailWorkData();
					}
					else
					{
						m_WorkData				= s_InitParam_WorkData;
					}
					m_MyResume.m_WorkData					= m_WorkData;
				}
				else
				{
					m_WorkData				= m_MyResume.m_WorkData;
				}
				// Init runs only after the work data and layout collector it takes are both
				// settled.
				m_CallBack.Init( m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain );

				// 復帰要素
				m_Go_Return				= false;
				m_ResultData_UserSelect	= null;

				//! 新規展開
				if( m_MyResume.m_ResumeMode == false )
				{
					// 新規展開
						m_StepReq		= eStep.LOAD;
				}
				else
				{
					// 復帰展開
					m_StepReq		= eStep.LOAD;
				}

				// Clearing here keeps a later instance from adopting objects meant for this one.
				ResetInitParam();
				break;
				
		case eStep.LOAD:
			// LOAD does no work of its own and moves on to VIEW on the next frame.
			m_StepReq						= eStep.VIEW;
			break;

		case eStep.VIEW:
			// The user-select request is sent once, on the first VIEW frame, and that same call
			// then begins polling for its end.
			if( m_SubStep == 0 )
			{
				m_SubStep++;
				m_ResultData_UserSelect		= new CallBackResultData();
				m_CallBack.Req_MailDisp_UserSelect( m_ResultData_UserSelect );
			}
			
			// The view ends only when no fade is running and the callback reports the user-select
			// display as no longer busy; the result object is then dropped.
			if( Fader.ChkFadeNow() == false && m_CallBack.IsBusy_MailDisp_UserSelect(true) == false )
			{
				m_Go_Return = true;
				m_StepReq = eStep.EXIT_SCENECHANGE;
				m_ResultData_UserSelect = null;
			}
			break;
			
			
		case eStep.EXIT_SCENECHANGE:
			//! まだ終了しない条件の判定
			if( m_Tutorial != null && m_Tutorial.IsBusy() == true )
			{
				break;
			}

			// 画面終了
			m_Step				= eStep.NONE;
			// Both step fields return to NONE so no stale request is applied on the next call,
			// unless the error-page branch below sets one.
			m_StepReq			= eStep.NONE;

			m_CallBack.Release();
			// The callback is released before the layout collector it was given.
			InstanceDeleter.SetFinish( ref m_LayoutItemCollector ); // １つのレイアウトだけ呼び出す方式なので、ここで個別破棄
			

			// シーン設定
			StaticTexturePackage.ClearAll();
			// Ends the reference started in PreLoad and the NONE step, after the static texture
			// packages are cleared.
			DataReferenceCounter.EndReference( m_DataReferenceItem );

			// Exit target priority: an error page request wins; next a jump request, which passes
			// m_MyResume so this screen can be resumed; last a plain return to m_ReturnScene with
			// no resume pack.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
			{
				m_StepReq = eStep.ERRORPAGE;
			}
			else
			if( ComDisp2DJumpSceneRequest.IsRequest() == true )
			{
				m_Main.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume );
			}
			else
			if( m_Go_Return == true )
			{
				m_Main.SetVilSceneReq( m_MyResume.m_ReturnScene, false );
			}

			// The unread count from the work data is cast to int and published as the user's new
			// mail count.
			ComUser.NewMailData			= (int)m_WorkData.m_UnreadRecvMailCount;

			// アセットバンドルの終了
			AssetBundleData.SetDeleteAll( false );
			
			// アンロードされてないアセットも消す
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect( this.GetType().FullName );
			
			break;
		// The error page step does no work here, so the screen stays idle once the error page has
		// been requested.
		case eStep.ERRORPAGE:
			break;
			
			
		default:
			break;
		}
			
		//! コールバック管理
		bool	t_immediate_set = true;
		
		// The callback and the tutorial run every frame after the phase logic, whatever the phase.
		if( m_CallBack != null )
		{
			m_CallBack.ContMain( t_immediate_set );
		}
		
		//! チュートリアル管理
		if( m_Tutorial != null )
		{
			// A tutorial that reports false is dropped, so it no longer holds up EXIT_SCENECHANGE.
			if( m_Tutorial.ContMainAfter() == false )
			{
				m_Tutorial = null;
			}
		}
	}
}
