/// <summary>
/// Hosts two pop-up screens of a selection list, a select-list menu and a sort window, and drives
/// them each frame for a scene or a window. Init builds a ComDisp2DDefaultCallBack and gives it
/// this object's fade, sound, touch, request and busy delegates, then creates both screens on that
/// shared callback so they can call back into this object. Each Req_ method starts a screen and
/// raises its flag. ContMain and ContGuiMain tick only flagged screens, and a screen's flag drops
/// when its ContMain returns false. Release undoes Init in the same order and needs Init to have
/// run, since it dereferences the fields Init sets.
/// </summary>
public class SelListCallBack
{
	/// <summary>
	/// Chooses how FadeCheck answers: Scene answers two fixed fade keys, while Window never sets
	/// the result.
	/// </summary>
	public enum eMode
	{
		Scene,
		Window,
	};
	//コンストラクタ
	public SelListCallBack(eMode a_mode)
	{
		// Every reference starts null until Init, so IsBusy_Net and Release can only be used after
		// Init.
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;

		m_SelListDisp_SelectListMenu = null;
		m_SelListDisp_SelectListMenu_Flag = false;

		m_SelListDisp_SortWindow = null;
		m_SelListDisp_SortWindow_Flag = false;
	}



	//外部へのリンク
	public void TouchManager(ref Layout2TouchManager a_touchmanager)
	{
		// Hands out the touch manager through a ref parameter to match the Call_TouchManager
		// delegate registered in Init; it yields null before Init or after Release.
		a_touchmanager = m_TouchManager;
	}

	public bool IsBusy_Net()
	{
		// Forwards to the shared callback and throws NullReferenceException when called before
		// Init or after Release.
		return m_CallBack.IsBusy_Net();
	}



	//////////////////////////////
	//表示：選択項目メニュー
	public bool Req_SelListDisp_SelectListMenu(CallBackResultData a_resultdata)
	{
		if (m_SelListDisp_SelectListMenu != null)
		{
			// The flag is raised only when the menu accepts the start, so ContMain keeps ticking
			// it until its own ContMain reports that it has finished.
			if (m_SelListDisp_SelectListMenu.DispStart(a_resultdata) == true)
			{
				m_SelListDisp_SelectListMenu_Flag = true;
				return true;
			}
		}
		return false;
	}

	public bool IsBusy_SelListDisp_SelectListMenu(bool a_complete_stop)
	{
		if (m_SelListDisp_SelectListMenu != null)
		{
			// a_complete_stop is passed through unchanged; when no menu exists the screen counts
			// as idle.
			if (m_SelListDisp_SelectListMenu.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
		}
		return false;
	}

	public void MustDisableEvent_SelListDisp_SelectListMenu(bool a_flag)
	{
		if (m_SelListDisp_SelectListMenu != null)
		{
			m_SelListDisp_SelectListMenu.SetMustDisableEvent(a_flag);
		}
	}







	//////////////////////////////
	//表示：ソートウィンドウ
	public bool Req_SelListDisp_SortWindow(CallBackResultData a_resultdata, int[] a_sortitemtype, string[] a_sortitemname_textformat, int[] a_sorttypelist, int a_current)
	{
		if (m_SelListDisp_SortWindow != null)
		{
			// Uses the same start rule as the menu: on success the sort window joins the per-frame
			// updates in ContMain.
			if (m_SelListDisp_SortWindow.DispStart(a_resultdata, a_sortitemtype, a_sortitemname_textformat, a_sorttypelist, a_current) == true)
			{
				m_SelListDisp_SortWindow_Flag = true;
				return true;
			}
		}
		return false;
	}

	public bool IsBusy_SelListDisp_SortWindow(bool a_complete_stop)
	{
		if (m_SelListDisp_SortWindow != null)
		{
			if (m_SelListDisp_SortWindow.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
		}
		return false;
	}

	public void MustDisableEvent_SelListDisp_SortWindow(bool a_flag)
	{
		if (m_SelListDisp_SortWindow != null)
		{
			m_SelListDisp_SortWindow.SetMustDisableEvent(a_flag);
		}
	}






	//------------------------------------------------
	//初期化。
	public void Init(SelListTool.SelListWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain)
	{
		// Kept for PlaySound, which plays every sound through this object.
		m_VillageSoundMain = a_villagesoundmain;
		
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		// When false, the caller owns enabling and updating the touch manager, and ContMain never
		// calls Update on it.
		if (a_touchmanager_updateflag)
		{
			m_TouchManager.Enable = true;
		}

		m_CallBack = new ComDisp2DDefaultCallBack();
		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck));
		m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(this.PlaySound));
		m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(this.TouchManager));

		// The menu's request and busy delegates go on the shared callback, which the screen
		// receives in its constructor below.
		m_CallBack.SetCallBack_SelListDisp_SelectListMenu(this.Req_SelListDisp_SelectListMenu, this.IsBusy_SelListDisp_SelectListMenu);
		m_SelListDisp_SelectListMenu = new SelListDispSelectListMenu(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
		m_SelListDisp_SelectListMenu.InitStart();
		// New screens stay idle until a Req_ call raises their flag.
		m_SelListDisp_SelectListMenu_Flag = false;

		m_CallBack.SetCallBack_SelListDisp_SortWindow(this.Req_SelListDisp_SortWindow, this.IsBusy_SelListDisp_SortWindow);
		m_SelListDisp_SortWindow = new SelListDispSortWindow(a_workdata, m_CallBack, LayoutDataTool.GetLayer(2, Render2DManager.eLayer.BOTTOM));
		m_SelListDisp_SortWindow.InitStart();
		m_SelListDisp_SortWindow_Flag = false;
	}

	//解放。
	public void Release()
	{
		// Unhooks the shared callback in the same order Init hooked it up.
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();

		m_CallBack.UnSetCallBack_SelListDisp_SelectListMenu();
		// SetFinish is called without a null check, so a second Release or a Release without Init
		// throws.
		m_SelListDisp_SelectListMenu.SetFinish();
		m_SelListDisp_SelectListMenu = null;
		m_SelListDisp_SelectListMenu_Flag = false;

		m_CallBack.UnSetCallBack_SelListDisp_SortWindow();
		m_SelListDisp_SortWindow.SetFinish();
		m_SelListDisp_SortWindow = null;
		m_SelListDisp_SortWindow_Flag = false;

		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}

	public void ContGuiMain()
	{
		if (m_SelListDisp_SelectListMenu_Flag && m_SelListDisp_SelectListMenu != null)
		{
			// GUI work runs only for screens that are currently flagged active.
			m_SelListDisp_SelectListMenu.ContGuiMain();
		}
		if (m_SelListDisp_SortWindow_Flag && m_SelListDisp_SortWindow != null)
		{
			m_SelListDisp_SortWindow.ContGuiMain();
		}
	}

	//毎フレーム更新処理。
	public void ContMain(bool a_uic_flag)
	{
		bool UICamera_flag = a_uic_flag;

		if (m_CallBack != null)
		{
			// Network work on the shared callback advances first each frame, ahead of both
			// screens.
			m_CallBack.ContNetMain();
		}

		if (m_SelListDisp_SelectListMenu_Flag && m_SelListDisp_SelectListMenu != null)
		{
			// The screen's return value becomes its flag, so returning false stops later ContMain
			// and ContGuiMain calls until the next Req_ call.
			m_SelListDisp_SelectListMenu_Flag = m_SelListDisp_SelectListMenu.ContMain(UICamera_flag);
		}
		if (m_SelListDisp_SortWindow_Flag && m_SelListDisp_SortWindow != null)
		{
			m_SelListDisp_SortWindow_Flag = m_SelListDisp_SortWindow.ContMain(UICamera_flag);
		}

		if( m_TouchManager != null && m_TouchManager_UpdateFlag )
		{
			// Runs after both screens have had their frame, then clears the touch check list; it
			// is skipped when Init was told not to own updates.
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}



	//--------
	public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
	{
		// A fade-in query is left unanswered while an error page is requested, so a_out_result
		// keeps the caller's value.
		if (a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()) {
			return ;
		}

		// The result is only ever set to true, never to false. For example, Scene with a fade-out
		// and "FADEKEY_FADEOUT" gives true, while a fade-in with that same key, or any key in
		// Window mode, leaves it unchanged.
		switch (m_Mode)
		{
		case eMode.Scene:
			if (a_in)
			{
				//FadeInに関しては
				//予め指定されたキーに限り
				//問答無用でFadeInしてよい

				switch (a_fade_key)
				{
				case "FADEKEY_VIEW":
					a_out_result = true;
					break;
				};
			}
			else
			{
				//FadeOutに関しては、キーがそれだったら即答する
				switch (a_fade_key)
				{
				case "FADEKEY_FADEOUT":
					a_out_result = true;
					break;
				};
			}
			break;
		case eMode.Window:
			break;
		}
	}

	public void PlaySound(CallBackSoundData a_sounddata)
	{
		// Null sound data is ignored; otherwise it plays through the VillageSoundMain given to
		// Init.
		if (a_sounddata != null)
		{
			a_sounddata.Play(m_VillageSoundMain);
		}
	}






	private eMode m_Mode;






	//外部設定
	private ComDisp2DDefaultCallBack m_CallBack;
	private VillageSoundMain m_VillageSoundMain;
	private Layout2TouchManager m_TouchManager;
	/// <summary>
	/// Set only in Init; decides whether ContMain updates the touch manager.
	/// </summary>
	private bool m_TouchManager_UpdateFlag;




	//----------------------------------------------------------------
	//ページ管理
	//「選択項目メニュー」
	private SelListDispSelectListMenu m_SelListDisp_SelectListMenu;
	/// <summary>
	/// True while the menu takes part in the per-frame updates; Req_ sets it, and Init, Release and
	/// ContMain clear it.
	/// </summary>
	private bool m_SelListDisp_SelectListMenu_Flag;

	//----------------------------------------------------------------
	//ページ管理
	//「ソートウィンドウ」
	private SelListDispSortWindow m_SelListDisp_SortWindow;
	private bool m_SelListDisp_SortWindow_Flag;
}
