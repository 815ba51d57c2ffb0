/*
 * Turns the server's battle-start JSON, or fixed tutorial tables, into the unit list and battle
 * settings held by BattleCalc, plus per-unit weapon records and treasure rows on BattleMain.
 * SetSoloUnitData is the main entry point. It fills castle HP, timing and cost values on
 * btlDataInfo, then appends ally units, an optional support unit and enemy units to btlPlayerInfo
 * in that order, so a unit's list index is the running count at the moment it is added. Every
 * unit's base stats go through SetUnitParam, and JSON skill values are written after that call so
 * they replace the weapon defaults. Arena battles take their enemies from SetArenaCpuUnitData,
 * which also totals enemy support bonuses, and then apply the regulation list to every unit's
 * skills.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Holds no battle state of its own; every result is written into objects owned by the BattleMain
/// and BattleCalc given to the constructor, or into static ComBattle settings.
/// </summary>
public class BattleParameterSetting {
	// ---------------------------------------------------------------- 
	// メンバ変数
	private BattleMain m_btlMain;
	/// <summary>
	/// Source of btlDataInfo and btlPlayerInfo, which are changed in place rather than replaced.
	/// </summary>
	private BattleCalc m_calc;
	// ---------------------------------------------------------------- 
	// コンストラクタ
	public BattleParameterSetting( BattleMain btlMain, BattleCalc calc ){
		// Both references are only stored here; nothing is read from them until a setup method
		// runs.
		m_btlMain = btlMain;
		m_calc = calc;
	}//コンストラクタ
	//***********************************************************************
	// デストラクタ
	//***********************************************************************
	~BattleParameterSetting(){
		;
	}
	// サーバーから受け取ったバトル情報をセットする
	public void SetSoloUnitData( JsonData jdata ){
		// Reads the battle JSON for the current ComBattle.BattleType. Required keys go through
		// int.Parse, so a null or non-numeric string throws and stops setup part way; only keys
		// guarded by ChkJsonArray or a null test have defaults. The steps must keep their order:
		// the ally count from the first stage becomes the support unit's index and the base for
		// enemy indexes, and the weapon array sized for allies keeps one spare slot for the
		// support unit.
		JsonData jdPlayer;
		long lnNum = 0;
		long lnUserCharaId;
		int inNum = 0;
		int inwId = 0;
		int inwLv = 0;
		int incId = 0;
		int incLv = 0;
		int inRankPoint = 0;		int inSkillLv = 0;

		// Running count of units added to btlPlayerInfo; because the list is cleared first, it
		// always equals the list index the next unit will take.
		int inCpuOrgCnt = 0;
		// Stays -1 for arena, where no bossId is read; otherwise it is compared with each enemy
		// unitId.
		int inBossNo = -1;
		BattleDataInfo btlDataInfo = m_calc.btlDataInfo;
		List<PlayerDataInfo> btlPlayerInfo = m_calc.btlPlayerInfo;
		// Set only when the tutorial quest asks for a support unit but the JSON supplies none.
		bool tutoFg = false;

		// PlayerDataInfo情報をクリアする
		btlPlayerInfo.Clear();

		// アリーナ時の敵サポートパラメーターの初期化
		for( int i=0; i<ComBattle.ArenaEnSupportPrm.Length; i++ ){
			// Cleared for every battle type so values from an earlier arena match do not carry
			// over; SetArenaCpuUnitData refills them for arena.
			ComBattle.ArenaEnSupportPrm[i] = 0;
		}
		// アリーナ
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ){
			// 城情報
			btlDataInfo.imperialHp[1] 		= int.Parse(NetUtil.GetJsonString(jdata,"cpuTorchHp",null));
			// The maximum starts equal to the current value, so the enemy castle begins at full
			// health.
			btlDataInfo.imperialHpMax[1] 	= btlDataInfo.imperialHp[1];
			btlDataInfo.arenaEnemyName		= NetUtil.GetJsonString(jdata,"playerName",null);
		}
		// レイドボス
		else if( ComBattle.BattleType == ComBattle.eBattleType.CORPS ){
			NetUtil.GetJsonString(jdata,"cpuCorpsName",null);
			// 城情報
			btlDataInfo.imperialHp[1] 		= int.Parse(NetUtil.GetJsonString(jdata,"cpuTorchHp",null));
			btlDataInfo.imperialHpMax[1] 	= btlDataInfo.imperialHp[1];
			// レイドボス固有処理
			btlDataInfo.raidBossTotalHp = int.Parse( NetUtil.GetJsonString(jdata,"raidTotalHp",null) );
			// Remaining boss HP is the total minus damage already dealt; for example, a total of
			// 50000 with 12000 damage gives 38000.
			btlDataInfo.raidBossRestHp = btlDataInfo.raidBossTotalHp - int.Parse( NetUtil.GetJsonString(jdata,"totalDamage",null) );
			// When the server reports no HP left, the totals kept on ComBattle from an earlier
			// call are reused for the gauge; otherwise the fresh values are saved there for the
			// next call.
			if ( btlDataInfo.raidBossRestHp <= 0 ) {
				btlDataInfo.raidBossTotalHp = ComBattle.CorpsTotalHp;
				btlDataInfo.raidBossRestHp = ComBattle.CorpsStartHp;
			} else {
				ComBattle.CorpsTotalHp = btlDataInfo.raidBossTotalHp;
				ComBattle.CorpsStartHp = btlDataInfo.raidBossRestHp;
			}
			// The gauge is given the total and the starting remainder, then its current value is
			// set to that same remainder.
			m_btlMain.Disp2D.SetBossHpStart( btlDataInfo.raidBossTotalHp, btlDataInfo.raidBossRestHp );
			m_btlMain.Disp2D.SetBossHpNow( btlDataInfo.raidBossRestHp );
		}
		// クエスト
		else {
			int.Parse(NetUtil.GetJsonString(jdata,"cpuId",null));
			NetUtil.GetJsonString(jdata,"cpuCorpsName",null);
			// 城情報
			btlDataInfo.imperialHp[1] 		= int.Parse(NetUtil.GetJsonString(jdata,"cpuTorchHp",null));
			btlDataInfo.imperialHpMax[1] 	= btlDataInfo.imperialHp[1];
		}

		// ドロップテーブル
		if( NetUtil.GetJsonString( jdata, "drawNo", null ) != null ){
			// drawNo is optional; when GetJsonString returns null, the lot id falls back to 1.
			ComBattle.QuestLotId = int.Parse(NetUtil.GetJsonString(jdata,"drawNo",null));
		} else {
			ComBattle.QuestLotId = 1;
			
		}
		// フィールドNo.
		ComBattle.FieldNo 				= int.Parse(NetUtil.GetJsonString(jdata,"battleFieldNo",null));
		// 城壊した数
		ComBattle.WinCondition 			= int.Parse(NetUtil.GetJsonString(jdata,"winCondition",null));
		// レーン数
		ComBattle.RaneNum 				= 2;
		// ゲーム時間
		btlDataInfo.gameTime			= int.Parse(NetUtil.GetJsonString(jdata,"limitTime",null));
		// アリーナ以外
		if(ComBattle.BattleType != ComBattle.eBattleType.ARENA) {
			// 環境変化開始までの時間
			btlDataInfo.loopStartTime		= int.Parse(NetUtil.GetJsonString(jdata,"loopStartTime",null));
			// 環境変化が切り替わる時間
			btlDataInfo.loopTime			= int.Parse(NetUtil.GetJsonString(jdata,"loopTime",null));
			// 環境変化回数
			btlDataInfo.loopNum				= int.Parse(NetUtil.GetJsonString(jdata,"loopCount",null));
			// bossファーストコンタクト
			inBossNo = int.Parse(NetUtil.GetJsonString(jdata,"bossId",null));
		}
		// ユニットの出現エリア
		btlDataInfo.fieldWidth			= int.Parse(NetUtil.GetJsonString(jdata,"laneDistance",null));
		// Index 0 of the castle arrays is filled from wrathHp and index 1 from cpuTorchHp above,
		// in line with leaderUnitNo[0] belonging to the SIDE_A allies.
		btlDataInfo.imperialHp[0]		= int.Parse(NetUtil.GetJsonString(jdata,"wrathHp",null));
		btlDataInfo.imperialHpMax[0]	= btlDataInfo.imperialHp[0];
		// 開始コスト
		btlDataInfo.initCost			= int.Parse(NetUtil.GetJsonString(jdata,"battleInitCost",null));
		// 最大コスト
		btlDataInfo.maxCost				= int.Parse(NetUtil.GetJsonString(jdata,"battleMaxCost",null));

		// レイドボスチュートリアル時のゲーム時間
		if ( ComBattle.BattleType == ComBattle.eBattleType.CORPS && ComTutorial.ChkTutoId(11) == false ) {
			// Placed after limitTime is read, so the raid tutorial's fixed 60 replaces the server
			// value while tutorial 11 is not cleared.
			btlDataInfo.gameTime = 60;
		}
		ParamSkill skill;
		PlayerDataInfo tmpPdata;
		// For these three quest numbers, the ally party comes from tutorial tables instead of
		// userCorpsList and the battle type becomes TUTORIAL2; the type checks above already ran
		// with the earlier type, while every check below sees TUTORIAL2.
		if( ComBattle.QuestNo == 2400001 ||
			ComBattle.QuestNo == 2400002 ||
			ComBattle.QuestNo == 2400003 ){
			ComBattle.BattleType = ComBattle.eBattleType.TUTORIAL2;
			// 味方データの設定
			inCpuOrgCnt = SetTutorialPlayerUnitParam();
		}
		else {
			// WEBマルチ前作成PlayerUnitデータ
			jdPlayer = NetUtil.GetJsonArray( jdata, "userCorpsList" );
			// Each userCorpsList entry becomes a SIDE_A ally in lane 1, with its corpsPosition
			// used as both xPos and unitPos.
			for( inNum = 0; inNum<jdPlayer.Count; inNum++ ){
				// 味方
				PlayerDataInfo tmpInfo = new PlayerDataInfo();
				tmpInfo.side = eTeamSide.SIDE_A;	
				tmpInfo.raneNo = eBattleRane.RANE_1;
				tmpInfo.xPos = int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"corpsPosition",null));
				tmpInfo.unitPos = tmpInfo.xPos;
				tmpInfo.readyFlag = true;
				tmpInfo.readerFlag = false;
				ParamOrganize tmporg = ComUser.GetOrgCurrentData();
				// The ally whose position matches the current organisation's leader position
				// becomes leader, and leaderUnitNo[0] stores its list index; with no current
				// organisation, no ally is marked.
				if( tmporg != null && tmporg.GetLeaderPosition() == tmpInfo.xPos){
					tmpInfo.readerFlag = true;
				}
				if (tmpInfo.readerFlag) {
					btlDataInfo.leaderUnitNo[0] = inCpuOrgCnt; //リーダー
				}
				tmpInfo.unitId = long.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"unitId",null));
				tmpInfo.weaponUserId = long.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"weaponId",null));
				// A missing or non-positive mCharacterId falls back to character 1, and a missing
				// characterLevel to level 1, so SetUnitParam always has a character to look up.
				if(NetUtil.ChkJsonArray(jdPlayer[inNum],"mCharacterId")){
					incId = int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"mCharacterId",null));
					if(incId <= 0){
						incId = 1;
					}
				} else {
					incId = 1;
				}
				if(NetUtil.ChkJsonArray(jdPlayer[inNum],"characterLevel")){
					incLv = int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"characterLevel",null));	
				} else {
					incLv = 1;
				}
				inwId 			= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"mWeaponId",null));
				inwLv 			= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"weaponLevel",null));
				inRankPoint 	= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"weaponRank",null));
				// SetUnitParam fills skills 1 to 3 from the weapon table; the lines below replace
				// them with the server's values, so they must stay after this call.
				SetUnitParam( tmpInfo, inwId, inwLv, inRankPoint, incId, incLv );
				tmpInfo.skill1_id		= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"pSkill1Id",null));
				tmpInfo.skill1_lv		= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"pSkill1Level",null));
				tmpInfo.skill2_id		= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"pSkill2Id",null));
				tmpInfo.skill2_lv		= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"pSkill2Level",null));
				tmpInfo.skill3_id		= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"pSkill3Id",null));
				tmpInfo.skill3_lv		= int.Parse(NetUtil.GetJsonString(jdPlayer[inNum],"pSkill3Level",null));

				btlPlayerInfo.Add(tmpInfo);
				inCpuOrgCnt++;
			}
			
			// 育成以外の場合は武器などの情報を作る 
			if( ComBattle.BattleType != ComBattle.eBattleType.ORG_PLAY ){
				m_btlMain.WeaponData[0] = new BattleWeaponData[inCpuOrgCnt+1];
				for( int i=0; i<inCpuOrgCnt; i++ ){
					m_btlMain.WeaponData[0][i] = new BattleWeaponData();
					inwId 			= int.Parse(NetUtil.GetJsonString(jdPlayer[i],"mWeaponId",null));
					m_btlMain.WeaponData[0][i].m_ParamWeapon = ParamCommon.GetWeapon( inwId );
					lnNum = long.Parse( NetUtil.GetJsonString(jdPlayer[i],"weaponId",null) );
					m_btlMain.WeaponData[0][i].m_WeaponId = lnNum;
	
					// inwLv is reused in turn for weapon experience, character level, character
					// experience and position. Each value is written onto the player's owned
					// weapon and its equipped character, found through the user weapon id, and the
					// code uses the returned records directly without a null test.
					inwLv = int.Parse( NetUtil.GetJsonString(jdPlayer[i],"weaponTotalExp",null) );
					ComUser.GetWeaponIdToOwnerWeapon( lnNum ).Exp = inwLv;
					
					inwLv = int.Parse( NetUtil.GetJsonString(jdPlayer[i],"characterLevel",null) );
					lnUserCharaId = ComUser.GetWeaponIdToOwnerWeapon( lnNum ).EquipCharaId;
					ComUser.GetCharaIdToOwnerChara(lnUserCharaId).Level = inwLv;
					// characterTotalExp is optional and is copied only when present.
					if(NetUtil.ChkJsonArray(jdPlayer[i],"characterTotalExp")) {
						inwLv = int.Parse( NetUtil.GetJsonString(jdPlayer[i],"characterTotalExp",null) );
						lnUserCharaId = ComUser.GetWeaponIdToOwnerWeapon( lnNum ).EquipCharaId;
						ComUser.GetCharaIdToOwnerChara(lnUserCharaId).Exp = inwLv;
					}
					inwLv = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"corpsPosition",null));
					m_btlMain.WeaponData[0][i].m_UnitPos = inwLv;
					m_btlMain.WeaponData[0][i].m_FriendFg = false;
					// Levels are read back from the owned records just updated, so m_CharaLv
					// reflects the characterLevel from the JSON.
					m_btlMain.WeaponData[0][i].m_WeaponLv = ComUser.GetWeaponIdToOwnerWeapon( lnNum ).Level;
					m_btlMain.WeaponData[0][i].m_CharaLv = ComUser.GetCharaIdToOwnerChara(lnUserCharaId).Level;
				}
			}
		}

		// サポート武将情報
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ){
			// Arena skips the support unit and the cpuCorpsList parsing below; its enemies,
			// padding entries and support bonuses come from SetArenaCpuUnitData, and the player
			// skill id is set to 0.
			SetArenaCpuUnitData( jdata, inCpuOrgCnt, btlPlayerInfo );
			btlDataInfo.playerSkill_id = 0;
		}
		else {
			// サポート情報
			bool subFg = false;
			// reserveUnitData is tried first and reserveUserData second; subFg is set after the
			// first lookup whatever it returns, so the unit built below takes the xPos 4 path.
			jdPlayer = NetUtil.GetJsonObject( jdata, "reserveUnitData" );
			subFg = true;
			if( jdPlayer == null ){
				jdPlayer = NetUtil.GetJsonObject( jdata, "reserveUserData" );
			}
			// Quest 1001001 with TutoBattleReqFg still gets a support unit when neither key
			// exists, using fixed ids in place of JSON values.
			if( jdPlayer == null && ComBattle.QuestNo == 1001001 && ComBattle.TutoBattleReqFg ){
				tutoFg = true;
			}
			if( jdPlayer != null || tutoFg ){

				PlayerDataInfo tmpInfo = new PlayerDataInfo();
				// The support unit's list index is the ally count, which is also the index of the
				// spare WeaponData slot.
				btlDataInfo.friendUnitNo = inCpuOrgCnt;
				tmpInfo.side = eTeamSide.SIDE_A;	
				tmpInfo.raneNo = eBattleRane.RANE_1;
				if(subFg) {
					tmpInfo.xPos = 4;
					tmpInfo.unitPos = tmpInfo.xPos;
				} else {
					tmpInfo.xPos = 5;
				}
				tmpInfo.readyFlag = true;
				tmpInfo.unitId = 30000;
				if(subFg) {
					tmpInfo.weaponUserId = -1;
				}
				// チュートリアル対応
				if( tutoFg ){
					incId = 43;
				} else if(NetUtil.ChkJsonArray(jdPlayer,"mCharacterId")){
					incId = int.Parse(NetUtil.GetJsonString(jdPlayer,"mCharacterId",null));
					if(incId <= 0){
						incId = 1;
					}
				} else {
					incId = 1;
				}
				if( tutoFg ){
					incLv = 1;
				}else if(NetUtil.ChkJsonArray(jdPlayer,"characterLevel")){
					incLv = int.Parse(NetUtil.GetJsonString(jdPlayer,"characterLevel",null));	
				} else {
					incLv = 1;
				}
				// チュートリアル対応
				if( tutoFg ){
					inwId = 2;
					inwLv = 1;
					inRankPoint = 0;
				} else {
					inwId 			= int.Parse(NetUtil.GetJsonString(jdPlayer,"mWeaponId",null));
					inwLv 			= int.Parse(NetUtil.GetJsonString(jdPlayer,"weaponLevel",null));
					inRankPoint 	= int.Parse(NetUtil.GetJsonString(jdPlayer,"weaponRank",null));
				}
				// In raid battles, the helper's weapon and character are replaced by row 0 of
				// TutoData2.m_TutoHelperList while tutorial 11 is not cleared, or by row 1 while
				// tutorial 12 is not cleared. Columns 0 to 3 give weapon id, weapon level,
				// character id and character level, and rank is 0.
				if( ComBattle.BattleType == ComBattle.eBattleType.CORPS ){
					if ( ComTutorial.ChkTutoId(11) == false ) {
						inwId = TutoData2.m_TutoHelperList[0,0];
						inwLv = TutoData2.m_TutoHelperList[0,1];
						incId = TutoData2.m_TutoHelperList[0,2];
						incLv = TutoData2.m_TutoHelperList[0,3];
						inRankPoint = 0;
					}
					else if( ComTutorial.ChkTutoId(12) == false ){
						inwId = TutoData2.m_TutoHelperList[1,0];
						inwLv = TutoData2.m_TutoHelperList[1,1];
						incId = TutoData2.m_TutoHelperList[1,2];
						incLv = TutoData2.m_TutoHelperList[1,3];
						inRankPoint = 0;
					}
				}
				SetUnitParam( tmpInfo, inwId, inwLv, inRankPoint, incId, incLv );
				if( tutoFg ){
					// The tutorial helper gets weapon parameter 40 as skill 1 at level 1, the same
					// column SetUnitParam reads for skill1_id. In the JSON path, skills 2 and 3
					// are replaced only when their id keys exist; otherwise they keep the weapon
					// defaults.
					tmpInfo.skill1_id = ParamCommon.GetWeaponFromWeaponId(inwId).GetParam(40);
					tmpInfo.skill1_lv = 1;
				}else {
					tmpInfo.skill1_id = int.Parse(NetUtil.GetJsonString(jdPlayer,"pSkill1Id",null));
					tmpInfo.skill1_lv = int.Parse(NetUtil.GetJsonString(jdPlayer,"pSkill1Level",null));
					if(NetUtil.ChkJsonArray(jdPlayer,"pSkill2Id")){
						tmpInfo.skill2_id = int.Parse(NetUtil.GetJsonString(jdPlayer,"pSkill2Id",null));
						tmpInfo.skill2_lv = int.Parse(NetUtil.GetJsonString(jdPlayer,"pSkill2Level",null));
					}
					if(NetUtil.ChkJsonArray(jdPlayer,"pSkill3Id")){
					tmpInfo.skill3_id = int.Parse(NetUtil.GetJsonString(jdPlayer,"pSkill3Id",null));
					tmpInfo.skill3_lv = int.Parse(NetUtil.GetJsonString(jdPlayer,"pSkill3Level",null));
					}
				}
				if(subFg) {
					tmpInfo.supporter = true;
				}
				else{
					tmpInfo.supporter = true;
				}
				// Fills the slot reserved by the allocation above. m_UnitPos here is the list
				// index, m_WeaponId is 0 rather than a user weapon id, and m_FriendFg is true.
				m_btlMain.WeaponData[0][inCpuOrgCnt] = new BattleWeaponData();
				m_btlMain.WeaponData[0][inCpuOrgCnt].m_UnitPos = inCpuOrgCnt;
				m_btlMain.WeaponData[0][inCpuOrgCnt].m_ParamWeapon = ParamCommon.GetWeapon( inwId );
				m_btlMain.WeaponData[0][inCpuOrgCnt].m_WeaponId = 0;
				m_btlMain.WeaponData[0][inCpuOrgCnt].m_WeaponLv = inwLv;
				m_btlMain.WeaponData[0][inCpuOrgCnt].m_CharaLv = incLv;
				m_btlMain.WeaponData[0][inCpuOrgCnt].m_FriendFg = true;
	
				btlPlayerInfo.Add(tmpInfo);
				inCpuOrgCnt++;
			}
			
			// WEBマルチ前作成CPUUnitデータ
			jdPlayer = NetUtil.GetJsonArray( jdata, "cpuCorpsList" );

			// 宝箱初期化
			for( int i=0; i<m_btlMain.TresureData.Length; i++ ){
				// Only column 2 is cleared on every row; rows not reused below keep their other
				// columns.
				m_btlMain.TresureData[i][2] = 0;
			}
			// kk is the next free treasure row; entries beyond TresureData.Length are dropped
			// without error.
			int kk = 0;
			for( int i=0; i<jdPlayer.Count; i++ ){
				PlayerDataInfo tmpInfo = new PlayerDataInfo();
				incId 			= int.Parse(NetUtil.GetJsonString(jdPlayer[i],"mCharacterId",null));
				// 宝箱
				if( incId == 148 ){
					if( kk < m_btlMain.TresureData.Length ){
						m_btlMain.TresureData[kk][0] = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"triggerCondition",null));
						m_btlMain.TresureData[kk][1] = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"triggerParam",null));
						m_btlMain.TresureData[kk][2] = 0;
						m_btlMain.TresureData[kk][3] = 3;
						inSkillLv = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"dropRewardKind",null));
						incLv = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"dropRewardValue",null));
						for( int j=0; j<3; j++ ){
							if( ComBattle.CompDropItemNo[j,0] == inSkillLv && 
								ComBattle.CompDropItemNo[j,1] == incLv ){
								m_btlMain.TresureData[kk][3] = j;
								break;
							}
						}
						m_btlMain.TresureData[kk][4] = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"unitId",null));
						kk++;
					}
				} else {
					// Every other entry becomes a SIDE_B enemy; its flags and drop fields start
					// cleared before the JSON values are applied.
					tmpInfo.side = eTeamSide.SIDE_B;	
					tmpInfo.readerFlag = false;
					tmpInfo.bossFlag = false;
					tmpInfo.corpsFlag = 0;
					tmpInfo.winTargetFlag = false;
					tmpInfo.dropItemId = -1;
					tmpInfo.dropItemKind = -1;
					tmpInfo.dropItemValue = -1;

					tmpInfo.unitId = long.Parse(NetUtil.GetJsonString(jdPlayer[i],"unitId",null));
					incLv = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"mCharacterLevel",null));		
					inwId 			= int.Parse(NetUtil.GetJsonString(jdPlayer[i],"mWeaponId",null));
					inwLv 			= int.Parse(NetUtil.GetJsonString(jdPlayer[i],"mWeaponLevel",null));
					inRankPoint		= 0;
					// Enemies use rank 0 together with the master levels mCharacterLevel and
					// mWeaponLevel.
					SetUnitParam( tmpInfo, inwId, inwLv, 0, incId, incLv );
					// lineNo is 1-based in the JSON; subtracting 1 gives the zero-based lane
					// value, so lineNo 2 becomes 1.
					tmpInfo.raneNo = (eBattleRane)(int.Parse(NetUtil.GetJsonString(jdPlayer[i],"lineNo",null))-1);
					if(int.Parse(NetUtil.GetJsonString(jdPlayer[i],"winTarget",null)) != 0 ) {
						tmpInfo.winTargetFlag = true;
					}
					// A unitId equal to bossId marks the boss and sets ComBattle.BossDirFg; this
					// method only ever sets that flag to true.
					if( inBossNo == tmpInfo.unitId) {
						tmpInfo.bossFlag = true;
						ComBattle.BossDirFg = true;
					}else {
						tmpInfo.bossFlag = false;
					}
					tmpInfo.corpsFlag = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"eclipseFlag",null));
					tmpInfo.triggerTerms = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"triggerCondition",null));
					tmpInfo.triggerParam = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"triggerParam",null));
					tmpInfo.triggerTime = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"triggerTime",null));
					// hpCorrection is added after SetUnitParam has set life from the weapon, so it
					// adjusts that base instead of being overwritten; for example, a base of 800
					// with -100 gives 700.
					tmpInfo.life += int.Parse(NetUtil.GetJsonString(jdPlayer[i],"hpCorrection",null));
					tmpInfo.dropItemKind = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"dropRewardKind",null));
					tmpInfo.dropItemValue = int.Parse(NetUtil.GetJsonString(jdPlayer[i],"dropRewardValue",null));
					// A kind of -1 leaves dropItemId at -1. Otherwise it starts at 3 and takes the
					// index of a matching CompDropItemNo row; this loop does not break, so the
					// last match wins.
					if( tmpInfo.dropItemKind > -1 ){
						tmpInfo.dropItemId = 3;
						for( int j=0; j<3; j++ ){
							if( ComBattle.CompDropItemNo[j,0] == tmpInfo.dropItemKind && 
								ComBattle.CompDropItemNo[j,1] == tmpInfo.dropItemValue ){
								tmpInfo.dropItemId = j;
							}
						}
					}
					// formationId is the 1-based position in cpuCorpsList, and treasure entries
					// are counted too, so the numbers can skip.
					tmpInfo.formationId = i+1;

					if(tmpInfo.triggerTerms == 1) {
						// とりあえず出撃
						tmpInfo.readyFlag = true;
					}else {
						tmpInfo.readyFlag = true;
					}

					btlPlayerInfo.Add(tmpInfo);
					inCpuOrgCnt++;
				}			
			}

			// WEBマルチ前作成Environmentデータ
			btlDataInfo.facilitySyokuAdd	= float.Parse(NetUtil.GetJsonString(jdata,"facilityEclipseEffect",null), System.Globalization.CultureInfo.InvariantCulture);
			// retryMagicStoneCount is optional; without it, ContinueMagStone keeps its current
			// value.
			if( NetUtil.ChkJsonArray( jdata, "retryMagicStoneCount" ))
				ComBattle.ContinueMagStone	= int.Parse(NetUtil.GetJsonString(jdata,"retryMagicStoneCount",null));

			// 倒した武将の数
			for( int i=0; i<btlDataInfo.killEnemyUnitId.Length; i++ ){
				// -1 marks an empty slot in the kill tally, and the matching count starts at 0.
				btlDataInfo.killEnemyUnitId[i] = -1;
				btlDataInfo.killEnemyUnitNum[i] = 0;
			}
			btlDataInfo.reidBossDamage = 0;

			btlDataInfo.playerSkill_id		= ComBattle.BomdraSkillId;
			// A zero or negative skill id collapses to 0, while the level is copied as is.
			if( btlDataInfo.playerSkill_id <= 0 ){
				btlDataInfo.playerSkill_id	= 0;
			}
			btlDataInfo.playerSkill_lv		= ComBattle.BomdraSkillLevel;
		}

		// アリーナ規制によるスキル使用不可の判定
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA ){
			// Regulation checks run once for each regulation entry; once an entry marks a skill
			// slot 1 (not usable), later entries in ArenaRegList leave it so.
			for( int i=0; i<m_calc.btlPlayerInfo.Count; i++ ){
				// Skill 0 comes from the weapon and skill 4 from the character through
				// SetUnitParam, while skills 1 to 3 may hold the JSON values. A failed skill
				// lookup leaves that slot's flag as it was.
				tmpPdata = m_calc.btlPlayerInfo[i];
				for( int j=0; j<ComBattle.ArenaRegList.Length; j++ ){
					skill = ParamCommon.GetSkill( tmpPdata.skill0_id );
					if( skill != null && tmpPdata.skill0_notuse != 1 ) tmpPdata.skill0_notuse = skill.ChkArenaRegulation( ComBattle.ArenaRegList[j][0] );
					skill = ParamCommon.GetSkill( tmpPdata.skill1_id );
					if( skill != null && tmpPdata.skill1_notuse != 1 ) tmpPdata.skill1_notuse = skill.ChkArenaRegulation( ComBattle.ArenaRegList[j][0] );
					skill = ParamCommon.GetSkill( tmpPdata.skill2_id );
					if( skill != null && tmpPdata.skill2_notuse != 1 ) tmpPdata.skill2_notuse = skill.ChkArenaRegulation( ComBattle.ArenaRegList[j][0] );
					skill = ParamCommon.GetSkill( tmpPdata.skill3_id );
					if( skill != null && tmpPdata.skill3_notuse != 1 ) tmpPdata.skill3_notuse = skill.ChkArenaRegulation( ComBattle.ArenaRegList[j][0] );
					skill = ParamCommon.GetSkill( tmpPdata.skill4_id );
					if( skill != null && tmpPdata.skill4_notuse != 1 ) tmpPdata.skill4_notuse = skill.ChkArenaRegulation( ComBattle.ArenaRegList[j][0] );
				}
			}
		}
	}
	// アリーナの敵ユニット情報をセットする
	private void SetArenaCpuUnitData( JsonData jdata, int num, List<PlayerDataInfo> pdata ){
		// Appends arena enemies from cpuCorpsList to pdata and pads with empty entries until this
		// method has added four. It then totals the enemy support bonuses into
		// ComBattle.ArenaEnSupportPrm. The num argument is not read.
		JsonData jdCpu;
		int inwId = 0;
		int inwLv = 0;
		int inRankPoint = 0;
		int incId = 0;
		int incLv = 0;
		// メイン武将設定
		int i = 0;
		jdCpu = NetUtil.GetJsonArray( jdata, "cpuCorpsList" );
		for( i=0; i<jdCpu.Count; i++ ){
			// メンバー
			PlayerDataInfo tmpInfo = new PlayerDataInfo();
			tmpInfo.side = eTeamSide.SIDE_B;	
			tmpInfo.readerFlag = false;
			tmpInfo.bossFlag = false;
			tmpInfo.corpsFlag = 0;
			tmpInfo.winTargetFlag = false;
			tmpInfo.dropItemId = -1;
			tmpInfo.dropItemKind = -1;
			tmpInfo.dropItemValue = -1;
			tmpInfo.raneNo = eBattleRane.RANE_1;
			tmpInfo.xPos = 0;
			tmpInfo.unitPos = tmpInfo.xPos;
			tmpInfo.readyFlag = true;
			tmpInfo.readerFlag = false;
			// The enemy's position i in cpuCorpsList serves as both its unitId and its
			// weaponUserId.
			tmpInfo.unitId = i;
			tmpInfo.weaponUserId = i;
			if(NetUtil.ChkJsonArray(jdCpu[i],"mCharacterId")){
				incId = int.Parse(NetUtil.GetJsonString(jdCpu[i],"mCharacterId",null));
				if(incId <= 0){
					incId = 1;
				}
			} else {
				incId = 1;
			}
			// Arena enemies read their level from charaLevel and default to 1 when the key is
			// absent.
			if(NetUtil.ChkJsonArray(jdCpu[i],"charaLevel")){
				incLv = int.Parse(NetUtil.GetJsonString(jdCpu[i],"charaLevel",null));	
			} else {
				incLv = 1;
			}
			inwId 			= int.Parse(NetUtil.GetJsonString(jdCpu[i],"mWeaponId",null));
			inwLv 			= int.Parse(NetUtil.GetJsonString(jdCpu[i],"weaponLevel",null));
			inRankPoint 	= int.Parse(NetUtil.GetJsonString(jdCpu[i],"weaponRank",null));

			SetUnitParam( tmpInfo, inwId, inwLv, inRankPoint, incId, incLv );
			tmpInfo.skill1_id		= int.Parse(NetUtil.GetJsonString(jdCpu[i],"pSkill1Id",null));
			tmpInfo.skill1_lv		= int.Parse(NetUtil.GetJsonString(jdCpu[i],"pSkill1Level",null));
			tmpInfo.skill2_id		= int.Parse(NetUtil.GetJsonString(jdCpu[i],"pSkill2Id",null));
			tmpInfo.skill2_lv		= int.Parse(NetUtil.GetJsonString(jdCpu[i],"pSkill2Level",null));
			tmpInfo.skill3_id		= int.Parse(NetUtil.GetJsonString(jdCpu[i],"pSkill3Id",null));
			tmpInfo.skill3_lv		= int.Parse(NetUtil.GetJsonString(jdCpu[i],"pSkill3Level",null));
			pdata.Add(tmpInfo); 
		}
		// i continues from the loop above; for example, three enemies add one empty entry with
		// side NONE and unitId -1, while four or more add none.
		for( ; i<4; i++ ){
			// メンバー
			PlayerDataInfo tmpInfo = new PlayerDataInfo();
			tmpInfo.side = eTeamSide.NONE;
			tmpInfo.readerFlag = false;
			tmpInfo.bossFlag = false;
			tmpInfo.corpsFlag = 0;
			tmpInfo.winTargetFlag = false;
			tmpInfo.dropItemId = -1;
			tmpInfo.dropItemKind = -1;
			tmpInfo.dropItemValue = -1;

			tmpInfo.unitId = -1;
			tmpInfo.weaponUserId = -1;
			pdata.Add(tmpInfo); 
		}

		// サポート武将
		int inSupportLife = 0;							// 城ＨＰ強化量
		int inSupportAtk = 0;							// 攻撃力強化量
		int inSupportDef = 0;							// 防御力強化量
		int inSupportMag = 0;							// 魔導力強化量
		int inSupportSkill1 = 0;						// アリーナ用：LPスキル
		int inSupportSkill2 = 0;						// アリーナ用：召喚コストスキル
		int inSupportSkill3 = 0;						// アリーナ用：初期コストスキル
		int inSupportSkill4 = 0;						// アリーナ用：意気消沈
		// Support entries are read only when ComArena.ChkWeaponSupport returns true; otherwise all
		// eight totals stay 0 and still overwrite ArenaEnSupportPrm below.
		if( ComArena.ChkWeaponSupport() == true ){
			ParamWeapon sPrm;
			int groupNum = 10;							// パラメーターを加算する武具数
			jdCpu = NetUtil.GetJsonArray( jdata, "cpuSupportList" );
			if( jdCpu != null && jdCpu.Count != 0 ){
				for( i=0; i<jdCpu.Count; i++ ){
					incId 			= int.Parse(NetUtil.GetJsonString(jdCpu[i],"mWeaponId",null));
					inwLv 			= int.Parse(NetUtil.GetJsonString(jdCpu[i],"weaponLevel",null));
					inRankPoint 	= int.Parse(NetUtil.GetJsonString(jdCpu[i],"weaponRank",null));
					sPrm = ParamCommon.GetWeaponFromWeaponId( incId );
					// Weapons missing from the table are skipped, and supportType values outside 1
					// to 8 match no case and add nothing.
					if( sPrm == null ) continue;
					int subFg = int.Parse(NetUtil.GetJsonString(jdCpu[i],"supportType",null));
					switch( subFg ){
					// Each support weapon adds a tenth of its value, and the integer division
					// truncates per weapon; for example, attack 1234 adds 123, and 9 adds 0.
					case 4: inSupportLife += sPrm.GetHitPoint( inwLv, inRankPoint )/groupNum; break;
					case 1: inSupportAtk  += sPrm.GetAtk( inwLv, inRankPoint )/groupNum; break;
					case 2: inSupportDef  += sPrm.GetDef( inwLv, inRankPoint )/groupNum; break;
					case 3: inSupportMag  += sPrm.GetMagAtk( inwLv, inRankPoint )/groupNum; break;
					case 5: inSupportSkill1 += GetSupportSkillParam( jdCpu[i], subFg )/groupNum; break;
					case 6: inSupportSkill2 += GetSupportSkillParam( jdCpu[i], subFg )/groupNum; break;
					case 7: inSupportSkill3 += GetSupportSkillParam( jdCpu[i], subFg )/groupNum; break;
					case 8: inSupportSkill4 += GetSupportSkillParam( jdCpu[i], subFg )/groupNum; break;
					}
				}
			}
		}
		// Slots 0 to 7 hold, in order, life, attack, defence, magic, then the totals for support
		// types 5 to 8.
		ComBattle.ArenaEnSupportPrm[0] = inSupportLife;
		ComBattle.ArenaEnSupportPrm[1] = inSupportAtk;
		ComBattle.ArenaEnSupportPrm[2] = inSupportDef;
		ComBattle.ArenaEnSupportPrm[3] = inSupportMag;
		ComBattle.ArenaEnSupportPrm[4] = inSupportSkill1;
		ComBattle.ArenaEnSupportPrm[5] = inSupportSkill2;
		ComBattle.ArenaEnSupportPrm[6] = inSupportSkill3;
		ComBattle.ArenaEnSupportPrm[7] = inSupportSkill4;
	}
	// -----------------------------------------------
	// 武器固有スキルの効果取得処理
	private int GetSupportSkillParam( JsonData jdata, int type ){
		// Sums the effects of one support weapon's three passive skills for support types 5 to 8,
		// checking both effect slots of each skill; any other type returns 0 at once.
		ParamSkill skill;
		int param = 0;
		int skillId = -1;
		int skillId2 = -1;
		switch( type ){
		// Type t maps to the target value t - 4, used for both the effect 1 test and the 106/107
		// test; for example, type 6 looks for skill parameter 7 equal to 2.
		case 5:
			skillId = 1;
			skillId2 = 1;
			break;
		case 6:
			skillId = 2;
			skillId2 = 2;
			break;
		case 7:
			skillId = 3;
			skillId2 = 3;
			break;
		case 8:
			skillId = 4;
			skillId2 = 4;
			break;
		default:
			return 0;
		}
		for( int i=0; i<3; i++ ){
			int skillNo;
			int skillLv;
			if( i == 0 ){
				skillNo = int.Parse(NetUtil.GetJsonString( jdata, "pSkill1Id", null ));
				skillLv = int.Parse(NetUtil.GetJsonString( jdata, "pSkill1Level", null ));
			} else if( i == 1 ){
				skillNo = int.Parse(NetUtil.GetJsonString( jdata, "pSkill2Id", null ));
				skillLv = int.Parse(NetUtil.GetJsonString( jdata, "pSkill2Level", null ));
			} else {
				skillNo = int.Parse(NetUtil.GetJsonString( jdata, "pSkill3Id", null ));
				skillLv = int.Parse(NetUtil.GetJsonString( jdata, "pSkill3Level", null ));
			}
			skill = ParamCommon.GetSkill( skillNo );
			// Skill ids not found in the table are skipped.
			if( skill == null ) continue;
			for( int j=0; j<2; j++ ){
				int effType;
				int effParam;
				if( j == 0 ){
					effType = skill.GetEffType(0);
					effParam = skill.GetEffParam(0,skillLv);
				} else {
					effType = skill.GetEffType(1);
					effParam = skill.GetEffParam(1,skillLv);
				}
				// Effect type 1 adds the skill's parameter 8, which does not depend on level,
				// while types 106 and 107 add the level-scaled effect value; both need parameter 7
				// to match. A skill whose two slots both match is counted twice.
				if( effType == 1 ){
					int skillPara = skill.GetParam(7);
					if( skillId == skillPara ){
						param += skill.GetParam(8);
					}
				}
				else if( effType == 106 || effType == 107 ){
					int skillPara = skill.GetParam(7);
					if( skillId2 == skillPara ){
						param += effParam;
					}
				}
			}
		}
		return param;
	}
	// パラメーター値 を固定値でセットする
	public void SetUnitDataUnitParamTest( bool fg1 = false ){
		// Builds a battle without server data: allies come from ParamCommon.UserOrgTutorial when
		// fg1 is true, enemies from ParamCommon.CpuOrgTutorial, and costs and castle HP are fixed.
		// n counts units across both sides, so enemy leader numbers and unitIds carry on from the
		// allies.
		CpuOrgListParam orgPrm = null;
		// ユニット情報を格納する
		BattleDataInfo btlDataInfo = m_calc.btlDataInfo;
		List<PlayerDataInfo> btlPlayerInfo = m_calc.btlPlayerInfo;
	
		// 制限時間
		int maxTime = 500;
						

		// PlayerDataInfo情報をクリアする
		btlPlayerInfo.Clear();

		// BattleDataInfoをクリアする
		btlDataInfo.maxTurn = maxTime;								// 500秒設定
		btlDataInfo.unionBattleNo = 0;								// クエストNo.
		btlDataInfo.startTime = 0;									// バトル生成時間

		int k,l,m,n;												// ループ変数
		int pWLvl,pRank,pBase,pSetNo,pWepBase;
		n = 0;
		// 戦闘条件が１ｖｓ１の場合は味方１部隊は必要ないので
		if( fg1 == true ){
			btlDataInfo.imperialHp[0]		= 1000;					// 城のHP
			btlDataInfo.imperialHpMax[0] 	= btlDataInfo.imperialHp[0];
			// Rows whose column 2 is 0 or less are skipped. Position 0 becomes leader and position
			// 5 the supporter, so if row 0 is skipped no ally leader is set.
			for( m=0; m<6; m++ ){
				pBase = ParamCommon.UserOrgTutorial[m,2];
				if( pBase <= 0 ) continue;
				// プレイヤー
				PlayerDataInfo tmpInfo = new PlayerDataInfo();
				tmpInfo.side = eTeamSide.SIDE_A;	
				tmpInfo.unitPos = m;
				if(m == 0 ){
					tmpInfo.readerFlag = true;
					btlDataInfo.leaderUnitNo[0] = n; //リーダー
				}
				else{
					tmpInfo.readerFlag = false;
				}
				if( m == 5 ){
					tmpInfo.supporter = true;
				}
				else{
					tmpInfo.supporter = false;
				}
				tmpInfo.readyFlag = true;
				tmpInfo.xPos = 0;
				pWepBase		= ParamCommon.UserOrgTutorial[m,3];					// 武具レベル
				pSetNo	 		= ParamCommon.UserOrgTutorial[m,0];					// キャラNo.
				pWLvl			= ParamCommon.UserOrgTutorial[m,1];					// キャラレベル
				pRank			= 0;
				// Column 2 goes in as weapon id, column 3 as weapon level, column 0 as character
				// id and column 1 as character level, following SetUnitParam's parameter order.
				SetUnitParam( tmpInfo, pBase, pWepBase, pRank, pSetNo, pWLvl );
				tmpInfo.unitId	= n+1;
				ComBattle.RaneNum = 2;											// 通常時２ここは募集武将を配置していく都合上固定する
				btlPlayerInfo.Add(tmpInfo);
				n++;
			}
		} else {
			for( l=0; l<2; l++ ){
				if(l != 0) continue; //敵味方2部隊はいらない。
					if( l == 0 ){
						btlDataInfo.imperialHp[l] 		= 1000;					// 城のHP
					}else {
						btlDataInfo.imperialHp[l] 		= 1000;
					}
					btlDataInfo.imperialHpMax[l] 	= btlDataInfo.imperialHp[l];
					for( m=0; m<6; m++ ){
						pBase = -1;
						if( pBase <= 0 ) continue;
						// プレイヤー
						PlayerDataInfo tmpInfo = new PlayerDataInfo();
						tmpInfo.side = (eTeamSide)l;
						tmpInfo.unitPos = m;
						if(m == 0 ){
							tmpInfo.readerFlag = true;
							btlDataInfo.leaderUnitNo[l] = n; //リーダー
						}
						else{
							tmpInfo.readerFlag = false;
						}
						if( m == 5){
							if( (int)tmpInfo.side == 0 ) {
								tmpInfo.supporter = true;
							}else {
								tmpInfo.supporter = false;
							}
						}
						else{
							tmpInfo.supporter = false;
						}
						tmpInfo.readyFlag = true;
						tmpInfo.xPos = 0;
						pWepBase		= 1;					// 武具レベル
						pSetNo	 		= 1;					// キャラNo.
						pWLvl			= 1;					// キャラレベル
						pRank			= 0;
						SetUnitParam( tmpInfo, pBase, pWepBase, pRank, pSetNo, pWLvl );
						tmpInfo.unitId	= n+1;
						ComBattle.RaneNum = 2;											// 通常時２ここは募集武将を配置していく都合上固定する
						btlPlayerInfo.Add(tmpInfo);
						n++;
					}
				}
		}

		// 僚機情報
		if( fg1 == true ){
			orgPrm = ParamCommon.CpuOrgTutorial;					// とりあえずいつものユーザー編集TABLE	
		}
		else {
			orgPrm = ParamCommon.CpuOrgTutorial;
		}
		// l = 1 selects the enemy entries of imperialHp and leaderUnitNo.
		l = 1;
		btlDataInfo.imperialHp[l] 		= orgPrm.GetParam(5);					// 城のHP
		btlDataInfo.imperialHpMax[l] 	= btlDataInfo.imperialHp[l];
		// Reads up to 20 unit rows. The boss is the row whose index equals CpuOrgTutorial
		// parameter 6 minus 1, so that parameter is 1-based; for example, 3 marks row 2.
		for( m=0; m<20; m++ ){
			// プレイヤー
			PlayerDataInfo tmpInfo = new PlayerDataInfo();
			pBase = orgPrm.GetUnit(m).GetParam(3);
			if( pBase <= 0 ) continue;
			tmpInfo.side = (eTeamSide)l;
			tmpInfo.unitPos = m;
			if(m == 0 ){
				tmpInfo.readerFlag = true;
				btlDataInfo.leaderUnitNo[l] = n; //リーダー
			}
			else{
				tmpInfo.readerFlag = false;
			}
			tmpInfo.supporter = false;
			tmpInfo.readyFlag = true;
			tmpInfo.xPos = 0;
			pWepBase	= orgPrm.GetUnit(m).GetParam(4);					// 武具レベル
			pSetNo		= orgPrm.GetUnit(m).GetParam(1);					// キャラNo.
			pWLvl		= orgPrm.GetUnit(m).GetParam(2);					// キャラレベル
			pRank		= 0;
			SetUnitParam( tmpInfo, pBase, pWepBase, pRank, pSetNo, pWLvl );
			// ボス情報の設定
			if( m == orgPrm.GetParam(6)-1 ){
				tmpInfo.bossFlag = true;
				ComBattle.BossDirFg = true;
			}
			else{
				tmpInfo.bossFlag = false;
			}
			// 部隊マスター記載化
			tmpInfo.corpsFlag 			= orgPrm.GetUnit(m).GetParam(7);				// エクリプス記号
			// 勝利条件
			if( orgPrm.GetUnit(m).GetParam(6) > 0 ) {
				tmpInfo.winTargetFlag 		= true;
			}else {
				tmpInfo.winTargetFlag 		= false;
			}
			tmpInfo.raneNo				= (eBattleRane)(orgPrm.GetUnit(m).GetParam(5)-1);
			tmpInfo.formationId			= orgPrm.GetUnit(m).GetParam(0);
			tmpInfo.triggerTerms		= orgPrm.GetUnit(m).GetParam(8);
			tmpInfo.triggerParam		= orgPrm.GetUnit(m).GetParam(9);
			tmpInfo.triggerTime			= orgPrm.GetUnit(m).GetParam(10);
			if( orgPrm.GetUnit(m).GetParam(6) != 0 ) {
				tmpInfo.winTargetFlag 		= true;
			}else {
				tmpInfo.winTargetFlag 		= false;
			}
			tmpInfo.dropItemId			= -1;
			if(tmpInfo.triggerTerms == 1) {
				// とりあえず出撃
				tmpInfo.readyFlag = true;
			}else {
				tmpInfo.readyFlag = true;
			}
			// Added after SetUnitParam, so the table's HP value adjusts the weapon's base life.
			tmpInfo.life 				+= orgPrm.GetUnit(m).GetParam(13);
				
			tmpInfo.unitId	= n+1;
			btlPlayerInfo.Add(tmpInfo);
			n++;
		}
		// The field number comes from the table only when fg1 is true; otherwise ComBattle.FieldNo
		// keeps its value.
		if(fg1 == true ){
			ComBattle.FieldNo		 	= orgPrm.GetParam(1);				// マップ選択
		}
		// 勝利条件
		ComBattle.WinCondition	 	= orgPrm.GetParam(4);
		ComBattle.RaneNum			= 2;
		orgPrm.GetParam(2);
		
		// 陽魅影回復時間隔
		btlDataInfo.loopStartTime 		= orgPrm.GetParam(7);
		// 陽魅影回復間隔
		btlDataInfo.loopTime 			= orgPrm.GetParam(8);
		// 陽魅影強化値
		btlDataInfo.loopNum 			= orgPrm.GetParam(9);
		// ユニットの出現エリア
		btlDataInfo.fieldWidth			= orgPrm.GetParam(3);
		// 戦乙女スキルLv
		btlDataInfo.playerSkill_lv		= 1;

		// 倒した武将の数
		for( k=0; k<btlDataInfo.killEnemyUnitId.Length; k++ ){
			btlDataInfo.killEnemyUnitId[k] = -1;
			btlDataInfo.killEnemyUnitNum[k] = 0;
		}
		
		// 城HPの設定
		btlDataInfo.imperialHp[0] 		= 10000;
		btlDataInfo.imperialHpMax[0] 	= 10000;
		btlDataInfo.initCost			= 50;						// 開始コスト
		btlDataInfo.maxCost				= 50;						// 最大値
	}
	// チュートリアル時の味方パーティーの取得
	private int SetTutorialPlayerUnitParam(){
		// Builds the tutorial ally party from ParamCommon.UserOrgTutorial, or from
		// UserOrgTutoSkill for quest 2400003, after ComLoad.ContTutoUserOrgListLoad is called. It
		// returns the number of allies added, which SetSoloUnitData uses as its running unit
		// count.
		List<PlayerDataInfo> btlPlayerInfo = m_calc.btlPlayerInfo;
		BattleDataInfo btlDataInfo = m_calc.btlDataInfo;
		int i, m, n;											// ループ変数
		int pWLvl,pRank,pBase,pSetNo,pWepBase;
		n = 0;
		ComLoad.ContTutoUserOrgListLoad();
		for( m=0; m<6; m++ ){
			pBase = ParamCommon.UserOrgTutorial[m,2];
			// The skip test always uses UserOrgTutorial column 2, even when quest 2400003 then
			// takes the weapon id from UserOrgTutoSkill.
			if( pBase <= 0 ) continue;
			// プレイヤー
			PlayerDataInfo tmpInfo = new PlayerDataInfo();
			tmpInfo.side = eTeamSide.SIDE_A;	
			tmpInfo.unitPos = m;
			if(m == 0 ){
				tmpInfo.readerFlag = true;
				btlDataInfo.leaderUnitNo[0] = n; //リーダー
			}
			else{
				tmpInfo.readerFlag = false;
			}
			tmpInfo.readyFlag = true;
			tmpInfo.xPos = 0;
			if( ComBattle.QuestNo == 2400003 ){
				pBase 			= ParamCommon.UserOrgTutoSkill[m,2];					// 武具No.
				pWepBase 		= ParamCommon.UserOrgTutoSkill[m,3];					// 武具レベル
				pSetNo	 		= ParamCommon.UserOrgTutoSkill[m,0];					// キャラNo.
				pWLvl			= ParamCommon.UserOrgTutoSkill[m,1];					// キャラレベル
			}else {
				pWepBase 		= ParamCommon.UserOrgTutorial[m,3];					// 武具レベル
				pSetNo	 		= ParamCommon.UserOrgTutorial[m,0];					// キャラNo.
				pWLvl			= ParamCommon.UserOrgTutorial[m,1];					// キャラレベル
			}
			pRank			= 0;
			SetUnitParam( tmpInfo, pBase, pWepBase, pRank, pSetNo, pWLvl );
			// unitIds start at 10001 for the first ally added.
			tmpInfo.unitId	= n+10001;
			ComBattle.RaneNum = 2;											// 通常時２ここは募集武将を配置していく都合上固定する
			btlPlayerInfo.Add(tmpInfo);
			n++;
		}
		// Sized n + 1 so the support unit in SetSoloUnitData can take index n. Each record i reads
		// UserOrgTutorial row i and uses i as both its weapon id and its unit position.
		m_btlMain.WeaponData[0] = new BattleWeaponData[n+1];
		for( i=0; i<n; i++ ){
			m_btlMain.WeaponData[0][i] = new BattleWeaponData();
			m_btlMain.WeaponData[0][i].m_ParamWeapon = ParamCommon.GetWeapon( ParamCommon.UserOrgTutorial[i,2] );
			m_btlMain.WeaponData[0][i].m_WeaponId = i;
			m_btlMain.WeaponData[0][i].m_UnitPos = i;
			m_btlMain.WeaponData[0][i].m_FriendFg = false;
			m_btlMain.WeaponData[0][i].m_WeaponLv = ParamCommon.UserOrgTutorial[i,3];
			m_btlMain.WeaponData[0][i].m_CharaLv = ParamCommon.UserOrgTutorial[i,1];
		}
		return n;
	}
	/// <summary>
	/// Fills one unit's stats from the weapon table entry for weapon_id and the character entry for
	/// chara_id. Life, attack, defence and magic scale with weapon level and rank point; skills 0
	/// to 3 come from the weapon and skill 4 from the character at chara_lv. A weapon_id of 0 or
	/// less returns at once and leaves every field unchanged.
	/// </summary>
	private void SetUnitParam( PlayerDataInfo info, int weapon_id, int weapon_lv, int weapon_rankpoint, int chara_id, int chara_lv ) {
		if( weapon_id <= 0 ) return;
		ParamWeapon weapon = ParamCommon.GetWeaponFromWeaponId( weapon_id );
		ParamChara chara = ParamCommon.GetCharaFromCharaId( chara_id );
		// Weapon kinds 12 to 18 are remapped before being stored and used for the character's
		// weapon skill lookup; for example, 14 becomes 0 and 13 becomes 7, while other kinds pass
		// through unchanged.
		int kind = weapon.GetParam(2);

		// 検証に使用する武将Noの決め打ち
		switch( kind ){						// キャラNo.決め
			case 12: kind = 7; break;		// 銀鳥→隠密
			case 13: kind = 7; break;
			case 14: kind = 0; break;		// 太陰→白炎
			case 15: kind = 1; break;		// 月輪→太炎
			case 16: kind = 2; break;		// 黄昏→外道
			case 17: kind = 3; break;		// 夜天→黒翼
			case 18: kind = 5; break;		// 太陽→霊俐
		}
		// The attribute is taken from weapon parameter 10, separately from the remapped kind.
		info.charaKind				= (ECharaKind)weapon.GetParam(10); // 属性
		info.charLevel				= chara_lv;
		info.charaWepSkillLevel 	= chara.GetWeaponSkill(kind,chara_lv);
		info.skill4_id				= chara.GetParam(27);
		info.skill4_lv				= chara_lv;
		info.charId         		= chara_id;
		info.weaponId				= weapon_id;
		info.kind					= (EWeaponKind)kind;
		info.life 					= weapon.GetHitPoint( weapon_lv, weapon_rankpoint );
		info.atk  					= weapon.GetAtk( weapon_lv, weapon_rankpoint );
		info.def  					= weapon.GetDef( weapon_lv, weapon_rankpoint );
		info.magRec  				= weapon.GetMagAtk( weapon_lv, weapon_rankpoint );
		info.weight 				= weapon.GetParam(32);
		info.moveSpeed				= weapon.GetParam(33);
		info.atkSpeed				= weapon.GetParam(34);
		info.atkRange				= weapon.GetParam(35);
		info.sallyCost				= weapon.GetParam(36);
		info.skill0_id				= weapon.GetParam(38);
		info.skill0_lv				= weapon.GetParam(39);
		info.skill1_id				= weapon.GetParam(40);
		info.skill1_lv				= weapon.GetParam(41);
		info.skill2_id				= weapon.GetParam(42);
		info.skill2_lv				= weapon.GetParam(43);
		info.skill3_id				= weapon.GetParam(44);
		info.skill3_lv				= weapon.GetParam(45);
		info.elemental 				= weapon.GetParam(11);
	}
}
