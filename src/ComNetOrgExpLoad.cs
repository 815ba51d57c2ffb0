/*
 * Loads every saved party formation and rebuilds the organisation data in ComUser from it.
 * Formations 0 to 4 are cleared first. Only when activeNo is present is the current page set and
 * each corpsList entry walked. Each unit whose weapon is owned and has a character equipped places
 * that character at its position, and the leader position is chosen from leaderId. SetOrgAjust
 * runs once, after all formations are filled.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetOrgExpLoad : NetBase
{
	public ComNetOrgExpLoad()
	{
	}
	
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "corps/getCorpsList");
	}
	
	/// corpsList : 部隊情報(すべて）
	///corpsNo : int 編成部隊NO
	///leaderPosition : int リーダーの位置
	///leaderWeaponId : 位置
	///charaList : キャラリスト
	///unitList  : array
	///　weaponId : long 武器ID
	///　position : int 部隊での位置
	///　mWeaponId : 武器ID
	///
	///answer : {"corpsList":[
	/// {"corpsData":{"corpsNo":"1","unitList":[ {"unitData":{"weaponId":"0","position":"0","mWeaponId":"101"}}, {"unitData":{"weaponId":"-1","position":"1","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"2","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"3","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"4","mWeaponId":"-1"}} ]},"leaderId":"0" }, 
	/// {"corpsData":{"corpsNo":"2","unitList":[ {"unitData":{"weaponId":"-1","position":"0","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"1","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"2","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"3","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"4","mWeaponId":"-1"}} ]},"leaderId":"-1" }, 
	/// {"corpsData":{"corpsNo":"3","unitList":[ {"unitData":{"weaponId":"-1","position":"0","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"1","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"2","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"3","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"4","mWeaponId":"-1"}} ]},"leaderId":"-1" }, 
	/// {"corpsData":{"corpsNo":"4","unitList":[ {"unitData":{"weaponId":"-1","position":"0","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"1","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"2","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"3","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"4","mWeaponId":"-1"}} ]},"leaderId":"-1" }, 
	/// {"corpsData":{"corpsNo":"5","unitList":[ {"unitData":{"weaponId":"-1","position":"0","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"1","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"2","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"3","mWeaponId":"-1"}}, {"unitData":{"weaponId":"-1","position":"4","mWeaponId":"-1"}} ]},"leaderId":"-1" } ] }
	//
	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		for( int j=0; j< 5; j++ ){
			ComUser.GetOrgData(j).ClearAll();
		}

		// Without activeNo nothing further is parsed, so the formations stay cleared.
		if ( NetUtil.GetJsonString( jdata, "activeNo" ) != null ) {
			int activeno = int.Parse(NetUtil.GetJsonString( jdata, "activeNo" ));
			ComUser.SetOrgCurrentPage(activeno);
	
			LitJson.JsonData corpslist = NetUtil.GetJsonArray(jdata, "corpsList");

			for(int i=0; i<corpslist.Count; i++)
			{
				int no = int.Parse(NetUtil.GetJsonString( corpslist[i], "corpsNo" ));
				long leaderid = long.Parse(NetUtil.GetJsonString( corpslist[i], "leaderId" ));

				LitJson.JsonData list = NetUtil.GetJsonArray(corpslist[i], "unitList");

				// Resets the leader to position 0 before the units are scanned; it stays at 0 if
				// no unit qualifies.
				ComUser.GetOrgData(no).SetLeaderPosition(0);				//一旦ｺﾘｰﾀﾞｰ無しに設定
				for(int j=0; j < list.Count; j++)
				{
					int pos = int.Parse(NetUtil.GetJsonString( list[j], "position" ));
					long weaponid = int.Parse(NetUtil.GetJsonString( list[j], "weaponId" ));

					// A negative weaponId is skipped, as is a weapon that is not found or that
					// carries no character.
					if( weaponid >= 0 ){

						OwnerWeapon ow = ComUser.GetWeaponIdToOwnerWeapon( weaponid );

						if( ow != null && ow.EquipCharaId >= 0 ){

							ComUser.GetOrgData(no).SetCharaId( pos, ow.EquipCharaId );

							// A negative leaderId makes the first qualifying unit the leader and
							// adopts that unit's weapon id. Otherwise the unit whose weapon id
							// equals leaderId sets the position. For example, leaderId -1 with
							// units at position 0 (no character) and position 2 (equipped) puts
							// the leader at 2.
							if( leaderid < 0 ){
								leaderid = weaponid;
								ComUser.GetOrgData(no).SetLeaderPosition( pos );
							} else if ( leaderid == weaponid ) {
								ComUser.GetOrgData(no).SetLeaderPosition( pos );
							}
						}
					}

				}

			}
		
			// Called once, after every formation has been filled from the response.
			ComUser.SetOrgAjust();
		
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
