/*
 * Posts a serial code, plus an optional second argument as the campaign code when it is not empty,
 * to the registSerialCode endpoint; the result handlers do nothing here.
 */
using LitJson;

public class VillageSerialCodeNetRegist : NetBase
{
	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl() + "SpecialFavor/registSerialCode");
		AddParam("serialCode", args[0].ToString());
		if (args.Length > 1 && args[1].ToString() != string.Empty)
		{
			AddParam("campaignCode", args[1].ToString());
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
