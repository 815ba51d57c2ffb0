/*
 * Sends either a weapon level-up or a weapon skill level-up request and stores the reply in a
 * VillageEnhanceNetLevelUpData. DoRequest picks the path from the net type in its arguments and
 * records the target weapon; on the skill path it also records the weapon's level and exp and
 * sends SlotPos, so SlotPos must be set before Request. DoDidSuccess fills the received data; on
 * the skill path it reports the level and exp recorded at request time.
 */
using LitJson;

//============================================================================
//============================================================================
public class VillageEnhanceNetLevelUp : NetBase
{
	/// <summary>
	/// Any net type other than NET_TYPE_WEP takes the skill level-up path in DoRequest and
	/// DoDidSuccess.
	/// </summary>
	public const int NET_TYPE_WEP	= 0;
	public const int NET_TYPE_SKILL	= 1;

	public const int NET_SLOT_ORG	= 1;
	public const int NET_SLOT_NEW1	= 2;
	public const int NET_SLOT_NEW2	= 3;

	/// <summary>
	/// Sent as the materialType value for each material on the weapon level-up path.
	/// </summary>
	private const int TYPE_WEP	= 0;
	private const int TYPE_ITEM	= 1;

	private VillageEnhanceNetLevelUpData m_RecvData;
	private int							m_NetType;
	/// <summary>
	/// Recorded in DoRequest on the skill path so that DoDidSuccess can report level and exp, which
	/// that reply does not carry.
	/// </summary>
	private int							m_TargetWepLv;
	private int							m_TargetWepExp;

	private long m_TargetWepId = -1;
	/// <summary>
	/// Sent as "pos" only on the skill level-up path.
	/// </summary>
	private int m_SlotPos;
	public long TargetWepId
	{
		get { return m_TargetWepId; }
	}

	public VillageEnhanceNetLevelUpData RecvData
	{
		get { return m_RecvData; }
	}

	public int SlotPos
	{
		get { return m_SlotPos; }
		set { m_SlotPos = value; }
	}

	//------------------------
	// Public
	//------------------------
	// コンストラクタ.
	public VillageEnhanceNetLevelUp()
	{
		m_RecvData = new VillageEnhanceNetLevelUpData();
	}


	//------------------------
	// Protected
	//------------------------
	// リクエスト.
	protected override void DoRequest( params object[] args )
	{
		// args[0] is the boxed net type, args[1] the target unit and args[2] the material array,
		// whose null entries are skipped.
		int netType = (int)args[0];
		ComSortUnitData targetIdData = args[1] as ComSortUnitData;
		ComSortUnitData[] materialIdData = args[2] as ComSortUnitData[];

		m_NetType = netType;
		m_TargetWepId = targetIdData.DataId;
		// Clears the previous reply before the new request is built.
		m_RecvData.Clear();

		if( m_NetType == NET_TYPE_WEP )
		{
			SetAction( HttpAdrData.GetCommonUrl() + "weapon/weaponLevelUp" );
			AddParam( "baseWeaponId", m_TargetWepId );

			// Each material appends one value to each of materialId, materialType and
			// materialCount, which keeps the three arrays aligned by index. For example, a weapon
			// followed by an item with SelectNum 3 gives types [0,1] and counts [1,3]; other data
			// types add nothing.
			for( int i=0; i<materialIdData.Length; i++ )
			{
				if( materialIdData[ i ] != null )
				{
					switch( materialIdData[ i ].DataType )
					{
					case ComSortData.eDataType.WEAPON:
						AddParamAllay( "materialId", materialIdData[ i ].DataId );
						AddParamAllay( "materialType", TYPE_WEP );
						AddParamAllay( "materialCount", 1 );
						break;

					case ComSortData.eDataType.ITEM:
						AddParamAllay( "materialId", materialIdData[ i ].m_ItemMasterId );
						AddParamAllay( "materialType", TYPE_ITEM );
						AddParamAllay( "materialCount", materialIdData[ i ].SelectNum );
						break;
					}
				}
			}
		}
		else
		{
			m_TargetWepLv = targetIdData.DataLevel;
			m_TargetWepExp = targetIdData.DataOwwnerWeapon.Exp;

			SetAction( HttpAdrData.GetCommonUrl() + "/Weapon/weaponSkillLevelUp" );
			AddParam( "baseWeaponId", m_TargetWepId );
			AddParam( "pos", m_SlotPos );

			for( int i=0; i<materialIdData.Length; i++ )
			{
				if( materialIdData[ i ] != null )
				{
					ComSortData.eDataType dataType = materialIdData[ i ].DataType;
					switch( dataType )
					{
					case ComSortData.eDataType.ITEM:
						// The item's master id is repeated once per selected unit, so SelectNum 2
						// sends it twice; non-item materials are skipped.
						for( int j=0; j<materialIdData[ i ].SelectNum; j++ ){
							AddParamAllay( "materialId", materialIdData[ i ].m_ItemMasterId );
						}
						break;

					default:
						continue;
					}
				}
				else
				{
					continue;
				}
			}
		}
	}

	// リクエスト成功.
	protected override void DoDidSuccess( JsonData jdata )
	{
		if( m_NetType == NET_TYPE_WEP )
		{
			// Reply values arrive as strings and are converted with int.Parse, so each key read
			// here must hold an integer.
			string param = NetUtil.GetJsonString( jdata, "weaponLevel", null );
			m_RecvData.m_WeaponLevel = int.Parse( param );

			param = NetUtil.GetJsonString(jdata, "weaponExp", null);
			m_RecvData.m_WeaponExp = int.Parse( param );

			// 所持金.
			param = NetUtil.GetJsonString(jdata, "funds", null);
			m_RecvData.m_Funds = int.Parse( param );

			// スキル.
			m_RecvData.m_SkillDataList = new VillageEnhanceNetLevelUpData.SkillData[ 3 ];
			JsonData skillListDat = NetUtil.GetJsonObject( jdata, "skillList" );
			for( int i=0; i<m_RecvData.m_SkillDataList.Length; i++ )
			{
				m_RecvData.m_SkillDataList[ i ] = new VillageEnhanceNetLevelUpData.SkillData();
				param = NetUtil.GetJsonString( skillListDat, "skillId" + ( 1 + i ), null );
				m_RecvData.m_SkillDataList[ i ].m_Id = int.Parse( param );

				param = NetUtil.GetJsonString( skillListDat, "skillLevel" + ( 1 + i ), null );
				m_RecvData.m_SkillDataList[ i ].m_Level = int.Parse( param );
			}
		}
		else
		{
			// Level and exp come from the values recorded at request time, and funds is set to -1
			// because this reply does not provide it.
			m_RecvData.m_WeaponLevel  = m_TargetWepLv;

			m_RecvData.m_WeaponExp = m_TargetWepExp;

			// 所持金.
			m_RecvData.m_Funds = -1;

			// スキル.
			m_RecvData.m_SkillDataList = new VillageEnhanceNetLevelUpData.SkillData[ 3 ];
			JsonData skillListDat = NetUtil.GetJsonObject( jdata, "skillList" );
			for( int i=0; i<m_RecvData.m_SkillDataList.Length; i++ )
			{
				m_RecvData.m_SkillDataList[ i ] = new VillageEnhanceNetLevelUpData.SkillData();
				string param = NetUtil.GetJsonString( skillListDat, "skillId" + ( 1 + i ), null );
				m_RecvData.m_SkillDataList[ i ].m_Id = int.Parse( param );

				param = NetUtil.GetJsonString( skillListDat, "skillLevel" + ( 1 + i ), null );
				m_RecvData.m_SkillDataList[ i ].m_Level = int.Parse( param );
			}
		}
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
