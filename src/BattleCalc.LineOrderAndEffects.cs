/*
 * Defines the battle's state, win-result and win-step enumerations, plus helpers that work over
 * the shared m_unitInfo array. CheckLineOrderFew scores the three battle lines by how many nearby
 * same-side units already cover them and returns the least covered one. CheckLineOrderNum sorts
 * the matching same-side units by x and returns the given unit's place in that order. The GUI
 * callbacks pass straight through to m_btlMain.Disp2D, and SetEnemyKillId tallies defeated enemies
 * by unit id. ContEffectLoad queues effect loads for the units in m_unitInfo, and
 * ContEffectRelease frees the per-character types again.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public partial class BattleCalc
{
	// 状態
	public enum EStateType
	{
		/// <summary>
		/// Zero means no state; the values after it follow the normal path: init, load start, wait
		/// for load, then content start.
		/// </summary>
		NONE = 0,

		INIT,				// 初期化
		LOAD_START,			// ロード開始
		LOAD_COMP,			// ロード終了待ち
		CONT_START,			// コンテンツの開始

		/// <summary>
		/// A second init and load sequence for continuing. It has no content-start step of its own.
		/// </summary>
		INIT_CONTINUE,				// 初期化
		LOAD_START_CONTINUE,		// ロード開始
		LOAD_COMP_CONTINUE,			// ロード終了待ち

		/// <summary>
		/// A retry sequence that mirrors the normal path, including its own content-start step.
		/// </summary>
		INIT_RETRY,				// 初期化
		LOAD_START_RETRY,		// ロード開始
		LOAD_COMP_RETRY,		// ロード終了待ち
		CONT_START_RETRY,		// コンテンツの開始

		START_WAIT,			// 開始待ち
		START_WAIT2,
		START_WAIT3,

		UPDATE,				// 更新

		WIN,				// 勝ったときの更新
		END,				// 終了
	};

	// 終了勝利判定
	public enum EWinType
	{
		/// <summary>
		/// Battle result. Zero means undecided, and TEAM_DRAW covers a tie.
		/// </summary>
		NONE	= 0,
		TEAM_A	,
		TEAM_B	,
		TEAM_DRAW	,
	};

	// 勝っているときのログ
	public enum EWinStep
	{
		/// <summary>
		/// Steps of the winning-log sequence. Zero means none has started.
		/// </summary>
		NONE = 0,
		STEP_01	,
		STEP_02	,
		STEP_03	,
		STEP_04	,
		STEP_05	,
		STEP_06	,
		STEP_07	,
		STEP_08	,
	}

	//--------------------------------------------
	// 処理
	//--------------------------------------------
	//--------------------------------------------
    // 敵ユニットの配置決め
    private eBattleLine CheckLineOrderFew(BattleUnitInfo unit, BattleUnitInfo outunit = null)
    {
        // One score per line, indexed by the eBattleLine value 0 to 2. A higher score means more
        // same-side units already cover that line near this unit.
        int[] line_val = new int[3];
        // xが同じだったらx同じのラインを見ていいます。
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            // Only units with goFlag set count, and the unit being placed never scores against
            // itself.
            if (m_unitInfo[i].goFlag == false)
            {
                continue;
            }

            if (m_unitInfo[i] == unit)
            {
                continue;
            }

            // A boss is counted whatever its rane; any other unit counts only when it shares this
            // unit's rane.
            bool rane_check = false;
            if (m_unitInfo[i].kind == EWeaponKind.BOSS)
            {
                // ボスなら関係なく調べます。
                rane_check = true;
            }
            else if (m_unitInfo[i].rane == unit.rane)
            {
                // 同じ列なら申請します。
                rane_check = true; 
            }

            if (m_unitInfo[i].side == unit.side && rane_check)
            {

                // For side zero, the other unit must be no more than 10 behind and under 500 ahead
                // in x. For example, with unit.x = 100, others at x 90 through 599 count.
                if (unit.side == 0 && unit.x <= m_unitInfo[i].x + 10 && (m_unitInfo[i].x - unit.x) < 500)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // Weights by kind: a kind up to BOW, or OBJECT, adds to its one line, and
                        // a BOW adds 3 there instead of 1. ENEMY_02 adds 2 to each of two lines,
                        // and ENEMY_03 or BOSS adds 3 to each of three lines.
                        if(m_unitInfo[i].kind <= EWeaponKind.BOW ||  m_unitInfo[i].kind == EWeaponKind.OBJECT)
                        {
                            if (m_unitInfo[i].GetLine(0) == (eBattleLine)j)
                            {
                                if (m_unitInfo[i].kind == EWeaponKind.BOW)
                                {
                                    line_val[j] += 3;
                                }
                                else
                                {
                                    line_val[j]++;
                                }
                            }
                        }
                        else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_02)
                        {
                            if (m_unitInfo[i].GetLine(0) == (eBattleLine)j || m_unitInfo[i].GetLine(1) == (eBattleLine)j)
                            {
                                line_val[j] += 2;
                            }
                        }
                        else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_03 ||
                                m_unitInfo[i].kind == EWeaponKind.BOSS)
                        {
                            if (m_unitInfo[i].GetLine(0) == (eBattleLine)j || m_unitInfo[i].GetLine(1) == (eBattleLine)j || m_unitInfo[i].GetLine(2) == (eBattleLine)j)
                            {
                                line_val[j] += 3;
                            }
                        }
                    }
                }
                else if (unit.side == eTeamSide.SIDE_B && unit.x >= m_unitInfo[i].x - 10 && (unit.x - m_unitInfo[i].x) < 500)
                {
                    // Mirror of the side-zero window for SIDE_B. Here a BOW adds only 1, and a
                    // boss adds 3 to fixed lines chosen by this unit's rane instead of to its own
                    // lines.
                    for (int j = 0; j < 3; j++)
                    {
                        if (m_unitInfo[i].kind <= EWeaponKind.BOW || m_unitInfo[i].kind == EWeaponKind.OBJECT)
                        {
                            if (m_unitInfo[i].GetLine(0) == (eBattleLine)j)
                            {
                                line_val[j]++;
                            }
                        }
                        else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_02)
                        {
                            if (m_unitInfo[i].GetLine(0) == (eBattleLine)j || m_unitInfo[i].GetLine(1) == (eBattleLine)j)
                            {
                                line_val[j] += 2;
                            }
                        }
                        else if (m_unitInfo[i].kind == EWeaponKind.ENEMY_03)
                        {
                            if (m_unitInfo[i].GetLine(0) == (eBattleLine)j || m_unitInfo[i].GetLine(1) == (eBattleLine)j || m_unitInfo[i].GetLine(2) == (eBattleLine)j)
                            {
                                line_val[j] += 3;
                            }
                        }
                        else if (m_unitInfo[i].kind == EWeaponKind.BOSS)
                        {
                            if (unit.rane == eBattleRane.RANE_1)
                            {
                                if (j == 0 || j == 1)
                                {
                                    line_val[j] += 3;
                                }
                            }
                            if (unit.rane == eBattleRane.RANE_2)
                            {
                                if (j == 2 || j == 0)
                                {
                                    line_val[j] += 3;
                                }
                            }
                        }
                    }
                }
            }
        }

        // Each line the optional outunit occupies is forced to 100. This effectively rules those
        // lines out unless every line scores that high.
        if (outunit != null)
        {
            // 最後の差分
            if (outunit.kind <= EWeaponKind.BOW || outunit.kind == EWeaponKind.OBJECT)
            {
                line_val[(int)outunit.GetLine(0)] = 100;
            }
            else if (outunit.kind == EWeaponKind.ENEMY_02)
            {
                line_val[(int)outunit.GetLine(0)] = 100;
                line_val[(int)outunit.GetLine(1)] = 100;
            }
            else if (outunit.kind == EWeaponKind.ENEMY_03 ||
                    outunit.kind == EWeaponKind.BOSS)
            {
                line_val[(int)outunit.GetLine(0)] = 100;
                line_val[(int)outunit.GetLine(1)] = 100;
                line_val[(int)outunit.GetLine(2)] = 100;
            }
		}

        // 一番値の少ないもの
        int least_val = line_val[0];
        int least_line = 0;
        for (int i = 0; i < 3; i++)
        {
			if(least_val	> line_val[i]) 
			{
                least_val	= line_val[i];
                least_line	= i;
            }
        }

        return (eBattleLine)least_line;
    }


    //-----------------------------------------
    // ひとつ前のキャラとの順番はこうにしてます。
    private int CheckLineOrderNum(BattleUnitInfo unit)
    {

        // Holds indices into m_unitInfo. Matches are packed from slot 0 upward, and the remaining
        // slots stay -1.
        int[] check_unit = new int[m_unitInfo.Length];
        int least_val;

        // 初期化
        int unit_num = 0;
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            check_unit[i] = -1;
        }

        // 自分より先のユーザー数を見ます。
        for (int i = 0; i < m_unitInfo.Length; i++)
        {
            if (m_unitInfo[i].goFlag == false)
            {
                continue;
            }

            bool unit_type = false;
            bool unit_rane = false;

            // The matching rule depends on this unit's kind. A kind up to BOW needs the same rane
            // and the same first line, and a boss on that line is excluded. ENEMY_02 needs the
            // same rane and any overlap between the first two lines. ENEMY_03 needs only the same
            // rane, and a BOSS matches every unit.
            if (unit.kind <= EWeaponKind.BOW)
            {
                if (m_unitInfo[i].rane == unit.rane)
                {
                    unit_type = true;
                }

                if (unit.GetLine(0) == m_unitInfo[i].GetLine(0))
                {
                    unit_rane = true;
                    if (m_unitInfo[i].kind == EWeaponKind.BOSS)
                    {
                        unit_rane = false;
                    }
                }
            }
            else if (unit.kind == EWeaponKind.ENEMY_02)
            {
                if (m_unitInfo[i].rane == unit.rane)
                {
                    unit_type = true;
                }

                if (unit.GetLine(0) == m_unitInfo[i].GetLine(0) || 
                    unit.GetLine(1) == m_unitInfo[i].GetLine(0) || 
                    unit.GetLine(0) == m_unitInfo[i].GetLine(1) || 
                    unit.GetLine(1) == m_unitInfo[i].GetLine(1))
                {
                    unit_rane = true;
                }
            }else if (unit.kind == EWeaponKind.ENEMY_03)
            {
                // 横列どちらでもよい
                if (m_unitInfo[i].rane == unit.rane)
                {
                    unit_type = true;
                }
                unit_rane = true;
            }else if (unit.kind == EWeaponKind.BOSS)
            {
                // すべて
                unit_type = true;
                unit_rane = true;
            }

            // Only same-side units that pass both the rane and line tests are recorded. The unit
            // itself is included whenever it has goFlag set and passes these tests.
            if (m_unitInfo[i].side == unit.side && unit_type && unit_rane)
            {
                if (unit.side == 0)
                {
                    check_unit[unit_num] = i;
                }
                else
                {
                    check_unit[unit_num] = i;
                }
                unit_num++;
            }
        }

        // Only true when m_unitInfo is empty, since the array is sized to match it.
        if (check_unit.Length == 0)
        {
            return 0;
        }
        // 自分より手前に入っているユーザーよりサーチ
        for (int i = 0; i < check_unit.Length - 1; i++)
        {
            // Slots holding -1 are skipped, so only the packed prefix of matches is sorted.
            if (check_unit[i] == -1 || check_unit[i + 1] == -1)
            {
                continue;
            }

            // Side zero sorts by descending x and the other side by ascending x. Either way, the
            // unit furthest forward ends up first.
            if (unit.side == 0)
            {
                if (m_unitInfo[check_unit[i]].x < m_unitInfo[check_unit[i + 1]].x)
                {
                    least_val = check_unit[i];
                    check_unit[i] = check_unit[i + 1];
                    check_unit[i + 1] = least_val;

                    // After any swap the scan restarts from the beginning, because the loop's i++
                    // turns -1 into 0. The pass ends only once no adjacent pair is out of order.
                    i = -1;
                }
            }
            else
            {
                if (m_unitInfo[check_unit[i]].x > m_unitInfo[check_unit[i + 1]].x)
                {
                    least_val = check_unit[i];
                    check_unit[i] = check_unit[i + 1];
                    check_unit[i + 1] = least_val;
                    i = -1;
                }
            }
        }
        // The result is this unit's position in the sorted list: 0 if it is frontmost or was not
        // recorded, 2 if two matching units lie ahead of it.
        unit_num = 0;
        for (int i = 0; i < check_unit.Length; i++)
        {
            if (check_unit[i] == -1)
            {
                continue;
            }

            if (unit == m_unitInfo[check_unit[i]])
            {
                unit_num = i;
                break;
            }
        }

        // 先に進む数を返してください。
        return unit_num;
    }


	//--------------------------------------------
	//gui-------------------------------------
	public	bool	CallBack_ViewResultUi_From_BattleDir()
	{
		// Each callback returns the Disp2D result unchanged, so the caller sees exactly what the
		// display layer reports.
		return m_btlMain.Disp2D.CallBack_ViewResultUi_From_BattleDir();
	}

	public bool		CallBack_ViewStartUi_From_BattleDir()
	{
		return m_btlMain.Disp2D.CallBack_ViewStartUi_From_BattleDir();
	}

	public bool		CallBack_WaitStartUi_From_BattleDir()
	{
		return m_btlMain.Disp2D.CallBack_WaitStartUi_From_BattleDir();
	}

	public bool		CallBack_OpenBossUi_From_BattleDir()
	{
		return m_btlMain.Disp2D.CallBack_OpenBossUi_From_BattleDir();
	}

	public bool		CallBack_CloseBossUi_From_BattleDir()
	{
		return m_btlMain.Disp2D.CallBack_CloseBossUi_From_BattleDir();
	}
	//-------------------------------------------------------


	//---------------------------
	// 倒した敵の数をカウント
	private bool	SetEnemyKillId(long unit_id)
	{
		// Slots with a negative id are free and filled in order. A repeat kill of the same unit id
		// increments that slot's count and returns false.
		for(int i=0; i<m_btlDataInfo.killEnemyUnitId.Length; i++)
		{
			// 重複していた場合
			if(m_btlDataInfo.killEnemyUnitId[i] == unit_id)
			{
				m_btlDataInfo.killEnemyUnitNum[i]++;
				return false;
			}
			else if(m_btlDataInfo.killEnemyUnitId[i] < 0)
			{
				// The first kill of a new id claims the first free slot, starts its count at 1 and
				// returns true.
				m_btlDataInfo.killEnemyUnitId[i] = unit_id;
				m_btlDataInfo.killEnemyUnitNum[i] = 1;
				return true;
			}
		}
		
		// Reached when every slot holds some other id, so the kill is neither recorded nor
		// counted.
		return	false;
	}

    // GUI
	public void OnDebugGUI()
	{

    }


	//
	// 必要なバトルエフェクトのロードを登録する
	//
	public void ContEffectLoad()
	{
		// ロード済みのものは、チェックしません
		List<ECharaKind> fgCharaKind = new List<ECharaKind>();

		//--------------------------------
		// バトルエフェクトはパーティにかかわらず一つ読み込む
		bool charKindLoadFg = false;
		// The shared battle effect set is requested at most once while ComLoad.BtlEffLoadFg stays
		// set. The flag is raised right after the request.
		if (ComLoad.BtlEffLoadFg == false)
		{
			ComLoad.ContEffectLoad(ParamEffectList.eLoadType.BATTLE_DEF ,
				AssetBundleData.GetAssetDataNo(AssetBundleDef.eKind.EFFECT, (int)AssetBundleDef.eEffectBundleGroup.BATTLE) , -1);
			// When the flag was already set, charKindLoadFg makes the loop below skip characters
			// whose load type is BATTLE_DEF, since that set is already loaded.
			ComLoad.BtlEffLoadFg = true;
		}
		else
		{
			// ロードしている場合は、キャラ毎のエフェクトをロードしない
			charKindLoadFg = true;
		}

		//----------------------------
		ParamEffectList.eLoadType	loadType;
		ECharaKind charaKind;
		bool		loadFg;
		// Units with a negative charId have no character entry and are skipped. Each remaining
		// unit's chara kind is looked up and mapped to an effect load type.
		for(int i=0; i<m_unitInfo.Length; i++)
		{
			// NPCに対してのみ実行
			if(m_unitInfo[i].charId < 0)
			{
				continue;
			}

			ISerialParamReader reader = ParamCommon.GetCharaFromCharaId(m_unitInfo[i].charId);
			charaKind = (ECharaKind)reader.GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);
			loadType = BattleDefine.S_CHARKIND_TO_LOADTYPE[(int)charaKind];

			// 既にロード済みの場合
			if(charKindLoadFg)
			{
				// すでにロード済みなら接続する必要がない
				if(loadType == ParamEffectList.eLoadType.BATTLE_DEF)
				{
					continue;
				}
			}

			// 重複していないか探す
			loadFg = false;
			// fgCharaKind keeps one entry per chara kind already requested during this call, so
			// two units of the same kind cause only one load request.
			for (int j = 0; j < fgCharaKind.Count; j++)
			{
				if (fgCharaKind[j] == charaKind)
				{
					loadFg = true;
					break;
				}
			}

			// Every request uses the asset number of the battle effect bundle group, and the load
			// type selects which effects are taken from it.
			if(loadFg == false)
			{
				fgCharaKind.Add(charaKind);
				ComLoad.ContEffectLoad(loadType, 
				AssetBundleData.GetAssetDataNo(AssetBundleDef.eKind.EFFECT, (int)AssetBundleDef.eEffectBundleGroup.BATTLE) , -1);
			}
		}

        // コンテンツに登録したエフェクトで更新させる
        EffectManager.InitEffectTableReq = true;
	}

	//
	// 読み込んでいるバトルエフェクトを開放する
	//
	public void ContEffectRelease()
	{
		// Handles a missing unit array, null entries and units whose id is -1, so it can run
		// before setup has finished.
		if (m_unitInfo == null)
		{
			return;
		}

		for (int i = 0; i < m_unitInfo.Length; i++)
		{
			if (m_unitInfo[i] == null)
			{
				continue;
			}

			if (m_unitInfo[i].id == -1)
			{
				continue;
			}

			ECharaKind charaKind = (ECharaKind)ParamCommon.GetCharaFromCharaId(m_unitInfo[i].charId).
				GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);

			// Only per-character load types are released. The shared BATTLE_DEF set loaded by
			// ContEffectLoad is left in place, and one release is issued per unit, even when
			// several units share the same type.
			if(BattleDefine.S_CHARKIND_TO_LOADTYPE[(int)charaKind] != ParamEffectList.eLoadType.BATTLE_DEF)
			{
				ComLoad.ContEffectRelease(BattleDefine.S_CHARKIND_TO_LOADTYPE[(int)charaKind], true);
			}
		}
	}
}
