/*
 * Sells weapons and applies the result to the user's totals. VillageEnhanceNetSold sends one
 * weaponId for each weapon entry. On success it builds a new VillageEnhanceNetSoldData with funds,
 * the BlackStone value and any rewards, then writes funds and BlackStone into ComUser so readers
 * such as VillageEnhanceMain.Funds see the new totals.
 */
using LitJson;

//============================================================================
//============================================================================
public class VillageEnhanceNetSoldData
{
	public int				m_Funds;						// 所持金.
	public int              m_BlackStone;

	/// <summary>
	/// Left null when the reply has no rewardList or an empty one.
	/// </summary>
	public Reward[]			m_RewardList;

	// リワード.
	public class Reward
	{
		public int		m_Kind;			// 報酬の種類.
		public int		m_Value;		// 報酬の値.
		public int		m_Count;		// 個数.
	};
};


//============================================================================
//============================================================================
public class VillageEnhanceNetSold : NetBase
{
	/// <summary>
	/// Null until the first successful reply, then replaced with a new object on every success.
	/// </summary>
	private VillageEnhanceNetSoldData		m_RecvData;


	public VillageEnhanceNetSold()
	{
	}

	public VillageEnhanceNetSoldData RecvData
	{
		get { return m_RecvData; }
	}


	protected override void DoRequest( params object[] args )
	{
		// Expects the caller to pass a ComSortUnitData[] as the whole argument list, so that array
		// itself arrives as args.
		ComSortUnitData[] idData = args as ComSortUnitData[];

		SetAction( HttpAdrData.GetCommonUrl() + "weapon/saleWeapon" );

		for( int i=0; i<idData.Length; i++ )
		{
			if( idData[ i ] != null )
			{
				// Only weapon entries are sent; item entries and null entries are skipped.
				if( idData[ i ].DataType == ComSortData.eDataType.WEAPON )
				{
					AddParamAllay( "weaponId", idData[ i ].DataId );
				}
			}
		}
	}

	protected override void DoDidSuccess( JsonData jdata )
	{
		m_RecvData = new VillageEnhanceNetSoldData();
		string param = NetUtil.GetJsonString( jdata, "funds", null );
		m_RecvData.m_Funds = int.Parse( param );

		param = NetUtil.GetJsonString( jdata, "blackDragonScale", null );
		m_RecvData.m_BlackStone = int.Parse( param );

		// 獲得リワード情報設定.
		JsonData jsonReward = NetUtil.GetJsonArray( jdata, "rewardList" );
		// Each reward's kind, value and count are parsed with int.Parse from string fields, in
		// reply order.
		if(jsonReward != null && jsonReward.Count > 0)
		{
			m_RecvData.m_RewardList	= new VillageEnhanceNetSoldData.Reward[ jsonReward.Count ];
			for(int i = 0; i < jsonReward.Count; i++)
			{
				m_RecvData.m_RewardList[i]			= new VillageEnhanceNetSoldData.Reward();
				m_RecvData.m_RewardList[i].m_Kind	= int.Parse(NetUtil.GetJsonString(jsonReward[i], "rewardKind", null));
				m_RecvData.m_RewardList[i].m_Value	= int.Parse(NetUtil.GetJsonString(jsonReward[i], "rewardValue", null));
				m_RecvData.m_RewardList[i].m_Count	= int.Parse(NetUtil.GetJsonString(jsonReward[i], "rewardCount", null));
			}
		}

		// The user's money and BlackStone totals are replaced with the server's values after
		// parsing.
		ComUser.MoneyRest			= m_RecvData.m_Funds;
		ComUser.BlackStoneRest		= m_RecvData.m_BlackStone;
	}

	protected override void DoDidError( JsonData jdata )
	{
	}
	protected override void DoDidFailure()
	{
	}
};
