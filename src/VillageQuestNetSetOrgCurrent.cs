/**
 *  @file   VillageQuestNetSetOrgCurrent.cs
 *  @brief  村クエストの「編成」機能の「編成切り替え」時の通信処理
 */

public class VillageQuestNetSetOrgCurrent:NetBase
{
    public VillageQuestNetSetOrgCurrent() : base()
	{
	}
	
	//============================================================
	//	継承：通信
	//============================================================
	protected override void DoRequest( params object[] args )
	{
        // The endpoint is the common base URL plus the path that edits the active corps number.
        SetAction( HttpAdrData.GetCommonUrl() + "corps/editActiveCorpsNo" );
        // args[0] must be a boxed int, because passing a long or null throws at this unboxing
        // cast.
        int corpsNoNow = (int)args[ 0 ];
        // The chosen formation number is sent under the key corpsNo.
        AddParam( "corpsNo", corpsNoNow );
	}
    
	/// <summary>
	/// No fields are read from the success response, so nothing is updated locally.
	/// </summary>
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
	}

	/// <summary>
	/// Error replies from the server are not handled here.
	/// </summary>
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	/// <summary>
	/// Transport failures are also left unhandled.
	/// </summary>
	protected override void DoDidFailure()
	{
	}

	//============================================================
	//	継承終り
	//============================================================

};//class VillageQuestNetSetOrgCurrent : NetBase
