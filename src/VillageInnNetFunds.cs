/*
 * Claims the inn's accumulated funds through Inn/acquireInnFunds. On success the returned funds
 * become the player's money and both pending inn amounts are set to zero.
 */
using LitJson;

public class VillageInnNetFunds : NetBase
{
	public VillageInnNetFunds()
	{
	}

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "Inn/acquireInnFunds");
	}

	protected override void DoDidSuccess(JsonData jdata)
	{
		ComUser.MoneyRest = int.Parse(NetUtil.GetJsonString(jdata, "funds"));
		ComUser.InnMoneyRest = 0;
		ComUser.InnMoneyCommerce = 0;
	}

	protected override void DoDidError(JsonData jdata)
	{
	}

	protected override void DoDidFailure()
	{
	}
}
