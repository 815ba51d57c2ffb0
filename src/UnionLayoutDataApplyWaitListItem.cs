/// <summary>
/// 加入申請待ちの一覧の1行. SetDisp_Item で m_ApplyWaitList の何番目を出すかを変えて使い回す.
/// はい=承認、いいえ=拒否、情報=プロフィール(どれも出している一覧の番号を渡す).
/// </summary>
public class UnionLayoutDataApplyWaitListItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "UnionLayoutDataApplyWaitListItem";

	/// <summary>
	/// Owns the row's views, input and layer; most public calls below are forwarded to it.
	/// </summary>
	private LayoutScreen m_LayoutScreen;

	private IUnionLayoutDataApplyWaitListItem m_CallBack;

	private UnionTool.UnionWorkData m_WorkData;

	/// <summary>
	/// Slot number given by the parent; it makes the button names unique, e.g. slot 3 gives YES_3,
	/// NO_3 and INFO_3.
	/// </summary>
	private int m_ParentIndex = -1;

	// 出している m_ApplyWaitList の番号(-1 はなし).
	private int m_Data_ListIndex = -1;

	/// <summary>
	/// Nested weapon and character display, registered as a sub layout of this screen in the
	/// constructor.
	/// </summary>
	private LayoutDataWeaponAndChara m_LayoutData_WeaponAndChara;

	private LayoutAbsolute m_Root_LayoutAbsolute;

	private LayoutImageView m_Bg_LayoutImageView;

	private LayoutTextView m_UserName_LayoutTextView;

	private LayoutImageView m_FriendMark_LayoutImageView;

	private LayoutImageButton m_Yes_LayoutImageButton;

	private LayoutImageButton m_No_LayoutImageButton;

	private LayoutTextView m_LastLoginDate_Label_LayoutTextView;

	private LayoutTextView m_LastLoginDate_Value_LayoutTextView;

	private LayoutImageButton m_Info_LayoutImageButton;

	/// <summary>
	/// The views themselves are created in InitStart. Here only the screen, its layer and the
	/// weapon/chara sub layout under sel_list_slot_unit are set up, so InitStart must run before
	/// SetDisp_Item.
	/// </summary>
	public UnionLayoutDataApplyWaitListItem(UnionTool.UnionWorkData a_workdata, UnionLayoutDataApplyWaitListMenu a_parent, int a_index, IUnionLayoutDataApplyWaitListItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_ParentIndex = a_index;
		// Runs before the screen exists, which works because InitSetFinishClear only touches the
		// view fields.
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;
		m_LayoutData_WeaponAndChara = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara, null, null, "sel_list_slot_unit");
		// Collector events go to CollectorEventCallBack, which accepts all of them.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	/// <summary>
	/// Called from the constructor, SetFinish and InitStart, so every start begins with no shown
	/// row and no views left from a previous run.
	/// </summary>
	private void InitSetFinishClear()
	{
		m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_UserName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_FriendMark_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Yes_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_No_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_LastLoginDate_Label_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_LastLoginDate_Value_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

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
		// フレンドの一覧と同じ行のレイアウト(UnionMainApplyWaitList が読み込む).
		m_LayoutScreen.InitStart("sel_list_sub_friend_layout", new string[2] { "sel_list_pack", "common_unit_pack" }, new string[2] { "sel_list_pack_uvlist", "common_unit_pack_uvlist" }, LayoutScreen.GuiType.Off);
		m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);
		// Views created with false start hidden; the ones not stored in fields stay hidden, since
		// nothing here turns them on.
		m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_sub_friend", true);
		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_friend", "parts_sel_list_fr", false);
		m_UserName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_00", "tx_fr_name", true);
		// 申請者は連合に入っていないので連合マークは出さない.
		m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_friend_00", "icon_sel_list_union", false);
		m_FriendMark_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_friend_00", "icon_sel_list_friend", true);
		// Accept uses the YES sound and refuse the WINDOW_LACK sound; both report the list index
		// shown at the moment of the click.
		m_Yes_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_yes", "btn", true, cbButtonAccept, new CallBackSoundData(ComSound.eSeList.YES), "YES_" + m_ParentIndex);
		m_No_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_no", "btn", true, cbButtonRefuse, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), "NO_" + m_ParentIndex);
		// 使わないボタンは出さない.
		m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_cancel", "btn", false, null, new CallBackSoundData(ComSound.eSeList.YES), "REQUESTCANCEL");
		m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_app", "btn", false, null, new CallBackSoundData(ComSound.eSeList.YES), "REQUEST");
		m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_release", "btn", false, null, new CallBackSoundData(ComSound.eSeList.YES), "RELEASE");
		m_LastLoginDate_Label_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_01", "tx_play_time_hd", true);
		m_LastLoginDate_Value_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_set_friend_01", "tx_play_time", true);
		// The info button is given no sound data, unlike yes and no.
		m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_info", "btn", true, cbButtonUserProfile, null, "INFO_" + m_ParentIndex);
		m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_sel_list_s", "btn", false, null, new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM");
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

	public void ContMain(bool a_uic_flag)
	{
		bool stop_flag = false;
		// While the screen is initializing or disabling, the phase is marked finished as soon as
		// the screen reports no stop; the screen's own ContMain then always runs.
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
		m_LayoutScreen.ContMain(a_uic_flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Accepts every collector event without acting on it.
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		// Moves the screen to another layer, with the second layer argument kept at NUM as in the
		// constructor.
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/// <summary>
	/// a_disp が true の時、a_data_listindex は m_ApplyWaitList の番号.
	/// </summary>
	public void SetDisp_Item(bool a_disp, int a_data_listindex)
	{
		// The screen is switched first, then the row content below is filled or blanked.
		if (!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}
		else if (m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			// The index is kept so the buttons report the row shown at click time; it must be
			// valid for m_ApplyWaitList or the lookup throws.
			m_Data_ListIndex = a_data_listindex;
			UnionTool.ApplyWaitListItem item = m_WorkData.m_ApplyWaitList[m_Data_ListIndex];
			m_Root_LayoutAbsolute.SetEnable(true);
			// 武器がない時は枠の絵 10.
			if (item.m_Param_WAC.m_WeaponMasterId >= 0)
			{
				m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), item.m_Param_WAC.m_Weapon_Rarity, true);
			}
			else
			{
				m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), 10L, true);
			}
			m_Bg_LayoutImageView.SetEnable(true);
			m_UserName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UserName", item.m_UserName);
			m_FriendMark_LayoutImageView.SetEnable(item.m_IsFriend);
			m_Yes_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_No_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_LastLoginDate_Label_LayoutTextView.SetTextFormat(true, "TextFormat_Text_LastPlayTime");
			// The label and value are set separately: the label from a fixed format and the value
			// from the applicant's last update time.
			m_LastLoginDate_Value_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_OldDate", item.m_LastUpdateTime);
			m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			m_LayoutData_WeaponAndChara.SetDisp(true, item.m_Param_WAC, LayoutDataWeaponAndChara.ViewType.WeaponLevelOnly);
		}
		else
		{
			// Hidden rows keep their views but show --- placeholders and an empty weapon/chara
			// block.
			m_Root_LayoutAbsolute.SetEnable(false);
			m_UserName_LayoutTextView.SetTextFormat(true, "---");
			m_LastLoginDate_Label_LayoutTextView.SetTextFormat(true, "---");
			m_LastLoginDate_Value_LayoutTextView.SetTextFormat(true, "---");
			m_LayoutData_WeaponAndChara.SetDisp(false, null, LayoutDataWeaponAndChara.ViewType.None);
		}
	}

	private void cbButtonAccept()
	{
		// Passes the index of the row shown now, or -1 if SetDisp_Item has shown none since the
		// last clear.
		m_CallBack.Req_Accept(m_Data_ListIndex);
	}

	private void cbButtonRefuse()
	{
		m_CallBack.Req_Refuse(m_Data_ListIndex);
	}

	private void cbButtonUserProfile()
	{
		m_CallBack.Req_UserProfile(m_Data_ListIndex);
	}
}
