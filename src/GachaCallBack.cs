/// <summary>
/// Owns four gacha display parts (view, anime, result, stamp) and one shared
/// ComDisp2DDefaultCallBack hub, through which the parts ask each other to start and reach fade,
/// sound and touch handling. Init must run first: it stores the sound and touch objects, creates
/// the hub, registers this object's methods on it as delegates, then builds and starts each part. A
/// successful Req_ call raises that part's flag. ContMain then ticks each flagged part every frame
/// and stores its return value back into the flag. Release unhooks the delegates, finishes the
/// parts and drops every reference.
/// </summary>
public class GachaCallBack
{
	/// <summary>
	/// Set once in the constructor. It only matters in FadeCheck, where Window mode never reports a
	/// fade key as matched.
	/// </summary>
	public enum eMode
	{
		Scene,		//シーンで使用
		Window,		//ウィンドウで使用
	}

	//外部から来た情報
	private eMode m_Mode;

	//自分の情報
	private ComDisp2DDefaultCallBack		m_CallBack;
	private VillageSoundMain				m_VillageSoundMain;
	private Layout2TouchManager				m_TouchManager;
	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it each frame. When false,
	/// the manager is only stored and handed out through TouchManager.
	/// </summary>
	private bool							m_TouchManager_UpdateFlag;
	private GachaDispView					m_GachaDisp_View;
	/// <summary>
	/// Each part flag is true from a successful DispStart until that part's ContMain returns false.
	/// Only flagged parts are ticked by ContGuiMain and ContMain.
	/// </summary>
	private bool							m_GachaDisp_View_Flag;
	private	GachaDispAnime					m_GachaDisp_Anime;
	private bool							m_GachaDisp_Anime_Flag;
	private GachaDispResult					m_GachaDisp_Result;
	private bool							m_GachaDisp_Result_Flag;
	private GachaDispStamp					m_GachaDisp_Stamp;
	private bool							m_GachaDisp_Stamp_Flag;

	public GachaCallBack(eMode a_mode)
	{
		m_Mode					= a_mode;
		m_CallBack				= null;
		m_VillageSoundMain		= null;
		m_TouchManager			= null;
		m_GachaDisp_View		= null;
		m_GachaDisp_View_Flag	= false;
		m_GachaDisp_Anime		= null;
		m_GachaDisp_Anime_Flag	= false;
		m_GachaDisp_Result		= null;
		m_GachaDisp_Result_Flag	= false;
		m_GachaDisp_Stamp		= null;
		m_GachaDisp_Stamp_Flag	= false;
	}

	//GachaMainClassへのCallBack--------------------------------------------------------------------------------------------

	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		// Registered on the hub in Init. It hands out the stored manager by ref, so callers get
		// null before Init or after Release.
		a_touchmanager = m_TouchManager;
	}

	//--------------------------------------------------------------------------------------------GachaMainClassへのCallBack

	public bool IsBusy_Net()
	{
		// There is no null check here, so this needs Init to have run and Release not yet.
		return(m_CallBack.IsBusy_Net());
	}

	/// <summary>
	/// Registered as the hub's view request, so other parts can start the view through the hub. If
	/// the part is absent or DispStart refuses, it returns false and leaves the flag unchanged; the
	/// anime, result and stamp versions follow the same pattern.
	/// </summary>
	public bool Req_GachaDisp_View(CallBackResultData a_resultdata)
	{
		if(m_GachaDisp_View != null)
		{
			if(m_GachaDisp_View.DispStart(a_resultdata) == true)
			{
				m_GachaDisp_View_Flag = true;
				return(true);
			}
		}
		return(false);
	}

	/// <summary>
	/// A missing part counts as idle, so callers polling for completion won't block after Release.
	/// </summary>
	public bool IsBusy_GachaDisp_View(bool a_complete_stop)
	{
		if(m_GachaDisp_View != null)
		{
			if(m_GachaDisp_View.IsBusy(a_complete_stop) == true)
			{
				return(true);
			}
		}
		return(false);
	}

	/// <summary>
	/// If the part is missing, the call is ignored.
	/// </summary>
	public void MustDisableEvent_GachaDisp_View(bool a_flag)
	{
		if(m_GachaDisp_View != null)
		{
			m_GachaDisp_View.SetMustDisableEvent(a_flag);
		}
	}

	public bool Req_GachaDisp_Anime(CallBackResultData a_resultdata)
	{
		if(m_GachaDisp_Anime != null)
		{
			if(m_GachaDisp_Anime.DispStart(a_resultdata) == true)
			{
				m_GachaDisp_Anime_Flag = true;
				return(true);
			}
		}
		return(false);
	}

	public bool IsBusy_GachaDisp_Anime(bool a_complete_stop)
	{
		if(m_GachaDisp_Anime != null)
		{
			if(m_GachaDisp_Anime.IsBusy(a_complete_stop) == true)
			{
				return(true);
			}
		}
		return(false);
	}

	public void MustDisableEvent_GachaDisp_Anime(bool a_flag)
	{
		if(m_GachaDisp_Anime != null)
		{
			m_GachaDisp_Anime.SetMustDisableEvent(a_flag);
		}
	}

	public bool Req_GachaDisp_Result(CallBackResultData a_resultdata)
	{
		if(m_GachaDisp_Result != null)
		{
			if(m_GachaDisp_Result.DispStart(a_resultdata) == true)
			{
				m_GachaDisp_Result_Flag = true;
				return(true);
			}
		}
		return(false);
	}

	public bool IsBusy_GachaDisp_Result(bool a_complete_stop)
	{
		if(m_GachaDisp_Result != null)
		{
			if(m_GachaDisp_Result.IsBusy(a_complete_stop) == true)
			{
				return(true);
			}
		}
		return(false);
	}

	public void MustDisableEvent_GachaDisp_Result(bool a_flag)
	{
		if(m_GachaDisp_Result != null)
		{
			m_GachaDisp_Result.SetMustDisableEvent(a_flag);
		}
	}

	/// <summary>
	/// The extra mode flag and scroll bar value are passed unchanged to the stamp part's DispStart.
	/// </summary>
	public bool Req_GachaDisp_Stamp(CallBackResultData a_resultdata, bool a_nomalmode, float a_scrollbarvalue)
	{
		if(m_GachaDisp_Stamp != null)
		{
			if(m_GachaDisp_Stamp.DispStart(a_resultdata, a_nomalmode, a_scrollbarvalue) == true)
			{
				m_GachaDisp_Stamp_Flag = true;
				return(true);
			}
		}
		return(false);
	}

	public bool IsBusy_GachaDisp_Stamp(bool a_complete_stop)
	{
		if(m_GachaDisp_Stamp != null)
		{
			if(m_GachaDisp_Stamp.IsBusy(a_complete_stop) == true)
			{
				return(true);
			}
		}
		return(false);
	}

	public void MustDisableEvent_GachaDisp_Stamp(bool a_flag)
	{
		if(m_GachaDisp_Stamp != null)
		{
			m_GachaDisp_Stamp.SetMustDisableEvent(a_flag);
		}
	}

	public void Init(GachaTool.GachaWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		m_VillageSoundMain = a_villagesoundmain;
		m_TouchManager	   = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		// Enable is only ever set to true here; a false flag leaves the manager's enabled state as
		// the caller had it.
		if(a_touchmanager_updateflag == true)
		{
			m_TouchManager.Enable = true;
		}

		// The hub is created before any part, since each part's constructor receives it. Each
		// part's delegates are registered before that part is constructed and started.
		m_CallBack = new ComDisp2DDefaultCallBack();

		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
		m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
		m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));

		m_CallBack.SetCallBack_GachaDisp_View(new ComDisp2DDefaultCallBack.CallBackType_Req_GachaDisp_View(this.Req_GachaDisp_View), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_GachaDisp_View));
		m_GachaDisp_View = new GachaDispView(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_GachaDisp_View.InitStart();
		m_GachaDisp_View_Flag = false;

		m_CallBack.SetCallBack_GachaDisp_Anime(new ComDisp2DDefaultCallBack.CallBackType_Req_GachaDisp_Anime(this.Req_GachaDisp_Anime), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_GachaDisp_Anime));
		m_GachaDisp_Anime = new GachaDispAnime(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_GachaDisp_Anime.InitStart();
		m_GachaDisp_Anime_Flag = false;

		m_CallBack.SetCallBack_GachaDisp_Result(new ComDisp2DDefaultCallBack.CallBackType_Req_GachaDisp_Result(this.Req_GachaDisp_Result), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_GachaDisp_Result));
		m_GachaDisp_Result = new GachaDispResult(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_GachaDisp_Result.InitStart();
		m_GachaDisp_Result_Flag = false;

		m_CallBack.SetCallBack_GachaDisp_Stamp(new ComDisp2DDefaultCallBack.CallBackType_Req_GachaDisp_Stamp(this.Req_GachaDisp_Stamp), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_GachaDisp_Stamp));
		// Unlike the other three parts, which use layer index 0, the stamp part uses layer index
		// 3.
		m_GachaDisp_Stamp = new GachaDispStamp(a_workdata, m_CallBack, LayoutDataTool.GetLayer(3, Render2DManager.eLayer.BOTTOM));
		m_GachaDisp_Stamp.InitStart();
		m_GachaDisp_Stamp_Flag = false;
	}

	public void Release()
	{
		// Delegates are unhooked from the hub before the parts are finished, and each part follows
		// the same order as in Init.
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();

		m_CallBack.UnSetCallBack_GachaDisp_View();
		m_GachaDisp_View.SetFinish();
		// With the field null, the Req_, IsBusy_ and MustDisableEvent_ methods for this part
		// become no-ops that return false.
		m_GachaDisp_View = null;
		m_GachaDisp_View_Flag = false;

		m_CallBack.UnSetCallBack_GachaDisp_Anime();
		m_GachaDisp_Anime.SetFinish();
		m_GachaDisp_Anime = null;
		m_GachaDisp_Anime_Flag = false;

		m_CallBack.UnSetCallBack_GachaDisp_Result();
		m_GachaDisp_Result.SetFinish();
		m_GachaDisp_Result = null;
		m_GachaDisp_Result_Flag = false;

		m_CallBack.UnSetCallBack_GachaDisp_Stamp();
		m_GachaDisp_Stamp.SetFinish();
		m_GachaDisp_Stamp = null;
		m_GachaDisp_Stamp_Flag = false;


		m_CallBack				= null;
		m_VillageSoundMain		= null;
		m_TouchManager			= null;
	}

	public void ContGuiMain()
	{
		if(m_GachaDisp_View_Flag == true)
		{
			if(m_GachaDisp_View != null)
			{
				m_GachaDisp_View.ContGuiMain();
			}
		}

		if(m_GachaDisp_Anime_Flag == true)
		{
			if(m_GachaDisp_Anime != null)
			{
				m_GachaDisp_Anime.ContGuiMain();
			}
		}

		if(m_GachaDisp_Result_Flag == true)
		{
			if(m_GachaDisp_Result != null)
			{
				m_GachaDisp_Result.ContGuiMain();
			}
		}

		if(m_GachaDisp_Stamp_Flag == true)
		{
			if(m_GachaDisp_Stamp != null)
			{
				m_GachaDisp_Stamp.ContGuiMain();
			}
		}
	}

	public void ContMain(bool a_uic_flag)
	{
		// The same flag value goes to every part's ContMain this frame.
		bool uic_flag = a_uic_flag;

		if(m_CallBack != null)
		{
			// Network processing on the hub runs before any part is ticked, so parts see this
			// frame's network state.
			m_CallBack.ContNetMain();
		}

		if(m_GachaDisp_View_Flag == true)
		{
			if(m_GachaDisp_View != null)
			{
				// The return value becomes the new flag. For example, if the view's ContMain
				// returns false this frame, the view is skipped from then on until
				// Req_GachaDisp_View succeeds again.
				m_GachaDisp_View_Flag = m_GachaDisp_View.ContMain(uic_flag);
			}
		}

		if(m_GachaDisp_Anime_Flag == true)
		{
			if(m_GachaDisp_Anime != null)
			{
				m_GachaDisp_Anime_Flag = m_GachaDisp_Anime.ContMain(uic_flag);
			}
		}

		if(m_GachaDisp_Result_Flag == true)
		{
			if(m_GachaDisp_Result != null)
			{
				m_GachaDisp_Result_Flag = m_GachaDisp_Result.ContMain(uic_flag);
			}
		}

		if(m_GachaDisp_Stamp_Flag == true)
		{
			if(m_GachaDisp_Stamp != null)
			{
				m_GachaDisp_Stamp_Flag = m_GachaDisp_Stamp.ContMain(uic_flag);
			}
		}

		// Touch input is updated after all parts have run, and the check list is cleared right
		// after the update, but only when Init was given the update flag.
		if(m_TouchManager != null)
		{
			if(m_TouchManager_UpdateFlag == true)
			{
				m_TouchManager.Update();
				m_TouchManager.TouchCheckListClear();
			}
		}
	}

	/// <summary>
	/// This only ever sets a_out_result to true, so the caller's initial value stands whenever no
	/// case matches. On a fade-in with an error page request pending, it returns before checking
	/// keys. In Scene mode, "FADEKEY_VIEW" matches on fade-in and "FADEKEY_FADEOUT" matches on
	/// fade-out.
	/// </summary>
	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		if(a_in == true)
		{
			if(ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				return;
			}
		}

		if(m_Mode == eMode.Scene)
		{
			if(a_in == true)
			{
				switch(a_fade_key)
				{
					case "FADEKEY_VIEW":	a_out_result = true;	break;
				}
			}
			else
			{
				switch(a_fade_key)
				{
					case "FADEKEY_FADEOUT":	a_out_result = true;	break;
				}
			}
		}
	}

	public void PlaySound(CallBackSoundData a_sounddata)
	{
		// Null sound data is ignored. Playback goes through the sound object stored by Init, which
		// Release sets back to null.
		if(a_sounddata != null)
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}
}
