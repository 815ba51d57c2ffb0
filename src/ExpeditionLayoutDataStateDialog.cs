/*
 * Shows one quest from the shared work data's quest list in a dialog whose contents depend on the
 * mode passed to SetDisp: 0 shows details, 1 the party setup with success rate and Start, 2 a
 * running quest with a live countdown, and 3 the result. The constructor creates the screen and
 * its five sub-layouts. InitStart then builds the items from the layout files and must run before
 * SetDisp. In mode 3, SetDisp also applies the quest's gains to ComUser and to the party, and arms
 * animation steps that ContMain, called each frame, plays in turn. Button presses go out through
 * the callback interface.
 */
using nsRSLT;
using nsTRAVEL;

/// <summary>
/// Most interface members pass straight through to m_LayoutScreen. The work specific to this dialog
/// is in InitStart, SetDisp and ContMain.
/// </summary>
public class ExpeditionLayoutDataStateDialog : IComDispLayoutDataInterface {
	/// <summary>
	/// Used as a name in two places: the constructor gives it to the return button, and InitStart
	/// registers the screen's items with the item collector under it.
	/// </summary>
	public const string s_MyClassName = "ExpeditionLayoutDataStateDialog";
	
	// ScreenとWorkData.
	private LayoutScreen m_LayoutScreen;
	/// <summary>
	/// Receives every button request and the level-up sound requests. The same object is handed to
	/// the return button and to the four unit panels.
	/// </summary>
	private IExpeditionLayoutDataStateDialog m_CallBack;
	/// <summary>
	/// Shared with the caller and with the sub-layouts. SetDisp and ContMain read m_QuestList
	/// through m_Data_ListIndex, and the notice button toggles m_NoticeFlag on it.
	/// </summary>
	private ExpeditionTool.ExpeditionWorkData m_WorkData;
	
	// Data.
	private int m_Data_ListIndex = -1;
	/// <summary>
	/// Mode from the last SetDisp with a_disp true, 0 to 3 in the branches there, or -1 after
	/// clearing. A value outside 0 to 3 falls through to the hiding branch of each text panel and
	/// of all six main buttons.
	/// </summary>
	private int m_DialogMode = -1;
	
	// Data-Layout.
	private LayoutDataReturnButton m_LayoutData_ReturnButton;
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	/// <summary>
	/// One unit panel for each party slot, 0 to 3. They are created once in the constructor and
	/// InitSetFinishClear does not release them, so they survive SetFinish and a later InitStart.
	/// </summary>
	private LayoutDataWeaponAndChara[]	m_LayoutData_WeaponAndChara_Multi;
	/// <summary>
	/// Connect points for the four unit panels, in the same slot order. SetDisp enables a slot's
	/// point only when that slot's panel is shown.
	/// </summary>
	private LayoutAbsolute[]			m_Multi_ConnectPoint_LayoutAbsolute;
	private LayoutTextView				m_Title_LayoutTextView;
	private LayoutAbsolute				m_State_Root_LayoutAbsolute;
	private LayoutTextView				m_State_A_Title_LayoutTextView;
	private LayoutTextView				m_State_A_Value_LayoutTextView;
	private LayoutTextView				m_State_B_Title_LayoutTextView;
	private LayoutTextView				m_State_B_Value_LayoutTextView;
	private LayoutTextView				m_State_C_Title_LayoutTextView;
	private LayoutTextView				m_State_C_Value_LayoutTextView;
	private LayoutTextView				m_State_D_Title_LayoutTextView;
	private LayoutTextView				m_State_D_Value_LayoutTextView;
	private LayoutAbsolute				m_Get_Root_LayoutAbsolute;
	private LayoutTextView				m_Get_A_Title_LayoutTextView;
	private LayoutTextView				m_Get_A_Value_LayoutTextView;
	private LayoutImageView				m_Get_A_Icon_LayoutImageView;
	private LayoutTextView				m_Get_B_Title_LayoutTextView;
	private LayoutTextView				m_Get_B_Value_LayoutTextView;
	private LayoutImageView				m_Get_B_Icon_LayoutImageView;
	private LayoutTextView				m_Get_C_Title_LayoutTextView;
	private LayoutTextView				m_Get_C_Value_LayoutTextView;
	private LayoutImageView				m_Get_C_Icon_LayoutImageView;
	private LayoutAbsolute				m_RewardItem_Root_LayoutAbsolute;
	/// <summary>
	/// The three reward slot arrays are parallel: entry ii of each belongs to reward_list[ii], for
	/// ii from 0 to 4.
	/// </summary>
	private LayoutAbsolute[]			m_RewardItem_Slot_Root_LayoutAbsolute;
	private LayoutTextView[]			m_RewardItem_Slot_Count_LayoutTextView;
	private LayoutImageView[]			m_RewardItem_Slot_Icon_LayoutImageView;
	private LayoutAbsolute				m_Info_Root;
	private LayoutTextView				m_Info_LayoutTextView;
	private LayoutAbsolute				m_Execute_Root;
	private LayoutTextView				m_Execute_State_LayoutTextView;
	private LayoutTextView				m_Execute_Time_Title_LayoutTextView;
	private LayoutTextView				m_Execute_Time_Value_LayoutTextView;
	private LayoutAbsolute				m_Rate_Root;
	private LayoutTextView				m_Rate_LayoutTextView;
	private LayoutAbsolute				m_Unit_Root;
	/// <summary>
	/// One equip button per slot, 0 to 3. Each forwards its slot number to Req_Equip.
	/// </summary>
	private LayoutImageButton[]			m_Equip_LayoutImageButton;
	private LayoutImageButton			m_Log_LayoutImageButton;
	private LayoutImageButton			m_ExpeditionOrganize_LayoutImageButton;
	private LayoutImageButton			m_Decide_LayoutImageButton;
	private LayoutImageButton			m_Start_LayoutImageButton;
	private LayoutImageButton			m_OK_LayoutImageButton;
	private LayoutImageButton			m_Cancel_LayoutImageButton;
	
	// Data-Anime.
	private LayoutSwfView		m_Success_LayoutSwfView;
	private LayoutSwfView		m_Failed_LayoutSwfView;
	private LayoutSwfView		m_PlayerLevelup_LayoutSwfView;
	private LayoutSwfView[]		m_WeaponLevelup_LayoutSwfView;
	private LayoutSwfView[]		m_CharaLevelup_LayoutSwfView;
	/// <summary>
	/// -1 means idle. SetDisp sets 0 to request the animation. ContMain then moves it to 1 while
	/// the once range plays and to 2 when the loop starts, and after that adds 1 per frame up to
	/// 9999.
	/// </summary>
	private int m_Success_Step = -1;
	private int m_Failed_Step = -1;
	/// <summary>
	/// -1 idle, 0 waiting for the result animation, 1 start, 2 to 29 counting frames, 30 waiting
	/// for a new touch. After the touch, ContMain returns it to -1.
	/// </summary>
	private int m_PlayerLevelup_Step = -1;
	/// <summary>
	/// Per-slot steps for the level-up views: -1 idle, 0 waiting, 1 start, 2 playing the once
	/// range, 3 looping. Both arrays are null from InitSetFinishClear until InitStart rebuilds
	/// them.
	/// </summary>
	private int[] m_WeaponLevelup_Step;
	private int[] m_CharaLevelup_Step;
	
	// アシスト- NoWeaponIcon.
	private LayoutImageView[]	m_NoWeaponIcon_LayoutImageView;
	
	// 通知フラグ.
	private LayoutAbsolute		m_NoticeFlag_LayoutAbsolute;
	private LayoutImageButton	m_NoticeFlag_LayoutImageButton;
	private LayoutTextView		m_NoticeFlag_LayoutTextView;
	/// <summary>
	/// Check mark of the notice button. In mode 1, SetDisp enables it when m_WorkData.m_NoticeFlag
	/// is true and disables it otherwise.
	/// </summary>
	private LayoutImageView		m_NoticeFlag_LayoutImageView;
	
	// Methods.
	public ExpeditionLayoutDataStateDialog( ExpeditionTool.ExpeditionWorkData a_workdata, IExpeditionLayoutDataStateDialog a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager ) {
		// メンバ初期化.
		m_WorkData = a_workdata;
		// Clears every field first so the layout references are null before InitStart creates
		// them, and so the mode and step values start at -1.
		InitSetFinishClear();
		
		// Screen作成.
		m_LayoutScreen = new LayoutScreen( GetType().FullName, a_touchmanager );
		// The dialog uses three layers above a_layer. Units and the effect layout draw at +1, the
		// close button at +2, and the animations at +2 to +4, all set in InitStart.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
		m_LayoutScreen.SetLayer_Additional_A( (Render2DManager.eLayer)((int)a_layer+1) );
		
		// CallBack.
		m_CallBack = a_callback;
		// The screen reports item collector events to CollectorEventCallBack, which accepts all of
		// them.
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector, CollectorEventCallBack );
		
		// レイアウトデータ作成.
		m_LayoutData_ReturnButton = null;
		// The close button and the four unit panels are attached by name ("common_hd_bt_close_s",
		// "common_unit_1".."4"). InitStart creates connect points with these same names, so the
		// names must match.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton( a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer+2), a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, s_MyClassName );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_ReturnButton, null, null, "common_hd_bt_close_s" );
		
		// Add.
		m_LayoutData_WeaponAndChara_Multi = new LayoutDataWeaponAndChara[ 4 ];
		m_LayoutData_WeaponAndChara_Multi[ 0 ] = new LayoutDataWeaponAndChara( a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer+1), a_layoutitemcollector, a_touchmanager );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_WeaponAndChara_Multi[ 0 ], null, null, "common_unit_1" );
		m_LayoutData_WeaponAndChara_Multi[ 1 ] = new LayoutDataWeaponAndChara( a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer+1), a_layoutitemcollector, a_touchmanager );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_WeaponAndChara_Multi[ 1 ], null, null, "common_unit_2" );
		m_LayoutData_WeaponAndChara_Multi[ 2 ] = new LayoutDataWeaponAndChara( a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer+1), a_layoutitemcollector, a_touchmanager );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_WeaponAndChara_Multi[ 2 ], null, null, "common_unit_3" );
		m_LayoutData_WeaponAndChara_Multi[ 3 ] = new LayoutDataWeaponAndChara( a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer+1), a_layoutitemcollector, a_touchmanager );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_WeaponAndChara_Multi[ 3 ], null, null, "common_unit_4" );
	}
	
	/// <summary>
	/// Releases every layout item and resets the mode, the list index and all animation steps to -1
	/// or null. It runs from the constructor, from InitStart and from SetFinish, so the fields are
	/// rebuilt from scratch each time.
	/// </summary>
	private void InitSetFinishClear() {
		// UI関連レイアウトデータ破棄.
		InstanceDeleter.SetFinish( ref m_ConnectPoint_ReturnButton_LayoutAbsolute );
		// Only the connect points are released here. The return button and unit panel objects that
		// attach to them are kept.
		InstanceDeleter.SetFinish( ref m_Multi_ConnectPoint_LayoutAbsolute );
		
		m_Data_ListIndex = -1;
		m_DialogMode = -1;
		
		InstanceDeleter.SetFinish( ref m_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_Root_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_State_A_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_A_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_B_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_B_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_C_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_C_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_D_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_State_D_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_Root_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_Get_A_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_A_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_A_Icon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Get_B_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_B_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_B_Icon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Get_C_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_C_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Get_C_Icon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_RewardItem_Root_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_RewardItem_Slot_Root_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_RewardItem_Slot_Count_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_RewardItem_Slot_Icon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Info_Root );
		InstanceDeleter.SetFinish( ref m_Info_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Execute_Root );
		InstanceDeleter.SetFinish( ref m_Execute_State_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Execute_Time_Title_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Execute_Time_Value_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Rate_Root );
		InstanceDeleter.SetFinish( ref m_Rate_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Unit_Root );
		InstanceDeleter.SetFinish( ref m_Equip_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Log_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_ExpeditionOrganize_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Decide_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Start_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_OK_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Cancel_LayoutImageButton );
		
		InstanceDeleter.SetFinish( ref m_Success_LayoutSwfView );
		m_Success_Step = -1;
		InstanceDeleter.SetFinish( ref m_Failed_LayoutSwfView );
		m_Failed_Step = -1;
		InstanceDeleter.SetFinish( ref m_PlayerLevelup_LayoutSwfView );
		m_PlayerLevelup_Step = -1;
		// The step arrays become null, not arrays of -1. ContMain in its display state and SetDisp
		// read their Length, so InitStart must have run since the last clear.
		InstanceDeleter.SetFinish( ref m_WeaponLevelup_LayoutSwfView );
		m_WeaponLevelup_Step = null;
		InstanceDeleter.SetFinish( ref m_CharaLevelup_LayoutSwfView );
		m_CharaLevelup_Step = null;
		
		InstanceDeleter.SetFinish( ref m_NoWeaponIcon_LayoutImageView );
		
		InstanceDeleter.SetFinish( ref m_NoticeFlag_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_NoticeFlag_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_NoticeFlag_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_NoticeFlag_LayoutImageView );
	}
	
	/// <summary>
	/// Screen取得.
	/// </summary>
	public LayoutScreen GetLayoutScreen() {
		return m_LayoutScreen;
	}
	
	// 外部ボタンを使う場合はこれが必要になるんです。.
	public void SetFinish() {
		// The screen is finished first and the item references are cleared after it. The screen
		// object itself stays, so InitStart can rebuild on it.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	
	// 操作権のセットの際は、必ずこれを呼び出すこと.
	public void SetInput( bool a_flag ) {
		m_LayoutScreen.SetInput( a_flag );
	}
	
	// SetInputも無効化するかどうか？.
	public void SetMustDisableEvent( bool a_flag ) {
		m_LayoutScreen.SetMustDisableEvent( a_flag );
	}
	
	/// <summary>
	/// Rebuilds all items from the layout files. Any earlier items are released first, so InitStart
	/// can be called again after SetFinish.
	/// </summary>
	public void InitStart() {
		// Clearing first also resets the mode, the list index and every animation step, so a
		// re-initialised dialog starts with no animation pending.
		InitSetFinishClear();
		
		// Screen初期化.
		m_LayoutScreen.InitStart( "travel_win_layout",
			new string[]{ "win_alart_pack", "travel_pack", "common_unit_pack" },
			new string[]{ "win_alart_pack_uvlist", "travel_pack_uvlist", "common_unit_pack_uvlist" },
			LayoutScreen.GuiType.Off );
		
		// The "effect" additional layout is the parent of the success, failure and player level-up
		// animations created below.
		m_LayoutScreen.AddAdditional_A_Layout( "travel_ef_layout", null, null, "effect", LayoutScreen.GuiType.Off );
		m_LayoutScreen.AddScrollSubLayout( null, null, null, null, null, LayoutScreen.GuiType.Off, -1 );
		
		// 各構成.
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );
		m_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_hd", "tx_travel_hd", true );
		m_State_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_param", false );
		m_State_A_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_hd_1", true );
		m_State_A_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_1", true );
		m_State_B_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_parma_hd_2", true );
		m_State_B_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_2", true );
		m_State_C_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_hd_3", true );
		m_State_C_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_3", true );
		m_State_D_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_hd_4", true );
		m_State_D_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_param", "tx_travel_param_4", true );
		m_Get_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_reward", false );
		m_Get_A_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_reward", "tx_travel_reward_hd_1", true );
		m_Get_A_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_reward", "tx_travel_reward_1", true );
		m_Get_A_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_reward", "icon_common_unit_1", true );
		m_Get_B_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_reward", "tx_travel_reward_hd_2", true );
		m_Get_B_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_reward", "tx_travel_reward_2", true );
		m_Get_B_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_reward", "icon_common_unit_2", true );
		m_Get_C_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_reward", "tx_travel_reward_hd_3", true );
		m_Get_C_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_reward", "tx_travel_reward_3", true );
		m_Get_C_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_reward", "icon_common_unit_3", true );
		m_RewardItem_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_item", false );
		// Five reward slots. Rewards past the fifth in reward_list are not shown.
		string[] AbsoluteName_Multi = new string[ 5 ] {
			"set_travel_item_sub_1",
			"set_travel_item_sub_2",
			"set_travel_item_sub_3",
			"set_travel_item_sub_4",
			"set_travel_item_sub_5"
		};
		m_RewardItem_Slot_Root_LayoutAbsolute = new LayoutAbsolute[ 5 ];
		for( int ii=0; ii<m_RewardItem_Slot_Root_LayoutAbsolute.Length; ii++ ) {
			m_RewardItem_Slot_Root_LayoutAbsolute[ ii ] = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, AbsoluteName_Multi[ ii ], false );
		}
		// Each slot's count text and icon are looked up inside the slot absolute of the same name,
		// so index ii in all three arrays refers to the same slot.
		m_RewardItem_Slot_Count_LayoutTextView = new LayoutTextView[ 5 ];
		for( int ii=0; ii<m_RewardItem_Slot_Count_LayoutTextView.Length; ii++ ) {
			m_RewardItem_Slot_Count_LayoutTextView[ ii ] = m_LayoutScreen.CreateLayoutTextView( null, null, AbsoluteName_Multi[ ii ], "tx_travel_item_count", false );
		}
		m_RewardItem_Slot_Icon_LayoutImageView = new LayoutImageView[ 5 ];
		for( int ii=0; ii<m_RewardItem_Slot_Icon_LayoutImageView.Length; ii++ ) {
			m_RewardItem_Slot_Icon_LayoutImageView[ ii ] = m_LayoutScreen.CreateLayoutImageView( null, null, AbsoluteName_Multi[ ii ], "parts_item_icon_dummy", false );
		}
		m_Info_Root = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_dtl", false );
		m_Info_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_dtl", "tx_travel_dtl", true );
		m_Execute_Root = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_time", false );
		m_Execute_State_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_time", "tx_travel_time_stats", true );
		m_Execute_Time_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_time", "tx_travel_time_hd", true );
		m_Execute_Time_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_time", "tx_travel_time", true );
		m_Rate_Root = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_rate", false );
		m_Rate_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, "set_travel_rate", "tx_travel_rate_3", true );
		// Log and the organize button each have their own callback. SetDisp activates Log only in
		// mode 3 and the organize button only in mode 1.
		m_Log_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_travel_log", "btn", false, cbButtonLog, new CallBackSoundData( ComSound.eSeList.YES ), "LOG" );
		m_ExpeditionOrganize_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_travel_orga", "btn", false, cbButtonExpeditionOrganize, new CallBackSoundData( ComSound.eSeList.YES ), "LOG" );
		// Decide, Start and OK all call cbButtonDecide and so Req_Decide. Only one of them is
		// active in each mode, so the receiver tells them apart by the current mode.
		m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_travel_01", "btn", false, cbButtonDecide, new CallBackSoundData( ComSound.eSeList.YES ), "DECIDE" );
		m_Start_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_travel_02", "btn", false, cbButtonDecide, new CallBackSoundData( ComSound.eSeList.YES ), "START" );
		m_OK_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_travel_03", "btn", false, cbButtonDecide, new CallBackSoundData( ComSound.eSeList.YES ), "OK" );
		m_Cancel_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_travel_04", "btn", false, cbButtonCancel, new CallBackSoundData( ComSound.eSeList.YES ), "CANCEL" );
		
		// Each animation plays its Once label range first, then switches to its Loop (or Stop)
		// range when ContMain sees that playback has ended.
		m_Success_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView( "effect", null, null, "travel_01", "TRAVEL_01", false, typeof( travel_anm_data.eTRAVEL_ANM_DATA ), travel_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TRAVEL_SWF_PACK );
		m_Success_LayoutSwfView.SetLabel_Once( 0, 3 );
		m_Success_LayoutSwfView.SetLabel_Loop( 4, 5 );
		m_Success_Step = -1;
		// Success and failure draw two layers above the screen, level-ups at +3 and the player
		// level-up at +4, so the player level-up stays on top.
		m_Success_LayoutSwfView.SetCustomDrawLayer( (Render2DManager.eLayer)((int)m_LayoutScreen.GetLayer()+2) );
		
		m_Failed_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView( "effect", null, null, "travel_02", "TRAVEL_02", false, typeof( travel_anm_data.eTRAVEL_ANM_DATA ), travel_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TRAVEL_SWF_PACK );
		m_Failed_LayoutSwfView.SetLabel_Once( 0, 3 );
		m_Failed_LayoutSwfView.SetLabel_Loop( 4, 5 );
		m_Failed_Step = -1;
		m_Failed_LayoutSwfView.SetCustomDrawLayer( (Render2DManager.eLayer)((int)m_LayoutScreen.GetLayer()+2) );
		
		// The player level-up uses the rslt animation data and sprite pack instead of the travel
		// ones, and gets a Stop range instead of a Loop range. ContMain never calls Play_Loop on
		// it and ends it with Play_Stop after a touch.
		m_PlayerLevelup_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView( "effect", null, null, "rslt_logo", "RSLT_LOGO", false, typeof( rslt_anm_data.eRSLT_ANM_DATA ), rslt_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_RSLT_SWF_PACK );
		m_PlayerLevelup_LayoutSwfView.SetLabel_Once( 0, 1 );
		m_PlayerLevelup_LayoutSwfView.SetLabel_Stop( 4, 5 );
		m_PlayerLevelup_Step = -1;
		m_PlayerLevelup_LayoutSwfView.SetCustomDrawLayer( (Render2DManager.eLayer)((int)m_LayoutScreen.GetLayer()+4) );
		
		// WeaponLevelup.
		m_WeaponLevelup_LayoutSwfView = new LayoutSwfView[ 4 ];
		m_WeaponLevelup_Step = new int[ 4 ];
		// Unlike the three views above, the weapon and character level-up views pass null instead
		// of "effect" as their first argument, and there is one per unit slot.
		for( int ii=0; ii<m_WeaponLevelup_LayoutSwfView.Length; ii++ ) {
			// The view names are numbered from 1 ("travel_lv_wep_1".."4"), while the array index
			// ii starts at 0.
			m_WeaponLevelup_LayoutSwfView[ ii ] = m_LayoutScreen.CreateLayoutSwfView( null, null, null, "travel_lv_wep_"+(ii+1).ToString(), "TRAVEL_LV_WEP", false, typeof( travel_anm_data.eTRAVEL_ANM_DATA ), travel_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TRAVEL_SWF_PACK );
			m_WeaponLevelup_LayoutSwfView[ ii ].SetLabel_Once( 0, 1 );
			m_WeaponLevelup_LayoutSwfView[ ii ].SetLabel_Loop( 2, 3 );
			m_WeaponLevelup_Step[ ii ] = -1;
			m_WeaponLevelup_LayoutSwfView[ ii ].SetCustomDrawLayer( (Render2DManager.eLayer)((int)m_LayoutScreen.GetLayer()+3) );
		}
		
		// CharaLevelup.
		m_CharaLevelup_LayoutSwfView = new LayoutSwfView[ 4 ];
		m_CharaLevelup_Step = new int[ 4 ];
		for( int ii=0; ii<m_CharaLevelup_LayoutSwfView.Length; ii++ ) {
			m_CharaLevelup_LayoutSwfView[ ii ] = m_LayoutScreen.CreateLayoutSwfView( null, null, null, "travel_lv_sol_"+(ii+1).ToString(), "TRAVEL_LV_SOL", false, typeof( travel_anm_data.eTRAVEL_ANM_DATA ), travel_anm_data.AnmList, nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_TRAVEL_SWF_PACK );
			m_CharaLevelup_LayoutSwfView[ ii ].SetLabel_Once( 0, 1 );
			m_CharaLevelup_LayoutSwfView[ ii ].SetLabel_Loop( 2, 3 );
			m_CharaLevelup_Step[ ii ] = -1;
			m_CharaLevelup_LayoutSwfView[ ii ].SetCustomDrawLayer( (Render2DManager.eLayer)((int)m_LayoutScreen.GetLayer()+3) );
		}
		
		// アシスト- NoWeaponIcon.
		m_NoWeaponIcon_LayoutImageView = new LayoutImageView[ 4 ];
		// One icon per slot. SetDisp sets them only in modes 0 and 1, and only for shown units: on
		// when the unit passes the basic check but fails the stricter one, off when it passes
		// both.
		m_NoWeaponIcon_LayoutImageView[ 0 ] = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_unit", "parts_travel_set_wp_1", false );
		m_NoWeaponIcon_LayoutImageView[ 1 ] = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_unit", "parts_travel_set_wp_2", false );
		m_NoWeaponIcon_LayoutImageView[ 2 ] = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_unit", "parts_travel_set_wp_3", false );
		m_NoWeaponIcon_LayoutImageView[ 3 ] = m_LayoutScreen.CreateLayoutImageView( null, null, "set_travel_unit", "parts_travel_set_wp_4", false );
		
		// 通知フラグ.
		m_NoticeFlag_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute(		null,	null,	null,			"set_travel_notice",			false	);
		// Unlike the other buttons, this one is created enabled. SetDisp hides its root outside
		// mode 1.
		m_NoticeFlag_LayoutImageButton	= m_LayoutScreen.CreateLayoutImageButton(	null,	null,	"btn_travel_notice",		"btn",				true,	cbButtonNoticeFlag, new CallBackSoundData( ComSound.eSeList.YES ),	"NOTICEFLAG"	);
		m_NoticeFlag_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView(		null,	null,	"set_travel_notice",			"tx_travel_notice",			true	);
		m_NoticeFlag_LayoutImageView	= m_LayoutScreen.CreateLayoutImageView(		null,	null,	"set_travel_notice",			"btn_travel_notice_active",	true	);
		
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "common_hd_bt_close_s", false );
		// These connect points are where the four unit sub-layouts from the constructor attach.
		// They are switched per slot in SetDisp.
		m_Multi_ConnectPoint_LayoutAbsolute = new LayoutAbsolute[ 4 ];
		m_Multi_ConnectPoint_LayoutAbsolute[ 0 ] = m_LayoutScreen.CreateLayoutAbsolute( null, null, "set_travel_unit", "common_unit_1", true );
		m_Multi_ConnectPoint_LayoutAbsolute[ 1 ] = m_LayoutScreen.CreateLayoutAbsolute( null, null, "set_travel_unit", "common_unit_2", true );
		m_Multi_ConnectPoint_LayoutAbsolute[ 2 ] = m_LayoutScreen.CreateLayoutAbsolute( null, null, "set_travel_unit", "common_unit_3", true );
		m_Multi_ConnectPoint_LayoutAbsolute[ 3 ] = m_LayoutScreen.CreateLayoutAbsolute( null, null, "set_travel_unit", "common_unit_4", true );
		
		// Root of the unit area. SetDisp disables it in mode 0 and enables it in every other mode.
		m_Unit_Root = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "set_travel_unit", false );
		m_Equip_LayoutImageButton = new LayoutImageButton[ 4 ];
		// Buttons 1 to 4 call cbButtonEquep01 to 04, which pass positions 0 to 3.
		m_Equip_LayoutImageButton[ 0 ] = m_LayoutScreen.CreateLayoutImageButton( null, m_Unit_Root, "btn_travel_equ_1", "btn", true, cbButtonEquep01, new CallBackSoundData( ComSound.eSeList.YES ), "EQUIP1" );
		m_Equip_LayoutImageButton[ 1 ] = m_LayoutScreen.CreateLayoutImageButton( null, m_Unit_Root, "btn_travel_equ_2", "btn", true, cbButtonEquep02, new CallBackSoundData( ComSound.eSeList.YES ), "EQUIP2" );
		m_Equip_LayoutImageButton[ 2 ] = m_LayoutScreen.CreateLayoutImageButton( null, m_Unit_Root, "btn_travel_equ_3", "btn", true, cbButtonEquep03, new CallBackSoundData( ComSound.eSeList.YES ), "EQUIP3" );
		m_Equip_LayoutImageButton[ 3 ] = m_LayoutScreen.CreateLayoutImageButton( null, m_Unit_Root, "btn_travel_equ_4", "btn", true, cbButtonEquep04, new CallBackSoundData( ComSound.eSeList.YES ), "EQUIP4" );
	}
	
	public bool IsInitNow() {
		return m_LayoutScreen.IsInitNow();
	}
	/// <summary>
	/// Starts the disable transition that ContMain completes in its DisableNow case.
	/// </summary>
	public void DisableStart( bool a_fadeout, int a_delay_count ) {
		m_LayoutScreen.DisableStart( a_fadeout, a_delay_count );
	}
	public bool IsDisableNow() {
		return m_LayoutScreen.IsDisableNow();
	}
	
	public void ContGuiMain() {
		m_LayoutScreen.ContGuiMain();
	}
	
	/// <summary>
	/// Drives the init and disable transitions and, while displayed, advances the animation state
	/// machines one step per call. m_LayoutScreen.ContMain always runs last, in every state.
	/// </summary>
	public void ContMain( bool a_uic_flag ) {
		bool uic_flag = a_uic_flag;
		
		bool now = false;
		// GetContMainState writes now. In the InitNow and DisableNow cases, the matching end call
		// is made on the first frame that now comes back false. The dialog's own per-frame work
		// runs only in DispNow.
		switch( m_LayoutScreen.GetContMainState( ref now ) ) {
		case LayoutScreen.ContMainState.InitNow:
			if( now == false ) {
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if( now == false ) {
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
				
			// Output.
			ExpeditionTool.QuestListItem data = null;
			// This index is range-checked every frame. SetDisp does not check it.
			if( 0<=m_Data_ListIndex && m_Data_ListIndex<m_WorkData.m_QuestList.Count ) { data = m_WorkData.m_QuestList[ m_Data_ListIndex ]; }
			if( data != null ) {
				// Mode 2 is the running state, so the remaining time is re-rendered every frame
				// from execute_endtime.
				if( m_DialogMode == 2 ) {
					m_Execute_Time_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_FutureDate_HourAndSec", new object[] {
						data.execute_endtime
					} );
				}
			}
			
			// Anime.
			if( m_Success_Step == 0 ) {
				// Example: SetDisp sets 0. On the next call the view is enabled and played once,
				// and the step becomes 1. It stays 1 until IsPlayAnime is false, then the loop
				// starts at step 2, and 58 more frames bring it to 60.
				m_Success_LayoutSwfView.SetEnable( true );
				m_Success_LayoutSwfView.Play_Once();
				m_Success_Step ++;
			}
			else if( m_Success_Step == 1 ) {
				if( m_Success_LayoutSwfView.IsPlayAnime() == false ) {
					m_Success_LayoutSwfView.Play_Loop();
					m_Success_Step ++;
				}
			}
			else if( m_Success_Step>1 && m_Success_Step<9999 ) {
				// Counting stops at 9999. Once the step has passed 30 and 60, it stays past both
				// thresholds used below.
				m_Success_Step ++;
			}
			// The failure animation uses the same state machine. SetDisp arms only one of the two,
			// and only when both are idle.
			if( m_Failed_Step == 0 ) {
				m_Failed_LayoutSwfView.SetEnable( true );
				m_Failed_LayoutSwfView.Play_Once();
				m_Failed_Step ++;
			}
			else if( m_Failed_Step == 1 ) {
				if( m_Failed_LayoutSwfView.IsPlayAnime() == false ) {
					m_Failed_LayoutSwfView.Play_Loop();
					m_Failed_Step ++;
				}
			}
			else if( m_Failed_Step>1 && m_Failed_Step<9999 ) {
				m_Failed_Step ++;
			}
			// The player level-up waits until the success or failure animation is idle or has
			// counted at least 60 frames. Both have to pass, because either may be -1.
			if( m_PlayerLevelup_Step == 0 ) {
				if( m_Success_Step<0 || m_Success_Step>=60 ) {
					if( m_Failed_Step<0 || m_Failed_Step>=60 ) {
						m_PlayerLevelup_Step ++;
					}
				}
			}
			else if( m_PlayerLevelup_Step == 1 ) {
				// Runs once: the view is enabled and played, the level-up sound is requested and
				// the step moves to 2.
				m_PlayerLevelup_LayoutSwfView.SetEnable( true );
				m_PlayerLevelup_LayoutSwfView.Play_Once();
				m_CallBack.Req_PlaySound( new CallBackSoundData( ComSound.eSeList.LEVEL_UP ) );
				m_PlayerLevelup_Step ++;
			}
			else if( m_PlayerLevelup_Step>=2 && m_PlayerLevelup_Step<30 ) {
				// Steps 2 to 29 give 28 frames after the animation starts before a touch can close
				// it.
				m_PlayerLevelup_Step ++;
			}
			else if( m_PlayerLevelup_Step == 30 ) {
				// Polled every frame while the step is 30.
				MyTouchInfo touch = new MyTouchInfo();
				GameInput.eTouchType touch_type = GameInput.GetTouchType( out touch.x, out touch.y );
				// Only a new touch stops the animation and returns the step to -1. Until then
				// SetDisp_IsAnimeBusy reports busy.
				if( touch_type == GameInput.eTouchType.INPUT_START ) {
					m_PlayerLevelup_LayoutSwfView.Play_Stop();
					m_PlayerLevelup_Step = -1;
				}
			}
			// One level-up sound is played per frame, however many weapon or character animations
			// start on that frame.
			bool one_more_level = false;
			// For each slot: step 0 waits for the result animation's 30-frame mark, 1 enables the
			// view, plays the once range and flags the sound, and 2 waits for the end and starts
			// the loop. Step 3 has no branch, so the loop keeps playing until the views are
			// disabled or rebuilt.
			for( int ii=0; ii<m_WeaponLevelup_Step.Length; ii++ ) {
				if( m_WeaponLevelup_Step[ ii ] == 0 ) {
					// Weapon and character level-ups start earlier than the player level-up, at 30
					// frames of the result animation instead of 60.
					if( m_Success_Step<0 || m_Success_Step>=30 ) {
						if( m_Failed_Step<0 || m_Failed_Step>=30 ) {
							m_WeaponLevelup_Step[ ii ] ++;
						}
					}
				}
				else if( m_WeaponLevelup_Step[ ii ] == 1 ) {
					m_WeaponLevelup_LayoutSwfView[ ii ].SetEnable( true );
					m_WeaponLevelup_LayoutSwfView[ ii ].Play_Once();
					one_more_level = true;
					m_WeaponLevelup_Step[ ii ] ++;
				}
				else if( m_WeaponLevelup_Step[ ii ] == 2 ) {
					if( m_WeaponLevelup_LayoutSwfView[ ii ].IsPlayAnime() == false ) {
						m_WeaponLevelup_LayoutSwfView[ ii ].Play_Loop();
						m_WeaponLevelup_Step[ ii ] ++;
					}
				}
			}
			// Character level-ups follow the same steps and the same 30-frame gate as the weapon
			// ones, and share the single one_more_level sound.
			for( int ii=0; ii<m_CharaLevelup_Step.Length; ii++ ) {
				if( m_CharaLevelup_Step[ ii ] == 0 ) {
					if( m_Success_Step<0 || m_Success_Step>=30 ) {
						if( m_Failed_Step<0 || m_Failed_Step>=30 ) {
							m_CharaLevelup_Step[ ii ] ++;
						}
					}
				}
				else if( m_CharaLevelup_Step[ ii ] == 1 ) {
					m_CharaLevelup_LayoutSwfView[ ii ].SetEnable( true );
					m_CharaLevelup_LayoutSwfView[ ii ].Play_Once();
					one_more_level = true;
					m_CharaLevelup_Step[ ii ] ++;
				}
				else if( m_CharaLevelup_Step[ ii ] == 2 ) {
					if( m_CharaLevelup_LayoutSwfView[ ii ].IsPlayAnime() == false ) {
						m_CharaLevelup_LayoutSwfView[ ii ].Play_Loop();
						m_CharaLevelup_Step[ ii ] ++;
					}
				}
			}
			if( one_more_level == true ) {
				m_CallBack.Req_PlaySound( new CallBackSoundData( ComSound.eSeList.LEVEL_UP ) );
			}
			
			break;
		}
		
		m_LayoutScreen.ContMain( uic_flag, true );
	}
	
	/// <summary>
	/// Accepts every collector event unconditionally.
	/// </summary>
	public bool CollectorEventCallBack( string a_eventname, long a_value ) {
		return true;
	}
	
	/// <summary>
	/// Unlike the constructor, this does not call SetLayer_Additional_A. The animation draw layers,
	/// computed in InitStart from GetLayer, are not recomputed here either.
	/// </summary>
	public void SetLayer( Render2DManager.eLayer a_layer ) {
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}
	
	/// <summary>
	/// Dispに関する各種設定(Anime停止).
	/// </summary>
	public void SetDisp_DisableAnime() {
		// Only the views are disabled and the steps keep their values. A step still at 0 or 1
		// enables its view again on the next ContMain, and the player level-up can still be
		// waiting for a touch at 30.
		m_Success_LayoutSwfView.SetEnable( false );
		m_Failed_LayoutSwfView.SetEnable( false );
		m_PlayerLevelup_LayoutSwfView.SetEnable( false );
		for( int ii=0; ii<m_WeaponLevelup_LayoutSwfView.Length; ii++ ) {
			m_WeaponLevelup_LayoutSwfView[ ii ].SetEnable( false );
		}
		for( int ii=0; ii<m_CharaLevelup_LayoutSwfView.Length; ii++ ) {
			m_CharaLevelup_LayoutSwfView[ ii ].SetEnable( false );
		}
	}
	
	/// <summary>
	/// DispのAnime中かどうかを確認する.
	/// </summary>
	public bool SetDisp_IsAnimeBusy() {
		// Example: a success step of 59 reports busy and 60 does not. The player level-up reports
		// busy at any step from 0 on, including 30 while it waits for a touch. Weapon and
		// character level-up steps are not checked.
		if( 0<=m_Success_Step && m_Success_Step<60 ) { return true; }
		if( 0<=m_Failed_Step && m_Failed_Step<60 ) { return true; }
		if( 0<=m_PlayerLevelup_Step ) { return true; }
		return false;
	}
	
	/// <summary>
	/// 表示/非表示.
	/// </summary>
	public void SetDisp( bool a_disp, int a_data_listindex, int a_dialogmode ) {
		// Hiding leaves the mode and the list index as they were. Beyond SetDispOff, hiding only
		// hides the return button, in the final else.
		if( a_disp == false ) {
			m_LayoutScreen.SetDispOff();
		}
		else {
			if( m_LayoutScreen.SetDisp() == true ) {
			}
		}
		
		if( a_disp == true ) {
			// DialogMode.
			m_DialogMode = a_dialogmode;
			// The return button's connect point is enabled in every mode. The button itself is
			// shown in modes 0 to 2 and hidden in mode 3 and for any other value.
			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable( true );
			if( m_DialogMode == 0 || m_DialogMode == 1 || m_DialogMode == 2 ) {
				if( m_LayoutData_ReturnButton != null ) { m_LayoutData_ReturnButton.SetDisp( true ); }
			}
			else {
				if( m_LayoutData_ReturnButton != null ) { m_LayoutData_ReturnButton.SetDisp( false ); }
			}
			
			// Data output.
			m_Data_ListIndex = a_data_listindex;
			// a_data_listindex must be a valid index into m_QuestList, because this line indexes
			// it without a check.
			ExpeditionTool.QuestListItem data = m_WorkData.m_QuestList[ m_Data_ListIndex ];
			// The title is set the same way in every mode.
			m_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_ExpeditionQuestTitle", new object[] {
				data.title
			} );
			// Mode 3 applies the result before drawing: gains go into ComUser, experience goes
			// into the party, and the animation steps are armed for ContMain.
			if( m_DialogMode == 3 ) {
				// A result animation is started only if neither is already running, so showing the
				// result again does not restart it.
				if( m_Success_Step<0 && m_Failed_Step<0 ) {
					// A result_issuccess of 0 or below counts as failure.
					if( data.result_issuccess > 0 ) {
						m_Success_Step = 0;
					}
					else {
						m_Failed_Step = 0;
					}
				}
				// 手持ち反映.
				ComUser.MoneyRest		+= (int)data.result_add_gold;
				// Gold and material are cast to int and added on every call in mode 3, so each
				// such call adds them once more.
				ComUser.MaterialRest	+= (int)data.result_add_material;
				// 経験値反映.
				for( int ii=0; ii<data.organize_paramlist.GetPositionMax(); ii++ ) {
					// Only positions that pass IsOK get experience. The before and after levels
					// are compared after CalcExpFromOwnerParam to find out whether each slot
					// should play a level-up.
					if( data.organize_paramlist.IsOK( ii, false, false, false, false ) == true ) {
						// A null param for a position is skipped, and that slot gets no experience
						// and no level-up.
						LayoutParam_WeaponAndChara paramwac = data.organize_paramlist.GetParamWAC( ii );
						if( paramwac != null ) {
							long before_chara_lv	= paramwac.m_Chara_Level;
							long before_weapon_lv	= paramwac.m_Weapon_Level;
							
							int add_weapon_exp	= 0;
							int add_chara_exp	= 0;
							// Experience is looked up by save id. A weapon or character with no
							// entry gets 0.
							if( data.result_add_weaponexp_list.ContainsKey( paramwac.m_WeaponSaveId ) == true ) {
								add_weapon_exp = (int)data.result_add_weaponexp_list[ paramwac.m_WeaponSaveId ];
							}
							if( data.result_add_charaexp_list.ContainsKey( paramwac.m_CharaSaveId ) == true ) {
								add_chara_exp = (int)data.result_add_charaexp_list[ paramwac.m_CharaSaveId ];
							}
							
							// Example: a weapon at level 4 gains enough exp for
							// CalcExpFromOwnerParam to give level 6. Before 4 is less than after
							// 6, so that slot's step is set to 0. The exp is added to the owner
							// params, so the party data itself changes.
							paramwac.m_Weapon_OwnerParam.Exp += add_weapon_exp;
							paramwac.m_Chara_OwnerParam.Exp += add_chara_exp;
							paramwac.CalcExpFromOwnerParam();
							
							long after_chara_lv		= paramwac.m_Chara_Level;
							long after_weapon_lv	= paramwac.m_Weapon_Level;
							
							if( before_weapon_lv<after_weapon_lv ) {
								// The slot index ii is used for the level-up views, so
								// GetPositionMax must not exceed 4.
								m_WeaponLevelup_Step[ ii ] = 0;
							}
							// This check is independent of the weapon check, so one slot can arm
							// both a weapon and a character level-up.
							if( before_chara_lv<after_chara_lv ) {
								m_CharaLevelup_Step[ ii ] = 0;
							}
						}
					}
					else {
					}
				}
				// プレイヤー経験値反映.
				int before_user_level = ComUser.UserLevel;
				ComUser.UserExp += (int)data.result_add_playerexp;
				// The level is recomputed from the total experience rather than incremented, so
				// one result can raise it by several levels.
				ComUser.UserLevel = (int)ComUser.GetExpLevelPer( ComUser.UserExp );
				int after_user_level = ComUser.UserLevel;
				if( before_user_level<after_user_level ) {
					m_PlayerLevelup_Step = 0;
					// Labelを弄って数を差し替える (1ケタ～2ケタまでにしとく).
					int before_1st = before_user_level%10;
					int before_2nd = ((before_user_level-before_1st)/10)%10;
					int after_1st = after_user_level%10;
					int after_2nd = ((after_user_level-after_1st)/10)%10;
					// Indexed by a digit from 0 to 9, which is the range of the %10 values above.
					int[] number_image = new int[10] {
						1566,
						1567,
						1568,
						1569,
						1570,
						1571,
						1572,
						1573,
						1574,
						1575
					};
					// A one-digit level fills the single-digit slot and clears the two-digit pair
					// with -1. A two-digit level does the reverse. The "after" value below uses a
					// separate set of slots.
					if( before_user_level<10 ) {
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1576, number_image[ before_1st ] );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1577, -1 );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1578, -1 );
					}
					else {
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1577, number_image[ before_1st ] );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1578, number_image[ before_2nd ] );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1576, -1 );
					}
					if( after_user_level<10 ) {
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1589, number_image[ after_1st ] );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1590, -1 );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1591, -1 );
					}
					else {
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1590, number_image[ after_1st ] );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1591, number_image[ after_2nd ] );
						m_PlayerLevelup_LayoutSwfView.ReplaceImage( 1589, -1 );
					}
				}
			}
			else {
				// Anime用変数のリセット.
				m_Success_Step = -1;
				// In modes other than 3, the result and per-slot level-up steps go back to -1, so
				// switching to another mode cancels animations that were waiting.
				m_Failed_Step = -1;
				for( int ii=0; ii<m_WeaponLevelup_Step.Length; ii++ ) {
					m_WeaponLevelup_Step[ ii ] = -1;
				}
				for( int ii=0; ii<m_CharaLevelup_Step.Length; ii++ ) {
					m_CharaLevelup_Step[ ii ] = -1;
				}
			}
			// Modes 0 and 1 share the parameter panel. Only the C value differs: in mode 1 it
			// comes from the current party.
			if( m_DialogMode == 0 || m_DialogMode == 1 ) {
				m_State_Root_LayoutAbsolute.SetEnable( true );
				m_State_A_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_RankInfo_Title", new object[] {
				} );
				m_State_A_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_RankInfo_Value", new object[] {
					data.rank
				} );
				m_State_B_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_WeaponInfo_Title", new object[] {
				} );
				m_State_B_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_WeaponInfo_Value", new object[] {
					data.recommend
				} );
				m_State_C_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_TimeInfo_Title", new object[] {
				} );
				if( m_DialogMode == 1 ) {
					// In mode 1 the time comes from the current party. A negative value falls back
					// to the quest's base usemin.
					long calc_min = data.organize_paramlist.GetCalcMin();
					// Example: a GetCalcMin of 90 shows 90, and -1 shows data.usemin instead.
					if( calc_min >= 0 ) {
						m_State_C_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_UseTime_MinAndHour", new object[] {
							calc_min
						} );
					}
					else {
						m_State_C_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_UseTime_MinAndHour", new object[] {
							data.usemin
						} );
					}
				}
				else {
					m_State_C_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_UseTime_MinAndHour", new object[] {
						data.usemin
					} );
				}
				m_State_D_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_PlaceInfo_Title", new object[] {
				} );
				m_State_D_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_PlaceInfo_Value", new object[] {
					data.place
				} );
			}
			else {
				m_State_Root_LayoutAbsolute.SetEnable( false );
			}
			// The gains panel is filled only in mode 3. Its first value is result_disp_weaponexp,
			// not an amount added above, and only the gold and material rows show an icon.
			if( m_DialogMode == 3 ) {
				m_Get_Root_LayoutAbsolute.SetEnable( true );
				m_Get_A_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_GetExp_Title", new object[] {
				} );
				m_Get_A_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_GetExp_Value", new object[] {
					data.result_disp_weaponexp
				} );
				m_Get_A_Icon_LayoutImageView.SetEnable( false );
				m_Get_B_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_GetGold_Title", new object[] {
				} );
				m_Get_B_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_GetGold_Value", new object[] {
					data.result_add_gold
				} );
				m_Get_B_Icon_LayoutImageView.SetEnable( true );
				m_Get_C_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_GetMaterial_Title", new object[] {
				} );
				m_Get_C_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_GetMaterial_Value", new object[] {
					data.result_add_material
				} );
				m_Get_C_Icon_LayoutImageView.SetEnable( true );
			}
			else {
				m_Get_Root_LayoutAbsolute.SetEnable( false );
			}
			// Reward items are shown in modes 0, 1 and 3.
			if( m_DialogMode == 0 || m_DialogMode == 1 || m_DialogMode == 3 ) {
				m_RewardItem_Root_LayoutAbsolute.SetEnable( true );
				for( int ii=0; ii<m_RewardItem_Slot_Root_LayoutAbsolute.Length; ii++ ) {
					// Example: 3 rewards fill slots 0 to 2 and hide the roots of slots 3 and 4.
					// With 0 rewards, all five slot roots are hidden while the group root stays
					// enabled.
					if( ii < data.reward_list.Count ) {
						m_RewardItem_Slot_Root_LayoutAbsolute[ ii ].SetEnable( true );
						m_RewardItem_Slot_Count_LayoutTextView[ ii ].SetEnable( true );
						m_RewardItem_Slot_Count_LayoutTextView[ ii ].SetTextFormat( true, "TextFormat_Expedition_ItemCount", new object[] {
							data.reward_list[ ii ].Get_Count()
						} );
						m_RewardItem_Slot_Icon_LayoutImageView[ ii ].SetEnable( true );
						// The icon is entry Get_IconNo of the "com_item_ico_xxx" texture data.
						m_RewardItem_Slot_Icon_LayoutImageView[ ii ].SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "com_item_ico_xxx" ), data.reward_list[ ii ].Get_IconNo(), true );
					}
					else {
						m_RewardItem_Slot_Root_LayoutAbsolute[ ii ].SetEnable( false );
					}
				}
			}
			else {
				m_RewardItem_Root_LayoutAbsolute.SetEnable( false );
			}
			// The info text is shown only in mode 0.
			if( m_DialogMode == 0 ) {
				m_Info_Root.SetEnable( true );
				m_Info_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_Info", new object[] {
					data.infotext
				} );
			}
			else {
				m_Info_Root.SetEnable( false );
			}
			// Mode 2 shows the countdown. It is written once here, then ContMain rewrites it every
			// frame from the same execute_endtime.
			if( m_DialogMode == 2 ) {
				m_Execute_Root.SetEnable( true );
				m_Execute_State_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_StateExecute", new object[] {
				} );
				m_Execute_Time_Title_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_Time_Title", new object[] {
				} );
				m_Execute_Time_Value_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_FutureDate_HourAndSec", new object[] {
					data.execute_endtime
				} );
			}
			else {
				m_Execute_Root.SetEnable( false );
			}
			// The success rate panel is shown only in mode 1, and its value comes from the current
			// party.
			if( m_DialogMode == 1 ) {
				m_Rate_Root.SetEnable( true );
				int rate = data.organize_paramlist.GetSuccessRate();
				// A negative rate is shown as 0.
				if( rate >= 0 ) {
					m_Rate_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_Rate", new object[] {
						(long)rate
					} );
				}
				else {
					m_Rate_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_Rate", new object[] {
						0L
					} );
				}
			}
			else {
				m_Rate_Root.SetEnable( false );
			}
			// These count shown units in modes 0 and 1. The first counts units that also pass the
			// stricter IsOK check, the second units that fail it. Start becomes active only when
			// the first is above zero and the second is zero.
			int count_16243__no_01 = 0;
			int count_16244__no_01 = 0;
			// Mode 0 hides the unit area and skips the loop, so both counters stay 0. They only
			// affect the Start button, which is shown only in mode 1.
			if( m_DialogMode == 0 ) {
				m_Unit_Root.SetEnable( false );
			}
			else {
				m_Unit_Root.SetEnable( true );
				for( int ii=0; ii<m_LayoutData_WeaponAndChara_Multi.Length; ii++ ) {
					// Both flags start false, so any slot that is not shown below is hidden and
					// its equip button disabled.
					bool disp_flag = false;
					bool disp_equip = false;
					// Slots at or past GetPositionMax, and slots that fail IsOK, fall through to
					// the hiding code below.
					if( ii < data.organize_paramlist.GetPositionMax() ) {
						// Running and result modes use the lighter IsOK check, and show no equip
						// button and no no-weapon icon.
						if( m_DialogMode == 2 || m_DialogMode == 3 ) {
							// Modes 2 and 3 show a unit when it passes IsOK with all flags false.
							// This is the same check mode 3 uses to grant experience.
							if( data.organize_paramlist.IsOK( ii, false, false, false, false ) == true ) {
								m_LayoutData_WeaponAndChara_Multi[ ii ].SetDisp( true, data.organize_paramlist.GetParamWAC( ii ), LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly );
								m_Multi_ConnectPoint_LayoutAbsolute[ ii ].SetEnable( true );
								disp_flag = true;
							}
							else {
								// Dispしないが何もしない.
							}
						}
						else if( m_DialogMode == 0 || m_DialogMode == 1 ) {
							if( data.organize_paramlist.IsOK( ii, false, true, true, true ) == true ) {
								m_LayoutData_WeaponAndChara_Multi[ ii ].SetDisp( true, data.organize_paramlist.GetParamWAC( ii ), LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly );
								m_Multi_ConnectPoint_LayoutAbsolute[ ii ].SetEnable( true );
								
								if( m_DialogMode == 1 ) {
									// SetDisp activates an equip button only here, in mode 1 for a
									// shown unit. Modes 2 and 3 and other values disable it, and
									// mode 0 leaves it untouched while the unit root is disabled.
									m_Equip_LayoutImageButton[ ii ].Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
									disp_equip = true;
								}
								disp_flag = true;
								
								// The stricter check, with the first flag set to true, decides
								// whether this slot's no-weapon icon is shown.
								if( data.organize_paramlist.IsOK( ii, true, true, true, true ) == true ) {
									count_16243__no_01 ++;
									m_NoWeaponIcon_LayoutImageView[ ii ].SetEnable( false );
								}
								else {
									count_16244__no_01 ++;
									m_NoWeaponIcon_LayoutImageView[ ii ].SetEnable( true );
								}
							}
							else {
								// Dispしないが何もしない.
							}
						}
					}
					// Hiding is done here for every slot that was not shown, so stale units from
					// an earlier quest do not remain visible.
					if( disp_flag == false ) {
						m_LayoutData_WeaponAndChara_Multi[ ii ].SetDisp( false, null, LayoutDataWeaponAndChara.ViewType.None );
						m_Multi_ConnectPoint_LayoutAbsolute[ ii ].SetEnable( false );
					}
					if( disp_equip == false ) {
						m_Equip_LayoutImageButton[ ii ].Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
					}
				}
			}
			// The six main buttons by mode: Log in 3, organize in 1, Decide in 0, Start in 1, OK
			// in 3, Cancel in 2. A mode outside 0 to 3 leaves all six hidden and inactive.
			if( m_DialogMode == 3 ) {
				m_Log_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			else {
				m_Log_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			if( m_DialogMode == 1 ) {
				m_ExpeditionOrganize_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			else {
				m_ExpeditionOrganize_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			if( m_DialogMode == 0 ) {
				m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			else {
				m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			if( m_DialogMode == 1 ) {
				// Example: three shown units that all pass the stricter check give counts 3 and 0,
				// so Start is active. If one of them fails, the counts are 2 and 1. With no shown
				// units they are 0 and 0. In both of those cases Start is visible but inactive.
				if( count_16243__no_01 > 0 && count_16244__no_01 == 0 ) {
					m_Start_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
				}
				else {
					// In mode 1 the Start button is always visible, but it is active only when
					// every shown unit passed the stricter check.
					m_Start_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
				}
			}
			else {
				m_Start_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			// OK is active only in mode 3. Mode 2 and every other value hide it the same way.
			if( m_DialogMode == 3 ) {
				m_OK_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			else if( m_DialogMode == 2 ) {
				m_OK_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			else {
				m_OK_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			if( m_DialogMode == 2 ) {
				m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			else {
				m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			
			// 通知フラグ.
			if( m_DialogMode == 1 ) {
				// The notice option is offered only on Android, iOS and Windows. Elsewhere the
				// whole notice group is hidden.
				if( AppEnv.ChkAndroid() == true || AppEnv.ChkIos() == true || AppEnv.ChkWindows() == true ) {
					// In mode 1 on these platforms, the group, the button and its text are enabled
					// again on each redraw.
					m_NoticeFlag_LayoutAbsolute.SetEnable( true );
					m_NoticeFlag_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
					m_NoticeFlag_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_NoticeFlag", new object[] {
					} );
					// The check mark follows the shared flag, so toggling the flag and redrawing
					// updates the image.
					if( m_WorkData.m_NoticeFlag == true ) {
						m_NoticeFlag_LayoutImageView.SetEnable( true );
					}
					else {
						m_NoticeFlag_LayoutImageView.SetEnable( false );
					}
				}
				else {
					m_NoticeFlag_LayoutAbsolute.SetEnable( false );
				}
			}
			else {
				m_NoticeFlag_LayoutAbsolute.SetEnable( false );
			}
		}
		else {
			// The close button is hidden when the dialog is hidden. Here it is used without the
			// null check done in the branch above.
			m_LayoutData_ReturnButton.SetDisp( false );
		}
	}
	
	/// <summary>
	/// The button callbacks below only forward to m_CallBack. The receiver decides what each press
	/// does.
	/// </summary>
	private void cbButtonLog() {
		m_CallBack.Req_Log();
	}
	
	private void cbButtonExpeditionOrganize() {
		
		m_CallBack.Req_ExpeditionOrganize();
	}
	
	private void cbButtonDecide() {
		m_CallBack.Req_Decide();
	}
	
	private void cbButtonCancel() {
		m_CallBack.Req_Cancel();
	}
	
	/// <summary>
	/// The four wrappers map buttons EQUIP1 to EQUIP4 to positions 0 to 3.
	/// </summary>
	private void cbButtonEquep01() {
		cbButtonEquep( 0 );
	}
	
	private void cbButtonEquep02() {
		cbButtonEquep( 1 );
	}
	
	private void cbButtonEquep03() {
		cbButtonEquep( 2 );
	}
	
	private void cbButtonEquep04() {
		cbButtonEquep( 3 );
	}
	
	private void cbButtonEquep( int a_position ) {
		m_CallBack.Req_Equip( a_position );
	}
	
	/// <summary>
	/// Toggles the shared notice flag, redraws the dialog with the same index and mode so the check
	/// mark updates, then stores the flag in the options and saves them.
	/// </summary>
	private void cbButtonNoticeFlag() {
		// The flag is inverted here, before the redraw reads it, so the check mark that SetDisp
		// sets matches the new value.
		if( m_WorkData.m_NoticeFlag == true ) {
			m_WorkData.m_NoticeFlag = false;
		}
		else {
			m_WorkData.m_NoticeFlag = true;
		}
		// クエストごとではないので、ここで変更.
		SetDisp( true, m_Data_ListIndex, m_DialogMode );
		// オプション設定値を更新.
		ComOption.ExpeditionNoticeFg = m_WorkData.m_NoticeFlag;
		// The option is set before the save, so the stored setting holds the value just shown.
		ComOption.ContSave();
	}

};
