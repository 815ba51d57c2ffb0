/*
 * Picks one of three login endpoints and fills ComUser from the reply. A set DevelopUserFg sends
 * the developer id and password. Otherwise a non-null Uuid with UseUuidFg set logs in by device
 * id, and every other case posts ComUser.LoginId to the debug endpoint. On success, a non-empty
 * userName is what marks the login as accepted before the user id, session and LoginId are stored.
 */
using UnityEngine;

using LitJson;


public class TitleNetLoginStart : NetBase
{
	public TitleNetLoginStart()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		string param;
		if (ComUser.DevelopUserFg)
		{
			SetAction(HttpAdrData.GetCommonUrl() + "Login/loginSecret");
			if (AppEnv.ChkAndroid())
			{
				AddParam("platform", "4");
			}
			else if (AppEnv.ChkIos())
			{
				AddParam("platform", "3");
			}
			else if (ComUser.WebPlayerString[1] == "2")
			{
				AddParam("platform", "2");
			}
			else
			{
				AddParam("platform", "1");
			}

			param = ComUser.DevelopUserId;
			AddParam("loginId", param);
			param = ComUser.DevelopPass;
			AddParam("pass", param);

		}
		else if ((ComUser.Uuid != null) && ComUser.UseUuidFg)
		{
			SetAction(HttpAdrData.GetCommonUrl() + "login/LoginSp");

			param = ComUser.Uuid;
			AddParam("uid", param);


			// Any non-iOS build in this branch reports platform "4" and also sends
			// AppEnv.m_AndroidName as modelName.
			if (AppEnv.ChkIos())
			{
				param = "3";
			}
			else
			{
				param = "4";
			}

			AddParam("platform", param);

			if (AppEnv.ChkIos())
			{
			}
			else
			{
				AddParam("modelName", AppEnv.m_AndroidName);
			}
		}
		else
		{
			SetAction(HttpAdrData.GetCommonUrl() + "Debug/login");
			param = ComUser.LoginId.ToString();
			AddParam("loginId", param);
		}
	}

	protected override void DoDidSuccess(JsonData jdata)
	{

		if (NetUtil.ChkJsonArray(jdata, "userName") &&
			NetUtil.GetJsonString(jdata, "userName") != string.Empty)
		{
			ComUser.SetUserId(long.Parse(NetUtil.GetJsonString(jdata, "userId")));

			ComUser.UserName = NetUtil.GetJsonString(jdata, "userName");

			ComUser.LoginId = ComOption.LoginId;

			ComUser.SessionId = NetUtil.GetJsonString(jdata, "sid");

			Pnote.Instance.OnApplicationPause(false);

			if (NetUtil.ChkJsonArray(jdata, "reviewCheck") &&
				NetUtil.GetJsonString(jdata, "reviewCheck") == "0")
			{
				ComUser.ReviewReq = true;
			}
		}
		else
		{
			// An absent or empty userName only nulls UserName and leaves the earlier user id and
			// session as they were.
			ComUser.UserName = null;
		}

		// A missing start field is treated like "0", so CreateUserDataReq is false only when start
		// holds some other value.
		if (NetUtil.ChkJsonArray(jdata, "start"))
		{
			if (NetUtil.GetJsonString(jdata, "start") == "0")
			{
				ComUser.CreateUserDataReq = true;
			}
			else
			{
				ComUser.CreateUserDataReq = false;
			}

		}
		else
		{
			ComUser.CreateUserDataReq = true;
		}

		// The flag is reset first, so a reply without yKbn "1" never keeps a true value left over
		// from an earlier login.
		ComUser.YahooLoginFg = false;
		if (NetUtil.ChkJsonArray(jdata, "yKbn") &&
			NetUtil.GetJsonString(jdata, "yKbn") == "1")
		{
			ComUser.YahooLoginFg = true;
		}
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
