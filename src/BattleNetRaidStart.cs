/*
 * Sends the raid sally request with the current raid IDs, helper user and formation page. It then
 * stores the returned battle ID on BattleMain and passes the response to the battle parameter
 * setup.
 */
using System;

/// <summary>
/// 巨神兵(レイド)の出撃. 返ってきた戦闘の初期パラメータをバトルに設定する
/// </summary>
public class BattleNetRaidStart : NetBase
{
	BattleMain m_Main = null;

	public BattleNetRaidStart( BattleMain main )
	{
		m_Main = main;
	}

	// args[0]: 助っ人のユーザーID(long)  args[1]: 編成ページ(int)
	protected override void DoRequest( params System.Object[] args )
	{
		SetAction( HttpAdrData.GetCommonUrl() + "findRaid/sallyFindQuest" );

		AddParam( "eventKind", ComBattle.CorpsQuestType );
		AddParam( "findRaidDtlId", ComBattle.CorpsRaidDtlId );
		// args[0] must be boxed as long and args[1] as int, or these casts throw.
		AddParam( "reserveUserId", (long)args[0] );
		AddParam( "corpsNo", (int)args[1] );
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		long battle_id;
		NetUtil.GetJsonParamLong( jdata, "battleId", out battle_id, -1 );
		m_Main.BattleId = battle_id;
		m_Main.Calc.btlParamSet.SetSoloUnitData( jdata );
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
