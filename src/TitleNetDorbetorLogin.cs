/*
 * Builds and handles the PC login request: DoRequest posts the hash key and portal from
 * ComUser.WebPlayerString with a platform code and, on standalone builds, a server selector.
 * DoDidSuccess writes the reply into ComUser's static fields. A reply that contains loginKey only
 * stores that key. A reply without loginKey clears the key, sets the user id, name and session,
 * and calls Pnote.Instance.OnApplicationPause(false).
 */
using UnityEngine;

using LitJson;

public class TitleNetDorbetorLogin : NetBase
{
	public TitleNetDorbetorLogin()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "login/loginPc");

		AddParam("hashKey", ComUser.WebPlayerString[0]);

		//SEGAログインIDとポータル
		AddParam("portal", ComUser.WebPlayerString[1]);

		// The checks run in order, so a device build wins over the portal value; only other builds
		// reach the portal test, where portal "2" sends platform "2" and anything else sends "1".
		if (AppEnv.ChkAndroid())
		{
			AddParam("platform", "4");
		}
		else if (AppEnv.ChkIos())
		{
			AddParam("platform", "3");
		}
		else if (AppEnv.ChkPsVita())
		{
			AddParam("platform", "5");
		}
		else if (ComUser.WebPlayerString[1] == "2")
		{
			AddParam("platform", "2");
		}
		else
		{
			AddParam("platform", "1");
		}
        if (AppEnv.ChkStandAlone())
        {
            string param = "0";
            // Dev maps to "3", Beta to "2" and Master to "1"; any other ExeServerType keeps "0".
            switch (ComOption.ExeServerType)
            {
                case (int)ComOption.eExeServerType.Dev:
                    param = "3";
                    break;
                case (int)ComOption.eExeServerType.Beta:
                    param = "2";
                    break;
                case (int)ComOption.eExeServerType.Master:
                    param = "1";
                    break;
            }
            AddParam("loginServer", param);
        }
	}

	protected override void DoDidSuccess(JsonData jdata)
	{

		if (NetUtil.ChkJsonArray(jdata, "loginKey"))
		{
			ComUser.LoginKey = NetUtil.GetJsonString(jdata, "loginKey");
		}
		else
		{
			ComUser.LoginKey = null;

			ComUser.SetUserId(long.Parse(NetUtil.GetJsonString(jdata, "userId")));
			ComUser.UserName = NetUtil.GetJsonString(jdata, "userName");

			ComUser.SessionId = NetUtil.GetJsonString(jdata, "sid");

			Pnote.Instance.OnApplicationPause(false);
		}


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
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
