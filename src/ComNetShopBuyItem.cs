/*
 * Buys one shop lineup entry, identified by a boxed int shop kind in args[0] and a boxed int
 * lineup id in args[1]. On success it copies the three remaining balances into ComUser and passes
 * the "userItemList" array to ComNetCommon.GetItem.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetShopBuyItem : NetBase
{
    public ComNetShopBuyItem()
        : base()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "shop/buyShopLineup");
        AddParam("shopKind", (int)args[0]);
        AddParam("shopLineupId", (int)args[1]);
    }

    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
        // The balances are assigned one after another, so a non-numeric later field throws after
        // the earlier ones are already updated.
        ComUser.MagStoneRest = int.Parse(NetUtil.GetJsonString(jdata, "magicStone", null));						//魔法石残数
        ComUser.MoneyRest = int.Parse(NetUtil.GetJsonString(jdata, "funds", null));							//資金残数
        ComUser.MaterialRest = int.Parse(NetUtil.GetJsonString(jdata, "material", null));						//素材残数

        //報酬内容
        int.Parse(NetUtil.GetJsonString(jdata, "rewardKind", null));
        int.Parse(NetUtil.GetJsonString(jdata, "rewardValue", null));
        int.Parse(NetUtil.GetJsonString(jdata, "rewardCount", null));

        RequestJson.JsonData jdata_item = NetUtil.GetJsonArray(jdata, "userItemList");
        ComNetCommon.GetItem(jdata_item);
    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
