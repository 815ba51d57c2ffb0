/*
 * Runs one building development on the village map as a per-frame step machine. ContMain is called
 * every frame and runs the handler for the current step. Handlers ask for a change through
 * StepReq, and ContMain applies it on the next call. The start step reads the selected tile's
 * building and checks money, then either shows a shortage alert or picks one of three server
 * requests. A successful request may clear a tutorial, then always fetches the item list, and may
 * play an all-development sequence with reward windows and a drama. The exit step waits on the
 * network flag or a fade, then picks the next village scene, handing any collected rewards to the
 * report.
 */
using UnityEngine;

//============================================================
// 村開発のメイン部分.
//============================================================
public class VillageDevelopMain {
/*************************************************************/
// リテラル
/*************************************************************/
	// 拠点拡張が一括いくつ来るか.
	private const int GET_ITEM_LIST_MAX = 10;

/*************************************************************/
// 列挙型
/*************************************************************/
	// ステップ.
	public enum eStep{
		/// <summary>
		/// InitStart runs for only one frame and then requests CONT_MENU_MAIN. ContExitWait sets
		/// the machine back to this value so the next development starts fresh.
		/// </summary>
		INIT_START = 0,			// 処理の初期化開始
		CONT_MENU_MAIN,			// 処理の継続.
		/// <summary>
		/// Each of the three request steps sends its request on its first frame and then polls it.
		/// ACCESS_TUTORIAL is reached only from the 1x1 path, and only while TUTO_14 is not yet
		/// cleared.
		/// </summary>
		ACCESS_DEV1_REQ,
		ACCESS_DEV2_REQ,
		ACCESS_DEV3_REQ,
		ACCESS_TUTORIAL,
		ACCESS_ITEM_LIST,
		/// <summary>
		/// The two all-development steps are entered only from ACCESS_ITEM_LIST, when the reward
		/// table is empty and ChkDevelopAll is true.
		/// </summary>
		CONT_ALL_DEVELOP_ANIME,
		CONT_ALL_DEVELOP_MSG,
		EXIT_ALL,					// 全て終了する
		NUM
	}	

	// 入力タイプ.
	public enum eInputType{
		/// <summary>
		/// NONE stays set while the shortage alert waits for a button. ContMenuMain maps every
		/// other value to a step.
		/// </summary>
		NONE = 0,					// 未入力
		CLOSE,						// 閉じる
		/// <summary>
		/// DEVELOP1 to DEVELOP3 are assigned by InitWindow without any button press. SHOP, QUEST
		/// and CLOSE come only from ChkButtonInput on the shortage alert.
		/// </summary>
		DEVELOP1,					// 1x1拡張
		DEVELOP2,					// 楔作成
		DEVELOP3,					// 簡易拡張
		SHOP,						// ショップ
		QUEST,						// クエスト
		NUM
	}

	// インデックス.
	private enum eRewardListItem{
		/// <summary>
		/// These are column indices into the second dimension of both reward tables, and NUM sizes
		/// that dimension to 3.
		/// </summary>
		KIND = 0,					// 種類.
		MASTER_ID,					// マスターID.
		REWARD_NUM,					// 報酬の数.
		NUM
	};


/*************************************************************/
// メンバ変数.
/*************************************************************/
	private VillageMain m_Main;
	/// <summary>
	/// Both map references are read from the parent in the constructor. SubInputPosX and
	/// SubInputPosY on m_MapMain give the tile that every lookup and request here uses.
	/// </summary>
	private VillageMapMain m_MapMain;
	private VillageMapData m_MapData;
	/// <summary>
	/// There is one request object for each development kind. Which one runs depends on the
	/// m_InputType chosen in InitWindow.
	/// </summary>
	private VillageDevNetReqDevelop m_NetReqDev;
	private VillageDevNetReqWedge m_NetReqWedge;
	private VillageDevNetReqScale m_NetReqScale;
	/// <summary>
	/// All three development paths share this request, which runs after any successful development.
	/// </summary>
	private ComNetGetItemList m_NetItemList = null;					// 所持アイテムリスト.

	// 全拡張の報酬を伝達するためのクラス.
	private VillageDevDisp2DComp m_Disp2DComp = null;

	// ステップ管理.
	private int			  m_CntStep = -1;
	/// <summary>
	/// Handlers write only m_StepReq, so the rest of the current handler still runs under the old
	/// step. The switch happens at the top of the next ContMain call.
	/// </summary>
	private eStep		  m_Step = eStep.INIT_START;
	private eStep		  m_StepReq = eStep.INIT_START;

	// 入力タイプ.
	private eBuildKind	  m_SelKind = eBuildKind.NONE1;				// 建物の種類.
	/// <summary>
	/// This is derived from m_SelKind in InitStart. SCALE sends the flow down the DEVELOP3 path,
	/// and the shortage check below uses a different facility test for it.
	/// </summary>
	private eBuildType	  m_SelType = eBuildType.NONE;				// 建物のタイプ.
	private eInputType    m_InputType = eInputType.NONE;			// 入力タイプ.
	/// <summary>
	/// Both tables are 10 rows by 3 columns, and a KIND of -1 marks an empty row. They are
	/// allocated in the constructor and set to null by ContChangeScene.
	/// </summary>
	private int[,]		  m_GetRewardList = null;					// 報酬アイテムリスト.
	private int[,]		  m_GetCompRewardList = null;				// 全拡張完了用報酬アイテムリスト.
	/// <summary>
	/// This counts the completion reward windows opened so far. ContAllDevelopMsg compares it with
	/// the slot index to decide between opening a window and waiting for OK.
	/// </summary>
	private int 		  m_GetCOmpRewardCnt = 0;					// 全拡張完了用報酬数.
	private int			  m_SelLevel = 0;							// 現在の建物レベル.
	private int			  m_GetMoney = 0;							// お金.
	private int			  m_GetMaterial = 0;						// 建築材.
	private int			  m_GetMagStone = 0;						// 魔石.
	/// <summary>
	/// InitWindow sets this when money is short. It makes ContMenuMain read the alert's buttons and
	/// makes ContExitWait skip PlayGetAnime.
	/// </summary>
	private bool		  m_ErrWindowReq = false;					// エラーウインドウリクエスト
	private bool		  m_WaitGetAnime = false;					// 獲得アニメ狩りでのみ使用する

	// エフェクト.
	EffectObject		m_EffectObj = null;

/*************************************************************/
// プロパティ.
/*************************************************************/
	// ステップ.
	public eStep Step{
		 get{ return m_Step; }
		 set{ m_Step = value; }
	}

	// ステップ(予約).
	public eStep StepReq{
		 // Writing StepReq is the only way the handlers here move the machine on, because Step is
		 // overwritten from it at the next ContMain call.
		 get{ return m_StepReq; }
		 set{ m_StepReq = value; }
	}	

	// お金.
	public int GetMoney{
		get{ return m_GetMoney; }
		set{ m_GetMoney = value; }
	}

	// 建築材.
	public int GetMaterial{
		get{ return m_GetMaterial; }
		set{ m_GetMaterial = value; }
	}

	// 魔石.
	public int GetMagStone{
		get{ return m_GetMagStone; }
		set{ m_GetMagStone = value; }
	}		

	//--------------------------------------------------------
	// クリア.
	//--------------------------------------------------------
	public void ContChangeScene(){
		// m_Disp2DComp is null after this call, so calling it again, or running the completion
		// steps afterwards, would dereference null.
		m_GetRewardList = null;
		// The reward tables are allocated only in the constructor, so after this call InitStart or
		// SetItemData would index a null table. A fresh instance is needed to run again.
		m_GetCompRewardList = null;
		m_Disp2DComp.ContChangeScene();
		m_Disp2DComp = null;
	}

/*************************************************************/
// メソッド.
/*************************************************************/
	//--------------------------------------------------------
	// コンストラクタ.
	//--------------------------------------------------------
	public VillageDevelopMain(VillageMain parent, VillageRepDevMain rep)
	{
		// The parent must already expose MapMain with its MapData, because both are read here.
		m_Main = parent;
		m_MapMain = m_Main.MapMain;
		m_MapData = m_MapMain.MapData;

		// とりあえず確保しておく.
		m_GetRewardList = new int[GET_ITEM_LIST_MAX, (int)eRewardListItem.NUM];
		// The tables are reused for every run, and InitStart clears them to -1. Until that first
		// clear, the new arrays hold 0 in every row, and IsGetReward would report every row as
		// filled.
		m_GetCompRewardList = new int[GET_ITEM_LIST_MAX, (int)eRewardListItem.NUM];

		// Only the 1x1 request receives this instance and the report object rep.
		m_NetReqDev = new VillageDevNetReqDevelop(m_Main, this, rep);
		m_NetReqWedge = new VillageDevNetReqWedge(m_Main);
		m_NetReqScale = new VillageDevNetReqScale(m_Main);
		m_NetItemList = new ComNetGetItemList();
		// The completion display is created once here and released by ContChangeScene.
		m_Disp2DComp = new VillageDevDisp2DComp();
	}
	
	//---------------------------------------------
	// 継続処理.
	//---------------------------------------------
	public void ContMain(){
		// ステップが行われているので、変更を行う.
		if(Step != StepReq){
			// Resetting to -1 lets the increment below bring the counter to 0. Each handler
			// therefore sees m_CntStep == 0 on exactly its first frame. For example, INIT_START
			// requests CONT_MENU_MAIN, and on the next call ContMenuMain runs with count 0.
			Step = StepReq;
			m_CntStep = -1;
		}
		// 経過ステップ数.
		Utility.AddCount(ref m_CntStep, 1);

		// 分岐.
		switch(Step){
			// Each handler runs once per frame for as long as its step is current. There is no
			// case for NUM.
			case eStep.INIT_START:					InitStart();					break;
			case eStep.CONT_MENU_MAIN:				ContMenuMain();					break;
			case eStep.ACCESS_DEV1_REQ:				ContAccessDev1Req();			break;
			case eStep.ACCESS_DEV2_REQ:				ContAccessDev2Req();			break;
			case eStep.ACCESS_DEV3_REQ:				ContAccessDev3Req();			break;
			case eStep.ACCESS_ITEM_LIST:			ContAccessItemList();			break;
			case eStep.ACCESS_TUTORIAL:				ContAccessTutorial();			break;
			case eStep.CONT_ALL_DEVELOP_ANIME:		ContAllDevelopAnime();			break;
			case eStep.CONT_ALL_DEVELOP_MSG:		ContAllDevelopMsg();			break;
			case eStep.EXIT_ALL:					ContExitWait();					break;
		}
		// These run every frame whatever the step, including the frame where a step change is only
		// requested.
		m_MapMain.ContTutoUpdate();
		m_MapMain.MapDisp2D.ContMain(true);
	}	

	//--------------------------------------------------------
	// 処理をスタートさせる.
	//--------------------------------------------------------
	private void InitStart(){
		// 選択されている建物を確認する.
		m_SelKind = m_MapData.GetBuildKind(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);

		// その建物の種類から建物の木材、石材のタイプを確認する.
		m_SelType = VillageDefine.ConvBuildKindToBuildType(m_SelKind);

		// どのレベルか選択している建物のレベルを取得.
		m_SelLevel = m_MapData.GetBuildLevel(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);

		// 次の処理へ移行.
		StepReq = eStep.CONT_MENU_MAIN;
		// The input starts as NONE, and InitWindow below replaces it unless money is short. In
		// that case it stays NONE until an alert button sets it.
		m_InputType = eInputType.NONE;
		m_ErrWindowReq = false;

		// アイテムリストをクリア.
		SetItemDataClear();
		// These clears set up the -1 empty marker that the reward checks and the merge logic
		// depend on. They also reset the completion window counter.
		SetCompItemDataClear();

		// リザルト用のウインドウを設定する.
		InitWindow();

		// モデル表示.
		m_Main.SetModelDisp(true);
	}

	//--------------------------------------------------------
	// リザルト用のウインドウを設定する.
	//--------------------------------------------------------
	private void InitWindow(){
		// level starts at -1. cost ends as either the facility-adjusted price or the base MONEY
		// parameter for the current level.
		int cost = 0;
		int faci = 0;
		int level = -1;
		bool isLack = false;

		// 数値を取得.
		if(m_SelType != eBuildType.SCALE){
			// レベルで到達しうる設備のレベルを調べ
			// このままならば消費するアイテムを取得する.
			level = VillageDefine.GetDevLevelEffFaci(m_SelKind, m_SelLevel);
			// For non-SCALE buildings, the facility is checked only when level is above 0. The
			// SCALE branch below also checks it at level 0.
			if( level > 0 ) faci = ComUser.ChkFacPlacement( (eBuildType)level );
			else			faci = 0;
			// A positive ChkFacPlacement result switches the price to GetDevLevelEffParam with
			// that value. Otherwise the base money cost for the kind and level is used.
			if(faci > 0) cost = VillageDefine.GetDevLevelEffParam(m_SelKind, m_SelLevel, faci);
			else		 cost = VillageDefine.GetDevLevelParam(m_SelKind, m_SelLevel, VillageDefine.eDevLevelItem.MONEY);

			// 所持金が足りるか.
			if(ComUser.MoneyRest < cost){
				// Only money is compared. For example, with MoneyRest 500 and a cost of 800 the
				// alert is shown, while a cost of 500 passes.
				isLack = true;
			}
		}
		else
		{
			// レベルで到達しうる設備のレベルを調べ
			// このままならば消費するアイテムを取得する.
			level = VillageDefine.GetDevLevelEffFaci(m_SelKind, m_SelLevel);
			if( level >= 0 ) faci = ComUser.ChkFacPlacement( (eBuildType)level );
			else			 faci = 0;
			if(faci > 0) cost = VillageDefine.GetDevLevelEffParam(m_SelKind, m_SelLevel, faci);
			else		 cost = VillageDefine.GetDevLevelParam(m_SelKind, m_SelLevel, VillageDefine.eDevLevelItem.MONEY);

			// 所持金が足りるか.
			if(ComUser.MoneyRest < cost){
				isLack = true;
			}
		}

		// 使うアイテムが足りないならば警告のウインドウを表示.
		if(isLack == true){
			// The alert's DECIDE button is relabeled as buy and CANCEL as quest. ChkButtonInput
			// maps them to SHOP and QUEST, and CLOSE to CLOSE.
			ComAlart.SetNormalSMWindowYesNoClose(ComAlart.eId.LACK_RYU);
			ComAlart.SetButtonTexture(ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.BUY_RYU);
			ComAlart.SetButtonTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.QUEST);
			ComAlart.SetButtonBoardTexture(ComAlart.eButton.CANCEL, ComAlart.eButtonBoardTexNo.NORMAL_BLUE);
			ComSound.PlaySe(ComSound.eSeList.WINDOW_LACK);
			// m_InputType is left as NONE here, so ContMenuMain keeps polling the alert instead of
			// starting a request.
			m_ErrWindowReq = true;
		}else{
			// 資源が供給できるウインドウ
			if(m_SelType == eBuildType.SCALE){
				// The checks run in order: a SCALE type first, then a WEDGE kind, and anything
				// else is a 1x1 expansion. Since the value is set here, ContMenuMain starts the
				// request on its first frame without waiting for any confirmation input.
				m_InputType = eInputType.DEVELOP3;
			}
			// 楔が壊せるウインドウ
			else if(m_SelKind == eBuildKind.WEDGE){
				m_InputType = eInputType.DEVELOP2;
			}
			// 通常拡張
			else{
				m_InputType = eInputType.DEVELOP1;
			}
		}
	}

	//--------------------------------------------------------
	// 終了報告の待ち.
	//--------------------------------------------------------
	private void ContExitWait(){
		// The fade is started only on the first frame of the exit step. The later frames just wait
		// for it, so it is never restarted.
		if(m_CntStep == 0 && m_InputType == eInputType.QUEST){
			Fader.StartFadeOut();
		}
		// 終了を待つ.
		if(m_Main.NetMapReq						== true)return;
		// A QUEST exit also waits for its fade-out. Every exit waits until NetMapReq is false, and
		// that flag is raised by ContAccessItemList.
		if(m_InputType == eInputType.QUEST && Fader.ChkFadeOut() == false)return;

		// 大丈夫そうならば、2DUIを解放する.
		m_Disp2DComp.SetFinish();

		// 初期化して終了する.
		Step = eStep.INIT_START;
		// Both step fields and the counter go back to their initial values, so the next ContMain
		// call runs InitStart with the count at 0.
		StepReq = eStep.INIT_START;
		m_CntStep = -1;
		m_WaitGetAnime = false;

		// エラーウインドウを出していない.
		if(!m_ErrWindowReq){
			// This plays the get animation that the request steps prepared. It is skipped after a
			// shortage alert, because no request was sent.
			m_MapMain.MapDisp2D.PlayGetAnime();
		}

		// 拡張後シーン、獲得ありならリポート、なしならマップへ.
		if(m_InputType == eInputType.DEVELOP3){
			// DEVELOP3 always goes to the scale report, whatever the rewards. QUEST goes to map
			// construction in solo mode without a fade-in, because the screen is already faded
			// out. Other inputs go to the development report if a reward is held, and to the map
			// if not.
			m_Main.SetVilSceneReq(VillageMain.eVilScene.REP_SCALE_DEV);
		}else if(m_InputType == eInputType.QUEST){
			m_MapMain.InitNoFadeIn = true;
			m_MapMain.InitVilSceneReq = VillageMain.eVilScene.SOLO;
			m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP_CONSTRUCT);
		}else if(IsGetReward()){
			// The report receives a clone of the int table, so later clears of m_GetRewardList do
			// not change its copy.
			SendItemDataToReport();
			m_Main.SetVilSceneReq(VillageMain.eVilScene.REP_DEV);
		}else{
			m_Main.SetVilSceneReq(VillageMain.eVilScene.MAP);
		}
	}

	//--------------------------------------------------------
	// リザルト選択画面からの入力を
	//--------------------------------------------------------
	private void ContMenuMain(){
		// When this step is entered right after a fade-out, the screen is faded back in on its
		// first frame.
		if(m_CntStep == 0 && Fader.ChkFadeOut()){
			Fader.StartFadeIn();
		}

		// 不足エラーウインドウでのみ.
		if(m_ErrWindowReq){
			// The alert is polled every frame, but only on the shortage path. Otherwise InitWindow
			// has already chosen the input.
			ChkButtonInput();
		}

		// ボタンでメニュー選択.
		if(m_InputType == eInputType.CLOSE){
			// CLOSE, SHOP and QUEST all lead to EXIT_ALL, and ContExitWait tells them apart by
			// m_InputType. Because the input stays set, the same request repeats each frame until
			// the step switches.
			StepReq = eStep.EXIT_ALL;
		}else if(m_InputType == eInputType.DEVELOP1){
			StepReq = eStep.ACCESS_DEV1_REQ;
		}else if(m_InputType == eInputType.DEVELOP2){
			StepReq = eStep.ACCESS_DEV2_REQ;
		}else if(m_InputType == eInputType.DEVELOP3){
			StepReq = eStep.ACCESS_DEV3_REQ;
		}else if(m_InputType == eInputType.SHOP){
			StepReq = eStep.EXIT_ALL;
		}else if(m_InputType == eInputType.QUEST){
			StepReq = eStep.EXIT_ALL;
		}
	}

	//--------------------------------------------------------
	// 資源不足からの入力チェック.
	//--------------------------------------------------------
	private void ChkButtonInput(){
		// ボタン入力受付状態
		if(ComAlart.ChkWindowDisp() == false){
			// 分岐.
			switch(ComAlart.GetInputButton()){
			// ショップに飛ぶ.
			case ComAlart.eButton.DECIDE:
				// The shop opens on the gold tab before the flow exits through EXIT_ALL.
				ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, ComShop.eTabType.GOLD );
				m_InputType = eInputType.SHOP;
				break;
			// クエスト.
			case ComAlart.eButton.CANCEL:
				m_InputType = eInputType.QUEST;
				break;
			// とじる.
			case ComAlart.eButton.CLOSE:
				m_InputType = eInputType.CLOSE;
				break;
			}	
		}
	}

	//--------------------------------------------------------
	// 通信処理1.
	//--------------------------------------------------------	
	private void ContAccessDev1Req(){
		// The request and the get-animation setup are made once, on the step's first frame. Every
		// later frame only polls for the result.
		if(m_CntStep == 0){
			// リクエスト呼び出し.
			m_MapMain.MapDisp2D.PrepareGetAnime();
			// PrepareGetAnime runs before the request. Failure paths undo it with StopGetAnime,
			// and success leads to PlayGetAnime in ContExitWait.
			m_NetReqDev.Request(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
		}

		// 通信が完了しなければ処理せず.
		if(m_NetReqDev.ChkSuccess() == true){
			// エフェクトスタート.
			m_EffectObj = m_Main.MapModel.SetEffectStart(
				VillageMapModelBase.eEffectType.DEVELOP_COMP_1x1, 
				m_MapMain.SubInputPosX, 
				m_MapMain.SubInputPosY);

			// 建物の材質によって効果音を分けておく.
			if(m_SelType == eBuildType.WOOD){
				// All three material branches currently play the same DEVELOP sound effect.
				m_Main.SoundMain.PlaySe(VillageSoundMain.eSeType.DEVELOP);
			}
			else if(m_SelType == eBuildType.STONE){
				m_Main.SoundMain.PlaySe(VillageSoundMain.eSeType.DEVELOP);
			}
			else{
				m_Main.SoundMain.PlaySe(VillageSoundMain.eSeType.DEVELOP);
			}

			// 拡張したら次はアイテムリストへ.
			if(ComTutorial.ChkTutoId( eTutorialId.TUTO_14 ) == false){
				// When TUTO_14 is not cleared, the flow detours through ACCESS_TUTORIAL, which
				// then requests ACCESS_ITEM_LIST. Both routes reach the item list fetch.
				StepReq = eStep.ACCESS_TUTORIAL;
			}else{
				StepReq = eStep.ACCESS_ITEM_LIST;
			}

		}else if(m_NetReqDev.ChkFailed() == true){
			m_MapMain.MapDisp2D.StopGetAnime();
			// Failure and error both open the error page with the server's result code and
			// message. StepReq is not changed on either outcome.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqDev.ResultCode, m_NetReqDev.ErrorMessage, true);
		}else if(m_NetReqDev.ChkError() == true){
			m_MapMain.MapDisp2D.StopGetAnime();
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqDev.ResultCode, m_NetReqDev.ErrorMessage, true);
		}
	}

	//--------------------------------------------------------
	// 楔作成.
	//--------------------------------------------------------	
	private void ContAccessDev2Req(){
		// This has the same shape as the 1x1 request, but with the wedge request and a break
		// effect, and without the tutorial detour.
		if(m_CntStep == 0){
			// リクエスト呼び出し.
			m_MapMain.MapDisp2D.PrepareGetAnime();
			m_NetReqWedge.Request(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
		}

		// 通信が完了しなければ処理せず.
		if(m_NetReqWedge.ChkSuccess() == true){
			// エフェクトスタート.
			m_EffectObj = m_Main.MapModel.SetEffectStart(
				VillageMapModelBase.eEffectType.DEST_WEDGE_BREAK, 
				m_MapMain.SubInputPosX, 
				m_MapMain.SubInputPosY);

			// 拡張したら次はアイテムリストへ.
			StepReq = eStep.ACCESS_ITEM_LIST;

		}else if(m_NetReqWedge.ChkFailed() == true){
			m_MapMain.MapDisp2D.StopGetAnime();
			// The wedge request is handled like the 1x1 request: the error page with its code and
			// message, and no step change.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqWedge.ResultCode, m_NetReqWedge.ErrorMessage, true);
		}else if(m_NetReqWedge.ChkError() == true){
			m_MapMain.MapDisp2D.StopGetAnime();
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqWedge.ResultCode, m_NetReqWedge.ErrorMessage, true);
		}
	}

	//--------------------------------------------------------
	// 増築.
	//--------------------------------------------------------	
	private void ContAccessDev3Req(){
		// A successful scale request goes to the item list. ContExitWait later routes DEVELOP3 to
		// the scale report.
		if(m_CntStep == 0){
			// リクエスト呼び出し.
			m_MapMain.MapDisp2D.PrepareGetAnime();
			m_NetReqScale.Request(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY);
		}

		// 通信が完了しなければ処理せず.
		if(m_NetReqScale.ChkSuccess() == true){
			// エフェクトスタート.
			m_EffectObj = m_Main.MapModel.SetEffectStart(
				VillageMapModelBase.eEffectType.DEVELOP_SCALE, 
				m_MapMain.SubInputPosX, 
				m_MapMain.SubInputPosY);

			// 拡張したら次はアイテムリストへ.
			StepReq = eStep.ACCESS_ITEM_LIST;

		}else if(m_NetReqScale.ChkFailed() == true){
			m_MapMain.MapDisp2D.StopGetAnime();
			// The scale request is handled like the 1x1 request: the error page with its code and
			// message, and no step change.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqScale.ResultCode, m_NetReqScale.ErrorMessage, true);
		}else if(m_NetReqScale.ChkError() == true){
			m_MapMain.MapDisp2D.StopGetAnime();
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqScale.ResultCode, m_NetReqScale.ErrorMessage, true);
		}
	}	

	//--------------------------------------------------------
	// 通信処理(アイテムリスト).
	//--------------------------------------------------------	
	private void ContAccessItemList(){
		// NetMapReq stays true until it is cleared elsewhere. ContExitWait waits on it before
		// leaving.
		if(m_CntStep == 0){
			// The request goes out once and NetMapReq is raised at the same time. ContExitWait
			// cannot finish until something clears that flag.
			m_NetItemList.Request();
			m_Main.NetMapReq = true;
		}

		// 成功したので終了.
		if(m_NetItemList.ChkSuccess() == true){
			// 拡張報酬がなければ、次もチェック.
			if(!IsGetReward() && m_MapMain.ChkDevelopAll()){
				// The all-development sequence runs only when no development reward is held and
				// the whole map is developed. If a reward is held, the flow exits to its report
				// instead.
				StepReq = eStep.CONT_ALL_DEVELOP_ANIME;
			}else{
				StepReq = eStep.EXIT_ALL;
			}
		}else if(m_NetItemList.ChkFailed() == true){
			// A failed item list fetch opens the error page and keeps the step unchanged.
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetItemList.ResultCode, m_NetItemList.ErrorMessage, true);
		}else if(m_NetItemList.ChkError() == true){
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetItemList.ResultCode, m_NetItemList.ErrorMessage, true);
		}
	}

	//--------------------------------------------------------
	// 拡張チュートリアルのクリア通信.
	//--------------------------------------------------------
	private void ContAccessTutorial(){
		// The tutorial clear is polled every frame until it reports done, and then the flow moves
		// to the item list.
		if(ComTutorial.ContAccessSetTutoClear(eTutorialId.TUTO_14) )
		{
			StepReq = eStep.ACCESS_ITEM_LIST;
		}
	}

	// 全拡張完了アニメの処理.
	private void ContAllDevelopAnime(){
		// On the first frame only, this plays the get animation, starts the completion display and
		// plays the glad sound effect.
		if(m_CntStep == 0){
			m_MapMain.MapDisp2D.PlayGetAnime();
			m_Disp2DComp.InitStart();

			// 全拡張完了音.
			ComSound.PlaySe(ComSound.eSeList.WINDOW_GLAD);
		}
		// The sequence moves on to the message step once the completion display reports that it
		// has finished.
		if(!m_Disp2DComp.ContMain()){
			StepReq = eStep.CONT_ALL_DEVELOP_MSG;
		}

		// 操作できなくしておく.
		m_MapMain.MapDisp2D.ForbidTouch = true;
		// Touch, input and zoom are forbidden again on every frame of this step.
		m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;
	}

	// 全拡張完了メッセージの処理.
	private void ContAllDevelopMsg(){
		if(m_CntStep == 0){
			m_MapMain.MapDisp2D.PlayGetAnime();
			// The window counter is reset so that the slot checks below start from slot 0.
			m_GetCOmpRewardCnt = 0;
		}

		//
		// ウインドウ表示.
		//
		if(m_CntStep == 1){
			// 1個目.
			if(IsGetCompReward(0)){
				// For example, with slot 0 filled, the frame with count 1 opens the window, raises
				// the window counter to 1 and steps the count back to 0. The next frame sees count
				// 1 again and takes the else branch. Each OK returns before the decrement, so the
				// count then reaches 2.
				if(m_GetCOmpRewardCnt == 0){
					int item_iid = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.KIND];
					int item_no = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.MASTER_ID];
					int item_cnt = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.REWARD_NUM];
					string item_name = ImageIdPurser.Instance.GetRewardInfoToName(item_iid, item_no);
					string str = item_cnt.ToString();
					ComAlart.SetRewardSMWindowOk(item_iid, item_no, ComAlart.eId.POP_GET_ANCHOR_MSG);
					ComAlart.SetHeaderText(ComAlart.eId.RECEIVE);
					ComAlart.SetText(ComAlart.eText.ITEM_NAME, ComAlart.eId.POP_GET_ANCHOR_NAME, item_name, str);
					ComAlart.SetOpenWindowSe(ComSound.eSeList.WINDOW_GLAD);
					m_GetCOmpRewardCnt++;
				}else{
					// The return skips the decrement and also the input locks at the end for this
					// frame.
					if(ComAlart.GetInputButton()==ComAlart.eButton.OK)return;
				}
				// Stepping back cancels the AddCount in ContMain, so m_CntStep holds at this value
				// until the window is closed. If the slot is empty the decrement is skipped and
				// the step goes straight on.
				m_CntStep--;
			}
		}
		// 2個目.
		else if(m_CntStep == 2){
			if(IsGetCompReward(1)){
				// Same hold-and-wait pattern as slot 0. The guard against the count being 1 keeps
				// the window from being reopened on every frame while it waits for OK.
				if(m_GetCOmpRewardCnt == 1){
					int item_iid = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.KIND];
					int item_no = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.MASTER_ID];
					int item_cnt = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.REWARD_NUM];
					string item_name = ImageIdPurser.Instance.GetRewardInfoToName(item_iid, item_no);
					string str = item_cnt.ToString();
					ComAlart.SetRewardSMWindowOk(item_iid, item_no, ComAlart.eId.POP_GET_ANCHOR_MSG);
					ComAlart.SetHeaderText(ComAlart.eId.RECEIVE);
					ComAlart.SetText(ComAlart.eText.ITEM_NAME, ComAlart.eId.POP_GET_ANCHOR_NAME, item_name, str);
					ComAlart.SetOpenWindowSe(ComSound.eSeList.WINDOW_GLAD);
					m_GetCOmpRewardCnt++;
				}else{
					if(ComAlart.GetInputButton()==ComAlart.eButton.OK)return;
				}
				m_CntStep--;
			}
		}
		// 3個目.
		else if(m_CntStep == 3){
			if(IsGetCompReward(2)){
				// Same pattern for the third slot. Only slots 0 to 2 are ever shown here, even
				// though the list holds GET_ITEM_LIST_MAX entries.
				if(m_GetCOmpRewardCnt == 2){
					int item_iid = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.KIND];
					int item_no = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.MASTER_ID];
					int item_cnt = m_GetCompRewardList[m_GetCOmpRewardCnt, (int)eRewardListItem.REWARD_NUM];
					string item_name = ImageIdPurser.Instance.GetRewardInfoToName(item_iid, item_no);
					string str = item_cnt.ToString();
					ComAlart.SetRewardSMWindowOk(item_iid, item_no, ComAlart.eId.POP_GET_ANCHOR_MSG);
					ComAlart.SetHeaderText(ComAlart.eId.RECEIVE);
					ComAlart.SetText(ComAlart.eText.ITEM_NAME, ComAlart.eId.POP_GET_ANCHOR_NAME, item_name, str);
					ComAlart.SetOpenWindowSe(ComSound.eSeList.WINDOW_GLAD);
					m_GetCOmpRewardCnt++;
				}else{
					if(ComAlart.GetInputButton()==ComAlart.eButton.OK)return;
				}
				m_CntStep--;
			}
		}
		// ドラマを最後に表示.
		else if(m_CntStep == 4){
			// Runs on exactly one frame. Every frame after that falls to IsDramaPlayEnd until the
			// scene finishes.
			ComDrama.DramaStart("01_01_630", false, null, Render2DManager.eLayer.CEN_TOP);
		}
		else if(ComDrama.IsDramaPlayEnd()){
			// The drama is reset before exiting, so the next run starts without a finished drama
			// still loaded.
			ComDrama.DramaReset();
			StepReq = eStep.EXIT_ALL;
		}

		// 操作できなくしておく.
		m_MapMain.MapDisp2D.ForbidTouch = true;
		m_Main.MapModel.ForbidInput = m_Main.MapModel.ForbidZoom = true;
	}


/*************************************************************/
// 拡張報酬系.
/*************************************************************/
	//--------------------------------------------------------
	// アイテムリストを初期化する.
	//--------------------------------------------------------
	public void SetItemDataClear(){
		// All three columns are set to -1, but the reward checks and SetItemData look only at
		// KIND.
		for(int i = 0;i < GET_ITEM_LIST_MAX; ++i){
			m_GetRewardList[i, (int)eRewardListItem.KIND]		= -1;
			m_GetRewardList[i, (int)eRewardListItem.MASTER_ID]	= -1;
			m_GetRewardList[i, (int)eRewardListItem.REWARD_NUM]	= -1;			
		}
	}

	//--------------------------------------------------------
	// 通信で受け取った拡張報酬を調べ格納する.
	//--------------------------------------------------------
	public void SetItemData(int kind, int master_id, int reward_num){
		// Entries with the same kind and master ID are merged by adding their counts, for example
		// 3 and then 2 make 5. A new pair takes the first slot whose KIND is -1. When all 10 slots
		// are full, a new pair is dropped without notice.
		int i;
		// The first pass merges the reward into a matching row. The second pass runs only when no
		// row matched and takes the first empty row.
		bool add = true;
		for(i = 0;i < GET_ITEM_LIST_MAX; ++i){
			if(m_GetRewardList[i, (int)eRewardListItem.KIND] == kind &&
			   m_GetRewardList[i, (int)eRewardListItem.MASTER_ID] == master_id){
				m_GetRewardList[i, (int)eRewardListItem.REWARD_NUM] += reward_num;
				add = false;
				break;
			}
		}
		if(add==true){
			for(i = 0;i < GET_ITEM_LIST_MAX; ++i){
				// A KIND of -1 marks an empty slot, so a real reward must never use kind -1.
				if(m_GetRewardList[i, (int)eRewardListItem.KIND] == -1){
					m_GetRewardList[i, (int)eRewardListItem.KIND]		= kind;
					m_GetRewardList[i, (int)eRewardListItem.MASTER_ID]	= master_id;
					m_GetRewardList[i, (int)eRewardListItem.REWARD_NUM]	= reward_num;
					break;
				}
			}
		}
	}

	//--------------------------------------------------------
	// おくる報酬があるか確認する.
	//--------------------------------------------------------
	private bool IsGetReward(){
		// This returns true at the first row whose KIND is not -1, and false when all 10 rows are
		// empty.
		int i;
		bool ans = false;
		for(i = 0;i < GET_ITEM_LIST_MAX; ++i){
			if(m_GetRewardList[i, (int)eRewardListItem.KIND] != -1){
				ans = true;
				break;
			}
		}
		return ans;
	}
	//--------------------------------------------------------
	// 拡張報酬リストをレポートに渡す.
	//--------------------------------------------------------
	private void SendItemDataToReport(){
		// アイテムリストをクリアしておく.
		m_Main.RepDevMain.SetItemDataClear();

		// 渡した分格納しておく.
		m_Main.RepDevMain.GetRewardList = (int[,])m_GetRewardList.Clone();
	}




/*************************************************************/
// 全拡張完了用報酬.
/*************************************************************/
	//--------------------------------------------------------
	// 全拡張完了用アイテムリストを初期化する.
	//--------------------------------------------------------
	public void SetCompItemDataClear(){
		// This clears the completion table the same way as the development table and also resets
		// the window counter used by ContAllDevelopMsg.
		for(int i = 0;i < GET_ITEM_LIST_MAX; ++i){
			m_GetCompRewardList[i, (int)eRewardListItem.KIND]		= -1;
			m_GetCompRewardList[i, (int)eRewardListItem.MASTER_ID]	= -1;
			m_GetCompRewardList[i, (int)eRewardListItem.REWARD_NUM]	= -1;			
		}

		// とりあえずクリアしておく.
		m_GetCOmpRewardCnt = 0;
	}

	//--------------------------------------------------------
	// 通信で受け取った拡張報酬を調べ格納する.
	//--------------------------------------------------------
	public void SetCompItemData(int kind, int master_id, int reward_num){
		// Follows the same merge-or-append rules as SetItemData, including silently dropping new
		// pairs once all 10 slots are full.
		int i;
		bool add = true;
		for(i = 0;i < GET_ITEM_LIST_MAX; ++i){
			if(m_GetCompRewardList[i, (int)eRewardListItem.KIND] == kind &&
			   m_GetCompRewardList[i, (int)eRewardListItem.MASTER_ID] == master_id){
				m_GetCompRewardList[i, (int)eRewardListItem.REWARD_NUM] += reward_num;
				add = false;
				break;
			}
		}
		if(add==true){
			for(i = 0;i < GET_ITEM_LIST_MAX; ++i){
				// An empty row is found by its KIND of -1, just as in SetItemData.
				if(m_GetCompRewardList[i, (int)eRewardListItem.KIND] == -1){
					m_GetCompRewardList[i, (int)eRewardListItem.KIND]		= kind;
					m_GetCompRewardList[i, (int)eRewardListItem.MASTER_ID]	= master_id;
					m_GetCompRewardList[i, (int)eRewardListItem.REWARD_NUM]	= reward_num;
					break;
				}
			}
		}
	}

	//--------------------------------------------------------
	// おくる報酬があるか確認する.
	//--------------------------------------------------------
	private bool IsGetCompReward(int no = -1){
		// A no of -1 checks for any filled slot, and otherwise only slot no is checked.
		int i;
		bool ans = false;
		for(i = 0;i < GET_ITEM_LIST_MAX; ++i){
			// For example, no=1 checks only row 1, while no=-1 reports any filled row.
			if(no==-1 || no == i){
				if(m_GetCompRewardList[i, (int)eRewardListItem.KIND] != -1){
					ans = true;
					break;
				}
			}
		}
		return ans;
	}

/*************************************************************/
// UI系.
/*************************************************************/
	//--------------------------------------------------------
	// 描画.
	//--------------------------------------------------------	
	public void ContGuiMain(){
	}	
}
