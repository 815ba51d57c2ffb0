/*
 * Runs a set of server requests for the UserInfo, BombDora, MagicStone and Expedition features
 * through one shared step machine. For each request, a public Req_ method creates the request
 * object, stores the caller's result data and work data on it, and sets m_Req_NetMain. A Start_
 * method then installs that request's Reset_ as m_CallBack_StepEnd and its Action_ as
 * m_CallBack_StepAction, and sends it with RequestWithArgument. The Action_ poll turns the
 * request's state into an eNetChkType and copies out its result code and message, and Reset_
 * clears the request field. Because the two callback fields are shared, starting one request
 * replaces the handlers of the one before it.
 */
using UnityEngine;

public partial class ComDisp2DDefaultCallBack
{
	//----------------------------------------------
	// リクエスト：UserInfoNet_FriendRequest
	//----------------------------------------------
	private void Reset_UserInfoNet_FriendRequest()
	{
		// Once the reference is cleared, a later Start_UserInfoNet_FriendRequest without a fresh
		// Req_ call would dereference null, so Req_ has to run again before each send.
		m_Req_UserInfoNet_FriendRequest = null;
	}
	
	//---------------------------------

	public void Req_UserInfoNet_FriendRequest(
		CallBackResultData a_resultdata,
		UserInfoTool.UserInfoWorkData a_workdata,
		bool a_requestmode
	)
	{
		// This only raises the shared flag and stores arguments. No network work happens here; the
		// request is sent later, when Start_UserInfoNet_FriendRequest calls RequestWithArgument.
		m_Req_NetMain = true;
		// A new object is made on every call. Calling Req_ again before the step starts replaces
		// the pending request in this field, so only the latest arguments are sent.
		m_Req_UserInfoNet_FriendRequest = new UserInfoNetFriendRequest();
		// a_requestmode is passed through unchanged. What true or false selects is decided inside
		// UserInfoNetFriendRequest, not in this class.
		m_Req_UserInfoNet_FriendRequest.SetArgument(
			a_resultdata,
			a_workdata,
			a_requestmode
		);
	}
	
	//---------------------------------
	
	private void Start_UserInfoNet_FriendRequest()
	{
		// Setting the field to null before += leaves each delegate with exactly one handler. The
		// previous request's Reset_ and Action_ are dropped instead of also being run.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UserInfoNet_FriendRequest;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UserInfoNet_FriendRequest;
		// This is sent last, after both handlers are in place. It relies on
		// Req_UserInfoNet_FriendRequest having stored a request since the last Reset_; otherwise
		// the field is null and this line throws NullReferenceException.
		m_Req_UserInfoNet_FriendRequest.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_UserInfoNet_FriendRequest(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// The checks run in the order success, failed, error, so the first match wins. For
		// example, a request that reports both success and error yields SUCCESS.
		if (m_Req_UserInfoNet_FriendRequest.ChkSuccess() == true)
		{
			// Success reports code 0 and an empty message, whatever the request object's
			// ResultCode holds.
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_UserInfoNet_FriendRequest.ChkFailed() == true)
		{
			// FAILED and ERROR both copy the request's own ResultCode and ErrorMessage into the
			// ref parameters. Only the returned enum tells the caller which of the two happened.
			a_resultcode = m_Req_UserInfoNet_FriendRequest.ResultCode;
			a_errormessage = m_Req_UserInfoNet_FriendRequest.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_UserInfoNet_FriendRequest.ChkError() == true)
		{
			a_resultcode = m_Req_UserInfoNet_FriendRequest.ResultCode;
			a_errormessage = m_Req_UserInfoNet_FriendRequest.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// None of the three checks held, so the ref parameters stay as the caller passed them and
		// ACTION is returned.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：UserInfoNet_FriendRelease
	//----------------------------------------------
	private void Reset_UserInfoNet_FriendRelease()
	{
		// This runs as m_CallBack_StepEnd once Start_UserInfoNet_FriendRelease has installed it.
		// It drops this class's reference to the finished request object.
		m_Req_UserInfoNet_FriendRelease = null;
	}
	
	//---------------------------------

	public void Req_UserInfoNet_FriendRelease(
		CallBackResultData a_resultdata,
		UserInfoTool.UserInfoWorkData a_workdata
	)
	{
		// Unlike FriendRequest, this request takes no mode flag, only the result data and the work
		// data.
		m_Req_NetMain = true;
		m_Req_UserInfoNet_FriendRelease = new UserInfoNetFriendRelease();
		// The arguments are kept on the request object, not on this class, so
		// Start_UserInfoNet_FriendRelease needs no parameters to send it.
		m_Req_UserInfoNet_FriendRelease.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_UserInfoNet_FriendRelease()
	{
		// This is the same handler swap as in the other Start_ methods: first null, then one +=,
		// so only the FriendRelease handlers remain registered.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UserInfoNet_FriendRelease;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UserInfoNet_FriendRelease;
		// This must come after the handlers are set. If Req_UserInfoNet_FriendRelease was not
		// called since the last Reset_, the field is null and this throws.
		m_Req_UserInfoNet_FriendRelease.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_UserInfoNet_FriendRelease(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// SUCCESS takes priority over FAILED and ERROR because it is tested first.
		if (m_Req_UserInfoNet_FriendRelease.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_UserInfoNet_FriendRelease.ChkFailed() == true)
		{
			// On failure the request's code and message go back through the ref parameters; on
			// success they are replaced by 0 and an empty string.
			a_resultcode = m_Req_UserInfoNet_FriendRelease.ResultCode;
			a_errormessage = m_Req_UserInfoNet_FriendRelease.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_UserInfoNet_FriendRelease.ChkError() == true)
		{
			a_resultcode = m_Req_UserInfoNet_FriendRelease.ResultCode;
			a_errormessage = m_Req_UserInfoNet_FriendRelease.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while the release request reports none of success, failure or error.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：UserInfoNet_SetUserComment
	//----------------------------------------------
	private void Reset_UserInfoNet_SetUserComment()
	{
		// Clearing this means each comment update needs its own Req_ call before its Start_ call.
		m_Req_UserInfoNet_SetUserComment = null;
	}
	
	//---------------------------------

	public void Req_UserInfoNet_SetUserComment(
		CallBackResultData a_resultdata,
		UserInfoTool.UserInfoWorkData a_workdata
	)
	{
		// The flag is set before the request exists. Both steps run together in this method, so
		// nothing sees the flag without a request in place.
		m_Req_NetMain = true;
		// Any earlier SetUserComment request still held here is replaced, not queued.
		m_Req_UserInfoNet_SetUserComment = new UserInfoNetSetUserComment();
		m_Req_UserInfoNet_SetUserComment.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_UserInfoNet_SetUserComment()
	{
		// Resetting both delegates discards whichever request's handlers were registered before.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UserInfoNet_SetUserComment;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UserInfoNet_SetUserComment;
		// The request is sent only after Reset_ and Action_ for SetUserComment are the registered
		// handlers.
		m_Req_UserInfoNet_SetUserComment.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_UserInfoNet_SetUserComment(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// The outcome checks run success first, then failed, then error.
		if (m_Req_UserInfoNet_SetUserComment.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_UserInfoNet_SetUserComment.ChkFailed() == true)
		{
			// The request's result code and message are passed out unchanged for the FAILED
			// outcome.
			a_resultcode = m_Req_UserInfoNet_SetUserComment.ResultCode;
			a_errormessage = m_Req_UserInfoNet_SetUserComment.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_UserInfoNet_SetUserComment.ChkError() == true)
		{
			a_resultcode = m_Req_UserInfoNet_SetUserComment.ResultCode;
			a_errormessage = m_Req_UserInfoNet_SetUserComment.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned when the comment request has no outcome yet by these three checks.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：UserInfoNet_ChangeName
	//----------------------------------------------
	private void Reset_UserInfoNet_ChangeName()
	{
		// This runs at step end and releases the name-change request object held by this field.
		m_Req_UserInfoNet_ChangeName = null;
	}
	
	//---------------------------------

	public void Req_UserInfoNet_ChangeName(
		CallBackResultData a_resultdata,
		UserInfoTool.UserInfoWorkData a_workdata,
		string a_username
	)
	{
		// Req_ only prepares the request; Start_UserInfoNet_ChangeName does the sending.
		m_Req_NetMain = true;
		// A fresh object per call means a second call before Start_ replaces both the request and
		// its a_username.
		m_Req_UserInfoNet_ChangeName = new UserInfoNetChangeName();
		// a_username is passed through as given; no length, empty or null check is done in this
		// method.
		m_Req_UserInfoNet_ChangeName.SetArgument(
			a_resultdata,
			a_workdata,
			a_username
		);
	}
	
	//---------------------------------
	
	private void Start_UserInfoNet_ChangeName()
	{
		// After these assignments only the ChangeName handlers are in the two shared delegates.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_UserInfoNet_ChangeName;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_UserInfoNet_ChangeName;
		// This throws if the field was cleared by Reset_ and Req_UserInfoNet_ChangeName was not
		// called again.
		m_Req_UserInfoNet_ChangeName.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_UserInfoNet_ChangeName(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// SUCCESS always reports code 0 and an empty message.
		if (m_Req_UserInfoNet_ChangeName.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_UserInfoNet_ChangeName.ChkFailed() == true)
		{
			// FAILED carries the request's ResultCode and ErrorMessage.
			a_resultcode = m_Req_UserInfoNet_ChangeName.ResultCode;
			a_errormessage = m_Req_UserInfoNet_ChangeName.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_UserInfoNet_ChangeName.ChkError() == true)
		{
			// ERROR carries the same two values as FAILED; only the returned enum differs.
			a_resultcode = m_Req_UserInfoNet_ChangeName.ResultCode;
			a_errormessage = m_Req_UserInfoNet_ChangeName.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// None of success, failed or error held.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：BombDoraNet_Cancel
	//----------------------------------------------
	private void Reset_BombDoraNet_Cancel()
	{
		// Clears the cancel request once the step ends.
		m_Req_BombDoraNet_Cancel = null;
	}
	
	//---------------------------------

	public void Req_BombDoraNet_Cancel(
		CallBackResultData a_resultdata,
		BombDoraTool.BombDoraWorkData a_workdata,
		int a_data_listindex
	)
	{
		// The shared flag is raised and the cancel request is built here; it is sent in
		// Start_BombDoraNet_Cancel.
		m_Req_NetMain = true;
		m_Req_BombDoraNet_Cancel = new BombDoraNetCancel();
		// a_data_listindex is handed to the request as is. No range check against the work data is
		// made in this method.
		m_Req_BombDoraNet_Cancel.SetArgument(
			a_resultdata,
			a_workdata,
			a_data_listindex
		);
	}
	
	//---------------------------------
	
	private void Start_BombDoraNet_Cancel()
	{
		// Registers only the cancel handlers, replacing any handlers left from another request.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_BombDoraNet_Cancel;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_BombDoraNet_Cancel;
		// This depends on Req_BombDoraNet_Cancel having stored a request first.
		m_Req_BombDoraNet_Cancel.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_BombDoraNet_Cancel(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// The order success, failed, error decides the result when more than one check holds.
		if (m_Req_BombDoraNet_Cancel.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_BombDoraNet_Cancel.ChkFailed() == true)
		{
			// The request's code and message are copied into the caller's ref parameters on
			// failure.
			a_resultcode = m_Req_BombDoraNet_Cancel.ResultCode;
			a_errormessage = m_Req_BombDoraNet_Cancel.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_BombDoraNet_Cancel.ChkError() == true)
		{
			a_resultcode = m_Req_BombDoraNet_Cancel.ResultCode;
			a_errormessage = m_Req_BombDoraNet_Cancel.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION means no outcome was detected on this poll.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：BombDoraNet_Create
	//----------------------------------------------
	private void Reset_BombDoraNet_Create()
	{
		// Clears the create request at step end, so a new Req_ call is needed before the next
		// Start_.
		m_Req_BombDoraNet_Create = null;
	}
	
	//---------------------------------

	public void Req_BombDoraNet_Create(
		CallBackResultData a_resultdata,
		BombDoraTool.BombDoraWorkData a_workdata,
		int a_data_listindex
	)
	{
		// Like Cancel and Finish, Create takes the work data plus a list index.
		m_Req_NetMain = true;
		m_Req_BombDoraNet_Create = new BombDoraNetCreate();
		// The index is stored with the request unchecked; it is used only when RequestWithArgument
		// runs.
		m_Req_BombDoraNet_Create.SetArgument(
			a_resultdata,
			a_workdata,
			a_data_listindex
		);
	}
	
	//---------------------------------
	
	private void Start_BombDoraNet_Create()
	{
		// The null-then-+= pattern keeps exactly one handler in each shared delegate.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_BombDoraNet_Create;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_BombDoraNet_Create;
		// The request is sent after its handlers are registered, so the step machine has a handler
		// to poll for this request.
		m_Req_BombDoraNet_Create.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_BombDoraNet_Create(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// SUCCESS returns code 0 and an empty string, not the request's own values.
		if (m_Req_BombDoraNet_Create.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_BombDoraNet_Create.ChkFailed() == true)
		{
			a_resultcode = m_Req_BombDoraNet_Create.ResultCode;
			a_errormessage = m_Req_BombDoraNet_Create.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_BombDoraNet_Create.ChkError() == true)
		{
			a_resultcode = m_Req_BombDoraNet_Create.ResultCode;
			a_errormessage = m_Req_BombDoraNet_Create.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while the create request shows no success, failure or error.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：BombDoraNet_Finish
	//----------------------------------------------
	private void Reset_BombDoraNet_Finish()
	{
		// Releases the finish request once the step ends.
		m_Req_BombDoraNet_Finish = null;
	}
	
	//---------------------------------

	public void Req_BombDoraNet_Finish(
		CallBackResultData a_resultdata,
		BombDoraTool.BombDoraWorkData a_workdata,
		int a_data_listindex
	)
	{
		// Calling this twice before Start_ keeps only the second request and index.
		m_Req_NetMain = true;
		m_Req_BombDoraNet_Finish = new BombDoraNetFinish();
		// a_data_listindex is passed through without validation here.
		m_Req_BombDoraNet_Finish.SetArgument(
			a_resultdata,
			a_workdata,
			a_data_listindex
		);
	}
	
	//---------------------------------
	
	private void Start_BombDoraNet_Finish()
	{
		// Replaces whatever handlers the previous request installed.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_BombDoraNet_Finish;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_BombDoraNet_Finish;
		// This throws NullReferenceException if no Req_BombDoraNet_Finish call has happened since
		// the last reset.
		m_Req_BombDoraNet_Finish.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_BombDoraNet_Finish(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// SUCCESS is checked first, so it wins over FAILED and ERROR.
		if (m_Req_BombDoraNet_Finish.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_BombDoraNet_Finish.ChkFailed() == true)
		{
			// On failure the request's code and message are passed back to the caller.
			a_resultcode = m_Req_BombDoraNet_Finish.ResultCode;
			a_errormessage = m_Req_BombDoraNet_Finish.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_BombDoraNet_Finish.ChkError() == true)
		{
			a_resultcode = m_Req_BombDoraNet_Finish.ResultCode;
			a_errormessage = m_Req_BombDoraNet_Finish.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned when no outcome check holds.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：BombDoraNet_GetData
	//----------------------------------------------
	private void Reset_BombDoraNet_GetData()
	{
		// Clears the data request when its step ends.
		m_Req_BombDoraNet_GetData = null;
	}
	
	//---------------------------------

	public void Req_BombDoraNet_GetData(
		CallBackResultData a_resultdata,
		BombDoraTool.BombDoraWorkData a_workdata
	)
	{
		// GetData takes no index, only the result data and the work data.
		m_Req_NetMain = true;
		m_Req_BombDoraNet_GetData = new BombDoraNetGetData();
		m_Req_BombDoraNet_GetData.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_BombDoraNet_GetData()
	{
		// Only the GetData handlers remain registered after these lines.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_BombDoraNet_GetData;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_BombDoraNet_GetData;
		// The request is sent once its handlers are in place.
		m_Req_BombDoraNet_GetData.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_BombDoraNet_GetData(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// Outcome order: success, failed, error; the first true check decides the result.
		if (m_Req_BombDoraNet_GetData.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_BombDoraNet_GetData.ChkFailed() == true)
		{
			a_resultcode = m_Req_BombDoraNet_GetData.ResultCode;
			a_errormessage = m_Req_BombDoraNet_GetData.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_BombDoraNet_GetData.ChkError() == true)
		{
			a_resultcode = m_Req_BombDoraNet_GetData.ResultCode;
			a_errormessage = m_Req_BombDoraNet_GetData.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while the GetData request shows no outcome.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：BombDoraNet_SlotMaxUp
	//----------------------------------------------
	private void Reset_BombDoraNet_SlotMaxUp()
	{
		// Clears the slot request at step end.
		m_Req_BombDoraNet_SlotMaxUp = null;
	}
	
	//---------------------------------

	public void Req_BombDoraNet_SlotMaxUp(
		CallBackResultData a_resultdata,
		BombDoraTool.BombDoraWorkData a_workdata
	)
	{
		// Raises the flag and prepares the request; nothing is sent until
		// Start_BombDoraNet_SlotMaxUp.
		m_Req_NetMain = true;
		m_Req_BombDoraNet_SlotMaxUp = new BombDoraNetSlotMaxUp();
		m_Req_BombDoraNet_SlotMaxUp.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_BombDoraNet_SlotMaxUp()
	{
		// The handler swap drops the previous request's step-end and poll handlers.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_BombDoraNet_SlotMaxUp;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_BombDoraNet_SlotMaxUp;
		// This requires a request stored by Req_BombDoraNet_SlotMaxUp since the last reset.
		m_Req_BombDoraNet_SlotMaxUp.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_BombDoraNet_SlotMaxUp(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// SUCCESS reports 0 and an empty message.
		if (m_Req_BombDoraNet_SlotMaxUp.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_BombDoraNet_SlotMaxUp.ChkFailed() == true)
		{
			a_resultcode = m_Req_BombDoraNet_SlotMaxUp.ResultCode;
			a_errormessage = m_Req_BombDoraNet_SlotMaxUp.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_BombDoraNet_SlotMaxUp.ChkError() == true)
		{
			a_resultcode = m_Req_BombDoraNet_SlotMaxUp.ResultCode;
			a_errormessage = m_Req_BombDoraNet_SlotMaxUp.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while none of the three checks holds.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：MagicStoneNet_GetMagicStoneDetail
	//----------------------------------------------
	private void Reset_MagicStoneNet_GetMagicStoneDetail()
	{
		// Releases the MagicStone detail request at step end.
		m_Req_MagicStoneNet_GetMagicStoneDetail = null;
	}
	
	//---------------------------------

	public void Req_MagicStoneNet_GetMagicStoneDetail(
		CallBackResultData a_resultdata,
		MagicStoneTool.MagicStoneWorkData a_workdata
	)
	{
		m_Req_NetMain = true;
		// A new request object replaces any earlier one still held in this field.
		m_Req_MagicStoneNet_GetMagicStoneDetail = new MagicStoneNetGetMagicStoneDetail();
		m_Req_MagicStoneNet_GetMagicStoneDetail.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_MagicStoneNet_GetMagicStoneDetail()
	{
		// Installs only the MagicStone handlers in the shared delegates.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_MagicStoneNet_GetMagicStoneDetail;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_MagicStoneNet_GetMagicStoneDetail;
		// The request is sent after both handlers are set.
		m_Req_MagicStoneNet_GetMagicStoneDetail.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_MagicStoneNet_GetMagicStoneDetail(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// Checks run success, failed, then error.
		if (m_Req_MagicStoneNet_GetMagicStoneDetail.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_MagicStoneNet_GetMagicStoneDetail.ChkFailed() == true)
		{
			// Failure passes the request's own code and message through the ref parameters.
			a_resultcode = m_Req_MagicStoneNet_GetMagicStoneDetail.ResultCode;
			a_errormessage = m_Req_MagicStoneNet_GetMagicStoneDetail.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_MagicStoneNet_GetMagicStoneDetail.ChkError() == true)
		{
			a_resultcode = m_Req_MagicStoneNet_GetMagicStoneDetail.ResultCode;
			a_errormessage = m_Req_MagicStoneNet_GetMagicStoneDetail.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned when no outcome is reported.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：ExpeditionNet_GetQuestList
	//----------------------------------------------
	private void Reset_ExpeditionNet_GetQuestList()
	{
		// Clears the quest-list request when the step ends.
		m_Req_ExpeditionNet_GetQuestList = null;
	}
	
	//---------------------------------

	public void Req_ExpeditionNet_GetQuestList(
		CallBackResultData a_resultdata,
		ExpeditionTool.ExpeditionWorkData a_workdata
	)
	{
		m_Req_NetMain = true;
		// Only the result data and the work data are stored; there is no index for this request.
		m_Req_ExpeditionNet_GetQuestList = new ExpeditionNetGetQuestList();
		m_Req_ExpeditionNet_GetQuestList.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_ExpeditionNet_GetQuestList()
	{
		// Previous handlers are discarded before the GetQuestList handlers are added.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_GetQuestList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ExpeditionNet_GetQuestList;
		// This throws if Req_ExpeditionNet_GetQuestList was not called after the last reset.
		m_Req_ExpeditionNet_GetQuestList.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_ExpeditionNet_GetQuestList(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// A request reporting success yields SUCCESS even if another check would also hold.
		if (m_Req_ExpeditionNet_GetQuestList.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_ExpeditionNet_GetQuestList.ChkFailed() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_GetQuestList.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetQuestList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_ExpeditionNet_GetQuestList.ChkError() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_GetQuestList.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetQuestList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while the quest-list request has no outcome.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：ExpeditionNet_GetExecuteQuestList
	//----------------------------------------------
	private void Reset_ExpeditionNet_GetExecuteQuestList()
	{
		// Releases the executing-quest list request at step end.
		m_Req_ExpeditionNet_GetExecuteQuestList = null;
	}
	
	//---------------------------------

	public void Req_ExpeditionNet_GetExecuteQuestList(
		CallBackResultData a_resultdata,
		ExpeditionTool.ExpeditionWorkData a_workdata
	)
	{
		m_Req_NetMain = true;
		// This replaces any earlier pending request of the same kind.
		m_Req_ExpeditionNet_GetExecuteQuestList = new ExpeditionNetGetExecuteQuestList();
		m_Req_ExpeditionNet_GetExecuteQuestList.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_ExpeditionNet_GetExecuteQuestList()
	{
		// Leaves exactly one handler in each shared delegate.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_GetExecuteQuestList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ExpeditionNet_GetExecuteQuestList;
		// The request is sent after its handlers are installed.
		m_Req_ExpeditionNet_GetExecuteQuestList.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_ExpeditionNet_GetExecuteQuestList(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// Success gives code 0 and an empty message.
		if (m_Req_ExpeditionNet_GetExecuteQuestList.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_ExpeditionNet_GetExecuteQuestList.ChkFailed() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_GetExecuteQuestList.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetExecuteQuestList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_ExpeditionNet_GetExecuteQuestList.ChkError() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_GetExecuteQuestList.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetExecuteQuestList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned when none of success, failure or error is reported.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：ExpeditionNet_GetResultQuestList
	//----------------------------------------------
	private void Reset_ExpeditionNet_GetResultQuestList()
	{
		// Clears the result-quest list request at step end.
		m_Req_ExpeditionNet_GetResultQuestList = null;
	}
	
	//---------------------------------

	public void Req_ExpeditionNet_GetResultQuestList(
		CallBackResultData a_resultdata,
		ExpeditionTool.ExpeditionWorkData a_workdata
	)
	{
		m_Req_NetMain = true;
		// A fresh request is made per call and stored for Start_ExpeditionNet_GetResultQuestList.
		m_Req_ExpeditionNet_GetResultQuestList = new ExpeditionNetGetResultQuestList();
		m_Req_ExpeditionNet_GetResultQuestList.SetArgument(
			a_resultdata,
			a_workdata
		);
	}
	
	//---------------------------------
	
	private void Start_ExpeditionNet_GetResultQuestList()
	{
		// Swaps in the GetResultQuestList handlers, dropping any earlier ones.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_GetResultQuestList;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ExpeditionNet_GetResultQuestList;
		// This needs a prior Req_ call, or the field is null here.
		m_Req_ExpeditionNet_GetResultQuestList.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_ExpeditionNet_GetResultQuestList(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// The checks are in priority order, success first.
		if (m_Req_ExpeditionNet_GetResultQuestList.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_ExpeditionNet_GetResultQuestList.ChkFailed() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_GetResultQuestList.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetResultQuestList.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_ExpeditionNet_GetResultQuestList.ChkError() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_GetResultQuestList.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_GetResultQuestList.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while no outcome check holds.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：ExpeditionNet_PreExecute
	//----------------------------------------------
	private void Reset_ExpeditionNet_PreExecute()
	{
		// Clears the pre-execute request once its step ends.
		m_Req_ExpeditionNet_PreExecute = null;
	}
	
	//---------------------------------

	public void Req_ExpeditionNet_PreExecute(
		CallBackResultData a_resultdata,
		ExpeditionTool.ExpeditionWorkData a_workdata,
		int a_data_listindex
	)
	{
		m_Req_NetMain = true;
		m_Req_ExpeditionNet_PreExecute = new ExpeditionNetPreExecute();
		// a_data_listindex is stored with the request without a range check in this method.
		m_Req_ExpeditionNet_PreExecute.SetArgument(
			a_resultdata,
			a_workdata,
			a_data_listindex
		);
	}
	
	//---------------------------------
	
	private void Start_ExpeditionNet_PreExecute()
	{
		// Only the PreExecute handlers stay registered after this.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_PreExecute;
		m_CallBack_StepAction = null;
		m_CallBack_StepAction += Action_ExpeditionNet_PreExecute;
		// The request is sent after the handlers, so the step machine can poll this request.
		m_Req_ExpeditionNet_PreExecute.RequestWithArgument();
	}
	
	//---------------------------------
	
	private eNetChkType Action_ExpeditionNet_PreExecute(
		ref int a_resultcode,
		ref string a_errormessage
	)
	{
		// SUCCESS is tested before FAILED and ERROR.
		if (m_Req_ExpeditionNet_PreExecute.ChkSuccess() == true)
		{
			a_resultcode = 0;
			a_errormessage = string.Empty;
			return eNetChkType.SUCCESS;
		}
		
		if (m_Req_ExpeditionNet_PreExecute.ChkFailed() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_PreExecute.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_PreExecute.ErrorMessage;
			return eNetChkType.FAILED;
		}
		
		if (m_Req_ExpeditionNet_PreExecute.ChkError() == true)
		{
			a_resultcode = m_Req_ExpeditionNet_PreExecute.ResultCode;
			a_errormessage = m_Req_ExpeditionNet_PreExecute.ErrorMessage;
			return eNetChkType.ERROR;
		}
		
		// ACTION is returned while the pre-execute request has no outcome.
		return eNetChkType.ACTION;
	}
	
	//----------------------------------------------
	// リクエスト：ExpeditionNet_Execute
	//----------------------------------------------
	private void Reset_ExpeditionNet_Execute()
	{
		// Releases the execute request at step end; the next run needs a new Req_ call.
		m_Req_ExpeditionNet_Execute = null;
	}
	
	//---------------------------------

	public void Req_ExpeditionNet_Execute(
		CallBackResultData a_resultdata,
		ExpeditionTool.ExpeditionWorkData a_workdata,
		int a_data_listindex
	)
	{
		// Raises the shared flag; the request is sent later by Start_ExpeditionNet_Execute.
		m_Req_NetMain = true;
		m_Req_ExpeditionNet_Execute = new ExpeditionNetExecute();
		// Like PreExecute, Execute receives the work data plus a list index, passed through
		// unchanged.
		m_Req_ExpeditionNet_Execute.SetArgument(
			a_resultdata,
			a_workdata,
			a_data_listindex
		);
	}
	
	//---------------------------------
	
	private void Start_ExpeditionNet_Execute()
	{
		// The null assignment drops the handlers left by the previous request.
		m_CallBack_StepEnd = null;
		m_CallBack_StepEnd += Reset_ExpeditionNet_Execute;
		m_CallBack_StepAction = null;
		// Action_ExpeditionNet_Execute becomes the only poll handler for this step.
		m_CallBack_StepAction += Action_ExpeditionNet_Execute;
		// This throws if Req_ExpeditionNet_Execute has not stored a request since the last reset.
		m_Req_ExpeditionNet_Execute.RequestWithArgument();
	}
}
