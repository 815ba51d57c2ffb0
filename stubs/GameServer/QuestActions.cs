// A plain stand-in for the game's server: solo quests, raids, arena, corps missions and expeditions.
// Its quests, raids, arena events and expeditions are the plain rows of the tables below; a battle's enemy corps is
// built from the weapon and character masters that ship.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	// What a player keeps of quests, sorties and battles.
	public partial class User
	{
		public Dictionary<string, int> Quests = new Dictionary<string, int>();	// quest id -> 1 sortied, 2 cleared
		public List<long> QuestsRead = new List<long>();
		public long PlayerExp;
		// Sortie points by kind ("Quest", "Find", "Arena") and the time the next point comes back (empty when full).
		public Dictionary<string, int> Sally = new Dictionary<string, int>();
		public Dictionary<string, string> SallyAt = new Dictionary<string, string>();
		// The battle under way: its id, kind (solo, raid, arena), quest or raid, and what it was started with.
		public long BattleId;
		public string BattleKind;
		public long BattleTarget;
		// Raids this player found (find-raid details) and the rewards waiting; arena record.
		public List<Raid> Raids = new List<Raid>();
		public int RaidPoint;
		public int ArenaRankPoint, ArenaWins, ArenaBattles;
		public List<long> ArenaOpponents = new List<long>();
		// Expeditions: the corps set for each, and those sent (with their end time).
		public List<Conquest> Conquests = new List<Conquest>();
	}

	public partial class State
	{
		public long NextBattleId = 1, NextRaidId = 1;
	}

	public class Raid
	{
		public long DtlId, QuestId;
		public int Damage, Sallies;
		public string FoundAt, SubduedAt;
		public bool FreeTaken, Ended;
		public int FreePos;
	}

	public class Conquest
	{
		public long Id;
		public List<long> Charas = new List<long>(), Weapons = new List<long>();
		public string StartAt, EndAt;
	}

	static partial class Actions
	{
		// Sortie points: the maximum and the minutes a point takes to come back (plain rules).
		static readonly Dictionary<string, int[]> SALLY = new Dictionary<string, int[]> { { "Quest", new[] { 30, 3 } }, { "Find", new[] { 10, 10 } }, { "Arena", new[] { 5, 20 } } };

		// A quest: its id (the story's are its order, as the client counts story progress), its number (what the client shows
		// and plays its story by), tab (1 story, 2 event, 3 sub), group, the quest it follows, sortie points, whether it is a
		// battle, the player experience and funds a clear gives, the first clear's reward (kind, value, count: 5 funds,
		// 4 material, 0 item) and the enemy corps as rows of { master weapon id, weapon level, master character id, level, lane }.
		class QuestDef
		{
			public long Id, No, Group, After;
			public int Tab, Need, Exp, Funds, RewardKind, RewardValue, RewardCount;
			public bool Battle;
			public string Name, Desc;
			public int[][] Enemies;
		}

		class GroupDef { public long Id; public int No, Tab, ImageId; public string Name; }

		static readonly GroupDef[] GROUPS =
		{
			new GroupDef { Id = 1001, No = 1001, Tab = 1, ImageId = 1, Name = "Chapter 1: The Road to the Capital" },
		};

		// Chapter 1: nine quests (ids 2 to 10, 1-1 to 1-9), each opening the next; 1-1 (the battle the quests' tutorial takes
		// to its sortie, VillageSoloMain.TutoQuest1_1) and 1-3 are battles. Clearing 1-9 opens the corps missions, the arena
		// and the expeditions (the client's story gate).
		static readonly QuestDef[] QUESTS =
		{
			new QuestDef { Id = 2, No = 1001001, Group = 1001, Tab = 1, Battle = true, Need = 5, Exp = 10, Funds = 100, RewardKind = 5, RewardCount = 100,
				Name = "A Letter from the Capital", Desc = "A messenger brings word from the capital.", Enemies = new[] { new[] { 1, 1, 1, 1, 1 } } },
			Story(3, "Leaving the Village", "The village sees its corps off."),
			new QuestDef { Id = 4, No = 1001003, Group = 1001, Tab = 1, After = 3, Battle = true, Need = 10, Exp = 30, Funds = 200, RewardKind = 4, RewardCount = 100,
				Name = "Bandits on the Road", Desc = "Clear the bandits from the road to the capital.", Enemies = new[] { new[] { 1, 1, 1, 1, 1 }, new[] { 2, 1, 2, 1, 2 } } },
			Story(5, "The Ford", "The river is high; the corps look for a way across."),
			Story(6, "A Night at the Inn", "Rumours of a giant on the old road."),
			Story(7, "The Old Road", "Tracks too large for any man."),
			Story(8, "The Watchtower", "From the tower the capital's walls are in sight."),
			Story(9, "The Merchants' Camp", "The merchants ask for an escort."),
			Story(10, "The Capital's Gate", "The corps reach the capital. Their work has only begun."),
		};

		// A story quest with no battle: it follows the one before it and gives funds and a little experience.
		static QuestDef Story(long id, string name, string desc)
		{
			return new QuestDef { Id = id, No = 1001000 + id - 1, Group = 1001, Tab = 1, After = id - 1 < 2 ? 0 : id - 1, Funds = 100, Exp = 10, RewardKind = 5, RewardCount = 100, Name = name, Desc = desc };
		}

		// The client's story progress (village/getVillageData's lastQuestClearId): the last story quest cleared.
		static long LastStoryClear(User u)
		{
			long last = 0;
			foreach (QuestDef d in QUESTS) if (d.Tab == 1 && QuestStatus(u, d.Id) == 2) last = Math.Max(last, d.Id);
			return last;
		}

		static readonly Dictionary<string, Handler> s_QuestActions = new Dictionary<string, Handler>
		{
			// Solo quests (VillageSoloMain) and their battle (BattleMain).
			{ "SoloChallenge/updateSoloQuestList", SoloTabs },
			{ "SoloChallenge/getSoloQuestList", SoloGroups },
			{ "SoloChallenge/getSoloQuestSubList", SoloQuests },
			{ "SoloChallenge/setSoloQuestReadStatus", SoloRead },
			{ "SoloChallenge/getSoloQuestData", (q, r) => QuestData(Me(q), FindQuest(q), r) },
			{ "SoloChallenge/clearNoBattleQuest", SoloNoBattle },
			{ "SoloChallenge/startSoloQuest", SoloStart },
			{ "SoloChallenge/setSoloQuestResult", SoloResult },
			{ "SoloChallenge/retrySoloQuest", Retry },
			{ "user/getReserveUnitList", ReserveList },
			{ "user/getSallyPoint", SallyPoint },
			// Corps missions: raids found on quests (VillageBtlRuinMain), their ranking (VillageCorpsRankingMain).
			{ "findRaid/getFindEventList", RaidEvents },
			{ "findRaid/getFindQuestList", RaidQuests },
			{ "findRaid/getFindQuestHstList", RaidHistory },
			{ "findRaid/getFindRewardList", RaidRewards },
			{ "findRaid/rcvFindReward", RaidTakeReward },
			{ "findRaid/endRcvFindReward", (q, r) => FindRaid(Me(q), q, true).Ended = true },
			{ "findRaid/sallyFindQuest", RaidStart },
			{ "findRaid/resultFindQuest", RaidResult },
			{ "findRaid/continueQuest", Retry },
			{ "findRaid/getFindRankList", (q, r) => RaidRank(q, r, false) },
			{ "findRaid/getFindRankTop10List", (q, r) => RaidRank(q, r, true) },
			{ "findRaid/getFindRankRewardList", RaidRankRewards },
			// Arena (ArenaTopMainView, VillageArenaMain, VillageArenaRanking): other players' corps are the opponents.
			{ "Arena/getArenaEventList", ArenaEvents },
			{ "Arena/getArenaBattleList", ArenaBattles },
			{ "Arena/sallyArenaBattle", ArenaStart },
			{ "Arena/resultArenaBattle", ArenaResult },
			{ "Arena/getArenaRankList", (q, r) => ArenaRank(q, r, false) },
			{ "Arena/getArenaRankTop10List", (q, r) => ArenaRank(q, r, true) },
			{ "Arena/getArenaRewardList", ArenaRewards },
			// Expeditions (ExpeditionMainView): a corps sent for the expedition's time on the server clock.
			{ "Conquest/getConquestList", ConquestList },
			{ "Conquest/getConquestCorpsList", ConquestCorps },
			{ "Conquest/editConquestCorps", ConquestEdit },
			{ "Conquest/sallyConquest", ConquestSally },
			{ "Conquest/getConquestUnderList", ConquestUnder },
			{ "Conquest/resultConquest", ConquestResult },
			{ "Conquest/cancelConquest", ConquestCancel },
		};

		static long NeedLong(JsonData q, string key)
		{
			long v;
			if (!long.TryParse(Need(q, key), out v)) throw new Fail(-20300, "bad " + key);
			return v;
		}

		// Sortie points of a kind after what came back since their time; UpdDt is when the next one comes back ("0": all are back).
		static int Sally(User u, string kind)
		{
			int[] rule = SALLY[kind];
			int pt;
			if (!u.Sally.TryGetValue(kind, out pt)) pt = rule[0];
			string at;
			DateTime next;
			if (pt < rule[0] && u.SallyAt.TryGetValue(kind, out at) && DateTime.TryParse(at, out next))
			{
				while (pt < rule[0] && next <= Now) { pt++; next = next.AddMinutes(rule[1]); }
				u.SallyAt[kind] = pt < rule[0] ? next.ToString(CLOCK) : "";
			}
			u.Sally[kind] = pt;
			return pt;
		}

		static string SallyUpd(User u, string kind)
		{
			string at;
			Sally(u, kind);
			return u.SallyAt.TryGetValue(kind, out at) && at != "" ? at : "0";
		}

		// The item kind (ItemParam1's slot 8) that stands for a point of each kind where the points fall short, as the client
		// counts them (ComUser.ChkItemSortieItem, ChkItemCorpsSortieItem, ChkItemArenaItem).
		static readonly Dictionary<string, int> SALLY_ITEM = new Dictionary<string, int> { { "Quest", 19 }, { "Find", 21 }, { "Arena", 24 } };

		// Takes the points of a sortie, and an item of its kind for each point short, or refuses it (the client shows the
		// code's message).
		static void UseSally(User u, string kind, int need, int code)
		{
			int pt = Sally(u, kind), held = 0;
			List<string> items = new List<string>(u.Items.Keys).FindAll(id => u.Items[id] > 0 && Row("ItemParam1", 10, int.Parse(id), "item")[8] == SALLY_ITEM[kind]);
			foreach (string id in items) held += u.Items[id];
			if (pt + held < need) throw new Fail(code, "not enough sortie points: " + pt + " and " + held + " items of " + need);
			if (pt >= SALLY[kind][0]) u.SallyAt[kind] = Now.AddMinutes(SALLY[kind][1]).ToString(CLOCK);
			u.Sally[kind] = Math.Max(0, pt - need);
			for (int i = 0, left = need - pt; left > 0; i++)
			{
				int take = Math.Min(left, u.Items[items[i]]);
				u.Items[items[i]] -= take;
				left -= take;
			}
		}

		static void SallyPoint(JsonData q, JsonData r)
		{
			User u = Me(q);
			foreach (string kind in SALLY.Keys)
			{
				r["sally" + kind + "Point"] = Sally(u, kind).ToString();
				r["sally" + kind + "PointMax"] = SALLY[kind][0].ToString();
				r["sally" + kind + "PointUpdDt"] = SallyUpd(u, kind);
			}
		}

		//------------------------------------------------------------------
		// Solo quests

		static int QuestStatus(User u, long id)
		{
			int s;
			return u.Quests.TryGetValue(id.ToString(), out s) ? s : 0;
		}

		static bool QuestOpen(User u, QuestDef d) { return d.After == 0 || QuestStatus(u, d.After) == 2; }

		static QuestDef FindQuest(JsonData q)
		{
			long id = NeedLong(q, "questId");
			QuestDef d = Array.Find(QUESTS, x => x.Id == id);
			if (d == null) throw new Fail(-21201, "no quest " + id);
			return d;
		}

		// An open quest of the request that the player may play.
		static QuestDef OpenQuest(User u, JsonData q)
		{
			QuestDef d = FindQuest(q);
			if (!QuestOpen(u, d)) throw new Fail(-21201, "quest " + d.Id + " is not open");
			return d;
		}

		static bool TabNew(User u, int tab)
		{
			return Array.Exists(QUESTS, d => d.Tab == tab && QuestOpen(u, d) && !u.QuestsRead.Contains(d.Id));
		}

		// SoloChallenge/updateSoloQuestList: the tabs' NEW marks; no tab is locked.
		static void SoloTabs(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			for (int tab = 1; tab <= 3; tab++) list.Add(Obj("questTabId", tab, "questStatusNew", TabNew(u, tab) ? 1 : 0, "questUnlock", 0));
			r["questTabList"] = list;
		}

		// SoloChallenge/getSoloQuestList: the groups of a tab that hold an open quest.
		static void SoloGroups(JsonData q, JsonData r)
		{
			User u = Me(q);
			int tab = int.Parse(Need(q, "questTabId"));
			JsonData list = Arr();
			foreach (GroupDef g in GROUPS)
			{
				if (g.Tab != tab) continue;
				QuestDef[] open = Array.FindAll(QUESTS, d => d.Group == g.Id && QuestOpen(u, d));
				if (open.Length == 0) continue;
				int done = Array.FindAll(open, d => QuestStatus(u, d.Id) == 2).Length;
				list.Add(Obj("questId", g.Id, "questNo", g.No, "questType", g.Tab, "questName", g.Name, "questEndTime", "2099-12-31 23:59:59",
					"chapterImageId", g.ImageId, "questStatusNew", Array.Exists(open, d => !u.QuestsRead.Contains(d.Id)) ? 1 : 0,
					"subQuestCount", done, "subQuestCountMax", Array.FindAll(QUESTS, d => d.Group == g.Id).Length, "unionFindQuestFlag", 0, "unionStatus", 0,
					"needWeaponLevelType", 0, "needWeaponLevel", 0, "needPlayerLevel", 0));
			}
			r["questList"] = list;
		}

		// The fields a quest's row and its detail share.
		static JsonData QuestRow(User u, QuestDef d)
		{
			return Obj("questId", d.Id, "questNo", d.No, "questType", d.Tab, "questName", d.Name, "difficulty", 1,
				"rewardKind1", d.RewardKind, "rewardValue1", d.RewardValue, "dropFlg1", QuestStatus(u, d.Id) == 2 ? 1 : 0,
				"rewardKind2", -1, "rewardValue2", -1, "dropFlg2", 0, "rewardKind3", -1, "rewardValue3", -1, "dropFlg3", 0,
				"clearRewardKind", 5, "clearRewardValue", 0, "clearRewardCount", d.Funds, "completeRewardKind", -1, "completeRewardValue", -1, "completeRewardCount", 0,
				"firstRewardKind", d.RewardKind, "firstRewardValue", d.RewardValue, "firstRewardCount", d.RewardCount,
				"readStatus", u.QuestsRead.Contains(d.Id) ? 1 : 0, "questStatus", QuestStatus(u, d.Id) == 0 ? 0 : QuestStatus(u, d.Id),
				"battleFlg", d.Battle ? 0 : 1, "recommendLevel", -1, "needWeaponLevelType", 0, "needWeaponLevel", 0, "needPlayerLevel", 0,
				"needStartType", 0, "needItemId", -1, "needCount", d.Need, "continueCount", 3, "bombDoraFlg", 0);
		}

		// SoloChallenge/getSoloQuestSubList: the open quests of a group.
		static void SoloQuests(JsonData q, JsonData r)
		{
			User u = Me(q);
			long group = NeedLong(q, "questId");
			JsonData list = Arr();
			// The newest open quest first, so it stands at the top of the list.
			for (int i = QUESTS.Length - 1; i >= 0; i--) if (QUESTS[i].Group == group && QuestOpen(u, QUESTS[i])) list.Add(QuestRow(u, QUESTS[i]));
			r["questList"] = list;
		}

		static void SoloRead(JsonData q, JsonData r)
		{
			User u = Me(q);
			QuestDef d = OpenQuest(u, q);
			if (!u.QuestsRead.Contains(d.Id)) u.QuestsRead.Add(d.Id);
			r["questStatusNew"] = TabNew(u, d.Tab) ? "1" : "0";
		}

		// SoloChallenge/getSoloQuestData: the detail (description, bgm, no bomb).
		static void QuestData(User u, QuestDef d, JsonData r)
		{
			if (!QuestOpen(u, d)) throw new Fail(-21201, "quest " + d.Id + " is not open");
			foreach (KeyValuePair<string, JsonData> kv in QuestRow(u, d)) r[kv.Key] = kv.Value;
			r["questDesc"] = d.Desc;
			r["bgmId"] = "0";
			r["bombDoraList"] = Arr();
		}

		// A clear: the funds and experience, the first clear's reward; the next quest opens by its After.
		static void ClearQuest(User u, QuestDef d, JsonData r)
		{
			bool first = QuestStatus(u, d.Id) != 2;
			u.Quests[d.Id.ToString()] = 2;
			u.Funds += d.Funds;
			u.PlayerExp += d.Exp;
			r["firstRewardKind"] = (first ? d.RewardKind : -1).ToString();
			r["firstRewardValue"] = d.RewardValue.ToString();
			r["firstRewardCount"] = d.RewardCount.ToString();
			if (first) GiveReward(u, d.RewardKind, d.RewardValue, d.RewardCount);
		}

		// A reward (kind as the client's eItemKind: 5 funds, 4 material, 6 black dragon scale, 0 an item) goes to the player.
		static void GiveReward(User u, int kind, int value, int count)
		{
			if (kind == 5) u.Funds += count;
			else if (kind == 6) u.BlackDragonScale += count;
			else if (kind == 4) u.Material += count;
			else if (kind == 0)
			{
				int n;
				u.Items.TryGetValue(value.ToString(), out n);
				u.Items[value.ToString()] = n + count;
			}
		}

		static void SoloNoBattle(JsonData q, JsonData r)
		{
			User u = Me(q);
			QuestDef d = OpenQuest(u, q);
			if (d.Battle) throw new Fail(-21201, "quest " + d.Id + " is a battle");
			ClearQuest(u, d, r);
		}

		// SoloChallenge/startSoloQuest: the sortie takes its points; the answer is the battle (field, both corps).
		static void SoloStart(JsonData q, JsonData r)
		{
			User u = Me(q);
			QuestDef d = OpenQuest(u, q);
			if (!d.Battle) throw new Fail(-21201, "quest " + d.Id + " has no battle");
			JsonData corps = CorpsUnits(u, int.Parse(Need(q, "corpsNo")));
			if (corps.Count == 0) throw new Fail(-21212, "no corps on that page");
			UseSally(u, "Quest", d.Need, -21208);
			if (QuestStatus(u, d.Id) == 0) u.Quests[d.Id.ToString()] = 1;
			StartBattle(u, "solo", d.Id, r);
			r["cpuId"] = d.No.ToString();
			r["cpuCorpsName"] = d.Name;
			r["cpuTorchHp"] = "1000";
			r["bossId"] = "-1";
			BattleField(r, corps, Reserve(u, q), 0);
			r["cpuCorpsList"] = Enemies(d.Enemies, 0);
		}

		static void StartBattle(User u, string kind, long target, JsonData r)
		{
			u.BattleId = s_State.NextBattleId++;
			u.BattleKind = kind;
			u.BattleTarget = target;
			r["battleId"] = u.BattleId.ToString();
		}

		// The battle a result names must be the one under way.
		static void EndBattle(User u, string kind, JsonData q)
		{
			if (u.BattleKind != kind || NeedLong(q, "battleId") != u.BattleId) throw new Fail(-21201, "no such battle under way");
			u.BattleKind = null;
		}

		// What every battle start holds: the field, time, costs and the player's corps and helper. The win condition: 0 the
		// enemy's fortress falls, 1 the raid's target unit falls.
		static void BattleField(JsonData r, JsonData corps, JsonData reserve, int winCondition)
		{
			r["drawNo"] = "1";
			r["battleFieldNo"] = "1";
			r["winCondition"] = winCondition.ToString();
			r["limitTime"] = "180";
			r["loopStartTime"] = "60";
			r["loopTime"] = "30";
			r["loopCount"] = "0";
			r["laneDistance"] = "1500";
			r["wrathHp"] = "1000";
			r["battleInitCost"] = "10";
			r["battleMaxCost"] = "20";
			r["facilityEclipseEffect"] = "0";
			r["retryMagicStoneCount"] = "5";
			r["userCorpsList"] = corps;
			if (reserve != null) r["reserveUnitData"] = reserve;
		}

		// The enemy corps: one unit a row, the ids from FIRST_ENEMY + 1 (the player's units bear their weapons' ids); the unit
		// numbered target (0: none) is the one to bring down.
		const int FIRST_ENEMY = 1000000;

		static JsonData Enemies(int[][] rows, int target)
		{
			JsonData list = Arr();
			for (int i = 0; i < rows.Length; i++)
			{
				int[] e = rows[i];
				list.Add(Obj("unitId", FIRST_ENEMY + i + 1, "mCharacterId", e[2], "mCharacterLevel", e[3], "mWeaponId", e[0], "mWeaponLevel", e[1], "lineNo", e[4],
					"winTarget", i + 1 == target ? 1 : 0, "eclipseFlag", 0, "triggerCondition", 1, "triggerParam", 0, "triggerTime", i * 5, "hpCorrection", 0,
					"dropRewardKind", -1, "dropRewardValue", -1));
			}
			return list;
		}

		// SoloChallenge/setSoloQuestResult: a win (result 1) clears the quest; a loss keeps only the sortie.
		static void SoloResult(JsonData q, JsonData r)
		{
			User u = Me(q);
			QuestDef d = FindQuest(q);
			EndBattle(u, "solo", q);
			JsonData rewards = Arr();
			if (Need(q, "result") == "1")
			{
				ClearQuest(u, d, r);
				FindRaidOnQuest(u, r);
				rewards.Add(Obj("rewardKind", 5, "rewardValue", 0, "rewardCount", d.Funds));
				r["playerExp"] = d.Exp.ToString();
			}
			else
			{
				r["firstRewardKind"] = "-1";
				r["playerExp"] = "0";
			}
			r["rewardList"] = rewards;
			r["completeRewardKind"] = "-1";
			r["completeRewardValue"] = "-1";
			r["completeRewardCount"] = "0";
			if (!r.ContainsKey("findRaidType")) r["findRaidType"] = "0";
			r["findRareRaidFlg"] = "0";
		}

		// SoloChallenge/retrySoloQuest, findRaid/continueQuest: a continue costs magic stones, which stay behind the store.
		static void Retry(JsonData q, JsonData r)
		{
			User u = Me(q);
			if (u.BattleKind == null) throw new Fail(-21201, "no battle under way");
			if (u.MagicStone < 5) throw new Fail(-20103, "not enough magic stones");
			u.MagicStone -= 5;
			r["magicStone"] = u.MagicStone.ToString();
		}

		//------------------------------------------------------------------
		// Helpers (reserve units): the leaders of the other players' corps.

		static void ReserveList(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			foreach (User o in s_State.Users)
			{
				if (o == u || !o.Started) continue;
				JsonData unit = LeaderUnit(o);
				if (unit != null) list.Add(Helper(o.UserId, o.Name, unit));
			}
			// With no other player yet, a guest (id 0: the first weapon and character masters, level 1) stands in, so that a
			// sortie has a helper to take (the first quest's tutorial asks for one).
			if (list.Count == 0) list.Add(Helper(0, "Guest", Guest()));
			r["reserveUnitList"] = list;
		}

		static JsonData Helper(long userId, string name, JsonData unit)
		{
			JsonData row = Obj("userId", userId, "unitType", 0, "playerName", name, "playerLevel", 1, "wrathLevel", 1, "lastAccessDate", Now.ToString(CLOCK));
			foreach (KeyValuePair<string, JsonData> kv in unit) row[kv.Key] = kv.Value;
			return row;
		}

		// The helper the sortie names (reserveUserId), as the battle's reserveUnitData.
		static JsonData Reserve(User u, JsonData q)
		{
			string id = Str(q, "reserveUserId");
			User o = id == null ? null : s_State.Users.Find(x => x.UserId.ToString() == id && x != u);
			return id == "0" ? Guest() : o == null ? null : LeaderUnit(o);
		}

		static JsonData Guest() { return Unit(new User(), new Weapon { MId = 1 }, 4); }

		//------------------------------------------------------------------
		// Corps missions: a raid boss is found on a won quest battle; each sortie's damage counts until its HP is gone, then
		// its rewards wait. Raid points go to the player's union ranking of the event.

		class RaidDef
		{
			public long QuestId;
			public int Hp, Need, Exp, Funds, Point, FreeKind, FreeValue, FreeCount;
			public string Name, Desc;
			public int[][] Enemies;
		}

		static readonly RaidDef[] RAIDS =
		{
			new RaidDef { QuestId = 3001001, Name = "The Giant of the Old Road", Desc = "A giant found on the road blocks the way. Wear it down with your corps.",
				Hp = 300, Need = 1, Exp = 20, Funds = 100, Point = 10, FreeKind = 5, FreeCount = 500, Enemies = new[] { new[] { 1, 5, 1, 5, 1 }, new[] { 1, 3, 1, 3, 2 } } },
		};

		// The corps event the ranking counts (kind 1), open from a month before to a month after the server's start.
		static readonly DateTime EVENT_START = DateTime.Today.AddDays(-30), EVENT_END = DateTime.Today.AddDays(30);

		static RaidDef RaidOf(Raid r) { return Array.Find(RAIDS, d => d.QuestId == r.QuestId); }

		// The player's raid of the request (findRaidDtlId); subdued ones only when asked for.
		static Raid FindRaid(User u, JsonData q, bool subdued)
		{
			long id = NeedLong(q, "findRaidDtlId");
			Raid raid = u.Raids.Find(x => x.DtlId == id && !x.Ended && (x.SubduedAt != null) == subdued);
			if (raid == null) throw new Fail(-21501, "no raid " + id);
			return raid;
		}

		static void RaidEvents(JsonData q, JsonData r)
		{
			Me(q);
			r["eventList"] = Arr();
			r["eventList"].Add(Obj("eventKind", 1, "eventId", 1, "eventName", "Corps Mission Week", "eventContent", "Subdue the giants found on your quests.",
				"startDt", EVENT_START.ToString(CLOCK), "endDt", EVENT_END.ToString(CLOCK), "imageId", 1, "rankEndDt", EVENT_END.ToString(CLOCK),
				"combo", 0, "comboEndDt", "", "comboRate", 0, "unionNeedCount", 0, "unionSubdueCount", 0));
			r["arrivalEventList"] = Arr();
		}

		// village/getVillageUpdateData: whether a raid is under way, and whether a subdued one's rewards wait.
		static void RaidFlags(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["findRaidFlag"] = u.Raids.Exists(x => x.SubduedAt == null && !x.Ended) ? "1" : "0";
			r["findRaidRewardFlag"] = u.Raids.Exists(x => x.SubduedAt != null && !x.Ended && !x.FreeTaken) ? "1" : "0";
		}

		// findRaid/getFindQuestList: the raids under way.
		static void RaidQuests(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			foreach (Raid raid in u.Raids)
			{
				if (raid.SubduedAt != null || raid.Ended) continue;
				RaidDef d = RaidOf(raid);
				list.Add(Obj("findRaidId", raid.DtlId, "findRaidDtlId", raid.DtlId, "eventKind", 1, "eventId", 1, "questId", d.QuestId, "questNo", d.QuestId,
					"questName", d.Name, "questContent", d.Desc, "questImageId", 1, "questEndDt", EVENT_END.ToString(CLOCK), "bgmId", 1, "bossImageId", 1,
					"illumination", 0, "difficulty", 1, "sallyPoint", d.Need, "sallyCount", raid.Sallies, "raidTotalHp", d.Hp, "totalDamage", raid.Damage,
					"findUserId", u.UserId, "findUserName", u.Name, "subduePoint", d.Point, "findDt", raid.FoundAt, "bombDoraFlg", 0));
			}
			r["questList"] = list;
			r["bombDoraList"] = Arr();
		}

		static void RaidHistory(JsonData q, JsonData r)
		{
			User u = Me(q);
			long id = NeedLong(q, "findRaidId");
			Raid raid = u.Raids.Find(x => x.DtlId == id);
			if (raid == null) throw new Fail(-21501, "no raid " + id);
			r["questHstList"] = Arr();
			if (raid.Sallies > 0) r["questHstList"].Add(Obj("userId", u.UserId, "userName", u.Name, "sallyCount", raid.Sallies, "damage", raid.Damage, "damageDt", raid.SubduedAt ?? raid.FoundAt));
		}

		// findRaid/getFindRewardList: subdued raids and their rewards: the free one, and two that cost magic stones, waiting
		// until the event ends (rewardDt).
		static void RaidRewards(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["useMagicStone_1"] = "10";
			r["useMagicStone_2"] = "20";
			JsonData list = Arr();
			foreach (Raid raid in u.Raids)
			{
				if (raid.SubduedAt == null || raid.Ended) continue;
				RaidDef d = RaidOf(raid);
				JsonData row = Obj("findRaidId", raid.DtlId, "findRaidDtlId", raid.DtlId, "eventKind", 1, "eventId", 1, "questId", d.QuestId, "questName", d.Name,
					"bossImageId", 1, "illumination", 0, "difficulty", 1, "findUserId", u.UserId, "findUserName", u.Name,
					"freeRewardKind", d.FreeKind, "freeRewardValue", d.FreeValue, "freeRewardCount", d.FreeCount, "freeRewardFlg", raid.FreeTaken ? 1 : 0, "freePosKind", raid.FreePos,
					"buyRewardKind_1", 4, "buyRewardValue_1", 0, "buyRewardCount_1", 300, "buyRewardFlg_1", 0, "buyPosKind_1", 0,
					"buyRewardKind_2", 5, "buyRewardValue_2", 0, "buyRewardCount_2", 1000, "buyRewardFlg_2", 0, "buyPosKind_2", 0, "subdueDt", raid.SubduedAt, "rewardDt", EVENT_END.ToString(CLOCK));
				list.Add(row);
			}
			r["rewardList"] = list;
		}

		// findRaid/rcvFindReward: the free reward (rcvRewardKind 0) is the player's; the others cost magic stones. The client
		// gives the rewards in their order (the free one from the first box opened, whichever it is) and sends the box
		// (rcvPosKind 1 to 3), which the list sends back as the reward's posKind, so the box opened shows open again.
		static void RaidTakeReward(JsonData q, JsonData r)
		{
			User u = Me(q);
			Raid raid = FindRaid(u, q, true);
			RaidDef d = RaidOf(raid);
			string kind = Need(q, "rcvRewardKind");
			if (kind != "0") throw new Fail(-20103, "not enough magic stones");
			if (raid.FreeTaken) throw new Fail(-21502, "reward already taken");
			raid.FreeTaken = true;
			raid.FreePos = int.Parse(Need(q, "rcvPosKind"));
			GiveReward(u, d.FreeKind, d.FreeValue, d.FreeCount);
		}

		// findRaid/sallyFindQuest: the raid's sortie points, the boss's HP left, both corps.
		static void RaidStart(JsonData q, JsonData r)
		{
			User u = Me(q);
			Raid raid = FindRaid(u, q, false);
			RaidDef d = RaidOf(raid);
			JsonData corps = CorpsUnits(u, int.Parse(Need(q, "corpsNo")));
			if (corps.Count == 0) throw new Fail(-21503, "no corps on that page");
			UseSally(u, "Find", d.Need, -21508);
			raid.Sallies++;
			StartBattle(u, "raid", raid.DtlId, r);
			r["cpuCorpsName"] = d.Name;
			r["cpuTorchHp"] = "1000";
			r["raidTotalHp"] = d.Hp.ToString();
			r["totalDamage"] = raid.Damage.ToString();
			r["bossId"] = (FIRST_ENEMY + 1).ToString();
			BattleField(r, corps, Reserve(u, q), 1);
			r["cpuCorpsList"] = Enemies(d.Enemies, 1);
		}

		// findRaid/resultFindQuest: the damage dealt counts; the raid is subdued when its HP is gone.
		static void RaidResult(JsonData q, JsonData r)
		{
			User u = Me(q);
			Raid raid = FindRaid(u, q, false);
			RaidDef d = RaidOf(raid);
			EndBattle(u, "raid", q);
			// The client sends the boss's damage in all (its HP less what is left), this sortie's and the ones before.
			int damage = Math.Min(d.Hp, Math.Max(raid.Damage, int.Parse(Need(q, "damage"))));
			int point = (damage - raid.Damage) / 100;
			raid.Damage = damage;
			if (raid.Damage >= d.Hp)
			{
				raid.SubduedAt = Now.ToString(CLOCK);
				point += d.Point;
			}
			u.RaidPoint += point;
			u.Funds += d.Funds;
			u.PlayerExp += d.Exp;
			r["playerExp"] = d.Exp.ToString();
			r["eventPoint"] = point.ToString();
			r["eventType"] = "0";
			r["rewardList"] = Arr();
			r["rewardList"].Add(Obj("rewardKind", 5, "rewardValue", 0, "rewardCount", d.Funds));
			r["completeRewardKind"] = "-1";
			r["completeRewardValue"] = "-1";
			r["completeRewardCount"] = "0";
			r["findRaidType"] = "0";
			r["findRareRaidFlg"] = "0";
		}

		// A won quest battle finds the raid when the player has none under way.
		static void FindRaidOnQuest(User u, JsonData r)
		{
			if (u.Raids.Exists(x => x.SubduedAt == null && !x.Ended)) return;
			u.Raids.Add(new Raid { DtlId = s_State.NextRaidId++, QuestId = RAIDS[0].QuestId, FoundAt = Now.ToString(CLOCK) });
			r["findRaidType"] = "1";
		}

		// The event's union ranking: each union's members' raid points (players with no union are not ranked).
		static void RaidRank(JsonData q, JsonData r, bool top10)
		{
			User u = Me(q);
			Dictionary<long, int> points = new Dictionary<long, int>();
			Dictionary<long, string> names = new Dictionary<long, string>();
			foreach (User o in s_State.Users)
			{
				long id;
				string name;
				if (!UnionOf(o, out id, out name)) continue;
				int p;
				points.TryGetValue(id, out p);
				points[id] = p + o.RaidPoint;
				names[id] = name;
			}
			List<long> order = new List<long>(points.Keys);
			order.Sort((a, b) => points[b].CompareTo(points[a]));
			r["updateDt"] = Now.ToString(CLOCK);
			r["arrivalTotalPoint"] = u.RaidPoint.ToString();
			long mine;
			string myName;
			if (UnionOf(u, out mine, out myName)) r["rankData"] = Obj("totalPoint", points[mine], "unionId", mine, "unionName", myName);
			JsonData list = Arr();
			for (int i = 0; i < order.Count && (!top10 || i < 10); i++) list.Add(Obj("rank", i + 1, "totalPoint", points[order[i]], "unionId", order[i], "unionName", names[order[i]]));
			r["rankList"] = list;
		}

		static void RaidRankRewards(JsonData q, JsonData r)
		{
			Me(q);
			r["rankRewardList"] = Arr();
			r["rankRewardList"].Add(Obj("fromRank", 1, "toRank", 1, "rewardList", RewardList(5, 0, 5000)));
			r["rankRewardList"].Add(Obj("fromRank", 2, "toRank", 10, "rewardList", RewardList(5, 0, 2000)));
			r["arrivalData"] = Obj("arrivalEventId", 0, "totalPoint", 0, "arrivalRewardList", Arr());
		}

		static JsonData RewardList(int kind, int value, int count)
		{
			JsonData list = Arr();
			list.Add(Obj("rewardKind", kind, "rewardValue", value, "rewardCount", count));
			return list;
		}

		//------------------------------------------------------------------
		// Arena: one ranked event; the opponents are the other players' corps; a win moves the rank points.

		const int ARENA_EVENT = 1;

		static void ArenaEvents(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["updateDt"] = Now.ToString(CLOCK);
			r["combo"] = "0";
			r["comboEndDt"] = "";
			r["comboRate"] = "0";
			r["maxBattleCount"] = "10";
			r["rankEventList"] = Arr();
			r["rankEventList"].Add(Obj("rankEventId", ARENA_EVENT, "rankEventViewFlg", 1, "rankEventName", "Arena Season 1", "rankEventContent", "Battle the other players' corps.",
				"regulationType1", 0, "regulationValue1", 0, "regulationType2", 0, "regulationValue2", 0, "regulationType3", 0, "regulationValue3", 0,
				"useArenaPoint", 1, "startDt", EVENT_START.ToString(CLOCK), "endDt", EVENT_END.ToString(CLOCK), "rankEndDt", EVENT_END.ToString(CLOCK),
				"bannerNo", 1, "bannerUrl", "", "tranType", 0, "bgmId", 2, "rank", ArenaRankOf(u), "category", 1, "participant", ArenaRanked().Count,
				"rankPoint", u.ArenaRankPoint, "corpsNo", 0));
			r["arrivalEventList"] = Arr();
		}

		// Players who have fought in the arena, best first.
		static List<User> ArenaRanked()
		{
			List<User> list = s_State.Users.FindAll(x => x.ArenaBattles > 0);
			list.Sort((a, b) => b.ArenaRankPoint != a.ArenaRankPoint ? b.ArenaRankPoint.CompareTo(a.ArenaRankPoint) : a.UserId.CompareTo(b.UserId));
			return list;
		}

		static int ArenaRankOf(User u) { return ArenaRanked().IndexOf(u) + 1; }

		// Arena/getArenaBattleList: each other player with a corps, as an opponent (its id is the opponent's user id).
		static void ArenaBattles(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["combo"] = "0";
			r["comboEndDt"] = "";
			r["comboRate"] = "0";
			JsonData list = Arr();
			u.ArenaOpponents.Clear();
			foreach (User o in s_State.Users)
			{
				if (o == u || !o.Started) continue;
				JsonData units = CorpsUnits(o, o.ActiveCorps);
				if (units.Count == 0) continue;
				u.ArenaOpponents.Add(o.UserId);
				list.Add(Obj("userArenaBattleId", o.UserId, "userId", o.UserId, "playerName", o.Name, "unionName", "", "rank", ArenaRankOf(o), "rankPoint", o.ArenaRankPoint,
					"category", 1, "leaderCorpsPosition", 0, "supportForce", 0, "unitList", units));
			}
			r["battleList"] = list;
		}

		// Arena/sallyArenaBattle: the opponent of the list (userArenaBattleId), or the next one (0) in a run of matches.
		static void ArenaStart(JsonData q, JsonData r)
		{
			User u = Me(q);
			long id = NeedLong(q, "userArenaBattleId");
			if (id == 0 && u.ArenaOpponents.Count > 0) id = u.ArenaOpponents[0];
			if (!u.ArenaOpponents.Contains(id)) throw new Fail(-21801, "no such opponent");
			User o = s_State.Users.Find(x => x.UserId == id);
			JsonData corps = CorpsUnits(u, int.Parse(Need(q, "corpsNo")));
			if (corps.Count == 0) throw new Fail(-21212, "no corps on that page");
			UseSally(u, "Arena", 1, -20106);
			StartBattle(u, "arena", o.UserId, r);
			r["userId"] = o.UserId.ToString();
			r["playerName"] = o.Name;
			r["cpuTorchHp"] = "1000";
			BattleField(r, corps, null, 0);
			r["cpuCorpsList"] = CorpsUnits(o, o.ActiveCorps);
			r["cpuSupportList"] = Arr();
		}

		// Arena/resultArenaBattle: a win gives 10 rank points, a loss takes 5.
		static void ArenaResult(JsonData q, JsonData r)
		{
			User u = Me(q);
			EndBattle(u, "arena", q);
			bool win = Need(q, "result") == "1";
			int point = win ? 10 : -5;
			u.ArenaRankPoint = Math.Max(0, u.ArenaRankPoint + point);
			u.ArenaBattles++;
			if (win) u.ArenaWins++;
			u.PlayerExp += 10;
			r["playerExp"] = "10";
			r["rank"] = ArenaRankOf(u).ToString();
			r["point"] = point.ToString();
			r["rankPoint"] = u.ArenaRankPoint.ToString();
			r["comboCount"] = "0";
			r["comboPoint"] = "0";
			r["timePoint"] = "0";
			r["timeOverFlg"] = "0";
			r["rewardList"] = Arr();
			r["completeRewardKind"] = "-1";
			r["completeRewardValue"] = "-1";
			r["completeRewardCount"] = "0";
			r["findRaidType"] = "0";
			r["findRareRaidFlg"] = "0";
		}

		static void ArenaRank(JsonData q, JsonData r, bool top10)
		{
			User u = Me(q);
			List<User> ranked = ArenaRanked();
			r["updateDt"] = Now.ToString(CLOCK);
			int mine = ranked.IndexOf(u) + 1;
			if (mine > 0) r["rankData"] = Obj("rank", mine, "rankPoint", u.ArenaRankPoint, "totalPoint", u.ArenaRankPoint, "userId", u.UserId, "playerName", u.Name);
			JsonData list = Arr();
			for (int i = 0; i < ranked.Count && (!top10 || i < 10); i++)
				list.Add(Obj("rank", i + 1, "rankPoint", ranked[i].ArenaRankPoint, "userId", ranked[i].UserId, "playerName", ranked[i].Name, "category", 1));
			r["rankList"] = list;
		}

		static void ArenaRewards(JsonData q, JsonData r)
		{
			Me(q);
			r["rankRewardList"] = Arr();
			r["rankRewardList"].Add(Obj("fromRank", 1, "toRank", 1, "fromPoint", 0, "toPoint", 0, "category", 1, "rewardList", RewardList(5, 0, 3000)));
			r["rankRewardList"].Add(Obj("fromRank", 2, "toRank", 10, "fromPoint", 0, "toPoint", 0, "category", 1, "rewardList", RewardList(5, 0, 1000)));
			r["arrivalData"] = Obj("arrivalEventId", 0, "totalPoint", 0, "arrivalRewardList", Arr());
		}

		//------------------------------------------------------------------
		// Expeditions: set a corps of characters for one, send it; after its time it comes back with its rewards.

		class ConquestDef
		{
			public long Id;
			public int Minutes, Level, Funds, Material, Exp;
			public string Name, Desc;
		}

		static readonly ConquestDef[] CONQUESTS =
		{
			new ConquestDef { Id = 1, Name = "Scout the Northern Woods", Desc = "Look for the bandits' tracks in the woods.", Minutes = 1, Level = 1, Funds = 300, Material = 100, Exp = 15 },
			new ConquestDef { Id = 2, Name = "Escort the Caravan", Desc = "See the merchants' caravan safely to the next town.", Minutes = 30, Level = 2, Funds = 800, Material = 300, Exp = 40 },
		};

		static ConquestDef FindConquest(JsonData q)
		{
			long id = NeedLong(q, "conquestId");
			ConquestDef d = Array.Find(CONQUESTS, x => x.Id == id);
			if (d == null) throw new Fail(-21201, "no expedition " + id);
			return d;
		}

		static Conquest ConquestOf(User u, long id)
		{
			Conquest c = u.Conquests.Find(x => x.Id == id);
			if (c == null) u.Conquests.Add(c = new Conquest { Id = id });
			return c;
		}

		static JsonData ConquestRow(ConquestDef d)
		{
			JsonData rewards = RewardList(5, 0, d.Funds);
			rewards.Add(Obj("rewardKind", 4, "rewardValue", 0, "rewardCount", d.Material));
			return Obj("conquestId", d.Id, "conquestName", d.Name, "conquestDesc", d.Desc, "requiredTime", d.Minutes, "difficultyLevel", d.Level,
				"imageId", d.Id, "placeId", d.Id, "recommendList", Arr(), "rewardList", rewards);
		}

		static JsonData ConquestCorpsList(Conquest c)
		{
			JsonData list = Arr();
			for (int i = 0; i < c.Charas.Count; i++) list.Add(Obj("position", i, "charaId", c.Charas[i]));
			return list;
		}

		static void ConquestList(JsonData q, JsonData r)
		{
			Me(q);
			r["maxUnderListCount"] = "1";
			JsonData list = Arr();
			foreach (ConquestDef d in CONQUESTS) list.Add(ConquestRow(d));
			r["conquestList"] = list;
		}

		static void ConquestCorps(JsonData q, JsonData r)
		{
			User u = Me(q);
			ConquestDef d = FindConquest(q);
			r["conquestId"] = d.Id.ToString();
			r["corpsList"] = ConquestCorpsList(ConquestOf(u, d.Id));
		}

		// Conquest/editConquestCorps: the characters (each takes up its weapon, which the client reads back as its equipped one)
		// by position; more of them, a better chance.
		static void ConquestEdit(JsonData q, JsonData r)
		{
			User u = Me(q);
			ConquestDef d = FindConquest(q);
			Conquest c = ConquestOf(u, d.Id);
			if (c.EndAt != null) throw new Fail(-21201, "that expedition is under way");
			c.Charas.Clear();
			c.Weapons.Clear();
			if (q.ContainsKey("charaId"))
			{
				JsonData charas = q["charaId"], weapons = q["weaponId"];
				for (int i = 0; i < charas.Count; i++)
				{
					c.Charas.Add(long.Parse(charas[i].ToString()));
					c.Weapons.Add(long.Parse(weapons[i].ToString()));
					Equip(u, MyWeapon(u, weapons[i].ToString()), c.Charas[i]);
				}
			}
			r["successRate"] = Math.Min(100, 40 + 20 * c.Charas.Count).ToString();
			r["requiredMinute"] = d.Minutes.ToString();
			r["requiredSeconds"] = "0";
		}

		// Conquest/sallyConquest: one expedition at a time, and not without a corps.
		static void ConquestSally(JsonData q, JsonData r)
		{
			User u = Me(q);
			ConquestDef d = FindConquest(q);
			Conquest c = ConquestOf(u, d.Id);
			if (c.Charas.Count == 0) throw new Fail(-21212, "no corps set for that expedition");
			if (u.Conquests.Exists(x => x.EndAt != null)) throw new Fail(-21213, "an expedition is already under way");
			c.StartAt = Now.ToString(CLOCK);
			c.EndAt = Now.AddMinutes(d.Minutes).ToString(CLOCK);
		}

		static void ConquestUnder(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			foreach (Conquest c in u.Conquests)
			{
				if (c.EndAt == null) continue;
				JsonData row = ConquestRow(Array.Find(CONQUESTS, x => x.Id == c.Id));
				row["conquestStartDt"] = c.StartAt;
				row["conquestEndDt"] = c.EndAt;
				row["corpsList"] = ConquestCorpsList(c);
				list.Add(row);
			}
			r["conquestUnderList"] = list;
		}

		// Conquest/resultConquest: the expeditions whose time has passed come back with their rewards.
		static void ConquestResult(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			foreach (Conquest c in u.Conquests)
			{
				DateTime end;
				if (c.EndAt == null || !DateTime.TryParse(c.EndAt, out end) || end > Now) continue;
				ConquestDef d = Array.Find(CONQUESTS, x => x.Id == c.Id);
				u.Funds += d.Funds;
				u.Material += d.Material;
				u.PlayerExp += d.Exp;
				JsonData weapons = Arr(), charas = Arr();
				foreach (long w in c.Weapons) weapons.Add(Obj("weaponId", w, "weaponExp", 0));
				foreach (long ch in c.Charas) charas.Add(Obj("characterId", ch, "characterExp", 0));
				list.Add(Obj("conquestId", d.Id, "conquestResult", 1, "playerExpPoint", d.Exp, "funds", d.Funds, "material", d.Material,
					"weaponExpPointList", weapons, "characterExpPointList", charas, "rewardList", Arr()));
				c.StartAt = c.EndAt = null;
			}
			r["conquestRewardList"] = list;
		}

		static void ConquestCancel(JsonData q, JsonData r)
		{
			User u = Me(q);
			Conquest c = ConquestOf(u, FindConquest(q).Id);
			if (c.EndAt == null) throw new Fail(-21201, "that expedition is not under way");
			c.StartAt = c.EndAt = null;
		}

		//------------------------------------------------------------------
		// What other areas keep: the player's corps (WeaponActions.cs) and union (SocialActions.cs).

		// The units of an organize page (weapons and the characters carrying them), under the names the battle, the helper
		// list and the arena list read.
		static JsonData CorpsUnits(User u, int page)
		{
			JsonData list = Arr();
			if (page < 0 || page >= u.CorpsList.Count) return list;
			long[] units = u.CorpsList[page].Units;
			for (int pos = 0; pos < units.Length; pos++)
			{
				Weapon w = u.Weapons.Find(x => x.Id == units[pos]);
				if (w != null) list.Add(Unit(u, w, pos));
			}
			return list;
		}

		static JsonData Unit(User u, Weapon w, int pos)
		{
			Chara c = u.Characters.Find(x => x.Id == w.CharaId) ?? new Chara { Id = -1, MId = 1 };
			JsonData j = Obj("corpsPosition", pos, "unitId", w.Id, "weaponId", w.Id, "mWeaponId", w.MId, "weaponLevel", w.Level, "weaponLevelMax", w.LevelMax,
				"weaponRank", w.Rank, "weaponTotalExp", w.Exp, "weaponExpPoint", w.Exp, "characterId", c.Id, "mCharacterId", c.MId, "mCharaId", c.MId,
				"characterLevel", c.Level, "charaLevel", c.Level, "characterTotalExp", c.Exp, "charaExpPoint", c.Exp);
			for (int i = 0; i < 3; i++)
			{
				j["pSkill" + (i + 1) + "Id"] = w.SkillId[i].ToString();
				j["pSkill" + (i + 1) + "Level"] = w.SkillLevel[i].ToString();
			}
			return j;
		}

		// The leader of the player's active corps, as a helper.
		static JsonData LeaderUnit(User u)
		{
			if (u.ActiveCorps < 0 || u.ActiveCorps >= u.CorpsList.Count) return null;
			Weapon w = u.Weapons.Find(x => x.Id == u.CorpsList[u.ActiveCorps].Leader);
			return w == null ? null : Unit(u, w, 4);
		}

		// The player's union (SocialActions), as the ranking counts it.
		static bool UnionOf(User u, out long id, out string name)
		{
			Union n = UnionOf(u);
			id = n != null ? n.Id : -1;
			name = n != null ? n.Name : null;
			return n != null;
		}
	}
}
