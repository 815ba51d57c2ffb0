/*
 * Releases friends. Every argument is a boxed long user id, and each is added under the same
 * "releaseUserId" key, so one call can carry several ids.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetReqFriendDelete : NetBase
{
    public ComNetReqFriendDelete( )
        : base( )
    {
    }


    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl( ) + "Friend/releaseFriend" );
        for ( int i = 0; i < args.Length; i++ ) {
            // An argument boxed as int rather than long throws InvalidCastException here.
            AddParamAllay( "releaseUserId", (long)args[i] );
        }
    }

    protected override void DoDidSuccess( RequestJson.JsonData jdata )
    {
    }

    protected override void DoDidError( RequestJson.JsonData jdata )
    {
    }

    protected override void DoDidFailure( )
    {
    }
}
