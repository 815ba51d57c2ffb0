/// <summary>
/// Shows one user entry in a selection list: a layout screen with a weapon/character sub-layout,
/// filled from m_WorkData.m_UserList at a chosen index. The constructor builds the screen and
/// attaches the sub-layout, InitStart creates the widgets, and SetDisp_Item then fills or blanks
/// them. ContMain ends init and disable states as soon as the screen allows. Taps on the row or its
/// info button go to the callback with the current list index. The parent index is fixed at
/// construction and used in the row button's event name, while the list index changes with every
/// SetDisp_Item call that shows the row.
/// </summary>
public class MailLayoutDataUserSelectUserItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataUserSelectUserItem";

	private LayoutScreen m_LayoutScreen;

	private IMailLayoutDataUserSelectUserItem m_CallBack;

	private MailTool.MailWorkData m_WorkData;

	/// <summary>
	/// Slot position given by the parent; fixed for the life of the object and appended to the
	/// LISTITEM_ event name.
	/// </summary>
	private int m_ParentIndex = -1;

	/// <summary>
	/// Stays -1 until SetDisp_Item shows the row; the button callbacks forward whatever value it
	/// holds.
	/// </summary>
	private int m_Data_ListIndex = -1;

	private LayoutDataWeaponAndChara m_LayoutData_WeaponAndChara;

	private MailLayoutDataUserSelect m_Parent;

	private LayoutAbsolute m_Root_LayoutAbsolute;

	private LayoutImageView m_Bg_LayoutImageView;

	private LayoutTextView m_UserName_LayoutTextView;

	private LayoutImageView m_UnionMark_LayoutImageView;

	private LayoutImageView m_FriendMark_LayoutImageView;

	private LayoutImageButton m_Yes_LayoutImageButton;

	private LayoutImageButton m_No_LayoutImageButton;

	private LayoutImageButton m_Cancel_LayoutImageButton;

	private LayoutImageButton m_App_LayoutImageButton;

	private LayoutTextView m_LastLoginDate_Label_LayoutTextView;

	private LayoutTextView m_LastLoginDate_Value_LayoutTextView;

	private LayoutImageButton m_Info_LayoutImageButton;

	private LayoutImageButton m_ListItem_LayoutImageButton;

	public MailLayoutDataUserSelectUserItem(MailTool.MailWorkData a_workdata, MailLayoutDataUserSelect a_parent, int a_index, IMailLayoutDataUserSelectUserItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;
		// InitSetFinishClear touches only the widget fields and the list index, so it can run
		// before the screen exists.
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		m_LayoutData_WeaponAndChara = null;
		m_LayoutData_WeaponAndChara = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		// The sub-layout is attached under "sel_list_slot_unit" and shares this row's work data,
		// callback, layer, collector and touch manager.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara, null, null, "sel_list_slot_unit");
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	/// <summary>
	/// Resets the list index and passes each stored widget reference to InstanceDeleter.SetFinish;
	/// it runs at construction, in InitStart and in SetFinish.
	/// </summary>
	private void InitSetFinishClear()
	{
		m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_UserName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_UnionMark_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_FriendMark_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Yes_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_No_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Cancel_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_App_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_LastLoginDate_Label_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_LastLoginDate_Value_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	/// <summary>
	/// The screen is finished first, then the widget fields and list index are reset.
	/// </summary>
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}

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
		// Clearing first lets InitStart be called again and replace the widgets. The two packs and
		// their uv lists are given in matching order.
		m_LayoutScreen.InitStart("sel_list_sub_friend_layout", new string[2] { "sel_list_pack", "common_unit_pack" }, new string[2] { "sel_list_pack_uvlist", "common_unit_pack_uvlist" }, LayoutScreen.GuiType.Off);
		m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);
		m_Data_ListIndex = -1;
		m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_sub_friend", true);
		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_friend", "parts_sel_list_fr", false);
		m_UserName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_00", "tx_fr_name", true);
		m_UnionMark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_friend_00", "icon_sel_list_union", true);
		m_FriendMark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_friend_00", "icon_sel_list_friend", true);
		m_Yes_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_yes", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "YES");
		m_No_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_no", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "NO");
		m_Cancel_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_cancel", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "REQUESTCANCEL");
		m_App_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_app", "btn", true, null, new CallBackSoundData(ComSound.eSeList.YES), "REQUEST");
		// Created without keeping a reference, as are the two absolutes below, so this class never
		// changes them after creation.
		m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_release", "btn", false, null, new CallBackSoundData(ComSound.eSeList.YES), "RELEASE");
		m_LastLoginDate_Label_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_01", "tx_play_time_hd", true);
		m_LastLoginDate_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_01", "tx_play_time", true);
		m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_info", "btn", true, cbButtonInfo, null, "INFO");
		// The event name carries the parent index; for example, slot 3 gives "LISTITEM_3".
		m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_s", "btn", true, cbButtonListItem, new CallBackSoundData(ComSound.eSeList.WINDOW_ON), "LISTITEM_" + m_ParentIndex);
		m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_set_friend_02", false);
		m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_set_skill_all", false);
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
	/// When the screen reports an init or disable in progress and stop_flag stays false, that state
	/// ends at once, so this row adds no wait of its own. The screen update then runs with
	/// a_uic_flag.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool layout_flag = a_uic_flag;
		bool stop_flag = false;
		switch (m_LayoutScreen.GetContMainState(ref stop_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!stop_flag)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!stop_flag)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(layout_flag, true);
	}

	/// <summary>
	/// Accepts every collector event by returning true, without reacting to it.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/// <summary>
	/// With a_disp true, a_data_listindex must be a valid index into m_WorkData.m_UserList; the
	/// result of SetDisp is ignored.
	/// </summary>
	public void SetDisp_Item(bool a_disp, int a_data_listindex)
	{
		if (!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}
		else if (m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			m_Data_ListIndex = a_data_listindex;
			MailTool.UserListItem userListItem = m_WorkData.m_UserList[m_Data_ListIndex];
			m_Root_LayoutAbsolute.SetEnable(a_flag: true);
			// The background uv index is the weapon rarity when a weapon is set (id >= 0);
			// otherwise it is fixed at 10. For example, id -1 gives 10.
			if (userListItem.m_Param_WAC.m_WeaponMasterId >= 0)
			{
				m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), userListItem.m_Param_WAC.m_Weapon_Rarity, true);
			}
			else
			{
				m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), 10L, true);
			}
			m_Bg_LayoutImageView.SetEnable(a_flag: true);
			m_UserName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", userListItem.m_UserName);
			// The union mark shows only for a non-negative union id equal to the work data's; two
			// ids of -1 fail the first test, so the mark stays hidden.
			if (userListItem.m_UnionId >= 0 && userListItem.m_UnionId == m_WorkData.m_UnionId)
			{
				m_UnionMark_LayoutImageView.SetEnable(a_flag: true);
			}
			else
			{
				m_UnionMark_LayoutImageView.SetEnable(a_flag: false);
			}
			m_FriendMark_LayoutImageView.SetEnable(userListItem.m_IsFriend);
			// The yes, no, cancel and request buttons are always turned off here; only the info
			// and row buttons become active.
			m_Yes_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
			m_No_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
			m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
			m_App_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
			m_LastLoginDate_Label_LayoutTextView.SetTextFormat(true, "TextFormat_Text_LastPlayTime");
			m_LastLoginDate_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_OldDate", userListItem.m_LastUpdateTime);
			m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_LayoutData_WeaponAndChara.SetDisp(a_disp: true, userListItem.m_Param_WAC, LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly);
		}
		else
		{
			// Hiding disables the root, puts "---" in the texts and hides the sub-layout with no
			// parameters; the list index keeps its last value.
			m_Root_LayoutAbsolute.SetEnable(a_flag: false);
			m_UserName_LayoutTextView.SetTextFormat(true, "---");
			m_LastLoginDate_Label_LayoutTextView.SetTextFormat(true, "---");
			m_LastLoginDate_Value_LayoutTextView.SetTextFormat(true, "---");
			m_LayoutData_WeaponAndChara.SetDisp(a_disp: false, null, LayoutDataWeaponAndChara.ViewType.None);
		}
	}

	/// <summary>
	/// Both callbacks send the data list index, not the parent slot index.
	/// </summary>
	private void cbButtonListItem()
	{
		m_CallBack.Req_SelectUser(m_Data_ListIndex);
	}

	private void cbButtonInfo()
	{
		m_CallBack.Req_Info(m_Data_ListIndex);
	}
}
