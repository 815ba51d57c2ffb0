/// <summary>
/// Plain settings holder for one battle; fields are read and written directly, with no validation
/// here.
/// </summary>
public class BattleDataInfo {
	public long unionBattleNo;// ユニオンバトルナンバー
	public int maxTurn; // ゲーム（バトル）の最大ターン数
	public long startTime; //システム戦の開始時刻
	public int loopStartTime; //システム戦のループ開始時刻
	public int loopTime; // システム戦のループの長さ
	public int playerSkill_id; // システム戦マリー、美由紀のスキル
	public int playerSkill_lv; // システム戦マリー、美由紀のスキルレベル
	public int reidBossDamage;	//レイドボスに与えたダメージ
	public int raidBossTotalHp;	//レイドボスの最大HP
	public int raidBossRestHp;	//レイドボスの残りHP	//表示用
	public string arenaEnemyName; //アリーナ対戦で戦う相手のユーザ名	//バトルシーン終了まで有効	
	/// <summary>
	/// Two entries, paired index by index with imperialHpMax.
	/// </summary>
	public int[] imperialHp = new int[2]; // 怨獣1の内部管理 HP
	public int[] imperialHpMax = new int[2]; // 怨獣1のHPMAX
	/// <summary>
	/// Parallel to killEnemyUnitNum by index, so both arrays must be updated together; each holds
	/// at most 20 entries.
	/// </summary>
	public long[] killEnemyUnitId = new long[20]; // 倒された敵ユニットのIDの最大20
	public int[] killEnemyUnitNum = new int[20]; // 倒された敵ユニットのIDの人数最大20	killEnemyUnitIdのインデックスに対応しているので、killEnemyUnitIdと一緒に処理を
	
	/// <summary>
	/// One entry per team side; -1 means no leader unit has been assigned.
	/// </summary>
	public int[] leaderUnitNo = new int[]{-1,-1}; // 通常は城なので城ユニットの番号
	public int friendUnitNo = -1; // ダミー
	public int gameTime = 300; // ゲームスタートの時秒数
	public int loopNum = -1; // 0周目1周目
	public int fieldWidth = 10000; // 戦場幅
	public int initCost = 50; // 初期コスト
	public int maxCost = 50; // 最大コスト
	
	// 属性の比重増加用（滞在効果）
	public float facilitySyokuAdd = 1.0f;
}
