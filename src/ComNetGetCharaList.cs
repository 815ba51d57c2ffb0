/*
 * Fetches the user's characters and rebuilds the owned character table: entry i of the response
 * fills slot i, and each entry increments the character count. Equipment links are then set up,
 * and the loaded flag is raised even when the list is absent.
 */
using LitJson;

//キャラクター一覧
public class ComNetGetCharaList : NetBase
{
    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl() + "character/getUserCharacterList" );
    }

    protected override void DoDidSuccess( JsonData jdata )
    {
        int i = 0;
        ComUser.SetOwnerCharaClear();
        JsonData dt1 = NetUtil.GetJsonArray( jdata , "characterList" );
        if ( dt1 != null )
        {
            for ( i = 0; i < dt1.Count; i++ )
            {
                // fav is never read from the response, so FavoriteFg is false for every character
                // loaded here.
                int fav = 0;
                ComUser.GetOwnerChara( i ).CharaId = long.Parse( NetUtil.GetJsonString( dt1[ i ] , "id" , null ) );
                ComUser.GetOwnerChara( i ).CharaNo = int.Parse( NetUtil.GetJsonString( dt1[ i ] , "mId" , null ) );
                ComUser.GetOwnerChara( i ).Level = int.Parse( NetUtil.GetJsonString( dt1[ i ] , "characterLevel" , null ) );
                ComUser.GetOwnerChara( i ).Exp = int.Parse( NetUtil.GetJsonString( dt1[ i ] , "expPoint" , null ) );
                ComUser.GetOwnerChara( i ).FavoriteFg = ( fav == 1 ) ? true : false;
                ComUser.AddCharaNum( );
            }
        }
        // Runs after the table is rebuilt, so equipment is matched against the new character ids.
        ComUser.SetCharaEquip();
        ComUser.OwnerCharaLoadFg = true;
    }
    protected override void DoDidError( JsonData jdata )
    {
    }
    protected override void DoDidFailure()
    {
    }
}
