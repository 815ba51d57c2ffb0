public partial class ComDisp2DDefaultCallBack
{
    // Bbs_GetWriteCommentList;
    void Start_BbsNet_GetWriteCommentList()
    {
        // Both delegates are set to null before the handler is added, so each holds only this
        // operation's method. With a bare += the handler from an earlier step would stay attached
        // and also run when this step ends.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_BbsNet_GetWriteCommentList;

        // The polling delegate uses the same clear-then-add pattern, so the step loop reaches only
        // Action_BbsNet_GetWriteCommentList. A stale Action method from a previous request would
        // otherwise be invoked as well.
        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_BbsNet_GetWriteCommentList;

        // The request is sent only after both delegates point at this operation, so any polling
        // that follows already uses the matching handlers. The field must already hold a request
        // object with its arguments set; if it is null this call throws.
        m_Req_BbsNet_GetWriteCommentList.RequestWithArgument();
    }

    /// <summary>
    /// The step loop calls this repeatedly through m_CallBack_StepAction. Each call reports the
    /// request's current state, and the ref outputs are written only once the request has settled
    /// into success, failure or error.
    /// </summary>
    eNetChkType Action_BbsNet_GetWriteCommentList(ref int a_resultcode, ref string a_errormessage)
    {
        // Success is checked first, so it wins even if the request would also report failure or
        // error. On success the outputs are forced to 0 and an empty message rather than copied
        // from the request.
        if(m_Req_BbsNet_GetWriteCommentList.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        // On a failed result the request's own code and message are copied out unchanged. For
        // example, ResultCode 5 gives a_resultcode 5 and FAILED.
        if(m_Req_BbsNet_GetWriteCommentList.ChkFailed() == true) {
            a_resultcode = m_Req_BbsNet_GetWriteCommentList.ResultCode;
            a_errormessage = m_Req_BbsNet_GetWriteCommentList.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // Error is tested only after both success and failure are false. It copies the same
        // ResultCode and ErrorMessage fields but returns ERROR, so the caller can tell it apart
        // from FAILED.
        if (m_Req_BbsNet_GetWriteCommentList.ChkError() == true) {
            a_resultcode = m_Req_BbsNet_GetWriteCommentList.ResultCode;
            a_errormessage = m_Req_BbsNet_GetWriteCommentList.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // None of the three checks matched, so the request is still pending. The ref arguments
        // keep whatever the caller passed in, and the loop is expected to poll again.
        return eNetChkType.ACTION;
    }

    void Reset_BbsNet_SendWriteComment()
    {
        // Start_BbsNet_SendWriteComment installs this as the step-end handler. After it runs,
        // Start or Action for this operation would dereference null until
        // Req_BbsNet_SendWriteComment builds a new request.
        m_Req_BbsNet_SendWriteComment = null;
    }

    // Bbs_SendWriteComment;
    public void Req_BbsNet_SendWriteComment(CallBackResultData a_resultdata,
                                  BbsTool.BbsWorkData a_workdata,
                                  int a_data_listindex,
                                  string a_writecomment)
    {
        // The shared m_Req_NetMain flag is raised before the request object exists. None of the
        // methods here clear it again.
        m_Req_NetMain = true;

        // A fresh object replaces whatever the field held. An earlier send-comment request that
        // was never started is simply dropped.
        m_Req_BbsNet_SendWriteComment = new BbsNetSendWriteComment();
        // The four arguments are stored unchanged in their given order: result data, work data,
        // list index, comment text. The request is not sent until Start_BbsNet_SendWriteComment
        // calls RequestWithArgument.
        m_Req_BbsNet_SendWriteComment.SetArgument(a_resultdata, a_workdata, a_data_listindex, a_writecomment);
    }


    /// <summary>
    /// Req_BbsNet_SendWriteComment must run first, because this method sends the object it created.
    /// </summary>
    void Start_BbsNet_SendWriteComment()
    {
        // Clearing before adding leaves Reset_BbsNet_SendWriteComment as the only step-end
        // handler.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_BbsNet_SendWriteComment;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_BbsNet_SendWriteComment;

        // Sending happens last, after both delegates are in place, so the first poll reaches
        // Action_BbsNet_SendWriteComment.
        m_Req_BbsNet_SendWriteComment.RequestWithArgument();
    }

    /// <summary>
    /// This uses the same success, failed, error, pending ladder as the other Action methods. It
    /// reads only m_Req_BbsNet_SendWriteComment.
    /// </summary>
    eNetChkType Action_BbsNet_SendWriteComment(ref int a_resultcode, ref string a_errormessage)
    {
        // On success the result code is reported as 0 whatever the request itself holds.
        if(m_Req_BbsNet_SendWriteComment.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_BbsNet_SendWriteComment.ChkFailed() == true) {
            a_resultcode = m_Req_BbsNet_SendWriteComment.ResultCode;
            a_errormessage = m_Req_BbsNet_SendWriteComment.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // ERROR is reached only when neither ChkSuccess nor ChkFailed is true.
        if (m_Req_BbsNet_SendWriteComment.ChkError() == true) {
            a_resultcode = m_Req_BbsNet_SendWriteComment.ResultCode;
            a_errormessage = m_Req_BbsNet_SendWriteComment.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // While the send is pending, ACTION leaves the caller's code and message untouched.
        return eNetChkType.ACTION;
    }

    void Reset_BbsNet_CreateThread()
    {
        // Start_BbsNet_CreateThread installs this as the step-end handler. Clearing the reference
        // means the next thread creation must go through Req_BbsNet_CreateThread again.
        m_Req_BbsNet_CreateThread = null;
    }

    // Bbs_CreateThread;
    public void Req_BbsNet_CreateThread(CallBackResultData a_resultdata,
                                  BbsTool.BbsWorkData a_workdata,
                                  int a_data_listindex,
                                  string a_writecomment)
    {
        // The flag is set in the same way as for the other queued requests, before the request
        // object is built.
        m_Req_NetMain = true;

        // The new request takes the same four argument types as sending a comment, but through a
        // different request class.
        m_Req_BbsNet_CreateThread = new BbsNetCreateThread();
        // Result data, work data, list index and comment text are stored in that order for the
        // later RequestWithArgument call.
        m_Req_BbsNet_CreateThread.SetArgument(a_resultdata, a_workdata, a_data_listindex, a_writecomment);
    }


    void Start_BbsNet_CreateThread()
    {
        // The step-end delegate is replaced, not extended, so only Reset_BbsNet_CreateThread runs
        // when this step ends.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_BbsNet_CreateThread;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_BbsNet_CreateThread;

        // The delegates are bound before the request goes out. If Req_BbsNet_CreateThread was not
        // called first, this dereferences null.
        m_Req_BbsNet_CreateThread.RequestWithArgument();
    }

    /// <summary>
    /// Create-thread results map onto eNetChkType in the fixed order success, failed, error, with
    /// ACTION as the fallback.
    /// </summary>
    eNetChkType Action_BbsNet_CreateThread(ref int a_resultcode, ref string a_errormessage)
    {
        if(m_Req_BbsNet_CreateThread.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        // For example, a failed request with ResultCode 2 returns FAILED and sets a_resultcode to
        // 2.
        if(m_Req_BbsNet_CreateThread.ChkFailed() == true) {
            a_resultcode = m_Req_BbsNet_CreateThread.ResultCode;
            a_errormessage = m_Req_BbsNet_CreateThread.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_BbsNet_CreateThread.ChkError() == true) {
            a_resultcode = m_Req_BbsNet_CreateThread.ResultCode;
            a_errormessage = m_Req_BbsNet_CreateThread.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // ACTION means the request is still running; nothing is written to the outputs.
        return eNetChkType.ACTION;
    }


    void Reset_BbsNet_DeleteThread()
    {
        // Releasing the delete-thread request here means a stale request cannot be polled by a
        // later step.
        m_Req_BbsNet_DeleteThread = null;
    }

    // Bbs_DeleteThread;
    public void Req_BbsNet_DeleteThread(CallBackResultData a_resultdata,
                               BbsTool.BbsWorkData a_workdata,
                               int a_data_listindex)
    {
        // As with every Req method here, the shared flag is raised before the request object is
        // built.
        m_Req_NetMain = true;

        // Delete-thread takes only one list index and no comment text, so its SetArgument has
        // three parameters.
        m_Req_BbsNet_DeleteThread = new BbsNetDeleteThread();
        m_Req_BbsNet_DeleteThread.SetArgument(a_resultdata, a_workdata, a_data_listindex);
    }


    void Start_BbsNet_DeleteThread()
    {
        // Clearing and re-adding keeps exactly one step-end handler for the delete step.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_BbsNet_DeleteThread;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_BbsNet_DeleteThread;

        // Req_BbsNet_DeleteThread must have created the object sent here.
        m_Req_BbsNet_DeleteThread.RequestWithArgument();
    }

    eNetChkType Action_BbsNet_DeleteThread(ref int a_resultcode, ref string a_errormessage)
    {
        // Success takes priority: the code is reported as 0 and the message as empty.
        if(m_Req_BbsNet_DeleteThread.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_BbsNet_DeleteThread.ChkFailed() == true) {
            a_resultcode = m_Req_BbsNet_DeleteThread.ResultCode;
            a_errormessage = m_Req_BbsNet_DeleteThread.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // Error is reported only when the request is neither successful nor failed. It uses the
        // request's stored code and message.
        if (m_Req_BbsNet_DeleteThread.ChkError() == true) {
            a_resultcode = m_Req_BbsNet_DeleteThread.ResultCode;
            a_errormessage = m_Req_BbsNet_DeleteThread.ErrorMessage;

            return eNetChkType.ERROR;
        }
        return eNetChkType.ACTION;
    }


    void Reset_BbsNet_DeleteWriteComment()
    {
        // After this runs, m_Req_BbsNet_DeleteWriteComment is null until
        // Req_BbsNet_DeleteWriteComment is called again.
        m_Req_BbsNet_DeleteWriteComment = null;
    }

    // Bbs_DeleteWriteComment;
    public void Req_BbsNet_DeleteWriteComment(CallBackResultData a_resultdata,
                                     BbsTool.BbsWorkData a_workdata,
                                     int a_data_listindex_1,
                                     int a_data_listindex_2)
    {
        m_Req_NetMain = true;

        // Any earlier delete-comment request object held in the field is replaced.
        m_Req_BbsNet_DeleteWriteComment = new BbsNetDeleteWriteComment();
        // Both indexes are passed through in the given order, first then second. Swapping them at
        // the call site changes which values reach the request.
        m_Req_BbsNet_DeleteWriteComment.SetArgument(a_resultdata, a_workdata, a_data_listindex_1, a_data_listindex_2);
    }


    void Start_BbsNet_DeleteWriteComment()
    {
        // The step-end delegate is reduced to this operation's Reset method, so the previous
        // step's reset does not run again.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_BbsNet_DeleteWriteComment;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_BbsNet_DeleteWriteComment;

        // The request is sent after the handlers are bound, and the object must already carry its
        // arguments.
        m_Req_BbsNet_DeleteWriteComment.RequestWithArgument();
    }

    eNetChkType Action_BbsNet_DeleteWriteComment(ref int a_resultcode, ref string a_errormessage)
    {
        // The ladder checks success, then failure, then error. The first match decides the result.
        if(m_Req_BbsNet_DeleteWriteComment.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_BbsNet_DeleteWriteComment.ChkFailed() == true) {
            a_resultcode = m_Req_BbsNet_DeleteWriteComment.ResultCode;
            a_errormessage = m_Req_BbsNet_DeleteWriteComment.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_BbsNet_DeleteWriteComment.ChkError() == true) {
            a_resultcode = m_Req_BbsNet_DeleteWriteComment.ResultCode;
            a_errormessage = m_Req_BbsNet_DeleteWriteComment.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // ACTION is returned while the delete is pending, and the outputs stay as passed in.
        return eNetChkType.ACTION;
    }

    void Reset_OrganizeNet_LoadOrganize()
    {
        // Start_OrganizeNet_LoadOrganize registers this as the step-end handler, which frees the
        // load request once the step is over.
        m_Req_OrganizeNet_LoadOrganize = null;
    }

    // Organize_LoadOrganize;
    public void Req_OrganizeNet_LoadOrganize(CallBackResultData a_resultdata,
                                             OrganizeTool.OrganizeWorkData a_workdata)
    {
        // The flag is raised before building the load request, as in every Req method here.
        m_Req_NetMain = true;

        // The load request needs only result data and work data, with no indexes.
        m_Req_OrganizeNet_LoadOrganize = new OrganizeNetLoadOrganize();
        m_Req_OrganizeNet_LoadOrganize.SetArgument(a_resultdata, a_workdata);
    }


    void Start_OrganizeNet_LoadOrganize()
    {
        // Clear-then-add makes Reset_OrganizeNet_LoadOrganize the single end handler.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_OrganizeNet_LoadOrganize;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_OrganizeNet_LoadOrganize;

        // Start_OrganizeNet_LoadOrganize relies on Req_OrganizeNet_LoadOrganize having filled the
        // field; a null field throws here.
        m_Req_OrganizeNet_LoadOrganize.RequestWithArgument();
    }

    eNetChkType Action_OrganizeNet_LoadOrganize(ref int a_resultcode, ref string a_errormessage)
    {
        // On success the code is forced to 0 and the message to empty.
        if(m_Req_OrganizeNet_LoadOrganize.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_OrganizeNet_LoadOrganize.ChkFailed() == true) {
            a_resultcode = m_Req_OrganizeNet_LoadOrganize.ResultCode;
            a_errormessage = m_Req_OrganizeNet_LoadOrganize.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // Error reuses ResultCode and ErrorMessage but returns ERROR instead of FAILED.
        if (m_Req_OrganizeNet_LoadOrganize.ChkError() == true) {
            a_resultcode = m_Req_OrganizeNet_LoadOrganize.ResultCode;
            a_errormessage = m_Req_OrganizeNet_LoadOrganize.ErrorMessage;

            return eNetChkType.ERROR;
        }
        return eNetChkType.ACTION;
    }


    void Reset_OrganizeNet_SaveOrganize()
    {
        // After this, the save request is gone and Start_OrganizeNet_SaveOrganize cannot be called
        // until a new Req_OrganizeNet_SaveOrganize.
        m_Req_OrganizeNet_SaveOrganize = null;
    }

    // Organize_SaveOrganize;
    public void Req_OrganizeNet_SaveOrganize(CallBackResultData a_resultdata,
                                             OrganizeTool.OrganizeWorkData a_workdata,
                                             int a_pageindex,
                                             bool a_changecurrent)
    {
        // The flag is set before the save request is created.
        m_Req_NetMain = true;

        m_Req_OrganizeNet_SaveOrganize = new OrganizeNetSaveOrganize();
        // The page index and the a_changecurrent flag are forwarded after the work data, in that
        // order. Nothing here validates the page index range.
        m_Req_OrganizeNet_SaveOrganize.SetArgument(a_resultdata, a_workdata, a_pageindex, a_changecurrent);
    }


    void Start_OrganizeNet_SaveOrganize()
    {
        // Only the save-organize reset stays on the step-end delegate.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_OrganizeNet_SaveOrganize;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_OrganizeNet_SaveOrganize;

        // The request is sent once both delegates are bound to the save-organize methods.
        m_Req_OrganizeNet_SaveOrganize.RequestWithArgument();
    }

    eNetChkType Action_OrganizeNet_SaveOrganize(ref int a_resultcode, ref string a_errormessage)
    {
        // Success wins over failure or error; the outputs become 0 and an empty message.
        if(m_Req_OrganizeNet_SaveOrganize.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_OrganizeNet_SaveOrganize.ChkFailed() == true) {
            a_resultcode = m_Req_OrganizeNet_SaveOrganize.ResultCode;
            a_errormessage = m_Req_OrganizeNet_SaveOrganize.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_OrganizeNet_SaveOrganize.ChkError() == true) {
            a_resultcode = m_Req_OrganizeNet_SaveOrganize.ResultCode;
            a_errormessage = m_Req_OrganizeNet_SaveOrganize.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // ACTION means still saving, so the caller's ref values stay unchanged.
        return eNetChkType.ACTION;
    }


    void Reset_OrganizeNet_SaveOrganizeCurrent()
    {
        // Dropping this reference ends the save-current request's life after its step.
        m_Req_OrganizeNet_SaveOrganizeCurrent = null;
    }

    // Organize_SaveOrganizeCurrent;
    public void Req_OrganizeNet_SaveOrganizeCurrent(CallBackResultData a_resultdata,
                                                    OrganizeTool.OrganizeWorkData a_workdata)
    {
        m_Req_NetMain = true;

        // The save-current request takes only result data and work data, with no page index or
        // flag.
        m_Req_OrganizeNet_SaveOrganizeCurrent = new OrganizeNetSaveOrganizeCurrent();
        m_Req_OrganizeNet_SaveOrganizeCurrent.SetArgument(a_resultdata, a_workdata);
    }


    void Start_OrganizeNet_SaveOrganizeCurrent()
    {
        // The end delegate is cleared and set to this operation's reset alone.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_OrganizeNet_SaveOrganizeCurrent;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_OrganizeNet_SaveOrganizeCurrent;

        // The request is sent after the handlers are set, and only if
        // Req_OrganizeNet_SaveOrganizeCurrent created it.
        m_Req_OrganizeNet_SaveOrganizeCurrent.RequestWithArgument();
    }

    eNetChkType Action_OrganizeNet_SaveOrganizeCurrent(ref int a_resultcode, ref string a_errormessage)
    {
        // The ladder is the same as the other Action methods: success first, reporting 0 and an
        // empty message.
        if(m_Req_OrganizeNet_SaveOrganizeCurrent.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_OrganizeNet_SaveOrganizeCurrent.ChkFailed() == true) {
            a_resultcode = m_Req_OrganizeNet_SaveOrganizeCurrent.ResultCode;
            a_errormessage = m_Req_OrganizeNet_SaveOrganizeCurrent.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // ERROR is returned only after both success and failure are ruled out.
        if (m_Req_OrganizeNet_SaveOrganizeCurrent.ChkError() == true) {
            a_resultcode = m_Req_OrganizeNet_SaveOrganizeCurrent.ResultCode;
            a_errormessage = m_Req_OrganizeNet_SaveOrganizeCurrent.ErrorMessage;

            return eNetChkType.ERROR;
        }
        return eNetChkType.ACTION;
    }


    void Reset_OrganizeNet_LoadSupport()
    {
        // The load-support request is released when its step ends.
        m_Req_OrganizeNet_LoadSupport = null;
    }

    // Organize_LoadSupp;
    public void Req_OrganizeNet_LoadSupport(CallBackResultData a_resultdata,
                                            OrganizeTool.OrganizeWorkData a_workdata)
    {
        m_Req_NetMain = true;

        // A new load-support request replaces any earlier one left in the field.
        m_Req_OrganizeNet_LoadSupport = new OrganizeNetLoadSupport();
        m_Req_OrganizeNet_LoadSupport.SetArgument(a_resultdata, a_workdata);
    }


    void Start_OrganizeNet_LoadSupport()
    {
        // Clear-then-add keeps a single end handler for the load-support step.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_OrganizeNet_LoadSupport;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_OrganizeNet_LoadSupport;

        // This depends on Req_OrganizeNet_LoadSupport having run; otherwise the field is null.
        m_Req_OrganizeNet_LoadSupport.RequestWithArgument();
    }

    eNetChkType Action_OrganizeNet_LoadSupport(ref int a_resultcode, ref string a_errormessage)
    {
        // On success the request's own code is ignored and 0 is reported.
        if(m_Req_OrganizeNet_LoadSupport.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_OrganizeNet_LoadSupport.ChkFailed() == true) {
            a_resultcode = m_Req_OrganizeNet_LoadSupport.ResultCode;
            a_errormessage = m_Req_OrganizeNet_LoadSupport.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_OrganizeNet_LoadSupport.ChkError() == true) {
            a_resultcode = m_Req_OrganizeNet_LoadSupport.ResultCode;
            a_errormessage = m_Req_OrganizeNet_LoadSupport.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // The request is still pending; polling continues and the outputs are untouched.
        return eNetChkType.ACTION;
    }


    void Reset_OrganizeNet_SaveSupport()
    {
        // After the step ends the save-support request is released.
        m_Req_OrganizeNet_SaveSupport = null;
    }

    // Organize_SaveSupp;
    public void Req_OrganizeNet_SaveSupport(CallBackResultData a_resultdata,
                                            OrganizeTool.OrganizeWorkData a_workdata)
    {
        m_Req_NetMain = true;

        // This builds the save-support request with the same two arguments as loading support.
        m_Req_OrganizeNet_SaveSupport = new OrganizeNetSaveSupport();
        m_Req_OrganizeNet_SaveSupport.SetArgument(a_resultdata, a_workdata);
    }


    void Start_OrganizeNet_SaveSupport()
    {
        // Only Reset_OrganizeNet_SaveSupport stays attached to the step-end delegate.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_OrganizeNet_SaveSupport;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_OrganizeNet_SaveSupport;

        // The request is sent after the delegates are bound, so the next poll goes to
        // Action_OrganizeNet_SaveSupport.
        m_Req_OrganizeNet_SaveSupport.RequestWithArgument();
    }

    eNetChkType Action_OrganizeNet_SaveSupport(ref int a_resultcode, ref string a_errormessage)
    {
        // Success is checked before failure and error.
        if(m_Req_OrganizeNet_SaveSupport.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_OrganizeNet_SaveSupport.ChkFailed() == true) {
            a_resultcode = m_Req_OrganizeNet_SaveSupport.ResultCode;
            a_errormessage = m_Req_OrganizeNet_SaveSupport.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // The request's ResultCode and ErrorMessage are copied for ERROR, just as for FAILED.
        if (m_Req_OrganizeNet_SaveSupport.ChkError() == true) {
            a_resultcode = m_Req_OrganizeNet_SaveSupport.ResultCode;
            a_errormessage = m_Req_OrganizeNet_SaveSupport.ErrorMessage;

            return eNetChkType.ERROR;
        }
        return eNetChkType.ACTION;
    }

    void Reset_FriendSearchNet_Search()
    {
        // The search request is released when its step ends.
        m_Req_FriendSearchNet_Search = null;
    }

    // FriendSearch_Search;
    public void Req_FriendSearchNet_Search(CallBackResultData a_resultdata,
                                           FriendSearchTool.FriendSearchWorkData a_workdata)
    {
        m_Req_NetMain = true;

        // Each search call builds a new request object, so state from an earlier search is not
        // reused through this field.
        m_Req_FriendSearchNet_Search = new FriendSearchNetSearch();
        m_Req_FriendSearchNet_Search.SetArgument(a_resultdata, a_workdata);
    }


    void Start_FriendSearchNet_Search()
    {
        // The step-end delegate is cleared so no earlier reset runs together with this one.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_FriendSearchNet_Search;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_FriendSearchNet_Search;

        // Sending happens after binding; Req_FriendSearchNet_Search must have run first.
        m_Req_FriendSearchNet_Search.RequestWithArgument();
    }

    eNetChkType Action_FriendSearchNet_Search(ref int a_resultcode, ref string a_errormessage)
    {
        // On success the outputs are fixed to 0 and an empty message.
        if(m_Req_FriendSearchNet_Search.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_FriendSearchNet_Search.ChkFailed() == true) {
            a_resultcode = m_Req_FriendSearchNet_Search.ResultCode;
            a_errormessage = m_Req_FriendSearchNet_Search.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_FriendSearchNet_Search.ChkError() == true) {
            a_resultcode = m_Req_FriendSearchNet_Search.ResultCode;
            a_errormessage = m_Req_FriendSearchNet_Search.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // While the search is pending, ACTION keeps the loop polling.
        return eNetChkType.ACTION;
    }


    void Reset_FriendSearchNet_Request()
    {
        // After this, Start_FriendSearchNet_Request needs a new Req_FriendSearchNet_Request.
        m_Req_FriendSearchNet_Request = null;
    }

    // FriendSearch_Request;
    public void Req_FriendSearchNet_Request(CallBackResultData a_resultdata,
                                            FriendSearchTool.FriendSearchWorkData a_workdata,
                                            bool a_requestmode)
    {
        m_Req_NetMain = true;

        m_Req_FriendSearchNet_Request = new FriendSearchNetRequest();
        // The a_requestmode flag is forwarded after the work data, unchanged.
        m_Req_FriendSearchNet_Request.SetArgument(a_resultdata, a_workdata, a_requestmode);
    }


    void Start_FriendSearchNet_Request()
    {
        // The end delegate is reset to hold only this operation's reset.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_FriendSearchNet_Request;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_FriendSearchNet_Request;

        // The request goes out after both handlers are bound to the friend request methods.
        m_Req_FriendSearchNet_Request.RequestWithArgument();
    }

    eNetChkType Action_FriendSearchNet_Request(ref int a_resultcode, ref string a_errormessage)
    {
        // The same ladder applies: success first, then failed, then error.
        if(m_Req_FriendSearchNet_Request.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_FriendSearchNet_Request.ChkFailed() == true) {
            a_resultcode = m_Req_FriendSearchNet_Request.ResultCode;
            a_errormessage = m_Req_FriendSearchNet_Request.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_FriendSearchNet_Request.ChkError() == true) {
            a_resultcode = m_Req_FriendSearchNet_Request.ResultCode;
            a_errormessage = m_Req_FriendSearchNet_Request.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // ACTION leaves the caller's values in place while the request is pending.
        return eNetChkType.ACTION;
    }


    void Reset_FriendSearchNet_Accept()
    {
        // The accept request is released at the end of its step.
        m_Req_FriendSearchNet_Accept = null;
    }

    // FriendSearch_Accept;
    public void Req_FriendSearchNet_Accept(CallBackResultData a_resultdata,
                                           FriendSearchTool.FriendSearchWorkData a_workdata,
                                           bool a_accepttmode)
    {
        m_Req_NetMain = true;

        m_Req_FriendSearchNet_Accept = new FriendSearchNetAccept();
        // The a_accepttmode flag is passed through unchanged after the work data.
        m_Req_FriendSearchNet_Accept.SetArgument(a_resultdata, a_workdata, a_accepttmode);
    }


    void Start_FriendSearchNet_Accept()
    {
        // Clear-then-add leaves only Reset_FriendSearchNet_Accept on the end delegate.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_FriendSearchNet_Accept;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_FriendSearchNet_Accept;

        // Req_FriendSearchNet_Accept must precede this, since the field is dereferenced directly.
        m_Req_FriendSearchNet_Accept.RequestWithArgument();
    }

    eNetChkType Action_FriendSearchNet_Accept(ref int a_resultcode, ref string a_errormessage)
    {
        if(m_Req_FriendSearchNet_Accept.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_FriendSearchNet_Accept.ChkFailed() == true) {
            a_resultcode = m_Req_FriendSearchNet_Accept.ResultCode;
            a_errormessage = m_Req_FriendSearchNet_Accept.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // ERROR is returned with the request's code and message only after success and failure are
        // ruled out.
        if (m_Req_FriendSearchNet_Accept.ChkError() == true) {
            a_resultcode = m_Req_FriendSearchNet_Accept.ResultCode;
            a_errormessage = m_Req_FriendSearchNet_Accept.ErrorMessage;

            return eNetChkType.ERROR;
        }
        return eNetChkType.ACTION;
    }

    void Reset_UserInfoNet_GetUserData()
    {
        // The user-data request is released when its step ends.
        m_Req_UserInfoNet_GetUserData = null;
    }

    // UserInfo_Getting;
    public void Req_UserInfoNet_GetUserData(CallBackResultData a_resultdata,
                                            UserInfoTool.UserInfoWorkData a_workdata)
    {
        m_Req_NetMain = true;

        // The user-data request takes result data and a UserInfo work object, unlike the
        // FriendSearch requests.
        m_Req_UserInfoNet_GetUserData = new UserInfoNetGetUserData();
        m_Req_UserInfoNet_GetUserData.SetArgument(a_resultdata, a_workdata);
    }


    void Start_UserInfoNet_GetUserData()
    {
        // Only Reset_UserInfoNet_GetUserData remains on the end delegate.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_UserInfoNet_GetUserData;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_UserInfoNet_GetUserData;

        // The fetch is sent after the delegates are bound.
        m_Req_UserInfoNet_GetUserData.RequestWithArgument();
    }

    eNetChkType Action_UserInfoNet_GetUserData(ref int a_resultcode, ref string a_errormessage)
    {
        // Success reports 0 and an empty message regardless of the request's own code.
        if(m_Req_UserInfoNet_GetUserData.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_UserInfoNet_GetUserData.ChkFailed() == true) {
            a_resultcode = m_Req_UserInfoNet_GetUserData.ResultCode;
            a_errormessage = m_Req_UserInfoNet_GetUserData.ErrorMessage;

            return eNetChkType.FAILED;
        }
        if (m_Req_UserInfoNet_GetUserData.ChkError() == true) {
            a_resultcode = m_Req_UserInfoNet_GetUserData.ResultCode;
            a_errormessage = m_Req_UserInfoNet_GetUserData.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // The request is still pending; the outputs are not written.
        return eNetChkType.ACTION;
    }


    void Reset_UserInfoNet_FriendAccept()
    {
        // After this the friend-accept request is null until Req_UserInfoNet_FriendAccept runs
        // again.
        m_Req_UserInfoNet_FriendAccept = null;
    }

    // UserInfo_FriendAccept;
    public void Req_UserInfoNet_FriendAccept(CallBackResultData a_resultdata,
                                             UserInfoTool.UserInfoWorkData a_workdata,
                                             bool a_acceptmode)
    {
        m_Req_NetMain = true;

        m_Req_UserInfoNet_FriendAccept = new UserInfoNetFriendAccept();
        // The a_acceptmode flag is forwarded unchanged. Its meaning is decided inside the request
        // object, not here.
        m_Req_UserInfoNet_FriendAccept.SetArgument(a_resultdata, a_workdata, a_acceptmode);
    }


    void Start_UserInfoNet_FriendAccept()
    {
        // The end delegate is cleared so this step ends only with its own reset.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_UserInfoNet_FriendAccept;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_UserInfoNet_FriendAccept;

        // The request is sent last, once both delegates point at the friend-accept methods.
        m_Req_UserInfoNet_FriendAccept.RequestWithArgument();
    }

    eNetChkType Action_UserInfoNet_FriendAccept(ref int a_resultcode, ref string a_errormessage)
    {
        // Success has priority: code 0 and an empty message.
        if(m_Req_UserInfoNet_FriendAccept.ChkSuccess() == true) {
            a_resultcode = 0;
            a_errormessage = string.Empty;

            return eNetChkType.SUCCESS;
        }
        if(m_Req_UserInfoNet_FriendAccept.ChkFailed() == true) {
            a_resultcode = m_Req_UserInfoNet_FriendAccept.ResultCode;
            a_errormessage = m_Req_UserInfoNet_FriendAccept.ErrorMessage;

            return eNetChkType.FAILED;
        }
        // Error copies the stored code and message and returns ERROR.
        if (m_Req_UserInfoNet_FriendAccept.ChkError() == true) {
            a_resultcode = m_Req_UserInfoNet_FriendAccept.ResultCode;
            a_errormessage = m_Req_UserInfoNet_FriendAccept.ErrorMessage;

            return eNetChkType.ERROR;
        }
        // ACTION is the fallback while the accept request is still running, leaving the ref
        // arguments as the caller passed them.
        return eNetChkType.ACTION;
    }
}
