/*
 * Fetches owned items and rebuilds the item table through ComNetCommon.GetItem. It also reads the
 * currency and sortie point counts from the top level of the same response, then raises the
 * item-loaded flag.
 */
using LitJson;

//アイテム一覧
public class ComNetGetItemList : NetBase
{
    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl() + "userItem/getUserItemList" );
    }
    protected override void DoDidSuccess( JsonData jdata )
    {
        ComUser.SetOwnerItemClear();
        JsonData dt1 = NetUtil.GetJsonArray( jdata , "userItemList" );
        // GetItem clears the item table again before it adds the entries.
        ComNetCommon.GetItem( dt1 );

        //MP・DPは仕様が変わったのでここでもらう
        ComUser.MagStoneRest = int.Parse( NetUtil.GetJsonString( jdata , "magicStone" , null ) );//魔石（無償＋有償）
        ComUser.MoneyRest = int.Parse( NetUtil.GetJsonString( jdata , "funds" , null ) );//お金
        ComUser.BlackStoneRest = int.Parse( NetUtil.GetJsonString( jdata , "blackDragonScale" , null ) );//黒竜の指輪
        ComUser.SortieQuestPointRest = int.Parse( NetUtil.GetJsonString( jdata , "sallyQuestPoint" , null ) );//出撃力（クエスト用）
        ComUser.SortieRaidPointRest = int.Parse( NetUtil.GetJsonString( jdata , "sallyFindPoint" , null ) );//出撃力（レイド用）
        ComUser.SortieArenaPointRest = int.Parse( NetUtil.GetJsonString( jdata , "sallyArenaPoint" , null ) );//出撃力（晩餐会用）
        // Set last, after every count has been stored.
        ComUser.OwnerItemLoadFg = true;
    }
    protected override void DoDidError( JsonData jdata )
    {
    }
    protected override void DoDidFailure()
    {
    }
}
