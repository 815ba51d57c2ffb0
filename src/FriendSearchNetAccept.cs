/*
 * Sends the approval or rejection of a pending friend request for one user and reports the outcome
 * into a result object the caller owns. SetArgument has to come before RequestWithArgument: it
 * stores the user's work data, the accept flag and the result object, and resets that result.
 * DoRequest builds the call from the stored values. The success, error and failure handlers each
 * write what they know into the result and then drop the stored values, so every request needs a
 * fresh SetArgument.
 */
using LitJson;

public class FriendSearchNetAccept : NetBase
{
    class Param
    {
        public CallBackResultData m_ResultData;
        public FriendSearchTool.FriendSearchWorkData m_WorkData;
        public bool m_AcceptMode = true;
        public Param(CallBackResultData a_resultdata, FriendSearchTool.FriendSearchWorkData a_workdata, bool a_accepttmode)
        {
            m_ResultData = a_resultdata;
            m_WorkData = a_workdata;
            m_AcceptMode = a_accepttmode;

            // The caller's result object is reset as soon as arguments are stored, before anything
            // is sent.
            m_ResultData.Reset();
        }
    };


    Param m_Param = null;

		
    public FriendSearchNetAccept()
    {
        m_Param = null;
    }

    public void SetArgument(CallBackResultData a_resultdata, FriendSearchTool.FriendSearchWorkData a_workdata, bool a_accepttmode)
    {
        m_Param = new Param(a_resultdata, a_workdata, a_accepttmode);
    }

    public void RequestWithArgument()
    {
        // While an error page jump is pending, Request_Error is used instead of sending the call.
        if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
        {
            Request();
        }
        else
        {
            Request_Error();
        }
    }

    protected override void DoRequest(params object[] a_args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "Friend/friendRequestApproval");
        // With no stored arguments, only the URL is set and no parameters are added.
        if (m_Param != null)
        {
            AddParam("approvalUserId", m_Param.m_WorkData.m_UserId);
            // m_AcceptMode true sends status 1 (accept) and false sends status 2.
            if (m_Param.m_AcceptMode == true)
            {
                AddParam("status", "1");
            }
            else
            {
                AddParam("status", "2");
            }
        }
	}
    protected override void DoDidSuccess(JsonData a_json)
    {
        if (m_Param != null)
        {
            m_Param.m_ResultData.issuccess = true;
            m_Param.m_ResultData.message = CallBackResultData.eMessage.None;
        }
        // Clearing the stored values after any outcome stops a later reply from writing into this
        // caller's result again.
        m_Param = null;
	}
    protected override void DoDidError(JsonData a_json)
    {
        if (m_Param != null)
        {
            // The error path records only the server's code and message, so issuccess keeps the
            // value Reset left.
            m_Param.m_ResultData.result_netresultcode = ResultCode;
            m_Param.m_ResultData.result_netresultmessage = ErrorMessage;
        }
        m_Param = null;
    }
    protected override void DoDidFailure()
    {
        if (m_Param != null)
        {
        }
        // Failure writes nothing, so the caller sees only the state Reset left.
        m_Param = null;
    }
};
