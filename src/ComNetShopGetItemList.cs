/*
 * Loads the general shop lineup. Each "shopList" entry is routed by its "shopKind" into a tab of
 * ComUpdate.Instance.Shop, filling that tab's preallocated ComShopItemData slots in order. Tabs 1
 * to 4 and tab 6 are cleared first; tabs 0 and 5 are not. Tab 5 is also filled by
 * ComNetShopGetMStoneList, so kind 5 entries land after whatever that tab already holds. Each
 * stored entry raises the tab's m_ItemNum and marks the tab as used.
 */
using UnityEngine;
using RequestJson = LitJson;

/// <summary>
/// ショップ一覧情報
/// </summary>
public class ComNetShopGetItemList : NetBase
{
    public ComNetShopGetItemList()
        : base()
    {
    }

    protected override void DoRequest(params object[] args)
    {
        SetAction(HttpAdrData.GetCommonUrl() + "shop/getShopLineupList");
    }


    protected override void DoDidSuccess(RequestJson.JsonData jdata)
    {
        RequestJson.JsonData json_list;
        int i;
        // Holds one counter per tab id, 0 to 6; each is the index of the next free ComShopItemData
        // slot in that tab.
        int[] cnt = new int[7];
        ComShopTabData shop_tab;
        ComShopItemData shop_item;


        //初期化
        ComUpdate.Instance.Shop.TabData[1].SetItemDataClear();
        ComUpdate.Instance.Shop.TabData[2].SetItemDataClear();
        ComUpdate.Instance.Shop.TabData[3].SetItemDataClear();
        ComUpdate.Instance.Shop.TabData[4].SetItemDataClear();
        ComUpdate.Instance.Shop.TabData[6].SetItemDataClear();


        //--チュートリアル進行中は一部の商品を表示しない
        bool ChkTutoExe = false;
        // A StoryQuestId below 9 counts as a tutorial in progress, which hides every kind 5 entry
        // below.
        if (ComUser.StoryQuestId < 9) ChkTutoExe = true;

 
        json_list = NetUtil.GetJsonArray(jdata, "shopList");
        if (json_list != null) {
            for (i = 0; i < cnt.Length; i++) {
                // Counters start from each tab's current m_ItemNum rather than 0, so new entries
                // are appended after any item the tab still counts.
                cnt[i] = ComUpdate.Instance.Shop.TabData[i].m_ItemNum;
            }

            int tab_id = 0;

            for (i = 0; i < json_list.Count; i++) {
                tab_id = -1;
                int nShopKind = int.Parse(NetUtil.GetJsonString(json_list[i], "shopKind", null));
                // Kinds 1 to 4 and kind 6 map to the tab with the same number, and kind 5 does too
                // outside the tutorial. Any other kind keeps tab_id at -1, and the entry is
                // dropped.
                switch (nShopKind) {
                case 1:
                    tab_id = 1;
                    break;

                case 2:
                    tab_id = 2;
                    break;

                case 3:
                    tab_id = 3;
                    break;

                case 4:
                    tab_id = 4;
                    break;

                case 5:
                    if (ChkTutoExe) {
                        tab_id = -1;
                    }
                    else {
                        tab_id = 5;
                    }
                    break;

                case 6:
                    tab_id = 6;
                    break;
                }
                if (tab_id != -1) {
                    shop_tab = ComUpdate.Instance.Shop.TabData[tab_id];
                    // Once a tab's slots are all used, further entries of that kind are dropped
                    // silently instead of the tab growing.
                    if (cnt[tab_id] >= shop_tab.m_ItemData.Length) {
                        continue;
                    }
                    shop_item = shop_tab.m_ItemData[cnt[tab_id]];
                    cnt[tab_id]++;

                    //個別Json情報取得
                    shop_item.m_LineupName = NetUtil.GetJsonString(json_list[i], "shopLineupName", null);
                    shop_item.m_LineupId = int.Parse(NetUtil.GetJsonString(json_list[i], "shopLineupId", null));
                    shop_item.m_ShopKind = nShopKind;
                    shop_item.m_LineupNo = int.Parse(NetUtil.GetJsonString(json_list[i], "shopLineupNo", null));
                    shop_item.m_ItemIconNo1 = int.Parse(NetUtil.GetJsonString(json_list[i], "iconId", null));
                    // The secondary icon starts as a copy of the primary one. The switch collapses
                    // each listed group of six ids to one shared value, e.g. iconId 110 gives 47
                    // and 127 gives 125. Ids that are not listed keep their own number.
                    shop_item.m_ItemIconNo2 = shop_item.m_ItemIconNo1;
                    switch (shop_item.m_ItemIconNo1) {
                    case 2:     //愛
                        shop_item.m_ItemIconNo2 = 2;
                        break;
                    case 107:   //★6確定  初めてのSP
                    case 108:   //★6確定  初めてのAパック
                    case 109:   //★6確定  初めてのDパック
                    case 110:   //★6確定券  初めてのSSP
                    case 111:   //★6確定券  2回目のAパック
                    case 112:   //★6確定券  3回目のAパック
                        shop_item.m_ItemIconNo2 = 47;   //★6武器霊晶確定_魔法石
                        break;
                    case 119:   //★6確定  初めてのSP
                    case 120:   //★6確定  初めてのAパック
                    case 121:   //★6確定  初めてのDパック
                    case 122:   //★6確定券  初めてのSSP
                    case 123:   //★6確定券  2回目のAパック
                    case 124:   //★6確定券  3回目のAパック
                        shop_item.m_ItemIconNo2 = 9;    //★6武器霊晶確定_霊晶石
                        break;
                    case 113:   //★6武器  初めてのSP
                    case 114:   //★6武器  初めてのAパック
                    case 115:   //★6武器  初めてのDパック
                    case 116:   //★6武器券  初めてのSSP
                    case 117:   //★6武器券  2回目のAパック
                    case 118:   //★6武器券  3回目のAパック
                        shop_item.m_ItemIconNo2 = 113;  //★6武器確定
                        break;
                    case 125:   //★5リセット可能  初めてのSP
                    case 126:   //★5リセット可能  初めてのAパック
                    case 127:   //★5リセット可能  初めてのDパック
                    case 128:   //★5リセット可能  3回目のSP
                    case 129:   //★5リセット可能  2回目のAパック
                    case 130:   //★5リセット可能  3回目のAパック
                        shop_item.m_ItemIconNo2 = 125;      //★5リセット可能
                        break;
                    case 136:   //★6確定（リセット可）  初めてのSP
                    case 137:   //★6確定（リセット可）  初めてのAパック
                    case 138:   //★6確定（リセット可）  初めてのDパック
                    case 139:   //★6確定（リセット可券 初めてのSSP
                    case 140:   //★6確定（リセット可券 2回目のAパック
                    case 141:   //★6確定（リセット可券 3回目のAパック
                        shop_item.m_ItemIconNo2 = 136;          //★6武器霊晶確定リセット可
                        break;
                    }
                    // Like the other numeric fields, the price and reward fields must be present
                    // and numeric, or Parse throws. That leaves this slot partly written and
                    // m_ItemNum not yet raised.
                    shop_item.m_ItemPrice = int.Parse(NetUtil.GetJsonString(json_list[i], "price", null));
                    shop_item.m_ItemUseItemId = int.Parse(NetUtil.GetJsonString(json_list[i], "useItemId", null));
                    shop_item.m_ItemKind = int.Parse(NetUtil.GetJsonString(json_list[i], "rewardKind", null));
                    shop_item.m_ItemMasterId = int.Parse(NetUtil.GetJsonString(json_list[i], "rewardValue", null));
                    shop_item.m_ItemSetNum = int.Parse(NetUtil.GetJsonString(json_list[i], "rewardCount", null));
                    // The free bonus count is optional and defaults to 0 when the key is absent.
                    if (NetUtil.ChkJsonArray(json_list[i], "rewardCountFree")) {
                        shop_item.m_ItemSetExNum = int.Parse(NetUtil.GetJsonString(json_list[i], "rewardCountFree", null));
                    }
                    else {
                        shop_item.m_ItemSetExNum = 0;
                    }
                    // -1 is the default end date. It is replaced only when showEndDate exists and
                    // is a non-empty string, which is converted through UtilClock.ConvDateTime.
                    shop_item.m_ShowEndDate = -1;
                    if (NetUtil.ChkJsonArray(json_list[i], "showEndDate")) {
                        string sStr = NetUtil.GetJsonString(json_list[i], "showEndDate", null);
                        if (sStr != string.Empty && sStr != null) {
                            shop_item.m_ShowEndDate = UtilClock.ConvDateTime(sStr);
                        }
                    }
                    // The count is raised only after all fields are written, so m_ItemNum covers
                    // fully filled slots.
                    shop_tab.m_ItemNum++;
                    shop_tab.m_UseFg = true;
                }
            }
        }
    }

    protected override void DoDidError(RequestJson.JsonData jdata)
    {
    }

    protected override void DoDidFailure()
    {
    }
}
