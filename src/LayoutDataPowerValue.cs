/*
 * Wraps a LayoutScreen that shows a single power value as formatted text, using one of three
 * layout variants chosen by ViewType at construction. The constructor builds the screen and links
 * it to the item collector. InitStart loads the chosen variant's layout, adds a scroll sub-layout
 * and creates the text view. ContMain is called each frame to step the screen through init,
 * display and disable. SetDisp shows or hides the screen and writes the value. After SetFinish
 * releases the text view, InitStart must run again before SetDisp.
 */
using System.Xml.Serialization;

//==================================================================================
//!< 戦力値のレイアウトデータ
//==================================================================================
public class LayoutDataPowerValue : IComDispLayoutDataInterface
{
	//------------------------------------------
	public enum ViewType
	{
		/// <summary>
		/// Each value picks its own layout file in InitStart; all three share the same texture pack
		/// and the same text view name.
		/// </summary>
		M,
		S,
		Top,
	};

	private LayoutScreen			m_LayoutScreen;				//!< レイアウトスクリーン
	private ILayoutDataPowerValue	m_CallBack;					//!< コールバック
	private ILayoutDataWorkData		m_WorkData;					//!< ワークデータ
	private string					m_MyClassName = string.Empty;

	/// <summary>
	/// Created in InitStart; SetDisp uses it without a check, so InitStart must come first.
	/// </summary>
	private LayoutTextView	m_Value_LayoutTextView;
	/// <summary>
	/// Fixed at construction; both switches in InitStart depend on it.
	/// </summary>
	private ViewType		m_ViewType;

	//==============================================================================
	// レイアウトデータ
	//============================================================================
	// デストラクタではこれは呼べない
	public LayoutDataPowerValue( ILayoutDataWorkData a_workdata
								, ILayoutDataPowerValue a_callback
								, Render2DManager.eLayer a_layer
								, LayoutItemCollector a_layoutitemcollector
								, Layout2TouchManager a_touchmanager
								, ViewType a_viewtype
								, string a_classname
								)
	{
		m_WorkData = a_workdata;

		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );

		m_CallBack = a_callback;

		// Collector events go to CollectorEventCallBack, which accepts every event.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,CollectorEventCallBack);

		m_ViewType = a_viewtype;

		m_MyClassName = a_classname;
	}

	private void InitSetFinishClear()
	{
		// Called from the constructor, SetFinish and InitStart so that each run starts without the
		// previous text view.
		InstanceDeleter.SetFinish( ref m_Value_LayoutTextView );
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

		// Only the layout name differs between the three cases.
		switch( m_ViewType )
		{
		// Mサイズ
		case ViewType.M:
			// レイアウト生成
			m_LayoutScreen.InitStart(
				"common_hd_total_m_layout",
				new string[]{ "common_hd_pack" },
				new string[]{ "common_hd_pack_uvlist" },
				LayoutScreen.GuiType.Off
			);
			break;
		// Sサイズ
		case ViewType.S:
			// レイアウト生成
			m_LayoutScreen.InitStart(
				"common_hd_total_s_layout",
				new string[]{ "common_hd_pack" },
				new string[]{ "common_hd_pack_uvlist" },
				LayoutScreen.GuiType.Off
			);
			break;
		// 上
		case ViewType.Top:
			// レイアウト生成
			m_LayoutScreen.InitStart(
				"common_hd_total_top_layout",
				new string[]{ "common_hd_pack" },
				new string[]{ "common_hd_pack_uvlist" },
				LayoutScreen.GuiType.Off
			);
			break;
		}

		// Adds a scroll sub-layout with every name null and index -1, after the main layout is
		// loaded and before the text view is created.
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
		switch( m_ViewType )
		{
		// Mサイズ
		case ViewType.M:
			// Every case binds the same tx_common_hd_total text in whichever layout was loaded.
			m_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
				null,
				null,
				null,
				"tx_common_hd_total",
				false
			);
			break;
		// Sサイズ
		case ViewType.S:
			m_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
				null,
				null,
				null,
				"tx_common_hd_total",
				false
			);
			break;
		// 上
		case ViewType.Top:
			m_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
				null,
				null,
				null,
				"tx_common_hd_total",
				false
			);
			break;
		}
	}

	public bool IsInitNow()
	{
		// Passes the screen's own init state through, so callers wait on it after InitStart.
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

		// When the ref flag comes back false, the init or disable phase is closed on the first
		// frame it is seen. The screen update after the switch runs every frame in every state.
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
		// Returning true marks every layout event as handled; nothing is done with the name or
		// value.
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
	public void SetDisp( bool a_disp, long a_value )
	{
		// 表示設定したのかフラグ
		if( a_disp == false )
		{	// 表示しない
			// Hiding turns the screen off, and the branch below also disables the text view.
			m_LayoutScreen.SetDispOff();
		}
		else
		{	// 表示する、ただし初表示か判定
			// The value is rewritten on every show, whatever SetDisp returns.
			if( m_LayoutScreen.SetDisp() == true
			){
			}
		}

		// ここからはレイアウトデータマネージャーの知らない場所
		if(a_disp)
		{
			// Re-enabled on each show because a hide disables it.
			m_Value_LayoutTextView.SetEnable( true );
			// a_value is boxed into the argument array as the only argument of the
			// TextFormat_Common_Simple_PowerValue format, so any long value is passed through
			// unchanged.
			m_Value_LayoutTextView.SetTextFormat(
				true,
				"TextFormat_Common_Simple_PowerValue",
				new object[]{
					a_value
				}
			);
		}
		else
		{
			// Matches the enable on show, so the text stays off while the screen is hidden.
			m_Value_LayoutTextView.SetEnable( false );
		}
	}
}
