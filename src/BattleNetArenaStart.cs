/*
 * Sends the arena sally request with the rank event, the matchup and the formation page. On
 * success it stores the returned battle ID and opponent user ID on BattleMain and hands the whole
 * response to the battle parameter setup; errors and failures change nothing.
 */
using System;

/// <summary>
/// アリーナの出撃. 返ってきた対戦相手と戦闘の初期パラメータをバトルに設定する
/// </summary>
public class BattleNetArenaStart : NetBase
{
	BattleMain m_Main = null;

	public BattleNetArenaStart( BattleMain main )
	{
		m_Main = main;
	}

	// args[0]: ランクイベントID(int)  args[1]: 対戦ID(0:次の対戦相手を探す)  args[2]: 編成ページ(int)
	protected override void DoRequest( params System.Object[] args )
	{
		SetAction( HttpAdrData.GetCommonUrl() + "Arena/sallyArenaBattle" );

		AddParam( "rankEventId", (int)args[0] );
		// Convert.ToInt64 accepts the ID boxed as either int or long.
		AddParam( "userArenaBattleId", Convert.ToInt64( args[1] ) );
		AddParam( "corpsNo", (int)args[2] );
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		long value;
		NetUtil.GetJsonParamLong( jdata, "battleId", out value, -1 );
		m_Main.BattleId = value;
		NetUtil.GetJsonParamLong( jdata, "userId", out value, -1 );
		m_Main.ArenaEnemyUserId = value;
		m_Main.Calc.btlParamSet.SetSoloUnitData( jdata );
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
