/*
 * Answers a received friend request. Both answers use the same endpoint, with "status" 1 to
 * approve and 2 to refuse.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetReqFriendRequestApproval : NetBase
{
    public enum ePARAM
    {
        APPROVAL,				//承認
        REFUSAL,				//拒否
    }


    public ComNetReqFriendRequestApproval( )
        : base( )
    {
    }


    protected override void DoRequest( params object[] args )
    {
        // args[0] is the requesting user's id as a boxed long and args[1] is a boxed int matching
        // ePARAM. A value outside the enum adds nothing.
        switch ( (ePARAM)(int)args[1] ) {
        case ePARAM.APPROVAL:				//承認
            SetAction( HttpAdrData.GetCommonUrl( ) + "Friend/friendRequestApproval" );
            AddParam( "approvalUserId", ( (long)args[0] ).ToString( ) );
            AddParam( "status", 1 );
            break;

        case ePARAM.REFUSAL:				//拒否
            SetAction( HttpAdrData.GetCommonUrl( ) + "Friend/friendRequestApproval" );
            AddParam( "approvalUserId", ( (long)args[0] ).ToString( ) );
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
