/*
 * Runs the village screen where the player posts about an event to Twitter or Facebook and can
 * claim a reward for each service. ContMain is called every frame: it takes over the step
 * requested on the previous call, restarts the per-step counter, and runs that step's handler, and
 * handlers choose the next step through m_StepReq. The flow is asset wait, info fetch, then a
 * selection screen. From selection it branches to linking, message editing, posting, a reward
 * request and a result display, and these return either to selection or through a fresh info
 * fetch. m_CompBitFlag keeps each service's done state across those refreshes until Init clears
 * it, and ContGuiMain must be called alongside ContMain to drive the send window and link GUI.
 */
using UnityEngine;

public class VillageSnsMain {
	private const int MSG_WORD_MAX = 140;

	/// <summary>
	/// Screen states run by ContMain; NUM has no case in the step switch and only counts the
	/// states.
	/// </summary>
	private enum eStep {
		INIT = 0,
		WAIT_ASSET,
		NET_GET_INFO,
		CONT_NO_DATA,
		CONT_SELECT,
		CONT_POSTED,
		CONT_LINK,
		CONT_MESSAGE,
		CONT_TWETTER,
		CONT_FACEBOOK,
		NET_GET_REWARD,
		CONT_GET_REWARD,
		EXIT,
		
		NUM,
	}

	/// <summary>
	/// The values double as bit positions in m_CompBitFlag: TWITTER is bit 0 (value 1) and FACEBOOK
	/// is bit 1 (value 2).
	/// </summary>
	private enum eType {
		TWITTER = 0,
		FACEBOOK,
	}


	private VillageMain m_Main = null;
	/// <summary>
	/// The step whose handler runs on this call.
	/// </summary>
	private eStep m_Step = eStep.INIT;
	/// <summary>
	/// The requested step, copied into m_Step at the start of the next ContMain, so a change made
	/// by a handler takes effect one call later.
	/// </summary>
	private eStep m_StepReq = eStep.INIT;

	//Step制御用
	private int m_CntStep = -1;
	/// <summary>
	/// When true, ShowSendWindow fills the edit box from the server's default text instead of
	/// m_EditMessage.
	/// </summary>
	private bool m_SetDefaultMsg = true;

	private eType m_Type = eType.TWITTER;

	/// <summary>
	/// The text the player last typed, reused by the send window when m_SetDefaultMsg is false.
	/// </summary>
	private string m_EditMessage = string.Empty;
	/// <summary>
	/// The text actually posted; for Twitter it is the typed text plus the fixed text.
	/// </summary>
	private string m_SendMessage = string.Empty;

	private string m_AccountName = string.Empty;
	private string m_Password = string.Empty;

	private eType m_RegType = eType.TWITTER;

	/// <summary>
	/// Outcome of the current post: 0 while pending, then whatever OnTweet or OnFeed stores.
	/// </summary>
	private int m_SendResult = -1;

	//情報系
	private SnsInfo m_SnsInfo = null;

	/// <summary>
	/// One bit per eType marking a service as done; set from server counts or a granted reward,
	/// cleared only by Init.
	/// </summary>
	private int m_CompBitFlag = 0;
	/// <summary>
	/// Picks the success or no-reward message in ContGetReward.
	/// </summary>
	private bool m_GetReward = false;

	/// <summary>
	/// Sub-phase inside ContTwitter and ContFacebook; both set it to 1 on their entry call.
	/// </summary>
	private int m_SubStep = 0;

	//2D
	private VillageSnsLinkMain m_LinkMain = null;

	private VillageSnsDisp2DMain m_Disp2DMain = null;
	private VillageSnsDisp2DSend m_Disp2DSend = null;

	//通信関連
	private VillageSnsNetGetInfo m_NetSnsInfo = null;
	private VillageSnsNetGetReward m_NetSnsReward = null;

	//================================================================================
	//================================================================================
	// メソッド
	//================================================================================
	//================================================================================

	//--------------------------------------------------------------------------------
	//　コンストラクタ
	//--------------------------------------------------------------------------------
	public VillageSnsMain(VillageMain main) {
		// All parts are built once here and kept until ContChangeScene releases them.
		m_Main = main;

		//----------------------------------------
		// 各パーツの初期化
		//----------------------------------------
		//Link
		m_LinkMain = new VillageSnsLinkMain(main);

		//Disp2D
		m_Disp2DMain = new VillageSnsDisp2DMain(m_Main.TouchMgr, Render2DManager.eLayer.BOT_CEN);
		// The send window sits on CEN_TOP, the layer Init also gives the alert windows, while the
		// main window is on BOT_CEN.
		m_Disp2DSend = new VillageSnsDisp2DSend(m_Main.TouchMgr, Render2DManager.eLayer.CEN_TOP);

		//通信系の初期化
		m_NetSnsInfo = new VillageSnsNetGetInfo();
		m_NetSnsReward = new VillageSnsNetGetReward();
	}
	
	//--------------------------------------------------------------------------------
	//　終了化メソッド
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	public void ContChangeScene() {
		//----------------------------------------
		// 各パーツの終了化
		//----------------------------------------

		//Link
		m_LinkMain.ContChangeScene();
		// Each drawing part is told to end before its reference is dropped; the network objects
		// are only released.
		m_LinkMain = null;

		//Disp2D
		m_Disp2DSend.ContChangeScene();
		m_Disp2DSend = null;

		m_Disp2DMain.ContChangeScene();
		m_Disp2DMain = null;

		//通信系の終了化
		m_NetSnsInfo = null;
		m_NetSnsReward = null;
	}
	
	//--------------------------------------------------------------------------------
	//　制御処理
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	public void ContMain() {
		//----------------------------------------
		//ステップ切り替わった時に制御用変数を初期化
		//----------------------------------------
		if(m_Step != m_StepReq) {
			// A new request is taken over here and the counter restarts at -1, so after the add
			// below the handler sees 0 on its first call and uses that as its entry action.
			m_Step = m_StepReq;
			m_CntStep = -1;
		}
		Utility.AddCount(ref m_CntStep, 1);

		//----------------------------------------
		// 各ステップ処理
		//----------------------------------------
		switch(m_Step) {
			case eStep.INIT:
				Init();
				break;
			case eStep.WAIT_ASSET:
				WaitAsset();
				break;
			case eStep.NET_GET_INFO:
				NetGetInfo();
				break;
			case eStep.CONT_NO_DATA:
				ContNoData();
				break;
			case eStep.CONT_SELECT:
				ContSelect();
				break;
			case eStep.CONT_POSTED:
				ContPosted();
				break;
			case eStep.CONT_LINK:
				ContLink();
				break;
			case eStep.CONT_MESSAGE:
				ContMessage();
				break;
			case eStep.CONT_TWETTER:
				ContTwitter();
				break;
			case eStep.CONT_FACEBOOK:
				ContFacebook();
				break;
			case eStep.NET_GET_REWARD:
				NetGetReward();
				break;
			case eStep.CONT_GET_REWARD:
				ContGetReward();
				break;
			case eStep.EXIT:
				Exit();
				break;
		}

		//マップ移動禁止
		m_Main.MapModel.ForbidInput = true;
		// Together with the line above and the touch flag below, this runs after every step
		// handler, so the map stays locked for every call while this screen runs, including the
		// Exit call.
		m_Main.MapModel.ForbidZoom = true;
		m_Main.MapMain.MapDisp2D.ForbidTouch = true;

		//マップコンテンツ制御
		m_Main.MapMain.MapDisp2D.ContMain( true );

		//全体の描画処理
		if(m_Disp2DMain != null) { m_Disp2DMain.ContMain(); }
	}

	//--------------------------------------------------------------------------------
	//　初期化
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void Init() {
		// Runs once per visit: starts loading the main window, moves alerts to CEN_TOP and clears
		// completion, reward and default-text state left from an earlier visit.
		m_Disp2DMain.InitStart();

		ComDisp2DAlart.SetLayer(Render2DManager.eLayer.CEN_TOP);

		m_CompBitFlag = 0;
		m_GetReward		= false;
		m_SetDefaultMsg = true;

		m_StepReq = eStep.WAIT_ASSET;
	}

	//--------------------------------------------------------------------------------
	//　アセット待ち
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void WaitAsset() {
		// Polled each call until the main window's assets are ready.
		if(m_Disp2DMain.IsLoaded == true) {
			m_StepReq = eStep.NET_GET_INFO;
		}
	}

	//--------------------------------------------------------------------------------
	//　情報送受信
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void NetGetInfo() {
		//送信
		if(m_CntStep == 0) {
			// Info is cleared and the request is sent only on the entry call; later calls just
			// poll for the outcome.
			m_SnsInfo = null;
			m_NetSnsInfo.Request();
		}
		
		//----------------------------------------
		// 送信成功
		//----------------------------------------
		if (m_NetSnsInfo.ChkSuccess()) {
			//成功
			if(m_NetSnsInfo.SnsInfo != null) {
				// The window is filled and shown before selection, so every return through
				// NET_GET_INFO refreshes texts and done marks.
				m_SnsInfo = m_NetSnsInfo.SnsInfo;
				Set2DParam(m_SnsInfo);
				m_Disp2DMain.ShowWindow(true);

				m_StepReq = eStep.CONT_SELECT;
			}
			//データがなかった
			else {
				// A successful reply without info means there is no event to show.
				m_StepReq = eStep.CONT_NO_DATA;
			}
		}
		//----------------------------------------
		// エラーコード
		//----------------------------------------
		else if (m_NetSnsInfo.ChkError()) {
			// Both error kinds go to the game's error page; no step is requested, so this step
			// stays and keeps polling.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSnsInfo.ResultCode, m_NetSnsInfo.ErrorMessage);
		}
		//----------------------------------------
		// 通信エラー
		//----------------------------------------
		else if (m_NetSnsInfo.ChkFailed()) {
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSnsInfo.ResultCode, m_NetSnsInfo.ErrorMessage);
		}
	}

	//--------------------------------------------------------------------------------
	//　2Dに必要なパラメータセット
	//--------------------------------------------------------------------------------
	private void Set2DParam(SnsInfo info) {
		// eventKind 0 enables both services, 1 only Facebook and 2 only Twitter; a service is done
		// when the server count is 1 or its local bit is already set.
		string rewardTxt		= MakeRewardItemText(info);
		bool isEnableTwitter	= (info.eventKind == 0 || info.eventKind == 2);
		bool isEnableFacebook	= (info.eventKind == 0 || info.eventKind == 1);
		bool isCompFb			= (info.facebookCount == 1 || IsCompBitFlag(eType.FACEBOOK));
		bool isCompTw			= (info.twitterCount == 1 || IsCompBitFlag(eType.TWITTER));

		// Folds the server's done state into the bits, which are never cleared here; e.g.
		// twitterCount 1 with an empty flag gives m_CompBitFlag 1.
		if (isCompFb) { m_CompBitFlag |= (1 << (int)eType.FACEBOOK); }
		if (isCompTw) { m_CompBitFlag |= (1 << (int)eType.TWITTER); }

		m_Disp2DMain.SetParam(info.eventText, rewardTxt, isEnableTwitter, isEnableFacebook, isCompFb, isCompTw);
	}

	//--------------------------------------------------------------------------------
	//　データがなかったので終了
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContNoData() {
		//開始時
		if(m_CntStep == 0) {
			// The alert opens once on entry; later calls wait for it to close and then leave on OK
			// or CLOSE.
			ComAlart.SetNormalSSWindowOk(1303);
		}
		//制御中
		else {
			if(ComAlart.ChkWindowDisp() == false) {
				switch(ComAlart.GetInputButton()) {
					case ComAlart.eButton.OK:
					case ComAlart.eButton.CLOSE:
						 m_StepReq = eStep.EXIT;
						break;
				}
			}
		}
	}

	//--------------------------------------------------------------------------------
	//　テキスト作成
	//--------------------------------------------------------------------------------
	private string MakeRewardItemText(SnsInfo info) {
		// Returns empty for a negative kind or NONE; otherwise the name plus count, e.g. an ITEM
		// reward with rewardCount 5 gives the item's name followed by 5個.
		string reward = string.Empty;

		if(info.rewardKind >= 0) {
			eItemKind item = (eItemKind)info.rewardKind;
			if(item != eItemKind.NONE) {
				string tmpName = string.Empty;
				int tmpValue = info.rewardValue;

				// ITEM and WEAPON take the name from rewardValue; MAG_STONE, MATERIAL and MONEY
				// ignore rewardValue and name a fixed item number instead; CHARA leaves the name
				// empty.
				switch(item) {
					case eItemKind.ITEM:
						tmpName = ParamCommon.GetItemFromItemId( tmpValue ).GetName();
						break;
					case eItemKind.WEAPON:
						tmpName = ParamCommon.GetWeapon( tmpValue ).GetName();
						break;
					case eItemKind.CHARA:
						//未実装
						tmpName = string.Empty;
						break;
					case eItemKind.MAG_STONE:
						tmpValue = ParamCommon.GetItemIdFromItemNo( 10001 );
						tmpName = ParamCommon.GetItemFromItemId( tmpValue ).GetName();
						break;
					case eItemKind.MATERIAL:
						tmpValue = ParamCommon.GetItemIdFromItemNo( 110001 );
						tmpName = ParamCommon.GetItemFromItemId( tmpValue ).GetName();
						break;
					case eItemKind.MONEY:
						tmpValue = ParamCommon.GetItemIdFromItemNo( 100001 );
						tmpName = ParamCommon.GetItemFromItemId( tmpValue ).GetName();
						break;
				}

				// A kind matched by no case also arrives here with an empty name, so the text is
				// only the count and the counter suffix.
				reward = string.Format("{0}{1}個", tmpName, info.rewardCount);
			}
		}

		return reward;
	}

	//--------------------------------------------------------------------------------
	//　前提条件制御コンプフラグか
	//--------------------------------------------------------------------------------
	private bool IsCompBitFlag(eType type) {
		// Tests the service's bit, e.g. FACEBOOK checks value 2.
		return ((m_CompBitFlag & (1 << (int)type)) != 0);
	}

	//--------------------------------------------------------------------------------
	//　選択
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContSelect() {
		//開始時
		if(m_CntStep == 0) {
			// Every entry to selection restores the server's default text for the next edit
			// window.
			m_SetDefaultMsg = true;
		}

		// Touch is enabled only here; the posting, link and result steps switch it off on each
		// call.
		m_Disp2DMain.SetTouchCheck(true);

		// CLOSE exits only once the window reports it is closed; until then the button is not
		// reset, so this branch repeats each call.
		if(m_Disp2DMain.Button == VillageSnsDisp2DMain.eButton.CLOSE) {
			if(m_Disp2DMain.IsClose) {
				m_StepReq = eStep.EXIT;

				m_Disp2DMain.ResetButton();
			}
		}
		else if(m_Disp2DMain.Button == VillageSnsDisp2DMain.eButton.TWITTER) {
			// An already-done service shows a notice, a missing access token starts linking,
			// otherwise the edit window opens.
			m_Type = eType.TWITTER;

			//内部的にはツイート済み
			if(m_SnsInfo.twitterCount == 1 || IsCompBitFlag(eType.TWITTER)) {
				m_StepReq = eStep.CONT_POSTED;
			}
			//ユーザトークンが取れていない
			else if(RalvevanTwitter.Instance.IsAvailableAccessToken() == false) {
				m_StepReq = eStep.CONT_LINK;
			}
			//ツイートできる
			else {
				m_StepReq = eStep.CONT_MESSAGE;
			}

			// Reset so the same press is not handled again when selection runs next.
			m_Disp2DMain.ResetButton();
		}
		else if(m_Disp2DMain.Button == VillageSnsDisp2DMain.eButton.FACEBOOK) {
			// Unlike Twitter, a logged-in Facebook choice goes straight to posting without the
			// edit window.
			m_Type = eType.FACEBOOK;

			//内部的にはFBポスト済み
			if(m_SnsInfo.facebookCount == 1 || IsCompBitFlag(eType.FACEBOOK)) {
				m_StepReq = eStep.CONT_POSTED;
			}
			//Facebookにログインしていない
			else if(RalvevanFacebook.Instance.IsLogIn() == false) {
				m_StepReq = eStep.CONT_LINK;
			}
			//FBにポストできる
			else {
				m_StepReq = eStep.CONT_FACEBOOK;
			}

			m_Disp2DMain.ResetButton();
		}
	}
	
	//--------------------------------------------------------------------------------
	//　ポスト済み
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContPosted() {
		// Shows a service-specific notice and returns to selection on OK or CLOSE.
		m_Disp2DMain.SetTouchCheck(false);

		//開始
		if(m_CntStep == 0) {
			int mesId = (m_Type == eType.TWITTER) ? 1305 : 1306;
			ComAlart.SetNormalSWindowOk(mesId, string.Empty);
		}
		//制御中
		else {
			if(ComAlart.ChkWindowDisp() == false) {
				switch(ComAlart.GetInputButton()) {
					case ComAlart.eButton.OK:
					case ComAlart.eButton.CLOSE:
						 m_StepReq = eStep.CONT_SELECT;
						break;
				}
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	//　リンク用
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContLink() {
		// VillageSnsLinkMain runs the link flow, and ContGuiMain draws its GUI during this step;
		// when it finishes, selection rechecks the token or login on the next press.
		m_Disp2DMain.SetTouchCheck(false);

		//開始時
		if(m_CntStep == 0) {
			//モード切り替え
			m_LinkMain.StartSendMode();
		}

		//全体の制御処理
		m_LinkMain.ContMain();

		//終了時
		if(m_LinkMain.IsFinish() == true) {
			m_StepReq = eStep.CONT_SELECT;
		}
	}
	
	//--------------------------------------------------------------------------------
	//　編集画面
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContMessage() {
		m_Disp2DMain.SetTouchCheck(false);

		//開始時
		if(m_CntStep == 0) {
			// The window is set up first, then its button layout is chosen per service.
			ShowSendWindow();

			if(m_Type == eType.TWITTER) {
				m_Disp2DSend.SetButtonType((int)VillageSnsDisp2DSend.eButtonType.ONE);
			}
			else if(m_Type == eType.FACEBOOK) {
				m_Disp2DSend.SetButtonType((int)VillageSnsDisp2DSend.eButtonType.TWO);
			}

			// Cleared on entering the editor so the result message starts from no reward.
			m_GetReward = false;
		}
		//制御中
		else {
			// Once the window closes, OK builds the send text and posts, CLOSE returns to
			// selection, and SetFinish runs whatever the button was.
			if(m_Disp2DSend.IsClose) {
				switch(m_Disp2DSend.Button) {
					case VillageSnsDisp2DSend.eButton.OK:
						MakeSendText();

						if(m_Type == eType.TWITTER) {
							m_StepReq = eStep.CONT_TWETTER;
						}
						else if(m_Type == eType.FACEBOOK) {
							m_StepReq = eStep.CONT_FACEBOOK;
						}
						break;
					case VillageSnsDisp2DSend.eButton.CLOSE:
						//元の画面に戻す
						m_StepReq = eStep.CONT_SELECT;
						break;
				}

				m_Disp2DSend.SetFinish();
			}

		}

		//更新処理
		m_Disp2DSend.ContMain();
	}

	//--------------------------------------------------------------------------------
	//　送信ウィンドウ表示
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ShowSendWindow() {
		// Twitter shows the default free text (or the last edit) plus the fixed text; Facebook
		// starts from an empty box, shows no fixed text and hides its filter.
		string restMessage	= ComMessage.GetText(ComMessage.eMesData.COMMON, 1282, 100);
		string editMessage	= (m_SetDefaultMsg == true) ? m_SnsInfo.postTextFree : m_EditMessage;
		string fixedMessage = m_SnsInfo.postTextFixed;
		bool isFixedVisible = true;

		if(m_Type == eType.FACEBOOK) {
			//指定メッセージはFBには無いので空白って送信する側で空白をつける。
			editMessage = (m_SetDefaultMsg == true) ? string.Empty : m_EditMessage;
			fixedMessage = string.Empty;
			isFixedVisible = false;
		}

		m_Disp2DSend.InitStart();
		m_Disp2DSend.ShowWindow(true);
		m_Disp2DSend.SetFixedFilterVisible(isFixedVisible);
		string titleMessage = ComMessage.GetText(1308);
		m_Disp2DSend.SetText(titleMessage, editMessage, fixedMessage, restMessage);
	}

	//--------------------------------------------------------------------------------
	//　ポスト用テキスト整形
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void MakeSendText() {
		// The typed text is kept for reuse; for Twitter a space and the fixed text are appended,
		// e.g. Hello and #event give Hello #event.
		m_EditMessage = m_Disp2DSend.GetEditText();
		m_SendMessage = m_EditMessage;

		//FBの場合はポスト用の反映は不要
		if(m_Type != eType.FACEBOOK) {
			//Twitterだけ文章の後ろに後付け
			m_SendMessage += (" " + m_SnsInfo.postTextFixed);
		}
	}

	//--------------------------------------------------------------------------------
	//　ツイッターのポスト
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContTwitter() {
		m_Disp2DMain.SetTouchCheck(false);

		//開始時
		if(m_CntStep == 0) {
			// m_SendResult 0 marks the post as pending until OnTweet writes the outcome; if Tweet
			// refuses the call, the result becomes -1 at once.
			m_SetDefaultMsg = false;
			
			m_SendResult = 0;
			if(RalvevanTwitter.Instance.Tweet(m_SendMessage, OnTweet) == false) {
				m_SendResult = -1;
			}

			m_SubStep = 1;
		}
		else if(m_SubStep == 1) {
			// The connecting indicator is shown on every waiting call; 0 or any unlisted value
			// matches no case, so the step keeps waiting.
			ComDispIcon.Instance.SetDispConnectReq();

			// On success a reward is requested only when the server count is 0 and the local bit
			// is unset; otherwise the result screen follows straight away.
			switch(m_SendResult) {
				//成功
				case 2:
					//報酬がもらえる条件
					if(m_SnsInfo.twitterCount == 0 && (m_CompBitFlag & (1 << (int)eType.TWITTER)) == 0) {
						m_StepReq = eStep.NET_GET_REWARD;
					}
					//報酬ない
					else {
						m_StepReq = eStep.CONT_GET_REWARD;
					}
					break;
				//失敗系
				case -4:
				case -1:
					ComAlart.SetNormalSWindowOk(1298, string.Empty);
					m_SubStep = 2;
					break;
				//失敗
				case -3:
					ComAlart.SetNormalSWindowOk(1299, string.Empty);
					m_SubStep = 2;
					break;
				//フィッツしない
				case -2:
					ComAlart.SetNormalSWindowOk(1300, string.Empty);
					m_SubStep = 2;
					break;
				//ダブりポストしている
				case -5:
					ComAlart.SetNormalSWindowOk(1307, string.Empty);
					m_SubStep = 2;
					break;
			}
		}
		else if(m_SubStep == 2) {
			// After an error alert is closed, a missing access token shows one more alert before
			// the refetch; otherwise info is fetched again directly.
			if(ComAlart.ChkWindowDisp() == false) {
				switch(ComAlart.GetInputButton()) {
					case ComAlart.eButton.OK:
					case ComAlart.eButton.CLOSE:
						//エラーのときはユーザトークンを確認する。
						if(RalvevanTwitter.Instance.IsAvailableAccessToken() == false) { 
							ComAlart.SetNormalSWindowOk(1304, string.Empty);
							m_SubStep = 3;
						}
						else {
							//通信して情報を持っておく
							m_StepReq = eStep.NET_GET_INFO;
						}
						break;
				}
			}
		}
		else if(m_SubStep == 3) {
			// Closing the token alert also ends in a fresh info fetch.
			if(ComAlart.ChkWindowDisp() == false) {
				switch(ComAlart.GetInputButton()) {
					case ComAlart.eButton.OK:
					case ComAlart.eButton.CLOSE:
						//通信して情報を持っておく
						m_StepReq = eStep.NET_GET_INFO;
						break;
				}
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	//　ツイート完了
	//--------------------------------------------------------------------------------
	private void OnTweet(int result) {
		// Only stores the result; ContTwitter reads it on its next call.
		m_SendResult = result;
	}
	
	//--------------------------------------------------------------------------------
	//　Facebookのポスト
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContFacebook() {
		m_Disp2DMain.SetTouchCheck(false);

		//開始時
		if(m_CntStep == 0) {
			// Posting goes through the feed dialog with a fixed name, icon, caption and site link;
			// when not logged in the result is set to -1 so the error path runs.
			m_SetDefaultMsg = false;
			
			m_SendResult = 0;
			if(RalvevanFacebook.Instance.IsLogIn()) {
				string iconUrl			= "http://game.example/256x256.png";
				string name				= "ワールド エンド エクリプス";

				string url				= HttpAdrData.GetTeaserSiteCommonUrl();
				string caption			= ComMessage.GetText(ComMessage.eMesData.COMMON, 1302);
				
				RalvevanFacebook.Instance.FeedDialog(name, url, caption, iconUrl, OnFeed);

			}
			else {
				m_SendResult = -1;
			}

			m_SubStep = 1;
		}
		else if(m_SubStep == 1) {
			ComDispIcon.Instance.SetDispConnectReq();

			// 2 is success with the same reward check as Twitter, 3 is a cancel that returns to
			// selection with no alert, and -1 and -2 show error alerts.
			switch(m_SendResult) {
				//成功
				case 2:
					//報酬がもらえる条件
					if(m_SnsInfo.facebookCount == 0 && (m_CompBitFlag & (1 << (int)eType.FACEBOOK)) == 0) {
						m_StepReq = eStep.NET_GET_REWARD;
					}
					//報酬ない
					else {
						m_StepReq = eStep.CONT_GET_REWARD;
					}
					break;
				//失敗系
				case -1:
					ComAlart.SetNormalSWindowOk(1298, string.Empty);
					m_SubStep = 2;
					break;
				//キャンセル時
				case 3:
					m_StepReq = eStep.CONT_SELECT;
					break;
				//失敗
				case -2:
					ComAlart.SetNormalSWindowOk(1299, string.Empty);
					m_SubStep = 2;
					break;
			}
		}
		else if(m_SubStep == 2) {
			// Unlike Twitter there is no token check here; closing the alert refetches info.
			if(ComAlart.ChkWindowDisp() == false) {
				switch(ComAlart.GetInputButton()) {
					case ComAlart.eButton.OK:
					case ComAlart.eButton.CLOSE:
						//通信して情報を持っておく
						m_StepReq = eStep.NET_GET_INFO;
						break;
				}
			}
		}
	}
	
	//--------------------------------------------------------------------------------
	//　フィード完了
	//--------------------------------------------------------------------------------
	private void OnFeed(int result) {
		// Only stores the result; ContFacebook reads it on its next call.
		m_SendResult = result;
	}

	//--------------------------------------------------------------------------------
	//　報酬受取
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void NetGetReward() {
		// The request is sent once on entry with the event id and 1 for Twitter or 2 for Facebook;
		// later calls only poll.
		m_Disp2DMain.SetTouchCheck(false);

		//送信
		if(m_CntStep == 0) {
			short id = (m_Type == eType.TWITTER) ? (short)1 : (short)2;
			m_NetSnsReward.Request(m_SnsInfo.snsEventId, id);
		}
		
		//----------------------------------------
		// 送信成功
		//----------------------------------------
		if (m_NetSnsReward.ChkSuccess()) {
			// Marks this service done; masking with 0x1F keeps the shift count within an int's 32
			// bits.
			m_CompBitFlag |= (1 << ((int)m_Type & 0x1F));

			m_GetReward = true;

			m_StepReq = eStep.CONT_GET_REWARD;
		}
		//----------------------------------------
		// エラーコード
		//----------------------------------------
		else if (m_NetSnsReward.ChkError()) {
			// The already-received and not-receivable codes show the result with m_GetReward
			// unchanged; any other code opens the error page and this step stays.
			switch(m_NetSnsReward.ResultCode) {
				//報酬受取済み
				case (int)NetworkDefine.eRetCodeValue.SNS_REWARD_ALREADY:
					m_StepReq = eStep.CONT_GET_REWARD;
					break;

				//報酬はすでに受取可能でない
				case (int)NetworkDefine.eRetCodeValue.SNS_REWARD_NOT_RECEIVE:
					m_StepReq = eStep.CONT_GET_REWARD;
					break;

				default:
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSnsReward.ResultCode, m_NetSnsReward.ErrorMessage);
					break;
			}
		}
		//----------------------------------------
		// 通信エラー
		//----------------------------------------
		else if (m_NetSnsReward.ChkFailed()) {
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetSnsReward.ResultCode, m_NetSnsReward.ErrorMessage);
		}
	}
	
	//--------------------------------------------------------------------------------
	//　結果表示
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void ContGetReward() {
		m_Disp2DMain.SetTouchCheck(false);

		//開始
		if(m_CntStep == 0) {
			//報酬サーバーが不調の場合
			int mesId = (m_GetReward == true) ? 1280 : 1281;

			// The message depends on m_GetReward; after OK or CLOSE info is fetched again, so
			// selection shows the new done state.
			ComAlart.SetNormalSWindowOk(mesId, string.Empty);
		}
		//制御中
		else {
			if(ComAlart.ChkWindowDisp() == false) {
				switch(ComAlart.GetInputButton()) {
					case ComAlart.eButton.OK:
					case ComAlart.eButton.CLOSE:
						 m_StepReq = eStep.NET_GET_INFO;
						break;
				}
			}
		}
	}

	//--------------------------------------------------------------------------------
	//　終了化
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	private void Exit() {
		// Closes the main window, restores the alert layer, and resets the step and counter so the
		// next visit starts at Init, then asks the village to switch to HOME.
		m_Disp2DMain.SetFinish();
		ComDisp2DAlart.SetLayer(Render2DManager.eLayer.CEN_TOP);

		m_Step = eStep.INIT;
		m_StepReq = eStep.INIT;
		m_CntStep = -1;

		m_Main.SetVilSceneReq(VillageMain.eVilScene.HOME);
	}


	//--------------------------------------------------------------------------------
	//　GUI管理
	//--------------------------------------------------------------------------------
	//--------------------------------------------------------------------------------
	public void ContGuiMain() {
		// The send window is driven whenever it exists, and the link GUI only while the link step
		// runs.
		if(m_Disp2DSend != null) { m_Disp2DSend.ContGuiMain(); }
		if(m_Step == eStep.CONT_LINK) { m_LinkMain.ContGuiMain(); }
	}
}
