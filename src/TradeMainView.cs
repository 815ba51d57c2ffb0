/*
 * Runs the trade scene inside the village scene system as a step machine advanced once per
 * ContMain call. NONE picks up or creates resume data, and INIT_SCENESTART loads asset bundles and
 * sets up the collector, tutorial and work data. VIEW shows the trade display through
 * TradeCallBack and waits for its result, and EXIT_SCENECHANGE releases everything and requests
 * the next scene. MyResume keeps the collector, tutorial and work data across a trip to the weapon
 * selection list, so the trade screen can be resumed. Static init parameters let a caller supply a
 * collector and tutorial, and TradeTutorial.s_tuto is kept in step with this scene's tutorial
 * after each call.
 */
using System;
using UnityEngine;

public class TradeMainView
{
	/// <summary>
	/// Snapshot stored in the village resume stack; when a later scene returns here, NONE pops it
	/// and INIT_SCENESTART reuses its objects instead of creating new ones.
	/// </summary>
	public class MyResume : ComResume
	{
		public LayoutItemCollector m_LayoutItemCollector;

		public TradeTutorial m_Tutorial;

		public TradeTool.TradeWorkData m_WorkData;

		public SelListTool.SelListWorkData m_SelList_WorkData;

		/// <summary>
		/// Set to "Go_SelectTradeWeapon" only when leaving for the weapon list; INIT_SCENESTART
		/// checks it to restore m_SelList_WorkData.
		/// </summary>
		public string m_ReturnFrom;

		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;

		public MyResume(string a_name)
		{
			this.m_Name = a_name;
		}
	}

	public enum eStep
	{
		NONE,
		INIT_SCENESTART,
		VIEW,
		EXIT_SCENECHANGE,
		/// <summary>
		/// ContMain has no case for this step; while in it, only the callback and tutorial updates
		/// after the switch run.
		/// </summary>
		ERRORPAGE,
		NUM
	}

	private static TradeTutorial s_InitParam_Tutorial;

	private VillageMain m_Main;

	private DataReferenceItem m_DataReferenceItem;

	private TradeCallBack m_CallBack;

	private LayoutItemCollector m_LayoutItemCollector;

	private TradeTutorial m_Tutorial;

	private TradeMainView.MyResume m_MyResume;

	/// <summary>
	/// m_Step is the running step and m_StepReq the requested one; a request is applied at the
	/// start of the next ContMain call, which also resets m_SubStep to 0.
	/// </summary>
	private TradeMainView.eStep m_Step;

	private TradeMainView.eStep m_StepReq;

	private int m_SubStep;

	private bool m_Go_Return;

	private bool m_Go_SelectTradeWeapon;

	/// <summary>
	/// Trade list index chosen in VIEW; -1 means none.
	/// </summary>
	private int m_Go_SelectTradeWeapon_Trade_ListIndex = -1;

	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;

	private CallBackResultData m_ResultData_View;

	private TradeTool.TradeWorkData m_WorkData;

	private SelListTool.SelListWorkData m_SelList_WorkData;

	public TradeMainView(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		// Clears any pending init parameters, so SetInitParam only takes effect if it is called
		// after this constructor and before INIT_SCENESTART finishes loading.
		CollectorCommand.ResetDramaState();
		TradeMainView.ResetInitParam();
		this.m_Main = a_main;
		this.m_DataReferenceItem = new DataReferenceItem(base.ToString());
		// The assets the trade screen and its shared header parts use; the list is referenced in
		// NONE or PreLoad, loaded in INIT_SCENESTART and released in EXIT_SCENECHANGE.
		this.m_DataReferenceItem.Add("trade_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("trade_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("trade_bg_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("trade_mask_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("trade_sub_panel_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("win_alart_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("win_alart_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_aigis_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_aigis_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_chr_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_chr_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_hd_bt_close_s_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_unit_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_unit_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_num_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_num_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_item_ico_1_pack", DataReferenceItem.Type.Common_Texture, true);
		this.m_DataReferenceItem.Add("common_item_ico_1_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_item_ico_2_pack", DataReferenceItem.Type.Common_Texture, true);
		this.m_DataReferenceItem.Add("common_item_ico_2_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_hd_res_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_hd_capa_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_SceneId = a_sceneid;
		this.m_CallBack = new TradeCallBack(TradeCallBack.eMode.Scene);
		this.m_LayoutItemCollector = null;
		this.m_Tutorial = null;
		this.m_MyResume = null;
		this.m_Step = TradeMainView.eStep.NONE;
		this.m_StepReq = TradeMainView.eStep.NONE;
		this.m_SubStep = 0;
		this.m_Go_Return = false;
		this.m_Go_SelectTradeWeapon = false;
		this.m_Go_SelectTradeWeapon_Trade_ListIndex = -1;
		this.m_WorkData = null;
		this.m_SelList_WorkData = null;
	}

	private static LayoutItemCollector s_InitParam_LayoutItemCollector = null;

	/// <summary>
	/// Optional objects to reuse instead of creating new ones; INIT_SCENESTART consumes them once
	/// on a fresh start and clears them right after, and ignores them when resuming.
	/// </summary>
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, TradeTutorial a_tutorial)
	{
		TradeMainView.s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		TradeMainView.s_InitParam_Tutorial = a_tutorial;
	}

	public static void ResetInitParam()
	{
		TradeMainView.s_InitParam_LayoutItemCollector = null;
		TradeMainView.s_InitParam_Tutorial = null;
	}

	~TradeMainView()
	{
	}

	public void ContChangeScene()
	{
		// Unloads unused assets; the garbage collector is run only when not on Android.
		ResourceManager.Instance.UnloadUnusedAssets();
		if (!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(base.GetType().FullName, false);
		}
	}

	public void PreLoad()
	{
		// Takes a reference on the asset list and queues it for preloading.
		DataReferenceCounter.StartReference(this.m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(this.m_DataReferenceItem);
	}

	public void ContGuiMain()
	{
		if (this.m_CallBack != null)
		{
			this.m_CallBack.ContGuiMain();
		}
	}

	public void ContMain()
	{
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}
		// Jump requests are processed on every call; the error page wait is skipped while already
		// in the ERRORPAGE step.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if (this.m_Step != TradeMainView.eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}
		switch (this.m_Step)
		{
		case TradeMainView.eStep.NONE:
			// A fresh entry builds resume data that returns to the previous village scene.
			// Otherwise the top resume entry is popped, and if it is missing or not a MyResume, a
			// fallback returns to HOME and asks for a map reload.
			if (ComResumeVillageCurrent.s_NewScene_Mode)
			{
				this.m_MyResume = new TradeMainView.MyResume(this.m_Main.VilSceneOld.ToString());
				this.m_MyResume.m_ResumeMode = false;
				this.m_MyResume.m_ReturnScene = this.m_Main.VilSceneOld;
				this.m_MyResume.m_ReturnFrom = string.Empty;
			}
			else
			{
				this.m_MyResume = (ComResumeVillageCurrent.GetLastMyResume() as TradeMainView.MyResume);
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				if (this.m_MyResume != null)
				{
					this.m_MyResume.m_ResumeMode = true;
				}
				else
				{
					this.m_MyResume = new TradeMainView.MyResume("ERROR");
					this.m_MyResume.m_ResumeMode = false;
					this.m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					this.m_Main.VilMapLoadReq = true;
				}
			}
			DataReferenceCounter.StartReference(this.m_DataReferenceItem);
			this.m_Main.SetModelDisp(false);
			this.m_Main.MapMain.MapDisp2D.ResetHeaderText();
			this.m_StepReq = TradeMainView.eStep.INIT_SCENESTART;
			break;
		case TradeMainView.eStep.INIT_SCENESTART:
			if (this.m_SubStep == 0)
			{
				// Sub-step 0 starts loading and sub-step 1 polls until loading is done; when it
				// finishes, the setup below runs in the same call.
				this.m_DataReferenceItem.LoadAssetBundle_Start();
				this.m_SubStep++;
			}
			else
			{
				if (this.m_SubStep == 1)
				{
					if (!this.m_DataReferenceItem.LoadAssetBundle_Update())
					{
						if (AssetBundleData.RetryDialogFg)
						{
							Fader.MustDisable = true;
						}
						break;
					}
					this.m_SubStep++;
				}
				// Setup runs once, because it ends by requesting VIEW, which takes effect on the
				// next call.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
				if (!this.m_MyResume.m_ResumeMode)
				{
					// On a fresh start the init parameter is used when supplied, else a new
					// collector is made; on resume the stored one is reused.
					if (TradeMainView.s_InitParam_LayoutItemCollector == null)
					{
						this.m_LayoutItemCollector = new LayoutItemCollector();
						this.m_LayoutItemCollector.SetMain(this.m_Main);
					}
					else
					{
						this.m_LayoutItemCollector = TradeMainView.s_InitParam_LayoutItemCollector;
					}
					this.m_MyResume.m_LayoutItemCollector = this.m_LayoutItemCollector;
				}
				else
				{
					this.m_LayoutItemCollector = this.m_MyResume.m_LayoutItemCollector;
				}
				if (!this.m_MyResume.m_ResumeMode)
				{
					if (TradeMainView.s_InitParam_Tutorial == null)
					{
						this.m_Tutorial = new TradeTutorial(this.m_LayoutItemCollector);
					}
					else
					{
						this.m_Tutorial = TradeMainView.s_InitParam_Tutorial;
					}
					this.m_MyResume.m_Tutorial = this.m_Tutorial;
				}
				else
				{
					this.m_Tutorial = this.m_MyResume.m_Tutorial;
					// The resumed tutorial may have been dropped, so a new one is made and stored
					// back.
					if (this.m_Tutorial == null)
					{
						this.m_Tutorial = new TradeTutorial(this.m_LayoutItemCollector);
						this.m_MyResume.m_Tutorial = this.m_Tutorial;
					}
				}
				if (!this.m_MyResume.m_ResumeMode)
				{
					this.m_WorkData = new TradeTool.TradeWorkData();
					// Fresh work data asks for the trade list to be loaded; resumed work data
					// keeps its existing list.
					this.m_WorkData.m_Need_LoadList = true;
					this.m_MyResume.m_WorkData = this.m_WorkData;
				}
				else
				{
					this.m_WorkData = this.m_MyResume.m_WorkData;
				}
				this.m_CallBack.Init(this.m_WorkData, this.m_LayoutItemCollector, this.m_Main.TouchMgr, false, this.m_Main.SoundMain);
				this.m_Go_Return = false;
				this.m_Go_SelectTradeWeapon = false;
				this.m_Go_SelectTradeWeapon_Trade_ListIndex = -1;
				this.m_ResultData_View = null;
				// Init parameters are cleared once consumed, so a later entry does not reuse them.
				TradeMainView.ResetInitParam();
				if (!this.m_MyResume.m_ResumeMode)
				{
					this.m_SelList_WorkData = new SelListTool.SelListWorkData();
					this.m_MyResume.m_SelList_WorkData = this.m_SelList_WorkData;
					this.m_StepReq = TradeMainView.eStep.VIEW;
				}
				else
				{
					// Only a return from the weapon list restores the selection work data; other
					// resumes leave m_SelList_WorkData as the constructor set it.
					if (this.m_MyResume.m_ReturnFrom == "Go_SelectTradeWeapon")
					{
						this.m_SelList_WorkData = this.m_MyResume.m_SelList_WorkData;
						this.m_WorkData.m_Need_OpenDialog = false;
					}
					this.m_StepReq = TradeMainView.eStep.VIEW;
				}
			}
			break;
		case TradeMainView.eStep.VIEW:
			if (this.m_SubStep == 0)
			{
				// The level is recalculated before each view request, and the request is retried
				// on every call until it is accepted.
				TradeTutorial.s_tuto = true;
				this.m_WorkData.CalcFacLevel();
				this.m_ResultData_View = new CallBackResultData();
				if (this.m_CallBack.Req_TradeDisp_View(this.m_ResultData_View))
				{
					this.m_SubStep++;
				}
			}
			else if (!Fader.ChkFadeNow() && !this.m_CallBack.IsBusy_TradeDisp_View(true))
			{
				if (this.m_ResultData_View.scenechange == CallBackResultData.eSceneChange.SelList_SelectTradeWeapon)
				{
					this.m_Go_SelectTradeWeapon = true;
					this.m_Go_SelectTradeWeapon_Trade_ListIndex = this.m_ResultData_View.result_indexlist["trade_listindex"];
					this.m_StepReq = TradeMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
				else
				{
					this.m_Go_Return = true;
					this.m_StepReq = TradeMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
			}
			break;
		case TradeMainView.eStep.EXIT_SCENECHANGE:
			// Exit waits until the tutorial is idle.
			if (this.m_Tutorial != null && this.m_Tutorial.IsBusy())
			{
				break;
			}
			// Steps are reset to NONE here so that a later entry starts over; the branches below
			// may still request ERRORPAGE.
			this.m_Step = TradeMainView.eStep.NONE;
			this.m_StepReq = TradeMainView.eStep.NONE;
			this.m_CallBack.Release();
			InstanceDeleter.SetFinish<LayoutItemCollector>(ref this.m_LayoutItemCollector);
			StaticTexturePackage.ClearAll();
			DataReferenceCounter.EndReference(this.m_DataReferenceItem);
			// Destinations are tried in order: a pending error page, then a jump request that
			// keeps the resume, then a plain return without a resume, then weapon selection that
			// keeps the resume.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				this.m_StepReq = TradeMainView.eStep.ERRORPAGE;
			}
			else if (ComDisp2DJumpSceneRequest.IsRequest())
			{
				this.m_MyResume.m_ReturnFrom = string.Empty;
				this.m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, this.m_MyResume, false);
			}
			else if (this.m_Go_Return)
			{
				this.m_MyResume.m_ReturnFrom = string.Empty;
				VillageMain.SetNetDataReq();
				// FAC_OTHER is never returned to; it is replaced by HOME.
				if (this.m_MyResume.m_ReturnScene == VillageMain.eVilScene.FAC_OTHER)
				{
					this.m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
				}
				this.m_Main.SetVilSceneReq(this.m_MyResume.m_ReturnScene, false, null, false);
			}
			else if (this.m_Go_SelectTradeWeapon)
			{
				this.m_MyResume.m_ReturnFrom = "Go_SelectTradeWeapon";
				// The row picked in VIEW; its from_tradeitem_list yields one limit entry per
				// required item.
				TradeTool.TradeListItem tradeListItem = this.m_WorkData.m_TradeList[this.m_Go_SelectTradeWeapon_Trade_ListIndex];
				this.m_SelList_WorkData.ResetParam();
				this.m_SelList_WorkData.m_TradeMode_WorkData = this.m_WorkData;
				this.m_SelList_WorkData.m_TradeMode_ListIndex = this.m_Go_SelectTradeWeapon_Trade_ListIndex;
				SelListTool.PanelDatas.ListUpParam listUpParam = new SelListTool.PanelDatas.ListUpParam();
				listUpParam.weaponpanel_flag = true;
				// Example: a row needing a weapon and a non-weapon item gets two entries, a weapon
				// limit first and null second. A master-id limit passes -1 for kind and rarity
				// plus the weapon master id; otherwise kind, rarity and the rarity-only flag are
				// passed with -1 as the id.
				listUpParam.weaponpanel_limitparam = new SelListTool.PanelDatas.ListUpParam.LimitParam[tradeListItem.from_tradeitem_list.Count];
				for (int i = 0; i < listUpParam.weaponpanel_limitparam.Length; i++)
				{
					if (tradeListItem.from_tradeitem_list[i].m_Reward.Get_Kind() == eItemKind.WEAPON)
					{
						if (tradeListItem.from_tradeitem_list[i].m_Limit_Weapon_MasterIdMode)
						{
							listUpParam.weaponpanel_limitparam[i] = new SelListTool.PanelDatas.ListUpParam.LimitParam(-1, -1, false, tradeListItem.from_tradeitem_list[i].m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId);
						}
						else
						{
							listUpParam.weaponpanel_limitparam[i] = new SelListTool.PanelDatas.ListUpParam.LimitParam((int)tradeListItem.from_tradeitem_list[i].m_Limit_Weapon_Kind, (int)tradeListItem.from_tradeitem_list[i].m_Limit_Weapon_Rarity_Value, tradeListItem.from_tradeitem_list[i].m_Limit_Weapon_Rarity_Only, -1L);
						}
					}
					else
					{
						listUpParam.weaponpanel_limitparam[i] = null;
					}
				}
				this.m_SelList_WorkData.m_Once_DecideID = -1;
				this.m_SelList_WorkData.m_PanelData.ListUpPanelDataList(listUpParam);
				// Weapons used in the five organizations, five slots each, get organize value
				// j*10+k; for example, organization 2 slot 3 gives 23. Only the first slot found
				// is kept, since a value is written only while it is still negative.
				for (int j = 0; j < 5; j++)
				{
					ParamOrganize orgData = ComUser.GetOrgData(j);
					for (int k = 0; k < 5; k++)
					{
						long weaponId = orgData.GetWeaponId(k);
						if (weaponId >= 0L)
						{
							SelListTool.PanelDatas.PanelDataListItem panelDataListItem = this.m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(weaponId);
							if (panelDataListItem != null && panelDataListItem.m_OrganizeValue < 0L)
							{
								panelDataListItem.m_OrganizeValue = (long)(j * 10 + k);
							}
						}
					}
				}
				// Characters on expeditions get l*10 plus their position; for example, entry 1 at
				// position 4 gives 14. Again only the first match is kept.
				for (int l = 0; l < ComUser.GetExpeditionData().m_ExecuteList.Count; l++)
				{
					SelListTool.PanelDatas.PanelDataListItem panelDataListItem2 = this.m_SelList_WorkData.m_PanelData.Find_CharaSaveId(ComUser.GetExpeditionData().m_ExecuteList[l].m_CharaSaveId);
					if (panelDataListItem2 != null && panelDataListItem2.m_ExpeditionValue < 0L)
					{
						panelDataListItem2.m_ExpeditionValue = (long)(l * 10 + ComUser.GetExpeditionData().m_ExecuteList[l].m_Position);
					}
				}
				// Supported weapons across the eight support types get m*100+n; for example, type
				// 3 index 12 gives 312. This value has no first-match check, so a later match
				// replaces an earlier one.
				for (int m = 0; m < 8; m++)
				{
					ParamSupport supportData = ComUser.GetSupportData((ParamSupport.Type)m);
					for (int n = 0; n < supportData.m_SupportList.Count; n++)
					{
						long num = supportData.m_SupportList[n];
						if (num >= 0L)
						{
							SelListTool.PanelDatas.PanelDataListItem panelDataListItem3 = this.m_SelList_WorkData.m_PanelData.Find_WeaponSaveId(num);
							if (panelDataListItem3 != null)
							{
								panelDataListItem3.m_SupportValue = (long)(m * 100 + n);
							}
						}
					}
				}
				// The prepared selection data and the collector are passed as init parameters
				// before the switch is requested. The resume is passed along with the switch, so
				// returning restores this scene.
				SelListMainListUp.SetInitParam(this.m_LayoutItemCollector, null, this.m_SelList_WorkData, 7);
				this.m_Main.SetVilSceneReq(VillageMain.eVilScene.SELLIST_LISTUP, true, this.m_MyResume, false);
			}
			// Runs after every exit branch, freeing bundles and unused assets and then collecting
			// garbage.
			AssetBundleData.SetDeleteAll(false);
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(base.GetType().FullName, false);
			break;
		}
		// The callback runs on every call whatever the step, and its flag is always true.
		bool flag = true;
		if (this.m_CallBack != null)
		{
			this.m_CallBack.ContMain(flag);
		}
		// A tutorial whose ContMainAfter returns false is dropped.
		if (this.m_Tutorial != null && !this.m_Tutorial.ContMainAfter())
		{
			this.m_Tutorial = null;
		}
		// Once work data exists, TradeTutorial.s_tuto follows whether a tutorial is attached. When
		// none is attached, a pending s_tutoreq reattaches the tutorial stored in the resume.
		if (this.m_WorkData != null)
		{
			if (this.m_Tutorial == null)
			{
				TradeTutorial.s_tuto = false;
				if (TradeTutorial.s_tutoreq)
				{
					this.m_Tutorial = this.m_MyResume.m_Tutorial;
					TradeTutorial.s_tuto = true;
				}
			}
			else
			{
				TradeTutorial.s_tuto = true;
			}
		}
	}
}
