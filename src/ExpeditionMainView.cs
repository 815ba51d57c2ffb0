/// <summary>
/// Runs one village scene that shows the expedition screen and hands off to the unit and weapon
/// selection lists. ContMain is called every frame and steps through eStep: NONE takes or builds a
/// MyResume record, INIT_SCENESTART loads the assets and applies any result brought back from a
/// selection list, VIEW shows the UI through ExpeditionCallBack and waits for a choice, and
/// EXIT_SCENECHANGE releases resources and requests the next scene. MyResume holds the layout
/// collector, tutorial and both work-data objects, so they are reused when the scene is re-entered
/// from a selection list. Values passed to SetInitParam are cleared by the constructor, so they
/// only count if set after construction and before INIT_SCENESTART reads them.
/// </summary>
public class ExpeditionMainView
{

	/// <summary>
	/// Tutorial handed in by SetInitParam; INIT_SCENESTART reads it only when not resuming, then
	/// clears it.
	/// </summary>
	static ExpeditionTutorial s_InitParam_Tutorial = null;

	//################################################--参照データ

	private VillageMain m_Main = null;
	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;
	/// <summary>
	/// Asset list for this scene. It is referenced from NONE (and from PreLoad) until
	/// EXIT_SCENECHANGE ends the reference.
	/// </summary>
	private DataReferenceItem m_DataReferenceItem = null;

	/// <summary>
	/// Drives the expedition UI; ContGuiMain and ContMain forward to it every frame.
	/// </summary>
	private ExpeditionCallBack m_CallBack = null;

	private LayoutItemCollector m_LayoutItemCollector = null;
	private ExpeditionTutorial m_Tutorial = null;
	private ExpeditionMainView.MyResume m_MyResume = null;

	//--------------------------------------------------作業データ
	private eStep m_Step = eStep.NONE;
	/// <summary>
	/// Requested step. ContMain applies it at the start of the next call, so a step change takes
	/// effect one frame later and resets m_SubStep.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;
	/// <summary>
	/// Sub-phase within the current step; set back to 0 whenever m_Step changes.
	/// </summary>
	private int m_SubStep = 0;

	/// <summary>
	/// Exit intents set in VIEW and read in EXIT_SCENECHANGE, where a jump request wins, then
	/// chara, weapon, organize and return in that order.
	/// </summary>
	private bool m_Go_Return = false;
	private bool m_Go_SelectExpeditionWeapon = false;
	/// <summary>
	/// -1 until VIEW records the conquest id chosen for the weapon change.
	/// </summary>
	private long m_Go_SelectExpeditionWeapon_ConquestId = (long)-1;
	/// <summary>
	/// Slot position whose weapon is being changed, taken from result_indexlist["position"];
	/// becomes the selection list's m_ExpeditionMode_PosIndex.
	/// </summary>
	private int m_Go_SelectExpeditionWeapon_Position = -1;
	private bool m_Go_SelectExpeditionChara = false;
	private long m_Go_SelectExpeditionChara_ConquestId = (long)-1;
	private bool m_Go_Organize = false;

	/// <summary>
	/// Filled by the callback while the VIEW UI is open; set to null once a destination has been
	/// chosen.
	/// </summary>
	private CallBackResultData m_ResultData_View = null;			// 戻り値格納用の変数

	/// <summary>
	/// Shared with the callback through Init and stored in MyResume, so the selected conquest and
	/// quest list survive a trip to the selection list.
	/// </summary>
	private ExpeditionTool.ExpeditionWorkData m_WorkData = null;
	/// <summary>
	/// Filled before SELLIST_LISTUP is requested and read back on return to apply the choice made
	/// there.
	/// </summary>
	private SelListTool.SelListWorkData m_SelList_WorkData = null;

	//################################################--

	public ExpeditionMainView(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		// Builds the asset list (texture packs each paired with their uv list, plus layout
		// templates) and resets all step and exit state. Calling ResetInitParam here clears
		// anything given to SetInitParam before construction.
		CollectorCommand.ResetDramaState();
		
		ResetInitParam();
		
		m_Main = a_main;
		
		// ToString is not overridden here, so the reference list is named after the class.
		m_DataReferenceItem = new DataReferenceItem ( ToString() );
		m_DataReferenceItem.Add ( "kaiwa_bg07a_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "kaiwa_bg07a_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "travel_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "travel_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "quest2_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "quest2_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "win_alart_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "win_alart_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "ico_aigis_a01_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "ico_aigis_a01_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "ico_aigis_a02_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "ico_aigis_a02_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "ico_chr_a01_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "ico_chr_a01_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "ico_chr_a02_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "ico_chr_a02_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "sel_list_slot_unit_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "sel_unit_slot_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "sel_unit_slot_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "common_hd_bt_back_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "common_hd_bt_close_s_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "common_unit_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "common_unit_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "common_hd_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "common_hd_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "common_num_pack"     , DataReferenceItem.Type.AssetBundle_Texture , true);
		m_DataReferenceItem.Add ( "common_num_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		// The two item icon packs are registered as Common_Texture while their uv lists stay
		// AssetBundle_UvListFile.
		m_DataReferenceItem.Add ( "common_item_ico_1_pack"     , DataReferenceItem.Type.Common_Texture , true);
		m_DataReferenceItem.Add ( "common_item_ico_1_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "common_item_ico_2_pack"     , DataReferenceItem.Type.Common_Texture , true);
		m_DataReferenceItem.Add ( "common_item_ico_2_pack_uvlist"     , DataReferenceItem.Type.AssetBundle_UvListFile , true);
		m_DataReferenceItem.Add ( "common_hd_res_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "common_hd_capa_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_cover_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_list_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_win_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_win_log_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_win_log_cover_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_win_log_list_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "travel_ef_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "info_anm_on_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);
		m_DataReferenceItem.Add ( "info_anm_off_layout"     , DataReferenceItem.Type.Resource_ViewTemplateItem , true);

		m_SceneId = a_sceneid;

		m_CallBack = new ExpeditionCallBack ( ExpeditionCallBack.eMode.Scene ) ;
		m_LayoutItemCollector = null;
		m_Tutorial = null;
		m_MyResume = null;

		m_Step = eStep.NONE;
		m_StepReq = eStep.NONE;
		m_SubStep = 0;

		m_Go_Return = false;
		m_Go_SelectExpeditionWeapon = false;
		m_Go_SelectExpeditionWeapon_ConquestId = (long)-1;
		m_Go_SelectExpeditionWeapon_Position = -1;
		m_Go_SelectExpeditionChara = false;
		m_Go_SelectExpeditionChara_ConquestId = (long)-1;
		m_Go_Organize = false;

		m_WorkData = null;
		m_SelList_WorkData = null;
	}

	static LayoutItemCollector s_InitParam_LayoutItemCollector = null;
	/// <summary>
	/// Lets a caller supply an existing layout collector and tutorial in place of new ones. Used
	/// only on a fresh entry, then cleared in INIT_SCENESTART.
	/// </summary>
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, ExpeditionTutorial a_tutorial)
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
	}

	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
	}

	~ExpeditionMainView()
	{

	}

	/// <summary>
	/// Unloads unused assets on a scene change and forces a garbage collection on every platform
	/// except Android.
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets() ;
		if (AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(this.GetType().FullName);
		}
	}

	/// <summary>
	/// Starts the reference on the asset list and marks it for preloading ahead of the scene start.
	/// </summary>
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(m_DataReferenceItem);
	}

	public void ContGuiMain()
	{
		if (m_CallBack != null) { m_CallBack.ContGuiMain(); }
	}

	/// <summary>
	/// Per-frame update: applies the step request, runs the current step, then always updates the
	/// callback and the tutorial.
	/// </summary>
	public void ContMain()
	{
		// A request made during the previous frame becomes the current step here.
		if (m_Step != m_StepReq) { m_Step = m_StepReq; m_SubStep = 0; }

		//------------------------------

		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		// The error-page jump wait is skipped once this scene is already in ERRORPAGE.
		if (m_Step != eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		// While a network retry dialog is up, the fader is forced off so the dialog stays usable.
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}

		//------------------------------

		switch (m_Step)
		{
		// Chooses the resume record. A new entry makes a fresh one that returns to the previous
		// scene; a re-entry pops the record this scene pushed when it left.
		case eStep.NONE:
			{
				// ExpeditionMainViewのResumeを取得
				if (ComResumeVillageCurrent.s_NewScene_Mode == true)
				{
					m_MyResume = new ExpeditionMainView.MyResume(m_Main.VilSceneOld.ToString());
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
					m_MyResume.m_ReturnFrom = string.Empty;
				}
				else
				{
					// The record is removed from the stack as soon as it is taken, so it is
					// consumed once.
					m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as ExpeditionMainView.MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();
					if (m_MyResume != null)
					{
						m_MyResume.m_ResumeMode = true;
					}
					else
					{
						// With no record to resume, a fallback named "ERROR" is used that returns
						// to HOME and requests a village map reload.
						m_MyResume = new ExpeditionMainView.MyResume("ERROR");
						m_MyResume.m_ResumeMode = false;
						m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
						m_Main.VilMapLoadReq = true;
					}
				}

				DataReferenceCounter.StartReference(m_DataReferenceItem);

				m_Main.SetModelDisp(false);
				m_Main.MapMain.MapDisp2D.ResetHeaderText();	// ヘッダテキストのリセット

				// Assets are not loaded in this step; loading starts on the next frame.
				m_StepReq = eStep.INIT_SCENESTART;
			}
			break;
		case eStep.INIT_SCENESTART:
			{
				// Sub-step 0 only starts the bundle load and returns, so polling begins on the
				// next frame.
				if (m_SubStep == 0)
				{
					m_DataReferenceItem.LoadAssetBundle_Start();
					m_SubStep ++;
					break;
				}
				else if (m_SubStep == 1)
				{
					// Polls each frame until loading finishes; during a bundle retry dialog the
					// fader is forced off as above.
					if ( ! m_DataReferenceItem.LoadAssetBundle_Update() )
					{
						if (AssetBundleData.RetryDialogFg)
						{
							Fader.MustDisable = true;
						}

						break;
					}
					// Once loading is done, the rest of the step runs in this same frame.
					m_SubStep ++;
				}

				//--------------------------------------------------------

				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault , true);

				//--------------------------------------------------

				if (m_MyResume.m_ResumeMode == false)
				{
					// On a fresh entry the collector comes from SetInitParam or is newly created;
					// a resume takes it from the record.
					if (s_InitParam_LayoutItemCollector == null)
					{
						// 初回作成
						m_LayoutItemCollector = new LayoutItemCollector();
						m_LayoutItemCollector.SetMain(m_Main);
					}
					else
					{
						// 作成済みのを使う
						m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
					}
					// Kept in the record so a re-entry reuses the same collector.
					m_MyResume.m_LayoutItemCollector = m_LayoutItemCollector;
				}
				else
				{
					// レジューム（再構築）
					m_LayoutItemCollector = m_MyResume.m_LayoutItemCollector;
				}

				// Same choice for the tutorial. A resume record whose tutorial was dropped
				// (ContMainAfter returned false) gets a new one.
				if (m_MyResume.m_ResumeMode == false)
				{
					if (s_InitParam_Tutorial == null)
					{
						m_Tutorial = new ExpeditionTutorial(m_LayoutItemCollector);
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
					if (m_Tutorial == null)
					{
						m_Tutorial = new ExpeditionTutorial(m_LayoutItemCollector);
						m_MyResume.m_Tutorial = m_Tutorial;
					}
				}

				//--------------------------------------------------

				if (m_MyResume.m_ResumeMode == false)
				{
					// A fresh entry starts new work data; a resume keeps the one that holds the
					// conquest selected before leaving.
					m_WorkData = new ExpeditionTool.ExpeditionWorkData();
					m_WorkData.m_NeedOpenExecuteDialog_Flag = true;	//新仕様で常に開くように変更
					m_MyResume.m_WorkData = m_WorkData;
				}
				else
				{
					m_WorkData = m_MyResume.m_WorkData;
				}

				//--------------------------------------------------	

				m_CallBack.Init ( m_WorkData , m_LayoutItemCollector , m_Main.TouchMgr , false , m_Main.SoundMain );

				// Clears the exit intents so a choice made before leaving is not acted on again
				// after a resume.
				m_Go_Return = false;
				m_Go_SelectExpeditionWeapon = false;
				m_Go_SelectExpeditionWeapon_ConquestId = (long)-1;
				m_Go_SelectExpeditionWeapon_Position = -1;
				m_Go_SelectExpeditionChara = false;
				m_Go_SelectExpeditionChara_ConquestId = (long)-1;
				m_Go_Organize = false;
				m_ResultData_View = null;

				//----

				ResetInitParam();

				//////////////////////////////////////////////////////////
				// ここまでで単体ツール用の初期化終了
				//////////////////////////////////////////////////////////

				if (m_MyResume.m_ResumeMode == false)
				{
					// A fresh entry gets empty selection-list data and goes straight to VIEW.
					m_SelList_WorkData = new SelListTool.SelListWorkData();
					m_MyResume.m_SelList_WorkData = m_SelList_WorkData;

					m_StepReq = eStep.VIEW;
				}
				else
				{
					//--------------------------------------------------------------------

					if (m_MyResume.m_ReturnFrom == "Go_SelectExpeditionChara")
					{
						// Back from the chara selection list. Both cancel and confirm set the
						// start dialog to reopen for the selected conquest.
						m_SelList_WorkData = m_MyResume.m_SelList_WorkData;		//318のリザルトを使わず樹乗を新たに取得
						if (m_SelList_WorkData.m_IsCancel == true)
						{
							//------------
							m_WorkData.m_NeedOpenStartDialog_ConquestId = m_WorkData.m_Select_ConquestId;
						}
						else
						{
							//------------

							m_WorkData.m_NeedOpenStartDialog_ConquestId = m_WorkData.m_Select_ConquestId;

							//---
							ExpeditionTool.OrganizeParamList organize_paramlist = new ExpeditionTool.OrganizeParamList();
							// Rebuilds the party from every panel with a DecideID of 0 or more,
							// that ID being the slot. For example, a chara panel with save id 57
							// and DecideID 2 calls SetCharaSaveId(57, 2).
							for (int i=0 ; i<m_SelList_WorkData.m_PanelData.m_PanelDataList.Count ; i++)
							{
								if (m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel != null)
								{
									if (m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
									{
										organize_paramlist.SetCharaSaveId (	m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_WeaponPanel.m_Param_WAC.m_CharaSaveId,
																			m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID);
									}
								}
								else if (m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel != null)
								{
									if (m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID >= 0)
									{
										organize_paramlist.SetCharaSaveId (	m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_CharaPanel.m_Param_WAC.m_CharaSaveId,
																			m_SelList_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID);
									}
								}
							}
							//----
							ExpeditionTool.QuestListItem quest_listitem = m_WorkData.m_QuestList.Find(
												delegate(ExpeditionTool.QuestListItem a_item){ if (a_item.conquestid == m_WorkData.m_Select_ConquestId){ return true; }else{ return false; } }
												);
							// The new list is attached to the matching quest item if one exists,
							// but is saved locally either way.
							if (quest_listitem != null)
							{
								quest_listitem.organize_paramlist = organize_paramlist;
							}

							//---
							organize_paramlist.SetSuccessRate(-1,-1,-1);
							// Success rates are reset to -1 before the list is saved.
							m_WorkData.OrganizeParamSet_LocalSave(organize_paramlist);
						}
					}
					//--
					else if (m_MyResume.m_ReturnFrom == "Go_SelectExpeditionWeapon")
					{
						// Back from the weapon selection list; the same start-dialog rule applies
						// to cancel and confirm.
						m_SelList_WorkData = m_MyResume.m_SelList_WorkData;		//318のリザルトを使わず樹乗を新たに取得
						if (m_SelList_WorkData.m_IsCancel == true)
						{
							//------------
							m_WorkData.m_NeedOpenStartDialog_ConquestId = m_WorkData.m_Select_ConquestId;
						}
						else
						{
							//------------

							m_WorkData.m_NeedOpenStartDialog_ConquestId = m_WorkData.m_Select_ConquestId;

							//---
							ExpeditionTool.OrganizeParamList organize_paramlist = null;
							// Gets the party already stored for the selected conquest; it stays
							// null if none is found.
							ExpeditionTool.QuestListItem quest_listitem = m_WorkData.m_QuestList.Find(
												delegate(ExpeditionTool.QuestListItem a_item){ if (a_item.conquestid == m_WorkData.m_Select_ConquestId){ return true; }else{ return false; } }
												);
							if (quest_listitem != null)
							{
								organize_paramlist = quest_listitem.organize_paramlist;
							}

							//---
							long old_charasaveid = (long)-1;
							long old_weaponsaveid = (long)-1;
							if (organize_paramlist != null)
							{
								// Reads the chara and weapon at the edited slot, left at -1 when
								// the list or slot is missing.
								if (organize_paramlist.GetParamWAC(m_SelList_WorkData.m_ExpeditionMode_PosIndex) != null)
								{
									old_charasaveid = organize_paramlist.GetParamWAC(m_SelList_WorkData.m_ExpeditionMode_PosIndex).m_CharaSaveId;
									old_weaponsaveid = organize_paramlist.GetParamWAC(m_SelList_WorkData.m_ExpeditionMode_PosIndex).m_WeaponSaveId;
								}
							}

							//---
							SelListTool.PanelDatas.PanelDataListItem newpanel = m_SelList_WorkData.m_PanelData.Find_DecideID(m_SelList_WorkData.m_Once_DecideID);
							// The chosen panel is the one whose DecideID equals m_Once_DecideID,
							// which was set to the slot position before leaving.
							if (newpanel != null && newpanel.m_WeaponPanel != null)
							{
								long new_charasaveid = newpanel.m_WeaponPanel.m_Param_WAC.m_CharaSaveId;
								long new_weaponsaveid = newpanel.m_WeaponPanel.m_Param_WAC.m_WeaponSaveId;

								//----
								//	新しく装着する武器を装備しているユーザーデータがある場合、入れ替え処理
								//----
								if (new_charasaveid >= (long)0 && old_weaponsaveid >= 0 && new_charasaveid != old_charasaveid && old_weaponsaveid != new_weaponsaveid)
								{
									// Swap: if the new weapon is on a different chara, that chara
									// takes the slot's old weapon. Example: slot chara 10 holds
									// weapon 100; picking weapon 200 from chara 20 equips 100 on
									// 20, then 200 on 10.
									ComUser.Equip(old_weaponsaveid , new_charasaveid);
								}

								//----
								//	選んだ武器を装備させる
								//----
								ComUser.Equip(new_weaponsaveid , old_charasaveid);
							}

							//---
							if (organize_paramlist != null)
							{
								// Without a stored party, no local save happens after the equip
								// changes.
								organize_paramlist.SetSuccessRate(-1,-1,-1);
								m_WorkData.OrganizeParamSet_LocalSave(organize_paramlist);
							}
						}
					}
					//--
					m_StepReq = eStep.VIEW;
				}
			}
			break;
		case eStep.VIEW:
			{
				// Reloads the saved parties and checks them against current equipment, then
				// requests the UI; this retries every frame until the request is accepted.
				if (m_SubStep == 0)
				{
					// 編成情報をローカルから読み込む
					m_WorkData.OrganizeParamSet_LocalLoad();
					m_WorkData.OrganizeParamSet_EquipCheck();
					
					m_ResultData_View = new CallBackResultData();
	
					// UIを表示開始
					if (m_CallBack.Req_ExpeditionDisp_View(m_ResultData_View)) { m_SubStep++; }
				}
				else if (! Fader.ChkFadeNow() && ! m_CallBack.IsBusy_ExpeditionDisp_View(true))
				{
					// Acts only after fades end and the UI is idle, then turns the result into one
					// exit intent.
					if (m_ResultData_View.scenechange == CallBackResultData.eSceneChange.SelList_SelectExpeditionWeapon)
					{
						m_Go_SelectExpeditionWeapon = true;
						m_Go_SelectExpeditionWeapon_ConquestId = m_ResultData_View.result_id;
						// The UI result must carry a "position" entry for a weapon change; it
						// marks the slot to edit.
						m_Go_SelectExpeditionWeapon_Position = m_ResultData_View.result_indexlist["position"];
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}
					//--
					else if (m_ResultData_View.scenechange == CallBackResultData.eSceneChange.SelList_SelectExpeditionChara)
					{
						m_Go_SelectExpeditionChara = true;
						m_Go_SelectExpeditionChara_ConquestId = m_ResultData_View.result_id;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}
					//--
					else if (m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Organize_View)
					{
						m_Go_Organize = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}
					//--
					else
					{
						// Any other result, including no scene change, is treated as leaving the
						// expedition screen.
						m_Go_Return = true;
						m_StepReq = eStep.EXIT_SCENECHANGE;
						m_ResultData_View = null;
					}
				}
			}
			break;
		case eStep.EXIT_SCENECHANGE:
			{
				// Leaving waits for a busy tutorial to finish.
				if (m_Tutorial != null && m_Tutorial.IsBusy()) { break; }

				//----

				m_Step = eStep.NONE;
				// Both step fields go back to NONE so a later re-entry starts from resume lookup;
				// an error page request below replaces the request.
				m_StepReq = eStep.NONE;

				// The callback is released before the collector is finished, and both before the
				// static textures are cleared.
				m_CallBack.Release();
				InstanceDeleter.SetFinish(ref m_LayoutItemCollector);

				StaticTexturePackage.ClearAll();

				//----

				DataReferenceCounter.EndReference(m_DataReferenceItem);

				// Error page requests win, then general jump requests, then this scene's own
				// intents.
				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()) { m_StepReq = eStep.ERRORPAGE; }
				else if (ComDisp2DJumpSceneRequest.IsRequest())
				{
					// An external jump clears m_ReturnFrom so a later resume does not reapply a
					// selection result.
					m_MyResume.m_ReturnFrom = string.Empty;
					m_Main.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo() , true , m_MyResume );
				}
				else if (m_Go_SelectExpeditionChara == true)
				{
					// Prepares the chara selection list. Its panels are tagged with party,
					// expedition, support and current-slot values before the list is shown.
					m_MyResume.m_ReturnFrom = "Go_SelectExpeditionChara";

					//----
					//	編成キャラ
					//----
					m_SelList_WorkData.ResetParam();
						SelListTool.PanelDatas.ListUpParam listupparam = new SelListTool.PanelDatas.ListUpParam();
						// Only chara panels are listed, and no single slot is targeted.
						listupparam.charapanel_flag = true;
						//----
						m_SelList_WorkData.m_Once_DecideID = -1;
						m_SelList_WorkData.m_PanelData.ListUpPanelDataList(listupparam);

						//----1個目:編成済み番号を入れる
						//----2個目:探索済み番号を入れる
						//----3個目:ステータス指定スキルを入れる
						//----4個目:編成中から選択したCharaSaveIdをセットする

						//--------------------
						//１個目:編成済み番号をセットする
						//--------------------

						for (int i=0 ; i<5 ; i++)
						{
							// Marks weapons used in the five organize decks as deck*10 + slot;
							// deck 2 slot 3 gives 23. Only the first deck found is kept, because
							// values below 0 are the only ones overwritten.
							ParamOrganize paramorg = ComUser.GetOrgData(i);
							for (int j=0 ; j<5 ; j++)
							{
								long weaponsaveid = paramorg.GetWeaponId(j);
								if (weaponsaveid >= (long)0)
								{
									SelListTool.PanelDatas.PanelDataListItem weaponitem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(weaponsaveid);
									//----
									if (weaponitem != null && weaponitem.m_OrganizeValue < (long)0)
									{
										weaponitem.m_OrganizeValue = (i*10) + j;
									}
								}
							}
						}
						//--------------------
						//２個目:探索済み番号をセットする（Executeのみ）
						//--------------------
						for (int i=0 ; i<ComUser.GetExpeditionData().m_ExecuteList.Count ; i++)
						{
							// Marks charas on running expeditions as index*10 + position; only the
							// first entry per chara is kept.
							SelListTool.PanelDatas.PanelDataListItem charaitem = m_SelList_WorkData.m_PanelData.Find_CharaSaveId(ComUser.GetExpeditionData().m_ExecuteList[i].m_CharaSaveId);
							//----
							if (charaitem != null && charaitem.m_ExpeditionValue < (long)0)
							{
								charaitem.m_ExpeditionValue = i*10 + ComUser.GetExpeditionData().m_ExecuteList[i].m_Position;
							}
						}
						//--------------------
						//３個目:ステータス指定スキルをセットする
						//--------------------
						for (int i=0 ; i<8 ; i++)
						{
							// Marks weapons listed in the eight support types as type*100 + index.
							// Nothing prevents overwriting, so the last match wins.
							ParamSupport paramsupport = ComUser.GetSupportData((ParamSupport.Type)i);
							//----
							for (int j=0 ; j<paramsupport.m_SupportList.Count ; j++)
							{
								long weaponsaveid = paramsupport.m_SupportList[j];
								if (weaponsaveid >= (long)0)
								{
									SelListTool.PanelDatas.PanelDataListItem weaponitem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(weaponsaveid);
									//----
									if (weaponitem != null)
									{
										weaponitem.m_SupportValue = (i*100) + j;
									}
								}
							}
						}
						//--------------------
						//４個目:編成中から選択したCharaSaveIdをセットする
						//--------------------
						ExpeditionTool.QuestListItem quest_listitem = m_WorkData.m_QuestList.Find(
												delegate(ExpeditionTool.QuestListItem a_item){ if (a_item.conquestid == m_WorkData.m_Select_ConquestId){ return true; }else{ return false; } }
												);
						if (quest_listitem != null && quest_listitem.organize_paramlist != null)
						{
							for (int i=0 ; i<quest_listitem.organize_paramlist.GetPositionMax() ; i++)
							{
								// Charas already in this conquest's party get their slot as
								// DecideID, so they show as chosen.
								if (quest_listitem.organize_paramlist.IsOK(i , false , true , true , true) == true)
								{
									SelListTool.PanelDatas.PanelDataListItem charaitem = m_SelList_WorkData.m_PanelData.Find_CharaSaveId(quest_listitem.organize_paramlist.GetParamWAC(i).m_CharaSaveId);
									//----
									if (charaitem != null)
									{
										charaitem.m_DecideID = i;
									}
								}
							}
						}

						// Built after all DecideID values are set, so it includes the current
						// party.
						m_SelList_WorkData.CreateDecideList();

					//----

					// SELLIST_LISTUPを表示する前にSelListMainListUpのNextSceneを（連続して画面切り替えをする）
					SelListMainListUp.SetInitParam(m_LayoutItemCollector, null, m_SelList_WorkData, 5);
					// The resume record is pushed with the request so this scene can restore its
					// state when the list returns.
					m_Main.SetVilSceneReq( VillageMain.eVilScene.SELLIST_LISTUP , true , m_MyResume );
				}
				else if (m_Go_SelectExpeditionWeapon == true)
				{
					// Prepares the weapon selection list for the slot picked in VIEW.
					m_MyResume.m_ReturnFrom = "Go_SelectExpeditionWeapon";

					//----
					//	編成武器
					//----

					//--------------------

					//----
					//オルガニゼーションパラメータを取得
					ExpeditionTool.OrganizeParamList organize_paramlist = null;
					ExpeditionTool.QuestListItem quest_listitem = m_WorkData.m_QuestList.Find(
														delegate(ExpeditionTool.QuestListItem a_item){ if (a_item.conquestid == m_Go_SelectExpeditionWeapon_ConquestId){ return true; }else{ return false; } }
														);
					if (quest_listitem != null)
					{
						organize_paramlist = quest_listitem.organize_paramlist;
					}
					// An empty party is used when the conquest has none stored, so the reads below
					// do not hit null.
					if (organize_paramlist == null)
					{
						organize_paramlist = new ExpeditionTool.OrganizeParamList();
					}

					//--------------------

					m_SelList_WorkData.ResetParam();
					m_SelList_WorkData.m_ExpeditionMode_PosIndex = m_Go_SelectExpeditionWeapon_Position;

					//----
					SelListTool.PanelDatas.ListUpParam listupparam = new SelListTool.PanelDatas.ListUpParam();
					listupparam.weaponpanel_flag = true;
					// Listed weapons are limited by the chara kind at the edited slot.
					listupparam.weaponpanel_limitparam = new SelListTool.PanelDatas.ListUpParam.LimitParam[]{
								new SelListTool.PanelDatas.ListUpParam.LimitParam((int)organize_paramlist.GetParamWAC(m_Go_SelectExpeditionWeapon_Position).m_Chara_Kind,-1,false,-1)
								};

					//----
					m_SelList_WorkData.m_Once_DecideID = m_Go_SelectExpeditionWeapon_Position;;
					m_SelList_WorkData.m_PanelData.ListUpPanelDataList(listupparam);

					//----1個目:編成済み番号を入れる
					//----2個目:探索済み番号を入れる
					//----3個目:ステータス指定スキルを入れる
					//----4個目:編成中から選択したCharaSaveIdをセットする

					//--------------------
					//１個目:編成済み番号をセットする
					//--------------------

					for (int i=0 ; i<organize_paramlist.GetPositionMax() ; i++)
					{
						// The slot being edited marks its own chara as the change target; charas
						// in other slots get their slot as DecideID.
						if (organize_paramlist.GetParamWAC(i).m_CharaSaveId >= (long)0)
						{
							SelListTool.PanelDatas.PanelDataListItem charaitem = m_SelList_WorkData.m_PanelData.Find_CharaSaveId(organize_paramlist.GetParamWAC(i).m_CharaSaveId);
							//----
							if (charaitem != null)
							{
								if (m_Go_SelectExpeditionWeapon_Position == i) {
									//original character
									charaitem.m_OnceTargetDecideID = i;
								}
								else
								{
									charaitem.m_DecideID = i;
								}
							}
						}
					}
					// Built before the party, expedition and support tags are added below.
					m_SelList_WorkData.CreateDecideList();

					//--------------------
					//1個目:編成済み番号をセットする
					//--------------------

					for (int i=0 ; i<5 ; i++)
					{
						ParamOrganize paramorg = ComUser.GetOrgData(i);
						for (int j=0 ; j<5 ; j++)
						{
							long weaponsaveid = paramorg.GetWeaponId(j);
							if (weaponsaveid >= (long)0)
							{
								SelListTool.PanelDatas.PanelDataListItem weaponitem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(weaponsaveid);
								//----
								if (weaponitem != null && weaponitem.m_OrganizeValue < (long)0)
								{
									weaponitem.m_OrganizeValue = (i*10) + j;
								}
							}
						}
					}
					//--------------------
					//２個目:探索済み番号をセットする（Executeのみ）
					//--------------------
					for (int i=0 ; i<ComUser.GetExpeditionData().m_ExecuteList.Count ; i++)
					{
						SelListTool.PanelDatas.PanelDataListItem charaitem = m_SelList_WorkData.m_PanelData.Find_CharaSaveId(ComUser.GetExpeditionData().m_ExecuteList[i].m_CharaSaveId);
						//----
						if (charaitem != null && charaitem.m_ExpeditionValue < (long)0)
						{
							charaitem.m_ExpeditionValue = i*10 + ComUser.GetExpeditionData().m_ExecuteList[i].m_Position;
						}
					}

					//--------------------
					//３個目:ステータス指定スキルをセットする
					//--------------------
					for (int i = 0; i < 8; i++)
					{
						ParamSupport paramsupport = ComUser.GetSupportData((ParamSupport.Type)i);
						//----
						for (int j=0 ; j<paramsupport.m_SupportList.Count ; j++)
						{
							long weaponsaveid = paramsupport.m_SupportList[j];
							if (weaponsaveid >= (long)0)
							{
								SelListTool.PanelDatas.PanelDataListItem weaponitem = m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(weaponsaveid);
								//----
								if (weaponitem != null)
								{
										weaponitem.m_SupportValue = (i*100) + j;
								}
							}
						}
					}
					//--------------------

					// SELLIST_LISTUPを表示する前にSelListMainListUpのNextSceneを（連続して画面切り替えをする）
					SelListMainListUp.SetInitParam(m_LayoutItemCollector, null, m_SelList_WorkData, 6);
					m_Main.SetVilSceneReq( VillageMain.eVilScene.SELLIST_LISTUP , true , m_MyResume );
				}
				else if (m_Go_Organize == true)
				{
					m_MyResume.m_ReturnFrom = "Go_Organize";

					// Organize is opened without the resume record; m_ReturnFrom is still set to
					// "Go_Organize".
					m_Main.SetVilSceneReq( VillageMain.eVilScene.ORGANIZE_VIEW );
				}
				else if (m_Go_Return == true)
				{
					m_MyResume.m_ReturnFrom = string.Empty;

					// Returning requests a network data refresh and passes no resume record, so
					// this scene's state is not kept.
					VillageMain.SetNetDataReq();

					m_Main.SetVilSceneReq( m_MyResume.m_ReturnScene , false , null );
				}

				//----

				AssetBundleData.SetDeleteAll();
				// Runs after every exit branch, including the error page case.
				ResourceManager.Instance.UnloadUnusedAssets() ;

				UnityTool.GC_Collect(this.GetType().FullName);
			}
			break;
		case eStep.ERRORPAGE:
			// Stays idle here, waiting for the error page jump.
			break;
		}

		//------------------------------

		bool active_view = true;
		
		// The callback is updated every frame, whatever the step.
		if (m_CallBack != null) { m_CallBack.ContMain(active_view); }

		//------------------------------

		if (m_Tutorial != null)
		{
			// Once ContMainAfter returns false the tutorial is dropped and no longer checked
			// before leaving.
			if ( ! m_Tutorial.ContMainAfter() )
			{
				m_Tutorial = null;
			}
		}
	}

	//################################################--

	public enum eStep
	{
		/// <summary>
		/// Step values for ContMain; NUM only counts the entries.
		/// </summary>
		NONE = 0,

		INIT_SCENESTART ,				//シーン生成開始

		VIEW ,							//表示中

		EXIT_SCENECHANGE ,				//シーン移行
		ERRORPAGE ,						//エラーページ中

		NUM ,
	}

	/// <summary>
	/// State pushed with scene requests and popped in NONE when this scene is re-entered.
	/// </summary>
	public class MyResume : ComResume
	{
		public MyResume(string a_name)
		{
			m_Name = a_name;
		}

		public LayoutItemCollector m_LayoutItemCollector = null;
		public ExpeditionTutorial m_Tutorial = null;

		public ExpeditionTool.ExpeditionWorkData m_WorkData = null;
		public SelListTool.SelListWorkData m_SelList_WorkData = null;

		/// <summary>
		/// Marker for the selection list that was opened; INIT_SCENESTART compares it with
		/// "Go_SelectExpeditionChara" and "Go_SelectExpeditionWeapon" to apply the result.
		/// </summary>
		public string m_ReturnFrom = null;

		/// <summary>
		/// Scene to go back to when leaving: the previous scene on a fresh entry, or HOME in the
		/// fallback.
		/// </summary>
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;
	}
}
