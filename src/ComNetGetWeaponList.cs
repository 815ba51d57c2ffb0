/*
 * Loads weapon inventory data from the server in one of two modes. When no target user and no
 * weapon ids are given, the whole list replaces the player's weapons held in ComUser and the
 * weapons are marked as loaded. Otherwise each entry is parsed into a fresh OwnerWeapon array,
 * exposed through the OwnerWeapon property, and ComUser is left untouched. Both modes parse the
 * same fields and derive hit points, attack, defence and magic stats from master weapon
 * parameters, using each weapon's level and rank.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetGetWeaponList : NetBase
{
	//補助情報が無い場合は全武具の情報取得、指定のIDがある場合はそのIDのみを取得
	OwnerWeapon[]	m_OwnerWeapon;
	/// <summary>
	/// Weapon ids taken from args[1] onward; a non-null value switches DoDidSuccess to array mode.
	/// </summary>
	long[]			m_WeaponId;
	/// <summary>
	/// Set only for a positive target id, so any value of 0 or more here means another user's list
	/// was requested.
	/// </summary>
	long			m_UserId = -1;

	public ComNetGetWeaponList()
	{
	}

	/// <summary>
	/// Result of array mode; null after ComUser mode, or when array mode received an empty or
	/// missing list.
	/// </summary>
	public OwnerWeapon[] OwnerWeapon
	{
		get {
			return m_OwnerWeapon;
		}
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "weapon/getWeaponList");
		//取得結果初期化
		m_UserId = -1;
		m_WeaponId = null;
		m_OwnerWeapon = null;

		// args[0] is a boxed long user id and every later argument is a boxed long weapon id. For
		// example, (5L, 10L, 11L) sends targetUserId 5, sends weaponId twice and stores [10, 11].
		if( args != null ){
			int len = args.Length;
			if(len >= 1){
				long id = (long)args[0];
				// An id of 0 or less sends no targetUserId, yet any weapon ids after it still
				// select array mode.
				if( id > 0 ){
					AddParam("targetUserId", id.ToString());
					m_UserId = id;
				}
			}

			if ( len >= 2 ) {
				m_WeaponId = new long[len-1];
				for ( int i = 0; i < len-1; ++i ) {
					m_WeaponId[i] = (long)args[1+i];
					AddParamAllay( "weaponId", m_WeaponId[i].ToString() );
				}
			}
		}
	}

	/// weaponList : array weaponList
	/// id : long 武器ID 
	/// mId : int	マスタID
	/// level : int　武器レベル
	/// uCharaId : long	装備中のキャラクターID
	/// answer : {"userData":{"weaponList":[{"weaponData":{"mId":"1","id":"1","level":"3","uCharaId":"1"}}, {"weaponData":{"mId":"41","id":"1","level":"3","uCharaId":"1"}}]} }
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		int fg = 0;

		LitJson.JsonData list = NetUtil.GetJsonArray(jdata, "weaponList");

		// Another user or specific ids are requested: the results go into a new array and ComUser
		// is left as it is.
		if( m_UserId >= 0 || m_WeaponId != null )
		{
			// An empty or missing list leaves m_OwnerWeapon null rather than creating a
			// zero-length array.
			if ( list != null && list.Count > 0 ) {
				m_OwnerWeapon	= new OwnerWeapon[list.Count];
				for (fg = 0; fg < list.Count; fg++) {
					m_OwnerWeapon[ fg ] = new OwnerWeapon();
					// favorite is parsed first and turned into FavoriteFg below; only the value 1
					// counts as true.
					int temp_fg = int.Parse(NetUtil.GetJsonString( list[fg], "favorite" ));
					m_OwnerWeapon[ fg ].RankPoint = int.Parse(NetUtil.GetJsonString( list[fg], "rank" ));
					m_OwnerWeapon[ fg ].WeaponId  = long.Parse(NetUtil.GetJsonString( list[fg], "id" ));
					m_OwnerWeapon[ fg ].WeaponNo  = int.Parse(NetUtil.GetJsonString( list[fg], "mId" ));
					m_OwnerWeapon[ fg ].EquipCharaId  = long.Parse(NetUtil.GetJsonString( list[fg], "uCharaId" ));
					m_OwnerWeapon[ fg ].Level     = int.Parse(NetUtil.GetJsonString( list[fg], "level" ));
					m_OwnerWeapon[ fg ].Exp       = int.Parse(NetUtil.GetJsonString( list[fg], "exp" ));
					m_OwnerWeapon[ fg ].FavoriteFg = (temp_fg==1)? true : false;

					m_OwnerWeapon[ fg ].LevelLimit = int.Parse(NetUtil.GetJsonString( list[fg], "levelMax" ));

					// These stats are computed from the master parameters at the parsed Level and
					// RankPoint, so both of those must be assigned above these lines.
					m_OwnerWeapon[ fg ].Life		= m_OwnerWeapon[ fg ].GetParamWeapon().GetHitPoint(m_OwnerWeapon[ fg ].Level, m_OwnerWeapon[ fg ].RankPoint );
					m_OwnerWeapon[ fg ].Atk		= m_OwnerWeapon[ fg ].GetParamWeapon().GetAtk(m_OwnerWeapon[ fg ].Level, m_OwnerWeapon[ fg ].RankPoint );
					m_OwnerWeapon[ fg ].Def		= m_OwnerWeapon[ fg ].GetParamWeapon().GetDef(m_OwnerWeapon[ fg ].Level, m_OwnerWeapon[ fg ].RankPoint );
					m_OwnerWeapon[ fg ].MagAtk	= m_OwnerWeapon[ fg ].GetParamWeapon().GetMagAtk(m_OwnerWeapon[ fg ].Level, m_OwnerWeapon[ fg ].RankPoint );
					m_OwnerWeapon[ fg ].MagDef	= m_OwnerWeapon[ fg ].GetParamWeapon().GetMagDef(m_OwnerWeapon[ fg ].Level, m_OwnerWeapon[ fg ].RankPoint );

					m_OwnerWeapon[ fg ].PassSkill1_1 = int.Parse(NetUtil.GetJsonString( list[fg], "skillId1" ));
					m_OwnerWeapon[ fg ].PassSkill1_2 = int.Parse(NetUtil.GetJsonString( list[fg], "skillLevel1" ));
					m_OwnerWeapon[ fg ].PassSkill2_1 = int.Parse(NetUtil.GetJsonString( list[fg], "skillId2" ));
					m_OwnerWeapon[ fg ].PassSkill2_2 = int.Parse(NetUtil.GetJsonString( list[fg], "skillLevel2" ));
					m_OwnerWeapon[ fg ].PassSkill3_1 = int.Parse(NetUtil.GetJsonString( list[fg], "skillId3" ));
					m_OwnerWeapon[ fg ].PassSkill3_2 = int.Parse(NetUtil.GetJsonString( list[fg], "skillLevel3" ));
				}
			}

		} else {
		
			// Clears the stored weapons before slots are refilled from index 0. AddWeaponNum then
			// adds one for each parsed entry.
			ComUser.SetOwnerWeaponClear();
			if(list != null)
			{
				for(fg=0; fg<list.Count; fg++)
				{
					int temp_fg = int.Parse(NetUtil.GetJsonString( list[fg], "favorite" ));

					ComUser.GetOwnerWeapon( fg ).RankPoint	= int.Parse(NetUtil.GetJsonString( list[fg], "rank" ));
					ComUser.GetOwnerWeapon( fg ).WeaponId	= long.Parse(NetUtil.GetJsonString( list[fg], "id" ));
					ComUser.GetOwnerWeapon( fg ).WeaponNo	= int.Parse(NetUtil.GetJsonString( list[fg], "mId" ));
					ComUser.GetOwnerWeapon( fg ).EquipCharaId	= long.Parse(NetUtil.GetJsonString( list[fg], "uCharaId" ));
					ComUser.GetOwnerWeapon( fg ).Level		= int.Parse(NetUtil.GetJsonString( list[fg], "level" ));
					ComUser.GetOwnerWeapon( fg ).Exp		= int.Parse(NetUtil.GetJsonString( list[fg], "exp" ));
					// The master weapon is looked up by WeaponNo, so WeaponNo must be assigned
					// first. Its stats are then evaluated at the entry's Level and RankPoint.
					ParamWeapon pw = ParamCommon.GetWeaponFromWeaponId( ComUser.GetOwnerWeapon( fg ).WeaponNo );
					ComUser.GetOwnerWeapon( fg ).Life		= pw.GetHitPoint(ComUser.GetOwnerWeapon( fg ).Level, ComUser.GetOwnerWeapon( fg ).RankPoint );
					ComUser.GetOwnerWeapon( fg ).Atk		= pw.GetAtk(ComUser.GetOwnerWeapon( fg ).Level, ComUser.GetOwnerWeapon( fg ).RankPoint );
					ComUser.GetOwnerWeapon( fg ).Def		= pw.GetDef(ComUser.GetOwnerWeapon( fg ).Level, ComUser.GetOwnerWeapon( fg ).RankPoint );
					ComUser.GetOwnerWeapon( fg ).MagAtk		= pw.GetMagAtk(ComUser.GetOwnerWeapon( fg ).Level, ComUser.GetOwnerWeapon( fg ).RankPoint );
					ComUser.GetOwnerWeapon( fg ).MagDef		= pw.GetMagDef(ComUser.GetOwnerWeapon( fg ).Level, ComUser.GetOwnerWeapon( fg ).RankPoint );

					ComUser.GetOwnerWeapon( fg ).LevelLimit	= int.Parse(NetUtil.GetJsonString( list[fg], "levelMax" ));

					ComUser.GetOwnerWeapon( fg ).FavoriteFg = (temp_fg==1)? true : false;

					ComUser.GetOwnerWeapon( fg ).PassSkill1_1 = int.Parse(NetUtil.GetJsonString( list[fg], "skillId1" ));
					ComUser.GetOwnerWeapon( fg ).PassSkill1_2 = int.Parse(NetUtil.GetJsonString( list[fg], "skillLevel1" ));
					ComUser.GetOwnerWeapon( fg ).PassSkill2_1 = int.Parse(NetUtil.GetJsonString( list[fg], "skillId2" ));
					ComUser.GetOwnerWeapon( fg ).PassSkill2_2 = int.Parse(NetUtil.GetJsonString( list[fg], "skillLevel2" ));
					ComUser.GetOwnerWeapon( fg ).PassSkill3_1 = int.Parse(NetUtil.GetJsonString( list[fg], "skillId3" ));
					ComUser.GetOwnerWeapon( fg ).PassSkill3_2 = int.Parse(NetUtil.GetJsonString( list[fg], "skillLevel3" ));

					ComUser.AddWeaponNum(1);
				}
			}
			// The loaded flag is set even when the list is missing and no entry was parsed.
			ComUser.OwnerWeaponLoadFg = true;
		}
	}
	
	/// Err
	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}
}
