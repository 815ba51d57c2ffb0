/*
 * Draws one row of a scrolling trade list on its own LayoutScreen and hands taps on that row back
 * to a callback. The owner builds it with shared trade work data and a row slot index, then calls
 * InitStart once to create the widgets. After that it calls ContMain every frame and SetDisp_Item
 * whenever the row should show a different entry of m_WorkData.m_TradeList. Each frame, ContMain
 * finishes the init and disable transitions and checks the shown entry's end time. When that time
 * has passed, it deactivates the row and raises m_Need_RecvListRequest on the shared work data.
 * SetFinish and InitStart both release the widgets through InitSetFinishClear, so they can be run
 * again without keeping stale widgets.
 */
using UnityEngine;

public class TradeLayoutDataListItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "TradeLayoutDataListItem";

	private LayoutScreen m_LayoutScreen;

	private ITradeLayoutDataListItem m_CallBack;

	/// <summary>
	/// Trade list shared with the parent view; every read here goes through m_TradeList using
	/// m_Data_ListIndex, and ContMain writes m_Need_RecvListRequest back into it.
	/// </summary>
	private TradeTool.TradeWorkData m_WorkData;

	private TradeLayoutDataView m_Parent;

	/// <summary>
	/// Row slot index the parent gave this item; it stays fixed and also makes the list button name
	/// unique.
	/// </summary>
	private int m_ParentIndex = -1;

	/// <summary>
	/// Index of the shown entry in m_WorkData.m_TradeList, or -1 while nothing is shown; both
	/// button callbacks report this value rather than the slot index.
	/// </summary>
	private int m_Data_ListIndex = -1;

	private LayoutAbsolute m_Root_LayoutAbsolute;

	private LayoutImageButton m_ListItem_LayoutImageButton;

	private LayoutImageView m_Bg_LayoutImageView;

	private LayoutTextView m_Title_LayoutTextView;

	private LayoutTextView m_Detail_LayoutTextView;

	private LayoutTextView m_Count_LayoutTextView;

	private LayoutImageView m_Icon_LayoutImageView;

	private LayoutImageView m_MiniIcon_LayoutImageView;

	private LayoutAbsolute m_Time_LayoutAbsolute;

	private LayoutTextView m_Time_LayoutTextView;

	private LayoutAbsolute m_Rarity_LayoutAbsolute;

	/// <summary>
	/// Seven star images under m_Rarity_LayoutAbsolute, filled from index 0 up to the reward
	/// weapon's rarity.
	/// </summary>
	private LayoutImageView[] m_Rarity_LayoutImageView;

	private LayoutImageView m_Once_LayoutImageView;

	private LayoutImageButton m_Info_LayoutImageButton;

	//コスト画像
	private LayoutImageView m_Need3_1_LayoutImageView;
	private LayoutImageView m_Need3_2_LayoutImageView;
	private LayoutImageView m_Need3_3_LayoutImageView;

	//コスト数
	private LayoutTextView m_Need3_1_LayoutTextView;
	private LayoutTextView m_Need3_2_LayoutTextView;
	private LayoutTextView m_Need3_3_LayoutTextView;

	//コスト画像
	private LayoutImageView m_Need2_1_LayoutImageView;
	private LayoutImageView m_Need2_2_LayoutImageView;

	//コスト数
	private LayoutTextView m_Need2_1_LayoutTextView;
	private LayoutTextView m_Need2_2_LayoutTextView;

	//コスト画像
	private LayoutImageView m_Need1_1_LayoutImageView;

	//コスト数
	private LayoutTextView m_Need1_1_LayoutTextView;


	/// <summary>
	/// Stores the data links and clears the widget fields before creating the LayoutScreen, so
	/// every field starts at -1 or released until InitStart fills them.
	/// </summary>
	public TradeLayoutDataListItem(TradeTool.TradeWorkData a_workdata, TradeLayoutDataView a_parent, int a_index, ITradeLayoutDataListItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;
		InitSetFinishClear();

		m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
		// The layer range passed is a_layer up to eLayer.NUM; SetLayer later reapplies the same
		// range.
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		m_CallBack = a_callback;

		// Registers CollectorEventCallBack, which accepts every collector event without acting on
		// it.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}

	/// <summary>
	/// Resets the shown index to -1 and hands each widget field by ref to
	/// InstanceDeleter.SetFinish; it is used by the constructor, SetFinish and InitStart.
	/// </summary>
	private void InitSetFinishClear()
	{
		m_Data_ListIndex = -1;

		InstanceDeleter.SetFinish(ref m_Root_LayoutAbsolute);

		InstanceDeleter.SetFinish(ref m_ListItem_LayoutImageButton);

		InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Title_LayoutTextView);

		InstanceDeleter.SetFinish(ref m_Detail_LayoutTextView);

		InstanceDeleter.SetFinish(ref m_Count_LayoutTextView);

		InstanceDeleter.SetFinish(ref m_Icon_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_MiniIcon_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Time_LayoutAbsolute);

		InstanceDeleter.SetFinish(ref m_Time_LayoutTextView);

		InstanceDeleter.SetFinish(ref m_Rarity_LayoutAbsolute);

		InstanceDeleter.SetFinish(ref m_Rarity_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Once_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Info_LayoutImageButton);

		InstanceDeleter.SetFinish(ref m_Need3_1_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Need3_2_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Need3_3_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Need3_1_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Need3_2_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Need3_3_LayoutTextView);

		InstanceDeleter.SetFinish(ref m_Need2_1_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Need2_2_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Need2_1_LayoutTextView);
		InstanceDeleter.SetFinish(ref m_Need2_2_LayoutTextView);

		InstanceDeleter.SetFinish(ref m_Need1_1_LayoutImageView);

		InstanceDeleter.SetFinish(ref m_Need1_1_LayoutTextView);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}

	/// <summary>
	/// Finishes the screen first, then releases the widgets it owned and forgets the shown entry.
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
	/// Must run before ContMain or SetDisp_Item use any widget, because every widget field is
	/// created here; it clears earlier widgets first, so calling it again rebuilds the row.
	/// </summary>
	public void InitStart()
	{
		InitSetFinishClear();

		// The four texture packs pair up by position with the four uv lists that follow.
		m_LayoutScreen.InitStart("trade_sub_panel_layout", new string[]{"trade_pack", "common_unit_pack", "common_item_ico_1_pack", "common_item_ico_2_pack"},
			new string[]{"trade_pack_uvlist", "common_unit_pack_uvlist", "common_item_ico_1_pack_uvlist", "common_item_ico_2_pack_uvlist"}, LayoutScreen.GuiType.Off);


		m_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "item_panel", true);

		// The button name adds the slot index, so slot 3 becomes LISTITEM_3 and each row gets its
		// own name; taps go to cbButtonListItem.
		m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, null, "item_win", true, cbButtonListItem, new CallBackSoundData(ComSound.eSeList.YES), "LISTITEM_"+m_ParentIndex.ToString());

		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();

		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "item_panel", "parts_trade_sub_panel", true);

		m_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "item_panel", "tx_item_name", true);

		//未使用
		m_LayoutScreen.CreateLayoutTextView(null, null, "item_panel", "tx_item_detail", false);

		m_Detail_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "item_panel", "tx_caption", true);
		m_Detail_LayoutTextView.SetMustShadeOff();

		m_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "item_panel", "tx_item_num", true);

		m_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "item_panel", "item_icon_m_st", true);

		m_MiniIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "item_panel", "icon_common_unit_ryu", true);

		m_Time_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "item_panel", "trade_pop_time", true);

		m_Time_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "item_panel", "tx_trade_pop_time", true);

		// Created hidden; SetDisp_Item shows it only for weapon rewards, and the seven stars below
		// are its children.
		m_Rarity_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, "item_panel", "wp_star", false);

		m_Rarity_LayoutImageView = new LayoutImageView[7];

		m_Rarity_LayoutImageView[0] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star1", true);
		m_Rarity_LayoutImageView[1] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star2", true);
		m_Rarity_LayoutImageView[2] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star3", true);
		m_Rarity_LayoutImageView[3] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star4", true);
		m_Rarity_LayoutImageView[4] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star5", true);
		m_Rarity_LayoutImageView[5] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star6", true);
		m_Rarity_LayoutImageView[6] = m_LayoutScreen.CreateLayoutImageView(null, m_Rarity_LayoutAbsolute, null, "icon_trade_star7", true);

		m_Once_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "item_panel", "ico_trade_limited", true);

		// The info button is also created hidden and only becomes active when SetDisp_Item shows
		// an entry.
		m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_trade_info", "btn", false, cbButtonInfo, new CallBackSoundData(ComSound.eSeList.YES), "INFO");

		//必要アイテム
		{
			////三個表示
			m_Need3_1_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "need3items", "icon_common_unit_cur3_1", true);
			m_Need3_2_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "need3items", "icon_common_unit_cur3_2", true);
			m_Need3_3_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "need3items", "icon_common_unit_cur3_3", true);

			m_Need3_1_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "need3items", "tx_need_item3_1", true);
			m_Need3_2_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "need3items", "tx_need_item3_2", true);
			m_Need3_3_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "need3items", "tx_need_item3_3", true);

			//////二個表示
			m_Need2_1_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "need2items", "icon_common_unit_cur2_1", true);
			m_Need2_2_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "need2items", "icon_common_unit_cur2_2", true);

			m_Need2_1_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "need2items", "tx_need_item2_1", true);
			m_Need2_2_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "need2items", "tx_need_item2_2", true);

			//////一個表示
			m_Need1_1_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, "need1item", "icon_common_unit_cur1", true);

			m_Need1_1_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(null, null, "need1item", "tx_need_item1", true);
		}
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
	/// Runs each frame: first it handles the screen state, then it always calls
	/// m_LayoutScreen.ContMain, whatever the state was.
	/// </summary>
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;

		//１フレーム遅れてInit終了させることにより、初期化ちらつきを回避
		bool init_first_flag = false;
		switch (m_LayoutScreen.GetContMainState(ref init_first_flag))
		{
			case LayoutScreen.ContMainState.InitNow:
				// The transition only ends on a call where init_first_flag comes back false, which
				// keeps the row in its init state for at least one frame.
				if (init_first_flag == false)
				{
					m_LayoutScreen.SetContMainState_EndInit();
				}
				break;
			case LayoutScreen.ContMainState.DisableNow:
				if (init_first_flag == false)
				{
					m_LayoutScreen.SetContMainState_EndDisable();
				}
				break;
			case LayoutScreen.ContMainState.DispNow:
				// The range check covers both the -1 index of a hidden row and a trade list that
				// got shorter after the row was filled.
				if ((0 <= m_Data_ListIndex) && (m_Data_ListIndex < m_WorkData.m_TradeList.Count))
				{
					TradeTool.TradeListItem work_tradelistitem = m_WorkData.m_TradeList[m_Data_ListIndex];

					//定期的なデータ取得

					//期限を監視して、切れていた場合にリストからボタンを無効にする
					/*
					現在が、交換開始～終了の間かどうかをチェック
					現在が、交換終了時間を超えていた場合
					Enableしているボタンを無効にして、Needの更新をかける
					未定義タイムの場合は永遠に有効にしておく(情報取得時に、必ず定義時間が入るはず)
					 */
					long end_dt = work_tradelistitem.end_time;
					long base_dt = ComUpdate.Instance.GetServerClockLong();
					// Starts as a large positive value, so when either the server clock or the end
					// time is not above zero, the entry counts as still open.
					long sa_dt = 99999999L;

					if ((base_dt > 0) && (end_dt > 0))
					{
						sa_dt = UtilClock.GetDateTimeDiv(end_dt, base_dt, false);
					}

					//期限切れならWebAPIから一覧を再取得
					const long expire_dt = 00000000000000;
					// A difference above zero keeps the row active and refreshes the time text
					// every frame; zero or below counts as expired.
					if (sa_dt > expire_dt)
					{
						if (work_tradelistitem.eventtype > 0)
						{
							m_Time_LayoutAbsolute.SetEnable(true);
							m_Time_LayoutTextView.SetTextFormat(true, "TextFormat_Trade_Time", work_tradelistitem.end_time);
						}
						else
						{
							m_Time_LayoutAbsolute.SetEnable(false);
						}
					}
					else
					{
						// Leaves the row shown but passes false as the last flag, the same flag
						// that SetDisp_Item sets to true when it activates the row, and asks the
						// shared work data to fetch the list again.
						m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false, null);
						m_WorkData.m_Need_RecvListRequest = true;
					}
				}
				break;
		}

		m_LayoutScreen.ContMain(uic_flag, true);
	}

	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		return true;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/// <summary>
	/// Passing false hides the row and sets the index back to -1; passing true shows it and fills
	/// every widget from m_TradeList[a_data_listindex]. That index is read without any range check,
	/// so the caller must pass one that exists.
	/// </summary>
	public void SetDisp_Item(bool a_disp, int a_data_listindex)
	{
		if (a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			if(m_LayoutScreen.SetDisp() == true)
			{
			}
		}

		if (a_disp == true)
		{
			m_Data_ListIndex = a_data_listindex;

			TradeTool.TradeListItem work_tradelist = m_WorkData.m_TradeList[m_Data_ListIndex];

			//タイトル
			m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Trade_Title", work_tradelist.title);

			//背景
			if (work_tradelist.pickup == true)
			{
				// Picked-up entries use uv frame 1 of the panel texture, and all others use frame
				// 0.
				m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_trade_panel_xxx"), 1, true);
			}
			else
			{
				m_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_trade_panel_xxx"), 0, true);
			}

			//詳細
			m_Detail_LayoutTextView.SetTextFormat(true, "TextFormat_Trade_Detail", work_tradelist.detail);

			//トレード枚数
			m_Count_LayoutTextView.SetTextFormat(true, "TextFormat_Trade_Count", work_tradelist.to_tradeitem.m_Reward.Get_Count());

			//アイコン
			m_Icon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), (int)work_tradelist.to_tradeitem.m_Reward.Get_IconNo(), true);
			// The mini icon and the main icon both use the reward's icon number.
			m_MiniIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), (int)work_tradelist.to_tradeitem.m_Reward.Get_IconNo(), true);

			//時間
			if (work_tradelist.eventtype > 0)
			{
				m_Time_LayoutAbsolute.SetEnable(true);
				m_Time_LayoutTextView.SetTextFormat(true, "TextFormat_Trade_Time", work_tradelist.end_time);
			}
			else
			{
				m_Time_LayoutAbsolute.SetEnable(false);
			}

			//ONCE
			if (work_tradelist.tradetype == 1)
			{
				m_Once_LayoutImageView.SetEnable(true);
			}
			else
			{
				m_Once_LayoutImageView.SetEnable(false);
			}

			//詳細ボタン
			m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);

			//レア度
			if (work_tradelist.to_tradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON)
			{
				m_Rarity_LayoutAbsolute.SetEnable(true);

				for (int scan = 0; scan < m_Rarity_LayoutImageView.Length; scan++)
				{
					// A star is lit when its index is at most the rarity. With rarity 2, indices
					// 0, 1 and 2 light up, so three stars show; with rarity 6 or more, all seven
					// light up, and with a negative rarity none do.
					if (scan <= work_tradelist.to_tradeitem.m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity)
					{
						m_Rarity_LayoutImageView[scan].SetEnable(true);
					}
					else
					{
						m_Rarity_LayoutImageView[scan].SetEnable(false);
					}
				}
			}
			else
			{
				m_Rarity_LayoutAbsolute.SetEnable(false);
			}

			//ここから、今表示しているタイトルの必要素材を書き込み
			{
				//必要素材三種類モードに(一度、すべて空にしてから)
				m_Need3_1_LayoutImageView.SetEnable(false);
				// Every cost widget is hidden first, so no text or icon from a previously shown
				// entry with more cost items is left on screen.
				m_Need3_2_LayoutImageView.SetEnable(false);
				m_Need3_3_LayoutImageView.SetEnable(false);

				m_Need3_1_LayoutTextView.SetEnable(false);
				m_Need3_2_LayoutTextView.SetEnable(false);
				m_Need3_3_LayoutTextView.SetEnable(false);

				//必要素材二種類モードに(一度、すべて空にしてから)
				m_Need2_1_LayoutImageView.SetEnable(false);
				m_Need2_2_LayoutImageView.SetEnable(false);

				m_Need2_1_LayoutTextView.SetEnable(false);
				m_Need2_2_LayoutTextView.SetEnable(false);

				//必要素材一種類モードに(一度、すべて空にしてから)
				m_Need1_1_LayoutImageView.SetEnable(false);

				m_Need1_1_LayoutTextView.SetEnable(false);

				LayoutTextView[] need_text_list = new LayoutTextView[3];
				LayoutImageView[] need_image_list = new LayoutImageView[3];

				// One cost item uses the single slot and two use the pair; any other count falls
				// through to the three-slot widgets, and null entries mark slots that go unused.
				if (work_tradelist.from_tradeitem_list.Count == 1)
				{
					need_text_list[0] = m_Need1_1_LayoutTextView;
					need_text_list[1] = null;
					need_text_list[2] = null;

					need_image_list[0] = m_Need1_1_LayoutImageView;
					need_image_list[1] = null;
					need_image_list[2] = null;
				}
				else if (work_tradelist.from_tradeitem_list.Count == 2)
				{
					need_text_list[0] = m_Need2_1_LayoutTextView;
					need_text_list[1] = m_Need2_2_LayoutTextView;
					need_text_list[2] = null;

					need_image_list[0] = m_Need2_1_LayoutImageView;
					need_image_list[1] = m_Need2_2_LayoutImageView;
					need_image_list[2] = null;
				}
				else
				{
					need_text_list[0] = m_Need3_1_LayoutTextView;
					need_text_list[1] = m_Need3_2_LayoutTextView;
					need_text_list[2] = m_Need3_3_LayoutTextView;

					need_image_list[0] = m_Need3_1_LayoutImageView;
					need_image_list[1] = m_Need3_2_LayoutImageView;
					need_image_list[2] = m_Need3_3_LayoutImageView;
				}

				// Stays true only while every cost item passes HaveCountAndPoint_LimitCheck; a
				// single failure switches that item to a NoItem text format and marks the whole
				// trade as not ready.
				bool is_trade_ok = true;

				for (int scan = 0; scan < need_text_list.Length; scan++)
				{
					if (need_text_list[scan] != null)
					{
						need_text_list[scan].SetEnable(true);

						long total_count = 0;
						long total_point = 0;

						// A rarity limit of zero or more selects the format that shows the rarity
						// together with the count, and a negative value selects the count-only
						// format.
						long need_rarity = work_tradelist.from_tradeitem_list[scan].m_Limit_Weapon_Rarity_Value;
						long need_count = work_tradelist.from_tradeitem_list[scan].m_Reward.Get_Count();

						if (m_WorkData.HaveCountAndPoint_LimitCheck(work_tradelist.from_tradeitem_list[scan], out total_count, out total_point) == true)
						{
							if (need_rarity >= 0)
							{
								need_text_list[scan].SetTextFormat(true, "TextFormat_Trade_RarityCount", need_rarity, need_count);
							}
							else
							{
								need_text_list[scan].SetTextFormat(true, "TextFormat_Trade_ItemCount", need_count);
							}
						}
						else
						{
							is_trade_ok = false;

							if (need_rarity >= 0)
							{
								need_text_list[scan].SetTextFormat(true, "TextFormat_Trade_RarityCount_NoItem", need_rarity, need_count);
							}
							else
							{
								need_text_list[scan].SetTextFormat(true, "TextFormat_Trade_ItemCount_NoItem", need_count);
							}
						}
					}

					if (need_image_list[scan] != null)
					{
						need_image_list[scan].SetEnable(true);

						// Each cost icon uses the icon number of the matching cost item's reward,
						// at the same index as its text.
						need_image_list[scan].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), (int)work_tradelist.from_tradeitem_list[scan].m_Reward.Get_IconNo(), true);
					}
				}

				//必要素材がそろっているかどうか
				if (is_trade_ok == true)
				{
					//通常カラー
					m_Root_LayoutAbsolute.SetColor();
				}
				else
				{
					//素材無しカラー
					m_Root_LayoutAbsolute.SetColor();
				}
			}

			//ボタン
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
		}
		else
		{
			// The hidden row forgets its entry, so the ContMain expiry check skips it, and its
			// list button is turned fully off.
			m_Data_ListIndex = -1;
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false, null);
		}
	}

	private void cbButtonListItem()
	{
		// Sends the data index, not the slot index, so the receiver can look the entry up in
		// m_TradeList directly.
		m_CallBack.Req_Select(m_Data_ListIndex);
	}

	private void cbButtonInfo()
	{
		// Like the list button, this reports m_Data_ListIndex so the receiver knows which trade
		// entry's info was requested.
		m_CallBack.Req_Info(m_Data_ListIndex);
	}
}
