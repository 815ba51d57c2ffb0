/*
 * Sends a store purchase receipt to the server and, when the response carries "magicStone",
 * updates ComUser.MagStoneRest. The payment type of the ComShop given to the constructor decides
 * which receipt fields are sent.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// 購入レシート送信
/// </summary>
public class ComNetShopSendReceipt : NetBase
{
    public ComShop m_ComShop;

    public ComNetShopSendReceipt(ComShop shop)
        : base()
    {
        m_ComShop = shop;
    }


    /// <summary>
    /// パラムはareciptオブジェクト
    /// </summary>
    protected override void DoRequest(params object[] args)
    {
        // args[0] must be a LanbeTix.PurchaseReceipt. The ANDROID type sends its signed data and
        // signature; any other type is treated as iOS and sends only the receipt data.
        LanbeTix.PurchaseReceipt X = (LanbeTix.PurchaseReceipt)args[0];
        if (m_ComShop.PaymentType == ComShop.ePaymentType.ANDROID)
        {
            SetAction(HttpAdrData.GetCommonUrl() + "Payment/androidPayment");
            AddParam("signed_data", X.androidPurchase);
            AddParam("signature", X.androidSignature);
        }
        else
        {
            SetAction(HttpAdrData.GetCommonUrl() + "Payment/iosPayment");
            AddParam("receipt_data", X.iosReceipt);
        }
    }


    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
        //魔法石の更新
        if (NetUtil.ChkJsonArray(jdata, "magicStone"))
        {
            ComUser.MagStoneRest = int.Parse(NetUtil.GetJsonString(jdata, "magicStone", null));
        }

    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
