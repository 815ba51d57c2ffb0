/// <summary>
/// Draws one reusable row of a scrolling weapon selection list and turns taps on it into selection
/// changes in a work-data object that is shared with the parent menu and with the other rows. The
/// constructor builds the row's LayoutScreen and a weapon-and-character sub-layout. InitStart then
/// creates every widget. The owner drives the row each frame through ContMain and ContGuiMain, and
/// calls SetFinish to tear it down. SetDisp_Item binds the row to one entry of
/// m_WorkData.m_PanelData.m_PanelDataList: it fills in text and icons, decides from m_ModeType
/// whether the row is selectable or grayed, and swaps in the tap handler for that mode. Those
/// handlers write m_DecideID values back into the shared panel list, rebuild the decide list, and
/// then notify either the callback or the parent.
/// </summary>
public class SelListLayoutDataSelectListItemWeaponSet : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "SelListLayoutDataSelectListItemWeaponSet";

	private LayoutScreen m_LayoutScreen;

	/// <summary>
	/// Receiver of Req_Decide and Req_WeaponInfo; it is also passed to the weapon-and-character
	/// sub-layout.
	/// </summary>
	private ISelListLayoutDataSelectListItemWeaponSet m_CallBack;

	/// <summary>
	/// Shared selection state: the panel list, mode type, decide list and per-mode limits are read
	/// and written here by every row.
	/// </summary>
	private SelListTool.SelListWorkData m_WorkData;

	/// <summary>
	/// This row's fixed slot in the parent menu, set once in the constructor and used to make
	/// collector keys and button names unique per row.
	/// </summary>
	private int m_ParentIndex = -1;

	/// <summary>
	/// Index into m_PanelDataList of the entry shown right now, or -1 while the row is hidden or
	/// uninitialised; the slot is reused for different entries as the list scrolls.
	/// </summary>
	private int m_Data_ListIndex = -1;

	private LayoutDataWeaponAndChara m_LayoutData_WeaponAndChara;

	/// <summary>
	/// Parent menu; the multi-select handler calls its cbButtonListItem after every change.
	/// </summary>
	private SelListLayoutDataSelectListMenu m_Parent;

	private LayoutAbsolute m_Root_LayoutAbsolute;

	private LayoutImageView m_Bg_LayoutImageView;

	private LayoutAbsolute m_StateA_LayoutAbsolute;

	/// <summary>
	/// Seven star images; SetDisp_Item turns on the first rarity+1 of them.
	/// </summary>
	private LayoutImageView[] m_StateA_Star_LayoutImageView;

	private LayoutImageView m_StateA_WeaponKind_LayoutImageView;

	private LayoutTextView m_StateA_WeaponName_LayoutTextView;

	private LayoutTextView m_StateA_WeaponLevel_LayoutTextView;

	/// <summary>
	/// Index 0 is the unlocked icon and index 1 the locked icon; at most one of them is visible at
	/// a time.
	/// </summary>
	private LayoutImageView[] m_StateA_LockIcon_LayoutImageView;

	private LayoutAbsolute m_StateB_LayoutAbsolute;

	/// <summary>
	/// Index 0 is shown for an unlearned skill and index 1 for a learned one; both are hidden when
	/// the slot has no skill.
	/// </summary>
	private LayoutImageView[] m_StateB_LearnIcon_LayoutImageView;

	private LayoutImageView m_StateB_SkillTypeIcon_LayoutImageView;

	private LayoutTextView m_StateB_SkillName_LayoutTextView;

	private LayoutTextView m_StateB_SkillLevel_LayoutTextView;

	private LayoutImageView m_StateB_LevelIcon_LayoutImageView;

	private LayoutAbsolute m_StateC_LayoutAbsolute;

	private LayoutTextView m_StateC_Attack_LayoutTextView;

	private LayoutTextView m_StateC_Hp_LayoutTextView;

	private LayoutTextView m_StateC_Defence_LayoutTextView;

	private LayoutAbsolute m_SkillA_LayoutAbsolute;

	private LayoutImageView m_SkillA_Bg;

	private LayoutImageView[] m_SkillA_LearnIcon_LayoutImageView;

	private LayoutImageView m_SkillA_SkillTypeIcon_LayoutImageView;

	private LayoutTextView m_SkillA_SkillName_LayoutTextView;

	private LayoutTextView m_SkillA_SkillLevel_LayoutTextView;

	private LayoutImageView m_SkillA_LevelIcon_LayoutImageView;

	private LayoutAbsolute m_SkillB_LayoutAbsolute;

	private LayoutImageView[] m_SkillB_LearnIcon_LayoutImageView;

	private LayoutImageView m_SkillB_SkillTypeIcon_LayoutImageView;

	private LayoutTextView m_SkillB_SkillName_LayoutTextView;

	private LayoutTextView m_SkillB_SkillLevel_LayoutTextView;

	private LayoutImageView m_SkillB_LevelIcon_LayoutImageView;

	private LayoutAbsolute m_SkillC_LayoutAbsolute;

	private LayoutImageView[] m_SkillC_LearnIcon_LayoutImageView;

	private LayoutImageView m_SkillC_SkillTypeIcon_LayoutImageView;

	private LayoutTextView m_SkillC_SkillName_LayoutTextView;

	private LayoutTextView m_SkillC_SkillLevel_LayoutTextView;

	private LayoutImageView m_SkillC_LevelIcon_LayoutImageView;

	private LayoutTextView m_SkillD_MainSkill_LayoutTextView;

	private LayoutImageButton m_Info_LayoutImageButton;

	private LayoutImageButton m_ListItem_LayoutImageButton;

	/// <summary>
	/// Frame drawn behind m_StateIcon_LayoutImageView only when it shows an icon frame (a_icon),
	/// not a decide-state frame.
	/// </summary>
	private LayoutImageView m_StateIcon_Waku_LayoutImageView;

	private LayoutImageView m_StateIcon_LayoutImageView;

	/// <summary>
	/// Stores the shared data first, clears any widget references, and then creates the screen,
	/// named after the runtime type, on the requested layer. InitStart must still run before the
	/// row has any widgets to show.
	/// </summary>
	public SelListLayoutDataSelectListItemWeaponSet(SelListTool.SelListWorkData a_workdata, SelListLayoutDataSelectListMenu a_parent, int a_index, ISelListLayoutDataSelectListItemWeaponSet a_callback, Render2DManager.eLayer a_layer, global::LayoutItemCollector a_layoutitemcollector, global::Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer);
		m_CallBack = a_callback;
		// The weapon-and-character sub-layout shares the work data, callback, layer, collector and
		// touch manager with this row, and is attached below the two named layout parts.
		m_LayoutData_WeaponAndChara = new LayoutDataWeaponAndChara(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponAndChara, null, null, new string[2] { "sel_list_sub_orga", "sel_list_slot_unit" });
		// Events that arrive through the collector are routed to CollectorEventCallBack.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	/// <summary>
	/// Called from the constructor, InitStart and SetFinish. It marks the row as unbound and passes
	/// each stored widget reference by ref to InstanceDeleter.SetFinish, so the references from an
	/// earlier InitStart are finished before new ones are created.
	/// </summary>
	private void InitSetFinishClear()
	{
		m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_StateA_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_SkillA_Bg);
		InstanceDeleter.SetFinish(ref m_StateA_Star_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_StateA_WeaponKind_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_StateA_WeaponName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_StateA_WeaponLevel_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_StateA_LockIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_StateB_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_StateB_SkillName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_StateC_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_StateC_Attack_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_StateC_Hp_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_StateC_Defence_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillA_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_SkillA_LearnIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillA_SkillTypeIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillA_SkillName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillA_SkillLevel_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillA_LevelIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillB_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_SkillB_LearnIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillB_SkillTypeIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillB_SkillName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillB_SkillLevel_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillB_LevelIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillC_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_SkillC_LearnIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillC_SkillTypeIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillC_SkillName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillC_SkillLevel_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_SkillC_LevelIcon_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_SkillD_MainSkill_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_StateIcon_Waku_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_StateIcon_LayoutImageView);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	/// <summary>
	/// The screen is finished first, and then the widget references held by this row are released.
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

	/// <summary>
	/// Builds the whole widget tree from the layout and texture packs named below. It starts by
	/// clearing the old references, so calling it again gives a fresh set. Widgets created with a
	/// parent absolute are grouped under that panel, so enabling or disabling the group switches
	/// them together.
	/// </summary>
	public void InitStart()
	{
		InitSetFinishClear();
		m_LayoutScreen.InitStart("sel_list_sub_orga_layout", new string[2]
		{
			"sel_list_pack",
			"common_unit_pack"
		}, new string[2]
		{
			"sel_list_pack_uvlist",
			"common_unit_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		// Registers the screen as a scroll sub-layout, with every argument null and no GUI.
		m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);
		// The key includes the parent slot, so each row registers separately; for example slot 3
		// registers as "SelListLayoutDataSelectListItemWeaponSet.3".
		m_LayoutScreen.RegToLayoutItemCollector("SelListLayoutDataSelectListItemWeaponSet." + m_ParentIndex);
		m_Data_ListIndex = -1;
		m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sel_list_sub_orga", true);
		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_fr", false);
		m_StateA_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_aegis_00", true);
		m_SkillA_Bg = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_back_blank_00", false);
		// Star images are created in order 1 to 7, so array index i holds star i+1, which the
		// rarity loop in SetDisp_Item relies on.
		m_StateA_Star_LayoutImageView = new LayoutImageView[7];
		m_StateA_Star_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_1", true);
		m_StateA_Star_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_2", true);
		m_StateA_Star_LayoutImageView[2] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_3", true);
		m_StateA_Star_LayoutImageView[3] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_4", true);
		m_StateA_Star_LayoutImageView[4] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_5", true);
		m_StateA_Star_LayoutImageView[5] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_6", true);
		m_StateA_Star_LayoutImageView[6] = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_star_7", true);
		m_StateA_WeaponKind_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_kind_s", true);
		m_StateA_WeaponName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_orga", "tx_aegis_name", true);
		m_StateA_WeaponLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_orga", "tx_aegis_lv", true);
		// The cost icon is created but not stored; after this it is owned only by the screen.
		m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "icon_common_unit_cost", false);
		m_StateA_LockIcon_LayoutImageView = new LayoutImageView[2];
		m_StateA_LockIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_StateA_LayoutAbsolute, null, "icon_common_unit_unlock", true);
		m_StateA_LockIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_StateA_LayoutAbsolute, null, "icon_common_unit_lock", true);
		m_StateB_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_skill", true);
		// Created only as part of the layout tree and never referenced again from this class.
		m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_sol_02", false);
		m_StateB_LearnIcon_LayoutImageView = new LayoutImageView[2];
		m_StateB_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_StateB_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
		m_StateB_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_StateB_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
		m_StateB_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_StateB_LayoutAbsolute, null, "icon_common_unit_skill", false);
		m_StateB_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_StateB_LayoutAbsolute, null, "tx_skill_name", true);
		m_StateB_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_StateB_LayoutAbsolute, null, "tx_skill_lv", true);
		m_StateB_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_1", "hd_sel_list_lv", true);
		m_StateC_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_st", true);
		m_StateC_Attack_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_orga", "tx_atk", true);
		m_StateC_Hp_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_orga", "tx_vit", true);
		m_StateC_Defence_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "sel_list_sub_orga", "tx_def", true);
		m_SkillA_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_skill_1", false);
		m_SkillA_LearnIcon_LayoutImageView = new LayoutImageView[2];
		m_SkillA_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillA_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
		m_SkillA_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillA_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
		m_SkillA_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_SkillA_LayoutAbsolute, null, "icon_common_unit_skill", false);
		m_SkillA_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillA_LayoutAbsolute, null, "tx_skill_name", true);
		m_SkillA_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillA_LayoutAbsolute, null, "tx_skill_lv", true);
		m_SkillA_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_1", "hd_sel_list_lv", true);
		m_SkillB_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_skill_2", false);
		m_SkillB_LearnIcon_LayoutImageView = new LayoutImageView[2];
		m_SkillB_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillB_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
		m_SkillB_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillB_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
		m_SkillB_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_SkillB_LayoutAbsolute, null, "icon_common_unit_skill", false);
		m_SkillB_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillB_LayoutAbsolute, null, "tx_skill_name", true);
		m_SkillB_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillB_LayoutAbsolute, null, "tx_skill_lv", true);
		m_SkillB_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_2", "hd_sel_list_lv", true);
		m_SkillC_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_set_skill_3", false);
		m_SkillC_LearnIcon_LayoutImageView = new LayoutImageView[2];
		m_SkillC_LearnIcon_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillC_LayoutAbsolute, null, "icon_common_unit_skill_00", false);
		m_SkillC_LearnIcon_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_SkillC_LayoutAbsolute, null, "icon_common_unit_skill_01", false);
		m_SkillC_SkillTypeIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, m_SkillC_LayoutAbsolute, null, "icon_common_unit_skill", false);
		m_SkillC_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillC_LayoutAbsolute, null, "tx_skill_name", true);
		m_SkillC_SkillLevel_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, m_SkillC_LayoutAbsolute, null, "tx_skill_lv", true);
		m_SkillC_LevelIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_set_skill_3", "hd_sel_list_lv", true);
		// The info button sits under the root absolute and calls cbButtonWeaponInfo; its name
		// carries the slot, for example "INFO_3".
		m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, m_Root_LayoutAbsolute, "btn_sel_list_info", "btn", true, cbButtonWeaponInfo, null, "INFO_" + m_ParentIndex);
		m_Info_LayoutImageButton.SetTranceParentColorFlag(a_flag: false);
		// The list button starts out with the empty handler, and SetDisp_Item swaps in a
		// mode-specific handler through ChangeEvent each time the row is bound.
		m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, m_Root_LayoutAbsolute, "btn_sel_list_s", "btn", true, cbButtonListItemNone, null, "LISTITEM_" + m_ParentIndex);
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
		// A second collector key, such as
		// "SelListLayoutDataSelectListItemWeaponSet.3.ListItemButton", lets the button be
		// addressed apart from the row.
		m_ListItem_LayoutImageButton.RegToLayoutItemCollector("SelListLayoutDataSelectListItemWeaponSet." + m_ParentIndex + ".ListItemButton");
		// The frames created from here on are only placed in the layout; only the last two are
		// kept so that SetDisp_Item can change them.
		m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_fr_off", false);
		m_LayoutScreen.CreateLayoutAbsolute(null, null, "sel_list_sub_orga", "sel_list_slot_unit", true);
		m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_cur_set", false);
		m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_cur_set_self", false);
		m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_cur_fig", false);
		m_StateIcon_Waku_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_fr_self", false);
		m_StateIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "sel_list_sub_orga", "parts_sel_list_cur", false);
		m_StateIcon_LayoutImageView.SetTranceParentColorFlag(a_flag: false);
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
	/// Advances the screen's init/disable state machine. The InitNow and DisableNow states end only
	/// once the UI fade reported through a_uic_fading has stopped, and DispNow needs no work. The
	/// screen's own ContMain runs on every call, whatever the state.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool a_uic_fading = false;
		switch (m_LayoutScreen.GetContMainState(ref a_uic_fading))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (!a_uic_fading)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (!a_uic_fading)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			break;
		}
		m_LayoutScreen.ContMain(a_uic_flag, true);
	}

	/// <summary>
	/// The first named event grays the whole row and gray-locks both buttons; the second gray-locks
	/// only the info button. Any other event name is ignored, and the method returns true in every
	/// case.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		if (a_eventname == "GetCommand_01_01_280_B_GrayLock")
		{
			m_Root_LayoutAbsolute.SetColor("GRAY");
			m_ListItem_LayoutImageButton.SetGrayLockMode(true);
			m_Info_LayoutImageButton.SetGrayLockMode(true);
		}
		else if (a_eventname == "GetCommand_01_01_280_D_GrayLock")
		{
			m_Info_LayoutImageButton.SetGrayLockMode(true);
		}
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer);
	}

	/// <summary>
	/// Chooses which panel group is visible. Every group and the info button are hidden first.
	/// m_PanelState 0 then shows the three state panels and the info button, and 1 shows the three
	/// skill panels with their background. Any other state, or null panel data, leaves everything
	/// hidden.
	/// </summary>
	public void SetDisp_StateChange()
	{
		m_SkillA_Bg.SetEnable(false);
		m_SkillA_LayoutAbsolute.SetEnable(false);
		m_SkillB_LayoutAbsolute.SetEnable(false);
		m_SkillC_LayoutAbsolute.SetEnable(false);
		m_StateA_LayoutAbsolute.SetEnable(false);
		m_StateB_LayoutAbsolute.SetEnable(false);
		m_StateC_LayoutAbsolute.SetEnable(false);
		m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
		if (m_WorkData.m_PanelData != null)
		{
			switch (m_WorkData.m_PanelState)
			{
			case 0:
				m_StateA_LayoutAbsolute.SetEnable(true);
				m_StateB_LayoutAbsolute.SetEnable(true);
				m_StateC_LayoutAbsolute.SetEnable(true);
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active();
				break;
			case 1:
				m_SkillA_Bg.SetEnable(true);
				m_SkillA_LayoutAbsolute.SetEnable(true);
				m_SkillB_LayoutAbsolute.SetEnable(true);
				m_SkillC_LayoutAbsolute.SetEnable(true);
				break;
			}
		}
	}

	/// <summary>
	/// Fires the list button's current handler as if the row had been tapped, but only when the
	/// bound entry has no decide ID yet. m_Data_ListIndex must point at a bound entry, so
	/// SetDisp_Item must have been called with a_disp true beforehand.
	/// </summary>
	public void SetDisp_Clickt()
	{
		if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID < 0)
		{
			m_ListItem_LayoutImageButton.EventCall();
		}
	}

	/// <summary>
	/// Shows or hides the row and, when showing, binds it to entry a_data_listindex of the panel
	/// list. a_data_listindex must be a valid index into m_PanelDataList, because every later step
	/// reads that entry.
	/// </summary>
	public void SetDisp_Item(bool a_disp, int a_data_listindex)
	{
		if (!a_disp)
		{
			m_LayoutScreen.SetDispOff();
		}
		else if (m_LayoutScreen.SetDisp())
		{
			m_LayoutScreen.SetInput(a_flag: true);
		}
		if (a_disp)
		{
			m_Data_ListIndex = a_data_listindex;
			LayoutParam_WeaponAndChara param_WAC = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_WeaponPanel.m_Param_WAC;
			m_Root_LayoutAbsolute.SetEnable(true);
			// The background frame is chosen from the shared UV sheet using the weapon's rarity as
			// the frame index.
			m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_fr_xxx"), param_WAC.m_Weapon_Rarity);
			m_Bg_LayoutImageView.SetEnable(true);
			// Star i is shown when i <= rarity. For example, rarity 3 turns on indices 0 to 3,
			// which is four stars, and rarity 6 turns on all seven.
			int num = (int)param_WAC.m_Weapon_Rarity;
			for (int i = 0; i < m_StateA_Star_LayoutImageView.Length; i++)
			{
				if (i <= num)
				{
					m_StateA_Star_LayoutImageView[i].SetEnable(true);
				}
				else
				{
					m_StateA_Star_LayoutImageView[i].SetEnable(false);
				}
			}
			m_StateA_WeaponKind_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_s_xxx"), param_WAC.m_Weapon_Kind);
			m_StateA_WeaponName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponName", param_WAC.m_Weapon_Name, param_WAC.m_Weapon_RankPoint);
			m_StateA_WeaponLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponLevel", param_WAC.m_Weapon_Level);
			// In mode 4 neither lock icon is shown; in every other mode exactly one of them is
			// shown, depending on the weapon's lock flag.
			if (m_WorkData.m_ModeType == 4)
			{
				m_StateA_LockIcon_LayoutImageView[0].SetEnable(false);
				m_StateA_LockIcon_LayoutImageView[1].SetEnable(false);
			}
			else if (param_WAC.m_Weapon_LockFlag)
			{
				m_StateA_LockIcon_LayoutImageView[0].SetEnable(false);
				m_StateA_LockIcon_LayoutImageView[1].SetEnable(true);
			}
			else
			{
				m_StateA_LockIcon_LayoutImageView[0].SetEnable(true);
				m_StateA_LockIcon_LayoutImageView[1].SetEnable(false);
			}
			// The defaults stand for an empty skill slot: empty name, level -1, type -1, and learn
			// state -1, which hides both learn icons.
			int num2 = -1;
			string a_txt = string.Empty;
			long a_view_level = -1L;
			int a_view_type = -1;
			bool a_view_flag = false;
			// A slot holds a skill only when its ID is non-negative; num2 becomes 1 when the learn
			// flag is set and 0 when it is not.
			if (param_WAC.m_Weapon_SkillIdList[0] >= 0)
			{
				a_txt = param_WAC.m_Weapon_SkillNameList[0];
				a_view_level = param_WAC.m_Weapon_SkillLevelList[0];
				a_view_type = param_WAC.m_Weapon_SkillTypeList[0];
				a_view_flag = param_WAC.m_Weapon_SkillIsPassive[0];
				if (param_WAC.m_Weapon_SkillLearnFlagList[0])
				{
					num2 = 1;
				}
				else
				{
					num2 = 0;
				}
			}
			m_StateB_LearnIcon_LayoutImageView[0].SetEnable(false);
			m_StateB_LearnIcon_LayoutImageView[1].SetEnable(false);
			if (num2 == 0)
			{
				m_StateB_LearnIcon_LayoutImageView[0].SetEnable(true);
			}
			else if (num2 == 1)
			{
				m_StateB_LearnIcon_LayoutImageView[1].SetEnable(true);
			}
			// A passive skill uses frame a_view_type of the skill icon sheet, and an active skill
			// is offset by 20; an active skill of type 2, for example, uses frame 22. A negative
			// type hides the icon.
			if (a_view_type < 0)
			{
				m_StateB_SkillTypeIcon_LayoutImageView.SetEnable(false);
			}
			else if (a_view_flag)
			{
				m_StateB_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + a_view_type);
			}
			else
			{
				m_StateB_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + a_view_type);
			}
			m_StateB_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", a_txt);
			// A negative level, which is also the value for an empty slot, shows "---" and hides
			// the level icon.
			if (a_view_level >= 0)
			{
				m_StateB_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", a_view_level);
				m_StateB_LevelIcon_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_StateB_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
				m_StateB_LevelIcon_LayoutImageView.SetEnable(false);
			}
			m_StateC_Attack_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponAttack", param_WAC.m_Weapon_Attack);
			m_StateC_Hp_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponHp", param_WAC.m_Weapon_Hp);
			m_StateC_Defence_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponHp", param_WAC.m_Weapon_Defense);
			// The skill panels repeat the same empty-slot defaults and the same learn/type/level
			// steps as above; SkillA, SkillB and SkillC read list indices 0, 1 and 2.
			int num3 = -1;
			string a_txt2 = string.Empty;
			long a_view_level2 = -1L;
			int a_view_type2 = -1;
			bool a_view_flag2 = false;
			if (param_WAC.m_Weapon_SkillIdList[0] >= 0)
			{
				a_txt2 = param_WAC.m_Weapon_SkillNameList[0];
				a_view_level2 = param_WAC.m_Weapon_SkillLevelList[0];
				a_view_type2 = param_WAC.m_Weapon_SkillTypeList[0];
				a_view_flag2 = param_WAC.m_Weapon_SkillIsPassive[0];
				if (param_WAC.m_Weapon_SkillLearnFlagList[0])
				{
					num3 = 1;
				}
				else
				{
					num3 = 0;
				}
			}
			m_SkillA_LearnIcon_LayoutImageView[0].SetEnable(false);
			m_SkillA_LearnIcon_LayoutImageView[1].SetEnable(false);
			if (num3 == 0)
			{
				m_SkillA_LearnIcon_LayoutImageView[0].SetEnable(true);
			}
			else if (num3 == 1)
			{
				m_SkillA_LearnIcon_LayoutImageView[1].SetEnable(true);
			}
			if (a_view_type2 < 0)
			{
				m_SkillA_SkillTypeIcon_LayoutImageView.SetEnable(false);
			}
			else if (a_view_flag2)
			{
				m_SkillA_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + a_view_type2);
			}
			else
			{
				m_SkillA_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + a_view_type2);
			}
			m_SkillA_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", a_txt2);
			if (a_view_level2 >= 0)
			{
				m_SkillA_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", a_view_level2);
				m_SkillA_LevelIcon_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_SkillA_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
				m_SkillA_LevelIcon_LayoutImageView.SetEnable(false);
			}
			int num4 = -1;
			string a_txt3 = string.Empty;
			long a_view_level3 = -1L;
			int a_view_type3 = -1;
			bool a_view_flag3 = false;
			if (param_WAC.m_Weapon_SkillIdList[1] >= 0)
			{
				a_txt3 = param_WAC.m_Weapon_SkillNameList[1];
				a_view_level3 = param_WAC.m_Weapon_SkillLevelList[1];
				a_view_type3 = param_WAC.m_Weapon_SkillTypeList[1];
				a_view_flag3 = param_WAC.m_Weapon_SkillIsPassive[1];
				if (param_WAC.m_Weapon_SkillLearnFlagList[1])
				{
					num4 = 1;
				}
				else
				{
					num4 = 0;
				}
			}
			m_SkillB_LearnIcon_LayoutImageView[0].SetEnable(false);
			m_SkillB_LearnIcon_LayoutImageView[1].SetEnable(false);
			if (num4 == 0)
			{
				m_SkillB_LearnIcon_LayoutImageView[0].SetEnable(true);
			}
			else if (num4 == 1)
			{
				m_SkillB_LearnIcon_LayoutImageView[1].SetEnable(true);
			}
			if (a_view_type3 < 0)
			{
				m_SkillB_SkillTypeIcon_LayoutImageView.SetEnable(false);
			}
			else if (a_view_flag3)
			{
				m_SkillB_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + a_view_type3);
			}
			else
			{
				m_SkillB_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + a_view_type3);
			}
			m_SkillB_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", a_txt3);
			if (a_view_level3 >= 0)
			{
				m_SkillB_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", a_view_level3);
				m_SkillB_LevelIcon_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_SkillB_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
				m_SkillB_LevelIcon_LayoutImageView.SetEnable(false);
			}
			int num5 = -1;
			string a_txt4 = string.Empty;
			long a_view_level4 = -1L;
			int a_view_type4 = -1;
			bool a_view_flag4 = false;
			if (param_WAC.m_Weapon_SkillIdList[2] >= 0)
			{
				a_txt4 = param_WAC.m_Weapon_SkillNameList[2];
				a_view_level4 = param_WAC.m_Weapon_SkillLevelList[2];
				a_view_type4 = param_WAC.m_Weapon_SkillTypeList[2];
				a_view_flag4 = param_WAC.m_Weapon_SkillIsPassive[2];
				if (param_WAC.m_Weapon_SkillLearnFlagList[2])
				{
					num5 = 1;
				}
				else
				{
					num5 = 0;
				}
			}
			m_SkillC_LearnIcon_LayoutImageView[0].SetEnable(false);
			m_SkillC_LearnIcon_LayoutImageView[1].SetEnable(false);
			if (num5 == 0)
			{
				m_SkillC_LearnIcon_LayoutImageView[0].SetEnable(true);
			}
			else if (num5 == 1)
			{
				m_SkillC_LearnIcon_LayoutImageView[1].SetEnable(true);
			}
			if (a_view_type4 < 0)
			{
				m_SkillC_SkillTypeIcon_LayoutImageView.SetEnable(false);
			}
			else if (a_view_flag4)
			{
				m_SkillC_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 0 + a_view_type4);
			}
			else
			{
				m_SkillC_SkillTypeIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), 20 + a_view_type4);
			}
			m_SkillC_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", a_txt4);
			if (a_view_level4 >= 0)
			{
				m_SkillC_SkillLevel_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillLevel", a_view_level4);
				m_SkillC_LevelIcon_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_SkillC_SkillLevel_LayoutTextView.SetTextFormat(true, "---");
				m_SkillC_LevelIcon_LayoutImageView.SetEnable(false);
			}
			// The info button is switched off here and only comes back on through
			// SetDisp_StateChange in panel state 0.
			m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
			// a_state selects a decide-state frame, a_icon selects an icon frame, a_enable_self
			// makes the row tappable, and a_ca_gray grays it. The mode switch below sets these,
			// and every mode it does not list keeps the defaults: not tappable, not gray, no icon.
			int a_state = -1;
			int a_touch = -1;
			int a_icon = -1;
			bool a_enable_self = false;
			bool a_ca_gray = false;
			switch (m_WorkData.m_ModeType)
			{
			// In mode 1 a non-negative expedition value grays the row with icon 12. Otherwise a
			// non-negative organize value shows icon 11 while the row stays tappable, and a decide
			// ID replaces that icon with the decide-state frame.
			case 1:
				if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 12;
				}
				else
				{
					if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
					{
						a_icon = 11;
					}
					if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
					{
						a_enable_self = true;
						a_state = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
						a_icon = -1;
					}
					else
					{
						a_enable_self = true;
					}
				}
				break;
			case 5:
				a_enable_self = false;
				a_ca_gray = true;
				break;
			// In mode 6 the checks are made in order: organize (icon 11), expedition (12), support
			// (13). Each of these grays the row, so the first one that matches wins. A
			// OnceTargetDecideID blocks the row without graying it and shows that ID as the icon
			// frame.
			case 6:
				if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 11;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 12;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 13;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OnceTargetDecideID >= 0)
				{
					a_enable_self = false;
					a_icon = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OnceTargetDecideID;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
				{
					a_enable_self = true;
					a_state = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
				}
				else
				{
					a_enable_self = true;
				}
				break;
			// In mode 7, blocked or locked entries are grayed. A decided entry stays tappable, so
			// it can be deselected, and shows icon 10. For an undecided entry, the trade limit
			// check against the current selection counts decides the result: a negative answer
			// grays the row.
			case 7:
				if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 11;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 12;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 13;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_WeaponPanel.m_Param_WAC.m_Weapon_LockFlag)
				{
					a_enable_self = false;
					a_ca_gray = true;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
				{
					a_enable_self = true;
					a_icon = 10;
				}
				else
				{
					m_WorkData.TradeMode_CalcSelectPointList(out var a_select_count_array, out var a_select_point_array);
					int a_y = m_WorkData.m_TradeMode_WorkData.Weapon_LimitCheck(param_WAC, a_select_count_array, a_select_point_array, m_WorkData.m_TradeMode_ListIndex);
					if (a_y >= 0)
					{
						a_enable_self = true;
					}
					else
					{
						a_ca_gray = true;
					}
				}
				break;
			// Modes 0 and 2 share these checks. Expedition and support gray the row, and organize
			// only adds icon 11. A OnceTargetDecideID makes the row untappable: mode 2 shows icon
			// 10, while mode 0 shows the target ID itself as the icon frame.
			case 0:
			case 2:
				if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 12;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 13;
				}
				else
				{
					if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
					{
						a_icon = 11;
					}
					if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OnceTargetDecideID >= 0)
					{
						if (m_WorkData.m_ModeType == 2)
						{
							a_enable_self = false;
							a_icon = 10;
						}
						else
						{
							a_enable_self = false;
							a_icon = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OnceTargetDecideID;
						}
					}
					else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
					{
						a_enable_self = true;
						a_state = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
					}
					else
					{
						a_enable_self = true;
					}
				}
				break;
			// When the gacha stamp check mode is set, mode 4 keeps the defaults, so the row cannot
			// be tapped but is not grayed.
			case 4:
				if (m_WorkData.m_GachaStampMode_CheckMode)
				{
					break;
				}
				a_enable_self = true;
				break;
			// In mode 3 a locked weapon is grayed. If the sell flag is off, every row is inert but
			// not gray. When it is on, decided rows show icon 10, rare weapons are grayed, and the
			// rest are tappable.
			case 3:
				if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_WeaponPanel.m_Param_WAC.m_Weapon_LockFlag)
				{
					a_enable_self = false;
					a_ca_gray = true;
				}
				else if (!m_WorkData.m_GachaResultMode_SellFlag)
				{
					a_enable_self = false;
					a_ca_gray = false;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
				{
					a_enable_self = true;
					a_icon = 10;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_IsRareWeapon())
				{
					a_ca_gray = true;
				}
				else
				{
					a_enable_self = true;
				}
				break;
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				// Modes 8 to 15 check organize and expedition before the decide ID, so a decided
				// row stays tappable even after the limit is reached. For example, with
				// m_SupportMode_MaxDecide 3 and three entries already in m_DecideList, every
				// undecided row is grayed but the decided rows can still be deselected.
				if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 11;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue >= 0)
				{
					a_enable_self = false;
					a_ca_gray = true;
					a_icon = 12;
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
				{
					a_enable_self = true;
					a_icon = 10;
				}
				else if (m_WorkData.m_DecideList.Count >= m_WorkData.m_SupportMode_MaxDecide)
				{
					a_enable_self = false;
					a_ca_gray = true;
					if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
					{
						a_icon = 13;
					}
				}
				else if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue >= 0)
				{
					a_enable_self = true;
					a_icon = 13;
				}
				else
				{
					a_enable_self = true;
				}
				break;
			}
			// Gray always wins: a grayed row is never tappable, whatever the mode branch set.
			if (a_ca_gray)
			{
				a_enable_self = false;
			}
			// Modes 1, 3, 5, 7 and 8 to 15 toggle selections through cbButtonListItemMulti; modes
			// 0, 4 and 6 use cbButtonListItemNomal; mode 2 uses cbButtonListItemEquipWeapon. Every
			// other mode keeps the no-op handler.
			switch (m_WorkData.m_ModeType)
			{
			case 1:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 5:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 7:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 0:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNomal, new CallBackSoundData(ComSound.eSeList.YES), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 2:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemEquipWeapon, new CallBackSoundData(ComSound.eSeList.SELECT_TAB), new CallBackSoundData(ComSound.eSeList.BALOON));
				break;
			case 4:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNomal, new CallBackSoundData(ComSound.eSeList.YES), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 6:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNomal, new CallBackSoundData(ComSound.eSeList.YES), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 3:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemMulti, new CallBackSoundData(ComSound.eSeList.TAB), new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			default:
				m_ListItem_LayoutImageButton.ChangeEvent(cbButtonListItemNone, null, new CallBackSoundData(ComSound.eSeList.WARNING));
				break;
			}
			// A row that cannot be tapped keeps its button enabled, but the last flag passed is
			// false instead of the defaults.
			if (a_enable_self)
			{
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active();
			}
			else
			{
				m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
			}
			if (a_ca_gray)
			{
				m_Root_LayoutAbsolute.SetColor("GRAY");
			}
			else
			{
				m_Root_LayoutAbsolute.SetColor();
			}
			// Icon frames take priority over decide-state frames. Only icon frames show the
			// surrounding frame; decide-state frames use a different UV sheet without it.
			if (a_icon >= 0)
			{
				m_StateIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_cur_set_self_x"), a_icon);
				m_StateIcon_Waku_LayoutImageView.SetEnable(true);
			}
			else if (a_state >= 0)
			{
				m_StateIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_cur_set_x"), a_state);
				m_StateIcon_Waku_LayoutImageView.SetEnable(false);
			}
			else if (a_touch >= 0)
			{
				m_StateIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_sel_list_cur_set_x"), a_touch);
				m_StateIcon_Waku_LayoutImageView.SetEnable(false);
			}
			else
			{
				m_StateIcon_LayoutImageView.SetEnable(false);
				m_StateIcon_Waku_LayoutImageView.SetEnable(false);
			}
			// The sub-layout shows only the cost for this weapon, and is hidden with a null
			// parameter when the row is hidden.
			m_LayoutData_WeaponAndChara.SetDisp(a_disp: true, param_WAC, LayoutDataWeaponAndChara.ViewType.CostOnly);
		}
		else
		{
			// Unbinding resets the data index, so the handlers and SetDisp_Clickt must not run
			// until the row is bound again.
			m_Data_ListIndex = -1;
			m_Root_LayoutAbsolute.SetEnable(false);
			m_LayoutData_WeaponAndChara.SetDisp(a_disp: false, null);
		}
	}

	/// <summary>
	/// Bound by default and for unknown modes, so taps do nothing.
	/// </summary>
	private void cbButtonListItemNone()
	{
	}

	/// <summary>
	/// Single selection: the bound entry gets the ID from Find_FreeDecideID_Once, the decide list
	/// is rebuilt from the panel list, and the callback, not the parent, is asked to decide.
	/// </summary>
	private void cbButtonListItemNomal()
	{
		m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = m_WorkData.Find_FreeDecideID_Once();
		m_WorkData.CreateDecideList();
		m_CallBack.Req_Decide();
	}

	/// <summary>
	/// In mode 0, if this entry is already decided, its ID is cleared first and handed to the first
	/// entry in list order that has a non-negative OnceTargetDecideID; num is set to -1 after the
	/// first hand-off, so at most one entry receives it. The bound entry then gets a fresh ID, just
	/// as in the normal handler.
	/// </summary>
	private void cbButtonListItemEquipWeapon()
	{
		if (m_WorkData.m_ModeType == 0 && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
		{
			int num = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID;
			m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = -1;
			for (int i = 0; i < m_WorkData.m_PanelData.m_PanelDataList.Count; i++)
			{
				if (num >= 0 && m_WorkData.m_PanelData.m_PanelDataList[i].m_OnceTargetDecideID >= 0)
				{
					m_WorkData.m_PanelData.m_PanelDataList[i].m_DecideID = num;
					num = -1;
				}
			}
		}
		m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = m_WorkData.Find_FreeDecideID_Once();
		m_WorkData.CreateDecideList();
		m_CallBack.Req_Decide();
	}

	/// <summary>
	/// Toggles the bound entry. A decided entry is cleared and the parent is told at once. An
	/// undecided entry asks for a free ID from a range that depends on the mode, and changes
	/// nothing if the ID returned is negative.
	/// </summary>
	private void cbButtonListItemMulti()
	{
		if (m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID >= 0)
		{
			m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = -1;
			m_WorkData.CreateDecideList();
			m_Parent.cbButtonListItem();
			return;
		}
		int num = -1;
		if (m_WorkData.m_ModeType == 7)
		{
			// Trade mode repeats the checks from SetDisp_Item, because the list may have changed
			// since the row was drawn. The limit-check result selects a block of IDs: a result of
			// 2 with m_TradeMode_MaxDecide 5 passes (10, 5).
			if (!m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_LockFlag() && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_OrganizeValue < 0 && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_ExpeditionValue < 0 && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_SupportValue < 0)
			{
				m_WorkData.TradeMode_CalcSelectPointList(out var a_select_count_array, out var a_select_point_array);
				LayoutParam_WeaponAndChara param_WAC = m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_WeaponPanel.m_Param_WAC;
				int num2 = m_WorkData.m_TradeMode_WorkData.Weapon_LimitCheck(param_WAC, a_select_count_array, a_select_point_array, m_WorkData.m_TradeMode_ListIndex);
				if (num2 >= 0)
				{
					num = m_WorkData.Find_FreeDecideID_Multi((int)(num2 * m_WorkData.m_TradeMode_MaxDecide), (int)m_WorkData.m_TradeMode_MaxDecide);
				}
			}
		}
		else if (m_WorkData.m_ModeType == 3)
		{
			// Gacha-result mode skips locked entries, entries without a weapon panel, and rare
			// weapons, and otherwise searches from 0 up to m_GachaResultMode_MaxDecide.
			if (!m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_LockFlag() && m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_WeaponPanel != null && !m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].Get_IsRareWeapon())
			{
				num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_GachaResultMode_MaxDecide);
			}
		}
		else if (m_WorkData.m_ModeType == 8)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 9)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 10)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 11)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 12)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 13)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 14)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else if (m_WorkData.m_ModeType == 15)
		{
			num = m_WorkData.Find_FreeDecideID_Multi(0, m_WorkData.m_SupportMode_MaxDecide);
		}
		else
		{
			// Of the modes bound to this handler, this branch serves modes 1 and 5, using the
			// fixed arguments (0, 4).
			num = m_WorkData.Find_FreeDecideID_Multi(0, 4);
		}
		if (num >= 0)
		{
			// The ID is written to the shared panel entry before the decide list is rebuilt, so
			// the rebuilt list already contains it when the parent is notified.
			m_WorkData.m_PanelData.m_PanelDataList[m_Data_ListIndex].m_DecideID = num;
			m_WorkData.CreateDecideList();
			m_Parent.cbButtonListItem();
		}
	}

	/// <summary>
	/// Passes the panel-list index, not the row's slot; the result is valid only while the row is
	/// bound.
	/// </summary>
	private void cbButtonWeaponInfo()
	{
		m_CallBack.Req_WeaponInfo(m_Data_ListIndex);
	}
}
