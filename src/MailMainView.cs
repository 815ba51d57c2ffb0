/*
 * Runs the mail top scene as a step machine that ContMain advances one call at a time: NONE picks
 * or restores a resume record, INIT_SCENESTART loads asset bundles and obtains the layout
 * collector, tutorial and work data, LOAD fetches system mail text with a retry dialog, VIEW runs
 * the mail top display through the callback, and EXIT_SCENECHANGE releases resources and requests
 * the next village scene. Steps are changed by writing m_StepReq, which takes effect at the start
 * of the next ContMain call. The resume record carries the shared objects so that coming back to
 * this scene reuses them.
 */
using System;

public class MailMainView
{
	/// <summary>
	/// Resume record kept in ComResumeVillageCurrent; it holds the collector, tutorial and work
	/// data so a resumed scene picks them up instead of creating new ones.
	/// </summary>
	public class MyResume : ComResume
	{
		public LayoutItemCollector m_LayoutItemCollector;

		public MailTutorial m_Tutorial;

		public MailTool.MailWorkData m_WorkData;

		/// <summary>
		/// Scene requested when the user leaves normally; set to the previous village scene in
		/// new-scene mode, or HOME when no resume record could be found.
		/// </summary>
		public VillageMain.eVilScene m_ReturnScene = VillageMain.eVilScene.NONE;

		public MyResume(string a_name)
		{
			this.m_Name = a_name;
		}
	}

	/// <summary>
	/// Steps in the order ContMain normally walks them; ERRORPAGE does no work and just holds the
	/// scene in place.
	/// </summary>
	public enum eStep
	{
		NONE,
		INIT_SCENESTART,
		LOAD,
		VIEW,
		EXIT_SCENECHANGE,
		ERRORPAGE,
		NUM
	}

	/// <summary>
	/// Objects a caller can hand in for the next scene start; the constructor clears them, so only
	/// values set after construction and before INIT_SCENESTART runs are used.
	/// </summary>
	private static LayoutItemCollector s_InitParam_LayoutItemCollector = null;

	private static MailTutorial s_InitParam_Tutorial;

	private static MailTool.MailWorkData s_InitParam_WorkData;

	private VillageMain m_Main;

	private DataReferenceItem m_DataReferenceItem;

	private MailCallBack m_CallBack;

	private MailTutorial m_Tutorial;

	private LayoutItemCollector m_LayoutItemCollector;

	private MailMainView.MyResume m_MyResume;

	private MailMainView.eStep m_Step;

	/// <summary>
	/// Pending step; ContMain copies it into m_Step at the start of its next call, so a step chosen
	/// during a call only runs on the following call.
	/// </summary>
	private MailMainView.eStep m_StepReq;

	/// <summary>
	/// Position inside the current step, reset to 0 on every step change.
	/// </summary>
	private int m_SubStep;

	/// <summary>
	/// Outcome of VIEW, read by EXIT_SCENECHANGE to choose the next scene.
	/// </summary>
	private bool m_Go_Return;

	private bool m_Go_UserSelect;

	private CallBackResultData m_ResultData_Top;

	private MailTool.MailWorkData m_WorkData;

	private VillageMain.eVilScene m_SceneId = VillageMain.eVilScene.NUM;

	/// <summary>
	/// Clears the drama state and any handed-in objects, then registers the texture packs with
	/// their UV lists and the view templates this scene needs; nothing is loaded here, loading
	/// starts in PreLoad or INIT_SCENESTART.
	/// </summary>
	public MailMainView(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		MailMainView.ResetInitParam();
		this.m_Main = a_main;
		this.m_DataReferenceItem = new DataReferenceItem(this.ToString());
		this.m_DataReferenceItem.Add("mail_1_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("mail_1_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("mail_2_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("mail_2_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("win_alart_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("win_alart_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("info_anm_on_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("info_anm_off_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("win_alart_item_get_base_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("win_alart_item_get_cover_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("win_alart_item_get_list_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_item_ico_1_pack", DataReferenceItem.Type.Common_Texture, true);
		this.m_DataReferenceItem.Add("common_item_ico_1_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_item_ico_2_pack", DataReferenceItem.Type.Common_Texture, true);
		this.m_DataReferenceItem.Add("common_item_ico_2_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("common_hd_pack", DataReferenceItem.Type.AssetBundle_Texture, true);
		this.m_DataReferenceItem.Add("common_hd_pack_uvlist", DataReferenceItem.Type.AssetBundle_UvListFile, true);
		this.m_DataReferenceItem.Add("mail_cover_open_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_cover_close_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_list_sub_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_list_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_list_top_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_win_open_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_win_close_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_win_base_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_win_top_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("mail_sub_oneline_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("sel_list_sub_friend_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("sel_list_slot_unit_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_hd_bt_close_s_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_DataReferenceItem.Add("common_hd_bt_back_layout", DataReferenceItem.Type.Resource_ViewTemplateItem, true);
		this.m_SceneId = a_sceneid;
		this.m_CallBack = new MailCallBack(MailCallBack.eMode.Scene);
		this.m_LayoutItemCollector = null;
		this.m_Tutorial = null;
		this.m_MyResume = null;
		this.m_Step = MailMainView.eStep.NONE;
		this.m_StepReq = MailMainView.eStep.NONE;
		this.m_SubStep = 0;
		this.m_Go_Return = false;
		this.m_Go_UserSelect = false;
		this.m_ResultData_Top = null;
		this.m_WorkData = null;
	}

	~MailMainView()
	{
	}

	public static void SetInitParam(LayoutItemCollector a_layoutitemcollector, MailTutorial a_tutorial, MailTool.MailWorkData a_workdata)
	{
		MailMainView.s_InitParam_LayoutItemCollector = a_layoutitemcollector;
		MailMainView.s_InitParam_Tutorial = a_tutorial;
		MailMainView.s_InitParam_WorkData = a_workdata;
	}

	/// <summary>
	/// Called by the constructor and at the end of INIT_SCENESTART, so handed-in objects serve a
	/// single scene start.
	/// </summary>
	public static void ResetInitParam()
	{
		MailMainView.s_InitParam_LayoutItemCollector = null;
		MailMainView.s_InitParam_Tutorial = null;
		MailMainView.s_InitParam_WorkData = null;
	}

	/// <summary>
	/// Unloads unused assets; the garbage collection call is skipped on Android.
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
	/// Starts reference counting for this scene's assets and registers them for preloading.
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

	/// <summary>
	/// Advances the current step once, then always updates the callback and the tutorial.
	/// </summary>
	public void ContMain()
	{
		if (this.m_Step != this.m_StepReq)
		{
			this.m_Step = this.m_StepReq;
			this.m_SubStep = 0;
		}
		// The error-page wait request is skipped while already in ERRORPAGE.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();
		if (this.m_Step != MailMainView.eStep.ERRORPAGE)
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}
		if (URLRequestManager.RetryDialogFg)
		{
			Fader.MustDisable = true;
		}
		switch (this.m_Step)
		{
		case MailMainView.eStep.NONE:
			// New-scene mode builds a fresh record that returns to the previous scene; otherwise
			// the last stored record is popped, and if it is missing or not a MyResume the `as`
			// cast gives null and a fallback record returning to HOME is used, with a village map
			// reload requested.
			if (ComResumeVillageCurrent.s_NewScene_Mode)
			{
				this.m_MyResume = new MailMainView.MyResume(this.m_Main.VilSceneOld.ToString());
				this.m_MyResume.m_ResumeMode = false;
				this.m_MyResume.m_ReturnScene = this.m_Main.VilSceneOld;
			}
			else
			{
				this.m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MailMainView.MyResume;
				ComResumeVillageCurrent.RemoveMyResumeFromLast();
				if (this.m_MyResume != null)
				{
					this.m_MyResume.m_ResumeMode = true;
				}
				else
				{
					this.m_MyResume = new MailMainView.MyResume("ERROR");
					this.m_MyResume.m_ResumeMode = false;
					this.m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
					this.m_Main.VilMapLoadReq = true;
				}
			}
			DataReferenceCounter.StartReference(this.m_DataReferenceItem);
			this.m_Main.SetModelDisp(false);
			this.m_StepReq = MailMainView.eStep.INIT_SCENESTART;
			break;
		case MailMainView.eStep.INIT_SCENESTART:
			// Sub-step 0 only starts the bundle load and breaks, so polling begins on the next
			// call; sub-step 1 polls until loading is done, then falls through to the setup below
			// in the same call.
			if (this.m_SubStep == 0)
			{
				this.m_DataReferenceItem.LoadAssetBundle_Start();
				this.m_SubStep++;
				break;
			}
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
			// Unreferenced village data is unloaded only after this scene's bundles have finished
			// loading.
			DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, true);
			// For each of the three shared objects, new-scene mode takes the handed-in object or
			// creates one and stores it in the record; resume mode takes it from the record.
			if (!this.m_MyResume.m_ResumeMode)
			{
				if (MailMainView.s_InitParam_LayoutItemCollector == null)
				{
					this.m_LayoutItemCollector = new LayoutItemCollector();
					this.m_LayoutItemCollector.SetMain(this.m_Main);
				}
				else
				{
					this.m_LayoutItemCollector = MailMainView.s_InitParam_LayoutItemCollector;
				}
				this.m_MyResume.m_LayoutItemCollector = this.m_LayoutItemCollector;
			}
			else
			{
				this.m_LayoutItemCollector = this.m_MyResume.m_LayoutItemCollector;
			}
			if (!this.m_MyResume.m_ResumeMode)
			{
				if (MailMainView.s_InitParam_Tutorial == null)
				{
					this.m_Tutorial = new MailTutorial(this.m_LayoutItemCollector);
				}
				else
				{
					this.m_Tutorial = MailMainView.s_InitParam_Tutorial;
				}
				this.m_MyResume.m_Tutorial = this.m_Tutorial;
			}
			else
			{
				this.m_Tutorial = this.m_MyResume.m_Tutorial;
				// A resumed record may hold no tutorial, so one is created and stored back; the
				// work data has no such check.
				if (this.m_Tutorial == null)
				{
					this.m_Tutorial = new MailTutorial(this.m_LayoutItemCollector);
					this.m_MyResume.m_Tutorial = this.m_Tutorial;
				}
			}
			if (!this.m_MyResume.m_ResumeMode)
			{
				if (MailMainView.s_InitParam_WorkData == null)
				{
					this.m_WorkData = new MailTool.MailWorkData();
				}
				else
				{
					this.m_WorkData = MailMainView.s_InitParam_WorkData;
				}
				this.m_MyResume.m_WorkData = this.m_WorkData;
			}
			else
			{
				this.m_WorkData = this.m_MyResume.m_WorkData;
			}
			// The callback is initialised only after the collector, tutorial and work data are all
			// set, because it receives them.
			this.m_CallBack.Init(this.m_WorkData, this.m_LayoutItemCollector, this.m_Main.TouchMgr, false, this.m_Main.SoundMain);
			this.m_Go_Return = false;
			this.m_Go_UserSelect = false;
			this.m_ResultData_Top = null;
			this.m_StepReq = MailMainView.eStep.LOAD;
			MailMainView.ResetInitParam();
			break;
		case MailMainView.eStep.LOAD:
			// If an error page is already requested, message loading is skipped and VIEW is
			// entered directly.
			if (this.m_SubStep == 0)
			{
				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					this.m_StepReq = MailMainView.eStep.VIEW;
				}
				else
				{
					this.m_SubStep++;
				}
				break;
			}
			if (this.m_SubStep == 1)
			{
				// Loads the system mail text in the current language: WAIT keeps polling, COMP
				// moves to VIEW, and any other result leads to the retry dialog in sub-step 2.
				ComMessage.eLoadStep loadStep = ComMessage.ContLoadData(ComMessage.eMesData.SYSTEM_MAIL, ComOption.Language);
				if (loadStep == ComMessage.eLoadStep.WAIT)
				{
					break;
				}
				if (loadStep == ComMessage.eLoadStep.COMP)
				{
					this.m_StepReq = MailMainView.eStep.VIEW;
				}
				else
				{
					this.m_SubStep++;
				}
			}
			else if (this.m_SubStep == 2)
			{
				// The retry window opens once no retry alert is showing; with a pending error page
				// the window is skipped and sub-step 3 handles the exit.
				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
				{
					this.m_SubStep++;
				}
				else if (!ComDisp2DRetryAlart.DispFg)
				{
					ComRetryAlart.SetWindow();
					this.m_SubStep++;
				}
			}
			else if (this.m_SubStep == 3)
			{
				// CANCEL sets an error page and moves on; DECIDE retries from sub-step 1; with no
				// button pressed and the alert closed, a pending error page moves on, otherwise
				// loading is retried.
				Fader.MustDisable = true;
				switch (ComRetryAlart.GetInputButton())
				{
				case ComRetryAlart.eButton.CANCEL:
					SceneGame.SetErrorPage(eErrorType.RETRY_CANCEL, 0, "タイトルに戻ります。", true);
					this.m_StepReq = MailMainView.eStep.VIEW;
					break;
				case ComRetryAlart.eButton.DECIDE:
					this.m_SubStep = 1;
					break;
				default:
					if (!ComDisp2DRetryAlart.DispFg)
					{
						if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
						{
							this.m_StepReq = MailMainView.eStep.VIEW;
						}
						else
						{
							this.m_SubStep = 1;
						}
					}
					break;
				}
			}
			break;
		case MailMainView.eStep.VIEW:
			// Sub-step 0 requests the mail top display and falls through to polling in the same
			// call; once no fade runs and the callback is idle, a Mail_UserSelect result goes to
			// user select and any other result counts as a normal return.
			if (this.m_SubStep == 0)
			{
				this.m_SubStep++;
				this.m_ResultData_Top = new CallBackResultData();
				this.m_CallBack.Req_MailDisp_Top(this.m_ResultData_Top);
			}
			if (!Fader.ChkFadeNow() && !this.m_CallBack.IsBusy_MailDisp_Top(true))
			{
				if (this.m_ResultData_Top.scenechange == CallBackResultData.eSceneChange.Mail_UserSelect)
				{
					this.m_Go_UserSelect = true;
				}
				else
				{
					this.m_Go_Return = true;
				}
				this.m_StepReq = MailMainView.eStep.EXIT_SCENECHANGE;
				this.m_ResultData_Top = null;
			}
			break;
		case MailMainView.eStep.EXIT_SCENECHANGE:
			// Scene exit waits until the tutorial is no longer busy.
			if (this.m_Tutorial != null && this.m_Tutorial.IsBusy())
			{
				break;
			}
			// Both step fields go to NONE so EXIT_SCENECHANGE does not run again; a later call
			// would start from the NONE case.
			this.m_Step = MailMainView.eStep.NONE;
			this.m_StepReq = MailMainView.eStep.NONE;
			this.m_CallBack.Release();
			// The collector is finished in every case except a plain move to user select with no
			// jump or error page pending, where it is handed on through
			// MailMainUserSelect.SetInitParam.
			if (!this.m_Go_UserSelect || this.m_Go_Return || ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() || ComDisp2DJumpSceneRequest.IsRequest())
			{
				InstanceDeleter.SetFinish(ref this.m_LayoutItemCollector);
			}
			StaticTexturePackage.ClearAll();
			DataReferenceCounter.EndReference(this.m_DataReferenceItem);
			// Priority is error page, then jump request, then normal return, then user select; the
			// jump and user-select paths pass the resume record so this scene can be resumed
			// later, while a normal return passes none and requests network data.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				this.m_StepReq = MailMainView.eStep.ERRORPAGE;
			}
			else if (ComDisp2DJumpSceneRequest.IsRequest())
			{
				this.m_Main.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, this.m_MyResume, false);
			}
			else if (this.m_Go_Return)
			{
				VillageMain.SetNetDataReq();
				this.m_Main.SetVilSceneReq(this.m_MyResume.m_ReturnScene, false, null, false);
			}
			else if (this.m_Go_UserSelect)
			{
				MailMainUserSelect.SetInitParam(this.m_LayoutItemCollector, this.m_Tutorial, this.m_WorkData);
				this.m_Main.SetVilSceneReq(VillageMain.eVilScene.MAIL_USERSELECT, true, this.m_MyResume, false);
			}
			// Publishes the unread received-mail count before assets are released.
			ComUser.NewMailData = (int)this.m_WorkData.m_UnreadRecvMailCount;
			AssetBundleData.SetDeleteAll(false);
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect(base.GetType().FullName, false);
			break;
		case MailMainView.eStep.ERRORPAGE:
			break;
		}
		bool isActive = true;
		if (this.m_CallBack != null)
		{
			this.m_CallBack.ContMain(isActive);
		}
		// The tutorial is dropped once ContMainAfter reports false.
		if (this.m_Tutorial != null && !this.m_Tutorial.ContMainAfter())
		{
			this.m_Tutorial = null;
		}
	}
}
