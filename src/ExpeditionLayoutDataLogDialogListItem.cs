/// <summary>
/// Displays one line of an expedition quest's result log as a row in the log dialog's scroll list.
/// The dialog creates a fixed set of these rows, and each row remembers its position as a parent
/// index. InitStart loads the row layout and binds one text view. SetDisp_Item either formats the
/// log entry picked by a quest index and a log index, or hides the row and clears both indices.
/// ContMain carries the screen through its init and disable phases on every frame.
/// </summary>
public class ExpeditionLayoutDataLogDialogListItem : IComDispLayoutDataInterface
{
	public ExpeditionLayoutDataLogDialogListItem(ExpeditionTool.ExpeditionWorkData a_workdata, ExpeditionLayoutDataLogDialog a_parent, int a_index, IExpeditionLayoutDataLogDialogListItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.m_Parent = a_parent;
		this.m_ParentIndex = a_index;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/// <summary>
	/// Resets both data indices to -1 and releases the text view. It runs in the constructor, in
	/// SetFinish and before each InitStart.
	/// </summary>
	private void InitSetFinishClear()
	{
		this.m_Data_ListIndex_1 = -1;
		this.m_Data_ListIndex_2 = -1;
		InstanceDeleter.SetFinish(ref this.m_Log_LayoutTextView);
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

	/// <summary>
	/// Returns the row's fixed position in the parent's array, which the dialog uses to add this
	/// row to its scroll view.
	/// </summary>
	public int GetParentIndex()
	{
		return this.m_ParentIndex;
	}

	public void InitStart()
	{
		this.InitSetFinishClear();
		this.m_LayoutScreen.InitStart("travel_win_log_list_layout", new string[]
		{
			"travel_pack",
			"win_alart_pack"
		}, new string[]
		{
			"travel_pack_uvlist",
			"win_alart_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		this.m_Log_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_travel_log", true);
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
	/// Closes the init or disable phase once the screen is not busy, then always runs the screen's
	/// frame update.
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

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/// <summary>
	/// When shown, both indices must be valid: a_data_listindex_1 into m_QuestList and
	/// a_data_listindex_2 into that quest's result_log. For example, (4, 0) formats the first log
	/// line of quest 4 as the single argument of TextFormat_Expedition_Log.
	/// </summary>
	public void SetDisp_Item(bool a_disp, int a_data_listindex_1, int a_data_listindex_2)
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
			this.m_Data_ListIndex_1 = a_data_listindex_1;
			this.m_Data_ListIndex_2 = a_data_listindex_2;
			this.m_Log_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_Log", new object[]
			{
				this.m_WorkData.m_QuestList[this.m_Data_ListIndex_1].result_log[this.m_Data_ListIndex_2]
			});
		}
		else
		{
			// Hidden rows hold -1, so they point at no log entry.
			this.m_Data_ListIndex_1 = -1;
			this.m_Data_ListIndex_2 = -1;
		}
	}

	public const string s_MyClassName = "ExpeditionLayoutDataLogDialogListItem";

	private LayoutScreen m_LayoutScreen;

	private IExpeditionLayoutDataLogDialogListItem m_CallBack;

	private ExpeditionTool.ExpeditionWorkData m_WorkData;

	private ExpeditionLayoutDataLogDialog m_Parent;

	private LayoutTextView m_Log_LayoutTextView;

	private int m_ParentIndex = -1;

	private int m_Data_ListIndex_1 = -1;

	private int m_Data_ListIndex_2 = -1;
}
