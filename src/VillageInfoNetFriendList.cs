/*
 * Requests one of three user lists from the server and copies the JSON reply into a fixed array of
 * NetListUserData: friends, sent friend requests or received friend requests. DoRequest chooses
 * the list type from its first argument, sets the matching endpoint URL and resets the count.
 * DoDidSuccess then uses that stored type to choose which reply key and fields to read. It clears
 * every slot and fills slots from index zero, raising the count once per element. Callers read
 * UserList together with UserListNum, and only the first UserListNum entries hold data from the
 * latest reply.
 */
using System;

using LitJson;

//================================================================================
// フレンドリスト取得通信クラス.
//================================================================================
public class VillageInfoNetFriendList : NetBase
{
	// フレンドリストタイプ
	private NetListUserData.eTYPE		m_ListType;

	// リストデータ.
	private NetListUserData[]		    m_UserList;
	/// <summary>
	/// Number of slots filled by the latest successful reply. Slots at or past this index are
	/// cleared but carry no reply data.
	/// </summary>
	private int						    m_UserListNum;

	// アクセス関数( Public ).
	public VillageInfoNetFriendList( int list_max )
	{
		// The capacity is fixed here and the array is reused for every request. It never grows to
		// fit a longer reply.
		m_UserList		= new NetListUserData[ list_max ];
		m_UserListNum	= 0;

		// Every slot is created up front, so DoDidSuccess can call Clear and assign fields on each
		// slot without null checks.
		for ( int ii = 0; ii < m_UserList.Length; ii++ ){
			m_UserList[ ii ] = new NetListUserData();
		}
	}

	// アクセス関数( Interface ).
	public NetListUserData[] UserList			{ get { return m_UserList; } }
	/// <summary>
	/// Only entries below this count are meaningful. UserList.Length is the capacity, not the
	/// number of users.
	/// </summary>
	public int UserListNum						{ get { return m_UserListNum; } }

	// リクエストを送る.
	// friend_list タイプでリクエスト送信.
	protected override void DoRequest( params object[] args )
	{
        // 代入
        m_ListType	= NetListUserData.eTYPE.FRIEND_LIST;

        // With no arguments, the friend list is requested. Otherwise args[0] is cast to eTYPE and
        // overrides that default.
        if (args.Length > 0) 
		{
			// The chosen type is kept in a field because DoDidSuccess has no other way to know
			// which reply shape to parse.
			m_ListType	= (NetListUserData.eTYPE) args[ 0 ];
		}

		// A type outside these three cases sets no action. DoDidSuccess then matches no branch, so
		// the count stays 0.
		switch ( m_ListType ){
		case NetListUserData.eTYPE.FRIEND_LIST:			SetAction( HttpAdrData.GetCommonUrl() + "Friend/getFriendList" ); break;
		case NetListUserData.eTYPE.FRIEND_REQUEST_LIST:	SetAction( HttpAdrData.GetCommonUrl() + "Friend/getSendFriendRequestList" ); break;
		case NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT:	SetAction( HttpAdrData.GetCommonUrl() + "Friend/getReceiveFriendRequestList" ); break;
		}

		// DoDidSuccess does not reset the count itself and indexes from its current value, so it
		// must start at 0 here.
		m_UserListNum	= 0;
	}

	// リクエストが成功したら呼ばれる.
	protected override void DoDidSuccess( JsonData jdata )
	{
		// リストをクリアしておく.
		for ( int ii = 0; ii < m_UserList.Length; ii++ ){
			// Every slot is cleared, not only the used ones. A shorter reply therefore leaves no
			// leftover users from a longer earlier reply.
			m_UserList[ ii ].Clear();
		}

		// データ取得.
		switch ( m_ListType ){
		case NetListUserData.eTYPE.FRIEND_LIST:			// フレンドリスト.
			{
				// If the friendList array is missing or null, nothing is filled and UserListNum
				// stays 0.
				JsonData friend_list = NetUtil.GetJsonArray( jdata, "friendList" );
				if ( friend_list != null ) {
					// Each element fills the next slot. A reply with more elements than the array
					// length indexes past the end and throws IndexOutOfRangeException.
					for( int ii = 0; ii < friend_list.Count; ii++ ){
						m_UserList[ m_UserListNum ].m_DataType		= NetListUserData.eTYPE.FRIEND_LIST;
						// long.Parse and int.Parse throw on a null or non-numeric string, so every
						// key read this way must be present and numeric in each element.
						m_UserList[ m_UserListNum ].m_UserId		= long.Parse( NetUtil.GetJsonString( friend_list[ii], "userId", null ) );
						m_UserList[ m_UserListNum ].m_UserName		= NetUtil.GetJsonString( friend_list[ii], "userName", null );
						m_UserList[ m_UserListNum ].m_FriendNum		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "friendCount", null ) );
						m_UserList[ m_UserListNum ].m_FriendMax		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "friendMax", null ) );
						m_UserList[ m_UserListNum ].m_PlayerLevels	= int.Parse( NetUtil.GetJsonString( friend_list[ii], "playerLevel", null ) );
						string buf = NetUtil.GetJsonString( friend_list[ii], "mWeaponId", null );
						// A missing or empty mWeaponId becomes -1. For example, "" gives -1 and
						// "12" gives 12.
						if ( buf != null && buf != String.Empty ){
							m_UserList[ m_UserListNum ].m_WeaponNo = int.Parse( buf );
						}else{
							m_UserList[ m_UserListNum ].m_WeaponNo = -1;
						}
						m_UserList[ m_UserListNum ].m_WeaponLevel = int.Parse( NetUtil.GetJsonString( friend_list[ii], "weaponLevel", null ) );
						// weaponRank is optional. If the key exists but is not numeric, TryParse
						// writes 0. If the key is absent, the field keeps the value left by Clear.
						if(NetUtil.ChkJsonArray(friend_list[ii], "weaponRank")) {
							int.TryParse(NetUtil.GetJsonString(friend_list[ii], "weaponRank", null), out m_UserList[m_UserListNum].m_WeaponRank);
						}

						buf = NetUtil.GetJsonString( friend_list[ii], "mCharacterId", null );
						if ( buf != null && buf != String.Empty ){
							// The same rule as the weapon: an absent or empty mCharacterId is
							// stored as -1.
							m_UserList[ m_UserListNum ].m_CharaNo = int.Parse( buf );
						}else{
							m_UserList[ m_UserListNum ].m_CharaNo = -1;
						}

						m_UserList[ m_UserListNum ].m_UnionId		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "unionId", null ) );
						m_UserList[ m_UserListNum ].m_UnionName		= NetUtil.GetJsonString( friend_list[ii], "unionName", null );
						m_UserList[ m_UserListNum ].m_Favorite		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "favorite", null ) );

						// フォロータイムを作る.
						long time = UtilClock.ConvDateTime( NetUtil.GetJsonString( friend_list[ii], "lastAccessDate", null ), 0 );
						// lastAccessDate is converted to a long by UtilClock and then formatted
						// into a display string by ComRestDateTime.
						m_UserList[ m_UserListNum ].m_TimeString	= ComRestDateTime.GetDateTimeToRestDateTime( time );

						// お知らせフラグを立てる.
						// フレンドリストからフレンドリストに遷移した場合、お知らせフラグは必ず立てる.
						m_UserList[ m_UserListNum].m_NoticeFlg	= true;

						// The count is raised only after every field of the element parses. If a
						// parse throws midway, that slot is partly written but not counted.
						m_UserListNum++;
					}
				}
			}break;
		case NetListUserData.eTYPE.FRIEND_REQUEST_LIST:	// 送信したフレンド申請リスト.
			{
				// For sent requests, playerLevel and favorite are not read, so those fields keep
				// their cleared values.
				JsonData friend_list = NetUtil.GetJsonArray( jdata, "requestList" );
				if ( friend_list != null ) {
					for( int ii = 0; ii < friend_list.Count; ii++ ){
						m_UserList[ m_UserListNum ].m_DataType		= NetListUserData.eTYPE.FRIEND_REQUEST_LIST;
						m_UserList[ m_UserListNum ].m_UserId		= long.Parse( NetUtil.GetJsonString( friend_list[ii], "userId", null ) );
						m_UserList[ m_UserListNum ].m_UserName		= NetUtil.GetJsonString( friend_list[ii], "userName", null );
						m_UserList[ m_UserListNum ].m_FriendNum		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "friendCount", null ) );
						m_UserList[ m_UserListNum ].m_FriendMax		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "friendMax", null ) );
						m_UserList[ m_UserListNum ].m_UnionId		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "unionId", null ) );
						m_UserList[ m_UserListNum ].m_UnionName		= NetUtil.GetJsonString( friend_list[ii], "unionName", null );

						// フォロータイムを作る.
						long time = UtilClock.ConvDateTime( NetUtil.GetJsonString( friend_list[ii], "lastAccessDate", null ), 0 );
						// The time string is built at this point in the branch, before the weapon
						// and character fields, unlike the friend-list branch.
						m_UserList[ m_UserListNum ].m_TimeString	= ComRestDateTime.GetDateTimeToRestDateTime( time );

						string buf = NetUtil.GetJsonString( friend_list[ii], "mWeaponId", null );
						if ( buf != null && buf != String.Empty ){
							m_UserList[ m_UserListNum ].m_WeaponNo = int.Parse( buf );
						}else{
							m_UserList[ m_UserListNum ].m_WeaponNo = -1;
						}
						m_UserList[ m_UserListNum ].m_WeaponLevel = int.Parse( NetUtil.GetJsonString( friend_list[ii], "weaponLevel", null ) );
						if(NetUtil.ChkJsonArray(friend_list[ii], "weaponRank")) {
							int.TryParse(NetUtil.GetJsonString(friend_list[ii], "weaponRank", null), out m_UserList[m_UserListNum].m_WeaponRank);
						}

						buf = NetUtil.GetJsonString( friend_list[ii], "mCharacterId", null );
						if ( buf != null && buf != String.Empty ){
							m_UserList[ m_UserListNum ].m_CharaNo = int.Parse( buf );
						}else{
							m_UserList[ m_UserListNum ].m_CharaNo = -1;
						}

						// お知らせフラグを立てる.
						// フレンドリストからフレンドリクエストリストに遷移した場合、お知らせフラグは必ず立てる.
						m_UserList[ m_UserListNum].m_NoticeFlg	= true;

						m_UserListNum++;
					}
				}
			}break;
		// Received requests also read the requestList key. Only the stored list type, written into
		// m_DataType, tells these entries apart from sent requests.
		case NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT:	// 受信したフレンド申請リスト.
			{
				// As with the other lists, a missing array leaves the count at 0.
				JsonData friend_list = NetUtil.GetJsonArray( jdata, "requestList" );
				if ( friend_list != null ) {
					for( int ii = 0; ii < friend_list.Count; ii++ ){
						m_UserList[ m_UserListNum ].m_DataType		= NetListUserData.eTYPE.FRIEND_RECEIVE_LSIT;
						m_UserList[ m_UserListNum ].m_UserId		= long.Parse( NetUtil.GetJsonString( friend_list[ii], "userId", null ) );
						m_UserList[ m_UserListNum ].m_UserName		= NetUtil.GetJsonString( friend_list[ii], "userName", null );
						m_UserList[ m_UserListNum ].m_FriendNum		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "friendCount", null ) );
						m_UserList[ m_UserListNum ].m_FriendMax		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "friendMax", null ) );
						m_UserList[ m_UserListNum ].m_UnionId		= int.Parse( NetUtil.GetJsonString( friend_list[ii], "unionId", null ) );
						m_UserList[ m_UserListNum ].m_UnionName		= NetUtil.GetJsonString( friend_list[ii], "unionName", null );

						// フォロータイムを作る.
						long time = UtilClock.ConvDateTime( NetUtil.GetJsonString( friend_list[ii], "lastAccessDate", null ), 0 );
						m_UserList[ m_UserListNum ].m_TimeString	= ComRestDateTime.GetDateTimeToRestDateTime( time );

						// 武器ナンバー
						string buf = NetUtil.GetJsonString( friend_list[ii], "mWeaponId", null );
						if ( buf != null && buf != String.Empty ){
							m_UserList[ m_UserListNum ].m_WeaponNo = int.Parse( buf );
						}else{
							m_UserList[ m_UserListNum ].m_WeaponNo = -1;
						}
						// weaponLevel is required here as well. A missing value throws even when
						// mWeaponId was empty and the weapon number was set to -1.
						m_UserList[ m_UserListNum ].m_WeaponLevel = int.Parse( NetUtil.GetJsonString( friend_list[ii], "weaponLevel", null ) );

						if(NetUtil.ChkJsonArray(friend_list[ii], "weaponRank")) {
							int.TryParse(NetUtil.GetJsonString(friend_list[ii], "weaponRank", null), out m_UserList[m_UserListNum].m_WeaponRank);
						}

						// キャラクターナンバー
						buf = NetUtil.GetJsonString( friend_list[ii], "mCharacterId", null );
						if ( buf != null && buf != String.Empty ){
							m_UserList[ m_UserListNum ].m_CharaNo = int.Parse( buf );
						}else{
							m_UserList[ m_UserListNum ].m_CharaNo = -1;
						}

						// お知らせフラグを取得
						// 1:お知らせ表示フラグが0以外の時、trueを設定。0の時はfalseを設定
						m_UserList[ m_UserListNum].m_NoticeFlg	= ( int.Parse( NetUtil.GetJsonString( friend_list[ii], "noticeFlg", null ) ) != 0 );

						// The count advances after the notice flag is set, so a slot whose
						// noticeFlg fails to parse is not counted.
						m_UserListNum++;
					}
				}
			}break;
		}
	}

	// リクエストが失敗したら呼ばれる.
	protected override void DoDidError( JsonData jdata )
	{
	}

	// リクエストが成功しても失敗しても呼ばれる.
	protected override void DoDidFailure()
	{
		// 何もしない.
	}
}
