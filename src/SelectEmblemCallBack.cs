/*
 * Connects a select-emblem view to a ComDisp2DDefaultCallBack. Init creates the callback,
 * registers this object's fade, sound, touch-manager and view-request handlers on it, and then
 * creates and starts a SelectEmblemDispView that uses it. Each frame, ContMain runs the callback's
 * network step. It advances the view only while a request accepted by Req_SelectEmblemDisp_View is
 * active, and then updates the touch manager if Init asked for that. Release unregisters the
 * handlers and finishes the view. Init must run before IsBusy_Net and Release, because both
 * dereference m_CallBack.
 */
using UnityEngine;

public class SelectEmblemCallBack
{
	public enum eMode
	{
		Scene,
		Window
	}

	private eMode m_Mode;

	private ComDisp2DDefaultCallBack m_CallBack;

	private VillageSoundMain m_VillageSoundMain;

	private Layout2TouchManager m_TouchManager;

	private bool m_TouchManager_UpdateFlag;

	private SelectEmblemDispView m_SelectEmblemDisp_View;

	/// <summary>
	/// Set true when DispStart accepts a request and replaced by the view's ContMain result, so it
	/// gates both ContMain and ContGuiMain.
	/// </summary>
	private bool m_SelectEmblemDisp_View_Flag;

	public SelectEmblemCallBack(eMode a_mode)
	{
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
		m_SelectEmblemDisp_View = null;
		m_SelectEmblemDisp_View_Flag = false;
	}

	/// <summary>
	/// Given to the callback as an accessor; writes the stored touch manager into the caller's
	/// variable, which is null before Init and after Release.
	/// </summary>
	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		a_touchmanager = m_TouchManager;
	}

	public bool IsBusy_Net()
	{
		return m_CallBack.IsBusy_Net();
	}

	public bool Req_SelectEmblemDisp_View(CallBackResultData a_resultdata)
	{
		// Returns false and leaves the flag unchanged when there is no view or DispStart refuses
		// the request.
		if (m_SelectEmblemDisp_View != null)
		{
			if (m_SelectEmblemDisp_View.DispStart(a_resultdata))
			{
				m_SelectEmblemDisp_View_Flag = true;
				return true;
			}
		}
		return false;
	}

	public bool IsBusy_SelectEmblemDisp_View(bool a_complete_stop)
	{
		if (m_SelectEmblemDisp_View != null)
		{
			if (m_SelectEmblemDisp_View.IsBusy(a_complete_stop))
			{
				return true;
			}
		}
		return false;
	}

	public void MustDisableEvent_SelectEmblemDisp_View(bool a_flag)
	{
		if (m_SelectEmblemDisp_View != null)
		{
			m_SelectEmblemDisp_View.SetMustDisableEvent(a_flag);
		}
	}

	public void SetLayer_SelectEmblemDisp_View(Render2DManager.eLayer a_layer)
	{
		if (m_SelectEmblemDisp_View != null)
		{
			m_SelectEmblemDisp_View.SetLayer(a_layer);
		}
	}

	public void Init(SelectEmblemTool.SelectEmblemWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		m_VillageSoundMain = a_villagesoundmain;
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		// The manager is enabled only when this object also owns its per-frame Update in ContMain.
		if (a_touchmanager_updateflag)
		{
			m_TouchManager.Enable = true;
		}
		m_CallBack = new ComDisp2DDefaultCallBack();
		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		m_CallBack.SetCallBack_FadeCheck(FadeCheck);
		m_CallBack.SetCallBack_PlaySound(PlaySound);
		m_CallBack.SetCallBack_TouchManager(TouchManager);
		m_CallBack.SetCallBack_SelectEmblemDisp_View(Req_SelectEmblemDisp_View, IsBusy_SelectEmblemDisp_View);
		m_SelectEmblemDisp_View = new SelectEmblemDispView(a_workdata, m_CallBack, LayoutDataTool.GetLayer(3, Render2DManager.eLayer.BOTTOM));
		m_SelectEmblemDisp_View.InitStart();
		m_SelectEmblemDisp_View_Flag = false;
	}

	public void Release()
	{
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		m_CallBack.UnSetCallBack_SelectEmblemDisp_View();
		m_SelectEmblemDisp_View.SetFinish();
		m_SelectEmblemDisp_View = null;
		m_SelectEmblemDisp_View_Flag = false;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}

	public void ContGuiMain()
	{
		if (m_SelectEmblemDisp_View_Flag && m_SelectEmblemDisp_View != null)
		{
			m_SelectEmblemDisp_View.ContGuiMain();
		}
	}

	public void ContMain(bool a_uic_flag)
	{
		bool a_uic_flag2 = a_uic_flag;
		if (m_CallBack != null)
		{
			m_CallBack.ContNetMain();
		}
		if (m_SelectEmblemDisp_View_Flag && m_SelectEmblemDisp_View != null)
		{
			// A false return stops ContMain and ContGuiMain from driving the view until another
			// request is accepted.
			m_SelectEmblemDisp_View_Flag = m_SelectEmblemDisp_View.ContMain(a_uic_flag2);
		}
		if (m_TouchManager != null && m_TouchManager_UpdateFlag)
		{
			m_TouchManager.Update();
			// The check list is cleared right after Update, so each frame starts with an empty
			// list.
			m_TouchManager.TouchCheckListClear();
		}
	}

	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		// Fade-ins are ignored while an error page is requested. In Scene mode the result becomes
		// true for "FADEKEY_VIEW" on fade-in and "FADEKEY_FADEOUT" on fade-out. Window mode and
		// other keys leave the caller's value as it was.
		if (!a_in || !ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			if (m_Mode == eMode.Scene)
			{
				if (a_in)
				{
					if (a_fade_key == "FADEKEY_VIEW")
					{
						a_out_result = true;
					}
				}
				else if (a_fade_key == "FADEKEY_FADEOUT")
				{
					a_out_result = true;
				}
			}
		}
	}

	public void PlaySound(CallBackSoundData a_sounddata)
	{
		// Null sound data is skipped and plays nothing.
		if (a_sounddata != null)
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}
}
