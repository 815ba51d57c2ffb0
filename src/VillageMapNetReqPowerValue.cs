/*
 * Sends the caller-set m_PowerValue to the server as corpsForce and records it in
 * ComUser.SendPowerValue only after success.
 */
using LitJson;

public class VillageMapNetReqPowerValue : NetBase 
{
	public long m_PowerValue;

	protected override void DoRequest(params object[] args)
	{
		SetAction(HttpAdrData.GetCommonUrl()+"Corps/changeCorpsForce");
		AddParam("corpsForce", m_PowerValue.ToString());

	}
	protected override void DoDidSuccess(JsonData jdata)
	{
		ComUser.SendPowerValue = m_PowerValue;
	}
	protected override void DoDidError(JsonData jdata)
	{
	}
	protected override void DoDidFailure()
	{
	}
}
