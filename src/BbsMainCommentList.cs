/***********************************************************************************
bbs_comment_list シーンのコントロールを行う
***********************************************************************************/

//======================================================================
//======================================================================
//掲示板メニュー

public class BbsMainCommentList
{
	//======================================================================
	//======================================================================
	//内部使用クラス
	//======================================================================
	//======================================================================
	//復帰データ
	public class MyResume : ComResume
	{
		//=====================================
		//記録

		public MyResume(string a_name)
		{
			// Name recorded with the resume entry; ContMain passes the previous scene's name, or
			// "ERROR" for the fallback entry.
			m_Name = a_name;
		}

		//=====================================

		public LayoutItemCollector	m_LayoutItemCollector = null;
		/// <summary>
		/// This and the next two fields are stored on first entry and read back on resume, so a
		/// returning scene reuses the same collector, tutorial and work data.
		/// </summary>
		public BbsTutorial			m_Tutorial = null;
		public BbsTool.BbsWorkData	m_WorkData = null;
		/// <summary>
		/// Scene that both the return and the kicked exits go back to.
		/// </summary>
		public VillageMain.eVilScene	m_ReturnScene = VillageMain.eVilScene.NONE;
	}

	//======================================================================
	//======================================================================
	//定義
	//======================================================================
	//======================================================================

	//ステップ
	public enum eStep
	{
		NONE = 0,			//無し
		INIT_SCENESTART,
		VIEW,
		EXIT_SCENECHANGE,
		/// <summary>
		/// Nothing runs in this step; the scene just waits for the error page jump.
		/// </summary>
		ERRORPAGE,			//エラーページ移動中
		NUM
	};
	
	//======================================================================
	//======================================================================
	//パラメータ
	//======================================================================
	//======================================================================

	private static LayoutItemCollector	s_InitParam_LayoutItemCollector		= null;
	/// <summary>
	/// The static init params are set by SetInitParam, read once in INIT_SCENESTART, then cleared.
	/// </summary>
	private static BbsTutorial			s_InitParam_Tutorial				= null;
	private static BbsTool.BbsWorkData	s_InitParam_WorkData				= null;

	//======================================================================
	//======================================================================
	//メンバ
	//======================================================================
	//======================================================================

	//main
	private VillageMain					m_Main = null;
	private DataReferenceItem			m_DataReferenceItem = null;
	private BbsCallBack					m_CallBack = null;
	private LayoutItemCollector			m_LayoutItemCollector = null;
	private BbsTutorial					m_Tutorial = null;
	private MyResume					m_MyResume = null;
	private eStep						m_Step = eStep.NONE;
	/// <summary>
	/// Requested step. ContMain copies it into m_Step at the start of its next call and resets
	/// m_SubStep, so a change takes effect one frame later.
	/// </summary>
	private eStep						m_StepReq = eStep.NONE;
	private int							m_SubStep = 0;
	/// <summary>
	/// Exit reason flags, checked in EXIT_SCENECHANGE after any pending jump request.
	/// </summary>
	private bool						m_Go_Return = false;
	private bool						m_Go_Kicked = false;
	private VillageMain.eVilScene		m_SceneId = VillageMain.eVilScene.NUM;

	private CallBackResultData			m_ResultData_BbsCommentList = null;

	//ワークと基本情報
	private BbsTool.BbsWorkData			m_WorkData = null;
	/// <summary>
	/// Thread index handed to the comment list menu; -1 selects the thread being created.
	/// </summary>
	private int							m_Data_ListIndex = -1;

	//==========================================================================
	//各フェーズでの処理
	//==========================================================================

	//========================================
	//コンストラクタ/デストラクタ
	//========================================

	//コンストラクタ
	public BbsMainCommentList(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();

		// The constructor clears the static init params, so SetInitParam has to be called after
		// this object is built and before INIT_SCENESTART runs, or those values are lost.
		ResetInitParam();

		m_Main = a_main;
		m_DataReferenceItem = new DataReferenceItem(ToString());

		// Includes the union_pack texture, union_pack_uvlist, union2_board2_layout and
		// board_mask_dtl_layout that the comment list menu's InitStart loads.
		m_DataReferenceItem.Add("union_pack",										DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("union_pack_uvlist",								DataReferenceItem.Type.AssetBundle_UvListFile, true);

		//==================

		m_DataReferenceItem.Add("common_hd_pack",									DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist",							DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("board_sub_res_top_layout",							DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_sub_res_mid_layout",							DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_sub_res_btm_layout",							DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_sub_top_layout",								DataReferenceItem.Type.Resource_ViewTemplateItem, true);

		m_DataReferenceItem.Add("union2_board_layout",								DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_mask_list_layout",							DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_back_layout",							DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("union2_board2_layout",								DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_mask_dtl_layout",							DataReferenceItem.Type.Resource_ViewTemplateItem, true);

		m_SceneId = a_sceneid;
		m_CallBack = new BbsCallBack(BbsCallBack.eMode.Scene);

		m_LayoutItemCollector = null;

		m_Tutorial = null;
		m_MyResume = null;
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_Go_Return = false;
		m_Go_Kicked = false;
		m_ResultData_BbsCommentList = null;
		m_WorkData = null;
		m_Data_ListIndex = -1;
	}

	//デストラクタ
	~BbsMainCommentList()
	{

	}

	//初期化情報
	private static int	s_InitParam_Data_ListIndex = -1;
	/// <summary>
	/// Stores one-shot inputs for the next scene start. Each null input makes INIT_SCENESTART
	/// create its own object instead.
	/// </summary>
	public static void SetInitParam(
		LayoutItemCollector	a_layoutitemcollector,
		BbsTutorial			a_tutorial,
		BbsTool.BbsWorkData	a_workdata,
		int					a_data_listindex
	)
	{
		s_InitParam_LayoutItemCollector			= a_layoutitemcollector;
		s_InitParam_Tutorial					= a_tutorial;
		s_InitParam_WorkData					= a_workdata;
		s_InitParam_Data_ListIndex				= a_data_listindex;

	}
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector		= null;
		s_InitParam_Tutorial				= null;
		s_InitParam_WorkData				= null;
		s_InitParam_Data_ListIndex			= -1;
	}
	//========================================
	//各シーンへのjump
	//========================================

	//シーンチェンジ時のリソース解放
	public void ContChangeScene()
	{
		//現在のシーンが持つリソースを解放
		ResourceManager.Instance.UnloadUnusedAssets();

		//AndroidはUnloadとGCを連続で読んでいると落ちるので抑制。
		if (AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(this.GetType().FullName);
		}
	}

	//========================================
	//　ロード
	//========================================

	//プリロード
	public void PreLoad()
	{
		// Starts reference counting for the listed assets and marks them for preloading.
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}

	//========================================
	//　main
	//========================================

	//ゲージmain
	public void ContGuiMain()
	{
		if(m_CallBack != null)
		{
			m_CallBack.ContGuiMain();
		}
	}

	//外でのmain
	public void ContMain()
	{
		//--------------

		//ステップ設定
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		//--------------

		ComDisp2DJumpSceneRequest.JumpWaitRequest();

		//エラーページは別で飛ばすので分けておく
		if (m_Step !=  eStep.ERRORPAGE)
		{
			// Skipped while already in ERRORPAGE, so the error-page request is not waited on
			// again.
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		//どんな処理がきても閉じるのを禁止にしておく
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}

		//--------------

		switch(m_Step)
		{
			//一応の初期化

			case eStep.NONE:	

				// Decides between a fresh entry, which builds a new resume entry, and a return,
				// which pops the last one from the resume stack.
				if(ComResumeVillageCurrent.s_NewScene_Mode)
				{
					//初めてシーンに入って来たとき
					m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
				}
				else
				{
					//スタックから読み込む
					m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();

					if(m_MyResume != null)
					{
						m_MyResume.m_ResumeMode = true;
					}
					else
					{
						// If the stack yields no MyResume, the scene runs as a fresh entry that
						// returns to HOME and requests a map load.
						m_MyResume = new MyResume("ERROR");
						m_MyResume.m_ResumeMode = false;
						m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
						m_Main.VilMapLoadReq = true;
					}
				}

				// Paired with EndReference in EXIT_SCENECHANGE.
				DataReferenceCounter.StartReference(m_DataReferenceItem);
				m_Main.SetModelDisp(false);
				m_StepReq = eStep.INIT_SCENESTART;
				break;

			//シーンの初期化開始（不支持ページ有効化、ファイル読み込み等）
			case eStep.INIT_SCENESTART:				
				// Substep 0 starts loading and ends the frame. Substep 1 polls each frame and
				// falls through to the rest of the init in the same frame once loading reports
				// done.
				if(m_SubStep == 0)
				{
					m_DataReferenceItem.LoadAssetBundle_Start();
					m_SubStep++;
					break;
				}
				else if (m_SubStep == 1)
				{
					if (!m_DataReferenceItem.LoadAssetBundle_Update())
					{
						//リトライ禁止処理
						if (AssetBundleData.RetryDialogFg)
						{
							Fader.MustDisable = true;
						}

						break;
					}
					m_SubStep++;
				}

				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);

				//-------------

				if(m_MyResume.m_ResumeMode == false)
				{
					// Collector source, in order: the stored resume value, then the init param,
					// then a new collector.
					if(s_InitParam_LayoutItemCollector == null)
					{
						m_LayoutItemCollector	= new LayoutItemCollector();
						m_LayoutItemCollector.SetMain(m_Main);
					}
					else
					{
						m_LayoutItemCollector	= s_InitParam_LayoutItemCollector;
					}
					m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
				}
				else
				{
					m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
				}

				if(m_MyResume.m_ResumeMode == false)
				{
					if(s_InitParam_Tutorial == null)
					{
						m_Tutorial				= new BbsTutorial(m_LayoutItemCollector);
					}
					else
					{
						m_Tutorial				= s_InitParam_Tutorial;
					}
					m_MyResume.m_Tutorial = m_Tutorial;
				}
				else
				{
					m_Tutorial = m_MyResume.m_Tutorial;
					// A resume entry may hold no tutorial, so one is created and stored back into
					// it.
					if(m_Tutorial == null)
					{
						m_Tutorial					= new BbsTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial	= m_Tutorial;
					}
				}

				//これは分かれていない
				if(m_MyResume.m_ResumeMode == false)
				{
					if(s_InitParam_WorkData == null)
					{
						m_WorkData				= new BbsTool.BbsWorkData();
					}
					else
					{
						m_WorkData = s_InitParam_WorkData;
					}
					m_MyResume.m_WorkData = m_WorkData;
				}
				else
				{
					m_WorkData = m_MyResume.m_WorkData;
				}

				//-----------------

				m_CallBack.Init(m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);

				m_Go_Return = false;
				m_Go_Kicked = false;
				m_ResultData_BbsCommentList = null;

				// On resume this is -1 unless SetInitParam was called after the constructor.
				m_Data_ListIndex						= s_InitParam_Data_ListIndex;

				//-----------------

				m_StepReq = eStep.VIEW;

				// Cleared after use so a later entry does not pick up stale values.
				ResetInitParam();

				break;

			//画面表示間
			case eStep.VIEW:				
				
				if(m_SubStep == 0)
				{
					m_ResultData_BbsCommentList = new CallBackResultData();
					// Retried every frame until the request is accepted; only then does polling
					// begin.
					if (m_CallBack.Req_BbsDisp_WriteCommentListMenu(m_ResultData_BbsCommentList, m_Data_ListIndex))
					{
						m_SubStep++;
					}
				}
				else
				{
					//フェード動作中はボタン押下を許可しない
					if(Fader.ChkFadeNow())
					{
					}
					else if( m_CallBack.IsBusy_BbsDisp_WriteCommentListMenu(true) == true)
					{
					}
					else
					{
						// Once the menu is no longer busy and no fade is running, the scene exits,
						// marked as kicked if UnionTool.s_IsKicked is set and as a normal return
						// otherwise.
						if(UnionTool.s_IsKicked)
						{
							m_Go_Kicked = true;
							m_StepReq = eStep.EXIT_SCENECHANGE;
							m_ResultData_BbsCommentList = null;
						}
						else
						{
							m_Go_Return = true;
							m_StepReq = eStep.EXIT_SCENECHANGE;
							m_ResultData_BbsCommentList = null;
						}
					}
				}
				break;

			//シーン移動
			case eStep.EXIT_SCENECHANGE:
				//チュートリアルが終わったのを確認してから移動
				if(m_Tutorial != null && m_Tutorial.IsBusy())
				{
				}
				else
				{
					m_Step = eStep.NONE;
					m_StepReq = eStep.NONE;
					// Callbacks, the collector, static textures and asset references are released
					// before the next scene is requested.
					m_CallBack.Release();

					InstanceDeleter.SetFinish(ref m_LayoutItemCollector); 

					StaticTexturePackage.ClearAll();

					DataReferenceCounter.EndReference(m_DataReferenceItem);

					//エラーページ移動中の場合
					if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
					{
						//エラーページ移動待ち
						m_StepReq = eStep.ERRORPAGE;

						//シーン抜けるリクエスト時、掲示版のリソースを解放して、移動をする
					}
					else if(ComDisp2DJumpSceneRequest.IsRequest())
					{
						// A jump request passes m_MyResume so the scene can later be resumed. The
						// return and kicked exits pass null.
						m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume);
					}
					else if(m_Go_Return)
					{
						m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false, null);
					}
					else if(m_Go_Kicked)
					{
						m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false, null);
					}

					// Asset bundles are cleared and memory collected after leaving, with no
					// Android exception here, unlike ContChangeScene.
					AssetBundleData.SetDeleteAll(false);
					ResourceManager.Instance.UnloadUnusedAssets();
					UnityTool.GC_Collect(this.GetType().FullName);
				}
				break;

			//エラーページ以降の処理
			case eStep.ERRORPAGE:
				//抜ける時にウィンドウが出ているとおかしくなるので、出ているのを抜けないようにする		
				break;
		}

		//UIC_MGR と SDM は動かす
		bool a_uic_flag_buf = true;

		if(m_CallBack != null)
		{
			// Runs every frame in every step, always with the flag set to true.
			m_CallBack.ContMain(a_uic_flag_buf);
		}

		if(m_Tutorial != null)
		{
			// The tutorial reference is dropped as soon as ContMainAfter returns false.
			if(m_Tutorial.ContMainAfter() == false)
			{
				m_Tutorial = null;
			}
		}
	}
};
