/// <summary>
/// Runs the union-making menu screen as a step machine advanced once per ContMain call. DispStart
/// queues STEP_LOAD, which builds a MakeUnionLayoutDataView and its step manager. VIEW_START then
/// requests the join-request union list, and the union id when the work data asks for it, before
/// the layout is shown in VIEW_ACTION. The layout and other callers post requests through the Req_
/// methods, which only set pending markers. VIEW_ACTION turns the highest-priority marker into a
/// REQ_ step, which either opens the make window and returns, or writes the outcome into the result
/// data given to DispStart and leaves through the exit steps. The final exit step clears all state
/// so DispStart is accepted again.
/// </summary>
public class MakeUnionDispView : ILayoutDataReturnButton, IMakeUnionLayoutDataView
{
    public const string s_MyClassName = "MakeUnionDispView";
    /// <summary>
    /// Layer used when STEP_LOAD creates the layout view; SetLayer keeps it current so a later load
    /// uses the new value.
    /// </summary>
    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
    /// <summary>
    /// Shared with the layout view and the network requests; VIEW_START reads m_Need_UnionId and
    /// VIEW_ACTION reads m_UnionId from it.
    /// </summary>
    private MakeUnionTool.MakeUnionWorkData m_WorkData;
    /// <summary>
    /// Caller's result object from DispStart; the exit REQ_ steps fill in success, message and
    /// scene change, and skip it when it is null.
    /// </summary>
    private CallBackResultData m_ResultData;

    private ComDisp2DDefaultCallBack m_CallBack;
    /// <summary>
    /// Driven from ContGuiMain every call and from ContMain while the step is STEP_DIALOGWAIT,
    /// where it may change m_StepReq.
    /// </summary>
    private LayoutData_DialogStepManager<eStep> m_DialogWindow;

    /// <summary>
    /// Rebuilt on every STEP_LOAD over the current layout view; used by REQ_MAKE_VIEW to show the
    /// make window and driven in STEP_LAYOUTACTION.
    /// </summary>
    private LayoutDataStepManager<eStep> m_LayoutDataStepManager;

    /// <summary>
    /// m_Step is the running step and m_StepReq the one asked for; a change is applied only at the
    /// start of the next ContMain, which also resets m_SubStep to 0.
    /// </summary>
    private eStep m_Step = eStep.NONE;
    private eStep m_StepReq = eStep.NONE;
    private int m_SubStep = 0;
    /// <summary>
    /// Requests a one-step advance of m_SubStep, applied at the start of the next ContMain.
    /// </summary>
    private bool m_SubStepReq = false;

    private MakeUnionLayoutDataView m_LayoutData = null;
    /// <summary>
    /// Set when the view is first shown in VIEW_START; the return-button exit and EndStartClear
    /// clear it.
    /// </summary>
    private bool m_DispLayout = false;
    /// <summary>
    /// Read by STEP_EXITSTART; when the key is null no fade check runs and DisableStart is not
    /// called.
    /// </summary>
    private string m_Exit_FadeKey = null;
    private int m_Exit_DelayCount = 0;


    public MakeUnionDispView(
        MakeUnionTool.MakeUnionWorkData a_workdata,
        ComDisp2DDefaultCallBack a_callback,
        Render2DManager.eLayer a_layer)
    {
        m_WorkData = a_workdata;
        m_CallBack = a_callback;
        m_DialogWindow = new LayoutData_DialogStepManager<eStep>(
            m_CallBack,
            eStep.NUM,
            eStep.STEP_DIALOGWAIT);

        m_Layer = a_layer;
        m_LayoutData = null;
        m_LayoutDataStepManager = null;

        m_Step = eStep.NONE;
        m_StepReq = eStep.NONE;
        m_SubStep = 0;
        m_SubStepReq = false;

        m_Exit_FadeKey = null;
        m_Exit_DelayCount = 0;

        // Puts the request markers, result data and callback into their empty state before any
        // DispStart.
        EndStartClear();
    }
    //------------------------------------------------------------
    //リクエスト関係.

    private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
    {
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }
        // Setting null before += keeps exactly one stored callback instead of adding to an earlier
        // one.
        m_Call_RequestFix = null;
        m_Call_RequestFix += a_callback;
        return a_step_to;
    }
    private eStep RequestFix(eStep a_step_to)
    {
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }
        m_Call_RequestFix();
        m_Call_RequestFix = null;
        return a_step_to;
    }
    private delegate void Call_RequestFix();
    private Call_RequestFix m_Call_RequestFix = null;

    public void Req_PlaySound(CallBackSoundData a_sounddata)
    {
        m_CallBack.PlaySound(a_sounddata);
    }

    private class Req_ReturnButton_Param
    {
        public Req_ReturnButton_Param()
        {
        }
    }
    private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
    private void Req_ReturnButton_Reset()
    {
        m_Req_ReturnButton_Param = null;
    }
    /// <summary>
    /// Each Req_ method creates its marker only if none is pending, so repeated calls before
    /// VIEW_ACTION handles them count once; the marker is cleared by its _Reset method, through
    /// RequestFix or EndStartClear.
    /// </summary>
    public void Req_ReturnButton()
    {
        if (m_Req_ReturnButton_Param == null)
        {
            m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
        }
    }


    private class Req_SearchList_Param
    {
        public Req_SearchList_Param()
        {
        }
    }
    private Req_SearchList_Param m_Req_SearchList_Param = null;
    private void Req_SearchList_Reset()
    {
        m_Req_SearchList_Param = null;
    }
    public void Req_SearchList()
    {
        if (m_Req_SearchList_Param == null)
        {
            m_Req_SearchList_Param = new Req_SearchList_Param();
        }
    }

    private class Req_JoinRequestList_Param
    {
        public Req_JoinRequestList_Param()
        {
        }
    }
    private Req_JoinRequestList_Param m_Req_JoinRequestList_Param = null;
    private void Req_JoinRequestList_Reset()
    {
        m_Req_JoinRequestList_Param = null;
    }
    public void Req_JoinRequestList()
    {
        if (m_Req_JoinRequestList_Param == null)
        {
            m_Req_JoinRequestList_Param = new Req_JoinRequestList_Param();
        }
    }

    /// <summary>
    /// Carries the result object handed to the make window callback in REQ_MAKE_VIEW.
    /// </summary>
    private class Req_Make_Param
    {
        public CallBackResultData m_ResultData;
        public Req_Make_Param(CallBackResultData a_resultdata)
        {
            m_ResultData = a_resultdata;
        }
    }
    private Req_Make_Param m_Req_Make_Param = null;
    private void Req_Make_Reset()
    {
        m_Req_Make_Param = null;
    }
    public void Req_Make()
    {
        if (m_Req_Make_Param == null)
        {
            m_Req_Make_Param = new Req_Make_Param(
                new CallBackResultData());
        }
    }

    private class Req_ViewMyUnion_Param
    {
        public CallBackResultData m_ResultData;
        public Req_ViewMyUnion_Param(CallBackResultData a_resultdata)
        {
            m_ResultData = a_resultdata;
        }
    }
    private Req_ViewMyUnion_Param m_Req_ViewMyUnion_Param = null;
    private void Req_ViewMyUnion_Reset()
    {
        m_Req_ViewMyUnion_Param = null;
    }
    public void Req_ViewMyUnion()
    {
        if (m_Req_ViewMyUnion_Param == null)
        {
            m_Req_ViewMyUnion_Param = new Req_ViewMyUnion_Param(
                new CallBackResultData());
        }
    }


    public void InitStart()
    {
        //とくになし.
    }

    /// <summary>
    /// Releases the layout and step manager but leaves m_Step and m_StepReq unchanged.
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
    //------------------------------------------------------------
    private void EndStartClear()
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
        Req_SearchList_Reset();
        Req_JoinRequestList_Reset();
        Req_Make_Reset();
        Req_ViewMyUnion_Reset();
    }

    public void SetMustDisableEvent(bool a_flag)
    {
        if (m_LayoutData != null)
        {
            m_LayoutData.SetMustDisableEvent(a_flag);
        }
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_Layer = a_layer;
        if (m_LayoutData != null)
        {
            m_LayoutData.SetLayer(a_layer);
        }
    }

    public bool DispStart(CallBackResultData a_resultdata)
    {
        // Accepted only when no step is running or queued; otherwise it returns false and changes
        // nothing. Loading starts on the next ContMain.
        if (m_StepReq != eStep.NONE) return false;
        if (m_Step != eStep.NONE) return false;

        m_StepReq = eStep.STEP_LOAD;

        EndStartClear();
        // Must follow EndStartClear, which sets m_ResultData to null.
        m_ResultData = a_resultdata;

        return true;
    }


    /// <summary>
    /// Idle means no step running or queued. During STEP_EXITWAIT the view counts as not busy
    /// unless a_complete_stop is true, so a caller can move on while the layout is still disabling;
    /// for example, with m_Step at STEP_EXITWAIT, IsBusy(false) gives false and IsBusy(true) gives
    /// true.
    /// </summary>
    public bool IsBusy(bool a_complete_stop)
    {
        if ((m_StepReq == eStep.NONE) &&
            (m_Step == eStep.NONE))
        {
            return false;
        }

        if (m_Step == eStep.STEP_EXITWAIT)
        {
            if (a_complete_stop == false) return false;
        }

        return true;
    }


    public void ContGuiMain()
    {
        //ダイアログ関係.
        m_DialogWindow.Action_GuiMain();

        if (m_LayoutData != null)
        {
            m_LayoutData.ContGuiMain();
        }
    }


    public bool ContMain(bool a_uic_flag)
    {
        bool is_uic = a_uic_flag;

        // The sub-step advance is applied before the step change, so when both were requested in
        // the same frame the new step still starts at sub-step 0.
        if (m_SubStepReq == true)
        {
            m_SubStepReq = false;
            ++m_SubStep;
        }
        if (m_Step != m_StepReq)
        {
            m_Step = m_StepReq;
            m_SubStep = 0;
        }

        // When idle nothing else runs, including the layout and network updates after the switch.
        if (m_Step == eStep.NONE)
        {
            return false;
        }

        //エラー画面から状態遷移している場合.
        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();



        // A break inside a case leaves only the switch, so the layout and network updates below
        // still run on every frame spent waiting.
        switch (m_Step)
        {
            case eStep.STEP_EXITSTART:
                {
                    if (m_SubStep == 0)
                    {
                        //フェードチェック.
                        if (Fader.ChkFadeNow() == true) break;

                        bool fadecomp = false;

                        // Without an exit fade key, fadecomp stays false and the exit goes
                        // straight to STEP_EXITWAIT.
                        if (m_Exit_FadeKey != null)
                        {
                            m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fadecomp);
                            if (m_LayoutData != null)
                            {
                                m_LayoutData.DisableStart(fadecomp, m_Exit_DelayCount);
                            }
                        }

                        // When the fade check reports a fade, sub-step 1 waits for it to finish
                        // before moving on.
                        if (fadecomp == true)
                        {
                            m_SubStepReq = true;
                        }
                        else
                        {
                            m_StepReq = eStep.STEP_EXITWAIT;
                        }
                    }
                    else if (m_SubStep == 1)
                    {
                        //フェードチェック.
                        if (Fader.ChkFadeNow() == true) break;

                        m_StepReq = eStep.STEP_EXITWAIT;
                    }
                }
                break;
            case eStep.STEP_EXITWAIT:
                {
                    // Waits until the layout has finished disabling; the clear then drops the
                    // layout and all requests, and NONE lets DispStart run again.
                    if (m_LayoutData != null && m_LayoutData.IsDisableNow() == true) break;

                    EndStartClear();
                    m_StepReq = eStep.NONE;
                }
                break;
            case eStep.STEP_DIALOGWAIT:
                {
                    //ダイアログ処理.
                    m_DialogWindow.Action_Main(ref m_StepReq);
                }
                break;
            case eStep.STEP_LAYOUTACTION:
                {
                    if (m_LayoutDataStepManager != null)
                    {
                        // The step manager runs a shown sub-window and writes the next step into
                        // m_StepReq when it is done.
                        m_LayoutDataStepManager.Action(ref m_StepReq);
                    }
                }
                break;

            //============================================================
            //初期化.
            case eStep.STEP_LOAD:
                {
                    if (m_SubStep == 0)
                    {
                        //まずレイアウトを作る.
                        if (m_LayoutData == null)
                        {
                            Layout2TouchManager touchmanager = null;
                            m_CallBack.GetTouchManager(s_MyClassName, ref touchmanager);
                            m_LayoutData = new MakeUnionLayoutDataView(
                                m_WorkData,
                                this,
                                m_Layer,
                                m_CallBack.GetLayoutItemCollector(),
                                touchmanager);
                            m_LayoutData.InitStart();
                        }

                        // Built on every load, while the layout view above is created only if none
                        // is kept.
                        m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(
                            m_LayoutData,
                            eStep.STEP_LAYOUTACTION);

                        m_SubStepReq = true;
                    }
                    else
                        //レイアウト.
                        if (m_SubStep == 1)
                        {
                            //フェードチェック.
                            if (Fader.ChkFadeNow() == true) break;
                            // Moves on only when no fade is running, no network call is busy and
                            // the layout has finished initializing.
                            if (m_CallBack.IsBusy_Net() == true) break;

                            //レイアウト作成中ならば待つ.
                            if (m_LayoutData != null && m_LayoutData.IsInitNow() == true) break;

                            m_StepReq = eStep.STEP_INIT;
                        }
                }
                break;
            case eStep.STEP_INIT:
                {
                    if (m_SubStep == 0)
                    {
                        //とくになし.

                        m_StepReq = eStep.VIEW_START;
                    }
                }
                break;

            //============================================================
            //メインビュー.
            case eStep.VIEW_START:
                {
                    if (m_SubStep == 0)
                    {
                        // The join-request list is always requested; sub-step 1 waits until the
                        // network is no longer busy before showing the layout.
                        m_CallBack.Req_MakeUnionNet_GetJoinRequestUnionList(new CallBackResultData(), m_WorkData);
                        if (m_WorkData.m_Need_UnionId)
                        {
                            m_CallBack.Req_MakeUnionNet_GetUnionId(new CallBackResultData(), m_WorkData);
                        }

                        m_SubStepReq = true;
                    }
                    else
                        if (m_SubStep == 1)
                        {
                            //フェードチェック.
                            if (Fader.ChkFadeNow() == true) break;
                            if (m_CallBack.IsBusy_Net() == true) break;

                            if (m_LayoutData != null)
                            {
                                m_LayoutData.SetDisp(true);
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
                    // Runs on each entry to VIEW_ACTION, including the return from the make
                    // window: fades in if the view fade key reports a fade and the screen is faded
                    // out, and turns input back on after StartRequest and RequestFix switched it
                    // off.
                    if (m_SubStep == 0)
                    {
                        //フェードのパターン.
                        bool fadecomp = false;
                        m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref fadecomp);
                        if (fadecomp == true)
                        {
                            //フェードチェック.
                            if (Fader.ChkFadeOut() == true)
                            {
                                Fader.StartFadeIn();
                            }
                        }

                        if (m_LayoutData != null)
                        {
                            m_LayoutData.SetInput(true);
                        }

                        m_SubStepReq = true;
                    }

                    //遷移を受けた場合の処理.
                    if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
                    {
                        Req_ReturnButton();
                    }
                    // While m_UnionId is 0 or more, the view-my-union request is posted each frame
                    // until it is handled.
                    if (m_WorkData.m_UnionId >= 0)
                    {
                        Req_ViewMyUnion();
                    }



                    // Priority is view-my-union, then return button, search list, join-request
                    // list and make; one request starts per frame, and lower ones stay pending
                    // until handled or cleared by EndStartClear.
                    if (m_Req_ViewMyUnion_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_VIEWMYUNION, Req_ViewMyUnion_Reset);
                    }
                    else
                        if (m_Req_ReturnButton_Param != null)
                        {
                            m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, Req_ReturnButton_Reset);
                        }
                        else
                            if (m_Req_SearchList_Param != null)
                            {
                                m_StepReq = StartRequest(eStep.REQ_SEARCHLIST, Req_SearchList_Reset);
                            }
                            else
                                if (m_Req_JoinRequestList_Param != null)
                                {
                                    m_StepReq = StartRequest(eStep.REQ_JOINREQUESTLIST, Req_JoinRequestList_Reset);
                                }
                                else
                                    if (m_Req_Make_Param != null)
                                    {
                                        m_StepReq = StartRequest(eStep.REQ_MAKE, Req_Make_Reset);
                                    }
                }
                break;

            case eStep.REQ_RETURNBUTTON:
                {
                    // Exit steps set the fade-out key and the delay count of -1 passed to
                    // DisableStart in STEP_EXITSTART; the return button reports success with no
                    // message.
                    if (m_DispLayout == true) m_DispLayout = false;

                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;

                    if (m_ResultData != null)
                    {
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.None;
                    }

                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                break;
            case eStep.REQ_SEARCHLIST:
                {
                    // Reports success with a scene change to union search and leaves through the
                    // same exit as the return button.
                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;

                    if (m_ResultData != null)
                    {
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                        m_ResultData.scenechange = CallBackResultData.eSceneChange.MakeUnion_SearchUnion;
                    }

                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                break;
            case eStep.REQ_JOINREQUESTLIST:
                {
                    // Same exit path, reporting a scene change to the join-request union list.
                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;

                    if (m_ResultData != null)
                    {
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                        m_ResultData.scenechange = CallBackResultData.eSceneChange.MakeUnion_JoinRequestUnion;
                    }

                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                break;

            // The make request does not exit: it opens the make window and then returns to
            // VIEW_ACTION.
            case eStep.REQ_MAKE:
                {
                    m_StepReq = eStep.REQ_MAKE_VIEW;
                }
                break;
            case eStep.REQ_MAKE_VIEW:
                {
                    // The callback opens the window with the marker's result object; the step
                    // manager then shows it, polling IsBusy_MakeUnionDisp_MakeWindow, and the step
                    // it returns is stored in m_StepReq with REQ_MAKE_VIEW_END as the step to
                    // continue with.
                    m_CallBack.Req_MakeUnionDisp_MakeWindow(m_Req_Make_Param.m_ResultData);

                    m_StepReq = m_LayoutDataStepManager.StartDisp(
                        eStep.REQ_MAKE_VIEW_END,
                        m_CallBack.IsBusy_MakeUnionDisp_MakeWindow,
                        false);
                }
                break;
            case eStep.REQ_MAKE_VIEW_END:
                {
                    // Clears the make marker and goes back to VIEW_ACTION at sub-step 0, which
                    // turns input on again.
                    m_StepReq = RequestFix(eStep.VIEW_ACTION);
                }
                break;

            case eStep.REQ_VIEWMYUNION:
                {
                    //m_DispLayoutは消さない.

                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;

                    if (m_ResultData != null)
                    {
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                        m_ResultData.scenechange = CallBackResultData.eSceneChange.Union_ViewMyUnion;
                    }

                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                break;
        }



        // After the step logic, every active frame updates the layout with the caller's flag and
        // runs the callback's network processing.
        if (m_LayoutData != null)
        {
            m_LayoutData.ContMain(is_uic);
        }

        m_CallBack.ContNetMain();

        return true;
    }

    //------------------------------------------------------------
    //------------------------------------------------------------
    //------------------------------------------------------------
    //------------------------------------------------------------
    //ステップ.
    private enum eStep
    {
        NONE = 0,


        STEP_EXITSTART,
        STEP_EXITWAIT,


        STEP_DIALOGWAIT,
        STEP_LAYOUTACTION,

        //初期化.
        STEP_LOAD,
        STEP_INIT,

        //ビュー初期.
        VIEW_START,
        //ビューアクション.
        VIEW_ACTION,

        REQ_RETURNBUTTON,
        REQ_SEARCHLIST,
        REQ_JOINREQUESTLIST,
        REQ_MAKE,
        REQ_MAKE_VIEW,
        REQ_MAKE_VIEW_END,
        REQ_VIEWMYUNION,

        NUM,
    };

}
