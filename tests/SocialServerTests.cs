using System;
using System.IO;
using System.Reflection;
using Xunit;

// The server stand-in's friend answers (stubs/GameServer/SocialActions.cs) as its HTTP loop runs them (Actions.Run), for
// two players on a state of their own: what the friend search shows of a request, and the codes the client's friend
// requests know (ISystemErrorCode: the battle result's and the search's windows).
public class SocialServerTests
{
	static readonly MethodInfo s_Run = Type.GetType("GameServer.Actions, GameServer").GetMethod("Run");

	public SocialServerTests()
	{
		string state = Path.Combine(Path.GetTempPath(), "socialserver" + Guid.NewGuid().ToString("N") + ".json");
		File.WriteAllText(state, "{\"Users\":[{\"UserId\":1001,\"Sid\":\"s1\",\"Name\":\"Ann\",\"Started\":true},{\"UserId\":1002,\"Sid\":\"s2\",\"Name\":\"Bob\",\"Started\":true}]}");
		s_Run.DeclaringType.GetMethod("Load").Invoke(null, new object[] { state });
	}

	static string Run(string action, string sid, string key, string id)
	{
		Type json = s_Run.GetParameters()[1].ParameterType;
		MethodInfo parse = Array.Find(json.Assembly.GetType("LitJson.JsonMapper").GetMethods(),
			m => m.Name == "ToObject" && !m.IsGenericMethod && m.GetParameters()[0].ParameterType == typeof(string));
		object q = parse.Invoke(null, new object[] { "{\"sid\":\"" + sid + "\",\"" + key + "\":\"" + id + "\",\"status\":\"1\"}" });
		object r = s_Run.Invoke(null, new object[] { action, q, 0, null });
		return (string)r.GetType().GetMethod("ToJson", Type.EmptyTypes).Invoke(r, null);
	}

	// The search shows the user's own request as waiting (the row offers to take it back), not the other player's.
	[Fact]
	public void FriendSearch_ShowsTheUsersOwnRequestAsWaiting()
	{
		Assert.StartsWith("{\"sc\":\"0\"", Run("Friend/friendRequest", "s1", "requestUserId", "1002"));
		Assert.Contains("\"friendType\":\"1\"", Run("user/searchFriend", "s1", "openId", "1002"));
		Assert.Contains("\"friendType\":\"0\"", Run("user/searchFriend", "s2", "openId", "1001"));
	}

	// A request to a player whose request waits, or to a friend, gets the code the client's windows take for it.
	[Fact]
	public void FriendRequest_WaitingOrFriendsAlready_AnswersTheClientsCodes()
	{
		Run("Friend/friendRequest", "s1", "requestUserId", "1002");
		Assert.StartsWith("{\"sc\":\"" + ISystemErrorCode.BattleErrorCode.FRIEND_ALREADY_REQUEST + "\"", Run("Friend/friendRequest", "s2", "requestUserId", "1001"));
		Assert.StartsWith("{\"sc\":\"0\"", Run("Friend/friendRequestApproval", "s2", "approvalUserId", "1001"));
		Assert.StartsWith("{\"sc\":\"" + ISystemErrorCode.BattleErrorCode.FRIEND_ALREADY_REGIST + "\"", Run("Friend/friendRequest", "s2", "requestUserId", "1001"));
	}
}
