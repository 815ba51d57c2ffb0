// A plain stand-in for the game's server: the actions the client sends (HttpAdrData's paths), answered from a small
// state of users kept in memory and, when given, in a JSON file. Numbers go out as strings, as the client reads them.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
	// A player; each area adds what it keeps of a player in its own file (partial).
	public partial class User
	{
		public long UserId;
		public string LoginId, Uuid, HashKey, DevelopPass, LoginKey, Sid;
		public string Name = "";
		public bool Started;				// game data made (Login/createGameData)
		public string CustomerCode, CustomerPass;
		public int Funds = 3000, Material = 3000, MagicStone = 0, BlackDragonScale = 0;
		public Dictionary<string, int> Items = new Dictionary<string, int>();	// item id -> count
		public long CorpsForce;
		public int LoginDays;
		public string LastLoginDate;
		public List<int> Tutorials = new List<int>();	// the tutorials still to clear, each one played on the next login; none for a new user, whose client plays them all after its new game
	}

	// Each area adds what its players share (unions, boards...) in its own file (partial).
	public partial class State
	{
		public long NextUserId = 1001;
		public long Seq = 1;
		public List<User> Users = new List<User>();
	}

	// The title, login and village-entry actions; each area's actions stand in a file of their own beside this one
	// (TitleActions.cs, MapActions.cs, ...) and join this table, taking the place of an answer of it with the same path.
	static partial class Actions
	{
		// An answer with this code and message instead of success, as the server's own errors come.
		class Fail : Exception
		{
			public readonly int Code;
			public Fail(int code, string message) : base(message) { Code = code; }
		}

		delegate void Handler(JsonData q, JsonData r);

		static readonly object s_Lock = new object();
		static State s_State = new State();
		static string s_File;
		static readonly Random s_Random = new Random();

		static readonly Dictionary<string, Handler> s_Actions = new Dictionary<string, Handler>
		{
			// Title: login (TitleNetLoginStart, TitleNetDorbetorLogin); the version, maintenance and customer code in TitleActions.cs.
			{ "Debug/login", (q, r) => LoginReply(Login(q, "loginId", null), r) },
			{ "login/LoginSp", (q, r) => LoginReply(Login(q, "uid", null), r) },
			{ "Login/loginSecret", (q, r) => LoginReply(Login(q, "loginId", Str(q, "pass")), r) },
			{ "login/loginPc", LoginPc },
			{ "login/registUserNamePc", RegistUserName },
			{ "login/RegistUserNameSp", RegistUserName },
			{ "Login/createGameData", (q, r) => NewGame(Me(q)) },
			// Village entry load (VillageMain.ContAccessAll).
			{ "system/getSystemParam", SystemParam },
			{ "userItem/getUserItemList", ItemList },
			{ "user/getTutorialList", TutorialList },
			{ "user/editTutorialData", (q, r) => { User u = Me(q); int id = int.Parse(Need(q, "tutorialId")); u.Tutorials.Remove(id); } },
			// Home screen (VillageHomeMain) and the village's polls.
			{ "Corps/changeCorpsForce", (q, r) => Me(q).CorpsForce = long.Parse(Need(q, "corpsForce")) },
			{ "LoginBonus/loginBonusCheck", (q, r) => { r["loginDays"] = Me(q).LoginDays.ToString(); r["loginBonus"] = Arr(); } },
			{ "LoginBonus/timeBonusCheck", (q, r) => Me(q) },
			{ "Review/registReview", (q, r) => Me(q) },
		};

		static Actions()
		{
			foreach (Dictionary<string, Handler> area in new[] { s_TitleActions, s_MapActions, s_WeaponActions, s_QuestActions, s_SocialActions, s_MenuActions })
			{
				foreach (KeyValuePair<string, Handler> a in area) s_Actions[a.Key] = a.Value;
			}
		}

		// Login/createGameData: what a new player has, as each area gives it.
		static void NewGame(User u)
		{
			u.Started = true;
			NewVillage(u);
			NewArmy(u);
			NewMailbox(u);
		}

		static partial void NewVillage(User u);
		static partial void NewArmy(User u);
		static partial void NewMailbox(User u);

		public static void Load(string file)
		{
			s_File = file;
			if (file != null && File.Exists(file)) s_State = JsonMapper.ToObject<State>(File.ReadAllText(file));
		}

		// The "param" object of the answer: sc, the action's fields (or em), fv, st and seq.
		public static JsonData Run(string action, JsonData q, int sc, string em)
		{
			lock (s_Lock)
			{
				JsonData r = new JsonData();
				r.SetJsonType(JsonType.Object);
				try
				{
					Handler handler;
					if (sc != 0) throw new Fail(sc, em);
					if (!s_Actions.TryGetValue(action, out handler)) throw new Fail(-21203, "unknown action: " + action);
					r["sc"] = "0";
					handler(q, r);
				}
				catch (Exception e)
				{
					Fail f = e as Fail;
					r.Clear();
					r["sc"] = (f != null ? f.Code : -5).ToString();
					r["em"] = f != null ? f.Message : e.GetType().Name + ": " + e.Message;
				}
				r["fv"] = Program.DATA_VER.ToString();
				r["st"] = DateTime.Now.ToString(CLOCK);
				// The client sends back the seq it was given plus one (NetBase.DidSuccess); the answer carries the one it sent.
				long seq;
				if (long.TryParse(Str(q, "seq"), out seq)) s_State.Seq = seq;
				r["seq"] = s_State.Seq.ToString();
				if (s_File != null) File.WriteAllText(s_File, JsonMapper.ToJson(s_State));
				return r;
			}
		}

		static string Str(JsonData q, string key)
		{
			return q.IsObject && q.ContainsKey(key) && q[key] != null ? q[key].ToString() : null;
		}

		static string Need(JsonData q, string key)
		{
			string v = Str(q, key);
			if (string.IsNullOrEmpty(v)) throw new Fail(-20300, "no " + key);
			return v;
		}

		static JsonData Arr()
		{
			JsonData a = new JsonData();
			a.SetJsonType(JsonType.Array);
			return a;
		}

		static string NewKey(int length, string chars)
		{
			char[] c = new char[length];
			for (int i = 0; i < length; i++) c[i] = chars[s_Random.Next(chars.Length)];
			return new string(c);
		}

		// The user of the session id the client sends after login.
		static User Me(JsonData q)
		{
			string sid = Str(q, "sid");
			User u = sid == null ? null : s_State.Users.Find(x => x.Sid == sid);
			if (u == null) throw new Fail(-20816, "session expired");
			return u;
		}

		// Finds the user by the login id the request names ("loginId", "uid" or "hashKey"); the first login makes the user,
		// with no name and no game data. Each login opens a new session.
		static User Login(JsonData q, string kind, string pass)
		{
			Maintenance();
			string id = Need(q, kind);
			User u = s_State.Users.Find(x => IdOf(x, kind, id));
			if (u == null)
			{
				u = new User { UserId = s_State.NextUserId++, DevelopPass = pass };
				if (kind == "uid") u.Uuid = id; else if (kind == "hashKey") u.HashKey = id; else u.LoginId = id;
				s_State.Users.Add(u);
			}
			if (pass != null && u.DevelopPass != pass) throw new Fail(-20300, "wrong password");
			u.Sid = NewKey(32, "0123456789abcdef");
			string today = DateTime.Now.ToString("yyyyMMdd");
			if (u.LastLoginDate != today) { u.LastLoginDate = today; u.LoginDays++; }
			foreach (User o in s_State.Users) if (o != u && !o.InnVisitors.Contains(u.UserId)) o.InnVisitors.Add(u.UserId);	// a visitor at each other player's inn
			return u;
		}

		// A "loginId" (debug login) may also be the user id of a user made by another login.
		static bool IdOf(User u, string kind, string id)
		{
			return kind == "uid" ? u.Uuid == id : kind == "hashKey" ? u.HashKey == id : u.LoginId == id || u.UserId.ToString() == id;
		}

		// TitleNetLoginStart: a user with a name gets userId/userName/sid; start "0" asks for Login/createGameData.
		static void LoginReply(User u, JsonData r)
		{
			r["userId"] = u.UserId.ToString();
			r["userName"] = u.Name;
			r["sid"] = u.Sid;
			r["start"] = u.Started ? "1" : "0";
			r["reviewCheck"] = "1";
			r["yKbn"] = "0";
		}

		// TitleNetDorbetorLogin: a user with no name yet gets a loginKey (a new game) to register the name with.
		static void LoginPc(JsonData q, JsonData r)
		{
			User u = Login(q, "hashKey", null);
			r["start"] = u.Started ? "1" : "0";
			if (u.Name == "")
			{
				r["loginKey"] = u.LoginKey = u.LoginKey ?? NewKey(32, "0123456789abcdef");
				return;
			}
			r["userId"] = u.UserId.ToString();
			r["userName"] = u.Name;
			r["sid"] = u.Sid;
		}

		// TitleNetRegistUserName: the user comes by loginKey (PC) or uid (phone), or by session.
		static void RegistUserName(JsonData q, JsonData r)
		{
			string key = Str(q, "loginKey"), uid = Str(q, "uid"), sid = Str(q, "sid");
			User u = s_State.Users.Find(x => (key != null && x.LoginKey == key) || (uid != null && x.Uuid == uid) || (sid != null && x.Sid == sid));
			if (u == null) throw new Fail(-20300, "unknown user");
			u.Name = Need(q, "userName");
			u.Sid = u.Sid ?? NewKey(32, "0123456789abcdef");
			r["userId"] = u.UserId.ToString();
			r["userName"] = u.Name;
			r["sid"] = u.Sid;
		}

		// ComNetGetSystemParam reads the first five without a fallback. An added bomb-dora slot's price (ParamCommon's
		// BombCreateMaxUpNeedMagStone, shown by the workshop) is the one ItemCreate/chargeBombDoraMax takes; the weapon
		// slots' raise (WeaponMaxUpNeedMagStone) likewise takes its price, up to weaponCountMax (ParamCommon's
		// WeaponAddLimit: the most slots the raise reaches, above a new player's 50, or the client offers no raise).
		const int BOMB_NEED_MAGIC_STONE = 5, WEAPON_NEED_MAGIC_STONE = 5, WEAPON_COUNT_MAX = 100;

		static void SystemParam(JsonData q, JsonData r)
		{
			r["weaponLevelUpCorrection"] = "1";
			r["retryNeedMagicStone"] = "5";
			r["weaponNeedMagicStone"] = WEAPON_NEED_MAGIC_STONE.ToString();
			r["weaponCountMax"] = WEAPON_COUNT_MAX.ToString();
			r["bombNeedMagicStone"] = BOMB_NEED_MAGIC_STONE.ToString();
		}

		static JsonData Material(User u)
		{
			JsonData m = new JsonData();
			m["funds"] = u.Funds.ToString();
			m["material"] = u.Material.ToString();
			m["magicStone"] = u.MagicStone.ToString();
			m["blackDragonScale"] = u.BlackDragonScale.ToString();
			return m;
		}

		static void ItemList(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["userItemList"] = UserItems(u);
			r["magicStone"] = u.MagicStone.ToString();
			r["funds"] = u.Funds.ToString();
			r["blackDragonScale"] = u.BlackDragonScale.ToString();
			SallyPoint(q, r);
		}

		static JsonData UserItems(User u)
		{
			BombDorasDone(u);	// finished bomb-dora work is held
			JsonData list = Arr();
			foreach (KeyValuePair<string, int> i in u.Items) if (i.Value > 0) list.Add(Obj("itemId", i.Key, "count", i.Value));
			return list;
		}

		// A JSON object of the given keys and values, values as text (as the client reads them).
		static JsonData Obj(params object[] kv)
		{
			JsonData o = new JsonData();
			o.SetJsonType(JsonType.Object);
			for (int i = 0; i + 1 < kv.Length; i += 2) o[(string)kv[i]] = kv[i + 1] is JsonData ? (JsonData)kv[i + 1] : new JsonData(Convert.ToString(kv[i + 1]));
			return o;
		}

		static void TutorialList(JsonData q, JsonData r)
		{
			JsonData list = Arr();
			foreach (int id in Me(q).Tutorials)
			{
				JsonData t = new JsonData();
				t["tutorialId"] = id.ToString();
				list.Add(t);
			}
			r["tutorialList"] = list;
		}
	}
}
