/*
 * Runs the mail list screen: a scroll view of mail rows, mail counts, a guide shown when the list
 * is empty, and buttons for deleting selected mail, opening all, selecting all and writing new
 * mail. The constructor builds a fixed pool of 100 MailLayoutDataTopListMailItem rows and a back
 * button and registers them with the scroll view and the screen. InitStart loads the layouts and
 * creates every view and button, so it must run before SetDisp. SetDisp uses the tab index to pick
 * the received list (0) or the sent list (1) from the shared work data, refills the scroll view
 * and sets which buttons are active. Button presses only forward requests through m_CallBack.
 */
using System;
using nsComDisp2DScreen;

public class MailLayoutDataTop : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataTop";

	private LayoutScreen m_LayoutScreen;

	private IMailLayoutDataTop m_CallBack;

	private MailTool.MailWorkData m_WorkData;

	/// <summary>
	/// Fixed pool reused for whichever tab is shown; row i draws entry i of the current list, and
	/// entries from index 100 on are not drawn.
	/// </summary>
	private MailLayoutDataTopListMailItem[] m_LayoutData_MailItem;

	private LayoutDataReturnButton m_LayoutData_ReturnButton;

	private LayoutImageView m_Caption_LayoutImageView;

	private LayoutTextView m_MailCount_LayoutTextView;

	private LayoutTextView m_UnreadMailCount_LayoutTextView;

	private LayoutImageButton m_DeleteSelectMail_LayoutImageButton;

	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;

	private LayoutImageButton m_OpenAll_LayoutImageButton;

	private LayoutImageButton m_SelectAll_LayoutImageButton;

	private LayoutImageButton m_NewMail_LayouImageButton;

	private LayoutScrollView m_ScrollView;

	private LayoutAbsolute m_Guide_Root;

	private LayoutTextView m_Guide_LayoutTextView;

	/// <summary>
	/// -1 means no tab has been shown since init, so the next SetDisp counts as a tab change and
	/// scrolls to the top.
	/// </summary>
	private int m_TabIndex = -1;

	public MailLayoutDataTop(MailTool.MailWorkData a_workdata, IMailLayoutDataTop a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		LayoutScrollView layoutScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		int num = 0;
		// Each row gets its pool position as its parent index (num equals i), which SetDisp later
		// passes to UnitMode_AddItem.
		this.m_LayoutData_MailItem = new MailLayoutDataTopListMailItem[100];
		for (int i = 0; i < this.m_LayoutData_MailItem.Length; i++)
		{
			this.m_LayoutData_MailItem[i] = new MailLayoutDataTopListMailItem(a_workdata, this, num, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			layoutScrollView.LayoutDataItem_Regist(this.m_LayoutData_MailItem[i]);
			num++;
		}
		this.m_LayoutData_ReturnButton = null;
		// The back button goes one layer above this screen and is mounted under "mask" at
		// "common_hd_bt_back", the same name as the connect point made in InitStart.
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, "MailLayoutDataTop");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	private void InitSetFinishClear()
	{
		this.m_TabIndex = -1;
		InstanceDeleter.SetFinish(ref this.m_Caption_LayoutImageView);
		InstanceDeleter.SetFinish(ref this.m_MailCount_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_UnreadMailCount_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_DeleteSelectMail_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref this.m_OpenAll_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_SelectAll_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_NewMail_LayouImageButton);
		InstanceDeleter.SetFinish(ref this.m_ScrollView);
		InstanceDeleter.SetFinish(ref this.m_Guide_Root);
		InstanceDeleter.SetFinish(ref this.m_Guide_LayoutTextView);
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
		this.m_LayoutScreen.InitStart("mail_list_layout", new string[]
		{
			"mail_1_pack",
			"mail_2_pack"
		}, new string[]
		{
			"mail_1_pack_uvlist",
			"mail_2_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		this.m_LayoutScreen.AddScrollSubLayout("mail_list_top_layout", new string[]
		{
			"mail_1_pack",
			"mail_2_pack"
		}, new string[]
		{
			"mail_1_pack_uvlist",
			"mail_2_pack_uvlist"
		}, "ml_bar_area", "mask", LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.RegToLayoutItemCollector("MailLayoutDataTop");
		this.m_TabIndex = -1;
		this.m_Caption_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView("mask", null, null, "title_mail", true);
		this.m_Caption_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_ml_xxx"), 0L, true);
		this.m_MailCount_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_own_num", true);
		this.m_UnreadMailCount_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_unread_num", true);
		// Each button takes its press handler, a sound effect and an event name; the handlers only
		// forward to m_CallBack.
		this.m_DeleteSelectMail_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_del_selected", "btn_11", true, new BaseUIC.UICEventerCall(this.cbButtonDeleteSelectMail), new CallBackSoundData(ComSound.eSeList.BALOON), "DELETESELECTMAIL");
		this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back", true);
		this.m_OpenAll_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_already_all", "btn_08", true, new BaseUIC.UICEventerCall(this.cbButtonOpenAll), new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM), "OPENALL");
		this.m_SelectAll_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_mail_ck_all", "btn", true, new BaseUIC.UICEventerCall(this.cbButtonSelectAll), new CallBackSoundData(ComSound.eSeList.CHANGE), "SELECTALL");
		this.m_NewMail_LayouImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_mk_new", "btn_09", true, new BaseUIC.UICEventerCall(this.cbButtonNewMail), new CallBackSoundData(ComSound.eSeList.YES), "NEWMAIL");
		this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// Rows are stacked with the vertical-fit sort and no margin on any side.
		this.m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		this.m_ScrollView.SetScrollMargin(0, 0, 0, 0);
		// The guide root is the parent the guide text view is created under next; SetDisp turns it
		// on only when the current list is empty.
		this.m_Guide_Root = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "parts_mail_guide", false);
		this.m_Guide_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, "parts_mail_guide", "tx_mail_guide", true);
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
		bool flag = a_uic_flag;
		bool flag2 = false;
		switch (this.m_LayoutScreen.GetContMainState(ref flag2))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!flag2)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!flag2)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		this.m_LayoutScreen.ContMain(flag, true);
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
	/// Toggles selection on the current tab: if no mail is selected every mail is selected,
	/// otherwise every selection is cleared. Example: with three received mails and one selected,
	/// all three end up unselected, and pressing again selects all three. A tab index other than 0
	/// or 1 does nothing.
	/// </summary>
	public void SetDisp_SelectAll()
	{
		if (this.m_TabIndex == 0)
		{
			int num = 0;
			for (int i = 0; i < this.m_WorkData.m_RecvMailList.Count; i++)
			{
				if (this.m_WorkData.m_RecvMailList[i].m_Select)
				{
					num++;
				}
			}
			if (num == 0)
			{
				for (int j = 0; j < this.m_WorkData.m_RecvMailList.Count; j++)
				{
					this.m_WorkData.m_RecvMailList[j].m_Select = true;
				}
			}
			else
			{
				for (int k = 0; k < this.m_WorkData.m_RecvMailList.Count; k++)
				{
					this.m_WorkData.m_RecvMailList[k].m_Select = false;
				}
			}
			for (int l = 0; l < this.m_WorkData.m_RecvMailList.Count; l++)
			{
				// Rows past the pool size are skipped, the same cap SetDisp uses.
				if (l < this.m_LayoutData_MailItem.Length)
				{
					this.m_LayoutData_MailItem[l].SetDisp_Item(true, true, l);
				}
			}
		}
		else if (this.m_TabIndex == 1)
		{
			int num2 = 0;
			for (int m = 0; m < this.m_WorkData.m_SendMailList.Count; m++)
			{
				if (this.m_WorkData.m_SendMailList[m].m_Select)
				{
					num2++;
				}
			}
			if (num2 == 0)
			{
				for (int n = 0; n < this.m_WorkData.m_SendMailList.Count; n++)
				{
					this.m_WorkData.m_SendMailList[n].m_Select = true;
				}
			}
			else
			{
				for (int num3 = 0; num3 < this.m_WorkData.m_SendMailList.Count; num3++)
				{
					this.m_WorkData.m_SendMailList[num3].m_Select = false;
				}
			}
			for (int num4 = 0; num4 < this.m_WorkData.m_SendMailList.Count; num4++)
			{
				if (num4 < this.m_LayoutData_MailItem.Length)
				{
					this.m_LayoutData_MailItem[num4].SetDisp_Item(true, false, num4);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds the visible list for a_tabindex and refreshes counts and button states. Rows are
	/// filled only for 0 and 1, but the selection and empty checks treat any value other than 0 as
	/// the sent tab. a_resetflag is passed straight to SortRequest.
	/// </summary>
	public void SetDisp(bool a_disp, int a_tabindex, bool a_resetflag)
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
			// Both counts come from the work data totals, not from the list lengths, and are shown
			// on either tab.
			this.m_MailCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_MailCount", new object[]
			{
				this.m_WorkData.m_RecvMailCount
			});
			this.m_UnreadMailCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnreadMailCount", new object[]
			{
				this.m_WorkData.m_UnreadRecvMailCount
			});
			this.m_ScrollView.SetEnable(true);
			bool flag = false;
			// Example: after InitStart the tab index is -1, so SetDisp(true, 0, ...) counts as a
			// change and scrolls to the top; a later SetDisp(true, 0, ...) keeps the scroll
			// position.
			if (this.m_TabIndex != a_tabindex)
			{
				flag = true;
			}
			this.m_TabIndex = a_tabindex;
			// The scroll view is emptied and refilled on every call, so its rows match the current
			// list length up to the pool size.
			this.m_ScrollView.RemoveAllItem();
			if (flag)
			{
				this.m_ScrollView.SetTargetY(0f, false, 0);
			}
			if (a_tabindex == 0)
			{
				for (int i = 0; i < this.m_WorkData.m_RecvMailList.Count; i++)
				{
					if (i < this.m_LayoutData_MailItem.Length)
					{
						this.m_LayoutData_MailItem[i].SetDisp_Item(true, true, i);
						this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_MailItem[i].GetParentIndex());
					}
				}
			}
			else if (a_tabindex == 1)
			{
				for (int j = 0; j < this.m_WorkData.m_SendMailList.Count; j++)
				{
					if (j < this.m_LayoutData_MailItem.Length)
					{
						this.m_LayoutData_MailItem[j].SetDisp_Item(true, false, j);
						this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_MailItem[j].GetParentIndex());
					}
				}
			}
			this.m_ScrollView.SortRequest(a_resetflag);
			// flag2 means the current list is empty and the guide is shown; flag3 means select-all
			// can be pressed.
			bool flag2 = false;
			bool flag3 = true;
			int num = 0;
			if (this.m_TabIndex == 0)
			{
				if (this.m_WorkData.m_RecvMailList.Count <= 0)
				{
					flag2 = true;
					flag3 = false;
				}
				// Selected mails with m_LocktFlag set are deselected here and not counted, so the
				// delete button is active only if at least one unlocked mail is selected. Example:
				// three selected with one locked gives num 2 and an active button.
				for (int k = 0; k < this.m_WorkData.m_RecvMailList.Count; k++)
				{
					if (this.m_WorkData.m_RecvMailList[k].m_Select)
					{
						if (this.m_WorkData.m_RecvMailList[k].m_LocktFlag)
						{
							this.m_WorkData.m_RecvMailList[k].m_Select = false;
						}
						else
						{
							num++;
						}
					}
				}
			}
			else
			{
				if (this.m_WorkData.m_SendMailList.Count <= 0)
				{
					flag2 = true;
					flag3 = false;
				}
				for (int l = 0; l < this.m_WorkData.m_SendMailList.Count; l++)
				{
					if (this.m_WorkData.m_SendMailList[l].m_Select)
					{
						if (this.m_WorkData.m_SendMailList[l].m_LocktFlag)
						{
							this.m_WorkData.m_SendMailList[l].m_Select = false;
						}
						else
						{
							num++;
						}
					}
				}
			}
			if (num > 0)
			{
				// The third argument sets whether the button is active; the first two are true in
				// every call here.
				this.m_DeleteSelectMail_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			}
			else
			{
				this.m_DeleteSelectMail_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
			}
			this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			if (this.m_LayoutData_ReturnButton != null)
			{
				this.m_LayoutData_ReturnButton.SetDisp(true);
			}
			bool flag4 = false;
			bool flag5 = false;
			// These checks scan the received list whatever tab is shown. flag4 marks a mail whose
			// m_RewardState is 2 and flag5 an unopened mail, and open-all is active only on tab 0
			// when either is found.
			for (int m = 0; m < this.m_WorkData.m_RecvMailList.Count; m++)
			{
				if (this.m_WorkData.m_RecvMailList[m].m_RewardState == 2L)
				{
					flag4 = true;
				}
				if (!this.m_WorkData.m_RecvMailList[m].m_IsOpened)
				{
					flag5 = true;
				}
			}
			if (this.m_TabIndex == 0 && (flag5 || flag4))
			{
				this.m_OpenAll_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			}
			else
			{
				this.m_OpenAll_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
			}
			if (flag3)
			{
				this.m_SelectAll_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			}
			else
			{
				this.m_SelectAll_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
			}
			// New mail is active only when m_UserList has at least one entry.
			if (this.m_WorkData.m_UserList.Count <= 0)
			{
				this.m_NewMail_LayouImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
			}
			else
			{
				this.m_NewMail_LayouImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			}
			if (flag2)
			{
				this.m_Guide_Root.SetEnable(true);
				this.m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_Mail_Guide", new object[0]);
			}
			else
			{
				this.m_Guide_Root.SetEnable(false);
			}
		}
	}

	/// <summary>
	/// Each cb method forwards one button or tab press to the matching request on m_CallBack and
	/// changes nothing in this screen.
	/// </summary>
	private void cbButtonUnionUserTab()
	{
		this.m_CallBack.Req_UnionUserTab();
	}

	private void cbButtonFriendUserTab()
	{
		this.m_CallBack.Req_FriendUserTab();
	}

	private void cbButtonRecvMailTab()
	{
		this.m_CallBack.Req_RecvMailTab();
	}

	private void cbButtonSendMailTab()
	{
		this.m_CallBack.Req_SendMailTab();
	}

	private void cbButtonDeleteSelectMail()
	{
		this.m_CallBack.Req_DeleteSelectMail();
	}

	private void cbButtonOpenAll()
	{
		this.m_CallBack.Req_OpenAll();
	}

	private void cbButtonSelectAll()
	{
		this.m_CallBack.Req_SelectAll();
	}

	private void cbButtonNewMail()
	{
		this.m_CallBack.Req_NewMail();
	}
}
