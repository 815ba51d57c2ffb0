/*
 * Shows a result dialog through a step machine that advances one tick per ContMain call. DispStart
 * stores the caller's result object and queues STEP_LOAD. ContMain then creates the layout, waits
 * for fade, network and layout loading, opens the layout and enables input, and waits in
 * VIEW_ACTION for a decide or cancel request. Either request closes the layout, marks the result
 * and runs the shared exit steps back to NONE. This instance is handed to the layout as its root,
 * so Req_Decide, Req_Cancel and Req_PlaySound act as input entry points; they only record a
 * pending request or forward to the callback.
 */
using System;
using UnityEngine;

public class BombDoraDispResultDialog : IBombDoraLayoutDataResultDialog, IBombDoraLayoutDataResultDialogRoot
{
    public const string s_MyClassName = "BombDoraDispResultDialog";

    /// <summary>
    /// NUM and STEP_DIALOGWAIT go to the dialog step manager's constructor, and STEP_LAYOUTACTION
    /// to the layout step manager's, so those managers can hand control back into this enum.
    /// </summary>
    private enum eStep
    {
        NONE = 0,
        STEP_EXITSTART,                 // 共通終了リクエスト
        STEP_EXITWAIT,                  // 共通終了待ち

        STEP_DIALOGWAIT,                // ダイアログ呼び出し待ち
        STEP_LAYOUTACTION,              // レイアウト再生中
        //
        STEP_LOAD,                      // データ読み込み開始
        STEP_INIT,                      // 初期化

        VIEW_START,                     // 表示開始
        VIEW_ACTION,                    // 表示アクション

        REQ_DECIDE,                     // 決定リクエスト
        REQ_DECIDE_WAIT,                // 決定リクエスト待ち
        REQ_CANCEL,                     // キャンセルリクエスト
        REQ_CANCEL_WAIT,                // キャンセルリクエスト待ち

        NUM,
    };

    private BombDoraTool.BombDoraWorkData m_WorkData = null;

    /// <summary>
    /// Result object from DispStart; decide and cancel write success into it, and EndStartClear
    /// drops the reference.
    /// </summary>
    private CallBackResultData m_ResultData = null;
    private ComDisp2DDefaultCallBack m_CallBack;
    private LayoutData_DialogStepManager<eStep> m_DialogWindow;
    private LayoutDataStepManager<eStep> m_LayoutDataStepManager;

    /// <summary>
    /// m_Step is the step run this tick, and m_StepReq is the next one, applied at the top of the
    /// next ContMain. A raised m_SubStepReq bumps m_SubStep next tick, but a step change then
    /// resets it to 0.
    /// </summary>
    private eStep m_Step = eStep.NONE;
    private eStep m_StepReq = eStep.NONE;
    private int m_SubStep = 0;
    private bool m_SubStepReq = false;

    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
    private BombDoraLayoutDataResultDialogRoot m_LayoutData = null;
    /// <summary>
    /// Set once the open animation has started, so the close animation in REQ_DECIDE or REQ_CANCEL
    /// plays only for a layout that was opened.
    /// </summary>
    private bool m_DispLayout = false;

    /// <summary>
    /// Read by STEP_EXITSTART. When the key is null no fade is checked and exit goes straight to
    /// STEP_EXITWAIT.
    /// </summary>
    private string m_Exit_FadeKey = null;
    private int m_Exit_DelayCount = 0;

    public BombDoraDispResultDialog(BombDoraTool.BombDoraWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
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

        // Leaves a new instance idle, with no layout, result or pending request.
        EndStartClear();
    }

    /// <summary>
    /// Holds one reset callback, set by StartRequest and run by RequestFix, which clears the
    /// pending flag that started the current request.
    /// </summary>
    private delegate void Call_RequestFix();
    private Call_RequestFix m_Call_RequestFix;

    private class Req_Decide_Param
    {
        public CallBackResultData m_ResultData;
        public Req_Decide_Param(CallBackResultData a_resultdata)
        {
            m_ResultData = a_resultdata;
        }
    }

    private class Req_Cancel_Param
    {
        public Req_Cancel_Param()
        {
        }
    }

    /// <summary>
    /// Blocks layout input and replaces any earlier callback, since it is nulled before +=. Returns
    /// the target step so the caller can assign m_StepReq in one line.
    /// </summary>
    private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
    {
        if (m_LayoutData != null) { m_LayoutData.SetInput(false); }
        m_Call_RequestFix = null;
        m_Call_RequestFix += a_callback;
        return a_step_to;
    }

    /// <summary>
    /// Must follow StartRequest, because the delegate is invoked as is. It blocks input, clears the
    /// pending decide or cancel flag through the stored reset, and returns the step to continue
    /// with.
    /// </summary>
    private eStep RequestFix(eStep a_step_to)
    {
        if (m_LayoutData != null) { m_LayoutData.SetInput(false); }
        m_Call_RequestFix();
        m_Call_RequestFix = null;
        return a_step_to;
    }

    public void Req_PlaySound(CallBackSoundData a_sounddata)
    {
        m_CallBack.PlaySound(a_sounddata);
    }

    private Req_Decide_Param m_Req_Decide_Param = null;
    private void Req_Decide_Reset()
    {
        m_Req_Decide_Param = null;
    }
    /// <summary>
    /// Repeated calls before VIEW_ACTION consumes the request are ignored, because a param is
    /// created only when none is pending.
    /// </summary>
    public void Req_Decide()
    {
        if (m_Req_Decide_Param == null)
        {
            m_Req_Decide_Param = new Req_Decide_Param(new CallBackResultData());
        }
    }

    private Req_Cancel_Param m_Req_Cancel_Param = null;
    private void Req_Cancel_Reset()
    {
        m_Req_Cancel_Param = null;
    }
    /// <summary>
    /// VIEW_ACTION checks decide before cancel, so if both are pending, decide is taken.
    /// </summary>
    public void Req_Cancel()
    {
        if (m_Req_Cancel_Param == null)
        {
            m_Req_Cancel_Param = new Req_Cancel_Param();
        }
    }

    public void InitStart()
    {
    }

    /// <summary>
    /// After this, every layout call in ContMain is skipped by its null guard.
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
    /// Used by the constructor, by DispStart and by STEP_EXITWAIT. It finishes and drops the
    /// layout, forgets the result object and drops both pending requests.
    /// </summary>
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

        // リクエストも全部とる
        Req_Decide_Reset();
        Req_Cancel_Reset();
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

    /// <summary>
    /// Accepts only when both m_Step and m_StepReq are NONE; otherwise it returns false. The clear
    /// comes before the result is stored, because EndStartClear nulls m_ResultData.
    /// </summary>
    public bool DispStart(CallBackResultData a_resultdata)
    {
        if (m_StepReq != eStep.NONE || m_Step != eStep.NONE) { return false; }  // ビジーチェック

        m_StepReq = eStep.STEP_LOAD;
        EndStartClear();
        m_ResultData = a_resultdata;

        return true;
    }

    /// <summary>
    /// With a_complete_stop false, STEP_EXITWAIT already counts as idle, so a caller can move on
    /// while the layout is still disabling; with true it waits for NONE.
    /// </summary>
    public bool IsBusy(bool a_complete_stop)
    {
        if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
        {									// ビジーチェック
            return false; // ビジーじゃねー
        }
        if (m_Step == eStep.STEP_EXITWAIT && (!a_complete_stop))
        {			// 完全終了じゃないとダメって時には抜ける・・・。
            return false;
        }
        return true; // ビジーだー
    }

    public void ContGuiMain()
    {
        m_DialogWindow.Action_GuiMain();
        if (m_LayoutData != null)
        {
            m_LayoutData.ContGuiMain();
        }
    }

    /// <summary>
    /// Returns false when idle and true otherwise. Example: after DispStart the first call runs
    /// STEP_LOAD sub-step 0, which builds the layout and raises m_SubStepReq. The second call runs
    /// sub-step 1, which holds until fade, network and layout init are done and then requests
    /// STEP_INIT.
    /// </summary>
    public bool ContMain(bool a_uic_flag)
    {
        if (m_SubStepReq) { m_SubStepReq = false; ++m_SubStep; }
        if (m_Step != m_StepReq) { m_Step = m_StepReq; m_SubStep = 0; }

        if (m_Step == eStep.NONE) { return false; }

        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

        switch (m_Step)
        {
            // Sub-step 0 hides the view, asks the callback whether the exit key starts a fade, and
            // starts the layout's disable with that state and m_Exit_DelayCount. With a fade,
            // sub-step 1 waits for the fader before STEP_EXITWAIT.
            case eStep.STEP_EXITSTART:
                if (m_SubStep == 0)
                {                    // 終了開始
                    m_WorkData.m_ViewFlag = false;
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    bool fade_state = false;
                    if (m_Exit_FadeKey != null)
                    {
                        m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade_state);
                        if (m_LayoutData != null)
                        { m_LayoutData.DisableStart(fade_state, m_Exit_DelayCount); }
                    }
                    if (fade_state)
                    {				// フェード中
                        m_SubStepReq = true;	// 次へ
                    }
                    else
                    {												// フェードしてない
                        m_StepReq = eStep.STEP_EXITWAIT;				// 終り待ちへ
                    }
                }
                else if (m_SubStep == 1)
                {                // 終了中
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    m_StepReq = eStep.STEP_EXITWAIT;				// 次へ
                }
                break;
            // Holds while the layout still reports it is disabling, then clears everything so
            // IsBusy turns false.
            case eStep.STEP_EXITWAIT:           // 終了待ち
                if (m_LayoutData != null)
                {
                    if (m_LayoutData.IsDisableNow() != false) { break; } // レイアウトが残っている間は待つ
                }
                EndStartClear();
                m_StepReq = eStep.NONE;					// 次へ
                break;

            // The dialog manager writes the step to return to into m_StepReq when its dialog
            // finishes.
            case eStep.STEP_DIALOGWAIT:         // ダイアログ待ち
                m_DialogWindow.Action_Main(ref m_StepReq);
                break;

            case eStep.STEP_LAYOUTACTION:       // レイアウト再生中
                if (m_LayoutDataStepManager != null)
                {
                    m_LayoutDataStepManager.Action(ref m_StepReq);
                }
                break;

            // The layout is built only if absent, with this instance as root and a touch manager
            // fetched by class name. A new layout step manager is made on every load.
            case eStep.STEP_LOAD:
                if (m_SubStep == 0)
                {
                    if (m_LayoutData == null)
                    {
                        Layout2TouchManager touch_manager = null;
                        m_CallBack.GetTouchManager(s_MyClassName, ref touch_manager);
                        m_LayoutData = new BombDoraLayoutDataResultDialogRoot(m_WorkData, this, m_Layer, m_CallBack.GetLayoutItemCollector(), touch_manager);
                        m_LayoutData.InitStart();
                    }
                    m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);
                    m_SubStepReq = true;
                }
                else if (m_SubStep == 1)
                {
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    if (m_CallBack.IsBusy_Net() != false) { break; } // ネットの通信が終わるのを待つ
                    if (m_LayoutData != null && m_LayoutData.IsInitNow() != false) { break; }  // ローディング中
                    m_StepReq = eStep.STEP_INIT;					// 次へ
                }
                break;
            // Plays the IMPORTANT1 sound once on entry, then moves on.
            case eStep.STEP_INIT:
                if (m_SubStep == 0)
                {					// 初期化
                    m_CallBack.PlaySound(new CallBackSoundData(ComSound.eSeList.IMPORTANT1));
                    m_StepReq = eStep.VIEW_START;					// 次へ
                }
                break;

            // 表示開始
            case eStep.VIEW_START:
                if (m_SubStep == 0)
                {
                    m_SubStepReq = true;
                }
                else if (m_SubStep == 1)
                {
                    if (m_CallBack.IsBusy_Net() != false) { break; } // ネットの通信が終わるのを待つ
                    m_SubStepReq = true;
                }
                else if (m_SubStep == 2)
                {				// レイアウトが開けるのを待つ
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    if (m_CallBack.IsBusy_Net() != false) { break; } // ネットの通信が終わるのを待つ

                    m_WorkData.m_ViewFlag = true;
                    if (m_LayoutData != null) { m_LayoutData.SetDisp(true); }
                    if (!m_DispLayout)
                    {															// あけてない
                        m_DispLayout = true;
                        if (m_LayoutData != null)
                        {
                            m_LayoutData.SetDisp_SetOpenAnime();
                        }
                    }
                    m_StepReq = eStep.VIEW_ACTION;					// 次へ
                }
                break;
            // Sub-step 0 runs once: it starts a fade-in if the view fade is asynchronous and the
            // screen is faded out, then enables input. On every tick, a pending error-page jump
            // becomes a cancel request.
            case eStep.VIEW_ACTION:               // 表示中
                if (m_SubStep == 0)
                {
                    bool async_fade = false;
                    m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref async_fade);
                    if (async_fade && Fader.ChkFadeOut())
                    {
                        Fader.StartFadeIn();
                    }
                    if (m_LayoutData != null) { m_LayoutData.SetInput(true); }
                    m_SubStepReq = true;
                }
                if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() != false)
                {
                    Req_Cancel();
                }
                // 決定する
                if (m_Req_Decide_Param != null) { m_StepReq = StartRequest(eStep.REQ_DECIDE, new Call_RequestFix(Req_Decide_Reset)); break; }
                // キャンセルする
                if (m_Req_Cancel_Param != null) { m_StepReq = StartRequest(eStep.REQ_CANCEL, new Call_RequestFix(Req_Cancel_Reset)); break; }
                break;

            // 決定する
            case eStep.REQ_DECIDE:
                if (m_DispLayout)
                {
                    m_DispLayout = false;
                    if (m_LayoutData != null)
                    {
                        m_LayoutData.SetDisp_SetCloseAnime();
                    }
                }
                m_StepReq = eStep.REQ_DECIDE_WAIT;
                break;
            // Waits for the close animation, sets exit fade key FADEKEY_FADEOUT with delay -1,
            // marks the result successful with no message, and clears the decide flag through
            // RequestFix.
            case eStep.REQ_DECIDE_WAIT:
                if (m_LayoutData != null && m_LayoutData.SetDisp_IsAnime()) { break; } // 閉じるのを待つ
                m_Exit_FadeKey = "FADEKEY_FADEOUT"; m_Exit_DelayCount = -1;
                if (m_ResultData != null) { m_ResultData.issuccess = true; m_ResultData.message = CallBackResultData.eMessage.None; }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;

            // キャンセルする
            case eStep.REQ_CANCEL:
                if (m_DispLayout)
                {
                    m_DispLayout = false;
                    if (m_LayoutData != null)
                    {
                        m_LayoutData.SetDisp_SetCloseAnime();
                    }
                }
                m_StepReq = eStep.REQ_CANCEL_WAIT;
                break;
            // Mirrors REQ_DECIDE_WAIT and also sets issuccess to true, so the result object alone
            // does not tell a cancel from a decide.
            case eStep.REQ_CANCEL_WAIT:
                if (m_LayoutData != null && m_LayoutData.SetDisp_IsAnime()) { break; } // 閉じるのを待つ
                m_Exit_FadeKey = "FADEKEY_FADEOUT"; m_Exit_DelayCount = -1;
                if (m_ResultData != null) { m_ResultData.issuccess = true; m_ResultData.message = CallBackResultData.eMessage.None; }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;
        }

        // Runs on every active tick after the switch, including ticks where a step broke early to
        // wait.
        if (m_LayoutData != null)
        {
            m_LayoutData.ContMain(a_uic_flag);
        }
        m_CallBack.ContNetMain();
        return true;
    }
}
