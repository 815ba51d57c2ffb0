/*
 * Draws one entry of the expedition quest list as a tappable row showing the quest's title, its
 * progress or rank, and a background chosen by the quest's bgid. InitStart binds the text views,
 * the background and the button. SetDisp_Item then fills them from the quest at a given index in
 * the shared work data, or hides the row and turns the button off. While the row is displayed,
 * ContMain re-reads the same quest every frame, so a running quest's state text switches to the
 * finished format once its remaining time reaches zero. Tapping the row reports the stored quest
 * index through the callback.
 */
using System;

public class ExpeditionLayoutDataQuestListItem : IComDispLayoutDataInterface
{
	public ExpeditionLayoutDataQuestListItem(ExpeditionTool.ExpeditionWorkData a_workdata, ExpeditionLayoutDataView a_parent, int a_index, IExpeditionLayoutDataQuestListItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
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
	/// Resets the quest index to -1 and releases the four views. It runs in the constructor, in
	/// SetFinish and before every InitStart.
	/// </summary>
	private void InitSetFinishClear()
	{
		this.m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish(ref this.m_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_State_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Bg_LayoutImageView);
		InstanceDeleter.SetFinish(ref this.m_ListItem_LayoutImageButton);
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

	public int GetParentIndex()
	{
		return this.m_ParentIndex;
	}

	public void InitStart()
	{
		this.InitSetFinishClear();
		this.m_LayoutScreen.InitStart("travel_list_layout", new string[]
		{
			"travel_pack",
			"quest2_pack"
		}, new string[]
		{
			"travel_pack_uvlist",
			"quest2_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		this.m_Title_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_travel_place", true);
		this.m_State_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_travel_prog", true);
		this.m_Bg_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, null, "panel_bg_dummy", true);
		// The button's event name carries the row's parent index, so row 3 is named LISTITEM_3,
		// and the YES sound data is attached to the press.
		this.m_ListItem_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_travel", "btn", true, new BaseUIC.UICEventerCall(this.cbButtonListItem), new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM_" + this.m_ParentIndex.ToString());
		this.m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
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
		case LayoutScreen.ContMainState.DispNow:
			// The index is checked against the list's current Count, and the entry against null,
			// before use. A hidden row (-1) or an index past the end skips the refresh.
			if (0 <= this.m_Data_ListIndex && this.m_Data_ListIndex < this.m_WorkData.m_QuestList.Count)
			{
				ExpeditionTool.QuestListItem questListItem = this.m_WorkData.m_QuestList[this.m_Data_ListIndex];
				// An execute_starttime above zero marks a started quest; quests that have not
				// started keep the rank text that SetDisp_Item set.
				if (questListItem != null && questListItem.execute_starttime > 0L)
				{
					long remainTime = 0L;
					// Fills remainTime from execute_endtime. Zero or less selects the finished
					// format in WHITEGREEN; anything above zero selects the running format in
					// ORANGE, with the end time as its argument.
					ExpeditionTool.CalcMagicStoneCountFinish(questListItem.execute_endtime, ref remainTime);
					if (remainTime <= 0L)
					{
						this.m_State_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_ListItem_Fix", new object[0]);
						this.m_State_LayoutTextView.SetColor("WHITEGREEN");
					}
					else
					{
						this.m_State_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_ListItem_Execute", new object[]
						{
							questListItem.execute_endtime
						});
						this.m_State_LayoutTextView.SetColor("ORANGE");
					}
				}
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
	/// With a_disp true, a_data_listindex must be a valid index into m_WorkData.m_QuestList. The
	/// state text is chosen here once and then kept current by ContMain.
	/// </summary>
	public void SetDisp_Item(bool a_disp, int a_data_listindex)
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
			this.m_Data_ListIndex = a_data_listindex;
			ExpeditionTool.QuestListItem questListItem = this.m_WorkData.m_QuestList[this.m_Data_ListIndex];
			this.m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ExpeditionQuestTitle", new object[]
			{
				questListItem.title
			});
			// Started quests show a finished or running state based on the remaining time. Other
			// quests show their rank, and SetColor receives null instead of a named color.
			if (questListItem.execute_starttime > 0L)
			{
				long remainTime = 0L;
				ExpeditionTool.CalcMagicStoneCountFinish(questListItem.execute_endtime, ref remainTime);
				this.m_State_LayoutTextView.SetEnable(true);
				if (remainTime <= 0L)
				{
					this.m_State_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_ListItem_Fix", new object[]
					{
						questListItem.execute_endtime
					});
					this.m_State_LayoutTextView.SetColor("WHITEGREEN");
				}
				else
				{
					this.m_State_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_ListItem_Execute", new object[]
					{
						questListItem.execute_endtime
					});
					this.m_State_LayoutTextView.SetColor("ORANGE");
				}
			}
			else
			{
				this.m_State_LayoutTextView.SetEnable(true);
				this.m_State_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_ListItem_Rank", new object[]
				{
					questListItem.rank
				});
				this.m_State_LayoutTextView.SetColor(null);
			}
			// d3 pads bgid to at least three digits: bgid 7 gives panel_bg_travel_007, bgid 42
			// gives panel_bg_travel_042, and bgid 1234 stays panel_bg_travel_1234.
			string[] parts_ = new string[]
			{
				"panel_bg_travel_" + questListItem.bgid.ToString("d3")
			};
			LayoutUvTextureData uv_tex_ = new LayoutUvTextureData(parts_, new string[]
			{
				"quest2_pack"
			}, new string[]
			{
				"quest2_pack_uvlist"
			});
			this.m_Bg_LayoutImageView.SetUvTexture(uv_tex_, 0L, true);
			this.m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
		}
		else
		{
			// Clearing the index makes ContMain skip its refresh for this row, and the button is
			// turned off with all three flags set to false.
			this.m_Data_ListIndex = -1;
			this.m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
		}
	}

	/// <summary>
	/// Sends the stored quest index to the callback with false as the second argument. The index is
	/// whatever SetDisp_Item last stored, which is -1 after hiding.
	/// </summary>
	private void cbButtonListItem()
	{
		this.m_CallBack.Req_SelectQuest(this.m_Data_ListIndex, false);
	}

	public const string s_MyClassName = "ExpeditionLayoutDataQuestListItem";

	private LayoutScreen m_LayoutScreen;

	private IExpeditionLayoutDataQuestListItem m_CallBack;

	private ExpeditionTool.ExpeditionWorkData m_WorkData;

	private ExpeditionLayoutDataView m_Parent;

	private LayoutTextView m_Title_LayoutTextView;

	private LayoutTextView m_State_LayoutTextView;

	private LayoutImageView m_Bg_LayoutImageView;

	private LayoutImageButton m_ListItem_LayoutImageButton;

	private int m_ParentIndex = -1;

	private int m_Data_ListIndex = -1;
}
