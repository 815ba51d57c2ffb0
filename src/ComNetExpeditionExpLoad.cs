/*
 * Requests the list of ongoing conquests and rebuilds the user's expedition data from it. On
 * success the expedition list is cleared, then every corps member with a non-negative charaId is
 * added with its conquest id, its slot position and the conquest end time. Error and failure
 * callbacks leave the state unchanged.
 */
using LitJson;

// コンカイ経験値通信
public class ComNetExpeditionExpLoad : NetBase
{
    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl() + "Conquest/getConquestUnderList" );
    }

    protected override void DoDidSuccess( JsonData jdata )
    {
        // The list is cleared before parsing, so a missing conquestUnderList leaves it empty.
        ComUser.GetExpeditionData().ClearList();

        JsonData underlist = NetUtil.GetJsonArray( jdata , "conquestUnderList" );
        if ( underlist != null )
        {
            for ( int i = 0; i < underlist.Count; ++i )
            {
                long conquest_id = long.Parse( NetUtil.GetJsonString( underlist[ i ] , "conquestId" , null ) );
                long conquest_end = LayoutDataTool.Json_GetDateValue( underlist[ i ] , "conquestEndDt" );

                JsonData corpslist = NetUtil.GetJsonArray( underlist[ i ] , "corpsList" );
                if ( corpslist != null )
                {
                    for ( int j = 0; j < corpslist.Count; ++j )
                    {
                        long charaid = long.Parse( NetUtil.GetJsonString( corpslist[ j ] , "charaId" , null ) );
                        // A negative charaId is skipped, but j still advances, so the slot
                        // positions are kept: corps [10, -1, 12] adds 10 at slot 0 and 12 at slot
                        // 2.
                        if ( charaid >= 0 )
                            ComUser.GetExpeditionData().AddToList( charaid , conquest_id , j , conquest_end );
                    }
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
