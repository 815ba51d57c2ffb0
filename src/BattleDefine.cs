/*
 * Holds the battle scene's shared settings as one static class: speed factors, lane and field
 * sizes, collision reaches, frame-based timings, AI tuning numbers and resource paths. It also
 * holds fixed lookup tables for level-up costs, morale levels, per-character and per-monster
 * display data, skill effects, effect load types and camera setups. The only logic is a name-keyed
 * object cache (one static dictionary written by AddBattleObjectCache and read by
 * CheckBattleObjectCache) and an index-to-value switch in SyokuEffectType. Every table is a public
 * static array that any code can read or overwrite. None of the tables check their index, so an
 * index outside an array's length throws IndexOutOfRangeException.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static holder, so its fields exist once per application domain and keep their values across
/// battles until something resets them.
/// </summary>
static class BattleDefine
{
    ///定数
    //ゲーム速度
    public const float SPEED_DEF	= 1.0f;
	/// <summary>
	/// Sits between SPEED_DEF (1.0) and SPEED_UP (3.0); the shown code only declares these three
	/// factors and never selects between them.
	/// </summary>
	public const float SPEED_GAME	= 1.3f;		//ゲーム層設定値
	public const float SPEED_UP		= 3.0f;

    /// <summary>
    /// Mutable static flag that starts false; nothing shown sets or reads it.
    /// </summary>
    public static bool m_InitFg = false;
    /// <summary>
    /// Mutable speed factor that starts equal to SPEED_DEF; unlike the const speeds above, it can
    /// be changed at run time.
    /// </summary>
    public static float GAME_SPEED = 1.0f;

    //静的バトル資源テーブル
    public static Dictionary<string, Object> s_BattleModelCache_List = new Dictionary<string, Object>();

    /// <summary>
    /// Stores an object under a name and replaces any earlier entry, so the last call for a name
    /// wins. A null name makes the dictionary throw ArgumentNullException. A null object is stored
    /// like any other value.
    /// </summary>
    public static void AddBattleObjectCache( string a_name, Object a_prefab )
    {
        // The key is checked first because Dictionary.Add throws on a duplicate key.
        if( ! s_BattleModelCache_List.ContainsKey( a_name ) )
        {
            s_BattleModelCache_List.Add( a_name, a_prefab );
        }
        else
        {
            // The indexer assignment replaces the old object; the old object is only dropped from
            // the dictionary, not destroyed.
            s_BattleModelCache_List[ a_name ] = a_prefab;
        }
    }

    /// <summary>
    /// Returns the object cached under the name, or null when there is none. A name stored with a
    /// null object also returns null, so callers can't tell "absent" from "cached as null". A null
    /// name throws ArgumentNullException from ContainsKey.
    /// </summary>
    public static Object CheckBattleObjectCache( string a_name )
    {
        // The default result of null covers the not-found case.
        Object ret = null;

        if( s_BattleModelCache_List.ContainsKey( a_name ) )
        {
            ret = s_BattleModelCache_List[ a_name ];
        }

        return ret;
    }

    //定数
	public const int NPC_ENEMY_MAX	= 20;	//最大Enemy人数(フルマップ)
	/// <summary>
	/// Number of unit slots per lane.
	/// </summary>
	public const int RANE_UNIT_MAX	= 5;	//レーン配置数

	/// <summary>
	/// Equals the row count of m_UnitTensionUpTbl below (10), so the highest valid level matches
	/// the last table row.
	/// </summary>
	public const int TENSION_UP_LV_MAX = 10;//戦意高揚数値Lvの最大値

	/// <summary>
	/// The value is 45.0; its own comment calls it a time of 45t rather than seconds.
	/// </summary>
	public const float BILLBOARD_DISP_TIME = 45.0f;//バトル中アイテムの表示時間45t
	public const float BILLBOARD_KERNING = 0.05f;//バトル中アイテムの表示位置調整用の倍率

	/// <summary>
	/// The ally ratio (4.0) is twice the enemy ratio below (2.0).
	/// </summary>
	public const float RETURN_COST_RATIO   = 4.0f;//戦死時に残すコストの割合(味方は1/4)
	public const float RETURN_COST_RATIO_E = 2.0f;//戦死時に残すコストの割合(敵は1/2)

	/// <summary>
	/// Reference value for the camera; the shown camera table sets view to 25 or 60, both on the
	/// other side of this 50.
	/// </summary>
	public const float FIELD_OF_VIEW_MAX   = 50.0f;//カメラ基準距離

	//演出
	public const float DIR_INTRO_SEC			= 5.0f;	//5.0秒
	public const float DIR_RESULT_STEP1_SEC		= 1.0f;	//1.0秒
	public const float DIR_RESULT_STEP2_SEC		= 30.0f;//30.0秒
	public const float DIR_RESULT_BEFORE_SEC	= 2.0f;	//2.0秒

	/// <summary>
	/// A very small float next to the integer-scale reaches below, so it must be on a different
	/// unit scale from them.
	/// </summary>
	public const float FIELD_OVERALL_LENGTH		= 0.0056f;	//マップ全体の距離

	/// <summary>
	/// Declared float although the literal is the integer 4.
	/// </summary>
	public const float FIELD_IMPERIAL_OFFSET	= 4;	//基地ライン位置	

	/// <summary>
	/// Base lane spacing; the two constants below are computed from it at compile time, so changing
	/// it also changes them.
	/// </summary>
	public const float FIELD_LANE_SPACE_X			= 2;			//レーンスペース
    /// <summary>
    /// 2 × 3 = 6, the distance across three lane spaces.
    /// </summary>
    public const float FIELD_LANE_MAX_SPACE_X       = FIELD_LANE_SPACE_X * 3;
	/// <summary>
	/// 2 × 0.75 = 1.5, so a character in the lane gap takes up three quarters of one lane space.
	/// </summary>
	public const float FIELD_LANE_CHARA_SPACE		= FIELD_LANE_SPACE_X * 0.75f;	//レーン間にいるキャラの横幅
	/// <summary>
	/// Bounds the map width to the range 0..10000.
	/// </summary>
	public const int FIELD_MIN_WIDTH				= 0;	//マップの幅の最小値
	public const int FIELD_MAX_WIDTH				= 10000;//マップの幅の最大値

	/// <summary>
	/// Integer distance on the same large scale as the collision reaches below.
	/// </summary>
	public const int IMPERIAL_DAMAGE_REACH			= 700;	//ライン

	public const int FIELD_DEADLINE_OFFSET			= 270;	//敗北ライン調整

	/// <summary>
	/// COLLISION_ALLY_REACH and COLLISION_ALLY_REACH2 are both 357; they are separate names with
	/// equal values.
	/// </summary>
	public const int COLLISION_ALLY_REACH			= 357;	//コリジョンの幅
	public const int COLLISION_ALLY_REACH2			= 357;	//コリジョンの幅
	/// <summary>
	/// 446 is 89 more than the normal 357 reach.
	/// </summary>
	public const int COLLISION_LONG_REACH			= 446;	//コリジョンの幅（遠距離攻撃時）

//コリジョン
    public const int ACTION_MOVE_V_RANGE	= 2000;	//縦の移動幅
    /// <summary>
    /// Paired with ACTION_MOVE_V_RANGE (2000); the shown code only declares the pair.
    /// </summary>
    public const int ACTION_MOVE_V_NUM      = 3;
    public const int ACTION_MOVE_R_RANGE	= 900;
    /// <summary>
    /// Paired with ACTION_MOVE_R_RANGE (900); the shown code only declares the pair.
    /// </summary>
    public const int ACTION_MOVE_R_NUM      = 30;

    /// <summary>
    /// At most five skills.
    /// </summary>
    public const int SKILL_MAX_NUM          = 5;

    /// <summary>
    /// Skills per set; with SKILL_MAX_NUM at 5 this does not divide evenly (5 / 2 leaves 1).
    /// </summary>
    public const int SKILL_1SET_NUM         = 2;

	public const int BACK_TIME				= 30;

	/// <summary>
	/// Count value; its unit is not given here.
	/// </summary>
	public const int HIT_STOP_COUNT			= 5;

	public const int ACTION_SKILL_COOLTIME	= 300;

	/// <summary>
	/// Stride difference for the penalized back step; the per-character stride values are in
	/// CommonData.stride.
	/// </summary>
	public const float BACK_STEP_STRIDE		= 0.09f;//常設仕様 ペナルティあり移動（バックステップ）時のストライド差

    /// <summary>
    /// Target frames per second. The wait and AI timings below are multiples of it, so they read as
    /// seconds times 30.
    /// </summary>
    public const int GAME_UPDATA_FRAME      = 30; //ゲーム全体の目標フレーム数
    /// <summary>
    /// Plain integers; unlike the timings below they are not built from GAME_UPDATA_FRAME.
    /// </summary>
    public const int BATTLE_AI_UPDATE       = 100;
    public const int BATTLE_CAMERA_UPDATE   = 100;

	public const int COOL_TIME				= 15;
	/// <summary>
	/// 120 frames is four seconds at the 30-frame target.
	/// </summary>
	public const int COOL_STOP_FRAME		= 120;
    /// <summary>
    /// 30 × 3 = 90 frames, three seconds at the target frame rate.
    /// </summary>
    public const int START_WAIT_TIME        = ( GAME_UPDATA_FRAME * 3);	//バトル開始1st時間
    /// <summary>
    /// 30 × 1 = 30 frames, one second.
    /// </summary>
    public const int ALLY_WAIT_TIME         = ( GAME_UPDATA_FRAME * 1 ); //待機モードの時間

	/// <summary>
	/// Largest damage value named here; it is 999999 and fits easily in an int.
	/// </summary>
	public const int LIMIT_DAMAGE			= 999999;

	/// <summary>
	/// 30 × 1 = 30 frames between arena AI updates at the target rate.
	/// </summary>
	public const int ARENA_AI_UPDATE_TIMING	= ( GAME_UPDATA_FRAME * 1 );
	/// <summary>
	/// 30 × 10 = 300 frames (ten seconds) of arena AI start wait.
	/// </summary>
	public const int ARENA_AI_START_WAIT	= ( GAME_UPDATA_FRAME * 10 );
	/// <summary>
	/// 30 × 15 = 450 frames (fifteen seconds).
	/// </summary>
	public const int ARENA_AI_TOUCH_LV3UP	= ( GAME_UPDATA_FRAME * 15 );

	public const int ARENA_AI_RAND_ESCAPE	= 90;
	public const int ARENA_AI_ESCAPE_TURN	= 50;
	public const int ARENA_AI_HP_ESCAPE		= 10;

	public const int ARENA_AI_RAND_SKILL	= 90;

	public const int ARENA_AI_RAND_SALLY	= 70;
	public const int ARENA_AI_SALLY_HP		= 50;
	public const int ARENA_AI_SALLY_THINKING= 50;

	public const int ARENA_AI_TACTICS		= 80;

	//モデルファイル定義
	public const string MODEL_FILE_IMPERIAL_T		= "3D/MapObject/ob_01001/ob_01001_01";	//タワー
	public const string MODEL_FILE_IMPERIAL_T2		= "3D/MapObject/ob_01001/ob_01001_02";	//タワー
	public const string MODEL_FILE_IMPERIAL_T3		= "3D/MapObject/ob_01001/ob_01001_03";	//タワー
	public const string MODEL_FILE_IMPERIAL_T4		= "3D/MapObject/ob_01001/ob_01001_04";	//タワー
	public const string MODEL_FILE_IMPERIAL_C		= "3D/MapObject/ob_01003/ob_01003";	//銅像
	public const string MODEL_FILE_IMPERIAL_P		= "3D/MapObject/ob_01005/ob_01005";	//プラント
	public const string MODEL_FILE_IMPERIAL_E		= "3D/MapObject/ob_01006/ob_01006";	//ガイコツ

	public const string MODEL_FILE_IMPERIAL_B_T		= "3D/MapObject/ob_01001_b/ob_01001_b01";	//タワー
	public const string MODEL_FILE_IMPERIAL_B_T2	= "3D/MapObject/ob_01001_b/ob_01001_b02";	//タワー
	public const string MODEL_FILE_IMPERIAL_B_T3	= "3D/MapObject/ob_01001_b/ob_01001_b03";	//タワー
	public const string MODEL_FILE_IMPERIAL_B_T4	= "3D/MapObject/ob_01001_b/ob_01001_b04";	//タワー
	public const string MODEL_FILE_IMPERIAL_B_C		= "3D/MapObject/ob_01003_b/ob_01003_b01";	//銅像
	public const string MODEL_FILE_IMPERIAL_B_P		= "3D/MapObject/ob_01005_b/ob_01005_b01";	//プラント
	public const string MODEL_FILE_IMPERIAL_B_E		= "3D/MapObject/ob_01006_b/ob_01006_b01";	//ガイコツ

	/// <summary>
	/// Paths under 3D/Effect and 3D/RenderTexture sit beside the map object paths; the _E, _T and
	/// _ET suffixes split the HP bar by side and by tower.
	/// </summary>
	public const string MODEL_FILE_SHADOW			= "3D/Effect/shadow/ef_shadow_01";			//影
	public const string MODEL_FILE_HP_BAR			= "3D/RenderTexture/rt_hp/rt_hp";			//HPバー（味方）
	public const string MODEL_FILE_HP_BAR_E			= "3D/RenderTexture/rt_hp/rt_hp_e";			//HPバー（敵）
	public const string MODEL_FILE_HP_BAR_T			= "3D/RenderTexture/rt_hp/rt_hp_t";			//HPバー（味方Towerとか）
	public const string MODEL_FILE_HP_BAR_ET			= "3D/RenderTexture/rt_hp/rt_hp_et";		//HPバー（敵Towerとか）
	public const string MODEL_FILE_ITEM_04			= "3D/MapObject/ob_01011/ob_01011";			//回復
	public const string MODEL_FILE_ITEM_01			= "3D/MapObject/ob_01012/ob_01012";			//攻撃			
	public const string MODEL_FILE_ITEM_02			= "3D/MapObject/ob_01013/ob_01013";			//防御			
	public const string MODEL_FILE_ITEM_03			= "3D/MapObject/ob_01014/ob_01014";			//自爆			
	/// <summary>
	/// Each _L entry adds a "_light" suffix to the same folder as its base item.
	/// </summary>
	public const string MODEL_FILE_ITEM_04_L		= "3D/MapObject/ob_01011/ob_01011_light";			//回復のせ		
	public const string MODEL_FILE_ITEM_01_L		= "3D/MapObject/ob_01012/ob_01012_light";			//攻撃のせ		
	public const string MODEL_FILE_ITEM_02_L		= "3D/MapObject/ob_01013/ob_01013_light";			//防御のせ		
	public const string MODEL_FILE_ITEM_03_L		= "3D/MapObject/ob_01014/ob_01014_light";			//自爆のせ		
	public const string MODEL_FILE_SIGNAL			= "3D/RenderTexture/rt_signal/rt_signal";	//信号
	public const string MODEL_FILE_TARGET_C			= "3D/RenderTexture/rt_select/rt_select";	//選択
	public const string MODEL_FILE_TARGET_E			= "3D/RenderTexture/rt_select/rt_select_e";	//選択(敵)
	public const string MODEL_FILE_SUPPORT_MARK		= "3D/RenderTexture/rt_friend/rt_friend";	//味方拠点選択
	public const string MODEL_FILE_ITEM_MARK		= "3D/Effect/ef_ring/ef_ring";				//リング
	public const string MODEL_FILE_RANGE			= "3D/Effect/ef_range/ef_range";			//攻撃範囲
	public const string MODEL_FILE_DAMAGE			= "3D/Effect/ef_skilldamage/ef_skilldamage";//攻撃力			

    //クラス定義
    public class SyokuEffectType
    {
        /// <summary>
        /// Eight effect numbers chosen by index 0..7 through GetSyokuEffect; in every table row
        /// below, eff_00 is 0.
        /// </summary>
        public int eff_00;
        public int eff_01;
        public int eff_02;
        public int eff_03;
        public int eff_04;
        public int eff_05;
        public int eff_06;
        public int eff_07;

        /// <summary>
        /// Copies the eight values in parameter order, so the n-th argument becomes eff_0n.
        /// </summary>
        public SyokuEffectType(int _eff_00, int _eff_01, int _eff_02, int _eff_03, int _eff_04,
                           int _eff_05, int _eff_06, int _eff_07)
        {
            eff_00 = _eff_00;
            eff_01 = _eff_01;
            eff_02 = _eff_02;
            eff_03 = _eff_03;
            eff_04 = _eff_04;
            eff_05 = _eff_05;
            eff_06 = _eff_06;
            eff_07 = _eff_07;
        }

        /// <summary>
        /// Maps 0..7 to the matching field. Any other value, including negatives, falls back to
        /// eff_00. For monster 3, GetSyokuEffect(3) gives 332 and GetSyokuEffect(9) gives eff_00,
        /// which is 0.
        /// </summary>
        public int GetSyokuEffect(int type)
        {
            switch (type)
            {
                case 0: return eff_00;
                case 1: return eff_01;
                case 2: return eff_02;
                case 3: return eff_03;
                case 4: return eff_04;
                case 5: return eff_05;
                case 6: return eff_06;
                case 7: return eff_07;
                default: return eff_00;
            }
        }
    }

    /// <summary>
    /// One row of per-character display and motion data; the S_CHARA_DATA and S_MONSTER_DATA tables
    /// are arrays of these.
    /// </summary>
    public class CommonData
	{
		/// <summary>
		/// Parameter order differs from field order: stride, motionFile, hpBarOffset, targetOffset,
		/// plateOffset, shadowScale, reachOffset, syokuEffect, sallyEffct. For monster 3 the values
		/// read 0.048214287, "em_09", 2.6, zero vector, -1.0, 3.8, 300, its effect set, 114.
		/// </summary>
		public CommonData( float _stride, string _motionFile , float _hpBarOffset , Vector3 _targetOffset , float _plateOffset , float _shadowScale , int _reachOffset , SyokuEffectType _syokuEffect , int _sallyEffct)
		{
			stride			= _stride;
			motionFile		= _motionFile;
			hpBarOffset		= _hpBarOffset;
			// The constructor is the only one, so it always replaces the field's default of 1.
			// Every S_CHARA_DATA row passes 0 here.
			shadowScale		= _shadowScale;
			reachOffset		= _reachOffset;
			targetOffset	= _targetOffset;
			plateOffset		= _plateOffset;
            // Each table row builds its own SyokuEffectType, so changing one row's effects does
            // not affect another row.
            syokuEffect     = _syokuEffect;
            sallyEffct      = _sallyEffct;
		}

		//ストライド
		public float	stride;
		//モーションリソース
		public string	motionFile;
		//HPバーのオフセット
		public float	hpBarOffset;
		//攻撃ターゲットのオフセット
		public Vector3	targetOffset;
		//自軍プレートのオフセット
		public float	plateOffset;
		//影のサイズの倍率
		public float	shadowScale = 1;
		//攻撃範囲
		public int		reachOffset;
        //食性エフェクト
        public SyokuEffectType syokuEffect;
        // 出撃ボイス
        public int      sallyEffct;

	}

	/// <summary>
	/// One skill's effect and sound entry. The constructor fills four fields, and obj is left null.
	/// </summary>
	public class SkillEffectData
	{
		/// <summary>
		/// Table rows use -1 for the numbers and "-1" for the sound string in entries that carry no
		/// effect or sound.
		/// </summary>
		public SkillEffectData( int _effA_no, int _effB_no, string _se_no, int _se_f )
		{
			effA_no		= _effA_no;
			effB_no		= _effB_no;
			se_no		= _se_no;
			se_f		= _se_f;
		}

		public int			effA_no;
		public int			effB_no;
		public string		se_no;
		public int			se_f;
		/// <summary>
		/// Not set by the constructor, so it starts null. Because the table entries are static and
		/// shared, an object stored here stays attached to that entry for every later user.
		/// </summary>
		public GameObject	obj;
	}

	// 撃破報酬(ComBattle.CompDropItemNo)の項目
	public enum eCompDropItemState { ITEM_ID = 0, NUM = 1, RARE_BOSS_FG = 2 };
	// 撃破報酬の数
	public enum eRewardClearNum { NUM = 3 };
	// キャラデータの列(キャラの種類 ECharaKind. S_MONSTER_DATA の番号)
	public enum eCharDataColumn { CHARA_KIND = 2 };

	//レベル上昇関係
	public enum eScaleLevelUpItem { LEVEL =0, NEED_COST = 1 , COST_MAX = 2 , NUM = 3};
	/// <summary>
	/// Row i holds level i + 1, so the row index is the level minus one. NEED_COST is 125 + 31.25 ×
	/// (level − 1) with the fraction dropped: level 2 gives 156.25 → 156. Level 13 reaches 500,
	/// equal to COST_MAX. Levels 14 and 15 exceed that 500. eScaleLevelUpItem.NUM (3) equals the
	/// column count.
	/// </summary>
	static public int[,] m_ScaleLevelUpTbl = new int[,]{
		{	1	,   125		,	500		},
		{	2	,	156		,	500		},
		{	3	,	187		,	500		},
		{	4	,	218		,	500		},
		{	5	,	250		,	500		},
		{	6	,	281		,	500		},
		{	7	,	312		,	500		},
		{	8	,	343		,	500		},
		{	9	,	375		,	500		},
		{	10	,	406		,	500		},	//Bar Max
		{	11	,	437		,	500		},
		{	12	,	468		,	500		},
		{	13	,	500		,	500		},
		{	14	,	531		,	500		},
		{	15	,	562		,	500		},
	};

	//戦意高揚関連数値
	public enum eUnitTensionUpItem { LEVEL	=0, NEED_COST	= 1 , UP_ATTACK	= 2 , UP_DEFENCE = 3 , NUM = 4};
	/// <summary>
	/// Ten rows for levels 1..10, the last being TENSION_UP_LV_MAX. NEED_COST is 200 × level, and
	/// UP_ATTACK and UP_DEFENCE are each 2 × level; level 7 gives 1400, 14, 14.
	/// eUnitTensionUpItem.NUM (4) equals the column count.
	/// </summary>
	static public int[,] m_UnitTensionUpTbl = new int[,]{
		{	1	,   200		,	2		,	2		},
		{	2	,	400		,	4		,	4		},
		{	3	,	600		,	6		,	6		},
		{	4	,	800		,	8		,	8		},
		{	5	,	1000	,	10		,	10		},
		{	6	,	1200	,	12		,	12		},
		{	7	,	1400	,	14		,	14		},
		{	8	,	1600	,	16		,	16		},
		{	9	,	1800	,	18		,	18		},
		{	10	,	2000	,	20		,	20		},	//Bar Max
	};

    //キャラクター個別ワーク
    public static CommonData[] S_CHARA_DATA = new CommonData[]{
		//"Wrong"
		new CommonData(0.076f,	"cb_03"		,	0.0f	,	Vector3.zero	,	0.0f ,	0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"Fly"
		new CommonData(0.1245f,	"cb_02"	,	0.0f	,	Vector3.zero	,	0.0f ,	0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"Road"
		new CommonData(0.053500004f,	"cb_01"	,	0.0f	,	Vector3.zero	,	0.0f ,	0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"Dragon"
		new CommonData(0.093f,	"cb_06"		,	0.0f	,	Vector3.zero	,	0.0f ,	0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"Boss"
		new CommonData(0,	null,	0.0f,	Vector3.zero, 0.0f , 0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"Friend"
		new CommonData(0.09133334f,	"cb_04"	,	0.0f	,	Vector3.zero	,	0.0f ,	0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"Platoon"
		new CommonData(0,	null,	0.0f,	Vector3.zero, 0.0f , 0, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
	};

	/// <summary>
	/// 42 rows, indexed 0..41 as the labels show. Rows 0, 1, 2, 4 and 11 have a null motionFile and
	/// a stride of 0. Rows 38..41 are labelled dummy. Several rows reuse the same motion file with
	/// other sizes, for example "em_01" in rows 12, 32, 33 and 41.
	/// </summary>
	public static CommonData[] S_MONSTER_DATA = new CommonData[]{
		//"0:Error"
		new CommonData(0.000f,	null,	0.0f		,	(new Vector3( 0, 0, 0 ))	,	0.0f , 1.2f, 0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"1:ヒヨコ"
		new CommonData(0.000f,	null,	1.5f		,	(new Vector3( 0, 0, 0 ))	,	 0.0f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 341, 374), 271 ),
		//"2:モヒカンヒヨコ"
		new CommonData(0.000f,	null,	1.5f		,	(new Vector3( 0, 0, 0 ))	,	 0.0f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 341, 374), 271 ),
		//"3:猿"
		new CommonData(0.048214287f,"em_09"	,	2.6f		, (new Vector3( 0, 0, 0 ))	,	-1.0f, 3.8f, 300, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 114 ),
		//"4:ドラゴン"
		new CommonData(0.000f,	null,	0.0f	,	(new Vector3( 0, 0, 0 ))	,	 0.0f,  1,  0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"5:リーゼント"
		new CommonData(0.1171875f,	"em_10",	1.9f	,	(new Vector3( 0, 0, 0 ))	,	-1.0f,  4.0f,  300, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 130 ),
		//"6:ワーム"
		new CommonData(0.042f,	"em_11"	,	2.1f,	(new Vector3( 0.0f, 0.5f, 0.0f ))	,	0.0f,  4.2f,  300, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 170 ),
		//"7:イノシシ"
		new CommonData(0.044999998f,	"em_02"	,	1.1f	,	(new Vector3( 0, 0, 0 ))	,	0.2f,  1f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 73 ),
		//"8:聖戦者"
		new CommonData(0.140f,	"em_08"	,	1.8f	,	(new Vector3( 0, 0.1f, 0 ))	,	-0.2f,  2.3f,  100, new SyokuEffectType(0, 149, 315, 331, 334, 337, 340, 346), 110 ),
		//"9:ハチ"
		new CommonData(0.250f,	"em_12"		,	1.6f	,	(new Vector3( 0, 0, 0 ))	,	-0.2f,  1f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 174 ),
		//"10:鶏"
		new CommonData(0.150f,	"em_13"	,	1.2f	,	(new Vector3( 0, 0, 0 ))	,	-0.1f, 1.7f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 183 ),
		//"11:狼"
		new CommonData(0.000f,	null,	0.0f	,	(new Vector3( 0, 0, 0 ))	,	0.0f,  1.0f,  0, new SyokuEffectType(0, 0, 0, 0, 0, 0, 0, 0), 0 ),
		//"12:たわし"
		new CommonData(0.12705883f,"em_01"	,	1.6f	,	(new Vector3( 0, 0, 0 ))	,	 0.3f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 70 ),
		//"13:サソリ"
		new CommonData(0.1f,	"em_24"	,	1.1f	,	(new Vector3( 0, 0, -0.4f ))	,	 0.2f,  1.6f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 188 ),
        //"14:くも"
		new CommonData(0.100f,	"em_03"	,	2.5f	,	(new Vector3( 0, 0, 0 ))	,	0.0f, 2.0f,  100, new SyokuEffectType(0, 149, 315, 331, 334, 337, 340, 346), 90 ),
		//"15:乱菊"
		new CommonData(0.048214287f,	"em_42"	,	2.4f	,	(new Vector3( -0.3f, 0.3f, 0 ))	,	-0.6f,  3.8f,  0, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 189 ),
		//"16:リーゼント2"
		new CommonData(0.1171875f,	"em_43",	1.9f	,	(new Vector3( 0, 0, 0 ))	,	-1.0f,  4.0f,  100, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 230 ),
		//"17:ワーム2"
		new CommonData(0.084f,	"em_44"	,	2.1f,	(new Vector3( 0.0f, 0.0f, -0.5f ))	,	0.0f,  4.2f,  300, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 250 ),
		//"18:聖戦者2"
		new CommonData(0.200f,	"em_45"	,	2.5f	,	(new Vector3( 0, 0, 0 ))	,	0.0f, 2.0f,  100, new SyokuEffectType(0, 149, 315, 331, 334, 337, 340, 346), 259 ),
		//"19:聖戦者3"
		new CommonData(0.048214287f,	"em_46"	,	2.6f	,	(new Vector3( 0, 0, 0 ))	,	-0.3f, 3.8f,  0, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 265 ),
		//"20:鶏2"
		new CommonData(0.420f,	"em_47"	,	1.8f	,	(new Vector3( 0, 0, 0 ))	,	-0.8f,  4.5f,  300, new SyokuEffectType(0, 149, 315, 331, 334, 337, 340, 346), 266 ),
        //"21:ヒヨコ2"
		new CommonData(0.000f,	"em_02"	,	1.5f	,	(new Vector3( 0, 0, 0 ))	,	 0.0f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 271 ),
		//"22:サル"
		new CommonData(0.000f,	"em_00"	,	1.7f	,	(new Vector3( 0.0f, 0.2f, 0 ))	,	 0.0f,  1.0f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 0 ),
		//"23:スパーファルコン"
		new CommonData(0.3446154f,	"em_48"	,	1.4f	,	(new Vector3( 0, 0.3f, 0 ))	,	 0.0f,  1.7f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 267 ),
		//"24:ファルコン"
		new CommonData(0.3446154f,	"em_49"	,	1.4f	,	(new Vector3( 0, 0.3f, 0 ))	,	 0.0f,  1.7f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 267 ),
		//"25:ファルコン2"
		new CommonData(0.3446154f,	"em_50"	,	1.4f	,	(new Vector3( 0, 0, 0 ))	,	 0.0f,  1.7f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 267 ),
		//"26:フロッピー"
		new CommonData(0.055999998f,	"em_51"	,	1.3f	,	(new Vector3( 0, 0.84f, 2.11f ))	,	 0.6f,  1.05f,  0, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 268 ),
		//"27"
		new CommonData(0.026133332f,	"em_52"	,	2.2f	,	(new Vector3( -1.8f, 0, 0 ))	,	-0.6f,  8,  300, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 269 ),
		//"28:クワガタ"
		new CommonData(0.1176f,	"em_53"	,	1.0f	,	(new Vector3( 0, 0, 0 ))	,	 0.0f,  1,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 270 ),
		//"29:フロッピー2"
		new CommonData(0.074666664f,	"em_51"	,	1.7f	,	(new Vector3( 0, 0.86f, 1.19f ))	,	 0.6f,  1.4f,  0, new SyokuEffectType(0, 150, 316, 332, 335, 338, 341, 347), 268 ),
		//"30:ファルコン3"
		new CommonData(0.43076923f,	"em_48"	,	1.4f	,	(new Vector3( 0, 0.56f, -0.01f ))	,	 0.0f,  2.5500002f,  100, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 267 ),
		//"31:鶏3"
		new CommonData(0.500f,	"em_12"	,	2.0f	,	(new Vector3( 0, 0.14f, 0 ))	,	-0.2f,  2.0f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 174 ),
		//"32:ヒヨコ3"
		new CommonData(0.19058825f,	"em_01"	,	1.6f	,	(new Vector3( 0, 0, 0 ))	,	 0.3f, 2.4f,  100, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 70 ),
		//"33:ヒヨコ4"
		new CommonData(0.25411767f,	"em_01"	,	1.6f	,	(new Vector3( 0, 0, 0 ))	,	 0.3f,  3.0f,  100, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 70 ),
		//"34:イノシシ2"
		new CommonData(0.067499995f,"em_02"	,	1.5f	,	(new Vector3( 0, 0, 0 ))	,	0.2f,  1.5f, 0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 73 ),
		//"35:聖戦者4"
		new CommonData(0.210f,	"em_08"	,	2.2f	,	(new Vector3( 0, 0.02f, 0 ))	,	-0.2f, 3.4499998f,  100, new SyokuEffectType(0, 149, 315, 331, 334, 337, 340, 346), 110 ),
		//"36:鶏4"
		new CommonData(0.22500001f,	"em_13"	,	1.2f	,	(new Vector3( 0, 0, 0.3f ))	,	-0.1f, 2.125f,  100, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 183 ),
		//"37:クモ2"
		new CommonData(0.15f,	"em_03"	,	1.8f	,	(new Vector3( 0, 0, 0 ))	,	0.0f, 2.5f,  100, new SyokuEffectType(0, 149, 315, 331, 334, 337, 340, 346), 90 ),
		//以下、ダミー
		//"38:イノシシ3"(Dummy)
		new CommonData(0.000f,	"em_02"	,	1.5f	,	(new Vector3( 0, 0, 0 ))	,	0.0f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 271 ),
		//"39:イノシシ4"(Dummy)
		new CommonData(0.000f,	"em_02"	,	1.5f	,	(new Vector3( 0, 0, 0 ))	,	0.0f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 271 ),
		//"40:鶏5"(Dummy)
		new CommonData(0.250f,	"em_12"	,	1.6f	,	(new Vector3( 0, 0, 0 ))	,	-0.2f,  1.0f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 174 ),
		//"41:ヒヨコ5"(Dummy)
		new CommonData(0.12705883f,	"em_01"	,	1.6f	,	(new Vector3( 0, 0, 0 ))	,	 0.3f,  1.2f,  0, new SyokuEffectType(0, 148, 314, 330, 333, 336, 339, 374), 70 ),

};

	//エフェクトデータ
	public static SkillEffectData[] S_SKILL_EFFECT_DATA = new SkillEffectData[] {
		new SkillEffectData(-1, -1, "-1" ,-1),//"Error"
		new SkillEffectData(14, -1, "btl_se58" ,0 ),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(-1, -1, "-1" ,-1),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),

		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(297,318,"btl_se94" ,0 ),
		new SkillEffectData(297,318,"btl_se94" ,0 ),
		new SkillEffectData(302, 321, "btl_se94" ,0 ),
		new SkillEffectData(302, 321, "btl_se94" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(296,360,"btl_se94" ,0 ),
		new SkillEffectData(304, 328, "btl_se94" ,0 ),

		new SkillEffectData(303,-1, "btl_se94", 0 ),
		new SkillEffectData(292,-1, "btl_se94", 0 ),
		new SkillEffectData(290,-1, "btl_se94", 0 ),
		new SkillEffectData(292,354,"btl_se94", 0 ),
		new SkillEffectData(292,354,"btl_se94", 0 ),
		new SkillEffectData(300,-1, "btl_se94", 0 ),
		new SkillEffectData(307, 324, "btl_se501" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),

		new SkillEffectData(306, 327, "btl_se502" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(305, 325, "btl_se500" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(64, -1, "-1" ,0 ),
		new SkillEffectData(292,-1, "-1"	,0 ),
		new SkillEffectData(65, -1, "-1" ,0 ),

		new SkillEffectData(292,-1, "-1" ,0 ),
		new SkillEffectData(66, -1, "-1" ,0 ),
		new SkillEffectData(292,-1, "-1" ,0 ),
		new SkillEffectData(292,-1, "-1" ,0 ),
		new SkillEffectData(292,-1, "-1" ,0 ),
		new SkillEffectData(-1, -1, "-1"	,-1),
		new SkillEffectData(-1, -1, "-1"	,-1),
		new SkillEffectData(-1, -1, "-1"	,-1),

		new SkillEffectData(-1, -1, "-1"	,-1),
		new SkillEffectData(-1, -1, "-1"	,-1),
		new SkillEffectData(-1, -1, "-1"	,-1),
		new SkillEffectData(-1, -1, "-1"	,-1),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),

		new SkillEffectData(298, -1, "btl_se502" ,0 ),
		new SkillEffectData(298, -1, "btl_se502" ,0 ),
		new SkillEffectData(293,-1, "btl_se508" ,0 ),
		new SkillEffectData(298, 326, "btl_se502" ,0 ),
		new SkillEffectData(-1, -1, "-1" ,-1  ),
		new SkillEffectData(-1, -1, "-1" ,- 1 ),
		new SkillEffectData(-1, -1, "-1" ,- 1 ),

		new SkillEffectData(290, -1, "btl_se93" ,0 ),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),
		new SkillEffectData(297, -1, "-1" ,0 ),
		new SkillEffectData(297, -1, "-1" ,0 ),
		new SkillEffectData(302, -1, "-1" ,0 ),
		new SkillEffectData(302, -1, "-1" ,0 ),

		new SkillEffectData(306, -1, "btl_se58" ,0 ),
		new SkillEffectData(306, 319, "btl_se58" ,0 ),
		new SkillEffectData(302, -1, "-1" ,0 ),
		new SkillEffectData(306, 357, "btl_se503" ,0 ),
		new SkillEffectData(306, -1, "btl_se94" ,0 ),
		new SkillEffectData(302, 322, "btl_se94" ,0 ),
		new SkillEffectData(302, -1, "btl_se94" ,0 ),
		new SkillEffectData(345, -1, "btl_se58" ,0 ),

		new SkillEffectData(306, -1, "btl_se94" ,0 ),
		new SkillEffectData(302, 323, "btl_se94" ,0 ),
		new SkillEffectData(305, 329, "btl_se500" ,0 ),
		new SkillEffectData(302, -1, "btl_se94" ,0 ),
		new SkillEffectData(14, -1, "-1" , 0 ),
		new SkillEffectData(14, -1, "-1"	,0 ),
		new SkillEffectData(-1, -1, "-1"	,0 ),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),

		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(295, -1, "btl_se503" ,0 ),
		new SkillEffectData(297, 356, "btl_se94" ,0 ),
		new SkillEffectData(295, 317, "btl_se503" ,0 ),
		new SkillEffectData(295, 317, "btl_se503" ,0 ),
		new SkillEffectData(295, 320, "btl_se503" ,0 ),
		new SkillEffectData(295, 320, "btl_se503" ,0 ),

		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(305, 325, "btl_se500" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(292,-1, "btl_se94" ,0 ),
		new SkillEffectData(292, -1, "btl_se94" ,0 ),
		new SkillEffectData(297, 318, "btl_se94" ,0 ),

		new SkillEffectData(302, 321, "btl_se94" ,0 ),
		new SkillEffectData(14, -1, "btl_se58" ,0 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),

		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),

		new SkillEffectData(297, -1, "btl_se94" ,0 ),
		new SkillEffectData(302, -1, "btl_se94" ,0 ),

		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(-1, -1, "-1"	,- 1 ),
		new SkillEffectData(295, 359, "btl_se503" ,0 ),
		
	};

	/// <summary>
	/// One load type per character kind, indexed 0..41 as the labels show. That is 42 entries, the
	/// same count as S_MONSTER_DATA. If the same kind index is used for both tables, a kind added
	/// to only one of them throws when the shorter array is indexed. Several kinds share a type,
	/// such as INSECT for 23, 24, 25 and 30.
	/// </summary>
	public static ParamEffectList.eLoadType [] S_CHARKIND_TO_LOADTYPE=
	{
		ParamEffectList.eLoadType.NONE,		//	ERROR 0
		ParamEffectList.eLoadType.NONE,		//	ROAD 1
		ParamEffectList.eLoadType.NONE,		//	FLY 2
		ParamEffectList.eLoadType.DRAGON,	//	DRAGON 3
		ParamEffectList.eLoadType.NONE,		//	IMPERIAL 4
		ParamEffectList.eLoadType.GATEKEEPER,//	GATEKEEPER 5
		ParamEffectList.eLoadType.DINOSAUR,	//	DINOSAUR 6
		ParamEffectList.eLoadType.INOPIG,	//	INOPIG 7
		ParamEffectList.eLoadType.MOTHERPIG,	//	MOTHERPIG 8
		ParamEffectList.eLoadType.BEE,		//	BEE 9
		ParamEffectList.eLoadType.WOLF,		//	WOLF	10
		ParamEffectList.eLoadType.NONE,		//	DRUM 11
		ParamEffectList.eLoadType.SCORPION,	//	SCORPION 12
		ParamEffectList.eLoadType.SPIDER,	// 	SPIDER 13
		ParamEffectList.eLoadType.CYCLOPS,	//	CYCLOPS 14
		ParamEffectList.eLoadType.B_BOSS1,	//	B_BOSS1 15
		ParamEffectList.eLoadType.B_GATEKEEPER,//B_GATEKEEPER 16
		ParamEffectList.eLoadType.B_DINOSAUR,//	B_DINOSAUR 17
		ParamEffectList.eLoadType.B_CYCLOPS,//	B_CYCLOPS 18
		ParamEffectList.eLoadType.B_HYDRA,	//	B_HYDRA 19
		ParamEffectList.eLoadType.B_MOTHERPIG,//	B_MOTHERPIG 20
		ParamEffectList.eLoadType.NONE	,	//	GOLEM 21
		ParamEffectList.eLoadType.NONE,		//	AKTHARN 22
		ParamEffectList.eLoadType.INSECT,	//	INSECT 23
		ParamEffectList.eLoadType.INSECT,	//	INSECT2 24
		ParamEffectList.eLoadType.INSECT,	//	INSECT3 25
		ParamEffectList.eLoadType.WORMS,	//	WORMS 26
		ParamEffectList.eLoadType.ANGLER,	//	ANGLER 27
		ParamEffectList.eLoadType.RABBIT,	//	RABBIT 28
		ParamEffectList.eLoadType.WORMS,	//	WORMS2 29
		ParamEffectList.eLoadType.INSECT,	//	INSECT4 30
		ParamEffectList.eLoadType.BEE,		//	BEE2 31
		ParamEffectList.eLoadType.SCORPION,	//	RED_SCORPION 32
		ParamEffectList.eLoadType.SCORPION,	//	GREEN_SCORPION 33
		ParamEffectList.eLoadType.INOPIG,	//	INOPIG2 34
		ParamEffectList.eLoadType.MOTHERPIG,//	MOTHERPIG2 35
		ParamEffectList.eLoadType.WOLF,		//	WOLF2 36
		ParamEffectList.eLoadType.CYCLOPS,	//	CYCLOPS_ORANGE 37
		ParamEffectList.eLoadType.NONE,		//	HEART 38
		ParamEffectList.eLoadType.NONE,		//	TERRITORY 39
		ParamEffectList.eLoadType.BEE,		//	WING 40
		ParamEffectList.eLoadType.SCORPION	//	Scorpion 41
	};


	//カメラ関連
	public class BattleCameraData
	{
		/// <summary>
		/// Stores the four values unchanged; there is no validation or clamping of the angles or
		/// the view.
		/// </summary>
		public BattleCameraData( Vector3 _lookAt , Vector3 _rotation , Vector3 _offset , float _view )
		{
			lookAt		= _lookAt;
			rotation	= _rotation;
				offset		= _offset;
			view		= _view;
		}
		/// <summary>
		/// All eight table entries use the origin here, so only rotation, offset and view differ
		/// between them.
		/// </summary>
		public Vector3	lookAt;		//基準になる座標
		/// <summary>
		/// Its own comment reads this vector's components as angles in degrees.
		/// </summary>
		public Vector3	rotation;	//注視点(X:基準点からの角度　Y:前後カメラの回転　Z:左右カメラの回転)
		public Vector3	offset;		//上下左右前後の座標にずれを持たせる
		/// <summary>
		/// 25 for the intro camera and 60 for every other entry.
		/// </summary>
		public float	view;		//カメラの広さ(バトル以外の画面はデフォルトに戻す)
	}
    /// <summary>
    /// Eight camera setups picked by index. Entry 0 is the intro shot with the narrow view of 25;
    /// entries 1..7 share X rotation -3 and view 60, and differ in their Y rotation and position
    /// offset.
    /// </summary>
    static public BattleCameraData[] S_CAMERA_DATA = new BattleCameraData[]{
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( 16 , 302, 0 ) , new Vector3( 12.8f , 4, -5.7f ) , 25.0f ),	//カメラ開始演出用
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -20, 0 ) , new Vector3( 0f , 1, -2 ) , 60.0f ),	//カメラ前線(Debug)
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -25, 0 ) , new Vector3( 0f , 1, -2 ) , 60.0f ),		//カメラ左展開
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -35, 0 ) , new Vector3( 0.5f , 1, -2 ) , 60.0f ),		//カメラ中央展開
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -20, 0 ) , new Vector3( 1.7f , 1, -2 ) , 60.0f ),		//カメラ右展開
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -25, 0 ) , new Vector3( 3.2f , 1, -2.3f ) , 60.0f ),	//カメラ１ｐ
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -30, 0 ) , new Vector3( 4.7f , 1, -2.6f ) , 60.0f ),		//カメラベース
		new BattleCameraData( new Vector3( 0 , 0, 0 ) , new Vector3( -3 , -10, 0 ) , new Vector3( 1.4f , 1, -8.57f ) , 60.0f ),		//カメラPナ関連
	};

}
