/*
 * Requests login/getCustomerCd and, on success, stores the returned code and pass in ComUser, then
 * hands the code to ComOption.SetCustomerCode.
 */
using LitJson;
using UnityEngine;

public class TitleNetGetCustomerCode : NetBase
{
	public TitleNetGetCustomerCode()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "login/getCustomerCd");
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		ComUser.CustomerCode = NetUtil.GetJsonString(jdata, "code");
		ComUser.CustomerPass = NetUtil.GetJsonString(jdata, "pass");

		ComOption.SetCustomerCode(ComUser.CustomerCode);
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
