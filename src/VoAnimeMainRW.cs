/*
 * Runs a village sub-scene that shows one VoAnime display through a step machine that VillageMain
 * drives once per frame via ContMain. VoAnimeCallBack owns the two display objects and forwards
 * frame, GUI, fade, sound and touch work to them. In NONE the scene builds or restores its resume
 * data. INIT_SCENESTART loads the asset bundle and takes parameters left by SetInitParam. VIEW
 * runs the RW display until it ends, and EXIT_SCENECHANGE tears everything down and asks
 * VillageMain for the next scene. The static init parameters are shared with the caller, so their
 * order matters: the constructor clears them, so SetInitParam must be called after construction.
 */
using UnityEngine;

public class VoAnimeMainRW
{
	/// <summary>
	/// Steps run in declared order from NONE to EXIT_SCENECHANGE; ERRORPAGE is entered only when an
	/// error-page jump is pending at exit, and this class then does nothing more in it.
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

	private VillageMain.eVilScene	m_SceneId		= VillageMain.eVilScene.NUM;

	/// <summary>
	/// Clears the static init parameters, so values from SetInitParam count only if set after this
	/// constructor runs and before INIT_SCENESTART reaches sub-step 2. The DataReferenceItem is
	/// named by ToString, which gives the type name because no override is shown.
	/// </summary>
	public VoAnimeMainRW(VillageMain a_main, VillageMain.eVilScene a_sceneid)
	{
		CollectorCommand.ResetDramaState();
		ResetInitParam();

		m_Main				= a_main;
		m_DataReferenceItem	= new DataReferenceItem(this.ToString());

		m_SceneId			= a_sceneid;
		m_CallBack			= new VoAnimeCallBack(VoAnimeCallBack.eMode.Scene);

		m_LayoutItemCollector
			= null;

		m_Tutorial = null;

		m_MyResume			= null;
		m_Step				= eStep.NONE;
		m_StepReq			= eStep.NONE;
		m_SubStep			= 0;

		m_Go_Return			= false;
		m_Go_Home			= false;

		m_VoAnimeData = null;
	}

	~VoAnimeMainRW()
	{
	}

	/// <summary>
	/// Frees unused assets; the extra garbage collection is skipped when AppEnv.ChkAndroid returns
	/// true.
	/// </summary>
	public void ContChangeScene()
	{
		ResourceManager.Instance.UnloadUnusedAssets();
		if ( !AppEnv.ChkAndroid() )
		{
			UnityTool.GC_Collect( GetType().FullName );
		}
	}

	/// <summary>
	/// Resume record for returning to this scene: the scene to go back to, plus the collector,
	/// tutorial and data objects, so a resumed instance reuses them instead of building new ones.
	/// </summary>
	public class MyResume : ComResume
	{
		public VillageMain.eVilScene	m_ReturnScene = VillageMain.eVilScene.NONE;


		public LayoutItemCollector	m_LayoutItemCollector;
		public VoAnimeTutorial		m_Tutorial;
		public VoAnimeTool.VoAnimeData	m_VoAnimeData;

		public MyResume(string a_name)
		{
			m_Name = a_name;
		}
	}

	/// <summary>
	/// One-shot handoff from the caller to the next instance; read once in INIT_SCENESTART and then
	/// cleared.
	/// </summary>
	static VoAnimeTutorial					s_InitParam_Tutorial					= null;
	static VoAnimeTool.VoAnimeData			s_InitParam_VoAnimeData					= null;

	public static void SetInitParam(
		LayoutItemCollector		a_layoutitemcollector,
		VoAnimeTutorial			a_tutorial,
		VoAnimeTool.VoAnimeData	a_voanimedata = null
	)
	{
		s_InitParam_LayoutItemCollector			= a_layoutitemcollector;
		s_InitParam_Tutorial					= a_tutorial;
		s_InitParam_VoAnimeData					= a_voanimedata;
	}
	static LayoutItemCollector		s_InitParam_LayoutItemCollector			= null;

	public static void ResetInitParam()
	{
		s_InitParam_LayoutItemCollector				= null;
		s_InitParam_Tutorial						= null;
		s_InitParam_VoAnimeData						= null;
	}

	/// <summary>
	/// Starts reference counting for this scene's data and registers it for preloading.
	/// </summary>
	public void PreLoad()
	{
		DataReferenceCounter.StartReference(m_DataReferenceItem);
		DataReferenceItem.PreLoad_Set( m_DataReferenceItem );
	}

	public void ContGuiMain()
	{
		if ( m_CallBack != null )
		{
			m_CallBack.ContGuiMain();
		}
	}

	/// <summary>
	/// A step request takes effect only at the top of the next call and resets SubStep to 0, so a
	/// request made during a frame is acted on one frame later.
	/// </summary>
	public void ContMain()
	{
		if ( m_Step != m_StepReq )
		{
			m_Step		= m_StepReq;
			m_SubStep	= 0;
		}


		// Pending jump requests are polled every frame; the error-page poll is skipped once this
		// scene is already on ERRORPAGE.
		ComDisp2DJumpSceneRequest.JumpWaitRequest();

		if ( m_Step != eStep.ERRORPAGE )
		{
			ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();
		}

		// While a network retry dialog is shown, fading is forced off.
		if ( URLRequestManager.RetryDialogFg )
		{
			Fader.MustDisable = true;
		}


		switch ( m_Step )
		{
			case eStep.NONE:
				// For a new scene the return target is the previous village scene. Otherwise the
				// last resume entry is popped; if it is missing or not a MyResume (the as cast
				// gives null), the scene falls back to returning HOME and asks for the village map
				// to reload.
				if (ComResumeVillageCurrent.s_NewScene_Mode)
				{
					m_MyResume = new MyResume(m_Main.VilSceneOld.ToString());
					m_MyResume.m_ResumeMode = false;
					m_MyResume.m_ReturnScene = m_Main.VilSceneOld;
				}
				else
				{
					m_MyResume = ComResumeVillageCurrent.GetLastMyResume() as MyResume;
					ComResumeVillageCurrent.RemoveMyResumeFromLast();
					if (m_MyResume != null)
					{
						m_MyResume.m_ResumeMode = true;
					}
					else 
					{
						m_MyResume = new MyResume("ERROR");
						//戻りようのResume情報がみつからない。
						m_MyResume.m_ResumeMode = false;
						m_MyResume.m_ReturnScene = VillageMain.eVilScene.HOME;
						m_Main.VilMapLoadReq = true;


					}


				}

				DataReferenceCounter.StartReference(m_DataReferenceItem);
				m_Main.SetModelDisp( false );
				m_StepReq = eStep.INIT_SCENESTART;
				break;

			// Sub-step 0 starts the bundle load and sub-step 1 polls it, leaving the switch each
			// frame until the load reports done. The sub-step 2 block below is not else-chained,
			// so it runs in the same frame the load completes.
			case eStep.INIT_SCENESTART:
				if (m_SubStep == 0)
				{
					m_DataReferenceItem.LoadAssetBundle_Start();
	
	m_SubStep++;
				}
				else if (m_SubStep == 1)
				{
					if (!m_DataReferenceItem.LoadAssetBundle_Update())
					{
				if ( AssetBundleData.RetryDialogFg )
				{
					Fader.MustDisable = true;
				}

						break;
					}
	
					m_SubStep++;
				}


				if ( m_SubStep >= 2 )
				{
					DataReferenceCounter.UnloadUnReferenceData
					(
						DataReferenceCounter.UnReferenceType.VillageDefault,
						true
					);

					// Fresh entry takes the collector from SetInitParam if one was given, else
					// builds one, and stores it in the resume record; a resumed entry reads it
					// back from that record.
					if ( !m_MyResume.m_ResumeMode )
					{
						if ( s_InitParam_LayoutItemCollector == null )
						{
							m_LayoutItemCollector = new LayoutItemCollector();
							m_LayoutItemCollector.SetMain( m_Main );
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

					if ( !m_MyResume.m_ResumeMode )
					{
						if ( s_InitParam_Tutorial == null )
						{
							m_Tutorial = new VoAnimeTutorial( m_LayoutItemCollector );
						}
						else
						{
							m_Tutorial = s_InitParam_Tutorial;
						}

						m_MyResume.m_Tutorial = m_Tutorial;
					}
					else
					{
						// The stored tutorial can be null, for example after ContMainAfter
						// returned false and the reference was dropped, so a new one is built and
						// saved back.
						m_Tutorial = m_MyResume.m_Tutorial;
						if ( m_Tutorial == null )
						{
							m_Tutorial = new VoAnimeTutorial( m_LayoutItemCollector );
							m_MyResume.m_Tutorial = m_Tutorial;
						}
					}


					// The touch update flag is false, so VoAnimeCallBack.ContMain never updates
					// the touch manager for this scene.
					m_CallBack.Init( m_LayoutItemCollector, m_Main.TouchMgr, false ,m_Main.SoundMain);


					m_Go_Return		= false;
					m_Go_Home		= false;
					m_ResultData_View = null;


					if ( !m_MyResume.m_ResumeMode )
					{
						if ( s_InitParam_VoAnimeData == null )
						{
							m_VoAnimeData = new VoAnimeTool.VoAnimeData();
						}
						else
						{
							m_VoAnimeData = s_InitParam_VoAnimeData;
						}

						m_MyResume.m_VoAnimeData = m_VoAnimeData;
					}
					else
					{
						m_VoAnimeData = m_MyResume.m_VoAnimeData;
					}

					// Both entry modes continue to VIEW.
					if ( !m_MyResume.m_ResumeMode )
					{
						m_StepReq = eStep.VIEW;
					}
					else
					{
						m_StepReq = eStep.VIEW;
					}

					// The parameters are consumed here, so a later instance does not inherit them.
					ResetInitParam();
				}
				break;

			case eStep.VIEW:
				// The display is requested once, at sub-step 0. After that, each frame waits until
				// no fade is running and the display is no longer busy.
				if (m_SubStep == 0)
				{
					m_SubStep++;

					m_ResultData_View = new CallBackResultData();
					m_CallBack.Req_VoAnimeDisp_RW( m_ResultData_View, m_VoAnimeData);
				}

				if ( !Fader.ChkFadeNow())
				{
					if ( !m_CallBack.IsBusy_VoAnimeDisp_RW( true) )
					{
						// A Home result goes to HOME; any other result, including one the display
						// never set, goes back to the return scene.
						if ( m_ResultData_View.scenechange == CallBackResultData.eSceneChange.Home)
						{
							m_Go_Home = true;
							m_StepReq = eStep.EXIT_SCENECHANGE;
							m_ResultData_View = null;
						}
						else
						{
							m_Go_Return = true;
							m_StepReq = eStep.EXIT_SCENECHANGE;
							m_ResultData_View = null;
						}
					}
				}

				break;

			case eStep.EXIT_SCENECHANGE:
				// Exit waits for an active tutorial. Teardown releases the callbacks, collector,
				// textures and data reference. The next scene is then chosen by priority: error
				// page, then a pending jump (which passes the resume record along), then return,
				// then home.
				if ( m_Tutorial == null || !m_Tutorial.IsBusy() )
				{
					m_Step		= eStep.NONE;
					m_StepReq	= eStep.NONE;

					m_CallBack.Release();


					InstanceDeleter.SetFinish( ref m_LayoutItemCollector );


					StaticTexturePackage.ClearAll();

					DataReferenceCounter.EndReference(m_DataReferenceItem);



					if ( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
					{
						m_StepReq = eStep.ERRORPAGE;
					}
					else
					if ( ComDisp2DJumpSceneRequest.IsRequest() )
					{
						m_Main.SetVilSceneReq
						(
							ComDisp2DJumpSceneRequest.GetRequestSceneNo(),
							true,
							m_MyResume,
							false
						);
					}
					else
					if ( m_Go_Return )
					{
						m_Main.SetVilSceneReq( m_MyResume.m_ReturnScene , false );
					}
					else
					if ( m_Go_Home )
					{
						m_Main.SetVilSceneReq( VillageMain.eVilScene.HOME );
					}

					AssetBundleData.SetDeleteAll( false );
					ResourceManager.Instance.UnloadUnusedAssets();
					UnityTool.GC_Collect( GetType().FullName );
				}
				break;

			case eStep.ERRORPAGE:
			//pass thru
				break;
		}


		//常にUIComMainを実行しておく（Guiならば）
		bool uic_gui_flag = true;

		// The callback frame update runs every frame, whatever the step, as long as the callback
		// exists.
		if ( m_CallBack != null )
		{
			m_CallBack.ContMain( uic_gui_flag );
		}
		// The tutorial is dropped once ContMainAfter returns false, which it does in its INIT
		// step.
		if(m_Tutorial != null && !m_Tutorial.ContMainAfter())
		{
			m_Tutorial = null;
		}
	}



	//コールバック関連クラス。ここから。
	private VoAnimeCallBack				m_CallBack			= null;


	private LayoutItemCollector			m_LayoutItemCollector;

	DataReferenceItem					m_DataReferenceItem;
	

	VillageMain							m_Main							= null;
	eStep								m_Step							= eStep.NONE;
	eStep								m_StepReq						= eStep.NONE;
	int									m_SubStep						= 0;
	MyResume							m_MyResume						= null;
	VoAnimeTutorial						m_Tutorial						= null;

	//遷移コマンドを呼び出し終わった後にセットしていくフラグ。
	//MainBranchの中で初めてif分岐できるようになる

	bool								m_Go_Return						= false;
	bool								m_Go_Home						= false;
	CallBackResultData					m_ResultData_View				= null;

	VoAnimeTool.VoAnimeData				m_VoAnimeData					= null;
}

public class VoAnimeCallBack
{
	public enum eMode
	{
		Scene = 0,
		Window,
	}

	/// <summary>
	/// Only Scene mode answers fade checks; in Window mode FadeCheck leaves the result untouched.
	/// </summary>
	VoAnimeCallBack.eMode				m_Mode							= eMode.Scene;

	//コールバック関連クラス。ここから。
	private ComDisp2DDefaultCallBack	m_CallBack						= null;

	VillageSoundMain					m_VillageSoundMain				= null;
	Layout2TouchManager					m_TouchManager					= null;
	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it and clears its touch list
	/// each frame.
	/// </summary>
	bool								m_TouchManager_UpdateFlag		= false;

	VoAnimeDispRW						m_VoAnimeDisp_RW				= null;
	/// <summary>
	/// Each display's per-frame work runs only while its flag is true. A successful Req sets the
	/// flag; it is cleared when the display's ContMain returns false, or on Release.
	/// </summary>
	bool								m_VoAnimeDisp_RW_Flag			= false;
	VoAnimeDispEVW						m_VoAnimeDisp_EVW				= null;
	bool								m_VoAnimeDisp_EVW_Flag			= false;


	public VoAnimeCallBack( VoAnimeCallBack.eMode a_mode )
	{
		m_Mode							= a_mode;
		m_CallBack						= null;

		m_VillageSoundMain				= null;
		m_TouchManager					= null;

		m_VoAnimeDisp_RW				= null;
		m_VoAnimeDisp_RW_Flag			= false;
		m_VoAnimeDisp_EVW				= null;
		m_VoAnimeDisp_EVW_Flag			= false;
	}

	/// <summary>
	/// Registered as the touch-manager callback; hands out the manager that Init stored.
	/// </summary>
	public void TouchManager( ref Layout2TouchManager a_touchmanager )
	{
		a_touchmanager = m_TouchManager;
	}


	public bool IsBusy_Net()
	{
		return m_CallBack.IsBusy_Net();
	}


	/// <summary>
	/// Returns false when the display does not exist (before Init or after Release) or when
	/// DispStart refuses the request.
	/// </summary>
	public bool Req_VoAnimeDisp_RW( CallBackResultData a_resultdata, VoAnimeTool.VoAnimeData a_VoAnimedata )
	{
		if ( m_VoAnimeDisp_RW != null )
		{
			if ( m_VoAnimeDisp_RW.DispStart( a_resultdata, a_VoAnimedata ) )
			{
				m_VoAnimeDisp_RW_Flag = true;
				return true;
			}
		}
		else
		{
			//DEBUG
		}

		return false;
	}

	/// <summary>
	/// Reports not busy when the display does not exist, so callers waiting on it move on.
	/// </summary>
	public bool IsBusy_VoAnimeDisp_RW( bool a_complete_stop )
	{
		if ( m_VoAnimeDisp_RW != null )
		{
			if ( m_VoAnimeDisp_RW.IsBusy( a_complete_stop ) )
			{
				return true;
			}
		}
		else
		{
			//DEBUG
		}

		return false;
	}

	public void MustDisableEvent_VoAnimeDisp_RW( bool a_flag )
	{
		if ( m_VoAnimeDisp_RW != null )
		{
			m_VoAnimeDisp_RW.SetMustDisableEvent( a_flag	);
		}
		else
		{
			//DEBUG
		}
	}

	public void SetLayer_VoAnimeDisp_RW( Render2DManager.eLayer a_layer	)
	{
		if ( m_VoAnimeDisp_RW != null )
		{
			m_VoAnimeDisp_RW.SetLayer( a_layer	);
		}
		else
		{
			//DEBUG
		}
	}

	public bool Req_VoAnimeDisp_EVW( CallBackResultData a_resultdata, VoAnimeTool.VoAnimeData a_VoAnimedata )
	{
		if ( m_VoAnimeDisp_EVW != null )
		{
			if ( m_VoAnimeDisp_EVW.DispStart( a_resultdata, a_VoAnimedata ) )
			{
				m_VoAnimeDisp_EVW_Flag = true;
				return true;
			}
		}
		else
		{
			//DEBUG
		}

		return false;
	}

	public bool IsBusy_VoAnimeDisp_EVW( bool a_complete_stop )
	{
		if ( m_VoAnimeDisp_EVW != null )
		{
			if ( m_VoAnimeDisp_EVW.IsBusy( a_complete_stop ) )
			{
				return true;
			}
		}
		else
		{
			//DEBUG
		}

		return false;
	}

	public void MustDisableEvent_VoAnimeDisp_EVW( bool a_flag )
	{
		if ( m_VoAnimeDisp_EVW != null )
		{
			m_VoAnimeDisp_EVW.SetMustDisableEvent( a_flag	);
		}
		else
		{
			//DEBUG
		}
	}

	public void SetLayer_VoAnimeDisp_EVW( Render2DManager.eLayer a_layer	)
	{
		if ( m_VoAnimeDisp_EVW != null )
		{
			m_VoAnimeDisp_EVW.SetLayer( a_layer	);
		}
		else
		{
			//DEBUG
		}
	}

	/// <summary>
	/// Must run before any Req call. It creates the default callback, registers the fade, sound,
	/// touch and display delegates, and builds both displays on the bottom layer with their flags
	/// off.
	/// </summary>
	public void Init( LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		m_VillageSoundMain		= a_villagesoundmain;

		m_TouchManager			= a_touchmanager;
		m_TouchManager_UpdateFlag	= a_touchmanager_updateflag;

		if ( a_touchmanager_updateflag )
		{
			m_TouchManager.Enable	= true;
		}

		m_CallBack	= new ComDisp2DDefaultCallBack();
		
		m_CallBack.SetLayoutItemCollector	( a_layoutitemcollector );
		
		m_CallBack.SetCallBack_FadeCheck	( new ComDisp2DDefaultCallBack.Call_FadeCheck	( FadeCheck		) );
		m_CallBack.SetCallBack_PlaySound	( new ComDisp2DDefaultCallBack.Call_PlaySound	( PlaySound		) );
		m_CallBack.SetCallBack_TouchManager	( new ComDisp2DDefaultCallBack.Call_TouchManager( this.TouchManager ) );




		// VoAnime - RW
		m_CallBack.SetCallBack_VoAnimeDisp_RW
		(
			(ComDisp2DDefaultCallBack.CallBackType_Req_VoAnimeDisp_RW	) Req_VoAnimeDisp_RW,
			(ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp			) IsBusy_VoAnimeDisp_RW
		);
		m_VoAnimeDisp_RW	= new VoAnimeDispRW( m_CallBack, LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ) );
		m_VoAnimeDisp_RW.InitStart();
		m_VoAnimeDisp_RW_Flag	= false;

		// VoAnime - EVW
		m_CallBack.SetCallBack_VoAnimeDisp_EVW
		(
			(ComDisp2DDefaultCallBack.CallBackType_Req_VoAnimeDisp_EVW	) Req_VoAnimeDisp_EVW,
			(ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp			) IsBusy_VoAnimeDisp_EVW
		);
		m_VoAnimeDisp_EVW	= new VoAnimeDispEVW( m_CallBack, LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ) );
		m_VoAnimeDisp_EVW.InitStart();
		m_VoAnimeDisp_EVW_Flag	= false;
	}

	/// <summary>
	/// Expects Init to have run, since it unregisters through m_CallBack. Each display is
	/// unregistered before it is finished and dropped.
	/// </summary>
	public void Release()
	{
		m_CallBack.UnSetLayoutItemCollector();

		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();

		// VoAnime - RW
		m_CallBack.UnSetCallBack_VoAnimeDisp_RW();
		m_VoAnimeDisp_RW.SetFinish();
		m_VoAnimeDisp_RW		= null;
		m_VoAnimeDisp_RW_Flag	= false;

		// VoAnime - EVW
		m_CallBack.UnSetCallBack_VoAnimeDisp_EVW();
		m_VoAnimeDisp_EVW.SetFinish();
		m_VoAnimeDisp_EVW		= null;
		m_VoAnimeDisp_EVW_Flag	= false;

		m_CallBack						= null;
		m_VillageSoundMain				= null;
		m_TouchManager					= null;
	}
	public void ContGuiMain()
	{
		if ( m_VoAnimeDisp_RW_Flag && m_VoAnimeDisp_RW != null)
		{
			m_VoAnimeDisp_RW.ContGuiMain();
		}

		if ( m_VoAnimeDisp_EVW_Flag && m_VoAnimeDisp_EVW != null)
		{
			m_VoAnimeDisp_EVW.ContGuiMain();
		}
	}
	/// <summary>
	/// Network work runs first, then each active display, then the touch manager.
	/// </summary>
	public void ContMain( bool a_uic_flag )
	{
		bool uic_flag = a_uic_flag;

		if ( m_CallBack != null )
		{
			m_CallBack.ContNetMain();
		}

		if ( m_VoAnimeDisp_RW_Flag && m_VoAnimeDisp_RW != null)
		{
			m_VoAnimeDisp_RW_Flag = m_VoAnimeDisp_RW.ContMain( uic_flag );
		}

		if ( m_VoAnimeDisp_EVW_Flag && m_VoAnimeDisp_EVW != null)
		{
			m_VoAnimeDisp_EVW_Flag = m_VoAnimeDisp_EVW.ContMain( uic_flag );
		}

		if ( m_TouchManager != null )
		{
			if ( m_TouchManager_UpdateFlag )
			{
				m_TouchManager.Update();
				m_TouchManager.TouchCheckListClear();
			}
		}
	}

	/// <summary>
	/// Sets the result only when the key matches: FADEKEY_VIEW for fade-in, FADEKEY_FADEOUT for
	/// fade-out. A fade-in answer is withheld while an error-page jump is pending.
	/// </summary>
	public void FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
	{
		if ( a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			return;
		}

		if ( m_Mode == eMode.Scene )
		{
			if ( a_in )
			{
				switch( a_fade_key )
				{
					case "FADEKEY_VIEW":
						a_out_result = true;
						break;
				}
			}
			else
			{
				switch ( a_fade_key )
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

	/// <summary>
	/// A null sound request is ignored; otherwise it plays through the stored village sound.
	/// </summary>
	public void PlaySound( CallBackSoundData a_sounddata )
	{
		if ( a_sounddata != null )
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}
}
