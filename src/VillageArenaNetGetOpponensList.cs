/// <summary>
/// Requests the arena opponent list for a ranking event and parses the reply. DoRequest posts the
/// event ID given as args[0]. DoDidSuccess resets the list, reads the combo fields, then builds up
/// to USER_LIST_MAX ComSortUnitData entries from "battleList", filling per-position weapon,
/// character and skill arrays from each entry's "unitList". GetComboRestTime and IsComboTime later
/// read the stored comboEndDt string against the clock. The error and failure handlers are empty,
/// so results from an earlier success stay in place.
/// </summary>
public class VillageArenaNetGetOpponensList : NetBase
{
	//--result--
	const int 	USER_LIST_MAX		= 50;

	//--request--
	const string REQ_PARAM_01	 	= "rankEventId";//ランキングシーズンID

	private 	int 	m_ListNum = 0;

	private ComSortUnitData[] m_List	= null;

	/// <summary>
	/// The combo fields are only overwritten when a lookup in DoDidSuccess succeeds; otherwise they
	/// keep their earlier values.
	/// </summary>
	private int				m_ComboNum 				= 0;
	private string		 	m_ComboEndDt			= string.Empty;
	private int				m_ComboRate				= 0;

	/// <summary>
	/// 各要素の取得
	/// </summary>
	public ComSortUnitData[] List
	{
		get { return m_List; }
		set { m_List = value; }
	}

	//一覧の最大数
	public int ListNum
	{
		get { return m_ListNum; }
		set { m_ListNum = value; }
	}

	public int ComboNum { get{ return m_ComboNum; } }

	public string ComboEndDt { get{ return m_ComboEndDt; } }
	
	public int ComboRate { get{ return m_ComboRate; } }

	//-------------------------------------------------------------
	/// <summary>
	/// 通信の要求
	/// </summary>
	/// <param name="args">Arguments.</param>
	protected override void DoRequest(params System.Object[] args)
	{
		//----------------------
		//   通信用情報作成
		//----------------------
		SetAction(HttpAdrData.GetCommonUrl() + "Arena/getArenaBattleList");

		// The cast unboxes, so args[0] must be a boxed int; a long or other type throws.
		AddParam(REQ_PARAM_01, (int)args[0]);
	}

	/// <summary>
	/// 通信成功時の処理
	/// </summary>
	/// <param name="jdata">Jdata.</param>
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		LitJson.JsonData jdataUserDataList;

		//----------------------
		//   結果情報作成
		//----------------------
		int value			= -1;
		long value_long		= -1;
		string value_str	= null;

		//--result--
		int listNum	= USER_LIST_MAX;

		//ランキング取得
		m_List		= null;
		m_ListNum 	= 0;

		//--
		//連勝数
		if ( NetUtil.GetJsonParamInt(jdata, "combo", out value, 0) == true )
		{
			m_ComboNum = value;
		}
		//連勝数の有効期限
		if ( NetUtil.GetJsonParamString(jdata, "comboEndDt", out value_str, string.Empty) == true )
		{
			m_ComboEndDt = value_str;
		}

		//戦力急増プール額
		if ( NetUtil.GetJsonParamInt(jdata, "comboRate", out value, 0) == true )
		{
			m_ComboRate = value;
		}
		//----
		//一覧
		jdataUserDataList = NetUtil.GetJsonArray(jdata, "battleList");
		if ( jdataUserDataList != null )
		{
			if ( jdataUserDataList.Count >= 1 )
			{
				if ( jdataUserDataList.Count < USER_LIST_MAX )
				{
					listNum = jdataUserDataList.Count;
				}

				m_List = new ComSortUnitData[listNum];

				//--一覧取得--
				for ( int i = 0; i < listNum; i ++ )
				{
					m_List[i] = new ComSortUnitData();
					m_List[i].Clear();
					m_List[i].InitPersonUserNo(-1, i);

					// Each field is copied only when its lookup succeeds; otherwise it keeps what
					// Clear and InitPersonUserNo left.
					if ( NetUtil.GetJsonParamInt(   jdataUserDataList[i], "userArenaBattleId", out value, -1) == true )
					{
						m_List[i].m_PersonArenaOpponensId = value;
					}
					if ( NetUtil.GetJsonParamLong(  jdataUserDataList[i], "userId", out value_long, -1) == true )
					{
						m_List[i].m_PersonUserId = value_long;
					}
					if ( NetUtil.GetJsonParamString(jdataUserDataList[i], "playerName", out value_str, string.Empty) == true )
					{
						m_List[i].m_PersonUserName = value_str;
					}
					if ( NetUtil.GetJsonParamString(jdataUserDataList[i], "unionName", out value_str, string.Empty) == true )
					{
						m_List[i].m_PersonUserUnionName = value_str;
					}
					if ( NetUtil.GetJsonParamInt(jdataUserDataList[i], "rank", out value, -1) == true )
					{
						m_List[i].m_PersonArenaRank = value;
					}
					if ( NetUtil.GetJsonParamInt(jdataUserDataList[i], "rankPoint", out value, -1) == true )
					{
						m_List[i].m_PersonArenaRankPoint = value;
					}
					if ( NetUtil.GetJsonParamInt(jdataUserDataList[i], "category", out value, -1) == true )
					{
						m_List[i].m_PersonArenaCategory = value;
					}
					if ( NetUtil.GetJsonParamInt(jdataUserDataList[i], "leaderCorpsPosition", out value, -1) == true )
					{
						m_List[i].m_PersonArenaLeaderPos = value;
					}
					if ( NetUtil.GetJsonParamInt(jdataUserDataList[i], "supportForce", out value, -1) == true )
					{
						m_List[i].m_PersonArenaSupportForce = value;
					}

					//--
					//////部隊毎のデータ
					if( NetUtil.ChkJsonArray(jdataUserDataList[i], "unitList") == true )
					{
						LitJson.JsonData jdataUnitArray = NetUtil.GetJsonArray( jdataUserDataList[i], "unitList" );
						for( int j = 0; j < jdataUnitArray.Count; j++ )
						{
							// Units whose corpsPosition lookup fails keep pos at -1 and are
							// skipped. pos directly indexes every per-position array below.
							int pos = -1;
							if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "corpsPosition", out value, -1) == true )
							{
								pos = value;
							}

							if ( pos != -1 )
							{
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "mWeaponId", out value, -1) == true )
								{
									m_List[i].m_PersonArenaWepMasterId[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "weaponRank", out value, -1) == true )
								{
									m_List[i].m_PersonArenaWepRank[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "weaponLevelMax", out value, -1) == true )
								{
									m_List[i].m_PersonArenaWepLvMax[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "weaponLevel", out value, -1) == true )
								{
									m_List[i].m_PersonArenaWepLv[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "weaponTotalExp", out value, -1) == true )
								{
									m_List[i].m_PersonArenaWepExp[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "mCharacterId", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSolMasterId[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "charaLevel", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSolLv[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "characterTotalExp", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSolExp[pos] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "pSkill1Id", out value, -1) == true )
								{
									// The second index of the skill arrays is the skill slot:
									// pSkill1 goes to 0, pSkill2 to 1 and pSkill3 to 2.
									m_List[i].m_PersonArenaSkillId[pos,0] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "pSkill1Level", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSkillLv[pos,0] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "pSkill2Id", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSkillId[pos,1] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "pSkill2Level", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSkillLv[pos,1] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "pSkill3Id", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSkillId[pos,2] = value;
								}
								if ( NetUtil.GetJsonParamInt(jdataUnitArray[j], "pSkill3Level", out value, -1) == true )
								{
									m_List[i].m_PersonArenaSkillLv[pos,2] = value;
								}
							}
						}
					}

					// Incremented once per built entry, so after the loop ListNum equals the array
					// length.
					m_ListNum ++;
	            }
			}
		}
	}

	/// <summary>
	/// 通信失敗時の処理
	/// </summary>
	/// <param name="jdata">Jdata.</param>
	protected override void DoDidError(LitJson.JsonData jdata)
	{
	}

	/// <summary>
	/// 通信自体失敗した時の処理
	/// </summary>
	protected override void DoDidFailure()
	{
	}

	/// <summary>
	/// JSONから取得した連勝期間の残り時間の取得
	/// </summary>
	/// <returns></returns>
	public string GetComboRestTime()
	{
		// An empty string means no combo end time has been received; then an empty string is
		// returned.
		if( m_ComboEndDt != string.Empty )
		{
			long endDateTime;
			endDateTime = UtilClock.ConvDateTime (m_ComboEndDt, 0);
			
			string restTime = ComRestDateTime.GetDateTimeToRestDateTime3( endDateTime, -1 );
			return restTime;
		}
		return string.Empty;
	}

	/// <summary>
	/// 連勝しているか
	/// </summary>
	/// <returns></returns>
	public bool IsComboTime()
	{
		if( m_ComboEndDt != string.Empty )
		{
			// Compares the server clock with the converted end time; an end time equal to now
			// counts as ended.
			long nowDateTime	= ComUpdate.Instance.GetServerClockLong();
			long endDateTime	= UtilClock.ConvDateTime (m_ComboEndDt,0);
			if( endDateTime > nowDateTime )
			{
				return true;
			}
		}
		return false;
	}
}
