/*
 * Drives one row of a mail list: the row wraps its own LayoutScreen and shows one entry taken from
 * either the received or the sent list of the shared MailTool.MailWorkData. The constructor builds
 * the screen, and InitStart loads the row layout and creates every widget, so InitStart has to run
 * before SetDisp_Item. SetDisp_Item binds the row to a list and an index, then fills sender,
 * subject, time, lock and select marks, mail icon frame and reward preview. The three button
 * handlers report that bound index to the IMailLayoutDataTopListMailItem callback. The select
 * handler also flips the entry's m_Select flag in the shared data and redraws the row. ContMain is
 * pumped each frame to close the screen's init and disable phases.
 */
using nsComDisp2DScreen;

/// <summary>
/// メール一覧のListItemレイアウトデータ
/// </summary>
public class MailLayoutDataTopListMailItem : IComDispLayoutDataInterface
{
	public const string s_MyClassName = "MailLayoutDataTopListMailItem";
	
// 基本情報.
// - 継承による機能拡張はここから.
#region Disp2DScreen管理
	private LayoutScreen m_LayoutScreen;
	#region LayoutScreen継承による機能拡張
	private IMailLayoutDataTopListMailItem m_CallBack;
	private MailTool.MailWorkData m_WorkData;
	private MailLayoutDataTop m_Parent;
	/// <summary>
	/// Slot number given by the owner at construction and never changed; it is returned by
	/// GetParentIndex and becomes part of the list button's name.
	/// </summary>
	private int m_ParentIndex = -1;
	/// <summary>
	/// Which list the row is bound to (true = received, false = sent); set by SetDisp_Item and read
	/// by the button handlers to choose the list and callback.
	/// </summary>
	private bool m_RecvListMode;
	/// <summary>
	/// Index into the bound list, or -1 while the row shows nothing; every button handler forwards
	/// or dereferences this value.
	/// </summary>
	private int m_Data_ListIndex = -1;
	private LayoutTextView m_Sender_LayoutTextView;
	private LayoutTextView m_Body_LayoutTextView;
	private LayoutTextView m_Time_LayoutTextView;
	private LayoutImageButton m_Info_LayoutImageButton;
	private LayoutImageView m_LockIcon_LayoutImageView;
	private LayoutImageView m_SelectIcon_LayoutImageView;
	private LayoutImageButton m_Select_LayoutImageButton;
	private LayoutImageView m_MailIcon_LayoutImageView;
	private LayoutImageButton m_ListItem_LayoutImageButton;
	private LayoutImageView m_Reward_MainIcon_LayoutImageView;
	private LayoutImageView m_Reward_More_LayoutImageView;
	private LayoutTextView m_Reqard_Count_LayoutTextView;
	#endregion
#endregion
// 継承による機能拡張と補助メソッド.
#region LayoutScreen継承による機能拡張.
	public MailLayoutDataTopListMailItem( MailTool.MailWorkData a_workdata, MailLayoutDataTop a_parent, int a_index, IMailLayoutDataTopListMailItem a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager )
	{
		m_WorkData = a_workdata;
		m_Parent = a_parent;
		m_ParentIndex = a_index;
		// Safe before the screen exists because the clear touches only the binding fields and
		// widget fields, never m_LayoutScreen.
		InitSetFinishClear();
		m_LayoutScreen = new LayoutScreen( this.GetType().FullName, a_touchmanager );
		m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
		m_CallBack = a_callback;
		// Registers CollectorEventCallBack, which accepts every event by returning true.
		m_LayoutScreen.SetLayoutItemCollector( a_layoutitemcollector, CollectorEventCallBack );
	}
	/// <summary>
	/// Puts the row back to unbound and passes every widget field to InstanceDeleter.SetFinish; the
	/// constructor, SetFinish and InitStart all call it, so widgets from an earlier InitStart are
	/// not carried into the next one.
	/// </summary>
	private void InitSetFinishClear()
	{
		m_RecvListMode = false;
		m_Data_ListIndex = -1;
		InstanceDeleter.SetFinish( ref m_Sender_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Body_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Time_LayoutTextView );
		InstanceDeleter.SetFinish( ref m_Info_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_LockIcon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_SelectIcon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Select_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_MailIcon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_ListItem_LayoutImageButton );
		InstanceDeleter.SetFinish( ref m_Reward_MainIcon_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Reward_More_LayoutImageView );
		InstanceDeleter.SetFinish( ref m_Reqard_Count_LayoutTextView );
	}
	public LayoutScreen GetLayoutScreen()
	{
		return m_LayoutScreen;
	}
	public void SetFinish()
	{
		// The screen is finished first, and only then are the widget references cleared.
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
	public int GetParentIndex()
	{
		return m_ParentIndex;
	}
#endregion//LayoutScreen継承による機能拡張.
#region LayoutScreen呼び出し操作.
	public void InitStart()
	{
		InitSetFinishClear();
		// Loads the row layout with two texture packs; the pack names and UV list names are paired
		// by array position.
		m_LayoutScreen.InitStart(
			"mail_list_sub_layout",
			new string[]{ "mail_1_pack", "mail_2_pack" },
			new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
			LayoutScreen.GuiType.Off
		);
		m_RecvListMode = false;
		m_Data_ListIndex = -1;
		m_Sender_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_sender", true );
		m_Body_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_body", true );
		m_Time_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_bound_time", true );
		m_Info_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "btn_prof", "btn_13", true, this.cbButtonInfo, new CallBackSoundData( ComSound.eSeList.WINDOW_ON ), "INFO" );
		// The lock mark, the select mark and the three reward widgets are created with a false
		// final flag; SetDisp_Item switches them on per entry with SetEnable.
		m_LockIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, null, "radio_button_lock", false );
		m_SelectIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, null, "radio_button_active", false );
		m_Select_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, "radio_button", "btn_radio", true, this.cbButtonSelect, new CallBackSoundData( ComSound.eSeList.CHANGE ), "SELECT" );
		m_MailIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, null, "mail_ico", true );
		// The slot number makes each row's button name distinct, e.g. slot 3 gets "LISTITEM_3".
		m_ListItem_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton( null, null, null, "btn_10", true, this.cbButtonListItem, new CallBackSoundData( ComSound.eSeList.WINDOW_ON ), "LISTITEM_"+m_ParentIndex );
		m_ListItem_LayoutImageButton.SetDragLimit_ScrollItem();
		m_Reward_MainIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, null, "dummy_mail_item", false );
		m_Reward_More_LayoutImageView = m_LayoutScreen.CreateLayoutImageView( null, null, null, "parts_mail_more", false );
		m_Reqard_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_item_count", false );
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
	/// Ends the init or disable phase once the screen reports it has nothing more to continue, then
	/// always runs the screen's own per-frame update.
	/// </summary>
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
	/// When a_disp is true, a_data_listindex must be a valid index into the list chosen by
	/// a_recvlistmode, and InitStart must already have created the widgets. When it is false, the
	/// row is only hidden and unbound, and m_RecvListMode keeps its previous value.
	/// </summary>
	public void SetDisp_Item(bool a_disp, bool a_recvlistmode, int a_data_listindex)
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
			//リストモードをメンバに.
			m_RecvListMode = a_recvlistmode;
			//表示用指定されたデータリストのデータ位置を代入.
			m_Data_ListIndex = a_data_listindex;
			//データセット.
			MailTool.MailListItem item = null;
			if (a_recvlistmode)//受信BOXモード
			{
				item = m_WorkData.m_RecvMailList[m_Data_ListIndex];
			}
			else//送信BOXモード
			{
				item = m_WorkData.m_SendMailList[m_Data_ListIndex];
			}
			if (a_recvlistmode)//受信BOXモード
			{
				// Received mail names the sender; sent mail names the recipient, using the same
				// text format.
				m_Sender_LayoutTextView.SetTextFormat( true, "TextFormat_Mail_SenderUserNameAndOpenID", item.m_From_UserName, item.m_From_OpenUserId );
			}
			else//送信BOXモード
			{
				m_Sender_LayoutTextView.SetTextFormat( true, "TextFormat_Mail_SenderUserNameAndOpenID", item.m_To_UserName, item.m_To_OpenUserId );
			}
			m_Body_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_MailSubject", item.m_Subject );
			m_Time_LayoutTextView.SetTextFormat( true, "TextFormat_Common_Simple_ShortTime", item.m_SendTime );
			//情報ON.
			if (a_recvlistmode)
			{
				// In the received box, the info button is active only for a non-master mail whose
				// sender id is 0 or more; in the sent box it is always active.
				if (	(item.m_IsMasterMail == false)
					&&	(item.m_From_UserId >= 0)
				)
				{
					m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
				}
				else
				{
					m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
				}
			}
			else
			{
				m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			
			//ロックマーク切り替え.
			if (item.m_LocktFlag)
			{//ロック中みたい.
				m_LockIcon_LayoutImageView.SetEnable( true );
			}
			else
			{//特に.
				m_LockIcon_LayoutImageView.SetEnable( false );
			}
			// A locked entry hides the select mark and disables the select button, so
			// cbButtonSelect cannot be reached for it.
			if (item.m_LocktFlag)
			{
				m_SelectIcon_LayoutImageView.SetEnable( false );
				m_Select_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
			}
			else
			{
				//選択状態.
				if (item.m_Select)
				{
					m_SelectIcon_LayoutImageView.SetEnable( true );
				}
				else
				{
					m_SelectIcon_LayoutImageView.SetEnable( false );
				}
				m_Select_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
			}
			//報酬状態切り替え.
			bool isRewardOpen = false;
			// Non and UnOpen both give false and Opened gives true; any other state value leaves
			// isRewardOpen false.
			switch((long)(item.m_RewardState))
			{
			case (long)(MailTool.MailListItem.RewardState.Non):
				isRewardOpen = false;
				break;
			case (long)(MailTool.MailListItem.RewardState.UnOpen):
				isRewardOpen = false;
				break;
			case (long)(MailTool.MailListItem.RewardState.Opened):
				isRewardOpen = true;
				break;
			}
			// The mail icon frame is 0 for unopened and 1 for opened, plus 2 when the reward is
			// Opened; e.g. an opened mail with an Opened reward shows frame 3.
			if (item.m_IsOpened == false)
			{//開いていない
				if (isRewardOpen)
				{//報酬あり
					m_MailIcon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("ico_mail_xxx"), 2, true );
				}
				else
				{//報酬ナシ
					m_MailIcon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("ico_mail_xxx"), 0, true );
				}
			}
			else
			{//開封された
				if (isRewardOpen)
				{//報酬あり
					m_MailIcon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("ico_mail_xxx"), 3, true );
				}
				else
				{//報酬ナシ
					m_MailIcon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("ico_mail_xxx"), 1, true );
				}
			}
			//報酬アイコン切り替え.
			if (isRewardOpen)
			{
				long iconno = -1;
				
				bool moreflag = false;
				long countno = -1;
				// Only the first reward item is previewed, and only when the list exists, is
				// non-empty and that item reports IsEnable; otherwise iconno and countno stay -1
				// and the main icon is hidden.
				if (	(item.m_RewardItemList != null)
					&&	(item.m_RewardItemList.Length > 0)
					&&	(item.m_RewardItemList[0].IsEnable())
				)
				{
					iconno = item.m_RewardItemList[0].Get_IconNo();
					// Two or more reward items turn on the "more" mark; e.g. three items show the
					// first item's icon plus the mark.
					if (item.m_RewardItemList.Length >= 2 )
					{
						moreflag = true;
					}
					countno = item.m_RewardItemList[0].Get_Count();
				}
				if (iconno >= 0)
				{
					m_Reward_MainIcon_LayoutImageView.SetEnable( true );
					m_Reward_MainIcon_LayoutImageView.SetUvTexture( StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), iconno, true );
				}
				else
				{
					m_Reward_MainIcon_LayoutImageView.SetEnable( false );
				}
				if (moreflag)
				{
					m_Reward_More_LayoutImageView.SetEnable( true );
				}
				else
				{
					m_Reward_More_LayoutImageView.SetEnable( false );
				}
				//個数
				m_Reqard_Count_LayoutTextView.SetEnable( true );
				// The count text is enabled and formatted from countno, which is still -1 when no
				// item passed the check above.
				m_Reqard_Count_LayoutTextView.SetTextFormat( true, "TextFormat_Mail_ItemCount", countno);
			}
			else
			{
				m_Reward_MainIcon_LayoutImageView.SetEnable( false );
				m_Reward_More_LayoutImageView.SetEnable( false );
				// Only the text is replaced here; the count view's enable state is left as it was.
				m_Reqard_Count_LayoutTextView.SetTextFormat( true, "---");
			}
			m_ListItem_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
		}
		else
		{
			// Hiding unbinds the row, so later button presses forward -1.
			m_Data_ListIndex = -1;
		}
		
	}
	/// <summary>
	/// Forwards the list index, not the slot number, to the receive or send callback according to
	/// the bound mode.
	/// </summary>
	private void cbButtonListItem()
	{
		if (m_RecvListMode)
		{//受信BOXモード
			//GUIへ通知:Req_SelectRecvMail.
			m_CallBack.Req_SelectRecvMail(m_Data_ListIndex);
		}
		else
		{//送信BOXモード
			//GUIへ通知:Req_SelectSendMail.
			m_CallBack.Req_SelectSendMail(m_Data_ListIndex);
		}
	}
	/// <summary>
	/// Only the index is passed; no mode goes with it.
	/// </summary>
	public void cbButtonInfo()
	{
		//GUIへ通知:Req_Info.
		m_CallBack.Req_Info( m_Data_ListIndex );
	}
	/// <summary>
	/// The row must be bound, because the index is used directly on the work-data list. The select
	/// flag is flipped in the shared data, the row is then redrawn with its current binding so the
	/// mark matches, and the owner is told last so it sees the new flag.
	/// </summary>
	public void cbButtonSelect()
	{
		if (m_RecvListMode)
		{//受信BOXモード
			if (m_WorkData.m_RecvMailList[m_Data_ListIndex].m_Select)
			{//もう選択中
				//解除処理.
				m_WorkData.m_RecvMailList[m_Data_ListIndex].m_Select = false;
			}
			else
			{//まだ選択してない
				//選択処理.
				m_WorkData.m_RecvMailList[m_Data_ListIndex].m_Select = true;
			}
		}
		else
		{//送信BOXモード
			if (m_WorkData.m_SendMailList[m_Data_ListIndex].m_Select)
			{//もう選択中
				//解除処理.
				m_WorkData.m_SendMailList[m_Data_ListIndex].m_Select = false;
			}
			else
			{//まだ選択してない
				//選択処理.
				m_WorkData.m_SendMailList[m_Data_ListIndex].m_Select = true;
			}
		}
		//明示的に自分のデータを再記入.
		SetDisp_Item(true, m_RecvListMode, m_Data_ListIndex);
		//選択操作が変更された.
		m_CallBack.Req_ChangeSelectState();
	}
	
#endregion//個別用メソッド.
}
