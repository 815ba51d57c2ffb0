/*
 * Runs the trade screen as a step machine that advances once per ContMain call. DispStart queues
 * STEP_LOAD, which creates the layout. VIEW_START then rebuilds the weapon state and requests the
 * trade list, and VIEW_ACTION waits for input. The public Req_* methods only record a pending
 * parameter object. VIEW_ACTION takes at most one of them per pass in a fixed priority order:
 * StartRequest locks input and stores that request's reset, and the request's REQ_* chain ends in
 * RequestFix, which clears it. Steps change only through m_StepReq, which takes effect on the next
 * ContMain call, and exit waits for the fade and the layout disable before EndStartClear returns
 * the view to idle.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 交換所画面.
/// </summary>
public class TradeDispView :
    //Layout
    ILayoutDataResourceCount,
    ILayoutDataReturnButton,
    ILayoutDataWeaponCount,
    //
    ITradeLayoutDataListItem,
    ITradeLayoutDataView
{
    /// <summary>
    /// Used as the key when asking the callback for a touch manager in STEP_LOAD.
    /// </summary>
    public const string s_MyClassName = "TradeDispView";

    //********************************************************
    //状態.

    private enum eStep : int
    {
        /// <summary>
        /// NONE in both m_Step and m_StepReq is the idle state: DispStart accepts a start only
        /// then, and IsBusy reports false.
        /// </summary>
        NONE = 0,
        STEP_EXITSTART = 1,
        STEP_EXITWAIT = 2,
        /// <summary>
        /// Given to the dialog manager in the constructor as the step it runs in; while a dialog is
        /// open, ContMain hands each frame to Action_Main.
        /// </summary>
        STEP_DIALOGWAIT = 3,
        STEP_LAYOUTACTION = 4,
        /// <summary>
        /// Entry step queued by DispStart; the normal start path is STEP_LOAD, STEP_INIT,
        /// VIEW_START, then VIEW_ACTION.
        /// </summary>
        STEP_LOAD = 5,
        STEP_INIT = 6,
        VIEW_START = 7,
        /// <summary>
        /// Idle loop while the screen is shown. Every REQ_* chain leaves from here and ends in
        /// VIEW_ACTION, VIEW_START or STEP_EXITSTART.
        /// </summary>
        VIEW_ACTION = 8,
        /// <summary>
        /// The REQ_* values come in groups, one per request kind, each running from its entry step
        /// to a RequestFix call.
        /// </summary>
        REQ_RETURNBUTTON = 9,
        REQ_RETURNBUTTON_WAIT = 10,
        REQ_LOADLIST = 11,
        REQ_LOADLIST_WAIT = 12,
        REQ_SHOP = 13,
        REQ_SHOP_VIEW = 14,
        REQ_SHOP_VIEW_END = 15,
        REQ_SELECT = 16,
        REQ_SELECT_VIEW = 17,
        REQ_SELECT_TOWEAPONSELECT = 18,
        REQ_SELECT_CANCELEND = 19,
        REQ_SELECT_TRADEEND = 20,
        REQ_WEAPONMAX = 21,
        REQ_WEAPONMAX_VIEW = 22,
        REQ_WEAPONMAX_VIEW_END = 23,
        REQ_RECVLIST = 24,
        REQ_HELP = 25,
        REQ_INFO = 26,
        REQ_INFO_VIEW = 27,
        REQ_INFO_VIEW_ITEM = 28,
        REQ_INFO_VIEW_WEAPON = 29,
        REQ_INFO_VIEW_END = 30,
        /// <summary>
        /// Count marker, passed to the dialog manager constructor and not used as a real step.
        /// </summary>
        NUM = 31,
    }

    //********************************************************
    //変数.

    private TradeTool.TradeWorkData m_WorkData;

    /// <summary>
    /// Result target given to DispStart. Exit paths write success, scene change and indices into
    /// it. STEP_EXITWAIT then clears the reference through EndStartClear, so writes must happen
    /// before exit finishes.
    /// </summary>
    private CallBackResultData m_ResultData = null;

    //ラッパーコールバック.
    private ComDisp2DDefaultCallBack m_CallBack;

    //ダイアログウィンドウ.
    private LayoutData_DialogStepManager<eStep> m_DialogWindow;

    //レイアウトデータアクション管理.
    private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;

    //状態.
    private TradeDispView.eStep m_Step = eStep.NONE;
    /// <summary>
    /// Requested next step. ContMain copies it into m_Step at the start of its next call, so a
    /// change made during one frame runs from the following frame, beginning at sub-step 0.
    /// </summary>
    private TradeDispView.eStep m_StepReq = eStep.NONE;
    /// <summary>
    /// Phase counter inside the current step; reset to 0 whenever the step changes.
    /// </summary>
    private int m_SubStep = 0;
    /// <summary>
    /// Asks ContMain to add one to m_SubStep on its next call. If the step also changes in that
    /// call, the reset to 0 wins because it runs after the increment.
    /// </summary>
    private bool m_SubStepReq = false;

    //レイアウトシーン.
    private TradeLayoutDataView m_LayoutData = null;
    private bool m_DispLayout = false;

    /// <summary>
    /// Non-null only while the reload overlay runs, from REQ_LOADLIST until REQ_LOADLIST_WAIT sees
    /// it report EXIT.
    /// </summary>
    private ComDisp2DLoadList m_ComDisp2DLoadList = null;

    /// <summary>
    /// Starts as NUM until the constructor or SetLayer sets it. The dialogs use the layer above it,
    /// and the detail windows use LayoutDataTool.GetLayer(2, m_Layer).
    /// </summary>
    private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

    //フェードキー.
    private string m_Exit_FadeKey = null;

    //フェード遅延値.
    private int m_Exit_DelayCount = 0;

    //********************************************************
    //プログラム.

    private delegate void Call_RequestFix();
    /// <summary>
    /// Holds the reset for the request currently being handled; StartRequest sets it, and
    /// RequestFix runs and clears it.
    /// </summary>
    private Call_RequestFix m_Call_RequestFix = null;

    //********************************************************
    //内部.

    //リクエスト処理.
    private TradeDispView.eStep StartRequest(TradeDispView.eStep a_step_to, Call_RequestFix a_callback)
    {
        // Input is locked as soon as a request is taken, so taps cannot reach the layout while its
        // REQ_* steps run; VIEW_ACTION sub-step 1 turns input back on after the chain returns.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }

        // Assigning null before += leaves exactly one delegate, so a reset left over from an
        // earlier request can never run together with the new one.
        m_Call_RequestFix = null;
        m_Call_RequestFix += a_callback;

        // The target step is returned so the caller can assign it to m_StepReq in the same
        // statement.
        return a_step_to;
    }
    /// <summary>
    /// This must only run after StartRequest has stored a callback, because it invokes
    /// m_Call_RequestFix without a null check. Invoking it clears that request's parameters, so the
    /// next request of the same kind can be accepted.
    /// </summary>
    private TradeDispView.eStep RequestFix(TradeDispView.eStep a_step_to)
    {
        // Input is locked again here; whichever step comes next decides whether to re-enable it,
        // as VIEW_ACTION does on its second sub-step.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetInput(false);
        }

        // The reset runs here and not in StartRequest, so the steps in between can still read
        // fields such as m_Req_Select_Param.m_Data_ListIndex.
        m_Call_RequestFix();
        // Cleared after the call so each stored reset runs only once.
        m_Call_RequestFix = null;

        return a_step_to;
    }

    //サウンド鳴らす.
    public void Req_PlaySound(CallBackSoundData a_sounddata)
    {
        // Forwards to the wrapper callback; REQ_SELECT_VIEW uses it for the window-open sound.
        m_CallBack.PlaySound(a_sounddata);
    }

    //-----------------------------------.

    //ユーザー情報に関する要求.

    //村に戻る.
    private class Req_ReturnButton_Param
    {
        //------.
        //Core.
        public Req_ReturnButton_Param() { }
    }
    /// <summary>
    /// A non-null parameter object marks a pending request. For kinds whose class has no fields,
    /// the object carries nothing but that pending mark.
    /// </summary>
    Req_ReturnButton_Param m_Req_ReturnButton_Param = null;
    private void Req_ReturnButton_Reset()
    {
        // Runs through m_Call_RequestFix when the return request finishes, and from EndStartClear.
        m_Req_ReturnButton_Param = null;
    }
    /// <summary>
    /// Repeated calls while a request is already pending are ignored. The first request wins until
    /// RequestFix clears it. The other Req_* methods follow the same rule.
    /// </summary>
    public void Req_ReturnButton()
    {
        if (m_Req_ReturnButton_Param == null)
        {
            m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
        }
    }

    //-----------------------------------.

    //リストを再読み込み.
    class Req_LoadList_Param
    {
        //------.
        //Core.
        public Req_LoadList_Param() { }
    }
    /// <summary>
    /// Pending reload request, raised from outside or by VIEW_ACTION each frame while
    /// m_WorkData.m_Need_LoadList is true.
    /// </summary>
    Req_LoadList_Param m_Req_LoadList_Param = null;
    private void Req_LoadList_Reset()
    {
        // Clearing this alone does not clear m_Need_LoadList; REQ_LOADLIST_WAIT clears that flag
        // after the overlay closes.
        m_Req_LoadList_Param = null;
    }
    /// <summary>
    /// Because VIEW_ACTION raises this every frame while the flag is set, a pending object here
    /// just absorbs the repeats.
    /// </summary>
    public void Req_LoadList()
    {
        if (m_Req_LoadList_Param == null)
        {
            m_Req_LoadList_Param = new Req_LoadList_Param();
        }
    }

    //-----------------------------------.

    //ショップ.
    class Req_Shop_Param
    {
        //------.
        //Core.
        public Req_Shop_Param(
            CallBackResultData a_resultdata,
            ComShop.eTabType a_shoptabtype
            )
        {
            m_ResultData = a_resultdata;
            m_ShopTabType = a_shoptabtype;
        }

        //------.
        public CallBackResultData m_ResultData = null;
        /// <summary>
        /// Tab type passed to StartDialog_Shop in REQ_SHOP_VIEW.
        /// </summary>
        public ComShop.eTabType m_ShopTabType;
    }
    /// <summary>
    /// Read in REQ_SHOP_VIEW, before RequestFix in REQ_SHOP_VIEW_END resets it.
    /// </summary>
    Req_Shop_Param m_Req_Shop_Param = null;
    private void Req_Shop_Reset()
    {
        m_Req_Shop_Param = null;
    }
    /// <summary>
    /// A second shop request made before the first is handled keeps the first tab type.
    /// </summary>
    public void Req_Shop(ComShop.eTabType a_shoptabtype)
    {
        if (m_Req_Shop_Param == null)
        {
            m_Req_Shop_Param = new Req_Shop_Param(
                new CallBackResultData(),
                a_shoptabtype
                );
        }
    }

    //交換.
    class Req_Select_Param
    {
        //------.
        //Core.
        public Req_Select_Param(
            CallBackResultData a_resultdata,
            int a_data_listindex
            )
        {
            m_ResultData = a_resultdata;
            m_Data_ListIndex = a_data_listindex;
        }

        //------.
        public CallBackResultData m_ResultData = null;
        /// <summary>
        /// Index into m_WorkData.m_TradeList. REQ_SELECT and REQ_SELECT_TOWEAPONSELECT index the
        /// list with it directly, so it must be a valid index when those steps run.
        /// </summary>
        public int m_Data_ListIndex = -1;
    }
    /// <summary>
    /// Stays set through the whole select chain, including the dialog, so REQ_SELECT_VIEW and
    /// REQ_SELECT_TOWEAPONSELECT can still read the index.
    /// </summary>
    Req_Select_Param m_Req_Select_Param = null;
    private void Req_Select_Reset()
    {
        m_Req_Select_Param = null;
    }
    /// <summary>
    /// Called from outside and from VIEW_ACTION when it reopens the dialog for a stored trade event
    /// id.
    /// </summary>
    public void Req_Select(int a_data_listindex)
    {
        if (m_Req_Select_Param == null)
        {
            m_Req_Select_Param = new Req_Select_Param(
                new CallBackResultData(),
                a_data_listindex
                );
        }
    }

    //-----------------------------------.

    //武器最大.
    class Req_WeaponMax_Param
    {
        //------.
        //Core.
        public Req_WeaponMax_Param() { }
    }
    /// <summary>
    /// Pending request to show the weapon-limit dialog in its Maxup form, without a trade
    /// selection.
    /// </summary>
    Req_WeaponMax_Param m_Req_WeaponMax_Param = null;
    private void Req_WeaponMax_Reset()
    {
        m_Req_WeaponMax_Param = null;
    }
    public void Req_WeaponMax()
    {
        if (m_Req_WeaponMax_Param == null)
        {
            m_Req_WeaponMax_Param = new Req_WeaponMax_Param();
        }
    }

    //-----------------------------------.

    //受取明細更新.
    class Req_RecvList_Param
    {
        //------.
        
        //Core.
        public Req_RecvList_Param() { }
    }
    /// <summary>
    /// Pending receipt-list refresh, raised by VIEW_ACTION when m_WorkData.m_Need_RecvListRequest
    /// is set.
    /// </summary>
    Req_RecvList_Param m_Req_RecvList_Param = null;
    private void Req_RecvList_Reset()
    {
        m_Req_RecvList_Param = null;
    }
    public void Req_RecvList()
    {
        if (m_Req_RecvList_Param == null)
        {
            m_Req_RecvList_Param = new Req_RecvList_Param();
        }
    }

    //-----------------------------------.

    //操作方法.
    class Req_Help_Param
    {
        //------.
        //Core.
        public Req_Help_Param() { }
    }
    /// <summary>
    /// Pending help request; handling it only sets the tutorial request flag.
    /// </summary>
    Req_Help_Param m_Req_Help_Param = null;
    private void Req_Help_Reset()
    {
        m_Req_Help_Param = null;
    }
    public void Req_Help()
    {
        if (m_Req_Help_Param == null)
        {
            m_Req_Help_Param = new Req_Help_Param();
        }
    }

    //-----------------------------------.

    //詳細ページ.
    class Req_Info_Param
    {
        //------.
        //Core.
        public Req_Info_Param(int a_data_listindex)
        {
            // Index into m_TradeList, read in REQ_INFO_VIEW without a range check, so it must be
            // valid then.
            m_Data_ListIndex = a_data_listindex;
        }

        //------.
        public int m_Data_ListIndex = -1;
    }
    /// <summary>
    /// Stays set until REQ_INFO_VIEW_END calls RequestFix, after the detail window has closed.
    /// </summary>
    Req_Info_Param m_Req_Info_Param = null;
    private void Req_Info_Reset()
    {
        m_Req_Info_Param = null;
    }
    public void Req_Info(int a_data_listindex)
    {
        if (m_Req_Info_Param == null)
        {
            m_Req_Info_Param = new Req_Info_Param(a_data_listindex);
        }
    }

    //********************************************************
    //本体処理.
    
    //生成.
	public TradeDispView(
        TradeTool.TradeWorkData a_workdata,
        ComDisp2DDefaultCallBack a_callback,
        Render2DManager.eLayer a_layer
        )
    {
        //------.
        m_WorkData = a_workdata;

        // The dialog manager is built once here and kept across runs; the layout itself is only
        // created in STEP_LOAD.
        m_CallBack = a_callback;
		m_DialogWindow = new LayoutData_DialogStepManager<TradeDispView.eStep>(
			m_CallBack,
			eStep.NUM,
			eStep.STEP_DIALOGWAIT
			);
        
        // Stored before any layout exists, so the layout made later in STEP_LOAD is created on
        // this layer.
        m_Layer = a_layer;

        //------.
        m_LayoutData = null;
        // No step manager exists until STEP_LOAD creates one together with the layout.
        m_LayoutDataStepManager = null;

        //------.
        m_Step = TradeDispView.eStep.NONE;
        // Both steps start at NONE, so the view is idle and DispStart can start it.
        m_StepReq = TradeDispView.eStep.NONE;
        m_SubStep = 0;
        m_SubStepReq = false;

        //------.
        m_Exit_FadeKey = null;
        // Zero here; only the exit paths set a fade key and a delay of -1.
        m_Exit_DelayCount = 0;

        //------.
        EndStartClear();
    }

    //生成＋初期化（初期化は先に１回やる必要がある）.
    public void InitStart()
    {
    }

    //破棄.
    public void SetFinish()
    {
        //------.
        if (m_LayoutData != null)
        {
            // Only the layout is released. Step state, request parameters and m_ResultData stay as
            // they are.
            m_LayoutData.SetFinish();
            m_LayoutData = null;
        }

        // Without a step manager, STEP_LAYOUTACTION does nothing until STEP_LOAD creates a new
        // one.
        m_LayoutDataStepManager = null;
    }

    //処理が終わったので後片付け.
    private void EndStartClear()
    {
        //------.
        m_DispLayout = false;

        //------.
        m_ResultData = null;

        // Any reset stored by StartRequest is dropped without being run. The request objects are
        // cleared directly just below instead.
        m_Call_RequestFix = null;

        //------.
        if (m_LayoutData != null)
        {
            // Because DispStart calls this first, STEP_LOAD always finds no layout after a fresh
            // start and builds a new one.
            m_LayoutData.SetFinish();
            m_LayoutData = null;
        }

        m_LayoutDataStepManager = null;
        // The reload overlay reference is dropped without calling SetFinish; normally
        // REQ_LOADLIST_WAIT has already finished and cleared it.
        m_ComDisp2DLoadList = null;

        //------.
        Req_ReturnButton_Reset();
        // Every pending request is dropped, including any queued before the screen started, so
        // each run begins with an empty queue.
        Req_LoadList_Reset();
        Req_Shop_Reset();
        Req_Select_Reset();
        Req_WeaponMax_Reset();
        Req_RecvList_Reset();
        Req_Help_Reset();
        Req_Info_Reset();
    }
    //------------------------------------------------

    //入力不許可フラグ.
    public void SetMustDisableEvent(bool a_flag)
    {
        // Ignored when no layout exists, and not stored for a layout created later.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetMustDisableEvent(a_flag);
        }
    }
    //レイヤー設定.
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        //------.
        m_Layer = a_layer;

        // The stored value also drives the layers of later dialogs and detail windows, even when
        // no layout exists yet.
        if (m_LayoutData != null)
        {
            m_LayoutData.SetLayer(a_layer);
        }
    }

    //-----------------------------------------------.

    //表示開始リクエスト.
    public bool DispStart(CallBackResultData a_resultdata)
    {
        //起動開始可能？.
        if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
        {
            //画面起動リクエスト発行.
            m_StepReq = eStep.STEP_LOAD;

            //処理が終わったので後片付け.
            EndStartClear();

            //------.
            m_ResultData = a_resultdata;

            // EndStartClear above resets m_ResultData to null, so the result target has to be
            // stored after that call, as it is, or it would be lost.
            m_ComDisp2DLoadList = null;

            //------.
            return true;
        }

        // A start is refused while a run is active or queued. For example, after STEP_EXITWAIT
        // queues NONE, m_Step stays STEP_EXITWAIT until the next ContMain, and a DispStart in
        // between returns false.
        return false;
    }

    //---------------------.

    //ビジー状態を調べる.
    public bool IsBusy(bool a_complete_stop)
    {
        // Idle only when both the current and the requested step are NONE.
        if (m_StepReq == eStep.NONE && m_Step == eStep.NONE)
        {
            return false;
        }

        //終了待ち.
        if (m_Step == eStep.STEP_EXITWAIT && a_complete_stop == false)
        {
            // With a_complete_stop false, a view that is only waiting in STEP_EXITWAIT for its
            // layout to disable counts as not busy; with true, the caller waits until cleanup sets
            // NONE.
            return false;
        }

        return true;
    }
    /// <summary>
    /// GUI pass: the dialog manager runs first, then the layout. Each frame this is separate from
    /// the ContMain logic pass.
    /// </summary>
    public void ContGuiMain()
    {
        //ダイアログあれば母艦.
        m_DialogWindow.Action_GuiMain();

        //レイアウトデータあれば母艦.
        if (m_LayoutData != null)
        {
            m_LayoutData.ContGuiMain();
        }
    }

    //継続処理.
    public bool ContMain(bool a_uic_flag)
    {
        //------.
        bool ui_input_flag = a_uic_flag;

        //サブステップ要求.
        if (m_SubStepReq == true)
        {
            // The sub-step request from the previous frame is applied before the step change, so a
            // step change made in the same frame still starts the new step at sub-step 0.
            m_SubStepReq = false;
            m_SubStep++;
        }

        //ステップが変わったらサブステップをリセット.
        if (m_Step != m_StepReq)
        {
            // This is the only place m_Step is written; every step in the switch changes state
            // through m_StepReq instead.
            m_Step = m_StepReq;
            m_SubStep = 0;
        }

        //画面が起動していないときは処理しない.
        if (m_Step == eStep.NONE)
        {
            //起動していない.
            return false;
        }
        
        //エラーページ処理を試みる.
        ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

        //--------------------------------.

        {
            // Each case may set m_StepReq or m_SubStepReq; neither takes effect until the next
            // call, so each frame runs at most one step's logic.
            switch (m_Step)
            {
                // Exit waits for any running fade to finish. If the exit fade key starts a fade,
                // sub-step 1 waits for that fade to end before moving to STEP_EXITWAIT.
                case eStep.STEP_EXITSTART:
                    {
                        if (m_SubStep == 0)
                        {
                            //フェード中は遷移しない.
                            if (Fader.ChkFadeNow() == true)
                            {
                                // A fade already in progress delays the exit; sub-step 0 is tried
                                // again next frame.
                                break;
                            }

                            //指定したフェードを開始.
                            bool is_fade = false;
                            if (m_Exit_FadeKey != null)
                            {
                                // The layout disable is started only when a fade key is set. With
                                // no key, is_fade stays false and the exit goes straight to the
                                // wait step.
                                m_CallBack.FadeCheck(false, m_Exit_FadeKey, ref is_fade);
                                if (m_LayoutData != null)
                                {
                                    // DisableStart gets the fade result and the delay set by the
                                    // exit path, for example -1 after the return button.
                                    m_LayoutData.DisableStart(is_fade, m_Exit_DelayCount);
                                }
                            }

                            if (is_fade == true)
                            {
                                //後続ハンドルがフェードキーを使用しているので待つ.
                                m_SubStepReq = true;
                            }
                            else
                            {
                                // No fade started, so the exit skips waiting and goes to the
                                // layout wait at once.
                                m_StepReq = TradeDispView.eStep.STEP_EXITWAIT;
                            }
                        }
                        else if (m_SubStep == 1)
                        {
                            //フェード中は遷移しない.
                            if (Fader.ChkFadeNow() == true)
                            {
                                break;
                            }

                            // The fade this exit started has ended, so the exit moves on to
                            // waiting for the layout disable.
                            m_StepReq = TradeDispView.eStep.STEP_EXITWAIT;
                        }
                        else
                        {
                        }
                    }
                    break;

                case eStep.STEP_EXITWAIT:
                    {
                        // Cleanup is held back until the layout reports that its disable has
                        // finished. Freeing it earlier would cut its closing animation.
                        if (m_LayoutData != null)
                        {
                            //描画破棄を待ってから.
                            if (m_LayoutData.IsDisableNow() == true)
                            {
                                // The layout is still disabling; EndStartClear runs on a later
                                // frame.
                                break;
                            }
                        }

                        //処理が終わったので後片付け.
                        EndStartClear();

                        //終了.
                        m_StepReq = TradeDispView.eStep.NONE;
                    }
                    break;

                    //-----.

                case eStep.STEP_DIALOGWAIT:
                    // The dialog manager gets m_StepReq by reference so it can set the step to
                    // continue with when the dialog ends, such as the success or cancel steps
                    // given to StartDialog_*.
                    m_DialogWindow.Action_Main(ref m_StepReq);
                    break;

                //-----.
                case eStep.STEP_LAYOUTACTION:
                    {
					    if (m_LayoutDataStepManager != null)
					    {
						    // Runs only if STEP_LOAD has created the manager, which it does with
						    // STEP_LAYOUTACTION as its own step.
						    m_LayoutDataStepManager.Action(ref m_StepReq);
					    }
                    }
                    break;

                    //-----.

                case TradeDispView.eStep.STEP_LOAD:
                    {
                        //全て読み込み要求を出して完了を待つ.
                        if (m_SubStep == 0)
                        {
                            // An existing layout is reused, but a new step manager is always
                            // created for it.
                            if (m_LayoutData == null)
                            {
                                Layout2TouchManager layout2TouchManager = null;
                                // The touch manager is looked up by this class's name and passed
                                // into the new layout.
                                m_CallBack.GetTouchManager(s_MyClassName, ref layout2TouchManager);
                                m_LayoutData = new TradeLayoutDataView(
                                    m_WorkData,
                                    this,
                                    m_Layer,
                                    m_CallBack.GetLayoutItemCollector(),
                                    layout2TouchManager
                                    );
                                // Initialisation only starts here; sub-step 1 waits until
                                // IsInitNow reports false.
                                m_LayoutData.InitStart();
                            }

                            //アクションデータ初期化.
                            m_LayoutDataStepManager = new LayoutDataStepManager<TradeDispView.eStep>(m_LayoutData, eStep.STEP_LAYOUTACTION);

                            // The step manager is rebuilt even when the layout is reused, so old
                            // action state never carries over.
                            m_SubStepReq = true;
                        }
                        else if (m_SubStep == 1)
                        {
                            //フェード中は遷移しない.
                            if (Fader.ChkFadeNow() == true)
                            {
                                // Sub-step 1 waits, in order, for the fade, network traffic and
                                // layout initialisation; any one of them keeps the step here
                                // another frame.
                                break;
                            }
                            //通信状態ならあきらめる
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

                            //次へ.
                            m_StepReq = TradeDispView.eStep.STEP_INIT;
                        }
                        else
                        {
                        }
                    }
                    break;

                case TradeDispView.eStep.STEP_INIT:
                    {
                        // Passes straight on to VIEW_START with no work of its own.
                        if (m_SubStep == 0)
                        {
                            //次へ.
                            m_StepReq = TradeDispView.eStep.VIEW_START;
                        }
                        else
                        {
                        }
                    }
                    break;

                case TradeDispView.eStep.VIEW_START:
                    {
                        //再表示.
                        if (m_SubStep == 0)
                        {
                            //ユーザー武器状態.
                            m_WorkData.m_UserWeaponState = new TradeTool.UserWeaponState();
                            // The weapon state is rebuilt on every entry to VIEW_START, including
                            // after a reload or a receipt refresh.
                            m_WorkData.m_UserWeaponState.Calc();

                            //交換リスト.
                            if (m_WorkData.m_Need_LoadList == false)
                            {
                                // The list is fetched here only when no reload is pending. When
                                // m_Need_LoadList is true, VIEW_ACTION queues Req_LoadList and the
                                // overlay fetches it instead.
                                m_CallBack.Req_TradeNet_GetTradeList(new CallBackResultData(), m_WorkData);
                            }

                            // Sub-step 1 then waits for the list request through IsBusy_Net before
                            // showing the layout.
                            m_SubStepReq = true;
                        }
                        else if (m_SubStep == 1)
                        {
                            //フェード中は遷移しない.
                            if (Fader.ChkFadeNow() == true)
                            {
                                break;
                            }
                            //通信状態ならあきらめる
                            if (m_CallBack.IsBusy_Net() == true)
                            {
                                // Showing the layout waits until the network is idle, so the list
                                // drawn is the one just requested.
                                break;
                            }

                            //レイアウト表示.
                            if (m_LayoutData != null)
                            {
                                // A stored scroll value is applied once and then set back to -1,
                                // which the code passes when no position should be restored.
                                m_LayoutData.SetDisp(true, m_WorkData.m_Need_ScrollBarValue);
                                m_WorkData.m_Need_ScrollBarValue = -1.0f;
                            }

                            //ビュー表示をしたか？.
                            if (m_DispLayout == false)
                            {
                                // Set the first time the layout is shown in a run;
                                // REQ_RETURNBUTTON and EndStartClear set it back to false.
                                m_DispLayout = true;
                            }

                            //次へ.
                            m_StepReq = TradeDispView.eStep.VIEW_ACTION;
                        }
                        else
                        {
                        }
                    }
                    break;

                //決定選択待ち.
                case TradeDispView.eStep.VIEW_ACTION:
                    {
                        if (m_SubStep == 0)
                        {
                            //フェード設定.
                            //※常にフェードは起動する.
                            bool is_fade = false;
                            // The view fade key is always checked on entry. A fade-in starts only
                            // if a fade is configured and the screen is currently faded out.
                            m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref is_fade);

                            //フェードアウト済みならフェードイン開始.
                            if (is_fade == true &&
                                Fader.ChkFadeOut() == true)
                            {
                                Fader.StartFadeIn();
                            }

                            // The fade-in, if started, runs while sub-step 1 enables input; input
                            // does not wait for the fade to finish.
                            m_SubStepReq = true;
                        }
                        else
                        {
                            // While a tutorial runs or is requested, the sub-step stays at 1 and
                            // input stays locked, but the request checks below still run every
                            // frame.
                            if (m_SubStep == 1)
                            {
                                //チュートリアルではないなら.
                                if (TradeTutorial.s_tuto == true ||
                                    TradeTutorial.s_tutoreq == true)
                                {
                                }
                                else
                                {
                                    //入力を受け付ける.
                                    if (m_LayoutData != null)
                                    {
                                        // Input is enabled once per entry to VIEW_ACTION; after
                                        // the increment, later sub-steps skip this block and only
                                        // run the request checks.
                                        m_LayoutData.SetInput(true);
                                    }

                                    m_SubStepReq = true;
                                }
                            }

                            //エラーページ.
                            if (ComDisp2DJumpSceneRequest.IsRequest() == true ||
                                ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
                            {
                                //村に戻るリクエスト.
                                Req_ReturnButton();
                            }

                            // The receipt flag is consumed here, so each time the flag is set
                            // leads to at most one refresh.
                            if (m_WorkData.m_Need_RecvListRequest == true)
                            {
                                m_WorkData.m_Need_RecvListRequest = false;

                                //受取明細リクエスト.
                                Req_RecvList();
                            }
                            
                            // This flag is not cleared here. It stays true until REQ_LOADLIST_WAIT
                            // finishes, and the pending reload object absorbs the repeated calls.
                            if (m_WorkData.m_Need_LoadList == true)
                            {
                                //リストを再取得.
                                Req_LoadList();
                            }

                            if (m_WorkData.m_Need_OpenDialog == true)
                            {
                                // Cleared first, so the reopen search runs once, whether or not it
                                // finds a match.
                                m_WorkData.m_Need_OpenDialog = false;
                                // This reopens the dialog for the trade whose event id was stored.
                                // If the id is no longer in the list, nothing opens and the flag
                                // is still cleared.
                                for (int i = 0; i < m_WorkData.m_TradeList.Count; i++)
                                {
                                    // The list is searched by event id rather than by the old
                                    // index, since a reload can move the entry to another index.
                                    if (m_WorkData.m_TradeList[i].tradeeventid == m_WorkData.m_Select_TradeEventId)
                                    {
                                        // Queued in the same frame, so the priority chain below
                                        // takes it at once unless a higher request, such as return
                                        // or reload, is also pending.
                                        Req_Select(i);
                                        break;
                                    }
                                }
                            }

                            //リクエスト処理(やや同時に来ないだろうという感じで実装)
                            if (m_Req_ReturnButton_Param != null)
                            {
                                //村に戻るボタン処理.

                                m_StepReq = StartRequest(
                                    eStep.REQ_RETURNBUTTON,
                                    Req_ReturnButton_Reset
                                    );
                            }
                            else if (m_Req_LoadList_Param != null)
                            {
                                //更新リクエスト.

                                m_StepReq = StartRequest(
                                    eStep.REQ_LOADLIST,
                                    Req_LoadList_Reset
                                    );
                            }
                            else if (m_Req_Shop_Param != null)
                            {
                                //ショップ.

                                m_StepReq = StartRequest(
                                    eStep.REQ_SHOP,
                                    Req_Shop_Reset
                                    );
                            }
                            else if (m_Req_Select_Param != null)
                            {
                                //リスト選択.
                                m_StepReq = StartRequest(
                                    eStep.REQ_SELECT,
                                    Req_Select_Reset
                                    );
                            }
                            else if (m_Req_WeaponMax_Param != null)
                            {
                                //武器最大.
                                m_StepReq = StartRequest(
                                    eStep.REQ_WEAPONMAX,
                                    Req_WeaponMax_Reset
                                    );
                            }
                            else if (m_Req_RecvList_Param != null)
                            {
                                //受取明細リクエスト.
                                m_StepReq = StartRequest(
                                    eStep.REQ_RECVLIST,
                                    Req_RecvList_Reset
                                    );
                            }
                            else if (m_Req_Help_Param != null)
                            {
                                //ヘルプリクエスト.
                                m_StepReq = StartRequest(
                                    eStep.REQ_HELP,
                                    Req_Help_Reset
                                    );
                            }
                            else if (m_Req_Info_Param != null)
                            {
                                //詳細リクエスト.
                                m_StepReq = StartRequest(
                                    eStep.REQ_INFO,
                                    Req_Info_Reset
                                    );
                            }
                            else
                            {
                                // With no request pending, the frame ends here and VIEW_ACTION is
                                // checked again next frame.
                                break;
                            }
                        }
                    }
                    // Only one request is taken per pass, in the order return, reload, shop,
                    // select, weapon max, receipt list, help, info. Others stay pending and are
                    // taken on later returns to VIEW_ACTION.
                    break;

                    //村に戻る.

                case eStep.REQ_RETURNBUTTON:
                    {
                        //レイアウト表示オフ.
                        if (m_DispLayout == true)
                        {
                            m_DispLayout = false;
                        }
                        // The return runs in two frames: this one only turns the display flag off,
                        // and the next sets the exit fade and result.
                        m_StepReq = TradeDispView.eStep.REQ_RETURNBUTTON_WAIT;
                    }
                    break;
                case eStep.REQ_RETURNBUTTON_WAIT:
                    {
                        //フェード再設定.
                        m_Exit_FadeKey = "FADEKEY_FADEOUT";
                        // A delay of -1 is passed to DisableStart for the exit triggered by the
                        // return button.
                        m_Exit_DelayCount = -1;

                        //戻り値を書き込む.
                        if (m_ResultData != null)
                        {
                            // Returning to the village counts as success, with no message.
                            m_ResultData.issuccess = true;
                            m_ResultData.message = CallBackResultData.eMessage.None;
                        }
                        //終了開始.
                        m_StepReq = RequestFix(TradeDispView.eStep.STEP_EXITSTART);
                    }
                    break;

                //-----.

                //更新.
                case eStep.REQ_LOADLIST:
                    {
                        // The reload overlay runs on the bottom layer and is driven from
                        // REQ_LOADLIST_WAIT until it reports EXIT.
                        m_ComDisp2DLoadList = new ComDisp2DLoadList(
                            LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM),
                            VillageDefine.VillageMain
                            );
                        // The overlay is configured and told to show; it stays alive and is driven
                        // in REQ_LOADLIST_WAIT.
                        m_ComDisp2DLoadList.SetRequest(true, true, true);
                        m_ComDisp2DLoadList.SetDispReq();

                        // From the next frame, the overlay's ContMain is driven from the wait
                        // step.
                        m_StepReq = eStep.REQ_LOADLIST_WAIT;
                    }
                    break;
                case eStep.REQ_LOADLIST_WAIT:
                    {
                        if (m_ComDisp2DLoadList != null)
                        {
                            // The overlay is stepped here each frame; when its input type reaches
                            // EXIT, it is finished and released.
                            m_ComDisp2DLoadList.ContMain();
                            if (m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT)
                            {
                                m_ComDisp2DLoadList.SetFinish();
                                m_ComDisp2DLoadList = null;
                            }
                        }

                        // Waits while the overlay is still active. Only after it closes are the
                        // weapon state recalculated and the stale flag cleared.
                        if (m_ComDisp2DLoadList != null)
                        {
                            break;
                        }

                        //ユーザー武器状態.
                        m_WorkData.m_UserWeaponState.Calc();
                        // The flag is cleared only now, so VIEW_ACTION stops re-queuing the reload
                        // after it has completed.
                        m_WorkData.m_Need_LoadList = false;

                        //次へ.
                        m_StepReq = RequestFix(TradeDispView.eStep.VIEW_START);
                    }
                    break;

                //-----.

                //ショップ.
                case eStep.REQ_SHOP:
                    {
                        // Like the other REQ_* entry steps, this only moves on to the step that
                        // opens the window.
                        m_StepReq = eStep.REQ_SHOP_VIEW;
                    }
                    break;
				case eStep.REQ_SHOP_VIEW:
					{
                        // The layout is drawn in per-frame direct mode while the shop dialog is
                        // open; REQ_SHOP_VIEW_END switches it back.
                        if (m_LayoutData != null)
                        {
                            //毎フレーム描画モードに.
                            m_LayoutData.SetDisp_DirectMode(true);
                        }

						//開始.
						m_StepReq = m_DialogWindow.StartDialog_Shop(
							TradeDispView.eStep.REQ_SHOP_VIEW_END,
                            ComShop.eShopType.ALL,
                            m_Req_Shop_Param.m_ShopTabType,
                            null
                            );
					}
					break;
				// Reached when the shop dialog closes and the dialog manager moves to this step.
				case eStep.REQ_SHOP_VIEW_END:
					{
                        if (m_LayoutData != null)
                        {
                            //毎フレーム描画モードを解除.
                            m_LayoutData.SetDisp_DirectMode(false);
                        }

                        //一応表示しなおしっぽいことを実行しておく.
                        if (m_LayoutData != null)
                        {
                            // A scroll value of -1 redraws the list without moving its scroll
                            // position.
                            m_LayoutData.SetDisp(true, -1.0f);
                        }

                        // The shop request is cleared here and the view goes back to waiting for
                        // input without reloading the list.
                        m_StepReq = RequestFix(eStep.VIEW_ACTION);
					}
					break;

                //交換.
                case eStep.REQ_SELECT:
                    {
                        //------.
                        TradeTool.TradeListItem trade_item = m_WorkData.m_TradeList[m_Req_Select_Param.m_Data_ListIndex];
                        // The selected event id is kept so that VIEW_ACTION can find the same
                        // trade again by id after the list is reloaded, even if its index has
                        // moved.
                        m_WorkData.m_Select_TradeEventId = trade_item.tradeeventid;

                        //------.
                        bool is_weapon = false;
                        // True if any source item of the trade is a weapon, not only the first.
                        for (int i = 0; i < trade_item.from_tradeitem_list.Count; i++)
                        {
                            if (trade_item.from_tradeitem_list[i].m_Reward.Get_Kind() == eItemKind.WEAPON)
                            {
                                is_weapon = true;
                            }
                        }

                        //------.
                        bool is_havelimit = false;
                        // Example: a trade needing a weapon and another item, with a weapon
                        // reward, while 100 of 100 weapons are owned. If any limit check fails,
                        // the trade dialog opens; if all pass, the weapon-limit dialog opens.
                        for (int i = 0; i < trade_item.from_tradeitem_list.Count; i++)
                        {
                            //具象.
                            long limitcount;
                            long limitpoint;
                            // Any source item that fails the owned-count or point limit check
                            // sends the player straight to the trade dialog, ahead of the
                            // weapon-full and weapon-select branches. The dialog is then shown
                            // instead of refusing the selection.
                            if (m_WorkData.HaveCountAndPoint_LimitCheck(
                                trade_item.from_tradeitem_list[i],
                                out limitcount,
                                out limitpoint
                                ) == false)
                            {
                                is_havelimit = true;
                            }
                        }

                        //------.
                        bool is_maxweapon = false;
                        // The weapon-full check applies only when the reward is a weapon and owned
                        // weapons have reached the cap. ">=" also covers a count that is already
                        // above the cap.
                        if (trade_item.to_tradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON &&
                            ComUser.OwnerWeaponNum >= ComUser.OwnerWeaponMax)
                        {
                            // The weapon-limit dialog here returns to REQ_SELECT on success, so
                            // the same selection is checked again against the new cap; cancel goes
                            // to REQ_SELECT_CANCELEND. It opens one layer above m_Layer.
                            is_maxweapon = true;
                        }

                        //------.
                        if (is_havelimit == true)
                        {
                            //個数が足りないなど、ダメな場合は生成は成功で終置画面.

                            m_StepReq = eStep.REQ_SELECT_VIEW;
                        }
                        else if (is_maxweapon == true)
                        {
                            //武器最大.
                            m_StepReq = m_DialogWindow.StartDialog_WeaponMax(
                                eStep.REQ_SELECT,
                                eStep.REQ_SELECT_CANCELEND,
                                WeaponMaxTool.DialogType.MoveSceneOrMaxup,
                                (Render2DManager.eLayer)(((int)m_Layer) + 1)
                                );
                        }
                        else if (is_weapon == true)
                        {
                            //武器ならば、これから強化を行える武器を選んで貰う.
                            m_StepReq = eStep.REQ_SELECT_TOWEAPONSELECT;
                        }
                        else
                        {
                            // Within limits and with no weapon among the source items, the plain
                            // trade dialog opens.
                            m_StepReq = eStep.REQ_SELECT_VIEW;
                        }
                    }
                    break;
                case eStep.REQ_SELECT_VIEW:
                    {
                        //サウンド.
                        Req_PlaySound(new CallBackSoundData(
                            ComSound.eSeList.WINDOW_ON)
                            );

                        //------.
                        TradeDialogTool.DialogParam param = m_WorkData.CreateTradeDialogParam(m_Req_Select_Param.m_Data_ListIndex, null);
						// The trade dialog opens on the CENTER layer. Completing a trade leads to
						// REQ_SELECT_TRADEEND and cancelling leads to REQ_SELECT_CANCELEND.
						m_StepReq = m_DialogWindow.StartDialog_TradeDialog(
							eStep.REQ_SELECT_TRADEEND,
							eStep.REQ_SELECT_CANCELEND,
                            param,
							Render2DManager.eLayer.CENTER
							);
                    }
                    break;
                // The source list is checked again here, because REQ_SELECT may have come here
                // only through its branch order. If no source item is a weapon, the plain trade
                // dialog is shown instead.
                case eStep.REQ_SELECT_TOWEAPONSELECT:
                    {
                        //------.
                        TradeTool.TradeListItem trade_item = m_WorkData.m_TradeList[m_Req_Select_Param.m_Data_ListIndex];

                        //------.
                        bool is_weapon = false;
                        for (int i = 0; i < trade_item.from_tradeitem_list.Count; i++)
                        {
                            if (trade_item.from_tradeitem_list[i].m_Reward.Get_Kind() == eItemKind.WEAPON)
                            {
                                is_weapon = true;
                            }
                        }

                        //------.
                        if (is_weapon == true)
                        {
                            // Leaving for weapon selection uses the same fade key and delay as the
                            // return button.
                            m_Exit_FadeKey = "FADEKEY_FADEOUT";
                            m_Exit_DelayCount = -1;

                            //戻り値を書き込む.
                            if (m_ResultData != null)
                            {
                                m_ResultData.issuccess = true;
                                m_ResultData.scenechange = CallBackResultData.eSceneChange.SelList_SelectTradeWeapon;
                                m_ResultData.message = CallBackResultData.eMessage.None;

                                // The chosen list index goes back to the caller under
                                // "trade_listindex", so the weapon-select scene knows which trade
                                // it serves.
                                m_ResultData.result_indexlist = new Dictionary<string, int>();
                                m_ResultData.result_indexlist["trade_listindex"] = m_Req_Select_Param.m_Data_ListIndex;
                            }
                            // The scroll position is saved so the next VIEW_START can restore it
                            // when the screen reopens. This dereferences m_LayoutData without a
                            // null check, so it must already exist here.
                            m_WorkData.m_Need_ScrollBarValue = m_LayoutData.GetScrollBarValue();

                            // The request is cleared and the screen exits, leaving the scene
                            // change in m_ResultData for the caller.
                            m_StepReq = RequestFix(TradeDispView.eStep.STEP_EXITSTART);
                        }
                        else
                        {
                            // No source weapon here, so the plain trade dialog opens instead of
                            // weapon selection.
                            m_StepReq = eStep.REQ_SELECT_VIEW;
                        }
                    }
                    break;
                case eStep.REQ_SELECT_CANCELEND:
                    {
                        // A cancelled selection returns to input with the list unchanged.
                        m_StepReq = RequestFix(eStep.VIEW_ACTION);
                    }
                    break;
                case eStep.REQ_SELECT_TRADEEND:
                    {
                        // A finished trade marks the list as stale. The next VIEW_ACTION frame
                        // then queues Req_LoadList.
                        m_WorkData.m_Need_LoadList = true;
                        // The list reload happens one frame later, when VIEW_ACTION sees
                        // m_Need_LoadList and queues Req_LoadList.
                        m_StepReq = RequestFix(eStep.VIEW_ACTION);
                    }
                    break;

                //-----.
                    
				//武器最大.
				case eStep.REQ_WEAPONMAX:
					{
						// Moves on to the step that opens the weapon-limit dialog.
						m_StepReq = eStep.REQ_WEAPONMAX_VIEW;
					}
					break;
				// Success and cancel both lead to REQ_WEAPONMAX_VIEW_END. The dialog opens one
				// layer above m_Layer, in its Maxup form.
				case eStep.REQ_WEAPONMAX_VIEW:
					{
						//開始.
						m_StepReq = m_DialogWindow.StartDialog_WeaponMax(
							eStep.REQ_WEAPONMAX_VIEW_END,
							eStep.REQ_WEAPONMAX_VIEW_END,
							WeaponMaxTool.DialogType.Maxup,
							(Render2DManager.eLayer)(((int)m_Layer) + 1)
							);
					}
					break;
				// The result of the dialog is not read; the view returns to input either way,
				// without reloading the list.
				case eStep.REQ_WEAPONMAX_VIEW_END:
					{
						//画面更新が出来るようにしておく.
						m_StepReq = RequestFix(eStep.VIEW_ACTION);
					}
					break;

                //-----.

                //受取明細更新.
                case eStep.REQ_RECVLIST:
                    {
                        // Refreshing the receipt list restarts at VIEW_START, which rebuilds the
                        // weapon state and the list display.
                        m_StepReq = RequestFix(TradeDispView.eStep.VIEW_START);
                    }
                    // Reached the frame after RequestFix, with the view reloading through
                    // VIEW_START.
                    break;

                //-----.

                //操作方法.
                case eStep.REQ_HELP:
                    {
                        // Help only raises the tutorial request flag. VIEW_ACTION then holds input
                        // locked while the flag is set.
                        TradeTutorial.s_tutoreq = true;
                        m_StepReq = RequestFix(eStep.VIEW_ACTION);
                    }
                    break;

                //-----.

                //詳細ページ.
                case eStep.REQ_INFO:
                    {
                        // Moves on to REQ_INFO_VIEW, which opens the right window for the reward
                        // kind.
                        m_StepReq = eStep.REQ_INFO_VIEW;
                    }
                    break;
                case eStep.REQ_INFO_VIEW:
                    {
                        // The detail target is always the trade's reward item, not its source
                        // items.
                        TradeTool.TradeListItem item = m_WorkData.m_TradeList[m_Req_Info_Param.m_Data_ListIndex];

                        if (item.to_tradeitem.m_Reward.Get_Kind() == eItemKind.WEAPON)
                        {
                            //武器系の詳細に飛ばす.

                            //------.
                            LayoutParam_WeaponAndChara param = item.to_tradeitem.m_Reward.Get_Weapon_Param_WAC();

                            long weaponsaveid = param.m_WeaponSaveId;
                            long charasaveid = param.m_CharaSaveId;

                            // The window is chosen by which save ids are non-negative. Weapon and
                            // character together come first, then weapon alone, then character
                            // alone, then a master-only weapon. If none match, no window opens,
                            // and REQ_INFO_VIEW_WEAPON ends as soon as none is displayed.
                            if (weaponsaveid >= 0 &&
                                charasaveid >= 0)
                            {
                                // Both owner parameters come from the reward's
                                // weapon-and-character data and are shown together.
                                OwnerChara ownerparam_chara = param.m_Chara_OwnerParam;
                                OwnerWeapon ownerparam_weapon = param.m_Weapon_OwnerParam;

                                //------.
                                ComDisp2DMain.Window.SetUnitExternalStatusReq(
                                    LayoutDataTool.GetLayer(2, m_Layer),
                                    ownerparam_weapon,
                                    ownerparam_chara,
                                    true
                                    );
                            }
                            else if (weaponsaveid >= 0)
                            {
                                //------.
                                ComDisp2DMain.Window.SetWeaponStatusReq(
                                   LayoutDataTool.GetLayer(2, m_Layer),
                                   weaponsaveid,
                                   true
                                   );
                            }
                            else if (charasaveid >= 0)
                            {
                                //------.
                                ComDisp2DMain.Window.SetCharaStatusReq(
                                    LayoutDataTool.GetLayer(2, m_Layer),
                                    charasaveid,
                                    true
                                    );
                            }
                            else if (param.m_WeaponMasterId >= 0)
                            {
                                //------.
                                ComDisp2DMain.Window.SetWeaponExternalStatusReq(
                                    LayoutDataTool.GetLayer(2, m_Layer),
                                    param.m_Weapon_OwnerParam,
                                    false
                                    );
                            }

                            //------.
                            m_StepReq = eStep.REQ_INFO_VIEW_WEAPON;
                        }
                        else if (item.to_tradeitem.m_Reward.Get_Item_MasterId() >= 0)
                        {
                            //アイテム系の場合.

                            //------.
                            int data_id = (int)item.to_tradeitem.m_Reward.Get_Item_MasterId();
                            // The item window shows the player's current owned count of that item
                            // next to its master id.
                            int count = (int)LayoutParam_Reward.GetComUserCount(data_id);

                            //------.
                            ComAlart.SetItemInfoWindow(
                                data_id,
                                count
                                );
                            // A reward that is not a weapon but has an item master id of 0 or more
                            // opens the item info alert; anything else ends the detail chain at
                            // once.
                            m_StepReq = eStep.REQ_INFO_VIEW_ITEM;
                        }
                        else
                        {
                            //このタイプはその他なので.
                            m_StepReq = eStep.REQ_INFO_VIEW_END;
                        }
                    }
                    break;
                case eStep.REQ_INFO_VIEW_ITEM:
                    {
                        //アラートが終わるのを待つ.
                        if (ComAlart.ChkWindowDisp() == false &&
                            ComAlart.ChkWindowDispSub() == false)
                        {
                            // Both the main and the sub alert window must be closed before the
                            // detail chain ends.
                            m_StepReq = eStep.REQ_INFO_VIEW_END;
                        }
                    }
                    break;
                case eStep.REQ_INFO_VIEW_WEAPON:
                    {
                        //ウインドウが終わるのを待つ.
                        if (ComDisp2DMain.Window.ChkWindowDisp(false) == false)
                        {
                            // Polled each frame until the status window has closed.
                            m_StepReq = eStep.REQ_INFO_VIEW_END;
                        }
                    }
                    break;

                case eStep.REQ_INFO_VIEW_END:
                    {
                        // Clears the detail request and returns to input; the list is not
                        // reloaded.
                        m_StepReq = RequestFix(eStep.VIEW_ACTION);
                    }
                    break;

                //-----.
                default:
                    break;
            }
        }

        //コンテンツ処理.
        if (m_LayoutData != null)
        {
            // The layout is updated every frame the view runs, after the step logic, including
            // while dialogs are open.
            m_LayoutData.ContMain(ui_input_flag);
        }

        //通信処理.
        m_CallBack.ContNetMain();

		// True means the screen is running this frame; false is returned only when the step is
		// NONE.
		return true;
	}
}
