// A plain stand-in for the game's server: trade, gacha, weapon enhancement, corps and support, inventory; NewArmy.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace GameServer
{
	// A weapon the player owns: its master row, level, rank, the character that carries it (-1: none), its skills.
	public class Weapon
	{
		public long Id;
		public int MId, Level = 1, Exp, Rank, LevelMax = 99;
		public long CharaId = -1;
		public bool Favorite;
		public int[] SkillId = new int[3], SkillLevel = new int[3];
	}

	public class Chara
	{
		public long Id;
		public int MId, Level = 1, Exp;
	}

	// A corps: the weapon at each of its four positions (-1: empty) and its leader's weapon.
	public class Corps
	{
		public long[] Units = { -1, -1, -1, -1 };
		public long Leader = -1;
	}

	public class Support
	{
		public long WeaponId;
		public int Type, Value;
	}

	public partial class User
	{
		public List<Weapon> Weapons = new List<Weapon>();
		public List<Chara> Characters = new List<Chara>();
		public List<Corps> CorpsList = new List<Corps>();
		public List<Support> Supports = new List<Support>();
		public int ActiveCorps, WeaponMax = 50;
		public int StampPoint;							// gacha draws on the stamp card
		public List<int> StampRewards = new List<int>();	// the stamp card's rewards taken (their points)
		public long NextWeaponId = 1, NextCharaId = 1;
	}

	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_WeaponActions = new Dictionary<string, Handler>
		{
			{ "weapon/getWeaponList", WeaponList },
			{ "character/getUserCharacterList", CharaList },
			{ "Support/getSupportList", SupportList },
			{ "corps/getCorpsList", CorpsList },
			// Trade (TradeNetGetTradeList, TradeDialogNetExecute).
			{ "Trade/getTradeList", TradeList },
			{ "Trade/excuteTrade", ExecuteTrade },
			// Gacha and its stamp card (GachaNet*, VillageHomeNetGetGachaList).
			{ "Gacha/getGachaList", GachaList },
			{ "Gacha/weaponGacha", (q, r) => Draw(q, r, false) },
			{ "Gacha/itemGacha", (q, r) => Draw(q, r, true) },
			{ "Gacha/getGachaStampList", StampList },
			{ "Gacha/getGachaStampRewardDtlList", StampRewardDetail },
			{ "Gacha/setGachaStampReward", TakeStampReward },
			// Enhancement (VillageEnhance*, SelListNetSell, VillageInfoNetChargeWeaponMax, ComNetReqWeapon*).
			{ "weapon/getWeaponEvent", (q, r) => Me(q) },				// no weaponRankEvent: no rank event
			{ "weapon/weaponLevelUp", LevelUp },
			{ "Weapon/weaponSkillLevelUp", SkillLevelUp },			// sent as "/Weapon/weaponSkillLevelUp"; the server takes the path without its leading slash
			{ "weapon/weaponSkillGrant", SkillGrant },
			{ "weapon/weaponEvolution", Evolution },
			{ "weapon/saleWeapon", Sale },
			{ "Weapon/chargeWeaponMax", ChargeWeaponMax },
			{ "Weapon/setWeaponFavorite", (q, r) => MyWeapon(Me(q), Need(q, "weaponId")).Favorite = Need(q, "favorite") == "1" },
			{ "weapon/setCharaToWeapon", (q, r) => { User u = Me(q); Equip(u, MyWeapon(u, Need(q, "weaponId")), long.Parse(Need(q, "charaId"))); } },
			{ "weapon/removeCharaToWeapon", (q, r) => { User u = Me(q); Equip(u, MyWeapon(u, Need(q, "weaponId")), -1); } },
			// Corps and support units (OrganizeNetSave*, VillageQuestNetSetOrgCurrent, ComNetSetSupportData).
			{ "corps/editCorps", EditCorps },
			{ "corps/editActiveCorpsNo", (q, r) => { User u = Me(q); u.ActiveCorps = CorpsNo(u, Need(q, "corpsNo")); } },
			{ "Support/editSupport", EditSupport },
		};

		// The master rows that ship (GameData/1/Com/Param), read as ComLoad reads them.
		static readonly Dictionary<string, int[]> s_Masters = new Dictionary<string, int[]>();

		static int[] Master(string name)
		{
			int[] v;
			if (!s_Masters.TryGetValue(name, out v))
			{
				byte[] b = File.ReadAllBytes(Path.Combine(Program.s_DataDir, Program.DATA_VER + "/Com/Param/" + name + ".bytes"));
				v = new int[b.Length / 4];
				for (int i = 0; i < v.Length; i++) v[i] = BitConverter.ToInt32(b, i * 4);
				s_Masters[name] = v;
			}
			return v;
		}

		// A row of a table of a count and rows of n ints whose slot `key` is the row's id (WeaponParam1: 65, slot 0;
		// ItemParam1: 10, slot 0).
		static int[] Row(string name, int n, int id, string what)
		{
			int[] v = Master(name);
			for (int i = 0; i < v[0]; i++)
			{
				if (v[1 + i * n] == id) { int[] row = new int[n]; Array.Copy(v, 1 + i * n, row, 0, n); return row; }
			}
			throw new Fail(-20300, "no " + what + " " + id);
		}

		static int[] WeaponRow(int mid) { return Row("WeaponParam1", 65, mid, "weapon"); }

		// WeaponSkillParam1: a count, then per skill its id and slots 1-222, where slot 10 (n) gives the length of the two
		// level runs at slots 11 and 112 (at least one value each); the row holds slots 0-222.
		static int[] SkillRow(int id)
		{
			int[] v = Master("WeaponSkillParam1");
			for (int i = 0, at = 1; i < v[0]; i++)
			{
				int[] row = new int[223];
				row[0] = v[at++];
				for (int s = 1; s <= 10; s++) row[s] = v[at++];
				int n = Math.Max(row[10], 1);
				for (int k = 0; k < n; k++) row[11 + k] = v[at++];
				row[111] = v[at++];
				for (int k = 0; k < n; k++) row[112 + k] = v[at++];
				for (int s = 212; s <= 222; s++) row[s] = v[at++];
				if (row[0] == id) return row;
			}
			throw new Fail(-20300, "no skill " + id);
		}

		// WeaponLevelUpParam: 7 rarities x (need, gain, funds) x 200 levels.
		static int LevelUpInfo(int rare, int info, int level)
		{
			return Master("WeaponLevelUpParam")[(rare * 3 + info) * 200 + Math.Min(Math.Max(level, 1), 200) - 1];
		}

		// A new weapon of master row mid, at level 1 with the row's passive skills (slots 40, 42, 44 and their levels).
		static Weapon NewWeapon(User u, int mid)
		{
			int[] row = WeaponRow(mid);
			Weapon w = new Weapon { Id = u.NextWeaponId++, MId = mid };
			for (int i = 0; i < 3; i++)
			{
				w.SkillId[i] = row[40 + i * 2];
				w.SkillLevel[i] = row[41 + i * 2];
			}
			u.Weapons.Add(w);
			return w;
		}

		// A new player: four characters, each carrying one of the first four weapons, all four in the first of five corps;
		// weapon 54, which the summoning screen's tutorial draws on the client without a request (GachaMainView, drama
		// state 01_01_230_B) and the organisation's tutorial then equips; three gacha tickets.
		static partial void NewArmy(User u)
		{
			for (int i = 0; i < 5; i++) u.CorpsList.Add(new Corps());
			for (int i = 0; i < 4; i++)
			{
				Chara c = new Chara { Id = u.NextCharaId++, MId = i + 1 };
				u.Characters.Add(c);
				Weapon w = NewWeapon(u, i + 1);
				w.CharaId = c.Id;
				u.CorpsList[0].Units[i] = w.Id;
			}
			u.CorpsList[0].Leader = u.CorpsList[0].Units[0];
			NewWeapon(u, 54);
			AddItem(u, GACHA_TICKET, 3);
		}

		static JsonData WeaponJson(Weapon w)
		{
			JsonData j = new JsonData();
			j["id"] = w.Id.ToString();
			j["mId"] = w.MId.ToString();
			j["level"] = w.Level.ToString();
			j["exp"] = w.Exp.ToString();
			j["rank"] = w.Rank.ToString();
			j["levelMax"] = w.LevelMax.ToString();
			j["uCharaId"] = w.CharaId.ToString();
			j["favorite"] = w.Favorite ? "1" : "0";
			return SkillList(w, j);
		}

		// ComNetGetWeaponList: the player's weapons, or another user's (targetUserId), or the ones named (weaponId).
		static void WeaponList(JsonData q, JsonData r)
		{
			User u = Me(q);
			string target = Str(q, "targetUserId");
			if (target != null) u = s_State.Users.Find(x => x.UserId.ToString() == target);
			if (u == null) throw new Fail(-20901, "no user " + target);
			List<string> ids = new List<string>();
			if (q.ContainsKey("weaponId") && q["weaponId"].IsArray) foreach (JsonData id in q["weaponId"]) ids.Add(id.ToString());
			JsonData list = Arr();
			foreach (Weapon w in u.Weapons)
			{
				if (ids.Count == 0 || ids.Contains(w.Id.ToString())) list.Add(WeaponJson(w));
			}
			r["weaponList"] = list;
		}

		static void CharaList(JsonData q, JsonData r)
		{
			JsonData list = Arr();
			foreach (Chara c in Me(q).Characters)
			{
				JsonData j = new JsonData();
				j["id"] = c.Id.ToString();
				j["mId"] = c.MId.ToString();
				j["characterLevel"] = c.Level.ToString();
				j["expPoint"] = c.Exp.ToString();
				list.Add(j);
			}
			r["characterList"] = list;
		}

		static void SupportList(JsonData q, JsonData r)
		{
			JsonData list = Arr();
			foreach (Support s in Me(q).Supports)
			{
				JsonData j = new JsonData();
				j["weaponId"] = s.WeaponId.ToString();
				j["supportType"] = s.Type.ToString();
				j["supportValue"] = s.Value.ToString();
				list.Add(j);
			}
			r["supportList"] = list;
		}

		// OrganizeNetLoadOrganize, ComNetOrgExpLoad: the active corps and each corps' units by position.
		static void CorpsList(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			for (int no = 0; no < u.CorpsList.Count; no++)
			{
				Corps c = u.CorpsList[no];
				JsonData j = new JsonData();
				j["corpsNo"] = no.ToString();
				j["leaderId"] = c.Leader.ToString();
				JsonData units = Arr();
				for (int pos = 0; pos < c.Units.Length; pos++)
				{
					Weapon w = u.Weapons.Find(x => x.Id == c.Units[pos]);
					JsonData unit = new JsonData();
					unit["position"] = pos.ToString();
					unit["weaponId"] = c.Units[pos].ToString();
					unit["mWeaponId"] = w != null ? w.MId.ToString() : "-1";
					units.Add(unit);
				}
				j["unitList"] = units;
				list.Add(j);
			}
			r["activeNo"] = u.ActiveCorps.ToString();
			r["corpsList"] = list;
		}

		// The values of a key the client sends once or as an array (AddParamAllay).
		static List<string> All(JsonData q, string key)
		{
			List<string> list = new List<string>();
			if (q.IsObject && q.ContainsKey(key) && q[key] != null)
			{
				if (q[key].IsArray) foreach (JsonData v in q[key]) list.Add(v.ToString());
				else list.Add(q[key].ToString());
			}
			return list;
		}

		static Weapon MyWeapon(User u, string id)
		{
			Weapon w = u.Weapons.Find(x => x.Id.ToString() == id);
			if (w == null) throw new Fail(-20300, "no weapon " + id);
			return w;
		}

		static int CorpsNo(User u, string no)
		{
			int n = int.Parse(no);
			if (n < 0 || n >= u.CorpsList.Count) throw new Fail(-20300, "no corps " + no);
			return n;
		}

		static int Item(User u, int id)
		{
			int n;
			return u.Items.TryGetValue(id.ToString(), out n) ? n : 0;
		}

		static void AddItem(User u, int id, int count)
		{
			u.Items[id.ToString()] = Item(u, id) + count;
		}

		static void Pay(User u, int funds)
		{
			if (u.Funds < funds) throw new Fail(-20401, "Not enough funds: " + funds + " needed, " + u.Funds + " held.");
			u.Funds -= funds;
		}

		// A character takes up a weapon (charaId -1: the weapon is put down); the weapon it carried before is put down.
		static void Equip(User u, Weapon w, long charaId)
		{
			if (charaId >= 0)
			{
				if (!u.Characters.Exists(c => c.Id == charaId)) throw new Fail(-20300, "no character " + charaId);
				foreach (Weapon o in u.Weapons) if (o.CharaId == charaId && o != w) Equip(u, o, -1);
			}
			w.CharaId = charaId;
			if (charaId < 0) foreach (Corps c in u.CorpsList) Leave(c, w.Id);
		}

		static void Leave(Corps c, long weaponId)
		{
			for (int i = 0; i < c.Units.Length; i++) if (c.Units[i] == weaponId) c.Units[i] = -1;
			if (c.Leader == weaponId) c.Leader = Array.Find(c.Units, x => x >= 0);
			if (c.Leader == 0) c.Leader = -1;
		}

		// A weapon given up as material or sold: one that a character carries, or a favourite, stays.
		static void GiveUp(User u, Weapon w)
		{
			if (w.CharaId >= 0) throw new Fail(-20402, "A weapon in use cannot be given up.");
			if (w.Favorite) throw new Fail(-20403, "A favourite weapon cannot be given up.");
			u.Weapons.Remove(w);
			foreach (Corps c in u.CorpsList) Leave(c, w.Id);
			u.Supports.RemoveAll(x => x.WeaponId == w.Id);
		}

		// The weapon's three skills and their levels, into j (a new object when none is given).
		static JsonData SkillList(Weapon w, JsonData j = null)
		{
			if (j == null) j = new JsonData();
			for (int i = 0; i < 3; i++)
			{
				j["skillId" + (i + 1)] = w.SkillId[i].ToString();
				j["skillLevel" + (i + 1)] = w.SkillLevel[i].ToString();
			}
			return j;
		}

		// VillageEnhanceNetLevelUp: the materials (weapons, or exp items by count) are used up; each gives the experience
		// of its rarity and level (an item its second effect value) and costs funds by its level; a material weapon with
		// one of the base's skills raises that skill one level by the chance of WeaponSkillUpData; the level follows the
		// experience up to the weapon's limit.
		static void LevelUp(JsonData q, JsonData r)
		{
			User u = Me(q);
			Weapon w = MyWeapon(u, Need(q, "baseWeaponId"));
			List<string> ids = All(q, "materialId"), types = All(q, "materialType"), counts = All(q, "materialCount");
			if (ids.Count == 0) throw new Fail(-20300, "no materialId");
			int exp = 0, funds = 0;
			List<Weapon> used = new List<Weapon>();
			for (int i = 0; i < ids.Count; i++)
			{
				int count = i < counts.Count ? int.Parse(counts[i]) : 1;
				if (i < types.Count && types[i] == "1")
				{
					int[] item = Row("ItemParam1", 10, int.Parse(ids[i]), "item");
					if (Item(u, item[0]) < count) throw new Fail(-20404, "Not enough items.");
					exp += item[7] * count;
					continue;
				}
				Weapon m = MyWeapon(u, ids[i]);
				if (m == w || used.Contains(m)) throw new Fail(-20300, "material " + ids[i]);
				int rare = WeaponRow(m.MId)[3];
				exp += LevelUpInfo(rare, 1, m.Level);
				funds += LevelUpInfo(rare, 2, m.Level);
				used.Add(m);
			}
			Pay(u, funds);
			for (int i = 0; i < ids.Count; i++) if (i < types.Count && types[i] == "1") AddItem(u, int.Parse(ids[i]), -(i < counts.Count ? int.Parse(counts[i]) : 1));
			int[] chance = Master("WeaponSkillUpData");
			int chances = chance[1 + chance[0]];
			foreach (Weapon m in used)
			{
				GiveUp(u, m);
				for (int i = 0; i < 3; i++)
				{
					if (w.SkillId[i] <= 0 || Array.IndexOf(m.SkillId, w.SkillId[i]) < 0 || w.SkillLevel[i] >= SkillRow(w.SkillId[i])[10]) continue;
					if (s_Random.Next(100) < chance[1 + chance[0] + 2 + Math.Min(w.SkillLevel[i], chances) - 1]) w.SkillLevel[i]++;
				}
			}
			int wrare = WeaponRow(w.MId)[3];
			w.Exp += exp;
			while (w.Level < w.LevelMax && LevelUpInfo(wrare, 0, w.Level + 1) <= w.Exp) w.Level++;
			r["weaponLevel"] = w.Level.ToString();
			r["weaponExp"] = w.Exp.ToString();
			r["funds"] = u.Funds.ToString();
			r["skillList"] = SkillList(w);
		}

		// VillageEnhanceNetLevelUp (skill): the skill-up items (kind 11) used are used up and raise the skill at pos (1-3)
		// one level, up to its level count, by the chance the level-up window shows: the sum of their second effect values
		// (ItemParam1's slot 7, %), at most 100.
		static void SkillLevelUp(JsonData q, JsonData r)
		{
			User u = Me(q);
			Weapon w = MyWeapon(u, Need(q, "baseWeaponId"));
			int pos = int.Parse(Need(q, "pos")) - 1, chance = 0;
			List<string> items = All(q, "materialId");
			if (pos < 0 || pos > 2 || w.SkillId[pos] <= 0) throw new Fail(-20300, "no skill at " + (pos + 1));
			if (items.Count == 0) throw new Fail(-20300, "no materialId");
			foreach (string id in items)
			{
				int[] item = Row("ItemParam1", 10, int.Parse(id), "item");
				if (item[8] != 11) throw new Fail(-20300, "item " + id + " raises no skill");
				if (Item(u, item[0]) < 1) throw new Fail(-20404, "Not enough items.");
				AddItem(u, item[0], -1);
				chance += item[7];
			}
			if (w.SkillLevel[pos] < SkillRow(w.SkillId[pos])[10] && s_Random.Next(100) < chance) w.SkillLevel[pos]++;
			r["skillList"] = SkillList(w);
		}

		// VillageEnhanceNetSkillAdd: the material weapon's first skill goes to the base's added skills at its level: pos 1
		// to the first free of the two (VillageEnhanceSkillAddMain sends it while one is free), pos 2 or 3 over the first or
		// the second; the original skill stays. The material is used up; it costs the black dragon scales of
		// WeaponSkillAddPrice (the skill's add type and level).
		static void SkillGrant(JsonData q, JsonData r)
		{
			User u = Me(q);
			Weapon w = MyWeapon(u, Need(q, "baseWeaponId"));
			Weapon m = MyWeapon(u, Need(q, "materialWeaponId"));
			int pos = int.Parse(Need(q, "pos")) - 1;
			if (pos == 0) pos = w.SkillId[1] <= 0 ? 1 : w.SkillId[2] <= 0 ? 2 : 0;
			if (pos < 1 || pos > 2 || m == w || m.SkillId[0] <= 0) throw new Fail(-20300, "no skill to add");
			int type = SkillRow(m.SkillId[0])[212], price = 0;
			int[] prices = Master("WeaponSkillAddPrice");
			for (int i = 0; i < prices[0]; i++) if (prices[1 + i * 3] == type && prices[2 + i * 3] == m.SkillLevel[0]) price = prices[3 + i * 3];
			if (u.BlackDragonScale < price) throw new Fail(-20405, "Not enough black dragon scales: " + price + " needed.");
			GiveUp(u, m);
			u.BlackDragonScale -= price;
			w.SkillId[pos] = m.SkillId[0];
			w.SkillLevel[pos] = m.SkillLevel[0];
			r["blackDragonScale"] = u.BlackDragonScale.ToString();
		}

		// VillageEnhanceNetEvo: a weapon at its master's evolution level becomes the evolution weapon (slot 47) at level 1,
		// for the funds (48) and items (50-55) of its master.
		static void Evolution(JsonData q, JsonData r)
		{
			User u = Me(q);
			Weapon w = MyWeapon(u, Need(q, "baseWeaponId"));
			int[] row = WeaponRow(w.MId);
			if (row[47] <= 0) throw new Fail(-20300, "This weapon does not evolve.");
			if (w.Level < row[49]) throw new Fail(-20406, "The weapon needs level " + row[49] + ".");
			for (int i = 50; i < 56; i += 2) if (row[i] > 0 && Item(u, row[i]) < row[i + 1]) throw new Fail(-20404, "Not enough items.");
			WeaponRow(row[47]);
			Pay(u, row[48]);
			for (int i = 50; i < 56; i += 2) if (row[i] > 0) AddItem(u, row[i], -row[i + 1]);
			w.MId = row[47];
			w.Level = 1;
			w.Exp = 0;
			r["id"] = w.Id.ToString();
			r["funds"] = u.Funds.ToString();
		}

		// VillageEnhanceNetSold, SelListNetSell: each weapon sold gives its master's price in funds and the black dragon
		// scales of its rarity (WeaponSaleData).
		static void Sale(JsonData q, JsonData r)
		{
			User u = Me(q);
			List<Weapon> sold = new List<Weapon>();
			foreach (string id in All(q, "weaponId")) sold.Add(MyWeapon(u, id));
			if (sold.Count == 0) throw new Fail(-20300, "no weaponId");
			foreach (Weapon w in sold)
			{
				int[] row = WeaponRow(w.MId);
				GiveUp(u, w);
				u.Funds += row[8];
				u.BlackDragonScale += Master("WeaponSaleData")[row[3] * 2 + 1];
			}
			r["funds"] = u.Funds.ToString();
			r["blackDragonScale"] = u.BlackDragonScale.ToString();
			r["rewardList"] = Arr();
		}

		// VillageInfoNetChargeWeaponMax, WeaponMaxNetUseItem: five more weapons may be held, for the magic stones of
		// getSystemParam, up to its weaponCountMax (the refusals VillageInfoListMain shows: -20102, -20107).
		static void ChargeWeaponMax(JsonData q, JsonData r)
		{
			User u = Me(q);
			if (u.WeaponMax >= WEAPON_COUNT_MAX) throw new Fail(-20107, "The weapon slots are at their limit, " + WEAPON_COUNT_MAX + ".");
			if (u.MagicStone < WEAPON_NEED_MAGIC_STONE) throw new Fail(-20102, "Not enough magic stones: " + WEAPON_NEED_MAGIC_STONE + " needed.");
			u.MagicStone -= WEAPON_NEED_MAGIC_STONE;
			u.WeaponMax += 5;
			r["magicStone"] = u.MagicStone.ToString();
			r["maxWeaponCount"] = u.WeaponMax.ToString();
		}

		// OrganizeNetSaveOrganize: the corps' units by position (a character takes up the weapon; charaId 0 puts the weapon
		// down and leaves the position empty), its leader, and the active corps when changeCorpsFlg is 1. The client sends
		// nothing for a frame whose character was set off, so a weapon that no corps (nor expedition) holds any more is put down.
		static void EditCorps(JsonData q, JsonData r)
		{
			User u = Me(q);
			int no = CorpsNo(u, Need(q, "corpsNo"));
			List<string> pos = All(q, "position"), wids = All(q, "weaponId"), cids = All(q, "charaId");
			Corps c = new Corps();
			for (int i = 0; i < pos.Count && i < wids.Count && i < cids.Count; i++)
			{
				Weapon w = MyWeapon(u, wids[i]);
				int p = int.Parse(pos[i]);
				if (p < 0 || p >= c.Units.Length) throw new Fail(-20300, "position " + pos[i]);
				if (cids[i] == "0") { Equip(u, w, -1); continue; }
				Equip(u, w, long.Parse(cids[i]));
				c.Units[p] = w.Id;
			}
			string leader = Str(q, "leader");
			c.Leader = Array.Exists(c.Units, x => x.ToString() == leader) ? long.Parse(leader) : -1;
			if (c.Leader < 0) c.Leader = Array.Find(c.Units, x => x > 0);
			if (c.Leader == 0) c.Leader = -1;
			u.CorpsList[no] = c;
			foreach (Weapon w in u.Weapons)
				if (w.CharaId >= 0 && !u.CorpsList.Exists(x => Array.IndexOf(x.Units, w.Id) >= 0) && !u.Conquests.Exists(x => x.Weapons.Contains(w.Id))) w.CharaId = -1;
			if (Str(q, "changeCorpsFlg") == "1") u.ActiveCorps = no;
			if (u.ActiveCorps == no && Str(q, "corpsForce") != null) u.CorpsForce = long.Parse(Str(q, "corpsForce"));
		}

		// OrganizeNetSaveSupport, ComNetSetSupportData: the support units, each a weapon with its support type and value.
		static void EditSupport(JsonData q, JsonData r)
		{
			User u = Me(q);
			List<string> wids = All(q, "weaponId"), types = All(q, "supportType"), values = All(q, "supportValue");
			List<Support> list = new List<Support>();
			for (int i = 0; i < wids.Count && i < types.Count; i++)
			{
				list.Add(new Support { WeaponId = MyWeapon(u, wids[i]).Id, Type = int.Parse(types[i]), Value = i < values.Count ? int.Parse(values[i]) : 0 });
			}
			u.Supports = list;
		}

		// The gachas: a weapon gacha for a gacha ticket (item 60003) with the stamp card, a weapon gacha for magic stones, and
		// an item gacha for a ticket. Each draws at random from the weapon (or item) masters of its pool; a multi draw is
		// ten.
		class Gacha
		{
			public int Id, Ticket, Tickets, Stones;
			public bool Items;
			public string Name;
			public int[] Pool;
		}

		static readonly Gacha[] s_Gachas =
		{
			new Gacha { Id = 1, Name = "Ticket Gacha", Ticket = GACHA_TICKET, Tickets = 1, Pool = new[] { 2, 3, 4, 6, 7 } },
			new Gacha { Id = 2, Name = "Magic Stone Gacha", Stones = 5, Pool = new[] { 5, 8 } },
			new Gacha { Id = 1, Name = "Item Gacha", Ticket = GACHA_TICKET, Tickets = 1, Items = true, Pool = new[] { 60001, 60002 } },
		};
		const int GACHA_MULTI = 10, GACHA_TICKET = 60003;
		const string ALWAYS_FROM = "2000-01-01 00:00:00", ALWAYS_TO = "2099-12-31 23:59:59";

		static JsonData GachaJson(Gacha g)
		{
			JsonData j = new JsonData();
			j[g.Items ? "itemGachaId" : "gachaId"] = g.Id.ToString();
			j["gachaName"] = g.Name;
			j["gachaDesc"] = g.Items ? "Draws an item." : "Draws a weapon.";
			j["gachaKind"] = "0";
			j["useStartDt"] = ALWAYS_FROM;
			j["useEndDt"] = ALWAYS_TO;
			j["itemId"] = g.Ticket > 0 ? g.Ticket.ToString() : "0";
			j["itemCount1"] = g.Tickets.ToString();
			j["itemCount2"] = (g.Tickets * GACHA_MULTI).ToString();
			j["magicStoneCount1"] = g.Stones.ToString();
			j["magicStoneCount2"] = (g.Stones * GACHA_MULTI).ToString();
			j["magicStoneType"] = g.Stones > 0 ? "1" : "0";
			j["createCount"] = GACHA_MULTI.ToString();
			j["stampFlg"] = g.Id == 1 && !g.Items ? "1" : "0";
			j["initUseKbn"] = "0";
			j["weaponCheckFlg"] = "1";
			j["bannerNo"] = g.Id.ToString();
			j["bannerUrl"] = "";
			j["attentionList"] = Arr();
			return j;
		}

		static void GachaList(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData weapons = Arr(), items = Arr();
			foreach (Gacha g in s_Gachas) (g.Items ? items : weapons).Add(GachaJson(g));
			r["gachaList"] = weapons;
			r["itemGachaList"] = items;
			r["magicStoneFree"] = u.MagicStone.ToString();
			r["magicStoneCharge"] = "0";
		}

		// GachaNetWeaponGacha: gachaKbn 1 draws ten; useType 0 pays in the gacha's tickets, else in magic stones.
		static void Draw(JsonData q, JsonData r, bool items)
		{
			User u = Me(q);
			string id = Need(q, items ? "itemGachaId" : "gachaId");
			Gacha g = Array.Find(s_Gachas, x => x.Items == items && x.Id.ToString() == id);
			if (g == null) throw new Fail(-20300, "no gacha " + id);
			int times = Str(q, "gachaKbn") == "1" ? GACHA_MULTI : 1;
			if (Str(q, "useType") == "0")
			{
				if (g.Ticket <= 0) throw new Fail(-20300, "This gacha takes no tickets.");
				if (Item(u, g.Ticket) < g.Tickets * times) throw new Fail(-20404, "Not enough gacha tickets.");
				AddItem(u, g.Ticket, -g.Tickets * times);
			}
			else
			{
				if (g.Stones <= 0) throw new Fail(-20300, "This gacha takes no magic stones.");
				if (u.MagicStone < g.Stones * times) throw new Fail(-20407, "Not enough magic stones: " + g.Stones * times + " needed, " + u.MagicStone + " held.");
				u.MagicStone -= g.Stones * times;
			}
			if (!items && u.Weapons.Count + times > u.WeaponMax) throw new Fail(-20408, "Too many weapons held.");
			JsonData list = Arr();
			for (int i = 0; i < times; i++)
			{
				int mid = g.Pool[s_Random.Next(g.Pool.Length)];
				JsonData j = new JsonData();
				if (items)
				{
					AddItem(u, mid, 1);
					j["rewardKind"] = "0";
					j["rewardValue"] = mid.ToString();
					j["rewardCount"] = "1";
				}
				else
				{
					j["weaponId"] = NewWeapon(u, mid).Id.ToString();
					j["mWeaponId"] = mid.ToString();
				}
				list.Add(j);
			}
			r[items ? "itemList" : "weaponList"] = list;
			if (g.Id == 1 && !items) u.StampPoint += times;
		}

		// The stamp card of gacha 1: a reward at each point (draws made) it names, each taken once.
		static readonly int[][] s_StampRewards =
		{
			new[] { 1, 0, 60001, 2 },	// point, reward kind, value, count: at 1 draw two skill disks (item 60001)
			new[] { 3, 1, 8, 1 },		// at 3 draws a War Hammer
		};

		static void StampList(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData card = new JsonData();
			card["gachaStampId"] = "1";
			card["gachaStampKind"] = "0";
			card["startDt"] = ALWAYS_FROM;
			card["endDt"] = ALWAYS_TO;
			card["rewardDesc"] = "Draw the ticket gacha for rewards.";
			card["dispRewardDiv"] = s_StampRewards.Length.ToString();
			card["userPoint"] = u.StampPoint.ToString();
			JsonData rewards = Arr();
			foreach (int[] s in s_StampRewards)
			{
				JsonData j = new JsonData();
				j["point"] = s[0].ToString();
				j["rewardFlg"] = u.StampRewards.Contains(s[0]) ? "1" : "0";
				j["gachaStampRewardDtlId"] = s[0].ToString();
				rewards.Add(j);
			}
			card["gachaStampRewardList"] = rewards;
			JsonData list = Arr();
			list.Add(card);
			r["gachaStampList"] = list;
		}

		static int[] StampReward(string point)
		{
			int[] s = Array.Find(s_StampRewards, x => x[0].ToString() == point);
			if (s == null) throw new Fail(-20300, "no stamp reward " + point);
			return s;
		}

		static void StampRewardDetail(JsonData q, JsonData r)
		{
			Me(q);
			int[] s = StampReward(Need(q, "gachaStampRewardDtlId"));
			JsonData j = new JsonData();
			j["baseRewardId"] = s[0].ToString();
			j["rewardKind"] = s[1].ToString();
			j["rewardValue"] = s[2].ToString();
			j["rewardCount"] = s[3].ToString();
			j["initLevel"] = "1";
			j["levelMax"] = "99";
			j["initRank"] = "0";
			JsonData list = Arr();
			list.Add(j);
			r["gachaStampRewardDtlList"] = list;
		}

		// GachaNetRewardGachaStamp: a reward whose point the draws reached, taken once; completFlg 2 once all are taken.
		static void TakeStampReward(JsonData q, JsonData r)
		{
			User u = Me(q);
			int[] s = StampReward(Need(q, "baseRewardId"));
			if (u.StampPoint < s[0]) throw new Fail(-20409, "The stamp card needs " + s[0] + " draws.");
			if (u.StampRewards.Contains(s[0])) throw new Fail(-20410, "This reward is taken.");
			Grant(u, s[1], s[2], s[3]);
			u.StampRewards.Add(s[0]);
			r["completFlg"] = u.StampRewards.Count == s_StampRewards.Length ? "2" : "0";
		}

		// A reward (LayoutParam_Reward's kinds): 0 item, 1 weapon, 2 character, 3 magic stones, 4 material, 5 funds,
		// 6 black dragon scales.
		static void Grant(User u, int kind, int value, int count)
		{
			for (int i = 0; i < (kind == 1 || kind == 2 ? count : 1); i++)
			{
				switch (kind)
				{
				case 0: AddItem(u, value, count); break;
				case 1: NewWeapon(u, value); break;
				case 2: u.Characters.Add(new Chara { Id = u.NextCharaId++, MId = value }); break;
				case 3: u.MagicStone += count; break;
				case 4: u.Material += count; break;
				case 5: u.Funds += count; break;
				case 6: u.BlackDragonScale += count; break;
				}
			}
		}

		// The trades: weapons of the rarity named (0: the lowest; -1 any) and kind (-1 any) for the reward.
		class Trade
		{
			public int Id, Count, Rarity = -1, Kind = -1, RewardKind, RewardValue, RewardCount;
			public string Name;
		}

		static readonly Trade[] s_Trades =
		{
			new Trade { Id = 1, Name = "A common weapon for a War Hammer", Count = 1, Rarity = 0, RewardKind = 1, RewardValue = 8, RewardCount = 1 },
		};

		static void TradeList(JsonData q, JsonData r)
		{
			Me(q);
			JsonData list = Arr();
			foreach (Trade t in s_Trades)
			{
				JsonData j = new JsonData();
				j["tradeEventId"] = t.Id.ToString();
				j["sortNo"] = t.Id.ToString();
				j["pickupType"] = "0";
				j["eventType"] = "0";
				j["tradeType"] = "0";
				j["tradeName"] = t.Name;
				j["tradeDesc"] = t.Name + ".";
				j["startDt"] = ALWAYS_FROM;
				j["endDt"] = ALWAYS_TO;
				j["tradeNeedLevel"] = "0";
				JsonData origin = new JsonData();
				origin["tradeOriginKind"] = "1";
				origin["tradeOriginValue"] = "0";
				origin["tradeOriginCount"] = t.Count.ToString();
				origin["tradeOriginWeaponRarity"] = t.Rarity.ToString();
				origin["tradeOriginWeaponType"] = t.Kind.ToString();
				JsonData origins = Arr();
				origins.Add(origin);
				j["tradeOriginList"] = origins;
				j["tradeTargetKind"] = t.RewardKind.ToString();
				j["tradeTargetValue"] = t.RewardValue.ToString();
				j["tradeTargetCount"] = t.RewardCount.ToString();
				list.Add(j);
			}
			r["tradeList"] = list;
		}

		// TradeDialogNetExecute: the weapons chosen (userWeaponIdList1) go, of the trade's rarity; each counts its rank + 1
		// (SelListDispSelectListMenu), and the trade is made as many times as they pay its count (TradeDialogLayoutDataView's
		// rate, which its window shows): the reward comes that many times.
		static void ExecuteTrade(JsonData q, JsonData r)
		{
			User u = Me(q);
			string id = Need(q, "tradeEventId");
			Trade t = Array.Find(s_Trades, x => x.Id.ToString() == id);
			if (t == null) throw new Fail(-20300, "no trade " + id);
			List<Weapon> given = new List<Weapon>();
			foreach (string w in All(q, "userWeaponIdList1")) given.Add(MyWeapon(u, w));
			int points = 0;
			foreach (Weapon w in given) points += w.Rank + 1;
			int rate = points / t.Count;
			if (rate < 1) throw new Fail(-20411, "This trade takes " + t.Count + " weapons.");
			foreach (Weapon w in given)
			{
				int[] row = WeaponRow(w.MId);
				if ((t.Rarity >= 0 && row[3] != t.Rarity) || (t.Kind >= 0 && row[2] != t.Kind)) throw new Fail(-20412, "A weapon of another kind or rarity.");
			}
			foreach (Weapon w in given) GiveUp(u, w);
			Grant(u, t.RewardKind, t.RewardValue, t.RewardCount * rate);
			r["funds"] = u.Funds.ToString();
			r["material"] = u.Material.ToString();
			r["magicStone"] = u.MagicStone.ToString();
			r["blackMagicStone"] = u.BlackDragonScale.ToString();
		}
	}
}
