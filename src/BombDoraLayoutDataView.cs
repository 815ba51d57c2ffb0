/*
 * Builds and drives a screen with five production slots and a scrollable catalog, filling its
 * widgets from a shared BombDoraTool.BombDoraWorkData. The constructor creates the LayoutScreen,
 * twenty catalog items and a close button; InitStart loads the layouts and creates the per-slot
 * widgets; SetDisp(true) then fills every widget from the work data. ContMain runs each frame and
 * watches only slot 0: it updates that slot's countdown and finish button, and when the countdown
 * reaches zero it plays the finish animation once and asks the callback to reload. Button handlers
 * do no work of their own and forward each press to the IBombDoraLayoutDataView callback.
 * InitStart must run before ContMain or SetDisp, because the slot arrays and m_ViewState are null
 * until it does.
 */
using UnityEngine;
using System;

public class BombDoraLayoutDataView : IComDispLayoutDataInterface
{
	/// <summary>
	/// Used as the owner name when the screen registers with the item collector and as the return
	/// button's owner name.
	/// </summary>
	public const string s_MyClassName = "BombDoraLayoutDataView";

	LayoutScreen m_LayoutScreen;
	/// <summary>
	/// Receives every request this view raises: reload, slot expansion, instant finish and cancel.
	/// </summary>
	IBombDoraLayoutDataView m_CallBack;


	/// <summary>
	/// Shared work data; the product list, slot limits, catalog list and costs are read from it on
	/// each display and frame, never copied.
	/// </summary>
	BombDoraTool.BombDoraWorkData m_WorkData;



	/// <summary>
	/// Twenty catalog entries, built once in the constructor and kept across InitStart; SetDisp
	/// decides which of them go into the scroll view.
	/// </summary>
	BombDoraLayoutDataCatalogItem[] m_LayoutData_CatalogItem;
	LayoutDataReturnButton m_LayoutData_ReturnButton;





	/// <summary>
	/// One entry per slot, created in InitStart and reset on each SetDisp(true); only index 0 is
	/// ever set by ContMain.
	/// </summary>
	ViewState[] m_ViewState;

	LayoutScrollView m_ScrollView;


	LayoutAbsolute m_Finish_LayoutAbsolute;
	LayoutImageButton m_Finish_LayoutImageButton;
	LayoutTextView m_Finish_LayoutTextView;


	/// <summary>
	/// The arrays below hold five entries each, and index i is matched against
	/// m_WorkData.m_ProductList[i] in SetDisp.
	/// </summary>
	LayoutAbsolute[] m_SlotMaxUp_LayoutAbsolute;
	LayoutImageButton[] m_SlotMaxUp_LayoutImageButton;
	LayoutTextView[] m_SlotMaxUp_LayoutTextView;


	LayoutImageView[] m_Empty_LayoutImageView;


	LayoutAbsolute[] m_ItemRoot_LayoutAbsolute;


	/// <summary>
	/// Texture pack searched by a three-digit item id string to find each slot's icon image.
	/// </summary>
	LayoutRawTextureData m_Icon_LayoutTextureData;
	LayoutSwfView[] m_Icon_LayoutSwfView;


	LayoutSwfView[] m_Fix_LayoutSwfView;


	LayoutAbsolute[] m_Level_LayoutAbsolute;
	LayoutImageNumber[] m_Level_LayoutImageNumber;


	LayoutImageButton[] m_Cancel_LayoutImageButton;


	LayoutAbsolute[] m_Time_LayoutAbsolute;
	LayoutTextView[] m_Time_LayoutTextView;


	LayoutAbsolute[] m_CreateTime_LayoutAbsolute;
	LayoutTextView[] m_CreateTime_LayoutTextView;




	//--------------------------------------------------------------------------------------------------------------------
	public BombDoraLayoutDataView(BombDoraTool.BombDoraWorkData a_workdata, IBombDoraLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		// Stored before InitSetFinishClear so the catalog items below get the same work data
		// object.
		m_WorkData = a_workdata;

		// 数値初期化.
		InitSetFinishClear();

		// レイアウトスクリーン.
		m_LayoutScreen = new LayoutScreen(base.GetType().FullName, a_touchmanager);
		// The layer is passed on unchanged, and eLayer.NUM is the second argument, as SetLayer
		// also does.
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);


		// コールバックインターフェース登録.
		m_CallBack = a_callback;


		// 子要素登録 [カタログアイテム].
		LayoutScrollView l_scrollview = m_LayoutScreen.GetLayoutScrollView();
		// The catalog can show at most twenty entries; any catalog list entries past index 19 are
		// never shown.
		m_LayoutData_CatalogItem = new BombDoraLayoutDataCatalogItem[20];
		for(int i=0;i<m_LayoutData_CatalogItem.Length;i++)
		{
			// Each item gets its own index i and this view as parent, and is registered with the
			// scroll view once here rather than on each InitStart.
			m_LayoutData_CatalogItem[i] = new BombDoraLayoutDataCatalogItem(a_workdata, this, i, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
			l_scrollview.LayoutDataItem_Regist(m_LayoutData_CatalogItem[i]);
		}


		// 子要素登録 [閉じるボタン].
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, (a_layer+1), a_layoutitemcollector, a_touchmanager,LayoutDataReturnButton.ButtonType.CloseS, s_MyClassName);
		// The close button is attached to the "common_hd_bt_close_s" part of the "mask" layout.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_close_s");


		// アイテム回収リスト.
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void InitSetFinishClear()
	{
		m_ViewState = null;

		// m_ScrollView is only a reference taken from the screen in InitStart, yet it goes through
		// the same step as the widgets.
		InstanceDeleter.SetFinish(ref m_ScrollView);



		// [完了ボタン].
		InstanceDeleter.SetFinish(ref m_Finish_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Finish_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_Finish_LayoutTextView);


		// [スロット拡張ボタン].
		InstanceDeleter.SetFinish(ref m_SlotMaxUp_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_SlotMaxUp_LayoutImageButton);
		InstanceDeleter.SetFinish(ref m_SlotMaxUp_LayoutTextView);


		// [空のスロット].
		InstanceDeleter.SetFinish(ref m_Empty_LayoutImageView);


		// [スロットアイテムルート].
		InstanceDeleter.SetFinish(ref m_ItemRoot_LayoutAbsolute);


		// [アイテムアイコン].
		InstanceDeleter.SetFinish(ref m_Icon_LayoutTextureData);
		InstanceDeleter.SetFinish(ref m_Icon_LayoutSwfView);


		// [作成完了].
		InstanceDeleter.SetFinish(ref m_Fix_LayoutSwfView);


		// [火薬のレベル].
		InstanceDeleter.SetFinish(ref m_Level_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Level_LayoutImageNumber);


		// [作成キャンセル].
		InstanceDeleter.SetFinish(ref m_Cancel_LayoutImageButton);


		// [完成までの時間].
		InstanceDeleter.SetFinish(ref m_Time_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Time_LayoutTextView);


		// [何分前に作成したか].
		InstanceDeleter.SetFinish(ref m_CreateTime_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_CreateTime_LayoutTextView);
	}
	//--------------------------------------------------------------------------------------------------------------------
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void SetFinish()
	{
		// The screen is finished first and the widget fields are cleared after it.
		m_LayoutScreen.SetFinish();
		InitSetFinishClear();
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void InitStart()
	{
		// Clears widgets from any earlier display so InitStart can be called again after
		// SetFinish.
		InitSetFinishClear();


		// Loads the base layout, then adds the cover layout as the scrolling part named "scr_bom"
		// under "mask"; every widget below is created after both are loaded.
		m_LayoutScreen.InitStart
		(
		 "bom_base_layout",
		 new string[]{"bom_pack"},
		 new string[]{"bom_pack_uvlist"},
		 LayoutScreen.GuiType.Off
		);
		
		m_LayoutScreen.AddScrollSubLayout
		(
		 "bom_cover_layout",
		 new string[]{"bom_pack"},
		 new string[]{"bom_pack_uvlist"},
		 "scr_bom",
		 "mask",
		 LayoutScreen.GuiType.Off
		);
		
		// Registration uses the same name given to the return button, so collector events are
		// routed to this screen.
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);


		// 表示時点の情報を記録.
		m_ViewState = new ViewState[5];
		for(int i=0;i<m_ViewState.Length;i++)
		{
			m_ViewState[i] = new ViewState();
			m_ViewState[i].Reset();
		}

		// スクロールを初期化.
		m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
		// Items are laid out with SORT_FIT_V, with a margin of 5 passed as the last margin value.
		m_ScrollView.SetSortType(nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_FIT_V);
		m_ScrollView.SetScrollMargin(0,0,0,5);


		// [閉じるボタン].
		m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_close_s", true);

		// [完了ボタン].
		m_Finish_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "btn_bom_soku", true);
		// One finish button for the whole screen, acting on slot 0 through cbButtonFinish.
		m_Finish_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_bom_soku", "btn" , true, cbButtonFinish, new CallBackSoundData(ComSound.eSeList.YES), "FINISH" );
		m_Finish_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_bom_cost_soku", true);


		// [スロット拡張ボタン].
		m_SlotMaxUp_LayoutAbsolute = new LayoutAbsolute[5];
		m_SlotMaxUp_LayoutImageButton = new LayoutImageButton[5];
		m_SlotMaxUp_LayoutTextView = new LayoutTextView[5];
		for(int i=0;i<m_SlotMaxUp_LayoutAbsolute.Length;i++)
		{
			// Part names are numbered from 1, so slot index 0 uses "btn_plus_1" and index 4 uses
			// "btn_plus_5".
			m_SlotMaxUp_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "btn_plus_"+(i+1).ToString(), true);
			// All five expansion buttons share one handler, since a press always asks for one more
			// slot no matter which button it was.
			m_SlotMaxUp_LayoutImageButton[i] = m_LayoutScreen.CreateLayoutImageButton("mask", m_SlotMaxUp_LayoutAbsolute[i], null, "btn" , true , cbButtonSlotMaxUp, new CallBackSoundData(ComSound.eSeList.YES), "SLOTMAXUP" );
			m_SlotMaxUp_LayoutTextView[i] = m_LayoutScreen.CreateLayoutTextView("mask", m_SlotMaxUp_LayoutAbsolute[i], null, "tx_bom_cost_plus", true);
		}


		// [空のスロット].
		m_Empty_LayoutImageView = new LayoutImageView[5];
		for(int i=0;i<m_Empty_LayoutImageView.Length;++i)
		{
			m_Empty_LayoutImageView[i] = m_LayoutScreen.CreateLayoutImageView("mask", null, null, "parts_bom_non_"+(i+1).ToString(), true);
		}


		// [スロットアイテムルート].
		m_ItemRoot_LayoutAbsolute = new LayoutAbsolute[5];
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			m_ItemRoot_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "bom_slot_"+(i+1), true);
		}






		// [アイテムアイコン].
		m_Icon_LayoutTextureData = StaticTexturePackage.GetLayoutTextureData("image_id_bom_ico_xxx_pack");
		m_Icon_LayoutSwfView = new LayoutSwfView[5];
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			m_Icon_LayoutSwfView[i] = m_LayoutScreen.CreateLayoutSwfView("mask", null, "bom_slot_"+(i+1).ToString(), 
			                                                             "bom_dra", "BOM_DRA", true,
			                                                             typeof(nsBOM.bom_anm_data.eBOM_ANM_DATA), nsBOM.bom_anm_data.AnmList,
			                                                             nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_BOM_ICO_051_PACK
			                                                             );
			// Each icon gets a looping label and a stopped label; only slot 0 plays the loop, and
			// slots 1 to 4 stay on the stopped frame.
			m_Icon_LayoutSwfView[i].SetLabel_Loop(0,1);
			m_Icon_LayoutSwfView[i].SetLabel_Stop(0,0);
			if (i == 0) {
				m_Icon_LayoutSwfView[i].Play_Loop();
			}else{
				m_Icon_LayoutSwfView[i].Play_Stop();
			}
		}

		// [作成完了アニメーション].
		m_Fix_LayoutSwfView = new LayoutSwfView[5];
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			m_Fix_LayoutSwfView[i] = m_LayoutScreen.CreateLayoutSwfView("mask", null, "bom_slot_"+(i+1).ToString(), 
				                                                        "bom_finish", "BOM_FINISH", true,
				                                                        typeof(nsBOM.bom_anm_data.eBOM_ANM_DATA), nsBOM.bom_anm_data.AnmList,
				                                                        nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_BOM_SWF_PACK
				                                                        );
			// Set up as a one-shot animation; ContMain plays it for slot 0 when the countdown
			// ends, and SetDisp hides all of them.
			m_Fix_LayoutSwfView[i].SetLabel_Once(0,1);
		}

		// [火薬のレべル].
		m_Level_LayoutAbsolute = new LayoutAbsolute[5];
		m_Level_LayoutImageNumber = new LayoutImageNumber[5];
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			// Level, cancel and time widgets are children of the slot's item root, so each moves
			// with its slot.
			m_Level_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute("mask", m_ItemRoot_LayoutAbsolute[i], null, "bom_lv", false);
			m_Level_LayoutImageNumber[i] = m_LayoutScreen.CreateLayoutImageNumber("mask", m_ItemRoot_LayoutAbsolute[i], "bom_lv", new string[]{"common_unit_fig_1","common_unit_fig_2"}, StaticTexturePackage.GetLayoutUvTextureData("common_unit_fig_x"), true);
		}


		// [作成キャンセルボタン].
		m_Cancel_LayoutImageButton = new LayoutImageButton[5];
		// Five separate handlers, so each button reports its own slot index through
		// cbButtonCancel.
		BaseUIC.UICEventerCall[] l_cbButtonCancel = new BaseUIC.UICEventerCall[5];
		l_cbButtonCancel[0] = cbButtonCancel_00;
		l_cbButtonCancel[1] = cbButtonCancel_01;
		l_cbButtonCancel[2] = cbButtonCancel_02;
		l_cbButtonCancel[3] = cbButtonCancel_03;
		l_cbButtonCancel[4] = cbButtonCancel_04;
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			// Cancel presses play the NO sound effect, while finish and expansion presses play
			// YES.
			m_Cancel_LayoutImageButton[i] = m_LayoutScreen.CreateLayoutImageButton("mask", m_ItemRoot_LayoutAbsolute[i], "btn_bom_cancel", "btn" , true, l_cbButtonCancel[i], new CallBackSoundData(ComSound.eSeList.NO), "CANCEL" );
		}


		// [完成までの時間].
		m_Time_LayoutAbsolute = new LayoutAbsolute[5];
		m_Time_LayoutTextView = new LayoutTextView[5];
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			// Only index 0 of these time widgets is ever shown, by SetDisp and ContMain; the
			// others stay as created.
			m_Time_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute("mask", m_ItemRoot_LayoutAbsolute[i], null, "set_bom_time_l", false);
			m_Time_LayoutTextView[i] = m_LayoutScreen.CreateLayoutTextView("mask", m_ItemRoot_LayoutAbsolute[i], "set_bom_time_l" , "tx_bom_time_l", false);
		}


		// [何分前に作られたか].
		m_CreateTime_LayoutAbsolute = new LayoutAbsolute[5];
		m_CreateTime_LayoutTextView = new LayoutTextView[5];
		for(int i=0;i<m_ItemRoot_LayoutAbsolute.Length;++i)
		{
			// Index 0 is created but never shown: SetDisp only fills slots 1 to 4 with the time
			// since creation.
			m_CreateTime_LayoutAbsolute[i] = m_LayoutScreen.CreateLayoutAbsolute("mask", m_ItemRoot_LayoutAbsolute[i], null, "set_bom_time_s", false);
			m_CreateTime_LayoutTextView[i] = m_LayoutScreen.CreateLayoutTextView("mask", m_ItemRoot_LayoutAbsolute[i], "set_bom_time_s" , "tx_bom_time_s", false);
		}
	}
	//--------------------------------------------------------------------------------------------------------------------
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	//--------------------------------------------------------------------------------------------------------------------
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void ContMain(bool a_uic_flag)
	{

		bool l_uic_flag = a_uic_flag;

		bool l_init_prepare = false;

		// GetContMainState also fills l_init_prepare; while it is true the screen stays in its
		// init or disable state.
		switch(m_LayoutScreen.GetContMainState(ref l_init_prepare))
		 {
		case LayoutScreen.ContMainState.InitNow		: { if(l_init_prepare == false){ m_LayoutScreen.SetContMainState_EndInit(); }} break;
		case LayoutScreen.ContMainState.DisableNow	: { if(l_init_prepare == false){ m_LayoutScreen.SetContMainState_EndDisable(); }} break;
		case LayoutScreen.ContMainState.DispNow		:
			{




				// Only slot 0 is updated each frame; other slots change only when SetDisp runs
				// again.
				if (0 < m_WorkData.m_ProductList.Count) {
					if (m_WorkData.m_ProductList[0].IsEmpty() == false) {

						// 削減マジェンタストーンの個数とカウント終了の残りの個数を取得.
						long calc_stone_count		= 0;
						long calc_timecount_remain	= 0;
						// Returns the stone cost of finishing now and writes the remaining count
						// through the ref argument; the remainder is 0 or less once the fix time
						// has passed.
						calc_stone_count = BombDoraTool.BombDoraWorkData.CalcMagicStoneCountFinish(m_WorkData.m_ProductList[0].m_FixTime, ref calc_timecount_remain);


						// [観賞中の作成アイテム].
						if (m_ViewState[0].m_Finish == false) {
							// The finish step also waits until no init preparation is pending, so
							// it does not fire while the screen is still loading.
							if ((calc_timecount_remain <= 0) && (l_init_prepare == false)) {
								m_ViewState[0].m_Finish = true;
								m_Fix_LayoutSwfView[0].SetEnable(true);
								m_Fix_LayoutSwfView[0].Play_Once();
								// Records on the shared product that its finish animation was
								// played.
								m_WorkData.m_ProductList[0].m_PlayFixAnimation = true;
								m_CallBack.Req_Reload();
							}
						}
						
						m_Time_LayoutAbsolute[0].SetEnable(true);
						m_Time_LayoutTextView[0].SetEnable(true);
						// While counting down, the text gets the product's fix time; after the
						// finish, or once the remainder is 0 or less, it gets the server clock
						// value instead.
						if ((m_ViewState[0].m_Finish == false) && (0 < calc_timecount_remain)) {
							// サーバ時間(下記)とは比べない.
							m_Time_LayoutTextView[0].SetTextFormat(true, "TextFormat_Common_Simple_FutureDate_HHHHMMSS", m_WorkData.m_ProductList[0].m_FixTime);
						}else{
							// サーバ時間と比べます.
							m_Time_LayoutTextView[0].SetTextFormat(true, "TextFormat_Common_Simple_FutureDate_HHHHMMSS", ComUpdate.Instance.GetServerClockLong());
						}
						
						if (m_ViewState[0].m_Finish) {
							// Once slot 0 has finished, its cancel button and its parent are
							// disabled and made inactive.
							m_Cancel_LayoutImageButton[0].Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
						}
						
						// The finish button and its stone cost show only while slot 0 is still
						// counting down; after that it is hidden.
						if ((m_ViewState[0].m_Finish == false) && (0 < calc_timecount_remain)) {
							m_Finish_LayoutAbsolute.SetEnable(true);
							m_Finish_LayoutImageButton.Set_Enable_Active(true, true);
							m_Finish_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_MagicStoneCount", calc_stone_count);
						}else{
							m_Finish_LayoutAbsolute.SetEnable(false);
						}


					}
				}
				





			}break;
		}





		// Runs in every state, after the switch, with the caller's input flag unchanged.
		m_LayoutScreen.ContMain(l_uic_flag);
	}
	//--------------------------------------------------------------------------------------------------------------------
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{

		// ..........................................................................
		// [GetCommand_01_01_670_A_GrayLock] スロット最大数限度額を超えていたらグレースケールでロックする.
		// ..........................................................................

		if (a_eventname == "GetCommand_01_01_670_A_GrayLock") {


			for(int i=0;i<m_LayoutData_CatalogItem.Length;i++)
			{
				// All twenty catalog items get the event first, whether they are shown or not.
				m_LayoutData_CatalogItem[i].CollectorEventCallBack(a_eventname, a_value);
			}


			// A positive value puts the five expansion buttons into no-gray-lock mode; zero or a
			// negative value takes them out of it.
			if (0 < a_value) {

				for(int i=0;i<m_SlotMaxUp_LayoutImageButton.Length;++i)
				{
					m_SlotMaxUp_LayoutImageButton[i].SetNoGrayLockMode(true);
				}

			}else{
				
				for(int i=0;i<m_SlotMaxUp_LayoutImageButton.Length;++i)
				{
					m_SlotMaxUp_LayoutImageButton[i].SetNoGrayLockMode(false);
				}
			
			}
		}
		
		return true;
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
	//--------------------------------------------------------------------------------------------------------------------
	public void SetDisp(bool a_disp)
	{
		// Hiding only turns the screen off; widget state is kept as it is until the next
		// SetDisp(true).
		if (a_disp == false) {
			m_LayoutScreen.SetDispOff();
		}else{
			if (m_LayoutScreen.SetDisp()) {
			}
		}


		// Rebuilds every widget from the current work data each time the screen is shown.
		if (a_disp) 
		{

			// 表示時点のフラグ記録.
			for(int i=0;i<m_ViewState.Length;i++)
			{
				// Clears the finished flags so ContMain can play the finish step again for this
				// display.
				m_ViewState[i].Reset();
			}
			




			// [スロットがマックスでない時の拡張ボタン].
			bool l_find = false;
			// Slots below m_SlotMax are already open, and of the slots from m_SlotMax up to
			// m_SystemSlotMax only the first shows its expansion button. With SlotMax 2 and
			// SystemSlotMax 4, slots 0 and 1 are hidden, 2 shows its cost, 3 is hidden, and slot 4
			// is left unchanged.
			for(int i=0;i<m_SlotMaxUp_LayoutAbsolute.Length;++i)
			{
				if (i < m_WorkData.m_SlotMax) {
					// すでに作成済み.
					m_SlotMaxUp_LayoutAbsolute[i].SetEnable(false);
					
				}else{
					if (i < m_WorkData.m_SystemSlotMax) {
						// まだ作成できないけど、おそらく作成できる空き状態.
						if (l_find == false) {
							// １つだけ表示
							l_find = true;
							m_SlotMaxUp_LayoutAbsolute[i].SetEnable(true);
							m_SlotMaxUp_LayoutImageButton[i].Set_Enable_Active(true,true);
							m_SlotMaxUp_LayoutTextView[i].SetTextFormat(true, "TextFormat_Common_Simple_MagicStoneCount",m_WorkData.m_MagicStone_SlotMaxUp);

						}else{
							// 表示なし.
							m_SlotMaxUp_LayoutAbsolute[i].SetEnable(false);
						}

					}
				}
			}
			

			// [空のスロット].
			// 作りかけの数さえ知っておけば、これは作成済みになったら、必要数を間違う所がない.
			for(int i=0;i<m_Empty_LayoutImageView.Length;++i)
			{
				// The empty marker shows only when the product exists, is empty and lies inside
				// m_SlotMax; slots past the list count are hidden.
				if (i < m_WorkData.m_ProductList.Count) {

					if(m_WorkData.m_ProductList[i].IsEmpty())
					{
						if (i < m_WorkData.m_SlotMax) {
							m_Empty_LayoutImageView[i].SetEnable(true);
						}else{
							m_Empty_LayoutImageView[i].SetEnable(false);
						}
					}else{
						m_Empty_LayoutImageView[i].SetEnable(false);
					}
				}else{
					m_Empty_LayoutImageView[i].SetEnable(false);
				}
			}





			// 計算用.
			long calc_timecount_remain = 0;
			



			// ----------------------------------------
			// [完了ボタン].
			// ----------------------------------------
			
			if (0 < m_WorkData.m_ProductList.Count) {
				
				// The finish button's state here comes from slot 0 alone; the same rule runs each
				// frame in ContMain.
				if(false == m_WorkData.m_ProductList[0].IsEmpty())
				{

					// 削減マジェンタストーンの個数とカウント終了の残りの個数を取得.
					long calc_stone_count		= 0;
					// calc_timecount_remain is kept after this block and decides the cancel
					// buttons below; it stays 0 when slot 0 is empty or the list is empty.
					calc_stone_count = BombDoraTool.BombDoraWorkData.CalcMagicStoneCountFinish(m_WorkData.m_ProductList[0].m_FixTime, ref calc_timecount_remain);
					
					
					if (0 < calc_timecount_remain) {
						m_Finish_LayoutAbsolute.SetEnable(true);
						m_Finish_LayoutImageButton.Set_Enable_Active(true, true);
						m_Finish_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_MagicStoneCount", calc_stone_count);
					}else{
						m_Finish_LayoutAbsolute.SetEnable(false);				
					}

				}else{
					m_Finish_LayoutAbsolute.SetEnable(false);				
				}
			}else{
				m_Finish_LayoutAbsolute.SetEnable(false);				
			}





			// [アイテムアイコン].
			for(int i=0;i<m_Icon_LayoutSwfView.Length;++i)
			{
				if (i < m_WorkData.m_ProductList.Count) {
					BombDoraTool.ProductItem l_product = m_WorkData.m_ProductList[i];

					// 空ではないものをセットアップ.
					if(false == l_product.IsEmpty())
					{
						m_Icon_LayoutSwfView[i].SetEnable(true);
						// The item id is formatted "d3" to match icon names, so id 51 is looked up
						// as "051"; if no texture matches, the icon is hidden.
						LayoutRawTextureData.Item l_data = m_Icon_LayoutTextureData.GetItem(l_product.m_ItemId.ToString("d3"));

						if (l_data != null) {
							m_Icon_LayoutSwfView[i].SetEnable(true);
							// The same texture replaces images 0, 1 and 2 of the animation.
							m_Icon_LayoutSwfView[i].ReplaceImage(l_data.tex,0);
							m_Icon_LayoutSwfView[i].ReplaceImage(l_data.tex,1);
							m_Icon_LayoutSwfView[i].ReplaceImage(l_data.tex,2);
						}else{
							m_Icon_LayoutSwfView[i].SetEnable(false);
						}

					}else{
						m_Icon_LayoutSwfView[i].SetEnable(false);
					}

				}else{
					m_Icon_LayoutSwfView[i].SetEnable(false);
				}
			}





			// [作成完了アニメーション].
			for(int i=0;i<m_Fix_LayoutSwfView.Length;++i)
			{
				// Finish animations start hidden on every display; only ContMain turns slot 0's
				// back on.
				m_Fix_LayoutSwfView[i].SetEnable(false);
			}


			// [火薬のレべル].
			for(int i=0;i<m_Level_LayoutImageNumber.Length;++i)
			{
				if (i < m_WorkData.m_ProductList.Count) {

					if(m_WorkData.m_ProductList[i].IsEmpty())
					{
						m_Level_LayoutAbsolute[i].SetEnable(false);
					}else{
						m_Level_LayoutAbsolute[i].SetEnable(true);
						// m_SkillLevel of each filled slot is passed to the number widget.
						m_Level_LayoutImageNumber[i].SetNumber(m_WorkData.m_ProductList[i].m_SkillLevel);
					}
				}else{
					m_Level_LayoutAbsolute[i].SetEnable(false);
				}
			}

			
			// [作成キャンセルボタン].
			// この判定はボタンにかかってるので、ここで行なわない.



			// [完成までの時間].
			if (0 < m_WorkData.m_ProductList.Count) {
				if (m_WorkData.m_ProductList[0].IsEmpty() == false) {
					m_Time_LayoutAbsolute[0].SetEnable(true);
					m_Time_LayoutTextView[0].SetEnable(true);
					// Slot 0 shows its countdown to m_FixTime; ContMain keeps it updated from then
					// on.
					m_Time_LayoutTextView[0].SetTextFormat(true, "TextFormat_Common_Simple_FutureDate_HHHHMMSS", m_WorkData.m_ProductList[0].m_FixTime);
				}else{
					m_Time_LayoutAbsolute[0].SetEnable(false);
				}
			}else{
				m_Time_LayoutAbsolute[0].SetEnable(false);
			}


			// [何分前に作られたか].
			for(int i=1;i<m_CreateTime_LayoutAbsolute.Length;++i)
			{
				if (i < m_WorkData.m_ProductList.Count) {

					if(m_WorkData.m_ProductList[i].IsEmpty())
					{
						m_CreateTime_LayoutAbsolute[i].SetEnable(false);
					}else{
						m_CreateTime_LayoutAbsolute[i].SetEnable(true);
						m_CreateTime_LayoutTextView[i].SetEnable(true);
						// m_CreateTime is shown through the "UseTime_Min" text format.
						m_CreateTime_LayoutTextView[i].SetTextFormat(true, "TextFormat_Common_Simple_UseTime_Min", m_WorkData.m_ProductList[i].m_CreateTime); 
					}

				}else{
					m_CreateTime_LayoutAbsolute[i].SetEnable(false);
				}
			}






			// [作成キャンセルボタン].
			// [完成までの時間][何分前に作られたか].
			for(int i=0;i<m_Cancel_LayoutImageButton.Length;++i)
			{
				// An empty or missing slot is always locked; a filled slot is unlocked only when
				// slot 0's remaining count from above is positive.
				if (i < m_WorkData.m_ProductList.Count) {
					if(m_WorkData.m_ProductList[i].IsEmpty())
					{
						// ロック.
						m_Cancel_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
					}else{
						if (0 < calc_timecount_remain) {
							// 解除.
							m_Cancel_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(true,true,true);
						}else{
							// ロック.
							m_Cancel_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
						}
					}
				}else{
					// ロック.
					m_Cancel_LayoutImageButton[i].Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
				}
			}
			






			// スクロールをワークデータから更新.
			m_ScrollView.SetEnable(true);
			// Cleared and refilled on each display, so the scroll shows exactly the first
			// min(Count, 20) catalog entries.
			m_ScrollView.RemoveAllItem();
			for(int i=0;i<m_LayoutData_CatalogItem.Length;i++)
			{
				int l_catalog_list_index = -1;
				if (i < m_WorkData.m_CatalogList.Count) {
					// Catalog item i shows catalog list entry i; -1 marks an unused item, which is
					// hidden and not added to the scroll.
					l_catalog_list_index = i;
				}
				if (0 <= l_catalog_list_index) {
					m_LayoutData_CatalogItem[i].SetDisp_Item(true, l_catalog_list_index);
					m_ScrollView.UnitMode_AddItem(m_LayoutData_CatalogItem[i].GetParentIndex());
				}else{
					m_LayoutData_CatalogItem[i].SetDisp_Item(false, l_catalog_list_index);
				}
			}
			// Sorting is requested once, after all items have been added.
			m_ScrollView.SortRequest(false);


			// [閉じるボタン].
			m_LayoutData_ReturnButton.SetDisp(true);

		}
		else 
		{

			// not action.

		}
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonSlotMaxUp()
	{
		// 購入しますか.
		m_CallBack.Req_SlotMaxUp();
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonFinish()
	{
		// 即時完了.

		// 購入しますか.
		m_CallBack.Req_Finish(0);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonCancel_00()
	{
		// 解除.
		cbButtonCancel(0);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonCancel_01()
	{
		// 解除.
		cbButtonCancel(1);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonCancel_02()
	{
		// 解除.
		cbButtonCancel(2);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonCancel_03()
	{
		// 解除.
		cbButtonCancel(3);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonCancel_04()
	{
		// 解除.
		cbButtonCancel(4);
	}
	//--------------------------------------------------------------------------------------------------------------------
	void cbButtonCancel(int a_data_listindex)
	{
		// 解除

		// 購入しますか.
		m_CallBack.Req_Cancel(a_data_listindex);
	}
	//	--------------------------------------------------------------------------------------------------------------------






















	// classes.
	class ViewState
	{
		/// <summary>
		/// Set in ContMain when slot 0's countdown ends, and read there so the finish step runs
		/// only once.
		/// </summary>
		public bool m_Finish;

		public ViewState()
		{

		}

		public void Reset()
		{
			m_Finish = false;
		}
	}




}
