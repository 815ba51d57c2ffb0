/*
 * Runs a union information screen one frame at a time. A caller starts it with DispStart, then
 * calls ContMain every frame and ContGuiMain on the GUI pass until IsBusy reports it is done.
 * ContMain steps through a state machine that loads a UnionLayoutDataInfo, fetches data through
 * the callback object, shows the view, and then waits for requests. The public Req_ methods only
 * record a pending request. VIEW_ACTION serves at most one request per frame, running its dialog,
 * network or pop-up sub-flow, and then either goes back to the view or writes the outcome into the
 * caller's CallBackResultData and fades out. StartRequest and RequestFix open and close every
 * sub-flow, so the served request is cleared only when its flow ends.
 */
using System;

/// <summary>
/// It passes itself to the UnionLayoutDataInfo constructor in STEP_LOAD, together with the work
/// data, the layer and the touch manager it obtains from the callback.
/// </summary>
public class UnionDispInfo : ILayoutDataReturnButton, ILayoutDataWeaponAndChara, IUnionLayoutDataInfo, IUnionLayoutDataStateWindow, IUnionLayoutDataStateWindowRoot
{
    public const string s_MyClassName = "UnionDispInfo";

    //引数.
    private UnionTool.UnionWorkData m_WorkData;
    /// <summary>
    /// Result object passed to DispStart and owned by the caller. Exit paths fill issuccess,
    /// message and sometimes scenechange, so the caller can learn what happened after the screen
    /// closes. It may be null, and each write is guarded.
    /// </summary>
    private CallBackResultData m_ResultData;
    private ComDisp2DDefaultCallBack m_CallBack;
    /// <summary>
    /// Starts as NUM, but the constructor and SetLayer overwrite it. STEP_LOAD reads it when it
    /// creates the layout, and REQ_USERINFO_VIEW uses m_Layer + 1 to put the user info dialog one
    /// layer above this screen.
    /// </summary>
    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

    /// <summary>
    /// Dialog helper, built once in the constructor with STEP_DIALOGWAIT as its wait step. While
    /// STEP_DIALOGWAIT runs, it receives m_StepReq by reference each frame, so it can move on to
    /// the outcome step that was given when the dialog started.
    /// </summary>
    LayoutData_DialogStepManager<eStep> m_DialogWindow;
    //メイン.
    private LayoutDataStepManager<eStep> m_LayoutDataStepManager;
    /// <summary>
    /// m_Step is the step running now and m_StepReq is the step asked for. ContMain copies the
    /// request into m_Step at the start of its next call and resets m_SubStep to 0. Setting
    /// m_SubStepReq instead adds one to m_SubStep on the next call, so each sub-step gets a frame
    /// of its own.
    /// </summary>
    private eStep m_Step;
    private eStep m_StepReq;
    private int m_SubStep;
    private bool m_SubStepReq;
    /// <summary>
    /// Created in STEP_LOAD and released by EndStartClear or SetFinish. Every use checks for null,
    /// because SetLayer, SetMustDisableEvent, ContGuiMain and parts of ContMain can run before
    /// loading or after release.
    /// </summary>
    private UnionLayoutDataInfo m_LayoutData;
    /// <summary>
    /// Set once VIEW_START has shown the layout; REQ_RETURNBUTTON and EndStartClear clear it again.
    /// </summary>
    private bool m_DispLayout;

    //通信用.
    private CallBackResultData m_CallBackResultData_GetViewData = null;

    //終了処理.
    private string m_Exit_FadeKey = null;
    private int m_Exit_DelayCount = 0;
    /// <summary>
    /// Reset method of the request being served. StartRequest stores it and RequestFix calls it,
    /// then clears it.
    /// </summary>
    private Call_RequestFix m_Call_RequestFix = null;

    private delegate void Call_RequestFix();

    /// <summary>
    /// -1 means the own-state check in VIEW_ACTION has not run for the current view. It becomes 1
    /// when the shown union is the user's own union and 0 otherwise. STEP_INIT and a successful
    /// auto join (outside make-union mode) set it back to -1, so the check runs again.
    /// </summary>
    int m_MyUnionMode = -1;//UnionTool.s_MyUnionmode_xxx.

    //リクエスト.
    private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
    private Req_Bbs_Param m_Req_Bbs_Param = null;
    private Req_Search_Param m_Req_Search_Param = null;
    private Req_MemberList_Param m_Req_MemberList_Param = null;
    private Req_ApplyWaitList_Param m_Req_ApplyWaitList_Param = null;
    private Req_Option_Param m_Req_Option_Param = null;
    private Req_Osirase_Param m_Req_Osirase_Param = null;
    private Req_JoinOn_Param m_Req_JoinOn_Param = null;
    private Req_JoinOff_Param m_Req_JoinOff_Param = null;
    private Req_Pop_Param m_Req_Pop_Param = null;
    private Req_UnionKicked_Param m_Req_UnionKicked_Param = null;
    private Req_NotFond_Param m_Req_NotFond_Param = null;
    private Req_UserInfo_Param m_Req_UserInfo_Param = null;

    //データクラス.
    private class Req_ReturnButton_Param
    {
        public Req_ReturnButton_Param()
        {
        }
    }
    private class Req_Bbs_Param
    {
        public long m_UnionId = -1;
        public Req_Bbs_Param(long a_unionid)
        {
            m_UnionId = a_unionid;
        }
    }
    private class Req_Search_Param
    {
        public Req_Search_Param()
        {
        }
    }
    private class Req_MemberList_Param
    {
        public long m_UnionId = -1;
        public Req_MemberList_Param(long a_unionid)
        {
            m_UnionId = a_unionid;
        }
    }
    private class Req_ApplyWaitList_Param
    {
        public long m_UnionId = -1;
        public Req_ApplyWaitList_Param(long a_unionid)
        {
            m_UnionId = a_unionid;
        }
    }
    private class Req_Option_Param
    {
        public long m_UnionId = -1;
        public Req_Option_Param(long a_unionid)
        {
            m_UnionId = a_unionid;
        }
    }
    private class Req_Osirase_Param
    {
        public CallBackResultData m_ResultData;
        public string m_Text;
        public Req_Osirase_Param(CallBackResultData a_resultdata, string a_text)
        {
            m_ResultData = a_resultdata;
            m_Text = a_text;
        }
    }
    private class Req_JoinOn_Param
    {
        public CallBackResultData m_ResultData;
        public long m_UnionId = -1;
        public string m_UnionName;
        public Req_JoinOn_Param(CallBackResultData a_resultdata, long a_unionid, string a_unionname)
        {
            m_ResultData = a_resultdata;
            m_UnionId = a_unionid;
            m_UnionName = a_unionname;
        }
    }
    private class Req_JoinOff_Param
    {
        public CallBackResultData m_ResultData;
        public long m_UnionId = -1;
        public string m_UnionName;
        public Req_JoinOff_Param(CallBackResultData a_resultdata, long a_unionid, string a_unionname)
        {
            m_ResultData = a_resultdata;
            m_UnionId = a_unionid;
            m_UnionName = a_unionname;
        }
    }
    private class Req_Pop_Param
    {
        public CallBackResultData m_ResultData;
        public int m_Data_ListIndex = -1;
        public Req_Pop_Param(CallBackResultData a_resultdata, int a_data_listindex)
        {
            m_ResultData = a_resultdata;
            m_Data_ListIndex = a_data_listindex;
        }
    }
    private class Req_UnionKicked_Param
    {
        public Req_UnionKicked_Param()
        {
        }
    }
    private class Req_NotFond_Param
    {
        public string m_Message;
        public Req_NotFond_Param(string a_message)
        {
            m_Message = a_message;
        }
    }
    private class Req_UserInfo_Param
    {
        public long m_UserId = -1;
        public Req_UserInfo_Param(long a_userid)
        {
            m_UserId = a_userid;
        }
    }

    /// <summary>
    /// STEP_ values handle exit, dialog waiting, layout waiting, loading and init. VIEW_ values
    /// fetch and show the view. REQ_ values are the sub-flows of each request and usually end in a
    /// _VIEW_END, _NET_END or _OK step that calls RequestFix.
    /// </summary>
    private enum eStep
    {
        NONE = 0,

        STEP_EXITSTART,
        STEP_EXITWAIT,

        STEP_DIALOGWAIT,

        STEP_LAYOUTACTION,

        STEP_LOAD,
        STEP_INIT,

        VIEW_START,
        VIEW_ACTION,

        REQ_RETURNBUTTON,
        REQ_BBS,
        REQ_SEARCH,
        REQ_APPLYWAITLIST,
        REQ_OPTION,
        REQ_OPTION_VIEW,
        REQ_OPTION_VIEW_END,
        REQ_OSIRASE,
        REQ_OSIRASE_OK,
        REQ_OSIRASE_CANCEL,
        REQ_OSIRASE_NET,
        REQ_OSIRASE_NET_END,
        REQ_JOINON,
        REQ_JOINON_YES,
        REQ_JOINON_NO,
        REQ_JOINON_NET,
        REQ_JOINON_NET_END,
        REQ_JOINON_NET_OK,
        REQ_JOINOFF,
        REQ_JOINOFF_YES,
        REQ_JOINOFF_NO,
        REQ_JOINOFF_NET,
        REQ_JOINOFF_NET_END,
        REQ_JOINOFF_NET_OK,
        REQ_POP,
        REQ_POP_VIEW,
        REQ_POP_VIEW_END,
        REQ_UNIONKICKED,
        REQ_UNIONKICKED_OK,
        REQ_NOTFOUND,
        REQ_NOTFOUND_OK,
        REQ_USERINFO,
        REQ_USERINFO_VIEW,
        REQ_USERINFO_VIEW_END,


        NUM,
    };


    //================

    public UnionDispInfo(UnionTool.UnionWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
    {
        m_WorkData = a_workdata;
        m_CallBack = a_callback;
        m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);

        m_Layer = a_layer;

        m_LayoutData = null;
        m_LayoutDataStepManager = null;

        m_Step = eStep.NONE;
        m_StepReq = eStep.NONE;
        m_SubStep = 0;
        m_SubStepReq = false;

        m_Exit_FadeKey = null;
        m_Exit_DelayCount = 0;


        // Runs last, so a new instance starts with no layout, no result link and no pending
        // requests.
        EndStartClear();
    }

    //================

    eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
    {
        // Turns off layout input while the sub-flow runs; VIEW_ACTION sub-step 0 turns it back on.
        // Setting the field to null before += leaves exactly one reset callback stored.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }
        m_Call_RequestFix = null;
        m_Call_RequestFix += a_callback;
        return a_step_to;
    }

    /// <summary>
    /// Closes a sub-flow. Input stays off, the stored reset clears the served request so the same
    /// Req_ method can queue it again, and the target step comes back for assignment to m_StepReq.
    /// The delegate is called without a null check, so this must follow a StartRequest.
    /// </summary>
    eStep RequestFix(eStep a_step_to)
    {
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }
        m_Call_RequestFix();
        m_Call_RequestFix = null;
        return a_step_to;
    }

    //================

    public void Req_PlaySound(CallBackSoundData a_sounddata)
    {
        m_CallBack.PlaySound(a_sounddata);
    }

    void Req_ReturnButton_Reset()
    {
        m_Req_ReturnButton_Param = null;
    }

    public void Req_ReturnButton()
    {
        if (m_Req_ReturnButton_Param == null)
        {
            m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
        }
    }

    void Req_Bbs_Reset()
    {
        m_Req_Bbs_Param = null;
    }

    /// <summary>
    /// Each public Req_ method keeps the first request it gets: while its slot is non-null, repeat
    /// calls are ignored. For example, Req_Bbs(5) followed by Req_Bbs(7) before VIEW_ACTION serves
    /// it leaves union id 5.
    /// </summary>
    public void Req_Bbs(long a_unionid)
    {
        if (m_Req_Bbs_Param == null)
        {
            m_Req_Bbs_Param = new Req_Bbs_Param(a_unionid);
        }
    }

    void Req_Search_Reset()
    {
        m_Req_Search_Param = null;
    }

    public void Req_Search()
    {
        if (m_Req_Search_Param == null)
        {
            m_Req_Search_Param = new Req_Search_Param();
        }
    }

    void Req_MemberList_Reset()
    {
        m_Req_MemberList_Param = null;
    }

    public void Req_MemberList(long a_unionid)
    {
        if (m_Req_MemberList_Param == null)
        {
            m_Req_MemberList_Param = new Req_MemberList_Param(a_unionid);
        }
    }

    void Req_ApplyWaitList_Reset()
    {
        m_Req_ApplyWaitList_Param = null;
    }

    public void Req_ApplyWaitList(long a_unionid)
    {
        if (m_Req_ApplyWaitList_Param == null)
        {
            m_Req_ApplyWaitList_Param = new Req_ApplyWaitList_Param(a_unionid);
        }
    }

    void Req_Option_Reset()
    {
        m_Req_Option_Param = null;
    }

    public void Req_Option(long a_unionid)
    {
        if (m_Req_Option_Param == null)
        {
            m_Req_Option_Param = new Req_Option_Param(a_unionid);
        }
    }

    void Req_Osirase_Reset()
    {
        m_Req_Osirase_Param = null;
    }

    public void Req_Osirase()
    {
        if (m_Req_Osirase_Param == null)
        {
            // The notice text is taken from the work data when the request is made, not when the
            // input dialog opens.
            string message = m_WorkData.m_OsiraseText;
            m_Req_Osirase_Param = new Req_Osirase_Param(new CallBackResultData(), message);
        }
    }

    void Req_JoinOn_Reset()
    {
        m_Req_JoinOn_Param = null;
    }

    public void Req_JoinOn(long a_unionid, string a_unionname)
    {
        if (m_Req_JoinOn_Param == null)
        {
            m_Req_JoinOn_Param = new Req_JoinOn_Param(new CallBackResultData(), a_unionid, a_unionname);
        }
    }

    void Req_JoinOff_Reset()
    {
        m_Req_JoinOff_Param = null;
    }

    public void Req_JoinOff(long a_unionid, string a_unionname)
    {
        if (m_Req_JoinOff_Param == null)
        {
            m_Req_JoinOff_Param = new Req_JoinOff_Param(new CallBackResultData(), a_unionid, a_unionname);
        }
    }

    void Req_Pop_Reset()
    {
        m_Req_Pop_Param = null;
    }

    public void Req_Pop(int a_data_listindex)
    {
        if (m_Req_Pop_Param == null)
        {
            m_Req_Pop_Param = new Req_Pop_Param(new CallBackResultData(), a_data_listindex);
        }
    }

    void Req_UnionKicked_Reset()
    {
        m_Req_UnionKicked_Param = null;
    }

    public void Req_UnionKicked()
    {
        if (m_Req_UnionKicked_Param == null)
        {
            m_Req_UnionKicked_Param = new Req_UnionKicked_Param();
        }
    }

    void Req_NotFond_Reset()
    {
        m_Req_NotFond_Param = null;
    }

    public void Req_NotFond(string a_message)
    {
        if (m_Req_NotFond_Param == null)
        {
            m_Req_NotFond_Param = new Req_NotFond_Param(a_message);
        }
    }

    void Req_UserInfo_Reset()
    {
        m_Req_UserInfo_Param = null;
    }

    public void Req_UserInfo(long a_userid)
    {
        if (m_Req_UserInfo_Param == null)
        {
            m_Req_UserInfo_Param = new Req_UserInfo_Param(a_userid);
        }
    }

    //================

    public void InitStart()
    {
    }

    /// <summary>
    /// Releases the layout and the step manager but leaves m_Step, m_StepReq and the request slots
    /// as they are, unlike EndStartClear.
    /// </summary>
    public void SetFinish()
    {
        if (m_LayoutData != null)
        {
            m_LayoutData.SetFinish();
            m_LayoutData = null;
        }
        m_LayoutDataStepManager = null;
    }

    /// <summary>
    /// Puts the screen back into its blank state. It clears the shown flag, the caller's result
    /// link and the pending reset callback, finishes the layout, and clears every request slot, so
    /// requests left over from one display don't carry into the next DispStart.
    /// </summary>
    void EndStartClear()
    {
        m_DispLayout = false;
        m_ResultData = null;
        m_Call_RequestFix = null;
        if (m_LayoutData != null)
        {
            m_LayoutData.SetFinish();
            m_LayoutData = null;
        }
        m_LayoutDataStepManager = null;
        Req_ReturnButton_Reset();
        Req_Bbs_Reset();
        Req_Search_Reset();
        Req_MemberList_Reset();
        Req_ApplyWaitList_Reset();
        Req_Option_Reset();
        Req_Osirase_Reset();
        Req_JoinOn_Reset();
        Req_JoinOff_Reset();
        Req_Pop_Reset();
        Req_UnionKicked_Reset();
        Req_NotFond_Reset();
        Req_UserInfo_Reset();
    }

    /// <summary>
    /// Forwarded only when a layout exists. The flag isn't stored, so a call made before STEP_LOAD
    /// doesn't reach the layout created later.
    /// </summary>
    public void SetMustDisableEvent(bool a_flag)
    {
        //描画優先順が変わった(macbookでリソースを読み込んでいる途中に操作できてしまう)対応です.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetMustDisableEvent(a_flag);
        }
    }

    /// <summary>
    /// Stored as well as forwarded, so a layout created later in STEP_LOAD also gets the new layer.
    /// </summary>
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        //描画優先順が変わった対応です.
        m_Layer = a_layer;
        if (m_LayoutData != null)
        {
            m_LayoutData.SetLayer(a_layer);
        }
    }

    /// <summary>
    /// Accepted only when nothing is running or requested; otherwise it returns false and the
    /// running display keeps its own result object. On success, STEP_LOAD starts on the next
    /// ContMain.
    /// </summary>
    public bool DispStart(CallBackResultData a_resultdata)
    {
        if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
        {
            m_StepReq = eStep.STEP_LOAD;
            EndStartClear();
            m_ResultData = a_resultdata;
            return true;
        }
        return false;
    }

    /// <summary>
    /// With a_complete_stop false, the screen counts as done once it reaches STEP_EXITWAIT, while
    /// the layout may still be disabling. With true, the caller waits until the step is back to
    /// NONE.
    /// </summary>
    public bool IsBusy(bool a_complete_stop)
    {
        if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
        {
            return false;
        }
        if (m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false)
        {
            return false;
        }
        return true;
    }

    public void ContGuiMain()
    {
        // Runs the dialog GUI on every call, whatever the current step.
        m_DialogWindow.Action_GuiMain();

        if (m_LayoutData != null)
        {
            m_LayoutData.ContGuiMain();
        }
    }

    /// <summary>
    /// Called once per frame. It returns false when idle and true while a display is active, and it
    /// reports the a_uic_flag it was given on to the layout.
    /// </summary>
    public bool ContMain(bool a_uic_flag)
    {
        bool uic_flag = a_uic_flag;

        // The sub-step advance comes first and the step change second. If both are requested in
        // the same frame, the new step wins and the sub-step becomes 0.
        if (m_SubStepReq == true)
        {
            m_SubStepReq = false;
            m_SubStep++;
        }
        if (m_Step != m_StepReq)
        {
            m_Step = m_StepReq;
            m_SubStep = 0;
        }

        // When idle, it returns before the layout and the network callback are driven.
        if (m_Step == eStep.NONE)
        {
            return false;
        }

        // Called on every active frame, before the current step runs.
        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

        switch (m_Step)
        {
            case eStep.STEP_EXITSTART:
                {
                    // The exit waits until no fade is running. If FadeCheck reports a color
                    // change, sub-step 1 waits for the new fade to finish before STEP_EXITWAIT;
                    // otherwise STEP_EXITWAIT starts on the next frame.
                    if (m_SubStep == 0)
                    {
                        if (Fader.ChkFadeNow() == true)
                        {
                            break;
                        }
                        {
                            bool b_colorchange = false;
                            if (m_Exit_FadeKey != null)
                            {
                                m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref b_colorchange);
                                if (m_LayoutData != null)
                                {
                                    m_LayoutData.DisableStart(b_colorchange, m_Exit_DelayCount);
                                }
                            }
                            else
                            {
                            }
                            if (b_colorchange == true)
                            {
                                m_SubStepReq = true;
                            }
                            else
                            {
                                m_StepReq = eStep.STEP_EXITWAIT;
                            }
                        }
                    }
                    else if (m_SubStep == 1)
                    {
                        if (Fader.ChkFadeNow() == true)
                        {
                            break;
                        }
                        m_StepReq = eStep.STEP_EXITWAIT;
                    }
                }
                break;

            case eStep.STEP_EXITWAIT:
                {
                    // Waits while the layout reports that it is still disabling, then clears
                    // everything and goes idle, after which IsBusy returns false.
                    if (m_LayoutData != null)
                    {
                        if (m_LayoutData.IsDisableNow() == true)
                        {
                            break;
                        }
                    }

                    EndStartClear();
                    m_StepReq = eStep.NONE;
                }
                break;

            case eStep.STEP_DIALOGWAIT:
                 m_DialogWindow.Action_Main(ref m_StepReq);
                break;

            case eStep.STEP_LAYOUTACTION:
                {
                    if (m_LayoutDataStepManager != null)
                    {
                        // Serves the waits started by StartDisp and EndWaitNet. The manager moves
                        // m_StepReq to the given END step once the busy check it was handed stops
                        // reporting busy.
                        m_LayoutDataStepManager.Action(ref m_StepReq);
                    }
                }
                break;

            //================

            case eStep.STEP_LOAD:
                {
                    // Sub-step 0 reuses a layout that still exists but always builds a new step
                    // manager bound to STEP_LAYOUTACTION. Sub-step 1 waits for fades, network
                    // traffic and layout init before STEP_INIT.
                    if (m_SubStep == 0)
                    {
                        if (m_LayoutData == null)
                        {
                            Layout2TouchManager a_layout2touchmanager = null;
                            m_CallBack.GetTouchManager(s_MyClassName, ref a_layout2touchmanager);
                            m_LayoutData = new UnionLayoutDataInfo(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), a_layout2touchmanager);
                            m_LayoutData.InitStart();
                        }
                        m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
                        m_SubStepReq = true;
                    }
                    else if (m_SubStep == 1)
                    {
                        if (Fader.ChkFadeNow() == true)
                        {
                            break;
                        }
                        if (m_CallBack.IsBusy_Net() == true)
                        {
                            break;
                        }
                        if (m_LayoutData != null)
                        {
                            if (m_LayoutData.IsInitNow() == true)
                            {
                                break;
                            }
                        }
                        m_StepReq = eStep.STEP_INIT;
                    }
                }
                break;

            case eStep.STEP_INIT:
                {
                    // Resets the own-state mode so the first VIEW_ACTION runs
                    // SetDisp_CheckMyState.
                    if (m_SubStep == 0)
                    {
                        m_MyUnionMode = -1;
                        m_StepReq = eStep.VIEW_START;
                    }
                }
                break;

            case eStep.VIEW_START:
                {
                    if (m_SubStep == 0)
                    {
                        // The fetch happens only when the work data asks for it. Join, cancel and
                        // a missing-member pop-up result set m_Need_Info, so those returns fetch
                        // again.
                        m_CallBackResultData_GetViewData = null;
                        if (m_WorkData.m_Need_Info == true)
                        {
                            m_CallBackResultData_GetViewData = new CallBackResultData();
                            m_CallBack.Req_UnionNet_GetViewData(m_CallBackResultData_GetViewData, m_WorkData);
                        }
                        m_SubStepReq = true;
                    }
                    else if (m_SubStep == 1)
                    {
                        if (m_CallBack.IsBusy_Net() == true)
                        {
                            break;
                        }
                        // A failed fetch is acted on here only when its result code is -20902.
                        // Then a not-found request carrying the server message is queued, and
                        // VIEW_ACTION serves it ahead of everything except a kick. Any other
                        // failure still goes on to show the view.
                        if (m_CallBackResultData_GetViewData != null && m_CallBackResultData_GetViewData.issuccess == false)
                        {
                            if (m_CallBackResultData_GetViewData.result_netresultcode == -20902)
                            {
                                Req_NotFond( m_CallBackResultData_GetViewData.result_netresultmessage );
                            }
                        }
                        m_SubStepReq = true;
                    }
                    else if (m_SubStep == 2)
                    {
                        if (m_WorkData.m_UnionId == ComUser.MyUnionId)
                        {
                            //ジョイン中のユニオンがあるか、ユニオン参加中はチェックしない.
                        }
                        else if (m_WorkData.m_Need_JoinUnionRequestCheck == true)
                        {
                            // These calls get new result objects that are not kept. Sub-step 3
                            // only waits until the network is idle again.
                            m_CallBack.Req_UnionNet_CheckJoinRequest(new CallBackResultData(), m_WorkData);
                        }
                        if (
                            m_WorkData.m_UnionId == ComUser.MyUnionId &&
                            m_WorkData.m_IsLeader == true &&
                                m_WorkData.m_Need_ApplyWaitList == true
                            )
                        {
                            //ユニオン参加中のリーダーは承認待ちリストをチェック.
                            m_CallBack.Req_UnionNet_GetApplyWaitList(new CallBackResultData(), m_WorkData);
                        }
                        m_SubStepReq = true;
                    }
                    else if (m_SubStep == 3)
                    {
                        // Waits for any fade and for the fetches from sub-steps 0 and 2 to finish
                        // before asking the layout to redraw with the new data.
                        if (Fader.ChkFadeNow() == true)
                        {
                            break;
                        }
                        if (m_CallBack.IsBusy_Net() == true)
                        {
                            break;
                        }
                        if (m_LayoutData != null)
                        {
                            m_LayoutData.SetDisp();
                        }
                        if (m_DispLayout == false)
                        {
                            m_DispLayout = true;
                        }

                        m_StepReq = eStep.VIEW_ACTION;
                    }
                }
                break;

            case eStep.VIEW_ACTION:
                {
                    // Sub-step 0 runs once each time VIEW_ACTION is entered. It may fade in, turns
                    // layout input back on after StartRequest or RequestFix turned it off, and
                    // runs the own-state check if it is still pending.
                    if (m_SubStep == 0)
                    {
                        {
                            bool b_colorchange = false;
                            m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref b_colorchange);
                            if (b_colorchange == true)
                            {
                                if (Fader.ChkFadeOut() == true)
                                {
                                    Fader.StartFadeIn();
                                }
                            }
                        }
                        if (m_LayoutData != null)
                        {
                            m_LayoutData.SetInput(true);
                        }
                        // Both branches call the same method and differ only in the stored mode.
                        // For example, if the shown union id is 12 and ComUser.MyUnionId is 12,
                        // the mode becomes 1.
                        if (m_MyUnionMode < 0)
                        {
                            if (m_WorkData.m_UnionId == ComUser.MyUnionId)
                            {
                                if (m_LayoutData != null)
                                {
                                    m_LayoutData.SetDisp_CheckMyState();
                                }
                                m_MyUnionMode = 1;
                            }
                            else
                            {
                                if (m_LayoutData != null)
                                {
                                    m_LayoutData.SetDisp_CheckMyState();
                                }
                                m_MyUnionMode = 0;
                            }
                        }
                        m_SubStepReq = true;
                    }

                    // The checks from here on run on every VIEW_ACTION frame, sub-step 0 included.
                    // Showing the user's own union while coming from make-union mode, a kick flag,
                    // or a pending scene jump or error page each queue a request.
                    if (m_WorkData.m_From_MakeUnionMode == true)
                    {
                        if (m_WorkData.m_UnionId == ComUser.MyUnionId)
                        {
                            Req_ReturnButton();
                        }
                    }

                    if (UnionTool.s_IsKicked == true)
                    {
                        Req_UnionKicked();
                    }

                    if (ComDisp2DJumpSceneRequest.IsRequest() == true ||
                        ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
                    {
                        Req_ReturnButton();
                    }

                    // Requests are served in this fixed order, one per frame. For example, if a
                    // kick and a BBS request are both pending, the kick is served first. Its exit
                    // ends in EndStartClear, which drops the BBS request.
                    if (m_Req_UnionKicked_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_UNIONKICKED, Req_UnionKicked_Reset);
                    }
                    else if (m_Req_NotFond_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_NOTFOUND, Req_NotFond_Reset);
                    }
                    else if (m_Req_ReturnButton_Param != null)//戻る.
                    {
                        m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
                    }
                    else if (m_Req_Bbs_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_BBS, Req_Bbs_Reset);
                    }
                    else if (m_Req_Search_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_SEARCH, Req_Search_Reset);
                    }
                    else if (m_Req_ApplyWaitList_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_APPLYWAITLIST, Req_ApplyWaitList_Reset);
                    }
                    else if (m_Req_Option_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_OPTION, Req_Option_Reset);
                    }
                    else if (m_Req_Osirase_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_OSIRASE, Req_Osirase_Reset);
                    }
                    else if (m_Req_JoinOn_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_JOINON, Req_JoinOn_Reset);
                    }
                    else if (m_Req_JoinOff_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_JOINOFF, Req_JoinOff_Reset);
                    }
                    else if (m_Req_Pop_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_POP, Req_Pop_Reset);
                    }
                    else if (m_Req_UserInfo_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_USERINFO, Req_UserInfo_Reset);
                    }
                    else
                    {
                        // Nothing is pending, so VIEW_ACTION runs again next frame.
                        break;
                    }
                }
                break;

            //================

            case eStep.REQ_RETURNBUTTON:
                // Back leaves with message None. The BBS, search and apply-wait-list exits below
                // set Message_Data and a scenechange, which tells the caller which scene to open
                // next.
                if (m_DispLayout == true)
                {
                    m_DispLayout = false;
                }
                m_Exit_FadeKey = "FADEKEY_FADEOUT";
                m_Exit_DelayCount = -1;
                if (m_ResultData != null)
                {
                    m_ResultData.issuccess = true;
                    m_ResultData.message = CallBackResultData.eMessage.None;
                }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            case eStep.REQ_BBS:
                m_Exit_FadeKey = "FADEKEY_FADEOUT";
                m_Exit_DelayCount = -1;
                if (m_ResultData != null)
                {
                    m_ResultData.issuccess = true;
                    m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                    m_ResultData.scenechange = CallBackResultData.eSceneChange.Bbs_ThreadList;
                }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            case eStep.REQ_SEARCH:
                m_Exit_FadeKey = "FADEKEY_FADEOUT";
                m_Exit_DelayCount = -1;
                if (m_ResultData != null)
                {
                    m_ResultData.issuccess = true;
                    m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                    m_ResultData.scenechange = CallBackResultData.eSceneChange.Union_SearchUnion;
                }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            case eStep.REQ_APPLYWAITLIST:
                m_Exit_FadeKey = "FADEKEY_FADEOUT";
                m_Exit_DelayCount = -1;
                if (m_ResultData != null)
                {
                    m_ResultData.issuccess = true;
                    m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                    m_ResultData.scenechange = CallBackResultData.eSceneChange.Union_ApplyWaitList;
                }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            // The option pop-up opens through the callback. StartDisp makes the step manager wait
            // on IsBusy_UnionDisp_Option before REQ_OPTION_VIEW_END, which goes back to
            // VIEW_START; that fetches again only if m_Need_Info is set.
            case eStep.REQ_OPTION:
                m_StepReq = eStep.REQ_OPTION_VIEW;
                break;
            case eStep.REQ_OPTION_VIEW:
                m_CallBack.Req_UnionDisp_Option(null);
                m_StepReq = m_LayoutDataStepManager.StartDisp(eStep.REQ_OPTION_VIEW_END, m_CallBack.IsBusy_UnionDisp_Option, false);
                break;
            case eStep.REQ_OPTION_VIEW_END:
                m_StepReq = RequestFix(eStep.VIEW_START);
                break;

            case eStep.REQ_OSIRASE:
                // Opens an input dialog with the notice text captured at request time. OK goes to
                // REQ_OSIRASE_OK; cancel goes back to VIEW_ACTION without reloading.
                m_StepReq = m_DialogWindow.StartDialog_Input_UnionOsirase(eStep.REQ_OSIRASE_OK, eStep.REQ_OSIRASE_CANCEL, m_Req_Osirase_Param.m_Text, 60, new Label_Id_And_Args(520, null), Render2DManager.eLayer.TOP);
                break;
            case eStep.REQ_OSIRASE_OK:
                // Replaces the captured text with what the dialog returned, so the network step
                // sends the edited text.
                m_Req_Osirase_Param.m_Text = m_DialogWindow.GetResultString();
                m_StepReq = eStep.REQ_OSIRASE_NET;
                break;
            case eStep.REQ_OSIRASE_CANCEL:
                m_StepReq = RequestFix(eStep.VIEW_ACTION);
                break;
            case eStep.REQ_OSIRASE_NET:
                m_CallBack.PlaySound(new CallBackSoundData(ComSound.eSeList.NO));
                // The send result isn't checked here. Once IsBusy_Net clears, the flow goes back
                // to VIEW_START whether the call succeeded or not.
                m_CallBack.Req_UnionNet_EditOsirase(m_Req_Osirase_Param.m_ResultData, m_WorkData, m_Req_Osirase_Param.m_Text);
                m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_OSIRASE_NET_END, m_CallBack.IsBusy_Net);
                break;
            case eStep.REQ_OSIRASE_NET_END:
                m_StepReq = RequestFix(eStep.VIEW_START);
                break;

            case eStep.REQ_JOINON:
                // An auto-join union gets a different label and no confirm sound; either way, yes
                // leads to the join request and no goes back to VIEW_ACTION without reloading.
                if (m_WorkData.m_IsAutoJoin == true)
                {
                    m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_JOINON_YES, eStep.REQ_JOINON_NO, new Label_Id_And_Args(608, m_Req_JoinOn_Param.m_UnionName), Render2DManager.eLayer.TOP);
                }
                else
                {
                    m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_JOINON_YES, eStep.REQ_JOINON_NO, new Label_Id_And_Args(612, m_Req_JoinOn_Param.m_UnionName), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM));
                }
                break;
            case eStep.REQ_JOINON_YES:
                m_StepReq = eStep.REQ_JOINON_NET;
                break;
            case eStep.REQ_JOINON_NO:
                m_StepReq = RequestFix(eStep.VIEW_ACTION);
                break;
            case eStep.REQ_JOINON_NET:
                m_CallBack.Req_UnionNet_JoinRequest(m_Req_JoinOn_Param.m_ResultData, m_WorkData);
                m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_JOINON_NET_END, m_CallBack.IsBusy_Net);
                break;
            case eStep.REQ_JOINON_NET_END:
                // Both work-data flags are set before success is checked, so VIEW_START fetches
                // again on either outcome. Success first shows an OK dialog; failure goes straight
                // back.
                m_WorkData.m_Need_JoinUnionRequestCheck = true;
                m_WorkData.m_Need_Info = true;
                if (m_Req_JoinOn_Param.m_ResultData.issuccess == true)
                {
                    if (m_WorkData.m_IsAutoJoin == true)
                    {
                        m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_JOINON_NET_OK, null, new Label_Id_And_Args(659, m_Req_JoinOn_Param.m_UnionName), Render2DManager.eLayer.TOP);

                        // In make-union mode the own-state mode is kept, so SetDisp_CheckMyState
                        // isn't run again.
                        if (m_WorkData.m_From_MakeUnionMode == true)
                        {
                        }
                        else
                        {
                            m_MyUnionMode = -1;
                        }
                    }
                    else
                    {
                        m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_JOINON_NET_OK, null, new Label_Id_And_Args(619, m_Req_JoinOn_Param.m_UnionName), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM));
                    }
                }
                else
                {
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                break;
            case eStep.REQ_JOINON_NET_OK:
                m_StepReq = RequestFix(eStep.VIEW_START);
                break;

            case eStep.REQ_JOINOFF:
                // Works like the join flow but sends a join cancel and plays the WINDOW_LACK sound
                // on the confirmation.
                m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_JOINOFF_YES, eStep.REQ_JOINOFF_NO, new Label_Id_And_Args(627, m_Req_JoinOff_Param.m_UnionName), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK));
                break;
            case eStep.REQ_JOINOFF_YES:
                m_StepReq = eStep.REQ_JOINOFF_NET;
                break;
            case eStep.REQ_JOINOFF_NO:
                m_StepReq = RequestFix(eStep.VIEW_ACTION);
                break;
            case eStep.REQ_JOINOFF_NET:
                m_CallBack.Req_UnionNet_JoinCancel(m_Req_JoinOff_Param.m_ResultData, m_WorkData);
                m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_JOINOFF_NET_END, m_CallBack.IsBusy_Net);
                break;
            case eStep.REQ_JOINOFF_NET_END:
                // As with joining, both flags are set before the result is checked so the next
                // VIEW_START fetches again.
                m_WorkData.m_Need_JoinUnionRequestCheck = true;
                m_WorkData.m_Need_Info = true;
                if (m_Req_JoinOff_Param.m_ResultData.issuccess == true)
                {
                    m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_JOINOFF_NET_OK, null, new Label_Id_And_Args(628, m_Req_JoinOff_Param.m_UnionName), Render2DManager.eLayer.TOP);
                }
                else
                {
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                break;
            case eStep.REQ_JOINOFF_NET_OK:
                m_StepReq = RequestFix(eStep.VIEW_START);
                break;

            case eStep.REQ_POP:
                m_StepReq = eStep.REQ_POP_VIEW;
                break;
            case eStep.REQ_POP_VIEW:
                // Passes the list index captured at request time and the request's own result
                // object; the result's message then selects the follow-up in REQ_POP_VIEW_END.
                m_CallBack.Req_UnionDisp_Pop(m_Req_Pop_Param.m_ResultData, m_Req_Pop_Param.m_Data_ListIndex);
                m_StepReq = m_LayoutDataStepManager.StartDisp(eStep.REQ_POP_VIEW_END, m_CallBack.IsBusy_UnionDisp_Pop, false);
                break;
            case eStep.REQ_POP_VIEW_END:
                // The pop-up's result message picks the follow-up. Expulsion and a position change
                // close the state window (the refetched list no longer holds its member at its index),
                // a missing member forces a refetch, and disbanding exits the screen. Anything else
                // just reloads the view.
                if (m_Req_Pop_Param.m_ResultData.message == CallBackResultData.eMessage.Message_Explusion)
                {
                    if (m_LayoutData != null)
                    {
                        m_LayoutData.SetDisp_StateWindowCloseRequest();
                    }
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                else if (m_Req_Pop_Param.m_ResultData.message == CallBackResultData.eMessage.Message_ChangeUserPostId)
                {
                    //役職変更
                    if (m_LayoutData != null)
                    {
                        m_LayoutData.SetDisp_StateWindowCloseRequest();
                    }
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                else if (m_Req_Pop_Param.m_ResultData.message == CallBackResultData.eMessage.Message_UnionMemberNotFound)
                {
                    // Setting m_Need_Info makes VIEW_START sub-step 0 fetch the view data again.
                    m_WorkData.m_Need_Info = true;
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                else if (m_Req_Pop_Param.m_ResultData.message == CallBackResultData.eMessage.Message_BreakUnion)
                {
                    //ユニオン解散
                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;
                    if (m_ResultData != null)
                    {
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.None;
                    }
                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                else
                {
                    m_StepReq = RequestFix(eStep.VIEW_START);
                    break;
                }
                break;

            case eStep.REQ_UNIONKICKED:
                // m_IsFixKickedDialog lets the kick dialog appear only once per work data. Later
                // kicks skip straight to the exit step.
                if (m_WorkData.m_IsFixKickedDialog == false)
                {
                    m_WorkData.m_IsFixKickedDialog = true;
                    m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_UNIONKICKED_OK, null, new Label_Id_And_Args(637), Render2DManager.eLayer.TOP);
                }
                else
                {
                    m_StepReq = eStep.REQ_UNIONKICKED_OK;
                    break;
                }
                break;
            case eStep.REQ_UNIONKICKED_OK:
                m_Exit_FadeKey = "FADEKEY_FADEOUT";
                m_Exit_DelayCount = -1;
                if (m_ResultData != null)
                {
                    m_ResultData.issuccess = true;
                    m_ResultData.message = CallBackResultData.eMessage.None;
                }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            case eStep.REQ_NOTFOUND:
                // Shows the message captured by Req_NotFond in an OK dialog, then exits with
                // message None.
                m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_NOTFOUND_OK, null, new Label_Id_And_Args(0, m_Req_NotFond_Param.m_Message), Render2DManager.eLayer.TOP);
                break;
            case eStep.REQ_NOTFOUND_OK:
                m_Exit_FadeKey = "FADEKEY_FADEOUT";
                m_Exit_DelayCount = -1;
                if (m_ResultData != null)
                {
                    m_ResultData.issuccess = true;
                    m_ResultData.message = CallBackResultData.eMessage.None;
                }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            case eStep.REQ_USERINFO:
                m_StepReq = eStep.REQ_USERINFO_VIEW;
                break;
            case eStep.REQ_USERINFO_VIEW:
                // Opens the user dialog one layer above this screen. On close, the shown user
                // comment is refreshed and VIEW_START runs again.
                m_StepReq = m_DialogWindow.StartDialog_UserInfo(eStep.REQ_USERINFO_VIEW_END, m_Req_UserInfo_Param.m_UserId, false, m_Layer + 1, null);
                break;
            case eStep.REQ_USERINFO_VIEW_END:
                if (m_LayoutData != null)
                {
                    m_LayoutData.SetDisp_UpdateUserComment();
                }
                m_StepReq = RequestFix(eStep.VIEW_START);
                break;
        }

        // Runs on every active frame, whatever the step, so the layout and the network callback
        // keep running while steps wait on them.
        if (m_LayoutData != null)
        {
            m_LayoutData.ContMain(uic_flag);
        }

        m_CallBack.ContNetMain();

        // True means a display is still active; the caller keeps calling ContMain until IsBusy
        // reports false.
        return true;
    }
}
