/*
 * Runs the union join-request screen as a village sub-scene, using a step machine that ContMain
 * advances once per frame. A step changes when m_StepReq is written; the next ContMain call copies
 * it into m_Step and resets m_SubStep to 0. NONE picks a fresh or resumed MyResume.
 * INIT_SCENESTART loads assets, the background model and the camera, then gives the layout
 * collector, tutorial and work data to m_CallBack. VIEW waits for the display's result, and
 * EXIT_SCENECHANGE tears everything down and requests the next scene. Objects passed through the
 * static SetInitParam are used once in INIT_SCENESTART and then cleared.
 */
using System;
using UnityEngine;

public class MakeUnionMainJoinRequestUnion
{

	/// <summary>
	/// State saved so that a later return to this scene reuses the same layout collector, tutorial
	/// and work data instead of building new ones. m_ReturnScene is the scene a plain back exit
	/// goes to.
	/// </summary>
	public class MyResume : ComResume
	{
		public LayoutItemCollector					m_LayoutItemCollector = null;
		public MakeUnionTutorial					m_Tutorial = null;
		public MakeUnionTool.MakeUnionWorkData		m_WorkData = null;
		public VillageMain.eVilScene				m_ReturnScene = VillageMain.eVilScene.NONE;

		public MyResume(string a_name)
		{
			m_Name = a_name;
		}
	}


	/// <summary>
	/// In the usual order, the steps run NONE, INIT_SCENESTART, VIEW, EXIT_SCENECHANGE. ERRORPAGE
	/// is entered only when an error page is requested at exit.
	/// </summary>
	public enum eStep
	{
		NONE = 0,

		INIT_SCENESTART,
		GETUNIONID,
		VIEW,

		EXIT_SCENECHANGE,
		ERRORPAGE,

		NUM
	}

	VillageMain									m_Main;
	DataReferenceItem							m_DataReferenceItem;
	MakeUnionCallBack							m_CallBack;

	MakeUnionTutorial							m_Tutorial = null;
	LayoutItemCollector							m_LayoutItemCollector;
	MyResume									m_MyResume = null;

	VillageMain.eVilScene						m_SceneId = VillageMain.eVilScene.NUM;

	MakeUnionMainJoinRequestUnion.eStep			m_Step = MakeUnionMainJoinRequestUnion.eStep.NONE;
	/// <summary>
	/// Requested step. m_Step takes this value at the start of the next ContMain call, so a step
	/// requested during one frame first runs on the following frame.
	/// </summary>
	MakeUnionMainJoinRequestUnion.eStep			m_StepReq = MakeUnionMainJoinRequestUnion.eStep.NONE;
	/// <summary>
	/// Progress inside the current step. It is reset to 0 whenever m_Step changes.
	/// </summary>
	int											m_SubStep = 0;

	/// <summary>
	/// Exit choice recorded by VIEW and read by EXIT_SCENECHANGE. The union id holds -2 while no
	/// union has been chosen.
	/// </summary>
	bool											m_Go_Return = false;
	bool											m_Go_ViewUnion = false;
	long											m_Go_ViewUnion_UnionId = -2;
	CallBackResultData								m_ResultData_JoinRequestUnion = null;
	MakeUnionTool.MakeUnionWorkData					m_WorkData = null;
	
	/// <summary>
	/// Root of the background model created in INIT_SCENESTART and destroyed in EXIT_SCENECHANGE.
	/// </summary>
	GameObject 									m_InstanceRoot_GameObject = null;

	/// <summary>
	/// Builds the list of asset bundles, UV lists and layout templates this scene needs and sets
	/// every step field to its start value. Nothing is loaded here: the reference starts in PreLoad
	/// or the NONE step, and bundle loading starts in INIT_SCENESTART.
	/// </summary>
	public MakeUnionMainJoinRequestUnion(VillageMain a_main , VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		
		// Because the constructor clears the static init params, SetInitParam must be called after
		// this object is built and before its INIT_SCENESTART step, or the values are lost.
		ResetInitParam();
		
		m_Main = a_main;
		
		//アセットリスト作成
		m_DataReferenceItem = new DataReferenceItem(ToString()); 
		// Each pack is listed twice, once as its texture bundle and once as the matching "_uvlist"
		// file bundle.
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.sel_unit_base_pack.ToString() , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.sel_unit_base_pack.ToString()+"_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.union_pack.ToString() , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.union_pack.ToString()+"_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.common_hd_pack.ToString() , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.common_hd_pack.ToString()+"_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.common_emb_ico_pack.ToString() , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.common_emb_ico_pack.ToString()+"_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.sel_list_pack.ToString() , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add(AssetBundleDefine.ePackageName.sel_list_pack.ToString()+"_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.union2_menu_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.union2_pop_on_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.union2_pop_off_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.union2_mk_base_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.sel_unit_base_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.list_mask_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.list_sub_srch_uni_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.common_hd_bt_back_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add(MakeUnionDefine.LocalResource.common_hd_bt_close_s_layout.ToString() , DataReferenceItem.Type.Resource_ViewTemplateItem , true);

		m_SceneId = a_sceneid;

		// All display and network work of the scene goes through this callback object.
		m_CallBack = new MakeUnionCallBack(MakeUnionCallBack.eMode.Scene);

		m_LayoutItemCollector = null;
		m_Tutorial = null;
		m_MyResume = null;

		m_Step = MakeUnionMainJoinRequestUnion.eStep.NONE;
		m_StepReq = MakeUnionMainJoinRequestUnion.eStep.NONE;
		m_SubStep = 0;
		m_Go_Return = false;
		m_Go_ViewUnion = false;
		m_Go_ViewUnion_UnionId = -2;
		m_ResultData_JoinRequestUnion = null;
		m_WorkData = null;
		
		m_InstanceRoot_GameObject = null;
	}

	~MakeUnionMainJoinRequestUnion()
	{
	}

	private static LayoutItemCollector			s_InitParam_LayoutItemCollector = null;
	private static MakeUnionTutorial			s_InitParam_Tutorial = null;
	private static MakeUnionTool.MakeUnionWorkData s_InitParam_WorkData = null;
	/// <summary>
	/// Hands existing objects to the next INIT_SCENESTART of a new, non-resumed entry. A null
	/// argument makes that step create its own object. The values are ignored on resume and cleared
	/// once used.
	/// </summary>
	public static void SetInitParam( LayoutItemCollector a_layoutitemcollector , MakeUnionTutorial a_tutorial , MakeUnionTool.MakeUnionWorkData a_workdata )
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_WorkData = a_workdata;
	}
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_WorkData = null;
	}

	/// <summary>
	/// Frees assets that are no longer referenced when the scene changes.
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();
		
		if(AppEnv.ChkAndroid() == false)
		{//リソースのアンロードが重いのでAndroidは行わない
			UnityTool.GC_Collect(GetType().FullName);
		}
	}
	
	/// <summary>
	/// Starts the reference on this scene's asset list and queues it for preloading, so loading can
	/// begin before ContMain runs.
	/// </summary>
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}
	
	/// <summary>
	/// Forwards the GUI pass to m_CallBack. Call it each frame alongside ContMain.
	/// </summary>
	public void ContGuiMain()
	{
		if(m_CallBack != null)
		{
			m_CallBack.ContGuiMain();
		}
	}



	/// <summary>
	/// Per-frame update. It applies any pending step change and runs the current step. It then lets
	/// m_CallBack and the tutorial update, including when a step leaves the switch early with
	/// break.
	/// </summary>
	public void ContMain()
	{
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// Pending scene-jump and error-page requests are processed every frame. The error-page one
		// is skipped once the machine is in ERRORPAGE.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if(m_Step != MakeUnionMainJoinRequestUnion.eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}


		//再試行ダイアログ表示中はフェードを無効にする
		if(URLRequestManager.RetryDialogFg == true)
		{
			Fader.MustDisable = true;
		}

		switch(m_Step)
		{
		case MakeUnionMainJoinRequestUnion.eStep.NONE:
			// A newly entered scene records the previous village scene as its return target.
			// Otherwise the last saved resume is removed from the list. If that resume is not this
			// class's MyResume, the as cast gives null, so a placeholder that returns HOME is used
			// and a village map load is requested.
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
					//レジューム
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

			// This reference is ended in EXIT_SCENECHANGE.
			DataReferenceCounter.StartReference(m_DataReferenceItem);
			
			//３Ｄ的有効無効
			m_Main.SetModelDisp(false);
			
			m_StepReq = MakeUnionMainJoinRequestUnion.eStep.INIT_SCENESTART;
			break;
		case MakeUnionMainJoinRequestUnion.eStep.INIT_SCENESTART:
			// SubStep 0 starts bundle loading and SubStep 1 polls it each frame. When loading
			// finishes, SubStep becomes 2 and the setup below runs in that same frame.
			if(m_SubStep == 0)
			{
				m_DataReferenceItem.LoadAssetBundle_Start();
				m_SubStep ++;
			}
			else
			{
				if(m_SubStep == 1)
				{
					if(m_DataReferenceItem.LoadAssetBundle_Update() == false)
					{
						//再試行ダイアログ表示中はフェードを無効にする
						if(AssetBundleData.RetryDialogFg == true)
						{
							Fader.MustDisable = true;
						}

						// This break leaves the switch, not ContMain, so m_CallBack and the
						// tutorial keep updating while loading continues.
						break;
					}
					m_SubStep ++;
				}

				// Unloads data that is no longer referenced, now that this scene's assets hold
				// their own reference.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
				
				//背景のロード
				GameObject rasource = (GameObject)UnityTool.Resources_Load("3D/VillageObject/vo_ew_bg/vo_union_bg");
				Model inst = Model.Create(rasource, "vo_cw_bg");
				// Kept so that EXIT_SCENECHANGE can destroy the model.
				m_InstanceRoot_GameObject = inst.gameObject;
				inst.Enable = true;
				inst.Layer = 13;
				inst.Position = Vector3.zero;
				
				//カメラパスのロード
				m_Main.MapModel.CamAnimeCont.InitStart(new string[]{ "cw_cam" } , "3D/Animation/anim/cw/" , "");
				
				//固定のアニメーションを再生
				m_Main.MapModel.CamAnimeCont.SetCameraAnim(0, null, 0.0f, false);
				
				//カメラをYオフセットするのに親モデルに配置する
				m_Main.MapModel.CamAnimeCont.SetParentRoot(Vector3.zero , Vector3.zero);
				
				//レイアウトアイテムコレクター
				if(m_MyResume.m_ResumeMode == false)
				{
					// On a new entry, a collector given through SetInitParam is reused, otherwise
					// a new one is created; either way it is stored in the resume. On resume, the
					// saved collector is taken as it is.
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
				
				//チュートリアル
				if(m_MyResume.m_ResumeMode == false)
				{
					// A tutorial from SetInitParam is reused when one was given; otherwise a
					// tutorial is built over this scene's layout collector.
					if(s_InitParam_Tutorial == null)
					{
						m_Tutorial = new MakeUnionTutorial(m_LayoutItemCollector);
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
					// A resume without a tutorial gets a new one, which is saved back into the
					// resume.
					if(m_Tutorial == null)
					{
						m_Tutorial = new MakeUnionTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}
				
				//ワークデータ
				if(m_MyResume.m_ResumeMode == false)
				{
					if(s_InitParam_WorkData == null)
					{
						m_WorkData = new MakeUnionTool.MakeUnionWorkData();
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
				
				//初期設定
				m_CallBack.Init(m_WorkData , m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);
				
				// m_CallBack was initialised just above with the chosen work data and collector.
				// Exit choices start cleared, and VIEW sets exactly one of them.
				m_Go_Return = false;
				m_Go_ViewUnion = false;
				m_Go_ViewUnion_UnionId = -2;
				m_ResultData_JoinRequestUnion = null;
				
				//レジューム用のステップチェック
				if(m_MyResume.m_ResumeMode == false)
				{
					m_StepReq = MakeUnionMainJoinRequestUnion.eStep.VIEW;
				}
				else
				{
					m_StepReq = MakeUnionMainJoinRequestUnion.eStep.VIEW;
				}
				
				// The init params have now been used. Clearing them keeps them out of a later
				// entry.
				ResetInitParam();
			}
			break;
		// m_Need_UnionId is cleared and VIEW is requested once the network call is no longer busy.
		case MakeUnionMainJoinRequestUnion.eStep.GETUNIONID://現在ユーザーの所属クランのＩＤを取得する
			if(m_SubStep == 0)
			{
				m_CallBack.Req_MakeUnionNet_GetUnionId(new CallBackResultData(), m_WorkData);
			}
			
			//待ち処理
			if(m_CallBack.IsBusy_Net() == false)
			{
				m_WorkData.m_Need_UnionId = false;
				m_StepReq = MakeUnionMainJoinRequestUnion.eStep.VIEW;
			}
			break;
		case MakeUnionMainJoinRequestUnion.eStep.VIEW:
			// The display request is sent once, at SubStep 0. The result object is kept so the
			// user's choice can be read later.
			if(m_SubStep == 0)
			{
				m_SubStep ++;
				m_ResultData_JoinRequestUnion = new CallBackResultData();
				m_CallBack.Req_MakeUnionDisp_JoinRequestUnion(m_ResultData_JoinRequestUnion);
			}
			
			// The result is read only once no fade is running and the display is no longer busy.
			// Example: a result of Union_View with result_id 42 sets m_Go_ViewUnion and stores id
			// 42; any other scenechange sets m_Go_Return.
			if(Fader.ChkFadeNow() == false)
			{//待ち処理
				if(m_CallBack.IsBusy_MakeUnionDisp_JoinRequestUnion(true) == false)
				{//結果受取り
					if(m_ResultData_JoinRequestUnion.scenechange == CallBackResultData.eSceneChange.Union_View)
					{
						m_Go_ViewUnion = true;
						m_Go_ViewUnion_UnionId = m_ResultData_JoinRequestUnion.result_id;
					}
					else
					{
						m_Go_Return = true;
					}
					m_StepReq = MakeUnionMainJoinRequestUnion.eStep.EXIT_SCENECHANGE;
					m_ResultData_JoinRequestUnion = null;
				}
			}
			break;
			
		case MakeUnionMainJoinRequestUnion.eStep.EXIT_SCENECHANGE:
			// Exit is retried each frame until the tutorial is no longer busy.
			if(m_Tutorial != null && m_Tutorial.IsBusy() == true)
			{
				break;
			}
			
			//遷移先.
			m_Step = MakeUnionMainJoinRequestUnion.eStep.NONE;
			// With both step fields at NONE, no further step change is pending unless ERRORPAGE is
			// requested below.
			m_StepReq = MakeUnionMainJoinRequestUnion.eStep.NONE;
			
			// Teardown runs in this order: callback, collector, static textures, then this scene's
			// asset reference.
			m_CallBack.Release();
			
			InstanceDeleter.SetFinish(ref m_LayoutItemCollector);
			
			//リソース破棄
			StaticTexturePackage.ClearAll();
			
			DataReferenceCounter.EndReference(m_DataReferenceItem);
			
			// The next scene is chosen in priority order. First the error page, then a pending
			// jump request, which passes m_MyResume so this scene can be resumed. Then a return
			// without a resume, and last the union info view seeded with the chosen id.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				m_StepReq = MakeUnionMainJoinRequestUnion.eStep.ERRORPAGE;
			}
			else
			{
				if(ComDisp2DJumpSceneRequest.IsRequest() == true)
				{
					m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume);
				}
				else if(m_Go_Return == true)
				{
					m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false);
				}
				else if(m_Go_ViewUnion == true)
				{
					UnionTool.UnionWorkData work = new UnionTool.UnionWorkData();
					work.m_UnionId = m_Go_ViewUnion_UnionId;
					UnionMainInfo.SetInitParam(null , null , work , true);
					
					m_Main.SetVilSceneReq(VillageMain.eVilScene.UNION_INFO, true, m_MyResume);
				}
			}
			
			
			//アセットバンドルのキャッシュをクリアーする
			AssetBundleData.SetDeleteAll(false);
			
			
			//未参照アセットのアンロード
			ResourceManager.Instance.UnloadUnusedAssets();
			
			//ガベージコレクタ実行
			UnityTool.GC_Collect(GetType().FullName);
			
			//背景モデルの破棄
			if(m_InstanceRoot_GameObject != null)
			{
				GameObject.Destroy(m_InstanceRoot_GameObject);
			}
			// Cleared after destruction so no stale reference remains.
			m_InstanceRoot_GameObject = null;
			
			//カメラ設定をもとにもどす
			m_Main.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
			break;
			
		// This step does nothing, so the machine stays here.
		case MakeUnionMainJoinRequestUnion.eStep.ERRORPAGE:
			//レイアウト破棄待ち
			break;
		}
		
		bool guiflag = true;
		if(m_CallBack != null)
		{
			m_CallBack.ContMain(guiflag);
		}
		
		if(m_Tutorial != null)
		{
			// Once ContMainAfter returns false, the tutorial is dropped and is no longer updated
			// or waited on at exit.
			if(m_Tutorial.ContMainAfter() == false)
			{
				m_Tutorial = null;
			}
		}
	}
}
