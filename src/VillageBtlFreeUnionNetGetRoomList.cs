using System;
using LitJson;
/**
 * ルームリストを取得する
 */
public class VillageBtlFreeUnionNetGetRoomList : NetBase
{
	private VillageBtlFreeUnionMain		m_Parent;

	public VillageBtlFreeUnionNetGetRoomList(VillageBtlFreeUnionMain parent)
	{
		m_Parent = parent;
	}
	protected override void DoRequest( params object [] args )
	{
		SetAction(HttpAdrData.GetCommonUrl() + "roomUnionBattle/getRoomList");

		AddParam("userId", ComUser.UserId);
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		JsonData jdRoomList = NetUtil.GetJsonArray(jdata, "roomList");

		// Every slot is emptied first, so a room the server no longer lists is not kept.
		for(int i = 0; i < VillageBtlFreeUnionMain.ROOM_MAX; i++){
			m_Parent.GetRoomData(i).m_RoomId = -1;
			m_Parent.GetRoomData(i).m_UserId = -1;
			m_Parent.GetRoomData(i).m_UserName = null;
		}

		if(jdRoomList != null && 0 < jdRoomList.Count){

			// The entries are written into the parent's room slots by index.
			for(int i = 0; i < jdRoomList.Count; i++){
				m_Parent.GetRoomData(i).m_RoomId = long.Parse(NetUtil.GetJsonString(jdRoomList[i], "roomId", null));
				m_Parent.GetRoomData(i).m_UserId = long.Parse(NetUtil.GetJsonString(jdRoomList[i], "userId", null));
				m_Parent.GetRoomData(i).m_UserName = NetUtil.GetJsonString(jdRoomList[i], "userName", null);
			}
		}

		// This field is parsed even when the list is empty, and a missing value makes long.Parse
		// throw.
		m_Parent.EntryRoomId = long.Parse(NetUtil.GetJsonString(jdata, "entryRoomId", null));
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
