/*
 * Builds and drives a scrolling menu that lists the entries of the work data's apply-wait list. It
 * uses a fixed pool of 64 list item layouts, plus a back button, a title and a background. The
 * constructor creates the layout screen, registers every pooled item with its scroll view and
 * attaches the back button. InitStart then loads the base and list layouts and creates the
 * positioned parts, and it must run before SetDisp, which uses the scroll view and connection
 * point that InitStart assigns. ContMain is called each frame to end the init and disable phases
 * once the screen reports it is no longer enabled.
 */
using System;

using nsComDisp2DScreen;


public class UnionLayoutDataApplyWaitListMenu : IComDispLayoutDataInterface
{
	public const string		s_MyClassName = "UnionLayoutDataApplyWaitListMenu";

	/// <summary>
	/// Size of the item pool; SetDisp gives apply-wait entries beyond this count no item.
	/// </summary>
	const int SCROLLLIST_MAX = 64;
	
	//フィールド
	private LayoutScreen			m_LayoutScreen;

	// --
	private IUnionLayoutDataApplyWaitListMenu	m_CallBack; // コールバック

	// --
	private UnionTool.UnionWorkData m_WorkData;	// ワークデータ

	// --
	private UnionLayoutDataApplyWaitListItem[] m_LayoutData_UnionApplyWaitListItem; // 個別アイテム

	private LayoutDataReturnButton				m_LayoutData_ReturnButton;	//戻るボタン
	// --
	private LayoutScrollView m_ScrollView;

	// --

	private LayoutAbsolute	m_ConnectPoint_ReturnButton_LayoutAbsolute;		//戻るボタン接続ポイント絶対配置			
	private LayoutImageView	m_Title_LayoutImageView;	//タイトル		
	private LayoutImageView	m_Bg_LayoutImageView;		//背景	
	
	
	//コンストラクタ
	public UnionLayoutDataApplyWaitListMenu(UnionTool.UnionWorkData a_workdata, IUnionLayoutDataApplyWaitListMenu a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
	{
		m_WorkData = a_workdata;

		// 初期化
		InitSetFinishClear();
		// The screen is keyed by this type's full name and owns the scroll view, sub layouts and
		// parts that the later calls reach through it.
		m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

		m_CallBack = a_callback;

		// リストのセットアップ
		LayoutScrollView ls_layoutscrollview = m_LayoutScreen.GetLayoutScrollView();
		{
			// Each item is given its index j and this menu, and SetDisp later ties item j to the
			// list entry at index j.
			m_LayoutData_UnionApplyWaitListItem = new UnionLayoutDataApplyWaitListItem[UnionLayoutDataApplyWaitListMenu.SCROLLLIST_MAX];
			for (int j = 0; j < m_LayoutData_UnionApplyWaitListItem.Length; j++)
			{
				m_LayoutData_UnionApplyWaitListItem[j] = new UnionLayoutDataApplyWaitListItem(
				a_workdata, this, j, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
				ls_layoutscrollview.LayoutDataItem_Regist(m_LayoutData_UnionApplyWaitListItem[j]);
			}
		}

		// 部品の作成
		m_LayoutData_ReturnButton = null;//	戻るボタン
		// The button sits on the layer after a_layer and is attached under the "common_hd_bt_back"
		// part of the "mask" layout.
		m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata,a_callback,a_layer+1,a_layoutitemcollector,a_touchmanager,LayoutDataReturnButton.ButtonType.Back,s_MyClassName);
		m_LayoutScreen.AddSubLayout(false,m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back");
	
		// 独自アイテムのセットアップ
		m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
	}


	/// <summary>
	/// Drops the scroll view reference and finishes the three parts made in InitStart, so both
	/// InitStart and SetFinish start from a cleared state.
	/// </summary>
	private void InitSetFinishClear()
	{
		// 絶対配置
		m_ScrollView = null;
		InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
		InstanceDeleter.SetFinish(ref m_Title_LayoutImageView);
		InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
	}

	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	

	//終了
	public void SetFinish()
	{
		m_LayoutScreen.SetFinish();//モジュール内で子供
		InitSetFinishClear();
	}
	//入力フラグ設定
	public void SetInput(bool a_flag)
	{
		m_LayoutScreen.SetInput(a_flag);//モジュール内で子供
	}

	//強制的に入力禁止フラグ設定
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);//モジュール内で子供
	}

	//開始
	public void InitStart()
	{
		InitSetFinishClear();

		// 親レイアウト読み込み
		m_LayoutScreen.InitStart(
			"sel_unit_base_layout", new string[] { "sel_unit_base_pack" }, new string[] { "sel_unit_base_pack_uvlist", },
			LayoutScreen.GuiType.Off);


		// リストパーツ読み込み
		m_LayoutScreen.AddScrollSubLayout(
			"list_mask_layout", new string[] { "sel_unit_base_pack" }, new string[] { "sel_unit_base_pack_uvlist", },
			"scroll_area", "mask", LayoutScreen.GuiType.Off,-1);		//GUIタイプ

		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

		// リストのセットアップ
		m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
		{
			m_ScrollView.SetSortType(Disp2DScreen2.eScrollSortType.SORT_FIT_V);
			m_ScrollView.SetScrollMargin(0, 0, 7, 12);
		}

		// 絶対配置
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_back", true);
		m_Title_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("mask", null, null, "title_uni_srch", true);
		m_Title_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("title_tx_uni_xxx"), 2L, true);

		m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "bg_sel_list", true);
	}
	//初期化中か
	public bool IsInitNow()
	{
		return m_LayoutScreen.IsInitNow();
	}

	//終了開始
	public void DisableStart(bool a_fadeout, int a_delay_count)
	{
		m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
	}
	//終了中か
	public bool IsDisableNow()
	{
		return m_LayoutScreen.IsDisableNow();
	}

	public void ContGuiMain()
	{
		m_LayoutScreen.ContGuiMain();
	}

	//毎フレームの処理
	public void ContMain(bool a_uic_flag)
	{
		bool b_uic_flag		= a_uic_flag;

		bool now_enable = false;
		// now_enable is filled by this call, and the init and disable phases end only once it
		// reads false, so the screen stays in its phase until a later frame.
		LayoutScreen.ContMainState contmain_state = m_LayoutScreen.GetContMainState(ref now_enable);
		switch (contmain_state)
		{
			case LayoutScreen.ContMainState.InitNow:
				{
					if (!now_enable)
					{
						m_LayoutScreen.SetContMainState_EndInit();
					}
				}
				break;
			case LayoutScreen.ContMainState.DisableNow:
				{
					if (!now_enable)
					{
						m_LayoutScreen.SetContMainState_EndDisable();
					}
				}
				break;
			case LayoutScreen.ContMainState.DispNow:
				{

				}
				break;
		}


		// The screen's own update runs every frame after the state check, whatever the state.
		m_LayoutScreen.ContMain(b_uic_flag, true);


	}

	/// <summary>
	/// Handler passed to the item collector in the constructor; it ignores the event and returns
	/// true.
	/// </summary>
	public bool CollectorEventCallBack(string a_eventname, long a_value)
	{
		bool ret = true;
		return ret;
	}

	public void SetLayer(Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}


	public void ClearSortScrollUnit()
	{
		m_ScrollView.RemoveAllItem();
	}

	public void SetDisp()
	{
		if (m_LayoutScreen.SetDisp())
		{
		}
		m_ScrollView.SetEnable(true);

		// Clearing first makes each SetDisp call rebuild the list instead of appending to it.
		m_ScrollView.RemoveAllItem();
		// For example, with 3 entries, items 0 to 2 show entries 0 to 2 and join the scroll view,
		// while items 3 to 63 are hidden with index -1; with 70 entries, only the first 64 are
		// shown.
		for (int j = 0; j < m_LayoutData_UnionApplyWaitListItem.Length; j++)
		{
			int data_index = -1;
			if (j < m_WorkData.m_ApplyWaitList.Count)
			{
				data_index = j;
			}
			if (data_index >= 0)
			{
				// 表示優先ならセットして表示させる
				m_LayoutData_UnionApplyWaitListItem[j].SetDisp_Item(true, data_index);

				// リストに入れる
				m_ScrollView.UnitMode_AddItem(m_LayoutData_UnionApplyWaitListItem[j].GetParentIndex());
			}
			else
			{
				// 非表示
				m_LayoutData_UnionApplyWaitListItem[j].SetDisp_Item(false, -1);
			}
		}
		// Runs once all shown items are added, so the layout uses the sort type set in InitStart
		// over the full set.
		m_ScrollView.SortRequest(false);


		// The connection point is enabled before the back button is shown.
		m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
		if (m_LayoutData_ReturnButton != null) { m_LayoutData_ReturnButton.SetDisp(true); }			//戻る

	}
}
