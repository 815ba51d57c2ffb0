// A plain stand-in for the game's server: trade, gacha, weapon enhancement, corps and support, inventory (jobs 18-21, 32); NewArmy.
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
		public int ActiveCorps;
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
		};

		// The master rows that ship (GameData/1/Com/Param), as ComLoad reads them: WeaponParam1 is a count, then 65 ints a
		// weapon, the first its id.
		static Dictionary<int, int[]> s_WeaponMaster;

		static int[] WeaponRow(int mid)
		{
			if (s_WeaponMaster == null)
			{
				Dictionary<int, int[]> m = new Dictionary<int, int[]>();
				byte[] b = File.ReadAllBytes(Path.Combine(Program.s_DataDir, Program.DATA_VER + "/Com/Param/WeaponParam1.bytes"));
				for (int n = BitConverter.ToInt32(b, 0), i = 0; i < n; i++)
				{
					int[] row = new int[65];
					for (int s = 0; s < 65; s++) row[s] = BitConverter.ToInt32(b, 4 + (i * 65 + s) * 4);
					m[row[0]] = row;
				}
				s_WeaponMaster = m;
			}
			int[] r;
			if (!s_WeaponMaster.TryGetValue(mid, out r)) throw new Fail(-20300, "no weapon " + mid);
			return r;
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

		// A new player: four characters, each carrying one of the first four weapons, all four in the first of five corps.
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
			for (int i = 0; i < 3; i++)
			{
				j["skillId" + (i + 1)] = w.SkillId[i].ToString();
				j["skillLevel" + (i + 1)] = w.SkillLevel[i].ToString();
			}
			return j;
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
	}
}
