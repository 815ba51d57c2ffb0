/*
 * Searches for other users and stores up to a fixed number of results. The constructor
 * preallocates list_num UserInfo entries, which are reused between requests. DoRequest resets the
 * count and adds only the search filters that were supplied. DoDidSuccess fills entries from index
 * 0, skipping the player's own id and any users beyond capacity; optional response fields that are
 * empty or absent become -1.
 */
using System.Xml.Serialization;
using UnityEngine;
using LitJson;

public class ComNetUserList : NetBase
{
	/// <summary>
	/// One search result. WeaponNo and CharaNo start at -1, the same value the parser stores when
	/// the response leaves them blank.
	/// </summary>
	public class UserInfo
	{
		public long		UserId = -1;		//!< ユーザーID
		public string	UserName;		//!< 名前
		public int		WrathLevel;			//!< 怒りLv
		public int		UnionState;			//!< 連合機構入りフラグ 0:未所属 1:所属
		public string	UnionName;			//!< 連合機構名
		public int		WeaponNo = -1;		//!< 最大戦力武器No
		public int		CharaNo = -1;		//!< 最大戦力キャラNo
		public int		WeaponLevel;		//!< 最大戦力武器レベル
		public int		SallyCost;			//!< 出撃コスト
	}

	/// <summary>
	/// Entries are reused, so items at or past UserListNum can still hold data from an earlier
	/// search.
	/// </summary>
	private	UserInfo[]				m_UserList;
	private	int						m_UserListNum;		//!< 現在の格納数
	private	int						m_UserListMax;		//!< 格納数

	public ComNetUserList( int list_num )
	{
		m_UserList = new UserInfo[ list_num ];
		m_UserListNum = 0;
		m_UserListMax = list_num;
		
		for( int i=0; i<list_num; i++ ) {
			m_UserList[ i ] = new UserInfo();
		}
	}

	/// <summary>返されたユーザ数を返します</summary>
	public int UserListNum {
		get	{ return m_UserListNum; }
	}

	/// <summary>ユーザーリストを返します</summary>
	public UserInfo[] UserList {
		get	{ return m_UserList; }
	}

	protected override void DoRequest(params object[] args)
	{
		m_UserListNum = 0;
		SetAction(HttpAdrData.GetCommonUrl() + "user/getUserList");
		// args[0] is an int search type, sent only when non-zero. args[1] is an openId and args[2]
		// a user name, each sent only when not null.
		if ( args.Length >= 1 && args[0] != null && (int)args[0] != 0 ) {
			AddParam("playerSearchType", (int)args[0] );
		}
		if ( args.Length >= 2 && args[1] != null ) {
			AddParam("openId", (string)args[1] );
		}
		if ( args.Length >= 3 && args[2] != null ) {
			AddParam("userName", (string)args[2] );
		}
	}

	protected override void DoDidSuccess(LitJson.JsonData jdata)
	{
		LitJson.JsonData list = NetUtil.GetJsonArray(jdata, "userList");
		if ( list != null ) {
			for (int i = 0; i < list.Count; i++) {
			   long id = long.Parse(NetUtil.GetJsonString( list[i], "userId" ));
			   // The player's own id is skipped only once ComUser.UserId is known, that is, 0 or
			   // more.
			   if ( ComUser.UserId >= 0 && id == ComUser.UserId ) {
				   continue;
			   }
			   string name = NetUtil.GetJsonString( list[i], "userName" );
			   int wrathlevel = int.Parse(NetUtil.GetJsonString( list[i], "wrathLevel" ));
			   int unionstat = int.Parse(NetUtil.GetJsonString( list[i], "unionStatus" ));
			   string unionname;
			   // unionName is read only when unionStatus is 1; any other status stores an empty
			   // name.
			   if(unionstat==1)
			   {
				   unionname = NetUtil.GetJsonString( list[i], "unionName" );
			   }
			   else
			   {
				   unionname = string.Empty;
			   }
				
			   //最大戦力
			   int weapon_no;
			   int chara_no;
			   int weapon_lv;
			   string temp_string;
			   // Absent or empty fields become -1 instead of reaching int.Parse.
			   temp_string = NetUtil.GetJsonString( list[i], "mWeaponId" );
			   if ( temp_string != null && temp_string != string.Empty ) {
				   weapon_no = int.Parse(temp_string);
			   } else {
				   weapon_no = -1;
			   }

			   temp_string = NetUtil.GetJsonString( list[i], "mCharacterId" );
			   if ( temp_string != null && temp_string != string.Empty ) {
				   chara_no = int.Parse(temp_string);
			   } else {
				   chara_no = -1;
			   }

			   temp_string = NetUtil.GetJsonString( list[i], "mWeaponLevel" );
			   if ( temp_string != null && temp_string != string.Empty ) {
				   weapon_lv = int.Parse(temp_string);
			   } else {
				   weapon_lv = -1;
			   }
				

				int cost;
				temp_string = NetUtil.GetJsonString( list[i], "sallyCost" );
				if ( temp_string != null && temp_string != string.Empty ) {
					cost = int.Parse(temp_string);
				} else {
					cost = -1;
				}

				//リストに追加
			   if( m_UserListMax >= m_UserListNum+1 ) {
				   m_UserList[ m_UserListNum ].UserId			= id;
				   m_UserList[ m_UserListNum ].UserName			= name;
				   m_UserList[ m_UserListNum ].WrathLevel		= wrathlevel;
				   m_UserList[ m_UserListNum ].UnionState		= unionstat;
				   m_UserList[ m_UserListNum ].UnionName		= unionname;
				   m_UserList[ m_UserListNum ].WeaponNo			= weapon_no;
				   m_UserList[ m_UserListNum ].CharaNo			= chara_no;
				   m_UserList[ m_UserListNum ].WeaponLevel		= weapon_lv;
				   m_UserList[ m_UserListNum ].SallyCost		= cost;
				   m_UserListNum++;
			   }
			}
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
