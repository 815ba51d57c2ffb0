/// <summary>
/// Connects an arena top display view to a shared ComDisp2DDefaultCallBack. Init stores the sound
/// player and touch manager, then creates the callback object. It registers this class's fade,
/// sound, touch-manager and view request/busy methods on that object, then builds the view with it.
/// The view stays idle until Req_ArenaTopDisp_View starts it; after that, ContMain and ContGuiMain
/// drive it each frame while m_ArenaTopDisp_View_Flag is set. Release unregisters the callbacks and
/// finishes the view. Init must run before IsBusy_Net or Release, which use the callback object
/// without a null check.
/// </summary>
public class ArenaTopCallBack
{
	//-----------------------------------------------.	
	// DEF.	
	//-----------------------------------------------.	
	public enum eMode
	{
		/// <summary>
		/// FadeCheck reports fades only in Scene mode; in Window mode every result is left
		/// untouched.
		/// </summary>
		Scene = 0,
		Window,
	};

	//-------------------------------

	eMode m_Mode;
	ComDisp2DDefaultCallBack m_CallBack;
	VillageSoundMain m_VillageSoundMain;
	Layout2TouchManager m_TouchManager;
	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it every frame; when false,
	/// this class leaves the manager alone.
	/// </summary>
	bool m_TouchManager_UpdateFlag;

	ArenaTopDispView	m_ArenaTopDisp_View;
	/// <summary>
	/// Set only when DispStart succeeds, and cleared by Init, Release or a false result from the
	/// view's ContMain; it gates both per-frame methods.
	/// </summary>
	bool				m_ArenaTopDisp_View_Flag;

	//-----------------------------------------------.	
	// EXT	
	//-----------------------------------------------.	
	// this.	
	public ArenaTopCallBack( eMode a_mode )
	{
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;

		m_ArenaTopDisp_View = null;
		m_ArenaTopDisp_View_Flag = false;
	}

	// TouchManager.
	public void TouchManager( ref Layout2TouchManager a_touchmanager )
	{
		// Handed out through ref because Init registers this method as the callback object's
		// touch-manager getter.
		a_touchmanager = m_TouchManager;
	}

	// Is Busy Net.
	public bool IsBusy_Net()
	{
		// m_CallBack is null before Init and after Release, so this call needs an initialized
		// instance.
		return m_CallBack.IsBusy_Net();
	}

	// 要求：ArenaTopDisp_View.
	public bool Req_ArenaTopDisp_View( CallBackResultData a_resultdata )
	{
		if( m_ArenaTopDisp_View != null ){
			// A failed DispStart leaves the flag as it was, so a view that is not running stays
			// idle.
			if( m_ArenaTopDisp_View.DispStart(a_resultdata) == true ){
				m_ArenaTopDisp_View_Flag = true;
				return true;
			}
		}
		return false;
	}

	// ビジー判定：ArenaTopDisp_View.
	public bool IsBusy_ArenaTopDisp_View( bool a_complete_stop )
	{
		// With no view, this reports not busy.
		if( m_ArenaTopDisp_View != null ){
			if( m_ArenaTopDisp_View.IsBusy(a_complete_stop) == true ){
				return true;
			}
		}
		return false;
	}

	// MustDisableEvent：ArenaTopDisp_View.
	public void MustDisableEvent_ArenaTopDisp_View( bool a_flag )
	{
		if( m_ArenaTopDisp_View != null ){
			m_ArenaTopDisp_View.SetMustDisableEvent( a_flag );
		}
	}

	//-----------------------------------------------.	
	// Overload.	
	//-----------------------------------------------.	
	// 初期化。
	public void Init( ArenaTopTool.ArenaTopWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain )
	{
		//-----------------------------.
		// 渡された外部参照をセットする.
		//-----------------------------.
		m_VillageSoundMain = a_villagesoundmain;

		//-----------------------------.
		// タッチマネージャー.
		//-----------------------------.
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if( a_touchmanager_updateflag == true ){
			m_TouchManager.Enable = true;
		}

		//-----------------------------.
		// コールバック.
		//-----------------------------.
		m_CallBack = new ComDisp2DDefaultCallBack();
		// The callback object is fully wired before the view is constructed, because the view
		// receives it in its constructor.
		m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
		m_CallBack.SetCallBack_FadeCheck( this.FadeCheck );
		m_CallBack.SetCallBack_PlaySound( this.PlaySound );
		m_CallBack.SetCallBack_TouchManager( this.TouchManager );
		m_CallBack.SetCallBack_ArenaTopDisp_View( this.Req_ArenaTopDisp_View, this.IsBusy_ArenaTopDisp_View );

		//-----------------------------.
		// ArenaTopDispView.
		//-----------------------------.
		m_ArenaTopDisp_View = new ArenaTopDispView( a_workdata, m_CallBack, LayoutDataTool.GetLayer(0,Render2DManager.eLayer.BOTTOM) );
		m_ArenaTopDisp_View.InitStart();
		// The flag is cleared after InitStart so the view does no per-frame work until
		// Req_ArenaTopDisp_View succeeds.
		m_ArenaTopDisp_View_Flag = false;
	}
	
	// 解放。
	public void Release()
	{
		//-----------------------------.
		// コールバック.
		//-----------------------------.
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		// Callbacks are unregistered before the references are dropped, so the callback object no
		// longer calls back into this instance.
		m_CallBack.UnSetCallBack_ArenaTopDisp_View();

		//-----------------------------.
		// ArenaTopDispView.
		//-----------------------------.
		m_ArenaTopDisp_View.SetFinish();
		m_ArenaTopDisp_View = null;
		m_ArenaTopDisp_View_Flag = false;

		//-----------------------------.
		// 渡された外部参照を破棄.
		//-----------------------------.
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}


	// 継続処理.
	public void ContGuiMain( )
	{
		//-----------------------------.
		// ArenaTopDispView.
		//-----------------------------.
		if (m_ArenaTopDisp_View_Flag == true && m_ArenaTopDisp_View != null)
		{
			m_ArenaTopDisp_View.ContGuiMain();
		}
	}
	
	// 継続処理.
	public void ContMain( bool a_uic_flag )
	{
		//-----------------------------------------------.
		// [共通] コールバック.
		//-----------------------------------------------.
		if( m_CallBack != null ) {
			// Network processing runs first each frame, before the view update.
			m_CallBack.ContNetMain();
		}

		if( m_ArenaTopDisp_View_Flag == true ){
			//-----------------------------.
			// ArenaTopDispView.
			//-----------------------------.
			if( m_ArenaTopDisp_View != null ){
				// The view's ContMain result decides whether it keeps running; false stops its
				// updates until the next successful request.
				m_ArenaTopDisp_View_Flag = m_ArenaTopDisp_View.ContMain( a_uic_flag );
			}
		}

		//-------------------------------.
		// TouchManager.
		//-------------------------------.
		if( m_TouchManager != null && m_TouchManager_UpdateFlag == true ){
			m_TouchManager.Update();
			// Clearing right after Update means each frame starts with an empty touch check list.
			m_TouchManager.TouchCheckListClear();
		}
	}


	//-----------------------------------------------.	
	// CallBack.	
	//-----------------------------------------------.
	// フェードイン/フェードアウトのチェック.
	public void FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
	{
		if( a_in == true ){
			// ヘルプ・お問い合わせ.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ){
				// A pending error page request skips the check on fade in, leaving a_out_result as
				// the caller set it.
				return;
			}
		}

		if( m_Mode == eMode.Scene ){
			if( a_in == true ){
				// Example: in Scene mode, fading in with FADEKEY_VIEW sets true; fading in with
				// FADEKEY_FADEOUT or any other key leaves the result unchanged.
				switch( a_fade_key ){
					case "FADEKEY_VIEW":
						a_out_result = true;
						break;
				}
			}
			else {
				switch( a_fade_key ){
					case "FADEKEY_FADEOUT":
						a_out_result = true;
						break;
				}
			}
		}
		else{
		}
	}

	// サウンド再生.
	public void PlaySound( CallBackSoundData a_sounddata )
	{
		if( a_sounddata != null ){
			a_sounddata.Play( m_VillageSoundMain );
		}
	}

}
