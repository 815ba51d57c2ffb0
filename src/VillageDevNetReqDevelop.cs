/*
 * Sends a development request for one map cell and applies the reply to the user totals and to two
 * development screens. Acquired funds, material and magic stone are reset and then stored on the
 * development main before being added to the user. Reward items go to the development main.
 * Completion items go to the repeat-development main if any reward was listed, and to the
 * development main if none was. The map's development list is refreshed last.
 */
using LitJson;
using System;

/*==============================================================================*/
/**		通信：サーバにリクエストを送るクラス
 **/
public class VillageDevNetReqDevelop : NetBase
{
	private VillageMain				m_Parent		= null;		// 親
	private VillageDevelopMain		m_DevMain		= null;
	private VillageRepDevMain		m_RepDevMain	= null;

	public VillageDevNetReqDevelop( VillageMain parent,
			VillageDevelopMain dev, VillageRepDevMain rep )
	{
		m_Parent = parent;
		m_DevMain = dev;
		m_RepDevMain = rep;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "village/requestDevelopment" );
		// Both arguments are unboxed as int and written as zero-padded two-digit numbers, then
		// joined; for example, cell (3, 7) becomes "0307". Values above 99 give more than two
		// digits.
		String	arg0 = ( (int)args[0] ).ToString( "D2" );
					arg0 += ( (int)args[1] ).ToString( "D2" );
		AddParam( "point", arg0 );
	}

	protected override void DoDidSuccess( JsonData jdata )
	{
		JsonData	jadata;
		int		itemCast, itemId, itemNum;
		// Becomes true once rewardList has at least one entry, and decides which screen receives
		// the compList items below.
		bool	first = false;
		jadata = NetUtil.GetJsonObject( jdata, "acquireMaterial" );
		// Reset before parsing, so a missing or empty acquireMaterial adds zero to the user
		// totals.
		m_DevMain.GetMoney = 0;
		m_DevMain.GetMaterial = 0;
		m_DevMain.GetMagStone = 0;
		if ( jadata != null && jadata.Count > 0 ) {
			m_DevMain.GetMoney += int.Parse( NetUtil.GetJsonString( jadata, "funds", null ) );
			m_DevMain.GetMaterial += int.Parse( NetUtil.GetJsonString( jadata, "material", null ) );
			m_DevMain.GetMagStone += int.Parse( NetUtil.GetJsonString( jadata, "magicStone", null ) );
		}
		ComUser.MoneyRest += m_DevMain.GetMoney;
		ComUser.MaterialRest += m_DevMain.GetMaterial;
		ComUser.MagStoneRest += m_DevMain.GetMagStone;
		m_DevMain.SetItemDataClear();
		jadata = NetUtil.GetJsonArray( jdata, "rewardList" );
		if ( jadata != null ) {
			for ( int ii = 0; ii < jadata.Count; ii++ ) {
				itemCast = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardKind", null ) );
				itemId = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardValue", null ) );
				itemNum = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardCount", null ) );
				m_DevMain.SetItemData( itemCast, itemId, itemNum );
				first = true;
			}
		}
		m_DevMain.SetCompItemDataClear();
		m_RepDevMain.SetCompItemDataClear();
		// compList is optional and is only read when it is present as an array; both completion
		// lists are cleared before this check either way.
		if ( NetUtil.ChkJsonArray( jdata, "compList" ) ) {
			jadata = NetUtil.GetJsonArray( jdata, "compList" );
			if ( jadata != null ) {
				for ( int ii = 0; ii < jadata.Count; ii++ ) {
					itemCast = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardKind", null ) );
					itemId = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardValue", null ) );
					itemNum = int.Parse( NetUtil.GetJsonString( jadata[ii], "rewardCount", null ) );
					if ( first ) {
						m_RepDevMain.SetCompItemData( itemCast, itemId, itemNum );
					} else {
						m_DevMain.SetCompItemData( itemCast, itemId, itemNum );
					}
				}
			}
		}

		//----------------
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
