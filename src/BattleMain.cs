// ===========================================
// 
//         バトル    メイン 
//             (2012/08/30)
// 
// ===========================================
using UnityEngine;

/// <summary>
/// Drives one battle session frame by frame. ContMain is called once per frame and runs the handler
/// for the current eMainStep. The steps cover starting the battle with the server, loading data,
/// the battle loop with its pause dialog, the two result phases, and the paths for exit, retry,
/// continue and the next arena match. The constructor creates the owned helpers (load, calc, 2D
/// display, sound and the network requests), and ContChangeScene releases them.
/// </summary>
public class BattleMain
{
    // ----------------------------
    // public メンバ
    // ----------------------------
    public enum eBattleType
    {
        /// <summary>
        /// InitAll sets UNION only when ComBattle.BattleType is UNION. Every other battle type,
        /// tutorials and arena included, becomes SOLO.
        /// </summary>
        SOLO,
        UNION,
        NUM
    }

    /// <summary>
    /// These are the top-level steps run by ContMain, and their order matters. SetMainStepAdd moves
    /// to the next value, so INIT_ALL leads to CONT_START_ACCESS, CONT_DATA_LOAD to CONT_DIR_INTRO,
    /// CONT_DIR_INTRO to CONT_BATTLE_MAIN, then CONT_DIR_RESULT1 and CONT_DIR_RESULT2. ContMain
    /// also updates display and sound only for steps whose ordinal is at or after CONT_DIR_INTRO.
    /// Inserting or reordering values changes both behaviours.
    /// </summary>
    public enum eMainStep
    {
        INIT_ALL = 0,
        CONT_START_ACCESS,      // サーバアクセス
        CONT_START_ERROR,       // サーバアクセスエラー表示
        CONT_DATA_LOAD,         // データロードする(ロード中セットアップ)
        CONT_DIR_INTRO,		    // 演出:イントロ
        CONT_BATTLE_MAIN,       // バトルメイン処理
        CONT_DIR_RESULT1,	    // 演出:リザルト演出(AIバトル)
        CONT_DIR_RESULT2,	    // 演出:リザルト演出(リザルト表示)
        CONT_ERROR_MAIN,        // エラーメイン処理
        CONT_END_ALL,           // 全処理の終了(前Phaseへ)
        INIT_RETRY,             // リトライ処理
        INIT_CONTINUE,          // コンツニュー処理

        /// <summary>
        /// Arena next-match path: CONT_ARENA_RELEASE leads to INIT_ARENA_NEXT_MATCH, which reruns
        /// CONT_START_ACCESS. A successful access then goes to CONT_ARENA_NEXT_LOAD and on to
        /// CONT_DIR_INTRO.
        /// </summary>
        INIT_ARENA_NEXT_MATCH,
        CONT_ARENA_RELEASE,
        CONT_ARENA_NEXT_LOAD,

        NUM
    }

    /// <summary>
    /// These are column indexes into one row of an int[,] reward list such as RewardList, and NUM
    /// is the column count.
    /// </summary>
    public enum eRewardListItem
    {
        KIND = 0,
        MASTER_ID,
        REWARD_NUM,			// ドロップした数
        NUM
    }

    /// <summary>
    /// These are column indexes into one row of m_TresureData, and NUM is each row's length.
    /// </summary>
    public enum eTresureDataItem
    {
        TERMS = 0,          // 宝箱発見条件
        PARAM,              // パラメータ(宝箱発見条件以外で開いた時に使う。値の意味は宝箱発見条件と同じ)
        CLEAR,              // 取得フラグ
        COLOR,              // 命令権カラー
        ID,                 // SERVER : TresureBoxDataId

        NUM
    }

    /// <summary>
    /// This is the number of treasure rows the constructor allocates, so GetTreasureExplane's
    /// data_no must be below it.
    /// </summary>
    public const int TREASURE_DATA_MAX = 4;

    // ----------------------------
    // private メンバ
    // ----------------------------
    private enum eLoadStep
    {
        INIT_START = 0,
        CONT_PARAM_LOAD,
        END_ALL,
        NUM
    }

    /// <summary>
    /// Sub-steps of ContPauseMain. WAIT1 waits on the first dialog, which offers resume or retire.
    /// INIT2 and WAIT2 ask to confirm the retire. FINISH clears the pause, and RETIRE ends the
    /// battle.
    /// </summary>
    private enum ePauseStep
    {
        INIT_START = 0,     // ポーズの処理
        WAIT1,
        INIT2,
        WAIT2,              // ゲーム終了確認
        FINISH,             // 終了
        RETIRE,             // 退場する

        NUM
    }

    /// <summary>
    /// Sub-steps of ContDirResult1, advanced through m_ResultStepReq in the listed order. Each
    /// ACCESS step waits until its request reports success, failure or error before the next one
    /// starts.
    /// </summary>
    private enum eResultStep
    {
        INIT_START = 0,
        LOAD_TEXTURE,
        ACCESS_RESULT,			// シーンステップ開始
        ACCESS_TUTORIAL,
        ACCESS_STAMINA,
        ACCESS_ITEM_LIST,
        FINISH,
        NUM
    }

    /// <summary>
    /// Each of these stays at -1 until written through its property.
    /// </summary>
    private long m_BattleId = -1;
    private long m_BattleStartDatetime = -1;
    private long m_ArenaEnemyUserId = -1;

    /// <summary>
    /// This is the parent scene. ContEndAll uses it to request the next scene, and Delete clears
    /// it.
    /// </summary>
    private BattleScene m_Scene;
    private BattleLoad m_Load;
    private BattleDisp2DMain m_Disp2D;
    private BattleCalc m_Calc;
    private BattleSound m_Sound;
    private ComDisp2DTips m_DispLoading;

    private BattleNetRaidStart m_NetRaidStart;
    private BattleNetResult m_NetResult;                            // ソロクエスト結果
    private BattleNetStoryQuestInitParam m_NetStoryQuestInitParam;  // ソロクエスト開始
    private BattleNetArenaStart m_NetArenaStart;                    // アリーナ開始
    private ComNetGetSortiePoint m_NetGetSortiePoint;
    private ComNetSetTutorialList m_NetSetTutorialList;
    private ComNetGetItemList m_NetGetItemList;

    // personal data
    private BattleWeaponData[][] m_WeaponData;

    /// <summary>
    /// m_MainStep is the step running this frame, and m_MainStepReq is the requested one. ContMain
    /// applies the request only at the top of its next call, so a handler always finishes its frame
    /// in the step it started in.
    /// </summary>
    private eMainStep m_MainStep;
    private eMainStep m_MainStepReq;
    private int m_CntMainStep;

    private eLoadStep m_LoadStep;

    /// <summary>
    /// This uses the same request-and-counter pattern as the main step, but only for
    /// ContDirResult1's sub-steps.
    /// </summary>
    private eResultStep m_ResultStep;
    private eResultStep m_ResultStepReq;
    private int m_CntResultStep;

    private eBattleType m_BattleType;

    private int m_CntCommandAccess;     // 命令権サーバアクセス用ゲームフレーム数

    /// <summary>
    /// Stays at -1 while the battle runs. SetBattleEndReq stores a value of 0 or more, which
    /// ContBattleMain treats as the battle having ended.
    /// </summary>
    private int m_BattleResult = -1;
    private int m_ContinueNum;      // 今回のリトライ上限数
    private int m_RetryNum;         // ゲーム直後からの通算リトライ上限数
    private int m_GetExpPlayer;     // 今回獲得した経験値（プレイヤー）
    private int m_GetExpUnion;      // 今回獲得した経験値（ユニオン）
    private int m_EventPoint;       // イベントポイント

    private int[,] m_RewardList;    // [eMainWeapon.NUM][eResultListItem.NUM]

    private int[,] m_DropList;      // [eResultDropItem.NUM]

    private int[,] m_LevelUpRewardList;    // [eMainWeapon.NUM][eResultListItem.NUM]

    private long[,] m_GetExpWeapon;  // [eMainWeapon.NUM][人ごと]
    private long[,] m_GetExpChara;    // [eMainWeapon.NUM][人ごと]

    private int[] m_CompRewardData;         // 撃破報酬(eRewardClearItem)

    private TutoDef.eTutoId m_TutoId;
    private int[][] m_TresureData;

    /// <summary>
    /// This is ContDirResult2's own phase. At 0 it runs the result direction, and at 1 it fades out
    /// and picks the next main step.
    /// </summary>
    private int m_ResultStepSub;
    /// <summary>
    /// Written through the ResultEndReq property. ContDirResult2 passes it to the result direction,
    /// and ContErrorMain moves to CONT_END_ALL once it is true.
    /// </summary>
    private bool m_ResultEndReq;
    /// <summary>
    /// ContDirResult2 reads these result-screen choices after its fade-out, checking continue
    /// before retry. Every re-entry path clears all three.
    /// </summary>
    private bool m_ResultRetryReq;
    private bool m_ResultContinueReq;
    private bool m_ResultArenaNextReq;
    /// <summary>
    /// Nonzero while a sortie point request is in flight. ContAccessSortiePoint tracks progress
    /// with this instead of a step counter, so ContDirResult2 can call it as well.
    /// </summary>
    private int m_SortiePointStep;

    /// <summary>
    /// Every re-entry path resets this to -1, and it is exposed read-only through
    /// CntBattleStartRest.
    /// </summary>
    private int m_CntBattleStartRest = -1;
    /// <summary>
    /// Counts frames since the battle result was set. It is 0 from the first battle frame and
    /// becomes 1 on the first frame that sees a result. ContPauseMain treats any value above 0 as
    /// the battle being over.
    /// </summary>
    private int m_CntBattleFinAfters = -1;

    /// <summary>
    /// m_CntPause is set back to 0 by the FINISH step, so the next pause starts again at
    /// INIT_START. m_PauseFg is set through PauseFg, and ContBattleMain runs the pause machine only
    /// while it is true.
    /// </summary>
    private ePauseStep m_PauseStep;
    private int m_CntPause;
    private bool m_PauseFg;

    private bool m_AutoFg;
    private bool m_SpeedAutoFg;
    /// <summary>
    /// Set on the first CONT_BATTLE_MAIN frame where m_Load.ContMain2 returns true. From then on
    /// ContMain also updates the 2D display, and the background load is no longer polled.
    /// </summary>
    private bool m_BackGroundLoadFg;
    /// <summary>
    /// Stays BATTLE_FREE unless InitAll picks the tutorial tips or the early story-quest tips.
    /// </summary>
    private ComDisp2DTips.eTipsType m_TipsType=ComDisp2DTips.eTipsType.BATTLE_FREE;
    private int m_TipsQuestNo;

    private int m_OwnerWeaponNum;
    private int m_ResultEventType;

    /// <summary>
    /// ContStartAccess picks this message number from the server's result code, and ContStartError
    /// shows it.
    /// </summary>
    private int m_StartErrorMsgNo=-1;

    private int m_ArenaResultRank;
    private int m_ArenaResultPoint;
    private int m_ArenaResultRankPoint;
    private int m_ArenaCategory;
    private int m_ArenaComboNum;
    private int m_ArenaComboPoint;
    private int m_ArenaTimePoint;
    private long m_ArenaResultTotalPoint;
    private bool m_ArenaTimeOverFg;
    private int m_BattleSecond;

    private bool m_UiEscapeFg;
    private bool m_CameraInputFg;

    /// <summary>
    /// Creates every helper with this object as owner. It also resets the ComBattle session
    /// counters, so a new BattleMain starts with no retries and no arena next matches.
    /// </summary>
    public BattleMain( BattleScene parent )
    {
        m_Scene = parent;
        m_Load = new BattleLoad( this );
        m_Calc = new BattleCalc( this );
        m_Sound = new BattleSound( this );
        m_Disp2D = new BattleDisp2DMain( this );
        m_DispLoading = new ComDisp2DTips();
        m_NetRaidStart = new BattleNetRaidStart( this );
        m_NetResult = new BattleNetResult( this );
        m_NetStoryQuestInitParam = new BattleNetStoryQuestInitParam( this );
        m_NetArenaStart = new BattleNetArenaStart( this );
        m_NetGetSortiePoint = new ComNetGetSortiePoint();
        m_NetSetTutorialList = new ComNetSetTutorialList();
        m_NetGetItemList = new ComNetGetItemList();
        // Only the outer array is made here, with one slot per eTeamSide value; the inner arrays
        // are left null.
        m_WeaponData = new BattleWeaponData[ (int)eTeamSide.NUM ][];

        m_CompRewardData = new int[ (int)BattleDefine.eRewardClearNum.NUM ];

        // Each row holds eTresureDataItem.NUM ints with TERMS and CLEAR at 0. GetTreasureExplane
        // therefore returns null for every row until TERMS is written.
        m_TresureData = new int[TREASURE_DATA_MAX][];
        for( int i=0; i<TREASURE_DATA_MAX; i++ ){
            m_TresureData[i] = new int[ (int)eTresureDataItem.NUM ];
            m_TresureData[i][(int)eTresureDataItem.TERMS] = 0;
            m_TresureData[i][(int)eTresureDataItem.CLEAR] = 0;
        }

        ComVoice.InitStart( (int)CharacterDefine.VOICE_ID.NUM );
        ComBattle.RetryNum = 0;
        // Records the current BomdraRestNum as the start value. The retry, continue and next-match
        // paths copy it again, so each attempt starts from the value current at that time.
        ComBattle.BomdraRestStartNum = ComBattle.BomdraRestNum;
        ComBattle.ArenaNextMatchNum = 0;
        m_OwnerWeaponNum = ComUser.OwnerWeaponNum;
        m_ArenaTimeOverFg = false;

        ComSound.BattleVoiceOffReq = false;

    }

    public long BattleId
    {
        get { return m_BattleId; }
        set { m_BattleId = value; }
    }

    public long BattleStartDatetime
    {
        get { return m_BattleStartDatetime; }
        set { m_BattleStartDatetime = value; }
    }

    public long ArenaEnemyUserId
    {
        get { return m_ArenaEnemyUserId; }
        set { m_ArenaEnemyUserId = value; }
    }

    // ---------------------------
    // メンバ関数
    // ---------------------------
    ~BattleMain()
    {
    }
    
    /// <summary>
    /// Drops only the scene link. The helpers stay alive until ContChangeScene.
    /// </summary>
    public void Delete()
    {
        m_Scene = null;
    }

    /// <summary>
    /// Shuts down voice, sound, display and effects, then deletes the calc and nulls every helper
    /// and result array. After this ContMain returns at once because m_Disp2D is null, so no step
    /// handler runs against released objects. Effects are released before m_Calc.Delete because
    /// both calls go through m_Calc.
    /// </summary>
    public void ContChangeScene()
    {
        ComVoice.SetRelease();
        m_Sound.SetFinish();
        m_Disp2D.ContChangeScene();
        m_Calc.ContEffectRelease();

        m_Calc.Delete();

        m_DispLoading = null;
        m_Disp2D = null;
        m_Calc = null;
        m_Sound = null;
        m_Load = null;

        m_NetRaidStart = null;
        m_NetResult = null;
        m_NetStoryQuestInitParam = null;
        m_NetArenaStart = null;
        m_NetGetSortiePoint = null;
        m_NetSetTutorialList = null;
        m_NetGetItemList = null;

        // Each team's weapon array is dropped before the outer array.
        for( int i=0; i<m_WeaponData.Length; i++ ){
            m_WeaponData[i] = null;
        }
        m_WeaponData = null;

        m_RewardList = null;
        m_DropList = null;
        m_LevelUpRewardList = null;
        m_CompRewardData = null;
        for( int i=0; i<TREASURE_DATA_MAX; i++ ){
            m_TresureData[i] = null;
        }
        m_TresureData = null;

        ComSound.BattleVoiceOffReq = false;
        UnityTool.GC_Collect( this.GetType().FullName, false );
    }

    /// <summary>
    /// Called once per frame. It applies a pending step request, advances the step's frame counter
    /// and runs the current step's handler. It then updates the 2D display and sound for steps from
    /// CONT_DIR_INTRO on.
    /// </summary>
    public void ContMain()
    {
        // m_Disp2D is null only after ContChangeScene, so this stops all further updates.
        if( m_Disp2D == null ){ return; }

        // On a step change the counter is set to -1, so after the increment below the new step's
        // first frame sees 0. The handlers test for 0 to do their one-time setup.
        if( m_MainStep != m_MainStepReq ){ m_MainStep = m_MainStepReq; m_CntMainStep = -1; }
        Utility.AddCount( ref m_CntMainStep, 1 );

        switch( m_MainStep ){
        case eMainStep.INIT_ALL:
            InitAll();
            m_Sound.InitStart();
            // The tips screen shows progress 0 until CONT_DATA_LOAD passes the loader's
            // percentage.
            m_DispLoading.ContMain( m_TipsType, 0, m_TipsQuestNo );
            Fader.StartFadeIn();
            break;

        case eMainStep.CONT_START_ACCESS:				// サーバアクセス
            m_DispLoading.ContMain( m_TipsType, 0, m_TipsQuestNo );
            ContStartAccess();
            break;

        case eMainStep.CONT_START_ERROR:
            ContStartError();
            break;

        // ここから下エラーが起こっても終了できない
        case eMainStep.CONT_DATA_LOAD:
            // Load states other than SUCCESS and FAILED keep the step running. The tips screen is
            // updated with m_Load.LoadCompPer every frame whatever the state.
            switch( m_Load.ContMain1() ){
            case eLoadStat.SUCCESS: m_DispLoading.SetFinish();
                // Requests CONT_DIR_INTRO, the next enum value after CONT_DATA_LOAD.
                SetMainStepAdd();
                break;
            case eLoadStat.FAILED: SetMainStepReq( eMainStep.CONT_END_ALL );
                break;
            }
            m_DispLoading.ContMain( m_TipsType, m_Load.LoadCompPer, m_TipsQuestNo );
            break;

        case eMainStep.CONT_DIR_INTRO:				    // 演出:イントロ
            ContDirIntro();
            break;

        case eMainStep.CONT_BATTLE_MAIN:				// バトルメイン
            // The background load is polled each battle frame until ContMain2 returns true. On
            // that frame the 2D data is cleared, asset bundles are released and memory is
            // collected, and the flag stops further polling.
            if( !m_BackGroundLoadFg && m_Load.ContMain2() ){
                m_Disp2D.InitDataClear();   // 最後に画像開放をしておいて、真っ白になったり、テキストだけあったりするバグをなくす
                AssetBundleData.SetDeleteAll( false );
                UnityTool.GC_Collect( this.GetType().FullName, false );
                m_BackGroundLoadFg = true;
            }
            
            ContBattleMain();
            break;

        case eMainStep.CONT_DIR_RESULT1:				// 演出:リザルト演出
            ContDirResult1();
            break;

        case eMainStep.CONT_DIR_RESULT2:				// 演出:リザルト演出
            ContDirResult2();
            break;

        case eMainStep.CONT_ERROR_MAIN:                 // エラーメイン
            ContErrorMain();
            break;

        case eMainStep.CONT_END_ALL:				    // 終了
            ContEndAll();
            break;

        case eMainStep.INIT_RETRY:				        // リトライ
            InitRetry();
            break;

        case eMainStep.INIT_CONTINUE:				    // コンテニュ
            InitContinue();
            break;

        case eMainStep.INIT_ARENA_NEXT_MATCH:
            InitArenaNextMatch();
            break;

        case eMainStep.CONT_ARENA_RELEASE:
            // Waits for the arena release to finish before resetting for the next match.
            if( m_Load.ContArenaRelease() ){
                SetMainStepReq( eMainStep.INIT_ARENA_NEXT_MATCH );
            }
            break;

        case eMainStep.CONT_ARENA_NEXT_LOAD:
            // Any result other than SUCCESS keeps polling on later frames.
            if( m_Load.ContArenaNext() == eLoadStat.SUCCESS){
                SetMainStepReq( eMainStep.CONT_DIR_INTRO );
            }
            break;
        }
        
        // Runs for every step at or after CONT_DIR_INTRO by ordinal, including the retry, continue
        // and arena steps, but not CONT_END_ALL. It starts only once the background load has
        // finished.
        if( m_BackGroundLoadFg &&
            (int)m_MainStep >= (int)eMainStep.CONT_DIR_INTRO &&
            m_MainStep != eMainStep.CONT_END_ALL &&
            m_Disp2D != null ){
            m_Disp2D.ContMain( m_Calc );
        }
        
        // Sound uses the same step range as the display but does not wait for the background load.
        if( (int)m_MainStep >= (int)eMainStep.CONT_DIR_INTRO &&
            m_MainStep != eMainStep.CONT_END_ALL &&
            m_Sound != null ){
            m_Sound.ContMain();
        }
    }

    public void LateContMain()
    {
    }

    /// <summary>
    /// The request takes effect at the start of the next ContMain. A later request in the same
    /// frame replaces an earlier one.
    /// </summary>
    public void SetMainStepReq( eMainStep req )
    {
        m_MainStepReq = req;
    }

    /// <summary>
    /// Requests the step after the current one in enum order; for example, CONT_DIR_RESULT1 + 1
    /// gives CONT_DIR_RESULT2.
    /// </summary>
    public void SetMainStepAdd()
    {
        m_MainStepReq = m_MainStep + 1;
    }

    public BattleScene GetBattleScene()
    {
        return m_Scene;
    }

    public BattleLoad Load{ get{ return m_Load; } }
    public BattleCalc Calc{ get{ return m_Calc; } }
    public BattleDisp2DMain Disp2D{ get{ return m_Disp2D; } }
    public BattleSound Sound{ get{ return m_Sound; } }

    public BattleWeaponData[][] WeaponData{ get{ return m_WeaponData; } }
    public eMainStep MainStep{ get{ return m_MainStep; } }
    public eBattleType GetBattleType(){ return m_BattleType; }

    public int[,] RewardList{ get{ return m_RewardList; } set{ m_RewardList = value; } }

    public int[,] DropList{ get{ return m_DropList; } set{ m_DropList = value; } }

    public int[,] LevelUpRewardList{ get{ return m_LevelUpRewardList; } set{ m_LevelUpRewardList = value; } }

    public int[] CompRewardData{ get{ return m_CompRewardData; } set{ m_CompRewardData = value; } }

    public int[][] TresureData{ get{ return m_TresureData; } set{ m_TresureData = value; } }

    public long[,] GetExpWeapon{ get{ return m_GetExpWeapon; } set{ m_GetExpWeapon = value; } }
    public long[,] GetExpChara{ get{ return m_GetExpChara; } set{ m_GetExpChara = value; } }

    public int CntMainStep{ get{ return m_CntMainStep; } }

    public bool ResultEndReq{ get{ return m_ResultEndReq; } set{ m_ResultEndReq = value; } }
    public bool ResultRetryReq{ get{ return m_ResultRetryReq; } set{ m_ResultRetryReq = value; } }
    public bool ResultContinueReq{ get{ return m_ResultContinueReq; } set{ m_ResultContinueReq = value; } }
    public bool ResultArenaNextReq{ get{ return m_ResultArenaNextReq; } set{ m_ResultArenaNextReq = value; } }

    public int CntBattleStartRest{ get{ return m_CntBattleStartRest; } }

    public int BattleResult{ get{ return m_BattleResult; } }
    public int ContinueNum{ get{ return m_ContinueNum; } set{ m_ContinueNum = value; } }
    public int RetryNum{ get{ return m_RetryNum; } set{ m_RetryNum = value; } }
    public int GetExpPlayer{ get{ return m_GetExpPlayer; } set{ m_GetExpPlayer = value; } }
    public int GetExpUnion{ get{ return m_GetExpUnion; } set{ m_GetExpUnion = value; } }
    public int EventPoint{ get{ return m_EventPoint; } set{ m_EventPoint = value; } }

    public int SortiePointStep{ get{ return m_SortiePointStep; } }

    public bool PauseFg{ get{ return m_PauseFg; } set{ m_PauseFg = value; } }

    public bool AutoFg{ get{ return m_AutoFg; } set{ m_AutoFg = value; } }
    public bool SpeedAutoFg{ get{ return m_SpeedAutoFg; } set{ m_SpeedAutoFg = value; } }

    public bool BackGroundLoadFg { get{ return m_BackGroundLoadFg; } set{ m_BackGroundLoadFg = value; } }

    public int OwnerWeaponNum{ get{ return m_OwnerWeaponNum; } set{ m_OwnerWeaponNum = value; } }
    public int ResultEventType{ get{ return m_ResultEventType; } set{ m_ResultEventType = value; } }

    public int ArenaResultRank{ get{ return m_ArenaResultRank; } set{ m_ArenaResultRank = value; } }
    public int ArenaResultPoint{ get{ return m_ArenaResultPoint; } set{ m_ArenaResultPoint = value; } }
    public int ArenaResultRankPoint{ get{ return m_ArenaResultRankPoint; } set{ m_ArenaResultRankPoint = value; } }
    public int ArenaCategory{ get{ return m_ArenaCategory; } set{ m_ArenaCategory = value; } }
    public int ArenaComboNum{ get{ return m_ArenaComboNum; } set{ m_ArenaComboNum = value; } }
    public int ArenaComboPoint{ get{ return m_ArenaComboPoint; } set{ m_ArenaComboPoint = value; } }
    public int ArenaTimePoint{ get{ return m_ArenaTimePoint; } set{ m_ArenaTimePoint = value; } }
    public long ArenaResultTotalPoint{ get{ return m_ArenaResultTotalPoint; } set{ m_ArenaResultTotalPoint = value; } }

    public bool ArenaTimeOverFg{ get{ return m_ArenaTimeOverFg; } set{ m_ArenaTimeOverFg = value; } }

    public int BattleSecond { get { return m_BattleSecond; } set { m_BattleSecond = value; } }

    public bool UiEscapeFg { get { return m_UiEscapeFg; } set { m_UiEscapeFg = value; } }
    public bool CameraInputFg { get { return m_CameraInputFg; } set { m_CameraInputFg = value; } }
    // ---------------------------
    // private メンバ関数
    // ---------------------------
    private void InitAll()
    {
        // Sets the local battle type and tips type, and clears the result and raid-found flags. It
        // then advances to CONT_START_ACCESS on the next frame.
        if( ComBattle.BattleType == ComBattle.eBattleType.UNION ){
            m_BattleType = eBattleType.UNION;
        } else{
            m_BattleType = eBattleType.SOLO;
            // Tutorial battles get the tutorial tips ahead of the story-quest check below.
            if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ){
                m_TipsType = ComDisp2DTips.eTipsType.BATTLE_TUTO;
            } else if( ComBattle.SoloType == ComBattle.eSoloType.STORY && ComBattle.QuestNo <= 1001010 ){
                // Example: quest 1001007 gives tips quest number 7. Only story quests up to
                // 1001010 get these tips.
                m_TipsQuestNo = ( ComBattle.QuestNo % 1000 );
                m_TipsType = ComDisp2DTips.eTipsType.BATTLE_QUEST1;
            }
        }

        ComBattle.ResultType = ComBattle.eResultType.NONE;
        ComBattle.FindRaidFg = ComBattle.eCorpsBattleType.NONE;
        ComBattle.FindRareRaidFg = false;
        SetMainStepAdd();
    }

    /// <summary>
    /// Resets per-attempt state and returns to CONT_START_ACCESS. ContDirResult2 has already raised
    /// m_RetryNum above 0, so a successful access skips the data load and goes straight to
    /// CONT_DIR_INTRO.
    /// </summary>
    private void InitRetry()
    {
        // 撃破済みフラグの解除
        for( int i=0; i<(int)BattleDefine.eRewardClearNum.NUM; i++ ){
            // Any positive rare-boss flag is set back to 1 and a 0 stays 0; for example, a flag of
            // 2 becomes 1.
            if( ComBattle.CompDropItemNo[i,(int)BattleDefine.eCompDropItemState.RARE_BOSS_FG] > 0 ){
                ComBattle.CompDropItemNo[i,(int)BattleDefine.eCompDropItemState.RARE_BOSS_FG] = 1;
            }
        }
        // This global counter is separate from m_RetryNum, which ContDirResult2 raises before
        // requesting INIT_RETRY.
        ComBattle.RetryNum++;

        ComBattle.FindRaidFg = ComBattle.eCorpsBattleType.NONE;
        ComBattle.FindRareRaidFg = false;

        ComBattle.BomdraRestStartNum = ComBattle.BomdraRestNum;

        m_Disp2D.Disp2DResult.SetFinish();
        m_Disp2D.SetLogoEnd( BattleDisp2DMain.eAnimView.LOGO_LOSE );

        // The counter is set here, but ContMain resets it anyway when it applies the requested
        // step.
        m_CntMainStep = 0;
        m_CntCommandAccess = 0;
        m_CntBattleStartRest = -1;
        m_BattleResult = -1;

        m_ResultRetryReq = false;
        m_ResultContinueReq = false;
        m_ResultArenaNextReq = false;


        m_UiEscapeFg = false;
        m_CameraInputFg = false;
        
        m_Calc.Camera.cameraZoomUnitOld = -1;
        m_Calc.Camera.cameraZoomTeamOld = 0;

        m_Calc.GameFrameNum = 1;
        m_Calc.GameSec = 0;
        // Tells the calc that a retry is starting, whereas the continue path uses INIT_CONTINUE.
        m_Calc.GameState = BattleCalc.EStateType.INIT_RETRY;
        SetMainStepReq( eMainStep.CONT_START_ACCESS );
    }

    /// <summary>
    /// Works like InitRetry, with two differences. It leaves the rare-boss flags and the global
    /// retry count alone. It goes straight to CONT_DIR_INTRO without another server access.
    /// </summary>
    private void InitContinue()
    {

        ComBattle.FindRaidFg = ComBattle.eCorpsBattleType.NONE;
        ComBattle.FindRareRaidFg = false;

        ComBattle.BomdraRestStartNum = ComBattle.BomdraRestNum;

        m_Disp2D.Disp2DResult.SetFinish();
        m_Disp2D.SetLogoEnd( BattleDisp2DMain.eAnimView.LOGO_LOSE );

        m_CntMainStep = 0;
        m_CntCommandAccess = 0;
        m_CntBattleStartRest = -1;
        m_BattleResult = -1;
        
        m_ResultRetryReq = false;
        m_ResultContinueReq = false;
        m_ResultArenaNextReq = false;
        
        m_Calc.Camera.cameraZoomUnitOld = -1;
        m_Calc.Camera.cameraZoomTeamOld = 0;
        
        m_Calc.GameFrameNum = 1;
        m_Calc.GameSec = 0;
        m_Calc.GameState = BattleCalc.EStateType.INIT_CONTINUE;

        // Counts of 99 or more are left unchanged; for example, 3 becomes 2 but 99 stays 99.
        if( ComBattle.ContinueCount < 99 ){
            ComBattle.ContinueCount--;
        }

        SetMainStepReq(eMainStep.CONT_DIR_INTRO);
    }

    /// <summary>
    /// Does the same reset as InitRetry but counts a next arena match instead of a retry. With
    /// ArenaNextMatchNum above 0, ContStartAccess sends battle id 0 and, on success, goes to
    /// CONT_ARENA_NEXT_LOAD.
    /// </summary>
    private void InitArenaNextMatch()
    {
        // 撃破済みフラグの解除
        for( int i=0; i<(int)BattleDefine.eRewardClearNum.NUM; i++ ){
            if( ComBattle.CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.RARE_BOSS_FG] > 0){
                ComBattle.CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.RARE_BOSS_FG] = 1;
            }
        }
        ComBattle.ArenaNextMatchNum++;
        ComBattle.FindRaidFg = ComBattle.eCorpsBattleType.NONE;
        ComBattle.FindRareRaidFg = false;

        ComBattle.BomdraRestStartNum = ComBattle.BomdraRestNum;

        m_Disp2D.Disp2DResult.SetFinish();
        m_Disp2D.SetLogoEnd( BattleDisp2DMain.eAnimView.LOGO_LOSE );

        m_CntMainStep = 0;
        m_CntCommandAccess = 0;
        m_CntBattleStartRest = -1;
        m_BattleResult = -1;

        m_ResultRetryReq = false;
        m_ResultContinueReq = false;
        m_ResultArenaNextReq = false;

        m_Calc.Camera.cameraZoomUnitOld = -1;
        m_Calc.Camera.cameraZoomTeamOld = 0;

        m_Calc.GameFrameNum = 1;
        m_Calc.GameSec = 0;
        m_Calc.GameState = BattleCalc.EStateType.INIT_RETRY;
        SetMainStepReq( eMainStep.CONT_START_ACCESS );
    }

    /// <summary>
    /// Starts a fade-out on the first frame. Once the fade has finished, it resets each drop entry
    /// (ITEM_ID to -1, the NUM and RARE_BOSS_FG columns to 0), clears reserved user data and asks
    /// the scene to change. Only PARAM_TEST goes to the debug menu; every other type returns to the
    /// village.
    /// </summary>
    private void ContEndAll()
    {
        if( m_CntMainStep == 0 ){
            Fader.StartFadeOut();
        }
        if( Fader.ChkFadeOut() ){
            // 巨神兵を対戦に呼ぶかどうか状態をクリア
            for( int i = 0; i<(int)BattleDefine.eRewardClearNum.NUM; i++ ){
                ComBattle.CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.ITEM_ID] = -1;
                ComBattle.CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.NUM] = 0;
                ComBattle.CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.RARE_BOSS_FG] = 0;
            }

            ComBattle.SetReserveUserDataClear();
            
            if( ComBattle.BattleType == ComBattle.eBattleType.PARAM_TEST ){
                m_Scene.SetNextSceneReq( BattleScene.eNextScene.DEBUG_MENU );
            } else {
                m_Scene.SetNextSceneReq( BattleScene.eNextScene.VILLAGE );
            }
        }
    }

    /// <summary>
    /// Sends the start request for the battle type on the step's first frame, then polls it every
    /// frame. Success jumps to SEQUENCE_END and failure opens the error page. An error with one of
    /// the listed result codes shows a message through CONT_START_ERROR, and any other code opens
    /// the error page. Tutorial battles instead load the local unit lists and go straight to
    /// CONT_DATA_LOAD.
    /// </summary>
    private void ContStartAccess()
    {
        if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ){
            if( m_CntMainStep == 0 ){
                // フレンドデータを作ってないのでそこからロードしてくる
                ComLoad.ContTutoUserOrgListLoad();
                ComLoad.ContTutoCpuOrgListLoad();

                m_Calc.btlParamSet.SetUnitDataUnitParamTest(true);
            }
            SetMainStepReq( eMainStep.CONT_DATA_LOAD );
        } else if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ){
            if( m_CntMainStep == 0 ){
                // A negative page index means no page is stored, so the current organisation page
                // is saved. Later next-match requests then reuse it.
                if( ComBattle.ArenaOrgaPageIndex < 0 ){
                    ComBattle.ArenaOrgaPageIndex = ComUser.GetOrgCurrentPage();
                }
                // For the second and later arena matches, 0 is sent in place of ArenaBattleId.
                if( ComBattle.ArenaNextMatchNum > 0 ){
                    m_NetArenaStart.Request( new object[]{
                        ComBattle.ArenaRankEventId,
                        0,
                        ComBattle.ArenaOrgaPageIndex,
                    } );
                } else {
                    m_NetArenaStart.Request( new object[]{
                        ComBattle.ArenaRankEventId,
                        ComBattle.ArenaBattleId,
                        ComBattle.ArenaOrgaPageIndex,
                    } );
                }
            }
            if( m_NetArenaStart.ChkSuccess() ){
                goto SEQUENCE_END;
            } else if( m_NetArenaStart.ChkFailed() ){
                SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetArenaStart.ResultCode, m_NetArenaStart.ErrorMessage, true );
            } else if( m_NetArenaStart.ChkError() ){
                // This flag is set before the code is checked, so every arena error marks the
                // arena parameters.
                ComUser.GetParamArena().m_ToBattleError = true;
                if( m_NetArenaStart.ResultCode == -20106 ){
                    // 再戦時間切れエラー
                    m_StartErrorMsgNo = 876;
                    SetMainStepReq( eMainStep.CONT_START_ERROR );
                } else if( m_NetArenaStart.ResultCode == -21800 ) {
                    // 再戦数切れエラー
                    m_StartErrorMsgNo = 877;
                    SetMainStepReq( eMainStep.CONT_START_ERROR );
                } else if( m_NetArenaStart.ResultCode == -21801 ) {
                    // 対戦相手と出会えないエラー
                    m_StartErrorMsgNo = 878;
                    SetMainStepReq( eMainStep.CONT_START_ERROR );
                } else {
                    SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetArenaStart.ResultCode, m_NetArenaStart.ErrorMessage, true );
                }
            }
        } else if( ComBattle.BattleType == ComBattle.eBattleType.CORPS ){
            if( m_CntMainStep == 0 ){
                m_NetRaidStart.Request( new object[] {
                    ComBattle.FriendUserId,
                    ComUser.GetOrgCurrentPage(),
                } );
            }
            if( m_NetRaidStart.ChkSuccess() ){
                goto SEQUENCE_END;
            } else if( m_NetRaidStart.ChkFailed() ){
                SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetRaidStart.ResultCode, m_NetRaidStart.ErrorMessage, true );
            } else if( m_NetRaidStart.ChkError() ){
                if( m_NetRaidStart.ResultCode == -21508 ){
                    m_StartErrorMsgNo = 853;
                    SetMainStepReq( eMainStep.CONT_START_ERROR );
                } else if( m_NetRaidStart.ResultCode == -21501 ||
                    m_NetRaidStart.ResultCode == -21502 ||
                    m_NetRaidStart.ResultCode == -21503 ) {
                    m_StartErrorMsgNo = 859;
                    SetMainStepReq( eMainStep.CONT_START_ERROR );
                } else {
                    SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetRaidStart.ResultCode, m_NetRaidStart.ErrorMessage, true );
                }
            }
        } else if( ComBattle.BattleType == ComBattle.eBattleType.SOLO || 
            ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL2) {
            if (ComBattle.SoloType != ComBattle.eSoloType.NONE)
            {
                if ( m_CntMainStep == 0 ) {
                    m_NetStoryQuestInitParam.Request(new object[]{
                    ComBattle.FriendUserId,
                    ComUser.GetOrgCurrentPage(),
                    } );
                }
                if ( m_NetStoryQuestInitParam.ChkSuccess() ) {
                    goto SEQUENCE_END;
                } else if ( m_NetStoryQuestInitParam.ChkFailed() )
                {
                    SceneGame.SetErrorPage(eErrorType.ERROR_CODE, m_NetStoryQuestInitParam.ResultCode, m_NetStoryQuestInitParam.ErrorMessage, true);
                } else if ( m_NetStoryQuestInitParam.ChkError() ) {
                    if ( m_NetStoryQuestInitParam.ResultCode == -21201 ||
                        m_NetStoryQuestInitParam.ResultCode == -21208 ||
                        m_NetStoryQuestInitParam.ResultCode == -21212 ||
                        m_NetStoryQuestInitParam.ResultCode == -21213 ||
                        m_NetStoryQuestInitParam.ResultCode == -20103 )
                    {
                        // Of the five codes above, -21201 takes the final else and shows 859.
                        if ( m_NetStoryQuestInitParam.ResultCode == -21208 ) {
                            m_StartErrorMsgNo = 861;
                        } else if ( m_NetStoryQuestInitParam.ResultCode == -21212 ) {
                            m_StartErrorMsgNo = 863;
                        } else if ( m_NetStoryQuestInitParam.ResultCode == -21213 ) {
                            m_StartErrorMsgNo = 864;
                        } else if ( m_NetStoryQuestInitParam.ResultCode == -20103 ) {
                            m_StartErrorMsgNo = 865;
                        } else {
                            m_StartErrorMsgNo = 859;
                        }
                        SetMainStepReq( eMainStep.CONT_START_ERROR );
                    } else {
                        SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetStoryQuestInitParam.ResultCode, m_NetStoryQuestInitParam.ErrorMessage, true );
                    }

                }
            }
        }
        // Reached while a request is pending or after an error route has been chosen.
        return;
        // Picks the step after a successful start. A later arena match goes to
        // CONT_ARENA_NEXT_LOAD, a retry goes straight to the intro, and a first attempt runs the
        // full data load.
        SEQUENCE_END:

        if( ComBattle.BattleType == ComBattle.eBattleType.ARENA &&
            ComBattle.ArenaNextMatchNum > 0 ){
            SetMainStepReq( eMainStep.CONT_ARENA_NEXT_LOAD );
        } else if( m_RetryNum > 0 ){
            SetMainStepReq( eMainStep.CONT_DIR_INTRO );
        } else{
            SetMainStepReq( eMainStep.CONT_DATA_LOAD );
        }
    }

    /// <summary>
    /// Runs only while m_PauseFg is true. When m_CntPause is 0 the machine restarts at INIT_START,
    /// and the FINISH step sets it back to 0 so each pause starts fresh.
    /// </summary>
    private void ContPauseMain()
    {
        if( m_CntPause == 0 ){ m_PauseStep = ePauseStep.INIT_START; }
        Utility.AddCount( ref m_CntPause, 1 );

        switch( m_PauseStep ){
        case ePauseStep.INIT_START:
            ComAlart.SetNormalSMWindowYesNo( 845 );
            ComAlart.SetHeaderText( 855 );
            ComAlart.SetButtonTexture( ComAlart.eButton.DECIDE, ComAlart.eButtonTexNo.RESTART );
            ComAlart.SetButtonTexture( ComAlart.eButton.CANCEL, ComAlart.eButtonTexNo.RETIRE );

            // Any one of the three conditions below grays out the retire button.
            bool TutoGrayOutFg = false;
            // 巨神兵チュートリアルのキャンセルグレーアウト処理
            if( ComBattle.BattleType == ComBattle.eBattleType.CORPS &&
                !ComTutorial.ChkTutoId( (int)TutoDef.eTutoId.BOSS_BATTLE2 ) ){
                TutoGrayOutFg = true;
            }
            // 基本チュートリアルのキャンセルグレーアウト処理
            if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ){
                TutoGrayOutFg = true;
            }
            // おすすめ動画用のキャンセルグレーアウト処理
            if( BattleDispState.s_Main_AutoPause_Disable ){
                TutoGrayOutFg = true;
            }
            if( TutoGrayOutFg ){
                ComAlart.SetButtonGrayOut( ComAlart.eButton.CANCEL, true );
            }

            m_PauseStep = ePauseStep.WAIT1;
            break;
        // While CntAfterSleep is 1 to 30 and the dialog is shown, the resume button is grayed out.
        // From 31 on it is enabled again, and at 0 nothing changes.
        case ePauseStep.WAIT1:
            // メモリ不足の場合ポーズ中の「タイトルへ」を押されないようにグレーアウト
            if( ComUpdate.Instance.CntAfterSleep >= 1 &&
                ComUpdate.Instance.CntAfterSleep <= 30 ){
                if( ComAlart.ChkWindowDisp() ){
                    // ポーズ表示中
                    ComAlart.SetButtonGrayOut( ComAlart.eButton.DECIDE, true );
                }
            } else if( ComUpdate.Instance.CntAfterSleep > 30 ){
                if( ComAlart.ChkWindowDisp() ){
                    // ポーズ表示中
                    ComAlart.SetButtonGrayOut( ComAlart.eButton.DECIDE, false );
                }
            }
            // After the dialog closes, the pressed button decides what happens. Resume finishes
            // the pause, retire asks for confirmation, and anything else also finishes.
            if( !ComAlart.ChkWindowDisp() ){
                switch( ComAlart.GetInputButton() ){
                case ComAlart.eButton.DECIDE:
                    m_PauseStep = ePauseStep.FINISH;
                    break;
                case ComAlart.eButton.CANCEL:
                    m_PauseStep = ePauseStep.INIT2;
                    break;
                default:
                    m_PauseStep = ePauseStep.FINISH;
                    break;
                }
            } else if( m_CntBattleFinAfters > 0 ||
                       m_Calc.GameState == BattleCalc.EStateType.WIN ) {
                // バトル終了時にアラートを閉じるためにステップを移行する
                ComAlart.SetWindowClose();
                // ContBattleMain leaves the battle only when m_PauseStep is back at INIT_START.
                // Closing the dialog and finishing the pause here lets the end sequence go on.
                m_PauseStep = ePauseStep.FINISH;
            }
            break;
        case ePauseStep.INIT2:

            if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ) {
                ComAlart.SetNormalSMWindowYesNo( 1489 );
            } else {
                ComAlart.SetNormalSMWindowYesNo( 841 );         // ゲーム終了しますか？
            }
            ComAlart.SetHeaderText( 856 );
            m_PauseStep = ePauseStep.WAIT2;
            break;
        case ePauseStep.WAIT2:
            // With no button, or any other button, this keeps waiting.
            switch( ComAlart.GetInputButton() ){
            case ComAlart.eButton.DECIDE:
                m_PauseStep = ePauseStep.RETIRE;
                break;
            case ComAlart.eButton.CANCEL:
                m_PauseStep = ePauseStep.FINISH;
                break;
            }
            break;
        // Clears the pause and both auto flags and returns the machine to INIT_START, which is the
        // state ContBattleMain waits for before leaving the battle.
        case ePauseStep.FINISH:
            m_PauseFg = false;

            m_AutoFg = false;
            m_SpeedAutoFg = false;
            m_PauseStep = BattleMain.ePauseStep.INIT_START;
            m_CntPause = 0;
            break;
        // m_PauseFg stays true, so CONT_END_ALL is requested again each frame until ContMain
        // applies it.
        case ePauseStep.RETIRE:
            SetMainStepReq( eMainStep.CONT_END_ALL );
            break;
        }
    }

    /// <summary>
    /// On the first frame it resets the result, pause and auto flags and fades in if needed. Every
    /// frame it then runs the calc update, runs the pause machine while paused, and runs the end
    /// sequence once a result is set.
    /// </summary>
    private void ContBattleMain()
    {
        if( m_CntMainStep == 0 ){
            if( m_BackGroundLoadFg ){  // 念の為一旦削除しとく
                m_Disp2D.InitDataClear();
            }

            m_BattleResult = -1;
            m_CntBattleFinAfters = 0;
            m_PauseFg = false;

            m_AutoFg = false;
            m_SpeedAutoFg = false;

            // Fades in only when the screen is still faded out, as it is after the result phase's
            // fade.
            if( Fader.ChkFadeOut() ){
                Fader.StartFadeIn();
            }
        }

        m_Calc.DoUpdate();

        if( m_PauseFg ){
            ContPauseMain();
        }

        // m_CntBattleFinAfters becomes 1 on the first frame after the result is set. With a max
        // step of 1 the fade-out starts on that frame, and the step ends once the fade has
        // finished.
        if( m_BattleResult >= 0 ){
            m_CntBattleFinAfters ++;
            // m_PauseStep 0 is INIT_START, so the step does not change while a pause dialog is
            // still in progress.
            if( ContBattleFinAfter( m_CntBattleFinAfters, 1 ) &&
                m_PauseStep == 0 ){
              
                // Game speed goes back to normal before leaving the battle step.
                ComUpdate.Instance.SetDeltaTimeSpeed( 1.0f );
                // Tutorial battles skip both result steps and exit directly. Other battles go on
                // to CONT_DIR_RESULT1.
                if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ){
                    SetMainStepReq( eMainStep.CONT_END_ALL );
                } else {
                    SetMainStepAdd();
                }
            }
        }
    }

    /// <summary>
    /// Returns true once the end fade-out has finished. Outside tutorials the fade starts when
    /// a_step equals a_maxstep. For a_maxstep 1, step 1 starts the fade, steps 2 and later poll it,
    /// and any step below a_maxstep only returns false.
    /// </summary>
    private bool ContBattleFinAfter( int a_step, int a_maxstep )
    {
        // チュートリアルのみ
        if( ComBattle.BattleType == ComBattle.eBattleType.TUTORIAL ){
            // In tutorials the frame count is ignored; a touch starts a fade-out with 2.0f passed
            // to the fader.
            if( GameInput.ChkTouchStart() ){
                Fader.StartFadeOut( 2.0f );
            }
            if( Fader.ChkFadeOut() ){
                return true;
            }
            return false;
        }

        if( a_step == a_maxstep ){
            Fader.StartFadeOut();
        } else if( a_step > a_maxstep ){
            if( Fader.ChkFadeOut() ){
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Any result of 0 or above starts ContBattleMain's end sequence on its next frame, and -1 is
    /// the running state.
    /// </summary>
    public void SetBattleEndReq( int result )
    {
        m_BattleResult = result;
    }

    /// <summary>
    /// Passes the winning union id to the calc.
    /// </summary>
    public void SetWinnerUnionId( long unionId )
    {
        m_Calc.SetWinnerUnionId( unionId );
    }

    /// <summary>
    /// Lasts one frame, then advances to CONT_BATTLE_MAIN.
    /// </summary>
    private void ContDirIntro()
    {
        SetMainStepAdd();
    }

    /// <summary>
    /// Passes the winner and the seconds to the display and keeps the seconds for BattleSecond.
    /// </summary>
    public void SetResultData( int win_team, int sec )
    {
        m_Disp2D.SetResultData( win_team, sec );
        m_BattleSecond = sec;
    }

    /// <summary>
    /// Builds a description for treasure row data_no (0 to TREASURE_DATA_MAX - 1) and returns null
    /// when that row's TERMS is 0. The message number is 881 + TERMS - 29, so TERMS 30 gives 882.
    /// PARAM becomes the message's parameter as a player message, weapon name, character name or
    /// plain number, depending on TERMS.
    /// </summary>
    public string GetTreasureExplane( int data_no )
    {
        string exp = null;
        
        if( m_TresureData[data_no][(int)eTresureDataItem.TERMS] == 0 ){
            return null;
        }
        
        string param;
        int terms = m_TresureData[data_no][(int)eTresureDataItem.TERMS];
        int prm = m_TresureData[data_no][(int)eTresureDataItem.PARAM];
        int message_id = 881 + m_TresureData[data_no][(int)eTresureDataItem.TERMS] - 29;
        // When TERMS is 47, PARAM indexes this seven-entry table and must be 0 to 6.
        int[] player_msgid = new int[]{ 21,22,23,24,21,25,21 };
        if( terms == 47 ){
            param = ComMessage.GetText( player_msgid[prm] );
        } else if( terms == 48 ){
            // When TERMS is 48 or 49, PARAM is a weapon id or character id looked up in the
            // parameter tables.
            param = ParamCommon.GetWeaponFromWeaponId( prm ).GetName();
        } else if( terms == 49 ){
            param = ParamCommon.GetCharaFromCharaId( prm ).GetName();
        } else {
            param = prm.ToString();
        }
        
        exp = ComMessage.GetText( message_id, param );
        
        return exp;
    }

    /// <summary>
    /// Runs the result sub-steps in order. There are two one-frame setup steps, then the result
    /// request, then the tutorial, sortie point and item-list requests, each waiting for its
    /// request to finish. On the main step's first frame the sub-step is forced to INIT_START and
    /// memory is collected.
    /// </summary>
    private void ContDirResult1()
    {
        if( m_CntMainStep == 0 ){
            m_ResultStep = eResultStep.INIT_START;
            ComUser.OwnerCharaLoadFg = false;

            UnityTool.GC_Collect( this.GetType().FullName, true );
        }
        // Same pattern as the main step. Each sub-step's first frame sees a count of 0, and the
        // access methods use that to send their request only once.
        if( m_ResultStep != m_ResultStepReq ){ m_ResultStep = m_ResultStepReq; m_CntResultStep = -1; }
        Utility.AddCount( ref m_CntResultStep, 1 );

        switch( m_ResultStep ){
        case eResultStep.INIT_START:
            m_ResultStepReq = eResultStep.LOAD_TEXTURE;
            break;
        case eResultStep.LOAD_TEXTURE:
            m_ResultStepReq = eResultStep.ACCESS_RESULT;
            break;
        case eResultStep.ACCESS_RESULT:							// サーバアクセス
            ContDirResult1Sub1();
            break;
        case eResultStep.ACCESS_TUTORIAL:
            if( ContAccessTutorial() ){
                m_ResultStepReq = eResultStep.ACCESS_STAMINA;
            }
            break;
        case eResultStep.ACCESS_STAMINA:
            if( ContAccessSortiePoint() ){
                m_ResultStepReq = eResultStep.ACCESS_ITEM_LIST;
            }
            break;
        case eResultStep.ACCESS_ITEM_LIST:
            if( ContAccessItemList() ){
                m_ResultStepReq = eResultStep.FINISH;
            }
            break;
        case eResultStep.FINISH:
            // FINISH waits until this main step has run for AppEnv.GetFrameRate() frames, for
            // example 30 frames at a rate of 30. The request goes back to INIT_START so the next
            // result phase starts cleanly.
            if( m_CntMainStep >= (int)( AppEnv.GetFrameRate() * 1 ) ){
                // BattleEndの寿命を非表示前フレームを待ってる
                m_ResultStepReq = eResultStep.INIT_START;
                SetMainStepAdd();
            }
            break;
        }

    }

    /// <summary>
    /// Deletes and clears every unit except two kinds of side-A unit: the one whose player finished
    /// the battle and, when finishUnitId is negative, the leader. Units on any other side are
    /// deleted.
    /// </summary>
    public void ContBeforeResultRelease()
    {
        // postbattleエフェクトにつなげる必要があるキャラだけ残しておく
        {
            for( int i=0; i<m_Calc.unitInfo.Length; i++ ){
                if( m_Calc.unitInfo[i] == null ){ continue; }
                if( m_Calc.unitInfo[i].side == eTeamSide.SIDE_A ){
                    BattleUnitInfo unitInfo = m_Calc.GetUnitInfo(i);
                    if (unitInfo != null)
                    {
                        PlayerDataInfo playerData = m_Calc.GetPlayerData(unitInfo.id);
                        // For example, finishUnitId 5 keeps the side-A unit whose player unitId is
                        // 5, and finishUnitId -1 keeps the side-A leader instead.
                        if (playerData != null && ((m_Calc.finishUnitId == playerData.unitId) || (m_Calc.finishUnitId < 0 && playerData.readerFlag))) { continue; }
                    }
                }
                m_Calc.unitInfo[i].Delete();
                m_Calc.unitInfo[i] = null;
            }
        }

        UnityTool.GC_Collect( this.GetType().FullName, false );
    }

    /// <summary>
    /// Solo-quest, corps and arena battles send the result request on the first frame and run the
    /// result direction every frame while waiting. Success moves to ACCESS_TUTORIAL, and a failure
    /// or error opens the error page. Other battles have no server result; they run one frame of
    /// direction and go straight to FINISH.
    /// </summary>
    private void ContDirResult1Sub1()
    {
        if( ComBattle.SoloType != ComBattle.eSoloType.NONE ||
            ComBattle.BattleType == ComBattle.eBattleType.CORPS ||
            ComBattle.BattleType == ComBattle.eBattleType.ARENA ) {
            if( m_CntResultStep == 0 ){
                m_Calc.SetDirResult();
                m_NetResult.Request();
            }
            if( m_Calc != null ){
				if( m_Calc.DirScene != null )
				{
                	m_Calc.DirScene.ContBattleResultMain( false );
            	}
			}
            if( m_NetResult.ChkSuccess() ){
                m_ResultStepReq = eResultStep.ACCESS_TUTORIAL;
            } else if( m_NetResult.ChkFailed() ){
                SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetResult.ResultCode, m_NetResult.ErrorMessage, true );
            } else if( m_NetResult.ChkError() ){
                SceneGame.SetErrorPage( eErrorType.ERROR_CODE, m_NetResult.ResultCode, m_NetResult.ErrorMessage, true );
            }
        } else {
            if( m_CntResultStep == 0 ){
                m_Calc.SetDirResult();
            }
            // 演出シーケンス直

            m_Calc.DirScene.ContBattleResultMain( false );
            m_ResultStepReq = eResultStep.FINISH;

        }
    }

    /// <summary>
    /// Returns true when the sub-step can move on. It picks at most one tutorial to report: the
    /// first of basic, boss, corps and arena that is not yet cleared and matches the current quest
    /// or battle type. If there is none it returns on the first frame. Otherwise it sends one
    /// request and returns true when that request ends, marking the tutorial cleared only on
    /// success.
    /// </summary>
    private bool ContAccessTutorial()
    {
        int tutoId = -1;

        // アトラクトモードでは行わない
        if( ComBattle.BattleType == ComBattle.eBattleType.PARAM_TEST ){
            return true;
        }

        // 勝利時のみチュートリアルの終了とする
        if( m_BattleResult == 2 &&
            ComBattle.BattleType != ComBattle.eBattleType.CORPS ){
            // A result of 2 outside corps battles reports no tutorial.
            return true;
        }

        // The chain is ordered, so a later tutorial is considered only once the earlier ones are
        // cleared. For example, quest 1001010 reports nothing while BASIC is still uncleared.
        if( !ComTutorial.ChkTutoId( (int)TutoDef.eTutoId.BASIC ) ){			// 基本チュートリアル
            if( ComBattle.QuestNo == 1001001 ){
                tutoId = (int)TutoDef.eTutoId.BASIC;
            }
        } else if( !ComTutorial.ChkTutoId( (int)TutoDef.eTutoId.BOSS ) ){		// ボスチュートリアル
            if( ComBattle.QuestNo == 1001010 ){
                tutoId = (int)TutoDef.eTutoId.BOSS;
            }
        } else if( ComBattle.BattleType == ComBattle.eBattleType.CORPS ){		// 巨神兵
            if( !ComTutorial.ChkTutoId( (int)TutoDef.eTutoId.BOSS_BATTLE2 ) ){
                // While this corps tutorial is uncleared, the result type is forced to LOSE.
                ComBattle.ResultType = ComBattle.eResultType.LOSE;
                tutoId = (int)TutoDef.eTutoId.BOSS_BATTLE2;
            } else if( !ComTutorial.ChkTutoId( (int)TutoDef.eTutoId.BOSS_SUCCESS ) &&
                       m_BattleResult == (int)Define.eAppResult.SCREEN_WIN ){
                tutoId = (int)TutoDef.eTutoId.BOSS_SUCCESS;
            }

        } else if( !ComTutorial.ChkTutoId( (int)TutoDef.eTutoId.ARENA ) ){		// アリーナチュートリアル
            if( ComBattle.QuestNo == 1002005 ){
                tutoId = (int)TutoDef.eTutoId.ARENA;
            }
        }

        // tutoId is recomputed every frame, but the request is sent only on the sub-step's first
        // frame.
        if( m_CntResultStep == 0 ){
            if( tutoId < 0 ){ return true; }

            m_NetSetTutorialList.Request( tutoId );
        }
        if( m_NetSetTutorialList.ChkSuccess() ){
            ComTutorial.SetTutoClearFg( tutoId, 1 );
            return true;
        } else if( m_NetSetTutorialList.ChkFailed() ) {
            return true;
        } else if( m_NetSetTutorialList.ChkError() ) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the sortie point refresh is done or not needed. m_SortiePointStep gates
    /// the request, so repeated calls from ContDirResult2 send it once. On success, failure or
    /// error it goes back to 0, which allows the next refresh.
    /// </summary>
    private bool ContAccessSortiePoint()
    {
        // アトラクトモードでは行わない
        if( ComBattle.BattleType == ComBattle.eBattleType.PARAM_TEST )
        {
            return true;
        }

        // 0 means no request is in flight, so one is sent and the step becomes 1.
        if( m_SortiePointStep == 0 ){
            m_NetGetSortiePoint.Request();
            m_SortiePointStep ++;
        }
        if( m_NetGetSortiePoint.ChkSuccess() ){
            m_SortiePointStep = 0;
            return true;
        }
        if( m_NetGetSortiePoint.ChkFailed() ){
            m_SortiePointStep = 0;
            return true;
        }
        if( m_NetGetSortiePoint.ChkError() ){
            m_SortiePointStep = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sends the item-list request on the sub-step's first frame and returns true once it reports
    /// success, failure or error.
    /// </summary>
    private bool ContAccessItemList()
    {
        // アトラクトモードでは行わない
        if( ComBattle.BattleType == ComBattle.eBattleType.PARAM_TEST )
        {
            return true;
        }

        if( m_CntResultStep == 0 ){
            m_NetGetItemList.Request();
        }
        if( m_NetGetItemList.ChkSuccess() ){
            return true;
        }
        if( m_NetGetItemList.ChkFailed() ){
            return true;
        }
        if( m_NetGetItemList.ChkError() ){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Phase 0 refreshes sortie points when needed and runs the result screen until it reports
    /// done. Phase 1 fades out and then picks continue, retry or exit from the result-screen flags.
    /// </summary>
    private void ContDirResult2()
    {
        if( m_CntMainStep == 0 ){
            m_ResultStepSub = 0;
            m_ResultEndReq = false;
        }

        if( m_ResultStepSub == 0 ){
            {
                bool sortiePointAccess = false;
                // A request still in flight has to be polled until it completes.
                if( m_SortiePointStep != 0 ){
                    sortiePointAccess = true;
                }
                // A refresh also starts when points are below the maximum and the recovery time
                // has run out.
                if( ComUser.SortieQuestPointRest < ComUser.SortieQuestPointMax ){
                    if( ComUser.GetSortieQuestPointAddRestTime() <= 0 ){
                        sortiePointAccess = true;
                    }
                }
                if( sortiePointAccess == true ){
                    ContAccessSortiePoint();
                }
            }

            // The result screen is held while a sortie point request is pending.
            // ContBattleResultMain returns true once the screen is finished.
            if( m_SortiePointStep == 0 ){
                bool changeFg = m_Calc.DirScene.ContBattleResultMain( m_ResultEndReq );
                if( changeFg ){
                    m_ResultStepSub ++;
                }
            }
        } else if( m_ResultStepSub == 1 ){
            // StartFadeOut is called on each frame of this phase until the fade reports finished.
            Fader.StartFadeOut();
            if( Fader.ChkFadeOut() ){
                // Continue is checked before retry; if neither is set, the battle ends.
                if( m_ResultContinueReq ){
                    m_ContinueNum ++;
                    SetMainStepReq( eMainStep.INIT_CONTINUE );
                } else if( m_ResultRetryReq ){
                    // An arena retry goes to the next-match path and does not raise m_RetryNum.
                    if (ComBattle.BattleType == ComBattle.eBattleType.ARENA) {
                        SetMainStepReq(eMainStep.CONT_ARENA_RELEASE);
                    } else { 
                        m_RetryNum ++;
                        SetMainStepReq( eMainStep.INIT_RETRY );
                    }
                    // Either kind of retry resets the continue count for the new attempt.
                    m_ContinueNum = 0;
                } else {
                    SetMainStepReq( eMainStep.CONT_END_ALL );
                }
            }
        }
    }

    /// <summary>
    /// Fades in on the first frame if the screen is faded out. Once ResultEndReq becomes true, it
    /// exits through CONT_END_ALL.
    /// </summary>
    private void ContErrorMain()
    {
        if( m_CntMainStep == 0 ){
            m_ResultEndReq = false;
            if( Fader.ChkFadeOut() ){
                Fader.StartFadeIn();
            }
        }

        if( m_ResultEndReq ){
            SetMainStepReq( eMainStep.CONT_END_ALL );
        }
    }

    /// <summary>
    /// Shows the message ContStartAccess chose, with an OK button. Only OK leaves, through
    /// CONT_END_ALL.
    /// </summary>
    private void ContStartError()
    {
        if( m_CntMainStep == 0 ){
            m_DispLoading.SetFinish();
            ComAlart.SetNormalSWindowOk( m_StartErrorMsgNo );
            if( Fader.ChkFadeOut() ){
                Fader.StartFadeIn();
            }
        }

        ComAlart.eButton a = ComAlart.GetInputButton();

        switch( a )
        {
            case ComAlart.eButton.OK:
                SetMainStepReq( eMainStep.CONT_END_ALL );
                break;
        }
    }

    /// <summary>
    /// Finds the object named "Main Camera", which must exist, and turns off its depth-of-field
    /// component if it has one. It then moves the background model to layer 13 and sets the camera
    /// to clear only depth.
    /// </summary>
    public void SetOrderBg2DModel()
    {
        GameObject gameObj;
            
        DepthOfField34 dof =null;
        
        gameObj = GameObject.Find( "Main Camera" );
        dof = gameObj.GetComponent<DepthOfField34>();
        if( dof != null ){
            dof.enabled = false;
        }
        
        m_Calc.BgModel.BgModel.Layer = 13;
        gameObj.GetComponent<Camera>().clearFlags = CameraClearFlags.Depth;
    }

    /// <summary>
    /// Undoes SetOrderBg2DModel: it turns depth of field back on, puts the background model on
    /// layer 16 and restores skybox clearing.
    /// </summary>
    public void SetOrder2DBgModel()
    {
        GameObject gameObj;
        DepthOfField34 dof =null;
        
        gameObj = GameObject.Find( "Main Camera" );
        dof = gameObj.GetComponent<DepthOfField34>();
        if( dof != null ){
            dof.enabled = true;
        }

        m_Calc.BgModel.BgModel.Layer = 16;
        gameObj.GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
    }

    public void OnDebugGUI()
    {

    }
}
