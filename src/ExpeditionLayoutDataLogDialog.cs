/*
 * Shows the result log of one expedition quest in a scrolling dialog with a title and a small
 * close button. The constructor builds the close button one render layer above the dialog and
 * creates a fixed pool of 100 rows, registering each with the screen's scroll view. InitStart then
 * loads the layouts and binds the title, the scroll view and the button's connect point. SetDisp
 * picks a quest by index in the shared work data, fills one row per log entry and asks the scroll
 * view to sort. ContMain runs each frame so the screen can leave its init and disable phases.
 */
using System;

/// <summary>
/// Implements the common layout-data lifecycle by passing nearly every call through to its own
/// LayoutScreen.
/// </summary>
public class ExpeditionLayoutDataLogDialog : IComDispLayoutDataInterface
{
	public ExpeditionLayoutDataLogDialog(ExpeditionTool.ExpeditionWorkData a_workdata, IExpeditionLayoutDataLogDialog a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		// The additional layer and the close button both use a_layer + 1, so the button draws one
		// layer above the dialog body; for example, layer value 5 puts the button on 6.
		this.m_LayoutScreen.SetLayer_Additional_A((Render2DManager.eLayer)((int)a_layer + 1));
		this.m_CallBack = a_callback;
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
		this.m_LayoutData_ReturnButton = null;
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer + 1), a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, "ExpeditionLayoutDataLogDialog");
		// The button is attached to the mask pane at the close-button connect point, which
		// InitStart later binds to m_ConnectPoint_ReturnButton_LayoutAbsolute.
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_close_s");
		LayoutScrollView layoutScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// The 100 rows (the value of SCROLLLIST_MAX) are built once, and SetDisp only shows or
		// hides them, so a quest with more than 100 log entries shows its first 100.
		this.m_LayoutData_LogDialogListItem = new ExpeditionLayoutDataLogDialogListItem[100];
		for (int i = 0; i < this.m_LayoutData_LogDialogListItem.Length; i++)
		{
			// Each row gets its array position as its parent index, which SetDisp later hands to
			// the scroll view to add that row.
			this.m_LayoutData_LogDialogListItem[i] = new ExpeditionLayoutDataLogDialogListItem(a_workdata, this, i, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			layoutScrollView.LayoutDataItem_Regist(this.m_LayoutData_LogDialogListItem[i]);
		}
	}

	/// <summary>
	/// Releases the views created in InitStart and resets the quest index to -1. It runs in the
	/// constructor, in SetFinish and at the start of InitStart, so a repeated init does not keep
	/// the previous views.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
		this.m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish(ref this.m_ScrollView);
		InstanceDeleter.SetFinish(ref this.m_Title_LayoutTextView);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	public void SetFinish()
	{
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	public void SetInput(bool a_flag)
	{
		this.m_LayoutScreen.SetInput(a_flag);
	}

	public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	public void InitStart()
	{
		this.InitSetFinishClear();
		this.m_LayoutScreen.InitStart("travel_win_log_layout", new string[]
		{
			"win_alart_pack",
			"travel_pack",
			"common_unit_pack"
		}, new string[]
		{
			"win_alart_pack_uvlist",
			"travel_pack_uvlist",
			"common_unit_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		// Adds the scrolling cover layout, tied to the scr_travel_log part and the mask pane, with
		// the same texture packs as the main layout.
		this.m_LayoutScreen.AddScrollSubLayout("travel_win_log_cover_layout", new string[]
		{
			"win_alart_pack",
			"travel_pack",
			"common_unit_pack"
		}, new string[]
		{
			"win_alart_pack_uvlist",
			"travel_pack_uvlist",
			"common_unit_pack_uvlist"
		}, "scr_travel_log", "mask", LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.RegToLayoutItemCollector("ExpeditionLayoutDataLogDialog");
		// The scroll view is fetched after the layouts load, but rows join its visible list only
		// when SetDisp calls UnitMode_AddItem.
		this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		this.m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		this.m_ScrollView.SetScrollMargin(0, 0, 16, 64);
		this.m_Title_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, "set_travel_log_hd", "tx_travel_log_hd", true);
		this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_close_s", false);
	}

	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	/// <summary>
	/// Each frame, once the screen reports it is no longer busy in its init or disable phase, that
	/// phase is closed. The screen's own update then runs in every state.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool uicFlag = a_uic_flag;
		bool isBusy = false;
		switch (this.m_LayoutScreen.GetContMainState(ref isBusy))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!isBusy)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!isBusy)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		this.m_LayoutScreen.ContMain(uicFlag, true);
	}

	/// <summary>
	/// Accepts every collector event without acting on it.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/// <summary>
	/// With a_disp false, the screen and close button are hidden. With a_disp true, the screen is
	/// shown and quest a_data_listindex is loaded, which must be a valid index into
	/// m_WorkData.m_QuestList.
	/// </summary>
	public void SetDisp(bool a_disp, int a_data_listindex)
	{
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			if (this.m_LayoutData_ReturnButton != null)
			{
				this.m_LayoutData_ReturnButton.SetDisp(true);
			}
			this.m_Title_LayoutTextView.SetEnable(true);
			this.m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_LogWindow_Title", new object[0]);
			this.m_Data_ListIndex = a_data_listindex;
			ExpeditionTool.QuestListItem questListItem = this.m_WorkData.m_QuestList[this.m_Data_ListIndex];
			this.m_ScrollView.SetEnable(true);
			// Clearing first keeps rows from a previously shown quest out of the list.
			this.m_ScrollView.RemoveAllItem();
			// Row i is shown only when result_log is non-null and i is below its Count. For
			// example, 3 entries show rows 0 to 2 and hide the other 97, and a null log hides all
			// 100.
			for (int i = 0; i < this.m_LayoutData_LogDialogListItem.Length; i++)
			{
				int logIndex = -1;
				if (questListItem.result_log != null && i < questListItem.result_log.Count)
				{
					logIndex = i;
				}
				if (0 <= logIndex)
				{
					this.m_LayoutData_LogDialogListItem[i].SetDisp_Item(true, this.m_Data_ListIndex, logIndex);
					this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_LogDialogListItem[i].GetParentIndex());
				}
				else
				{
					this.m_LayoutData_LogDialogListItem[i].SetDisp_Item(false, this.m_Data_ListIndex, logIndex);
				}
			}
			// Requested only after every row has been added, so the sort covers the full new set.
			this.m_ScrollView.SortRequest(false);
		}
		else
		{
			this.m_LayoutData_ReturnButton.SetDisp(false);
		}
	}

	public const string s_MyClassName = "ExpeditionLayoutDataLogDialog";

	private const int SCROLLLIST_MAX = 100;

	private LayoutScreen m_LayoutScreen;

	private IExpeditionLayoutDataLogDialog m_CallBack;

	private ExpeditionTool.ExpeditionWorkData m_WorkData;

	private LayoutDataReturnButton m_LayoutData_ReturnButton;

	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;

	private ExpeditionLayoutDataLogDialogListItem[] m_LayoutData_LogDialogListItem;

	private LayoutScrollView m_ScrollView;

	private LayoutTextView m_Title_LayoutTextView;

	private int m_Data_ListIndex = -1;
}
