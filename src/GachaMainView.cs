/*
 * Runs the gacha screen as a village scene that the owner advances once per frame through
 * ContMain, moving through the eStep states NONE, INIT_SCENESTART, TUTO, VIEW and
 * EXIT_SCENECHANGE. The screen's drawing and input are delegated to a GachaCallBack; this class
 * loads assets, waits for the callback's result and then picks the next scene to request. The
 * layout collector, tutorial and gacha work data are stored in a MyResume object that is passed to
 * the next scene, so coming back from a sub-scene restores them instead of building new ones.
 * Values staged through SetInitParam are read only on a fresh entry and are cleared once read.
 */
using System;
using UnityEngine;

public class GachaMainView
{
	/// <summary>
	/// Values staged by SetInitParam and read only in INIT_SCENESTART on a fresh entry; -1 is the
	/// reset value for the kind request and is copied as is into the work data's m_KindReq.
	/// </summary>
	private static LayoutItemCollector s_InitParam_LayoutItemCollector;
	private static GachaTutorial s_InitParam_Tutorial;
	private static int s_InitParam_KindReq = -1;
	private VillageMain m_Main;
	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;
	private DataReferenceItem m_DataReferenceItem;
	private GachaCallBack m_CallBack;
	private LayoutItemCollector m_LayoutItemCollector;
	private GachaTutorial m_Tutorial;
	/// <summary>
	/// Created or fetched in the NONE step and handed to every scene this view hands off to,
	/// carrying its shared objects across the scene change.
	/// </summary>
	private GachaMainView.MyResume m_MyResume;
	/// <summary>
	/// ContMain adopts m_StepReq at the start of the next call and resets m_SubStep to 0, so a step
	/// set during a frame takes effect one call later.
	/// </summary>
	private GachaMainView.eStep m_Step;
	private GachaMainView.eStep m_StepReq;
	private int m_SubStep;
	/// <summary>
	/// Exit choices set before EXIT_SCENECHANGE; that step checks them in the order return, anime,
	/// stamp reward, enhance.
	/// </summary>
	private bool m_Go_Return;
	private bool m_Go_Anime;
	/// <summary>
	/// Draw parameters forwarded to GachaMainAnime.SetInitParam; the defaults -1, true, 0 and -1
	/// match those the tutorial path writes into the work data.
	/// </summary>
	private int m_Go_Anime_Gacha_Data_ListIndex = -1;
	private bool m_Go_Anime_IsOnce = true;
	private int m_Go_Anime_UseKind;
	private long m_Go_Anime_ItemID = -1L;
	private bool m_Go_GachaStampReward;
	private bool m_Go_GachaStampReward_CheckMode;
	private bool m_Go_Enhance;
	/// <summary>
	/// Filled by the callback during VIEW and set back to null as soon as its scenechange value has
	/// been acted on.
	/// </summary>
	private CallBackResultData m_ResultData_View;
	/// <summary>
	/// Shared with the callback, the anime scene and the stamp-reward list, and kept in the resume
	/// so all of them see the same instance.
	/// </summary>
	private GachaTool.GachaWorkData m_WorkData;
	private SelListTool.SelListWorkData m_SelList_WorkData;
	/// <summary>
	/// Must be called after the constructor and before INIT_SCENESTART finishes loading, because
	/// both of those clear the staged values.
	/// </summary>
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, GachaTutorial a_tutorial, int s_kindreq)
	{
		GachaMainView.s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		GachaMainView.s_InitParam_Tutorial = a_tutorial;
		GachaMainView.s_InitParam_KindReq = s_kindreq;
	}
	public static void ResetInitParam()
	{
		GachaMainView.s_InitParam_LayoutItemCollector = null;
		GachaMainView.s_InitParam_Tutorial = null;
		GachaMainView.s_InitParam_KindReq = -1;
	}
	/// <summary>
	/// The constructor does no loading; it only builds the asset reference list and sets every
	/// field to its default. The staged statics are cleared here as well.
	/// </summary>
	public GachaMainView(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		GachaMainView.ResetInitParam();
		this.m_Main = a_main;
		// base.ToString() is object.ToString, which returns the type's full name, so the reference
		// set is labelled with the class name.
		this.m_DataReferenceItem = new DataReferenceItem(base.ToString());
		// Texture packs, their UV lists and view templates the screen draws; they are loaded in
		// INIT_SCENESTART or queued earlier through PreLoad.
		this.m_DataReferenceItem.Add("gacha2_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("gacha2_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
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
		this.m_DataReferenceItem.Add("kaiwa_chr005a_pack", DataReferenceItem.Type.AssetBundle_FlashTexture, true);
		this.m_DataReferenceItem.Add("kaiwa_chr005a_f1_pack", DataReferenceItem.Type.AssetBundle_FlashTexture, true);
		this.m_DataReferenceItem.Add("gacha2_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_bg_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_bg_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_sub_illust_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_tab1_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_tab2_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_tab3_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_tab4_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_tab5_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_btn_tab6_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_single_rslt_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_single_rslt_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_att_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_att_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_stamp_base_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_stamp_base_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_stamp_cover_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_stamp_cover_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("gacha2_stamp_list_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_SceneId = a_sceneid;
		this.m_CallBack = new GachaCallBack(GachaCallBack.eMode.Scene);
		this.m_LayoutItemCollector = null;
		this.m_Tutorial = null;
		this.m_MyResume = null;
		this.m_Step = GachaMainView.eStep.NONE;
		this.m_StepReq = GachaMainView.eStep.NONE;
		this.m_SubStep = 0;
		this.m_Go_Return = false;
		this.m_Go_Anime = false;
		this.m_Go_Anime_Gacha_Data_ListIndex = -1;
		this.m_Go_Anime_IsOnce = true;
		this.m_Go_Anime_UseKind = 0;
		this.m_Go_Anime_ItemID = -1L;
		this.m_Go_GachaStampReward = false;
		this.m_Go_GachaStampReward_CheckMode = false;
		this.m_Go_Enhance = false;
		this.m_WorkData = null;
		this.m_SelList_WorkData = null;
	}
	~GachaMainView()
	{
	}
	/// <summary>
	/// Frees unused assets; the forced garbage collection is skipped when AppEnv reports Android.
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();
		if (!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(base.GetType().FullName, false);
		}
	}
	/// <summary>
	/// Starts counting references to the asset list and queues it for preloading before the scene
	/// steps run.
	/// </summary>
	public void PreLoad()
	{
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
		// Apply a requested step change and restart its sub-step counter.
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}
		// Jump requests are polled every frame; the error-page wait is skipped only while already
		// on ERRORPAGE, which has no case below, so in that step only this polling and the
		// callback and tutorial calls run.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if (this.m_Step != GachaMainView.eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		// While a network retry dialog is open the fader is forced off.
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}
		switch (this.m_Step)
		{
		case GachaMainView.eStep.NONE:
			// A new entry returns to the village scene that was active before; otherwise the last
			// resume entry is popped from the stack.
			if (ComResumeVillageCurrent.s_NewScene_Mode)
			{
				this.m_MyResume = new GachaMainView.MyResume(this.m_Main.VilSceneOld.ToString());
				this.m_MyResume.m_ResumeMode = false;
				this.m_MyResume.m_ReturnScene = this.m_Main.VilSceneOld;
				this.m_MyResume.m_ReturnFrom = string.Empty;
			}
			else
			{
				// The "as" cast yields null when the last entry is not a MyResume, which leads to
				// the fallback below: a fresh, non-resume setup that returns to HOME and asks for
				// the map to be reloaded.
				this.m_MyResume = (ComResumeVillageCurrent.GetLastMyResume() as GachaMainView.MyResume);
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				if (this.m_MyResume != null)
				{
					this.m_MyResume.m_ResumeMode = true;
				}
				else
				{
					this.m_MyResume = new GachaMainView.MyResume("ERROR");
					this.m_MyResume.m_ResumeMode = false;
					this.m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					this.m_Main.VilMapLoadReq = true;
				}
			}
			DataReferenceCounter.StartReference(this.m_DataReferenceItem);
			// Hide the village models and clear the header before the gacha layouts take over.
			this.m_Main.SetModelDisp(false);
			this.m_Main.MapMain.MapDisp2D.ResetHeaderText();
			this.m_StepReq = GachaMainView.eStep.INIT_SCENESTART;
			break;
		case GachaMainView.eStep.INIT_SCENESTART:
			// Sub-step 0 starts the asset load. Sub-step 1 polls it each frame and breaks until it
			// reports done, then falls through on that same frame into the setup below, which runs
			// once because the step then moves to TUTO.
			if (this.m_SubStep == 0)
			{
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
				// Unreferenced village data is unloaded only after this scene's assets are loaded,
				// so the references started earlier keep them alive.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
				// On a fresh entry, a staged collector is used if one was given, else a new one is
				// created; on resume, the stored one is reused.
				if (!this.m_MyResume.m_ResumeMode)
				{
					if (GachaMainView.s_InitParam_LayoutItemCollector == null)
					{
						this.m_LayoutItemCollector = new LayoutItemCollector();
						this.m_LayoutItemCollector.SetMain(this.m_Main);
					}
					else
					{
						this.m_LayoutItemCollector = GachaMainView.s_InitParam_LayoutItemCollector;
					}
					this.m_MyResume.m_LayoutItemCollector = this.m_LayoutItemCollector;
				}
				else
				{
					this.m_LayoutItemCollector = this.m_MyResume.m_LayoutItemCollector;
				}
				if (!this.m_MyResume.m_ResumeMode)
				{
					if (GachaMainView.s_InitParam_Tutorial == null)
					{
						this.m_Tutorial = new GachaTutorial(this.m_LayoutItemCollector);
					}
					else
					{
						this.m_Tutorial = GachaMainView.s_InitParam_Tutorial;
					}
					this.m_MyResume.m_Tutorial = this.m_Tutorial;
				}
				else
				{
					this.m_Tutorial = this.m_MyResume.m_Tutorial;
					// A resume that holds no tutorial gets a new one, which is written back into
					// the resume.
					if (this.m_Tutorial == null)
					{
						this.m_Tutorial = new GachaTutorial(this.m_LayoutItemCollector);
						this.m_MyResume.m_Tutorial = this.m_Tutorial;
					}
				}
				if (!this.m_MyResume.m_ResumeMode)
				{
					this.m_WorkData = new GachaTool.GachaWorkData();
					// A fresh work data starts with m_Need_LoadList set and the staged kind
					// request.
					this.m_WorkData.m_Need_LoadList = true;
					this.m_WorkData.m_KindReq = GachaMainView.s_InitParam_KindReq;
					this.m_MyResume.m_WorkData = this.m_WorkData;
				}
				else
				{
					this.m_WorkData = this.m_MyResume.m_WorkData;
				}
				this.m_CallBack.Init(this.m_WorkData, this.m_LayoutItemCollector, this.m_Main.TouchMgr, false, this.m_Main.SoundMain);
				// Exit flags are cleared here too, so a resumed entry does not repeat the exit
				// taken before it left.
				this.m_Go_Return = false;
				this.m_Go_Anime = false;
				this.m_Go_Anime_Gacha_Data_ListIndex = -1;
				this.m_Go_Anime_IsOnce = true;
				this.m_Go_Anime_UseKind = 0;
				this.m_Go_Anime_ItemID = -1L;
				this.m_Go_GachaStampReward = false;
				this.m_Go_GachaStampReward_CheckMode = false;
				this.m_Go_Enhance = false;
				this.m_ResultData_View = null;
				// The staged values have been consumed; clearing them stops a later entry from
				// picking them up again.
				GachaMainView.ResetInitParam();
				if (!this.m_MyResume.m_ResumeMode)
				{
					this.m_SelList_WorkData = new SelListTool.SelListWorkData();
					this.m_MyResume.m_SelList_WorkData = this.m_SelList_WorkData;
					this.m_StepReq = GachaMainView.eStep.TUTO;
				}
				else
				{
					// On resume the selection-list data is restored only when coming back from the
					// stamp-reward list; otherwise it keeps its constructor value of null.
					if (this.m_MyResume.m_ReturnFrom == "Go_GachaStampReward")
					{
						this.m_SelList_WorkData = this.m_MyResume.m_SelList_WorkData;
					}
					this.m_StepReq = GachaMainView.eStep.TUTO;
				}
			}
			break;
		case GachaMainView.eStep.TUTO:
			// If ComTutorial.ChkTutoId(3) is true the screen opens directly. Otherwise TUTO stays
			// active and is re-checked each frame against the error page and the drama state.
			if (this.m_SubStep == 0)
			{
				if (!ComTutorial.ChkTutoId(3))
				{
					this.m_SubStep++;
				}
				else
				{
					this.m_StepReq = GachaMainView.eStep.VIEW;
				}
			}
			else if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				this.m_Go_Return = true;
				this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
				this.m_ResultData_View = null;
			}
			else if (!(CollectorCommand.GetDramaState() == "GetCommand_01_01_230_A"))
			{
				if (CollectorCommand.GetDramaState() == "GetCommand_01_01_230_B")
				{
					// Builds a level-1 weapon for weapon number 54, with stats from
					// ParamCommon.GetWeapon; if that returns null the stats stay at their
					// defaults.
					long num = 54L;
					ParamWeapon weapon = ParamCommon.GetWeapon((int)num);
					OwnerWeapon ownerWeapon = new OwnerWeapon(-1);
					ownerWeapon.WeaponId = -1L;
					ownerWeapon.EquipCharaId = -1L;
					ownerWeapon.WeaponNo = (int)num;
					ownerWeapon.Level = 1;
					ownerWeapon.LevelLimit = 99;
					ownerWeapon.Exp = 0;
					ownerWeapon.FavoriteFg = false;
					if (weapon != null)
					{
						ownerWeapon.Life = weapon.GetHitPoint(ownerWeapon.Level, ownerWeapon.RankPoint);
					}
					if (weapon != null)
					{
						ownerWeapon.Atk = weapon.GetAtk(ownerWeapon.Level, ownerWeapon.RankPoint);
					}
					if (weapon != null)
					{
						ownerWeapon.Def = weapon.GetDef(ownerWeapon.Level, ownerWeapon.RankPoint);
					}
					if (weapon != null)
					{
						ownerWeapon.MagAtk = weapon.GetMagAtk(ownerWeapon.Level, ownerWeapon.RankPoint);
					}
					if (weapon != null)
					{
						ownerWeapon.MagDef = weapon.GetMagDef(ownerWeapon.Level, ownerWeapon.RankPoint);
					}
					if (weapon != null)
					{
						// Parameters 40 to 45 are read in pairs into the three passive-skill
						// slots.
						ownerWeapon.PassSkill1_1 = weapon.GetParam(40);
						ownerWeapon.PassSkill1_2 = weapon.GetParam(41);
					}
					if (weapon != null)
					{
						ownerWeapon.PassSkill2_1 = weapon.GetParam(42);
						ownerWeapon.PassSkill2_2 = weapon.GetParam(43);
					}
					if (weapon != null)
					{
						ownerWeapon.PassSkill3_1 = weapon.GetParam(44);
						ownerWeapon.PassSkill3_2 = weapon.GetParam(45);
					}
					ownerWeapon.RankPoint = 0;
					// A single result item, not yet saved (-1) and not yet shown, stands in for a
					// server reply.
					GachaTool.RecvListItem recvListItem = new GachaTool.RecvListItem();
					recvListItem.m_WeaponSaveId = -1L;
					recvListItem.m_ResultEnd = false;
					LayoutParam_WeaponAndChara layoutParam_WeaponAndChara = new LayoutParam_WeaponAndChara();
					layoutParam_WeaponAndChara.SetParam(null, null, ownerWeapon, weapon);
					recvListItem.m_Reward.SetParam_Weapon(layoutParam_WeaponAndChara);
					// Any received data is replaced by this one item, and the bonus reward is
					// cleared.
					this.m_WorkData.m_RecvData.Reset();
					this.m_WorkData.m_RecvData.m_RecvList.Add(recvListItem);
					this.m_WorkData.m_RecvOmakeReward = null;
					this.m_WorkData.m_Need_GachaNetRequest_Data_ListIndex = -1;
					this.m_WorkData.m_Need_GachaNetRequest_IsOnce = true;
					this.m_WorkData.m_Need_GachaNetRequest_UseKind = 0;
					this.m_WorkData.m_Need_GachaNetRequest_ItemID = -1L;
					this.m_Go_Anime = true;
					// The request fields are copied into the anime fields, so the anime scene gets
					// the same -1, true, 0, -1 values through the usual exit path.
					this.m_Go_Anime_Gacha_Data_ListIndex = this.m_WorkData.m_Need_GachaNetRequest_Data_ListIndex;
					this.m_Go_Anime_IsOnce = this.m_WorkData.m_Need_GachaNetRequest_IsOnce;
					this.m_Go_Anime_UseKind = this.m_WorkData.m_Need_GachaNetRequest_UseKind;
					this.m_Go_Anime_ItemID = this.m_WorkData.m_Need_GachaNetRequest_ItemID;
					this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
				else if (!(CollectorCommand.GetDramaState() == "GetCommand_01_01_250_A"))
				{
					// For any other drama state, once the tutorial has been dropped by
					// ContMainAfter, the screen exits to HOME; "GetCommand_01_01_250_A" keeps
					// waiting.
					if (this.m_Tutorial == null)
					{
						this.m_Go_Return = true;
						this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
						this.m_ResultData_View = null;
						this.m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					}
				}
			}
			break;
		case GachaMainView.eStep.VIEW:
			// The view request is sent once, on the first frame, with a new result holder the
			// callback fills in.
			if (this.m_SubStep == 0)
			{
				this.m_SubStep++;
				this.m_ResultData_View = new CallBackResultData();
				this.m_CallBack.Req_GachaDisp_View(this.m_ResultData_View);
			}
			// The result is read only when no fade is running and the callback reports it is no
			// longer busy.
			if (!Fader.ChkFadeNow() && !this.m_CallBack.IsBusy_GachaDisp_View(true))
			{
				if (this.m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Gacha_Anime)
				{
					this.m_Go_Anime = true;
					this.m_Go_Anime_Gacha_Data_ListIndex = this.m_ResultData_View.result_indexlist["listindex"];
					// result_indexlist is keyed by strings; any positive "isonce" counts as true,
					// so 0 or a negative value gives false.
					if (this.m_ResultData_View.result_indexlist["isonce"] > 0)
					{
						this.m_Go_Anime_IsOnce = true;
					}
					else
					{
						this.m_Go_Anime_IsOnce = false;
					}
					this.m_Go_Anime_UseKind = this.m_ResultData_View.result_indexlist["usekind"];
					this.m_Go_Anime_ItemID = this.m_ResultData_View.result_indexlist["itemid"];
					this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
				else if (this.m_ResultData_View.scenechange == CallBackResultData.eSceneChange.SelList_SelectGachaStampReward)
				{
					this.m_Go_GachaStampReward = true;
					// Flags on the work data tell the stamp list what to open: normal mode and the
					// scroll position come from the result, and m_Need_GachaStampList_Wait is
					// raised.
					this.m_WorkData.m_Need_OpenStampRequest = true;
					if (this.m_ResultData_View.result_indexlist["nomalmode"] > 0)
					{
						this.m_WorkData.m_Need_OpenStampRequest_NomalMode = true;
					}
					else
					{
						this.m_WorkData.m_Need_OpenStampRequest_NomalMode = false;
					}
					if (this.m_ResultData_View.result_indexlist["checkmode"] > 0)
					{
						this.m_Go_GachaStampReward_CheckMode = true;
					}
					else
					{
						this.m_Go_GachaStampReward_CheckMode = false;
					}
					this.m_WorkData.m_Need_OpenStampRequest_ScrollBarValue = this.m_ResultData_View.result_indexlist["scrollbarvalue"];
					this.m_WorkData.m_Need_GachaStampList_Wait = true;
					this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
				else if (this.m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Enhance)
				{
					this.m_Go_Enhance = true;
					this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
				else
				{
					// Any other scenechange value, including none, returns to the previous scene.
					this.m_Go_Return = true;
					this.m_StepReq = GachaMainView.eStep.EXIT_SCENECHANGE;
					this.m_ResultData_View = null;
				}
			}
			break;
		case GachaMainView.eStep.EXIT_SCENECHANGE:
			// The exit waits for a busy tutorial to finish before releasing anything.
			if (this.m_Tutorial != null && this.m_Tutorial.IsBusy())
			{
				break;
			}
			// Both step fields go back to NONE, so if this object is run again it starts over from
			// the NONE step.
			this.m_Step = GachaMainView.eStep.NONE;
			this.m_StepReq = GachaMainView.eStep.NONE;
			// The callback, layout collector, static textures and asset references are released
			// before the next scene is requested.
			this.m_CallBack.Release();
			InstanceDeleter.SetFinish<LayoutItemCollector>(ref this.m_LayoutItemCollector);
			StaticTexturePackage.ClearAll();
			DataReferenceCounter.EndReference(this.m_DataReferenceItem);
			// An error-page request comes first, then a pending jump, then the exit flags in
			// order.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				this.m_StepReq = GachaMainView.eStep.ERRORPAGE;
			}
			else if (ComDisp2DJumpSceneRequest.IsRequest())
			{
				this.m_MyResume.m_ReturnFrom = string.Empty;
				// A jump passes the resume along, so this screen can be restored when the player
				// comes back.
				this.m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, this.m_MyResume, false);
			}
			else if (this.m_Go_Return)
			{
				this.m_MyResume.m_ReturnFrom = string.Empty;
				VillageMain.SetNetDataReq();
				// Returning passes no resume and asks for a network data refresh.
				this.m_Main.SetVilSceneReq(this.m_MyResume.m_ReturnScene, false, null, false);
			}
			else if (this.m_Go_Anime)
			{
				this.m_MyResume.m_ReturnFrom = "Go_Anime";
				GachaMainAnime.SetInitParam(null, null, this.m_WorkData, this.m_Go_Anime_Gacha_Data_ListIndex, this.m_Go_Anime_IsOnce, this.m_Go_Anime_UseKind, this.m_Go_Anime_ItemID);
				this.m_Main.SetVilSceneReq(VillageMain.eVilScene.GACHA_ANIME, true, this.m_MyResume, false);
			}
			else if (this.m_Go_GachaStampReward)
			{
				// Builds the selection list for stamp rewards from the work data's reward detail
				// list.
				this.m_MyResume.m_ReturnFrom = "Go_GachaStampReward";
				SelListTool.SelListWorkData selListWorkData = new SelListTool.SelListWorkData();
				selListWorkData.ResetParam();
				selListWorkData.m_GachaStampMode_WorkData = this.m_WorkData;
				selListWorkData.m_GachaStampMode_CheckMode = this.m_Go_GachaStampReward_CheckMode;
				int num = 0;
				for (int i = 0; i < this.m_WorkData.m_GachaStampRewardDetailList.Count; i++)
				{
					SelListTool.PanelDatas.PanelDataListItem panelDataListItem = new SelListTool.PanelDatas.PanelDataListItem();
					GachaTool.GachaStampRewardDetailItem gachaStampRewardDetailItem = this.m_WorkData.m_GachaStampRewardDetailList[i];
					// m_MakeListUpID keeps the source index, while m_PanelDataListIndex counts
					// only kept panels: details [Item, null, Weapon] give panels with source ids 0
					// and 2 and list indices 0 and 1.
					int makeListUpID = i;
					if (gachaStampRewardDetailItem != null)
					{
						panelDataListItem.m_MakeListUpID = makeListUpID;
						panelDataListItem.m_DecideID = -1;
						panelDataListItem.m_OnceTargetDecideID = -1;
						// SpecialItem and Item both become reward-item panels copying the reward
						// base; Weapon becomes a weapon panel; any other type is dropped.
						if (gachaStampRewardDetailItem.m_Type == GachaTool.GachaStampRewardDetailItem.Type.SpecialItem)
						{
							panelDataListItem.m_RewardItemPanel = new SelListTool.RewardItemPanel();
							panelDataListItem.m_RewardItemPanel.Reset();
							panelDataListItem.m_RewardItemPanel.m_Reward.Copy(gachaStampRewardDetailItem.m_RewardState_RewardBase);
						}
						else if (gachaStampRewardDetailItem.m_Type == GachaTool.GachaStampRewardDetailItem.Type.Item)
						{
							panelDataListItem.m_RewardItemPanel = new SelListTool.RewardItemPanel();
							panelDataListItem.m_RewardItemPanel.Reset();
							panelDataListItem.m_RewardItemPanel.m_Reward.Copy(gachaStampRewardDetailItem.m_RewardState_RewardBase);
						}
						else if (gachaStampRewardDetailItem.m_Type == GachaTool.GachaStampRewardDetailItem.Type.Weapon)
						{
							panelDataListItem.m_WeaponPanel = new SelListTool.WeaponPanel();
							panelDataListItem.m_WeaponPanel.Reset();
							panelDataListItem.m_WeaponPanel.m_Param_WAC = gachaStampRewardDetailItem.m_RewardState_RewardBase.Get_Weapon_Param_WAC();
						}
						else
						{
							panelDataListItem = null;
						}
					}
					else
					{
						panelDataListItem = null;
					}
					if (panelDataListItem != null)
					{
						panelDataListItem.m_PanelDataListIndex = num;
						num++;
						selListWorkData.m_PanelData.m_PanelDataList.Add(panelDataListItem);
					}
				}
				// The decide list is built only after every panel has been added.
				selListWorkData.CreateDecideList();
				this.m_SelList_WorkData = selListWorkData;
				this.m_MyResume.m_SelList_WorkData = selListWorkData;
				// The list scene reads its collector and data from these staged values; 4 is
				// passed as is.
				SelListMainListUp.SetInitParam(this.m_LayoutItemCollector, null, this.m_SelList_WorkData, 4);
				this.m_Main.SetVilSceneReq(VillageMain.eVilScene.SELLIST_LISTUP, true, this.m_MyResume, false);
			}
			else if (this.m_Go_Enhance)
			{
				// Enhance is requested without a resume, and its custom previous scene is set to
				// HOME.
				this.m_MyResume.m_ReturnFrom = "Go_Enhance";
				this.m_Main.VilSceneCustomOld = VillageMain.eVilScene.HOME;
				this.m_Main.SetVilSceneReq(VillageMain.eVilScene.ENHANCE);
			}
			// Whatever exit is taken, asset bundles are marked for deletion and garbage is
			// collected, on Android as well, unlike ContChangeScene.
			AssetBundleData.SetDeleteAll(false);
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(base.GetType().FullName, false);
			break;
		}
		bool flag = true;
		if (this.m_CallBack != null)
		{
			// The callback runs every frame after the step logic, always with true.
			this.m_CallBack.ContMain(flag);
		}
		// Once ContMainAfter returns false the tutorial is dropped, which the TUTO step takes as
		// its cue to return home.
		if (this.m_Tutorial != null && !this.m_Tutorial.ContMainAfter())
		{
			this.m_Tutorial = null;
		}
	}
	public enum eStep
	{
		NONE,
		INIT_SCENESTART,
		TUTO,
		VIEW,
		EXIT_SCENECHANGE,
		ERRORPAGE,
		NUM
	}
	/// <summary>
	/// The object passed through the ComResume stack; m_ReturnFrom records the sub-scene being
	/// entered, and only "Go_GachaStampReward" changes how INIT_SCENESTART restores state.
	/// </summary>
	public class MyResume : ComResume
	{
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;
		public LayoutItemCollector m_LayoutItemCollector;
		public GachaTutorial m_Tutorial;
		public GachaTool.GachaWorkData m_WorkData;
		public SelListTool.SelListWorkData m_SelList_WorkData;
		public string m_ReturnFrom;
		/// <summary>
		/// The name is the previous scene's name on a fresh entry, or "ERROR" for the fallback.
		/// </summary>
		public MyResume(string a_name)
		{
			this.m_Name = a_name;
		}
	}
}
