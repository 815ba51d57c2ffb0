/*
 * Builds the bulletin-board list screens: a thread-list menu and the row types used inside scroll
 * views. The menu creates one thread row per slot up to ParamCommon.MaxUnionBoardThreadCount and
 * fills them from the shared BbsWorkData thread list. Each type wraps its own LayoutScreen and
 * passes lifecycle calls through to it, in this order: constructor, then InitStart to load the
 * layout and create the views, then ContMain every frame until init ends, then SetDisp or
 * SetDisp_Item to show data, and finally SetFinish. Rows never copy thread or comment data. They
 * keep list indexes, read the work data when shown, and send those indexes back through the
 * callback interface when a button is tapped.
 */
using System;
using System.Linq;
using nsComDisp2DScreen;

/// <summary>
/// One thread row. It shows the title, the reply count, and the last update time and date, and the
/// whole row is a single button. The menu creates these rows, giving each a fixed slot index, and
/// reuses the same instances every time the list is rebuilt.
/// </summary>
public class BbsLayoutDataThreadListItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = ("BbsLayoutDataThreadListItem");//自分のクラス名

//	Private -------------------------------
	private LayoutScreen m_LayoutScreen;
	/// <summary>
	/// Receives Req_SelectThread with the data-list index of the tapped row.
	/// </summary>
	private IBbsLayoutDataThreadListItem m_CallBack = null;					//コールバッククラス
	/// <summary>
	/// The rows share this work data with the menu and read m_BbsData.m_BbsThreadDataList from it
	/// each time they are shown, so the list must hold the entry before SetDisp_Item(true, ...) is
	/// called.
	/// </summary>
	private BbsTool.BbsWorkData m_WorkData;										//ワークデータ
	
	private BbsLayoutDataThreadListMenu m_Parent;
	/// <summary>
	/// The slot position in the menu's pool. It is fixed for the life of the row, serves as the
	/// row's unit id in the scroll view, and is appended to the button name.
	/// </summary>
	private int m_ParentIndex = -1;

//	外資源
	private LayoutTextView m_Title_LayoutTextView;
	private LayoutTextView m_ResCount_LayoutTextView;
	private LayoutTextView m_Time_LayoutTextView;
	private LayoutTextView m_Date_LayoutTextView;
	private LayoutImageButton m_ListItem_LayoutImageButton;

//	Variables
	private int m_Data_ListIndex = -1;
	
//	 Public --------------------------------

	 // コンストラクタ
	public BbsLayoutDataThreadListItem(BbsTool.BbsWorkData a_workdata, BbsLayoutDataThreadListMenu a_parent, int a_index, IBbsLayoutDataThreadListItem a_callback,
													Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;

		// Runs before m_LayoutScreen exists. This works because the clear touches only the view
		// fields and the data index.
		InitSetFinishClear();
		
		//レイアウト作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		// Every event from the collector goes to CollectorEventCallBack, which accepts it
		// unconditionally.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}
	
	// 後始末関数
	private void InitSetFinishClear()
	{
		// The constructor, InitStart and SetFinish all call this clear, so each of those entry
		// points starts with no data index and hands every view field to InstanceDeleter.
		m_Data_ListIndex = -1;

		// The field is passed by ref so the helper can act on the field itself rather than on a
		// copy of the reference.
		InstanceDeleter.SetFinish(ref m_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_ResCount_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Time_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Date_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);
	}
	//レイアウトスクリーンのインスタンス入手の関数
	public LayoutScreen GetLayoutScreen() 
	{ 
		return m_LayoutScreen; 
	}
	// 後始末関数
	public void SetFinish()
	{
		// The screen is finished first and the view fields are cleared afterwards. A later
		// InitStart then rebuilds both.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	// 動作設定
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}


	public int GetParentIndex()
	{
		return m_ParentIndex;
	}

	/// <summary>
	/// Must run before SetDisp_Item, which dereferences the views created here. The views are found
	/// by element name inside the loaded layout, so renaming an element in the layout data breaks
	/// the lookup.
	/// </summary>
	public void InitStart()
	{
		InitSetFinishClear();
		
		m_LayoutScreen.InitStart("board_sub_top_layout", new string[]{"union_pack"}, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);
		m_Title_LayoutTextView	 			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_sled_title", true);
		m_ResCount_LayoutTextView			= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_res_num", true);
		m_Time_LayoutTextView				= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_time_num", true);
		m_Date_LayoutTextView				= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_date_num", true);
		// The button name combines a fixed prefix with the slot index. For example, slot 3 gets
		// "LISTITEM_3". Because slot indexes differ, every row in the pool has a distinct name
		// even though all rows share one collector.
		m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, null, "btn_10",	true, cbButtonListItem, 
									new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM_" + m_ParentIndex.ToString());
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();							//スクロールアイテム用のドラッグ制限設定
	}
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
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
	/// Called every frame. While init or disable is in progress and GetContMainState reports
	/// disp_flag as false, the matching state is closed. For example, InitNow with disp_flag false
	/// leads to SetContMainState_EndInit, which IsInitNow callers wait on. ContMain then runs in
	/// every state.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool disp_flag = false;

		switch(m_LayoutScreen.GetContMainState(ref disp_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(uic_flag, true);
	}

	/// <summary>
	/// Both arguments are ignored and every event returns true.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return (true);
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

//	---- ↓各種データセットコーナー ----

	public void SetDisp_Item(bool a_disp, int a_data_listindex)
	{
		//表示設定
		if(!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}else
		if(m_LayoutScreen.SetDisp())
		{
		}

		// When a_disp is true, a_data_listindex must be a valid index into m_BbsThreadDataList,
		// because it is used for the lookup below without any check.
		if(a_disp)
		{
			m_Data_ListIndex = a_data_listindex;
			//データ反映
			BbsTool.BbsThreadDataListItem thread = m_WorkData.m_BbsData.m_BbsThreadDataList[m_Data_ListIndex];
			// The four views are filled through named text formats rather than raw strings, so the
			// display style comes from those format entries.
			m_Title_LayoutTextView.SetTextFormat	(true, "TextFormat_Common_Simple_BbsThreadName",		thread.m_BbsThreadName);
			m_ResCount_LayoutTextView.SetTextFormat	(true, "TextFormat_Common_Simple_BbsResCount",			thread.m_WriteComment_Num);
			// Time and date are formatted from the same m_LastUpdateTime value using an
			// hour-minute format and a year-month-day format.
			m_Time_LayoutTextView.SetTextFormat		(true, "TextFormat_Common_Simple_HHMM",					thread.m_LastUpdateTime);
			m_Date_LayoutTextView.SetTextFormat		(true, "TextFormat_Common_Simple_YYYYMMDD",				thread.m_LastUpdateTime);
			
			// ボタンだから大丈夫だと思うけど明示的に設定
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true,true, null);
		}else{
			// A hidden row drops its index back to -1 and turns its button off in all three flags,
			// so it stops responding to taps.
			m_Data_ListIndex = -1;
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false,false, null);
		}
	}

//	---- ↑各種データセットコーナー ----

	private void cbButtonListItem()
	{
		// Sends the data-list index, not the slot index. The menu fills slot i with entry i, so
		// the two are equal whenever the row is shown.
		m_CallBack.Req_SelectThread(m_Data_ListIndex);
	}
}

//掲示板のレイアウトデータ――的な感じで
//プレハブ用
public class BbsLayoutDataThreadListMenu : IComDispLayoutDataInterface
{
	/// <summary>
	/// The thread-list menu. It owns the row pool, the return button, a create-thread button and a
	/// thread counter, and SetDisp rebuilds the scroll view from the current work data.
	/// </summary>
	public const string s_MyClassName = ("BbsLayoutDataThreadListMenu");//自分のクラス名

//	Private -------------------------------
	private LayoutScreen m_LayoutScreen;
	/// <summary>
	/// The same a_callback is also passed to every row and to the return button, so this interface
	/// type must be accepted as both of those callback types.
	/// </summary>
	private IBbsLayoutDataThreadListMenu m_CallBack = null;	//コールバッククラス
	private BbsTool.BbsWorkData m_WorkData;						//ワークデータ

	/// <summary>
	/// Allocated once in the constructor with ParamCommon.MaxUnionBoardThreadCount entries. Each
	/// slot's row is created there and registered with the scroll view, and SetDisp only shows or
	/// hides these instances.
	/// </summary>
	private BbsLayoutDataThreadListItem[] m_LayoutData_BbsThreadListItem;
	private LayoutDataReturnButton m_LayoutData_ReturnButton;
    
	

//	外資源
	private LayoutScrollView m_ScrollView;
	private LayoutImageButton m_CreateThread_LayoutImageButton;
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutTextView m_Counter_LayoutTextView;
    
//	 Public --------------------------------

	// コンストラクタ
	public BbsLayoutDataThreadListMenu(BbsTool.BbsWorkData a_workdata, IBbsLayoutDataThreadListMenu a_callback,
													Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;

		InitSetFinishClear();

		//レイアウト作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;

        // The scroll view is taken from the screen before InitStart has run, and the rows are
        // registered with it here, once. InitStart fetches the scroll view again into
        // m_ScrollView.
        LayoutScrollView lsv = m_LayoutScreen.GetLayoutScrollView();
        m_LayoutData_BbsThreadListItem = new BbsLayoutDataThreadListItem[ParamCommon.MaxUnionBoardThreadCount];
		for(int i=0; i<m_LayoutData_BbsThreadListItem.Length; ++i)
		{
			m_LayoutData_BbsThreadListItem[i] = new BbsLayoutDataThreadListItem(a_workdata, this, i, a_callback, 
					a_layer, a_layoutitemcollector, a_touchmanager);
            // Registration happens once per row at construction, while SetDisp chooses which
            // registered rows become scroll units.
            lsv.LayoutDataItem_Regist(m_LayoutData_BbsThreadListItem[i]);
        }

		// 戻るボタン
		m_LayoutData_ReturnButton		= null;
		// The return button sits one layer above the menu: the enum is cast to int, 1 is added,
		// and the result is cast back. For example, if a_layer has value 5, the button uses layer
		// 6.
		m_LayoutData_ReturnButton		= new LayoutDataReturnButton(a_workdata, a_callback, 
																		(Render2DManager.eLayer)((int)a_layer + 1), a_layoutitemcollector, a_touchmanager,
																		LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
		// Attaches the button under the "mask" element at "common_hd_bt_back". InitStart also
		// creates a connect point at that same name.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");
		
		
		
		// The collector is set only after the rows and the return button are built.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}
	
	// 後始末関数
	private void InitSetFinishClear()
	{
		m_ScrollView = null;//stacticしているのでnull入れるだけでOK
		InstanceDeleter.SetFinish(ref m_CreateThread_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Counter_LayoutTextView);
	}
	//レイアウトスクリーンのインスタンス入手の関数
	public LayoutScreen GetLayoutScreen() 
	{ 
		return m_LayoutScreen; 
	}
	// 後始末関数
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	// 動作設定
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	public void InitStart()
	{
		InitSetFinishClear();

		m_LayoutScreen.InitStart("union2_board_layout", new string[]{"union_pack"}, new string[]{"union_pack_uvlist"}, LayoutScreen.GuiType.Off);
		m_LayoutScreen.AddScrollSubLayout("board_mask_list_layout", new string[]{"union_pack"}, new string[] { "union_pack_uvlist" }, "sled_title", "mask", LayoutScreen.GuiType.Off, -1);//関連付けされたのでremoveは自動 Initもここで
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);													//初期状態で作られると思い込んで、その直後にInitしようとしたがnullだった
		
		// Fetched after AddScrollSubLayout so that it refers to the scroll sublayout just added.
		// The sort type and margins set here apply to every later SortRequest.
		m_ScrollView			 				= m_LayoutScreen.GetLayoutScrollView();
		m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_V);
		m_ScrollView.SetScrollMargin(0, 0, 16, 64);
		
		// Created under the "mask" element, named "MAKE", with the YES sound on tap. Its enable
		// state is decided each time in SetDisp.
		m_CreateThread_LayoutImageButton 		= m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_sled_mk",		"btn_06_1",	true, cbButtonCreateThread, 
										new CallBackSoundData(ComSound.eSeList.YES), "MAKE");
		m_ConnectPoint_ReturnButton_LayoutAbsolute	= m_LayoutScreen.CreateLayoutAbsolute("mask",  null, null,	"common_hd_bt_back",		true);
		// The return value is discarded and this element is created with the enable flag false.
		m_LayoutScreen.CreateLayoutAbsolute("mask", null, "board_mask_row",	"btn_input",		false);
		m_Counter_LayoutTextView			 	= m_LayoutScreen.CreateLayoutTextView("mask",  null, "parts_union_thread_count", "tx_union_thread_count",		true);
	}
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool disp_flag = false;

		switch(m_LayoutScreen.GetContMainState(ref disp_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(uic_flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return (true);
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

//	---- ↓各種データセットコーナー ----
	public void ClearSortScrollUnit()
	{
		m_ScrollView.RemoveAllItem();
	}

	public void SetScrollUp()
	{
		//スクロールの最上位行を表示出来るようにする
		m_ScrollView.SetTargetY(0f, false, 5);
	}

    /// <summary>
    /// Requires InitStart to have completed, since it uses m_ScrollView and the views it created.
    /// Each call rebuilds the visible list entirely from m_WorkData.m_BbsData.
    /// </summary>
    public void SetDisp()
	{
		//表示設定
		if(m_LayoutScreen.SetDisp())
		{
		}
        
        m_ScrollView.SetEnable(true);
		
		//新規スレッド作成 掲示数オーバー時は、デフォルトでは表示されている名前がdisableとして表示する
		if(m_WorkData.m_BbsData.m_CanCreate)
		{
			// Only the third flag differs between the two branches. When creation is not allowed,
			// the button stays enabled and visible but inactive.
			m_CreateThread_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
		}else
		{
			m_CreateThread_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
		}

        m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
		// Shows the current count against the pool size. For example, 3 threads with a maximum of
		// 20 produces format arguments (3, 20), both cast to long.
		m_Counter_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax", (long)m_WorkData.m_BbsData.m_BbsThreadDataList.Count, (long)ParamCommon.MaxUnionBoardThreadCount);
		
		if(m_LayoutData_ReturnButton != null)
			m_LayoutData_ReturnButton.SetDisp(true);
		// The units are cleared before the loop so that each call adds only the rows for the
		// current list.
		m_ScrollView.RemoveAllItem();
		for(int i=0; i<m_LayoutData_BbsThreadListItem.Length; ++i)
		{
			int data_listindex = -1;
			// Slot i shows entry i if that entry exists. For example, with Count 3 and a pool of
			// 20, slots 0 to 2 are shown and added as units 0 to 2, while slots 3 to 19 are hidden
			// with index -1. Entries beyond the pool size are never shown.
			if(i < m_WorkData.m_BbsData.m_BbsThreadDataList.Count)
			{
				data_listindex = i;
			}
			if(data_listindex >= 0)
			{
				m_LayoutData_BbsThreadListItem[i].SetDisp_Item(true, data_listindex);
				// The unit id is GetParentIndex, which equals i, so scroll units and pool slots
				// line up one to one.
				m_ScrollView.UnitMode_AddItem(m_LayoutData_BbsThreadListItem[i].GetParentIndex());
			}else
			{
				m_LayoutData_BbsThreadListItem[i].SetDisp_Item(false, data_listindex);
			}
		}
		// Sorting is requested once, after all units have been added.
		m_ScrollView.SortRequest(false);
	}
//	---- ↑各種データセットコーナー ----



//	 High_Level------------------------------
//	---- ↓ボタン処理コーナー ----
//	ここは聖域なので無闇にいじくり回してバグらせないように

	//新規スレッド作成
	private void cbButtonCreateThread()
	{
		// Replaces m_CreateThread in the work data with a fresh draft before calling back. The
		// draft has id -1, an empty name, writing allowed, no deletion, zero comments, and the
		// current clock time.
		m_WorkData.m_BbsData.m_CreateThread = new BbsTool.BbsThreadDataListItem();
		m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadId		= -1;
		m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadName		= string.Empty;
		m_WorkData.m_BbsData.m_CreateThread.m_CanWrite			= true;
		m_WorkData.m_BbsData.m_CreateThread.m_CanDelete			= false;
		m_WorkData.m_BbsData.m_CreateThread.m_WriteComment_Num	= 0;
		m_WorkData.m_BbsData.m_CreateThread.m_LastUpdateTime	= UtilClock.GetDateTime();
		// The draft is written whether or not creation is allowed. Req_CreateThread receives
		// m_CanCreate so the receiver can tell the two cases apart.
		m_CallBack.Req_CreateThread(m_WorkData.m_BbsData.m_CanCreate);
	}

//	---- ↑ボタン処理コーナー ----
	
}

//プレハブ用
public class BbsLayoutDataWriteCommentListItemBottom : IComDispLayoutDataInterface
{
	/// <summary>
	/// A comment-list row that loads a fixed layout and keeps a thread-index and comment-index
	/// pair. It reads no work data and creates no views.
	/// </summary>
	public const string s_MyClassName = ("BbsLayoutDataWriteCommentListItemBottom");//自分のクラス名

//	Private -------------------------------
	private LayoutScreen m_LayoutScreen;
	private IBbsLayoutDataWriteCommentListItemBottom m_CallBack = null;					//コールバッククラス
	private BbsTool.BbsWorkData m_WorkData;													//ワークデータ

	private BbsLayoutDataWriteCommentListMenu m_Parent;
	private int m_ParentIndex = -1;

//	Variables
	private int m_Data_ListIndex_1 = -1;
	/// <summary>
	/// Along with m_Data_ListIndex_1, this is -1 whenever the row is not shown.
	/// </summary>
	private int m_Data_ListIndex_2 = -1;
	
//	 Public --------------------------------

	 // コンストラクタ
	public BbsLayoutDataWriteCommentListItemBottom(BbsTool.BbsWorkData a_workdata, BbsLayoutDataWriteCommentListMenu a_parent, int a_index, IBbsLayoutDataWriteCommentListItemBottom a_callback,
													Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;

		InitSetFinishClear();
		
		//レイアウト作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}
	
	// 後始末関数
	private void InitSetFinishClear()
	{
		// Clears only the index pair, because this row holds no view fields.
		m_Data_ListIndex_1 = -1;
		m_Data_ListIndex_2 = -1;
	}
	//レイアウトスクリーンのインスタンス入手の関数
	public LayoutScreen GetLayoutScreen() 
	{ 
		return m_LayoutScreen; 
	}
	// 後始末関数
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	// 動作設定
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}


	public int GetParentIndex()
	{
		return m_ParentIndex;
	}

	public void InitStart()
	{
		InitSetFinishClear();
		
		// Loads the layout and creates no views, so SetDisp_Item here only toggles visibility and
		// records the indexes.
		m_LayoutScreen.InitStart("board_sub_res_btm_layout", new string[]{"union_pack"}, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);

		m_Data_ListIndex_1 = -1;
		m_Data_ListIndex_2 = -1;
	}

	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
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
	/// Uses the same per-frame state handling as the thread row: init and disable are closed once
	/// disp_flag comes back false.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool disp_flag = false;

		switch(m_LayoutScreen.GetContMainState(ref disp_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(uic_flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return (true);
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

//	---- ↓各種データセットコーナー ----

	public void SetDisp_Item(bool a_disp, int a_data_listindex_1, int a_data_listindex_2)
	{
		//表示設定
		if(!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}else
		if(m_LayoutScreen.SetDisp())
		{
		}

		// The pair is stored only while the row is shown. Hiding resets both values to -1.
		if(a_disp)
		{
			m_Data_ListIndex_1 = a_data_listindex_1;
			m_Data_ListIndex_2 = a_data_listindex_2;
		}else{
			m_Data_ListIndex_1 = -1;
			m_Data_ListIndex_2 = -1;
		}
	}

//	---- ↑各種データセットコーナー ----
    //プレハブ用END
}


//プレハブ用
public class BbsLayoutDataWriteCommentListItemMiddle : IComDispLayoutDataInterface
{
	/// <summary>
	/// A comment-list row identical in behaviour to the bottom row but with its own layout. It
	/// keeps an index pair and has no views or buttons.
	/// </summary>
	public const string s_MyClassName = ("BbsLayoutDataWriteCommentListItemMiddle");//自分のクラス名

//	Private -------------------------------
	private LayoutScreen m_LayoutScreen;
	private IBbsLayoutDataWriteCommentListItemMiddle m_CallBack = null;					//コールバッククラス
	private BbsTool.BbsWorkData m_WorkData;													//ワークデータ

	private BbsLayoutDataWriteCommentListMenu m_Parent;
	private int m_ParentIndex = -1;

//	Variables
	private int m_Data_ListIndex_1 = -1;
	/// <summary>
	/// Along with m_Data_ListIndex_1, this is set by SetDisp_Item and is -1 when the row is hidden.
	/// </summary>
	private int m_Data_ListIndex_2 = -1;
	
//	 Public --------------------------------

	 // コンストラクタ
	public BbsLayoutDataWriteCommentListItemMiddle(BbsTool.BbsWorkData a_workdata, BbsLayoutDataWriteCommentListMenu a_parent, int a_index, IBbsLayoutDataWriteCommentListItemMiddle a_callback,
													Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;

		InitSetFinishClear();
		
		//レイアウト作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}
	
	// 後始末関数
	private void InitSetFinishClear()
	{
		m_Data_ListIndex_1 = -1;
		m_Data_ListIndex_2 = -1;
	}
	//レイアウトスクリーンのインスタンス入手の関数
	public LayoutScreen GetLayoutScreen() 
	{ 
		return m_LayoutScreen; 
	}
	// 後始末関数
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	// 動作設定
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}


	public int GetParentIndex()
	{
		return m_ParentIndex;
	}

	public void InitStart()
	{
		InitSetFinishClear();
		
		// Only the layout is loaded here. No views are created from it.
		m_LayoutScreen.InitStart("board_sub_res_mid_layout", new string[]{"union_pack"}, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);

		m_Data_ListIndex_1 = -1;
		m_Data_ListIndex_2 = -1;
	}

	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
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
	/// Uses the same init and disable closing per frame as the other rows.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool disp_flag = false;

		switch(m_LayoutScreen.GetContMainState(ref disp_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(uic_flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return (true);
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

//	---- ↓各種データセットコーナー ----

	public void SetDisp_Item(bool a_disp, int a_data_listindex_1, int a_data_listindex_2)
	{
		//表示設定
		if(!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}else
		if(m_LayoutScreen.SetDisp())
		{
		}

		// Shown rows record the pair, and hidden rows reset it to -1.
		if(a_disp)
		{
			m_Data_ListIndex_1 = a_data_listindex_1;
			m_Data_ListIndex_2 = a_data_listindex_2;
		}else{
			m_Data_ListIndex_1 = -1;
			m_Data_ListIndex_2 = -1;
		}
	}

//	---- ↑各種データセットコーナー ----
    //プレハブ用END
}


//プレハブ用
public class BbsLayoutDataWriteCommentListItemTop : IComDispLayoutDataInterface
{
	/// <summary>
	/// A comment row that shows the poster name, the comment text, the comment time and date, and a
	/// delete button. It looks up its comment through a thread index plus a comment index.
	/// </summary>
	public const string s_MyClassName = ("BbsLayoutDataWriteCommentListItemTop");//自分のクラス名

//	Private -------------------------------
	private LayoutScreen m_LayoutScreen;
	/// <summary>
	/// Receives Req_DeleteWriteComment and Req_UserProfile, each with the stored index pair.
	/// </summary>
	private IBbsLayoutDataWriteCommentListItemTop m_CallBack = null;					//コールバッククラス
	private BbsTool.BbsWorkData m_WorkData;													//ワークデータ

	private BbsLayoutDataWriteCommentListMenu m_Parent;

//	外資源
	private LayoutTextView m_UserName_LayoutTextView;
	private LayoutTextView m_WriteComment_LayoutTextView;
	private LayoutTextView m_WriteTime_LayoutTextView;
	private LayoutTextView m_WriteDate_LayoutTextView;
	private LayoutImageButton m_Delete_LayoutImageButton;

//	Variables
	private int m_ParentIndex = -1;

	private int m_Data_ListIndex_1 = -1;
	private int m_Data_ListIndex_2 = -1;
	
//	 Public --------------------------------

	 // コンストラクタ
	public BbsLayoutDataWriteCommentListItemTop(BbsTool.BbsWorkData a_workdata, BbsLayoutDataWriteCommentListMenu a_parent, int a_index, IBbsLayoutDataWriteCommentListItemTop a_callback,
													Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;

		InitSetFinishClear();
		
		//レイアウト作成
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}
	
	// 後始末関数
	private void InitSetFinishClear()
	{
		// Clears the index pair and passes every view field to InstanceDeleter. This runs from the
		// constructor, InitStart and SetFinish.
		m_Data_ListIndex_1 = -1;
		m_Data_ListIndex_2 = -1;

		InstanceDeleter.SetFinish(ref m_UserName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_WriteComment_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_WriteTime_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_WriteDate_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Delete_LayoutImageButton);
	}
	//レイアウトスクリーンのインスタンス入手の関数
	public LayoutScreen GetLayoutScreen() 
	{ 
		return m_LayoutScreen; 
	}
	// 後始末関数
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	// 動作設定
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}


	public int GetParentIndex()
	{
		return m_ParentIndex;
	}

	public void InitStart()
	{
		InitSetFinishClear();
		
		m_LayoutScreen.InitStart("board_sub_res_top_layout", new string[]{"union_pack"}, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);

		m_Data_ListIndex_1 = -1;
		m_Data_ListIndex_2 = -1;

		// These views are created after the layout has loaded and looked up by element name.
		// SetDisp_Item dereferences all of them, so InitStart must come first.
		m_UserName_LayoutTextView	 		= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_pl_name",		true);
		m_WriteComment_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_res",			true);
		// This flag is set only on the comment text view.
		m_WriteComment_LayoutTextView.DrawMustFlag(true);
		m_WriteTime_LayoutTextView		 	= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_time_num",		true);
		m_WriteDate_LayoutTextView		 	= m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_date_num",		true);
		// Created under "btn_delete_res" with the enable flag false and named "DELETE_" plus the
		// slot index, for example "DELETE_2". SetDisp_Item enables it only for deletable comments.
		m_Delete_LayoutImageButton		 	= m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_delete_res", "btn_07",		false, cbButtonDelete, 
										new CallBackSoundData(ComSound.eSeList.YES), "DELETE_" + m_ParentIndex.ToString());
		m_Delete_LayoutImageButton.SetDragLimit_ScrollItem();							//スクロールアイテム用のドラッグ制限設定
	}

	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;
		bool disp_flag = false;

		switch(m_LayoutScreen.GetContMainState(ref disp_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(!disp_flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(uic_flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return (true);
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

//	---- ↓各種データセットコーナー ----

	public void SetDisp_Item(bool a_disp, int a_listindex_1, int a_listindex_2)
	{
		//表示設定
		if(!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}else
		if(m_LayoutScreen.SetDisp())
		{
		}

		if(a_disp)
		{
			// Both indexes must be valid when a_disp is true, because they are used for the nested
			// lookup below without any check.
			m_Data_ListIndex_1 = a_listindex_1;
			m_Data_ListIndex_2 = a_listindex_2;
			//データ反映
			BbsTool.BbsWriteCommentDataListItem write_comment = m_WorkData.m_BbsData.m_BbsThreadDataList[m_Data_ListIndex_1].m_BbsWriteCommentDataList[m_Data_ListIndex_2];
			m_UserName_LayoutTextView.SetTextFormat	(true, "TextFormat_Common_Simple_UserName",					write_comment.m_WriteName);
			m_WriteComment_LayoutTextView.SetTextFormat (true, "TextFormat_Union_BbsWriteComment",				write_comment.m_WriteComment);
			// Time and date both come from m_WriteCommentTime, using the same two formats as the
			// thread row.
			m_WriteTime_LayoutTextView.SetTextFormat	(true, "TextFormat_Common_Simple_HHMM",						write_comment.m_WriteCommentTime);
			m_WriteDate_LayoutTextView.SetTextFormat	(true, "TextFormat_Common_Simple_YYYYMMDD",					write_comment.m_WriteCommentTime);
            
			// The delete button is turned on in all three flags only when the comment allows
			// deletion, and off in all three otherwise. It is set on every show, because rows are
			// reused for different comments.
			if(write_comment.m_CanDelete)
			{
				m_Delete_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true,true, null);
			}else
			{
				m_Delete_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false,false, null);
			}
		}else{
			m_Data_ListIndex_1 = -1;
			m_Data_ListIndex_2 = -1;
		}
	}

//	---- ↑各種データセットコーナー ----

//	---- ↓ボタン処理コーナー -----
	private void cbButtonDelete()
	{
		// Sends the thread and comment index pair recorded at display time. If the row is hidden,
		// both are -1.
		m_CallBack.Req_DeleteWriteComment(m_Data_ListIndex_1, m_Data_ListIndex_2);
	}
    
	private void cbButtonUserProfile()
	{
		// Forwards the same index pair as the delete handler, but to Req_UserProfile.
		m_CallBack.Req_UserProfile(m_Data_ListIndex_1, m_Data_ListIndex_2);
	}
//	---- ↑ボタン処理コーナー ----
}
