/*
 * Sends a wedge-destruction request for one map cell and applies the reply to the development main
 * held by the village main. Here acquireMaterial is read as an array, and each entry's funds,
 * material and magic stone are summed. For example, two entries with funds 100 and 50 give
 * GetMoney 150, which is then added to the user's money. Reward items replace the development
 * main's item list, and the map's development list is refreshed last.
 */
using LitJson;
using System;

/*==============================================================================*/
/**		通信：サーバにリクエストを送るクラス
 **/
public class VillageDevNetReqWedge : NetBase
{
	private VillageMain		m_Parent		= null;		// 親

	public VillageDevNetReqWedge( VillageMain parent )
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "village/requestWedgeDestruction" );
		String	arg0 = ( (int)args[0] ).ToString( "D2" );
					arg0 += ( (int)args[1] ).ToString( "D2" );
		AddParam( "point", arg0 );
	}

	protected override void DoDidSuccess( JsonData jdata )
	{
		JsonData	jadata;
		int		itemCast, itemId, itemNum;
		VillageDevelopMain	devMain = m_Parent.DevelopMain;
		jadata = NetUtil.GetJsonArray( jdata, "acquireMaterial" );
		// Reset first, so a missing or empty array adds nothing to the user totals.
		devMain.GetMoney = 0;
		devMain.GetMaterial = 0;
		devMain.GetMagStone = 0;
		if ( jadata != null && jadata.Count > 0 ) {
			for ( int ii = 0; ii < jadata.Count; ii++ ) {
				devMain.GetMoney += int.Parse( NetUtil.GetJsonString( jadata[ii], "funds", null ) );
				devMain.GetMaterial += int.Parse( NetUtil.GetJsonString( jadata[ii], "material", null ) );
				devMain.GetMagStone += int.Parse( NetUtil.GetJsonString( jadata[ii], "magicStone", null ) );
			}
		}
		ComUser.MoneyRest += devMain.GetMoney;
		ComUser.MaterialRest += devMain.GetMaterial;
		ComUser.MagStoneRest += devMain.GetMagStone;
		// Cleared before rewardList is read, so items from an earlier request do not remain.
		devMain.SetItemDataClear();
		jadata = NetUtil.GetJsonArray( jdata, "rewardList" );
		if ( jadata != null ) {
			for ( int ii = 0; ii < jadata.Count; ii++ ) {
				itemCast = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardKind", null ) );
				itemId = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardValue", null ) );
				itemNum = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardCount", null ) );
				devMain.SetItemData( itemCast, itemId, itemNum );
			}
		}

		//-----------
		ComNetCommon.GetDevelopmentList( m_Parent.MapMain.MapData,
					NetUtil.GetJsonArray( jdata, "developmentList" ) );
	}

	protected override void DoDidError( JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
