/*
 * Runs one village screen as a per-frame state machine: the owner calls ContMain each frame and
 * ContGuiMain from OnGUI. ContMain runs the handler for the current eSTEP, then the periodic
 * refresh check, then updates and draws every display that exists. A step changes when m_StepReq
 * is written; the next ContMain adopts it and resets m_StepCnt, so the handler's IsFirstStep block
 * runs once, while m_StepSub orders the waits inside a step. Network helpers load the event,
 * quest, clear, history and reward data that the menu, detail, confirm, reward, log and
 * helper-selection displays show, and StepExit picks the next village scene from
 * VillageBtlRuinBackupParam.m_RouteId. While any of three tutorials is uncleared, TutoUpdate runs
 * before the step handler and can redirect steps.
 */
using System.Collections.Generic;
using UnityEngine;

// ベースクエストメイン
public class VillageBtlRuinMain
{
	// --------------------------------------------------------
	// 定数
	// --------------------------------------------------------

	private static readonly int STEP_SUB_EXIT = 9999;	// STEP_ENDER用サブステップナンバー

	// 「ルートID」は、外部から、呼び出されたことを明示する為の物です
	// 例）ホームから
	// 例）ルート編成から
	// 例）バトルが終わったから

	public enum eROUTE
	{
		/// <summary>
		/// StepInit reads the route to choose its first step and StepExit reads it again to pick
		/// the next scene; QUEST is set only by the quest-link button, RANKING only by the ranking
		/// button.
		/// </summary>
		NONE = 0,	// 不明
		HOME,		// ホーム
		ORG,		// 編成
		BATTLE,		// バトル
		RANKING,	// ランキング

		QUEST,		// クエスト

		NUM,
	}

	// 援軍追跡中かどうか
	public enum eCorpsEventKind
	{
		/// <summary>
		/// These values are compared with the integer m_EventKind of event list entries;
		/// GetEventData and IsEventEnable look only for UNION.
		/// </summary>
		FRIEND = 0,		// フレンド
		UNION,			// 追加攻略が出てる
		OTHER_UNION,	// 追加攻略がでてない　けど他の人のなら出てる
		NUM,
	}

	// ステップ番号
	public enum eSTEP
	{
		NONE = 0,

		// ステップは大分類
		// 変更に合わせて、サブステップの番号もつける
		INIT,		// 初期準備
		EXIT,		// 離脱

		IDLE,		// アイドリング

 		/// <summary>
 		/// The three load steps must stay consecutive and directly before QUEST_SELECT_MENU,
 		/// because each advances with m_StepReq++ on success instead of naming the step that
 		/// follows.
 		/// </summary>
 		QUEST_NET_LOAD_EVENT_LIST,		// 通信：編成イベント一覧
 		QUEST_NET_LOAD_QUEST_LIST,		// 通信：編成任務一覧
 		QUEST_NET_LOAD_CLEAR_LIST,		// 通信：編成任務クリア一覧

 		QUEST_SELECT_MENU,				// メニュー：編成任務選択画面
 		QUEST_TIMEUP,					// メニュー：編成任務選択画面 - タイムアップ
 		QUEST_TO_SHOP_CHECK,			// メニュー：編成任務選択画面 - スタミナ売り場へ行きますか
 		QUEST_TO_SHOP_MENU,				// 売り場
 		QUEST_TO_WEPMAX_CHECK,			// メニュー：編成任務選択画面 - 武器達成度達成済み
 		QUEST_TO_WEPMAX_MENU,			// メニュー：編成任務選択画面 - 武器達成度達成済み

 		DETAIL_NET_LOAD,				// 通信：編成詳細情報
 		DETAIL_SELECT_MENU,				// 編成詳細画面

 		HELPER_NET_LOAD,				// 通信：助っ人武器一覧
 		HELPER_SELECT_MENU,				// 助っ人武器一覧
 		HELPER_SELECT_INFO,				// 助っ人情報
 		HELPER_SELECT_DECIDE,			// 助っ人武器を選択するか確認

 		BEFORE_DRAMA,					// 戦闘前ドラマ
 		AFTER_DRAMA,					// 戦闘後ドラマ

 		HISTORY_NET_LOAD,				// 攻伏報酬履歴　通信
 		HISTORY_SELECT_MENU,			// 攻伏報酬履歴　メニュー
 		REWARD_NET_LOAD,				// 報酬受取　通信
 		REWARD_SELECT_MENU,				// 報酬受取　メニュー	
 		REWARD_NET_GET,					// 報酬受取　取得　通信
 		REWARD_UNLOCK_CHECK,			// 報酬受取　開封確認
 		REWARD_SHOP_CHECK,				// 報酬受取　石売り場へ行くか確認
 		REWARD_SHOP,					// 報酬受取　石売り場
 		REWARD_RESULT,					// 報酬受取　取得結果表示
 		REWARD_END_CHECK,				// 報酬受取　終了確認
 		REWARD_END,						// 報酬受取　終了

		NUM,
	}


	// --------------------------------------------------------
	// データマンバー
	// --------------------------------------------------------

	private VillageMain m_VillageMain;								// ビレッジメイン

	/// <summary>
	/// The network helpers are created once in the constructor and reused for every request; the
	/// quest and clear lists keep their last result, which the menu, detail and reward steps read
	/// by index.
	/// </summary>
	private VillageBtlRuinNetGetEventList m_NetGetEventList;		// イベント情報
	private VillageBtlRuinNetGetQuestList m_NetGetQuestList;		// 任務リスト
	private VillageBtlRuinNetGetQuestClearList m_NetGetQuestClearList;	// クリアリスト
	private VillageBtlRuinNetGetQuestHistory m_NetGetQuestHistory;	// 戦果
	private VillageBtlRuinNetSetReward m_NetSetReward;				// 報酬受取
	private VillageBtlRuinNetEndReward m_NetEndReward;				// 報酬終了
	private VillageQuestNetGetReserveList m_NetGetHelperList;		// 助っ人リスト取得
	private ComNetGetItemList m_NetGetItemList;						// 所持品リスト取得

	/// <summary>
	/// StepInit builds these displays, except m_DispDetail and m_DispWeaponMax, which the steps
	/// that show them create and finish; ContMain updates and draws each one that is not null.
	/// </summary>
	private VillageBtlRuinDispMenu m_DispMenu;						// 表示メニュー
	private VillageSoloDispQuestDetail m_DispDetail;				// 　└クエスト詳細
	private VillageSoloDispQuestConfirm m_DispConfirm;				// 　└クエスト確認
	private ComDisp2DWeaponMax m_DispWeaponMax;						// 　└武器MAX通知
	private VillageBtlRuinDispRewardMenu m_DispRewardMenu;			// 　└報酬一覧
	private VillageBtlRuinDispLogMenu m_DispLogMenu;				// 　└ログ一覧

	/// <summary>
	/// The helper row picked in StepHelperSelectMenu; StepHelperConfirm and StepHelperInfo turn it
	/// into display data, and a YES makes it the reserve user for battle.
	/// </summary>
	private ComSortUnitData m_HelperData;							// 助っ人のデータ
	private ComDisp2DInfoUser m_ComDisp2DInfoUser;					// ユーザー情報
	private ComDisp2DSelUnitWindow m_SelWindow;						// 武器選択
	/// <summary>
	/// The shared reference item created in StepInit and handed to every display class before any
	/// display is constructed; StepExit and ContChangeScene end the reference and clear it.
	/// </summary>
	private ComReferenceItemUnitLayout2 m_RefItemData;				// TBOXアイテム参照データ

	// --------------------------------------------------------

	private eSTEP m_Step;						// ステップ
	/// <summary>
	/// Handlers change step only by writing m_StepReq; StepExit alone also writes m_Step directly.
	/// The change takes effect at the start of the next ContMain.
	/// </summary>
	private eSTEP m_StepReq;					// ステップリクエスト
	/// <summary>
	/// It starts at -1 and goes back to -1 on each step change, so the increment at the top of
	/// ContMain makes it 0 on a step's first frame.
	/// </summary>
	private int m_StepCnt = -1;					// ステップカウント
	/// <summary>
	/// The sub-step inside the current step; most handlers reset it to 0 in their IsFirstStep
	/// block, and STEP_SUB_EXIT marks the final wait of StepHelperNetLoad.
	/// </summary>
	private int m_StepSub;						// サブステップ

	/// <summary>
	/// Taken from the menu's SelectUnitNo. It indexes QuestList after PANEL and PANEL_LOG but the
	/// clear list after PANEL_REWARD_LOG and PANEL_REWARD. The detail, sortie and helper steps read
	/// QuestList with it, so they depend on being reached through PANEL.
	/// </summary>
	private int m_SelectQuestNo = -1;			// 選択したクエストＮｏ

	/// <summary>
	/// The kind, raid ID and user ID are copied from the chosen quest or clear entry and sent as
	/// the history request; the title heads the log menu.
	/// </summary>
	private string m_BtlHistoryTitle = string.Empty;	// バトル履歴のタイトル
	private int m_BtlHistoryKind = -1;			// バトル履歴の種類
	private long m_BtlHistoryRaidId = -1;		// バトル履歴のレイドID
	private long m_BtlHistoryUserId = -1;		// バトル履歴のユーザーID

	/// <summary>
	/// The shop tab opened by StepQuestToShopMenu. The plus buttons set it directly, and a PANEL
	/// press with too little stamina sets ENERGY2 before the shop question.
	/// </summary>
	private ComShop.eTabType m_ShopType = ComShop.eTabType.NONE;	// ショップタブ

	/// <summary>
	/// The clear entry chosen with PANEL_REWARD. The reward steps read its date, kinds and counts,
	/// and StepRewardResult writes the received position and flag into its arrays.
	/// </summary>
	private CorpsQuestClear m_RefRewardData;				// 報酬データ
	/// <summary>
	/// Stone costs copied from the clear list. The reward steps use m_RewardStone1 when
	/// GetRewardNum is 1, m_RewardStone2 when it is 2, and zero for any other count.
	/// </summary>
	private int m_RewardStone1;	// 報酬で必要な石１
	private int m_RewardStone2;	// 報酬で必要な石２

	/// <summary>
	/// Lets the welcome voice play once per INIT pass. StepQuestSelectMenu clears it after the
	/// first fade-in, and every tutorial frame clears it too.
	/// </summary>
	private bool m_WelcomVoiceFg = true;		// 出迎え音声再生確認フラグ
	/// <summary>
	/// Enables the periodic refresh check in ContMain. StepInit sets it once the displays are
	/// built, and it is cleared at the start of INIT and on every tutorial frame.
	/// </summary>
	private bool m_NetSysParamFg = false;		// 動的情報の取得確認フラグ

	/// <summary>
	/// A refresh that is due but not yet handed to VillageMain; it stays set across steps until
	/// QUEST_SELECT_MENU turns it into VillageMain.NetDataReq.
	/// </summary>
	private bool m_NetSysParamReqFg = false;	// 動的対象取得リクエスト


	// ========================================================
	// 関数（外部から呼ばれる物）
	// ========================================================

	// --------------------------------------------------------
	// 初期化（シーンを切り替える時に使用されるはず
	// --------------------------------------------------------
	public VillageBtlRuinMain( VillageMain parent ){
		// オブジェクト作る
		m_VillageMain = parent;
		// Only the network helpers are made here; StepInit builds the displays after the shared
		// asset bundle finishes loading.
		m_NetGetEventList = new VillageBtlRuinNetGetEventList();
		m_NetGetQuestList = new VillageBtlRuinNetGetQuestList();
		m_NetGetQuestClearList = new VillageBtlRuinNetGetQuestClearList();
		m_NetGetQuestHistory = new VillageBtlRuinNetGetQuestHistory();
		m_NetGetHelperList = new VillageQuestNetGetReserveList();
		m_NetGetItemList = new ComNetGetItemList();
		m_NetSetReward = new VillageBtlRuinNetSetReward();
		m_NetEndReward = new VillageBtlRuinNetEndReward();

		// ステップ初期化
		m_StepReq = eSTEP.INIT;
	}

	// --------------------------------------------------------
	// プロパティ
	// --------------------------------------------------------

	// ステップ変更リクエストがあるか
	private bool IsStepReq{
		// ContMain syncs m_Step to m_StepReq before anything else, so within a frame this is true
		// only for requests made after that point; TutoUpdate relies on that to skip the step
		// handler.
		get{ return m_Step != m_StepReq; }
	}

	// ステップの初回か
	private bool IsFirstStep{
		get{ return m_StepCnt == 0; }
	}

	// タッチマネージャ
	private Layout2TouchManager TouchMgr{
		get{ return m_VillageMain.TouchMgr; }
	}

	// バックアップパラメータ
	private VillageBtlRuinBackupParam BackupParam{
		get{ return VillageBtlRuinBackupParam.Instance; }
	}

	// 出撃に使えるスタミナ
	private int QuestStamina{
		// The stamina that can pay a quest's m_SallyPoint: remaining raid points plus the value
		// ChkItemCorpsSortieItem returns. For example, 20 points and 5 from items give 25, so a
		// quest costing 30 goes to the shop question.
		get{ return ComUser.SortieRaidPointRest + ComUser.ChkItemCorpsSortieItem(); }
	}

	// --------------------------------------------------------
	// 初期化（シーンを切り替える時に使用されるはず
	// --------------------------------------------------------
	public void ContChangeScene(){
		// Ends the shared item reference before dropping it so its data can be released, then
		// nulls every display and helper. Because m_VillageMain becomes null too, the object must
		// not be stepped after this call.
		if( m_RefItemData != null ){
			if( m_RefItemData.DataReferenceItem != null ){
				DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
			}
			m_RefItemData = null;
		}

		m_SelWindow = null;
		m_DispLogMenu = null;
		m_DispRewardMenu = null;
		m_DispWeaponMax = null;
		m_DispConfirm = null;
		m_DispDetail = null;
		m_DispMenu = null;
		m_NetGetEventList = null;
		m_NetGetQuestList = null;
		m_NetGetQuestClearList = null;
		m_NetGetQuestHistory = null;
		m_NetEndReward = null;
		m_NetSetReward = null;
		m_NetGetHelperList = null;
		m_NetGetItemList = null;
		m_VillageMain = null;

		// GCを手動で行う
		if( AppEnv.ChkAndroid() == false ){
			// Manual garbage collection runs on every platform except Android.
			UnityTool.GC_Collect( this.GetType().FullName );
		}
	}

	// --------------------------------------------------------
	// メインルーチン
	// --------------------------------------------------------
	public void ContMain(){
		// ステップを反映
		if( m_Step != m_StepReq ){
			m_Step = m_StepReq;
			// Resetting to -1 lets the increment that follows make the counter 0, so the new
			// step's IsFirstStep block runs in this same frame.
			m_StepCnt = -1;
		}
		
		// カウンタ更新
		Utility.AddCount( ref m_StepCnt, 1 );

		// チュートリアル
		if( TutoUpdate() ){
			// When a tutorial handler requests a new step this frame, the step handler, the
			// refresh check and every display update and draw are all skipped for the frame.
			return;
		}

		// IDLE runs an empty handler, so while a tutorial drama holds the screen there, only
		// TutoUpdate moves it on.
		switch( m_Step ){
			case eSTEP.INIT:				StepInit();					break;
			case eSTEP.EXIT:				StepExit();					break;
			case eSTEP.IDLE:				StepIdle();					break;
			case eSTEP.QUEST_NET_LOAD_EVENT_LIST:	StepQuestNetLoadEventList();break;
			case eSTEP.QUEST_NET_LOAD_QUEST_LIST:	StepQuestNetLoadQuestList();break;
			case eSTEP.QUEST_NET_LOAD_CLEAR_LIST:	StepQuestNetLoadClearList();break;
			case eSTEP.QUEST_SELECT_MENU:	StepQuestSelectMenu();		break;
			case eSTEP.QUEST_TIMEUP:		StepQuestTimeup();			break;
			case eSTEP.QUEST_TO_SHOP_CHECK:	StepQuestToShopCheck();		break;
			case eSTEP.QUEST_TO_SHOP_MENU:	StepQuestToShopMenu();		break;
			case eSTEP.QUEST_TO_WEPMAX_CHECK:	StepQuestToWepmaxCheck();		break;
			case eSTEP.DETAIL_NET_LOAD:		StepDetailNetLoad();		break;
			case eSTEP.DETAIL_SELECT_MENU:	StepDetailMenu();			break;
			case eSTEP.HELPER_NET_LOAD:		StepHelperNetLoad();		break;
			case eSTEP.HELPER_SELECT_MENU:	StepHelperSelectMenu();		break;
			case eSTEP.HELPER_SELECT_INFO:	StepHelperInfo();			break;
			case eSTEP.HELPER_SELECT_DECIDE:	StepHelperConfirm();	break;
			case eSTEP.BEFORE_DRAMA:		StepBeforeDrama();		break;
			case eSTEP.AFTER_DRAMA:			StepAfterDrama();			break;
			case eSTEP.HISTORY_NET_LOAD:	StepHistoryNetLoad();		break;
			case eSTEP.HISTORY_SELECT_MENU:	StepHistorySelectMenu();	break;
			case eSTEP.REWARD_NET_LOAD:		StepRewardNetLoad();		break;
			case eSTEP.REWARD_SELECT_MENU:	StepRewardSelectMenu();		break;
			case eSTEP.REWARD_NET_GET:		StepRewardNetGet();			break;
			case eSTEP.REWARD_UNLOCK_CHECK:	StepRewardUnlockCheck();	break;
			case eSTEP.REWARD_SHOP_CHECK:	StepRewardShopCheck();		break;
			case eSTEP.REWARD_SHOP:			StepRewardShop();			break;
			case eSTEP.REWARD_RESULT:		StepRewardResult();			break;
			case eSTEP.REWARD_END_CHECK:	StepRewardEndCheck();		break;
			case eSTEP.REWARD_END:			StepRewardEnd();			break;
		}

		// 定期的な情報取得
		if( m_NetSysParamFg && ! ComDrama.IsLoadingFg ){
			// A refresh is wanted when the raid-point recovery countdown reaches 0 and VillageMain
			// has no data request pending, or on a phone in the frame where ComUpdate counts 1
			// after sleep; the check waits while a drama is loading.
			if( ComUser.GetSortieRaidPointAddRestTime() == 0 && VillageMain.NetDataReq == false ){
				m_NetSysParamReqFg = true;
			}else if( AppEnv.ChkPhone() && ComUpdate.Instance.CntAfterSleep == 1 ){
				// スリープ復帰
				m_NetSysParamReqFg = true;
			}
			// 時刻合わせ
			if( m_NetSysParamReqFg ){
				// Only QUEST_SELECT_MENU hands the refresh to VillageMain and clears the pending
				// flag. Every other step leaves it pending, so a refresh that falls due during a
				// detail, helper, shop or reward step fires on the next return to the menu.
				switch( m_Step ){
					case eSTEP.QUEST_SELECT_MENU:
						VillageMain.NetDataReq = true;
						m_NetSysParamReqFg = false;
						break;



					case eSTEP.INIT:
					case eSTEP.EXIT:
					case eSTEP.IDLE:
					case eSTEP.QUEST_NET_LOAD_EVENT_LIST:
					case eSTEP.QUEST_NET_LOAD_QUEST_LIST:
					case eSTEP.QUEST_NET_LOAD_CLEAR_LIST:
					case eSTEP.QUEST_TIMEUP:
					case eSTEP.QUEST_TO_SHOP_CHECK:
					case eSTEP.QUEST_TO_SHOP_MENU:
					case eSTEP.QUEST_TO_WEPMAX_CHECK:
					case eSTEP.QUEST_TO_WEPMAX_MENU:
					case eSTEP.DETAIL_NET_LOAD:
					case eSTEP.DETAIL_SELECT_MENU:
					case eSTEP.HELPER_NET_LOAD:
					case eSTEP.HELPER_SELECT_MENU:
					case eSTEP.HELPER_SELECT_INFO:
					case eSTEP.HELPER_SELECT_DECIDE:
					case eSTEP.BEFORE_DRAMA:
					case eSTEP.AFTER_DRAMA:
					case eSTEP.HISTORY_NET_LOAD:
					case eSTEP.HISTORY_SELECT_MENU:
					case eSTEP.REWARD_NET_LOAD:
					case eSTEP.REWARD_SELECT_MENU:
					case eSTEP.REWARD_NET_GET:
					case eSTEP.REWARD_UNLOCK_CHECK:
					case eSTEP.REWARD_SHOP_CHECK:
					case eSTEP.REWARD_SHOP:
					case eSTEP.REWARD_RESULT:
					case eSTEP.REWARD_END_CHECK:
					case eSTEP.REWARD_END:
					default:
						break;
				}
			}
		}


		// 表示
		if( m_DispMenu != null ){
			// The countdown text shows 00:00 when GetSortieRaidPointAddRestTime returns -1;
			// otherwise the remaining time is formatted. The stamina display is refreshed every
			// frame before the menu updates.
			string recoverString = "00:00";
			long addTime = ComUser.GetSortieRaidPointAddRestTime();
			if( addTime != -1 ){
				recoverString = UtilClock.ConvDateTimeString5( addTime );
			}
			m_DispMenu.SetStaminaDisp( ComUser.SortieRaidPointRest, ComUser.ChkItemCorpsSortieItem(), recoverString );
			m_DispMenu.ContMain();
			m_DispMenu.ContDraw();
		}
		if( m_DispDetail != null ){
			m_DispDetail.ContMain();
			m_DispDetail.ContDraw();
		}
		if( m_DispConfirm != null ){
			m_DispConfirm.ContMain();
			m_DispConfirm.ContDraw();
		}
		if( m_DispRewardMenu != null ){
			m_DispRewardMenu.ContMain();
			m_DispRewardMenu.ContDraw();
		}
		if( m_DispLogMenu != null ){
			m_DispLogMenu.ContMain();
			m_DispLogMenu.ContDraw();
		}
		if( m_ComDisp2DInfoUser != null ){
			m_ComDisp2DInfoUser.ContMain();
		}
		if( m_DispWeaponMax != null ){
			m_DispWeaponMax.ContMain();
		}
		if( m_SelWindow != null ){
			m_SelWindow.ContMain();
			m_SelWindow.ContDraw();
		}
	}

	// --------------------------------------------------------
	// 定期更新（OnGUIで呼ばれるやつ　主にTouchScreen用）
	// --------------------------------------------------------
	public void ContGuiMain(){

		// 入力更新
		if( m_DispMenu != null ){
			// Input is forwarded in the same order as drawing; m_DispConfirm gets no OnGUI call
			// here and is driven only from ContMain.
			m_DispMenu.ContOnGUI();
		}
		if( m_DispDetail != null ){
			m_DispDetail.ContOnGUI();
		}
		if( m_DispRewardMenu != null ){
			m_DispRewardMenu.ContOnGUI();
		}
		if( m_DispLogMenu != null ){
			m_DispLogMenu.ContOnGUI();
		}
		if( m_ComDisp2DInfoUser != null ){
			m_ComDisp2DInfoUser.ContGuiMain();
		}
		if( m_DispWeaponMax != null ){
			m_DispWeaponMax.ContGuiMain();
		}
		if( m_SelWindow != null ){
			m_SelWindow.ContOnGUI();
		}
	}


	// ========================================================
	// ステップ
	// ========================================================

	// --------------------------------------------------------
	// 処理ステップ[初期化]
	// --------------------------------------------------------
	private void StepInit()
	{
		
		// Sub-step 0 waits until VillageMain has no pending data request and starts loading the
		// shared bundle. Sub-step 1 builds the displays once loading ends. Sub-step 2 waits until
		// every display reports Enable. Sub-step 3 chooses the first real step from the route.
		if( IsFirstStep ){
			// 編成中のキャラクタを非表示
			m_VillageMain.SetModelDisp( false );
			m_NetSysParamFg = false;
			m_WelcomVoiceFg = true;
			m_StepSub = 0;
		}


		if( m_StepSub == 0 ){
			if( VillageMain.NetDataReq ){
				return;
			}

			// The same reference item is registered on every display class before any instance
			// exists, so all displays built in sub-step 1 share this one loaded reference.
			m_RefItemData = new ComReferenceItemUnitLayout2( this.ToString() );

			VillageBtlRuinDispMenu.SetDataReferenceItem( m_RefItemData );
			VillageBtlRuinDispLogMenu.SetDataReferenceItem( m_RefItemData );
			VillageBtlRuinDispRewardMenu.SetDataReferenceItem( m_RefItemData );
			VillageSoloDispQuestDetail.SetDataReferenceItem( m_RefItemData );
			VillageSoloDispQuestConfirm.SetDataReferenceItem( m_RefItemData );
			ComDisp2DSelUnitWindow.SetDataReferenceItem( m_RefItemData );

			m_RefItemData.AddRefItem();

			// Starting the reference count here pairs with the EndReference calls in StepExit and
			// ContChangeScene.
			DataReferenceCounter.StartReference( m_RefItemData.DataReferenceItem );
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();

			m_StepSub ++;
		}else if( m_StepSub == 1 ){

			if( m_RefItemData.DataReferenceItem.LoadAssetBundle_Update() ){
				// メニュー
				if( m_DispMenu == null ){
					m_DispMenu = new VillageBtlRuinDispMenu( m_VillageMain.TouchMgr, Render2DManager.eLayer.BOTTOM );
					m_DispMenu.InitStart();
					// The reload button is shown only once the CORPS_RELOAD tutorial ID checks
					// true.
					if( ComTutorial.ChkTutoId( (int)ComDefine.eTutorial.CORPS_RELOAD ) ){
						m_DispMenu.SetReloadButtonDisp( nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
					}
				}
				// 確認メニュー
				if( m_DispConfirm == null ){
					m_DispConfirm = new VillageSoloDispQuestConfirm( m_VillageMain.TouchMgr, m_DispMenu.LayerMax + 2 );
					m_DispConfirm.InitStart();
				}
				// 報酬メニュー
				if( m_DispRewardMenu == null ){
					m_DispRewardMenu = new VillageBtlRuinDispRewardMenu( m_VillageMain.TouchMgr, m_DispMenu.LayerMax + 1 );
					m_DispRewardMenu.InitStart();
				}
				// ログメニュー
				if( m_DispLogMenu == null ){
					m_DispLogMenu = new VillageBtlRuinDispLogMenu( m_VillageMain.TouchMgr, m_DispMenu.LayerMax + 1 );
					m_DispLogMenu.InitStart();
				}
				// ソート選択
				if( m_SelWindow == null ){
					m_SelWindow = new ComDisp2DSelUnitWindow( m_VillageMain.TouchMgr, m_DispMenu.LayerMax );
					m_SelWindow.InitStart();
				}

				// 動的情報の取得
				m_NetSysParamFg = true;

				m_StepSub ++;
			}

		}else if( m_StepSub == 2 ){
			// Each display finishes its own start-up over several frames; the step moves on only
			// when all five are enabled.
			if( ! m_DispMenu.Enable ){
				return;
			}
			if( ! m_DispConfirm.Enable ){
				return;
			}
			if( ! m_DispRewardMenu.Enable ){
				return;
			}
			if( ! m_DispLogMenu.Enable ){
				return;
			}
			if( ! m_SelWindow.Enable ){
				return;
			}
			m_StepSub ++;
		}else if( m_StepSub == 3 ){
			// BATTLE also asks VillageMain to load the village map and goes through AFTER_DRAMA.
			// ORG and RANKING keep the backup parameters as they are. Any other route resets them.
			// Every route except BATTLE starts by loading the event list.
			switch( BackupParam.m_RouteId ){
				case eROUTE.BATTLE:
					m_StepReq = eSTEP.AFTER_DRAMA;
					m_VillageMain.VilMapLoadReq = true;
					break;
				case eROUTE.ORG:
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
					break;
				case eROUTE.RANKING:
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
					break;
				default:
					BackupParam.Reset();
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
					break;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ[離脱]
	// --------------------------------------------------------
	private void StepExit()
	{
		
		// 強制終了リクエスト待ち
		if( ComDisp2DJumpSceneRequest.IsRequest() ){
			// While a scene jump request is pending, each exit frame calls JumpWaitRequest; the
			// final else branch below then follows that request.
			ComDisp2DJumpSceneRequest.JumpWaitRequest();
		}
		
		if( IsFirstStep ){
			m_StepSub = 0;
		}

		// Sub-step 0 waits for the fade-out and starts a drama reset. Sub-step 1 waits for the
		// reset to finish. Sub-step 2 tears everything down and requests the next scene in that
		// same frame.
		if( m_StepSub == 0 ){
			if( Fader.FadeOutNow() ){
				ComDrama.DramaReset();
				m_StepSub ++;
			}
			
		}else if( m_StepSub == 1 ){
			
			if( ComDrama.IsDramaResetEnd() ){
				m_StepSub ++;
			}

		}else if( m_StepSub == 2 ){


			// Each display is finished and nulled so that ContMain and ContGuiMain stop driving
			// it.
			if( m_SelWindow != null ){
				m_SelWindow.SetFinish();
				m_SelWindow = null;
			}
			if( m_DispLogMenu != null ){
				m_DispLogMenu.SetFinish();
				m_DispLogMenu = null;
			}
			if( m_DispRewardMenu != null ){
				m_DispRewardMenu.SetFinish();
				m_DispRewardMenu = null;
			}
			if( m_DispMenu != null ){
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}
			if( m_DispDetail != null ){
				m_DispDetail.SetFinish();
				m_DispDetail = null;
			}
			if( m_DispConfirm != null ){
				m_DispConfirm.SetFinish();
				m_DispConfirm = null;
			}

			// Ending the reference and then unloading unreferenced village data releases the
			// shared bundle. Nulling the field keeps ContChangeScene from ending the reference a
			// second time.
			if( m_RefItemData != null ){
				if( m_RefItemData.DataReferenceItem != null ){
					DataReferenceCounter.EndReference( m_RefItemData.DataReferenceItem );
					DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault );
				}
				m_RefItemData = null;
			}
			
			m_HelperData = null;
			m_ComDisp2DInfoUser = null;

			// Setting m_Step and m_StepReq together, with the counter at -1, means the object
			// starts over from StepInit's first frame if ContMain is called again.
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = -1;

			// Only the solo backup is reset here. This screen's own backup parameters are reset
			// only in the branches below that call Reset, so the BATTLE and ORG routes keep
			// m_RouteId for the next StepInit.
			VillageSoloBackupParam.Instance.Reset();

			// 戦闘へ遷移
			if( BackupParam.m_RouteId == eROUTE.BATTLE ){
				
				// Before the battle scene, unreferenced in-game data and unused assets are
				// unloaded and memory is collected, and the current village scene is stored in
				// VilSceneBattle.
				DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.Ingame );
				ResourceManager.Instance.UnloadUnusedAssets();
				UnityTool.GC_Collect( this.GetType().FullName );

				m_VillageMain.VilSceneBattle = m_VillageMain.VilScene;
				m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.BATTLE );

				// 編成画面へ遷移
			}else if( BackupParam.m_RouteId == eROUTE.ORG ){
				OrganizeMainView.SetInitParam( null, null, ComUser.GetOrgCurrentPage() );
				m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.ORGANIZE_VIEW, true, new ComResumeDummy("ORGANIZE"), false );

				// クエスト画面
			}else if( BackupParam.m_RouteId == eROUTE.QUEST ){
				// クエスト画面に戻らず、ホーム画面は選択されるよって認識したらエラーコード出ても画面戻るバグ発生
				// ホームへ行かれる場合はクエスト画面を終了してもらう
				ComUser.FindCorpsActivateFg = false;
				// FindCorpsActivateFg ends up true when either the quest list or the clear list
				// from the last load holds at least one entry. It is false otherwise, or when
				// those helpers are null.
				if( m_NetGetQuestList != null && m_NetGetQuestList.QuestListNum > 0 ){
					ComUser.FindCorpsActivateFg = true;
				}
				if( m_NetGetQuestClearList != null && m_NetGetQuestClearList.ListNum > 0 ){
					ComUser.FindCorpsActivateFg = true;
				}
				
				BackupParam.Reset();
				m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.SOLO );

				// ランキングシーンへ遷移
			}else if( BackupParam.m_RouteId == eROUTE.RANKING ){
				BackupParam.Reset();
				// The ranking scene gets the first UNION event and the first arrival event from
				// the last event list load; these come from this object's own list, so calling
				// BackupParam.Reset first does not change what is passed.
				VillageCorpsRankingMain.SetInitParam( GetEventData(), GetArrivalEventData() );
				m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.CORPS_RANKING, true, null, false );
			}else{
				BackupParam.Reset();
				// Any other route goes to the scene of a pending jump request, or home when there
				// is none.
				if( ComDisp2DJumpSceneRequest.IsRequest() ){
					m_VillageMain.SetVilSceneReq( ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, null, true );
				}else{
					m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.HOME );
				}
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ
	// --------------------------------------------------------
	private void StepIdle(){
	}


	// --------------------------------------------------------
	// 処理ステップ [QUEST_NET_LOAD_EVENT_LIST] クエストリストここから
	// --------------------------------------------------------
	private void StepQuestNetLoadEventList(){

		// The first frame plays the screen BGM and sends the request, then returns so polling
		// starts next frame. Later frames show the connection icon until a result arrives.
		if( IsFirstStep ){
			m_VillageMain.SoundMain.PlayBgm( VillageSoundMain.eBgmType.STORY02 );
			m_NetGetEventList.Request();
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_NetGetEventList.ChkSuccess() ){
				// Success moves to QUEST_NET_LOAD_QUEST_LIST through the enum order. Error and
				// failure both open the error page with the server's code and message.
				m_StepReq ++;
			}else if( m_NetGetEventList.ChkError() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetEventList.ResultCode, m_NetGetEventList.ErrorMessage, true );
			}else if( m_NetGetEventList.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetEventList.ResultCode, m_NetGetEventList.ErrorMessage, true );
			}else{
				// アイコンを表示
				ComDispIcon.Instance.SetDispConnectReq();
			}
		}
	}

	private void StepQuestNetLoadQuestList(){
		if( IsFirstStep ){
			// Both find flags are cleared before each quest list load; StepExit sets
			// FindCorpsActivateFg again from the loaded lists when the player leaves through the
			// quest link.
			ComUser.FindCorpsActivateFg = false;
			ComUser.FindRareCorpsActivateFg = false;
			m_NetGetQuestList.Request();
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_NetGetQuestList.ChkSuccess() ){
				m_StepReq ++;
			}else if( m_NetGetQuestList.ChkError() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestList.ResultCode, m_NetGetQuestList.ErrorMessage, true );
			}else if( m_NetGetQuestList.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestList.ResultCode, m_NetGetQuestList.ErrorMessage, true );
			}
		}
	}

	private void StepQuestNetLoadClearList(){
		if( IsFirstStep ){
			m_NetGetQuestClearList.Request();
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_NetGetQuestClearList.ChkSuccess() ){
				// Success moves on to QUEST_SELECT_MENU. Every path back to the menu that reloads
				// data starts at the event list, so the three lists the menu reads come from one
				// reload sequence.
				m_StepReq ++;
			}else if( m_NetGetQuestClearList.ChkError() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestClearList.ResultCode, m_NetGetQuestClearList.ErrorMessage, true );
			}else if( m_NetGetQuestClearList.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestClearList.ResultCode, m_NetGetQuestClearList.ErrorMessage, true );
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [QUEST_SELECT_MENU] メイン　編成任務表示メニュー
	// --------------------------------------------------------
	private void StepQuestSelectMenu(){

		// The first frame rebuilds the whole menu from cached data, so coming back here from a
		// shop, detail, history or weapon dialog redraws the lists without a new request.
		if( IsFirstStep ){
			
			// Each banner shows period text (start to ranking end, or start to arrival end) only
			// while its event is inside its period. isPeriodDisp is true when either event is, and
			// it is also passed to the quest list.
			CorpsEventData eventdata = GetEventData(0);
			CorpsArrivalEventData arrivaldata = GetArrivalEventData(0);
			string unionDispPeriodTitle = string.Empty;
			string unionDispPeriodText = string.Empty;
			string arrivalDispPeriodTitle = string.Empty;
			string arrivalDispPeriodText = string.Empty;
			bool isPeriodDisp = false;
			// 追加攻略メニュー表示期間
			if( eventdata != null && eventdata.IsEventPeriod() ){
				isPeriodDisp = true;
				unionDispPeriodTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 835 );
				unionDispPeriodText = ComMessage.GetText( ComMessage.eMesData.COMMON, 832, UtilClock.ConvDateTimeString6( eventdata.StartDate ), UtilClock.ConvDateTimeString6( eventdata.RankEndDate ) );
			}else{
				unionDispPeriodTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 833 );
			}
			// 追跡メニュー表示期間
			if( arrivaldata != null && arrivaldata.IsEventPeriod() ){
				isPeriodDisp = true;
				arrivalDispPeriodTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 836 );
				arrivalDispPeriodText = ComMessage.GetText( ComMessage.eMesData.COMMON, 832, UtilClock.ConvDateTimeString6( arrivaldata.StartDate ), UtilClock.ConvDateTimeString6( arrivaldata.ArrivalEndDate ) );
			}else{
				arrivalDispPeriodTitle = ComMessage.GetText( ComMessage.eMesData.COMMON, 834 );
			}
			
			// The gauge and combo display use GetPeriodUnionEventData rather than the first UNION
			// event read above; with no such event the gauge gets 0 of 0.
			eventdata = m_NetGetEventList.GetPeriodUnionEventData();
			m_DispMenu.SetQuestList(
				m_NetGetQuestList.QuestList,
				m_NetGetQuestList.QuestListNum,
				m_NetGetQuestClearList.List,
				m_NetGetQuestClearList.ListNum,
				isPeriodDisp
			);
			m_DispMenu.SetUnionBanner( isPeriodDisp, unionDispPeriodTitle, unionDispPeriodText, arrivalDispPeriodTitle, arrivalDispPeriodText );
			
			if( eventdata != null ){
				m_DispMenu.SetRareRaidGauge( eventdata.m_UnionSubdueCount, eventdata.m_UnionNeedCount );
			}else{
				m_DispMenu.SetRareRaidGauge( 0, 0 );
			}
			m_DispMenu.SetComboDisp( m_NetGetEventList.GetPeriodUnionEventData() );

			m_DispMenu.DispEnable = true;
			m_StepSub = 0;
		}
		
		if( m_StepSub == 0 ){

			// Sub-step 0 waits for the tips to clear and for the fade-in. The welcome voice plays
			// only on the first pass after INIT, and only when there is at least one quest.
			if( ! m_VillageMain.ChkTipsClear() )
			{
				return;
			}

			if( Fader.FadeInNow() ){

				// 出迎えボイス再生
				if( m_WelcomVoiceFg ){
					m_WelcomVoiceFg = false;
					if( m_NetGetQuestList.QuestListNum > 0 ){
						m_VillageMain.SoundMain.PlaySeVoice( VillageSoundMain.eSeType.VOICE_CORPS1 );
					}
				}

				m_DispMenu.ResetButtonInfo();
				m_DispMenu.TouchEnable = true;
				m_StepSub ++;
			}
		}else if( m_StepSub == 1 ){

			// コンボゲージ演出中に追加攻略メニュー終了したら、ゲージだけ通常に戻す
			m_DispMenu.SetComboDisp( m_NetGetEventList.GetPeriodUnionEventData());

			// 任務情報表示演出待ち
			m_DispMenu.UpdateQuestList();
			
			// Sub-step 1 runs every frame: it refreshes the combo display and the quest list
			// animation before reading the pressed button.
			switch( m_DispMenu.SelectButtonId ){
				case VillageBtlRuinDispMenu.eBUTTON.BACK:
					BackupParam.Reset();
					m_StepReq = eSTEP.EXIT;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.RELOAD:
					// RELOAD reruns the whole three-request load chain.
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.QUEST_LINK:
					BackupParam.m_RouteId = eROUTE.QUEST;
					m_StepReq = eSTEP.EXIT;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PLUS_STAMINA:
					m_DispMenu.ResetButtonInfo();
					m_ShopType = ComShop.eTabType.ENERGY2;
					m_StepReq = eSTEP.QUEST_TO_SHOP_MENU;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PLUS_FUNDS:
					m_DispMenu.ResetButtonInfo();
					m_ShopType = ComShop.eTabType.GOLD;
					m_StepReq = eSTEP.QUEST_TO_SHOP_MENU;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PLUS_MTRL:
					m_DispMenu.ResetButtonInfo();
					m_ShopType = ComShop.eTabType.MATERIAL;
					m_StepReq = eSTEP.QUEST_TO_SHOP_MENU;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PLUS_STONE:
					m_DispMenu.ResetButtonInfo();
					m_ShopType = ComShop.eTabType.MAG_STONE;
					m_StepReq = eSTEP.QUEST_TO_SHOP_MENU;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.RANKING:
					BackupParam.m_RouteId = eROUTE.RANKING;
					m_StepReq = eSTEP.EXIT;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PANEL:
					// The checks run in order and the first hit wins: an expired quest, then full
					// weapon storage, then too little stamina. For example, a quest whose end is
					// before the server clock goes to QUEST_TIMEUP even if stamina is also short.
					m_SelectQuestNo = m_DispMenu.SelectUnitNo;
					m_DispMenu.ResetButtonInfo();

					long endDt = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_EndDtLong; 
					long nowDt = ComUpdate.Instance.GetServerClockLong();
					if( endDt < nowDt ){
						m_StepReq = eSTEP.QUEST_TIMEUP;
						return;
					}

					// 所持武器数
					if( ComUser.OwnerWeaponNum >= ComUser.OwnerWeaponMax ){
						m_StepReq = eSTEP.QUEST_TO_WEPMAX_CHECK;
						return;
					}

					if( m_NetGetQuestList.QuestList[m_SelectQuestNo].m_SallyPoint > QuestStamina ){
						m_ShopType = ComShop.eTabType.ENERGY2;
						m_StepReq = eSTEP.QUEST_TO_SHOP_CHECK;
						return;
					}

					// The raid type, detail ID and quest number as a string are kept in the backup
					// parameters; the sortie later copies the first two into ComBattle.
					BackupParam.m_RaidType = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_EventKind;
					BackupParam.m_RaidDtlId = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_FindRaidDtlId;
					BackupParam.m_DramaId = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_QuestNo.ToString();
					m_StepReq = eSTEP.DETAIL_NET_LOAD;
					break;
				
				case VillageBtlRuinDispMenu.eBUTTON.PANEL_LOG:
					m_SelectQuestNo = m_DispMenu.SelectUnitNo;
					// The log and reward-log buttons differ only in the list they read; both fill
					// the same history fields and go to HISTORY_NET_LOAD.
					m_BtlHistoryTitle = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_QuestName;
					m_BtlHistoryKind = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_EventKind;
					m_BtlHistoryRaidId = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_FindRaidId;
					m_BtlHistoryUserId = m_NetGetQuestList.QuestList[m_SelectQuestNo].m_FindUserId;
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.HISTORY_NET_LOAD;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PANEL_REWARD_LOG:
					m_SelectQuestNo = m_DispMenu.SelectUnitNo;
					m_BtlHistoryTitle = m_NetGetQuestClearList.List[m_SelectQuestNo].m_QuestName;
					m_BtlHistoryKind = m_NetGetQuestClearList.List[m_SelectQuestNo].m_EventKind;
					m_BtlHistoryRaidId = m_NetGetQuestClearList.List[m_SelectQuestNo].m_FindRaidId;
					m_BtlHistoryUserId = m_NetGetQuestClearList.List[m_SelectQuestNo].m_FindUserId;
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.HISTORY_NET_LOAD;
					break;
				case VillageBtlRuinDispMenu.eBUTTON.PANEL_REWARD:
					m_SelectQuestNo = m_DispMenu.SelectUnitNo;
					// Keeps the chosen clear entry and both stone costs; the reward steps use them
					// until the next PANEL_REWARD.
					m_RefRewardData = m_NetGetQuestClearList.List[m_SelectQuestNo];
					m_RewardStone1 = m_NetGetQuestClearList.RewardStone1; 
					m_RewardStone2 = m_NetGetQuestClearList.RewardStone2; 
					m_DispMenu.ResetButtonInfo();
					m_StepReq = eSTEP.REWARD_NET_LOAD;
					break;
				// Any other button is dropped by resetting it and turning touch back on, so input
				// keeps flowing.
				default:
					// 入力を委ね直す
					if( m_DispMenu.SelectButtonId != VillageBtlRuinDispMenu.eBUTTON.NONE ){
						m_DispMenu.ResetButtonInfo();
						m_DispMenu.TouchEnable = true;
					}
					break;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [QUEST_TIMEUP] クエストリスト - タイムアップ
	// --------------------------------------------------------
	private void StepQuestTimeup(){
		if( IsFirstStep ){
			// The alert shows message 821, and OK reloads all three lists from the event list.
			ComAlart.SetNormalSSWindowOk( 821 );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			ComAlart.eButton inputButton = ComAlart.GetInputButton();
			switch( inputButton ){
				case ComAlart.eButton.OK:
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
					break;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [QUEST_TO_WEPMAX_CHECK] クエストリスト - 所持武器数がMAXかチェック
	// --------------------------------------------------------
	private void StepQuestToWepmaxCheck()
	{
		if( IsFirstStep ){
			// The dialog sits one layer above the menu. Sub-step 0 moves to EXIT if the dialog
			// starts a scene jump. Because the sub-step 1 check is not in an else branch, cleanup
			// runs in the same frame the dialog reports EXIT.
			m_DispWeaponMax = new ComDisp2DWeaponMax( m_DispMenu.LayerMax + 1, m_VillageMain );
			m_DispWeaponMax.InitStart();
			m_DispWeaponMax.SetDialogType( WeaponMaxTool.DialogType.MoveSceneOrMaxup );
			m_DispWeaponMax.SetDispReq();
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( ComDisp2DJumpSceneRequest.IsRequest() ){
				m_StepReq = eSTEP.EXIT;
				return;
			}
			if( m_DispWeaponMax.InputType == ComDisp2DWeaponMax.eInputType.EXIT ){
				m_StepSub ++;
			}
		}

		if( m_StepSub == 1 ){
			if( m_DispWeaponMax != null ){
				m_DispWeaponMax.SetFinish();
				m_DispWeaponMax = null;
			}
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.DispEnable = true;
			m_StepReq = eSTEP.QUEST_SELECT_MENU;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [DETAIL_NET_LOAD] クエスト詳細
	// --------------------------------------------------------
	private void StepDetailNetLoad(){

		// No request is made despite the step name. The detail is built from the cached quest
		// entry at m_SelectQuestNo, the boss flag is forced on, and every bomdora row is copied
		// into four parallel arrays of BomDoraListNum entries.
		if( IsFirstStep ){
			// クエスト情報
			VillageSoloQuestDetail questData = new VillageSoloQuestDetail();
			questData.m_QuestName = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_QuestName;
			questData.m_QuestDesc = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_QuestDesc;
			questData.m_Difficult = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_Difficulty;
			questData.m_BossFg = true;
			questData.m_BossImageId = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_BossImageId;
			questData.m_BossHp = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_RaidTotalHp;
			questData.m_BossDamage = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_RaidTotalDamage;
			questData.m_BomdoraEnable = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_BomdoraEnable;
			questData.m_BomdoraItemId = new int[ m_NetGetQuestList.BomDoraListNum ];
			questData.m_BomdoraSkillId = new int[ m_NetGetQuestList.BomDoraListNum ];
			questData.m_BomdoraCount = new int[ m_NetGetQuestList.BomDoraListNum ];
			questData.m_BomdoraIconId = new int[ m_NetGetQuestList.BomDoraListNum ];
			for( int i = 0 ; i < m_NetGetQuestList.BomDoraListNum ; i ++ ){
				questData.m_BomdoraItemId[i] = m_NetGetQuestList.BomDoraList[i].m_ItemId;
				questData.m_BomdoraSkillId[i] = m_NetGetQuestList.BomDoraList[i].m_SkillId;
				questData.m_BomdoraCount[i] = m_NetGetQuestList.BomDoraList[i].m_SkillCount;
				questData.m_BomdoraIconId[i] = m_NetGetQuestList.BomDoraList[i].m_IconId;
			}

			m_DispDetail = new VillageSoloDispQuestDetail( m_VillageMain.TouchMgr, m_DispMenu.LayerMax + 1 );
			m_DispDetail.InitStart();
			long power = 0;
			
			power = ComUser.GetOrgCurrentData().CalcPowerValue();
			m_DispDetail.SetBattlePoint( power );
			m_DispDetail.SetQuestData( questData );
			m_DispDetail.SetOrgData( null, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5 );
			// For a quest that allows bomdora, the first listed skill is the default, and a saved
			// ComOption.CorpsBomdoraId found in the list overrides it. For example, saved 12 with
			// skills [7, 12] keeps 12 at index 1, while saved 99 falls back to 7 at index 0. An
			// empty list stores -1; quests without bomdora leave the option as saved.
			if( questData.m_BomdoraEnable ){
				if( questData.m_BomdoraSkillId.Length > 0 ){
					int beforekind = ComOption.CorpsBomdoraId;
					// ボンドラの初期値は、ボンドラリストの最初のものを指定する
					ComOption.CorpsBomdoraId = questData.m_BomdoraSkillId[0];
					m_DispDetail.SetBomdoraNo( 0 );
					if( beforekind != -1 ){
						// 記録があったらそれで上書きする
						for( int i = 0 ; i < questData.m_BomdoraSkillId.Length ; i++ ){
							if( beforekind == questData.m_BomdoraSkillId[i] ){
								ComOption.CorpsBomdoraId = beforekind;
								m_DispDetail.SetBomdoraNo( i );
								break;
							}
						}
					}
				}else{
					ComOption.CorpsBomdoraId = -1;
				}
			}
			// The option is saved every time the detail opens, whether or not it changed.
			ComOption.ContSave();
			m_DispDetail.WindowOpen();
			// Touch stays off until the first frame of DETAIL_SELECT_MENU turns it on.
			m_DispDetail.TouchEnable = false;
			
			// ----チュートリアル処理----
			
			// クエスト詳細画面　
			if (!ComTutorial.ChkTutoId((int)ComDefine.eTutorial.CORPS_SOLO)) 
			{
				// フォーメーション変更とBACKのボタンのみ表示
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.CLOSE, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				// While any of the three tutorials is uncleared, the same four buttons are set to
				// the GLAYOUT state; the three branches differ only in which tutorial they test.
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.DECK, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.ORG_PREV, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			}
			// クエスト出撃ドラマ
			else if (!ComTutorial.ChkTutoId((int)ComDefine.eTutorial.CORPS_SORTIE)) 
			{
				// フォーメーション変更、出撃、BACKのみ表示
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.CLOSE, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.DECK, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.ORG_PREV, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			}
			// 凸ボスバッジドラマ
			else if (!ComTutorial.ChkTutoId((int)ComDefine.eTutorial.CORPS_WANTED_MSG)) 
			{
				// フォーメーション変更とBACKのボタンのみ
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.CLOSE, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.DECK, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
				m_DispDetail.SetButtonDisp(VillageSoloDispQuestDetail.eBUTTON.ORG_PREV, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT);
			}
			// ----チュートリアル処理----
			

			m_DispMenu.DispEnable = true;
			
			// The boss HP is stored in ComBattle here; the sortie sets it again from the same
			// entry.
			ComBattle.CorpsTotalHp = questData.m_BossHp; 
		}

		// Each frame waits for the fade-in before moving on. This step is also re-entered from the
		// helper list's BACK, which rebuilds the detail window because the sortie finished it.
		if( Fader.FadeInNow() ){
			m_StepReq = eSTEP.DETAIL_SELECT_MENU;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [DETAIL_SELECT_MENU] クエスト詳細 - メニュー
	// --------------------------------------------------------
	private void StepDetailMenu(){

		if( IsFirstStep ){
			m_DispDetail.ResetButtonInfo();
			m_DispDetail.TouchEnable = true;
			m_StepSub = 0;
		}

		if( m_StepSub == 0 ){
			long power;
			// Sub-step 0 reads the detail window's button every frame. Sub-step 1 waits for the
			// close animation, then finishes the window and returns to the menu.
			switch( m_DispDetail.SelectButtonId ){
				case VillageSoloDispQuestDetail.eBUTTON.CLOSE:
					m_DispDetail.ResetButtonInfo();
					m_DispDetail.WindowClose();
					m_StepSub++;
					break;
				case VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT:
					// The five formation pages wrap around: NEXT from page 4 gives 5, which
					// becomes 0, and PREV from page 0 gives -1, which becomes 4. Power and
					// formation are recomputed for the new page.
					int orgpageNo = ComUser.GetOrgCurrentPage() + 1;
					if( orgpageNo >= 5 ){
						orgpageNo = 0;
					}
					ComUser.SetOrgCurrentPage( orgpageNo );

					power = ComUser.GetOrgCurrentData().CalcPowerValue();
					m_DispDetail.SetBattlePoint( power );
					m_DispDetail.SetOrgData( null, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5 );
					m_DispDetail.ResetButtonInfo();
					m_DispDetail.TouchEnable = true;
					break;
				case VillageSoloDispQuestDetail.eBUTTON.ORG_PREV:
					orgpageNo = ComUser.GetOrgCurrentPage() - 1;
					if( orgpageNo < 0 ){
						orgpageNo = 4;
					}
					ComUser.SetOrgCurrentPage( orgpageNo );

					power = ComUser.GetOrgCurrentData().CalcPowerValue();
					m_DispDetail.SetBattlePoint( power );
					m_DispDetail.SetOrgData( null, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5 );
					m_DispDetail.ResetButtonInfo();
					m_DispDetail.TouchEnable = true;
					break;
				case VillageSoloDispQuestDetail.eBUTTON.DECK:
					// If the route is already ORG, DECK undoes the organize hand-off in place: the
					// route goes back to NONE, the menus are shown, the BGM restarts and a fade-in
					// starts. Otherwise the button stays selected across frames until the fade-out
					// ends; then the route becomes ORG and the organize view scene is requested.
					if( BackupParam.m_RouteId == eROUTE.ORG ){
						BackupParam.m_RouteId = eROUTE.NONE;
						m_DispMenu.DispEnable = true;

						// 元にもどす
						m_DispDetail.SetOrgData( null, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5 );
						m_DispDetail.ResetButtonInfo();
						m_DispDetail.DispEnable = true;
						m_DispDetail.TouchEnable = true;
						m_VillageMain.SoundMain.PlayBgm( VillageSoundMain.eBgmType.STORY02 );
						Fader.StartFadeIn();
						return;
					}else{
						if( Fader.FadeOutNow() ){
							BackupParam.m_RouteId = eROUTE.ORG;
							m_DispMenu.DispEnable = false;
							m_DispDetail.DispEnable = false;
							OrganizeMainView.SetInitParam( null, null, ComUser.GetOrgCurrentPage() );
							m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.ORGANIZE_VIEW, true, new ComResumeDummy("ORGANIZE"), false );
						}
					}
					break;
				case VillageSoloDispQuestDetail.eBUTTON.BOMDORA:
					// SelectUnitNo indexes the bomdora list; the chosen skill ID is saved at once,
					// so the next detail open restores it.
					ComOption.CorpsBomdoraId = m_NetGetQuestList.BomDoraList[ m_DispDetail.SelectUnitNo ].m_SkillId;
					ComOption.ContSave();
					m_DispDetail.ResetButtonInfo();
					m_DispDetail.TouchEnable = true;
					break;
				case VillageSoloDispQuestDetail.eBUTTON.SORTIE:
					// The button stays selected across frames until FadeOutNow(false) reports
					// done; only then is the window finished and the battle data filled.
					if( Fader.FadeOutNow(false) ){
						//かつフェードがない

						// バトルに必要なデータを詰める
						m_DispDetail.SetFinish();
						m_DispDetail = null;
						m_DispMenu.DispEnable = false;
						ComBattle.BattleType = ComBattle.eBattleType.CORPS;
						ComBattle.CorpsQuestType = BackupParam.m_RaidType;
						ComBattle.CorpsRaidDtlId = BackupParam.m_RaidDtlId;
						ComBattle.BattleBgmNo = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_BgmId;
						ComBattle.QuestNo = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_QuestNo;
						ComBattle.QuestId = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_QuestId;
						ComBattle.CorpsTotalHp = m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_RaidTotalHp;
						// Starting HP is the total minus the damage already dealt: a total of
						// 10000 with 3500 damage starts the battle at 6500.
						ComBattle.CorpsStartHp = ComBattle.CorpsTotalHp - m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_RaidTotalDamage;
						// Bomdora goes to battle only when the quest allows it and a non-negative
						// skill ID is saved. The item ID comes from the last list row with that
						// skill and stays -1 if there is none; GetBombLevel turns it into the
						// level, and one use is allowed.
						if( m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_BomdoraEnable &&
						ComOption.CorpsBomdoraId >= 0 ){
							int itemId = -1;
							for( int i = 0 ; i < m_NetGetQuestList.BomDoraListNum ; i ++ ){
								if( m_NetGetQuestList.BomDoraList[i].m_SkillId == ComOption.CorpsBomdoraId ){
									itemId = m_NetGetQuestList.BomDoraList[i].m_ItemId;
								}
							}
							ComBattle.BomdraSkillId = ComOption.CorpsBomdoraId;
							ComBattle.BomdraRestNum = 1;
							ComBattle.BomdraSkillLevel = VillageDefine.GetBombLevel( itemId );
						}else{
							ComBattle.BomdraSkillId = -1;
							ComBattle.BomdraRestNum = 0;
							ComBattle.BomdraSkillLevel = 1;
						}

						// The BATTLE route makes the later StepExit request the battle scene, and
						// makes the next StepInit start at AFTER_DRAMA.
						BackupParam.m_RouteId = eROUTE.BATTLE;
						m_StepReq = eSTEP.HELPER_NET_LOAD;
					}
					break;
				default:
					// 入力を委ね直す
					if( m_DispDetail.SelectButtonId != VillageSoloDispQuestDetail.eBUTTON.NONE ){
						m_DispDetail.ResetButtonInfo();
						m_DispDetail.TouchEnable = true;
					}
					break;
			}
		}else if( m_StepSub == 1 ){
			if( ! m_DispDetail.OpenWindowFg ){
				m_DispDetail.SetFinish();
				m_DispDetail = null;
				m_StepReq = eSTEP.QUEST_SELECT_MENU;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [HELPER_NET_LOAD] 予約している武器リスト通信
	// --------------------------------------------------------
	private void StepHelperNetLoad(){
		
		// The reserve user defaults to a friend with an empty name, ID -1 and 0; a YES in
		// StepHelperConfirm replaces it with the chosen helper.
		if( IsFirstStep ){
			// とりあえずフレンドとして
			ComBattle.SetReserveUserData( ComBattle.eFriendType.FRIEND, string.Empty, -1, 0 );
			
			m_NetGetHelperList.Request();
			m_StepSub = 0;
		}

		if( m_StepSub == 0 ){
			if( m_NetGetHelperList.ChkSuccess() ){
				// After success, the list is built only while the screen is faded out, and
				// STEP_SUB_EXIT then waits for the fade-in. The return keeps that wait from
				// starting in the same frame.
				if( Fader.ChkFadeOut() ){
					// 武器情報取得成功
					m_SelWindow.InitHelperListMenu(
						ComOption.eWeaponSortType.HELPER,
						ComSortWindow.eSortType.WEP_GET,
						ComSortWindow.GetKindFillterType( true, true, true, true, true, true, false ),
						m_NetGetHelperList.List
					);
					m_SelWindow.DispEnable = true;
					m_SelWindow.TouchEnable = false;
					m_StepSub = STEP_SUB_EXIT;
				}
			}else if( m_NetGetHelperList.ChkError() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetHelperList.ResultCode, m_NetGetHelperList.ErrorMessage, true );
			}else if( m_NetGetHelperList.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetHelperList.ResultCode, m_NetGetHelperList.ErrorMessage, true );
			}
			return;
		}

		if( m_StepSub == STEP_SUB_EXIT ){
			if( Fader.FadeInNow() ){
				m_StepReq = eSTEP.HELPER_SELECT_MENU;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [HELPER_SELECT_MENU] 助っ人武器一覧
	// --------------------------------------------------------
	private void StepHelperSelectMenu(){
		
		if( IsFirstStep ){
			m_SelWindow.ResetButtonInfo();
			m_SelWindow.TouchEnable = true;
		}

		// PANEL_BODY and PANEL_INFO both take the helper row at SelectUnitNo and turn touch off.
		// BACK waits for the fade-out, hides the window and returns to DETAIL_NET_LOAD, which
		// rebuilds the detail window.
		switch( m_SelWindow.SelectButtonId ){
			case ComDisp2DSelUnitWindow.eBUTTON.BACK:
				if( Fader.FadeOutNow() ){
					m_SelWindow.ResetButtonInfo();
					m_SelWindow.DispEnable = false;
					m_StepReq = eSTEP.DETAIL_NET_LOAD;
				}
				break;
			case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
				m_HelperData = m_NetGetHelperList.List[ m_SelWindow.SelectUnitNo ];
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.TouchEnable = false;
				m_StepReq = eSTEP.HELPER_SELECT_DECIDE;
				break;
			case ComDisp2DSelUnitWindow.eBUTTON.PANEL_INFO:
				m_HelperData = m_NetGetHelperList.List[ m_SelWindow.SelectUnitNo ];
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.TouchEnable = false;
				m_StepReq = eSTEP.HELPER_SELECT_INFO;
				break;
			default:
				// 入力を委ね直す
				if( m_SelWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE ){
					m_SelWindow.ResetButtonInfo();
					m_SelWindow.TouchEnable = true;
				}
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [HELPER_SELECT_DECIDE] 助っ人武器確認
	// --------------------------------------------------------
	private void StepHelperConfirm(){
		
		if( IsFirstStep ){
			// The bomdora text defaults to empty with icon -1. It becomes message 747 with icon -2
			// when the quest forbids bomdora; otherwise it shows the name and icon of the saved
			// skill if that skill is in the list.
			m_DispConfirm.SetBomdoraInfo( string.Empty, -1 );
			// ボンドラのナノラ
			if( ! m_NetGetQuestList.QuestList[ m_SelectQuestNo ].m_BomdoraEnable ){
				string bomdoraName = ComMessage.GetText( ComMessage.eMesData.COMMON, 747 );
				m_DispConfirm.SetBomdoraInfo( bomdoraName, -2 );
			}else{
				if( ComOption.CorpsBomdoraId != -1 ){
					for( int i = 0 ; i < m_NetGetQuestList.BomDoraList.Length ; i ++ ){
						if( ComOption.CorpsBomdoraId == m_NetGetQuestList.BomDoraList[i].m_SkillId ){
							int skillId = m_NetGetQuestList.BomDoraList[i].m_SkillId;
							int iconId = m_NetGetQuestList.BomDoraList[i].m_IconId;
							string skillName = ParamCommon.GetSkill( skillId ).GetName();
							m_DispConfirm.SetBomdoraInfo( skillName, iconId );
							break;
						}
					}
				}
			}
			
			long power = 0;
			OwnerWeapon owep = null;
			OwnerChara ochr = null;
			
			// 編成関係のステータス表示が必要なため、ダミーデータ設置する
			MakeDummyData( m_HelperData, out owep, out ochr );

			// Power is computed from the helper's weapon stats, skills and character level. When
			// the weapon parameters are not found, owep stays null and the power shown is 0.
			if( owep != null ) {

				
				power = ComUser.GetOrgCurrentData().CalcPowerValue( 
					owep. Atk,
					owep. Def,
					owep. Life,
					owep. MagAtk,
					ochr. Level,
					owep. PassSkill1_1,
					owep. PassSkill1_2,
					owep. PassSkill2_1,
					owep. PassSkill2_2,
					owep. PassSkill3_1,
					owep. PassSkill3_2 
					);
			}
			
			m_DispConfirm.SetBattlePoint( power );
			m_DispConfirm.SetOrgData( ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5 );
			m_DispConfirm.SetHelperData( m_HelperData.m_PersonWeaponNo, m_HelperData.m_PersonWeaponLevel, m_HelperData.m_PersonWeaponRank, m_HelperData.m_PersonCharaNo );
			m_DispConfirm.SetDramaCheckBox( VillageSoloDispQuestConfirm.eCheckBox.INVISIBLE );
			m_DispConfirm.WindowOpen( 0.05f, true );
			return;
		}

		switch( m_DispConfirm.SelectButtonId ){
			// YES stays selected across frames. While the screen is faded in, it plays the sound,
			// records the helper as the reserve user and starts a fade-out. On a later frame, once
			// the fade-out ends, it closes the window, hides the list and moves to BEFORE_DRAMA.
			case VillageSoloDispQuestConfirm.eBUTTON.YES:
				if( Fader.ChkFadeIn() ){
					ComSound.PlaySe( ComSound.eSeList.IMPORTANT1 );
					ComBattle.SetReserveUserData( ( ComBattle.eFriendType )m_HelperData.m_PersonUserType, m_HelperData.m_PersonUserName, m_HelperData.m_PersonUserId, m_HelperData.m_PersonUserLevell );
					Fader.StartFadeOut();
				}
				if( Fader.ChkFadeOut() && ! Fader.ChkFadeNow() ){
					m_DispConfirm.ResetButtonInfo();
					m_DispConfirm.WindowClose( 0.05f );
					m_SelWindow.DispEnable = false;
					m_StepReq = eSTEP.BEFORE_DRAMA;
				}
				break;
			// NO closes only the confirm window and gives touch back to the helper list.
			case VillageSoloDispQuestConfirm.eBUTTON.NO:
				m_DispConfirm.ResetButtonInfo();
				m_DispConfirm.WindowClose( 0.05f );
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.TouchEnable = true;
				m_StepReq = eSTEP.HELPER_SELECT_MENU;
				break;
			default:
				// 入力を委ね直す
				if( m_DispConfirm.SelectButtonId != VillageSoloDispQuestConfirm.eBUTTON.NONE ){
					m_DispConfirm.ResetButtonInfo();
					m_DispConfirm.TouchEnable = true;
				}
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [HELPER_SELECT_INFO] 助っ人情報
	// --------------------------------------------------------
	private void StepHelperInfo(){
		
		if( IsFirstStep ){
			OwnerWeapon owep = null;
			OwnerChara ochr = null;
			MakeDummyData( m_HelperData, out owep, out ochr );
			// The status window sits one layer above the selection window; a load failure on any
			// later frame returns to the helper list.
			ComDisp2DMain.Window.SetUnitExternalStatusReq( m_SelWindow.DrawLayerMax + 1, owep, ochr, false );
			m_StepSub = 0;
			return;
		}

		if( ComDisp2DMain.Window.ChkUnitAegisLoadFailed() ){
			m_StepReq = eSTEP.HELPER_SELECT_MENU;
			return;
		}

		// Sub-step 0 waits for the window to appear. Sub-step 1 returns to the list when the
		// window closes, or hides the list when a model view opens. Sub-step 2 shows the list
		// again when the model view closes and goes back to sub-step 1.
		if( m_StepSub == 0 ){
			if( ComDisp2DMain.Window.ChkUnitStatusDisp() ){
				m_StepSub ++;
			}
		}else if( m_StepSub == 1 ){
			if( ! ComDisp2DMain.Window.ChkUnitStatusDisp() ){
				m_StepReq = eSTEP.HELPER_SELECT_MENU;
			}else if( ComDisp2DMain.Window.ChkUnitStatusModel() ){
				m_SelWindow.DispEnable = false;
				m_StepSub ++;
			}
		}else if( m_StepSub == 2 ){
			if( ! ComDisp2DMain.Window.ChkUnitStatusModel() ){
				m_SelWindow.DispEnable = true;
				m_StepSub = 1;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [BEFORE_DRAMA]
	// --------------------------------------------------------
	private void StepBeforeDrama()
	{
		// No drama plays here. With the BATTLE route set by the sortie, the EXIT that follows
		// requests the battle scene. TutoNo480 catches this step first so it can play its own
		// drama.
		m_StepReq = eSTEP.EXIT;
	}

	// --------------------------------------------------------
	// 処理ステップ [AFTER_DRAMA]
	// --------------------------------------------------------
	private void StepAfterDrama()
	{
		if( IsFirstStep ){
			m_StepSub = 0;
		}

		if( m_StepSub == 0 ){
			bool isDramaReq = false;

			if( ! isDramaReq ){
				m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;  // レアクエスト後、最後のクエストで攻略されていたら
			}

		}else if( m_StepSub == 1 ){

			// Sub-steps 1 and 2 wait for a drama to end, fade out, reset it and wait for the reset
			// before reloading.
			if( ComDrama.IsDramaPlayEnd() ){
				if( Fader.FadeOutNow() ){
					ComDrama.DramaReset();
					m_StepSub ++;
				}
			}
			
		}else if( m_StepSub == 2 ){

			if( ComDrama.IsDramaResetEnd() ){
				m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
			}
		}
	}


	// --------------------------------------------------------
	// 処理ステップ [QUEST → SHOP CHECK] 
	// --------------------------------------------------------
	private void StepQuestToShopCheck(){
		if( IsFirstStep ){
			// DECIDE opens the shop with the tab set earlier (ENERGY2 when a PANEL press lacked
			// stamina); CANCEL returns to the menu without a reload.
			ComAlart.SetNormalSMWindowYesNo( 719 );
			return;
		}

		ComAlart.eButton inputButton = ComAlart.GetInputButton();
		switch( inputButton ){
			case ComAlart.eButton.DECIDE:
				m_StepReq = eSTEP.QUEST_TO_SHOP_MENU;
				break;
			case ComAlart.eButton.CANCEL:
				m_StepReq = eSTEP.QUEST_SELECT_MENU;
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [QUEST → SHOP MENU] 
	// --------------------------------------------------------
	private void StepQuestToShopMenu()
	{
		if( IsFirstStep ){
			// The shop opens with all types and the stored tab. The menu is hidden while the shop
			// is open and shown again once it closes, and the return to QUEST_SELECT_MENU redraws
			// it from the cached lists.
			ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, m_ShopType );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( ComUpdate.Instance.Shop.ChkShopOpen() ){
				m_DispMenu.DispEnable = false;
				m_StepSub ++;
			}
		}else if( m_StepSub == 1 ){
			if( ! ComUpdate.Instance.Shop.ChkShopOpen() ){
				m_DispMenu.DispEnable = true;
				m_StepReq = eSTEP.QUEST_SELECT_MENU;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [HISTORY_NET_LOAD] 戦果　通信
	// --------------------------------------------------------
	private void StepHistoryNetLoad(){

		if( IsFirstStep ){
			// The request uses the kind, raid ID and user ID copied by the log buttons; on success
			// the log menu gets the results under the saved title.
			m_NetGetQuestHistory.Request( m_BtlHistoryKind,
										  m_BtlHistoryRaidId,
										  m_BtlHistoryUserId );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_NetGetQuestHistory.ChkSuccess() ){
				m_DispLogMenu.SetHistoryList( m_BtlHistoryTitle, m_NetGetQuestHistory.HistoryList, m_NetGetQuestHistory.HistoryListNum );
				m_DispLogMenu.DispEnable = true;
				m_StepReq = eSTEP.HISTORY_SELECT_MENU;
			}else if( m_NetGetQuestHistory.ChkError() ){
				// エラー項目別のエラー対応
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestHistory.ResultCode, m_NetGetQuestHistory.ErrorMessage, true );
			}else if( m_NetGetQuestHistory.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestHistory.ResultCode, m_NetGetQuestHistory.ErrorMessage, true );
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [HISTORY_SELECT_MENU] 戦果　選択画面
	// --------------------------------------------------------
	private void StepHistorySelectMenu(){
		if( IsFirstStep ){
			m_DispLogMenu.TouchEnable = true;
		}

		// Only CLOSE leaves: it hides the log and goes back to the menu.
		if( m_DispLogMenu.SelectButtonId == VillageBtlRuinDispLogMenu.eBUTTON.CLOSE ){
			m_DispLogMenu.ResetButtonInfo();
			m_DispLogMenu.DispEnable = false;
			//ここから前の処理に戻す
			m_StepReq = eSTEP.QUEST_SELECT_MENU;
		}else{
			// 入力を委ね直す
			if( m_DispLogMenu.SelectButtonId != VillageBtlRuinDispLogMenu.eBUTTON.NONE ){
				m_DispLogMenu.ResetButtonInfo();
				m_DispLogMenu.TouchEnable = true;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_NET_LOAD] 報酬受取　通信
	// --------------------------------------------------------
	private void StepRewardNetLoad(){

		if( IsFirstStep ){
			m_StepSub = 0;
		}
		
		if( m_StepSub == 0 ){
			// No request is sent here. The reward date is converted and compared with the server
			// clock; once that date is reached or passed, the player gets message 823, then a
			// fade-out and a full reload instead of the box menu.
			long nowDate = ComUpdate.Instance.GetServerClockLong();
			long rewardDate = UtilClock.ConvDateTime( m_RefRewardData.m_RewardDate, 0 );
			// 受取日時を過ぎている
			if( nowDate >= rewardDate ){
				ComAlart.SetNormalSMWindowOk( 823 );
				m_StepSub++;
			}else{
				m_StepReq = eSTEP.REWARD_SELECT_MENU;
			}

		}else if( m_StepSub == 1 ){
			ComAlart.eButton inputButton = ComAlart.GetInputButton();
			switch( inputButton )
			{
				case ComAlart.eButton.OK:
					m_StepSub ++;
					break;
			}

		}else if( m_StepSub == 2 ){
			if( Fader.FadeOutNow() ){
				m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
			}
		}
	}
	
	// --------------------------------------------------------
	// 処理ステップ [REWARD_SELECT_MENU] 報酬受取選択
	// --------------------------------------------------------
	private void StepRewardSelectMenu(){

		if( IsFirstStep ){
			// The cost of the next box depends on GetRewardNum: m_RewardStone1 when it is 1,
			// m_RewardStone2 when it is 2, and zero otherwise, including 0.
			int rewardNum = m_RefRewardData.GetRewardNum();
			int rewardStone = 0;
			if( rewardNum == 1 ){
				rewardStone = m_RewardStone1;
			}else if( rewardNum == 2 ){
				rewardStone = m_RewardStone2;
			}
			m_DispRewardMenu.SetRewardData( m_RefRewardData, rewardStone );
			m_DispRewardMenu.ResetButtonInfo();
			m_DispRewardMenu.DispEnable = true;
			m_DispRewardMenu.TouchEnable = true;
			m_StepSub = 0;
			return;
		}

		switch( m_DispRewardMenu.SelectButtonId ){
			case VillageBtlRuinDispRewardMenu.eBUTTON.RECEIPT:
				m_StepReq = eSTEP.REWARD_END_CHECK;
				break;
			// With a count of 0, the box request is sent at once, skipping the stone check and the
			// confirmation. Otherwise a cost above MagStoneRest goes to the stone shop question
			// (for example, cost 50 with 30 stones), and anything else goes to the unlock
			// question.
			case VillageBtlRuinDispRewardMenu.eBUTTON.BOX:
				// 0件でもx1だけ
				if( m_RefRewardData.GetRewardNum() == 0 ){
					m_StepReq = eSTEP.REWARD_NET_GET;
				}else{
					int rewardNum = m_RefRewardData.GetRewardNum();
					int rewardStone = 0;
					if( rewardNum == 1 ){
						rewardStone = m_RewardStone1;
					}else if( rewardNum == 2 ){
						rewardStone = m_RewardStone2;
					}
					// 所持石数チェック
					if( rewardStone > ComUser.MagStoneRest ){
						m_StepReq = eSTEP.REWARD_SHOP_CHECK;
					}else{
						m_StepReq = eSTEP.REWARD_UNLOCK_CHECK;	
					}
				}
				break;
			default:
				// 入力を委ね直す
				if( m_DispRewardMenu.SelectButtonId != VillageBtlRuinDispRewardMenu.eBUTTON.NONE ){
					m_DispRewardMenu.ResetButtonInfo();
					m_DispRewardMenu.TouchEnable = true;
				}
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_NET_GET] 報酬受取　取得　通信
	// --------------------------------------------------------
	private void StepRewardNetGet(){
		
		if( IsFirstStep ){
			// The last argument turns the zero-based box index into a one-based position, the same
			// value StepRewardResult stores in m_RewardPos.
			m_NetSetReward.Request(
				m_RefRewardData.m_EventKind,
				m_RefRewardData.m_FindRaidDtlId,
				m_RefRewardData.GetRewardNum(),
				( m_DispRewardMenu.SelectUnitNo + 1 ) );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_NetSetReward.ChkSuccess() ){
				// After a successful open, the item list is fetched again before the result is
				// shown.
				m_StepSub ++;
			}else if( m_NetSetReward.ChkError() ){
				// The listed result codes show the server message in an OK alert; sub-steps 3 and
				// 4 then fade out and reload from the event list. Any other error code opens the
				// error page.
				int errorId = m_NetSetReward.ResultCode;
				
				// エラー項目別のエラー対応
				switch( errorId ){
					// 所持石不足
					case ( -21510 ):
					case ( -21507 ):
					// 所持数上限
					case ( -21505 ):
					case ( -20109 ):
					case ( -20105 ):
					case ( -20104 ):
						ComAlart.SetNormalSMWindowOk( 0, m_NetSetReward.ErrorMessage );
						m_StepSub = 3;
						break;
					default:
						SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSetReward.ResultCode, m_NetSetReward.ErrorMessage, true );
						break;
				}
			}else if( m_NetSetReward.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSetReward.ResultCode, m_NetSetReward.ErrorMessage, true );
			}
		}else if( m_StepSub == 1 ){
			// Sub-step 1 sends the item list request once, and sub-step 2 polls it.
			m_NetGetItemList.Request();
			m_StepSub ++;
		}else if( m_StepSub == 2 ){
			if( m_NetGetItemList.ChkSuccess() ){
				m_StepReq = eSTEP.REWARD_RESULT;
			}else if( m_NetGetItemList.ChkError() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetItemList.ResultCode, m_NetGetItemList.ErrorMessage, true );
			}else if( m_NetGetItemList.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetItemList.ResultCode, m_NetGetItemList.ErrorMessage, true );
			}
		}else if( m_StepSub == 3 ){
			ComAlart.eButton inputButton = ComAlart.GetInputButton();
			switch( inputButton ){
				case ComAlart.eButton.OK:
					m_StepSub ++;
					break;
			}
		}else if( m_StepSub == 4 ){
			if( Fader.FadeOutNow() ){
				m_DispRewardMenu.ResetButtonInfo();
				m_DispRewardMenu.DispEnable = false;
				m_DispMenu.DispEnable = false;
				m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_RESULT] 報酬表示
	// --------------------------------------------------------
	private void StepRewardResult(){
		if( IsFirstStep ){
			// The chosen box animates first; the alert waits until its open animation reports
			// done.
			m_DispRewardMenu.SetTreasureBoxOpen( m_DispRewardMenu.SelectUnitNo );
			ComSound.PlaySe( ComSound.eSeList.GET_ITEM );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( m_DispRewardMenu.IsTreasureBoxOpenEnd( m_DispRewardMenu.SelectUnitNo ) ){
				m_StepSub ++;
			}
		}else if( m_StepSub == 1 ){
			// アラートウインドウ表示
			int tmpRewardNum = m_RefRewardData.GetRewardNum();
			// GetRewardNum picks the slot in the reward kind, value and count arrays that is
			// shown; VillageMain is also asked to refresh its data.
			string rewardName = ImageIdPurser.Instance.GetRewardInfoToName( m_RefRewardData.m_RewardKind[ tmpRewardNum ],
																	 		m_RefRewardData.m_RewardValue[ tmpRewardNum ] );
			int count = m_RefRewardData.m_RewardCount[ tmpRewardNum ];
			ComAlart.SetRewardSMWindowOk( m_RefRewardData.m_RewardKind[ tmpRewardNum ],
										  m_RefRewardData.m_RewardValue[ tmpRewardNum ],
										  0,
										  "報酬を受け取りました。" );
			ComAlart.SetText( ComAlart.eText.ITEM_NAME, 16, rewardName, count.ToString() );

			VillageMain.SetNetDataReq();
			m_StepSub ++;

		}else if( m_StepSub == 2 ){
			ComAlart.eButton inputButton = ComAlart.GetInputButton();
			switch( inputButton ){
				case ComAlart.eButton.OK:
					// The same slot gets the one-based box position and flag 1, so
					// StepRewardEndCheck sees it as received without a new load, and the box menu
					// gets the updated entry on its next first frame.
					int tmpRewardNum = m_RefRewardData.GetRewardNum();
					m_RefRewardData.m_RewardPos[ tmpRewardNum ] = m_DispRewardMenu.SelectUnitNo +1;
					m_RefRewardData.m_RewardFlg[ tmpRewardNum ] = 1;
					m_DispRewardMenu.ResetButtonInfo();
					m_StepReq = eSTEP.REWARD_SELECT_MENU;
					break;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_END_CHECK] 報酬を全て受け取らずに終了して良いかのチェック
	// --------------------------------------------------------
	private void StepRewardEndCheck(){
		if( IsFirstStep ){
			//  アイテムを全て受け取っていないかチェック
			bool unGetFg = false;
			// Three reward slots are checked. Any slot with flag 0 asks for confirmation with
			// message 816; when all three have been received, the end request follows without
			// asking.
			for( int i = 0 ; i < 3 ; i ++ ){
				if( m_RefRewardData.m_RewardFlg[i] == 0 )
				{
					unGetFg = true;
				}
			}
			if( unGetFg ){
				ComAlart.SetNormalSMWindowYesNo( 816 );
			}else{
				m_StepReq = eSTEP.REWARD_END;
			}
			return;
		}

		ComAlart.eButton inputButton = ComAlart.GetInputButton();
		switch( inputButton ){
			case ComAlart.eButton.DECIDE:
				m_StepReq = eSTEP.REWARD_END;
				break;
			case ComAlart.eButton.CANCEL:
				m_DispRewardMenu.ResetButtonInfo();
				m_StepReq = eSTEP.REWARD_SELECT_MENU;
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_END] 報酬終了
	// --------------------------------------------------------
	private void StepRewardEnd()
	{
		if( IsFirstStep ){
			m_NetEndReward.Request( m_RefRewardData.m_EventKind, m_RefRewardData.m_FindRaidDtlId );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			// Success skips the alert and goes straight to the fade-out. Codes -21505 and -21510
			// show the server message first; -21503 and every other code open the error page.
			if( m_NetEndReward.ChkSuccess() ){
				m_StepSub = 2;
			}else if( m_NetEndReward.ChkError() ){
				int errorId = m_NetEndReward.ResultCode;
				
				// エラー項目別のエラー対応
				switch( errorId ){
					case ( -21505 ):
						ComAlart.SetNormalSMWindowOk( 0, m_NetEndReward.ErrorMessage );
						m_StepSub ++;
						break;
						
					case ( -21510 ):
						ComAlart.SetNormalSMWindowOk( 0, m_NetEndReward.ErrorMessage );
						m_StepSub ++;
						break;
					
					case ( -21503 ):
					default:
						SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetEndReward.ResultCode, m_NetEndReward.ErrorMessage, true );
						break;
				}
			}else if( m_NetEndReward.ChkFailed() ){
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetEndReward.ResultCode, m_NetEndReward.ErrorMessage, true );
			}
		}else if( m_StepSub == 1 ){
			ComAlart.eButton inputButton = ComAlart.GetInputButton();
			switch( inputButton ){
				case ComAlart.eButton.OK:
					m_StepSub ++;
					break;
			}
		}else if( m_StepSub == 2 ){
			// After the fade-out, both menus are hidden and the whole list chain reloads.
			if( Fader.FadeOutNow() ){
				m_DispRewardMenu.ResetButtonInfo();
				m_DispRewardMenu.DispEnable = false;
				m_DispMenu.DispEnable = false;
				m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
			}
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_UNLOCK_CHECK] 報酬受取　開封確認
	// --------------------------------------------------------
	private void StepRewardUnlockCheck(){
		if( IsFirstStep ){
			// The alert shows the next box's stone cost, using message 831 when
			// IsRewardHaveOverCheck is true and 817 otherwise; DECIDE sends the open request.
			int rewardNum = m_RefRewardData.GetRewardNum();
			int stone = 0;
			if( rewardNum == 1 ){
				stone = m_RewardStone1;
			}else if( rewardNum == 2 ){
				stone = m_RewardStone2;
			}
			// 所持数上限に達するか確認
			if( m_RefRewardData.IsRewardHaveOverCheck() ){
				ComAlart.SetNormalSSWindowYesNo( 831, stone );
			}else{
				ComAlart.SetNormalSSWindowYesNo( 817, stone );
			}
			return;
		}

		ComAlart.eButton inputButton = ComAlart.GetInputButton();
		switch( inputButton ){
			case ComAlart.eButton.DECIDE:
				m_StepReq = eSTEP.REWARD_NET_GET;
				break;
			case ComAlart.eButton.CANCEL:
				m_DispRewardMenu.ResetButtonInfo();
				m_StepReq = eSTEP.REWARD_SELECT_MENU;
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_SHOP_CHECK] 報酬受取　石売り場へ行くか確認
	// --------------------------------------------------------
	private void StepRewardShopCheck(){
		if( IsFirstStep ){
			// DECIDE opens the stone shop; CANCEL returns to the box menu.
			ComAlart.SetNormalSSWindowYesNo( 818 );
			return;
		}

		ComAlart.eButton inputButton = ComAlart.GetInputButton();
		switch( inputButton ){
			case ComAlart.eButton.DECIDE:
				m_StepReq = eSTEP.REWARD_SHOP;
				break;
			case ComAlart.eButton.CANCEL:
				m_DispRewardMenu.ResetButtonInfo();
				m_StepReq = eSTEP.REWARD_SELECT_MENU;
				break;
		}
	}

	// --------------------------------------------------------
	// 処理ステップ [REWARD_SHOP] 報酬受取　石売り場へ行く
	// --------------------------------------------------------
	private void StepRewardShop()
	{
		if( IsFirstStep ){
			m_DispRewardMenu.ResetButtonInfo();
			// The stone shop opens on its own tab, and both menus stay hidden while it is open.
			// Returning to REWARD_SELECT_MENU recomputes the cost, so the next BOX press checks
			// the new stone count.
			ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE );
			m_StepSub = 0;
			return;
		}

		if( m_StepSub == 0 ){
			if( ComUpdate.Instance.Shop.ChkShopOpen() ){
				m_DispMenu.DispEnable = false;
				m_DispRewardMenu.DispEnable = false;
				m_StepSub ++;
			}
		}else if( m_StepSub == 1 ){
			if( ! ComUpdate.Instance.Shop.ChkShopOpen() ){
				m_DispMenu.DispEnable = true;
				m_DispRewardMenu.DispEnable = true;
				m_StepReq = eSTEP.REWARD_SELECT_MENU;
			}
		}
	}

	// 追加攻略中かどうか取得
	private bool IsEventEnable(){
		
		bool enable = false;
		// True when any loaded event has the UNION kind; the loop does not stop at the first
		// match.
		for( int i = 0; i < m_NetGetEventList.EventListNum; i++ ){
			if( m_NetGetEventList.EventList[i].m_EventKind == (int)eCorpsEventKind.UNION ){
				enable = true;
			}
		}

		return enable;
	}

	// イベントデータ取得
	private CorpsEventData GetEventData( int no = 0 ){

		CorpsEventData eventData = null;
		// Returns the first UNION-kind event from the last load, or null when there is none.
		for( int i = 0; i < m_NetGetEventList.EventListNum; i++ ){
			if( m_NetGetEventList.EventList[i].m_EventKind == (int)eCorpsEventKind.UNION ){
				eventData = m_NetGetEventList.EventList[i];
				break;
			}
		}
		
		return eventData;
	}

	// 襲撃中かどうか取得
	private bool IsArrivalEventEnable(){
		
		bool enable = false;
		// True when any arrival entry is not null.
		for( int i = 0; i < m_NetGetEventList.ArrivalEventListNum; i++ ){
			if( m_NetGetEventList.ArrivalEventList[i] != null ){
				enable = true;
			}
		}

		return enable;
	}

	// 襲撃イベントデータ取得
	private CorpsArrivalEventData GetArrivalEventData( int no = 0 ){

		CorpsArrivalEventData arrivalData = null;
		// Returns the first arrival entry that is not null, or null if there is none.
		for( int i = 0; i < m_NetGetEventList.ArrivalEventListNum; i++ ){
			if( m_NetGetEventList.ArrivalEventList[i] != null ){
				arrivalData = m_NetGetEventList.ArrivalEventList[i];
				break;
			}
		}
		
		return arrivalData;
	}

	/// <summary>
	/// Builds separate weapon and character objects from a helper row so the power and status
	/// displays can use them. Both stay null for a null row, and the weapon stays null when
	/// ParamCommon has no weapon for the number. Otherwise the weapon's stats come from its
	/// parameters at the row's level and rank point.
	/// </summary>
	private void MakeDummyData( ComSortUnitData data, out OwnerWeapon owep, out OwnerChara ochr ) {
		
		// 編成関係のステータス表示が必要なため、ダミーデータ設置する
		owep = null;
		ochr = null;
		
		if ( data != null ) {
			ParamWeapon param = ParamCommon.GetWeapon( data.m_PersonWeaponNo );
			if( param != null ) {
				owep = new OwnerWeapon( -1 );
				owep.WeaponNo         = data.m_PersonWeaponNo;
				owep.Level            = data.m_PersonWeaponLevel;
				owep.LevelLimit       = data.m_PersonWeaponLevelMax;
				owep.Exp              = data.m_PersonWeaponExp;
				owep.RankPoint        = data.m_PersonWeaponRank;
				owep.Life             = param.GetHitPoint( owep.Level, owep.RankPoint );
				owep.Atk              = param.GetAtk(      owep.Level, owep.RankPoint );
				owep.Def              = param.GetDef(      owep.Level, owep.RankPoint );
				owep.MagAtk           = param.GetMagAtk(   owep.Level, owep.RankPoint );
				owep.MagDef           = param.GetMagDef(   owep.Level, owep.RankPoint );
				// The three skill slots read indexes 0 to 2 of the row's skill ID and level
				// arrays, so both arrays need at least three entries.
				owep.PassSkill1_1     = data.m_PersonSkillId[0];
				owep.PassSkill1_2     = data.m_PersonSkillLevel[0];
				owep.PassSkill2_1     = data.m_PersonSkillId[1];
				owep.PassSkill2_2     = data.m_PersonSkillLevel[1];
				owep.PassSkill3_1     = data.m_PersonSkillId[2];
				owep.PassSkill3_2     = data.m_PersonSkillLevel[2];
			}
			// The character is built whenever the row is not null, even when no weapon was built.
			ochr = new OwnerChara( -1 );
			ochr.CharaNo          = data.m_PersonCharaNo;
			ochr.Level            = data.m_PersonCharaLevel;
			ochr.Exp              = data.m_PersonCharaExp;
		}
	}

	#region チュートリアル
	// --------------------------------------------------------
	// チュートリアル更新
	// --------------------------------------------------------
	private bool TutoUpdate(){

		// 援軍追跡　チュートリアル（１回目）
		if( ! ComTutorial.ChkTutoId(
			(int)ComDefine.eTutorial.CORPS_SOLO )){

			// 定期更新を取得にフラグをＯＦＦ
			m_NetSysParamFg = false;

			// 出迎えボイス無音化
			m_WelcomVoiceFg = false;

			// No480
			TutoNo480();

			// Only the first uncleared tutorial of the three runs each frame, and it forces the
			// periodic refresh and welcome voice off every frame. Returning IsStepReq makes
			// ContMain skip the rest of the frame whenever the handler asked for a new step.
			return IsStepReq;

		}

		// 援軍追跡　チュートリアル（２回目）
		if( ! ComTutorial.ChkTutoId(
			(int)ComDefine.eTutorial.CORPS_SORTIE )){
			
			// 定期更新を取得にフラグをＯＦＦ
			m_NetSysParamFg = false;
			
			// 出迎えボイス無音化
			m_WelcomVoiceFg = false;

			// No510
			TutoNo510();

			return IsStepReq;
		}

		// 援軍追跡　チュートリアル（３回目）
		if( ! ComTutorial.ChkTutoId(
			(int)ComDefine.eTutorial.CORPS_WANTED_MSG )){
			
			// 定期更新を取得にフラグをＯＦＦ
			m_NetSysParamFg = false;
			
			// 出迎えボイス無音化
			m_WelcomVoiceFg = false;

			// No530
			TutoNo530();

			return IsStepReq;
		}

		// この先は処理を行わない
		return false;
	}

	// Tuto No.480 援軍追跡（１回目）
	private void TutoNo480(){
		// The quest link button is held in the GLAYOUT state on every frame of this tutorial.
		if( m_DispMenu != null ){
			m_DispMenu.SetButtonDisp( VillageBtlRuinDispMenu.eBUTTON.QUEST_LINK, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
		}


		// m_TutoStep is kept in the backup parameters rather than in this object. Cases 0 and 1
		// each advance by one step per frame.
		switch( BackupParam.m_TutoStep ){
				// ドラマ再生待機と、解除待機
				case 0:
					BackupParam.m_TutoStep += 1;
					break;

				case 1:
					BackupParam.m_TutoStep += 1;
					break;

				// ドラマ再生待ち
				case 2:
					// The first drama starts when the menu appears, with touch off until the drama
					// sleeps.
					if( m_Step == eSTEP.QUEST_SELECT_MENU ){
						TouchMgr.Enable = false;
						ComDrama.DramaStart( "01_01_550" , false, null, Render2DManager.eLayer.CEN_TOP );
						BackupParam.m_TutoStep += 1;
					}
					break;

				// Wait
				// ドラマ再生待機解除
				case 3:
					if( ComDrama.IsDramaSleep() ){
						ComDrama.DramaWakeup();
						TouchMgr.Enable = true;
						BackupParam.m_TutoStep += 1;
					}
					break;
					
				// クエスト詳細画面表示待機解除待機
				case 4:
					// While waiting for the detail step, the drama stays visible except during the
					// shop and weapon-max steps; reaching DETAIL_NET_LOAD wakes it and moves on.
					ComDrama.SetDisp( true );
					if( m_Step == eSTEP.DETAIL_NET_LOAD ){
						ComDrama.DramaWakeup();
						TouchMgr.Enable = true;
						BackupParam.m_TutoStep += 1;
					}else if ( m_Step == eSTEP.QUEST_TO_SHOP_CHECK ||
						       m_Step == eSTEP.QUEST_TO_SHOP_MENU ||
						       m_Step == eSTEP.QUEST_TO_WEPMAX_CHECK ||
						       m_Step == eSTEP.QUEST_TO_WEPMAX_MENU ){
						// ドラマ不要
						ComDrama.SetDisp( false );
					}
					break;

				// 戦闘ドラマ表示
				case 5:

					// At HELPER_NET_LOAD the handler requests BEFORE_DRAMA, so the helper load
					// never runs. On the next frame, BEFORE_DRAMA is redirected to IDLE before
					// StepBeforeDrama can request EXIT, and the second drama starts.
					if( m_Step == eSTEP.HELPER_NET_LOAD ){
						m_StepReq = eSTEP.BEFORE_DRAMA;
					}

					if( m_Step == eSTEP.BEFORE_DRAMA ){
						m_StepReq = eSTEP.IDLE;
						ComDrama.DramaReset();
						ComDrama.DramaStart( "01_01_560", false, null, Render2DManager.eLayer.CEN_TOP );
						BackupParam.m_TutoStep += 1;
					}
					break;

				// ドラマ終了
				case 6:
					// When that drama ends, the screen exits with m_TutoStep at -1, which
					// TutoNo510 treats like 0. The route is still BATTLE from the sortie, so the
					// exit goes to battle.
					if( ComDrama.IsDramaPlayEnd() ){
						ComDrama.DramaReset();
						m_StepReq = eSTEP.EXIT;
						BackupParam.m_TutoStep = -1;
					}
					break;
		}
	}

	// Tuto No.510 援軍追跡（２回目）
	private void TutoNo510(){
		if( m_DispMenu != null ){
			m_DispMenu.SetButtonDisp( VillageBtlRuinDispMenu.eBUTTON.QUEST_LINK, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
		}

		switch( BackupParam.m_TutoStep ){

				// Reaching the event list load starts the drama and parks the screen in IDLE, so
				// the load is skipped until the drama ends and case 1 requests it again.
				case -1:
				case 0:
					// クエスト中状態から
					// タップ情報取得のステップが来たら
					if( m_Step == eSTEP.QUEST_NET_LOAD_EVENT_LIST ){
						ComDrama.DramaStart( "01_01_580", false, null, Render2DManager.eLayer.CEN_TOP );
						m_StepReq = eSTEP.IDLE;
						BackupParam.m_TutoStep = 1;
					}
					break;

				case 1:
					// ドラマ終了
					if( ComDrama.IsDramaPlayEnd()){
						ComDrama.DramaReset();
						m_VillageMain.SoundMain.PlayBgm( VillageSoundMain.eBgmType.STORY02 );
						m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
						BackupParam.m_TutoStep += 1;
					}
					break;
				case 2:
					// Cases 2 to 4 repeat the first tutorial's menu and detail waits with a
					// different drama.
					if( m_Step == eSTEP.QUEST_SELECT_MENU ){
						TouchMgr.Enable = false;
						ComDrama.DramaStart( "01_01_590", false, null, Render2DManager.eLayer.CEN_TOP );
						BackupParam.m_TutoStep += 1;
					}
					break;

				// Wait
				// ドラマ再生待機解除
				case 3:
					if( ComDrama.IsDramaSleep() ){
						ComDrama.DramaWakeup();
						TouchMgr.Enable = true;
						BackupParam.m_TutoStep += 1;
					}
					break;

				// クエスト詳細画面表示待機解除待機
				case 4:
					ComDrama.SetDisp( true );
					if( m_Step == eSTEP.DETAIL_NET_LOAD ){
						ComDrama.DramaWakeup();
						TouchMgr.Enable = true;
						BackupParam.m_TutoStep += 1;
					}
					else if ( m_Step == eSTEP.QUEST_TO_SHOP_CHECK ||
						     m_Step == eSTEP.QUEST_TO_SHOP_MENU ||
						     m_Step == eSTEP.QUEST_TO_WEPMAX_CHECK ||
						     m_Step == eSTEP.QUEST_TO_WEPMAX_MENU ){
						// ドラマ不要
						ComDrama.SetDisp( false );
					}
					break;
				// ReStart.
				case 5:
					// At the helper load, the drama is reset and m_TutoStep goes back to 0 as the
					// screen moves to BEFORE_DRAMA. This handler does not intercept that step, so
					// on the next frame StepBeforeDrama requests EXIT toward battle.
					if( m_Step == eSTEP.HELPER_NET_LOAD ){
						ComDrama.DramaReset();
						// ループしないように 0 に戻す
						BackupParam.m_TutoStep = 0;
						m_StepReq = eSTEP.BEFORE_DRAMA;
					}
					break;
		}
	}

	// Tuto No.530 援軍追跡（３回目）
	private void TutoNo530(){
		if( m_DispMenu != null ){
			m_DispMenu.SetButtonDisp( VillageBtlRuinDispMenu.eBUTTON.QUEST_LINK, nsComDisp2DScreen.UnitLayout2.eDISP.GLAYOUT );
		}
		
		switch( BackupParam.m_TutoStep ){
			
			case 0:
				
				// ドラマ再生待機と、解除待機
				if( m_Step == eSTEP.AFTER_DRAMA ){
					// On return from battle, AFTER_DRAMA is caught and parked in IDLE. Case 100
					// then plays the opening drama once the tips clear, and case 101 reloads and
					// sets progress to 0 so the menu branch below runs next.
					BackupParam.m_TutoStep = 100;
					m_StepReq = eSTEP.IDLE;
				}
				
				// クエストリザルトで止める
				else if( m_Step == eSTEP.QUEST_SELECT_MENU ){
						// Once the menu is shown, the next drama plays with touch off until it
						// sleeps.
						ComDrama.DramaStart( "01_01_610", false, null, Render2DManager.eLayer.CEN_TOP );
						TouchMgr.Enable = false;
						BackupParam.m_TutoStep += 1;
				}
				break;

				// Wait
				// ドラマ再生待機解除
				case 1:
				if( ComDrama.IsDramaSleep() ){
						ComDrama.DramaWakeup();
						TouchMgr.Enable = true;
						BackupParam.m_TutoStep += 1;
				}
				break;
			
			case 2:
				// Leaving the menu resets the drama.
				if (m_Step != eSTEP.QUEST_SELECT_MENU) {
					ComDrama.DramaReset();
					BackupParam.m_TutoStep += 1;
				}
				break;
			
			case 3:
				if( m_Step == eSTEP.REWARD_SELECT_MENU ){
					// On the box screen, the extra drama plays only when GetRewardNum is 0; touch
					// is enabled either way.
					if( m_RefRewardData.GetRewardNum() == 0 ){
						ComDrama.DramaStart( "01_01_611", false, null, Render2DManager.eLayer.CEN_TOP );
					}
					
						TouchMgr.Enable = true;
						BackupParam.m_TutoStep += 1;
				}
				break;

				case 4:
				// The tutorial moves on when the player leaves the box screen, provided the drama
				// has slept or GetRewardNum is not 0; the RECEIPT button is then set to VISIBLE.
				if( m_RefRewardData.GetRewardNum() != 0 || ComDrama.IsDramaSleep() ){
					if ( m_Step != eSTEP.REWARD_SELECT_MENU ) {
						ComDrama.DramaReset();
						m_DispRewardMenu.SetButtonDisp( VillageBtlRuinDispRewardMenu.eBUTTON.RECEIPT, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
						BackupParam.m_TutoStep += 1;
					}
				}
				break;
			
			case 5:
				// The reload after the reward ends is caught and parked in IDLE, where the next
				// drama starts; once that drama sleeps, case 6 lets the reload run.
				if( m_Step == eSTEP.QUEST_NET_LOAD_EVENT_LIST ){
					m_StepReq = eSTEP.IDLE;
					return;
				}
				if( m_Step == eSTEP.IDLE ){
					ComDrama.DramaStart( "01_01_612", false, null, Render2DManager.eLayer.CEN_TOP );
					BackupParam.m_TutoStep += 1;
				}
				break;

			case 6:
				
				// スリープしたらフラグＯＮ
				if( ComDrama.IsDramaSleep() ){
					BackupParam.m_TutoStep ++;
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
				}
				break;

			case 7:
				// フェードインしたら動かす
				if( m_Step == eSTEP.QUEST_SELECT_MENU &&
					Fader.ChkFadeIn() == true &&
					Fader.ChkFadeNow() == false ){
					
					// This waits for the menu to be fully faded in before waking the drama, and
					// keeps touch off until the drama sleeps again.
					ComDrama.DramaWakeup();
					TouchMgr.Enable = false;
						
						BackupParam.m_TutoStep += 1;
				}
				break;
			
			case 8:
				// チュートリアルドラマ終了を待つ
				if ( ComDrama.IsDramaSleep() ) {
					TouchMgr.Enable = true;
					BackupParam.m_TutoStep += 1;
				}
				break;
				
			case 9:
				// 終了
				if ( ComTutorial.ContAccessSetTutoClear(
					(int)ComDefine.eTutorial.CORPS_WANTED_MSG ) ) {
					
					// Case 9 retries every frame until ContAccessSetTutoClear reports success,
					// then wakes the drama and shows BACK.
					ComDrama.DramaWakeup();
					
					// リトライ以外は消してるので表示しなおししとく
					if( m_DispMenu != null ){
						m_DispMenu.SetButtonDisp( VillageBtlRuinDispMenu.eBUTTON.BACK, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE );
						}


					TouchMgr.Enable = true;
					BackupParam.m_TutoStep += 1;
				}
				break;
				
			case 10:
				
				// 離脱待ち
				if( m_Step == eSTEP.EXIT ){
					// On EXIT the drama is reset, touch is restored and progress goes back to 0.
					ComDrama.DramaReset();
					TouchMgr.Enable = true;
					BackupParam.m_TutoStep = 0;
				}
				break;
				
			case 100:
				// ドラマ開始
				if( m_Step == eSTEP.IDLE ){
					if( m_VillageMain.ChkTipsClear() == false ){
						return;
					}
					ComDrama.DramaStart( "01_01_600", false, null, Render2DManager.eLayer.CEN_TOP );
					BackupParam.m_TutoStep += 1;
				}
				break;

			case 101:
				if( ComDrama.IsDramaPlayEnd() ){
					ComDrama.DramaReset();
					m_StepReq = eSTEP.QUEST_NET_LOAD_EVENT_LIST;
					BackupParam.m_TutoStep = 0;
				}
				break;
		}
	}
	#endregion チュートリアル
}
