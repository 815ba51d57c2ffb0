/*
 * Fetches one user's profile summary and writes it into a UserData object supplied by the caller.
 * DoRequest expects args[0] to be that UserData and args[1] to be a boxed long user id, which is
 * sent as targetUserId and also stored in m_UserId right away. DoDidSuccess then parses counts,
 * experience, the leader unit and the union from the response into the same object.
 */
using UnityEngine;
using System.Xml.Serialization;
using LitJson;

public class ComNetGetUserDataAll : NetBase
{
	/// <summary>
	/// Target object taken from args[0]; the response handler writes into it, so DoRequest must run
	/// before DoDidSuccess.
	/// </summary>
	private	UserData	m_UserData;
	
	public ComNetGetUserDataAll()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		m_UserData = (UserData)args[0];

		SetAction( HttpAdrData.GetCommonUrl() + "user/getUserData" );
		AddParam("targetUserId", (long)args[1]);
		m_UserData.m_UserId = (long)args[1];
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		m_UserData.m_UserName = NetUtil.GetJsonString( jdata, "userName" );
		m_UserData.m_OpenId = NetUtil.GetJsonString( jdata, "openId" );
		m_UserData.m_Profile = NetUtil.GetJsonString ( jdata, "profile" );
		m_UserData.m_WeaponNum = int.Parse(NetUtil.GetJsonString( jdata, "weaponCount" ));
		m_UserData.m_WeaponMax = int.Parse(NetUtil.GetJsonString( jdata, "maxWeaponCount" ));

		m_UserData.m_CharaNum = int.Parse(NetUtil.GetJsonString( jdata, "charaCount" ));
		m_UserData.m_CharaMax = int.Parse(NetUtil.GetJsonString( jdata, "maxCharaCount" ));
		m_UserData.m_FriendNum = int.Parse(NetUtil.GetJsonString( jdata, "friendCount" ));
		m_UserData.m_FriendMax = int.Parse(NetUtil.GetJsonString( jdata, "maxFriendCount" ));
		m_UserData.m_FriendSendNum = int.Parse(NetUtil.GetJsonString( jdata, "sendReqCount" ));
		m_UserData.m_FriendSendMax = int.Parse(NetUtil.GetJsonString( jdata, "maxSendReqCount" ));
		m_UserData.m_FriendReceiveNum = int.Parse(NetUtil.GetJsonString( jdata, "rcvReqCount" ));
		m_UserData.m_FriendReceiveMax = int.Parse(NetUtil.GetJsonString( jdata, "maxRcvReqCount" ));
		m_UserData.m_Exp = int.Parse(NetUtil.GetJsonString( jdata, "playerExpPoint" ));
		// The level is derived from the parsed experience, so this line must follow the m_Exp
		// assignment.
		m_UserData.m_UserLevel = (int)ComUser.GetExpLevelPer( m_UserData.m_Exp );
		//if it's not me, read my friend status with the opponent
		if( m_UserData.m_UserId != ComUser.UserId )
			m_UserData.m_FriendStatus = (UserData.eFriendStatus)(int.Parse(NetUtil.GetJsonString(jdata, "friendStatus")));

		//leader
		m_UserData.m_WeaponId = -1;
		// The leader fields default to -1, so a response without leaderUnitData leaves them marked
		// as unset.
		m_UserData.m_WeaponNo = -1;
		m_UserData.m_WeaponLevel = -1;

		LitJson.JsonData jd = NetUtil.GetJsonObject(jdata, "leaderUnitData");
		if( jd != null )
		{
			string weapon_no_str = NetUtil.GetJsonString( jd, "mWeaponId" );
			// An empty mWeaponId string keeps WeaponNo at -1 instead of passing the string to
			// int.Parse.
			if(weapon_no_str != string.Empty)
				m_UserData.m_WeaponNo = int.Parse(NetUtil.GetJsonString( jd, "mWeaponId" ));
			else
				m_UserData.m_WeaponNo = -1;

			m_UserData.m_WeaponLevel = int.Parse(NetUtil.GetJsonString(jd, "weaponLevel"));

			//順位
			if (NetUtil.ChkJsonArray(jd, "weaponRank")){
				// TryParse writes 0 into m_WeaponRankPoint when the text is not a number; when the
				// key check fails, the field keeps whatever value it already had.
				int.TryParse( NetUtil.GetJsonString(jd, "weaponRank"), out m_UserData.m_WeaponRankPoint );
			}
		}

		// These union defaults of -1 and an empty name stand when unionData is absent.
		m_UserData.m_UnionId = -1;
		m_UserData.m_UnionName = string.Empty;

		jd = NetUtil.GetJsonObject(jdata, "unionData");
		if( jd != null )
		{
			m_UserData.m_UnionId = long.Parse(NetUtil.GetJsonString(jd, "unionId"));
			m_UserData.m_UnionName = NetUtil.GetJsonString(jd, "unionName");
		}
	}

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}
	
	protected override void DoDidFailure()
	{
	}
}
