/*
 * Registers ComUser.UserName, using login/registUserNamePc when DorbetorLoginFg is set and
 * login/RegistUserNameSp when UuidLoginFg is set. It then updates ComUser with whichever of
 * userId, userName and sid come back.
 */
using LitJson;
using UnityEngine;

public class TitleNetRegistUserName : NetBase
{
	public TitleNetRegistUserName()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		string param;
		bool plat_chk = false;

		// DorbetorLoginFg is checked first, so it wins when both flags are set. With neither flag,
		// no action and no platform are set, but userName and loginServer are still added.
		if (ComUser.DorbetorLoginFg == true)
		{
			SetAction(HttpAdrData.GetCommonUrl() + "login/registUserNamePc");

			AddParam("loginKey", ComUser.LoginKey);
			AddParam("portal", ComUser.WebPlayerString[1]);
			plat_chk = true;
		}
		else if (ComUser.UuidLoginFg == true)
		{
			SetAction(HttpAdrData.GetCommonUrl() + "login/RegistUserNameSp");

			AddParam("uid", ComUser.Uuid);

			if (AppEnv.ChkIos())
			{
			}
			else
			{
				AddParam("modelName", AppEnv.m_AndroidName);
			}
			plat_chk = true;
		}
		else
		{
			// ここは通作ないはず
		}

		if (plat_chk == true)
		{
			// Here Android sends 4 and iOS 3. A null WebPlayerString is checked before it is
			// indexed and sends 1.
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
			else if (ComUser.WebPlayerString == null)
			{
				AddParam("platform", "1");
			}
			else if (ComUser.WebPlayerString[1] == "2")
			{
				AddParam("platform", "2");
			}
			else
			{
				AddParam("platform", "1");
			}
		}

		param = ComUser.UserName;
		AddParam("userName", param);
        if (AppEnv.ChkStandAlone())
        {
            param = "0";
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
		// Each field is overwritten only when the response contains it, so absent fields keep
		// their current values.
		if (NetUtil.ChkJsonArray(jdata, "userId"))
			ComUser.SetUserId(long.Parse(NetUtil.GetJsonString(jdata, "userId")));

		if (NetUtil.ChkJsonArray(jdata, "userName"))
			ComUser.UserName = NetUtil.GetJsonString(jdata, "userName");

		if (NetUtil.ChkJsonArray(jdata, "sid"))
			ComUser.SessionId = NetUtil.GetJsonString(jdata, "sid");
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
