/*
 * Plays battle animations for every unit each frame and fires hits at the moments the animations
 * signal. Update first assigns each unit a phase (tatePhase) in UpdatePhaseManager, then
 * UpdatePhaseSelect runs a step machine for that phase. The step machine plays motions on the
 * unit's charModel and advances tateStep, tateCount, tateFrame and tateRand. Animation events
 * arrive through the static CallbackActionTiming, collect in the shared m_actionSyncList, and are
 * read by the ActionTiming* methods later in the same Update, which then clears the list. While a
 * bomdra skill is active, Update runs only the separate TateSystemBomdra sequence.
 */
using System;
using System.Collections.Generic;

public class BattleMotion
{
    /// <summary>
    /// Source of unit data, skill state, display, camera and sound hooks. Every method except the
    /// static callback reads it, so it must be set before Initialize or Update, and Delete sets it
    /// to null.
    /// </summary>
    private BattleCalc m_calc;

    public BattleMotion(BattleCalc calc) { m_calc = calc; }
    ~BattleMotion() { }

    /// <summary>
    /// Static, so one list serves every BattleMotion instance and the static CallbackActionTiming,
    /// which appends to it. An entry's no is the event number and its id is handed to GetUnitInfo
    /// to find the unit. The readers skip entries whose id is -1. Update clears the list after its
    /// readers run, so each event acts in one frame only.
    /// </summary>
    static public List<ActionSyncList> m_actionSyncList = new List<ActionSyncList>();

    /// <summary>
    /// One animation timing event. The -1 defaults and Init mark an entry as unset, and every
    /// reader skips an entry whose id is -1.
    /// </summary>
    public class ActionSyncList
    {
        public int no = -1;
        public long id = -1;

        public ActionSyncList() { }

        public void Init()
        {
            no = -1;
            id = -1;
        }
    }

    /// <summary>
    /// Clears the shared static list and then sets it to null, which affects every instance and the
    /// static callback. Initialize has to run again to create a new list before
    /// CallbackActionTiming or Update can use it.
    /// </summary>
    public void Delete()
    {
        m_calc = null;

        for (int i = 0; i < m_actionSyncList.Count; i++)
        {
            m_actionSyncList[i] = null;
        }
        m_actionSyncList.Clear();
        m_actionSyncList = null;
    }

    /// <summary>
    /// Puts every present unit (non-null, id not -1) into the looping SETUP motion. It forces the
    /// motion with a blend of 0 so the change happens at once instead of easing in. It then
    /// replaces the shared sync list, so events received before Initialize are dropped.
    /// </summary>
    public void Initialize()
    {
        for (int i = 0; i < m_calc.unitLength; i++)
        {
            BattleUnitInfo unit = m_calc.GetUnitInfo(i);
            if (unit == null) continue;
            if (unit.id == -1) continue;

            // 待機モーション設定
            PlayMotion(unit, EBattleMotionNo.SETUP, true, true, 0f);
        }

        m_actionSyncList = new List<ActionSyncList>();
        m_actionSyncList.Clear();
    }

    public void Update()
    {
        //----------------------------------------------------------------
        // ボムドラ部分の処理
        if (m_calc.Skill.bomdraNow.step != BattleSkill.InvoSkill.EInvoSkillStep.NONE)
        {
            // The bomdra sequence takes over the frame. Phase assignment, per-unit motion steps
            // and hit stop are all skipped, and m_actionSyncList is not cleared on these frames.
            // Events collected during the sequence are therefore still present on the first normal
            // frame.
            TateSystemBomdra();
        }
        else
        {
            // The order matters: phases are decided for all units first, so any phase set here is
            // acted on in the same frame by UpdatePhaseSelect. The motion steps that
            // UpdatePhaseSelect runs read this frame's sync events before the Clear below removes
            // them.
            UpdatePhaseManager();
            UpdatePhaseSelect();

            // Reads every event received since the last clear, including those from bomdra frames.
            // Clearing right after makes each event trigger at most once.
            ActionTimingHitStop();
            m_actionSyncList.Clear();
        }
    }

    //------------------------------------------------------------------------
    // モーションの管理
    private bool ChkCurrentMotionIndex(BattleUnitInfo unit, EBattleMotionNo no)
    {
        return unit.charModel.ChkCurrentMotionIndex(no);
    }

    /// <summary>
    /// The default blend of 0.2 applies unless a caller passes its own value. Callers that pass
    /// forcing false usually do so only when ChkCurrentMotionIndex already reports that motion as
    /// current, so a looping motion is not restarted.
    /// </summary>
    private void PlayMotion(BattleUnitInfo unit, EBattleMotionNo motionNo, bool loop, bool forcing, float brend = 0.2f)
    {
        unit.charModel.PlayMotionQue(motionNo, loop, forcing, brend);
    }

    /// <summary>
    /// Sets addSpeed on the model. Phase code writes |atkSpeedMax/100 - 1| here for slower
    /// attackers and writes 0 back when a phase ends or idles.
    /// </summary>
    private void PlayMotionSpeed(BattleUnitInfo unit, float s)
    {
        unit.charModel.addSpeed = s;
    }

    private void StopMotion(BattleUnitInfo unit)
    {
        unit.charModel.StopMotion();
    }

    private bool IsPlay(BattleUnitInfo unit)
    {
        return unit.charModel.IsPlay();
    }

    private bool IsLoop(BattleUnitInfo unit)
    {
        return unit.charModel.IsLoop();
    }

    /// <summary>
    /// Stored in unit.tatePhase. UpdatePhaseManager chooses the value and UpdatePhaseSelect
    /// dispatches on it. DEATH and ESC are never left by the manager, and the remaining phases
    /// return to NONE when their step machine finishes.
    /// </summary>
    public enum EBattlePhase
    {
        NONE = 0,
        WAIT,       // 待機
        ESC,        // 離脱
        MOVE,       // 移動
        BACK,       // 後退
        MOVE_DAMAGE,// 移動の止まったダメージ

        ATK,        // 攻撃
        ATK_HIDING, // 攻撃（隠密）
        BOSS_ATK,   // ボス

        DEF,        // 防御
        DEATH,      // 死亡
        BOMDRA,     // ボムドラ
        SKILL,      // アクティブスキル
        DAMAGE,     // のけぞり
        KNOCK_BACK, // ノックバック
    }

    /// <summary>
    /// Stored in unit.tateStep. Each group is used only by the phase of the same name. NONE doubles
    /// as the idle signal: the manager moves a unit to MOVE or WAIT only when tateStep is NONE.
    /// </summary>
    public enum EMotionStep
    {
        NONE = 0,
        DEATH_START,
        DEATH_START2,
        DEATH_LOOP,
        DEATH_WAIT,
        DEATH_END,

        BOMDRA_START,
        BOMDRA_ATK,
        BOMDRA_END,

        SKILL_START,
        SKILL_ATK,
        SKILL_END,

        ATK_START,
        ATK_WAIT,
        ATK_END,

        ATK_BOSS_START,
        ATK_BOSS_LOOP,

        DEF_START,
        DEF_END,

        DAMAGE_START,
        DAMAGE_LOOP,
        DAMAGE_END,

        MOVE_DAMAGE_STOP,
        MOVE_DAMAGE,
    }

    //------------------------------------------------------------------------
    // 現在の状況を決定する
    private void UpdatePhaseManager()
    {
        // Evaluates the rules below in priority order, and each continue fixes the unit's phase
        // for this frame. The order is: DEATH and ESC are kept; MOVE_DAMAGE may be released; an
        // active skill is kept; goFlag false leads to death; knockback; a skill slot reaching MOT;
        // a hiding attack against an opponent; an atkFlag attack; a hiding attack without an
        // opponent; an atk2Flag attack; and finally moving or waiting. Units are looked up without
        // a null check, unlike UpdatePhaseSelect.
        for (int i = 0; i < m_calc.unitLength; i++)
        {
            BattleUnitInfo unit = m_calc.GetUnitInfo(i);

            if (!unit.charModel.CharEnable)
                continue;

            BattleUnitInfo unitVs = null;

            // vsId is the index of the unit this one faces, with -1 meaning none. It is passed
            // straight to GetUnitInfo.
            if (unit.vsId != -1)
                unitVs = m_calc.GetUnitInfo(unit.vsId);

            // 死亡
            if (unit.tatePhase == EBattlePhase.DEATH) continue;

            // 離脱
            if (unit.tatePhase == EBattlePhase.ESC) continue;

            // Ends MOVE_DAMAGE once knockback has worn off and the unit can act, but only if it is
            // attacking or has an opponent. The unit then falls through and may get a new phase
            // this frame.
            if (unit.tatePhase == EBattlePhase.MOVE_DAMAGE)
            {
                if (!unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK)
                    && unit.goFlag)
                {
                    if (unit.atkFlag)
                    {
                        // 何もない
                        unit.tatePhase = EBattlePhase.NONE;
                    }
                    else
                    {
                        // With neither an attack flag nor an opponent, the unit keeps MOVE_DAMAGE
                        // and no later rule is checked this frame.
                        if (unitVs == null) continue;
                        unit.tatePhase = EBattlePhase.NONE;
                    }
                }
            }

            // スキル
            if (unit.tatePhase == EBattlePhase.SKILL && unit.goFlag == true)
            {
                // sflag becomes true only when slot 0 is in progress and another slot (1 to 4) has
                // reached MOT. In that case slot 0 is cleared and the unit falls through, so the
                // skill loop further down restarts SKILL_START for the new slot. For example, slot
                // 0 at EFF and slot 2 at MOT gives ClearSkillNow(0), sflag true, then
                // SKILL/SKILL_START. In every other case continue keeps the running skill
                // untouched.
                bool sflag = false;

                // ステップをみて進行しているか判定する
                if (unit.GetSkillNow(0).step != BattleSkill.InvoSkill.EInvoSkillStep.NONE)
                {
                    for (int skillno = 0; skillno < 5; skillno++)
                    {
                        // スキル実行中
                        if (unit.GetSkillNow(skillno).step == BattleSkill.InvoSkill.EInvoSkillStep.MOT)
                        {
                            if (skillno != 0)
                            {
                                unit.ClearSkillNow(0);
                                sflag = true;
                            }
                        }
                    }
                }

                if (sflag == false)
                {
                    continue;
                }
            }
            // An opponent performing a skill cancels this unit's atkFlag, so the atkFlag attack
            // branch below cannot start against it.
            if (unitVs != null && unitVs.tatePhase == EBattlePhase.SKILL)
            {
                unit.atkFlag = false;
            }

            // 行動不能
            if (!unit.goFlag)
            {
                // DEATH_START is assigned only on the transition into DEATH. From the next frame
                // the DEATH check at the top skips the unit, so its death steps run undisturbed.
                if (unit.tatePhase != EBattlePhase.DEATH)
                {
                    unit.tatePhase = EBattlePhase.DEATH;
                    unit.tateStep = EMotionStep.DEATH_START;
                }
                continue;
            }
            else if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK))
            {
                // TateKnockBack resets the phase to NONE in the same frame. While the knockback
                // effect lasts, this branch sets KNOCK_BACK again every frame, which keeps the
                // knockback motion going.
                unit.tatePhase = EBattlePhase.KNOCK_BACK;
                continue;
            }
            else if (unit.goFlag)
            {
                // 必殺
                bool skill = false;
                // The loop does not stop at the first match. Any slot at MOT restarts the skill
                // from SKILL_START, and TateSystemActiveSkill later picks the highest such slot.
                for (int j = 0; j < 5; j++)
                {
                    if (unit.GetSkillNow(j).step == BattleSkill.InvoSkill.EInvoSkillStep.MOT)
                    {
                        unit.tatePhase = EBattlePhase.SKILL;
                        unit.tateStep = EMotionStep.SKILL_START;
                        skill = true;
                    }
                }
                if (skill) continue;
            }

            // 隠密
            if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.HIDING)
                && unitVs != null && unit.goFlag && unitVs.goFlag)
            {
                // The hiding attack needs an opponent and both units able to act. tateRand,
                // tateCount and tateFrame are zeroed so TateSystemHidingPhase starts cleanly from
                // ATK_START.
                unit.hidingFlag = false;

                unit.tatePhase = EBattlePhase.ATK_HIDING;
                unit.tateStep = EMotionStep.ATK_START;
                unit.tateRand = 0;
                unit.tateCount = 0;
                unit.tateFrame = 0;
            }
            // 攻撃
            else if (!(unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.STAN)))
            {
                // This whole block is skipped for stunned units, which then fall through to the
                // checks for atk2Flag and for movement.
                if (unit.atkFlag)
                {
                    if (unitVs != null && unit.goFlag && unitVs.goFlag)
                    {
                        // 待機状態から順番通りではなく反撃。
                        if (unit.tatePhase == EBattlePhase.NONE
                            && (unitVs.tatePhase == EBattlePhase.NONE
                            || unitVs.tatePhase == EBattlePhase.WAIT))
                        {
                            // ノックバック中だったら同時に攻撃するのをやめる
                            if (!unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK)
                                && !unitVs.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK))
                            {
                                // When the opponent also faces this unit, the two are paired: this
                                // unit attacks and the opponent defends with the same tateRand.
                                // Row r of the attacker's table and row r of the defense table
                                // stay in step. For example, with tateRand 2 the attacker reads
                                // action[2, n] and the defender reads its table's row 2. The
                                // defender's table is chosen in ActionTimingListSelect from the
                                // attacker's weapon kind.
                                if (unitVs.vsId == i)
                                {
                                    unit.tatePhase = EBattlePhase.ATK;
                                    unit.tateStep = EMotionStep.ATK_START;
                                    // The random value selects the row of the ActionTiming table.
                                    // For ranged attacks it also selects the index into each
                                    // entry's no array.
                                    unit.tateRand = MathUtil.RandNextInt(4);
                                    unit.tateCount = 0;
                                    unit.tateFrame = 0.0f;

                                    // Clears any pending attack change on all five slots so a new
                                    // attack starts plain. TateSystemAtkPhase later checks slots 1
                                    // to 4 to choose between ActionTimingHitChange and
                                    // ActionTimingHitDamage.
                                    for (int j = 0; j < 5; j++)
                                    {
                                        unit.GetSkillStatus(j).nAtkChangeFlag = false;
                                        unit.GetSkillStatus(j).nAtkChangeRand = false;
                                    }

                                    unitVs.tatePhase = EBattlePhase.DEF;
                                    unitVs.tateStep = EMotionStep.DEF_START;
                                    unitVs.tateRand = unit.tateRand;
                                    unitVs.tateCount = 0;
                                    unitVs.tateFrame = 0;
                                }
                                else
                                {
                                    unit.tatePhase = EBattlePhase.ATK;
                                    unit.tateStep = EMotionStep.ATK_START;
                                    unit.tateRand = MathUtil.RandNextInt(4);
                                    unit.tateCount = 0;
                                    unit.tateFrame = 0.0f;

                                    for (int j = 0; j < 5; j++)
                                    {
                                        unit.GetSkillStatus(j).nAtkChangeFlag = false;
                                        unit.GetSkillStatus(j).nAtkChangeRand = false;
                                    }
                                }
                            }
                            else
                            { }
                        }

                        else if (unit.tatePhase == EBattlePhase.NONE && unitVs.tatePhase != EBattlePhase.NONE)
                        {
                            // The opponent is busy and faces this unit, so this unit does not
                            // strike back and instead shows MOVE if it moved this frame or WAIT
                            // otherwise. Against an opponent that faces someone else it attacks at
                            // once.
                            if (unitVs.vsId == i)
                            {
                                if (unit.x != unit.oldx)
                                {
                                    // 前進していたら
                                    unit.tatePhase = EBattlePhase.MOVE;
                                }
                                else
                                {
                                    unit.tatePhase = EBattlePhase.WAIT;
                                }
                            }
                            else
                            {
                                // 待たない状態から順番通りではなく反撃。
                                unit.tatePhase = EBattlePhase.ATK;
                                // This attack starts without assigning the opponent a DEF phase,
                                // unlike the paired case above.
                                unit.tateStep = EMotionStep.ATK_START;
                                unit.tateRand = MathUtil.RandNextInt(4);
                                unit.tateCount = 0;
                                unit.tateFrame = 0.0f;

                                for (int j = 0; j < 5; j++)
                                {
                                    unit.GetSkillStatus(j).nAtkChangeFlag = false;
                                    unit.GetSkillStatus(j).nAtkChangeRand = false;
                                }
                            }
                        }
                        else
                        { }

                        // 移動中は切り替える
                        if (unit.x != unit.oldx)
                        {
                            // Movement wins over every choice made above, including an ATK
                            // assigned a few lines earlier in this same frame. In the paired case
                            // the opponent keeps its DEF phase.
                            unit.tatePhase = EBattlePhase.MOVE;
                        }
                        // While an attack pairing is possible, the atk2Flag, hiding and movement
                        // rules below are never reached.
                        continue;
                    }
                    else
                    {
                        // No usable opponent, so the attack request is dropped. The unit falls
                        // through to the rules that need no opponent.
                        unit.atkFlag = false;
                    }
                }
            }

            // 隠密
            if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.HIDING)
                && unit.vsId == -1 && unit.goFlag && unit.imperial)
            {
                // The hiding attack without an opponent requires imperial. TateSystemAtkPhase
                // clears imperial when the game state is WIN, which shuts off this branch.
                unit.hidingFlag = false;

                unit.tatePhase = EBattlePhase.ATK_HIDING;
                unit.tateStep = EMotionStep.ATK_START;
                unit.tateRand = 0;
                unit.tateCount = 0;
                unit.tateFrame = 0;
            }
            // 攻撃
            else if (!(unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.STAN)))
            {
                // atk2Flag starts an attack with no opponent checks. It starts only from NONE, so
                // an attack already running is not restarted. Movement still overrides it, and
                // continue skips the idle rules.
                if (unit.atk2Flag)
                {
                    if (unit.tatePhase == EBattlePhase.NONE)
                    {
                        unit.tatePhase = EBattlePhase.ATK;
                        unit.tateStep = EMotionStep.ATK_START;
                        unit.tateRand = MathUtil.RandNextInt(4);
                        unit.tateCount = 0;
                        unit.tateFrame = 0.0f;

                        for (int j = 0; j < 5; j++)
                        {
                            unit.GetSkillStatus(j).nAtkChangeFlag = false;
                            unit.GetSkillStatus(j).nAtkChangeRand = false;
                        }
                    }

                    // 移動中は切り替える
                    if (unit.x != unit.oldx)
                    {
                        unit.tatePhase = EBattlePhase.MOVE;
                    }
                    continue;
                }
                else
                {
                    unit.atk2Flag = false;
                }
            }

            // DAMAGE is held until TateSystemDamage returns it to NONE.
            if (unit.tatePhase == EBattlePhase.DAMAGE)
            {
                continue;
            }
            else if (unit.x != unit.oldx
                && !unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.KNOCKBACK)
                && unit.tateStep == EMotionStep.NONE)
            {
                // Only forward motion counts: x rising for SIDE_A and x falling for SIDE_B.
                // Backward movement leaves the phase as it was. The branch applies only when no
                // knockback is active and no step sequence is running.
                if (unit.side == eTeamSide.SIDE_A
                    && unit.x > unit.oldx)
                {
                    // 前進していたら
                    unit.tatePhase = EBattlePhase.MOVE;
                }
                else if (unit.side == eTeamSide.SIDE_B
                    && unit.x < unit.oldx)
                {
                    // 前進していたら
                    unit.tatePhase = EBattlePhase.MOVE;
                }
            }
            else if (unit.avoidFlag || unit.charModel.avoidFlag || unit.charModel.modelRotFlag)
            {
                // 前進していたら
                unit.tatePhase = EBattlePhase.MOVE;
            }
            else if (unit.tateStep == EMotionStep.NONE)
            {
                // An idle unit gets WAIT. TateSystemWait settles it into SETUP and sets NONE
                // again, so the unit passes through WAIT for a single frame.
                unit.tatePhase = EBattlePhase.WAIT;
            }
            else
            { }
        }
    }

    /// <summary>
    /// Returns a table indexed [row, entry] for ATK and DEF, and null for every other phase.
    /// UpdatePhaseSelect assigns only non-null results, so a unit in another phase keeps its
    /// previous tateAction. A negative charId (checked as -1 here and as below 0 for the opponent)
    /// avoids the ParamCommon lookup.
    /// </summary>
    private ActionTiming[,] ActionTimingListSelect(BattleUnitInfo unit)
    {
        int ai;
        if (unit.charId == -1)
        {
            ai = 7;	// 敵は特別
        }
        else
        {
            ai = ParamCommon.GetCharaFromCharaId(unit.charId).GetParam(2);
        }
        BattleUnitInfo unitVs = null;
        if (unit.vsId != -1)
            unitVs = m_calc.GetUnitInfo(unit.vsId);

        switch (unit.tatePhase)
        {
            // 攻撃モーション
            case EBattlePhase.ATK:
                // ATK is keyed on this unit's own weapon kind. Enemy and boss kinds are keyed
                // further on the ai parameter. Any other kind falls through to m_cb03Attack after
                // the switch.
                switch (unit.kind)
                {
                    case EWeaponKind.AX:
                        return BattleMotionTable.m_cb03Attack;
                    case EWeaponKind.SWORD:
                        return BattleMotionTable.m_cb02Attack;
                    case EWeaponKind.SHIELD:
                        return BattleMotionTable.m_cb01Attack;
                    case EWeaponKind.BOW:
                        return BattleMotionTable.m_cb06Attack;
                    case EWeaponKind.HAMMER:
                        return BattleMotionTable.m_cb04Attack;
                    case EWeaponKind.ENEMY_01:
                    case EWeaponKind.ENEMY_02:
                    case EWeaponKind.ENEMY_03:
                    case EWeaponKind.BOSS:
                        // Several ai values share a table, for example 14 and 18 both give
                        // m_em03Attack. An unlisted value, and the charId -1 case (ai 7), both
                        // yield m_em02Attack.
                        switch (ai)
                        {
                            case 7:	// スライム
                                return BattleMotionTable.m_em02Attack;
                            case 12:	// コウモリ
                                return BattleMotionTable.m_em01Attack;
                            case 14:	// ゴースト
                                return BattleMotionTable.m_em03Attack;
                            case 18:	// ゴースト2
                                return BattleMotionTable.m_em03Attack;
                            case 8:	// こわもて
                                return BattleMotionTable.m_em08Attack;
                            case 20:	// こわもて2
                                return BattleMotionTable.m_em08Attack;
                            case 3:	// 砂虫
                                return BattleMotionTable.m_em09Attack;
                            case 15:	// スケルトン2
                                return BattleMotionTable.m_em09Attack;
                            case 19:	// 砂虫2
                                return BattleMotionTable.m_em09Attack;
                            case 5:	// ドラゴンタートル
                                return BattleMotionTable.m_em10Attack;
                            case 16:	// ドラゴンヌマ
                                return BattleMotionTable.m_em10Attack;
                            case 6:	// ドラゴンカマキリ
                                return BattleMotionTable.m_em11Attack;
                            case 17:	// ドラゴンカマキリ2
                                return BattleMotionTable.m_em11Attack;
                            case 9:	// スケルトン
                                return BattleMotionTable.m_em12Attack;
                            case 10:	// 海賊ゴースト
                                return BattleMotionTable.m_em13Attack;
                            case 13:		// ハイオーク
                                return BattleMotionTable.m_em24Attack;

                            case 23:			// ボス1
                                return BattleMotionTable.m_em48Attack;
                            case 24:			// ボス2
                                return BattleMotionTable.m_em49Attack;
                            case 25:			// ボス3
                                return BattleMotionTable.m_em50Attack;
                            case 26:		// 砂漠ボス
                                return BattleMotionTable.m_em51Attack;
                            case 27:		// 亡霊ボス
                                return BattleMotionTable.m_em52Attack;
                            case 28:	// こわもてボス
                                return BattleMotionTable.m_em53Attack;

                            default:
                                return BattleMotionTable.m_em02Attack;
                        }
                        break;
                }
                return BattleMotionTable.m_cb03Attack;

            // 防御モーション
            case EBattlePhase.DEF:
                // DEF is keyed on the opponent's weapon kind and ai, so the defense matches the
                // incoming attack. With no opponent this breaks to return null, and the unit keeps
                // whatever table it already had. ActionTimingMoveDamage relies on this when it
                // assigns m_cb06DefenseLong.
                if (unitVs == null) break;
                int aivs;
                if (unitVs.charId >= 0)
                {
                    ParamChara pchara = ParamCommon.GetCharaFromCharaId(unitVs.charId);
                    aivs = pchara.GetParam(2);
                }
                else
                {
                    aivs = 1;	// 敵は特別
                }

                switch (unitVs.kind)
                {
                    case EWeaponKind.AX:
                        return BattleMotionTable.m_cb03Defense;
                    case EWeaponKind.SWORD:
                        return BattleMotionTable.m_cb02Defense;
                    case EWeaponKind.SHIELD:
                        return BattleMotionTable.m_cb01Defense;
                    case EWeaponKind.BOW:
                        // rangeSwitch here belongs to the defending unit. When it is false, both
                        // BOW and HAMMER attackers produce the long-range defense table.
                        if (!unit.rangeSwitch)
                        {
                            return BattleMotionTable.m_cb06DefenseLong;
                        }
                        else
                        {
                            return BattleMotionTable.m_cb06Defense;
                        }
                    case EWeaponKind.HAMMER:
                        if (!unit.rangeSwitch)
                        {
                            return BattleMotionTable.m_cb06DefenseLong;
                        }
                        else
                        {
                            return BattleMotionTable.m_cb04Defense;
                        }
                    case EWeaponKind.ENEMY_01:
                    case EWeaponKind.ENEMY_02:
                    case EWeaponKind.ENEMY_03:
                    case EWeaponKind.BOSS:
                        // An opponent with a negative charId gets aivs 1, which no case lists, so
                        // it takes the default m_em02Defense.
                        switch (aivs)
                        {
                            case 7:
                                return BattleMotionTable.m_em02Defense;
                            case 12:
                                return BattleMotionTable.m_em01Defense;
                            case 14:
                                return BattleMotionTable.m_em03Defense;
                            case 18:
                                return BattleMotionTable.m_em03Defense;
                            case 8:
                                return BattleMotionTable.m_em08Defense;
                            case 20:
                                return BattleMotionTable.m_em08Defense;
                            case 3:
                                return BattleMotionTable.m_em09Defense;
                            case 15:
                                return BattleMotionTable.m_em09Defense;
                            case 19:
                                return BattleMotionTable.m_em09Defense;
                            case 5:
                                return BattleMotionTable.m_em10Defense;
                            case 16:
                                return BattleMotionTable.m_em10Defense;
                            case 6:
                                return BattleMotionTable.m_em11Defense;
                            case 17:
                                return BattleMotionTable.m_em11Defense;
                            case 9:
                                return BattleMotionTable.m_em12Defense;
                            case 10:
                                return BattleMotionTable.m_em13Defense;
                            case 13:
                                return BattleMotionTable.m_em24Defense;

                            case 23:			// ボス1
                                return BattleMotionTable.m_em48Defense;
                            case 24:			// ボス2
                                return BattleMotionTable.m_em49Defense;
                            case 25:			// ボス3
                                return BattleMotionTable.m_em50Defense;
                            case 26:		// 砂漠ボス
                                return BattleMotionTable.m_em51Defense;
                            case 27:		// 亡霊ボス
                                return BattleMotionTable.m_em52Defense;
                            case 28:	// こわもてボス
                                return BattleMotionTable.m_em53Defense;

                            default:
                                return BattleMotionTable.m_em02Defense;
                        }
                        break;
                }
                return BattleMotionTable.m_cb03Defense;
        }

        return null;
    }

    //------------------------------------------------------------------------
    // 状況を見てアニメーションを決定する
    private void UpdatePhaseSelect()
    {
        // Skips missing, unused (id -1) and disabled units. It refreshes each unit's tateAction
        // and then runs the step machine for the phase UpdatePhaseManager just assigned.
        for (int i = 0; i < m_calc.unitLength; i++)
        {
            BattleUnitInfo unit = m_calc.GetUnitInfo(i);

            if (unit == null)
                continue;

            if (unit.id == -1)
                continue;

            if (!unit.charModel.CharEnable)
                continue;

            ActionTiming[,] action = ActionTimingListSelect(unit);
            if (action != null)
            {
                unit.tateAction = action;
            }

            // NONE does nothing, so whatever motion is already playing continues.
            switch (unit.tatePhase)
            {
                // ノーマル状態
                case EBattlePhase.NONE:
                    break;

                // 待機
                case EBattlePhase.WAIT:
                    TateSystemWait(unit);
                    break;
                // 離脱
                case EBattlePhase.ESC:
                    TateSystemEscape(unit);
                    break;

                // 移動
                case EBattlePhase.MOVE:
                    TateSystemMove(unit);
                    break;

                // 攻撃モーション
                case EBattlePhase.ATK:
                    TateSystemAtkPhase(unit, unit.tateAction);
                    break;

                // 攻撃モーション（隠密）
                case EBattlePhase.ATK_HIDING:
                    TateSystemHidingPhase(unit);
                    break;

                // 防御モーション
                case EBattlePhase.DEF:
                    TateSystemDefPhase(unit, unit.tateAction);
                    break;

                // 死亡
                case EBattlePhase.DEATH:
                    TateSystemDeath(unit);
                    break;

                // アクティブスキル
                case EBattlePhase.SKILL:
                    TateSystemActiveSkill(unit);
                    break;

                // のけぞり
                case EBattlePhase.DAMAGE:
                    TateSystemDamage(unit);
                    break;

                // ノックバック
                case EBattlePhase.KNOCK_BACK:
                    TateKnockBack(unit);
                    break;

                // 移動の止まったダメージ
                case EBattlePhase.MOVE_DAMAGE:
                    TateMoveDamage(unit);
                    break;
            }
        }
    }

    //------------------------------------------------------------------------
    // モーション・システム
    //------------------------------------------------------------------------
    // 待機
    private void TateSystemWait(BattleUnitInfo unit)
    {
        // Resets any attack speed bonus, then keeps or forces the SETUP loop with a 0.5 blend.
        // Resetting phase, step and counters to NONE hands the unit back to UpdatePhaseManager on
        // the next frame.
        PlayMotionSpeed(unit, 0f);

        if (ChkCurrentMotionIndex(unit, EBattleMotionNo.SETUP))
        {
            PlayMotion(unit, EBattleMotionNo.SETUP, true, false, 0.5f);
        }
        else
        {
            PlayMotion(unit, EBattleMotionNo.SETUP, true, true, 0.5f);
        }

        unit.tatePhase = EBattlePhase.NONE;
        unit.tateStep = EMotionStep.NONE;
        unit.tateCount = 0;
        unit.tateFrame = 0.0f;
    }

    // 離脱
    private void TateSystemEscape(BattleUnitInfo unit)
    {
        // Unlike wait and move, the ESC phase is not reset here and the manager never leaves ESC.
        // This method therefore runs on every frame the unit is in ESC, including the effect call
        // and the DEATH_END step.
        PlayMotionSpeed(unit, 0f);

        if (ChkCurrentMotionIndex(unit, EBattleMotionNo.SETUP))
        {
            PlayMotion(unit, EBattleMotionNo.SETUP, true, false, 0.2f);
        }
        else
        {
            PlayMotion(unit, EBattleMotionNo.SETUP, true, true, 0.2f);
        }

        unit.tateStep = EMotionStep.DEATH_END;
        BattleEffect.CallbackEffectPlay("10", unit.id.ToString());
    }

    // 移動
    private void TateSystemMove(BattleUnitInfo unit)
    {
        // Same pattern as TateSystemWait, with MOVE_BEFORE and a 0.2 blend. Each frame the manager
        // sees movement it sets MOVE again, so the motion keeps looping while the unit moves.
        PlayMotionSpeed(unit, 0f);

        if (ChkCurrentMotionIndex(unit, EBattleMotionNo.MOVE_BEFORE))
        {
            PlayMotion(unit, EBattleMotionNo.MOVE_BEFORE, true, false, 0.2f);
        }
        else
        {
            PlayMotion(unit, EBattleMotionNo.MOVE_BEFORE, true, true, 0.2f);
        }

        unit.tatePhase = EBattlePhase.NONE;
        unit.tateStep = EMotionStep.NONE;
        unit.tateCount = 0;
        unit.tateFrame = 0.0f;
    }

    // 攻撃モーション
    private void TateSystemAtkPhase(BattleUnitInfo unit, ActionTiming[,] action)
    {
        // When rangeSwitch is false, the action table is ignored. One random motion from
        // m_attackLongMotionList is played and the method waits for it to finish. ATK_START moves
        // to ATK_WAIT in the same frame, and IsPlay is first checked on the next frame.
        if (!unit.rangeSwitch)
        {
            // 攻撃時大斧・螺旋はアクションをかえる
            if (unit.tateStep == EMotionStep.ATK_START)
            {
                PlayMotion(unit, BattleMotionTable.m_attackLongMotionList[MathUtil.RandNextInt(4)], false, true);
                unit.atkCalcFlag = true;

                // シーフ計算
                if (unit.atkSpeedMax < 100)
                {
                    // Only attackers below 100 are sped up. For example, atkSpeedMax 70 gives |0.7
                    // - 1| = 0.3, while 100 or more leaves addSpeed as it was.
                    PlayMotionSpeed(unit, Math.Abs((unit.atkSpeedMax / 100.0f) - 1));
                }

                unit.tateStep = EMotionStep.ATK_WAIT;
            }
            else if (unit.tateStep == EMotionStep.ATK_WAIT)
            {
                if (!IsPlay(unit))
                {
                    unit.tateStep = EMotionStep.ATK_END;
                }
            }

            // Checked every frame of this attack. A no 8 or 11 event from this unit can push its
            // opponent into MOVE_DAMAGE or a forced long defense.
            ActionTimingMoveDamage(unit);

            if (unit.atkCalcFlag)
            {
                // atkCalcFlag stays set from the start of the motion until a hit event (no 11 to
                // 15) from this unit arrives. Pending attack changes on slots 1 to 4 divert that
                // hit from damage to ActionTimingHitChange.
                if (unit.GetSkillStatus(1).nAtkChangeFlag || unit.GetSkillStatus(2).nAtkChangeFlag
                    || unit.GetSkillStatus(3).nAtkChangeFlag || unit.GetSkillStatus(4).nAtkChangeFlag)
                {
                    ActionTimingHitChange(unit);
                }
                else
                {
                    ActionTimingHitDamage(unit);
                }
            }
        }
        else
        {
            // 共通アクション
            if (unit.tateStep == EMotionStep.ATK_START && unit.tateRand != -1)
            {
                // Steps through the entries of row tateRand. Each entry starts its motion once
                // tateFrame reaches the entry's frame. A null entry or a null no array ends the
                // attack.
                if (action[unit.tateRand, unit.tateCount] == null)
                {
                    unit.tateStep = EMotionStep.ATK_END;
                    unit.tateRand = -1;
                }
                else
                {
                    float frame = 0;

                    if (m_calc.gameSpeedUpFlag)
                    {
                        // With speed-up on, thresholds are divided by 3. An entry at frame 30
                        // fires at 10, which a tateFrame growing by GAME_SPEED (3.9 after a skill
                        // ends in speed-up) reaches on the third frame (11.7).
                        frame = action[unit.tateRand, unit.tateCount].frame / 3f;
                    }
                    else
                    {
                        frame = action[unit.tateRand, unit.tateCount].frame;
                    }

                    // 修正
                    if (frame <= unit.tateFrame)
                    {
                        if (action[unit.tateRand, unit.tateCount].no != null)
                        {
                            // The motion is picked from the entry's no array at index tateRand, so
                            // the row choice also picks the motion variant. Only the first entry
                            // arms atkCalcFlag, which allows one hit calculation per attack.
                            PlayMotion(unit, action[unit.tateRand, unit.tateCount].no[unit.tateRand],
                                false, true, action[unit.tateRand, unit.tateCount].brend);

                            if (unit.tateCount == 0)
                            {
                                unit.atkCalcFlag = true;
                            }

                            unit.tateCount++;
                        }
                        else
                        {
                            unit.tateStep = EMotionStep.ATK_END;
                            unit.tateRand = -1;
                        }
                    }
                }

                if (m_calc.gameSpeedUpFlag)
                {
                    unit.tateFrame += BattleDefine.GAME_SPEED;
                }
                else
                {
                    if (unit.atkSpeedMax < 100)
                    {
                        // Without speed-up, tateFrame grows by GAME_SPEED squared plus the
                        // slow-attacker term. For example, GAME_SPEED 1.3 and atkSpeedMax 80 give
                        // 1.69 + 0.2 = 1.89 per frame, so an entry at frame 30 fires on the 16th
                        // frame (30.24).
                        unit.tateFrame += BattleDefine.GAME_SPEED * BattleDefine.GAME_SPEED + System.Math.Abs((unit.atkSpeedMax / 100.0f) - 1);
                        PlayMotionSpeed(unit, System.Math.Abs((unit.atkSpeedMax / 100.0f) - 1));
                    }
                    else
                    {
                        unit.tateFrame += BattleDefine.GAME_SPEED * BattleDefine.GAME_SPEED;
                    }
                }
            }
            else
            {
                // Any frame where the step is not ATK_START, or tateRand is already -1, ends the
                // attack at once.
                unit.tateStep = EMotionStep.ATK_END;
                unit.tateRand = -1;
            }

            if (unit.atkCalcFlag)
            {
                if (unit.GetSkillStatus(1).nAtkChangeFlag || unit.GetSkillStatus(2).nAtkChangeFlag
                    || unit.GetSkillStatus(3).nAtkChangeFlag || unit.GetSkillStatus(4).nAtkChangeFlag)
                {
                    ActionTimingHitChange(unit);
                }
                else
                {
                    ActionTimingHitDamage(unit);
                }
            }
        }

        // 変則モーション終了処理
        if (unit.tateStep == EMotionStep.ATK_END)
        {
            // Finishing an attack passes the turn via AtkOrderRotation or Atk2OrderRotation. Both
            // paths reach this block in the same frame that sets ATK_END, and everything is then
            // reset for the manager.
            if (unit.atkFlag)
            {
                m_calc.AtkOrderRotation(unit);
            }
            else if (unit.atk2Flag)
            {
                m_calc.Atk2OrderRotation(unit);
            }

            PlayMotionSpeed(unit, 0f);

            unit.tatePhase = EBattlePhase.NONE;
            unit.tateStep = EMotionStep.NONE;
            unit.tateRand = -1;
            unit.tateCount = 0;
            unit.tateFrame = 0.0f;

            if (m_calc.GameState == BattleCalc.EStateType.WIN)
            {
                unit.imperial = false;
            }
        }
    }

    // 防御モーション
    private void TateSystemDefPhase(BattleUnitInfo unit, ActionTiming[,] action)
    {
        // Mirrors the ranged attack path. The motion is drawn at random from the entry's full no
        // array instead of by row. The speed term uses the opponent's atkSpeedMax, so defense
        // timing tracks the attack it answers. If tateRand is -1 while in DEF_START, nothing
        // advances.
        BattleUnitInfo unitVs = null;

        if (unit.vsId != -1)
            unitVs = m_calc.GetUnitInfo(unit.vsId);

        if (unit.tateStep == EMotionStep.DEF_START)
        {
            if (unit.tateRand != -1)
            {
                if (action[unit.tateRand, unit.tateCount] != null)
                {
                    float frame = 0;

                    if (m_calc.gameSpeedUpFlag)
                    {
                        frame = action[unit.tateRand, unit.tateCount].frame / 3f;
                    }
                    else
                    {
                        frame = action[unit.tateRand, unit.tateCount].frame;
                    }

                    if (frame <= unit.tateFrame)
                    {
                        if (action[unit.tateRand, unit.tateCount].no != null)
                        {
                            int a = MathUtil.RandNextInt(action[unit.tateRand, unit.tateCount].no.Length);
                            PlayMotion(unit, action[unit.tateRand, unit.tateCount].no[a],
                                false, true, action[unit.tateRand, unit.tateCount].brend);

                            unit.tateCount++;
                        }
                        else
                        {
                            unit.tateStep = EMotionStep.DEF_END;
                            unit.tateRand = -1;
                        }
                    }
                }
                else
                {
                    unit.tateStep = EMotionStep.DEF_END;
                    unit.tateRand = -1;
                }

                if (m_calc.gameSpeedUpFlag)
                {
                    unit.tateFrame += BattleDefine.GAME_SPEED;
                }
                else
                {
                    if (unitVs != null)
                    {
                        if (unitVs.atkSpeedMax < 100)
                        {
                            // For example, an opponent with atkSpeedMax 50 adds |0.5 - 1| = 0.5
                            // per frame on top of GAME_SPEED squared and sets this unit's addSpeed
                            // to 0.5.
                            unit.tateFrame += BattleDefine.GAME_SPEED * BattleDefine.GAME_SPEED + System.Math.Abs((unitVs.atkSpeedMax / 100.0f) - 1);
                            PlayMotionSpeed(unit, System.Math.Abs((unitVs.atkSpeedMax / 100.0f) - 1));
                        }
                        else
                        {
                            unit.tateFrame += BattleDefine.GAME_SPEED * BattleDefine.GAME_SPEED;
                        }
                    }
                    else
                    {
                        unit.tateFrame += BattleDefine.GAME_SPEED * BattleDefine.GAME_SPEED;
                    }
                }
            }
        }

        if (unit.tateStep == EMotionStep.DEF_END)
        {
            PlayMotionSpeed(unit, 0f);

            unit.tatePhase = EBattlePhase.NONE;
            unit.tateStep = EMotionStep.NONE;
            unit.tateRand = -1;
            unit.tateCount = 0;
            unit.tateFrame = 0.0f;
        }
    }

    /// <summary>
    /// Plays PSKILL_ATK_B once and checks for hit events on every frame until the motion ends. This
    /// method does not call AtkOrderRotation. ATK_END is handled one frame after it is set, because
    /// the steps form an else-if chain.
    /// </summary>
    private void TateSystemHidingPhase(BattleUnitInfo unit)
    {
        if (unit.tateStep == EMotionStep.ATK_START)
        {
            PlayMotion(unit, EBattleMotionNo.PSKILL_ATK_B, false, true);

            unit.atkCalcFlag = true;

            unit.tateStep = EMotionStep.ATK_WAIT;
        }
        else if (unit.tateStep == EMotionStep.ATK_WAIT)
        {
            if (!IsPlay(unit))
            {
                unit.tateStep = EMotionStep.ATK_END;
            }

            // A hit knocks the opponent into DAMAGE with tateRand 3, which TateSystemDamage maps
            // to m_bdamageMotionList. An opponent performing a skill is left alone.
            bool bHit = ActionTimingHitDamage(unit);

            if (bHit)
            {
                if (unit.vsId != -1)
                {
                    BattleUnitInfo unitvs = m_calc.GetUnitInfo(unit.vsId);

                    if (unitvs.tatePhase != EBattlePhase.SKILL)
                    {
                        // ダメージ
                        unitvs.tatePhase = EBattlePhase.DAMAGE;
                        unitvs.tateStep = EMotionStep.NONE;
                        unitvs.tateRand = 3;
                    }
                }
            }
        }
        else if (unit.tateStep == EMotionStep.ATK_END)
        {
            unit.tatePhase = EBattlePhase.NONE;
            unit.tateStep = EMotionStep.NONE;
            unit.tateRand = -1;
            unit.tateCount = 0;
            unit.tateFrame = 0.0f;
        }
    }

    // 死亡
    private void TateSystemDeath(BattleUnitInfo unit)
    {
        // Runs one step per frame: stop the model, play DEATH once with no blend, wait for it to
        // finish, clear the counters. DEATH_END has no case, and the manager skips DEATH units, so
        // the unit stays in DEATH_END from then on.
        PlayMotionSpeed(unit, 0f);

        switch (unit.tateStep)
        {
            case EMotionStep.DEATH_START:
                StopMotion(unit);
                unit.tateStep = EMotionStep.DEATH_START2;
                break;

            case EMotionStep.DEATH_START2:
                PlayMotion(unit, EBattleMotionNo.DEATH, false, true, 0f);
                unit.tateStep = EMotionStep.DEATH_LOOP;
                break;

            case EMotionStep.DEATH_LOOP:
                if (!IsPlay(unit))
                {
                    unit.tateStep = EMotionStep.DEATH_WAIT;
                }
                break;

            case EMotionStep.DEATH_WAIT:
                unit.tateCount = 0;
                unit.tateFrame = 0;
                unit.tateStep = EMotionStep.DEATH_END;
                break;
        }
    }

    //--------------------------------------------------------------------------------------------------
    // ボムドラモション
    int m_bomStep = 0;
    /// <summary>
    /// m_bomStep (0 to 3), m_bomMotion and m_bomCount hold the bomdra sequence's progress between
    /// frames. m_bomCount is reset only when the sequence completes in step 3.
    /// </summary>
    EBattleMotionNo m_bomMotion;
    int m_bomCount = 0;

    /// <summary>
    /// Runs once per Update while bomdraNow.step is not NONE and advances at most one step per
    /// call. Step 0 idles every living unit, step 1 starts the skill and its UI, step 2 waits, and
    /// step 3 restores normal play.
    /// </summary>
    private void TateSystemBomdra()
    {
        switch (m_bomStep)
        {
            // お掃除
            case 0:
                // Forces SETUP on units with goFlag set so their motions do not continue
                // underneath the sequence.
                for (int j = 0; j < m_calc.unitLength; j++)
                {
                    if (m_calc.GetUnitInfo(j).goFlag)
                    {
                        PlayMotion(m_calc.GetUnitInfo(j), EBattleMotionNo.SETUP, true, true);
                    }
                }
                ++m_bomStep;
                break;

            case 1:
                // Changes MOT to EFF after the efficacy calculation. It also turns off
                // costHealingFlag and skillTimeFlag, which step 3 turns back on.
                m_calc.Skill.SkillEfficacyCalcBom();

                if (m_calc.Skill.bomdraNow.step == BattleSkill.InvoSkill.EInvoSkillStep.MOT)
                {
                    m_calc.Skill.bomdraNow.step = BattleSkill.InvoSkill.EInvoSkillStep.EFF;
                }
                m_calc.btlMain.Disp2D.SetBomStart();
                m_calc.btlMain.Disp2D.SetMustPanelOff(900);
                m_calc.costHealingFlag = false;
                m_calc.skillTimeFlag = false;
                Sound.Instance.PlaySe("btl_se104");
                m_calc.Tresure.AddBomdoraCount();
                ++m_bomStep;
                break;

            // 神殿が揺れてダメージモーションになるまで
            case 2:
                // The pre-increment counts 1, 2, … so the sequence moves on during the 60th call
                // in this step.
                if (++m_bomCount == 60)
                {
                    m_calc.Skill.bomdraNow.step = BattleSkill.InvoSkill.EInvoSkillStep.INVO;
                    m_calc.Skill.SkillEfficacyStartBom();

                    // The damage motion runs only when motionType is DAMAGE and bomdraNow.step
                    // reads EFF after SkillEfficacyStartBom returns. One motion is chosen and
                    // shared by every target whose life is above 0.
                    if (m_calc.Skill.bomdraNow.motionType == BattleSkill.InvoSkill.EInvoSkillType.DAMAGE)
                    {
                        if (m_calc.Skill.bomdraNow.step == BattleSkill.InvoSkill.EInvoSkillStep.EFF)
                        {
                            m_bomMotion = BattleMotionTable.m_tdamageMotionList[MathUtil.RandNextInt(BattleMotionTable.m_tdamageMotionList.Length)];
                            for (int j = 0; j < m_calc.Skill.bomdraNow.target.Count; j++)
                            {
                                if (m_calc.GetUnitInfo(m_calc.Skill.bomdraNow.target[j]).life <= 0) continue;
                                PlayMotion(m_calc.GetUnitInfo(m_calc.Skill.bomdraNow.target[j]), m_bomMotion, false, true);
                            }
                        }
                    }
                    ++m_bomStep;
                }
                break;

            case 3:
                // Resets only if the step still reads INVO. Otherwise the sequence stays in step 3
                // until it does.
                if (m_calc.Skill.bomdraNow.step == BattleSkill.InvoSkill.EInvoSkillStep.INVO)
                {
                    m_calc.Skill.bomdraNow.Init();
                    m_bomCount = 0;
                    m_bomStep = 0;
                    m_calc.btlMain.Disp2D.SetSkillViewMode_End();
                    m_calc.costHealingFlag = true;
                    m_calc.skillTimeFlag = true;
                }
                break;
        }
    }

    //--------------------------------------------------------------------------------------------------
    // スキルモーション

    private void TateSystemActiveSkill(BattleUnitInfo unit)
    {
        // SKILL_START prepares the model, SKILL_ATK starts the skill motion and marks the slot
        // EFF, and SKILL_END waits for the motion and applies root motion. ActionTimingReaderSkill
        // runs after every step to pick up hit events.
        switch (unit.tateStep)
        {
            case EMotionStep.SKILL_START:
                if (unit.side == eTeamSide.SIDE_A)
                {
                    m_calc.withdrawalFlag = false;
                    m_calc.Camera.ActiveSkillFlag = true;
                }
                // skillReverse is set and the model is updated and executed immediately, before
                // the motion is stopped. SKILL_END clears skillReverse again.
                unit.charModel.skillReverse = true;
                unit.charModel.Update();
                unit.charModel.Execute();
                StopMotion(unit);

                unit.skillNowNo = -1;

                unit.tateStep = EMotionStep.SKILL_ATK;
                break;

            case EMotionStep.SKILL_ATK:
                int ui = 0;
                int lv = 0;
                int sno = 0;
                // No break, so when several slots are at MOT the highest slot index wins. If none
                // is at MOT, ui, lv and sno stay 0, and the fl check below returns the unit to
                // NONE.
                for (int skillno = 0; skillno < 5; skillno++)
                {
                    if (unit.GetSkillNow(skillno).step == BattleSkill.InvoSkill.EInvoSkillStep.MOT)
                    {
                        if (skillno == 0)
                        {
                            ui = m_calc.GetPlayerData(unit.id).skill0_id;
                            lv = m_calc.GetPlayerData(unit.id).skill0_lv;
                            sno = skillno;
                        }
                        if (skillno == 1)
                        {
                            ui = m_calc.GetPlayerData(unit.id).skill1_id;
                            lv = m_calc.GetPlayerData(unit.id).skill1_lv;
                            sno = skillno;
                        }
                        if (skillno == 2)
                        {
                            ui = m_calc.GetPlayerData(unit.id).skill2_id;
                            lv = m_calc.GetPlayerData(unit.id).skill2_lv;
                            sno = skillno;
                        }
                        if (skillno == 3)
                        {
                            ui = m_calc.GetPlayerData(unit.id).skill3_id;
                            lv = m_calc.GetPlayerData(unit.id).skill3_lv;
                            sno = skillno;
                        }
                        if (skillno == 4)
                        {
                            ui = m_calc.GetPlayerData(unit.id).skill4_id;
                            lv = m_calc.GetPlayerData(unit.id).skill4_lv;
                            sno = skillno;
                        }
                    }
                }

                // Parameter 222 of the skill is used directly as an EBattleMotionNo value for the
                // cast below. A value of 0 plays nothing.
                int no = ParamCommon.GetSkill(ui).GetParam(222);
                // In arena battles, side B remaps these values before the checks below. 42, 45, 30
                // and 32 become 35, and 31 becomes 37, so the remapped values miss the cut-in
                // branch.
                if (m_calc.arenaFlag && unit.side == eTeamSide.SIDE_B)
                {
                    if (no == 42 || no == 45 || no == 30 || no == 32)
                    {
                        no = 35;
                    }
                    if (no == 31)
                    {
                        no = 37;
                    }
                }
                if (no == 0)
                {
                }
                else
                {
                    // These values also start the cut-in display and the sound. They suspend cost
                    // healing and skill time, and they drop GAME_SPEED to 1 until SKILL_END
                    // restores it.
                    if (no == 42 || no == 45 || no == 30 || no == 32 || no == 31)
                    {
                        m_calc.btlMain.Disp2D.SetAigisStart(unit.id, ui, lv);
                        m_calc.btlMain.Disp2D.SetMustPanelOff(900);
                        m_calc.costHealingFlag = false;
                        m_calc.skillTimeFlag = false;
                        BattleDefine.GAME_SPEED = 1f;

                        PlayMotionSpeed(unit, 0f);

                        Sound.Instance.PlaySe("btl_se104");
                        if (unit.side == eTeamSide.SIDE_A)
                        {
                            m_calc.Tresure.AddSkillCount();
                        }
                    }
                    PlayMotion(unit, (EBattleMotionNo)no, false, false, 0f);
                }

                // ★スキルモーション
                bool fl = false;
                // Records the motion number on the chosen slot and moves it to EFF.
                // ActionTimingReaderSkill looks for EFF slots to apply damage and then sets them
                // to INVO.
                if (unit.GetSkillNow(sno).step == BattleSkill.InvoSkill.EInvoSkillStep.MOT)
                {
                    unit.GetSkillNow(sno).motionNo = no;
                    unit.GetSkillNow(sno).step = BattleSkill.InvoSkill.EInvoSkillStep.EFF;

                    unit.skillNowNo = sno;
                    fl = true;
                }
                // Zeroing root_z and old_root_x makes the root motion delta in SKILL_END start
                // from 0 for this skill.
                MotionCallbackHandler mot2 = unit.charModel.Body.GetComponentInParent<MotionCallbackHandler>();
                if (mot2 != null)
                {
                    mot2.root_z = 0;
                    unit.old_root_x = 0;
                }
                unit.tateCount = 0;

                if (fl)
                {
                    unit.tateStep = EMotionStep.SKILL_END;
                }
                else
                {
                    unit.tatePhase = EBattlePhase.NONE;
                    unit.tateStep = EMotionStep.NONE;
                }

                // Side B sets skillStartFlag when the skill motion starts. Side A sets it at
                // SKILL_END.
                if (unit.side == eTeamSide.SIDE_B)
                {
                    unit.skillStartFlag = true;
                }

                break;

            case EMotionStep.SKILL_END:
                unit.tateCount++;

                // 終了時
                if (!IsPlay(unit) || unit.tateCount > 210)
                {
                    // The skill ends when the motion stops or after 210 frames. An event 11 in
                    // ActionTimingReaderSkill raises tateCount to 60, which leaves 151 frames
                    // before the timeout.
                    if (unit.side == eTeamSide.SIDE_A)
                    {
                        unit.skillStartFlag = true;
                    }
                    unit.tatePhase = EBattlePhase.NONE;
                    unit.tateStep = EMotionStep.NONE;

                    // ステップを戻す
                    for (int skillno = 0; skillno < 5; skillno++)
                    {
                        // Any slot still at EFF (no hit event arrived) goes back to NONE. Slots
                        // already moved to INVO keep that state.
                        if (unit.GetSkillNow(skillno).step == BattleSkill.InvoSkill.EInvoSkillStep.EFF)
                        {
                            unit.GetSkillNow(skillno).step = BattleSkill.InvoSkill.EInvoSkillStep.NONE;
                        }
                    }

                    // Only side A undoes the camera, withdrawal and flag changes made at
                    // SKILL_START and SKILL_ATK. The view-mode end call is skipped for skillNowNo
                    // 0 and 4.
                    if (unit.side == eTeamSide.SIDE_A)
                    {
                        m_calc.withdrawalFlag = true;
                        m_calc.Camera.ActiveSkillFlag = false;

                        // ★たまごなら残してもバグるのでスキップ
                        if (unit.skillNowNo == 0 || unit.skillNowNo == 4)
                        {
                        }
                        else
                        {
                            m_calc.btlMain.Disp2D.SetSkillViewMode_End();
                        }
                        unit.skillNowNo = -1;

                        m_calc.costHealingFlag = true;
                        m_calc.skillTimeFlag = true;
                    }

                    unit.charModel.skillReverse = false;
                    // Puts back the speed that the cut-in branch set to 1: 3.9 in speed-up mode
                    // and 1.3 otherwise.
                    if (m_calc.gameSpeedUpFlag)
                    {
                        BattleDefine.GAME_SPEED = 3.9f;
                    }
                    else
                    {
                        BattleDefine.GAME_SPEED = 1.3f;
                    }

                    unit.skillManeger.SetSkillClear(eSkillEfficacy.MOVE);

                    unit.tateCount = 0;
                }

                // モーションに合わせて移動
                if (unit.skillManeger.SearchReceiveDataEff(eSkillEfficacy.MOVE))
                {
                    MotionCallbackHandler mot = unit.charModel.Body.GetComponentInParent<MotionCallbackHandler>();
                    if (mot != null)
                    {
                        // Converts the change in the model's root offset into unit position. For
                        // example, root_z 0.028 with old_root_x 0 gives (int)(0.028 / 0.0056) = 5.
                        // Side A adds and side B subtracts. Moving oldx by the same amount keeps x
                        // - oldx unchanged, so the manager does not read this as walking.
                        int gap = (int)((mot.root_z - unit.old_root_x) / 0.0056f);
                        if (unit.side == eTeamSide.SIDE_A)
                        {
                            unit.x += gap;
                            unit.oldx += gap;
                            if (unit.revix > 0) unit.revix += gap;
                        }
                        else
                        {
                            unit.x -= gap;
                            unit.oldx -= gap;
                            if (unit.revix > 0) unit.revix -= gap;
                        }
                        unit.old_root_x = mot.root_z;
                    }
                }
                break;
        }

        // Runs every frame of the SKILL phase, so hit events arriving during any step are handled.
        ActionTimingReaderSkill(unit);
    }

    //--------------------------------------------------------------------------------------------------
    // 移動の止まったダメージに入った
    private void TateMoveDamage(BattleUnitInfo unit)
    {
        // Stops the model on the first frame and plays LONG_DAMAGE_A on the second. It then
        // returns to NONE once the motion ends or after more than 5 frames, whichever comes first.
        if (unit.tateStep == EMotionStep.NONE)
        {
            StopMotion(unit);
            unit.tateStep = EMotionStep.MOVE_DAMAGE_STOP;
        }
        else if (unit.tateStep == EMotionStep.MOVE_DAMAGE_STOP)
        {
            if (ChkCurrentMotionIndex(unit, EBattleMotionNo.KNOCK_BACK))
            {
                PlayMotion(unit, EBattleMotionNo.LONG_DAMAGE_A, false, false);
            }
            else
            {
                PlayMotion(unit, EBattleMotionNo.LONG_DAMAGE_A, false, true);
            }

            unit.tateStep = EMotionStep.MOVE_DAMAGE;
            unit.tateCount = 0;
        }
        else
        {
            unit.tateCount++;
            if (!IsPlay(unit)
                || unit.tateCount > 5)
            {
                unit.tatePhase = EBattlePhase.NONE;
                unit.tateStep = EMotionStep.NONE;
                unit.tateCount = 0;
            }
        }
    }

    //--------------------------------------------------------------------------------------------------
    // ダメージに入った
    private void TateSystemDamage(BattleUnitInfo unit)
    {
        // Step NONE stores a randomly chosen damage motion number in tateCount. tateRand 1, 2 and
        // 3 pick from the s, m and b lists, and 4 and 5 both pick from the t list. Any other
        // tateRand leaves tateCount as it was, so DAMAGE_START plays that value as a motion.
        switch (unit.tateStep)
        {
            case EMotionStep.NONE:
                if (unit.tateRand == 1)
                {
                    unit.tateCount = (int)BattleMotionTable.m_sdamageMotionList[MathUtil.RandNextInt(BattleMotionTable.m_sdamageMotionList.Length)];
                }
                else if (unit.tateRand == 2)
                {
                    unit.tateCount = (int)BattleMotionTable.m_mdamageMotionList[MathUtil.RandNextInt(BattleMotionTable.m_mdamageMotionList.Length)];
                }
                else if (unit.tateRand == 3)
                {
                    unit.tateCount = (int)BattleMotionTable.m_bdamageMotionList[MathUtil.RandNextInt(BattleMotionTable.m_bdamageMotionList.Length)];
                }
                else if (unit.tateRand == 4)
                {
                    unit.tateCount = (int)BattleMotionTable.m_tdamageMotionList[MathUtil.RandNextInt(BattleMotionTable.m_tdamageMotionList.Length)];
                }
                else if (unit.tateRand == 5)
                {
                    unit.tateCount = (int)BattleMotionTable.m_tdamageMotionList[MathUtil.RandNextInt(BattleMotionTable.m_tdamageMotionList.Length)];
                }
                unit.tateStep = EMotionStep.DAMAGE_START;
                break;

            case EMotionStep.DAMAGE_START:
                // tateCount holds the motion number stored by the previous step, cast back to
                // EBattleMotionNo.
                PlayMotion(unit, (EBattleMotionNo)unit.tateCount, false, true);
                unit.tateStep = EMotionStep.DAMAGE_LOOP;
                break;

            case EMotionStep.DAMAGE_LOOP:
                // The damage also ends early if the model has already returned to SETUP while
                // still playing.
                if (!IsPlay(unit))
                {
                    unit.tateStep = EMotionStep.DAMAGE_END;
                }
                else if ( ChkCurrentMotionIndex(unit, EBattleMotionNo.SETUP) )
                {
                    unit.tateStep = EMotionStep.DAMAGE_END;
                }
                break;

            case EMotionStep.DAMAGE_END:
                unit.tatePhase = EBattlePhase.NONE;
                unit.tateStep = EMotionStep.NONE;
                unit.tateCount = 0;
                unit.tateFrame = 0.0f;
                break;
        }
    }

    /// <summary>
    /// Keeps or forces the looping KNOCK_BACK motion and returns to NONE in the same frame.
    /// UpdatePhaseManager sets KNOCK_BACK again on each frame the effect remains.
    /// </summary>
    private void TateKnockBack(BattleUnitInfo unit)
    {
        if (ChkCurrentMotionIndex(unit, EBattleMotionNo.KNOCK_BACK))
        {
            PlayMotion(unit, EBattleMotionNo.KNOCK_BACK, true, false);
        }
        else
        {
            PlayMotion(unit, EBattleMotionNo.KNOCK_BACK, true, true);
        }

        unit.tatePhase = EBattlePhase.NONE;
        unit.tateStep = EMotionStep.NONE;
        unit.tateCount = 0;
        unit.tateFrame = 0.0f;
        unit.tateStep = EMotionStep.NONE;
    }

    //--------------------------------------------------------------------------------------------------
    // モーション同期

    public static void CallbackActionTiming(string str, string name, string label)
    {
        // Parses the event number from str and the unit id from label. int.Parse and long.Parse
        // throw FormatException on text that is not numeric. The entry is only queued here and is
        // acted on by the readers during the next Update.
        int nm = int.Parse(str);
        long id = long.Parse(label);

        ActionSyncList cell = new ActionSyncList();
        cell.no = nm;
        cell.id = id;

        m_actionSyncList.Add(cell);
    }

    /// <summary>
    /// Every entry with no 0 triggers hit stop for team SIDE_A, whichever unit sent it, and it
    /// fires once per such entry.
    /// </summary>
    public void ActionTimingHitStop()
    {
        for (int j = 0; j < m_actionSyncList.Count; j++)
        {
            if (m_actionSyncList[j].no == 0)
            {
                m_calc.BgModel.SetHitStopTeam(eTeamSide.SIDE_A);
            }
        }
    }

    /// <summary>
    /// Handles hit events 11 to 15 for a unit performing a skill. Targets of each DAMAGE-type EFF
    /// slot are put into DAMAGE, the last EFF slot moves to INVO, and the skill's efficacy is
    /// calculated and started with the event number.
    /// </summary>
    public void ActionTimingReaderSkill(BattleUnitInfo unit)
    {
        for (int j = 0; j < m_actionSyncList.Count; j++)
        {
            if (m_actionSyncList[j].id == -1) continue;

            if (m_actionSyncList[j].no == 11
                || m_actionSyncList[j].no == 12 || m_actionSyncList[j].no == 13
                || m_actionSyncList[j].no == 14 || m_actionSyncList[j].no == 15)
            {
                // 常にダメージ最大にする。

                if (m_actionSyncList[j].no == 11)
                {
                    // This runs for any no 11 entry, before the check that the entry belongs to
                    // this unit. It raises tateCount to at least 60 and calls ModelEnableFunc.
                    if (unit.tateCount <= 60)
                    {
                        unit.tateCount = 60;

                        m_calc.ModelEnableFunc();
                    }
                }

                // Only this unit's own events apply damage and start efficacy. SkillEfficacyCalc
                // and SkillEfficacyStart run even when no slot is at EFF.
                BattleUnitInfo unit2 = m_calc.GetUnitInfo(m_actionSyncList[j].id);
                if (unit2.id == unit.id)
                {
                    int skillno = -1;

                    for (int i = 0; i < 5; i++)
                    {
                        if (unit.GetSkillNow(i).step == BattleSkill.InvoSkill.EInvoSkillStep.EFF)
                        {
                            skillno = i;

                            if (unit.GetSkillNow(i).motionType == BattleSkill.InvoSkill.EInvoSkillType.DAMAGE)
                            {
                                for (int k = 0; k < unit.GetSkillNow(i).target.Count; k++)
                                {
                                    // Target entries of 100 and -1 are skipped without a lookup.
                                    // So are units that cannot act, are disabled, or are
                                    // performing a skill.
                                    if (unit.GetSkillNow(i).target[k] == 100)
                                    {
                                        continue;
                                    }
                                    else if (unit.GetSkillNow(i).target[k] == -1)
                                    {
                                        continue;
                                    }

                                    BattleUnitInfo z = m_calc.GetUnitInfo(unit.GetSkillNow(i).target[k]);

                                    if (!z.goFlag)
                                    {
                                        continue;
                                    }

                                    if (!z.charModel.CharEnable)
                                    {
                                        continue;
                                    }

                                    if (z.tatePhase == EBattlePhase.SKILL)
                                    {
                                        continue;
                                    }

                                    // Event numbers map in reverse to tateRand: 11→5, 12→4, 13→3,
                                    // 14→2 and 15→1. TateSystemDamage turns these into the t, t,
                                    // b, m and s damage motion lists.
                                    if (m_actionSyncList[j].no == 11)
                                    {
                                        z.tatePhase = EBattlePhase.DAMAGE;
                                        z.tateRand = 5;
                                    }
                                    else if (m_actionSyncList[j].no == 12)
                                    {
                                        z.tatePhase = EBattlePhase.DAMAGE;
                                        z.tateRand = 4;
                                    }
                                    else if (m_actionSyncList[j].no == 13)
                                    {
                                        z.tatePhase = EBattlePhase.DAMAGE;
                                        z.tateRand = 3;
                                    }
                                    else if (m_actionSyncList[j].no == 14)
                                    {
                                        z.tatePhase = EBattlePhase.DAMAGE;
                                        z.tateRand = 2;
                                    }
                                    else if (m_actionSyncList[j].no == 15)
                                    {
                                        z.tatePhase = EBattlePhase.DAMAGE;
                                        z.tateRand = 1;
                                    }

                                    // The step and counters are reset so TateSystemDamage starts
                                    // from its NONE step even if the target was already taking
                                    // damage.
                                    z.tateStep = EMotionStep.NONE;
                                    z.tateCount = 0;
                                    z.tateFrame = 0.0f;
                                }
                            }
                        }
                    }

                    // ★ステップを戻す
                    if (skillno != -1)
                    {
                        // If several slots are at EFF, only the last one found moves to INVO. The
                        // others stay EFF until SKILL_END resets them to NONE.
                        unit.GetSkillNow(skillno).step = BattleSkill.InvoSkill.EInvoSkillStep.INVO;
                    }

                    // 計算
                    m_calc.Skill.SkillEfficacyCalc(unit);

                    // 適用開始
                    m_calc.Skill.SkillEfficacyStart(unit, m_actionSyncList[j].no);
                }
            }
        }
    }

    /// <summary>
    /// Events 6 and 7 from this unit switch the weapon trail on and off. Entries are read in
    /// arrival order, so when both arrive in one frame the later one decides.
    /// </summary>
    public void ActionTimingTrail(BattleUnitInfo unit, WeaponTrail trail)
    {
        for (int j = 0; j < m_actionSyncList.Count; j++)
        {
            if (m_actionSyncList[j].id == -1) continue;

            if (m_actionSyncList[j].no == 6 || m_actionSyncList[j].no == 7)
            {
                BattleUnitInfo unit2 = m_calc.GetUnitInfo(m_actionSyncList[j].id);
                if (unit2.id == unit.id)
                {
                    if (m_actionSyncList[j].no == 6) trail.enable = true;
                    else if (m_actionSyncList[j].no == 7) trail.enable = false;
                }
                else { }
            }
        }
    }

    /// <summary>
    /// On event 8 or 11 from this attacker, an opponent that faces no one, is not an OBJECT and is
    /// not performing a skill reacts. If it is moving it goes to MOVE_DAMAGE; otherwise it is
    /// forced into a long-range defense.
    /// </summary>
    public void ActionTimingMoveDamage(BattleUnitInfo unit)
    {
        for (int j = 0; j < m_actionSyncList.Count; j++)
        {
            if (m_actionSyncList[j].id == -1) continue;

            if (m_actionSyncList[j].no == 8 || m_actionSyncList[j].no == 11)
            {
                BattleUnitInfo unit2 = m_calc.GetUnitInfo(m_actionSyncList[j].id);
                if (unit2.id == unit.id)
                {
                    // unit.vsId is passed as is, and a null result skips the reaction.
                    BattleUnitInfo unitvs = m_calc.GetUnitInfo(unit.vsId);

                    if (unitvs != null)
                    {
                        if (unitvs.vsId == -1
                            && unitvs.kind != EWeaponKind.OBJECT
                            && unitvs.tatePhase != EBattlePhase.SKILL)
                        {
                            if (unitvs.x != unitvs.oldx)
                            {
                                unitvs.tatePhase = EBattlePhase.MOVE_DAMAGE;
                                unitvs.tateStep = EMotionStep.NONE;
                            }
                            else
                            {
                                // Starts the defense at entry 1 of row 0 with 20 frames already
                                // counted, skipping the start of the table. The defender has vsId
                                // -1, so ActionTimingListSelect returns null for it and
                                // UpdatePhaseSelect keeps this table.
                                unitvs.tateAction = BattleMotionTable.m_cb06DefenseLong;
                                unitvs.tatePhase = EBattlePhase.DEF;
                                unitvs.tateStep = EMotionStep.DEF_START;
                                unitvs.tateRand = 0;
                                unitvs.tateCount = 1;
                                unitvs.tateFrame = 20;
                            }
                        }
                    }
                }
                else { }
            }
        }
    }

    /// <summary>
    /// Each event 11 to 15 from this unit calls DamageCalc once with the fixed value 11, so two
    /// such events in one frame deal damage twice. It also clears atkCalcFlag, which stops later
    /// frames from calling this again for the same attack. The target list is passed through, and a
    /// null list is allowed.
    /// </summary>
    public bool ActionTimingHitDamage(BattleUnitInfo unit, List<int> target = null)
    {
        bool bHit = false;

        for (int j = 0; j < m_actionSyncList.Count; j++)
        {
            if (m_actionSyncList[j].id == -1) continue;

            if (m_actionSyncList[j].no == 11
                || m_actionSyncList[j].no == 12 || m_actionSyncList[j].no == 13
                || m_actionSyncList[j].no == 14 || m_actionSyncList[j].no == 15)
            {
                BattleUnitInfo unit2 = m_calc.GetUnitInfo(m_actionSyncList[j].id);
                if (unit2.id == unit.id)
                {
                    unit.atkCalcFlag = false;
                    m_calc.DamageCalc(unit, 11, unit.damageType, target, 0, true);
                    bHit = true;
                }
            }
        }

        return bHit;
    }

    /// <summary>
    /// Works like ActionTimingHitDamage but calls no damage. On a hit event it copies each pending
    /// nAtkChangeFlag on slots 1 to 4 into nAtkChangeFlag2 and clears atkCalcFlag.
    /// </summary>
    public bool ActionTimingHitChange(BattleUnitInfo unit, List<int> target = null)
    {
        bool bHit = false;

        for (int j = 0; j < m_actionSyncList.Count; j++)
        {
            if (m_actionSyncList[j].id == -1) continue;

            if (m_actionSyncList[j].no == 11
                || m_actionSyncList[j].no == 12 || m_actionSyncList[j].no == 13
                || m_actionSyncList[j].no == 14 || m_actionSyncList[j].no == 15)
            {
                BattleUnitInfo unit2 = m_calc.GetUnitInfo(m_actionSyncList[j].id);
                if (unit2.id == unit.id)
                {
                    unit.atkCalcFlag = false;

                    if (unit.GetSkillStatus(1).nAtkChangeFlag)
                    {
                        unit.GetSkillStatus(1).nAtkChangeFlag2 = true;
                    }
                    if (unit.GetSkillStatus(2).nAtkChangeFlag)
                    {
                        unit.GetSkillStatus(2).nAtkChangeFlag2 = true;
                    }
                    if (unit.GetSkillStatus(3).nAtkChangeFlag)
                    {
                        unit.GetSkillStatus(3).nAtkChangeFlag2 = true;
                    }
                    if (unit.GetSkillStatus(4).nAtkChangeFlag)
                    {
                        unit.GetSkillStatus(4).nAtkChangeFlag2 = true;
                    }

                    bHit = true;
                }
            }
        }

        return bHit;
    }
}
