/*
 * Drives the union-search scene as a per-frame state machine: ContMain applies any pending step
 * request, then runs one step of NONE, INIT_SCENESTART, VIEW or EXIT_SCENECHANGE. NONE builds or
 * restores a MyResume. INIT_SCENESTART loads asset bundles and the background model, then wires
 * the layout collector, tutorial and work data into a UnionCallBack. VIEW opens the search popup
 * and waits for its result, and EXIT_SCENECHANGE tears everything down and asks VillageMain for
 * the next scene. The constructor clears the static init params, so SetInitParam must run after
 * construction and before INIT_SCENESTART reads them.
 */
using System;

using UnityEngine;


public class UnionMainSearchUnion
{
	/// <summary>
	/// Resume record handed to SetVilSceneReq when leaving for another scene and fetched back from
	/// ComResumeVillageCurrent in NONE, so a returning visit reuses the same collector, tutorial,
	/// work data and return scene instead of rebuilding them.
	/// </summary>
	public class MyResume : ComResume
	{
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;

		public LayoutItemCollector m_LayoutItemCollector;

		public UnionTutorial m_Tutorial;

		public UnionTool.UnionWorkData m_WorkData;

		public MyResume(string a_name)
		{
			m_Name = a_name;
		}
	}

	public enum eStep
	{
		NONE						,	//なし

		INIT_SCENESTART				,	//シーン開始
		VIEW						,

		EXIT_SCENECHANGE			,	//終了してシーン変更

		ERRORPAGE					,	//エラーページのため中断

		NUM
	};

	/// <summary>
	/// One-shot handoff values: INIT_SCENESTART reads them only on a fresh entry and calls
	/// ResetInitParam afterwards on both paths, so each value serves a single scene start.
	/// </summary>
	static private UnionTutorial s_InitParam_Tutorial;
	static private UnionTool.UnionWorkData s_InitParam_WorkData;

	private VillageMain m_Main;

	private DataReferenceItem m_DataReferenceItem;

	private UnionCallBack m_CallBack;
	private UnionTutorial m_Tutorial;

	private LayoutItemCollector m_LayoutItemCollector;
	
	private MyResume m_MyResume;

	private eStep m_Step;
	/// <summary>
	/// Steps change only through this request: ContMain copies it into m_Step at the top of the
	/// next call and resets m_SubStep to 0, so a step set during a frame starts on the following
	/// frame.
	/// </summary>
	private eStep m_StepReq;
	private int m_SubStep;

	private bool m_Go_Return;
	private bool m_Go_ViewUnion;

	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;

	private CallBackResultData m_ResultData_SearchUnion;

	private UnionTool.UnionWorkData m_WorkData;
	/// <summary>
	/// Holds the result_id picked in the search popup; reset to -2 each time the scene initializes.
	/// </summary>
	private long m_Go_ViewUnion_UnionId = -2;
	
	private GameObject m_InstanceRoot_GameObject;

	static private LayoutItemCollector s_InitParam_LayoutItemCollector = null;
	
	static public void SetInitParam(
		LayoutItemCollector a_layoutitemcollector,
		UnionTutorial a_tutorial,
		UnionTool.UnionWorkData a_workdata
	)
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_WorkData = a_workdata;
	}
	
	static public void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_WorkData = null;
	}

	/// <summary>
	/// Registers each texture pack together with its uv list, plus the view templates the scene
	/// uses; nothing loads here, since StartReference happens in PreLoad or NONE and the bundle
	/// load in INIT_SCENESTART.
	/// </summary>
	public UnionMainSearchUnion(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		// Clears init params left by an earlier caller so this instance does not pick up stale
		// shared objects.
		ResetInitParam();
		//--------------------
		
		m_Main = a_main;

		m_DataReferenceItem = new DataReferenceItem(this.ToString());
		m_DataReferenceItem.Add("sel_unit_base_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sel_unit_base_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("union_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("union_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_emb_ico_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_emb_ico_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("sel_list_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("sel_list_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("union2_menu_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("union2_pop_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("union2_pop_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("union2_mk_base_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_unit_base_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		
		m_DataReferenceItem.Add("list_mask_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("list_sub_srch_uni_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		

		m_DataReferenceItem.Add("common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_close_s_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);

		m_SceneId = a_sceneid;
		m_CallBack = new UnionCallBack(UnionCallBack.eMode.Scene);
		
		m_LayoutItemCollector = null;
		
		m_Tutorial = null;

		m_MyResume = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;

		m_Go_Return = false;
		m_Go_ViewUnion = false;
		m_Go_ViewUnion_UnionId = -2;
		m_ResultData_SearchUnion = null;

		m_WorkData = null;
		
		m_InstanceRoot_GameObject = null;
	}

	~UnionMainSearchUnion()
	{

	}

	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();

		// Unused assets are unloaded on every platform, but the full GC runs only when not on
		// Android.
		if ( AppEnv.ChkAndroid() == false )
		{
			UnityTool.GC_Collect(GetType().FullName);
		}
	}

	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}
	
	public void ContGuiMain()
	{
		if (m_CallBack != null)
		{
			m_CallBack.ContGuiMain();
		}
	}
	
	public void ContMain()
	{
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		//ジャンプ要求を適用する
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if (m_Step != eStep.ERRORPAGE)
		{
			//ジャンプ要求を適用する
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}
		
		switch (m_Step)
		{
		//--------------------------------------------------------.
		case eStep.NONE:
			
			// A fresh entry returns to whatever scene was active before; otherwise the last stored
			// resume is taken off the stack and reused.
			if ( ComResumeVillageCurrent.s_NewScene_Mode == true )
			{
				m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode = false;
				m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
			}
			else
			{
				// The as cast gives null when the stored resume is of another type, which falls
				// into the ERROR branch: return to HOME and request a village map reload.
				m_MyResume = (ComResumeVillageCurrent.GetLastMyResume() as MyResume);
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				//----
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
			
			//--------------------
			
			DataReferenceCounter.StartReference(m_DataReferenceItem);
			
			m_Main.SetModelDisp(false);

			m_StepReq = eStep.INIT_SCENESTART;
			break;
		//--------------------------------------------------------.
		case eStep.INIT_SCENESTART:
			
			// Substep 0 starts the bundle load and ends the frame; substep 1 polls and breaks each
			// frame until loading is done, then becomes 2 and the setup below runs in that same
			// frame, once, before the step moves to VIEW.
			if (m_SubStep == 0)
			{
				m_DataReferenceItem.LoadAssetBundle_Start();
				m_SubStep ++;
			}
			else
			{
				if (m_SubStep == 1)
				{
					if (!m_DataReferenceItem.LoadAssetBundle_Update())
					{
						if (AssetBundleData.RetryDialogFg)
						{
							Fader.MustDisable = true;
						}
						
						break;
					}
					m_SubStep ++;
				}

				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
				
				//--------------------
				
				//モデル読み込み
				GameObject a_root_object = (GameObject)UnityTool.Resources_Load("3D/VillageObject/vo_ew_bg/vo_union_bg");
				Model a_model = Model.Create(a_root_object, "vo_cw_bg");
				// Kept so EXIT_SCENECHANGE can destroy the background instance.
				m_InstanceRoot_GameObject = a_model.gameObject;
				a_model.Enable = true;
				a_model.Layer = 13;
				a_model.Position = Vector3.zero;

				//カメラコントロールを初期化　RootStartより後、CameraControlInitialize以前の位置になっている
				m_Main.MapModel.CamAnimeCont.InitStart(
					new string[]{"cw_cam"},
					"3D/Animation/anim/cw/",
					String.Empty
					);

				//通常カメラアニメをかける
				m_Main.MapModel.CamAnimeCont.SetCameraAnim(0);

				//Modelの親Rootを位置を再設定する
				m_Main.MapModel.CamAnimeCont.SetParentRoot(Vector3.zero, Vector3.zero);
				
				
				//--------------------
				
				if (!m_MyResume.m_ResumeMode)
				{
					// On a fresh entry each shared object comes from the init params when given,
					// otherwise it is created, and it is stored in the resume; in resume mode it
					// is taken back from the resume.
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

				if (!m_MyResume.m_ResumeMode)
				{
					if (s_InitParam_Tutorial == null)
					{
						m_Tutorial = new UnionTutorial(m_LayoutItemCollector);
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
					
					// If the resume holds no tutorial, a new one is built and stored back so a
					// later resume finds it.
					if (m_Tutorial == null)
					{
						m_Tutorial = new UnionTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}

				if (!m_MyResume.m_ResumeMode)
				{
					if (s_InitParam_WorkData == null)
					{
						m_WorkData = new UnionTool.UnionWorkData();
					}
					else
					{
						m_WorkData = s_InitParam_WorkData;
					}
					
					m_MyResume.m_WorkData = m_WorkData;
					
					// Fresh entries clear the search name and flag a search request; resumed
					// entries keep whatever search state the work data already held.
					m_WorkData.m_UnionSearch_Name = null;
					m_WorkData.m_UnionSearch_Request = true;
					
				}
				else
				{
					m_WorkData = m_MyResume.m_WorkData;
				}
				
				// Collector, tutorial and work data must all be chosen before this call, since the
				// callback receives them here.
				m_CallBack.Init(m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);
				
				m_Go_Return = false;
				m_Go_ViewUnion = false;
				m_Go_ViewUnion_UnionId = -2;
				m_ResultData_SearchUnion = null;
				
				if (!m_MyResume.m_ResumeMode)
				{
					m_StepReq = eStep.VIEW;
				}
				else
				{
					m_StepReq = eStep.VIEW;
				}
				
				ResetInitParam();
			}
			break;
		//--------------------------------------------------------.
		case eStep.VIEW:
			
			//--------------------
			//ポップアップAPI
			if (m_SubStep == 0)
			{
				// Substep advances before the request, so the popup is requested once while the
				// check below polls every frame.
				m_SubStep ++;
				
				m_ResultData_SearchUnion = new CallBackResultData();
				m_CallBack.Req_UnionDisp_SearchUnion(m_ResultData_SearchUnion);
			}
			
			//--------------------
			if (
				Fader.ChkFadeNow() == false
			&&	m_CallBack.IsBusy_UnionDisp_SearchUnion(true) == false
			)
			{
				// Only a Union_View result leads to the union info scene; any other result sets
				// the return flag.
				if (m_ResultData_SearchUnion.scenechange == CallBackResultData.eSceneChange.Union_View)
				{
					m_Go_ViewUnion = true;
					m_Go_ViewUnion_UnionId = m_ResultData_SearchUnion.result_id;
				}
				else
				{
					m_Go_Return = true;
				}
				
				m_StepReq = eStep.EXIT_SCENECHANGE;
				
				m_ResultData_SearchUnion = null;
			}
			break;
		//--------------------------------------------------------.
		case eStep.EXIT_SCENECHANGE:

			// Teardown waits while the tutorial is busy, so it never runs underneath an active
			// tutorial.
			if (m_Tutorial != null && m_Tutorial.IsBusy())
			{
				break;
			}
			
			m_Step = eStep.NONE;
			m_StepReq = eStep.NONE;
			
			m_CallBack.Release();
			
			InstanceDeleter.SetFinish(ref m_LayoutItemCollector);
			
			StaticTexturePackage.ClearAll();
			
			DataReferenceCounter.EndReference(m_DataReferenceItem);
			
			//次もエラーページか？
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				// Precedence: a pending error page wins, then a generic jump request, then return,
				// then union view; VIEW sets only one of the two go flags.
				m_StepReq = eStep.ERRORPAGE;
			}
			else
			//ジャンプ要求か？
			if (ComDisp2DJumpSceneRequest.IsRequest())
			{
				m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume);
			}
			else
			if (m_Go_Return)
			{
				// Return passes no resume, while the jump and union-view branches pass m_MyResume
				// so NONE can restore this scene later.
				m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false);
			}
			else
			if (m_Go_ViewUnion)
			{
				// Flags the shared work data's m_Need_Info, while the info scene receives a
				// separate work data in which this code sets only the chosen union id.
				m_WorkData.m_Need_Info = true;
				
				UnionTool.UnionWorkData a_work_data = new UnionTool.UnionWorkData();
				a_work_data.m_UnionId = m_Go_ViewUnion_UnionId;

				UnionMainInfo.SetInitParam(null, null, a_work_data, false);
				
				m_Main.SetVilSceneReq(VillageMain.eVilScene.UNION_INFO, true, m_MyResume);
			}
			
			AssetBundleData.SetDeleteAll(false);
			
			// Here the unload and GC run on every platform, unlike ContChangeScene.
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(this.GetType().FullName);
			
			if (m_InstanceRoot_GameObject != null)
			{
				GameObject.Destroy(m_InstanceRoot_GameObject);
				
				
			}
			m_InstanceRoot_GameObject = null;

			// Puts the map camera animation back into CONSTRUCT mode after the scene's own camera
			// setup from INIT_SCENESTART.
			m_Main.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
			break;
			//--------------------------------------------------------.
		case eStep.ERRORPAGE:
			break;
			//--------------------------------------------------------.
		}
		
		//================================================================================
				
		bool a_is_touch_limit = true;
		
		if (m_CallBack != null)
		{
			// The callback is ticked every frame after the step logic, with touch limiting always
			// on.
			m_CallBack.ContMain(a_is_touch_limit);
		}

		// The tutorial reference is dropped once ContMainAfter returns false, which also lets the
		// busy-wait in EXIT_SCENECHANGE pass.
		if (m_Tutorial != null && ! m_Tutorial.ContMainAfter()) m_Tutorial = null;
	}
};
