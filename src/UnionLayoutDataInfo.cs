/*
 * Builds and runs the union information screen. InitStart binds text views, image views, buttons
 * and animated marks to named containers of the union2_user_dtl_layout layout; SetDisp fills them
 * from the shared UnionTool.UnionWorkData; ContMain advances the screen each frame. The
 * constructor must run first, because it creates the LayoutScreen and attaches the member state
 * window and the return button as sub layouts. InitStart must run before SetDisp, since SetDisp
 * dereferences every widget InitStart creates. Apart from clearing the BBS notice flag, button
 * presses and torch touches only become requests on the IUnionLayoutDataInfo callback. Between
 * frames the screen mainly keeps a requested and a shown member index for the state window, and
 * ContMain moves the shown one toward the request.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


/*---------------------------------------------------------
    ギルド情報画面を構築する
 */
public class UnionLayoutDataInfo : IComDispLayoutDataInterface
{

    /*---------------------------------------------------------
        宣言
     */
    public const string s_MyClassName = "UnionLayoutDataInfo";

    // 外部参照するデータ
    private LayoutScreen m_LayoutScreen;
    /// <summary>
    /// Receives every request this screen raises: BBS, search, option, join, cancel, notice,
    /// applicant list and sound playback. The same object is also handed to both sub layouts in the
    /// constructor.
    /// </summary>
    private IUnionLayoutDataInfo m_CallBack;

    /// <summary>
    /// Held from the constructor and read again on every SetDisp and ContMain call. Member slots,
    /// leader checks, join state, texts and ranking all come from it, so SetDisp has to be called
    /// again after it changes.
    /// </summary>
    private UnionTool.UnionWorkData m_WorkData;
    /// <summary>
    /// Member index the state window is showing now, or -1 when it is closed. SetDisp also uses it
    /// to pick the one torch slot that gets the active highlight.
    /// </summary>
    private int m_StateWindowMemberIndex = -1;
    /// <summary>
    /// Member index the state window should show. Touches, SetDisp_CheckMyState handling and
    /// SetDisp_StateWindowCloseRequest write it. ContMain copies it into m_StateWindowMemberIndex
    /// only while the window is not animating.
    /// </summary>
    private int m_StateWindowMemberIndex_Req = -1;


    // サブになるレイアウト
    private LayoutDataReturnButton m_LayoutData_ReturnButton;
    /// <summary>
    /// Member detail window attached under union2_member. ContMain starts its open and close
    /// animations and waits for them to end. A touch that lands on it does not close it.
    /// </summary>
    private UnionLayoutDataStateWindowRoot m_LayoutData_StateWindowRoot;

    // 接続点
    private LayoutAbsolute m_ConnectPoint_ReturnButton_LayoutAbsolute;

    // 接続点
    private LayoutAbsolute m_ConnectPoint_StateWindow_LayoutAbsolute;

    // ギルドBBSの新着チェック
    private LayoutSwfView m_BbsNotice_LayoutSwfView;

    //  通知チェック
    private LayoutSwfView m_ApplyNotice_LayoutSwfView;

    // ギルドメンバー数
    private LayoutTextView m_UnionNumCount_LayoutTextView;

    // ランク数値
    private LayoutTextView m_UnionRank_LayoutTextView;

    // ギルド名
    private LayoutTextView m_UnionName_LayoutTextView;

    // 掲示板ボタン
    private LayoutImageButton m_Bbs_LayoutImageButton;

    // 検索ボタン
    private LayoutImageButton m_Search_LayoutImageButton;

    // オプションボタン
    private LayoutImageButton m_Option_LayoutImageButton;

    // 通知
    private bool m_StateWindowMemberIndex_CheckMyState;

    // 松明のStoneアイコン
    private LayoutImageView[] m_Torch_StoneIconOn_LayoutImageView;

    // 松明のStoneアイコン
    private LayoutImageView[] m_Torch_StoneIconOff_LayoutImageView;

    // 松明のActiveアイコン
    private LayoutImageView[] m_Torch_StoneIconActive_LayoutImageView;

    // 松明の演出アイコン
    private LayoutImageView[] m_Torch_EfexIcon_LayoutImageView;

    // 松明のユーザー名
    private LayoutTextView[] m_Torch_UserName_LayoutTextView;

    // 参加登録する
    private LayoutImageButton m_JoinOn_LayoutImageButton;

    // 参加登録する
    private LayoutImageButton m_JoinOff_LayoutImageButton;

    // 参加登録一覧
    private LayoutImageButton m_ApplyWaitList_LayoutImageButton;

    // ランキング
    private LayoutAbsolute m_Ranking_LayoutAbsolute;

    // ランキング名
    private LayoutTextView[] m_Ranking_LayoutTextView;

    // お知らせ・募集
    private LayoutAbsolute m_OsiraseRecruitWindow_LayoutAbsolute;
    /// <summary>
    /// Write button of the notice window. SetDisp makes it active only for the leader; everyone
    /// else gets it fully disabled.
    /// </summary>
    private LayoutImageButton m_OsiraseRecruitWindow_Write_LayoutImageButton;
    /// <summary>
    /// Notice heading, shown when the viewer is the leader or belongs to the union being viewed.
    /// </summary>
    private LayoutImageView m_OsiraseRecruitWindow_OsiraseTitle_LayoutImageView;
    /// <summary>
    /// Recruit heading, shown only when the viewed union is not the user's own and the user is not
    /// its leader.
    /// </summary>
    private LayoutImageView m_OsiraseRecruitWindow_RecruitTitle_LayoutImageView;
    /// <summary>
    /// Body text of the notice window. It gets the notice text or the recruit text, in the same
    /// three cases that pick the heading.
    /// </summary>
    private LayoutTextView m_OsiraseRecruitWindow_Text_LayoutTextView;




    /*---------------------------------------------------------
        関数
     */

    // コンストラクタ
    public UnionLayoutDataInfo(

        // 情報管理
        UnionTool.UnionWorkData a_workdata,
        IUnionLayoutDataInfo a_callback,

        // 管理レイヤー
        Render2DManager.eLayer a_layer,

        // 情報収集レイアウト
        LayoutItemCollector a_layoutitemcollector,

        // タッチ管理
        Layout2TouchManager a_touchmanager

        )
    {

        // メンバを使えるようにしておく
        this.m_WorkData = a_workdata;

        // 終了前クリア
        this.InitSetFinishClear();

        // レイアウト管理
        this.m_LayoutScreen = new LayoutScreen(
            this.GetType().FullName,
            a_touchmanager
            );
        // NUM is passed as the second layer argument both here and in SetLayer.
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);

        // コールバック
        this.m_CallBack = a_callback;

        // サブレイアウトを作成
        this.m_LayoutData_StateWindowRoot = null;
        // The state window and the return button are attached as sub layouts under the connection
        // points union2_member and common_hd_bt_back, which InitStart creates with the same names.
        this.m_LayoutData_StateWindowRoot = new UnionLayoutDataStateWindowRoot(a_workdata, a_callback, a_layer, a_layoutitemcollector, a_touchmanager);
        // Attached under the connection point name union2_member, passed as a one-element array,
        // with no input callback.
        this.m_LayoutScreen.AddSubLayout(
            false,
            this.m_LayoutData_StateWindowRoot,
            null,
            null,
            new string[] { "union2_member" }
            );
        this.m_LayoutData_ReturnButton = null;
        // Back-type return button. SetDisp refreshes it last with SetDisp(true).
        this.m_LayoutData_ReturnButton = new LayoutDataReturnButton(
            a_workdata,
            a_callback,
            a_layer,
            a_layoutitemcollector,
            a_touchmanager,
            LayoutDataReturnButton.ButtonType.Back,
            s_MyClassName
            );
        // Unlike the state window, this sub layout's connection point name is passed as a single
        // string.
        this.m_LayoutScreen.AddSubLayout(
            false,
            this.m_LayoutData_ReturnButton,
            null,
            null,
            "common_hd_bt_back"
            );


        // 情報収集レイアウトを紐づける
        this.m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, this.CollectorEventCallBack);
    }

    // 終了宣言時リセット処理
    private void InitSetFinishClear()
    {
        // Each widget reference is passed by ref to InstanceDeleter.SetFinish. The constructor,
        // SetFinish and InitStart all run this, so InitStart always starts from cleared references
        // before it creates the widgets again.
        InstanceDeleter.SetFinish(ref this.m_ConnectPoint_ReturnButton_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref this.m_ConnectPoint_StateWindow_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref this.m_BbsNotice_LayoutSwfView);
        InstanceDeleter.SetFinish(ref this.m_ApplyNotice_LayoutSwfView);
        InstanceDeleter.SetFinish(ref this.m_UnionNumCount_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_UnionRank_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_UnionName_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_Bbs_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_Search_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_Option_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_Torch_StoneIconOn_LayoutImageView);
        InstanceDeleter.SetFinish(ref this.m_Torch_StoneIconOff_LayoutImageView);
        InstanceDeleter.SetFinish(ref this.m_Torch_StoneIconActive_LayoutImageView);
        InstanceDeleter.SetFinish(ref this.m_Torch_EfexIcon_LayoutImageView);
        InstanceDeleter.SetFinish(ref this.m_Torch_UserName_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_JoinOn_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_JoinOff_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_ApplyWaitList_LayoutImageButton);
        InstanceDeleter.SetFinish(ref this.m_Ranking_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref this.m_Ranking_LayoutTextView);
        InstanceDeleter.SetFinish(ref this.m_OsiraseRecruitWindow_LayoutAbsolute);
        InstanceDeleter.SetFinish(ref this.m_OsiraseRecruitWindow_Write_LayoutImageButton);

        // -1 means no member window is open or requested.
        this.m_StateWindowMemberIndex = -1;
        // Clearing the request together with the shown index keeps ContMain from reopening a
        // window left over from before a restart.
        this.m_StateWindowMemberIndex_Req = -1;
        // Drops any pending request to open the user's own or the leader's window.
        this.m_StateWindowMemberIndex_CheckMyState = false;
    }



    // レイアウトスクリーンを取得
    public LayoutScreen GetLayoutScreen()
    {
        // Returns the LayoutScreen the constructor created. Callers get that object itself, so any
        // change they make applies to this screen.
        return this.m_LayoutScreen;
    }




    // 終了宣言
    public void SetFinish()
    {

        // 各レイアウト解放
        this.m_LayoutScreen.SetFinish();

        // 終了前クリア
        this.InitSetFinishClear();
    }

    // 入力を受付けるかどうかを設定
    public void SetInput(bool a_flag)
    {

        // 各レイアウトの受付け設定
        this.m_LayoutScreen.SetInput(a_flag);
    }

    // 強制で無効にしておく
    public void SetMustDisableEvent(bool a_flag)
    {
        // レイアウトにDisableの強制危険フラグ
        this.m_LayoutScreen.SetMustDisableEvent(a_flag);
    }



    // 初期化開始を設定
    public void InitStart()
    {

        // 終了前クリア
        this.InitSetFinishClear();

        // レイアウト管理初期化開始    // ダミー
        this.m_LayoutScreen.InitStart(
            "union2_user_dtl_layout",
            new string[] { "union_pack" },
            new string[] { "union_pack_uvlist" },
            LayoutScreen.GuiType.Off
            );
        // レイアウト管理スクロールレイアウト追加処理 // ダミー
        this.m_LayoutScreen.AddScrollSubLayout(
            null,
            null,
            null,
            null,
            null,
            LayoutScreen.GuiType.Off,
            -1
            );

        // 情報収集レイアウトからデータを取得
        m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);



        // 接続点
        this.m_ConnectPoint_ReturnButton_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "common_hd_bt_back", true);

        // 接続点
        this.m_ConnectPoint_StateWindow_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "union2_member", true);



        // 言語変更対応
        {

            // ギルドBBSの新着チェック
            this.m_BbsNotice_LayoutSwfView = this.m_LayoutScreen.CreateLayoutSwfView(
                null,
                null,
                null,
                "common_mark_notice_l",
                "COMMON_MARK_NOTICE_L",
                false,
                typeof(nsCOMMON_MARK.common_mark_anm_data.eCOMMON_MARK_ANM_DATA),
                nsCOMMON_MARK.common_mark_anm_data.AnmList,
                nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_MARK_SWF_PACK
                );
            // Both notice marks loop on label 0 to 1 but start disabled; SetDisp turns them on.
            this.m_BbsNotice_LayoutSwfView.SetLabel_Loop(0, 1);
            // The loop starts playing at once; only its visibility is switched later.
            this.m_BbsNotice_LayoutSwfView.Play_Loop();
            this.m_BbsNotice_LayoutSwfView.SetEnable(false);

            // The same image replacement is applied to both notice marks, so a change to one
            // should be matched in the other.
            this.m_BbsNotice_LayoutSwfView.ReplaceImage(218, 224);
            this.m_BbsNotice_LayoutSwfView.ReplaceImage(219, -1);
            this.m_BbsNotice_LayoutSwfView.ReplaceImage(220, -1);
            this.m_BbsNotice_LayoutSwfView.ReplaceImage(221, -1);
            this.m_BbsNotice_LayoutSwfView.ReplaceImage(222, -1);
            this.m_BbsNotice_LayoutSwfView.ReplaceImage(223, -1);


            // 通知チェック
            this.m_ApplyNotice_LayoutSwfView = this.m_LayoutScreen.CreateLayoutSwfView(
                null,
                null,
                null,
                "common_mark_notice_l_2",
                "COMMON_MARK_NOTICE_L",
                false,
                typeof(nsCOMMON_MARK.common_mark_anm_data.eCOMMON_MARK_ANM_DATA),
                nsCOMMON_MARK.common_mark_anm_data.AnmList,
                nsSWF_SPRITE_ID.sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_MARK_SWF_PACK
                );
            // The applicant notice is a second copy of the same mark in its own container,
            // common_mark_notice_l_2. SetDisp shows it under the leader-only condition, not the
            // BBS one.
            this.m_ApplyNotice_LayoutSwfView.SetLabel_Loop(0, 1);
            this.m_ApplyNotice_LayoutSwfView.Play_Loop();
            this.m_ApplyNotice_LayoutSwfView.SetEnable(false);

            this.m_ApplyNotice_LayoutSwfView.ReplaceImage(218, 224);
            this.m_ApplyNotice_LayoutSwfView.ReplaceImage(219, -1);
            this.m_ApplyNotice_LayoutSwfView.ReplaceImage(220, -1);
            this.m_ApplyNotice_LayoutSwfView.ReplaceImage(221, -1);
            this.m_ApplyNotice_LayoutSwfView.ReplaceImage(222, -1);
            this.m_ApplyNotice_LayoutSwfView.ReplaceImage(223, -1);

            // ギルドメンバー数
            this.m_UnionNumCount_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_mem_num", true);

            // ランク数値
            this.m_UnionRank_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_uni_rank", true);

            // ギルド名
            this.m_UnionName_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, null, "tx_title_uni_name", true);

            // 掲示板ボタン
            this.m_Bbs_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_board", "btn_09_3", true, this.cbButtonBbs, new CallBackSoundData(ComSound.eSeList.YES), "BBS");

            // 検索ボタン
            this.m_Search_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_search2", "btn", true, this.cbButtonSearch, new CallBackSoundData(ComSound.eSeList.YES), "SEARCH");

            // オプションボタン
            this.m_Option_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_opt", "btn_09_4", true, this.cbButtonOption, new CallBackSoundData(ComSound.eSeList.WINDOW_OPEN), "OPTION");

            // 松明のStoneアイコン
            int torch_count_max = 20;
            {
                // The five torch arrays run in parallel: index i in each refers to a widget inside
                // the same container, so a slot index is a member list index throughout ContMain
                // and SetDisp.
                m_Torch_StoneIconOn_LayoutImageView = new LayoutImageView[torch_count_max];
                m_Torch_StoneIconOff_LayoutImageView = new LayoutImageView[torch_count_max];
                m_Torch_StoneIconActive_LayoutImageView = new LayoutImageView[torch_count_max];
                m_Torch_EfexIcon_LayoutImageView = new LayoutImageView[torch_count_max];
                m_Torch_UserName_LayoutTextView = new LayoutTextView[torch_count_max];
                for (int torch_count = 0; torch_count < torch_count_max; ++torch_count)
                {
                    // The slot number is 1-based and zero-padded to two digits. Torch_count 0
                    // gives uni_ico_01 and torch_count 19 gives uni_ico_20.
                    string con_name = "uni_ico_" + (torch_count + 1).ToString("d2");
                    // The lit icon of the slot. ContMain hit-tests this array and the unlit one to
                    // pick a member.
                    m_Torch_StoneIconOn_LayoutImageView[torch_count] = this.m_LayoutScreen.CreateLayoutImageView(null, null, con_name, "torch_online", false);
                    m_Torch_StoneIconOff_LayoutImageView[torch_count] = this.m_LayoutScreen.CreateLayoutImageView(null, null, con_name, "torch_ico", false);
                    // The active overlay. SetDisp turns it on only for the slot that matches
                    // m_StateWindowMemberIndex.
                    m_Torch_StoneIconActive_LayoutImageView[torch_count] = this.m_LayoutScreen.CreateLayoutImageView(null, null, con_name, "torch_ico_0_active", false);
                    // The effect icon. SetDisp can enable it only on the first empty slot, and
                    // ContMain routes a touch on it to the applicant list.
                    m_Torch_EfexIcon_LayoutImageView[torch_count] = this.m_LayoutScreen.CreateLayoutImageView(null, null, con_name, "torch_ef_ex", false);
                    // The name line of the slot. SetDisp fills it for existing members only.
                    m_Torch_UserName_LayoutTextView[torch_count] = this.m_LayoutScreen.CreateLayoutTextView(null, null, con_name, "tx_torch_pl_name", false);
                }
            }


            // 参加登録する
            m_JoinOn_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_join_request", "btn_13_1", false, this.cbButtonJoinOn, new CallBackSoundData(ComSound.eSeList.YES), "JOINON");

            // 参加登録を解除する
            m_JoinOff_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_join_cancel", "btn_13_2", false, this.cbButtonJoinOff, new CallBackSoundData(ComSound.eSeList.NO), "JOINOFF");

            // 通知
            this.m_ApplyWaitList_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_join", "btn_13", false, this.cbButtonApplyWaitList, new CallBackSoundData(ComSound.eSeList.NO), "APPLYWAITLIST");

            // ランキング
            m_Ranking_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "set_union_rank", false);

            // ランキング名
            m_Ranking_LayoutTextView = new LayoutTextView[3];
            // Three ranking lines bound to tx_union_rank_name_1 to tx_union_rank_name_3.
            for (int ranking_num = 0; ranking_num < m_Ranking_LayoutTextView.Length; ++ranking_num)
            {
                // The suffix is not zero-padded, unlike the torch slots. Index 0 gives
                // tx_union_rank_name_1.
                m_Ranking_LayoutTextView[ranking_num] = this.m_LayoutScreen.CreateLayoutTextView(null, null, "set_union_rank", "tx_union_rank_name_" + (ranking_num + 1).ToString(), false);
            }

            // お知らせ・募集
            m_OsiraseRecruitWindow_LayoutAbsolute = this.m_LayoutScreen.CreateLayoutAbsolute(null, null, null, "infomation", false);
            // Pressing this button only forwards Req_Osirase; editing happens outside this class.
            m_OsiraseRecruitWindow_Write_LayoutImageButton = this.m_LayoutScreen.CreateLayoutImageButton(null, null, "btn_write_info", "btn_14", false, this.cbButtonOsirase, new CallBackSoundData(ComSound.eSeList.YES), "OSIRASE");
            // The three notice window parts below live in the infomation container, which SetDisp
            // always enables.
            m_OsiraseRecruitWindow_OsiraseTitle_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, "infomation", "hd_uni_info", false);
            m_OsiraseRecruitWindow_RecruitTitle_LayoutImageView = this.m_LayoutScreen.CreateLayoutImageView(null, null, "infomation", "hd_uni_comment", false);
            // One text view shows either text, depending on the branch SetDisp takes.
            m_OsiraseRecruitWindow_Text_LayoutTextView = this.m_LayoutScreen.CreateLayoutTextView(null, null, "infomation", "tx_uni_info", false);

            // お知らせ・募集の背景ボタン
            this.m_LayoutScreen.CreateLayoutImageButton(null, null, "pl_bar_uni_member", "btn_17", false, null, new CallBackSoundData(ComSound.eSeList.YES), "INFO");
        }
    }

    // 初期化中かどうか
    public bool IsInitNow()
    {
        // Reports the LayoutScreen's own init state, without checking anything else.
        return this.m_LayoutScreen.IsInitNow();
    }


    // 演出終了開始を設定する
    public void DisableStart(bool a_fadeout, int a_delay_count)
    {

        // レイアウト管理演出終了開始
        this.m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
    }

    // 演出終了中かを取得する
    public bool IsDisableNow()
    {

        // レイアウト管理演出終了中かを処理
        return this.m_LayoutScreen.IsDisableNow();
    }



    // GUIメイン処理
    public void ContGuiMain()
    {
        // Forwards the GUI step to the LayoutScreen, which also owns the sub layouts.
        this.m_LayoutScreen.ContGuiMain();
    }

    // メイン処理
    public void ContMain(bool a_uic_flag)
    {
        // Copied once and passed unchanged to LayoutScreen.ContMain at the end, whichever state
        // branch ran.
        bool is_uic_flag = a_uic_flag;


        // 初期化・演出終了中かの取得
        bool is_skip_end = false;
        // Three states are handled: while initializing or fading out, the end call is withheld as
        // long as is_skip_end is set; only DispNow runs the member window and touch logic.
        switch (this.m_LayoutScreen.GetContMainState(ref is_skip_end))
        {
            // The LayoutScreen fills is_skip_end. During init, the end-init call waits until that
            // flag is clear, and no touch handling runs.
            case LayoutScreen.ContMainState.InitNow:
                {
                    // スキップしない
                    if (!is_skip_end)
                    {

                        // 初期化状態終了設定
                        this.m_LayoutScreen.SetContMainState_EndInit();
                    }
                }
                // Falls through to the common LayoutScreen.ContMain call below.
                break;
            // 演出終了中
            case LayoutScreen.ContMainState.DisableNow:
                {
                    //画面遷移の設定
                    if (!is_skip_end)
                    {

                        // 演出終了状態終了設定
                        this.m_LayoutScreen.SetContMainState_EndDisable();
                    }
                }
                // Like init, the fade-out ends only on a frame where is_skip_end is false.
                break;
            // それ以外
            case LayoutScreen.ContMainState.DispNow:
                {
                    // ウインドウ通知チェック
                    if (this.m_StateWindowMemberIndex_CheckMyState)
                    {
                        // The flag is used up at once. If a window is already requested, the check
                        // does nothing, and it is not retried on later frames.
                        this.m_StateWindowMemberIndex_CheckMyState = false;

                        // ウィンドウ開いていない
                        if (this.m_StateWindowMemberIndex_Req < 0)
                        {

                            // 自分が存在する？
                            int my_index = m_WorkData.GetMyMemberIndex();
                            // The user's own entry wins. If GetMyMemberIndex is negative, the
                            // leader is tried next. If that is negative too, the request stays -1
                            // and no window opens.
                            if (my_index >= 0)
                            {

                                // 自分自身を開く
                                this.m_StateWindowMemberIndex_Req = my_index;
                            }

                            // 自分がいないならリーダー
                            else
                            {

                                // リーダーを開く
                                int leader_index = m_WorkData.GetLeaderIndex();
                                // Used only when the viewer is not a member of the union shown.
                                if (leader_index >= 0)
                                {

                                    // リーダーを開く
                                    this.m_StateWindowMemberIndex_Req = leader_index;
                                }
                            }
                        }
                    }

                    // ウィンドウ制御
                    if (this.m_StateWindowMemberIndex != this.m_StateWindowMemberIndex_Req)
                    {

                        // ウィンドウアニメ終了してる
                        if (!this.m_LayoutData_StateWindowRoot.SetDisp_IsAnime())
                        {

                            // 表示状態の設定
                            bool set_flag_before = false;
                            // Open or closed is judged only by sign: any index of 0 or more counts
                            // as open.
                            bool set_flag_after = false;
                            // Before is the shown state and after is the requested state. The
                            // three branches below cover opening, closing and switching.
                            if (this.m_StateWindowMemberIndex >= 0)
                            {
                                set_flag_before = true;
                            }
                            if (this.m_StateWindowMemberIndex_Req >= 0)
                            {
                                set_flag_after = true;
                            }


                            // 舞台裏の変更
                            if (set_flag_after != set_flag_before)
                            {
                                // Closed to open, or open to closed: the shown index takes the
                                // request at once, so SetDisp below sees the new value.
                                this.m_StateWindowMemberIndex = this.m_StateWindowMemberIndex_Req;

                                // 開く
                                if (set_flag_after)
                                {

                                    // The member data is pushed into the window before the open
                                    // animation starts, so it opens already filled.
                                    if (this.m_StateWindowMemberIndex >= 0)
                                    {

                                        // 上部に表示する情報を設定
                                        this.m_LayoutData_StateWindowRoot.SetDisp_Request(this.m_StateWindowMemberIndex);
                                    }

                                    // 開くアニメを設定
                                    this.m_LayoutData_StateWindowRoot.SetDisp_SetOpenAnime();
                                }

                                // 閉じる
                                else
                                {

                                    // 閉じるアニメを設定
                                    this.m_LayoutData_StateWindowRoot.SetDisp_SetCloseAnime();
                                }
                            }

                            // 舞台裏が変わらない（連打対応
                            else if (set_flag_after && set_flag_before)
                            {

                                // Switching from one member to another: the window closes first
                                // and the shown index becomes -1. On a later frame, once the close
                                // animation ends, -1 differs from the request and the open branch
                                // runs. For example, showing 3 with a request of 5 gives 3 then -1
                                // (closing), then 5 (opening).
                                this.m_StateWindowMemberIndex = -1;

                                // 閉じるアニメを設定
                                this.m_LayoutData_StateWindowRoot.SetDisp_SetCloseAnime();
                            }

                            // 変更なし
                            else
                            {
                                // Both sides are closed but hold different negative values. The
                                // shown index just takes the request, and no animation runs.
                                this.m_StateWindowMemberIndex = this.m_StateWindowMemberIndex_Req;
                            }

                            // これでセットすることで、正しく状態を設定
                            SetDisp();
                        }
                    }

                    // 逆を指定
                    else
                    {

                        // 存在しないなら この処理を抜けます
                        if (this.m_StateWindowMemberIndex >= 0 && !(this.m_WorkData.IsExistMember(this.m_StateWindowMemberIndex)))
                        {
                            // The shown member has left the member list. Clearing the request
                            // makes the next frame close the window through the reconcile path
                            // above.
                            this.m_StateWindowMemberIndex_Req = -1;
                        }
                    }


                    // UICのメイン処理
                    // ウィンドウが開いていないならチェックできる
                    if (!ComDisp2DMain.Window.ChkWindowDisp(false))
                    {
                        // Touches are ignored while is_skip_end is set, even in the display state.
                        if (!(is_skip_end))
                        {

                            // タッチ受付
                            MyTouchInfo touchinfo = new MyTouchInfo();
                            // Reads the current touch position into touchinfo. Only the frame
                            // where a touch begins is handled; drags and releases fall through.
                            GameInput.eTouchType touchcode = GameInput.GetTouchType(out touchinfo.x, out touchinfo.y);
                            // Priority is effect icon first, then a torch slot, then anywhere
                            // else. At most one of the three outcomes applies per touch.
                            if (touchcode == GameInput.eTouchType.INPUT_START)
                            {

                                // 演出アイコンのタッチチェック
                                bool is_efex = false;
                                // Tests all 20 effect icons; the first hit ends the scan.
                                for (int count = 0; count < this.m_Torch_EfexIcon_LayoutImageView.Length; ++count)
                                {
                                    if (this.m_Torch_EfexIcon_LayoutImageView[count].IsHitCheck(touchinfo))
                                    {
                                        is_efex = true;
                                        break;
                                    }
                                }

                                // 松明アイコンのタッチチェック
                                int voice_hit_count = -1;
                                // Stays -1 when neither the lit nor the unlit icon of any slot is
                                // hit.
                                for (int count = 0; count < this.m_Torch_StoneIconOn_LayoutImageView.Length; ++count)
                                {
                                    if (this.m_Torch_StoneIconOn_LayoutImageView[count].IsHitCheck(touchinfo))
                                    {
                                        voice_hit_count = count;
                                        break;
                                    }
                                }
                                // The off-icon pass runs after the on-icon pass, so if both arrays
                                // hit, the off icon's index wins. Both arrays share the slot
                                // containers uni_ico_01 to uni_ico_20, so a hit maps to the same
                                // member index either way.
                                for (int count = 0; count < this.m_Torch_StoneIconOff_LayoutImageView.Length; ++count)
                                {
                                    if (this.m_Torch_StoneIconOff_LayoutImageView[count].IsHitCheck(touchinfo))
                                    {
                                        voice_hit_count = count;
                                        break;
                                    }
                                }

                                // ユーザー詳細の
                                bool is_touch__member_info_mark = false;
                                // Only decides the last case: a touch inside the member window
                                // must not close it.
                                if (this.m_LayoutData_StateWindowRoot.IsHitCheck(touchinfo))
                                {
                                    is_touch__member_info_mark = true;
                                }


                                // 演出情報表示
                                if (is_efex)
                                {

                                    // 一覧表示
                                    this.cbButtonApplyWaitList();
                                    // Opening the applicant list also closes the member window.
                                    this.m_StateWindowMemberIndex_Req = -1;
                                }

                                // 詳細表示
                                else if (0 <= voice_hit_count)
                                {

                                    // メンバーが存在する？
                                    if (this.m_WorkData.IsExistMember(voice_hit_count))
                                    {

                                        // 効果音を通知
                                        this.m_CallBack.Req_PlaySound(new CallBackSoundData(ComSound.eSeList.TAB));

                                        // 詳細表示
                                        this.m_StateWindowMemberIndex_Req = voice_hit_count;
                                    }
                                    else
                                    {

                                        // 表示をへら
                                        this.m_StateWindowMemberIndex_Req = -1;
                                    }
                                }
                                else
                                {

                                    // ウィンドウの部分をタッチしたら無視する
                                    // ギルドページ以外をタッチしたらメンバー詳細ウィンドウを閉じる
                                    if (!is_touch__member_info_mark)
                                    {
                                        // Touching outside the torches and outside the member
                                        // window closes the window on a later frame, through the
                                        // reconcile logic.
                                        this.m_StateWindowMemberIndex_Req = -1;
                                    }
                                }
                            }
                        }
                    }
                }
                // The common LayoutScreen.ContMain call after the switch runs in every state,
                // including init and fade-out.
                break;
        }


        // 各レイアウトのメイン
        this.m_LayoutScreen.ContMain(is_uic_flag, true);
    }




    // 情報収集レイアウトに使用する
    // 指定したデータに一致するものがあったら
    // 必要な情報を収集する
    public bool CollectorEventCallBack(string a_eventname, long a_value)
    {
        // Always returns true; no collector event is handled.
        return true;
    }



    // レイヤー設定
    public void SetLayer(Render2DManager.eLayer a_layer)
    {
        // Same second argument as in the constructor, so changing layers keeps that setting.
        this.m_LayoutScreen.SetLayer(a_layer, Render2DManager.eLayer.NUM);
    }


    // GUIモードの設定
    public void SetGuiType(LayoutScreen.GuiType a_guitype)
    {
        // Passed straight to the LayoutScreen; the sub layouts are not set here.
        this.m_LayoutScreen.SetGuiType(a_guitype);
    }



    // ウィンドウ歓迎
    public void SetDisp_CheckMyState()
    {
        // Handled on the next DispNow frame, and only when no member window is requested.
        this.m_StateWindowMemberIndex_CheckMyState = true;
    }


    // ステートウインドウのクローズリクエスト
    public void SetDisp_StateWindowCloseRequest()
    {
        // Only sets the request. The window closes in ContMain once any running animation ends,
        // and closes right away if none is running.
        this.m_StateWindowMemberIndex_Req = -1;
    }



    // 詳細情報のコメントを変更
    public void SetDisp_UpdateUserComment()
    {
        // Forwards to the state window, which updates the comment of the member it shows.
        this.m_LayoutData_StateWindowRoot.SetDisp_UpdateUserComment();
    }



    // 表示設定
    public void SetDisp()
    {

        // 表示設定
        if (m_LayoutScreen.SetDisp())
        {
        }


        // 接続点
        this.m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);

        // 接続点
        this.m_ConnectPoint_StateWindow_LayoutAbsolute.SetEnable(true);


        // ギルドBBSの新着チェック
        if (this.m_WorkData.m_UnionId == ComUser.MyUnionId)
        {
            // The BBS mark appears only when viewing the user's own union and the work data has a
            // new-post flag. Any other union keeps it hidden.
            if (this.m_WorkData.m_IsBbsNotice)
            {
                this.m_BbsNotice_LayoutSwfView.SetEnable(true);
            }
            else
            {
                this.m_BbsNotice_LayoutSwfView.SetEnable(false);
            }
        }
        else
        {
            this.m_BbsNotice_LayoutSwfView.SetEnable(false);
        }

        // ギルドメンバー数
        {
            // The member count shows as current of maximum, for example 12 and 20.
            this.m_UnionNumCount_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_ValueOfMax", (Int64)(m_WorkData.m_MemberList.Count), m_WorkData.m_MemberMax);
        }

        // ランク数値
        {
            // ギルドランキングがないから「---」
            this.m_UnionRank_LayoutTextView.SetTextFormat(true, "---");
        }

        // ギルド名
        {
            // A null union name is shown as an empty string so the format call always gets a
            // string.
            if (this.m_WorkData.m_UnionName != null)
            {
                // The name goes through the union-name format with its value as the only argument.
                this.m_UnionName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnionName", this.m_WorkData.m_UnionName);
            }
            else
            {
                // With a null name the same format is still applied, so the view keeps its layout
                // instead of showing stale text.
                this.m_UnionName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_UnionName", "");
            }
        }

        // 掲示板ボタン
        if (this.m_WorkData.m_UnionId == ComUser.MyUnionId)
        {
            // The BBS button stays visible in every case. Only the active flag changes, so another
            // union shows it inactive.
            this.m_Bbs_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
        }
        else
        {
            this.m_Bbs_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
        }

        // 検索ボタン
        if (this.m_WorkData.m_UnionId == ComUser.MyUnionId)
        {
            // The search button follows the same own-union rule as the BBS button.
            this.m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
        }
        else
        {
            this.m_Search_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
        }

        // オプションボタン
        if (this.m_WorkData.m_IsLeader)
        {
            // The option button is active only for the leader, but stays visible for everyone.
            this.m_Option_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
        }
        else
        {
            this.m_Option_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
        }


        // ギルマスのみしか使えないリソース
        bool leader_only_resouse_disp = false;
        {
            // All three conditions must hold: the viewer is the leader, at least one applicant is
            // waiting, and there is room. For example, 3 applicants with 20 of 20 members keeps
            // the flag false.
            if (this.m_WorkData.m_IsLeader)
            {
                if (this.m_WorkData.m_ApplyWaitList.Count > 0)
                {
                    if (this.m_WorkData.m_MemberList.Count < this.m_WorkData.m_MemberMax)
                    {
                        leader_only_resouse_disp = true;
                    }
                }
            }

            // ギルマスのみな演出情報
            if (leader_only_resouse_disp)
            {
                // The applicant list button and its notice mark are shown or hidden together.
                this.m_ApplyWaitList_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
                this.m_ApplyNotice_LayoutSwfView.SetEnable(true);
            }
            else
            {
                // Unlike the other header buttons, the applicant button is fully disabled rather
                // than shown inactive.
                this.m_ApplyWaitList_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
                this.m_ApplyNotice_LayoutSwfView.SetEnable(false);
            }
        }


        // 松明のアイコン
        {
            // Slot i shows m_MemberList[i]; only 20 slots exist, so members at index 20 or above
            // are not drawn.
            for (int count = 0; count < this.m_Torch_UserName_LayoutTextView.Length; ++count)
            {
                // The slot index equals the member list index, so slot 0 shows m_MemberList[0].
                int index = count;
                if (this.m_WorkData.IsExistMember(index))
                {
                    // 時間差分
                    Int64 sa_clock = 99999999;
                    {
                        // If the server clock or the member's last update time is 0 or less,
                        // sa_clock keeps 99999999. That is above 60000, so such a member gets the
                        // unlit icon.
                        Int64 now_clock = ComUpdate.Instance.GetServerClockLong();
                        Int64 last_clock = this.m_WorkData.m_MemberList[index].m_LastUpdateTime;
                        if (now_clock > 0 && last_clock > 0)
                        {
                            // The difference comes from UtilClock.GetDateTimeDiv. A result of
                            // 60000 or less shows the lit icon below.
                            sa_clock = UtilClock.GetDateTimeDiv(now_clock, last_clock);
                        }
                        // The viewing user's own slot is forced to 0, so it is always lit whatever
                        // the clocks say.
                        if (m_WorkData.m_MemberList[index].m_UserId == ComUser.UserId)
                        {
                            sa_clock = 0;
                        }
                    }

                    // 背景
                    this.m_Torch_StoneIconOff_LayoutImageView[index].Set_Enable_ParentAbsoluteEnable(true, true);

                    // ギルマスのUV設定
                    switch(this.m_WorkData.m_MemberList[index].m_UserPostId)
                    {
                        // ギルマス
                        case 0:
                            {
                                // Post id 0 uses UV index 1 on both icons and post id 1 uses index
                                // 0. Any other post id leaves the UV as last set, which is index 3
                                // if the slot was empty on an earlier SetDisp.
                                this.m_Torch_StoneIconOn_LayoutImageView[index].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("torch_ico_x_on"), 1);
                                this.m_Torch_StoneIconOff_LayoutImageView[index].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("torch_ico_x"), 1);
                            }
                            break;
                        // サブリーダー
                        case 1:
                            {
                                this.m_Torch_StoneIconOn_LayoutImageView[index].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("torch_ico_x_on"), 0);
                                this.m_Torch_StoneIconOff_LayoutImageView[index].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("torch_ico_x"), 0);
                            }
                            break;
                        default:
                            {
                            }
                            break;
                    }


                    // 表面
                    if (sa_clock <= 60000)
                    {
                        // Lit and unlit are mutually exclusive per slot; the unlit one was enabled
                        // above as the base.
                        this.m_Torch_StoneIconOn_LayoutImageView[index].SetEnable(true);
                        this.m_Torch_StoneIconOff_LayoutImageView[index].SetEnable(false);
                    }
                    else
                    {
                        this.m_Torch_StoneIconOn_LayoutImageView[index].SetEnable(false);
                        this.m_Torch_StoneIconOff_LayoutImageView[index].SetEnable(true);
                    }

                    // Active
                    if (index == this.m_StateWindowMemberIndex)
                    {
                        // Follows the shown index, not the requested one, so during a switch no
                        // slot is highlighted until the new window opens.
                        this.m_Torch_StoneIconActive_LayoutImageView[index].SetEnable(true);
                    }
                    else
                    {
                        this.m_Torch_StoneIconActive_LayoutImageView[index].SetEnable(false);
                    }

                    // 演出アイコン
                    this.m_Torch_EfexIcon_LayoutImageView[index].SetEnable(false);

                    // 名前
                    {
                        // Rich text and forced shading are set again on every refresh, before the
                        // color.
                        this.m_Torch_UserName_LayoutTextView[index].SetRitchTextMode();
                        this.m_Torch_UserName_LayoutTextView[index].SetMustShadeOn();
                        if (this.m_WorkData.m_MemberList[index].m_UserId == ComUser.UserId)
                        {
                            // The viewer's own name is drawn in SKYBLUE and every other name in
                            // WHITE.
                            this.m_Torch_UserName_LayoutTextView[index].SetColor("SKYBLUE");
                        }
                        else
                        {
                            this.m_Torch_UserName_LayoutTextView[index].SetColor("WHITE");
                        }
                        this.m_Torch_UserName_LayoutTextView[index].SetEnable(true);
                        // The name line combines the display name from GetUserName(true) with the
                        // member's achievement count.
                        this.m_Torch_UserName_LayoutTextView[index].SetTextFormat(
                            true,
                            "TextFormat_Union_Torch_UserName",
                            this.m_WorkData.m_MemberList[index].GetUserName(true),
                            this.m_WorkData.m_MemberList[index].m_UserAchieveCount
                            );
                    }
                }
                else
                {
                    // 背景
                    this.m_Torch_StoneIconOff_LayoutImageView[index].Set_Enable_ParentAbsoluteEnable(true, true);

                    // 表面
                    this.m_Torch_StoneIconOn_LayoutImageView[index].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("torch_ico_x_on"), 3);
                    // Empty slots use UV index 3 on both icons and show only the unlit one.
                    this.m_Torch_StoneIconOn_LayoutImageView[index].SetEnable(false);
                    this.m_Torch_StoneIconOff_LayoutImageView[index].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("torch_ico_x"), 3);
                    this.m_Torch_StoneIconOff_LayoutImageView[index].SetEnable(true);

                    // Active
                    this.m_Torch_StoneIconActive_LayoutImageView[index].SetEnable(false);

                    // 演出アイコン
                    this.m_Torch_EfexIcon_LayoutImageView[index].SetEnable(leader_only_resouse_disp);
                    // Cleared after the first empty slot, so the effect icon appears at most once.
                    // With 12 members out of 20 and applicants waiting, only slot index 12
                    // (uni_ico_13) shows it, if IsExistMember is false there.
                    leader_only_resouse_disp = false;

                    // 名前
                    this.m_Torch_UserName_LayoutTextView[index].SetEnable(false);
                }
            }
        }


        // 参加登録する
        if (ComUser.MyUnionId >= 0)
        {
            // ギルドに入っているから参加できない
            this.m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            // Any union id of 0 or more means the user already belongs to a union, so neither join
            // button shows, even on another union's page.
            this.m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
        }
        else if (!ComTutorial.ChkTutoId(28))
        {
            // チュートリアルによってギルドに参加できない
            this.m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            // While ComTutorial.ChkTutoId(28) is false, both join buttons stay hidden as well.
            this.m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
        }
        else
        {
            // 応募ボタンの有無
            bool is_join_on = false;
            // Join shows only when no request is pending and the union has free space. Cancel
            // shows only while a request is pending. When there is no request and no space, both
            // stay hidden.
            if (!m_WorkData.m_IsJoinUnionRequestNow)
            {
                // Free space is decided by IsEmptyMemberSpace; a full union offers no join button.
                if (this.m_WorkData.IsEmptyMemberSpace())
                {
                    // Example: no pending request and 19 of 20 members gives join on. A pending
                    // request gives join off and cancel on.
                    is_join_on = true;
                }
            }

            // ボタン表示
            // 参加申し込みする
            if (is_join_on)
            {
                // Join and cancel are never shown at the same time.
                this.m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
            else
            {
                this.m_JoinOn_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            }

            // 参加申し込みしてる
            if (!(is_join_on) && m_WorkData.m_IsJoinUnionRequestNow)
            {
                // The extra !is_join_on test changes nothing here, since a pending request already
                // forces is_join_on false.
                this.m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
            else
            {
                this.m_JoinOff_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            }
        }

        // ギルマスかそうでないか
        // お知らせウィンドウ
        if (this.m_WorkData.m_IsLeader)
        {
            // Leader case: notice heading and notice text, plus an active write button. This is
            // checked before the own-union test.
            this.m_OsiraseRecruitWindow_LayoutAbsolute.SetEnable(true);
            this.m_OsiraseRecruitWindow_Write_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            this.m_OsiraseRecruitWindow_OsiraseTitle_LayoutImageView.SetEnable(true);
            this.m_OsiraseRecruitWindow_RecruitTitle_LayoutImageView.SetEnable(false);
            this.m_OsiraseRecruitWindow_Text_LayoutTextView.SetTextFormat(true, "TextFormat_Union_OsiraseText", m_WorkData.m_OsiraseText);
            this.m_OsiraseRecruitWindow_Text_LayoutTextView.SetEnable(true);
        }
        else if (this.m_WorkData.m_UnionId == ComUser.MyUnionId)
        {
            // Member of the viewed union who is not leader: the same notice content, but the write
            // button is fully disabled.
            this.m_OsiraseRecruitWindow_LayoutAbsolute.SetEnable(true);
            this.m_OsiraseRecruitWindow_Write_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            this.m_OsiraseRecruitWindow_OsiraseTitle_LayoutImageView.SetEnable(true);
            this.m_OsiraseRecruitWindow_RecruitTitle_LayoutImageView.SetEnable(false);
            this.m_OsiraseRecruitWindow_Text_LayoutTextView.SetTextFormat(true, "TextFormat_Union_OsiraseText", m_WorkData.m_OsiraseText);
            this.m_OsiraseRecruitWindow_Text_LayoutTextView.SetEnable(true);
        }
        else
        {
            // Outsider: recruit heading and recruit text instead. The panel itself is enabled in
            // all three branches.
            this.m_OsiraseRecruitWindow_LayoutAbsolute.SetEnable(true);
            this.m_OsiraseRecruitWindow_Write_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            this.m_OsiraseRecruitWindow_OsiraseTitle_LayoutImageView.SetEnable(false);
            this.m_OsiraseRecruitWindow_RecruitTitle_LayoutImageView.SetEnable(true);
            // The recruit format gets two extra false arguments that the notice format calls do
            // not pass.
            this.m_OsiraseRecruitWindow_Text_LayoutTextView.SetTextFormat(true, "TextFormat_Union_RecruitText", this.m_WorkData.m_RecruitText, false, false);
            this.m_OsiraseRecruitWindow_Text_LayoutTextView.SetEnable(true);
        }


        // ランキングウィンドウ
        {
            // Set only if at least one ranking line gets a ranked member.
            bool is_ranking_ok = false;

            // ランキング名
            List<UnionTool.MemberListIetm> copy_member_list = new List<UnionTool.MemberListIetm>();
            // The sort works on a copy, so m_MemberList keeps the order the torch slots depend on.
            for (int count = 0; count < this.m_WorkData.m_MemberList.Count; ++count)
            {
                // The copy holds the same member entries; only the list order differs.
                copy_member_list.Add(this.m_WorkData.m_MemberList[count]);
            }
            // Members with an EventRank of 0 or above come first in ascending rank, and negative
            // ranks go last. Equal ranks are ordered by descending m_UserId; the difference is
            // cast to int, so ids far apart can wrap and flip the sign.
            copy_member_list.Sort((UnionTool.MemberListIetm a_item_test, UnionTool.MemberListIetm a_item_target) =>
                {
                    // Ranked members sort before unranked ones, whatever their rank values.
                    if (a_item_test.m_MemberData_EventRank < 0 && a_item_target.m_MemberData_EventRank >= 0)
                    {
                        return 1;
                    }
                    if (a_item_test.m_MemberData_EventRank >= 0 && a_item_target.m_MemberData_EventRank < 0)
                    {
                        return -1;
                    }

                    // Among ranked members, a lower EventRank comes first, so rank 0 leads.
                    if (a_item_test.m_MemberData_EventRank > a_item_target.m_MemberData_EventRank)
                    {
                        return 1;
                    }
                    else if (a_item_test.m_MemberData_EventRank < a_item_target.m_MemberData_EventRank)
                    {
                        return -1;
                    }
                    else
                    {
                        return (int)(a_item_target.m_UserId - a_item_test.m_UserId);
                    }
                });
            // Only ranked members fill the three lines. The panel as a whole is shown only if at
            // least one line was filled.
            for (int ranking_num = 0; ranking_num < m_Ranking_LayoutTextView.Length; ++ranking_num)
            {

                // With fewer than three members, the missing lines show --- and stay disabled.
                if (ranking_num < copy_member_list.Count)
                {
                    if (copy_member_list[ranking_num].m_MemberData_EventRank >= 0)
                    {
                        m_Ranking_LayoutTextView[ranking_num].SetEnable(true);
                        // A ranking line shows the member's display name and
                        // m_MemberData_FindCount, not the rank value.
                        m_Ranking_LayoutTextView[ranking_num].SetTextFormat(true, "TextFormat_Union_Ranking", copy_member_list[ranking_num].GetUserName(true), copy_member_list[ranking_num].m_MemberData_FindCount);
                        is_ranking_ok = true;
                    }
                    else
                    {
                        this.m_Ranking_LayoutTextView[ranking_num].SetEnable(false);
                        this.m_Ranking_LayoutTextView[ranking_num].SetTextFormat(true, "---");
                    }
                }
                else
                {
                    this.m_Ranking_LayoutTextView[ranking_num].SetEnable(false);
                    this.m_Ranking_LayoutTextView[ranking_num].SetTextFormat(true, "---");
                }
            }

            // ランキング表示ならランキングを表示
            if (is_ranking_ok)
            {
                // The panel is hidden when no member is ranked, even if the lines hold ---.
                this.m_Ranking_LayoutAbsolute.SetEnable(true);
            }
            else
            {
                // A union with no members, or none with a rank of 0 or more, hides the whole
                // panel.
                this.m_Ranking_LayoutAbsolute.SetEnable(false);
            }
        }


        // 戻るボタン
        if (this.m_LayoutData_ReturnButton != null)
        {
            // 更新
            this.m_LayoutData_ReturnButton.SetDisp(true);
        }
    }


    // ギルドBBSボタン
    private void cbButtonBbs()
    {
        // The new-post flag is cleared locally before the BBS request is sent, so the mark goes
        // away at the next SetDisp.
        this.m_WorkData.m_IsBbsNotice = false;
        // The request carries the id of the union being viewed, which can differ from the user's
        // own union.
        this.m_CallBack.Req_Bbs(this.m_WorkData.m_UnionId);
    }

    // ギルド検索
    private void cbButtonSearch()
    {
        // Search takes no union id; the callback decides what to search.
        this.m_CallBack.Req_Search();
    }

    // メンバーリスト
    private void cbButtonMemberList()
    {
        // This callback is not wired to any button created here.
        this.m_CallBack.Req_MemberList(this.m_WorkData.m_UnionId);
    }

    // オプション
    private void cbButtonOption()
    {
        // The option request passes the viewed union id. SetDisp keeps the button inactive for
        // anyone who is not leader.
        this.m_CallBack.Req_Option(this.m_WorkData.m_UnionId);
    }

    // 参加登録する
    private void cbButtonJoinOn()
    {
        // The join request passes the union id and m_UnionName exactly as stored, without the
        // empty-string substitution SetDisp uses for display.
        this.m_CallBack.Req_JoinOn(this.m_WorkData.m_UnionId, this.m_WorkData.m_UnionName);
    }

    // 参加登録を解除する
    private void cbButtonJoinOff()
    {
        // The cancel request carries the same id and name pair as the join request.
        this.m_CallBack.Req_JoinOff(this.m_WorkData.m_UnionId, this.m_WorkData.m_UnionName);
    }

    // ギルドお知らせ
    private void cbButtonOsirase()
    {
        // The notice request carries no union id, unlike the other requests.
        this.m_CallBack.Req_Osirase();
    }

    // 通知
    private void cbButtonApplyWaitList()
    {
        // 効果音を通知
        this.m_CallBack.Req_PlaySound(new CallBackSoundData(ComSound.eSeList.MAP_TOUCH));

        // 実行
        this.m_CallBack.Req_ApplyWaitList(this.m_WorkData.m_UnionId);
    }

}
