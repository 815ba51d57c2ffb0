/*
 * Runs a village development-result sequence and, separately, a store-review prompt, both as state
 * machines advanced once per call. In VillageRepDevMain.ContMain a pending StepReq takes effect,
 * the step frame counter m_CntStep is reset, and the step handler runs. The usual path is
 * INIT_START, then WAIT_RECEIVE when a material request is needed, then CONT_MENU_MAIN for the
 * reward window, then either the all-developed animation and completion-reward windows or straight
 * to EXIT_ALL, which hands the scene back to the map. Reward tables are filled from outside
 * through SetItemData and SetCompItemData, with -1 in the KIND column marking an empty row.
 * VillageReview uses the same request-and-counter pattern, and VillageNetReview only supplies its
 * request action.
 */
using UnityEngine;

// 開発終了処理
public class VillageRepDevMain
{
    /// <summary>
    /// Steps for ContMain; handlers set StepReq, and the switch happens at the start of the next
    /// ContMain call.
    /// </summary>
    public enum	eStep
    {
        INIT_START = 0,
        WAIT_RECEIVE,
        CONT_MENU_MAIN,
        CONT_ALL_DEVELOP_ANIME,				//毎朝レベルアップ時
        CONT_ALL_DEVELOP_MSG,				//毎朝レベルアップ時
        EXIT_ALL,
        NUM,
    };

    // メニュー選択用のステップ
    private enum eRewardListItem
    {
        KIND = 0,	///<報酬種類
        MASTER_ID,	///<報酬ID
        REWARD_NUM,	///<報酬値
        NUM,
    }
    /// <summary>
    /// Row count of both reward tables; once all 10 rows are taken, SetItemData stores nothing
    /// more.
    /// </summary>
    private const int GET_ITEM_LIST_MAX = 10;

    // ローカル変数
    private VillageMain m_Main;
    private VillageMapMain m_MapMain;
    private VillageRepNetGetMaterial m_NetGetMaterial;
    private VillageDevDisp2DComp m_Disp2DComp;
    private eStep m_Step = eStep.INIT_START;		// 外部操作用
    /// <summary>
    /// Target step; ContMain copies it into m_Step when the two differ.
    /// </summary>
    private eStep m_StepReq = eStep.INIT_START;		// 外部操作用
    /// <summary>
    /// Frame counter within the current step, set to -1 on every step change; handlers treat 0 as
    /// their first frame.
    /// </summary>
    private int m_CntStep = -1;
    /// <summary>
    /// Lets ChkButtonInput recheck the reward table; cleared when a recheck finds new rewards, set
    /// again when the window reopens.
    /// </summary>
    private bool m_RewardWinChk = true;

    /// <summary>
    /// Rows of [KIND, MASTER_ID, REWARD_NUM]; only the KIND column is tested for the empty marker
    /// -1.
    /// </summary>
    private int[,] m_GetRewardList;
    /// <summary>
    /// Completion rewards, same layout; SetCompItemData merges rows with matching kind and master
    /// ID.
    /// </summary>
    private int[,] m_GetCompRewardList;
    /// <summary>
    /// Number of completion-reward windows opened so far; it equals the row index while that row's
    /// window is still unopened.
    /// </summary>
    private int m_GetCOmpRewardCnt = 0;
    private int m_AddMoney = 0;
    private int m_AddMaterial = 0;
    private int m_AddMagStone = 0;
    private int m_RewardIndex = 0;


    // プロパティ
    public eStep Step { get { return m_Step; } set { m_Step = value; } }
    public eStep StepReq { get { return m_StepReq; } set { m_StepReq = value; } }
    public int[,] GetRewardList { get { return m_GetRewardList; } set { m_GetRewardList = value; } }
    public int[,] GetCompRewardList { get { return m_GetCompRewardList; } set { m_GetCompRewardList = value; } }
    public int AddMoney { get { return m_AddMoney; } set { m_AddMoney = value; } }
    public int AddMaterial { get { return m_AddMaterial; } set { m_AddMaterial = value; } }
    public int AddMagStone { get { return m_AddMagStone; } set { m_AddMagStone = value; } }

    
    // 初期化
    public VillageRepDevMain(VillageMain parent)
    {
        // Shares the parent's map controller; the reward arrays below start zero-filled, and zero
        // is not the -1 empty marker, so the Clear methods must run before the tables are read.
        m_Main = parent;
        m_MapMain = m_Main.MapMain;
        m_NetGetMaterial = new VillageRepNetGetMaterial(m_Main, this);
        m_Disp2DComp = new VillageDevDisp2DComp();
        m_GetRewardList = new int[GET_ITEM_LIST_MAX, (int)eRewardListItem.NUM];
        m_GetCompRewardList = new int[GET_ITEM_LIST_MAX, (int)eRewardListItem.NUM];
    }

    // 外部シーン切り替え後処理
    public void ContChangeScene()
    {
        // The display object is dropped here, so the animation step and ContExitWait, which both
        // use it, must not run after this call.
        m_Disp2DComp.ContChangeScene();
        m_Disp2DComp = null;
    }

    // 更新
    public void ContMain()
    {
        //=========================
        // ステップを設定
        if(Step != StepReq)
        {
            // Reset to -1 so the new step's handler sees a count of 0 on its first frame.
            Step = StepReq;
            m_CntStep = -1;
        }
        Utility.AddCount(ref m_CntStep);

        //=========================
        // 中身のインナーシーン
        switch(Step)
        {
            // 情報読みとり待ち用
            case eStep.INIT_START:
                InitStart();
                break;
            case eStep.WAIT_RECEIVE:
                ContWaitReceive();
                break;
            case eStep.CONT_MENU_MAIN:
                ContMenuMain();
                break;

            // 建築物のアニメ再生
            case eStep.CONT_ALL_DEVELOP_ANIME:
                ContAllDevelopAnime();
                break;
            case eStep.CONT_ALL_DEVELOP_MSG:
                ContAllDevelopMsg();
                break;

            // 終了用
            case eStep.EXIT_ALL:
                ContExitWait();
                break;
        }

        //=========================
        // 後続処理
        m_MapMain.MapDisp2D.ForbidTouch = true;
        m_MapMain.MapDisp2D.ContMain(true);
    }

    // 初期化開始
    private void InitStart()
    {
        // REP_SCALE_DEV, or rewards already queued, goes straight to the window; otherwise the
        // material request in WAIT_RECEIVE runs first.
        if (m_Main.VilScene == VillageMain.eVilScene.REP_SCALE_DEV)
        {
            StepReq = eStep.CONT_MENU_MAIN;
        }
        else
        {
            if (IsGetReward() == true)
            {
                StepReq = eStep.CONT_MENU_MAIN;
            }
            else
            {
                StepReq = eStep.WAIT_RECEIVE;
            }
        }

        m_RewardIndex = 0;
        m_RewardWinChk = true;

        // モデルを有効にする
        m_Main.SetModelDisp(true);

        // ヘッダーの情報をリセット
        m_Main.MapMain.MapDisp2D.ResetHeaderText();
    }


    // ウインドウを開く
    private void InitWindow()
    {
        int SM_ID;
        string param_txt = string.Empty;

        // With no queued rewards outside REP_SCALE_DEV, the repair result text is shown instead of
        // the reward list.
        if (m_Main.VilScene == VillageMain.eVilScene.REP_SCALE_DEV || IsGetReward() == true)
        {
            //=========================
            // 達成報酬の処理
            int event_reward_num = 0;		//イベント報酬の処理

            // First pass counts filled rows so the display array below has exactly that length.
            for (int idx = 0; idx < GET_ITEM_LIST_MAX; idx++)
            {
                if (m_GetRewardList[idx, 0] != -1)
                    event_reward_num++;
            }

            // イベント報酬が1つでも存在
            if (event_reward_num > 0)
            {
                // 報酬表示情報の格納
                ComRewardData[] rewardData = new ComRewardData[event_reward_num];
                int setIdx = 0;
                // Second pass copies each filled row and empties it, so a later IsGetReward result
                // of true means rewards were added after this window opened.
                for (int idx = 0; idx < GET_ITEM_LIST_MAX; idx++)
                {
                    if (m_GetRewardList[idx, 0] != -1)
                    {
                        // イベント報酬
                        rewardData[setIdx] = new ComRewardData();
                        rewardData[setIdx].SetData(m_GetRewardList[idx, 0], m_GetRewardList[idx, 1], m_GetRewardList[idx, 2]);

                        // リセット
                        m_GetRewardList[idx, 0] = -1;
                        
                        setIdx++;
                    }
                }

				// ウインドウ表示
				if (ComTutorial.ChkTutoId(14) )
				{
	                // The rows were already emptied above, so when ChkTutoId(14) is false these
	                // rewards are not shown now or later.
	                m_MapMain.MapDisp2D.SetWindowOpen(rewardData);
				}
            }
        }
        else
        {
            // 修理報酬の表示
            SM_ID = 235;

            // Each line is added only when positive; for example material 3 and money 0 give one
            // material line ending in a newline.
            if (m_AddMaterial > 0)
                param_txt = param_txt + ComMessage.GetText(ComMessage.eMesData.COMMON, 14, m_AddMaterial.ToString()) + "\n";
            if (m_AddMoney > 0)
                param_txt = param_txt + ComMessage.GetText(ComMessage.eMesData.COMMON, 15, m_AddMoney.ToString()) + "\n";

            //ウインドウを開く
            ComAlart.SetNormalSMWindowClose(SM_ID, param_txt);
            ComSound.PlaySe(ComSound.eSeList.WINDOW_GLAD);
        }
    }

    // 終了ウエイト
    private void ContExitWait()
    {
        // Step and request are set directly to INIT_START with the counter at -1, so the next time
        // this controller runs it starts from InitStart.
        m_Main.NetMapReq = true; //書いてなくて日付をリセットできなかった。
        // 後片しまつ
        m_Disp2DComp.SetFinish();
        // シーン
        Step = eStep.INIT_START;
        StepReq = eStep.INIT_START;
        m_CntStep = -1;
        // 表示オフ
        m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
    }

    // メニュー選択
    private void ContMenuMain()
    {
        // ウィンドウ表示
        if (m_CntStep == 0)
        {
            // 新メニューを開く
            InitWindow();
            // First frame opens the window and re-arms the recheck; every later frame goes to
            // ChkButtonInput.
            m_RewardWinChk = true;
            if (Fader.ChkFadeOut())
                Fader.StartFadeIn();
        }
        else
        {
            // 入力受付
            ChkButtonInput();
        }
    }


    // 戻る
    // 大回りで一番初めから、作りなおす
    private void ChkButtonInput()
    {
        // 画面の入力を無効にする
        m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;


		// The reward recheck runs at most once per window opening. After it, this method does
		// nothing until the window is opened again.
		if (m_RewardWinChk == true)
		{
			// 次のウィンドウが出るかどうか
			// 報酬チェック
	        if (IsGetReward() == true)
	        {
	            // Rewinding the counter below 0 lets ContMenuMain reach its count-0 branch again,
	            // which reopens the window for the new rewards.
	            m_CntStep = -2;// 後続での処理をできるようにする。
	            m_RewardWinChk = false;
	        }
			// すべて開発チェックして、終了するかどうか
	        else if (m_MapMain.ChkDevelopAll() == true)
	        {
	            // 開発演出へ
	            StepReq = eStep.CONT_ALL_DEVELOP_ANIME;
	        }
	        else
	        {
	            // No new rewards and not every building developed: the sequence ends.
	            StepReq = eStep.EXIT_ALL;
	        }
		}
    }
    // すべての開発演出の再生
    private void ContAllDevelopAnime()
    {
        // ウィンドウ表示
        if (m_CntStep == 0)
        {
            // First frame starts the animation; ContMain is polled every frame, the first
            // included, and false means it has finished.
            m_Disp2DComp.InitStart();
			ComSound.PlaySe(ComSound.eSeList.WINDOW_GLAD);
        }

        // 終了判定
        if (m_Disp2DComp.ContMain() == false)
        {
            StepReq = eStep.CONT_ALL_DEVELOP_MSG;
        }


        // 画面の入力を無効にする
        m_MapMain.MapDisp2D.ForbidTouch = true;
        m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;
    }
    /// <summary>
    /// Counts 1 to 3 each show one completion-reward window for rows 0 to 2, count 4 starts the
    /// drama, and later counts wait for it to end before exiting. For example, with rows 0 and 1
    /// filled, count 1 opens row 0 and holds until OK, count 2 does the same for row 1, count 3
    /// finds row 2 empty and moves on, and count 4 starts the drama.
    /// </summary>
    private void ContAllDevelopMsg()
    {
        if (m_CntStep == 0)
        {
            // Reset once per visit so the row checks below start from row 0.
            m_GetCOmpRewardCnt = 0;
        }



        //開発が終了したことを報告するウィンドウ
        if (m_CntStep == 1)
        {
		    // Only row 0 is checked here; no rows past index 2 are shown by this method.
		    if (IsGetCompReward(0) == true)
		    {
				if( m_GetCOmpRewardCnt == 0 )
				{
                    // 報酬表示情報の格納
					int kind = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.KIND];
					int master_id = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.MASTER_ID];
					int num = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.REWARD_NUM];
					string name = ImageIdPurser.Instance.GetRewardInfoToName(kind, master_id);
					string reward = num.ToString();
	                ComAlart.SetRewardSMWindowOk( kind, master_id, 279);
	                ComAlart.SetHeaderText( 278 );
	                ComAlart.SetText(ComAlart.eText.ITEM_NAME, 725, name, reward);
					ComAlart.SetOpenWindowSe( 35 );
					
					// Marks row 0's window as opened, so later frames at this count poll for the
					// button.
					m_GetCOmpRewardCnt++;
				}
				else
				{
	                // 入力チェック
	                ComAlart.eButton buttonType = ComAlart.GetInputButton();
	                switch (buttonType)
	                {
	                    case ComAlart.eButton.OK:
	                        // Returning skips the decrement below, so the counter advances to the
	                        // next row's check.
	                        return;

	                    default:
		                    break;
	                }
	
				}
			
				// Undoes the frame's advance so the counter stays on this value until OK is
				// pressed.
				m_CntStep--;
				
		    }
		}
        else if (m_CntStep == 2)
        {
		    // Same hold-until-OK pattern as count 1, for row 1.
		    if (IsGetCompReward(1) == true)
		    {
				if( m_GetCOmpRewardCnt == 1 )
				{
                    // 報酬表示情報の格納
					int kind = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.KIND];
					int master_id = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.MASTER_ID];
					int num = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.REWARD_NUM];
					string name = ImageIdPurser.Instance.GetRewardInfoToName(kind, master_id);
					string reward = num.ToString();
	                ComAlart.SetRewardSMWindowOk(kind, master_id, 279);
	                ComAlart.SetHeaderText( 278 );
	                ComAlart.SetText(ComAlart.eText.ITEM_NAME, 725, name , reward);
					ComAlart.SetOpenWindowSe( 35 );
					
					m_GetCOmpRewardCnt++;
				}
				else
				{
	                // 入力チェック
	                ComAlart.eButton buttonType = ComAlart.GetInputButton();
	                switch (buttonType)
	                {
	                    case ComAlart.eButton.OK:
	                        return;

	                    default:
		                    break;
	                }
				}

				m_CntStep--;

		    }
		}
        else if (m_CntStep == 3)
        {
		    // Same hold-until-OK pattern as count 1, for row 2.
		    if (IsGetCompReward(2) == true)
		    {
				if( m_GetCOmpRewardCnt == 2 )
				{
                    // 報酬表示情報の格納
					int kind = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.KIND];
					int master_id = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.MASTER_ID];
					int num = m_GetCompRewardList[m_GetCOmpRewardCnt,(int)eRewardListItem.REWARD_NUM];
					string name = ImageIdPurser.Instance.GetRewardInfoToName(kind, master_id);
					string reward = num.ToString();
	                ComAlart.SetRewardSMWindowOk(kind, master_id, 279);
	                ComAlart.SetHeaderText( 278 );
	                ComAlart.SetText(ComAlart.eText.ITEM_NAME, 725, name , reward);
					ComAlart.SetOpenWindowSe( 35 );

					m_GetCOmpRewardCnt++;
				}
				else
				{
	                // 入力チェック
	                ComAlart.eButton buttonType = ComAlart.GetInputButton();
	                switch (buttonType)
	                {
	                    case ComAlart.eButton.OK:
	                        return;

	                    default:
		                    break;
	                }
				}

				m_CntStep--;
		    }
		}
        else if (m_CntStep == 4)
        {
			// Started once at count 4; later counts fall through to the end check below.
			ComDrama.DramaStart("01_01_630",false,null,Render2DManager.eLayer.CEN_TOP);
        }
        else if (ComDrama.IsDramaPlayEnd() == true)
        {
			// The drama is reset before the exit step is requested.
			ComDrama.DramaReset();
            StepReq = eStep.EXIT_ALL;
        }



        // 画面の入力を無効にする
        m_MapMain.MapDisp2D.ForbidTouch = true;
        m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;
    }
    // 情報受信ウエイト
    private void ContWaitReceive()
    {
        // ネットワーク
        if (m_CntStep == 0)
        {
            // Sent once, on the first frame, with the map's sub input position.
            m_NetGetMaterial.Request(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
        }

        // Polled every frame; failure and error both go to the same error page with the request's
        // result code and message.
        if (m_NetGetMaterial.ChkSuccess() == true)
            StepReq = eStep.CONT_MENU_MAIN;
        else if (m_NetGetMaterial.ChkFailed() == true)
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetMaterial.ResultCode, m_NetGetMaterial.ErrorMessage, true);
        else if (m_NetGetMaterial.ChkError() == true)
            SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetMaterial.ResultCode, m_NetGetMaterial.ErrorMessage, true);
    }



    // 報酬セット
    public void SetItemDataClear()
    {
        // Every row becomes empty, so IsGetReward returns false until SetItemData adds a row.
        for (int i = 0; i < GET_ITEM_LIST_MAX; i++)
        {
            m_GetRewardList[i, (int)eRewardListItem.KIND] = -1;
            m_GetRewardList[i, (int)eRewardListItem.MASTER_ID] = -1;
            m_GetRewardList[i, (int)eRewardListItem.REWARD_NUM] = -1;
        }
    }

    // 報酬セット
    public void SetItemData(int kind, int master_id, int reward_num)
    {
        // Fills the first empty row; equal rewards take separate rows, and with all 10 rows full
        // the call has no effect.
        for (int i = 0; i < GET_ITEM_LIST_MAX; i++)
        {
            if (m_GetRewardList[i, (int)eRewardListItem.KIND] == -1)
            {
                m_GetRewardList[i, (int)eRewardListItem.KIND] = kind;
                m_GetRewardList[i, (int)eRewardListItem.MASTER_ID] = master_id;
                m_GetRewardList[i, (int)eRewardListItem.REWARD_NUM] = reward_num;
                break;
            }
        }

    }

    // 全部終わったかどうかのチェック用
    private bool IsGetReward()
    {
        // True if any row has a KIND other than -1; an all-empty table gives false.
        bool flg = false;
        for (int i = 0; i < GET_ITEM_LIST_MAX; i++)
        {
            if (m_GetRewardList[i, (int)eRewardListItem.KIND ] != -1)
            {
                flg = true;
                break;
            }
        }
        return flg;
    }

    //--------------------------------------------






    // 完了報酬セット
    public void SetCompItemDataClear()
    {
        // Every row becomes empty, so IsGetCompReward returns false until SetCompItemData adds a
        // row.
        for (int i = 0; i < GET_ITEM_LIST_MAX; i++)
        {
            m_GetCompRewardList[i, (int)eRewardListItem.KIND] = -1;
            m_GetCompRewardList[i, (int)eRewardListItem.MASTER_ID] = -1;
            m_GetCompRewardList[i, (int)eRewardListItem.REWARD_NUM] = -1;
        }
    }

    // 完了報酬セット
    public void SetCompItemData(int kind, int master_id, int reward_num)
    {
        // Either adds to an existing row or takes the first empty one; for example (2, 5, 10) then
        // (2, 5, 3) leave one row holding 13.
        int i;
        bool newIn = true;
        for (i = 0; i < GET_ITEM_LIST_MAX; i++ )
        {
            // 既に存在するかどうか(同じ報酬IDがある場合には数を足してしまう)
            if( m_GetCompRewardList[i, (int)eRewardListItem.KIND] == kind &&
                m_GetCompRewardList[i, (int)eRewardListItem.MASTER_ID] == master_id)
            {
                m_GetCompRewardList[i, (int)eRewardListItem.REWARD_NUM] += reward_num;
                newIn = false;
                break;
            }
        }
        // Only reached when no row matched; with all 10 rows full the reward is dropped.
        if( newIn == true )
        {
            // 新規追加
            for (i = 0; i < GET_ITEM_LIST_MAX; i++)
            {
                if (m_GetCompRewardList[i, (int)eRewardListItem.KIND] == -1)
                {
                    m_GetCompRewardList[i, (int)eRewardListItem.KIND] = kind;
                    m_GetCompRewardList[i, (int)eRewardListItem.MASTER_ID] = master_id;
                    m_GetCompRewardList[i, (int)eRewardListItem.REWARD_NUM] = reward_num;
                    break;
                }
            }
        }
    }

    // 全部終わったかどうかのチェック用
    private bool IsGetCompReward( int no = -1 )
    {
        // With no = -1 any row counts; otherwise only row no is tested, so no = 1 checks row 1
        // alone and an index outside 0 to 9 returns false.
        bool flg = false;
        for (int i = 0; i < GET_ITEM_LIST_MAX; i++)
        {
            if( no == -1 || no  == i )
            { 
                if (m_GetCompRewardList[i, (int)eRewardListItem.KIND] != -1)
                {
                    flg = true;
                    break;
                }
            }
        }
        return flg;
    }

    /// <summary>
    /// デバッグ用のGUI設定
    /// </summary>
    public void ContGuiMain()
    {
    }
}

/// <summary>
/// Builds the review registration action from the common server URL; results are read by the caller
/// through ChkSuccess, ChkFailed and ChkError.
/// </summary>
public class VillageNetReview : NetBase
{
    /// <summary>
    /// リクエスト送信
    /// args null
    /// </summary>
    protected override void DoRequest(params object[] args)
    {
		string url = HttpAdrData.GetCommonUrl();
        SetAction(url + "Review/registReview");
    }
    
    /// <summary>
    /// 受信成功
    /// </summary>
    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
    }

    /// <summary>
    /// サーバーからのエラー
    /// </summary>
    protected override void DoDidError(LitJson.JsonData jdata)
    {
    }

    /// <summary>
    /// 受信失敗
    /// </summary>
    protected override void DoDidFailure()
    {
    }
}

/// <summary>
/// Decides whether to ask for a store review, sends the registration on agreement, then opens the
/// store page; ContMain returns true once the flow is finished or skipped.
/// </summary>
public class VillageReview 
{
	private VillageNetReview m_NetReview;

    // メインのステップ
    private enum eMainStep
    {
        INIT_START = 0,

        SET_WINDOW_START,
        WAIT_WINDOW,
        CONT_CANCEL,    //キャンセルの場合

        CONT_REVIEW_START,
        WAIT_ACCESS,		//アクセス中

        CONT_REVIEW_JUMP,	//外部リンクを開く

        CONT_NET_ERROR,
        END_ALL,

        NUM,
    };

    // ローカル変数
    private eMainStep m_MainStep = eMainStep.INIT_START;		// 外部操作用
    private eMainStep m_MainStepReq = eMainStep.INIT_START;	// 外部操作用
    private int m_CntMainStep = -1;

    public VillageReview()
    {

    }
    
    /// <summary>
    /// Restarts the flow from InitStart; without it, ContMain keeps returning true from END_ALL.
    /// </summary>
    public void SetReset()
    {
        m_MainStep = eMainStep.INIT_START;
        m_MainStepReq = eMainStep.INIT_START;
        m_CntMainStep = -1;
    }

    private void SetMainStepReq( eMainStep step )
    {
        m_MainStepReq = step;
    }


    /// <summary>
    /// Returns false while the flow is in progress and true when it is skipped or finished.
    /// </summary>
    public bool ContMain()
    {
        // PCの時にはオンにならない。
        if (AppEnv.ChkPhone() == false)
            return true;

	    // Returns before any step is advanced, so the flow stays where it was.
	    if (HttpAdrData.ChkAccessApple() == true)
            return true;
            

        //=========================
        // ステップを設定
        if (m_MainStep != m_MainStepReq)
        {
            m_MainStep = m_MainStepReq;
            m_CntMainStep = -1;
        }
        Utility.AddCount(ref m_CntMainStep);

        // 本当に報告していいかどうかの選択
        switch (m_MainStep)
        {
            case eMainStep.INIT_START:
                InitStart();
                break;
            case eMainStep.SET_WINDOW_START:
                if (AppEnv.ChkIos() == true)
                {
                    ComAlart.SetNormalSMWindowYesNo(1309);
                }
                else
                {
                    ComAlart.SetNormalSMWindowYesNo(1310);
                }
                // Moves by enum order to WAIT_WINDOW, so the enum's order must match the flow.
                SetMainStepReq((eMainStep)((int)m_MainStep + 1));
                break;
            case eMainStep.WAIT_WINDOW:
                {
                    ComAlart.eButton type = ComAlart.GetInputButton();
                    switch (type)
                    {
                        case ComAlart.eButton.DECIDE:
                            SetMainStepReq(eMainStep.CONT_REVIEW_START);
                            break;
                        case ComAlart.eButton.CANCEL:
                            SetMainStepReq(eMainStep.CONT_CANCEL);
                            break;
                        default:
                            break;
                    }
                }
                break;
            
            case eMainStep.CONT_CANCEL:
                // Counted cancels decide in InitStart whether the prompt shows again.
                ComOption.ReviewCancelNum++;
                SetMainStepReq(eMainStep.END_ALL);
                break;
//----
            case eMainStep.CONT_REVIEW_START:
                m_NetReview = new VillageNetReview();
                m_NetReview.Request();
                // By enum order this goes to WAIT_ACCESS, which polls the request created here.
                SetMainStepReq((eMainStep)((int)m_MainStep + 1));
                break;
            case eMainStep.WAIT_ACCESS:
                if (m_NetReview.ChkSuccess() == true)
                {
                    // A value of 1 or more makes InitStart skip the prompt from then on.
                    ComOption.ReviewWriteVer = 1;
                    // By enum order this goes to CONT_REVIEW_JUMP, so the store page opens only
                    // after a successful registration.
                    SetMainStepReq((eMainStep)((int)m_MainStep + 1));
                }
                else if (m_NetReview.ChkFailed() == true || m_NetReview.ChkError() == true)
                {
                    SetMainStepReq(eMainStep.CONT_NET_ERROR);
                }
                break;
            case eMainStep.CONT_REVIEW_JUMP:
				// The store page is chosen by platform.
				if( AppEnv.ChkIos() )
				{
					ComUpdate.Instance.SetOpenBrowser( "https://itunes.apple.com/jp/app/id0000000000" );
				}
				else
				{
					ComUpdate.Instance.SetOpenBrowser( "https://play.google.com/store/apps/details?id=com.example.village" );
				}
                // 最後に
                SetMainStepReq(eMainStep.END_ALL);
                break;
//----
            case eMainStep.CONT_NET_ERROR:
                // First frame shows the error window; later frames wait for OK.
                if (m_CntMainStep == 0)
                {
                    ComAlart.SetNormalSSWindowOk(1311);
                }
                else
                {
                    ComAlart.eButton buttonType = ComAlart.GetInputButton();

                    switch (buttonType)
                    {
                        case ComAlart.eButton.OK:
                            SetMainStepReq(eMainStep.END_ALL);
                            break;
                    }
                }
                break;
            case eMainStep.END_ALL:
                // Options are saved on every call that reaches this step, so cancel and interval
                // counts persist.
                ComOption.ContSave();   
                return true;
        }

        return false;
    }

    /// <summary>
    /// The prompt is skipped when ComUser.ReviewReq is false, a review is recorded, or two or more
    /// cancels are counted. With no cancels it shows. With one cancel the interval count is raised
    /// and the prompt shows only when it reaches 1 or more, after which it resets; for example 0
    /// becomes 1, the prompt shows, and the count returns to 0.
    /// </summary>
    private void InitStart()
    {
        // レビューのまとめ
        bool start_ok = true;
        if (ComUser.ReviewReq == false)
        {
            //アプリ初回レビュー以外最初はスルー
            start_ok = false;
        }
        else
        {
            if (ComOption.ReviewWriteVer >= 1)
            {
                // アプリレビュー書いてます
                start_ok = false;
            }
			else {
				// 色々した後の状態
				// レビュー書く
				if (ComOption.ReviewCancelNum == 0)
				{
				
				}
				else 
				{
					// 1回キャンセルしてる
	                if (ComOption.ReviewCancelNum >= 2)
	                {
	                    // 2回キャンセルしている
	                    start_ok = false;
	                }
	                else
	                {
	                    // 1回キャンセルしている
	                    ComOption.ReviewIntervalNum++;
	                    if (ComOption.ReviewIntervalNum < 1)
	                    {
	                        // さらに、キャンセル後時間経過不足
	                        start_ok = false;
	                    }
	                    else
	                    {
	                        // リセット
	                        ComOption.ReviewIntervalNum = 0;
	                    }
	                }
				}
	        }
        }

        if (start_ok == true)
        {
            // By enum order INIT_START is followed by SET_WINDOW_START.
            SetMainStepReq((eMainStep)((int)m_MainStep + 1));
            
        }
        else
        {
            SetMainStepReq(eMainStep.END_ALL);
        }
    }

    
    public void ContGuiMain()
    {
    }
}
