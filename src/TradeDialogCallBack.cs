/*
 * Runs a trade dialog view together with the default callback object that the view calls back
 * through. Init builds the callback, registers this instance's fade, sound, touch-manager and
 * view-request methods on it, and creates the view; Release unregisters them and finishes the
 * view. On each frame, ContMain first runs the callback's network processing, then advances the
 * view while its active flag is set, then updates and clears the touch manager if Init was told to
 * drive it. The view becomes active only when Req_TradeDialogDisp_View starts a display
 * successfully, and it stops when its own ContMain returns false. The mode chosen at construction
 * affects only FadeCheck.
 */
using UnityEngine;

// ----------------------------------------
// コールバック用んとか
//

public class TradeDialogCallBack
{
	/// <summary>
	/// In Scene mode, FadeCheck reports matching fade keys as done; in Window mode it leaves the
	/// result untouched.
	/// </summary>
	public enum	eMode
	{
		Scene,
		Window,
	}
	
	private eMode							m_Mode = eMode.Scene;		// シーンかウィンドウか
	private ComDisp2DDefaultCallBack		m_CallBack = null;			// コールバック用クラス
	private VillageSoundMain				m_VillageSoundMain = null;
	private Layout2TouchManager				m_TouchManager = null;
	/// <summary>
	/// Set by Init; when true, this class enables the touch manager there and runs its Update and
	/// clear in every ContMain.
	/// </summary>
	private bool							m_TouchManager_UpdateFlag = false;
	private TradeDialogDispView				m_TradeDialogDisp_View = null;
	/// <summary>
	/// True while the view is running a display; a successful Req_TradeDialogDisp_View sets it, and
	/// each ContMain replaces it with the view's own ContMain result.
	/// </summary>
	private bool							m_TradeDialogDisp_View_Flag = false;

	public TradeDialogCallBack( eMode a_mode )
	{
		this.m_Mode = a_mode;
		
		this.m_CallBack = null;
		this.m_VillageSoundMain = null;
		this.m_TouchManager = null;
		
		this.m_TradeDialogDisp_View = null;
		this.m_TradeDialogDisp_View_Flag = false;
	}

	/// <summary>
	/// Registered as the callback's touch-manager getter; writes the stored manager into the ref
	/// argument, which gets null before Init and after Release.
	/// </summary>
	public void	TouchManager( ref Layout2TouchManager a_touchmanager )
	{
		a_touchmanager = this.m_TouchManager;
	}

	public bool IsBusy_Net()
	{
		// Needs Init to have run first, because the callback object is created there.
		return( this.m_CallBack.IsBusy_Net() );
	}

	
	//===============================================================================
	// 会話中に行動
	//===============================================================================

	public void	MustDisableEvent_TradeDialogDisp_View( bool a_flag )
	{
		if( this.m_TradeDialogDisp_View != null ) {
			this.m_TradeDialogDisp_View.SetMustDisableEvent( a_flag );
		}
	}

	/// <summary>
	/// Registered as the callback's view-request handler; returns true only when a view exists and
	/// its DispStart accepts the data, and only then marks the view active for ContMain and
	/// ContGuiMain.
	/// </summary>
	public bool	Req_TradeDialogDisp_View( CallBackResultData a_resultdata )
	{
		if( this.m_TradeDialogDisp_View != null ) {
			if( this.m_TradeDialogDisp_View.DispStart( a_resultdata ) == true ) {
				this.m_TradeDialogDisp_View_Flag = true;
				return( true );
			}
		}
		return( false );
	}

	/// <summary>
	/// Returns false when there is no view, so polling after Release reports idle.
	/// </summary>
	public bool	IsBusy_TradeDialogDisp_View( bool a_complete_stop )
	{
		if( this.m_TradeDialogDisp_View != null ) {
			if( this.m_TradeDialogDisp_View.IsBusy( a_complete_stop ) == true ) {
				return( true );
			}
		}
		return( false );
	}

	// レイヤー下げる
	public void	SetLayer_TradeDialogDisp_View( Render2DManager.eLayer a_layer )
	{
		if( this.m_TradeDialogDisp_View != null ) {
			this.m_TradeDialogDisp_View.SetLayer( a_layer );
		}
	}


	//===============================================================================
	// コールバック関数登録など
	//===============================================================================
	public void	Init( TradeDialogTool.TradeDialogWorkData a_workdata,
						LayoutItemCollector a_layoutitemcollector,
						Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag,
						VillageSoundMain a_villagesoundmain )
	{
		this.m_VillageSoundMain = a_villagesoundmain;
		this.m_TouchManager = a_touchmanager;
		this.m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if( a_touchmanager_updateflag == true ) {
			// A false flag leaves Enable as the caller set it.
			this.m_TouchManager.Enable = true;
		}

		this.m_CallBack = new ComDisp2DDefaultCallBack();
		this.m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
		// These registrations give the view, which receives this callback just below, its route
		// back to fade checks, sound, the touch manager and display requests.
		this.m_CallBack.SetCallBack_FadeCheck( this.FadeCheck );
		this.m_CallBack.SetCallBack_PlaySound( this.PlaySound );
		this.m_CallBack.SetCallBack_TouchManager( this.TouchManager );
		this.m_CallBack.SetCallBack_TradeDialogDisp_View( this.Req_TradeDialogDisp_View, this.IsBusy_TradeDialogDisp_View );

		// The view shares the callback set up above and stays inactive until a display request
		// succeeds.
		this.m_TradeDialogDisp_View = new TradeDialogDispView( a_workdata, this.m_CallBack, LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ) );
		this.m_TradeDialogDisp_View.InitStart();
		this.m_TradeDialogDisp_View_Flag = false;
	}

	/// <summary>
	/// Needs a prior Init; the fields are cleared at the end, so a second call would reach a null
	/// callback.
	/// </summary>
	public void	Release()
	{
		//------------------------------
		// コールバック関数の登録を解除
		//
		this.m_CallBack.UnSetLayoutItemCollector();
		this.m_CallBack.UnSetCallBack_FadeCheck();
		this.m_CallBack.UnSetCallBack_PlaySound();
		this.m_CallBack.UnSetCallBack_TouchManager();
		this.m_CallBack.UnSetCallBack_TradeDialogDisp_View();

		//------------------------------
		// GUI上のウィンドウ類
		//
		this.m_TradeDialogDisp_View.SetFinish();
		this.m_TradeDialogDisp_View = null;
		this.m_TradeDialogDisp_View_Flag = false;

		//------------------------------
		// 本クラス
		//
		this.m_CallBack = null;
		this.m_VillageSoundMain = null;
		this.m_TouchManager = null;
	}
	
	public void	ContGuiMain()
	{
		if( this.m_TradeDialogDisp_View_Flag == true && this.m_TradeDialogDisp_View != null ) {
			this.m_TradeDialogDisp_View.ContGuiMain();
		}
	}

	//===============================================================================
	// メイン更新
	//===============================================================================
	public void	ContMain( bool a_uic_flag )
	{
		bool	touch_flag = a_uic_flag;	// a_uic_flag
		if( this.m_CallBack != null ) {
			// Network processing runs first on each frame, before the view update.
			this.m_CallBack.ContNetMain();
		}
		if( this.m_TradeDialogDisp_View_Flag == true && this.m_TradeDialogDisp_View != null ) {
			// A false return stops both ContMain and ContGuiMain from driving the view until
			// another display request succeeds.
			this.m_TradeDialogDisp_View_Flag = this.m_TradeDialogDisp_View.ContMain( touch_flag );
		}
		if( this.m_TouchManager != null && this.m_TouchManager_UpdateFlag == true ) {
			this.m_TouchManager.Update();
			// Touch checks gathered this frame are cleared right after Update, so they do not
			// carry into the next frame.
			this.m_TouchManager.TouchCheckListClear();
		}
	}



	//===============================================================================
	// コールバック関数群
	//===============================================================================
	
	public void	FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
	{
		// While an error page request is pending, fade-in checks return at once and leave the
		// result as the caller set it.
		if( a_in == true && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ) {
			return;
		}

		// Only Scene mode writes the result, and only ever true: on fade-in for "FADEKEY_VIEW" and
		// on fade-out for "FADEKEY_FADEOUT". For example, Scene mode with a_in false and
		// "FADEKEY_VIEW" leaves it unchanged.
		switch( this.m_Mode ) {
		case eMode.Scene:
			do {
				if( a_in == true ) {
					switch( a_fade_key ) {
					case "FADEKEY_VIEW":
						a_out_result = true;
						break;
					}
				} else {
					switch( a_fade_key ) {
					case "FADEKEY_FADEOUT":
						a_out_result = true;
						break;
					}
				}
			} while( false );
			break;
		case eMode.Window:
			break;
		}
	}

	public void PlaySound( CallBackSoundData a_sounddata )
	{
		// Null sound data is ignored; otherwise the data plays itself through the village sound
		// object passed to Init.
		if( a_sounddata != null ) {
			a_sounddata.Play( this.m_VillageSoundMain );
		}
	}
}
