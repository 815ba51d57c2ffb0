/*
 * Hosts the five union screen displays (info, join-applicant list, popup, options, union search)
 * and the shared ComDisp2DDefaultCallBack hub through which they reach each other, the network,
 * fades, sounds and touch input. Init must run first: it wires this object's methods into the hub
 * as delegates, builds each display with that hub and calls InitStart on it. A display becomes
 * active when its Req_ method succeeds. ContMain then drives the hub's network work, every active
 * display and the touch manager once per frame, and ContGuiMain does the drawing pass. Release
 * unwires the hub and finishes every display.
 */
using UnityEngine;


//****************************************************************
// UnionCallBack用のComDisp2DDefaultCallBackを実装.
//****************************************************************
public class UnionCallBack
{
	//========================================================
	// 実行モード.
	//========================================================
	public enum eMode
	{
		Scene,		// シーン.
		Window,		// ウィンドウ.
	}

/// <summary>
/// Selects FadeCheck's behaviour: Scene answers two fade keys, Window answers none.
/// </summary>
private eMode m_Mode = eMode.Scene;

/// <summary>
/// The hub given to every display. It is created in Init and nulled in Release, and most methods
/// here dereference it, so they need Init to have run.
/// </summary>
private ComDisp2DDefaultCallBack m_CallBack = null;

private VillageSoundMain m_VillageSoundMain = null;

private Layout2TouchManager m_TouchManager = null;
/// <summary>
/// Set once in Init. When true, Init enables the touch manager and ContMain updates it and clears
/// its touch list each frame.
/// </summary>
private bool m_TouchManager_UpdateFlag = false;

private UnionDispInfo m_UnionDisp_Info = null;
/// <summary>
/// Each display's _Flag marks it active. Its Req_ method sets the flag on a successful DispStart,
/// and the display's ContMain result then overwrites it every frame, so a false return stops its
/// ContMain and ContGuiMain calls until the next request.
/// </summary>
private bool m_UnionDisp_Info_Flag = false;

private UnionDispApplyWaitListMenu m_UnionDisp_ApplyWaitListMenu = null;
private bool m_UnionDisp_ApplyWaitListMenu_Flag = false;

private UnionDispPop m_UnionDisp_Pop = null;
private bool m_UnionDisp_Pop_Flag = false;

private UnionDispOption m_UnionDisp_Option = null;
private bool m_UnionDisp_Option_Flag = false;

private UnionDispSearchUnion m_UnionDisp_SearchUnion = null;
private bool m_UnionDisp_SearchUnion_Flag = false;

	//========================================================
	//========================================================
public UnionCallBack
(
	eMode a_mode
)
{
	m_Mode = a_mode;
	
	m_CallBack = null;
	
	m_VillageSoundMain = null;
	
	m_TouchManager = null;

	m_UnionDisp_Info = null;
	m_UnionDisp_Info_Flag = false;

	m_UnionDisp_ApplyWaitListMenu = null;
	m_UnionDisp_ApplyWaitListMenu_Flag = false;

	m_UnionDisp_Pop = null;
	m_UnionDisp_Pop_Flag = false;

	m_UnionDisp_Option = null;
	m_UnionDisp_Option_Flag = false;

	m_UnionDisp_SearchUnion = null;
	m_UnionDisp_SearchUnion_Flag = false;
}
	//========================================================
	//========================================================
public void TouchManager(ref Layout2TouchManager a_touchmanager)
{
	// Registered as the hub's touch-manager delegate. It hands out whatever Init stored, which is
	// null before Init or after Release.
	a_touchmanager = m_TouchManager;
}

public bool IsBusy_Net()
{
	// Dereferences m_CallBack without a null check, so Init must have run.
	return m_CallBack.IsBusy_Net();
}

public void Req_UnionNet_GetMyUnionId(CallBackResultData a_resultdata)
{
	m_CallBack.Req_UnionNet_GetMyUnionId(a_resultdata);
}



/// <summary>
/// Registered in Init as the hub's Info request delegate. It returns true only when the display
/// exists and DispStart accepts the data; a false result leaves the active flag as it was.
/// </summary>
public bool Req_UnionDisp_Info(CallBackResultData a_resultdata)
{
	if( m_UnionDisp_Info != null )
	{
		if( m_UnionDisp_Info.DispStart(a_resultdata) == true )
		{
			m_UnionDisp_Info_Flag = true;
			return true;
		}
	}

	return false;
}

/// <summary>
/// Reports false when the display does not exist, so polling after Release sees it as idle.
/// </summary>
public bool IsBusy_UnionDisp_Info( bool a_complete_stop )
{
	if( m_UnionDisp_Info != null )
	{
		if( m_UnionDisp_Info.IsBusy(a_complete_stop) == true )
		{
			return true;
		}
	}

	return false;
}

/// <summary>
/// Forwards the flag to the display, and does nothing when the display does not exist.
/// </summary>
public void MustDisableEvent_UnionDisp_Info( bool a_flag )
{
	if( m_UnionDisp_Info != null )
	{
		m_UnionDisp_Info.SetMustDisableEvent(a_flag);
	}
}



public bool Req_UnionDisp_ApplyWaitListMenu(CallBackResultData a_resultdata)
{
	if( m_UnionDisp_ApplyWaitListMenu != null )
	{
		if( m_UnionDisp_ApplyWaitListMenu.DispStart(a_resultdata) == true )
		{
			m_UnionDisp_ApplyWaitListMenu_Flag = true;
			return true;
		}
	}

	return false;
}

/// <summary>
/// Unlike the other busy checks, this one defaults a_complete_stop to true.
/// </summary>
public bool IsBusy_UnionDisp_ApplyWaitListMenu( bool a_complete_stop = true )
{
	if( m_UnionDisp_ApplyWaitListMenu != null )
	{
		if( m_UnionDisp_ApplyWaitListMenu.IsBusy(a_complete_stop) == true )
		{
			return true;
		}
	}

	return false;
}

public void MustDisableEvent_UnionDisp_ApplyWaitListMenu( bool a_flag )
{
	if( m_UnionDisp_ApplyWaitListMenu != null )
	{
		m_UnionDisp_ApplyWaitListMenu.SetMustDisableEvent(a_flag);
	}
}



/// <summary>
/// a_data_listindex goes to DispStart unchanged; no range check is made here.
/// </summary>
public bool Req_UnionDisp_Pop(CallBackResultData a_resultdata, int a_data_listindex)
{
	if( m_UnionDisp_Pop != null )
	{
		if( m_UnionDisp_Pop.DispStart(a_resultdata,a_data_listindex) == true )
		{
			m_UnionDisp_Pop_Flag = true;
			return true;
		}
	}

	return false;
}

public bool IsBusy_UnionDisp_Pop( bool a_complete_stop )
{
	if( m_UnionDisp_Pop != null )
	{
		if( m_UnionDisp_Pop.IsBusy(a_complete_stop) == true )
		{
			return true;
		}
	}

	return false;
}

public void MustDisableEvent_UnionDisp_Pop( bool a_flag )
{
	if( m_UnionDisp_Pop != null )
	{
		m_UnionDisp_Pop.SetMustDisableEvent(a_flag);
	}
}



public bool Req_UnionDisp_Option(CallBackResultData a_resultdata)
{
	if( m_UnionDisp_Option != null )
	{
		if( m_UnionDisp_Option.DispStart(a_resultdata) == true )
		{
			m_UnionDisp_Option_Flag = true;
			return true;
		}
	}

	return false;
}

public bool IsBusy_UnionDisp_Option( bool a_complete_stop )
{
	if( m_UnionDisp_Option != null )
	{
		if( m_UnionDisp_Option.IsBusy(a_complete_stop) == true )
		{
			return true;
		}
	}

	return false;
}

public void MustDisableEvent_UnionDisp_Option( bool a_flag )
{
	if( m_UnionDisp_Option != null )
	{
		m_UnionDisp_Option.SetMustDisableEvent(a_flag);
	}
}



public bool Req_UnionDisp_SearchUnion(CallBackResultData a_resultdata)
{
	if( m_UnionDisp_SearchUnion != null )
	{
		if( m_UnionDisp_SearchUnion.DispStart(a_resultdata) == true )
		{
			m_UnionDisp_SearchUnion_Flag = true;
			return true;
		}
	}

	return false;
}

public bool IsBusy_UnionDisp_SearchUnion( bool a_complete_stop )
{
	if( m_UnionDisp_SearchUnion != null )
	{
		if( m_UnionDisp_SearchUnion.IsBusy(a_complete_stop) == true )
		{
			return true;
		}
	}

	return false;
}

public void MustDisableEvent_UnionDisp_SearchUnion( bool a_flag )
{
	if( m_UnionDisp_SearchUnion != null )
	{
		m_UnionDisp_SearchUnion.SetMustDisableEvent(a_flag);
	}
}



	//========================================================
	//========================================================
public void Init
(
	UnionTool.UnionWorkData a_workdata,
	LayoutItemCollector a_layoutitemcollector,
	Layout2TouchManager a_touchmanager,
	bool a_touchmanager_updateflag,
	VillageSoundMain a_villagesoundmain
)
{
	m_VillageSoundMain = a_villagesoundmain;

	m_TouchManager = a_touchmanager;
	m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
	if( a_touchmanager_updateflag == true )
	{
		m_TouchManager.Enable = true;
	}
	
	// The four common delegates are set first so the hub can query fades, sounds and the touch
	// manager through this object.
	m_CallBack = new ComDisp2DDefaultCallBack();
	m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
	m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
	m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
	m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));

	// For each display, the request and busy delegate pair is registered on the hub, the display
	// is built with that hub, InitStart runs, and its flag starts false, so it stays idle until
	// its Req_ method succeeds.
	m_CallBack.SetCallBack_UnionDisp_Info(new ComDisp2DDefaultCallBack.CallBackType_Req_UnionDisp_Info(this.Req_UnionDisp_Info), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_UnionDisp_Info));
	// Info and ApplyWaitListMenu use layer index 0, while Pop, Option and SearchUnion use index 2,
	// all with the BOTTOM setting.
	m_UnionDisp_Info = new UnionDispInfo( a_workdata, m_CallBack, LayoutDataTool.GetLayer(0,Render2DManager.eLayer.BOTTOM) );
	m_UnionDisp_Info.InitStart();
	m_UnionDisp_Info_Flag = false;

	m_CallBack.SetCallBack_UnionDisp_ApplyWaitListMenu(new ComDisp2DDefaultCallBack.CallBackType_Req_UnionDisp_ApplyWaitListMenu(this.Req_UnionDisp_ApplyWaitListMenu), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_UnionDisp_ApplyWaitListMenu));
	m_UnionDisp_ApplyWaitListMenu = new UnionDispApplyWaitListMenu( a_workdata, m_CallBack, LayoutDataTool.GetLayer(0,Render2DManager.eLayer.BOTTOM) );
	m_UnionDisp_ApplyWaitListMenu.InitStart();
	m_UnionDisp_ApplyWaitListMenu_Flag = false;

	m_CallBack.SetCallBack_UnionDisp_Pop(new ComDisp2DDefaultCallBack.CallBackType_Req_UnionDisp_Pop(this.Req_UnionDisp_Pop), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_UnionDisp_Pop));
	m_UnionDisp_Pop = new UnionDispPop( a_workdata, m_CallBack, LayoutDataTool.GetLayer(2,Render2DManager.eLayer.BOTTOM) );
	m_UnionDisp_Pop.InitStart();
	m_UnionDisp_Pop_Flag = false;

	m_CallBack.SetCallBack_UnionDisp_Option(new ComDisp2DDefaultCallBack.CallBackType_Req_UnionDisp_Option(this.Req_UnionDisp_Option), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_UnionDisp_Option));
	m_UnionDisp_Option = new UnionDispOption( a_workdata, m_CallBack, LayoutDataTool.GetLayer(2,Render2DManager.eLayer.BOTTOM) );
	m_UnionDisp_Option.InitStart();
	m_UnionDisp_Option_Flag = false;

	m_CallBack.SetCallBack_UnionDisp_SearchUnion(new ComDisp2DDefaultCallBack.CallBackType_Req_UnionDisp_SearchUnion(this.Req_UnionDisp_SearchUnion), new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp(this.IsBusy_UnionDisp_SearchUnion));
	m_UnionDisp_SearchUnion = new UnionDispSearchUnion( a_workdata, m_CallBack, LayoutDataTool.GetLayer(2,Render2DManager.eLayer.BOTTOM) );
	m_UnionDisp_SearchUnion.InitStart();
	m_UnionDisp_SearchUnion_Flag = false;	
}

	//========================================================
	//========================================================
public void Release()
{
	// Every field is dereferenced without a check, so Init must have run. Each display's hub
	// delegates are removed before SetFinish, then the field is nulled so later Req_, IsBusy_ and
	// per-frame calls skip it.
	m_CallBack.UnSetLayoutItemCollector();
	m_CallBack.UnSetCallBack_FadeCheck();
	m_CallBack.UnSetCallBack_PlaySound();
	m_CallBack.UnSetCallBack_TouchManager();

	m_CallBack.UnSetCallBack_UnionDisp_Info();
	m_UnionDisp_Info.SetFinish();
	m_UnionDisp_Info = null;
	m_UnionDisp_Info_Flag = false;

	m_CallBack.UnSetCallBack_UnionDisp_ApplyWaitListMenu();
	m_UnionDisp_ApplyWaitListMenu.SetFinish();
	m_UnionDisp_ApplyWaitListMenu = null;
	m_UnionDisp_ApplyWaitListMenu_Flag = false;

	m_CallBack.UnSetCallBack_UnionDisp_Pop();
	m_UnionDisp_Pop.SetFinish();
	m_UnionDisp_Pop = null;
	m_UnionDisp_Pop_Flag = false;

	m_CallBack.UnSetCallBack_UnionDisp_Option();
	m_UnionDisp_Option.SetFinish();
	m_UnionDisp_Option = null;
	m_UnionDisp_Option_Flag = false;

	m_CallBack.UnSetCallBack_UnionDisp_SearchUnion();
	m_UnionDisp_SearchUnion.SetFinish();
	m_UnionDisp_SearchUnion = null;
	m_UnionDisp_SearchUnion_Flag = false;

	m_CallBack = null;
	
	m_VillageSoundMain = null;

	m_TouchManager = null;
}

	//========================================================
	//========================================================
public void ContGuiMain()
{
	// Drawing pass: only displays whose flag is set get ContGuiMain, and this pass never changes
	// the flags.
	if( m_UnionDisp_Info_Flag == true )
	{
		if( m_UnionDisp_Info != null )
		{
			m_UnionDisp_Info.ContGuiMain();
		}
	}

	if( m_UnionDisp_ApplyWaitListMenu_Flag == true )
	{
		if( m_UnionDisp_ApplyWaitListMenu != null )
		{
			m_UnionDisp_ApplyWaitListMenu.ContGuiMain();
		}
	}

	if( m_UnionDisp_Pop_Flag == true )
	{
		if( m_UnionDisp_Pop != null )
		{
			m_UnionDisp_Pop.ContGuiMain();
		}
	}

	if( m_UnionDisp_Option_Flag == true )
	{
		if( m_UnionDisp_Option != null )
		{
			m_UnionDisp_Option.ContGuiMain();
		}
	}

	if( m_UnionDisp_SearchUnion_Flag == true )
	{
		if( m_UnionDisp_SearchUnion != null )
		{
			m_UnionDisp_SearchUnion.ContGuiMain();
		}
	}
}

	// 毎フレーム処理.
public void ContMain( bool a_uic_flag )
{
bool uic_flag = a_uic_flag;

	//========================================================
	// コマンド実行.
	if( m_CallBack != null )
	{
		// The hub's network step runs first each frame, before any display's ContMain. The null
		// guard makes it a no-op after Release.
		m_CallBack.ContNetMain();
	}

	if( m_UnionDisp_Info_Flag == true )
	{
		if( m_UnionDisp_Info != null )
		{
			// The display's return value decides whether it stays active next frame.
			m_UnionDisp_Info_Flag = m_UnionDisp_Info.ContMain(uic_flag);
		}
	}

	if( m_UnionDisp_ApplyWaitListMenu_Flag == true )
	{
		if( m_UnionDisp_ApplyWaitListMenu != null )
		{
			m_UnionDisp_ApplyWaitListMenu_Flag = m_UnionDisp_ApplyWaitListMenu.ContMain(uic_flag);
		}
	}

	if( m_UnionDisp_Pop_Flag == true )
	{
		if( m_UnionDisp_Pop != null )
		{
			m_UnionDisp_Pop_Flag = m_UnionDisp_Pop.ContMain(uic_flag);
		}
	}

	if( m_UnionDisp_Option_Flag == true )
	{
		if( m_UnionDisp_Option != null )
		{
			m_UnionDisp_Option_Flag = m_UnionDisp_Option.ContMain(uic_flag);
		}
	}

	if( m_UnionDisp_SearchUnion_Flag == true )
	{
		if( m_UnionDisp_SearchUnion != null )
		{
			m_UnionDisp_SearchUnion_Flag = m_UnionDisp_SearchUnion.ContMain(uic_flag);
		}
	}

	// Touch processing runs after all displays, and only when Init asked for updates; the check
	// list is cleared right after Update.
	if( m_TouchManager != null )
	{
		if( m_TouchManager_UpdateFlag == true )
		{
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}
	//========================================================
}

	//========================================================
	//========================================================
public void FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
{
	// Registered as the hub's fade delegate. It only ever sets a_out_result to true, and every
	// other path leaves the caller's value unchanged. On a fade-in, a pending error-page request
	// returns early, so the result is never set.
	if( a_in == true )
	{
		// エラー画面要求が出たらフェードを進ませない.
		if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
		{
			return;
		}
	}

	// Example in Scene mode: a fade-in with FADEKEY_VIEW sets true, a fade-out with
	// FADEKEY_FADEOUT sets true, and a fade-in with FADEKEY_FADEOUT changes nothing. Window mode
	// never sets the result.
	switch( m_Mode )
	{
		case eMode.Scene:
			if( a_in == true )
			{
				switch( a_fade_key )
				{
				case "FADEKEY_VIEW":{ a_out_result=true; }break;
				default:break;
				}
			}
			else
			{
				switch( a_fade_key )
				{
				case "FADEKEY_FADEOUT":{ a_out_result=true; }break;
				default:break;
				}
			}
			break;
		case eMode.Window:
			// 何もしない.
			break;
	}
	
}

	//========================================================
	//========================================================
public void PlaySound( CallBackSoundData a_sounddata )
{
	// A null sound request is ignored; otherwise the data plays through the sound owner set in
	// Init, which is null after Release.
	if( a_sounddata != null )
	{
		a_sounddata.Play(m_VillageSoundMain);
	}
}

}
