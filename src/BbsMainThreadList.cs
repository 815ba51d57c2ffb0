/*
 * Runs the union board thread-list scene as a state machine that advances once per ContMain call.
 * NONE picks a fresh or resumed MyResume. INIT_SCENESTART loads asset bundles and resolves the
 * layout collector, tutorial and work data. VIEW shows the thread-list menu through BbsCallBack
 * and waits for its result. EXIT_SCENECHANGE releases resources and requests the next village
 * scene. Static init params let a caller hand over shared objects, which INIT_SCENESTART reads
 * once before clearing them.
 */
using UnityEngine;
using System;

// スレッド一覧
public class BbsMainThreadList
{
	/// <summary>
	/// Code never switches steps mid-frame: it writes m_StepReq, and ContMain copies that into
	/// m_Step at the start of the next call, resetting m_SubStep to 0.
	/// </summary>
	public enum eStep
	{
		NONE = 0,

		INIT_SCENESTART,					// イベント開始シーン
		VIEW,

		EXIT_SCENECHANGE,					// 終了シーンへの移行

        ERRORPAGE,                          // エラーページ

		NUM,
	};

	// 初期化引数
	private static LayoutItemCollector		s_InitParam_LayoutItemCollector	= null;
	/// <summary>
	/// Read only in INIT_SCENESTART, and only on a fresh entry, not a resumed one.
	/// </summary>
	private static BbsTutorial				s_InitParam_Tutorial			= null;
	private static BbsTool.BbsWorkData		s_InitParam_WorkData			= null;
	private static long						s_InitParam_UnionId				= -2;
	private static UnionTool.UnionWorkData	s_InitParam_Union_WorkData		= null;

	// ユニオン掲示板を外部から呼び出す時の初期化引数
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, BbsTutorial a_tutorial, BbsTool.BbsWorkData a_workdata, long a_unionid, UnionTool.UnionWorkData a_union_workdata)
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_WorkData = a_workdata;
		s_InitParam_Union_WorkData = a_union_workdata;
		s_InitParam_UnionId = a_unionid;
	}
	/// <summary>
	/// The constructor also calls this, so values set before construction are lost. Values set
	/// after construction last for one entry only.
	/// </summary>
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_WorkData = null;
		s_InitParam_Union_WorkData = null;
		s_InitParam_UnionId = -2;
	}

	private VillageMain m_Main                                = null;
	private DataReferenceItem m_DataReferenceItem             = null;
	private BbsCallBack m_CallBack                            = null;
	
	private LayoutItemCollector m_LayoutItemCollector         = null;
	private BbsTutorial m_Tutorial                            = null;
	private VillageMain.eVilScene m_SceneId                   = VillageMain.eVilScene.NUM;
    /// <summary>
    /// Stays -1 until a thread is chosen in VIEW. It then holds the result's "listindex" and is
    /// passed to BbsMainCommentList.
    /// </summary>
    private int m_Data_ListIndex                              = -1;

	private MyResume m_MyResume								  = null;

	private eStep m_Step                                      = eStep.NONE;
	private eStep m_StepReq                                   = eStep.NONE;
	private int m_SubStep                                     = 0;

	/// <summary>
	/// VIEW sets exactly one of these flags. EXIT_SCENECHANGE checks any error-page or jump request
	/// first, then these flags in the order comment list, return, kicked.
	/// </summary>
	private bool m_Go_Return                                  = false;
	private bool m_Go_Kicked                                  = false;
	private bool m_Go_CommentList                             = false;

	private CallBackResultData m_ResultData_BbsThreadList     = null;

	private BbsTool.BbsWorkData m_WorkData                    = null;

	// レジューム
	public class MyResume : ComResume
	{
		/// <summary>
		/// Keeps the objects that outlive a trip to another scene, so a resumed entry reuses the
		/// same collector, tutorial and work data. m_ReturnScene is the target for return and
		/// kicked exits.
		/// </summary>
		public LayoutItemCollector m_LayoutItemCollector = null;
		public BbsTutorial m_Tutorial                    = null;
		public VillageMain.eVilScene m_ReturnScene       = VillageMain.eVilScene.NONE;
		public BbsTool.BbsWorkData m_WorkData            = null;

		public MyResume(string a_name)
		{
			m_Name = a_name;
		}
	}
	
	// コンストラクタ
	public BbsMainThreadList(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		// 会話制御データリセット
		CollectorCommand.ResetDramaState();

		// 初期化引数リセット
		ResetInitParam();

		// 各種初期化
		m_Main = a_main;

		// DataReferenceCounter counts these resources from PreLoad or the NONE step until
		// EndReference in EXIT_SCENECHANGE. The asset bundles among them load in INIT_SCENESTART.
		m_DataReferenceItem = new DataReferenceItem(this.ToString());
		m_DataReferenceItem.Add("union_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("union_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("board_sub_res_top_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_sub_res_mid_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_sub_res_btm_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_sub_top_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("union2_board_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("board_mask_list_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);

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
		m_Go_CommentList = false;

		m_ResultData_BbsThreadList = null;

		m_WorkData = null;

		m_Data_ListIndex = -1;
	}

	~BbsMainThreadList()
	{
	}

	// シーン切り替え
	public void ContChangeScene()
	{
		// アンロード実行
		ResourceManager.Instance.UnloadUnusedAssets();

		if(AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(this.GetType().FullName, false);
		}
	}

	// 事前読み込み
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}
	
	// ＧＵＩメイン
	public void ContGuiMain()
	{
		if(m_CallBack != null)
		{
			m_CallBack.ContGuiMain();
		}
	}
	
	// メイン
	public void ContMain()
	{
		// Applies a step change requested during an earlier call, so each step starts from
		// sub-step 0.
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if(m_Step != eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		if(URLRequestManager.RetryDialogFg == true)
		{
			Fader.MustDisable = true;
		}

		switch(m_Step)
		{
		case eStep.NONE:
			
			// A fresh entry returns to the scene it came from. Otherwise the last saved resume is
			// removed from the stack and reused.
			if(ComResumeVillageCurrent.s_NewScene_Mode == true)
			{
				m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode = false;
				m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
			}
			else
			{
				m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();

				if(m_MyResume != null)
				{
					m_MyResume.m_ResumeMode = true;
				}
				else
				{
					// With no saved resume, this falls back to a fresh entry that returns HOME and
					// requests a village map reload.
					m_MyResume = new MyResume("ERROR");
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					m_Main.VilMapLoadReq = true;
				}
			}
			
			DataReferenceCounter.StartReference(m_DataReferenceItem);

			m_Main.SetModelDisp(false);

			m_StepReq = eStep.INIT_SCENESTART;
			break;
		case eStep.INIT_SCENESTART:
			
			// Sub-step 0 starts loading and ends the frame. Sub-step 1 polls each frame; once
			// loading is done, it falls through to the setup below in that same frame.
			if(m_SubStep == 0)
			{
				m_DataReferenceItem.LoadAssetBundle_Start();

				m_SubStep++;
				break;
			}
			else if(m_SubStep == 1)
			{
				if(m_DataReferenceItem.LoadAssetBundle_Update() == false)
				{
					if(AssetBundleData.RetryDialogFg == true)
					{
						Fader.MustDisable = true;
					}
					break;
				}
				
				m_SubStep++;
			}
			
			// 参照が無くなったアセットをアンロード
			DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
			
			// The collector must be resolved first, because the tutorial built below takes it as
			// its constructor argument.
			if(m_MyResume.m_ResumeMode == false)
			{
				if(s_InitParam_LayoutItemCollector == null)
				{
					m_LayoutItemCollector = new LayoutItemCollector();
					m_LayoutItemCollector.SetMain(m_Main);
				}
				else
				{
					m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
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
					m_Tutorial = new BbsTutorial(m_LayoutItemCollector);
				}
				else
				{
					m_Tutorial = s_InitParam_Tutorial;
				}
				
				m_MyResume.m_Tutorial = m_Tutorial;
			}
			else
			{
				m_Tutorial = m_MyResume.m_Tutorial;
				// A resume saved without a tutorial gets a new one, stored back so later resumes
				// reuse it.
				if(m_Tutorial == null)
				{
					m_Tutorial = new BbsTutorial(m_LayoutItemCollector);
					m_MyResume.m_Tutorial = m_Tutorial;
				}
			}

			if(m_MyResume.m_ResumeMode == false)
			{
				// Without handed-in work data, a new one is built from the union id and union work
				// data init params, which default to -2 and null.
				if(s_InitParam_WorkData == null)
				{
					m_WorkData = new BbsTool.BbsWorkData();
					m_WorkData.m_UnionId = s_InitParam_UnionId;
					m_WorkData.m_Union_WorkData = s_InitParam_Union_WorkData;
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

			m_CallBack.Init(m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);
			
			m_Go_Return = false;
			m_Go_Kicked = false;
			m_Go_CommentList = false;

			m_ResultData_BbsThreadList = null;

			m_Data_ListIndex = -1;

			m_StepReq = eStep.VIEW;

			ResetInitParam();
			break;
		case eStep.VIEW:
			
			if(m_SubStep == 0)
			{
				m_ResultData_BbsThreadList = new CallBackResultData();
				// The display request is retried every frame, with a new result object each try,
				// until it is accepted.
				if(m_CallBack.Req_BbsDisp_ThreadListMenu(m_ResultData_BbsThreadList) != false)
				{
					m_SubStep++;
				}
			}
			else if(m_SubStep == 1)
			{
				if(Fader.ChkFadeNow() == false
				&& m_CallBack.IsBusy_BbsDisp_ThreadListMenu(true) == false)
				{	
					// A thread selection takes priority over the kicked flag.
					if(m_ResultData_BbsThreadList.scenechange == CallBackResultData.eSceneChange.Bbs_CommentList)
					{
						m_Go_CommentList = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;

						m_Data_ListIndex = m_ResultData_BbsThreadList.result_indexlist["listindex"];
						m_ResultData_BbsThreadList = null;
					}
					else if(UnionTool.s_IsKicked == true)
					{
						m_Go_Kicked = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_BbsThreadList = null;
					}
					else // モード遷移を伴わずに終了した場合は戻る
					{
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_BbsThreadList = null;
					}
				}
			}
			break;
		case eStep.EXIT_SCENECHANGE:

			// Exit is held back on every frame where the tutorial reports busy.
			if(m_Tutorial != null && m_Tutorial.IsBusy() == true)
			{
				break;
			}
			
			// Both step fields return to NONE, so further ContMain calls restart at resume
			// selection unless the error page is requested below.
			m_Step = eStep.NONE;
			m_StepReq = eStep.NONE;

			m_CallBack.Release();
			InstanceDeleter.SetFinish(ref m_LayoutItemCollector);

			// 静的テクスチャを解放
			StaticTexturePackage.ClearAll();

			// 参照終了
			DataReferenceCounter.EndReference(m_DataReferenceItem);

			// エラーページ
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				m_StepReq = eStep.ERRORPAGE;
			}
			// シーン遷移
			else if(ComDisp2DJumpSceneRequest.IsRequest() == true)
			{
				// This branch and the comment-list branch pass m_MyResume with the scene request.
				// Return and kicked pass null and go to m_ReturnScene.
				m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume, false);
			}
			else if(m_Go_CommentList == true)
			{
				BbsMainCommentList.SetInitParam(m_LayoutItemCollector, m_Tutorial, m_WorkData, m_Data_ListIndex);
				m_Main.SetVilSceneReq(VillageMain.eVilScene.BBS_COMMENTLIST, true, m_MyResume, false);
			}
			else if(m_Go_Return == true)
			{
				m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false, null, false);
			}
			else if(m_Go_Kicked == true)
			{
				m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false, null, false);
			}
			
			// アンロード指定
			AssetBundleData.SetDeleteAll(false);

			// アンロード実行
			ResourceManager.Instance.UnloadUnusedAssets();

			// Android時はメモリ関連の不具合が頻発するのでマニュアルで掃除する
			// IOSもとりあえずマニュアルで掃除する
			UnityTool.GC_Collect(this.GetType().FullName, false);
			break;
        // ERRORPAGE does nothing here and stays active until another request changes it, while the
        // callback and tutorial below keep updating.
        case eStep.ERRORPAGE:
            break;
		}

		bool uic_flag = true;

		if(m_CallBack != null)
		{
			m_CallBack.ContMain(uic_flag);
		}
		
		// チュートリアルの更新
		if(m_Tutorial != null)
		{
			// When ContMainAfter returns false, the reference is dropped, so later frames and the
			// exit wait ignore the tutorial.
			if(m_Tutorial.ContMainAfter() == false)
			{
				m_Tutorial = null;
			}
		}
	}
}
