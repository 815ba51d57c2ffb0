// A plain stand-in for the game's server: the title's data link, maintenance, app update and service close.
// Its settings come from the environment (./start passes its own on to the stand-in):
//   MAINTENANCE=TEXT       maintenance: system/getMaintenance and the logins answer -19005 with TEXT;
//   MAINTENANCE_AFTER=S    ... only from S seconds after the stand-in started (default 0);
//   APP_VERSION=NN.NN.NN   the app version the version list names (default 01.08.00, AppEnv.PubVersionNo 10800);
//   CONTENT_END=1|2        the service closes soon (1: a tap on the title leads to the refund) or has closed (2);
//   CONTENT_END_GUIDE=TEXT its guide, also the head of the refund guide;
//   REFUND_SITE=URL        the refund page the refund window opens.
using System;
using System.Collections.Generic;
using LitJson;

namespace GameServer
{
	static partial class Actions
	{
		static readonly string s_Maintenance = Environment.GetEnvironmentVariable("MAINTENANCE");
		static readonly DateTime s_MaintenanceFrom = DateTime.Now.AddSeconds(int.Parse(Environment.GetEnvironmentVariable("MAINTENANCE_AFTER") ?? "0"));
		public static readonly string AppVersion = Environment.GetEnvironmentVariable("APP_VERSION") ?? "01.08.00";
		static readonly string s_ContentEnd = Environment.GetEnvironmentVariable("CONTENT_END");
		static readonly string s_ContentEndGuide = Environment.GetEnvironmentVariable("CONTENT_END_GUIDE") ?? "";
		static readonly string s_RefundSite = Environment.GetEnvironmentVariable("REFUND_SITE") ?? "";

		static readonly Dictionary<string, Handler> s_TitleActions = new Dictionary<string, Handler>
		{
			// TitleNetVerChk: fv goes with every answer; contentEndFlag 1/2 and its guide while the service closes.
			{ "system/getFileVersion", (q, r) => { if (s_ContentEnd != null) { r["contentEndFlag"] = s_ContentEnd; r["contentEndGuide"] = s_ContentEndGuide; } } },
			{ "system/getMaintenance", (q, r) => Maintenance() },
			{ "login/getCustomerCd", CustomerCode },
			{ "login/setCustomerPwd", SetCustomerPass },
			{ "login/interlock", Interlock },
			{ "user/getMagicStoneDtl", MagicStoneDetail },
		};

		// In maintenance the title's check and the logins answer -19005 with the text the client shows.
		static void Maintenance()
		{
			if (!string.IsNullOrEmpty(s_Maintenance) && DateTime.Now >= s_MaintenanceFrom) throw new Fail(-19005, s_Maintenance);
		}

		// The customer code (10 characters, as TitleDisp2DLinkage takes it) is the user id's; the password is empty until set.
		static void CustomerCode(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["code"] = u.CustomerCode = u.UserId.ToString("D10");
			r["pass"] = u.CustomerPass ?? "";
		}

		// TitleNetSetCustomerPass: 8 to 20 characters, as the client asks for (-20220: the client asks again).
		static void SetCustomerPass(JsonData q, JsonData r)
		{
			User u = Me(q);
			string pass = Str(q, "pass") ?? "";
			if (pass.Length < 8 || pass.Length > 20) throw new Fail(-20220, "a password has 8 to 20 characters");
			u.CustomerCode = u.UserId.ToString("D10");
			u.CustomerPass = pass;
		}

		// TitleNetSetLinkage: the user of the code and password goes to the device that asks, so its next login is that
		// user. The device is known by its session's logins and by the uuid or hash key it sends; its former user keeps none.
		// A device known by none of them (no session, and a uuid or hash key no login has sent) is refused.
		static void Interlock(JsonData q, JsonData r)
		{
			string code = Str(q, "code"), pass = Str(q, "pass");
			if (string.IsNullOrEmpty(code)) throw new Fail(-20228, "no customer code");
			User to = s_State.Users.Find(x => x.CustomerCode == code);
			if (to == null) throw new Fail(-20230, "no user has the code " + code);
			if (string.IsNullOrEmpty(to.CustomerPass) || to.CustomerPass != pass) throw new Fail(-20229, "wrong password for the code " + code);
			string sid = Str(q, "sid");
			User from = sid == null ? null : s_State.Users.Find(x => x.Sid == sid);
			string uuid = Str(q, "uuid"), hash = Str(q, "hashKey");
			if (string.IsNullOrEmpty(uuid)) uuid = from != null ? from.Uuid : null;
			if (string.IsNullOrEmpty(hash)) hash = from != null ? from.HashKey : null;
			string loginId = from != null ? from.LoginId : null;
			if (from == null && !s_State.Users.Exists(x => (uuid != null && x.Uuid == uuid) || (hash != null && x.HashKey == hash))) throw new Fail(-20300, "unknown device");
			foreach (User u in s_State.Users)
			{
				if (uuid != null && u.Uuid == uuid) u.Uuid = null;
				if (hash != null && u.HashKey == hash) u.HashKey = null;
				if (loginId != null && u.LoginId == loginId) u.LoginId = null;
			}
			to.Uuid = uuid ?? to.Uuid;
			to.HashKey = hash ?? to.HashKey;
			to.LoginId = loginId ?? to.LoginId;
		}

		// MagicStoneNetGetMagicStoneDetail: the user's stones are all free (the store stays unpaid, nothing is bought on any
		// channel); while the service closes, the refund guide and page.
		static void MagicStoneDetail(JsonData q, JsonData r)
		{
			User u = Me(q);
			r["free"] = u.MagicStone.ToString();
			foreach (string channel in new[] { "charge_ios", "charge_android", "charge_dorbetor", "charge_yahoo" }) r[channel] = "0";
			if (s_ContentEnd == null) return;
			r["refundGuide"] = s_ContentEndGuide;
			r["refundSiteAddress"] = s_RefundSite;
		}
	}
}
