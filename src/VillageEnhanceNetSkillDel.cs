/*
 * Sends a weapon skill delete request with a slot position and a use type, and on success writes
 * the returned "magicStone" count to ComUser.MagStoneRest.
 */
using LitJson;

//============================================================================
// [Tag] ネットワーク.
//============================================================================
public class VillageEnhanceNetSkillDel : NetBase
{
	//------------------------
	// メンバ変数.
	//------------------------
	VillageEnhanceMain	m_EnhMain;
	private long m_MainWeaponId = -1;

	//------------------------
	// Public
	//------------------------
	// コンストラクタ.
	public VillageEnhanceNetSkillDel( VillageEnhanceMain enh_main )
	{
		m_EnhMain = enh_main;
	}


	//------------------------
	// Protected
	//------------------------
	// リクエスト.
	protected override void DoRequest( params object[] args )
	{
		SetAction( HttpAdrData.GetCommonUrl() + "weapon/weaponSkillDelete" );

		// Both arguments are cast to int, so they must be passed as boxed ints; they are sent as
		// strings.
		AddParam( "skillPos", ((int)args[0]).ToString() );
		AddParam( "useType", ((int)args[1]).ToString() );
	}

	// リクエスト成功.
	protected override void DoDidSuccess( JsonData jdata )
	{
		string param = NetUtil.GetJsonString( jdata, "magicStone", null );
		// Overwrites the global count with the server's value instead of adjusting the current
		// one.
		ComUser.MagStoneRest = int.Parse( param );
	}
	
	// リクエストエラー. サーバから返答はあるがエラー扱い.
	protected override void DoDidError( JsonData jdata )
	{
	}

	// リクエスト失敗.
	protected override void DoDidFailure()
	{
	}
};
