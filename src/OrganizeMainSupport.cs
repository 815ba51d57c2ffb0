/*
 * Runs the scene that edits support slots in the organize screen, driven frame by frame from
 * VillageMain through ContMain, ContGuiMain, PreLoad and ContChangeScene. ContMain is a step
 * machine: steps requested through m_StepReq take effect at the start of the next call and reset
 * m_SubStep. Startup loads the registered asset bundles, then either builds fresh working objects
 * or restores them from a MyResume popped off ComResumeVillageCurrent. While the view runs,
 * OrganizeCallBack does the display and input. On exit, the scene either commits the support data
 * and returns, or hands the state to the selection-list scene, which can later resume this one.
 */
using System ;

public class OrganizeMainSupport 
{
	/// <summary>
	/// State kept across scene changes so the scene can rebuild itself on resume. It is pushed
	/// through SetVilSceneReq and read back with ComResumeVillageCurrent.GetLastMyResume.
	/// </summary>
	public class MyResume : ComResume
	{
		public LayoutItemCollector		m_LayoutItemCollector = null;
		public OrganizeTutorial			m_Tutorial            = null;
		public OrganizeTool.OrganizeWorkData	m_WorkData            = null;
		public SelListTool.SelListWorkData		m_SelList_WorkData    = null;

		/// <summary>
		/// Set to "Go_SelectSupportList" before jumping to the selection list, so that on resume
		/// INIT_SCENESTART merges the list's choices. Every other exit sets it to empty.
		/// </summary>
		public string m_ReturnFrom = null;

		/// <summary>
		/// Scene requested when the user leaves normally; in the error case it is HOME.
		/// </summary>
		public VillageMain.eVilScene	m_ReturnScene = VillageMain.eVilScene.NONE;
	
		public MyResume(string a_name)
		{
			m_Name = a_name;
		}
	}
	
	/// <summary>
	/// NUM is a count sentinel; ERRORPAGE is an idle step entered after an error-page jump request.
	/// </summary>
	public enum eStep
	{
		NONE          = 0,
		
		INIT_SCENESTART   ,
		VIEW              ,
		
		EXIT_SCENECHANGE  ,
		
		
		
		ERRORPAGE         ,

		NUM               ,
	};
	

		
	/*
	 * メンバー変数
	 */
	
	private VillageMain m_Main = null;
	
	/// <summary>
	/// Lists the bundles and layouts this scene needs; it is reference-counted from PreLoad or the
	/// NONE step until EXIT_SCENECHANGE.
	/// </summary>
	private DataReferenceItem	m_DataReferenceItem = null;

	private OrganizeCallBack		m_CallBack = null;
	private LayoutItemCollector		m_LayoutItemCollector = null;
	private OrganizeTutorial		m_Tutorial = null;

	/// <summary>
	/// Null until the NONE step of ContMain assigns it; later steps dereference it without checks.
	/// </summary>
	private MyResume			m_MyResume = null;


	/// <summary>
	/// m_Step is the step being run, and m_StepReq is the step asked for; ContMain copies one to
	/// the other at the start of a frame.
	/// </summary>
	private eStep					m_Step    = eStep.NONE;
	private eStep					m_StepReq = eStep.NONE;
	/// <summary>
	/// Progress inside the current step, reset to 0 on every step change.
	/// </summary>
	private int						m_SubStep = 0;
	private bool m_Go_Return = false;
	private bool m_Go_Home = false;
	/// <summary>
	/// Exit intent set in VIEW and read in EXIT_SCENECHANGE; the index is the support slot to edit,
	/// with -1 meaning none.
	/// </summary>
	private bool	m_Go_SelectSupportList = false;
	private int		m_Go_SelectSupportList_SupportIndex = -1;

	/// <summary>
	/// Filled by OrganizeCallBack while the support display is busy; VIEW reads scenechange and
	/// result_indexlist["supportindex"] from it.
	/// </summary>
	private CallBackResultData		m_ResultData_Support = null;

	private VillageMain.eVilScene	m_SceneId = VillageMain.eVilScene.NUM;

	private OrganizeTool.OrganizeWorkData	m_WorkData = null;
	private SelListTool.SelListWorkData		m_SelList_WorkData = null;








	
	/*
	 * メソッド
	 */
	
	public OrganizeMainSupport(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();

		// Clears any handed-over static parameters, so SetInitParam only takes effect when called
		// after this constructor and before INIT_SCENESTART runs.
		ResetInitParam();
		
		m_Main = a_main;

		// The final true on each Add is passed on unchanged; the bundles are loaded later by
		// LoadAssetBundle_Start and Update in INIT_SCENESTART.
		if(m_DataReferenceItem == null) m_DataReferenceItem = new DataReferenceItem(ToString());

		m_DataReferenceItem.Add("orga_pack"              , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("orga_pack_uvlist"       , DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("sel_unit_slot_pack"              , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("sel_unit_slot_pack_uvlist"       , DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_unit_pack"       , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("common_unit_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_hd_pack"         , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_num_pack"        , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("common_num_pack_uvlist" , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		m_DataReferenceItem.Add("ico_aigis_a01_pack"       , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack"       , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack"         , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack"         , DataReferenceItem.Type.AssetBundle_Texture   , true);
		m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist"  , DataReferenceItem.Type.AssetBundle_UvListFile, true);

		// Layout templates for the organize frames, the support window, the header and the
		// selection-list slot.
		m_DataReferenceItem.Add("orga_layout"       , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);
		m_DataReferenceItem.Add("orga_fr_layout"    , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);
		m_DataReferenceItem.Add("orga_fr_select_layout"    , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);
		m_DataReferenceItem.Add("orga_fr_blank_layout"    , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);
		m_DataReferenceItem.Add("orga_sup_base_layout"    , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);
		m_DataReferenceItem.Add("parts_sup_win_layout", DataReferenceItem.Type.Resource_ViewTemplateItem   , true);

		m_DataReferenceItem.Add("common_hd_bt_back_layout"             , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);
		m_DataReferenceItem.Add("common_hd_total_top_layout"           , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);



		m_DataReferenceItem.Add("sel_list_slot_unit_min_layout"    , DataReferenceItem.Type.Resource_ViewTemplateItem   , true);

		m_DataReferenceItem.Add("orga_swf_pack",        DataReferenceItem.Type.AssetBundle_FlashTexture , true);
		
		m_SceneId = a_sceneid;
		
		// Created here rather than in INIT_SCENESTART, so ContGuiMain and ContMain can forward to
		// it from the first frame; Init is called once the data is ready.
		m_CallBack = new OrganizeCallBack(OrganizeCallBack.eMode.Scene);
		
		m_LayoutItemCollector = null;
		m_Tutorial = null;
		
		m_MyResume = null;
		
		m_Step    = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;
		m_Go_Return = false;
		m_Go_Home   = false;
		m_Go_SelectSupportList = false;
		m_Go_SelectSupportList_SupportIndex = -1;
		
		m_ResultData_Support = null;

		m_WorkData = null;
		m_SelList_WorkData = null;
	}
	/// <summary>
	/// One-shot hand-over slots read on a fresh start in INIT_SCENESTART and cleared there by
	/// ResetInitParam; any slot left null makes the scene create its own object.
	/// </summary>
	private static LayoutItemCollector	s_InitParam_LayoutItemCollector = null;
	private static OrganizeTutorial s_InitParam_Tutorial = null;
	private static OrganizeTool.OrganizeWorkData	s_InitParam_WorkData = null;
	/// <summary>
	/// Lets a caller supply an existing collector, tutorial and work data for the next fresh start
	/// instead of new ones.
	/// </summary>
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, OrganizeTutorial a_tutorial, OrganizeTool.OrganizeWorkData a_workdata)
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

	~OrganizeMainSupport()
	{
	}
	
	
	
	/// <summary>
	/// Frees unused assets on scene change; the forced garbage collection is skipped when
	/// AppEnv.ChkAndroid() is true.
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();
		if(AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(GetType().FullName, false);
		}
	}
	
	/// <summary>
	/// Starts the reference count before ContMain does, so the listed data can be preloaded ahead
	/// of the scene.
	/// </summary>
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}
	
	public void ContGuiMain()
	{
		if(m_CallBack != null)
		{
			m_CallBack.ContGuiMain();
		}
	}
	
	/// <summary>
	/// Called once per frame; runs the current step, then always forwards to the callback and
	/// updates the tutorial.
	/// </summary>
	public void ContMain()
	{
		// 目標値をアップデート
		if(m_Step != m_StepReq)
		{
			// Applying the request here means a step set during one frame starts on the next frame
			// at sub-step 0.
			m_Step = m_StepReq;
			m_SubStep = 0;
		}
		
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// The error-page jump wait is only serviced outside ERRORPAGE, so it is not handled again
		// once the scene has moved there.
		if(m_Step != eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		// While the network retry dialog is up, the fader is forced off.
		if(URLRequestManager.RetryDialogFg) Fader.MustDisable = true;

		// 各ステップの処理
		switch(m_Step)
		{
			// --------------------
			// 初期化
			// --------------------
			case eStep.NONE:
				// A new entry gets a fresh resume that returns to the previous village scene;
				// otherwise the resume saved when this scene last left is taken off the stack.
				if( ComResumeVillageCurrent.s_NewScene_Mode  ) {
					m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
					m_MyResume.m_ResumeMode    = false;
					m_MyResume.m_ReturnScene   = m_Main.VilSceneOld;
					m_MyResume.m_ReturnFrom    = string.Empty;
				} else {
					m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();
					if( m_MyResume != null ) { 
						m_MyResume.m_ResumeMode = true;

					} else {
						// No saved state was found, so the scene falls back to a resume that exits
						// to HOME and asks for a map reload.
						m_MyResume = new MyResume("ERROR");
						m_MyResume.m_ResumeMode    = false;
						m_MyResume.m_ReturnScene   = VillageMain.eVilScene.HOME;
						m_Main.VilMapLoadReq = true;
					}
				}

				DataReferenceCounter.StartReference(m_DataReferenceItem);
				
				m_Main.SetModelDisp(false) ;
				m_StepReq = eStep.INIT_SCENESTART;
				break;
			
			case eStep.INIT_SCENESTART:
				// Sub-step 0 starts the bundle load. Sub-step 1 polls each frame until
				// LoadAssetBundle_Update returns true, then moves to 2 and carries on in the same
				// frame.
				if(m_SubStep == 0)
				{
					m_DataReferenceItem.LoadAssetBundle_Start();
					m_SubStep++;
				}
				else
				{
					if(m_SubStep == 1)
					{
						if(m_DataReferenceItem.LoadAssetBundle_Update() == false)
						{
							if(AssetBundleData.RetryDialogFg) Fader.MustDisable = true;
							break;
						}
						m_SubStep++;
					}
					// Runs after the bundles have loaded.
					DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
					
					// Fresh start: take each shared object from SetInitParam or create it, then
					// record it in the resume. Resume: reuse the objects stored in the resume.
					if( ! m_MyResume.m_ResumeMode ) {
						
						if( s_InitParam_LayoutItemCollector == null )
						{
							m_LayoutItemCollector = new LayoutItemCollector();
							m_LayoutItemCollector.SetMain(m_Main);
						}
						else
						{
							m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
						}
						m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
					} else {
						m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
					}

					if( ! m_MyResume.m_ResumeMode ) {
					
						if( s_InitParam_Tutorial == null )
						{
							m_Tutorial = new OrganizeTutorial(m_LayoutItemCollector);
						}
						else
						{
							m_Tutorial = s_InitParam_Tutorial;
						}
						m_MyResume.m_Tutorial = m_Tutorial;
					}
					else
					{
						// A resume can hold no tutorial, because the tutorial reference is dropped
						// when ContMainAfter ends it, so a new one is made and stored.
						m_Tutorial = m_MyResume.m_Tutorial;
						if( m_Tutorial == null ) {
							m_Tutorial = new OrganizeTutorial(m_LayoutItemCollector);
							m_MyResume.m_Tutorial = m_Tutorial;
						}
					}

					if( ! m_MyResume.m_ResumeMode ) {
						
						if( s_InitParam_WorkData == null )
						{
							m_WorkData = new OrganizeTool.OrganizeWorkData();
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

					// Needs the work data and collector chosen above, so it must run after them.
					m_CallBack.Init(m_WorkData, m_LayoutItemCollector, m_Main.TouchMgr, false, m_Main.SoundMain);
					
					m_Go_Return = false;
					m_Go_Home   = false;
					m_Go_SelectSupportList = false;
					m_Go_SelectSupportList_SupportIndex = -1;
					
					m_ResultData_Support = null;

					// On a fresh start the support data is marked to be loaded; on a resume the
					// existing work data is kept.
					if( ! m_MyResume.m_ResumeMode ) {

						m_SelList_WorkData = new SelListTool.SelListWorkData();
						m_MyResume.m_SelList_WorkData = m_SelList_WorkData;

						m_WorkData.m_Need_LoadSupport = true;

						// Flags the support tutorial when ChkTutoId(29) is false and the setting
						// is positive; the end of ContMain then reattaches the tutorial.
						if( ! ComTutorial.ChkTutoId( 29 ) )
						{
							if( OtherSettingsData.m_SettingParams[19][2] > 0 ) // サポート枠開放要求回数が0より
							{
								OrganizeTutorial.s_tutoreq_support = true;
							}
						}
					} else {
						// Coming back from the selection list, unless the list was cancelled, the
						// edited slot is replaced by the panels that carry a decide ID.
						if( m_MyResume.m_ReturnFrom == "Go_SelectSupportList" ) {
							m_SelList_WorkData = m_MyResume.m_SelList_WorkData;
							if( m_SelList_WorkData.m_IsCancel == false ) {
								int wSupportIndex = m_WorkData.m_Current_Suppor_ListIndex;
								m_WorkData.m_SupportList[wSupportIndex].Clear();
								// A panel with a weapon panel contributes that panel's parameters;
								// the chara panel is only checked when there is no weapon panel.
								// Each copy is tagged with the slot index.
								for(int i=0;i<m_SelList_WorkData.m_PanelData.m_PanelDataList.Count;i++) {
									if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel != null ) {
										if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0 ) {
											OrganizeTool.SupportListItem wSupport_Item = new OrganizeTool.SupportListItem();
											wSupport_Item.m_SupportIndex = wSupportIndex;
											wSupport_Item.m_Param_WAC = new LayoutParam_WeaponAndChara();
											wSupport_Item.m_Param_WAC.Copy(m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC);
											m_WorkData.AddToSupportList(wSupportIndex, wSupport_Item);
										}
									}
									else if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel != null ) {
										if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0 ) {
											OrganizeTool.SupportListItem wSupport_Item = new OrganizeTool.SupportListItem();
											wSupport_Item.m_SupportIndex = wSupportIndex;
											wSupport_Item.m_Param_WAC = new LayoutParam_WeaponAndChara();
											wSupport_Item.m_Param_WAC.Copy(m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC);
											m_WorkData.AddToSupportList(wSupportIndex, wSupport_Item);
										}
									}
								}
								// Sorts once, after all chosen items have been added.
								m_WorkData.SortSupportList();
							}
						}
					}
					
					// Both branches request VIEW.
					if( ! m_MyResume.m_ResumeMode ) {
						m_StepReq = eStep.VIEW;
					} else {
						m_StepReq = eStep.VIEW;
					}

					// Clears the hand-over slots so that a later fresh start does not reuse these
					// objects.
					ResetInitParam();
					
				}
				break;
			
			
			// --------------------
			// ユニットリスト
			// --------------------
			case eStep.VIEW:
				
				// Sub-step 0 opens the support display once; after that the step waits until no
				// fade is running and the callback reports it is no longer busy.
				if(m_SubStep == 0)
				{
					m_SubStep++;
					
					m_ResultData_Support = new CallBackResultData();
					m_CallBack.Req_OrganizeDisp_Support(m_ResultData_Support);
					
				}
				else if(Fader.ChkFadeNow() == false && m_CallBack.IsBusy_OrganizeDisp_Support(true) == false)
				{


					// The weapon icon texture is reset before the branch, so both exits run it.
					m_WorkData.m_WeaponIcon_Texture.Reset();
					// Choosing a weapon for a slot leads to the selection list for that slot. Any
					// other result commits the work data to the user's support data and returns.
					if(m_ResultData_Support.scenechange == CallBackResultData.eSceneChange.SelList_SelectWeapon)
					{
						m_Go_SelectSupportList = true;
						m_Go_SelectSupportList_SupportIndex = m_ResultData_Support.result_indexlist["supportindex"];
						m_StepReq = eStep.EXIT_SCENECHANGE;
					}
					else 
					{
						m_WorkData.UpdateToComUserSupport();

						ComUser.SetOrgAjust();
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_Support = null;
					}
				}
				break;


			case eStep.EXIT_SCENECHANGE:
				
				// Leaving waits until the tutorial, if any, is no longer busy.
				if(m_Tutorial != null && m_Tutorial.IsBusy() == true)
				{
					break;
				}
				
				// Teardown happens in this order: callback, collector, textures, then the
				// reference count. Only after that is the next scene chosen.
				m_Step    = eStep.NONE;
				m_StepReq = eStep.NONE;
				
				m_CallBack.Release();
				
				InstanceDeleter.SetFinish(ref m_LayoutItemCollector);
				StaticTexturePackage.ClearAll();
				
				DataReferenceCounter.EndReference(m_DataReferenceItem);

				// Priority order is error page, then an external jump request, then the selection
				// list, then a normal return, then home.
				if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
				{
					m_StepReq = eStep.ERRORPAGE;
				}
				else if(ComDisp2DJumpSceneRequest.IsRequest() == true)
				{
					// The resume is handed on with the jump, so this scene can be restored if it
					// is returned to.
					m_MyResume.m_ReturnFrom = string.Empty;
					m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, m_MyResume);
				}
				else if(m_Go_SelectSupportList == true) {
					// Stores the slot being edited in the work data and marks the resume, so
					// INIT_SCENESTART knows what to merge on return.
					m_MyResume.m_ReturnFrom = "Go_SelectSupportList";
					m_WorkData.m_Current_Suppor_ListIndex = m_Go_SelectSupportList_SupportIndex;

					m_SelList_WorkData.ResetParam();
					SelListTool.PanelDatas.ListUpParam wListUpParam = new SelListTool.PanelDatas.ListUpParam();
					wListUpParam.setoff = true ;
					wListUpParam.weaponpanel_flag = true ;
					wListUpParam.setoff = false ;
					// Per the existing comment, -1 makes the list show items that were already
					// chosen.
					m_SelList_WorkData.m_Once_DecideID = -1; // 選択済のやつも出すようにする為

					// Builds the panel list first, so the Find_ lookups below have panels to mark.
					m_SelList_WorkData.m_PanelData.ListUpPanelDataList(wListUpParam);
					
					// PanelDataListItem に必要な情報を入れる
					{
						// Decide情報
						long wSupportIndex = m_WorkData.m_Current_Suppor_ListIndex;
						// Each weapon already in the edited slot that has a panel gets the next
						// decide ID. For example, if the slot holds weapon items at positions 0
						// and 2 and both are found, they get IDs 0 and 1.
						int wCounter = 0;
						for(int i=0;i<m_WorkData.m_SupportList[wSupportIndex].Count;i++) {
							if( m_WorkData.m_SupportList[wSupportIndex][i].m_Param_WAC.m_WeaponSaveId >= 0 ) {
								long wWpId = m_WorkData.m_SupportList[wSupportIndex][i].m_Param_WAC.m_WeaponSaveId;
								SelListTool.PanelDatas.PanelDataListItem wPanelDataListItem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(wWpId);
								if( wPanelDataListItem != null ) {
									wPanelDataListItem.m_DecideID = wCounter;
									wCounter++;
								}
							}
						}
						m_SelList_WorkData.CreateDecideList();

						// 編成情報
						for(int v=0;v<m_WorkData.m_OrganizeDataList.Length;v++) {
							// Marks panels used in the organize data with v*10+i (list 1, position
							// 3 gives 13). The weapon ID is used if set, else the chara ID, and
							// the first hit keeps its value.
							for(int i=0;i<m_WorkData.m_OrganizeDataList[v].Count;i++) {
								SelListTool.PanelDatas.PanelDataListItem wPanelDataListItem = null;
								if( m_WorkData.m_OrganizeDataList[v][i].m_Param_WAC.m_WeaponSaveId >= 0 ) {
									long wWpId = m_WorkData.m_OrganizeDataList[v][i].m_Param_WAC.m_WeaponSaveId;
									wPanelDataListItem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(wWpId);
								} else {
									if( m_WorkData.m_OrganizeDataList[v][i].m_Param_WAC.m_CharaSaveId >= 0 ) {
										long wCharaSaveId = m_WorkData.m_OrganizeDataList[v][i].m_Param_WAC.m_CharaSaveId;
										wPanelDataListItem = m_SelList_WorkData.m_PanelData.Find_CharaSaveId(wCharaSaveId);
									}
								}
								if( wPanelDataListItem != null ) {
									if( wPanelDataListItem.m_OrganizeValue < 0 ) {
										wPanelDataListItem.m_OrganizeValue = (v * 10) + i; // ソート番号計算
									}
								}
							}
						}

						// 遠征情報
						for(int i=0;i<ComUser.GetExpeditionData().m_ExecuteList.Count;i++) {
							// Marks characters on an expedition with i*10 plus their position; an
							// entry at index 2 with position 1 gives 21.
							SelListTool.PanelDatas.PanelDataListItem wPanelDataListItem = m_SelList_WorkData.m_PanelData.Find_CharaSaveId(ComUser.GetExpeditionData().m_ExecuteList[i].m_CharaSaveId);
							if( wPanelDataListItem != null ) {
								if( wPanelDataListItem.m_ExpeditionValue < 0 ) {
									wPanelDataListItem.m_ExpeditionValue = (i * 10) + ComUser.GetExpeditionData().m_ExecuteList[i].m_Position; // ソート番号計算
								}
							}
						}

						// サポート情報
						for(int v=0;v<m_WorkData.m_SupportList.Length;v++) {
							// Marks weapons in any support slot with v*100+i (slot 2, item 4 gives
							// 204). Panels already chosen for the edited slot are skipped.
							for(int i=0;i<m_WorkData.m_SupportList[v].Count;i++) {
								if( m_WorkData.m_SupportList[v][i].m_Param_WAC.m_WeaponSaveId >= 0 ) {
									long wWpId = m_WorkData.m_SupportList[v][i].m_Param_WAC.m_WeaponSaveId;
									SelListTool.PanelDatas.PanelDataListItem wPanelDataListItem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(wWpId);
									if( wPanelDataListItem != null ) {
										if( wPanelDataListItem.m_DecideID >= 0 ) {
											continue; 
										}
										wPanelDataListItem.m_SupportValue = (v * 100) + i; // ソート番号計算
									}
								}
							}
						}
						
					}
					
					// セットオフは表示しない
					SelListTool.PanelDatas.PanelDataListItem wTirashiPanelDataListItem = m_SelList_WorkData.m_PanelData.Find_CommandType(SelListTool.CommandPanel.CommandType.SetOff);
					if( wTirashiPanelDataListItem != null ) {
						wTirashiPanelDataListItem.m_CommandPanel.m_Active = false;
					}

					// Support slots 0 to 7 map to list modes 8 to 15, the slot plus 8; other
					// indices call no SetInitParam.
					switch( m_Go_SelectSupportList_SupportIndex ) {
					case 0:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,8);
						break;
					case 1:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,9);
						break;
					case 2:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,10);
						break;
					case 3:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,11);
						break;
					case 4:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,12);
						break;
					case 5:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,13);
						break;
					case 6:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,14);
						break;
					case 7:
						SelListMainListUp.SetInitParam(m_LayoutItemCollector,null, m_SelList_WorkData,15);
						break;
					}

					// Passes the resume along, so the selection list can return here with
					// m_ReturnFrom set.
					m_Main.SetVilSceneReq(VillageMain.eVilScene.SELLIST_LISTUP, true, m_MyResume);
				}
				else if(m_Go_Return == true)
				{
					m_MyResume.m_ReturnFrom = string.Empty;
					// Returns without a resume, then requests the models for the user's current
					// organize page.
					m_Main.SetVilSceneReq(m_MyResume.m_ReturnScene, false, null);
					ComResources.ContReadModelReq(ComUser.GetOrgCurrentPage());
				}

				else if(m_Go_Home == true)
				{
					m_MyResume.m_ReturnFrom = string.Empty;
					m_Main.SetVilSceneReq(VillageMain.eVilScene.HOME);
					ComResources.ContReadModelReq(ComUser.GetOrgCurrentPage());
				}

				// Cleanup that runs on every exit path, after the next scene has been requested.
				AssetBundleData.SetDeleteAll(false);
				ResourceManager.Instance.UnloadUnusedAssets();
				UnityTool.GC_Collect(GetType().FullName, false);
				break;
			
			case eStep.ERRORPAGE:
				break;
		}

		bool	prepare_touchghost_create = true;
		
		if(m_CallBack != null)
		{
			// The callback is driven every frame, after the step logic has run.
			m_CallBack.ContMain(prepare_touchghost_create);
		}
		
		if(m_Tutorial != null)
		{
			// When ContMainAfter returns false the tutorial is dropped here, but the resume still
			// holds it.
			if( m_Tutorial.ContMainAfter() == false ) {
				m_Tutorial = null;
			}
		}
		// If a support tutorial was requested after the tutorial was dropped, the one stored in
		// the resume is reattached; m_WorkData being non-null shows initialization ran.
		if( m_WorkData != null ) {
			if( m_Tutorial == null ) {
				if( OrganizeTutorial.s_tutoreq_support ) {
					m_Tutorial = m_MyResume.m_Tutorial;
				}
			}
		}
	}
}
