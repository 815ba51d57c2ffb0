/*
 * Asks the server for the unread mail count and stores the parsed "unreadMailCount" value in
 * ComUser.NewMailData.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// 新着お知らせ
/// </summary>
public class ComNetMailGetNew : NetBase
{
    public ComNetMailGetNew( )
        : base( )
    {
    }

    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl( ) + "Mail/getUnreadMailCount" );
    }

    protected override void DoDidSuccess( RequestJson.JsonData jdata )
    {
        // A missing or non-numeric count throws here, so NewMailData keeps its old value.
        ComUser.NewMailData = int.Parse( NetUtil.GetJsonString( jdata, "unreadMailCount", null ) );
    }

    protected override void DoDidError( RequestJson.JsonData jdata )
    {
    }

    protected override void DoDidFailure( )
    {
    }
}
