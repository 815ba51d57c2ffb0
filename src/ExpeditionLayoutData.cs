/*
 * Two layout-data classes drive expedition screens, each owning one LayoutScreen. The first hosts
 * a single ExpeditionLayoutDataStateDialog window that is anchored at "info_main_anm" and opened
 * or closed with on/off animations. The second shows a scrolling list of quest items built from
 * the work data's m_QuestList, plus a return button, an organize button and header and footer
 * texts. Both follow the same order: the constructor builds the screen and its sub-layouts,
 * InitStart loads layouts and creates screen items, ContMain runs each frame and ends the init or
 * disable phase, SetDisp fills content, and SetFinish tears down. Fields that hold screen-created
 * items are reset by InitSetFinishClear in the constructor, InitStart and SetFinish, and SetDisp
 * uses the items that InitStart assigns.
 */
using UnityEngine;
using System;
using nsComDisp2DScreen;

//---------------------------------------------------------------------
// 冒険先選択/未保護ダイアログ
//---------------------------------------------------------------------


// 未保護ダイアログ
public class ExpeditionLayoutDataStateDialogRoot : IComDispLayoutDataInterface
{
    /// <summary>
    /// Name this screen registers under with the layout item collector in InitStart.
    /// </summary>
    public const string s_MyClassName = "ExpeditionLayoutDataStateDialogRoot";
    //----------------------------------------------------------------
    // 自身のコンテナ
    LayoutScreen m_LayoutScreen;
    IExpeditionLayoutDataStateDialogRoot m_CallBack;
    // 管理クラス
    ExpeditionTool.ExpeditionWorkData m_WorkData;
    /// <summary>
    /// Built once in the constructor and reused across init cycles; SetDisp and the close and busy
    /// calls forward to it only when it is non-null.
    /// </summary>
    ExpeditionLayoutDataStateDialog m_LayoutData_Window;
  
    /// <summary>
    /// Anchor created in InitStart at "info_main_anm", the same point the window sub-layout uses as
    /// its drawing base; it is the only item reference InitSetFinishClear resets here.
    /// </summary>
    LayoutAbsolute m_ConnectPoint_Base_LayoutAbsolute;
  

    //----------------------------------------------------------------
    // 構築/破棄
    public ExpeditionLayoutDataStateDialogRoot(ExpeditionTool.ExpeditionWorkData a_workdata, IExpeditionLayoutDataStateDialogRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        // The anchor reference is reset before the screen exists, so it starts in the same
        // finished state that SetFinish leaves it in.
        InitSetFinishClear();
        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
        m_LayoutScreen.SetLayer(a_layer);
        m_CallBack = a_callback;
        m_LayoutData_Window = null;
        // The window gets the same work data, callback, layer, collector and touch manager, so it
        // draws on this screen's layer and reports to the same callback.
        m_LayoutData_Window = new ExpeditionLayoutDataStateDialog(
            a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager
            );
      
        // The window is added with "info_main_anm" as its drawing base, which is the point the
        // anchor in InitStart connects to.
        m_LayoutScreen.AddSubLayout(
            false ,
            m_LayoutData_Window,
            null, // アクティベートレイアウト
            null, // マスクレイアウト
            "info_main_anm"// 描画基準
        );    
    
        // Events from the collector go to CollectorEventCallBack, which accepts all of them.
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
    }
  
    // LayoutScreenに設定したアイテムを参照する変数の初期化
    void InitSetFinishClear()
    {
        InstanceDeleter.SetFinish(ref m_ConnectPoint_Base_LayoutAbsolute);
    }
    public LayoutScreen GetLayoutScreen()
    {
        return m_LayoutScreen;
    }
    public void SetFinish()
    {
        // The screen is finished first and the anchor reference is reset afterwards, so no
        // reference from the ended cycle is kept.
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
  
    //---------------------------------------------
    public void InitStart() 
    {
        // A repeated InitStart drops the anchor from the previous cycle before a new one is
        // created below.
        InitSetFinishClear();
    
        // "info_anm_off_layout" is the activate layout here and also the close animation set up
        // below.
        m_LayoutScreen.InitStart(
            "info_anm_off_layout",    // アクティベートレイアウト
            null,             // パーツレイアウト
            null,             // パーツUVリスト
            LayoutScreen.GuiType.Off  // GUIタイプ 
        );
      
        m_LayoutScreen.AddScrollSubLayout(
            null,               // アクティベートレイアウト
            null,               // パーツレイアウト
            null,               // パーツUVリスト
            null,               // 位置基準
            null,               // マスクレイアウト
            LayoutScreen.GuiType.Off,// GUIタイプ 
            -1
        );
      
      
        // OpenCloseAnime_Open plays "info_anm_on_layout" and OpenCloseAnime_Close plays
        // "info_anm_off_layout".
        m_LayoutScreen.CreateOpenCloseAnime("info_anm_on_layout", "info_anm_off_layout");
        m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );  
      
        m_ConnectPoint_Base_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            null,               // マスクレイアウト
            null,                 // 親座標系
            null,                 // 描画プレハブ
            "info_main_anm",              // 基準座標
            true                // 基準アト、親を連結
        );
    
    }
  
    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }
    //------
    public void DisableStart( bool a_fadeout, int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }
    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }
    //----------------------------------------------------------------
    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }

    public void ContMain(bool a_uic_flag)
    {
        bool l_uic_flag = a_uic_flag;
        bool l_finish_check = false;
        // GetContMainState returns the phase and sets l_finish_check while the screen still has
        // work. Once it reports nothing pending during InitNow or DisableNow, that phase is ended.
        // DispNow needs no step, and the screen's own ContMain below runs in every phase.
        switch ( m_LayoutScreen.GetContMainState( ref l_finish_check ) )
        {
            case LayoutScreen.ContMainState.InitNow:
                if ( !l_finish_check ){ m_LayoutScreen.SetContMainState_EndInit(); }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                if ( !l_finish_check ){ m_LayoutScreen.SetContMainState_EndDisable(); }
                break;
            case LayoutScreen.ContMainState.DispNow:
                break;
        }
        // LayoutScreenの制御
        m_LayoutScreen.ContMain( l_uic_flag, true );
    }

    /// <summary>
    /// Returns true for every event name and value without inspecting them.
    /// </summary>
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        return true;
    }
    //----------------------------------------------------------------
    // レイアウトデータ 外から呼ばれる
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer( a_layer );
    }
    
    public void SetDisp_SetOpenAnime()
    {
        m_LayoutScreen.OpenCloseAnime_Open();
    }
  
    /// <summary>
    /// Closing also tells the window to disable its own animation, so both layers animate out
    /// together.
    /// </summary>
    public void SetDisp_SetCloseAnime()
    {
        m_LayoutScreen.OpenCloseAnime_Close();
        if( m_LayoutData_Window != null )
        {
            m_LayoutData_Window.SetDisp_DisableAnime();
        }
    }
  
    public bool SetDisp_IsAnime()
    {
        return m_LayoutScreen.OpenCloseAnime_IsAnime();
    }
  
    // データAがアニメ中はtrue
    public bool SetDisp_IsAnimeBusy()
    {
        // Busy state reflects only the window; with no window it is always false.
        if( m_LayoutData_Window != null )
        {
            return m_LayoutData_Window.SetDisp_IsAnimeBusy();
        }
      
        return false;
    }
  
    /// <summary>
    /// The list index and dialog mode pass unchanged to the window; a_disp is not checked here, so
    /// the screen's SetDisp runs whether or not a_disp is true.
    /// </summary>
    public void SetDisp(
        // 描画フラグ
        bool a_disp,
        // リストインデックス
        int a_data_listindex,
        // ダイアログのモード
        int a_dialogmode
    )
    {
      
        // The result of the screen's SetDisp is not used.
        if( m_LayoutScreen.SetDisp() == true )
        {
        }
      
        if( m_LayoutData_Window != null )
        { 
            // ポイント接続
            m_ConnectPoint_Base_LayoutAbsolute.SetEnable( true );
          
            // The anchor is enabled just before the window is drawn, so the window follows the
            // "info_main_anm" point.
            m_LayoutData_Window.SetDisp(
                a_disp,
                a_data_listindex,
                a_dialogmode
            );
        }
    }
}

public class ExpeditionLayoutDataView : IComDispLayoutDataInterface
{ 
    /// <summary>
    /// Used both for collector registration and as the owner name given to the return button.
    /// </summary>
    public const string s_MyClassName = "ExpeditionLayoutDataView";
  
    /// <summary>
    /// Size of the fixed pool of quest list items; SetDisp fills at most this many, so with 120
    /// quests only the first 100 appear.
    /// </summary>
    const int SCROLLLIST_MAX = 100;
    //----------------------------------------------------------------
    // 自身のコンテナ
    LayoutScreen m_LayoutScreen;
    /// <summary>
    /// Receives Req_Organize from the organize button and is also handed to each list item and the
    /// return button.
    /// </summary>
    IExpeditionLayoutDataView m_CallBack;
  
    // 管理クラス
    ExpeditionTool.ExpeditionWorkData m_WorkData;
    // 戻るボタン
    LayoutDataReturnButton m_LayoutData_ReturnButton;
    // クエストデータ
    ExpeditionLayoutDataQuestListItem[] m_LayoutData_ExpeditionQuestListItem;
  
    // 汎用連結ポイント
    LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;

    // スクロールリスト
    LayoutScrollView m_ScrollView;
    LayoutImageButton m_Organize_LayoutImageButton;
    LayoutTextView m_Header_LayoutTextView;
    LayoutTextView m_Footer_LayoutTextView;

    //----------------------------------------------------------------
    // 構築/破棄
    public ExpeditionLayoutDataView(ExpeditionTool.ExpeditionWorkData a_workdata, IExpeditionLayoutDataView a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager)
    {
        m_WorkData = a_workdata;
        InitSetFinishClear();
        m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);
        m_LayoutScreen.SetLayer(a_layer);
        m_CallBack = a_callback;
        m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);
        // ポイント
        int i = 0;
        // The scroll view is taken in the constructor so every pooled item can be registered with
        // it before InitStart runs.
        LayoutScrollView i_LayoutScrollView = m_LayoutScreen.GetLayoutScrollView();
        m_LayoutData_ExpeditionQuestListItem = new ExpeditionLayoutDataQuestListItem[SCROLLLIST_MAX];
        for ( i=0;i<m_LayoutData_ExpeditionQuestListItem.Length;i++ )
        {
            // Each item gets the work data, this view and its own slot index i.
            m_LayoutData_ExpeditionQuestListItem[i] = new ExpeditionLayoutDataQuestListItem( a_workdata, this, i, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
            i_LayoutScrollView.LayoutDataItem_Regist( m_LayoutData_ExpeditionQuestListItem[i] );
        }
        // 戻るボタンレイアウトデータ。
        m_LayoutData_ReturnButton = null;
        // The return button draws two layers above this screen's layer.
        m_LayoutData_ReturnButton = new LayoutDataReturnButton(
            a_workdata, a_callback, a_layer + 2, a_layoutitemcollector, a_touchmanager
            , LayoutDataReturnButton.ButtonType.Back, s_MyClassName
        );

        // Masked by "mask" and anchored at "common_hd_bt_back", the point InitStart creates
        // m_ConnectPoint_ReturnButton_LayoutAbsolute on.
        m_LayoutScreen.AddSubLayout(
            false,
            m_LayoutData_ReturnButton,
            null,
            "mask",
            "common_hd_bt_back"
        );    
    }
  
    // LayoutScreenに設定したアイテムを参照する変数の初期化
    void InitSetFinishClear()
    {
        // Resets every reference to an item created from the screen in InitStart, so none outlives
        // SetFinish or survives into a new init cycle.
        InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref m_ScrollView);
        InstanceDeleter.SetFinish(ref m_Organize_LayoutImageButton);
        InstanceDeleter.SetFinish(ref m_Header_LayoutTextView);
        InstanceDeleter.SetFinish(ref m_Footer_LayoutTextView);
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
  
    //---------------------------------------------
    public void InitStart() 
    {
        InitSetFinishClear();
    
        // Two part packs are loaded with matching UV lists in the same order; the scroll
        // sub-layout then uses "travel_pack" again, positioned at "scr_travel" under "mask".
        m_LayoutScreen.InitStart(
            "travel_layout",          // アクティベートレイアウト
            new string[]{"travel_pack", "kaiwa_bg07a_pack"},       // パーツレイアウト
            new string[]{"travel_pack_uvlist", "kaiwa_bg07a_pack_uvlist"},     // パーツUVリスト
            LayoutScreen.GuiType.Off  // GUIタイプ 
        );
        // スクロールリスト
        m_LayoutScreen.AddScrollSubLayout(
            "travel_cover_layout",     // アクティベートレイアウト
            new string[]{ "travel_pack" },       // パーツレイアウト
            new string[]{ "travel_pack_uvlist" },       // パーツUVリスト
            "scr_travel",           // 位置基準
            "mask",           // マスクレイアウト
            LayoutScreen.GuiType.Off, // GUIタイプ 
            -1
        );
        m_LayoutScreen.RegToLayoutItemCollector( s_MyClassName );  
      
        // スクロールビュー情報
        m_ScrollView = m_LayoutScreen.GetLayoutScrollView();
        // Sort type and margins are set once per InitStart, before SetDisp adds any items.
        m_ScrollView.SetSortType( Disp2DScreen2.eScrollSortType.SORT_FIT_V );
        m_ScrollView.SetScrollMargin( 0, 0, 16, 64  );
      
        // オーガナイズボタン        
        m_Organize_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton
        (
            "mask",     // マスクレイアウト
            null,               // 親座標系
            "btn_travel_orga",      // 描画プレハブ
            "btn",              // 接続ポイント
            true,               // 接続ポイントアト、親を連結 
            new BaseUIC.UICEventerCall(cbButtonOrganize),
            new CallBackSoundData( ComSound.eSeList.YES ),
            "ORGANIZE"
        );
        // テキスト
        m_Header_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            "mask",
            null,
            "parts_travel_hd_back",
            "tx_travel_hd_guide",
            true
        );

        // The footer has no drawing prefab of its own and only places text at
        // "tx_travel_bottom_guide".
        m_Footer_LayoutTextView = m_LayoutScreen.CreateLayoutTextView(
            "mask",
            null,
            null,
            "tx_travel_bottom_guide",
            true
        );

        // 戻るボタン
        m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute(
            "mask",               // マスクレイアウト
            null,                 // 親座標系
            null,                 // 描画プレハブ
            "common_hd_bt_back",              // 基準座標
            true                // 基準アト、親を連結
        );
    
    }
  
    public bool IsInitNow()
    {
        return m_LayoutScreen.IsInitNow();
    }
    //------
    public void DisableStart( bool a_fadeout, int a_delay_count)
    {
        m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }
    public bool IsDisableNow()
    {
        return m_LayoutScreen.IsDisableNow();
    }
    //----------------------------------------------------------------
    public void ContGuiMain()
    {
        m_LayoutScreen.ContGuiMain();
    }

    public void ContMain(bool a_uic_flag)
    {
        bool l_uic_flag = a_uic_flag;
        bool l_finish_check = false;
        switch ( m_LayoutScreen.GetContMainState( ref l_finish_check ) )
        {
            case LayoutScreen.ContMainState.InitNow:
                if ( !l_finish_check ){ m_LayoutScreen.SetContMainState_EndInit(); }
                break;
            case LayoutScreen.ContMainState.DisableNow:
                if ( !l_finish_check ){ m_LayoutScreen.SetContMainState_EndDisable(); }
                break;
            case LayoutScreen.ContMainState.DispNow:
                break;
        }
        // LayoutScreenの制御
        m_LayoutScreen.ContMain( l_uic_flag, true );
    }

    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        return true;
    }
    //----------------------------------------------------------------
    // レイアウトデータ 外から呼ばれる
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        m_LayoutScreen.SetLayer( a_layer );
    }

    /// <summary>
    /// With false the screen is turned off and the return button hidden. With true the screen is
    /// shown, then the buttons, texts and the quest list are rebuilt from the work data.
    /// </summary>
    public void SetDisp(
        // 描画フラグ
        bool a_disp
    )
    {
      
        if( a_disp == false )
        {
            m_LayoutScreen.SetDispOff();
        }
        else if( m_LayoutScreen.SetDisp() == true )
        {
        }
      
        // Everything below uses the items InitStart created, so this branch expects InitStart to
        // have run in the current cycle.
        if(a_disp == true)
        { 

            // ポイント接続
            m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable( true );

            // ボタン表示のオン
            if( m_LayoutData_ReturnButton != null )
            {
                m_LayoutData_ReturnButton.SetDisp(true);
            }
          
            m_Organize_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true, null);
            // Header and footer text come from format keys rather than literal strings.
            m_Header_LayoutTextView.SetTextFormat( true, "TextFormat_Expedition_Top_Header" );
            m_Footer_LayoutTextView.SetTextFormat(true, "TextFormat_Expedition_Top_Footer");
        
            m_ScrollView.SetEnable( true );
            // All items are removed first, so calling SetDisp again rebuilds the list instead of
            // appending duplicates.
            m_ScrollView.RemoveAllItem();
            int i = 0;
            // Each pool slot is visited. With 3 quests, slots 0 to 2 are shown with quest index 0
            // to 2 and added to the scroll view, while slots 3 to 99 get index -1 and are hidden.
            // A shown slot's quest index always equals its slot.
            for ( i=0;i<m_LayoutData_ExpeditionQuestListItem.Length;i++ )
            {
                int index = -1;
                if( i < m_WorkData.m_QuestList.Count )
                {
                    index = i;
                }
              
                if( index >= 0 )
                {
                    m_LayoutData_ExpeditionQuestListItem[i].SetDisp_Item(
                        true, 
                        index
                    );
                    // Items are added by the parent index they received when registered with the
                    // scroll view in the constructor.
                    m_ScrollView.UnitMode_AddItem( m_LayoutData_ExpeditionQuestListItem[i].GetParentIndex() );
                }else
                {
                    m_LayoutData_ExpeditionQuestListItem[i].SetDisp_Item(
                        false,
                        index
                    );
                }
            }
            // Sorting is requested once, after all visible items have been added.
            m_ScrollView.SortRequest( false );        
        }else
        {
            // Hiding covers only the return button; the screen itself was already turned off by
            // SetDispOff above.
            m_LayoutData_ReturnButton.SetDisp(false);
        }
    }
    

    /// <summary>
    /// Handler for the organize button, registered in InitStart with the YES sound; it forwards to
    /// the callback's Req_Organize.
    /// </summary>
    void cbButtonOrganize()
    {
        m_CallBack.Req_Organize();
    }

}
