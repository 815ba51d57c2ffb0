/*
 * Sends the cancel-construction request for one facility and, on success, stores the returned work
 * points and material state. args[0] must be a boxed long facility id. The error and failure
 * handlers do nothing, so callers check the outcome themselves.
 */
using LitJson;
/*==============================================================================*/
/**		通信：サーバに「建設中断」のリクエストを送るクラス
 **/
public class VillageDevNetReqCancel : NetBase
{
	private VillageMain		m_Parent			= null;	// 親

	public VillageDevNetReqCancel( VillageMain parent )
	{
		m_Parent = parent;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction( HttpAdrData.GetCommonUrl() + "village/requestCancel" );
		AddParam( "userFacilityId", ((long)args[0]).ToString() );
	}

	protected override void DoDidSuccess( JsonData jdata )
	{
		ComUser.WorkPointRest = int.Parse( NetUtil.GetJsonString( jdata, "workPoint", null ) );

		ComNetCommon.GetMaterial( NetUtil.GetJsonObject( jdata, "material" ) );
	}

	protected override void DoDidError( JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
