/*
 * Sends a new customer password to login/setCustomerPwd together with a platform code; nothing is
 * done on success.
 */
using LitJson;
using UnityEngine;

public class TitleNetSetCustomerPass : NetBase
{
	public TitleNetSetCustomerPass()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "login/setCustomerPwd");

		// args[0] must be a string; a missing argument or one of another type throws here.
		AddParam("pass", (string)args[0]);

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

	protected override void DoDidSuccess(JsonData jdata)
	{
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
