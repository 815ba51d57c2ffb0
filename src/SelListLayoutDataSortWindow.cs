/// <summary>
/// Shows a sort window of up to nine rows plus a row of filter toggles, and turns button presses
/// into selection requests sent to a callback. The constructor builds the LayoutScreen and its
/// close-button sub-layout, InitStart loads the layout and creates every row widget, and SetDisp
/// fills those widgets from per-row type codes, text formats and the current selection. A row with
/// type 0 offers only its change button, which requests Req_Select(row, -1); a row with type 1
/// offers up and down buttons, which request subindex 0 and 1. When the first type code is 2 the
/// filter panel appears, and its toggles flip entries of the work data's filter flag array and set
/// m_Filter_Change. ContMain must run each frame so the screen can leave its init and disable
/// states.
/// </summary>
public class SelListLayoutDataSortWindow : IComDispLayoutDataInterface
{
	/// <summary>
	/// Passed to the return button and used as the key when the screen registers with the layout
	/// item collector in InitStart.
	/// </summary>
	public const string s_MyClassName = "SelListLayoutDataSortWindow";

	private LayoutScreen m_LayoutScreen;
	private ISelListLayoutDataSortWindow m_CallBack;

	/// <summary>
	/// Work data shared with the return button; SetDisp reads its filter flags and the filter
	/// toggles set its m_Filter_Change.
	/// </summary>
	private SelListTool.SelListWorkData m_WorkData;

	private LayoutDataReturnButton			m_LayoutData_ReturnButton;

	/// <summary>
	/// Per-row type codes from the last SetDisp with a_disp true; null before that and after each
	/// clear, which the button callbacks check before indexing.
	/// </summary>
	private int[] m_SortItemType;

	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutAbsolute[] m_ItemRoot_LayoutAbsolute;
	private LayoutTextView[] m_ItemName_LayoutTextView;
	private LayoutImageButton[] m_Change_LayoutImageButton;
	private LayoutImageView[] m_Change_Active_LayoutImageView;
	private LayoutImageButton[] m_Up_LayoutImageButton;
	private LayoutImageView[] m_Up_Active_LayoutImageView;
	private LayoutImageButton[] m_Down_LayoutImageButton;
	private LayoutImageView[] m_Down_Active_LayoutImageView;
	private LayoutAbsolute m_Filter_LayoutAbsolute;
	private LayoutImageButton[] m_Filter_LayoutImageButton;
	private LayoutImageView[] m_Filter_LayoutImageView;
	private LayoutTextView m_Filter_Name;
	/// <summary>
	/// Filter on/off flags indexed by filter kind, taken from the work data in SetDisp; null
	/// whenever the filter panel is hidden. Only kinds 0 to 3 and 5 have a button.
	/// </summary>
	private bool[] m_Filter_Flag;

	//##################################################
	public SelListLayoutDataSortWindow(
		SelListTool.SelListWorkData a_workdata,
		ISelListLayoutDataSortWindow a_callback,
		Render2DManager.eLayer a_layer,
		LayoutItemCollector a_layoutitemcollector,
		Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;

		// Clears the widget fields before the screen exists, so InitStart and SetFinish always
		// start from the same empty state.
		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		m_CallBack = a_callback;

		// The return button draws one layer above this screen so it sits over the sort rows.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, (Render2DManager.eLayer)((int)(a_layer) + 1), a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.CloseS, s_MyClassName);
		// Attached at the "common_hd_bt_close_s" anchor, the same name InitStart uses for the
		// connect point it enables in SetDisp.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, null, "common_hd_bt_close_s");

		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	//##################################################
	void InitSetFinishClear()
	{
		// Drops the type codes, every widget reference and the filter flags; called from the
		// constructor, InitStart and SetFinish so each rebuild starts without widgets of the
		// previous layout.
		m_SortItemType = null;

		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ItemRoot_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_ItemName_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Change_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Change_Active_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Up_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Up_Active_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Down_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Down_Active_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Filter_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Filter_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Filter_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Filter_Name);
		m_Filter_Flag = null;
	}

	//##################################################
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	//##################################################
	public void SetFinish()
	{
		// The screen is finished first, then the local references to its widgets are cleared.
		m_LayoutScreen.SetFinish();

		InitSetFinishClear();
	}

	//############################################################
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}

	//############################################################
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	//############################################################
	public void InitStart()
	{
		InitSetFinishClear();

		// The texture pack names and the uv list names are paired by position, so both arrays must
		// keep the same order and length.
		m_LayoutScreen.InitStart("sort_layout", new string[] { "sort_tex_pack", "common_unit_pack" }, new string[] { "sort_tex_pack_uvlist", "common_unit_pack_uvlist" }, LayoutScreen.GuiType.Off);

		m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

		// Registers under s_MyClassName, matching the name handed to the return button.
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_bt_close_s", true);

		// Button callbacks take no argument, so each row needs its own method; entry i of this
		// array and of up_func and down_func must belong to row i.
		BaseUIC.UICEventerCall[] change_func = new BaseUIC.UICEventerCall[]{
			cbButtonChange00, 
			cbButtonChange01, 
			cbButtonChange02, 
			cbButtonChange03, 
			cbButtonChange04, 
			cbButtonChange05, 
			cbButtonChange06, 
			cbButtonChange07, 
			cbButtonChange08, 
		};

		BaseUIC.UICEventerCall[] up_func = new BaseUIC.UICEventerCall[]{
			cbButtonUp00, 
			cbButtonUp01, 
			cbButtonUp02, 
			cbButtonUp03, 
			cbButtonUp04, 
			cbButtonUp05, 
			cbButtonUp06, 
			cbButtonUp07, 
			cbButtonUp08, 
		};

		BaseUIC.UICEventerCall[] down_func = new BaseUIC.UICEventerCall[]{
			cbButtonDown00, 
			cbButtonDown01, 
			cbButtonDown02, 
			cbButtonDown03, 
			cbButtonDown04, 
			cbButtonDown05, 
			cbButtonDown06, 
			cbButtonDown07, 
			cbButtonDown08, 
		};

		// Fixed at nine rows to match the nine callbacks in each array above; SetDisp never shows
		// more rows than this.
		int item_max = 9;

		m_ItemRoot_LayoutAbsolute = new LayoutAbsolute[item_max];
		m_ItemName_LayoutTextView = new LayoutTextView[item_max];

		m_Change_LayoutImageButton = new LayoutImageButton[item_max];
		m_Change_Active_LayoutImageView = new LayoutImageView[item_max];

		m_Up_LayoutImageButton = new LayoutImageButton[item_max];
		m_Up_Active_LayoutImageView = new LayoutImageView[item_max];

		m_Down_LayoutImageButton = new LayoutImageButton[item_max];
		m_Down_Active_LayoutImageView = new LayoutImageView[item_max];

		for(int i=0;i<item_max;i++)
		{
			// Row anchors are named with a two-digit, one-based number: i = 0 gives "sort_01" and
			// i = 8 gives "sort_09". Name, change, up and down widgets are created under that
			// row's anchor.
			m_ItemRoot_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sort_" + (i + 1).ToString("d2"), true);
			m_ItemName_LayoutTextView[i] = m_LayoutScreen.CreateLayoutTextView(null, m_ItemRoot_LayoutAbsolute[i], null, "tx_sort_name", true);

			m_Change_LayoutImageButton[i] = m_LayoutScreen.CreateLayoutImageButton(null, m_ItemRoot_LayoutAbsolute[i], "btn_sort_change", "btn", false, change_func[i], new CallBackSoundData(ComSound.eSeList.CHANGE), "CHANGE");
			m_Change_Active_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, m_ItemRoot_LayoutAbsolute[i], null, "btn_sort_change_active", false);

			m_Up_LayoutImageButton[i] = m_LayoutScreen.CreateLayoutImageButton(null, m_ItemRoot_LayoutAbsolute[i], "btn_sort_up", "sort_btn_04", true, up_func[i], new CallBackSoundData(ComSound.eSeList.CHANGE), "UP");
			m_Up_Active_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, m_ItemRoot_LayoutAbsolute[i], null, "btn_sort_up_active", false);

			m_Down_LayoutImageButton[i] = m_LayoutScreen.CreateLayoutImageButton(null, m_ItemRoot_LayoutAbsolute[i], "btn_sort_down", "sort_btn_04_1", true, down_func[i], new CallBackSoundData(ComSound.eSeList.CHANGE), "DOWN");
			m_Down_Active_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, m_ItemRoot_LayoutAbsolute[i], null, "btn_sort_down_active", false);
		}

		m_Filter_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "sort_kind", false);

		string[] filterbutton_id = new string[]
		{
			"btn_sort_s_axe", 
			"btn_sort_s_sword", 
			"btn_sort_s_sheld", 
			"btn_sort_s_bow", 
			"btn_sort_s_sword2", 
		};

		// Only five filter buttons exist: the fifth calls cbButtonFilter05, so buttons 0 to 3
		// toggle kinds 0 to 3 and button 4 toggles kind 5.
		BaseUIC.UICEventerCall[] filter_func = new BaseUIC.UICEventerCall[]{
			cbButtonFilter00, 
			cbButtonFilter01, 
			cbButtonFilter02, 
			cbButtonFilter03, 
			cbButtonFilter05, 
		};

		m_Filter_LayoutImageButton = new LayoutImageButton[5];
		for(int i=0;i<m_Filter_LayoutImageButton.Length;i++)
		{
			m_Filter_LayoutImageButton[i] = m_LayoutScreen.CreateLayoutImageButton(null, null, filterbutton_id[i], "btn", false, filter_func[i], new CallBackSoundData(ComSound.eSeList.CHANGE), "FILTER_" + i.ToString());
		}

		m_Filter_LayoutImageView = new LayoutImageView[5];
		for(int i=0;i<m_Filter_LayoutImageView.Length;i++)
		{
			// Each active overlay uses its button's id with "_active" appended, so index i of the
			// views matches index i of the buttons.
			m_Filter_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView(null, null, null, filterbutton_id[i] + "_active", false);
		}

		m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "btn_sort_s_item", false);
		m_LayoutScreen.CreateLayoutImageView(null, null, null, "btn_sort_s_item_active", false);

		// Caption for the filter panel, anchored under "sort_kind"; SetDisp switches its text
		// between the filter info format and "---".
		m_Filter_Name = m_LayoutScreen.CreateLayoutTextView(null, null, "sort_kind", "tx_sort_name", true);
	}

	//##################################################
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	//##################################################
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	//##################################################
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	//##################################################
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	//############################################################
	public void ContMain(bool a_uic_flag)
	{
		// The caller's flag is passed through unchanged to the screen's ContMain below.
		bool a_uic_flag_work = a_uic_flag;
		bool uic_busy_flag = false;
 		// While initializing or disabling, the state advances only once the UI reports it is not
 		// busy, so a pending animation finishes first. In every state the screen's own ContMain
 		// still runs afterwards.
 		switch(m_LayoutScreen.GetContMainState(ref uic_busy_flag))
		{
		case LayoutScreen.ContMainState.InitNow:
			if(uic_busy_flag == false)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if(uic_busy_flag == false)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		case LayoutScreen.ContMainState.DispNow:
			break;
		}
		m_LayoutScreen.ContMain(a_uic_flag_work, true);
	}

	//##################################################
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Returns true for any event name and value.
		return true;
	}

	//##################################################
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	//############################################################
	public void SetDisp(bool a_disp, int[] a_sortitem_type, string[] a_sortitem_textformat, int a_current_index, int a_current_subindex)
	{
		// Turning the display off only hides the screen; stored type codes and widget states stay
		// as they are until the next call with a_disp true.
		if(a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			if(m_LayoutScreen.SetDisp())
			{
			}
		}

		if(a_disp)
		{
			m_SortItemType = a_sortitem_type;

			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);

			bool filter_flag = false;
			// The filter panel depends only on the first type code: {2, 0, 1} shows it, while an
			// empty array or a first code other than 2 hides it.
			if(m_SortItemType.Length > 0)
			{
				if (m_SortItemType [0] == 2) {
					filter_flag = true;
				}
			}

			if(filter_flag)
			{
				m_Filter_LayoutAbsolute.SetEnable(true);
				// The flags come from the work data, so toggles made here change that array and
				// are seen wherever it is read.
				m_Filter_Flag = m_WorkData.m_Filter_Flag;
				for(int i=0;i<m_Filter_LayoutImageButton.Length;i++)
				{
					m_Filter_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
				}
				// Overlay 4 reads flag 5, the same kind its button toggles in cbButtonFilter.
				m_Filter_LayoutImageView[0].SetEnable(m_Filter_Flag[0]);
				m_Filter_LayoutImageView[1].SetEnable(m_Filter_Flag[1]);
				m_Filter_LayoutImageView[2].SetEnable(m_Filter_Flag[2]);
				m_Filter_LayoutImageView[3].SetEnable(m_Filter_Flag[3]);
				m_Filter_LayoutImageView[4].SetEnable(m_Filter_Flag[5]);
				m_Filter_Name.SetTextFormat(true, "TextFormat_SelList_FilterButtonInfo");
			}
			else
			{
				m_Filter_LayoutAbsolute.SetEnable(false);
				for(int i=0;i<m_Filter_LayoutImageButton.Length;i++)
				{
					m_Filter_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
					m_Filter_LayoutImageView[i].SetEnable(false);
				}
				m_Filter_Name.SetTextFormat(true, "---");
				// With the panel hidden the flags are dropped, so the filter callbacks rely on
				// this panel being shown before any press.
				m_Filter_Flag = null;
			}

			// The number of visible rows is the number of text formats: three formats show rows 0
			// to 2 and hide rows 3 to 8. Formats beyond nine are ignored.
			for(int i=0;i<m_ItemName_LayoutTextView.Length;i++)
			{
				if(i < a_sortitem_textformat.Length)
				{
					m_ItemRoot_LayoutAbsolute[i].SetEnable(true);
				}
				else
				{
					m_ItemRoot_LayoutAbsolute[i].SetEnable(false);
				}
			}

			for(int i=0;i<m_ItemName_LayoutTextView.Length;i++)
			{
				if(i < a_sortitem_textformat.Length)
				{
					m_ItemName_LayoutTextView[i].SetTextFormat(true, a_sortitem_textformat[i]);
					m_ItemName_LayoutTextView[i].SetEnable(true);
				}
				else
				{
					m_ItemName_LayoutTextView[i].SetTextFormat(true, "---");
					m_ItemName_LayoutTextView[i].SetEnable(false);
				}
			}

			// Change buttons follow the text-format count, and each shown row also reads
			// m_SortItemType[i]. Only type 0 gets a live change button, highlighted when
			// a_current_index equals the row.
			for(int i=0;i<m_Change_LayoutImageButton.Length;i++)
			{
				if(i < a_sortitem_textformat.Length)
				{
					if(m_SortItemType[i] == 1)
					{
						m_Change_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
						m_Change_Active_LayoutImageView[i].SetEnable(false);
					}
					else if(m_SortItemType[i] == 0)
					{
						m_Change_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
						if(a_current_index == i)
						{
							m_Change_Active_LayoutImageView[i].SetEnable(true);
						}
						else
						{
							m_Change_Active_LayoutImageView[i].SetEnable(false);
						}
					}
					else
					{
						m_Change_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
						m_Change_Active_LayoutImageView[i].SetEnable(false);
					}
				}
				else
				{
					m_Change_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
					m_Change_Active_LayoutImageView[i].SetEnable(false);
				}
			}

			// Up buttons follow the type array length instead. A type 1 row gets a live up button,
			// highlighted only when it is the current row and a_current_subindex is 0.
			for(int i=0;i<m_Up_LayoutImageButton.Length;i++)
			{
				if(i < m_SortItemType.Length)
				{
					if(m_SortItemType[i] == 1)
					{
						m_Up_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
						if(a_current_index == i && a_current_subindex == 0)
						{
							m_Up_Active_LayoutImageView[i].SetEnable(true);
						}
						else
						{
							m_Up_Active_LayoutImageView[i].SetEnable(false);
						}
					}
					else if(m_SortItemType[i] == 0)
					{
						m_Up_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
						m_Up_Active_LayoutImageView[i].SetEnable(false);
					}
					else
					{
						m_Up_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
						m_Up_Active_LayoutImageView[i].SetEnable(false);
					}
				}
				else
				{
					m_Up_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
					m_Up_Active_LayoutImageView[i].SetEnable(false);
				}
			}

			// Mirrors the up loop with subindex 1: with a_current_index 2, a_current_subindex 1
			// and type[2] = 1, row 2 shows the down highlight and no up highlight.
			for(int i=0;i<m_Down_LayoutImageButton.Length;i++)
			{
				if(i < m_SortItemType.Length)
				{
					if(m_SortItemType[i] == 1)
					{
						m_Down_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
						if(a_current_index == i && a_current_subindex == 1)
						{
							m_Down_Active_LayoutImageView[i].SetEnable(true);
						}
						else
						{
							m_Down_Active_LayoutImageView[i].SetEnable(false);
						}
					}
					else if(m_SortItemType[i] == 0)
					{
						m_Down_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
						m_Down_Active_LayoutImageView[i].SetEnable(false);
					}
					else
					{
						m_Down_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
						m_Down_Active_LayoutImageView[i].SetEnable(false);
					}
				}
				else
				{
					m_Down_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
					m_Down_Active_LayoutImageView[i].SetEnable(false);
				}
			}

			// The return button is shown again on every display call, whichever rows are visible.
			m_LayoutData_ReturnButton.SetDisp(true);
		}
	}

	//############################################################
	//############################################################
	void cbButtonChange00(){cbButtonChange(0);}
	void cbButtonChange01(){cbButtonChange(1);}
	void cbButtonChange02(){cbButtonChange(2);}
	void cbButtonChange03(){cbButtonChange(3);}
	void cbButtonChange04(){cbButtonChange(4);}
	void cbButtonChange05(){cbButtonChange(5);}
	void cbButtonChange06(){cbButtonChange(6);}
	void cbButtonChange07(){cbButtonChange(7);}
	void cbButtonChange08(){cbButtonChange(8);}
	/// <summary>
	/// Ignores presses before SetDisp, with an index outside the type array, or on rows whose type
	/// is not 0; otherwise asks the callback to select the row with subindex -1.
	/// </summary>
	void cbButtonChange(int a_index)
	{
		if(m_SortItemType != null)
		{
			if(0 <= a_index && a_index < m_SortItemType.Length)
			{
				if(m_SortItemType[a_index] == 0)
				{
					m_CallBack.Req_Select(a_index, -1);
				}
			}
		}
	}

	//############################################################
	void cbButtonUp00(){cbButtonUp(0);}
	void cbButtonUp01(){cbButtonUp(1);}
	void cbButtonUp02(){cbButtonUp(2);}
	void cbButtonUp03(){cbButtonUp(3);}
	void cbButtonUp04(){cbButtonUp(4);}
	void cbButtonUp05(){cbButtonUp(5);}
	void cbButtonUp06(){cbButtonUp(6);}
	void cbButtonUp07(){cbButtonUp(7);}
	void cbButtonUp08(){cbButtonUp(8);}
	/// <summary>
	/// Sends subindex 0 for a type 1 row; presses on other types, or before SetDisp, do nothing.
	/// </summary>
	void cbButtonUp(int a_index)
	{
		if(m_SortItemType != null)
		{
			if(0 <= a_index && a_index < m_SortItemType.Length)
			{
				if(m_SortItemType[a_index] == 1)
				{
					m_CallBack.Req_Select(a_index, 0);
				}
			}
		}
	}

	//############################################################
	void cbButtonDown00(){cbButtonDown(0);}
	void cbButtonDown01(){cbButtonDown(1);}
	void cbButtonDown02(){cbButtonDown(2);}
	void cbButtonDown03(){cbButtonDown(3);}
	void cbButtonDown04(){cbButtonDown(4);}
	void cbButtonDown05(){cbButtonDown(5);}
	void cbButtonDown06(){cbButtonDown(6);}
	void cbButtonDown07(){cbButtonDown(7);}
	void cbButtonDown08(){cbButtonDown(8);}
	/// <summary>
	/// Sends subindex 1 for a type 1 row, under the same checks as cbButtonUp.
	/// </summary>
	void cbButtonDown(int a_index)
	{
		if(m_SortItemType != null)
		{
			if(0 <= a_index && a_index < m_SortItemType.Length)
			{
				if(m_SortItemType[a_index] == 1)
				{
					m_CallBack.Req_Select(a_index, 1);
				}
			}
		}
	}

	//############################################################
	//############################################################
	void cbButtonFilter00(){cbButtonFilter(0);}
	void cbButtonFilter01(){cbButtonFilter(1);}
	void cbButtonFilter02(){cbButtonFilter(2);}
	void cbButtonFilter03(){cbButtonFilter(3);}
	void cbButtonFilter04(){cbButtonFilter(4);}
	void cbButtonFilter05(){cbButtonFilter(5);}
	void cbButtonFilter06(){cbButtonFilter(6);}
	/// <summary>
	/// Flips the flag for a_kind and sets m_Filter_Change whichever way it flips, then redraws all
	/// five overlays from the flags. Example: with flag 1 false, pressing the second button sets it
	/// true and turns overlay 1 on. It indexes m_Filter_Flag directly, so SetDisp must have shown
	/// the filter panel first.
	/// </summary>
	void cbButtonFilter(int a_kind)
	{
		if(m_Filter_Flag[a_kind])
		{
			m_Filter_Flag[a_kind] = false;
			m_WorkData.m_Filter_Change = true;
		}
		else
		{
			m_Filter_Flag[a_kind] = true;
			m_WorkData.m_Filter_Change = true;
		}
		// All overlays are refreshed, not only the one pressed, using the same index mapping as
		// SetDisp, where overlay 4 shows kind 5.
		m_Filter_LayoutImageView[0].SetEnable(m_Filter_Flag[0]);
		m_Filter_LayoutImageView[1].SetEnable(m_Filter_Flag[1]);
		m_Filter_LayoutImageView[2].SetEnable(m_Filter_Flag[2]);
		m_Filter_LayoutImageView[3].SetEnable(m_Filter_Flag[3]);
		m_Filter_LayoutImageView[4].SetEnable(m_Filter_Flag[5]);
	}
}
