/*
 * Builds the reward result window. The constructor creates a fixed pool of fifty line-item layouts
 * and registers each one with the screen's scroll view. InitStart then loads the window layout,
 * its scrollable cover layout, an OK button and two text views. SetDisp fills the pool from a
 * reward list, adds the rows in use to the scroll view and requests a vertical sort. ContMain is
 * called to close out the init or disable phase before it runs the screen, and pressing OK
 * forwards to the callback's Req_Decide.
 */
using nsComDisp2DScreen;

/*---------------------------------------------------------------------------------------------------------
	Mail画面・各種ダイアログレイアウト検索部品
---------------------------------------------------------------------------------------------------------*/

/*---------------------------------------------------------------------------------------------------------
	受取った報酬レイアウト検索
---------------------------------------------------------------------------------------------------------*/

public class MailLayoutDataResultDialog : IComDispLayoutDataInterface
{
	/// <summary>
	/// Name under which InitStart registers this screen with the layout item collector.
	/// </summary>
	public const string s_MyClassName = "MailLayoutDataResultDialog";
	
	/* ---------------------------------------------------------------- */
	/*	インスタンス.													*/
	/* ---------------------------------------------------------------- */
	private LayoutScreen							m_LayoutScreen;

	/* ---------------------------------------------------------------- */
	/*	会話インターフェース.											*/
	/* ---------------------------------------------------------------- */
	private IMailLayoutDataResultDialog				m_CallBack;

	/* ---------------------------------------------------------------- */
	/*	ワークデータ.													*/
	/* ---------------------------------------------------------------- */
	private MailTool.MailWorkData					m_WorkData;

	/* ---------------------------------------------------------------- */
	/*	小型レイアウト.													*/
	/* ---------------------------------------------------------------- */
	private MailLayoutDataResultDialogLineItem[]	m_LayoutData_ResultDialogOneLineItem;

	/* ---------------------------------------------------------------- */
	/*	レイアウト検索結果格納.											*/
	/* ---------------------------------------------------------------- */
	private LayoutImageButton	m_Decide_LayoutImageButton;
	/// <summary>
	/// These views, the button above and the scroll view are assigned only in InitStart, and
	/// SetDisp writes to all of them.
	/// </summary>
	private LayoutTextView		m_Guide_LayoutTextView;
	private LayoutTextView		m_Title_LayoutTextView;
	private LayoutScrollView	m_ScrollView;

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ.													*/
	/*	※iTween対応.													*/
	/* ---------------------------------------------------------------- */
	public MailLayoutDataResultDialog(MailTool.MailWorkData a_workdata, IMailLayoutDataResultDialog a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		// The work data is stored and the part fields are cleared before the LayoutScreen exists,
		// because InitSetFinishClear touches only fields.
		this.m_WorkData = a_workdata;
		this.InitSetFinishClear();
		// The screen is keyed by this type's full name and shares the touch manager that is also
		// given to every line item below.
		this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
		this.m_CallBack = a_callback;

		//スクロールビューデータ取得.
		LayoutScrollView scrollview = this.m_LayoutScreen.GetLayoutScrollView();
		// index stays in step with i, so each item's parent index equals its slot in the pool, and
		// SetDisp later hands that index to UnitMode_AddItem.
		int index = 0;

		//小型レイアウト.
		this.m_LayoutData_ResultDialogOneLineItem = new MailLayoutDataResultDialogLineItem[50];
		// The pool holds fifty rows and SetDisp stops at the pool's length, so a longer reward
		// list shows only its first fifty entries.
		for (int i=0; i<this.m_LayoutData_ResultDialogOneLineItem.Length; ++i)
		{
			// Each item gets this dialog as parent plus the same layer, collector and touch
			// manager, and its own layout is requested only in its own InitStart.
			this.m_LayoutData_ResultDialogOneLineItem[i] = new MailLayoutDataResultDialogLineItem(a_workdata, this, index, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);

			//スクロールビューに登録.
			scrollview.LayoutDataItem_Regist(this.m_LayoutData_ResultDialogOneLineItem[i]);

			++index;
		}

		//コレクター登録.
		this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack));
	}

	/* ---------------------------------------------------------------- */
	/*	メンバ初期化＆終了処理.											*/
	/* ---------------------------------------------------------------- */
	private void InitSetFinishClear()
	{
		// Passes each part found by InitStart to InstanceDeleter.SetFinish by reference. It is
		// called from the constructor, SetFinish and the start of InitStart, so parts from an
		// earlier search are finished before new ones are looked up.
		InstanceDeleter.SetFinish(ref this.m_Decide_LayoutImageButton);
		InstanceDeleter.SetFinish(ref this.m_Guide_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_Title_LayoutTextView);
		InstanceDeleter.SetFinish(ref this.m_ScrollView);
	}

	/* ---------------------------------------------------------------- */
	/*	レイアウトスクリーン取得.										*/
	/* ---------------------------------------------------------------- */
	public LayoutScreen GetLayoutScreen()
	{
		return this.m_LayoutScreen;
	}

	/* ---------------------------------------------------------------- */
	/*	終了設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetFinish()
	{
		// The screen is finished first and the part fields after it.
		this.m_LayoutScreen.SetFinish();
		this.InitSetFinishClear();
	}

	/* ---------------------------------------------------------------- */
	/*	レイアウト入力フラグ設定.										*/
	/* ---------------------------------------------------------------- */
	public void SetInput(bool a_flag)
	{
		this.m_LayoutScreen.SetInput(a_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	絶対無効化イベント設定.											*/
	/* ---------------------------------------------------------------- */
	public void SetMustDisableEvent(bool a_flag)
	{
		this.m_LayoutScreen.SetMustDisableEvent(a_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	通信結果はウィンドウ初期化用処理開始.							*/
	/* ---------------------------------------------------------------- */
	public void InitStart()
	{
		this.InitSetFinishClear();

		// Loads the window base layout with its texture pack and UV list, and the cover layout
		// added next uses the same pack.
		this.m_LayoutScreen.InitStart("win_alart_item_get_base_layout", new string[]{"win_alart_pack"}, new string[]{"win_alart_pack_uvlist"});

		// Adds the cover layout as the scroll sub-layout, placed at scr_win_alart_item_get under
		// mask.
		this.m_LayoutScreen.AddScrollSubLayout("win_alart_item_get_cover_layout", new string[]{"win_alart_pack"}, new string[]{"win_alart_pack_uvlist"}, "scr_win_alart_item_get", "mask");

		this.m_LayoutScreen.RegToLayoutItemCollector(MailLayoutDataResultDialog.s_MyClassName);

		// The OK button sits under mask, uses the ComSound NO entry and calls cbButtonDecide.
		this.m_Decide_LayoutImageButton	= this.m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_ok", "btn_s04", true, new BaseUIC.UICEventerCall(this.cbButtonDecide), new CallBackSoundData(ComSound.eSeList.NO), "DECIDE");
		this.m_Guide_LayoutTextView		= this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_message_guide", true);
		this.m_Title_LayoutTextView		= this.m_LayoutScreen.CreateLayoutTextView("mask", null, "parts_win_hd", "tx_win_hd", true);

		//スクロールビュー取得設定.
		this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
		// Rows are laid out vertically with no margin on any side.
		this.m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_V);
		this.m_ScrollView.SetScrollMargin(0, 0, 0, 0);
	}

	/* ---------------------------------------------------------------- */
	/*	初期化処理が動いているか.										*/
	/* ---------------------------------------------------------------- */
	public bool IsInitNow()
	{
		return this.m_LayoutScreen.IsInitNow();
	}

	/* ---------------------------------------------------------------- */
	/*	破棄処理.														*/
	/* ---------------------------------------------------------------- */
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}

	/* ---------------------------------------------------------------- */
	/*	破棄処理がおわっているか.										*/
	/* ---------------------------------------------------------------- */
	public bool IsDisableNow()
	{
		return this.m_LayoutScreen.IsDisableNow();
	}

	/* ---------------------------------------------------------------- */
	/*	通信中ギミック処理実体.											*/
	/* ---------------------------------------------------------------- */
	public void ContGuiMain()
	{
		this.m_LayoutScreen.ContGuiMain();
	}

	/* ---------------------------------------------------------------- */
	/*	メイン処理.														*/
	/* ---------------------------------------------------------------- */
	public void ContMain(bool a_uic_flag)
	{
		bool uic_flag = a_uic_flag;

		//描画の前にライフチェック.
		bool main_end = false;
		// A phase is closed only when main_end comes back false. For example, in InitNow with
		// main_end false, SetContMainState_EndInit runs and ContMain still runs in the same call.
		switch (this.m_LayoutScreen.GetContMainState(ref main_end))
		{
		//初期化中.
		case LayoutScreen.ContMainState.InitNow:
			//初期化中終了設定.
			if (main_end == false)
			{
				this.m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		//破棄中.
		case LayoutScreen.ContMainState.DisableNow:
			//破棄中終了設定.
			if (main_end == false)
			{
				this.m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		//稼働中.
		case LayoutScreen.ContMainState.DispNow:
			break;
		}

		//メイン.
		this.m_LayoutScreen.ContMain(uic_flag);
	}

	/* ---------------------------------------------------------------- */
	/*	コンストラクタ用レイアウト別コールバック.						*/
	/* ---------------------------------------------------------------- */
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		// Accepts every collector event by returning true, and the event name and value are not
		// read.
		return true;
	}

	/* ---------------------------------------------------------------- */
	/*	レイヤー設定.													*/
	/* ---------------------------------------------------------------- */
	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}

	/* ---------------------------------------------------------------- */
	/*	表示設定.														*/
	/* ---------------------------------------------------------------- */
	public void SetDisp(bool a_disp, LayoutParam_Reward[] a_rewarditem_list)
	{
		// Turning off only calls SetDispOff. Everything below runs only when a_disp is true, and
		// the result of SetDisp() is not used.
		if (a_disp == false)
		{
			this.m_LayoutScreen.SetDispOff();
		}
		else if (this.m_LayoutScreen.SetDisp() == true)
		{
		}

		//onの場合.
		if (a_disp == true)
		{
			//表示.
			this.m_Decide_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
			this.m_Guide_LayoutTextView.SetTextFormat(true, "TextFormat_Mail_ResultDialogGuide");
			this.m_Title_LayoutTextView.SetTextFormat(true, "TextFormat_Mail_ResultDialogTitle");
			this.m_ScrollView.SetEnable(true);

			//スクロールビューデータクリア.
			this.m_ScrollView.RemoveAllItem();
			// All scroll items are removed and the scroll target is reset to 0 before the rows are
			// re-added, so each call starts from an empty list at the top.
			this.m_ScrollView.SetTargetY(0.0f, false);

			//小型レイアウト.
			for (int i=0; i<this.m_LayoutData_ResultDialogOneLineItem.Length; ++i)
			{
				//パラメータあり.
				if (i < a_rewarditem_list.Length)
				{
					// Example: with three rewards, slots 0 to 2 get name, count and icon number
					// and are added as units 0 to 2, while slots 3 to 49 are hidden with a null
					// name and -1 for count and icon.
					this.m_LayoutData_ResultDialogOneLineItem[i].SetDisp_Item(true, a_rewarditem_list[i].Get_Name(), a_rewarditem_list[i].Get_Count(), a_rewarditem_list[i].Get_IconNo());

					//ユニットモードでアイテムを追加.
					this.m_ScrollView.UnitMode_AddItem(this.m_LayoutData_ResultDialogOneLineItem[i].GetParentIndex());
				}
				//パラメータなし.
				else
				{
					this.m_LayoutData_ResultDialogOneLineItem[i].SetDisp_Item(false, null, -1, -1);
				}
			}

			// The re-sort is requested once, after the whole pool has been walked.
			this.m_ScrollView.SortRequest(false);
		}
		//offの場合.
		else
		{
			//non.
		}
	}

	/* ---------------------------------------------------------------- */
	/*	決定ボタンイベント.												*/
	/* ---------------------------------------------------------------- */
	private void cbButtonDecide()
	{
		// The decision is left to the callback, and this class hides or disables nothing itself.
		this.m_CallBack.Req_Decide();
	}
}
