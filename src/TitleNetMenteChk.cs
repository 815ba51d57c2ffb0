/*
 * Sends the maintenance check using the same identity fields as the login requests. hashKey, uid,
 * loginId and pass are always sent, with empty strings for any that don't apply; loginServer is
 * added only on standalone builds. The success, error and failure handlers are empty, so the
 * response changes no state in this class.
 */
using UnityEngine;

using LitJson;


public class TitleNetMenteChk : NetBase
{
	public TitleNetMenteChk()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "system/getMaintenance");

		string param;

		// Mobile builds identify by Uuid and send an empty hashKey; other builds do the reverse
		// and use WebPlayerString[0].
		if (AppEnv.ChkAndroid() || AppEnv.ChkIos())
		{
			AddParam("hashKey", "");
			param = ComUser.Uuid;
			AddParam("uid", param);
		}
		else
		{
			AddParam("hashKey", ComUser.WebPlayerString[0]);
			AddParam("uid", "");
		}

		if (ComUser.DevelopUserFg)
		{
			param = ComUser.DevelopUserId;
			AddParam("loginId", param);
			param = ComUser.DevelopPass;
			AddParam("pass", param);
		}
		else
		{
			AddParam("loginId", "");
			AddParam("pass", "");
		}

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
        // This uses the same mapping as the login request: Dev "3", Beta "2", Master "1",
        // otherwise "0".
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
	}

	protected override void DoDidError(JsonData jdata)
	{
		// エラーは共通で全NetAppで処理するので何も書かなくてよい
	}

	protected override void DoDidFailure()
	{
		// フェイルは共通で全NetAppで処理するので何も書かなくてよい
	}
}
