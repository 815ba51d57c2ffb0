/// <summary>
/// Presents an emblem picker with two paged icon lists, base icons and mark icons, each with six
/// slots per page, plus a center preview of the current combination. The selected IDs and page
/// indices are fields shared by every button callback; each callback changes one of them and then
/// calls SetDisp, which redraws the whole screen from that state. SetDisp(true) seeds the selection
/// from the work data's emblem parameters when m_LayoutScreen.SetDisp() returns true. The decide
/// button writes both IDs back to the work data and notifies the callback interface. InitStart must
/// run before SetDisp(true), since it creates the widgets SetDisp dereferences; SetFinish and
/// InitSetFinishClear release them again.
/// </summary>
public class SelectEmblemLayoutDataView : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "SelectEmblemLayoutDataView";
	
	/// <summary>
	/// Page counts used for wrapping and for the "n of max" page text; the ID tables in
	/// GetBaseIconId and GetMarkIconId hold exactly 11 pages to match.
	/// </summary>
	public const int s_MaxPage_Base = 11;
	public const int s_MaxPage_Mark = 11;
	/// <summary>
	/// Slots per page; sizes the widget arrays and the six-entry callback arrays in InitStart,
	/// which must stay the same length or indexing them in the loop throws.
	/// </summary>
	public const int s_MaxViewIcon = 6;
	
	
	//========================
	// メンバー変数.
	//========================
	LayoutScreen					m_LayoutScreen = null;
	/// <summary>
	/// Receives Req_Decide when the decide button is pressed; the return button gets the same
	/// callback object.
	/// </summary>
	ISelectEmblemLayoutDataView		m_CallBack = null;
	/// <summary>
	/// Source of the initial selection in SetDisp and target of the decided IDs in cbButtonDecide.
	/// </summary>
	SelectEmblemTool.SelectEmblemWorkData	m_WorkData = null;
	
	LayoutDataReturnButton			m_LayoutData_ReturnButton = null;
	
	/// <summary>
	/// -1 means nothing selected; neither ID table ever yields -1, so no slot is drawn as selected
	/// and the page scan in SetDisp finds no match.
	/// </summary>
	long							m_Select_BaseIconID = -1;
	/// <summary>
	/// Page currently shown in the base list, kept in 0..s_MaxPage_Base-1 by the prev/next
	/// callbacks; it is separate from the page that holds the selected ID.
	/// </summary>
	long							m_Select_BaseIconID_PageIndex = 0;
	long							m_Select_MarkIconID = -1;
	long							m_Select_MarkIconID_PageIndex = 0;
	
	/// <summary>
	/// Declared as image buttons despite the ImageView suffix; they are created by
	/// CreateLayoutImageButton in InitStart.
	/// </summary>
	LayoutImageButton			m_Mark_Prev_LayoutImageView = null;
	LayoutImageButton			m_Mark_Next_LayoutImageView = null;
	LayoutImageButton			m_Base_Prev_LayoutImageView = null;
	LayoutImageButton			m_Base_Next_LayoutImageView = null;
	
	/// <summary>
	/// Anchor named "btn_close" in the layout; the return button sub-layout is attached to this
	/// same name in the constructor.
	/// </summary>
	LayoutAbsolute				m_ConnectPoint_Close_LayoutAbsolute = null;
	LayoutImageButton			m_Decide_LayoutImageButton = null;
	
	LayoutImageView				m_CenterEmblem_Base_LayoutImageView = null;
	LayoutImageView				m_CenterEmblem_Mark_LayoutImageView = null;
	
	/// <summary>
	/// Per-slot icon images, buttons and root anchors share index i, so slot i of each array
	/// belongs to the same on-screen cell.
	/// </summary>
	LayoutImageView[]			m_BaseList_LayoutImageView = null;
	LayoutImageButton[]			m_BaseList_LayoutImageButton = null;
	LayoutAbsolute[]			m_BaseList_Root_LayoutAbsolute = null;

	LayoutImageView[]			m_MarkList_LayoutImageView = null;
	LayoutImageButton[]			m_MarkList_LayoutImageButton = null;
	LayoutAbsolute[]			m_MarkList_Root_LayoutAbsolute = null;
	
	LayoutTextView				m_Page_Base_LayoutTextView = null;
	LayoutTextView				m_Page_Mark_LayoutTextView = null;
	
	
	
	//==============================================================
	// コンストラクタ.
	//==============================================================
	public SelectEmblemLayoutDataView( SelectEmblemTool.SelectEmblemWorkData	a_workdata,
									   ISelectEmblemLayoutDataView				a_callback,
									   Render2DManager.eLayer					a_layer,
									   LayoutItemCollector						a_layoutitemcollector,
									   Layout2TouchManager						a_touchmanager )
	{
		//終了＆クリア.
		m_WorkData = a_workdata;
		// Puts the selection fields into their empty state before the screen exists; the widget
		// references are still null at this point.
		InitSetFinishClear();
		
		// The screen is keyed by this type's full name and shares the caller's touch manager with
		// the return button.
		m_LayoutScreen = new LayoutScreen( this.GetType().FullName, a_touchmanager );
		// The same layer pair is applied again by SetLayer, which lets a caller move the screen
		// later.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
		
		
		m_CallBack = a_callback;
		
		
		m_LayoutData_ReturnButton = null;
		// The close button is its own layout object with the same work data, callback and layer,
		// so it draws and reacts alongside this screen.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton( a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, s_MyClassName );
		// Hooks the return button onto the "btn_close" point that InitStart later creates as
		// m_ConnectPoint_Close_LayoutAbsolute.
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_ReturnButton, null, null, "btn_close" );
		
		
		
		
		//コレクター.
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector, 
											   new LayoutScreen.CollectEventCallBackType( CollectorEventCallBack ) );
	}


	//終了＆クリア.
	void InitSetFinishClear()
	{
		
		// Resets both pages to the first and both selections to -1, the same values InitStart sets
		// after building the layout.
		m_Select_BaseIconID_PageIndex = 0;
		m_Select_BaseIconID = -1;
		m_Select_MarkIconID_PageIndex = 0;
		m_Select_MarkIconID = -1;
		
		
		// Every widget reference created in InitStart is passed by ref here, so a repeated
		// InitStart after SetFinish starts again from released widgets.
		InstanceDeleter.SetFinish( ref m_Mark_Prev_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Mark_Next_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Base_Prev_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Base_Next_LayoutImageView );
		
		InstanceDeleter.SetFinish( ref m_ConnectPoint_Close_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_Decide_LayoutImageButton );
		
		InstanceDeleter.SetFinish( ref m_CenterEmblem_Base_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_CenterEmblem_Mark_LayoutImageView );
		
		InstanceDeleter.SetFinish( ref m_BaseList_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_BaseList_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_BaseList_Root_LayoutAbsolute );

		InstanceDeleter.SetFinish( ref m_MarkList_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_MarkList_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_MarkList_Root_LayoutAbsolute );
		
		InstanceDeleter.SetFinish( ref m_Page_Base_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Page_Mark_LayoutTextView );
	}
	

	/// <summary>
	/// レイアウトデータ本体を取得する.
	/// </summary>
	public LayoutScreen GetLayoutScreen()
	{
		// Gives owners access to the underlying screen, for example to read its display state.
		return m_LayoutScreen;
	}


	/// <summary>
	/// 出力終了するよう設定する.
	/// </summary>
	public void SetFinish()
	{
		// The screen is told to finish first, and only then are this object's widget references
		// released and the selection reset.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}

	/// <summary>
	/// 入力有効無効を切り替えます.
	/// </summary>
	public void SetInput( bool a_flag )
	{
		m_LayoutScreen.SetInput( a_flag );
	}
	
	/// <summary>
	/// 必ずメインスレッドで管理するイベントを作る.
	/// </summary>
	public void SetMustDisableEvent( bool a_flag )
	{
		m_LayoutScreen.SetMustDisableEvent( a_flag );
	}
	
	/// <summary>
	/// (フレームワーク大元の仕様追加に伴う)マルチスレッド対策:
	/// マルチスレッド対策による切り分けをしていた関数の中身をそのままここに移動.
	/// InitStart側が実行を完了するまで(m_LayoutScreen.IsDispEnable==true)の間実行されます.
	/// </summary>
	public void InitStart()
	{
		//終了＆クリア.
		InitSetFinishClear();
		
		
		//-------------------------------
		// レイアウト作成.
		//-------------------------------
		m_LayoutScreen.InitStart( "union2_mk_emblem_layout", new string[]{ "union_pack" }, new string[]{ "union_pack_uvlist" }, LayoutScreen.GuiType.Off );
		// All arguments are null with GUI off, so no scroll content is configured here.
		m_LayoutScreen.AddScrollSubLayout( null, null, null, null, null, LayoutScreen.GuiType.Off );
		
		
		//コレクター内展開.
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );
		
		
		//初期化.
		m_Select_BaseIconID_PageIndex = 0;
		// Repeats the reset already done by InitSetFinishClear at the top of InitStart; the real
		// selection is loaded later in SetDisp.
		m_Select_BaseIconID = -1;
		m_Select_MarkIconID_PageIndex = 0;
		m_Select_MarkIconID = -1;
		
		
		// Each page button wraps its list with the TAB sound; the callback only moves the page
		// index and redraws.
		m_Mark_Prev_LayoutImageView = m_LayoutScreen.CreateLayoutImageButton( 
				null, null, "btn_emb_mark_l", "btn_emb_l", true,
				new BaseUIC.UICEventerCall( cbButtonMarkPrev ), new CallBackSoundData( ComSound.eSeList.TAB ), "MARK_PREV" );
		
		m_Mark_Next_LayoutImageView = m_LayoutScreen.CreateLayoutImageButton( 
				null, null, "btn_emb_mark_r", "btn_emb_r", true,
				new BaseUIC.UICEventerCall( cbButtonMarkNext ), new CallBackSoundData( ComSound.eSeList.TAB ), "MARK_NEXT" );
				
		m_Base_Prev_LayoutImageView = m_LayoutScreen.CreateLayoutImageButton( 
				null, null, "btn_emb_base_l", "btn_emb_l", true,
				new BaseUIC.UICEventerCall( cbButtonBasePrev ), new CallBackSoundData( ComSound.eSeList.TAB ), "BASE_PREV" );
		
		m_Base_Next_LayoutImageView = m_LayoutScreen.CreateLayoutImageButton( 
				null, null, "btn_emb_base_r", "btn_emb_r", true,
				new BaseUIC.UICEventerCall( cbButtonBaseNext ), new CallBackSoundData( ComSound.eSeList.TAB ), "BASE_NEXT" );
		
		
		// Created so the return button attached in the constructor has a point to sit on; SetDisp
		// enables it.
		m_ConnectPoint_Close_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "btn_close", true );
		
		// The decide button alone uses the IMPORTANT1 sound and commits the selection.
		m_Decide_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( 
								null, null, "btn_decide2", "btn_02", true, 
								new BaseUIC.UICEventerCall( cbButtonDecide ), new CallBackSoundData( ComSound.eSeList.IMPORTANT1 ), "DECIDE" );
		
		// Center preview of the chosen pair; SetDisp fills it from com_emb_0_xx for the base and
		// com_emb_1_xx for the mark.
		m_CenterEmblem_Base_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null,
																				null, "ico_emb_base", true );
		m_CenterEmblem_Mark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null,
																				null, "ico_emb_mark", true );
		
		
																				
		int					a_base_button_widget_num = s_MaxViewIcon;
		m_BaseList_LayoutImageView = new LayoutImageView[  a_base_button_widget_num ];
		m_BaseList_LayoutImageButton = new LayoutImageButton[  a_base_button_widget_num ];
		m_BaseList_Root_LayoutAbsolute = new LayoutAbsolute[  a_base_button_widget_num ];
		// Entry i is cbButtonSelectBaseNN for NN equal to i, so pressing slot i passes i to
		// cbButtonSelectBase.
		BaseUIC.UICEventerCall[]	a_eventCallList_base = new BaseUIC.UICEventerCall[]
		{
			new BaseUIC.UICEventerCall( cbButtonSelectBase00 ),
			new BaseUIC.UICEventerCall( cbButtonSelectBase01 ),
			new BaseUIC.UICEventerCall( cbButtonSelectBase02 ),
			new BaseUIC.UICEventerCall( cbButtonSelectBase03 ),
			new BaseUIC.UICEventerCall( cbButtonSelectBase04 ),
			new BaseUIC.UICEventerCall( cbButtonSelectBase05 ),
		};
		for( int i=0; i<m_BaseList_LayoutImageButton.Length; i++ )
		{
			// Root names are one-based: i = 0 gives "base_ico01" and i = 5 gives "base_ico06",
			// while the button IDs run "BASE0" to "BASE5".
			m_BaseList_Root_LayoutAbsolute[ i ] = m_LayoutScreen.CreateLayoutAbsolute(
					null, null,
					null, "base_ico"+(i+1).ToString("D2"), true );
					
			m_BaseList_LayoutImageButton[ i ] = m_LayoutScreen.CreateLayoutImageButton(
					null, m_BaseList_Root_LayoutAbsolute[ i ],
					null, "btn_08", true, 
					a_eventCallList_base[i], new CallBackSoundData( ComSound.eSeList.CHANGE ), "BASE"+i );
			// Tab mode lets the selected slot be shown as inactive when SetDisp passes false as
			// the last argument.
			m_BaseList_LayoutImageButton[ i ].SetMode( LayoutImageButton.Mode.TabMode );
					
			m_BaseList_LayoutImageView[ i ] = m_LayoutScreen.CreateLayoutImageView(
					null, m_BaseList_Root_LayoutAbsolute[ i ],
					null, "base_ico", true );
		}


		int					a_mark_button_widget_num = s_MaxViewIcon;
		m_MarkList_LayoutImageView = new LayoutImageView[  a_mark_button_widget_num ];
		m_MarkList_LayoutImageButton = new LayoutImageButton[  a_mark_button_widget_num ];
		m_MarkList_Root_LayoutAbsolute = new LayoutAbsolute[  a_mark_button_widget_num ];
		// Same pairing as the base list: entry i forwards index i to cbButtonSelectMark.
		BaseUIC.UICEventerCall[]	a_eventCallList_mark = new BaseUIC.UICEventerCall[]
		{
			new BaseUIC.UICEventerCall( cbButtonSelectMark00 ),
			new BaseUIC.UICEventerCall( cbButtonSelectMark01 ),
			new BaseUIC.UICEventerCall( cbButtonSelectMark02 ),
			new BaseUIC.UICEventerCall( cbButtonSelectMark03 ),
			new BaseUIC.UICEventerCall( cbButtonSelectMark04 ),
			new BaseUIC.UICEventerCall( cbButtonSelectMark05 ),
		};
		for( int i=0; i<m_MarkList_LayoutImageButton.Length; i++ )
		{
			// Mark roots follow the same one-based naming, "mark_ico01" to "mark_ico06".
			m_MarkList_Root_LayoutAbsolute[ i ] = m_LayoutScreen.CreateLayoutAbsolute(
					null, null,
					null, "mark_ico"+(i+1).ToString("D2"), true );
			m_MarkList_LayoutImageButton[ i ] = m_LayoutScreen.CreateLayoutImageButton(
					null, m_MarkList_Root_LayoutAbsolute[ i ],
					null, "btn_08", true, 
					a_eventCallList_mark[i], new CallBackSoundData( ComSound.eSeList.CHANGE ), "MARK"+i );
			m_MarkList_LayoutImageButton[ i ].SetMode( LayoutImageButton.Mode.TabMode );
					
			m_MarkList_LayoutImageView[ i ] = m_LayoutScreen.CreateLayoutImageView(
					null, m_MarkList_Root_LayoutAbsolute[ i ],
					null, "mark_ico", true );
		}
		
		
		// The base page counter is bound to "tx_union_emb_page2" and the mark page counter to
		// "tx_union_emb_page1".
		m_Page_Base_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_union_emb_page2", true );
		m_Page_Mark_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_union_emb_page1", true );
	}

	/// <summary>
	/// 初期化中かどうかを取得する. true = 初期化中.
	/// </summary>
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	
	/// <summary>
	/// 破棄を開始させる.
	/// </summary>
	public void DisableStart( bool a_fadeout, int a_delay_count=0 )
	{
		m_LayoutScreen.DisableStart( a_fadeout, a_delay_count );
	}

	
	/// <summary>
	/// 破棄中かどうかを取得する. true = 破棄中.
	/// </summary>
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}
	
	
	/// <summary>
	/// メインスレッドの一番最初で更新される.
	/// </summary>
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	/// <summary>
	/// 動作を更新する. a_uic_flag=UICを使用するように切り替えます.
	/// </summary>
	public void ContMain( bool a_uic_flag )
	{
		//-------------------------
		// UIC使用切替.
		//-------------------------
		bool		a_change_uic = a_uic_flag;
		
		
		//-------------------------
		// 動作の変更.
		//-------------------------
		bool		a_endwaitchange = false;
		// a_endwaitchange is set by the screen and tells whether the state change must wait.
		LayoutScreen.ContMainState	a_state = 
							m_LayoutScreen.GetContMainState( ref a_endwaitchange );
		
		// Only the two transitional states are advanced here; when DispNow is active, all
		// per-frame work happens in m_LayoutScreen.ContMain.
		switch( a_state )
		{
			// Initialization is marked finished on the first frame where no wait is pending.
			case LayoutScreen.ContMainState.InitNow:
				{
					//終了待ち中はここで状態を動かしません.
					if( a_endwaitchange == false )
					{
						//初期化終了.
						m_LayoutScreen.SetContMainState_EndInit();
					}
				}
				break;

			// Disabling is completed the same way once no wait is pending.
			case LayoutScreen.ContMainState.DisableNow:
				{
					//終了待ち中はここで状態を動かしません.
					if( a_endwaitchange == false )
					{
						//破棄終了.
						m_LayoutScreen.SetContMainState_EndDisable();
					}
				}
				break;
				
			case LayoutScreen.ContMainState.DispNow:
				{
				}
				break;
		}
		
		
		//===========================
		// BaseOld.ContMain相当を実行.
		//===========================
		m_LayoutScreen.ContMain( a_change_uic, true );
	}

	/// <summary>
	/// 指定するName_MarkIconのIDを取得する.
	/// </summary>
	public long GetMarkIconId( long a_pageindex, int a_viewindex )
	{
		// Valid pages are 0 to 10, written as the literal 11-1 instead of s_MaxPage_Mark, so
		// changing the constant alone does not extend this table. An out-of-range page returns 0,
		// which is also the ID of page 0 slot 0.
		if( a_pageindex < 0 || a_pageindex > 11-1 ){
			return 0;
		}
		
		// Each page holds IDs page*20 through page*20+5; for example page 3, slot 4 gives 64, and
		// page 10, slot 0 gives 200.
		switch( a_pageindex )
		{
			case 0:
				switch( a_viewindex ){
					case 0: return 0;
					case 1: return 1;
					case 2: return 2;
					case 3: return 3;
					case 4: return 4;
					case 5: return 5;
				}
				// A slot outside 0..5 breaks out here and reaches the final return, so it also
				// yields 0.
				break;
			case 1:
				switch( a_viewindex ){
					case 0: return 20;
					case 1: return 21;
					case 2: return 22;
					case 3: return 23;
					case 4: return 24;
					case 5: return 25;
				}
				break;
			case 2:
				switch( a_viewindex ){
					case 0: return 40;
					case 1: return 41;
					case 2: return 42;
					case 3: return 43;
					case 4: return 44;
					case 5: return 45;
				}
				break;
			case 3:
				switch( a_viewindex ){
					case 0: return 60;
					case 1: return 61;
					case 2: return 62;
					case 3: return 63;
					case 4: return 64;
					case 5: return 65;
				}
				break;
			case 4:
				switch( a_viewindex ){
					case 0: return 80;
					case 1: return 81;
					case 2: return 82;
					case 3: return 83;
					case 4: return 84;
					case 5: return 85;
				}
				break;
			case 5:
				switch( a_viewindex ){
					case 0: return 100;
					case 1: return 101;
					case 2: return 102;
					case 3: return 103;
					case 4: return 104;
					case 5: return 105;
				}
				break;
			case 6:
				switch( a_viewindex ){
					case 0: return 120;
					case 1: return 121;
					case 2: return 122;
					case 3: return 123;
					case 4: return 124;
					case 5: return 125;
				}
				break;
			case 7:
				switch( a_viewindex ){
					case 0: return 140;
					case 1: return 141;
					case 2: return 142;
					case 3: return 143;
					case 4: return 144;
					case 5: return 145;
				}
				break;
			case 8:
				switch( a_viewindex ){
					case 0: return 160;
					case 1: return 161;
					case 2: return 162;
					case 3: return 163;
					case 4: return 164;
					case 5: return 165;
				}
				break;
			case 9:
				switch( a_viewindex ){
					case 0: return 180;
					case 1: return 181;
					case 2: return 182;
					case 3: return 183;
					case 4: return 184;
					case 5: return 185;
				}
				break;
			case 10:
				switch( a_viewindex ){
					case 0: return 200;
					case 1: return 201;
					case 2: return 202;
					case 3: return 203;
					case 4: return 204;
					case 5: return 205;
				}
				break;
		}
		return 0;
	}
	
	/// <summary>
	/// 指定するName_BaseIconのIDを取得する.
	/// </summary>
	public long GetBaseIconId( long a_pageindex, int a_viewindex )
	{
		// Same bounds rule and same page*20+slot layout as GetMarkIconId; for example page 2, slot
		// 1 gives 41.
		if( a_pageindex < 0 || a_pageindex > 11-1 ){
			return 0;
		}
		
		switch( a_pageindex )
		{
			case 0:
				switch( a_viewindex ){
					case 0: return 0;
					case 1: return 1;
					case 2: return 2;
					case 3: return 3;
					case 4: return 4;
					case 5: return 5;
				}
				break;
			case 1:
				switch( a_viewindex ){
					case 0: return 20;
					case 1: return 21;
					case 2: return 22;
					case 3: return 23;
					case 4: return 24;
					case 5: return 25;
				}
				break;
			case 2:
				switch( a_viewindex ){
					case 0: return 40;
					case 1: return 41;
					case 2: return 42;
					case 3: return 43;
					case 4: return 44;
					case 5: return 45;
				}
				break;
			case 3:
				switch( a_viewindex ){
					case 0: return 60;
					case 1: return 61;
					case 2: return 62;
					case 3: return 63;
					case 4: return 64;
					case 5: return 65;
				}
				break;
			case 4:
				switch( a_viewindex ){
					case 0: return 80;
					case 1: return 81;
					case 2: return 82;
					case 3: return 83;
					case 4: return 84;
					case 5: return 85;
				}
				break;
			case 5:
				switch( a_viewindex ){
					case 0: return 100;
					case 1: return 101;
					case 2: return 102;
					case 3: return 103;
					case 4: return 104;
					case 5: return 105;
				}
				break;
			case 6:
				switch( a_viewindex ){
					case 0: return 120;
					case 1: return 121;
					case 2: return 122;
					case 3: return 123;
					case 4: return 124;
					case 5: return 125;
				}
				break;
			case 7:
				switch( a_viewindex ){
					case 0: return 140;
					case 1: return 141;
					case 2: return 142;
					case 3: return 143;
					case 4: return 144;
					case 5: return 145;
				}
				break;
			case 8:
				switch( a_viewindex ){
					case 0: return 160;
					case 1: return 161;
					case 2: return 162;
					case 3: return 163;
					case 4: return 164;
					case 5: return 165;
				}
				break;
			case 9:
				switch( a_viewindex ){
					case 0: return 180;
					case 1: return 181;
					case 2: return 182;
					case 3: return 183;
					case 4: return 184;
					case 5: return 185;
				}
				break;
			case 10:
				switch( a_viewindex ){
					case 0: return 200;
					case 1: return 201;
					case 2: return 202;
					case 3: return 203;
					case 4: return 204;
					case 5: return 205;
				}
				break;
		}
		return 0;
	}
	
	//============================================
	// コレクター変数:a_eventname
	//============================================
	
	//コレクターからのイベント通知のコールバック.
	public bool CollectorEventCallBack( string a_eventname, long a_value )
	{
		// Every collector event is accepted without any action.
		return true;
	}

	/// <summary>
	/// 配置階層を変更する.
	/// </summary>
	public void SetLayer( Render2DManager.eLayer a_layer )
	{
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
	}
	
	/// <summary>
	/// 表示有効(true) or 表示無効(false)を切り替える.
	/// </summary>
	public void SetDisp( bool a_disp )
	{
		// Hiding only turns the screen off; the selection fields are kept, so the next show starts
		// from them unless the work data reload below runs.
		if( a_disp == false )
		{
			//無効とする.
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			// The stored IDs are reloaded only when the screen's SetDisp reports true; otherwise
			// the in-memory selection from earlier clicks is kept.
			if( m_LayoutScreen.SetDisp() == true ){
				m_Select_BaseIconID = m_WorkData.m_UnionEmblemParam.GetIconID_Base();
				m_Select_MarkIconID = m_WorkData.m_UnionEmblemParam.GetIconID_Mark();
				
				// Scans every page and slot for the stored base ID and moves the page there. IDs
				// are unique in the table, so at most one cell matches; with no match, for example
				// -1, the page index keeps its previous value.
				for(int i=0; i<s_MaxPage_Base; i++ ){
					for(int j=0; j<s_MaxViewIcon; j++ ){
						if( GetBaseIconId( i, j ) == m_Select_BaseIconID ){
							m_Select_BaseIconID_PageIndex = i;
						}
					}
				}
				// Same scan for the mark list; an ID of 205 lands on page 10, an ID of 6 matches
				// no cell.
				for(int i=0; i<s_MaxPage_Mark; i++ ){
					for(int j=0; j<s_MaxViewIcon; j++ ){
						if( GetMarkIconId( i, j ) == m_Select_MarkIconID ){
							m_Select_MarkIconID_PageIndex = i;
						}
					}
				}
				
			}
		}
		// All widget updates below need InitStart to have run, because they dereference the fields
		// it creates.
		if( a_disp == true )
		{
			// The page arrows and the decide button are fully enabled on every redraw.
			m_Mark_Prev_LayoutImageView.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			m_Mark_Next_LayoutImageView.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			m_Base_Prev_LayoutImageView.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			m_Base_Next_LayoutImageView.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			
			// Enables the anchor that the return button sits on, then shows the return button
			// itself.
			m_ConnectPoint_Close_LayoutAbsolute.SetEnable( true );
			m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			
			if( m_LayoutData_ReturnButton != null )
			{
				m_LayoutData_ReturnButton.SetDisp( true );
			}
			
			
			//-------------------------
			// getData.
			//-------------------------
			// 中央アイコン.
			m_CenterEmblem_Base_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "com_emb_0_xx" ), m_Select_BaseIconID, true );
			// Preview frames are chosen by the selected IDs; with -1 the texture lookup receives
			// -1.
			m_CenterEmblem_Mark_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "com_emb_1_xx" ), m_Select_MarkIconID, true );
			
			//ページ番号.
			m_Page_Base_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_ValueOfMax", ( m_Select_BaseIconID_PageIndex + 1 ), (long)s_MaxPage_Base );
			// Shown as one-based page of max, so page index 0 displays as 1 of 11.
			m_Page_Mark_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_ValueOfMax", ( m_Select_MarkIconID_PageIndex + 1 ), (long)s_MaxPage_Mark );

			//エンブレム.
			for(int i=0; i<m_BaseList_LayoutImageButton.Length; i++ )
			{
				// Slot i on the current page gets its ID from the table; for example page 1, slot
				// 2 gives 22.
				long					a_iconid = GetBaseIconId( m_Select_BaseIconID_PageIndex, i );
				m_BaseList_Root_LayoutAbsolute[ i ].SetEnable( true );
				// Only IDs that exist in the texture set are selectable; others fall to the gray,
				// disabled branch.
				if( StaticTexturePackage.GetLayoutUvTextureData( "com_emb_0_xx" ).IsExist( a_iconid ) == true )
				{
					m_BaseList_LayoutImageView[ i ].SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "com_emb_0_xx" ), a_iconid, true );

					m_BaseList_Root_LayoutAbsolute[ i ].SetColor( null );
					// The selected cell is drawn as the inactive tab, and all other available
					// cells as active ones.
					if( a_iconid == m_Select_BaseIconID ){
						m_BaseList_LayoutImageButton[ i ].Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
					}else{
						m_BaseList_LayoutImageButton[ i ].Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
					}
				}
				else
				{
					// Missing icons are grayed at the root, and both the button and the image are
					// disabled.
					m_BaseList_Root_LayoutAbsolute[ i ].SetColor( "DARKGRAY" );
					m_BaseList_LayoutImageButton[ i ].Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
					m_BaseList_LayoutImageView[ i ].SetEnable( false );
				}
			}
			//マーク.
			for(int i=0; i<m_MarkList_LayoutImageButton.Length; i++ )
			{
				// Same per-slot rendering as the base list, against the com_emb_1_xx texture set.
				long					a_iconid = GetMarkIconId( m_Select_MarkIconID_PageIndex, i );
				m_MarkList_Root_LayoutAbsolute[ i ].SetEnable( true );
				// An ID missing from com_emb_1_xx leaves that mark slot gray and unclickable.
				if( StaticTexturePackage.GetLayoutUvTextureData( "com_emb_1_xx" ).IsExist( a_iconid ) == true )
				{
					m_MarkList_LayoutImageView[ i ].SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData( "com_emb_1_xx" ), a_iconid, true );
					
					m_MarkList_Root_LayoutAbsolute[ i ].SetColor( null );
					// The mark slot whose ID equals the selection is shown inactive.
					if( a_iconid == m_Select_MarkIconID ){
						m_MarkList_LayoutImageButton[ i ].Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
					}else{
						m_MarkList_LayoutImageButton[ i ].Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
					}
				}
				else
				{
					// Gray root plus disabled button and image mark an unavailable mark slot.
					m_MarkList_Root_LayoutAbsolute[ i ].SetColor( "DARKGRAY" );
					m_MarkList_LayoutImageButton[ i ].Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
					m_MarkList_LayoutImageView[ i ].SetEnable( false );
				}
			}
		}
	}


	//============================================
	// コールバック関数.
	//============================================
	void cbButtonDecide()
	{
		// The mark ID is passed first and the base ID second; a selection of -1 is written back
		// unchanged if nothing was chosen.
		m_WorkData.m_UnionEmblemParam.SetIconID( m_Select_MarkIconID, m_Select_BaseIconID );
		// The owner is notified only after the work data holds the new pair.
		m_CallBack.Req_Decide();
	}
	/// <summary>
	/// Each page callback redraws with the screen's current display state, so a hidden screen stays
	/// hidden and is only set off again.
	/// </summary>
	void cbButtonMarkPrev()
	{
		// Moves back one page and wraps from 0 to the last page, 10.
		m_Select_MarkIconID_PageIndex --;
		if( m_Select_MarkIconID_PageIndex < 0 )
		{
			m_Select_MarkIconID_PageIndex = s_MaxPage_Mark-1;
		}
		SetDisp( m_LayoutScreen.IsDisp() );
	}

	/// <summary>
	/// Moves forward one page and wraps from 10 back to 0.
	/// </summary>
	void cbButtonMarkNext()
	{
		m_Select_MarkIconID_PageIndex ++;
		if( m_Select_MarkIconID_PageIndex >= s_MaxPage_Mark )
		{
			m_Select_MarkIconID_PageIndex = 0;
		}
		SetDisp( m_LayoutScreen.IsDisp() );
	}

	/// <summary>
	/// Base list backward paging with the same wrap from 0 to 10.
	/// </summary>
	void cbButtonBasePrev()
	{
		m_Select_BaseIconID_PageIndex --;
		if( m_Select_BaseIconID_PageIndex < 0 )
		{
			m_Select_BaseIconID_PageIndex = s_MaxPage_Base-1;
		}
		SetDisp( m_LayoutScreen.IsDisp() );
	}

	/// <summary>
	/// Base list forward paging, wrapping 10 to 0.
	/// </summary>
	void cbButtonBaseNext()
	{
		m_Select_BaseIconID_PageIndex ++;
		if( m_Select_BaseIconID_PageIndex >= s_MaxPage_Base )
		{
			m_Select_BaseIconID_PageIndex = 0;
		}
		SetDisp( m_LayoutScreen.IsDisp() );
	}

	/// <summary>
	/// Fixed entry points for the six base slots, since each button takes a parameterless callback.
	/// </summary>
	void cbButtonSelectBase00()
	{
		cbButtonSelectBase( 0 );
	}
	void cbButtonSelectBase01()
	{
		cbButtonSelectBase( 1 );
	}
	void cbButtonSelectBase02()
	{
		cbButtonSelectBase( 2 );
	}
	void cbButtonSelectBase03()
	{
		cbButtonSelectBase( 3 );
	}
	void cbButtonSelectBase04()
	{
		cbButtonSelectBase( 4 );
	}
	void cbButtonSelectBase05()
	{
		cbButtonSelectBase( 5 );
	}
	
	/// <summary>
	/// Selection is taken from the page currently shown, so selecting on page 4, slot 1 stores ID
	/// 81.
	/// </summary>
	void cbButtonSelectBase( int a_index )
	{
		m_Select_BaseIconID = GetBaseIconId( m_Select_BaseIconID_PageIndex, a_index );
		// The redraw moves the inactive tab to the new cell and updates the preview.
		SetDisp( m_LayoutScreen.IsDisp() );
	}


	/// <summary>
	/// Fixed entry points for the six mark slots, each forwarding its own index.
	/// </summary>
	void cbButtonSelectMark00()
	{
		cbButtonSelectMark( 0 );
	}
	void cbButtonSelectMark01()
	{
		cbButtonSelectMark( 1 );
	}
	void cbButtonSelectMark02()
	{
		cbButtonSelectMark( 2 );
	}
	void cbButtonSelectMark03()
	{
		cbButtonSelectMark( 3 );
	}
	void cbButtonSelectMark04()
	{
		cbButtonSelectMark( 4 );
	}
	void cbButtonSelectMark05()
	{
		cbButtonSelectMark( 5 );
	}

	/// <summary>
	/// Stores the mark ID for the shown page and slot, for example page 0, slot 5 gives 5.
	/// </summary>
	void cbButtonSelectMark( int a_index )
	{
		m_Select_MarkIconID = GetMarkIconId( m_Select_MarkIconID_PageIndex, a_index );
		SetDisp( m_LayoutScreen.IsDisp() );
	}
	
}
