/*
 * Runs the unit organize screen as a per-frame state machine inside the village scene system. The
 * host calls PreLoad, then calls ContMain every frame and ContGuiMain for GUI, and ContMain moves
 * m_Step from NONE through INIT_SCENESTART, LOAD and VIEW to EXIT_SCENECHANGE. A step change is
 * requested through m_StepReq and takes effect at the start of the next ContMain call, which also
 * resets m_SubStep. Before leaving for a sub-screen (selection list, equip list, equip screen or
 * support), the view stores its layout collector, tutorial and work data in a MyResume and tags
 * m_ReturnFrom. When the view is entered again, INIT_SCENESTART takes the resume back and applies
 * the sub-screen's result to the organize work data.
 */
using System;
using UnityEngine;

public class OrganizeMainView
{
	/// <summary>
	/// Steps of the ContMain state machine. ERRORPAGE is entered only from EXIT_SCENECHANGE when an
	/// error page jump is pending, and NUM is never used as a step here.
	/// </summary>
	public enum eStep : int
	{
		NONE = 0,
		INIT_SCENESTART,
		LOAD,
		VIEW,
		EXIT_SCENECHANGE,
		ERRORPAGE,
		NUM,
	}

// Inner class

	public class MyResume : ComResume 
	{
		/// <summary>
		/// Objects kept across a round trip to a sub-screen. INIT_SCENESTART reuses them, instead
		/// of creating new ones, when m_ResumeMode is true.
		/// </summary>
		public LayoutItemCollector  m_LayoutItemCollector = null;
		public OrganizeTutorial 	m_Tutorial = null;
		public OrganizeTool.OrganizeWorkData		m_WorkData = null;
		public SelListTool.SelListWorkData 			m_SelList_WorkData = null;

		/// <summary>
		/// EXIT_SCENECHANGE sets this to the branch it took ("Go_SelectWeaponList", "Go_Equip",
		/// "Go_EquipDir", "Go_Support") or to empty. INIT_SCENESTART compares it against these
		/// exact strings, so both places must change together.
		/// </summary>
		public string m_ReturnFrom = null;
		/// <summary>
		/// Scene requested when the player backs out of this view. A fresh entry sets it to the
		/// previous scene, and it is HOME when no resume could be found.
		/// </summary>
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;
		public MyResume(string a_name)
		{
			m_Name = a_name;
		}
	}
		
// Shared value

	private VillageMain m_Main = null;
	
	/// <summary>
	/// Asset bundles and view templates this view needs. The constructor fills the list, PreLoad
	/// and the NONE step start referencing it, and EXIT_SCENECHANGE ends the reference.
	/// </summary>
	private DataReferenceItem m_DataReferenceItem = null;
	
// Member variable
	
	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;
	
// temp
	private OrganizeCallBack m_CallBack = null;
	
// LocalView
	private LayoutItemCollector m_LayoutItemCollector = null;
	private OrganizeTutorial m_Tutorial = null;

// Resume

	private MyResume m_MyResume = null;

// State

	private eStep m_Step = eStep.NONE;
	/// <summary>
	/// m_Step only follows m_StepReq at the top of the next ContMain call. A step requested during
	/// a frame therefore runs from the following frame, starting at m_SubStep 0.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;
	private int m_SubStep = 0;

// SceneChange

	private bool m_Go_Return = false;
	/// <summary>
	/// Destination flags are set in VIEW, or by the equip result handling in INIT_SCENESTART, and
	/// read in EXIT_SCENECHANGE. Page index and position stay -1 until a menu result fills them.
	/// </summary>
	private bool m_Go_Home = false;
	private bool m_Go_SelectWeaponList = false;
	private int  m_Go_SelectWeaponList_OrganizePageIndex = -1;
	private int  m_Go_SelectWeaponList_OrganizePosition = -1;
	private bool m_Go_SelectWeaponList_MultiMode = false;
	private bool m_Go_Equip = false;
	private int  m_Go_Equip_OrganizePageIndex = -1;
	private int  m_Go_Equip_OrganizePosition = -1;
	private bool m_Go_EquipDir = false;
	private int  m_Go_EquipDir_OrganizePageIndex = -1;
	private int  m_Go_EquipDir_OrganizePosition = -1;
	private bool m_Go_Support = false;

// NewViewListMenu Result

	private CallBackResultData m_ResultData_NewViewListMenu = null;

// WorkData

	private OrganizeTool.OrganizeWorkData m_WorkData = null;

// SelListWorkData

	private SelListTool.SelListWorkData m_SelList_WorkData = null;

// Constructor Destructor

	private static LayoutItemCollector ms_InitParam_LayoutItemCollector = null;
	/// <summary>
	/// Hand-over values from the calling scene. The constructor clears them, so SetInitParam must
	/// be called after construction and before INIT_SCENESTART runs. They are read only on a fresh
	/// entry and are cleared again at the end of INIT_SCENESTART.
	/// </summary>
	private static OrganizeTutorial ms_InitParam_Tutorial = null;
	/// <summary>
	/// -1 means no page was handed over. INIT_SCENESTART then marks the work data so that LOAD
	/// fetches the organize data from the network.
	/// </summary>
	private static int ms_InitParam_CurrentPageIndex = -1;
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, OrganizeTutorial a_tutorial, int a_pageindex)
	{
		ms_InitParam_LayoutItemCollector = a_layoutitemcollector;
		ms_InitParam_Tutorial = a_tutorial;
		ms_InitParam_CurrentPageIndex = a_pageindex;
	}
	public static void ResetInitParam()
	{
		ms_InitParam_LayoutItemCollector = null;
		ms_InitParam_Tutorial = null;
		ms_InitParam_CurrentPageIndex = -1;
	}

	/// <summary>
	/// Only registers the required assets and puts every field into its unset state. Loading and
	/// resume handling begin in ContMain.
	/// </summary>
	public OrganizeMainView(VillageMain a_main,VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();

		// Clears any hand-over values left from an earlier entry, so they must be set after this
		// point.
		ResetInitParam();

		m_Main = a_main;
		m_DataReferenceItem = new DataReferenceItem(this.ToString());
		
		// Texture packs are registered in pairs, each with its UV list file.
		m_DataReferenceItem.Add("orga_pack", 				DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("orga_pack_uvlist", 		DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_unit_pack", 		DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_unit_pack_uvlist", 	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_hd_pack", 			DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_hd_pack_uvlist", 	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("common_num_pack", 			DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("common_num_pack_uvlist", 	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack", 		DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack", 		DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist",DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack", 		DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack", 		DataReferenceItem.Type.AssetBundle_Texture, true);
		m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist",	DataReferenceItem.Type.AssetBundle_UvListFile, true);
		
		m_DataReferenceItem.Add("orga_layout",				DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("orga_fr_layout",			DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("orga_fr_select_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("orga_fr_blank_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("orga_sup_base_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("parts_sup_win_layout",		DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_bt_back_layout",	DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("common_hd_total_top_layout",DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		m_DataReferenceItem.Add("sel_list_slot_unit_min_layout",DataReferenceItem.Type.Resource_ViewTemplateItem, true);

		m_DataReferenceItem.Add( "orga_swf_pack", 	DataReferenceItem.Type.AssetBundle_FlashTexture, true );
		
		m_SceneId = a_sceneid;
		// Scene-mode callback that runs the organize menus. It stays uninitialized until
		// INIT_SCENESTART calls Init.
		m_CallBack = new OrganizeCallBack(OrganizeCallBack.eMode.Scene);

		m_LayoutItemCollector = null;
		m_Tutorial = null;
		m_MyResume = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;

		m_Go_Return = false;
		m_Go_Home = false;
		m_Go_SelectWeaponList = false;
		m_Go_SelectWeaponList_OrganizePageIndex = -1;
		m_Go_SelectWeaponList_OrganizePosition = -1;
		m_Go_SelectWeaponList_MultiMode = false;
		m_Go_Equip = false;
		m_Go_Equip_OrganizePageIndex = -1;
		m_Go_Equip_OrganizePosition = -1;
		m_Go_EquipDir = false;
		m_Go_EquipDir_OrganizePageIndex = -1;
		m_Go_EquipDir_OrganizePosition = -1;
		m_Go_Support = false;

		m_ResultData_NewViewListMenu = null;

		m_WorkData = null;

		m_SelList_WorkData = null;
	}
	
	~OrganizeMainView()
	{}

	/// <summary>
	/// Releases unused assets, and also forces a garbage collection on every platform except
	/// Android.
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();
		if( !AppEnv.ChkAndroid() )
		{
			UnityTool.GC_Collect(this.GetType().FullName);
		}
	}

	/// <summary>
	/// Begins referencing this view's asset list and registers it for preloading before ContMain
	/// starts.
	/// </summary>
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}
	
	public void ContGuiMain()
	{
		if( m_CallBack != null )
		{
			m_CallBack.ContGuiMain();
		}
	}

	/// <summary>
	/// Runs one frame. It applies any pending step change, polls jump requests, does the current
	/// step's work, and then updates the menu callback and the tutorial.
	/// </summary>
	public void ContMain()
	{
		
		// Step
		
		if(m_Step != m_StepReq)
		{
			m_Step    = m_StepReq;
			m_SubStep = 0;
		}
		
		// Jump requests are polled every frame. The error-page poll is skipped while the view is
		// already on the error page.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if( m_Step!=eStep.ERRORPAGE )
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		if( URLRequestManager.RetryDialogFg )
		{
			// While a network retry dialog is showing, the fader is forced off.
			Fader.MustDisable = true;
		}
		
		switch(m_Step)
		{
		case eStep.NONE:

			// A fresh entry builds a new resume that returns to the previous scene. A return from
			// a sub-screen instead takes the last stored resume and removes it from the store.
			if( ComResumeVillageCurrent.s_NewScene_Mode )
			{
				m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
				m_MyResume.m_ResumeMode = false;
				m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
				m_MyResume.m_ReturnFrom = string.Empty;
			}
			else
			{
				m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();

				if( m_MyResume != null )
				{
					m_MyResume.m_ResumeMode = true;
				}
				else
				{
					// When no stored resume is found, the view falls back to fresh-entry behaviour
					// that returns HOME, and it asks the main scene to reload the village map.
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
			
			// Sub-step 0 only starts the bundle load. Sub-step 1 polls it and, once loading is
			// done, falls through to the rest of the initialization in the same frame.
			if( m_SubStep == 0)
			{
				m_DataReferenceItem.LoadAssetBundle_Start();
				
				m_SubStep++;
			}
			else
			{
				if( m_SubStep == 1)
				{
					if( !m_DataReferenceItem.LoadAssetBundle_Update() )
					{
						if( AssetBundleData.RetryDialogFg )
						{
							Fader.MustDisable = true;
						}
						// Still loading, so the view stays on sub-step 1 and polls again next
						// frame.
						break;
					}
					m_SubStep++;
				}

// リスト系チェック
				OrganizeTool.ComUserListCheck();

// DataReference登録抜け対策
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault,true);

// NewView
				
				if( !m_MyResume.m_ResumeMode )
				{
					// On a fresh entry, a handed-over collector is reused and otherwise a new one
					// is made. On resume, the stored collector is taken back.
					if( ms_InitParam_LayoutItemCollector == null )
					{
						m_LayoutItemCollector = new LayoutItemCollector();
						m_LayoutItemCollector.SetMain(m_Main);
					}
					else
					{
						m_LayoutItemCollector = ms_InitParam_LayoutItemCollector;
					}
					m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
					
				}
				else
				{
					m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
				}
				
				if( !m_MyResume.m_ResumeMode )
				{
					if( ms_InitParam_Tutorial == null )
					{
						m_Tutorial = new OrganizeTutorial(m_LayoutItemCollector);
					}
					else
					{
						m_Tutorial = ms_InitParam_Tutorial;
					}
					m_MyResume.m_Tutorial = m_Tutorial;
				}
				else
				{
					m_Tutorial = m_MyResume.m_Tutorial;
					// A stored resume without a tutorial gets a new one, which is also saved back
					// into the resume.
					if( m_Tutorial == null )
					{
						m_Tutorial = new OrganizeTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}
				
				if( !m_MyResume.m_ResumeMode )
				{
					m_WorkData = new OrganizeTool.OrganizeWorkData();
					// A negative hand-over page, the default -1, means the organize data is not
					// loaded yet, so LOAD will request it.
					m_WorkData.m_Current_PageIndex = ms_InitParam_CurrentPageIndex;
					if( m_WorkData.m_Current_PageIndex < 0 )
					{
						m_WorkData.m_Need_LoadOrganize = true;
					}
					
					m_MyResume.m_WorkData = m_WorkData;
				}
				else
				{
					m_WorkData = m_MyResume.m_WorkData;
				}
				
				m_CallBack.Init( m_WorkData ,m_LayoutItemCollector , m_Main.TouchMgr , false , m_Main.SoundMain );
				
				// The destination flags are cleared before the return handling below, because the
				// Go_Equip branch may set m_Go_EquipDir again in this same frame.
				m_Go_Return = false;
				m_Go_Home = false;
				m_Go_SelectWeaponList = false;
				m_Go_SelectWeaponList_OrganizePageIndex = -1;
				m_Go_SelectWeaponList_OrganizePosition = -1;
				m_Go_SelectWeaponList_MultiMode = false;
				m_Go_Equip = false;
				m_Go_Equip_OrganizePageIndex = -1;
				m_Go_Equip_OrganizePosition = -1;
				m_Go_EquipDir = false;
				m_Go_EquipDir_OrganizePageIndex = -1;
				m_Go_EquipDir_OrganizePosition = -1;
				m_Go_Support = false;

				m_ResultData_NewViewListMenu = null;

				if( !m_MyResume.m_ResumeMode )
				{
					m_SelList_WorkData = new SelListTool.SelListWorkData();
					m_MyResume.m_SelList_WorkData = m_SelList_WorkData;
				}
				else if( m_MyResume.m_ReturnFrom == "Go_Equip" )
				{
					// Return from the single-slot equip list. m_EquipMode_PageIndex and
					// m_EquipMode_PosIndex name the edited slot, and m_Once_DecideID names the
					// chosen panel.
					m_SelList_WorkData = m_MyResume.m_SelList_WorkData;

					int pageindex = m_SelList_WorkData.m_EquipMode_PageIndex;
					int position = m_SelList_WorkData.m_EquipMode_PosIndex;

					if(!m_SelList_WorkData.m_IsCancel)
					{
						long CharaSaveId = m_WorkData.m_OrganizeDataList[pageindex][position].m_Param_WAC.m_CharaSaveId;
						long WeaponSaveId = m_WorkData.m_OrganizeDataList[pageindex][position].m_Param_WAC.m_WeaponSaveId;
						
						//オファーデータ取得
						SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_DecideID(m_SelList_WorkData.m_Once_DecideID);
						if( data != null )
						{
							// Choosing a command panel removes the slot character's equipment,
							// while choosing a weapon panel equips that weapon.
							if( data.m_CommandPanel != null )
							{
								//はずす
								ComUser.RemoveEquipFromCharaId(CharaSaveId);
							}
							else
							{
								long Eq_WeaponSaveId = data.m_WeaponPanel.m_Param_WAC.m_WeaponSaveId;
								long Eq_CharaSaveId = data.m_WeaponPanel.m_Param_WAC.m_CharaSaveId;

								// If the chosen weapon is held by another character and the slot
								// already has a different weapon, that weapon goes to the other
								// character first, so the two swap. Example: slot character 10
								// with weapon 20 picks weapon 30 held by character 11, so weapon
								// 20 goes to character 11 and weapon 30 goes to character 10.
								if( Eq_CharaSaveId >= 0 && WeaponSaveId >= 0 && Eq_CharaSaveId != CharaSaveId && Eq_WeaponSaveId != WeaponSaveId )
								{
									ComUser.Equip( WeaponSaveId , Eq_CharaSaveId );
								}

								//装備つける
								ComUser.Equip( Eq_WeaponSaveId , CharaSaveId );
								//装備を整える
								m_Go_EquipDir = true;
								// A weapon change moves straight on to the equip screen for that
								// slot. The step request stays EXIT_SCENECHANGE instead of LOAD;
								// see the m_Go_EquipDir check below.
								m_Go_EquipDir_OrganizePageIndex = pageindex;
								m_Go_EquipDir_OrganizePosition = position;
								
								m_StepReq = eStep.EXIT_SCENECHANGE;
							}
						}
					}

					// Equipment may have moved between characters, so every slot on every page is
					// rebuilt from the owner data of its character id.
					for(int i=0;i<m_WorkData.m_OrganizeDataList.Length;i++ )
					{
						for(int j=0;j<m_WorkData.m_OrganizeDataList[i].Count;j++)
						{
							long CharaSaveId = m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_CharaSaveId;
							
							OwnerChara oc = null;
							ParamChara pc = null;
							OwnerWeapon ow = null;
							ParamWeapon pw = null;
							
							// A slot with no character (id below 0), or whose character has no
							// weapon, gets nulls for the missing parts.
							if( CharaSaveId >= 0 )
							{
								oc = ComUser.GetCharaIdToOwnerChara( CharaSaveId );
							}
							
							if( oc!=null && oc.EquipWeaponId >=0 )
							{
								ow = ComUser.GetWeaponIdToOwnerWeapon( oc.EquipWeaponId );
							}
							
							if( ow != null )
							{
								pw = ow.GetParamWeapon();
							}
							
							if( oc != null )
							{
								pc = oc.GetParamChara();
							}
							
							m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.SetParam( oc , pc , ow , pw );
						}
					}
				}
				else if( m_MyResume.m_ReturnFrom == "Go_SelectWeaponList" )
				{
					m_SelList_WorkData = m_MyResume.m_SelList_WorkData;

					int pageindex = m_SelList_WorkData.m_OrgaMode_PageIndex;

					if(!m_SelList_WorkData.m_IsCancel)
					{
						//装備データ変更作業はここで行う
						long[] loadouts = new long[ 4 ];
						// The array holds one entry per slot position, with -1 meaning empty. Each
						// panel whose m_DecideID is 0 or more writes its character id at that
						// index. Example: a panel decided at 2 for character 1005 sets loadouts[2]
						// to 1005.
						for( int i=0 ; i<loadouts.Length ; ++i )
						{
							loadouts[ i ] = -1;
						}
						
						for( int i=0 ; i<m_SelList_WorkData.m_PanelData.m_PanelDataList.Count; ++i)
						{
							if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel != null )
							{
								if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0 )
								{
									loadouts[m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID] = m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_CharaSaveId;
								}
							}
							else if(m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel != null )
							{
								if( m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0 )
								{
									loadouts[m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID] = m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_CharaSaveId;
								}
							}
						}
						
						// Slots are renumbered from 0 upward and refilled from loadouts, so any
						// slot that no panel was decided for becomes empty.
						for(int i=0;i<m_WorkData.m_OrganizeDataList[pageindex].Count;i++)
						{
							m_WorkData.m_OrganizeDataList[pageindex][i].m_Position = i;
							long CharaSaveId = loadouts[i];
							
							OwnerChara oc = null;
							ParamChara pc = null;
							OwnerWeapon ow = null;
							ParamWeapon pw = null;
							
							if( CharaSaveId >= 0 )
							{
								oc = ComUser.GetCharaIdToOwnerChara( CharaSaveId );
							}
							
							if( oc!=null && oc.EquipWeaponId >=0 )
							{
								ow = ComUser.GetWeaponIdToOwnerWeapon( oc.EquipWeaponId );
							}
							
							if( ow != null )
							{
								pw = ow.GetParamWeapon();
							}

							if( oc != null )
							{
								pc = oc.GetParamChara();
							}
							
							m_WorkData.m_OrganizeDataList[pageindex][i].m_Param_WAC.SetParam( oc , pc , ow , pw );
						}
					}
					else
					{
						//キャンセル
					}
				}
				else if( m_MyResume.m_ReturnFrom == "Go_EquipDir" )
				{
					
				}
				else if( m_MyResume.m_ReturnFrom == "Go_Support")
				{
					
				}

				// If m_Go_EquipDir was set above, m_StepReq stays EXIT_SCENECHANGE. Every other
				// path, fresh or resumed, goes to LOAD.
				if( m_Go_EquipDir )
				{
					//整備の際専用に処理を実装。ここは作用しない。
				}
				else if( !m_MyResume.m_ResumeMode )
				{
					m_StepReq = eStep.LOAD;
				}
				else
				{
					m_StepReq = eStep.LOAD;
				}

				// The hand-over values have been used, so they are cleared for the next entry.
				ResetInitParam();
			}
			
			break;
			
		case eStep.LOAD:
			// Sub-step 0 issues the organize load only when needed. Sub-step 1 waits for the
			// network call, or passes at once when none was issued. The last sub-step finishes and
			// moves to VIEW.
			if( m_SubStep == 0 )
			{
				m_SubStep++;
				if( m_WorkData.m_Need_LoadOrganize )
				{
					m_CallBack.Req_OrganizeNet_LoadOrganize( new CallBackResultData() , m_WorkData );
				}
			}
			else if( m_SubStep == 1 )
			{
				if( m_CallBack.IsBusy_Net() )
				{
					break;
				}
				m_SubStep++;
			}
			else
			{
				// In this drama state only, slot 3 of page 0 is rebuilt from the owner character
				// whose CharaNo is 48, and the character whose CharaNo is 9 has its equipment
				// removed. If several owners match a CharaNo, the last one found wins.
				if(CollectorCommand.GetDramaState() == "GetCommand_01_01_280_A")
				{
					//リリーの装備移動だけ行っとかないと見た目がミスる
					OwnerChara lily = null;
					OwnerChara clara = null;

					for(int i=0;i<ComUser.OwnerCharaNum;i++)
					{
						OwnerChara oc = ComUser.GetOwnerChara(i);
						if(oc != null)
						{
							if(oc.CharaNo == 48)
							{ lily = oc;}
							if(oc.CharaNo == 9) 
							{ clara = oc;}
						}
					}

					//データをいれていく
					if(lily != null)
					{
						ParamChara pc = null;
						OwnerWeapon ow = null;
						ParamWeapon pw = null;
						
						if( lily != null && lily.EquipWeaponId >=0 )
						{
							ow = ComUser.GetWeaponIdToOwnerWeapon( lily.EquipWeaponId );
						}
						
						if( ow != null )
						{
							pw = ow.GetParamWeapon();
						}
						
						if( lily != null )
						{
							pc = lily.GetParamChara();
						}

						// The slot is reset before SetParam so that nothing of its old content
						// remains.
						m_WorkData.m_OrganizeDataList[0][3].m_Param_WAC.Reset();
						m_WorkData.m_OrganizeDataList[0][3].m_Param_WAC.SetParam( lily , pc , ow , pw );
					}

					if(clara != null)
					{
						//外して
						ComUser.RemoveEquipFromCharaId(clara.CharaId);
					}
				}

				m_StepReq = eStep.VIEW;
			}
			break;
			
		case eStep.VIEW:
			if( m_SubStep == 0)
			{
				// With an error page pending, the menu is still opened. Otherwise, in the listed
				// drama state, this sub-step waits without advancing and the menu is never
				// requested.
				if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
				{
					
				}
				else if( CollectorCommand.GetDramaState() == "GetCommand_01_01_280_XXX" )
				{
					break;
				}
				m_SubStep++;
				m_ResultData_NewViewListMenu = new CallBackResultData();
				m_CallBack.Req_OrganizeDisp_NewViewListMenu(m_ResultData_NewViewListMenu);
			}
			else if( !Fader.ChkFadeNow() && !m_CallBack.IsBusy_OrganizeDisp_NewViewListMenu( true ) )
			{
				// The menu has closed and the fade is over. The weapon icon textures are reset and
				// the result's scene change picks the destination flag. Every branch requests
				// EXIT_SCENECHANGE and drops the result.
				m_WorkData.m_WeaponIcon_Texture.Reset();
				
				if( m_ResultData_NewViewListMenu.scenechange == CallBackResultData.eSceneChange.SelList_SelectWeapon )
				{
					m_Go_SelectWeaponList = true;
					// The page and slot come back in result_indexlist under these keys, and
					// "multimode" is 1 for multi mode.
					m_Go_SelectWeaponList_OrganizePageIndex = m_ResultData_NewViewListMenu.result_indexlist["pageindex"];
					m_Go_SelectWeaponList_OrganizePosition = m_ResultData_NewViewListMenu.result_indexlist["position"];
					m_Go_SelectWeaponList_MultiMode = m_ResultData_NewViewListMenu.result_indexlist["multimode"] == 1;
					m_StepReq = eStep.EXIT_SCENECHANGE;
					m_ResultData_NewViewListMenu = null;
				}
				else if( m_ResultData_NewViewListMenu.scenechange == CallBackResultData.eSceneChange.Home )
				{
					//現在の編成データを保存
					m_WorkData.UpdateToComUserOrg();

					// Going home saves the organize work data into the user data first. The list,
					// equip and support branches do not save here.
					m_Go_Home = true;
					m_StepReq = eStep.EXIT_SCENECHANGE;
					m_ResultData_NewViewListMenu = null;
				}
				else if( m_ResultData_NewViewListMenu.scenechange == CallBackResultData.eSceneChange.Equip )
				{
					m_Go_Equip = true;
					m_Go_Equip_OrganizePageIndex = m_ResultData_NewViewListMenu.result_indexlist["pageindex"];
					m_Go_Equip_OrganizePosition = m_ResultData_NewViewListMenu.result_indexlist["position"];
					m_StepReq = eStep.EXIT_SCENECHANGE;
					m_ResultData_NewViewListMenu = null;
				}
				else if( m_ResultData_NewViewListMenu.scenechange == CallBackResultData.eSceneChange.Organize_Support )
				{
					m_Go_Support = true;
					m_StepReq = eStep.EXIT_SCENECHANGE;
					m_ResultData_NewViewListMenu = null;
				}
				else
				{
					//現在の編成データを保存
					m_WorkData.UpdateToComUserOrg();
					// Any other result saves and adjusts the organize data, then returns to
					// m_MyResume.m_ReturnScene.
					ComUser.SetOrgAjust();
					//帰り先はUserData内にて行われるので、ここでは行わない。
					
					m_Go_Return = true;
					m_StepReq = eStep.EXIT_SCENECHANGE;
					m_ResultData_NewViewListMenu = null;
				}
			}
			break;
			
		case eStep.EXIT_SCENECHANGE:
			// Leaving the view waits until the tutorial is no longer busy.
			if( m_Tutorial!=null && m_Tutorial.IsBusy() )
			{
				break;
			}
			
			// Both steps go back to NONE here. Only a pending error page requests ERRORPAGE for
			// the next frame.
			m_Step    = eStep.NONE;
			m_StepReq = eStep.NONE;

			// Releases the menus, the layout collector and the static texture package, then ends
			// the asset references begun on entry.
			m_CallBack.Release();
			
			InstanceDeleter.SetFinish(ref m_LayoutItemCollector);
			StaticTexturePackage.ClearAll();
			
			DataReferenceCounter.EndReference(m_DataReferenceItem);
			
			// Destinations are checked in priority order and only the first match applies: error
			// page, external jump request, selection list, equip list, equip screen, support,
			// back, home.
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				m_StepReq = eStep.ERRORPAGE;
			}
			else if(ComDisp2DJumpSceneRequest.IsRequest())
			{
				m_MyResume.m_ReturnFrom = string.Empty;
				
				// Requests that pass m_MyResume with true hand the resume along with the scene
				// change, and m_ReturnFrom tells INIT_SCENESTART which result to apply.
				m_Main.SetVilSceneReq(
					ComDisp2DJumpSceneRequest.GetRequestSceneNo(),
					true, m_MyResume, false );
			}
			else if( m_Go_SelectWeaponList )
			{
				m_MyResume.m_ReturnFrom = "Go_SelectWeaponList";
				
				m_SelList_WorkData.ResetParam();
				// Character panels are listed, and the set-off entry is included only in single
				// mode.
				SelListTool.PanelDatas.ListUpParam param = new SelListTool.PanelDatas.ListUpParam();
				param.setoff = true;
				param.charapanel_flag = true;

				if( m_Go_SelectWeaponList_MultiMode )	//キャラモード
				{
					param.setoff = false;
				}
				else	//武器モード
				{
					param.setoff = true;
				}

				m_SelList_WorkData.m_Once_DecideID = m_Go_SelectWeaponList_OrganizePosition;
				m_SelList_WorkData.m_OrgaMode_PageIndex = m_Go_SelectWeaponList_OrganizePageIndex;
				m_SelList_WorkData.m_PanelData.ListUpPanelDataList(param);

				bool select_before = false;
				// Marks the panels already placed on the target page. The slot being edited gets
				// m_OnceTargetDecideID, and every other occupied slot gets m_DecideID equal to its
				// position. A slot with a weapon is matched by weapon id, otherwise by character
				// id.
				for( int i=0 ; i<m_WorkData.m_OrganizeDataList[m_Go_SelectWeaponList_OrganizePageIndex].Count ; ++i)
				{
					if( m_WorkData.m_OrganizeDataList[m_Go_SelectWeaponList_OrganizePageIndex][i].m_Param_WAC.m_WeaponSaveId >= 0 )
					{
						SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId( m_WorkData.m_OrganizeDataList[m_Go_SelectWeaponList_OrganizePageIndex][i].m_Param_WAC.m_WeaponSaveId );
						if( data != null )
						{
							if( m_Go_SelectWeaponList_OrganizePosition == i )
							{
								data.m_OnceTargetDecideID = i;
								select_before = true;
							}
							else
							{
								data.m_DecideID = i;
							}
						}
					}
					else if( m_WorkData.m_OrganizeDataList[m_Go_SelectWeaponList_OrganizePageIndex][i].m_Param_WAC.m_CharaSaveId >= 0 )
					{
						SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_CharaSaveId( m_WorkData.m_OrganizeDataList[m_Go_SelectWeaponList_OrganizePageIndex][i].m_Param_WAC.m_CharaSaveId );
						if( data != null )
						{
							if( m_Go_SelectWeaponList_OrganizePosition == i )
							{
								data.m_OnceTargetDecideID = i;
								select_before = true;
							}
							else
							{
								data.m_DecideID = i;
							}
						}
					}
				}
				m_SelList_WorkData.CreateDecideList();

				//フラグを調査する
				for(int i=0;i<m_WorkData.m_OrganizeDataList.Length;i++)
				{
					// Tags each panel with its first use in the organize data as page*10+slot, so
					// page 2, slot 3 gives 23. Later uses do not overwrite the tag.
					for(int j=0;j<m_WorkData.m_OrganizeDataList[i].Count;j++)
					{
						SelListTool.PanelDatas.PanelDataListItem data = null;
						if( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_WeaponSaveId >= 0 )
						{
							data = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_WeaponSaveId );
						}
						else if( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_CharaSaveId >= 0 )
						{
							data = m_SelList_WorkData.m_PanelData.Find_CharaSaveId( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_CharaSaveId );
						}

						if( data!=null && data.m_OrganizeValue < 0 )
						{
							data.m_OrganizeValue = i*10+j;
						}
					}
				}
				
				// Expedition members are tagged as list index*10 plus their position, and only the
				// first hit counts.
				for(int i=0;i<ComUser.GetExpeditionData().m_ExecuteList.Count;i++)
				{
					SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_CharaSaveId( ComUser.GetExpeditionData().m_ExecuteList[i].m_CharaSaveId );
					if( data!=null && data.m_ExpeditionValue < 0 )
					{
						data.m_ExpeditionValue = i*10+ComUser.GetExpeditionData().m_ExecuteList[i].m_Position;
					}
				}
				
				// Support weapons for types 0 to 7 are tagged as type*100 plus list index, so type
				// 3, entry 5 gives 305. A later match overwrites an earlier one.
				for(int i=0;i<8;i++)
				{
					ParamSupport ps = ComUser.GetSupportData( (ParamSupport.Type)i );
					for(int j=0;j<ps.m_SupportList.Count;j++)
					{
						long WeaponSaveId = ps.m_SupportList[j];
						if( WeaponSaveId >= 0 )
						{
							SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId( WeaponSaveId );
							
							if( data!=null )
							{
								data.m_SupportValue = i*100+j;
							}
						}
					}
				}
				
				// The set-off command is enabled only when the edited slot already had a matching
				// panel.
				SelListTool.PanelDatas.PanelDataListItem data_cancel = m_SelList_WorkData.m_PanelData.Find_CommandType(SelListTool.CommandPanel.CommandType.SetOff);
				if( data_cancel != null)
				{
					if( select_before )
					{
						data_cancel.m_CommandPanel.m_Active = true;
					}
					else
					{
						data_cancel.m_CommandPanel.m_Active = false;
					}
				}
				
				// Mode passed to the selection screen: 1 for multi and 0 for single. The equip
				// branch passes 2.
				int select_mode = -1;
				if( m_Go_SelectWeaponList_MultiMode )
				{
					select_mode = 1;
				}
				else
				{
					select_mode = 0;
				}
				SelListMainListUp.SetInitParam(m_LayoutItemCollector,null,m_SelList_WorkData,select_mode);
				m_Main.SetVilSceneReq( VillageMain.eVilScene.SELLIST_LISTUP , true , m_MyResume , false );
			}				
			else if( m_Go_Equip )
			{
				m_MyResume.m_ReturnFrom = "Go_Equip";
				
				m_SelList_WorkData.ResetParam();
				SelListTool.PanelDatas.ListUpParam param = new SelListTool.PanelDatas.ListUpParam();
				param.setoff = true;
				param.weaponpanel_flag = true;
				// Only weapons matching the slot character's kind are listed.
				param.weaponpanel_limitparam = new SelListTool.PanelDatas.ListUpParam.LimitParam[1]{
					new SelListTool.PanelDatas.ListUpParam.LimitParam((int)m_WorkData.m_OrganizeDataList[ m_Go_Equip_OrganizePageIndex ][ m_Go_Equip_OrganizePosition ].m_Param_WAC.m_Chara_Kind)
				};

				//装備のモードのみ、対象となるポジション
				m_SelList_WorkData.m_Once_DecideID = 0;

				//装備のモードのみ、ページ番号登録
				m_SelList_WorkData.m_EquipMode_PageIndex = m_Go_Equip_OrganizePageIndex;

				//装備のモードのみ、装備するポジション登録
				m_SelList_WorkData.m_EquipMode_PosIndex = m_Go_Equip_OrganizePosition;

				//装備のモードのみ、SaveId登録
				m_SelList_WorkData.m_EquipMode_WeaponSaveId = m_WorkData.m_OrganizeDataList[m_Go_Equip_OrganizePageIndex][m_Go_Equip_OrganizePosition].m_Param_WAC.m_WeaponSaveId;
				m_SelList_WorkData.m_EquipMode_CharaSaveId = m_WorkData.m_OrganizeDataList[m_Go_Equip_OrganizePageIndex][m_Go_Equip_OrganizePosition].m_Param_WAC.m_CharaSaveId;
				m_SelList_WorkData.m_PanelData.ListUpPanelDataList(param);
				
				// The slot's current weapon panel is marked with m_OnceTargetDecideID 0, which
				// matches m_Once_DecideID 0 set above.
				foreach(SelListTool.PanelDatas.PanelDataListItem d in m_SelList_WorkData.m_PanelData.m_PanelDataList)
				{
					if( d.m_WeaponPanel != null )
					{
						if( d.m_WeaponPanel.m_Param_WAC.m_WeaponSaveId >= 0 && d.m_WeaponPanel.m_Param_WAC.m_WeaponSaveId == m_SelList_WorkData.m_EquipMode_WeaponSaveId )
						{
							d.m_OnceTargetDecideID = 0;
						}
					}
				}

				m_SelList_WorkData.CreateDecideList();
				
				SelListTool.PanelDatas.PanelDataListItem data_cancel = m_SelList_WorkData.m_PanelData.Find_CommandType(SelListTool.CommandPanel.CommandType.SetOff);
				if( data_cancel != null)
				{
					// Set-off is enabled only when the slot has a weapon, meaning an id of 0 or
					// more.
					if( m_SelList_WorkData.m_EquipMode_WeaponSaveId >= 0 )
					{
						data_cancel.m_CommandPanel.m_Active = true;
					}
					else
					{
						data_cancel.m_CommandPanel.m_Active = false;
					}
				}

				//フラグを調査する
				for(int i=0;i<m_WorkData.m_OrganizeDataList.Length;i++)
				{
					// Same organize, expedition and support tagging as in the selection list
					// branch.
					for(int j=0;j<m_WorkData.m_OrganizeDataList[i].Count;j++)
					{
						SelListTool.PanelDatas.PanelDataListItem data = null;
						if( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_WeaponSaveId >= 0 )
						{
							data = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_WeaponSaveId );
						}
						else if( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_CharaSaveId >= 0 )
						{
							data = m_SelList_WorkData.m_PanelData.Find_CharaSaveId( m_WorkData.m_OrganizeDataList[i][j].m_Param_WAC.m_CharaSaveId );
						}
						
						if( data!=null && data.m_OrganizeValue < 0 )
						{
							data.m_OrganizeValue = i*10+j;
						}
					}
				}
				
				for(int i=0;i<ComUser.GetExpeditionData().m_ExecuteList.Count;i++)
				{
					SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_CharaSaveId( ComUser.GetExpeditionData().m_ExecuteList[i].m_CharaSaveId );
					if( data!=null && data.m_ExpeditionValue < 0 )
					{
						data.m_ExpeditionValue = i*10+ComUser.GetExpeditionData().m_ExecuteList[i].m_Position;
					}
				}
				
				for(int i=0;i<8;i++)
				{
					ParamSupport ps = ComUser.GetSupportData( (ParamSupport.Type)i );
					for(int j=0;j<ps.m_SupportList.Count;j++)
					{
						long WeaponSaveId = ps.m_SupportList[j];
						if( WeaponSaveId >= 0 )
						{
							SelListTool.PanelDatas.PanelDataListItem data = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId( WeaponSaveId );
							
							if( data!=null )
							{
								data.m_SupportValue = i*100+j;
							}
						}
					}
				}
				
				int select_mode = 2;
				SelListMainListUp.SetInitParam(m_LayoutItemCollector,null,m_SelList_WorkData,select_mode);
				m_Main.SetVilSceneReq( VillageMain.eVilScene.SELLIST_LISTUP , true , m_MyResume , false );
			}				
			else if( m_Go_EquipDir )
			{
				//一時的に力任せに解放を＋トリック解除。
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageMemorySafeMode,false);

				m_MyResume.m_ReturnFrom = "Go_EquipDir";

				//トリックの更新。
				if( CollectorCommand.GetDramaState() == "GetCommand_01_01_280_G")
				{
					// This moves the drama state on to the value that VIEW sub-step 0 waits on.
					CollectorCommand.SetDramaState("GetCommand_01_01_280_XXX");
				}

				// The save ids are cast to int for EquipMain.
				m_Main.EquipMain.SelCharaNo = (int)m_WorkData.m_OrganizeDataList[ m_Go_EquipDir_OrganizePageIndex ][ m_Go_EquipDir_OrganizePosition].m_Param_WAC.m_CharaSaveId;
				m_Main.EquipMain.SelWeaponNo = (int)m_WorkData.m_OrganizeDataList[ m_Go_EquipDir_OrganizePageIndex ][ m_Go_EquipDir_OrganizePosition].m_Param_WAC.m_WeaponSaveId;

				m_Main.SetVilSceneReq( VillageMain.eVilScene.EQUIP , true , m_MyResume , false );
			}
			else if( m_Go_Support )
			{
				m_MyResume.m_ReturnFrom = "Go_Support";
				// The support screen receives the shared collector, tutorial and work data through
				// its own hand-over values.
				OrganizeMainSupport.SetInitParam(m_LayoutItemCollector,m_Tutorial,m_WorkData);
				m_Main.SetVilSceneReq( VillageMain.eVilScene.ORGANIZE_SUPPORT , true , m_MyResume , false );
			}
			else if( m_Go_Return )
			{
				m_MyResume.m_ReturnFrom = string.Empty;
				
				// Going back passes no resume, unlike the sub-screen requests. The current
				// organize page's models are then requested for caching.
				m_Main.SetVilSceneReq( m_MyResume.m_ReturnScene , false, null, false );

				//モデルキャッシュ
				ComResources.ContReadModelReq(ComUser.GetOrgCurrentPage());
			}
			else if( m_Go_Home )
			{
				m_MyResume.m_ReturnFrom = string.Empty;
				
				m_Main.SetVilSceneReq( VillageMain.eVilScene.HOME );

				//モデルキャッシュ
				ComResources.ContReadModelReq(ComUser.GetOrgCurrentPage());
			}
			
			// Every exit, once the tutorial wait has passed, ends with asset bundle deletion, an
			// unused-asset unload and a forced garbage collection.
			AssetBundleData.SetDeleteAll(false);
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(this.GetType().FullName);
			break;

		// Nothing runs in this step while the error page is shown.
		case eStep.ERRORPAGE:
			//解除した直後にこの処理になる		
			break;
		}
		
// Guiの処理
		
		bool do_lock_button = true;
		
		// The menu callback and the tutorial are updated every frame after the step logic,
		// whatever the step. A tutorial whose ContMainAfter returns false is dropped.
		if( m_CallBack != null )
		{
			m_CallBack.ContMain(do_lock_button);
		}

		if( m_Tutorial != null)
		{
			if( !m_Tutorial.ContMainAfter() )
			{
				m_Tutorial = null;
			}
		}

	}
}
