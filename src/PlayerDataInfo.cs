/// <summary>
/// Setup for one unit as placed in battle; -1 in an id field means unset.
/// </summary>
public class PlayerDataInfo 
{
	public eTeamSide side; // プレイヤーかデータコネクションか
	/// <summary>
	/// Stays -1 until the unit is placed in unitList.
	/// </summary>
	public int unitPos = -1; // unitListへのインデックス
	
	public long userId =-1; // プレイヤー自身のユーザID
	public long unionId; // プレイヤーが所属しているユニオンのID
	
	public long unitId = -1;
	/// <summary>
	/// Stays -1 when the unit has no parent unit.
	/// </summary>
	public long parentUnitId =-1; // 母体ユニットID 例：ハーデスデッドマン
	public long weaponUserId =-1; // 振り回して使ってるユーザ
	public int charId = -1;
	public int charLevel =-1;
	public int weaponId = -1; // 武器ID　初音のフルートとか
	
	public eBattleRane raneNo; // ユニットのレーン
	public bool autoFlag;	//オートモード        
	
	public int xPos; // その場に作成する時の位置
	/// <summary>
	/// False means the battle must not start yet.
	/// </summary>
	public bool readyFlag; // 開戦して良いかどうか[０:まだ開戦しない]１：開戦して良い
	
	
	/// <summary>
	/// 0 is melee, 1 is ranged, 2 is magic, per the field's own note.
	/// </summary>
	public EWeaponKind kind; // ユニットの攻撃属性(EWeaponKind) 0近距離１遠距離２魔法
	
	public ECharaKind charaKind = ECharaKind.MAN; // ユニットの種類
	
	// ステータス
	public int life; // ユニットの体力
	public int atk; // ユニットの攻撃力
	public int def; // ユニットの防御
	public int magRec; // 魔法防御
	public int weight; // ユニットの体重
	public int moveSpeed; // ユニットの移動スピード
	public int atkSpeed; // ユニットの攻撃スピード
	public int atkRange; // ユニットの攻撃範囲
	public int knockBack; // ノックバック率の補正
	public int sallyCost; // 出撃コスト
	
	public bool readerFlag; // 名前表示エリアに表示する場合1(フラグの名前)
	// ユニットの使用スキル 0は複合スキル１〜３は通常スキル :sienバフ
	public int skill0_id;
	public int skill0_lv;
	
	public int skill1_id;
	public int skill1_lv;
	
	public int skill2_id;
	public int skill2_lv;
	
	public int skill3_id;
	public int skill3_lv;
	
	public int elemental; // ユニットの属性石の属性
	
	public int dropItemKind = -1; // ユニット依存のドロップ物種類。定義はangelHeart/AngelConstant.csに
	public int dropItemValue =-1; // ↑のアイテムの値
	
	public bool bossFlag; // 怨獣を倒すとゲームクリア
	public int corpsFlag; // 戦闘パーティ番号
	
	/// <summary>
	/// Valid values run from 1 to 7.
	/// </summary>
	public int formationId; // フォーメンション番号 1~7まで
	
	/// <summary>
	/// triggerParam and triggerTime are read together with this value when deciding whether the
	/// unit appears.
	/// </summary>
	public int triggerTerms; // 出現条件設定
	public int triggerParam; // ↑に使う数値
	public int triggerTime; // ↑に使う数値２
	
	public int dropItemId; // ドロップアイテムID
	
	public bool supporter; // 出撃不可モード or 援護モード (0:出撃不可 1:援護モード )
	
	/// <summary>
	/// Pairs with skill4_notuse, like the other skill slots.
	/// </summary>
	public int skill4_id; // ユニットの使用スキル4追加
	public int skill4_lv;
	
	// 【キャライベント専用】バトル中にスキルの発動のロックをする事ができる
	public int skill0_notuse; // 0：スキル使用していいよ  1：ユニットマネージャーに登録した後はユニットは攻撃しない 
	                                // 2：ユニットマネージャー登録したときは既にバトルでスキル使用不可
	public int skill1_notuse;
	/// <summary>
	/// Same codes as skill0_notuse: 0 allows skills, 1 stops attacking after manager registration,
	/// 2 means skills are already locked at registration.
	/// </summary>
	public int skill2_notuse;
	public int skill3_notuse;
	public int skill4_notuse;
	
	public int charaWepSkillLevel; // キャラ武器スキルレベル
	public bool winTargetFlag; // 城をやっつけたときにクリアになるキャラクターかどうか
}
