/*
 * Runs the union search screen as a village sub-scene, using a step machine that ContMain advances
 * once per frame. Writing m_StepReq changes the step; the next ContMain copies it into m_Step and
 * resets m_SubStep to 0. NONE sets up a new or resumed MyResume. INIT_SCENESTART loads assets, the
 * background model and the camera, and passes the collector, tutorial and work data to m_CallBack.
 * VIEW waits for the search display's result, and EXIT_SCENECHANGE tears everything down and
 * requests the next scene. A user whose union id is already 0 or more skips VIEW and goes straight
 * back.
 */
using System;
using UnityEngine;

public class MakeUnionMainSearchUnion
{

	/// <summary>
	/// Saved between visits so that a resumed entry reuses its collector, tutorial and work data.
	/// m_ReturnScene is where a plain back exit leads.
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
	/// Usual order: NONE, INIT_SCENESTART, VIEW, EXIT_SCENECHANGE. ERRORPAGE is reached only
	/// through an error-page request at exit.
	/// </summary>
	public enum eStep
	{
		NONE = 0,

		INIT_SCENESTART,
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

	MakeUnionMainSearchUnion.eStep				m_Step = MakeUnionMainSearchUnion.eStep.NONE;
	/// <summary>
	/// m_Step adopts this value at the start of the next ContMain call.
	/// </summary>
	MakeUnionMainSearchUnion.eStep				m_StepReq = MakeUnionMainSearchUnion.eStep.NONE;
	/// <summary>
	/// Sub-progress of the current step. It returns to 0 on every step change.
	/// </summary>
	int											m_SubStep = 0;

	/// <summary>
	/// Set by VIEW, or by the union id check in INIT_SCENESTART, and read by EXIT_SCENECHANGE. -2
	/// means no union has been chosen.
	/// </summary>
	bool											m_Go_Return = false;
	bool											m_Go_ViewUnion = false;
	long											m_Go_ViewUnion_UnionId = -2;
	CallBackResultData								m_ResultData_SearchUnion = null;
	MakeUnionTool.MakeUnionWorkData					m_WorkData = null;
	
	/// <summary>
	/// Background model root. It is created in INIT_SCENESTART and destroyed at exit.
	/// </summary>
	GameObject 									m_InstanceRoot_GameObject = null;

	/// <summary>
	/// Lists the asset bundles, UV lists and layout templates the scene needs and resets all step
	/// fields. Loading starts later, in PreLoad or NONE and then INIT_SCENESTART.
	/// </summary>
	public MakeUnionMainSearchUnion(VillageMain a_main , VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		
		// The constructor clears the static init params, so SetInitParam must run after
		// construction and before INIT_SCENESTART for its values to be used.
		ResetInitParam();
		
		m_Main = a_main;
		
		//アセットリスト作成
		m_DataReferenceItem = new DataReferenceItem(ToString()); 
		// Each pack appears as a texture bundle plus its "_uvlist" file bundle.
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

		// The search display and its input all run through this callback object.
		m_CallBack = new MakeUnionCallBack(MakeUnionCallBack.eMode.Scene);

		m_LayoutItemCollector = null;
		m_Tutorial = null;
		m_MyResume = null;

		m_Step = MakeUnionMainSearchUnion.eStep.NONE;
		m_StepReq = MakeUnionMainSearchUnion.eStep.NONE;
		m_SubStep = 0;
		m_Go_Return = false;
		m_Go_ViewUnion = false;
		m_Go_ViewUnion_UnionId = -2;
		m_ResultData_SearchUnion = null;
		m_WorkData = null;
		
		m_InstanceRoot_GameObject = null;
	}

	~MakeUnionMainSearchUnion()
	{
	}

	private static LayoutItemCollector			s_InitParam_LayoutItemCollector = null;
	private static MakeUnionTutorial			s_InitParam_Tutorial = null;
	private static MakeUnionTool.MakeUnionWorkData s_InitParam_WorkData = null;
	/// <summary>
	/// Supplies existing objects for the next non-resumed INIT_SCENESTART. Null entries are created
	/// there instead. The values are cleared once that step has used them.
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
	/// Unloads assets that are no longer referenced at a scene change.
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
	/// Begins the reference on this scene's asset list and queues it for preloading ahead of
	/// ContMain.
	/// </summary>
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}
	
	/// <summary>
	/// GUI pass for m_CallBack, called per frame next to ContMain.
	/// </summary>
	public void ContGuiMain()
	{
		if(m_CallBack != null)
		{
			m_CallBack.ContGuiMain();
		}
	}



	/// <summary>
	/// One frame of the step machine. m_CallBack and the tutorial are updated after the switch on
	/// every call, even when a step breaks out early.
	/// </summary>
	public void ContMain()
	{
		if(m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// The error-page request is not processed again once the machine is in ERRORPAGE.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if(m_Step != MakeUnionMainSearchUnion.eStep.ERRORPAGE)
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
		case MakeUnionMainSearchUnion.eStep.NONE:
			// A new entry returns to the previous village scene. On resume the last saved resume
			// is removed. If it is not this class's MyResume, a placeholder that returns HOME is
			// used and a village map reload is requested.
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

			// Balanced by EndReference in EXIT_SCENECHANGE.
			DataReferenceCounter.StartReference(m_DataReferenceItem);
			
			//３Ｄ的有効無効
			m_Main.SetModelDisp(false);
			
			m_StepReq = MakeUnionMainSearchUnion.eStep.INIT_SCENESTART;
			break;
		case MakeUnionMainSearchUnion.eStep.INIT_SCENESTART:
			// SubStep 0 starts loading and SubStep 1 waits for it. On completion SubStep becomes 2
			// and setup continues in the same frame.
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

						// Exits only the switch. The callback and tutorial updates below still
						// run.
						break;
					}
					m_SubStep ++;
				}

				// Drops data no longer referenced, now that this scene holds its own assets.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
				
				//背景のロード
				GameObject rasource = (GameObject)UnityTool.Resources_Load("3D/VillageObject/vo_ew_bg/vo_union_bg");
				Model inst = Model.Create(rasource, "vo_cw_bg");
				// Stored for destruction at exit.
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
					// A new entry takes the collector from SetInitParam or creates one, and
					// records it in the resume. A resumed entry reuses the saved collector.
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
					// A resume that lacks a tutorial gets a new one, which is written back to it.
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
					// A new entry clears any earlier search name and sets the search request flag.
					// A resumed entry keeps its saved work data, including these fields.
					m_WorkData.m_UnionSearch_Name = null;
					m_WorkData.m_UnionSearch_Request = true;
				}
				else
				{
					m_WorkData = m_MyResume.m_WorkData;
				}
				
				//初期設定
				m_CallBack.Init(m_WorkData , m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);
				
				// m_CallBack has just been initialised with the chosen work data and collector.
				// The exit choices start cleared.
				m_Go_Return = false;
				m_Go_ViewUnion = false;
				m_Go_ViewUnion_UnionId = -2;
				m_ResultData_SearchUnion = null;
				
				//レジューム用のステップチェック
				if(m_MyResume.m_ResumeMode == false)
				{
					m_StepReq = MakeUnionMainSearchUnion.eStep.VIEW;
				}
				else
				{
					m_StepReq = MakeUnionMainSearchUnion.eStep.VIEW;
				}
				
				//エラーチェック
				if(ComUser.MyUnionId >= 0)
				{
					// A user already in a union skips the search. For example, MyUnionId 5 goes
					// straight to EXIT_SCENECHANGE with m_Go_Return set, while a negative id
					// continues to VIEW.
					m_Go_Return = true;
					m_StepReq = MakeUnionMainSearchUnion.eStep.EXIT_SCENECHANGE;
					m_ResultData_SearchUnion = null;
				}
				
				// The init params have been consumed and are cleared so that a later entry does
				// not reuse them.
				ResetInitParam();
			}
			break;
		case MakeUnionMainSearchUnion.eStep.VIEW:
			// The search display is requested only at SubStep 0.
			if(m_SubStep == 0)
			{
				m_SubStep ++;
				m_ResultData_SearchUnion = new CallBackResultData();
				m_CallBack.Req_MakeUnionDisp_SearchUnion(m_ResultData_SearchUnion);
			}
			
			// Waits for any fade and for the display to finish. A result of Union_View records
			// result_id for the union info scene; anything else means go back.
			if(Fader.ChkFadeNow() == false)
			{//待ち処理
				if(m_CallBack.IsBusy_MakeUnionDisp_SearchUnion(true) == false)
				{//結果受取り
					if(m_ResultData_SearchUnion.scenechange == CallBackResultData.eSceneChange.Union_View)
					{
						m_Go_ViewUnion = true;
						m_Go_ViewUnion_UnionId = m_ResultData_SearchUnion.result_id;
					}
					else
					{
						m_Go_Return = true;
					}
					m_StepReq = MakeUnionMainSearchUnion.eStep.EXIT_SCENECHANGE;
					m_ResultData_SearchUnion = null;
				}
			}
			break;
			
		case MakeUnionMainSearchUnion.eStep.EXIT_SCENECHANGE:
			// Exit is held back each frame while the tutorial is busy.
			if(m_Tutorial != null && m_Tutorial.IsBusy() == true)
			{
				break;
			}
			
			//遷移先.
			m_Step = MakeUnionMainSearchUnion.eStep.NONE;
			// Both step fields are now NONE, so only an ERRORPAGE request below sets a new step.
			m_StepReq = MakeUnionMainSearchUnion.eStep.NONE;
			
			// Released first, before the collector and static textures, and then the asset
			// reference is ended.
			m_CallBack.Release();
			
			InstanceDeleter.SetFinish(ref m_LayoutItemCollector);
			
			//リソース破棄
			StaticTexturePackage.ClearAll();
			
			DataReferenceCounter.EndReference(m_DataReferenceItem);
			
			// Priority: the error page first, then a pending jump request (with m_MyResume for
			// later resume), then a return without a resume, then the union info view with the
			// chosen id.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				m_StepReq = MakeUnionMainSearchUnion.eStep.ERRORPAGE;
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
			// Reference cleared once the model is destroyed.
			m_InstanceRoot_GameObject = null;
			
			//カメラ設定をもとにもどす
			m_Main.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
			break;
			
		// Idle step; the machine remains here.
		case MakeUnionMainSearchUnion.eStep.ERRORPAGE:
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
			// A tutorial whose ContMainAfter returns false is dropped and no longer delays exit.
			if(m_Tutorial.ContMainAfter() == false)
			{
				m_Tutorial = null;
			}
		}
	}
}
