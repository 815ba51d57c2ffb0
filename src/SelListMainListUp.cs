/*
 * Runs the selection-list scene as a step machine driven by ContMain. NONE prepares resume data,
 * INIT_SCENESTART loads the registered assets and builds or restores the collector, tutorial and
 * work data, VIEW shows the select-list menu through SelListCallBack, and EXIT_SCENECHANGE
 * releases everything and requests the next scene. A step changes by writing m_StepReq; the change
 * takes effect at the top of the next ContMain, and m_SubStep is reset. State survives leaving and
 * re-entering through a MyResume object, which is passed with a scene request and later fetched
 * from ComResumeVillageCurrent. Static SetInitParam lets a caller supply parts beforehand, and
 * they are used once and then cleared.
 */
using System;

public class SelListMainListUp
{
	public SelListMainListUp(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();

		// The static init parameters are cleared here, so values from SetInitParam count only if
		// they are set after construction and before INIT_SCENESTART reaches sub-step 2.
		ResetInitParam();

		m_Main = a_main;

		//アセット情報登録
		m_DataReferenceItem = new DataReferenceItem(ToString());

		// This asset set is referenced in NONE, loaded in INIT_SCENESTART and released in
		// EXIT_SCENECHANGE, and each texture pack is paired with its uvlist entry.
		m_DataReferenceItem.Add("sort_tex_pack"         , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sort_tex_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("sel_list_pack"         , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sel_list_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("common_unit_pack"      , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_unit_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("common_hd_pack"        , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("common_num_pack"       , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_num_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("sel_unit_slot_pack"  , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sel_unit_slot_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("common_item_ico_1_pack"  , DataReferenceItem.Type.Common_Texture, true);
		m_DataReferenceItem.Add("common_item_ico_1_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("common_item_ico_2_pack"  , DataReferenceItem.Type.Common_Texture, true);
		m_DataReferenceItem.Add("common_item_ico_2_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("ico_aigis_a01_pack"    , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("ico_aigis_a02_pack"    , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("ico_chr_a01_pack"      , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("ico_chr_a02_pack"      , DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("sel_list_layout"       , DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_sub_orga_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_sub_sol_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_sub_rw_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_slot_unit_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_cover_layout" , DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_back_layout" , DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sort_layout"           , DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_close_s_layout" , DataReferenceItem.Type.Resource_ViewTemplateItem, true);

		m_DataReferenceItem.Add("sel_list_slot_item_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_total_m_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_res_layout"  , DataReferenceItem.Type.Resource_ViewTemplateItem, true);

		m_SceneId = a_sceneid;
		// Scene mode makes FadeCheck answer "FADEKEY_VIEW" on fade-in and "FADEKEY_FADEOUT" on
		// fade-out.
		m_CallBack = new SelListCallBack(SelListCallBack.eMode.Scene);
		m_LayoutItemCollector = null;
		m_Tutorial = null;

		m_MyResume = null;

		// Both start at NONE, so the first ContMain runs the NONE branch with no step change.
		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_Go_Return = false;
		m_ResultData_SelectListMenu = null;

		m_WorkData = null;
	}

	~SelListMainListUp()
	{
	}

	public void ContChangeScene()
	{
		// コレクタシーン用に作ったコレクション側のをリリースする。
		// ResourceManager.Releaseしても、gameObjectに参照が残っていたらリリースされないため。
		ResourceManager.Instance.UnloadUnusedAssets();

		// Forced garbage collection is skipped on Android, but unused assets are unloaded on every
		// platform.
		if (!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}

	public void PreLoad()
	{
		// Starts a reference on the scene's asset set and queues it for preloading before the
		// scene begins.
		DataReferenceCounter.StartReference(m_DataReferenceItem);

		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}

	public void ContGuiMain()
	{
		// コールバック関数を呼ぶ。
		if (m_CallBack != null) m_CallBack.ContGuiMain();
	}

	public void ContMain()
	{
		// Applies a requested step at the top of the frame, and restarts m_SubStep at 0 so every
		// step begins at its first stage.
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// The error-page jump wait is skipped once the scene is already in ERRORPAGE.
		if (m_Step != eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		if (URLRequestManager.RetryDialogFg)
		{
			// While the network retry dialog is shown, the fader is forced off.
			Fader.MustDisable = true;
		}

		switch (m_Step)
		{
		case eStep.NONE:
			//----------------------------
			if (ComResumeVillageCurrent.s_NewScene_Mode)
			{
				m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode = false;
				m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
			}
			else
			{
				m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();

				if (m_MyResume != null)
				{
					m_MyResume.m_ResumeMode = true;
				}
				else
				{
					m_MyResume = new MyResume("ERROR");
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;

					m_Main.VilMapLoadReq = true;
				}
			}

			DataReferenceCounter.StartReference(m_DataReferenceItem);
			m_Main.SetModelDisp(false);
			// The change to INIT_SCENESTART takes effect on the next ContMain.
			m_StepReq = eStep.INIT_SCENESTART;
			break;

		case eStep.INIT_SCENESTART:
			//----------------------------
			if (m_SubStep == 0)
			{
				// アセットバンドル、ローカルアセット読み込み開始要求。
				m_DataReferenceItem.LoadAssetBundle_Start();
				// Sub-step 0 starts loading, and sub-step 1 polls until LoadAssetBundle_Update
				// returns true. Because the check for 2 is a plain if and not an else-if, sub-step
				// 2 runs in the same frame that loading finishes.
				m_SubStep++;
			}
			else if (m_SubStep == 1)
			{
				// アセットバンドル、ローカルアセット読み込み開始要求を待つ。
				if (m_DataReferenceItem.LoadAssetBundle_Update() == false)
				{
					if (AssetBundleData.RetryDialogFg)
					{
						Fader.MustDisable = true;
					}
					break;
				}
				m_SubStep++;

				//-------------
				// 不要アセット参照カウンタ開放。
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
			}
			if (m_SubStep == 2)
			{
				// On a fresh entry, the collector, tutorial and work data each come from
				// SetInitParam when supplied, or else are created, and are then stored in the
				// resume. On resume they are read back from it.
				if (m_MyResume.m_ResumeMode == false)
				{
					if (s_InitParam_LayoutItemCollector == null)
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

				// チュートリアル
				if (m_MyResume.m_ResumeMode == false)
				{
					if (s_InitParam_Tutorial == null)
					{
						m_Tutorial = new SelListTutorial(m_LayoutItemCollector);
					}
					else
					{
						m_Tutorial = s_InitParam_Tutorial;
					}

					m_MyResume.m_Tutorial = m_Tutorial;
				}
				else
				{	
					// リジュームチェック
					m_Tutorial = m_MyResume.m_Tutorial;

					// なくても一応生成
					if (m_Tutorial == null)
					{
						m_Tutorial = new SelListTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}

					if (m_MyResume.m_ResumeMode == false)
					{
						if (s_InitParam_WorkData == null)
						{
							m_WorkData = new SelListTool.SelListWorkData();
							// The mode comes from s_InitParam_ModeType in both branches, and it is
							// -1 unless SetInitParam supplied one.
							m_WorkData.m_ModeType = s_InitParam_ModeType;
						}
						else
						{
							m_WorkData = s_InitParam_WorkData;
							m_WorkData.m_ModeType = s_InitParam_ModeType;
						}

						m_MyResume.m_WorkData = m_WorkData;
					}
					else
					{
						m_WorkData = m_MyResume.m_WorkData;
					}

					// 初期化。
					m_CallBack.Init(m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);

					m_Go_Return = false;
					m_ResultData_SelectListMenu = null;

					m_StepReq = eStep.VIEW;

					// Clears the init parameters so a later entry into the scene does not reuse
					// them.
					ResetInitParam();
				}
				break;

		case eStep.VIEW:
			//----------------------------
			if (m_SubStep == 0)
			{
				m_SubStep++;

				// Each visit to VIEW gives the menu a new result object.
				m_ResultData_SelectListMenu = new CallBackResultData();
				// 一覧画面最初の画面を表示開始。
				m_CallBack.Req_SelListDisp_SelectListMenu(m_ResultData_SelectListMenu);
			}

			// The scene leaves only when no fade is running and the menu has fully stopped. If the
			// menu never started, it reports not busy, so the scene leaves as soon as fading ends.
			if (Fader.ChkFadeNow() == false && m_CallBack.IsBusy_SelListDisp_SelectListMenu(true) == false)
			{
				// タウン画面に戻る。
				m_Go_Return = true;
				m_StepReq = eStep.EXIT_SCENECHANGE;
				m_ResultData_SelectListMenu = null;
			}
			break;

		case eStep.EXIT_SCENECHANGE:
			//----------------------------
			if (m_Tutorial != null && m_Tutorial.IsBusy())
			{
				break;
			}

			ComOption.ContSave();

			// Resets the machine before the checks below decide what follows.
			m_Step = eStep.NONE;
			m_StepReq = eStep.NONE;

			m_CallBack.Release();
			// Finishes the collector, and InstanceDeleter takes the field by ref.
			InstanceDeleter.SetFinish(ref m_LayoutItemCollector);

			StaticTexturePackage.ClearAll();

			DataReferenceCounter.EndReference(m_DataReferenceItem);

			// An error page takes priority. Next comes a jump request, which carries m_MyResume so
			// this scene can be resumed. Last comes the plain return to m_ReturnScene without a
			// resume. If none applies, no scene is requested.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()) {
				m_StepReq = eStep.ERRORPAGE;
			} else if (ComDisp2DJumpSceneRequest.IsRequest()) {
				m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume, false);
			} else if (m_Go_Return) {
				m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false, null, false);
			}

			AssetBundleData.SetDeleteAll(false);

			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(GetType().FullName, false);
			break;

		case eStep.ERRORPAGE:
			//--------------------------
			//do nothing
			break;
		};
		// The UI camera flag passed to the screens is always true in this scene.
		bool UICamera_flag = true;

		//コールバック関数を呼ぶ。
		if (m_CallBack != null) m_CallBack.ContMain(UICamera_flag);

		//ポインタチェック終了。
		if (m_Tutorial != null)
		{
			// The field is dropped once ContMainAfter returns false, while m_MyResume still holds
			// the tutorial.
			if (!m_Tutorial.ContMainAfter())
				m_Tutorial = null;
		}
	}

	public enum eStep
	{
		NONE = 0,

		INIT_SCENESTART,
		VIEW,

		EXIT_SCENECHANGE,
		ERRORPAGE,

		NUM,
	};

	//-------------------------------------------------------------------------
	//レジューム用記憶変数
	public class MyResume : ComResume
	{
		/// <summary>
		/// The name is the previous scene's name, or "ERROR" for the fallback resume.
		/// </summary>
		public MyResume(string a_name)
		{
			m_Name = a_name;
		}

		public LayoutItemCollector m_LayoutItemCollector;
		public SelListTutorial m_Tutorial;

		public SelListTool.SelListWorkData m_WorkData;

		/// <summary>
		/// Stays NONE until the NONE step sets the scene to return to.
		/// </summary>
		public VillageMain.eVilScene	m_ReturnScene = VillageMain.eVilScene.NONE;
	};

	private VillageMain m_Main;
	private DataReferenceItem m_DataReferenceItem;
	private SelListCallBack m_CallBack;
	private LayoutItemCollector m_LayoutItemCollector;
	private SelListTutorial m_Tutorial;
	private MyResume m_MyResume;
	private eStep m_Step;
	private eStep m_StepReq;
	private int m_SubStep;
	private bool m_Go_Return;
	private CallBackResultData m_ResultData_SelectListMenu;
	private SelListTool.SelListWorkData m_WorkData;
	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;

	//泣く泣く定義しました。泣きたい。なにが起こる判らないし。
	static private LayoutItemCollector s_InitParam_LayoutItemCollector = null;
	/// <summary>
	/// -1 means the caller supplied no mode.
	/// </summary>
	static private int s_InitParam_ModeType = -1;
	static private SelListTutorial s_InitParam_Tutorial = null;
	static private SelListTool.SelListWorkData s_InitParam_WorkData = null;
	/// <summary>
	/// Call this after constructing the scene and before its INIT_SCENESTART step, because the
	/// constructor clears these values and sub-step 2 uses them.
	/// </summary>
	static public void SetInitParam(LayoutItemCollector a_layoutitemcollector, SelListTutorial a_tutorial, SelListTool.SelListWorkData a_workdata, int a_modetype)
	{	
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_WorkData = a_workdata;
		s_InitParam_ModeType = a_modetype;
	}

	static public void ResetInitParam()
	{	
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_WorkData = null;
		s_InitParam_ModeType = -1;
	}
}
