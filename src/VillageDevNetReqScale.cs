/*
 * Sends a dragon-scale development request for one map cell and applies the reply to the
 * repeat-development main. The cell is encoded as "point" in the same four-digit form as the other
 * village requests. Acquired amounts are added onto the existing AddMoney, AddMaterial and
 * AddMagStone values, and those values are then added to the user totals. Reward and completion
 * items replace the repeat-development main's lists. The map development list is not refreshed
 * here.
 */
using LitJson;
using System;

/*==============================================================================*/
/**		通信：サーバにリクエストを送るクラス
 **/
public class VillageDevNetReqScale : NetBase
{
	private VillageMain			m_Main		= null;	// 親
	private VillageRepDevMain	m_RepDevMain;

	public VillageDevNetReqScale( VillageMain main )
	{
		m_Main = main;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "village/requestDevelopDragonScale" );
		String	arg0 = ( (int)args[0] ).ToString( "D2" );
					arg0 += ( (int)args[1] ).ToString( "D2" );
		AddParam( "point", arg0 );
	}

	protected override void DoDidSuccess( JsonData jdata )
	{
		// Read when the reply arrives rather than in the constructor, so it is whatever
		// repeat-development main the village main holds at that moment.
		m_RepDevMain = m_Main.RepDevMain;
		JsonData	jadata;
		int		itemCast, itemId, itemNum;
		jadata = NetUtil.GetJsonObject( jdata, "acquireMaterial" );
		if ( jadata != null && jadata.Count > 0 ) {
			m_RepDevMain.AddMoney += int.Parse( NetUtil.GetJsonString( jadata, "funds", null ) );
			m_RepDevMain.AddMaterial += int.Parse( NetUtil.GetJsonString( jadata, "material", null ) );
			m_RepDevMain.AddMagStone += int.Parse( NetUtil.GetJsonString( jadata, "magicStone", null ) );
		}
		// The full Add* values are added here, not just this reply's amounts. For example,
		// AddMoney 30 followed by a reply with funds 20 gives AddMoney 50, and 50 is added to
		// MoneyRest.
		ComUser.MoneyRest += m_RepDevMain.AddMoney;
		ComUser.MaterialRest += m_RepDevMain.AddMaterial;
		ComUser.MagStoneRest += m_RepDevMain.AddMagStone;
		m_RepDevMain.SetItemDataClear();
		jadata = NetUtil.GetJsonArray( jdata, "rewardList" );
		// Each rewardList entry becomes one item, with kind, value and count parsed as ints.
		for ( int ii = 0; ii < jadata.Count; ii++ ) {
			itemCast = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardKind", null ) );
			itemId = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardValue", null ) );
			itemNum = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardCount", null ) );
			m_RepDevMain.SetItemData( itemCast, itemId, itemNum );
		}
		m_RepDevMain.SetCompItemDataClear();
		if ( NetUtil.ChkJsonArray( jdata, "compList" ) ) {
			jadata = NetUtil.GetJsonArray( jdata, "compList" );
			if ( jadata != null ) {
				for ( int ii = 0; ii < jadata.Count; ii++ ) {
					itemCast = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardKind", null ) );
					itemId = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardValue", null ) );
					itemNum = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardCount", null ) );
					m_RepDevMain.SetCompItemData( itemCast, itemId, itemNum );
				}
			}
		}
	}

	protected override void DoDidError( JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
