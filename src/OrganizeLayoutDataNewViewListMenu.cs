/// <summary>
/// Runs a paged, horizontally scrolling organize screen with twenty slots, four per page, which
/// makes five pages. Each slot has a pair of list items: a filled one and an empty one. SetDisp
/// places only one item of each pair in the scroll view. Callers construct the screen, call
/// InitStart to load the layout and create widgets, call SetDisp to show it, and then call ContMain
/// every frame. Page changes are only stored as requests. ContMain applies them later: it scrolls,
/// moves input to the visible page and recomputes the team power. ContMain also tracks the two drag
/// modes flagged in the shared work data and ends each one through the callback when the touch is
/// released.
/// </summary>
public class OrganizeLayoutDataNewViewListMenu : IComDispLayoutDataInterface
{
	/// <summary>
	/// Passed to the return button and power value views, and used as the registration key with the
	/// layout item collector in InitStart.
	/// </summary>
	public const string s_MyClassName = "OrganizeLayoutDataNewViewListMenu";

	private LayoutScreen				m_LayoutScreen;
	private IOrganizeLayoutDataNewViewListMenu		m_CallBack;
	private OrganizeTool.OrganizeWorkData m_WorkData;
	/// <summary>
	/// Indexed by slot. Slot i is on page i/4 at column i%4. SetDisp shows this item when the slot
	/// holds a weapon or character.
	/// </summary>
	private OrganizeLayoutDataNewViewListItemSet[]	m_LayoutData_NewViewListItemSet;
	/// <summary>
	/// Paired with the Set array by index. SetDisp shows this item instead when the slot's weapon
	/// and character save ids are both negative.
	/// </summary>
	private OrganizeLayoutDataNewViewListItemFree[]	m_LayoutData_NewViewListItemFree;
	private LayoutDataReturnButton			m_LayoutData_ReturnButton;
	private LayoutDataPowerValue			m_LayoutData_PowerValue;
	private OrganizeLayoutDataNewViewSelectItem		m_LayoutData_SelectItem;

	/// <summary>
	/// The widgets below are created in InitStart from named parts of the loaded layout and handed
	/// to InstanceDeleter.SetFinish by InitSetFinishClear. Other methods use them, so InitStart
	/// must have run first.
	/// </summary>
	private LayoutScrollView	m_ScrollView = null;
	private LayoutImageButton	m_SelectAll_LayoutImageButton = null;
	private LayoutImageButton	m_Support_LayoutImageButton = null;
	private LayoutImageButton	m_PageLeft_LayoutImageButton = null;
	private LayoutImageButton	m_PageRight_LayoutImageButton = null;
	private LayoutImageNumber	m_PageIndex_Base_LayoutImageNumber = null;
	private LayoutImageNumber	m_PageIndex_Value_LayoutImageNumber = null;
	private LayoutAbsolute		m_ConnectPoint_ReturnButton_LayoutAbsolute = null;
	private LayoutAbsolute		m_ConnectPoint_PowerValue_LayoutAbsolute = null;
	private LayoutImageView		m_DragLeaderIcon_LayoutImageView	= null;
	private LayoutSwfView m_Mark_LayoutSwfView;

	/// <summary>
	/// Width of one panel. A page is four panels, so page p starts at x = p*240*4 = p*960.
	/// </summary>
	private float		s_PanelWidth				= 240.0f;
	/// <summary>
	/// Page currently applied to scrolling and input. It stays -1 until ContMain applies its first
	/// request.
	/// </summary>
	private int			m_PageIndex					= -1;
	/// <summary>
	/// Page asked for by SetDisp or SetDisp_PageIndexRequest. ContMain acts whenever it differs
	/// from m_PageIndex.
	/// </summary>
	private int			m_PageIndex_Req				= -1;
	/// <summary>
	/// Page whose exact start ContMain retargets on the frame after a page change. -1 means no
	/// retarget is pending.
	/// </summary>
	private int			m_AdjustReq_PageIndex		= -1;

	public OrganizeLayoutDataNewViewListMenu( OrganizeTool.OrganizeWorkData a_workdata, IOrganizeLayoutDataNewViewListMenu a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager )
	{
		m_WorkData = a_workdata;
		InitSetFinishClear();
		
		m_LayoutScreen = new LayoutScreen( GetType().FullName, a_touchmanager );
		// The screen is given the layer range from a_layer up to NUM. SetLayer uses the same
		// range.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );

		m_CallBack = a_callback;

		// Twenty slots make five pages of four. The i/4 page math and the %5 wrap distance in
		// ContMain depend on this count.
		int panelcount = 20;

		LayoutScrollView layoutscrollview = m_LayoutScreen.GetLayoutScrollView();

		//物をタップして他へ動かせる自由スロットの演出
		int tempcount = 0;
		m_LayoutData_NewViewListItemFree = new OrganizeLayoutDataNewViewListItemFree[panelcount];
		m_LayoutData_NewViewListItemSet = new OrganizeLayoutDataNewViewListItemSet[panelcount];
		for ( int j = 0; j < m_LayoutData_NewViewListItemSet.Length; j++ )
		{
			//[j]		j%4は横軸
			m_LayoutData_NewViewListItemSet[j] = new OrganizeLayoutDataNewViewListItemSet( a_workdata, this, tempcount, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, (j%4)/*横軸*/ );
			// Both items of every pair are registered with the scroll view here. SetDisp later
			// decides which one is actually listed.
			layoutscrollview.LayoutDataItem_Regist( m_LayoutData_NewViewListItemSet[j] );
			tempcount ++;

			m_LayoutData_NewViewListItemFree[j] = new OrganizeLayoutDataNewViewListItemFree( a_workdata, this, tempcount, a_callback, a_layer, a_layoutitemcollector, a_touchmanager );
			layoutscrollview.LayoutDataItem_Regist( m_LayoutData_NewViewListItemFree[j] );
			tempcount ++;
		}

		//戻るボタン
		m_LayoutData_ReturnButton = new LayoutDataReturnButton( a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName );
		// Attached at the "common_hd_bt_home" part. InitStart also creates
		// m_ConnectPoint_ReturnButton_LayoutAbsolute from that part, and SetDisp enables it.
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_ReturnButton, null, null, "common_hd_bt_home" );

		//戦力
		m_LayoutData_PowerValue = new LayoutDataPowerValue( a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataPowerValue.ViewType.Top, s_MyClassName );
		// Attached at "common_hd_total_top", which is the same part as
		// m_ConnectPoint_PowerValue_LayoutAbsolute.
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_PowerValue, null, null, "common_hd_total_top" );

		//touchを置いて動かそうとすると出てくる下に出る同じキャラ
		m_LayoutData_SelectItem = new OrganizeLayoutDataNewViewSelectItem( a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer + 2), a_layoutitemcollector, a_touchmanager );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_SelectItem, null, null, (string)null );

		// Collector events for this screen are routed to CollectorEventCallBack below.
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector, CollectorEventCallBack );
	}

	/// <summary>
	/// Puts the page state back to "nothing applied" (-1) and passes every widget reference to
	/// InstanceDeleter.SetFinish. The constructor, InitStart and SetFinish call it, so each
	/// InitStart begins from the same state.
	/// </summary>
	private void  InitSetFinishClear()
	{
		m_PageIndex = -1;
		m_PageIndex_Req = -1;
		m_AdjustReq_PageIndex = -1;

		InstanceDeleter.SetFinish( ref m_ScrollView );
		InstanceDeleter.SetFinish( ref m_SelectAll_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Support_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_PageLeft_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_PageRight_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_PageIndex_Base_LayoutImageNumber );
		InstanceDeleter.SetFinish( ref m_PageIndex_Value_LayoutImageNumber );
		InstanceDeleter.SetFinish( ref m_ConnectPoint_ReturnButton_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_ConnectPoint_PowerValue_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_DragLeaderIcon_LayoutImageView	);
		InstanceDeleter.SetFinish( ref m_Mark_LayoutSwfView );
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	public void SetFinish()
	{
		// The screen is finished before the local widget references are cleared.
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

	/// <summary>
	/// スクリーン初期化
	/// </summary>
	public void InitStart()
	{
		// InitStart can run again after SetFinish. Clearing first drops the widgets from the
		// previous run before new ones are created.
		InitSetFinishClear();

		//レイアウトデータ・テクスチャを読み込む
		m_LayoutScreen.InitStart( "orga_layout", new string[]{ "orga_pack","common_num_pack" }, new string[]{ "orga_pack_uvlist","common_num_pack_uvlist" } );
        m_LayoutScreen.AddScrollSubLayout(null, null, null, "scr_orga", null);
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );

		//前準備
		m_PageIndex = -1;
		m_PageIndex_Req = -1;
		m_AdjustReq_PageIndex = -1;

		// Valid only after the scroll sublayout above has been added.
		m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
		// Items are laid out in a horizontal row. Drag and wheel are off, so the position changes
		// only through the SetTargetX calls in ContMain. The zero margin keeps page p at x =
		// p*960.
		m_ScrollView.SetSortType( nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_H );
		m_ScrollView.SetMouseDragFlag( false );
		m_ScrollView.SetMouseWheelFlag( false );
		m_ScrollView.SetScrollMargin( 0, 0, 0, 0 );

        // Each button's handler is one of the cbButton* methods at the end. The page buttons play
        // the CHANGE sound and the other two play YES.
        m_SelectAll_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_orga_sel_all", "btn", true, new BaseUIC.UICEventerCall(cbButtonSelectAll), new CallBackSoundData(ComSound.eSeList.YES), "SELECTALL");
		m_SelectAll_LayoutImageButton.RegToLayoutItemCollector( "OrganizeLayoutDataNewViewListMenu.SelectAll" );

        m_Support_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_orga_sel_sup", "btn", true, new BaseUIC.UICEventerCall(cbButtonSupport), new CallBackSoundData(ComSound.eSeList.YES), "SUPPORT");
		m_Support_LayoutImageButton.RegToLayoutItemCollector( "OrganizeLayoutDataNewViewListMenu.Support" );

        m_PageLeft_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_orga_unit_l", "btn", true, new BaseUIC.UICEventerCall(cbButtonPageLeft), new CallBackSoundData(ComSound.eSeList.CHANGE), "LEFT");
		m_PageLeft_LayoutImageButton.RegToLayoutItemCollector( "OrganizeLayoutDataNewViewListMenu.PrevPageButton" );

        m_PageRight_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_orga_unit_r", "btn", true, new BaseUIC.UICEventerCall(cbButtonPageRight), new CallBackSoundData(ComSound.eSeList.CHANGE), "RIGHT");
		m_PageRight_LayoutImageButton.RegToLayoutItemCollector( "OrganizeLayoutDataNewViewListMenu.NextPageButton" );

		{
			string[] add2 = { "com_numb_p1", "com_numb_p2" };
			// Together, these two numbers form the page label. SetDisp fills this one with the
			// page count and the value number with the 1-based current page.
			m_PageIndex_Base_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(null, null, null, add2, StaticTexturePackage.GetLayoutUvTextureData( "com_numb_x" ), false);
		}

		{
			string[] add2 = { "com_numb_c1", "com_numb_c2" };
			m_PageIndex_Value_LayoutImageNumber = m_LayoutScreen.CreateLayoutImageNumber(null, null, null, add2, StaticTexturePackage.GetLayoutUvTextureData( "com_numb_x" ), false);
		}

        // These anchors use the part names given to AddSubLayout in the constructor. SetDisp
        // enables them.
        m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_bt_home", true);

        m_ConnectPoint_PowerValue_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_total_top", true);

        // Created hidden. SetDisp_Change2 and SetDisp show it while Change2 is active, and
        // ContMain moves it with the touch.
        m_DragLeaderIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "ico_orga_lead", false);

        m_Mark_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(null, null, null, "common_mark_notice_l", "COMMON_MARK_NOTICE_L", false, typeof(nsCOMMON_MARK.common_mark_anm_data.eCOMMON_MARK_ANM_DATA), nsCOMMON_MARK.common_mark_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_MARK_SWF_PACK);
		// The notice mark starts its loop but stays hidden. Only SetDisp turns it on, and only
		// when its conditions hold.
		m_Mark_LayoutSwfView.SetLabel_Loop( 0, 1 );
		m_Mark_LayoutSwfView.Play_Loop();
		m_Mark_LayoutSwfView.SetEnable( false );
		m_Mark_LayoutSwfView.ReplaceImage( 0xda, 0xe0 );
		m_Mark_LayoutSwfView.ReplaceImage( 0xdb, -1 );
		m_Mark_LayoutSwfView.ReplaceImage( 0xdc, -1 );
		m_Mark_LayoutSwfView.ReplaceImage( 0xdd, -1 );
		m_Mark_LayoutSwfView.ReplaceImage( 0xde, -1 );
		m_Mark_LayoutSwfView.ReplaceImage( 0xdf, -1 );
	}

	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart( bool a_fadeout, int a_delay_count )
	{
		m_LayoutScreen.DisableStart( a_fadeout, a_delay_count );
	}

	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}
	/// <summary>
	/// Per-frame update. It finishes fade-in and fade-out states, applies page requests and tracks
	/// the drags. It then always ends by running the screen's own update.
	/// </summary>
	public void ContMain( bool a_uic_flag )
	{
		bool uic_flag = a_uic_flag;
		bool nowzone_by_diff = false;
        // nowzone_by_diff is filled by this call. The Init and Disable states end only on a frame
        // where it comes back false.
        switch (m_LayoutScreen.GetContMainState(ref nowzone_by_diff))
        {
			case LayoutScreen.ContMainState.InitNow:
				if ( nowzone_by_diff == false )
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;

			case LayoutScreen.ContMainState.DisableNow:
				if ( nowzone_by_diff == false )
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;

			case LayoutScreen.ContMainState.DispNow:
				// The change is applied once, on the first DispNow frame where the request
				// differs. After this, m_PageIndex equals the request, so the branch stops firing.
				if ( m_PageIndex != m_PageIndex_Req )
				{
					// 元にあったページの演出を止める リクエストのページだけ演出させる
					for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
					{
						// For example, slots 8 to 11 give page 2. Only those four Set items and
						// four Free items receive input, and every other slot has it turned off.
						int page_index = i/4;

						if ( page_index == m_PageIndex_Req )
						{
							m_LayoutData_NewViewListItemSet[i].SetInput( true );
						}
						else
						{
							m_LayoutData_NewViewListItemSet[i].SetInput( false );
						}
					}

					for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
					{
						int page_index = i/4;

						if ( page_index == m_PageIndex_Req )
						{
							m_LayoutData_NewViewListItemFree[i].SetInput( true );
						}
						else
						{
							m_LayoutData_NewViewListItemFree[i].SetInput( false );
						}
					}

					// スクロールする
					if ( m_PageIndex >= 0 )
					{
						// These are the forward and backward distances on a ring of five pages,
						// and they always add up to 5, so they can't tie. For 4→0: plus =
						// (0-4+5)%5 = 1 and minus = 4, so the target is 0*960-60 = -60. For 3→1:
						// plus = 3 and minus = 2, so the target is 960+60 = 1020.
						int move_dif_plus = (m_PageIndex_Req-m_PageIndex+5)%5;
						int move_dif_minus = (m_PageIndex-m_PageIndex_Req+5)%5;

						if ( move_dif_plus < move_dif_minus )
						{
							m_ScrollView.SetTargetX( m_PageIndex_Req*s_PanelWidth*4 - 60, false, 1 );//右にスワイプ
						}
						else
						{
							m_ScrollView.SetTargetX( m_PageIndex_Req*s_PanelWidth*4 + 60, false, 1 );//左にスワイプ
						}
						// The 60 px offset is left in place for now. The else branch below
						// retargets the exact page start on the next frame.
						m_AdjustReq_PageIndex = m_PageIndex_Req;
					}
					else
					{
						// The first application (m_PageIndex was -1) scrolls straight to the page
						// start, so no retarget is queued.
						m_ScrollView.SetTargetX( m_PageIndex_Req*s_PanelWidth*4, false, 1 );//直
						m_AdjustReq_PageIndex = -1;
					}
					m_PageIndex = m_PageIndex_Req;
					// The page label is 1-based.
					m_PageIndex_Value_LayoutImageNumber.SetNumber( m_PageIndex+1 );

					// 戦力
					if ( m_LayoutData_PowerValue != null )
					{
						// Per-slot stats for the four slots of the new page. Everything starts at
						// zero, so empty slots add nothing to the team value.
						long[]	cur_attack			= new long[4];
						long[]	cur_defence			= new long[4];
						long[]	cur_hp				= new long[4];
						long[]	cur_recover			= new long[4];
						long[]	cur_charalevel		= new long[4];
						long[]	cur_skillpoint		= new long[4];

						for ( int i = 0; i < 4; i++ )
						{
							cur_attack[i]		= 0;
							cur_defence[i]		= 0;
							cur_hp[i]			= 0;
							cur_recover[i]		= 0;
							cur_charalevel[i]	= 0;
							cur_skillpoint[i]	= 0;
						}
						long cur_powervalue_support	= 0;

						// サポート戦力計算
						long hp			= 0;
						long attack		= 0;
						long defence	= 0;
						long recover	= 0;
						long vs_human	= 0;
						long vs_dragon	= 0;
						long vs_beast	= 0;
						long vs_insect	= 0;
						// Support stats come from ComUser rather than the page, so they are the
						// same for every page.
						hp			= ComUser.GetSupportData( ParamSupport.Type.Hp ).m_Value;
						attack		= ComUser.GetSupportData( ParamSupport.Type.Attack ).m_Value;
						defence		= ComUser.GetSupportData( ParamSupport.Type.Defence ).m_Value;
						recover		= ComUser.GetSupportData( ParamSupport.Type.Recover ).m_Value;
						vs_human	= ComUser.GetSupportData( ParamSupport.Type.VsHuman ).m_Value;
						vs_dragon	= ComUser.GetSupportData( ParamSupport.Type.VsDragon ).m_Value;
						vs_beast	= ComUser.GetSupportData( ParamSupport.Type.VsBeast ).m_Value;
						vs_insect	= ComUser.GetSupportData( ParamSupport.Type.VsInsect ).m_Value;
						cur_powervalue_support = ParamWeapon.GetPowerValue_Support( hp, attack, defence, recover, vs_human, vs_dragon, vs_beast, vs_insect );

						// This guards against a negative requested page, which would otherwise
						// index m_OrganizeDataList with -1.
						if ( m_PageIndex >= 0 )
						{
							for ( int i = 0; i < 4; i++ )
							{
								// Indexed [page][column]. Here a slot counts as occupied when its
								// weapon or character master id is >= 0. SetDisp uses save ids for
								// the same kind of check.
								LayoutParam_WeaponAndChara cur_layoutparam_wac = m_WorkData.m_OrganizeDataList[m_PageIndex][i].m_Param_WAC;
								long cur_weaponmasterid = cur_layoutparam_wac.m_WeaponMasterId;
								long cur_charamasterid = cur_layoutparam_wac.m_CharaMasterId;
								if ( cur_weaponmasterid >= 0 || cur_charamasterid >= 0 )
								{
									cur_attack[i]		= ParamWeapon.CalcAttack_FacAndSupport( cur_layoutparam_wac.m_Weapon_Attack, (int)cur_layoutparam_wac.m_Weapon_Kind );
									cur_defence[i]		= ParamWeapon.CalcDefence_FacAndSupport( cur_layoutparam_wac.m_Weapon_Defense, (int)cur_layoutparam_wac.m_Weapon_Kind );
									cur_hp[i]			= ParamWeapon.CalcHp_FacAndSupport( cur_layoutparam_wac.m_Weapon_Hp, (int)cur_layoutparam_wac.m_Weapon_Kind );
									cur_recover[i]		= ParamWeapon.CalcRecover_FacAndSupport( cur_layoutparam_wac.m_Weapon_Recover, (int)cur_layoutparam_wac.m_Weapon_Kind );
									cur_charalevel[i]	= cur_layoutparam_wac.m_Chara_Level;
									// Reads skill id/level pairs 0, 1 and 2, so both lists need at
									// least three entries.
									cur_skillpoint[i]	= ParamWeapon.GetPowerValue_Skill(
										cur_layoutparam_wac.m_Weapon_SkillIdList[0],
										cur_layoutparam_wac.m_Weapon_SkillLevelList[0],
										cur_layoutparam_wac.m_Weapon_SkillIdList[1],
										cur_layoutparam_wac.m_Weapon_SkillLevelList[1],
										cur_layoutparam_wac.m_Weapon_SkillIdList[2],
										cur_layoutparam_wac.m_Weapon_SkillLevelList[2]
									 );
								}
							}
						}
						
						// The support power is added once for the whole team, not once per slot.
						m_LayoutData_PowerValue.SetDisp( true, ParamWeapon.GetPowerValue_Team( cur_attack, cur_defence, cur_hp, cur_recover, cur_charalevel, cur_skillpoint, cur_powervalue_support ) );
					}
				}
				else
				{
					// This runs on the DispNow frame right after a page change, because
					// m_PageIndex now equals the request. It retargets the exact page start once
					// and then clears the pending value.
					if ( m_AdjustReq_PageIndex >= 0 )
					{
						// スクロール終了したので強制的に位置を修正する
						m_ScrollView.SetTargetX( m_AdjustReq_PageIndex*s_PanelWidth*4, false, 6 );
						m_AdjustReq_PageIndex = -1;
					}
				}

				// チェンジ1制御
				if ( m_WorkData.m_Change1_Now == true )
				{
					MyTouchInfo cur_touch = new MyTouchInfo();

					GameInput.eTouchType cur_type = GameInput.GetTouchType( out cur_touch.x, out cur_touch.y );

					// These four touch types count as "still held". Any other type ends the drag
					// on this frame.
					if ( cur_type == GameInput.eTouchType.INPUT_START || cur_type == GameInput.eTouchType.INPUT_KEEP || cur_type == GameInput.eTouchType.INPUT_NOW || cur_type == GameInput.eTouchType.INPUT_DRG )
					{
						// 入力中
						m_LayoutData_SelectItem.SetDisp_Position( cur_touch.x-m_WorkData.m_Change1_Offset_X, cur_touch.y-m_WorkData.m_Change1_Offset_Y );
					}
					else
					{
						// 入力終了判定
						m_LayoutData_SelectItem.SetDisp( false );
					
						// A drop counts only when both the target page and the target position are
						// >= 0. They are then copied into the B fields for the callback to use.
						if ( m_WorkData.m_Change1_Target_PageIndex >= 0 && m_WorkData.m_Change1_Target_Position >= 0 )
						{
							m_WorkData.m_Change1_B_PageIndex = m_WorkData.m_Change1_Target_PageIndex;
							m_WorkData.m_Change1_B_Position = m_WorkData.m_Change1_Target_Position;
							m_CallBack.Req_PanelChangeEnd();
						}
						else
						{
							// No valid target: both A and B are reset to -1. Req_PanelChangeEnd is
							// still called, so the callback ends the drag either way.
							m_WorkData.m_Change1_A_PageIndex = -1;
							m_WorkData.m_Change1_A_Position = -1;
							m_WorkData.m_Change1_B_PageIndex = -1;
							m_WorkData.m_Change1_B_Position = -1;
							m_CallBack.Req_PanelChangeEnd();
						}
					}
				}

				// チェンジ2制御
				if ( m_WorkData.m_Change2_Now == true )
				{
					MyTouchInfo cur_touch = new MyTouchInfo();

					GameInput.eTouchType cur_type = GameInput.GetTouchType( out cur_touch.x, out cur_touch.y );

					if ( cur_type == GameInput.eTouchType.INPUT_START || cur_type == GameInput.eTouchType.INPUT_KEEP || cur_type == GameInput.eTouchType.INPUT_NOW || cur_type == GameInput.eTouchType.INPUT_DRG )
					{
						// 入力中
						m_DragLeaderIcon_LayoutImageView.SetOffsetPos( cur_touch.x-m_WorkData.m_Change2_Offset_X, cur_touch.y-m_WorkData.m_Change2_Offset_Y );
					}
					else
					{
						// 入力終了判定
						m_DragLeaderIcon_LayoutImageView.SetEnable( false );

						if ( m_WorkData.m_Change2_Target_PageIndex >= 0 && m_WorkData.m_Change2_Target_Position >= 0 )
						{
							m_WorkData.m_Change2_B_PageIndex = m_WorkData.m_Change2_Target_PageIndex;
							m_WorkData.m_Change2_B_Position = m_WorkData.m_Change2_Target_Position;
							m_CallBack.Req_LeaderChangeEnd();
						}
						else
						{
							m_WorkData.m_Change2_A_PageIndex = -1;
							m_WorkData.m_Change2_A_Position = -1;
							m_WorkData.m_Change2_B_PageIndex = -1;
							m_WorkData.m_Change2_B_Position = -1;
							m_CallBack.Req_LeaderChangeEnd();
						}
					}
				}
				break;
		}

		// Runs in every state, including states this switch doesn't handle, after the work above.
		m_LayoutScreen.ContMain( uic_flag, true );
	}
	/// <summary>
	/// Routes collector events to the slot items. It returns true for every event name except a
	/// rejected DragEnd, including names it doesn't recognise.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// The three gray-lock events are forwarded to all 40 items, both filled and empty.
		if ( a_eventname == "GetCommand_01_01_280_A_GrayLock" ||
		     a_eventname == "GetCommand_01_01_280_C_GrayLock" ||
		     a_eventname == "GetCommand_01_01_280_XXX_GrayLock" )
		{
			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].CollectorEventCallBack( a_eventname, a_value );
			}
			for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
			{
				m_LayoutData_NewViewListItemFree[i].CollectorEventCallBack( a_eventname, a_value );
			}
		}
		else
		if ( a_eventname == "GetCommand_01_01_280_XXX_DragStart" )
		{
			// Only the Set items receive DragStart.
			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].CollectorEventCallBack( a_eventname, a_value );
			}

		}
		else
		if ( a_eventname == "GetCommand_01_01_280_XXX_DragEnd" )
		{
			// DragEnd is refused (returns false) when the first leader position entry is 0. In
			// that case no item receives it.
			if ( m_WorkData.m_LeaderPosition[0] == 0 )
			{
				return false;
			}

			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].CollectorEventCallBack( a_eventname, a_value );
			}
		}
		return true;
	}

	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		// Uses the same layer range as the constructor.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}

	/// <summary>
	/// Starts or ends Change1 visuals on every slot and on the dragged copy. SetDisp re-syncs the
	/// copy from m_Change1_Now when the screen is shown again.
	/// </summary>
	public void SetDisp_Change1( bool a_start )
	{
		if ( a_start == true )
		{
			// スタートタイミング

			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].SetDisp_Change1( true );
			}
			for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
			{
				m_LayoutData_NewViewListItemFree[i].SetDisp_Change1( true );
			}

			m_LayoutData_SelectItem.SetDisp( true );
		}
		else
		{
			// エンドタイミング

			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].SetDisp_Change1( false );
			}
			for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
			{
				m_LayoutData_NewViewListItemFree[i].SetDisp_Change1( false );
			}
			m_LayoutData_SelectItem.SetDisp( false );
		}
	}
	/// <summary>
	/// Change2 counterpart. It toggles every slot and the leader drag icon instead of the select
	/// item.
	/// </summary>
	public void SetDisp_Change2( bool a_start )
	{
		if ( a_start == true )
		{
			// スタートタイミング
			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].SetDisp_Change2( true );
			}
			for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
			{
				m_LayoutData_NewViewListItemFree[i].SetDisp_Change2( true );
			}

			m_DragLeaderIcon_LayoutImageView.SetEnable( true );
		}
		else
		{
			// エンドタイミング
			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				m_LayoutData_NewViewListItemSet[i].SetDisp_Change2( false );
			}
			for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
			{
				m_LayoutData_NewViewListItemFree[i].SetDisp_Change2( false );
			}
			m_DragLeaderIcon_LayoutImageView.SetEnable( false );
		}
	}

	/// <summary>
	/// ページを変更する
	/// </summary>
	/// <param name="a_pageindex"></param>
	public void SetDisp_PageIndexRequest( int a_pageindex )
	{
		// This only records the request. ContMain applies it on its next DispNow frame, so if this
		// is called twice before then, only the last value is used.
		m_PageIndex_Req = a_pageindex;
	}

	/// <summary>
	/// 製造アイテムリスト全部
	/// </summary>
	/// <param name="a_disp"></param>
	/// <param name="a_pageindex"></param>
	public void SetDisp( bool a_disp, int a_pageindex )
	{
		// Hiding just turns the screen off. The page state and widget settings are kept for the
		// next show.
		if ( a_disp == false )
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			if ( m_LayoutScreen.SetDisp() == true )
			{
				// 表示できる準備ができた
			}
		}

		if ( a_disp == true )
		{
			// The requested page is applied later by ContMain. The input split and page label
			// below use the request directly so the first shown frame matches it.
			m_PageIndex_Req = a_pageindex;

			m_ScrollView.SetEnable( true );

			m_SelectAll_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			// The support button is shown only when this setting is > 0. The same setting also
			// gates the notice mark further down.
			if ( OtherSettingsData.m_SettingParams[19][2] > 0 )
			{
				m_Support_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			else
			{
				m_Support_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			m_PageLeft_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			m_PageRight_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );

			// The total shown is the number of pages in the work data.
			m_PageIndex_Base_LayoutImageNumber.SetNumber( m_WorkData.m_OrganizeDataList.Length );

			// Before any page has been applied, the label shows the requested page instead.
			if ( m_PageIndex >= 0 )
			{
				m_PageIndex_Value_LayoutImageNumber.SetNumber( m_PageIndex+1 );
			}
			else
			{
				m_PageIndex_Value_LayoutImageNumber.SetNumber( m_PageIndex_Req+1 );
			}

			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable( true );
			m_ConnectPoint_PowerValue_LayoutAbsolute.SetEnable( true );

			// The list is rebuilt on every show, with exactly one item per slot.
			m_ScrollView.RemoveAllItem();
			
			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				// For example, i = 13 gives position 1 and page 3. This needs m_OrganizeDataList
				// to hold five pages of at least four entries each.
				int position = i%4;
				int page_index = (i-position)/4;

				long wid1 = m_WorkData.m_OrganizeDataList[page_index][position].m_Param_WAC.m_WeaponSaveId;
				long wid2 = m_WorkData.m_OrganizeDataList[page_index][position].m_Param_WAC.m_CharaSaveId;

				//中にキャラがいるか判定
				if ( wid1 >= 0 || wid2 >= 0 )
				{
					m_LayoutData_NewViewListItemSet[i].SetDisp_Item( true, position/*横*/, page_index/*縦*/ );
					m_LayoutData_NewViewListItemFree[i].SetDisp_Item( false, -1, -1 );

					m_ScrollView.UnitMode_AddItem( m_LayoutData_NewViewListItemSet[i].GetParentIndex() );
				}
				else
				{
					m_LayoutData_NewViewListItemSet[i].SetDisp_Item( false, -1, -1 );
					m_LayoutData_NewViewListItemFree[i].SetDisp_Item( true, position, page_index );

					m_ScrollView.UnitMode_AddItem( m_LayoutData_NewViewListItemFree[i].GetParentIndex() );
				}
			}
			// Requested once, after all twenty items have been added.
			m_ScrollView.SortRequest( false );

			// Uses the same page split as ContMain: only the requested page's slots accept input.
			for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
			{
				int page_index = i/4;

				if ( page_index == m_PageIndex_Req )
				{
					m_LayoutData_NewViewListItemSet[i].SetInput( true );
				}
				else
				{
					m_LayoutData_NewViewListItemSet[i].SetInput( false );
				}
			}

			for ( int i = 0; i < m_LayoutData_NewViewListItemFree.Length; i++ )
			{
				int page_index = i/4;

				if ( page_index == m_PageIndex_Req )
				{
					m_LayoutData_NewViewListItemFree[i].SetInput( true );
				}
				else
				{
					m_LayoutData_NewViewListItemFree[i].SetInput( false );
				}
			}

			if ( m_LayoutData_ReturnButton != null )
			{
				m_LayoutData_ReturnButton.SetDisp( true );
			}

			// 戦力
			if ( m_LayoutData_PowerValue != null )
			{
				// The arrays are sized to the slot count, but only the first four entries get
				// filled, from the current page. The rest stay zero.
				long[]	cur_attack			= new long[m_LayoutData_NewViewListItemSet.Length];
				long[]	cur_defence			= new long[m_LayoutData_NewViewListItemSet.Length];
				long[]	cur_hp				= new long[m_LayoutData_NewViewListItemSet.Length];
				long[]	cur_recover			= new long[m_LayoutData_NewViewListItemSet.Length];
				long[]	cur_charalevel		= new long[m_LayoutData_NewViewListItemSet.Length];
				long[]	cur_skillpoint		= new long[m_LayoutData_NewViewListItemSet.Length];

				for ( int i = 0; i < m_LayoutData_NewViewListItemSet.Length; i++ )
				{
					cur_attack[i]		= 0;
					cur_defence[i]		= 0;
					cur_hp[i]			= 0;
					cur_recover[i]		= 0;
					cur_charalevel[i]	= 0;
					cur_skillpoint[i]	= 0;
				}
				long cur_powervalue_support	= 0;

				// サポート戦力計算
				long hp			= 0;
				long attack		= 0;
				long defence	= 0;
				long recover	= 0;
				long vs_human	= 0;
				long vs_dragon	= 0;
				long vs_beast	= 0;
				long vs_insect	= 0;

				hp			= ComUser.GetSupportData( ParamSupport.Type.Hp ).m_Value;
				attack		= ComUser.GetSupportData( ParamSupport.Type.Attack ).m_Value;
				defence		= ComUser.GetSupportData( ParamSupport.Type.Defence ).m_Value;
				recover		= ComUser.GetSupportData( ParamSupport.Type.Recover ).m_Value;
				vs_human	= ComUser.GetSupportData( ParamSupport.Type.VsHuman ).m_Value;
				vs_dragon	= ComUser.GetSupportData( ParamSupport.Type.VsDragon ).m_Value;
				vs_beast	= ComUser.GetSupportData( ParamSupport.Type.VsBeast ).m_Value;
				vs_insect	= ComUser.GetSupportData( ParamSupport.Type.VsInsect ).m_Value;

				cur_powervalue_support = ParamWeapon.GetPowerValue_Support( hp, attack, defence, recover, vs_human, vs_dragon, vs_beast, vs_insect );

				// On the first show m_PageIndex is still -1, so the power view is hidden (below).
				// ContMain shows it once it applies the page.
				if ( m_PageIndex >= 0 )
				{
					for ( int i = 0; i < 4; i++ )
					{
						LayoutParam_WeaponAndChara cur_layoutparam_wac = m_WorkData.m_OrganizeDataList[m_PageIndex][i].m_Param_WAC;
						long cur_weaponmasterid = cur_layoutparam_wac.m_WeaponMasterId;
						long cur_charamasterid = cur_layoutparam_wac.m_CharaMasterId;
						if ( cur_weaponmasterid >= 0 || cur_charamasterid >= 0 )
						{
							cur_attack[i]		= ParamWeapon.CalcAttack_FacAndSupport( cur_layoutparam_wac.m_Weapon_Attack, (int)cur_layoutparam_wac.m_Weapon_Kind );
							cur_defence[i]		= ParamWeapon.CalcDefence_FacAndSupport( cur_layoutparam_wac.m_Weapon_Defense, (int)cur_layoutparam_wac.m_Weapon_Kind );
							cur_hp[i]			= ParamWeapon.CalcHp_FacAndSupport( cur_layoutparam_wac.m_Weapon_Hp, (int)cur_layoutparam_wac.m_Weapon_Kind );
							cur_recover[i]		= ParamWeapon.CalcRecover_FacAndSupport( cur_layoutparam_wac.m_Weapon_Recover, (int)cur_layoutparam_wac.m_Weapon_Kind );

							cur_charalevel[i]	= cur_layoutparam_wac.m_Chara_Level;
							cur_skillpoint[i]	= ParamWeapon.GetPowerValue_Skill(
								cur_layoutparam_wac.m_Weapon_SkillIdList[0],
								cur_layoutparam_wac.m_Weapon_SkillLevelList[0],
								cur_layoutparam_wac.m_Weapon_SkillIdList[1],
								cur_layoutparam_wac.m_Weapon_SkillLevelList[1],
								cur_layoutparam_wac.m_Weapon_SkillIdList[2],
								cur_layoutparam_wac.m_Weapon_SkillLevelList[2]
							);
						}
					}
					
					m_LayoutData_PowerValue.SetDisp( true, ParamWeapon.GetPowerValue_Team( cur_attack, cur_defence, cur_hp, cur_recover, cur_charalevel, cur_skillpoint, cur_powervalue_support ) );
				}
				else
				{
					m_LayoutData_PowerValue.SetDisp( false, 0 );
				}
			}
			bool flag = false;
			// The notice mark is enabled when tutorial 29 is not checked, the story quest id is at
			// least 11, and the support setting is > 0. This method only ever enables it.
			if ( !ComTutorial.ChkTutoId(29) && ComUser.StoryQuestId >= 11 && OtherSettingsData.m_SettingParams[19][2] > 0 )
			{
				flag = true;
			}
			if ( flag == true )
			{
				m_Mark_LayoutSwfView.SetEnable( true );
			}

			if ( m_LayoutData_SelectItem != null )
			{
				// チェンジ取り消し時の描画調整
				if ( m_WorkData.m_Change1_Now == true )
				{
					m_LayoutData_SelectItem.SetDisp( true );
				}
				else
				{
					m_LayoutData_SelectItem.SetDisp( false );
				}

				// Leader取り消し時の描画調整
				if ( m_WorkData.m_Change2_Now == true )
				{
					m_DragLeaderIcon_LayoutImageView.SetEnable( true );
				}
				else
				{
					m_DragLeaderIcon_LayoutImageView.SetEnable( false );
				}
			}
		}
		else
		{
		}
	}



	/**
	 * ボタン一覧
	 */
	/// <summary>
	/// 全選択ボタン
	/// </summary>
	private void cbButtonSelectAll()
	{
		// Ignored while either drag is active. It passes m_PageIndex, which is -1 until ContMain
		// has applied a page.
		if ( !m_WorkData.m_Change1_Now && !m_WorkData.m_Change2_Now )
		{		
			m_CallBack.Req_SelectAll( m_PageIndex );
		}
		else
		{
		}
	}

	/// <summary>
	/// サポート設定ボタン
	/// </summary>
	private void cbButtonSupport()
	{
		if ( !m_WorkData.m_Change1_Now && !m_WorkData.m_Change2_Now )
		{		
			// Uses the same guard: the support request is sent only while no drag is active.
			m_CallBack.Req_ReturnButton_ToSupport();
		}
		else
		{
		}
	}

	/// <summary>
	/// ページ左ボタン
	/// </summary>
	private void cbButtonPageLeft()
	{
		int cur_pageindex = -1;

		if ( !m_WorkData.m_Change1_Now && !m_WorkData.m_Change2_Now )
		{		
			// 左側のページインデックスへ
			cur_pageindex = m_PageIndex - 1;
			if ( cur_pageindex < 0 )
			{
				cur_pageindex = m_WorkData.m_OrganizeDataList.Length-1;
			}
			if ( cur_pageindex != m_PageIndex )
			{
				m_CallBack.Req_ChangePageIndex( cur_pageindex );
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// ページ右ボタン
	/// </summary>
	private void cbButtonPageRight()
	{
		int cur_pageindex = -1;
		if ( !m_WorkData.m_Change1_Now && !m_WorkData.m_Change2_Now )
		{		
			// 右側のページへ
			cur_pageindex = m_PageIndex + 1;
			if ( cur_pageindex >= m_WorkData.m_OrganizeDataList.Length )
			{
				cur_pageindex = 0;
			}
			if ( cur_pageindex != m_PageIndex )
			{
				m_CallBack.Req_ChangePageIndex( cur_pageindex );
			}
		}
		else
		{
		}
	}
}
