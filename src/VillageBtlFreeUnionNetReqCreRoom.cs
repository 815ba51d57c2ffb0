/*
 * Asks the server to create a room whose start time is the string in args[0], and stores the
 * returned room id as the parent's EntryRoomId.
 */
using LitJson;


/**
 * ルームを作る
 */
public class VillageBtlFreeUnionNetReqCreRoom : NetBase
{
	private VillageBtlFreeUnionMain		m_Parent;
	public VillageBtlFreeUnionNetReqCreRoom(VillageBtlFreeUnionMain parent)
	{
		m_Parent = parent;
	}
	protected override void DoRequest( params object [] args )
	{
		SetAction(HttpAdrData.GetCommonUrl() + "roomUnionBattle/createRoom");
         
		AddParam("userId", ComUser.UserId);
		// The cast requires args[0] to be a string.
		AddParam("startDt", (string)args[0]);
		
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
	    m_Parent.EntryRoomId = long.Parse(NetUtil.GetJsonString(jdata, "roomId", null));
		
	}

	protected override void DoDidError(JsonData jdata)
	{

	}

	protected override void DoDidFailure()
	{
	}
}
