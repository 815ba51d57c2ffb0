/*
 * Runs one village sub-scene as a step machine that ContMain advances once per frame. NONE builds
 * or restores a MyResume record, INIT_SCENESTART loads asset bundles and picks the layout
 * collector, tutorial and work data, GETUNIONID waits for a network request, VIEW shows the main
 * display and waits for a choice, and EXIT_SCENECHANGE releases everything and requests the next
 * scene. MakeUnionCallBack owns a ComDisp2DDefaultCallBack hub and four display objects, registers
 * its own methods on the hub as delegates, and updates each display only while that display's flag
 * is set. Static hand-over values from SetInitParam are read once during INIT_SCENESTART and then
 * cleared.
 */
using UnityEngine;



//============================================================================

/// <summary>クランメイン 画面</summary>
public class MakeUnionMainView
{
	/// <summary>再開情報クラス</summary>
	public class MyResume : ComResume
	{
		/// <summary>
		/// Objects kept in the resume record, so that coming back to this scene reuses them instead
		/// of building new ones; INIT_SCENESTART fills them on a fresh entry and reads them on a
		/// resumed one.
		/// </summary>
		public LayoutItemCollector			m_LayoutItemCollector;
		public MakeUnionTutorial			m_Tutorial;
		public MakeUnionTool.MakeUnionWorkData	m_WorkData;
		/// <summary>
		/// Target of the default return branch in EXIT_SCENECHANGE; stays NONE until the NONE step
		/// sets it to the previous scene, or to HOME when no resume record is found.
		/// </summary>
		public VillageMain.eVilScene		m_ReturnScene			= VillageMain.eVilScene.NONE;
		public MyResume(string a_name) { m_Name = a_name; }
	}//public class MyResume : ComResume

	//------------------------------------------------------------

	/// <summary>通常工程</summary>
	public enum eStep : int
	{
		NONE = 0,
		INIT_SCENESTART,		//!< [[[非同期]]]下位シーンの初期化開始
		GETUNIONID,
		GETJOINREQUESTUNIONLIST,
		VIEW,					//!< [[[同期]]]
		EXIT_SCENECHANGE,		//!< [[[同期]]]シーン切り替え終了後に死活確認
		ERRORPAGE,//エラーページに遷移する
		NUM
	}//public enum eStep : int

	//------------------------------------------------------------

	//引き継ぎ用
	private static MakeUnionTutorial				s_InitParam_Tutorial			= null;
	/// <summary>
	/// Hand-over values written by SetInitParam; the constructor clears them through
	/// ResetInitParam, so they must be set after construction and before INIT_SCENESTART reads
	/// them.
	/// </summary>
	private static MakeUnionTool.MakeUnionWorkData	s_InitParam_WorkData			= null;

	//------------------------------------------------------------

	private VillageMain						m_Main				= null;
	private DataReferenceItem				m_DataReferenceItem	= null;//この画面・ポップアップ専用のリソース参照情報
	/// <summary>
	/// Created in the constructor, wired up by Init in INIT_SCENESTART and unwired by Release in
	/// EXIT_SCENECHANGE; its ContMain and ContGuiMain run every frame regardless of step.
	/// </summary>
	private MakeUnionCallBack				m_CallBack			= null;
	private MakeUnionTutorial				m_Tutorial			= null;
	private LayoutItemCollector				m_LayoutItemCollector	= null;
	private MyResume						m_MyResume			= null;

	// Request of next scene.
	private VillageMain.eVilScene			m_SceneId			= VillageMain.eVilScene.NUM;
	
	// Work data.
	private MakeUnionMainView.eStep			m_Step				= MakeUnionMainView.eStep.NONE;
	/// <summary>
	/// Steps change only by writing m_StepReq; ContMain copies it into m_Step at the start of the
	/// next call and resets m_SubStep, so a new step always begins on the following frame.
	/// </summary>
	private MakeUnionMainView.eStep			m_StepReq			= MakeUnionMainView.eStep.NONE;
	/// <summary>
	/// Phase counter inside the current step, reset to 0 on every step change.
	/// </summary>
	private int								m_SubStep			= 0;
	private bool							m_Go_Return			= false;
	private bool							m_Go_SearchUnion	= false;
	private bool							m_Go_JoinRequestUnion = false;
	private bool							m_Go_MyUnion		= false;
	/// <summary>
	/// -2 means no union chosen; GETUNIONID treats any id of 0 or more as membership, so the
	/// sentinel stays below that range.
	/// </summary>
	private long							m_Go_MyUnion_UnionId = -2L;
	
	// Temporary workspace.
	private CallBackResultData				m_ResultData_View	= null;
	
	/// <summary>
	/// Shared with the network request and with every display; the GETUNIONID request writes
	/// m_UnionId here.
	/// </summary>
	private MakeUnionTool.MakeUnionWorkData	m_WorkData			= null;


	/// <summary>
	/// Background model created in VIEW and destroyed in EXIT_SCENECHANGE.
	/// </summary>
	private GameObject						m_InstanceRoot_GameObject	= null;

	//------------------------------------------------------------

	//============================================================================



	// Constructor.
	public MakeUnionMainView(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		// Clears hand-over values left from an earlier entry, so any SetInitParam meant for this
		// instance has to follow construction.
		MakeUnionMainView.ResetInitParam();

		// Set data.
		m_Main	= a_main;
		// Calling base.ToString() on an object returns the full type name, which labels this
		// reference set.
		m_DataReferenceItem = new DataReferenceItem(base.ToString());
		// Each texture pack is listed with its matching uv list, followed by the layout templates;
		// the whole set is counted in the NONE step and released in EXIT_SCENECHANGE.
		m_DataReferenceItem.Add("sel_unit_base_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("sel_unit_base_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,	true);
		m_DataReferenceItem.Add("union_pack",					DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("union_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile,	true);
		m_DataReferenceItem.Add("common_hd_pack",				DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist",		DataReferenceItem.Type.AssetBundle_UvListFile,	true);
		m_DataReferenceItem.Add("common_emb_ico_pack",			DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("common_emb_ico_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile,	true);
		m_DataReferenceItem.Add("sel_list_pack",				DataReferenceItem.Type.AssetBundle_Texture,		true);
		m_DataReferenceItem.Add("sel_list_pack_uvlist",			DataReferenceItem.Type.AssetBundle_UvListFile,	true);
		m_DataReferenceItem.Add("union2_menu_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("union2_pop_on_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("union2_pop_off_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("union2_mk_base_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("sel_unit_base_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("list_mask_layout",					DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("list_sub_srch_uni_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("common_hd_bt_back_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem,	true);
		m_DataReferenceItem.Add("common_hd_bt_close_s_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem,	true);

		m_SceneId		= a_sceneid;

		// Scene mode makes FadeCheck report the FADEKEY_VIEW fade-in and the FADEKEY_FADEOUT
		// fade-out as handled.
		m_CallBack				= new MakeUnionCallBack(MakeUnionCallBack.eMode.Scene);
		m_LayoutItemCollector	= null;
		m_Tutorial				= null;
		m_MyResume				= null;

		// Work data.
		m_Step				= MakeUnionMainView.eStep.NONE;
		m_StepReq			= MakeUnionMainView.eStep.NONE;
		m_SubStep			= 0;
		m_Go_Return			= false;
		m_Go_SearchUnion	= false;
		m_Go_JoinRequestUnion = false;
		m_Go_MyUnion		= false;
		m_Go_MyUnion_UnionId = -2L;
		
		// Temporary workspace.
		m_ResultData_View	= null;

		m_WorkData			= null;

		m_InstanceRoot_GameObject = null;
	}

	//-----------------------------------------

	/// <summary>引き継ぎ用データ設定</summary>
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, MakeUnionTutorial a_tutorial, MakeUnionTool.MakeUnionWorkData a_workdata)
	{
		// Called by another scene before switching here; the three objects then replace newly
		// built ones on a fresh (non-resume) entry.
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial			= a_tutorial;
		s_InitParam_WorkData			= a_workdata;
	}//public static void SetInitParam(...)

	/// <summary>引き継ぎ用データ初期化</summary>
	public static void ResetInitParam()
	{
		// Called from the constructor and again at the end of INIT_SCENESTART, so hand-over values
		// are used by one entry only.
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial			= null;
		s_InitParam_WorkData			= null;
	}//public static void ResetInitParam()

	//============================================================================

	private static LayoutItemCollector s_InitParam_LayoutItemCollector = null;


	//============================================================================

	~MakeUnionMainView()
	{
	}

	//------------------------------------------------------------

	public void ContChangeScene()
	{
		// Garbage collection is forced on every platform except Android; asset unloading runs
		// everywhere.
		ResourceManager.Instance.UnloadUnusedAssets();
		if(!AppEnv.ChkAndroid()) UnityTool.GC_Collect(this.GetType().FullName, false);
	}

	//------------------------------------------------------------

	public void PreLoad()
	{
		// The reference is started before the preload set is registered, so the counted data is
		// not treated as unused while it loads.
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}

	//------------------------------------------------------------

	public void ContGuiMain()
	{
		// Forwards GUI updates; the callback object itself only forwards to displays whose flags
		// are set.
		if(m_CallBack != null) m_CallBack.ContGuiMain();
	}

	//------------------------------------------------------------

	public void ContMain()
	{
		// Set Step.
		if(m_Step != m_StepReq)
		{
			// Applying the request here, before the switch, is what makes every step change take
			// effect one frame after it was requested.
			m_Step = m_StepReq;
			m_SubStep = 0;
		}

		// Check jump.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if(m_Step != eStep.ERRORPAGE){
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();//エラーページへのページ遷戦要求(内部で、エラーリクエストの覗き見をしているので、エラーページの場合はチェックしない)
		}

		// [Sequence did end AssetBundle retry dialog sequence when its dialog displays because Fader finishes first.]
		// Meanwhile, Fader is disabled until its dialog finishes.
		if(URLRequestManager.RetryDialogFg == true)
		{
			// Keeps the fader off while a network retry dialog is open, so the fade cannot end the
			// sequence before the dialog closes.
			Fader.MustDisable = true;
		}

		// Main.
		switch(m_Step)
		{
		// Start scene.
		case eStep.NONE:
			// Check rsume data.
			if(ComResumeVillageCurrent.s_NewScene_Mode == true)
			{
				// Fresh entry: the resume is named after the previous scene, and leaving through
				// the return branch goes back to that scene.
				m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode = false;
				m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
			}
			else
			{
				// Resumed entry: the last stored record is taken and removed from the stack; its
				// objects are reused in INIT_SCENESTART.
				m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				if(m_MyResume != null)
				{
					m_MyResume.m_ResumeMode = true;
				}
				else
				{
					// No record available: a placeholder whose return target is HOME, and the
					// village map is flagged for reload.
					m_MyResume = new MyResume("ERROR");
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					m_Main.VilMapLoadReq = true;
				}
			}

			// Reference data.
			DataReferenceCounter.StartReference(m_DataReferenceItem);
			m_Main.SetModelDisp(false);

			// Next module.
			m_StepReq = MakeUnionMainView.eStep.INIT_SCENESTART;
			break;

		// Init scene.
		case MakeUnionMainView.eStep.INIT_SCENESTART:
			// Sub-step 0 starts the bundle load; sub-step 1 polls it. On the frame loading
			// finishes, control falls through to the creation code below in that same frame.
			if(m_SubStep == 0)
			{
				// Load asset bundles.
				m_DataReferenceItem.LoadAssetBundle_Start();
				m_SubStep++;
			}else{
				if(m_SubStep == 1){
					// Still loading: break keeps sub-step 1, so polling repeats next frame and the
					// creation code is not reached yet.
					if(!m_DataReferenceItem.LoadAssetBundle_Update())
					{
						if(AssetBundleData.RetryDialogFg == true)
						{
							Fader.MustDisable = true;
						}
						break;
					}
					m_SubStep++;
				}

				// Unload.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);

				// Create.
				if(m_MyResume.m_ResumeMode == false)
				{
					// Fresh entry uses the hand-over collector if one was given, otherwise a new
					// one; either way it is stored in the resume for later reuse. A resumed entry
					// takes the stored one.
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
						m_Tutorial				= new MakeUnionTutorial(m_LayoutItemCollector);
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
					// A resumed record with no tutorial gets a new one, which is stored back into
					// the record.
					if(m_Tutorial == null)
					{
						m_Tutorial = new MakeUnionTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}

				if(m_MyResume.m_ResumeMode == false)
				{
					if(s_InitParam_WorkData == null)
					{
						m_WorkData			= new MakeUnionTool.MakeUnionWorkData();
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

				// CallBack.
				m_CallBack.Init(m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);

				// Work data.
				m_Go_Return			= false;
				m_Go_SearchUnion	= false;
				m_Go_JoinRequestUnion = false;
				m_Go_MyUnion		= false;
				m_Go_MyUnion_UnionId = -2L;
				
				// Temporary workspace.
				m_ResultData_View	= null;

				// Next module.
				if(m_MyResume.m_ResumeMode == false)
				{
					// Both branches lead to GETUNIONID, so resumed and fresh entries query the
					// server the same way.
					m_StepReq = MakeUnionMainView.eStep.GETUNIONID;
				}
				else
				{
					m_StepReq = MakeUnionMainView.eStep.GETUNIONID;
				}

				// Reset.
				MakeUnionMainView.ResetInitParam();
			}
			break;

		//--------------------------------
		// [[[非同期]]]サーバサイドの情報をチェック
		case eStep.GETUNIONID:
			{
				// The request is sent only once, in sub-step 0; polling below runs on that frame
				// and on every later frame until the network is idle.
				if(m_SubStep == 0){
					m_SubStep++;
					m_CallBack.Req_MakeUnionNet_GetUnionId(new CallBackResultData(), m_WorkData);

				}
				if(m_CallBack.IsBusy_Net() == false){
					// Marks the id as fetched in the shared work data.
					m_WorkData.m_Need_UnionId = false;

					// Example: m_UnionId 12 sends the flow to the union info scene with id 12; -1
					// leads on to the list step and then VIEW.
					if( 0L <= m_WorkData.m_UnionId ){
						m_Go_MyUnion = true;
						m_Go_MyUnion_UnionId = m_WorkData.m_UnionId;
						//クラン情報がノンブロッキングで取れたのでMyUnion画面に遷移
						// Enable scene change.
						m_StepReq = MakeUnionMainView.eStep.EXIT_SCENECHANGE;
					}else{
						m_StepReq = MakeUnionMainView.eStep.GETJOINREQUESTUNIONLIST;
					}
				}
			}
			break;

		case eStep.GETJOINREQUESTUNIONLIST:
			//今回参加リクエストを行うクランのリストを更新する処理は入っていない．
			m_StepReq = MakeUnionMainView.eStep.VIEW;
			break;

		// [[[同期]]]
		case MakeUnionMainView.eStep.VIEW:
			// Sub-step 0 runs once: it places the background model, switches the camera animation
			// and starts the main display.
			if(m_SubStep == 0)
			{
				m_SubStep ++;

				// ロビーの置物だかを出しておく
				UnityEngine.GameObject _inst_obj = (UnityEngine.GameObject)UnityTool.Resources_Load("3D/VillageObject/vo_ew_bg/vo_union_bg");
				Model _model = Model.Create(_inst_obj, "vo_cw_bg");
				m_InstanceRoot_GameObject = _model.gameObject;
				_model.Enable	= true;
				// The model goes on layer 13 at the world origin; the root object is kept so
				// EXIT_SCENECHANGE can destroy it.
				_model.Layer	= 13;
				_model.Position	= UnityEngine.Vector3.zero;

				//カメラのアニメーションをcw_camに変更する
		        m_Main.MapModel.CamAnimeCont.InitStart(new string[]{"cw_cam"}, "3D/Animation/anim/cw/", string.Empty);
		        m_Main.MapModel.CamAnimeCont.SetCameraAnim(0, null, 0f, false);
		        m_Main.MapModel.CamAnimeCont.SetParentRoot(UnityEngine.Vector3.zero, UnityEngine.Vector3.zero);

				// Req.
				m_ResultData_View = new CallBackResultData();
				m_CallBack.Req_MakeUnionDisp_View(m_ResultData_View);
			}

			// Waits until both the fade and the display are done; the display's scenechange result
			// then selects exactly one go flag, and any other value means return.
			if(Fader.ChkFadeNow() == false && m_CallBack.IsBusy_MakeUnionDisp_View(true) == false)
			{
				if(m_ResultData_View.scenechange == CallBackResultData.eSceneChange.MakeUnion_SearchUnion)
				{
					m_Go_SearchUnion = true;
				}
				else if(m_ResultData_View.scenechange == CallBackResultData.eSceneChange.MakeUnion_JoinRequestUnion)
				{
					m_Go_JoinRequestUnion = true;
				}
				else if(m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Union_ViewMyUnion)
				{
					m_Go_MyUnion = true;
					m_Go_MyUnion_UnionId = m_WorkData.m_UnionId;
				}
				else
				{
					m_Go_Return = true;
				}
				
				// Enable scene change.
				m_StepReq = MakeUnionMainView.eStep.EXIT_SCENECHANGE;

				// Delete.
				m_ResultData_View = null;
			}
			break;

		// [[[同期]]]
		case MakeUnionMainView.eStep.EXIT_SCENECHANGE:
			// Check tutorial.
			if(m_Tutorial != null)
			{
				// A busy tutorial holds the whole exit; the check repeats each frame until the
				// tutorial is free.
				if(m_Tutorial.IsBusy() == true)
				{
					break;
				}
			}

			// Reset.
			m_Step		= MakeUnionMainView.eStep.NONE;
			m_StepReq	= MakeUnionMainView.eStep.NONE;

			// Release.
			m_CallBack.Release();

			// Release.
			InstanceDeleter.SetFinish( ref m_LayoutItemCollector );

			// Clear static texture.
			StaticTexturePackage.ClearAll();

			// Release reference.
			DataReferenceCounter.EndReference(m_DataReferenceItem);

			// エラーページへの遷移を優先する
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){
				m_StepReq = MakeUnionMainView.eStep.ERRORPAGE;

			// Change scene.
			}else if(ComDisp2DJumpSceneRequest.IsRequest())
			{
				// A jump request takes the target scene from the request and passes the resume
				// record, so this scene can be restored later.
				m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume);//スイッチ構文を書く必要を廃止
			}

			else if(m_Go_Return == true)
			{
				// The return path passes no resume record, unlike the other scene requests in this
				// chain.
				m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false);
			}
			else if(m_Go_SearchUnion == true)
			{
				// Hands the same collector, tutorial and work data to the next scene and passes
				// the resume record with the request.
				MakeUnionMainSearchUnion.SetInitParam(m_LayoutItemCollector, m_Tutorial, m_WorkData);
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAKEUNION_SEARCHUNION, true, m_MyResume);
			}
			else if(m_Go_JoinRequestUnion == true)
			{
				MakeUnionMainJoinRequestUnion.SetInitParam(m_LayoutItemCollector, m_Tutorial, m_WorkData);
				m_Main.SetVilSceneReq(VillageMain.eVilScene.MAKEUNION_JOINREQUESTUNION, true, m_MyResume);
			}
			else if(m_Go_MyUnion == true)
			{
				// The union info scene receives a new work object that carries only the id; HOME
				// is recorded as its custom previous scene.
				UnionTool.UnionWorkData work = new UnionTool.UnionWorkData();
				work.m_UnionId = m_Go_MyUnion_UnionId;
				UnionMainInfo.SetInitParam( null, null, work, false );
				m_Main.VilSceneCustomOld = VillageMain.eVilScene.HOME;
				m_Main.SetVilSceneReq(VillageMain.eVilScene.UNION_INFO);
			}

			//------------------------------


			AssetBundleData.SetDeleteAll(false);
			ResourceManager.Instance.UnloadUnusedAssets();

			UnityTool.GC_Collect(this.GetType().FullName, false);

			// Removes the background model created in VIEW; the null check covers exits that never
			// reached VIEW, such as a union found in GETUNIONID.
			if(m_InstanceRoot_GameObject != null){
				GameObject.Destroy( m_InstanceRoot_GameObject );
			}
			m_InstanceRoot_GameObject = null;


			// Returns the map camera to CONSTRUCT mode, undoing the cw_cam switch made in VIEW.
			m_Main.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
			break;
		
		
		
		
		// The error page step does nothing and waits for the error-page jump to take over.
		case eStep.ERRORPAGE:
			break;


		}//switch(m_Step)


		// Update CallBack.
		bool uic_flag = true;
		// Runs every frame, including after Release; by then the inner hub, displays and touch
		// reference are null, so the null checks skip every part of the update.
		if(m_CallBack != null) m_CallBack.ContMain(uic_flag);


		// Tutorial.
		if(m_Tutorial != null)
		{
			// Once ContMainAfter returns false the tutorial is dropped and no longer blocks
			// EXIT_SCENECHANGE.
			if(m_Tutorial.ContMainAfter() == false) m_Tutorial = null;
		}
	}//public void ContMain()
}//public class MakeUnionMainView







//=========================================================
/// <summary>
/// Main CallBack.
/// </summary>
public class MakeUnionCallBack
{
	/// <summary>View.</summary>
	public enum eMode : int
	{
		Scene = 0,			// For scene.
		Window,				// For window.
	}//public enum eMode : int
	/// <summary>
	/// Only Scene mode answers fade keys in FadeCheck; Window mode leaves every result unchanged.
	/// </summary>
	private eMode							m_Mode					= eMode.Scene;

	/// <summary>
	/// Hub shared by all four displays; it is null until Init and again after Release, so the
	/// forwarding methods below must run only in between.
	/// </summary>
	private ComDisp2DDefaultCallBack		m_CallBack				= null;
	
	// Sound.
	private VillageSoundMain				m_VillageSoundMain		= null;
	
	// Touch.
	private Layout2TouchManager				m_TouchManager			= null;
	/// <summary>
	/// When true, ContMain updates the touch manager and clears its check list each frame; the
	/// scene passes false.
	/// </summary>
	private bool							m_TouchManager_UpdateFlag	= false;

	private MakeUnionDispView				m_MakeUnionDisp_View		= null;
	/// <summary>
	/// Each display flag turns true when its DispStart accepts a request and then takes the
	/// display's ContMain return value each frame, so a display that returns false stops being
	/// updated.
	/// </summary>
	private bool							m_MakeUnionDisp_View_Flag	= false;

	private MakeUnionDispMakeWindow				m_MakeUnionDisp_MakeWindow			= null;
	private bool							m_MakeUnionDisp_MakeWindow_Flag		= false;

	private MakeUnionDispSearchUnion				m_MakeUnionDisp_SearchUnion			= null;
	private bool							m_MakeUnionDisp_SearchUnion_Flag		= false;

	private MakeUnionDispJoinRequestUnion				m_MakeUnionDisp_JoinRequestUnion			= null;
	private bool							m_MakeUnionDisp_JoinRequestUnion_Flag		= false;

	// Constructor.
	public MakeUnionCallBack(eMode a_mode)
	{
		m_Mode					= a_mode;
		m_CallBack				= null;
		m_VillageSoundMain		= null;
		m_TouchManager			= null;
		m_MakeUnionDisp_View					= null;
		m_MakeUnionDisp_View_Flag				= false;
		m_MakeUnionDisp_MakeWindow					= null;
		m_MakeUnionDisp_MakeWindow_Flag				= false;
		m_MakeUnionDisp_SearchUnion					= null;
		m_MakeUnionDisp_SearchUnion_Flag				= false;
		m_MakeUnionDisp_JoinRequestUnion					= null;
		m_MakeUnionDisp_JoinRequestUnion_Flag				= false;
	}

	//---------------------------------------------------------

	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		// Delegate target registered on the hub; it writes this object's touch manager into the
		// caller's variable.
		a_touchmanager = m_TouchManager;
	}
	
	//---------------------------------------------------------

	/// <summary>通信中判定</summary>
	public bool IsBusy_Net()
	{
		// Forwards to the hub, so it fails if called before Init or after Release.
		return m_CallBack.IsBusy_Net();
	}

	/// <summary>所属クランID取得 開始</summary>
	public void Req_MakeUnionNet_GetUnionId(CallBackResultData a_resultdata, MakeUnionTool.MakeUnionWorkData a_workdata)
	{
		// The hub sends the request and fills a_workdata; completion is polled through IsBusy_Net.
		m_CallBack.Req_MakeUnionNet_GetUnionId(a_resultdata, a_workdata);
	}

	/// <summary>参加リクエスト用クランのリスト 開始</summary>
	public void Req_MakeUnionNet_GetJoinRequestUnionList(CallBackResultData a_resultdata, MakeUnionTool.MakeUnionWorkData a_workdata)
	{
		m_CallBack.Req_MakeUnionNet_GetJoinRequestUnionList(a_resultdata, a_workdata);
	}

	/// <summary>
	/// Returns true and flags the display only when DispStart accepts; a missing display or a
	/// refused start returns false and leaves the flag as it was.
	/// </summary>
	public bool Req_MakeUnionDisp_View(CallBackResultData a_resultdata)
	{
		if(m_MakeUnionDisp_View != null)
		{
			if(m_MakeUnionDisp_View.DispStart(a_resultdata) == true)
			{
				m_MakeUnionDisp_View_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	/// <summary>
	/// A missing display counts as not busy, so a caller waiting on it moves on at once.
	/// </summary>
	public bool IsBusy_MakeUnionDisp_View(bool a_complete_stop)
	{
		if(m_MakeUnionDisp_View != null)
		{
			if(m_MakeUnionDisp_View.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	
	/// <summary>
	/// Does nothing when the display has not been created.
	/// </summary>
	public void MustDisableEvent_MakeUnionDisp_View(bool a_flag)
	{
		if(m_MakeUnionDisp_View != null)
		{
			m_MakeUnionDisp_View.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	/// <summary>
	/// Same accept-and-flag rule as the View request, for the make window display.
	/// </summary>
	public bool Req_MakeUnionDisp_MakeWindow(CallBackResultData a_resultdata)
	{
		if(m_MakeUnionDisp_MakeWindow != null)
		{
			if(m_MakeUnionDisp_MakeWindow.DispStart(a_resultdata) == true)
			{
				m_MakeUnionDisp_MakeWindow_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	/// <summary>
	/// Not busy when the display is missing.
	/// </summary>
	public bool IsBusy_MakeUnionDisp_MakeWindow(bool a_complete_stop)
	{
		if(m_MakeUnionDisp_MakeWindow != null)
		{
			if(m_MakeUnionDisp_MakeWindow.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	
	public void MustDisableEvent_MakeUnionDisp_MakeWindow(bool a_flag)
	{
		if(m_MakeUnionDisp_MakeWindow != null)
		{
			m_MakeUnionDisp_MakeWindow.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	/// <summary>
	/// Same accept-and-flag rule as the View request, for the search display.
	/// </summary>
	public bool Req_MakeUnionDisp_SearchUnion(CallBackResultData a_resultdata)
	{
		if(m_MakeUnionDisp_SearchUnion != null)
		{
			if(m_MakeUnionDisp_SearchUnion.DispStart(a_resultdata) == true)
			{
				m_MakeUnionDisp_SearchUnion_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public bool IsBusy_MakeUnionDisp_SearchUnion(bool a_complete_stop)
	{
		if(m_MakeUnionDisp_SearchUnion != null)
		{
			if(m_MakeUnionDisp_SearchUnion.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	
	public void MustDisableEvent_MakeUnionDisp_SearchUnion(bool a_flag)
	{
		if(m_MakeUnionDisp_SearchUnion != null)
		{
			m_MakeUnionDisp_SearchUnion.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	/// <summary>
	/// Same accept-and-flag rule as the View request, for the join request display.
	/// </summary>
	public bool Req_MakeUnionDisp_JoinRequestUnion(CallBackResultData a_resultdata)
	{
		if(m_MakeUnionDisp_JoinRequestUnion != null)
		{
			if(m_MakeUnionDisp_JoinRequestUnion.DispStart(a_resultdata) == true)
			{
				m_MakeUnionDisp_JoinRequestUnion_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}

	public bool IsBusy_MakeUnionDisp_JoinRequestUnion(bool a_complete_stop)
	{
		if(m_MakeUnionDisp_JoinRequestUnion != null)
		{
			if(m_MakeUnionDisp_JoinRequestUnion.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	
	public void MustDisableEvent_MakeUnionDisp_JoinRequestUnion(bool a_flag)
	{
		if(m_MakeUnionDisp_JoinRequestUnion != null)
		{
			m_MakeUnionDisp_JoinRequestUnion.SetMustDisableEvent(a_flag);
		}
		else
		{
		}
	}

	//---------------------------------------------------------

	// Initialize.
	public void Init
	(
		MakeUnionTool.MakeUnionWorkData 		a_workdata,
		LayoutItemCollector					a_layoutitemcollector,
		Layout2TouchManager					a_touchmanager,
		bool								a_touchmanager_updateflag,
		VillageSoundMain					a_villagesoundmain
	)
	{
		// Assign.
		m_VillageSoundMain		= a_villagesoundmain;

		// Assign.
		m_TouchManager			= a_touchmanager;
		// The flag is stored for ContMain; when true the manager is also enabled here.
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if(a_touchmanager_updateflag == true) m_TouchManager.Enable = true;

		// Create.
		m_CallBack = new ComDisp2DDefaultCallBack();

		// The hub gets the collector before any display is built from it.
		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		
		// Set.
		m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
		// These delegates let the hub ask this object about fades, sounds and the touch manager.
		m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
		m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));

		// Set.
		m_CallBack.SetCallBack_MakeUnionDisp_View(new ComDisp2DDefaultCallBack.CallBackType_Req_MakeUnionDisp_View(this.Req_MakeUnionDisp_View), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_MakeUnionDisp_View));
		// Each display is registered on the hub before it is built with the same hub; the make
		// window display gets layer index 1, and the other three share index 0.
		m_MakeUnionDisp_View = new MakeUnionDispView(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));

		// Init.
		m_MakeUnionDisp_View.InitStart();
		// Displays start unflagged and are only updated after a Req_ call accepts.
		m_MakeUnionDisp_View_Flag = false;

		// Set.
		m_CallBack.SetCallBack_MakeUnionDisp_MakeWindow(new ComDisp2DDefaultCallBack.CallBackType_Req_MakeUnionDisp_MakeWindow(this.Req_MakeUnionDisp_MakeWindow), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_MakeUnionDisp_MakeWindow));
		m_MakeUnionDisp_MakeWindow = new MakeUnionDispMakeWindow(a_workdata, m_CallBack, LayoutDataTool.GetLayer(1, Render2DManager.eLayer.BOTTOM));

		// Init.
		m_MakeUnionDisp_MakeWindow.InitStart();
		m_MakeUnionDisp_MakeWindow_Flag = false;

		// Set.
		m_CallBack.SetCallBack_MakeUnionDisp_SearchUnion(new ComDisp2DDefaultCallBack.CallBackType_Req_MakeUnionDisp_SearchUnion(this.Req_MakeUnionDisp_SearchUnion), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_MakeUnionDisp_SearchUnion));
		m_MakeUnionDisp_SearchUnion = new MakeUnionDispSearchUnion(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));

		// Init.
		m_MakeUnionDisp_SearchUnion.InitStart();
		m_MakeUnionDisp_SearchUnion_Flag = false;

		// Set.
		m_CallBack.SetCallBack_MakeUnionDisp_JoinRequestUnion(new ComDisp2DDefaultCallBack.CallBackType_Req_MakeUnionDisp_JoinRequestUnion(this.Req_MakeUnionDisp_JoinRequestUnion), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_MakeUnionDisp_JoinRequestUnion));
		m_MakeUnionDisp_JoinRequestUnion = new MakeUnionDispJoinRequestUnion(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));

		// Init.
		m_MakeUnionDisp_JoinRequestUnion.InitStart();
		m_MakeUnionDisp_JoinRequestUnion_Flag = false;
	}
	
	//---------------------------------------------------------

	// Release.
	public void Release()
	{
		// Assumes Init has run: every display is dereferenced without a null check. Each pairs an
		// unset on the hub with SetFinish on the display.
		m_CallBack.UnSetLayoutItemCollector();
		
		// Unset.
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();

		// Unset.
		m_CallBack.UnSetCallBack_MakeUnionDisp_View();

		// Finish.
		m_MakeUnionDisp_View.SetFinish();
		m_MakeUnionDisp_View = null;
		m_MakeUnionDisp_View_Flag = false;

		// Unset.
		m_CallBack.UnSetCallBack_MakeUnionDisp_MakeWindow();

		// Finish.
		m_MakeUnionDisp_MakeWindow.SetFinish();
		m_MakeUnionDisp_MakeWindow = null;
		m_MakeUnionDisp_MakeWindow_Flag = false;

		// Unset.
		m_CallBack.UnSetCallBack_MakeUnionDisp_SearchUnion();

		// Finish.
		m_MakeUnionDisp_SearchUnion.SetFinish();
		m_MakeUnionDisp_SearchUnion = null;
		m_MakeUnionDisp_SearchUnion_Flag = false;

		// Unset.
		m_CallBack.UnSetCallBack_MakeUnionDisp_JoinRequestUnion();

		// Finish.
		m_MakeUnionDisp_JoinRequestUnion.SetFinish();
		m_MakeUnionDisp_JoinRequestUnion = null;
		m_MakeUnionDisp_JoinRequestUnion_Flag = false;

		// Release.
		m_CallBack = null;
		
		// Release.
		// Do not destroy TouchManager.
		m_VillageSoundMain = null;
		// The touch manager is only unreferenced, not destroyed; its owner keeps it.
		m_TouchManager			= null;
	}
	
	//---------------------------------------------------------

	public void ContGuiMain()
	{
		
		// GUI updates go only to displays that are flagged and still exist.
		if(m_MakeUnionDisp_View_Flag == true)
		{
			if(m_MakeUnionDisp_View != null)
			{
				m_MakeUnionDisp_View.ContGuiMain();
			}
		}

		if(m_MakeUnionDisp_MakeWindow_Flag == true)
		{
			if(m_MakeUnionDisp_MakeWindow != null)
			{
				m_MakeUnionDisp_MakeWindow.ContGuiMain();
			}
		}

		if(m_MakeUnionDisp_SearchUnion_Flag == true)
		{
			if(m_MakeUnionDisp_SearchUnion != null)
			{
				m_MakeUnionDisp_SearchUnion.ContGuiMain();
			}
		}

		if(m_MakeUnionDisp_JoinRequestUnion_Flag == true)
		{
			if(m_MakeUnionDisp_JoinRequestUnion != null)
			{
				m_MakeUnionDisp_JoinRequestUnion.ContGuiMain();
			}
		}

	}		

	//---------------------------------------------------------

	public void ContMain(bool a_uic_flag)
	{
		// Network processing on the hub runs before the displays, so displays see this frame's
		// network results.
		bool uic_flag = a_uic_flag;
		
		// CallBack.
		if(m_CallBack != null) m_CallBack.ContNetMain();
		
		
		
		if(m_MakeUnionDisp_View_Flag == true)
		{
			if(m_MakeUnionDisp_View != null)
			{
				// The flag is overwritten by the return value; false ends updates for this display
				// until it is requested again.
				m_MakeUnionDisp_View_Flag = m_MakeUnionDisp_View.ContMain(uic_flag);
			}
		}

		if(m_MakeUnionDisp_MakeWindow_Flag == true)
		{
			if(m_MakeUnionDisp_MakeWindow != null)
			{
				m_MakeUnionDisp_MakeWindow_Flag = m_MakeUnionDisp_MakeWindow.ContMain(uic_flag);
			}
		}

		if(m_MakeUnionDisp_SearchUnion_Flag == true)
		{
			if(m_MakeUnionDisp_SearchUnion != null)
			{
				m_MakeUnionDisp_SearchUnion_Flag = m_MakeUnionDisp_SearchUnion.ContMain(uic_flag);
			}
		}

		if(m_MakeUnionDisp_JoinRequestUnion_Flag == true)
		{
			if(m_MakeUnionDisp_JoinRequestUnion != null)
			{
				m_MakeUnionDisp_JoinRequestUnion_Flag = m_MakeUnionDisp_JoinRequestUnion.ContMain(uic_flag);
			}
		}

		
		// Update touch.
		if(m_TouchManager != null && m_TouchManager_UpdateFlag == true)
		{
			// The check list is cleared after Update, so touch checks do not carry into the next
			// frame.
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}

	//---------------------------------------------------------

	// Callback(Fade).
	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		// When an error page is pending, a fade-in request returns at once and leaves a_out_result
		// as the caller set it.
		if(a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ){//エラーページ強制遷移フラグが発火した場合はフェードを行わない
			return;
		}

		// Example: fade-in with FADEKEY_VIEW or fade-out with FADEKEY_FADEOUT sets the result to
		// true; any other key, or Window mode, leaves it unchanged.
		if(m_Mode == eMode.Scene)
		{
			// FadeIn.
			if(a_in == true)
			{
				switch(a_fade_key)
				{
				case "FADEKEY_VIEW":
					a_out_result = true;
					break;
				}
			}
			// FadeOut.
			else
			{
				switch(a_fade_key)
				{
				case "FADEKEY_FADEOUT":
					a_out_result = true;
					break;
				}
			}
		}

		else
		{
		}
	}

	//---------------------------------------------------------

	// Callback(Sound).
	public void PlaySound(CallBackSoundData a_sounddata)
	{
		// A null sound request is ignored; the sound data plays itself through the village sound
		// object.
		if(a_sounddata != null)
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}
}
