/*
 * Enters a room on a chosen team and line, then refreshes the parent's room owner, start time and
 * team lists from the response. The caller passes a boxed long room id, then boxed int team and
 * line values. On success both team lists are cleared and refilled the same way as for a room-info
 * fetch, except that the local user's position is not passed to SetRoomInfoData here.
 */
using System;
using LitJson;


/**
 * ルームに入場する
 */
public class VillageBtlFreeUnionNetReqRoomEntry : NetBase
{
	private VillageBtlFreeUnionMain		m_Parent;
      
	public VillageBtlFreeUnionNetReqRoomEntry(VillageBtlFreeUnionMain parent)
	{
		m_Parent = parent;
	}
	protected override void DoRequest( params object [] args )
	{
		SetAction(HttpAdrData.GetCommonUrl() + "roomUnionBattle/entryRoom");
		
		AddParam("userId", ComUser.UserId.ToString());
		// The unboxing casts need exactly a boxed long, then two boxed ints; other numeric types
		// throw.
		AddParam("roomId", ((long)args[0]).ToString());
		AddParam("team", ((int)args[1]).ToString());
		AddParam("line", ((int)args[2]).ToString());
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		m_Parent.RoomUserId = long.Parse(NetUtil.GetJsonString(jdata, "userId", null));
		m_Parent.BtlDateTime = UtilClock.ConvDateTime(NetUtil.GetJsonString(jdata, "startDt", null), 0);



		// 入場リストの指定
		VillageBtlFreeUnionUserList userList;
		JsonData entryData = NetUtil.GetJsonArray(jdata, "entryData");
		JsonData userData;
		int arrayCount;	



		// The team lists are emptied so that only this response's entries remain.
		for(arrayCount = 0; arrayCount < 2; arrayCount++){
			m_Parent.GetUserList(arrayCount).SetClear();
		}
		
		if(entryData != null && 0 < entryData.Count){
			for( int i = 0; i < entryData.Count; i++ ){
				
				arrayCount = int.Parse(NetUtil.GetJsonString(entryData[i], "team", null));
					
				// The "team" value picks the list directly.
				userList = m_Parent.GetUserList(arrayCount);
					
				userData = NetUtil.GetJsonArray(entryData[i], "userData");
					
				if(userData != null){
					for(int j = 0; j < userData.Count; j++){
						userList.m_UserId[j] = long.Parse(NetUtil.GetJsonString(userData[j], "userId", null));
						userList.m_UserName[j] = NetUtil.GetJsonString(userData[j], "userName", null);
						userList.m_Rane[j] = int.Parse(NetUtil.GetJsonString(userData[j], "line", null));
						userList.m_Depth[j] = int.Parse(NetUtil.GetJsonString(userData[j], "detail", null));
					}
				}
			}
		}
	}
	
	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
