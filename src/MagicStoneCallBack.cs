
/// <summary>
/// Connects a magic-stone display view to a shared 2D callback object. Init creates a
/// ComDisp2DDefaultCallBack and registers this object's fade, sound, touch-manager and view
/// request/busy methods on it. It then passes that callback object to a new MagicStoneDispView, so
/// the view calls back into this class. Each frame, ContMain drives network work, then the active
/// view, then the touch manager, while ContGuiMain drives the view's GUI pass. Release unregisters
/// the five callbacks that Init set and finishes the view, and it expects Init to have run first.
/// </summary>
public class MagicStoneCallBack
{
	public enum eMode
	{
		Scene = 0,
		Window = 1
	}

	private MagicStoneCallBack.eMode m_Mode;

	private ComDisp2DDefaultCallBack m_CallBack;

	private VillageSoundMain m_VillageSoundMain;

	private Layout2TouchManager m_TouchManager;

	/// <summary>
	/// Set in Init. When true, Init enables the touch manager and ContMain updates it every frame.
	/// </summary>
	private bool m_TouchManager_UpdateFlag;


	private MagicStoneDispView m_MagicStoneDisp_View;

	/// <summary>
	/// True from a successful Req_MagicStoneDisp_View until the frame the view's ContMain returns
	/// false. It gates both per-frame view calls.
	/// </summary>
	private bool m_MagicStoneDisp_View_Flag;

	public MagicStoneCallBack(MagicStoneCallBack.eMode a_mode)
	{
		this.m_Mode = a_mode;
		this.m_CallBack = null;
		this.m_VillageSoundMain = null;
		this.m_TouchManager = null;
		this.m_MagicStoneDisp_View = null;
		this.m_MagicStoneDisp_View_Flag = false;
	}

	/// <summary>
	/// Callback for the view that returns the manager passed to Init through the ref parameter, or
	/// null before Init or after Release.
	/// </summary>
	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		a_touchmanager = this.m_TouchManager;
	}

	public bool IsBusy_Net()
	{
		return this.m_CallBack.IsBusy_Net();
	}

	/// <summary>
	/// The per-frame flag is raised only when DispStart reports true, so a refused start leaves the
	/// view idle and this returns false.
	/// </summary>
	public bool Req_MagicStoneDisp_View(CallBackResultData a_resultdata)
	{
		if (this.m_MagicStoneDisp_View != null && this.m_MagicStoneDisp_View.DispStart(a_resultdata))
		{
			this.m_MagicStoneDisp_View_Flag = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reports false when no view exists, for example after Release.
	/// </summary>
	public bool IsBusy_MagicStoneDisp_View(bool a_complete_stop)
	{
		return this.m_MagicStoneDisp_View != null && this.m_MagicStoneDisp_View.IsBusy(a_complete_stop);
	}

	public void MustDisableEvent_MagicStoneDisp_View(bool a_flag)
	{
		if (this.m_MagicStoneDisp_View != null)
		{
			this.m_MagicStoneDisp_View.SetMustDisableEvent(a_flag);
		}
	}

	public void SetLayer_MagicStoneDisp_View(Render2DManager.eLayer a_layer)
	{
		if (this.m_MagicStoneDisp_View != null)
		{
			this.m_MagicStoneDisp_View.SetLayer(a_layer);
		}
	}

	public void Init(MagicStoneTool.MagicStoneWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		this.m_VillageSoundMain = a_villagesoundmain;
		this.m_TouchManager = a_touchmanager;
		this.m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		// The manager is enabled only when this object will also update it in ContMain.
		if (a_touchmanager_updateflag)
		{
			this.m_TouchManager.Enable = true;
		}
		this.m_CallBack = new ComDisp2DDefaultCallBack();
		this.m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		this.m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
		this.m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
		this.m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));
		this.m_CallBack.SetCallBack_MagicStoneDisp_View(new ComDisp2DDefaultCallBack.CallBackType_Req_MagicStoneDisp_View(this.Req_MagicStoneDisp_View), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_MagicStoneDisp_View));
		// The callbacks are registered before the view is built and InitStart runs, so they are
		// already in place for any call the view makes during setup.
		this.m_MagicStoneDisp_View = new MagicStoneDispView(a_workdata, this.m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		this.m_MagicStoneDisp_View.InitStart();
		this.m_MagicStoneDisp_View_Flag = false;
	}

	public void Release()
	{
		this.m_CallBack.UnSetLayoutItemCollector();
		this.m_CallBack.UnSetCallBack_FadeCheck();
		this.m_CallBack.UnSetCallBack_PlaySound();
		this.m_CallBack.UnSetCallBack_TouchManager();
		this.m_CallBack.UnSetCallBack_MagicStoneDisp_View();
		// SetFinish runs after the callbacks are unset. The references are then dropped, so later
		// ContMain and ContGuiMain calls find nulls and skip their work.
		this.m_MagicStoneDisp_View.SetFinish();
		this.m_MagicStoneDisp_View = null;
		this.m_MagicStoneDisp_View_Flag = false;
		this.m_CallBack = null;
		this.m_VillageSoundMain = null;
		this.m_TouchManager = null;
	}

	public void ContGuiMain()
	{
		if (this.m_MagicStoneDisp_View_Flag && this.m_MagicStoneDisp_View != null)
		{
			this.m_MagicStoneDisp_View.ContGuiMain();
		}
	}

	/// <summary>
	/// Per frame, network work runs first, then the view, whose false return ends its display, then
	/// the touch manager update and the clearing of its check list. a_uic_flag is passed to the
	/// view as its disable-event flag.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool a_disableevent = a_uic_flag;
		if (this.m_CallBack != null)
		{
			this.m_CallBack.ContNetMain();
		}
		if (this.m_MagicStoneDisp_View_Flag && this.m_MagicStoneDisp_View != null)
		{
			this.m_MagicStoneDisp_View_Flag = this.m_MagicStoneDisp_View.ContMain(a_disableevent);
		}
		if (this.m_TouchManager != null && this.m_TouchManager_UpdateFlag)
		{
			this.m_TouchManager.Update();
			this.m_TouchManager.TouchCheckListClear();
		}
	}

	/// <summary>
	/// Sets a_out_result to true only in Scene mode, for "FADEKEY_VIEW" on fade-in and
	/// "FADEKEY_FADEOUT" on fade-out. Any other key, Window mode, or a fade-in while an error page
	/// is requested leaves the caller's value as it was.
	/// </summary>
	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		if (a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			return;
		}
		if (this.m_Mode == MagicStoneCallBack.eMode.Scene)
		{
			if (a_in)
			{
				switch (a_fade_key)
				{
				case "FADEKEY_VIEW":
					a_out_result = true;
					break;
				}
			}
			else
			{
				switch (a_fade_key)
				{
				case "FADEKEY_FADEOUT":
					a_out_result = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Null sound data is ignored; otherwise the sound plays through the village sound object given
	/// to Init.
	/// </summary>
	public void PlaySound(CallBackSoundData a_sounddata)
	{
		if (a_sounddata != null)
		{
			a_sounddata.Play(this.m_VillageSoundMain);
		}
	}
}
