/*
 * Wraps a LayoutScreen that shows one item icon, picked by number from a UV texture list. The
 * constructor creates the screen on the given layer and links it to the item collector. InitStart
 * loads the layout and creates the image view. ContMain is then called each frame to move the
 * screen through its init, display and disable states. SetDisp shows or hides the screen and sets
 * the icon. SetFinish and InitStart both release the image view first, so InitStart can run again
 * after a finish.
 */
using System.Xml.Serialization;

//==================================================================================
//!< アイコンのレイアウトデータ
//==================================================================================
public class LayoutDataItemIcon : IComDispLayoutDataInterface
{
	public const string		s_MyClassName = "LayoutDataItemIcon";

	private LayoutScreen			m_LayoutScreen;					//!< レイアウトスクリーン
	private ILayoutDataItemIcon		m_CallBack;						//!< コールバック
	private ILayoutDataWorkData		m_WorkData;						//!< ワークデータ

	/// <summary>
	/// The image view only exists after InitStart, and SetDisp(true) uses it directly, so InitStart
	/// must come first.
	/// </summary>
	private LayoutImageView		m_ItemIcon_LayoutImageView;

	//==============================================================================
	// レイアウトデータ
	//============================================================================
	// デストラクタではこれは呼べない
	public LayoutDataItemIcon( ILayoutDataWorkData a_workdata
							, ILayoutDataItemIcon a_callback
							, Render2DManager.eLayer a_layer
							, LayoutItemCollector a_layoutitemcollector
							, Layout2TouchManager a_touchmanager
							)
	{
		m_WorkData = a_workdata;

		// This runs before the screen is created; it only touches the image view field.
		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );

		m_CallBack = a_callback;

		// Collector events go to CollectorEventCallBack, which reports every event as handled.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,CollectorEventCallBack);
	}

	/// <summary>
	/// The constructor, SetFinish and InitStart all call this to release the image view through
	/// InstanceDeleter.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish( ref m_ItemIcon_LayoutImageView );
	}

	public LayoutScreen GetLayoutScreen()
	{
		return(m_LayoutScreen);
	}

	public void SetFinish()
	{
		// The screen is finished first, and then the view taken from it is released.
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

		// Loads the layout with one texture pack and its UV list, with the GUI type set to Off.
		m_LayoutScreen.InitStart(
			"sel_list_slot_item_layout",
			new string[]{ "sel_unit_slot_pack" },
			new string[]{ "sel_unit_slot_pack_uvlist" },
			LayoutScreen.GuiType.Off
		);

		m_ItemIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			null,
			null,
			null,
			"dummy_sel_list_item",
			true
		);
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

		// GetContMainState also fills l_lastguidispmode. When it comes back false, the init or
		// disable phase is ended at once instead of being waited on. The LayoutScreen update after
		// the switch runs every frame, in every state.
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
		// Always returns true, so every layout event counts as handled and its name and value are
		// ignored.
		return( true );	// 処理を行ったらtrue
	}

	//============================================================================
	//レイヤーの変更
	//============================================================================
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}

	//============================================================================
	//表示設定
	//============================================================================
	public void SetDisp( bool a_disp, long a_iconno )
	{
		// 表示設定したのかフラグ
		if( a_disp == false )
		{	// 表示しない
			// Hiding only turns the screen off; the icon texture is left as it was.
			m_LayoutScreen.SetDispOff();
		}
		else
		{	// 表示する、ただし初表示か判定
			// Showing goes on to set the icon whatever SetDisp returns. a_iconno selects the entry
			// in the com_item_ico_xxx UV list, and it is applied on every show, not only the
			// first.
			if( m_LayoutScreen.SetDisp() == true
			){
			}
		}

		// ここからはレイアウトデータマネージャーの知らない場所
		if(a_disp)
		{
			// アイコンNoを反映
			m_ItemIcon_LayoutImageView.SetUvTexture(
				StaticTexturePackage.GetLayoutUvTextureData( "com_item_ico_xxx" ),
				a_iconno,
				true
			);
		}
		else
		{
		}
	}
}
