/*
 * Requests the reserve unit list and converts each JSON entry into a ComSortUnitData. Each one
 * carries player, weapon, character, passive skill, reward and last-access fields, plus image
 * numbers looked up from the weapon and character ids. DoRequest only sets the
 * user/getReserveUnitList action. DoDidSuccess first clears List and ListNum, so a response with
 * no entries leaves List null and ListNum 0. Both properties also have setters, so callers can
 * replace the stored result.
 */
using System;

public class VillageQuestNetGetReserveList : NetBase
{
	private ComSortUnitData[] m_List;
	//リストの数
	private int m_ListNum;

	public VillageQuestNetGetReserveList(){}
	public ComSortUnitData[] List{
		get{return m_List;}
		set{m_List = value;}
	}
	public int ListNum{
		get{return m_ListNum;}
		set{m_ListNum = value;}
	}

	protected override void DoRequest( params System.Object[] args ) 
	{
		SetAction(HttpAdrData.GetCommonUrl() + "user/getReserveUnitList");
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		m_List = null;
		m_ListNum = 0;

		LitJson.JsonData reserveUnitList = NetUtil.GetJsonArray(jdata, "reserveUnitList");
		if( ( reserveUnitList != null ) && ( reserveUnitList.Count >= 1 ) )
		{
			// The array is sized to the entry count up front, while m_ListNum is counted up at the
			// end of each iteration. After a full loop both equal reserveUnitList.Count. If a
			// parse throws midway, ListNum counts only the finished entries and the later slots
			// stay null.
			m_List = new ComSortUnitData[reserveUnitList.Count];
			for(int i=0; i<reserveUnitList.Count; i++ )
			{
				m_List[i] = new ComSortUnitData();

				string valueStr = NetUtil.GetJsonString( reserveUnitList[i], "userId", null );
				// userId has no fallback, so long.Parse throws on a missing or non-numeric value.
				// DataId, as set by InitPersonUserNo from this id and the index, is then copied
				// into m_PersonUserId.
				long value = long.Parse( valueStr );
				m_List[i].InitPersonUserNo(value, i);
				m_List[i].m_PersonUserId = m_List[i].DataId;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "unitType", null );
				value = long.Parse(valueStr);
				m_List[i].m_PersonUserType = (int)value;

				m_List[i].m_PersonUserName = NetUtil.GetJsonString( reserveUnitList[i], "playerName", null );

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "playerLevel", null );
				value = long.Parse(valueStr);
				m_List[i].m_PersonUserLevell = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "wrathLevel", null );
				m_List[i].m_PersonWrathLevel = long.Parse(valueStr);

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "mWeaponId", null );
				// From here most fields map an empty value to -1. For example, a mWeaponId of ""
				// gives m_PersonWeaponNo -1, which later skips the weapon image lookup.
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonWeaponNo = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "weaponLevel", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonWeaponLevel = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "weaponLevelMax", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonWeaponLevelMax = (int)value;
				
				//武器ランク
				if( NetUtil.ChkJsonArray( reserveUnitList[i], "weaponRank" ) )
				{
				    // The rank is written straight into the entry's field. It is left untouched
				    // when the key is not reported, and int.TryParse sets it to 0 when the text is
				    // not a number.
				    int.TryParse( NetUtil.GetJsonString( reserveUnitList[i], "weaponRank", null) , out m_List[i].m_PersonWeaponRank );
				}

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "weaponExpPoint", null );
				// Weapon experience falls back to 0, unlike the neighbouring fields, which fall
				// back to -1.
				value = valueStr == string.Empty ? 0 : int.Parse(valueStr);
				m_List[i].m_PersonWeaponExp = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "mCharaId", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonCharaNo = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "charaLevel", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonCharaLevel = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "charaExpPoint", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonCharaExp = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "pSkill1Id", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				// The three passive skills fill slots 0 to 2 of m_PersonSkillId and
				// m_PersonSkillLevel, so both arrays need at least three elements once
				// ComSortUnitData is constructed.
				m_List[i].m_PersonSkillId[0] = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "pSkill1Level", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonSkillLevel[0] = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "pSkill2Id", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonSkillId[1] = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "pSkill2Level", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonSkillLevel[1] = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "pSkill3Id", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonSkillId[2] = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "pSkill3Level", null );
				value = valueStr == string.Empty ? -1 : int.Parse(valueStr);
				m_List[i].m_PersonSkillLevel[2] = (int)value;

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "rewardKind", null );
				// The reward fields test for null instead of an empty value, and fall back to -1
				// when GetJsonString gives null.
				if( valueStr != null ) {
					value = long.Parse(valueStr);
					m_List[i].m_PersonRewardKind = (int)value;
				}
				else {
					m_List[i].m_PersonRewardKind = -1;
				}

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "rewardValue", null );
				if( valueStr != null ) {
					value = long.Parse(valueStr);
					m_List[i].m_PersonRewardValue = (int)value;
				}
				else {
					m_List[i].m_PersonRewardValue = -1;
				}

				valueStr = NetUtil.GetJsonString( reserveUnitList[i], "rewardCount", null );
				if( valueStr != null ) {
					value = long.Parse(valueStr);
					m_List[i].m_PersonRewardCount = (int)value;
				}
				else {
					m_List[i].m_PersonRewardCount = -1;
				}

				// lastAccessDate is converted to a long time value by UtilClock.ConvDateTime, with
				// 0L passed as its fallback, and the result is handed to
				// ComRestDateTime.GetDateTimeToRestDateTime.
				long time = UtilClock.ConvDateTime( NetUtil.GetJsonString( reserveUnitList[i], "lastAccessDate", null ), 0L );
				m_List[i].m_PersonLastAccessDate = ComRestDateTime.GetDateTimeToRestDateTime(time);

				//武器の属性を取得
				m_List[ i ].m_PersonWeaponKind = ParamCommon.GetWeapon( m_List[ i ].m_PersonWeaponNo ).GetParam( 2 );
				// Kind and rarity are read with GetParam from ParamCommon's weapon entry for
				// m_PersonWeaponNo. Image numbers below are set only for ids above 0, so -1
				// fallbacks leave m_PersonWeaponImgNo and m_PersonCharaImgNo at their constructed
				// values.
				m_List[ i ].m_PersonWeaponRare = ParamCommon.GetWeapon( m_List[ i ].m_PersonWeaponNo ).GetParam( 3 );

				//武器
				if(m_List[i].m_PersonWeaponNo > 0)
					m_List[i].m_PersonWeaponImgNo = ImageIdPurser.Instance.GetSprImg2ListNo(m_List[i].m_PersonWeaponNo);

				//キャラ
				if(m_List[i].m_PersonCharaNo > 0)
					m_List[i].m_PersonCharaImgNo = ImageIdPurser.Instance.GetCharaMIDtoSoldierImgNo(m_List[i].m_PersonCharaNo);

				m_ListNum = m_ListNum + 1;
			}
		}
	}

	/// <summary>
	/// Errors and failures leave whatever the last successful response stored, since only
	/// DoDidSuccess resets the list.
	/// </summary>
	protected override void DoDidError( LitJson.JsonData jdata )
	{

	}

	protected override void DoDidFailure()
	{

	}
}
