/*
 * Fetches the player's union id and stores it in ComUser.MyUnionId.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// ユニオンID取得
/// </summary>
public class ComNetReqUnionInfo : NetBase
{
    public ComNetReqUnionInfo()
        : base()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "union/getMyUnionInfo");
    }


    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
        ComUser.MyUnionId = long.Parse(NetUtil.GetJsonString(jdata, "unionId", null));

        //ユニオンなし
        if (ComUser.MyUnionId < 0)
        {
            ComUser.MyUnionId = -1;
            return;
        }
    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
