/*
 * Sends a friend request to one user, or withdraws it, through the same endpoint; a status value
 * tells the two apart.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetReqFriendRequest : NetBase
{
    public enum ePARAM
    {
        REQUEST,            //申請
        CANCEL,             //申請取消
    }

    public ComNetReqFriendRequest( )
        : base( )
    {
    }


    protected override void DoRequest( params object[] args )
    {
        // args[0] must be a boxed long user id and args[1] a boxed int matching ePARAM. REQUEST
        // sends status 1 and CANCEL sends status 2; any other value sets neither an action nor
        // parameters.
        switch ( (ePARAM)(int)args[1] ) {
        case ePARAM.REQUEST:            //申請
            SetAction( HttpAdrData.GetCommonUrl( ) + "Friend/friendRequest" );
            AddParam( "requestUserId", ( (long)args[0] ).ToString( ) );
            AddParam( "status", 1 );
            break;

        case ePARAM.CANCEL:             //申請取消
            SetAction( HttpAdrData.GetCommonUrl( ) + "Friend/friendRequest" );
            AddParam( "requestUserId", ( (long)args[0] ).ToString( ) );
            AddParam( "status", 2 );
			break;

		default:
			break;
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
