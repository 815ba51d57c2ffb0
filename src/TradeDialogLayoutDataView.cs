/// <summary>
/// Builds and drives a trade confirmation dialog. Each time it is shown, it reads the trade
/// parameters in m_WorkData and works out how many trades can be made at once (m_Rate). It then
/// fills in a title, a guide line, one block for the item received and up to three blocks for the
/// items given. The constructor only creates the LayoutScreen, so InitStart must run before SetDisp
/// because InitStart creates every widget that SetDisp writes to. ContMain must then be called each
/// frame so initialisation and disabling can complete. The Yes button reports m_Rate through
/// Req_Decide, while Cancel and No both call Req_Cancel.
/// </summary>
public class TradeDialogLayoutDataView : IComDispLayoutDataInterface
{
    /// <summary>
    /// Name under which InitStart registers this screen with the LayoutItemCollector.
    /// </summary>
    public const string s_MyClassName = "TradeDialogLayoutDataView";

    private LayoutScreen m_LayoutScreen;
    /// <summary>
    /// Receiver of button requests: Yes passes m_Rate to Req_Decide, and Cancel and No both call
    /// Req_Cancel.
    /// </summary>
    private ITradeDialogLayoutDataView m_CallBack;
    /// <summary>
    /// Trade parameters are read afresh on every SetDisp(true). The per-entry arrays in
    /// m_DialogParam are indexed with the same i, so they must share one order and be at least as
    /// long as the loops that read them.
    /// </summary>
    private TradeDialogTool.TradeDialogWorkData m_WorkData;
    
    // 表示層
    private LayoutTextView 	 m_Title_LayoutTextView;
    /// <summary>
    /// SetDisp picks the guide format from four cases by priority: reward over its limit, too few
    /// held points, more points than needed, and the normal case.
    /// </summary>
    private LayoutTextView 	 m_Guide_LayoutTextView;
    /// <summary>
    /// Enabled only when some selected weapon contributes more than one point.
    /// </summary>
    private LayoutTextView 	 m_RankPointGuide_LayoutTextView;
    private LayoutTextView 	 m_SubTitle_To_LayoutTextView;
    private LayoutTextView 	 m_SubTitle_From_LayoutTextView;
    private LayoutTextView 	 m_SubTitle_Have_LayoutTextView;
    private LayoutTextView 	 m_SubTitle_Need_LayoutTextView;
    private LayoutTextView 	 m_Subtitle_Name_LayoutTextView;
    /// <summary>
    /// Cancel is shown only when some entry needs more points than it holds. Yes and No are shown
    /// in every other case.
    /// </summary>
    private LayoutImageButton m_Cancel_LayoutImageButton;
    private LayoutImageButton m_Yes_LayoutImageButton;
    private LayoutImageButton m_No_LayoutImageButton;

    // 与えるアイテム
    private LayoutAbsolute m_From_Root_LayoutAbsolute;
    /// <summary>
    /// The m_From_ widgets show the item received, using IconNo_To, Title_To and GetCount_To.
    /// </summary>
    private LayoutImageView m_From_Icon_LayoutImageView;
    private LayoutTextView m_From_Title_LayoutTextView;
    private LayoutTextView m_From_Count_LayoutTextView;

    // 貰うアイテム
    private LayoutAbsolute m_To_1_Root_LayoutAbsolute;
    /// <summary>
    /// Three slot groups for the items given, filled from index 0, 1 and 2 of the *_From arrays.
    /// </summary>
    private LayoutImageView m_To_1_Icon_LayoutImageView;
    private LayoutTextView m_To_1_Title_LayoutTextView;
    private LayoutTextView m_To_1_NeedCount_LayoutTextView;
    private LayoutTextView m_To_1_HaveCount_LayoutTextView;
    
    private LayoutAbsolute m_To_2_Root_LayoutAbsolute;
    private LayoutImageView m_To_2_Icon_LayoutImageView;
    private LayoutTextView m_To_2_Title_LayoutTextView;
    private LayoutTextView m_To_2_NeedCount_LayoutTextView;
    private LayoutTextView m_To_2_HaveCount_LayoutTextView;
    
    private LayoutAbsolute m_To_3_Root_LayoutAbsolute;
    private LayoutImageView m_To_3_Icon_LayoutImageView;
    private LayoutTextView m_To_3_Title_LayoutTextView;
    private LayoutTextView m_To_3_NeedCount_LayoutTextView;
    private LayoutTextView m_To_3_HaveCount_LayoutTextView;

    // 交換できる回数
    private int m_Rate = 1;

    // オリジナル関数
    
    public TradeDialogLayoutDataView(TradeDialogTool.TradeDialogWorkData a_workdata, ITradeDialogLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;

        // Starts the instance with m_Rate at 1 and every widget field passed through
        // InstanceDeleter.
        InitSetFinishClear();
        
        // The screen is keyed by this type's full name and takes touches from a_touchmanager.
        m_LayoutScreen = new LayoutScreen(GetType().FullName,a_touchmanager);

        m_LayoutScreen.SetLayer(a_layer,Render2DManager.eLayer.NUM);

        m_CallBack = a_callback; //外

        // Collector events go to CollectorEventCallBack, which accepts each one without acting on
        // it.
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector,CollectorEventCallBack);
    }
    // 全データ初期化
    private void InitSetFinishClear()
    {	
        // Runs from the constructor, InitStart and SetFinish. Because m_Rate is reset here, a Yes
        // press before the next SetDisp(true) reports one trade.
        m_Rate = 1;
        
        // Each widget field is passed by reference, so a repeated InitStart hands the earlier
        // widgets to InstanceDeleter before new ones are created.
        InstanceDeleter.SetFinish(ref m_Title_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Guide_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_RankPointGuide_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SubTitle_To_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SubTitle_From_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SubTitle_Have_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_SubTitle_Need_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Subtitle_Name_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Cancel_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_Yes_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_No_LayoutImageButton);

        InstanceDeleter.SetFinish(ref m_From_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_From_Icon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_From_Title_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_From_Count_LayoutTextView);

        InstanceDeleter.SetFinish(ref m_To_1_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_To_1_Icon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_To_1_Title_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_To_1_NeedCount_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_To_1_HaveCount_LayoutTextView);
        
        InstanceDeleter.SetFinish(ref m_To_2_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_To_2_Icon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_To_2_Title_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_To_2_NeedCount_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_To_2_HaveCount_LayoutTextView);
        
        InstanceDeleter.SetFinish(ref m_To_3_Root_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_To_3_Icon_LayoutImageView);
        InstanceDeleter.SetFinish(ref m_To_3_Title_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_To_3_NeedCount_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_To_3_HaveCount_LayoutTextView);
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
        
        // Loads the dialog layout with the trade_pack texture pack and its UV list; every part
        // name used below is looked up in this layout.
        m_LayoutScreen.InitStart("trade_alart_win_layout",new string[]{"trade_pack"},new string[]{"trade_pack_uvlist"},LayoutScreen.GuiType.Off);
        m_LayoutScreen.AddScrollSubLayout(null,null,null,null,null,LayoutScreen.GuiType.Off);

        // Registration uses s_MyClassName, while the screen itself was created under
        // GetType().FullName.
        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);

        m_Rate = 1;

        m_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            "trade_win_hd",
            "tx_win_hd",
            true);
        
        m_Guide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
            "tx_sugest_detail",
            true);
        
        m_Guide_LayoutTextView.SetMustShadeOff();

        m_RankPointGuide_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
            "tx_alart",
            false);
        
        m_RankPointGuide_LayoutTextView.SetMustShadeOff();

        m_SubTitle_To_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
            "tx_subcap_take",
            true);

        m_SubTitle_From_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
            "tx_subcap_give",
            true);

        m_SubTitle_Have_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
            "tx_subcap_have",
            true);

        m_SubTitle_Need_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
		    "tx_subcap_need",
            true);

        m_Subtitle_Name_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            null,
            null,
		    "tx_subcap_item",
            true);
        
        m_SubTitle_Have_LayoutTextView.SetMustShadeOff();
        m_SubTitle_Need_LayoutTextView.SetMustShadeOff();
        m_Subtitle_Name_LayoutTextView.SetMustShadeOff();
        
        // Cancel plays the NO sound and calls cbButtonCancel; Yes and No below follow the same
        // pattern with their own sounds and handlers.
        m_Cancel_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
            null,
            null,
            "btn_ok",
            "btn_trade_win",
            false,
            cbButtonCancel,
            new CallBackSoundData(ComSound.eSeList.NO),
            "CANCEL");
            
        m_Yes_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
            null,
            null,
            "btn_yes",
            "btn_s04_01",
            false,
            cbButtonYes,
            new CallBackSoundData(ComSound.eSeList.YES),
            "YES");

        m_No_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton(
            null,
            null,
            "btn_no",
            "btn_s04_02",
            false,
            cbButtonNo,
            new CallBackSoundData(ComSound.eSeList.NO),
            "NO");

        // Each root absolute is created before its children because the children pass it in as
        // their parent.
        m_From_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            null,
            null,
            null,
            "trade_take_item",
            false);

        // The icon, title and count of the received item sit under trade_take_item, so enabling
        // that root controls the whole block.
        m_From_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
            null,
            m_From_Root_LayoutAbsolute,
            null,
            "parts_dummy_take_icon",
            true);
        
        m_From_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_From_Root_LayoutAbsolute,
            null,
            "tx_trade_take_item",
            true);
        
        m_From_Count_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_From_Root_LayoutAbsolute,
            null,
            "tx_trade_take_num",
            true);
        
        m_From_Title_LayoutTextView.SetColor("BLACK");
        m_From_Count_LayoutTextView.SetMustShadeOff();

        // Slot 1 of the given items. Slots 2 and 3 repeat the same part names under their own
        // roots, trade_give_item2 and trade_give_item3.
        m_To_1_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            null,
            null,
            null,
            "trade_give_item1",
            false);

        // The three slots use the same child part names and differ only in the parent root passed
        // here.
        m_To_1_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
            null,
            m_To_1_Root_LayoutAbsolute,
            null,
            "parts_dummy_item_ico",
            true);
        
        m_To_1_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_1_Root_LayoutAbsolute,
            null,
            "tx_item_name",
            true);
        
        m_To_1_NeedCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_1_Root_LayoutAbsolute,
            null,
            "tx_item_need_num",
            true);
        
        m_To_1_HaveCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_1_Root_LayoutAbsolute,
            null,
            "tx_item_have_num",
            true);
        
        m_To_1_Title_LayoutTextView.SetColor("BLACK");
        m_To_1_NeedCount_LayoutTextView.SetMustShadeOff();
        m_To_1_HaveCount_LayoutTextView.SetMustShadeOff();


        m_To_2_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            null,
            null,
            null,
            "trade_give_item2",
            false);

        m_To_2_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
            null,
            m_To_2_Root_LayoutAbsolute,
            null,
            "parts_dummy_item_ico",
            true);
        
        m_To_2_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_2_Root_LayoutAbsolute,
            null,
            "tx_item_name",
            true);
        
        m_To_2_NeedCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_2_Root_LayoutAbsolute,
            null,
            "tx_item_need_num",
            true);
        
        m_To_2_HaveCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_2_Root_LayoutAbsolute,
            null,
            "tx_item_have_num",
            true);
        
        m_To_2_Title_LayoutTextView.SetColor("BLACK");
        m_To_2_NeedCount_LayoutTextView.SetMustShadeOff();
        m_To_2_HaveCount_LayoutTextView.SetMustShadeOff();


        m_To_3_Root_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            null,
            null,
            null,
            "trade_give_item3",
            false);

        m_To_3_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(
            null,
            m_To_3_Root_LayoutAbsolute,
            null,
            "parts_dummy_item_ico",
            true);
        
        m_To_3_Title_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_3_Root_LayoutAbsolute,
            null,
            "tx_item_name",
            true);
        
        m_To_3_NeedCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_3_Root_LayoutAbsolute,
            null,
            "tx_item_need_num",
            true);
        
        m_To_3_HaveCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            null,
            m_To_3_Root_LayoutAbsolute,
            null,
            "tx_item_have_num",
            true);
        
        m_To_3_Title_LayoutTextView.SetColor("BLACK");
        m_To_3_NeedCount_LayoutTextView.SetMustShadeOff();
        m_To_3_HaveCount_LayoutTextView.SetMustShadeOff();
    }

    // 初期化中か
    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }
    
    // ディスエーブル開始
    public void DisableStart(bool a_fadeout,int a_delay_count)
    {
        // Starts hiding the screen. The phase is finished in ContMain once the screen stops being
        // busy, and IsDisableNow reports it meanwhile.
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
        // The screen reports its phase and whether it is still busy. A phase can end only on a
        // frame where busy is false.
        LayoutScreen.ContMainState state = m_LayoutScreen.GetContMainState(ref _busy_flag);
        switch(state)
        {
        case LayoutScreen.ContMainState.InitNow:
            if(_busy_flag == false)
            {
                // Ends the init phase on the first frame the screen is no longer busy.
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

        // Runs every frame whatever the phase, after any phase change made above.
        m_LayoutScreen.ContMain(_uic_flag);
    }

    // コールバック
    public bool CollectorEventCallBack(string a_eventname,long a_value)
    {
        // Returns true for every event and name without reading either argument.
        return true;
    }
    
    //外
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer(a_layer,Render2DManager.eLayer.NUM);
    }

    // 表示設定
    public void SetDisp(bool a_disp) //外
    {
        // Hiding only switches the screen off. Nothing is recomputed, and m_Rate keeps its last
        // value for a later Yes press.
        if(!a_disp)
        {
            m_LayoutScreen.SetDispOff();
        }
        else
        {
            if(m_LayoutScreen.SetDisp()) //内
            {
                // 初めて表示になったとき
            }
        }
        
        // Everything below runs on each show, so the widgets reflect the current m_WorkData.
        if(a_disp)
        {
            bool rankpoint_flag = false;
            // m_Rate starts at 999 and drops to the smallest per-entry ratio of held to needed
            // points. Example: entry 0 has a master id and holds 30 against a need of 10, giving a
            // ratio of 3. Entry 1 sums weapons worth 1, 2 and 2 into 5 against a need of 2, giving
            // a ratio of 2. m_Rate ends at 2, and rankpoint_flag is set.
            m_Rate = 999;
            // Holds the points used in comparisons, sized by SelectWeaponList.Length, so every
            // *_From array indexed with i must be at least this long.
            long[] havepoint_for_calc = new long[m_WorkData.m_DialogParam.SelectWeaponList.Length];
            int  all_homin = 0;
            for(int i = 0 ; i < m_WorkData.m_DialogParam.SelectWeaponList.Length ; i++)
            {
                havepoint_for_calc[i] = 0;
                
                // Entries with a master id of 0 or more use HavePoint_From directly. Entries with
                // a negative id sum the points of their selected weapons instead and count toward
                // all_homin.
                if(m_WorkData.m_DialogParam.ItemMasterId_From[i] >= 0)
                {
                    havepoint_for_calc[i] += m_WorkData.m_DialogParam.HavePoint_From[i];
                }
                else
                {
                    all_homin++;
                    for(int n = 0 ; n < m_WorkData.m_DialogParam.SelectWeaponList[i].Count ; n++)
                    {
                        long param = m_WorkData.m_DialogParam.SelectWeaponList[i][n].point;

                        // Any weapon worth more than one point turns on the rank point guide.
                        if(param > 1)
                        {
                            rankpoint_flag = true;
                        }

                        havepoint_for_calc[i] += param;
                    }

                }
                
                int n_rate = 999;
                if(m_WorkData.m_DialogParam.NeedPoint_From[i] > 0)
                {
                    // Truncating division, so 5 points against a need of 2 gives 2. An entry whose
                    // need is 0 or below keeps 999 and never lowers the rate.
                    n_rate = (int)((float)havepoint_for_calc[i] / (float)m_WorkData.m_DialogParam.NeedPoint_From[i]);
                }
                
                // Keeps the minimum: ratios of 3 and then 2 leave m_Rate at 2.
                if(m_Rate >= n_rate)
                {
                    m_Rate = n_rate;
                }

                // Master-id entries are capped at their need. So their value never exceeds it, and
                // they can never set haveover_to_need_flag below.
                if(m_WorkData.m_DialogParam.ItemMasterId_From[i] >= 0)
                {
                    if(havepoint_for_calc[i] >= m_WorkData.m_DialogParam.NeedPoint_From[i])
                    {
                        havepoint_for_calc[i] = m_WorkData.m_DialogParam.NeedPoint_From[i];
                    }
                }
                else
                {

                }
            }
            // With no selected-weapon entries, the rate is forced to 1 however many points are
            // held. For example, 30 points against a need of 10 still gives one trade.
            if(all_homin == 0)
            {
                m_Rate = 1;
            }

            // A ratio of 0 or below, meaning fewer points than one trade needs, is raised to 1.
            // This keeps the counts shown below and the rate sent by Yes at one trade or more.
            if(m_Rate <= 0)
            {
                m_Rate = 1;
            }
            
            bool haveless_to_need_flag = false;
            // Compares the raw HavePoint_From for every entry, including selected-weapon entries
            // whose summed points are not used here. Any shortfall leaves only Cancel available.
            for(int i = 0 ; i < m_WorkData.m_DialogParam.HavePoint_From.Length ; i++)
            {
                if(m_WorkData.m_DialogParam.NeedPoint_From[i] > m_WorkData.m_DialogParam.HavePoint_From[i])
                {
                    haveless_to_need_flag = true;
                }
            }
                
            bool haveover_to_need_flag = false;
            // Set only when a selected-weapon entry's summed points exceed its need, because
            // master-id entries were capped above.
            for(int i = 0 ; i < m_WorkData.m_DialogParam.HavePoint_From.Length ; i++)
            {
                if(m_WorkData.m_DialogParam.NeedPoint_From[i] < havepoint_for_calc[i])
                {
                    haveover_to_need_flag = true;
                }
            }

            bool dest_over_flag = false;
            // A negative HaveMaxCount_To skips the limit check. Example: a limit of 99, 95 held, 3
            // per trade and a rate of 2 give 95 + 6 = 101, which is over 99 and sets the flag.
            if(m_WorkData.m_DialogParam.HaveMaxCount_To >= 0)
            {
                // Compares the current count plus the reward for all m_Rate trades against the
                // limit.
                if(m_WorkData.m_DialogParam.HaveMaxCount_To < (m_WorkData.m_DialogParam.GetCount_To * m_Rate + m_WorkData.m_DialogParam.HaveCount_To))
                {
                    // 取得出来ない
                    dest_over_flag = true;
                }
            }
            
            // フォーマットセット
            m_Title_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Title");
            // The order sets priority: the reward limit outranks a point shortfall, which in turn
            // outranks surplus points.
            if(dest_over_flag == true)
            {
                m_Guide_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Guide_HaveOver");
            }
            else
                if(haveless_to_need_flag)
                {
                    m_Guide_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Guide_NoPoint");
                }
                else
                    if(haveover_to_need_flag)
                    {
                        m_Guide_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Guide_Over");
                    }
                    else
                    {
                        m_Guide_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Guide");
                    }

            
            
            
            // The rank point guide is enabled or disabled on every show, so it disappears again
            // when no weapon is worth more than one point.
            if(rankpoint_flag)
            {
                m_RankPointGuide_LayoutTextView.SetEnable(true);
                m_RankPointGuide_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_RankPointGuide");
            }
            else
            {
                m_RankPointGuide_LayoutTextView.SetEnable(false);
            }
            
            m_SubTitle_To_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_SubTitle_To");
            m_SubTitle_From_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_SubTitle_From");
            m_SubTitle_Have_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_SubTitle_Have");
            m_SubTitle_Need_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_SubTitle_Need");
            m_Subtitle_Name_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_SubTitle_Name");


            // The button choice rests only on haveless_to_need_flag, so dest_over_flag on its own
            // still leaves Yes active.
            if(haveless_to_need_flag)
            {
                m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true,true,true);
                m_Yes_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
                m_No_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
            }
            else
            {
                m_Cancel_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false,false,false);
                m_Yes_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true,true,true);
                m_No_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true,true,true);
            }
            
            // 与える方
            m_From_Root_LayoutAbsolute.SetEnable(true);
            
            // The received item's icon is the IconNo_To entry of the com_item_ico_xxx UV list.
            m_From_Icon_LayoutImageView.SetUvTexture(
                StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"),
                m_WorkData.m_DialogParam.IconNo_To,
                true);
            
            m_From_Title_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Title_To",m_WorkData.m_DialogParam.Title_To);
            
            
            if(dest_over_flag == true)
            {
                // Both formats show GetCount_To times m_Rate, for example 3 per trade at rate 2
                // shows 6. Only the format differs when the limit would be passed.
                m_From_Count_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Count_To_Over",m_WorkData.m_DialogParam.GetCount_To * m_Rate);
            }
            else
            {
                m_From_Count_LayoutTextView.SetTextFormat(true,"TextFormat_TradeDialog_Count_To",m_WorkData.m_DialogParam.GetCount_To * m_Rate);
            }

            // 貰う方（1個目は無条件で必要はず）
            m_To_1_Root_LayoutAbsolute.SetEnable(false);
            // All three slots start disabled, and the loop re-enables only those that have data,
            // so unused slots stay hidden.
            m_To_2_Root_LayoutAbsolute.SetEnable(false);
            m_To_3_Root_LayoutAbsolute.SetEnable(false);

            // These arrays map each entry index to its slot widgets. IconNo_From.Length decides
            // how many slots are shown, and since only three slot groups exist, it is expected to
            // be three or fewer.
            LayoutAbsolute[] pTopAbsolute = new LayoutAbsolute[m_WorkData.m_DialogParam.IconNo_From.Length];
            LayoutImageView[] pIcon = new LayoutImageView[m_WorkData.m_DialogParam.IconNo_From.Length];
            LayoutTextView[] pTitle = new LayoutTextView[m_WorkData.m_DialogParam.IconNo_From.Length];
            LayoutTextView[] pNeedCount = new LayoutTextView[m_WorkData.m_DialogParam.IconNo_From.Length];
            LayoutTextView[] pHaveCount= new LayoutTextView[m_WorkData.m_DialogParam.IconNo_From.Length];
            if(m_WorkData.m_DialogParam.IconNo_From.Length >= 1)
            {
                pTopAbsolute[0] = m_To_1_Root_LayoutAbsolute;
                pIcon[0] = m_To_1_Icon_LayoutImageView;
                pTitle[0] = m_To_1_Title_LayoutTextView;
                pNeedCount[0] = m_To_1_NeedCount_LayoutTextView;
                pHaveCount[0] = m_To_1_HaveCount_LayoutTextView;
            }

            if(m_WorkData.m_DialogParam.IconNo_From.Length >= 2)
            {
                pTopAbsolute[1] = m_To_2_Root_LayoutAbsolute;
                pIcon[1] = m_To_2_Icon_LayoutImageView;
                pTitle[1] = m_To_2_Title_LayoutTextView;
                pNeedCount[1] = m_To_2_NeedCount_LayoutTextView;
                pHaveCount[1] = m_To_2_HaveCount_LayoutTextView;
            }

            if(m_WorkData.m_DialogParam.IconNo_From.Length >= 3)
            {
                pTopAbsolute[2] = m_To_3_Root_LayoutAbsolute;
                pIcon[2] = m_To_3_Icon_LayoutImageView;
                pTitle[2] = m_To_3_Title_LayoutTextView;
                pNeedCount[2] = m_To_3_NeedCount_LayoutTextView;
                pHaveCount[2] = m_To_3_HaveCount_LayoutTextView;
            }

            // For each given item, the need shown is NeedPoint_From times m_Rate. The held value
            // shown is HaveCount_From, not the points used in the comparisons.
            for(int i = 0 ; i < pTopAbsolute.Length ; i++)
            {
                pTopAbsolute[i].SetEnable(true);
                pIcon[i].SetUvTexture(
                    StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"),
                    m_WorkData.m_DialogParam.IconNo_From[i],
                    true);
                
                pTitle[i].SetTextFormat(true,"TextFormat_TradeDialog_Title_From",m_WorkData.m_DialogParam.Title_From[i]);
                // The NoItem formats are used when the raw held points fall short of a single
                // trade's need.
                if(m_WorkData.m_DialogParam.NeedPoint_From[i] > m_WorkData.m_DialogParam.HavePoint_From[i])
                {
                    pNeedCount[i].SetTextFormat(true,"TextFormat_TradeDialog_NeedCount_From_NoItem",m_WorkData.m_DialogParam.NeedPoint_From[i] * m_Rate);
                    pHaveCount[i].SetTextFormat(true,"TextFormat_TradeDialog_HaveCount_From_NoItem",m_WorkData.m_DialogParam.HaveCount_From[i]);
                }
                else
                    if((m_WorkData.m_DialogParam.NeedPoint_From[i] * m_Rate) < havepoint_for_calc[i])
                    {
                        // The Over formats are used when the summed points exceed the need for all
                        // m_Rate trades. For example, 5 points against a need of 2 at rate 2 (4
                        // needed) takes this branch.
                        pNeedCount[i].SetTextFormat(true,"TextFormat_TradeDialog_NeedCount_From_Over",m_WorkData.m_DialogParam.NeedPoint_From[i] * m_Rate);
                        pHaveCount[i].SetTextFormat(true,"TextFormat_TradeDialog_HaveCount_From_Over",m_WorkData.m_DialogParam.HaveCount_From[i]);
                    }
                    else
                    {
                        // The normal formats are used when the points cover one trade but not more
                        // than m_Rate trades need. For example, 4 points against a need of 2 at
                        // rate 2.
                        pNeedCount[i].SetTextFormat(true,"TextFormat_TradeDialog_NeedCount_From",m_WorkData.m_DialogParam.NeedPoint_From[i] * m_Rate);
                        pHaveCount[i].SetTextFormat(true,"TextFormat_TradeDialog_HaveCount_From",m_WorkData.m_DialogParam.HaveCount_From[i]);
                   }
            }
        }
    }

    // ボタンコールバック
    private void cbButtonCancel()
    {
        // Cancel and No send the same request; only Yes carries a trade count.
        m_CallBack.Req_Cancel(); //外
    }

    private void cbButtonYes()
    {
      // Sends the m_Rate from the latest SetDisp(true), or 1 after InitStart or SetFinish.
      m_CallBack.Req_Decide(m_Rate); //外
    }
    
    private void cbButtonNo()
    {
        m_CallBack.Req_Cancel(); //外
    }
}
