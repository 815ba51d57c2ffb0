/*
 * Connects one organize screen's two sub-displays, a new-view list menu and a support display, to
 * a shared ComDisp2DDefaultCallBack and drives them each frame. Init must run first. It stores the
 * sound and touch manager, builds the callback object and registers this object's fade, sound and
 * touch hooks plus each display's start and busy checks. It then creates both displays with that
 * callback and starts them. ContMain and ContGuiMain advance only displays whose active flag is
 * set: a flag goes up when a start request succeeds and drops when that display's ContMain returns
 * false. Release unhooks everything and finishes both displays.
 */
using UnityEngine;

//================================================================================
//================================================================================
public class OrganizeCallBack
{
	//================================================================================
	//================================================================================
	public enum eMode
	{
		/// <summary>
		/// In Scene mode, FadeCheck reports completion for its two fade keys. In Window mode,
		/// FadeCheck leaves the caller's result exactly as passed in.
		/// </summary>
		Scene,
		Window,
	}

	//================================================================================
	//================================================================================
	private eMode						m_Mode = eMode.Scene;

	/// <summary>
	/// Created in Init and handed to both displays. IsBusy_Net and Req_OrganizeNet_LoadOrganize
	/// dereference it unguarded, so they need Init to have run and Release not yet.
	/// </summary>
	private ComDisp2DDefaultCallBack	m_CallBack;
	private VillageSoundMain			m_VillageSoundMain;
	private Layout2TouchManager			m_TouchManager;
	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it and clears its check list
	/// every frame. When false, the manager is only held so TouchManager can hand it out.
	/// </summary>
	private bool						m_TouchManager_UpdateFlag	= false;

	private OrganizeDispNewViewListMenu	m_OrganizeDisp_NewViewListMenu;
	/// <summary>
	/// Raised when DispStart succeeds and then replaced by the display's ContMain result. It gates
	/// both the per-frame GUI call and the main call for this display.
	/// </summary>
	private bool						m_OrganizeDisp_NewViewListMenu_Flag			= false;
	
	private OrganizeDispSupport			m_OrganizeDisp_Support;
	private bool						m_OrganizeDisp_Support_Flag					= false;
	
	//================================================================================
	//================================================================================
	public OrganizeCallBack( eMode a_mode )
	{
		m_Mode						= a_mode;
		m_CallBack					= null;
		m_VillageSoundMain			= null;
		m_TouchManager				= null;

		m_OrganizeDisp_NewViewListMenu		= null;
		m_OrganizeDisp_NewViewListMenu_Flag	= false;

		m_OrganizeDisp_Support			= null;
		m_OrganizeDisp_Support_Flag		= false;
	}
	
	//================================================================================
	//================================================================================
	public void TouchManager( ref Layout2TouchManager a_touchmanager )
	{
		// Fits the ref-output hook registered in Init, so display code can fetch the touch
		// manager. It yields null before Init and after Release.
		a_touchmanager = m_TouchManager;
	}
	
	public bool IsBusy_Net()
	{
		return m_CallBack.IsBusy_Net();
	}
	
	public void Req_OrganizeNet_LoadOrganize( CallBackResultData a_resultdata, OrganizeTool.OrganizeWorkData a_workdata )
	{
		m_CallBack.Req_OrganizeNet_LoadOrganize( a_resultdata, a_workdata );
	}

	/// <summary>
	/// Registered with the callback in Init so display code can ask for this menu. If the display
	/// is missing or refuses to start, it returns false and leaves the active flag as it was.
	/// </summary>
	public bool Req_OrganizeDisp_NewViewListMenu( CallBackResultData a_resultdata )
	{
		if( m_OrganizeDisp_NewViewListMenu != null )
		{
			if( m_OrganizeDisp_NewViewListMenu.DispStart( a_resultdata ) == true )
			{
				m_OrganizeDisp_NewViewListMenu_Flag = true;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Paired with the start request in Init. A missing display counts as not busy, so a caller
	/// polling this will not wait on it.
	/// </summary>
	public bool IsBusy_OrganizeDisp_NewViewListMenu( bool a_complete_stop )
	{
		if( m_OrganizeDisp_NewViewListMenu != null )
		{
			if( m_OrganizeDisp_NewViewListMenu.IsBusy( a_complete_stop ) == true )
			{
				return true;
			}
		}
		return false;
	}

	public void MustDisableEvent_OrganizeDisp_NewViewListMenu( bool a_flag )
	{
		if( m_OrganizeDisp_NewViewListMenu != null )
		{
			m_OrganizeDisp_NewViewListMenu.SetMustDisableEvent( a_flag );
		}
	}
	
	public bool Req_OrganizeDisp_Support( CallBackResultData a_resultdata )
	{
		if( m_OrganizeDisp_Support != null )
		{
			if( m_OrganizeDisp_Support.DispStart( a_resultdata ) == true )
			{
				m_OrganizeDisp_Support_Flag = true;
				return true;
			}
		}
		return false;
	}
	
	public bool IsBusy_OrganizeDisp_Support( bool a_complete_stop )
	{
		if( m_OrganizeDisp_Support != null )
		{
			if( m_OrganizeDisp_Support.IsBusy( a_complete_stop ) == true )
			{
				return true;
			}
		}
		return false;
	}

	public void MustDisableEvent_OrganizeDisp_Support( bool a_flag )
	{
		if( m_OrganizeDisp_Support != null )
		{
			m_OrganizeDisp_Support.SetMustDisableEvent( a_flag );
		}
	}
	
	/// <summary>
	/// The callback object must exist with its hooks set before the displays are built, because
	/// both displays receive that same object. Both displays start inactive until a Req_ call
	/// succeeds. When the update flag is true, the touch manager must be non-null, since Enable is
	/// set on it at once.
	/// </summary>
	public void Init( OrganizeTool.OrganizeWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain  )
	{
		m_VillageSoundMain			= a_villagesoundmain;
		m_TouchManager				= a_touchmanager;
		m_TouchManager_UpdateFlag	= a_touchmanager_updateflag;
		if( a_touchmanager_updateflag == true )
			m_TouchManager.Enable = true;
		
		m_CallBack = new ComDisp2DDefaultCallBack();
		m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
		m_CallBack.SetCallBack_FadeCheck( FadeCheck );
		m_CallBack.SetCallBack_PlaySound( PlaySound );
		m_CallBack.SetCallBack_TouchManager( this.TouchManager );

		m_CallBack.SetCallBack_OrganizeDisp_NewViewListMenu( Req_OrganizeDisp_NewViewListMenu, IsBusy_OrganizeDisp_NewViewListMenu );
		// Both displays are placed on the layer returned for index 0 and the bottom layer.
		m_OrganizeDisp_NewViewListMenu = new OrganizeDispNewViewListMenu( a_workdata, m_CallBack, LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ) );
		m_OrganizeDisp_NewViewListMenu.InitStart();
		m_OrganizeDisp_NewViewListMenu_Flag = false;

		m_CallBack.SetCallBack_OrganizeDisp_Support( Req_OrganizeDisp_Support, IsBusy_OrganizeDisp_Support );
		m_OrganizeDisp_Support = new OrganizeDispSupport( a_workdata, m_CallBack, LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ) );
		m_OrganizeDisp_Support.InitStart();
		m_OrganizeDisp_Support_Flag = false;
	}
	
	/// <summary>
	/// Needs a prior Init, because each member used here is dereferenced without a check.
	/// Afterwards the cleared fields and flags make ContMain and ContGuiMain do nothing.
	/// </summary>
	public void Release()
	{
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();

		m_CallBack.UnSetCallBack_OrganizeDisp_NewViewListMenu();
		m_OrganizeDisp_NewViewListMenu.SetFinish();
		m_OrganizeDisp_NewViewListMenu = null;
		m_OrganizeDisp_NewViewListMenu_Flag = false;
		
		m_CallBack.UnSetCallBack_OrganizeDisp_Support();
		m_OrganizeDisp_Support.SetFinish();
		m_OrganizeDisp_Support = null;
		m_OrganizeDisp_Support_Flag = false;
		
		m_CallBack = null;
		m_VillageSoundMain			= null;
		m_TouchManager				= null;
	}

	public void ContGuiMain()
	{
		if( m_OrganizeDisp_NewViewListMenu_Flag == true && m_OrganizeDisp_NewViewListMenu != null )
		{
			m_OrganizeDisp_NewViewListMenu.ContGuiMain();
		}
		if( m_OrganizeDisp_Support_Flag == true && m_OrganizeDisp_Support != null )
		{
			m_OrganizeDisp_Support.ContGuiMain();
		}
	}
	
	/// <summary>
	/// Order per frame: network work first, then each active display with the caller's input
	/// permission, and last the touch manager's update and check-list clear, after both displays
	/// have run.
	/// </summary>
	public void ContMain( bool a_uic_flag )
	{
		bool input_ok	= a_uic_flag;

		//================================================================================
		if( m_CallBack != null )
		{
			m_CallBack.ContNetMain();
		}

		if( m_OrganizeDisp_NewViewListMenu_Flag == true && m_OrganizeDisp_NewViewListMenu != null )
		{
			// A display stays active only while its ContMain returns true. Once it returns false,
			// it is not driven again until another start request succeeds.
			m_OrganizeDisp_NewViewListMenu_Flag = m_OrganizeDisp_NewViewListMenu.ContMain( input_ok );
		}

		if( m_OrganizeDisp_Support_Flag == true && m_OrganizeDisp_Support != null )
		{
			m_OrganizeDisp_Support_Flag = m_OrganizeDisp_Support.ContMain( input_ok );
		}
		
		if( m_TouchManager != null && m_TouchManager_UpdateFlag == true )
		{
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}

	//================================================================================
	//================================================================================
	//================================================================================
	//================================================================================
	public void FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
	{
		// This early exit happens only for fade-in checks, and leaves a_out_result as the caller
		// passed it.
		if( a_in == true && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true )
			return;//エラーページにシーンが以降する場合は復帰カットする
		
		// Only ever sets the result to true, never false. A fade-in with FADEKEY_VIEW or a
		// fade-out with FADEKEY_FADEOUT reports done; any other key leaves the value untouched.
		if( m_Mode == eMode.Scene )
		{
			if( a_in == true )
			{
				if( a_fade_key == "FADEKEY_VIEW" )
				{
					a_out_result = true;
				}
			}
			else
			{
				if( a_fade_key == "FADEKEY_FADEOUT" )
				{
					a_out_result = true;
				}
			}
		}
		else
		{
		}
	}
	
	//================================================================================
	//================================================================================
	public void PlaySound( CallBackSoundData a_sounddata)
	{
		// A null sound request is skipped. Otherwise the stored VillageSoundMain is passed as
		// given, and that field is null before Init.
		if( a_sounddata != null )
		{
			a_sounddata.Play( m_VillageSoundMain );
		}
	}
}
