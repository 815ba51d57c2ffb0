/*
 * Wraps a LayoutScreen holding a single return button, drawn as a back button or a small close
 * button chosen at construction. InitStart loads the matching layout and creates the button, whose
 * tap calls Req_ReturnButton on the callback. While the screen is displayed and taking input,
 * ContMain also turns the Android back key into the same request. SetDisp shows or hides the
 * screen and enables or disables the button with it. ChangeEvent lets a screen replace the tap
 * handler. Init, per-frame update and disable follow the LayoutScreen state cycle.
 */
using System.Xml.Serialization;

//==================================================================================
//!< 戻るボタンのレイアウトデータ
//==================================================================================
public class LayoutDataReturnButton : IComDispLayoutDataInterface
{
	//------------------------------------------
	public enum ButtonType
	{
		/// <summary>
		/// Back and CloseS differ only in layout file and button image; both use the same handler,
		/// sound and collector key.
		/// </summary>
		Back,
		CloseS,
	};

	private LayoutScreen			m_LayoutScreen;				//!< レイアウトスクリーン
	private ILayoutDataReturnButton	m_CallBack;					//!< コールバック
	private ILayoutDataWorkData		m_WorkData;					//!< ワークデータ
	private string					m_MyClassName = string.Empty;

	/// <summary>
	/// Created in InitStart. SetDisp, ChangeEvent and the display branch of ContMain all use it, so
	/// InitStart must run first.
	/// </summary>
	private LayoutImageButton	m_ReturnButton_LayoutImageButton;
	private ButtonType			m_ButtonType;

	//==============================================================================
	// レイアウトデータ
	//============================================================================
	// デストラクタではこれは呼べない
	public LayoutDataReturnButton( ILayoutDataWorkData a_workdata
								, ILayoutDataReturnButton a_callback
								, Render2DManager.eLayer a_layer
								, LayoutItemCollector a_layoutitemcollector
								, Layout2TouchManager a_touchmanager
								, ButtonType a_buttontype
								, string a_classname
								)
	{
		m_WorkData = a_workdata;

		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );

		m_CallBack = a_callback;

		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,CollectorEventCallBack);

		m_ButtonType = a_buttontype;

		m_MyClassName = a_classname;
	}

	private void InitSetFinishClear()
	{
		// Called from the constructor, SetFinish and InitStart so that each run starts without the
		// previous button.
		InstanceDeleter.SetFinish( ref m_ReturnButton_LayoutImageButton );
	}

	public LayoutScreen GetLayoutScreen()
	{
		return( m_LayoutScreen );
	}

	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();

		InitSetFinishClear();
	}

	public void SetInput( bool a_flag )
	{
		m_LayoutScreen.SetInput( a_flag );
	}

	public void SetMustDisableEvent( bool a_flag )
	{
		m_LayoutScreen.SetMustDisableEvent( a_flag );
	}

	//==============================================================================
	// 初期化
	//============================================================================
	public void InitStart()
	{
		InitSetFinishClear();

		// Only the layout name differs between the two cases.
		switch( m_ButtonType )
		{
		case ButtonType.Back:
			// レイアウト生成
			m_LayoutScreen.InitStart(
				"common_hd_bt_back_layout",
				new string[]{ "common_hd_pack" },
				new string[]{ "common_hd_pack_uvlist" },
				LayoutScreen.GuiType.Off
			);
			break;
		case ButtonType.CloseS:
			// レイアウト生成
			m_LayoutScreen.InitStart(
				"common_hd_bt_close_s_layout",
				new string[]{ "common_hd_pack" },
				new string[]{ "common_hd_pack_uvlist" },
				LayoutScreen.GuiType.Off
			);
			break;
		}

		// Adds a scroll sub-layout with every name null and index -1, before the button is
		// created.
		m_LayoutScreen.AddScrollSubLayout(
			null,
			null,
			null,
			null,
			null,
			LayoutScreen.GuiType.Off,
			-1
		);

		// レイアウト生成
		switch( m_ButtonType )
		{
		case ButtonType.Back:
			// The tap handler is cbButtonBack, with the NO sound.
			m_ReturnButton_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
				null,
				null,
				"btn_common_hd_bt_back",
				"btn",
				true,
				cbButtonBack,
				new CallBackSoundData( ComSound.eSeList.NO ),
				"RETURNBUTTON"
			);
			// The collector key is the caller's class name plus .ReturnButton.
			m_ReturnButton_LayoutImageButton.RegToLayoutItemCollector( m_MyClassName + ".ReturnButton" );
			break;
		case ButtonType.CloseS:
			m_ReturnButton_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
				null,
				null,
				"btn_common_hd_bt_close_s",
				"btn",
				true,
				cbButtonBack,
				new CallBackSoundData( ComSound.eSeList.NO ),
				"RETURNBUTTON"
			);
			m_ReturnButton_LayoutImageButton.RegToLayoutItemCollector( m_MyClassName + ".ReturnButton" );
			break;
		}
	}

	public bool IsInitNow()
	{
		return( m_LayoutScreen.IsInitNow() );
	}

	//==============================================================================
	// 終了処理開始
	//============================================================================
	public void DisableStart( bool a_fadeout, int a_delay_count )
	{
		m_LayoutScreen.DisableStart( a_fadeout, a_delay_count );
	}

	public bool IsDisableNow()
	{
		return( m_LayoutScreen.IsDisableNow() );
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	public void ContMain( bool a_uic_flag )
	{
		bool l_inittrance_flag = a_uic_flag;

		//--------------------------------------------------------------
		// GUI を表示していた最後のコンテキストモードを保持しておく
		bool l_lastguidispmode = false;

		// When the ref flag comes back false, the init or disable phase ends at once. The screen
		// update after the switch runs every frame.
		switch( m_LayoutScreen.GetContMainState( ref l_lastguidispmode ) )
		{
			case LayoutScreen.ContMainState.InitNow:
				if( l_lastguidispmode == false )
				{
					// 基本的に１回実行すれば良い
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;
			
			case LayoutScreen.ContMainState.DisableNow:
				if( l_lastguidispmode == false )
				{
					// 基本的に１回実行すれば良い
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;

			case LayoutScreen.ContMainState.DispNow:
				// 独自
				if( m_LayoutScreen.IsInput() &&
					m_ReturnButton_LayoutImageButton.IsActive() !=  false )
				{
					// The back key is checked only while the screen takes input and the button is
					// active, so a hidden or disabled button ignores it as well.
					bool l_sysKey = false;
					if (TouchInput.GetAndroidBack())
					{
						l_sysKey = true;
					}
					if( l_sysKey )
					{
						// Calls the callback directly rather than through the button's handler, so
						// a handler set by ChangeEvent does not change what the back key does.
						m_CallBack.Req_ReturnButton();
					}
				}
				break;
		}

		// 更新
		m_LayoutScreen.ContMain( l_inittrance_flag, true );
	}

	//============================================================================
	// レイアウト上で設定したイベント実行時に呼ばれるコールバック処理
	//============================================================================
	public bool CollectorEventCallBack( string a_eventname, long a_value )
	{
		// Always true, so every layout event is treated as handled.
		return(true);	// 処理を行ったらtrue
	}

	//============================================================================
	//! レイヤーの変更
	//============================================================================
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}

	//============================================================================
	//! 表示設定
	//============================================================================
	public void SetDisp( bool a_disp )
	{
		// 表示設定したのかフラグ
		if( a_disp == false )
		{	// 表示しない
			m_LayoutScreen.SetDispOff();
		}
		else
		{	// 表示する、ただし初表示か判定
			// The button flags are set below on every call, whatever SetDisp returns.
			if( m_LayoutScreen.SetDisp() == true
			){
			}
		}

		// ここからはレイアウトデータマネージャーの知らない場所
		if(a_disp) {
			m_ReturnButton_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true, null );
		} else {
			// Hiding clears all three flags, so the active check in ContMain also blocks the back
			// key while hidden.
			m_ReturnButton_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false, null );
		}
	}

	//==========================================
	// コールバック    
	//==========================================
		
	private void cbButtonBack()
	{
			// The default tap handler, until ChangeEvent replaces it.
			m_CallBack.Req_ReturnButton();
	}

	// 各画面にて、処理条件を変更する
	public void ChangeEvent(BaseUIC.UICEventerCall a_eventcall, CallBackSoundData a_sounddata, CallBackSoundData a_sounddata_warning) {
		// Replaces the button's handler and its normal and warning sounds. The button must already
		// exist, so call this only after InitStart.
		m_ReturnButton_LayoutImageButton.ChangeEvent( a_eventcall, a_sounddata, a_sounddata_warning );
	}
}
