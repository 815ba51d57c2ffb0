/*
 * Builds the mail user-selection screen: one scrolling list of user rows plus a header and a back
 * button. The constructor makes a fixed pool of 50 MailLayoutDataUserSelectUserItem rows
 * registered with the scroll view, and a LayoutDataReturnButton attached as a sub-layout one layer
 * up. InitStart loads the main layout, adds the top bar into the scroll area and creates the
 * header widgets. SetDisp then binds one pooled row per entry of the shared work data's
 * m_UserList, hides the unused rows and asks the scroll view to sort. InitStart must run before
 * SetDisp because m_ScrollView is fetched there.
 */
using nsComDisp2DScreen;

/// <summary>
/// メール一覧のレイアウトデータ
/// </summary>
public class MailLayoutDataUserSelect : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataUserSelect";
	
// 基本情報.
// - 継承による機能拡張はここから.
#region Disp2DScreen管理
	private LayoutScreen m_LayoutScreen;
	#region LayoutScreen継承による機能拡張
	private IMailLayoutDataUserSelect m_CallBack;
	private MailTool.MailWorkData m_WorkData;
	/// <summary>
	/// Fixed pool; slot i is given i as its parent index and is reused on every SetDisp.
	/// </summary>
	private MailLayoutDataUserSelectUserItem[] m_LayoutData_UserItem;
	private LayoutDataReturnButton m_LayoutData_ReturnButton;
	private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;
	private LayoutScrollView m_ScrollView;
	private LayoutImageView m_Caption_LayoutImageView;
	#endregion
#endregion
// 継承による機能拡張と補助メソッド.
#region LayoutScreen継承による機能拡張.
	public MailLayoutDataUserSelect( MailTool.MailWorkData a_workdata, IMailLayoutDataUserSelect a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager )
	{
		m_WorkData = a_workdata;
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen( this.GetType().FullName, a_touchmanager );
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
		m_CallBack = a_callback;
		LayoutScrollView scrollView = m_LayoutScreen.GetLayoutScrollView();
		// i and ii advance together, so each row's parent index equals its array position.
		int i = 0;
		m_LayoutData_UserItem = new MailLayoutDataUserSelectUserItem[50];
		for(int ii = 0; ii < m_LayoutData_UserItem.Length; ii++ )
		{
			m_LayoutData_UserItem[ii] = new MailLayoutDataUserSelectUserItem( a_workdata, this, i, a_callback, a_layer, a_layoutitemcollector, a_touchmanager );
			scrollView.LayoutDataItem_Regist( m_LayoutData_UserItem[ii] );
			i++;
		}
		//戻るボタン追加.
		m_LayoutData_ReturnButton = null;
		// The back button is drawn one layer above this screen and attached under "mask" at
		// "common_hd_bt_back".
		m_LayoutData_ReturnButton = new LayoutDataReturnButton( a_workdata, a_callback, (Render2DManager.eLayer)(a_layer+1), a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName );
		m_LayoutScreen.AddSubLayout( false, m_LayoutData_ReturnButton, null, "mask", "common_hd_bt_back" );
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector, CollectorEventCallBack );
	}
	/// <summary>
	/// Only the three widget fields are cleared; the row pool and the back button survive SetFinish
	/// and InitStart.
	/// </summary>
	private void InitSetFinishClear()
	{
		InstanceDeleter.SetFinish( ref m_ConnectPoint_ReturnButton_LayoutAbsolute );
		InstanceDeleter.SetFinish( ref m_ScrollView );
		InstanceDeleter.SetFinish( ref m_Caption_LayoutImageView );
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
	public void SetInput( bool a_flag )
	{
		m_LayoutScreen.SetInput( a_flag );
	}
	public void SetMustDisableEvent(bool a_flag)
	{
		m_LayoutScreen.SetMustDisableEvent(a_flag);
	}
#endregion//LayoutScreen継承による機能拡張.
#region LayoutScreen呼び出し操作.
	public void InitStart()
	{
		InitSetFinishClear();
		m_LayoutScreen.InitStart(
			"mail_list_layout",
			new string[]{ "mail_1_pack", "mail_2_pack" },
			new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
			LayoutScreen.GuiType.Off
		);
		// The top bar layout goes into the "ml_bar_area" scroll area under "mask".
		m_LayoutScreen.AddScrollSubLayout(
			"mail_list_top_layout",
			new string[]{ "mail_1_pack", "mail_2_pack" },
			new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
			"ml_bar_area", "mask", LayoutScreen.GuiType.Off, -1
		);
		m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);
		m_Caption_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( "mask", null, null, "title_mail", true );
		m_Caption_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("parts_ml_xxx"), 1, true );
		// These widgets are created without callbacks and without keeping their references, so
		// this class never changes them afterwards.
		m_LayoutScreen.CreateLayoutTextView( "mask", null, null, "tx_own_num", false );
		m_LayoutScreen.CreateLayoutTextView( "mask", null, null, "tx_unread_num", false );
		m_LayoutScreen.CreateLayoutImageButton( "mask", null, "btn_del_selected", "btn_11", false, null, null, "DELETESELECTMAIL" );
		m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute( "mask", null, null, "common_hd_bt_back", true );
		m_LayoutScreen.CreateLayoutImageButton( "mask", null, "btn_already_all", "btn_08", false, null, null, "OPENALL" );
		m_LayoutScreen.CreateLayoutImageButton( "mask", null, "btn_mk_new", "btn_09", false, null, null, "NEWMAIL" );
		m_LayoutScreen.CreateLayoutImageView( "mask", null, null, "win_unread", false );
		m_LayoutScreen.CreateLayoutAbsolute( "mask", null, null, "mail_alart_num", false );
		// Fetched again here because InitSetFinishClear at the start of InitStart cleared the
		// field.
		m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
		m_ScrollView.SetSortType( Disp2DScreen2.eScrollSortType.SORT_FIT_V );
		m_ScrollView.SetScrollMargin(0, 0, 7, 12);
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
		bool uicFlag = a_uic_flag;
		bool isContinue = false;
		//ここでメインの処理をしたり止めたり.
		switch(m_LayoutScreen.GetContMainState(ref isContinue))
		{
		case LayoutScreen.ContMainState.InitNow:
			if (isContinue == false)
			{
				m_LayoutScreen.SetContMainState_EndInit();
			}
			break;
		case LayoutScreen.ContMainState.DisableNow:
			if (isContinue == false)
			{
				m_LayoutScreen.SetContMainState_EndDisable();
			}
			break;
		}
		m_LayoutScreen.ContMain(uicFlag, true );
	}
	public bool CollectorEventCallBack( string a_eventname, long a_value )
	{
		return true;
	}
	public void SetLayer( Render2DManager.eLayer a_layer)
	{
		m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
	}
#endregion//LayoutScreen呼び出し操作.
#region 個別用メソッド.
	/// <summary>
	/// m_UserList.Count must not exceed the 50 pooled rows, since each user takes the next slot.
	/// E.g. 12 users fill slots 0–11 with entries 0–11, and slots 12–49 are hidden.
	/// </summary>
	public void SetDisp( bool a_disp )
	{
		if (a_disp == false)
		{
			m_LayoutScreen.SetDispOff();
		}
		else
		{
			if (m_LayoutScreen.SetDisp() != false)//一回目なら必要な処理.
			{
				//明示的に表示ONをセットしたいのなら、ここで行う.
			}
		}
		if (a_disp)
		{
			m_ScrollView.SetEnable(true);
			// Clearing first keeps a repeated SetDisp from adding the same rows twice.
			m_ScrollView.RemoveAllItem();
			//登録.
			int ii = 0;
			for(int i = 0; i < m_WorkData.m_UserList.Count; i++)
			{
				m_LayoutData_UserItem[ii].SetDisp_Item( true, i );
				// The scroll item is identified by the slot's parent index, which equals ii here.
				m_ScrollView.UnitMode_AddItem(m_LayoutData_UserItem[ii].GetParentIndex());
				ii++;
			}
			//今回描画対象じゃなかった候補のOFF化.
			for(int i = ii; i < m_LayoutData_UserItem.Length; i++ )
			{
				// Rows left over from a longer earlier list are switched off and unbound with -1.
				m_LayoutData_UserItem[i].SetDisp_Item( false, -1 );
			}
			//ソート.
			m_ScrollView.SortRequest(false);
			//戻るボタン.
			m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable( true );
			if (m_LayoutData_ReturnButton != null )
			{
				m_LayoutData_ReturnButton.SetDisp( true );
			}
		}
		else
		{
		}
	}
#endregion//個別用メソッド.
}
