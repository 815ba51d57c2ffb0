/// <summary>
/// Displays one line of mail body text as a row in the mail view's scroll list. The parent creates
/// 50 of these at construction, each with a fixed index that it later reads back through
/// GetParentIndex to add the row to its scroll view. InitStart must run before SetDisp_Item,
/// because it binds the text view that SetDisp_Item writes into. SetDisp_Item shows or hides the
/// row and, when showing, sets its text through the one-line text format. The lifecycle and the
/// per-frame ContMain follow the same pattern as the parent screen.
/// </summary>
public class MailLayoutDataMailViewOneLineItem : IComDispLayoutDataInterface
{
    //-----------------------------.
    //【定数】.
    //-----------------------------.
    /// <summary>
    /// マイ・クラス名.
    /// </summary>
    public const string s_MyClassName = "MailLayoutDataMailViewOneLineItem";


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
    private IMailLayoutDataMailViewOneLineItem m_CallBack = null;

    /// <summary>
    /// ワークデータ.
    /// </summary>
    private MailTool.MailWorkData m_WorkData = null;

    /// <summary>
    /// 親コンポーネント.
    /// </summary>
    private MailLayoutDataMailView m_Parent = null;

    /// <summary>
    /// 受け取りメールから参照しているか.
    /// </summary>
    private bool m_RecvListMode = false;

    /// <summary>
    /// スクロールビュー用の番号.
    /// </summary>
    private int m_ParentIndex = -1;


    /// <summary>
    /// 本文の一行.
    /// </summary>
    private LayoutTextView m_OneLine_LayoutTextView = null;


    //-----------------------------.
    //【関数】.
    //-----------------------------

    //-----------------------------.
    //・コンストラクタ/デストラクタ.
    //-----------------------------.
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public MailLayoutDataMailViewOneLineItem(
            MailTool.MailWorkData a_workdata,
            MailLayoutDataMailView a_parent,
            int a_index,
            IMailLayoutDataMailViewOneLineItem a_callback,
            Render2DManager.eLayer a_layer,
            LayoutItemCollector a_layoutitemcollector,
            Layout2TouchManager a_touchmanager
        )
    {
        this.m_WorkData = a_workdata;
        this.m_Parent = a_parent;
        // The index never changes after construction. The parent passes the array position, 0 to
        // 49, and later hands this value to UnitMode_AddItem.
        this.m_ParentIndex = a_index;

        //============================================================.
        //コンポーネントのクリア.

        this.InitSetFinishClear();

        //============================================================.
        //レイアウト画面.

        this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        // The parent passes its own layer, so the rows use the same layer as the parent screen.
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        //============================================================.
        //コールバック.

        this.m_CallBack = a_callback;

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
        // The constructor, InitStart and SetFinish all run this clearing, which resets the mode
        // and releases the bound text view.
        this.m_RecvListMode = false;

        InstanceDeleter.SetFinish( ref this.m_OneLine_LayoutTextView );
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
        // Only this row's own layout screen and text view are handled here.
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
    /// スクロールビュー用の番号.
    /// </summary>
    public int GetParentIndex()
    {
        // Read by the parent when it adds a body line to the scroll view; the value stays the same
        // for this object's lifetime.
        return this.m_ParentIndex;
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
            "mail_sub_oneline_layout",
            null, //テクスチャパック名配列.
            null, //使用されているテクスチャuvリスト名配列.
            LayoutScreen.GuiType.Off
        );

        //============================================================.
		//レイアウトアイテムコレクターに入れる.

        //無し.

        //============================================================.
        //フラグ初期化.

        this.m_RecvListMode = false;

        //============================================================.
		//必須レイアウト項目をバインドする.
        
        this.m_OneLine_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView( null, null, null, "tx_mail_body", true );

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
        // Same phase handling as the parent: init and disable end only on a call where first_frame
        // comes back false.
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
        // Collector events are always accepted. Unlike the parent, InitStart does not register
        // this row with the collector under a name.
        return true;
    }

    //-----------------------------.
    /// <summary>
    /// レイヤー割り当て.
    /// </summary>
    public void SetLayer( Render2DManager.eLayer a_layer )
    {
        this.m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
    }

    //-----------------------------.
    /// <summary>
    /// 表示状態初期化.
    /// </summary>
    public void SetDisp_Item(
            bool a_disp,
            bool a_recvlistmode,
            string a_string
        )
    {
        // Hiding only turns the layout off. The old text stays in the view until the row is shown
        // again with new text.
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

        // The mode is stored only when showing, and nothing else in this class reads it.
        if( a_disp == true )
        {
            //リストのモード切り替え.
            this.m_RecvListMode = a_recvlistmode;

            // Writing the text needs the view bound in InitStart, so InitStart must have run
            // before SetDisp_Item is called with true.
            this.m_OneLine_LayoutTextView.SetTextFormat( true, "TextFormat_Mail_OneLine", a_string );
        }
        else
        {
        }
    }

    //-----------------------------.
}
