/*
 * Reports a finished battle to the server and copies the response into BattleMain and ComBattle
 * for the result screens. DoRequest picks the endpoint and its extra keys by battle type, then
 * adds the fields all types share plus repeated kill and treasure entries. DoDidSuccess reads
 * experience, rewards, drops, completion and first-clear data, and reads arena scores only for
 * arena battles. GetRewardList and GetExpList turn JSON arrays into 2D arrays.
 */
using System;

/// <summary>
/// 戦闘結果の登録(ソロクエスト・巨神兵・アリーナ). 返ってきた報酬と経験値をリザルト表示用に設定する
/// </summary>
public class BattleNetResult : NetBase
{
	BattleMain m_Main = null;

	public BattleNetResult( BattleMain main )
	{
		m_Main = main;
	}

	protected override void DoRequest( params System.Object[] args )
	{
		BattleDataInfo info = m_Main.Calc.btlDataInfo;

		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			SetAction( HttpAdrData.GetCommonUrl() + "Arena/resultArenaBattle" );
			AddParam( "rankEventId", ComBattle.ArenaRankEventId );
		}
		else if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			SetAction( HttpAdrData.GetCommonUrl() + "findRaid/resultFindQuest" );
			AddParam( "eventKind", ComBattle.CorpsQuestType );
			AddParam( "findRaidDtlId", ComBattle.CorpsRaidDtlId );
			AddParam( "damage", ComBattle.CorpsDamage );
		}
		else
		{
			SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/setSoloQuestResult" );
			AddParam( "questId", ComBattle.QuestId );
		}
		// The ID that the sally request stored on BattleMain.
		AddParam( "battleId", m_Main.BattleId );
		AddParam( "result", m_Main.BattleResult );			// 0:引き分け 1:勝利 2:敗北
		AddParam( "battleTime", m_Main.BattleSecond );
		// Bombs used is the count at start minus the count left, for example 3 - 1 = 2.
		AddParam( "bombDoraUseCount", ComBattle.BomdraRestStartNum - ComBattle.BomdraRestNum );

		// 倒した敵
		for( int i = 0; i < info.killEnemyUnitId.Length; i++ )
		{
			// Negative IDs mark unused entries. ID and count go out as parallel repeated keys, so
			// their order must match.
			if( info.killEnemyUnitId[i] < 0 ){ continue; }
			AddParamAllay( "killUnitId", info.killEnemyUnitId[i] );
			AddParamAllay( "killUnitNum", info.killEnemyUnitNum[i] );
		}
		// 開けた宝箱
		for( int i = 0; i < m_Main.TresureData.Length; i++ )
		{
			// Only chests whose CLEAR flag is 1 are reported, by ID.
			if( m_Main.TresureData[i][(int)BattleMain.eTresureDataItem.CLEAR] == 1 )
			{
				AddParamAllay( "treasureUnitId", m_Main.TresureData[i][(int)BattleMain.eTresureDataItem.ID] );
			}
		}
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		m_Main.GetExpPlayer = NetUtil.GetJsonInt( jdata, "playerExp" );
		m_Main.EventPoint = NetUtil.GetJsonInt( jdata, "eventPoint", -1 );
		m_Main.ResultEventType = NetUtil.GetJsonInt( jdata, "eventType" );

		// 報酬・ドロップ [種別, 値, 数]
		m_Main.RewardList = GetRewardList( jdata, "rewardList" );
		m_Main.DropList = GetRewardList( jdata, "dropList" );

		// コンプリート報酬 [種別, 値, 数]
		m_Main.CompRewardData[0] = NetUtil.GetJsonInt( jdata, "completeRewardKind" );
		m_Main.CompRewardData[1] = NetUtil.GetJsonInt( jdata, "completeRewardValue" );
		m_Main.CompRewardData[2] = NetUtil.GetJsonInt( jdata, "completeRewardCount" );

		// 武器とキャラの獲得経験値 [ID, 経験値]
		m_Main.GetExpWeapon = GetExpList( jdata, "weaponExpList", "weaponId" );
		m_Main.GetExpChara = GetExpList( jdata, "characterExpList", "characterId" );

		// 初回クリア報酬(-1:なし)
		ComBattle.FirstRewardKind = NetUtil.GetJsonInt( jdata, "firstRewardKind", -1 );
		ComBattle.FirstRewardValue = NetUtil.GetJsonInt( jdata, "firstRewardValue", -1 );
		ComBattle.FirstRewardCount = NetUtil.GetJsonInt( jdata, "firstRewardCount", -1 );

		// 道中ボス(巨神兵)の発見
		ComBattle.FindRaidFg = (ComBattle.eCorpsBattleType)NetUtil.GetJsonInt( jdata, "findRaidType" );
		ComBattle.FindRareRaidFg = NetUtil.GetJsonInt( jdata, "findRareRaidFlg" ) != 0;

		// アリーナ
		if( ComBattle.BattleType == ComBattle.eBattleType.ARENA )
		{
			m_Main.ArenaResultRank = NetUtil.GetJsonInt( jdata, "rank" );
			m_Main.ArenaResultPoint = NetUtil.GetJsonInt( jdata, "point" );
			m_Main.ArenaResultRankPoint = NetUtil.GetJsonInt( jdata, "rankPoint" );
			m_Main.ArenaComboNum = NetUtil.GetJsonInt( jdata, "comboCount" );
			m_Main.ArenaComboPoint = NetUtil.GetJsonInt( jdata, "comboPoint" );
			m_Main.ArenaTimePoint = NetUtil.GetJsonInt( jdata, "timePoint" );
			m_Main.ArenaTimeOverFg = NetUtil.GetJsonInt( jdata, "timeOverFlg" ) != 0;
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}

	// 報酬の配列 [n][BattleMain.eRewardListItem]
	private static int[,] GetRewardList( LitJson.JsonData jdata, string key )
	{
		LitJson.JsonData list = NetUtil.GetJsonArray( jdata, key );
		// Returns null instead of an empty array, so callers must null-check.
		if( list == null || list.Count <= 0 )
		{
			return null;
		}
		// One row per entry, with columns indexed by eRewardListItem.
		int[,] ret = new int[list.Count, (int)BattleMain.eRewardListItem.NUM];
		for( int i = 0; i < list.Count; i++ )
		{
			ret[i, (int)BattleMain.eRewardListItem.KIND] = NetUtil.GetJsonInt( list[i], "rewardKind" );
			ret[i, (int)BattleMain.eRewardListItem.MASTER_ID] = NetUtil.GetJsonInt( list[i], "rewardValue" );
			ret[i, (int)BattleMain.eRewardListItem.REWARD_NUM] = NetUtil.GetJsonInt( list[i], "rewardCount" );
		}
		return ret;
	}

	// 経験値の配列 [n][ID, 経験値]
	private static long[,] GetExpList( LitJson.JsonData jdata, string key, string id_key )
	{
		LitJson.JsonData list = NetUtil.GetJsonArray( jdata, key );
		// Unlike GetRewardList, an empty JSON array gives a zero-row array, not null.
		if( list == null )
		{
			return null;
		}
		long[,] ret = new long[list.Count, 2];
		for( int i = 0; i < list.Count; i++ )
		{
			// Column 0 holds the ID and column 1 the experience.
			NetUtil.GetJsonParamLong( list[i], id_key, out ret[i, 0], -1 );
			NetUtil.GetJsonParamLong( list[i], "exp", out ret[i, 1] );
		}
		return ret;
	}
}
