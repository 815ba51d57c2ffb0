/*
 * Keeps the timed skill effects on one battle unit and folds them into per-type totals that the
 * rest of the battle code reads. SetSkillData adds an effect to m_ReceiveData, or refreshes an
 * existing one, after checking duplicate, overwrite and capacity rules. ChkSkillDataUpdate is the
 * per-tick step: it counts down remaining time, sums still-active effects into m_AddParam, and
 * removes expired or cleared entries. The getters read m_AddParam, so their values are only as
 * fresh as the last update call. The clear methods only reset entries to type 0; the entries leave
 * the list on the next update.
 */
using System;

public class BattleSkillManager {
    
	//--------------------------------------------------------
	// メンバー変数
	//--------------------------------------------------------
    private BattleCalc m_Calc;
    /// <summary>
    /// Live effect entries, at most SKILL_RECEIVE_MAX. SetSkillData can reuse an entry in place
    /// because the entries are class instances, so changes made through a reference reach the list.
    /// </summary>
    private System.Collections.Generic.List<SkillReceiveData> m_ReceiveData; // 効果データ
    /// <summary>
    /// Per-type totals rebuilt on each update. The row is an eAddParamType value, and the columns
    /// are eAddParamItem.PARAM (summed effect value) and REST_FRM (remaining time).
    /// </summary>
    private int[,] m_AddParam;

    //--------------------------------------------------------
	// スキル効果テーブル
	//--------------------------------------------------------
    private int[,] m_SkillTbl = { { 0, -1 },		// 延長禁止、加算パラメータ種別
                                 { 0, (int)eAddParamType.DAMAGE },
                                 { 0, (int)eAddParamType.DEF_THROUGH },
                                 { 0, (int)eAddParamType.KNOCKBACK },
                                 { 0, (int)eAddParamType.KNOCKBACK_UP },
                                 { 0, (int)eAddParamType.KNOCKBACK_NON },
                                 { 0, (int)eAddParamType.KNOCKBACK_MOVE },
                                 { 0, (int)eAddParamType.HP_ADD_N },
                                 { 0, (int)eAddParamType.HP_ADD_P },
                                 { 0, (int)eAddParamType.ATK_ADD_N },
                                 { 0, (int)eAddParamType.ATK_ADD_P },
                                 { 0, (int)eAddParamType.DEF_ADD_N },
                                 { 0, (int)eAddParamType.DEF_ADD_P },
                                 { 0, (int)eAddParamType.WEIGHT_ADD_N },
                                 { 0, (int)eAddParamType.ATKS_ADD_P },
                                 { 0, (int)eAddParamType.MOVES_ADD_P },
                                 { 0, (int)eAddParamType.RANGE_ADD_N },
                                 { 0, -1 },
                                 { 0, -1 },
                                 { 0, (int)eAddParamType.RECOVER_ADD_N },
                                 { 0, (int)eAddParamType.RECOVER_ADD_P },
                                 { 0, -1 },
                                 { 1, (int)eAddParamType.STAN },
                                 { 0, (int)eAddParamType.STAN_NON },
                                 { 1, (int)eAddParamType.SLOW },
                                 { 0, (int)eAddParamType.SLOW_NON },
                                 { 1, (int)eAddParamType.POISON_P },
                                 { 0, (int)eAddParamType.POISON_NON },
                                 { 0, (int)eAddParamType.STATE_NON },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, (int)eAddParamType.HP_DRAIN },
                                 { 0, (int)eAddParamType.MATCHLESS },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 1, (int)eAddParamType.GRAVIDE },
                                 { 1, (int)eAddParamType.COUNT_DOWN },
                                 { 0, -1 },
                                 { 1, (int)eAddParamType.MINIMUM },
                                 { 0, (int)eAddParamType.MINIMUM_NON },
                                 { 1, (int)eAddParamType.BERSERK },
                                 { 0, (int)eAddParamType.BERSERK_NON },
                                 { 0, -1 },
                                 { 0, -1 },
                                 { 0, (int)eAddParamType.IKKI },
                                 { 1, (int)eAddParamType.ZOMBIE },
                                 { 0, (int)eAddParamType.ZOMBIE_NON },
                                 { 0, (int)eAddParamType.REST_HP_DAMAGE },
                                 { 0, (int)eAddParamType.REST_HP_RECOVER },
                                 { 0, (int)eAddParamType.HIDING },
                                 { 0, (int)eAddParamType.DEF_THROUGH_P },
                                 { 0, (int)eAddParamType.PENET_TYPE },
                                 { 0, (int)eAddParamType.RANGE_TYPE },
                                 { 0, (int)eAddParamType.SKILL_COST_UP },
                                 { 0, (int)eAddParamType.SKILL_COST_DOWN },
                                 { 0, (int)eAddParamType.ATK_SUB_N },
                                 { 0, (int)eAddParamType.ATK_SUB_P },
                                 { 0, (int)eAddParamType.DEF_SUB_N },
                                 { 0, (int)eAddParamType.DEF_SUB_P },
                                 { 0, -1 },
                                 { 1, (int)eAddParamType.POISON_N },
                                 { 0, (int)eAddParamType.GRAVIDE_NON },
                                 { 0, (int)eAddParamType.COUNT_NON },
                                 { 0, (int)eAddParamType.POISON_RES },
                                 { 0, (int)eAddParamType.ATK_HP_ADD_P },
                                 { 0, (int)eAddParamType.DEF_HP_ADD_P },
                                 { 0, (int)eAddParamType.HP_HIT },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, (int)eAddParamType.KILLER_P },
                                 { 0, (int)eAddParamType.RESIST_P },
                                 { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 }, { 0, -1 },
                                 { 0, (int)eAddParamType.ATKS_SUB_P },
        };

	//--------------------------------------------------------
	// コンストラクト
	//--------------------------------------------------------
	public BattleSkillManager( BattleCalc calc, long id ){
		m_Calc = calc;
        m_UnitId = id;
        m_ReceiveData = new System.Collections.Generic.List<SkillReceiveData>();
        // 58 rows by eAddParamItem.NUM (3) columns. ChkSkillDataUpdate clears rows 0 through
        // eAddParamType.NUM - 1, and rows are addressed by the type numbers stored in m_SkillTbl.
        m_AddParam = new int[58, (int)eAddParamItem.NUM];
        int i;
        for (i = 0; i < m_ReceiveData.Count; i++)
        {
            m_ReceiveData[i] = new SkillReceiveData();
            m_ReceiveData[i].SetClear();
        }
	}

	//--------------------------------------------------------
	// スキルデータ設定
	//--------------------------------------------------------
    private static int SKILL_RECEIVE_MAX = 20;
    /// <summary>
    /// Id of the unit that owns this manager. It is passed to the effect callback when a new entry
    /// is added; it is not the source unit stored in each entry.
    /// </summary>
    private long m_UnitId = -1;
    /// <summary>
    /// Returns true when the effect is stored, either as a new entry or by overwriting an existing
    /// one. It returns false when the type is out of range, has no mapped parameter, is blocked by
    /// a duplicate rule, or the list is full.
    /// </summary>
    public bool SetSkillData(int type, int param, int rest, int opt, bool passive, long unitId = -1, int passiveNo = 1, bool soldier = false, bool bom = false, bool effect = false)
    {
		// Starting n at Count means "no reusable entry found". This matters because the duplicate
		// loops below may leave n at Count, or may not run at all.
		int n = m_ReceiveData.Count;

        // 無効
        if (type != (int)eSkillEfficacy.NONE && type < (int)eSkillEfficacy.NUM){
            // m_SkillTbl is indexed by eSkillEfficacy. Its REST_FRM column (1) holds the
            // eAddParamType that the effect feeds, and -1 means the effect adds nothing, so it is
            // never stored. Its PARAM column (0) is the extension-disabled flag used further down.
            if (m_SkillTbl[type,(int)eAddParamItem.REST_FRM] != -1){
                // Soldier or bomb effects are rejected if an entry of the same type already
                // carries the same soldier or bomb origin. This loop only rejects; it ends with n
                // equal to Count, so an accepted effect is always appended.
                if(soldier || bom){
                    // 戦士の効果限定
                    for (n = 0; n < m_ReceiveData.Count; n++) {
                        if (type == m_ReceiveData[n].m_EffType){
                            if (m_ReceiveData[n].m_Soldier == soldier && soldier){
                                return false;
                            }
                            else if (m_ReceiveData[n].m_Bom == bom && bom){
                                return false;
                            }
                        }
                    }
                }
                // For ordinary effects, the scan looks for an entry of the same type to reuse. It
                // stops at the first entry that is either blocked (return) or reusable (break), so
                // the list order decides which rule applies first.
                if(!soldier && !bom){
                
	                for (n = 0; n < m_ReceiveData.Count; n++)
	                {
                        if (type == m_ReceiveData[n].m_EffType)
                        {
                            // 同効果の同状態上書き禁止
                            if (m_ReceiveData[n].m_ExtensionDisabled)
                            {
                                return false;
                            }
                            else if (!m_ReceiveData[n].m_OverwriteDisabled && m_ReceiveData[n].m_Passive == passive && passive == false)
                            {	// 発動のみ終了時変化
                                break;
                            }
                            // パッシブの場合効果元を考慮して上書き
                            else if (!m_ReceiveData[n].m_OverwriteDisabled && m_ReceiveData[n].m_Passive == passive && passive
                                    && m_ReceiveData[n].m_UnitId == unitId && m_ReceiveData[n].m_PassiveNo == passiveNo )
                            {
                                break;
                            }
                        }
	                }
                }
                SkillReceiveData data = new SkillReceiveData();
                // No reusable entry was found. A new one is appended only while there are fewer
                // than 20 entries; the 21st distinct effect is discarded.
                if (n >= m_ReceiveData.Count )
                {
                    if (m_ReceiveData.Count >= SKILL_RECEIVE_MAX){	// 余ってないか
                        return false;							// 置けないので破棄
                    }
                }
                else{
                    // The found entry is edited in place, so the new object made above is not used
                    // in this case.
                    data = m_ReceiveData[n];
                }
                 // Every identity and timing field is rewritten. The presentation flags
                 // (m_SkillEff, m_SkillSe and the others) are only set true below and are never
                 // cleared here, so a reused entry keeps whichever of those were already true.
                 data.m_EffType = type;
                 data.m_EffParam = param;
                 data.m_RestTime = rest;
                 data.m_OptParam = opt;
                 data.m_Passive = passive;
                 data.m_PassiveNo = passiveNo;
                 data.m_UnitId = unitId;
                 data.m_Soldier = soldier;
                 data.m_Bom = bom;
                 data.m_OverwriteDisabled = false;
                 data.m_EndlessFg = false;
                 data.m_EndlessFg2 = false;
                 data.m_ExtensionDisabled = false;
                // Soldier and bomb entries are marked not-overwritable. This keeps the
                // ordinary-effect scan from ever breaking onto them for reuse.
                if(soldier || bom){
                    data.m_OverwriteDisabled = true;    // 戦士と爆弾の効果は上書きしない
                }
                // A time of 0 means permanent. When this happens outside the UPDATE game state,
                // all four presentation flags are pre-set to true, presumably so their one-time
                // playback is treated as already done.
                if (data.m_RestTime == 0) {
					data.m_EndlessFg = true;	// 継続時間０で永続化
					if (m_Calc.GameState != BattleCalc.EStateType.UPDATE) {
						data.m_SkillEff = true;
						data.m_SkillEffIcon = true;
						data.m_SkillSe = true;
						data.m_SkillSeIcon = true;
					}
				}
				// Times of 9999 or more are permanent as well. Exactly 10000 also sets
				// m_EndlessFg2, which lets the entry survive SetSkillClearEndless.
				if (data.m_RestTime >= 9999) {
					data.m_EndlessFg = true;	// 継続時間9999以上で永続化
					if (m_Calc.GameState != BattleCalc.EStateType.UPDATE) {
						data.m_SkillEff = true;
						data.m_SkillEffIcon = true;
						data.m_SkillSe = true;
						data.m_SkillSeIcon = true;
					}
                    if (data.m_RestTime == 10000){
                        data.m_EndlessFg2 = true;
                    }
				}	
				// The table's PARAM column is the extension flag. A value above 0 (for example
				// STAN, SLOW or ZOMBIE) makes any later same-type ordinary effect be rejected
				// while this entry exists.
				if (m_SkillTbl[data.m_EffType,(int)eAddParamItem.PARAM] > 0) {
					data.m_ExtensionDisabled = true;
				}
				// Soldier effects skip the skill effect and icon presentation by marking them
				// consumed.
				if (soldier) {
					data.m_SkillEff = true;
					data.m_SkillEffIcon = true;
				}
				// An effect-once entry is not permanent, but ChkSkillDataUpdate also never counts
				// it down. It stays until it is cleared by type or by a clear-all.
				if (effect) {
					data.m_EffectOnce = true;
					data.m_EndlessFg = false;
				}
				// The entry is added, and the effect callback is fired, only for new entries. An
				// overwrite of an existing entry is silent.
				if (n >= m_ReceiveData.Count) {
					m_ReceiveData.Add (data);
                
					BattleEffect.CallbackEffectPlay ("-1", m_UnitId.ToString ());
				}
                // An overwrite also returns true.
                return true;
			}
        }
        return false;
    }

	//--------------------------------------------------------
	// スキルデータ更新
	//--------------------------------------------------------
    public void ChkSkillDataUpdate()
    {
        int i;
        // Rebuilds m_AddParam from zero on every call, so totals never carry over from a previous
        // tick.
        for (i = 0; i < (int)eAddParamType.NUM; i++)
        {
			for (int j = 0; j < (int)eAddParamItem.NUM; j++) {
				m_AddParam [i, j] = 0;
			}
        }
        // Entries with type 0 are ones that expired or were cleared. They are skipped here and
        // removed in the final pass.
        for (i = 0; i < m_ReceiveData.Count; i++)
        {
            if (m_ReceiveData[i].m_EffType == 0)
            {
                continue;
            }

            // Only timed entries lose time. Permanent and effect-once entries keep their
            // m_RestTime as it is.
            if (!m_ReceiveData[i].m_EndlessFg && !m_ReceiveData[i].m_EffectOnce)
            {	// 永続状態以外なら時間減少
                // At raised game speed, one call takes off 3 frames instead of 1. For example, an
                // entry with 2 left drops to -1 and ends on this call.
                if (m_Calc.gameSpeedUpFlag)
                {
                    m_ReceiveData[i].m_RestTime = m_ReceiveData[i].m_RestTime - 3;
                }
                else
                {
                    m_ReceiveData[i].m_RestTime -= 1;
                }
                // An expired entry is marked type 0 and does not contribute to the totals on the
                // tick it ends.
                if (m_ReceiveData[i].m_RestTime <= 0)
                {
                    m_ReceiveData[i].m_EffType = 0;	// 終了
                    continue;
                }
            }
			// Values of the same parameter type add up. For example, two ATK_ADD_P entries with 10
			// and 5 give 15.
			m_AddParam[m_SkillTbl[m_ReceiveData[i].m_EffType,(int)eAddParamItem.REST_FRM], (int)eAddParamItem.PARAM] += m_ReceiveData[i].m_EffParam;
			// The remaining time is overwritten, not combined, so the last matching entry in list
			// order sets it.
			m_AddParam[m_SkillTbl[m_ReceiveData[i].m_EffType,(int)eAddParamItem.REST_FRM], (int)eAddParamItem.REST_FRM] = m_ReceiveData[i].m_RestTime;
		}

  
        //--------------------------------------------------------
        //  endもの削除
		for (i = 0; i < m_ReceiveData.Count; i++)
        {
            // Removing an entry shifts later indexes down, so the scan restarts from index 0 (i =
            // -1, then i++). This makes it quadratic in the number of removed entries, but the
            // list holds at most 20.
            if (m_ReceiveData[i].m_EffType == 0)
            {
                m_ReceiveData.RemoveAt(i); // 削除
                i = -1; // 最初からやり直す
            }
        }
    }

	//--------------------------------------------------------
	// スキルデータ取得
	//--------------------------------------------------------
    public enum eAddParamType {
        /// <summary>
        /// NONE is -1 and does not index m_AddParam. The values from 0 up to NUM - 1 are its row
        /// numbers.
        /// </summary>
        NONE = -1,
        KNOCKBACK,                  // 吹っ飛ばし
        KNOCKBACK_UP,                  // 吹っ飛ばし
        KNOCKBACK_NON,                  // 吹っ飛ばし
        KNOCKBACK_MOVE,                  // 吹っ飛ばし
		ATK_ADD_P,                  // ATK増加
        ATK_SUB_P,                  // ATK減少
		ATK_ADD_N,                  // ATK増加
        ATK_SUB_N,                  // ATK減少
		DEF_ADD_P,                  // DEF増加	
        DEF_SUB_P,                  // DEF減少	
		DEF_ADD_N,                  // DEF増加	
        DEF_SUB_N,                  // DEF減少	
        HP_ADD_P,                   // ＨＰ増加
        HP_ADD_N,                   // ＨＰ増加

        WEIGHT_ADD_N,                   // 重量増加
        ATKS_ADD_P,                 // ＡＴＫＳ増加
        ATKS_SUB_P,                 // ＡＴＫＳ減少
        MOVES_ADD_P,                 // 移動速度増加
        RANGE_ADD_N,                // 射程増加
		RECOVER_ADD_N,              // 自然回復増加
		RECOVER_ADD_P,              // 自然回復増加
		STAN,                       // スタン追加
        STAN_NON,                   // スタン耐性追加
        SLOW,                       // スロー追加
        SLOW_NON,                   // スロー耐性追加
        POISON_P,                   // 毒追加
        POISON_N,                   // 毒追加
        POISON_NON,                 // 毒耐性追加
        STATE_NON,                  // 不活性化耐性追加
        MATCHLESS,                  // 無敵
        COUNT_DOWN,                 // カウントダウン追加
        MINIMUM,                    // 最小ダメージ追加
        MINIMUM_NON,                // 最小ダメージ耐性追加
        BERSERK,                    // なぎ払い攻撃追加
        BERSERK_NON,                // なぎ払い攻撃耐性追加
		IKKI,                       // 一騎打ち追加
		ZOMBIE,                     // ゾンビ化
		ZOMBIE_NON,                 // ゾンビ化耐性
		GRAVIDE_NON,                // グラビデ耐性
		COUNT_NON,					// カウント耐性
		POISON_RES,                 // 強毒
        ATK_HP_ADD_P,               // 残存ＨＰ比依存の攻撃上昇効果
        DEF_HP_ADD_P,               // 残存ＨＰ比依存の防御上昇効果
        KILLER_P,                   // 種族特化者
        RESIST_P,                   // 種族耐性者
        HIDING,                     // 霧隠れ
        PENET_TYPE,                 // 進撃ユニット効果用
        RANGE_TYPE,                 // 攻撃範囲
        DAMAGE,                     // ダメージ量追加
        DEF_THROUGH,                // 防御貫通
        HP_DRAIN,                   // HP吸収	
        GRAVIDE,                    // グラビデ
        REST_HP_DAMAGE,             // 残存HP依存ダメージキラー
        REST_HP_RECOVER,            // 残存HP依存オート回復UP
        DEF_THROUGH_P,              // 防御貫通（％バフ）
        SKILL_COST_UP,              // スキル消費増加
        SKILL_COST_DOWN,            // スキル消費減少
        HP_HIT,                     // 残りHP割合に依存したダメージ
		/// <summary>
		/// Gives the number of rows that ChkSkillDataUpdate zeroes.
		/// </summary>
		NUM,						// param num
    };
    /// <summary>
    /// Reads the summed value from the last ChkSkillDataUpdate, not the live entries.
    /// </summary>
    public int GetSkillAddData( eAddParamType item ){
        return m_AddParam [(int)item, (int)eAddParamItem.PARAM];
    }
    public int GetSkillAddData(eSkillEfficacy item)
    {
        // Maps the efficacy to its parameter type through m_SkillTbl first. This is only
        // meaningful for efficacies whose table row holds a type rather than -1.
        int n = m_SkillTbl[(int)item, (int)eAddParamItem.REST_FRM];
        return m_AddParam [n,(int)eAddParamItem.PARAM];
    }
    /// <summary>
    /// Returns the remaining time recorded for this type, which comes from the last matching entry
    /// at the last update.
    /// </summary>
    public int GetSkillAddRestFrm(eAddParamType item)
    {
        return m_AddParam [(int)item, (int)eAddParamItem.REST_FRM];
    }
    public int GetSkillAddRestFrm(eSkillEfficacy item)
    {
        int n = m_SkillTbl[(int)item, (int)eAddParamItem.REST_FRM];
        return m_AddParam[n, (int)eAddParamItem.REST_FRM];
    }
    /// <summary>
    /// Reads the live entries directly instead of m_AddParam. It sums the values of every
    /// KIND_KILLER or KIND_RESIST entry, whichever item names, whose m_OptParam equals param. Any
    /// other item gives 0.
    /// </summary>
    public int GetSkillKillerData(int param , eSkillEfficacy item)
    {
		int param_= 0;
        for (int i = 0; i < m_ReceiveData.Count; i++)
        {
            if (m_ReceiveData[i].m_EffType == (int)eSkillEfficacy.KIND_KILLER && item == eSkillEfficacy.KIND_KILLER)
            {
                if (m_ReceiveData[i].m_OptParam == param)
                {	
                    param_ += m_ReceiveData[i].m_EffParam; 
                }
            }
            if (m_ReceiveData[i].m_EffType == (int)eSkillEfficacy.KIND_RESIST && item == eSkillEfficacy.KIND_RESIST)
            {
                if (m_ReceiveData[i].m_OptParam == param)
                {
                    param_ += m_ReceiveData[i].m_EffParam; 
                }
            }
        }
		return param_;
    }
    /// <summary>
    /// Same match as GetSkillKillerData, but it stops at the first matching entry and returns true
    /// instead of summing.
    /// </summary>
    public bool CheckSkillKiller(int param, eSkillEfficacy item)
    {
        for (int i = 0; i < m_ReceiveData.Count; i++)
        {
            if (m_ReceiveData[i].m_EffType == (int)eSkillEfficacy.KIND_KILLER && item == eSkillEfficacy.KIND_KILLER)
            {
                if (m_ReceiveData[i].m_OptParam == param)
                {
                    return true;
                }
            }
            if (m_ReceiveData[i].m_EffType == (int)eSkillEfficacy.KIND_RESIST && item == eSkillEfficacy.KIND_RESIST)
            {
                if (m_ReceiveData[i].m_OptParam == param)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the live list, so callers that change it bypass the capacity and duplicate rules in
    /// SetSkillData.
    /// </summary>
    public System.Collections.Generic.List<SkillReceiveData> GetReceiveData() {
        return m_ReceiveData;
    }
    //--------------------------------------------------------
	// スキルデータ全削除
	//--------------------------------------------------------
    public void SetSkillClearAll()
    {
        // Entries are only reset to type 0. The count stays the same until the next
        // ChkSkillDataUpdate removes them.
        for (int i = 0; i < m_ReceiveData.Count; i++)
        {
            m_ReceiveData[i].SetClear();
        }
    }
    //--------------------------------------------------------
    // 永続化してないスキルクリーン
    //--------------------------------------------------------
    public void SetSkillClearEndless()
    {
        // Keeps only entries created with a time of exactly 10000 (m_EndlessFg2). Entries that are
        // merely permanent, such as those with time 0 or 9999, are cleared too.
        for (int i = 0; i < m_ReceiveData.Count; i++)
        {
            if (m_ReceiveData[i].m_EndlessFg2 == false )
            {
                m_ReceiveData[i].SetClear();
            }
        }
    }
    //--------------------------------------------------------
    // 効果検索
    //--------------------------------------------------------
    public bool SearchReceiveDataEff(eSkillEfficacy eff)
    {
        // Compares the raw type, so entries that are cleared but not yet removed (type 0) still
        // count as a match for a type value of 0.
        for (int i = 0; i < m_ReceiveData.Count; i++)
        {
            if (m_ReceiveData[i].m_EffType == (int)eff)
            {
                return true;
            }
        }
        return false;
    }
    //--------------------------------------------------------
    // スキルデータ削除
    //--------------------------------------------------------
    public void SetSkillClear(eSkillEfficacy eff)
    {
        // Clears every entry of that type, including soldier, bomb and passive ones from different
        // sources.
        for (int i = 0; i < m_ReceiveData.Count; i++)
        {
            if (m_ReceiveData[i].m_EffType == (int)eff)
            {
                m_ReceiveData[i].SetClear();
            }
        }
    }

    //--------------------------------------------------------
    // スキルデータ　構造体
    public class SkillReceiveData
    {   // 付加スキルのデータ
        /// <summary>
        /// An eSkillEfficacy value. 0 marks an expired or cleared entry that is waiting to be
        /// removed.
        /// </summary>
        public int m_EffType;	// 効果
        public int m_EffParam;	// 上昇、減少させる数値
        public int m_RestTime;	// 効果時間
        public int m_OptParam;	// 補足部分
        public bool m_Passive;	// パッシブかどうか
        /// <summary>
        /// Compared with the unitId argument to decide whether a passive entry can be reused.
        /// </summary>
        public long m_UnitId = -1;	// 効果元ユニットID（存在しない場合は -1）
        public int m_PassiveNo;	// パッシブのスキル番号
        public bool m_Soldier;	// 出撃時付与戦士かどうか（戦士の識別に使用する）
        public bool m_Bom;	// 爆弾かどうか
        /// <summary>
        /// When true, the entry is never picked for reuse by SetSkillData. It is set for soldier
        /// and bomb effects.
        /// </summary>
        public bool m_OverwriteDisabled;	// 更新禁止
        /// <summary>
        /// When true, ChkSkillDataUpdate does not count the entry down.
        /// </summary>
        public bool m_EndlessFg;	// 永続化
        /// <summary>
        /// Set only for a time of exactly 10000. SetSkillClearEndless spares these entries.
        /// </summary>
        public bool m_EndlessFg2;
        /// <summary>
        /// When true, SetSkillData refuses any later ordinary effect of the same type while this
        /// entry exists.
        /// </summary>
        public bool m_ExtensionDisabled;
        public bool m_SkillEff;	// スキル演出の消化
        public bool m_SkillEffIcon;	// アイコン表示のみ演出の消化
        public bool m_SkillSe;		// スキルSEの消化
        public bool m_SkillSeIcon;		// スキルSEの消化
        /// <summary>
        /// Also stops the countdown, in the same way as m_EndlessFg.
        /// </summary>
        public bool m_EffectOnce;		// エフェクト演出一回のみ

        public SkillReceiveData(){
        }
        /// <summary>
        /// Resets every field, including the presentation flags, which SetSkillData never resets on
        /// reuse.
        /// </summary>
        public void SetClear(){	// 初期化
            m_EffType = 0;			// 初期値
            m_EffParam = 0;		// 上昇、減少させる数値
            m_RestTime = 0;		// 効果時間
            m_OptParam = 0;		// 補足部分
            m_Passive = false;	// パッシブかどうか
            m_UnitId = -1;	// 効果元ユニットID（存在しない場合は -1）
            m_PassiveNo = 0;	// パッシブのスキル番号
            m_Soldier = false;	// 出撃時付与戦士かどうか（戦士の識別に使用する）
            m_Bom = false;	// 爆弾かどうか
            m_OverwriteDisabled = false;	// 更新禁止
            m_EndlessFg = false;			// 永続化
            m_EndlessFg2 = false;
            m_ExtensionDisabled = false;	
            m_SkillEff = false;
            m_SkillEffIcon = false;
            m_SkillSe = false;
            m_SkillSeIcon = false;
            m_EffectOnce = false;
        }
    };

    /// <summary>
    /// Column indexes shared by m_AddParam and m_SkillTbl. In m_SkillTbl, PARAM holds the extension
    /// flag and REST_FRM holds the mapped eAddParamType.
    /// </summary>
    private enum eAddParamItem {
        PARAM = 0,				// 効果数値
        REST_FRM = 1,			// 残り時間
        PARAM2 = 2,
        NUM = 3,				// param num
    };
}
