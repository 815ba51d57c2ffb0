//*****************************************************************************************
// 選択リストのサブレイアウトデータ(項目リストのアイテム / アイテム(リワード))
//*****************************************************************************************
public class SelListLayoutDataSelectListItemRewardItemSet : IComDispLayoutDataInterface
{
	/// <summary>
	/// This prefix works as in the other row type: parent index 2 gives
	/// "SelListLayoutDataSelectListItemRewardItemSet.2" for the screen and
	/// "SelListLayoutDataSelectListItemRewardItemSet.2.ListItemButton" for the list button.
	/// </summary>
	public	const	string	s_MyClassName	= "SelListLayoutDataSelectListItemRewardItemSet";

	// レイアウトスクリーン
	private	LayoutScreen										m_LayoutScreen;
	// コールバック
	private	ISelListLayoutDataSelectListItemRewardItemSet		m_CallBack;

	// 作業用データ
	private	SelListTool.SelListWorkData							m_WorkData;

	// サブレイアウトデータ
	private	LayoutDataItemIcon									m_LayoutData_ItemIcon;

	// 親データ
	private	SelListLayoutDataSelectListMenu						m_Parent;

	// 親レイアウトの項目リストのインデックス
	private int m_ParentIndex = -1;
	// 親レイアウトのレイアウトデータのデータリスト上のインデックス
	private	int m_Data_ListIndex = -1;

	// アブソリュート
	private LayoutAbsolute		m_Root_LayoutAbsolute			= null;
	// アイテム名
	private LayoutTextView		m_Name_LayoutTextView			= null;
	// アイテム数
	private LayoutTextView		m_Count_LayoutTextView			= null;
	// アイテム情報ボタン
	private LayoutImageButton	m_Info_LayoutImageButton		= null;
	// リストアイテム
	private	LayoutImageButton	m_ListItem_LayoutImageButton	= null;

	//=========================================================================================
	// コンストラクタ
	//=========================================================================================
	public SelListLayoutDataSelectListItemRewardItemSet( SelListTool.SelListWorkData a_workdata, SelListLayoutDataSelectListMenu a_parent, int a_index, ISelListLayoutDataSelectListItemRewardItemSet a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager )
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
		// As in the command row, the screen is created after InitSetFinishClear, which does not
		// touch m_LayoutScreen. SetLayer below repeats this same eLayer.NUM pairing.
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );	// レイヤー設定

		//-----------------------------------------------------------------------------------------
		// 各ボタンイベントの転送先
		//-----------------------------------------------------------------------------------------
		m_CallBack		= a_callback;

		//-----------------------------------------------------------------------------------------
		// 各サブレイアウトデータ
		//-----------------------------------------------------------------------------------------
		m_LayoutData_ItemIcon		= new LayoutDataItemIcon( a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager );
		// The item icon gets the same work data, callback, layer, collector and touch manager as
		// this row. It is attached in the constructor, not in InitStart, under the
		// "sel_list_sub_rw" / "sel_list_slot_item" path. InitStart later creates an absolute with
		// that same slot name, and SetDisp_Item shows or hides the icon through
		// m_LayoutData_ItemIcon.
		m_LayoutScreen.AddSubLayout(
			false,
			m_LayoutData_ItemIcon,
			null,
			null,
			new string[]{ "sel_list_sub_rw", "sel_list_slot_item" }
		);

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
		InstanceDeleter.SetFinish( ref m_Root_LayoutAbsolute );

		// 各テキスト表示モデル
		InstanceDeleter.SetFinish( ref m_Name_LayoutTextView );	// アイテム名
		InstanceDeleter.SetFinish( ref m_Count_LayoutTextView );	// アイテム数

		// 各ボタン類
		InstanceDeleter.SetFinish( ref m_Info_LayoutImageButton );
		// All five part fields are cleared so that InitStart can rebuild them.
		// m_LayoutData_ItemIcon is not cleared here, because it was added to the screen in the
		// constructor and InitStart does not create it again.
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
	/// This is the fixed row slot index, which also forms the collector keys and the "INFO_" and
	/// "LISTITEM_" button ids. It is different from the data entry index that SetDisp_Item records.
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
		m_LayoutScreen.InitStart( "sel_list_sub_rw_layout", new string[]{ "sel_list_pack", "common_unit_pack" },	new string[]{ "sel_list_pack_uvlist", "common_unit_pack_uvlist" }, LayoutScreen.GuiType.Off );

		// サブレイアウトデータを登録
		m_LayoutScreen.AddScrollSubLayout(
			null,
			null,
			null,
			null,
			null,
			LayoutScreen.GuiType.Off,
			-1
		);

		//-----------------------------------------------------------------------------------------
		// レイアウトデータアイテムコレクターに登録
		//-----------------------------------------------------------------------------------------
		m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName + "." + m_ParentIndex.ToString() );

		// 表示中のデータリストのインデックス
		m_Data_ListIndex = -1;
	
		//-----------------------------------------------------------------------------------------
		// 各アブソリュートモデル
		//-----------------------------------------------------------------------------------------
		m_Root_LayoutAbsolute		= m_LayoutScreen.CreateLayoutAbsolute( null, null, null,		"sel_list_sub_rw", true );
		//-----------------------------------------------------------------------------------------
		// 各テキスト表示モデル
		//-----------------------------------------------------------------------------------------
		m_Name_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView( null, null, "sel_list_sub_rw",		"tx_item_name", true );
		// The name and count text views hang under "sel_list_sub_rw". Their text is written per
		// entry in SetDisp_Item.
		m_Count_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView( null, null, "sel_list_sub_rw",		"tx_item_count", true );

		//-----------------------------------------------------------------------------------------
		// 各ボタン類
		//-----------------------------------------------------------------------------------------
		m_Info_LayoutImageButton		= m_LayoutScreen.CreateLayoutImageButton( null, m_Root_LayoutAbsolute, "btn_sel_list_info", "btn", true, new BaseUIC.UICEventerCall( cbButtonItemInfo ), null, "INFO_" + m_ParentIndex.ToString() );
		// The info button does not take on its parent's colour, so it keeps its own colour when
		// SetDisp_Item greys m_Root_LayoutAbsolute. It is also created with a null press sound,
		// unlike the list item, which uses the YES sound.
		m_Info_LayoutImageButton.SetTranceParentColorFlag( false );	// 親の色変化を受け取らない
		// リストアイテム
		m_ListItem_LayoutImageButton	= m_LayoutScreen.CreateLayoutImageButton( null, m_Root_LayoutAbsolute, "btn_sel_list_s", "btn", true, new BaseUIC.UICEventerCall( cbButtonListItemNomal ), new CallBackSoundData( ComSound.eSeList.YES ), "LISTITEM_" + m_ParentIndex.ToString() );
		// The drag limit is applied to the new button before collector registration. The button's
		// handler set here is replaced on every SetDisp_Item(true, ...) through ChangeEvent.
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();	// ドラッグスクロール用の制限を加える
		// レイアウトデータアイテムコレクターに登録
		m_ListItem_LayoutImageButton.RegToLayoutItemCollector( s_MyClassName + "." + m_ParentIndex.ToString() + ".ListItemButton" );

		//-----------------------------------------------------------------------------------------
		// その他 (常時表示やアニメーションステートのみの使用を担当するパーツ等は、ここで自動作成できる。等)
		//-----------------------------------------------------------------------------------------
		// リストアイテムのスロット
		m_LayoutScreen.CreateLayoutAbsolute( null, null, "sel_list_sub_rw",		"sel_list_slot_item", true );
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
        // As in the command row, this flag is only passed on to m_LayoutScreen.ContMain.
        bool is_sub_wait = a_uic_flag;

        // GetContMainState fills this flag through ref. While it is true, the init and disable
        // transitions wait for a later ContMain call.
        bool is_need_load = false;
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
		// The switch has no cases, so every event name is ignored and true is returned.
		switch( a_eventname )
		{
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
	// 状態変化更新
	public void	SetDisp_StateChange()
	{
	}

	// 表示設定
	public void	SetDisp_Item( bool a_disp, int a_data_listindex )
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
			// 表示中のデータリストのインデックス
			m_Data_ListIndex = a_data_listindex;

			// Everything shown below comes from this entry's m_Reward. a_data_listindex must
			// therefore be a valid index into m_PanelDataList when a_disp is true.
			SelListTool.RewardItemPanel rewarditempanel = m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_RewardItemPanel;

			// 背景全体のグループ
			m_Root_LayoutAbsolute.SetEnable( true );

			// アイテム名
			if( rewarditempanel.m_Reward.Get_Name() != null )
			{
				// A non-null name goes through the item-name format key. A null name shows the
				// literal "---".
				m_Name_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_ItemName", rewarditempanel.m_Reward.Get_Name() );
			}
			else
			{
				m_Name_LayoutTextView.SetTextFormat( true, "---" );
			}

			// アイテム数
			if( rewarditempanel.m_Reward.Get_Count() > 0 )
			{
				// Only a positive count is formatted. A reward count of 5 is passed to
				// "TextFormat_SelList_RewardItemCount", while 0 or a negative count shows "---".
				m_Count_LayoutTextView.SetTextFormat( true, "TextFormat_SelList_RewardItemCount", rewarditempanel.m_Reward.Get_Count() );
			}
			else
			{
				m_Count_LayoutTextView.SetTextFormat( true, "---" );
			}

			// アイテム情報ボタン
			if( rewarditempanel.m_Reward.Get_Item_MasterId() >= 0 )
			{
				// A master id of 0 or more fully enables the info button, and 0 counts as valid. A
				// negative id clears all three flags, so the button is neither enabled nor active
				// for rewards without a master id.
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true, null );
			}
			else
			{
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false, null );
			}


			//-----------------------------------------------------
			// リストアイテムの選択可能不可能の問題
			//-----------------------------------------------------
			bool		active			= false;

			// When true, this flag forces active to false below and greys the root absolute. It
			// starts false, and neither mode switch assigns it.
			bool		lock_by_mode	= false;	// true:無条件で選択不可能にする

			// Mode 4 is the only value that can make the row active, and only when
			// m_GachaStampMode_CheckMode is false. Mode 4 with check mode true, mode 3, modes 0 to
			// 2 and 5 to 15, and any other value all leave active false.
			switch( m_WorkData.m_ModeType )
			{
			// ガチャリスト確認時
			case 4:
				if( m_WorkData.m_GachaStampMode_CheckMode )
				{
					active	= false;
				}
				else
				{
					active	= true;
				}
				break;

			case 3:
				active	= false;
				break;

			case 0:
			case 1:
			case 2:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				active	= false;
				break;

			// その他の場合
			default:
				active	= false;
				break;
			}

			if( lock_by_mode )
			{
				active	= false;
			}


			//-----------------------------------------------------
			// 選択時の処理
			//-----------------------------------------------------
			switch( m_WorkData.m_ModeType )
			{
			// This second switch chooses the press handler from the same mode. Modes 0 to 15 get
			// cbButtonListItemNomal with the YES sound. Any other value gets cbButtonListItemNone
			// with no press sound. Both pass WARNING as the third argument.
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				// Because the handler is replaced every time the row is shown, it follows the
				// current m_ModeType rather than the handler given in InitStart.
				m_ListItem_LayoutImageButton.ChangeEvent( new BaseUIC.UICEventerCall( cbButtonListItemNomal ), new CallBackSoundData( ComSound.eSeList.YES ), new CallBackSoundData( ComSound.eSeList.WARNING ) );
				break;
			default:
				m_ListItem_LayoutImageButton.ChangeEvent( new BaseUIC.UICEventerCall( cbButtonListItemNone ),	null, new CallBackSoundData( ComSound.eSeList.WARNING ) );
				break;
			}

			// The active result only sets the third flag. Either way the list button stays enabled
			// and under an enabled parent absolute.
			if( active )
			{
				// リストアイテム
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true, null );
			}
			else
			{
				// リストアイテム
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false, null );
			}

			// The root is greyed only when lock_by_mode is true; otherwise a null colour clears
			// any earlier grey. The info button keeps its colour in both cases because of
			// SetTranceParentColorFlag(false).
			if( lock_by_mode )
			{
				m_Root_LayoutAbsolute.SetColor( "GRAY" );
			}
			else
			{
				m_Root_LayoutAbsolute.SetColor( null );
			}

			//-----------------------------------------------------
			// アイテムアイコン
			//-----------------------------------------------------
			if( rewarditempanel.m_Reward.Get_IconNo() >= 0 )
			{
				// An icon number of 0 or more is cast to int and shown, so IconNo 12 becomes
				// SetDisp(true, 12). A negative number hides the icon using -1.
				m_LayoutData_ItemIcon.SetDisp( true, (int)rewarditempanel.m_Reward.Get_IconNo() );
			}
			else
			{
				m_LayoutData_ItemIcon.SetDisp( false, -1 );
			}
		}
		//---------------------------------------------------------------------------------
		// 表示OFFの時
		//---------------------------------------------------------------------------------
		else
		{
			// Hiding resets the index to -1 and switches the item icon sub-layout off explicitly.
			// The name, count and button parts keep their last values until the next
			// SetDisp_Item(true, ...).
			m_Data_ListIndex = -1;

			//-----------------------------------------------------
			// アイテムアイコン
			//-----------------------------------------------------
			m_LayoutData_ItemIcon.SetDisp( false, -1 );
		}
	}

	//====================================================================
	// キー入力に対するイベント
	//====================================================================
	// アイテム情報ボタン
	private void	cbButtonItemInfo()
	{
		// This passes the shown entry's list index, not the parent row index, to
		// Req_RewardItemInfo. After the row is hidden, that value is -1.
		m_CallBack.Req_RewardItemInfo( m_Data_ListIndex );
	}

	// リストアイテム
	private void	cbButtonListItemNone()
	{
		// This handler is installed for mode values outside 0 to 15, so a press in those modes
		// does nothing here.
		return;
	}
	private void	cbButtonListItemNomal()
	{
		// This works like the command row: it stores a free decide ID on the shown entry, rebuilds
		// the decide list, and only then calls Req_Decide on the callback.
		m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_DecideID = m_WorkData.Find_FreeDecideID_Once();

		// 加えた
		// 作業用データ更新
		m_WorkData.CreateDecideList();

		// 親オブジェクトにコールバック通知 (処理前)
		m_CallBack.Req_Decide();
	}

	// リストアイテム (複数選択時)
	private void	cbButtonListItemMulti()
	{
		// This acts only on an entry that already has a decide ID of 0 or more. It clears the ID
		// to -1, rebuilds the decide list, and notifies m_Parent.cbButtonListItem directly instead
		// of m_CallBack. An entry whose ID is already -1 is left unchanged.
		if( m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_DecideID >= 0 )
		{
			// 選択解除
			m_WorkData.m_PanelData.m_PanelDataList[ m_Data_ListIndex ].m_DecideID = -1;

			// 作業用データ更新
			m_WorkData.CreateDecideList();

			// 親オブジェクトに通知
			m_Parent.cbButtonListItem();
		}
	}
}
