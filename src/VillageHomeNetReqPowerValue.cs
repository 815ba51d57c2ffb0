/// <summary>
/// Sends m_PowerValue, which the caller sets before the request, as corpsForce.
/// ComUser.SendPowerValue is updated only on success, so errors and failures leave the last
/// confirmed value in place.
/// </summary>
public class VillageHomeNetReqPowerValue : NetBase
{
    public long m_PowerValue = 0;

    public VillageHomeNetReqPowerValue()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "Corps/changeCorpsForce");
        AddParam("corpsForce", "" + m_PowerValue);
    }

    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
        ComUser.SendPowerValue = m_PowerValue;
    }

    protected override void DoDidError(LitJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
