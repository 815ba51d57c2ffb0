/*
 * Fetches the list of cleared raid quests, each with three rewards, plus two magic stone values.
 * CorpsQuestClear holds one quest, with reward arrays where index 0 is the free reward and indexes
 * 1 and 2 are buyRewardKind_1 and _2. DoDidSuccess parses each entry, resolves reward names,
 * icons, counts and rarity, sets ComUser flags, and works out m_RewardIdxList from the subdue
 * timestamp and reward numbers. VillageBtlRuinDispRewardMenu.SetRewardData uses that list as the
 * slot for each reward.
 */
using System.Collections.Generic;

public class CorpsQuestClear
{
	public long	m_FindRaidId = -1;
	public long	m_FindRaidDtlId = -1;
	public int	m_EventId = -1;
	public int	m_QuestId = -1;
	public string	m_QuestName = string.Empty;
	public int	m_BossImageId = -1;
	public int	m_Illumination;
	public int	m_Difficult;
	public long	m_FindUserId = -1;
	public string	m_FindUserName = string.Empty;
	public string	m_SubdueDate = string.Empty;
	public string	m_RewardDate = string.Empty;

	/// <summary>
	/// Sizes every reward array: index 0 is the free reward, 1 and 2 the bought ones.
	/// </summary>
	public const int REWARD_MAX = 3;

	public int		m_EventKind;

	public int[]	m_RewardKind = new int[ REWARD_MAX ];
	public int[]	m_RewardValue = new int[ REWARD_MAX ];
	public int[]	m_RewardCount = new int[ REWARD_MAX ];
	/// <summary>
	/// GetRewardNum counts entries equal to 1; IsRewardHaveOverCheck treats 0 as a box not yet
	/// opened.
	/// </summary>
	public int[]	m_RewardFlg = new int[ REWARD_MAX ];
	/// <summary>
	/// 1-based slot; SetRewardData subtracts 1 before using it.
	/// </summary>
	public int[]	m_RewardPos = new int[ REWARD_MAX ];
	/// <summary>
	/// Maps reward index to display slot. A new instance holds all zeros here until Clear sets
	/// 0,1,2 or DoDidSuccess writes an order.
	/// </summary>
	public int[]	m_RewardIdxList = new int[REWARD_MAX];

	// データベース上から取るやつ
	public string[] m_RewardName = new string[ REWARD_MAX ];
	public int[]	m_RewardImageNo = new int[ REWARD_MAX ];
	public int[]	m_RewardRare = new int[ REWARD_MAX ];

	public CorpsQuestClear()
	{
	}

	/// <summary>
	/// Besides zeroing, Clear restores m_RewardIdxList to the plain order 0,1,2.
	/// </summary>
	public void Clear()
	{
		m_FindRaidId = -1;
		m_FindRaidDtlId = -1;
		m_EventKind = 0;

		m_EventId = -1;
		m_QuestId = -1;
		m_QuestName = string.Empty;
		m_BossImageId = -1;
		m_Illumination = 0;
		m_Difficult = 0;

		m_FindUserId = -1;
		m_FindUserName = string.Empty;
		m_SubdueDate = string.Empty;
		m_RewardDate = string.Empty;

		for( int i = 0; i < REWARD_MAX; i++ )
		{
			m_RewardKind[i] = 0;
			m_RewardValue[i] = 0;
			m_RewardCount[i] = 0;
			m_RewardFlg[i] = 0;
			m_RewardPos[i] = 0;
			m_RewardIdxList[i] = i;

			m_RewardName[i] = string.Empty;
			m_RewardImageNo[i] = 0;
			m_RewardRare[i] = 0;
 		}
	}

	// 宝箱当たりリストの個数から何回開けたか
	public int GetRewardNum()
	{
		int num = 0;
		for( int i = 0; i < REWARD_MAX; i++ )
		{
			if( m_RewardFlg[i] == 1)	++num;
		}
		return num;
	}

	/// <summary>
	/// 報酬に持っていたら 999以上得られる報酬はあるかチェック用
	/// 今の所アイテムだけが所有数によって制限がかかる 
	/// 
	/// 制限があるのは下記
	///		eNetRewardKind.ITEM
	///
	///
	/// 将来的に増えてきたときの拡張用ということでbool返値の関数にしておく方が良い
	/// </summary>
	/// <returns></returns>
	public bool IsRewardHaveOverCheck()
	{
		for( int i = 0; i < REWARD_MAX ; i++ )
		{
			// 宝箱開いてない
			if( m_RewardFlg[i] == 0 )
			{
				int nowNum = 0;
				eNetRewardKind nowKind = (eNetRewardKind)m_RewardKind[i];
				switch( nowKind )
				{
				case eNetRewardKind.ITEM:
					nowNum = ComUser.GetItemNum( m_RewardValue[i] ) + m_RewardCount[i];
					if( nowNum >= 999 ) return true;
					break;
				case eNetRewardKind.WEAPON: break;
				case eNetRewardKind.CHARA: break;
				case eNetRewardKind.STONE: break;
				case eNetRewardKind.MATERIAL: break;
				case eNetRewardKind.MONEY: break;
				case eNetRewardKind.BLACK: break;
				}
			}
		}
		return false;
	}
}

public class VillageBtlRuinNetGetQuestClearList : NetBase
{
	private CorpsQuestClear[] m_RewardList = null;
	private int m_RewardListNum = 0;
	/// <summary>
	/// Filled from useMagicStone_1 and _2, with 0 passed as the fallback.
	/// </summary>
	private int m_RewardStone1 = 0;
	private int m_RewardStone2 = 0;

	//=========================================================================================
	// 公開メソッド
	//=========================================================================================
	public VillageBtlRuinNetGetQuestClearList() : base()
	{
		
	}

	public CorpsQuestClear[]	List{ get{ return m_RewardList; } }
	public int					ListNum{ get{ return m_RewardListNum; } }

	public int RewardStone1{ get { return m_RewardStone1; } }
	public int RewardStone2{ get { return m_RewardStone2; } }

	/// <summary>
	/// No parameters are added. The stone values are not reset here, so they keep the last
	/// response's values until the next success.
	/// </summary>
	protected override void DoRequest( params object[] args )
	{
		m_RewardList = null;
		m_RewardListNum = 0;
		SetAction(HttpAdrData.GetCommonUrl() + "findRaid/getFindRewardList");

	}
	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// The out parameter is written whatever the call returns, so each stone value is replaced
		// on every successful response.
		if( NetUtil.GetJsonParamInt( jdata, "useMagicStone_1", out m_RewardStone1, 0 ) );
		if( NetUtil.GetJsonParamInt( jdata, "useMagicStone_2", out m_RewardStone2, 0 ) );

		//受信処理
		LitJson.JsonData rewardList = NetUtil.GetJsonArray( jdata, "rewardList" );
		
		// そもそもクリアしてきたイベントがないといわれることも考えられる
		if( ( rewardList != null ) && ( rewardList.Count > 0 ) )
		{
			m_RewardList = new CorpsQuestClear[rewardList.Count];
			m_RewardListNum = rewardList.Count;
			for( int i = 0; i < rewardList.Count; i++ )
			{
				m_RewardList[i] = new CorpsQuestClear();
				// List returns m_RewardList, so these writes go into the entry created just above.
				List[i].m_FindRaidId = long.Parse(NetUtil.GetJsonString( rewardList[i], "findRaidId", null ));
				List[i].m_FindRaidDtlId = long.Parse(NetUtil.GetJsonString( rewardList[i], "findRaidDtlId", null ));
				List[i].m_EventKind = int.Parse(NetUtil.GetJsonString( rewardList[i], "eventKind", null ));
				List[i].m_EventId = int.Parse(NetUtil.GetJsonString( rewardList[i], "eventId", null ));
				List[i].m_QuestId = int.Parse(NetUtil.GetJsonString( rewardList[i], "questId", null ));
				List[i].m_QuestName = NetUtil.GetJsonString( rewardList[i], "questName", null );
				List[i].m_BossImageId = int.Parse(NetUtil.GetJsonString( rewardList[i], "bossImageId", null ));
				List[i].m_Illumination = int.Parse(NetUtil.GetJsonString( rewardList[i], "illumination", null ));
				List[i].m_Difficult = int.Parse(NetUtil.GetJsonString( rewardList[i], "difficulty", null ));
				List[i].m_FindUserId = long.Parse(NetUtil.GetJsonString( rewardList[i], "findUserId", null ));
				List[i].m_FindUserName = NetUtil.GetJsonString( rewardList[i], "findUserName", null );

				List[i].m_RewardKind[0] = int.Parse(NetUtil.GetJsonString( rewardList[i], "freeRewardKind", null ));
				List[i].m_RewardValue[0] = int.Parse(NetUtil.GetJsonString( rewardList[i], "freeRewardValue", null ));
				List[i].m_RewardCount[0] = int.Parse(NetUtil.GetJsonString( rewardList[i], "freeRewardCount", null ));
				List[i].m_RewardFlg[0] = int.Parse(NetUtil.GetJsonString( rewardList[i], "freeRewardFlg", null ));
				// Positions are 1-based slots for the display.
				List[i].m_RewardPos[0] = int.Parse(NetUtil.GetJsonString( rewardList[i], "freePosKind", null ));
				
				List[i].m_RewardKind[1] =  int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardKind_1", null ));
				List[i].m_RewardValue[1] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardValue_1", null ));
				List[i].m_RewardCount[1] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardCount_1", null ));
				List[i].m_RewardFlg[1] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardFlg_1", null ));
				List[i].m_RewardPos[1] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyPosKind_1", null ));

				List[i].m_RewardKind[2] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardKind_2", null ));
				List[i].m_RewardValue[2] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardValue_2", null ));
				List[i].m_RewardCount[2] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardCount_2", null ));
				List[i].m_RewardFlg[2] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyRewardFlg_2", null ));
				List[i].m_RewardPos[2] = int.Parse(NetUtil.GetJsonString( rewardList[i], "buyPosKind_2", null ));

				long num = 0;	// 討伐時刻のタイムスタンプ

				if( NetUtil.ChkJsonArray( rewardList[i], "subdueDt" ) == true ) 
				{
					// 2015-00-00 とかに丸めて表示するのでそれ用に文字を抜いておく
					List[i].m_SubdueDate = NetUtil.GetJsonString( rewardList[i], "subdueDt", null ).Substring( 2, 14 );
					// num feeds the order values below; it stays 0 when subdueDt is absent, which
					// makes all three order values 0 and gives the order 0,1,2.
					num = UtilClock.ConvDateTime( NetUtil.GetJsonString( rewardList[i], "subdueDt", null ), 0);
				}
				else
				{
					List[i].m_SubdueDate = "------";
					num = 0;
				}
				if( NetUtil.ChkJsonArray( rewardList[i], "rewardDt" ) == true ) 
				{
					List[i].m_RewardDate = NetUtil.GetJsonString( rewardList[i], "rewardDt", null );
				}
				else
				{
					List[i].m_RewardDate = "------";
				}
				// Set for every parsed entry, and the rare flag only when illumination is above 0;
				// neither flag is cleared here.
				ComUser.FindCorpsActivateFg = true;
				if (List[i].m_Illumination > 0)
				{
					ComUser.FindRareCorpsActivateFg = true;
				}

				// ここで情報を取ってくる 
				for( int j = 0; j < CorpsQuestClear.REWARD_MAX; j++ )
				{
					List[i].m_RewardName[j] = ImageIdPurser.Instance.GetRewardInfoToName( List[i].m_RewardKind[j], List[i].m_RewardValue[j] );
					List[i].m_RewardImageNo[j] = ImageIdPurser.Instance.GetRewardInfoToIconNo( List[i].m_RewardKind[j], List[i].m_RewardValue[j] );
					// Replaces the raw count with ImageIdPurser's value, so it runs after the raw
					// counts have been parsed.
					List[i].m_RewardCount[j] = ImageIdPurser.Instance.GetRewardInfoToCount( (int)m_RewardList[i].m_RewardKind[j], (int)m_RewardList[i].m_RewardCount[j] );

					List[i].m_RewardRare[j] = ImageIdPurser.Instance.GetRewardInfoToRare( m_RewardList[i].m_RewardKind[j], m_RewardList[i].m_RewardValue[j] );
				}
	
				// どれから開くか　timestamp + 報酬の種類・値・個数
				int orderA = (int)(num / ( 1 + GetEncordNum( List[i].m_RewardKind[0] + List[i].m_RewardValue[1] + List[i].m_RewardCount[2] ) ) % 10 );
				int orderB = (int)(num / ( 1 + GetEncordNum( List[i].m_RewardKind[1] + List[i].m_RewardValue[2] + List[i].m_RewardCount[0] ) ) % 10 );
				int orderC = (int)(num / ( 1 + GetEncordNum( List[i].m_RewardKind[2] + List[i].m_RewardValue[0] + List[i].m_RewardCount[1] ) ) % 10 );
				
				// The four branches cover every ordering of the three values, and each writes one
				// of the six permutations of 0,1,2. Example: A=0, B=6, C=0 take this branch with B
				// > C, giving 0,2,1.
				if( orderA <= orderB && orderA <= orderC )
				{
					List[i].m_RewardIdxList[0] = 0;
					if( orderB <= orderC ) { List[i].m_RewardIdxList[1] = 1; List[i].m_RewardIdxList[2] = 2; }
					else 		 { List[i].m_RewardIdxList[1] = 2; List[i].m_RewardIdxList[2] = 1; }
				}
				else
					if( orderA <= orderB && orderA >= orderC )
					{
						List[i].m_RewardIdxList[0] = 2; List[i].m_RewardIdxList[1] = 0; List[i].m_RewardIdxList[2] = 1;
					}
					else
						if( orderA >= orderB && orderA >= orderC )
						{
							List[i].m_RewardIdxList[2] = 0;
							if( orderB <= orderC ) { List[i].m_RewardIdxList[0] = 1; List[i].m_RewardIdxList[1] = 2; }
							else		 { List[i].m_RewardIdxList[0] = 2; List[i].m_RewardIdxList[1] = 1; }
						}
						else
							if( orderA >= orderB && orderA <= orderC )
							{
								List[i].m_RewardIdxList[0] = 1; List[i].m_RewardIdxList[1] = 0; List[i].m_RewardIdxList[2] = 2;
							}
			}
		}
	}
 
	protected override void DoDidError( LitJson.JsonData jdata )
	{
		
	}

	protected override void DoDidFailure()
	{
		
	}

	// 各桁の和の下一桁を求める
	private int GetEncordNum( int num )
	{
		int ret = 0;
		if( num < 0 ) num *= -1;
		for( ; num > 0; num /= 10 )
		{
			if( num >= 10 ) ret += num % 10;
			else ret += num;
		}
		ret %= 10;
		return ret;
	}
}
