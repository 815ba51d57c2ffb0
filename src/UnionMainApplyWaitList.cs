/*
 * Runs the scene that shows the union application wait list as a step machine advanced once per
 * ContMain call. NONE chooses a fresh or restored resume record. INIT_SCENESTART loads asset
 * bundles and sets up the layout collector, tutorial and work data. VIEW asks UnionCallBack to
 * show the wait-list menu and waits for it to close, and EXIT_SCENECHANGE releases everything and
 * requests the next village scene. A step change is written to m_StepReq and applied at the top of
 * the next ContMain, which also resets m_SubStep to 0. Static init parameters let a caller hand in
 * an existing collector, tutorial or work data for a fresh start, and MyResume keeps those objects
 * and the return scene so a resumed entry can reuse them.
 */
using UnityEngine;


public class UnionMainApplyWaitList
{
	//-------------------------------------------------------------------------
	private static LayoutItemCollector s_InitParam_LayoutItemCollector = null; //外部でLayoutItemCollectorが作られていたら、それをここに突っ込んでやる
	private static UnionTutorial s_InitParam_Tutorial = null;
	private static UnionTool.UnionWorkData s_InitParam_WorkData = null;
	/// <summary>
	/// Must be called after the constructor, because the constructor calls ResetInitParam. The
	/// values are read only in INIT_SCENESTART on a fresh start, then cleared.
	/// </summary>
	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, UnionTutorial a_tutorial, UnionTool.UnionWorkData a_workdata)
	{
		s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		s_InitParam_Tutorial = a_tutorial;
		s_InitParam_WorkData = a_workdata;
	}
	//-------------------------------------------------------------------------
	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector = null;
		s_InitParam_Tutorial = null;
		s_InitParam_WorkData = null;
	}
	//-------------------------------------------------------------------------
	//-------------------------------------------------------------------------
	public class MyResume : ComResume
	{
		// Caution：必要なものをいっぱい保存させて
		public LayoutItemCollector m_LayoutItemCollector = null;
		public UnionTutorial m_Tutorial = null;
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;
		public UnionTool.UnionWorkData m_WorkData = null;
		/// <summary>
		/// m_ResumeMode is not set here; ContMain sets it depending on whether the record is new or
		/// restored.
		/// </summary>
		public MyResume(string a_name)
		{
			this.m_Name = a_name;
		}
	}
	//-------------------------------------------------------------------------
	public enum eStep
	{
		NONE = 0,
		INIT_SCENESTART,
		VIEW,
		EXIT_SCENECHANGE,
		/// <summary>
		/// ContMain does nothing in this step apart from the shared per-frame work.
		/// </summary>
		ERRORPAGE,
		NUM,
	}
	//-------------------------------------------------------------------------
	private VillageMain m_Main = null;
	private DataReferenceItem m_DataReferenceItem = null;
	private UnionCallBack m_CallBack = null;
	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;
	private LayoutItemCollector m_LayoutItemCollector = null;
	private UnionTutorial m_Tutorial = null;
	private MyResume m_MyResume = null;
	private eStep m_Step = eStep.NONE;
	/// <summary>
	/// Requested step; ContMain copies it into m_Step at the start of the next call.
	/// </summary>
	private eStep m_StepReq = eStep.NONE;
	/// <summary>
	/// Progress counter inside a step; it goes back to 0 whenever m_Step changes.
	/// </summary>
	private int m_SubStep = 0;
	/// <summary>
	/// Set in VIEW to choose the exit path. EXIT_SCENECHANGE checks it only after the error-page
	/// and jump requests.
	/// </summary>
	private bool m_Go_Return = false;
	private bool m_Go_Kicked = false;
	/// <summary>
	/// Passed to the menu request in VIEW and cleared once the menu closes.
	/// </summary>
	private CallBackResultData m_ResultData_ApplyWaitList = null;
	private UnionTool.UnionWorkData m_WorkData = null;
	//-------------------------------------------------------------------------
	public UnionMainApplyWaitList(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		// Clearing the static init params here is why SetInitParam has to come after construction.
		CollectorCommand.ResetDramaState();
		ResetInitParam();
		this.m_Main = a_main;
		this.m_DataReferenceItem = new DataReferenceItem(this.ToString());
		// Caution：必要なリストを追加して
		// [BANK]
		this.m_DataReferenceItem.Add("union_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("union_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_emb_ico_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_emb_ico_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("sel_unit_base_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("sel_unit_base_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("sel_list_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("sel_list_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("sel_unit_slot_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("sel_unit_slot_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_aigis_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_aigis_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_aigis_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_aigis_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_chr_a01_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_chr_a01_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("ico_chr_a02_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("ico_chr_a02_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_unit_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_unit_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		// [RESOURCE]
		this.m_DataReferenceItem.Add("sel_list_sub_friend_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("sel_unit_base_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("list_mask_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("sel_list_slot_unit_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_SceneId = a_sceneid;
		// Created in Scene mode; Init is delayed until INIT_SCENESTART, when the collector and
		// work data are ready.
		this.m_CallBack = new UnionCallBack(UnionCallBack.eMode.Scene);
		this.m_LayoutItemCollector = null;
		this.m_Tutorial = null;
		this.m_MyResume = null;
		this.m_Step = eStep.NONE;
		this.m_StepReq = eStep.NONE;
		this.m_SubStep = 0;
		this.m_Go_Return = false;
		this.m_Go_Kicked = false;
		this.m_ResultData_ApplyWaitList = null;
		this.m_WorkData = null;
	}
	//---------------------------------------------------------
	~UnionMainApplyWaitList()
	{
	}
	//---------------------------------------------------------
	public void ContChangeScene()
	{
		// Unused assets are always unloaded; garbage collection is skipped on Android.
		ResourceManager.Instance.UnloadUnusedAssets();
		if(AppEnv.ChkAndroid() == false)
		{
			UnityTool.GC_Collect(this.GetType().FullName, false);
		}
	}
	//---------------------------------------------------------
	public void PreLoad()
	{
		// The NONE step calls StartReference again on the same item.
		DataReferenceCounter.StartReference(this.m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set(this.m_DataReferenceItem);
	}
	//-------------------------------------------------------------------------
	public void ContGuiMain()
	{
		// UI
		if(this.m_CallBack != null)
		{
			this.m_CallBack.ContGuiMain();
		}
	}
	//-------------------------------------------------------------------------
	public void ContMain()
	{
		// ex) ステートのリクエスト更新
		if(this.m_Step != this.m_StepReq)
		{
			// A step set during a frame therefore starts on the next call, with its sub-step at 0.
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}
		// ex) タイトル画面へ戻る/エラーページへ移行
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if(this.m_Step != eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		// While a retry dialog is up, the fader is forced off.
		if(URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}
		switch(this.m_Step)
		{
		case eStep.NONE:
			{
				// ************************************************************
				// コンティニュー画面から来た時は
				// 
				// リザルト画面から来た時は
				// 
				// その他からくるとき
				// 
				// 前回の情報をロードしてくる(止めた時で出た時のシーンに行きつく)
				// ************************************************************
				if(ComResumeVillageCurrent.s_NewScene_Mode == true)
				{
					// On a fresh entry the return scene is the previous village scene.
					this.m_MyResume = new MyResume(this.m_Main.VilSceneOld.ToString());
					this.m_MyResume.m_ResumeMode = false;
					this.m_MyResume.m_ReturnScene = this.m_Main.VilSceneOld;
				}
				else
				{
					// The last record is removed either way. The "as" cast gives null if that
					// record is missing or of another type, which leads to the HOME fallback
					// below.
					this.m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();
					if(this.m_MyResume != null)
					{
						this.m_MyResume.m_ResumeMode = true;
					}
					else
					{
						// 止めた時の情報がない人(デバッガー終了の時など)は最初にホームを用意しておく
						this.m_MyResume = new MyResume("ERROR");
						this.m_MyResume.m_ResumeMode = false;
						this.m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
						this.m_Main.VilMapLoadReq = true;
					}
				}
				DataReferenceCounter.StartReference(this.m_DataReferenceItem);
				// ここで３Ｄオブジェクトが残らないようにしたいので
				this.m_Main.SetModelDisp(false);
				this.m_StepReq = eStep.INIT_SCENESTART;
			}
			break;
		case eStep.INIT_SCENESTART:
			{
				// Sub-step 0 starts the load and ends the frame. Sub-step 1 polls every frame
				// until the load reports done, then falls through and finishes initialising in
				// that same frame.
				if(this.m_SubStep == 0)
				{
					this.m_DataReferenceItem.LoadAssetBundle_Start();
					this.m_SubStep++;
					break;
				}
				else if(this.m_SubStep == 1)
				{
					if(this.m_DataReferenceItem.LoadAssetBundle_Update() == false)
					{
						if(AssetBundleData.RetryDialogFg)
						{
							Fader.MustDisable = true;
						}
						break;
					}
					this.m_SubStep++;
				}
				// Runs once the bundles are loaded, freeing unreferenced default village data.
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
				// 次の初期化までに必要
				if(this.m_MyResume.m_ResumeMode == false)
				{
					// UI---------------------------------------------------
					if(s_InitParam_LayoutItemCollector == null)
					{
						// このシーン内で利用するLayoutItemの登録(必要なものだけ登録して)
						this.m_LayoutItemCollector = new LayoutItemCollector();
						this.m_LayoutItemCollector.SetMain(this.m_Main);
					}
					else
					{
						this.m_LayoutItemCollector = s_InitParam_LayoutItemCollector;
					}
					this.m_MyResume.m_LayoutItemCollector = this.m_LayoutItemCollector;
				}
				else
				{
					this.m_LayoutItemCollector = this.m_MyResume.m_LayoutItemCollector;
				}
				if(this.m_MyResume.m_ResumeMode == false)
				{
					//チュートリアル/////////////////////////////////////////////////////////////////////
					if(s_InitParam_Tutorial == null)
					{
						this.m_Tutorial = new UnionTutorial(this.m_LayoutItemCollector);
					}
					else
					{
						this.m_Tutorial = s_InitParam_Tutorial;
					}
					this.m_MyResume.m_Tutorial = this.m_Tutorial;
				}
				else
				{
					this.m_Tutorial = this.m_MyResume.m_Tutorial;
					// A restored record with no tutorial gets a new one, which is saved back into
					// the record.
					if(this.m_Tutorial == null)
					{
						this.m_Tutorial = new UnionTutorial(this.m_LayoutItemCollector);
						this.m_MyResume.m_Tutorial = this.m_Tutorial;
					}
				}
				// 作業データワークなど
				if(this.m_MyResume.m_ResumeMode == false)
				{
					if(s_InitParam_WorkData == null)
					{
						this.m_WorkData = new UnionTool.UnionWorkData();
						// New work data is tied to the current user's union ID.
						this.m_WorkData.m_UnionId = ComUser.MyUnionId;
					}
					else
					{
						this.m_WorkData = s_InitParam_WorkData;
					}
					this.m_MyResume.m_WorkData = this.m_WorkData;
				}
				else
				{
					this.m_WorkData = this.m_MyResume.m_WorkData;
				}
				//------------------------------------------------------------------------
				// CallBack処理
				//------------------------------------------------------------------------
				this.m_CallBack.Init(this.m_WorkData, this.m_LayoutItemCollector, this.m_Main.TouchMgr, false, this.m_Main.SoundMain);
				this.m_Go_Return = false;
				this.m_Go_Kicked = false;
				this.m_ResultData_ApplyWaitList = null;
				this.m_StepReq = eStep.VIEW;
				// Clears the static params so they affect only this one start.
				ResetInitParam();
			}
			break;
		case eStep.VIEW:
			{
				if(this.m_SubStep == 0)
				{
					// A new result object is made on each try, and the request is repeated every
					// frame until it is accepted.
					this.m_ResultData_ApplyWaitList = new CallBackResultData();
					if(this.m_CallBack.Req_UnionDisp_ApplyWaitListMenu(this.m_ResultData_ApplyWaitList))
					{
						this.m_SubStep++;
					}
				}
				else
				{
					// Waits until any fade has finished and the menu is no longer busy.
					// UnionTool.s_IsKicked decides whether the scene leaves by the kicked path or
					// the normal return path.
					if(Fader.ChkFadeNow() == false && this.m_CallBack.IsBusy_UnionDisp_ApplyWaitListMenu() == false)
					{
						if(UnionTool.s_IsKicked)
						{
							this.m_WorkData.m_IsFixKickedDialog = false;
							this.m_Go_Kicked = true;
							this.m_StepReq = eStep.EXIT_SCENECHANGE;
							this.m_ResultData_ApplyWaitList = null;
						}
						else
						{
							this.m_Go_Return = true;
							this.m_StepReq = eStep.EXIT_SCENECHANGE;
							this.m_ResultData_ApplyWaitList = null;
						}
					}
				}
			}
			break;
		case eStep.EXIT_SCENECHANGE:
			{
				// チュートリアル終了待ち
				if(this.m_Tutorial != null && this.m_Tutorial.IsBusy() == true)
				{
					break;
				}
				// Both step fields go back to NONE first, so ERRORPAGE, set below, is the only
				// step that can be requested from here.
				this.m_Step = eStep.NONE;
				this.m_StepReq = eStep.NONE;
				// The callback is released before the collector it was initialised with is
				// finished; textures are cleared and the asset references ended after that.
				this.m_CallBack.Release();
				InstanceDeleter.SetFinish(ref this.m_LayoutItemCollector);
				StaticTexturePackage.ClearAll();
				DataReferenceCounter.EndReference(this.m_DataReferenceItem);
				// Priority order: error page, then a pending jump (which passes the resume record
				// along), then return or kicked, both of which go to the stored return scene with
				// no record.
				if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					this.m_StepReq = eStep.ERRORPAGE;
				}
				else if(ComDisp2DJumpSceneRequest.IsRequest())
				{
					this.m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, this.m_MyResume);
				}
				else if(this.m_Go_Return)
				{
					this.m_Main.SetVilSceneReq(this.m_MyResume.m_ReturnScene, false, null);
				}
				else if(this.m_Go_Kicked)
				{
					this.m_Main.SetVilSceneReq(this.m_MyResume.m_ReturnScene, false, null);
				}
				// Unlike ContChangeScene, garbage collection here runs on every platform.
				AssetBundleData.SetDeleteAll();
				ResourceManager.Instance.UnloadUnusedAssets();
				UnityTool.GC_Collect(this.GetType().FullName, false);
			}
			break;
		case eStep.ERRORPAGE:
			break;
		}

		// 全LayoutScreenのMainを回す
		bool t_uic_flag = true;
		// Runs every frame after the step logic, always with the UI flag true.
		if(this.m_CallBack != null)
		{
			this.m_CallBack.ContMain(t_uic_flag);
		}
		// Once ContMainAfter returns false the tutorial reference is dropped here, although the
		// resume record still holds its own reference.
		if(this.m_Tutorial != null && this.m_Tutorial.ContMainAfter() == false)
		{
			this.m_Tutorial = null;
		}
	}
}
