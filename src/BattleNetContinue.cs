/*
 * Asks the server to continue the current battle, using the raid endpoint for CORPS battles and
 * the solo retry endpoint otherwise. On success it updates the user's remaining magic stone count.
 */
using System;

/// <summary>
/// コンティニュー(魔法石を使って続ける). 残りの魔法石を受け取る
/// </summary>
public class BattleNetContinue : NetBase
{
	public BattleNetContinue()
	{
	}

	protected override void DoRequest( params System.Object[] args )
	{
		if( ComBattle.BattleType == ComBattle.eBattleType.CORPS )
		{
			SetAction( HttpAdrData.GetCommonUrl() + "findRaid/continueQuest" );
			AddParam( "eventKind", ComBattle.CorpsQuestType );
			AddParam( "findRaidDtlId", ComBattle.CorpsRaidDtlId );
		}
		else
		{
			SetAction( HttpAdrData.GetCommonUrl() + "SoloChallenge/retrySoloQuest" );
			AddParam( "questId", ComBattle.QuestId );
		}
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// The stored count is overwritten only when the response passes this key check.
		if( NetUtil.ChkJsonArray( jdata, "magicStone" ) )
		{
			ComUser.MagStoneRest = NetUtil.GetJsonInt( jdata, "magicStone" );
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
