/// <summary>
/// Requests the player's union detail by ComUser.MyUnionId and reads only newComment. The string
/// "1" sets ComUser.HomeUnionApplyFg to true, the same flag the application check sets, and any
/// other value leaves it unchanged.
/// </summary>
public class VillageHomeNetGetUnionBbs : NetBase
{
    public VillageHomeNetGetUnionBbs()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "union/getUnionDetail");
        AddParam("unionId", ComUser.MyUnionId.ToString());
    }

    protected override void DoDidSuccess(LitJson.JsonData jdata)
    {
        string new_comment = NetUtil.GetJsonString(jdata, "newComment");
        if (new_comment == "1")
        {// 新着コメントがあれば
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
