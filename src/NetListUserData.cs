/*
 * Holds one user's entry from a server user list, with eTYPE telling which list it came from. Ids
 * and weapon and character numbers use -1 as unset, strings start empty and counts start at zero.
 */
using System.Security.Cryptography;
using LitJson;

// ユーザー情報.
public class NetListUserData
{
	public long m_UserId		  = -1;
	public string m_UserName	  = string.Empty;
	public int m_WeaponNo		  = -1;
	public int m_CharaNo		  = -1;
	public long m_UnionId		  = -1;
	public string m_UnionName	  = string.Empty;
	public int m_FriendNum		  = 0;
	public int m_FriendMax		  = 0;
	public int m_PlayerLevels	  = 0;
	public int m_Favorite		  = 0;
	public bool m_NoticeFlg		  = false;
	public int m_WeaponLevel	  = 0;
	public int m_WeaponRank		  = 0;
	public int m_FriendType 	  = 0;
	public string m_TimeString	  = string.Empty;
	public eTYPE m_DataType		  = NetListUserData.eTYPE.NONE;
	
	public enum eTYPE
	{
		NONE = 0,
		FRIEND_LIST,
		FRIEND_REQUEST_LIST,
		FRIEND_RECEIVE_LSIT
	}

	public NetListUserData()
	{
		Clear();
	}
	/// <summary>
	/// Returns every field to those unset values, so a reused entry carries nothing from its
	/// previous user; the constructor relies on it too.
	/// </summary>
	public void Clear()
	{
		m_DataType = eTYPE.NONE;
		m_UserId = -1;
		m_UserName = string.Empty;
		m_FriendNum = 0;
		m_FriendMax = 0;
		m_PlayerLevels = 0;
		m_WeaponNo = -1;
		m_CharaNo = -1;
		m_UnionId = -1;
		m_UnionName = string.Empty;
		m_Favorite = 0;
		m_NoticeFlg = false;
		m_WeaponLevel = 0;
		m_WeaponRank = 0;
		m_TimeString = string.Empty;
		m_FriendType = 0;
	}
};
