/*
 * Holds shared data for the union screens: post-id constants, a static kicked flag, row types for
 * members, join applicants, friends and listed unions, and UnionWorkData, the object the displays
 * and network requests read and update. Constructing UnionWorkData clears s_IsKicked and sets
 * every m_Need_ flag true. Requests such as UnionNetUserPost raise m_Need_Info again and set
 * s_IsKicked on one error code. Members are looked up by list index, and an entry with a negative
 * user id counts as an empty slot.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class UnionTool
{
	//============================================================
	//============================================================
	public const long s_UserPostId_None = -1L;
	/// <summary>
	/// Position values as UnionNetUserPost sends them: 0 is leader, 1 is normal, and -1 means none.
	/// </summary>
	public const long s_UserPostId_Leader = 0L;
	public const long s_UserPostId_Nomal = 1L;

	//============================================================
	//============================================================
	public static bool s_IsKicked = false;
	
	//============================================================
	// リスト管理を纏めたもの.
	//============================================================
public class MemberListIetm
{
public long m_UserId = (-1L);
public long m_UserPostId = (-1L);
private string m_UserName;
public long m_LastUpdateTime = (-1L);
public long m_UserLevel = (-1L);
public long m_UserAchieveCount = (-1L);
public long m_MemberData_EventRank = (-1L);
public long m_MemberData_FindCount = (-1L);
private string m_UserComment;
public LayoutParam_WeaponAndChara m_Param_WAC;

	//========================================================
	//========================================================
public MemberListIetm()
{
	m_UserId = (-1L);
	m_UserPostId = (-1L);
	m_UserName = string.Empty;
	m_LastUpdateTime = (-1L);
	// The level starts at 1, overriding the -1 field initializer; the other numeric fields stay at
	// -1.
	m_UserLevel = 1;
	m_UserAchieveCount = (-1L);
	m_MemberData_EventRank = (-1L);
	m_MemberData_FindCount = (-1L);
	m_UserComment = string.Empty;
	m_Param_WAC = new LayoutParam_WeaponAndChara();
}

	//========================================================
	//========================================================
// ユーザー名を取得.
// a_check_myuserid が判定を行うかどうか.
// 判定を行った時はユーザー名が更新途中だとしても常に最新のユーザー名を取得できる.
public string GetUserName( bool a_check_myuserid )
{
	// With the check on, the signed-in user's own entry returns the current ComUser name instead
	// of the stored copy, so a rename shows before the list is refreshed.
	if( a_check_myuserid && (m_UserId==ComUser.UserId) )
	{
		return ComUser.UserName;
	}
	return m_UserName;
}
public void SetUserName( string a_username )
{
	m_UserName = a_username;
}

public string GetUserComment( bool a_check_myuserid )
{
	// Same rule as GetUserName, using ComUser.UserComment.
	if( a_check_myuserid && (m_UserId==ComUser.UserId) )
	{
		return ComUser.UserComment;
	}
	return m_UserComment;
}
public void SetUserComment( string a_usercomment )
{
	m_UserComment = a_usercomment;
}

}

public class ApplyWaitListItem
{
public long m_UserId = (-1L);
public string m_UserName;
public long m_LastUpdateTime = (-1L);
public LayoutParam_WeaponAndChara m_Param_WAC;
public bool m_IsFriend;

	//========================================================
	//========================================================
public ApplyWaitListItem()
{
	m_UserId = (-1L);
	m_UserName = string.Empty;
	m_LastUpdateTime = (-1L);
	m_Param_WAC = new LayoutParam_WeaponAndChara();
	
	m_IsFriend = false;
}

}

public class UserListItem
{
public long m_UserId = (-1L);

	//========================================================
	//========================================================
public UserListItem()
{

}

}

public class UnionListItem
{
/// <summary>
/// Union ids default to -2 here and in UnionWorkData, while the constructor starts the member
/// counts at 0.
/// </summary>
public long m_UnionId = (-2L);
public string m_UnionName;
public long m_MemberNum = (-1L);
public long m_MemberMax = (-1L);
public UnionEmblemParam m_UnionEmblemParam;
public string m_RecruitText;
public bool m_IsAutoJoin;

public UnionListItem()
{
	m_UnionId = (-2L);
	m_UnionName = string.Empty;
	m_MemberNum = 0;
	m_MemberMax = 0;
	m_UnionEmblemParam = new UnionEmblemParam();
	m_RecruitText = string.Empty;
	m_IsAutoJoin = false;
}

}

	//============================================================
	// ワークデータ.
	//============================================================
public class UnionWorkData : ILayoutDataWorkData
{
/// <summary>
/// Starts true like the other m_Need_ flags, and request handlers set it true again after changing
/// union state.
/// </summary>
public bool m_Need_Info;
public bool m_Need_JoinUnionRequestCheck;	// ユニオン加入申請チェック.
public bool m_Need_ApplyWaitList;	// 加入申請待ちリスト.
public bool m_Need_FriendList;	// フレンドリスト.
public long m_UnionId = (-2L);
public string m_UnionName;
public long m_MemberMax;
public List<MemberListIetm> m_MemberList;
public string m_RecruitText;
public string m_OsiraseText;
public UnionEmblemParam m_UnionEmblemParam;
public List<ApplyWaitListItem> m_ApplyWaitList;
public List<UserListItem> m_UserList_Friend;
public bool m_IsFixKickedDialog;
public bool m_IsJoinUnionRequestNow;
public bool m_IsBbsNotice;
public bool m_IsLeader;
public bool m_IsAutoJoin;
public bool m_From_MakeUnionMode;
public List<UnionListItem> m_UnionList;
public string m_UnionSearch_Name;
public bool m_UnionSearch_Request;

	//========================================================
	//========================================================
public UnionWorkData()
{
	UnionTool.s_IsKicked = false;
	
	m_Need_Info = true;
	m_Need_JoinUnionRequestCheck = true;
	m_Need_ApplyWaitList = true;
	m_Need_FriendList = true;
	m_UnionId = (-2L);
	m_UnionName = null;
	m_MemberMax = (0L);
	m_MemberList = new List<MemberListIetm>();
	m_RecruitText = string.Empty;
	m_OsiraseText = null;
	m_UnionEmblemParam = new UnionEmblemParam();
	m_ApplyWaitList = new List<ApplyWaitListItem>();
	m_UserList_Friend = new List<UserListItem>();
	m_IsFixKickedDialog = false;
	
	m_IsJoinUnionRequestNow = false;
	m_IsBbsNotice = false;
	m_IsLeader = false;
	m_IsAutoJoin = false;
	
	m_UnionList = new List<UnionListItem>();
	m_UnionSearch_Name = null;
	m_UnionSearch_Request = false;
}

	//========================================================
	// 指定位置にメンバーがいるか.
	//========================================================
public bool IsExistMember( int a_memberindex )
{
	// Returns false when the index is past the end or the slot's user id is negative, and
	// a_memberindex must not be negative. Example: with 3 entries, index 3 gives false without
	// reading the list.
	if( (m_MemberList.Count > a_memberindex) && (m_MemberList[a_memberindex].m_UserId >= 0L) )
	{
		return true;
	}
	return false;
}

	//========================================================
	// メンバーに空きがあるか.
	//========================================================
public bool IsEmptyMemberSpace()
{
	// Compares the entry count with m_MemberMax, so the constructor's max of 0 gives false.
	// Example: 5 entries with a max of 10 gives true.
	if( m_MemberList.Count < m_MemberMax )
	{
		return true;
	}
	return false;
}

	//========================================================
	// 自分のメンバー位置を取得.
	//========================================================
public int GetMyMemberIndex()
{
	for( int i = 0; i < m_MemberList.Count; i++ )
	{
		// The first entry matching ComUser.UserId wins. Entries with a negative id are skipped,
		// and -1 means the user is not in the list.
		if( (m_MemberList[i].m_UserId >= 0L) && (m_MemberList[i].m_UserId == ComUser.UserId) )
		{
			return i;
		}
	}
	return -1;
}

	//========================================================
	// リーダーのメンバー位置を取得.
	//========================================================
public int GetLeaderIndex()
{
	for( int i = 0; i < m_MemberList.Count; i++ )
	{
		// Returns the first non-empty entry whose post id is 0 (leader), or -1 when there is none.
		if( (m_MemberList[i].m_UserId >= 0L) && (m_MemberList[i].m_UserPostId == s_UserPostId_Leader) )
		{
			return i;
		}
	}
	return -1;
}

}
}
