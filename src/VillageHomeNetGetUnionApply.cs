/// <summary>
/// Requests pending applications to the player's union, sending ComUser.MyUnionId. A non-empty
/// unionList sets ComUser.HomeUnionApplyFg to true; an empty or missing list leaves the flag
/// unchanged, and nothing here resets it.
/// </summary>
public class VillageHomeNetGetUnionApply : NetBase
{
    public VillageHomeNetGetUnionApply()
    {

    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "union/getUnionApplyList");
        AddParam("unionId", ComUser.MyUnionId.ToString());
    }

    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
        LitJson.JsonData json = NetUtil.GetJsonArray(jdata, "unionList");
        if (json != null && json.Count > 0)
        {
            ComUser.HomeUnionApplyFg = true;
        }
        else
        {
        }
    }

    protected override void DoDidError(LitJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
