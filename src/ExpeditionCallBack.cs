/*
 * Owns the three expedition screens (the main view, the state dialog and the log dialog) and
 * drives them from one per-frame loop. Init builds a ComDisp2DDefaultCallBack, registers this
 * object's fade, sound and touch-manager handlers and each screen's request and busy methods on
 * it, and passes that same callback object to every screen. Each screen has a flag that its Req_
 * method sets when DispStart succeeds. ContMain then replaces the flag with the screen's own
 * ContMain result, so ContMain and ContGuiMain drive a screen only while it reports itself active.
 * Init must run before any other call, and Release undoes its registrations and drops the screens.
 */
using UnityEngine;

public class ExpeditionCallBack
{
    /// <summary>
    /// Only FadeCheck reads the mode. Scene answers the fade keys, and Window leaves every fade
    /// query's result untouched.
    /// </summary>
    public enum eMode {
        Scene,
        Window,
    }

    private eMode m_Mode;
    /// <summary>
    /// Created in Init and shared with all three screens. It is null before Init and after Release,
    /// so IsBusy_Net and Release depend on Init having run.
    /// </summary>
    private ComDisp2DDefaultCallBack m_CallBack;

    private VillageSoundMain m_VillageSoundMain;

    private Layout2TouchManager m_TouchManager;
    /// <summary>
    /// Decides whether ContMain updates the touch manager each frame. The constructor leaves it at
    /// its default of false until Init sets it.
    /// </summary>
    private bool m_TouchManager_UpdateFlag;

    /// <summary>
    /// Each screen field is paired with a flag that is true only from a successful request until
    /// the frame on which the screen's ContMain returns false.
    /// </summary>
    private ExpeditionDispView m_ExpeditionDisp_View;
    private bool m_ExpeditionDisp_View_Flag;

    private ExpeditionDispStateDialog m_ExpeditionDisp_StateDialog;
    private bool m_ExpeditionDisp_StateDialog_Flag;

    private ExpeditionDispLogDialog m_ExpeditionDisp_LogDialog;
    private bool m_ExpeditionDisp_LogDialog_Flag;

    public ExpeditionCallBack(eMode a_mode)
    {
        // Only the mode is fixed here; the screens, sound object and touch manager arrive in Init.
        m_Mode = a_mode;
        m_CallBack = null;

        m_VillageSoundMain = null;

        m_TouchManager = null;

        m_ExpeditionDisp_View = null;
        m_ExpeditionDisp_View_Flag = false;

        m_ExpeditionDisp_StateDialog = null;
        m_ExpeditionDisp_StateDialog_Flag = false;

        m_ExpeditionDisp_LogDialog = null;
        m_ExpeditionDisp_LogDialog_Flag = false;
    }


    /// <summary>
    /// Layout2TouchManagerの参照.
    /// </summary>
    /// <param name="a_touchmanager">Bサイドによる設定済み.</param>
    public void TouchManager(ref Layout2TouchManager a_touchmanager)
    {
        // Registered in Init as the Call_TouchManager callback, so holders of the callback object
        // get the manager written into their ref argument. Before Init or after Release this
        // writes null.
        a_touchmanager = m_TouchManager;
    }

    /// <summary>
    /// 通信中か呼び出す.
    /// </summary>
    /// <returns>true = 通信中.</returns>
    public bool IsBusy_Net()
    {
        // Forwards to the shared callback object. m_CallBack is null until Init, so calling this
        // earlier throws a NullReferenceException.
        return m_CallBack.IsBusy_Net();
    }

    /// <summary>
    /// ExpeditionDisp_Viewをリクエスト.
    /// </summary>
    /// <returns>true = リクエストを受け取れた.</returns>
    public bool Req_ExpeditionDisp_View(CallBackResultData a_resultdata)
    {
        // Returns false and leaves the flag alone when the view is absent or DispStart refuses, so
        // a rejected request never starts per-frame updates.
        if (m_ExpeditionDisp_View != null)
        {
            if (m_ExpeditionDisp_View.DispStart(a_resultdata) == true)
            {
                // Setting the flag is what makes ContMain and ContGuiMain start driving the view.
                m_ExpeditionDisp_View_Flag = true;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ExpeditionDisp_Viewを使用中か呼び出す.
    /// </summary>
    /// <param name="a_complete_stop">動作停止状態で調べるか.</param>
    /// <returns>true = 使用中.</returns>
    public bool IsBusy_ExpeditionDisp_View(bool a_complete_stop)
    {
        if (m_ExpeditionDisp_View != null)
        {
            // a_complete_stop is passed through unchanged, and a missing view counts as not busy;
            // the two dialog versions below follow the same rule.
            if (m_ExpeditionDisp_View.IsBusy(a_complete_stop))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ExpeditionDisp_Viewのイベント禁止を一時的にするかを呼び出す.
    /// </summary>
    public void MustDisableEvent_ExpeditionDisp_View(bool a_flag)
    {
        if (m_ExpeditionDisp_View != null)
        {
            m_ExpeditionDisp_View.SetMustDisableEvent(a_flag);
        }
    }

    /// <summary>
    /// ExpeditionDisp_StateDialogをリクエスト.
    /// </summary>
    /// <returns>true = リクエストを受け取れた.</returns>
    public bool Req_ExpeditionDisp_StateDialog(CallBackResultData a_resultdata, int a_data_listindex, int a_dialogmode)
    {
        if (m_ExpeditionDisp_StateDialog != null)
        {
            // The list index and dialog mode are passed through unchecked. The flag rule is the
            // same as for the view request.
            if (m_ExpeditionDisp_StateDialog.DispStart(a_resultdata, a_data_listindex, a_dialogmode) == true)
            {
                m_ExpeditionDisp_StateDialog_Flag = true;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ExpeditionDisp_StateDialogを使用中か呼び出す.
    /// </summary>
    /// <param name="a_complete_stop">動作停止状態で調べるか.</param>
    /// <returns>true = 使用中.</returns>
    public bool IsBusy_ExpeditionDisp_StateDialog(bool a_complete_stop)
    {
        if (m_ExpeditionDisp_StateDialog != null)
        {
            if (m_ExpeditionDisp_StateDialog.IsBusy(a_complete_stop))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ExpeditionDisp_StateDialogのイベント禁止を一時的にするかを呼び出す.
    /// </summary>
    public void MustDisableEvent_ExpeditionDisp_StateDialog(bool a_flag)
    {
        if (m_ExpeditionDisp_StateDialog != null)
        {
            m_ExpeditionDisp_StateDialog.SetMustDisableEvent(a_flag);
        }
    }

    /// <summary>
    /// ExpeditionDisp_LogDialogをリクエスト.
    /// </summary>
    /// <returns>true = リクエストを受け取れた.</returns>
    public bool Req_ExpeditionDisp_LogDialog(CallBackResultData a_resultdata, int a_data_listindex)
    {
        if (m_ExpeditionDisp_LogDialog != null)
        {
            // The list index goes straight to the log dialog, and the flag is set only when it
            // accepts.
            if (m_ExpeditionDisp_LogDialog.DispStart(a_resultdata, a_data_listindex) == true)
            {
                m_ExpeditionDisp_LogDialog_Flag = true;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ExpeditionDisp_LogDialogを使用中か呼び出す.
    /// </summary>
    /// <param name="a_complete_stop">動作停止状態で調べるか.</param>
    /// <returns>true = 使用中.</returns>
    public bool IsBusy_ExpeditionDisp_LogDialog(bool a_complete_stop)
    {
        if (m_ExpeditionDisp_LogDialog != null)
        {
            if (m_ExpeditionDisp_LogDialog.IsBusy(a_complete_stop))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// ExpeditionDisp_LogDialogのイベント禁止を一時的にするかを呼び出す.
    /// </summary>
    public void MustDisableEvent_ExpeditionDisp_LogDialog(bool a_flag)
    {
        if (m_ExpeditionDisp_LogDialog != null)
        {
            m_ExpeditionDisp_LogDialog.SetMustDisableEvent(a_flag);
        }
    }

    /// <summary>
    /// 初期化する.
    /// </summary>
    public void Init(ExpeditionTool.ExpeditionWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag,VillageSoundMain a_villagesoundmain)
    {
        m_VillageSoundMain = a_villagesoundmain;

        m_TouchManager = a_touchmanager;
        m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
        // Enable is switched on only when this object also takes over updating the manager, and
        // a_touchmanager must then be non-null or this line throws.
        if (a_touchmanager_updateflag == true)
        {
            m_TouchManager.Enable = true;
        }

        m_CallBack = new ComDisp2DDefaultCallBack();
        m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
        // The shared fade, sound and touch handlers are wired up before any screen receives
        // m_CallBack.
        m_CallBack.SetCallBack_FadeCheck(new ComDisp2DDefaultCallBack.Call_FadeCheck(FadeCheck));
        m_CallBack.SetCallBack_PlaySound(new ComDisp2DDefaultCallBack.Call_PlaySound(PlaySound));
        m_CallBack.SetCallBack_TouchManager(new ComDisp2DDefaultCallBack.Call_TouchManager(TouchManager));

        // Registering this class's Req_ and IsBusy_ pair just before creating the screen exposes
        // them through m_CallBack to code that holds only the callback object.
        m_CallBack.SetCallBack_ExpeditionDisp_View(Req_ExpeditionDisp_View, IsBusy_ExpeditionDisp_View);
        // The view sits on layer 0, the state dialog on layer 2 and the log dialog on layer 6,
        // each in the BOTTOM slot of that layer.
        m_ExpeditionDisp_View = new ExpeditionDispView(a_workdata, m_CallBack, LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM));
        m_ExpeditionDisp_View.InitStart();
        // Flags start false, so after InitStart no screen is updated by ContMain until a Req_ call
        // succeeds.
        m_ExpeditionDisp_View_Flag = false;

        m_CallBack.SetCallBack_ExpeditionDisp_StateDialog(Req_ExpeditionDisp_StateDialog, IsBusy_ExpeditionDisp_StateDialog);
        m_ExpeditionDisp_StateDialog = new ExpeditionDispStateDialog(a_workdata, m_CallBack, LayoutDataTool.GetLayer(2, Render2DManager.eLayer.BOTTOM));
        m_ExpeditionDisp_StateDialog.InitStart();
        m_ExpeditionDisp_StateDialog_Flag = false;

        m_CallBack.SetCallBack_ExpeditionDisp_LogDialog(Req_ExpeditionDisp_LogDialog, IsBusy_ExpeditionDisp_LogDialog);
        m_ExpeditionDisp_LogDialog = new ExpeditionDispLogDialog(a_workdata, m_CallBack, LayoutDataTool.GetLayer(6, Render2DManager.eLayer.BOTTOM));
        m_ExpeditionDisp_LogDialog.InitStart();
        m_ExpeditionDisp_LogDialog_Flag = false;
    }
    /// <summary>
    /// 解放する.
    /// </summary>
    public void Release()
    {
        // Every field is dereferenced here without a null check, so Init must have run, and a
        // second Release would throw for the same reason.
        m_CallBack.UnSetLayoutItemCollector();
        m_CallBack.UnSetCallBack_FadeCheck();
        m_CallBack.UnSetCallBack_PlaySound();
        m_CallBack.UnSetCallBack_TouchManager();

        m_CallBack.UnSetCallBack_ExpeditionDisp_View();
        // SetFinish runs before the reference is dropped, and the flag is cleared so later
        // ContMain calls skip the screen.
        m_ExpeditionDisp_View.SetFinish();
        m_ExpeditionDisp_View = null;
        m_ExpeditionDisp_View_Flag = false;

        m_CallBack.UnSetCallBack_ExpeditionDisp_StateDialog();
        m_ExpeditionDisp_StateDialog.SetFinish();
        m_ExpeditionDisp_StateDialog = null;
        m_ExpeditionDisp_StateDialog_Flag = false;

        m_CallBack.UnSetCallBack_ExpeditionDisp_LogDialog();
        m_ExpeditionDisp_LogDialog.SetFinish();
        m_ExpeditionDisp_LogDialog = null;
        m_ExpeditionDisp_LogDialog_Flag = false;

        m_CallBack = null;

        m_VillageSoundMain = null;

        m_TouchManager = null;
    }

    /// <summary>
    /// 更新処理.
    /// </summary>
    public void ContGuiMain()
    {
        // Runs each active screen's GUI pass in the fixed order view, state dialog, log dialog.
        // Unlike ContMain, it never changes the flags.
        if (m_ExpeditionDisp_View_Flag == true)
        {
            if (m_ExpeditionDisp_View != null)
            {
                m_ExpeditionDisp_View.ContGuiMain();
            }
        }
        if (m_ExpeditionDisp_StateDialog_Flag == true)
        {
            if (m_ExpeditionDisp_StateDialog != null)
            {
                m_ExpeditionDisp_StateDialog.ContGuiMain();
            }
        }
        if (m_ExpeditionDisp_LogDialog_Flag == true)
        {
            if (m_ExpeditionDisp_LogDialog != null)
            {
                m_ExpeditionDisp_LogDialog.ContGuiMain();
            }
        }
    }

    /// <summary>
    /// 更新処理.
    /// </summary>
    /// <param name="a_uic_flag">UIパネルの場合true.</param>
    public void ContMain(bool a_uic_flag)
    {
        
        bool uic_flag = a_uic_flag;
        
        // Network processing runs first each frame, before any screen's update.
        if (m_CallBack != null)
        {
            m_CallBack.ContNetMain();
        }
        if (m_ExpeditionDisp_View_Flag == true)
        {
            if (m_ExpeditionDisp_View != null)
            {
                // The screen's return value becomes its flag, so returning false ends its updates
                // here and in ContGuiMain until the next successful request.
                m_ExpeditionDisp_View_Flag = m_ExpeditionDisp_View.ContMain(uic_flag);
            }
        }
        if (m_ExpeditionDisp_StateDialog_Flag == true)
        {
            if (m_ExpeditionDisp_StateDialog != null)
            {
                m_ExpeditionDisp_StateDialog_Flag = m_ExpeditionDisp_StateDialog.ContMain(uic_flag);
            }
        }
        if (m_ExpeditionDisp_LogDialog_Flag == true)
        {
            if (m_ExpeditionDisp_LogDialog != null)
            {
                m_ExpeditionDisp_LogDialog_Flag = m_ExpeditionDisp_LogDialog.ContMain(uic_flag);
            }
        }
        // Touch handling runs after all screens have updated this frame, and only when Init was
        // told to own the manager. The touch check list is cleared right after Update.
        if ((m_TouchManager != null) && (m_TouchManager_UpdateFlag == true))
        {
            m_TouchManager.Update();
            m_TouchManager.TouchCheckListClear();
        }
    }

    /// <summary>
    /// フェードの確認を行います.
    /// </summary>
    public void FadeCheck(bool a_in, string a_fade_key, ref bool a_out_result)
    {

        // While an error-page jump is requested, fade-in queries return at once and leave
        // a_out_result as the caller set it.
        if (a_in
        && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
        {
            return;
        }

        // Window mode never sets the result. In Scene mode the result is only ever set to true,
        // never reset to false, so the caller's starting value decides every other case. Fade-in
        // with FADEKEY_VIEW or fade-out with FADEKEY_FADEOUT yields true.
        if (m_Mode == eMode.Scene)
        {
            if (a_in == true)
            {
                switch (a_fade_key)
                {
                    case "FADEKEY_VIEW":
                        {
                            a_out_result = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (a_fade_key)
                {
                    case "FADEKEY_FADEOUT":
                        {
                            a_out_result = true;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// SE、VOICEの再生.
    /// </summary>
    public void PlaySound(CallBackSoundData a_sounddata)
    {
        // A null sound request is ignored. Otherwise the data plays through the village sound
        // object handed to Init, which is null before Init and after Release.
        if (a_sounddata != null)
        {
            a_sounddata.Play(m_VillageSoundMain);
        }
    }
}
