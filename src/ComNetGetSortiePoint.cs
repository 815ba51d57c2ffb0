/*
 * Fetches the current sortie points and the times they were last updated, storing both in ComUser.
 * The quest time is always converted; a raid or arena time string that starts with '0' is stored
 * as -1 instead.
 */
using LitJson;

public class ComNetGetSortiePoint : NetBase
{
    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl() + "user/getSallyPoint" );
    }

    protected override void DoDidSuccess( JsonData jdata )
    {
        //出撃力
        //最新データも返すように改修済み
        ComUser.SortieQuestPointRest = int.Parse( NetUtil.GetJsonString( jdata , "sallyQuestPoint" , null ) );
        ComUser.SortieRaidPointRest = int.Parse( NetUtil.GetJsonString( jdata , "sallyFindPoint" , null ) );

        string wk = NetUtil.GetJsonString( jdata , "sallyQuestPointUpdDt" , null );
        // The quest update time is converted without the '0' check that the raid and arena times
        // get.
        ComUser.SortieQuestAddTime = UtilClock.ConvDateTime( wk , 0 );
        wk = NetUtil.GetJsonString( jdata , "sallyFindPointUpdDt" , null );
        // A string whose first character is '0' stores the -1 marker; any other string goes
        // through ConvDateTime.
        if ( wk[0] == '0' )
        {
            ComUser.SortieRaidAddTime = -1;//0なら-1
        }
        else
        {
            ComUser.SortieRaidAddTime = UtilClock.ConvDateTime( wk , 0 );
        }
        ComUser.SortieArenaPointRest = int.Parse( NetUtil.GetJsonString( jdata , "sallyArenaPoint" , null ) );
        wk = NetUtil.GetJsonString( jdata , "sallyArenaPointUpdDt" , null );
        if ( wk[ 0 ] == '0' )
        {
            ComUser.SortieArenaAddTime = -1;//0なら-1
        }
        else
        {
            ComUser.SortieArenaAddTime = UtilClock.ConvDateTime( wk , 0 );
        }
    }

    protected override void DoDidError( JsonData jdata )
    {
    }

    protected override void DoDidFailure()
    {
    }
}
