/*
 * Drives the Union and Bbs network requests of this partial class through one shared pattern. Each
 * Req_ method raises m_Req_NetMain, builds a fresh request object in its own field, and hands it
 * the caller's result data and arguments without sending anything. The matching Start_ method
 * rebinds the shared m_CallBack_StepEnd and m_CallBack_StepAction delegates to that request's own
 * handlers and then calls RequestWithArgument, so Req_ must come first. Each Action_ handler maps
 * the request's state to SUCCESS, FAILED, ERROR or ACTION, and each Reset_ handler, bound as the
 * step-end callback, clears the request field.
 */
using UnityEngine;

public partial class ComDisp2DDefaultCallBack
{
	#region ＜＜＜クランNET処理＞＞＞
	
	//クランNET処理：自分が所属しているクラン情報を取得する.
	public void Req_UnionNet_GetMyUnionId(CallBackResultData a_resultdata)
	{
		// Every Req_ method sets this flag before storing its request, and none of the methods
		// here clears it again.
		m_Req_NetMain = true;
		// A new object replaces any earlier one in this field, so calling Req_ twice before Start_
		// keeps only the latest arguments and result data.
		m_Req_UnionNet_GetMyUnionId = new UnionNetGetMyUnionId();
		// Only stores the arguments; nothing is sent until Start_UnionNet_GetMyUnionId calls
		// RequestWithArgument on this object.
		m_Req_UnionNet_GetMyUnionId.SetArgument(a_resultdata);
	}
	
	private void Start_UnionNet_GetMyUnionId()
	{
		// Assigning null before += leaves exactly one handler on each shared delegate; with +=
		// alone, the handlers bound by a previous request would stay attached and run as well.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_GetMyUnionId;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_GetMyUnionId;
		
		// Dereferences the field filled by Req_UnionNet_GetMyUnionId, so that call must come
		// first; a null field here throws NullReferenceException.
		m_Req_UnionNet_GetMyUnionId.RequestWithArgument();
	}
	
	/// <summary>
	/// Polled through m_CallBack_StepAction. The checks run in a fixed order, so if more than one
	/// state were true, success beats failure and failure beats error. Example: ChkSuccess false
	/// and ChkFailed true gives FAILED, with the request's ResultCode and ErrorMessage copied out.
	/// </summary>
	private eNetChkType Action_UnionNet_GetMyUnionId(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_GetMyUnionId.ChkSuccess() == true )
		{
			// Success always reports code 0 and an empty message, whatever ResultCode holds on the
			// request.
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_GetMyUnionId.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_GetMyUnionId.ResultCode;
			a_errormessage = m_Req_UnionNet_GetMyUnionId.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_GetMyUnionId.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_GetMyUnionId.ResultCode;
			a_errormessage = m_Req_UnionNet_GetMyUnionId.ErrorMessage;
			return eNetChkType.ERROR;
		}
		// No final state is reached yet. The ref arguments are left exactly as the caller passed
		// them, so their values mean nothing on ACTION.
		return eNetChkType.ACTION;
	}
	
	//クランNET処理：クラン情報を取得する.
	private void Reset_UnionNet_GetViewData()
	{
		// Bound as the step-end handler by Start_UnionNet_GetViewData. After this runs, a later
		// Start_UnionNet_GetViewData without a fresh Req_ call would dereference null.
		m_Req_UnionNet_GetViewData = null;
	}

	public void Req_UnionNet_GetViewData(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		// Same flag as every other Req_ method; the flag does not record which request is pending,
		// only the request field does.
		m_Req_NetMain = true;
		m_Req_UnionNet_GetViewData = new UnionNetGetViewData();
		m_Req_UnionNet_GetViewData.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_GetViewData()
	{
		// Rebinding both delegates before the send means no handler of an earlier request stays
		// bound while this one is in flight.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_GetViewData;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_GetViewData;
		
		m_Req_UnionNet_GetViewData.RequestWithArgument();
	}
	
	/// <summary>
	/// Same mapping as the other Action_ handlers: SUCCESS with code 0, FAILED or ERROR with the
	/// request's own code and message, otherwise ACTION.
	/// </summary>
	private eNetChkType Action_UnionNet_GetViewData(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_GetViewData.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_GetViewData.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_GetViewData.ResultCode;
			a_errormessage = m_Req_UnionNet_GetViewData.ErrorMessage;
			return eNetChkType.FAILED;
		}
		// ChkError is tested only after ChkFailed, so a request reporting both comes back as
		// FAILED.
		if ( m_Req_UnionNet_GetViewData.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_GetViewData.ResultCode;
			a_errormessage = m_Req_UnionNet_GetViewData.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}
	
	//クランNET処理：申請リストの承認・拒否.
	private void Reset_UnionNet_ApplyWaitAccept()
	{
		// Clears the only reference this class holds to the accept/reject request, so its
		// arguments are not reused by a later start.
		m_Req_UnionNet_ApplyWaitAccept = null;
	}
	
	public void Req_UnionNet_ApplyWaitAccept(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata
		, int a_data_listindex
		, bool a_acceptflag
		)
	{
		// The list index and the flag are stored with the work data in one SetArgument call; no
		// range check on the index is done here.
		m_Req_NetMain = true;
		m_Req_UnionNet_ApplyWaitAccept = new UnionNetApplyWaitAccept();
		m_Req_UnionNet_ApplyWaitAccept.SetArgument(a_resultdata, a_workdata, a_data_listindex, a_acceptflag);
	}
	
	private void Start_UnionNet_ApplyWaitAccept()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_ApplyWaitAccept;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_ApplyWaitAccept;
		
		// The index and flag given to Req_UnionNet_ApplyWaitAccept are sent as stored, even if the
		// list they refer to has changed since.
		m_Req_UnionNet_ApplyWaitAccept.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_ApplyWaitAccept(ref int a_resultcode, ref string a_errormessage)
	{
		// Example: after the server replies, ChkSuccess true gives SUCCESS with code 0; while
		// still waiting, all three checks are false and ACTION comes back.
		if ( m_Req_UnionNet_ApplyWaitAccept.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_ApplyWaitAccept.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_ApplyWaitAccept.ResultCode;
			a_errormessage = m_Req_UnionNet_ApplyWaitAccept.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_ApplyWaitAccept.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_ApplyWaitAccept.ResultCode;
			a_errormessage = m_Req_UnionNet_ApplyWaitAccept.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：申請中リストの取得.
	private void Reset_UnionNet_GetApplyWaitList()
	{
		// Runs at step end for the pending-list request; the next fetch needs a new
		// Req_UnionNet_GetApplyWaitList call.
		m_Req_UnionNet_GetApplyWaitList = null;
	}

	public void Req_UnionNet_GetApplyWaitList(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_GetApplyWaitList = new UnionNetGetApplyWaitList();
		// Only the result data and work data are passed; this request takes no other parameters.
		m_Req_UnionNet_GetApplyWaitList.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_GetApplyWaitList()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_GetApplyWaitList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_GetApplyWaitList;
		
		// Both handlers are bound before this call, so the step machinery already points at this
		// request's handlers when the request goes out.
		m_Req_UnionNet_GetApplyWaitList.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_GetApplyWaitList(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_GetApplyWaitList.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_GetApplyWaitList.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_GetApplyWaitList.ResultCode;
			a_errormessage = m_Req_UnionNet_GetApplyWaitList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		// Reached only when neither success nor failure holds; the code and message come from the
		// request object, not from a constant.
		if ( m_Req_UnionNet_GetApplyWaitList.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_GetApplyWaitList.ResultCode;
			a_errormessage = m_Req_UnionNet_GetApplyWaitList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：勧誘詳細設定を行う.
	private void Reset_UnionNet_Option()
	{
		// Releases the settings request once its step ends; it is not kept for resending.
		m_Req_UnionNet_Option = null;
	}

	public void Req_UnionNet_Option(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata
		,string a_recruittext
		,UnionEmblemParam a_unionemblemparam
		,bool a_isrecruit
		,bool a_isautojoin
		)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_Option = new UnionNetOption();
		// Text, emblem parameter and both flags go to SetArgument in this order, unchanged; no
		// null check is made here on the string or the emblem.
		m_Req_UnionNet_Option.SetArgument(a_resultdata, a_workdata, a_recruittext, a_unionemblemparam, a_isrecruit, a_isautojoin);
	}
	
	private void Start_UnionNet_Option()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_Option;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_Option;
		
		// Sends the settings captured by Req_UnionNet_Option. Changing the caller's values after
		// Req_ only reaches the request if SetArgument kept references rather than copies.
		m_Req_UnionNet_Option.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_Option(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_Option.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_Option.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_Option.ResultCode;
			a_errormessage = m_Req_UnionNet_Option.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_Option.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_Option.ResultCode;
			a_errormessage = m_Req_UnionNet_Option.ErrorMessage;
			return eNetChkType.ERROR;
		}
		// ACTION tells the poller to ask again; the ref values stay untouched until a final state
		// is seen.
		return eNetChkType.ACTION;
	}

	//クランNET処理：クランのおしらせを更新する.
	private void Reset_UnionNet_EditOsirase()
	{
		// Dropped at step end like the other request fields; a new edit needs a fresh Req_ call.
		m_Req_UnionNet_EditOsirase = null;
	}
	
	public void Req_UnionNet_EditOsirase(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata
		,string a_osirasetext
		)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_EditOsirase = new UnionNetEditOsirase();
		// a_osirasetext is forwarded as given, including an empty or null string; nothing here
		// trims or checks it.
		m_Req_UnionNet_EditOsirase.SetArgument(a_resultdata, a_workdata, a_osirasetext);
	}
	
	private void Start_UnionNet_EditOsirase()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_EditOsirase;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_EditOsirase;
		
		// Sends the text stored by Req_UnionNet_EditOsirase; the delegates are already rebound to
		// this request's handlers.
		m_Req_UnionNet_EditOsirase.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_EditOsirase(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_EditOsirase.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_EditOsirase.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_EditOsirase.ResultCode;
			a_errormessage = m_Req_UnionNet_EditOsirase.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_EditOsirase.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_EditOsirase.ResultCode;
			a_errormessage = m_Req_UnionNet_EditOsirase.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：クラン育成プレイヤーを任命する.
	private void Reset_UnionNet_UserPost()
	{
		// Clears the appointment request after its step ends.
		m_Req_UnionNet_UserPost = null;
	}
	
	public void Req_UnionNet_UserPost(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata
		,int a_data_listindex
		,long a_userpostid
		)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_UserPost = new UnionNetUserPost();
		// a_userpostid is a long and the list index an int; both pass through as given, with no
		// check that they refer to the same entry.
		m_Req_UnionNet_UserPost.SetArgument(a_resultdata, a_workdata, a_data_listindex, a_userpostid);
	}
	
	private void Start_UnionNet_UserPost()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_UserPost;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_UserPost;
		
		m_Req_UnionNet_UserPost.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_UserPost(ref int a_resultcode, ref string a_errormessage)
	{
		// Success reports code 0 and an empty message; the index and id sent are not echoed back.
		if ( m_Req_UnionNet_UserPost.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_UserPost.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_UserPost.ResultCode;
			a_errormessage = m_Req_UnionNet_UserPost.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_UserPost.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_UserPost.ResultCode;
			a_errormessage = m_Req_UnionNet_UserPost.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：クランへの所属申請.
	private void Reset_UnionNet_JoinRequest()
	{
		// Clears the join request so a finished request is never polled again under a later step.
		m_Req_UnionNet_JoinRequest = null;
	}
	
	public void Req_UnionNet_JoinRequest(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_JoinRequest = new UnionNetJoinRequest();
		// Only the work data identifies what to join; there is no separate target argument on this
		// request.
		m_Req_UnionNet_JoinRequest.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_JoinRequest()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_JoinRequest;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_JoinRequest;
		
		// Each send creates no new object; sending again needs a fresh Req_UnionNet_JoinRequest.
		m_Req_UnionNet_JoinRequest.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_JoinRequest(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_JoinRequest.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_JoinRequest.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_JoinRequest.ResultCode;
			a_errormessage = m_Req_UnionNet_JoinRequest.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_JoinRequest.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_JoinRequest.ResultCode;
			a_errormessage = m_Req_UnionNet_JoinRequest.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：クランの所属申請をキャンセルする.
	private void Reset_UnionNet_JoinCancel()
	{
		// Clears the cancel request at step end.
		m_Req_UnionNet_JoinCancel = null;
	}
	
	public void Req_UnionNet_JoinCancel(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_JoinCancel = new UnionNetJoinCancel();
		// Takes the same two arguments as the join request, so the work data alone decides what is
		// cancelled.
		m_Req_UnionNet_JoinCancel.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_JoinCancel()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_JoinCancel;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_JoinCancel;
		
		m_Req_UnionNet_JoinCancel.RequestWithArgument();
	}
	
	/// <summary>
	/// FAILED and ERROR both pass the request's code and message through; only the returned enum
	/// tells them apart.
	/// </summary>
	private eNetChkType Action_UnionNet_JoinCancel(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_JoinCancel.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_JoinCancel.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_JoinCancel.ResultCode;
			a_errormessage = m_Req_UnionNet_JoinCancel.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_JoinCancel.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_JoinCancel.ResultCode;
			a_errormessage = m_Req_UnionNet_JoinCancel.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}
	
	//クランNET処理：クランメンバーを除名する.
	private void Reset_UnionNet_Expulsion()
	{
		// Clears the removal request once its step ends.
		m_Req_UnionNet_Expulsion = null;
	}
	
	public void Req_UnionNet_Expulsion(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata
		,int a_data_listindex
		)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_Expulsion = new UnionNetExpulsion();
		// The member to remove is given only by a_data_listindex into the work data; no range
		// check on it is done here.
		m_Req_UnionNet_Expulsion.SetArgument(a_resultdata, a_workdata, a_data_listindex);
	}
	
	private void Start_UnionNet_Expulsion()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_Expulsion;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_Expulsion;
		
		m_Req_UnionNet_Expulsion.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_Expulsion(ref int a_resultcode, ref string a_errormessage)
	{
		// A SUCCESS here reports only that the request finished; this handler does not touch the
		// list in the work data.
		if ( m_Req_UnionNet_Expulsion.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_Expulsion.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_Expulsion.ResultCode;
			a_errormessage = m_Req_UnionNet_Expulsion.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_Expulsion.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_Expulsion.ResultCode;
			a_errormessage = m_Req_UnionNet_Expulsion.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}
	
	//クランNET処理：脱退する.
	private void Reset_UnionNet_BreakRetire()
	{
		// Clears the leave request at step end.
		m_Req_UnionNet_BreakRetire = null;
	}
	
	public void Req_UnionNet_BreakRetire(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_BreakRetire = new UnionNetBreakRetire();
		// No member index is passed; the work data alone describes whose membership ends.
		m_Req_UnionNet_BreakRetire.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_BreakRetire()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_BreakRetire;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_BreakRetire;
		
		// Sends with the arguments stored by Req_UnionNet_BreakRetire; calling this first would
		// throw NullReferenceException on the null field.
		m_Req_UnionNet_BreakRetire.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_BreakRetire(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_BreakRetire.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_BreakRetire.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_BreakRetire.ResultCode;
			a_errormessage = m_Req_UnionNet_BreakRetire.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_BreakRetire.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_BreakRetire.ResultCode;
			a_errormessage = m_Req_UnionNet_BreakRetire.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：所属申請が可能か確認する.
	private void Reset_UnionNet_CheckJoinRequest()
	{
		// Clears the check request at step end.
		m_Req_UnionNet_CheckJoinRequest = null;
	}

	public void Req_UnionNet_CheckJoinRequest(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_CheckJoinRequest = new UnionNetCheckJoinRequest();
		// Takes the same two arguments as the join request itself.
		m_Req_UnionNet_CheckJoinRequest.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_CheckJoinRequest()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_CheckJoinRequest;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_CheckJoinRequest;
		
		m_Req_UnionNet_CheckJoinRequest.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_CheckJoinRequest(ref int a_resultcode, ref string a_errormessage)
	{
		// The outcome of the check reaches the caller only through this enum and the ref values.
		if ( m_Req_UnionNet_CheckJoinRequest.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_CheckJoinRequest.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_CheckJoinRequest.ResultCode;
			a_errormessage = m_Req_UnionNet_CheckJoinRequest.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_CheckJoinRequest.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_CheckJoinRequest.ResultCode;
			a_errormessage = m_Req_UnionNet_CheckJoinRequest.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}
	
	//クランNET処理：フレンド中クランメンバーのリストを取得.
	private void Reset_UnionNet_GetFriendUserList()
	{
		// Clears the friend-list request at step end.
		m_Req_UnionNet_GetFriendUserList = null;
	}
	
	public void Req_UnionNet_GetFriendUserList(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_GetFriendUserList = new UnionNetGetFriendUserList();
		// Only result data and work data are needed; the list is chosen by the request type, not
		// by an extra argument.
		m_Req_UnionNet_GetFriendUserList.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_UnionNet_GetFriendUserList()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_GetFriendUserList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_GetFriendUserList;
		
		m_Req_UnionNet_GetFriendUserList.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_GetFriendUserList(ref int a_resultcode, ref string a_errormessage)
	{
		// While the list is loading, none of these checks is true and the method falls through to
		// ACTION.
		if ( m_Req_UnionNet_GetFriendUserList.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_GetFriendUserList.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_GetFriendUserList.ResultCode;
			a_errormessage = m_Req_UnionNet_GetFriendUserList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_GetFriendUserList.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_GetFriendUserList.ResultCode;
			a_errormessage = m_Req_UnionNet_GetFriendUserList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}

	//クランNET処理：名前を指定してクラン一覧を取得.
	private void Reset_UnionNet_GetUnionList()
	{
		// Clears the search request at step end.
		m_Req_UnionNet_GetUnionList = null;
	}
	
	public void Req_UnionNet_GetUnionList(CallBackResultData a_resultdata, UnionTool.UnionWorkData a_workdata, string a_name)
	{
		m_Req_NetMain = true;
		m_Req_UnionNet_GetUnionList = new UnionNetGetUnionList();
		// a_name is forwarded as given; an empty or null name is not rejected here.
		m_Req_UnionNet_GetUnionList.SetArgument(a_resultdata, a_workdata, a_name);
	}
	
	private void Start_UnionNet_GetUnionList()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UnionNet_GetUnionList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UnionNet_GetUnionList;
		
		// Sends the name stored by Req_UnionNet_GetUnionList; a second search needs a new Req_
		// call, since this object is cleared at step end.
		m_Req_UnionNet_GetUnionList.RequestWithArgument();
	}
	
	private eNetChkType Action_UnionNet_GetUnionList(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_UnionNet_GetUnionList.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_UnionNet_GetUnionList.ChkFailed() == true )
		{
			a_resultcode = m_Req_UnionNet_GetUnionList.ResultCode;
			a_errormessage = m_Req_UnionNet_GetUnionList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		if ( m_Req_UnionNet_GetUnionList.ChkError() == true )
		{
			a_resultcode = m_Req_UnionNet_GetUnionList.ResultCode;
			a_errormessage = m_Req_UnionNet_GetUnionList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		// Still waiting; the caller keeps polling until SUCCESS, FAILED or ERROR.
		return eNetChkType.ACTION;
	}
	#endregion
	
	#region ＜＜＜玄武堂NET処理＞＞＞

	//玄武堂NET処理：スレッド一覧を取得する.
	private void Reset_BbsNet_GetThreadList()
	{
		// Clears the thread-list request at step end, in the same way as the Union requests above.
		m_Req_BbsNet_GetThreadList = null;
	}
	
	public void Req_BbsNet_GetThreadList(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata)
	{
		m_Req_NetMain = true;
		m_Req_BbsNet_GetThreadList = new BbsNetGetThreadList();
		// Uses BbsTool.BbsWorkData instead of the Union work data, but follows the same Req_
		// pattern and raises the same flag.
		m_Req_BbsNet_GetThreadList.SetArgument(a_resultdata, a_workdata);
	}
	
	private void Start_BbsNet_GetThreadList()
	{
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_BbsNet_GetThreadList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_BbsNet_GetThreadList;
		
		// Both delegates are bound before sending, as in every other Start_ method.
		m_Req_BbsNet_GetThreadList.RequestWithArgument();
	}
	
	private eNetChkType Action_BbsNet_GetThreadList(ref int a_resultcode, ref string a_errormessage)
	{
		if ( m_Req_BbsNet_GetThreadList.ChkSuccess() == true )
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		if ( m_Req_BbsNet_GetThreadList.ChkFailed() == true )
		{
			a_resultcode = m_Req_BbsNet_GetThreadList.ResultCode;
			a_errormessage = m_Req_BbsNet_GetThreadList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		// Same order as the Union handlers: error is reported only after success and failure have
		// been ruled out.
		if ( m_Req_BbsNet_GetThreadList.ChkError() == true )
		{
			a_resultcode = m_Req_BbsNet_GetThreadList.ResultCode;
			a_errormessage = m_Req_BbsNet_GetThreadList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		return eNetChkType.ACTION;
	}
	
	//玄武堂NET処理：スレッドに紐づく書き込み一覧を取得する.
	private void Reset_BbsNet_GetWriteCommentList()
	{
		m_Req_BbsNet_GetWriteCommentList = null;
	}
	
	public void Req_BbsNet_GetWriteCommentList(CallBackResultData a_resultdata, BbsTool.BbsWorkData a_workdata
		, int a_data_listindex
		)
	{
		// Raises the same flag as every other Req_ method.
		m_Req_NetMain = true;
		m_Req_BbsNet_GetWriteCommentList = new BbsNetGetWriteCommentList();
		// Stores the result data, work data and thread index together; the index is not range
		// checked here, and nothing is sent by this call.
		m_Req_BbsNet_GetWriteCommentList.SetArgument(a_resultdata, a_workdata, a_data_listindex);
	}
	#endregion
}
