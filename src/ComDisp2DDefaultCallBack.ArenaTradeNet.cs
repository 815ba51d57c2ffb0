/*
 * Runs server requests for the expedition, arena, trade and sell screens, all in one pattern. A
 * public Req_ method sets m_Req_NetMain and builds a request object that stores the arguments. The
 * matching Start_ method installs that request's Reset_ as m_CallBack_StepEnd and its Action_ as
 * m_CallBack_StepAction, then sends it. Action_ turns the request state into an eNetChkType plus a
 * result code and message. Reset_Net_Request nulls every request field, and the finalizer uses it.
 * StartDialog picks an alert window size from the message's line count.
 */
using UnityEngine;

public partial class ComDisp2DDefaultCallBack 
{
	//==============================================================================
	// 以下処理系　　.
	//==============================================================================
	private eNetChkType Action_ExpeditionNet_Execute(ref int a_resultcode, ref string a_errormessage)
	{
		// The checks run in a fixed order: success, then failed, then error. A request matching
		// more than one check reports the first match.
		if(m_Req_ExpeditionNet_Execute.ChkSuccess())
		{
			// On success the outcome is normalised to code 0 and an empty message, so callers need
			// not read the request object.
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_ExpeditionNet_Execute.ChkFailed())
		{
			// FAILED and ERROR both copy the code and message from the request. Only the returned
			// eNetChkType tells the two apart.
			a_resultcode = m_Req_ExpeditionNet_Execute.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_Execute.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_ExpeditionNet_Execute.ChkError())
		{
			a_resultcode = m_Req_ExpeditionNet_Execute.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_Execute.ErrorMessage;
			return eNetChkType.ERROR;
		}

		// None of the three states holds yet. ACTION is returned and both ref outputs keep
		// whatever the caller passed in.
		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Installed as the step-end callback by Start_ExpeditionNet_GetOrganizeData. Dropping the
	/// reference lets the next Req_ call start from a fresh object.
	/// </summary>
	private void Reset_ExpeditionNet_GetOrganizeData()
	{
		m_Req_ExpeditionNet_GetOrganizeData = null;
	}
	/// <summary>
	/// Only creates and arms the request; nothing is sent here. Start_ExpeditionNet_GetOrganizeData
	/// must run afterwards, and it needs this field to be non-null.
	/// </summary>
	public void Req_ExpeditionNet_GetOrganizeData(	CallBackResultData a_resultdata, 
	                                   				ExpeditionTool.ExpeditionWorkData a_workdata, 
	                                   				int a_data_listindex)
	{
		// Marks the component busy before the request exists, so IsBusy_Net already reports true
		// once this method returns.
		m_Req_NetMain = true;

		// A new object replaces any earlier one, so a second Req_ before Start_ discards the first
		// request's arguments.
		m_Req_ExpeditionNet_GetOrganizeData = new ExpeditionNetGetOrganizeData();
		m_Req_ExpeditionNet_GetOrganizeData.SetArgument(a_resultdata, 
		                                   				a_workdata, 
		                                   				a_data_listindex);
	}
	/// <summary>
	/// Assigning null before += leaves exactly one handler in each delegate. Without the null,
	/// handlers from the previous request would stay chained and also run.
	/// </summary>
	private void Start_ExpeditionNet_GetOrganizeData()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_GetOrganizeData;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ExpeditionNet_GetOrganizeData;

		// Sending comes last, after both callbacks point at this request, so any polling of the
		// step action sees the right handler.
		m_Req_ExpeditionNet_GetOrganizeData.RequestWithArgument();
	}
	/// <summary>
	/// Same mapping as Action_ExpeditionNet_Execute, but it reads the organize-data request.
	/// </summary>
	private eNetChkType Action_ExpeditionNet_GetOrganizeData(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_ExpeditionNet_GetOrganizeData.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_ExpeditionNet_GetOrganizeData.ChkFailed())
		{
			a_resultcode = m_Req_ExpeditionNet_GetOrganizeData.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetOrganizeData.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_ExpeditionNet_GetOrganizeData.ChkError())
		{
			a_resultcode = m_Req_ExpeditionNet_GetOrganizeData.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetOrganizeData.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Step-end callback installed by Start_ExpeditionNet_Cancel. It clears only the cancel
	/// request.
	/// </summary>
	private void Reset_ExpeditionNet_Cancel()
	{
		m_Req_ExpeditionNet_Cancel = null;
	}
	/// <summary>
	/// Takes the same three arguments as the organize-data request and passes them unchanged to
	/// ExpeditionNetCancel.SetArgument.
	/// </summary>
	public void Req_ExpeditionNet_Cancel(	CallBackResultData a_resultdata, 
	                                   				ExpeditionTool.ExpeditionWorkData a_workdata, 
	                                   				int a_data_listindex)
	{
		m_Req_NetMain = true;

		m_Req_ExpeditionNet_Cancel = new ExpeditionNetCancel();
		m_Req_ExpeditionNet_Cancel.SetArgument(a_resultdata, 
		                                   				a_workdata, 
		                                   				a_data_listindex);
	}
	/// <summary>
	/// Requires Req_ExpeditionNet_Cancel to have run first, or the RequestWithArgument call
	/// dereferences a null field.
	/// </summary>
	private void Start_ExpeditionNet_Cancel()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_Cancel;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ExpeditionNet_Cancel;

		m_Req_ExpeditionNet_Cancel.RequestWithArgument();
	}
	/// <summary>
	/// Reports the cancel request's outcome; it stays ACTION while no success, failure or error
	/// state is set.
	/// </summary>
	private eNetChkType Action_ExpeditionNet_Cancel(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_ExpeditionNet_Cancel.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_ExpeditionNet_Cancel.ChkFailed())
		{
			a_resultcode = m_Req_ExpeditionNet_Cancel.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_Cancel.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_ExpeditionNet_Cancel.ChkError())
		{
			a_resultcode = m_Req_ExpeditionNet_Cancel.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_Cancel.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Step-end callback for the arena list request, installed by Start_ArenaTopNet_GetArenaList.
	/// </summary>
	private void Reset_ArenaTopNet_GetArenaList()
	{
		m_Req_ArenaTopNet_GetArenaList = null;
	}
	/// <summary>
	/// Arena requests take only the result data and work data, with no list index.
	/// </summary>
	public void Req_ArenaTopNet_GetArenaList(	CallBackResultData a_resultdata, 
	                                   				ArenaTopTool.ArenaTopWorkData a_workdata)
	{
		m_Req_NetMain = true;

		m_Req_ArenaTopNet_GetArenaList = new ArenaTopNetGetArenaList();
		m_Req_ArenaTopNet_GetArenaList.SetArgument(a_resultdata, 
		                                   				a_workdata);
	}
	/// <summary>
	/// Replaces both step callbacks with the arena-list pair before sending.
	/// </summary>
	private void Start_ArenaTopNet_GetArenaList()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ArenaTopNet_GetArenaList;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ArenaTopNet_GetArenaList;

		m_Req_ArenaTopNet_GetArenaList.RequestWithArgument();
	}
	/// <summary>
	/// Polled outcome of the arena list request. On success the code is 0 and the message is empty.
	/// </summary>
	private eNetChkType Action_ArenaTopNet_GetArenaList(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_ArenaTopNet_GetArenaList.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_ArenaTopNet_GetArenaList.ChkFailed())
		{
			a_resultcode = m_Req_ArenaTopNet_GetArenaList.ResultCode;
			a_errormessage = m_Req_ArenaTopNet_GetArenaList.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_ArenaTopNet_GetArenaList.ChkError())
		{
			a_resultcode = m_Req_ArenaTopNet_GetArenaList.ResultCode;
			a_errormessage = m_Req_ArenaTopNet_GetArenaList.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Clears the stamina request once its step ends.
	/// </summary>
	private void Reset_ArenaTopNet_GetStamina()
	{
		m_Req_ArenaTopNet_GetStamina = null;
	}
	/// <summary>
	/// Arms a stamina request with the same argument shape as the arena list request.
	/// </summary>
	public void Req_ArenaTopNet_GetStamina(	CallBackResultData a_resultdata, 
	                                   				ArenaTopTool.ArenaTopWorkData a_workdata)
	{
		m_Req_NetMain = true;

		m_Req_ArenaTopNet_GetStamina = new ArenaTopNetGetStamina();
		m_Req_ArenaTopNet_GetStamina.SetArgument(a_resultdata, 
		                                   				a_workdata);
	}
	/// <summary>
	/// Must follow Req_ArenaTopNet_GetStamina, which creates the object sent here.
	/// </summary>
	private void Start_ArenaTopNet_GetStamina()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ArenaTopNet_GetStamina;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ArenaTopNet_GetStamina;

		m_Req_ArenaTopNet_GetStamina.RequestWithArgument();
	}
	/// <summary>
	/// Maps the stamina request state to SUCCESS, FAILED, ERROR or, if still pending, ACTION.
	/// </summary>
	private eNetChkType Action_ArenaTopNet_GetStamina(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_ArenaTopNet_GetStamina.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_ArenaTopNet_GetStamina.ChkFailed())
		{
			a_resultcode = m_Req_ArenaTopNet_GetStamina.ResultCode;
			a_errormessage = m_Req_ArenaTopNet_GetStamina.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_ArenaTopNet_GetStamina.ChkError())
		{
			a_resultcode = m_Req_ArenaTopNet_GetStamina.ResultCode;
			a_errormessage = m_Req_ArenaTopNet_GetStamina.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Step-end callback for the trade list request.
	/// </summary>
	private void Reset_TradeNet_GetTradeList()
	{
		m_Req_TradeNet_GetTradeList = null;
	}
	/// <summary>
	/// Trade list requests carry TradeTool work data in place of expedition or arena data.
	/// </summary>
	public void Req_TradeNet_GetTradeList(	CallBackResultData a_resultdata, 
	                                   				TradeTool.TradeWorkData a_workdata)
	{
		m_Req_NetMain = true;

		m_Req_TradeNet_GetTradeList = new TradeNetGetTradeList();
		m_Req_TradeNet_GetTradeList.SetArgument(a_resultdata, 
		                                   				a_workdata);
	}
	/// <summary>
	/// Resets both delegates to the trade-list handlers, then sends.
	/// </summary>
	private void Start_TradeNet_GetTradeList()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_TradeNet_GetTradeList;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_TradeNet_GetTradeList;

		m_Req_TradeNet_GetTradeList.RequestWithArgument();
	}
	/// <summary>
	/// Outcome check for the trade list request, in the same success, failed, error order.
	/// </summary>
	private eNetChkType Action_TradeNet_GetTradeList(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_TradeNet_GetTradeList.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_TradeNet_GetTradeList.ChkFailed())
		{
			a_resultcode = m_Req_TradeNet_GetTradeList.ResultCode;
			a_errormessage = m_Req_TradeNet_GetTradeList.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_TradeNet_GetTradeList.ChkError())
		{
			a_resultcode = m_Req_TradeNet_GetTradeList.ResultCode;
			a_errormessage = m_Req_TradeNet_GetTradeList.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Clears the trade dialog request after its step ends.
	/// </summary>
	private void Reset_TradeDialogNet_Execute()
	{
		m_Req_TradeDialogNet_Execute = null;
	}
	/// <summary>
	/// Arms the trade dialog execute request; the busy flag is set first, as in every Req_ method
	/// here.
	/// </summary>
	public void Req_TradeDialogNet_Execute(	CallBackResultData a_resultdata, 
	                                   				TradeDialogTool.TradeDialogWorkData a_workdata)
	{
		m_Req_NetMain = true;

		m_Req_TradeDialogNet_Execute = new TradeDialogNetExecute();
		m_Req_TradeDialogNet_Execute.SetArgument(a_resultdata, 
		                                   				a_workdata);
	}
	/// <summary>
	/// Depends on Req_TradeDialogNet_Execute having created m_Req_TradeDialogNet_Execute.
	/// </summary>
	private void Start_TradeDialogNet_Execute()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_TradeDialogNet_Execute;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_TradeDialogNet_Execute;

		m_Req_TradeDialogNet_Execute.RequestWithArgument();
	}
	/// <summary>
	/// Reports the trade dialog request result; the refs change only once a final state is reached.
	/// </summary>
	private eNetChkType Action_TradeDialogNet_Execute(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_TradeDialogNet_Execute.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_TradeDialogNet_Execute.ChkFailed())
		{
			a_resultcode = m_Req_TradeDialogNet_Execute.ResultCode;
			a_errormessage = m_Req_TradeDialogNet_Execute.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_TradeDialogNet_Execute.ChkError())
		{
			a_resultcode = m_Req_TradeDialogNet_Execute.ResultCode;
			a_errormessage = m_Req_TradeDialogNet_Execute.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Step-end callback that drops the sell request.
	/// </summary>
	private void Reset_SelListNet_Sell()
	{
		m_Req_SelListNet_Sell = null;
	}
	/// <summary>
	/// The only request here with an extra array argument. The weapon save id array reference goes
	/// to SetArgument as given.
	/// </summary>
	public void Req_SelListNet_Sell(	CallBackResultData a_resultdata, 
	                                   				SelListTool.SelListWorkData a_workdata, long[] a_weaponsaveid_list)
	{
		m_Req_NetMain = true;

		m_Req_SelListNet_Sell = new SelListNetSell();
		m_Req_SelListNet_Sell.SetArgument(a_resultdata, 
		                                   				a_workdata, a_weaponsaveid_list);
	}
	/// <summary>
	/// Installs the sell handlers and sends the armed request.
	/// </summary>
	private void Start_SelListNet_Sell()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_SelListNet_Sell;

		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_SelListNet_Sell;

		m_Req_SelListNet_Sell.RequestWithArgument();
	}
	/// <summary>
	/// Outcome of the sell request; FAILED and ERROR both forward its code and message.
	/// </summary>
	private eNetChkType Action_SelListNet_Sell(ref int a_resultcode, ref string a_errormessage)
	{
		if(m_Req_SelListNet_Sell.ChkSuccess())
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}else if(m_Req_SelListNet_Sell.ChkFailed())
		{
			a_resultcode = m_Req_SelListNet_Sell.ResultCode;
			a_errormessage = m_Req_SelListNet_Sell.ErrorMessage;
			return eNetChkType.FAILED;
		}else if(m_Req_SelListNet_Sell.ChkError())
		{
			a_resultcode = m_Req_SelListNet_Sell.ResultCode;
			a_errormessage = m_Req_SelListNet_Sell.ErrorMessage;
			return eNetChkType.ERROR;
		}

		return eNetChkType.ACTION;
	}

	/// <summary>
	/// Nulls every request field through its Reset_ method. The Reset_ methods shown in this file
	/// touch only their own field, so their call order does not matter for them.
	/// </summary>
	private void Reset_Net_Request()
	{
		Reset_WeaponMaxNet_UseItem();
		Reset_GachaNet_GetGachaList();
		Reset_GachaNet_WeaponGacha();
		Reset_GachaNet_GetGachaStampList();
		Reset_GachaNet_GetGachaStampRewardDetailList();
		Reset_GachaNet_RewardGachaStamp();
		Reset_MailNet_LockMail();
		Reset_MailNet_SendMail();
		Reset_MailNet_DeleteMail();
		Reset_MailNet_GetRecvMailList();
		Reset_MailNet_GetSendMailList();
		Reset_MailNet_GetFriendUserList();
		Reset_MailNet_GetUnionUserList();
		Reset_MailNet_Opened();
		Reset_MailNet_GetReward();
		Reset_MakeUnionNet_GetUnionId();
		Reset_MakeUnionNet_GetUnionList();
		Reset_MakeUnionNet_GetJoinRequestUnionList();
		Reset_MakeUnionNet_Create();
		Reset_MakeUnionNet_JoinRequest();
		Reset_MakeUnionNet_JoinCancel();
		Reset_UnionNet_GetMyUnionId();
		Reset_UnionNet_GetViewData();
		Reset_UnionNet_ApplyWaitAccept();
		Reset_UnionNet_GetApplyWaitList();
		Reset_UnionNet_Option();
		Reset_UnionNet_EditOsirase();
		Reset_UnionNet_UserPost();
		Reset_UnionNet_JoinRequest();
		Reset_UnionNet_JoinCancel();
		Reset_UnionNet_Expulsion();
		Reset_UnionNet_BreakRetire();
		Reset_UnionNet_CheckJoinRequest();
		Reset_UnionNet_GetFriendUserList();
		Reset_UnionNet_GetUnionList();
		Reset_BbsNet_GetThreadList();
		Reset_BbsNet_GetWriteCommentList();
		Reset_BbsNet_SendWriteComment();
		Reset_BbsNet_CreateThread();
		Reset_BbsNet_DeleteThread();
		Reset_BbsNet_DeleteWriteComment();
		Reset_OrganizeNet_LoadOrganize();
		Reset_OrganizeNet_SaveOrganize();
		Reset_OrganizeNet_SaveOrganizeCurrent();
		Reset_OrganizeNet_LoadSupport();
		Reset_OrganizeNet_SaveSupport();
		Reset_FriendSearchNet_Search();
		Reset_FriendSearchNet_Request();
		Reset_FriendSearchNet_Accept();
		Reset_UserInfoNet_GetUserData();
		Reset_UserInfoNet_FriendAccept();
		Reset_UserInfoNet_FriendRequest();
		Reset_UserInfoNet_FriendRelease();
		Reset_UserInfoNet_SetUserComment();
		Reset_UserInfoNet_ChangeName();
		Reset_BombDoraNet_Cancel();
		Reset_BombDoraNet_Create();
		Reset_BombDoraNet_Finish();
		Reset_BombDoraNet_GetData();
		Reset_BombDoraNet_SlotMaxUp();
		Reset_MagicStoneNet_GetMagicStoneDetail();
		Reset_ExpeditionNet_GetQuestList();
		Reset_ExpeditionNet_GetExecuteQuestList();
		Reset_ExpeditionNet_GetResultQuestList();
		Reset_ExpeditionNet_PreExecute();
		Reset_ExpeditionNet_Execute();
		Reset_ExpeditionNet_GetOrganizeData();
		Reset_ExpeditionNet_Cancel();
		Reset_ArenaTopNet_GetArenaList();
		Reset_ArenaTopNet_GetStamina();
		Reset_TradeNet_GetTradeList();
		Reset_TradeDialogNet_Execute();
		Reset_SelListNet_Sell();
	}
	/// <summary>
	/// The finalizer sets the busy flag to false, clears the step and both callbacks, then drops
	/// all requests.
	/// </summary>
	~ComDisp2DDefaultCallBack()
	{
		// 接続フラグ.
		m_Req_NetMain = false;
		
		// ステップ.
		m_Step = eStep.NONE;

		// コールバック.
		// ステップ終了時.
		m_CallBack_StepEnd = null;
		
		// アクション.
		m_CallBack_StepAction = null;

		// 通信リクエストの解除
		Reset_Net_Request();
	}

	/// <summary>
	/// In this file every Req_ method sets this flag to true, and only the finalizer sets it back
	/// to false.
	/// </summary>
	public bool IsBusy_Net()
	{
		return m_Req_NetMain;
	}

	//==============================================================================
	// 画面内ダイアログ作成.　　.
	// ダイアログのサイズに関する処理.
	// メッセージの改行数を数えて、いろいろ変更できるようにしたもの.
	//==============================================================================
	public void StartDialog(string a_message)
	{
		// Line count of the message. It stays 0 for a null message, which then gets the smallest
		// window.
		int mes_l = 0;

		if(a_message != null)
		{
			// Splitting on '\n' counts lines: "a\nb\nc\nd" yields 4, "" yields 1, and a trailing
			// newline adds one more, so "a\n" yields 2.
			string[] enterMeSplit = a_message.Split('\n');
			mes_l = enterMeSplit.Length;
		}

		// Zero to three lines use the SS window, exactly four lines use the S window, and five or
		// more use the SM window.
		if(mes_l <= 3)
		{
			ComAlart.SetNormalSSWindowOk(0, a_message);
		}else if(mes_l == 4)
		{
			ComAlart.SetNormalSWindowOk(0, a_message);
		}else
		{
			// For example, a message with five newline-separated lines gives mes_l 5 and lands
			// here.
			ComAlart.SetNormalSMWindowOk(0, a_message);
		}


	}
}
