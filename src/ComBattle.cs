/*
 * Holds static battle settings and results that are passed between the village and battle sides,
 * grouped by battle type. The static constructor calls Reset, so the arrays and defaults are ready
 * before first use. Reset returns most fields to their defaults but leaves some as they are: the
 * arena list values, the loaded resources, m_InitFg, BattleBgmNo, FieldNo, WinCondition, RaneNum,
 * the corps values other than the two find flags, and RoomId, TeamNo and UnionBattleTime.
 * SetReserveUserData and SetReserveUserDataClear manage the helper player's fields.
 */
using UnityEngine;

/// <summary>
/// 村とバトルの間で受け渡すバトル情報(静的)
/// </summary>
public static class ComBattle
{
	/// <summary>
	/// Reset never touches this flag.
	/// </summary>
	public static bool m_InitFg;

	public enum eBattleType
	{
		SOLO = 0,		// ソロクエスト
		UNION,			// ユニオンバトル
		CORPS,			// 巨神兵(レイド)
		ARENA,			// アリーナ
		TUTORIAL,		// 導入チュートリアル
		TUTORIAL2,		// クエスト内チュートリアル
		ORG_PLAY,		// 育成
		PARAM_TEST,		// アトラクト
		VIEWER,			// モデルビューア
	}

	// VillageSoloMain.eQuestType と同じ並び
	public enum eSoloType
	{
		NONE = 0,
		STORY,			// ストーリー小隊
		CHARA,			// キャラ小隊
		MANAGE,			// ウエポンマネージ小隊
		PERIOD,			// 期間限定モード
		GUERRILLA,		// ゲリラ小隊
	}

	// 0 が勝利(村側は (int)ResultType == 0 で勝利を判定する)
	public enum eResultType
	{
		WIN = 0,
		LOSE,
		DRAW,
		NONE,
	}

	// 道中ボス(レイド)の発見状態
	public enum eCorpsBattleType
	{
		NONE = 0,
		INIT_RAID,		// 新規発見
	}

	// 助っ人の種別(予備兵リストの unitType: 0個人 1フレンド 2ユニオン 3フレンド+ユニオン)
	public enum eFriendType
	{
		/// <summary>
		/// Used as a bit mask on unitType. For example, 3 &amp; 1 gives FRIEND, and 2 &amp; 1 gives
		/// 0, which becomes UN_REQUEST.
		/// </summary>
		FRIEND = 1,
	}

	public enum eFriendStatus
	{
		UN_REQUEST = 0,	// 未申請
		FRIEND = 1,		// フレンド
		SEND = 4,		// 申請送信中
		RESERVE = 5,	// 申請受信中(番号は UserData.eFriendStatus と同じ)
	}

	// アリーナのレギュレーション(BattleRegulation の番号)
	public enum eArenaRegType
	{
		NONE = 0,
		NO_ACT_SKILL_USE = 30,			// Actスキル禁止
		NO_HUMAN_KILLER_SKILL_USE = 31,	// 追加効果(対人)スキル禁止
		NO_PASS_SKILL_USE = 32,			// Passスキル禁止
	}

	public const int ARENA_REG_NUM = 3;			// レギュレーション数
	/// <summary>
	/// Sets the length of ArenaEnSupportPrm.
	/// </summary>
	public const int ARENA_SUPPORT_PRM_NUM = 8;	// 敵サポートパラメータ数(HP,攻,防,回復,対人,対竜,対獣,対虫)

	// バトル種別
	public static eBattleType BattleType = eBattleType.SOLO;
	public static eSoloType SoloType = eSoloType.NONE;
	public static eResultType ResultType = eResultType.NONE;

	// クエスト
	public static int QuestNo = -1;
	public static long QuestId = -1;
	/// <summary>
	/// Reset sets this back to 1, not -1.
	/// </summary>
	public static int QuestLotId = 1;				// ドロップテーブル
	public static int QuestStaminaItemId = -1;		// 消費アイテム(-1:スタミナ消費)
	public static int QuestStaminaNeed;				// 消費量
	public static long TimeLeft = -1;				// イベント終了日時
	public static int BattleBgmNo;
	public static int FieldNo;
	public static int WinCondition;
	public static int RaneNum = 2;
	public static bool SoloClearFg;
	public static bool AfterDramaFg;
	public static bool BossDirFg;

	// 初回クリア報酬(-1:なし)
	public static int FirstRewardKind = -1;
	public static int FirstRewardValue = -1;
	public static int FirstRewardCount = -1;

	// 撃破報酬 [BattleDefine.eRewardClearNum][BattleDefine.eCompDropItemState]
	public static int[,] CompDropItemNo = new int[(int)BattleDefine.eRewardClearNum.NUM, 3];
	// コンプリート報酬 [種別,値]
	public static int[] CompRewardItemNo = new int[2];

	// ボムドラ
	public static int BomdraSkillId = -1;
	/// <summary>
	/// Reset sets the level back to 1.
	/// </summary>
	public static int BomdraSkillLevel = 1;
	public static int BomdraRestNum;
	public static int BomdraRestStartNum;

	// 巨神兵
	public static eCorpsBattleType FindRaidFg = eCorpsBattleType.NONE;
	public static bool FindRareRaidFg;
	public static int CorpsQuestType;
	public static long CorpsRaidDtlId;
	/// <summary>
	/// Reset leaves the corps HP and damage values alone, so they keep the last battle's numbers
	/// until they are set again.
	/// </summary>
	public static int CorpsTotalHp;
	public static int CorpsStartHp;
	public static int CorpsDamage;

	// ユニオン
	public static long RoomId = -1;
	public static int TeamNo = -1;
	public static long UnionBattleTime = -1;

	// アリーナ
	public static int ArenaRankEventId = -1;
	public static long ArenaBattleId;
	public static int ArenaOrgaPageIndex = -1;
	public static int ArenaNextMatchNum;
	public static int ArenaNextMatchMax;			// アリーナ一覧で設定(Resetでは消さない)
	public static long ArenaEndDateTime;			// アリーナ一覧で設定(Resetでは消さない)
	/// <summary>
	/// The inner arrays are created by Reset, so they exist from the static constructor onward.
	/// </summary>
	public static int[][] ArenaRegList = new int[ARENA_REG_NUM][];	// [番号][種別,パラメータ]
	public static int[] ArenaEnSupportPrm = new int[ARENA_SUPPORT_PRM_NUM];

	// 助っ人
	public static string FriendName = string.Empty;
	public static long FriendUserId = -1;
	public static eFriendStatus FriendStatus = eFriendStatus.UN_REQUEST;

	// コンティニュー/リトライ
	public static int ContinueCount;
	public static int ContinueMagStone;
	public static int RetryNum;

	// チュートリアル
	public static bool TutoBattleReqFg;
	public static bool TutoBattleFg;
	public static bool TutoBattleClearFg;

	// ロード済みリソース
	public static bool MotionLoadFg;
	public static AnimationClip[] CamAnimClipList;

	/// <summary>
	/// Runs Reset so the jagged ArenaRegList rows exist before any access.
	/// </summary>
	static ComBattle()
	{
		Reset();
	}

	/// <summary>
	/// バトル情報の初期化(アリーナ一覧の情報とロード済みリソースは残す)
	/// </summary>
	public static void Reset()
	{
		BattleType = eBattleType.SOLO;
		SoloType = eSoloType.NONE;
		ResultType = eResultType.NONE;
		QuestNo = -1;
		QuestId = -1;
		QuestLotId = 1;
		QuestStaminaItemId = -1;
		QuestStaminaNeed = 0;
		TimeLeft = -1;
		SoloClearFg = false;
		AfterDramaFg = false;
		BossDirFg = false;
		FirstRewardKind = -1;
		FirstRewardValue = -1;
		FirstRewardCount = -1;
		// Every row returns to "no item": ITEM_ID -1, NUM 0 and rare flag 0.
		for( int i = 0; i < CompDropItemNo.GetLength(0); i++ ){
			CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.ITEM_ID] = -1;
			CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.NUM] = 0;
			CompDropItemNo[i, (int)BattleDefine.eCompDropItemState.RARE_BOSS_FG] = 0;
		}
		// Both the kind slot and the value slot use -1 for "none".
		CompRewardItemNo[0] = -1;
		CompRewardItemNo[1] = -1;
		BomdraSkillId = -1;
		BomdraSkillLevel = 1;
		BomdraRestNum = 0;
		BomdraRestStartNum = 0;
		FindRaidFg = eCorpsBattleType.NONE;
		FindRareRaidFg = false;
		ArenaRankEventId = -1;
		ArenaBattleId = 0;
		ArenaOrgaPageIndex = -1;
		ArenaNextMatchNum = 0;
		// New zeroed rows replace the old ones, so a caller still holding an old row keeps its old
		// values.
		for( int i = 0; i < ArenaRegList.Length; i++ ){
			ArenaRegList[i] = new int[2];
		}
		for( int i = 0; i < ArenaEnSupportPrm.Length; i++ ){
			ArenaEnSupportPrm[i] = 0;
		}
		// The helper player's data is cleared along with everything else.
		SetReserveUserDataClear();
		ContinueCount = 0;
		ContinueMagStone = 0;
		RetryNum = 0;
		TutoBattleReqFg = false;
		TutoBattleFg = false;
		TutoBattleClearFg = false;
	}

	/// <summary>
	/// 助っ人の設定(フレンドなら申請不要)
	/// </summary>
	public static void SetReserveUserData( eFriendType type, string name, long user_id, int level )
	{
		FriendName = name;
		FriendUserId = user_id;
		// Any type whose FRIEND bit is set skips the request state.
		FriendStatus = ( ( (int)type & (int)eFriendType.FRIEND ) != 0 ) ? eFriendStatus.FRIEND : eFriendStatus.UN_REQUEST;
	}

	public static void SetReserveUserDataClear()
	{
		FriendName = string.Empty;
		FriendUserId = -1;
		FriendStatus = eFriendStatus.UN_REQUEST;
	}

	/// <summary>
	/// クエストの消費アイテムの所持数
	/// </summary>
	public static int GetQuestNeedItemRest()
	{
		// Looks up the holding count for whichever item is currently stored as the quest's
		// consumable.
		return ComUser.GetItemNum( QuestStaminaItemId );
	}
}
