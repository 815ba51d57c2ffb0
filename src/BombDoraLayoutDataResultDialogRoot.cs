// ボムドーラー得点確認画面 Root
public class BombDoraLayoutDataResultDialogRoot : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "BombDoraLayoutDataResultDialogRoot";

    LayoutScreen m_LayoutScreen;
    IBombDoraLayoutDataResultDialogRoot m_CallBack;

    BombDoraTool.BombDoraWorkData m_WorkData;

	// 「BombDora」ダイアログ「得点詳細」.
	BombDoraLayoutDataResultDialog m_LayoutData_Window;

    // アニメ開閉ポイント.
    LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

    /// <summary>
    /// Wraps the result dialog inside a screen that carries the open and close animation.
    /// </summary>
    public BombDoraLayoutDataResultDialogRoot(BombDoraTool.BombDoraWorkData a_workdata, IBombDoraLayoutDataResultDialogRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        InitSetFinishClear();

        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
        m_CallBack = a_callback;

		m_LayoutData_Window = null;
		// The child dialog is built with the same work data, layer, collector and touch manager.
		// It also gets this root's callback object, so a press on the child's OK button reaches
		// that object as Req_Decide.
		m_LayoutData_Window = new BombDoraLayoutDataResultDialog(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);

		// Attaches the child dialog at the info_main_anm point. InitStart creates an absolute with
		// that same name.
		m_LayoutScreen.AddSubLayout(false, m_LayoutData_Window, null, null, "info_main_anm");


        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
    }

    private void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
    }

    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }

    public void SetFinish()
    {
        m_LayoutScreen.SetFinish();
        InitSetFinishClear();
    }

    public void SetInput(bool a_flag)
    {
        m_LayoutScreen.SetInput(a_flag);
    }
    
    public void SetMustDisableEvent(bool a_flag)
    {
        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }

    public void InitStart()
    {
        InitSetFinishClear();
        // The base layout is the "off" layout. It is the one CreateOpenCloseAnime below uses as
        // its closed end, with "on" as the open end.
        m_LayoutScreen.InitStart("info_anm_off_layout", new string[]{
                "info_pack",
            }, new string[]{
                "info_pack_uvlist",
            }, LayoutScreen.GuiType.Off);


        // ウィンドウの位置用のBase
        m_LayoutScreen.AddScrollSubLayout(null, null, null, null, null, LayoutScreen.GuiType.Off, -1);

        // 開閉アニメーション
        m_LayoutScreen.CreateOpenCloseAnime("info_anm_on_layout", "info_anm_off_layout", null, null);


        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);


        // This is the connection point that AddSubLayout in the constructor refers to. SetDisp
        // enables it before showing the child.
        m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "info_main_anm", true);
    }

    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }

    public void DisableStart(bool a_fadeout, int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }

    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }

    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }
    
    public void ContMain(bool a_uic_flag)
    {
        bool uic_flag = a_uic_flag;
        bool is_swap = false;
        // Like the child dialog, this screen closes its initialise and disable phases as soon as
        // no swap is pending.
        switch (m_LayoutScreen.GetContMainState(ref is_swap))
        {
        case LayoutScreen.ContMainState.InitNow:
            if (is_swap == false)
            {
                m_LayoutScreen.SetContMainState_EndInit();
            }
            break;
        case LayoutScreen.ContMainState.DisableNow:
            if (is_swap == false)
            {
                m_LayoutScreen.SetContMainState_EndDisable();
            }
            break;
        case LayoutScreen.ContMainState.DispNow:
            break;
        }
        m_LayoutScreen.ContMain(uic_flag, true);
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        return true;
    }

    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }


    /// <summary>
    /// SetDisp_SetOpenAnime and SetDisp_SetCloseAnime start the transition, and SetDisp_IsAnime can
    /// be polled until it finishes.
    /// </summary>
    public void SetDisp_SetOpenAnime()
    {
        m_LayoutScreen.OpenCloseAnime_Open();
    }

    public void SetDisp_SetCloseAnime()
    {
        m_LayoutScreen.OpenCloseAnime_Close();
    }

    public bool SetDisp_IsAnime()
    {
        return m_LayoutScreen.OpenCloseAnime_IsAnime();
    }

    /// <summary>
    /// a_disp is passed only to the child dialog. This screen and the connection point are switched
    /// on whichever value is given.
    /// </summary>
    public void SetDisp(bool a_disp)
    {
        if (m_LayoutScreen.SetDisp() == false)
        {
        }

        if (m_LayoutData_Window != null)
        {
            m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
            m_LayoutData_Window.SetDisp(a_disp);
        }
    }
}
