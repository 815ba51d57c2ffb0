/*
 * Loads the paid magic stone lineup into tab 0 and the monthly charge lineup into tab 5 of
 * ComUpdate.Instance.Shop. At the same time it gathers every stored goods id into the product id
 * lists of the ComShop passed to the constructor. ProductIds1 receives all the ids, while
 * ProductIds2 is an array of lists filled in chunks of product_total, which is 20 on Android and
 * 50 elsewhere. The month charge amount is read into Shop.MonthChargeMoney at the end.
 */
using UnityEngine;
using RequestJson = LitJson;

public class ComNetShopGetMStoneList : NetBase
{
    /// <summary>
    /// Must be non-null, because DoDidSuccess writes to its ProductIds lists whenever a shopList is
    /// returned.
    /// </summary>
    private ComShop m_ComShop;

    public ComNetShopGetMStoneList(ComShop com_shop)
    {
        m_ComShop = com_shop;
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "Payment/getMagicStoneLineupList");
    }


    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
        //初期化
        ComUpdate.Instance.Shop.TabData[0].SetItemDataClear();
        ComUpdate.Instance.Shop.TabData[5].SetItemDataClear();

        RequestJson.JsonData json_list;
        int i, mstone_cnt, month_cnt, goods_cnt, goods_Sta, product_total;
        ComShopTabData store_data;
        ComShopItemData item_data;

        bool ChkTutoExe = false;
        // This is the same tutorial test as in the general shop list: a StoryQuestId of 8 or less
        // hides every entry whose kind is not 1.
        if (ComUser.StoryQuestId <= 8) ChkTutoExe = true;

        if (AppEnv.ChkAndroid()) {
            product_total = 20;     //Androidのみ20
        }
        else {
            product_total = 50;     //ProductIdList.Add時の１回の最大数が50
        }

        json_list = NetUtil.GetJsonArray(jdata, "shopList");
        if (json_list != null) {
            /// 表示可能件数取得
            mstone_cnt = 0;
            month_cnt = 0;
            //--ストアへ問い合わせるIDの管理           
            m_ComShop.ProductIds1.Clear();      //プロダクトIDの管理(８行目の欠損対策)
            for (i = 0; i < m_ComShop.ProductIds2.Length; i++) {
                m_ComShop.ProductIds2[i].Clear();
            }
            goods_cnt = 0;
            goods_Sta = 0;
            /// Jsonデータを取得して必要データを作成して積んでいく
            for (i = 0; i < json_list.Count; i++) {
                item_data = null;
                store_data = null;

                int nShopKind = int.Parse(NetUtil.GetJsonString(json_list[i], "shopKind", null));

                // Kind 1 goes to tab 0, and every other kind, not just one value, goes to tab 5. A
                // full tab drops further entries of its kind.
                switch (nShopKind) {
                case 1:            //魔法石ショップ
                    store_data = ComUpdate.Instance.Shop.TabData[0];
                    if (mstone_cnt >= store_data.m_ItemData.Length) {
                        continue;
                    }
                    item_data = store_data.m_ItemData[mstone_cnt];
                    mstone_cnt++;

                    break;

                default:      //月額充電ショップ
                    //--チュートリアル中は表示しない
                    if (ChkTutoExe) {
                        item_data = null;
                        store_data = null;
                        // This break only leaves the switch; item_data stays null, so nothing is
                        // stored for the entry.
                        break;
                    }

                    store_data = ComUpdate.Instance.Shop.TabData[5];
                    if (month_cnt >= store_data.m_ItemData.Length) {
                        continue;
                    }
                    item_data = store_data.m_ItemData[month_cnt];
                    month_cnt++;
                    break;
                }


                //データ作成
                if (item_data != null) {
                    item_data.m_ShopKind = nShopKind;
                    item_data.m_ChargeId = int.Parse(NetUtil.GetJsonString(json_list[i], "chargeId", null));
                    item_data.m_GoodsId = NetUtil.GetJsonString(json_list[i], "goodsId", null);
                    NetUtil.GetJsonString(json_list[i], "contentsId", null); 
                    item_data.m_ItemPrice = int.Parse(NetUtil.GetJsonString(json_list[i], "price", null));
                    item_data.m_LineupId = int.Parse(NetUtil.GetJsonString(json_list[i], "shopLineupId", null));
                    item_data.m_LineupNo = int.Parse(NetUtil.GetJsonString(json_list[i], "shopLineupNo", null));
                    item_data.m_LineupName = NetUtil.GetJsonString(json_list[i], "shopLineupName", null);
                    item_data.m_ItemIconNo1 = int.Parse(NetUtil.GetJsonString(json_list[i], "iconId", null));
                    // An iconId of 0 or below falls back to icon 2, and the secondary icon is
                    // always 2.
                    if (item_data.m_ItemIconNo1 <= 0) {
                        item_data.m_ItemIconNo1 = 2;
                    }
                    item_data.m_ItemIconNo2 = 2;
                    item_data.m_ItemSetNum = int.Parse(NetUtil.GetJsonString(json_list[i], "magicStone", null));
                    item_data.m_ItemSetExNum = int.Parse(NetUtil.GetJsonString(json_list[i], "magicStoneFree", null));

                    // Without a non-empty showEndDate, m_ShowEndDate keeps whatever value the slot
                    // already held.
                    if (NetUtil.ChkJsonArray(json_list[i], "showEndDate")) {
                        string sStr = NetUtil.GetJsonString(json_list[i], "showEndDate", null);
                        if (sStr != null && sStr.Length > 0) {
                            item_data.m_ShowEndDate = UtilClock.ConvDateTime(sStr);
                        }
                    }

                    item_data.m_ItemKind = 3;
                    item_data.m_ItemUseItemId = -1;

                    store_data.m_ItemNum++;
                    store_data.m_UseFg = true;

                    //--ストアへ問い合わせるIDの管理
                    m_ComShop.ProductIds1.Add(item_data.m_GoodsId);                 //対策(８行目欠損問題)
                    // goods_Sta selects the chunk in ProductIds2 that receives this id.
                    m_ComShop.ProductIds2[goods_Sta].Add(item_data.m_GoodsId);      //９行目以降はこちら

                    goods_cnt++;
                    // Chunk trace with product_total 20 and 45 stored items: ids 1 to 20 go to
                    // chunk 0, ids 21 to 40 to chunk 1 and ids 41 to 45 to chunk 2, ending with
                    // goods_Sta 2 and goods_cnt 5.
                    if (goods_cnt >= product_total) {
                        goods_Sta++;
                        goods_cnt = 0;
                        // This break leaves the whole entry loop. Once every chunk is full, no
                        // further entries are stored in either tab or added to ProductIds1.
                        if (goods_Sta >= m_ComShop.ProductIds2.Length) {
                            //すべてのモジュールのProductを埋めたらループを抜ける
                            break;
                        }
                    }
                }
            }
        }

        // This is read whether or not shopList was present; a missing or non-numeric value throws
        // after the tabs are filled.
        ComUpdate.Instance.Shop.MonthChargeMoney = int.Parse(NetUtil.GetJsonString(jdata, "monthChargePrice", null));			//月額充電取得金額
    }


    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
