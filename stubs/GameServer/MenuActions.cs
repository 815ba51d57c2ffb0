// A plain stand-in for the game's server: news and period events, options, SNS, serial code, magic stones, the shop.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	// What the menus keep of a player: the notice settings, the SNS events rewarded, the serial codes used.
	public partial class User
	{
		public Dictionary<string, int> NoticeSet = new Dictionary<string, int>();
		public List<int> SnsRewarded = new List<int>();
		public List<string> SerialCodes = new List<string>();
	}

	static partial class Actions
	{
		static readonly Dictionary<string, Handler> s_MenuActions = new Dictionary<string, Handler>
		{
			// News and the period event (VillageHomeNetGetBannerList, VillagePeriodEventNetGetData).
			{ "home/getBannerList", (q, r) => { Me(q); r["bannerList"] = Banners(); } },
			{ "home/getEventList", (q, r) => { Me(q); r["eventList"] = PeriodEvent(); } },
			// Options: the push notice groups (VillageOptionNetGetPushList, VillageOptionNetSetPush2).
			{ "user/getNoticeSetList", NoticeSetList },
			{ "user/editNoticeSetData", EditNoticeSet },
			// SNS post and its reward (VillageSnsNetGetInfo, VillageSnsNetGetReward).
			{ "Sns/getSns", GetSns },
			{ "Sns/snsReward", SnsReward },
			{ "SpecialFavor/registSerialCode", RegistSerialCode },
			// user/getMagicStoneDtl: TitleActions.cs.
			// The shop (ComShop): its lineups, a purchase with funds or stones, and the magic stones, which only the store sells.
			{ "shop/getShopLineupList", (q, r) => { Me(q); r["shopList"] = ShopList(); } },
			{ "shop/buyShopLineup", BuyShopLineup },
			{ "Payment/getMagicStoneLineupList", (q, r) => { Me(q); r["shopList"] = StoneList(); r["monthChargePrice"] = "0"; } },
			{ "Payment/isaoPaymentCheck", (q, r) => PaymentCheck(q, r, true) },
			{ "Payment/yahooPaymentCheck", (q, r) => PaymentCheck(q, r, true) },
			{ "Payment/spPaymentCheck", (q, r) => PaymentCheck(q, r, false) },
		};

		static string Date(int days)
		{
			return DateTime.Now.Date.AddDays(days).ToString(CLOCK);
		}

		// The news: a banner that opens the shop (VillageHomeBannerData.eAction SHOP, 4) and one that opens a page of the
		// site (WEB_SITE, 1), running from yesterday for a month; image 0 is none.
		static JsonData Banners()
		{
			JsonData list = Arr();
			list.Add(Obj("bannerId", "1", "imageId", "0", "outline", "Magic stone shop", "content", "Stones and funds are on sale in the shop.",
				"startDt", Date(-1), "endDt", Date(30), "tranType", "4", "link", ""));
			list.Add(Obj("bannerId", "2", "imageId", "0", "outline", "Game guide", "content", "The guide tells how to play.",
				"startDt", Date(-1), "endDt", Date(30), "tranType", "1", "link", "introduction/gameguide"));
			return list;
		}

		// The period event (ePeriodEventType): its menu jumps to the shop (8), the character list (10) and the title (11).
		static JsonData PeriodEvent()
		{
			JsonData e = Obj("startDate", Date(-1), "endDate", Date(30), "dispType", "0", "dispDtl", "-1", "imageId", "1", "bgmId", "-1");
			JsonData tran = Arr();
			foreach (string type in new[] { "8", "10", "11" }) tran.Add(Obj("tranType", type, "tranDtl", "0"));
			e["tranList"] = tran;
			return e;
		}

		// The village data's parts of this area: the period event, and the SNS post while its reward is still to be had.
		static void MenuVillageData(User u, JsonData r)
		{
			r["eventList"] = PeriodEvent();
			r["snsFlg"] = u.SnsRewarded.Contains(SNS_EVENT) ? "0" : "1";
		}

		// The push notice groups (VillageOptionDisp2DPushDialog.ePushSettingType: organize 0, sortie 1, as the village entry
		// sends them without the dialog), on until set.
		static readonly string[] NOTICE_GROUPS = { "0", "1" };

		static void NoticeSetList(JsonData q, JsonData r)
		{
			User u = Me(q);
			JsonData list = Arr();
			foreach (string g in NOTICE_GROUPS)
			{
				int flag;
				list.Add(Obj("groupType", g, "noticeSetFlg", u.NoticeSet.TryGetValue(g, out flag) ? flag.ToString() : "1"));
			}
			r["noticeSetList"] = list;
		}

		// groupType and noticeSetFlg come as arrays in pairs.
		static void EditNoticeSet(JsonData q, JsonData r)
		{
			User u = Me(q);
			if (!q.ContainsKey("groupType") || !q.ContainsKey("noticeSetFlg") || !q["groupType"].IsArray || !q["noticeSetFlg"].IsArray || q["groupType"].Count != q["noticeSetFlg"].Count)
				throw new Fail(-20300, "no groupType/noticeSetFlg pairs");
			for (int i = 0; i < q["groupType"].Count; i++)
			{
				string g = q["groupType"][i].ToString();
				if (Array.IndexOf(NOTICE_GROUPS, g) < 0) throw new Fail(-20300, "no notice group " + g);
				u.NoticeSet[g] = q["noticeSetFlg"][i].ToString() == "0" ? 0 : 1;
			}
		}

		// The SNS event: a post on either service (eventKind 0) gives 5 magic stones (eNetRewardKind STONE, 3), once.
		const int SNS_EVENT = 1, SNS_STONES = 5;

		static void GetSns(JsonData q, JsonData r)
		{
			User u = Me(q);
			string posted = u.SnsRewarded.Contains(SNS_EVENT) ? "1" : "0";
			foreach (KeyValuePair<string, string> f in new Dictionary<string, string> { { "snsEventId", SNS_EVENT.ToString() }, { "startDt", Date(-1) },
				{ "endDt", Date(30) }, { "eventKind", "0" }, { "eventText", "Tell your friends and get " + SNS_STONES + " magic stones." },
				{ "postText", "Playing now!" }, { "postTextFree", "" }, { "twitterCount", posted }, { "facebookCount", posted },
				{ "rewardKind", "3" }, { "rewardValue", "0" }, { "rewardCount", SNS_STONES.ToString() } })
				r[f.Key] = f.Value;
		}

		static void SnsReward(JsonData q, JsonData r)
		{
			User u = Me(q);
			if (Need(q, "snsEventId") != SNS_EVENT.ToString()) throw new Fail(-20300, "no SNS event " + Str(q, "snsEventId"));
			if (u.SnsRewarded.Contains(SNS_EVENT)) throw new Fail(-21801, "the SNS reward is already taken");
			u.SnsRewarded.Add(SNS_EVENT);
			u.MagicStone += SNS_STONES;
		}

		// The serial codes the server knows and the free stones each gives, once a player. The refusals are those
		// VillageSerialCodeMain tells apart: -21701 an unknown code, -21702 a code already used.
		static readonly Dictionary<string, int> SERIAL_CODES = new Dictionary<string, int> { { "WELCOME2014", 10 } };

		static void RegistSerialCode(JsonData q, JsonData r)
		{
			User u = Me(q);
			string code = Need(q, "serialCode").Trim().ToUpperInvariant();
			int stones;
			if (!SERIAL_CODES.TryGetValue(code, out stones)) throw new Fail(-21701, "unknown serial code");
			if (u.SerialCodes.Contains(code)) throw new Fail(-21702, "serial code already used");
			u.SerialCodes.Add(code);
			u.MagicStone += stones;
		}

		// A lineup (ComShop.eTabType: shop kind 1 funds, 2 material, 3 stamina, 4 corps stamina, 6 arena), what it gives
		// (eNetRewardKind: item 0, material 4, funds 5) and its price in funds or in stones.
		class Lineup
		{
			public int Id, Kind, Reward, Value, Count, Price;
			public bool Funds;
			public string Name;
		}

		static readonly Lineup[] LINEUP =
		{
			new Lineup { Id = 101, Kind = 1, Name = "Funds x1000", Reward = 5, Count = 1000, Price = 10 },
			new Lineup { Id = 201, Kind = 2, Name = "Material x500", Reward = 4, Count = 500, Price = 1000, Funds = true },
			new Lineup { Id = 202, Kind = 2, Name = "Material x5000", Reward = 4, Count = 5000, Price = 10000, Funds = true },
			new Lineup { Id = 301, Kind = 3, Name = "Stamina potion", Reward = 0, Value = 1, Count = 1, Price = 500, Funds = true },
			new Lineup { Id = 401, Kind = 4, Name = "Corps stamina potion", Reward = 0, Value = 2, Count = 1, Price = 500, Funds = true },
			new Lineup { Id = 601, Kind = 6, Name = "Arena stamina potion", Reward = 0, Value = 3, Count = 1, Price = 500, Funds = true },
		};

		static JsonData ShopList()
		{
			JsonData list = Arr();
			int no = 0;
			foreach (Lineup l in LINEUP)
			{
				list.Add(Obj("shopKind", l.Kind.ToString(), "shopLineupId", l.Id.ToString(), "shopLineupNo", (++no).ToString(), "shopLineupName", l.Name,
					"iconId", "0", "price", l.Price.ToString(), "useItemId", "-1", "rewardKind", l.Reward.ToString(), "rewardValue", l.Value.ToString(),
					"rewardCount", l.Count.ToString()));
			}
			return list;
		}

		static void BuyShopLineup(JsonData q, JsonData r)
		{
			User u = Me(q);
			string id = Need(q, "shopLineupId");
			Lineup l = Array.Find(LINEUP, x => x.Id.ToString() == id && x.Kind.ToString() == Str(q, "shopKind"));
			if (l == null) throw new Fail(-20300, "no lineup " + id);
			if (l.Funds ? u.Funds < l.Price : u.MagicStone < l.Price) throw new Fail(-21601, "not enough " + (l.Funds ? "funds" : "magic stones"));
			if (l.Funds) u.Funds -= l.Price; else u.MagicStone -= l.Price;
			if (l.Reward == 4) u.Material += l.Count;
			else if (l.Reward == 5) u.Funds += l.Count;
			else
			{
				int have;
				u.Items.TryGetValue(l.Value.ToString(), out have);
				u.Items[l.Value.ToString()] = have + l.Count;
			}
			r["magicStone"] = u.MagicStone.ToString();
			r["funds"] = u.Funds.ToString();
			r["material"] = u.Material.ToString();
			r["rewardKind"] = l.Reward.ToString();
			r["rewardValue"] = l.Value.ToString();
			r["rewardCount"] = l.Count.ToString();
			r["userItemList"] = UserItems(u);
		}

		// The magic stones the store sells (shop kind 1), by its charge id and product id.
		static JsonData StoneList()
		{
			JsonData list = Arr();
			list.Add(Obj("shopKind", "1", "chargeId", "71", "goodsId", "stone.s", "contentsId", "1", "price", "120", "shopLineupId", "501",
				"shopLineupNo", "1", "shopLineupName", "Magic stone x10", "iconId", "0", "magicStone", "10", "magicStoneFree", "0"));
			return list;
		}

		// The payment check before the store: the phone store (stubs/Billing) gets a payload to buy with; the PC stores get a
		// payment page's address, which the stand-in does not serve (payment/<charge> is an unknown action), so nothing is ever
		// paid there. No receipt comes back and no stone is given.
		static void PaymentCheck(JsonData q, JsonData r, bool web)
		{
			User u = Me(q);
			string charge = Need(q, "chargeId");
			if (charge != "71") throw new Fail(-20300, "no charge " + charge);
			if (web) r["url"] = Program.BaseUrl + "payment/" + charge + "?user=" + u.UserId;
			else r["developerPayload"] = u.UserId + "-" + charge + "-" + NewKey(8, "0123456789abcdef");
		}
	}
}
