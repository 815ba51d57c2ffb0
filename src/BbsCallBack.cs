
/// <summary>
/// Hosts the bulletin board's two display pages, a thread list and a comment-writing list, and
/// connects both to a shared ComDisp2DDefaultCallBack. Init creates that callback object and
/// registers this instance's methods with it for fade checks, sound, touch-manager lookup and page
/// start and busy queries. It then builds and initializes both pages. A page runs only after its
/// Req_ method succeeds. From then on, ContMain and ContGuiMain update it each frame until the
/// page's own ContMain returns false. Release unregisters everything and finishes both pages, so
/// the expected order is constructor, Init, per-frame calls, then Release.
/// </summary>
public class BbsCallBack
{
	/// <summary>
	/// In Scene mode FadeCheck can approve fades; in Window mode every fade result is left
	/// unchanged.
	/// </summary>
	public enum eMode		//呼び出されるモード.
	{
		Scene,		//シーン実行.
		Window,		//Window実行.
	}
	private eMode					m_Mode;

	//SCENE/WINDOW共通の処理群.
	private ComDisp2DDefaultCallBack		m_CallBack;
	private VillageSoundMain				m_VillageSoundMain;
	private Layout2TouchManager				m_TouchManager;			//特定表示物に使わせたいタッチマネージャ.
	/// <summary>
	/// When true, ContMain updates the touch manager and clears its touch-check list each frame,
	/// after the pages have run.
	/// </summary>
	private bool							m_TouchManager_UpdateFlag;	//タッチマネージャの更新をここで行うかのフラグ.
	
	//以下は実体があるページ処理群.それぞれbool値を持つのは実行中であるかのフラグ.
	private BbsDispThreadListMenu						m_BbsDisp_ThreadListMenu;
	/// <summary>
	/// Each _Flag field is true while its page is running. It is set by a successful Req_ call and
	/// cleared when the page's ContMain returns false, or by Init and Release.
	/// </summary>
	private	bool										m_BbsDisp_ThreadListMenu_Flag;
	private BbsDispWriteCommentListMenu					m_BbsDisp_WriteCommentListMenu;
	private	bool										m_BbsDisp_WriteCommentListMenu_Flag;

	public	BbsCallBack( eMode a_mode )
	{
		m_Mode = a_mode;
		m_CallBack = null;
		m_VillageSoundMain = null;
		m_TouchManager = null;
		//以下は実体があるページ処理群.それぞれbool値を持つのは実行中であるかのフラグ.
		m_BbsDisp_ThreadListMenu = null;
		m_BbsDisp_ThreadListMenu_Flag = false;
		m_BbsDisp_WriteCommentListMenu = null;
		m_BbsDisp_WriteCommentListMenu_Flag = false;
	}
	//-------------------------------------------------------------------------.
	// [TouchManager] コールバック.
	//-------------------------------------------------------------------------.
	public void TouchManager( ref Layout2TouchManager a_touchmanager )
	{
		// Hands out the manager given to Init; before Init or after Release this yields null.
		a_touchmanager = m_TouchManager;
	}

	public bool IsBusy_Net()
	{
		// Delegates to the shared callback object, so it is only usable between Init and Release.
		return m_CallBack.IsBusy_Net();
	}
	
	//-------------------------------------------------------------------------.
	// [BbsDispThreadListMenu] コールバック.
	//-------------------------------------------------------------------------.
	public bool Req_BbsDisp_ThreadListMenu( CallBackResultData a_resultdata )
	{
		//スレッド メニュー画面.
		if( m_BbsDisp_ThreadListMenu != null )
		{
			// The flag is raised only if the page accepts the start. A refused start or a missing
			// page returns false and leaves the flag unchanged.
			if( m_BbsDisp_ThreadListMenu.DispStart( a_resultdata ) == true )
			{
				m_BbsDisp_ThreadListMenu_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	//-------------------------------------------------------------------------.
	public bool IsBusy_BbsDisp_ThreadListMenu( bool a_complete_stop )
	{
		// A missing page counts as not busy.
		if( m_BbsDisp_ThreadListMenu != null )
		{
			if( m_BbsDisp_ThreadListMenu.IsBusy( a_complete_stop ) == true )
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	//-------------------------------------------------------------------------.
	public void MustDisableEvent_BbsDisp_ThreadListMenu( bool a_flag )
	{
		if( m_BbsDisp_ThreadListMenu != null )
		{
			m_BbsDisp_ThreadListMenu.SetMustDisableEvent( a_flag );
		}
		else
		{
		}
	}
	
	//-------------------------------------------------------------------------.
	// [BbsDispWriteCommentListMenu] コールバック.
	//-------------------------------------------------------------------------.
	public bool Req_BbsDisp_WriteCommentListMenu( CallBackResultData a_resultdata, int a_data_listindex )
	{
		//スレッド書き込み メニュー画面.
		if( m_BbsDisp_WriteCommentListMenu != null )
		{
			// a_data_listindex is passed through to the page unchanged.
			if( m_BbsDisp_WriteCommentListMenu.DispStart( a_resultdata, a_data_listindex ) == true )
			{
				m_BbsDisp_WriteCommentListMenu_Flag = true;
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	//-------------------------------------------------------------------------.
	public bool IsBusy_BbsDisp_WriteCommentListMenu( bool a_complete_stop )
	{
		if( m_BbsDisp_WriteCommentListMenu != null )
		{
			if( m_BbsDisp_WriteCommentListMenu.IsBusy( a_complete_stop ) == true )
			{
				return true;
			}
		}
		else
		{
		}
		return false;
	}
	//-------------------------------------------------------------------------.
	public void MustDisableEvent_BbsDisp_WriteCommentListMenu( bool a_flag )
	{
		if( m_BbsDisp_WriteCommentListMenu != null )
		{
			m_BbsDisp_WriteCommentListMenu.SetMustDisableEvent( a_flag );
		}
		else
		{
		}
	}
	//-------------------------------------------------------------------------.
	
	public void Init( BbsTool.BbsWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain )
	{
		m_VillageSoundMain = a_villagesoundmain;
		
		//タッチマネージャの指定.
		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		// The touch manager is switched on only when this class is also responsible for updating
		// it in ContMain.
		if( a_touchmanager_updateflag == true )
		{
			m_TouchManager.Enable = true;
		}
		//コールバック処理の初期化.
		m_CallBack = new ComDisp2DDefaultCallBack();
		//LayoutItemCollectorの指定.
		m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
		//-----------------------------------------------------------------.
		//フェードチェック.
		m_CallBack.SetCallBack_FadeCheck( new ComDisp2DDefaultCallBack.Call_FadeCheck(this.FadeCheck ) );
		//-----------------------------------------------------------------.
		//音再生.
		m_CallBack.SetCallBack_PlaySound( new ComDisp2DDefaultCallBack.Call_PlaySound( this.PlaySound ) );
		//-----------------------------------------------------------------.
		//TouchManager.
		m_CallBack.SetCallBack_TouchManager( new ComDisp2DDefaultCallBack.Call_TouchManager( this.TouchManager ) );
		//-----------------------------------------------------------------.
		//スレッド メニュー画面.
		m_CallBack.SetCallBack_BbsDisp_ThreadListMenu
		(
			new ComDisp2DDefaultCallBack.CallBackType_Req_BbsDisp_ThreadListMenu( this.Req_BbsDisp_ThreadListMenu ),
			new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp( this.IsBusy_BbsDisp_ThreadListMenu )
		);
		// Both pages get the same work data and the same callback object, and both are placed on
		// the bottom layer returned by LayoutDataTool.GetLayer(0, ...).
		m_BbsDisp_ThreadListMenu = new BbsDispThreadListMenu( a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM) );
		m_BbsDisp_ThreadListMenu.InitStart();
		// The page is initialized but not marked as running, so ContMain ignores it until
		// Req_BbsDisp_ThreadListMenu succeeds.
		m_BbsDisp_ThreadListMenu_Flag = false;
		//-----------------------------------------------------------------.
		//コメント作成.
		m_CallBack.SetCallBack_BbsDisp_WriteCommentListMenu
		(
			new ComDisp2DDefaultCallBack.CallBackType_Req_BbsDisp_WriteCommentListMenu( this.Req_BbsDisp_WriteCommentListMenu ),
			new ComDisp2DDefaultCallBack.CallBackType_IsBusy_Disp( this.IsBusy_BbsDisp_WriteCommentListMenu )
		);
		m_BbsDisp_WriteCommentListMenu = new BbsDispWriteCommentListMenu( a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM) );
		m_BbsDisp_WriteCommentListMenu.InitStart();
		m_BbsDisp_WriteCommentListMenu_Flag = false;
	}
	/// <summary>
	/// Release dereferences the callback object and both pages, so it needs a prior Init.
	/// Afterwards every field except m_Mode and m_TouchManager_UpdateFlag is null or false.
	/// </summary>
	public void Release()
	{
		m_CallBack.UnSetLayoutItemCollector();	//Layoutを先に外す必要がある.
		//-----------------------------------------------------------------.
		//フェードチェック.
		m_CallBack.UnSetCallBack_FadeCheck();
		//-----------------------------------------------------------------.
		//音再生.
		m_CallBack.UnSetCallBack_PlaySound();
		//-----------------------------------------------------------------.
		//TouchManager.
		m_CallBack.UnSetCallBack_TouchManager();
		//-----------------------------------------------------------------.
		//スレッド メニュー画面.
		m_CallBack.UnSetCallBack_BbsDisp_ThreadListMenu();
		m_BbsDisp_ThreadListMenu.SetFinish();	//イベントハンドルを外す必要がある.
		m_BbsDisp_ThreadListMenu = null;
		m_BbsDisp_ThreadListMenu_Flag = false;
		//-----------------------------------------------------------------.
		//コメント作成.
		m_CallBack.UnSetCallBack_BbsDisp_WriteCommentListMenu();
		m_BbsDisp_WriteCommentListMenu.SetFinish();	//イベントハンドルを外す必要がある.
		m_BbsDisp_WriteCommentListMenu = null;
		m_BbsDisp_WriteCommentListMenu_Flag = false;
		m_CallBack = null;
		
		m_VillageSoundMain = null;
		m_TouchManager = null;
	}
	public void ContGuiMain()
	{
		//スレッド メニュー画面.
		if( m_BbsDisp_ThreadListMenu_Flag == true )
		{
			if( m_BbsDisp_ThreadListMenu != null )
			{
				m_BbsDisp_ThreadListMenu.ContGuiMain();
			}
			else
			{
			}
		}
		//コメント作成.
		if( m_BbsDisp_WriteCommentListMenu_Flag == true )
		{
			if( m_BbsDisp_WriteCommentListMenu != null )
			{
				m_BbsDisp_WriteCommentListMenu.ContGuiMain();
			}
			else
			{
			}
		}
	}
	public void ContMain( bool a_uic_flag )
	{
		bool uic_flag = a_uic_flag;
		
		//コールバックのネットが動いていれば更新.
		if( m_CallBack != null )
		{
			// Network processing runs first in each frame, before either page is updated.
			m_CallBack.ContNetMain();
		}
		
		//スレッド メニュー画面.
		if( m_BbsDisp_ThreadListMenu_Flag == true )
		{
			if( m_BbsDisp_ThreadListMenu != null )
			{
				//表示物自身は戻り値で実行終了フラグを返す.
				m_BbsDisp_ThreadListMenu_Flag = m_BbsDisp_ThreadListMenu.ContMain( uic_flag );
			}
			else
			{
			}
		}
		//コメント作成.
		if( m_BbsDisp_WriteCommentListMenu_Flag == true )
		{
			if( m_BbsDisp_WriteCommentListMenu != null )
			{
				//表示物自身は戻り値で実行終了フラグを返す.
				m_BbsDisp_WriteCommentListMenu_Flag = m_BbsDisp_WriteCommentListMenu.ContMain( uic_flag );
			}
		}
		

		
		//TouchManagerのアップデートが必要なら更新.
		if( ( m_TouchManager != null )&&( m_TouchManager_UpdateFlag == true ) )
		{
			// Update runs after both pages, and then the touch-check list is cleared so the next
			// frame starts with an empty list.
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
		
	}

	public void FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
	{
		// During a fade-in with an error-page jump pending, a_out_result is left as the caller set
		// it.
		if( ( a_in == true )&&( ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true ) )
		{
			//エラーページに強制移動するならフェードは禁止.
			return;
		}
		
		// Only two keys set the result: FADEKEY_VIEW on fade-in and FADEKEY_FADEOUT on fade-out.
		// Any other key, or Window mode, leaves a_out_result unchanged, so the caller's initial
		// value becomes the answer.
		if( m_Mode == eMode.Scene )
		{
			if( a_in == true )
			{
				//フェードイン前 フェード画面暗転後.
				switch( a_fade_key )
				{
				case "FADEKEY_VIEW":
					a_out_result = true;
					break;
				}
			}
			else
			{
				//フェードアウト前 フェードイン完了時.
				switch( a_fade_key )
				{
				case "FADEKEY_FADEOUT":
					a_out_result = true;
					break;
				}
			}
		}
		else
		{
		}
	}

	public void PlaySound( CallBackSoundData a_sounddata )
	{
		// A null sound request is ignored; otherwise it plays through the sound object given to
		// Init.
		if( a_sounddata != null )
		{
			a_sounddata.Play( m_VillageSoundMain );
		}
	}
}
