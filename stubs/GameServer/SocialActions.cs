// A plain stand-in for the game's server: mail, unions and their board, achievements, player info and friends.
// Users see each other: a mail lands in the other's inbox, a friend request in the other's list, a union and its board are
// shared. Achievements come from the small master below and the user's own deeds.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	public partial class User
	{
		public string Profile = "";
		public List<Mail> Inbox = new List<Mail>();
		public List<Mail> Outbox = new List<Mail>();
		public List<long> Friends = new List<long>();
		public List<long> FriendRequests = new List<long>();			// sent, not yet answered
		public Dictionary<string, int> Deeds = new Dictionary<string, int>();	// what the achievements count
		public List<int> AchieveRewards = new List<int>();				// achievements whose reward was taken
	}

	public partial class State
	{
		public long NextSocialId = 1;
		public List<Union> Unions = new List<Union>();
	}

	// One side's copy of a mail: the inbox's (UserId the sender, 0 the game's management) or the outbox's (UserId the receiver).
	public class Mail
	{
		public long Id, UserId;
		public string Body = "", SendDt;
		public bool Opened, Favorite, PresentTaken;
		public List<Present> Presents = new List<Present>();
	}

	// A reward: kind as eItemKind (0 item, 3 magic stone, 4 material, 5 funds), the item id, the count.
	public class Present
	{
		public int Kind, Value, Count;
	}

	public class Union
	{
		public long Id;
		public string Name = "", InviteText = "", Message = "";
		public long Emblem;
		public bool AutoJoin;
		public List<long> Members = new List<long>();				// the first is the leader
		public List<long> Applies = new List<long>();
		public List<BoardThread> Threads = new List<BoardThread>();
	}

	public class BoardThread
	{
		public long Id, UserId;
		public string Name = "";
		public int NextSeq = 1;
		public List<BoardComment> Comments = new List<BoardComment>();
	}

	public class BoardComment
	{
		public long Seq, UserId;
		public string Text = "", Dt;
	}

	static partial class Actions
	{
		const int MEMBER_MAX = 30, FRIEND_MAX = 30;

		// The achievement master: id, folder, the deed it counts and how many, its reward (kind, id, count), name and text.
		class Achieve
		{
			public int Id, Folder, Target, Kind, Value, Count;
			public string Deed, Name, Content;
		}

		static readonly string[] ACHIEVE_FOLDERS = { "", "Friends and mail", "Union" };
		static readonly Achieve[] ACHIEVES =
		{
			new Achieve { Id = 1, Folder = 1, Deed = "mail", Target = 1, Kind = 5, Count = 500, Name = "First mail", Content = "Send a mail to a player" },
			new Achieve { Id = 2, Folder = 1, Deed = "friend", Target = 1, Kind = 4, Count = 300, Name = "A friend", Content = "Make a friend" },
			new Achieve { Id = 3, Folder = 2, Deed = "union", Target = 1, Kind = 5, Count = 1000, Name = "Union member", Content = "Found or join a union" },
			new Achieve { Id = 4, Folder = 2, Deed = "post", Target = 1, Kind = 4, Count = 500, Name = "Board talk", Content = "Write on your union's board" },
		};

		static readonly Dictionary<string, Handler> s_SocialActions = new Dictionary<string, Handler>
		{
			// Mail and presents (MailNet*).
			{ "Mail/getUnreadMailCount", (q, r) => r["unreadMailCount"] = Me(q).Inbox.FindAll(m => !m.Opened).Count.ToString() },
			{ "Mail/getReceiveMailList", (q, r) => r["mailList"] = MailList(Me(q).Inbox, true) },
			{ "Mail/getSendMailList", (q, r) => r["mailList"] = MailList(Me(q).Outbox, false) },
			{ "Mail/setMailOpened", (q, r) => { foreach (Mail m in Mails(Me(q).Inbox, q, "recvMailId")) m.Opened = true; } },
			{ "Mail/getMailReward", MailReward },
			{ "Mail/setMailFavorite", (q, r) => { User u = Me(q); foreach (Mail m in Mails(Str(q, "mode") == "1" ? u.Outbox : u.Inbox, q, "mailId")) m.Favorite = Str(q, "favorite") == "1"; } },
			{ "Mail/setMailDeleted", MailDelete },
			{ "Mail/sendMail", SendMail },
			// Unions (MakeUnionNet*, UnionNet*).
			{ "union/getMyUnionInfo", (q, r) => { Union n = UnionOf(Me(q)); r["unionId"] = (n != null ? n.Id : -1).ToString(); } },
			{ "union/getUnionList", UnionList },
			{ "union/createUnion", CreateUnion },
			{ "union/applyUnion", ApplyUnion },
			{ "union/applyCancel", (q, r) => { if (!UnionById(q).Applies.Remove(Me(q).UserId)) throw new Fail(-20906, "There is no application to this union."); } },
			{ "union/getMyApplyList", MyApplyList },
			{ "union/getUnionDetail", UnionDetail },
			{ "union/getUnionMemberList", UnionMemberList },
			{ "union/editUnion", EditUnion },
			{ "union/editUnionMessage", (q, r) => Led(q).Message = Str(q, "unionMessage") ?? "" },
			{ "union/setPosition", SetPosition },
			{ "union/expulsion", Expulsion },
			{ "union/dropout", Dropout },
			{ "union/getUnionApplyList", UnionApplyList },
			{ "union/applyAccept", ApplyAccept },
			// The union's board (BbsNet*).
			{ "unionBoard/getBoardThreadList", ThreadList },
			{ "unionBoard/registBoardThread", RegistThread },
			{ "unionBoard/deleteBoardThread", DeleteThread },
			{ "unionBoard/getBoardCommentList", CommentList },
			{ "unionBoard/registBoardComment", RegistComment },
			{ "unionBoard/deleteBoardComment", DeleteComment },
			// Achievements (VillageAchieveNet*).
			{ "Achieve/getAchieveFolderList", (q, r) => r["achieveList"] = AchieveGroups(Me(q)) },
			{ "Achieve/getAchieveFolderDtlList", AchieveFolder },
			{ "Achieve/getAchieveReward", AchieveReward },
			// Player info and friends (UserInfoNet*, FriendSearchNet*, VillageInfoNetFriendList, ComNetReqFriend*).
			{ "user/getUserData", UserData },
			{ "user/editUserName", EditUserName },
			{ "user/editUserProfile", (q, r) => Me(q).Profile = Str(q, "profile") ?? "" },
			{ "user/searchFriend", SearchFriend },
			{ "Friend/getFriendList", (q, r) => { User u = Me(q); r["friendList"] = Players(u.Friends.ConvertAll<User>(Find)); } },
			{ "Friend/getSendFriendRequestList", (q, r) => { User u = Me(q); r["requestList"] = Players(u.FriendRequests.ConvertAll<User>(Find)); } },
			{ "Friend/getReceiveFriendRequestList", (q, r) => { User u = Me(q); r["requestList"] = Players(s_State.Users.FindAll(x => x.FriendRequests.Contains(u.UserId))); } },
			{ "Friend/friendRequest", FriendRequest },
			{ "Friend/friendRequestApproval", FriendApproval },
			{ "Friend/releaseFriend", ReleaseFriend },
		};

		// Login/createGameData: the game's welcome mail, with its present.
		static partial void NewMailbox(User u)
		{
			Mail m = new Mail { Id = s_State.NextSocialId++, Body = "Welcome to the village!\nA present for your start.", SendDt = Now.ToString(CLOCK) };
			m.Presents.Add(new Present { Kind = 5, Count = 1000 });
			u.Inbox.Add(m);
		}

		static User Find(long id)
		{
			return s_State.Users.Find(x => x.UserId == id);
		}

		static User Target(JsonData q, string key)
		{
			User t = Find(long.Parse(Need(q, key)));
			if (t == null || !t.Started) throw new Fail(-20300, "There is no such player.");
			return t;
		}

		// The ids of a list parameter (AddParamAllay sends an array; a single value also counts).
		static List<long> Ids(JsonData q, string key)
		{
			List<long> ids = new List<long>();
			if (!q.IsObject || !q.ContainsKey(key) || q[key] == null) return ids;
			if (q[key].IsArray) { for (int i = 0; i < q[key].Count; i++) ids.Add(long.Parse(q[key][i].ToString())); }
			else ids.Add(long.Parse(q[key].ToString()));
			return ids;
		}

		static List<Mail> Mails(List<Mail> box, JsonData q, string key)
		{
			List<long> ids = Ids(q, key);
			return box.FindAll(m => ids.Contains(m.Id));
		}

		static void Count(User u, string deed)
		{
			int n;
			u.Deeds.TryGetValue(deed, out n);
			u.Deeds[deed] = n + 1;
		}

		static string Day(User u)
		{
			DateTime d;
			return DateTime.TryParseExact(u.LastLoginDate ?? "", "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out d) ? d.ToString(CLOCK) : Now.ToString(CLOCK);
		}

		static JsonData Rewards(List<Present> presents)
		{
			JsonData list = Arr();
			foreach (Present p in presents)
			{
				JsonData j = new JsonData();
				j["rewardKind"] = p.Kind.ToString();
				j["rewardValue"] = p.Value.ToString();
				j["rewardCount"] = p.Count.ToString();
				list.Add(j);
			}
			return list;
		}

		// A present joins the user's funds, material or magic stones (the item kinds wait for the user's item list).
		static void Give(User u, List<Present> presents)
		{
			foreach (Present p in presents)
			{
				if (p.Kind == 5) u.Funds += p.Count;
				else if (p.Kind == 4) u.Material += p.Count;
				else if (p.Kind == 3) u.MagicStone += p.Count;
				else throw new Fail(-20705, "This present can not be received.");
			}
		}

		// ---- Mail ----

		static JsonData MailList(List<Mail> box, bool inbox)
		{
			JsonData list = Arr();
			foreach (Mail m in box)
			{
				User other = Find(m.UserId);
				string p = inbox ? "send" : "recv";
				JsonData j = new JsonData();
				j[inbox ? "receiveMailId" : "sendMailId"] = m.Id.ToString();
				j[p + "UserId"] = m.UserId.ToString();
				j[p + "UserOpenId"] = m.UserId.ToString();
				j[p + "UserName"] = other != null ? other.Name : "";
				j["opened"] = m.Opened || !inbox ? "1" : "0";
				j["favorite"] = m.Favorite ? "1" : "0";
				j["sendDt"] = m.SendDt;
				j["itemReceived"] = m.Presents.Count == 0 ? "0" : m.PresentTaken ? "1" : "2";		// none, received, waiting
				j["rewardList"] = Rewards(m.Presents);
				j["bodyType"] = "0";
				j["body"] = m.Body;
				list.Add(j);
			}
			return list;
		}

		static void MailReward(JsonData q, JsonData r)
		{
			User u = Me(q);
			List<Mail> mails = Mails(u.Inbox, q, "recvMailId").FindAll(m => m.Presents.Count > 0 && !m.PresentTaken);
			if (mails.Count == 0) throw new Fail(-20705, "There is no present to receive.");
			foreach (Mail m in mails)
			{
				Give(u, m.Presents);
				m.PresentTaken = m.Opened = true;
			}
		}

		static void MailDelete(JsonData q, JsonData r)
		{
			User u = Me(q);
			List<Mail> box = Str(q, "mode") == "1" ? u.Outbox : u.Inbox;
			List<Mail> mails = Mails(box, q, "mailId");
			if (mails.Exists(m => m.Favorite)) throw new Fail(-20701, "A protected mail can not be deleted.");
			foreach (Mail m in mails) box.Remove(m);
		}

		static void SendMail(JsonData q, JsonData r)
		{
			User u = Me(q), t = Target(q, "targetUserId");
			string body = (Str(q, "body") ?? "").Trim();
			if (body.Length == 0) throw new Fail(-20703, "The mail has no text.");
			string now = Now.ToString(CLOCK);
			t.Inbox.Add(new Mail { Id = s_State.NextSocialId++, UserId = u.UserId, Body = body, SendDt = now });
			u.Outbox.Add(new Mail { Id = s_State.NextSocialId++, UserId = t.UserId, Body = body, SendDt = now, Opened = true });
			Count(u, "mail");
		}

		// ---- Unions ----

		static Union UnionOf(User u)
		{
			return s_State.Unions.Find(n => n.Members.Contains(u.UserId));
		}

		static Union UnionById(JsonData q)
		{
			long id = long.Parse(Need(q, "unionId"));
			Union n = s_State.Unions.Find(x => x.Id == id);
			if (n == null) throw new Fail(-20902, "There is no such union.");
			return n;
		}

		// The union of the request, of which the user must be a member.
		static Union Mine(JsonData q, out User u)
		{
			u = Me(q);
			Union n = UnionById(q);
			if (!n.Members.Contains(u.UserId)) throw new Fail(-20920, "You are not a member of this union.");
			return n;
		}

		static Union Led(JsonData q)
		{
			User u;
			Union n = Mine(q, out u);
			if (n.Members[0] != u.UserId) throw new Fail(-20911, "Only the union's leader can do this.");
			return n;
		}

		static string Text(JsonData q, string key)
		{
			string s = (Str(q, key) ?? "").Trim(' ', '\u3000');
			return s;
		}

		static JsonData UnionRow(Union n)
		{
			JsonData j = new JsonData();
			j["unionId"] = n.Id.ToString();
			j["name"] = n.Name;
			j["memberNum"] = n.Members.Count.ToString();
			j["memberMax"] = MEMBER_MAX.ToString();
			j["emblem"] = n.Emblem.ToString();
			j["inviteText"] = n.InviteText;
			j["autoJoinFlg"] = n.AutoJoin ? "1" : "0";
			return j;
		}

		static void UnionList(JsonData q, JsonData r)
		{
			Me(q);
			string name = Str(q, "unionSearchType") == "2" ? Str(q, "unionName") ?? "" : "";
			JsonData list = Arr();
			foreach (Union n in s_State.Unions.FindAll(x => x.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)) list.Add(UnionRow(n));
			if (list.Count == 0) throw new Fail(-20902, "No union was found.");
			r["unionList"] = list;
		}

		static void CreateUnion(JsonData q, JsonData r)
		{
			User u = Me(q);
			string name = Text(q, "name");
			if (UnionOf(u) != null) throw new Fail(-20911, "You are already in a union.");
			if (name.Length == 0) throw new Fail(-20901, "The union needs a name.");
			if (s_State.Unions.Exists(n => n.Name == name)) throw new Fail(-20901, "A union of this name exists.");
			Union created = new Union { Id = s_State.NextSocialId++, Name = name, InviteText = Text(q, "inviteText"), Emblem = long.Parse(Str(q, "emblem") ?? "0"), AutoJoin = Str(q, "autoJoinFlg") == "1" };
			created.Members.Add(u.UserId);
			s_State.Unions.Add(created);
			Join(u, created);
		}

		// The user becomes a member: other applications end, the deed counts.
		static void Join(User u, Union n)
		{
			foreach (Union x in s_State.Unions) x.Applies.Remove(u.UserId);
			if (!n.Members.Contains(u.UserId)) n.Members.Add(u.UserId);
			Count(u, "union");
		}

		static void ApplyUnion(JsonData q, JsonData r)
		{
			User u = Me(q);
			Union n = UnionById(q);
			if (UnionOf(u) != null) throw new Fail(-20905, "You are already in a union.");
			if (n.Applies.Contains(u.UserId)) throw new Fail(-20921, "You have applied to this union already.");
			if (n.Members.Count >= MEMBER_MAX) throw new Fail(-20907, "This union is full.");
			if (n.AutoJoin) Join(u, n); else n.Applies.Add(u.UserId);
			r["autoJoinFlg"] = n.AutoJoin ? "1" : "0";
		}

		static void MyApplyList(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			foreach (Union n in s_State.Unions.FindAll(x => x.Applies.Contains(u.UserId)))
			{
				JsonData j = UnionRow(n);
				j["status"] = "0";
				list.Add(j);
			}
			r["unionList"] = list;
		}

		static JsonData Member(User m, Union n)
		{
			JsonData j = new JsonData();
			j["userId"] = m.UserId.ToString();
			j["userName"] = m.Name;
			j["openId"] = m.UserId.ToString();
			j["profile"] = m.Profile;
			j["lastAccessDt"] = Day(m);
			j["lastAccessDate"] = Day(m);
			j["playerLevel"] = "1";
			j["position"] = n.Members[0] == m.UserId ? "0" : "1";
			return j;
		}

		static void UnionDetail(JsonData q, JsonData r)
		{
			Me(q);
			Union n = UnionById(q);
			r["name"] = n.Name;
			r["memberMax"] = MEMBER_MAX.ToString();
			r["inviteText"] = n.InviteText;
			r["unionMessage"] = n.Message;
			r["emblem"] = n.Emblem.ToString();
			r["autoJoinFlg"] = n.AutoJoin ? "1" : "0";
			r["newComment"] = "0";
			JsonData list = Arr();
			foreach (long id in n.Members) list.Add(Member(Find(id), n));
			r["memberList"] = list;
		}

		static void UnionMemberList(JsonData q, JsonData r)
		{
			User u = Me(q);
			Union n = UnionOf(u);
			JsonData list = Arr();
			if (n != null) foreach (long id in n.Members) if (id != u.UserId) list.Add(Member(Find(id), n));
			r["memberList"] = list;
		}

		static void EditUnion(JsonData q, JsonData r)
		{
			Union n = Led(q);
			n.InviteText = Text(q, "inviteText");
			n.Emblem = long.Parse(Str(q, "emblem") ?? n.Emblem.ToString());
			n.AutoJoin = Str(q, "autoJoinFlg") == "1";
		}

		static long MemberId(Union n, JsonData q, string key)
		{
			long id = long.Parse(Need(q, key));
			if (!n.Members.Contains(id)) throw new Fail(-20911, "This player is not a member of the union.");
			return id;
		}

		// Position 0 makes the member the leader (the leader becomes a member); any other leaves the order as it is.
		static void SetPosition(JsonData q, JsonData r)
		{
			Union n = Led(q);
			long id = MemberId(n, q, "targetUser");
			if (Str(q, "position") != "0") return;
			n.Members.Remove(id);
			n.Members.Insert(0, id);
		}

		static void Expulsion(JsonData q, JsonData r)
		{
			Union n = Led(q);
			long id = MemberId(n, q, "targetUser");
			if (id == n.Members[0]) throw new Fail(-20911, "The leader can not be expelled.");
			n.Members.Remove(id);
		}

		// A member leaves; the next member leads; the last one's union ends.
		static void Dropout(JsonData q, JsonData r)
		{
			User u;
			Union n = Mine(q, out u);
			n.Members.Remove(u.UserId);
			if (n.Members.Count == 0) s_State.Unions.Remove(n);
		}

		static void UnionApplyList(JsonData q, JsonData r)
		{
			User u;
			Union n = Mine(q, out u);
			JsonData list = Arr();
			foreach (long id in n.Applies)
			{
				User a = Find(id);
				JsonData j = new JsonData();
				j["userId"] = a.UserId.ToString();
				j["userName"] = a.Name;
				j["lastAccessDate"] = Day(a);
				list.Add(j);
			}
			r["unionList"] = list;
		}

		// accept 1 takes the applicant in, 2 refuses.
		static void ApplyAccept(JsonData q, JsonData r)
		{
			Union n = Led(q);
			User a = Target(q, "applyUser");
			if (!n.Applies.Remove(a.UserId)) throw new Fail(-20906, "There is no such application.");
			if (Str(q, "accept") != "1") return;
			if (UnionOf(a) != null) throw new Fail(-20901, "The player is in a union already.");
			if (n.Members.Count >= MEMBER_MAX) throw new Fail(-20901, "The union is full.");
			Join(a, n);
		}

		// ---- The union's board ----

		// The thread of the request, in the user's own union.
		static BoardThread ThreadOf(JsonData q, out User u, out Union n)
		{
			u = Me(q);
			n = UnionOf(u);
			long id = long.Parse(Need(q, "threadId"));
			BoardThread t = n == null ? null : n.Threads.Find(x => x.Id == id);
			if (n == null) throw new Fail(-20920, "You are not a member of a union.");
			if (t == null) throw new Fail(-20916, "This thread is gone.");
			return t;
		}

		static void ThreadList(JsonData q, JsonData r)
		{
			User u;
			Union n = Mine(q, out u);
			JsonData list = Arr();
			foreach (BoardThread t in n.Threads)
			{
				JsonData j = new JsonData();
				j["threadId"] = t.Id.ToString();
				j["threadName"] = t.Name;
				j["commentCount"] = t.Comments.Count.ToString();
				j["updateDt"] = t.Comments.Count > 0 ? t.Comments[t.Comments.Count - 1].Dt : Now.ToString(CLOCK);
				list.Add(j);
			}
			r["threadList"] = list;
		}

		static void RegistThread(JsonData q, JsonData r)
		{
			User u;
			Union n = Mine(q, out u);
			string name = Text(q, "threadName"), text = Text(q, "comment");
			if (name.Length == 0 || text.Length == 0) throw new Fail(-20919, "A thread needs a title and a text.");
			BoardThread t = new BoardThread { Id = s_State.NextSocialId++, UserId = u.UserId, Name = name };
			t.Comments.Add(new BoardComment { Seq = t.NextSeq++, UserId = u.UserId, Text = text, Dt = Now.ToString(CLOCK) });
			n.Threads.Add(t);
			Count(u, "post");
			r["threadId"] = t.Id.ToString();
		}

		static void DeleteThread(JsonData q, JsonData r)
		{
			User u;
			Union n;
			BoardThread t = ThreadOf(q, out u, out n);
			if (t.UserId != u.UserId && n.Members[0] != u.UserId) throw new Fail(-20916, "Only its writer or the leader can delete this thread.");
			n.Threads.Remove(t);
		}

		static void CommentList(JsonData q, JsonData r)
		{
			User u;
			Union n;
			BoardThread t = ThreadOf(q, out u, out n);
			bool leader = n.Members[0] == u.UserId;
			r["threadName"] = t.Name;
			r["threadCanDelete"] = t.UserId == u.UserId || leader ? "1" : "0";
			JsonData list = Arr();
			foreach (BoardComment c in t.Comments)
			{
				User w = Find(c.UserId);
				JsonData j = new JsonData();
				j["threadId"] = t.Id.ToString();
				j["threadSeq"] = c.Seq.ToString();
				j["comment"] = c.Text;
				j["writerName"] = w != null ? w.Name : "";
				j["createDt"] = c.Dt;
				j["canDelete"] = c.UserId == u.UserId || leader ? "1" : "0";
				list.Add(j);
			}
			r["commentList"] = list;
		}

		static void RegistComment(JsonData q, JsonData r)
		{
			User u;
			Union n;
			BoardThread t = ThreadOf(q, out u, out n);
			string text = Text(q, "comment");
			if (text.Length == 0) throw new Fail(-20915, "The comment has no text.");
			t.Comments.Add(new BoardComment { Seq = t.NextSeq++, UserId = u.UserId, Text = text, Dt = Now.ToString(CLOCK) });
			Count(u, "post");
		}

		static void DeleteComment(JsonData q, JsonData r)
		{
			User u;
			Union n;
			BoardThread t = ThreadOf(q, out u, out n);
			long seq = long.Parse(Need(q, "threadSeq"));
			BoardComment c = t.Comments.Find(x => x.Seq == seq);
			if (c == null || (c.UserId != u.UserId && n.Members[0] != u.UserId)) throw new Fail(-20917, "This comment can not be deleted.");
			t.Comments.Remove(c);
		}

		// ---- Achievements ----

		static int Deed(User u, Achieve a)
		{
			int n;
			u.Deeds.TryGetValue(a.Deed, out n);
			return Math.Min(n, a.Target);
		}

		// The one group (achieveKbn 1, always) with each folder's count, achieved and rewarded.
		static JsonData AchieveGroups(User u)
		{
			JsonData folders = Arr();
			int achieved = 0;
			for (int f = 1; f < ACHIEVE_FOLDERS.Length; f++)
			{
				List<Achieve> list = new List<Achieve>(Array.FindAll(ACHIEVES, a => a.Folder == f));
				int done = list.FindAll(a => Deed(u, a) >= a.Target).Count;
				achieved += done;
				JsonData j = new JsonData();
				j["folderId"] = f.ToString();
				j["folderName"] = ACHIEVE_FOLDERS[f];
				j["totalCount"] = list.Count.ToString();
				j["achieveCount"] = done.ToString();
				j["rewardCount"] = list.FindAll(a => u.AchieveRewards.Contains(a.Id)).Count.ToString();
				folders.Add(j);
			}
			JsonData g = new JsonData();
			g["achieveKbn"] = "1";
			g["totalAchieveCount"] = achieved.ToString();
			g["achieveFolderList"] = folders;
			JsonData groups = Arr();
			groups.Add(g);
			return groups;
		}

		static void AchieveFolder(JsonData q, JsonData r)
		{
			User u = Me(q);
			int folder = int.Parse(Need(q, "folderId"));
			JsonData list = Arr();
			foreach (Achieve a in Array.FindAll(ACHIEVES, x => x.Folder == folder))
			{
				JsonData j = new JsonData();
				j["userAchieveId"] = a.Id.ToString();
				j["achieveName"] = a.Name;
				j["achieveContent"] = a.Content;
				j["startDt"] = "";
				j["endDt"] = "";
				j["targetCount"] = a.Target.ToString();
				j["qualityCount"] = Deed(u, a).ToString();
				j["achieveTarget"] = "0";
				j["achieveFlg"] = Deed(u, a) >= a.Target ? "1" : "0";
				j["rewardFlg"] = u.AchieveRewards.Contains(a.Id) ? "1" : "0";
				j["rewardList"] = Rewards(new List<Present> { new Present { Kind = a.Kind, Value = a.Value, Count = a.Count } });
				list.Add(j);
			}
			r["achieveFolderDtlList"] = list;
		}

		static void AchieveReward(JsonData q, JsonData r)
		{
			User u = Me(q);
			int id = int.Parse(Need(q, "userAchieveId"));
			Achieve a = Array.Find(ACHIEVES, x => x.Id == id);
			if (a == null || Deed(u, a) < a.Target) throw new Fail(-20300, "This achievement is not reached yet.");
			if (u.AchieveRewards.Contains(id)) throw new Fail(-20300, "This reward was received already.");
			List<Present> reward = new List<Present> { new Present { Kind = a.Kind, Value = a.Value, Count = a.Count } };
			Give(u, reward);
			u.AchieveRewards.Add(id);
			r["rewardList"] = Rewards(reward);
			r["achieveList"] = AchieveGroups(u);
		}

		// ---- Player info and friends ----

		// friendType as the info window and the search read it: 0 none, 1 the user asked the player (the search offers to
		// take it back), 2 friends.
		static int FriendType(User u, User t)
		{
			return u.Friends.Contains(t.UserId) ? 2 : u.FriendRequests.Contains(t.UserId) ? 1 : 0;
		}

		// ComNetGetUserDataAll and UserInfoNetGetUserData: the profile of targetUserId, the union, the friend state.
		static void UserData(JsonData q, JsonData r)
		{
			User u = Me(q), t = Target(q, "targetUserId");
			Union n = UnionOf(t);
			r["userName"] = t.Name;
			r["openId"] = t.UserId.ToString();
			r["profile"] = t.Profile;
			r["weaponCount"] = t.Weapons.Count.ToString();
			r["maxWeaponCount"] = t.WeaponMax.ToString();
			r["charaCount"] = t.Characters.Count.ToString();
			r["maxCharaCount"] = "50";
			r["friendCount"] = t.Friends.Count.ToString();
			r["maxFriendCount"] = FRIEND_MAX.ToString();
			r["sendReqCount"] = t.FriendRequests.Count.ToString();
			r["maxSendReqCount"] = FRIEND_MAX.ToString();
			r["rcvReqCount"] = s_State.Users.FindAll(x => x.FriendRequests.Contains(t.UserId)).Count.ToString();
			r["maxRcvReqCount"] = FRIEND_MAX.ToString();
			r["playerExpPoint"] = t.PlayerExp.ToString();
			r["lastAccessDate"] = Day(t);
			// UserData.eFriendStatus: 0 may ask, 1 friends, 4 asked by the user, 5 asked by the player.
			r["friendStatus"] = (u.Friends.Contains(t.UserId) ? 1 : u.FriendRequests.Contains(t.UserId) ? 4 : t.FriendRequests.Contains(u.UserId) ? 5 : 0).ToString();
			r["friendType"] = FriendType(u, t).ToString();
			r["material"] = Material(t);
			JsonData team = Arr();
			Corps corps = t.CorpsList.Count > t.ActiveCorps ? t.CorpsList[t.ActiveCorps] : new Corps();
			for (int i = 0; i < corps.Units.Length; i++)
			{
				JsonData unit = Unit(t, corps.Units[i]);
				if (unit == null) continue;
				unit["corpsPosition"] = i.ToString();
				team.Add(unit);
			}
			r["activeUnitList"] = team;
			r["leaderUnitData"] = Unit(t, corps.Leader) ?? Unit(t, -1);
			if (n == null) return;
			JsonData j = new JsonData();
			j["unionId"] = n.Id.ToString();
			j["unionName"] = n.Name;
			j["emblem"] = n.Emblem.ToString();
			r["unionData"] = j;
		}

		static void EditUserName(JsonData q, JsonData r)
		{
			string name = Text(q, "userName");
			if (name.Length == 0 || name.Length > 10) throw new Fail(-20918, "This name can not be used.");
			Me(q).Name = name;
		}

		static void SearchFriend(JsonData q, JsonData r)
		{
			User u = Me(q);
			long id;
			User t = long.TryParse(Need(q, "openId"), out id) ? Find(id) : null;
			if (t == null || !t.Started) throw new Fail(-21401, "No player has this id.");
			Union mine = UnionOf(u), theirs = UnionOf(t);
			r["userId"] = t.UserId.ToString();
			r["name"] = t.Name;
			r["level"] = "1";
			r["lastAccessDate"] = Day(t);
			r["unionType"] = (theirs == null ? 0 : theirs == mine ? 1 : 2).ToString();
			r["friendType"] = FriendType(u, t).ToString();
		}

		// The rows of the friend lists: each player's friends, level, union and last access.
		static JsonData Players(List<User> players)
		{
			JsonData list = Arr();
			foreach (User p in players)
			{
				if (p == null) continue;
				Union n = UnionOf(p);
				JsonData j = new JsonData();
				j["userId"] = p.UserId.ToString();
				j["userName"] = p.Name;
				j["friendCount"] = p.Friends.Count.ToString();
				j["friendMax"] = FRIEND_MAX.ToString();
				j["playerLevel"] = "1";
				foreach (KeyValuePair<string, JsonData> f in Leader(p)) j[f.Key] = f.Value;
				j["unionId"] = (n != null ? n.Id : -1).ToString();
				j["unionName"] = n != null ? n.Name : "";
				j["favorite"] = "0";
				j["noticeFlg"] = "1";
				j["lastAccessDate"] = Day(p);
				list.Add(j);
			}
			return list;
		}

		// A weapon of the user's as the lists show a unit: its master row, level, rank and its character's row; for no weapon,
		// the weapon master's first row (the panels read one).
		static JsonData Unit(User u, long weaponId)
		{
			Weapon w = u.Weapons.Find(x => x.Id == weaponId);
			Chara c = w == null ? null : u.Characters.Find(x => x.Id == w.CharaId);
			if (w == null && weaponId >= 0) return null;
			JsonData j = new JsonData();
			j["mWeaponId"] = (w != null ? w.MId : 0).ToString();
			j["weaponLevel"] = (w != null ? w.Level : 1).ToString();
			j["weaponMaxLevel"] = (w != null ? w.LevelMax : 1).ToString();
			j["weaponRank"] = (w != null ? w.Rank : 0).ToString();
			j["mCharacterId"] = c != null ? c.MId.ToString() : "";
			return j;
		}

		// The leader of the user's active corps.
		static IEnumerable<KeyValuePair<string, JsonData>> Leader(User u)
		{
			long leader = u.CorpsList.Count > u.ActiveCorps ? u.CorpsList[u.ActiveCorps].Leader : -1;
			JsonData j = Unit(u, leader) ?? Unit(u, -1);
			foreach (string key in j.Keys) yield return new KeyValuePair<string, JsonData>(key, j[key]);
		}

		// status 1 asks, 2 takes the request back.
		static void FriendRequest(JsonData q, JsonData r)
		{
			User u = Me(q), t = Target(q, "requestUserId");
			if (Str(q, "status") == "2") { u.FriendRequests.Remove(t.UserId); return; }
			if (t == u || u.Friends.Contains(t.UserId)) throw new Fail(-20822, "You are friends already.");
			if (u.FriendRequests.Contains(t.UserId) || t.FriendRequests.Contains(u.UserId)) throw new Fail(-20814, "A friend request is waiting already.");
			if (u.Friends.Count >= FRIEND_MAX) throw new Fail(-20819, "You have as many friends as you can.");
			u.FriendRequests.Add(t.UserId);
		}

		// status 1 accepts the player's request, 2 refuses it.
		static void FriendApproval(JsonData q, JsonData r)
		{
			User u = Me(q), t = Target(q, "approvalUserId");
			if (!t.FriendRequests.Remove(u.UserId)) throw new Fail(-20814, "There is no friend request from this player.");
			if (Str(q, "status") != "1") return;
			u.Friends.Add(t.UserId);
			t.Friends.Add(u.UserId);
			Count(u, "friend");
			Count(t, "friend");
		}

		static void ReleaseFriend(JsonData q, JsonData r)
		{
			User u = Me(q);
			foreach (long id in Ids(q, "releaseUserId"))
			{
				User t = Find(id);
				u.Friends.Remove(id);
				if (t != null) t.Friends.Remove(u.UserId);
			}
		}
	}
}
