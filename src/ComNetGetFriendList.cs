/*
 * Requests the player's friend list and turns each entry of the response's "friendList" array into
 * a UserInfo. The entries are kept in UserList, with UserListNum counting the filled slots.
 * DoRequest only sets the endpoint. DoDidSuccess replaces the array on every successful response
 * that carries the list.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetGetFriendList : NetBase
{
    /// <summary>
    /// Reallocated on each successful parse. It is null until the first one, and it is left as it
    /// was when the response has no friendList.
    /// </summary>
    private UserInfo[] m_UserList;
    /// <summary>
    /// Counts the filled slots; after a full loop it equals UserList.Length.
    /// </summary>
    private int m_UserListNum;


    public ComNetGetFriendList( )
        : base( )
    {
    }

    public UserInfo[] UserList { get { return m_UserList; } }
    public int UserListNum { get { return m_UserListNum; } }

    protected override void DoRequest( params object[] args )
    {
        SetAction( HttpAdrData.GetCommonUrl( ) + "Friend/getFriendList" );
    }

    protected override void DoDidSuccess( RequestJson.JsonData jdata )
    {
        RequestJson.JsonData json_list;
        json_list = NetUtil.GetJsonArray( jdata, "friendList" );
        if ( json_list != null ) {
            int i, json_num;
            string str;

            json_num = json_list.Count;
            // The array is sized from the entry count, so an empty list gives a zero-length array
            // and a count of 0.
            m_UserList = new UserInfo[json_num];
            m_UserListNum = 0;
            for ( i = 0; i < json_list.Count; i++ ) {
                m_UserList[m_UserListNum] = new UserInfo( );
                // Numeric fields go through Parse, so a missing or non-numeric value throws and
                // stops the loop with the array only partly filled.
                m_UserList[m_UserListNum].m_UserId = long.Parse( NetUtil.GetJsonString( json_list[i], "userId", null ) );
                m_UserList[m_UserListNum].m_UserName = NetUtil.GetJsonString( json_list[i], "userName", null );
                m_UserList[m_UserListNum].m_FriendCount = int.Parse( NetUtil.GetJsonString( json_list[i], "friendCount", null ) );
                m_UserList[m_UserListNum].m_FriendMax = int.Parse( NetUtil.GetJsonString( json_list[i], "friendMax", null ) );
                m_UserList[m_UserListNum].m_PlayerLevel = int.Parse( NetUtil.GetJsonString( json_list[i], "playerLevel", null ) );
                m_UserList[m_UserListNum].m_UnionId = int.Parse( NetUtil.GetJsonString( json_list[i], "unionId", null ) );
                m_UserList[m_UserListNum].m_UnionName = NetUtil.GetJsonString( json_list[i], "unionName", null );
                m_UserList[m_UserListNum].m_Favorite = int.Parse( NetUtil.GetJsonString( json_list[i], "favorite", null ) );
                str = NetUtil.GetJsonString( json_list[i], "mWeaponId", null );
                // Weapon and character ids are optional: a null or empty string stores -1 instead
                // of being parsed, e.g. "" gives -1 and "12" gives 12.
                if ( str != null && str != string.Empty ) {
                    m_UserList[m_UserListNum].m_WeaponNo = int.Parse( str );
                }
                else {
                    m_UserList[m_UserListNum].m_WeaponNo = -1;
                }
                str = NetUtil.GetJsonString( json_list[i], "mCharacterId", null );
                if ( str != null && str != string.Empty ) {
                    m_UserList[m_UserListNum].m_CharaNo = int.Parse( str );
                }
                else {
                    m_UserList[m_UserListNum].m_CharaNo = -1;
                }
                m_UserListNum++;
            }
        }
    }

    protected override void DoDidError( RequestJson.JsonData jdata )
    {
    }

    protected override void DoDidFailure( )
    {
    }


    /// <summary>
    /// Holds one friend entry. The constructor calls Clear, so a new instance and a cleared one
    /// hold the same values as the field initialisers.
    /// </summary>
    public class UserInfo
    {
        public long m_UserId = -1;
        public string m_UserName = string.Empty;
        public int m_FriendCount = 0;
        public int m_FriendMax = 0;
        public int m_PlayerLevel = 0;
        public int m_WeaponNo = -1;
        public int m_CharaNo = -1;
        public long m_UnionId = -1;
        public string m_UnionName = string.Empty;
        public int m_Favorite = 0;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserInfo( )
        {
            Clear( );
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void Clear( )
        {
            m_UserId = -1;
            m_UserName = string.Empty;
            m_FriendCount = 0;
            m_FriendMax = 0;
            m_PlayerLevel = 0;
            m_WeaponNo = -1;
            m_CharaNo = -1;
            m_UnionId = -1;
            m_UnionName = string.Empty;
            m_Favorite = 0;
        }
    }
}
