// A plain stand-in for the game's server: the village map, facilities, development, bar, inn and bomb-dora workshop; NewVillage.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
	// A facility on the 15x15 facility map: its kind (eBuildKind, the master's terrainFacilityId), level (0 while it is
	// built, as the client reads a facility under construction) and top-left point; Status 1 while it is built, 2 while
	// it goes up a level, until the player is told (requestCompleteNotice) after CompleteDt, or completes it at once
	// (requestDirectComplete).
	public class Facility
	{
		public long Id;
		public int Kind, Level = 1, X, Y, Status;
		public string CompleteDt = "";
	}

	public partial class User
	{
		public List<Facility> Facilities = new List<Facility>();
		public long NextFacilityId = 1;
		public List<int> Developed = new List<int>();		// developed land of the development map, y * 64 + x
		public int MapNo;
		public string MovingMapDate = "";
		public string InnFundsSince = "";					// the inn's funds count from here
		public List<long> InnVisitors = new List<long>();	// the players who came (logged in) since the inn's book was last collected
		public List<BombDora> BombDoras = new List<BombDora>();	// the bomb-dora workshop's work
		public int BombDoraMax = 1;							// its open slots
		public long NextBombDoraId = 1;
	}

	// A bomb-dora the workshop makes: its item, the material paid and the time it is done.
	public class BombDora
	{
		public long Id;
		public int ItemId, Material;
		public string EndDt = "";
	}

	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_MapActions = new Dictionary<string, Handler>
		{
			{ "village/getVillageData", VillageData },
			{ "village/getVillageMap", VillageMap },
			{ "village/getVillageUpdateData", RaidFlags },
			{ "village/requestConstruction", Construction },
			{ "village/requestFacilityLevelUp", FacilityLevelUp },
			{ "village/requestFacilityMove", FacilityMove },
			{ "village/requestFacilityDeployment", FacilityDeployment },
			{ "village/requestFacilityConfinement", (q, r) => { throw new Fail(-20300, "no storage for facilities"); } },
			{ "village/requestCompleteNotice", CompleteNotice },
			{ "village/requestDirectComplete", DirectComplete },
			{ "village/requestCancel", Cancel },
			{ "village/requestMovingMap", MovingMap },
			{ "village/requestDevelopment", Development },
			{ "village/requestWedgeDestruction", (q, r) => { Me(q); throw new Fail(-20300, "no wedge at " + Need(q, "point")); } },
			{ "village/requestDevelopDragonScale", (q, r) => { Me(q); throw new Fail(-20300, "no dragon scale at " + Need(q, "point")); } },
			{ "village/requestGetAcquireMaterial", (q, r) => { Me(q); Need(q, "point"); } },
			{ "Inn/getInnBook", InnBook },
			{ "Inn/acquireInnFunds", InnFunds },
			{ "Bar/getCharacterList", BarList },
			{ "Bar/requestCharacterEmployment", BarEmployment },
			{ "Bar/requestCharacterRelease", BarRelease },
			{ "ItemCreate/getBombDoraList", BombDoraList },
			{ "ItemCreate/createBombDora", CreateBombDora },
			{ "ItemCreate/finishBombDora", FinishBombDora },
			{ "ItemCreate/cancelBombDora", CancelBombDora },
			{ "ItemCreate/chargeBombDoraMax", ChargeBombDoraMax },
		};

		const string CLOCK = "yyyy-MM-dd HH:mm:ss";
		const int FAC_MAP = 15, DEV_MAP = 64, WORK_POINT_MAX = 3;
		const int SYMBOL = 18;				// eBuildKind.SYMBOL
		const int TYPE_INN = 11;			// eBuildType.FAC_INN

		//------------------------------------------------------------------
		// The masters that ship, as ComLoad and ResLoad read them.

		static int[,] s_BuildParam;			// Resources/Param/MapItemParam: per kind NO, TYPE, SIZEX, SIZEY, DEVELOP, GROUP_ID, GROUP_MAX
		static Dictionary<int, int[][]> s_FacLevel;	// FacLevelParam: per type, per level MODEL_LVL, MONEY, MATERIAL, ITEM1_ID, ITEM1_NUM, TIME, NEED_SYMBOL_LVL, PARAM1
		static Dictionary<int, int[]> s_DevLevel;	// DevLevelParam: per field kind its level 1 LEVEL, MONEY, NEED_FACI, NEED_LEVEL, GET_MATERIAL
		static int[] s_FacCharge, s_BombCharge, s_FacInn;	// FacChargeParam, BombChargeParam, FacInnParam: count, then the rows
		static int[] s_DevEff;		// DevLevelEff: per field level its index among its field's levels, the facility it needs, its price at that facility's levels 1 to 10
		static int[] s_FacSkill;	// FacSkillParam: count, then per row ID, LEVEL_FROM, LEVEL_TO, ITEM_ID, SKILL_LEVEL, TIME (minutes), MATERIAL
		static byte[] s_MapDef, s_FacMapDef;

		static int[] ReadInts(string file)
		{
			byte[] b = File.ReadAllBytes(file);
			int[] v = new int[b.Length / 4];
			Buffer.BlockCopy(b, 0, v, 0, v.Length * 4);
			return v;
		}

		static int[] Slice(int[] v, int at, int n)
		{
			int[] s = new int[n];
			Array.Copy(v, at, s, 0, n);
			return s;
		}

		static string Param(string name)
		{
			return Path.Combine(Program.s_DataDir, Program.DATA_VER + "/Com/Param/" + name);
		}

		static void LoadMapMasters()
		{
			if (s_BuildParam != null) return;
			string res = Path.Combine(Path.GetDirectoryName(Program.s_DataDir), "Resources/Param/");
			int[] v = ReadInts(res + "MapItemParam.bytes");
			int[,] build = new int[v.Length / 7, 7];
			Buffer.BlockCopy(v, 0, build, 0, v.Length / 7 * 7 * 4);
			s_FacMapDef = File.ReadAllBytes(res + "FacMapDefData.bytes");
			s_MapDef = File.ReadAllBytes(Param("MapDefData.bytes"));
			s_FacCharge = ReadInts(Param("FacChargeParam.bytes"));
			s_BombCharge = ReadInts(Param("BombChargeParam.bytes"));
			s_FacInn = ReadInts(Param("FacInnParam.bytes"));
			s_FacSkill = ReadInts(Param("FacSkillParam.bytes"));
			s_DevEff = ReadInts(Param("DevLevelEff.bytes"));
			s_FacLevel = new Dictionary<int, int[][]>();
			v = ReadInts(Param("FacLevelParam.bytes"));
			for (int i = 0; i < v.Length;)
			{
				int type = v[i++], n = v[i++];
				int[][] levels = new int[n][];
				for (int k = 0; k < n; k++, i += 8) levels[k] = Slice(v, i, 8);
				s_FacLevel[type] = levels;
			}
			s_DevLevel = new Dictionary<int, int[]>();
			v = ReadInts(Param("DevLevelParam.bytes"));
			for (int i = 0; i < v.Length;)
			{
				int kind = v[i++], n = v[i++];
				if (n > 0) s_DevLevel[kind] = Slice(v, i, 5);
				i += n * 5;
			}
			s_BuildParam = build;
		}

		static int TypeOf(int kind) { return kind >= 0 && kind < s_BuildParam.GetLength(0) ? s_BuildParam[kind, 1] : 0; }
		static int SizeOf(int kind) { return kind >= 0 && kind < s_BuildParam.GetLength(0) ? Math.Max(1, s_BuildParam[kind, 2]) : 1; }

		// A facility kind's row of level (1 on): its price, material, time in seconds and the symbol level it needs.
		static int[] LevelRow(int kind, int level)
		{
			int[][] levels;
			if (!s_FacLevel.TryGetValue(TypeOf(kind), out levels) || level < 1 || level > levels.Length) return null;
			return levels[level - 1];
		}

		// The development map's kind at x, y (the map number's layout), or the developed land's plain.
		static int DevKind(User u, int x, int y)
		{
			if (u.Developed.Contains(y * DEV_MAP + x)) return 2;	// eBuildKind.PLAIN
			return s_MapDef[8192 * u.MapNo + (y * DEV_MAP + x) * 2];
		}

		//------------------------------------------------------------------
		// A new player's village: the symbol where the facility map's layout places it, and a facility of each kind the
		// village's screens enter, each at level 1 on the first free spot of the map, row by row.
		static readonly int[] NEW_FACILITIES = { 24, 22, 33, 36, 75 };	// bar, inn, bomb-dora workshop, blacksmith (summon), trade post

		static partial void NewVillage(User u)
		{
			LoadMapMasters();
			u.Facilities.Clear();
			for (int y = 0; y < FAC_MAP && u.Facilities.Count == 0; y++)
				for (int x = 0; x < FAC_MAP; x++)
					if (s_FacMapDef[3 + y * FAC_MAP + x] == SYMBOL) { u.Facilities.Add(new Facility { Id = u.NextFacilityId++, Kind = SYMBOL, X = x, Y = y }); break; }
			foreach (int kind in NEW_FACILITIES)
			{
				int[] at = FreeSpot(u, kind, null);
				if (at != null) u.Facilities.Add(new Facility { Id = u.NextFacilityId++, Kind = kind, X = at[0], Y = at[1] });
			}
			u.InnFundsSince = DateTime.Now.ToString(CLOCK);
			u.Items[EMPLOYMENT_ITEM.ToString()] = NEW_EMPLOYMENT_ITEMS;
		}

		static int[] FreeSpot(User u, int kind, Facility self)
		{
			for (int y = 0; y < FAC_MAP; y++)
				for (int x = 0; x < FAC_MAP; x++)
					if (Fits(u, kind, x, y, self)) return new[] { x, y };
			return null;
		}

		// A facility of kind fits at x, y when it lies on the map and covers no other facility (self, which moves, aside).
		static bool Fits(User u, int kind, int x, int y, Facility self)
		{
			int size = SizeOf(kind);
			if (x < 0 || y < 0 || x + size > FAC_MAP || y + size > FAC_MAP) return false;
			foreach (Facility f in u.Facilities)
			{
				int s = SizeOf(f.Kind);
				if (f != self && x < f.X + s && f.X < x + size && y < f.Y + s && f.Y < y + size) return false;
			}
			return true;
		}

		//------------------------------------------------------------------
		// The map and the village's data.

		static DateTime Now { get { return DateTime.Now; } }

		static bool Done(Facility f)
		{
			DateTime end;
			return f.Status > 0 && DateTime.TryParse(f.CompleteDt, out end) && end <= Now;
		}

		// A work point goes to each facility at work until the player is told it is done.
		static int WorkPoint(User u)
		{
			return WORK_POINT_MAX - u.Facilities.FindAll(f => f.Status > 0).Count;
		}

		static JsonData FacilityJson(Facility f)
		{
			JsonData j = new JsonData();
			j["userFacilityId"] = f.Id.ToString();
			j["terrainFacilityId"] = f.Kind.ToString();
			j["terrainFacilityLevel"] = f.Level.ToString();
			j["terrainFacilityKind"] = TypeOf(f.Kind).ToString();
			j["facilityPlacement"] = "1";
			j["status"] = f.Status.ToString();
			j["noticeStatus"] = Done(f) ? "1" : "0";
			j["completeDt"] = f.CompleteDt;
			JsonData points = Arr();
			int size = SizeOf(f.Kind);
			for (int y = f.Y; y < f.Y + size; y++)
				for (int x = f.X; x < f.X + size; x++)
				{
					JsonData p = new JsonData();
					p["pointX"] = x.ToString();
					p["pointY"] = y.ToString();
					points.Add(p);
				}
			j["pointList"] = points;
			return j;
		}

		static JsonData FacilityList(User u)
		{
			JsonData list = Arr();
			foreach (Facility f in u.Facilities) list.Add(FacilityJson(f));
			return list;
		}

		static JsonData DevelopmentList(User u)
		{
			JsonData list = Arr();
			foreach (int p in u.Developed)
			{
				JsonData j = new JsonData();
				j["pointX"] = (p % DEV_MAP).ToString();
				j["pointY"] = (p / DEV_MAP).ToString();
				list.Add(j);
			}
			return list;
		}

		// VillageMapNetLoadVillageData: resources, work points, sortie points and story progress (QuestActions.cs), no event.
		static void VillageData(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			r["material"] = Material(u);
			r["materialMax"] = "10000";
			r["workPoint"] = WorkPoint(u).ToString();
			r["workPointMax"] = WORK_POINT_MAX.ToString();
			SallyPoint(q, r);
			r["movingMapFunds"] = MOVING_MAP_FUNDS.ToString();
			r["movingMapDate"] = u.MovingMapDate;
			r["lastQuestClearId"] = LastStoryClear(u).ToString();
			r["timeLoginBonusFlg"] = "0";
			r["friendListNoticeFlg"] = "1";
			r["peddlerInfo"] = "0";
			r["bombDoraFlg"] = "0";
			r["achieveRewardCount"] = "0";
			MenuVillageData(u, r);
		}

		// VillageMapNetLoadMap: the map numbers, the facilities and the developed land.
		static void VillageMap(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			r["mapNo"] = u.MapNo.ToString();
			r["facilityMapNo"] = "0";
			r["facilityList"] = FacilityList(u);
			r["developmentList"] = DevelopmentList(u);
		}

		// A point "XXYY" as the client sends it.
		static int[] Point(JsonData q, string key)
		{
			string p = Need(q, key);
			int x, y;
			if (p.Length != 4 || !int.TryParse(p.Substring(0, 2), out x) || !int.TryParse(p.Substring(2, 2), out y)) throw new Fail(-20300, "bad point " + p);
			return new[] { x, y };
		}

		static Facility FacilityOf(User u, JsonData q)
		{
			string id = Need(q, "userFacilityId");
			Facility f = u.Facilities.Find(x => x.Id.ToString() == id);
			if (f == null) throw new Fail(-20306, "no facility " + id);
			return f;
		}

		// Pays a level's price and starts its work: status 1 (built) or 2 (levelled up), ending after its time.
		static void StartWork(User u, Facility f, int[] row, int status)
		{
			if (WorkPoint(u) <= 0) throw new Fail(-20304, "no work point free");
			if (u.Funds < row[1]) throw new Fail(-20301, "too few funds: " + row[1] + " needed, " + u.Funds + " held");
			if (u.Material < row[2]) throw new Fail(-20302, "too little material: " + row[2] + " needed, " + u.Material + " held");
			Facility symbol = u.Facilities.Find(x => x.Kind == SYMBOL);
			if (row[6] > (symbol != null ? symbol.Level : 0)) throw new Fail(-20303, "the symbol's level " + row[6] + " is needed");
			u.Funds -= row[1];
			u.Material -= row[2];
			f.Status = status;
			f.CompleteDt = Now.AddSeconds(row[5]).ToString(CLOCK);
		}

		// VillageFacNetReqBuild: a facility of the kind at the point, at level 0 until its level 1 is built.
		static void Construction(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			int[] at = Point(q, "point");
			int kind;
			int[] row = int.TryParse(Need(q, "terrainFacilityId"), out kind) && kind != SYMBOL ? LevelRow(kind, 1) : null;
			if (row == null) throw new Fail(-20300, "no facility of kind " + Str(q, "terrainFacilityId"));
			if (!Fits(u, kind, at[0], at[1], null)) throw new Fail(-20305, "no room at " + at[0] + "," + at[1]);
			Facility f = new Facility { Id = u.NextFacilityId, Kind = kind, Level = 0, X = at[0], Y = at[1] };
			StartWork(u, f, row, 1);
			u.NextFacilityId++;
			u.Facilities.Add(f);
			r["material"] = Material(u);
			r["workPoint"] = WorkPoint(u).ToString();
			r["facilityList"] = FacilityList(u);
		}

		// VillageFacNetReqLevelUp: the facility's next level.
		static void FacilityLevelUp(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			Facility f = FacilityOf(u, q);
			if (f.Status > 0) throw new Fail(-20307, "the facility is at work");
			int[] row = LevelRow(f.Kind, f.Level + 1);
			if (row == null) throw new Fail(-20308, "the facility is at its last level");
			StartWork(u, f, row, 2);
			r["material"] = Material(u);
			r["workPoint"] = WorkPoint(u).ToString();
			r["terrainFacilityLevel"] = f.Level.ToString();
			r["status"] = f.Status.ToString();
			r["completeDt"] = f.CompleteDt;
		}

		// Ends a facility's work: built (level 1), or up a level.
		static void Finish(Facility f)
		{
			f.Level++;
			f.Status = 0;
			f.CompleteDt = "";
		}

		// VillageFacNetReqComplete: the player is told of work whose time has passed.
		static void CompleteNotice(JsonData q, JsonData r)
		{
			User u = Me(q);
			Facility f = FacilityOf(u, q);
			if (f.Status == 0) throw new Fail(-20306, "the facility is not at work");
			if (!Done(f)) throw new Fail(-20309, "the work ends at " + f.CompleteDt);
			Finish(f);
			r["workPoint"] = WorkPoint(u).ToString();
		}

		// The magic stones that finishing work at once costs with that many minutes left (the charge table's range).
		static int ChargePrice(int[] table, int minutes)
		{
			for (int i = 0; i + 1 < table[0]; i++)
				if (table[1 + i * 2] <= minutes && table[3 + i * 2] > minutes) return table[2 + i * 2];
			return 0;
		}

		// VillageFacNetReqDirectComp: the work ends now, at its price in magic stones.
		static void DirectComplete(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			Facility f = FacilityOf(u, q);
			if (f.Status == 0) throw new Fail(-20306, "the facility is not at work");
			int price = ChargePrice(s_FacCharge, Math.Max(0, (int)(DateTime.Parse(f.CompleteDt) - Now).TotalMinutes));
			if (u.MagicStone < price) throw new Fail(-20102, "too few magic stones: " + price + " needed");
			u.MagicStone -= price;
			Finish(f);
			r["workPoint"] = WorkPoint(u).ToString();
			r["magicStone"] = u.MagicStone.ToString();
		}

		// VillageDevNetReqCancel: work stopped gives back its price; a facility being built goes.
		static void Cancel(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			Facility f = FacilityOf(u, q);
			if (f.Status == 0) throw new Fail(-20306, "the facility is not at work");
			int[] row = LevelRow(f.Kind, f.Level + 1);
			u.Funds += row[1];
			u.Material += row[2];
			if (f.Status == 1) u.Facilities.Remove(f);
			f.Status = 0;
			f.CompleteDt = "";
			r["workPoint"] = WorkPoint(u).ToString();
			r["material"] = Material(u);
		}

		// VillageFacNetReqMove: the facility goes to the destination, changing places with a facility of its size there.
		static void FacilityMove(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			Facility f = FacilityOf(u, q);
			int[] to = Point(q, "destination");
			if (f.Kind == SYMBOL) throw new Fail(-20300, "the symbol stays");
			Facility other = u.Facilities.Find(x => x != f && x.X == to[0] && x.Y == to[1] && SizeOf(x.Kind) == SizeOf(f.Kind));
			if (other != null && other.Kind != SYMBOL)
			{
				other.X = f.X;
				other.Y = f.Y;
			}
			else if (!Fits(u, f.Kind, to[0], to[1], f)) throw new Fail(-20305, "no room at " + to[0] + "," + to[1]);
			f.X = to[0];
			f.Y = to[1];
		}

		// VillageFacNetReqPlacement: a facility placed at the point.
		static void FacilityDeployment(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			Facility f = FacilityOf(u, q);
			int[] at = Point(q, "point");
			if (!Fits(u, f.Kind, at[0], at[1], f)) throw new Fail(-20305, "no room at " + at[0] + "," + at[1]);
			f.X = at[0];
			f.Y = at[1];
			r["material"] = Material(u);
			r["workPoint"] = WorkPoint(u).ToString();
			r["status"] = f.Status.ToString();
			r["completeDt"] = f.CompleteDt;
		}

		// VillageNetMovingReq: the town moves to the next map of the development layouts, for its funds, once a day; the
		// land developed on the old map stays behind.
		const int MOVING_MAP_FUNDS = 500;

		static void MovingMap(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			if (u.MovingMapDate != "" && DateTime.Parse(u.MovingMapDate) > Now) throw new Fail(-20310, "the town moves again at " + u.MovingMapDate);
			if (u.Funds < MOVING_MAP_FUNDS) throw new Fail(-20301, "too few funds: " + MOVING_MAP_FUNDS + " needed, " + u.Funds + " held");
			u.Funds -= MOVING_MAP_FUNDS;
			u.MapNo = (u.MapNo + 1) % (s_MapDef.Length / 8192);
			u.Developed.Clear();
			u.MovingMapDate = Now.AddDays(1).ToString(CLOCK);
		}

		// VillageDevNetReqDevelop: a field beside the town or developed land becomes developed land, for its price; it
		// gives its material.
		static void Development(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			int[] at = Point(q, "point");
			int x = at[0], y = at[1], kind = x < DEV_MAP && y < DEV_MAP ? DevKind(u, x, y) : 0;
			int[] row;
			if (!s_DevLevel.TryGetValue(kind, out row)) throw new Fail(-20300, "no field at " + x + "," + y);
			bool reached = false;
			foreach (int[] d in new[] { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } })
			{
				int nx = x + d[0], ny = y + d[1];
				int k = nx >= 0 && ny >= 0 && nx < DEV_MAP && ny < DEV_MAP ? DevKind(u, nx, ny) : 0;
				if (k == 2 || TypeOf(k) == 33) reached = true;		// developed land (PLAIN) or the town (TOWN)
			}
			if (!reached) throw new Fail(-20300, "the field at " + x + "," + y + " is out of reach");
			// A field that needs a facility (NEED_FACI at NEED_LEVEL) costs DevLevelEff's price at that facility's level and gives
			// GET_MATERIAL times that level's PARAM1 percent, as the field's menu (VillageDisp2DMapMenu) reads them; DevLevelEff
			// holds the field kinds' levels in the kinds' order (VillageDefine.GetDevLevelEffParamPos).
			int price = row[1], material = row[4];
			if (row[2] > 0)
			{
				int level = 0, pos = 0, rec = 0;
				foreach (Facility f in u.Facilities) if (TypeOf(f.Kind) == row[2]) level = Math.Max(level, f.Level);
				if (level < Math.Max(1, row[3])) throw new Fail(-20303, "a facility of type " + row[2] + " at level " + row[3] + " is needed");
				for (int k = 0; k < kind; k++) if (TypeOf(k) >= 2 && TypeOf(k) <= 4) pos++;		// WOOD, STONE, BONE
				while (s_DevEff[rec] != 1 || pos-- > 0) rec += 12;
				price = s_DevEff[rec + 1 + level];
				material = material * s_FacLevel[row[2]][level - 1][7] / 100;
			}
			if (u.Funds < price) throw new Fail(-20301, "too few funds: " + price + " needed, " + u.Funds + " held");
			u.Funds -= price;
			u.Material += material;
			u.Developed.Add(y * DEV_MAP + x);
			JsonData got = new JsonData();
			got["funds"] = "0";
			got["material"] = material.ToString();
			got["magicStone"] = "0";
			r["acquireMaterial"] = got;
			r["rewardList"] = Arr();
			r["developmentList"] = DevelopmentList(u);
		}

		//------------------------------------------------------------------
		// The inn: funds come in by the inn's level (FacInnParam: every MINUTE minutes MONEY_ADD, up to MONEY_LIMIT).

		static int[] InnRow(User u)
		{
			Facility inn = u.Facilities.Find(f => TypeOf(f.Kind) == TYPE_INN && f.Status != 1);
			if (inn == null) return null;
			for (int i = 0; i < s_FacInn[0]; i++)
				if (s_FacInn[1 + i * 4] == inn.Level) return Slice(s_FacInn, 1 + i * 4, 4);
			return null;
		}

		static int InnFundsNow(User u)
		{
			int[] row = InnRow(u);
			DateTime since;
			if (row == null || !DateTime.TryParse(u.InnFundsSince, out since)) return 0;
			return (int)Math.Min(row[3], (long)((Now - since).TotalMinutes / Math.Max(1, row[1])) * row[2]);
		}

		// VillageInnNetGuestBook, VillageMapNetGetInnFunds: the funds to collect and the visitors, the other players who
		// came since the last collect, with their leader weapon, on the day each last came.
		static void InnBook(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			int[] row = InnRow(u);
			r["acquireFunds"] = InnFundsNow(u).ToString();
			r["acquireFundsMax"] = (row != null ? row[3] : 0).ToString();
			r["acquireBusinessFunds"] = "0";
			JsonData book = Arr();
			foreach (User v in s_State.Users)
			{
				if (v == u || !v.Started || !u.InnVisitors.Contains(v.UserId) || book.Count >= 20) continue;
				JsonData e = new JsonData();
				e["visitorUserId"] = v.UserId.ToString();
				e["visitorName"] = v.Name;
				e["visitorType"] = "0";
				e["visitDate"] = DateTime.ParseExact(v.LastLoginDate, "yyyyMMdd", null).ToString(CLOCK);
				e["mWeaponId"] = "0";
				e["mCharacterId"] = "0";
				e["weaponLevel"] = "1";
				e["noticeFlg"] = "0";
				e["rewardKind"] = "0";
				e["rewardValue"] = "0";
				e["rewardCount"] = "0";
				book.Add(e);
			}
			r["innBook"] = book;
		}

		// VillageInnNetFunds: the inn's funds join the player's, and its visitors leave the book.
		static void InnFunds(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			int got = InnFundsNow(u);
			if (got <= 0 && u.InnVisitors.Count == 0) throw new Fail(-20311, "no funds at the inn");
			u.Funds += got;
			u.InnFundsSince = Now.ToString(CLOCK);
			u.InnVisitors.Clear();
			r["funds"] = u.Funds.ToString();
		}

		//------------------------------------------------------------------
		// The bar: each character of the master rows (CharaParam1) with a rarity (the battle's enemies have none) is hired
		// for an employment item and joins the player's characters; a released one leaves them. A new player has
		// NEW_EMPLOYMENT_ITEMS of them.
		const int EMPLOYMENT_ITEM = 40001, NEW_EMPLOYMENT_ITEMS = 3;

		static List<int> s_CharaIds;

		// CharaParam1: a count, then 29 ints a character, the first its id, the fourth its rarity.
		static List<int> CharaIds()
		{
			if (s_CharaIds == null)
			{
				int[] v = ReadInts(Param("CharaParam1.bytes"));
				s_CharaIds = new List<int>();
				for (int i = 0; i < v[0]; i++)
					if (v[1 + i * 29 + 3] > 0) s_CharaIds.Add(v[1 + i * 29]);
			}
			return s_CharaIds;
		}

		// VillageBarNetLoad: the characters to hire, each for one employment item.
		static void BarList(JsonData q, JsonData r)
		{
			Me(q);
			JsonData list = Arr();
			foreach (int id in CharaIds())
			{
				JsonData c = new JsonData();
				c["mCharaId"] = id.ToString();
				c["employmentItemId"] = EMPLOYMENT_ITEM.ToString();
				c["employmentItemCount"] = "1";
				c["lotteryId"] = "0";
				list.Add(c);
			}
			r["characterList"] = list;
			r["characterLotteryList"] = Arr();
		}

		// VillageBarNetScout: the character joins the player's, for its employment item (-20103: too few, as the bar shows).
		static void BarEmployment(JsonData q, JsonData r)
		{
			User u = Me(q);
			int mid, held;
			if (!int.TryParse(Need(q, "mCharaId"), out mid) || !CharaIds().Contains(mid)) throw new Fail(-20300, "no character " + Str(q, "mCharaId"));
			string item = EMPLOYMENT_ITEM.ToString();
			if (!u.Items.TryGetValue(item, out held) || held < 1) throw new Fail(-20103, "no employment item");
			u.Items[item] = held - 1;
			u.Characters.Add(new Chara { Id = u.NextCharaId++, MId = mid });
		}

		// VillageBarNetDismiss, VillageBarNetRelease: the characters named leave the player's, unless one carries a weapon.
		static void BarRelease(JsonData q, JsonData r)
		{
			User u = Me(q);
			string key = q.ContainsKey("uCharaId") ? "uCharaId" : "charaId";
			List<string> ids = new List<string>();
			if (q.ContainsKey(key) && q[key].IsArray) foreach (JsonData id in q[key]) ids.Add(id.ToString());
			else ids.Add(Need(q, key));
			List<Chara> gone = new List<Chara>();
			foreach (string id in ids)
			{
				Chara c = u.Characters.Find(x => x.Id.ToString() == id);
				if (c == null) throw new Fail(-20300, "no character " + id);
				if (u.Weapons.Exists(w => w.CharaId == c.Id)) throw new Fail(-20300, "character " + id + " carries a weapon");
				gone.Add(c);
			}
			u.Characters.RemoveAll(gone.Contains);
		}

		//------------------------------------------------------------------
		// The bomb-dora workshop: each bomb of FacSkillParam's rows at the workshop's level is made in a slot for its
		// material and time; finished, it joins the player's items (at once for its magic stones while its time runs, as
		// BombChargeParam prices it, or when its time has passed); cancelled, its material comes back. More slots cost
		// the magic stones of getSystemParam.
		const int TYPE_PL_SKILL = 22, BOMB_DORA_SLOTS = 5;	// eBuildType.FAC_PL_SKILL

		// FacSkillParam's rows of the workshop's level (level 1 without a workshop, as BombDoraWorkData).
		static List<int[]> BombRows(User u)
		{
			LoadMapMasters();
			Facility w = u.Facilities.Find(f => TypeOf(f.Kind) == TYPE_PL_SKILL);
			int level = w != null ? w.Level : 1;
			List<int[]> rows = new List<int[]>();
			for (int i = 0; i < s_FacSkill[0]; i++)
			{
				int[] row = Slice(s_FacSkill, 1 + i * 7, 7);
				if (row[1] <= level && level <= row[2]) rows.Add(row);
			}
			return rows;
		}

		// The bomb joins the player's items and its slot is free.
		static void HandOver(User u, BombDora d)
		{
			u.BombDoras.Remove(d);
			int held;
			u.Items.TryGetValue(d.ItemId.ToString(), out held);
			u.Items[d.ItemId.ToString()] = held + 1;
		}

		// Work whose time has passed is handed over.
		static void BombDorasDone(User u)
		{
			foreach (BombDora d in u.BombDoras.FindAll(x => DateTime.Parse(x.EndDt) <= Now)) HandOver(u, d);
		}

		// BombDoraNetGetData: each bomb with its skill level, time, material, the count held and the work on it (finished
		// work handed over: the workshop drops a finished slot and asks again); the slots open and in all.
		static void BombDoraList(JsonData q, JsonData r)
		{
			User u = Me(q);
			BombDorasDone(u);
			JsonData list = Arr();
			foreach (int[] row in BombRows(u))
			{
				int id = row[3], held;
				u.Items.TryGetValue(id.ToString(), out held);
				JsonData b = new JsonData();
				b["itemId"] = id.ToString();
				b["skillLv"] = row[4].ToString();
				b["createTime"] = row[5].ToString();
				b["material"] = row[6].ToString();
				b["count"] = held.ToString();
				JsonData work = Arr();
				foreach (BombDora d in u.BombDoras)
				{
					if (d.ItemId != id) continue;
					JsonData w = new JsonData();
					w["userCreateItemId"] = d.Id.ToString();
					w["endDt"] = d.EndDt;
					work.Add(w);
				}
				b["createInfoList"] = work;
				list.Add(b);
			}
			r["bombDoraList"] = list;
			r["userBombDoraMax"] = u.BombDoraMax.ToString();
			r["bombDoraCreateMax"] = BOMB_DORA_SLOTS.ToString();
		}

		static BombDora BombDoraOf(User u, JsonData q)
		{
			string id = Need(q, "userCreateItemId");
			BombDora d = u.BombDoras.Find(x => x.Id.ToString() == id);
			if (d == null) throw new Fail(-20300, "no bomb-dora at work " + id);
			return d;
		}

		// BombDoraNetCreate: a bomb starts in a free slot, for its row's material and time.
		static void CreateBombDora(JsonData q, JsonData r)
		{
			User u = Me(q);
			BombDorasDone(u);
			int id;
			int[] row = int.TryParse(Need(q, "itemId"), out id) ? BombRows(u).Find(x => x[3] == id) : null;
			if (row == null) throw new Fail(-20300, "no bomb-dora " + Str(q, "itemId"));
			if (u.BombDoras.Count >= u.BombDoraMax) throw new Fail(-20304, "no free slot");
			if (u.Material < row[6]) throw new Fail(-20302, "too little material: " + row[6] + " needed, " + u.Material + " held");
			u.Material -= row[6];
			u.BombDoras.Add(new BombDora { Id = u.NextBombDoraId++, ItemId = id, Material = row[6], EndDt = Now.AddMinutes(row[5]).ToString(CLOCK) });
			r["material"] = u.Material.ToString();
		}

		// BombDoraNetFinish: the bomb joins the player's items, for its magic stones while its time runs.
		static void FinishBombDora(JsonData q, JsonData r)
		{
			User u = Me(q);
			LoadMapMasters();
			BombDora d = BombDoraOf(u, q);
			int price = ChargePrice(s_BombCharge, Math.Max(0, (int)(DateTime.Parse(d.EndDt) - Now).TotalMinutes));
			if (u.MagicStone < price) throw new Fail(-20102, "too few magic stones: " + price + " needed");
			u.MagicStone -= price;
			HandOver(u, d);
			r["magicStone"] = u.MagicStone.ToString();
		}

		// BombDoraNetCancel: the work stops and its material comes back.
		static void CancelBombDora(JsonData q, JsonData r)
		{
			User u = Me(q);
			BombDora d = BombDoraOf(u, q);
			u.BombDoras.Remove(d);
			u.Material += d.Material;
			r["material"] = u.Material.ToString();
		}

		// BombDoraNetSlotMaxUp: one more slot, for the magic stones of getSystemParam.
		static void ChargeBombDoraMax(JsonData q, JsonData r)
		{
			User u = Me(q);
			if (u.BombDoraMax >= BOMB_DORA_SLOTS) throw new Fail(-20300, "all slots are open");
			if (u.MagicStone < BOMB_NEED_MAGIC_STONE) throw new Fail(-20102, "too few magic stones: " + BOMB_NEED_MAGIC_STONE + " needed");
			u.MagicStone -= BOMB_NEED_MAGIC_STONE;
			u.BombDoraMax++;
			r["userBombDoraMax"] = u.BombDoraMax.ToString();
			r["magicStone"] = u.MagicStone.ToString();
		}
	}
}
