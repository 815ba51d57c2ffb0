/// <summary>
/// Connects a WeaponMaxDispView to a ComDisp2DDefaultCallBack for a host running in Scene or Window
/// mode. Init must run before anything that touches the callback: it stores the sound and touch
/// manager, creates the callback, and registers this object's FadeCheck, PlaySound and TouchManager
/// methods with it. It also registers the view request and busy methods, then builds the view. Each
/// frame the host calls ContGuiMain and ContMain, which pump the network, drive the view only while
/// a request it accepted is active, and update the touch manager when asked to. Release unregisters
/// everything and drops the references.
/// </summary>
public class WeaponMaxCallBack
{
	public enum eMode
	{
		Scene = 0,
		Window,
	}

	/// <summary>
	/// Set by the constructor. Only Scene mode answers fade checks in FadeCheck; Window mode leaves
	/// the caller's result untouched.
	/// </summary>
	private eMode m_Mode = eMode.Scene;
	private ComDisp2DDefaultCallBack m_CallBack = null;
	private VillageSoundMain m_VillageSoundMain = null;
	private Layout2TouchManager m_TouchManager = null;
	/// <summary>
	/// When true, this object enables the touch manager in Init and runs its Update and clear every
	/// ContMain.
	/// </summary>
	private bool m_TouchManager_UpdateFlag = false;

	private WeaponMaxDispView m_WeaponMaxDisp_View = null;
	/// <summary>
	/// Set when the view accepts a request. Replaced each frame by the view's ContMain result, so
	/// it drops to false once the view is back to idle.
	/// </summary>
	private bool m_WeaponMaxDisp_View_Flag = false;

	//================================================================
	//================================================================
	public WeaponMaxCallBack(eMode a_mode)
	{
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
		m_WeaponMaxDisp_View = null;
		m_WeaponMaxDisp_View_Flag = false;
	}

	/// <summary>
	/// Delegate target for the callback. It writes the stored touch manager into the caller's
	/// reference, which is null before Init and after Release.
	/// </summary>
	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		a_touchmanager = m_TouchManager;
	}

	/// <summary>
	/// Reads m_CallBack, so it needs Init to have run.
	/// </summary>
	public bool IsBusy_Net()
	{
		return m_CallBack.IsBusy_Net();
	}
	
	//================================================================
	//================================================================
	public bool Req_WeaponMaxDisp_View(CallBackResultData a_resultdata)
	{
		// Returns true only if the view exists and DispStart accepts the request, which it does
		// only while idle. The flag then lets ContMain and ContGuiMain drive the view.
		if (m_WeaponMaxDisp_View != null)
		{
			if (m_WeaponMaxDisp_View.DispStart(a_resultdata))
			{
				m_WeaponMaxDisp_View_Flag = true;
				return true;
			}
		}
		else
		{
			
		}
		
		return false;
	}
	
	/// <summary>
	/// With a_complete_stop false, the view also reports not busy during its final exit-wait step.
	/// </summary>
	public bool IsBusy_WeaponMaxDisp_View(bool a_complete_stop)
	{
		if (m_WeaponMaxDisp_View != null)
		{
			if (m_WeaponMaxDisp_View.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		else
		{
			
		}
		
		return false;
	}
	
	public void MustDisableEvent_WeaponMaxDisp_View(bool a_flag)
	{
		if (m_WeaponMaxDisp_View != null)
		{
			m_WeaponMaxDisp_View.SetMustDisableEvent(a_flag);
		}
		else
		{
			
		}
	}
	
	public void SetLayer_WeaponMaxDisp_View(Render2DManager.eLayer a_layer)
	{
		if (m_WeaponMaxDisp_View != null)
		{
			m_WeaponMaxDisp_View.SetLayer(a_layer);
		}
		else
		{
			
		}
	}

	/// <summary>
	/// The callback is created and all delegates are registered before the view is constructed,
	/// because the view is given m_CallBack and calls back through it.
	/// </summary>
	public void Init(WeaponMaxTool.WeaponMaxWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		m_VillageSoundMain = a_villagesoundmain;
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if (a_touchmanager_updateflag)
		{
			m_TouchManager.Enable = true;
		}

		m_CallBack = new ComDisp2DDefaultCallBack();

		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
		m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
		m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));

		m_CallBack.SetCallBack_WeaponMaxDisp_View(new ComDisp2DDefaultCallBack.CallBackType_Req_WeaponMaxDisp_View(this.Req_WeaponMaxDisp_View), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_WeaponMaxDisp_View));

		// The view starts on the layer LayoutDataTool gives for 0 and BOTTOM.
		// SetLayer_WeaponMaxDisp_View can change it later.
		m_WeaponMaxDisp_View = new WeaponMaxDispView(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_WeaponMaxDisp_View.InitStart();
		m_WeaponMaxDisp_View_Flag = false;

	}
	/// <summary>
	/// Needs a prior Init, since it calls into m_CallBack and m_WeaponMaxDisp_View. The callbacks
	/// are unregistered before the view is finished.
	/// </summary>
	public void Release()
	{
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		m_CallBack.UnSetCallBack_WeaponMaxDisp_View();
		
		m_WeaponMaxDisp_View.SetFinish();
		m_WeaponMaxDisp_View = null;
		m_WeaponMaxDisp_View_Flag = false;

		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}

	public void ContGuiMain()
	{
		if (m_WeaponMaxDisp_View_Flag && m_WeaponMaxDisp_View != null)
		{
			m_WeaponMaxDisp_View.ContGuiMain();
		}
	}

	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;

		// The network is pumped here before the view's step runs. The view pumps it again at the
		// end of its own step.
		if (m_CallBack != null)
		{
			m_CallBack.ContNetMain();
		}

		if (m_WeaponMaxDisp_View_Flag && m_WeaponMaxDisp_View != null)
		{
			// The view's ContMain returns false once its step is NONE, so later frames skip it
			// until the next accepted request.
			m_WeaponMaxDisp_View_Flag = m_WeaponMaxDisp_View.ContMain(uic_flag);
		}
		
		if (m_TouchManager != null)
		{
			{
				// The update and check-list clear run only when Init was told this object owns
				// them.
				if (m_TouchManager_UpdateFlag)
				{
					m_TouchManager.Update();
					m_TouchManager.TouchCheckListClear();
				}
			}
		}
	}

	/// <summary>
	/// Only ever sets a_out_result to true, so the caller must preset it to false. Fade-in checks
	/// are ignored while an error page is requested. Traced in Scene mode: (true, "FADEKEY_VIEW")
	/// gives true, and (false, "FADEKEY_FADEOUT") gives true. Any other key, and Window mode, leave
	/// the result unchanged.
	/// </summary>
	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		if (a_in == true)
		{
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
			{
				return;
			}
		}

		if (m_Mode == eMode.Scene)
		{
			if (a_in == true)
			{
				switch (a_fade_key)
				{
					case "FADEKEY_VIEW":
						{
							a_out_result = true;
							break;
						}
				}
			}
			else
			{
				switch (a_fade_key)
				{
					case "FADEKEY_FADEOUT":
						{
							a_out_result = true;
							break;
						}
				}
			}
		}
		else
		if (m_Mode == eMode.Window)
		{
		}
	}

	public void PlaySound(CallBackSoundData a_sounddata)
	{
		// A null sound is ignored. Sounds play through the stored village sound, which is null
		// before Init.
		if (a_sounddata != null)
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}
}
