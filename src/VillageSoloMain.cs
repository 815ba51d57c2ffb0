/*
 * Runs the village's solo quest screens as a state machine that advances one frame at a time. The
 * flow goes from tab and group lists, through the quest list and quest detail, to helper choice
 * and confirmation, and also passes through the shop and the weapon-limit dialog. Each step sends
 * its network request on its first frame and polls it on later frames, and `m_StepReq` moves
 * control from one step to the next. `BackupParam` is a singleton, so the route, group, quest and
 * tutorial progress survive a trip to battle or organize. On return, `StepInit` uses them to
 * restore the selection. The tutorial handlers run before the step each frame and gray out, lock
 * or advance the UI around it.
 */
using System.Collections.Generic;
using nsComDisp2DScreen;

/// <summary>
/// The owning `VillageMain` is passed to the constructor. It supplies the touch manager, sound, the
/// tips check, the load-finished flag and scene requests. `ContMain` and `ContGuiMain` are the
/// entry points that drive everything below.
/// </summary>
public class VillageSoloMain {
	/// <summary>
	/// The place the player came from or is heading to. It is kept in `BackupParam.m_RouteId` so it
	/// outlives the screen. `StepInit` reads it to pick the first step on entry. `StepAssetsUnload`
	/// and `StepExit` read it to pick the story and the next village scene.
	/// </summary>
	public enum eROUTE{
		NONE,	// なし
		HOME,	// ホーム
		ORG,	// 編成
		BATTLE,	// 戦闘
		NOBATTLE,	// 非戦闘（ｺｰﾄﾞにはこれない）
		CORPS,	// 部隊編成
		DIRECT_START,	// 指定開始
		NUM,
	};

	/// <summary>
	/// Tab kinds. `STORY`, `EVENT` and `SUB` map to `TAB1`, `TAB2` and `TAB3`.
	/// `StepQuestNetSetReadState` uses the value minus one as the tab index, so `STORY` (1) is tab
	/// 0.
	/// </summary>
	public enum eGroupType{
		NONE = 0,
		STORY,		// ストーリー
		EVENT,		// なのりそイベント
		SUB,		// サブクエスト
		NUM,

	};

	/// <summary>
	/// Quest kinds as reported in the group and quest lists. `StepDetailMenu` maps each one to the
	/// matching `ComBattle.eSoloType`. Only `STORY` groups go on to the sub-quest alert in
	/// `StepQuestNetLoad`.
	/// </summary>
	public enum eQuestType{
		NONE = 0,		
		STORY, 		// ストーリー小隊
		CHARA, 		// キャラ小隊
		MANAGE, 	// ウエポンマネージ小隊
		PERIOD, 	// 期間限定モード
		GUERRILLA, 	// ゲリラ小隊
		NUM,
	}

	/// <summary>
	/// Cost type of a quest. The code compares `m_NeedType` with the literal 1, which is `ITEM`
	/// here. Any other value is treated as a stamina cost.
	/// </summary>
	public enum eNeedType{
		STAMINA,	// スタミナを消費
		ITEM,		// ロアを消費
		NUM,
	}
	
	public enum eLimitWepLvType{
		NONE = 0,
		AND_OVER_ONE,	// AND LV以上が１つでも
		AND_OVER_ALL,	// AND LV以上が全部
		AND_LESS_ONE,	// AND LV以下が１つでも
		AND_LESS_ALL,	// AND LV以下が全部
		NUM,
	}

	/// <summary>
	/// Of these values only `CLEAR` is tested in this class. A cleared quest starts with its story
	/// checkbox off, and some tutorial battles are requested only while the quest is not cleared.
	/// </summary>
	public enum eQuestStat{
		NONE = -1,
		NEW = 0,		// 出撃可能
		SORTIE = 1,		// 出撃済み
		CLEAR = 2,		// クリア済み
	};

	public enum eQuestRewardType{
		NONE = -1,
		ITEM = 0,
		WEAPON,
		CHARA,
		STONE,
		MATERIAL,
		LOA,
		MONEY,
		NUM,
	}

	/// <summary>
	/// `READ` lets `StepQuestNetSetReadState` skip its server call entirely.
	/// </summary>
	public enum eQuestRead{
		NONE = -1,
		UNREAD,
		READ,
	};

	/// <summary>
	/// Kept in `BackupParam.m_DramaPlayState` and mapped one to one onto the confirm window's story
	/// checkbox. Only `CHECK_ON` and `NOTOUCH_CHECK_ON` make `StepBeforeDrama` and `StepAfterDrama`
	/// start a story. `INVISIBLE`, `CHECK_OFF` and `NOTOUCH_CHECK_OFF` make the confirm step clear
	/// `ComBattle.AfterDramaFg`.
	/// </summary>
	public enum eDramaPlayState{
		INVISIBLE = 0,
		NOTOUCH_CHECK_ON,	// お話なし、サスペンド状態
		NOTOUCH_CHECK_OFF,	// お話なし、サスペンド状態
		CHECK_ON,	// お話あり、（勝敗により変化）
		CHECK_OFF,	// お話あり、オフ
		NUM,
	}


	public const int INVISIBLE_REST_DAY	= 90;
	public const int GROUP_LIST_MAX = 50;
	public const int QUEST_LIST_MAX	= 50;
	public const int COLLECT_ITEM_NO = 3;

	/// <summary>
	/// Shared "finish this step" sub-state. It sits far above the enum values and the small
	/// numbered sub-states, so it cannot collide with them. `StepDetailNetLoad` and
	/// `StepHelperNetLoad` continue upward from it through 10000, 10001 and 10002.
	/// </summary>
	private const int STEP_SUB_EXIT = 9999;

//-- Menber Var --
//

	private VillageMain					m_VillageMain;

	// network
	private VillageSoloQuestNetGetNewQuestCheckList	m_NetGetNewFgTabList;
	/// <summary>
	/// Each request object is created once in the constructor and reused. A step calls `Request` on
	/// its first frame, then polls `ChkSuccess`, `ChkError` and `ChkFailed` on later frames. The
	/// group and quest lists stay cached after loading, so later steps index them through
	/// `m_SelGroupIdx` and `m_SelQuestIdx`.
	/// </summary>
	private VillageSoloQuestNetGetGroupList			m_NetGetGroupList;
	private VillageSoloQuestNetGetQuestList			m_NetGetQuestList;
	private VillageSoloQuestNetNoBattleClear		m_NetClearNoBattle;		// 非戦闘ｸｴｽﾄの通信
	private VillageSoloQuestNetSetReadState			m_NetSetReadState;		// 未読ｸｴｽﾄを既読状態にする通信
	private VillageQuestNetGetQuestData				m_NetGetQuestData;
	private VillageQuestNetGetReserveList			m_NetGetHelperList;		// 戦闘ｸｴｽﾄに聯隊軍団仲間ﾘｽﾄの通信
	private VillageQuestNetGetHelperData			m_NetGetUserData;		// 助っ人データの通信
	private ComNetGetItemList m_NetGetItemList;

	// 描画
	public	enum eSTEP{
		/// <summary>
		/// Top-level steps. Their order matters: the tutorial tests `m_Step` as a range from
		/// `GROUP_NET_LOAD` to `GROUP_SELECT_MENU`, which relies on those two being adjacent.
		/// `NONE` also means "no return step saved" in `m_StepRet`.
		/// </summary>
		NONE=0,

		INIT,
		EXIT,
		IDLE,
		ASSETS_LOAD,	// アセットバンドルロード
		ASSETS_UNLOAD,	// アセットバンドルアンロード
		TAB_NET_NEW_CHECK,
		GROUP_NET_LOAD,
		GROUP_SELECT_MENU,
		QUEST_NET_LOAD,
		QUEST_SELECT_MENU,
		QUEST_NET_SET_READ_STATE,
		QUEST_NET_NOBATTLE_CLEAR,
		QUEST_WEPMAX_CHECK,
		DETAIL_NET_LOAD,
		DETAIL_SELECT_MENU,
		HELPER_NET_LOAD,
		HELPER_SELECT_MENU,
		HELPER_SELECT_INFO,
		HELPER_SELECT_DECIDE,
		SHOP_CHECK,
		SHOP,
		BEFORE_DRAMA,
		AFTER_DRAMA,
		QUEST_UNLOCK,
		NUM,
	};

	/// <summary>
	/// `m_Step` is the running step and `m_StepReq` the requested one. A request made during a
	/// frame takes effect only at the top of the next `ContMain`, where `m_StepCnt` is restarted so
	/// that the new step sees its first frame.
	/// </summary>
	private eSTEP			m_Step = eSTEP.INIT;
	private eSTEP			m_StepReq = eSTEP.INIT;
	private int				m_StepCnt = -1;
	/// <summary>
	/// Saved return point. `SetStepReq` and `SetStepShop` fill `m_StepRet`. `StepReturn` also
	/// restores the saved count and sub-state, so an interrupted step resumes at the sub-state it
	/// was given.
	/// </summary>
	private eSTEP			m_StepRet = eSTEP.INIT;
	private int				m_StepRetCnt = -1;
	/// <summary>
	/// Sub-state inside the current step. Each step sets it on its first frame. The value -1, set
	/// by `SetStepSubAlert`, matches no branch.
	/// </summary>
	private int				m_StepSub;
	private int				m_StepRetSub;

	/// <summary>
	/// Sub-states of `StepGroupNetLoad`. `REWARD_WIN_REQ` moves on with `++` into
	/// `REWARD_WIN_WAIT`, so those two must stay adjacent in this order.
	/// </summary>
	enum eStepGroupNetLoad{
		NET_LOAD = 0,
		GROUP_SET_DATA,
		GROUP_ANIME_WAIT,
		TIMEOUT_REQ = 3,
		TIMEOUT_WAIT,
		FADIN,
		REWARD_WIN_REQ,
		REWARD_WIN_WAIT,
		UNLOCK_TAB_SUB,
		UNLOCK_TAB_EVENT,
	};

	/// <summary>
	/// `StepQuestNetLoad` refers by name only to `NET_LOAD` through `FADIN`. Its later sub-states
	/// are the plain numbers 103, 200, 201, 300, 301 and 400 to 402.
	/// </summary>
	enum eStepQuestNetLoad{
		NET_LOAD = 0,
		NET_ERROR_WAIT,
		QUEST_ANIME_WAIT,
		TIMEOUT_REQ = 3,
		TIMEOUT_WAIT,
		FADIN,
		REWARD_WIN_REQ,
		REWARD_WIN_WAIT,
		UNLOCK_TAB_SUB,
		UNLOCK_TAB_EVENT,
	};

	/// <summary>
	/// Progress values for `TutoQuest1_2to1_6`, stored as an int in `BackupParam.m_TutoStep`.
	/// `FROM_BATTLE` is -1; it jumps to `QUEST_MENU` (4) once the quest menu is reached.
	/// </summary>
	enum eTutoQuest1_2to1_6{
		FROM_BATTLE = -1,
		STRT = 0,
		DRAMA1_START,
		DRAMA1_SLEEP,
		GROUP_SELECT,
		QUEST_MENU,
		DRAMA2_SLEEP,
		QUEST_SELECT,
		DETAIL_SELECT,
		DETAIL_END,
		HELPER_MENU,
		HELPER_SELECT,
		HELPER_SELECT2,
		HELPER_END,
	};

	/// <summary>
	/// Displays are created lazily by the steps. `ContMain` updates and draws each one only while
	/// it is non-null, so setting one to null after `SetFinish` takes it out of the frame loop.
	/// </summary>
	private VillageQuestDispMenu			m_DispMenu;
	private VillageSoloDispQuestDetail		m_DispDetail;
	private VillageSoloDispQuestConfirm		m_DispConfirm;
    private ComDisp2DWeaponMax              m_DispWeaponMax;

	/// <summary>
	/// Copied to the menu's `AnimeSkipFg` when the menu is built. `StepInit` sets it true for every
	/// saved route and false only for a fresh entry.
	/// </summary>
	private bool			m_DispAnimeSkipFg;
	/// <summary>
	/// Scroll offset handed to `SetQuestList` once and then zeroed. Only the first quest list shown
	/// after re-entry gets the saved position.
	/// </summary>
	private float			m_QuestScrollPosY;
	private ComDisp2DSelUnitWindow		m_SelWindow;
	private ComSortUnitData				m_HelperData;

	private int				m_QuestUnlockMsgId;

	/// <summary>
	/// Asset reference holders. Main serves the quest menu. Detail is shared by the detail window,
	/// the confirm window and the helper selection window. Each is ended with
	/// `DataReferenceCounter.EndReference` before the holder is dropped.
	/// </summary>
	private ComReferenceItemUnitLayout2 m_RefItemData4Main;
	private ComReferenceItemUnitLayout2 m_RefItemData4Detail;

	/// <summary>
	/// Set true by every tutorial handler on each frame it runs, and cleared by `StepInit`. While
	/// true, the unlock messages and the story sub-quest alert are skipped.
	/// </summary>
	private bool			m_TutoPlayFg;
	private int				m_TutoQuestId;
	/// <summary>
	/// Drama state saved on a battle return with result 0, together with
	/// `m_TutoBattleClearQuestNo`. `StepExit` resets the quest number to -1.
	/// </summary>
	private eDramaPlayState m_TutoDramaState;	// チュートリアルに限定したドラマ再生状態

	/// <summary>
	/// The welcome voice is owed once per entry and played at whichever menu step gets to it first.
	/// It is forced off each frame during the first three tutorial stages.
	/// </summary>
	private bool			m_WelcomVoiceFg;

	/// <summary>
	/// Indices into the cached group and quest lists; -1 means nothing is chosen.
	/// </summary>
	private int				m_SelGroupIdx = -1;
	private int				m_SelQuestIdx = -1;

	private ComShop.eTabType	m_ShopType = ComShop.eTabType.NONE;

	/// <summary>
	/// BGM started on the first frame of `TAB_NET_NEW_CHECK`; -1 skips it. `StepInit` sets it once
	/// its loading wait has passed.
	/// </summary>
	private int				m_PlayBgmId = -1;
	private int				m_TutoBattleClearQuestNo = -1;

	/// <summary>
	/// Tab and group used for the next entry. They are filled by `SetStartDirectMenu` and reset to
	/// `STORY` by `StepExit`.
	/// </summary>
	private eGroupType 		m_StartGroupType = eGroupType.STORY;	// ストーリーから開始
	private int				m_StartGroupNo = -1;

	/// <summary>
	/// `m_NetSysParamFg` turns on once the detail assets finish loading. `m_NetSysParamReqFg` then
	/// holds a pending refresh until a menu step lets `ContMain` pass it to
	/// `VillageMain.NetDataReq`.
	/// </summary>
	private bool	m_NetSysParamFg = false;
	private bool	m_NetSysParamReqFg = false;

//-- Property --
//-- Functions --
//
	public VillageSoloMain( VillageMain parent) {
		
		// Only the network request objects are built here. Displays and asset references wait for
		// `StepAssetsLoad`.
		m_VillageMain = parent;

		m_NetGetNewFgTabList = new VillageSoloQuestNetGetNewQuestCheckList();
		m_NetGetGroupList	= new VillageSoloQuestNetGetGroupList();
		m_NetGetQuestList	= new VillageSoloQuestNetGetQuestList();
		m_NetSetReadState	= new VillageSoloQuestNetSetReadState();
		m_NetGetQuestData	= new VillageQuestNetGetQuestData();
		m_NetGetHelperList	= new VillageQuestNetGetReserveList();
		m_NetClearNoBattle	= new VillageSoloQuestNetNoBattleClear();
		m_NetGetUserData	= new VillageQuestNetGetHelperData();
		m_NetGetItemList = new ComNetGetItemList();
	}
	
//	********************************
	private bool IsStepReq {
		get {
			// True while a requested step has not yet been applied by `ContMain`.
			return (m_Step != m_StepReq);
		}
	}

	private bool IsFirstStep {
		get {
			// Zero only on the first `ContMain` frame of a step. On a step change `ContMain`
			// resets the count to -1 and then advances it before dispatching. `StepReturn` and the
			// tutorial code write the count directly to skip this first-frame test.
			return (m_StepCnt == 0);
		}
	}

	private Layout2TouchManager TouchMgr {
		get {
			return m_VillageMain.TouchMgr;
		}
	}

	private VillageSoloBackupParam BackupParam {
		get {
			// Singleton, so route, group, quest, scroll and tutorial progress survive leaving the
			// screen for battle or organize and coming back.
			return VillageSoloBackupParam.Instance;
		}
	}

	// クリアをあきらめるまでのスタミナ
	private int QuestStamina{
		get{
			// Budget that a stamina-cost quest is checked against: remaining sortie points plus
			// what `ComUser.ChkItemSortieItem()` returns. For example, 8 points plus 2 gives 10,
			// so a quest needing 12 fails the check and the shop's yes/no check opens.
			return ComUser.SortieQuestPointRest + ComUser.ChkItemSortieItem();
		}
	}
//	********************************	

	public void ContChangeScene(){
		// Teardown on scene change. Both asset references are ended first. Then every display,
		// request object and the parent link are dropped, and a collection runs except on Android.
		if( m_RefItemData4Main != null) {
			if( m_RefItemData4Main.DataReferenceItem != null) {
					DataReferenceCounter.EndReference( m_RefItemData4Main.DataReferenceItem);
			}
			m_RefItemData4Main = null;
		}
		if( m_RefItemData4Detail != null) {
			if( m_RefItemData4Detail.DataReferenceItem != null) {
					DataReferenceCounter.EndReference( m_RefItemData4Detail.DataReferenceItem);
			}
			m_RefItemData4Detail = null;
		}

		m_HelperData = null;
		
		m_SelWindow = null;
		
		m_DispMenu 	= null;
		m_DispDetail 	= null;
		m_DispConfirm 	= null;
		m_DispWeaponMax = null;

		m_NetGetItemList = null;

		m_NetGetUserData = null;
		m_NetClearNoBattle = null;
		m_NetGetGroupList = null;
		m_NetGetQuestList = null;
		m_NetGetQuestData = null;
		m_NetGetHelperList = null;
		m_NetGetNewFgTabList = null;
		m_NetSetReadState = null;
		
		m_VillageMain	= null;

		if( !AppEnv.ChkAndroid()) {
			UnityTool.GC_Collect( GetType().FullName);
		}
	}
	
	/// <summary>
	/// Per-frame driver. Each frame it does the following in order: forwards a jump-scene request,
	/// pumps the detail asset load, applies a pending step change, runs the tutorial hook,
	/// dispatches the step, handles the refresh request, and updates and draws each live display.
	/// </summary>
	public void ContMain(){
		//--------------------------------------------------
		// 毎フレーム回り続けるコード
		//--------------------------------------------------
        if (ComDisp2DJumpSceneRequest.IsRequest()) {
            ComDisp2DJumpSceneRequest.JumpWaitRequest();
        }

		// The detail load started in `StepAssetsLoad` is pumped here every frame, whatever the
		// step. When a retry dialog is up during the load, `TempDispenable` is set on the touch
		// manager. Once the load reports done, the refresh flag is armed.
		if( m_RefItemData4Detail != null) {
			if( !m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Update()) {
				if( AssetBundleData.RetryDialogFg) {
					TouchMgr.TempDispenable = true;
				}
			} else {
				m_NetSysParamFg = true;
			}
		}

		// Applying the request here, before the step runs, means a step that sets `m_StepReq`
		// keeps executing for the rest of its frame. The new step starts on the next frame with
		// its count at 0.
		if( m_Step != m_StepReq) {
			m_Step		= m_StepReq;
			m_StepCnt	= -1;
		}
		//
		Utility.AddCount(ref m_StepCnt, 1);
	
		// チュートリアル処理
		TutoUpdate();

		// The tutorial hook has already run this frame. It may have changed touch, button states
		// or `m_StepCnt` before the step method reads them.
		switch( m_Step){
		case eSTEP.INIT:
			StepInit();
			break;
			
		case eSTEP.EXIT:
			StepExit();
			break;
		
		case eSTEP.IDLE:
			StepIdle();
			break;
			
		case eSTEP.ASSETS_LOAD:
			StepAssetsLoad();
			break;
			
		case eSTEP.ASSETS_UNLOAD:
			StepAssetsUnload();
			break;

		//
		case eSTEP.TAB_NET_NEW_CHECK:
			StepTabNetNewCheck();
			break;

		case eSTEP.GROUP_NET_LOAD:
			StepGroupNetLoad();
			break;
			
		case eSTEP.GROUP_SELECT_MENU:
			StepGroupSelectMenu();
			break;
			
		//
		case eSTEP.QUEST_NET_LOAD:
			StepQuestNetLoad();
			break;
			
		case eSTEP.QUEST_SELECT_MENU:
			StepQuestSelectMenu();
			break;
			
		case eSTEP.QUEST_NET_SET_READ_STATE:
			StepQuestNetSetReadState();
			break;

		case eSTEP.QUEST_NET_NOBATTLE_CLEAR:
			StepQuestNetNoBattleClear();
			break;
			
		case eSTEP.QUEST_WEPMAX_CHECK:
			StepQuestWepMaxCheck();
			break;
			
		//
		case eSTEP.DETAIL_NET_LOAD:
			StepDetailNetLoad();
			break;
			
		case eSTEP.DETAIL_SELECT_MENU:
			StepDetailMenu();
			break;
			
		//
		case eSTEP.HELPER_NET_LOAD:
			StepHelperNetLoad();
			break;

		case eSTEP.HELPER_SELECT_MENU:
			StepHelperSelectMenu();
			break;

		case eSTEP.HELPER_SELECT_INFO:
			StepHelperInfo();
			break;

		case eSTEP.HELPER_SELECT_DECIDE:
			StepHelperConfirm();
			break;

		//
		case eSTEP.BEFORE_DRAMA:
			StepBeforeDrama();
			break;
			
		case eSTEP.AFTER_DRAMA:
			StepAfterDrama();
			break;
			
		case eSTEP.SHOP_CHECK:
			StepShopCheck();
			break;
			
		case eSTEP.SHOP:
			StepShop();
			break;
		//
		case eSTEP.QUEST_UNLOCK:
			StepQuestUnlock();
			break;


		//
		default:
			break;
		}

		// Refresh request. It is raised when the stamina timer reads 0 and no request is pending,
		// or on a phone on the first frame after waking. It is handed to `VillageMain` only while
		// the group or quest menu is running; otherwise it stays pending for a later frame.
		if (m_NetSysParamFg && !ComDrama.IsLoadingFg) {
			if (ComUser.GetSortieQuestPointAddRestTime () == 0 && !VillageMain.NetDataReq) {
				m_NetSysParamReqFg = true;
			} else if (AppEnv.ChkPhone ()) {
				if (ComUpdate.Instance.CntAfterSleep == 1) {
					m_NetSysParamReqFg = true;
				}
			}
			if (m_NetSysParamReqFg) {
				switch (m_Step) {
				case eSTEP.GROUP_SELECT_MENU:
				case eSTEP.QUEST_SELECT_MENU:
					VillageMain.NetDataReq = true;
					m_NetSysParamReqFg = false;
					break;
				default:
					break;
				}
			}
		}
		if( m_DispMenu != null) {
			// Shows "00:00" when the timer returns -1. Otherwise the remaining time is formatted
			// for the stamina display together with points and item count.
			string szVitLimitRestTime = "00:00";
			long lVitLimitRest = ComUser.GetSortieQuestPointAddRestTime();
			if( lVitLimitRest != -1) {
				szVitLimitRestTime = UtilClock.ConvDateTimeString5( lVitLimitRest);
			}
			m_DispMenu.SetStaminaDisp(
				ComUser.SortieQuestPointRest, ComUser.ChkItemSortieItem(), szVitLimitRestTime);


			// The displays update in a fixed order each frame: menu, detail, confirm, weapon-limit
			// dialog, then selection window. The weapon-limit dialog has no draw call here.
			m_DispMenu.ContMain();
			m_DispMenu.ContDraw();
		}

		if (m_DispDetail != null) {
			m_DispDetail.ContMain();
			m_DispDetail.ContDraw();
		}

		if (m_DispConfirm != null) {
			m_DispConfirm.ContMain();
			m_DispConfirm.ContDraw();
		}

		if( m_DispWeaponMax != null) {
			m_DispWeaponMax.ContMain();
		}


		if (m_SelWindow != null) {
			m_SelWindow.ContMain();
			m_SelWindow.ContDraw();
		}
	}

	/// <summary>
	/// GUI pass for the same displays. The confirm window has no GUI call.
	/// </summary>
	public void ContGuiMain(){
		if (m_DispMenu != null) {
			m_DispMenu.ContOnGUI();
		}

		if (m_DispDetail != null) {
			m_DispDetail.ContOnGUI();
		}

		if( m_DispWeaponMax != null) {
			m_DispWeaponMax.ContGuiMain();
		}


		if (m_SelWindow != null) {
			m_SelWindow.ContOnGUI();
		}
	}
	


	/// <summary>
	/// Entry hook for opening on a given tab. `StepInit` sees `DIRECT_START` and copies these
	/// values into `BackupParam`. A negative group number opens the tab without selecting any
	/// group.
	/// </summary>
	public void SetStartDirectMenu( eGroupType type, int groupNo = -1) {
		BackupParam.Reset();
		BackupParam.m_RouteId = eROUTE.DIRECT_START;
		m_StartGroupType = type;
		m_StartGroupNo = groupNo;
	}
	
	/// <summary>
	/// Stays in `INIT`, collecting garbage each frame, until the parent reports its parameters
	/// loaded. It then picks the first step from the saved route: `BATTLE` and `NOBATTLE` go to
	/// `AFTER_DRAMA`, every other route goes to `ASSETS_LOAD`. Only the fresh-entry branch resets
	/// `BackupParam`.
	/// </summary>
	private void StepInit(){
		UnityTool.GC_Collect( GetType().FullName, true);

		// 情報取得が全て終わるまで待つ
		if (!m_VillageMain.IsNetLoadParamEnd) {
			return;
		}

		// ステップムーブ（ルーティング処理）
		ComResume resume = null;

		if( ComResumeVillageCurrent.s_NewScene_Mode) {
		} else {
			resume = ComResumeVillageCurrent.GetLastMyResume() as ComResumeDummy;
		}

		m_VillageMain.SetModelDisp(false);

		m_PlayBgmId = 15;

		m_TutoPlayFg = false;
		m_NetSysParamFg = false;

		m_WelcomVoiceFg = false;

		if( BackupParam.m_RouteId == eROUTE.BATTLE) {
			// 勝利した場合、チュートリアルチェックは次回表示
			if((int)(ComBattle.ResultType) == 0) {
				m_TutoBattleClearQuestNo = BackupParam.m_QuestNo;
				m_TutoDramaState = BackupParam.m_DramaPlayState;
			}

			// シーン管理のReq
			m_VillageMain.VilMapLoadReq = true;

			m_QuestScrollPosY 	= BackupParam.m_QuestScrollPosY;
			m_DispAnimeSkipFg	= true;
			m_StepReq = eSTEP.AFTER_DRAMA;

		} else if( BackupParam.m_RouteId == eROUTE.NOBATTLE) {
			m_QuestScrollPosY 	= BackupParam.m_QuestScrollPosY;
			m_DispAnimeSkipFg	= true;
			m_StepReq = eSTEP.AFTER_DRAMA;

		} else if( BackupParam.m_RouteId == eROUTE.ORG) {
			m_QuestScrollPosY 	= BackupParam.m_QuestScrollPosY;
			m_DispAnimeSkipFg	= true;
			m_StepReq = eSTEP.ASSETS_LOAD;
		} else if( BackupParam.m_RouteId == eROUTE.DIRECT_START) {
			// A direct start copies the requested tab and group into `BackupParam` so that
			// `StepGroupNetLoad` can act on them. The scroll starts from the top.
			BackupParam.m_GroupType = m_StartGroupType;
			BackupParam.m_GroupNo = m_StartGroupNo;

			m_QuestScrollPosY 	= 0f;
			m_DispAnimeSkipFg	= true;
			m_WelcomVoiceFg	= true;

			m_StepReq = eSTEP.ASSETS_LOAD;
		} else {
			// 初期化
			BackupParam.Reset();
			BackupParam.m_GroupType = m_StartGroupType;
			m_QuestScrollPosY 	= 0f;
			m_DispAnimeSkipFg	= false;
			m_WelcomVoiceFg	= true;

			m_StepReq = eSTEP.ASSETS_LOAD;
		}
	}
	
	/// <summary>
	/// Leaves the screen. The step fields are written directly rather than requested, so the next
	/// entry begins with `StepInit`'s first frame. The saved route picks the next village scene.
	/// Routes that do not come back here clear `BackupParam`.
	/// </summary>
	private void StepExit(){
		m_StartGroupType = eGroupType.STORY;
		m_TutoBattleClearQuestNo = -1;

		// 終了したら初期化
		m_Step		= eSTEP.INIT;
		m_StepReq	= eSTEP.INIT;
		m_StepCnt	= -1;

		// ステップ分岐
		if( BackupParam.m_RouteId == eROUTE.BATTLE) {
			// Before battle, unreferenced in-game data and unused assets are unloaded. The current
			// village scene is stored as the one the battle returns to.
			DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.Ingame, false);
			ResourceManager.Instance.UnloadUnusedAssets();
			UnityTool.GC_Collect( GetType().FullName);
			m_VillageMain.VilSceneBattle = m_VillageMain.VilScene;
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.BATTLE);
		
		} else if( BackupParam.m_RouteId == eROUTE.NOBATTLE) {
			// A non-battle exit re-enters this screen as the `SOLO` scene, where `StepInit` takes
			// the `NOBATTLE` route to the after-story.
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.SOLO);
		} else if( BackupParam.m_RouteId == eROUTE.ORG) {
			OrganizeMainView.SetInitParam( null, null, ComUser.GetOrgCurrentPage() );
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.ORGANIZE_VIEW, true, new ComResumeDummy( "ORGANIZE"), false);
		} else if( BackupParam.m_RouteId == eROUTE.CORPS) {
			// 戻ってこれなくしたのでバックアップパラメーターｸﾘｱ
			BackupParam.Reset();
			m_VillageMain.SetVilSceneReq( VillageMain.eVilScene.BTL_RUIN);
		} else {		
			// ホームに戻る
			BackupParam.Reset();
			TouchMgr.Enable = true;
            // With no route, a pending jump-scene request, for example from the weapon-limit
            // dialog, takes priority over going home.
            if (ComDisp2DJumpSceneRequest.IsRequest()) {
                m_VillageMain.SetVilSceneReq(ComDisp2DJumpSceneRequest.GetRequestSceneNo(), true, null, true);
            } else {
              m_VillageMain.SetVilSceneReq(VillageMain.eVilScene.HOME);
            }
		}	
		
		UnityTool.GC_Collect( GetType().FullName, true);
	}
	
	private void StepIdle(){
	}
	
	/// <summary>
	/// Sub-state 0 creates the menu's asset reference once and starts loading it. Sub-state 1 waits
	/// for the load, builds the menu once, shows the corps button only when
	/// `ComUser.FindCorpsActivateFg` is set, and requests `TAB_NET_NEW_CHECK`. In that same frame
	/// it starts the detail assets, whose load `ContMain` keeps pumping.
	/// </summary>
	private void StepAssetsLoad(){
		if(IsFirstStep){
			m_StepSub = 0;
		}
		if(m_StepSub == 0){
			if( m_RefItemData4Main == null) {
				m_RefItemData4Main = new ComReferenceItemUnitLayout2( ToString());

				VillageQuestDispMenu.SetDataReferenceItem(m_RefItemData4Main);

				m_RefItemData4Main.AddRefItem();
			}

			DataReferenceCounter.StartReference( m_RefItemData4Main.DataReferenceItem);
			m_RefItemData4Main.DataReferenceItem.LoadAssetBundle_Start();
			m_RefItemData4Main.DataReferenceItem.LoadAssetBundle_Update();
				
			m_StepSub++;
		} else if( m_StepSub == 1){
			if( m_RefItemData4Main.DataReferenceItem.LoadAssetBundle_Update()) {
				if( m_DispMenu == null) {
					m_DispMenu = new VillageQuestDispMenu(TouchMgr, Render2DManager.eLayer.BOTTOM);
					m_DispMenu.InitStart();
				}
				if( ComUser.FindCorpsActivateFg) {
					m_DispMenu.SetButtonDisp(VillageQuestDispMenu.eBUTTON.CORPS, UnitLayout2.eDISP.VISIBLE);
				} else {
					m_DispMenu.SetButtonDisp(VillageQuestDispMenu.eBUTTON.CORPS, UnitLayout2.eDISP.INVISIBLE);
				}
				m_DispMenu.AnimeSkipFg = m_DispAnimeSkipFg;
				
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;

			
				// The detail reference is registered with the detail, confirm and selection-window
				// classes before `AddRefItem`, so all three draw from one loaded set.
				if( m_RefItemData4Detail == null) {
					m_RefItemData4Detail = new ComReferenceItemUnitLayout2( ToString()+"detail");

					VillageSoloDispQuestDetail.SetDataReferenceItem( m_RefItemData4Detail);
					VillageSoloDispQuestConfirm.SetDataReferenceItem( m_RefItemData4Detail);
					ComDisp2DSelUnitWindow.SetDataReferenceItem( m_RefItemData4Detail);
					m_RefItemData4Detail.AddRefItem();
				}

				DataReferenceCounter.StartReference( m_RefItemData4Detail.DataReferenceItem);
				m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Start();
				m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Update();
			}
		}
	}
	
	/// <summary>
	/// Fades out and hides the menu, then waits for any unfinished detail load and a drama reset.
	/// After that it finishes every display and ends both references. `BATTLE` and `NOBATTLE`
	/// routes go to `BEFORE_DRAMA`; all others go to `EXIT`.
	/// </summary>
	private void StepAssetsUnload(){
		if(IsFirstStep){
			m_StepSub = 0;
		}
		if(m_StepSub == 0){
			if(Fader.FadeOutNow()){
				if (m_DispMenu != null) {
					m_DispMenu.DispEnable = false;
				}
				m_StepSub++;
			}
		} else if( m_StepSub == 1){
			// Returns each frame until `LoadAssetBundle_Update` reports done, so the release in
			// sub-state 4 runs only after that load finishes.
			if( m_RefItemData4Detail != null) {
				if( !m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Update()) {
					return;
				}
			}
			m_StepSub++;
		} else if( m_StepSub == 2) {
			ComDrama.DramaReset();
			m_StepSub++;
		} else if( m_StepSub == 3) {
			if( ComDrama.IsDramaResetEnd()) {
				m_StepSub++;
			}
		} else if(m_StepSub == 4){

			if (m_HelperData != null) {
				m_HelperData = null;
			}
			
			if (m_DispMenu != null) {
				m_DispMenu.SetFinish();
				m_DispMenu = null;
			}

			if (m_DispDetail != null) {
				m_DispDetail.SetFinish();
				m_DispDetail = null;
			}

			if (m_DispConfirm != null) {
				m_DispConfirm.SetFinish();
				m_DispConfirm = null;
			}

			if (m_SelWindow != null) {
				m_SelWindow.SetFinish();
				m_SelWindow = null;
			}

			if( m_RefItemData4Main != null) {
				if( m_RefItemData4Main.DataReferenceItem != null) {
						DataReferenceCounter.EndReference( m_RefItemData4Main.DataReferenceItem);
						DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false);
				}
				m_RefItemData4Main = null;
			}
			if( m_RefItemData4Detail != null) {
				if( m_RefItemData4Detail.DataReferenceItem != null) {
						DataReferenceCounter.EndReference( m_RefItemData4Detail.DataReferenceItem);
						DataReferenceCounter.UnloadUnReferenceData( DataReferenceCounter.UnReferenceType.VillageDefault, false);
				}
				m_RefItemData4Detail = null;
			}

			if( BackupParam.m_RouteId == eROUTE.BATTLE) {
				m_StepReq = eSTEP.BEFORE_DRAMA;
			} else if( BackupParam.m_RouteId == eROUTE.NOBATTLE) {
				m_StepReq = eSTEP.BEFORE_DRAMA;
			} else {
				m_StepReq = eSTEP.EXIT;
			}
		}
	}

	/// <summary>
	/// The first frame plays the menu BGM and asks the server which tabs hold new quests for the
	/// current group type and id. On success each tab's NEW mark is shown or hidden by index, and
	/// the group list is requested. Errors and failures open the error page. While the reply is
	/// pending, the connect icon is requested.
	/// </summary>
	private void StepTabNetNewCheck(){
		if(IsFirstStep){

			UnityTool.GC_Collect( GetType().FullName, true);

			if (m_PlayBgmId != -1) {
				m_VillageMain.SoundMain.PlayBgm ((VillageSoundMain.eBgmType)m_PlayBgmId);
			}

			m_NetGetNewFgTabList.Request(new object[]{
				BackupParam.m_GroupType,
				BackupParam.m_GroupId,
				} );
			
			m_StepSub = 0;
		} else if( m_StepSub == 0){
			if( m_NetGetNewFgTabList.ChkSuccess()) {
				//　NEW！Ｄｉｓｐ
				for (int i = 0; i < m_NetGetNewFgTabList.QuestStateNewListNum; i++) {
					if (m_NetGetNewFgTabList.QuestStateNewList [i]) {
						m_DispMenu.SetTabNewMarkDisp(i, UnitLayout2.eDISP.VISIBLE);
					} else {
						m_DispMenu.SetTabNewMarkDisp (i, UnitLayout2.eDISP.INVISIBLE);
					}
				}

				
				m_StepReq = eSTEP.GROUP_NET_LOAD;
			} else if( m_NetGetNewFgTabList.ChkError()) {
				int resultCode = m_NetGetNewFgTabList.ResultCode;

				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetNewFgTabList.ResultCode, m_NetGetNewFgTabList.ErrorMessage, true);

			} else if( m_NetGetNewFgTabList.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetNewFgTabList.ResultCode, m_NetGetNewFgTabList.ErrorMessage, true);
			} else {
				ComDispIcon.Instance.SetDispConnectReq();
			}
		}else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Loads the group list for the current tab. It either restores a saved selection (organize,
	/// battle, non-battle or direct start) and jumps to the quest list, or fades in to reward,
	/// unlock messages and the group menu. A saved group that is no longer listed shows the timeout
	/// alert first and then falls back to the menu.
	/// </summary>
	private void StepGroupNetLoad(){
		if(IsFirstStep){
			m_NetGetGroupList.Request( new object[]{
					BackupParam.m_GroupType
					} );
			
			m_StepSub = (int)( eStepGroupNetLoad.NET_LOAD);
		} else if( m_StepSub == (int)( eStepGroupNetLoad.NET_LOAD)) {
			if( m_NetGetGroupList.ChkSuccess()) {
				m_StepSub = (int)( eStepGroupNetLoad.GROUP_SET_DATA);
			} else if( m_NetGetGroupList.ChkError()) {
				int resultCode = m_NetGetGroupList.ResultCode;
				
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetGroupList.ResultCode, m_NetGetGroupList.ErrorMessage, true);
				
			} else if( m_NetGetGroupList.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetGroupList.ResultCode, m_NetGetGroupList.ErrorMessage, true);
			} else {
				ComDispIcon.Instance.SetDispConnectReq();
			}
		} else if( m_StepSub == (int)( eStepGroupNetLoad.GROUP_SET_DATA)) {
			// Tab by type: `STORY` → `TAB1`, `EVENT` → `TAB2`, `SUB` → `TAB3`.
			switch( BackupParam.m_GroupType) {
			case eGroupType.STORY:
				m_DispMenu.SetGroupList( m_NetGetGroupList.list, VillageQuestDispMenu.eBUTTON.TAB1);
				break;
			case eGroupType.EVENT:
				m_DispMenu.SetGroupList( m_NetGetGroupList.list, VillageQuestDispMenu.eBUTTON.TAB2);
				break;
			case eGroupType.SUB:
				m_DispMenu.SetGroupList( m_NetGetGroupList.list, VillageQuestDispMenu.eBUTTON.TAB3);
				break;
			}
			m_DispMenu.DispEnable = true;
			m_StepSub = (int)( eStepGroupNetLoad.GROUP_ANIME_WAIT);
		} else if( m_StepSub == (int)( eStepGroupNetLoad.GROUP_ANIME_WAIT)) {
			if( m_DispMenu.IsAnimeEnd) {
				// ここは前の画面の要望で選択状態を作る
				if( BackupParam.m_RouteId == eROUTE.ORG) {
					m_SelGroupIdx = m_NetGetGroupList.GetGroupNoToListNo( BackupParam.m_GroupNo);
					if( m_SelGroupIdx != -1) {
						m_StepReq = eSTEP.QUEST_NET_LOAD;
					} else {
						m_StepSub = (int)( eStepGroupNetLoad.TIMEOUT_REQ);
					}
				} else if( BackupParam.m_RouteId == eROUTE.BATTLE ||
							BackupParam.m_RouteId == eROUTE.NOBATTLE) {
					m_SelGroupIdx = m_NetGetGroupList.GetGroupNoToListNo( BackupParam.m_GroupNo);
					if( m_SelGroupIdx != -1) {
						m_StepReq = eSTEP.QUEST_NET_LOAD;
					} else {
						m_StepSub = (int)( eStepGroupNetLoad.TIMEOUT_REQ);
					}
				}

				if( BackupParam.m_RouteId == eROUTE.DIRECT_START) {
					// ここは前の画面の要望で選択状態を作る
					if( BackupParam.m_GroupNo < 0) {
						// 指定が無い場合は選択しない
						m_StepSub = (int)( eStepGroupNetLoad.FADIN);
					} else {
						//指定があるのにない場合はタイムアウト表示
						m_SelGroupIdx = m_NetGetGroupList.GetGroupNoToListNo( BackupParam.m_GroupNo);
						if( m_SelGroupIdx != -1) {
							// 指定があって、見つかった場合
							// 同盟制限がなければＯＫ
							if( !m_NetGetGroupList.IsGroupUnionRestrictCheck( m_SelGroupIdx)) {
								m_StepReq = eSTEP.QUEST_NET_LOAD;

							// 同盟制限も心許せる相手なら
							} else if( m_NetGetGroupList.IsGroupUnionMemberCheck( m_SelGroupIdx)) {
								m_StepReq = eSTEP.QUEST_NET_LOAD;
							} else {
								// アクセスできない同盟制限のグループ
								// 見つかってるけどもﾘｾｯﾄして通常ﾌﾛｰに
								m_SelGroupIdx = -1;
								m_StepSub = (int)( eStepGroupNetLoad.FADIN);

							}
						} else {
							// 見つからなかった時はタイムアウト表示
							m_StepSub = (int)( eStepGroupNetLoad.TIMEOUT_REQ);
						}
					}
				} else if( BackupParam.m_RouteId != eROUTE.ORG &&
							BackupParam.m_RouteId != eROUTE.BATTLE &&
							BackupParam.m_RouteId != eROUTE.NOBATTLE) {
					m_StepSub = (int)( eStepGroupNetLoad.FADIN);
				}
			}

		} else if( m_StepSub == (int)( eStepGroupNetLoad.TIMEOUT_REQ)) {
			// Waits for tips to clear and for the fade-in. It then clears the route so later steps
			// stop restoring a selection, resets the scroll and shows the alert.
			if( !m_VillageMain.ChkTipsClear()) {
				return;
			}
			if( Fader.FadeInNow( false)) {
				BackupParam.m_RouteId = eROUTE.NONE;
				m_QuestScrollPosY = 0f;

				ComAlart.SetNormalSSWindowOk( 732);
				m_StepSub = (int)( eStepGroupNetLoad.TIMEOUT_WAIT);
			}
		} else if( m_StepSub == (int)( eStepGroupNetLoad.TIMEOUT_WAIT)) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_StepSub = (int)( eStepGroupNetLoad.FADIN);
				break;
			}
		} else if( m_StepSub == (int)( eStepGroupNetLoad.FADIN)) {
			// Revisited after each reward dialog. A pending first-clear reward is shown first.
			// Then a tutorial goes straight to the group menu, and anything else runs the unlock
			// messages.
			if(Fader.FadeInNow(false)){
				// 報酬獲得が必要な場合は
				if( ComBattle.FirstRewardKind != -1) {
					m_StepSub = (int)( eStepGroupNetLoad.REWARD_WIN_REQ);
				} else if( m_TutoPlayFg) {
					m_StepReq = eSTEP.GROUP_SELECT_MENU;
				} else {
					m_StepSub = (int)( eStepGroupNetLoad.UNLOCK_TAB_SUB);
				}
			}
		} else if( m_StepSub == (int)( eStepGroupNetLoad.REWARD_WIN_REQ)) {
			// Builds the reward dialog from the first-clear reward left in `ComBattle`.
			// `StepQuestNetNoBattleClear` fills it for non-battle quests. The count is shown as
			// text beside the reward name.
			string rewardName = ImageIdPurser.Instance.GetRewardInfoToName(
						ComBattle.FirstRewardKind,
						ComBattle.FirstRewardValue);
			
			int giveVal = ComBattle.FirstRewardCount;
			string giveValStr = giveVal.ToString();
			
			ComAlart.SetRewardSMWindowOk(
						ComBattle.FirstRewardKind,
						ComBattle.FirstRewardValue,
						724);
			ComAlart.SetHeaderText( 723);

			ComAlart.SetText(
						ComAlart.eText.ITEM_NAME, 725,
						rewardName,
						giveValStr);

			ComAlart.SetOpenWindowSe( 35);	// 効果音設定


			// Cleared right after the dialog is built, so the return to `FADIN` finds the kind at
			// -1 and the dialog appears only once.
			ComBattle.FirstRewardKind = -1;
			ComBattle.FirstRewardValue = -1;
			ComBattle.FirstRewardCount = -1;

			m_StepSub++;
		} else if( m_StepSub == (int)( eStepGroupNetLoad.REWARD_WIN_WAIT)) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_StepSub = (int)( eStepGroupNetLoad.FADIN);
				break;
			}
		} else if( m_StepSub == (int)( eStepGroupNetLoad.UNLOCK_TAB_SUB)) {
			// The sub-tab message depends on whether tutorial 14 is done. `SetStepReq` hands
			// control to `QUEST_UNLOCK` with this step, the next sub-state and the current count
			// saved. `StepReturn` then resumes at `UNLOCK_TAB_EVENT` without rerunning the first
			// frame.
			if( m_NetGetNewFgTabList.IsSubUnlock) {
				if( !ComTutorial.ChkTutoId( 14)) {
					m_QuestUnlockMsgId = 750;
				} else {
					m_QuestUnlockMsgId = 727;
				}
				SetStepReq( eSTEP.QUEST_UNLOCK, m_Step, (int)( eStepGroupNetLoad.UNLOCK_TAB_EVENT), m_StepCnt);
			} else {
				m_StepSub = (int)( eStepGroupNetLoad.UNLOCK_TAB_EVENT);
			}
		} else if( m_StepSub == (int)( eStepGroupNetLoad.UNLOCK_TAB_EVENT)) {
			if( m_NetGetNewFgTabList.IsEventUnlock) {
				m_QuestUnlockMsgId = 726;
				SetStepReq( eSTEP.QUEST_UNLOCK, m_Step, STEP_SUB_EXIT, m_StepCnt);
			} else {
				m_StepSub = STEP_SUB_EXIT;
			}
		} else if( m_StepSub == STEP_SUB_EXIT) {
			// Unlock flags are cleared only after both messages have had their turn, so they are
			// not shown again on the next load.
			m_NetGetNewFgTabList.ClearUnlock();
			m_StepReq = eSTEP.GROUP_SELECT_MENU;
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Group menu input loop. The first frame plays the welcome voice if it is still owed, resets
	/// button state and enables touch. Sub-state 0 reacts to the menu's selected button each frame;
	/// sub-state 1 waits on the expired-group alert.
	/// </summary>
	private void StepGroupSelectMenu(){
		if(IsFirstStep){
			if( m_WelcomVoiceFg) {
				m_WelcomVoiceFg = false;
				m_VillageMain.SoundMain.PlaySeVoice( VillageSoundMain.eSeType.VOICE_QUEST1);
			}
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.AnimeSkipFg = false;
			m_DispMenu.TouchEnable = true;
			m_StepSub = 0;
		}
		if( m_StepSub == 0) {
			switch( m_DispMenu.SelectButtonId) {
			case VillageQuestDispMenu.eBUTTON.BACK:
				// `BACK` clears `BackupParam`, so the route is `NONE`. `StepAssetsUnload` then
				// goes to `EXIT`, which returns home or to a requested scene.
				BackupParam.Reset();
				m_StepReq = eSTEP.ASSETS_UNLOAD;
				break;

			case VillageQuestDispMenu.eBUTTON.PLUS_STAMINA:
				// Shop buttons open the shop directly. `SetStepShop` saves this step, and the shop
				// returns by a normal request, so this step restarts from its first frame.
				SetStepShop( ComShop.eTabType.ENERGY, false);
				m_DispMenu.ResetButtonInfo();
				break;

			case VillageQuestDispMenu.eBUTTON.PLUS_FUNDS:
				SetStepShop( ComShop.eTabType.GOLD, false);
				m_DispMenu.ResetButtonInfo();
				break;
			case VillageQuestDispMenu.eBUTTON.PLUS_MTRL:
				SetStepShop( ComShop.eTabType.MATERIAL, false);
				m_DispMenu.ResetButtonInfo();
				break;
			case VillageQuestDispMenu.eBUTTON.PLUS_STONE:
				SetStepShop( ComShop.eTabType.MAG_STONE, false);
				m_DispMenu.ResetButtonInfo();
				break;

			// ﾀﾌﾞ切り替え
			case VillageQuestDispMenu.eBUTTON.TAB1:
				// Switching tabs clears the group id, then refetches the NEW marks and the group
				// list through `TAB_NET_NEW_CHECK`.
				BackupParam.m_GroupType = eGroupType.STORY;
				BackupParam.m_GroupId = -1;
				m_DispMenu.ResetButtonInfo();
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;
			case VillageQuestDispMenu.eBUTTON.TAB2:
				BackupParam.m_GroupType = eGroupType.EVENT;
				BackupParam.m_GroupId = -1;
				m_DispMenu.ResetButtonInfo();
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;
			case VillageQuestDispMenu.eBUTTON.TAB3:
				BackupParam.m_GroupType = eGroupType.SUB;
				BackupParam.m_GroupId = -1;
				m_DispMenu.ResetButtonInfo();
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;

			// 部隊編成中の表示。
			case VillageQuestDispMenu.eBUTTON.CORPS:
				// `CORPS` unloads and exits to the ruin battle scene. `StepExit` clears
				// `BackupParam` on that route because it does not come back here.
				BackupParam.m_RouteId = eROUTE.CORPS;
				m_DispMenu.ResetButtonInfo();
				m_StepReq = eSTEP.ASSETS_UNLOAD;
				break;

			// グループ選択
			case VillageQuestDispMenu.eBUTTON.GROUP_UNIT:
				// Expiry check against the server clock. A group whose end time is already past
				// shows the alert and waits in sub-state 1 instead of opening.
				long endTime = UtilClock.ConvDateTime( m_NetGetGroupList.list[m_DispMenu.SelectUnitNo].m_QuestEndTime);
				long currentTime = ComUpdate.Instance.GetServerClockLong();
				if(endTime < currentTime){
					ComAlart.SetNormalSSWindowOk(732);
					m_StepSub++;
					return;
				}
				// The id and number are saved so that a later return from battle or organize can
				// reselect this group by number.
				m_SelGroupIdx = m_DispMenu.SelectUnitNo;
				//選択した小隊のIDを保持しておく
				BackupParam.m_GroupId = m_NetGetGroupList.list[m_SelGroupIdx].m_QuestId;
				BackupParam.m_GroupNo = m_NetGetGroupList.list[m_SelGroupIdx].m_QuestNo;
				m_DispMenu.ResetButtonInfo();
				m_StepReq = eSTEP.QUEST_NET_LOAD;
				break;

			default:
				// Any other button is ignored; its state is reset and touch is re-enabled.
				if( m_DispMenu.SelectButtonId != VillageQuestDispMenu.eBUTTON.NONE) {
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.TouchEnable = true;
				}
				break;
			}

		} else if( m_StepSub == 1) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				// On OK, a touch info naming the current tab's button is passed to the menu's
				// button callback and sub-state 0 resumes. The three ids follow the `TAB1` to
				// `TAB3` mapping.
				Layout2TouchInfo	touchInfo	= new Layout2TouchInfo( string.Empty, -1, null, null, false);
				switch( BackupParam.m_GroupType) {
				case eGroupType.STORY:
					touchInfo.ID = "btn_tab1";
					break;
				case eGroupType.EVENT:
					touchInfo.ID = "btn_tab2";
					break;
				case eGroupType.SUB:
					touchInfo.ID = "btn_tab3";
					break;
				}
				m_DispMenu.CallbackMenuButton( touchInfo);
				m_StepSub = 0;
				break;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	// ↓Questの情報を取得
	private void StepQuestNetLoad(){
		// Fetches the quests of the selected group by its type and id. Once the list is shown, a
		// saved selection is restored: organize reopens the detail, while battle and non-battle
		// stay on the list. The reward dialog, the story sub-quest alert and the unlock messages
		// then run in turn before `QUEST_SELECT_MENU`.
		if(IsFirstStep){
			m_DispMenu.SetGroupNo( m_SelGroupIdx);
			m_NetGetQuestList.Request( new object[]{
					m_NetGetGroupList.list[m_SelGroupIdx].m_QuestType, 
					m_NetGetGroupList.list[m_SelGroupIdx].m_QuestId} );
			
			m_StepSub = (int)( eStepQuestNetLoad.NET_LOAD);
		} else if( m_StepSub == (int)( eStepQuestNetLoad.NET_LOAD)) {
			if( m_NetGetQuestList.ChkSuccess()) {
				m_StepSub = (int)( eStepQuestNetLoad.QUEST_ANIME_WAIT);
			} else if( m_NetGetQuestList.ChkError()) {
				int resultCode = m_NetGetQuestList.ResultCode;
				// These two server codes show the server's own message and return to the group
				// list on OK. Any other error opens the error page.
				switch( resultCode) {
				case -21210:
				case -21201:
					ComAlart.SetNormalMWindowOk( 0, m_NetGetQuestList.ErrorMessage);

					m_StepSub = (int)( eStepQuestNetLoad.NET_ERROR_WAIT);
					break;
				default:
					SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestList.ResultCode, m_NetGetQuestList.ErrorMessage, true);
					break;
				}
				
			} else if( m_NetGetQuestList.ChkFailed()) {
					SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestList.ResultCode, m_NetGetQuestList.ErrorMessage, true);
			} else {
				ComDispIcon.Instance.SetDispConnectReq();
			}
		} else if( m_StepSub == (int)( eStepQuestNetLoad.NET_ERROR_WAIT)) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_StepReq = eSTEP.GROUP_NET_LOAD;
				break;
			}
		} else if( m_StepSub == (int)( eStepQuestNetLoad.QUEST_ANIME_WAIT)) {
			if( m_DispMenu.IsAnimeEnd) {
				m_DispMenu.SetQuestList( m_NetGetQuestList.list, m_QuestScrollPosY);
				// Zeroed after use, so the saved scroll applies only once.
				m_QuestScrollPosY = 0;
				if( BackupParam.m_RouteId == eROUTE.ORG) {
					m_SelQuestIdx = m_NetGetQuestList.GetQuestNoToListNo( BackupParam.m_QuestNo);
					if( m_SelQuestIdx != -1) {
						m_StepReq = eSTEP.DETAIL_NET_LOAD;
					} else {
						m_StepSub = (int)( eStepQuestNetLoad.TIMEOUT_REQ);
					}
				} else if( BackupParam.m_RouteId == eROUTE.BATTLE ||
							BackupParam.m_RouteId == eROUTE.NOBATTLE) {
					m_SelQuestIdx = m_NetGetQuestList.GetQuestNoToListNo( BackupParam.m_QuestNo);
					if( m_SelQuestIdx != -1) {
						m_StepSub = (int)( eStepQuestNetLoad.FADIN);
					} else {
						m_StepSub = (int)( eStepQuestNetLoad.TIMEOUT_REQ);
					}
				} else {
					m_StepSub = (int)( eStepQuestNetLoad.FADIN);
				}
			}
		} else if( m_StepSub == (int)( eStepQuestNetLoad.TIMEOUT_REQ)) {
			if( !m_VillageMain.ChkTipsClear()) {
				return;
			}
			if( Fader.FadeInNow( false)) {
				BackupParam.m_RouteId = eROUTE.NONE;
				m_QuestScrollPosY = 0f;

				ComAlart.SetNormalSSWindowOk( 732);
				m_StepSub = (int)( eStepQuestNetLoad.TIMEOUT_WAIT);
			}
		} else if( m_StepSub == (int)( eStepQuestNetLoad.TIMEOUT_WAIT)) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			Layout2TouchInfo	touchInfo	= null;
			switch( selectB) {
			case ComAlart.eButton.OK:
				touchInfo = new Layout2TouchInfo( string.Empty, -1, null, null, false);
				switch( BackupParam.m_GroupType) {
				case eGroupType.STORY:
					touchInfo.ID = "btn_tab1";
					break;
				case eGroupType.EVENT:
					touchInfo.ID = "btn_tab2";
					break;
				case eGroupType.SUB:
					touchInfo.ID = "btn_tab3";
					break;
				}
				// After the timeout alert, the current tab is driven through the menu callback.
				// Sub-state 103 waits for the tab press, clears the group id and reloads through
				// `TAB_NET_NEW_CHECK`.
				m_DispMenu.CallbackMenuButton( touchInfo);
				m_DispMenu.AnimeSkipFg = false;
				m_StepSub = 103;
				break;
			}
		} else if( m_StepSub == 103) {
			switch( m_DispMenu.SelectButtonId) {
			// ﾀﾌﾞ切り替え
			case VillageQuestDispMenu.eBUTTON.TAB1:
			case VillageQuestDispMenu.eBUTTON.TAB2:
			case VillageQuestDispMenu.eBUTTON.TAB3:
				m_DispMenu.ResetButtonInfo();
				BackupParam.m_GroupId = -1;
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;
			}
		} else if( m_StepSub == (int)( eStepQuestNetLoad.FADIN)) {
			if( !m_VillageMain.ChkTipsClear()) {
				return;
			}
			// A pending first-clear reward goes to the dialog at 200. Otherwise the flow joins the
			// unlock path at 400.
			if( Fader.FadeInNow( true)) {
				// 報酬獲得が必要な場合は
				if( ComBattle.FirstRewardKind != -1) {
					m_StepSub = 200;
				} else {
					m_StepSub = 400;
				}
			}
		} else if( m_StepSub == 200) {
			string rewardName = ImageIdPurser.Instance.GetRewardInfoToName(
						ComBattle.FirstRewardKind,
						ComBattle.FirstRewardValue);
			
			int giveVal = ComBattle.FirstRewardCount;
			string giveValStr = giveVal.ToString();
			
			ComAlart.SetRewardSMWindowOk(
						ComBattle.FirstRewardKind,
						ComBattle.FirstRewardValue,
						724);
			ComAlart.SetHeaderText( 723);

			ComAlart.SetText(
						ComAlart.eText.ITEM_NAME, 725,
						rewardName,
						giveValStr);

			ComAlart.SetOpenWindowSe( 35);	// 効果音設定

			ComBattle.FirstRewardKind = -1;
			ComBattle.FirstRewardValue = -1;
			ComBattle.FirstRewardCount = -1;

			m_StepSub++;
		} else if( m_StepSub == 201) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				// Only `STORY` groups continue to the sub-quest check; other groups skip to the
				// unlock messages.
				if( m_NetGetGroupList.list[m_SelGroupIdx].m_QuestType == eQuestType.STORY) {
					m_StepSub = 300;
				} else {
					m_StepSub = 400;
				}
				break;
			}
		} else if( m_StepSub == 300) {
			int groupListNum = m_NetGetGroupList.listNum;
			int subQuestNum = m_NetGetGroupList.list[m_SelGroupIdx].m_SubQuestNum;
			int subQuestMax = m_NetGetGroupList.list[m_SelGroupIdx].m_SubQuestMax;
			// Shown outside the tutorial when the group's sub-quest count has reached its max and
			// the restored quest index is 0. The first group gets its own message.
			if( !m_TutoPlayFg && subQuestNum >= subQuestMax && 0 == m_SelQuestIdx) {
				if( 0 == m_SelGroupIdx) {
					ComAlart.SetNormalSWindowOk( 722);
				} else if( 2 == groupListNum) {
					ComAlart.SetNormalSSWindowOk( 721);
				} else {
					ComAlart.SetNormalSSWindowOk( 721);
				}
				ComAlart.SetOpenWindowSe( 25);	// 効果音設定
				m_StepSub++;
			} else {
				m_StepSub = 400;
			}
		} else if( m_StepSub == 301) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_StepSub = 400;
				break;
			}
		} else if( m_StepSub == 400) {
			// 400 is the join point for every path. The tutorial skips the unlock messages.
			if( m_TutoPlayFg) {
				// チュートリアル中は開放しない
				m_StepSub = STEP_SUB_EXIT;
			} else {
				m_StepSub++;
			}
		} else if( m_StepSub == 401) {
			if( m_NetGetNewFgTabList.IsSubUnlock) {
				if( !ComTutorial.ChkTutoId( 14)) {
					m_QuestUnlockMsgId = 750;
				} else {
					m_QuestUnlockMsgId = 727;
				}
				// Resumes at `m_StepSub + 1`, which is 402, after the message is dismissed.
				SetStepReq( eSTEP.QUEST_UNLOCK, m_Step, m_StepSub + 1, m_StepCnt);
			} else {
				m_StepSub++;
			}
		} else if( m_StepSub == 402) {
			if( m_NetGetNewFgTabList.IsEventUnlock) {
				m_QuestUnlockMsgId = 726;
				SetStepReq( eSTEP.QUEST_UNLOCK, m_Step, STEP_SUB_EXIT, m_StepCnt);
			} else {
				m_StepSub = STEP_SUB_EXIT;
			}
		} else if( m_StepSub == STEP_SUB_EXIT) {
			m_NetGetNewFgTabList.ClearUnlock();
			m_StepReq = eSTEP.QUEST_SELECT_MENU;
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Quest list input loop. The first frame clears the route, since any restore is finished, and
	/// keeps touch off until the fade-in completes in sub-state 0.
	/// </summary>
	private void StepQuestSelectMenu(){
		if(IsFirstStep){
			BackupParam.m_RouteId = eROUTE.NONE;
			m_DispMenu.AnimeSkipFg = false;
			m_DispMenu.TouchEnable = false;
			m_StepSub = 0;
		}
		if( m_StepSub == 0) {
			if( Fader.FadeInNow( true)) {
				if( m_WelcomVoiceFg) {
					m_WelcomVoiceFg = false;
					m_VillageMain.SoundMain.PlaySeVoice( VillageSoundMain.eSeType.VOICE_QUEST1);
				}
				m_DispMenu.TouchEnable = true;
				m_StepSub++;
			}
		} else if( m_StepSub == 1) {
			switch( m_DispMenu.SelectButtonId) {
			// 戻る
			case VillageQuestDispMenu.eBUTTON.BACK:
				BackupParam.Reset();
				m_StepReq = eSTEP.ASSETS_UNLOAD;
				break;

			// Stock
			case VillageQuestDispMenu.eBUTTON.PLUS_STAMINA:
				SetStepShop( ComShop.eTabType.ENERGY, false);
				m_DispMenu.ResetButtonInfo();
				break;

			case VillageQuestDispMenu.eBUTTON.PLUS_FUNDS:
				SetStepShop( ComShop.eTabType.GOLD, false);
				m_DispMenu.ResetButtonInfo();
				break;

			case VillageQuestDispMenu.eBUTTON.PLUS_MTRL:
				SetStepShop( ComShop.eTabType.MATERIAL, false);
				m_DispMenu.ResetButtonInfo();
				break;

			case VillageQuestDispMenu.eBUTTON.PLUS_STONE:
				SetStepShop( ComShop.eTabType.MAG_STONE, false);
				m_DispMenu.ResetButtonInfo();
				break;

			// ﾀﾌﾞ切り替え
			case VillageQuestDispMenu.eBUTTON.TAB1:
				m_DispMenu.ResetButtonInfo();
				BackupParam.m_GroupType = eGroupType.STORY;
				BackupParam.m_GroupId = -1;
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;
			case VillageQuestDispMenu.eBUTTON.TAB2:
				m_DispMenu.ResetButtonInfo();
				BackupParam.m_GroupType = eGroupType.EVENT;
				BackupParam.m_GroupId = -1;
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;
			case VillageQuestDispMenu.eBUTTON.TAB3:
				m_DispMenu.ResetButtonInfo();
				BackupParam.m_GroupType = eGroupType.SUB;
				BackupParam.m_GroupId = -1;
				m_StepReq = eSTEP.TAB_NET_NEW_CHECK;
				break;

			// 部隊編成中の表示。
			case VillageQuestDispMenu.eBUTTON.CORPS:
				BackupParam.m_RouteId = eROUTE.CORPS;
				m_StepReq = eSTEP.ASSETS_UNLOAD;
				break;

			// グループ変更
			case VillageQuestDispMenu.eBUTTON.GROUP_UNIT:
			// Group buttons go back to the group menu without a reload, because the lists stay
			// cached.
			case VillageQuestDispMenu.eBUTTON.GROUP_BACK:
				m_DispMenu.ResetButtonInfo();
				m_StepReq = eSTEP.GROUP_SELECT_MENU;
				break;

			// クエスト選択
			case VillageQuestDispMenu.eBUTTON.QUEST_UNIT:
				// Same expiry check as the group menu, using the end time of the selected group.
				long endTime = UtilClock.ConvDateTime( m_NetGetGroupList.list[m_SelGroupIdx].m_QuestEndTime);
				long currentTime = ComUpdate.Instance.GetServerClockLong();
				if(endTime < currentTime){
					ComAlart.SetNormalSSWindowOk(732);
					m_StepSub++;
					return;
				}
				m_SelQuestIdx = m_DispMenu.SelectUnitNo;
				m_DispMenu.ResetButtonInfo();
				// 兵器所持数チェック

				if( ComUser.OwnerWeaponNum >= ComUser.OwnerWeaponMax) {
					m_StepReq = eSTEP.QUEST_WEPMAX_CHECK;
				} else {

					// スタミナチェック
					if( m_NetGetQuestList.list[m_SelQuestIdx].m_NeedType == 1) {
						int needCnt = m_NetGetQuestList.list[m_SelQuestIdx].m_NeedCount;
						int haveCnt = ComUser.GetItemNum(  m_NetGetQuestList.list[m_SelQuestIdx].m_NeedItemId);
						if( needCnt > haveCnt) {
							string nodataText = ComMessage.GetText( ComMessage.eMesData.COMMON, 749,
								haveCnt.ToString(),
								needCnt.ToString());
							
							ComAlart.SetRewardSMWindowOk(
								0,
								m_NetGetQuestList.list[m_SelQuestIdx].m_NeedItemId,
								0,
								nodataText);
							ComAlart.SetHeaderText( 741);
							
							m_StepSub = 3;
							return;
						}
					} else if( m_NetGetQuestList.list[m_SelQuestIdx].m_NeedCount > QuestStamina) {
						SetStepShop( ComShop.eTabType.ENERGY, true);
						return;
					}
					// Everything later steps and the return trip need is saved to `BackupParam`.
					// The quest number, as a string, also serves as the story id.
					BackupParam.m_QuestScrollPosY  = m_DispMenu.GetQuestScrollPosY();
					BackupParam.m_QuestNo = m_NetGetQuestList.list[m_SelQuestIdx].m_QuestNo;
					BackupParam.m_QuestId = m_NetGetQuestList.list[m_SelQuestIdx].m_QuestId;
					BackupParam.m_QuestType = m_NetGetQuestList.list[m_SelQuestIdx].m_QuestType;
					BackupParam.m_DramaId = m_NetGetQuestList.list[m_SelQuestIdx].m_QuestNo.ToString();
					BackupParam.m_BattleFg = m_NetGetQuestList.list[m_SelQuestIdx].m_BattleFg;
					BackupParam.m_RouteId = eROUTE.NONE;
					m_StepReq = eSTEP.QUEST_NET_SET_READ_STATE;
				}
				break;

			default:
				if( m_DispMenu.SelectButtonId != VillageQuestDispMenu.eBUTTON.NONE) {
					m_DispMenu.ResetButtonInfo();
					m_DispMenu.TouchEnable = true;
				}
				break;
			}
		} else if( m_StepSub == 2) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				Layout2TouchInfo	touchInfo	= new Layout2TouchInfo( string.Empty, -1, null, null, false);
				switch( BackupParam.m_GroupType) {
				case eGroupType.STORY:
					touchInfo.ID = "btn_tab1";
					break;
				case eGroupType.EVENT:
					touchInfo.ID = "btn_tab2";
					break;
				case eGroupType.SUB:
					touchInfo.ID = "btn_tab3";
					break;
				}
				m_DispMenu.CallbackMenuButton( touchInfo);
				m_StepSub = 0;
				break;
			}
		} else if( m_StepSub == 3) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_DispMenu.ResetButtonInfo();
				m_DispMenu.TouchEnable = true;
				m_StepSub = 0;
				break;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	private void StepQuestNetSetReadState(){
		if(IsFirstStep){
			// An already-read quest skips the server call and goes straight to the branch on
			// `m_BattleFg`.
			if( m_NetGetQuestList.list[ m_SelQuestIdx].m_ReadStatus == eQuestRead.READ) {
				m_StepSub = STEP_SUB_EXIT;
			} else {
				m_NetSetReadState.Request( new object[]{
						BackupParam.m_QuestId} );
			
				m_StepSub = 0;
			}
		} else if( m_StepSub == 0) {
			if( m_NetSetReadState.ChkSuccess()) {

				m_NetGetQuestList.list[ m_SelQuestIdx].m_ReadStatus = eQuestRead.READ;
				m_DispMenu.SetQuestListNewMarkUpdate();
				// When no new quest remains in the list, the group's NEW mark is cleared too. When
				// the server reports no new quest in the tab, the tab mark is hidden. The tab
				// index is the group type minus one, so `SUB` (3) is tab 2.
				if( !m_NetGetQuestList.IsNewQuest) {
					m_NetGetGroupList.list[ m_SelGroupIdx].m_NewMarkFg = false;
					m_DispMenu.SetGroupListNewMarkUpdate();
				}
				if( !m_NetSetReadState.TabNewFg) {
					int type = (int)(BackupParam.m_GroupType)-1;
					m_DispMenu.SetTabNewMarkDisp( type, UnitLayout2.eDISP.INVISIBLE);

				}
				m_StepSub = STEP_SUB_EXIT;
			} else if( m_NetSetReadState.ChkError()) {
				int resultCode = m_NetSetReadState.ResultCode;
				// For this code the server message is shown and the flow then continues as if the
				// quest had been marked read.
				switch( resultCode) {
				case -21201:
					ComAlart.SetNormalMWindowOk( 0, m_NetSetReadState.ErrorMessage);
					m_StepSub++;
					break;
				default:
					SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSetReadState.ResultCode, m_NetSetReadState.ErrorMessage, true);
					break;
				}
				
			} else if( m_NetSetReadState.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetSetReadState.ResultCode, m_NetSetReadState.ErrorMessage, true);
			}
		} else if( m_StepSub == 1) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_StepSub = STEP_SUB_EXIT;
				break;
			}
		} else if( m_StepSub == STEP_SUB_EXIT) {
			// Battle quests open the detail. Non-battle quests set the `NOBATTLE` route and are
			// cleared on the server at once.
			if( BackupParam.m_BattleFg) {
				m_StepReq = eSTEP.DETAIL_NET_LOAD;

			} else {
				BackupParam.m_RouteId = eROUTE.NOBATTLE;
				m_StepReq = eSTEP.QUEST_NET_NOBATTLE_CLEAR;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	// 非戦闘クエストクリア通信
	private void StepQuestNetNoBattleClear(){
		// Clears a non-battle quest on the server and keeps its first-clear reward in `ComBattle`
		// for the reward dialog after re-entry. It sets the story state to `CHECK_ON` so the
		// stories play, then fades out, applies currency rewards locally and unloads.
		if(IsFirstStep){
			m_NetClearNoBattle.Request( new object[]{
					BackupParam.m_QuestId} );

			
			m_StepSub = 0;
		} else if( m_StepSub == 0) {
			if( m_NetClearNoBattle.ChkSuccess()) {
				// 報酬の獲得（OKで反映）
				ComBattle.FirstRewardKind  = m_NetClearNoBattle.m_FirstRewardKind;
				ComBattle.FirstRewardValue = m_NetClearNoBattle.m_FirstRewardValue;
				ComBattle.FirstRewardCount = m_NetClearNoBattle.m_FirstRewardCount;
				BackupParam.m_DramaPlayState = eDramaPlayState.CHECK_ON;

				m_StepSub++;
			} else if( m_NetClearNoBattle.ChkError()) {
				int resultCode = m_NetClearNoBattle.ResultCode;
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetClearNoBattle.ResultCode, m_NetClearNoBattle.ErrorMessage, true);
			} else if( m_NetClearNoBattle.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetClearNoBattle.ResultCode, m_NetClearNoBattle.ErrorMessage, true);
			}
		} else if( m_StepSub == 1) {
			if( Fader.FadeOutNow()) {
				m_StepSub++;
			}
		} else if( m_StepSub == 2) {

			// 報酬の獲得（OKで反映）
			switch( ComBattle.FirstRewardKind) {
			case (int)( eNetRewardKind.NONE): 
				m_StepSub++;
				return;
			case (int)( eNetRewardKind.ITEM): break;
			case (int)( eNetRewardKind.CHARA): break;
			case (int)( eNetRewardKind.STONE):
				ComUser.MagStoneRest += ComBattle.FirstRewardCount;
				break;
			case (int)( eNetRewardKind.MATERIAL):
				ComUser.MaterialRest += ComBattle.FirstRewardCount;
				break;
			case (int)( eNetRewardKind.MONEY):
				ComUser.MoneyRest += ComBattle.FirstRewardCount;
				break;
			case (int)( eNetRewardKind.BLACK):
				ComUser.BlackStoneRest += ComBattle.FirstRewardCount;
				break;
			case (int)( eNetRewardKind.WEAPON): break;
			}
			// `ASSETS_UNLOAD` with the `NOBATTLE` route leads to `BEFORE_DRAMA`, then `EXIT`, then
			// back into this screen as the `SOLO` scene.
			m_StepReq = eSTEP.ASSETS_UNLOAD;
		} else if( m_StepSub == 3) {
			m_NetGetItemList.Request();
			m_StepSub++;
		} else if( m_StepSub == 4) {
			if( m_NetGetItemList.ChkSuccess()) {
				m_StepReq = eSTEP.ASSETS_UNLOAD;
			} else if( m_NetGetItemList.ChkError()) {
				int resultCode = m_NetGetItemList.ResultCode;
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetItemList.ResultCode, m_NetGetItemList.ErrorMessage, true);
			} else if( m_NetGetItemList.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetItemList.ResultCode, m_NetGetItemList.ErrorMessage, true);
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Shows the weapon-limit dialog one layer above the menu. A jump-scene request raised from it
	/// unloads and leaves, because `StepExit` follows that request. Its `EXIT` input closes the
	/// dialog, restores the menu and returns to the quest list.
	/// </summary>
	private void StepQuestWepMaxCheck() {
		if(IsFirstStep){
			m_DispWeaponMax = new ComDisp2DWeaponMax( m_DispMenu.DrawLayerMax+1, m_VillageMain);
			m_DispWeaponMax.InitStart();
			m_DispWeaponMax.SetDialogType( WeaponMaxTool.DialogType.MoveSceneOrMaxup);
			m_DispWeaponMax.SetDispReq();
			
			m_StepSub = 0;
		} else if( m_StepSub == 0) {
			// Menuのﾎｰﾑまで選べるようにした
            if (ComDisp2DJumpSceneRequest.IsRequest())
            {
				m_StepReq = eSTEP.ASSETS_UNLOAD;
			} else if( m_DispWeaponMax.InputType == ComDisp2DWeaponMax.eInputType.EXIT) {
				m_StepSub++;
			}
		} else if( m_StepSub == 1){
			if( m_DispWeaponMax != null) {
				m_DispWeaponMax.SetFinish();
				m_DispWeaponMax = null;
			}
			m_DispMenu.ResetButtonInfo();
			m_DispMenu.DispEnable = true;
			m_DispMenu.TouchEnable = true;
			m_StepReq = eSTEP.QUEST_SELECT_MENU;
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Loads the quest detail and decides the story checkbox state. It makes sure the detail assets
	/// are loaded, builds the detail window once above the menu, and fades in to
	/// `DETAIL_SELECT_MENU`.
	/// </summary>
	private void StepDetailNetLoad(){
		if(IsFirstStep){
			m_StepSub = 0;

			// 遷移先の飛び先操作終了
			BackupParam.m_RouteId = eROUTE.NONE;
			m_DispMenu.AnimeSkipFg = false;
			ComBattle.AfterDramaFg = false;

			m_NetGetQuestData.Request( new object[]{
				BackupParam.m_QuestId} );
		} else if( m_StepSub == 0) {
			if( m_NetGetQuestData.ChkSuccess()) {
				bool dispEnable = false;
				// A quest with any story gets a visible checkbox: off if the quest is already
				// cleared, on otherwise. After-stories also set `ComBattle.AfterDramaFg`. A quest
				// with no story is `INVISIBLE`.
				if( ComDrama.IsDramaPlayData( BackupParam.m_DramaId, ComDrama.eQUEST_TYPE.BATTLE_BEFORE)) {
					dispEnable = true;
				}
				if(  ComDrama.IsDramaPlayData( BackupParam.m_DramaId, ComDrama.eQUEST_TYPE.BATTLE_AFTER_SUCCESS)) {
					dispEnable = true;
					ComBattle.AfterDramaFg = true;
				}
				if( ComDrama.IsDramaPlayData( BackupParam.m_DramaId, ComDrama.eQUEST_TYPE.BATTLE_AFTER_FAILURE)) {
					dispEnable = true;
					ComBattle.AfterDramaFg = true;
				}

				if( dispEnable) {
					if( m_NetGetQuestData.Detail.m_QuestStatus == eQuestStat.CLEAR) {
						BackupParam.m_DramaPlayState = eDramaPlayState.CHECK_OFF;
					} else {
						BackupParam.m_DramaPlayState = eDramaPlayState.CHECK_ON;
					}
				} else {
					BackupParam.m_DramaPlayState = eDramaPlayState.INVISIBLE;
				}
				m_StepSub = STEP_SUB_EXIT;
			} else if( m_NetGetQuestData.ChkError()) {
				int resultCode = m_NetGetQuestData.ResultCode;
				switch( resultCode) {
				case -21201:
					ComAlart.SetNormalMWindowOk( 0, m_NetGetQuestData.ErrorMessage);
					m_StepSub++;
					break;
				default:
					SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestData.ResultCode, m_NetGetQuestData.ErrorMessage, true);
					break;
				}
				
			} else if( m_NetGetQuestData.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetQuestData.ResultCode, m_NetGetQuestData.ErrorMessage, true);
			}
		} else if( m_StepSub == 1) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				m_StepReq = eSTEP.QUEST_NET_LOAD;
				break;
			}
		} else if( m_StepSub == STEP_SUB_EXIT) {
			if( m_DispMenu.IsAnimeEnd) {
				m_DispMenu.DispEnable = true;
				// If the detail reference is null, 10000 creates it and starts loading. Otherwise
				// 10001 waits for the load that `ContMain` is already pumping.
				if( m_RefItemData4Detail == null) {
					m_StepSub ++;
				} else {
					m_StepSub = 10001;
				}
			}
		} else if( m_StepSub == 10000) {
			if( m_RefItemData4Detail == null) {
				m_RefItemData4Detail = new ComReferenceItemUnitLayout2( ToString()+"detail");

				VillageSoloDispQuestDetail.SetDataReferenceItem( m_RefItemData4Detail);
				ComDisp2DSelUnitWindow.SetDataReferenceItem( m_RefItemData4Detail);
				m_RefItemData4Detail.AddRefItem();
			}

			DataReferenceCounter.StartReference( m_RefItemData4Detail.DataReferenceItem);
			m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Start();
			m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Update();
			
			m_StepSub++;
		} else if( m_StepSub == 10001) {
			if( m_RefItemData4Detail.DataReferenceItem.LoadAssetBundle_Update()) {
				m_StepSub++;
			}
		} else if( m_StepSub == 10002) {
			if( m_DispDetail == null) {
				m_DispDetail = new VillageSoloDispQuestDetail(TouchMgr, m_DispMenu.DrawLayerMax+1);
				m_DispDetail.InitStart();
				long battlePoint = 0;
				battlePoint = ComUser.GetOrgCurrentData().CalcPowerValue();
				m_DispDetail.SetBattlePoint( battlePoint);
				m_DispDetail.SetQuestData( m_NetGetQuestData.Detail);
				m_DispDetail.SetOrgData( m_NetGetQuestData.Detail, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5);

				// The default support item is the first one listed. A previously chosen id that is
				// still offered is kept and its index selected. An empty list stores -1. The
				// option is saved whenever the feature is enabled.
				if( m_NetGetQuestData.BomdoraEnable) {
					if( m_NetGetQuestData.BomdoraIdListNum > 0) {
						int oldBombId = ComOption.BomdoraId;
						ComOption.BomdoraId = m_NetGetQuestData.BomdoraIdList[0];
						m_DispDetail.SetBomdoraNo(0);

						if( oldBombId != -1) {
							for( int i = 0; i < m_NetGetQuestData.BomdoraIdListNum; i++) {
								if( oldBombId == m_NetGetQuestData.BomdoraIdList[i]) {
									m_DispDetail.SetBomdoraNo( i);
									ComOption.BomdoraId = oldBombId;
									break;
								}
							}
						}
					} else {
						ComOption.BomdoraId = -1;
					}
					ComOption.ContSave();
				}
				m_DispDetail.WindowOpen();
			}
			
			if(Fader.FadeInNow(false)){
				UnityTool.GC_Collect( GetType().FullName, true);
				
				m_StepReq = eSTEP.DETAIL_SELECT_MENU;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Detail window input loop. `CLOSE` waits in sub-state 1 until the window finishes closing,
	/// then shows the quest list again and returns to it.
	/// </summary>
	private void StepDetailMenu(){
		if(IsFirstStep){
			m_DispDetail.ResetButtonInfo();
			m_DispDetail.TouchEnable = true;
			m_StepSub = 0;
		}
		if( m_StepSub == 0) {
			switch( m_DispDetail.SelectButtonId) {
			// ウィンドウ閉じる
			case VillageSoloDispQuestDetail.eBUTTON.CLOSE:
				m_DispDetail.ResetButtonInfo();
				m_DispDetail.WindowClose();
				m_StepSub++;
				break;
				
			case VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT:
			{
				int orgPage = ComUser.GetOrgCurrentPage();
				orgPage ++;
				// overflow
				if( orgPage >= 5) {
					orgPage = 0;
				}
				ComUser.SetOrgCurrentPage( orgPage);
				
				long battlePoint = 0;
				battlePoint = ComUser.GetOrgCurrentData().CalcPowerValue();
				m_DispDetail.SetBattlePoint( battlePoint);
				m_DispDetail.SetOrgData( m_NetGetQuestData.Detail, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5);

				m_DispDetail.ResetButtonInfo();
				m_DispDetail.TouchEnable = true;
			}
				break;
				
			case VillageSoloDispQuestDetail.eBUTTON.ORG_PREV:
			{
				int orgPage = ComUser.GetOrgCurrentPage();
				orgPage --;
				// overflow
				if( orgPage < 0) {
					orgPage = 4;
				}
				ComUser.SetOrgCurrentPage( orgPage);

				long battlePoint = 0;
				battlePoint = ComUser.GetOrgCurrentData().CalcPowerValue();
				m_DispDetail.SetBattlePoint( battlePoint);
				m_DispDetail.SetOrgData( m_NetGetQuestData.Detail, ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5);
				
				m_DispDetail.ResetButtonInfo();
				m_DispDetail.TouchEnable = true;
			}
				break;
				
			// 編成表示に飛ぶ
			case VillageSoloDispQuestDetail.eBUTTON.DECK:
				// `DECK` leaves for the organize screen. On return, `StepInit`'s `ORG` route
				// reselects this group and quest and reopens the detail.
				BackupParam.m_RouteId = eROUTE.ORG;
				m_StepReq = eSTEP.ASSETS_UNLOAD;
				break;
				
			case VillageSoloDispQuestDetail.eBUTTON.BOMDORA:
				// Stores the support item chosen by list index and saves the option at once.
				ComOption.BomdoraId = m_NetGetQuestData.BomdoraIdList[m_DispDetail.SelectUnitNo];
				ComOption.ContSave();
				m_DispDetail.ResetButtonInfo();
				m_DispDetail.TouchEnable = true;
				break;
				
			// 出撃直前確認            
			case VillageSoloDispQuestDetail.eBUTTON.SORTIE:
				// Everything below runs only in a frame where `FadeOutNow` returns true. It drops
				// the detail window and fills `ComBattle` for the coming battle.
				if( Fader.FadeOutNow()) {
					m_DispDetail.SetFinish();
					m_DispDetail = null;
					m_DispMenu.DispEnable = false;

					ComBattle.TutoBattleReqFg = false;
					ComBattle.BattleType = ComBattle.eBattleType.SOLO;
					ComBattle.QuestNo = BackupParam.m_QuestNo;
					ComBattle.QuestId = BackupParam.m_QuestId;
					ComBattle.BattleBgmNo = m_NetGetQuestData.Detail.m_BgmId;
					ComBattle.ResultType = ComBattle.eResultType.NONE;
					ComBattle.ContinueCount = m_NetGetQuestData.Detail.m_ContinueCount;
					// Only event groups pass their end time as `TimeLeft`; all others get -1.
					if( BackupParam.m_GroupType == eGroupType.EVENT) {
						ComBattle.TimeLeft = UtilClock.ConvDateTime( m_NetGetGroupList.list[m_SelGroupIdx].m_QuestEndTime);
					} else {
						ComBattle.TimeLeft = -1;
					}
					// Item-cost quests pass the item id and count. Stamina quests pass -1 as the
					// item with the same count field.
					if( m_NetGetQuestData.Detail.m_NeedType == 1) {
						ComBattle.QuestStaminaItemId = m_NetGetQuestData.Detail.m_NeedItemId;
						ComBattle.QuestStaminaNeed = m_NetGetQuestData.Detail.m_NeedCount;
					} else {
						ComBattle.QuestStaminaItemId = -1;
						ComBattle.QuestStaminaNeed = m_NetGetQuestData.Detail.m_NeedCount;
					}
					// The item id paired with the chosen skill id sets the support level. If no
					// entry matches, the level is computed from id -1.
					if( m_NetGetQuestData.BomdoraEnable && ComOption.BomdoraId >= 0) {
						int bombItemId = -1;
						for( int i = 0; i < m_NetGetQuestData.BomdoraIdListNum; i++) {
							if( m_NetGetQuestData.BomdoraIdList[i] == ComOption.BomdoraId) {
								bombItemId = m_NetGetQuestData.BomdoraItemIdList[i];
							}
						}
						ComBattle.BomdraSkillId = ComOption.BomdoraId;
						ComBattle.BomdraRestNum = 1;
						ComBattle.BomdraSkillLevel = VillageDefine.GetBombLevel( bombItemId);
					} else {
						ComBattle.BomdraSkillId = -1;
						ComBattle.BomdraRestNum = 0;
						ComBattle.BomdraSkillLevel = 1;
					}
					switch( BackupParam.m_QuestType) {
					case eQuestType.STORY:
						ComBattle.SoloType = ComBattle.eSoloType.STORY;
						break;
					case eQuestType.CHARA:
						ComBattle.SoloType = ComBattle.eSoloType.CHARA;
						break;
					case eQuestType.MANAGE:
						ComBattle.SoloType = ComBattle.eSoloType.MANAGE;
						break;
					case eQuestType.PERIOD:
						ComBattle.SoloType = ComBattle.eSoloType.PERIOD;
						break;
					case eQuestType.GUERRILLA:
						ComBattle.SoloType = ComBattle.eSoloType.GUERRILLA;
						break;
					}
					// The first set of listed tutorial quest numbers request the tutorial battle
					// while not cleared. The three in the inner list request it even after
					// clearing.
					if( BackupParam.m_QuestNo == 1001001 ||
						BackupParam.m_QuestNo == 2400001 ||
						BackupParam.m_QuestNo == 2400002 ||
						BackupParam.m_QuestNo == 1001005 ||
						BackupParam.m_QuestNo == 1002005 ||
						BackupParam.m_QuestNo == 2400003) {
						if( m_NetGetQuestList.list[m_SelQuestIdx].m_QuestStatus != eQuestStat.CLEAR) {
							ComBattle.TutoBattleReqFg = true;
						}
						if( BackupParam.m_QuestNo == 2400001 ||
							BackupParam.m_QuestNo == 2400002 ||
							BackupParam.m_QuestNo == 2400003) {
							ComBattle.TutoBattleReqFg = true;
						}
					}

					// Route `BATTLE` makes the later unload go through `BEFORE_DRAMA` and `EXIT`
					// into the battle scene.
					BackupParam.m_RouteId = eROUTE.BATTLE;
					m_StepReq = eSTEP.HELPER_NET_LOAD;
				}
				break;


			default:
				if( m_DispDetail.SelectButtonId != VillageSoloDispQuestDetail.eBUTTON.NONE) {
					m_DispDetail.ResetButtonInfo();
					m_DispDetail.TouchEnable = true;
				}
				break;
			}

		} else if( m_StepSub == 1) {
			if( !m_DispDetail.OpenWindowFg) {
				m_DispDetail.SetFinish();
				m_DispDetail = null;
				m_DispMenu.ResetButtonInfo();
				m_DispMenu.SetQuestListDisp( UnitLayout2.eDISP.VISIBLE);
				m_StepReq = eSTEP.QUEST_SELECT_MENU;
			}
		}
	}
	
	/// <summary>
	/// Clears the reserved helper and fetches the helper list, then fades out. It builds the
	/// selection window at the menu's top layer with the confirm window above it, fills the list
	/// while the screen is dark, and fades in to `HELPER_SELECT_MENU`.
	/// </summary>
	private void StepHelperNetLoad(){
		if(IsFirstStep){
			
			ComBattle.SetReserveUserData( ComBattle.eFriendType.FRIEND, string.Empty, -1, 0);

			m_NetGetHelperList.Request( new object[]{});
			
			m_StepSub = 0;
		} else if( m_StepSub == 0) {
			if( m_NetGetHelperList.ChkSuccess()) {
				Fader.StartFadeOut();
				m_StepSub = STEP_SUB_EXIT;
			} else if( m_NetGetHelperList.ChkError()) {
				int resultCode = m_NetGetHelperList.ResultCode;
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetHelperList.ResultCode, m_NetGetHelperList.ErrorMessage, true);
				
			} else if( m_NetGetHelperList.ChkFailed()) {
				SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetGetHelperList.ResultCode, m_NetGetHelperList.ErrorMessage, true);
			} else {
				ComDispIcon.Instance.SetDispConnectReq();
			}
		} else if( m_StepSub == STEP_SUB_EXIT) {
			// `STEP_SUB_EXIT` passes straight on to 10000.
			m_StepSub = 10000;
		} else if( m_StepSub == 10000) {
			if( m_SelWindow == null) {
				m_SelWindow = new ComDisp2DSelUnitWindow(TouchMgr, m_DispMenu.DrawLayerMax);
				m_SelWindow.InitStart();
			}
			if( m_DispConfirm == null) {
				m_DispConfirm = new VillageSoloDispQuestConfirm(TouchMgr, m_SelWindow.DrawLayerMax+1);
				m_DispConfirm.InitStart();
			}

			// Layerが落ちる前にインスタンスが無くなるので先にウィンドウを消してみる。
			if( Fader.ChkFadeOut()) {
				// 聯隊雇用獲得時に作ったバックアップ助っ人の生成
				m_SelWindow.InitHelperListMenu(
						ComOption.eWeaponSortType.HELPER,
						ComSortWindow.eSortType.WEP_GET,
						ComSortWindow.GetKindFillterType( true, true, true, true, true, true, false),
						m_NetGetHelperList.List
						);
						
				m_SelWindow.DispEnable = true;
				m_SelWindow.TouchEnable = false;

				m_StepSub++;
			}
		} else if( m_StepSub == 10001) {
			if(Fader.FadeInNow(false)){
				m_StepReq = eSTEP.HELPER_SELECT_MENU;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// No sub-states: the selection window's button is read every frame. `BACK` goes to
	/// `DETAIL_NET_LOAD`, which refetches the detail and rebuilds the window dropped at sortie.
	/// </summary>
	private void StepHelperSelectMenu(){
		if(IsFirstStep){
			m_SelWindow.ResetButtonInfo();
			m_SelWindow.TouchEnable = true;
		}
		switch( m_SelWindow.SelectButtonId) {
		case ComDisp2DSelUnitWindow.eBUTTON.BACK:
			if(Fader.FadeOutNow(true)){
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.DispEnable = false;
				// ディテールから選択ｷｬﾝｾﾙで戻る
				m_StepReq = eSTEP.DETAIL_NET_LOAD;
			}
			break;
		case ComDisp2DSelUnitWindow.eBUTTON.PANEL_BODY:
			// The chosen helper is kept in `m_HelperData` for the confirm and info steps.
			m_HelperData = m_NetGetHelperList.List[m_SelWindow.SelectUnitNo];
			
			m_SelWindow.ResetButtonInfo();
			m_SelWindow.TouchEnable = false;
			
			m_StepReq = eSTEP.HELPER_SELECT_DECIDE;
			break;

		case ComDisp2DSelUnitWindow.eBUTTON.PANEL_INFO:
			m_HelperData = m_NetGetHelperList.List[m_SelWindow.SelectUnitNo];
			
			m_SelWindow.ResetButtonInfo();
			m_SelWindow.TouchEnable = false;
			
			m_StepReq = eSTEP.HELPER_SELECT_INFO;
			break;

		default:
			if( m_SelWindow.SelectButtonId != ComDisp2DSelUnitWindow.eBUTTON.NONE) {
				m_SelWindow.ResetButtonInfo();
				m_SelWindow.TouchEnable = true;
			}
			break;
		}
	}
	
	/// <summary>
	/// The first frame fills the confirm window: support-item line, power including the helper, org
	/// page, helper weapon and chara, and story checkbox. It then opens the window and returns, so
	/// input is read from the next frame.
	/// </summary>
	private void StepHelperConfirm(){
		if(IsFirstStep){
			m_DispConfirm.SetBomdoraInfo( string.Empty, -1);
			// When the feature is disabled, a fixed message with icon -2 is shown. Otherwise the
			// chosen id's skill name and icon are looked up; if the id is not listed, the empty
			// reset from the line above stays.
			if( !m_NetGetQuestData.BomdoraEnable) {
				string dispStr = ComMessage.GetText( ComMessage.eMesData.COMMON, 747);
				m_DispConfirm.SetBomdoraInfo( dispStr, -2);
			} else if( ComOption.BomdoraId != -1) {
				for( int i = 0; i < m_NetGetQuestData.BomdoraIdListNum; i++) {
					if( ComOption.BomdoraId == m_NetGetQuestData.BomdoraIdList[i]) {
						int skillId = m_NetGetQuestData.BomdoraIdList[i];
						int iconId = m_NetGetQuestData.BomdoraIconIdList[i];
						string bomdoraStr = ParamCommon.GetSkill( skillId).GetName();
						m_DispConfirm.SetBomdoraInfo( bomdoraStr, iconId);
						break;
					}
				}
			}
			long orgPower = 0;
			OwnerWeapon oWeapon = null;
			OwnerChara oChara = null;
			MakeDummyData( m_HelperData, out oWeapon, out oChara);
			// Power stays 0 when the helper's weapon number is unknown to `ParamCommon`.
			// `MakeDummyData` builds the chara whenever data is non-null, so `oChara` is set
			// whenever `oWeapon` is.
			if( oWeapon != null) {
				orgPower = ComUser.GetOrgCurrentData().CalcPowerValue(
					oWeapon.Atk,
					oWeapon.Def,
					oWeapon.Life,
					oWeapon.MagAtk,
					oChara.Level,
					oWeapon.PassSkill1_1,
					oWeapon.PassSkill1_2,
					oWeapon.PassSkill2_1,
					oWeapon.PassSkill2_2,
					oWeapon.PassSkill3_1,
					oWeapon.PassSkill3_2);
			}
			m_DispConfirm.SetBattlePoint( orgPower);
			
			m_DispConfirm.SetOrgData( ComUser.GetOrgCurrentData(), ComUser.GetOrgCurrentPage(), 5);
			m_DispConfirm.SetHelperData(
				m_HelperData.m_PersonWeaponNo,
				m_HelperData.m_PersonWeaponLevel,
				m_HelperData.m_PersonWeaponRank,
				m_HelperData.m_PersonCharaNo);
			
			switch( BackupParam.m_DramaPlayState) {
			case eDramaPlayState.INVISIBLE:
				m_DispConfirm.SetDramaCheckBox( VillageSoloDispQuestConfirm.eCheckBox.INVISIBLE);
				break;
			case eDramaPlayState.CHECK_ON:
				m_DispConfirm.SetDramaCheckBox( VillageSoloDispQuestConfirm.eCheckBox.CHECK_ON);
				break;
			case eDramaPlayState.CHECK_OFF:
				m_DispConfirm.SetDramaCheckBox( VillageSoloDispQuestConfirm.eCheckBox.CHECK_OFF);
				break;
			case eDramaPlayState.NOTOUCH_CHECK_ON:
				m_DispConfirm.SetDramaCheckBox( VillageSoloDispQuestConfirm.eCheckBox.NOTOUCH_CHECK_ON);
				break;
			case eDramaPlayState.NOTOUCH_CHECK_OFF:
				m_DispConfirm.SetDramaCheckBox( VillageSoloDispQuestConfirm.eCheckBox.NOTOUCH_CHECK_OFF);
				break;
			}

			m_DispConfirm.WindowOpen( 0.05f);
			
			return;
		}
		switch( m_DispConfirm.SelectButtonId) {
		case VillageSoloDispQuestConfirm.eBUTTON.YES:
			// Once fully faded in, `YES` reserves the helper for the battle and starts a fade-out.
			// When the fade-out has ended, the window closes and `ASSETS_UNLOAD` begins.
			if(Fader.ChkFadeIn()){
				ComBattle.SetReserveUserData(
					(ComBattle.eFriendType)(m_HelperData.m_PersonUserType),
					m_HelperData.m_PersonUserName,
					m_HelperData.m_PersonUserId,
					m_HelperData.m_PersonUserLevell
					);
				// チュートリアルの時のAFTER_DRAMA_ONは除外しましょう
				if( 
					( BackupParam.m_DramaPlayState == eDramaPlayState.INVISIBLE) ||
					( BackupParam.m_DramaPlayState == eDramaPlayState.CHECK_OFF) ||
					( BackupParam.m_DramaPlayState == eDramaPlayState.NOTOUCH_CHECK_OFF)) {
					// With the checkbox off or hidden no after-story will play, so the flag set in
					// `StepDetailNetLoad` is cleared.
					ComBattle.AfterDramaFg = false;
				}
				Fader.StartFadeOut();
			}
			if( Fader.ChkFadeOut() && !Fader.ChkFadeNow()) {
				m_DispConfirm.ResetButtonInfo();
				m_DispConfirm.WindowClose( 0.05f);
				m_SelWindow.DispEnable = false;
				m_StepReq = eSTEP.ASSETS_UNLOAD;
			}
			break;
			
		case VillageSoloDispQuestConfirm.eBUTTON.NO:
			// 聯隊選択に戻る
			m_DispConfirm.ResetButtonInfo();
			// `NO` closes the window and hands touch back to the selection window.
			m_DispConfirm.WindowClose( 0.05f);
			m_SelWindow.ResetButtonInfo();
			m_SelWindow.TouchEnable = true;
			
			m_StepReq = eSTEP.HELPER_SELECT_MENU;
			break;

		case VillageSoloDispQuestConfirm.eBUTTON.DRAMA:
			// `DRAMA` toggles between `CHECK_ON` and `CHECK_OFF`; any other state becomes
			// `CHECK_ON`. The button display is set to match.
			if( BackupParam.m_DramaPlayState == eDramaPlayState.CHECK_ON) {
				BackupParam.m_DramaPlayState = eDramaPlayState.CHECK_OFF;
				// ボタンのトグルがおかしいので個別にあたる
				m_DispConfirm.SetButtonDisp( VillageSoloDispQuestConfirm.eBUTTON.DRAMA, UnitLayout2.eDISP.VISIBLE);
			} else {
				BackupParam.m_DramaPlayState = eDramaPlayState.CHECK_ON;
				m_DispConfirm.SetButtonDisp( VillageSoloDispQuestConfirm.eBUTTON.DRAMA, UnitLayout2.eDISP.ACTIVE_TOUCH);
			}
			
			m_DispConfirm.ResetButtonInfo();
			m_DispConfirm.TouchEnable = true;
			break;

		default:
			if( m_DispConfirm.SelectButtonId != VillageSoloDispQuestConfirm.eBUTTON.NONE) {
				m_DispConfirm.ResetButtonInfo();
				m_DispConfirm.TouchEnable = true;
			}
			break;
		}
	}
	/// <summary>
	/// Shows the helper's status, built by `MakeDummyData`, above the selection window. Sub-state 1
	/// watches for the window closing or switching to model view. Model view hides the selection
	/// window until it ends, and sub-state 2 then returns to 1. A load failure returns to the menu.
	/// </summary>
	private void StepHelperInfo(){
		if(IsFirstStep){
			OwnerWeapon oWeapon = null;
			OwnerChara oChara = null;
			MakeDummyData( m_HelperData, out oWeapon, out oChara);
			ComDisp2DMain.Window.SetUnitExternalStatusReq( m_SelWindow.DrawLayerMax+1, oWeapon, oChara, false);
			m_StepSub = 0;
			return;
		}
		if( ComDisp2DMain.Window.ChkUnitAegisLoadFailed()) {
			m_StepReq = eSTEP.HELPER_SELECT_MENU;
			return;
		}
		if( m_StepSub == 0) {
			if( ComDisp2DMain.Window.ChkUnitStatusDisp()) {
				m_StepSub ++;
			}
		} else if( m_StepSub == 1) {
			if( !ComDisp2DMain.Window.ChkUnitStatusDisp()) {
				m_StepReq = eSTEP.HELPER_SELECT_MENU;
			} else if( ComDisp2DMain.Window.ChkUnitStatusModel()) {
				m_SelWindow.DispEnable = false;
				m_StepSub ++;
			}
		} else if( m_StepSub == 2) {
			if( !ComDisp2DMain.Window.ChkUnitStatusModel()) {
				m_SelWindow.DispEnable = true;
				m_StepSub = 1;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// After the fade-out, plays the before-story only when the state is `CHECK_ON` or
	/// `NOTOUCH_CHECK_ON` and `DramaStart` succeeds. Every path ends in `EXIT`; when a story
	/// played, it first waits for it to end and for the drama reset.
	/// </summary>
	private void StepBeforeDrama(){
		if(IsFirstStep){
			m_StepSub = 0;
			UnityTool.GC_Collect( GetType().FullName, false);
		} else if( m_StepSub == 0) {
			if( Fader.FadeOutNow( true)) {
				if(
					( BackupParam.m_DramaPlayState == eDramaPlayState.CHECK_ON) ||
					( BackupParam.m_DramaPlayState == eDramaPlayState.NOTOUCH_CHECK_ON)) {
					if( ComDrama.DramaStart( BackupParam.m_DramaId, 
						ComDrama.eQUEST_TYPE.BATTLE_BEFORE, 
						true, null, Render2DManager.eLayer.CEN_TOP)) {
						m_StepSub ++;
					} else {
						m_StepReq = eSTEP.EXIT;
					}
				} else {
					m_StepReq = eSTEP.EXIT;
				}
			}
		} else if( m_StepSub == 1) {
			if( ComDrama.IsDramaPlayEnd()) {
				if( Fader.FadeOutNow( true)) {
					ComDrama.DramaReset();
					m_StepSub ++;
				}
			}
		} else if( m_StepSub == 2) {
			if( ComDrama.IsDramaResetEnd()) {
				m_StepReq = eSTEP.EXIT;
			}
		} else {
			SetStepSubAlert();
		}
	}
	
	/// <summary>
	/// Runs on re-entry after a battle or non-battle quest, for `CHECK_ON` or `NOTOUCH_CHECK_ON`.
	/// Non-battle routes and `ResultType` 0 play the success story; other results play the failure
	/// story. Then `ASSETS_LOAD` rebuilds the menu.
	/// </summary>
	private void StepAfterDrama(){
		if(IsFirstStep){
			m_StepSub = 0;

		} else if( m_StepSub == 0) {
			// おはなしのスタートの見極め
			bool dramaStart = false;

			if(( BackupParam.m_DramaPlayState == eDramaPlayState.CHECK_ON)
					|| ( BackupParam.m_DramaPlayState == eDramaPlayState.NOTOUCH_CHECK_ON)) {
				// 非戦闘クエストの場合
				if( BackupParam.m_RouteId == eROUTE.NOBATTLE) {
					dramaStart = ComDrama.DramaStart( BackupParam.m_DramaId, 
						ComDrama.eQUEST_TYPE.BATTLE_AFTER_SUCCESS, 
						true, null, Render2DManager.eLayer.CEN_TOP);
				} else if( (int)(ComBattle.ResultType) == 0) {
					dramaStart = ComDrama.DramaStart( BackupParam.m_DramaId, 
						ComDrama.eQUEST_TYPE.BATTLE_AFTER_SUCCESS, 
						true, null, Render2DManager.eLayer.CEN_TOP);
				} else {
					dramaStart = ComDrama.DramaStart( BackupParam.m_DramaId, 
						ComDrama.eQUEST_TYPE.BATTLE_AFTER_FAILURE, 
						true, null, Render2DManager.eLayer.CEN_TOP);
						
				}
			}
			if( dramaStart) {
				m_StepSub ++;
			} else {
				m_StepSub = STEP_SUB_EXIT;
			}
		} else if( m_StepSub == 1) {
			if( ComDrama.IsDramaPlayEnd()) {
				if( Fader.FadeOutNow( true)) {
					ComDrama.DramaReset();
					m_StepSub ++;
				}
			}

		} else if( m_StepSub == 2) {
			if( ComDrama.IsDramaResetEnd()) {
				m_StepSub = STEP_SUB_EXIT;
			}
		} else if( m_StepSub == STEP_SUB_EXIT) {
			UnityTool.GC_Collect(GetType().FullName, false);

			m_StepReq = eSTEP.ASSETS_LOAD;
		} else {
			SetStepSubAlert();
		}
	}

	// ショップへ

	private void SetStepShop( ComShop.eTabType type, bool checkStepFg, eSTEP ret = eSTEP.NONE) {
		// The return step defaults to the current one. `checkStepFg` routes through `SHOP_CHECK`
		// for a yes/no prompt first.
		m_ShopType = type;
		if( ret == eSTEP.NONE) {
			m_StepRet = m_Step;
		} else {
			m_StepRet = ret;
		}
		
		if( checkStepFg) {
			m_StepReq = eSTEP.SHOP_CHECK;
		} else {
			m_StepReq = eSTEP.SHOP;
		}
	}
	
	/// <summary>
	/// Decide opens the shop. Cancel returns by request, so the return step restarts from its first
	/// frame.
	/// </summary>
	private void StepShopCheck(){
		if(IsFirstStep){
			ComAlart.SetNormalSMWindowYesNo( 719);
			return;
		}
		ComAlart.eButton	selectB = ComAlart.GetInputButton();
		switch( selectB) {
		case ComAlart.eButton.DECIDE:
			m_StepReq = eSTEP.SHOP;
			break;
		case ComAlart.eButton.CANCEL:
			m_StepReq = m_StepRet;
			break;
		}
	}
	
	/// <summary>
	/// Opens the shop on the saved tab and hides the menu while it is open. When the shop closes,
	/// the menu is shown again and control returns to the saved step.
	/// </summary>
	private void StepShop()
	{
		if ( IsFirstStep ){
			ComUpdate.Instance.Shop.SetShopStart( ComShop.eShopType.ALL, m_ShopType);
			m_StepSub = 0;
			return;
		}
		if ( m_StepSub == 0 ) {
			if ( ComUpdate.Instance.Shop.ChkShopOpen() ) {
				m_DispMenu.DispEnable = false;
				m_StepSub++;
			}
			return;
		}
		if ( m_StepSub == 1 ) {
			if( !ComUpdate.Instance.Shop.ChkShopOpen() ) {
				m_DispMenu.DispEnable = true;
				m_StepReq = m_StepRet;
			}
			return;
		}
		SetStepSubAlert();
	}

	/// <summary>
	/// Shows `m_QuestUnlockMsgId` and on OK resumes the interrupted step through `StepReturn`.
	/// </summary>
	private void StepQuestUnlock() {
		if(IsFirstStep){
			m_StepSub = 0;
		}
		if( m_StepSub == 0) {
			ComAlart.SetNormalSSWindowOk( m_QuestUnlockMsgId);
			m_StepSub++;
		} else if( m_StepSub == 1) {
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				StepReturn();
				break;
			}
		}
	}

	/// <summary>
	/// Requests a step and records where to resume: the return step, its sub-state and its frame
	/// count.
	/// </summary>
	private void SetStepReq( eSTEP step, eSTEP ret, int sub = -1, int cnt = -1) {
		m_StepReq = step;
		m_StepRet = ret;
		m_StepRetSub = sub;
		m_StepRetCnt = cnt;
	}
	
	/// <summary>
	/// Writes `m_Step` and `m_StepReq` together, so `ContMain` sees no change and does not reset
	/// the count. Both callers save a count taken after the first frame, so the first-frame code is
	/// skipped and the step continues at the saved sub-state. Does nothing when no return is saved.
	/// </summary>
	private void StepReturn(){
		if( m_StepRet != eSTEP.NONE) {
			m_StepReq = m_StepRet;
			m_Step = m_StepRet;
			m_StepCnt  = m_StepRetCnt;
			m_StepSub = m_StepRetSub;
			m_StepRet = eSTEP.NONE;
			m_StepRetSub = -1;
			m_StepRetCnt = -1;
		}
	}
	
	private void SetStepSubAlert() {
		// Parks the step on -1, which matches no branch, so the step keeps landing here.
		if( m_StepSub != -1) {
			m_StepSub = -1;
		}
	}


	/// <summary>
	/// Builds weapon and chara objects with id -1 from a helper entry, for the power and status
	/// views. Null data gives two nulls. An unknown weapon number gives a null weapon but still a
	/// chara. Stats come from the weapon params at the helper's level and rank, and the three skill
	/// id/level pairs fill the passive slots in order.
	/// </summary>
	private void MakeDummyData( ComSortUnitData data, out OwnerWeapon owep, out OwnerChara ochr) {
		owep = null;
		ochr = null;
		if( data != null) {
			// ここでのパラメーターはPowerValueと倉庫画面の武器ステータスプレビューの計算にのみ使われます
			ParamWeapon param = ParamCommon.GetWeapon(data.m_PersonWeaponNo);
			if( param != null) {
				owep = new OwnerWeapon(-1);
				owep.WeaponNo		= data.m_PersonWeaponNo;
				owep.Level			= data.m_PersonWeaponLevel;
				owep.LevelLimit		= data.m_PersonWeaponLevelMax;
				owep.Exp			= data.m_PersonWeaponExp;
				owep.RankPoint		= data.m_PersonWeaponRank;

				owep.Life = param.GetHitPoint(owep.Level,owep.RankPoint);
				owep.Atk = param.GetAtk(owep.Level,owep.RankPoint);
				owep.Def = param.GetDef(owep.Level,owep.RankPoint);
				owep.MagAtk = param.GetMagAtk(owep.Level,owep.RankPoint);
				owep.MagDef = param.GetMagDef(owep.Level,owep.RankPoint);
				
				owep.PassSkill1_1	= data.m_PersonSkillId[0];
				owep.PassSkill1_2	= data.m_PersonSkillLevel[0];
				owep.PassSkill2_1	= data.m_PersonSkillId[1];
				owep.PassSkill2_2	= data.m_PersonSkillLevel[1];
				owep.PassSkill3_1	= data.m_PersonSkillId[2];
				owep.PassSkill3_2	= data.m_PersonSkillLevel[2];
			}
			ochr = new OwnerChara(-1);
			ochr.CharaNo	= data.m_PersonCharaNo;
			ochr.Level		= data.m_PersonCharaLevel;
			ochr.Exp		= data.m_PersonCharaExp;
			
		}
	}
	
	/// <summary>
	/// Passes the tutorial flag to the menu only while the menu exists and is enabled.
	/// </summary>
	private void SetTutoDispFg() {
		if( m_DispMenu != null && m_DispMenu.Enable) {
			m_DispMenu.TutoFg = m_TutoPlayFg;
		}
	}

	/// <summary>
	/// Runs at most one tutorial handler per frame, chosen by the first unfinished tutorial id in
	/// the order 0, 2, 5, 27. For the first three stages, the refresh flag and welcome voice are
	/// forced off each frame. Under id 5, story quest id below 6, exactly 6 or exactly 7 picks the
	/// handler. Id 27 runs only at story quest 10.
	/// </summary>
	private void TutoUpdate() {
		if( !ComTutorial.ChkTutoId( 0)) {
			m_NetSysParamFg = false;
			m_WelcomVoiceFg = false;
			TutoQuest1_1();
			SetTutoDispFg();
		} else if( !ComTutorial.ChkTutoId( 2)) {
			m_NetSysParamFg = false;
			m_WelcomVoiceFg = false;
			TutoQuest1_4End();
			SetTutoDispFg();
		} else if( !ComTutorial.ChkTutoId( 5)) {
			m_NetSysParamFg = false;
			m_WelcomVoiceFg = false;
			if( ComUser.StoryQuestId < 6) {
				TutoQuest1_2to1_6();
				SetTutoDispFg();
			} else if( ComUser.StoryQuestId == 6) {
				TutoQuest1_2End();
				SetTutoDispFg();
			} else if( ComUser.StoryQuestId == 7) {
				TutoQuest1_6End();
				SetTutoDispFg();
			}
		} else if(!ComTutorial.ChkTutoId(27) && ComUser.StoryQuestId == 10){
			TutoQuest1_9End();
			SetTutoDispFg();
		}
	}

	// 作戦１−１
	private void TutoQuest1_1() {
		// Progress lives in `BackupParam.m_TutoStep`, so it survives the trip to battle. Each case
		// grays or locks controls for the current screen and waits for a step or for the story to
		// sleep before advancing. The story is woken at each new screen and reset when the confirm
		// step is left, which sets progress back to -1.
		m_TutoPlayFg = true;
		switch( BackupParam.m_TutoStep) {
		case -1:
			// トレーニングスタート
			if( m_Step == eSTEP.INIT) {
				BackupParam.Reset();
			}
			break;

		case 0:
			// シーン開始アニメ終了後
			if( m_Step >= eSTEP.GROUP_NET_LOAD && m_Step <= eSTEP.GROUP_SELECT_MENU) {
				TouchMgr.Enable = false;
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetMtrlPanelDisp( false);
				if( m_Step == eSTEP.GROUP_SELECT_MENU) {
					BackupParam.m_TutoStep ++;
				}
			}
			break;
			
		case 1:
			ComDrama.DramaStart( "01_01_100", false, null, Render2DManager.eLayer.CEN_TOP);
			BackupParam.m_TutoStep ++;
			break;

		case 2:
			if( ComDrama.IsDramaSleep()) {
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;
			
		case 3:
			// Choosing a group (the quest list starting to load) wakes the story and locks touch
			// until it sleeps again.
			if( m_Step == eSTEP.QUEST_NET_LOAD) {
				ComDrama.DramaWakeup();
				TouchMgr.Enable = false;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 4:		// 作戦表示になったサイン
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			if( ComDrama.IsDramaSleep()) {
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 5:
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			ComDrama.SetDisp( true);
			// Opening the detail wakes the story. The shop and weapon-limit screens hide the story
			// display, which the next frame turns back on.
			if( m_Step == eSTEP.DETAIL_NET_LOAD) {
				ComDrama.DramaWakeup();
				TouchMgr.Enable = false;
				BackupParam.m_TutoStep ++;
			} else if( m_Step == eSTEP.SHOP) {
				// ドラマ表示を消去
				ComDrama.SetDisp( false);
			} else if( m_Step == eSTEP.QUEST_WEPMAX_CHECK) {
				// ドラマ表示を消去
				ComDrama.SetDisp( false);
			}

			break;

		case 6:		// イベント詳細
			if( m_DispDetail == null) {
				break;
			}
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.CLOSE, UnitLayout2.eDISP.GLAYOUT);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.BOMDORA, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT, UnitLayout2.eDISP.GLAYOUT);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.ORG_PREV, UnitLayout2.eDISP.GLAYOUT);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.DECK, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step == eSTEP.DETAIL_SELECT_MENU && ComDrama.IsDramaSleep()) {
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 7:
			if( m_Step != eSTEP.DETAIL_SELECT_MENU) {
				// 再生
				ComDrama.DramaWakeup();
				BackupParam.m_TutoStep ++;
			}
			break;

		case 8:
			if( m_SelWindow != null) {
				m_SelWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			}
			if( m_Step == eSTEP.HELPER_SELECT_MENU) {
				m_SelWindow.TouchEnable = false;
				// The count has just been advanced to 0 by `ContMain`, so bumping it here makes
				// `IsFirstStep` false for `StepHelperSelectMenu` this frame. Its first-frame code,
				// which would enable touch, is skipped.
				m_StepCnt ++;
				BackupParam.m_TutoStep ++;
			}
			break;
			
		case 9:
			m_SelWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step == eSTEP.HELPER_SELECT_MENU) {
				if( Fader.ChkFadeIn() && !Fader.ChkFadeNow()) {
					if( ComDrama.IsDramaSleep()) {
						ComDrama.DramaWakeup();
						m_SelWindow.TouchEnable = true;
						BackupParam.m_TutoStep ++;
					}
				}
			}
			break;
			
		case 10:
			m_SelWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispConfirm.SetButtonDisp( VillageSoloDispQuestConfirm.eBUTTON.NO, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step == eSTEP.HELPER_SELECT_DECIDE) {
				ComDrama.DramaWakeup();
				m_DispConfirm.TouchEnable = false;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 11:
			m_DispConfirm.SetButtonDisp( VillageSoloDispQuestConfirm.eBUTTON.NO, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step != eSTEP.HELPER_SELECT_DECIDE) {
				ComDrama.DramaReset();
				BackupParam.m_TutoStep = -1;
			}
			break;
		}
	}

	/// <summary>
	/// After a tutorial battle: locks touch on `AFTER_DRAMA` and grays the menu. At the quest menu
	/// it starts the story, then frees `BACK` and touch once the story sleeps. On `EXIT` it resets
	/// the story and sets progress to 0.
	/// </summary>
	private void TutoQuest1_4End() {
		m_TutoPlayFg = true;
		switch( BackupParam.m_TutoStep) {
		case -1:

			if( m_Step == eSTEP.AFTER_DRAMA) {
				TouchMgr.Enable = false;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 0:
			// Returns while the menu does not exist yet, leaving progress unchanged.
			if( m_DispMenu == null) {
				return;
			}
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetMtrlPanelDisp( false);
			m_DispMenu.SetTutoQuestGrayout( -1, UnitLayout2.eDISP.NONE);

			if( m_Step == eSTEP.QUEST_SELECT_MENU) {
				ComDrama.DramaStart( "01_01_175", false, null, Render2DManager.eLayer.CEN_TOP);
				BackupParam.m_TutoStep ++;
			}
			break;

		case 1:
			// パス選択後
			if( ComDrama.IsDramaSleep()) {
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.VISIBLE);
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 2:
			if( m_Step == eSTEP.EXIT) {
				
				ComDrama.DramaReset();

				BackupParam.m_TutoStep = 0;
			}
			break;

		}
	}

	/// <summary>
	/// Guides the story quests before quest 6 through group, quest, detail, helper and confirm,
	/// following the `eTutoQuest1_2to1_6` order. Returns true in every case.
	/// </summary>
	private bool TutoQuest1_2to1_6() {
		m_TutoPlayFg = true;
		switch( (eTutoQuest1_2to1_6)BackupParam.m_TutoStep) {
		// 戦闘から帰ってきて再表示
		case eTutoQuest1_2to1_6.FROM_BATTLE:
			if( m_Step == eSTEP.INIT) {
				// Coming back with a non-zero result clears `BackupParam` while still in `INIT`.
				if( (int)(ComBattle.ResultType) != 0) {
					BackupParam.Reset();
				}
			}
			if( m_DispMenu != null) {
				TouchMgr.Enable = false;
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetTutoQuestGrayout( -1, UnitLayout2.eDISP.NONE);
			}
			if( m_Step == eSTEP.QUEST_SELECT_MENU) {
				BackupParam.m_TutoStep = 4;
			}
			break;

		case eTutoQuest1_2to1_6.STRT:

			if( m_Step >= eSTEP.GROUP_NET_LOAD && m_Step <= eSTEP.GROUP_SELECT_MENU) {
				TouchMgr.Enable = false;
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
				if( m_Step == eSTEP.GROUP_SELECT_MENU) {
					BackupParam.m_TutoStep ++;
				}
			}
			break;

		case eTutoQuest1_2to1_6.DRAMA1_START:
			ComDrama.DramaStart( "01_01_149", false, null, Render2DManager.eLayer.CEN_TOP);
			BackupParam.m_TutoStep ++;
			break;
		
		case eTutoQuest1_2to1_6.DRAMA1_SLEEP:
			if( ComDrama.IsDramaSleep()) {
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;

		// 作戦を選んだ
		case eTutoQuest1_2to1_6.GROUP_SELECT:
			if( m_Step == eSTEP.QUEST_NET_LOAD) {
				TouchMgr.Enable = false;
				ComDrama.DramaReset();
				BackupParam.m_TutoStep ++;
			}
			break;

		case eTutoQuest1_2to1_6.QUEST_MENU:		
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetMtrlPanelDisp( false);
			if( m_Step == eSTEP.QUEST_SELECT_MENU) {
				// The first listed quest number picks which quest is highlighted and starts the
				// story. If it matches neither number, progress still advances without a story and
				// `m_TutoQuestId` keeps its previous value.
				if(m_NetGetQuestList.list[0].m_QuestNo == 1001005 ) {
					m_TutoQuestId = 1001005;
					ComDrama.DramaStart( "01_01_144", false, null, Render2DManager.eLayer.CEN_TOP);
				} else if(m_NetGetQuestList.list[0].m_QuestNo == 1001006 ) {
					m_TutoQuestId = 1001006;
					ComDrama.DramaStart( "01_01_144", false, null, Render2DManager.eLayer.CEN_TOP);
				}
				
				BackupParam.m_TutoStep ++;
			}
			break;

		case eTutoQuest1_2to1_6.DRAMA2_SLEEP:
			// Grays every quest except the tutorial one until the story sleeps and touch is
			// returned.
			m_DispMenu.SetTutoQuestGrayout( m_TutoQuestId, UnitLayout2.eDISP.NONE);
			if( ComDrama.IsDramaSleep()) {
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;

		case eTutoQuest1_2to1_6.QUEST_SELECT:		// クエスト選んだ
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetTutoQuestGrayout( m_TutoQuestId, UnitLayout2.eDISP.VISIBLE);
			ComDrama.SetDisp( true);
			if( m_Step == eSTEP.DETAIL_NET_LOAD) {
				TouchMgr.Enable = false;
				ComDrama.DramaWakeup();

				BackupParam.m_TutoStep ++;
			} else if( m_Step == eSTEP.SHOP) {
				// ドラマ表示を消去
				ComDrama.SetDisp( false);
			} else if( m_Step == eSTEP.QUEST_WEPMAX_CHECK) {
				// ドラマ表示を消去
				ComDrama.SetDisp( false);
			}
			break;

		// パス詳細表示に行った
		case eTutoQuest1_2to1_6.DETAIL_SELECT:
			if( m_DispDetail == null) {
				break;
			}
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.CLOSE, UnitLayout2.eDISP.GLAYOUT);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.BOMDORA, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.ORG_NEXT, UnitLayout2.eDISP.GLAYOUT);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.ORG_PREV, UnitLayout2.eDISP.GLAYOUT);
			m_DispDetail.SetButtonDisp( VillageSoloDispQuestDetail.eBUTTON.DECK, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step == eSTEP.DETAIL_SELECT_MENU && ComDrama.IsDramaSleep()) {			
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;
		
		case eTutoQuest1_2to1_6.DETAIL_END:
			if( m_Step != eSTEP.DETAIL_SELECT_MENU) {
				ComDrama.DramaWakeup();
				BackupParam.m_TutoStep ++;
			}
			break;

		case eTutoQuest1_2to1_6.HELPER_MENU:
			if( m_SelWindow != null) {
				m_SelWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			}
			if( m_Step == eSTEP.HELPER_SELECT_MENU) {
				// やり切るまで押せないように
				m_SelWindow.TouchEnable = false;
				// Same count bump as in `TutoQuest1_1`, skipping the selection window's
				// first-frame touch enable.
				m_StepCnt ++;
				BackupParam.m_TutoStep ++;
			}
			break;
			
		case eTutoQuest1_2to1_6.HELPER_SELECT:
			m_SelWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step == eSTEP.HELPER_SELECT_MENU) {
				if( ComDrama.IsDramaSleep()) {
					ComDrama.DramaWakeup();
					m_SelWindow.TouchEnable = true;
					BackupParam.m_TutoStep ++;
				}
			}
			break;
			
		case eTutoQuest1_2to1_6.HELPER_SELECT2:
			m_SelWindow.SetButtonDisp( ComDisp2DSelUnitWindow.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispConfirm.SetButtonDisp( VillageSoloDispQuestConfirm.eBUTTON.NO, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step == eSTEP.HELPER_SELECT_DECIDE) {
				ComDrama.DramaWakeup();
				m_DispConfirm.TouchEnable = false;
				BackupParam.m_TutoStep ++;
			}
			break;

		case eTutoQuest1_2to1_6.HELPER_END:
			m_DispConfirm.SetButtonDisp( VillageSoloDispQuestConfirm.eBUTTON.NO, UnitLayout2.eDISP.GLAYOUT);
			if( m_Step != eSTEP.HELPER_SELECT_DECIDE) {
				ComDrama.DramaReset();
				BackupParam.m_TutoStep = -1;
			}
			break;
		}
		return true;
	}
	// チュートリアル作戦１−２クリア後の確認
	private void TutoQuest1_2End() {
		// From -1 it locks touch, grays the menu, starts the story and jumps to 1. It then waits
		// for the story to end, resets it, sets progress to 0 and frees touch. While the menu is
		// missing, -1 is retried every frame with touch locked.
		m_TutoPlayFg = true;

		switch( BackupParam.m_TutoStep) {
		case -1:
			TouchMgr.Enable = false;
				if( m_DispMenu == null) {
					break;
				}
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetMtrlPanelDisp( false);
				m_DispMenu.SetTutoQuestGrayout( 0, UnitLayout2.eDISP.NONE);

				ComDrama.DramaStart( "01_01_325", false, null, Render2DManager.eLayer.CEN_TOP);
				BackupParam.m_TutoStep = 1;
			break;

		case 0:
			break;
		
		case 1:
			if( ComDrama.IsDramaPlayEnd()) {
				ComDrama.DramaReset();
				BackupParam.m_TutoStep = 0;
				TouchMgr.Enable = true;
			}
			break;
		}
	}
	

	// チュートリアル作戦１−６クリア後の確認
	private void TutoQuest1_6End() {
		// From -1 or 0 it grays and locks the menu and starts the story at the quest menu. It
		// frees `BACK` and touch once the story sleeps, and resets the story on `EXIT`, setting
		// progress to 0.
		m_TutoPlayFg = true;

		switch( BackupParam.m_TutoStep) {
		case -1:
		case 0:
			TouchMgr.Enable = false;
			if( m_DispMenu == null) {
				break;
			}
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetMtrlPanelDisp( false);
			m_DispMenu.SetTutoQuestGrayout( 0, UnitLayout2.eDISP.NONE);
			
			
			if( m_Step == eSTEP.QUEST_SELECT_MENU) {
				ComDrama.DramaStart( "01_01_345", false, null, Render2DManager.eLayer.CEN_TOP);
					BackupParam.m_TutoStep = 1;
			}
			break;

		case 1:
			// パス選択後
			if( ComDrama.IsDramaSleep()) {
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.VISIBLE);
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep ++;
			}
			break;

		case 2:
			if( m_Step == eSTEP.EXIT) {
				
				ComDrama.DramaReset();

				BackupParam.m_TutoStep = 0;
			}
			break;

		}
	}

	// チュートリアル作戦１−９クリア後の確認
	private void TutoQuest1_9End() {
		// Touch is switched off every frame before the switch, so it is on only in frames where a
		// branch turns it back on.
		m_TutoPlayFg = true;

		TouchMgr.Enable = false;
		switch( BackupParam.m_TutoStep) {
		case -1:
		case 0:
			// A battle return in `INIT` starts the notice sequence. Otherwise, reaching the group
			// menu just tries to mark tutorial 27 clear.
			if( m_Step == eSTEP.INIT && BackupParam.m_RouteId == eROUTE.BATTLE) {
				BackupParam.m_TutoStep = 1;
				return;
			}
			if( m_Step == eSTEP.GROUP_SELECT_MENU) {
				if( ComTutorial.ContAccessSetTutoClear( 27)) {
						TouchMgr.Enable = true;
				}
			}
			break;
		case 1:
			if( m_DispMenu == null) {
				break;
			}
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE_NOTTOUCH);
			m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.GLAYOUT);
			m_DispMenu.SetTutoQuestGrayout( -1, UnitLayout2.eDISP.NONE);
			if( m_Step == eSTEP.QUEST_SELECT_MENU) {
				// 演出開始Alart「ウエポンマネージ小隊の解放条件　機体種３兵器LV１０枚集めよ」
				ComAlart.SetNormalSSWindowOk( 752);
				BackupParam.m_TutoStep ++;
			}
			break;

		case 2:
			ComAlart.eButton	selectB = ComAlart.GetInputButton();
			switch( selectB) {
			case ComAlart.eButton.OK:
				BackupParam.m_TutoStep ++;
				break;
			}
			break;

		case 3:
			// Waits until `ContAccessSetTutoClear(27)` returns true before restoring the controls.
			// `TAB3` stays grayed while the rest become visible.
			if( ComTutorial.ContAccessSetTutoClear( 27)) {
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.BACK, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STAMINA, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB2, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.TAB3, UnitLayout2.eDISP.GLAYOUT);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_FUNDS, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_MTRL, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.PLUS_STONE, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_UNIT, 0, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetButtonDisp( VillageQuestDispMenu.eBUTTON.GROUP_BACK, 0, UnitLayout2.eDISP.VISIBLE);
				m_DispMenu.SetTutoQuestAllVisible();
				TouchMgr.Enable = true;
				BackupParam.m_TutoStep = 0;
			}
			break;
		}

	}
}
