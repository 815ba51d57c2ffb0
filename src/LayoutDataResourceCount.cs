/*
 * Wraps a LayoutScreen for one resource counter: a digit display, an icon, a plus button with a
 * looping effect, and a gain animation. SetDisp chooses which ComUser resource is tracked and sets
 * the icon and button. While the screen is displayed, ContMain reads that resource every frame and
 * moves the shown number toward it. It jumps at once in direct mode and otherwise moves in
 * shrinking steps. It plays the gain animation when the real count rises and animation mode is on.
 * The plus button passes the shop tab for the tracked resource to the callback.
 */
using System.Xml.Serialization;
using static BaseUIC;

//==================================================================================
//!< 資源数のレイアウトデータ
//==================================================================================
public class LayoutDataResourceCount : IComDispLayoutDataInterface
{
	//------------------------------------------
	public enum IconType
	{
		/// <summary>
		/// None matches no case in the switches here, so ContMain reads its count as 0, SetDisp
		/// sets no icon, and the plus button does nothing.
		/// </summary>
		None = 0,
		Material,
		Gold,
		Ryu,
	};

	private LayoutScreen			m_LayoutScreen;				//!< レイアウトスクリーン
	private ILayoutDataResourceCount	m_CallBack;				//!< コールバック
	private ILayoutDataWorkData		m_WorkData;					//!< ワークデータ
	private string					m_MyClassName = string.Empty;

	private LayoutImageNumber	m_Number_LayoutImageNumber;
	private LayoutImageButton	m_Decide_LayoutImageButton;
	private LayoutSwfView		m_Decide_LayoutSwfView;
	private LayoutSwfView		m_GetAnim_LayoutSwfView;
	private LayoutImageView		m_Icon_LayoutImageView;
	
	/// <summary>
	/// The resource being tracked; SetDisp sets it, and ContMain and cbButtonDecide read it.
	/// </summary>
	private IconType			m_IconType = IconType.Ryu;
	/// <summary>
	/// The number now on screen. It is -1 until SetDisp reads the resource, and is set back to -1
	/// on hide, which also stops the counting in ContMain unless direct mode is on.
	/// </summary>
	private long				m_LastCount = -1;
	/// <summary>
	/// The last real count ContMain saw. -1 means none yet, so the first reading after a reset
	/// never starts the gain animation.
	/// </summary>
	private long				m_RawCount = -1;
	/// <summary>
	/// When true, the shown number jumps straight to the real count, both in SetDisp and in
	/// ContMain.
	/// </summary>
	private bool				m_DirectMode;
	/// <summary>
	/// Turns on the gain animation; set only through SetDisp_AnimetionMode and cleared on init and
	/// finish.
	/// </summary>
	private bool				m_AnimetionMode;

	//==============================================================================
	// レイアウトデータ
	//============================================================================
	// デストラクタではこれは呼べない
	public LayoutDataResourceCount( ILayoutDataWorkData a_workdata
								, ILayoutDataResourceCount a_callback
								, Render2DManager.eLayer a_layer
								, LayoutItemCollector a_layoutitemcollector
								, Layout2TouchManager a_touchmanager
								, string a_classname
								)
	{
		m_WorkData = a_workdata;

		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );

		m_CallBack = a_callback;

		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,CollectorEventCallBack);

		m_MyClassName = a_classname;
	}

	private void InitSetFinishClear()
	{
		m_Number_LayoutImageNumber						= null;
		InstanceDeleter.SetFinish( ref m_Decide_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Decide_LayoutSwfView );
		InstanceDeleter.SetFinish( ref m_GetAnim_LayoutSwfView );
		InstanceDeleter.SetFinish( ref m_Icon_LayoutImageView );
		// Resets tracking so nothing is counted until SetDisp reads the resource again.
		m_IconType = IconType.Ryu;
		m_LastCount = -1;
		m_RawCount = -1;
		m_DirectMode = false;
		m_AnimetionMode = false;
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
		// Clears first so that views from an earlier run are released before new ones are created.
		InitSetFinishClear();

		// レイアウト生成
		m_LayoutScreen.InitStart(
			"common_hd_res_layout",
			new string[]{ "common_hd_pack" },
			new string[]{ "common_hd_pack_uvlist" },
			LayoutScreen.GuiType.Off
		);

		// レイアウト生成
		m_Number_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(
			null,
			null,
			null,
			new string[]{
				"com_numd_1",
				"com_numd_2",
				"com_numd_3",
				"com_numd_4",
				"com_numd_5",
				"com_numd_6",
				"com_numd_7",
			},
			StaticTexturePackage.GetLayoutUvTextureData( "com_numd_x" ),
			false
		);
		// The plus button calls cbButtonDecide and plays the YES sound.
		m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
			null,
			null,
			"btn_common_hd_prop_plus",
			"btn",
			true,
			new UICEventerCall( cbButtonDecide ),
			new CallBackSoundData( ComSound.eSeList.YES ),
			"DECIDE"
		);
		// Registered under the caller's class name plus .PlusButton, so instances given different
		// a_classname values get different collector keys.
		m_Decide_LayoutImageButton.RegToLayoutItemCollector( m_MyClassName + ".PlusButton" );
		m_Decide_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView( 
			null,
			null,
			null,
			"common_hd_pbtn_eff",
			"COMMON_HD_PBTN_EFF",
			true,
			typeof(nsCOMMON_HD.common_hd_anm_data.eCOMMON_HD_ANM_DATA),
			nsCOMMON_HD.common_hd_anm_data.AnmList,
			nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_HD_SWF_PACK
		);
		// The effect over the button loops labels 0 to 1 from creation on.
		m_Decide_LayoutSwfView.SetLabel_Loop(
			0,
			1
		);
		m_Decide_LayoutSwfView.Play_Loop();
		m_GetAnim_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView( 
			null,
			null,
			null,
			"get_anim",
			"COMMON_HD_GET_ANIM",
			true,
			typeof(nsCOMMON_HD.common_hd_anm_data.eCOMMON_HD_ANM_DATA),
			nsCOMMON_HD.common_hd_anm_data.AnmList,
			nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_HD_SWF_PACK
		);
		// The gain animation is set to play labels 0 to 1 once; only ContMain starts it.
		m_GetAnim_LayoutSwfView.SetLabel_Once(
			0,
			1
		);
		m_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
			null,
			null,
			null,
			"icon_common_hd_res",
			false
		);
		m_IconType = IconType.Ryu;
		m_LastCount = -1;
		m_RawCount = -1;
		m_DirectMode = false;
		m_AnimetionMode = false;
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

		// When the ref flag comes back false, the init or disable phase is closed at once. The
		// counting below runs only in the display state, and the screen update after the switch
		// runs every frame.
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
				if (m_LastCount >= 0 ||
					m_DirectMode)
				{
					// Counting runs only after SetDisp has taken a value, or always in direct
					// mode. l_newcount is the real count of the tracked resource.
					long l_newcount = 0;
					switch (m_IconType)
					{
					case IconType.Material:
						l_newcount = ComUser.MaterialRest;
						break;
					case IconType.Gold:
						l_newcount = ComUser.MoneyRest;
						break;
					case IconType.Ryu:
						l_newcount = ComUser.MagStoneRest;
						break;
					}
					if (m_LastCount != l_newcount)
					{
						if(m_DirectMode)
						{
							m_LastCount = l_newcount;
						}
						else
						{
							// A value derived from the target count, so the divisor below stays
							// the same while the target does not change. For non-negative counts
							// the divisor is between 5 and 9.
							long l_rand = ((l_newcount + 321) * 15437);
							long l_diff = l_newcount - m_LastCount;
							// Gaps under 10 close by 1 per frame, and larger gaps close by a
							// fraction of the gap. Example: shown 100, target 200 gives
							// (200+321)*15437 = 8042677, and %5 = 2, so the divisor is 7. The step
							// is 100/7 = 14, giving 114, then 126, and so on until the gap is
							// under 10. Since the divisor is at most 9, a gap of 10 or more always
							// moves by at least 1.
							if (-10 < l_diff && l_diff < 10)
							{
								if (l_diff < 0)
									m_LastCount -= 1;
								else
									m_LastCount += 1;
							}
							else
							{
								m_LastCount += (l_diff / (5 + (l_rand % 5)));
							}
						}

						// The digit view is updated only on frames where the shown number changed.
						m_Number_LayoutImageNumber.SetNumber(m_LastCount);
					}

					// 獲得演出開始
					if (m_RawCount >= 0 &&
						m_AnimetionMode &&
						m_RawCount < l_newcount)
					{
						// Plays only when the real count rose since the previous displayed frame
						// and animation mode is on; SetDisp disables it again.
						m_GetAnim_LayoutSwfView.SetEnable(true);
						m_GetAnim_LayoutSwfView.Play_Once();
					}
					// Stored on every displayed frame, so only a rise since the previous frame
					// triggers the animation.
					m_RawCount = l_newcount;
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
		return(true);	// 処理を行ったらtrue
	}

	//============================================================================
	//! レイヤーの変更
	//============================================================================
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}

	// 獲得演出モード設定
	public void SetDisp_AnimetionMode(bool a_animetionmode)
	{
		// Takes effect the next time ContMain sees the count rise.
		m_AnimetionMode = a_animetionmode;
	}

	//============================================================================
	//! 表示設定
	//============================================================================
	public void SetDisp( bool a_disp, IconType a_icontype, bool a_directmode )
	{
		// Set when the screen's SetDisp returns true, and then restarts the button effect loop
		// below.
		bool l_decideActive = false;

		// 表示設定したのかフラグ
		if( a_disp == false )
		{	// 表示しない
			m_LayoutScreen.SetDispOff();
		}
		else
		{	// 表示する、ただし初表示か判定
			if( m_LayoutScreen.SetDisp() == true
			){
				l_decideActive = true;
			}
		}
		// Direct mode is stored even when hiding, so it affects ContMain on later frames.
		m_DirectMode = a_directmode;

		if(a_disp)
		{
			m_IconType = a_icontype;
			m_Number_LayoutImageNumber.SetEnable( true );
			if (m_DirectMode ||
				m_LastCount == -1)
			{
				// Snaps the shown number to the real count on the first show after a hide or init,
				// and on every call in direct mode. Otherwise the number keeps rolling from where
				// it was.
				switch (a_icontype)
				{
				case IconType.Material:
					m_LastCount = ComUser.MaterialRest;
					break;
				case IconType.Gold:
					m_LastCount = ComUser.MoneyRest;
					break;
				case IconType.Ryu:
					m_LastCount = ComUser.MagStoneRest;
					break;
				}
				m_Number_LayoutImageNumber.SetNumber(m_LastCount);
			}
			else
			{
			}
			m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true, null );
			m_Decide_LayoutSwfView.SetEnable( true );
			if (l_decideActive==true) {
				m_Decide_LayoutSwfView.Play_Loop();
			}
			// The gain animation starts hidden; ContMain enables it when it sees a gain.
			m_GetAnim_LayoutSwfView.SetEnable( false );
			// UV entries 0, 1 and 2 of icon_common_hd_res_xxx are used for Material, Gold and Ryu.
			switch (a_icontype)
			{
			case IconType.Material:
				m_Icon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "icon_common_hd_res_xxx" ), 0, true );
				break;
			case IconType.Gold:
				m_Icon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "icon_common_hd_res_xxx" ), 1, true );
				break;
			case IconType.Ryu:
				m_Icon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "icon_common_hd_res_xxx" ), 2, true );
				break;
			}
		}
		else
		{
			// Marks the count as not taken, so the next show snaps to the real value and ContMain
			// stops counting meanwhile.
			m_LastCount = -1;
		}
	}
	//==========================================
	// コールバック    
	//==========================================
	private void cbButtonDecide()
	{
		// Maps the tracked resource to its shop tab and asks the callback to open it.
		switch (m_IconType)
		{
		case IconType.Material:
			m_CallBack.Req_Shop(ComShop.eTabType.MATERIAL);
			break;
		case IconType.Gold:
			m_CallBack.Req_Shop(ComShop.eTabType.GOLD);
			break;
		case IconType.Ryu:
			m_CallBack.Req_Shop(ComShop.eTabType.MAG_STONE);
			break;
		}
	}
}
