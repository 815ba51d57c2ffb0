
/// <summary>
/// Wires one dialog view into a shared callback object and drives it every frame. Init stores the
/// sound and touch managers, creates a ComDisp2DDefaultCallBack, registers this object's FadeCheck,
/// PlaySound, TouchManager and dialog request and busy methods on it, and then builds a
/// ZalvobexDialogDispView around that same callback. Release detaches the same hooks, finishes the
/// view and drops every reference. After Init, ContMain pumps network work, advances the view while
/// m_ZalvobexDialogDisp_View_Flag is set, and optionally updates the touch manager. ContGuiMain
/// forwards GUI ticks under the same flag, and Req_ZalvobexDialogDisp_View raises that flag when
/// the view accepts a start.
/// </summary>
public class ZalvobexDialogCallBack 
{
	private eMode m_Mode;
	private ComDisp2DDefaultCallBack m_CallBack;
	private VillageSoundMain m_VillageSoundMain;
	private Layout2TouchManager m_TouchManager;
	/// <summary>
	/// When true, this object owns the per-frame Update and TouchCheckListClear of m_TouchManager;
	/// it is set once in Init.
	/// </summary>
	private bool m_TouchManager_UpdateFlag;
	private ZalvobexDialogDispView m_ZalvobexDialogDisp_View;
	/// <summary>
	/// Raised only when the view accepts a DispStart, and lowered when the view's ContMain returns
	/// false, which happens once its step is back at NONE.
	/// </summary>
	private bool m_ZalvobexDialogDisp_View_Flag;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="a_mode"></param>
	public ZalvobexDialogCallBack ( eMode a_mode )
	{
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
		m_ZalvobexDialogDisp_View = null;
		m_ZalvobexDialogDisp_View_Flag = false;
	}
	/// <summary>
	/// TouchManager
	/// </summary>
	/// <param name="a_touchmanager"></param>
	public void TouchManager ( ref Layout2TouchManager a_touchmanager )
	{
		// Hands the stored manager back through the ref parameter, so the caller gets null before
		// Init and after Release.
		a_touchmanager = m_TouchManager;
	}
	/// <summary>
	/// 待って
	/// </summary>
	/// <returns></returns>
	public bool IsBusy_Net ()
	{
		return ( m_CallBack.IsBusy_Net() );
	}
	/// <summary>
	/// 開いて
	/// </summary>
	/// <param name="a_resultdata"></param>
	/// <returns></returns>
	public bool Req_ZalvobexDialogDisp_View ( CallBackResultData a_resultdata )
	{
		if ( m_ZalvobexDialogDisp_View != null )
		{
			// DispStart refuses while a previous display is still running; in that case the flag
			// stays as it was and false is returned.
			if ( m_ZalvobexDialogDisp_View.DispStart( a_resultdata ) )
			{
				m_ZalvobexDialogDisp_View_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	/// <summary>
	/// 待って
	/// </summary>
	/// <returns></returns>
	public bool IsBusy_ZalvobexDialogDisp_View ( bool a_complete_stop )
	{
		if ( m_ZalvobexDialogDisp_View != null )
		{
			if ( m_ZalvobexDialogDisp_View.IsBusy( a_complete_stop ) )
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	/// <summary>
	/// セット
	/// </summary>
	/// <param name="a_flag"></param>
	public void MustDisableEvent_ZalvobexDialogDisp_View ( bool a_flag )
	{
		if ( m_ZalvobexDialogDisp_View != null )
		{
			m_ZalvobexDialogDisp_View.SetMustDisableEvent( a_flag );
		}
		else
		{
		}
	}
	/// <summary>
	/// セット
	/// </summary>
	/// <param name="a_layer"></param>
	public void SetLayer_ZalvobexDialogDisp_View ( Render2DManager.eLayer a_layer )
	{
		if ( m_ZalvobexDialogDisp_View != null )
		{
			m_ZalvobexDialogDisp_View.SetLayer( a_layer );
		}
		else
		{
		}
	}
	/// <summary>
	/// 初期化開始
	/// </summary>
	/// <param name="a_workdata"></param>
	/// <param name="a_layoutitemcollector"></param>
	/// <param name="a_touchmanager"></param>
	/// <param name="a_touchmanager_updateflag"></param>
	/// <param name="a_villagesoundmain"></param>
	public void Init ( ZalvobexDialogTool.ZalvobexDialogWorkData a_workdata , LayoutItemCollector a_layoutitemcollector , Layout2TouchManager a_touchmanager , bool a_touchmanager_updateflag , VillageSoundMain a_villagesoundmain )
	{
		m_VillageSoundMain = a_villagesoundmain;
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		// This pairs with ContMain, which updates and clears the touch list only when true was
		// passed here.
		if ( a_touchmanager_updateflag )
		{
			m_TouchManager.Enable = true;
		}
		m_CallBack = new ComDisp2DDefaultCallBack();
		m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
		m_CallBack.SetCallBack_FadeCheck( new ComDisp2DDefaultCallBack.Call_FadeCheck( FadeCheck ) );
		m_CallBack.SetCallBack_PlaySound( new ComDisp2DDefaultCallBack.Call_PlaySound( PlaySound ) );
		m_CallBack.SetCallBack_TouchManager( new ComDisp2DDefaultCallBack.Call_TouchManager( TouchManager ) );
		m_CallBack.SetCallBack_ZalvobexDialogDisp_View( new ComDisp2DDefaultCallBack.CallBackType_Req_ZalvobexDialogDisp_View( Req_ZalvobexDialogDisp_View ) , new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp( IsBusy_ZalvobexDialogDisp_View ) );
		// The view gets the callback object the hooks were just registered on, together with the
		// layer LayoutDataTool reports for index 0 and BOTTOM.
		m_ZalvobexDialogDisp_View = new ZalvobexDialogDispView( a_workdata , m_CallBack , LayoutDataTool.GetLayer( 0 , Render2DManager.eLayer.BOTTOM ) );
		m_ZalvobexDialogDisp_View.InitStart();
		m_ZalvobexDialogDisp_View_Flag = false;
	}
	/// <summary>
	/// InstanceDeleter
	/// </summary>
	public void Release ()
	{
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		m_CallBack.UnSetCallBack_ZalvobexDialogDisp_View();
		// The view is finished after the hooks are detached and before the callback reference is
		// cleared.
		m_ZalvobexDialogDisp_View.SetFinish();
		m_ZalvobexDialogDisp_View = null;
		m_ZalvobexDialogDisp_View_Flag = false;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}
	/// <summary>
	/// ContGuiMain
	/// </summary>
	public void ContGuiMain()
	{
		if ( m_ZalvobexDialogDisp_View_Flag && m_ZalvobexDialogDisp_View != null )
		{
			m_ZalvobexDialogDisp_View.ContGuiMain();
		}
	}
	/// <summary>
	/// ContMain
	/// </summary>
	public void ContMain ( bool a_uic_flag )
	{
		bool l_uic_flag = a_uic_flag;
		if ( m_CallBack != null )
		{
			// Network work is pumped every frame, even while no view is showing.
			m_CallBack.ContNetMain();
		}
		if ( m_ZalvobexDialogDisp_View_Flag && m_ZalvobexDialogDisp_View != null )
		{
			// The view returns false once its step settles at NONE, which stops forwarding until
			// the next accepted request.
			m_ZalvobexDialogDisp_View_Flag = m_ZalvobexDialogDisp_View.ContMain( l_uic_flag );
		}
		if ( m_TouchManager != null && m_TouchManager_UpdateFlag )
		{
			// Touch checks gathered this frame are processed first and then cleared.
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}
	/// <summary>
	/// フェードチェック
	/// </summary>
	/// <param name="a_in"></param>
	/// <param name="a_fade_key"></param>
	/// <param name="a_out_result"></param>
	public void FadeCheck ( bool a_in , string a_fade_key , ref bool a_out_result )
	{
		// While an error-page jump is requested, fade-in checks return without touching
		// a_out_result, so the caller's initial value stands.
		if ( a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
		{
			return;
		}
		// Only Scene mode answers: FADEKEY_VIEW on fade-in or FADEKEY_FADEOUT on fade-out sets the
		// result to true. Window mode, and any other key, leave it as it was passed.
		if ( m_Mode == eMode.Scene )
		{
			if ( a_in )
			{
				switch ( a_fade_key )
				{
					case "FADEKEY_VIEW":
					{
						a_out_result = true;
					}
					break;
				}
			}
			else
			{
				switch ( a_fade_key )
				{
					case "FADEKEY_FADEOUT":
					{
						a_out_result = true;
					}
					break;
				}
			}
		}
		else
		{
		}
	}
	/// <summary>
	/// サウンド再生
	/// </summary>
	/// <param name="a_sounddata"></param>
	public void PlaySound ( CallBackSoundData a_sounddata )
	{
		// A null sound request is ignored.
		if ( a_sounddata != null )
		{
			a_sounddata.Play( m_VillageSoundMain );
		}
	}
	/// <summary>
	/// Chooses whether FadeCheck answers fade keys (Scene) or never does (Window).
	/// </summary>
	public enum eMode : int
	{
		Scene = 0 ,
		Window ,
	}
}
