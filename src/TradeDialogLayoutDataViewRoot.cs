/// <summary>
/// Outer container for the trade dialog. It owns a LayoutScreen built from the trade_alart off and
/// on layouts with an open/close animation, and it attaches a TradeDialogLayoutDataView as a
/// sub-layout. The constructor hands its own callback to that inner view, so Yes, No and Cancel
/// requests reach the caller directly. InitStart must run before SetDisp, because it creates the
/// anchor that SetDisp enables. SetDisp shows this screen and forwards the flag to the inner view,
/// which then recomputes its contents. Opening and closing are started separately and polled
/// through SetDisp_IsAnime.
/// </summary>
public class TradeDialogLayoutDataViewRoot : IComDispLayoutDataInterface
{
    public const string s_MyClassName = "TradeDialogLayoutDataViewRoot";

    private LayoutScreen m_LayoutScreen;
    private ITradeDialogLayoutDataViewRoot m_CallBack;
    
    private TradeDialogTool.TradeDialogWorkData m_WorkData;
    private TradeDialogLayoutDataView m_LayoutData_View;
    private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;

    // オリジナル関数
    
    public TradeDialogLayoutDataViewRoot(TradeDialogTool.TradeDialogWorkData a_workdata,ITradeDialogLayoutDataViewRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector,Layout2TouchManager a_touchmanager)
    {
        InitSetFinishClear();
        
        m_LayoutScreen = new LayoutScreen(GetType().FullName,a_touchmanager);

        m_LayoutScreen.SetLayer(a_layer,Render2DManager.eLayer.NUM);

        m_CallBack = a_callback; //外
        
        m_LayoutData_View = null;
        // The child gets the root's callback, layer, collector and touch manager, and it is the
        // only one given the work data.
        m_LayoutData_View = new TradeDialogLayoutDataView(a_workdata,a_callback,a_layer,a_layoutitemcollector,a_touchmanager);
        // Attaches the child at trade_alart_win, the same part name InitStart uses for the anchor
        // absolute.
        m_LayoutScreen.AddSubLayout(false,m_LayoutData_View, null, null, "trade_alart_win");
        
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,CollectorEventCallBack);
    }
    // 全データ初期化
    private void InitSetFinishClear()
    {	
        InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
    }

    // レイアウトスクリーン取得
    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }

    // 終了処理
    public void SetFinish()
    {
        m_LayoutScreen.SetFinish();
        
        InitSetFinishClear();
    }

    // 入力フラグ設定
    public void SetInput(bool a_flag)
    {
        m_LayoutScreen.SetInput(a_flag);
    }
    
    // 無理矢理Disableに持っていく
    public void SetMustDisableEvent(bool a_flag)
    {
        m_LayoutScreen.SetMustDisableEvent(a_flag);
    }
    
    // 初期化開始
    public void InitStart()
    {
        InitSetFinishClear();
        
        // Starts from the closed layout, which CreateOpenCloseAnime then pairs with the open one.
        m_LayoutScreen.InitStart("trade_alart_off_layout",new string[]{"trade_pack"},new string[]{"trade_pack_uvlist"},LayoutScreen.GuiType.Off);
        m_LayoutScreen.AddScrollSubLayout(null,null,null,null,null,LayoutScreen.GuiType.Off);

        m_LayoutScreen.CreateOpenCloseAnime("trade_alart_on_layout","trade_alart_off_layout");
        
        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        // Anchor for the child view, enabled by SetDisp before the child is shown.
        m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            null,
            null,
            null,
            "trade_alart_win",
            true);
    }

    // 初期化中か
    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }
    
    // ディスエーブル開始
    public void DisableStart(bool a_fadeout,int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout,a_delay_count);
    }

    // ディスエーブル中か
    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }

    // GUIメインのコンティニュー
    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }

    // メイン
    public void ContMain(bool a_uic_flag)
    {
        bool  _uic_flag = a_uic_flag;
        bool  _busy_flag = false;
        LayoutScreen.ContMainState state = m_LayoutScreen.GetContMainState(ref _busy_flag);
        switch(state)
        {
        case LayoutScreen.ContMainState.InitNow:
            if(_busy_flag == false)
            {
                m_LayoutScreen.SetContMainState_EndInit(); //外
            }
            break;

        case LayoutScreen.ContMainState.DisableNow:
            if(_busy_flag == false)
            {
                m_LayoutScreen.SetContMainState_EndDisable(); //外
            }
            break;

        case LayoutScreen.ContMainState.DispNow:
            break;
        }

        m_LayoutScreen.ContMain(_uic_flag);
    }

    // コールバック
    public bool CollectorEventCallBack(string a_eventname,long a_value)
    {
        return true;
    }
    
    //外
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer,Render2DManager.eLayer.NUM);
    }

    // アニメ開けるセット
    public void SetDisp_SetOpenAnime()
    {
        m_LayoutScreen.OpenCloseAnime_Open();
    }
    
    public void SetDisp_SetCloseAnime()
    {
        m_LayoutScreen.OpenCloseAnime_Close();
    }
    
    /// <summary>
    /// Poll this after SetDisp_SetOpenAnime or SetDisp_SetCloseAnime to learn when the animation
    /// has ended.
    /// </summary>
    public bool SetDisp_IsAnime()
    {
        return m_LayoutScreen.OpenCloseAnime_IsAnime();
    }

    // 表示設定
    public void SetDisp(bool a_disp) //外
    {
        // Shows this screen whatever a_disp is; only the child acts on false, by hiding itself.
        if(m_LayoutScreen.SetDisp()) //内
        {
            // 初めて表示になったとき
        }
        
        if(m_LayoutData_View != null)
        {
            // Uses the anchor created in InitStart, so SetDisp must come after InitStart.
            m_ConnectPoint_Base_LayoutAbsolute.SetEnable(true);
            
            m_LayoutData_View.SetDisp(a_disp);
        }
    }
}
