/*
 * Wires a friend search display view into a ComDisp2DDefaultCallBack and drives it from the host's
 * frame loop. Init creates the callback and registers this object's fade, sound, touch-manager and
 * view-control methods on it. It then constructs the view around that callback, and Release
 * removes those registrations and finishes the view. Init must run before ContMain or ContGuiMain
 * do any view work. Once Req_FriendSearchDisp_View is accepted, ContMain keeps updating the view
 * until the view's ContMain reports false. The mode given to the constructor decides which fade
 * keys FadeCheck accepts.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using LanbeTix;
using UnityEngine;

public class FriendSearchCallBack
{
	/// <summary>
	/// Selects fade behavior in FadeCheck: Scene and FadeWindow accept the view and fade-out keys,
	/// while Window accepts none, so a Window-mode view opens and closes without fades.
	/// </summary>
	public enum eMode
	{
		Scene,
		Window,
		FadeWindow
	}

	private FriendSearchCallBack.eMode m_Mode;

	private ComDisp2DDefaultCallBack m_CallBack;

	private VillageSoundMain m_VillageSoundMain;
	private Layout2TouchManager m_TouchManager;
	/// <summary>
	/// When true, this object drives the touch manager: Init enables it, and ContMain updates it
	/// and clears its touch checks every frame.
	/// </summary>
	private bool m_TouchManager_UpdateFlag;

	private FriendSearchDispView m_FriendSearchDisp_View;
	/// <summary>
	/// Set when DispStart accepts a request. ContMain then replaces it with the view's ContMain
	/// result, so it drops once the view has returned to its idle step.
	/// </summary>
	private bool m_FriendSearchDisp_View_Flag;

	public FriendSearchCallBack(FriendSearchCallBack.eMode a_mode)
	{
		this.m_Mode = a_mode;
		this.m_CallBack = null;
		this.m_VillageSoundMain = null;
		this.m_TouchManager = null;
		this.m_FriendSearchDisp_View = null;
		this.m_FriendSearchDisp_View_Flag = false;
	}

	/// <summary>
	/// Registered in Init as the Call_TouchManager callback. Hands back the touch manager stored by
	/// Init, which is null before Init and after Release.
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
	/// Returns false and leaves the update flag unchanged when there is no view or the view refuses
	/// because it is already active.
	/// </summary>
	public bool Req_FriendSearchDisp_View(CallBackResultData a_resultdata)
	{
		if (this.m_FriendSearchDisp_View != null && this.m_FriendSearchDisp_View.DispStart(a_resultdata))
		{
			this.m_FriendSearchDisp_View_Flag = true;
			return true;
		}
		return false;
	}

	public bool IsBusy_FriendSearchDisp_View(bool a_complete_stop)
	{
		return this.m_FriendSearchDisp_View != null && this.m_FriendSearchDisp_View.IsBusy(a_complete_stop);
	}

	public void MustDisableEvent_FriendSearchDisp_View(bool a_flag)
	{
		if (this.m_FriendSearchDisp_View != null)
		{
			this.m_FriendSearchDisp_View.SetMustDisableEvent(a_flag);
		}
	}

	public void SetLayer_FriendSearchDisp_View(Render2DManager.eLayer a_layer)
	{
		if (this.m_FriendSearchDisp_View != null)
		{
			this.m_FriendSearchDisp_View.SetLayer(a_layer);
		}
	}

	public void Init(FriendSearchTool.FriendSearchWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		this.m_VillageSoundMain = a_villagesoundmain;
		this.m_TouchManager = a_touchmanager;
		this.m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if (a_touchmanager_updateflag)
		{
			this.m_TouchManager.Enable = true;
		}
		// The callbacks are registered before the view is constructed, because the view keeps this
		// callback and builds its dialog manager from it.
		this.m_CallBack = new ComDisp2DDefaultCallBack();
		this.m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		this.m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
		this.m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
		this.m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));
		this.m_CallBack.SetCallBack_FriendSearchDisp_View(new ComDisp2DDefaultCallBack.CallBackType_Req_FriendSearchDisp_View(this.Req_FriendSearchDisp_View), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_FriendSearchDisp_View));
		this.m_FriendSearchDisp_View = new FriendSearchDispView(a_workdata, this.m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		this.m_FriendSearchDisp_View.InitStart();
		this.m_FriendSearchDisp_View_Flag = false;
	}

	public void Release()
	{
		// Callbacks are removed before the view is finished and the references dropped; Init has
		// to run again before this object can drive a view.
		this.m_CallBack.UnSetLayoutItemCollector();
		this.m_CallBack.UnSetCallBack_FadeCheck();
		this.m_CallBack.UnSetCallBack_PlaySound();
		this.m_CallBack.UnSetCallBack_TouchManager();
		this.m_CallBack.UnSetCallBack_FriendSearchDisp_View();
		this.m_FriendSearchDisp_View.SetFinish();
		this.m_FriendSearchDisp_View = null;
		this.m_FriendSearchDisp_View_Flag = false;
		this.m_CallBack = null;
		this.m_VillageSoundMain = null;
		this.m_TouchManager = null;
	}

	public void ContGuiMain()
	{
		if (this.m_FriendSearchDisp_View_Flag && this.m_FriendSearchDisp_View != null)
		{
			this.m_FriendSearchDisp_View.ContGuiMain();
		}
	}

	public void ContMain(bool a_uic_flag)
	{
		bool flag = a_uic_flag;
		if (this.m_CallBack != null)
		{
			// Network processing runs every frame, even while the view is idle. The view's own
			// ContMain also calls ContNetMain, so while the view is active it runs both before and
			// after the view update.
			this.m_CallBack.ContNetMain();
		}
		if (this.m_FriendSearchDisp_View_Flag && this.m_FriendSearchDisp_View != null)
		{
			this.m_FriendSearchDisp_View_Flag = this.m_FriendSearchDisp_View.ContMain(flag);
		}
		if (this.m_TouchManager != null && this.m_TouchManager_UpdateFlag)
		{
			this.m_TouchManager.Update();
			this.m_TouchManager.TouchCheckListClear();
		}
	}

	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		// A fade-in check while an error page jump is pending returns early and leaves
		// a_out_result as the caller set it.
		if (a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			return;
		}
		// Only Scene and FadeWindow modes ever set the result. For example, FadeCheck(false,
		// "FADEKEY_FADEOUT") sets true in Scene mode but leaves false in Window mode, and any
		// other key leaves the value untouched.
		if (this.m_Mode == FriendSearchCallBack.eMode.Scene || this.m_Mode == FriendSearchCallBack.eMode.FadeWindow)
		{
			if (a_in)
			{
				string text = a_fade_key;
				if (text != null)
				{
					if (text == "FADEKEY_VIEW")
					{
						a_out_result = (true);
						return;
					}
				}
			}
			else
			{
				string text2 = a_fade_key;
				if (text2 != null)
				{
					if (text2 == "FADEKEY_FADEOUT")
					{
						a_out_result = (true);
						return;
					}
				}
			}
		}
	}

	public void PlaySound(CallBackSoundData a_sounddata)
	{
		// A null sound request is ignored.
		if (a_sounddata != null)
		{
			a_sounddata.Play(this.m_VillageSoundMain);
		}
	}
}
