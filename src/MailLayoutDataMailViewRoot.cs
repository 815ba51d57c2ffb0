/// <summary>
/// Hosts the mail view inside an outer window that opens and closes with animation. The constructor
/// builds the inner MailLayoutDataMailView and attaches it twice: once at the window base, and once
/// with its "mask" part at the window top. InitStart loads the window and cover layouts, sets up
/// the open/close animation and binds both connect points. SetDisp shows the window, forwards the
/// list mode and index to the inner view, and then enables the points. The open, close and
/// animation-query methods forward to the layout screen's open/close animation.
/// </summary>
public class MailLayoutDataMailViewRoot : IComDispLayoutDataInterface
{
    //-----------------------------.
    //【定数】.
    //-----------------------------.
    /// <summary>
    /// マイ・クラス名.
    /// </summary>
    public const string s_MyClassName = "MailLayoutDataMailViewRoot";


    //-----------------------------.
    //【公開】.
    //-----------------------------.


    //-----------------------------.
    //【非公開】.
    //-----------------------------.
    /// <summary>
    /// レイアウト画面.
    /// </summary>
    private LayoutScreen m_LayoutScreen = null;

    /// <summary>
    /// コールバック.
    /// </summary>
    private IMailLayoutDataMailViewRoot m_CallBack = null;

    /// <summary>
    /// ワークデータ.
    /// </summary>
    private MailTool.MailWorkData m_WorkData = null;

    /// <summary>
    /// メイン.
    /// </summary>
    private MailLayoutDataMailView m_LayoutData_MailView = null;

    /// <summary>
    /// 背景リンク.
    /// </summary>
    private LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute = null;

    /// <summary>
    /// マスクリンク.
    /// </summary>
    private LayoutAbsolute m_ConnectPoint_Mask_LayoutAbsolute = null;


    //-----------------------------.
    //【関数】.
    //-----------------------------

    //-----------------------------.
    //・コンストラクタ/デストラクタ.
    //-----------------------------.
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public MailLayoutDataMailViewRoot(
            MailTool.MailWorkData a_workdata,
            IMailLayoutDataMailViewRoot a_callback,
            Render2DManager.eLayer a_layer,
            LayoutItemCollector a_layoutitemcollector,
            Layout2TouchManager a_touchmanager
        )
    {
        this.m_WorkData = a_workdata;

        //============================================================.
        //コンポーネントのクリア.

        this.InitSetFinishClear();

        //============================================================.
        //レイアウト画面.

        this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        // The layer and the touch manager are passed on to the inner view as well, so both screens
        // start on the same layer.
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        //============================================================.
        //コールバック.

        this.m_CallBack = a_callback;

        //============================================================.
        //コンポーネント.

        this.m_LayoutData_MailView = null;
        // The inner view receives this object's callback. It is the inner view's handlers that
        // call Req_Move, Req_DeleteMail and the other requests on that callback.
        this.m_LayoutData_MailView = new MailLayoutDataMailView(
            a_workdata,
            a_callback,
            a_layer,
            a_layoutitemcollector,
            a_touchmanager
        );
        // First attachment: the inner view is placed under this screen's "mail_win_base" anchor
        // with no parent anchor named. This is the anchor InitStart binds to
        // m_ConnectPoint_Base_LayoutAbsolute.
        this.m_LayoutScreen.AddSubLayout(
            false, //URLからテクスチャを読み込むかどうか.
            this.m_LayoutData_MailView, //親.
            null, //新規作成レイアウト マスタ名（もう名前を持っている）.
            null, //親レイアウトのアンカー名.
            "mail_win_base" //新規作成レイアウト　アンカー名. 
        );

        // Second attachment of the same inner view: its "mask" master goes to "mail_win_top" under
        // the "mask" anchor, matching m_ConnectPoint_Mask_LayoutAbsolute. Only this call has the
        // URL-texture flag set true.
        this.m_LayoutScreen.AddSubLayout(
            true, //URLからテクスチャを読み込むかどうか. 子だけ載せ直す.
            this.m_LayoutData_MailView, //親.
            "mask", //新規作成レイアウト　マスタ名.
            "mask", //親レイアウトのアンカー名.
            "mail_win_top" //新規作成レイアウト　アンカー名. 
        );

        //============================================================.
        //自動でレイアウトアイテムを集めるインスタンス.

        this.m_LayoutScreen.SetLayoutItemCollector(
            a_layoutitemcollector,
            new LayoutScreen.CollectEventCallBackType(this.CollectorEventCallBack) );
    }

    //-----------------------------.
    /// <summary>
    /// コンポーネントのクリア.
    /// </summary>
    private void InitSetFinishClear()
    {
        // Both connect points are cleared here and bound again in InitStart, so SetDisp must not
        // be called with a_disp true before InitStart.
        InstanceDeleter.SetFinish( ref this.m_ConnectPoint_Base_LayoutAbsolute );
        InstanceDeleter.SetFinish( ref this.m_ConnectPoint_Mask_LayoutAbsolute );
    }


    //-----------------------------.
    //・公開関数.
    //-----------------------------.
    /// <summary>
    /// レイアウトスクリーンを取得する.
    /// 自動配置用.
    /// </summary>
    public LayoutScreen GetLayoutScreen()
    {
        return this.m_LayoutScreen;
    }

    //-----------------------------.
    /// <summary>
    /// 終了設定.
    /// </summary>
    public void SetFinish()
    {
        this.m_LayoutScreen.SetFinish();
        this.InitSetFinishClear();
    }

    //-----------------------------.
    /// <summary>
    /// ボタン初期化.
    /// 画面がアクティブでないと、入力してもタッチイベントが来ない.
    /// </summary>
    public void SetInput(bool a_flag)
    {
        this.m_LayoutScreen.SetInput(a_flag);
    }

    //-----------------------------.
	/// <summary>
    /// イベントの状態に関係なく、必ずイベント取得可能の状態にするかどうかを設定する.
	/// </summary>
    /// <param name="a_flag">true:強制的にイベント可能にする.</param>
    public void SetMustDisableEvent(bool a_flag)
    {
        this.m_LayoutScreen.SetMustDisableEvent(a_flag);
    }


    //-----------------------------.
    /// <summary>
    /// 初期化開始.
    /// </summary>
    public void InitStart()
    {
        //============================================================.
		//コンポーネントのクリア.

        this.InitSetFinishClear();

        //============================================================.
		//レイアウト画面を作る.

        this.m_LayoutScreen.InitStart(
            "mail_win_close_layout",
            new string[]{ "mail_1_pack", "mail_2_pack" },
            new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
            LayoutScreen.GuiType.On
        );

        //暗い蓋のサブレイアウトの型としてレイアウトを作る.
        this.m_LayoutScreen.AddScrollSubLayout(
            "mail_cover_close_layout",
            new string[]{ "mail_1_pack", "mail_2_pack" },
            new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
            null,
            "mask",
            LayoutScreen.GuiType.Off,
            -1
        );
        // The open/close animation pairs the window's open and close layouts with the cover's open
        // and close layouts. The cover close layout was also added just above as a scroll
        // sub-layout on "mask". The three SetDisp_*Anime methods below act on this pair.
        this.m_LayoutScreen.CreateOpenCloseAnime(
            "mail_win_open_layout",
            "mail_win_close_layout",
            "mail_cover_open_layout",
            "mail_cover_close_layout"
        );

        //============================================================.
		//レイアウトアイテムコレクターに入れる.

        this.m_LayoutScreen.RegToLayoutItemCollector( MailLayoutDataMailViewRoot.s_MyClassName );

        //============================================================.
		//必須レイアウト項目をバインドする.
        
        this.m_ConnectPoint_Base_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute( null, null, null, "mail_win_base", true );
        // The top point uses the "mask" anchor, unlike the base point, matching the two anchors
        // used by the AddSubLayout calls in the constructor.
        this.m_ConnectPoint_Mask_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute( "mask", null, null, "mail_win_top", true );
    }

    //-----------------------------.
    /// <summary>
    /// 初期化中かどうか.
    /// </summary>
    public bool IsInitNow()
    {
        return this.m_LayoutScreen.IsInitNow();
    }

    //-----------------------------.
    /// <summary>
    /// 終了処理開始.
    /// </summary>
    public void DisableStart( bool a_fadeout, int a_delay_count )
    {
        this.m_LayoutScreen.DisableStart( a_fadeout, a_delay_count );
    }

    //-----------------------------.
    /// <summary>
    /// 終了処理中かどうか.
    /// </summary>
    public bool IsDisableNow()
    {
        return this.m_LayoutScreen.IsDisableNow();
    }

    //-----------------------------.
    /// <summary>
    /// GUIメイン.
    /// </summary>
    public void ContGuiMain()
    {
        this.m_LayoutScreen.ContGuiMain();
    }

    //-----------------------------.
    /// <summary>
    /// メイン.
    /// </summary>
    /// <param name="a_uic_flag">trueならUIC使用.</param>
    public void ContMain( bool a_uic_flag )
    {
        bool uic_flag = a_uic_flag;

        //----------------------------------------.
        //初期化と終了処理のステートを処理する.
        bool first_frame = false;
        // Same phase handling as the inner view: init and disable end only on a call where
        // first_frame comes back false.
        switch( this.m_LayoutScreen.GetContMainState(ref first_frame) )
        {
        case LayoutScreen.ContMainState.InitNow:
            {
                if( !first_frame )
                {
                    this.m_LayoutScreen.SetContMainState_EndInit();
                }
            }
            break;
            
        case LayoutScreen.ContMainState.DisableNow:
            {
                if( !first_frame )
                {
                    //■タッチ入力を行わないようにするオプションを補正する.
                    this.m_LayoutScreen.SetContMainState_EndDisable();
                }
            }
            break;
            
        case LayoutScreen.ContMainState.DispNow:
            {
                //表示中.
            }
            break;
        }

        //----------------------------------------.
        this.m_LayoutScreen.ContMain( uic_flag, true );
    }

    //-----------------------------.
    /// <summary>
    /// レイアウトアイテムコレクターから呼ばれた時用のコールバック.
    /// </summary>
    public bool CollectorEventCallBack( string a_eventname, long a_value )
    {
        // Collector events are always accepted; the event name and value are ignored.
        return true;
    }

    //-----------------------------.
    /// <summary>
    /// レイヤー割り当て.
    /// </summary>
    public void SetLayer( Render2DManager.eLayer a_layer )
    {
        // This changes only this window's layer. The inner view keeps the layer it was built with
        // unless its own SetLayer is called.
        this.m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
    }

    //-----------------------------.
    /// <summary>
    /// 開いて見える状態でセットする.
    /// </summary>
    public void SetDisp_SetOpenAnime()
    {
        // Starts the open animation. SetDisp_IsAnime reports whether the animation is still
        // running.
        this.m_LayoutScreen.OpenCloseAnime_Open();
    }

    //-----------------------------.
    /// <summary>
    /// 閉じて見える状態でセットする.
    /// </summary>
    public void SetDisp_SetCloseAnime()
    {
        this.m_LayoutScreen.OpenCloseAnime_Close();
    }

    //-----------------------------.
    /// <summary>
    /// アニメ中かどうか.
    /// </summary>
    public bool SetDisp_IsAnime()
    {
        // Returns the layout screen's animation state for whichever of open or close was started
        // last.
        return this.m_LayoutScreen.OpenCloseAnime_IsAnime();
    }

    //-----------------------------.
    /// <summary>
    /// 表示状態初期化.
    /// </summary>
    public void SetDisp(
            bool a_disp,
            bool a_recvlistmode,
            int a_data_listindex
        )
    {
        // This window's visibility is switched first, and the inner view follows it below.
        if( !a_disp )
        {
            //OFFにする時.
            this.m_LayoutScreen.SetDispOff();
        }
        else
        {
            //ONにする時.
            if( this.m_LayoutScreen.SetDisp() == true )
            {
            }
        }

        if( a_disp == true )
        {
            // The mode and index pass straight through. The inner view uses the index to read from
            // the chosen mail list, so it must be valid for that list.
            this.m_LayoutData_MailView.SetDisp( true, a_recvlistmode, a_data_listindex );

            // The connect points are enabled only after the inner view has been filled.
            this.m_ConnectPoint_Base_LayoutAbsolute.SetEnable( true );
            this.m_ConnectPoint_Mask_LayoutAbsolute.SetEnable( true );
        }
        else
        {
            // Hiding passes false and -1. The inner view then only turns itself off and clears its
            // stored index, so the -1 is never used as a list index.
            this.m_LayoutData_MailView.SetDisp( false, false, -1 );
        }
    }

    //-----------------------------.
}
