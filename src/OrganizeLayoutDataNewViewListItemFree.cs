
/*===============================================================================================*/
// プレハブ階層・オーガナイズ・新方式
// リストアイテム
/*===============================================================================================*/
public class OrganizeLayoutDataNewViewListItemFree : IComDispLayoutDataInterface
{
	/// <summary>
	/// Prefix of the name under which this item's button is registered with the layout item
	/// collector.
	/// </summary>
	public const string s_MyClassName	= "OrganizeLayoutDataNewViewListItemFree";

	// レイアウト部品アクセス
	LayoutScreen												m_LayoutScreen;
	IOrganizeLayoutDataNewViewListItemFree						m_CallBack;						// コールバックで返す物

	// リストアイテム取得用
	OrganizeTool.OrganizeWorkData								m_WorkData;
	OrganizeLayoutDataNewViewListMenu							m_Parent;
	/// <summary>
	/// Index of this item within its parent; it is used in the button names and returned by
	/// GetParentIndex.
	/// </summary>
	int															m_ParentIndex = -1;

	// データアクセス用
	int															m_OrganizeData_PageIndex = -1;	// 現在のページ番号
	int															m_OrganizeData_Position = -1;	// 現在の部屋位置番号

	// ドラッグ操作が有効かどうか
	bool														m_DragSystem;

	// 新方式UI
	LayoutImageButton											m_ListItem_LayoutImageButton;	// リストアイテム

	//########################################################################
	// コンストラクタ
	//########################################################################

	public OrganizeLayoutDataNewViewListItemFree
										(
											OrganizeTool.OrganizeWorkData		a_workdata,					//!< 作業データ
											OrganizeLayoutDataNewViewListMenu	a_parent,					//!< 親
											int									a_index,					//!< 作業内のインデックス値
											IOrganizeLayoutDataNewViewListItemFree	a_callback,					//!< コールバック
											Render2DManager.eLayer				a_layer,					//!< レイヤー
											LayoutItemCollector					a_layoutitemcollector,		//!< レイアウト情報のやつ
											Layout2TouchManager					a_touchmanager				//!< タッチマネージャー
										)
	{
		m_WorkData		= a_workdata;
		m_Parent		= a_parent;
		m_ParentIndex	= a_index;
		// Resets the data position and drag state before the screen exists; the button itself is
		// created only in InitStart.
		InitSetFinishClear();

		///////////////////////////////
		// レイアウト部品アクセス
		///////////////////////////////
		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);			//!< デバッグ用にクラス名を付加しておく
		{
			m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
			m_CallBack			= a_callback;
			// Routes collector events to CollectorEventCallBack, which can turn dragging off.
			m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
		}

	}

	//########################################################################
	// 初期化・終了処理
	//########################################################################

	void InitSetFinishClear()
	{
		// 変化する要素
		m_OrganizeData_PageIndex = -1;
		m_OrganizeData_Position = -1;
		// Dragging stays off until InitStart turns it on.
		m_DragSystem = false;

		// 開放する要素
		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		レイアウトスクリーンの取得
		@note
	*/
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		消去
		@note
	*/
	public void SetFinish()
	{
		// Finishes the screen first, then releases the button and resets the data position and
		// drag flag.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	/*-------------------------------------------------------------------*/
	/*!
		@brief		機能設定
		@note
	*/
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	/*-------------------------------------------------------------------*/
	/*!
		@brief		一時非表示設定
		@note
	*/
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	/*-------------------------------------------------------------------*/
	/*!
		@brief		情報を得る
		@note
	*/
	public int GetParentIndex()
	{
		return m_ParentIndex;
	}

	//########################################################################
	// 外部
	//########################################################################

	/*-------------------------------------------------------------------*/
	/*!
		@brief		初期化
		@note
	*/
	public void InitStart()
	{
		// 初期化要素
		InitSetFinishClear();

		// 外部オブジェクト取得
		{
			m_LayoutScreen.InitStart("orga_fr_blank_layout",
									new string[]{"orga_pack", "common_unit_pack"},
									new string[]{"orga_pack_uvlist", "common_unit_pack_uvlist"},
									LayoutScreen.GuiType.Off);
		}

		// 内部変数の取得・初期化
		{
			m_OrganizeData_PageIndex = -1;
			m_OrganizeData_Position = -1;
			// Dragging is enabled here, and the collector's gray-lock events can turn it off
			// again.
			m_DragSystem = true;
		}

		// 部屋：リストアイテム
		m_ListItem_LayoutImageButton	= m_LayoutScreen.CreateLayoutImageButton(
											null, null, null,
											"btn_orga_fr", true,
											cbButtonListItem, new CallBackSoundData(ComSound.eSeList.YES),
											"LISTITEM_" + m_ParentIndex.ToString()
										);

		// 情報配置
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
		// Each item registers under its own name; parent index 2 gives
		// "OrganizeLayoutDataNewViewListItemFree.2.ListItemButton".
		m_ListItem_LayoutImageButton.RegToLayoutItemCollector(s_MyClassName + "." + m_ParentIndex.ToString() + ".ListItemButton");
	}
	/*-------------------------------------------------------------------*/
	/*!
		@brief		初期化中
		@note
	*/
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}
	/*-------------------------------------------------------------------*/
	/*!
		@brief		消去中
		@note
	*/
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		外部からのGUI描画
		@note
	*/
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	/*-------------------------------------------------------------------*/
	/*!
		@brief		継続動作
		@note		事前にtouchManagerのバッファのクリア, interactiveUIContainerのクリア、を行っておくこと。
	*/
	public void ContMain(bool a_uic_flag)
	{
		/////////////////////////////////
		// 初期化
		/////////////////////////////////

		bool uic_flag = a_uic_flag;

		bool is_suspend = false;					// デバッグ用一時停止
		// The screen state decides the work: the init and disable phases are ended unless
		// suspended, and touch handling runs only while the item is displayed.
		switch(m_LayoutScreen.GetContMainState(ref is_suspend))
		{
		case LayoutScreen.ContMainState.InitNow:			//!< 初期化中
			if(is_suspend == false)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:			//!< 破棄中
			if(is_suspend == false)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:			//!< 表示中
			{
				MyTouchInfo	touchinfo = new MyTouchInfo();
				GameInput.eTouchType	touchtype = GameInput.GetTouchType(out touchinfo.x, out touchinfo.y);

				// 入力開始処理
				if(touchtype == GameInput.eTouchType.INPUT_START)
				{
					// A press on this item records it as drag source A, but only when dragging is
					// on, the item shows data on the current page, no swap is running and input is
					// enabled.
					if(		(m_DragSystem == true)
						&&	(m_ListItem_LayoutImageButton.CursorOverCheck(touchinfo) == true)
						&&	(m_WorkData.m_Current_PageIndex == m_OrganizeData_PageIndex)
						&&	(m_WorkData.m_Change1_Now == false)
						&&	(m_LayoutScreen.IsInput() == true)
						&&	(m_OrganizeData_Position >= 0)
						)
					{
						float	bx = 0.0f;
						float	by = 0.0f;
						float	w = 0.0f;
						float	h = 0.0f;
						float	x;
						float	y;

						m_ListItem_LayoutImageButton.GetDrawPos(out bx, out by);
						m_ListItem_LayoutImageButton.GetDrawWidth(out w, out h);
						// Touch offset inside the button, clamped to [0, w] and [0, h]. With bx
						// 100 and w 80, a touch at x 130 gives 30 and a touch at x 200 gives 80.
						x = touchinfo.x - bx;
						y = touchinfo.y - by;
						if(x <= 0.0f)
						{
							x = 0.0f;
						}
						else if(x >= w)
						{
							x = w;
						}
						if(y <= 0.0f)
						{
							y = 0.0f;
						}
						else if(y >= h)
						{
							y = h;
						}

						// Source page, position and grab offset go into the work data shared by
						// all list items, which the drag code below reads.
						m_WorkData.m_Change1_A_PageIndex	= m_OrganizeData_PageIndex;
						m_WorkData.m_Change1_A_Position		= m_OrganizeData_Position;
						m_WorkData.m_Change1_Offset_X		= x;
						m_WorkData.m_Change1_Offset_Y		= y;
					}
				}
				// ドラッグ系処理
				else if(	(touchtype == GameInput.eTouchType.INPUT_KEEP)
						||	(touchtype == GameInput.eTouchType.INPUT_NOW)
						||	(touchtype == GameInput.eTouchType.INPUT_DRG)
						)
				{
					if(		(m_WorkData.m_Change1_A_PageIndex	== m_OrganizeData_PageIndex)
						&&	(m_WorkData.m_Change1_A_Position	== m_OrganizeData_Position)
						&&	(m_WorkData.m_Change1_Now			== false)
						&&	(m_DragSystem == true)
						)
					{
						// Only the source item checks for a drag, under a stricter limit of 50.
						// Once CheckDragX2Value returns false, the limit goes back to -1, the swap
						// is flagged as running, the B and target fields are cleared, and the
						// callback is told the swap has started.
						m_ListItem_LayoutImageButton.SetDragLimit(50.0f);			// ドラッグ開始判定を厳しくする
						if(m_ListItem_LayoutImageButton.CheckDragX2Value() == false)
						{
							m_WorkData.m_Change1_Now			= true;
							m_ListItem_LayoutImageButton.SetDragLimit(-1.0f);		// ドラッグ開始判定を元に戻す
							m_WorkData.m_Change1_B_PageIndex	= -1;
							m_WorkData.m_Change1_B_Position		= -1;
							m_WorkData.m_Change1_Target_Position	= -1;
							m_WorkData.m_Change1_Target_PageIndex	= -1;

							m_CallBack.Req_PanelChangeStart();
						}
					}

					// During a swap every item updates the shared target. The item under the touch
					// becomes the target, and an item that was the target but is no longer touched
					// clears it back to -1.
					if(m_WorkData.m_Change1_Now == true)
					{
						// ドラッグ開始元は制御を邪魔しない
						if(		(m_ListItem_LayoutImageButton.CursorOverCheck(touchinfo))
							&&	(m_DragSystem == true)
							)
						{
							m_WorkData.m_Change1_Target_Position	= m_OrganizeData_Position;			// 対象の部屋位置を適用する
							m_WorkData.m_Change1_Target_PageIndex	= m_OrganizeData_PageIndex;			// 対象の部屋位置を適用する
						}
						// ドラッグ元で無いこの部屋が最後に接触していたものだった場合は解除する
						else if(	(m_WorkData.m_Change1_Target_Position	== m_OrganizeData_Position)
								&&	(m_WorkData.m_Change1_Target_PageIndex	== m_OrganizeData_PageIndex)
								)
						{
							m_WorkData.m_Change1_Target_Position	= -1;					// 対象の部屋位置を適用する
							m_WorkData.m_Change1_Target_PageIndex	= -1;					// 対象の部屋位置を適用する
						}
						// 可視化
						if(m_WorkData.m_Change1_Target_Position	== m_OrganizeData_Position)
						{
							// Only the item whose page and position both match the target gets the
							// WHITEGRAY tint; every other item has its tint removed.
							if(m_WorkData.m_Change1_Target_PageIndex	== m_OrganizeData_PageIndex)
							{
								m_ListItem_LayoutImageButton.SetColor("WHITEGRAY");
							}
							else
							{
								m_ListItem_LayoutImageButton.SetColor(null);
							}
						}
						else
						{
							m_ListItem_LayoutImageButton.SetColor(null);
						}
					}
				}
			}
			break;
		}

		/////////////////////////////////
		// 動作
		/////////////////////////////////
		m_LayoutScreen.ContMain(uic_flag, true);
	}

	/////////////////////////////////
	// デフォルトコールバック
	/////////////////////////////////

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Each of the three recognised gray-lock events sets no-gray-lock mode on the button and
		// turns dragging off for this item. Other events change nothing, and true is returned in
		// every case.
		if(a_eventname == "GetCommand_01_01_280_A_GrayLock")
		{
			m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
			m_DragSystem = false;
		}
		else if(a_eventname == "GetCommand_01_01_280_C_GrayLock")
		{
			m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
			m_DragSystem = false;
		}
		else if(a_eventname == "GetCommand_01_01_280_XXX_GrayLock")
		{
			m_ListItem_LayoutImageButton.SetNoGrayLockMode(true);
			m_DragSystem = false;
		}
		return true;
	}

	/////////////////////////////////
	// デフォルトの指令
	/////////////////////////////////

	/*-------------------------------------------------------------------*/
	/*!
		@brief		情報の変更
		@note
	*/
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/////////////////////////////////
	// 個別指令
	/////////////////////////////////

	//########################################################################
	// IDispLayoutData
	//########################################################################

	public void SetDisp_Change1(bool a_start)
	{
		// When the swap ends, the target tint is removed.
		if(a_start == false)
		{
			m_ListItem_LayoutImageButton.SetColor(null);
		}
	}
	public void SetDisp_Change2(bool a_start)
	{
		if(a_start == false)
		{
		}
	}
	/*-------------------------------------------------------------------*/
	/*!
		@brief		情報のセット
		@note
	*/
	public void SetDisp_Item(bool a_disp, int a_data_position, int a_data_pageindex)
	{
		// 消去処理
		if(a_disp == false)
		{
			// Hiding turns the screen off and then resets the page and position to -1 and disables
			// the button, so a hidden item cannot start a drag or become a target.
			m_LayoutScreen.SetDispOff();
		}
		// 描画開始
		else
		{
			if(m_LayoutScreen.SetDisp() == true)
			{
				// 初期表示時
			}
		}

		// 情報格納
		if(a_disp == true)
		{
			m_OrganizeData_PageIndex		= a_data_pageindex;
			m_OrganizeData_Position			= a_data_position;
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		}
		else
		{
			m_OrganizeData_PageIndex		= -1;
			m_OrganizeData_Position			= -1;
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
		}
	}

	/*===============================================================================================*/
	// IDispLayoutDataCallbacktype

	private void cbButtonListItem()
	{
		// A tap selects only when neither swap mode is running, and passes this item's page and
		// position, which are -1 while nothing is shown.
		if(	(m_WorkData.m_Change1_Now == false) && (m_WorkData.m_Change2_Now == false) )
		{
			/////////////////////////////////////
			// 親へリクエスト
			/////////////////////////////////////
			m_CallBack.Req_Select(m_OrganizeData_PageIndex, m_OrganizeData_Position);
		}
		else
		{
		}
	}
}
