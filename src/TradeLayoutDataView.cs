/*
 * Builds and drives the trade screen's 2D layout: a scrolling list of up to 100 trade rows plus a
 * header with a back button, three resource counters and a weapon counter, each attached to a
 * named point under "mask". The constructor creates the screen and all sub-layouts once. InitStart
 * must run before SetDisp, because it loads the templates and creates the connection points,
 * scroll view and help button that SetDisp dereferences. SetDisp fills the scroll view from the
 * shared TradeWorkData, filtering rows by level, and ContMain is called every frame to close the
 * screen's init and disable phases. User actions are forwarded to the ITradeLayoutDataView
 * callback.
 */
using System;

public class TradeLayoutDataView : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "TradeLayoutDataView";
	private const int SCROLLLIST_MAX = 100;

	private LayoutScreen m_LayoutScreen;

	private ITradeLayoutDataView m_CallBack;

	/// <summary>
	/// Shared with every list row and header sub-layout; SetDisp reads m_TradeList and m_Fac_Level
	/// from it.
	/// </summary>
	private TradeTool.TradeWorkData m_WorkData;

	private LayoutDataReturnButton m_LayoutData_ReturnButton;

	private LayoutDataResourceCount m_LayoutData_MagicStoneCount;

	private LayoutDataResourceCount m_LayoutData_GoldCount;

	private LayoutDataResourceCount m_LayoutData_MaterialCount;

	private LayoutDataWeaponCount m_LayoutData_WeaponCount;

	/// <summary>
	/// Fixed pool of row layouts created once in the constructor; SetDisp shows or hides each slot
	/// rather than creating or destroying rows.
	/// </summary>
	private TradeLayoutDataListItem[] m_LayoutData_TradeListItem;

	/// <summary>
	/// Connection points created in InitStart under "mask", using the same names that the
	/// constructor passes to AddSubLayout for the header parts.
	/// </summary>
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;

	private LayoutAbsolute m_ConnectPoint_MagicStoneCount;

	private LayoutAbsolute m_ConnectPoint_GoldCount;

	private LayoutAbsolute m_ConnectPoint_MaterialCount;

	private LayoutAbsolute m_ConnectPoint_WeaponCount_LayoutAbsolute;

	private LayoutScrollView m_ScrollView;

	private LayoutImageButton m_Help_LayoutImageButton;

	public TradeLayoutDataView(TradeTool.TradeWorkData a_workdata, ITradeLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		// The screen is keyed by the class's full type name, and CollectorEventCallBack is
		// attached to it right after.
		this.m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
		LayoutScrollView layoutScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// Slot i is tied to trade list index i, so only the first 100 entries of m_TradeList can
		// ever be shown.
		this.m_LayoutData_TradeListItem = new TradeLayoutDataListItem[100];
		for (int i = 0; i < this.m_LayoutData_TradeListItem.Length; i++)
		{
			this.m_LayoutData_TradeListItem[i] = new TradeLayoutDataListItem(a_workdata, this, i, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			// Every slot is registered with the scroll view up front; which ones are laid out is
			// decided later by UnitMode_AddItem in SetDisp.
			layoutScrollView.LayoutDataItem_Regist(this.m_LayoutData_TradeListItem[i]);
		}
		this.m_LayoutData_ReturnButton = null;
		// Header parts are placed one layer above the screen's own layer (a_layer + 1).
		this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, "TradeLayoutDataView");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");
		this.m_LayoutData_MagicStoneCount = new LayoutDataResourceCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, "TradeLayoutDataView.MagicStone");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_MagicStoneCount, null, "mask", "common_hd_res_ryu");
		this.m_LayoutData_GoldCount = new LayoutDataResourceCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, "TradeLayoutDataView.Gold");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_GoldCount, null, "mask", "common_hd_res_gold");
		this.m_LayoutData_MaterialCount = new LayoutDataResourceCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, "TradeLayoutDataView.Material");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_MaterialCount, null, "mask", "common_hd_res_mtrl");
		this.m_LayoutData_WeaponCount = new LayoutDataWeaponCount(a_workdata, a_callback, a_layer + 1, a_layoutitemcollector, a_touchmanager, "TradeLayoutDataView.WeaponCount");
		this.m_LayoutScreen.AddSubLayout(false, this.m_LayoutData_WeaponCount, null, "mask", "common_hd_capa");
	}

	/// <summary>
	/// Hands each field created in InitStart to InstanceDeleter by reference. It is called from the
	/// constructor, SetFinish and the start of InitStart, so a second InitStart does not keep the
	/// previous connection points, scroll view or help button.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_MagicStoneCount);
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_GoldCount);
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_MaterialCount);
		InstanceDeleter.SetFinish<LayoutAbsolute>(ref this.m_ConnectPoint_WeaponCount_LayoutAbsolute);
		InstanceDeleter.SetFinish<LayoutScrollView>(ref this.m_ScrollView);
		InstanceDeleter.SetFinish<LayoutImageButton>(ref this.m_Help_LayoutImageButton);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	public void SetFinish()
	{
		// The screen is finished before the cached sub-objects are released.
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
		// Clears leftovers first, so the fields assigned below always refer to objects made by
		// this call.
		this.InitSetFinishClear();
		this.m_LayoutScreen.InitStart("trade_bg_layout", new string[]
		{
			"trade_pack"
		}, new string[]
		{
			"trade_pack_uvlist"
		}, LayoutScreen.GuiType.Off);
		// The scrolling list is a sub-layout placed at "trade_panel_area" inside "mask".
		this.m_LayoutScreen.AddScrollSubLayout("trade_mask_layout", new string[]
		{
			"trade_pack"
		}, new string[]
		{
			"trade_pack_uvlist"
		}, "trade_panel_area", "mask", LayoutScreen.GuiType.Off, -1);
		this.m_LayoutScreen.RegToLayoutItemCollector("TradeLayoutDataView");
		// From here on m_ScrollView is non-null, which GetScrollBarValue and SetDisp rely on.
		this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		this.m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		this.m_ScrollView.SetScrollMargin(0, 0, 16, 64);
		this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back", true);
		this.m_ConnectPoint_MagicStoneCount = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_ryu", true);
		this.m_ConnectPoint_GoldCount = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_gold", true);
		this.m_ConnectPoint_MaterialCount = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_mtrl", true);
		this.m_ConnectPoint_WeaponCount_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_capa", true);
		// A press on the help button goes through cbButtonHelp to the callback's Req_Help.
		this.m_Help_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_trade_help", "btn", false, new BaseUIC.UICEventerCall(this.cbButtonHelp), new CallBackSoundData(ComSound.eSeList.YES), "HELP");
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
		// While the screen reports InitNow or DisableNow, that phase is closed as soon as the ref
		// flag from GetContMainState comes back false; otherwise it stays open for another frame.
		// The screen's own ContMain runs on every call either way.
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
		// Accepts every collector event without acting on it.
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	public float GetScrollBarValue()
	{
		// Returns the scroll target Y, which a caller can later pass back to SetDisp to restore
		// the list position.
		return this.m_ScrollView.GetTargetY();
	}

	public void SetDisp_DirectMode(bool a_directmode)
	{
		// Re-shows only the three resource counters with the given direct-mode flag; the weapon
		// counter and the list are left as they are.
		this.m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, a_directmode);
		this.m_LayoutData_GoldCount.SetDisp(true, LayoutDataResourceCount.IconType.Gold, a_directmode);
		this.m_LayoutData_MaterialCount.SetDisp(true, LayoutDataResourceCount.IconType.Material, a_directmode);
	}

	public void SetDisp(bool a_disp, float a_scrollbarvalue)
	{
		// Hiding calls SetDispOff; showing calls SetDisp and ignores its result.
		if (!a_disp)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp())
		{
		}
		if (a_disp)
		{
			this.m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, false);
			this.m_LayoutData_MagicStoneCount.SetDisp_AnimetionMode(true);
			this.m_LayoutData_GoldCount.SetDisp(true, LayoutDataResourceCount.IconType.Gold, false);
			this.m_LayoutData_GoldCount.SetDisp_AnimetionMode(true);
			this.m_LayoutData_MaterialCount.SetDisp(true, LayoutDataResourceCount.IconType.Material, false);
			this.m_LayoutData_MaterialCount.SetDisp_AnimetionMode(true);
			this.m_LayoutData_WeaponCount.SetDisp(true);
			this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
			this.m_ConnectPoint_MagicStoneCount.SetEnable(true);
			this.m_ConnectPoint_GoldCount.SetEnable(true);
			this.m_ConnectPoint_MaterialCount.SetEnable(true);
			this.m_ConnectPoint_WeaponCount_LayoutAbsolute.SetEnable(true);
			this.m_Help_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
			if (this.m_LayoutData_ReturnButton != null)
			{
				this.m_LayoutData_ReturnButton.SetDisp(true);
			}
			this.m_ScrollView.SetEnable(true);
			// The list is rebuilt from scratch on every show, so changes to m_TradeList or
			// m_Fac_Level are picked up each time.
			this.m_ScrollView.RemoveAllItem();
			// Example: three entries with level limits 1, 7 and 3 and m_Fac_Level 5 give slots 0
			// and 2 shown with indices 0 and 2. Slot 1 is hidden because its limit is too high,
			// and slots 3 to 99 are hidden because they have no entry; both are hidden with index
			// -1. A row shows when its limit is less than or equal to the level.
			for (int i = 0; i < this.m_LayoutData_TradeListItem.Length; i++)
			{
				int num = -1;
				if (i < this.m_WorkData.m_TradeList.Count)
				{
					TradeTool.TradeListItem tradeListItem = this.m_WorkData.m_TradeList[i];
					if (tradeListItem.levellimit <= this.m_WorkData.m_Fac_Level)
					{
						num = i;
					}
				}
				if (num >= 0)
				{
					this.m_LayoutData_TradeListItem[i].SetDisp_Item(true, num);
					// Only shown slots are added to the scroll view, by their parent index.
					this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_TradeListItem[i].GetParentIndex());
				}
				else
				{
					this.m_LayoutData_TradeListItem[i].SetDisp_Item(false, num);
				}
			}
			// Sorting runs after all rows are added. A saved value that is not negative then
			// restores the scroll position; a negative value skips the restore.
			this.m_ScrollView.SortRequest(false);
			if (a_scrollbarvalue >= 0f)
			{
				this.m_ScrollView.SetTargetY(a_scrollbarvalue, false, 0);
			}
		}
		else
		{
			// Hiding turns off the three resource counters, the return button and three of the
			// five connection points; the list rows, weapon counter and help button are not
			// touched here.
			this.m_LayoutData_MagicStoneCount.SetDisp(false, LayoutDataResourceCount.IconType.Ryu, false);
			this.m_LayoutData_GoldCount.SetDisp(false, LayoutDataResourceCount.IconType.Gold, false);
			this.m_LayoutData_MaterialCount.SetDisp(false, LayoutDataResourceCount.IconType.Material, false);
			this.m_LayoutData_ReturnButton.SetDisp(false);
			this.m_ConnectPoint_MagicStoneCount.SetEnable(false);
			this.m_ConnectPoint_GoldCount.SetEnable(false);
			this.m_ConnectPoint_MaterialCount.SetEnable(false);
		}
	}

	private void cbButtonHelp()
	{
		this.m_CallBack.Req_Help();
	}
}
