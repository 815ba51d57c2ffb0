/*
 * Holds the state of one battle and drives it frame by frame. The constructor wires up the
 * parameter settings, the battle data holder, the camera, the staging controller with five UI
 * callbacks, and the staging scene controller. Public accessors expose the rest of the state to
 * the collaborating classes: units, player entries, touch positions, torch cost gauges for both
 * sides, per-side imperial HP, and sally and respawn data. DoUpdate is a state machine on m_state:
 * load and start states run once or until a tap or logo end, UPDATE runs the per-frame pipeline,
 * and WIN and END finish the battle. Delete releases components and unit models.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//==============================
//
//==============================
public partial class BattleCalc
{
	/// <summary>
	/// Set only by the constructor and cleared by Delete; DoUpdate reaches the 2D display and the
	/// continue count through it.
	/// </summary>
	BattleMain m_btlMain;					// バトルのメインクラス
	BattleDataInfo m_btlDataInfo;			// バトルのデータ
	/// <summary>
	/// DoUpdate reads m_btlPlayerInfo[i] with the same i as m_unitInfo[i], so this list must be at
	/// least as long as the unit array and in the same order.
	/// </summary>
	List<PlayerDataInfo> m_btlPlayerInfo;	// プレイヤー情報のインスタンス
	BattleParameterSetting m_btlParamSet;	// バトルのパラメータ設定インスタンス

	// コンポーネント達
	BattleData m_battleData;		// バトルデータ
	BattleCamera m_camera;			// カメラ
	BattleBgModel m_bgModel;		// 背景
	BattleEffect m_effect;			// エフェクト
	BattleMotion m_motion;			// モーション
	BattleSkill m_skill;			// スキル
	BattleTutoCont m_tuto;			// チュートリアル
	BattleDirCont m_dirCont;		// 演出
	BattleDirSceneCont m_dirScene;	// 演出シーンコントローラー
	BattleUnitInfo[] m_unitInfo;	// バトルキャラ達
	BattleAutoCalc m_autoCalc;		// 自動処理
	Camera m_mainCam;				// メインカメラ
	BattleTresure m_tresure;		// 宝箱
	BattleRegulation m_regulation;	// 行列


	//==============================
	// フェーズ
	//==============================
	/* 状態変数群 */

	EStateType m_state = EStateType.INIT;
	/// <summary>
	/// Starts at 1 and is read and written from outside through GameFrameNum.
	/// </summary>
	int m_gameFrameNum = 1;

	//==============================
	// 勝利演出まわり
	//==============================
	int m_winStep = 0;
	int m_winTime = 0;

	//==============================
	// フィールドの幅(MAX値)
	//==============================
	int m_field_max_width;

	//==============================
	// ゲーム経過秒
	//==============================
	public int m_gameSec;
	public int GameSec
	{
		get{ return m_gameSec; }
		set{ m_gameSec = value; }
	}

	//==============================
	// 戦況
	//==============================
	EWinType m_win = EWinType.NONE;
	/// <summary>
	/// Read-only here; SetWinnerUnionId is the setter for it in this code.
	/// </summary>
	public EWinType Win
	{
		get{ return m_win; }
	}

	//==============================
	// 残り時間
	//==============================
	int m_gameTime;					// 残り時間
	public int GameTime
	{
		get{ return m_gameTime; }
	}

	//==============================
	// コンストラクタ
	//==============================
	public BattleCalc( BattleMain btlMain )
	{
		m_btlMain = btlMain;
		// The parameter setting object gets both the main class and this instance, so it can read
		// and change battle state.
		m_btlParamSet = new BattleParameterSetting( btlMain, this );
		m_btlDataInfo = new BattleDataInfo();
		m_btlPlayerInfo = new List<PlayerDataInfo>();
		m_btlPlayerInfo.Clear();

		// The scene must contain an object named exactly "Main Camera" before construction,
		// because the result of the lookup is used without a null check.
		GameObject camObj = GameObject.Find( "Main Camera" );
		m_mainCam = camObj.GetComponent<UnityEngine.Camera>();

		// The camera must exist before BattleDirCont is built below, because that call reads
		// Camera.CamAnimCont through the Camera property.
		if( m_camera == null )
		{
			m_camera = new BattleCamera( this );
		}

		// 演出からのコールバック
		BattleDirCont.CallBack_BattleDirCont[] callBacks = new BattleDirCont.CallBack_BattleDirCont[5];
		callBacks[0] = new BattleDirCont.CallBack_BattleDirCont( CallBack_ViewResultUi_From_BattleDir );
		callBacks[1] = new BattleDirCont.CallBack_BattleDirCont( CallBack_ViewStartUi_From_BattleDir );
		callBacks[2] = new BattleDirCont.CallBack_BattleDirCont( CallBack_WaitStartUi_From_BattleDir );
		callBacks[3] = new BattleDirCont.CallBack_BattleDirCont( CallBack_OpenBossUi_From_BattleDir );
		callBacks[4] = new BattleDirCont.CallBack_BattleDirCont( CallBack_CloseBossUi_From_BattleDir );
		m_dirCont = new BattleDirCont( this, Camera.CamAnimCont, null, callBacks );
		// Built after m_dirCont because the scene controller takes it as an argument.
		m_dirScene = new BattleDirSceneCont( this, m_dirCont );
	}

	//==============================
	//
	// ＳＥＴ・ＧＥＴ処理まわり
	//
	//==============================
	//==============================
	// バトルのメインクラス
	//==============================
	public BattleMain btlMain
	{
		get{ return m_btlMain; }
	}

	//==============================
	// 通常ユニット情報
	//==============================
	public BattleUnitInfo[] unitInfo
	{
		get{ return m_unitInfo; }
	}
	public int unitLength
	{
		// Throws if m_unitInfo has not been assigned or has already been cleared by Delete.
		get{ return m_unitInfo.Length; }
	}

	//==============================
	// プレイヤー情報
	//==============================
	public List<PlayerDataInfo> btlPlayerInfo
	{
		get{
			return m_btlPlayerInfo;
		}
	}

	/// <summary>
	/// Takes a list index, not a unit id. It returns null for a null list or any index outside
	/// 0..Count-1, so -1 gives null. An int argument selects this overload; a long selects the id
	/// search below.
	/// </summary>
	public PlayerDataInfo GetPlayerData( int num )
	{
		if( m_btlPlayerInfo == null ){ return null; }
		if( ( 0 <= num ) && ( num < m_btlPlayerInfo.Count ) )
		{
			return m_btlPlayerInfo[num];
		}
		return null;
	}

	/// <summary>
	/// Linear search on unitId that returns the first match or null. It does not check the list for
	/// null.
	/// </summary>
	public PlayerDataInfo GetPlayerData( long id )
	{
		for( int i = 0; i < m_btlPlayerInfo.Count; i++ )
		{
			if( m_btlPlayerInfo[i].unitId == id )
			{
				return m_btlPlayerInfo[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Same search as the id overload, but it also reports the position through index, which is -1
	/// when no entry matches.
	/// </summary>
	public PlayerDataInfo GetPlayerDataWithIndex( long id, ref int index )
	{
		for( int i = 0; i < m_btlPlayerInfo.Count; i++ )
		{
			if( m_btlPlayerInfo[i].unitId == id )
			{
				index = i;
				return m_btlPlayerInfo[i];
			}
		}
		index = -1;
		return null;
	}

	//==============================
	// バトルパラメータ設定
	//==============================
	public BattleParameterSetting btlParamSet
	{
		get{
			return m_btlParamSet;
		}
	}

	//==============================
	public BattleData BattleData{ get{ return m_battleData; } }
	public BattleCamera	   Camera{ get{ return m_camera; } }
	public BattleBgModel    BgModel{ get{ return m_bgModel; } }
	public BattleEffect     Effect{ get{ return m_effect; } }
	public BattleMotion     Motion{ get{ return m_motion; } }
	public BattleSkill      Skill{ get{ return m_skill; } }
	public BattleTutoCont	Tuto{ get{ return m_tuto; } }
	public BattleDirCont	DirCont{ get{ return m_dirCont; } }
	public BattleDirSceneCont DirScene{ get{ return m_dirScene; } }
	public BattleAutoCalc	AutoCalc{ get{ return m_autoCalc; } }
	public BattleTresure	Tresure{ get{ return m_tresure; } }
	public BattleRegulation Regulation{ get{ return m_regulation; } }

	//==============================
	//==============================
	public BattleDataInfo	btlDataInfo{ get{ return m_btlDataInfo; } }

	//==============================
	// GameState取得
	//==============================
	public EStateType GameState
	{
		get{ return m_state; }
		set{ m_state = value; }
	}

	/// <summary>
	/// Looks up by unit id. The scan stops with null at the first null slot, so slots after it are
	/// never searched. Slots whose id is -1 count as empty and are skipped.
	/// </summary>
	public BattleUnitInfo GetUnitInfo( long unit )
	{
		for( int i = 0; i < m_unitInfo.Length; i++ )
		{
			if( m_unitInfo[i] == null ){ return null; }
			if( m_unitInfo[i].id == -1 ){ continue; }

			if(m_unitInfo[i].id == unit )
			{
				return m_unitInfo[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Looks up by array position. Only -1 is mapped to null; other out-of-range positions throw
	/// from the array access.
	/// </summary>
	public BattleUnitInfo GetUnitInfo( int unit )
	{
		if( unit == -1 ){ return null; }
		if( m_unitInfo[unit] == null ){ return null; }

		return m_unitInfo[unit];
	}

	public int GameFrameNum
	{
		get{ return m_gameFrameNum; }
		set{ m_gameFrameNum = value; }
	}

	//==============================
	// コンティニュー時フラグありかどうか
	//==============================
	public bool contBossFlag{ get{ return m_contBossFlag; } }

	/// <summary>
	/// DoUpdate reads this in UPDATE; while it is true, the paused branch does not move the camera.
	/// </summary>
	[SerializeField]bool m_contBossFlag = false;

	//==============================
	// ゲーム速度アップフラグ
	//==============================
	bool m_gameSpeedUpFlag = false;
	bool m_gameSpeedUpSwitch = false;
	public bool gameSpeedUpFlag
	{
		get{ return m_gameSpeedUpFlag; }
		set{ m_gameSpeedUpFlag = value; }
	}

	//==============================
	// ゲーム停止フラグ
	//==============================
	bool m_gameStopFlag = false;
	bool m_gameStopReqFlag = false;

	//==============================
	// 軍団タゲかどうか
	//==============================
	int m_corpsFlag = -1;
	/// <summary>
	/// -1 is the default; corpsFlag only reads it.
	/// </summary>
	public int corpsFlag{ get{ return m_corpsFlag; } }

	//==============================
	// レイドフラグ
	//==============================
	bool m_raidFlag = false;
	public bool raidFlag{ get{ return m_raidFlag; } }

	//==============================
	// アリーナフラグ
	//==============================
	bool m_arenaFlag = false;
	public bool arenaFlag{ get{ return m_arenaFlag; } }

	//==============================
	// フィールドの最大幅
	//==============================
	public int field_max_width{ get{ return m_field_max_width; } }

	//==============================
	// タッチ処理フラグ
	//==============================
	bool m_touchTriggerFlag = false;
	bool m_touchPressFlag = false;
	bool m_touchReleaseFlag = false;
	bool m_touchDouble = false;
	float m_pinchDelta = 0.0f;

	//==============================
	// タッチ取得
	//==============================
	public bool touchTriggerFlag{ get{ return m_touchTriggerFlag; } }
	public int	touchPressX		{ get{ return m_touchPressX; } }
	public int	touchPressY		{ get{ return m_touchPressY; } }
	public bool touchDouble		{ get{ return m_touchDouble; } }
	public int	touchPressX_old	{ get{ return m_touchPressX_old; } }
	public int	touchPressY_old	{ get{ return m_touchPressY_old; } }
	public float pinchDelta		{ get{ return m_pinchDelta; } }

	//==============================
	// ループ数
	//==============================
	int m_loopNum = 1;
	int m_loopTime = -1;
	int m_loopAllTime = -1;

	//==============================
	// エントリー
	//==============================
	List<int> m_atkQueRane1 = new List<int>();		// 攻撃待機ユニット[前衛]
	List<int> m_atkQueRane2 = new List<int>();		// 攻撃待機ユニット[後衛]

	//==============================
	// 自動要素
	//==============================
	bool m_playAutoFlag = true;										// 自動フラグ ( OFF / ON )

	//==============================
	// 撤退処理
	//==============================
	bool m_withdrawalFlag = true;								// 撤退処理許可
	/// <summary>
	/// Write-only from outside and defaults to true.
	/// </summary>
	public bool withdrawalFlag{ set{ m_withdrawalFlag = value; } }

	bool m_loopFlag;

	//==============================
	// 逆行タイマー
	//==============================
	int m_allDeathTime = -1;
	int m_allClearTime = -1;
	int m_allClearTime2 = -1;
	bool m_allClearTimeFlag = false;
	int m_targetTime = -1;
	/// <summary>
	/// Two slots, allocated zeroed.
	/// </summary>
	int[] m_raneDeathTime = new int[2];
	int m_enemyRestCount;
	public int enemyRestCount{ get{ return m_enemyRestCount; } }

	//==============================
	// カメラ用
	//==============================
	int m_logoStartCount = 0;
	/// <summary>
	/// -1 means no unit is zoomed on. The same convention holds for the selected-unit ids below.
	/// </summary>
	long m_zoomUnitId = -1;

	long m_selectUnit = -1;
	long m_selectUnitOld = -1;
	public long zoomUnitId{ get{ return m_zoomUnitId; } }
	public long selectUnit
	{
		get{ return m_selectUnit; }
		set{ m_selectUnit = value; }
	}
	public long selectUnitOld
	{
		get{ return m_selectUnitOld; }
		set{ m_selectUnitOld = value; }
	}

	//==============================
	// 離脱フラグ
	//==============================
	bool m_playerSkillFlag = false;
	bool m_skill_on_flag = false;
	bool m_friendSkillFlag = true;

	//==============================
	// 押された所を記憶しとく
	//==============================
	int m_touchTriggerX = -1;
	/// <summary>
	/// All touch coordinates and frames start at -1, which marks that nothing has been recorded
	/// yet.
	/// </summary>
	int m_touchTriggerY = -1;
	int m_touchTriggerX_old = -1;
	int m_touchTriggerY_old = -1;
	int m_touchTriggerX_g = -1;
	int m_touchTriggerY_g = -1;
	int m_touchPressX = -1;
	int m_touchPressY = -1;
	int m_touchPressX_old = -1;
	int m_touchPressY_old = -1;
	int m_touchReleaseX = -1;
	int m_touchReleaseY = -1;
	int m_touchReleaseFrame = -1;
	int m_touchFrame = -1;
	int m_killerPer		= 0;
	int m_resistPer		= 0;

	public int killerPer
	{
		get		{ return m_killerPer; }
		set		{ m_killerPer = value; }
	}
	public int resistPer
	{
		get		{ return m_resistPer; }
		set		{ m_resistPer = value; }
	}

	/// <summary>
	/// -1 marks no character; the Old fields keep the previous value alongside.
	/// </summary>
	long m_hitCharaTriggerA = -1;		// 射程範囲内の敵キャラ
	long m_hitCharaTriggerB = -1;
	long m_hitCharaTriggerC = -1;

	long m_hitCharaTriggerAOld = -1;		// 射程範囲内の敵キャラ
	long m_hitCharaTriggerBOld = -1;
	long m_hitCharaTriggerCOld = -1;

	public int hitCharaNoA
	{
		get{ return m_hitCharaNoA; }
	}
	public int hitCharaNoB
	{
		get{ return m_hitCharaNoB; }
	}
	public int hitCharaNoC
	{
		get{ return m_hitCharaNoC; }
	}

	/// <summary>
	/// -1 until assigned; exposed read-only through hitCharaNoA..C.
	/// </summary>
	int m_hitCharaNoA			= -1;
	int m_hitCharaNoB			= -1;
	int m_hitCharaNoC			= -1;

	public bool playerSkillFlag
	{
		get		{ return m_playerSkillFlag; }
		set		{ m_playerSkillFlag = value; }
	}
	public bool playerSkillOnce
	{
		get		{ return m_playerSkillOnce; }
		set		{ m_playerSkillOnce = value; }
	}

	// 魔人スキル一回かどうか
	bool m_playerSkillOnce = true;

	//==============================
	// Game内相関係
	//==============================
	int m_torchLv = 1;					// 使っているトーチレベル
	/// <summary>
	/// Starts at 1. START_WAIT uses it as the row index into TorchLevelData.m_ListTbl for the
	/// level-up cost, so it must stay inside that table.
	/// </summary>
	public int torchLv					{ get{ return m_torchLv; }
                                             set{ m_torchLv = value; } }

	int m_torchLv_e = 1;					// 使っているトーチレベル
	public int torchLv_e				{ get{ return m_torchLv_e; } 
																   set{ m_torchLv_e = value; } }

	/// <summary>
	/// The current cost is a float so it can grow in fractional steps, while the maximum is an int.
	/// </summary>
	float m_torchCostNow = 0.0f;			// トーチコストの現在値		→ ゲージの位置
    public float torchCostNow 			{ get 					 { return m_torchCostNow; } 
											set { 					   m_torchCostNow = value; } }

	float m_torchCostNow_e = 0.0f;			// トーチコストの現在値		→ ゲージの位置
    public float torchCostNow_e			{ get 					 { return m_torchCostNow_e; } 
											set { 					   m_torchCostNow_e = value; } }

	int m_torchCostMax = 0;					// トーチコストの最大値		→ ゲージの最大値
    public int torchCostMax 			{ get 					 { return m_torchCostMax; } 
											set { 					   m_torchCostMax = value; } }

	int m_torchCostMax_e = 0;				// トーチコストの最大値		→ ゲージの最大値
    public int torchCostMax_e 			{ get 					 { return m_torchCostMax_e; } 
											set { 					   m_torchCostMax_e = value; } }
	bool  m_playAutoTorchUpFlag	= false;	// 入力でトーチを敵に使った場合、TorchUpResendFlag が 1 のキャラがいると、
	public bool playAutoTorchUpFlag			{ get { return m_playAutoTorchUpFlag;} 
												set { m_playAutoTorchUpFlag = value;} }
	bool  m_playAutoTorchUpFlag_e = false;	// 敵専用
	public bool playAutoTorchUpFlag_e		{ get { return m_playAutoTorchUpFlag_e;} 
												set { m_playAutoTorchUpFlag_e = value;} }

	long m_playAutoSkillId = -1;			// 入力であるスキルを使った場合、そのスキルId以外で必殺技を出したいスキルが在ったら、存在したIDを入れておく
    public long playAutoSkillId				{ get { return m_playAutoSkillId;} 
												set { m_playAutoSkillId = value;} }
	long m_playAutoSkillId_e = -1;			// 上記に同じ
	public long playAutoSkillId_e			{ get { return m_playAutoSkillId_e;} 
												set { m_playAutoSkillId_e = value;} }


	bool  m_playAutoEscFlag		= false;	// 逃走できるか
	public bool playAutoEscFlag				{ get { return m_playAutoEscFlag;} 
												set { m_playAutoEscFlag = value;} }
	bool  m_playAutoEscFlag_e = false;		// 逃走できるか	敵専用
	public bool playAutoEscFlag_e			{ get { return m_playAutoEscFlag_e;} 
												set { m_playAutoEscFlag_e = value;} }

	long m_playAutoEscId		= -1;		// 現在逃走タイマー動いているもの(逃走できる場合のみ見る)
	public long playAutoEscId				{ get { return m_playAutoEscId;} 
												set { m_playAutoEscId = value;} }
	long m_playAutoEscId_e = -1;			// 敵専用
	public long playAutoEscId_e				{ get { return m_playAutoEscId_e;} 
												set { m_playAutoEscId_e = value;} }

	long m_finishUnitId = -1;
	long m_finishUnitId2 = -1;
	public long finishUnitId
	{
		get 	{ return m_finishUnitId; }
		set		{ m_finishUnitId = value; }
	}
	public long finishUnitId2
	{
		get 	{ return m_finishUnitId2; }
		set		{ m_finishUnitId2 = value; }
	}


	int m_totalDamage = 0;
	/// <summary>
	/// Returns the stored int negated, widened to long. For example, a stored -1500 reads as 1500.
	/// </summary>
	public long totalDamage
	{
		get{ return -m_totalDamage; }
	}
	int m_totalDamage_temp = 0;

	int m_enemyTotalDamage = 0;
	public long enemyTotalDamage
	{
		get{ return -m_enemyTotalDamage; }
	}
	/// <summary>
	/// Only this call moves the accumulated temporary total into m_totalDamage, so totalDamage
	/// shows the last copied value, not the running one.
	/// </summary>
	public void CopyTotalDamage()
	{
		m_totalDamage = m_totalDamage_temp;
	}

	int m_bonusCount = 0;
	public int bonusCount
	{
		get		{ return m_bonusCount; }
	}
	public bool costHealingFlag
	{
		set		{ m_costHealingFlag = value; }
	}
	/// <summary>
	/// Defaults to true and can only be written from outside.
	/// </summary>
	bool m_costHealingFlag = true;


	public bool skillTimeFlag
	{
		set		{ m_skillTimeFlag = value; }
	}
	bool m_skillTimeFlag = true;

	//==============================
	// ダメージエフェクトフラグ
	//==============================
	int m_damageEffFlag;
	public int damageEffFlag
	{
		get		{ return m_damageEffFlag; }
		set		{ m_damageEffFlag = value; }
	}

	//==============================
	// 色まわり
	//==============================
	Color m_mainColor = Color.white;
	int debug_RaycastHit = -1;
	Vector3 m_rimNextColor = new Vector3( 1.0f, 0.5f, 0.5f );
	Color m_rimMainColor = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

	//==============================
	// 帝国ダメージ
	//==============================
	int[] m_imperialHp = new int[2];
	int[] m_imperialHpMax = new int[2];
	int m_imperialDamage = 0;
	public int imperialDamage				{ 
												get { return m_imperialDamage; }	
												set { m_imperialDamage = value; }
											}

	/// <summary>
	/// Negative stored HP reads as 0. side must be 0 or 1, or the array access throws.
	/// </summary>
	public int GetImperialHp( int side )
	{
		if( m_imperialHp[side] <= 0 ){ return 0; }
		return m_imperialHp[side];
	}
	/// <summary>
	/// Writes for side 0 or 1 and silently ignores side 2 and up; a negative side still throws.
	/// </summary>
	public void SetImperialHp( int side, int val )
	{
		if( side < 2 )
		{
			m_imperialHp[side] = val;
		}
	}
	public int GetImperialMaxHp( int side )
	{
		return m_imperialHpMax[side];
	}
	/// <summary>
	/// Clamps at zero. For example, 30 HP minus 50 stores -20 and is then set to 0.
	/// </summary>
	public void SubImperialHp( int side, int sub )
	{
		m_imperialHp[side] -= sub;
		if( m_imperialHp[side] < 0 ){ m_imperialHp[side] = 0; }
	}

	//==============================
	// トーチコスト増減
	//==============================
	public void TorchCostAdd( int cost )
	{
		m_torchCostNow += cost;
		if( m_torchCostNow >= m_torchCostMax ){ m_torchCostNow = m_torchCostMax; }
	}
	public void TorchCostAdd_e( int cost )
	{
		m_torchCostNow_e += cost;
		if( m_torchCostNow_e >= m_torchCostMax_e ){ m_torchCostNow_e = m_torchCostMax_e; }
	}
	/// <summary>
	/// The check truncates the float gauge to an int, and on failure nothing is spent. For example,
	/// 5.7 minus 5 gives a rest of 0, which passes and leaves 0.7; 4.9 minus 5 gives -1 and returns
	/// false.
	/// </summary>
	public bool TorchCostSub( int cost )
	{
		int rest = (int)m_torchCostNow;
		rest -= cost;
		if( rest < 0 ){ return false; }

		m_torchCostNow -= cost;
		return true;
	}
	/// <summary>
	/// Enemy-side copy of TorchCostSub with the same truncation rule.
	/// </summary>
	public bool TorchCostSub_e( int cost )
	{
		int rest = (int)m_torchCostNow_e;
		rest -= cost;
		if( rest < 0 ){ return false; }

		m_torchCostNow_e -= cost;
		return true;
	}

	//==============================
	// ユニット情報取得
	//==============================
	public long GetUnitId( int no )
	{
		if( m_unitInfo == null ){ return -1; }
		if( m_unitInfo[no] == null ){ return -1; }

		return m_unitInfo[no].id;
	}
	/// <summary>
	/// Converts x into a percentage of the field width, 0..100, or -1 for an empty slot. With width
	/// 1000 and x 250: (1000-250)/1000*100 is 75, 75-100 is -25, and the absolute value is 25. The
	/// two early returns also keep a width of 0 from being divided by.
	/// </summary>
	public int GetUnitXPos( int no )
	{
		if( m_unitInfo[no].id == -1 ){ return -1; }
		if( m_unitInfo[no].x <= 0 ){ return 0; }
		if( m_unitInfo[no].x >= m_field_max_width ){ return 100; }

		return (int)Math.Abs( ( (float)m_field_max_width - (float)m_unitInfo[no].x ) / m_field_max_width * 100.0f - 100.0f );
	}

	//==============================
	// 出城処理用
	//==============================
	int m_sallyLine = -1;
	long m_sallyUnit = -1;
	int m_sallyLine_e = -1;
	long m_sallyUnit_e = -1;
	/// <summary>
	/// Indexed [team, lane] through the enum casts in GetSallyMemberNum.
	/// </summary>
	int[,] m_sallyMemberNum = new int[2,2];

	/// <summary>
	/// The array is created with two null entries; each must be filled with a list before
	/// GetRespawnNum, GetRespawn, CheckRespawnList or Delete touch it.
	/// </summary>
	List<long>[] m_respawnList = new List<long>[2];

	//==============================
	// 出城処理用
	//==============================
	public void SetSallyUnit( int line, long unit )
	{
		m_sallyLine = line;
		m_sallyUnit = unit;
	}
	public void SetSallyUnit_e( int line, long unit )
	{
		m_sallyLine_e = line;
		m_sallyUnit_e = unit;
	}
	/// <summary>
	/// Only the player-side sally fields are checked. It is true when the id matches and a line of
	/// 0 or more is set.
	/// </summary>
	public bool CheckSallyUnit( long unit )
	{
		if( m_sallyUnit == unit )
		{
			if( m_sallyLine >= 0 ){ return true; }
		}

		return false;
	}
	/// <summary>
	/// The unit must exist, because the result of GetUnitInfo is used without a null check.
	/// </summary>
	public int CheckPushSkillNo( long unit )
	{
		BattleUnitInfo info = GetUnitInfo( unit );
		return info.pushSkillNo;
	}

	/// <summary>
	/// 0 maps to TEAM_A and 1 to TEAM_B; any other value leaves m_win unchanged.
	/// </summary>
	public void SetWinnerUnionId(long unionId)
	{
		if( unionId == 0 )
		{
			m_win = EWinType.TEAM_A;
		}
		else if( unionId == 1 )
		{
			m_win = EWinType.TEAM_B;
		}
		return;
	}

	public int GetSallyMemberNum(eTeamSide team, eBattleRane rane)
	{
		return m_sallyMemberNum[(int)team, (int)rane];
	}

	public int GetRespawnNum( eTeamSide team ) 
	{
		return m_respawnList[(int)team].Count;
	}

	public long GetRespawn( eTeamSide team, int param ) 
	{
		return m_respawnList[(int)team][param];
	}
	
	/// <summary>
	/// Defaults to side A and reports whether the id is anywhere in that side's list.
	/// </summary>
	public bool CheckRespawnList( long unitid_target, eTeamSide team = eTeamSide.SIDE_A )
	{
		List<long> list = m_respawnList[(int)team];

		return list.Exists
		( 
			delegate( long unitid ) 
			{ 
				return (unitid == unitid_target); 
			} 
		);
	}

	public bool gameStartFlag
	{
		get{ return m_gameStartFlag; }
	}
	/// <summary>
	/// Becomes true only at the START_WAIT2 to UPDATE transition in DoUpdate.
	/// </summary>
	bool m_gameStartFlag = false;

	//==============================
	// デストラクタ
	//==============================
	~BattleCalc()
	{
	}

	//==============================
	// 
	//==============================
	public void Delete()
	{
		if( m_battleData == null )
		{
			return;
		}

		//===========================
		// Componentのメモリ削除
		m_battleData.Delete();
		m_bgModel.Delete();
		m_effect.Delete();
		m_motion.Delete();
		m_skill.Delete();
		m_tuto.Delete();
		m_dirCont.SetRelease();
		m_dirScene.Delete();
		m_autoCalc.Delete();

		m_battleData = null;
		m_camera = null;
		m_bgModel = null;
		m_effect = null;
		m_motion = null;
		m_skill = null;
		m_tuto = null;
		m_dirCont = null;
		m_dirScene = null;
		m_autoCalc = null;
		m_tresure = null;
		m_regulation = null;
		
		// Each list is cleared and dropped, so both entries must be non-null by now.
		for( int i = 0; i < m_respawnList.Length; i++ )
		{
			m_respawnList[i].Clear();
			m_respawnList[i] = null;
		}
		m_respawnList = null;

		m_dirCont = null;
		m_dirScene = null;

		// Each remaining unit releases its model through Delete before its slot is nulled.
		if( m_unitInfo != null )
		{
			// キャラモデルの削除
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				if( m_unitInfo[i] != null )
				{
					m_unitInfo[i].Delete();
					m_unitInfo[i] = null;
				}
			}
			m_unitInfo = null;
		}
		m_btlMain = null;
	}

	//==============================
	//
	//==============================
	public void DoUpdate()
	{
		// Each call runs one step of the state machine; most states advance m_state themselves.
		switch( m_state )
		{
		case EStateType.NONE:							break;
		// Runs once. Every unit slot must be non-null here, because this loop, unlike the load
		// loops below, has no id check.
		case EStateType.LOAD_COMP:	UpdateFunc(false);	// 初期処理
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				m_unitInfo[i].charModel.SetInitPos();
				m_unitInfo[i].charModel.TargetRingModelEnable = false;
			}
			m_bgModel.SetBgGuideVisible(true);
			m_state = EStateType.CONT_START;
			break;
		case EStateType.CONT_START:
			// The tap trigger is passed to the start staging each frame, and the state moves to
			// START_WAIT once that call returns true.
			TouchInputCal();
			bool touch = false;
			if( m_touchTriggerFlag == true ){ touch = true; }
			if( m_dirScene.ContBattleStartMain(touch) == true )
			{
				m_state = EStateType.START_WAIT;
			}

			m_btlMain.Disp2D.SetCameraNotContReq();

			EffectUpdateFunc();
			ModelUpdateFunc();
			ModelUpdate2Func();
			break;
		// The continue path goes INIT_CONTINUE, LOAD_START_CONTINUE, LOAD_COMP_CONTINUE, then
		// straight to START_WAIT2. It skips START_WAIT, so the fade-in and visibility work happen
		// in LOAD_COMP_CONTINUE instead.
		case EStateType.INIT_CONTINUE:
			InitFunc();
			m_state = EStateType.LOAD_START_CONTINUE;
			break;
		case EStateType.LOAD_START_CONTINUE:
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				// Empty slots are skipped, and characters stay hidden until LOAD_COMP_CONTINUE
				// applies goFlag.
				if( m_unitInfo[i].id == -1 ){ continue; }
				m_unitInfo[i].charModel.AttachWeaponModel();
				m_unitInfo[i].charModel.CharEnable = false;
			}
			m_state = EStateType.LOAD_COMP_CONTINUE;
			break;
		case EStateType.LOAD_COMP_CONTINUE:
			Fader.StartFadeIn();
			UpdateFunc(false);	// 初期処理
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				m_unitInfo[i].charModel.SetInitPos();
				m_unitInfo[i].charModel.TargetRingModelEnable = false;

				// Visibility follows goFlag, and oldGoFlag is synced so later frames start from
				// the same value.
				if( m_unitInfo[i].goFlag == true )
				{
					m_unitInfo[i].charModel.CharEnable = true;
					m_unitInfo[i].oldGoFlag = m_unitInfo[i].goFlag;
				}
				else
				{
					m_unitInfo[i].charModel.CharEnable = false;
					m_unitInfo[i].oldGoFlag = m_unitInfo[i].goFlag;
				}
			}
			m_bgModel.SetBgGuideVisible(true);
			m_state = EStateType.START_WAIT2;
			break;
		// The retry path goes INIT_RETRY, LOAD_START_RETRY, LOAD_COMP_RETRY, CONT_START_RETRY,
		// then START_WAIT. Unlike CONT_START, it does not request the camera lock on the 2D
		// display.
		case EStateType.INIT_RETRY:
			InitFunc();
			m_state = EStateType.LOAD_START_RETRY;
			break;
		case EStateType.LOAD_START_RETRY:
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				if( m_unitInfo[i].id == -1 ){ continue; }
				m_unitInfo[i].charModel.AttachWeaponModel();
				m_unitInfo[i].charModel.InitializeItem(m_unitInfo[i].id);
			}
			m_state = EStateType.LOAD_COMP_RETRY;
			break;
		case EStateType.LOAD_COMP_RETRY:
			UpdateFunc(false);	// 初期処理
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				m_unitInfo[i].charModel.SetInitPos();
				m_unitInfo[i].charModel.TargetRingModelEnable = false;
			}
			m_bgModel.SetBgGuideVisible(true);
			m_state = EStateType.CONT_START_RETRY;
			break;
		case EStateType.CONT_START_RETRY:
			TouchInputCal();
			bool touch2 = false;
			if( m_touchTriggerFlag == true ){ touch2 = true; }
			if( m_dirScene.ContBattleStartMain(touch2) == true )
			{
				m_state = EStateType.START_WAIT;
			}

			EffectUpdateFunc();
			ModelUpdateFunc();
			ModelUpdate2Func();
			break;
		// A single frame: fade in, show only units whose goFlag is set, refresh models and camera,
		// then set up the torch gauge from m_torchLv before moving to START_WAIT2.
		case EStateType.START_WAIT:
			Fader.StartFadeIn();
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				if( m_unitInfo[i].goFlag == true )
				{
					m_unitInfo[i].charModel.CharEnable = true;
					m_unitInfo[i].oldGoFlag = m_unitInfo[i].goFlag;
				}
				else
				{
					m_unitInfo[i].charModel.CharEnable = false;
					m_unitInfo[i].oldGoFlag = m_unitInfo[i].goFlag;
				}
			}

			EffectUpdateFunc();
			ModelUpdateFunc();
			ModelUpdate2Func();
			MotionUpdateFunc();
			CameraUpdateFunc();
			m_bgModel.hpBarModelFlag = true;
			m_btlMain.Disp2D.SetScaleLvUpCost( TorchLevelData.m_ListTbl[m_torchLv, 0] );
			m_btlMain.Disp2D.SetScaleLevel( m_torchLv, TorchLevelData.TORCH_LEVEL_MAX );
			m_btlMain.Disp2D.SetMustPanelOff_Reset();
			m_state = EStateType.START_WAIT2;
			break;
		case EStateType.START_WAIT2:
			if( ComBattle.TutoBattleFg == true )
			{
				m_btlMain.Disp2D.SetCameraNotContReq();
			}
			TutoFunc();
			ModelUpdateFunc();
			ModelUpdate2Func();
			MotionUpdateFunc();
			CameraUpdateFunc();
			// Runs every frame until the logo ends, so positions are reset and life refilled
			// repeatedly during that time.
			for( int i = 0; i < m_unitInfo.Length; i++ )
			{
				m_unitInfo[i].charModel.SetInitPos();

				// Life is refilled unless the unit is on side B after at least one continue, or
				// its player entry has winTargetFlag. For example, on the first attempt, with
				// ContinueNum at 0, every unit without winTargetFlag is refilled; after a
				// continue, side B keeps its damaged life.
				bool life_flag=false;
				if( (m_btlMain.ContinueNum >= 1)&&( m_unitInfo[i].side == eTeamSide.SIDE_B ) )
				{
					life_flag = true;
				}if( m_btlPlayerInfo[i].winTargetFlag == true )
				{
					life_flag = true;
				}
				if(life_flag == false)
				{
					m_unitInfo[i].life = m_unitInfo[i].lifeMax;
				}

				// x and oldx are made equal, so both start from the same position.
				m_unitInfo[i].oldx = m_unitInfo[i].x;
			}

			// ユニットを出現させるタイミングでロゴのフェードインのSEが鳴るように
			if (m_logoStartCount == 2)
			{
				Sound.Instance.PlaySe("btl_se02");
			}

			// ロゴのアニメが始まるタイミングに対して、フレーム数的に遅らせる
			if (m_logoStartCount == 40)
			{
				Sound.Instance.PlaySe("btl_se02");
			}

			// Counts the frames spent in START_WAIT2; the sound checks above key off its value 2
			// and 40.
			m_logoStartCount++;

			TouchInputCal();
			// A tap ends the start logo early, which leads to the transition check below.
			if( m_touchTriggerFlag == true )
			{
				m_btlMain.Disp2D.SetLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START );
			}

			if( m_btlMain.Disp2D.ChkLogoEnd( BattleDisp2DMain.eAnimView.LOGO_START ) == true )
			{
				// スキル前チュートリアルとサーレア戦は踏ん張るスキルを自動発動対象に入れる
				if (m_tuto.TutoNo != BattleTutoCont.eTutoNo.NONE && ComBattle.QuestNo == 1001005) 
				{
					for (int i = 0; i < m_unitInfo.Length; i++) 
					{
						if (ParamCommon.GetCharaFromCharaId(m_btlPlayerInfo[i].charId).GetParam(1) == 90) 
						{
							m_finishUnitId2 = m_unitInfo[i].id;
							break;
						}
					}
				}

				// The speed is chosen here at battle start from m_gameSpeedUpFlag and applied to
				// the global delta time through ComUpdate.
				if( m_gameSpeedUpFlag )
				{
					BattleDefine.GAME_SPEED = 3.9f;	// 最高速で
				}
				else
				{
					BattleDefine.GAME_SPEED = 1.3f;	// 通常
				}
				ComUpdate.Instance.SetDeltaTimeSpeed( BattleDefine.GAME_SPEED );
				m_bgModel.hpBarModelFlag = true;
				m_btlMain.Disp2D.SetMustPanelOff_Reset();
				for( int i = 0; i < m_unitInfo.Length; i++ )
				{
					m_btlMain.Disp2D.ClearStateIcon( m_unitInfo[i].id );
				}
				m_gameStartFlag = true;
				m_state = EStateType.UPDATE;

				// The opening voice plays only for units that have a body object.
				for( int i = 0; i < m_unitInfo.Length; i++ )
				{
					if( m_unitInfo[i].charModel.Body != null )
					{
						BattleSound.SetCharaVoice( m_unitInfo[i].charModel.Body.gameObject, BattleSound.eCharaVoice.OPENING, false );
					}
				}
			}
			break;
		// Input, tutorial and 2D display run every frame. After that, one of three branches runs:
		// the winner branch only calls UpdateFunc(true); the stop branch keeps the scene visible
		// but frozen; the normal branch runs the full simulation.
		case EStateType.UPDATE:
			TouchInputCal();
			TutoFunc();
			Disp2dUpdateFunc();
			if( WinnerCheck() == true )
			{
				UpdateFunc(true);
			}
			else if( GameStopFunc() == true )
			{
				// 通常コンティニューなら
				if( m_contBossFlag == false )
				{
					// 育成チュートリアル中ならカメラを外したくない部分などもあるので。
					if( m_tuto.TutoNo == BattleTutoCont.eTutoNo.BATTLE && m_tuto.TutoStep == (int)BattleTutoCont.eTutoStep.STEP26 )
					{
						// 内部処理見ると、このアニメ中はカメラ被写体のチェックとか行っていない。
					}
					else if( m_tuto.TutoNo == BattleTutoCont.eTutoNo.WEAPON_SET2 && m_tuto.TutoStep == (int)BattleTutoCont.eTutoStepC.STEP26 )
					{
						// 内部処理見ると、このアニメ中はカメラ被写体のチェックとか行っていない。
					}
					else
					{
						CameraUpdateFunc();
					}
				}

				BgUpdateFunc();
				EffectUpdateFunc();

				for( int i = 0; i < m_unitInfo.Length; i++ )
				{
					// A long id selects the id overload of GetPlayerData. A null result would
					// throw, so every unit id must have a matching player entry.
					if( GetPlayerData(m_unitInfo[i].id).bossFlag == true )
					{
						// Boss units have oldx and oldGoFlag synced to the current values while
						// stopped.
						m_unitInfo[i].oldx = m_unitInfo[i].x;
						m_unitInfo[i].oldGoFlag = m_unitInfo[i].goFlag;
					}
				}
				// Toggled off while stopped and back on in the running branch below.
				EffectManager.DeadTimeFlagEffect(false);		// 死んだ時のジャギジャギ停止。
			}
			else
			{
				EffectManager.DeadTimeFlagEffect(true);
				// The per-frame simulation runs in this fixed sequence, ending with the treasure
				// check.
				UnitCountFunc();		// ユニット使用数チェック
				CostHealingFunc();		// トーチゲージ回復関数
				CatchCharaFunc();		// キャラ選択
				GameClockCal();			// ゲーム時間計算だお
				OrderManagerFunc();		// 行動順処理
				AutoCalcFunc();			// 自動処理
				UpdateFunc(false);		// エディット値更新
				AtkOrderManagerFunc();	// 攻撃待ちキャラ取得
				CameraUpdateFunc();
				BgUpdateFunc();
				ModelEnableFunc();
				ModelUpdateFunc();
				ModelUpdate2Func();
				MotionUpdateFunc();
				EffectUpdateFunc();
				BillboardModelUpdateFunc();

				// バトルギフト関数
				m_tresure.ChkTresureUpdate(false);

				break;
			}

			break;
		case EStateType.WIN:
			// WinFunc and TutoFunc run every frame. The scene keeps updating only while m_winStep
			// is below 8.
			WinFunc();
			TutoFunc();
			if( m_winStep < 8){
				CatchCharaFunc();
				CameraUpdateFunc();
				BgUpdateFunc();
				ModelEnableFunc();
				ModelUpdateFunc();
				ModelUpdate2Func();
				MotionUpdateFunc();
				EffectUpdateFunc();
				BillboardModelUpdateFunc();
			}

			// Outside the BATTLE tutorial, a tap while m_winStep is not 8 sets it to 7; for
			// example, a tap at step 3 jumps to 7.
			if( m_tuto.TutoNo != BattleTutoCont.eTutoNo.BATTLE )
			{
				TouchInputCal();
				if( m_touchTriggerFlag == true && m_winStep != 8 )
				{
					m_winStep = 7;
				}
			}


			break;
		case EStateType.END:
			EndFunc();
			break;
		}
		// Runs after every state, including NONE and END.
		ModelExecuteFunc();
	}
}
