/*
 * Runs a screen that lists unions with pending join requests, fetches that list over the network
 * and reacts to the buttons on it. ContMain is meant to be called every frame. It first applies
 * any step or sub-step change queued on the previous call, then runs the current step, then ticks
 * the layout and the network. The public Req_ methods only record a parameter object. VIEW_ACTION
 * turns one pending request into a step: StartRequest disables input and stores that request's
 * reset method, and RequestFix runs it when the request is done. DispStart starts the sequence
 * only while idle, and the outcome is written into the CallBackResultData passed to it.
 */
using System;
using UnityEngine;

public class MakeUnionDispJoinRequestUnion : ILayoutDataReturnButton, IMakeUnionLayoutDataJoinRequestUnionListMenu, IMakeUnionLayoutDataUnionListItem
{
    public const string s_MyClassName = "MakeUnionDispJoinRequestUnion";

    private MakeUnionTool.MakeUnionWorkData m_WorkData;
    private CallBackResultData m_ResultData;
    private ComDisp2DDefaultCallBack m_CallBack;
    /// <summary>
    /// Stays NUM until the constructor runs. It is handed to the layout when STEP_LOAD creates it,
    /// and SetLayer updates both.
    /// </summary>
    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

    /// <summary>
    /// The StartDialog calls return the step to request next. While in STEP_DIALOGWAIT, Action_Main
    /// writes m_StepReq directly, so the dialog's chosen step takes over from there.
    /// </summary>
    private LayoutData_DialogStepManager<eStep> m_DialogWindow;
    private LayoutDataStepManager<eStep> m_LayoutDataStepManager;

    /// <summary>
    /// m_Step is the step running now and m_StepReq the one asked for. ContMain copies m_StepReq
    /// into m_Step at the start of the next call and resets m_SubStep to 0, so every change takes
    /// effect one frame later.
    /// </summary>
    private eStep m_Step;
    private eStep m_StepReq;
    private int m_SubStep;
    /// <summary>
    /// When set, m_SubStep goes up by one on the next ContMain. If a step change is also pending in
    /// that call, the step change runs afterwards and puts the sub-step back to 0.
    /// </summary>
    private bool m_SubStepReq;

    private MakeUnionLayoutDataJoinRequestUnionListMenu m_LayoutData;
    /// <summary>
    /// Set once VIEW_START has shown the layout; cleared by REQ_RETURNBUTTON and EndStartClear.
    /// </summary>
    private bool m_DispLayout;

    /// <summary>
    /// Read by STEP_EXITSTART. A null key skips the fade and layout disable and goes straight to
    /// STEP_EXITWAIT.
    /// </summary>
    private string m_Exit_FadeKey;
    private int m_Exit_DelayCount;

    /// <summary>
    /// Holds the reset method of the request being handled. StartRequest sets it and RequestFix
    /// invokes it once.
    /// </summary>
    private Call_RequestFix m_Call_RequestFix;

    /// <summary>
    /// A non-null parameter marks a pending request. Each Req_ method ignores further calls while
    /// one is pending, so the first index given wins.
    /// </summary>
    private Req_ReturnButton_Param m_Req_ReturnButton_Param;
    private Req_SelectUnion_Param m_Req_SelectUnion_Param;
    private Req_JoinOn_Param m_Req_JoinOn_Param;
    private Req_JoinOff_Param m_Req_JoinOff_Param;

    /// <summary>
    /// NONE means idle. NUM is handed to the dialog manager together with STEP_DIALOGWAIT.
    /// </summary>
    private enum eStep : int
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
        REQ_RETURNBUTTON_WAIT,

        REQ_SELECTUNION,

        REQ_JOINON,

        REQ_JOINOFF,
        REQ_JOINOFF_YES,
        REQ_JOINOFF_NO,
        REQ_JOINOFF_NET,
        REQ_JOINOFF_NET_END,
        REQ_JOINOFF_NET_OK,

        NUM,
    }

    private delegate void Call_RequestFix();

    /*
     * 初期化・解放
     */
    public MakeUnionDispJoinRequestUnion(MakeUnionTool.MakeUnionWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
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

        EndStartClear();
    }

    /// <summary>
    /// Assigning null before += means only the newest reset method is kept. The target step is
    /// returned so the caller can assign it to m_StepReq in the same expression.
    /// </summary>
    private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
    {
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }

        m_Call_RequestFix = null;
        m_Call_RequestFix += a_callback;

        return a_step_to;
    }

    /// <summary>
    /// Must follow a StartRequest, because m_Call_RequestFix is invoked without a null check. Input
    /// stays off here; entering VIEW_ACTION at sub-step 0 turns it back on.
    /// </summary>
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

    /*
     * 操作受付
     */
    public void Req_PlaySound(CallBackSoundData a_sounddata)
    {
        m_CallBack.PlaySound(a_sounddata);
    }

    private void Req_ReturnButton_Reset()
    {
        m_Req_ReturnButton_Param = null;
    }
    /// <summary>
    /// Also raised by VIEW_ACTION itself when an error page jump is requested.
    /// </summary>
    public void Req_ReturnButton()
    {
        if (m_Req_ReturnButton_Param == null)
        {
            m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
        }
    }
    private class Req_ReturnButton_Param
    {
        public Req_ReturnButton_Param()
        {
        }
    }

    private void Req_SelectUnion_Reset()
    {
        m_Req_SelectUnion_Param = null;
    }
    /// <summary>
    /// The index is used at REQ_SELECTUNION to read m_WorkData.m_UnionList, with no range check in
    /// this class.
    /// </summary>
    public void Req_SelectUnion(int a_data_listindex)
    {
        if (m_Req_SelectUnion_Param == null)
        {
            m_Req_SelectUnion_Param = new Req_SelectUnion_Param(new CallBackResultData(), a_data_listindex);
        }
    }
    private class Req_SelectUnion_Param
    {
        public CallBackResultData m_ResultData;
        public int m_Data_ListIndex = -1;

        public Req_SelectUnion_Param(CallBackResultData a_resultdata, int a_data_listindex)
        {
            m_ResultData = a_resultdata;
            m_Data_ListIndex = a_data_listindex;
        }
    }

    //参加許可ボタン
    private void Req_JoinOn_Reset()
    {
        m_Req_JoinOn_Param = null;
    }
    /// <summary>
    /// REQ_JOINON clears this request and goes back to VIEW_START, which fetches the list again.
    /// </summary>
    public void Req_JoinOn(int a_data_listindex)
    {
        if (m_Req_JoinOn_Param == null)
        {
            m_Req_JoinOn_Param = new Req_JoinOn_Param(new CallBackResultData(), a_data_listindex);
        }
    }
    private class Req_JoinOn_Param
    {
        public CallBackResultData m_ResultData;
        public int m_Data_ListIndex = -1;

        public Req_JoinOn_Param(CallBackResultData a_resultdata, int a_data_listindex)
        {
            m_ResultData = a_resultdata;
            m_Data_ListIndex = a_data_listindex;
        }
    }

    private void Req_JoinOff_Reset()
    {
        m_Req_JoinOff_Param = null;
    }
    /// <summary>
    /// The index names the union in the confirm dialog and is passed to the cancel request. The
    /// parameter's own result data receives the network outcome.
    /// </summary>
    public void Req_JoinOff(int a_data_listindex)
    {
        if (m_Req_JoinOff_Param == null)
        {
            m_Req_JoinOff_Param = new Req_JoinOff_Param(new CallBackResultData(), a_data_listindex);
        }
    }
    private class Req_JoinOff_Param
    {
        public CallBackResultData m_ResultData;
        public int m_Data_ListIndex = -1;

        public Req_JoinOff_Param(CallBackResultData a_resultdata, int a_data_listindex)
        {
            m_ResultData = a_resultdata;
            m_Data_ListIndex = a_data_listindex;
        }
    }

    /*
     * 内部処理
     */

    //構築時処理
    public void InitStart()
    {
    }

    //破棄時処理
    public void SetFinish()
    {
        // Releases the layout. A later STEP_LOAD builds a new one.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetFinish();
            m_LayoutData = null;
        }
        m_LayoutDataStepManager = null;
    }

    //開始処理のリセット
    private void EndStartClear()
    {
        // Runs from the constructor, from DispStart and at the end of STEP_EXITWAIT. It finishes
        // the layout, so every display starts from a fresh one, and it drops all pending requests.
        // It also clears m_ResultData, which is why DispStart stores the caller's result only
        // after calling it.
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
        Req_SelectUnion_Reset();
        Req_JoinOn_Reset();
        Req_JoinOff_Reset();
    }

    /*
     * 外部操作
     */

    //入力受付の停止
    public void SetMustDisableEvent(bool a_flag)
    {
        // Has no effect before STEP_LOAD has created the layout.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetMustDisableEvent(a_flag);
        }
    }

    //プライオリティ設定
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_Layer = a_layer;
        if (m_LayoutData != null)
        {
            m_LayoutData.SetLayer(a_layer);
        }
    }

    //外部からの開始リクエスト
    public bool DispStart(CallBackResultData a_resultdata)
    {
        // Accepted only when both the current and requested step are NONE. The load begins on the
        // next ContMain, and false is returned while a display is still running.
        if ((m_StepReq == eStep.NONE) &&
            (m_Step == eStep.NONE))
        {
            m_StepReq = eStep.STEP_LOAD;
            EndStartClear();

            m_ResultData = a_resultdata;

            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports busy from DispStart until STEP_EXITWAIT returns to NONE. With a_complete_stop false,
    /// STEP_EXITWAIT already counts as not busy. For example, after the return button IsBusy(false)
    /// is false while IsBusy(true) stays true until the layout finishes disabling.
    /// </summary>
    public bool IsBusy(bool a_complete_stop)
    {
        if ((m_StepReq == eStep.NONE) &&
            (m_Step == eStep.NONE))
        {
            return false;
        }
        if ((m_Step == eStep.STEP_EXITWAIT) &&
            !a_complete_stop)
        {
            return false;
        }
        return true;
    }

    /*
     * 情報基本取得・操作：外部
     */

    //外部から進めるGUIメインアクション
    public void ContGuiMain()
    {
        //ダイアログウィンドウの動作
        m_DialogWindow.Action_GuiMain();

        //レイアウトの情報を動かす
        if (m_LayoutData != null)
        {
            m_LayoutData.ContGuiMain();
        }
    }

    //外部から進める動作メイン
    public bool ContMain(bool a_uic_flag)
    {
        // The caller's flag is passed unchanged to the layout after the step logic.
        bool touch_enable = a_uic_flag;

        if (m_SubStepReq)
        {
            m_SubStepReq = false;
            m_SubStep++;
        }
        if (m_Step != m_StepReq)
        {
            m_Step = m_StepReq;
            m_SubStep = 0;
        }
        // Idle frames do no work and return false; every other frame returns true.
        if (m_Step == eStep.NONE)
        {
            return false;
        }

        //ネットワーク未接続のケア
        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

        switch (m_Step)
        {
            //終了シーケンス開始
            case eStep.STEP_EXITSTART:
                {
                    // Waits until no fade is running. FadeCheck then decides through next whether
                    // the exit fades; the layout's disable starts with that decision either way.
                    // With next true, sub-step 1 waits for the fade to end.
                    if (m_SubStep == 0)
                    {
                        if (Fader.ChkFadeNow())
                        {
                            break;
                        }
                        bool next = false;

                        if (m_Exit_FadeKey != null)
                        {
                            m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref next);

                            if (m_LayoutData != null)
                            {
                                m_LayoutData.DisableStart(next, m_Exit_DelayCount);
                            }
                        }
                        if (next)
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
                        if (Fader.ChkFadeNow())
                        {
                            break;
                        }
                        m_StepReq = eStep.STEP_EXITWAIT;
                    }
                }
                break;

            //終了シーケンス終了待ち
            case eStep.STEP_EXITWAIT:
                {
                    // Stays here until the layout reports its disable finished. After that,
                    // everything is cleared and the screen returns to idle, ready for another
                    // DispStart.
                    if (m_LayoutData != null)
                    {
                        if (m_LayoutData.IsDisableNow())
                        {
                            break;
                        }
                    }
                    EndStartClear();
                    m_StepReq = eStep.NONE;
                }
                break;

            //GUIダイアログウィンドウによるユーザー操作の反映のみを受け付ける物
            case eStep.STEP_DIALOGWAIT:
                {
                    m_DialogWindow.Action_Main(ref m_StepReq);
                }
                break;

            //GUIレイアウトによるユーザー操作の反映のみを受け付ける物
            case eStep.STEP_LAYOUTACTION:
                {
                    if (m_LayoutDataStepManager != null)
                    {
                        m_LayoutDataStepManager.Action(ref m_StepReq);
                    }
                }
                break;

            //GUIロード
            case eStep.STEP_LOAD:
                {
                    // The layout is created only when none exists; after EndStartClear there never
                    // is one. The step manager is built each time and points back to
                    // STEP_LAYOUTACTION.
                    if (m_SubStep == 0)
                    {
                        if (m_LayoutData == null)
                        {
                            Layout2TouchManager layout_touch = null;
                            m_CallBack.GetTouchManager(s_MyClassName, ref layout_touch);
                            m_LayoutData = new MakeUnionLayoutDataJoinRequestUnionListMenu(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), layout_touch);
                            m_LayoutData.InitStart();
                        }
                        m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);

                        m_SubStepReq = true;
                    }
                    else if (m_SubStep == 1)
                    {
                        // Moves on only when no fade, no network request and no layout
                        // initialisation is in progress.
                        if (Fader.ChkFadeNow())
                        {
                            break;
                        }
                        if (m_CallBack.IsBusy_Net())
                        {
                            break;
                        }
                        if (m_LayoutData != null)
                        {
                            if (m_LayoutData.IsInitNow())
                            {
                                break;
                            }
                        }
                        m_StepReq = eStep.STEP_INIT;
                    }
                }
                break;

            //GUI初期事始
            case eStep.STEP_INIT:
                {
                    // Does nothing of its own and passes straight on to VIEW_START.
                    if (m_SubStep == 0)
                    {
                        m_StepReq = eStep.VIEW_START;
                    }
                }
                break;

            case eStep.VIEW_START:
                {
                    //通信処理発動・データ整理
                    if (m_SubStep == 0)
                    {
                        // The list request fills m_WorkData. VIEW_START is entered again after
                        // join on, after join off and after a failed cancel, so the list is
                        // fetched again each time.
                        m_CallBack.Req_MakeUnionNet_GetJoinRequestUnionList(new CallBackResultData(), m_WorkData);
                        m_SubStepReq = true;
                    }
                    else if (m_SubStep == 1)
                    {
                        if (Fader.ChkFadeNow())
                        {
                            break;
                        }
                        // Waiting for the network here means SetDisp only runs once the fetched
                        // list is available.
                        if (m_CallBack.IsBusy_Net())
                        {
                            break;
                        }
                        if (m_LayoutData != null)
                        {
                            m_LayoutData.SetDisp(true, false);
                        }

                        if (!m_DispLayout)
                        {
                            m_DispLayout = true;
                        }
                        m_StepReq = eStep.VIEW_ACTION;
                    }
                }
                break;

            case eStep.VIEW_ACTION:
                {
                    if (m_SubStep == 0)
                    {
                        bool result = false;
                        // Fades in only when the view fade key allows it and the screen is
                        // currently faded out.
                        m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref result);
                        if (result)
                        {
                            if (Fader.ChkFadeOut())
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
                    // Checked on every frame of this step, not just at sub-step 0.
                    if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
                    {
                        Req_ReturnButton();
                    }

                    // Priority is return, then select, then join on, then join off. Only one
                    // starts per frame. Any others stay pending, and an exit clears them through
                    // EndStartClear.
                    if (m_Req_ReturnButton_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_RETURNBUTTON, new Call_RequestFix(Req_ReturnButton_Reset));
                        break;
                    }
                    if (m_Req_SelectUnion_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_SELECTUNION, new Call_RequestFix(Req_SelectUnion_Reset));
                        break;
                    }
                    if (m_Req_JoinOn_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_JOINON, new Call_RequestFix(Req_JoinOn_Reset));
                        break;
                    }
                    if (m_Req_JoinOff_Param != null)
                    {
                        m_StepReq = StartRequest(eStep.REQ_JOINOFF, new Call_RequestFix(Req_JoinOff_Reset));
                        break;
                    }
                }
                break;

            //選択動作ボタン
            case eStep.REQ_RETURNBUTTON:
                {
                    if (m_DispLayout)
                    {
                        m_DispLayout = false;
                    }
                    m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
                }
                break;

            //選択動作ボタン
            case eStep.REQ_RETURNBUTTON_WAIT:
                {
                    // These exit settings are read by STEP_EXITSTART once RequestFix moves there.
                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;

                    if (m_ResultData != null)
                    {
                        // Success with message None tells the caller the screen simply closed.
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.None;
                    }

                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                break;

            //選択動作決定
            case eStep.REQ_SELECTUNION:
                {
                    // Selecting a union closes this screen and reports success with a scene change
                    // to Union_View.
                    m_Exit_FadeKey = "FADEKEY_FADEOUT";
                    m_Exit_DelayCount = -1;

                    if (m_ResultData != null)
                    {
                        m_ResultData.issuccess = true;
                        m_ResultData.message = CallBackResultData.eMessage.Message_Data;
                        m_ResultData.scenechange = CallBackResultData.eSceneChange.Union_View;

                        //結果報告
                        m_ResultData.result_id = m_WorkData.m_UnionList[m_Req_SelectUnion_Param.m_Data_ListIndex].m_UnionId;
                    }
                    m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                }
                break;

            //参加許可動作決定
            case eStep.REQ_JOINON:
                {
                    // Makes no network call; it drops the request and fetches the list again.
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                break;

            //参加許可取り消し動作決定
            case eStep.REQ_JOINOFF:
                {
                    // Label 627 is shown with the selected union's name as its argument. Yes leads
                    // to REQ_JOINOFF_YES and No to REQ_JOINOFF_NO.
                    m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_JOINOFF_YES, eStep.REQ_JOINOFF_NO,
                        new Label_Id_And_Args(627, m_WorkData.m_UnionList[m_Req_JoinOff_Param.m_Data_ListIndex].m_UnionName),
                        Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
                }
                break;

            case eStep.REQ_JOINOFF_YES:
                {
                    // The request stays pending, so its index and result data are still available
                    // to REQ_JOINOFF_NET.
                    m_StepReq = eStep.REQ_JOINOFF_NET;
                }
                break;

            case eStep.REQ_JOINOFF_NO:
                {
                    // Drops the request and resumes the list without fetching it again.
                    // VIEW_ACTION's sub-step 0 turns input back on.
                    m_StepReq = RequestFix(eStep.VIEW_ACTION);
                }
                break;

            case eStep.REQ_JOINOFF_NET:
                {
                    // The cancel result goes into the request's own CallBackResultData. EndWaitNet
                    // receives IsBusy_Net as a method group together with REQ_JOINOFF_NET_END, and
                    // its return value becomes the next requested step.
                    m_CallBack.Req_MakeUnionNet_JoinCancel(m_Req_JoinOff_Param.m_ResultData, m_WorkData, m_Req_JoinOff_Param.m_Data_ListIndex);
                    m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_JOINOFF_NET_END, m_CallBack.IsBusy_Net);
                }
                break;

            case eStep.REQ_JOINOFF_NET_END:
                {
                    //NEEDリスト・データの更新
                    m_WorkData.m_Need_JoinRequestUnionList = true;
                    // Both flags are set before the outcome is checked, so they are raised on
                    // success and on failure alike.
                    m_WorkData.m_Need_UnionId = true;

                    // On success, an OK dialog with label 628 and the union name comes first. Its
                    // OK leads to REQ_JOINOFF_NET_OK, which reloads the list.
                    if (m_Req_JoinOff_Param.m_ResultData.issuccess)
                    {
                        m_StepReq = m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_JOINOFF_NET_OK, null,
                            new Label_Id_And_Args(628, m_WorkData.m_UnionList[m_Req_JoinOff_Param.m_Data_ListIndex].m_UnionName),
                            Render2DManager.eLayer.TOP, null);
                    }
                    else
                    {
                        //失敗した場合はもう一回最初まで行こう
                        m_StepReq = RequestFix(eStep.VIEW_START);
                    }
                }
                break;

            case eStep.REQ_JOINOFF_NET_OK:
                {
                    // Drops the join-off request and goes back to VIEW_START to fetch the updated
                    // list.
                    m_StepReq = RequestFix(eStep.VIEW_START);
                }
                break;
        }

        // Runs after the step logic on every non-idle frame, so input enabled or disabled by a
        // step applies in the same frame.
        if (m_LayoutData != null)
        {
            m_LayoutData.ContMain(touch_enable);
        }
        // The network tick runs last, after the step logic and the layout tick, on every non-idle
        // frame.
        m_CallBack.ContNetMain();

        return true;
    }
}
