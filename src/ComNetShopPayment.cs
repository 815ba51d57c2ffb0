/*
 * Starts a payment check for the charge id in args[0], a boxed int, choosing the endpoint from how
 * the user logged in. On success it opens the returned "url" in a browser and stores
 * "developerPayload" in ComUser, each only when its key is present.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetShopPayment : NetBase
{
    public ComNetShopPayment()
        : base()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        // ユーザ認証方式によってはAPIを変更する必要がある
        if (ComUser.UuidLoginFg)
        {
            SetAction(HttpAdrData.GetCommonUrl() + "Payment/spPaymentCheck");
        }
        else
        {
            // ISAO/YAHOOの区別確認
            if (ComUser.WebPlayerString[1] == "2")
            {
                SetAction(HttpAdrData.GetCommonUrl() + "Payment/yahooPaymentCheck");
            }
            else
            {
                SetAction(HttpAdrData.GetCommonUrl() + "Payment/isaoPaymentCheck");
            }
        }
        AddParam("chargeId", (int)args[0]);
    }

    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {

        if (NetUtil.ChkJsonArray(jdata, "url"))
        {
            string URL = NetUtil.GetJsonString(jdata, "url", null);		//遷移先URL
            ComUpdate.Instance.SetOpenBrowser(URL);
        }

        if (NetUtil.ChkJsonArray(jdata, "developerPayload"))
        {
            ComUser.DevelopPayload = NetUtil.GetJsonString(jdata, "developerPayload", null);
        }
    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
