/*
 * Owns a TradeDispView and the ComDisp2DDefaultCallBack it is built with, and registers this
 * object's fade, sound, touch-manager and view methods on that callback so the view reaches them
 * through it. Init must run before any other call, because it creates both objects, and Release
 * removes the registrations and drops them. Each frame the host calls ContMain for network, view
 * and touch work, and ContGuiMain for the view's GUI pass.
 */
using UnityEngine;

public class TradeCallBack {

	//---------------------------------------------------------------------------
	//実装
	
	/**
	 * @brief 状態の定数
	 */
	public enum eMode {
		Scene = 0,	//メニューのシーンで交換所を扱う, 遷移を含む(本来の動作)
		Window,		//メニューウィンドウ内で限定的に交換所を扱う, 遷移させない
	}

	//----
	private eMode m_Mode;
	private ComDisp2DDefaultCallBack	m_CallBack;
	
	private VillageSoundMain			m_VillageSoundMain;

	private Layout2TouchManager			m_TouchManager;
	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it and clears its touch list
	/// each frame; when false, the manager is only handed out through TouchManager and never driven
	/// here.
	/// </summary>
	private bool						m_TouchManager_UpdateFlag;

	//Disp関連;
	private TradeDispView				m_TradeDisp_View;
	/// <summary>
	/// Set only when a DispStart request succeeds, and while it is false neither ContMain nor
	/// ContGuiMain drives the view; ContMain overwrites it with the view's own return value, so the
	/// view stays idle after that returns false until the next request.
	/// </summary>
	private bool						m_TradeDisp_View_Flag;

	public TradeCallBack( eMode a_mode ){
		
		m_Mode = a_mode;
		m_CallBack = null;
		
		m_VillageSoundMain = null;

		m_TouchManager = null;
		
		//Disp関連;
		m_TradeDisp_View = null;
		m_TradeDisp_View_Flag = false;
		
	}
	
	public void TouchManager( ref Layout2TouchManager a_touchmanager ){
		a_touchmanager = m_TouchManager;
	}
	//ネット問い合わせのステート(フェード済みチェック兼用);
	public bool IsBusy_Net(){
		return m_CallBack.IsBusy_Net();
	}
	/// <summary>
	/// Registered as the callback's view-request hook; returns false without starting anything when
	/// Init has not created the view or DispStart refuses the data.
	/// </summary>
	public bool Req_TradeDisp_View( CallBackResultData a_resultdata ){
		if( m_TradeDisp_View != null ){
			if( m_TradeDisp_View.DispStart( a_resultdata ) == true ){
				m_TradeDisp_View_Flag = true;
				return true;
			}
		}
		return false;
	}
	public bool IsBusy_TradeDisp_View( bool a_complete_stop ){
		if( m_TradeDisp_View != null ){
			if( m_TradeDisp_View.IsBusy( a_complete_stop ) == true ){
				return true;
			}
		}
		return false;
	}
	public void MustDisableEvent_TradeDisp_View( bool a_flag ){
		if( m_TradeDisp_View != null ){
			m_TradeDisp_View.SetMustDisableEvent( a_flag );
		}
	}
	public void Init( TradeTool.TradeWorkData a_workdata , LayoutItemCollector a_layoutitemcollector , Layout2TouchManager a_touchmanager , bool a_touchmanager_updateflag , VillageSoundMain a_villagesoundmain ){

		//----
		m_VillageSoundMain = a_villagesoundmain;
		
		//----
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if( a_touchmanager_updateflag == true ){
			m_TouchManager.Enable = true;
		}

		//----
		m_CallBack = new ComDisp2DDefaultCallBack();
		m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
		m_CallBack.SetCallBack_FadeCheck( new ComDisp2DDefaultCallBack.Call_FadeCheck( this.FadeCheck ) );
		m_CallBack.SetCallBack_PlaySound( new ComDisp2DDefaultCallBack.Call_PlaySound( this.PlaySound ) );
		m_CallBack.SetCallBack_TouchManager( new ComDisp2DDefaultCallBack.Call_TouchManager( this.TouchManager ) );
		m_CallBack.SetCallBack_TradeDisp_View(
			new ComDisp2DDefaultCallBack.CallBackType_Req_TradeDisp_View( this.Req_TradeDisp_View ) ,
			new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp( this.IsBusy_TradeDisp_View ) );

		//----
		m_TradeDisp_View = new TradeDispView( a_workdata , m_CallBack , LayoutDataTool.GetLayer( 0 , Render2DManager.eLayer.BOTTOM ) );
		m_TradeDisp_View.InitStart();
		m_TradeDisp_View_Flag = false;

	}
	
	public void Release(){
		
		//----
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		m_CallBack.UnSetCallBack_TradeDisp_View();

		//----
		m_TradeDisp_View.SetFinish();
		m_TradeDisp_View = null;
		m_TradeDisp_View_Flag = false;
		
		//----
		m_CallBack = null;
		
		m_VillageSoundMain = null;

		m_TouchManager = null;
		
	}
	
	public void ContGuiMain(){
		
		//Dispの調停;
		if( m_TradeDisp_View_Flag == true && m_TradeDisp_View != null ){
			m_TradeDisp_View.ContGuiMain();
		}
		
	}

	public void ContMain( bool a_uic_flag ){//引数については排他制御のためにタッチユーティリティから飛んでくる;
		
		//タッチユーティリティ関連は先に終わらせておかないとコンテンツを呼ぶと音が掛かってくる;
		
		//通信関連の動作対応;
		if( m_CallBack != null ){
			// Network work runs first, then the view, then the touch manager, whose touch list is
			// cleared right after its Update so every frame starts from an empty list.
			m_CallBack.ContNetMain();
		}

		//Dispの調停;
		if( m_TradeDisp_View_Flag == true && m_TradeDisp_View != null ){
			m_TradeDisp_View_Flag = m_TradeDisp_View.ContMain(
				a_uic_flag
			);
		}

		//タッチマネージャ関連の動作対応;
		if( m_TouchManager != null && m_TouchManager_UpdateFlag == true ){
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
		
	}

	public void FadeCheck( bool a_in , string a_fade_key , ref bool a_out_result ){
		if( a_in == true ){
			// When fading in with an error-page request pending, the result is left as the caller
			// set it, in either mode.
			if( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ){
				return;
			}
		}
		
		// Only Scene mode sets the result: FADEKEY_VIEW when fading in, FADEKEY_FADEOUT when
		// fading out; other keys and Window mode leave it unchanged.
		if( m_Mode == eMode.Scene ){
			if( a_in == true ){
				switch( a_fade_key ){
					case "FADEKEY_VIEW":
						a_out_result = true;
						break;
				}
			}else{
				switch( a_fade_key ){
					case "FADEKEY_FADEOUT":
						a_out_result = true;
						break;
				}
			}
		}
	}
	
	public void PlaySound( CallBackSoundData a_sounddata ){
		if( a_sounddata != null ){
			a_sounddata.Play( m_VillageSoundMain );
		}
	}


}
