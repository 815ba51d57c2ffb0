/// <summary>
/// 村シーンのメイン処理.
/// </summary>
public class VillageMain
{
	/* external */

	/** 村シーンの列挙型 */
	public enum eVilScene
	{
		/// <summary>
		/// Declaration order matters. The start-up scenes chain by adding 1, going from INIT_START
		/// to INIT_COM_TEXTURE to CONT_ACCESS_ALL to CONT_DATA_LOAD. ContMain also runs
		/// VillageSoundMain only for values at or above HOME, so every loading scene has to stay
		/// declared before HOME. NONE is -1, below every real scene.
		/// </summary>
		NONE = -1,
		INIT_START,
		INIT_COM_TEXTURE,
		CONT_ACCESS_ALL,
		CONT_DATA_LOAD,
		CONT_TOWN_MODEL_LOAD,
		INIT_CORPSE_MOVE,
		HOME,
		MAP,
		MAP_DEVELOP,
		MAP_CONSTRUCT,
		OPTION,
		MAIL_VIEW,
		MAIL_USERSELECT,
		EXPEDITION_VIEW,
		TRADE_VIEW,
		ARENATOP_VIEW,
		ARENA_MAIN,
		ARENA_RANKING,
		ORGANIZE_VIEW,
		ORGANIZE_SUPPORT,
		SELLIST_LISTUP,
		EQUIP,
		SORTIE,
		SOLO,
		BTL_FREE_UNION,
		BTL_RUIN,
		CORPS_RANKING,
		MOVING,
		GACHA_VIEW,
		GACHA_ANIME,
		GACHA_RESULT,
		ENHANCE,
		MAKEUNION_VIEW,
		MAKEUNION_SEARCHUNION,
		MAKEUNION_JOINREQUESTUNION,
		UNION_INFO,
		UNION_APPLYWAITLIST,
		UNION_SEARCHUNION,
		BBS_THREADLIST,
		BBS_COMMENTLIST,
		VOANIME_RW,
		VOANIME_EVW,
		DEVELOP,
		DEV_BEFORE,
		DEV_WEDGE_BEFORE,
		DEV_SCALE_BEFORE,
		DEV_STOP,
		FAC_STOP,
		FAC_BEFORE,
		FAC_BUILD,
		FAC_REPLACE,
		FAC_MOVE,
		FAC_PLACE_MOVE,
		FAC_BUILD_MOVE,
		FAC_LEVELUP,
		FAC_TIME_SHORTENING,
		FAC_OTHER,
		FAC_BAR,
		FAC_INN,
		FAC_NOW_BUILD,
		FAC_NOW_DEVELOP,
		FAC_COMPLETE,
		REP_DEV,
		REP_SCALE_DEV,
		SERIAL_CODE,
		SNS_LINK,
		SNS_SEND,
		INFO_LIST,
		ACH_MAIN,
		FRIEND_LIST,
		DEBUG,
		BATTLE,
		TITLE,
		NUM
	}

	/** ちらつき防止用の2DLimit */
	public enum eTuto2DLimit
	{
		/// <summary>
		/// ContMain resets the limit to NONE at the start of every frame. A screen that needs one
		/// of these values has to set it again through SetTuto2DLimit on each frame it applies.
		/// </summary>
		NONE = 0,				// なし
		CLEAR_ALL,				// 全てボタンをクリアする
		ONLY_QUEST_BTN_ON,		// クエストボタンをONにする
		ONLY_QUEST_BTN_OFF,		// クエストボタンをOFFにする
		ONLY_CREATE_BTN_ON,		// 作成ボタンをONにする
		ONLY_CREATE_BTN_OFF,	// 作成ボタンをOFFにする
		ONLY_ORG_BTN_ON,		// 編成ボタンをON
		ONLY_ORG_BTN_OFF,		// 編成ボタンをOFF
		NUM
	}

	/* internal */

	/** 読み込みステップの列挙型 */
	public enum eLoadStep
	{
		/// <summary>
		/// ContDataLoad walks these by adding 1 to the current step, except that INIT_VILE_2D can
		/// jump ahead to CONT_EFFECT_LOAD. The loading percentage is computed from the step index
		/// with 0 and 7 as its range, so WAIT_FADE_OUT (7) sits at the top and END_ALL (8) lies
		/// past it.
		/// </summary>
		INIT_START = 0,	// 初期化開始

		INIT_VILE_2D,	// 2Dの初期化
		CONT_MODEL_LOAD,	// モデル読み込み
		INIT_GROUND_MODEL,	// 地面モデルの初期化
		CONT_EFFECT_LOAD,	// エフェクト読み込み

		CONT_SE_LOAD,		// SE読み込み
		CONT_BGM_LOAD,		// BGM読み込み
		WAIT_FADE_OUT,		// フェードアウト待ち

		END_ALL,			// 終了
		NUM
	};

	/// <summary>
	/// Only ContTownModelLoad uses this. It advances the step with ++ and puts it back to
	/// INIT_START at END_ALL, so a later town reload starts from the beginning.
	/// </summary>
	public enum eTownLoadStep//村に移る時読みこむら
	{
		INIT_START = 0,	// 初期化開始

		LOAD_CHIP,	// モデル読み込み
		LOAD_GROUND,	// 地面モデルの初期化

		END_ALL,			// 終了
		NUM
	}

	/** ロード準備ステップ */
	private enum eAccStep
	{
		/// <summary>
		/// ContAccessAll runs these in order, one server access per step, and moves on only when
		/// that step's access reports completion. NUM (16) is the divisor of the 0 to 70 loading
		/// percentage, so adding a step changes every reported value.
		/// </summary>
		INIT_START,			// 初期化開始

		SYSTEM_PARAM, //システムパラメータ

		ATOM_SERIAL_CODE, //Atomシリアルコード

		PUSH_NORTICE, //プッシュ通知

		VILLAGE_OTHER,		// 村の他データ

		VILLAGE_MAP,		// 拠点データ

		UNION_DATA,			// 合流データ

		ITEM_LIST,			// アイテム

		WEAPON_LIST,		// 武器
	
		CHARA_LIST,			// 仲魔

		SUPPORT_DATA,		// 僚機

		ORG_DATA,			// 編成

		EXPEDITION_DATA,	// 冒険

		USER_DATA,			// ユーザー情報

		TUTO_DATA,			// チュートリアル情報

		END_ALL,			// 終了

		NUM
	};

	/// <summary>
	/// InitCorpseMoveData advances these by adding 1. Map input and zoom stay forbidden in every
	/// step except END_ALL. The three steps from ACCESS_VILLAGE_MAP to ACCESS_VILLAGE_OTHER make it
	/// return false, so ContMain skips the map model update while the map is hidden and reloaded.
	/// </summary>
	public enum eCorpseStep
	{
		INIT_START = 0,		// 初期化開始
		CONT_DIR_START,		// 演出開始
		CONT_TEX_LOAD,		// 演出テクスチャ読み込み待ち
		CONT_DIR_MAIN,		// 演出表示中
		ACCESS_VILLAGE_MAP, // 村データをリクエストして終了を待つ.
		INIT_GROUND_MODEL,	// 地面モデル読み込み
		ACCESS_VILLAGE_OTHER,	// 村データをリクエストして終了を待つ.
		CONT_DIR_WAIT,		// 演出終了待ち
		CONT_CORPSE_NAME_WAIT,		// 部隊名表示演出終了待ち
		END_ALL,			// 終了

		NUM
	};

    /* vars */

    /** 親クラス */
    private VillageScene m_Parent;
    /** ハブクラス（初期化する必要あり） */
    private HubController m_HubController;

    /** マップクラス（初期化する必要あり） */
    private VillageMapMain m_MapMain;
    /** マテリアル */
    private VillageMaterials m_Materials;

	/// <summary>
	/// These screen handlers are created once in the constructor and live as long as this object.
	/// ContMain and ContGuiMain choose among them by m_VilScene, and one handler can serve several
	/// scenes: m_FacOtherMain handles FAC_BEFORE, FAC_OTHER, FAC_NOW_BUILD and the three
	/// DEV_*_BEFORE scenes.
	/// </summary>
	private VillageOptionMain m_OptionMain;
	private MailMainView m_MailMainView;
	private MailMainUserSelect m_MailMainUserSelect;
	private ExpeditionMainView m_ExpeditionMainView;
	private TradeMainView m_TradeMainView;

	private ArenaTopMainView m_ArenaTopMainView;
	private VillageArenaMain m_ArenaMain;
	private VillageArenaRanking m_ArenaRanking;

	private OrganizeMainView m_OrganizeMainView;
	private OrganizeMainSupport m_OrganizeMainSupport;
	private SelListMainListUp m_SelListMainListUp;

	private VillageEquipMain m_EquipMain;

	private VillageSoloMain m_SoloMain;
	private VillageBtlFreeUnionMain m_BtlFreeUnionMain;
	private VillageBtlRuinMain m_BtlRuinMain;
	private VillageCorpsRankingMain m_CorpsRankingMain;
	private VillageMovingMain m_MovingMain;

	private GachaMainView m_GachaMainView;
	private GachaMainAnime m_GachaMainAnime;
	private GachaMainResult m_GachaMainResult;

	private VillageEnhanceMain m_EnhanceMain;
	private VillageInfoMain m_InfoMain;

	private MakeUnionMainView m_MakeUnionMainView;
	private MakeUnionMainSearchUnion m_MakeUnionMainSearchUnion;
	private MakeUnionMainJoinRequestUnion m_MakeUnionMainJoinRequestUnion;
	private UnionMainInfo m_UnionMainInfo;
	private UnionMainApplyWaitList m_UnionMainApplyWaitList;
	private UnionMainSearchUnion m_UnionMainSearchUnion;
	private BbsMainThreadList m_BbsMainThreadList;
	private BbsMainCommentList m_BbsMainCommentList;

	private VoAnimeMainRW m_VoAnimeMainRW;
	private VoAnimeMainEVW m_VoAnimeMainEVW;

	/// <summary>
	/// m_DevelopMain receives m_RepDevMain in the constructor, so the repair handler is created
	/// before it.
	/// </summary>
	private VillageDevelopMain m_DevelopMain;	// 開発.
	private VillageDevStopMain m_DevStopMain;//開発・・・
	private VillageBuildMain m_FacBuildMain;	// 施設作成.
	private VillageMoveMain m_FacMoveMain;	// 施設移動.
	private VillageLevelupMain m_FacLevelupMain;	// 施設レベルアップ.
	private VillageCompleteMain m_FacCompleteMain;	// 施設完成.
	private VillageTimeShorteningMain m_FacTimeShorteningMain;	// 施設短縮.
	private VillageOtherMain m_FacOtherMain;
	private VillageBarMain m_FacBarMain;
	private VillageInnMain m_FacInnMain;
	private VillageRepDevMain m_RepDevMain;

	private VillageSerialCodeMain m_SerialCodeMain;

	private VillageSnsMain m_SnsMain;
	private VillageSnsLinkMain m_SnsLinkMain;

    /// <summary>
    /// Created only in the CONT_DIR_START corps-move step and set back to null at END_ALL, so it is
    /// null outside the move sequence. ContChangeScene checks for null before using it.
    /// </summary>
    private VillageDisp2DCorpsMove m_Disp2DCorpsMove;	/** 軍団移動演出クラス */

	/** サウンドクラス */
	private VillageSoundMain m_SoundMain;

	/** モデルクラス */
	private VillageMapModel m_MapModel;

	/// <summary>
	/// m_HubMain runs every frame after the scene switch in both ContMain and ContGuiMain, whatever
	/// the current scene is.
	/// </summary>
	private VillageHubMain m_HubMain;
	/// <summary>
	/// Network requesters for the load and refresh steps. Each one is polled once per frame through
	/// ChkSuccess, ChkFailed and ChkError by its ContAccess method, which uses m_CntAccess to know
	/// whether the request has already been sent.
	/// </summary>
	private VillageMapNetLoadMap m_NetLoadMap;
	private VillageMapNetLoadVillageData m_NetLoadVillageData;
	private VillageMapNetReqPowerValue m_NetReqPowerValue;
	private ComNetReqUnionInfo m_NetReqUnionInfo;
	private ComNetQuestGetChangeStatus m_NetQuestUpdate;
	private ComNetGetItemList m_NetItemList;
	private ComNetGetWeaponList m_NetWeaponLoad;
	private ComNetGetCharaList m_NetCharaLoad;
	private ComNetGetSupportData m_NetGetSupportData;
	private ComNetOrgExpLoad m_NetOrgExpDataLoad;
	private ComNetExpeditionExpLoad m_NetExpeditionExpDataLoad;
	private ComNetGetUserDataAll m_NetGetUserData;
	private ComNetGetSystemParam m_NetGetSystemParam;
	/// <summary>
	/// Unlike the other requesters, m_NetSetPush and m_NetAtomSerialCode are created only when
	/// their request is sent and are set back to null once their step ends.
	/// </summary>
	private VillageOptionNetSetPush2 m_NetSetPush;
	private VillageSerialCodeNetRegist m_NetAtomSerialCode;

	private VillageAchieveMain m_AchieveMain;
	private VillageInfoListMain m_InfoListMain;
	/// <summary>
	/// Drives the corps check. ContAccessMain calls its ContMain each frame while
	/// m_NetCorpsCheckReq is set and clears that flag when the call returns true.
	/// </summary>
	private VillageMapGetUpdateFlag m_NetGetUpdateFlag;
	private VillageMapCheck m_MapCheck;

	/** テクスチャアセットローダー */
	private VillageTextureAssetLoader m_TALoader;

	/** タッチマネージャー */
	private Layout2TouchManager m_TouchManager;

	/** フレーム数. */
	private int m_CntAccess;
	/** サブフレーム数. */
	private int m_CntAccessSub;

	/** カメラ調整の直後に動かす系関数 */
	private VillageMapUpdateAfterCamera m_UpdateAfterCamera;
    /** ユーザーデータ */
    private UserData m_UserData;

	/** 村シーン */
	private eVilScene m_VilScene;
	/** 村シーンリクエスト */
	private eVilScene m_VilSceneReq;
	/** 村シーン内々容のフレーム数 */
	private int m_CntVilScene = -1;
	/// <summary>
	/// Receives the scene being left when ContMain applies a request. A value other than NONE in
	/// m_VilSceneCustomOld replaces it once and is then reset to NONE, so a caller can choose which
	/// scene is recorded as previous.
	/// </summary>
	private eVilScene m_VilSceneOld;
    private eVilScene m_VilSceneCustomOld = eVilScene.NONE;

    /// <summary>
    /// Each Req field holds the requested next step. The matching state machine copies it into the
    /// current step at the start of its next call and restarts m_CntSubStep, so a step change never
    /// takes effect in the frame it is requested.
    /// </summary>
    private eAccStep m_AccStep;
    private eAccStep m_AccStepReq;
    private eLoadStep m_LoadStep;
	private eLoadStep m_LoadStepReq;
	private eTownLoadStep m_TownLoadStep;
    private eCorpseStep m_CorpseStep;
    private eCorpseStep m_CorpseStepReq;
	/** サブ処理のフレーム数 */
	private int m_CntSubStep = -1;
	/// <summary>
	/// Loading percentage handed to the resident tips display each frame. ContAccessAll sets it
	/// within 0 to 70, and ContDataLoad then derives it from its 70 and 100 bounds.
	/// </summary>
	private int m_LoadingPer;
	/// <summary>
	/// m_NetMapReq, NetDataReq and m_NetCorpsCheckReq are the three pending refreshes.
	/// ContAccessMain serves them in that order, one per frame, and IsNetLoadParamEnd is true only
	/// when all three are clear.
	/// </summary>
	private bool m_NetMapReq;
	private bool m_NetCorpsCheckReq;
	private eBuildType m_SelBuildType;	// 作ろうとしている施設.
	/** @true:開発が初期化する必要がある */
	private static bool m_NetDataReq;
	/// <summary>
	/// Static like m_NetDataReq, so the value outlives this instance. ContTownModelLoad clears it
	/// once the town models have finished loading.
	/// </summary>
	private static bool m_VilMapLoadReq;
	/// <summary>
	/// Written through SetTuto2DLimit and reset to NONE at the start of every ContMain frame.
	/// </summary>
	private eTuto2DLimit m_Tuto2DLimit;// ちらつき防止用
	/// <summary>
	/// Step of ChkTipsClear's fade-out, finish and fade-in sequence, ranging from 0 to 2. InitStart
	/// and the sequence's last step both reset it to 0.
	/// </summary>
	private int m_TipsClearStep;

	/** バトルシーンの状態保持用 */
	private static eVilScene m_VilSceneBattle = eVilScene.NONE;
	/** オプションから帰ってきたときの画面状態保持用(Scene管理できるとこれは不要) */
	private ComDisp2DTips m_Disp2DTips;
	/// <summary>
	/// m_OrgModelReadStopReq holds a stop request from SetOrgModelReadStop until the next
	/// ContOrgModelRead consumes it. m_OrgModelReadStep stays true while a formation model read
	/// started by ContOrgModelRead is still running, so that read continues after leaving the map
	/// or home.
	/// </summary>
	private bool m_OrgModelReadStopReq;
	private bool m_OrgModelReadStep;

	/** コンストラクタ */
	public VillageMain(VillageScene parent)
	{
		// The global reference is set before any handler is built, so any constructor below that
		// reads VillageDefine.VillageMain already finds this instance.
		VillageDefine.VillageMain = this;
		m_Parent = parent;
		// The touch manager is created first because the hub controller takes it as an argument.
		m_TouchManager = new Layout2TouchManager();
		m_HubController = new HubController(m_TouchManager);
		m_MapMain = new VillageMapMain(this);
		m_Materials = new VillageMaterials(this);
		m_MailMainView = new MailMainView(this, eVilScene.MAIL_VIEW);
		m_MailMainUserSelect = new MailMainUserSelect(this, eVilScene.MAIL_USERSELECT);
		m_ExpeditionMainView = new ExpeditionMainView(this, eVilScene.EXPEDITION_VIEW);
		m_TradeMainView = new TradeMainView(this, eVilScene.TRADE_VIEW);
		m_ArenaTopMainView = new ArenaTopMainView(this, eVilScene.ARENATOP_VIEW);
		m_ArenaMain = new VillageArenaMain(this);
		m_ArenaRanking = new VillageArenaRanking(this);
		m_OptionMain = new VillageOptionMain(this);
		m_OrganizeMainView = new OrganizeMainView(this, eVilScene.ORGANIZE_VIEW);
		m_OrganizeMainSupport = new OrganizeMainSupport(this, eVilScene.ORGANIZE_SUPPORT);
		m_SelListMainListUp = new SelListMainListUp(this, eVilScene.SELLIST_LISTUP);
		m_SoloMain = new VillageSoloMain(this);
		m_BtlFreeUnionMain = new VillageBtlFreeUnionMain(this);
		m_BtlRuinMain = new VillageBtlRuinMain(this);
		m_CorpsRankingMain = new VillageCorpsRankingMain(this);
		m_MovingMain = new VillageMovingMain(this);
		m_EnhanceMain = new VillageEnhanceMain(this);
		m_InfoMain = new VillageInfoMain(this);
		m_MakeUnionMainView = new MakeUnionMainView(this, eVilScene.MAKEUNION_VIEW);
		m_MakeUnionMainSearchUnion = new MakeUnionMainSearchUnion(this, eVilScene.MAKEUNION_SEARCHUNION);
		m_MakeUnionMainJoinRequestUnion = new MakeUnionMainJoinRequestUnion(this, eVilScene.MAKEUNION_JOINREQUESTUNION);
		m_UnionMainInfo = new UnionMainInfo(this, eVilScene.UNION_INFO);
		m_UnionMainApplyWaitList = new UnionMainApplyWaitList(this, eVilScene.UNION_APPLYWAITLIST);
		m_UnionMainSearchUnion = new UnionMainSearchUnion(this, eVilScene.UNION_SEARCHUNION);
		m_BbsMainThreadList = new BbsMainThreadList(this, eVilScene.BBS_THREADLIST);
		m_BbsMainCommentList = new BbsMainCommentList(this, eVilScene.BBS_COMMENTLIST);
		m_VoAnimeMainRW = new VoAnimeMainRW(this, eVilScene.VOANIME_RW);
		m_VoAnimeMainEVW = new VoAnimeMainEVW(this, eVilScene.VOANIME_EVW);
		m_RepDevMain = new VillageRepDevMain(this);
		m_DevelopMain = new VillageDevelopMain(this, m_RepDevMain);	// 開発.
		m_DevStopMain = new VillageDevStopMain(this);
		m_FacBuildMain = new VillageBuildMain(this);	// 施設作成.
		m_FacMoveMain = new VillageMoveMain(this);	// 施設移動.
		m_FacLevelupMain = new VillageLevelupMain(this);	// 施設レベルアップ.
		m_FacCompleteMain = new VillageCompleteMain(this);	// 施設完成.
		m_FacTimeShorteningMain = new VillageTimeShorteningMain(this);	// 施設短縮.
		m_FacOtherMain = new VillageOtherMain(this);
		m_FacBarMain = new VillageBarMain(this);
		m_FacInnMain = new VillageInnMain(this);
		m_SerialCodeMain = new VillageSerialCodeMain(this);
		m_SnsMain = new VillageSnsMain(this);
		m_SnsLinkMain = new VillageSnsLinkMain(this);
		// The map model takes m_MapMain, so this line has to stay after m_MapMain is created.
		m_MapModel = new VillageMapModel(this, m_MapMain);
		m_HubMain = new VillageHubMain(this);
		m_AchieveMain = new VillageAchieveMain(this);
		m_InfoListMain = new VillageInfoListMain(this);
		m_MapCheck = new VillageMapCheck(this);
		m_NetGetUpdateFlag = new VillageMapGetUpdateFlag();
		m_UpdateAfterCamera = new VillageMapUpdateAfterCamera();
		m_GachaMainView = new GachaMainView(this, eVilScene.GACHA_VIEW);
		m_GachaMainAnime = new GachaMainAnime(this, eVilScene.GACHA_ANIME);
		m_GachaMainResult = new GachaMainResult(this, eVilScene.GACHA_RESULT);
		m_EquipMain = new VillageEquipMain(this);
		m_SoundMain = new VillageSoundMain(this);
		m_NetLoadMap = new VillageMapNetLoadMap(this);
		m_NetLoadVillageData = new VillageMapNetLoadVillageData(this);
		m_NetReqPowerValue = new VillageMapNetReqPowerValue();
		m_NetReqUnionInfo = new ComNetReqUnionInfo();
		m_NetQuestUpdate = new ComNetQuestGetChangeStatus();
		m_NetItemList = new ComNetGetItemList();
		m_NetWeaponLoad = new ComNetGetWeaponList();
		m_NetCharaLoad = new ComNetGetCharaList();
		m_NetOrgExpDataLoad = new ComNetOrgExpLoad();
		m_NetGetSupportData = new ComNetGetSupportData();
		m_NetExpeditionExpDataLoad = new ComNetExpeditionExpLoad();
		m_NetGetUserData = new ComNetGetUserDataAll();
		m_NetGetSystemParam = new ComNetGetSystemParam();
		m_UserData = new UserData();

		// テクスチャアセットローダー
		m_TALoader = new VillageTextureAssetLoader(ToString());
		// Touch input is enabled here. The layout textures, UV lists and flash texture below are
		// only registered at this point. ContDataLoad's INIT_VILE_2D step waits on
		// LoadAndReference before building the 2D layer, and ContChangeScene later releases the
		// reference and unloads them.
		m_TouchManager.Enable = true;
		m_TALoader.AddLoadLayoutTexture("ville_pack");
		m_TALoader.AddLoadLayoutUvList("ville_pack_uvlist");
		m_TALoader.AddLoadLayoutTexture("hub_pack");
		m_TALoader.AddLoadLayoutUvList("hub_pack_uvlist");
		m_TALoader.AddLoadLayoutTexture("hub_2_pack");
		m_TALoader.AddLoadLayoutUvList("hub_2_pack_uvlist");
		m_TALoader.AddLoadFlashTexture("ville_swf_pack");

		VillageMapInput.Initialize();
	}

	/** マップクラスのアクセサ. */
	public VillageMapMain MapMain { get { return m_MapMain; } }

	/** 施設移動クラスのアクセサ. */
	public VillageMoveMain FacMoveMain { get { return m_FacMoveMain; } }

	/** マテリアルのアクセサ */
	public VillageMaterials Materials { get { return m_Materials; } }
	/** 装備のアクセサ */
	public VillageEquipMain EquipMain { get { return m_EquipMain; } }
	/** エンハンスのアクセサ */
	public VillageEnhanceMain EnhanceMain { get { return m_EnhanceMain; } }
	/** 作る、直す、改築のアクセサ */
	public VillageOtherMain FacOtherMain { get { return m_FacOtherMain; } }
	/** 開発のアクセサ */
	public VillageDevelopMain DevelopMain { get { return m_DevelopMain; } }

	/** 修復のアクセサ */
	public VillageRepDevMain RepDevMain { get { return m_RepDevMain; } }
	/**モデルのアクセサ */
	public VillageMapModel MapModel { get { return m_MapModel; } }
	/**ビルドメイン */
	public VillageBuildMain FacBuildMain { get { return m_FacBuildMain; } }
	/** バーメイン */
	public VillageBarMain FacBarMain { get { return m_FacBarMain; } }
	/** ソロメイン */
	public VillageSoloMain SoloMain { get { return m_SoloMain; } }
	
	/** インフォリストのアクセサ */
	public VillageInfoListMain InfoListMain { get { return m_InfoListMain; } }

	/** アチーブメントのアクセサ */
	public VillageAchieveMain AchieveMain { get { return m_AchieveMain; } }

	/** サウンドのアクセサ */
	public VillageSoundMain SoundMain { get { return m_SoundMain; } }

	/// <summary>
	/// Setting VilScene directly bypasses the request path in ContMain, so m_VilSceneOld and
	/// m_CntVilScene are not updated. SetVilSceneReq is the route that also applies jump requests
	/// and the resume list.
	/// </summary>
	public eVilScene VilScene { get { return m_VilScene; } set { m_VilScene = value; } }
	public eVilScene VilSceneReq { get { return m_VilSceneReq; } set { m_VilSceneReq = value; } }
	public eVilScene VilSceneOld { get { return m_VilSceneOld; } set { m_VilSceneOld = value; } }
	public eVilScene VilSceneCustomOld { get { return m_VilSceneCustomOld; } set { m_VilSceneCustomOld = value; } }
	private eAccStep AccStep { get { return m_AccStep; } set { m_AccStep = value; } }
	private eAccStep AccStepReq { get { return m_AccStepReq; } set { m_AccStepReq = value; } }
	public eLoadStep LoadStep { get { return m_LoadStep; } set { m_LoadStep = value; } }
	public eLoadStep LoadStepReq { get { return m_LoadStepReq; } set { m_LoadStepReq = value; } }
	public eCorpseStep CorpseStep { get { return m_CorpseStep; } set { m_CorpseStep = value; } }
	public eCorpseStep CorpseStepReq { get { return m_CorpseStepReq; } set { m_CorpseStepReq = value; } }
	
	public eBuildType SelBuildType { get { return m_SelBuildType; } set { m_SelBuildType = value; } }
	public eTuto2DLimit Tuto2DLimit { get { return m_Tuto2DLimit; } }
	public int CntVilScene { get { return m_CntVilScene; } }
	/// <summary>
	/// These forward to static fields of VillageMapInput, so every instance sees the same
	/// selection. InitCorpseMoveData sets both development positions to -1 when a corps move
	/// starts.
	/// </summary>
	public int SelGroupNo { get { return VillageMapInput.SelGroupNo; } set { VillageMapInput.SelGroupNo = value; } }
	public int SelDevPosX { get { return VillageMapInput.SelDevPosX; } set { VillageMapInput.SelDevPosX = value; } }
	public int SelDevPosY { get { return VillageMapInput.SelDevPosY; } set { VillageMapInput.SelDevPosY = value; } }
	/** @true:開発が初期化する必要がある */
	public static bool NetDataReq { get { return m_NetDataReq; } set { m_NetDataReq = value; } }
	
	/** @true:マップを読み込みリクエスト */
	public bool NetMapReq {  get { return m_NetMapReq; } set { m_NetMapReq = value; } }

	/** バトルシーンの状態保持用 */
	public eVilScene VilSceneBattle { get { return m_VilSceneBattle; } set { m_VilSceneBattle = value; } }
	/** バトルシーンの状態保持用 */
	public static eVilScene VilSceneBattleSt { get { return m_VilSceneBattle; } set { m_VilSceneBattle = value; } }
	public Layout2TouchManager TouchMgr { get { return m_TouchManager; } }
    /** ユーザーデータ */
    public UserData UserData { get { return m_UserData; } }

	/** @true:マップ読みなおしリクエスト */
	public bool VilMapLoadReq { get { return m_VilMapLoadReq; } set { m_VilMapLoadReq = value; } }

    /// <summary>
    /// True only when no map reload, user data reload or corps check is pending. ContDataLoad's
    /// INIT_START step can queue the corps check after SOLO or BTL_RUIN, which keeps this false
    /// until m_NetGetUpdateFlag completes.
    /// </summary>
    public bool IsNetLoadParamEnd
    {
        get {
            /** @true:マップ読みなおしリクエスト */
            if (NetMapReq ||
                // @true:開発が初期化する必要がある 
                NetDataReq ||
                m_NetCorpsCheckReq)
                return false;

            return true;
        }
    }

	/** ちらつき対策用に常駐するチップス表示 */
	public ComDisp2DTips Disp2DTips { get { return m_Disp2DTips; } }

	/**	データリセット.	シーン移行時、必要なデータを破棄し、次のシーンに備える。
	*/
	public void	ContChangeScene()
	{

		/** カメラ調整の直後に動かす系をクリアする */
		m_UpdateAfterCamera.Clear();

		// Each handler drops its own scene data in turn. The map model and the texture loader come
		// after all of them, so the asset unload at the end runs only after every handler has
		// released its references.
		m_MapMain.ContChangeScene();
		m_MailMainView.ContChangeScene();
		m_MailMainUserSelect.ContChangeScene();
		m_OrganizeMainView.ContChangeScene();
		m_SelListMainListUp.ContChangeScene();
		m_EquipMain.ContChangeScene();		// 装備.
		m_SoloMain.ContChangeScene();		// ソロメイン
		m_BtlRuinMain.ContChangeScene();
		m_CorpsRankingMain.ContChangeScene();
		m_BtlFreeUnionMain.ContChangeScene();
		m_MovingMain.ContChangeScene();
		m_GachaMainView.ContChangeScene();
		m_GachaMainAnime.ContChangeScene();
		m_GachaMainResult.ContChangeScene();
		m_EnhanceMain.ContChangeScene();	// エンハンス.

		m_InfoMain.ContChangeScene();
		m_MakeUnionMainView.ContChangeScene();
		m_MakeUnionMainSearchUnion.ContChangeScene();
		m_MakeUnionMainJoinRequestUnion.ContChangeScene();
		m_UnionMainInfo.ContChangeScene();
		m_UnionMainSearchUnion.ContChangeScene();
		m_BbsMainThreadList.ContChangeScene();
		m_BbsMainCommentList.ContChangeScene();
		m_UnionMainApplyWaitList.ContChangeScene();
		m_VoAnimeMainRW.ContChangeScene();
		m_VoAnimeMainEVW.ContChangeScene();

		m_DevelopMain.ContChangeScene();	// 開発.
		m_DevStopMain.ContChangeScene();	// 開発停止.
		m_FacBuildMain.ContChangeScene();	// 施設作成.
		m_FacMoveMain.ContChangeScene();	// 施設移動.
		m_FacLevelupMain.ContChangeScene();	// 施設レベルアップ.
		m_FacCompleteMain.ContChangeScene();	// 施設完成.
		m_FacTimeShorteningMain.ContChangeScene();	// 施設短縮.
		m_FacOtherMain.ContChangeScene();

		m_FacBarMain.ContChangeScene();		// バー

		m_FacInnMain.ContChangeScene();		// 宿屋

		m_RepDevMain.ContChangeScene();

		// 起動パス入力
		m_SerialCodeMain.ContChangeScene();

		m_SnsMain.ContChangeScene();	// sns
		m_SnsLinkMain.ContChangeScene();// sns

		m_HubMain.ContChangeScene();		// ハブ

		m_AchieveMain.ContChangeScene();//アチーブメント

		m_InfoListMain.ContChangeScene();		// 通知リスト

		m_MapCheck.ContChangeScene();
		m_NetGetUpdateFlag.ContChangeScene();
		if( m_Disp2DCorpsMove != null ){
		m_Disp2DCorpsMove.ContChangeScene();
		}

		m_ArenaMain.ContChangeScene();
		m_ArenaRanking.ContChangeScene();

		m_MapModel.ContChangeScene();
		// EndReference has to come before Unload, because Unload frees the textures only once the
		// reference count is zero. UnloadUnusedAssets then runs last, so it sees everything
		// released above.
		m_TALoader.EndReference();	// テクスチャアセットローダー（リファレンスのみ開放）
		m_TALoader.Unload();			// テクスチャアセットローダー（リファレンスが０なら開放）
		ResourceManager.Instance.UnloadUnusedAssets();	// 未使用アセットの開放を、シーン移行を契機に行うため.

		return;
	}

	
	/// <summary>
	/// Runs once per frame in a fixed order. It applies the pending scene request, clears the
	/// per-frame 2D limit and touch list, serves background refreshes, and runs the current scene's
	/// handler. It then runs the jump request check, the formation model read, the hub, the map
	/// model, tips, sound and touch updates.
	/// </summary>
	public void	ContMain()
	{
		/** @true:村シーン内データのフレーム数を実行 */
		bool cnt_vil_scene_fg = true;

		// 次の村シーンリクエストの設定を行う
		if( m_VilScene != m_VilSceneReq )
		{
			// A pending request is applied at the start of the frame. m_CntVilScene goes to -1 so
			// the increment below makes it 0 on the first frame of the new scene; ContNextScene
			// depends on that 0.
			m_VilSceneOld = m_VilScene;
			m_VilScene = m_VilSceneReq;
			m_CntVilScene = -1;
			// When a custom previous scene is set, it overrides the scene just left and is
			// consumed after one use.
			if (m_VilSceneCustomOld != eVilScene.NONE)
			{
				m_VilSceneOld = m_VilSceneCustomOld;
				m_VilSceneCustomOld = eVilScene.NONE;
			}
		}
		// 村シーン内データのフレーム数
		Utility.AddCount(ref m_CntVilScene, 1);

		// 2Dちらつき防止
		SetTuto2DLimit(eTuto2DLimit.NONE);
		// 表示物のタッチ判定情報数を取得.
		
		m_TouchManager.TouchCheckListClear();

		// 常時受信
		ContAccessMain();

		// cnt_vil_scene_fg set to false skips the map model update at the end of the frame. This
		// happens in INIT_START, INIT_COM_TEXTURE, CONT_DATA_LOAD, CONT_TOWN_MODEL_LOAD, BATTLE
		// and TITLE, and in corps-move frames where InitCorpseMoveData returns false.
		switch (m_VilScene)
		{
			case eVilScene.INIT_START:
				InitStart();
				cnt_vil_scene_fg = false;
				break;
			case eVilScene.INIT_COM_TEXTURE:
				// 次の1Fでフェードインを開始し,基本データをロードする
				Fader.StartFadeIn();
				ComDisp2DMain.Instance.InitFlashDataVillage();
				// 次の画面へ
				SetVilSceneReq(m_VilScene + 1);
				cnt_vil_scene_fg = false;
				break;
			// CONT_ACCESS_ALL leaves the flag true, so the map model keeps updating while server
			// data is fetched.
			case eVilScene.CONT_ACCESS_ALL:
				// 鯖アクセス待ち
				ContAccessAll();
				break;
			case eVilScene.CONT_DATA_LOAD:
				// 読み込みで使用
				ContDataLoad();
				cnt_vil_scene_fg = false;
				break;
            case eVilScene.CONT_TOWN_MODEL_LOAD:
                // モデル読み込み
                ContTownModelLoad();
                cnt_vil_scene_fg = false;
                break;
            // The flag is cleared only on frames where the corps move is reloading map data, so
            // the hidden model is not updated during those frames.
            case eVilScene.INIT_CORPSE_MOVE:
                if (InitCorpseMoveData() == false)
                    cnt_vil_scene_fg = false;
                break;
            // HOME lasts one frame. It writes m_VilSceneReq directly, bypassing SetVilSceneReq's
            // jump request and resume handling, then forces construct mode, calls ReqHome and runs
            // one map frame. On the next frame ContMain switches to MAP. MAP_DEVELOP and
            // MAP_CONSTRUCT below work the same way, each with its own map mode.
            case eVilScene.HOME:
				// イベント起動用に必要（ゴリ押し
				m_VilSceneReq = VillageMain.eVilScene.MAP;
				m_MapMain.ForceSetMapMode(VillageDefine.eMapMode.CONSTRUCT);
				m_MapMain.ReqHome();
				m_MapMain.ContMain();
				break;
		case eVilScene.MAP:
				// マップメイン
				m_MapMain.ContMain();
				break;
		case eVilScene.MAP_DEVELOP:
				// 開発モード開始のイベント起動用に必要（ゴリ押し
				m_MapMain.ForceSetMapMode(VillageDefine.eMapMode.DEVELOPMENT);
				m_VilSceneReq = VillageMain.eVilScene.MAP;
				m_MapMain.ContMain();
				break;
		case eVilScene.MAP_CONSTRUCT:
				// 拠点編集開始のイベント起動用に必要（ゴリ押し
				m_MapMain.ForceSetMapMode(VillageDefine.eMapMode.CONSTRUCT);
				m_VilSceneReq = VillageMain.eVilScene.MAP;
				m_MapMain.ContMain();
				break;
		case eVilScene.OPTION:
				m_OptionMain.ContMain();
				break;
		case eVilScene.MAIL_VIEW:
				m_MailMainView.ContMain();
				break;
		case eVilScene.MAIL_USERSELECT:
				m_MailMainUserSelect.ContMain();
				break;
		case eVilScene.EXPEDITION_VIEW:
				m_ExpeditionMainView.ContMain();
				break;
		case eVilScene.TRADE_VIEW:
				m_TradeMainView.ContMain();
				break;
		case eVilScene.ARENATOP_VIEW:
				m_ArenaTopMainView.ContMain();
				break;
		// When ARENA_MAIN, SOLO or BTL_RUIN requests HOME during this frame, BGM auto-play stop is
		// turned off again. ContDataLoad's END_ALL step turns it on when the village is re-entered
		// straight into SOLO, BTL_RUIN or ARENATOP_VIEW.
		case eVilScene.ARENA_MAIN:
				m_ArenaMain.ContMain();
				if( m_VilSceneReq == VillageMain.eVilScene.HOME )
				{
					m_SoundMain.SetBgmAutoPlayStop(false);
				}
				break;
		case eVilScene.ARENA_RANKING:
				m_ArenaRanking.ContMain();
				break;
		case eVilScene.ORGANIZE_VIEW:
				m_OrganizeMainView.ContMain();
				break;
		case eVilScene.ORGANIZE_SUPPORT:
				m_OrganizeMainSupport.ContMain();
				break;
		case eVilScene.SELLIST_LISTUP:
				m_SelListMainListUp.ContMain();
				break;
		case eVilScene.EQUIP:
				// 装備データ.
				m_EquipMain.ContMain();
				break;
		case eVilScene.SOLO:
				// ソロメインメイン
				m_SoloMain.ContMain();
				if( m_VilSceneReq == VillageMain.eVilScene.HOME )
				{
					m_SoundMain.SetBgmAutoPlayStop(false);
				}
				break;
		case eVilScene.BTL_FREE_UNION:
				// フリーバトル合流
				m_BtlFreeUnionMain.ContMain();
				break;
		case eVilScene.BTL_RUIN:
				// ルイン
				m_BtlRuinMain.ContMain();
				if( m_VilSceneReq == VillageMain.eVilScene.HOME )
				{
					m_SoundMain.SetBgmAutoPlayStop(false);
				}
				break;
		case eVilScene.CORPS_RANKING:
				m_CorpsRankingMain.ContMain();
				break;
		case eVilScene.MOVING:
				m_MovingMain.ContMain();
				break;
		case eVilScene.GACHA_VIEW:
				m_GachaMainView.ContMain();
				break;
		case eVilScene.GACHA_ANIME:
				m_GachaMainAnime.ContMain();
				break;
		case eVilScene.GACHA_RESULT:
				m_GachaMainResult.ContMain();
				break;
		case eVilScene.ENHANCE:
				// エンハンスデータ.
				m_EnhanceMain.ContMain();
				break;
		case eVilScene.MAKEUNION_VIEW:
				m_MakeUnionMainView.ContMain();
				break;
		case eVilScene.MAKEUNION_SEARCHUNION:
				m_MakeUnionMainSearchUnion.ContMain();
				break;
		case eVilScene.MAKEUNION_JOINREQUESTUNION:
				m_MakeUnionMainJoinRequestUnion.ContMain();
				break;
		case eVilScene.UNION_INFO:
				m_UnionMainInfo.ContMain();
				break;
		case eVilScene.UNION_SEARCHUNION:
				m_UnionMainSearchUnion.ContMain();
				break;
		case eVilScene.BBS_THREADLIST:
				m_BbsMainThreadList.ContMain();
				break;
		case eVilScene.BBS_COMMENTLIST:
				m_BbsMainCommentList.ContMain();
				break;
		case eVilScene.UNION_APPLYWAITLIST:
				m_UnionMainApplyWaitList.ContMain();
				break;
		case eVilScene.VOANIME_RW:
				m_VoAnimeMainRW.ContMain();
				break;
		case eVilScene.VOANIME_EVW:
				m_VoAnimeMainEVW.ContMain();
				break;
		case eVilScene.DEVELOP:
				// 開発メイン
				m_DevelopMain.ContMain();
				break;
		// The three pre-development scenes share m_FacOtherMain with FAC_BEFORE, FAC_OTHER and
		// FAC_NOW_BUILD. FAC_NOW_DEVELOP has no case in this switch, so no handler runs for it
		// here.
		case eVilScene.DEV_BEFORE:
		case eVilScene.DEV_WEDGE_BEFORE:
		case eVilScene.DEV_SCALE_BEFORE:
				// 開発建物の情報表示.
				m_FacOtherMain.ContMain();
				break;
		case eVilScene.DEV_STOP:
		case eVilScene.FAC_STOP:
				// 開発停止.
				m_DevStopMain.ContMain();
				break;
		case eVilScene.FAC_BEFORE:
				// 施設建設前.
				m_FacOtherMain.ContMain();
				break;
		// FAC_BUILD and FAC_REPLACE share one handler; the bool argument is true only for
		// FAC_BUILD.
		case eVilScene.FAC_BUILD:
				// 施設作成メイン.
				m_FacBuildMain.ContMain( true );
				break;
		case eVilScene.FAC_REPLACE:
				// 施設作成メイン.
				m_FacBuildMain.ContMain( false );
				break;
		case eVilScene.FAC_MOVE:
		case eVilScene.FAC_PLACE_MOVE:
		case eVilScene.FAC_BUILD_MOVE:
				// 施設移動メイン.
				m_FacMoveMain.ContMain();
				break;
		case eVilScene.FAC_LEVELUP:
				// 施設最大レベル、アップ不可の建物
				m_FacLevelupMain.ContMain();
				break;
		case eVilScene.FAC_COMPLETE:
				// 拠点編集.
				m_FacCompleteMain.ContMain();
				break;
		case eVilScene.FAC_TIME_SHORTENING:
				// 施設短縮メイン.
				m_FacTimeShorteningMain.ContMain();
				break;
		case eVilScene.FAC_OTHER:
				// 施設選択時の情報表示その他.
				m_FacOtherMain.ContMain();
				break;
		case eVilScene.FAC_NOW_BUILD:
				// 施設建設中.
				m_FacOtherMain.ContMain();
				break;
		case eVilScene.FAC_BAR:
				// バーメイン.
				m_FacBarMain.ContMain();
				break;
		case eVilScene.FAC_INN:
				// 宿屋メイン.
				m_FacInnMain.ContMain();
				break;
		case eVilScene.REP_DEV:
		case eVilScene.REP_SCALE_DEV:
				// 修復メインデータ.
				m_RepDevMain.ContMain();
				break;
		case eVilScene.SERIAL_CODE:
				// 起動パス入力.
				m_SerialCodeMain.ContMain();
				break;
		case eVilScene.SNS_SEND:
			m_SnsMain.ContMain();
			break;
		case eVilScene.SNS_LINK:
			m_SnsLinkMain.ContMain();
			break;
		// BATTLE and TITLE leave the village through ContNextScene, which does its work only on
		// the first frame of the scene.
		case eVilScene.BATTLE:
				// イベント起動用に必要（ゴリ押し
				ContNextScene();
				cnt_vil_scene_fg = false;
			break;
		case eVilScene.TITLE:
				// タイトルへ戻る
				ContNextScene();
				cnt_vil_scene_fg = false;
				break;
		case eVilScene.INFO_LIST:
				//通知リスト
				m_InfoListMain.ContMain();
				break;
			case eVilScene.ACH_MAIN:
				m_AchieveMain.ContMain();
				break;
			// FRIEND_LIST has no handler of its own and goes through an external entry point of
			// m_InfoMain.
			case eVilScene.FRIEND_LIST:
				//フレンド
				m_InfoMain.ContFriendListMainExternal();
				break;
		}
		
		// Runs every frame whatever the scene. A pending jump request is also consumed by
		// SetVilSceneReq, which swaps the caller's scene for the jump target.
		ComDisp2DJumpSceneRequest.ContMain(this);
	
		/** モデル側が使用しているメンバーの変更があるとき、アクセスを行っている間は読み込み時間がかかるため、アクセス時に更新は行わない。*/
		ContOrgModelRead();
		
		//ハブメイン
		m_HubMain.ContMain();
		
		// モデルの更新（VillageDisp2D中に行うと、演出等モデルの位置調整のMainより後に実行されるため、ここで行う）.
		if (cnt_vil_scene_fg)
		{
			m_MapModel.ContMain();
		}
		
		if(m_Disp2DTips != null)
		{
			// The resident tips display receives the current loading percentage.
			// ContTipsClearCheck sits inside the null check because it reads m_Disp2DTips
			// directly.
			m_Disp2DTips.ContMain(ComDisp2DTips.eTipsType.VILLAGE, m_LoadingPer, 0);
		
		// ちらつき防止.
		ContTipsClearCheck();
		}

		// サウンド
		if( (int)m_VilScene >= (int)VillageMain.eVilScene.HOME )
		{
			// Because of enum order, this is true for HOME and every scene declared after it, so
			// sound does not run during the start-up and loading scenes.
			m_SoundMain.ContMain();
		}

		// 表示物のタッチ判定情報を更新.
		m_TouchManager.Update();

		// ７LDK対応：機動
		DataReferenceItem.PreLoad_Update();
	}

	/// <summary>
	/// Only these view screens have a preload. Any other scene falls to the default branch and does
	/// nothing; this includes SOLO and BTL_RUIN, which ContDataLoad can pass in.
	/// </summary>
	public void PreLoadRequest(eVilScene a_vilscene)
	{
		switch (a_vilscene)
		{
			case VillageMain.eVilScene.MAIL_VIEW:
				m_MailMainView.PreLoad();
				break;
			case VillageMain.eVilScene.MAIL_USERSELECT:
				m_MailMainUserSelect.PreLoad();
				break;
			case VillageMain.eVilScene.EXPEDITION_VIEW:
				m_ExpeditionMainView.PreLoad();
				break;
			case VillageMain.eVilScene.TRADE_VIEW:
				m_TradeMainView.PreLoad();
				break;
			case eVilScene.ARENATOP_VIEW:
				m_ArenaTopMainView.PreLoad();
				break;
			case eVilScene.ORGANIZE_VIEW:
				m_OrganizeMainView.PreLoad();
				break;
			case eVilScene.ORGANIZE_SUPPORT:
				m_OrganizeMainSupport.PreLoad();
				break;
			case eVilScene.SELLIST_LISTUP:
				m_SelListMainListUp.PreLoad();
				break;
			case eVilScene.GACHA_VIEW:
				m_GachaMainView.PreLoad();
				break;
			case eVilScene.GACHA_ANIME:
				m_GachaMainAnime.PreLoad();
				break;
			case eVilScene.GACHA_RESULT:
				m_GachaMainResult.PreLoad();
				break;
			case eVilScene.MAKEUNION_VIEW:
				m_MakeUnionMainView.PreLoad();
				break;
			case eVilScene.MAKEUNION_SEARCHUNION:
				m_MakeUnionMainSearchUnion.PreLoad();
				break;
			case eVilScene.MAKEUNION_JOINREQUESTUNION:
				m_MakeUnionMainJoinRequestUnion.PreLoad();
				break;
			case eVilScene.UNION_INFO:
				m_UnionMainInfo.PreLoad();
				break;
			case eVilScene.UNION_SEARCHUNION:
				m_UnionMainSearchUnion.PreLoad();
				break;
			case eVilScene.BBS_THREADLIST:
				m_BbsMainThreadList.PreLoad();
				break;
			case eVilScene.BBS_COMMENTLIST:
				m_BbsMainCommentList.PreLoad();
				break;
			case eVilScene.UNION_APPLYWAITLIST:
				m_UnionMainApplyWaitList.PreLoad();
				break;
			case eVilScene.VOANIME_RW:
				m_VoAnimeMainRW.PreLoad();
				break;
			case eVilScene.VOANIME_EVW:
				m_VoAnimeMainEVW.PreLoad();
				break;
			default:
				break;
		}
	}

    /** 早期Updateが済んでからMonoBehaviorのUpdateが呼ばれるまでの間にカメラ操作を確定する */
    public void ContLateUpdate()
    {
        // Camera adjustment runs only in the scenes that show the village map. The after-camera
        // functions then run on every call whatever the scene, so in map scenes they see the
        // camera already adjusted for this frame.
        switch (m_VilScene)
        {
            case eVilScene.MOVING:
            case eVilScene.VOANIME_RW:
            case eVilScene.VOANIME_EVW:
            case eVilScene.DEVELOP:
            case eVilScene.DEV_BEFORE:
            case eVilScene.DEV_WEDGE_BEFORE:
            case eVilScene.DEV_SCALE_BEFORE:
            case eVilScene.DEV_STOP:
            case eVilScene.FAC_STOP:
            case eVilScene.FAC_BEFORE:
            case eVilScene.FAC_BUILD:
            case eVilScene.FAC_REPLACE:
            case eVilScene.FAC_MOVE:
            case eVilScene.FAC_PLACE_MOVE:
            case eVilScene.FAC_BUILD_MOVE:
            case eVilScene.FAC_LEVELUP:
            case eVilScene.FAC_TIME_SHORTENING:
            case eVilScene.FAC_OTHER:
            case eVilScene.FAC_NOW_BUILD:
            case eVilScene.FAC_NOW_DEVELOP:
            case eVilScene.FAC_COMPLETE:
            case eVilScene.REP_DEV:
            case eVilScene.REP_SCALE_DEV:
            case eVilScene.SNS_LINK:
            case eVilScene.SNS_SEND:
            case VillageMain.eVilScene.CONT_DATA_LOAD:
            case VillageMain.eVilScene.INIT_CORPSE_MOVE:
            case eVilScene.HOME:
            case VillageMain.eVilScene.MAP:
            case VillageMain.eVilScene.MAP_DEVELOP:
            case VillageMain.eVilScene.MAP_CONSTRUCT:
                m_MapModel.AdjustCamera();
                break;
            default:
                break;
        }

        m_UpdateAfterCamera.Update();
    }

    /// <summary>
    /// Registered functions run in ContLateUpdate after the camera step. ContChangeScene clears the
    /// list, so registrations do not carry over into the next scene.
    /// </summary>
    public void AddAfterCameraFunc(VillageMapUpdateAfterCamera.UpdateFunc func)
    {
        m_UpdateAfterCamera.Add(func);
    }

	/** 村シーンリクエスト */
	public void	SetVilSceneReq( eVilScene scene )
	{
		// The short overload starts a new scene mode and clears the resume list, so the target
		// screen begins with no resume history.
		SetVilSceneReq(scene, true, null, true);
	}

	public void SetVilSceneReq(eVilScene scene, bool newmode, ComResume resume = null, bool clearlist = false)
	{
		// A pending jump request overrides the caller's scene. The request's scene replaces it,
		// and the request is reset whether or not the two matched. For example, a call for MAP
		// while a jump to GACHA_VIEW is pending stores GACHA_VIEW.
		if (ComDisp2DJumpSceneRequest.IsRequest())
		{
			if (scene == ComDisp2DJumpSceneRequest.GetRequestSceneNo())
			{
				//同じシーンに飛ぶときはリクエストを消す
			}else{
				scene = ComDisp2DJumpSceneRequest.GetRequestSceneNo();
			}

			ComDisp2DJumpSceneRequest.Reset();
		}

		ComResumeVillageCurrent.SetNewSceneMode(newmode);
		
		// The list is reset before the resume is appended. With both clearlist and newmode true,
		// the list ends up holding only this resume.
		if (clearlist)
		{
			ComResumeVillageCurrent.ResetCurrentResumeList();
		}

		if (newmode && resume != null)
		{
			ComResumeVillageCurrent.AddMyResumeToLast(resume);
		}

		// Only the request is stored here; ContMain applies it at the start of its next frame.
		m_VilSceneReq = scene;
	}

	/** 村からのシーンリクエスト */
	public void SetNextSceneReq(VillageScene.eNextScene next)
	{
		// Hands the request to leave the village to the owning scene object.
		m_Parent.SetNextSceneReq(next);
	}

	/** 初期化開始 */
	public void	InitStart()
	{
		// 全てのボタンを禁止する
		ComTutorial.SetButLimitAll(ComTutorial.eLimitType.NONE);
		SetTuto2DLimit(eTuto2DLimit.NONE);

		// 村のモデルの終了チェック等を処理
		m_MapModel.InitStart();

		// 常駐Tips.
		m_Disp2DTips = new ComDisp2DTips();
		// A new tips display is created on every start, and m_TipsClearStep goes back to 0 so
		// ChkTipsClear begins from its first step. By enum order, the next scene is
		// INIT_COM_TEXTURE.
		m_TipsClearStep = 0;

		// データロードへ
		SetVilSceneReq( m_VilScene + 1 );
	}

	/** 次のシーン */
	private void	ContNextScene()
	{
		// m_CntVilScene is 0 only on the first frame of BATTLE or TITLE. The effect release, sound
		// finish, flash data release and scene request therefore happen once, even if the scene
		// stays current for more frames.
		if( m_CntVilScene == 0 )
		{
			// 流用検討.
			ComLoad.ContEffectRelease( ParamEffectList.eLoadType.VILLAGE_DEF, true );
			m_SoundMain.SetFinish();
			// flashクラス破棄
			ComDisp2DMain.Instance.SetFlashDataVillageRelease();

			// The same flag is also cleared at the start of a corps move.
			VillageMapCheck.Instance.DevelopInit = false;
			// 次のシーンへ
			if( m_VilScene == VillageMain.eVilScene.BATTLE )
			{
				SetNextSceneReq( VillageScene.eNextScene.BATTLE );
			}
			else if( m_VilScene == VillageMain.eVilScene.TITLE )
			{
				SetNextSceneReq( VillageScene.eNextScene.TITLE );
			}
		}
	}

	/** データ読み込み */
	public bool ContDataLoad()
	{
		/** サーバーアクセスの終了度（％）.*/
		int START_PER = 70;
		// START_PER continues the percentage from where ContAccessAll stops. That method reaches
		// at most 70 * 15 / 16 = 65, at its END_ALL step.
		int END_PER = 100;

		/** @true:次へ進むリクエスト */
		bool cnt_data_load_fg = true;

		// Same step pattern as the other state machines: a requested step takes effect on the next
		// call, and m_CntSubStep restarts from 0 there. m_CntSubStep is shared with ContAccessAll
		// and InitCorpseMoveData, and m_VilScene decides which of them runs.
		if( m_LoadStep != m_LoadStepReq )
		{
			m_LoadStep = m_LoadStepReq;
			m_CntSubStep = -1;
		}
		// サブ処理フレーム数を実行
		Utility.AddCount( ref m_CntSubStep, 1 );
		// While an error page is pending, the loading icon is shown and no step runs, so loading
		// pauses at the current step.
		if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
		{
			ComDispIcon.Instance.SetDispLoadingReq();
			return false;
		}

		switch( m_LoadStep )
		{
			case eLoadStep.INIT_START:
				// 巨大サーバーの場合　編成チェックを行う。
				if(m_VilSceneBattle == VillageMain.eVilScene.SOLO ||
					m_VilSceneBattle == VillageMain.eVilScene.BTL_RUIN)
				{
					// After returning from SOLO or BTL_RUIN, a corps check is queued;
					// ContAccessMain serves it through m_NetGetUpdateFlag.
					m_NetCorpsCheckReq = true;
				}
				/** 次のデータ読み込みへ */
				m_LoadStepReq = m_LoadStep + 1;
				break;
			case eLoadStep.INIT_VILE_2D:
				// テクスチャアセットローダーを使用してテクスチャアセットの読み込み
				if(m_TALoader.LoadAndReference())
				{
					// 2Dの初期化.
					m_MapMain.MapDisp2D.InitStart();
					m_FacOtherMain.InitDispMapMenu();
					m_HubMain.InitStart();

					// When the village is re-entered straight into SOLO, BTL_RUIN or
					// ARENATOP_VIEW, that screen's preload is requested and the chip and ground
					// model steps are skipped by jumping to CONT_EFFECT_LOAD.
					if(m_VilSceneBattle == VillageMain.eVilScene.SOLO ||
						m_VilSceneBattle == VillageMain.eVilScene.BTL_RUIN ||
						m_VilSceneBattle == VillageMain.eVilScene.ARENATOP_VIEW)
					{
						PreLoadRequest(m_VilSceneBattle);
						m_LoadStepReq = eLoadStep.CONT_EFFECT_LOAD;
					}else{
						/** 次のデータ読み込みへ */
						m_LoadStepReq = m_LoadStep + 1;
					}
				}
				break;
			case eLoadStep.CONT_MODEL_LOAD:
				// まずキャラチップをロード.
				if( m_MapModel.ContModelLoad() )
				{
					/** 次のデータ読み込みへ */
					m_LoadStepReq = m_LoadStep + 1;
				}
				break;
			case eLoadStep.INIT_GROUND_MODEL:
				// 地面のテクスチャをロード
				if( m_MapModel.ContGroundModelLoad() == true )
				{
					/** 次のデータ読み込みへ */
					m_LoadStepReq = m_LoadStep + 1;
				}
				break;
			case eLoadStep.CONT_EFFECT_LOAD:
				// エフェクトロード.
				// 現状、エフェクトはinstantiateしていないのでロードだけしなくて良い
				/** 次のデータ読み込みへ */
				m_MapMain.SetEffectLoadClear();
				m_LoadStepReq = m_LoadStep+1;
				break;
			case eLoadStep.CONT_SE_LOAD:
				// 共通SE読み込み
				if( m_SoundMain.ContSeLoad() ){
					/** 次のデータ読み込みへ */
					m_LoadStepReq = m_LoadStep+1;
				}
				break;
			case eLoadStep.CONT_BGM_LOAD:
				// 共通BGM読み込み
				if( m_SoundMain.ContBgmLoad() ){
					// Called once, in the frame the BGM load first reports done, because the step
					// changes immediately afterward.
					m_SoundMain.InitStart();	// BGM読み込みが終わった最初に１回.
					/** 次のデータ読み込みへ */
					m_LoadStepReq = m_LoadStep+1;
				}
				break;
			case eLoadStep.WAIT_FADE_OUT:
				// フェードアウト終了待ち.
				// 次のデータへ進む
				m_LoadStepReq = m_LoadStep+1;
				// Advances immediately; no fade state is checked here.
				break;
			case eLoadStep.END_ALL:
				cnt_data_load_fg = false;
				/** 次のデータ読み込みへ */
				m_LoadStepReq = eLoadStep.INIT_START;
				m_CntSubStep = -1;
			
				// リクエストがあれば次行くシーンを変更
				if(m_VilSceneBattle != VillageMain.eVilScene.NONE){
					if(m_VilSceneBattle == VillageMain.eVilScene.SOLO||
						m_VilSceneBattle == VillageMain.eVilScene.BTL_RUIN ||
						m_VilSceneBattle == VillageMain.eVilScene.ARENATOP_VIEW)
					{
						m_SoundMain.SetBgmAutoPlayStop(true);
					}else{
						m_SoundMain.SetBgmAutoPlayStop(false);
					}

					if(m_VilSceneBattle == VillageMain.eVilScene.ARENATOP_VIEW)
					{
						ArenaTopMainView.SetInitParam(null,null,true);
					}
					SetVilSceneReq(m_VilSceneBattle);
				}
				else
				{
					SetVilSceneReq(eVilScene.HOME, true, null, true);
				}
				m_VilSceneBattle = VillageMain.eVilScene.NONE;
				cnt_data_load_fg = false;
				break;
		}
		// ローディング％更新
		m_LoadingPer = Utility.GetPerConv((int)m_LoadStep, 0, 7,
			START_PER, END_PER,
			true);

		// ContMain ignores this value. It is false while an error page is pending and at END_ALL,
		// and true otherwise.
		return cnt_data_load_fg;
	}

	public void ContTownModelLoad()
	{
		// Unlike ContDataLoad, this machine has no request field or frame counter; the step is
		// advanced directly and takes effect on the next call. LOAD_CHIP and LOAD_GROUND reuse the
		// same map model loaders as CONT_MODEL_LOAD and INIT_GROUND_MODEL.
		switch (m_TownLoadStep)
		{
			case eTownLoadStep.INIT_START:
				m_TownLoadStep++;
				break;

			case eTownLoadStep.LOAD_CHIP:
				if (m_MapModel.ContModelLoad())
				{
					m_TownLoadStep++;
				}
				break;
			case eTownLoadStep.LOAD_GROUND:
				// 地面のテクスチャをロード
				if (m_MapModel.ContGroundModelLoad() == true)
				{
					/** 次のデータ読み込みへ */
					m_TownLoadStep++;
				}
				break;
			case eTownLoadStep.END_ALL:
				/** 次のデータ */
				m_TownLoadStep = eTownLoadStep.INIT_START;
				// The reload flag is cleared only after both model loads have finished, and the
				// scene then goes to HOME.
				m_VilMapLoadReq = false;
				SetVilSceneReq(eVilScene.HOME);
				break;
		}
	}

	private bool InitCorpseMoveData()
    {
		bool cont_fg = true;
        if (CorpseStep != CorpseStepReq)
        {
            CorpseStep = CorpseStepReq;
            m_CntSubStep = -1;
        }
        // サブ処理フレーム数を実行
        Utility.AddCount(ref m_CntSubStep, 1);

        // True for every step except END_ALL, so map input and zoom stay blocked for the whole
        // move. The END_ALL frame sets both to false before the scene leaves for MAP.
        m_MapModel.ForbidZoom = m_MapModel.ForbidInput = !(m_CorpseStep == eCorpseStep.END_ALL);

        switch (m_CorpseStep)
        {
            // Clears the selected development position to -1, hides the sub cursor, resets the
            // header text and clears the development enable list, so no selection made before the
            // move survives it.
            case eCorpseStep.INIT_START:
                {
					//村に戻った時は消しておく
					VillageMapInput.SelDevPosX = VillageMapInput.SelDevPosY = -1;
	                m_MapModel.SetCursorModelVisible(VillageMapModelResource.eCursorType.SUB, false);
	                m_MapMain.MapDisp2D.ResetHeaderText();
					VillageMapCheck.Instance.ClearDevEnableList();
					VillageMapCheck.Instance.DevelopInit = false;
	                CorpseStepReq = m_CorpseStep + 1;
                }
                break;
            case eCorpseStep.CONT_DIR_START:
                {
                    Fader.StartFadeIn();
                    SetModelDisp(true);
                    // The move display is created here and driven by its ContMain in each later
                    // step until END_ALL sets it back to null.
                    m_Disp2DCorpsMove = new VillageDisp2DCorpsMove();
                    CorpseStepReq = m_CorpseStep + 1;
                }
                break;
            case eCorpseStep.CONT_TEX_LOAD:
                {
                    m_Disp2DCorpsMove.ContMain();
                    if (m_Disp2DCorpsMove.IsLoadTexture == true)
                    {
                        // The first move SE plays only once the display reports its textures
                        // loaded.
                        m_SoundMain.PlaySe(VillageSoundMain.eSeType.MOVING1);
                        CorpseStepReq = m_CorpseStep + 1;
                    }
                }
                break;
            case eCorpseStep.CONT_DIR_MAIN:
                {
                    m_Disp2DCorpsMove.ContMain();
                    if (m_Disp2DCorpsMove.WaitFrameFlag == true)
                    {
                        // The map model is hidden once the display raises WaitFrameFlag. It stays
                        // hidden through the map and user data reloads and is shown again in
                        // ACCESS_VILLAGE_OTHER.
                        m_MapModel.SetVisible(false);
                        CorpseStepReq = m_CorpseStep + 1;
                    }
                }
                break;
            case eCorpseStep.ACCESS_VILLAGE_MAP:
                {
                    // Setting cont_fg to false here and in the next two steps tells ContMain to
                    // skip the map model update while the model is hidden and its data reloads.
                    cont_fg = false;
					m_Disp2DCorpsMove.ContMain();
					if (ContAccessMapLoad())
                    {
                        m_MapModel.ResetModelLoadFlag(true,false);
                        CorpseStepReq = m_CorpseStep + 1;
                    }
                }
                break;
            case eCorpseStep.INIT_GROUND_MODEL:
                {
                    cont_fg = false;
					m_Disp2DCorpsMove.ContMain();
					if (m_MapModel.ContDevelopGroundModelLoad() == true)
                    {
                        // Once the development ground model has loaded, the camera distance is set
                        // to 300 and the camera is switched to the map model's current mode.
                        ComUser.VillageCameraDis = 300;
                        m_MapModel.MapCamera.ChangeMapMode( m_MapModel.GetMapMode());
                        CorpseStepReq = m_CorpseStep + 1;
                    }
                }
                break;
            case eCorpseStep.ACCESS_VILLAGE_OTHER:
                {
                    cont_fg = false;
					m_Disp2DCorpsMove.ContMain();
					if (ContAccessUserDataLoad())
                    {
                        CorpseStepReq = m_CorpseStep + 1;
                        m_MapModel.SetVisible(true);
                        m_SoundMain.PlaySe(VillageSoundMain.eSeType.MOVING2);
                    }
                }
                break;
            case eCorpseStep.CONT_DIR_WAIT: 
                {
					if(m_Disp2DCorpsMove.WaitLoad == true)
					{
						m_Disp2DCorpsMove.WaitLoad = false;
					}
					m_Disp2DCorpsMove.ContMain();
                    if (m_Disp2DCorpsMove.IsFinishMove == true)
                    {
                       CorpseStepReq = m_CorpseStep + 1;
                    }
                }
                break;
            case eCorpseStep.CONT_CORPSE_NAME_WAIT:
                {
                    // In this step the display's own ContMain result ends the step, unlike the
                    // earlier steps, which poll its properties.
                    if( m_Disp2DCorpsMove.ContMain() == true)
                    {
                        CorpseStepReq = m_CorpseStep + 1;
                    }
                }
                break;
            case eCorpseStep.END_ALL:
                {
                    // The display reference is dropped before UnloadUnusedAssets, so assets held
                    // only by it can be released. The step request goes back to INIT_START so the
                    // next move starts from the beginning.
                    m_Disp2DCorpsMove = null;
                    ResourceManager.Instance.UnloadUnusedAssets();
                    /** 次のデータ読み込みへ */
                    CorpseStepReq = VillageMain.eCorpseStep.INIT_START;
                    m_CntSubStep = -1;
                    SetVilSceneReq(eVilScene.MAP);
                }
                break;
        }
		return cont_fg;
	}

    /// <summary>
    /// Fetches the server data needed before the village loads, one eAccStep per stage. ContMain
    /// calls it only while the scene is CONT_ACCESS_ALL.
    /// </summary>
    private void ContAccessAll()
    {
        int START_PER = 70;

		if( m_AccStep != m_AccStepReq )
		{
			m_AccStep = m_AccStepReq;
			m_CntSubStep = -1;
		}
		// サブ処理フレーム数を実行
		Utility.AddCount( ref m_CntSubStep, 1 );

        // As in ContDataLoad, while an error page is pending nothing runs and the percentage is
        // not updated.
        if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
        {
            ComDispIcon.Instance.SetDispLoadingReq();
            return;
        }

        switch (m_AccStep)
        {
			// INIT_START does the push notification tag check and moves on in the same call. Every
			// later step calls one ContAccess method and advances only when that method returns
			// true.
			case eAccStep.INIT_START:
				//プッシュ通知OPT情報がなければ移行
				ChkPnoteSetting();
				m_AccStepReq = m_AccStep + 1;
				break;
			case eAccStep.SYSTEM_PARAM:
                if (ContAccessSystemParam())
                {
                    m_AccStepReq = m_AccStep + 1;
                }
                break;

			case eAccStep.ATOM_SERIAL_CODE:
				//シリアルコードアクセス
				if (ContAccessAtomSerialCode())
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;

			case eAccStep.PUSH_NORTICE:
				if (ContAccessPushNortice())
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;

			case eAccStep.VILLAGE_OTHER:
				// 他のユーザーのデータ検索
				if( ContAccessUserDataLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.VILLAGE_MAP:
				// 拠点データ
				if( ContAccessMapLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.UNION_DATA:
				// 合流データ.
				if( ContAccessUnionDataLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.ITEM_LIST:
				if( ContAccessItemListLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.WEAPON_LIST:
				if( ContAccessWeaponListLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.CHARA_LIST:
				if( ContAccessCharaListLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.SUPPORT_DATA:
				// 僚機情報.
				if( ContAccessSupportLoad() )
				{
					m_AccStepReq = m_AccStep + 1;
				}
				break;
			case eAccStep.ORG_DATA:
				// 編成.
				if( ContAccessOrgLoad() )
				{
					// After the formation data arrives, a model read is requested for the current
					// formation page.
					ComResources.ContReadModelReq( ComUser.GetOrgCurrentPage() );
					m_AccStepReq = m_AccStep+1;
				}
				break;
			case eAccStep.EXPEDITION_DATA:
				if( ContAccessExpeditionLoad() )
				{
					m_AccStepReq = m_AccStep+1;
				}
				break;
			case eAccStep.USER_DATA:
				if(ContAccessGetUserData())
				{
					m_AccStepReq = m_AccStep+1;
				}
				break;
			case eAccStep.TUTO_DATA:
				if(ComTutorial.ContAccessGetList(false))
				{
					m_AccStepReq = m_AccStep+1;
				}
				break;
			case eAccStep.END_ALL:
				m_AccStepReq = eAccStep.INIT_START;
                // END_ALL resets the step for a later run and moves to the next scene by enum
                // order, which is CONT_DATA_LOAD.
                SetVilSceneReq(m_VilScene + 1);
                break;
        }
		// Uses integer math with NUM 16. ITEM_LIST (7) gives 70 * 7 / 16 = 30 and END_ALL (15)
		// gives 65, so this phase never reports the full 70.
		m_LoadingPer = START_PER * (int)m_AccStep / (int)eAccStep.NUM;
    }
    
// プッシュ通知の設定チェック
	private void ChkPnoteSetting()
	{
		// The body runs only until the flag is set. The flag is set and saved at the end even when
		// the device is not a phone, so later loads return here at once.
		if(ComOption.PushNorticeInitFg == true){
			return;
		}

		// スマートフォン以外では、タグ登録を行わない
		if(AppEnv.ChkPhone()==true){
			string value;
			
			// The tag value follows ComOption.PushNorticeCheckStep, which ContAccessPushNortice
			// also reads: step 3 gives "0" and any other step gives "1".
			if(ComOption.PushNorticeCheckStep == 3)
			{
				//なしのとき
				value = "0";
			}else{
				//あるのとき
				value = "1";
			}
			
	        //プッシュ通知の状態を登録
	        Pnote.Instance.sendTagRegist(value);
		}
        
        ComOption.PushNorticeInitFg = true;
		ComOption.ContSave();
	}
	//-- 常時受信 --
	
	/**システムデータ取得 */
	private bool ContAccessSystemParam()
	{
		// Shared pattern of the single-request accesses. m_CntAccess at 0 means nothing has been
		// sent yet, so the request goes out on that call; if an error page is already pending, the
		// step reports done at once instead. Success resets the counter and returns true. A failed
		// or error result resets the counter, raises the error page and returns false, and
		// ContAccessAll then stops at its error-page check.
		if(m_CntAccess == 0){
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetGetSystemParam.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetGetSystemParam.ChkSuccess())
		{
			m_CntAccess = 0;
			return true;
		}else if(m_NetGetSystemParam.ChkFailed())
		{
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetSystemParam.ResultCode, m_NetGetSystemParam.ErrorMessage);
		}else
		if(m_NetGetSystemParam.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetSystemParam.ResultCode, m_NetGetSystemParam.ErrorMessage);
		}

		return false;
	}

	/**シリアルＩＤ送信 */
	private bool ContAccessAtomSerialCode()
	{
		// The code handed over by the OS is saved first and then read back from options. A saved
		// code that an earlier run did not clear is therefore sent again. An empty saved code
		// skips the access and reports done.
		if(m_CntAccess == 0){

			string atomcode = string.Empty;
			string pnoteserialid = string.Empty;

			//アトムコードがあればそれを保存
			UtilOs.GetAtomParam(ref pnoteserialid, ref atomcode);

			if(atomcode == null || atomcode == string.Empty)
			{
				
			}else{
				ComOption.SetLastAtomSerialCode(atomcode, pnoteserialid);
			}

			//保存してあった
			atomcode = ComOption.GetLastAtomSerialCode(ref pnoteserialid);


			if(atomcode == string.Empty || atomcode == null)
			{
				//なければ通信しない
				m_NetAtomSerialCode = null;
				m_CntAccess = 0;
				return true;
			}

			m_NetAtomSerialCode = new VillageSerialCodeNetRegist();
			m_NetAtomSerialCode.Request(atomcode, pnoteserialid);
		}
	
		Utility.AddCount(ref m_CntAccess, 1);
		// The saved code is cleared only on success. A failed result, or an error with one of the
		// listed result codes, ends the step without an error page and keeps the code saved, so it
		// is sent again on the next load. Any other error raises the error page. Until an outcome is
		// seen, false is returned.
		if(m_NetAtomSerialCode.ChkSuccess())
		{
			ComOption.SetLastAtomSerialCodeClear();
		}else if(m_NetAtomSerialCode.ChkFailed())
		{

		}else
		if(m_NetAtomSerialCode.ChkError() &&
			(m_NetAtomSerialCode.ResultCode == -21701 ||
			m_NetAtomSerialCode.ResultCode == -21702 ||
			m_NetAtomSerialCode.ResultCode == -21703 ||
			m_NetAtomSerialCode.ResultCode == -21704 ||
			m_NetAtomSerialCode.ResultCode == -21705)
			)
		{
			//エラーにならない

		}else
		if(m_NetAtomSerialCode.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetAtomSerialCode.ResultCode, m_NetAtomSerialCode.ErrorMessage);
			return false;
		}else{
			return false;
		}

		m_NetAtomSerialCode = null;
		m_CntAccess = 0;
		return true;
	}

	
	/** オプション：プッシュ通知設定変更.*/
	private bool ContAccessPushNortice()
	{
		// The access happens only for check steps 2 and 3; step 2 sends 1 and step 3 sends 0.
		if (ComOption.PushNorticeCheckStep == 2 || 
			ComOption.PushNorticeCheckStep == 3)
		{
			//通信する場合は、以下の処理を行う
		}
		else
		{
			//通信しない場合は、ここから抜ける
			return true;
		}


		// Accessは、ここから始める.
		if( m_CntAccess == 0 ){
			// Apollo鯖アクセス
			m_NetSetPush = new VillageOptionNetSetPush2(null);
			if (ComOption.PushNorticeCheckStep == 2 )
			{
				//あるとき
				m_NetSetPush.Request(1);
			}else{
				//ないとき
				m_NetSetPush.Request(0);
			}
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetSetPush.ChkSuccess()){
			// Success moves the check step to 4, outside 2 and 3, so the setting is not sent
			// again. A failed or error result also ends the step without an error page but leaves
			// the check step unchanged, so the next load sends it again.
			ComOption.SetPushNorticeCheckStep(4);
		}else
		if( m_NetSetPush.ChkFailed() ){

		}else
		if( m_NetSetPush.ChkError() ){
		}else{
			return false;
		}
		
		m_NetSetPush = null;
		m_CntAccess = 0;
		return true;
	}

	private bool ContAccessMapLoad()
	{
		if(m_CntAccess == 0){
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetLoadMap.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		// On success, the development state of the whole map is checked before the step reports
		// done. This method is called from ContAccessAll, from the corps move and from
		// ContAccessMain's map reload, and all of them share m_CntAccess.
		if(m_NetLoadMap.ChkSuccess())
		{
			//開発初期化チェック
			m_MapMain.MapData.ChkDevStatAll();

			m_CntAccess = 0;
			return true;
		}
		else if(m_NetLoadMap.ChkFailed())
		{
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoadMap.ResultCode, m_NetLoadMap.ErrorMessage);

		}
		else if(m_NetLoadMap.ChkError())
		{
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoadMap.ResultCode, m_NetLoadMap.ErrorMessage);
		}
		return false;
	}
	
	private bool ContAccessUserDataLoad()
	{
		// m_CntAccess only marks that this access has started; progress is kept in m_CntAccessSub.
		// Sub step 0 waits until no shop access is pending, 10 sends the village data request, 11
		// waits for it, 20 decides on the power upload, 21 waits for that upload, and 30 finishes.
		if(m_CntAccess == 0){
			m_CntAccessSub = 0;
			m_CntAccess++;

		}
		switch(m_CntAccessSub)
		{
		case 0:
			// With an error page pending, the access ends at once and reports done.
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				m_CntAccess = 0;

				return true;
			}

			//ショップ画面へのアクセス待ち
			if(ComUpdate.Instance.Shop.ShopType!=ComShop.eShopType.NONE){
				return false;
			}
			m_CntAccessSub = 10;
		break;

		case 10:
				m_NetLoadVillageData.Request();
				m_CntAccessSub++;
			break;
		// A failed or error result resets m_CntAccess, so the next call starts again at sub step
		// 0.
		case 11:
			if( m_NetLoadVillageData.ChkSuccess() )
			{
				m_CntAccessSub = 20;
			}
			else if( m_NetLoadVillageData.ChkFailed() )
			{
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoadVillageData.ResultCode, m_NetLoadVillageData.ErrorMessage);
				m_CntAccess = 0;
				return false;
			}
			else if( m_NetLoadVillageData.ChkError() )
			{
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetLoadVillageData.ResultCode, m_NetLoadVillageData.ErrorMessage);
				m_CntAccess = 0;
				return false;
			}
			break;
		case 20:
			// The highest power over formation slots 0 to 4 is uploaded only when it exceeds
			// ComUser.SendPowerValue. For example, slot powers 800, 1200, 950, 0 and 0 give 1200.
			// With SendPowerValue 1000 the value is sent and sub step 21 waits; with 1500 the flow
			// goes straight to sub step 30.
			long powerValue =  0;
			//編成を計算して最大速を出す 敵は一番強いのを見る
			for(int i=0;i<5;i++)
			{
				ParamOrganize org = ComUser.GetOrgData(i);

				long tmp =
				 org.CalcPowerValue(-1, -1, -1, -1, 
								  -1, -1, -1, -1, 
								  -1, -1, -1);
				 if(tmp > powerValue)
				 {
				 	powerValue = tmp;
				 }
			}

			if(powerValue > ComUser.SendPowerValue)
			{
				m_NetReqPowerValue.m_PowerValue = powerValue;
				
				m_NetReqPowerValue.Request();
				m_CntAccessSub++;
			}else{
				m_CntAccessSub = 30;
			}
			break;
		case 21:
			
			if( m_NetReqPowerValue.ChkSuccess() )
			{
				m_CntAccessSub = 30;
			}
			else if( m_NetReqPowerValue.ChkFailed() )
			{
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqPowerValue.ResultCode, m_NetReqPowerValue.ErrorMessage);
				m_CntAccess = 0;
				return false;
			}
			else if( m_NetReqPowerValue.ChkError() )
			{
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqPowerValue.ResultCode, m_NetReqPowerValue.ErrorMessage);
				m_CntAccess = 0;
				return false;
			}
			break;
		case 30:
			// Reaching 30 resets m_CntAccess, so the next call begins a fresh village data load.
			m_CntAccess = 0;
			return true;
		}
		return false;
	}

	private bool ContAccessUnionDataLoad()
	{
		// Same single-request pattern as ContAccessSystemParam.
		if(m_CntAccess == 0){
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetReqUnionInfo.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetReqUnionInfo.ChkSuccess())
		{
			m_CntAccess = 0;
			return true;
		}else
		if(m_NetReqUnionInfo.ChkFailed())
		{
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqUnionInfo.ResultCode, m_NetReqUnionInfo.ErrorMessage);
		}else
		if(m_NetReqUnionInfo.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetReqUnionInfo.ResultCode, m_NetReqUnionInfo.ErrorMessage);
		}
		return false;
	}

	private bool ContAccessQuestUpdateLoad()
	{
		if(m_CntAccess == 0){
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetQuestUpdate.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetQuestUpdate.ChkSuccess())
		{
			m_CntAccess = 0;
			return true;
		}
		else if(m_NetQuestUpdate.ChkFailed())
		{
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetQuestUpdate.ResultCode, m_NetQuestUpdate.ErrorMessage);

		}
		else if(m_NetQuestUpdate.ChkError())
		{
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetQuestUpdate.ResultCode, m_NetQuestUpdate.ErrorMessage);
		}
		return false;
	}

	private bool ContAccessItemListLoad()
	{
		// The item, weapon and character lists use the same single-request pattern as
		// ContAccessSystemParam.
		if(m_CntAccess == 0)
		{
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetItemList.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetItemList.ChkSuccess()){
			m_CntAccess = 0;
			return true;
		}else
		if(m_NetItemList.ChkFailed()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetItemList.ResultCode, m_NetItemList.ErrorMessage);
		}else
		if(m_NetItemList.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetItemList.ResultCode, m_NetItemList.ErrorMessage);
		}
		return false;
	}

	private bool ContAccessWeaponListLoad()
	{
		if(m_CntAccess == 0){
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetWeaponLoad.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetWeaponLoad.ChkSuccess()){
			m_CntAccess = 0;
			return true;
		}else
		if(m_NetWeaponLoad.ChkFailed()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetWeaponLoad.ResultCode, m_NetWeaponLoad.ErrorMessage);
		}else
		if(m_NetWeaponLoad.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetWeaponLoad.ResultCode, m_NetWeaponLoad.ErrorMessage);
		}
		return false;
	}

	private bool ContAccessCharaListLoad()
	{
		if(m_CntAccess == 0){
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest())
			{
				return true;
			}
			m_NetCharaLoad.Request();
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetCharaLoad.ChkSuccess()){
			m_CntAccess = 0;
			return true;
		}else
			if(m_NetCharaLoad.ChkFailed()){
				m_CntAccess = 0;
				SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCharaLoad.ResultCode, m_NetCharaLoad.ErrorMessage);
			}else
				if(m_NetCharaLoad.ChkError()){
					m_CntAccess = 0;
					SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetCharaLoad.ResultCode, m_NetCharaLoad.ErrorMessage);
				}
		return false;
	}

	private bool ContAccessSupportLoad(){
		// The support, formation and expedition loads follow the same pattern, but they have no
		// error-page check before sending, so their request goes out on the first call regardless.
		if(m_CntAccess == 0){
			m_NetGetSupportData.Request(0);
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetGetSupportData.ChkSuccess()){
			m_CntAccess = 0;
			return true;
		}else if(m_NetGetSupportData.ChkFailed()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetSupportData.ResultCode, m_NetGetSupportData.ErrorMessage);
		}else if(m_NetGetSupportData.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetSupportData.ResultCode, m_NetGetSupportData.ErrorMessage);
		}
		return false;
	}
	
	private bool ContAccessOrgLoad(){
		if(m_CntAccess == 0){
			// 送信.
			m_NetOrgExpDataLoad.Request(0);
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetOrgExpDataLoad.ChkSuccess()){
			m_CntAccess = 0;
			return true;
		}else if(m_NetOrgExpDataLoad.ChkFailed()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetOrgExpDataLoad.ResultCode, m_NetOrgExpDataLoad.ErrorMessage);
		}else if(m_NetOrgExpDataLoad.ChkError()){
			// エラー.
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetOrgExpDataLoad.ResultCode, m_NetOrgExpDataLoad.ErrorMessage);
		}
		return false;
	}

	private bool ContAccessExpeditionLoad(){
		if( m_CntAccess == 0 ){
			// 冒険編成データ送信.
			m_NetExpeditionExpDataLoad.Request(0);
		}

		Utility.AddCount( ref m_CntAccess, 1 );
		if( m_NetExpeditionExpDataLoad.ChkSuccess() ){
			m_CntAccess = 0;
			return true;
		}else if( m_NetExpeditionExpDataLoad.ChkFailed() ){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetExpeditionExpDataLoad.ResultCode, m_NetExpeditionExpDataLoad.ErrorMessage);
		}else if( m_NetExpeditionExpDataLoad.ChkError() ){
			// エラー.
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetExpeditionExpDataLoad.ResultCode, m_NetExpeditionExpDataLoad.ErrorMessage);
		}
		return false;
	}

	private bool ContAccessGetUserData(){
		if(m_CntAccess == 0){
			// The request fills m_UserData, and only a successful result is copied into ComUser.
			m_NetGetUserData.Request(m_UserData,ComUser.UserId);
		}

		Utility.AddCount(ref m_CntAccess, 1);
		if(m_NetGetUserData.ChkSuccess()){
			ComUser.GetUserData(m_UserData);
			m_CntAccess = 0;
			return true;
		}else if(m_NetGetUserData.ChkFailed()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetUserData.ResultCode, m_NetGetUserData.ErrorMessage);
		}else if(m_NetGetUserData.ChkError()){
			m_CntAccess = 0;
			SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetGetUserData.ResultCode, m_NetGetUserData.ErrorMessage);
		}
		return false;
	}

	/**　常時受信.
	 */
	private void ContAccessMain(){
		//復帰時などの通信
		ChkVillageDataLoadReq();

		// 拠点マップのロード.
		if(m_NetMapReq){
			// Only one refresh is served per frame, in priority order: map, then user data, then
			// corps check. Each branch returns, so the later refreshes wait until the earlier flag
			// clears.
			if(ContAccessMapLoad()){
				m_NetMapReq = false;
				
			}
			return;
		}

		// ユーザーデータのロード.
		if(NetDataReq){
			if(ContAccessUserDataLoad()){
				NetDataReq = false;
			}

			//ルイン表示以外は軍団情報もチェックしちゃう
			if(m_VilScene != VillageMain.eVilScene.BTL_RUIN){
				// While the user data refresh runs, the corps check is queued on every call unless
				// the scene is BTL_RUIN, so it follows once the user data is done.
				m_NetCorpsCheckReq = true;
			}
			return;
		}

		// 軍団チェック.
		if(m_NetCorpsCheckReq){
			if(m_NetGetUpdateFlag.ContMain()){
				m_NetCorpsCheckReq = false;
			}
			return;
		}
	}
	
	/** 復帰時に村データ取得 */
	private void ChkVillageDataLoadReq()
	{
		// Both the map and user data reloads are queued only when all of these hold: the device is
		// a phone, ComUpdate.Instance.CntAfterSleep is 1, the scene is one of those listed, and no
		// shop access is pending. MAP_DEVELOP and every unlisted scene queue nothing.
		if( AppEnv.ChkPhone() == true ){
			if( ComUpdate.Instance.CntAfterSleep == 1 ){
				switch( m_VilScene ){
					case VillageMain.eVilScene.MAP_DEVELOP:
						break;
					case VillageMain.eVilScene.FAC_STOP:
					case VillageMain.eVilScene.FAC_BEFORE:
					case VillageMain.eVilScene.FAC_BUILD:
					case VillageMain.eVilScene.FAC_REPLACE:
					case VillageMain.eVilScene.FAC_MOVE:
					case VillageMain.eVilScene.FAC_PLACE_MOVE:
					case VillageMain.eVilScene.FAC_BUILD_MOVE:
					case VillageMain.eVilScene.FAC_LEVELUP:
					case VillageMain.eVilScene.FAC_TIME_SHORTENING:
					case VillageMain.eVilScene.FAC_OTHER:
					case VillageMain.eVilScene.FAC_NOW_BUILD:
					case VillageMain.eVilScene.FAC_NOW_DEVELOP:
					case VillageMain.eVilScene.FAC_COMPLETE:
					case VillageMain.eVilScene.REP_DEV:
					case VillageMain.eVilScene.REP_SCALE_DEV:
					case VillageMain.eVilScene.HOME:
					case VillageMain.eVilScene.MAP:
					case VillageMain.eVilScene.MAP_CONSTRUCT:
						//ショップへのアクセスない場合はデータをリクエスト
						if( ComUpdate.Instance.Shop.ShopType == ComShop.eShopType.NONE ){
							m_NetMapReq = true;
							NetDataReq = true;
						}
						break;
				}
			}
		}
	}

	/** モデル側が使用しているメンバーの変更があるとき、アクセスを行っている間は読み込み時間がかかるため、アクセス時に更新は行わない。
	 *  また、変更が行われたときに、戦闘準備中に変更した編成を読み込まないように、
	 *  一回読んだ初期表示ページと変更ページを比較して、違っていたら初回表示ページを優先して、
	 *　一確認Mainに入ってきたら変更ページを表示するということを加える。
	 **/
	private void ContOrgModelRead(){
		// The stop request is consumed on every call, so it affects at most this one
		// ContOrgModelRead.
		bool cancel_fg = m_OrgModelReadStopReq;
		m_OrgModelReadStopReq = false;

		// No model read work happens while news textures are loading with no asset download in
		// progress, or while low texture quality is on.
		if( AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.NONE
			&&  m_MapMain != null && m_MapMain.IsLoadingNewsTexture() ){
			// NewsLoadの座標補正を行う場合は処理.
			return;
		}
		if( ComUpdate.Instance.LowTextureFg ){
			// 低品質テクスチャの場合は処理.
			return;
		}

		//モデル読み込みが不要な差分がないかのチェック
		if(ComResources.ModelUnitReadChkReq)
		{
			// A pending difference check is handled once here, and its flag is cleared.
			ComResources.GetOrgData();
			ComResources.ModelUnitReadChkReq = false;
		}
		// 呼ばれるフレームに差があるとモデル側の変更による読み込みFGが消えるので、現状モデルの読み込みをFrame毎に行っても処理を軽くできません。
		if(VillageMain.eVilScene.MAP == m_VilScene ||
			VillageMain.eVilScene.HOME == m_VilScene){
			m_OrgModelReadStep = true;
			// 呼ばれるフレームに差があるとモデル側の変更による読み込みFGが消えるので、現状モデルの読み込みをFrame毎に行っても処理を軽くできません。
			// 速くするための処理の前にＤＬ処理を行います。
			// ＤＬ処理を行ったらreturnして後処理を行います。
			bool end_fg = ComResources.ContReadAssetBundleModelOrg( cancel_fg );
			if( end_fg == true ){
				// ダウンロード処理中はfgに変更がないはずなので、リセット処理のみ行います。
				m_OrgModelReadStep = false;
			}
		}
		else if( ComResources.ModelReadFg == true ||
				m_OrgModelReadStep == true)
		{
			// In other scenes it is called with true, which drops a read left pending
			// (ModelReadFg false) from the map or home.
			m_OrgModelReadStep = true;
			// 呼ばれるフレームに差があるとモデル側の変更による読み込みFGが消えるので、現状モデルの読み込みをFrame毎に行っても処理を軽くできません。
			// 速くするための処理の前にＤＬ処理を行います。
			// ＤＬ処理を行ったらreturnして後処理を行います。
			bool end_fg = ComResources.ContReadAssetBundleModelOrg( true );
			if( end_fg == true ){
				// ダウンロード処理中はfgに変更がないはずなので、リセット処理のみ行います。
				m_OrgModelReadStep = false;
			}
		}
	}

	/// <summary>
	/// Returns the same flag that SetOrgModelReadStop returns.
	/// </summary>
	public bool ChkOrgModelRead(){
		return ComResources.ModelReadFg;
	}

	// 編成変更のModel読み込みに入った場合、アクセス等でキャンセル出来ないので、先にこちらを行わないと処理落ちが発生するため追加
	public bool SetOrgModelReadStop(){
		// 編成変更のModel読み込みに入った場合、アクセス等でキャンセル出来ないので、先にこちらを行わないと処理落ちが発生するため追加
		m_OrgModelReadStopReq = true;
		// The stop takes effect on the next ContOrgModelRead. The return value is true once no
		// model read is pending, so the caller waits while it is false.
		return ComResources.ModelReadFg;
	}

	/** 拠点データアクセサ */
	   public VillageMapData GetMapData() { return m_MapMain.MapData; }
    /** 拠点データ取得 */
	   public VillageMapGroup GetGroup(int group_no) { return m_MapMain.MapData.Group[group_no]; }
	/** モデル表示非表示関数 */
	   public void SetModelDisp(bool disp)
	{
		// Model display and the sub cursor are switched on or off together.
		m_MapModel.DispReq = disp;
		m_MapModel.SetCursorModelVisible(VillageMapModelResource.eCursorType.SUB, disp);
	}

	/** 移動リクエスト */
	public void SetMoveReq( long faci_id )
	{
		// The facility id is stored before the scene request, so the move handler finds it when
		// FAC_MOVE starts on the next frame. SetPlacementMoveReq and SetBuildMoveReq store their
		// value in the same order.
		m_FacMoveMain.PlacementFaciId = faci_id;
		SetVilSceneReq( eVilScene.FAC_MOVE );
	}

	/** 配置移動リクエスト */
	public void SetPlacementMoveReq(long faci_id)
	{
		m_FacMoveMain.PlacementFaciId = faci_id;
		SetVilSceneReq(eVilScene.FAC_PLACE_MOVE);
	}

	/** 新築移動リクエスト */
	public void SetBuildMoveReq( eBuildType build_type )
	{
		m_FacMoveMain.NewBuildType = build_type;
		SetVilSceneReq( eVilScene.FAC_BUILD_MOVE );
	}
	
	/** ちらつき防止用の2DLimit設定 */
	public void SetTuto2DLimit( eTuto2DLimit limit ){ m_Tuto2DLimit = limit; }
	
	/** @true:開発情報更新が必要 */
	public static void SetNetDataReq(){ NetDataReq = true; }
	
	/** Tips消去チェック.*/
	public bool ChkTipsClear()
	{
		// Callers poll this until it returns true. With tips shown it needs at least three calls:
		// start the fade-out, wait for it and finish the tips, then drop them and fade in. With no
		// tips, or with tips not displayed, it returns true on the first call.
		switch(m_TipsClearStep)
		{
			case 0:
				// 表示なし.
				if(m_Disp2DTips == null)	return true;
				if(m_Disp2DTips.DispFg != true)	return true;
				// フェードアウト開始.
				Fader.StartFadeOut();
				
				m_TipsClearStep++;
				break;
			case 1:
				// フェードアウト終了待ち.
				if(Fader.ChkFadeOut() != true)	break;
				
				// チップスの終了.
				m_Disp2DTips.SetFinish();
				
				m_TipsClearStep++;
				break;
			case 2:
				// チップスの廃棄.
				m_Disp2DTips = null;
				
				// フェードイン開始.
				Fader.StartFadeIn();
				
				m_TipsClearStep = 0;
				return true;
		}
		return false;
	}

	/** ちらつき対策の表示中に強制消去 */
	void ContTipsClearCheck()
	{
		// Called only while m_Disp2DTips is not null. On a clear request, tips not yet displayed
		// are dropped at once, and displayed tips are told to finish.
		if(ComTips.DispClearReq == true){
			if( m_Disp2DTips.DispFg == false ){
				m_Disp2DTips = null;
			}else{
				m_Disp2DTips.SetFinish();
			}
		}
	}

	/** GUIの処理 */
	public void ContGuiMain()
	{
		// Mirrors ContMain's dispatch for the GUI pass. HOME and scenes without a case draw no
		// screen GUI, but the hub GUI after the switch runs in every scene.
		switch( m_VilScene )
		{
		case eVilScene.HOME:
			break;
		case eVilScene.MAP:
			m_MapMain.ContGuiMain();
			break;
		case eVilScene.OPTION:
			m_OptionMain.ContGuiMain();
			break;
		case eVilScene.MAIL_VIEW:
			m_MailMainView.ContGuiMain();
			break;
		case eVilScene.MAIL_USERSELECT:
			m_MailMainUserSelect.ContGuiMain();
			break;
		case eVilScene.EXPEDITION_VIEW:
			m_ExpeditionMainView.ContGuiMain();
			break;
		case eVilScene.TRADE_VIEW:
			m_TradeMainView.ContGuiMain();
			break;
		case eVilScene.ARENATOP_VIEW:
			m_ArenaTopMainView.ContGuiMain();
			break;
		case eVilScene.ARENA_MAIN:
			m_ArenaMain.ContGuiMain();
			break;
		case eVilScene.ARENA_RANKING:
			m_ArenaRanking.ContGuiMain();
			break;
		case eVilScene.ORGANIZE_VIEW:
			m_OrganizeMainView.ContGuiMain();
			break;
		case eVilScene.ORGANIZE_SUPPORT:
			m_OrganizeMainSupport.ContGuiMain();
			break;
		case eVilScene.SELLIST_LISTUP:
			m_SelListMainListUp.ContGuiMain();
			break;
		case eVilScene.EQUIP:
			m_EquipMain.ContGuiMain();
			break;
		case eVilScene.SOLO:
			m_SoloMain.ContGuiMain();
			break;
		case eVilScene.BTL_FREE_UNION:
				m_BtlFreeUnionMain.ContGuiMain();
				break;
		case eVilScene.BTL_RUIN:
				m_BtlRuinMain.ContGuiMain();
				break;
		case eVilScene.CORPS_RANKING:
			m_CorpsRankingMain.ContGuiMain();
			break;
		case eVilScene.MOVING:
			m_MovingMain.ContGuiMain();
			break;
		case eVilScene.GACHA_VIEW:
			m_GachaMainView.ContGuiMain();
			break;
		case eVilScene.GACHA_ANIME:
			m_GachaMainAnime.ContGuiMain();
			break;
		case eVilScene.GACHA_RESULT:
			m_GachaMainResult.ContGuiMain();
			break;
		case eVilScene.ENHANCE:
			m_EnhanceMain.ContGuiMain();
			break;
		case eVilScene.MAKEUNION_VIEW:
				m_MakeUnionMainView.ContGuiMain();
				break;
		case eVilScene.MAKEUNION_SEARCHUNION:
				m_MakeUnionMainSearchUnion.ContGuiMain();
				break;
		case eVilScene.MAKEUNION_JOINREQUESTUNION:
				m_MakeUnionMainJoinRequestUnion.ContGuiMain();
				break;
		case eVilScene.UNION_INFO:
			m_UnionMainInfo.ContGuiMain();
			break;
		case eVilScene.UNION_APPLYWAITLIST:
			m_UnionMainApplyWaitList.ContGuiMain();
			break;
		case eVilScene.UNION_SEARCHUNION:
			m_UnionMainSearchUnion.ContGuiMain();
			break;
		case eVilScene.BBS_THREADLIST:
			m_BbsMainThreadList.ContGuiMain();
			break;
		case eVilScene.BBS_COMMENTLIST:
			m_BbsMainCommentList.ContGuiMain();
			break;
		case eVilScene.VOANIME_RW:
			m_VoAnimeMainRW.ContGuiMain();
			break;
		case eVilScene.VOANIME_EVW:
			m_VoAnimeMainEVW.ContGuiMain();
			break;
		case eVilScene.DEVELOP:
			m_DevelopMain.ContGuiMain();
			break;
		case eVilScene.DEV_BEFORE:
		case eVilScene.DEV_WEDGE_BEFORE:
		case eVilScene.DEV_SCALE_BEFORE:
				m_FacOtherMain.ContGuiMain();
				break;
		case eVilScene.DEV_STOP:
		case eVilScene.FAC_STOP:
			m_DevStopMain.ContGuiMain();
			break;
		case eVilScene.FAC_BEFORE:
				m_FacOtherMain.ContGuiMain();
				break;
		case eVilScene.FAC_BUILD:
			m_FacBuildMain.ContGuiMain();
			break;
		case eVilScene.FAC_REPLACE:
			m_FacBuildMain.ContGuiMain();
			break;
		case eVilScene.FAC_MOVE:
		case eVilScene.FAC_PLACE_MOVE:
		case eVilScene.FAC_BUILD_MOVE:
			m_FacMoveMain.ContGuiMain();
			break;
		case eVilScene.FAC_LEVELUP:
			m_FacLevelupMain.ContGuiMain();
			break;
		case eVilScene.FAC_COMPLETE:
			m_FacCompleteMain.ContGuiMain();
			break;
		case eVilScene.FAC_TIME_SHORTENING:
			m_FacTimeShorteningMain.ContGuiMain();
			break;
		case eVilScene.FAC_OTHER:
			m_FacOtherMain.ContGuiMain();
			break;
		case eVilScene.FAC_NOW_BUILD:
			m_FacOtherMain.ContGuiMain();
			break;
		case eVilScene.FAC_BAR:
			m_FacBarMain.ContGuiMain();
			break;
		case eVilScene.FAC_INN:
			m_FacInnMain.ContGuiMain();
			break;
		case eVilScene.REP_DEV:
		case eVilScene.REP_SCALE_DEV:
			m_RepDevMain.ContGuiMain();
			break;
		case eVilScene.SERIAL_CODE:
			m_SerialCodeMain.ContGuiMain();
			break;
		case eVilScene.SNS_SEND:
			m_SnsMain.ContGuiMain();
			break;
		case eVilScene.SNS_LINK:
			m_SnsLinkMain.ContGuiMain();
			break;
		case eVilScene.INFO_LIST:
			m_InfoListMain.ContGuiMain();
			break;
		case eVilScene.ACH_MAIN:
			m_AchieveMain.ContGuiMain();
			break;
		case eVilScene.FRIEND_LIST:
			//フレンド
			m_InfoMain.ContGuiFriendListMainExternal();
			break;
	}

		m_HubMain.ContGuiMain();
	}
}
