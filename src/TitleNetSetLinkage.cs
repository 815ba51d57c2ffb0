/*
 * Posts the customer code and password entered in the parent TitleLinkage to login/interlock,
 * along with the platform code and whichever identifier this client has.
 */
using LitJson;
using UnityEngine;

public class TitleNetSetLinkage : NetBase
{
	private TitleLinkage m_TitleLinkage;

	public TitleNetSetLinkage(TitleLinkage parent)
	{
		// The parent's fields are read when the request is built, so they must be filled in before
		// the request starts.
		m_TitleLinkage = parent;
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "login/interlock");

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

		AddParam("code", m_TitleLinkage.InputCustomerCode);
		AddParam("pass", m_TitleLinkage.InputPassWord2);

		// Exactly one identifier is non-empty. With a Uuid it goes in uuid and hashKey stays
		// empty; without one, hashKey comes from WebPlayerString[0].
		if (ComUser.Uuid == null)
		{
			AddParam("uuid", "");
		}
		else
		{
			AddParam("uuid", ComUser.Uuid);
		}

		if (ComUser.Uuid == null)
		{
			AddParam("hashKey", ComUser.WebPlayerString[0]);
		}
		else
		{
			AddParam("hashKey", "");
		}

        // Only stand-alone builds add loginServer, taken from ExeServerType with 0 as the
        // fallback.
        if (AppEnv.ChkStandAlone())
        {
            string param = "0";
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
