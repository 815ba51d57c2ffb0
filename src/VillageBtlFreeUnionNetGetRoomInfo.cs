/*
 * Fetches one room's owner, start time and entries and writes them into the parent. The caller
 * passes the room id as a boxed long in args[0]. Both team lists are cleared before sending and
 * again on success. Each entry's "team" value selects the list, and its users are written by
 * index. When the local user is found, the parent gets that team and line through SetRoomInfoData.
 */
using System;
using LitJson;


/**
 * ルーム情報を取得する
 */
public class VillageBtlFreeUnionNetGetRoomInfo : NetBase
{
	private VillageBtlFreeUnionMain		m_Parent;

	public VillageBtlFreeUnionNetGetRoomInfo(VillageBtlFreeUnionMain parent)
	{
		m_Parent = parent;
	}

	protected override void DoRequest( params object [] args )
	{
		SetAction(HttpAdrData.GetCommonUrl() + "roomUnionBattle/getRoomInfo");
		AddParam("userId", ComUser.UserId.ToString());
		// Unboxing with (long) needs args[0] to be a boxed long; a boxed int throws.
		AddParam("roomId", ((long)args[0]).ToString());
		
		for(int i = 0; i < 2; i++){
			m_Parent.GetUserList(i).SetClear();
		}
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

		// Clearing again on success means the lists hold only this response's entries.
		for(arrayCount = 0; arrayCount < 2; arrayCount++){
			m_Parent.GetUserList(arrayCount).SetClear();
		}
		
		if(entryData != null && 0 < entryData.Count){
			for( int i = 0; i < entryData.Count; i++ ){
				
				arrayCount = int.Parse(NetUtil.GetJsonString(entryData[i], "team", null));

				// The "team" value is used directly as the list index; the lists cleared above are
				// indices 0 and 1.
				userList = m_Parent.GetUserList(arrayCount);

				userData = NetUtil.GetJsonArray(entryData[i], "userData");

				if(userData != null){
					for(int j = 0; j < userData.Count; j++){
						userList.m_UserId[j] = long.Parse(NetUtil.GetJsonString(userData[j], "userId", null));
						userList.m_UserName[j] = NetUtil.GetJsonString(userData[j], "userName", null);
						userList.m_Rane[j] = int.Parse(NetUtil.GetJsonString(userData[j], "line", null));
						userList.m_Depth[j] = int.Parse(NetUtil.GetJsonString(userData[j], "detail", null));

						// Matching the local user's id records which team and line the local user
						// holds in this room.
						if(ComUser.UserId == userList.m_UserId[j]){
							m_Parent.SetRoomInfoData(arrayCount, userList.m_Rane[j]);
						}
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
