/*
 * Runs server requests one at a time through a small state machine kept in m_Step. When idle, it
 * takes the first non-null m_Req_* request in a fixed priority order, calls that request's Start_
 * method and enters the matching REQ_ step. Later calls poll m_CallBack_StepAction until it
 * reports success, failure or error. Failures and most errors request the error page; specific
 * per-request error codes instead go to REQ_DIALOGWAIT, which holds until the alert windows close.
 * Every path ends in REQ_END, which runs m_CallBack_StepEnd, clears both callbacks and returns to
 * NONE so the next pending request can start, while m_Req_NetMain gates the whole machine.
 */
using UnityEngine;

public partial class ComDisp2DDefaultCallBack{
	/// <summary>
	/// Each call moves the machine by at most one transition, so one request spans several calls.
	/// One call starts it, one or more poll it, and one runs REQ_END. After a dialog, at least two
	/// more calls pass through the wait steps before REQ_END.
	/// </summary>
	public void ContNetMain(){
		
		// While the gate is off, nothing runs, even a step already in progress. This method clears
		// m_Req_NetMain only from NONE when nothing is pending, so it never drops a request
		// part-way. If other code turns the flag off, m_Step simply stays where it is until the
		// flag is set again.
		if( m_Req_NetMain == false )
			return;
			
		// m_Step persists between calls, so each call resumes at the step the previous call left,
		// whether that is idle, polling, waiting on a dialog or finishing.
		switch (m_Step) {
		// The if-chain is a priority order: when several m_Req_* fields are non-null in the same
		// pass, only the earliest one in this list starts, and the others wait for a later return
		// to NONE. For example, with both m_Req_MailNet_SendMail and m_Req_BbsNet_GetThreadList
		// set, SendMail runs first and GetThreadList starts only after SendMail has passed through
		// REQ_END.
		case eStep.NONE:
			// This method reads the m_Req_* fields but never sets any of them back to null. Each
			// one must be cleared elsewhere before its request finishes; otherwise the next pass
			// through NONE finds it still set and starts the same request again.
			if (m_Req_WeaponMaxNet_UseItem != null) {
				// Start_ runs before m_Step changes, and the new step's callback is first polled
				// on the following call, not on this one.
				this.Start_WeaponMaxNet_UseItem ();
				this.m_Step = eStep.REQ_WEAPONMAXNET_USEITEM;
			} else if (m_Req_GachaNet_GetGachaList != null) {
				this.Start_GachaNet_GetGachaList ();
				this.m_Step = eStep.REQ_GACHANET_GETGACHALIST;
			} else if (m_Req_GachaNet_WeaponGacha != null) {
				this.Start_GachaNet_WeaponGacha ();
				this.m_Step = eStep.REQ_GACHANET_WEAPONGACHA;
			} else if (m_Req_GachaNet_GetGachaStampList != null) {
				this.Start_GachaNet_GetGachaStampList ();
				this.m_Step = eStep.REQ_GACHANET_GETGACHASTAMPLIST;
			} else if (m_Req_GachaNet_GetGachaStampRewardDetailList != null) {
				this.Start_GachaNet_GetGachaStampRewardDetailList ();
				this.m_Step = eStep.REQ_GACHANET_GETGACHASTAMPREWARDDETAILLIST;
			} else if (m_Req_GachaNet_RewardGachaStamp != null) {
				this.Start_GachaNet_RewardGachaStamp ();
				this.m_Step = eStep.REQ_GACHANET_REWARDGACHASTAMP;
			} else if (m_Req_MailNet_LockMail != null) {
				this.Start_MailNet_LockMail ();
				this.m_Step = eStep.REQ_MAILNET_LOCKMAIL;
			} else if (m_Req_MailNet_SendMail != null) {
				this.Start_MailNet_SendMail ();
				this.m_Step = eStep.REQ_MAILNET_SENDMAIL;
			} else if (m_Req_MailNet_DeleteMail != null) {
				this.Start_MailNet_DeleteMail ();
				this.m_Step = eStep.REQ_MAILNET_DELETEMAIL;
			} else if (m_Req_MailNet_GetRecvMailList != null) {
				this.Start_MailNet_GetRecvMailList ();
				this.m_Step = eStep.REQ_MAILNET_GETRECVMAILLIST;
			} else if (m_Req_MailNet_GetSendMailList != null) {
				this.Start_MailNet_GetSendMailList ();
				this.m_Step = eStep.REQ_MAILNET_GETSENDMAILLIST;
			} else if (m_Req_MailNet_GetFriendUserList != null) {
				this.Start_MailNet_GetFriendUserList ();
				this.m_Step = eStep.REQ_MAILNET_GETFRIENDUSERLIST;
			} else if (m_Req_MailNet_GetUnionUserList != null) {
				this.Start_MailNet_GetUnionUserList ();
				this.m_Step = eStep.REQ_MAILNET_GETUNIONUSERLIST;
			} else if (m_Req_MailNet_Opened != null) {
				this.Start_MailNet_Opened ();
				this.m_Step = eStep.REQ_MAILNET_OPENED;
			} else if (m_Req_MailNet_GetReward != null) {
				this.Start_MailNet_GetReward ();
				this.m_Step = eStep.REQ_MAILNET_GETREWARD;
			} else if (m_Req_MakeUnionNet_GetUnionId != null) {
				this.Start_MakeUnionNet_GetUnionId ();
				this.m_Step = eStep.REQ_MAKEUNIONNET_GETUNIONID;
			} else if (m_Req_MakeUnionNet_GetUnionList != null) {
				this.Start_MakeUnionNet_GetUnionList ();
				this.m_Step = eStep.REQ_MAKEUNIONNET_GETUNIONLIST;
			} else if (m_Req_MakeUnionNet_GetJoinRequestUnionList != null) {
				this.Start_MakeUnionNet_GetJoinRequestUnionList ();
				this.m_Step = eStep.REQ_MAKEUNIONNET_GETJOINREQUESTUNIONLIST;
			} else if (m_Req_MakeUnionNet_Create != null) {
				this.Start_MakeUnionNet_Create ();
				this.m_Step = eStep.REQ_MAKEUNIONNET_CREATE;
			} else if (m_Req_MakeUnionNet_JoinRequest != null) {
				this.Start_MakeUnionNet_JoinRequest ();
				this.m_Step = eStep.REQ_MAKEUNIONNET_JOINREQUEST;
			} else if (m_Req_MakeUnionNet_JoinCancel != null) {
				this.Start_MakeUnionNet_JoinCancel ();
				this.m_Step = eStep.REQ_MAKEUNIONNET_JOINCANCEL;
			} else if (m_Req_UnionNet_GetMyUnionId != null) {
				this.Start_UnionNet_GetMyUnionId ();
				this.m_Step = eStep.REQ_UNIONNET_GETMYUNIONID;
			} else if (m_Req_UnionNet_GetViewData != null) {
				this.Start_UnionNet_GetViewData ();
				this.m_Step = eStep.REQ_UNIONNET_GETVIEWDATA;
			} else if (m_Req_UnionNet_ApplyWaitAccept != null) {
				this.Start_UnionNet_ApplyWaitAccept ();
				this.m_Step = eStep.REQ_UNIONNET_APPLYWAITACCEPT;
			} else if (m_Req_UnionNet_GetApplyWaitList != null) {
				this.Start_UnionNet_GetApplyWaitList ();
				this.m_Step = eStep.REQ_UNIONNET_GETAPPLYWAITLIST;
			} else if (m_Req_UnionNet_Option != null) {
				this.Start_UnionNet_Option ();
				this.m_Step = eStep.REQ_UNIONNET_OPTION;
			} else if (m_Req_UnionNet_EditOsirase != null) {
				this.Start_UnionNet_EditOsirase ();
				this.m_Step = eStep.REQ_UNIONNET_EDITOSIRASE;
			} else if (m_Req_UnionNet_UserPost != null) {
				this.Start_UnionNet_UserPost ();
				this.m_Step = eStep.REQ_UNIONNET_USERPOST;
			} else if (m_Req_UnionNet_JoinRequest != null) {
				this.Start_UnionNet_JoinRequest ();
				this.m_Step = eStep.REQ_UNIONNET_JOINREQUEST;
			} else if (m_Req_UnionNet_JoinCancel != null) {
				this.Start_UnionNet_JoinCancel ();
				this.m_Step = eStep.REQ_UNIONNET_JOINCANCEL;
			} else if (m_Req_UnionNet_Expulsion != null) {
				this.Start_UnionNet_Expulsion ();
				this.m_Step = eStep.REQ_UNIONNET_EXPULSION;
			} else if (m_Req_UnionNet_BreakRetire != null) {
				this.Start_UnionNet_BreakRetire ();
				this.m_Step = eStep.REQ_UNIONNET_BREAKRETIRE;
			} else if (m_Req_UnionNet_CheckJoinRequest != null) {
				this.Start_UnionNet_CheckJoinRequest ();
				this.m_Step = eStep.REQ_UNIONNET_CHECKJOINREQUEST;
			} else if (m_Req_UnionNet_GetFriendUserList != null) {
				this.Start_UnionNet_GetFriendUserList ();
				this.m_Step = eStep.REQ_UNIONNET_GETFRIENDUSERLIST;
			} else if (m_Req_UnionNet_GetUnionList != null) {
				this.Start_UnionNet_GetUnionList ();
				this.m_Step = eStep.REQ_UNIONNET_GETUNIONLIST;
			} else if (m_Req_OrganizeNet_LoadOrganize != null) {
				this.Start_OrganizeNet_LoadOrganize ();
				this.m_Step = eStep.REQ_ORGANIZENET_LOADORGANIZE;
			} else if (m_Req_OrganizeNet_SaveOrganize != null) {
				this.Start_OrganizeNet_SaveOrganize ();
				this.m_Step = eStep.REQ_ORGANIZENET_SAVEORGANIZE;
			} else if (m_Req_OrganizeNet_SaveOrganizeCurrent != null) {
				this.Start_OrganizeNet_SaveOrganizeCurrent ();
				this.m_Step = eStep.REQ_ORGANIZENET_SAVEORGANIZECURRENT;
			} else if (m_Req_OrganizeNet_LoadSupport != null) {
				this.Start_OrganizeNet_LoadSupport ();
				this.m_Step = eStep.REQ_ORGANIZENET_LOADSUPPORT;
			} else if (m_Req_OrganizeNet_SaveSupport != null) {
				this.Start_OrganizeNet_SaveSupport ();
				this.m_Step = eStep.REQ_ORGANIZENET_SAVESUPPORT;
			} else if (m_Req_FriendSearchNet_Search != null) {
				this.Start_FriendSearchNet_Search ();
				this.m_Step = eStep.REQ_FRIENDSEARCHNET_SEARCH;
			} else if (m_Req_FriendSearchNet_Request != null) {
				this.Start_FriendSearchNet_Request ();
				this.m_Step = eStep.REQ_FRIENDSEARCHNET_REQUEST;
			} else if (m_Req_FriendSearchNet_Accept != null) {
				this.Start_FriendSearchNet_Accept ();
				this.m_Step = eStep.REQ_FRIENDSEARCHNET_ACCEPT;
			} else if (m_Req_UserInfoNet_GetUserData != null) {
				this.Start_UserInfoNet_GetUserData ();
				this.m_Step = eStep.REQ_USERINFONET_GETUSERDATA;
			} else if (m_Req_UserInfoNet_FriendAccept != null) {
				this.Start_UserInfoNet_FriendAccept ();
				this.m_Step = eStep.REQ_USERINFONET_FRIENDACCEPT;
			} else if (m_Req_UserInfoNet_FriendRequest != null) {
				this.Start_UserInfoNet_FriendRequest ();
				this.m_Step = eStep.REQ_USERINFONET_FRIENDREQUEST;
			} else if (m_Req_UserInfoNet_FriendRelease != null) {
				this.Start_UserInfoNet_FriendRelease ();
				this.m_Step = eStep.REQ_USERINFONET_FRIENDRELEASE;
			} else if (m_Req_UserInfoNet_SetUserComment != null) {
				this.Start_UserInfoNet_SetUserComment ();
				this.m_Step = eStep.REQ_USERINFONET_SETUSERCOMMENT;
			} else if (m_Req_UserInfoNet_ChangeName != null) {
				this.Start_UserInfoNet_ChangeName ();
				this.m_Step = eStep.REQ_USERINFONET_CHANGENAME;
			} else if (m_Req_BbsNet_GetThreadList != null) {
				this.Start_BbsNet_GetThreadList ();
				this.m_Step = eStep.REQ_BBSNET_GETTHREADLIST;
			} else if (m_Req_BbsNet_GetWriteCommentList != null) {
				this.Start_BbsNet_GetWriteCommentList ();
				this.m_Step = eStep.REQ_BBSNET_GETWRITECOMMENTLIST;
			} else if (m_Req_BbsNet_SendWriteComment != null) {
				this.Start_BbsNet_SendWriteComment ();
				this.m_Step = eStep.REQ_BBSNET_SENDWRITECOMMENT;
			} else if (m_Req_BbsNet_CreateThread != null) {
				this.Start_BbsNet_CreateThread ();
				this.m_Step = eStep.REQ_BBSNET_CREATETHREAD;
			} else if (m_Req_BbsNet_DeleteThread != null) {
				this.Start_BbsNet_DeleteThread ();
				this.m_Step = eStep.REQ_BBSNET_DELETETHREAD;
			} else if (m_Req_BbsNet_DeleteWriteComment != null) {
				this.Start_BbsNet_DeleteWriteComment ();
				this.m_Step = eStep.REQ_BBSNET_DELETEWRITECOMMENT;
			} else if (m_Req_BombDoraNet_Cancel != null) {
				this.Start_BombDoraNet_Cancel ();
				this.m_Step = eStep.REQ_BOMBDORANET_CANCEL;
			} else if (m_Req_BombDoraNet_Create != null) {
				this.Start_BombDoraNet_Create ();
				this.m_Step = eStep.REQ_BOMBDORANET_CREATE;
			} else if (m_Req_BombDoraNet_Finish != null) {
				this.Start_BombDoraNet_Finish ();
				this.m_Step = eStep.REQ_BOMBDORANET_FINISH;
			} else if (m_Req_BombDoraNet_GetData != null) {
				this.Start_BombDoraNet_GetData ();
				this.m_Step = eStep.REQ_BOMBDORANET_GETDATA;
			} else if (m_Req_BombDoraNet_SlotMaxUp != null) {
				this.Start_BombDoraNet_SlotMaxUp ();
				this.m_Step = eStep.REQ_BOMBDORANET_SLOTMAXUP;
			} else if (m_Req_MagicStoneNet_GetMagicStoneDetail != null) {
				this.Start_MagicStoneNet_GetMagicStoneDetail ();
				this.m_Step = eStep.REQ_MAGICSTONENET_GETMAGICSTONEDETAIL;
			} else if (m_Req_ExpeditionNet_GetQuestList != null) {
				this.Start_ExpeditionNet_GetQuestList ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_GETQUESTLIST;
			} else if (m_Req_ExpeditionNet_GetExecuteQuestList != null) {
				this.Start_ExpeditionNet_GetExecuteQuestList ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_GETEXECUTEQUESTLIST;
			} else if (m_Req_ExpeditionNet_GetResultQuestList != null) {
				this.Start_ExpeditionNet_GetResultQuestList ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_GETRESULTQUESTLIST;
			} else if (m_Req_ExpeditionNet_PreExecute != null) {
				this.Start_ExpeditionNet_PreExecute ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_PREEXECUTE;
			} else if (m_Req_ExpeditionNet_Execute != null) {
				this.Start_ExpeditionNet_Execute ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_EXECUTE;
			} else if (m_Req_ExpeditionNet_GetOrganizeData != null) {
				this.Start_ExpeditionNet_GetOrganizeData ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_GETORGANIZEDATA;
			} else if (m_Req_ExpeditionNet_Cancel != null) {
				this.Start_ExpeditionNet_Cancel ();
				this.m_Step = eStep.REQ_EXPEDITIONNET_CANCEL;
			} else if (m_Req_ArenaTopNet_GetArenaList != null) {
				this.Start_ArenaTopNet_GetArenaList ();
				this.m_Step = eStep.REQ_ARENATOPNET_GETARENALIST;
			} else if (m_Req_ArenaTopNet_GetStamina != null) {
				this.Start_ArenaTopNet_GetStamina ();
				this.m_Step = eStep.REQ_ARENATOPNET_GETSTAMINA;
			} else if (m_Req_TradeNet_GetTradeList != null) {
				this.Start_TradeNet_GetTradeList ();
				this.m_Step = eStep.REQ_TRADENET_GETTRADELIST;
			} else if (m_Req_TradeDialogNet_Execute != null) {
				this.Start_TradeDialogNet_Execute ();
				this.m_Step = eStep.REQ_TRADEDIALOGNET_EXECUTE;
			} else if (m_Req_SelListNet_Sell != null) {
				this.Start_SelListNet_Sell ();
				this.m_Step = eStep.REQ_SELLISTNET_SELL;
			} else {
				// m_Step stays NONE, and turning the gate off stops all further work until some
				// caller sets m_Req_NetMain to true again.
				m_Req_NetMain = false;
			}
			break;

		// Entered after SUCCESS, after FAILED, after any error-page request in the ERROR branch,
		// and after a dialog wait ends, so this is the single exit for every request.
		case eStep.REQ_END:
			// A null end callback is allowed. The end callback runs while m_Step is still REQ_END
			// and before the callbacks are cleared below, so any delegate it assigns to
			// m_CallBack_StepEnd or m_CallBack_StepAction is discarded by the next lines.
			if (this.m_CallBack_StepEnd != null) {
				this.m_CallBack_StepEnd ();
			}
			// Returning to NONE lets the next call start the next pending request, or clear
			// m_Req_NetMain if none remain.
			this.m_Step = eStep.NONE;
			this.m_CallBack_StepEnd = null;
			this.m_CallBack_StepAction = null;
			break;

		// This intermediate step adds one call between the handler that chose the wait and the
		// first ComAlart check, so the dialog opened by StartDialog is not checked on the same
		// call it was started.
		case eStep.REQ_DIALOGWAIT:
			this.m_Step = eStep.REQ_DIALOGWAIT_ACTION;
			break;
		case eStep.REQ_DIALOGWAIT_ACTION:
			// The wait ends once neither the main nor the sub alert window reports being
			// displayed. When a handler chose REQ_DIALOGWAIT without calling StartDialog, this
			// test passes at once unless an alert is already showing. In that case REQ_END is
			// reached two calls after the error.
			if (ComAlart.ChkWindowDisp () == false && ComAlart.ChkWindowDispSub () == false) {
				this.m_Step = eStep.REQ_END;
			} else {
				// While an alert is still up, a pending error-page request also ends the wait, so
				// the machine does not keep waiting on a window once an error page has been
				// requested.
				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest () == true) {
					this.m_Step = eStep.REQ_END;
				}
			}
			break;

		// All request steps share this one handler; which step is active matters again only in the
		// ERROR branch, where m_Step selects the per-request error table. A step started in the
		// NONE chain but not listed here matches no case, so m_Step would stay on it and its
		// callback would never be polled.
		case eStep.REQ_WEAPONMAXNET_USEITEM:
		case eStep.REQ_GACHANET_GETGACHALIST:
		case eStep.REQ_GACHANET_WEAPONGACHA:
		case eStep.REQ_GACHANET_GETGACHASTAMPLIST:
		case eStep.REQ_GACHANET_GETGACHASTAMPREWARDDETAILLIST:
		case eStep.REQ_GACHANET_REWARDGACHASTAMP:
		case eStep.REQ_MAILNET_LOCKMAIL:
		case eStep.REQ_MAILNET_SENDMAIL:
		case eStep.REQ_MAILNET_DELETEMAIL:
		case eStep.REQ_MAILNET_GETRECVMAILLIST:
		case eStep.REQ_MAILNET_GETSENDMAILLIST:
		case eStep.REQ_MAILNET_GETFRIENDUSERLIST:
		case eStep.REQ_MAILNET_GETUNIONUSERLIST:
		case eStep.REQ_MAILNET_OPENED:
		case eStep.REQ_MAILNET_GETREWARD:
		case eStep.REQ_MAKEUNIONNET_GETUNIONID:
		case eStep.REQ_MAKEUNIONNET_GETUNIONLIST:
		case eStep.REQ_MAKEUNIONNET_GETJOINREQUESTUNIONLIST:
		case eStep.REQ_MAKEUNIONNET_CREATE:
		case eStep.REQ_MAKEUNIONNET_JOINREQUEST:
		case eStep.REQ_MAKEUNIONNET_JOINCANCEL:
		case eStep.REQ_UNIONNET_GETMYUNIONID:
		case eStep.REQ_UNIONNET_GETVIEWDATA:
		case eStep.REQ_UNIONNET_APPLYWAITACCEPT:
		case eStep.REQ_UNIONNET_GETAPPLYWAITLIST:
		case eStep.REQ_UNIONNET_OPTION:
		case eStep.REQ_UNIONNET_EDITOSIRASE:
		case eStep.REQ_UNIONNET_USERPOST:
		case eStep.REQ_UNIONNET_JOINREQUEST:
		case eStep.REQ_UNIONNET_JOINCANCEL:
		case eStep.REQ_UNIONNET_EXPULSION:
		case eStep.REQ_UNIONNET_BREAKRETIRE:
		case eStep.REQ_UNIONNET_CHECKJOINREQUEST:
		case eStep.REQ_UNIONNET_GETFRIENDUSERLIST:
		case eStep.REQ_UNIONNET_GETUNIONLIST:
		case eStep.REQ_BBSNET_GETTHREADLIST:
		case eStep.REQ_BBSNET_GETWRITECOMMENTLIST:
		case eStep.REQ_BBSNET_SENDWRITECOMMENT:
		case eStep.REQ_BBSNET_CREATETHREAD:
		case eStep.REQ_BBSNET_DELETETHREAD:
		case eStep.REQ_BBSNET_DELETEWRITECOMMENT:
		case eStep.REQ_ORGANIZENET_LOADORGANIZE:
		case eStep.REQ_ORGANIZENET_SAVEORGANIZE:
		case eStep.REQ_ORGANIZENET_SAVEORGANIZECURRENT:
		case eStep.REQ_ORGANIZENET_LOADSUPPORT:
		case eStep.REQ_ORGANIZENET_SAVESUPPORT:
		case eStep.REQ_FRIENDSEARCHNET_SEARCH:
		case eStep.REQ_FRIENDSEARCHNET_REQUEST:
		case eStep.REQ_FRIENDSEARCHNET_ACCEPT:
		case eStep.REQ_USERINFONET_GETUSERDATA:
		case eStep.REQ_USERINFONET_FRIENDACCEPT:
		case eStep.REQ_USERINFONET_FRIENDREQUEST:
		case eStep.REQ_USERINFONET_FRIENDRELEASE:
		case eStep.REQ_USERINFONET_SETUSERCOMMENT:
		case eStep.REQ_USERINFONET_CHANGENAME:
		case eStep.REQ_BOMBDORANET_CANCEL:
		case eStep.REQ_BOMBDORANET_CREATE:
		case eStep.REQ_BOMBDORANET_FINISH:
		case eStep.REQ_BOMBDORANET_GETDATA:
		case eStep.REQ_BOMBDORANET_SLOTMAXUP:
		case eStep.REQ_MAGICSTONENET_GETMAGICSTONEDETAIL:
		case eStep.REQ_EXPEDITIONNET_GETQUESTLIST:
		case eStep.REQ_EXPEDITIONNET_GETEXECUTEQUESTLIST:
		case eStep.REQ_EXPEDITIONNET_GETRESULTQUESTLIST:
		case eStep.REQ_EXPEDITIONNET_PREEXECUTE:
		case eStep.REQ_EXPEDITIONNET_EXECUTE:
		case eStep.REQ_EXPEDITIONNET_GETORGANIZEDATA:
		case eStep.REQ_EXPEDITIONNET_CANCEL:
		case eStep.REQ_ARENATOPNET_GETARENALIST:
		case eStep.REQ_ARENATOPNET_GETSTAMINA:
		case eStep.REQ_TRADENET_GETTRADELIST:
		case eStep.REQ_TRADEDIALOGNET_EXECUTE:
		case eStep.REQ_SELLISTNET_SELL:
			{
			// The callback hands back errorCode and msg by ref; they are only acted on for FAILED
			// and ERROR.
			int errorCode = 0;
			// errorCode and msg start as 0 and null; if the callback does not assign them, those
			// are the values passed on to the error page or the dialog.
			string msg = null;
			// The delegate is invoked without a null check, so it must be assigned by the time its
			// step is first polled; a null delegate here throws NullReferenceException.
			eNetChkType chk = m_CallBack_StepAction( ref errorCode, ref msg );
			// ACTION leaves m_Step unchanged, so the same callback is polled again next frame while
			// the connecting indicator is requested.
			if( chk == eNetChkType.ACTION ){
				ComDispIcon.Instance.SetDispConnectReq();
			} else if (chk == eNetChkType.SUCCESS) {
				// Success only moves to REQ_END; the end callback runs on the next call, not this
				// one.
				this.m_Step = eStep.REQ_END;
			} else if (chk == eNetChkType.FAILED) {
				// FAILED goes to the error page for every request, with whatever code and message
				// the callback supplied, and no per-request table is consulted.
				ComDisp2DJumpSceneRequest.ErrorPage_SetRequest( eErrorType.ERROR_CODE, errorCode, msg );
				this.m_Step = eStep.REQ_END;
			} else if (chk == eNetChkType.ERROR) {
				// NONE here means that no table entry has matched yet; only an explicit match
				// below changes nextStep to REQ_DIALOGWAIT.
				eStep nextStep = eStep.NONE;
				
				// These two codes are checked before the per-request table, so they raise the
				// error page for every request, even one whose table lists the same code. The two
				// branches take the same action.
				if( errorCode == -10100 ){
					ComDisp2DJumpSceneRequest.ErrorPage_SetRequest( eErrorType.ERROR_CODE, errorCode, msg );
					this.m_Step = eStep.REQ_END;
				} else if( errorCode == -19004 ){
					ComDisp2DJumpSceneRequest.ErrorPage_SetRequest( eErrorType.ERROR_CODE, errorCode, msg );
					this.m_Step = eStep.REQ_END;
				} else {
					// This is the per-request error table. Each case maps chosen codes to
					// REQ_DIALOGWAIT, showing a dialog first through StartDialog or not. Steps
					// with no case, such as REQ_GACHANET_GETGACHALIST, and codes that a case does
					// not list both leave this switch with nextStep still NONE.
					switch( m_Step ){
						
					case eStep.REQ_FRIENDSEARCHNET_REQUEST:
						// For a friend request, -20814 and -20819 to -20821 go to the wait without
						// a new dialog, while -20815 to -20818 first show the message the callback
						// returned.
						if( errorCode == -20814 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20815 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20816 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20817 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20818 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20819 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20820 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20821 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;

                    case eStep.REQ_EXPEDITIONNET_EXECUTE:
                        // Both codes lead to a dialog, but -20401 shows msg, while -20400 shows
                        // fixed text taken from the message table.
                        if (errorCode == -20401) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20400) {
							// The text comes from ComMessage entry 1370 in COMMON rather than from
							// msg, so the message returned for this code is not shown.
							StartDialog( ComMessage.GetText( ComMessage.eMesData.COMMON, 1370 ) );
                            nextStep = eStep.REQ_DIALOGWAIT;
                        }
                        break;

                    // Empty cases like this one, REQ_EXPEDITIONNET_CANCEL and the three after it
                    // list no codes. Every ERROR for them reaches the error page, the same as a
                    // step with no case at all.
                    case eStep.REQ_EXPEDITIONNET_GETORGANIZEDATA:
                        break;

                    case eStep.REQ_ORGANIZENET_SAVESUPPORT:
                        // -21111 and -21103 are also listed under REQ_SELLISTNET_SELL; each step
                        // keeps its own copy, so editing one leaves the other unchanged.
                        if (errorCode == -21111) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -21103) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        }
                        break;

                    case eStep.REQ_EXPEDITIONNET_CANCEL:
                        break;

                    case eStep.REQ_ARENATOPNET_GETARENALIST:
                        break;

                    case eStep.REQ_ARENATOPNET_GETSTAMINA:
                        break;

                    case eStep.REQ_TRADENET_GETTRADELIST:
                        break;

                    case eStep.REQ_TRADEDIALOGNET_EXECUTE:
                        // All fifteen listed codes take the same action: show msg and wait. A code
                        // missing from this list goes to the error page for this step even where
                        // other steps list it; for example, -20105 appears under
                        // REQ_MAILNET_GETREWARD but not here.
                        if (errorCode == -20101) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20102) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20103) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20104) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20113) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20305) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20109) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20112) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20111) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -22000) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -22001) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -22002) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -22003) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20110) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -20114) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        }
                        break;

                    case eStep.REQ_SELLISTNET_SELL:
                        if (errorCode == -21102) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -21103) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        } else if (errorCode == -21111) {
                            StartDialog(msg);
                            nextStep = eStep.REQ_DIALOGWAIT;
                        }
                        break;

					case eStep.REQ_MAILNET_DELETEMAIL:
						if( errorCode == -20701 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;

					case eStep.REQ_MAILNET_GETREWARD:
						// The first three codes show msg. The -201xx codes after them wait without
						// a dialog of their own, so the wait lasts only as long as an alert
						// already on screen.
						if( errorCode == -20705 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20701 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20706 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20104 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20105 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20109 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20110 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20111 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20112 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20114 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;

					case eStep.REQ_MAILNET_LOCKMAIL:
						if( errorCode == -20702 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_MAILNET_SENDMAIL:
						if( errorCode == -20703 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_WEAPONMAXNET_USEITEM:
						// -20102 shows msg here, while REQ_GACHANET_WEAPONGACHA,
						// REQ_BOMBDORANET_FINISH and REQ_BOMBDORANET_SLOTMAXUP send the same code
						// straight to the wait with no dialog.
						if( errorCode == -20102 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					// Every code listed for this step goes to the wait without calling
					// StartDialog.
					case eStep.REQ_GACHANET_WEAPONGACHA:
						if( errorCode == -20102 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -21006 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -21110 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20104 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20105 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20109 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20110 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20111 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20112 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20114 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
					
					// The -201xx codes in this case are the same seven as in
					// REQ_MAILNET_GETREWARD, but here each one shows msg, whereas GETREWARD waits
					// without a dialog.
					case eStep.REQ_GACHANET_REWARDGACHASTAMP:
						if( errorCode == -21109 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -21108 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -21107 ){
							// -21107 shows ComMessage entry 441 from COMMON instead of msg; the
							// other codes in this case show msg.
							StartDialog( ComMessage.GetText( ComMessage.eMesData.COMMON, 441 ) );
							nextStep = eStep.REQ_DIALOGWAIT;
						}  else if( errorCode == -20104 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20105 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20109 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20110 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20111 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20112 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20114 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_GETVIEWDATA:
						if( errorCode == -20902 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
					// Wherever -20920 is listed, in the union and BBS cases, it goes to the wait
					// without a dialog.
					case eStep.REQ_UNIONNET_APPLYWAITACCEPT:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20901 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20906 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20902 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20905 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_GETAPPLYWAITLIST:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20904 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_OPTION:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20911 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_EDITOSIRASE:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_USERPOST:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20911 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					// The same seven codes with the same actions appear again under
					// REQ_MAKEUNIONNET_JOINREQUEST; a change to one case leaves the other as it
					// was.
					case eStep.REQ_UNIONNET_JOINREQUEST:
						if( errorCode == -20907 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20921 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20905 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20925 ){
							// -20925 shows ComMessage entry 661 from COMMON instead of msg.
							StartDialog( ComMessage.GetText( ComMessage.eMesData.COMMON, 661 ) );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20901 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20902 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20924 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					// REQ_MAKEUNIONNET_JOINCANCEL below handles the same two codes the same way,
					// with no dialog.
					case eStep.REQ_UNIONNET_JOINCANCEL:
						if( errorCode == -20906 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20902 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_MAKEUNIONNET_JOINCANCEL:
						if( errorCode == -20906 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20902 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_MAKEUNIONNET_JOINREQUEST:
						if( errorCode == -20907 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20921 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20905 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20925 ){
							StartDialog( ComMessage.GetText( ComMessage.eMesData.COMMON, 661 ) );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20901 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20902 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20924 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_EXPULSION:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20911 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_BREAKRETIRE:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20913 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20902 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BBSNET_GETTHREADLIST:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BBSNET_GETWRITECOMMENTLIST:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20916 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BBSNET_SENDWRITECOMMENT:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20915 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20916 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BBSNET_CREATETHREAD:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20919 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BBSNET_DELETETHREAD:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20916 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BBSNET_DELETEWRITECOMMENT:
						if( errorCode == -20920 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20917 ){
							// Fixed text from ComMessage entry 662 in COMMON replaces msg for this
							// code.
							StartDialog( ComMessage.GetText( ComMessage.eMesData.COMMON, 662 ) );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_FRIENDSEARCHNET_SEARCH:
						if( errorCode == -21401 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;

					case eStep.REQ_BOMBDORANET_CREATE:
						// -20305 waits without a dialog here, while under
						// REQ_TRADEDIALOGNET_EXECUTE the same code shows msg first.
						if( errorCode == -20305 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20320 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BOMBDORANET_FINISH:
						if( errorCode == -20102 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_BOMBDORANET_SLOTMAXUP:
						if( errorCode == -20102 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20108 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_MAKEUNIONNET_GETUNIONLIST:
						if( errorCode == -20902 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_UNIONNET_GETUNIONLIST:
						if( errorCode == -20902 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_MAKEUNIONNET_CREATE:
						if( errorCode == -20901 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						} else if( errorCode == -20911 ){
							StartDialog( msg );
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
						
					case eStep.REQ_USERINFONET_CHANGENAME:
						if( errorCode == -20918 ){
							nextStep = eStep.REQ_DIALOGWAIT;
						}
						break;
					}
					
					//ダイアログへ行けない場合はリクエスト
					if( nextStep == eStep.NONE ){
						// Worked example: REQ_TRADEDIALOGNET_EXECUTE returning ERROR with -20101
						// sets nextStep to REQ_DIALOGWAIT after showing msg. The same step
						// returning -20105 leaves nextStep at NONE and arrives here, so the error
						// page is requested and the request ends on the next call.
						ComDisp2DJumpSceneRequest.ErrorPage_SetRequest( eErrorType.ERROR_CODE, errorCode, msg );
						this.m_Step = eStep.REQ_END;
					} else {
						// REQ_DIALOGWAIT is the only value any case assigns, so this always enters
						// the two-step wait.
						this.m_Step = nextStep;
					}
				}
				
				
				
			}
			}
			// If the callback returns an eNetChkType other than the four tested, m_Step is left
			// unchanged. The same step is polled again on the next call, without the connecting
			// indicator being requested.
			break;
		}
		
		
		
		return;
	}

}
