/*
 * Runs a confirm-and-upgrade flow that raises a slot maximum, as a tick-driven step machine with
 * no layout of its own. DispStart queues STEP_LOAD; ContMain passes through load, init and view,
 * and VIEW_ACTION raises the auto request by itself. That request shows a yes/no item dialog with
 * the cost and, on yes, sends the network request. On result code -20102 it offers the shop, and
 * it repeats the confirm dialog if the stone count changed there. Dialogs and network waits go to
 * the dialog and layout step managers, which write the next step into m_StepReq. Requested steps
 * and sub-steps take effect on the next ContMain call.
 */
using System;
using System.Diagnostics.CodeAnalysis;

public class BombDoraDispSlotMaxUp
{
    public const string s_MyClassName = "BombDoraDispSlotMaxUp";

    /// <summary>
    /// The _YES, _NO and _SHOP_VIEW_END steps are handed to the dialog manager as the steps to
    /// return to after each dialog.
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

        REQ_AUTO,                       // リクエスト自動強化
        REQ_AUTO_YES,                   // YESリクエスト自動強化
        REQ_AUTO_NO,                    // NOリクエスト自動強化
        REQ_AUTO_NET,                   // NETリクエスト自動強化
        REQ_AUTO_NET_END,               // NET終了リクエスト自動強化
        REQ_AUTO_MAGICSTONE,            // マジカストーン足りませんリクエスト自動強化
        REQ_AUTO_MAGICSTONE_YES,        // マジカストーン足りませんYESリクエスト自動強化
        REQ_AUTO_MAGICSTONE_NO,         // マジカストーン足りませんNOリクエスト自動強化
        REQ_AUTO_MAGICSTONE_SHOP_VIEW,  // マジカストーン足りませんSHOP見るリクエスト自動強化
        REQ_AUTO_MAGICSTONE_SHOP_VIEW_END,  // マジカストーン足りませんSHOP見る終了リクエスト自動強化
        REQ_AUTO_END,                   // 終了リクエスト自動強化

        NUM,
    };

    private BombDoraTool.BombDoraWorkData m_WorkData = null;

    /// <summary>
    /// Result object from DispStart; REQ_AUTO_END marks it successful, and EndStartClear drops it.
    /// </summary>
    private CallBackResultData m_ResultData = null;
    private ComDisp2DDefaultCallBack m_CallBack;
    private LayoutData_DialogStepManager<eStep> m_DialogWindow;
    private LayoutDataStepManager<eStep> m_LayoutDataStepManager;

    /// <summary>
    /// m_StepReq becomes m_Step at the top of the next ContMain, resetting m_SubStep to 0.
    /// m_SubStepReq bumps m_SubStep one tick later.
    /// </summary>
    private eStep m_Step = eStep.NONE;
    private eStep m_StepReq = eStep.NONE;
    private int m_SubStep = 0;
    private bool m_SubStepReq = false;

    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;
    /// <summary>
    /// Only records that the view step was entered; nothing is opened here.
    /// </summary>
    private bool m_DispLayout = false;

    private string m_Exit_FadeKey = null;
    private int m_Exit_DelayCount = 0;

    public BombDoraDispSlotMaxUp(BombDoraTool.BombDoraWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
    {
        m_WorkData = a_workdata;
        m_CallBack = a_callback;
        m_DialogWindow = new LayoutData_DialogStepManager<eStep>(m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
        m_Layer = a_layer;
        m_LayoutDataStepManager = null;

        m_Step = eStep.NONE;
        m_StepReq = eStep.NONE;
        m_SubStep = 0;
        m_SubStepReq = false;

        m_Exit_FadeKey = null;
        m_Exit_DelayCount = 0;

        EndStartClear();
    }

    private delegate void Call_RequestFix();
    private Call_RequestFix m_Call_RequestFix;

    /// <summary>
    /// Carries the result object that the network request fills and REQ_AUTO_NET_END reads.
    /// </summary>
    private class Req_Auto_Param
    {
        public CallBackResultData m_ResultData;
        public Req_Auto_Param(CallBackResultData a_resultdata)
        {
            m_ResultData = a_resultdata;
        }
    }

    /// <summary>
    /// Replaces any earlier callback, since it is nulled before +=, and returns the target step for
    /// direct assignment to m_StepReq.
    /// </summary>
    private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
    {
        m_Call_RequestFix = null;
        m_Call_RequestFix += a_callback;
        return a_step_to;
    }

    /// <summary>
    /// Must follow StartRequest, because the delegate is invoked as is. It clears the pending auto
    /// request and returns the step to continue with.
    /// </summary>
    private eStep RequestFix(eStep a_step_to)
    {
        m_Call_RequestFix();
        m_Call_RequestFix = null;
        return a_step_to;
    }

    public void Req_PlaySound(CallBackSoundData a_sounddata)
    {
        m_CallBack.PlaySound(a_sounddata);
    }

    private Req_Auto_Param m_Req_Auto_Param = null;
    private void Req_Auto_Reset()
    {
        m_Req_Auto_Param = null;
    }
    /// <summary>
    /// Creates a pending request with a fresh result object only when none is pending. VIEW_ACTION
    /// calls it, so the flow starts without user input.
    /// </summary>
    public void Req_Auto()
    {
        if (m_Req_Auto_Param == null)
        {
            m_Req_Auto_Param = new Req_Auto_Param(new CallBackResultData());
        }
    }

    public void InitStart()
    {
    }

    public void SetFinish()
    {
        m_LayoutDataStepManager = null;
    }

    /// <summary>
    /// Used by the constructor, DispStart and STEP_EXITWAIT. It forgets the result object, callback
    /// and step manager and drops the pending request.
    /// </summary>
    private void EndStartClear()
    {
        m_DispLayout = false;

        m_ResultData = null;
        m_Call_RequestFix = null;

        m_LayoutDataStepManager = null;

        // リクエストも全部とる
        Req_Auto_Reset();
    }

    public void SetMustDisableEvent(bool a_flag)
    {
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_Layer = a_layer;
    }

    /// <summary>
    /// Accepts only when fully idle; EndStartClear runs before the result is stored because it
    /// nulls m_ResultData.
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
    /// STEP_EXITWAIT completes in one tick here, so a false a_complete_stop shortens the busy time
    /// by at most that tick.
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
    }

    /// <summary>
    /// Returns false when idle and true otherwise. The network callback is ticked on every active
    /// call.
    /// </summary>
    public bool ContMain(bool a_uic_flag)
    {
        if (m_SubStepReq) { m_SubStepReq = false; ++m_SubStep; }
        if (m_Step != m_StepReq) { m_Step = m_StepReq; m_SubStep = 0; }

        if (m_Step == eStep.NONE) { return false; }

        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

        switch (m_Step)
        {
            // If the exit key starts a fade, sub-step 1 waits for the fader; otherwise it goes
            // straight to STEP_EXITWAIT.
            case eStep.STEP_EXITSTART:
                if (m_SubStep == 0)
                {                    // 終了開始
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    bool fade_state = false;
                    if (m_Exit_FadeKey != null)
                    {
                        m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref fade_state);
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
            // Nothing is left to wait for, so it clears and returns to NONE at once.
            case eStep.STEP_EXITWAIT:           // 終了待ち
                EndStartClear();
                m_StepReq = eStep.NONE;					// 次へ
                break;

            case eStep.STEP_DIALOGWAIT:         // ダイアログ待ち
                m_DialogWindow.Action_Main(ref m_StepReq);
                break;

            // The layout step manager writes the step to continue with into m_StepReq while a wait
            // it started is running.
            case eStep.STEP_LAYOUTACTION:       // レイアウト再生中
                if (m_LayoutDataStepManager != null)
                {
                    m_LayoutDataStepManager.Action(ref m_StepReq);
                }
                break;

            // The step manager is created with no layout; REQ_AUTO_NET needs it for EndWaitNet.
            case eStep.STEP_LOAD:
                if (m_SubStep == 0)
                {
                    m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(null, eStep.STEP_LAYOUTACTION);
                    m_SubStepReq = true;

                }
                else if (m_SubStep == 1)
                {
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    if (m_CallBack.IsBusy_Net() != false) { break; } // ネットの通信が終わるのを待つ

                    m_StepReq = eStep.STEP_INIT;					// 次へ
                }
                break;
            case eStep.STEP_INIT:
                if (m_SubStep == 0)
                {					// 初期化
                    m_StepReq = eStep.VIEW_START;					// 次へ
                }
                break;

            // 表示開始
            case eStep.VIEW_START:
                if (m_SubStep == 0)
                {				// レイアウトが開けるのを待つ
                    if (Fader.ChkFadeNow() != false) { break; } // フェードが終わるまで待つ
                    if (m_CallBack.IsBusy_Net() != false) { break; } // ネットの通信が終わるのを待つ

                    if (!m_DispLayout)
                    {															// あけてない
                        m_DispLayout = true;
                    }
                    m_StepReq = eStep.VIEW_ACTION;					// 次へ
                }
                break;
            // ボタン表示アクション
            case eStep.VIEW_ACTION:               // 表示中
                if (m_SubStep == 0)
                {
                    bool async_fade = false;
                    m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref async_fade);
                    if (async_fade && Fader.ChkFadeOut())
                    {
                        Fader.StartFadeIn();	// フェードＯＵＴしてたら、内部で非同期ロードを開始しとき
                    }
                    Req_Auto();
                    m_SubStepReq = true;
                }
                // 強化する
                if (m_Req_Auto_Param != null) { m_StepReq = StartRequest(eStep.REQ_AUTO, new Call_RequestFix(Req_Auto_Reset)); break; }
                break;

            // 強化する
            case eStep.REQ_AUTO:
                {
                    int id = ParamCommon.GetItemIdFromItemNo(10001);
                    long max_up_cost = ParamCommon.GetItemFromItemId(id).GetParam(0);
                    string name = ParamCommon.GetItemFromItemId(id).GetName();

                    long value = m_WorkData.m_MagicStone_SlotMaxUp;
                    m_StepReq = m_DialogWindow.StartDialog_ComAlart_WithItemYesNo(
                        eStep.REQ_AUTO_YES, eStep.REQ_AUTO_NO
                        , max_up_cost
                        , -1
                        , new Label_Id_And_Args(535, value), new Label_Id_And_Args(549, string.Empty), new Label_Id_And_Args(16, name, value.ToString())
                        , null);
                }
                break;
            case eStep.REQ_AUTO_YES:
                m_StepReq = eStep.REQ_AUTO_NET;

                break;
            case eStep.REQ_AUTO_NO:
                m_StepReq = eStep.REQ_AUTO_END;
                break;
            // Sends the request with the pending result object, then takes from EndWaitNet the
            // next step, given REQ_AUTO_NET_END and IsBusy_Net as its wait condition.
            case eStep.REQ_AUTO_NET:
                m_CallBack.Req_BombDoraNet_SlotMaxUp(m_Req_Auto_Param.m_ResultData, m_WorkData);
                m_StepReq = m_LayoutDataStepManager.EndWaitNet(eStep.REQ_AUTO_NET_END, m_CallBack.IsBusy_Net);
                break;
            // Requests a data refresh first. Only a failure with code -20102 leads to the shop
            // prompt; success or any other failure ends the flow.
            case eStep.REQ_AUTO_NET_END:
                VillageMain.SetNetDataReq();

                if (!m_Req_Auto_Param.m_ResultData.issuccess && m_Req_Auto_Param.m_ResultData.result_netresultcode == -20102)
                {
                    // マジカストーンが足りない
                    m_StepReq = eStep.REQ_AUTO_MAGICSTONE;
                }
                else
                {
                    m_StepReq = eStep.REQ_AUTO_END;
                    break;
                }
                break;

            // Shows the prompt on the TOP layer with no button sounds; yes opens the shop, no
            // ends.
            case eStep.REQ_AUTO_MAGICSTONE:
                m_StepReq = m_DialogWindow.StartDialog_YesNo_AutoSize(
                    eStep.REQ_AUTO_MAGICSTONE_YES, eStep.REQ_AUTO_MAGICSTONE_NO
                    , new Label_Id_And_Args(540, null), Render2DManager.eLayer.TOP, null, ComSound.eSeList.NONE, ComSound.eSeList.NONE);
                break;
            case eStep.REQ_AUTO_MAGICSTONE_YES:
                m_StepReq = eStep.REQ_AUTO_MAGICSTONE_SHOP_VIEW;

                break;
            case eStep.REQ_AUTO_MAGICSTONE_NO:
                m_StepReq = eStep.REQ_AUTO_END;
                break;
            case eStep.REQ_AUTO_MAGICSTONE_SHOP_VIEW:
                m_StepReq = m_DialogWindow.StartDialog_Shop(eStep.REQ_AUTO_MAGICSTONE_SHOP_VIEW_END, ComShop.eShopType.ALL, ComShop.eTabType.MAG_STONE, null);
                break;
            // Compares the stone count saved before the shop with the current one. Any change,
            // such as 100 before and 200 after, goes back to REQ_AUTO and shows the confirm dialog
            // again; no change ends.
            case eStep.REQ_AUTO_MAGICSTONE_SHOP_VIEW_END:
                {
                    LayoutData_DialogStepManager<eStep>.ShopState last_state = m_DialogWindow.GetBeforeShopState();
                    if (last_state.magicstone != ComUser.MagStoneRest)
                    {
                        m_StepReq = eStep.REQ_AUTO;
                    }
                    else
                    {
                        m_StepReq = eStep.REQ_AUTO_END;
                    }
                }
                break;
            // Reached after a decline, an ended network request or leaving the shop. In each case
            // the caller's result is marked successful, and RequestFix clears the pending request
            // before exit.
            case eStep.REQ_AUTO_END:
                m_Exit_FadeKey = "FADEKEY_FADEOUT"; m_Exit_DelayCount = -1;
                if (m_ResultData != null) { m_ResultData.issuccess = true; m_ResultData.message = CallBackResultData.eMessage.None; }
                m_StepReq = RequestFix(eStep.STEP_EXITSTART);
                break;
        }

        m_CallBack.ContNetMain();
        return true;
    }

}
