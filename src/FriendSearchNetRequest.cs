/*
 * Sends a friend request to one user, or with the mode flag off sends status 2 instead, and
 * reports the outcome into a caller-owned result object. SetArgument stores the target's work
 * data, the mode and the result, and resets the result, so it must run before RequestWithArgument.
 * DoRequest reads those stored values to build the call. Each outcome handler then clears them, so
 * one SetArgument serves one request.
 */
using LitJson;

public class FriendSearchNetRequest : NetBase
{
    class Param
    {
        public CallBackResultData m_ResultData;
        public FriendSearchTool.FriendSearchWorkData m_WorkData;
        public bool m_RequestMode = true;
        public Param(CallBackResultData a_resultdata, FriendSearchTool.FriendSearchWorkData a_workdata, bool a_requestmode)
        {
            m_ResultData = a_resultdata;
            m_WorkData = a_workdata;
            m_RequestMode = a_requestmode;

            m_ResultData.Reset();
        }
    };

    Param m_Param = null;


    public FriendSearchNetRequest()
    {
        m_Param = null;
    }

    public void SetArgument(CallBackResultData a_resultdata, FriendSearchTool.FriendSearchWorkData a_workdata, bool a_requestmode)
    {
        m_Param = new Param(a_resultdata, a_workdata, a_requestmode);
    }

    public void RequestWithArgument()
    {
        // A pending error page jump routes to Request_Error, so no friend request is sent.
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
        SetAction(HttpAdrData.GetCommonUrl() + "Friend/friendRequest");
        // If SetArgument was never called, only the action URL is set.
        if (m_Param != null)
        {
            AddParam("requestUserId", m_Param.m_WorkData.m_UserId);
            // Mode true maps to status 1 and false to status 2, both sent as strings.
            if (m_Param.m_RequestMode == true)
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
        // Dropping the stored values here means a repeat call without SetArgument sends no user
        // id.
        m_Param = null;
    }
    protected override void DoDidError(JsonData a_json)
    {
        if (m_Param != null)
        {
            // The server's code and message are copied to the result; issuccess stays unset.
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
        // On failure the result object is left untouched beyond its earlier reset.
        m_Param = null;
    }
};
