/*
 * Sends a skill grant request for a target weapon at slot SlotPos, which defaults to 1, using
 * either a weapon or an item as the material. On success it keeps the "blackDragonScale" value
 * from the reply, which is read through BlackStone.
 */
using LitJson;

//============================================================================
// [Tag] ネットワーク.
//============================================================================
public class VillageEnhanceNetSkillAdd : NetBase
{
	private int	m_Status;
	private int	m_BlackStone;
	private long m_WepId = -1;
	/// <summary>
	/// Sent as "pos" with every request; SlotPos must be set before Request, or slot 1 is used.
	/// </summary>
	private int m_pos = 1;
	//------------------------
	// アクセス
	//------------------------
	public int Status
	{
		get{ return m_Status; }
	}

	public long WepId
	{
		get{ return m_WepId; }
	}

	public int BlackStone
	{
		get{ return m_BlackStone; }
	}
	public int SlotPos
	{
		get{ return m_pos; }
		set{ m_pos =value; }
	}
	//------------------------
	// Public
	//------------------------
	// コンストラクタ.
	public VillageEnhanceNetSkillAdd()
	{
	}


	//------------------------
	// Protected
	//------------------------
	// リクエスト.
	protected override void DoRequest( params object[] args )
	{
		// args[0] is the target weapon unit and args[1] the single material unit.
		ComSortUnitData targetIdData = args[ 0 ] as ComSortUnitData;
		ComSortUnitData materialIdData = args[ 1 ] as ComSortUnitData;

		//---------------
		// パラメータ.
		//---------------
		m_Status = 0;
		// The result fields are reset first, so values from an earlier request are not read as
		// results of this one.
		m_WepId = -1;
		m_BlackStone = 0;
		m_WepId = targetIdData.m_WepOwnerId;
		SetAction( HttpAdrData.GetCommonUrl() + "weapon/weaponSkillGrant" );

		AddParam( "baseWeaponId", targetIdData.m_WepOwnerId );
		AddParam( "pos", m_pos );

		// A weapon material sends its owner id as materialWeaponId and an item sends its owner id
		// as itemId; any other data type sends no material.
		if( materialIdData.DataType == ComSortData.eDataType.WEAPON )
		{
			AddParam( "materialWeaponId", materialIdData.m_WepOwnerId);
		}
		else if( materialIdData.DataType == ComSortData.eDataType.ITEM )
		{
			AddParam( "itemId", materialIdData.m_ItemOwnerId);
		}
		else
		{
		}
	}

	// リクエスト成功.
	protected override void DoDidSuccess( JsonData jdata )
	{
		// The value is only stored here; nothing is written back to ComUser, unlike
		// VillageEnhanceNetSold.
		string param = NetUtil.GetJsonString( jdata, "blackDragonScale", null );
		m_BlackStone = int.Parse( param );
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
