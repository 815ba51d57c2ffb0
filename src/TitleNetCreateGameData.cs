/*
 * Calls Login/createGameData without parameters and, on success, clears ComUser.CreateUserDataReq,
 * which the login requests set when the server reports start as 0 or omits it.
 */
using UnityEngine;
using LitJson;

public class TitleNetCreateGameData : NetBase
{
	public TitleNetCreateGameData()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Login/createGameData");
	}
	
	protected override void DoDidSuccess(JsonData jdata)
	{
		ComUser.CreateUserDataReq = false;
	}
	
	protected override void DoDidError(JsonData jdata)
	{
	}
	
	protected override void DoDidFailure()
	{
	}
}
