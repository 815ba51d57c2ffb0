/***********************************************************************************
*【BbsMenu】
*　2019/03/20 Ver.1.20 掲示板 タワー機能追加対応
*　2019/01/25 Ver.1.09 掲示板のUI骨格だけ派生開発時の新レイアウト対応（PC版箇所のみ対応）
*　2018/02/14 Ver.2.90 props.def変更対応
*　2017/11/17 Ver1.80 掲示板の不具合対応。
*　2017/06/15 Ver1.60 派生開発で掲示板を利用するのに必要なメニュー構成変更への対応
*　2017/01/08 Ver1.20 UIC,Sound無効密対策
*　2016/12/21 Ver1.10 新レイアウト対応(認証ページができたとき用)
***********************************************************************************/
using nsComDisp2DScreen;

/// <summary>
/// Runs a scrollable screen for one bulletin-board thread's comments. It has a header with the
/// thread name, last update date and time, response count and a value-of-max counter, plus delete,
/// write and back buttons. The constructor builds a fixed pool of row layouts for each comment slot
/// (one top, SCROLLLIST_LINE_MAX middles, one bottom) and registers them into the scroll view in
/// that order. InitStart loads the layout and creates the header widgets. SetDisp then fills them
/// from the work data for the chosen thread index, or from the pending create-thread data when the
/// index is negative, and re-adds only the rows each comment needs. Both button callbacks forward
/// the current index to the callback interface, and ContMain finishes init or disable once the
/// screen stops being active.
/// </summary>
public class BbsLayoutDataWriteCommentListMenu : IComDispLayoutDataInterface {
	public const string s_MyClassName = "BbsLayoutDataWriteCommentListMenu";

	/// <summary>
	/// Middle rows reserved for each comment slot. The pool holds MaxUnionBoardCommentCount times
	/// this many middle items, although SetDisp shows at most six per comment.
	/// </summary>
	private const int	SCROLLLIST_LINE_MAX		= 10;

	private LayoutScreen				m_LayoutScreen;

	/// <summary>
	/// Receives the write and delete requests and is also handed to every row item and to the
	/// return button.
	/// </summary>
	private IBbsLayoutDataWriteCommentListMenu m_CallBack;
	private BbsTool.BbsWorkData		m_WorkData;

	/// <summary>
	/// Row pools indexed by comment slot. The middle pool is flat and indexed as slot *
	/// SCROLLLIST_LINE_MAX + line.
	/// </summary>
	private BbsLayoutDataWriteCommentListItemTop[]		m_LayoutData_BbsThreadListItemTop;
	private BbsLayoutDataWriteCommentListItemMiddle[]	m_LayoutData_BbsThreadListItemMiddle;
	private BbsLayoutDataWriteCommentListItemBottom[]	m_LayoutData_BbsThreadListItemBottom;
	private LayoutDataReturnButton						m_LayoutData_ReturnButton;

	private LayoutScrollView	m_ScrollView;

	private LayoutImageButton	m_DeleteThread_LayoutImageButton;
	private LayoutAbsolute		m_InputWindow_LayoutAbsolute;
	private LayoutImageButton	m_InputWindow_Write_LayoutImageButton;
	private LayoutAbsolute		m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutTextView		m_ThreadName_LayoutTextView;
	private LayoutTextView		m_LastUpdate_Time_LayoutTextView;
	private LayoutTextView		m_LastUpdate_Date_LayoutTextView;
	private LayoutTextView		m_ResCount_LayoutTextView;
	private LayoutTextView		m_Counter_LayoutTextView;

	/// <summary>
	/// A negative value means there is no existing thread, and SetDisp then reads
	/// m_WorkData.m_BbsData.m_CreateThread instead of the thread list.
	/// </summary>
	private int m_Data_ListIndex = -1;
	//==========================================================================
	//各フェーズでの処理
	//==========================================================================

	//========================================
	//初期化作成
	//========================================

	//コンストラクタ
	public BbsLayoutDataWriteCommentListMenu(
			BbsTool.BbsWorkData a_workdata,
			IBbsLayoutDataWriteCommentListMenu a_callback,
			Render2DManager.eLayer a_layer,
			LayoutItemCollector a_layoutitemcollector,
			Layout2TouchManager a_touchmanager
	)
	{
		m_WorkData = a_workdata;

		InitSetFinishClear();

		// The screen is keyed by this object's runtime type's full name.
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);

		m_LayoutScreen.SetLayer(a_layer);

		//-----------------

		m_CallBack = a_callback;

		//-----------------

		LayoutScrollView a_scroll = m_LayoutScreen.GetLayoutScrollView();
		// Running registration number given to each item in creation order. With 10 lines per
		// slot, slot 0 takes 0 (top), 1 to 10 (middles) and 11 (bottom), and slot 1 starts at 12.
		int a_regist_index = 0;

		m_LayoutData_BbsThreadListItemTop		= new BbsLayoutDataWriteCommentListItemTop[ParamCommon.MaxUnionBoardCommentCount];
		m_LayoutData_BbsThreadListItemMiddle	= new BbsLayoutDataWriteCommentListItemMiddle[ParamCommon.MaxUnionBoardCommentCount * SCROLLLIST_LINE_MAX];
		m_LayoutData_BbsThreadListItemBottom	= new BbsLayoutDataWriteCommentListItemBottom[ParamCommon.MaxUnionBoardCommentCount];
		// Every slot gets its full set of rows up front, so SetDisp only toggles and re-adds them
		// and never creates new ones.
		for (int i = 0; i < m_LayoutData_BbsThreadListItemTop.Length; i++)
		{
			m_LayoutData_BbsThreadListItemTop[i] = new BbsLayoutDataWriteCommentListItemTop(a_workdata, this, a_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			a_scroll.LayoutDataItem_Regist(m_LayoutData_BbsThreadListItemTop[i]);
			a_regist_index++;

			for (int j = 0; j < SCROLLLIST_LINE_MAX; j++)
			{
				m_LayoutData_BbsThreadListItemMiddle[(i * SCROLLLIST_LINE_MAX) + j] = new BbsLayoutDataWriteCommentListItemMiddle(a_workdata, this, a_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
				a_scroll.LayoutDataItem_Regist(m_LayoutData_BbsThreadListItemMiddle[(i * SCROLLLIST_LINE_MAX) + j]);
				a_regist_index++;
			}

			m_LayoutData_BbsThreadListItemBottom[i] = new BbsLayoutDataWriteCommentListItemBottom(a_workdata, this, a_regist_index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			a_scroll.LayoutDataItem_Regist(m_LayoutData_BbsThreadListItemBottom[i]);
			a_regist_index++;
		}

		m_LayoutData_ReturnButton = null;
		// Placed one layer above the screen's own layer so the back button draws over it.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
		// Attached at the "mask"/"common_hd_bt_back" point, the same names InitStart uses for
		// m_ConnectPoint_ReturnButton_LayoutAbsolute.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");

		// CollectorEventCallBack returns true for every event.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	//========================================
	//　クリア
	//========================================

	//クリア
	void	InitSetFinishClear()
	{
		// Puts the index back to "no thread" together with releasing the widget references. This
		// is called from the constructor, InitStart and SetFinish.
		m_Data_ListIndex = -1;

		InstanceDeleter.SetFinish(ref m_ScrollView);

		InstanceDeleter.SetFinish(ref m_DeleteThread_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_InputWindow_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_InputWindow_Write_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ThreadName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_LastUpdate_Time_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_LastUpdate_Date_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_ResCount_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Counter_LayoutTextView);
	}

	//表示オブジェクトの参照取得
	public LayoutScreen		GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	//========================================
	//　終了リクエスト
	//========================================

	//終了
	public void	SetFinish()
	{
		// The screen is finished before the widget references are released.
		m_LayoutScreen.SetFinish();

		InitSetFinishClear();
	}

	//入力許可
	public void	SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	//必ず入力禁止にする
	public void	SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	//========================================
	//　初期化開始
	//========================================

	//初期化開始
	public void InitStart()
	{
		//==================

		InitSetFinishClear();

		//==================

		m_LayoutScreen.InitStart("union2_board2_layout", new string[] { "union_pack" }, new string[] { "union_pack_uvlist" }, LayoutScreen.GuiType.Off);

		//-----------------

		m_LayoutScreen.AddScrollSubLayout("board_mask_dtl_layout", new string[] { "union_pack" }, new string[] { "union_pack_uvlist" }, "sled_title" , "mask", LayoutScreen.GuiType.Off, -1);

		//-----------------

		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		//-----------------

		m_Data_ListIndex = -1;

		//-----------------

		m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
		// m_ScrollView is only assigned in InitStart, so ClearSortScrollUnit, SetScrollUp and
		// SetDisp must not be called before it.
		m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_V);
		m_ScrollView.SetScrollMargin(0, 0, 16, 64); 

		//-----------------

		m_DeleteThread_LayoutImageButton		= m_LayoutScreen.CreateLayoutImageButton(	"mask", null, "btn_sled_del",		"btn_06_3",				true, cbButtonDeleteThread,	new CallBackSoundData(ComSound.eSeList.WINDOW_LACK),	"DELETETHREAD");

		// Input area that holds the write button, enabled as soon as it is created.
		m_InputWindow_LayoutAbsolute			= m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "board_mask_row", true);
		// Pressing it calls cbButtonSendWriteComment, which passes the current list index to the
		// callback.
		m_InputWindow_Write_LayoutImageButton	= m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_input", "btn_08_1",				true, cbButtonSendWriteComment,	new CallBackSoundData(ComSound.eSeList.YES), "WRITE");

        // SetDisp keeps this point enabled every time, per the note there.
        m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back",	true);
		m_ThreadName_LayoutTextView				= m_LayoutScreen.CreateLayoutTextView("mask",		null, "parts_union_hd2", "tx_sled_title", true);
		m_LastUpdate_Time_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView("mask",		null, "parts_union_hd2", "tx_time_num", true);
		m_LastUpdate_Date_LayoutTextView		= m_LayoutScreen.CreateLayoutTextView("mask",		null, "parts_union_hd2", "tx_date_num", true);
		m_ResCount_LayoutTextView				= m_LayoutScreen.CreateLayoutTextView("mask",		null, "parts_union_hd2", "tx_res_num", true);

		// Shows the comment count against MaxUnionBoardCommentCount; SetDisp fills it.
		m_Counter_LayoutTextView				= m_LayoutScreen.CreateLayoutTextView("mask",		null, "parts_union_thread_count", "tx_union_thread_count", true);
	}

	//初期化中か
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	//========================================
	//　非表示開始
	//========================================

	//非表示開始
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	//非表示中か
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	//========================================
	//　main
	//========================================

	//gui内でのmain処理
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	//外でのmain処理
	public void ContMain(bool a_uic_flag)
	{
		//==================

		bool a_uic_flag_buf = a_uic_flag;
		bool a_active_now = false;

		// Reports the current phase and sets a_active_now. The phase is only ended once nothing is
		// active, so ContMain must keep being called every frame until init or disable completes.
		switch(m_LayoutScreen.GetContMainState(ref a_active_now))
		{
			//初期化中
			case LayoutScreen.ContMainState.InitNow:
					if(a_active_now == false)
					{
						m_LayoutScreen.SetContMainState_EndInit();
					}
					break;

			//非表示中
			case LayoutScreen.ContMainState.DisableNow:
					if(a_active_now == false)
					{
						m_LayoutScreen.SetContMainState_EndDisable();
					}
					break;

			//特になし
			case LayoutScreen.ContMainState.DispNow:
					break;
		}

		//==================

		m_LayoutScreen.ContMain(a_uic_flag_buf, true);
	}

	//自身のコールバック
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// No collector event is handled here; every event gets true.
		return true;
	}

	//====================================================================
	//オフラインのページ
	//====================================================================

	//========================================
	//　表示指示
	//========================================

	//レイヤー変更
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer);
	}

	//一旦クリア
	public void ClearSortScrollUnit()
	{
		// SetDisp empties the scroll view itself as well, so this is only needed for clearing
		// outside SetDisp.
		m_ScrollView.RemoveAllItem();
	}

	//==================

	public void SetScrollUp()
	{
		m_ScrollView.SetTargetY(0.0f, false, 5);
	}

	//==================

	public void SetDisp(int a_data_listindesx)
	{
		// The result is not used; display continues either way.
		if(m_LayoutScreen.SetDisp())
		{

		}

		//==================

		m_Data_ListIndex = a_data_listindesx;

		//==================

		BbsTool.BbsThreadDataListItem a_DataList = null;

		// With a negative index a_DataList stays null, so every later branch tests the index
		// before touching it.
		if(m_Data_ListIndex >= 0)
		{
			a_DataList = m_WorkData.m_BbsData.m_BbsThreadDataList[m_Data_ListIndex];
		}

		//==================

		m_ScrollView.SetEnable(true);

		//--------------

		//削除ボタンで消すかもしれないから、Returnの直前
		if(m_Data_ListIndex >= 0)
		{
			// The delete button is switched fully on or fully off (all three flags).
			if(a_DataList.m_CanDelete)
			{
				m_DeleteThread_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_DeleteThread_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}
		}
		else
		{
			if(m_WorkData.m_BbsData.m_CreateThread.m_CanDelete)
			{
				m_DeleteThread_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				m_DeleteThread_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			}
		}

		//--------------

		if(m_Data_ListIndex >= 0)
		{
			if (a_DataList.m_CanWrite)
			{
				m_InputWindow_Write_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			}
			else
			{
				// A thread that cannot be written keeps the write button enabled but passes false
				// for the last flag only, unlike the delete button, which clears all three.
				m_InputWindow_Write_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
			}
		}
		else
		{
			// A thread still being created always gets an active write button.
			m_InputWindow_Write_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
		}

		//--------------

		//ここはあえて入力有効かにしておく。Infoなどで編集ボタンが出るか出ないか利用。
		m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);

		//-----------------

		if(m_Data_ListIndex >= 0)
		{
			m_ThreadName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BbsThreadName", a_DataList.m_BbsThreadName);
		}
		else
		{
			m_ThreadName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BbsThreadName", m_WorkData.m_BbsData.m_CreateThread.m_BbsThreadName);
		}

		if(m_Data_ListIndex >= 0)
		{
			// The date and time views both take m_LastUpdateTime and differ only in the format
			// name.
			m_LastUpdate_Date_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_YYYYMMDD", a_DataList.m_LastUpdateTime);
			m_LastUpdate_Time_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_HHMM", a_DataList.m_LastUpdateTime);
		}
		else
		{
			// A thread not created yet has no update time, so both views show "---".
			m_LastUpdate_Date_LayoutTextView.SetTextFormat(true, "---");
			m_LastUpdate_Time_LayoutTextView.SetTextFormat(true, "---");
		}

		if(m_Data_ListIndex >= 0)
		{
			m_ResCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BbsResCount",	a_DataList.m_WriteComment_Num);
		}
		else
		{
			// Passed as a long (0L), the same type as the value given in the other branch.
			m_ResCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_BbsResCount",	0L);
		}

		if(m_Data_ListIndex >= 0)
		{
			// For example, 3 comments show as 3 of MaxUnionBoardCommentCount; a new thread shows 0
			// of the same maximum.
			m_Counter_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax",	a_DataList.m_WriteComment_Num, (long)ParamCommon.MaxUnionBoardCommentCount);
		}
		else
		{
			m_Counter_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax",	0L, (long)ParamCommon.MaxUnionBoardCommentCount);
		}

		//==================

		if(m_LayoutData_ReturnButton != null)
		{
			m_LayoutData_ReturnButton.SetDisp(true);
		}

		//--------------

		m_ScrollView.RemoveAllItem();

		// Every slot is either shown or explicitly hidden, so rows left over from an earlier
		// SetDisp call never stay visible.
		for(int i = 0; i < m_LayoutData_BbsThreadListItemTop.Length; i++)
		{
			int a_index = -1;
			if(m_Data_ListIndex >= 0)
			{
				// Slot i shows comment i directly. Slots at or past Count, and all slots of a new
				// thread, are hidden.
				if(i < a_DataList.m_BbsWriteCommentDataList.Count)
				{
					a_index = i;
				}
			}

			if(a_index >= 0)
			{
				int a_loop_max = 0;
				BbsTool.BbsWriteCommentDataListItem a_DataListItem = a_DataList.m_BbsWriteCommentDataList[a_index];

				if(a_DataListItem != null)
				{
					if(a_DataListItem.m_WriteComment != null)
					{
						// Splitting on '\n' yields one token per line, so the token count is the
						// comment's line count.
						string[] a_line_tokenize = a_DataListItem.m_WriteComment.Split('\n');

						// Middle rows = line count minus one, capped at six. For example,
						// "a\nb\nc" gives 3 tokens and 2 middles, a single line gives 0, and nine
						// lines give 6. A null item or null text also gives 0.
						switch(a_line_tokenize.Length)
						{
						case 0:		a_loop_max = 0; break;
						case 1:		a_loop_max = 0; break;
						case 2:		a_loop_max = 1; break;
						case 3:		a_loop_max = 2; break;
						case 4:		a_loop_max = 3; break;
						case 5:		a_loop_max = 4; break;
						case 6:		a_loop_max = 5; break;
						case 7:		a_loop_max = 6; break;
						default:	a_loop_max = 6; break;
						}
					}
				}

				// Rows are added to the scroll view in top, middles, bottom order, the same order
				// they were registered in.
				m_LayoutData_BbsThreadListItemTop[i].SetDisp_Item(true, m_Data_ListIndex, a_index);
				m_ScrollView.UnitMode_AddItem(m_LayoutData_BbsThreadListItemTop[i].GetParentIndex());

				for(int j = 0; j < SCROLLLIST_LINE_MAX; j++)
				{
					if(j < a_loop_max)
					{
						m_LayoutData_BbsThreadListItemMiddle[(i * SCROLLLIST_LINE_MAX) + j].SetDisp_Item(true, m_Data_ListIndex, a_index);
						m_ScrollView.UnitMode_AddItem(m_LayoutData_BbsThreadListItemMiddle[(i * SCROLLLIST_LINE_MAX) + j].GetParentIndex());
					}
					else
					{
						// Unused middle rows are hidden with -1 indices and are not added to the
						// scroll view.
						m_LayoutData_BbsThreadListItemMiddle[(i * SCROLLLIST_LINE_MAX) + j].SetDisp_Item(false, -1, -1);
					}
				}

				m_LayoutData_BbsThreadListItemBottom[i].SetDisp_Item(true, m_Data_ListIndex, a_index);
				m_ScrollView.UnitMode_AddItem(m_LayoutData_BbsThreadListItemBottom[i].GetParentIndex());
			}
			else
			{
				m_LayoutData_BbsThreadListItemTop[i].SetDisp_Item(false, -1, -1);
				for(int j = 0; j < SCROLLLIST_LINE_MAX; j++)
				{
					m_LayoutData_BbsThreadListItemMiddle[(i * SCROLLLIST_LINE_MAX) + j].SetDisp_Item(false, -1, -1);
				}
				m_LayoutData_BbsThreadListItemBottom[i].SetDisp_Item(false, -1, -1);
			}
		}

		// Sorted once, after all rows for all slots have been added.
		m_ScrollView.SortRequest(false);
	}

	//====================================================================
	//コールバック処理
	//====================================================================

	//==================

	void cbButtonSendWriteComment()
	{
		// Sends the current index, which is -1 when the thread does not exist yet.
		m_CallBack.Req_SendWriteComment(m_Data_ListIndex);
	}
	void cbButtonDeleteThread()
	{
		// Uses the same index as the write request, so the receiver must also handle -1.
		m_CallBack.Req_DeleteThread(m_Data_ListIndex); 
	}
}
