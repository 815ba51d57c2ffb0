/*
 * Holds the battle screen's display state in static fields, bridging the battle logic and the UI.
 * Reset() must run first: it allocates the five CharaState slots, which CalcChara dereferences
 * without a null check. CalcChara takes the BattleMain and copies cost, time, camp HP and damage
 * totals from BattleMain.Calc. It eases the displayed HP bars and damage counter toward their
 * targets, and rebuilds each allied slot's HP, skills, state and button flags. Requests stored in
 * the fields are read back through the Check methods, which clear the request on read by default.
 */
using UnityEngine;

using System;
using System.Collections.Generic;


//-------------------------------------------------------------------------------------------------
// バトル画面用定数/状態管理
//-------------------------------------------------------------------------------------------------

public static class BattleDispState {

    /// <summary>
    /// Status icons a unit can show; m_Chara_StatusIcon holds the ones currently displayed. Members
    /// take implicit values from 0 in declaration order, so inserting one renumbers every later
    /// member.
    /// </summary>
    public enum eCharaStatusIcon {
        ICO_BTL_ST_ATK_DW = 0,
        ICO_BTL_ST_ATK_UP,
        ICO_BTL_ST_DEATH,
        ICO_BTL_ST_DEF_DW,
        ICO_BTL_ST_DEF_UP,
        ICO_BTL_ST_FURY,
        ICO_BTL_ST_PARA,
        ICO_BTL_ST_POI,
        ICO_BTL_ST_SHIELD,
        ICO_BTL_ST_SPD_DW,
        ICO_BTL_ST_SPD_UP,
        ICO_BTL_ST_ZOM,
        ICO_BTL_ST_MIGHTY,
        ICO_BTL_ST_HEAL_DW,
        ICO_BTL_ST_HEAL_UP,
		ICO_BTL_ST_COUNT,
		ICO_BTL_ST_MINI,
        ICO_BTL_ST_COST_DW,
        ICO_BTL_ST_ASPD_UP,
        ICO_BTL_ST_ASPD_DW,
    }

    //-------------------------------------------------------------------------------------------------
    // ボンバードラ系演出スキルの状態
    //-------------------------------------------------------------------------------------------------
    //バトル中に行動予約を受けるバトルメインロジック側で使用しない
    public static bool s_BombDora_UseSkillRequest = false; //状態と兼ねる
    /// <summary>
    /// Set only by CalcBombDora: true when a positive skill id exists and Calc.playerSkillOnce is
    /// still true. s_BombDora_UseSkillRequest is read and cleared separately by
    /// CheckBombDoraSkillRequest.
    /// </summary>
    public static bool s_BombDora_IsEnable          = false; //ボンバードラ演出できるよ
    /// <summary>
    /// -1 until CalcBombDora copies btlDataInfo.playerSkill_id; Reset() returns it to -1.
    /// </summary>
    public static int  s_BombDora_SkillId           = -1;  //発動できるスキルID

    //-------------------------------------------------------------------------------------------------
    // 各キャラの状態
    //-------------------------------------------------------------------------------------------------
    public class CharaState {
        //状態に応じた各フラグとか
        public int  m_Chara_SortieLaneRequest = -1; //行動予約を受けるバトルメインロジック側で-1判定に使用
        /// <summary>
        /// Same convention as the lane request: a value of 0 or more is a pending request, -1 means
        /// none, and CheckCharaSkillRequest consumes it.
        /// </summary>
        public int  m_Chara_SkillRequest      = -1; //スキル予約
        /// <summary>
        /// Consumed by CheckCharaEscapeRequest.
        /// </summary>
        public bool m_Chara_EscapeRequest     = false; //撤退ボタン処理

        //このフラグで状態管理している
        public eStateType m_Chara_StateType            = eStateType.None;
        /// <summary>
        /// The previous call's state, copied at the start of CalcChara before the current state is
        /// cleared, so comparing the two shows a transition.
        /// </summary>
        public eStateType m_Chara_StateType_Old        = eStateType.None;
        /// <summary>
        /// Frames shown for the current state: 120 - coolStopFrame while IsReturn, coolFrame while
        /// IsDamage, and 0 for IsGo and IsRecover.
        /// </summary>
        public int        m_Chara_StateType_Timer      = 0;

        /// <summary>
        /// Recomputed on each CalcChara call: cleared at the top, then set only for a
        /// respawn-listed unit whose coolStopFrame is past 120 and whose sally cost fits the
        /// current cost.
        /// </summary>
        public bool m_Chara_IsGoEnable = false; //出撃ボタン押せる (出撃ボタン非表示と兼ねた)
        /// <summary>
        /// Recomputed on each call; true only in IsGo, with enough cost for the cheapest unlocked
        /// attack skill and a full cool-time gauge.
        /// </summary>
        public bool m_Chara_IsSkillEnable = false; //スキルボタンおせる

        public int  m_Chara_Hp                  = 0; //キャラHP
        public int  m_Chara_MaxHP     = 0;
        /// <summary>
        /// 0 when the sortied unit is on RANE_1, 1 for any other lane, and -1 when not sortied;
        /// cleared to -1 at the top of each CalcChara.
        /// </summary>
        public int  m_Chara_Rane                = -1;//ランク

        public int   m_Chara_SallyCost          = 0; //出撃コスト
        /// <summary>
        /// Ratio of skillTime to skillTimeMax, kept within 0..1. It is 1 when skillTimeMax is 0 or
        /// less, and 0 when the ratio falls outside the range. Skill use needs it at 1.
        /// </summary>
        public float m_Chara_CoolTimePer = 0;     //クールタイム割合 表示メモリ

        /// <summary>
        /// Copied from unitinfo.commandLock on each call.
        /// </summary>
        public bool m_Chara_IsControlPanelEnable = false; //操作パネル押せる
        public bool m_Chara_IsEscapeButtonEnable      = false;//操作パネル中の撤退ボタンおせる

        /// <summary>
        /// Cheapest cost among the unit's unlocked attack skills. It stays at 99999 when there is
        /// none, which keeps the skill button off unless the current cost reaches that value.
        /// </summary>
        public int m_Chara_SkillCostMin = 0; //緊急スキルコスト関係で必要になった。
        //緊急スキル情報
        public int[] m_Chara_SkillId      = new int[3]; //操作パネル中のID
		public int[] m_Chara_SKillType    = new int[3];	//操作パネル中のSkillType
        public int[] m_Chara_SkillLevel   = new int[3]; //操作パネル中のSkillLevel
        /// <summary>
        /// Computed cost for attack skills, and 0 for every other skill type.
        /// </summary>
        public int[] m_Chara_SkillCost    = new int[3];
        public int[] m_Chara_SkillIcon    = new int[3];
        /// <summary>
        /// 1 when the matching skillN_notuse is 1, otherwise 0. Locked skills are left out of
        /// m_Chara_SkillCostMin.
        /// </summary>
        public int[] m_Chara_SkillLock    = new int[3];

        /// <summary>
        /// Cleared by Reset; CalcChara does not touch it.
        /// </summary>
        public bool m_Chara_View_SelectLR = false; //ドロップリストの選択された情報

        /// <summary>
        /// -1 until CalcChara copies playerinfo.unitId into the slot.
        /// </summary>
        public long m_Chara_UnitId                = -1;

        public List<eCharaStatusIcon> m_Chara_StatusIcon = new List<eCharaStatusIcon>();// 今表示してるステータスアイコン

        /// <summary>
        /// Leaves the skill arrays at 0. Call Reset() to bring them to -1, as BattleDispState.Reset
        /// does right after construction.
        /// </summary>
        public CharaState(){
        }

        /// <summary>
        /// Returns the pending lane request (0 or more), or -1 when there is none. With a_resetflag
        /// true (the default) the request is cleared, so a second call returns -1; pass false to
        /// peek without consuming it.
        /// </summary>
        public int CheckCharaSortieLaneRequest(bool a_resetflag = true) {
            //0ー2で返す
            //-1の時は行動予約なし。 内部でフラグをオフにもしてる。
            if (m_Chara_SortieLaneRequest >= 0) {
                int val = m_Chara_SortieLaneRequest;
                if (a_resetflag) {
                    m_Chara_SortieLaneRequest = -1;
                }
                return val;
            }
            return -1;
        }
        
        /// <summary>
        /// Returns true once for a pending escape request and clears it unless a_resetflag is
        /// false.
        /// </summary>
        public bool CheckCharaEscapeRequest(bool a_resetflag = true) {
            if (m_Chara_EscapeRequest) {
                bool val = m_Chara_EscapeRequest;
                if (a_resetflag) {
                    m_Chara_EscapeRequest = false;
                }
                return val;
            }
            return false;
        }

        /// <summary>
        /// Same consume-on-read pattern as CheckCharaSortieLaneRequest, applied to the skill
        /// request.
        /// </summary>
        public int CheckCharaSkillRequest(bool a_resetflag = true) {
            //0ー2で返す
            //-1の時はスキルなし。 内部でフラグをオフにもしてる。
            if (m_Chara_SkillRequest >= 0) {
                int val = m_Chara_SkillRequest;
                if (a_resetflag) {
                    m_Chara_SkillRequest = -1;
                }
                return val;
            }
            return -1;
        }
        
        /// <summary>
        /// Returns the slot to its unsortied state: requests off, state None, lane and unit id -1,
        /// stats 0, every skill slot -1 and no status icons.
        /// </summary>
        public void Reset(){
            m_Chara_SortieLaneRequest = -1;
            m_Chara_EscapeRequest = false;
            m_Chara_StateType = eStateType.None;
            m_Chara_StateType_Old = eStateType.None;
            m_Chara_StateType_Timer = 0;
            m_Chara_IsGoEnable = false;
            m_Chara_IsSkillEnable = false;
            m_Chara_Rane = -1;
            m_Chara_Hp = 0;
            m_Chara_MaxHP = 0;
            m_Chara_SallyCost = 0;
            m_Chara_CoolTimePer = 0;
            m_Chara_UnitId = -1;
            m_Chara_IsControlPanelEnable = false;
            m_Chara_IsEscapeButtonEnable = false;
            m_Chara_SkillCostMin = 0;
            for( int i = 0 ; i < m_Chara_SkillCost.Length ; i++ ) {
                m_Chara_SkillId[i] = -1;
                m_Chara_SKillType[i] = -1;
                m_Chara_SkillLevel[i] = -1;
                m_Chara_SkillCost[i] = -1;
                m_Chara_SkillIcon[i] = -1;
                m_Chara_SkillLock[i] = -1;
            }
            m_Chara_View_SelectLR = false;
            m_Chara_StatusIcon.Clear();
        }

        /// <summary>
        /// Per-frame display state derived in CalcChara. None also covers three cases: units
        /// neither sortied nor in the respawn list, full-HP units past the 120-frame return, and
        /// every unit before s_Main_Initialize is set.
        /// </summary>
        public enum eStateType {
            None,   //                 どこからも遷移できるのは出撃時
            IsGo,   //出撃後           出撃、Hp減少時の遷移先(回避ポップ)、回復終了、
            IsReturn,   //リスポン中   リスポン終了時の遷移先、
            IsRecover,  //回復中        回復終了時遷移先、
            IsDamage,   //被弾中        被弾終了時の遷移先
        }
    }



    //-------------------------------------------------------------------------------------------------
    // ここからが「キャラクター順に回す情報」。キャラが増えてもIndexで弄ってりゃ問題ないのよ
    //-------------------------------------------------------------------------------------------------
    public static CharaState[] s_Chara_State = new CharaState[5]; 


    //-------------------------------------------------------------------------------------------------
    // 下記は別枠で保持したほうがスッキリする系
    //-------------------------------------------------------------------------------------------------
    public static bool  s_Main_Initialize       = false;    //初期化
    /// <summary>
    /// Copied from Calc.torchCostNow on each call and compared against sally and skill costs to
    /// enable buttons.
    /// </summary>
    public static float s_Main_TorchCost_Now    = 0;        //現在のコスト
    public static float s_Main_TorchCost_Max    = 0;        //コスト上限
    /// <summary>
    /// -1 when no control panel is open; Reset() restores -1.
    /// </summary>
    public static int   s_Main_ControlPanelOpen_UnitPos = -1;//操作パネル開いているかのフラグ
    public static bool s_Main_OtherTouchCancelSystem = true; //他タッチ操作時に左クリックしてなくてもメニューを閉じるシステムの禁止フラグ
    public static bool s_Main_AutoPause_Disable = false;     //Invisible.csで設定される。vanguardでバトルが終了しないで停止しちゃう対策用

    /// <summary>
    /// Copied from Calc.GameTime in CalcChara after the rand seed is taken, so the seed uses the
    /// previous call's value. It is 9999 after Reset.
    /// </summary>
    public static int  s_Main_GameTime          = 9999;     //ゲーム時間(フレーム)
    /// <summary>
    /// Displayed damage counter, which climbs toward s_Main_TotalDamage_Raw in CalcChara.
    /// </summary>
    public static long s_Main_TotalDamage       = 0;        //トータルダメージ
    public static long s_Main_TotalDamage_Old   = 0;        //前回トータルダメージ
    /// <summary>
    /// Latest Calc.totalDamage, the target of the eased counter.
    /// </summary>
    public static long s_Main_TotalDamage_Raw   = 0;  
    public static long s_Main_EnemyTotalDamage      = 0;    //敵トータルダメージ
    public static long s_Main_EnemyTotalDamage_Old  = 0;    //敵前回トータルダメージ
    /// <summary>
    /// Latest Calc.enemyTotalDamage; the enemy counter snaps to it without easing.
    /// </summary>
    public static long s_Main_EnemyTotalDamage_Raw  = 0;

    /// <summary>
    /// Displayed camp HP for side 0, eased toward Calc.GetImperialHp(0).
    /// </summary>
    public static long s_Main_HpBar_MyHp        = 0;  //陣営HPバー(MAX)
    public static long s_Main_HpBar_EnemyHp     = 0;       //陣営HPバー(MIN)
    /// <summary>
    /// Both maxima are copied from GetImperialMaxHp on each call.
    /// </summary>
    public static long s_Main_HpBar_MyMaxHp      = 0;        //陣営HPの最大値
    public static long s_Main_HpBar_EnemyMaxHp   = 0;        //陣営HPの最大値

    //陣営HPバーエフェクト用の旧値
    public static long s_Main_HpBar_MyHp_Old    = 0;    
    /// <summary>
    /// Both _Old values hold the bar value from before the current call's update, so a difference
    /// from the current value means the bar moved this frame.
    /// </summary>
    public static long s_Main_HpBar_EnemyHp_Old = 0;

    /// <summary>
    /// Computed from the team arrays only while s_Main_Initialize is false, then kept for the rest
    /// of the battle.
    /// </summary>
    public static long s_Main_PowerValue_My     = 0; //進行度合にあわせた小技のPowerValue
    public static long s_Main_PowerValue_Enemy  = 0; //進行度合にあわせた小技のPowerValue

	/// <summary>
	/// Copies the battle's player skill id and sets s_BombDora_IsEnable. An id of 0 or less
	/// disables it, as does Calc.playerSkillOnce being false; otherwise it is enabled.
	/// </summary>
	public static void CalcBombDora(BattleMain a_battlemain) {
        //ボンバードラ系のスキルを取得してみる
        s_BombDora_SkillId = a_battlemain.Calc.btlDataInfo.playerSkill_id;

        //スキル実行できるかの判定
        if( s_BombDora_SkillId <= 0 ) {
            s_BombDora_IsEnable = false;
        }else if( a_battlemain.Calc.playerSkillOnce == false ) {
            //すでに実行済み
            s_BombDora_IsEnable = false;
        }else {
            s_BombDora_IsEnable = true; //後は吹き出し演出設定をみて決定してもらう。
        }
    }

    //-------------------------------------------------------------------------------------------------
    // CalcChara()
    //-------------------------------------------------------------------------------------------------
    public static void CalcChara(BattleMain a_battlemain)
    {
        //毎フレームの状態を初期化
        for( int i = 0 ; i < s_Chara_State.Length ; i ++ ) {
            // This loop clears per-frame flags on all five slots, even ones no unit fills; slots
            // whose unit is skipped below keep state None and lane -1. It throws if Reset() has
            // not allocated the slots.
            s_Chara_State[i].m_Chara_StateType_Old = s_Chara_State[i].m_Chara_StateType;
            s_Chara_State[i].m_Chara_StateType = CharaState.eStateType.None;
            s_Chara_State[i].m_Chara_IsGoEnable = false;
            s_Chara_State[i].m_Chara_IsSkillEnable = false;
            s_Chara_State[i].m_Chara_Rane = -1;
        }

        //ランダムケーション用　情報を濁す用
        long rand = ((s_Main_GameTime + 321) * 15437L);

        //スタートで許可したコストを得たり
        s_Main_TorchCost_Now = a_battlemain.Calc.torchCostNow;
        s_Main_TorchCost_Max = a_battlemain.Calc.torchCostMax;

        //-------------------------------------------------------------------------------------------------
        //陣営戦闘力
        // ここでの戦闘力は、最初に出撃したキャラの戦闘力
        //-------------------------------------------------------------------------------------------------
        if( !s_Main_Initialize ) {
            // Runs on every call until s_Main_Initialize becomes true, rebuilding both teams'
            // power values from scratch. Each side's arrays are sized to the full player list and
            // indexed by list position, so each array holds zeros at the other side's entries.
            long[] mynAtk_p = new long[ a_battlemain.Calc.btlPlayerInfo.Count ];   
            long[] mynDef_p = new long[ mynAtk_p.Length ];   
            long[] mynHp_p = new long[ mynAtk_p.Length ];   
            long[] mynRec_p = new long[ mynAtk_p.Length ];   
            long[] mynLevel_p = new long[ mynAtk_p.Length ];   
            long[] mySkill_p = new long[ mynAtk_p.Length ];   

            long[] emnAtk_p =  new long[ a_battlemain.Calc.btlPlayerInfo.Count ];  
            long[] emnDef_p =  new long[ emnAtk_p.Length ];  
            long[] emnHp_p =  new long[ emnAtk_p.Length ];  
            long[] emnRec_p =  new long[ emnAtk_p.Length ];  
            long[] emnLevel_p =  new long[ emnAtk_p.Length ];  
            long[] emnSkill_p =  new long[ emnAtk_p.Length ];  
            
            //計算・加算用の値を用意
            for( int i = 0 ; i < mynAtk_p.Length ; i ++ ) {
                mynAtk_p[i] = 0;
                mynDef_p[i] = 0;
                mynHp_p[i] = 0;
                mynRec_p[i] = 0;
                mynLevel_p[i] = 0;
                mySkill_p[i] = 0;
            }
            for( int i = 0 ; i < emnAtk_p.Length ; i ++ ) {
                emnAtk_p[i] = 0;
                emnDef_p[i] = 0;
                emnHp_p[i] = 0;
                emnRec_p[i] = 0;
                emnLevel_p[i] = 0;
                emnSkill_p[i] = 0;
            }

            long myAllyAsstedValue = 0;
            long emAllyAssistValue = 0;
            long mynAssist_Hp = 0;
            long mynAssist_Atk = 0;
            long mynAssist_Def = 0;
            long mynAssist_Rec = 0;
            long mynAssist_ToHum = 0;
            long mynAssist_ToDragon = 0;
            long mynAssist_ToBeast = 0;
            long mynAssist_ToInsect = 0;
            long emnAssist_Hp = 0;
            long emnAssist_Atk = 0;
            long emnAssist_Def = 0;
            long emnAssist_Rec = 0;
            long emnAssist_ToHum = 0;
            long emnAssist_ToDragon = 0;
            long emnAssist_ToBeast = 0;
            long emnAssist_ToInsect = 0;

            //アシストレベルの抽出
            //マイお助けキャラ
            {
                mynAssist_Hp = ComUser.GetSupportData(ParamSupport.Type.Hp).m_Value;
                mynAssist_Atk = ComUser.GetSupportData(ParamSupport.Type.Attack).m_Value;
                mynAssist_Def = ComUser.GetSupportData(ParamSupport.Type.Defence).m_Value;
                mynAssist_Rec = ComUser.GetSupportData(ParamSupport.Type.Recover).m_Value;
                mynAssist_ToHum = ComUser.GetSupportData(ParamSupport.Type.VsHuman).m_Value;
                mynAssist_ToDragon = ComUser.GetSupportData(ParamSupport.Type.VsDragon).m_Value;
                mynAssist_ToBeast = ComUser.GetSupportData(ParamSupport.Type.VsBeast).m_Value;
                mynAssist_ToInsect = ComUser.GetSupportData(ParamSupport.Type.VsInsect).m_Value;
                mynAssist_Hp = ComBattle.ArenaEnSupportPrm[0];
                mynAssist_Atk = ComBattle.ArenaEnSupportPrm[1];
                mynAssist_Def = ComBattle.ArenaEnSupportPrm[2];
                mynAssist_Rec = ComBattle.ArenaEnSupportPrm[3];
                mynAssist_ToHum = ComBattle.ArenaEnSupportPrm[4];
                mynAssist_ToDragon = ComBattle.ArenaEnSupportPrm[5];
                mynAssist_ToBeast = ComBattle.ArenaEnSupportPrm[6];
                mynAssist_ToInsect = ComBattle.ArenaEnSupportPrm[7];

                // Combines the eight support values taken from ComBattle.ArenaEnSupportPrm into
                // one value, which is passed into the player team's GetPowerValue_Team.
                myAllyAsstedValue = ParamWeapon.GetPowerValue_Support(mynAssist_Hp,mynAssist_Atk,mynAssist_Def,mynAssist_Rec,
                                                                      mynAssist_ToHum,mynAssist_ToDragon,mynAssist_ToBeast,mynAssist_ToInsect);
            }
            //敵お助けキャラ
            {
                emnAssist_Hp = 0;
                emnAssist_Atk = 0;
                emnAssist_Def = 0;
                emnAssist_Rec = 0;
                emnAssist_ToHum = 0;
                emnAssist_ToDragon = 0;
                emnAssist_ToBeast = 0;
                emnAssist_ToInsect = 0;
                
                // The enemy support value is computed from all-zero inputs.
                emAllyAssistValue = ParamWeapon.GetPowerValue_Support(emnAssist_Hp,emnAssist_Atk,emnAssist_Def,emnAssist_Rec,
                                                                      emnAssist_ToHum,emnAssist_ToDragon,emnAssist_ToBeast,emnAssist_ToInsect);
            }

            //キャラ戦闘力
            //パワーバリューのために必要な情報をブキに計算させている
            for( int i = 0 ; i < a_battlemain.Calc.btlPlayerInfo.Count ; i ++ ) {
                // Each player's atk, def, life and magRec go through the ParamWeapon calculators
                // with its kind, and its three skill ids and levels become one skill value. SIDE_A
                // fills the my arrays; any other side fills the enemy arrays.
                PlayerDataInfo player =  a_battlemain.Calc.btlPlayerInfo[i];
                if( player.side == eTeamSide.SIDE_A ) {
                    //自キャラ
                    mynAtk_p[i] = ParamWeapon.CalcAttack_FacAndSupport(player.atk,(int)player.kind,false,false);
                    mynDef_p[i] = ParamWeapon.CalcDefence_FacAndSupport(player.def,(int)player.kind,false,false);
                    mynHp_p[i] = ParamWeapon.CalcHp_FacAndSupport(player.life,(int)player.kind,false,false);
                    mynRec_p[i] = ParamWeapon.CalcRecover_FacAndSupport(player.magRec,(int)player.kind,false,false);
                    mynLevel_p[i] = player.charLevel;
                    mySkill_p[i] = ParamWeapon.GetPowerValue_Skill( player.skill1_id, player.skill1_lv,
                                                                    player.skill2_id, player.skill2_lv,
                                                                    player.skill3_id, player.skill3_lv);
                }else {
                    //敵キャラ
                    emnAtk_p[i] = ParamWeapon.CalcAttack_FacAndSupport(player.atk,(int)player.kind,false,false);
                    emnDef_p[i] = ParamWeapon.CalcDefence_FacAndSupport(player.def,(int)player.kind,false,false);
                    emnHp_p[i] = ParamWeapon.CalcHp_FacAndSupport(player.life,(int)player.kind,false,false);
                    emnRec_p[i] = ParamWeapon.CalcRecover_FacAndSupport(player.magRec,(int)player.kind,false,false);
                    emnLevel_p[i] = player.charLevel;
                    emnSkill_p[i] = ParamWeapon.GetPowerValue_Skill( player.skill1_id, player.skill1_lv,
                                                                        player.skill2_id, player.skill2_lv,
                                                                        player.skill3_id, player.skill3_lv);
                }
            }

            s_Main_PowerValue_My = ParamWeapon.GetPowerValue_Team(mynAtk_p, mynDef_p, mynHp_p, mynRec_p, 
                                                                        mynLevel_p, mySkill_p,myAllyAsstedValue);
            s_Main_PowerValue_Enemy = ParamWeapon.GetPowerValue_Team(emnAtk_p, emnDef_p, emnHp_p, emnRec_p, 
                                                                        emnLevel_p, emnSkill_p,emAllyAssistValue);
        }

        //-------------------------------------------------------------------------------------------------
        //HPバー
        //-------------------------------------------------------------------------------------------------
        s_Main_HpBar_MyHp_Old = s_Main_HpBar_MyHp;
        s_Main_HpBar_EnemyHp_Old = s_Main_HpBar_EnemyHp;
        // Index 0 is side A's camp and index 1 the enemy's, matching the my/enemy field pairs.
        s_Main_HpBar_MyMaxHp = a_battlemain.Calc.GetImperialMaxHp(0);
        s_Main_HpBar_EnemyMaxHp = a_battlemain.Calc.GetImperialMaxHp(1);

        // A rise snaps the bar up at once. A drop closes half the gap per call, or all of it once
        // the gap is under 10, and the bar is clamped at 0. Example: bar 1000 with real HP 800
        // goes 900, 850, 825, 813 (12.5 truncated to 12), 807, then snaps to 800.
        if( s_Main_HpBar_MyHp != a_battlemain.Calc.GetImperialHp(0) ) {
            if( s_Main_HpBar_MyHp <= a_battlemain.Calc.GetImperialHp(0) ) {
                //回復した時
                s_Main_HpBar_MyHp = a_battlemain.Calc.GetImperialHp(0);
            }else {
                //ダメージを受けた時
                long MyHp_Sa = s_Main_HpBar_MyHp - a_battlemain.Calc.GetImperialHp(0);
                if( MyHp_Sa < 10 ) {
                    s_Main_HpBar_MyHp -= MyHp_Sa;
                }else {
                    s_Main_HpBar_MyHp -= (long)(MyHp_Sa / 2f);
                }
                if( s_Main_HpBar_MyHp < 0 ) {
                    s_Main_HpBar_MyHp = 0;
                }
            }
        }
        // Same snap-up and halving ease for the enemy bar against GetImperialHp(1).
        if( s_Main_HpBar_EnemyHp != a_battlemain.Calc.GetImperialHp(1) ) {
            if( s_Main_HpBar_EnemyHp <= a_battlemain.Calc.GetImperialHp(1) ) {
                //回復した時
                s_Main_HpBar_EnemyHp = a_battlemain.Calc.GetImperialHp(1);
            }else {
                //ダメージを受けた時
                long EnemyHp_Sa = s_Main_HpBar_EnemyHp - a_battlemain.Calc.GetImperialHp(1);
                if( EnemyHp_Sa < 10 ) {
                    s_Main_HpBar_EnemyHp -= EnemyHp_Sa;
                }else {
                    s_Main_HpBar_EnemyHp -= (long)(EnemyHp_Sa / 2f);
                }
                if( s_Main_HpBar_EnemyHp < 0 ) {
                    s_Main_HpBar_EnemyHp = 0;
                }
            }
        }
        

        //-------------------------------------------------------------------------------------------------
        //時刻
        //-------------------------------------------------------------------------------------------------
        s_Main_GameTime = a_battlemain.Calc.GameTime;


        //-------------------------------------------------------------------------------------------------
        //トータルダメージ
        //-------------------------------------------------------------------------------------------------
        if( s_Main_TotalDamage_Raw != a_battlemain.Calc.totalDamage ) {
            // The raw values simply mirror Calc; easing happens on the displayed values below.
            s_Main_TotalDamage_Raw = a_battlemain.Calc.totalDamage;
        }
        if( s_Main_EnemyTotalDamage_Raw != a_battlemain.Calc.enemyTotalDamage ) {
            s_Main_EnemyTotalDamage_Raw = a_battlemain.Calc.enemyTotalDamage;
        }

        // _Old keeps the value shown before this call's step, so the UI can tell whether the
        // counter moved.
        s_Main_TotalDamage_Old = s_Main_TotalDamage;
        // The counter never eases downward: if it is at or above the raw value it snaps to it.
        // Below it, a gap under 10 advances by 1 per call; otherwise it advances by gap / (5 +
        // rand % 5).
        if( s_Main_TotalDamage != s_Main_TotalDamage_Raw ) {
            //こういうイージングっぽくしたいんよ
            if( s_Main_TotalDamage >= s_Main_TotalDamage_Raw ) {
                s_Main_TotalDamage = s_Main_TotalDamage_Raw;
            }else {
                long SaD = s_Main_TotalDamage_Raw - s_Main_TotalDamage;
                if( SaD < 10 ) {
                    s_Main_TotalDamage += 1;
                }else {
                    // rand is (previous s_Main_GameTime + 321) * 15437, so for a non-negative
                    // rand, rand % 5 picks a divisor of 5 to 9 that varies with time. Example: a
                    // gap of 700 with rand % 5 == 2 adds 700 / 7 = 100.
                    s_Main_TotalDamage += ( SaD / (5 + (rand % 5)) ); 
                    //描画ランダム化
                }
            }
        }

        // The enemy counter copies the raw value directly with no easing.
        s_Main_EnemyTotalDamage_Old = s_Main_EnemyTotalDamage;
        if( s_Main_EnemyTotalDamage != s_Main_EnemyTotalDamage_Raw ) {
            s_Main_EnemyTotalDamage = s_Main_EnemyTotalDamage_Raw;
        }
        

        //-------------------------------------------------------------------------------------------------
        //操作パネル開いてるか
        //-------------------------------------------------------------------------------------------------
		if (a_battlemain.Calc.unitInfo != null) {
		// Walks every unit in Calc and fills the slot given by unitPos for side 0 players. A
		// missing player or unit info, another side, or a position outside 0..4 leaves that slot
		// with only the per-frame flags cleared.
		for (int i = 0; i < a_battlemain.Calc.unitLength; i++) {
			PlayerDataInfo playerinfo = a_battlemain.Calc.GetPlayerData(i);
			if(playerinfo != null){
				if (playerinfo.side == 0) {
					int position = playerinfo.unitPos;
					if(position < 0 || s_Chara_State.Length <= position){
						//範囲外
					}else{
						BattleUnitInfo unitinfo = a_battlemain.Calc.GetUnitInfo(playerinfo.unitId);
						if(unitinfo != null){
							//味方キャラの情報を取ってるんやで。
							//charstateにパラメータ詰めてるんやで。

							CharaState state = s_Chara_State[position];
							// Live stats are copied on every call.
							state.m_Chara_UnitId = playerinfo.unitId;
							state.m_Chara_Hp = unitinfo.life;
							state.m_Chara_MaxHP = unitinfo.lifeMax;
							state.m_Chara_SallyCost = unitinfo.sallyCost;
							state.m_Chara_IsControlPanelEnable = unitinfo.commandLock;
							// Escape is allowed by default. In an ARENA battle it is turned off
							// when any ArenaRegList entry has 16 as its first element.
							state.m_Chara_IsEscapeButtonEnable = true;
                            if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ) {
                                //アリーナマッチングランク戦はにげられな～い
                                for( int Ri = 0 ; Ri < ComBattle.ArenaRegList.Length ; Ri ++ ) {
                                    if( ComBattle.ArenaRegList[Ri][0] == 16 ) {
                                        state.m_Chara_IsEscapeButtonEnable = false;
                                    }
                                }
                            }

                            // A non-positive maximum counts as a full gauge; otherwise an
                            // out-of-range ratio is shown as empty.
                            if( unitinfo.skillTimeMax <= 0 ){
                                state.m_Chara_CoolTimePer = 1;
                            }else{
                                float CoolTimePer = unitinfo.skillTime / unitinfo.skillTimeMax;
                                if( 0 <= CoolTimePer && CoolTimePer <= 1.0f ) {
                                    state.m_Chara_CoolTimePer = CoolTimePer;
                                }else{
                                    state.m_Chara_CoolTimePer = 0.0f;
                                }
                            }

                            int costMin = 9999;

                            //緊急スキルとかいろいろ取得してみるう
                            //キャラ部隊セットアップ
                            int[] skill_id = new int[3];
                            int[] skill_lv = new int[3];
                            int[] skill_lock = new int[3];
                            skill_id[0] = playerinfo.skill1_id;
                            skill_lv[0] = playerinfo.skill1_lv;
                            skill_id[1] = playerinfo.skill2_id;
                            skill_lv[1] = playerinfo.skill2_lv;
                            skill_id[2] = playerinfo.skill3_id;
                            skill_lv[2] = playerinfo.skill3_lv;
                            if( playerinfo.skill1_notuse == 0 ) {
                                skill_lock[0] = 0;
                            }else if( playerinfo.skill1_notuse == 1 ) {
                                skill_lock[0] = 1;
                            }else {
                                skill_lock[0] = 0;
                            }
                            if( playerinfo.skill2_notuse == 0 ) {
                                skill_lock[1] = 0;
                            }else if( playerinfo.skill2_notuse == 1 ) {
                                skill_lock[1] = 1;
                            }else {
                                skill_lock[1] = 0;
                            }
                            if( playerinfo.skill3_notuse == 0 ) {
                                skill_lock[2] = 0;
                            }else if( playerinfo.skill3_notuse == 1 ) {
                                skill_lock[2] = 1;
                            }else {
                                skill_lock[2] = 0;
                            }
                            
                            costMin = 99999;
                            // All six slot arrays are cleared to -1 first, so slots left over
                            // after packing read as empty.
                            for( int j = 0 ; j < state.m_Chara_SkillId.Length ; j ++ ) {
                                state.m_Chara_SkillId[j] = -1;
							    state.m_Chara_SKillType[j] = -1;
                                state.m_Chara_SkillLevel[j] = -1;
                                state.m_Chara_SkillCost[j] = -1;
                                state.m_Chara_SkillIcon[j] = -1;
                                state.m_Chara_SkillLock[j] = -1;
							}
                            int newIndex = 0;
							// Skills with id > 0 are packed in order from slot 0: ids 0, 42, 7
							// become slots 0 and 1, with slot 2 left at -1. Skill parameter 3
							// selects the type.
							for( int j = 0 ; j < skill_id.Length ; j ++ ) {
								if( skill_id[j] > 0 ){
									state.m_Chara_SKillType[newIndex] = ParamCommon.GetSkill( skill_id[j] ).GetParam(3);
									if( state.m_Chara_SKillType[newIndex] == (int)eSkillType.ATTACK ){
										//スキルコストの取得
										int maxCostParam = ParamCommon.GetSkill( skill_id[j] ).GetParam(214);//MaxCostParamIndex
										int skillLv = skill_lv[j];
										int costper = ComUser.GetSkillLevelUpDataCostPerTbl(maxCostParam,skillLv);
										int skillCost = (int)( ParamCommon.GetSkill( skill_id[j] ).GetParam(4) * costper / 100.0f );
										if( unitinfo.skillManeger.SearchReceiveDataEff( eSkillEfficacy.SKILL_COST_DOWN ) ) {
											//スキルコスト削減
											skillCost = (int)(skillCost * ( 100 - unitinfo.skillManeger.GetSkillAddData( eSkillEfficacy.SKILL_COST_DOWN ) ) / 100);
										}
										
										int iconResNo = ParamCommon.GetSkill( skill_id[j] ).GetParam(2);
										state.m_Chara_SkillId[newIndex] = skill_id[j];
										state.m_Chara_SkillLevel[newIndex] = skill_lv[j];
										state.m_Chara_SkillCost[newIndex] = skillCost;
										state.m_Chara_SkillIcon[newIndex] = iconResNo;
										state.m_Chara_SkillLock[newIndex] = skill_lock[j];
										newIndex++;

										// Only unlocked attack skills lower costMin.
										if( skill_lock[j] <= 0 ) {
											if( costMin > skillCost ) {
												costMin = skillCost;
											}
										}
									}else{
										// Non-attack skills are listed with cost 0 and never
										// affect costMin.
										int skillCost = 0;
										int iconResNo = ParamCommon.GetSkill( skill_id[j] ).GetParam(2);
										state.m_Chara_SkillId[newIndex] = skill_id[j];
										state.m_Chara_SkillLevel[newIndex] = skill_lv[j];
										state.m_Chara_SkillCost[newIndex] = skillCost;
										state.m_Chara_SkillIcon[newIndex] = iconResNo;
										state.m_Chara_SkillLock[newIndex] = skill_lock[j];
										newIndex++;
									}
								}
							}
                            state.m_Chara_SkillCostMin = costMin;

                            //ステートの状態遷移管理
                            if( unitinfo.goFlag ) { 
                                //出撃中のキャラ
                                //-------------------------------------------------------------
                                //本旨の出撃中の判定
                                //-------------------------------------------------------------
                                state.m_Chara_StateType = CharaState.eStateType.IsGo;
                                // A sortied unit is IsGo with timer 0, and lane 0 on RANE_1 or 1
                                // otherwise.
                                state.m_Chara_StateType_Timer = 0;
                                if( unitinfo.rane == eBattleRane.RANE_1 ) { //0
                                    state.m_Chara_Rane = 0;
                                }else{ 
                                    state.m_Chara_Rane = 1;
                                }
                            }else if( a_battlemain.Calc.CheckRespawnList(playerinfo.unitId,eTeamSide.SIDE_A) ) {
                                //出撃中リストにはいてリスポーンリストにいる
                                //とんだ生霊が出撃中扱いになる恐れがあったのよ。
                                if( unitinfo.life < unitinfo.lifeMax ) {
                                    // Respawn-listed units with HP below max: with conditionFlag,
                                    // coolStopFrame up to 120 means IsReturn with the frames left
                                    // until 120 (coolStopFrame 30 gives 90). Beyond 120 it means
                                    // IsRecover, with sortie allowed if the cost covers the sally
                                    // cost. Without conditionFlag the unit is IsDamage, timed by
                                    // coolFrame.
                                    if( unitinfo.conditionFlag ) { //これがリスポン中かな
                                        //処理上120フレーム経ったら帰投するが、コンデイションがたってる間は120フレームを過ぎる
                                        //coolStopFrameをつかい、120フレームを超えてから判断する。
                                        if( unitinfo.coolStopFrame <= 120 ) {
                                            state.m_Chara_StateType = CharaState.eStateType.IsReturn;
                                            state.m_Chara_StateType_Timer = 120 - unitinfo.coolStopFrame;
                                        }else {
                                            state.m_Chara_StateType = CharaState.eStateType.IsRecover;
                                            state.m_Chara_StateType_Timer = 0;
                                            if( state.m_Chara_SallyCost <= s_Main_TorchCost_Now ) {
                                                state.m_Chara_IsGoEnable = true;
                                            }
                                        }
                                    }else {
                                        state.m_Chara_StateType = CharaState.eStateType.IsDamage;
                                        state.m_Chara_StateType_Timer = unitinfo.coolFrame;
                                    }
                                }else {
                                    // At full HP the same 120-frame return applies, but afterward
                                    // the state stays None and only the sortie button is enabled
                                    // when affordable.
                                    if( unitinfo.coolStopFrame <= 120 ) {
                                        state.m_Chara_StateType = CharaState.eStateType.IsReturn;
                                        state.m_Chara_StateType_Timer = 120 - unitinfo.coolStopFrame;
                                    }else { 
                                        if( state.m_Chara_SallyCost <= s_Main_TorchCost_Now ) {
                                            state.m_Chara_IsGoEnable = true;
                                        }
                                    }
                                }
                            }

                            // Before initialization every slot's state is forced to None, which
                            // also keeps the skill button off below.
                            if(!s_Main_Initialize) { //UI初回処理ではステートを初期化する
                                //初回処理考えてないので応急処置
                                state.m_Chara_StateType = CharaState.eStateType.None;
                            }

                            // Skill use needs all three conditions: IsGo, a current cost of at
                            // least m_Chara_SkillCostMin, and a full cool-time gauge.
                            if( state.m_Chara_StateType == CharaState.eStateType.IsGo ) {
                                if( s_Main_TorchCost_Now >= state.m_Chara_SkillCostMin ) {
                                    if( state.m_Chara_CoolTimePer >= 1.0f ) {
                                        state.m_Chara_IsSkillEnable = true;
                                    }
                                }
                            }

						}
					}

				}

			}


		}
		}






        //------------------------------------------------------------------------
        // 初期化
        //------------------------------------------------------------------------
        if( a_battlemain.Calc.GameFrameNum <= 2 ) {//このフレームが小っちぇから演出が崩れると思われる
            // For Calc.GameFrameNum of 2 or less the call ends here without setting
            // s_Main_Initialize, so the power calculation and the forced None state repeat on the
            // next call.
            return;
        }else {
            s_Main_Initialize = true;
        }
    }

    /// <summary>
    /// Returns true once for a pending bomb skill request and clears it unless a_resetflag is
    /// false. It does not consult s_BombDora_IsEnable or the skill id.
    /// </summary>
    public static bool CheckBombDoraSkillRequest(bool a_resetflag = true) {
        if( s_BombDora_UseSkillRequest ) {
            if(a_resetflag ) {
                s_BombDora_UseSkillRequest = false;
            }
            return true; //実行
        }

        return false;
    }


    //-------------------------------------------------------------------------------------------------
    // Reset()
    //-------------------------------------------------------------------------------------------------
    public static void Reset()
    {
        // Puts every static field back to its declared starting value and replaces all five slots
        // with fresh CharaState objects. It must run before the first CalcChara, which
        // dereferences the slots.
        s_BombDora_UseSkillRequest = false;
        s_BombDora_IsEnable = false;
        s_BombDora_SkillId = -1;
        for( int i = 0 ; i < s_Chara_State.Length ; i ++ ) {
            // The constructor is followed by Reset because the constructor leaves the skill arrays
            // at 0, while the empty-slot convention is -1.
            s_Chara_State[i] = new CharaState();
            s_Chara_State[i].Reset();
        }

        // Clearing s_Main_Initialize makes the next CalcChara calls recompute team power and force
        // states to None again.
        s_Main_Initialize = false; 
        s_Main_TorchCost_Now = 0;
        s_Main_TorchCost_Max = 0;     
        s_Main_ControlPanelOpen_UnitPos = -1;
        s_Main_OtherTouchCancelSystem = true;       
        s_Main_AutoPause_Disable    = false;  
        s_Main_GameTime = 9999;
        s_Main_TotalDamage = 0;
        s_Main_TotalDamage_Old = 0;   
        s_Main_TotalDamage_Raw = 0;  
        s_Main_EnemyTotalDamage = 0; 
        s_Main_EnemyTotalDamage_Old = 0;
        s_Main_EnemyTotalDamage_Raw = 0;
        s_Main_HpBar_MyHp = 0;    
        s_Main_HpBar_EnemyHp = 0;    
        s_Main_HpBar_MyMaxHp = 0;    
        s_Main_HpBar_EnemyMaxHp = 0; 
        
        s_Main_HpBar_EnemyHp_Old = 0;
        s_Main_HpBar_MyHp_Old = 0;
        s_Main_PowerValue_My = 0;
        s_Main_PowerValue_Enemy = 0;
    }
}
