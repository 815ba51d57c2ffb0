/*
 * Builds and drives the detail screen for one mail taken from either the received or the sent list
 * of MailTool.MailWorkData. The constructor creates the layout screen, a close-button sub-layout
 * and a pool of 50 one-line body items registered with the screen's scroll view. InitStart then
 * loads the layouts and binds the labels and buttons, so it must run before SetDisp. SetDisp
 * stores which list and index are shown, enables the navigation buttons from SearchListIndex
 * results, fills the header text, sets each action button from the mail's flags, and fills the
 * body either as one wrapped text view or as pooled lines. The button handlers forward the stored
 * mode and index, or a searched index, to the callback.
 */
using nsComDisp2DScreen;

public class MailLayoutDataMailView : IComDispLayoutDataInterface
{
    //-----------------------------.
    //【定数】.
    //-----------------------------.
    /// <summary>
    /// マイ・クラス名.
    /// </summary>
    public const string s_MyClassName = "MailLayoutDataMailView";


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
    private IMailLayoutDataMailView m_CallBack = null;

    /// <summary>
    /// ワークデータ.
    /// </summary>
    private MailTool.MailWorkData m_WorkData = null;

    /// <summary>
    /// 共通部品のリターンボタン.
    /// </summary>
    private LayoutDataReturnButton m_LayoutData_ReturnButton = null;

    /// <summary>
    /// リストの要素.
    /// </summary>
    private MailLayoutDataMailViewOneLineItem[] m_LayoutData_MailViewOneLineItem = null;

    /// <summary>
    /// 受け取りメールから参照しているか.
    /// </summary>
    private bool m_RecvListMode = false;

    /// <summary>
    /// 開いているメールのリストのインデックス（受信or送信別のリスト内で）.
    /// </summary>
    private int m_Data_ListIndex = -1;

    /// <summary>
    /// リンク取得用.スケルトンからリターンボタンのサイズを取得.
    /// </summary>
    private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute = null;

    /// <summary>
    /// 「未読のメール」ボタン.
    /// </summary>
    private LayoutImageButton m_PrevUnread_LayoutImageButton = null;

    /// <summary>
    /// 「未読のメール」ボタン.
    /// </summary>
    private LayoutImageButton m_NextUnread_LayoutImageButton = null;

    /// <summary>
    /// 「前のメール」ボタン.
    /// </summary>
    private LayoutImageButton m_Prev_LayoutImageButton = null;

    /// <summary>
    /// 「次のメール」ボタン.
    /// </summary>
    private LayoutImageButton m_Next_LayoutImageButton = null;

    /// <summary>
    /// プレイヤー名ラベル.
    /// </summary>
    private LayoutTextView m_PlayerName_LayoutTextView = null;

    /// <summary>
    /// 「差出人/受取人」,「From/To」ラベル.
    /// </summary>
    private LayoutTextView m_Label_LayoutTextView = null;

    /// <summary>
    /// 日付.
    /// </summary>
    private LayoutTextView m_Date_LayoutTextView = null;

    /// <summary>
    /// 「情報」ボタン.
    /// </summary>
    private LayoutImageButton m_Info_LayoutImageButton = null;

    /// <summary>
    /// 「削除」ボタン.
    /// </summary>
    private LayoutImageButton m_Delete_LayoutImageButton = null;

    /// <summary>
    /// 「受け取る」ボタン.
    /// </summary>
    private LayoutImageButton m_Reward_LayoutImageButton = null;

    /// <summary>
    /// 「返信」ボタン.
    /// </summary>
    private LayoutImageButton m_Reply_LayoutImageButton = null;

    /// <summary>
    /// ロック.
    /// </summary>
    private LayoutImageButton m_Lock_LayoutImageButton = null;

    /// <summary>
    /// ロック解除.
    /// </summary>
    private LayoutImageButton m_Unlock_LayoutImageButton = null;

    /// <summary>
    /// スクロール部分.
    /// </summary>
    private LayoutTextView m_Gui_LayoutTextView = null;

    /// <summary>
    /// バインドするだけ.
    /// GUIスクロールの右下サイズ取得にのみ使用.
    /// </summary>
    private LayoutEditTextView m_Gui_LayoutEditTextView = null;

    /// <summary>
    /// スクロールビュー用インスタンス.Mainで触って.
    /// </summary>
    private LayoutScrollView m_ScrollView = null;


    //-----------------------------.
    //【関数】.
    //-----------------------------

    //-----------------------------.
    //・コンストラクタ/デストラクタ.
    //-----------------------------.
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public MailLayoutDataMailView(
            MailTool.MailWorkData a_workdata,
            IMailLayoutDataMailView a_callback,
            Render2DManager.eLayer a_layer,
            LayoutItemCollector a_layoutitemcollector,
            Layout2TouchManager a_touchmanager
        )
    {
        // The work data is kept so that SetDisp can read the received and sent mail lists and call
        // SearchListIndex, and so that the navigation handlers can search from the current index.
        this.m_WorkData = a_workdata;

        //============================================================.
        //コンポーネントのクリア.

        this.InitSetFinishClear();

        //============================================================.
        //レイアウト画面.

        this.m_LayoutScreen = new LayoutScreen(this.GetType().FullName, a_touchmanager);
        // The second argument is Render2DManager.eLayer.NUM here and in SetLayer below, so both
        // calls set the layer in the same form.
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        //============================================================.
        //コールバック.

        this.m_CallBack = a_callback;

        //============================================================.
        //コンポーネント.

        //リターンボタン.
        this.m_LayoutData_ReturnButton = null;
        // The close button is given the same work data, callback object, layer, collector and
        // touch manager that this screen received.
        this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(
            a_workdata,
            a_callback,
            a_layer,
            a_layoutitemcollector,
            a_touchmanager,
            LayoutDataReturnButton.ButtonType.CloseS,
            MailLayoutDataMailView.s_MyClassName
        );
        // Attaches the close button under this screen's "mask" anchor at "common_hd_bt_close_s".
        // InitStart binds that same anchor to m_ConnectPoint_ReturnButton_LayoutAbsolute, and
        // SetDisp enables it.
        this.m_LayoutScreen.AddSubLayout(
            false, //URLからテクスチャを読み込むかどうか.
            this.m_LayoutData_ReturnButton, //親.
            null, //新規作成レイアウト　マスタ名（もう名前は持っている.
            "mask", //親レイアウトのアンカー名.
            "common_hd_bt_close_s" //新規作成レイアウト　アンカー名. 
        );


        //============================================================.
        //リストを要素ごとに作る.

        LayoutScrollView sl = this.m_LayoutScreen.GetLayoutScrollView();

        //-------------------------------.
        int lineitemindex = 0;
        // The 50 line items are created once and reused for every mail. In line mode SetDisp stops
        // at this array length, so at most the first 50 body lines get a row.
        this.m_LayoutData_MailViewOneLineItem = new MailLayoutDataMailViewOneLineItem[50];
        for( int i=0; i<this.m_LayoutData_MailViewOneLineItem.Length; i++ )
        {
            // Each item gets its array position as its scroll index, so item i returns i from
            // GetParentIndex. SetDisp hands that value to UnitMode_AddItem.
            this.m_LayoutData_MailViewOneLineItem[i] = new MailLayoutDataMailViewOneLineItem(
                a_workdata,
                this,
                lineitemindex,
                a_callback,
                a_layer,
                a_layoutitemcollector,
                a_touchmanager
            );
            // Every item is registered with the scroll view once, here. SetDisp only decides which
            // of them are added as units for the mail being shown.
            sl.LayoutDataItem_Regist( this.m_LayoutData_MailViewOneLineItem[i] );

            lineitemindex++;
        }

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
        // An index of -1 marks that no mail is held. The handlers would pass this value on if they
        // fired before SetDisp.
        this.m_RecvListMode = false;
        this.m_Data_ListIndex = -1;

        // The constructor, InitStart and SetFinish all run this same release list. A part newly
        // bound in InitStart therefore belongs in this list too.
        InstanceDeleter.SetFinish( ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute );
        InstanceDeleter.SetFinish( ref this.m_PrevUnread_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_NextUnread_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Prev_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Next_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_PlayerName_LayoutTextView );
        InstanceDeleter.SetFinish( ref this.m_Label_LayoutTextView );
        InstanceDeleter.SetFinish( ref this.m_Date_LayoutTextView );
        InstanceDeleter.SetFinish( ref this.m_Info_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Delete_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Reward_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Reply_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Lock_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Unlock_LayoutImageButton );
        InstanceDeleter.SetFinish( ref this.m_Gui_LayoutTextView );
        InstanceDeleter.SetFinish( ref this.m_Gui_LayoutEditTextView );
        // m_ScrollView is also passed through InstanceDeleter, even though InitStart fetches it
        // from the layout screen instead of creating it.
        InstanceDeleter.SetFinish( ref this.m_ScrollView );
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
        // The layout screen is finished first and the bound parts are cleared after it. The close
        // button and the line items are separate objects and are not touched here.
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
        // Forwarded unchanged. Per the summary, touch events reach the buttons only while the
        // screen is active.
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
            "mail_win_base_layout",
            new string[]{ "mail_1_pack", "mail_2_pack" },
            new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
            LayoutScreen.GuiType.Off
        );

        //リストのサブレイアウトの型としてレイアウトを作る.
        this.m_LayoutScreen.AddScrollSubLayout(
            "mail_win_top_layout",
            new string[]{ "mail_1_pack", "mail_2_pack" },
            new string[]{ "mail_1_pack_uvlist", "mail_2_pack_uvlist" },
            "mail_body_area",
            "mask",
            LayoutScreen.GuiType.Off,
            -1
        );

        //============================================================.
		//レイアウトアイテムコレクターに入れる.

        this.m_LayoutScreen.RegToLayoutItemCollector( MailLayoutDataMailView.s_MyClassName );


        //============================================================.
        //フラグ初期化.

        this.m_RecvListMode = false;
        // The flags are reset again after the layouts are rebuilt, so the screen holds no index
        // from an earlier mail until SetDisp supplies one.
        this.m_Data_ListIndex = -1;

        //============================================================.
		//必須レイアウト項目をバインドする.
        
        this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_bt_close_s", true );

        // Each navigation button is created with its fifth argument true, a handler and a CHANGE
        // sound. SetDisp later switches each one on or off from a SearchListIndex call that uses
        // the same two flags its handler uses.
        this.m_PrevUnread_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_yet_prev",
            "btn_14_1",
            true,
            new BaseUIC.UICEventerCall(this.cbButtonPrevUnReadMail),
            new CallBackSoundData(ComSound.eSeList.CHANGE),
            "PREVUNREAD"
        );
        // Paired with cbButtonNextUnReadMail, which searches with the third argument false and the
        // fourth true.
        this.m_NextUnread_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_yet_next",
            "btn_14_4",
            true,
            new BaseUIC.UICEventerCall(this.cbButtonNextUnReadMail),
            new CallBackSoundData(ComSound.eSeList.CHANGE),
            "NEXTUNREAD"
        );
        // The plain previous/next pair searches with the fourth argument false. The third argument
        // is true for this button and false for the next one.
        this.m_Prev_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_newer",
            "btn_14_2",
            true,
            new BaseUIC.UICEventerCall(this.cbButtonPrevMail),
            new CallBackSoundData(ComSound.eSeList.CHANGE),
            "PREV"
        );
        this.m_Next_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_older",
            "btn_14_3",
            true,
            new BaseUIC.UICEventerCall(this.cbButtonNextMail),
            new CallBackSoundData(ComSound.eSeList.CHANGE),
            "NEXT"
        );

        // These three header labels are written only in SetDisp: the player name, the From/To
        // style label and the send date.
        this.m_PlayerName_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_player_name", true );
        this.m_Label_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_mail_from", true );
        this.m_Date_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView("mask", null, null, "tx_recieve_date", true );

        // The info button plays the WINDOW_ON sound. SetDisp hides it completely for received mail
        // that is master mail or has a negative sender id.
        this.m_Info_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_prof",
            "btn_13",
            true,
            new BaseUIC.UICEventerCall(this.cbButtonInfo),
            new CallBackSoundData(ComSound.eSeList.WINDOW_ON),
            "INFO"
        );
        // This SEND button is created with no handler and is not kept in a field, so nothing in
        // this class changes its state after InitStart.
        this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_send",
            "btn_01",
            false,
            null,
            new CallBackSoundData(ComSound.eSeList.YES),
            "SEND"
        );
        // Delete, reward, reply, lock and unlock are created with the fifth argument false.
        // SetDisp sets all three of each one's flags through
        // Set_Enable_ParentAbsoluteEnable_Active for the current mail.
        this.m_Delete_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_del",
            "btn_12",
            false,
            new BaseUIC.UICEventerCall(this.cbButtonDeleteMail),
            new CallBackSoundData(ComSound.eSeList.WINDOW_LACK),
            "DELETE"
        );

        // The reward button's sound comes from VillageSoundMain.eSeType rather than
        // ComSound.eSeList, with a second argument of false.
        this.m_Reward_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_get_item",
            "btn_01_3",
            false,
            new BaseUIC.UICEventerCall(this.cbButtonGetReward),
            new CallBackSoundData(VillageSoundMain.eSeType.MAIL_GET_ITEM, false),
            "REWARD"
        );
        this.m_Reply_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_res",
            "btn_01_2",
            false,
            new BaseUIC.UICEventerCall(this.cbButtonReplyMail),
            new CallBackSoundData(ComSound.eSeList.YES),
            "REPLY"
        );

        this.m_Lock_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_mail_unlock",
            "btn",
            false,
            new BaseUIC.UICEventerCall(this.cbButtonLock),
            new CallBackSoundData(ComSound.eSeList.CHANGE),
            "LOCK"
        );
        this.m_Unlock_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(
            "mask",
            null,
            "btn_mail_lock",
            "btn",
            false,
            new BaseUIC.UICEventerCall(this.cbButtonUnlock),
            new CallBackSoundData(ComSound.eSeList.CHANGE),
            "UNLOCK"
        );

        // The body view is bound without the "mask" anchor. Wrap and GUI mode are turned on so
        // that a whole multi-line body can be drawn in this single view when SetDisp chooses GUI
        // display.
        this.m_Gui_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_mail_main_view", false );
        this.m_Gui_LayoutTextView.SetWrapMode( true );
        this.m_Gui_LayoutTextView.SetGuiMode( true );

        this.m_Gui_LayoutEditTextView = this.m_LayoutScreen.CreateLayoutEditTextView(null, null, null, "tx_mail_main_input", false );

        // The scroll view is fetched from the layout screen and set to vertical sorting with zero
        // margins. SortRequest in SetDisp lays the added rows out using this sort type.
        this.m_ScrollView = this.m_LayoutScreen.GetLayoutScrollView();
        this.m_ScrollView.SetSortType( Disp2DScreen2.eScrollSortType.SORT_V );
        this.m_ScrollView.SetScrollMargin( 0, 0, 0, 0 );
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
        // The flag is copied unchanged and passed to the layout screen's ContMain, with true as
        // the second argument.
        bool uic_flag = a_uic_flag;

        //----------------------------------------.
        //初期化と終了処理のステートを処理する.
        bool first_frame = false;
        // GetContMainState returns the phase and sets first_frame through ref. The init and
        // disable phases end only on a call where first_frame comes back false, so neither phase
        // ends during its first frame.
        switch( this.m_LayoutScreen.GetContMainState(ref first_frame) )
        {
        case LayoutScreen.ContMainState.InitNow:
            {
                if( !first_frame )
                {
                    // This is called on every pass through this branch while the phase is InitNow;
                    // binding of parts already happened in InitStart.
                    this.m_LayoutScreen.SetContMainState_EndInit();
                }
            }
            break;
            
        case LayoutScreen.ContMainState.DisableNow:
            {
                // The disable phase closes in the same way as init: only once first_frame is
                // false.
                if( !first_frame )
                {
                    //■タッチ入力を行わないようにするオプションを補正する.
                    this.m_LayoutScreen.SetContMainState_EndDisable();
                }
            }
            break;
            
        // The display phase needs no per-frame work here, because all content changes happen in
        // SetDisp.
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
        // This changes only this screen's layer. The close button and the line items keep the
        // layer they were built with.
        this.m_LayoutScreen.SetLayer( a_layer, Render2DManager.eLayer.NUM );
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
        // Visibility is switched first. The result of SetDisp() is not used, and content is filled
        // below only when showing.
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

        // Precondition: a_data_listindex must be a valid index into the received list when
        // a_recvlistmode is true, and into the sent list otherwise. It is used directly as an
        // array index below, so a value such as -1 would throw.
        if( a_disp == true )
        {
            //リストのモード切り替え.
            this.m_RecvListMode = a_recvlistmode;
            // Every button handler later sends this stored mode and index to the callback, or uses
            // them as the starting point of a search.
            this.m_Data_ListIndex = a_data_listindex;

            // The anchor that the close button hangs from is enabled first, and then the close
            // button itself is shown.
            this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable( true );

            if( this.m_LayoutData_ReturnButton != null )
            {
                this.m_LayoutData_ReturnButton.SetDisp( true );
            }

            // A navigation button is active only when SearchListIndex finds a target (a result of
            // 0 or more) starting from the current index. For example, if the (true, true) search
            // returns -1, the previous-unread button is left inactive.
            if( this.m_WorkData.SearchListIndex( this.m_RecvListMode, this.m_Data_ListIndex, true, true ) >= 0 )
            {
                //未読のメール.
                this.m_PrevUnread_LayoutImageButton.SetActive( true, null );
            }
            else
            {
                this.m_PrevUnread_LayoutImageButton.SetActive( false, null );
            }

            // The flags are (false, true), the same as cbButtonNextUnReadMail.
            if( this.m_WorkData.SearchListIndex( this.m_RecvListMode, this.m_Data_ListIndex, false, true ) >= 0 )
            {
                //次の未読のメール.
                this.m_NextUnread_LayoutImageButton.SetActive( true, null );
            }
            else
            {
                this.m_NextUnread_LayoutImageButton.SetActive( false, null );
            }

            // The flags are (true, false), the same as cbButtonPrevMail.
            if( this.m_WorkData.SearchListIndex( this.m_RecvListMode, this.m_Data_ListIndex, true, false ) >= 0 )
            {
                //前のメール.
                this.m_Prev_LayoutImageButton.SetActive( true, null );
            }
            else
            {
                this.m_Prev_LayoutImageButton.SetActive( false, null );
            }

            // The flags are (false, false), the same as cbButtonNextMail.
            if( this.m_WorkData.SearchListIndex( this.m_RecvListMode, this.m_Data_ListIndex, false, false ) >= 0 )
            {
                //次のメール.
                this.m_Next_LayoutImageButton.SetActive( true, null );
            }
            else
            {
                this.m_Next_LayoutImageButton.SetActive( false, null );
            }

            // The same mode flag selects the list for both the header and the body. Received mail
            // shows the sender's name and sent mail shows the recipient's name.
            MailTool.MailListItem maillistitem = null;

            //差出人、受取人の文字.
            if( this.m_RecvListMode == true )
            {
                maillistitem = this.m_WorkData.m_RecvMailList[this.m_Data_ListIndex];
            }
            else
            {
                maillistitem = this.m_WorkData.m_SendMailList[this.m_Data_ListIndex];
            }

            //差出人、受取人の文字.
            if( this.m_RecvListMode == true )
            {
                this.m_PlayerName_LayoutTextView.SetTextFormat(
                    true,
                    "TextFormat_Common_Simple_UserName",
                    maillistitem.m_From_UserName
                );
            }
            else
            {
                this.m_PlayerName_LayoutTextView.SetTextFormat(
                    true,
                    "TextFormat_Common_Simple_UserName",
                    maillistitem.m_To_UserName
                );
            }

            if( this.m_RecvListMode == true )
            {
                this.m_Label_LayoutTextView.SetTextFormat(
                    true,
                    "TextFormat_Text_LabelRecver"
                );
            }
            else
            {
                this.m_Label_LayoutTextView.SetTextFormat(
                    true,
                    "TextFormat_Text_LabelSender"
                );
            }

            //日付の文字.
            this.m_Date_LayoutTextView.SetTextFormat(
                true,
                "TextFormat_Common_Simple_YYYYMMDD",
                maillistitem.m_SendTime
            );

            //情報ボタン.
            if( this.m_RecvListMode == true )
            {
                // For received mail the info button is shown only for non-master mail whose sender
                // id is 0 or more; sent mail always shows it. Hiding sets all three flags false,
                // not only Active.
                if( maillistitem.m_IsMasterMail == false &&
                    maillistitem.m_From_UserId >= 0 )
                {
                    this.m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
                }
                else
                {
                    this.m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
                }
            }
            else
            {
                this.m_Info_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
            }

            //削除ボタン.
            if( maillistitem.m_LocktFlag == true )
            {
                // A locked mail keeps the delete button enabled and its parent absolute enabled,
                // but sets its Active flag false.
                this.m_Delete_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
            }
            else
            {
                this.m_Delete_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
            }

            //受け取るボタン.
            if( this.m_RecvListMode == true )
            {
                //受け取るメールの時.

                bool rewarditemfind = false;

                // The reward button is fully active only for received master mail that has a
                // non-null reward item list and a reward state equal to 2. Every other case,
                // including all sent mail, shows it with Active set false.
                if( this.m_WorkData.m_RecvMailList[this.m_Data_ListIndex].m_RewardItemList != null &&
                    this.m_WorkData.m_RecvMailList[this.m_Data_ListIndex].m_IsMasterMail == true &&
                    this.m_WorkData.m_RecvMailList[this.m_Data_ListIndex].m_RewardState == 2 )
                {
                    rewarditemfind = true;
                }

                if( rewarditemfind == true )
                {
                    //受け取りボタンを有効にする.
                    this.m_Reward_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
                }
                else
                {
                    //受け取りボタンを表示するだけ.
                    this.m_Reward_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
                }
            }
            else
            {
                //受け取りボタンを表示するだけ.
                this.m_Reward_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
            }

            //返信ボタン.
            if( this.m_RecvListMode == true )
            {
                // Reply is active only for received non-master mail. Sent mail always gets the
                // reply button with Active set false.
                if( maillistitem.m_IsMasterMail == true )
                {
                    //運営メールなどは返信できない.
                    this.m_Reply_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
                }
                else
                {
                    this.m_Reply_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
                }
            }
            else
            {
                this.m_Reply_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, false );
            }

            //ロックボタン.
            //ロックアンロックボタン.
            //クライアントでもマスターでもボタンを有効に.
            if( maillistitem.m_LocktFlag == true )
            {
                // Exactly one button of the lock pair is on. A locked mail shows only unlock and
                // an unlocked mail shows only lock; the chosen button gets all three flags true
                // and the other gets all three false.
                this.m_Lock_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
                this.m_Unlock_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
            }
            else
            {
                this.m_Lock_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( true, true, true );
                this.m_Unlock_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active( false, false, false );
            }


            //スクロールビューリセット.
            this.m_ScrollView.SetEnable( true );
            // Removing the old items and moving the target back to y=0 means each newly shown mail
            // starts at the top, with none of the previous mail's rows registered.
            this.m_ScrollView.RemoveAllItem();
            this.m_ScrollView.SetTargetY(0.0f, false, 0);

            // guiview is true only for received non-master mail. Sent mail and master mail are
            // shown as separate pooled lines instead.
            bool guiview = false;
            string[] bodystrlist = null;
            if( this.m_RecvListMode == true )
            {
                // a_data_listindex holds the same value as m_Data_ListIndex at this point, because
                // it was stored above.
                bodystrlist = this.m_WorkData.m_RecvMailList[a_data_listindex].m_Body;
                if( this.m_WorkData.m_RecvMailList[a_data_listindex].m_IsMasterMail == false )
                {
                    //クライアントのメールの時.
                    guiview = true;
                }
            }
            else
            {
                bodystrlist = this.m_WorkData.m_SendMailList[a_data_listindex].m_Body;
            }


            if( guiview == true )
            {
                //GUI描画のとき.

                string bodystr = string.Empty;
                // Every line gets a trailing "\n", so ["ab", "c"] becomes "ab\nc\n" and an empty
                // array gives an empty string.
                for( int i=0; i<bodystrlist.Length; i++ )
                {
                    bodystr += bodystrlist[i]+"\n";
                }

                this.m_Gui_LayoutTextView.SetEnable( true );
                // The whole joined body goes to TextFormat_Mail_Body as a single argument.
                this.m_Gui_LayoutTextView.SetTextFormat( true, "TextFormat_Mail_Body", bodystr );
                
                //行を非表示に.
                for( int i=0; i<this.m_LayoutData_MailViewOneLineItem.Length; i++ )
                {
                    // In GUI mode all 50 line items are hidden and none is added to the scroll
                    // view.
                    this.m_LayoutData_MailViewOneLineItem[i].SetDisp_Item( false, false, null );
                }
            }
            else
            {
                this.m_Gui_LayoutTextView.SetEnable( false );

                // In line mode item i shows body line i and is added to the scroll view by its
                // index. For a 3-line body, items 0 to 2 are shown and items 3 to 49 are hidden.
                for( int i=0; i<this.m_LayoutData_MailViewOneLineItem.Length; i++ )
                {
                    //行を表示.

                    if( i < bodystrlist.Length )
                    {
                        string bodystr = bodystrlist[i];

                        // Each row receives the current mode and exactly one body line.
                        this.m_LayoutData_MailViewOneLineItem[i].SetDisp_Item( true, this.m_RecvListMode, bodystr );
                        this.m_ScrollView.UnitMode_AddItem(
                            this.m_LayoutData_MailViewOneLineItem[i].GetParentIndex()
                        );
                    }
                    else
                    {
                        this.m_LayoutData_MailViewOneLineItem[i].SetDisp_Item( false, false, null );
                    }
                }
            }


            // Sorting is requested in both modes, after all units are added, so the rows are
            // stacked using the vertical sort type set in InitStart.
            this.m_ScrollView.SortRequest();
        }
        else
        {
            // Hiding clears only the index; m_RecvListMode keeps its last value.
            this.m_Data_ListIndex = -1;
        }
    }

    //-----------------------------.

    /// <summary>
    /// 「削除」ボタン.
    /// </summary>
    private void cbButtonDeleteMail()
    {
        // Delete, reply, lock, unlock, reward and info all forward the stored mode and index
        // without checking them; the callback decides what to do.
        this.m_CallBack.Req_DeleteMail(
            this.m_RecvListMode,
            this.m_Data_ListIndex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「返信」ボタン.
    /// </summary>
    private void cbButtonReplyMail()
    {
        this.m_CallBack.Req_ReplyMail(
            this.m_RecvListMode,
            this.m_Data_ListIndex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「ロック」ボタン.
    /// </summary>
    private void cbButtonLock()
    {
        this.m_CallBack.Req_Lock(
            this.m_RecvListMode,
            this.m_Data_ListIndex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「アンロック」ボタン.
    /// </summary>
    private void cbButtonUnlock()
    {
        this.m_CallBack.Req_Unlock(
            this.m_RecvListMode,
            this.m_Data_ListIndex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「受け取る」ボタン.
    /// </summary>
    private void cbButtonGetReward()
    {
        this.m_CallBack.Req_GetReward(
            this.m_RecvListMode,
            this.m_Data_ListIndex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「情報ボタン」ボタン.
    /// </summary>
    private void cbButtonInfo()
    {
        this.m_CallBack.Req_Info(
            this.m_RecvListMode,
            this.m_Data_ListIndex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「未読のメール」ボタン.
    /// </summary>
    private void cbButtonPrevUnReadMail()
    {
        // The search starts from the current index with flags (true, true), and the result goes to
        // Req_Move unchanged. SetDisp enables this button only when the same search returned 0 or
        // more.
        int findindex = this.m_Data_ListIndex;

        //前の未読を探す.
        findindex = this.m_WorkData.SearchListIndex(
            this.m_RecvListMode,
            findindex,
            true,
            true
        );

        this.m_CallBack.Req_Move(
            this.m_RecvListMode,
            findindex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「前のメール」ボタン.
    /// </summary>
    private void cbButtonPrevMail()
    {
        // The flags are (true, false). The button's active state in SetDisp came from this same
        // search.
        int findindex = this.m_Data_ListIndex;

        //前のメールを探す.
        findindex = this.m_WorkData.SearchListIndex(
            this.m_RecvListMode,
            findindex,
            true,
            false
        );

        this.m_CallBack.Req_Move(
            this.m_RecvListMode,
            findindex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「次のメール」ボタン.
    /// </summary>
    private void cbButtonNextMail()
    {
        // The flags are (false, false). The result is passed to Req_Move unchanged.
        int findindex = this.m_Data_ListIndex;

        //次のメールを探す.
        findindex = this.m_WorkData.SearchListIndex(
            this.m_RecvListMode,
            findindex,
            false,
            false
        );

        this.m_CallBack.Req_Move(
            this.m_RecvListMode,
            findindex
        );
    }

    //-----------------------------.

    /// <summary>
    /// 「次の未読」ボタン.
    /// </summary>
    private void cbButtonNextUnReadMail()
    {
        // The flags are (false, true), matching the check SetDisp made for
        // m_NextUnread_LayoutImageButton.
        int findindex = this.m_Data_ListIndex;

        //次の未読を探す.
        findindex = this.m_WorkData.SearchListIndex(
            this.m_RecvListMode,
            findindex,
            false,
            true
        );

        this.m_CallBack.Req_Move(
            this.m_RecvListMode,
            findindex
        );
    }

    //-----------------------------.
}
