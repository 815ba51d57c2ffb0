//*****************************************************************************************
// 選択リストのサブレイアウトデータ(項目リストのアイテム / コマンドタイプ)
//*****************************************************************************************
public class SelListLayoutDataSelectListItemCommand : IComDispLayoutDataInterface
{
	/// <summary>
	/// The class name constant is the prefix of the collector keys built in InitStart. The screen
	/// registers as name + "." + parent index, and the list button adds ".ListItemButton". With
	/// parent index 3 the keys are "SelListLayoutDataSelectListItemCommand.3" and
	/// "SelListLayoutDataSelectListItemCommand.3.ListItemButton", so rows built with different
	/// parent indices get different keys.
	/// </summary>
	public	const	string	s_MyClassName	= "SelListLayoutDataSelectListItemCommand";

	// レイアウトスクリーン
	private	LayoutScreen								m_LayoutScreen;
	// コールバック
	private	ISelListLayoutDataSelectListItemCommand		m_CallBack;

	// 作業用データ
	private	SelListTool.SelListWorkData					m_WorkData;

	// 親データ
	private	SelListLayoutDataSelectListMenu				m_Parent;

	// 親レイアウトの項目リストのインデックス
	private int m_ParentIndex = -1;
	// 親レイアウトのレイアウトデータのデータリスト上のインデックス
	private	int m_Data_ListIndex = -1;

	// アブソリュート
	private LayoutAbsolute	m_Organize_LayoutAbsolute		= null;
	// 背景全体の編成 (内セットオフアイコンの表示非表示切り替え)
	private LayoutImageView	m_SetOffIcon_LayoutImageView	= null;
	// リストアイテム
	private	LayoutImageButton	m_ListItem_LayoutImageButton	= null;

	//=========================================================================================
	// コンストラクタ
	//=========================================================================================
	public SelListLayoutDataSelectListItemCommand( SelListTool.SelListWorkData a_workdata, SelListLayoutDataSelectListMenu a_parent, int a_index, ISelListLayoutDataSelectListItemCommand a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager )
	{
		//-----------------------------------------------------------------------------------------
		// 作業用データ
		//-----------------------------------------------------------------------------------------
		m_WorkData			= a_workdata;

		//-----------------------------------------------------------------------------------------
		// 親データ
		//-----------------------------------------------------------------------------------------
		m_Parent			= a_parent;

		//-----------------------------------------------------------------------------------------
		// 親レイアウトの項目リストのインデックス
		//-----------------------------------------------------------------------------------------
		m_ParentIndex		= a_index;

		//-----------------------------------------------------------------------------------------
		// 終了設定
		//-----------------------------------------------------------------------------------------
		InitSetFinishClear();

		//-----------------------------------------------------------------------------------------
		// 画面 (必要なテキストやその他パーツは構築時に作成する)
		//-----------------------------------------------------------------------------------------
		m_LayoutScreen = new LayoutScreen( this.GetType().FullName, a_touchmanager );
		// The screen is created after InitSetFinishClear has run. That works because
		// InitSetFinishClear touches only the list index and the three part fields, never
		// m_LayoutScreen. SetLayer below passes the same eLayer.NUM second argument, so a later
		// layer change matches the layer set here.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );	// レイヤー設定

		//-----------------------------------------------------------------------------------------
		// 各ボタンイベントの転送先
		//-----------------------------------------------------------------------------------------
		m_CallBack		= a_callback;

		// レイアウト通知受け取りのコールバック
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType( CollectorEventCallBack ) );
	}

	//====================================================================
	// 終了設定及び終了クリア
	//====================================================================
	private void InitSetFinishClear()
	{
		// 表示中のデータリストのインデックス
		m_Data_ListIndex				= -1;

		// 各アブソリュートモデル
		InstanceDeleter.SetFinish( ref m_Organize_LayoutAbsolute );

		// 各イメージ表示モデル
		InstanceDeleter.SetFinish( ref m_SetOffIcon_LayoutImageView );

		// 各ボタン類
		InstanceDeleter.SetFinish( ref m_ListItem_LayoutImageButton );
	}

	//====================================================================
	// レイアウトスクリーン所得
	//====================================================================
	public LayoutScreen	GetLayoutScreen()		{ return m_LayoutScreen; }

	//====================================================================
	// 終了設定
	//====================================================================
	public void	SetFinish()
	{
		// シーン終了設定
		m_LayoutScreen.SetFinish();

		// 終了設定及び終了クリア
		InitSetFinishClear();
	}

	//====================================================================
	// 入力開始
	//====================================================================
	public void SetInput( bool a_flag )	{ m_LayoutScreen.SetInput( a_flag ); }

	//====================================================================
	// 必ず終了通知を受けるフラグ設定
	//====================================================================
	public void SetMustDisableEvent( bool a_flag )	{ m_LayoutScreen.SetMustDisableEvent( a_flag ); }

	/// <summary>
	/// This is the row slot index fixed at construction, and SetDisp does not change it.
	/// m_Data_ListIndex, by contrast, follows whichever data entry is shown. The parent index also
	/// forms the collector keys and the button id, for example "LISTITEM_0" for slot 0.
	/// </summary>
	public int GetParentIndex() { return m_ParentIndex; }

	//====================================================================
	// 初期化開始
	//====================================================================
    public void InitStart()
    {
		// 終了設定及び終了クリア
		InitSetFinishClear();

		// 画面
		m_LayoutScreen.InitStart( "sel_list_sub_orga_layout", new string[]{ "sel_list_pack" },	new string[]{ "sel_list_pack_uvlist" }, LayoutScreen.GuiType.Off );

		//-----------------------------------------------------------------------------------------
		// レイアウトデータアイテムコレクターに登録
		//-----------------------------------------------------------------------------------------
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName + "." + m_ParentIndex.ToString() );

		// 表示中のデータリストのインデックス
		m_Data_ListIndex = -1;

		//-----------------------------------------------------------------------------------------
		// 各アブソリュートモデル
		//-----------------------------------------------------------------------------------------
		m_Organize_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute( null, null, null,	"sel_list_sub_orga", true );
		// 背景全体の編成 (内セットオフアイコンの表示非表示切り替え)
		m_SetOffIcon_LayoutImageView	= m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga",	"parts_sel_list_fr_off", false );

		//-----------------------------------------------------------------------------------------
		// 各ボタン類
		//-----------------------------------------------------------------------------------------
		// リストアイテム
		m_ListItem_LayoutImageButton	= m_LayoutScreen.CreateLayoutImageButton( null, m_Organize_LayoutAbsolute, "btn_sel_list_s", "btn", true, new BaseUIC.UICEventerCall( cbButtonListItem ), new CallBackSoundData( ComSound.eSeList.YES ), "LISTITEM_" + m_ParentIndex.ToString() );
		// This is called on the newly created button before it is registered with the collector.
		// The button needs m_Organize_LayoutAbsolute as its parent, so the absolute must be
		// created first, as it is above.
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();	// ドラッグスクロール用の制限を加える
		// レイアウトデータアイテムコレクターに登録
		m_ListItem_LayoutImageButton.RegToLayoutItemCollector( s_MyClassName + "." + m_ParentIndex.ToString() + ".ListItemButton" );

		//-----------------------------------------------------------------------------------------
		// その他 (常時表示やアニメーションステートのみの使用を担当するパーツ等は、ここで自動作成できる。等)
		//-----------------------------------------------------------------------------------------
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_fr", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_back_blank_00", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_skill_3", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_skill_2", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_skill_1", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutTextView( null, null, "sel_list_sub_orga", "tx_skill_dtl", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_st", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_sol_00", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_sol_02", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_skill", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_set_aegis_00", false );
		// リストアイテムのスロット
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "sel_list_slot_unit", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_fr_self", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_cur", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_cur_fig", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_cur_set_self", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_cur_set", false );
		// 背景全体の編成
		m_LayoutScreen.CreateLayoutImageView( null, null, "sel_list_sub_orga", "parts_sel_list_fr_off", false );
		// リストアイテム
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "btn_sel_list_s", false );
		// リストアイテムの情報ボタン
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_orga", "btn_sel_list_info", false );
    }

	//====================================================================
	// 初期化単体動作更新
	//====================================================================
	public bool		IsInitNow()		{ return m_LayoutScreen.IsInitNow(); }

	//====================================================================
	// 終了開始
	//====================================================================
    public void DisableStart( bool a_fadeout, int a_delay_count )		{ m_LayoutScreen.DisableStart( a_fadeout, a_delay_count ); }

	//====================================================================
	// 終了単体動作更新
	//====================================================================
	public bool		IsDisableNow()	{ return m_LayoutScreen.IsDisableNow(); }

	//====================================================================
	// GUIより独立した自動メイン更新 (通常使わないで下さい)
	//====================================================================
	public void		ContGuiMain()	{ m_LayoutScreen.ContGuiMain(); }

	//====================================================================
	// ContMainによる処理
	//====================================================================
	public void ContMain( bool a_uic_flag )
	{
        // The flag only passes through the state switch to m_LayoutScreen.ContMain at the end, and
        // no case changes it.
        bool is_sub_wait = a_uic_flag;

        // GetContMainState fills this flag through ref. While it comes back true, the InitNow and
        // DisableNow cases leave the state unchanged, so later ContMain calls keep retrying the
        // transition until nothing remains to load.
        bool is_need_load = false;
        // InitNow moves to the end-of-init state and DisableNow to the end-of-disable state, each
        // only once loading is done. DispNow needs no work. Any other state skips the switch and
        // goes straight to the layout update, which runs on every call whatever the state.
        switch (m_LayoutScreen.GetContMainState(ref is_need_load))
        {
		// コンチニュー開始時
		case LayoutScreen.ContMainState.InitNow:
			// サブレイアウトの初期化待ち
			if( is_need_load == false )
			{
				// 初期表示開始
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;

		// 終了開始時
		case LayoutScreen.ContMainState.DisableNow:
			// サブレイアウトの初期化待ち
			if( is_need_load == false )
			{
				// 終了表示開始
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;

		// 通常
		case LayoutScreen.ContMainState.DispNow:
			// 特にすることなし
			break;
        }

        // レイアウト更新
		m_LayoutScreen.ContMain( is_sub_wait, true );	// レイアウトの更新を行う。呼び出し必須。
	}

	//====================================================================
	// CollectorからのC#項目による通知を受け取る 
	//====================================================================
	public	bool	CollectorEventCallBack( string a_eventname, long a_value )
	{
		// Only the two grey-lock event names are handled. Any other name, and a_value in every
		// case, is ignored, and the method returns true whatever the input.
		switch( a_eventname )
		{
		// グレーモード有効化
		case "GetCommand_01_01_280_B_GrayLock":
			// Grey-lock greys the whole row through its absolute and puts the list button into
			// grey-lock mode. SetDisp(true, ...) sets the row colour again every time the row is
			// shown, so showing an active command afterwards sets the colour back to null.
			m_Organize_LayoutAbsolute.SetColor( "GRAY" );
			m_ListItem_LayoutImageButton.SetGrayLockMode( true );
			break;

		// グレーモード有効化
		case "GetCommand_01_01_280_D_GrayLock":
			// The second event name gets exactly the same treatment as the first, so any change to
			// the grey-lock handling has to be made in both cases.
			m_Organize_LayoutAbsolute.SetColor( "GRAY" );
			m_ListItem_LayoutImageButton.SetGrayLockMode( true );
			break;
		}

		return true;
	}

	//====================================================================
	// レイヤー設定
	//====================================================================
	public void SetLayer( Render2DManager.eLayer a_layer ) { m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM ); }


	//====================================================================
	// 表示設定
	//====================================================================
	public void	SetDisp( bool a_disp, int a_data_listindex )
	{
		//---------------------------------------------------------------------------------
		// 表示OFFの時
		//---------------------------------------------------------------------------------
		if( a_disp == false )
		{
			// 即時OFF
			m_LayoutScreen.SetDispOff();
		}
		//---------------------------------------------------------------------------------
		// 表示ONの時
		//---------------------------------------------------------------------------------
		else
		{
			// 表示更新
			if( m_LayoutScreen.SetDisp() )
			{
				// 入力開始
				m_LayoutScreen.SetInput( true );	// 外部入力有効化
			}
		}

		//---------------------------------------------------------------------------------
		// 表示設定時
		//---------------------------------------------------------------------------------
		if( a_disp == true )
		{
			// a_data_listindex must be a valid index into m_WorkData.m_PanelData.m_PanelDataList
			// whenever a_disp is true. It is used directly below, and cbButtonListItem uses it
			// again when the button is pressed. SetDisp also needs InitStart to have created the
			// parts first.
			m_Data_ListIndex = a_data_listindex;

			// 背景全体
			m_Organize_LayoutAbsolute.SetEnable( true );

			// コマンドタイプ
			if( m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_CommandPanel.m_CommandType == SelListTool.CommandPanel.CommandType.SetOff )	// 表示するコマンド
			{
				// Only the SetOff command type shows the set-off icon. Every other type hides it
				// explicitly, so a row reused for a different entry does not keep a stale icon.
				m_SetOffIcon_LayoutImageView.SetEnable( true );
			}
			else
			{
				m_SetOffIcon_LayoutImageView.SetEnable( false );
			}

			// 表示するコマンド
			if( m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_CommandPanel.m_Active )
			{
				// For an active command, passing a null colour clears any grey set earlier,
				// including grey set by a collector grey-lock event.
				m_Organize_LayoutAbsolute.SetColor( null );
				// The three flags are true, true, true here and true, true, false in the inactive
				// branch. Only the third flag differs, so an inactive command still has the button
				// and its parent absolute enabled, just not active.
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true, null );
			}
			else
			{
				// An inactive command greys the row with the same "GRAY" colour that the collector
				// grey-lock events use.
				m_Organize_LayoutAbsolute.SetColor( "GRAY" );
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false, null );
			}
		}
		else
		{
			// Hiding resets the index to -1 and disables the row absolute. The set-off icon and
			// the colour are left as they are and are set again on the next SetDisp(true, ...).
			m_Data_ListIndex = -1;

			// 背景全体
			m_Organize_LayoutAbsolute.SetEnable( false );
		}
	}

	//====================================================================
	// キー入力に対するイベント
	//====================================================================
	// リストアイテム
	private void	cbButtonListItem()
	{
		// The press handler works on the entry that SetDisp last showed. It stores a decide ID
		// from Find_FreeDecideID_Once in that entry, rebuilds the decide list from the panel data,
		// and only then calls Req_Decide, so the callback runs after the list has been updated.
		m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_DecideID = m_WorkData.Find_FreeDecideID_Once();

		// 加えた
		// 作業用データ更新
		m_WorkData.CreateDecideList();

		// 親オブジェクトにコールバック通知 (処理前)
		m_CallBack.Req_Decide();
	}
}
