/*
 * Drives the network steps of the mail and union-making screens as a callback-based state machine.
 * Every request kind follows one four-part pattern: a public Req_ method builds a fresh request
 * object, hands it its arguments and raises m_Req_NetMain; a Start_ method points the shared
 * m_CallBack_StepEnd and m_CallBack_StepAction delegates at that kind's Reset_ and Action_ methods
 * and then sends the request; the Action_ method reports the outcome each time it is called; the
 * Reset_ method drops the request object. Because the request fields and the two delegates are
 * class state, Req_ must come before Start_ for the same kind, and only one kind's callbacks are
 * installed at a time.
 */
using UnityEngine;
using System.Collections.Generic;

//! 有限オートマトンごとのコールバック化
public partial class ComDisp2DDefaultCallBack
{
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailRecvBoxScrollOpenedにて利用
  public void Req_MailNet_LockMail(CallBackResultData       a_resultdata,
                                   MailTool.MailWorkData    a_workdata,
                                   bool                     a_recvlistmode,
                                   int                      a_data_listindex,
                                   bool                     a_lockflag)
  {
    // Raising m_Req_NetMain and storing a new MailNetLockMail are the only effects here; nothing
    // is sent yet, and any MailNetLockMail still held from an earlier call is replaced, not
    // reused.
    m_Req_NetMain = true;
    m_Req_MailNet_LockMail = new MailNetLockMail();
    // The receive-list mode, list index and lock flag are passed unchanged to SetArgument; this
    // method checks no range on a_data_listindex and no null on a_resultdata or a_workdata.
    m_Req_MailNet_LockMail.SetArgument(a_resultdata,
                                       a_workdata,
                                       a_recvlistmode,
                                       a_data_listindex,
                                       a_lockflag);
  }
  /// <summary>
  /// Requires Req_MailNet_LockMail to have run first, because m_Req_MailNet_LockMail is
  /// dereferenced at the end and a null field there throws NullReferenceException.
  /// </summary>
  private void Start_MailNet_LockMail()
  {
    // Setting the delegate to null before += leaves Reset_MailNet_LockMail as its only target, so
    // a reset handler left by an earlier request kind cannot also fire and clear an unrelated
    // field.
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_LockMail;

    // Same null-then-add step for the action delegate, so a caller invoking it gets only this
    // request's outcome and not a combined result from several handlers.
    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_LockMail;

    // Sending comes last, so both callbacks already point at this request by the time it is sent.
    m_Req_MailNet_LockMail.RequestWithArgument();
  }
  /// <summary>
  /// Maps the request's state onto eNetChkType and writes a code and message through the ref
  /// parameters. The checks run in the order success, failed, error, so the earliest true one wins;
  /// for example, if ChkFailed and ChkError were both true, the result is FAILED with the request's
  /// ResultCode.
  /// </summary>
  private eNetChkType Action_MailNet_LockMail(ref int     a_resultcode,
                                              ref string  a_errormessage)
  {
    if(m_Req_MailNet_LockMail.ChkSuccess() == true)
    {
      // On success the outputs are set to 0 and string.Empty rather than read from the request, so
      // callers get a fixed pair whatever ResultCode holds.
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_LockMail.ChkFailed() == true)
    {
      // Failed and error fill the same pair from the request; only the returned enum value tells
      // them apart.
      a_resultcode    = m_Req_MailNet_LockMail.ResultCode;
      a_errormessage  = m_Req_MailNet_LockMail.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_LockMail.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_LockMail.ResultCode;
      a_errormessage  = m_Req_MailNet_LockMail.ErrorMessage;
      return eNetChkType.ERROR;
    }
    // When none of the three checks holds, the ref parameters keep whatever the caller passed in,
    // since no branch above wrote to them.
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Installed as the step-end callback by Start_MailNet_LockMail. After it runs, calling
  /// Action_MailNet_LockMail again would throw on the null field, and Req_MailNet_LockMail must run
  /// again before Start_MailNet_LockMail can.
  /// </summary>
  private void Reset_MailNet_LockMail()
  {
    m_Req_MailNet_LockMail = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailSendBoxSendedにて利用
  public void Req_MailNet_SendMail(CallBackResultData       a_resultdata,
                                   MailTool.MailWorkData    a_workdata,
                                   string                   a_body,
                                   long                     a_userid)
  {
    // The body string and target user id go to a new MailNetSendMail; a second call before
    // Start_MailNet_SendMail replaces the first request, so only the latest arguments are sent.
    m_Req_NetMain = true;
    m_Req_MailNet_SendMail = new MailNetSendMail();
    m_Req_MailNet_SendMail.SetArgument(a_resultdata,
                                       a_workdata,
                                       a_body,
                                       a_userid);
  }
  /// <summary>
  /// Same order as the lock request: Reset_MailNet_SendMail and Action_MailNet_SendMail become the
  /// only delegate targets before the send, and a null m_Req_MailNet_SendMail here throws.
  /// </summary>
  private void Start_MailNet_SendMail()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_SendMail;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_SendMail;

    m_Req_MailNet_SendMail.RequestWithArgument();
  }
  /// <summary>
  /// Returns SUCCESS, FAILED or ERROR once the request reports one of them, and ACTION otherwise,
  /// with the ref outputs left untouched in that case.
  /// </summary>
  private eNetChkType Action_MailNet_SendMail(ref int     a_resultcode,
                                              ref string  a_errormessage)
  {
    if(m_Req_MailNet_SendMail.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_SendMail.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_SendMail.ResultCode;
      a_errormessage  = m_Req_MailNet_SendMail.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_SendMail.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_SendMail.ResultCode;
      a_errormessage  = m_Req_MailNet_SendMail.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Dropping the reference lets the request, with the body and work data it was given, be
  /// collected once nothing else refers to it.
  /// </summary>
  private void Reset_MailNet_SendMail()
  {
    m_Req_MailNet_SendMail = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailDeleteBoxScrollOpenedにて利用
  public void Req_MailNet_DeleteMail(CallBackResultData       a_resultdata,
                                     MailTool.MailWorkData    a_workdata,
                                     bool                     a_recvlistmode,
                                     List<int>                a_data_listindex_list)
  {
    // Takes a list of indices rather than the single index used for locking, so one request can
    // cover several entries; an empty or null list is passed on as is, with no check here.
    m_Req_NetMain = true;
    m_Req_MailNet_DeleteMail = new MailNetDeleteMail();
    m_Req_MailNet_DeleteMail.SetArgument(a_resultdata,
                                         a_workdata,
                                         a_recvlistmode,
                                         a_data_listindex_list);
  }
  /// <summary>
  /// Calling this while another kind's callbacks are installed replaces them, so that kind's Reset_
  /// no longer runs through the end delegate and its request field stays set.
  /// </summary>
  private void Start_MailNet_DeleteMail()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_DeleteMail;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_DeleteMail;

    m_Req_MailNet_DeleteMail.RequestWithArgument();
  }
  /// <summary>
  /// When ChkSuccess is true, the outputs become 0 and empty and ChkFailed and ChkError are never
  /// asked.
  /// </summary>
  private eNetChkType Action_MailNet_DeleteMail(ref int     a_resultcode,
                                                ref string  a_errormessage)
  {
    if(m_Req_MailNet_DeleteMail.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_DeleteMail.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_DeleteMail.ResultCode;
      a_errormessage  = m_Req_MailNet_DeleteMail.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_DeleteMail.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_DeleteMail.ResultCode;
      a_errormessage  = m_Req_MailNet_DeleteMail.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Clears only the delete request; the work data and index list it was given are still held by
  /// the caller.
  /// </summary>
  private void Reset_MailNet_DeleteMail()
  {
    m_Req_MailNet_DeleteMail = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailSendedOpenedにて利用
  public void Req_MailNet_GetRecvMailList(CallBackResultData       a_resultdata,
                                          MailTool.MailWorkData    a_workdata)
  {
    // Only the result data and work data are needed for the receive-list request; both go straight
    // to SetArgument.
    m_Req_NetMain = true;
    m_Req_MailNet_GetRecvMailList = new MailNetGetRecvMailList();
    m_Req_MailNet_GetRecvMailList.SetArgument(a_resultdata,
                                              a_workdata);
  }
  /// <summary>
  /// Like every Start_ method here, it assumes the matching Req_ method has just stored a non-null
  /// request and overwrites whichever callbacks were set before.
  /// </summary>
  private void Start_MailNet_GetRecvMailList()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_GetRecvMailList;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_GetRecvMailList;

    m_Req_MailNet_GetRecvMailList.RequestWithArgument();
  }
  /// <summary>
  /// A request that never reaches success, failure or error keeps returning ACTION on every call.
  /// </summary>
  private eNetChkType Action_MailNet_GetRecvMailList(ref int     a_resultcode,
                                                     ref string  a_errormessage)
  {
    if(m_Req_MailNet_GetRecvMailList.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_GetRecvMailList.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_GetRecvMailList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetRecvMailList.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_GetRecvMailList.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_GetRecvMailList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetRecvMailList.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Setting the field to null is all the end step does for this request kind.
  /// </summary>
  private void Reset_MailNet_GetRecvMailList()
  {
    m_Req_MailNet_GetRecvMailList = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailDeleteBoxOpenedにて利用
  //! MailSceneのChgSubStep_MailSendedOpenedにて利用
  public void Req_MailNet_GetSendMailList(CallBackResultData       a_resultdata,
                                          MailTool.MailWorkData    a_workdata)
  {
    // Same argument shape as the receive-list request, but it builds a MailNetGetSendMailList in
    // its own field, so storing one list request does not overwrite the other; the shared
    // delegates still let only one of them be started at a time.
    m_Req_NetMain = true;
    m_Req_MailNet_GetSendMailList = new MailNetGetSendMailList();
    m_Req_MailNet_GetSendMailList.SetArgument(a_resultdata,
                                              a_workdata);
  }
  /// <summary>
  /// The send-list request is sent only after its reset and action handlers have replaced any
  /// earlier ones.
  /// </summary>
  private void Start_MailNet_GetSendMailList()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_GetSendMailList;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_GetSendMailList;

    m_Req_MailNet_GetSendMailList.RequestWithArgument();
  }
  /// <summary>
  /// Result code 0 and an empty message are returned only on success; FAILED and ERROR copy the
  /// request's own values.
  /// </summary>
  private eNetChkType Action_MailNet_GetSendMailList(ref int     a_resultcode,
                                                     ref string  a_errormessage)
  {
    if(m_Req_MailNet_GetSendMailList.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_GetSendMailList.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_GetSendMailList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetSendMailList.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_GetSendMailList.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_GetSendMailList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetSendMailList.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// After this, m_Req_MailNet_GetSendMailList is null until the next Req_MailNet_GetSendMailList
  /// call.
  /// </summary>
  private void Reset_MailNet_GetSendMailList()
  {
    m_Req_MailNet_GetSendMailList = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailSendedBoxSendedにて利用
  public void Req_MailNet_GetFriendUserList(CallBackResultData       a_resultdata,
                                            MailTool.MailWorkData    a_workdata)
  {
    // Builds a MailNetGetFriendUserList from the result data and work data; like the other Req_
    // methods it sends nothing itself.
    m_Req_NetMain = true;
    m_Req_MailNet_GetFriendUserList = new MailNetGetFriendUserList();
    m_Req_MailNet_GetFriendUserList.SetArgument(a_resultdata,
                                                a_workdata);
  }
  /// <summary>
  /// Requires Req_MailNet_GetFriendUserList beforehand; the request field is read without a null
  /// check.
  /// </summary>
  private void Start_MailNet_GetFriendUserList()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_GetFriendUserList;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_GetFriendUserList;

    m_Req_MailNet_GetFriendUserList.RequestWithArgument();
  }
  /// <summary>
  /// Same precedence as the other action methods: success first, then failed, then error, and
  /// ACTION if none holds.
  /// </summary>
  private eNetChkType Action_MailNet_GetFriendUserList(ref int     a_resultcode,
                                                       ref string  a_errormessage)
  {
    if(m_Req_MailNet_GetFriendUserList.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_GetFriendUserList.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_GetFriendUserList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetFriendUserList.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_GetFriendUserList.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_GetFriendUserList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetFriendUserList.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Ends the friend-list request by releasing its object.
  /// </summary>
  private void Reset_MailNet_GetFriendUserList()
  {
    m_Req_MailNet_GetFriendUserList = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailSendedBoxSendedにて利用
  public void Req_MailNet_GetUnionUserList(CallBackResultData       a_resultdata,
                                           MailTool.MailWorkData    a_workdata)
  {
    // Stores a MailNetGetUnionUserList in its own field, so it does not overwrite a stored
    // friend-list request; they still share the two delegates once started.
    m_Req_NetMain = true;
    m_Req_MailNet_GetUnionUserList = new MailNetGetUnionUserList();
    m_Req_MailNet_GetUnionUserList.SetArgument(a_resultdata,
                                               a_workdata);
  }
  /// <summary>
  /// Replaces the step callbacks with the union user-list handlers, then sends.
  /// </summary>
  private void Start_MailNet_GetUnionUserList()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_GetUnionUserList;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_GetUnionUserList;

    m_Req_MailNet_GetUnionUserList.RequestWithArgument();
  }
  /// <summary>
  /// The ref outputs change only on success, failure or error; while the request reports none of
  /// these, they keep their incoming values.
  /// </summary>
  private eNetChkType Action_MailNet_GetUnionUserList(ref int     a_resultcode,
                                                      ref string  a_errormessage)
  {
    if(m_Req_MailNet_GetUnionUserList.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_GetUnionUserList.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_GetUnionUserList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetUnionUserList.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_GetUnionUserList.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_GetUnionUserList.ResultCode;
      a_errormessage  = m_Req_MailNet_GetUnionUserList.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the union user-list request.
  /// </summary>
  private void Reset_MailNet_GetUnionUserList()
  {
    m_Req_MailNet_GetUnionUserList = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailRecvBoxScrollOpenedにて利用
  public void Req_MailNet_Opened(CallBackResultData       a_resultdata,
                                 MailTool.MailWorkData    a_mailwork,
                                 List<int>                a_data_listindex)
  {
    // The index list is passed to SetArgument as given, so several entries can go in one request;
    // a_mailwork fills the same role as a_workdata in the other mail requests.
    m_Req_NetMain = true;
    m_Req_MailNet_Opened = new MailNetOpened();
    m_Req_MailNet_Opened.SetArgument(a_resultdata,
                                     a_mailwork,
                                     a_data_listindex);
  }
  /// <summary>
  /// Installs the handlers for this request and then sends it; Req_MailNet_Opened must come first.
  /// </summary>
  private void Start_MailNet_Opened()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_Opened;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_Opened;

    m_Req_MailNet_Opened.RequestWithArgument();
  }
  /// <summary>
  /// A success result always comes back as code 0 with an empty message, whatever the request
  /// holds.
  /// </summary>
  private eNetChkType Action_MailNet_Opened(ref int     a_resultcode,
                                            ref string  a_errormessage)
  {
    if(m_Req_MailNet_Opened.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_Opened.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_Opened.ResultCode;
      a_errormessage  = m_Req_MailNet_Opened.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_Opened.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_Opened.ResultCode;
      a_errormessage  = m_Req_MailNet_Opened.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Setting the field to null means a later Start_MailNet_Opened without a new Req_MailNet_Opened
  /// would throw.
  /// </summary>
  private void Reset_MailNet_Opened()
  {
    m_Req_MailNet_Opened = null;
  }
  //----------------------------------------------------------------------
  //! MailSceneのChgSubStep_MailOpenedGetRewardにて利用
  public void Req_MailNet_GetReward(CallBackResultData       a_resultdata,
                                    MailTool.MailWorkData    a_workdata,
                                    List<int>                a_data_listindex)
  {
    // Builds a MailNetGetReward with a list of indices, so several entries can be handled in one
    // request.
    m_Req_NetMain = true;
    m_Req_MailNet_GetReward = new MailNetGetReward();
    m_Req_MailNet_GetReward.SetArgument(a_resultdata,
                                        a_workdata,
                                        a_data_listindex);
  }
  /// <summary>
  /// Replaces both delegates with the reward handlers before sending, dropping those of whatever
  /// request ran last.
  /// </summary>
  private void Start_MailNet_GetReward()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MailNet_GetReward;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MailNet_GetReward;

    m_Req_MailNet_GetReward.RequestWithArgument();
  }
  /// <summary>
  /// FAILED and ERROR both copy ResultCode and ErrorMessage from the request; only the returned
  /// value differs.
  /// </summary>
  private eNetChkType Action_MailNet_GetReward(ref int     a_resultcode,
                                               ref string  a_errormessage)
  {
    if(m_Req_MailNet_GetReward.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MailNet_GetReward.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MailNet_GetReward.ResultCode;
      a_errormessage  = m_Req_MailNet_GetReward.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MailNet_GetReward.ChkError() == true)
    {
      a_resultcode    = m_Req_MailNet_GetReward.ResultCode;
      a_errormessage  = m_Req_MailNet_GetReward.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the reward request at the end of its step.
  /// </summary>
  private void Reset_MailNet_GetReward()
  {
    m_Req_MailNet_GetReward = null;
  }
  //----------------------------------------------------------------------
  //! MakeUnionSceneのChgSubStep_MakeUnionCreateScrollOpenedにて利用
  //! MakeUnionSceneのChgSubStep_MakeUnionBrowseScrollOpenedにて利用
  public void Req_MakeUnionNet_GetUnionId(CallBackResultData          a_resultdata,
                                          MakeUnionTool.MakeUnionWorkData   a_workdata)
  {
    // Uses MakeUnionTool.MakeUnionWorkData instead of the mail work data, but the flag, the field
    // and the callback handling follow the same pattern as the mail requests.
    m_Req_NetMain = true;
    m_Req_MakeUnionNet_GetUnionId = new MakeUnionNetGetUnionId();
    m_Req_MakeUnionNet_GetUnionId.SetArgument(a_resultdata,
                                              a_workdata);
  }
  /// <summary>
  /// Same null-then-add setup as the mail requests, so only the union-id handlers remain on the
  /// delegates.
  /// </summary>
  private void Start_MakeUnionNet_GetUnionId()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MakeUnionNet_GetUnionId;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MakeUnionNet_GetUnionId;

    m_Req_MakeUnionNet_GetUnionId.RequestWithArgument();
  }
  /// <summary>
  /// While the request reports none of success, failure or error, ACTION is returned and the
  /// outputs are left as the caller passed them.
  /// </summary>
  private eNetChkType Action_MakeUnionNet_GetUnionId(ref int     a_resultcode,
                                                     ref string  a_errormessage)
  {
    if(m_Req_MakeUnionNet_GetUnionId.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MakeUnionNet_GetUnionId.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_GetUnionId.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_GetUnionId.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MakeUnionNet_GetUnionId.ChkError() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_GetUnionId.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_GetUnionId.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the union-id request.
  /// </summary>
  private void Reset_MakeUnionNet_GetUnionId()
  {
    m_Req_MakeUnionNet_GetUnionId = null;
  }
  //----------------------------------------------------------------------
  //! MakeUnionSceneのChgSubStep_MakeUnionCreateOpenedにて利用
  //! MakeUnionSceneのChgSubStep_MakeUnionBrowseOpenedにて利用
  public void Req_MakeUnionNet_GetUnionList(CallBackResultData          a_resultdata,
                                            MakeUnionTool.MakeUnionWorkData   a_workdata,
                                            string                      a_name)
  {
    // a_name goes to SetArgument as given; a null or empty name is not screened here.
    m_Req_NetMain = true;
    m_Req_MakeUnionNet_GetUnionList = new MakeUnionNetGetUnionList();
    m_Req_MakeUnionNet_GetUnionList.SetArgument(a_resultdata,
                                                a_workdata,
                                                a_name);
  }
  /// <summary>
  /// The list request is sent only after both callbacks point at it.
  /// </summary>
  private void Start_MakeUnionNet_GetUnionList()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MakeUnionNet_GetUnionList;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MakeUnionNet_GetUnionList;

    m_Req_MakeUnionNet_GetUnionList.RequestWithArgument();
  }
  /// <summary>
  /// Success wins over failed and error because it is checked first; for example, with ChkSuccess
  /// true the code is 0 even if ResultCode holds another value.
  /// </summary>
  private eNetChkType Action_MakeUnionNet_GetUnionList(ref int     a_resultcode,
                                                       ref string  a_errormessage)
  {
    if(m_Req_MakeUnionNet_GetUnionList.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MakeUnionNet_GetUnionList.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_GetUnionList.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_GetUnionList.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MakeUnionNet_GetUnionList.ChkError() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_GetUnionList.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_GetUnionList.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the union-list request.
  /// </summary>
  private void Reset_MakeUnionNet_GetUnionList()
  {
    m_Req_MakeUnionNet_GetUnionList = null;
  }
  //----------------------------------------------------------------------
  //! MakeUnionSceneのChgSubStep_MakeUnionBrowseScrollOpenedにて利用
  public void Req_MakeUnionNet_GetJoinRequestUnionList(CallBackResultData               a_resultdata,
                                                         MakeUnionTool.MakeUnionWorkData    a_workdata)
  {
    // Needs only result data and work data; a new MakeUnionNetGetJoinRequestUnionList replaces any
    // stored one.
    m_Req_NetMain = true;
    m_Req_MakeUnionNet_GetJoinRequestUnionList = new MakeUnionNetGetJoinRequestUnionList();
    m_Req_MakeUnionNet_GetJoinRequestUnionList.SetArgument(a_resultdata,
                                                             a_workdata);
  }
  /// <summary>
  /// Throws if Req_MakeUnionNet_GetJoinRequestUnionList has not stored a request, since the field
  /// is dereferenced without a check.
  /// </summary>
  private void Start_MakeUnionNet_GetJoinRequestUnionList()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MakeUnionNet_GetJoinRequestUnionList;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MakeUnionNet_GetJoinRequestUnionList;

    m_Req_MakeUnionNet_GetJoinRequestUnionList.RequestWithArgument();
  }
  /// <summary>
  /// Gives the same three-way mapping as the other action methods, with ACTION when no outcome is
  /// set yet.
  /// </summary>
  private eNetChkType Action_MakeUnionNet_GetJoinRequestUnionList(ref int     a_resultcode,
                                                                    ref string  a_errormessage)
  {
    if(m_Req_MakeUnionNet_GetJoinRequestUnionList.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MakeUnionNet_GetJoinRequestUnionList.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_GetJoinRequestUnionList.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_GetJoinRequestUnionList.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MakeUnionNet_GetJoinRequestUnionList.ChkError() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_GetJoinRequestUnionList.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_GetJoinRequestUnionList.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the join-request list request.
  /// </summary>
  private void Reset_MakeUnionNet_GetJoinRequestUnionList()
  {
    m_Req_MakeUnionNet_GetJoinRequestUnionList = null;
  }
  //----------------------------------------------------------------------
  //! MakeUnionSceneのChgSubStep_MakeUnionCreateConformCreatedにて利用
  public void Req_MakeUnionNet_Create(CallBackResultData          a_resultdata,
                                      MakeUnionTool.MakeUnionWorkData   a_workdata,
                                      string                      a_unionname,
                                      string                      a_recruittext,
                                      UnionEmblemParam            a_unionemblemparam,
                                      bool                        a_isrecruit,
                                      bool                        a_isautojoin)
  {
    // Takes the most arguments of any request here: the union name, recruit text, emblem
    // parameters and the two flags all go to SetArgument in that order, with no checks in this
    // method.
    m_Req_NetMain = true;
    m_Req_MakeUnionNet_Create = new MakeUnionNetCreate();
    m_Req_MakeUnionNet_Create.SetArgument(a_resultdata,
                                          a_workdata,
                                          a_unionname,
                                          a_recruittext,
                                          a_unionemblemparam,
                                          a_isrecruit,
                                          a_isautojoin);
  }
  /// <summary>
  /// Replaces both step callbacks with the create handlers and then sends the create request.
  /// </summary>
  private void Start_MakeUnionNet_Create()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MakeUnionNet_Create;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MakeUnionNet_Create;

    m_Req_MakeUnionNet_Create.RequestWithArgument();
  }
  /// <summary>
  /// The result code and message reach the caller only through the ref parameters; the request
  /// object itself is cleared later by Reset_MakeUnionNet_Create.
  /// </summary>
  private eNetChkType Action_MakeUnionNet_Create(ref int     a_resultcode,
                                                 ref string  a_errormessage)
  {
    if(m_Req_MakeUnionNet_Create.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MakeUnionNet_Create.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_Create.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_Create.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MakeUnionNet_Create.ChkError() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_Create.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_Create.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the create request and with it the references to the name, text and emblem data it
  /// was given.
  /// </summary>
  private void Reset_MakeUnionNet_Create()
  {
    m_Req_MakeUnionNet_Create = null;
  }
  //----------------------------------------------------------------------
  //! MakeUnionSceneのChgSubStep_MakeUnionBrowseOpenedSendJoinRequestConformedからmsg_3
  public void Req_MakeUnionNet_JoinRequest(CallBackResultData          a_resultdata,
                                           MakeUnionTool.MakeUnionWorkData   a_workdata,
                                           int                         a_data_listindex)
  {
    // a_data_listindex is a single int here, unlike the index lists used by the mail open and
    // reward requests; it is passed on without a range check.
    m_Req_NetMain = true;
    m_Req_MakeUnionNet_JoinRequest = new MakeUnionNetJoinRequest();
    m_Req_MakeUnionNet_JoinRequest.SetArgument(a_resultdata,
                                               a_workdata,
                                               a_data_listindex);
  }
  /// <summary>
  /// Sends the join request after its handlers replace the previous ones; calling this twice sends
  /// the same stored request object twice.
  /// </summary>
  private void Start_MakeUnionNet_JoinRequest()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MakeUnionNet_JoinRequest;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MakeUnionNet_JoinRequest;

    m_Req_MakeUnionNet_JoinRequest.RequestWithArgument();
  }
  /// <summary>
  /// Outputs are written only when an outcome is set, in the order success, failed, error.
  /// </summary>
  private eNetChkType Action_MakeUnionNet_JoinRequest(ref int     a_resultcode,
                                                      ref string  a_errormessage)
  {
    if(m_Req_MakeUnionNet_JoinRequest.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MakeUnionNet_JoinRequest.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_JoinRequest.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_JoinRequest.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MakeUnionNet_JoinRequest.ChkError() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_JoinRequest.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_JoinRequest.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the join request.
  /// </summary>
  private void Reset_MakeUnionNet_JoinRequest()
  {
    m_Req_MakeUnionNet_JoinRequest = null;
  }
  //----------------------------------------------------------------------
  //! MakeUnionSceneのChgSubStep_MakeUnionBrowseOpenedCancelJoinRequestConformedからmsg_3
  public void Req_MakeUnionNet_JoinCancel(CallBackResultData          a_resultdata,
                                          MakeUnionTool.MakeUnionWorkData   a_workdata,
                                          int                         a_data_listindex)
  {
    // Shares its arguments with the join request but stores them in its own field, so storing a
    // cancel does not overwrite a stored join request.
    m_Req_NetMain = true;
    m_Req_MakeUnionNet_JoinCancel = new MakeUnionNetJoinCancel();
    m_Req_MakeUnionNet_JoinCancel.SetArgument(a_resultdata,
                                              a_workdata,
                                              a_data_listindex);
  }
  /// <summary>
  /// Like the other Start_ methods, it overwrites the shared delegates, so a join request started
  /// earlier no longer has its handlers installed.
  /// </summary>
  private void Start_MakeUnionNet_JoinCancel()
  {
    m_CallBack_StepEnd = null;
    m_CallBack_StepEnd += Reset_MakeUnionNet_JoinCancel;

    m_CallBack_StepAction = null;
    m_CallBack_StepAction += Action_MakeUnionNet_JoinCancel;

    m_Req_MakeUnionNet_JoinCancel.RequestWithArgument();
  }
  /// <summary>
  /// Maps the cancel request's state the same way as the join request, returning ACTION until an
  /// outcome is set.
  /// </summary>
  private eNetChkType Action_MakeUnionNet_JoinCancel(ref int     a_resultcode,
                                                     ref string  a_errormessage)
  {
    if(m_Req_MakeUnionNet_JoinCancel.ChkSuccess() == true)
    {
      a_resultcode    = 0;
      a_errormessage  = string.Empty;
      return eNetChkType.SUCCESS;
    }
    else
    if(m_Req_MakeUnionNet_JoinCancel.ChkFailed() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_JoinCancel.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_JoinCancel.ErrorMessage;
      return eNetChkType.FAILED;
    }
    else
    if(m_Req_MakeUnionNet_JoinCancel.ChkError() == true)
    {
      a_resultcode    = m_Req_MakeUnionNet_JoinCancel.ResultCode;
      a_errormessage  = m_Req_MakeUnionNet_JoinCancel.ErrorMessage;
      return eNetChkType.ERROR;
    }
    return eNetChkType.ACTION;
  }
  /// <summary>
  /// Releases the cancel request.
  /// </summary>
  private void Reset_MakeUnionNet_JoinCancel()
  {
    m_Req_MakeUnionNet_JoinCancel = null;
  }
  //----------------------------------------------------------------------
  private void Reset_UnionNet_GetMyUnionId()
  {
    // Sets m_Req_UnionNet_GetMyUnionId to null so its object can be collected; like the other
    // Reset_ methods it does nothing else.
    m_Req_UnionNet_GetMyUnionId = null;
  }
  //----------------------------------------------------------------------
}
